/*
 * Menu handlers for an entry window bound to a record server. The handlers build SQL text, run it
 * through the owner's statement and transaction calls, and then reopen the fee window through
 * SP4_ReOpenPoplatokOkno. ZmenaObjektuNaDanovyPopl confirms with the user, deletes at most one
 * matching doklady row, rewrites the record's rodcis and commits. Užívateľ__2 checks entry counts
 * for one fixed ComboPopis, then opens a second EntryWindow to recalculate. Užívateľ__3 saves
 * after a notification step. Užívateľ__7 and Užívateľ__9 only delegate.
 */
using System;
using System.Linq;
using XSharp;
using XSharp.Internal;
#pragma warning disable 108

/// <summary>
/// The EntryWindow DataWindow class.
/// </summary>
public partial class EntryWindow : VO.DataWindow
{
	/// <summary>
	/// Standard Windows message box values: the Yes/No style and question icon are added together
	/// into one box type, and 6 is the reply for Yes.
	/// </summary>
	private const int ButtonYesNo = 4;
	private const int BoxIconQuestionMark = 32;
	private const int BoxReplyYes = 6;

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual ZmenaObjektuNaDanovyPopl(params __Usual[] args)
	{
		VO.TextBox oStmt;
		string cStat, cStat1 = "";
		bool lFound;
		int nRodcis1 = (int)XSharp.RT.Functions.Send(Server, "FIELDGET", ControlSymbols._rodcis1);
		int nError = (int)XSharp.RT.Functions.Send(Server, "FIELDGET", ControlSymbols._rodcis);
		__Float d_dan = (__Float)XSharp.RT.Functions.Send(Server, "FIELDGET", ControlSymbols.PDan);
		int nRecNo = (int)XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "RECNO");
		// A positive _rodcis value on the current record ends the handler before any dialog or
		// database work.
		if (nError > 0)
		{
			UtilityFunctions.Functions.OZT(nError, "Objekt je už nastavený ako daňový");
			return __Usual._NIL;
		}

