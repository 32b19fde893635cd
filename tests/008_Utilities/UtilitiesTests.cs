// Tests of part 008 (Utilities): the part's jobs through the program's own code, on the demo database,
// after the program has started as XApp starts it (tests/Common DapSession).
using System;
using System.IO;
using System.Linq;
using Xunit;
using XSharp;
using VO;
using Tests.Common;
using U = global::Utilities.Functions;
using InfoPanel = global::Utilities.InfoPanel;
using CisKoefPnl = global::Utilities.CisKoefPnl;
using RtfHelp = global::Utilities.RtfHelp;
using G = Global.Functions;
using RT = XSharp.RT.Functions;

namespace Tests.UtilitiesPart
{
	[Collection("DaP")]
	public partial class UtilitiesJobs
	{
		// every test starts as a person does after whatever ran before: no pending transaction, no dialog hook
		public UtilitiesJobs()
		{
			(G.oShellOkno as ShellOkno)?.Rollback();
			// A hook left set by a test that failed midway would otherwise answer this test's
			// dialogs.
			Window.OnShowModal = null;
		}

		/// <summary>
		/// The count comes back as a usual; it is cast to int so it compares directly with the
		/// expected counts.
		/// </summary>
		static int Pocet(string cTab, string cPodm) => (int)U.SelectPocet(cTab, cPodm);

		// a modal dialog of the program answered by a "person": fill and press inside the hook
		static void KedSaUkaze<T>(Action<T> akcia) where T : Window
		{
			// The hook sees every modal window but answers only those of type T. It stays set
			// until cleared, so callers clear it in finally.
			Window.OnShowModal = w => { if (w is T t) akcia(t); };
		}

		// the shell window: keeps both connections alive, asks before closing and writes the logout journal row
		[Fact]
		public void Shell_Timer_a_QueryClose_zapise_odhlasenie_do_zurnalu()
		{
			var shell = (ShellOkno)G.oShellOkno;
			Assert.NotNull(shell);
			shell.Timer();
			// A year above the threshold gets its own journal table with the year appended to the
			// name; other years use the bare p_zurnal.
			string cZurnal = "p_zurnal" + (RT.Val(G.G_ROK) <= 2011 ? "" : G.G_ROK);
			// These globals are shared by every test in the collection, so they are saved here and
			// restored in finally.
			bool lZurnal = G.G_ZURNAL, lQuery = G.G_QueryClose, lKody = G.G_IbaCitanie_kody;
			G.G_ZURNAL = true;
			G.G_QueryClose = false;
			G.G_IbaCitanie_kody = false;
			// The count before is taken so rows left by earlier runs don't matter; the check is
			// for exactly one more row.
			int nPred = Pocet(cZurnal, "cinnost='K' and skupina='K'");
			// SQL_KOD is saved so it can be put back after QueryClose, whatever QueryClose does to
			// it.
			string cKod = G.SQL_KOD;
			try
			{
				Assert.True((bool)shell.QueryClose());      // DAP_AUTOREPLY=yes answers "Chceš naozaj ukončiť program?"
			}
			finally
			{
				G.SQL_KOD = cKod;
				G.G_ZURNAL = lZurnal;
				G.G_QueryClose = lQuery;
				G.G_IbaCitanie_kody = lKody;
			}
			// The check requires exactly one new row, so a second logout row written by QueryClose
			// also fails the test.
			Assert.Equal(nPred + 1, Pocet(cZurnal, "cinnost='K' and skupina='K'"));
		}

		// filter of the register: the current filter stored under a name (the register's menu Filter -> FilterOkno
		// "Ulož filter" -> sqfilter), listed with the demo's "Právnické osoby", which is picked ("Vyber filter": the saved
		// filters of the register's window, whose caption part "[Evid. poplatníkov] " ends in a space the stored name lacks,
		// listed modally: the register shows the filter's taxpayers, captioned with its name), and deleted ("Vymaž filter")
		static void FilterRegistra(string tlacidlo, Action<sqfilter> vyber = null)
		{
			// Only the select case needs vyber, because there the sqfilter list arrives modally.
			// For save and delete the caller reaches the sqfilter window afterwards through
			// Window.OpenWindows.
			Window.OnShowModal = w =>
			{
				if (w is FilterOkno) w.PressButton(tlacidlo);
				else if (w is sqfilter s) vyber(s);
			};
			try
			{
				// Form view, with the focused field name set, gives the filter tool a column to
				// work on.
				G.oEvidOknoBr.ViewAs(new __Symbol("FORMVIEW"));
				G.pFokusMenoDBFPrem = "PRIEZVISKO";
				G.oEvidOkno.ChooseMenuItem("_Filter");
			}
			finally
			{
				// Cleared even when the menu throws, so no later dialog is answered by this hook.
				Window.OnShowModal = null;
			}
		}

