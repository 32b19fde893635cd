/*
 * Computes the tax amount for rows 7 to 9 of a data window, sets up the window's editable fields
 * and side views when it is shown, and inserts, deletes and opens records through the owner's SQL
 * calls. Each row's amount is area times days times rate, passed through EuroOdsekni, minus a
 * percentage deduction that also goes through EuroOdsekni. In the edit caption, PreValidate makes
 * the day and rate fields editable or read-only by the days checkbox and then recalculates through
 * PrepocetDane. Inserting and deleting run inside the owner's transaction: Commit on success,
 * Rollback on failure, then the window is reopened on a record chosen by the method.
 */
#pragma warning disable 105
using System;
using System.Runtime;
using System.ComponentModel;
using XSharp;
using VO;
#pragma warning restore 105
public partial class W_Verej : DataWindow
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "pSadzba", "BezZapisu" })]
	public virtual __Usual PrepocetDane7(params __Usual[] args)
	{
		// A null argument array counts as no arguments, so both parameters become NIL.
		var numargs = args?.Length ?? 0;
		__Usual pSadzba = numargs >= 1 ? args[0] : __Usual._NIL;
		__Usual BezZapisu = numargs >= 2 ? args[1] : __Usual._NIL;
		__Float nSumaOdch;
		int nDnu;
		// With the checkbox set, the typed day count is used; otherwise VypocetPoctuDni derives it
		// for row 7.
		if ((bool)TaxByDaysCheckBox.Value)
		{
			nDnu = (int)DaysEdit7.Value;
		}
		else
		{
			nDnu = (int)VypocetPoctuDni(7);
		}
		__Float nSuma = (__Float)UTILDZN.Functions.EuroOdsekni((AreaEdit7.Value * nDnu) * pSadzba);
		// The deduction applies only for a positive percentage. Example: area 10, 30 days, rate
		// 0.05 gives 15; at 20 percent the deduction is 15/100*20 = 3, leaving 12, with
		// EuroOdsekni's effect on each figure added.
		if (oDCperc7.Value > 0)
		{
			nSumaOdch = (__Float)UTILDZN.Functions.EuroOdsekni((nSuma / 100) * (__Float)oDCperc7.Value);
			nSuma -= nSumaOdch;
		}
		// Only a missing or NIL second argument writes the results back to the row's controls; any
		// other value just returns the amount.
		if (__Usual.__InexactEquals(BezZapisu, __Usual._NIL))
		{
			// A zero or negative day count shows a rate of 0 instead of the given rate.
			if (nDnu > 0)
			{
				RateEdit7.Value = pSadzba;
			}
			else
			{
				RateEdit7.Value = 0;
			}
			DaysEdit7.Value = nDnu;
			AmountEdit7.Value = nSuma;
		}
		return nSuma;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "pSadzba", "BezZapisu" })]
	public virtual __Usual PrepocetDane8(params __Usual[] args)
	{
		// Same calculation as PrepocetDane7, using row 8's controls.
		var numargs = args?.Length ?? 0;
		__Usual pSadzba = numargs >= 1 ? args[0] : __Usual._NIL;
		__Usual BezZapisu = numargs >= 2 ? args[1] : __Usual._NIL;
		__Float nSumaOdch;
		int nDnu;
		if ((bool)TaxByDaysCheckBox.Value)
		{
			nDnu = (int)oDCDNI8.Value;
		}
		else
		{
			nDnu = (int)VypocetPoctuDni(8);
		}
		__Float nSuma = (__Float)UTILDZN.Functions.EuroOdsekni((oDCVYMERA8.Value * nDnu) * pSadzba);
		if (oDCperc8.Value > 0)
		{
			nSumaOdch = (__Float)UTILDZN.Functions.EuroOdsekni((nSuma / 100) * (__Float)oDCperc8.Value);
			nSuma -= nSumaOdch;
		}
		if (__Usual.__InexactEquals(BezZapisu, __Usual._NIL))
		{
			if (nDnu > 0)
			{
				oDCSADZBA8.Value = pSadzba;
			}
			else
			{
				oDCSADZBA8.Value = 0;
			}
			oDCDNI8.Value = nDnu;
			oDCMA_DAT8.Value = nSuma;
		}
		return nSuma;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "pSadzba", "BezZapisu" })]
	public virtual __Usual PrepocetDane9(params __Usual[] args)
	{
		// Same calculation as PrepocetDane7, using row 9's controls.
		var numargs = args?.Length ?? 0;
		__Usual pSadzba = numargs >= 1 ? args[0] : __Usual._NIL;
		__Usual BezZapisu = numargs >= 2 ? args[1] : __Usual._NIL;
		__Float nSumaOdch;
		int nDnu;
		if ((bool)TaxByDaysCheckBox.Value)
		{
			nDnu = (int)oDCDNI9.Value;
		}
		else
		{
			nDnu = (int)VypocetPoctuDni(9);
		}
		__Float nSuma = (__Float)UTILDZN.Functions.EuroOdsekni((oDCVYMERA9.Value * nDnu) * pSadzba);
		if (oDCperc9.Value > 0)
		{
			nSumaOdch = (__Float)UTILDZN.Functions.EuroOdsekni((nSuma / 100) * (__Float)oDCperc9.Value);
			nSuma -= nSumaOdch;
		}
		if (__Usual.__InexactEquals(BezZapisu, __Usual._NIL))
		{
			if (nDnu > 0)
			{
				oDCSADZBA9.Value = pSadzba;
			}
			else
			{
				oDCSADZBA9.Value = 0;
			}
			oDCDNI9.Value = nDnu;
			oDCMA_DAT9.Value = nSuma;
		}
		return nSuma;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public override __Usual PreValidate(params __Usual[] args)
	{
		base.PreValidate();
		// Hands the listed controls and the heading text to the shell window's ShowUpvs; the
		// twelfth argument is passed as NIL.
		XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "ShowUpvs", new __Usual(oDCpopis_ws), new __Usual(oDCtyp_ws), new __Usual(oDCtxttyp_ws), new __Usual(oDCid_upvs), new __Usual(oDCtxtid_upvs), new __Usual(oDCDatumPodania), new __Usual(oDCtxtDatumPodania), new __Usual(oDCCasPodania), new __Usual(oDCtxtCasPodania), new __Usual(oDCFormaVystupu), new __Usual(oDCtxtFormaVystupu), __Usual._NIL, new __Usual(oDCDatumPrevzatia), new __Usual(oDCtxtDatumPrevzatia), new __Usual(oDCDatumNotifikacie), new __Usual(oDCtxtDatumNotifikacie), new __Usual(oDCPocetPriloh), new __Usual(oDCtxtPocetPriloh), new __Usual(oCCbtnZobrazPrilohy), new __Usual(oDCRODCIS), new __Usual(KsFixedText), "Daň za užívanie verejného priestranstva");
		if (__Usual.__InexactEquals(this.Caption, "[Verejné-oprava]"))
		{
			// The days checkbox decides whether all thirteen day fields and rate fields can be
			// edited by hand.
			if ((bool)TaxByDaysCheckBox.Value)
			{
				oDCDNI.ReadOnly = false;
				oDCDNI1.ReadOnly = false;
				oDCDNI2.ReadOnly = false;
				oDCDNI3.ReadOnly = false;
				oDCDNI4.ReadOnly = false;
				oDCDNI5.ReadOnly = false;
				oDCDNI6.ReadOnly = false;
				DaysEdit7.ReadOnly = false;
				oDCDNI8.ReadOnly = false;
				oDCDNI9.ReadOnly = false;
				oDCDNI10.ReadOnly = false;
				oDCDNI11.ReadOnly = false;
				oDCDNI12.ReadOnly = false;
				oDCSADZBA.ReadOnly = false;
				oDCSADZBA1.ReadOnly = false;
				oDCSADZBA2.ReadOnly = false;
				oDCSADZBA3.ReadOnly = false;
				oDCSADZBA4.ReadOnly = false;
				oDCSADZBA5.ReadOnly = false;
				oDCSADZBA6.ReadOnly = false;
				RateEdit7.ReadOnly = false;
				oDCSADZBA8.ReadOnly = false;
				oDCSADZBA9.ReadOnly = false;
				oDCSADZBA10.ReadOnly = false;
				oDCSADZBA11.ReadOnly = false;
				oDCSADZBA12.ReadOnly = false;
			}
			else
			{
				oDCDNI.ReadOnly = true;
				oDCDNI1.ReadOnly = true;
				oDCDNI2.ReadOnly = true;
				oDCDNI3.ReadOnly = true;
				oDCDNI4.ReadOnly = true;
				oDCDNI5.ReadOnly = true;
				oDCDNI6.ReadOnly = true;
				DaysEdit7.ReadOnly = true;
				oDCDNI8.ReadOnly = true;
				oDCDNI9.ReadOnly = true;
				oDCDNI10.ReadOnly = true;
				oDCDNI11.ReadOnly = true;
				oDCDNI12.ReadOnly = true;
				oDCSADZBA.ReadOnly = true;
				oDCSADZBA1.ReadOnly = true;
				oDCSADZBA2.ReadOnly = true;
				oDCSADZBA3.ReadOnly = true;
				oDCSADZBA4.ReadOnly = true;
				oDCSADZBA5.ReadOnly = true;
				oDCSADZBA6.ReadOnly = true;
				RateEdit7.ReadOnly = true;
				oDCSADZBA8.ReadOnly = true;
				oDCSADZBA9.ReadOnly = true;
				oDCSADZBA10.ReadOnly = true;
				oDCSADZBA11.ReadOnly = true;
				oDCSADZBA12.ReadOnly = true;
			}
			// Recalculates only after the read-only state is set, and BolaZmena then marks the
			// record as changed.
			PrepocetDane();
			BolaZmena = true;
		}
		else if (__Usual.__InexactEquals(NoteEdit.Value, __Usual._NIL) == false)
		{
			XSharp.RT.Functions.Send(this.Menu, "EnableItem", 13427);
			XSharp.RT.Functions.Send(this.Menu, "EnableItem", 13420);
		}
		// The side views are filled only in form view, keyed by the two record identifier fields.
		if ((__Symbol)CurrentView == FormFieldSymbols._formview)
		{
			NaplnSplView(oDCRODCIS.Value, oDCrodcis1.Value);
			NaplnDokladyView(oDCRODCIS.Value, oDCrodcis1.Value);
		}
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual Rôzne_Nová_veta(params __Usual[] args)
	{
		SQLSelect oSel;
		string cSQLCommand = "";
		string cSQLCommand1 = "";
		int nPocetViet = 0;
		// The owner's ZistiWhere builds the filter from the server's SQLString, so the new number
		// stays within the current selection.
		__Usual cWhere = XSharp.RT.Functions.Send(this.Owner, "ZistiWhere", XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "SQLString"));
		cSQLCommand1 = (string)("select PocetViet=Max(rodcis1) from " + Global.Functions.G_FORMAT[0] + " where " + cWhere);
		oSel = new SQLSelect(cSQLCommand1, new __Usual(Global.Functions.oSpojenie1));
		oSel.Execute();
		// A false result from ShowSelError_xide means the select failed; the error is reported and
		// nothing is inserted.
		if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, new __Usual(oSel)))
		{
			UTILDZN.Functions.OZT("Chyba pri hľadaní max.rodcis1", cWhere);
			return __Usual._NIL;
		}
		// The next number is the maximum plus one, e.g. a maximum of 4 gives 5.
		nPocetViet = (int)(oSel.FIELDGET(FormFieldSymbols._pocetviet) + 1);
		oSel.Close();
		XSharp.RT.Functions.Send(new __Usual(Global.Functions.oHodinyOkno), "Info", "verej", "Nová veta");
		// ZistiIdentUdaje runs with the server's ks before InsVerej builds the insert.
		XSharp.RT.Functions.Send(this.Owner, "ZistiIdentUdaje", XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "ks"));
		cSQLCommand = (string)Y41_VEREJNE.Functions.InsVerej(nPocetViet);
		// An empty string from InsVerej means the insert did not happen, so the transaction is
		// rolled back.
		if (XSharp.RT.Functions.Len(cSQLCommand) == 0)
		{
			XSharp.RT.Functions.Send(this.Owner, "Rollback");
			return __Usual._NIL;
		}
		else
		{
			XSharp.RT.Functions.Send(this.Owner, "Commit");
			// The window is reopened on the string InsVerej returned, and Rôzne_Oprava then opens
			// the new record for editing.
			UTILDZN.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, cSQLCommand, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(this));
			Rôzne_Oprava();
			XSharp.RT.Functions.Send(new __Usual(Global.Functions.oHodinyOkno), "hide");
			return __Usual._NIL;
		}
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual Rôzne_Vymaž_vetu(params __Usual[] args)
	{
		// Record number and count are read before the server moves, so the last-record check uses
		// the original position.
		__Usual nRec = XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "RECNO");
		string cSQLCommand = "";
		__Usual cRodCis = XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "rodcis");
		__Usual nPDan = XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "p_dan");
		string cTmst = "";
		string cTmstAfter = "";
		bool lRet = false;
		__Usual nRC = XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "reccount");
		// Type 36 asks a yes/no question; only a Yes answer (6) continues.
		if (new TextBox(this.Owner, "Vymazanie", "Skutočne chceš vymazať?") { Type = 36 }.Show() != 6)
		{
			return __Usual._NIL;
		}
		XSharp.RT.Functions.Send(new __Usual(Global.Functions.oHodinyOkno), "Info", "verej", "Vymazanie vety");
		cTmst = (string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "tmst");
		// Deleting the last record passes "EOF" as the reopen target.
		if (nRec == nRC)
		{
			cTmstAfter = "EOF";
		}
		else
		{
			// Steps forward to read the next record's tmst and back again so the server stays on
			// the record being deleted; if the step reaches EOF, the target stays empty.
			XSharp.RT.Functions.Send(Server, "skip");
			if (!(bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "EOF"))
			{
				cTmstAfter = (string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "tmst");
				XSharp.RT.Functions.Send(Server, "skip", -1);
			}
		}
		// The record is matched by its tmst, with single quotes doubled inside the literal.
		cSQLCommand = (string)("delete from " + Global.Functions.G_FORMAT[0] + " where tmst='" + (cTmst ?? "").Replace("'", "''") + "'");
		lRet = (bool)XSharp.RT.Functions.Send(this.Owner, "StmtExec", cSQLCommand);
		if (!lRet)
		{
			XSharp.RT.Functions.Send(this.Owner, "Rollback");
			return __Usual._NIL;
		}
		// Only the local count is lowered, to detect that the last record is gone.
		nRC--;
		// The journal entry is written before Commit, so it falls in the same transaction as the
		// delete.
		XSharp.RT.Functions.Send(this.Owner, "P_Zurnal", cTmst, Global.Functions.CCODE, cRodCis, "V", "M", Global.Functions.G_FORMAT[0], 0, __Usual._NIL, nPDan);
		XSharp.RT.Functions.Send(this.Owner, "Commit");
		// With no records left, the window is closed through _Návrat(-1) instead of being
		// reopened.
		if (nRC == 0)
		{
			XSharp.RT.Functions.Send(new __Usual(Global.Functions.oHodinyOkno), "hide");
			this._Návrat(-1);
			return __Usual._NIL;
		}
		XSharp.RT.Functions.Send(new __Usual(Global.Functions.oHodinyOkno), "hide");
		UTILDZN.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, cTmstAfter, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(this));
		return new __Usual(this);
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual Rôzne_Oprava(params __Usual[] args)
	{
		// BOF and EOF both true means the selection is empty.
		if ((bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "BOF") && (bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "EOF"))
		{
			UTILDZN.Functions.OZT("Oznam", "Prázdny výber");
			return __Usual._NIL;
		}
		// The new window receives this window as its fourth argument, and EnableVerej runs on it
		// before it is shown.
		var oDataWindow = new W_Verej(this.Owner, __Usual._NIL, __Usual._NIL, new __Usual(this));
		oDataWindow.Size = Global.Functions.G_POPL_SIZE;
		oDataWindow.Origin = new Point(1, 1);
		XSharp.RT.Functions.Send(new __Usual(oDataWindow), "EnableVerej");
		XSharp.RT.Functions.Send(new __Usual(oDataWindow), "show");
		XSharp.RT.Functions.Send(new __Usual(oDataWindow), "StavRiadok", new __Usual(this));
		return __Usual._NIL;
	}
}
