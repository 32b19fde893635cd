// Stands in for the X# runtime: the array functions, 1-based as VO (positions in and out count from 1, 0 = not found),
// over the __Array type (0-based in C#).
using System;
using System.Collections.Generic;

namespace XSharp.RT
{
    public static partial class Functions
    {
        static __Array Need(__Array a, string func)
        {
            if (a == null) throw Error.ArgError(func, "array", "argument is not an array");
            return a;
        }

        public static __Usual AAdd(__Array a, __Usual value) { Need(a, "AADD").Add(value); return value; }
        public static __Usual AAdd(__Array a, object value) => AAdd(a, __Usual.op_Implicit(value));
        public static uint ALen(__Array a) => a == null ? 0u : (uint)a.Length;

        /// <summary>AScan(a, value|block [, start [, count]]): with a value VO's "=" (SetExact), with a block the first element it returns TRUE for.</summary>
        public static uint AScan(__Array a, __Usual search) => ScanCore(a, search, 1, -1, false);
        /// <summary>AScanExact: as AScan with "==".</summary>
        public static uint AScanExact(__Array a, __Usual search) => ScanCore(a, search, 1, -1, true);
        public static uint AScanExact(__Array a, object search) => ScanCore(a, __Usual.op_Implicit(search), 1, -1, true);

        /// <summary>
        /// Only the two-argument AScan and AScanExact overloads call this, so start is always 1 and
        /// count -1, and the whole array is scanned. X#'s AScan also takes an optional start and
        /// count; this stub does not accept them.
        /// </summary>
        static uint ScanCore(__Array a, __Usual search, long start, long count, bool exact)
        {
            if (a == null) return 0;
            int n = a.Length;
            int from = (int)Math.Max(1, start) - 1;
            int to = count < 0 ? n : (int)Math.Min(n, from + count);
            var block = search.IsCodeblock ? (Codeblock)search : search.ToObject() as ICodeblock;
            for (int i = from; i < to; i++)
            {
                bool hit = block != null ? (bool)block.EvalBlock(a[i])
                         : exact ? __Usual.ExactEquals(a[i], search) : __Usual.__InexactEquals(a[i], search);
                if (hit) return (uint)(i + 1);
            }
            return 0;
        }

        public static __Array ASize(__Array a, uint length) { Need(a, "ASIZE").Resize((int)length); return a; }
        public static __Array ASize(__Array a, int length) => ASize(a, (uint)Math.Max(0, length));
        public static __Array ASize(__Array a, __Usual length) => ASize(a, (uint)Math.Max(0, length.ToInt64()));

        /// <summary>AEval(a, block [, start [, count]]): the block gets the element and its position.</summary>
        public static __Array AEval(__Array a, ICodeblock block) => AEvalCore(a, block, 1, -1);
        public static __Array AEval(__Array a, ICodeblock block, __Usual start) => AEvalCore(a, block, start.IsNil ? 1 : start.ToInt64(), -1);
        public static __Array AEval(__Array a, ICodeblock block, __Usual start, __Usual count) => AEvalCore(a, block, start.IsNil ? 1 : start.ToInt64(), count.IsNil ? -1 : count.ToInt64());
        static __Array AEvalCore(__Array a, ICodeblock block, long start, long count)
        {
            Need(a, "AEVAL");
            int from = (int)Math.Max(1, start) - 1;
            int to = count < 0 ? a.Length : (int)Math.Min(a.Length, from + count);
            for (int i = from; i < to && i < a.Length; i++) block.EvalBlock(a[i], i + 1);
            return a;
        }

        /// <summary>ASort(a [, start [, count [, block]]]): stable; without a block ascending by VO's "&lt;"; a block {|x,y| ...} says x comes before y.</summary>
        public static __Array ASort(__Array a) => ASort(a, __Usual._NIL, __Usual._NIL, null);
        public static __Array ASort(__Array a, __Usual start) => ASort(a, start, __Usual._NIL, null);
        public static __Array ASort(__Array a, __Usual start, __Usual count) => ASort(a, start, count, null);
        public static __Array ASort(__Array a, __Usual start, __Usual count, ICodeblock block)
        {
            Need(a, "ASORT");
            int from = (int)(start.IsNil ? 1 : Math.Max(1, start.ToInt64())) - 1;
            int n = count.IsNil ? a.Length - from : (int)Math.Min(count.ToInt64(), a.Length - from);
            if (n > 1) a.Sort(from, n, new SortComparer(block));
            return a;
        }
        public static __Array ASort(__Array a, __Usual start, __Usual count, object block) => ASort(a, start, count, LateBind.Unwrap(block) as ICodeblock);
        sealed class SortComparer : IComparer<__Usual>
        {
            readonly ICodeblock _block;
            public SortComparer(ICodeblock block) { _block = block; }
            public int Compare(__Usual x, __Usual y)
            {
                if (_block == null) return __Usual.Compare(x, y);
                if ((bool)_block.EvalBlock(x, y)) return -1;
                if ((bool)_block.EvalBlock(y, x)) return 1;
                return 0;
            }
        }

        /// <summary>ArrayNew(n [, m ...]): an array of NILs, nested for more dimensions.</summary>
        public static __Array ArrayNew(params __Usual[] dims) => ArrayNewCore(dims, 0);
        static __Array ArrayNewCore(__Usual[] dims, int k)
        {
            int n = dims == null || dims.Length <= k ? 0 : (int)Math.Max(0, dims[k].ToInt64());
            var a = new __Array(n);
            if (dims != null && k + 1 < dims.Length)
                for (int i = 0; i < n; i++) a[i] = ArrayNewCore(dims, k + 1);
            return a;
        }
        /// <summary>ArrayBuild(): a new empty array.</summary>
        public static __Array ArrayBuild() => new __Array();
    }
}
