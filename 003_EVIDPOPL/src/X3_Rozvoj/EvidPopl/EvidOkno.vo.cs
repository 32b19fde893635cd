/*
 * Moves the record-keeping window back one record and refreshes its caption status, and also opens
 * follow-up windows. SkipPrevious steps the attached browser back when G_IbaJeden is false.
 * Otherwise it queries the database for the preceding record and asks the shell window to reopen
 * the window there. Both paths store the current rodcis, surname and id_mcasti in shared globals
 * on Global.Functions, which later steps read. All late-bound calls on other windows and servers
 * go through PosliSpravu.
 */
using XSharp;

public partial class EvidOkno : VO.DataWindow
{
	public override __Usual SkipPrevious(params __Usual[] x)
	{
		string cSelect;
		string cSelectChar;
		string cRodCis;
		string cDbFile;
		string cDbFileSql;
		VO.SQLSelect lNajdeny;

		// A record count of -1 makes the method return at once without moving.
		if (Global.Functions.EvidPocetViet == -1)
		{
			return __Usual._NIL;
		}

		if (!Global.Functions.G_IbaJeden)
		{
			// In browse mode the row moves first, and the globals are then read from the new
			// current row, before rights and caption are refreshed.
			oSFEvidOknoBr.SkipPrevious();
			Global.Functions.G_RODCIS = (int)PosliSpravu(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._rodcis);
			Global.Functions.G_PRIEZV = XSharp.Core.Functions.AllTrim((string)PosliSpravu(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._priezvisko));
			Global.Functions.G_ID_MCASTI = (int)PosliSpravu(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._id_mcasti);
			oSFEvidOknoBr.NastavPrav();
			StavRiadok();

			return __Usual._NIL;
		}

		// The current record is captured before skipping because the SQL fallbacks below search
		// relative to these values (rodcis < G_RODCIS, the surname shown in the wait window).
		Global.Functions.G_RODCIS = (int)PosliSpravu(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._rodcis);
		Global.Functions.G_PRIEZV = XSharp.Core.Functions.AllTrim((string)PosliSpravu(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._priezvisko));
		Global.Functions.G_ID_MCASTI = (int)PosliSpravu(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._id_mcasti);

		if ((bool)oSFEvidOknoBr.SkipPrevious())
		{
			Global.Functions.G_RODCIS = (int)PosliSpravu(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._rodcis);
			Global.Functions.G_PRIEZV = XSharp.Core.Functions.AllTrim((string)PosliSpravu(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._priezvisko));

			oSFEvidOknoBr.NastavPrav();
			StavRiadok();

			return __Usual._NIL;
		}

		// With surname ordering, the predecessor is the largest surname+padded-id key. Same
		// surname with smaller id is tried first, then any alphabetically smaller surname.
		if (XSharp.RT.Functions.__StringEquals(Global.Functions.PAR_INDEX, "priezv"))
		{
			PosliSpravu(Global.Functions.oHodinyOkno, "Info", Global.Functions.G_PRIEZV, "Čakaj - pracujem");

			cDbFile = (string)PosliSpravu(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._priezvisko);
			// cRodCis holds the record id here, not a rodcis; it is used as the id bound below.
			cRodCis = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(PosliSpravu(Global.Functions.dbevidpopl, "FIELDGET", FieldSymbols._id)));
			// Doubling apostrophes keeps the SQL literal well-formed, e.g. O'Neil becomes O''Neil.
			cDbFileSql = (cDbFile ?? "").Replace("'", "''");

			// Str(id,6) pads the id to six characters, so within one surname MAX picks the highest
			// id, and the id can be cut back off the end of the result.
			cSelect = "select Max(priezvisko+Str(id,6)) AS SelectChar from evidpopl where rodcis IN (" + Global.Functions.EvidStmt + ")";
			cSelect = cSelect + " and priezvisko='" + cDbFileSql + "' and id<" + cRodCis;

			lNajdeny = new VO.SQLSelect(cSelect, new __Usual(Global.Functions.oSpojenie1));
			lNajdeny.Execute();

			if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(lNajdeny)))
			{
				PosliSpravu(Global.Functions.oHodinyOkno, "Hide");
				AssessmentUtils.Functions.OZT(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)), "Chyba pri nastavení na predchádzajúci záznam");
				return __Usual._NIL;
			}

			// A NIL maximum means no earlier id shares this surname, so the search widens to
			// surnames sorting before it.
			if (lNajdeny.FIELDGET(FieldSymbols._selectchar).IsNil)
			{
				lNajdeny.Close();
				cSelect = "select Max(priezvisko+Str(id,6)) AS SelectChar from evidpopl where rodcis IN (" + Global.Functions.EvidStmt + ")";
				cSelect = cSelect + " and priezvisko<'" + cDbFileSql + "'";

				lNajdeny = new VO.SQLSelect(cSelect, new __Usual(Global.Functions.oSpojenie1));
				lNajdeny.Execute();

				if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(lNajdeny)))
				{
					PosliSpravu(Global.Functions.oHodinyOkno, "Hide");
					AssessmentUtils.Functions.OZT(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)), "Chyba pri nastavení na predchádzajúci záznam");
					return __Usual._NIL;
				}

				// Still NIL means the current record is the first; the user is told so and nothing
				// moves.
				if (lNajdeny.FIELDGET(FieldSymbols._selectchar).IsNil)
				{
					lNajdeny.Close();
					PosliSpravu(Global.Functions.oHodinyOkno, "Hide");
					AssessmentUtils.Functions.OZT(Global.Functions.G_RODCIS, "Začiatok");
					return __Usual._NIL;
				}
			}

			cSelectChar = (string)lNajdeny.FIELDGET(FieldSymbols._selectchar);
			lNajdeny.Close();

			// The last six characters of the combined key are the padded id, e.g. "    42" trims
			// to "42".
			cRodCis = XSharp.Core.Functions.AllTrim(XSharp.Core.Functions.Right(cSelectChar, 6u));

			cSelect = "select rodcis from evidpopl where id=" + cRodCis;
			lNajdeny = new VO.SQLSelect(cSelect, new __Usual(Global.Functions.oSpojenie1));
			lNajdeny.Execute();

			if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(lNajdeny)))
			{
				PosliSpravu(Global.Functions.oHodinyOkno, "Hide");
				AssessmentUtils.Functions.OZT(cRodCis, "Chyba pri hľadaní ID");
				return __Usual._NIL;
			}

			// BoF and EoF both true means the id query returned no row.
			if ((bool)lNajdeny.BoF && (bool)lNajdeny.EoF)
			{
				lNajdeny.Close();
				PosliSpravu(Global.Functions.oHodinyOkno, "Hide");
				AssessmentUtils.Functions.OZT(cRodCis, "ID sa nenašlo");
				return __Usual._NIL;
			}

			Global.Functions.G_RODCIS = (int)lNajdeny.FIELDGET(FieldSymbols._rodcis);
			lNajdeny.Close();
			Global.Functions.G_PRIEZV = XSharp.Core.Functions.Left(cSelectChar, 100u);
			// The shell window is asked to reopen this window positioned on the found rodcis and
			// surname.
			PosliSpravu(Global.Functions.oShellOkno, "ReOpenEvidOkno", Global.Functions.G_RODCIS, Global.Functions.G_PRIEZV);
			PosliSpravu(Global.Functions.oHodinyOkno, "Hide");
		}
		else
		{
			// Without surname ordering, the predecessor is simply the largest rodcis below the
			// current one within the EvidStmt set.
			PosliSpravu(Global.Functions.oHodinyOkno, "Info", XSharp.RT.Functions.Str(Global.Functions.G_RODCIS, 6), "Čakaj - pracujem");

			cRodCis = "select SelectInt=max(rodcis) from evidpopl where rodcis IN (";
			cRodCis = cRodCis + Global.Functions.EvidStmt + ")";
			cRodCis = cRodCis + " and rodcis < " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS));

			lNajdeny = new VO.SQLSelect(cRodCis, new __Usual(Global.Functions.oSpojenie1));
			lNajdeny.Execute();

			if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(lNajdeny)))
			{
				PosliSpravu(Global.Functions.oHodinyOkno, "Hide");
				AssessmentUtils.Functions.OZT(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)), "Chyba pri nastavení na predchádzajúci záznam");
				return __Usual._NIL;
			}

			// A NIL maximum means no smaller rodcis exists, so this is the start of the data.
			if (lNajdeny.FIELDGET(FieldSymbols._selectint).IsNil)
			{
				lNajdeny.Close();
				PosliSpravu(Global.Functions.oHodinyOkno, "Hide");
				AssessmentUtils.Functions.OZT(Global.Functions.G_RODCIS, "Začiatok");
				return __Usual._NIL;
			}

			Global.Functions.G_RODCIS = (int)lNajdeny.FIELDGET(FieldSymbols._selectint);
			lNajdeny.Close();

			// No arguments are passed; the reopen relies on G_RODCIS having just been set.
			PosliSpravu(Global.Functions.oShellOkno, "ReOpenEvidOkno");
			PosliSpravu(Global.Functions.oHodinyOkno, "Hide");
		}

		return __Usual._NIL;
	}

	public virtual __Usual StavRiadok(params __Usual[] x)
	{
		string cCifra;
		string cBlok;
		string caption = (string)this.Caption;
		// At returns 1-based positions and 0 when not found, which the check below relies on.
		int zaciatok = (int)XSharp.Core.Functions.At("[", caption);
		int koniec = (int)XSharp.Core.Functions.At("]", caption);

		if (zaciatok == 0 || koniec == 0)
		{
			this.WarningMessage("StavRiadok", caption + "-caption nemá tvar [...]");
			return __Usual._NIL;
		}

		// Only the bracketed block is kept, and everything after "]" is rebuilt. For "Evid [ab]
		// x": zaciatok 6, koniec 9, length 4 gives "[ab]". Repeated calls therefore do not pile up
		// status text.
		cBlok = XSharp.RT.Functions.SubStr(caption, zaciatok, koniec - zaciatok + 1);

		object oServer = __Usual.ToObject(oSFEvidOknoBr.Server);
		// Without a server no record number can be read, so 0 is shown.
		if (oServer == null)
		{
			cBlok += "  Veta:0";
		}
		else
		{
			cBlok += "  Veta:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(oServer, "RECNO"), 6));
		}
		cBlok += "/" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.EvidPocetViet, 6));
		if (!XSharp.RT.Functions.Empty(Global.Functions.EvidFilter))
		{
			if (!XSharp.RT.Functions.Empty(Global.Functions.GNazovFiltra))
			{
				// The GNazovFiltra_podm text inside the filter is replaced by GNazovFiltra for
				// display.
				cCifra = XSharp.RT.Functions.StrTran(Global.Functions.EvidFilter, Global.Functions.GNazovFiltra_podm, Global.Functions.GNazovFiltra);
				cBlok += " Filter:" + cCifra;
			}
			else
			{
				cBlok += " Filter:" + Global.Functions.EvidFilter;
			}
		}

		if (!XSharp.RT.Functions.Empty(Global.Functions.VymercFilter))
		{
			cBlok += " Filter:" + Global.Functions.VymercFilter;
		}

		if (!XSharp.RT.Functions.Empty(Global.Functions.SQL_EVIDORDER))
		{
			cBlok += " Index:" + Global.Functions.SQL_EVIDORDER;
		}

		this.Caption = cBlok;

		return new __Usual(this);
	}

	//---- Metody ovladania neprerusovanej prace s evidenciou -----------------------------

	public virtual __Usual UctovnyPredpis(params __Usual[] x)
	{
		// Order matters: the Velrifen checks come before the generic 2013 test, so for Velrifen
		// from 2019 with G_DANZNEHN set, or from 2015 with it cleared, no window is shown. G_ROK
		// is a string converted by Val.
		if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2019 && Global.Functions.G_DANZNEHN && XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Velrifen"))
		{
		}
		else if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2015 && !Global.Functions.G_DANZNEHN && XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Velrifen"))
		{
		}
		else if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
		{
			PosliSpravu(new W_MesPredpisHlavny2013(new __Usual(this)), "Show");
		}
		else
		{
			PosliSpravu(new W_MesPredpisHlavny(new __Usual(this)), "Show");
		}
		return __Usual._NIL;
	}

	public virtual __Usual ZmenyEvidObyv(params __Usual[] x)
	{
		// A VyberOkno is created with this window as owner and immediately sent EndWindow with
		// true.
		PosliSpravu(new VyberOkno(new __Usual(this)), "EndWindow", true);

		return new __Usual(this);
	}

	private static __Usual PosliSpravu(object prijemca, string metoda, params __Usual[] args)
	{
		// Calls the named method on the receiver by late binding, so a missing method surfaces
		// only at run time.
		return XSharp.RT.Functions.__InternalSend(new __Usual(prijemca), metoda, args);
	}
}
