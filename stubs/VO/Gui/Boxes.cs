// Stands in for the VO class library (GUI): the message boxes TextBox, ErrorBox, WarningBox, InfoBox and the file
// dialogs OpenDialog/SaveAsDialog. With DAP_AUTOREPLY set (tests, CI) nothing waits for a person: the box writes its text
// to $DAP_DRIVES/out/msgbox.log and answers as DAP_AUTOREPLY says (yes/no/ok/cancel).
using System;
using System.Linq;
using XSharp;
using WF = System.Windows.Forms;

namespace VO
{
    /// <summary>TextBox(oOwner, cCaption, cText [, nType]); Type = buttons (0 OK, 1 OK/Cancel, 2 Abort/Retry/Ignore,
    /// 3 Yes/No/Cancel, 4 Yes/No, 5 Retry/Cancel) + icon (16 stop, 32 question, 48 exclamation, 64 information).
    /// Show() returns the reply: 1 OK, 2 Cancel, 3 Abort, 4 Retry, 5 Ignore, 6 Yes, 7 No.</summary>
    public class TextBox : VObject
    {
        public __Usual Owner { get; set; }
        public string Caption { get; set; }
        public string Message { get; set; }
        public int Type { get; set; }
        /// <summary>Test hook: every box shown, with its reply (after the reply is chosen).</summary>
        public static Action<TextBox, int> OnShow;

        public TextBox(params __Usual[] a)
        {
            if (a != null && a.Length == 1) { Message = U.Str(a[0]); Caption = ""; return; }
            Owner = U.Arg(a, 0);
            Caption = U.Str(U.Arg(a, 1));
            Message = U.Str(U.Arg(a, 2));
            Type = U.Int(U.Arg(a, 3));
        }
        internal TextBox(Window owner, string caption, string text, int type) { Owner = U.Of(owner); Caption = caption; Message = text; Type = type; }

        public virtual __Usual Show(params __Usual[] a)
        {
            int buttons = Type & 0xF;
            int reply;
            var auto = OutLog.AutoReply();
            if (auto != null) reply = AutoAnswer(buttons, auto);
            else
            {
                WF.Form owner = Window.BoxOwner(U.Obj(Owner) as Window);
                var r = owner != null && owner.Visible
                    ? WF.MessageBox.Show(owner, Message ?? "", Caption ?? "", (WF.MessageBoxButtons)buttons, Icon())
                    : WF.MessageBox.Show(Message ?? "", Caption ?? "", (WF.MessageBoxButtons)buttons, Icon());
                reply = (int)r;
            }
            OutLog.Append("msgbox.log", DateTime.Now.ToString("s") + " [" + GetType().Name + "] " + Caption + " | " + (Message ?? "").Replace("\r\n", "\\n").Replace("\n", "\\n") + " => " + reply);
            OnShow?.Invoke(this, reply);
            return reply;
        }
        WF.MessageBoxIcon Icon()
        {
            switch (Type & 0xF0)
            {
                case 16: return WF.MessageBoxIcon.Error;
                case 32: return WF.MessageBoxIcon.Question;
                case 48: return WF.MessageBoxIcon.Warning;
                case 64: return WF.MessageBoxIcon.Information;
                default: return WF.MessageBoxIcon.None;
            }
        }
        static int AutoAnswer(int buttons, string auto)
        {
            bool yes = auto == "yes" || auto == "ok" || auto == "y";
            switch (buttons)
            {
                case 0: return 1;                              // OK
                case 1: return yes ? 1 : 2;                    // OK / Cancel
                case 2: return yes ? 4 : 3;                    // Abort / Retry / Ignore
                case 3: return yes ? 6 : auto == "cancel" ? 2 : 7;
                case 4: return yes ? 6 : 7;                    // Yes / No
                case 5: return yes ? 4 : 2;                    // Retry / Cancel
                default: return 1;
            }
        }
    }

    /// <summary>ErrorBox(oOwner, cText): OK box with the stop icon, caption "Error".</summary>
    public class ErrorBox : TextBox
    {
        public ErrorBox(params __Usual[] a) : base(U.Arg(a, 0), "Error", U.Arg(a, 1)) { Type = 16; }
    }

    /// <summary>WarningBox(oOwner, cCaption, cText): OK box with the exclamation icon.</summary>
    public class WarningBox : TextBox
    {
        public WarningBox(params __Usual[] a) : base(a) { Type = 48; }
    }

    /// <summary>InfoBox(oOwner, cCaption, cText): OK box with the information icon.</summary>
    public class InfoBox : TextBox
    {
        public InfoBox(params __Usual[] a) : base(a) { Type = 64; }
    }

    /// <summary>OpenDialog(oOwner, cFileMask): Show() asks for a file; FileName is the chosen path ("" when cancelled).
    /// Under DAP_AUTOREPLY the answer is DAP_OPENFILE (a path; empty when unset) and the question is logged to msgbox.log.</summary>
    public class OpenDialog : VObject
    {
        public __Usual Owner { get; }
        public string InitialDirectory { get; set; } = "";
        public string Caption { get; set; } = "";
        public string Mask { get; set; } = "*.*";
        public __Usual FileName { get; protected set; } = "";
        protected virtual bool Save => false;
        public OpenDialog(params __Usual[] a)
        {
            Owner = U.Arg(a, 0);
            var m = U.Str(U.Arg(a, 1));
            if (m.Length > 0) { if (m.Contains("*")) Mask = m; else FileName = m; }
        }
        public virtual __Usual Show(params __Usual[] a)
        {
            if (OutLog.AutoReply() != null)
            {
                var f = Environment.GetEnvironmentVariable(Save ? "DAP_SAVEFILE" : "DAP_OPENFILE") ?? "";
                FileName = f;
                OutLog.Append("msgbox.log", DateTime.Now.ToString("s") + " [" + GetType().Name + "] " + Caption + " " + Mask + " => " + f);
                return f.Length > 0;
            }
            WF.FileDialog d = Save ? (WF.FileDialog)new WF.SaveFileDialog() : new WF.OpenFileDialog();
            d.Filter = Mask + "|" + Mask + "|*.*|*.*";
            if (InitialDirectory.Length > 0) d.InitialDirectory = OutLog.MapPath(InitialDirectory);
            if (Caption.Length > 0) d.Title = Caption;
            var fn = U.Str(FileName);
            if (fn.Length > 0) d.FileName = fn;
            if (d.ShowDialog() == WF.DialogResult.OK) { FileName = d.FileName; return true; }
            FileName = "";
            return false;
        }
    }

    public class SaveAsDialog : OpenDialog
    {
        public SaveAsDialog(params __Usual[] a) : base(a) { }
        protected override bool Save => true;
    }
}