		[Fact]
		public void Filter_ulozit_vybrat_vymazat()
		{
			// The ticks make the description unique per run, so every lookup by popis finds only
			// this filter.
			string cPopis = "test p008 " + DateTime.Now.Ticks;
			// The filter that is saved is whatever EvidFilter holds at OnSave. It is emptied in
			// finally so the register doesn't stay filtered.
			G.EvidFilter = "priezvisko like 'N%'";
			try
			{
				FilterRegistra("OnSave");
			}
			finally
			{
				G.EvidFilter = "";
			}
			// The newest sqfilter window is the one OnSave just opened.
			var uloz = Window.OpenWindows.OfType<sqfilter>().Last();
			uloz.GetControl("popis").TextValue = cPopis;
			uloz.ChooseMenuItem("OK");
			// Quotes are stored as '#', so priezvisko like 'N%' is saved as priezvisko like #N%#.
			Assert.Equal("priezvisko like #N%#", (string)U.SelectValueString("sqfilter", "filter1", "rtrim(popis)='" + cPopis + "'"));
			// The stored caption part keeps its trailing space, so it is trimmed before comparing.
			Assert.Equal("[Evid. poplatníkov]", ((string)U.SelectValueString("sqfilter", "okno", "rtrim(popis)='" + cPopis + "'")).TrimEnd());

			DapSession.Run(() =>
			{
				try
				{
					FilterRegistra("OnSelect", vyber =>
					{
						DapSession.KlikniRiadok(vyber, "popis", cPopis);          // the person finds the saved filter in the list
						DapSession.KlikniRiadok(vyber, "popis", "Právnické osoby"); // and clicks the demo's
						vyber.ChooseMenuItem("OK");
					});
					// One row is shown, and the caption names the filter that was picked.
					Assert.EndsWith("Veta:1/1 Filter:Právnické osoby", (string)G.oEvidOkno.Caption);
					// The one row shown is checked by the rodcis of the window's current server
					// row.
					Assert.Equal(3, (int)RT.IVarGet(__Usual.ToObject(G.oEvidOknoBr.Server), "rodcis"));
				}
				finally
				{
					// This runs in finally so the register is never left showing the demo filter
					// to later tests.
					FilterRegistra("OnCancel");                                   // "Zruš filter"
				}
			});

			FilterRegistra("OnDelete");
			var vymaz = Window.OpenWindows.OfType<sqfilter>().Last();
			DapSession.KlikniRiadok(vymaz, "popis", cPopis);
			vymaz.ChooseMenuItem("OK");                           // "Skutocne chceš vymazať ?" answered yes (DAP_AUTOREPLY)
			// The row is gone, not just hidden from the list.
			Assert.Equal(0, (int)U.SelectPocet("sqfilter", "rtrim(popis)='" + cPopis + "'"));
			Assert.DoesNotContain(vymaz, Window.OpenWindows);
		}

		// search: HladajOkno turns "=" and the value into the search condition of the current column
		[Fact]
		public void Hladaj_podmienka_z_okna()
		{
			// Column name, type and length of the current column, as HladajOkno reads them:
			// character, length 10.
			G.PodmHladaj = "PRIEZVISKO";
			G.SG_TYPE = "C";
			G.SG_LEN = 10;
			KedSaUkaze<HladajOkno>(w =>
			{
				((ComboBox)w.GetControl("theComboBox1")).TextValue = "=";
				w.GetControl("theSingleLineEdit1").TextValue = "Novák";
				w.PressButton("btnHladaj");
			});
			try
			{
				var okno = new HladajOkno(G.oShellOkno);
				okno.SetText("Novák");
				okno.Show();
			}
			finally
			{
				Window.OnShowModal = null;
			}
			// With '=' and a character column, the value is quoted after the column name.
			Assert.Equal("PRIEZVISKO = 'Novák'", G.PodmHladaj);
			// HladajBUTTON is left empty after btnHladaj.
			Assert.Equal("", G.HladajBUTTON);
		}

