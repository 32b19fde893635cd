// Tests of part 002 (the parameters window ParamOkno, the PARAMSAMO list, the year carry-over, GDPR): one test per job
// of the part, through the program's own code as the register's menu item Rôzne_Parametre reaches it (the window is
// modal: the test acts while it is shown, as a person would), then rules and error paths of the same code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using XSharp;
using Tests.Common;
using G = Global.Functions;
using RT = XSharp.RT.Functions;

namespace Tests.ParametrePart
{
	/// <summary>
	/// xUnit runs the tests of one collection one after another, so these tests never share the
	/// program's globals, its windows or the database rows at the same time.
	/// </summary>
	[Collection("DaP")]
	public class ParametreTests
	{
		// ---- helpers: the database through the program's connection, the window as the menu opens it ----

		static VO.SQLConnection Spojenie => G.oSpojenie1;

		/// <summary>
		/// Returns the first column of the first row, or null when the query returns no row.
		/// </summary>
		static object Hodnota(string sql)
		{
			var s = new VO.SQLSelect(sql, Spojenie);
			s.Execute();
			object v = s.EoF ? null : __Usual.ToObject(s.FIELDGET(1));
			s.Close();
			// The runtime's float is turned into a double so that the helpers below and the
			// asserts work on plain numbers.
			return v is __Float f ? (double)f : v;
		}

		/// <summary>
		/// A missing row reads as empty text, and so does a null value.
		/// </summary>
		static string Text(string sql) => (Hodnota(sql) ?? "").ToString().Trim();
		static double Suma(string sql) => Convert.ToDouble(Hodnota(sql) ?? 0.0);
		/// <summary>
		/// The argument follows "from": a table with an optional where clause, or a derived table
		/// written as "(select ...) x".
		/// </summary>
		static int Pocet(string sql) => Convert.ToInt32(Hodnota("select count(*) from " + sql));
		/// <summary>
		/// The invariant culture keeps the decimal point whatever the machine's locale is, and
		/// every value is rounded to cents, so 10.004 and 10.0 both read "10.00".
		/// </summary>
		static string Kusy(double[] a) => string.Join(" ", a.Select(x => x.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)));

		static bool Prikaz(string sql)
		{
			// The command runs through the shell window. It is committed when it succeeds and
			// rolled back when it fails, and the caller gets which of the two happened.
			bool ok = (bool)RT.Send(G.oShellOkno, "StmtExec", sql);
			RT.Send(G.oShellOkno, ok ? "Commit" : "Rollback");
			return ok;
		}

		// opens ParamOkno through the register's menu item (EvidOkno.Rôzne_Parametre) and runs the person's part while it
		// is shown; returns the message boxes shown meanwhile
		static List<string> VOkne(Action<ParamOkno> akcia, Action<VO.Window> ineOkno = null)
		{
			Exception chyba = null;
			bool otvorene = false;
			List<string> boxy = null;
			DapSession.Run(() =>
			{
				var pred = VO.Window.OnShowModal;
				// Only the first ParamOkno shown gets the person's part. Other modal windows go to
				// ineOkno when one is given, and otherwise to the handler that was there before.
				VO.Window.OnShowModal = w =>
				{
					if (w is ParamOkno p && !otvorene)
					{
						otvorene = true;
						// Exceptions are kept rather than thrown inside the modal loop. They are
						// thrown again at the end of VOkne, after the hook is put back.
						try { akcia(p); } catch (Exception e) { chyba = e; }
					}
					else if (ineOkno != null)
					{
						try { ineOkno(w); } catch (Exception e) { chyba = e; }
					}
					else
					{
						pred?.Invoke(w);
					}
				};
				try
				{
					boxy = DapSession.BoxesOf(() => G.oEvidOkno.ChooseMenuItem("Rôzne_Parametre"));
				}
				finally
				{
					// The hook is put back even when the menu item throws, so later tests see the
					// usual handler.
					VO.Window.OnShowModal = pred;
				}
			});
			// Without this check, a window that never opened would let the action's asserts pass
			// without running.
			Assert.True(otvorene, "ParamOkno was not shown");
			if (chyba != null)
			{
				// The exception is thrown again with its original stack trace.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(chyba).Throw();
			}
			return boxy;
		}

		/// <summary>
		/// A missing control fails here with its name, not later as a null reference.
		/// </summary>
		static VO.Control C(VO.Window w, string meno) => w.GetControl(meno) ?? throw new InvalidOperationException("no control " + meno);

		static string DennyKod()
		{
			string d = RT.DToC(G.GToDay);
			// The digits of the DToC text are summed, skipping positions 2 and 5, where the
			// separators of the day.month.year form used by these tests stand. A sum of 7 gives
			// "trim07". The largest possible sum is 8 × 9 = 72, which still fits in two digits.
			int n = new[] { 0, 1, 3, 4, 6, 7, 8, 9 }.Sum(i => d[i] - '0');
			return "trim" + n.ToString("00");
		}

		// ---- open the parameters window, save the PAR flags (WriteParamMem: into the user's KODY row, read back at
		// the next start by VyberPristup; the user's list of fee codes G_INDKS stays as it was) ----

