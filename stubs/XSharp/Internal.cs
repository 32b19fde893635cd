// Stands in for the X# runtime (XSharp.Core / XSharp.RT): the attribute the compiler puts on Clipper-convention methods,
// and the compiler helpers the compiled code calls (PSZ conversion of strings for API calls, BEGIN SEQUENCE bookkeeping).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace XSharp.Internal
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class ClipperCallingConventionAttribute : Attribute
    {
        public string[] ParameterNames { get; }
        public ClipperCallingConventionAttribute(string[] parameterNames) { ParameterNames = parameterNames; }
        public ClipperCallingConventionAttribute() { ParameterNames = new string[0]; }
    }

    public static class CompilerServices
    {
        [ThreadStatic] static int _sequenceLevel;

        /// <summary>String2Psz: an unmanaged ANSI copy of the string, freed with the list by String2PszRelease.</summary>
        public static IntPtr String2Psz(string s, List<IntPtr> list)
        {
            IntPtr p = Marshal.StringToHGlobalAnsi(s ?? "");
            list?.Add(p);
            return p;
        }
        public static void String2PszRelease(List<IntPtr> list)
        {
            if (list == null) return;
            foreach (var p in list) Marshal.FreeHGlobal(p);
            list.Clear();
        }

        /// <summary>BEGIN SEQUENCE / END SEQUENCE: the nesting depth of the running thread.</summary>
        public static void EnterBeginSequence() => _sequenceLevel++;
        public static void ExitBeginSequence() { if (_sequenceLevel > 0) _sequenceLevel--; }
    }
}
