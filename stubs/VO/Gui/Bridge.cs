// Stands in for the VO class library (GUI): the common base of the GUI classes (conversion to and from USUAL),
// late calls into servers and windows, and the reflection dispatch that joins controls and menu items to methods.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using XSharp;

namespace VO
{
    /// <summary>Base of the GUI stand-in classes: lets them pass as USUAL and come back from one.</summary>
    public abstract class VObject
    {
        public static implicit operator __Usual(VObject o) => o == null ? __Usual._NIL : new __Usual((object)o);
        public static explicit operator VObject(__Usual u) => (VObject)__Usual.ToObject(u);
    }

    internal static class U
    {
        public static object Obj(__Usual u) => __Usual.ToObject(u);
        public static object Obj(object o) => o is __Usual u ? __Usual.ToObject(u) : o;
        public static __Usual Of(object o) => o == null ? __Usual._NIL : o is __Usual u ? u : new __Usual(o);
        public static bool IsNil(__Usual u) => __Usual.ToObject(u) == null;
        public static __Usual Arg(__Usual[] a, int i) => a != null && a.Length > i ? a[i] : __Usual._NIL;
        public static object ArgObj(__Usual[] a, int i) => Obj(Arg(a, i));

        public static string Str(object o)
        {
            o = Obj(o);
            if (o == null) return "";
            if (o is string s) return s;
            if (o is bool b) return b ? ".T." : ".F.";
            if (o is double d) return d.ToString(CultureInfo.InvariantCulture);
            if (o is decimal m) return m.ToString(CultureInfo.InvariantCulture);
            if (o is DateTime dt) return dt.ToString("dd.MM.yyyy");
            return o.ToString();
        }

        public static int Int(object o, int def = 0)
        {
            o = Obj(o);
            if (o == null) return def;
            if (o is int i) return i;
            if (o is bool b) return b ? 1 : 0;
            if (o is IConvertible c && !(o is string))
                try { return Convert.ToInt32(c, CultureInfo.InvariantCulture); } catch { }
            if (double.TryParse(o.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return (int)Math.Round(d);
            return def;
        }

        public static bool Bool(object o)
        {
            o = Obj(o);
            if (o == null) return false;
            if (o is bool b) return b;
            if (o is string s) { s = s.Trim().ToUpperInvariant(); return s == ".T." || s == "T" || s == "TRUE" || s == "Y" || s == "1"; }
            if (o is IConvertible) try { return Convert.ToDouble(o, CultureInfo.InvariantCulture) != 0; } catch { }
            return true;
        }

        /// <summary>Name of a symbol, string or HyperLabel given as a control or field name.</summary>
        public static string Name(object o)
        {
            o = Obj(o);
            if (o == null) return "";
            if (o is HyperLabel h) return h.Name;
            return o.ToString().TrimStart('#');
        }

        public static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>Late calls by name, case-insensitive, through reflection: the way VO reaches methods it only knows by name.</summary>
    public static class LateCall
    {
        static bool IsClipper(MethodInfo m)
        {
            var p = m.GetParameters();
            return p.Length == 1 && p[0].ParameterType == typeof(__Usual[]);
        }

        /// <summary>The public method of that name (most derived first), or null.</summary>
        public static MethodInfo Find(object target, string name)
        {
            if (target == null || string.IsNullOrEmpty(name)) return null;
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var ms = t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                          .Where(m => U.Same(m.Name, name) && !m.IsSpecialName).ToList();
                if (ms.Count > 0) return ms.FirstOrDefault(IsClipper) ?? ms[0];
            }
            return null;
        }

        public static bool Has(object target, string name) => Find(target, name) != null;

        /// <summary>Calls the method; args are converted to the parameter types. Returns NIL when there is no such method.</summary>
        public static __Usual Call(object target, string name, params object[] args)
        {
            var m = Find(target, name);
            if (m == null) return __Usual._NIL;
            return Invoke(target, m, args);
        }

        public static __Usual Invoke(object target, MethodInfo m, object[] args)
        {
            args = args ?? new object[0];
            var ps = m.GetParameters();
            object[] call;
            if (IsClipper(m))
                call = new object[] { args.Select(U.Of).ToArray() };
            else
            {
                call = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                {
                    if (i < args.Length) call[i] = ConvertTo(args[i], ps[i].ParameterType);
                    else if (ps[i].HasDefaultValue) call[i] = ps[i].DefaultValue;
                    else if (ps[i].GetCustomAttributes(typeof(ParamArrayAttribute), false).Length > 0)
                        call[i] = Array.CreateInstance(ps[i].ParameterType.GetElementType(), 0);
                    else call[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
                }
            }
            object r;
            try { r = m.Invoke(target, call); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            return m.ReturnType == typeof(void) ? __Usual._NIL : U.Of(r);
        }

        public static object ConvertTo(object a, Type t)
        {
            if (t == typeof(__Usual)) return U.Of(a);
            if (t == typeof(object)) return a is __Usual ? a : a;
            var o = U.Obj(a);
            if (o == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(o)) return o;
            if (t == typeof(string)) return U.Str(o);
            if (t == typeof(int)) return U.Int(o);
            if (t == typeof(bool)) return U.Bool(o);
            if (t == typeof(uint)) return (uint)U.Int(o);
            if (t == typeof(long)) return (long)U.Int(o);
            if (t.IsEnum) return Enum.ToObject(t, U.Int(o));
            try { return Convert.ChangeType(o, t, CultureInfo.InvariantCulture); } catch { return o; }
        }

        /// <summary>Reads a field/property of that name (case-insensitive) or returns NIL.</summary>
        public static __Usual Get(object target, string name)
        {
            if (target == null) return __Usual._NIL;
            var t = target.GetType();
            var p = t.GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => U.Same(x.Name, name) && x.GetIndexParameters().Length == 0);
            if (p != null) return U.Of(p.GetValue(target));
            var f = t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(x => U.Same(x.Name, name));
            if (f != null) return U.Of(f.GetValue(target));
            return __Usual._NIL;
        }
    }

    /// <summary>Where the stand-ins write what a person would have seen (message boxes, commands run): $DAP_DRIVES/out/...</summary>
    public static class OutLog
    {
        /// <summary>$DAP_DRIVES (default: "drives" beside the running exe), as the runtime's file functions map it.</summary>
        public static string Drives() => XSharp.DapPath.Drives();

        public static string Dir(string sub)
        {
            var p = Path.Combine(Drives(), "out");
            if (!string.IsNullOrEmpty(sub)) p = Path.Combine(p, sub);
            Directory.CreateDirectory(p);
            return p;
        }

        public static void Append(string file, string text)
        {
            try { File.AppendAllText(Path.Combine(Dir(null), file), text + Environment.NewLine); } catch { }
        }

        /// <summary>A Windows path "c:\x\y" as $DAP_DRIVES/c/x/y (the runtime's mapping).</summary>
        public static string MapPath(string p) => XSharp.DapPath.Map(p);

        /// <summary>DAP_AUTOREPLY ("yes"/"no"/"ok"/"cancel"), or null when a person answers.</summary>
        public static string AutoReply()
        {
            var r = Environment.GetEnvironmentVariable("DAP_AUTOREPLY");
            return string.IsNullOrEmpty(r) ? null : r.Trim().ToLowerInvariant();
        }
    }
}