		// sort: "Zruš index" in IndexOkno drops the order
		[Fact]
		public void Index_zrus_triedenie()
		{
			G.PodmTried = "priezvisko";
			KedSaUkaze<IndexOkno>(w => w.PressButton("btnZrusIndex"));
			try
			{
				var okno = new IndexOkno(G.oShellOkno);
				okno.SetText();
				okno.Show();
			}
			finally
			{
				Window.OnShowModal = null;
			}
			// Cancelling the order leaves the marker "_Zrus_index" in PodmTried, not an empty
			// string.
			Assert.Equal("_Zrus_index", G.PodmTried);
		}

		// street register: a new street through CisUlicOkno goes to cisulic
		[Fact]
		public void CisUlic_nova_ulica()
		{
			// The modulo keeps the name short; a rerun that repeats the suffix makes the count 2
			// and fails.
			string cUlica = "Testovacia " + (DateTime.Now.Ticks % 100000);
			var okno = new CisUlicOkno(G.oShellOkno, __Usual._NIL, __Usual._NIL, __Usual._NIL);
			okno.PressButton("btnPridat");
			okno.GetControl("Ulica").TextValue = cUlica;
			okno.GetControl("psc").TextValue = "81101";
			okno.GetControl("Mesto").TextValue = "Bratislava";
			okno.PressButton("btnOk");
			okno.EndWindow();
			// Exactly one row: the new street was written once.
			Assert.Equal(1, Pocet("cisulic", "rtrim(ulica)='" + cUlica + "'"));
		}

		// the delivery districts (CisUlicOkno "rajon", the card's "Rajóny"): "Upraviť" on the first row (Obchodná,
		// district 2) and the new house numbers go to doruc_rajon
		[Fact]
		public void CisUlic_rajon_uprava()
		{
			var shell = (ShellOkno)G.oShellOkno;
			try
			{
				DapSession.Run(() =>
				{
					var okno = new CisUlicOkno(G.oShellOkno, __Usual._NIL, __Usual._NIL, "rajon");
					okno.PressButton("btnUpravit");
					okno.GetControl("psc").TextValue = "1-70";
					okno.PressButton("btnOk");
					okno.EndWindow();
				});
				// Only the first row, Obchodná in district 2, is changed.
				Assert.Equal(1, Pocet("doruc_rajon", "ulica='Obchodná' and cislo='1-70' and rajon='2'"));
			}
			finally
			{
				// The demo's house numbers are put back and committed, because the next test's
				// constructor rolls back anything pending.
				shell.StmtExec("update doruc_rajon set cislo='1-60' where ulica='Obchodná'");
				shell.Commit();
			}
		}

		// coefficient list: the list window (as Parametre opens it) adds a coefficient through CisKoefDlg ("Pridať");
		// a second one with the same code and kind is refused
		[Fact]
		public void CisKoef_novy_koeficient_a_duplicita()
		{
			// A fresh kind per run, so the first insert never meets an existing code and kind.
			string cDruh = (DateTime.Now.Ticks % 100000).ToString();
			G.G_SKRATKA = "BYT";
			var pnl = new CisKoefPnl(G.oShellOkno);
			G.oMainWindow = pnl;
			pnl.Show();
			// Each call opens and fills a new dialog with the same code and kind, so the second
			// call is the duplicate.
			Func<CisKoefDlg> novy = () =>
			{
				((ListView)pnl.GetControl("CisKoefList")).SelectItem(1);      // a person marks a row, then "Pridať"
				pnl.PressButton("btnPridat");
				var dlg = Window.OpenWindows.OfType<CisKoefDlg>().Last();
				dlg.GetControl("AbbreviationEdit").TextValue = "BYT";
				dlg.GetControl("KindEdit").TextValue = cDruh;
				dlg.GetControl("Popis").TextValue = "test p008";
				foreach (var c in new[] { "Percent75Edit", "BaseRateEdit", "pPodn", "ResidentRateEdit", "pPerc", "param1", "param2" })
					dlg.GetControl(c).Value = 1.5;
				return dlg;
			};
			novy().PressButton("btnOk");
			Assert.Equal(1, Pocet("koef", G.G_RokPodmienka + " and skratka='BYT' and rtrim(druh)='" + cDruh + "'"));
			bool lPred = G.G_OznamyCezOZT;
			// With G_OznamyCezOZT false, the refusal's text is read back from OZT_BUF. OZT_BUF is
			// emptied first so only this attempt's message counts.
			G.G_OznamyCezOZT = false;
			G.OZT_BUF = "";
			try
			{
				var druhy = novy();
				druhy.PressButton("btnOk");
				// The refused dialog is closed here, since its OK did not end it.
				druhy.EndWindow();
			}
			finally
			{
				G.G_OznamyCezOZT = lPred;
				pnl.EndWindow();
			}
			Assert.Contains("Zadaný koeficient už existuje", G.OZT_BUF);
			// Still one row: the duplicate was not written.
			Assert.Equal(1, Pocet("koef", G.G_RokPodmienka + " and skratka='BYT' and rtrim(druh)='" + cDruh + "'"));
		}

