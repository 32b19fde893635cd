/*
 * Event handlers for a data window that works over the browse subform oSFEvidOknoBr and the global
 * table dbevidpopl: filtering, searching, sorting, moving to the first or last record, printing,
 * bulk interest recalculation and closing the program. After the subform moves its record, most
 * handlers copy the rodcis, priezvisko and id_mcasti fields of the current dbevidpopl record into
 * the globals G_RODCIS, G_PRIEZV and G_ID_MCASTI, then call the subform's NastavPrav. Filter,
 * search and sort first check which field has focus, and filter and sort reopen the window through
 * OpenEvidOkno when the subform reports success.
 */
using XSharp;
using XSharp.Internal;
using VO;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

#pragma warning disable 1591

public partial class EvidOkno : DataWindow
{
    protected SingleLineEdit oDCRodcisHladaj;
    protected SingleLineEdit SurnameSearchEdit;
    protected SingleLineEdit BirthNumberSearchEdit;
    protected SingleLineEdit ItemList;
    protected PushButton oCCbtnPenale;
    protected PushButton oCCbtnSplatky;
    protected CheckBox oDCCheckBox2;
    protected CheckBox oDCCheckBoxPrav;
    protected CheckBox oDCCheckBoxFyz;
    protected EvidOknoBr oSFEvidOknoBr;
    protected PushButton oCCbtnPopl;
    protected PushButton oCCbtnVymer;
    protected PushButton PaymentsButton;
    protected PushButton oCCbtnDoklady;
    protected PushButton oCCbtnNedopl;
    protected PushButton oCCbtnPokuty;
    protected CheckBox OnlyTaxCheck;
    protected PushButton oCCbtnDovpredpis;
    protected PushButton YearButton;
    protected CheckBox oDCIbaJeden;
    protected RadioButton oCCradRodcis;
    protected RadioButton oCCradPriezvisko;
    protected ComboBox AccessComboBox;
    protected CheckBox oDCCheckBoxFA;
    protected CheckBox oDCCheckBoxBezFA;
    protected CheckBox oDCCheckBoxVymer;
    protected CheckBox oDCCheckBoxBezVymeru;
    protected FixedText oDCFixedText1;
    protected FixedText oDCFixedText2;
    protected FixedText oDCFixedText3;
    protected FixedText oDCFixedText4;
    protected CheckBox OnlyUpvsCheck;
    protected CheckBox oDCchk_eDesk_Nie;
    protected PushButton oCCbtnInfoDoklady;
    protected ComboBox YearCombo;
    protected PushButton oCCbtnNedopl_nv;
    protected CheckBox oDCchk_eDesk_Ano;

