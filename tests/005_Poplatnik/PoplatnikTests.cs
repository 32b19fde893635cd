// Tests of part 005 (the taxpayer card WinEdit with its pages Prechbydlisko/Zastupca, the pick list ZoznamPopl):
// the card as the register's button btnPopl and menu item Rôzne_Nová_veta open it, then rules of the same code.
using System;
using System.Linq;
using Xunit;
using XSharp;
using Tests.Common;
using G = Global.Functions;
using RT = XSharp.RT.Functions;

namespace Tests.KartaPoplatnika
{
	/// <summary>
	/// Every test here drives the one global session and its database, so the shared xUnit
	/// collection keeps them from running in parallel.
	/// </summary>
	[Collection("DaP")]
	public class PoplatnikTests
	{
		static VO.SQLConnection Spojenie => Pripojenie(G.oSpojenie1);

		static VO.SQLConnection Pripojenie(object o)
		{
			// The global connection can come boxed in a __Usual, and a plain cast of that box to
			// SQLConnection would throw, so it is unwrapped first.
			return o is __Usual u ? (VO.SQLConnection)__Usual.ToObject(u) : (VO.SQLConnection)o;
		}

		/// <summary>
		/// This returns the first column of the first row, trimmed, or null when there is no row.
		/// The checks that a row is gone (ICO removed) rely on that null.
		/// </summary>
		static string Text(string sql)
		{
			var s = new VO.SQLSelect(sql, Spojenie);
			s.Execute();
			string v = s.EoF ? null : RT.AsString(s.FIELDGET(1)).Trim();
			// The select is closed before returning, so no cursor stays open on the shared
			// connection between statements.
			s.Close();
			return v;
		}

		// the test's own taxpayers: a natural person FO and a legal person PO of this fee, with a document and a flat
		const int FO = 9501, PO = 9503;

		/// <summary>
		/// This is the first fee code of the session, trimmed. Every test row is written under it,
		/// so the register lists them.
		/// </summary>
		static string KS => RT.AsString(G.G_INDKS[0]).Trim();

		static void ZalozPoplatnikov()
		{
			// Rows left by an earlier failed run are removed first; otherwise the inserts would
			// duplicate them.
			ZmazPoplatnikov();
			// The natural person has prav '.F.' and no IČO. The legal person has prav '.T.' and
			// IČO 31234567, which the cadastre test finds on its card.
			Prikaz("insert into evidpopl (tmst, rodcis, priezv, meno, titul, ulica, obec, psc, nazov, statt, telefon, fax, ulicap, obecp, pscp, nazovp, statp, "
				+ "telefp, faxp, pen_ust, ucet, nskb, pozn, rc, prav, a_rok, priezvisko, ico, priezv_bez_abc, chkdp, foico, fofirma, pravna_forma, postav_k_po, "
				+ "pov_rodcis, id_mcasti, datum_podania, pom_ind, chkdp2006) values "
				+ "('01.12.2026  10:00:00:501', 9501, ' ', 'Jana', '', 'Panská 12', 0, 81101, 'Bratislava', 'Slovensko', '0900111222', '', '', 0, 0, '', '', '', '', '', '', '', '', "
				+ "'', '.F.', '" + KS + "', 'Testová Jana', 0, 'Testova Jana', '.F.', 0, '', '', '', 0, 0, '', 0, '.F.'), "
				+ "('01.12.2026  10:00:00:503', 9503, 'Konateľ', 'Peter', '', 'Obchodná 5', 0, 81106, 'Bratislava', 'Slovensko', '', '', '', 0, 0, '', '', '', '', '', '', '', '', "
				+ "'31234567', '.T.', '" + KS + "', 'Testfirma s.r.o.', 0, 'Testfirma s.r.o.', '.F.', 0, '', '112', 'konateľ', 0, 0, '', 0, '.F.')");
			// Each taxpayer gets a row in this fee's register under KS, and the register shows
			// only taxpayers that have one.
			Prikaz("insert into " + G.G_DBESKRATKA + " (rodcis, ks, rozdel, prav) values (9501, '" + KS + "', " + G.G_ROZDEL + ", '.F.'), (9503, '" + KS + "', " + G.G_ROZDEL + ", '.T.')");
			// A document of the year 2026 and a flat row are the fee tables the surname change
			// must reach.
			Prikaz("insert into doklady (tmst, rodcis, a_rok, ks, priezvisko) values ('01.12.2026  10:00:01:501', 9501, '2026', '" + KS + "', 'Testová Jana')");
			Prikaz("insert into byt2026 (tmst, rodcis, ks, priezvisko) values ('01.12.2026  10:00:02:501', 9501, '" + KS + "', 'Testová Jana')");
			// The register window re-reads its rows so that the search in NaPoplatnika finds the
			// new taxpayers.
			RT.Send(G.oShellOkno, "ReOpenEvidOkno");
		}

