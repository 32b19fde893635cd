// Stands in for the X# runtime (XSharp.Core / XSharp.RT): the attribute the compiler puts on Clipper-convention methods.
using System;

namespace XSharp.Internal
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class ClipperCallingConventionAttribute : Attribute
    {
        public string[] ParameterNames { get; }
        public ClipperCallingConventionAttribute(string[] parameterNames) { ParameterNames = parameterNames; }
    }
}