		[Fact]
		public void OtvorenieAUlozenieParametrov()
		{
			bool genrpt = G.G_PAR_GENRPT, euro = G.GEuro;
			// The fee codes are kept as text, so the test can show that saving the flags leaves
			// this list unchanged.
			string indks = string.Join(",", Enumerable.Range(0, (int)RT.ALen(G.G_INDKS)).Select(i => RT.AsString(G.G_INDKS[i])));
			string stlpce = "genrpt,euro,priamy_zapis,typvymeru,prenosnedopl", kde = " from kody where " + G.G_CCODE_podmienka;
			// The five columns are read as one comma-joined text. The restore splits that text on
			// ',', so it only works while no saved value contains a comma.
			string kody = Text("select " + stlpce.Replace(",", "||','||") + kde);
			string caption = null;
			bool zatvorene = false;
			try
			{
				VOkne(p =>
				{
					caption = p.Caption;
					Assert.Equal(G.G_PAR_GENRPT, (bool)C(p, "GenerateReportCheck").Value);
					Assert.Equal(G.GEuro, (bool)C(p, "chkeurodual").Value);
					p.PressButton("GenerateReportCheck");
					p.PressButton("chkeurodual");
					p.PressButton("btnOK");
					// This is checked while still inside the action: after OK, the window must
					// already be gone from the open windows.
					zatvorene = !VO.Window.OpenWindows.Contains(p);
				});
				Assert.Contains("Formát:" + RT.AsString(G.G_FORMAT[0]), caption);
				Assert.True(zatvorene);
				Assert.Equal(!genrpt, G.G_PAR_GENRPT);
				Assert.Equal(!euro, G.GEuro);
				Assert.Equal(indks, string.Join(",", Enumerable.Range(0, (int)RT.ALen(G.G_INDKS)).Select(i => RT.AsString(G.G_INDKS[i]))));
				Assert.Equal(genrpt ? ".F." : ".T.", Text("select genrpt" + kde));
				Assert.Equal(euro ? ".F." : ".T.", Text("select euro" + kde));
				// The flags are set back in memory before the relogin. If they still read flipped
				// afterwards, the values came from the KODY row.
				G.G_PAR_GENRPT = genrpt;
				G.GEuro = euro;
				Assert.True(DapSession.Relogin());
				Assert.Equal(!genrpt, G.G_PAR_GENRPT);
				Assert.Equal(!euro, G.GEuro);
			}
			finally
			{
				var h = kody.Split(',');
				// Each saved value is written back to its own column, matched by position in
				// stlpce.
				DapSession.Run(() => Prikaz("update kody set " + string.Join(",", stlpce.Split(',').Select((c, i) => c + "='" + h[i] + "'")) + " where " + G.G_CCODE_podmienka));
				DapSession.Relogin();
			}
		}

		// ---- the user's password: the old one must be right ----

		[Fact]
		public void ZmenaHesla_ZlePovodneOdmietnute()
		{
			string predtym = G.SQL_HESLO, kodPredtym = G.SQL_KOD, heslo = DapSession.Heslo;
			G.SQL_HESLO = heslo;     // as after the login (SpracujZnovuIni, after a PARAMSAMO change, reads them again from DaP.ini)
			G.SQL_KOD = DapSession.Kod;
			// The stored, ciphered password is kept so it can be written back. Quotes in it are
			// doubled in the finally block.
			string ulozene = Text("select heslo from kody where kod='" + DapSession.Kod + "'");
			try
			{
				var boxy = VOkne(p =>
				{
					p.PressButton("btnZmenaHesla");
					Assert.True(C(p, "OldHeslo").IsEnabled());
					C(p, "OldHeslo").TextValue = "zle-heslo";
					p.PressButton("btnOKOldHeslo");
					// A wrong old password must leave the new-password field disabled.
					Assert.False(C(p, "NewHeslo").IsEnabled());
					C(p, "OldHeslo").TextValue = heslo;
					p.PressButton("btnOKOldHeslo");
					Assert.True(C(p, "NewHeslo").IsEnabled());
					C(p, "NewHeslo").TextValue = "nove2027";
					p.PressButton("btnOKNewHeslo");
				});
				Assert.Contains(boxy, b => b.Contains("Nesprávne zadané pôvodné heslo."));
				Assert.Contains(boxy, b => b.Contains("Heslo bolo zmenené."));
				Assert.Equal("nove2027", G.SQL_HESLO);
				// The stored value must be the ciphered new password. Both sides are trimmed
				// because Text trims.
				Assert.Equal(((string)global::Utilities.Functions.Zakryptuj("nove2027")).Trim(), Text("select heslo from kody where kod='" + G.SQL_KOD + "'"));
			}
			finally
			{
				G.SQL_HESLO = predtym;
				G.SQL_KOD = kodPredtym;
				DapSession.Run(() => Prikaz("update kody set heslo='" + ulozene.Replace("'", "''") + "' where kod='" + DapSession.Kod + "'"));
			}
		}

		// ---- the user's card ----

		[Fact]
		public void ZmenaKartyPouzivatela()
		{
			string telefon = Text("select telefon from kody where tmst='" + G.G_KODY_TMST + "'");
			try
			{
				var boxy = VOkne(p =>
				{
					Assert.Equal(telefon, ((string)C(p, "telefon").Value).Trim());
					C(p, "telefon").TextValue = "0905 000 111";
					p.PressButton("btnZmenaKody");
				});
				Assert.Contains(boxy, b => b.Contains("Zmena v KODY bola vykonaná"));
				Assert.Equal("0905 000 111", Text("select telefon from kody where tmst='" + G.G_KODY_TMST + "'"));
			}
			finally
			{
				DapSession.Run(() => Prikaz("update kody set telefon='" + telefon + "' where tmst='" + G.G_KODY_TMST + "'"));
			}
		}

		// ---- PARAMSAMO: add, edit (checked against ReadPARAMSAMO's codes and values), delete ----

		static int Riadok(VO.ListView l, string kod)
		{
			// List items are numbered from 1. The function returns 0 when the code is not in the
			// list.
			for (int i = 1; i <= l.ItemCount; i++)
			{
				var it = (VO.ListViewItem)__Usual.ToObject(l.GetItemAttributes(i));
				if (((string)it.GetText(new __Symbol("KOD"))).Trim() == kod) return i;
			}
			return 0;
		}

		/// <summary>
		/// Every press of Pridat or Upravit opens a new dialog, and the newest one is the one in
		/// use.
		/// </summary>
		static ParamSamoDlg Dialog() => VO.Window.OpenWindows.OfType<ParamSamoDlg>().Last();