		static void ZmazPoplatnikov()
		{
			// evidpopl is deleted last. A delete that matches nothing still succeeds, so cleanup
			// passes when the setup never ran.
			foreach (string t in new[] { "zastupca where tmstevidpopl in ('01.12.2026  10:00:00:501','01.12.2026  10:00:00:503')", "email where tmst in ('01.12.2026  10:00:00:501','01.12.2026  10:00:00:503')",
				"doklady where rodcis in (9501,9503)", "byt2026 where rodcis in (9501,9503)", "poznamka where rodcis in (9501,9503)",
				"fakt_adresa where rodcis in (9501,9503)", "kataster_ico where rodcis in (9501,9503)", G.G_DBESKRATKA + " where rodcis in (9501,9503)",
				"evidpopl where rodcis in (9501,9503)" })
				Prikaz("delete from " + t);
		}

		// the test's own taxpayers around the code, the register read again afterwards
		static void SPoplatnikmi(Action a)
		{
			ZalozPoplatnikov();
			// The finally runs even after a failed assertion, so the next test starts without
			// these taxpayers.
			try { a(); }
			finally
			{
				ZmazPoplatnikov();
				// The register re-reads again, so it no longer points at rows that were deleted.
				RT.Send(G.oShellOkno, "ReOpenEvidOkno");
			}
		}

		// the card of a taxpayer, as the register's button "Poplatník" opens it
		static WinEdit Karta(int nRodcis = FO)
		{
			NaPoplatnika(nRodcis);
			G.oEvidOkno.PressButton("btnPopl");
			var w = Assert.IsType<WinEdit>(G.oAktualneOkno);
			// "E" is the edit mode the card was opened in; NovaKarta expects "N".
			Assert.Equal("E", G.pAKCIA);
			return w;
		}

		// the card keeps what it does not show changed: the e-mail row (read after the taxpayer's select is closed); the RČ
		// shows and takes its slash from the edit's picture @R 999999/9999 (the digits typed)
		[Fact]
		public void ZmenaExistujucehoPoplatnika()
		{
			DapSession.Run(() => SPoplatnikmi(() =>
			{
				// The RČ is stored with its slash, and the card must show it that way in the rc
				// edit.
				Prikaz("update evidpopl set rc='800101/0006' where rodcis=" + FO);
				Prikaz("insert into email (tmst, email) values ('01.12.2026  10:00:00:501', 'jana.testova@example.sk')");
				var w = Karta();
				Assert.Equal(FO, G.G_RODCIS);
				Assert.Equal("Testová Jana", w.GetControl("priezvisko").TextValue.Trim());
				Assert.Equal("Panská", w.GetControl("ulica").TextValue.Trim());
				Assert.Equal("12", w.GetControl("cisul").TextValue.Trim());
				Assert.Equal("800101/0006", w.GetControl("rc").TextValue);
				// Only digits are typed; the stored value gets its slash from the edit's picture.
				w.GetControl("rc").TypeText("8001010017");
				w.GetControl("meno").TypeText("Jozefína");
				w.GetControl("telefon").TypeText("0900 123 456");
				w.PressButton("btnOK");
				Assert.Equal("Jozefína", Text("select meno from evidpopl where rodcis=" + FO));
				Assert.Equal("0900 123 456", Text("select telefon from evidpopl where rodcis=" + FO));
				// The card shows the street and the house number in separate fields, but saves
				// them together as one street value separated by a space.
				Assert.Equal("Panská 12", Text("select ulica from evidpopl where rodcis=" + FO));
				Assert.Equal("800101/0017", Text("select rc from evidpopl where rodcis=" + FO));
				// The e-mail row is not on the card, and it must come out of the save unchanged.
				Assert.Equal("jana.testova@example.sk", Text("select email from email where tmst='01.12.2026  10:00:00:501'"));
			}));
		}

