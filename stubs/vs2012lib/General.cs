// Stands in for vs2012lib (the maker's .NET helper library, not to be had here): its file helper (General.TFile),
// its SQL-to-Excel export (vsclass; Excel is not here: the sheet is written as tab-separated text, which Excel opens,
// to the path asked for and to $DAP_DRIVES/out/excel/), the list object of the dog publication (vsclass+Psy) and the
// barcode writer (ZXingLib.CodeGenerator: Code 128 drawn with System.Drawing, QR codes by QrEncoder.cs).
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using XSharp;

namespace vs2012lib.General
{
    public class TFile
    {
        /// <summary>Rewrites a file of the program's code page (Windows-1250) in UTF-8.</summary>
        public Response Convert_File_ToUTF8(string source, string target)
        {
            try
            {
                var text = File.ReadAllText(XSharp.DapPath.Map(source), XSharp.DapPath.Ansi);
                File.WriteAllText(XSharp.DapPath.ForWrite(target), text, new UTF8Encoding(false));
                return Response.Ok(target);
            }
            catch (Exception e) { return new Response { ErrorCode = 1, ErrorMessage = e.Message }; }
        }
    }
}

namespace vs2012lib
{
    public class vsclass
    {
        /// <summary>Exports a select to DocPath + ".xls" (the program's own connection reaches the database named).</summary>
        public bool sqlExport(string docPath, string select, string server, string database, string user, string password)
        {
            var sb = new StringBuilder();
            using (var c = Db.Open())
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = VO.SqlDialect.ToPostgres(select);
                using (var r = cmd.ExecuteReader())
                {
                    var cells = new string[r.FieldCount];
                    for (int i = 0; i < cells.Length; i++) cells[i] = r.GetName(i);
                    sb.Append(string.Join("\t", cells)).Append("\r\n");
                    while (r.Read())
                    {
                        for (int i = 0; i < cells.Length; i++) cells[i] = Convert.ToString(r.GetValue(i), System.Globalization.CultureInfo.InvariantCulture).TrimEnd().Replace('\t', ' ').Replace("\r", " ").Replace("\n", " ");
                        sb.Append(string.Join("\t", cells)).Append("\r\n");
                    }
                }
            }
            var path = XSharp.DapPath.ForWrite(docPath + ".xls");
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
            File.WriteAllText(Path.Combine(VO.OutLog.Dir("excel"), Path.GetFileName(path)), sb.ToString(), Encoding.UTF8);
            return true;
        }

        public bool sqlExport_Excel(string docPath, string select, string server, string database, string user, string password)
            => sqlExport(docPath, select, server, database, user, password);

        /// <summary>The list of dogs to publish (EmailDLL fills and publishes it).</summary>
        public class Psy
        {
            public bool finit => true;
            internal readonly List<string[]> Rows = new List<string[]>();
            internal void Add(params string[] row) => Rows.Add(row);
        }
    }
}

namespace vs2012lib.ZXingLib
{
    public class CodeGenerator
    {
        /// <summary>Writes a Code 128 barcode of the text (width x height pixels, margin) as PNG; returns its path.</summary>
        public string Save128Code(string text, int width, int height, int margin)
        {
            var modules = Code128.Encode(text ?? "");
            return Save(modules.Length, 1, (x, y) => modules[x], width, height, margin, "code128");
        }

        /// <summary>Writes a QR code of the text as PNG; returns its path.</summary>
        public string SaveQRCode(string text, int width, int height, int margin)
        {
            var m = QrEncoder.Encode(Encoding.UTF8.GetBytes(text ?? ""));
            int n = m.GetLength(0);
            return Save(n, n, (x, y) => m[y, x], width, height, margin, "qr");
        }

        static string Save(int cols, int rows, Func<int, int, bool> dark, int width, int height, int margin, string kind)
        {
            using (var bmp = new Bitmap(width, height))
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                float mw = (float)(width - 2 * margin) / cols, mh = (float)(height - 2 * margin) / rows;
                for (int y = 0; y < rows; y++)
                    for (int x = 0; x < cols; x++)
                        if (dark(x, y)) g.FillRectangle(Brushes.Black, margin + x * mw, margin + y * mh, mw, mh);
                var path = Path.Combine(VO.OutLog.Dir("barcode"), kind + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png");
                bmp.Save(path, ImageFormat.Png);
                return path;
            }
        }
    }

    /// <summary>Code 128 (code set B, with its check symbol) as a row of modules.</summary>
    static class Code128
    {
        static readonly string[] Patterns = {
            "212222","222122","222221","121223","121322","131222","122213","122312","132212","221213","221312","231212","112232","122132","122231","113222","123122","123221","223211","221132",
            "221231","213212","223112","312131","311222","321122","321221","312212","322112","322211","212123","212321","232121","111323","131123","131321","112313","132113","132311","211313",
            "231113","231311","112133","112331","132131","113123","113321","133121","313121","211331","231131","213113","213311","213131","311123","311321","331121","312113","312311","332111",
            "314111","221411","431111","111224","111422","121124","121421","141122","141221","112214","112412","122114","122411","142112","142211","241211","221114","413111","241112","134111",
            "111242","121142","121241","114212","124112","124211","411212","421112","421211","212141","214121","412121","111143","111341","131141","114113","114311","411113","411311","113141",
            "114131","311141","411131","211412","211214","211232","2331112" };

        internal static bool[] Encode(string text)
        {
            var codes = new List<int> { 104 };
            foreach (char ch in text) codes.Add(ch >= 32 && ch < 127 ? ch - 32 : 0);
            int sum = codes[0];
            for (int i = 1; i < codes.Count; i++) sum += codes[i] * i;
            codes.Add(sum % 103);
            codes.Add(106);
            var bits = new List<bool>();
            foreach (int c in codes)
            {
                bool bar = true;
                foreach (char w in Patterns[c]) { for (int k = 0; k < w - '0'; k++) bits.Add(bar); bar = !bar; }
            }
            return bits.ToArray();
        }
    }
}