		[Fact]
		public void ParamSamo_PridanieUpravaVymazanie()
		{
			string podm = "a_rok='" + G.G_ROK + "' and kod='dovyrub'";
			try
			{
				// The row is removed first, so adding it raises the item count by exactly one.
				DapSession.Run(() => Prikaz("delete from paramsamo where " + podm));
				List<string> boxy = null;
				VOkne(p =>
				{
					p.PressButton("btnParamsamo");
					// The PARAMSAMO list opens as the main window, not as a modal window, so it is
					// reached through G.oMainWindow.
					var pnl = (ParamSamoPnl)G.oMainWindow;
					var list = (VO.ListView)C(pnl, "CiselnikList");
					int n = list.ItemCount;
					// The message boxes of the PARAMSAMO steps are collected here. The list that
					// VOkne returns is not used in this test.
					boxy = DapSession.BoxesOf(() =>
					{
						// add: a code the list of allowed codes knows, with a value it allows
						pnl.PressButton("btnPridat");
						var dlg = Dialog();
						((VO.ComboBox)C(dlg, "kod")).Value = "dovyrub";
						C(dlg, "hodnota").TextValue = "a";
						C(dlg, "popis").TextValue = "dovyrubenie";
						dlg.PressButton("btnOk");
						Assert.Equal(n + 1, list.ItemCount);
						// edit: a value the code does not allow is refused, an allowed one is saved
						list.SelectItem(Riadok(list, "dovyrub"));
						pnl.PressButton("btnUpravit");
						dlg = Dialog();
						Assert.Equal("dovyrub", ((string)C(dlg, "kod").Value).Trim());
						C(dlg, "hodnota").TextValue = "x";
						dlg.PressButton("btnOk");
						// The refused value leaves the stored 'a' unchanged.
						Assert.Equal("a", Text("select hodnota from paramsamo where " + podm));
						C(dlg, "hodnota").TextValue = "n";
						dlg.PressButton("btnOk");
						Assert.Equal("n", Text("select hodnota from paramsamo where " + podm));
						// a code that is not in the list of allowed codes is refused
						pnl.PressButton("btnPridat");
						dlg = Dialog();
						((VO.ComboBox)C(dlg, "kod")).Value = "neznamy_kod";
						C(dlg, "hodnota").TextValue = "a";
						dlg.PressButton("btnOk");
						Assert.Equal(0, Pocet("paramsamo where a_rok='" + G.G_ROK + "' and kod='neznamy_kod'"));
						// After a refusal the dialog stays open, so it is closed here.
						dlg.PressButton("btnOpustit");
						// delete
						list.SelectItem(Riadok(list, "dovyrub"));
						pnl.PressButton("btnVymazat");
						Assert.Equal(n, list.ItemCount);
						pnl.PressButton("btnOpustit");
					});
				});
				Assert.Contains(boxy, b => b.Contains("môže byť a,n"));
				Assert.Contains(boxy, b => b.Contains("neexistuje v číselníku povolených kódov"));
				Assert.Equal(0, Pocet("paramsamo where " + podm));
			}
			finally
			{
				DapSession.Run(() =>
				{
					Prikaz("delete from paramsamo where " + podm + " or kod='neznamy_kod'");
					// PARAMSAMO is read again so the globals match the table once the test rows
					// are gone.
					global::Parametre.Functions.ReadPARAMSAMO();
				});
			}
		}

		// ---- year carry-over: assessments (January/February only) and arrears into the new year's tables ----

		[Fact]
		public void PrenosPredpisu_DoNovehoRoku()
		{
			var dnes = G.GToDay;
			// The old year's table name is the new one with its year text replaced. Every
			// occurrence of that year text in the name is replaced.
			string nova = RT.AsString(G.G_FORMAT[0]), stara = nova.Replace(G.G_ROK, G.G_ROK_PREDCH);
			// A row counts as carried when its tmst also appears in the old year's table.
			string prenesene = nova + " where tmst in (select tmst from " + stara + ")";
			// Only old rows with rodcis > 0 are expected to be carried.
			int stare = Pocet(stara + " where rodcis>0"), predtym = Pocet(prenesene);
			try
			{
				// in December the carry-over is refused
				G.GToDay = RT.CToD("10.12." + G.G_ROK);
				var boxy = VOkne(p => p.PressButton("btnPrenosPredpis"));
				Assert.Contains(boxy, b => b.Contains("povolený iba v mesiaci január alebo február"));
				Assert.Equal(predtym, Pocet(prenesene));
				// in January the old year's assessments come over, and the fee is marked as carried
				G.GToDay = RT.CToD("15.01." + G.G_ROK);
				boxy = VOkne(p => p.PressButton("btnPrenosPredpis"));
				Assert.Contains(boxy, b => b.Contains("úspešne vykonaný"));
				Assert.Equal(stare, Pocet(prenesene));
				Assert.Equal(".T.", Text("select blokuj from cispristup where " + G.G_RokPodmienka + " and format='" + RT.AsString(G.G_FORMAT_BEZ_ROK[0]) + "'"));
				// once more: the rows carried are deleted and carried again (no doubles)
				VOkne(p => p.PressButton("btnPrenosPredpis"));
				Assert.Equal(stare, Pocet(prenesene));
			}
			finally
			{
				// The program's "today" is put back even when an assert fails.
				G.GToDay = dnes;
				DapSession.Run(() =>
				{
					Prikaz("delete from " + nova + " where tmst in (select tmst from " + stara + ")");
					Prikaz("update cispristup set blokuj='.F.' where " + G.G_RokPodmienka);
				});
			}
		}

		// a property-tax user (G_DANZNEHN, group 2): flats, buildings and land come over together (PrenosPredpisDzn)
		[Fact]
		public void PrenosPredpisuDzn_ByStavbyPozemky()
		{
			var dnes = G.GToDay;
			bool dzn = G.G_DANZNEHN;
			var tabulky = new[] { G.G_DBBYT, G.G_DBSTAVBY, G.G_DBPOZEMKY };
			Func<string, string> stara = t => t.Replace(G.G_ROK, G.G_ROK_PREDCH);
			Func<string, string> prenesene = t => t + " where tmst in (select tmst from " + stara(t) + ")";
			try
			{
				G.G_DANZNEHN = true;          // the group (G_ROZDEL 2) is the demo user's, as its login reads it
				G.GToDay = RT.CToD("20.02." + G.G_ROK);
				var boxy = VOkne(p => p.PressButton("btnPrenosPredpis"));
				Assert.Contains(boxy, b => b.Contains("Prenos predpisu dane z nehnuteľností") && b.Contains("úspešne vykonaný"));
				for (int i = 0; i < tabulky.Length; i++)
				{
					// Each of the three tables must receive all of its old year's rows with rodcis
					// > 0.
					int stare = Pocet(stara(tabulky[i]) + " where rodcis>0");
					Assert.Equal(stare, Pocet(prenesene(tabulky[i])));
				}
				Assert.Equal(".T.", Text("select blokuj from cispristup where " + G.G_RokPodmienka + " and format='BYT'"));
				// pressed again: what was carried is deleted and carried once more
				VOkne(p => p.PressButton("btnPrenosPredpis"));
				Assert.Equal(Pocet(stara(tabulky[0]) + " where rodcis>0"), Pocet(prenesene(tabulky[0])));
			}
			finally
			{
				G.G_DANZNEHN = dzn;
				G.GToDay = dnes;
				DapSession.Run(() =>
				{
					foreach (var t in tabulky)
						Prikaz("delete from " + t + " where tmst in (select tmst from " + stara(t) + ")");
					Prikaz("update cispristup set blokuj='.F.' where " + G.G_RokPodmienka);
				});
			}
		}

