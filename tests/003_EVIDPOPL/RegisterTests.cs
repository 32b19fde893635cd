// Tests of part 003 (the taxpayer register EvidOkno/EvidOknoBr, totals WinVymer, journals, population-register
// changes, checks): one test per job of the part, through the program's own code as its menu and buttons reach it,
// then rules and error paths of the same code.
using System;
using System.IO;
using System.Linq;
using Xunit;
using XSharp;
using Tests.Common;
using G = Global.Functions;
using RT = XSharp.RT.Functions;

namespace Tests.EVIDPOPL003
{
	/// <summary>
	/// Shares the "DaP" collection with JobsTests, so both classes use the one session in turn.
	/// </summary>
	[Collection("DaP")]
	public class RegisterTests
	{
		// ---- helpers: the database through the program's own read connection, the register's server ----

		static VO.SQLConnection Spojenie => Pripojenie(G.oSpojenie1);

		/// <summary>
		/// The connection may come wrapped in a __Usual or as a plain object, and both are
		/// accepted.
		/// </summary>
		static VO.SQLConnection Pripojenie(object o)
		{
			return o is __Usual u ? (VO.SQLConnection)__Usual.ToObject(u) : (VO.SQLConnection)o;
		}

		/// <summary>
		/// Null when no row comes back. A __Float is turned into a double.
		/// </summary>
		static object Hodnota(string sql)
		{
			var s = new VO.SQLSelect(sql, Spojenie);
			s.Execute();
			object v = s.EoF ? null : __Usual.ToObject(s.FIELDGET(1));
			s.Close();
			return v is __Float f ? (double)f : v;
		}

		static int Pocet(string sql) => Convert.ToInt32(Hodnota("select count(*) from " + sql));

		/// <summary>
		/// Commit on success, rollback on failure, so a failed statement never leaves a transaction
		/// open.
		/// </summary>
		static bool Prikaz(string sql)
		{
			bool ok = (bool)RT.Send(G.oShellOkno, "StmtExec", sql);
			RT.Send(G.oShellOkno, ok ? "Commit" : "Rollback");
			return ok;
		}

		static object Server => __Usual.ToObject(G.oEvidOknoBr.Server);
		static int Rodcis => Convert.ToInt32(__Usual.ToObject(RT.IVarGet(Server, "rodcis")));
		static int RecCount => Convert.ToInt32(__Usual.ToObject(RT.IVarGet(Server, "RecCount")));

		// the variable symbols of the register in the order the register shows them
		static int[] Poradie()
		{
			// Mirrors the register's own order: by surname then id when PAR_INDEX is "priezv",
			// otherwise by VS.
			string order = G.PAR_INDEX == "priezv" ? "priezvisko,id" : "rodcis";
			var s = new VO.SQLSelect("select rodcis from evidpopl where " + G.FEvidPodm + " order by " + order, Spojenie);
			s.Execute();
			var l = new System.Collections.Generic.List<int>();
			while (!s.EoF) { l.Add(Convert.ToInt32(__Usual.ToObject(s.FIELDGET(1)))); s.Skip(); }
			s.Close();
			return l.ToArray();
		}

		static VO.Window[] Okna() => VO.Window.OpenWindows.ToArray();
		/// <summary>
		/// The first window of type T that was not open in the snapshot taken before the action.
		/// </summary>
		static T Nove<T>(VO.Window[] pred) where T : VO.Window => VO.Window.OpenWindows.OfType<T>().FirstOrDefault(w => !pred.Contains(w));

		// a report the program wrote into its text folder, read the way the program reads files
		static string Obsah(string txtName)
		{
			return XSharp.Core.Functions.MemoRead(G.G_TEMP_TXT + "\\" + txtName);
		}

		static void NaZaciatok()
		{
			G.oEvidOkno.ChooseMenuItem("GoTop");
		}

		// a constant symbol the access's condition G_KSPodmienka lets through
		static string Ks => ((string)Hodnota("select min(ks) from e_skratka" + G.G_ROK + " where " + G.G_KSPodmienka)).Trim();

		// the register as the start opens it: all taxpayers of the access, no filter, no "only one", no own order
		// (other tests of the session may leave it otherwise)
		static void Evidencia()
		{
			// Each of these globals changes which rows the register holds or in what order.
			// Resetting them all makes counts and positions comparable with the SQL below.
			G.EvidFilter = "";
			G.VymercFilter = "";
			G.SQL_EVIDORDER = "";
			G.G_IbaJeden = false;
			G.G_CHECKPRAV = true;
			G.G_CHECKFYZ = true;
			EVIDPOPL.Functions.OpenEvidOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, false);
		}

