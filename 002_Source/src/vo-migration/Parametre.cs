/*
 * Declares the controls and kept settings of a dialog built on VO.DialogWindow, and one button
 * handler. The handler puts a status text in the shared info window and asks a Yes/No question in
 * a text box owned by the shell window. It runs Diakritika only when the answer is Yes, then hides
 * the info window whatever the answer was. The protected fields can be read and set by the rest of
 * this class and by derived windows.
 */
using VO;
using XSharp;

/// <summary>
/// Parameters dialog window.
/// </summary>
public partial class ParamOkno : VO.DialogWindow
{
    /// <summary>
    /// Bit flags OR-ed into the text box type: 0x04 | 0x20 = 0x24 (36). In the Windows message-box
    /// convention this gives Yes/No buttons with a question icon.
    /// </summary>
    private const int YesNoQuestion = 0x04 | 0x20;
    /// <summary>
    /// Value that Show returns when the user picks Yes; any other result skips the action.
    /// </summary>
    private const int IdYes = 6;

    protected VO.CheckBox oDCchkPriamy;
    protected VO.PushButton oCCbtnOK;
    protected VO.PushButton oCCbtnNavrat;
    protected VO.GroupBox oDCGroupBox2;
    protected VO.RadioButton oCCCPrepEnable;
    protected VO.RadioButton oCCCPrepDisable;
    protected VO.GroupBox oDCGroupBox3;
    protected VO.RadioButton oCCchktyp1;
    protected VO.RadioButton oCCchktyp2;
    protected VO.PushButton oCCNastavE_SKRATKA;
    protected VO.PushButton oCCNulujE_SKRATKA;
    protected VO.CheckBox GenerateReportCheck;
    protected VO.GroupBox oDCGroupBox7;
    protected VO.RadioButton oCCCKopiaEnable;
    protected VO.RadioButton oCCCKopiaDisable;
    protected VO.PushButton oCCCreatePomTables;
    protected VO.PushButton oCCbtnPrikazVS;
    protected VO.MultiLineEdit oDCMultiLinePrikaz;
    protected VO.PushButton oCCbtnPrikazCelkPohlad;
    protected VO.PushButton oCCbtnPrikazFenrevia;
    protected VO.CheckBox oDCchkBezDiakrit;
    protected VO.PushButton oCCbtnEnableTlaclib;
    protected VO.PushButton oCCbtnEnable;
    protected VO.PushButton oCCbtnPrivileg;
    protected VO.PushButton oCCbtnKoef;
    protected VO.PushButton oCCbtnDiakritika;
    protected VO.PushButton oCCbtnTrigger;
    protected VO.PushButton oCCbtnZrusCitanie;
    protected VO.PushButton oCCbtnZmenaHesla;
    protected VO.SingleLineEdit oDCOldHeslo;
    protected VO.SingleLineEdit oDCNewHeslo;
    protected VO.FixedText oDCtxtOldHeslo;
    protected VO.FixedText oDCtxtNewHeslo;
    protected VO.GroupBox oDCGroupBox9;
    protected VO.PushButton oCCbtnOKNewHeslo;
    protected VO.PushButton oCCbtnOKOldHeslo;
    protected VO.PushButton oCCbtnViewPredp;
    protected VO.PushButton oCCbtnViewPriloha;
    protected VO.PushButton oCCbtnZrusKataster;
    protected VO.PushButton oCCbtnObnovKataster;
    protected VO.PushButton oCCbtnPrikazZakaznik;
    protected VO.PushButton oCCbtnSqlIni;
    protected VO.SingleLineEdit oDCspis;
    protected VO.SingleLineEdit oDCreg_plan_id;
    protected VO.SingleLineEdit oDCTypZasielky;
    protected VO.GroupBox oDCGroupBox10;
    protected VO.FixedText oDCtxtSpis;
    protected VO.FixedText oDCtxtTypDokumentu;
    protected VO.SingleLineEdit oDCpostovne;
    protected VO.FixedText oDCtxtPostovne;
    protected VO.SingleLineEdit oDCdatum_su;
    protected VO.FixedText oDCtxtdatum_su;
    protected VO.PushButton oCCbtnZobrazSamo;
    protected VO.PushButton oCCbtnPrikazSQL;
    protected VO.PushButton oCCbtnKontrPrenosNedopl;
    protected VO.PushButton oCCbtnPrenosNedopl;
    protected VO.PushButton oCCbtnKontrPrenosPredpis;
    protected VO.PushButton oCCbtnZrusBlokovanie;
    protected VO.PushButton oCCbtnTlaclib1;
    protected VO.CheckBox oDCchkeurodual;
    protected VO.PushButton oCCbtnParamsamo;
    protected VO.CheckBox oDCchkKontrolaPrenosu;
    protected VO.RadioButton oCCPrenosFiltraDisable;
    protected VO.RadioButton oCCPrenosFiltraEnable;
    protected VO.GroupBox oDCGroupBox12;
    protected VO.PushButton oCCbtnPrenosPredpis;
    protected VO.PushButton oCCbtnMissingTabSelectInto;
    protected VO.PushButton oCCbtn_PodrobnaKontrola;
    protected VO.PushButton oCCbtnMissingTabDrop;
    protected VO.PushButton oCCbtnPrenosPredpisPes;
    protected VO.PushButton oCCbtnKontrPrenosPoznamka;
    protected VO.PushButton oCCbtnKontrola_Prenos_E_skratka;
    protected VO.PushButton oCCbtnPrecislujPes;
    protected VO.PushButton oCCbtnKontrPrenosNedoplCezPorovnanieVymerov;
    protected VO.SingleLineEdit oDCKOD_POSTA;
    protected VO.SingleLineEdit oDCKOMENTAR;
    protected VO.SingleLineEdit oDCtelefon;
    protected VO.SingleLineEdit oDCpriezvisko;
    protected VO.SingleLineEdit oDCemail;
    protected VO.SingleLineEdit oDCrozne;
    protected VO.FixedText oDCSC_KOMENTAR2;
    protected VO.FixedText oDCSC_KOMENTAR1;
    protected VO.FixedText oDCSC_KOMENTAR;
    protected VO.GroupBox oDCGroupBox11;
    protected VO.FixedText oDCSC_KOMENTAR4;
    protected VO.FixedText oDCSC_KOMENTAR5;
    protected VO.PushButton oCCbtnZmenaKody;
    protected VO.FixedText oDCSC_KOMENTAR6;
    protected VO.SingleLineEdit oDCtmst_kody;
    protected VO.PushButton oCCbtnRozdelenieABC_2022;
    protected VO.SingleLineEdit oDCreg_znacka;
    protected VO.PushButton oCCbtnDialogPosta;
    protected VO.FixedText oDCtxtSpis1;
    protected VO.FixedText oDCtxtSpis2;
    protected VO.PushButton oCCbtnGDPRZabudnutie;
    protected VO.PushButton oCCbtnGDPRinfo;
    protected VO.PushButton oCCbtnGDPRZabudnutieObnovenie;
    protected VO.PushButton oCCbtnGDPRTest;
    protected VO.SingleLineEdit oDCDruhMedia;
    protected VO.FixedText oDCtxtTypDokumentu1;
    protected VO.CheckBox EnableOzttCheck;
    protected VO.PushButton oCCbtnHelp;
    protected VO.PushButton oCCbtnUpravaCmd;
    protected VO.PushButton oCCbtnDeveloperMode;
    protected VO.PushButton oCCbtnCheckEmails;

