// Stands in for the X# runtime: __Array, the VO ARRAY (a growable list of USUALs; nested arrays make rows).
// The compiled code indexes it 0-based (a[0] is VO's a[1]); the VO array functions (xfuncs) count from 1.
using System;
using System.Collections;
using System.Collections.Generic;

namespace XSharp
{
    [Serializable]
    public class __Array : IIndexer, IEnumerable<__Usual>
    {
        private readonly List<__Usual> _items;

        public __Array() { _items = new List<__Usual>(); }
        /// <summary>ArrayNew(n): n NIL elements.</summary>
        public __Array(int length)
        {
            _items = new List<__Usual>(Math.Max(length, 0));
            for (int i = 0; i < length; i++) _items.Add(__Usual._NIL);
        }
        public __Array(uint length) : this((int)length) { }
        public __Array(IEnumerable<__Usual> items) { _items = new List<__Usual>(items ?? new __Usual[0]); }
        public __Array(__Usual[] items) { _items = new List<__Usual>(items ?? new __Usual[0]); }
        public __Array(object[] items)
        {
            _items = new List<__Usual>();
            if (items != null) foreach (var o in items) _items.Add(new __Usual(o));
        }

        /// <summary>Element by 0-based index; a wrong index is VO's "array access out of bounds" error.</summary>
        public __Usual this[int index]
        {
            get { Check(index); return _items[index]; }
            set { Check(index); _items[index] = value; }
        }
        public __Usual this[long index] { get => this[(int)index]; set => this[(int)index] = value; }
        /// <summary>a[i, j]: element j of the sub-array at i (both 0-based).</summary>
        public __Usual this[int index, int index2]
        {
            get { return Sub(index)[index2]; }
            set { Sub(index)[index2] = value; }
        }
        public __Usual this[int index, int index2, int index3]
        {
            get { return Sub(index).Sub(index2)[index3]; }
            set { Sub(index).Sub(index2)[index3] = value; }
        }

        private __Array Sub(int index)
        {
            __Usual u = this[index];
            __Array a = u.IsArray ? (__Array)u : null;
            if (a == null) throw new InvalidOperationException("Array access: element " + (index + 1) + " is not an array");
            return a;
        }

        private void Check(int index)
        {
            // An index outside the array throws IndexOutOfRangeException in this stub, unlike the
            // X# runtime, which raises its own bound Error.
            if (index < 0 || index >= _items.Count)
                throw new IndexOutOfRangeException("Array access out of bounds: index " + (index + 1) + ", length " + _items.Count);
        }

        public int Length => _items.Count;
        public int Count => _items.Count;

        public void Add(__Usual value) => _items.Add(value);
        /// <summary>Inserts at a 0-based position (AIns shifts the last element out; this grows).</summary>
        public void Insert(int index, __Usual value) => _items.Insert(index, value);
        public void RemoveAt(int index) => _items.RemoveAt(index);
        /// <summary>ASize: cut or pad with NIL.</summary>
        public void Resize(int length)
        {
            if (length < 0) length = 0;
            if (length < _items.Count) _items.RemoveRange(length, _items.Count - length);
            while (_items.Count < length) _items.Add(__Usual._NIL);
        }
        public void Clear() => _items.Clear();
        /// <summary>Sorts elements [start, start+count) (0-based) by the comparison.</summary>
        public void Sort(int start, int count, IComparer<__Usual> comparer)
        {
            // stable sort, as the VO user expects equal rows to keep their order
            var part = _items.GetRange(start, count);
            var keyed = new List<KeyValuePair<int, __Usual>>(part.Count);
            for (int i = 0; i < part.Count; i++) keyed.Add(new KeyValuePair<int, __Usual>(i, part[i]));
            keyed.Sort((x, y) => { int c = comparer.Compare(x.Value, y.Value); return c != 0 ? c : x.Key.CompareTo(y.Key); });
            for (int i = 0; i < keyed.Count; i++) _items[start + i] = keyed[i].Value;
        }
        /// <summary>AClone: a copy with sub-arrays copied too.</summary>
        public __Array Clone()
        {
            var a = new __Array();
            foreach (var u in _items) a._items.Add(u.IsArray ? new __Usual(((__Array)u)?.Clone()) : u);
            return a;
        }
        public __Usual[] ToArray() => _items.ToArray();

        public IEnumerator<__Usual> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();

        public override string ToString() => "{[" + _items.Count + "]}";
    }
}
