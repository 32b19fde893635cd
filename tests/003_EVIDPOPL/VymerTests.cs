// Tests of the totals window WinVymer: its button "Aktualizuj" (btnAktual) asks DialogOdDo for the
// period, recomputes the total assessment C_VYMER (G_VYMERC) through AktualizujVymer, opens the window anew on it and
// sets the shell caption (NastavShellCaption); with the "do" date filled it makes C_VYMER empty (CreateVymer(true)) and
// TALMELOR.StavovaZostava(…"celkový výmer"…) fills it as of that date; on the demo's taxpayer Nováková (VS 1: the tax
// 109.00 of KS 02 in one instalment row and its assessment of 20.02., the payment of 50.00 on 12.03.).
using System;
using System.Linq;
using Xunit;
using XSharp;
using Tests.Common;
using G = Global.Functions;
using RT = XSharp.RT.Functions;

namespace Tests.EVIDPOPL003
{
	/// <summary>
	/// Tests of this collection run one after another, not in parallel, because they share the
	/// program's globals (G.*) and one database.
	/// </summary>
	[Collection("DaP")]
	public class VymerTests
	{
		const int Vs = 1;

		/// <summary>
		/// Returns the first column of the first row, or null when the select returns no rows.
		/// </summary>
		static object Hodnota(string sql)
		{
			var s = new VO.SQLSelect(sql, G.oSpojenie1);
			s.Execute();
			object v = s.EoF ? null : __Usual.ToObject(s.FIELDGET(1));
			s.Close();
			// A __Float is turned into a double so that Assert.Equal compares it with plain
			// numbers.
			return v is __Float f ? (double)f : v;
		}

		/// <summary>
		/// A missing row or an SQL NULL counts as 0.
		/// </summary>
		static double Cislo(object o) => o == null ? 0 : Convert.ToDouble(o);

		static bool Prikaz(string sql)
		{
			bool ok = (bool)RT.Send(G.oShellOkno, "StmtExec", sql);
			// Commits on success and rolls back on failure, so a failed statement leaves no open
			// transaction behind for the next statement.
			RT.Send(G.oShellOkno, ok ? "Commit" : "Rollback");
			return ok;
		}

		// the totals window as the register opens it: check box "Celkový pohľad", button "Výmer"
		static WinVymer Otvor()
		{
			// Empty filters and orders, so the window shows the whole register in its default
			// order whatever an earlier test left set.
			G.EvidFilter = "";
			G.VymercFilter = "";
			G.SQL_EVIDORDER = "";
			G.SQL_VYMERORDER = "";
			G.G_IbaJeden = false;
			EVIDPOPL.Functions.OpenEvidOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, false);
			RT.IVarPut(G.oEvidOkno, "CheckBox2", true);
			G.oEvidOkno.PressButton("btnVymer");
			return (WinVymer)G.oVymerOkno;
		}

		// the menu's Index with OK (IndexOkno "Index") on the sub-window's column SALDO: the window opens anew in that order
		// (its select and caption read SQL_VYMERORDER)
		[Fact]
		public void Index_opens_the_totals_sorted()
		{
			var before = VO.Window.OnShowModal;
			// Only the Index dialog is answered here; every other modal window goes to the handler
			// that was installed before, which is restored in finally.
			VO.Window.OnShowModal = w => { if (w is IndexOkno) w.PressButton("btnIndex"); else before?.Invoke(w); };
			try
			{
				DapSession.Run(() =>
				{
					var stare = Otvor();
					object oBrowser = __Usual.ToObject(RT.IVarGet(RT.IVarGet(stare, "oSFVymerSubOkno"), "Browser"));
					var g = (System.Windows.Forms.DataGridView)((VO.Control)oBrowser).Native;
					// The lambda moves the current cell across row 0 until the browser's current
					// column is SALDO, so Index offers that column.
					g.CurrentCell = g.Rows[0].Cells.Cast<System.Windows.Forms.DataGridViewCell>().First(c =>
						{ g.CurrentCell = c; return RT.AsString(RT.IVarGet(RT.IVarGet(oBrowser, "CurrentColumn"), "Name")).Trim().ToUpper() == "SALDO"; });
					stare.ChooseMenuItem("_Index");
					var vymer = (WinVymer)G.oVymerOkno;
					Assert.True(stare.IsDestroyed);
					Assert.Contains("INDEX:SALDO", vymer.Caption.ToUpper());
					object oSub = __Usual.ToObject(RT.IVarGet(RT.IVarGet(vymer, "oSFVymerSubOkno"), "Server"));
					RT.Send(oSub, "GoTop");
					// After GoTop the first row must hold the smallest saldo, which shows the
					// order is ascending on SALDO (compared to 2 decimals).
					Assert.Equal(Cislo(Hodnota("select min(saldo) from " + G.G_VYMERC)), Cislo(__Usual.ToObject(RT.IVarGet(oSub, "saldo"))), 2);
					vymer.ChooseMenuItem("_Návrat");
				});
			}
			finally
			{
				VO.Window.OnShowModal = before;
				// Closes a totals window that a failed assertion left open, so the next test of
				// the collection starts without one.
				DapSession.Run(() =>
				{
					(G.oVymerOkno as VO.Window)?.EndWindow();
					G.oVymerOkno = null;
				});
			}
		}