		// a new surname is carried into the taxpayer's rows of the fee tables (ZmenaPriezviska)
		[Fact]
		public void ZmenaPriezviska_PrenesieSaDoPoplatkov()
		{
			DapSession.Run(() => SPoplatnikmi(() =>
			{
				var w = Karta();
				w.GetControl("priezvisko").TextValue = "Testová-Malá Jana";
				w.PressButton("btnOK");
				Assert.Equal("Testová-Malá Jana", Text("select priezvisko from evidpopl where rodcis=" + FO));
				// The year is part of the filter because the inserted document belongs to 2026.
				Assert.Equal("Testová-Malá Jana", Text("select priezvisko from doklady where rodcis=" + FO + " and a_rok='2026'"));
				Assert.Equal("Testová-Malá Jana", Text("select priezvisko from byt2026 where rodcis=" + FO));
			}));
		}

		// with the cadastre on, removing the legal person's IČO from the card removes its key and unlinks its owners (NulujCRC)
		[Fact]
		public void ZrusenieIcaKatastra_UvolniVlastnikov()
		{
			DapSession.Run(() => SPoplatnikmi(() =>
			{
				bool lKataster = G.G_KATASTER;
				try
				{
					// G_KATASTER is global, so the value before the test is restored in the
					// finally for the tests after it.
					G.G_KATASTER = true;
					Prikaz("insert into kataster_ico values ('01.12.2026  10:00:03:503'," + PO + ",'" + KS + "',31234567,31234567,0,0)");
					// Any row left with this id by an earlier run is cleared before the insert.
					Prikaz("delete from vl where id=95031");
					// crc = PO links the owner to the legal person; unlinking sets it to 0.
					Prikaz("insert into vl (clv, pcs, kpv, ico, rci, vla, crc, crc1, id, kataster) values (200, 1, 1, 31234567, 0, 'Testfirma s.r.o.', " + PO + ", 0, 95031, 804096)");
					var w = Karta(PO);
					Assert.Equal("31234567", w.GetControl("ICO").TextValue.Trim());
					w.GetControl("ICO").TextValue = "";
					w.PressButton("btnOK");
					// Null means that no kataster_ico row is left for the taxpayer.
					Assert.Null(Text("select ico from kataster_ico where rodcis=" + PO));
					Assert.Equal("0", Text("select crc from vl where id=95031"));
				}
				finally
				{
					G.G_KATASTER = lKataster;
					// vl is not part of ZmazPoplatnikov, so its row is removed here.
					Prikaz("delete from vl where id=95031");
				}
			}));
		}

		[Fact]
		public void PrazdnePriezvisko_KartaSaNeulozi()
		{
			DapSession.Run(() =>
			{
				// Demo taxpayer 1 is used without its own setup, because the refused save must
				// leave the row exactly as it was.
				string cPriezvisko = Text("select priezvisko from evidpopl where rodcis=1");   // the demo's Nováková
				var w = Karta(1);
				w.GetControl("priezvisko").TextValue = "";
				var boxes = DapSession.BoxesOf(() => w.PressButton("btnOK"));
				Assert.Contains(boxes, b => b.Contains("Nezadané priezvisko"));
				Assert.Equal(cPriezvisko, Text("select priezvisko from evidpopl where rodcis=1"));
				// A refused save leaves the card open, so it is closed here.
				w.EndWindow();
			});
		}

