// Stands in for the X# runtime: late binding (o:Method(...), o:ivar, o:ivar := x) through reflection, with VO's
// case-insensitive names. Methods of the Clipper convention take `params __Usual[]`; typed methods get each argument
// converted; properties (ACCESS/ASSIGN) and fields are ivars; a class's NoIVarGet/NoIVarPut/NoMethod takes what
// it does not have.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace XSharp.RT
{
    public static partial class Functions
    {
        // ---------------- Send (the object overloads take what does not convert to USUAL) ----------------
        public static __Usual Send(__Usual o, string method, params __Usual[] args) => LateBind.Call(o.ToObject(), method, args);
        public static __Usual Send(object o, string method, params object[] args) => LateBind.Call(LateBind.Unwrap(o), method, LateBind.Usuals(args));
        public static __Usual __InternalSend(__Usual o, string method, params __Usual[] args) => LateBind.Call(o.ToObject(), method, args);
        public static __Usual __InternalSend(object o, string method, params object[] args) => LateBind.Call(LateBind.Unwrap(o), method, LateBind.Usuals(args));
        public static __Usual CSend(__Usual o, string method, params __Usual[] args) => LateBind.Call(o.ToObject(), method, args);

        // ---------------- ivars ----------------
        public static __Usual IVarGet(object o, string ivar) => LateBind.Get(LateBind.Unwrap(o), ivar);
        public static __Usual IVarGet(__Usual o, string ivar) => LateBind.Get(o.ToObject(), ivar);
        public static __Usual IVarPut(object o, string ivar, __Usual value) => LateBind.Put(LateBind.Unwrap(o), ivar, value);
        public static __Usual IVarPut(__Usual o, string ivar, __Usual value) => LateBind.Put(o.ToObject(), ivar, value);
        public static __Usual IVarPut(object o, string ivar, object value) => LateBind.Put(LateBind.Unwrap(o), ivar, __Usual.op_Implicit(value));

        /// <summary>IsInstanceOf(o, "ClassName"): the object's class or one of its bases has that name (case-insensitive).</summary>
        public static bool IsInstanceOf(object o, string className)
        {
            o = LateBind.Unwrap(o);
            if (o == null || string.IsNullOrEmpty(className)) return false;
            for (var t = o.GetType(); t != null; t = t.BaseType)
                if (string.Equals(t.Name, className, StringComparison.OrdinalIgnoreCase) || string.Equals(t.FullName, className, StringComparison.OrdinalIgnoreCase))
                    return true;
            return o.GetType().GetInterfaces().Any(i => string.Equals(i.Name, className, StringComparison.OrdinalIgnoreCase));
        }
        public static bool IsInstanceOf(__Usual o, string className) => IsInstanceOf(o.ToObject(), className);
    }

    /// <summary>The reflection work behind Send/IVarGet/IVarPut.</summary>
    internal static class LateBind
    {
        const BindingFlags Declared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
        static readonly Dictionary<string, MethodInfo[]> MethodCache = new Dictionary<string, MethodInfo[]>();
        static readonly Dictionary<string, PropertyInfo> PropCache = new Dictionary<string, PropertyInfo>();
        static readonly Dictionary<string, FieldInfo> FieldCache = new Dictionary<string, FieldInfo>();

        internal static object Unwrap(object o) => o is __Usual u ? u.ToObject() : o;
        /// <summary>Arguments that came as objects (a typed variable the compiled code passes as is) as USUALs; a single
        /// __Usual[] is the argument list itself (a struct array does not convert to object[]).</summary>
        internal static __Usual[] Usuals(object[] args)
        {
            if (args == null) return new __Usual[0];
            if (args.Length == 1 && args[0] is __Usual[] list) return list;
            return Array.ConvertAll(args, a => __Usual.op_Implicit(a));
        }

        static string Key(Type t, string name) => t.AssemblyQualifiedName + "|" + name.ToUpperInvariant();

        /// <summary>Methods of that name, most derived first, public before non-public; a hidden base method is skipped.</summary>
        internal static MethodInfo[] Methods(Type type, string name)
        {
            string key = Key(type, name);
            lock (MethodCache)
            {
                if (MethodCache.TryGetValue(key, out var found)) return found;
                var list = new List<MethodInfo>();
                for (var t = type; t != null; t = t.BaseType)
                    foreach (var m in t.GetMethods(Declared))
                        if (string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase) && !m.IsSpecialName && !m.ContainsGenericParameters
                            && !list.Any(x => SameSignature(x, m)))
                            list.Add(m);
                found = list.OrderBy(m => m.IsPublic ? 0 : 1).ToArray();
                MethodCache[key] = found;
                return found;
            }
        }
        static bool SameSignature(MethodInfo a, MethodInfo b)
        {
            var pa = a.GetParameters(); var pb = b.GetParameters();
            if (pa.Length != pb.Length) return false;
            for (int i = 0; i < pa.Length; i++) if (pa[i].ParameterType != pb[i].ParameterType) return false;
            return true;
        }
        internal static PropertyInfo Property(Type type, string name)
        {
            string key = Key(type, name);
            lock (PropCache)
            {
                if (PropCache.TryGetValue(key, out var p)) return p;
                PropertyInfo best = null;
                for (var t = type; t != null && best == null; t = t.BaseType)
                    foreach (var pi in t.GetProperties(Declared))
                        if (string.Equals(pi.Name, name, StringComparison.OrdinalIgnoreCase) && pi.GetIndexParameters().Length == 0)
                        {
                            if (best == null || (!IsPublic(best) && IsPublic(pi))) best = pi;
                        }
                PropCache[key] = best;
                return best;
            }
        }
        static bool IsPublic(PropertyInfo p) => (p.GetMethod ?? p.SetMethod)?.IsPublic ?? false;
        internal static FieldInfo Field(Type type, string name)
        {
            string key = Key(type, name);
            lock (FieldCache)
            {
                if (FieldCache.TryGetValue(key, out var f)) return f;
                FieldInfo best = null;
                for (var t = type; t != null && best == null; t = t.BaseType)
                    foreach (var fi in t.GetFields(Declared))
                        if (string.Equals(fi.Name, name, StringComparison.OrdinalIgnoreCase))
                        {
                            if (best == null || (!best.IsPublic && fi.IsPublic)) best = fi;
                        }
                FieldCache[key] = best;
                return best;
            }
        }

        static object Invoke(MethodBase m, object target, object[] args)
        {
            try { return m.Invoke(m.IsStatic ? null : target, args); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static __Usual Get(object o, string name)
        {
            if (o == null) throw Error.LateBound("IVARGET", name, "access to an ivar of NULL_OBJECT");
            var t = o.GetType();
            var p = Property(t, name);
            if (p != null && p.CanRead) return __Usual.op_Implicit(Invoke(p.GetMethod ?? p.GetGetMethod(true), o, new object[0]));
            var f = Field(t, name);
            if (f != null) return __Usual.op_Implicit(f.GetValue(f.IsStatic ? null : o));
            var no = Methods(t, "NoIVarGet");
            if (no.Length > 0) return CallWith(no, o, new __Usual[] { new __Symbol(name) }, "NoIVarGet");
            throw Error.LateBound("IVARGET", name, "no exported instance variable " + name.ToUpperInvariant() + " in class " + t.Name);
        }

        internal static __Usual Put(object o, string name, __Usual value)
        {
            if (o == null) throw Error.LateBound("IVARPUT", name, "assign to an ivar of NULL_OBJECT");
            var t = o.GetType();
            var p = Property(t, name);
            if (p != null && p.CanWrite)
            {
                Invoke(p.SetMethod ?? p.GetSetMethod(true), o, new[] { Convert(value, p.PropertyType) });
                return value;
            }
            var f = Field(t, name);
            if (f != null && !f.IsInitOnly && !f.IsLiteral) { f.SetValue(f.IsStatic ? null : o, Convert(value, f.FieldType)); return value; }
            var no = Methods(t, "NoIVarPut");
            if (no.Length > 0) { CallWith(no, o, new __Usual[] { new __Symbol(name), value }, "NoIVarPut"); return value; }
            throw Error.LateBound("IVARPUT", name, "no exported instance variable " + name.ToUpperInvariant() + " to assign in class " + t.Name);
        }

        internal static __Usual Call(object o, string name, __Usual[] args)
        {
            args = args ?? new __Usual[0];
            if (o == null) throw Error.LateBound("SEND", name, "method call on NULL_OBJECT");
            if (o is Codeblock cb && string.Equals(name, "Eval", StringComparison.OrdinalIgnoreCase)) return cb.Eval(args);
            var t = o.GetType();
            var ms = Methods(t, name);
            if (ms.Length > 0) return CallWith(ms, o, args, name);
            // an ACCESS/ASSIGN called as a method
            var p = Property(t, name);
            if (p != null)
            {
                if (args.Length == 0 && p.CanRead) return Get(o, name);
                if (args.Length == 1 && p.CanWrite) return Put(o, name, args[0]);
            }
            var no = Methods(t, "NoMethod");
            if (no.Length > 0)
            {
                var all = new __Usual[args.Length + 1];
                all[0] = new __Symbol(name);
                Array.Copy(args, 0, all, 1, args.Length);
                return CallWith(no, o, all, "NoMethod");
            }
            throw Error.LateBound("SEND", name, "no exported method " + name.ToUpperInvariant() + " in class " + t.Name);
        }

        static bool IsClipper(ParameterInfo[] ps) => ps.Length == 1 && ps[0].ParameterType == typeof(__Usual[]);

        /// <summary>Calls the best of the methods for these arguments: a Clipper method gets them all; a typed one each converted.</summary>
        internal static __Usual CallWith(MethodInfo[] ms, object o, __Usual[] args, string name)
        {
            MethodInfo best = null; int bestScore = int.MinValue;
            foreach (var m in ms)
            {
                var ps = m.GetParameters();
                int score;
                if (IsClipper(ps)) score = 50;
                else
                {
                    bool hasParams = ps.Length > 0 && ps[ps.Length - 1].IsDefined(typeof(ParamArrayAttribute), false);
                    int fixedCount = hasParams ? ps.Length - 1 : ps.Length;
                    if (args.Length > fixedCount && !hasParams) score = -1000 + fixedCount;   // extra arguments are dropped, as VO would ignore them
                    else
                    {
                        score = 100 - Math.Abs(fixedCount - args.Length);
                        for (int i = 0; i < Math.Min(fixedCount, args.Length); i++) score += Fits(args[i], ps[i].ParameterType);
                        if (hasParams) score -= 5;
                    }
                }
                if (score > bestScore) { best = m; bestScore = score; }
            }
            var bp = best.GetParameters();
            object[] call;
            if (IsClipper(bp)) call = new object[] { args };
            else
            {
                call = new object[bp.Length];
                bool hasParams = bp.Length > 0 && bp[bp.Length - 1].IsDefined(typeof(ParamArrayAttribute), false);
                int fixedCount = hasParams ? bp.Length - 1 : bp.Length;
                for (int i = 0; i < fixedCount; i++)
                {
                    if (i < args.Length && !(args[i].IsNil && bp[i].HasDefaultValue)) call[i] = Convert(args[i], bp[i].ParameterType);
                    else call[i] = bp[i].HasDefaultValue && bp[i].DefaultValue != DBNull.Value && !(bp[i].DefaultValue == null && bp[i].ParameterType.IsValueType)
                        ? bp[i].DefaultValue : Missing(bp[i].ParameterType);
                }
                if (hasParams)
                {
                    var et = bp[bp.Length - 1].ParameterType.GetElementType();
                    int n = Math.Max(0, args.Length - fixedCount);
                    var arr = Array.CreateInstance(et, n);
                    for (int i = 0; i < n; i++) arr.SetValue(Convert(args[fixedCount + i], et), i);
                    call[bp.Length - 1] = arr;
                }
            }
            object r = Invoke(best, o, call);
            return best.ReturnType == typeof(void) ? __Usual._NIL : __Usual.op_Implicit(r);
        }

        static int Fits(__Usual u, Type t)
        {
            if (t == typeof(__Usual) || t == typeof(object)) return 2;
            object v = u.ToObject();
            if (v == null) return t.IsValueType ? 0 : 1;
            if (t.IsInstanceOfType(v)) return 3;
            if (u.IsNumeric && (t == typeof(int) || t == typeof(uint) || t == typeof(long) || t == typeof(double) || t == typeof(float) || t == typeof(decimal) || t == typeof(short) || t == typeof(__Float))) return 2;
            if (u.IsString && (t == typeof(__Symbol) || t == typeof(__Psz))) return 2;
            if (u.IsDate && t == typeof(DateTime)) return 3;
            if (t.IsEnum && u.IsNumeric) return 2;
            return -20;
        }

        static object Missing(Type t)
        {
            if (t == typeof(__Usual)) return __Usual._NIL;
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }

        /// <summary>A USUAL as a value of the .NET type a member wants.</summary>
        internal static object Convert(__Usual u, Type t)
        {
            if (t == typeof(__Usual)) return u;
            if (t.IsByRef) t = t.GetElementType();
            if (t == typeof(object)) return u.ToObject();
            if (t == typeof(string)) return u.IsNil ? null : (string)u;
            if (t == typeof(bool)) return (bool)u;
            if (t == typeof(int)) return (int)u;
            if (t == typeof(uint)) return (uint)u;
            if (t == typeof(long)) return (long)u;
            if (t == typeof(ulong)) return (ulong)u;
            if (t == typeof(short)) return (short)u;
            if (t == typeof(ushort)) return (ushort)u;
            if (t == typeof(byte)) return (byte)u;
            if (t == typeof(double)) return (double)u;
            if (t == typeof(float)) return (float)u;
            if (t == typeof(decimal)) return (decimal)u;
            if (t == typeof(__Float)) return (__Float)u;
            if (t == typeof(__Date)) return (__Date)u;
            if (t == typeof(DateTime)) return (DateTime)u;
            if (t == typeof(__Array)) return (__Array)u;
            if (t == typeof(__Symbol)) return u.IsNil ? default(__Symbol) : (__Symbol)u;
            if (t == typeof(__Psz)) return (__Psz)u;
            if (t == typeof(IntPtr)) return (IntPtr)u;
            if (t == typeof(__Usual[])) return u.IsArray ? ((__Array)u).ToArray() : new[] { u };
            if (t.IsEnum) return Enum.ToObject(t, u.IsNumeric ? u.ToInt64() : 0);
            var under = Nullable.GetUnderlyingType(t);
            if (under != null) return u.IsNil ? null : Convert(u, under);
            object o = u.ToObject();
            if (o == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(o)) return o;
            if (o is IConvertible && typeof(IConvertible).IsAssignableFrom(t))
            {
                try { return System.Convert.ChangeType(o, t, System.Globalization.CultureInfo.InvariantCulture); } catch (Exception) { }
            }
            throw Error.ArgError("CONVERT", t.Name, "a " + u.ValType + " value can not be passed as " + t.Name);
        }
    }
}