		// "Aktualizuj" with the period's end left empty: the total assessment of the whole register anew; plain: the tax
		// from the instalment rows of KS 02 and the payments of KS 02, saldo = tax - payments; "Aktualizovaný" ticked:
		// what is left to pay (the instalments' remainder), no payments
		[Theory]
		[InlineData(false, 109.0, 50.0)]
		[InlineData(true, 59.0, 0.0)]
		public void Recompute_of_the_totals_builds_the_assessment_anew(bool aktualizovany, double dan, double uhradene)
		{
			string rok = G.G_ROK;
			bool dialog = false;
			var before = VO.Window.OnShowModal;
			VO.Window.OnShowModal = w =>
			{
				if (w is DialogOdDo)
				{
					dialog = true;
					// The dialog's "od" date comes preset to 1 January of G_ROK.
					Assert.Equal("01.01." + rok, w.GetControl("datumod").TextValue.Trim());
					w.GetControl("datumdo").TextValue = "";            // no "as of" date: the plain recompute
					if (aktualizovany)
					{
						w.PressButton("Aktualizovany");
					}
					w.PressButton("btnOK");
				}
				else
				{
					before?.Invoke(w);
				}
			};
			try
			{
				DapSession.Run(() =>
				{
					var stare = Otvor();
					// Zeroing VS 1 first means the values checked below can only come from the
					// recompute.
					Assert.True(Prikaz("update " + G.G_VYMERC + " set dan=0,saldo=0 where rodcis=" + Vs));
					stare.PressButton("btnAktual");
					Assert.True(dialog);
					var vymer = G.oVymerOkno as WinVymer;
					Assert.NotNull(vymer);
					Assert.NotSame(stare, vymer);
					Assert.True(stare.IsDestroyed);

					// C_VYMER: one row per taxpayer of the register, the taxpayer's sums
					Assert.Equal(Cislo(Hodnota("select count(*) from evidpopl")), Cislo(Hodnota("select count(*) from " + G.G_VYMERC)));
					Assert.Equal(dan, Cislo(Hodnota("select dan from " + G.G_VYMERC + " where rodcis=" + Vs)), 2);
					Assert.Equal(uhradene, Cislo(Hodnota("select uhradene from " + G.G_VYMERC + " where rodcis=" + Vs)), 2);
					// Saldo is 59.00 in both cases: 109.00 - 50.00 plain, or 59.00 - 0.00 with
					// "Aktualizovaný".
					Assert.Equal(59.0, Cislo(Hodnota("select saldo from " + G.G_VYMERC + " where rodcis=" + Vs)), 2);

					// the window: its totals are the sums of C_VYMER, its caption the row counter; the shell caption
					Assert.Equal(Cislo(Hodnota("select sum(dan) from " + G.G_VYMERC)), Cislo(__Usual.ToObject(RT.IVarGet(vymer, "dan"))), 2);
					int n = Convert.ToInt32(Hodnota("select count(*) from " + G.G_VYMERC));
					// Caption format: the current row over the row count, e.g. "Veta:1/3" for
					// three taxpayers.
					Assert.StartsWith("[Celkový výmer]  Veta:1/" + n, vymer.Caption);
					Assert.StartsWith("[ " + rok + "]", G.oShellOkno.Caption);
					Assert.DoesNotContain("Výmer k dátumu", G.oShellOkno.Caption);
					Assert.Equal(aktualizovany, G.oShellOkno.Caption.Contains("Aktualizovaný výmer"));
					Assert.Equal(aktualizovany, (bool)RT.IVarGet(vymer, "chkAktualizovanyVymer"));

					vymer.ChooseMenuItem("_Návrat");
					Assert.Null(G.oVymerOkno);
					// Unticks the check box that Otvor ticked.
					RT.IVarPut(G.oEvidOkno, "CheckBox2", false);
				});
			}
			finally
			{
				VO.Window.OnShowModal = before;
				DapSession.Run(() =>
				{
					(G.oVymerOkno as VO.Window)?.EndWindow();
					G.oVymerOkno = null;
				});
			}
		}

