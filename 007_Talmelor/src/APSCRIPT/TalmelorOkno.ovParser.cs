/*
 * Backs a data window that shows rows in a subform and acts on the row it selects. The control
 * fields and __Usual properties tie the form's controls to its field buffer through FIELDGET and
 * FIELDPUT, keyed by ControlSymbols entries. Each button handler reads the subform's server. _OK
 * checks the row's tmst with the subform before closing the alternate owner and reopening the
 * list. _Oprava opens a second copy of this window. btnEditKon and btneditriad turn the row's
 * T_VZOR into a full path, swap its extension and open that file for writing.
 */
using XSharp;
using XSharp.Internal;
using RtFunctions = XSharp.RT.Functions;
using CoreFunctions = XSharp.Core.Functions;

public partial class TalmelorOkno : VO.DataWindow
{
	protected VO.DataColumn oDBCheck_VsetkyVzory;
	protected VO.PushButton oCCbtnEditKon;
	protected VO.SingleLineEdit oDCtlacpo;
	protected VO.SingleLineEdit oDCtlacpocet;
	protected VO.CheckBox oDCzapdodokl;
	protected VO.FixedText oDCFixedText2;
	protected VO.GroupBox oDCGroupBox1;
	protected VO.PushButton oCCbtnGeneruj1;
	protected VO.GroupBox oDCGroupBox3;
	protected VO.PushButton oCCbtnZobraz;
	protected VO.FixedText oDCFixedText3;
	protected Sub_Form3 oSFSub_Form3;
	protected VO.PushButton ViewButton;
	protected VO.PushButton PrintButton;
	protected VO.PushButton EditTemplateButton;
	protected VO.PushButton oCCbtnGeneruj;
	protected VO.PushButton oCCbtneditriad;
	protected VO.SingleLineEdit oDCkopii;
	protected VO.FixedText oDCFixedText4;
	protected VO.PushButton oCCbtnEditZac;
	protected VO.PushButton oCCbtnOpakPoslednejTlace;
	protected VO.PushButton HelpButton;
	protected VO.PushButton oCCbtnOk_Protokol;
	protected VO.PushButton oCCbtnError_Protokol;
	protected VO.PushButton oCCbtnZaslanieEmailom;
	protected VO.CheckBox SaveCopiesCheck;
	protected VO.PushButton oCCbtntlacExcel;
	protected VO.PushButton oCCbtntlacAutzostava;
	protected VO.CheckBox oDCCheck_OpakTalmelor;
	protected VO.PushButton oCCbtnOpakPoslednejZostavy;
	protected VO.CheckBox oDCchkZapisBezTlace;
	protected VO.SingleLineEdit oDChladatInput;
	protected VO.PushButton oCChladatButton;

	/// <summary>
	/// Read late-bound by _OK: its CurrentView sets the browse flag and its server supplies tmst.
	/// </summary>
	protected object OwnerWindow;
	/// <summary>
	/// Only used in _OK, where it is sent EndWindow before the list is reopened.
	/// </summary>
	protected object OwnerWindowAlt;

	protected bool BolaZmena;
	protected string P_DIALOG1 = "A_REXXSELECT2N";
	protected string P_DIALOG2 = "A_REXXSELECT";

	protected object oWord;

	protected string P_FILTER = "";

	public bool P_T_POCET_KOPII;

	/// <summary>
	/// Each property below reads or writes the field buffer by a ControlSymbols key; the key name
	/// need not match the property name, as here with _check_opaktlac.
	/// </summary>
	public virtual __Usual Check_OpakTalmelor
	{
		get { return FIELDGET((__Usual)ControlSymbols._check_opaktlac); }
		set { FIELDPUT((__Usual)ControlSymbols._check_opaktlac, value); }
	}

	public virtual __Usual Check_VsetkyVzory
	{
		get { return FIELDGET((__Usual)ControlSymbols._check_vsetkyvzory); }
		set { FIELDPUT((__Usual)ControlSymbols._check_vsetkyvzory, value); }
	}

	public virtual __Usual SaveCopiesChecked
	{
		get { return FIELDGET((__Usual)ControlSymbols._chkulozpockopii); }
		set { FIELDPUT((__Usual)ControlSymbols._chkulozpockopii, value); }
	}

	public virtual __Usual kopii
	{
		get { return FIELDGET((__Usual)ControlSymbols._kopii); }
		set { FIELDPUT((__Usual)ControlSymbols._kopii, value); }
	}