		// ---- the register opens at start with the taxpayers (OpenEvidOkno from the start) ----
		[Fact]
		public void Register_opens_at_start_with_the_taxpayers()
		{
			DapSession.Run(() =>
			{
				Evidencia();
				Assert.NotNull(G.oEvidOkno);
				// The register's browser is read from the window's private field, so the check
				// confirms that the window and the global point to the same browser.
				Assert.Same(G.oEvidOknoBr, G.oEvidOkno.GetType().GetField("oSFEvidOknoBr", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(G.oEvidOkno));
				int n = Pocet("evidpopl where " + G.FEvidPodm);
				Assert.True(n > 0);
				Assert.Equal(n, G.EvidPocetViet);
				Assert.Equal(n, RecCount);
				Assert.StartsWith("[Evid. poplatníkov]", G.oEvidOkno.Caption);
				Assert.Contains("Veta:", G.oEvidOkno.Caption);
				Assert.IsType<MENUEVID>(__Usual.ToObject(G.oEvidOkno.Menu));
			});
		}

		// ---- navigation (menu Rôzne: Začiatok, Dopredu, Koniec, Späť), search by VS and surname ----
		[Fact]
		public void Register_navigates_and_finds_a_taxpayer()
		{
			var boxes = DapSession.BoxesOf(() =>
			{
				Evidencia();
				int[] p = Poradie();
				// Needs at least two rows, since the moves below step to the second row and back
				// from the last.
				Assert.True(p.Length >= 2, "register rows: " + p.Length + " / " + G.FEvidPodm);
				G.oEvidOkno.ChooseMenuItem(EVIDPOPL.Functions.IDM_MENUEVID_Rôzne_Začiatok_ID.ToString());
				Assert.Equal(p[0], Rodcis);
				Assert.Equal(p[0], G.G_RODCIS);
				G.oEvidOkno.ChooseMenuItem("SkipNext");
				Assert.Equal(p[1], Rodcis);
				Assert.Equal(p[1], G.G_RODCIS);
				Assert.Contains("Veta:2/" + p.Length, G.oEvidOkno.Caption);
				G.oEvidOkno.ChooseMenuItem("GoBottom");
				Assert.Equal(p[p.Length - 1], Rodcis);
				G.oEvidOkno.ChooseMenuItem("SkipPrevious");
				Assert.Equal(p[p.Length - 2], Rodcis);

				DapSession.NaPoplatnika(p[0]);
				Assert.Equal(p[0], Rodcis);
				string priezv = ((string)Hodnota("select priezvisko from evidpopl where rodcis=" + p[1])).Trim();
				G.oEvidOkno.GetControl("PriezvHladaj").TypeText(priezv);
				Assert.Equal(p[1], G.G_RODCIS);
			});
			// The moves must raise no error box.
			Assert.DoesNotContain(boxes, b => b.StartsWith("SkipNext |"));   // "Dopredu" moved: no "SkipNext / Chyba"
			Assert.DoesNotContain(boxes, b => b.Contains("sa nerovná sume zvyškov"));   // the tax's instalments count in the check
		}

		[Fact]
		public void Search_for_a_missing_taxpayer_says_so_and_stays()
		{
			var boxes = DapSession.BoxesOf(() =>
			{
				Evidencia();
				int pred = Rodcis;
				// A VS assumed to be absent from the demo data. The register must stay on its row.
				G.oEvidOkno.GetControl("RodcisHladaj").TypeText("987654");
				Assert.Equal(pred, Rodcis);
				// a surname typed into the search box that nobody has: the register stays on its second taxpayer
				G.oEvidOkno.ChooseMenuItem("SkipNext");
				pred = Rodcis;
				G.oEvidOkno.GetControl("PriezvHladaj").TypeText("Xyz");
				Assert.Equal(pred, Rodcis);
				Assert.Equal(pred, G.G_RODCIS);
				Assert.Contains("Veta:2/", G.oEvidOkno.Caption);
				Assert.Equal(G.G_ROK, G.oEvidOknoBr.GetControl("A_ROK").TextValue.Trim());   // its fields as a move shows them
			});
			Assert.Contains(boxes, b => b.Contains("987654") && b.Contains("sa nenašlo"));
			// The message shows the surname in upper case, although it was typed as "Xyz".
			Assert.Contains(boxes, b => b.Contains("XYZ sa nenašlo"));
		}

		// the search box VS: leaving it with a number finds the taxpayer and empties the box
		[Fact]
		public void The_VS_search_box_finds_the_taxpayer()
		{
			DapSession.Run(() =>
			{
				Evidencia();
				int[] p = Poradie();
				NaZaciatok();
				var box = (VO.SingleLineEdit)G.oEvidOkno.GetControl("RodcisHladaj");
				box.TypeText(p[p.Length - 1].ToString());
				Assert.Equal(p[p.Length - 1], Rodcis);
				// After a successful find, the box is emptied for the next search.
				Assert.Equal("", box.TextValue.Trim());
			});
		}

		// ---- the fee button of the taxpayer's form opens the fee window (OtvorButtonOkno -> Fevid_OpenPoplatokOkno ->
		// Z09's F2_CaseFormat): as the demo user of the entry permits VJAZD (KS 35), after its login ----
		[Fact]
		public void The_fee_button_opens_the_fee_window()
		{
			try
			{
				DapSession.AkoPouzivatel("vjazd", () =>
				{
					// the demo taxpayer 1 with her entry permit
					int vs = 1;
					DapSession.NaPoplatnika(vs);
					G.oEvidOknoBr.ViewAs(new __Symbol("FORMVIEW"));
					var pred = Okna();
					G.oEvidOknoBr.PressButton("UNIT");
					// The fee button switches the format to the entry permits of the year. The
					// finally below sets it back to the register's.
					Assert.Equal("VJAZD" + G.G_ROK, G.FORMATNAME.ToUpperInvariant());
					Assert.Equal(vs, G.G_RODCIS);
					var okno = VO.Window.OpenWindows.OfType<VO.DataWindow>().LastOrDefault(w => !pred.Contains(w));
					Assert.NotNull(okno);
					Assert.Equal("EntryWindow", okno.GetType().Name);
					// Closes every window the button opened, so later tests do not find them among
					// the open windows.
					foreach (var w in VO.Window.OpenWindows.Where(w => !pred.Contains(w)).ToArray())
					{
						w.EndWindow();
					}
				});
			}
			finally { G.FORMATNAME = "EVIDPOPL"; }
		}

		// ---- edit a taxpayer (btnPopl → WinEdit) and delete one (Rôzne_Vymaž_vetu_kromkova) ----
		[Fact]
		public void The_taxpayer_button_opens_the_edit_window()
		{
			DapSession.Run(() =>
			{
				Evidencia();
				NaZaciatok();
				var pred = Okna();
				G.oEvidOkno.PressButton("btnPopl");
				Assert.Equal("E", G.pAKCIA);
				Assert.Equal(Rodcis, G.G_RODCIS);
				Assert.IsType<WinEdit>(G.oAktualneOkno);
				((VO.Window)G.oAktualneOkno).EndWindow();
			});
		}

		[Fact]
		public void Delete_takes_the_taxpayer_off_the_rent_contracts_and_logs_it()
		{
			string rok = G.G_ROK;
			// Clears a leftover of an interrupted run before inserting.
			Assert.True(Prikaz("delete from evidpopl where rodcis=9101"));
			Assert.True(Prikaz("insert into evidpopl (tmst,rodcis,priezvisko,priezv,meno,a_rok) values ('01.01.2026  00:00:09:101',9101,'Zmazaný','ZMAZANY','Test','" + rok + "')"));
			// A KS-43 row beside the access's own KS. The delete must remove the KS-43 one, as the
			// assert below shows.
			Assert.True(Prikaz("insert into e_skratka" + rok + " (rodcis,ks,rozdel) values (9101,'43'," + G.G_ROZDEL + ")"));
			Assert.True(Prikaz("insert into e_skratka" + rok + " (rodcis,ks,rozdel) values (9101,'" + Ks + "'," + G.G_ROZDEL + ")"));
			int zurnal = Pocet("p_zurnal" + rok + " where rodcis=9101");
			DapSession.Run(() =>
			{
				Evidencia();
				DapSession.NaPoplatnika(9101);
				G.oEvidOknoBr.ViewAs(new __Symbol("FORMVIEW"));
				G.oEvidOkno.ChooseMenuItem(EVIDPOPL.Functions.IDM_MENUEVID_Rôzne_Vymaž_vetu_ID.ToString());
			});
			Assert.Equal(0, Pocet("e_skratka" + rok + " where rodcis=9101 and ks='43'"));
			Assert.True(Pocet("p_zurnal" + rok + " where rodcis=9101") > zurnal);
			// The taxpayer and his remaining KS rows are deleted by hand, and the register
			// reopened without them.
			Prikaz("delete from evidpopl where rodcis=9101");
			Prikaz("delete from e_skratka" + rok + " where rodcis=9101");
			DapSession.Run(() => EVIDPOPL.Functions.OpenEvidOkno());
		}

		[Fact]
		public void Delete_is_refused_in_the_rows_view()
		{
			var boxes = DapSession.BoxesOf(() =>
			{
				// Switches to the rows view so the delete is refused, then back to the form view
				// for the tests that follow.
				G.oEvidOkno.ChooseMenuItem("Rôzne_Riadok");
				Assert.Equal("BROWSEVIEW", G.oEvidOknoBr.CurrentView.ToString().TrimStart('#').ToUpperInvariant());
				G.oEvidOkno.ChooseMenuItem("Rôzne_Vymaž_vetu_kromkova");
				G.oEvidOkno.ChooseMenuItem("Rôzne_Obraz");
			});
			Assert.Contains(boxes, b => b.Contains("Vymazanie je možné iba v obrazovkovom režime"));
		}

		// ---- the taxpayer's payments, instalments, arrears ... (btnUhrady, btnSplatky, btnNedopl, btnDoklady) ----
		[Fact]
		public void The_payments_button_shows_the_taxpayers_payments()
		{
			DapSession.Run(() =>
			{
				Evidencia();
				// The lowest VS that has payments visible to the access and that is in the
				// register, so the window has rows to count.
				int vs = Convert.ToInt32(Hodnota("select min(rodcis) from " + G.G_DBUHRADY + " where " + G.G_KSPodmienkaUhrady + " and " + G.G_Okruh
					+ " and rodcis in (select rodcis from evidpopl where " + G.FEvidPodm + ")"));
				DapSession.NaPoplatnika(vs);
				var pred = Okna();
				G.oEvidOkno.PressButton("btnUhrady");
				var okno = VO.Window.OpenWindows.OfType<VO.DataWindow>().First(w => !pred.Contains(w));
				Assert.StartsWith("[uhrady]", okno.Caption);
				int n = Pocet(G.G_DBUHRADY + " where rodcis=" + vs + " and " + G.G_KSPodmienkaUhrady + " and " + G.G_Okruh);
				Assert.Equal(n, Convert.ToInt32(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(okno.Server), "RecCount"))));
				okno.EndWindow();
			});
		}

		[Fact]
		public void A_sub_table_without_rows_says_so()
		{
			var boxes = DapSession.BoxesOf(() =>
			{
				NaZaciatok();
				// Deletes the current taxpayer's fines, so the button has nothing to show.
				Assert.True(Prikaz("delete from pokuty where rodcis=" + Rodcis));
				G.oEvidOkno.PressButton("btnPokuty");
			});
			Assert.Contains(boxes, b => b.Contains("nemá záznam v tabuľke pokuty"));
		}

		// the form shows the taxpayer's balance: assessment - the payments of the user's KS (NastavPrav): the entry permits'
		// user on the company, whose tax (KS 02) is paid, owes its permits, 106.00 (not -146.00 with a box)
		[Fact]
		public void The_form_shows_the_balance_of_the_taxpayer()
		{
			var boxes = new System.Collections.Generic.List<string>();
			DapSession.AkoPouzivatel("vjazd", () => boxes = DapSession.BoxesOf(() =>
			{
				DapSession.NaPoplatnika(3);
				// The payments of the user's KS are taken off the assessment: 106.00 owed, with no
				// box.
				Assert.Equal(106.0, Cislo(G.oEvidOknoBr.GetControl("single_saldo").Value), 2);
			}));
			Assert.DoesNotContain(boxes, b => b.Contains("nerovná"));
			DapSession.Run(() =>
			{
				Evidencia();
				NaZaciatok();
				G.oEvidOknoBr.ViewAs(new __Symbol("FORMVIEW"));
				// the taxpayer's documents below, refreshed as a move refreshes them: their columns once, not once a refresh
				G.oEvidOknoBr.NastavPrav(true);
				var doklady = (System.Windows.Forms.DataGridView)G.oEvidOknoBr.GetControl("bBrowser1Doklady").Native;
				Assert.Equal(7, doklady.Columns.Count);
				Assert.Equal(Pocet("doklady where rodcis=" + Rodcis + " and " + G.G_KSPodmienka + " and " + G.G_RokPodmienka), doklady.Rows.Count);
			});
		}

		// a paid fee: the fee's principal payments (kind 6 or none) come off its remainder and the form's check counts the
		// same ones: vjazd on VS 3 with 30.00 of kind 6 and 10.00 of none paid owes 66.00, no box at the move nor the next;
		// demo (the tax left out of the fee sums) on Nováková's tax payment of 50.00: Uhradené 50.00, SALDO -50.00, no box
		[Fact]
		public void A_paid_fee_comes_off_its_remainder_without_a_box()
		{
			// Two payments on KS 35: 30.00 of kind 6 and 10.00 with no kind. 106.00 - 40.00 =
			// 66.00.
			Assert.True(Prikaz("insert into uhrady2026 (tmst,rodcis,rodcis1,kspopl,druh,suma,datuhr,datprev,a_rok) values ('p003 popl6',3,1,'35','6',30,'10.03.2026','10.03.2026','2026'),"
				+ " ('p003 popl',3,1,'35','',10,'11.03.2026','11.03.2026','2026')"));
			try
			{
				var boxes = DapSession.BoxesOf(() => DapSession.AkoPouzivatel("vjazd", () =>
				{
					G.oEvidOknoBr.ViewAs(new __Symbol("FORMVIEW"));
					// Moving away and back shows the values survive a second move as well as the
					// first.
					foreach (int vs in new[] { 3, 1, 3 })
						DapSession.NaPoplatnika(vs);
					Assert.Equal(66.0, Cislo(G.oEvidOknoBr.GetControl("single_danzvysok").Value), 2);
					Assert.Equal(40.0, Cislo(G.oEvidOknoBr.GetControl("single_uhrady").Value), 2);
					Assert.Equal(66.0, Cislo(G.oEvidOknoBr.GetControl("single_saldo").Value), 2);
				}));
				boxes.AddRange(DapSession.BoxesOf(() =>
				{
					DapSession.NaPoplatnika(1);
					Assert.Equal(50.0, Cislo(G.oEvidOknoBr.GetControl("single_uhrady").Value), 2);
					Assert.Equal(-50.0, Cislo(G.oEvidOknoBr.GetControl("single_saldo").Value), 2);
				}));
				Assert.DoesNotContain(boxes, b => b.Contains("nerovná"));
			}
			finally
			{
				// The inserted rows are deleted, then VS 3 is shown again as the entry-permit
				// user, so the form no longer holds the test's payments.
				Prikaz("delete from uhrady2026 where tmst like 'p003 popl%'");
				DapSession.AkoPouzivatel("vjazd", () => DapSession.NaPoplatnika(3));
			}
		}

		// the user of the property-tax module (dzn: kody.chkdzn, NastavPravDzN2013): the tax of each taxpayer is its objects'
		// tax and its dogs' (the instalments DZN and PES of KS 02), the payments of the DzN's KS of every kind are taken off:
		// the fully paid company stands at 0, Horváth with 5.00 of his arrear paid at 80.25 - 5.00
		[Fact]
		public void The_DzN_user_sees_the_tax_with_the_dogs_and_the_payments()
		{
			// A kind-9 arrear payment of 5.00 on VS 2. The DzN user counts payments of every kind,
			// so VS 2 stands at 80.25 - 5.00 = 75.25.
			Assert.True(Prikaz("insert into uhrady2026 (tmst,rodcis,rodcis1,kspopl,druh,suma,datuhr,datprev,a_rok) values ('p003 nedopl',2,1,'02','9',5,'10.03.2026','10.03.2026','2026')"));
			try
			{
			var boxes = DapSession.BoxesOf(() => DapSession.AkoPouzivatel("dzn", () =>
			{
				Assert.True(G.G_DANZNEHN);
				G.oEvidOknoBr.ViewAs(new __Symbol("FORMVIEW"));
				foreach (int vs in new[] { 1, 2, 3 })
				{
					DapSession.NaPoplatnika(vs);
					// The tax is summed from every object table and the dogs' assessments, the
					// same sum the form shows as "single_dan".
					double dan = Convert.ToDouble(Hodnota("select coalesce(sum(p_dan),0) from (select p_dan from byt2026 where rodcis=" + vs + " union all select p_dan from stavby2026 where rodcis=" + vs
						+ " union all select p_dan from pozemky2026 where rodcis=" + vs + " union all select predpis from sub_pes2026 where rodcis=" + vs + ") o"));
					double uhrady = Convert.ToDouble(Hodnota("select coalesce(sum(suma),0) from uhrady2026 where rtrim(kspopl) in ('02','31','23','24') and rodcis=" + vs));
					Assert.Equal(dan, Cislo(G.oEvidOknoBr.GetControl("single_dan").Value), 2);
					double predpis = Cislo(G.oEvidOknoBr.GetControl("single_predpis").Value);
					Assert.True(predpis >= dan);
					Assert.Equal(predpis - uhrady, Cislo(G.oEvidOknoBr.GetControl("single_saldo").Value), 2);
					if (vs == 2)
						Assert.Equal(75.25, Cislo(G.oEvidOknoBr.GetControl("single_saldo").Value), 2);
				}
				// The loop ends on VS 3, which is fully paid, so the balance left on the form is
				// 0.
				Assert.Equal(0, Cislo(G.oEvidOknoBr.GetControl("single_saldo").Value), 2);
			}));
			Assert.DoesNotContain(boxes, b => b.Contains("nerovná"));
			}
			finally
			{
				Prikaz("delete from uhrady2026 where tmst='p003 nedopl'");
				DapSession.AkoPouzivatel("dzn", () => DapSession.NaPoplatnika(2));
			}
		}

		/// <summary>
		/// A form value may come as text with spaces and a decimal comma, for example "1 234,50",
		/// which gives 1234.5. Anything else goes through Convert, with __Float handled first.
		/// </summary>
		static double Cislo(__Usual v)
		{
			object o = __Usual.ToObject(v);
			if (o is string s) return double.Parse(s.Replace(" ", "").Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
			return Convert.ToDouble(o is __Float f ? (double)f : o);
		}

		// ---- the Výmer button: without "Celkový pohľad" the current taxpayer's assessment (ListVymer1, G_TYP 1),
		// with it ticked the totals window WinVymer ----
		[Fact]
		public void The_totals_window_shows_the_total_assessment()
		{
			DapSession.Run(() =>
			{
				var pred = Okna();
				G.oEvidOkno.PressButton("btnVymer");
				var list = VO.Window.OpenWindows.OfType<ListVymer>().Single(w => !pred.Contains(w));
				Assert.StartsWith("[Výmer]  VS:" + G.G_RODCIS, list.Caption);
				list.EndWindow();

				// Ticks "Celkový pohľad", and the finally unticks it again so later tests get the
				// single-taxpayer assessment.
				G.oEvidOkno.PressButton("CheckBox2");
				try
				{
					G.oEvidOkno.PressButton("btnVymer");
					var vymer = G.oVymerOkno as WinVymer;
					Assert.NotNull(vymer);
					Assert.StartsWith("[Celkový výmer]", vymer.Caption);
					int n = Pocet(G.G_VYMERC);
					Assert.Contains("/" + n, vymer.Caption);
					vymer.ChooseMenuItem("_Návrat");
					// Leaving through "_Návrat" clears the global window reference.
					Assert.Null(G.oVymerOkno);
				}
				finally { G.oEvidOkno.PressButton("CheckBox2"); }
			});
		}

		// ---- work journal and address journal ----
		[Fact]
		public void The_work_journal_shows_the_taxpayers_rows()
		{
			DapSession.Run(() =>
			{
				Evidencia();
				NaZaciatok();
				int vs = Rodcis;
				// The year 2011 uses the table name without a year suffix.
				string zurnal = "p_zurnal" + (G.G_ROK != "2011" ? G.G_ROK : "");
				// a_rok is written with the same value, G_INDKS[0], that the count below filters
				// on. Without that, the new row would not be counted.
				Prikaz("insert into " + zurnal + " (tmstpov,datum,cas,kod,rodcis,cinnost,skupina,objekt,a_rok) values ('01.01.2026  00:00:09:701','01.02." + G.G_ROK + "','10:00','demo'," + vs + ",'Z','E','evidpopl','" + RT.AsString(G.G_INDKS[0]) + "')");
				var pred = Okna();
				G.oEvidOkno.ChooseMenuItem("Rôzne_Žurnál_práce");
				var okno = Nove<PZurnalOkno>(pred);
				Assert.NotNull(okno);
				int n = Pocet(zurnal + " where a_rok='" + RT.AsString(G.G_INDKS[0]) + "' and rodcis=" + vs);
				Assert.Equal(n, Convert.ToInt32(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(okno.Server), "RecCount"))));
				okno.EndWindow();
				Prikaz("delete from " + zurnal + " where tmstpov='01.01.2026  00:00:09:701'");
			});
		}

		// the address journal of the taxpayer (E_ZURNAL rows with his tmst): without rows it says so, with rows it shows them
		[Fact]
		public void The_address_journal_shows_the_taxpayers_rows_or_says_there_are_none()
		{
			string tmst = DapSession.Run(() => { Evidencia(); NaZaciatok(); return RT.AsString(RT.IVarGet(Server, "tmst")); });
			// kod 'p003' marks this test's rows, so a leftover of an earlier run is removed before
			// counting.
			Prikaz("delete from e_zurnal where kod='p003'");
			int n = Pocet("e_zurnal where tmst='" + tmst + "'");
			try
			{
				// The "no rows" message can be checked only when the taxpayer has no journal rows
				// of his own.
				if (n == 0)
				{
					var boxes = DapSession.BoxesOf(() => G.oEvidOkno.ChooseMenuItem("Rôzne_Žurnál_adries"));
					Assert.Contains(boxes, b => b.Contains("Poplatník nemá záznam v žurnáli adries"));
				}
				Assert.True(Prikaz("insert into e_zurnal (tmst,rodcis,priezvisko,datum,cas,kod) values ('" + tmst + "'," + DapSession.Run(() => Rodcis) + ",'Stará adresa','01.02.2026','10:00','p003')"));
				DapSession.Run(() =>
				{
					var pred = Okna();
					G.oEvidOkno.ChooseMenuItem("Rôzne_Žurnál_adries");
					var okno = Nove<ZurnalOkno>(pred);
					Assert.NotNull(okno);
					Assert.Equal(n + 1, Convert.ToInt32(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(okno.Server), "RecCount"))));
					okno.EndWindow();
				});
			}
			finally
			{
				Prikaz("delete from e_zurnal where kod='p003'");
			}
		}

		// "Dátum narodenia z RC" (the register's context menu): the taxpayer's date of birth from his birth number, of one
		// born in 2000 or later too
		[Fact]
		public void Date_of_birth_comes_from_the_birth_number()
		{
			string rc = ((string)Hodnota("select rc from evidpopl where rodcis=2")).Trim();
			try
			{
				// The first pair covers a birth number of 2000 or later. The second restores the
				// demo's own number and its date.
				foreach (var r in new[] { new[] { "050312/1234", "12.03.2005" }, new[] { rc, "10.10.1970" } })
				{
					Assert.True(Prikaz("update evidpopl set rc='" + r[0] + "', datplatztp='' where rodcis=2"));
					DapSession.Run(() =>
					{
						Evidencia();
						DapSession.NaPoplatnika(2);
						G.oEvidOkno.ChooseMenuItem("DatumNarodeniaZRC");
					});
					Assert.Equal(r[1], ((string)Hodnota("select datplatztp from evidpopl where rodcis=2")).Trim());
				}
			}
			finally
			{
				// Puts back the original birth number and clears the date the menu item wrote.
				Prikaz("update evidpopl set rc='" + rc + "', datplatztp='' where rodcis=2");
			}
		}

		// ---- population-register changes (VyberOkno): while the dialog runs, its list shows the unsettled ones ----
		[Fact]
		public void Population_register_changes_list_the_unsettled_ones()
		{
			// Stays -1 when the list window is not found, which fails the count assert below.
			int riadky = -1;
			var before = VO.Window.OnShowModal;
			VO.Window.OnShowModal = w =>
			{
				if (w is VyberOkno)
				{
					var zoznam = VO.Window.OpenWindows.OfType<W_Zoznam>().LastOrDefault();
					if (zoznam != null)
					{
						// The list's rows sit in a private sub-window, read through reflection
						// while the dialog is still open.
						var sub = (VO.DataWindow)typeof(W_Zoznam).GetField("oSFW_Zoznam_sub", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(zoznam);
						riadky = Convert.ToInt32(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(sub.Server), "RecCount")));
					}
				}
				else
				{
					before?.Invoke(w);
				}
			};
			try
			{
				DapSession.Run(() => G.oEvidOkno.ChooseMenuItem("ZmenyEvidObyv"));
			}
			finally
			{
				VO.Window.OnShowModal = before;
			}
			Assert.Equal(Pocet("evobyvzmeny where stav='N'"), riadky);
		}

		// ---- the checks that write a text report ----
		[Fact]
		public void Pairing_check_finds_a_payment_on_an_unknown_VS()
		{
			string uhrady = G.G_DBUHRADY;
			// The result on the data as it stands now. The last line checks that the same result
			// comes back once the test's payment is removed.
			bool ok = DapSession.Run(() => (bool)RT.Send(G.oEvidOkno, "Rôzne_Kontrola_párovania", true));
			// A payment on VS 98765, assumed to have no taxpayer, which the check must list.
			Assert.True(Prikaz("insert into " + uhrady + " (tmst,rodcis,kspopl,druh,suma,datuhr,a_rok) values ('01.01.2026  00:00:09:401',98765,'" + Ks + "','6',12.5,'01.03." + G.G_ROK + "','" + G.G_ROK + "')"));
			try
			{
				bool chyba = DapSession.Run(() => (bool)RT.Send(G.oEvidOkno, "Rôzne_Kontrola_párovania", true));
				Assert.False(chyba);
				Assert.Contains("98765", Obsah("kontrpar.txt"));
			}
			finally
			{
				Prikaz("delete from " + uhrady + " where tmst='01.01.2026  00:00:09:401'");
			}
			Assert.Equal(ok, DapSession.Run(() => (bool)RT.Send(G.oEvidOkno, "Rôzne_Kontrola_párovania", true)));
		}

		[Fact]
		public void Integrity_check_reports_an_arrear_without_a_taxpayer()
		{
			Assert.True(Prikaz("insert into nedopl (tmst,rodcis,ks,nedopl,zvysok,a_rok) values ('01.01.2026  00:00:09:501',98766,'" + Ks + "',5,5,'" + G.G_ROK + "')"));
			try
			{
				DapSession.Run(() => G.oEvidOkno.ChooseMenuItem("Rôzne_Kontrola_integrity"));
				string txt = Obsah("kontrint.txt");
				Assert.Contains("Kontrola integrity", txt);
				Assert.Contains("98766", txt);
			}
			finally
			{
				Prikaz("delete from nedopl where tmst='01.01.2026  00:00:09:501'");
			}
		}

		// ---- batch recalculation of interest from the menu: what is left after the payments of kind 4 ----
		[Fact]
		public void Batch_interest_recalculation_takes_off_the_payments()
		{
			string ks = Ks;
			int vs = DapSession.Run(() => { NaZaciatok(); return Rodcis; });
			// Interest 10 less the kind-4 payment of 4 leaves 6.
			Assert.True(Prikaz("insert into urok1 (tmst,rodcis,rodcis1,ks,urokcelkom,urokzvysok,a_rok) values ('01.01.2026  00:00:09:301'," + vs + ",77,'" + ks + "',10,10,'" + G.G_ROK + "')"));
			Assert.True(Prikaz("insert into " + G.G_DBUHRADY + " (tmst,rodcis,rodcis1,kspopl,druh,suma,datuhr,a_rok) values ('01.01.2026  00:00:09:302'," + vs + ",77,'" + ks + "','4',4,'01.03." + G.G_ROK + "','" + G.G_ROK + "')"));
			try
			{
				DapSession.Run(() => G.oEvidOkno.ChooseMenuItem("Hromadny_prepocet_uroku"));
				Assert.Equal(6.0, Convert.ToDouble(Hodnota("select urokzvysok from urok1 where tmst='01.01.2026  00:00:09:301'")), 2);
			}
			finally
			{
				Prikaz("delete from urok1 where tmst='01.01.2026  00:00:09:301'");
				Prikaz("delete from " + G.G_DBUHRADY + " where tmst='01.01.2026  00:00:09:302'");
			}
		}

		// ---- print from the register (_Tlač → the report engine's window) ----
		[Fact]
		public void Print_opens_the_report_window()
		{
			DapSession.Run(() =>
			{
				var pred = Okna();
				G.oEvidOkno.ChooseMenuItem("_Tlač");
				Assert.Contains(VO.Window.OpenWindows, w => !pred.Contains(w) && w.GetType().Name == "TalmelorOkno");
				foreach (var w in VO.Window.OpenWindows.Where(w => !pred.Contains(w)).ToArray())
				{
					w.EndWindow();
				}
			});
		}

		// ---- the info panel and the exit (answered "no": the program stays) ----
		[Fact]
		public void Info_tells_the_office_and_exit_asks_first()
		{
			DapSession.Run(() => G.oEvidOkno.ChooseMenuItem("Evidencia_poplatníkov_Info"));
			string before = Environment.GetEnvironmentVariable("DAP_AUTOREPLY");
			// Answering "no" to the exit question keeps the program and its register running for
			// the other tests.
			Environment.SetEnvironmentVariable("DAP_AUTOREPLY", "no");
			try
			{
				var boxes = DapSession.BoxesOf(() => G.oEvidOkno.ChooseMenuItem("_Návrat"));
				Assert.Contains(boxes, b => b.Contains("Chceš naozaj ukončiť program?"));
				DapSession.Run(() =>
				{
					Assert.False(G.G_QueryClose);
					Assert.Contains(G.oEvidOkno, VO.Window.OpenWindows);
				});
			}
			finally
			{
				Environment.SetEnvironmentVariable("DAP_AUTOREPLY", before);
			}
		}

		// ---- rules ----

		// the unknown payers (VS above G_NEZNAMY_0) have no assessment window
		[Fact]
		public void Assessment_of_an_unknown_payer_is_refused()
		{
			// The first VS above the limit G_NEZNAMY_0, which counts as an unknown payer.
			int vs = (int)RT.Val(G.G_NEZNAMY_0) + 1;
			Prikaz("delete from evidpopl where rodcis=" + vs);
			Assert.True(Prikaz("insert into evidpopl (tmst,rodcis,priezvisko,priezv,a_rok) values ('01.01.2026  00:00:09:991'," + vs + ",'Neznámy','NEZNAMY','" + G.G_ROK + "')"));
			Assert.True(Prikaz("insert into e_skratka" + G.G_ROK + " (rodcis,ks,rozdel) values (" + vs + ",'" + Ks + "'," + G.G_ROZDEL + ")"));
			try
			{
				var boxes = DapSession.BoxesOf(() =>
				{
					Evidencia();
					DapSession.NaPoplatnika(vs);
					G.oEvidOkno.PressButton("btnVymer");
				});
				Assert.Contains(boxes, b => b.Contains("Prístup je blokovaný"));
			}
			finally
			{
				Prikaz("delete from evidpopl where tmst='01.01.2026  00:00:09:991'");
				Prikaz("delete from e_skratka" + G.G_ROK + " where rodcis=" + vs);
				DapSession.Run(() => EVIDPOPL.Functions.OpenEvidOkno());
			}
		}

		// the filter check boxes: without "Právnické" the register holds the natural persons only
		[Fact]
		public void Unchecking_legal_persons_leaves_the_natural_ones()
		{
			DapSession.Run(() =>
			{
				Evidencia();
				int vsetci = RecCount;
				var box = (VO.CheckBox)G.oEvidOkno.GetControl("CheckBoxPrav");
				bool pred = box.Checked;
				// The box is pressed only if it is ticked, and the finally presses it back only
				// then, so the register ends with all its rows.
				if (pred)
					G.oEvidOkno.PressButton("CheckBoxPrav");
				try
				{
					Assert.False(G.G_CHECKPRAV);
					Assert.Equal(Pocet("evidpopl where " + G.FEvidPodm), RecCount);
					Assert.Equal(0, Pocet("evidpopl where " + G.FEvidPodm + " and prav='.T.'"));
					Assert.True(RecCount < vsetci);
				}
				finally
				{
					if (pred)
						G.oEvidOkno.PressButton("CheckBoxPrav");
				}
				Assert.Equal(vsetci, RecCount);
			});
		}

		// the menu's print library follows the parameter G_EnableTlaclib
		[Fact]
		public void The_print_library_item_follows_its_parameter()
		{
			DapSession.Run(() =>
			{
				bool pred = G.G_EnableTlaclib, think = G.G_THINK;
				try
				{
					// The parameters are set and the menu refreshed each time, since the item's
					// state is taken from the parameters only when EnabDisEvidOkno runs.
					G.G_THINK = false;
					G.G_EnableTlaclib = false;
					RT.Send(G.oEvidOkno, "EnabDisEvidOkno");
					var menu = (VO.Menu)__Usual.ToObject(G.oEvidOkno.Menu);
					Assert.False(menu.IsItemEnabled(EVIDPOPL.Functions.IDM_MENUEVID_Rôzne_TLačová_knižnica_ID));
					G.G_EnableTlaclib = true;
					RT.Send(G.oEvidOkno, "EnabDisEvidOkno");
					Assert.True(menu.IsItemEnabled(EVIDPOPL.Functions.IDM_MENUEVID_Rôzne_TLačová_knižnica_ID));
				}
				finally
				{
					G.G_EnableTlaclib = pred;
					G.G_THINK = think;
					// Refreshes again after restoring, so the menu matches the real parameters.
					RT.Send(G.oEvidOkno, "EnabDisEvidOkno");
				}
			});
		}

		// ReadSAMO: the office of the demo (SAMO.zakaznik "Staré Mesto") is known; any other customer is refused
		[Fact]
		public void ReadSAMO_knows_the_office_and_refuses_another_customer()
		{
			string zakaznik = ((string)Hodnota("select zakaznik from samo where rok='" + G.G_ROK + "'")).Trim();
			string verzia = G.G_VERSION;
			Assert.True(DapSession.Run(() => (bool)EVIDPOPL.Functions.ReadSAMO()));
			Assert.True(Prikaz("update samo set zakaznik='Nikto' where rok='" + G.G_ROK + "'"));
			try
			{
				bool ok = true;
				var boxes = DapSession.BoxesOf(() => ok = (bool)EVIDPOPL.Functions.ReadSAMO());
				Assert.False(ok);
				Assert.Contains(boxes, b => b.Contains("Neexistujúci názov zákazníka v SAMO"));
			}
			finally
			{
				// Quotes in the name are doubled so the restoring statement stays valid.
				Prikaz("update samo set zakaznik='" + zakaznik.Replace("'", "''") + "' where rok='" + G.G_ROK + "'");
				// G_VERSION is saved and set back so ReadSAMO leaves the session as it found it.
				G.G_VERSION = verzia;
			}
		}

		// sort: the field of the form that has the focus, the sort dialog's "Index" button -> the register in that order
		[Fact]
		public void Sort_by_the_focused_field_orders_the_register()
		{
			var before = VO.Window.OnShowModal;
			VO.Window.OnShowModal = w =>
			{
				if (w.GetType().Name == "IndexOkno")
				{
					// The sort dialog is answered with its "Index" button. Every other modal
					// window goes to the earlier handler.
					w.PressButton("btnIndex");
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
					Evidencia();
					G.oEvidOknoBr.ViewAs(new __Symbol("FORMVIEW"));
					G.pFokusMenoDBFPrem = "RODCIS";
					G.oEvidOkno.ChooseMenuItem("_Index");
					Assert.Equal("RODCIS", (G.SQL_EVIDORDER ?? "").Trim().ToUpperInvariant());
					Assert.Contains("Index:", G.oEvidOkno.Caption);
					int prvy = Convert.ToInt32(Hodnota("select min(rodcis) from evidpopl where " + G.FEvidPodm));
					Assert.Equal(prvy, Rodcis);
				});
			}
			finally
			{
				VO.Window.OnShowModal = before;
				// The register is reopened without the sort order, for the tests that follow.
				DapSession.Run(() => Evidencia());
			}
		}

		// assessment check: a fee of the access without any document is reported (kontrvy.txt, the ##kontrvym work table)
		[Fact]
		public void Assessment_check_reports_a_fee_without_documents()
		{
			// the test's own taxpayer with a fee of 7.00 and no assessment (the demo taxpayers have theirs)
			string tab = ((string)(__Usual)G.G_FORMAT[0]).Trim();
			int vs = 9102;
			Prikaz("delete from evidpopl where rodcis=" + vs);
			Assert.True(Prikaz("insert into evidpopl (tmst,rodcis,priezvisko,priezv,a_rok) values ('01.01.2026  00:00:09:602'," + vs + ",'Bezvýmerová','BEZVYMEROVA','" + G.G_ROK + "')"));
			Assert.True(Prikaz("insert into e_skratka" + G.G_ROK + " (rodcis,ks,rozdel) values (" + vs + ",'" + Ks + "'," + G.G_ROZDEL + ")"));
			// A fee of 7.00 with no assessment for VS 9102, in the access's first format table.
			// The check must report it.
			Assert.True(Prikaz("insert into " + tab + " (tmst,rodcis,rodcis1,ks,p_dan) values ('01.01.2026  00:00:09:601'," + vs + ",98,'" + Ks + "',7)"));
			try
			{
				DapSession.Run(() => G.oEvidOkno.ChooseMenuItem("Rôzne_Kontroly_výmerov_Existencia_výmeru_pre_nenulovú_daň"));
				string txt = Obsah("kontrvy.txt");
				Assert.Contains("Kontrola na neexistujúce výmery", txt);
				Assert.Contains(vs.ToString(), txt);
			}
			finally
			{
				Prikaz("delete from " + tab + " where tmst='01.01.2026  00:00:09:601'");
				Prikaz("delete from evidpopl where tmst='01.01.2026  00:00:09:602'");
				Prikaz("delete from e_skratka" + G.G_ROK + " where rodcis=" + vs);
			}
		}
	}
}