		// "Návrat" in the period dialog: nothing is recomputed, the totals window stays as it was
		[Fact]
		public void Recompute_cancelled_in_the_dialog_leaves_the_totals()
		{
			var before = VO.Window.OnShowModal;
			VO.Window.OnShowModal = w =>
			{
				if (w is DialogOdDo)
				{
					w.PressButton("btnNavrat");
				}
				else
				{
					before?.Invoke(w);
				}
			};
			try
			{
				DapSession.Run(() =>
				{
					var vymer = Otvor();
					// min(rodcis) picks a row that exists, whatever the demo data holds.
					int vs = Convert.ToInt32(Hodnota("select min(rodcis) from " + G.G_VYMERC));
					double dan = Cislo(Hodnota("select dan from " + G.G_VYMERC + " where rodcis=" + vs));
					// The marker 777 must survive, which proves the cancelled dialog recomputed
					// nothing.
					Assert.True(Prikaz("update " + G.G_VYMERC + " set dan=777 where rodcis=" + vs));
					vymer.PressButton("btnAktual");
					Assert.Same(vymer, G.oVymerOkno);
					Assert.False(vymer.IsDestroyed);
					Assert.Equal(777.0, Cislo(Hodnota("select dan from " + G.G_VYMERC + " where rodcis=" + vs)), 2);
					// Puts the original tax back, written with a dot as decimal separator
					// (invariant culture) so the SQL parses it.
					Prikaz("update " + G.G_VYMERC + " set dan=" + dan.ToString(System.Globalization.CultureInfo.InvariantCulture) + " where rodcis=" + vs);
					// Cancelling leaves the "do" date as the null date.
					Assert.Equal(__Date.NullDate(), G.G_DATUMDO);
					vymer.ChooseMenuItem("_Návrat");
					RT.IVarPut(G.oEvidOkno, "CheckBox2", false);
				});
			}
			finally
			{
				VO.Window.OnShowModal = before;
				DapSession.Run(() =>
				{
					(G.oVymerOkno as VO.Window)?.EndWindow();
					G.oVymerOkno = null;
				});
			}
		}

