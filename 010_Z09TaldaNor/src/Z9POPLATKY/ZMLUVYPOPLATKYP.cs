/*
 * Drives a window that edits one contract fee record. PostInit either keeps the standard browse
 * style or, when given a browser object as its fourth argument, stores it in oAktBrowser, switches
 * to form view with the "[Zmluvy-oprava]" caption and fills the controls through NaplnZmluvy.
 * Edits feed PrepocetDane, which rederives tax, outstanding balances, total and, when GEuro is
 * set, the converted figures. PreValidate recognises edit mode by that caption, recalculates and
 * sets BolaZmena. OK saves with UpdZmluvy, Opustiť asks before rolling back unsaved changes, and
 * both then reopen the browsing window on the record number read at entry.
 */
using System;
using Global;
using VO;
using XSharp;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using Date = XSharp.__Date;
using Float = XSharp.__Float;
using Usual = XSharp.__Usual;

public partial class ContractDataWindow : DataWindow
{
	/// <summary>
	/// Unlocks the editable contract inputs; the derived amounts (p_dan, balances, spolu) are not
	/// unlocked here.
	/// </summary>
	public virtual Usual EnableZmluvy(params Usual[] args)
	{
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
		oDCKorekcia.Enable();
		oDCpoplatok.ReadOnly = false;
		oDCulava.ReadOnly = false;
		oDCulava_perc.ReadOnly = false;
		oDCsadzba.ReadOnly = false;
		oDCVS.ReadOnly = false;
		oDCucel.ReadOnly = false;
		return Usual._NIL;
	}

	public override Usual ListBoxSelect(params Usual[] args)
	{
		Usual oControlEvent = (args != null && args.Length >= 1) ? args[0] : Usual._NIL;
		Control oControl;

		// The control is read from the event object's Control ivar by late-bound access.
		oControl = IsNil(oControlEvent) ? null : (Control)Usual.ToObject(IVarGet(Usual.ToObject(oControlEvent), "Control"));
		base.ListBoxSelect(oControlEvent);

		// Only a selection in the pov_ucel list box copies its value into poplatok and
		// recalculates; Upper makes the name match case-insensitive.
		if (Upper((string)oControl.Name) == "POV_UCEL")
		{
			oDCpoplatok.Value = oControl.Value;
			PrepocetDane();
		}

		return Usual._NIL;
	}

