// Stands in for the QR part of ZXing that vs2012lib's CodeGenerator uses (not to be had here): a small QR code
// encoder — byte mode, error correction level L, versions 1 to 10 (up to 271 bytes), mask 0.
using System;
using System.Collections.Generic;

namespace vs2012lib.ZXingLib
{
    static class QrEncoder
    {
        // per version 1..10 (level L): total codewords, EC codewords per block, blocks of group 1, data cw in group 1, blocks of group 2
        static readonly int[,] Table = {
            { 26, 7, 1, 19, 0 }, { 44, 10, 1, 34, 0 }, { 70, 15, 1, 55, 0 }, { 100, 20, 1, 80, 0 }, { 134, 26, 1, 108, 0 },
            { 172, 18, 2, 68, 0 }, { 196, 20, 2, 78, 0 }, { 242, 24, 2, 97, 0 }, { 292, 30, 2, 116, 0 }, { 346, 18, 2, 68, 2 } };
        static readonly int[][] Align = {
            new int[0], new[] { 6, 18 }, new[] { 6, 22 }, new[] { 6, 26 }, new[] { 6, 30 }, new[] { 6, 34 },
            new[] { 6, 22, 38 }, new[] { 6, 24, 42 }, new[] { 6, 26, 46 }, new[] { 6, 28, 50 } };

        /// <summary>
        /// This stub always writes byte mode at error correction level L with mask 0. ZXing picks
        /// numeric, alphanumeric or byte mode from the content and scores all eight masks to choose
        /// the one with the lowest penalty.
        /// </summary>
        internal static bool[,] Encode(byte[] text)
        {
            int ver = 0, dataCw = 0;
            // Only versions 1 to 10 are tried here, unlike ZXing, which goes up to version 40.
            for (int v = 1; v <= 10; v++)
            {
                int t = v - 1;
                dataCw = Table[t, 2] * Table[t, 3] + Table[t, 4] * (Table[t, 3] + 1);
                int bits = 4 + (v < 10 ? 8 : 16) + 8 * text.Length;
                if (bits <= dataCw * 8) { ver = v; break; }
            }
            // Text too long gives an ArgumentException in this stub, where ZXing throws a
            // WriterException.
            if (ver == 0) throw new ArgumentException("QR: the text is too long");
            int ti = ver - 1, ecLen = Table[ti, 1];

            // data bits
            var bitList = new List<bool>();
            void Put(int val, int n) { for (int i = n - 1; i >= 0; i--) bitList.Add(((val >> i) & 1) != 0); }
            Put(4, 4); Put(text.Length, ver < 10 ? 8 : 16);
            foreach (byte b in text) Put(b, 8);
            Put(0, Math.Min(4, dataCw * 8 - bitList.Count));
            while (bitList.Count % 8 != 0) bitList.Add(false);
            var data = new List<byte>();
            for (int i = 0; i < bitList.Count; i += 8) { int b = 0; for (int k = 0; k < 8; k++) b = (b << 1) | (bitList[i + k] ? 1 : 0); data.Add((byte)b); }
            for (bool ec = true; data.Count < dataCw; ec = !ec) data.Add(ec ? (byte)0xEC : (byte)0x11);

            // blocks, error correction, interleaving
            var blocks = new List<byte[]>();
            int pos = 0;
            for (int g = 0; g < Table[ti, 2] + Table[ti, 4]; g++)
            {
                int len = Table[ti, 3] + (g < Table[ti, 2] ? 0 : 1);
                blocks.Add(data.GetRange(pos, len).ToArray()); pos += len;
            }
            var div = Divisor(ecLen);
            var ecBlocks = blocks.ConvertAll(b => Remainder(b, div));
            var all = new List<byte>();
            for (int i = 0; i < Table[ti, 3] + 1; i++) foreach (var b in blocks) if (i < b.Length) all.Add(b[i]);
            for (int i = 0; i < ecLen; i++) foreach (var e in ecBlocks) all.Add(e[i]);

            int size = 17 + 4 * ver;
            var mod = new bool[size, size];
            var fn = new bool[size, size];
            void Set(int x, int y, bool dark) { mod[y, x] = dark; fn[y, x] = true; }

            for (int i = 0; i < size; i++) { Set(6, i, i % 2 == 0); Set(i, 6, i % 2 == 0); }
            foreach (var c in new[] { (3, 3), (size - 4, 3), (3, size - 4) })
                for (int dy = -4; dy <= 4; dy++)
                    for (int dx = -4; dx <= 4; dx++)
                    {
                        int x = c.Item1 + dx, y = c.Item2 + dy, d = Math.Max(Math.Abs(dx), Math.Abs(dy));
                        if (x >= 0 && x < size && y >= 0 && y < size) Set(x, y, d != 2 && d != 4);
                    }
            var al = Align[ti];
            for (int i = 0; i < al.Length; i++)
                for (int j = 0; j < al.Length; j++)
                {
                    if ((i == 0 && j == 0) || (i == 0 && j == al.Length - 1) || (i == al.Length - 1 && j == 0)) continue;
                    for (int dy = -2; dy <= 2; dy++)
                        for (int dx = -2; dx <= 2; dx++) Set(al[i] + dx, al[j] + dy, Math.Max(Math.Abs(dx), Math.Abs(dy)) != 1);
                }
            Format(Set, size, 0); // reserve
            if (ver >= 7)
            {
                int rem = ver;
                for (int i = 0; i < 12; i++) rem = (rem << 1) ^ ((rem >> 11) * 0x1F25);
                int vb = ver << 12 | rem;
                for (int i = 0; i < 18; i++)
                {
                    bool bit = ((vb >> i) & 1) != 0;
                    int a = size - 11 + i % 3, b = i / 3;
                    Set(a, b, bit); Set(b, a, bit);
                }
            }

            int n = 0;
            for (int right = size - 1; right >= 1; right -= 2)
            {
                if (right == 6) right = 5;
                for (int vert = 0; vert < size; vert++)
                    for (int j = 0; j < 2; j++)
                    {
                        int x = right - j;
                        bool up = ((right + 1) & 2) == 0;
                        int y = up ? size - 1 - vert : vert;
                        if (fn[y, x]) continue;
                        bool bit = n < all.Count * 8 && ((all[n >> 3] >> (7 - (n & 7))) & 1) != 0;
                        n++;
                        // The mask is fixed here, with no penalty scoring of the others as ZXing
                        // does.
                        mod[y, x] = bit ^ ((x + y) % 2 == 0); // mask 0
                    }
            }
            Format(Set, size, 0);
            return mod;
        }