		static void Prikaz(string sql)
		{
			bool ok = (bool)RT.Send(G.oShellOkno, "StmtExec", sql);
			// A failed statement is rolled back before the assertion, so no open transaction
			// carries over into the cleanup or the next test.
			RT.Send(G.oShellOkno, ok ? "Commit" : "Rollback");
			// The assertion message is the statement itself.
			Assert.True(ok, sql);
		}

		static VO.Window Stranka(WinEdit w, string cPole) =>
			(VO.Window)typeof(WinEdit).GetField(cPole, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(w);

		// the register on a taxpayer (its VS typed into the search box): the card takes the layout (natural/legal person)
		// of the register's current row
		static void NaPoplatnika(int nRodcis)
		{
			DapSession.NaPoplatnika(nRodcis);
			// The card's layout follows the register's current row, so the row is checked before
			// the card opens.
			Assert.Equal(nRodcis, Convert.ToInt32(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(G.oEvidOknoBr.Server), "rodcis"))));
		}

		// the card for a new taxpayer, as the register's menu item "Nová veta" opens it on a natural person (the demo's Nováková)
		static WinEdit NovaKarta()
		{
			// A new card takes the layout of the current row, and demo taxpayer 1 is a natural
			// person.
			NaPoplatnika(1);
			G.oEvidOkno.ChooseMenuItem("Rôzne_Nová_veta");
			var w = Assert.IsType<WinEdit>(G.oAktualneOkno);
			Assert.Equal("N", G.pAKCIA);
			return w;
		}

		[Fact]
		public void NovyPoplatnik_DuplicityPriPisani()
		{
			DapSession.Run(() => SPoplatnikmi(() =>
			{
				// two people of that name in the whole register, none of them in this fee's register
				Prikaz("insert into evidpopl (tmst, rodcis, priezv, meno, ulica, rc, prav, priezvisko) values ('01.12.2026  10:00:00:511', 9511, ' ', 'Anna', 'Dlhá 1', '', '.F.', 'Duplicitná'), ('01.12.2026  10:00:00:512', 9512, ' ', 'Eva', 'Dlhá 2', '', '.F.', 'Duplicitná')");
				// The previous modal hook is restored in the finally, so the other tests do not
				// get this one.
				var stary = VO.Window.OnShowModal;
				string cOdkial = null, cVybrany = null;
				// -1 tells "the list never opened" apart from an empty list.
				int nRiadkov = -1;
				try
				{
					var w = NovaKarta();
					// the user takes the first one offered into this fee's register instead of typing a new taxpayer
					VO.Window.OnShowModal = o =>
					{
						if (!(o is ZoznamPopl z)) return;
						cOdkial = z.odkial;
						var lv = (VO.ListView)z.GetControl("PoplView");
						nRiadkov = lv.ItemCount;
						// List items are counted from 1.
						lv.SelectItem(1);
						cVybrany = RT.AsString(((VO.ListViewItem)__Usual.ToObject(lv.GetSelectedItem())).GetValue(new __Symbol("VS"))).Trim();
						z.PressButton("btnVyber");
					};
					// The lookup runs while the surname is typed, which is why it is typed rather
					// than set.
					w.GetControl("priezvisko").TypeText("Duplicitná");
					Assert.Equal("evidpopl", cOdkial);
					// Both inserted look-alikes are offered, even though neither of them is in
					// this fee's register.
					Assert.Equal(2, nRiadkov);
					// Taking the person over adds exactly one row for them in this fee's register.
					Assert.Equal("1", Text("select count(*) from " + G.G_DBESKRATKA + " where rodcis=" + cVybrany + " and ks='" + RT.AsString(G.G_INDKS[0]) + "'"));
				}
				finally
				{
					VO.Window.OnShowModal = stary;
					// SPoplatnikmi removes only 9501 and 9503, so these two taxpayers are deleted
					// here.
					Prikaz("delete from " + G.G_DBESKRATKA + " where rodcis in (9511, 9512)");
					Prikaz("delete from evidpopl where rodcis in (9511, 9512)");
				}
			}));
		}

