// Stands in for the X# runtime: codeblocks. XSharp.Codeblock is the base ({|params| expr} evaluated by Eval);
// CodeBlock / ExpressionBlock / CodeBlockComparer are the codeblocks the compiled code builds from a C# delegate
// together with the VO source text of the block. Eval really calls the delegate.
using System;
using System.Reflection;

namespace XSharp
{
    /// <summary>What every codeblock offers: its evaluation.</summary>
    public interface ICodeblock
    {
        __Usual EvalBlock(params __Usual[] args);
    }

    [Serializable]
    public abstract class Codeblock : ICodeblock
    {
        private readonly int _pcount;
        protected Codeblock(int pCount) { _pcount = pCount; }
        protected Codeblock() : this(0) { }

        /// <summary>Number of parameters the block declares.</summary>
        public virtual int PCount() => _pcount;
        /// <summary>Evaluates the block with the arguments (missing ones are NIL).</summary>
        public abstract __Usual Eval(params __Usual[] args);
        public __Usual EvalBlock(params __Usual[] args) => Eval(args);
        public override string ToString() => "{|| ... }";
    }

    /// <summary>A codeblock made from a delegate and its VO source text.</summary>
    [Serializable]
    public class CodeBlock : Codeblock
    {
        private readonly Func<__Usual, __Usual> _fn1;
        private readonly Func<__Usual, __Usual, __Usual> _fn2;
        private readonly Func<__Usual> _fn0;
        private readonly Delegate _del;
        private readonly string _source;

        public CodeBlock(Func<__Usual, __Usual> fn, string source) : base(1) { _fn1 = fn; _source = source; }
        public CodeBlock(Func<__Usual, __Usual, __Usual> fn, string source) : base(2) { _fn2 = fn; _source = source; }
        public CodeBlock(Func<__Usual> fn, string source) : base(0) { _fn0 = fn; _source = source; }
        /// <summary>Any delegate (Projector, Evaluator, Callback ...): its parameters get the arguments.</summary>
        public CodeBlock(Delegate fn, string source) : base(fn == null ? 0 : fn.Method.GetParameters().Length)
        {
            _source = source;
            if (fn == null) return;
            // the common shapes run without reflection
            _fn1 = fn as Func<__Usual, __Usual> ?? Rebind<Func<__Usual, __Usual>>(fn);
            if (_fn1 == null) _fn2 = fn as Func<__Usual, __Usual, __Usual> ?? Rebind<Func<__Usual, __Usual, __Usual>>(fn);
            if (_fn1 == null && _fn2 == null) _fn0 = fn as Func<__Usual> ?? Rebind<Func<__Usual>>(fn);
            if (_fn1 == null && _fn2 == null && _fn0 == null) _del = fn;
        }

        private static T Rebind<T>(Delegate fn) where T : class
        {
            try
            {
                if (fn.GetInvocationList().Length != 1) return null;
                var invoke = typeof(T).GetMethod("Invoke");
                var mine = fn.GetType().GetMethod("Invoke");
                if (invoke.ReturnType != mine.ReturnType) return null;
                var p1 = invoke.GetParameters(); var p2 = mine.GetParameters();
                if (p1.Length != p2.Length) return null;
                for (int i = 0; i < p1.Length; i++) if (p1[i].ParameterType != p2[i].ParameterType) return null;
                return fn.Method.IsStatic
                    ? Delegate.CreateDelegate(typeof(T), fn.Method, false) as T
                    : Delegate.CreateDelegate(typeof(T), fn.Target, fn.Method, false) as T;
            }
            catch { return null; }
        }

        public string Source => _source;

        public override __Usual Eval(params __Usual[] args)
        {
            if (args == null) args = new __Usual[0];
            __Usual Arg(int i) => i < args.Length ? args[i] : __Usual._NIL;
            if (_fn1 != null) return _fn1(Arg(0));
            if (_fn2 != null) return _fn2(Arg(0), Arg(1));
            if (_fn0 != null) return _fn0();
            if (_del == null) return __Usual._NIL;
            var ps = _del.Method.GetParameters();
            // a closed static delegate has one parameter less than its method
            int skip = ps.Length > 0 && _del.Method.IsStatic && _del.Target != null ? 1 : 0;
            var call = new object[ps.Length - skip];
            for (int i = 0; i < call.Length; i++)
                call[i] = ToParameter(Arg(i), ps[i + skip].ParameterType);
            object r;
            try { r = _del.DynamicInvoke(call); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            return __Usual.op_Implicit(r);
        }

        internal static object ToParameter(__Usual u, Type t)
        {
            if (t == typeof(__Usual)) return u;
            if (t == typeof(object)) return u.ToObject();
            if (t == typeof(string)) return (string)u;
            if (t == typeof(bool)) return (bool)u;
            if (t == typeof(int)) return (int)u;
            if (t == typeof(long)) return (long)u;
            if (t == typeof(double)) return (double)u;
            if (t == typeof(decimal)) return (decimal)u;
            if (t == typeof(__Array)) return (__Array)u;
            if (t == typeof(__Date)) return (__Date)u;
            if (t == typeof(__Float)) return (__Float)u;
            if (t == typeof(__Symbol)) return (__Symbol)u;
            object o = u.ToObject();
            if (o == null || t.IsInstanceOfType(o)) return o;
            return Convert.ChangeType(o, t);
        }

        public override string ToString() => _source ?? base.ToString();
    }

    /// <summary>A browser column's codeblock {|server| ...}: the server is the argument.</summary>
    [Serializable]
    public class ExpressionBlock : CodeBlock
    {
        public ExpressionBlock(Func<__Usual, __Usual> fn, string source) : base(fn, source) { }
        public ExpressionBlock(Delegate fn, string source) : base(fn, source) { }
    }

    /// <summary>A sort codeblock {|x, y| ...} for ASort: TRUE when x belongs before (or with) y.</summary>
    [Serializable]
    public class CodeBlockComparer : CodeBlock
    {
        public CodeBlockComparer(Func<__Usual, __Usual, __Usual> fn, string source) : base(fn, source) { }
        public CodeBlockComparer(Delegate fn, string source) : base(fn, source) { }
    }
}

// The delegate types the compiled code wraps codeblock bodies in (unqualified, from every namespace).
public delegate TResult Projector<T1, TResult>(T1 p0);
public delegate TResult Projection<T1, TResult>(T1 p0);
public delegate TResult Evaluator<T1, TResult>(T1 p0);
public delegate TResult Callback<T1, TResult>(T1 p0);
public delegate TResult FieldMapper<T1, TResult>(T1 p0);
public delegate TResult Combiner<T1, T2, TResult>(T1 p0, T2 p1);