		// "Prenos predpisu psov": the old year's dogs (pes, and the current rows of sub_pes, whose id the new year's table
		// numbers itself) into the new year; pressed again, the rows carried are deleted and carried once more
		[Fact]
		public void PrenosPredpisuPsov_PesASubPes()
		{
			// The dogs' sub-table is named after the dog table with a "sub_" prefix.
			string pes = G.G_DBPES, sub = "sub_" + G.G_DBPES;
			Func<string, string> stara = t => t.Replace(G.G_ROK, G.G_ROK_PREDCH);
			Func<string, string> prenesene = t => t + " where tmst in (select tmst from " + stara(t) + ")";
			try
			{
				var boxy = VOkne(p => p.PressButton("btnPrenosPredpisPes"));
				Assert.True(boxy.Any(b => b.Contains("Prenos predpisu psov") && b.Contains("úspešne vykonaný")), string.Join("\n", boxy));
				Assert.Equal(Pocet(stara(pes) + " where rodcis>0"), Pocet(prenesene(pes)));
				// Only the current rows (aktualny='A') of sub_pes are carried.
				Assert.Equal(Pocet(stara(sub) + " where aktualny='A' and rodcis>0"), Pocet(prenesene(sub)));
				Assert.True(Pocet(prenesene(sub)) > 0);
				Assert.Equal("labrador", Text("select plemeno from " + prenesene(sub)));
				VOkne(p => p.PressButton("btnPrenosPredpisPes"));
				Assert.Equal(Pocet(stara(pes) + " where rodcis>0"), Pocet(prenesene(pes)));
				// After the second press, every id in the sub-table appears only once.
				Assert.Equal(Pocet("(select distinct id from " + sub + ") x"), Pocet(sub));
			}
			finally
			{
				DapSession.Run(() =>
				{
					Prikaz("delete from " + pes + " where tmst in (select tmst from " + stara(pes) + ")");
					Prikaz("delete from " + sub + " where tmst in (select tmst from " + stara(sub) + ")");
					Prikaz("update cispristup set blokuj='.F.' where " + G.G_RokPodmienka);
				});
			}
		}

		[Fact]
		public void PrenosNedoplatkov_DoNovehoRoku_AKontrola()
		{
			// The process id in the copy's name keeps two runs in one database from using the same
			// table.
			string rok = "a_rok='" + G.G_ROK + "'", kopia = "p002_nedopl_" + System.Diagnostics.Process.GetCurrentProcess().Id;
			DapSession.Run(() =>
			{
				Prikaz("drop table if exists " + kopia);
				// The new year's arrears are copied aside. The finally block deletes that year's
				// rows and inserts this copy back; select * keeps the column order the same for
				// the insert.
				Assert.True(Prikaz("create table " + kopia + " as select * from nedopl where " + rok));
			});
			try
			{
				bool pred = true, po = false;
				var boxy = VOkne(p =>
				{
					// The check reads false before the carry-over and true after it.
					pred = (bool)p.KontrolaPrenosuNedoplatku(true);
					p.PressButton("btnKontrPrenosNedoplCezPorovnanieVymerov");
					p.PressButton("btnPrenosNedopl");
					po = (bool)p.KontrolaPrenosuNedoplatku(true);
					p.PressButton("btnKontrPrenosNedoplCezPorovnanieVymerov");
				});
				Assert.False(pred);
				Assert.True(po);
				Assert.Contains(boxy, b => b.Contains("Prevod nedoplatkov bol vykonaný"));
				// the per-taxpayer check: differences before the carry-over, none after
				var kontroly = boxy.Where(b => b.StartsWith("Kontrola prenosu zostatkov |")).ToList();
				// Two check messages are expected: one from before the carry-over and one from
				// after it.
				Assert.Equal(2, kontroly.Count);
				Assert.Contains("Počet rozdielov:", kontroly[0]);
				Assert.Contains("Zostatky sa rovnajú", kontroly[1]);
				string podm = rok + " and rtrim(ks)='02' and priezv=";
				// The old year's remaining tax must arrive as the arrears marked with the fee's
				// format name.
				Assert.Equal(Suma("select sum(zvysp_dan) from " + RT.AsString(G.G_FORMAT[0]).Replace(G.G_ROK, G.G_ROK_PREDCH)),
					Suma("select sum(nedopl) from nedopl where " + podm + "'" + RT.AsString(G.G_FORMAT_BEZ_ROK[0]) + "'"));
				// the old year's debts, each kind under its mark in the new year
				string stare = "a_rok='" + G.G_ROK_PREDCH + "' and rtrim(ks)='02'";
				// Each kind of the old year's debt is compared by its total, written as text in
				// cents, so sums that differ only below one cent still compare equal.
				string ocakavane = Kusy(new[] {
					Suma("select sum(zvysok) from nedopl where " + stare), Suma("select sum(zvysok) from pokuty where " + stare),
					Suma("select sum(urokzvysok) from urok where " + stare), Suma("select sum(zvysok) from penale where " + stare),
					Suma("select sum(zvysok) from dovpredpis where " + stare) });
				string prenesene = Kusy(new[] { "oldnedopl", "pokuty", "urok", "penale", "dovpredpis" }
					.Select(k => Suma("select sum(nedopl) from nedopl where " + podm + "'" + k + "'")).ToArray());
				Assert.True(ocakavane == prenesene, ocakavane + " / " + prenesene + "\n" + string.Join("\n", boxy));
				// If every total were zero, the comparison above would pass without anything
				// having been carried.
				Assert.NotEqual("0.00 0.00 0.00 0.00 0.00", prenesene);
				// Rows carried with a name must not have a zero remainder.
				Assert.Equal(0, Pocet("nedopl where " + rok + " and len(priezv)>0 and zvysok=0"));
				// once more: nothing to carry, the arrears are equal
				boxy = VOkne(p => p.PressButton("btnPrenosNedopl"));
				Assert.Contains(boxy, b => b.Contains("Prevod nedoplatkov nie je nutný"));
			}
			finally
			{
				DapSession.Run(() =>
				{
					Prikaz("delete from nedopl where " + rok);
					Prikaz("insert into nedopl select * from " + kopia);
					Prikaz("drop table " + kopia);
				});
			}
		}

