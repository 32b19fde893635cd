/*
 * Two actions on a window whose Server holds fee rows: deleting the current row, and recomputing
 * the tax on every row returned by a query. Deletion reads the neighbouring row's tmst first, runs
 * a DELETE through Owner, writes a P_Zurnal entry and commits, then either closes the window or
 * reopens it at that neighbour. Recalculation builds a calculator with F2_CaseFormat "init" and
 * refills it per row with "napln". For each row it compares the stored tax with the recomputed
 * one, optionally writes back with "update", and collects the differences into a text report shown
 * at the end.
 */
using System;
using System.Linq;
using XSharp;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class CreateInstallmentWindow : DataWindow
{
	public virtual __Usual Rôzne_Vymaž_vetu(params __Usual[] x)
	{
		__Usual nrec = RT.IVarGet(__Usual.ToObject(Server), "RECNO");
		string cSql = "";
		__Usual rodcis = RT.IVarGet(__Usual.ToObject(Server), "rodcis");
		__Usual pDan = RT.IVarGet(__Usual.ToObject(Server), "p_dan");
		string cmsgA = "";
		string eLocate = "";
		bool lVykonane;
		__Usual reccount = RT.IVarGet(__Usual.ToObject(Server), "reccount");

		TextBox oBox = new TextBox(Owner, "Vymazanie", "Skutočne chceš vymazať?");
		oBox.Type = 36;
		// Any dialog result other than 6 ends here, before anything is deleted.
		if (oBox.Show() != 6)
		{
			return __Usual._NIL;
		}

		RT.Send(new __Usual(Global.Functions.oHodinyOkno), "Info", "stocne", "Vymazanie vety");

		cmsgA = (string)RT.IVarGet(__Usual.ToObject(Server), "tmst");
		// When the current record number equals the record count, the row is last and the reopen
		// target is "EOF". Otherwise the code steps forward to read the next row's tmst and steps
		// back so Server stays on the row being deleted; if that step reaches EOF, eLocate stays
		// empty.
		if (nrec == reccount)
		{
			eLocate = "EOF";
		}
		else
		{
			RT.Send(Server, "skip");
			if (!(bool)RT.IVarGet(__Usual.ToObject(Server), "EOF"))
			{
				eLocate = (string)RT.IVarGet(__Usual.ToObject(Server), "tmst");
				RT.Send(Server, "skip", -1);
			}
		}

		// The row is matched by its tmst value, with single quotes doubled so that a'b becomes
		// 'a''b' inside the literal.
		cSql = (string)("delete from " + Global.Functions.G_FORMAT[0] + " where tmst='" + (cmsgA ?? "").Replace("'", "''") + "'");
		lVykonane = (bool)RT.Send(Owner, "StmtExec", cSql);
		if (!lVykonane)
		{
			RT.Send(Owner, "Rollback");
			return __Usual._NIL;
		}

		// Only the local count is lowered, e.g. 1 becomes 0, which sends the window to _Návrat(-1)
		// instead of reopening it.
		reccount = reccount - 1;
		// The journal entry is written before Commit, so the deletion and its log are committed
		// together.
		RT.Send(Owner, "P_Zurnal", cmsgA, Global.Functions.CCODE, rodcis, "V", "M", Global.Functions.G_FORMAT[0], 0, __Usual._NIL, pDan);
		RT.Send(Owner, "Commit");

		if (reccount == 0)
		{
			RT.Send(new __Usual(Global.Functions.oHodinyOkno), "hide");
			_Návrat(-1);
			return __Usual._NIL;
		}
		else
		{
			RT.Send(new __Usual(Global.Functions.oHodinyOkno), "hide");
			UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, eLocate, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(this));
			return new __Usual(this);
		}
	}

	public virtual __Usual CelkPrepocet(params __Usual[] x)
	{
		int nArgs = x == null ? 0 : x.Length;
		__Usual pstring = nArgs < 1 ? __Usual._NIL : x[0];
		__Usual IbaKontrola = nArgs < 2 ? __Usual._NIL : x[1];
		__Usual BezDialogu = nArgs < 3 ? __Usual._NIL : x[2];
		__Float dan, dail;
		int rodcis;
		int poc2 = 0;
		string cNadpis = "";
		string evstr = "";
		string cmsg = "";
		int ii, poc;
		SQLSelect aServer;
		__Usual cc, oPrepocet, pDV;
		string pVolba = "";

		cmsg = cNadpis + "   " + RT.DToC(RT.Today()) + "   " + Core.Time() + "\r\n\r\n";
		cmsg += "   VS          Pôv.daň         Nová daň          Rozdiel Dátum oslob. Osl.suma\r\n\r\n";

		oPrepocet = Z09_TaldaNor.Functions.F2_CaseFormat(Global.Functions.G_FORMAT[0], "init");
		cNadpis = (string)(Global.Functions.G_FORMAT[0] + "- celkový prepočet");

		// BezDialogu skips the dialog and selects "Vsetky", which lists every row, not just
		// changed ones; a dialog answer of "Navrat" cancels.
		if (!RT.IsNil(BezDialogu) && (bool)BezDialogu)
		{
			pVolba = "Vsetky";
		}
		else
		{
			pDV = new __Usual(new DialogPrepocet(new __Usual(this), Global.Functions.G_FORMAT[0]));

			if (!RT.IsNil(IbaKontrola) && (bool)IbaKontrola)
			{
				RT.Send(pDV, "IbaKontrola");
			}

			RT.Send(pDV, "show");
			if (RT.IVarGet(__Usual.ToObject(pDV), "eDialogprepocet") == "Navrat")
			{
				return __Usual._NIL;
			}
			pVolba = (string)RT.IVarGet(__Usual.ToObject(pDV), "eDialogprepocet");
		}

		// pstring is the SQL text; a failed select returns before the progress window opens.
		aServer = new SQLSelect(pstring, new __Usual(Global.Functions.oSpojenie1));
		aServer.Execute();
		if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(aServer)))
		{
			return __Usual._NIL;
		}

		ii = 0;
		poc = (int)aServer.RecCount;
		cc = new __Usual(new TestOznam(new __Usual(Global.Functions.oShellOkno)));
		RT.Send(cc, "Info", RT.Str(ii, 6) + "/" + RT.Str(poc, 6), cNadpis);
		RT.Send(cc, "show");

		while (!(bool)aServer.EoF)
		{
			ii++;

			rodcis = (int)aServer.FIELDGET(ControlSymbols._rodcis);
			Z09_TaldaNor.Functions.F2_CaseFormat(Global.Functions.G_FORMAT[0], "napln", oPrepocet, new __Usual(aServer));
			dan = (__Float)aServer.FIELDGET(ControlSymbols.PDan);

			// A change is detected by comparing both values formatted to two decimals, so
			// differences beyond the second decimal are ignored.
			dail = (__Float)RT.Send(oPrepocet, "PrepocetDane", IbaKontrola);

			// The progress text refreshes every 20 rows, e.g. at row 40 of 100.
			if (ii % 20 == 0)
			{
				RT.Send(cc, "Info", RT.Str(ii, 6) + "/" + RT.Str(poc, 6), cNadpis);
			}

			// vypíš rozdiely
			if (RT.Str(dan, 15, 2) != RT.Str(dail, 15, 2) || pVolba == "Vsetky")
			{
				// The VS read before filling the calculator is checked again; a mismatch reports
				// an error, counts one problem and ends the loop.
				if (rodcis != aServer.FIELDGET(ControlSymbols._rodcis))
				{
					evstr = "VS databázy:" + Core.AllTrim(RT.Str(rodcis)) + "  VS okna:" + Core.AllTrim(RT.Str(aServer.FIELDGET(ControlSymbols._rodcis))) + "\n";
					UtilityFunctions.Functions.OZT("!!! Chyba pri celk.prepočte - rozdielne údaje databázy a okna (VS)", evstr);
					poc2++;
					break;
				}

				// Unless only checking, the new tax is written, journaled with new and old values,
				// and committed per row.
				if (!(!RT.IsNil(IbaKontrola) && (bool)IbaKontrola))
				{
					Z09_TaldaNor.Functions.F2_CaseFormat(Global.Functions.G_FORMAT[0], "update", oPrepocet, new __Usual(aServer));
					RT.Send(Owner, "P_Zurnal",
						aServer.FIELDGET(ControlSymbols.Tmst),
						Global.Functions.CCODE,
						aServer.FIELDGET(ControlSymbols._rodcis),
						"U", "M", Global.Functions.G_FORMAT[0], dail, __Usual._NIL, dan);
					RT.Send(new __Usual(Global.Functions.oShellOkno), "commit");
				}

				// Rows are counted and listed only without G_PRIVILEG, so with it poc2 can stay 0.
				if (!Global.Functions.G_PRIVILEG)
				{
					poc2++;
					cmsg = cmsg + RT.Str(aServer.FIELDGET(ControlSymbols._rodcis), 7) + "  " +
						RT.Str(dan, 15, 2) + "  " +
						RT.Str(dail, 15, 2) + "  " +
						RT.Str(dan - dail, 15, 2);
					cmsg += "\r\n";
				}
			}

			aServer.Skip();
		}

		aServer.Close();
		RT.Send(cc, "EndWindow", true);

		// A zero count shows "Bez závad"; otherwise the report appears unless BezDialogu is set.
		if (poc2 == 0)
		{
			UtilityFunctions.Functions.OZT("Kontrola", "Bez závad");
			return __Usual._NIL;
		}
		else
		{
			if (!(!RT.IsNil(BezDialogu) && (bool)BezDialogu))
			{
				UtilityFunctions.Functions.ZobrazCezWrite(cmsg);
			}
			return __Usual._NIL;
		}
	}
}