	public virtual Usual NaplnZmluvy(params Usual[] args)
	{
		Usual pserver = (args != null && args.Length >= 1) ? args[0] : Usual._NIL;
		object oServer;

		// With no server argument, the server of oAktBrowser is used, so oAktBrowser must already
		// be set; PostInit sets it before calling this.
		if (IsNil(pserver))
		{
			pserver = IVarGet(oAktBrowser, "server");
		}
		oServer = Usual.ToObject(pserver);

		oDCRODCIS.Value = IVarGet(oServer, "rodcis");
		oDCRODCIS1.Value = IVarGet(oServer, "rodcis1");
		oDCPRIEZVISKO.Value = IVarGet(oServer, "priezvisko");
		// String columns are trimmed with AllTrim before display; numeric and date columns are
		// assigned as returned.
		oDCDruh.Value = AllTrim((string)IVarGet(oServer, "druh"));
		oDCKs.Value = IVarGet(oServer, "KS");
		oDCprav.Value = IVarGet(oServer, "prav");
		oDCEVC.Value = AllTrim((string)IVarGet(oServer, "evc"));
		oDCEVC1.Value = AllTrim((string)IVarGet(oServer, "evc1"));
		oDCpov_ucel.Value = AllTrim((string)IVarGet(oServer, "pov_ucel"));
		oDCpredmet.Value = AllTrim((string)IVarGet(oServer, "predmet"));
		oDCPARCCISLO.Value = AllTrim((string)IVarGet(oServer, "parccislo"));
		oDCsupisne.Value = IVarGet(oServer, "supisne");
		oDCPLATNOD.Value = IVarGet(oServer, "platnod");
		oDCPLATNDO.Value = IVarGet(oServer, "platndo");
		oDCAKTOD.Value = IVarGet(oServer, "aktod");
		oDCAKTDO.Value = IVarGet(oServer, "aktdo");
		oDCVymera.Value = IVarGet(oServer, "vymera");
		oDCsadzba.Value = IVarGet(oServer, "sadzba");
		oDCp_dan.Value = IVarGet(oServer, "p_dan");
		oDCpoplatok.Value = IVarGet(oServer, "poplatok");
		oDCuhrp_dan.Value = IVarGet(oServer, "uhrp_dan");
		oDCzvysp_dan.Value = IVarGet(oServer, "zvysp_dan");
		oDCpokuty.Value = IVarGet(oServer, "pokuty");
		oDCuhrpok.Value = IVarGet(oServer, "uhrpok");
		oDCzvyspok.Value = IVarGet(oServer, "zvyspok");
		oDCspolu.Value = IVarGet(oServer, "spolu");
		oDCpozn.Value = AllTrim((string)IVarGet(oServer, "pozn"));
		oDCpopis.Value = AllTrim((string)IVarGet(oServer, "popis"));
		oDCnazov.Value = AllTrim((string)IVarGet(oServer, "nazov"));
		oDCkataster.Value = AllTrim((string)IVarGet(oServer, "kataster"));
		oDCpocet_rok.Value = IVarGet(oServer, "pocet_rok");
		oDCulava.Value = IVarGet(oServer, "ulava");
		oDCulava_perc.Value = IVarGet(oServer, "ulava_perc");
		// Logical columns are shown as the boolean result of comparing the stored value with the
		// text ".T.".
		oDCKorekcia.Value = Usual.__InexactEquals(IVarGet(oServer, "Korekcia"), ".T.");
		oDCchk_neurcito.Value = Usual.__InexactEquals(IVarGet(oServer, "chk_neurcito"), ".T.");
		oDCVS.Value = AllTrim((string)IVarGet(oServer, "VS"));
		oDCucel.Value = AllTrim((string)IVarGet(oServer, "ucel"));

		// Euro fields are the base amount times GEuroKurz, rounded by ZaokrDualSk; for instance
		// p_dan 100 with GEuroKurz 2 gives ZaokrDualSk(200).
		if (Global.Functions.GEuro)
		{
			oDCep_dan.Value = UtilityFunctions.Functions.ZaokrDualSk((Float)oDCp_dan.Value * Global.Functions.GEuroKurz);
			oDCeuhrp_dan.Value = UtilityFunctions.Functions.ZaokrDualSk((Float)oDCuhrp_dan.Value * Global.Functions.GEuroKurz);
			oDCespolu.Value = UtilityFunctions.Functions.ZaokrDualSk((Float)oDCspolu.Value * Global.Functions.GEuroKurz);
		}
		return Usual._NIL;
	}

	public override Usual OK(params Usual[] args)
	{
		Usual naktrec;

		// The record number is taken before saving so the window reopened after EndWindow can
		// return to the same record.
		naktrec = IVarGet(Usual.ToObject(IVarGet(oAktBrowser, "server")), "RECNO");

		// oHodinyOkno shows the server name while UpdZmluvy runs and is hidden afterwards.
		Send(Global.Functions.oHodinyOkno, "Info", "OK", IVarGet(Usual.ToObject(IVarGet(oAktBrowser, "server")), "Name"));

		UpdZmluvy();

		Send(Global.Functions.oHodinyOkno, "hide");

		BolaZmena = false;
		EndWindow();
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(naktrec, Usual._NIL, Usual._NIL, Usual._NIL, Usual._NIL, new __Usual(oAktBrowser));
		return Usual._NIL;
	}

	public virtual Usual Opustiť(params Usual[] args)
	{
		Usual naktrec;
		TextBox oBox;

		naktrec = IVarGet(Usual.ToObject(IVarGet(oAktBrowser, "server")), "RECNO");
		// Unsaved changes need confirmation: when Show returns 6 the owner rolls back, any other
		// answer returns early and leaves the window open.
		if (BolaZmena)
		{
			oBox = new TextBox(this.Owner, "Varovanie", "Chceš skutočne návrat bez zápisu ?");
			oBox.Type = 36;
			if (oBox.Show() == 6)
			{
				Send(this.Owner, "Rollback");
			}
			else
			{
				return Usual._NIL;
			}
		}

		EndWindow(true);
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(naktrec, Usual._NIL, Usual._NIL, Usual._NIL, Usual._NIL, new __Usual(oAktBrowser));
		return Usual._NIL;
	}