		// instalment calendar templates: "Nová veta" adds a template, its edit window writes the name and the dates
		[Fact]
		public void SplatkovyKalendar_nova_sablona()
		{
			string cPopis = "kalendar p008 " + (DateTime.Now.Ticks % 100000);
			// "Nová veta" inserts the row at once, before its edit window is confirmed, so the
			// count grows before OK.
			int nPred = Pocet("splatkovykalendar", "1=1");
			var server = new SQLSelect("select * from splatkovykalendar", G.oSpojenie1);
			server.Execute();
			var okno = new SplatkovyKalendar(G.oShellOkno, __Usual._NIL, server, __Usual._NIL);
			okno.ChooseMenuItem("Rôzne_Nová_veta");
			Assert.Equal(nPred + 1, Pocet("splatkovykalendar", "1=1"));
			// The edit window is the second SplatkovyKalendar, not the list that opened it.
			var oprava = Window.OpenWindows.OfType<SplatkovyKalendar>().Last(w => w != okno);
			oprava.GetControl("popis").TextValue = cPopis;
			// Due dates are stored as day and month only.
			oprava.GetControl("datspl1").TextValue = "31.03.";
			oprava.ChooseMenuItem("OK");
			okno.EndWindow();
			Assert.Equal(1, Pocet("splatkovykalendar", "rtrim(popis)='" + cPopis + "'"));
		}

		// a template's edit window: ">>" past the last template stays on it, so the date typed in then is saved to it
		[Fact]
		public void SplatkovyKalendar_oprava_po_dopredu_za_poslednou()
		{
			string cPopis = "kalendar p008 dopredu " + (DateTime.Now.Ticks % 100000);
			var shell = (ShellOkno)G.oShellOkno;
			foreach (string c in new[] { "A", "B" })
				shell.StmtExec("insert into splatkovykalendar (tmst,ks,odkial,popis,datspl1) values ('T008-SK" + c + "','02','XXXXXXXXXX','" + cPopis + c + "',' ')");
			shell.Commit();
			try
			{
				DapSession.Run(() =>
				{
					var server = new SQLSelect("select * from splatkovykalendar where popis like '" + cPopis + "%' order by popis", G.oSpojenie1);
					server.Execute();
					var okno = new SplatkovyKalendar(G.oShellOkno, __Usual._NIL, server, __Usual._NIL);
					okno.ChooseMenuItem("Rôzne_Oprava");                      // on A
					var oprava = Window.OpenWindows.OfType<SplatkovyKalendar>().Last(w => w != okno);
					oprava.ChooseMenuItem("_Dopredu");                         // B, the last one
					oprava.ChooseMenuItem("_Dopredu");                         // past it: a tone, B stays shown
					oprava.GetControl("datspl1").TextValue = "30.09.";
					oprava.ChooseMenuItem("OK");
					okno.EndWindow();
				});
				// The date typed after the second ">>" landed on B, the last template.
				Assert.Equal(1, Pocet("splatkovykalendar", "tmst='T008-SKB' and datspl1='30.09.'"));
			}
			finally
			{
				// Committed so the next test's rollback can't bring the rows back.
				shell.StmtExec("delete from splatkovykalendar where tmst like 'T008-SK%'");
				shell.Commit();
			}
		}