	public virtual __Usual tlacpo
	{
		get { return FIELDGET((__Usual)ControlSymbols._tlacpo); }
		set { FIELDPUT((__Usual)ControlSymbols._tlacpo, value); }
	}

	public virtual __Usual tlacpocet
	{
		get { return FIELDGET((__Usual)ControlSymbols._tlacpocet); }
		set { FIELDPUT((__Usual)ControlSymbols._tlacpocet, value); }
	}

	public virtual __Usual zapdodokl
	{
		get { return FIELDGET((__Usual)ControlSymbols._zapdodokl); }
		set { FIELDPUT((__Usual)ControlSymbols._zapdodokl, value); }
	}

	public virtual __Usual chkZapisBezTlace
	{
		get { return FIELDGET((__Usual)ControlSymbols._chkzapisbeztlace); }
		set { FIELDPUT((__Usual)ControlSymbols._chkzapisbeztlace, value); }
	}

	public virtual __Usual hladatInput
	{
		get { return FIELDGET((__Usual)ControlSymbols._hladatinput); }
		set { FIELDPUT((__Usual)ControlSymbols._hladatinput, value); }
	}

	/// <summary>
	/// _Návrat and _Návratx do the same thing: they close this window and return it.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual _Návrat(params __Usual[] args)
	{
		EndWindow();
		return new __Usual((object)this);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual _Návratx(params __Usual[] args)
	{
		EndWindow();
		return new __Usual((object)this);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual _OK(params __Usual[] args)
	{
		__Usual lBrowse;
		__Usual cTmst;

		// lBrowse is true only when the owner's current view is the browse view, and it is handed
		// to OpenTalmelorSQL together with tmst.
		lBrowse = (__Symbol)RtFunctions.IVarGet(OwnerWindow, "CurrentView") == ControlSymbols._browseview;
		cTmst   = RtFunctions.IVarGet(__Usual.ToObject(RtFunctions.IVarGet(OwnerWindow, "server")), "tmst");
		// A false result returns NIL at once and leaves every window open.
		if (!(bool)oSFSub_Form3.UpdTalmelorOkno(cTmst))			// overenie, ci by nedoslo v poslednej chvili k tlacave povodneho suboru
		{
			return __Usual._NIL;
		}

		// The order matters: the alternate owner closes, G_TLACOPRAVA is cleared, the list reopens
		// with the saved view and tmst, and only then does this window close.
		RtFunctions.Send(new __Usual(OwnerWindowAlt), "EndWindow");
		Global.Functions.G_TLACOPRAVA = false;
		TALMELOR.Functions.OpenTalmelorSQL(__Usual._NIL, __Usual._NIL, lBrowse, cTmst);
		EndWindow();
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual _Oprava(params __Usual[] args)
	{
		__Usual oMoje;

		// BOF and EOF both true means the subform's server has no rows; the edit handlers use the
		// same test.
		if ((bool)RtFunctions.IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "BOF") && (bool)RtFunctions.IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "EOF"))
		{
			UtilityFunctions.Functions.OZT("Oznam", "Prázdny výber");
			return __Usual._NIL;
		}

		// It is raised here before the second window is built, and _OK clears it again.
		Global.Functions.G_TLACOPRAVA = true;

		// The new window gets this window's subform as its fourth constructor argument. It is then
		// placed at 100,80 and receives this window through NaplnVlastnik1 before show.
		oMoje = new __Usual((object)new TalmelorOkno(Owner, __Usual._NIL, __Usual._NIL, new __Usual((object)oSFSub_Form3)));

		RtFunctions.IVarPut(__Usual.ToObject(oMoje), "Origin", new __Usual((object)new VO.Point(100, 80)));
		RtFunctions.Send(oMoje, "NaplnVlastnik1", new __Usual((object)this));
		RtFunctions.Send(oMoje, "show");

		return new __Usual((object)this);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnEditKon(params __Usual[] args)
	{
		__Usual cPom1 = "notepad";
		string cPom2 = "";
		string cPom3 = "";

		if ((bool)RtFunctions.IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "BOF") && (bool)RtFunctions.IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "EOF"))
		{
			return __Usual._NIL;
		}

		// A T_VZOR with no colon is treated as relative. Names containing zakladnevzory, in any
		// case, go under G_TalmelorVzorZakladneVzory; all others go under G_TalmelorVzor. For
		// example, a.doc becomes G_TalmelorVzor\a.doc.
		cPom2 = CoreFunctions.AllTrim((string)RtFunctions.IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_VZOR"));
		if (CoreFunctions.At(":", cPom2) == 0)					// nejde o celou cestu k suboru
		{
			if (CoreFunctions.At("zakladnevzory", CoreFunctions.Lower(cPom2)) != 0)		// nacitaj novy subor zo zdielaneho adresara
			{
				cPom2 = string.Concat(Global.Functions.G_TalmelorVzorZakladneVzory, "\\", cPom2);
			}
			else
			{
				cPom2 = string.Concat(Global.Functions.G_TalmelorVzor, "\\", cPom2);
			}
		}

		// Drops the last three characters and appends kon, so a.doc (length 5) keeps "a." and
		// becomes a.kon.
		cPom3 = string.Concat(RtFunctions.SubStr(cPom2, 1, cPom2.Length - 3), "kon");
		if (CoreFunctions.File(cPom3))
		{
			TALMELOR.Functions.RunWord(cPom1, cPom3, "write");				// otvor subor wordom pre zapis
		}
		else
		{
			// A missing file only gives a warning; the window still closes below.
			RtFunctions.Send(new __Usual((object)Global.Functions.oShellOkno), "WarningMessage", cPom3, "Súbor neexistuje");
		}
		EndWindow();

		return new __Usual((object)this);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btneditriad(params __Usual[] args)
	{
		__Usual cPom1 = "notepad";
		string cPom2 = "";
		string cPom3 = "";
		int cPom4;

		if ((bool)RtFunctions.IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "BOF") && (bool)RtFunctions.IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "EOF"))
		{
			return __Usual._NIL;
		}

		cPom2 = CoreFunctions.AllTrim((string)RtFunctions.IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_VZOR"));
		if (CoreFunctions.At(":", cPom2) == 0)					// nejde o celou cestu k suboru
		{
			if (CoreFunctions.At("zakladnevzory", CoreFunctions.Lower(cPom2)) != 0)		// nacitaj novy subor zo zdielaneho adresara
			{
				cPom2 = string.Concat(Global.Functions.G_TalmelorVzorZakladneVzory, "\\", cPom2);
			}
			else
			{
				cPom2 = string.Concat(Global.Functions.G_TalmelorVzor, "\\", cPom2);
			}
		}

		// T_RIAD, trimmed and upper-cased, picks the extension: HRM gives hrm, HRR gives hrr, HRZ
		// gives hrz, and any other value gives ria.
		if (CoreFunctions.Upper(CoreFunctions.AllTrim((string)RtFunctions.IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_RIAD"))) == "HRM")
		{
			cPom4 = (int)CoreFunctions.At("@", cPom2);
			if (cPom4 > 0)
			{
				cPom3 = string.Concat(RtFunctions.SubStr(cPom2, 1, cPom4 - 1), ".hrm");
			}
			else
			{
				cPom3 = string.Concat(RtFunctions.SubStr(cPom2, 1, cPom2.Length - 3), "hrm");
			}
		}
		else
		{
			if (CoreFunctions.Upper(CoreFunctions.AllTrim((string)RtFunctions.IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_RIAD"))) == "HRR")
			{
				cPom3 = string.Concat(RtFunctions.SubStr(cPom2, 1, cPom2.Length - 3), "hrr");
			}
			else if (CoreFunctions.Upper(CoreFunctions.AllTrim((string)RtFunctions.IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_RIAD"))) == "HRZ")
			{
				cPom3 = string.Concat(RtFunctions.SubStr(cPom2, 1, cPom2.Length - 3), "hrz");
			}
			else
			{
				cPom3 = string.Concat(RtFunctions.SubStr(cPom2, 1, cPom2.Length - 3), "ria");
			}
		}

		if (CoreFunctions.File(cPom3))
		{
			TALMELOR.Functions.RunWord(cPom1, cPom3, "write");				// otvor subor wordom pre zapis
		}
		else
		{
			// As in btnEditKon, a missing file only gives a warning and the window closes anyway.
			RtFunctions.Send(new __Usual((object)Global.Functions.oShellOkno), "WarningMessage", "Súbor neexistuje", cPom3);
		}
		EndWindow();

		return new __Usual((object)this);
	}
}