		// a new card's surname twice in the population register (the demo's Obyvateľová, no taxpayer): the one picked fills
		// the card (its PSČ '811 01' as the card's number, her temporary address on its page) and is saved with it
		[Fact]
		public void VyberZEvidencieObyvatelstva()
		{
			DapSession.Run(() =>
			{
				var stary = VO.Window.OnShowModal;
				string cOdkial = null;
				try
				{
					var w = NovaKarta();
					VO.Window.OnShowModal = o =>
					{
						// Every other dialog that opens during the pick is confirmed.
						if (o is Dialog d) { d.PressButton("OnOkClicked"); return; }      // the offered VS accepted
						if (!(o is ZoznamPopl z)) return;
						cOdkial = z.odkial;
						var lv = (VO.ListView)z.GetControl("PoplView");
						// The person is picked by RČ. If no RČ matches, the last row stays
						// selected.
						for (int i = 1; i <= lv.ItemCount; i++)
						{
							lv.SelectItem(i);
							if (RT.AsString(((VO.ListViewItem)__Usual.ToObject(lv.GetSelectedItem())).GetValue(new __Symbol("RC"))).Trim() == "905101/1002")
								break;
						}
						z.PressButton("btnVyber");
					};
					w.GetControl("priezvisko").TypeText("Obyvateľová");
					// "evidobyv" marks a list taken from the population register rather than from
					// evidpopl.
					Assert.Equal("evidobyv", cOdkial);
					Assert.Equal("Mária", w.GetControl("meno").TextValue.Trim());
					Assert.Equal("81101", w.GetControl("Psc").TextValue.Trim());
					Assert.Equal("Krátka 3", Stranka(w, "oTPPRECHBYDLISKO").GetControl("ulicap").TextValue.Trim());
					w.PressButton("btnOK");
					// G_RODCIS holds the VS under which the card saved the taxpayer.
					Assert.Equal("Krátka 3|81102|Bratislava", Text("select rtrim(ulicap)+'|'+ltrim(str(pscp))+'|'+rtrim(nazovp) from evidpopl where rodcis=" + G.G_RODCIS + " and meno='Mária'"));
				}
				finally
				{
					VO.Window.OnShowModal = stary;
					// Rows are deleted by surname, because the new VS is not known if the save
					// failed.
					Prikaz("delete from " + G.G_DBESKRATKA + " where rodcis in (select rodcis from evidpopl where priezvisko='Obyvateľová')");
					Prikaz("delete from email where tmst in (select tmst from evidpopl where priezvisko='Obyvateľová')");
					Prikaz("delete from zastupca where tmstevidpopl in (select tmst from evidpopl where priezvisko='Obyvateľová')");
					Prikaz("delete from evidpopl where priezvisko='Obyvateľová'");
				}
			});
		}

