/*
 * Shows one record of the active browser's server in edit controls, recalculates the derived tax
 * amounts, and saves, navigates or closes the window. NaplnOdtah copies server fields into the
 * controls, and PrepocetDane recomputes dates and amounts from them; ListBoxSelect and PreValidate
 * both call PrepocetDane. _Dopredu and _Späť first save pending edits through UpdOdtah when
 * BolaZmena is set, then skip the server and reload the controls. OK saves before closing, while
 * Opustiť asks before rolling back. Both then reopen the list through SP4_ReOpenPoplatokOkno at
 * the remembered record. PostInit stores the browser in oAktBrowser and sets the "[Odtah-oprava]"
 * caption that PreValidate tests to pick its mode.
 */
using System;
using XSharp;

public partial class Odtah : VO.DataWindow
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual EnableOdtah(params __Usual[] x)
	{
		// Unlocks the editable fields and enables the other two controls. Controls not touched
		// here keep their state; the ReadOnly state of oDCp_dan is set separately by PreValidate
		// from the Korekcia checkbox.
		oDCRODCIS1.ReadOnly = false;
		oDCEVC.ReadOnly = false;
		oDCEVC1.ReadOnly = false;
		oDCpov_ucel.Enable();
		oDCpredmet.Enable();
		oDCPARCCISLO.ReadOnly = false;
		oDCsupisne.ReadOnly = false;
		oDCPLATNOD.ReadOnly = false;
		oDCPLATNDO.ReadOnly = false;
		oDCAKTOD.ReadOnly = false;
		oDCAKTDO.ReadOnly = false;
		oDCpozn.ReadOnly = false;
		oDCpopis.ReadOnly = false;
		oDCnazov.ReadOnly = false;
		oDCkataster.ReadOnly = false;
		oDCDruh.ReadOnly = false;

		oDCKorekcia.Enable();
		oDCpoplatok.ReadOnly = false;
		oDCulava.ReadOnly = false;
		oDCulava_perc.ReadOnly = false;
		oDCsadzba.ReadOnly = false;
		oDCVS.ReadOnly = false;
		oDCucel.ReadOnly = false;

		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "oControlEvent" })]
	public override __Usual ListBoxSelect(params __Usual[] x)
	{
		__Usual oControlEvent = (x != null && x.Length >= 1) ? x[0] : __Usual._NIL;
		__Usual controlValue = default(__Usual);
		// The event's Control is read only when an event was passed.
		if (!(oControlEvent == __Usual.op_Implicit((object)null)))
		{
			controlValue = XSharp.RT.Functions.IVarGet(__Usual.ToObject(oControlEvent), "Control");
		}
		VO.Control oControl = (VO.Control)__Usual.ToObject(controlValue);
		// The base handler runs before the selected value is copied.
		base.ListBoxSelect(oControlEvent);
		// Upper makes the name match case-insensitive. A selection in pov_ucel copies its value
		// into poplatok and then recalculates the tax.
		if (XSharp.Core.Functions.Upper((string)oControl.Name) == "POV_UCEL")
		{
			oDCpoplatok.Value = oControl.Value;
			PrepocetDane();
		}

		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "pCiskon" })]
	public virtual __Usual NaplnCiskon(params __Usual[] x)
	{
		__Usual pCiskon = (x != null && x.Length >= 1) ? x[0] : __Usual._NIL;
		__Usual ret;
		string statement;

		oDCPARCCISLO.Value = pCiskon;
		// Single quotes in the value are doubled by SqlText before it is built into the UPDATE.
		// The table name comes from G_FORMAT[0], and the row is matched on the server's current
		// tmst value.
		statement = "update " + (string)Global.Functions.G_FORMAT[0] + " set parccislo='" + SqlText(pCiskon) + "'";
		statement = statement + " where tmst='" + SqlText(XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "tmst")) + "'";
		// Returns false after a rollback when StmtExec fails, and true after a commit.
		if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", statement))
		{
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
			ret = false;
		}
		else
		{
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "commit");
			ret = true;
		}
		return ret;
	}

	private static string SqlText(__Usual value)
	{
		// Doubles each single quote so the text can sit inside a quoted SQL literal; for example,
		// a'b becomes a''b.
		return XSharp.Core.Functions.StrTran(XSharp.RT.Functions.AsString(value), "'", "''");
	}

	private static __Usual Pole(__Usual pServer, string name)
	{
		return XSharp.RT.Functions.IVarGet(__Usual.ToObject(pServer), name);
	}

	private static __Usual PoleTrim(__Usual pServer, string name)
	{
		// The field value is cast to string, then trimmed at both ends.
		return XSharp.Core.Functions.AllTrim((string)Pole(pServer, name));
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "pserver" })]
	public virtual __Usual NaplnOdtah(params __Usual[] x)
	{
		__Usual pServer = (x != null && x.Length >= 1) ? x[0] : __Usual._NIL;
		// With no argument, the active browser's server is used, which is how the navigation
		// methods call it.
		if (__Usual.__InexactEquals(pServer, __Usual._NIL))
		{
			pServer = XSharp.RT.Functions.IVarGet(oAktBrowser, "server");
		}
		oDCRODCIS.Value = Pole(pServer, "rodcis");
		oDCRODCIS1.Value = Pole(pServer, "rodcis1");
		oDCPRIEZVISKO.Value = Pole(pServer, "priezvisko");
		oDCKs.Value = Pole(pServer, "ks");
		oDCprav.Value = Pole(pServer, "prav");
		oDCEVC.Value = PoleTrim(pServer, "evc");
		oDCEVC1.Value = PoleTrim(pServer, "evc1");
		oDCDruh.Value = PoleTrim(pServer, "druh");
		// An empty pov_ucel takes the first entry of A_FillUsing: element 0 goes to pov_ucel and
		// element 1 to poplatok. This keeps the pair consistent with what ListBoxSelect sets.
		if (XSharp.RT.Functions.Empty(PoleTrim(pServer, "pov_ucel")))
		{
			oDCpov_ucel.Value = ((XSharp.IIndexer)Global.Functions.A_FillUsing[0])[0];
			oDCpoplatok.Value = ((XSharp.IIndexer)Global.Functions.A_FillUsing[0])[1];
		}
		else
		{
			oDCpov_ucel.Value = PoleTrim(pServer, "pov_ucel");
			oDCpoplatok.Value = Pole(pServer, "poplatok");
		}

		oDCpredmet.Value = PoleTrim(pServer, "predmet");

		oDCPARCCISLO.Value = PoleTrim(pServer, "parccislo");
		oDCsupisne.Value = Pole(pServer, "supisne");

		oDCPLATNOD.Value = Pole(pServer, "platnod");
		oDCPLATNDO.Value = Pole(pServer, "platndo");
		oDCAKTOD.Value = Pole(pServer, "aktod");
		oDCAKTDO.Value = Pole(pServer, "aktdo");
		oDCVymera.Value = Pole(pServer, "vymera");
		oDCsadzba.Value = Pole(pServer, "sadzba");
		oDCp_dan.Value = Pole(pServer, "p_dan");
		oDCuhrp_dan.Value = Pole(pServer, "uhrp_dan");
		oDCzvysp_dan.Value = Pole(pServer, "zvysp_dan");
		oDCpokuty.Value = Pole(pServer, "pokuty");
		oDCuhrpok.Value = Pole(pServer, "uhrpok");
		oDCzvyspok.Value = Pole(pServer, "zvyspok");
		oDCspolu.Value = Pole(pServer, "spolu");
		oDCpozn.Value = PoleTrim(pServer, "pozn");
		oDCpopis.Value = PoleTrim(pServer, "popis");
		oDCnazov.Value = PoleTrim(pServer, "nazov");
		oDCkataster.Value = PoleTrim(pServer, "kataster");
		oDCpocet_rok.Value = Pole(pServer, "pocet_rok");
		oDCulava.Value = Pole(pServer, "ulava");
		oDCulava_perc.Value = Pole(pServer, "ulava_perc");
		// Both checkboxes are set from a comparison with the text ".T."; any other stored value
		// leaves them unchecked.
		oDCKorekcia.Value = __Usual.__InexactEquals(Pole(pServer, "Korekcia"), ".T.");
		oDCchk_neurcito.Value = __Usual.__InexactEquals(Pole(pServer, "chk_neurcito"), ".T.");
		oDCVS.Value = PoleTrim(pServer, "VS");
		oDCucel.Value = PoleTrim(pServer, "ucel");

		// Each euro amount is its base amount multiplied by GEuroKurz and rounded by ZaokrDualSk.
		// The same three lines appear in PrepocetDane and PreValidate.
		if (Global.Functions.GEuro)
		{
			oDCep_dan.Value = UtilityFunctions.Functions.ZaokrDualSk((__Usual)((__Float)oDCp_dan.Value * Global.Functions.GEuroKurz));
			oDCeuhrp_dan.Value = UtilityFunctions.Functions.ZaokrDualSk((__Usual)((__Float)oDCuhrp_dan.Value * Global.Functions.GEuroKurz));
			oDCespolu.Value = UtilityFunctions.Functions.ZaokrDualSk((__Usual)((__Float)oDCspolu.Value * Global.Functions.GEuroKurz));
		}
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual _Dopredu(params __Usual[] x)
	{
		__Usual server = XSharp.RT.Functions.IVarGet(oAktBrowser, "server");
		// Moves forward only when RECNO differs from RECCOUNT. Pending edits are saved before the
		// skip, because NaplnOdtah overwrites every loaded control with the next record.
		if (!__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(__Usual.ToObject(server), "RECNO"), XSharp.RT.Functions.IVarGet(__Usual.ToObject(server), "RECCOUNT")))
		{
			XSharp.RT.Functions.Send(Global.Functions.oHodinyOkno, "Info", "     >>", " ");
			if (BolaZmena)
			{
				UpdOdtah();
				XSharp.RT.Functions.Send(this.Menu, "DisableItem", 14181);
			}
			XSharp.RT.Functions.Send(server, "skip");
			XSharp.RT.Functions.Send(Global.Functions.oHodinyOkno, "hide");
			NaplnOdtah();
			StavRiadok(__Usual.op_Implicit(oAktBrowser));
		}
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual _Späť(params __Usual[] x)
	{
		__Usual server = XSharp.RT.Functions.IVarGet(oAktBrowser, "server");
		// Moves back unless RECCOUNT equals 1, using the same save, skip, reload and status
		// sequence as _Dopredu.
		if (!__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(__Usual.ToObject(server), "RECCOUNT"), (__Usual)1))
		{
			XSharp.RT.Functions.Send(Global.Functions.oHodinyOkno, "Info", "     <<", " ");
			if (BolaZmena)
			{
				UpdOdtah();
				XSharp.RT.Functions.Send(this.Menu, "DisableItem", 14182);
			}
			XSharp.RT.Functions.Send(server, "skip", -1);
			XSharp.RT.Functions.Send(Global.Functions.oHodinyOkno, "hide");
			NaplnOdtah();
			StavRiadok(__Usual.op_Implicit(oAktBrowser));
		}
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public override __Usual OK(params __Usual[] x)
	{
		__Usual server = XSharp.RT.Functions.IVarGet(oAktBrowser, "server");
		// The record number is captured before EndWindow so the reopened window can return to the
		// same record.
		__Usual recnoakt = XSharp.RT.Functions.IVarGet(__Usual.ToObject(server), "RECNO");
		XSharp.RT.Functions.Send(Global.Functions.oHodinyOkno, "Info", "OK", XSharp.RT.Functions.IVarGet(__Usual.ToObject(server), "Name"));
		UpdOdtah();
		XSharp.RT.Functions.Send(Global.Functions.oHodinyOkno, "hide");
		// The change flag is cleared only after UpdOdtah has written the record.
		BolaZmena = false;
		EndWindow();
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(recnoakt, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual.op_Implicit(oAktBrowser));
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual Opustiť(params __Usual[] x)
	{
		const int YesNoQuestion = 36;
		const int BoxReplyYes = 6;
		__Usual server = XSharp.RT.Functions.IVarGet(oAktBrowser, "server");
		__Usual recnoakt = XSharp.RT.Functions.IVarGet(__Usual.ToObject(server), "RECNO");
		if (BolaZmena)
		{
			VO.TextBox varovanie = new VO.TextBox(this.Owner, "Varovanie", "Chceš skutočne návrat bez zápisu ?");
			varovanie.Type = YesNoQuestion;
			// On Yes, the owner rolls back and the window closes. On any other reply, the method
			// returns and the window stays open with its edits.
			if (varovanie.Show() == (__Usual)BoxReplyYes)
			{
				XSharp.RT.Functions.Send(this.Owner, "Rollback");
			}
			else
			{
				return __Usual._NIL;
			}
		}

		// Reached when nothing changed or the discard was confirmed.
		EndWindow(true);
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(recnoakt, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual.op_Implicit(oAktBrowser));
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public override __Usual PostInit(params __Usual[] x)
	{
		__Usual uExtra = (x != null && x.Length >= 4) ? x[3] : __Usual._NIL;
		// Without euro mode, the euro label and the three euro amount controls are hidden.
		if (!Global.Functions.GEuro)
		{
			oDCtxteur.Hide();
			oDCep_dan.Hide();
			oDCeuhrp_dan.Hide();
			oDCespolu.Hide();
		}
		// Without uExtra, the window keeps its browser with standard style and Z_UPDATEMENU. With
		// uExtra, it becomes an edit form bound to the passed browser and loads the current
		// record.
		if (__Usual.__InexactEquals(uExtra, __Usual._NIL))
		{
			XSharp.RT.Functions.Send(Browser, "SetStandardStyle", 0);
			this.Menu = __Usual.op_Implicit((object)new Z_UPDATEMENU());
		}
		else
		{
			this.Background = __Usual.op_Implicit((object)new VO.Brush(__Usual.op_Implicit((object)new VO.Color(190, 190, 190))));
			oAktBrowser = __Usual.ToObject(uExtra);
			ViewAs(ControlSymbols._formview);
			this.Menu = __Usual.op_Implicit((object)new UHRMENU());
			// PreValidate compares against this exact caption, so changing it disables the
			// recalculation there.
			this.Caption = "[Odtah-oprava]";
			NaplnOdtah();
			oCCbtnVytvorSplatku1.Hide();
		}

		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual PrepocetDane(params __Usual[] x)
	{
		// Adds 15 to each start value when it is set; for a date value, this gives the date 15
		// days later.
		if (!XSharp.RT.Functions.Empty(oDCPLATNOD.Value))
		{
			oDCPLATNDO.Value = oDCPLATNOD.Value + (__Usual)15;
		}
		if (!XSharp.RT.Functions.Empty(oDCAKTOD.Value))
		{
			oDCAKTDO.Value = oDCAKTOD.Value + (__Usual)15;
		}
		// If AKTDO is still empty, it falls back to PLATNDO.
		if (XSharp.RT.Functions.Empty(oDCAKTDO.Value))
		{
			oDCAKTDO.Value = oDCPLATNDO.Value;
		}
		// A positive percentage overrides ulava. For example, poplatok 200 with ulava_perc 10
		// gives ulava 20, and p_dan becomes EuroOdsekni(180). With uhrp_dan 50, zvysp_dan and
		// spolu are that p_dan minus 50. With a percentage of 0, the existing ulava is used.
		if (oDCulava_perc.Value > (__Usual)0)
		{
			oDCulava.Value = oDCpoplatok.Value * oDCulava_perc.Value / (__Usual)100;
		}
		oDCp_dan.Value = UtilityFunctions.Functions.EuroOdsekni(oDCpoplatok.Value - oDCulava.Value);
		oDCzvysp_dan.Value = oDCp_dan.Value - oDCuhrp_dan.Value;
		oDCspolu.Value = oDCzvysp_dan.Value;
		if (Global.Functions.GEuro)
		{
			oDCep_dan.Value = UtilityFunctions.Functions.ZaokrDualSk((__Usual)((__Float)oDCp_dan.Value * Global.Functions.GEuroKurz));
			oDCeuhrp_dan.Value = UtilityFunctions.Functions.ZaokrDualSk((__Usual)((__Float)oDCuhrp_dan.Value * Global.Functions.GEuroKurz));
			oDCespolu.Value = UtilityFunctions.Functions.ZaokrDualSk((__Usual)((__Float)oDCspolu.Value * Global.Functions.GEuroKurz));
		}
		// Returns the recalculated p_dan.
		return oDCp_dan.Value;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public override __Usual PreValidate(params __Usual[] x)
	{
		base.PreValidate();
		// Nothing is done while RODCIS is 0 or NIL.
		if (__Usual.__InexactEquals(oDCRODCIS.Value, (__Usual)0) || __Usual.__InexactEquals(oDCRODCIS.Value, __Usual._NIL))
		{
			return __Usual._NIL;
		}
		else
		{
			// In the edit form, every validation recalculates the tax and marks the record
			// changed. p_dan is editable only while Korekcia is checked. In the other mode, only
			// the euro amounts are refreshed.
			if (__Usual.__InexactEquals(this.Caption, "[Odtah-oprava]"))
			{
				PrepocetDane();
				BolaZmena = true;
				if ((bool)oDCKorekcia.Value)
				{
					oDCp_dan.ReadOnly = false;
				}
				else
				{
					oDCp_dan.ReadOnly = true;
				}
			}
			else
			{
				if (Global.Functions.GEuro)
				{
					oDCep_dan.Value = UtilityFunctions.Functions.ZaokrDualSk((__Usual)((__Float)oDCp_dan.Value * Global.Functions.GEuroKurz));
					oDCeuhrp_dan.Value = UtilityFunctions.Functions.ZaokrDualSk((__Usual)((__Float)oDCuhrp_dan.Value * Global.Functions.GEuroKurz));
					oDCespolu.Value = UtilityFunctions.Functions.ZaokrDualSk((__Usual)((__Float)oDCspolu.Value * Global.Functions.GEuroKurz));
				}
			}
			return __Usual._NIL;
		}
	}
}