		// ---- the carry-over checks: notes, E_SKRATKA and assessments of the two years ----

		[Fact]
		public void KontrolyPrenosu()
		{
			string nova = "e_skratka" + G.G_ROK_LAST, stara = "e_skratka" + G.G_ROK_PREDCH;
			string rozdel = G.G_ROZDEL.ToString();
			var boxy = VOkne(p =>
			{
				p.PressButton("btnKontrPrenosPoznamka");
				p.PressButton("btnKOntrola_Prenos_E_skratka");
				p.PressButton("btnKontrPrenosPredpis");   // not the property tax: nothing to check, the information window goes
				Assert.False(G.oInfoOkno.NativeForm.Visible, "the information window stays over the register");
			});
			Assert.Contains(boxy, b => b.Contains("Všetky poznámky sa rovnajú"));
			Assert.Contains(boxy, b => b.Contains("Kontrola E_Skratka") && b.Contains("Všetky záznamy sa rovnajú"));
			// a taxpayer of the old year missing in the new year's E_SKRATKA is reported
			DapSession.Run(() => Prikaz("delete from " + nova + " where rodcis=3 and ks='02' and rozdel=" + rozdel));
			try
			{
				boxy = VOkne(p => p.PressButton("btnKOntrola_Prenos_E_skratka"));
				// The report names rodcis and KS separated by two spaces.
				Assert.Contains(boxy, b => b.Contains("neexistujúce v " + nova) && b.Contains("3  02"));
			}
			finally
			{
				DapSession.Run(() => Prikaz("insert into " + nova + " select * from " + stara + " where rodcis=3 and ks='02' and rozdel=" + rozdel));
			}
		}

		// ---- ad-hoc SQL: only with the day's code ----

		[Fact]
		public void PrikazSQL_IbaSDennymKodom()
		{
			string komentar = Text("select komentar from kody where tmst='" + G.G_KODY_TMST + "'");
			string prikaz = " update kody set komentar='prikaz p002' where tmst='" + G.G_KODY_TMST + "'";
			int rodcis = G.G_RODCIS;
			// The Fenrevia and VS commands change pozn, so every taxpayer's note is saved and
			// later written back by rodcis.
			var pozn = new Dictionary<int, string>();
			DapSession.Run(() =>
			{
				var s = new VO.SQLSelect("select rodcis,pozn from evidpopl", Spojenie);
				s.Execute();
				while (!s.EoF) { pozn[Convert.ToInt32(__Usual.ToObject(s.FIELDGET(1)))] = RT.AsString(s.FIELDGET(2)); s.Skip(); }
				s.Close();
			});
			try
			{
				var boxy = VOkne(p =>
				{
					p.PressButton("btnEnable");
					// "trim00" is never the day's code: a day always has a nonzero digit, so the
					// sum is at least 1. This command must leave komentar unchanged.
					C(p, "MultiLinePrikaz").TextValue = "trim00" + prikaz;
					p.PressButton("btnPrikazSQL");
					Assert.Equal(komentar, Text("select komentar from kody where tmst='" + G.G_KODY_TMST + "'"));
					C(p, "MultiLinePrikaz").TextValue = DennyKod() + prikaz;
					p.PressButton("btnPrikazSQL");
					// "Príkaz Fenrevia" takes the day's code as well
					C(p, "MultiLinePrikaz").TextValue = DennyKod() + " update evidpopl set pozn='fenrevia p002' where rodcis=3";
					p.PressButton("btnPrikazFenrevia");
				});
				Assert.Contains(boxy, b => b.Contains("Nezadaný alebo nesprávny kód"));
				Assert.Equal("prikaz p002", Text("select komentar from kody where tmst='" + G.G_KODY_TMST + "'"));
				Assert.Equal(1, Pocet("evidpopl where pozn='fenrevia p002' and rodcis=3"));
				// "for the VS": the command is limited to the current taxpayer
				G.G_RODCIS = 2;
				boxy = VOkne(p =>
				{
					p.PressButton("btnEnable");
					C(p, "MultiLinePrikaz").TextValue = "update evidpopl set pozn='prikaz p002'";
					p.PressButton("btnPrikazVS");
				});
				Assert.True(1 == Pocet("evidpopl where pozn='prikaz p002'"), string.Join("\n", boxy));
				Assert.Equal(1, Pocet("evidpopl where pozn='prikaz p002' and rodcis=2"));
			}
			finally
			{
				G.G_RODCIS = rodcis;
				DapSession.Run(() =>
				{
					Prikaz("update kody set komentar='" + komentar + "' where tmst='" + G.G_KODY_TMST + "'");
					foreach (var r in pozn)
						Prikaz("update evidpopl set pozn='" + r.Value.Replace("'", "''") + "' where rodcis=" + r.Key);
				});
			}
		}

		// ---- database upkeep: the view of the attachments, E_SKRATKA, names without diacritics, the helper tables of the new year, coefficients ----