		// with the central address list on (G_CA), a new taxpayer typed on the card is looked up in the accounting
		// database's ADRESAR: the one picked fills the card, and the saved taxpayer keeps its id_adr (evidpopl.idca)
		[Fact]
		public void VyberZCentralnehoAdresara()
		{
			DapSession.Run(() => SPoplatnikmi(() =>
			{
				// Leftover rows from an earlier run are cleared from the accounting database's
				// ADRESAR before the insert.
				Prikaz("delete from " + G.SQL_UCTZDROJ + ".dbo.adresar where id_adr in (95701, 95702)");
				// There are two people of the same surname, so the list offers both and the second
				// can be picked.
				Prikaz("insert into " + G.SQL_UCTZDROJ + ".dbo.adresar (id_adr, druh, nazfir1, priezvisko, meno, titul_pred, titul_za, rodcis, ulica_bc, cislo_or, psc, mesto, "
					+ "ulica_bc1, cislo_or1, psc1, mesto1, ico_org) values "
					+ "(95701, 'F', 'Centrálna Oľga', 'Centrálna', 'Oľga', '', '', '905701/0006', 'Panská', '3', '811 01', 'Bratislava', '', '', '', '', ''), "
					+ "(95702, 'F', 'Centrálna Irena', 'Centrálna', 'Irena', 'Ing.', '', '905702/0005', 'Obchodná', '8', '811 06', 'Bratislava', '', '', '', '', '')");
				// G_CA is global; it is saved here and restored in the finally.
				bool lCA = G.G_CA;
				var stary = VO.Window.OnShowModal;
				string cOdkial = null;
				int nIdAdr = 0, nVs = 0;
				try
				{
					G.G_CA = true;
					// The card is opened only after G_CA is on.
					var w = NovaKarta();
					// the user picks the second person of that name from the central list, then accepts the offered VS
					VO.Window.OnShowModal = o =>
					{
						if (o is Dialog d) { d.PressButton("OnOkClicked"); return; }
						if (!(o is ZoznamPopl z)) return;
						cOdkial = z.odkial;
						var lv = (VO.ListView)z.GetControl("PoplView");
						lv.SelectItem(2);
						nIdAdr = Convert.ToInt32(__Usual.ToObject(((VO.ListViewItem)__Usual.ToObject(lv.GetSelectedItem())).GetValue(new __Symbol("ID_ADR"))));
						z.PressButton("btnVyber");
					};
					w.GetControl("priezvisko").TypeText("Centrálna");
					// "central" marks a list taken from the central address list.
					Assert.Equal("central", cOdkial);
					string cMeno = Text("select meno from adresar where id_adr=" + nIdAdr);
					Assert.Equal(cMeno, w.GetControl("meno").TextValue.Trim());
					// The IDCA field shows the id_adr of the picked person.
					Assert.Equal(nIdAdr.ToString(), w.GetControl("IDCA").TextValue.Trim());
					Assert.Equal(Text("select rodcis from adresar where id_adr=" + nIdAdr), w.GetControl("rc").TextValue.Trim());
					w.PressButton("btnOK");
					nVs = G.G_RODCIS;
					Assert.Equal(nIdAdr.ToString(), Text("select idca from evidpopl where rodcis=" + nVs + " and priezvisko='Centrálna'"));
					Assert.Equal(cMeno, Text("select meno from evidpopl where rodcis=" + nVs));
					// Both ADRESAR rows are still there after the pick and the save.
					Assert.Equal("2", Text("select count(*) from adresar where priezvisko='Centrálna'"));
				}
				finally
				{
					G.G_CA = lCA;
					VO.Window.OnShowModal = stary;
					Prikaz("delete from " + G.G_DBESKRATKA + " where rodcis in (select rodcis from evidpopl where priezvisko='Centrálna')");
					Prikaz("delete from email where tmst in (select tmst from evidpopl where priezvisko='Centrálna')");
					Prikaz("delete from zastupca where tmstevidpopl in (select tmst from evidpopl where priezvisko='Centrálna')");
					Prikaz("delete from evidpopl where priezvisko='Centrálna'");
					// The test's ADRESAR rows are removed last.
					Prikaz("delete from " + G.SQL_UCTZDROJ + ".dbo.adresar where id_adr in (95701, 95702)");
				}
			}));
		}

