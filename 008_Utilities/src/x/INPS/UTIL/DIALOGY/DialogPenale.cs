/*
 * Collects the settings for computing the sankčný úrok: a start date, a recalculation date, a
 * year, several checkboxes and a note text. PostInit fills the defaults and builds the description
 * texts, and ButtonClick swaps those texts to follow the two main checkboxes. btnOK parses both
 * dates into the shared globals G_DATUMOD and G_DATUMDO. When both parse, it copies the checkbox
 * states into the owner's instance variables and this dialog's public fields, asks for
 * confirmation unless the report-only box is set, and stores the chosen note in G_CISELNIK.
 * btnNavrat and Close leave G_DATUMDO at 01.01.2099.
 */
using System;
using XSharp;
using XSharp.Internal;
using XSharp.RDD;
using VO;
#pragma warning disable 219

#pragma warning disable 162
public partial class DialogPenale : DialogWindow
{
	private const string CRLF = "\r\n";
	/// <summary>
	/// BUTTONYESNO and ICONQUESTION are summed in btnOK to 36 for the TextBox Type, and the value
	/// returned by Show is compared with BOXREPLYYES.
	/// </summary>
	private const int BUTTONYESNO = 4;
	private const int ICONQUESTION = 32;
	private const int BOXREPLYYES = 6;

