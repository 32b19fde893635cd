// Tests of part 003's jobs that RegisterTests leaves open: the row info (Rôzne_Info), the instalment check (Rôzne_Kontrola_splátok), the
// print-library check (Evidencia_poplatníkov_Kontrola_TLACLIB) and the batch recalculations of the penalties and the
// instalments, each from the register's menu MENUEVID, on own rows the tests create and delete.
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
	/// Every test class in the "DaP" collection shares the one program session, so these tests run
	/// one after another and never side by side.
	/// </summary>
	[Collection("DaP")]
	public class JobsTests
	{
		/// <summary>
		/// Reads the first column of the first row, or null when the query returns no row. A
		/// __Float is turned into a double so that Convert and Assert.Equal can take it.
		/// </summary>
		static object Hodnota(string sql)
		{
			var s = new VO.SQLSelect(sql, G.oSpojenie1);
			s.Execute();
			object v = s.EoF ? null : __Usual.ToObject(s.FIELDGET(1));
			s.Close();
			return v is __Float f ? (double)f : v;
		}

		static bool Prikaz(string sql)
		{
			// Commits when the statement succeeds and rolls back when it fails, so a failed
			// statement leaves no transaction open for the next one. The result is returned for
			// Assert.True.
			bool ok = (bool)RT.Send(G.oShellOkno, "StmtExec", sql);
			RT.Send(G.oShellOkno, ok ? "Commit" : "Rollback");
			return ok;
		}

		/// <summary>
		/// The lowest constant symbol the access's condition lets through. Trim drops the padding
		/// of the fixed-width column.
		/// </summary>
		static string Ks => ((string)Hodnota("select min(ks) from e_skratka" + G.G_ROK + " where " + G.G_KSPodmienka)).Trim();

		static string Obsah(string txtName) => XSharp.Core.Functions.MemoRead(G.G_TEMP_TXT + "\\" + txtName);

		// an own taxpayer of the register (evidpopl + his fee KS) and the register opened as the start opens it
		static void Poplatnik(int vs, string tmst, string ks)
		{
			// Clears what an interrupted earlier run may have left under this VS, so the inserts
			// below do not meet old rows.
			Zmaz(vs);
			Assert.True(Prikaz("insert into evidpopl (tmst,rodcis,priezvisko,priezv,a_rok) values ('" + tmst + "'," + vs + ",'Skúšobný','SKUSOBNY','" + G.G_ROK + "')"));
			Assert.True(Prikaz("insert into e_skratka" + G.G_ROK + " (rodcis,ks,rozdel) values (" + vs + ",'" + ks + "'," + G.G_ROZDEL + ")"));
			// Reopening with the filters and "only one" cleared makes the register's server hold
			// the new taxpayer.
			DapSession.Run(() =>
			{
				G.EvidFilter = "";
				G.VymercFilter = "";
				G.G_IbaJeden = false;
				EVIDPOPL.Functions.OpenEvidOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, false);
			});
		}

		/// <summary>
		/// The results are ignored: any of these tables may have no row for the VS.
		/// </summary>
		static void Zmaz(int vs)
		{
			Prikaz("delete from evidpopl where rodcis=" + vs);
			Prikaz("delete from e_skratka" + G.G_ROK + " where rodcis=" + vs);
			Prikaz("delete from splatky where rodcis=" + vs);
			Prikaz("delete from " + G.G_DBUHRADY + " where rodcis=" + vs);
		}

		// ---- the check of the status report (context menu "Test stavovej zostavy", its dialog confirmed): the claims
		// report's sums read from the claims table PohladavkyQualario that 007's claims report fills ----
		[Fact]
		public void Status_report_check_reads_the_claims_table()
		{
			// Confirms only the report's dialog and passes every other modal window to the handler
			// that was there before. That handler is put back in finally, so other tests keep
			// their own handling.
			var pred = VO.Window.OnShowModal;
			VO.Window.OnShowModal = d => { if (d is DialogPredmet) d.PressButton("btnOK"); else pred?.Invoke(d); };
			try
			{
				var boxes = DapSession.BoxesOf(() => G.oEvidOkno.ChooseMenuItem("TestStavovejZostavy"));
				Assert.DoesNotContain(boxes, b => b.Contains("does not exist"));
				var riadky = Obsah("teststavovejzostavy.txt").Split('\n');
				// saldo, the tax's rest, the arrear: as the status report's non-zero rows
				Assert.StartsWith("      214,25       202,25        12,00", riadky[Array.FindIndex(riadky, r => r.StartsWith("Zostava pohľadávok")) + 1]);
			}
			finally { VO.Window.OnShowModal = pred; }
		}

		// ---- row info (menu Rôzne_Info): the info panel tells the year, the row's VS and the field that has the focus ----
		[Fact]
		public void Row_info_tells_the_taxpayer_and_the_focused_field()
		{
			DapSession.Run(() =>
			{
				G.EvidFilter = "";
				EVIDPOPL.Functions.OpenEvidOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, false);
				G.oEvidOkno.ChooseMenuItem("GoTop");
				// The form view and the focused field name must both be set before the info is
				// asked for, or the panel has no field to name.
				G.oEvidOknoBr.ViewAs(new __Symbol("FORMVIEW"));
				G.pFokusMenoDBFPrem = "PRIEZVISKO";
				G.oEvidOkno.ChooseMenuItem("Rôzne_Info");
				var panel = (VO.Window)G.oInfoPanel;
				try
				{
					string txt = panel.GetControl("MultiLineEdit1").TextValue;
					Assert.Contains("Aktuálny rok=" + G.G_ROK, txt);
					Assert.Contains("VS:" + G.G_RODCIS, txt);
					Assert.Contains("tabuľka=", txt);
					Assert.Contains("Meno poľa=PRIEZVISKO", txt);
				}
				finally
				{
					// Closing the panel in finally keeps it out of the open windows that later
					// tests look through.
					panel.EndWindow();
				}
			});
		}

		// ---- Kontrola splátok: an instalment row whose remainder is not assessment - payments is reported ----
		[Fact]
		public void Instalment_check_reports_a_wrong_remainder()
		{
			const int vs = 9133;
			string ks = Ks;
			Poplatnik(vs, "01.01.2026  00:00:09:133", ks);
			try
			{
				// Assessment 50 with no payments should leave a remainder of 50 - 0 = 50. The
				// stored remainder of 10 is the wrong one the check must report.
				Assert.True(Prikaz("insert into splatky (tmst,rodcis,ks,suma,uhrady,preplatok,splzvysok,pocet,spl1,a_rok) values ('01.01.2026  00:00:09:134'," + vs + ",'" + ks + "',50,0,0,10,'1',50,'" + G.G_ROK + "')"));
				// An empty report first, so a line left by an earlier run cannot pass the assert.
				XSharp.Core.Functions.MemoWrit(G.G_TEMP_TXT + "\\kontrola.txt", "");
				DapSession.Run(() => G.oEvidOkno.ChooseMenuItem("Rôzne_Kontrola_splátok"));
				Assert.Contains("Nesprávny zvyšok splátok pre VS:  " + vs, Obsah("kontrola.txt"));
			}
			finally
			{
				Zmaz(vs);
				// The register is reopened so its server no longer holds the deleted taxpayer.
				DapSession.Run(() => EVIDPOPL.Functions.OpenEvidOkno());
			}
		}

		// the check runs on the whole register only: with a filter on, it refuses
		[Fact]
		public void Instalment_check_is_refused_under_a_filter()
		{
			var boxes = DapSession.BoxesOf(() =>
			{
				G.EvidFilter = "rodcis>0";
				try
				{
					G.oEvidOkno.ChooseMenuItem("Rôzne_Kontrola_splátok");
				}
				finally
				{
					// The filter is cleared inside the session even if the check throws, so later
					// tests see the whole register.
					G.EvidFilter = "";
				}
			});
			Assert.Contains(boxes, b => b.Contains("Kontrola blokovaná - zruš filter"));
		}

		// ---- Kontrola TLACLIB: a template in the library without its file, and a file without its library row ----
		[Fact]
		public void Print_library_check_lists_missing_templates_both_ways()
		{
			string tmst = "01.01.2026  00:00:09:135";
			string subor = G.G_TalmelorVzor + "\\p003bezlib.txt";
			// Removes a row left by an interrupted run. The count of 1 checked below depends on
			// this.
			Prikaz("delete from tlaclib where tmst='" + tmst + "'");
			Assert.True(Prikaz("insert into tlaclib (tmst,t_format,t_popis,t_vzor) values ('" + tmst + "','Evid. poplatníkov','Skúška p003','c:\\vzory\\p003chyba.txt')"));
			XSharp.Core.Functions.MemoWrit(subor, "vzor");
			string before = Environment.GetEnvironmentVariable("DAP_AUTOREPLY");
			// Answering "no" keeps the library row, and the count of 1 below checks exactly that.
			// The variable is put back in finally.
			Environment.SetEnvironmentVariable("DAP_AUTOREPLY", "no");         // "Chceš aj vymazanie z TalmelorLib?" - no
			try
			{
				DapSession.Run(() => G.oEvidOkno.ChooseMenuItem("Evidencia_poplatníkov_Kontrola_TLACLIB"));
				string txt = Obsah("kontrtlaclib.txt");
				Assert.Contains("c:\\vzory\\p003chyba.txt", txt);
				Assert.Contains("p003bezlib.txt", txt);
				// the demo's own rows have their templates on disk (000_Global/drives, laid in by the setup)
				var demo = new VO.SQLSelect("select t_vzor from tlaclib where tmst<>'" + tmst + "'", G.oSpojenie1);
				demo.Execute();
				for (; !(bool)demo.EoF; demo.Skip())
					Assert.DoesNotContain(((string)demo.FIELDGET(1)).Trim() + "\n", txt);
				demo.Close();
				Assert.Equal(1, Convert.ToInt32(Hodnota("select count(*) from tlaclib where tmst='" + tmst + "'")));
			}
			finally
			{
				Environment.SetEnvironmentVariable("DAP_AUTOREPLY", before);
				XSharp.Core.Functions.FErase(subor);
				Prikaz("delete from tlaclib where tmst='" + tmst + "'");
			}
		}

		// ---- Hromadný prepočet sankčného úroku: what is left of a penalty after the payments of kind 7 ----
		[Fact]
		public void Batch_penalty_recalculation_takes_off_the_payments()
		{
			const int vs = 9134;
			string ks = Ks;
			// The penalty table depends on the setting GPenale1, so the insert, the check and the
			// cleanup all use the same one.
			string tab = G.GPenale1 ? "penale1" : "penale";
			Poplatnik(vs, "01.01.2026  00:00:09:138", ks);
			try
			{
				// Penalty 20, less the kind-7 payment of 5 inserted next, leaves 15.
				Assert.True(Prikaz("insert into " + tab + " (tmst,rodcis,rodcis1,ks,sumapen,zvysok,a_rok) values ('01.01.2026  00:00:09:139'," + vs + ",77,'" + ks + "',20,20,'" + G.G_ROK + "')"));
				Assert.True(Prikaz("insert into " + G.G_DBUHRADY + " (tmst,rodcis,rodcis1,kspopl,druh,suma,datuhr,a_rok) values ('01.01.2026  00:00:09:140'," + vs + ",77,'" + ks + "','7',5,'01.03." + G.G_ROK + "','" + G.G_ROK + "')"));
				// The item is chosen by its ID, as the menu gives it no name.
				DapSession.Run(() => G.oEvidOkno.ChooseMenuItem(EVIDPOPL.Functions.IDM_MENUEVID_Rôzne_Hromadný_prepočet__úroku_Hromadný_prepočet_sankčného_úroku_ID.ToString()));
				Assert.Equal(15.0, Convert.ToDouble(Hodnota("select zvysok from " + tab + " where tmst='01.01.2026  00:00:09:139'")), 2);
			}
			finally
			{
				Prikaz("delete from " + tab + " where tmst='01.01.2026  00:00:09:139'");
				Zmaz(vs);
				DapSession.Run(() => EVIDPOPL.Functions.OpenEvidOkno());
			}
		}

		// ---- Prepočet splátok: the instalment row's payments and remainder from the tax payments of its KS (no kind or 6;
		// an arrear payment, kind 9, and a penalty payment, kind 7, stay off the instalments): Nováková's shipped instalment
		// of 109.00 and her payment of 50.00 ----
		[Fact]
		public void Instalment_recalculation_takes_off_the_payments()
		{
			string kde = " where tmst='20.02.2026  11:00:00:101'";
			// The row is first set to "nothing paid", so the remainder of 59 can only come from
			// the recalculation. Without the kinds 9 and 7 being left out it would be 109 - 50 -
			// 15 - 5 = 39.
			Assert.True(Prikaz("update splatky set uhrady=0, splzvysok=109" + kde));
			try
			{
				foreach (var (druh, suma) in new[] { ("9", 15), ("7", 5) })
					Assert.True(Prikaz("insert into " + G.G_DBUHRADY + " (tmst,rodcis,rodcis1,kspopl,druh,suma,datuhr,a_rok) values ('01.01.2026  00:00:09:137',1,1,'02','" + druh + "'," + suma + ",'01.03." + G.G_ROK + "','" + G.G_ROK + "')"));
				DapSession.Run(() => G.oEvidOkno.ChooseMenuItem(EVIDPOPL.Functions.IDM_MENUEVID_Rôzne_Prepočet_splátok_ID.ToString()));
				Assert.Equal(50.0, Convert.ToDouble(Hodnota("select uhrady from splatky" + kde)), 2);
				Assert.Equal(59.0, Convert.ToDouble(Hodnota("select splzvysok from splatky" + kde)), 2);
			}
			finally
			{
				Prikaz("delete from " + G.G_DBUHRADY + " where tmst='01.01.2026  00:00:09:137'");
				// Puts back the shipped values: 109 - 50 = 59.
				Prikaz("update splatky set uhrady=50, splzvysok=59" + kde);
			}
		}
	}
}
