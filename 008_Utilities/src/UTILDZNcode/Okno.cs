/*
 * Helpers for the shell window. NaplnKoef reads the koef rows for one code through oSpojenie1 into
 * the parallel global arrays G_A_POPIS to G_A_KATASTER. Commit, Rollback and StmtExec act on
 * oSpojenie and report errors by dialogs. When G_MONITOR or G_MONITOR1 is set, they also trace
 * each action, and the user can switch both flags off during tracing.
 */
using System;
using System.Linq;

using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;
using static Utilities.Functions;


partial class ShellOkno : ShellWindow
{
	[ClipperCallingConvention(new string[] { "pSkratka", "pPodm", "pDruhPopis", "pdruh" })]
	public virtual __Usual NaplnKoef(params __Usual[] args)
	{
		// Arguments are positional, and any argument not passed is treated as NIL.
		__Usual pSkratka = args != null && args.Length > 0 ? args[0] : __Usual._NIL;
		__Usual pPodm = args != null && args.Length > 1 ? args[1] : __Usual._NIL;
		__Usual pDruhPopis = args != null && args.Length > 2 ? args[2] : __Usual._NIL;
		__Usual pdruh = args != null && args.Length > 3 ? args[3] : __Usual._NIL;
		SQLSelect oKoef;
		string cSelect = "";

		if (IsNil(pSkratka))
		{
			OZT("Chyba oShellOkno:NaplnKoef", "Nezadaná skratka");
			return __Usual._NIL;
		}

		// All eight arrays are emptied before the query, so a failed or empty load leaves no stale
		// data. Each row appends exactly one element to every array, which keeps them
		// index-aligned.
		G_A_POPIS = new __Array();
		G_A_DRUH = new __Array();
		G_A_PARAM1 = new __Array();
		G_A_PARAM2 = new __Array();
		G_A_ZAKL = new __Array();
		G_A_PODN = new __Array();
		G_A_OBYV = new __Array();
		G_A_KATASTER = new __Array();

		// Single quotes in the code are doubled. pPodm is appended as a raw condition and pdruh as
		// the ORDER BY text.
		cSelect = "select * from koef where " + G_RokPodmienka + " and skratka='" + StrTran(pSkratka, "'", "''") + "'";

		if (!IsNil(pPodm))
		{
			cSelect += " and " + (string)pPodm;
		}

		if (!IsNil(pdruh))
		{
			cSelect += " order by " + (string)pdruh;
		}

		oKoef = new SQLSelect(cSelect, oSpojenie1);
		oKoef.Execute();

		if (!(bool)ShowSelError_xide(false, false, oKoef))
		{
			return __Usual._NIL;
		}

		// EoF and BoF both true means the query returned no rows.
		if ((bool)oKoef.EoF && (bool)oKoef.BoF)
		{
			oKoef.Close();
			OZT(pSkratka, "Nenaplnený číselník KOEF");
			return __Usual._NIL;
		}
		else
		{
			while (!(bool)oKoef.EoF)
			{
				// Returning here leaves the arrays holding only the rows read so far, and oKoef is
				// not closed.
				if (Empty(oKoef.FIELDGET(ControlSymbols._popis)))
				{
					OZT("Chyba", "Prázdny popis v KOEF");
					return __Usual._NIL;
				}

				if (!IsNil(pDruhPopis) && (bool)pDruhPopis)
				{
					// With pDruhPopis true, the kind is prefixed to the description. For one
					// specific G_VERSION with the ODPADY format, both parts are trimmed and joined
					// with a hyphen, for example 5-Sklo. Otherwise rightJustify pads the kind to
					// width 2.
					if (G_VERSION == "Prinomex" && G_FORMAT_BEZ_ROK[0] == "ODPADY")
					{
						AAdd(G_A_POPIS, AllTrim((string)oKoef.FIELDGET(ControlSymbols.Kind)) + "-" + AllTrim((string)oKoef.FIELDGET(ControlSymbols._popis)));
					}
					else
					{
						AAdd(G_A_POPIS, rightJustify(oKoef.FIELDGET(ControlSymbols.Kind), 2) + " " + oKoef.FIELDGET(ControlSymbols._popis));
					}
				}
				else
				{
					AAdd(G_A_POPIS, oKoef.FIELDGET(ControlSymbols._popis));
				}

				AAdd(G_A_DRUH, oKoef.FIELDGET(ControlSymbols.Kind));
				AAdd(G_A_PARAM1, oKoef.FIELDGET(ControlSymbols._param1));
				AAdd(G_A_PARAM2, oKoef.FIELDGET(ControlSymbols._param2));
				AAdd(G_A_ZAKL, oKoef.FIELDGET(ControlSymbols.BasePayment));
				AAdd(G_A_PODN, oKoef.FIELDGET(ControlSymbols._ppodn));
				AAdd(G_A_OBYV, oKoef.FIELDGET(ControlSymbols.ResidentPercent));
				AAdd(G_A_KATASTER, oKoef.FIELDGET(ControlSymbols._kataster));

				oKoef.Skip();
			}
			oKoef.Close();
		}
		// Returns this on success and NIL on every failure path, so callers can tell the two
		// outcomes apart.
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Commit(params __Usual[] xx)
	{
		SQLStatement oCmd;

		// The statement has no SQL text; it only provides access to the connection, and Commit is
		// invoked through Send.
		oCmd = new SQLStatement(__Usual._NIL, oSpojenie);
		if (!(bool)Send(oCmd.Connection, "Commit"))
		{
			OZT("SQLStatement", "Chyba pri Commit");
		}

		// A non-NIL Status is reported even when Commit itself returned true. Commit returns NIL
		// in all cases.
		if (!IsNil(oCmd.Status))
		{
			ShowError(oCmd.ErrInfo);
		}
		oCmd.FreeStmt(1);
		if (G_MONITOR1)
		{
			ozttwrite("====== Commit", 20);
		}
		// In monitor mode a negative answer switches off both G_MONITOR and G_MONITOR1.
		if (G_MONITOR)
		{
			if (!(bool)OznamOtazka("COMMIT", "COMMIT"))
			{
				G_MONITOR = false;
				G_MONITOR1 = false;
			}
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Rollback(params __Usual[] xx)
	{
		SQLStatement oCmd;

		oCmd = new SQLStatement(__Usual._NIL, oSpojenie);
		// Unlike Commit, the result of Rollback is not checked; only Status is inspected. This
		// method returns this.
		Send(oCmd.Connection, "Rollback");

		if (!IsNil(oCmd.Status))
		{
			ShowError(oCmd.ErrInfo);
		}
		oCmd.FreeStmt(1);
		if (G_MONITOR1)
		{
			ozttwrite("===== Rollback", 20);
		}
		if (G_MONITOR)
		{
			if (!(bool)OznamOtazka("ROLLBACK", "ROLLBACK"))
			{
				G_MONITOR = false;
				G_MONITOR1 = false;
			}
		}
		return this;
	}

	[ClipperCallingConvention(new string[] { "stmt", "pErrOznam" })]
	public virtual __Usual StmtExec(params __Usual[] stmt)
	{
		__Usual cStmt = stmt != null && stmt.Length > 0 ? stmt[0] : __Usual._NIL;
		__Usual cpErrOznam = stmt != null && stmt.Length > 1 ? stmt[1] : __Usual._NIL;
		SQLStatement oStmt;
		bool lShowErr;
		TextBox ct;
		Clipboard oClipboard = new Clipboard();

		// Error dialogs are shown unless pErrOznam is passed as false.
		lShowErr = IsNil(cpErrOznam) ? true : (bool)cpErrOznam;

		// A blank statement is rejected with false before anything is executed.
		if (Len(AllTrim((string)cStmt)) == 0)
		{
			OZT("StmtExec", "Nulové stmt");
			return false;
		}

		if (G_MONITOR)
		{
			ct = new TextBox(__Usual._NIL, "Monitor", cStmt);
			ct.Type = 36;
			// When Show returns 3, both monitor flags are switched off. The statement is copied to
			// the clipboard either way.
			if (ct.Show() == 3)
			{
				G_MONITOR = false;
				G_MONITOR1 = false;
			}
			oClipboard.Clear();
			oClipboard.Insert(cStmt);
		}

		if (G_MONITOR1)
		{
			// G_TEST_BUF collects every traced statement, each followed by CRLF.
			G_TEST_BUF += (string)cStmt + "\r\n";
			ozttwrite("======" + cStmt);
		}

		oStmt = new SQLStatement(cStmt, oSpojenie);

		oStmt.Execute();

		// A non-NIL Status means execution failed. The statement is freed on both paths, and the
		// method returns false on failure and true on success.
		if (!IsNil(oStmt.Status))
		{
			if (lShowErr)
			{
				ShowError(oStmt.ErrInfo);
				OZT("StmtExec - Chyba spojenia SQLStatement", cStmt);
			}
			oStmt.FreeStmt(1);
			return false;
		}

		oStmt.FreeStmt(1);

		return true;
	}
}