    protected __Array ObjectList;
    protected __Array AbbreviationList;
    protected __Array aPomocne;
    protected __Array aNazPomocne;
    protected __Array NameList;
    protected string buf;
    protected bool IsIndexed;

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual _Filter(params __Usual[] x)
    {
        // True when the subform shows its browse view. zmena keeps this flag so that OpenEvidOkno
        // can reopen the window in the same view.
        bool bc = (__Symbol)oSFEvidOknoBr.CurrentView == FieldSymbols._browseview;
        __Usual zmena = bc;
        // Names of the window's own search and list controls. In form view, focus on one of these,
        // or on a control whose name starts with SINGLE_, means no data field is selected to act
        // on.
        __Array ab = new __Array(new __Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" });
        bool check = false;
        if (!bc)
        {
            // The focus name is uppercased before comparing, so "rodcisHladaj" matches
            // "RODCISHLADAJ", and "single_x" gives the seven-character prefix "SINGLE_".
            if (RT.AScanExact(ab, Core.Upper(Global.Functions.pFokusMenoDBFPrem)) > 0 || RT.__StringEquals(Core.Upper(RT.SubStr(Global.Functions.pFokusMenoDBFPrem, 1, 7)), "SINGLE_"))
            {
                AssessmentUtils.Functions.OZT("Nenastavená filtrovacia položka",
                    "Nastav kurzor na položku, podľa ktorej chceš filtrovať!");
                // Unlike search and sort, the filter does not return here. It shows the warning,
                // keeps going and passes check = true to the subform's _Filter.
                check = true;
            }
        }

        RT.Send(oSFEvidOknoBr.Browser, "SetFocus");
        if ((bool)oSFEvidOknoBr._Filter(Caption, __Usual._NIL, check))
        {
            // Any open oVymerOkno is ended and its global reference cleared before the evid window
            // is reopened.
            if ((object)Global.Functions.oVymerOkno != null)
            {
                RT.Send(Global.Functions.oVymerOkno, "EndWindow", true);
                Global.Functions.oVymerOkno = null;
            }

            EVIDPOPL.Functions.OpenEvidOkno(zmena);
        }

        // The document info listview is refreshed for G_RODCIS whether or not the filter
        // succeeded.
        AssessmentUtils.Functions.InfoDokladyListview(Global.Functions.G_RODCIS);
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual _Hľadaj(params __Usual[] x)
    {
        bool bc = (__Symbol)oSFEvidOknoBr.CurrentView == FieldSymbols._browseview;
        __Array ab = new __Array(new __Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" });
        // In form view a search with no data field in focus shows a warning and returns NIL with
        // nothing changed.
        if (!bc)
        {
            if (RT.AScanExact(ab, Core.Upper(Global.Functions.pFokusMenoDBFPrem)) > 0 || RT.__StringEquals(Core.Upper(RT.SubStr(Global.Functions.pFokusMenoDBFPrem, 1, 7)), "SINGLE_"))
            {
                AssessmentUtils.Functions.OZT("Nenastavená vyhľadávacia položka",
                    "Nastav kurzor na položku, podľa ktorej chceš vyhľadávať!");
                return __Usual._NIL;
            }
        }

        RT.Send(oSFEvidOknoBr.Browser, "SetFocus");
        oSFEvidOknoBr._Hľadaj();
        // The found record is read back from dbevidpopl, not from the subform's server, so the
        // globals follow the record the search left current.
        Global.Functions.G_RODCIS = (int)RT.Send(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._rodcis);
        Global.Functions.G_PRIEZV = Core.AllTrim((string)RT.Send(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._priezvisko));
        Global.Functions.G_ID_MCASTI = (int)RT.Send(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._id_mcasti);
        oSFEvidOknoBr.NastavPrav();
        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual _Index(params __Usual[] x)
    {
        bool bc = (__Symbol)oSFEvidOknoBr.CurrentView == FieldSymbols._browseview;
        __Usual zmena = bc;
        __Array ab = new __Array(new __Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" });
        if (!bc)
        {
            // Same focus guard as the search. A bad focus returns NIL before any sorting is done.
            if (RT.AScanExact(ab, Core.Upper(Global.Functions.pFokusMenoDBFPrem)) > 0 || RT.__StringEquals(Core.Upper(RT.SubStr(Global.Functions.pFokusMenoDBFPrem, 1, 7)), "SINGLE_"))
            {
                AssessmentUtils.Functions.OZT("Nenastavená triediaca položka",
                    "Nastav kurzor na položku, podľa ktorej chceš triediť!");
                return __Usual._NIL;
            }
        }

        RT.Send(oSFEvidOknoBr.Browser, "SetFocus");
        // When the subform's sort succeeds, the window is reopened in the same view and the three
        // search edits are hidden.
        if ((bool)oSFEvidOknoBr._Index(Caption))
        {
            EVIDPOPL.Functions.OpenEvidOkno(zmena);
            oDCRodcisHladaj.Hide();
            BirthNumberSearchEdit.Hide();
            SurnameSearchEdit.Hide();
        }

        AssessmentUtils.Functions.InfoDokladyListview(Global.Functions.G_RODCIS);
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual _Návrat(params __Usual[] x)
    {
        string lcSVC = "";
        // If the user does not confirm, NIL is returned and the window stays open.
        if (!(bool)AssessmentUtils.Functions.OznamOtazka("Dane a poplatky",
                "Chceš naozaj ukončiť program?"))
        {
            return __Usual._NIL;
        }

        // A non-empty test buffer is written to testbuf.wri in the G_TEMP_TXT folder, then cleared
        // so it is not written again.
        if (!RT.Empty(Global.Functions.G_TEST_BUF))
        {
            Core.MemoWrit(Global.Functions.G_TEMP_TXT + "\\testbuf.wri", Global.Functions.G_TEST_BUF);
            Global.Functions.G_TEST_BUF = "";
        }

        // The journal entry is skipped when G_IbaCitanie_kody is set.
        if (!Global.Functions.G_IbaCitanie_kody)
        {
            // lcSVC is the part of G_VERSION from the first occurrence of G_ROK, trimmed and cut
            // to 16 characters. For example, "ver AB12 build" with G_ROK "AB12" gives "AB12
            // build".
            lcSVC = Core.Left(Core.AllTrim(RT.SubStr(Global.Functions.G_VERSION, Core.At(Global.Functions.G_ROK, Global.Functions.G_VERSION))), 16);
            // The journal text is the first 10 characters of the trimmed network name, a space and
            // lcSVC.
            RT.Send(Global.Functions.oShellOkno, "P_Zurnal", AssessmentUtils.Functions.ZistiTimeStamp(), Global.Functions.CCODE, RT.Val(Global.Functions.G_NEZNAMY_9), "K", "K", Core.Left(Core.AllTrim(Core.NetName()), 10) + " " + lcSVC, Global.Functions.G_MAXSTART);
            RT.Send(Global.Functions.oShellOkno, "Commit");
        }

        Global.Functions.SQL_KOD = "";

        // G_QueryClose is set before the owner window and then this window are ended.
        Global.Functions.G_QueryClose = true;
        RT.Send(Owner, "EndWindow", true);
        EndWindow(true);
        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual _Pokračuj(params __Usual[] x)
    {
        oSFEvidOknoBr._Pokračuj();
        Global.Functions.G_RODCIS = (int)RT.Send(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._rodcis);
        Global.Functions.G_PRIEZV = Core.AllTrim((string)RT.Send(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._priezvisko));
        Global.Functions.G_ID_MCASTI = (int)RT.Send(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._id_mcasti);
        oSFEvidOknoBr.NastavPrav();
        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual _Tlač(params __Usual[] x)
    {
        // G_TLACOPRAVA is reset and the hours window shows a print notice while OpenTalmelorSQL
        // runs with this caption and subform. The notice is hidden afterwards.
        Global.Functions.G_TLACOPRAVA = false;
        RT.Send(Global.Functions.oHodinyOkno, "Info", "Tlač", "");
        TALMELOR.Functions.OpenTalmelorSQL(Caption, oSFEvidOknoBr);
        RT.Send(Global.Functions.oHodinyOkno, "Hide");
        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnInfoDoklady(params __Usual[] x)
    {
        // When G_InfoTelverel is set, only a message is shown. Otherwise the document info window
        // is initialised.
        if (Global.Functions.G_InfoTelverel)
        {
            AssessmentUtils.Functions.OZT("btnInfoDoklady", "Nezapojené");
        }
        else
        {
            OknaPriStarte.Functions.InfoDokladyInit();
        }

        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnPopl(params __Usual[] x)
    {
        // The focused field name is stored in lowercase, and pAKCIA is set to "E" before the fee
        // window opens.
        Global.Functions.G_FOCUS_EVIDPOPL = Core.Lower(Global.Functions.pFokusMenoDBFPrem);
        AssessmentUtils.Functions.InfoDokladyHide();
        Global.Functions.pAKCIA = "E";
        // Unlike the navigation handlers, rodcis and priezvisko come from the subform's server
        // object rather than from dbevidpopl.
        Global.Functions.G_RODCIS = (int)RT.IVarGet(__Usual.ToObject(oSFEvidOknoBr.Server), "rodcis");
        Global.Functions.G_PRIEZV = Core.AllTrim((string)RT.IVarGet(__Usual.ToObject(oSFEvidOknoBr.Server), "priezvisko"));

        // The new WinEdit is owned by this window's Owner. It is sized from G_POPL_SIZE, placed at
        // (1,1), given no system menu or minimise box, and stored in oAktualneOkno before it is
        // shown.
        object aTable = new WinEdit(Owner);

        RT.IVarPut(aTable, "Size", Global.Functions.G_POPL_SIZE);
        RT.IVarPut(aTable, "Origin", new Point(1, 1));
        RT.Send(aTable, "EnableSystemMenu", false);
        RT.Send(aTable, "EnableMinBox", false);
        Global.Functions.oAktualneOkno = aTable;
        RT.Send(aTable, "show");
        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public override __Usual GoBottom(params __Usual[] x)
    {
        // EvidPocetViet of -1 makes the window reopen instead of moving, and NIL is returned.
        if (Global.Functions.EvidPocetViet == -1)
        {
            EVIDPOPL.Functions.OpenEvidOkno();
            return __Usual._NIL;
        }
        else
        {
            // The server goes to the record whose number equals EvidPocetViet. For example, a
            // count of 250 moves to record 250. The globals and the status line are then refreshed
            // from the record reached.
            RT.Send(oSFEvidOknoBr.Server, "GoTo", Global.Functions.EvidPocetViet);
            Global.Functions.G_RODCIS = (int)RT.Send(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._rodcis);
            Global.Functions.G_PRIEZV = Core.AllTrim((string)RT.Send(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._priezvisko));
            Global.Functions.G_ID_MCASTI = (int)RT.Send(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._id_mcasti);
            oSFEvidOknoBr.NastavPrav();

            StavRiadok();
        }

        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public override __Usual GoTop(params __Usual[] x)
    {
        // Same -1 rule as GoBottom. Otherwise the subform goes to its first record, then the
        // globals and the status line are refreshed.
        if (Global.Functions.EvidPocetViet == -1)
        {
            EVIDPOPL.Functions.OpenEvidOkno();
            return __Usual._NIL;
        }
        else
        {
            oSFEvidOknoBr.GoTop();
            Global.Functions.G_RODCIS = (int)RT.Send(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._rodcis);
            Global.Functions.G_PRIEZV = Core.AllTrim((string)RT.Send(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._priezvisko));
            Global.Functions.G_ID_MCASTI = (int)RT.Send(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._id_mcasti);
            oSFEvidOknoBr.NastavPrav();

            StavRiadok();
        }

        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual Hromadny_prepocet_sankcneho_uroku(params __Usual[] x)
    {
        // With GPenale1 set, the recalculation runs through Urok1Okno in "penale1" mode. The
        // helper window is ended and the evid window reopened through oShellOkno.
        if (Global.Functions.GPenale1)
        {
            object oUrok1Okno = new Urok1Okno(Global.Functions.oShellOkno, __Usual._NIL, __Usual._NIL, "penale1");
            RT.Send(oUrok1Okno, "HromadnyPrepocet", false);
            RT.Send(oUrok1Okno, "EndWindow", true);
            RT.Send(Global.Functions.oShellOkno, "ReOpenEvidOkno");
        }
        else
        {
            object oPenaleOkno = new PenaleOkno(Global.Functions.oShellOkno);
            // PenaleOkno runs HromadnyPrepocet when G_DANZNEHN is set or G_DATUM_SANKCNY_UROK
            // equals "SPLATKY" in any letter case. Otherwise it runs HromadnyPrepocetPopl.
            if (Global.Functions.G_DANZNEHN || RT.__StringEquals(Core.Upper(Global.Functions.G_DATUM_SANKCNY_UROK), "SPLATKY"))
            {
                RT.Send(oPenaleOkno, "HromadnyPrepocet");
            }
            else
            {
                RT.Send(oPenaleOkno, "HromadnyPrepocetPopl");
            }
            RT.Send(oPenaleOkno, "EndWindow", true);
            RT.Send(Global.Functions.oShellOkno, "ReOpenEvidOkno");
        }

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual Hromadny_prepocet_uroku(params __Usual[] x)
    {
        // Same sequence as the penale1 branch, but Urok1Okno is created in "urok1" mode.
        object oUrok1Okno = new Urok1Okno(Global.Functions.oShellOkno, __Usual._NIL, __Usual._NIL, "urok1");
        RT.Send(oUrok1Okno, "HromadnyPrepocet", false);
        RT.Send(oUrok1Okno, "EndWindow", true);
        RT.Send(Global.Functions.oShellOkno, "ReOpenEvidOkno");
        return __Usual._NIL;
    }
}