		// the Excel exports as CSV (DaP.ini's EXCELCEZCSV=ano, read at the start): the print library's export of the
		// taxpayers writes its select with a header line to a .csv, handed to the program that opens it
		[Fact]
		public void SQLExportDoCSV_zapise_subor()
		{
			// The ini file's original text is kept so it can be written back unchanged.
			string cIni = Path.GetFullPath("DaP.ini"), cPovodny = File.ReadAllText(cIni);
			string cSubor = Path.Combine(Environment.GetEnvironmentVariable("DAP_DRIVES"), "c", "talmelor", "Poplatnici.csv");
			// An old export is removed so the check reads only this run's file.
			File.Delete(cSubor);
			DapSession.Run(() =>
			{
				try
				{
					File.AppendAllText(cIni, "EXCELCEZCSV=ano;\n");              // the person adds the line, starts the program again
					DapSession.Login(DapSession.Kod, DapSession.Heslo, () => new XApp().Start());
					// A snapshot of the open windows, so the print window this menu opens can be
					// told apart.
					var pred = Window.OpenWindows.ToArray();
					G.oEvidOkno.ChooseMenuItem("_Tlač");                            // Tlač, the export's row, Tlač
					var w = Window.OpenWindows.OfType<TalmelorOkno>().First(x => !pred.Contains(x));
					DapSession.KlikniRiadok(Window.OpenWindows.OfType<Sub_Form3>().Last(), "druhdokl", "EXPORT_POPLATNIKOV");
					w.PressButton("btntlac");
					w.EndWindow();
				}
				finally
				{
					// The ini is restored and the program logged in again, so later tests run
					// without the CSV setting.
					File.WriteAllText(cIni, cPovodny);
					DapSession.Login(DapSession.Kod, DapSession.Heslo, () => new XApp().Start());
				}
			});
			// A semicolon-separated header; the case is ignored.
			Assert.StartsWith("RODCIS;PRIEZVISKO;ULICA;PSC;NAZOV;ICO;DIC;", File.ReadAllText(cSubor).ToUpperInvariant());
			// The program hands the file to the shell; each such call is recorded in
			// out/run/ShellExecute.txt.
			Assert.Contains("Poplatnici.csv", File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("DAP_DRIVES"), "out", "run", "ShellExecute.txt")));
		}

		// batch recalculation of arrears: the payments of kind 9 are summed into the arrears row, the rest is
		// arrears - overpayment - payments
		[Fact]
		public void AktualizujNedoplatok_zvysok_po_uhradach()
		{
			var shell = (ShellOkno)G.oShellOkno;
			string ks = RT.AsString(G.G_INDKS[0]).Trim();
			// The payment's kspopl depends on the year and on G_DANZNEHN, so it matches what the
			// recalculation looks for.
			string kspopl = RT.Val(G.G_ROK) >= 2013 && G.G_DANZNEHN ? "02" : ks;
			// Taxpayer 99901 is cleared first so reruns start clean. Arrears are 100 with an
			// overpayment of 10. There is one payment of kind 9 (30) and one of kind 1 (5).
			foreach (var cStmt in new[]
			{
				"delete from nedopl where rodcis=99901",
				"delete from " + G.G_DBUHRADY + " where rodcis=99901",
				"insert into nedopl (rodcis,rodcis1,ks,a_rok,nedopl,preplatok,uhrady,zvysok) values (99901,0,'" + ks + "','" + G.G_ROK + "',100,10,0,0)",
				"insert into " + G.G_DBUHRADY + " (rodcis,rodcis1,suma,druh,kspopl,datprev) values (99901,0,30,'9','" + kspopl + "','01.02." + G.G_ROK + "')",
				"insert into " + G.G_DBUHRADY + " (rodcis,rodcis1,suma,druh,kspopl,datprev) values (99901,0,5,'1','" + kspopl + "','01.02." + G.G_ROK + "')",
			})
				Assert.True((bool)shell.StmtExec(cStmt), cStmt);
			shell.Commit();
			bool lTrigger = G.G_Trigger, lView = G.G_SumyCezVIEW;
			// Triggers and view sums are switched off, so AktualizujNedoplatok computes the row
			// itself.
			G.G_Trigger = false;
			G.G_SumyCezVIEW = false;
			try
			{
				shell.AktualizujNedoplatok(99901);
			}
			finally
			{
				G.G_Trigger = lTrigger;
				G.G_SumyCezVIEW = lView;
			}
			// Only the kind 9 payment counts: 30, not 35.
			Assert.Equal(30, (double)U.SelectValueNumeric("nedopl", "uhrady", "rodcis=99901"), 6);
			// 100 - 10 - 30 = 60.
			Assert.Equal(60, (double)U.SelectValueNumeric("nedopl", "zvysok", "rodcis=99901"), 6);
		}

		// a 2013 property-tax payment is split among flats, buildings and land in the ratio of their tax (start of the day)
		[Fact]
		public void RozdelenieUhrad2013_rozdeli_platbu_podla_dane()
		{
			var shell = (ShellOkno)G.oShellOkno;
			string cRok = G.G_ROK;
			// Flats carry tax 30, land 10, buildings none. The payment is 20, and its tmst is
			// unique per run.
			foreach (var cStmt in new[]
			{
				"delete from byt" + cRok + " where rodcis=99902",
				"delete from stavby" + cRok + " where rodcis=99902",
				"delete from pozemky" + cRok + " where rodcis=99902",
				"delete from " + G.G_DBUHRADY + " where rodcis=99902",
				"insert into byt" + cRok + " (rodcis,p_dan) values (99902,30)",
				"insert into pozemky" + cRok + " (rodcis,p_dan) values (99902,10)",
				"insert into " + G.G_DBUHRADY + " (tmst,rodcis,rodcis1,suma,druh,kspopl,datprev) values ('p008 " + DateTime.Now.Ticks + "',99902,0,20,'1','02','01.03." + cRok + "')",
			})
				Assert.True((bool)shell.StmtExec(cStmt), cStmt);
			shell.Commit();
			bool lDzn = G.G_DANZNEHN, lCit = G.G_IbaCitanie;
			G.G_DANZNEHN = true;
			G.G_IbaCitanie = false;
			try
			{
				Assert.True((bool)U.RozdelenieUhrad2013(true));
			}
			finally
			{
				G.G_DANZNEHN = lDzn;
				G.G_IbaCitanie = lCit;
			}
			// 20 × 30 / 40 = 15.
			Assert.Equal(15, (double)U.SelectValueNumeric(G.G_DBUHRADY, "byty", "rodcis=99902"), 6);
			// With no building tax, nothing goes to buildings.
			Assert.Equal(0, (double)U.SelectValueNumeric(G.G_DBUHRADY, "stavby", "rodcis=99902"), 6);
			// 20 × 10 / 40 = 5.
			Assert.Equal(5, (double)U.SelectValueNumeric(G.G_DBUHRADY, "pozemky", "rodcis=99902"), 6);
		}

		// the recalculations do nothing in read-only mode
		[Fact]
		public void AktualizujVsetko_v_rezime_iba_citanie_nic()
		{
			bool lPred = G.G_IbaCitanie, lPar = G.GParovaniePreIbaCitanie;
			G.G_IbaCitanie = true;
			// Both read-only globals are fixed here and restored in finally.
			G.GParovaniePreIbaCitanie = false;
			try
			{
				// It returns false without recalculating.
				Assert.False((bool)((ShellOkno)G.oShellOkno).AktualizujVsetko(99901));
			}
			finally
			{
				G.G_IbaCitanie = lPred;
				G.GParovaniePreIbaCitanie = lPar;
			}
		}

		// ABC split: the surname decides the clerk group (pom_ind) of the taxpayer, written to the register
		[Fact]
		public void RozdelenieABC_priezvisko_urci_skupinu()
		{
			// Row n is group n: a start and an end of the first range, and an optional second
			// range.
			G.aRozdelenieABC = new __Array(new __Usual[]
			{
				new __Array(new __Usual[] { "A", "FZZ", "", "" }),
				new __Array(new __Usual[] { "G", "MZZ", "", "" }),
				new __Array(new __Usual[] { "N", "RZZ", "", "" }),
				new __Array(new __Usual[] { "S", "ZZZ", "Ž", "ŽZZ" }),
			});
			// NOVÁK falls in N..RZZ, which is group 3, and not in group 1.
			Assert.True(U.Podmienka_Pom_ind("NOVÁK", 3, "RozdelenieABCPreRodcis_2022"));
			Assert.False(U.Podmienka_Pom_ind("NOVÁK", 1, "RozdelenieABCPreRodcis_2022"));
			Assert.True(U.Podmienka_Pom_ind("FERENC", 1, "RozdelenieABCPreRodcis_2022"));
			Assert.True(U.Podmienka_Pom_ind("GAŠPAR", 2, "RozdelenieABCPreRodcis_2022"));
			Assert.True(U.Podmienka_Pom_ind("ŽIAK", 4, "RozdelenieABCPreRodcis_2022"));      // the second range of the group

			// The first taxpayer whose surname starts with A to Z, so some group matches.
			int nRodcis = (int)U.SelectValueNumeric("evidpopl", "min(rodcis)", "rodcis>0 and upper(left(priezvisko,1)) between 'A' and 'Z'");
			string cPriezvisko = ((string)U.SelectValueString("evidpopl", "priezvisko", "rodcis=" + nRodcis)).ToUpperInvariant();
			// The expected group comes from the same rule: the first group that matches.
			int nOcakavana = Enumerable.Range(1, 4).First(n => U.Podmienka_Pom_ind(cPriezvisko, n, "RozdelenieABCPreRodcis_2022"));
			int nPovodna = (int)U.SelectValueNumeric("evidpopl", "pom_ind", "rodcis=" + nRodcis);
			string cPred = G.G_PODMIENKA;
			G.G_PODMIENKA = "pom_ind=" + nOcakavana;
			int nZapisana;
			try
			{
				U.AssignPomIndForRodcis(nRodcis);
				nZapisana = (int)U.SelectValueNumeric("evidpopl", "pom_ind", "rodcis=" + nRodcis);
			}
			finally
			{
				G.G_PODMIENKA = cPred;
				var shell = (ShellOkno)G.oShellOkno;
				// The taxpayer's original group is written back and committed, so the next test's
				// rollback can't undo it.
				shell.StmtExec("update evidpopl set pom_ind=" + nPovodna + " where rodcis=" + nRodcis);
				shell.Commit();
			}
			Assert.Equal(nOcakavana, nZapisana);
		}

		// the input dialog fdialog1 hands what was typed to its caller (CLIP_DIALOG1)
		[Fact]
		public void Fdialog1_vrati_zadanu_hodnotu()
		{
			KedSaUkaze<Dialog1>(w =>
			{
				w.GetControl("theSingleLineEdit1").TextValue = "12345";
				w.PressButton("btnOK");
			});
			try
			{
				U.fdialog1("Zadaj", "Hodnota");
			}
			finally
			{
				Window.OnShowModal = null;
			}
			// Trimmed: what comes back may be padded.
			Assert.Equal("12345", ((string)G.CLIP_DIALOG1).Trim());
		}

		// two values (fdialog2) and an amount (fdialogsuma) come back to the caller; "Návrat" returns nothing
		[Fact]
		public void Fdialog2_a_fdialogsuma_vratia_zadane()
		{
			KedSaUkaze<DIALOG2>(w =>
			{
				w.GetControl("FirstEdit").TextValue = "01.01.2026";
				w.GetControl("SecondEdit").TextValue = "31.12.2026";
				w.PressButton("btnOK");
			});
			try
			{
				U.fdialog2("od", "do", "Obdobie");
				Assert.Equal("01.01.2026", (string)G.CLIP_DIALOG1);
				Assert.Equal("31.12.2026", (string)G.CLIP_DIALOG2);

				KedSaUkaze<DialogSuma>(w =>
				{
					w.GetControl("suma").TextValue = "150";
					w.PressButton("btnOK");
				});
				U.fdialogsuma("Suma", 0);
				Assert.Equal(150, G.NUM_DIALOG);
				// OK leaves "OK" in CLIP_DIALOG2 beside the amount.
				Assert.Equal("OK", (string)G.CLIP_DIALOG2);

				KedSaUkaze<DialogSuma>(w => w.PressButton("btnNavrat"));
				U.fdialogsuma("Suma", 0);
				// "Návrat" leaves the marker "_NAVRAT" instead of a value.
				Assert.Equal("_NAVRAT", (string)G.CLIP_DIALOG1);
			}
			finally
			{
				Window.OnShowModal = null;
			}
		}

		// InfoSQL: the diagnostic panel of a window's server shows the settings of the session
		[Fact]
		public void InfoSQL_ukaze_nastavenia()
		{
			var server = new SQLSelect("select * from evidpopl", G.oSpojenie1);
			server.Execute();
			U.InfoSQL(server, __Usual._NIL, true);
			var panel = G.oInfoPanel;
			Assert.Contains("Aktuálny rok=" + G.G_ROK, (string)panel.GetControl("MultiLineEdit1").TextValue);
			panel.EndWindow();
			server.Close();
		}

		// help: an .rtf help file of the program's help folder opens in RtfHelp; a missing Word help is reported
		[Fact]
		public void Help_rtf_v_RtfHelp_a_chybajuci_doc()
		{
			// The help folder under WorkDir is created if it is absent; a minimal RTF text is
			// enough.
			string cHelp = Path.Combine((string)XSharp.Core.Functions.WorkDir(), "help");
			Directory.CreateDirectory(cHelp);
			File.WriteAllText(Path.Combine(cHelp, "p008.rtf"), "{\\rtf1\\ansi Pomoc p008 text}");
			Assert.True((bool)U.btnHelp("p008.rtf"));
			var okno = Window.OpenWindows.OfType<RtfHelp>().Last();
			Assert.Equal("Help", okno.Caption);
			Assert.Contains("Pomoc p008", (string)okno.GetControl("rtfHelp").TextValue);
			okno.EndWindow();
			bool lPred = G.G_OznamyCezOZT, lThink = G.G_THINK;
			G.G_OznamyCezOZT = false;
			// Both message globals are switched off for the failing call and restored in finally;
			// OZT_BUF is emptied to hold only its message.
			G.G_THINK = false;
			G.OZT_BUF = "";
			try
			{
				Assert.False((bool)U.btnHelp("neexistuje_p008.doc"));
			}
			finally
			{
				G.G_OznamyCezOZT = lPred;
				G.G_THINK = lThink;
			}
			Assert.Contains("sa nenašiel", G.OZT_BUF);
		}

		// the info panel shows the text it is given
		[Fact]
		public void InfoPanel_ukaze_text()
		{
			var panel = new InfoPanel(G.oShellOkno);
			panel.Napln("Test", "riadok 1\r\nriadok 2");
			Assert.Contains("riadok 2", (string)panel.GetControl("MultiLineEdit1").TextValue);
			panel.PressButton("btnZobrazCezWrite");                 // the text goes to Write (another program: out/run)
			panel.EndWindow();
			string cDrives = Environment.GetEnvironmentVariable("DAP_DRIVES");
			Assert.Contains("notepad.txt", File.ReadAllText(Path.Combine(cDrives, "out", "run", "FileOpen.txt")));
		}
	}

	[Collection("DaP")]
	public class UtilitiesRules
	{
		public UtilitiesRules()
		{
			(G.oShellOkno as ShellOkno)?.Rollback();
		}

		// tax is cut down to cents, never rounded up
		[Fact]
		public void EuroOdsekni_odsekne_centy()
		{
			// Cut, not rounded: 12.349 gives 12.34.
			Assert.Equal(12.34, (double)U.EuroOdsekni(12.349), 6);
			Assert.Equal(12.34, (double)U.EuroOdsekni(12.34), 6);
			// Negative amounts are cut toward zero: -5.109 gives -5.1, not -5.11.
			Assert.Equal(-5.1, (double)U.EuroOdsekni(-5.109), 6);
		}

		// instalments: above the limit the tax is split over the instalment dates, the first takes the cents
		[Fact]
		public void ZistiSumy1_rozdeli_dan_na_splatky()
		{
			// One limit per kind: 33 for F and 700 for P. Two due dates are set and the third and
			// fourth are empty, so at most two instalments.
			G.G_FLIMIT = new __Array(new __Usual[] { 33 });
			G.G_PLIMIT = new __Array(new __Usual[] { 700 });
			G.G_DATSPL1 = new __Array(new __Usual[] { "31.05." });
			G.G_DATSPL2 = new __Array(new __Usual[] { "31.08." });
			G.G_DATSPL3 = new __Array(new __Usual[] { "" });
			G.G_DATSPL4 = new __Array(new __Usual[] { "" });
			Assert.True((bool)U.ZistiSumy1(100.01, "F", true));
			Assert.Equal("2", G.G_PocetSpl);
			// 100.01 / 2 = 50.005. The first instalment takes the cent (50.01) and the second gets
			// 50.00.
			Assert.Equal(50.01, (double)G.G_SUMASPL[0], 6);
			Assert.Equal(50.00, (double)G.G_SUMASPL[1], 6);
			// 100.01 is under P's limit of 700, so it is one instalment.
			Assert.True((bool)U.ZistiSumy1(100.01, "P", true));      // a legal person under its limit pays at once
			Assert.Equal("1", G.G_PocetSpl);
			Assert.Equal(100.01, (double)G.G_SUMASPL[0], 6);
		}
	}
}