		oStmt = new VO.TextBox(Owner, "Varovanie", "Chceš skutočne nastaviť nedaňový objekt ako daňový ?");
		oStmt.Type = ButtonYesNo + BoxIconQuestionMark;
		if ((int)oStmt.Show() != BoxReplyYes)
		{
			return __Usual._NIL;
		}
		// The lookup must match the year condition, the first G_INDKS entry, the global G_RODCIS,
		// this record's rodcis1 and druhpredpisu '6'.
		cStat = "Select tmst from doklady where " + Global.Functions.G_RokPodmienka + " and KS='" + EscapeSql((string)Global.Functions.G_INDKS[0]) + "' and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS));
		cStat = cStat + " and rodcis2=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis1));
		// The amount is matched as the negated PDan, formatted with two decimals. For example,
		// 12.5 becomes "12.50" padded to 12 characters, and any decimal comma is replaced so SQL
		// sees a dot.
		cStat = cStat + " and sumadokl=-" + XSharp.RT.Functions.StrTran(XSharp.RT.Functions.Str(d_dan, 12, 2), ",", ".");
		cStat = cStat + " and druhpredpisu='" + "6" + "'";
		VO.SQLSelect oSQL1 = new VO.SQLSelect(cStat, new __Usual((object)Global.Functions.oSpojenie1));
		oSQL1.Execute();
		if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(oSQL1)))
		{
			return __Usual._NIL;
		}
		// A result that is both at EoF and at BoF is empty, so no doklady row is deleted and only
		// the update runs.
		if ((bool)oSQL1.EoF && (bool)oSQL1.BoF)
		{
			lFound = false;
		}
		else
		{
			// More than one matching row blocks the whole change, because it is unclear which row
			// to delete.
			if ((int)oSQL1.RecCount > 1)
			{
				oSQL1.Close();
				UtilityFunctions.Functions.OZT("Upozornenie", "Pre objekt existuje viac dokladov,zmena na daňový objekt je blokovaná");
				return __Usual._NIL;
			}
			// je len jeden
			lFound = true;
			cStat1 = (string)oSQL1.FIELDGET(ControlSymbols.Tmst);
		}
		oSQL1.Close();
		if (lFound)
		{
			cStat = "delete from DOKLADY where tmst='" + EscapeSql(cStat1) + "'";
			// Each failing statement rolls back and returns. The commit below runs only after the
			// optional delete and the update have both succeeded.
			if (!XSharp.RT.Functions.Send(Owner, "StmtExec", cStat))
			{
				XSharp.RT.Functions.Send(Owner, "Rollback");
				return __Usual._NIL;
			}
		}
		cStat = "update " + Global.Functions.FORMATNAME + " set rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS))
			+ " where tmst='" + EscapeSql((string)XSharp.RT.Functions.Send(Server, "FIELDGET", ControlSymbols.Tmst)) + "'";

		if (!XSharp.RT.Functions.Send(Owner, "StmtExec", cStat))
		{
			XSharp.RT.Functions.Send(Owner, "Rollback");
			return __Usual._NIL;
		}
		XSharp.RT.Functions.Send(Owner, "Commit");
		// nRecNo was read before any change, so the reopened window can return to the same record.
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(nRecNo, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(this));
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Užívateľ__7(params __Usual[] args)
	{
		PoplZmenaVlastnika(oDCRODCIS.Value);
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Užívateľ__2(params __Usual[] args)
	{
		object oW_POPL5EUR;
		string cStat;
		int n;
		__Array r;
		int nCpopl = 0, nCvjazd = 0;
		string cPopis = "§7-h/FO, PO odvoz- dovoz, opravy  pre FO s TP - 5 vjazdov";

		// With CheckBox2 ticked on the evidence window, every rodcis having this ComboPopis is
		// checked; otherwise only the current one.
		if (XSharp.RT.Functions.IVarGet(Global.Functions.oEvidOkno, "CheckBox2"))
		{
			r = (__Array)UtilityFunctions.Functions.SelectPole(Global.Functions.G_FORMAT[0], "distinct rodcis", "ComboPopis='" + cPopis + "'");
		}
		else
		{
			r = (__Array)UtilityFunctions.Functions.SelectPole(Global.Functions.G_FORMAT[0], "distinct Rodcis", "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCRODCIS.Value)) + " and ComboPopis='" + cPopis + "'");
		}

		if (!XSharp.RT.Functions.Empty(r))
		{
			// ALen counts from 1 while the array index counts from 0, hence r[n - 1].
			for (n = 1; n <= XSharp.RT.Functions.ALen(r); n++)
			{
				cStat = " rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(r[n - 1])) + " and   ComboPopis='" + cPopis + "'";

				nCpopl = (int)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_FORMAT[0], "sum(pocetdni)" + " as pocetdni", cStat);

				nCvjazd = (int)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_FORMAT[0], "sum(p_dan)" + " as pocet5", cStat);

				// The sum of p_dan divided by 5 in integers gives the count. For example, 15 gives
				// 3, and 12 is truncated to 2.
				nCvjazd = nCvjazd / 5;

				// The rule is that up to 5 days allow no such entries, and above 5 the count must
				// equal days minus 5. For example, 8 days with a count of 3 passes. A mismatch
				// only shows a message, and the loop goes on.
				if (nCpopl <= 5)
				{
					if (nCvjazd != 0)
					{
						UtilityFunctions.Functions.OZT("xxxxxxxxxx Chyba rodcis:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(r[n - 1])), "xxxxxxxxxxx  Celkový pOčet vjazdov =" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nCpopl)) + " je menší ako 5, počet vjazdov za 5 eur " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nCvjazd)) + " sa nerovná 0");
					}
				}
				else if (nCpopl > 5)
				{
					if ((nCpopl - 5) != nCvjazd)
					{
						UtilityFunctions.Functions.OZT("xxxxxxxx Chyba rodcis:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(r[n - 1])) + " xxxxxxxxxxxx", "xxxxxxxxxxx Celkový pOčet vjazdov za 5 Eur=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nCvjazd)) + " sa nerovná celkovému počtu-5=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nCpopl - 5)));
					}
				}
			}
		}

		if (!UtilityFunctions.Functions.OznamOtazka("Koniec", "Chceš pokračovať ?"))
		{
			return __Usual._NIL;
		}
		// The new window shares this window's owner and receives this window as an argument.
		// CelkPrepocet gets the current server's SQL string.
		oW_POPL5EUR = new EntryWindow(Owner, __Usual._NIL, __Usual._NIL, new __Usual(this));
		XSharp.RT.Functions.IVarPut(oW_POPL5EUR, "Size", new __Usual((object)Global.Functions.G_POPL_SIZE));
		XSharp.RT.Functions.IVarPut(oW_POPL5EUR, "Origin", new __Usual(new VO.Point(1, 1)));

		XSharp.RT.Functions.Send(new __Usual(oW_POPL5EUR), "CelkPrepocet", XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "SQLString"), true);
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(this));
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Užívateľ__3(params __Usual[] args)
	{
		__Usual nRecNo = XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "RECNo");

		// If Notifikacia returns false, nothing is saved, but the window is still reopened.
		if (!XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Notifikacia", new __Usual(IdUpvsEdit), new __Usual(oDCDatumNotifikacie), new __Usual(this)))
		{
			UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(nRecNo, __Usual._NIL, oDCRODCIS.Value, oDCrodcis1.Value, PDanEdit.Value, new __Usual(this));
			return __Usual._NIL;
		}
		// UpdateEntry writes the edits to the server, and clearing BolaZmena then marks the window
		// as unchanged.
		UpdateEntry(Server, true);
		BolaZmena = false;

		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(nRecNo, __Usual._NIL, oDCRODCIS.Value, oDCrodcis1.Value, PDanEdit.Value, new __Usual(this));
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Užívateľ__9(params __Usual[] args)
	{
		ZmenaObjektuNaNedanovyPopl();
		return __Usual._NIL;
	}

	private static string EscapeSql(string value)
	{
		// Doubling single quotes keeps the value inside a quoted SQL literal; null becomes an
		// empty string.
		return value == null ? "" : value.Replace("'", "''");
	}
}
