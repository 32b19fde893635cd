/*
 * A date-range dialog that fills a period and options into global and public fields. One of the
 * Napln methods adapts it to the caller: it decides which controls are visible, prefills the
 * dates, and may load the combo box from a database table. PostInit hides or relabels controls
 * based on G_VERSION, uExtra, G_FORMAT_BEZ_ROK and G_ROK. btnOK validates the dates, writes
 * G_DATUMOD, G_DATUMDO, CLIP_DIALOG1 and the E_ flags, then closes. btnNavrat closes after setting
 * both dates to 01.01.2099.
 */
#pragma warning disable 108
using XSharp;
using XSharp.Internal;
using VO;
using static Global.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class DialogOdDo : DialogWindow
{

	protected CheckBox Installment1Box;

	protected CheckBox OnlyDayBox;

	protected CheckBox oDCAktualizovany;

	protected GroupBox oDCGroupBox1;

	protected CheckBox Installment2Box;

	protected CheckBox Installment3Box;

	protected CheckBox Installment4Box;

	protected FixedText oDCtxtStredisko;

	protected SingleLineEdit oDCdatumod;

	protected FixedText oDCtxtDatumod;

	protected SingleLineEdit oDCdatumdo;

	protected FixedText oDCtxtDatumdo;

	protected PushButton OkButton;

	protected PushButton oCCbtnNavrat;

	protected ComboBox oDCstredisko;


	/// <summary>
	/// These flags are copied from the check boxes only when btnOK succeeds, so a cancel or a
	/// rejected input leaves their earlier values.
	/// </summary>
	public bool E_IbaDan;
	public bool E_Aktualny;
	public bool E_CheckSpl1;
	public bool E_CheckSpl2;
	public bool E_CheckSpl3;
	public bool E_CheckSpl4;

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNavrat(params __Usual[] uiArgs)
	{
		// Cancel leaves CLIP_DIALOG1 and the E_ flags untouched and writes the same 01.01.2099
		// pair that btnOK writes on every rejected input.
		G_DATUMOD = RT.CToD("01.01.2099");
		G_DATUMDO = RT.CToD("01.01.2099");
		EndDialog();
		return new __Usual(this);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnOK(params __Usual[] uiArgs)
	{
		// The globals are set before validation. Each failing check overwrites both dates with
		// 01.01.2099 and returns NIL without EndDialog, so the dialog stays open, while
		// CLIP_DIALOG1 keeps the trimmed combo text.
		G_DATUMOD        = (__Date)oDCdatumod.Value;
		G_DATUMDO        = (__Date)oDCdatumdo.Value;
		CLIP_DIALOG1     = Core.AllTrim((string)oDCstredisko.Value);

		// An empty date field skips the lower bound check. For example, 15.03.1999 is rejected,
		// but an empty field passes.
		if (!__Usual.__InexactEquals(oDCdatumod.Value, __Date.NullDate()))
		{
			if ((__Date)oDCdatumod.Value < RT.CToD("01.01.2000"))
			{
				Utilities.Functions.OZT("Nesprávny dátum", RT.DToC((__Date)oDCdatumod.Value));
				G_DATUMOD = RT.CToD("01.01.2099");
				G_DATUMDO = RT.CToD("01.01.2099");
				return __Usual._NIL;
			}
		}
		if (!__Usual.__InexactEquals(oDCdatumdo.Value, __Date.NullDate()))
		{
			if ((__Date)oDCdatumdo.Value < RT.CToD("01.01.2000"))
			{
				Utilities.Functions.OZT("Nesprávny dátum", RT.DToC((__Date)oDCdatumdo.Value));
				G_DATUMOD = RT.CToD("01.01.2099");
				G_DATUMDO = RT.CToD("01.01.2099");
				return __Usual._NIL;
			}
		}
		// A reversed range such as OD 10.05.2020 with DO 01.05.2020 is rejected. The exception is
		// the version and format pair under which PostInit hides the OD field, and an empty DO is
		// also let through by the inner test.
		if (G_DATUMDO < G_DATUMOD && !(RT.__StringEquals(G_VERSION, "Staré Mesto") && (__Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "VJAZD") || __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "PARKKARTY"))))
		{
			if (G_DATUMDO != __Date.NullDate())
			{
				Utilities.Functions.OZT("Chyba", "Dátum DO je menší ako dátum OD");
				G_DATUMOD = RT.CToD("01.01.2099");
				G_DATUMDO = RT.CToD("01.01.2099");
				return __Usual._NIL;
			}
		}
		E_CheckSpl1  = Installment1Box.Value;
		E_CheckSpl2  = Installment2Box.Value;
		E_CheckSpl3  = Installment3Box.Value;
		E_CheckSpl4  = Installment4Box.Value;
		E_IbaDan     = OnlyDayBox.Value;
		E_Aktualny   = oDCAktualizovany.Value;
		EndDialog();
		return new __Usual(this);
	}

	[ClipperCallingConvention(new string[] { "ptxt" })]
	public virtual __Usual NaplnOd(params __Usual[] uiArgs)
	{
		// Missing trailing arguments become NIL, the same unpacking used by every method here.
		int pnum = uiArgs == null ? 0 : uiArgs.Length;
		__Usual ptxt = pnum < 1 ? __Usual._NIL : uiArgs[0];
		// This is single-date mode: OD is prefilled with today's date as text, and the DO field
		// and both labels are hidden. The combo box is not hidden here.
		oDCGroupBox1.Hide();
		Installment1Box.Hide();
		Installment2Box.Hide();
		Installment3Box.Hide();
		Installment4Box.Hide();
		OnlyDayBox.Hide();
		oDCAktualizovany.Hide();
		oDCdatumod.Value = RT.DToC(RT.Today());
		oDCdatumdo.Hide();
		oDCtxtDatumod.Hide();
		oDCtxtDatumdo.Hide();
		OnlyDayBox.Hide();
		oDCAktualizovany.Hide();
		this.Caption = ptxt;
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "datod", "datdo", "zmluvy", "vepos", "pcaption" })]
	public virtual __Usual NaplnOdDo(params __Usual[] uiArgs)
	{
		int pnum = uiArgs == null ? 0 : uiArgs.Length;
		__Usual datod    = pnum < 1 ? __Usual._NIL : uiArgs[0];
		__Usual datdo    = pnum < 2 ? __Usual._NIL : uiArgs[1];
		__Usual zmluvy   = pnum < 3 ? __Usual._NIL : uiArgs[2];
		__Usual vepos    = pnum < 4 ? __Usual._NIL : uiArgs[3];
		__Usual pcaption = pnum < 5 ? __Usual._NIL : uiArgs[4];
		SQLSelect oS;

		// This caption takes a short path that hides every option and the combo box, copies the
		// dates exactly as passed (NIL included), and returns this instead of NIL.
		if (__Usual.__InexactEquals(pcaption, "Zadaj obdobie"))
		{
			oDCGroupBox1.Hide();
			Installment1Box.Hide();
			Installment2Box.Hide();
			Installment3Box.Hide();
			Installment4Box.Hide();
			OnlyDayBox.Hide();
			oDCAktualizovany.Hide();
			oDCtxtStredisko.Hide();
			oDCstredisko.Hide();
			this.Caption = pcaption;
			oDCdatumod.Value = datod;
			oDCdatumdo.Value = datdo;
			return new __Usual(this);
		}
		// With both dates NIL the options are hidden but execution continues, so the two branches
		// below fill both fields with today.
		if (datod == __Usual._NIL && datdo == __Usual._NIL)
		{
			oDCGroupBox1.Hide();
			Installment1Box.Hide();
			Installment2Box.Hide();
			Installment3Box.Hide();
			Installment4Box.Hide();
			OnlyDayBox.Hide();
			oDCAktualizovany.Hide();
			this.Caption = "Zadaj obdobie";
		}
		if (datod == __Usual._NIL)
		{
			oDCdatumod.Value = RT.DToC(RT.Today());
		}
		else
		{
			oDCdatumod.Value = datod;
		}
		if (datdo == __Usual._NIL)
		{
			oDCdatumdo.Value = RT.DToC(RT.Today());
		}
		else
		{
			oDCdatumdo.Value = datdo;
		}
		// oDCAktualizovany stays visible here, and this caption replaces any caption set above.
		if (!G_DANZNEHN)
		{
			oDCGroupBox1.Hide();
			Installment1Box.Hide();
			Installment2Box.Hide();
			Installment3Box.Hide();
			Installment4Box.Hide();
			OnlyDayBox.Hide();
			this.Caption = "Zadaj parametre aktualizácie";
		}

		// A true zmluvy shows these two boxes again under new captions even if they were hidden
		// above, and pre-ticks oDCAktualizovany.
		if (__Usual.__InexactNotEquals(zmluvy, __Usual._NIL) && (bool)zmluvy)
		{
			OnlyDayBox.Caption = "Splátky";
			OnlyDayBox.Show();
			oDCAktualizovany.Caption = "Kontrola";
			oDCAktualizovany.Value = true;
			oDCAktualizovany.Show();
		}

		// A NIL vepos hides the combo box and its label. Any other value keeps them shown, with
		// items added only for the two recognised words.
		if (__Usual.__InexactEquals(vepos, __Usual._NIL))
		{
			oDCtxtStredisko.Hide();
			oDCstredisko.Hide();
		}
		else
		{
			// Upper makes the match case-insensitive. Rows are added only when ShowSelError_xide
			// returns true.
			if (RT.__StringEquals(Core.Upper((string)vepos), "ŠPZ"))
			{
				oS = new SQLSelect("select spz from pribevex_spz", new __Usual(oSpojenie1));
				oS.Execute();
				if (Utilities.Functions.ShowSelError_xide(false, false, new __Usual(oS)))
				{
					while (!oS.EoF)
					{
						oDCstredisko.AddItem(oS.FIELDGET(ControlSymbols.LicensePlate));
						oS.Skip();
					}
					oS.Close();
				}
			}
			else if (RT.__StringEquals(Core.Upper((string)vepos), "POHON"))
			{
				oS = new SQLSelect("select hmota from pohon_hmota", new __Usual(oSpojenie1));
				oS.Execute();
				if (Utilities.Functions.ShowSelError_xide(false, false, new __Usual(oS)))
				{
					while (!oS.EoF)
					{
						oDCstredisko.AddItem(oS.FIELDGET(ControlSymbols._hmota));
						oS.Skip();
					}
					oS.Close();
				}
			}

			// The combo box is cleared after filling so no item is preselected, and its label
			// shows vepos as passed.
			oDCAktualizovany.Caption = "kontrola";
			oDCAktualizovany.Value = true;
			this.Caption = (__Usual)"Zadaj obdobie a " + vepos;
			oDCstredisko.Value = "";
			oDCtxtStredisko.Value = vepos;
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "datod", "datdo" })]
	public virtual __Usual NaplnOdDoPoukaz(params __Usual[] uiArgs)
	{
		int pnum = uiArgs == null ? 0 : uiArgs.Length;
		__Usual datod    = pnum < 1 ? __Usual._NIL : uiArgs[0];
		__Usual datdo    = pnum < 2 ? __Usual._NIL : uiArgs[1];

		// Unlike the short path in NaplnOdDo, this returns NIL, and NIL dates are written as given
		// rather than replaced with today.
		oDCGroupBox1.Hide();
		Installment1Box.Hide();
		Installment2Box.Hide();
		Installment3Box.Hide();
		Installment4Box.Hide();
		OnlyDayBox.Hide();
		oDCAktualizovany.Hide();
		this.Caption = "Zadaj obdobie";
		oDCdatumod.Value = datod;
		oDCdatumdo.Value = datdo;
		oDCtxtStredisko.Hide();
		oDCstredisko.Hide();
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public override __Usual PostInit(params __Usual[] uiArgs)
	{
		int pnum = uiArgs == null ? 0 : uiArgs.Length;
		// Only uExtra is read; the first argument is not used.
		__Usual uExtra        = pnum < 2 ? __Usual._NIL : uiArgs[1];

		if (RT.__StringEquals(G_VERSION, "Staré Mesto"))
		{
			// This uExtra value relabels the date fields and empties both. btnOK then skips the
			// lower bound checks, and the reversed-range check lets the empty DO through.
			if (__Usual.__InexactEquals(uExtra, "VjazdZanik"))
			{
				oDCtxtDatumod.Value = "Dátum oznámenia zániku";
				oDCtxtDatumdo.Value = "Dátum zániku";
				OnlyDayBox.Hide();
				Installment1Box.Hide();
				Installment2Box.Hide();
				Installment3Box.Hide();
				Installment4Box.Hide();
				oDCGroupBox1.Hide();
				oDCstredisko.Hide();
				oDCtxtStredisko.Hide();
				oDCAktualizovany.Hide();
				oDCdatumod.Value = __Date.NullDate();
				oDCdatumdo.Value = __Date.NullDate();
			}
			else if (__Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "VJAZD") || __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "PARKKARTY"))
			{
				// Hiding OD under these formats matches the exception in btnOK that allows DO
				// earlier than OD.
				oDCdatumod.Hide();
			}
		}
		else if (RT.__StringEquals(G_VERSION, "Dralatix"))
		{
			if (__Usual.__InexactEquals(uExtra, "VerejZanik"))
			{
				oDCtxtDatumod.Value = "Dátum oznámenia zániku";
				oDCtxtDatumdo.Value = "Dátum zániku";
				OnlyDayBox.Hide();
				Installment1Box.Hide();
				Installment2Box.Hide();
				Installment3Box.Hide();
				Installment4Box.Hide();
				oDCGroupBox1.Hide();
				oDCstredisko.Hide();
				oDCtxtStredisko.Hide();
				oDCAktualizovany.Hide();
				oDCdatumod.Value = __Date.NullDate();
				oDCdatumdo.Value = __Date.NullDate();
			}
			else if (__Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "VEREJ"))
			{
				oDCdatumod.Hide();
			}
		}
		// This clears any selection before the user edits. It has no effect on items loaded later
		// by NaplnOdDo, which clears the value again after filling.
		oDCstredisko.Value = "";
		if (__Usual.__InexactNotEquals(uExtra, __Usual._NIL) && __Usual.__InexactEquals(uExtra, "Celkový výmer"))
		{
			// For this uExtra value OD stays visible but cannot be edited.
			oDCdatumod.Disable();
		}
		// Val converts the year text. For example, "2013" with G_DANZNEHN set hides the
		// installment options, while "2012" keeps them.
		if (RT.Val(G_ROK) >= 2013 && G_DANZNEHN)
		{
			OnlyDayBox.Hide();
			Installment1Box.Hide();
			Installment2Box.Hide();
			Installment3Box.Hide();
			Installment4Box.Hide();
			oDCGroupBox1.Hide();
		}
		return __Usual._NIL;
	}

}
