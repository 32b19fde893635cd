// Stands in for the VO SDK's Win32 API library (VOWin32APILibrary.Functions): the few Windows calls the program makes
// around the GUI. Opening or printing a file in another program (ShellExecute) is not rebuilt: what was asked is written
// to $DAP_DRIVES/out/run/commands.log. MessageBox goes through the VO message box (DAP_AUTOREPLY honoured).
using System;
using XSharp;

namespace VOWin32APILibrary
{
    public static class Functions
    {
        static string Text(__Psz p) => p.Value ?? "";

        /// <summary>ShellExecute(hWnd, "open"/"print", cFile, ...): logged as "ShellExecute verb file".</summary>
        public static IntPtr ShellExecute(object hwnd, __Psz operation, __Psz file, IntPtr parameters, IntPtr directory, int showCmd)
        {
            System.IO.File.AppendAllText(System.IO.Path.Combine(VO.OutLog.Dir("run"), "commands.log"),
                DateTime.Now.ToString("s") + " ShellExecute " + Text(operation) + " " + Text(file) + Environment.NewLine);
            return new IntPtr(42);   // > 32: success, as Windows answers
        }

        /// <summary>FindWindow(cClass, cTitle): no other program's window exists here.</summary>
        public static IntPtr FindWindow(__Psz className, __Psz windowName) => IntPtr.Zero;

        public static bool SetForegroundWindow(IntPtr hwnd) => hwnd != IntPtr.Zero;

        /// <summary>MessageBox(hWnd, cText, cCaption, nType): the VO text box (returns IDOK/IDYES...).</summary>
        public static int MessageBox(object hwnd, __Psz text, __Psz caption, uint type)
        {
            var box = new VO.TextBox(__Usual._NIL, Text(caption), Text(text)) { Type = (int)type };
            return (int)box.Show();
        }

        /// <summary>MessageBeep: no sound here.</summary>
        public static bool MessageBeep(uint type) => true;
    }
}