        static void Format(Action<int, int, bool> set, int size, int mask)
        {
            int d = 1 << 3 | mask; // level L = 01
            int rem = d;
            for (int i = 0; i < 10; i++) rem = (rem << 1) ^ ((rem >> 9) * 0x537);
            int bits = (d << 10 | rem) ^ 0x5412;
            bool B(int i) => ((bits >> i) & 1) != 0;
            for (int i = 0; i <= 5; i++) set(8, i, B(i));
            set(8, 7, B(6)); set(8, 8, B(7)); set(7, 8, B(8));
            for (int i = 9; i < 15; i++) set(14 - i, 8, B(i));
            for (int i = 0; i < 8; i++) set(size - 1 - i, 8, B(i));
            for (int i = 8; i < 15; i++) set(8, size - 15 + i, B(i));
            set(8, size - 8, true);
        }

        static int Mul(int x, int y)
        {
            int z = 0;
            for (int i = 7; i >= 0; i--) { z = (z << 1) ^ ((z >> 7) * 0x11D); z ^= ((y >> i) & 1) * x; }
            return z;
        }

        static byte[] Divisor(int degree)
        {
            var r = new byte[degree];
            r[degree - 1] = 1;
            int root = 1;
            for (int i = 0; i < degree; i++)
            {
                for (int j = 0; j < degree; j++)
                {
                    r[j] = (byte)Mul(r[j], root);
                    if (j + 1 < degree) r[j] ^= r[j + 1];
                }
                root = Mul(root, 2);
            }
            return r;
        }

        static byte[] Remainder(byte[] data, byte[] div)
        {
            var r = new byte[div.Length];
            foreach (byte b in data)
            {
                int f = b ^ r[0];
                Array.Copy(r, 1, r, 0, r.Length - 1);
                r[r.Length - 1] = 0;
                for (int i = 0; i < r.Length; i++) r[i] ^= (byte)Mul(div[i], f);
            }
            return r;
        }
    }
}