		// "Aktualizuj" with the "do" date 11.03.: the tax (assessed 20.02.) counts, the payment of 12.03. (after the date)
		// does not; saldo = tax - payments up to the date. Horváth (VS 2: tax 41.25, arrear 12.00) pays 20.00 on his
		// instalment and 7.00 on a VS suffix without one: as of 30.04. both count, 27.00 as in the plain recompute. The
		// check of these totals against those the register opened with (KontrolaStavovejZostavy) gives no SQL error box
		[Theory]
		[InlineData("11.03.", 1, 109.0, 0.0, 109.0)]
		[InlineData("30.04.", 2, 41.25, 27.0, 26.25)]
		public void Recompute_as_of_a_date_counts_only_what_was_there_by_the_date(string datum, int vs, double dan, double uhradene, double saldo)
		{
			string rok = G.G_ROK;
			bool dialog = false;
			var before = VO.Window.OnShowModal;
			VO.Window.OnShowModal = w =>
			{
				if (w is DialogOdDo)
				{
					dialog = true;
					// For example "11.03." followed by the year.
					w.GetControl("datumdo").TextValue = datum + rok;
					w.PressButton("btnOK");
				}
				else
				{
					before?.Invoke(w);
				}
			};
			// Only boxes shown after this point are checked further down.
			int boxy = DapSession.Boxes.Count;
			// VS 2 pays 20.00 on instalment 1 and 7.00 on suffix 3, on 15.03. and 16.03. The tmst
			// prefix 'p003 vym' marks the rows for deletion in finally. As of 30.04.: 41.25 +
			// 12.00 - 27.00 = 26.25.
			Assert.True(Prikaz("insert into " + G.G_DBUHRADY + " (tmst,rodcis,rodcis1,kspopl,druh,suma,datuhr,datprev,a_rok) values ('p003 vym1',2,1,'02','',20,'15.03.2026','15.03.2026','2026'),"
				+ " ('p003 vym2',2,3,'02','',7,'16.03.2026','16.03.2026','2026')"));
			try
			{
				DapSession.Run(() =>
				{
					var stare = Otvor();
					stare.PressButton("btnAktual");
					Assert.True(dialog);
					var vymer = G.oVymerOkno as WinVymer;
					Assert.NotNull(vymer);
					Assert.NotSame(stare, vymer);
					// every row inserted (no SQL error box, no saldo warning of StavovaZostavaInsert)
					foreach (string box in DapSession.Boxes.GetRange(boxy, DapSession.Boxes.Count - boxy))
					{
						Assert.DoesNotContain("StmtExec", box);
						Assert.DoesNotContain("StavovaZostava", box);
						Assert.DoesNotContain("does not exist", box);
					}

					// C_VYMER as of the date: the taxpayer's row with his name and the register's tmst
					Assert.Equal(1.0, Cislo(Hodnota("select count(*) from " + G.G_VYMERC + " where rodcis=" + vs)));
					// StartsWith allows for trailing padding of the name in C_VYMER.
					Assert.StartsWith((string)Hodnota("select rtrim(priezvisko) from evidpopl where rodcis=" + vs), (string)Hodnota("select priezvisko from " + G.G_VYMERC + " where rodcis=" + vs));
					Assert.Equal(Hodnota("select tmst from evidpopl where rodcis=" + vs), Hodnota("select tmst from " + G.G_VYMERC + " where rodcis=" + vs));
					Assert.Equal(dan, Cislo(Hodnota("select dan from " + G.G_VYMERC + " where rodcis=" + vs)), 2);
					Assert.Equal(uhradene, Cislo(Hodnota("select uhradene from " + G.G_VYMERC + " where rodcis=" + vs)), 2);
					Assert.Equal(saldo, Cislo(Hodnota("select saldo from " + G.G_VYMERC + " where rodcis=" + vs)), 2);
					// The dated recompute resets the "do" date to the null date afterwards.
					Assert.Equal(__Date.NullDate(), G.G_DATUMDO);
					Assert.Equal(Cislo(Hodnota("select sum(uhradene) from " + G.G_VYMERC)), Cislo(__Usual.ToObject(RT.IVarGet(vymer, "uhradene"))), 2);

					vymer.ChooseMenuItem("_Návrat");
					RT.IVarPut(G.oEvidOkno, "CheckBox2", false);
				});
			}
			finally
			{
				VO.Window.OnShowModal = before;
				Prikaz("delete from " + G.G_DBUHRADY + " where tmst like 'p003 vym%'");
				DapSession.NaPoplatnika(2);                       // the register puts Horváth's instalment back
				DapSession.Run(() =>
				{
					(G.oVymerOkno as VO.Window)?.EndWindow();
					G.oVymerOkno = null;
					Utilities.Functions.AktualizujVymer(false);   // C_VYMER of the whole register again, as the other tests find it
				});
			}
		}
	}
}