	protected SingleLineEdit oDCrokspl;
	protected SingleLineEdit oDCdatum_od;
	protected CheckBox oDCchkdvoj_sadzba;
	protected CheckBox oDCIbaUhradene;
	protected FixedText oDCFixedText1;
	protected ComboBox oDCpozn;
	protected CheckBox oDCchkIbaZostava;
	protected MultiLineEdit oDCPopisIbaUhradene;
	protected MultiLineEdit oDCPopisIbaZostava;
	protected FixedText oDCFixedText2;
	protected CheckBox oDCchkIbaTalmelorZostavy;
	protected FixedText oDCtheFixedText2;
	protected FixedText oDCtheFixedText1;
	protected SingleLineEdit oDCdatum;
	protected PushButton oCCbtnNavrat;
	protected PushButton oCCbtnOK;
	protected CheckBox oDCchkO;
	protected CheckBox oDCchkd4;
	protected CheckBox oDCchkd2;
	protected FixedText oDCtheFixedText3;
	protected CheckBox oDCchkd3;
	/// <summary>
	/// These description texts are built once in PostInit, and ButtonClick copies the Ano or Nie
	/// variant into the matching MultiLineEdit.
	/// </summary>
	protected string P_PopisIbaUhradeneAno;
	protected string P_PopisIbaZostavaAno;
	protected string P_PopisIbaUhradeneNie;
	protected string P_PopisIbaZostavaNie;
	/// <summary>
	/// Only btnOK fills these public copies of the checkbox states and the year, and only after
	/// both dates parse, so the caller reads them once the dialog has ended.
	/// </summary>
	public bool p_IbaTalmelorZostavy;
	public bool P_CHKD4;
	public bool P_CHKD3;
	public bool P_CHKD2;
	public bool P_CHKO;
	public int P_ROKSPL;

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNavrat(params __Usual[] x)
	{
		// Cancelling writes 01.01.2099 into G_DATUMDO, the same value btnOK writes after a bad
		// date, and leaves G_DATUMOD untouched.
		Global.Functions.G_DATUMDO = XSharp.RT.Functions.CToD("01.01.2099");
		this.EndDialog();
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnOK(params __Usual[] x)
	{
		// Both dates are parsed before either is checked, and an empty __Date (the default) marks
		// text that CToD could not convert.
		Global.Functions.G_DATUMOD = XSharp.RT.Functions.CToD(XSharp.Core.Functions.AllTrim((string)oDCdatum_od.TextValue));
		Global.Functions.G_DATUMDO = XSharp.RT.Functions.CToD(XSharp.Core.Functions.AllTrim((string)oDCdatum.TextValue));
		// Only the first bad date is reported and its global is set to 01.01.2099; on either
		// failure NIL is returned and the dialog stays open.
		if (Global.Functions.G_DATUMOD == default(__Date))
		{
			Utilities.Functions.OZT("Nesprávny dátum OD", oDCdatum_od.TextValue);
			Global.Functions.G_DATUMOD = XSharp.RT.Functions.CToD("01.01.2099");
		}
		else if (Global.Functions.G_DATUMDO == default(__Date))
		{
			Utilities.Functions.OZT("Nesprávny dátum prepočtu", oDCdatum.TextValue);
			Global.Functions.G_DATUMDO = XSharp.RT.Functions.CToD("01.01.2099");
		}
		else
		{
			// IVarPut writes by name, late-bound, so the owner object must expose P_IbaUhradene,
			// P_IbaZostava and P_Dvoj_Sadzba.
			XSharp.RT.Functions.IVarPut(__Usual.ToObject(this.Owner), "P_IbaUhradene", oDCIbaUhradene.Value);
			XSharp.RT.Functions.IVarPut(__Usual.ToObject(this.Owner), "P_IbaZostava", oDCchkIbaZostava.Value);
			XSharp.RT.Functions.IVarPut(__Usual.ToObject(this.Owner), "P_Dvoj_Sadzba", oDCchkdvoj_sadzba.Value);
			p_IbaTalmelorZostavy = oDCchkIbaTalmelorZostavy.Value;
			P_CHKD4          = oDCchkd4.Value;
			P_CHKD3          = oDCchkd3.Value;
			P_CHKD2          = oDCchkd2.Value;
			P_CHKO           = oDCchkO.Value;
			P_ROKSPL         = (int)oDCrokspl.Value;
			// This reads back the value just written to the owner; without report-only, records
			// will be created, so anything but Yes returns NIL and keeps the dialog open, with the
			// owner and public fields already updated.
			if (!XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Owner), "P_IbaZostava"))
			{
				TextBox confirmBox = new TextBox(this, "Vytvorenie záznamov sankčného úroku",
					"Chceš naozaj vytvoriť záznamy sankčného úroku ?");
				confirmBox.Type = BUTTONYESNO + ICONQUESTION;
				if (confirmBox.Show() != BOXREPLYYES)
				{
					return __Usual._NIL;
				}
			}
			// G_CISELNIK is replaced with a new one-element array holding the selected note, e.g.
			// "Sankčný úrok za 2. splátku 2024" when that item is picked and G_ROK is "2024".
			Global.Functions.G_CISELNIK = new __Array(new __Usual[0]);
			XSharp.RT.Functions.AAdd(Global.Functions.G_CISELNIK, oDCpozn.Value);
			this.EndDialog();
			return this;
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oControlEvent" })]
	public override __Usual ButtonClick(params __Usual[] x)
	{
		__Usual oControlEvent = (x != null && x.Length >= 1) ? x[0] : __Usual._NIL;
		// The base handling runs first, and then every button click refreshes both description
		// boxes from the current checkbox values.
		base.ButtonClick(oControlEvent);
		if (oDCIbaUhradene.Value)
		{
			oDCPopisIbaUhradene.Value = P_PopisIbaUhradeneAno;
		}
		else
		{
			oDCPopisIbaUhradene.Value = P_PopisIbaUhradeneNie;
		}
		if (oDCchkIbaZostava.Value)
		{
			oDCPopisIbaZostava.Value = P_PopisIbaZostavaAno;
		}
		else
		{
			oDCPopisIbaZostava.Value = P_PopisIbaZostavaNie;
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual Close(params __Usual[] x)
	{
		__Usual oEvent = (x != null && x.Length >= 1) ? x[0] : __Usual._NIL;
		base.Close(oEvent);

		// If G_DATUMDO equals the date parsed from an empty string, it is replaced, so after Close
		// it holds 01.01.2099 instead.
		if (Global.Functions.G_DATUMDO == XSharp.RT.Functions.CToD(""))
		{
			Global.Functions.G_DATUMDO = XSharp.RT.Functions.CToD("01.01.2099");
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public override __Usual PostInit(params __Usual[] x)
	{
		// Only the second argument, uExtra, is read here; oParent is not used.
		__Usual uExtra = (x != null && x.Length >= 2) ? x[1] : __Usual._NIL;
		// G_ROK is both concatenated and passed to Val, so it must be a year string, e.g. "2024"
		// gives 01.01.2024 here and 2024 for rokspl.
		oDCdatum_od.Value = "01.01." + Global.Functions.G_ROK;
		oDCdatum.Value = XSharp.RT.Functions.DToC(XSharp.RT.Functions.Today());
		oDCrokspl.Value = XSharp.RT.Functions.Val(Global.Functions.G_ROK);
		oDCIbaUhradene.Value = true;
		// When uExtra inexactly matches "IbaZostava", the report-only box is forced on and
		// disabled, so btnOK skips the confirmation and the user cannot switch to creating
		// records.
		if (__Usual.__InexactEquals(uExtra, "IbaZostava"))
		{
			oDCchkIbaZostava.Value = true;
			oDCchkIbaZostava.Disable();
		}
		else
		{
			oDCchkIbaZostava.Value = false;
		}
		// For version Ixtevik, and only when the first element of G_FORMAT_BEZ_ROK is ZMLUVY,
		// chkd2 and chkO start checked; otherwise they are not set here.
		if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Ixtevik") && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ZMLUVY"))
		{
			oDCchkd2.Value = true;
			oDCchkO.Value = true;
		}
		// Five note choices are added and the first is preselected; btnOK stores whichever one is
		// current.
		oDCpozn.AddItem("Sankčný úrok " + Global.Functions.G_ROK);
		oDCpozn.AddItem("Sankčný úrok za 1. splátku " + Global.Functions.G_ROK);
		oDCpozn.AddItem("Sankčný úrok za 2. splátku " + Global.Functions.G_ROK);
		oDCpozn.AddItem("Sankčný úrok za 3. splátku " + Global.Functions.G_ROK);
		oDCpozn.AddItem("Sankčný úrok za 4. splátku " + Global.Functions.G_ROK);
		oDCpozn.Value = "Sankčný úrok " + Global.Functions.G_ROK;
		P_PopisIbaUhradeneAno = "Výpočet sankčného úroku sa bude vykonávať iba pre daňovníkov s aspoň jednou úhradou " + CRLF;
		P_PopisIbaUhradeneAno += "dane z nehnuteľností.";
		P_PopisIbaUhradeneNie = "Výpočet sankčného úroku sa bude vykonávať pre všetkých daňovníkov v aktuálnom výbere.";
		P_PopisIbaZostavaAno = "Vytvorenie zostavy predpokladaných platičov sankčného úroku." + CRLF;
		P_PopisIbaZostavaAno += CRLF;
		P_PopisIbaZostavaAno += "  Základná úroková sadzba ECB- pri výpočte sankčného úroku platí sadzba platná v dni vzniku úroku." + CRLF;
		P_PopisIbaZostavaAno += CRLF;
		P_PopisIbaZostavaAno += "  Dátum doručenia - pre zadaný dátum doručenia sa výpočet sankčného úroku vykoná na základe dátumu " + CRLF;
		P_PopisIbaZostavaAno += "                               prepočtu a dátumu splatnosti v splátkovom kalendári " + CRLF;
		P_PopisIbaZostavaAno += "                              - pre nezadaný dátum doručenia sa výpočet sankčného úroku vykoná na základe dátumu " + CRLF;
		P_PopisIbaZostavaAno += "                                prepočtu a dátumu odoslania výmeru + 15 dní ";
		P_PopisIbaZostavaNie = "Vytvorenie záznamov sankčného úroku. Záznamy sa vytvoria iba pre zadaný dátum doručenia." + CRLF;
		P_PopisIbaZostavaNie += "Pri výpočte sankčného úroku platí aktuálne nastavená základná úroková sadzba NBS" + CRLF;
		P_PopisIbaZostavaNie += CRLF;
		P_PopisIbaZostavaNie += "!!! Vytvorené záznamy je nutné v prípade inej sadzby ECB prepočítať manuálne " + CRLF;
		P_PopisIbaZostavaNie += "so sadzbou ECB platnou v deň vzniku sankčného úroku " + CRLF;
		// Both boxes start with the Ano texts, and ButtonClick replaces them once any button is
		// clicked.
		oDCPopisIbaUhradene.Value = P_PopisIbaUhradeneAno;
		oDCPopisIbaZostava.Value = P_PopisIbaZostavaAno;
		return __Usual._NIL;
	}
}