		[Fact]
		public void NovyPoplatnik_UlozenieSoZastupcomAPrechodnymBydliskom()
		{
			DapSession.Run(() => SPoplatnikmi(() =>
			{
				var stary = VO.Window.OnShowModal;
				int nVs = 0;
				try
				{
					var w = NovaKarta();
					w.GetControl("priezvisko").TextValue = "Novotestová";
					w.GetControl("meno").TextValue = "Eva";
					w.GetControl("ulica").TextValue = "Hlavná";
					w.GetControl("cisul").TextValue = "5";
					// The address page and the representative page are reached through the card's
					// fields, the way the user fills them.
					var p = Stranka(w, "oTPPRECHBYDLISKO");
					p.GetControl("ulicap").TextValue = "Krátka";
					// The street and the number are stored together as "Krátka 3".
					p.GetControl("cisulp").TextValue = "3";
					var z = Stranka(w, "oTPZASTUPCA");
					z.GetControl("priezv").TextValue = "Novák";
					z.GetControl("sz_meno").TextValue = "Ján";
					// the offered variable symbol is accepted; pick lists of look-alikes are left without a choice
					string cOtazka = null, cPonuka = null;
					VO.Window.OnShowModal = o =>
					{
						// FixedText1 carries the question and ReadingEdit the offered VS, which is
						// then accepted.
						if (o is Dialog d) { cOtazka = d.GetControl("FixedText1").Caption; cPonuka = d.GetControl("ReadingEdit").TextValue; d.PressButton("OnOkClicked"); }
						else if (o is ZoznamPopl zp) zp.PressButton("btnNavrat");
					};
					w.PressButton("btnOK");
					nVs = G.G_RODCIS;
					Assert.Equal("Variabilný symbol", cOtazka);
					// The VS that was offered is the one the taxpayer was saved under.
					Assert.Equal(nVs.ToString(), cPonuka.Trim());
				}
				finally { VO.Window.OnShowModal = stary; }
				// A separate try makes the cleanup run even when a check fails. The cleanup works
				// by surname, since nVs stays 0 if the save never happened.
				try
				{
					Assert.Equal("Novotestová", Text("select priezvisko from evidpopl where rodcis=" + nVs));
					Assert.Equal("Krátka 3", Text("select ulicap from evidpopl where rodcis=" + nVs));
					Assert.Equal("Novák", Text("select z.priezvisko from zastupca z join evidpopl e on z.tmstevidpopl=e.tmst where e.rodcis=" + nVs));
				}
				finally
				{
					Prikaz("delete from " + G.G_DBESKRATKA + " where rodcis in (select rodcis from evidpopl where priezvisko='Novotestová')");
					Prikaz("delete from email where tmst in (select tmst from evidpopl where priezvisko='Novotestová')");
					Prikaz("delete from zastupca where tmstevidpopl in (select tmst from evidpopl where priezvisko='Novotestová')");
					Prikaz("delete from evidpopl where priezvisko='Novotestová'");
				}
			}));
		}

		// the demo taxpayers' cards are saved without the birth-number question (their RČ pass the check of 11)
		[Fact]
		public void Demo_poplatnik_ulozi_kartu_bez_otazky_na_RC()
		{
			foreach (int nVs in new[] { 1, 2 })
			{
				string cPriezv = null, cRc = null;
				var boxes = DapSession.BoxesOf(() =>
				{
					// The name and RČ are read before the card saves them, so they can be written
					// back afterwards.
					cPriezv = Text("select priezv from evidpopl where rodcis=" + nVs);
					cRc = Text("select rc from evidpopl where rodcis=" + nVs);
					var w = Karta(nVs);
					Assert.NotEqual("", w.GetControl("rc").TextValue.Trim());
					w.PressButton("btnOK");
				});
				// the demo row as it was for the other tests (the card writes the RČ without its slash)
				DapSession.Run(() => Prikaz("update evidpopl set priezv='" + cPriezv + "', rc='" + cRc + "' where rodcis=" + nVs));
				Assert.DoesNotContain(boxes, b => b.Contains("RČ"));
			}
		}

		// a taxpayer's base data are changed by the property tax's user only (DzN, kody.chkdzn): the fee-program user of
		// KS 02 (demo) is told so and its name fields are locked; the DzN user (dzn) changes and saves them
		[Fact]
		public void Zakladne_udaje_meni_iba_uzivatel_DzN()
		{
			const int nVs = 1;
			string cMeno = null, cPriezv = null, cRc = null;
			var boxes = DapSession.BoxesOf(() =>
			{
				var w = Karta(nVs);
				// For the default user the name fields are disabled.
				Assert.False(w.GetControl("priezvisko").IsEnabled());
				w.EndWindow();
			});
			Assert.Contains(boxes, b => b.Contains("môže vykonať iba daň z nehnuteľností"));
			// The same card is opened again as the DzN user.
			DapSession.AkoPouzivatel("dzn", () =>
			{
				cMeno = Text("select meno from evidpopl where rodcis=" + nVs);
				cPriezv = Text("select priezv from evidpopl where rodcis=" + nVs);
				cRc = Text("select rc from evidpopl where rodcis=" + nVs);
				try
				{
					boxes = DapSession.BoxesOf(() =>
					{
						var w = Karta(nVs);
						Assert.True(w.GetControl("priezvisko").IsEnabled());
						w.GetControl("meno").TypeText("Janka");
						w.PressButton("btnOK");
					});
					Assert.DoesNotContain(boxes, b => b.Contains("môže vykonať iba"));
					Assert.Equal("Janka", Text("select meno from evidpopl where rodcis=" + nVs));
				}
				finally
				{
					// The finally puts back what the DzN save changed, so the demo row stays as
					// the other tests expect.
					Prikaz("update evidpopl set meno='" + cMeno + "', priezv='" + cPriezv + "', rc='" + cRc + "' where rodcis=" + nVs);
				}
			});
		}