		[Fact]
		public void UdrzbaDatabazy_ViewPrilohaAESkratka()
		{
			string eskratka = G.G_DBESKRATKA;
			var bezAbc = new Dictionary<int, string>();
			DapSession.Run(() =>
			{
				var s = new VO.SQLSelect("select rodcis,priezv_bez_abc from evidpopl", Spojenie);
				s.Execute();
				while (!s.EoF) { bezAbc[Convert.ToInt32(__Usual.ToObject(s.FIELDGET(1)))] = RT.AsString(s.FIELDGET(2)); s.Skip(); }
				s.Close();
			});
			try
			{
				var boxy = VOkne(p =>
				{
					p.PressButton("btnEnable");
					p.PressButton("btnViewPriloha");
					p.PressButton("btnViewPredp");
					p.PressButton("NulujE_SKRATKA");
					Assert.Equal(0, Pocet(eskratka + " where " + G.G_KSPodmienka));
					p.PressButton("NastavE_SKRATKA");
					p.PressButton("btnDiakritika");
					p.PressButton("CreatePomTables");
					// The second press must find the tables already there and copy nothing. That
					// is why 2 messages are counted below.
					p.PressButton("CreatePomTables");
					p.PressButton("btnKoef");
					Assert.IsType<global::Utilities.CisKoefPnl>(G.oMainWindow);
					// The coefficients panel is closed so ParamOkno can finish.
					G.oMainWindow.EndWindow();
				});
				Assert.Equal("novakova", Text("select priezv_bez_abc from evidpopl where rodcis=1"));
				Assert.Equal("horvath", Text("select priezv_bez_abc from evidpopl where rodcis=2"));
				Assert.Contains(boxy, b => b.Contains("View bol vytvorený"));
				// The view PredpisPV must hold as many rows as the three tables together.
				Assert.Equal(Pocet(G.G_DBBYT) + Pocet(G.G_DBSTAVBY) + Pocet(G.G_DBPOZEMKY), Pocet("PredpisPV"));
				// the view lists the objects of the three tables by their kind (UNION: equal rows once)
				Assert.Equal(Pocet("(select distinct rodcis,parcela from " + G.G_DBBYT + ") x"), Pocet("(select distinct rodcis,parcela from PrilohaPV where typpril='Byt') x"));
				Assert.Equal(Pocet("(select distinct rodcis,parcela from " + G.G_DBPOZEMKY + ") x"), Pocet("(select distinct rodcis,parcela from PrilohaPV where typpril='Pozemok') x"));
				Assert.Equal(Pocet("(select distinct rodcis,parcela from " + G.G_DBSTAVBY + ") x"), Pocet("(select distinct rodcis,parcela from PrilohaPV where tried=2) x"));
				Assert.True(XSharp.Core.Functions.File(G.G_TEMP_TXT + "\\viewpril.txt"));
				Assert.Equal(Pocet("evidpopl"), Pocet(eskratka + " where " + G.G_KSPodmienka));
				// "Pomocné tabuľky": the previous year's browse tables of interest and penalties copied empty into the new year;
				// pressed again, the code finds them (sysobjects name='UROK_BROWSER...', regardless of case) and copies nothing
				Assert.Equal(2, boxy.Count(b => b.Contains("UROK_BROWSER" + G.G_ROK_LAST + ", PENALE_BROWSER" + G.G_ROK_LAST + " sú vytvorené")));
				Assert.DoesNotContain(boxy, b => b.Contains("into dbo."));
				// The tables are copied without rows.
				Assert.Equal(0, Pocet("urok_browser" + G.G_ROK_LAST) + Pocet("penale_browser" + G.G_ROK_LAST));
			}
			finally
			{
				DapSession.Run(() =>
				{
					Prikaz("drop table if exists urok_browser" + G.G_ROK_LAST + ", penale_browser" + G.G_ROK_LAST);
					Prikaz("drop view if exists PrilohaPV");
					Prikaz("drop view if exists PredpisPV");
					foreach (var r in bezAbc)
						Prikaz("update evidpopl set priezv_bez_abc='" + r.Value.Replace("'", "''") + "' where rodcis=" + r.Key);
				});
			}
		}

		// ---- GDPR: forgetting a person asks for the year and the user's password ----

		[Fact]
		public void GDPRZabudnutie_ZleHesloOdmietnute()
		{
			bool system = G.G_SYSTEM;
			try
			{
				// This flag shows the GDPR button, as the assert inside the window checks.
				G.G_SYSTEM = true;
				int gdpr = Pocet("gdpr");
				var boxy = VOkne(p =>
				{
					Assert.True(C(p, "btnGDPRZabudnutie").IsVisible());
					p.PressButton("btnGDPRZabudnutie");
				}, RokAHeslo("zle-heslo"));
				Assert.Contains(boxy, b => b.Contains("Neoprávnený prístup"));
				// A wrong password must add no GDPR note.
				Assert.Equal(gdpr, Pocet("gdpr"));
			}
			finally
			{
				G.G_SYSTEM = system;
			}
		}

		// ---- administrator's checks that name tables of other databases: Podrobná kontrola compares the totals of the
		// two years (db.schema.table, the user's schema), Prečísluj psov reads the dog register as .dbo.table ----

		[Fact]
		public void Spravca_PodrobnaKontrolaAPrecislujPsov()
		{
			// The dialog offers the older year's table as database.table.
			string stary = G.SQL_DATABAZA + "." + G.G_VYMERC.Replace(G.G_ROK, G.G_ROK_OLD), psy = "sub_" + G.G_DBPES;
			// The ids are read as int; porcis is written back by id in the finally block.
			var poradie = new Dictionary<int, int>();                  // the dogs' order numbers, put back afterwards
			DapSession.Run(() =>
			{
				var s = new VO.SQLSelect("select id, porcis from " + psy, Spojenie);
				for (s.Execute(); !s.EoF; s.Skip())
					poradie[(int)s.FIELDGET(1)] = (int)s.FIELDGET(2);
				s.Close();
			});
			try
			{
				var boxy = VOkne(p =>
				{
					p.PressButton("btnEnable");
					p.PressButton("BTN_PodrobnaKontrola");
					p.PressButton("btnPrecislujPes");
				}, w =>
				{
					Assert.IsType<DIALOG2>(w);
					Assert.Equal(stary, ((string)C(w, "FirstEdit").TextValue).Trim());
					C(w, "FirstEdit").TextValue = "archiv." + G.G_VYMERC.Replace(G.G_ROK, G.G_ROK_OLD);   // a table named in another database
					w.PressButton("btnOK");
				});
				Assert.Contains(boxy, b => b.StartsWith("Podrobná kontrola prenosu nedoplatkov | Žiadna rozdielna položka"));
				// Either the renumbering ran, or it found no duplicate porcis to renumber.
				Assert.Contains(boxy, b => b.StartsWith("Prečíslovanie | koniec") || b.StartsWith("Prečíslovanie | Pre zadanú tabuľku=" + psy + " neexistuje double porcis"));
			}
			finally
			{
				DapSession.Run(() => { foreach (var r in poradie) Prikaz("update " + psy + " set porcis=" + r.Value + " where id=" + r.Key); });
			}
		}

