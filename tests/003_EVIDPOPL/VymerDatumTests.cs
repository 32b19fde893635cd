// Test of the totals window WinVymer (issue 9, job 6) recomputed "as of a date": its button "Aktualizuj" (btnAktual)
// asks DialogOdDo for the period; with the "do" date filled it makes the total assessment C_VYMER (G_VYMERC) empty
// (CreateVymer(true)) and TALMELOR.StavovaZostava(…"celkový výmer"…) fills it with the sums as of that date; on an
// own demo taxpayer the test creates and deletes.
using System;
using Xunit;
using XSharp;
using Tests.Common;
using G = Global.Functions;
using RT = XSharp.RT.Functions;

namespace Tests.EVIDPOPL003
{
	[Collection("DaP")]
	public class VymerDatumTests
	{
		const int Vs = 9141;
		const string Tmst = "01.01.2026  00:00:09:14";

		static object Hodnota(string sql)
		{
			var s = new VO.SQLSelect(sql, G.oSpojenie1);
			s.Execute();
			object v = s.EoF ? null : __Usual.ToObject(s.FIELDGET(1));
			s.Close();
			return v is __Float f ? (double)f : v;
		}

		static double Cislo(object o) => o == null ? 0 : Convert.ToDouble(o);

		static bool Prikaz(string sql)
		{
			bool ok = (bool)RT.Send(G.oShellOkno, "StmtExec", sql);
			RT.Send(G.oShellOkno, ok ? "Commit" : "Rollback");
			return ok;
		}

		static void Zmaz()
		{
			Prikaz("delete from evidpopl where rodcis=" + Vs);
			Prikaz("delete from e_skratka" + G.G_ROK + " where rodcis=" + Vs);
			Prikaz("delete from splatky where rodcis=" + Vs);
			Prikaz("delete from doklady where rodcis=" + Vs);
			Prikaz("delete from " + G.G_DBUHRADY + " where rodcis=" + Vs);
		}

		// "Aktualizuj" with the "do" date 30.04.: the instalment (120.50, assessed in January, due 31.03.) and the payment
		// of 01.03. count, the payment of 01.06. (after the date) does not; saldo = instalment - payments up to the date
		[Fact]
		public void Recompute_as_of_a_date_counts_only_what_was_there_by_the_date()
		{
			string rok = G.G_ROK;
			Zmaz();
			Assert.True(Prikaz("insert into evidpopl (tmst,rodcis,priezvisko,priezv,a_rok) values ('" + Tmst + "1'," + Vs + ",'Dátumová','DATUMOVA','" + rok + "')"));
			Assert.True(Prikaz("insert into e_skratka" + rok + " (rodcis,ks) values (" + Vs + ",'02')"));
			Assert.True(Prikaz("insert into splatky (tmst,rodcis,ks,suma,splzvysok,pocet,spl1,datspl1,pov_rodcis,a_rok) values ('" + Tmst + "2'," + Vs
				+ ",'02',120.5,120.5,'1',120.5,'31.03." + rok + "',0,'" + rok + "')"));
			Assert.True(Prikaz("insert into doklady (tmst,rodcis,rodcis2,a_rok,ks,druhdokl,druhpredpisu,sumadokl,datum,datprav1) values ('" + Tmst + "3'," + Vs
				+ ",0,'" + rok + "','02','6','6',120.5,'15.01." + rok + "','15.02." + rok + "')"));
			Assert.True(Prikaz("insert into " + G.G_DBUHRADY + " (tmst,rodcis,kspopl,druh,suma,datuhr,datprev,a_rok) values ('" + Tmst + "4'," + Vs
				+ ",'02',' ',100,'01.03." + rok + "','01.03." + rok + "','" + rok + "')"));
			Assert.True(Prikaz("insert into " + G.G_DBUHRADY + " (tmst,rodcis,kspopl,druh,suma,datuhr,datprev,a_rok) values ('" + Tmst + "5'," + Vs
				+ ",'02',' ',20,'01.06." + rok + "','01.06." + rok + "','" + rok + "')"));
			bool dialog = false;
			var before = VO.Window.OnShowModal;
			VO.Window.OnShowModal = w =>
			{
				if (w is DialogOdDo)
				{
					dialog = true;
					w.GetControl("datumdo").TextValue = "30.04." + rok;
					w.PressButton("btnOK");
				}
				else
				{
					before?.Invoke(w);
				}
			};
			int boxy = DapSession.Boxes.Count;
			try
			{
				DapSession.Run(() =>
				{
					G.EvidFilter = "";
					G.VymercFilter = "";
					G.SQL_EVIDORDER = "";
					G.SQL_VYMERORDER = "";
					G.G_IbaJeden = false;
					EVIDPOPL.Functions.OpenEvidOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, false);
					RT.IVarPut(G.oEvidOkno, "CheckBox2", true);
					G.oEvidOkno.PressButton("btnVymer");
					var stare = (WinVymer)G.oVymerOkno;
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
					}

					// C_VYMER as of 30.04.: the own taxpayer's row with its name and the register's tmst
					Assert.Equal(1.0, Cislo(Hodnota("select count(*) from " + G.G_VYMERC + " where rodcis=" + Vs)));
					Assert.Equal("Dátumová", Hodnota("select rtrim(priezvisko) from " + G.G_VYMERC + " where rodcis=" + Vs));
					Assert.Equal(Tmst + "1", Hodnota("select tmst from " + G.G_VYMERC + " where rodcis=" + Vs));
					Assert.Equal(120.5, Cislo(Hodnota("select dan from " + G.G_VYMERC + " where rodcis=" + Vs)), 2);
					Assert.Equal(100.0, Cislo(Hodnota("select uhradene from " + G.G_VYMERC + " where rodcis=" + Vs)), 2);
					Assert.Equal(20.5, Cislo(Hodnota("select saldo from " + G.G_VYMERC + " where rodcis=" + Vs)), 2);
					Assert.Equal(__Date.NullDate(), G.G_DATUMDO);
					Assert.Equal(Cislo(Hodnota("select sum(uhradene) from " + G.G_VYMERC)), Cislo(__Usual.ToObject(RT.IVarGet(vymer, "uhradene"))), 2);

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
					Zmaz();
					Utilities.Functions.AktualizujVymer(false);   // C_VYMER of the whole register again, as the other tests find it
				});
			}
		}
	}
}