		// the card's street lists (the register of streets, ExternEvid: NaplnCisUlic): the street picked from the list of
		// the permanent, the invoice and the temporary address (the tab page, whose PreValidate knows the field from the
		// card's EditFocusChange) fills its PSČ and post office
		[Fact]
		public void Ulica_zo_zoznamu_doplni_psc_a_postu()
		{
			DapSession.Run(() =>
			{
				var w = NovaKarta();
				try
				{
					// Single fails if this card has no address page, or more than one.
					var stranka = VO.Window.OpenWindows.OfType<Prechbydlisko>().Single(x => x.OwnerWindow == w);
					// Each entry lists the window, its street field, its PSČ field and its post
					// office field.
					foreach (var p in new[] { (w, "ulica", "Psc", "Nazov"), (w, "f_ulica", "f_psc", "f_mesto"), ((VO.Window)stranka, "ulicap", "pscp", "nazovp") })
					{
						var c = p.Item1.GetControl(p.Item2);
						Assert.Contains("Panská", ((System.Windows.Forms.ComboBox)c.Native).Items.Cast<object>().Select(o => o.ToString()));
						c.TypeText("Panská");                                      // the person picks the street in the box and leaves it
						// Spaces are removed before comparing, because the PSČ field may show the
						// number with a space.
						Assert.Equal("81101", p.Item1.GetControl(p.Item3).TextValue.Replace(" ", "").Trim());
						Assert.Equal("Bratislava", p.Item1.GetControl(p.Item4).TextValue.Trim());
					}
				}
				finally { w.EndWindow(); }
			});
		}

		[Fact]
		public void RozdelUlicu_OddeliCisloOdUlice()
		{
			DapSession.Run(() =>
			{
				var w = Karta(1);
				bool lStary = G.G_CISULIC;   // on: the demo's PARAMSAMO cisulic
				try
				{
					var a = (__Array)w.RozdelUlicu("Hlavná ulica 12");
					Assert.Equal("Hlavná ulica", RT.AsString(a[0]));
					Assert.Equal("12", RT.AsString(a[1]));
					// With G_CISULIC off, the whole text stays in the street and nothing is split
					// off.
					G.G_CISULIC = false;
					a = (__Array)w.RozdelUlicu("Hlavná ulica 12");
					Assert.Equal("Hlavná ulica 12", RT.AsString(a[0]));
				}
				finally { G.G_CISULIC = lStary; w.EndWindow(); }
			});
		}

		// with the central address list on (G_CA), the button ID CA of the card of a legal person whose eDesk is filled (the
		// office's: the date of filing) lists the person's rows of the list into ZobrazAdresar.txt
		[Fact]
		public void TlacidloIDCA_PravnickejOsobySEDeskom()
		{
			DapSession.Run(() =>
			{
				bool lCA = G.G_CA;
				G.G_CA = true;
				// The old listing is erased first, so the check reads only what this press wrote.
				XSharp.Core.Functions.FErase(G.G_TEMP_TXT + "\\ZobrazAdresar.txt");
				var w = Karta(3);
				try
				{
					w.PressButton("btnIDCA");
					// The listing has to contain the legal person's evidpopl row.
					Assert.Contains("EVIDPOPL:35123456", XSharp.Core.Functions.MemoRead(G.G_TEMP_TXT + "\\ZobrazAdresar.txt"));
				}
				finally { G.G_CA = lCA; w.EndWindow(); }
			});
		}
	}
}