		// DIALOG2 of btnGDPRZabudnutie: this year offered, the password typed, OK
		static Action<VO.Window> RokAHeslo(string heslo) => w =>
		{
			Assert.IsType<DIALOG2>(w);
			Assert.Equal(G.G_ROK, ((string)C(w, "FirstEdit").TextValue).Trim());
			C(w, "SecondEdit").TextValue = heslo;
			w.PressButton("btnOK");
		};

		// the right password: the taxpayer found in the register by his VS, the administrator's rights turned on (Správca,
		// Privileg) and the window opened again: the person's name and address are ciphered ([GCryptZdroj].[dbo].[Crypt]) in
		// the register and the tables of the years down from the one given (2026, 2025: property, dogs, gaming machines),
		// and he is noted in GDPR; restoring (the developer's button, user welnozo) ciphers them back and removes the note
		[Fact]
		public void GDPRZabudnutie_ObnovenieVratiMeno()
		{
			bool system = G.G_SYSTEM, privileg = G.G_PRIVILEG;
			string ccode = G.CCODE;
			// The name, address and rc are joined into one text, so that ciphering and restoring
			// can each be checked with a single comparison.
			const string osoba = "select priezvisko||'|'||meno||'|'||ulica||'|'||nazov||'|'||rc from evidpopl where rodcis=2";
			const string objekty = "select string_agg(priezvisko, '|') from (select priezvisko from byt2025 where rodcis=2 union all select "
				+ "priezvisko from pes2026 where rodcis=2 union all select priezvisko from sub_pes2026 where rodcis=2) o";
			string povodna = Text(osoba), povodneObjekty = Text(objekty);
			int gdpr = Pocet("gdpr");
			try
			{
				// Typing the VS selects taxpayer 2 in the register.
				DapSession.Run(() => G.oEvidOkno.GetControl("RodcisHladaj").TypeText("2"));
				Assert.Equal(2, G.G_RODCIS);
				VOkne(p =>
				{
					// The button stays hidden until the administrator's rights are turned on. This
					// is why the window is opened a second time below.
					Assert.False(C(p, "btnGDPRZabudnutie").IsVisible());
					p.PressButton("btnEnable");
					p.PressButton("btnPrivileg");
				});
				// The right password is the one the session logged in with.
				var boxy = VOkne(p => p.PressButton("btnGDPRZabudnutie"), RokAHeslo(G.SQL_HESLO));
				Assert.True(gdpr + 1 == Pocet("gdpr where rodcis=2 and rok='" + G.G_ROK + "'"), string.Join("\n", boxy));
				Assert.DoesNotContain("Horváth", Text(osoba));
				Assert.DoesNotContain("Horváth", Text(objekty));

				// This user code makes the restore button visible.
				G.CCODE = "welnozo";
				boxy = VOkne(p =>
				{
					Assert.True(C(p, "btnGDPRZabudnutieObnovenie").IsVisible());
					p.PressButton("btnGDPRZabudnutieObnovenie");
				});
				Assert.Contains(boxy, b => b.Contains("Chceš naozaj obnoviť poplatníka Horváth"));
				Assert.Equal(povodna, Text(osoba));
				Assert.Equal(povodneObjekty, Text(objekty));
				// The restore must remove the note, so the count returns to what it was before.
				Assert.Equal(gdpr, Pocet("gdpr"));
			}
			finally
			{
				G.G_SYSTEM = system;
				G.G_PRIVILEG = privileg;
				G.CCODE = ccode;
			}
		}

		// ---- registry settings: the registry product (not rebuilt here) is asked which registry the office has ----

		// the office's registry database in PARAMSAMO (kod 'posta'; null: none), read again as after a PARAMSAMO change;
		// a removed code keeps its value until the next start (InitGlobalSamo), so none puts the start's values back
		static void Registratura(string databaza)
		{
			DapSession.Run(() =>
			{
				Prikaz("delete from paramsamo where kod='posta' and a_rok='" + G.G_ROK + "'");
				if (databaza != null)
					Assert.True(Prikaz("insert into paramsamo (kod, hodnota, popis, a_rok) values ('posta', '" + databaza + "', 'registratúra', '" + G.G_ROK + "')"));
				else
				{
					// A code removed from PARAMSAMO keeps its value in memory, so the globals are
					// cleared here by hand.
					G.G_POSTA = false;
					G.G_POSTA_DATABAZA = "";
				}
				Parametre.Functions.ReadPARAMSAMO();
			});
		}