	public override Usual PostInit(params Usual[] args)
	{
		// The fourth argument, when present, is the browser whose record this window edits;
		// without it the plain browse setup is used.
		Usual uExtra = (args != null && args.Length >= 4) ? args[3] : Usual._NIL;

		if (!Global.Functions.GEuro)
		{
			oDCtxteur.Hide();
			oDCep_dan.Hide();
			oDCeuhrp_dan.Hide();
			oDCespolu.Hide();
		}

		if (IsNil(uExtra))
		{
			Send(Browser, "SetStandardStyle", 0);
			this.Menu = new Z_UPDATEMENU();
		}
		else
		{
			// In edit mode the caption set here is what PreValidate later compares to decide
			// whether to recalculate.
			this.Background = new Brush(new Color(190, 190, 190));
			oAktBrowser = Usual.ToObject(uExtra);
			this.ViewAs(ControlSymbols._formview);
			this.Menu = new UHRMENU();
			this.Caption = "[Zmluvy-oprava]";
			NaplnZmluvy();
		}
		return Usual._NIL;
	}

	public virtual Usual PrepocetDane(params Usual[] args)
	{
		// Active dates are filled only when both validity dates are set and both active dates are
		// empty, so this step does not overwrite entered values. Each is clamped to the year
		// G_ROK: platnod in an earlier year gives aktod 01.01.G_ROK, platnod inside G_ROK is
		// copied; platndo on or after 31.12.G_ROK gives 31.12.G_ROK.
		if (Usual.__InexactNotEquals(oDCPLATNOD.Value, CToD("")) && Usual.__InexactNotEquals(oDCPLATNDO.Value, CToD("")) && Usual.__InexactEquals(oDCAKTOD.Value, CToD("")) && Usual.__InexactEquals(oDCAKTDO.Value, CToD("")))
		{
			if ((Date)oDCPLATNOD.Value <= CToD("01.01." + Global.Functions.G_ROK))
			{
				oDCAKTOD.Value = "01.01." + Global.Functions.G_ROK; // sa automaticky posunie na zaciatok roka
			}
			else
			{
				oDCAKTOD.Value = oDCPLATNOD.Value;
			}
			if ((Date)oDCPLATNDO.Value >= CToD("31.12." + Global.Functions.G_ROK))
			{
				oDCAKTDO.Value = "31.12." + Global.Functions.G_ROK; // sa automaticky posunie na koniec roka
			}
			else
			{
				oDCAKTDO.Value = oDCPLATNDO.Value;
			}
		}
		// A positive percentage recomputes ulava from the fee: poplatok 200 and ulava_perc 25 give
		// ulava 50; with a zero percentage the ulava already in the field is kept.
		if (oDCulava_perc.Value > 0)
		{
			oDCulava.Value = oDCpoplatok.Value * oDCulava_perc.Value / 100;
		}
		// Tax is fee minus relief through EuroOdsekni; the outstanding figures are amount minus
		// paid, and spolu is their sum. If p_dan ends at 150 with uhrp_dan 100, pokuty 20 and
		// uhrpok 0, zvysp_dan is 50, zvyspok 20 and spolu EuroOdsekni(70).
		oDCp_dan.Value = UtilityFunctions.Functions.EuroOdsekni(oDCpoplatok.Value - oDCulava.Value);
		oDCzvysp_dan.Value = oDCp_dan.Value - oDCuhrp_dan.Value;
		oDCzvyspok.Value = oDCpokuty.Value - oDCuhrpok.Value;
		oDCspolu.Value = UtilityFunctions.Functions.EuroOdsekni(oDCzvysp_dan.Value + oDCzvyspok.Value);

		if (Global.Functions.GEuro)
		{
			oDCep_dan.Value = UtilityFunctions.Functions.ZaokrDualSk((Float)oDCp_dan.Value * Global.Functions.GEuroKurz);
			oDCeuhrp_dan.Value = UtilityFunctions.Functions.ZaokrDualSk((Float)oDCuhrp_dan.Value * Global.Functions.GEuroKurz);
			oDCespolu.Value = UtilityFunctions.Functions.ZaokrDualSk((Float)oDCspolu.Value * Global.Functions.GEuroKurz);
		}

		return oDCp_dan.Value;
	}