    /// <summary>
    /// Per-instance state kept between handler calls on the same dialog; it is not reset when a
    /// handler runs.
    /// </summary>
    protected bool WithoutDiacriticsSaved;
    protected string P_TypZasielky;
    protected string P_TypZasielky1;
    protected XSharp.__Float P_POSTOVNE;
    protected string P_ActivePosta;
    protected int p_rodcis;
    protected string P_OldRokPodmienkaNedopl;
    protected string P_OldRokPodmienka;
    protected string P_FILE_OLD;
    protected string P_BYT_OLD;
    protected string P_STAVBY_OLD;
    protected string P_POZEMKY_OLD;
    protected string P_PES_OLD;
    protected string P_SUB_PES_OLD;
    protected string P_PrevodNaDznKS;
    /// <summary>
    /// __Array and __Float are XSharp runtime types, so these values keep VO array and float
    /// behaviour rather than .NET types.
    /// </summary>
    protected XSharp.__Array P_aPrevodNaDznFormat;
    protected XSharp.__Array P_aPrevodNaDznKS;
    protected string P_AUP_OLD;
    protected string P_SUB_AUP_OLD;
    protected string P_AUN_OLD;
    protected string P_SUB_AUN_OLD;
    protected string NoticeText;

    /// <summary>
    /// The Clipper convention with an empty name list lets callers pass any number of __Usual
    /// arguments; this handler ignores them all.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual btnDiakritika(params XSharp.__Usual[] u)
    {
        // The status text is shown first so it stays visible while the modal question is open; it
        // is hidden again after the answer.
        Global.Functions.oInfoOkno.info("Diakritika - naplnenie priezv_bez_abc");
        // The shell window, wrapped as a __Usual, owns the box so the question appears over the
        // main window; the caption repeats the status text.
        var box = new VO.TextBox(new XSharp.__Usual((object)Global.Functions.oShellOkno), "Chceš vykonať ?", "Diakritika - naplnenie priezv_bez_abc");
        // Type is set before Show so the box is built with Yes/No buttons instead of its default
        // type.
        box.Type = YesNoQuestion;
        // Only an exact match with 6 runs the action; for example, choosing No returns a different
        // value and goes straight to hiding the info window.
        if (box.Show() == IdYes)
        {
            Diakritika();
        }
        ((VO.Window)Global.Functions.oInfoOkno).Hide();
        // Returns this dialog wrapped in a __Usual, because the Clipper-style signature requires a
        // __Usual result.
        return new XSharp.__Usual((object)this);
    }
}