		// the office has ISSAMO's registry (PARAMSAMO posta): DialogPosta sets the file (spis) of the fee, the mail preset
		// and the filing-plan mark; a file the registry does not have is refused
		[Fact]
		public void NastavenieRegistratury_ISSAMO()
		{
			string kde = "a_rok='" + G.G_ROK + "' and format='" + RT.AsString(G.G_FORMAT_BEZ_ROK[0]) + "'";
			string kdePristup = "kod='" + G.SQL_KOD + "' and program='POPLATKY' and pristup='" + RT.AsString(G.G_PRISTUP[0]) + "'";
			// When no row is found, Suma reads 0, and so the value becomes 0.
			int spis = (int)Suma("select spis from cispristup where " + kde), planId = (int)Suma("select reg_plan_id from cispristup where " + kde);
			int spisPouzivatel = (int)Suma("select spis from pristup where " + kdePristup);
			int gSpis = G.G_SPIS, gSpisCis = G.G_SPIS_CISPRISTUP, gSpisPr = G.G_SPIS_PRISTUP;
			// DialogPosta is filled with the mail preset and the given file number, then
			// confirmed.
			Func<string, List<string>> nastav = cisloSpisu => VOkne(p => p.PressButton("btnDialogPosta"), w =>
			{
				Assert.IsType<DialogPosta>(w);
				C(w, "TypZasielky").TextValue = "Doporučene";
				C(w, "Postovne").TextValue = "1.50";
				C(w, "DruhMedia").TextValue = "listinná";
				C(w, "REG_ZNACKA").TextValue = "DAN-01";
				C(w, "spis_cispristup").TextValue = cisloSpisu;
				w.PressButton("btnOK");
			});
			try
			{
				Registratura("posta");
				Assert.True(G.G_POSTA);
				// A file the registry does not know must leave both cispristup and preddef_posta
				// unchanged.
				var boxy = nastav("99");
				Assert.Contains(boxy, b => b.Contains("Zadané číslo spisu v CISPRISTUP 99 neexistuje v Registratúre"));
				Assert.Equal(spis, (int)Suma("select spis from cispristup where " + kde));
				Assert.Equal(0, Pocet("preddef_posta"));

				boxy = nastav("12");
				Assert.DoesNotContain(boxy, b => b.StartsWith("Chyba"));
				Assert.Equal(12, (int)Suma("select spis from cispristup where " + kde));
				Assert.Equal(3, (int)Suma("select reg_plan_id from cispristup where " + kde));
				// The user's own file in PRISTUP reads 0 once the fee's file is set.
				Assert.Equal(0, (int)Suma("select spis from pristup where " + kdePristup));
				Assert.Equal(1, Pocet("preddef_posta"));
				Assert.Equal("Doporučene|1.50|listinná", Text("select typzasielky || '|' || postovne || '|' || druhmedia from preddef_posta"));
				Assert.Equal(12, G.G_SPIS);
				Assert.Equal(12, G.G_SPIS_CISPRISTUP);
			}
			finally
			{
				Registratura(null);
				DapSession.Run(() =>
				{
					Prikaz("update cispristup set spis=" + spis + ", reg_plan_id=" + planId + " where " + kde);
					Prikaz("update pristup set spis=" + spisPouzivatel + " where " + kdePristup);
					Prikaz("delete from preddef_posta");
				});
				G.G_SPIS = gSpis; G.G_SPIS_CISPRISTUP = gSpisCis; G.G_SPIS_PRISTUP = gSpisPr;
			}
		}

		// no registry set: the registry product's own file choice is called
		[Fact]
		public void NastavenieRegistratury()
		{
			string dir = VO.OutLog.Dir("registratura");
			// The registry product's calls are logged as files in this directory. The files that
			// appear during the test are the calls this test caused.
			var pred = new HashSet<string>(Directory.GetFiles(dir));
			var boxy = VOkne(p => p.PressButton("btnDialogPosta"));
			var nove = Directory.GetFiles(dir).Where(f => !pred.Contains(f)).ToList();
			// the registry is not ISSAMO's: the product's own file choice is called with the user, year, KS and fee group
			string vyber = nove.Single(f => f.EndsWith("_CAVO_Registratura_VyberSpis.txt"));
			string obsah = File.ReadAllText(vyber);
			Assert.Contains("arg1: " + G.SQL_KOD_LOGIN, obsah);
			Assert.Contains("arg3: " + G.G_KSYMBOL, obsah);
			Assert.Single(nove, f => f.EndsWith("_CAVO_VratTypRegistratury.txt"));
			Assert.Contains(boxy, b => b.StartsWith("Vyber spis |"));
		}

		// ---- administrator's toggles; read-only release only where read-only is on ----

		[Fact]
		public void Spravca_PrepinaceAUvolnenieCitania()
		{
			// Every toggle the test flips is saved and put back in the finally block.
			bool privileg = G.G_PRIVILEG, system = G.G_SYSTEM, trigger = G.G_Trigger, tlaclib1 = G.G_Tlaclib1, tlaclib = G.G_EnableTlaclib;
			bool blokuj = G.G_BLOKUJ_AKTIVNU_PRACU;
			try
			{
				var boxy = VOkne(p =>
				{
					Assert.False(C(p, "btnPrivileg").IsVisible());
					p.PressButton("btnEnable");
					Assert.True(C(p, "btnPrivileg").IsVisible());
					p.PressButton("btnPrivileg");
					p.PressButton("btnTrigger");
					p.PressButton("btnTlaclib1");
					p.PressButton("btnZrusCitanie");
					p.PressButton("btnEnableTlaclib");
					p.PressButton("btnZobrazSamo");
					p.PressButton("btnSqlIni");
					G.G_BLOKUJ_AKTIVNU_PRACU = true;     // active work blocked by PARAMSAMO blokuj_aktivnu_pracu
					p.PressButton("btnZrusBlokovanie");
				});
				Assert.False(G.G_BLOKUJ_AKTIVNU_PRACU);
				Assert.Contains(boxy, b => b.Contains("Blokovanie aktívnej práce bolo zrušené"));
				Assert.True(G.G_EnableTlaclib);
				// The temp path is mapped under DAP_DRIVES: its drive letter in lower case becomes
				// a directory, the colon is dropped and backslashes become slashes, so "C:\temp"
				// becomes "c/temp".
				Assert.Contains("00603147", File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("DAP_DRIVES"), G.G_TEMP_TXT.Substring(0, 1).ToLower() + G.G_TEMP_TXT.Substring(2).Replace('\\', '/'), "samo.txt")));
				Assert.Contains(boxy, b => b.Contains("Zmena Dap.ini sa prejaví po reštarte programu"));
				Assert.Equal(!privileg, G.G_PRIVILEG);
				// The system flag follows the privilege flag when that one is toggled.
				Assert.Equal(!privileg, G.G_SYSTEM);
				Assert.Equal(!trigger, G.G_Trigger);
				Assert.Equal(!tlaclib1, G.G_Tlaclib1);
				Assert.Contains(boxy, b => b.Contains("Sem by sa nemal dostať"));
			}
			finally
			{
				G.G_PRIVILEG = privileg; G.G_SYSTEM = system; G.G_Trigger = trigger; G.G_Tlaclib1 = tlaclib1; G.G_EnableTlaclib = tlaclib; G.G_BLOKUJ_AKTIVNU_PRACU = blokuj;
				// The register window is enabled or disabled again by the flags just restored.
				DapSession.Run(() => RT.Send(G.oEvidOkno, "EnabDisEvidOkno"));
			}
		}
	}
}