	public override Usual PreValidate(params Usual[] args)
	{
		base.PreValidate();

		// Nothing is done while no rodcis is loaded, that is zero or NIL.
		if (Usual.__InexactEquals(oDCRODCIS.Value, 0) || IsNil(oDCRODCIS.Value))
		{
			return Usual._NIL;
		}

		// In edit mode every prevalidation recalculates and marks the record changed; p_dan is
		// editable only while Korekcia is checked.
		if (Usual.__InexactEquals(this.Caption, "[Zmluvy-oprava]"))
		{
			this.PrepocetDane();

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
			// Outside edit mode only the euro figures are refreshed from the current amounts.
			if (Global.Functions.GEuro)
			{
				oDCep_dan.Value = UtilityFunctions.Functions.ZaokrDualSk((Float)oDCp_dan.Value * Global.Functions.GEuroKurz);
				oDCeuhrp_dan.Value = UtilityFunctions.Functions.ZaokrDualSk((Float)oDCuhrp_dan.Value * Global.Functions.GEuroKurz);
				oDCespolu.Value = UtilityFunctions.Functions.ZaokrDualSk((Float)oDCspolu.Value * Global.Functions.GEuroKurz);
			}
		}

		return Usual._NIL;
	}

	public virtual Usual Rôzne_Nová_veta(params Usual[] args)
	{
		string vymeriame;
		int nPocetViet;
		Usual cWhere;
		SQLSelect oSel;

		vymeriame = "";

		// The owner's ZistiWhere turns the server's SQL string into the filter used to find the
		// highest rodcis1.
		cWhere = Send(this.Owner, "ZistiWhere", IVarGet(Usual.ToObject(Server), "SQLString"));

		// The table queried is the one named by G_FORMAT[0].
		oSel = new SQLSelect("select POcetViet=Max(rodcis1) from " + Global.Functions.G_FORMAT[0] + " where " + cWhere, Global.Functions.oSpojenie1);
		oSel.Execute();
		if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oSel))
		{
			UtilityFunctions.Functions.OZT("Chyba pri hľadaní max.rodcis1", cWhere);
			return Usual._NIL;
		}
		else
		{
			// SQL MAX over no matching rows yields NULL, giving nPocetViet 0; otherwise it is the
			// maximum plus one, so a maximum of 7 gives 8.
			if (IsNil(oSel.FIELDGET(ControlSymbols._pocetviet)))
			{
				nPocetViet = 0;
			}
			else
			{
				nPocetViet = (int)(oSel.FIELDGET(ControlSymbols._pocetviet) + 1);
			}
		}
		oSel.Close();

		Send(Global.Functions.oHodinyOkno, "Info", Global.Functions.G_FORMAT[0], "Nová veta");

		// ZistiIdentUdaje is called on the owner with the server's ks before the insert.
		Send(this.Owner, "ZistiIdentUdaje", IVarGet(Usual.ToObject(Server), "ks"));
		vymeriame = (string)Z09_TaldaNor.Functions.InsZmluvyBP(nPocetViet);

		// InsZmluvyBP returning an empty string is treated as failure and rolled back; otherwise
		// the owner commits, the window is reopened with the returned string and Rôzne_Oprava
		// follows.
		if (Len(vymeriame) == 0)
		{
			Send(this.Owner, "Rollback");
			return Usual._NIL;
		}
		else
		{
			Send(this.Owner, "Commit");
			UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(Usual._NIL, vymeriame, Usual._NIL, Usual._NIL, Usual._NIL, this);
			Rôzne_Oprava();
			Send(Global.Functions.oHodinyOkno, "hide");
			return Usual._NIL;
		}
	}
}
