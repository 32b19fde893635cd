// Stands in for Word automation (Microsoft.Office.Interop.Word), a host that is not rebuilt here. A document the code
// opens is read as text (a .doc/.docx template, being binary, gives an empty text); mail merge fills its «field» /
// {MERGEFIELD field} / <<field>> places from the data source (an SQL select over the program's ODBC connection, or a
// DBF file) and keeps the merged values; SaveAs and PrintOut write the text with its fields filled to the path asked
// for and to $DAP_DRIVES/out/word/ (a binary template's merge is written as one "field: value" line per field).
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat { wdFormatDocument = 0, wdFormatTemplate = 1, wdFormatText = 2, wdFormatRTF = 6, wdFormatHTML = 8, wdFormatXMLDocument = 12, wdFormatPDF = 17 }
    public enum WdSaveOptions { wdDoNotSaveChanges = 0, wdSaveChanges = -1, wdPromptToSaveChanges = -2 }
    public enum WdMailMergeDestination { wdSendToNewDocument = 0, wdSendToPrinter = 1, wdSendToEmail = 2, wdSendToFax = 3 }
    public enum WdMergeSubType { wdMergeSubTypeOther = 0, wdMergeSubTypeAccess = 1, wdMergeSubTypeOAL = 2, wdMergeSubTypeOLEDBWord = 3, wdMergeSubTypeWorks = 4, wdMergeSubTypeOLEDBText = 5, wdMergeSubTypeOutlook = 6, wdMergeSubTypeWord = 7, wdMergeSubTypeWord2000 = 8 }
    public enum WdPrintOutRange { wdPrintAllDocument = 0, wdPrintSelection = 1, wdPrintCurrentPage = 2, wdPrintFromTo = 3, wdPrintRangeOfPages = 4 }
    public enum WdPrintOutPages { wdPrintAllPages = 0, wdPrintOddPagesOnly = 1, wdPrintEvenPagesOnly = 2 }
    public enum WdPrintOutItem { wdPrintDocumentContent = 0, wdPrintProperties = 1, wdPrintComments = 2 }
    public enum WdViewType { wdNormalView = 1, wdOutlineView = 2, wdPrintView = 3, wdPrintPreview = 4, wdMasterView = 5, wdWebView = 6, wdReadingView = 7 }

    public interface _Application
    {
        string Version { get; }
        bool Visible { get; set; }
        Documents Documents { get; }
        Document ActiveDocument { get; }
        void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null);
    }

    public interface Application : _Application { }

    public class ApplicationClass : Application
    {
        public ApplicationClass() { Documents = new Documents(this); }
        /// <summary>There is no Word here: the version answers as no known release (the code's 15.0/16.0 view tweaks are skipped).</summary>
        public string Version => "0.0";
        public bool Visible { get; set; }
        public Documents Documents { get; }
        public Document ActiveDocument => Documents.Active;
        /// <summary>
        /// Quit closes every document without saving, whatever SaveChanges says; Word saves the
        /// documents when it is given wdSaveChanges.
        /// </summary>
        public void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null) => Documents.CloseAll();
    }

    public class Documents : System.Collections.IEnumerable
    {
        readonly List<DocumentClass> _docs = new List<DocumentClass>();
        internal readonly ApplicationClass App;
        internal Documents(ApplicationClass app) { App = app; }

        public int Count => _docs.Count;
        internal DocumentClass Active => _docs.Count == 0 ? null : _docs[_docs.Count - 1];

        public Document Open(object FileName, object ConfirmConversions = null, object ReadOnly = null, object AddToRecentFiles = null,
            object PasswordDocument = null, object PasswordTemplate = null, object Revert = null, object WritePasswordDocument = null,
            object WritePasswordTemplate = null, object Format = null, object Encoding = null, object Visible = null)
        {
            string name = Convert.ToString(FileName is XSharp.__Usual u ? u.ToObject() : FileName) ?? "";
            string path = XSharp.DapPath.Map(name);
            // A missing file raises a FileNotFoundException here, where Word raises a COM error;
            // ReadOnly, Format, the passwords and the other options are ignored.
            if (!File.Exists(path)) throw new FileNotFoundException("Word: the file " + name + " does not exist.", name);
            return Add(new DocumentClass(this, name, DocumentClass.ReadText(path)));
        }

        internal DocumentClass Add(DocumentClass d) { _docs.Add(d); return d; }
        internal void Remove(DocumentClass d) { _docs.Remove(d); }
        internal void CloseAll() { _docs.Clear(); }
        public System.Collections.IEnumerator GetEnumerator() => _docs.GetEnumerator();
    }

    public interface _Document
    {
        string Name { get; }
        MailMerge MailMerge { get; }
        Characters Characters { get; }
        Range Range(object Start = null, object End = null);
        void SaveAs(object FileName = null, object FileFormat = null);
        void PrintOut(object Background = null, object Append = null, object Range = null, object OutputFileName = null,
            object From = null, object To = null, object Item = null, object Copies = null, object Pages = null,
            object PageType = null, object PrintToFile = null, object Collate = null, object FileName = null,
            object ActivePrinterMacGX = null, object ManualDuplexPrint = null);
        void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null);
    }

    public interface Document : _Document { }

    public class DocumentClass : Document
    {
        readonly Documents _owner;
        /// <summary>The text; for a merged document, the template's text with the values.</summary>
        internal string Text;
        /// <summary>The merged records (field, value), for a template whose text can't be read.</summary>
        internal readonly List<List<KeyValuePair<string, string>>> Merged = new List<List<KeyValuePair<string, string>>>();

        internal DocumentClass(Documents owner, string name, string text)
        {
            _owner = owner; FullName = name; Text = text ?? "";
            MailMerge = new MailMerge(this);
            ActiveWindow = new Window();
        }

        internal Documents Owner => _owner;
        public string FullName { get; }
        public string Name => Path.GetFileName(FullName.Replace('\\', '/'));
        public MailMerge MailMerge { get; }
        public Window ActiveWindow { get; }
        public Characters Characters => new Characters(Text.Length);
        public Range Range(object Start = null, object End = null)
        {
            int s = Start == null ? 0 : Math.Max(0, Convert.ToInt32(Start));
            int e = End == null ? Text.Length : Math.Min(Text.Length, Convert.ToInt32(End));
            return new Range(e > s ? Text.Substring(s, e - s) : "");
        }

        /// <summary>The text with its fields filled, as written out.</summary>
        internal string Output()
        {
            if (Text.Length > 0 || Merged.Count == 0) return Text;
            var sb = new StringBuilder();
            foreach (var rec in Merged)
            {
                foreach (var kv in rec) sb.Append(kv.Key).Append(": ").Append(kv.Value).Append("\r\n");
                sb.Append("\r\n");
            }
            return sb.ToString();
        }

        public void SaveAs(object FileName = null, object FileFormat = null)
        {
            string name = Convert.ToString(FileName is XSharp.__Usual u ? u.ToObject() : FileName) ?? Name;
            string path = XSharp.DapPath.ForWrite(name);
            // FileFormat is ignored: the text is written as UTF-8 whatever format is asked for, so
            // wdFormatPDF or wdFormatDocument still gives a text file, where Word converts the
            // document.
            File.WriteAllText(path, Output(), Encoding.UTF8);
            File.WriteAllText(Path.Combine(VO.OutLog.Dir("word"), Path.GetFileName(path) + ".txt"),
                "source: " + FullName + "\r\nsaved as: " + name + " (format " + FileFormat + ")\r\n\r\n" + Output(), Encoding.UTF8);
        }

        public void PrintOut(object Background = null, object Append = null, object Range = null, object OutputFileName = null,
            object From = null, object To = null, object Item = null, object Copies = null, object Pages = null,
            object PageType = null, object PrintToFile = null, object Collate = null, object FileName = null,
            object ActivePrinterMacGX = null, object ManualDuplexPrint = null)
        {
            // Nothing reaches a printer: Range, From, To, Pages and the other options are ignored,
            // and only Copies is written into the file.
            var f = Path.Combine(VO.OutLog.Dir("word"), "print_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Path.GetFileNameWithoutExtension(Name) + ".txt");
            File.WriteAllText(f, "printed: " + FullName + ", copies: " + (Copies ?? 1) + "\r\n\r\n" + Output(), Encoding.UTF8);
        }

        /// <summary>
        /// SaveChanges is ignored, and the document is simply dropped from the list, with none of
        /// the saving or prompting Word may do.
        /// </summary>
        public void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null) => _owner.Remove(this);

        /// <summary>A document's text: a text/RTF/HTML file as it is; a .doc/.docx (binary) gives no text.</summary>
        internal static string ReadText(string path)
        {
            var ext = Path.GetExtension(path).ToLowerInvariant();
            if (ext == ".doc" || ext == ".docx" || ext == ".dot" || ext == ".dotx" || ext == ".pdf") return "";
            return ISSAMO.Core.HTML.TextFile.Read(path);
        }
    }

    public class MailMerge
    {
        readonly DocumentClass _doc;
        internal MailMerge(DocumentClass doc) { _doc = doc; DataSource = new MailMergeDataSource(); }
        public bool SuppressBlankLines { get; set; }
        public WdMailMergeDestination Destination { get; set; }
        public MailMergeDataSource DataSource { get; }

        public void OpenDataSource(string Name, object Format = null, object ConfirmConversions = null, object ReadOnly = null,
            object LinkToSource = null, object AddToRecentFiles = null, object PasswordDocument = null, object PasswordTemplate = null,
            object Revert = null, object WritePasswordDocument = null, object WritePasswordTemplate = null, object Connection = null,
            object SQLStatement = null, object SQLStatement1 = null, object OpenExclusive = null, object SubType = null)
        {
            // SQLStatement1 is ignored, although Word appends it to SQLStatement, and the
            // program's own connection string takes precedence over the Connection argument.
            DataSource.Load(Name, Connection as string, SQLStatement as string);
        }

        static readonly Regex Field = new Regex(@"«\s*([^»]+?)\s*»|\{\s*MERGEFIELD\s+""?([^}""\s]+)""?[^}]*\}|<<\s*([^>]+?)\s*>>", RegexOptions.IgnoreCase);

        /// <summary>Merges records FirstRecord..LastRecord into a new document, which becomes the active one.</summary>
        public void Execute(object Pause = null)
        {
            var ds = DataSource;
            int first = Math.Max(1, ds.FirstRecord), last = ds.LastRecord <= 0 ? ds.Rows.Count : Math.Min(ds.LastRecord, ds.Rows.Count);
            var merged = new DocumentClass(_doc.Owner, _doc.FullName, "");
            var text = new StringBuilder();
            for (int r = first; r <= last; r++)
            {
                var row = ds.Rows[r - 1];
                merged.Merged.Add(row);
                if (_doc.Text.Length == 0) continue;
                string t = Field.Replace(_doc.Text, m =>
                {
                    string name = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
                    foreach (var kv in row) if (string.Equals(kv.Key, name.Trim(), StringComparison.OrdinalIgnoreCase)) return kv.Value;
                    return m.Value;
                });
                if (SuppressBlankLines) t = Regex.Replace(t, @"(\r?\n)[ \t]*(?=\r?\n)", "");
                if (text.Length > 0) text.Append("\f");
                text.Append(t);
            }
            merged.Text = text.ToString();
            _doc.Owner.Add(merged);
        }
    }

    public class MailMergeDataSource
    {
        public int FirstRecord { get; set; } = 1;
        public int LastRecord { get; set; }
        internal readonly List<List<KeyValuePair<string, string>>> Rows = new List<List<KeyValuePair<string, string>>>();

        internal void Load(string name, string connection, string select)
        {
            Rows.Clear();
            if (!string.IsNullOrEmpty(select))
            {
                // the connection Word is given names the program's DSN; the program's own connection reaches the same data
                var cs = VO.SQLConnection.Default?.ConnectString;
                if (string.IsNullOrEmpty(cs)) cs = connection;
                using (var c = new OdbcConnection(cs))
                {
                    c.Open();
                    using (var cmd = c.CreateCommand())
                    {
                        cmd.CommandText = VO.SqlDialect.ToPostgres(select);
                        using (var r = cmd.ExecuteReader())
                            while (r.Read())
                            {
                                var row = new List<KeyValuePair<string, string>>();
                                for (int i = 0; i < r.FieldCount; i++) row.Add(new KeyValuePair<string, string>(r.GetName(i), Convert.ToString(r.GetValue(i))?.TrimEnd()));
                                Rows.Add(row);
                            }
                    }
                }
            }
            else if (!string.IsNullOrEmpty(name))
            {
                var db = new VO.DbServer(name);
                try
                {
                    db.GoTop();
                    while (!db.EoF)
                    {
                        var row = new List<KeyValuePair<string, string>>();
                        for (int i = 1; i <= db.FCount; i++)
                            row.Add(new KeyValuePair<string, string>(db.FieldName(i), XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.AsString(db.FIELDGET(i)))));
                        Rows.Add(row);
                        db.Skip();
                    }
                }
                finally { db.Close(); }
            }
            LastRecord = Rows.Count;
        }
    }

    public class Window
    {
        public View View { get; } = new View();
    }

    public class View
    {
        public WdViewType Type { get; set; } = WdViewType.wdPrintView;
    }

    public class Characters
    {
        internal Characters(int n) { Count = n; }
        public int Count { get; }
    }

    public class Range
    {
        internal Range(string text) { Text = text; }
        /// <summary>
        /// Setting Text changes only this object, not the document it was taken from; in Word,
        /// setting it replaces that stretch of the document.
        /// </summary>
        public string Text { get; set; }
    }
}
