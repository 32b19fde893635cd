/*
 * Runs the SQL login dialog: it collects a code, a password and a working year, stores them in
 * global settings and closes the dialog. When G_THINK is set and the lowercased SQL_KOD_Z_INI
 * matches a fixed code, btnOK saves the entered code to fenrevia.sql. On a later opening, SetText
 * and PostInit read that code back into oDCkod. If autlogin.sql, which btnaut writes, contains the
 * marker text, they fill the globals and end the dialog with no user input. Otherwise PostInit
 * fills YearComboBox and shows the dialog.
 */
using XSharp;
using XSharp.Internal;
using VO;
using CoreFunctions = XSharp.Core.Functions;
using RtFunctions = XSharp.RT.Functions;
using GlobalFunctions = Global.Functions;

public partial class SQL_LOGIN : DialogWindow
{
    protected SingleLineEdit oDCkod;
    protected SingleLineEdit oDCheslo;
    protected FixedText oDCFixedText1;
    protected FixedText oDCFixedText2;
    protected PushButton OkButton;
    protected GroupBox oDCGroupBox1;
    protected FixedText TitleText;
    /// <summary>
    /// PostInit fills this list. btnOK passes its selected Value to NastavRok.
    /// </summary>
    protected ComboBox YearComboBox;
    protected PushButton AutoLoginButton;

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnaut(params __Usual[] args)
    {
        // Writes the text that SetText and PostInit search for, case-insensitively, to skip the
        // dialog on its next opening.
        CoreFunctions.MemoWrit("c:\\_fenrevia\\autlogin.sql", "autlogin");
        return __Usual.op_Implicit((object)this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnOK(params __Usual[] args)
    {
        // Every global is assigned before NastavRok and EndDialog run, so code after the dialog
        // sees the new values.
        GlobalFunctions.SQL_KOD = (string)oDCkod.CurrentText;
        GlobalFunctions.SQL_KOD_LOGIN = GlobalFunctions.SQL_KOD;
        GlobalFunctions.SQL_HESLO = (string)oDCheslo.CurrentText;
        // The entered code is saved only in this mode, where SetText and PostInit can read it
        // back.
        if (GlobalFunctions.G_THINK && RtFunctions.__StringEquals(CoreFunctions.Lower(GlobalFunctions.SQL_KOD_Z_INI), "welnozo"))
        {
            CoreFunctions.MemoWrit("c:\\_fenrevia\\fenrevia.sql", GlobalFunctions.SQL_KOD);
        }
        GlobalFunctions.CCODE = "OK";
        Utilities.Functions.NastavRok(YearComboBox.Value);
        EndDialog();
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Close(params __Usual[] args)
    {
        // When args is null or empty, NIL is passed to the base Close.
        __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        base.Close(oEvent);
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
    public override __Usual PostInit(params __Usual[] args)
    {
        string cKod;
        string cHeslo;
        __Array aRok;
        uint nRok;

        // SetText can end the dialog by auto-login here. Its check is the same as the one below.
        SetText(GlobalFunctions.SQL_KOD, GlobalFunctions.SQL_HESLO);

        if (!RtFunctions.Empty(GlobalFunctions.G_NazovProgramu))
        {
            TitleText.TextValue = GlobalFunctions.G_NazovProgramu;
        }

        cKod = "";
        cHeslo = "";
        if (GlobalFunctions.G_THINK && RtFunctions.__StringEquals(CoreFunctions.Lower(GlobalFunctions.SQL_KOD_Z_INI), "welnozo"))
        {
            cKod = CoreFunctions.MemoRead("c:\\_fenrevia\\fenrevia.sql");
            cHeslo = CoreFunctions.MemoRead("c:\\_fenrevia\\autlogin.sql");
            oDCkod.TextValue = CoreFunctions.AllTrim(cKod);
            if (CoreFunctions.At("autlogin", CoreFunctions.Lower(cHeslo)) != 0)
            {
                GlobalFunctions.SQL_KOD = CoreFunctions.AllTrim(cKod);
                GlobalFunctions.SQL_KOD_LOGIN = GlobalFunctions.SQL_KOD;
                // The password comes from the field that SetText filled from SQL_HESLO. The year
                // is G_ROK, because the combo box is still empty.
                GlobalFunctions.SQL_HESLO = (string)oDCheslo.CurrentText;
                GlobalFunctions.CCODE = "OK";
                Utilities.Functions.NastavRok(GlobalFunctions.G_ROK);
                GlobalFunctions.GBezLogin = true;
                EndDialog();
                return __Usual._NIL;
            }
        }

        AutoLoginButton.Show();

        nRok = RtFunctions.Year(GlobalFunctions.GToDay);
        Origin = new Point(250, 200);
        aRok = new __Array(new __Usual[0]);
        // nRok is 2024 in this example: the loop runs for i = 1 to 14 and adds the strings "2011"
        // to "2024".
        for (uint i = 1; i <= nRok - 2010; i++)
        {
            RtFunctions.AAdd(aRok, CoreFunctions.AllTrim(RtFunctions.Str(i + 2010)));
        }
        // On or after the date CToD parses from "01.12." plus the year, the next year, "2025" in
        // the example, is also offered.
        if (GlobalFunctions.GToDay >= RtFunctions.CToD("01.12." + CoreFunctions.AllTrim(RtFunctions.Str(nRok))))
        {
            RtFunctions.AAdd(aRok, CoreFunctions.AllTrim(RtFunctions.Str(nRok + 1)));
        }
        // Appends G_ROK when AScan does not find it, so the value assigned below is in the list.
        if (RtFunctions.AScan(aRok, GlobalFunctions.G_ROK) == 0)
        {
            RtFunctions.AAdd(aRok, GlobalFunctions.G_ROK);
        }
        for (uint i = 1; i <= RtFunctions.Len(aRok); i++)
        {
            YearComboBox.AddItem(aRok[(int)i - 1]);
        }
        YearComboBox.Value = GlobalFunctions.G_ROK;

        if (CoreFunctions.File("c:\\_fenrevia\\fenrevia.sql"))
        {
            AutoLoginButton.Show();
        }

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "kod", "heslo" })]
    public virtual __Usual SetText(params __Usual[] args)
    {
        // Missing arguments become NIL, so both fields are cleared when nothing is passed.
        __Usual kod = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        __Usual heslo = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
        string cAutKod = "";
        string cAutLog = "";
        oDCkod.Value = kod;
        oDCheslo.Value = heslo;
        if (!RtFunctions.Empty(GlobalFunctions.G_NazovProgramu))
        {
            TitleText.Value = GlobalFunctions.G_NazovProgramu;
        }

        if (GlobalFunctions.G_THINK && RtFunctions.__StringEquals(CoreFunctions.Lower(GlobalFunctions.SQL_KOD_Z_INI), "welnozo"))
        {
            cAutKod = CoreFunctions.MemoRead("c:\\_fenrevia\\fenrevia.sql");
            cAutLog = CoreFunctions.MemoRead("c:\\_fenrevia\\autlogin.sql");
            oDCkod.Value = CoreFunctions.AllTrim(cAutKod);
            if (CoreFunctions.At("autlogin", CoreFunctions.Lower(cAutLog)) != 0)
            {
                GlobalFunctions.SQL_KOD = CoreFunctions.AllTrim(cAutKod);
                GlobalFunctions.SQL_KOD_LOGIN = GlobalFunctions.SQL_KOD;
                // Unlike PostInit, this takes the password from the heslo argument, not from the
                // field.
                GlobalFunctions.SQL_HESLO = (string)heslo;
                GlobalFunctions.CCODE = "OK";
                Utilities.Functions.NastavRok(GlobalFunctions.G_ROK);
                GlobalFunctions.GBezLogin = true;
                EndDialog();
                return __Usual._NIL;
            }
        }
        return __Usual._NIL;
    }
}
