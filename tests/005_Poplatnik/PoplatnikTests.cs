// Tests of part 005 (the taxpayer card WinEdit with its pages Prechbydlisko/Zastupca, the pick list ZoznamPopl):
// the card as the register's button btnPopl and menu item Rôzne_Nová_veta open it, then rules of the same code.
using System;
using Xunit;
using XSharp;
using Tests.Common;
using G = Global.Functions;
using RT = XSharp.RT.Functions;

namespace Tests.KartaPoplatnika
{
	[Collection("DaP")]
	public class PoplatnikTests
	{
		static VO.SQLConnection Spojenie => Pripojenie(G.oSpojenie1);

		static VO.SQLConnection Pripojenie(object o)
		{
			return o is __Usual u ? (VO.SQLConnection)__Usual.ToObject(u) : (VO.SQLConnection)o;
		}

		static string Text(string sql)
		{
			var s = new VO.SQLSelect(sql, Spojenie);
			s.Execute();
			string v = s.EoF ? null : RT.AsString(s.FIELDGET(1)).Trim();
			s.Close();
			return v;
		}

		// the card of taxpayer 1 (a natural person of the demo), as the register's button "Poplatník" opens it
		static WinEdit Karta()
		{
			NaPoplatnika1();
			G.oEvidOkno.PressButton("btnPopl");
			var w = Assert.IsType<WinEdit>(G.oAktualneOkno);
			Assert.Equal("E", G.pAKCIA);
			return w;
		}

		[Fact]
		public void Job6_ZmenaExistujucehoPoplatnika()
		{
			DapSession.Run(() =>
			{
				var w = Karta();
				int nRodcis = G.G_RODCIS;
				string cStareMeno = Text("select meno from evidpopl where rodcis=" + nRodcis);
				string cStaryTelefon = Text("select telefon from evidpopl where rodcis=" + nRodcis);
				try
				{
					Assert.Equal(Text("select priezvisko from evidpopl where rodcis=" + nRodcis), w.GetControl("priezvisko").TextValue.Trim());
					w.GetControl("meno").TextValue = "Jozefína";
					w.GetControl("telefon").TextValue = "0900 123 456";
					w.PressButton("btnOK");
					Assert.Equal("Jozefína", Text("select meno from evidpopl where rodcis=" + nRodcis));
					Assert.Equal("0900 123 456", Text("select telefon from evidpopl where rodcis=" + nRodcis));
				}
				finally
				{
					RT.Send(G.oShellOkno, "StmtExec", "update evidpopl set meno='" + cStareMeno + "', telefon='" + cStaryTelefon + "' where rodcis=" + nRodcis);
					RT.Send(G.oShellOkno, "Commit");
				}
			});
		}

		// a new surname is carried into the taxpayer's rows of the fee tables (ZmenaPriezviska), then put back the same way
		[Fact]
		public void ZmenaPriezviska_PrenesieSaDoPoplatkov()
		{
			DapSession.Run(() =>
			{
				string cStare = Text("select priezvisko from evidpopl where rodcis=1");
				var w = Karta();
				w.GetControl("priezvisko").TextValue = "Nováková-Malá Jana";
				w.PressButton("btnOK");
				try
				{
					Assert.Equal("Nováková-Malá Jana", Text("select priezvisko from evidpopl where rodcis=1"));
					Assert.Equal("Nováková-Malá Jana", Text("select priezvisko from doklady where rodcis=1 and a_rok='2026'"));
					Assert.Equal("Nováková-Malá Jana", Text("select priezvisko from byt2026 where rodcis=1"));
				}
				finally
				{
					w = Karta();
					w.GetControl("priezvisko").TextValue = cStare;
					w.PressButton("btnOK");
				}
				Assert.Equal(cStare, Text("select priezvisko from doklady where rodcis=1 and a_rok='2026'"));
			});
		}

		// with the cadastre on, removing the legal person's IČO from the card removes its key and unlinks its owners (NulujCRC)
		[Fact]
		public void ZrusenieIcaKatastra_UvolniVlastnikov()
		{
			DapSession.Run(() =>
			{
				bool lKataster = G.G_KATASTER;
				try
				{
					G.G_KATASTER = true;
					Prikaz("delete from kataster_ico where rodcis=3");
					Prikaz("insert into kataster_ico values ('k3',3,'02',31234567,31234567,0,0)");
					Prikaz("insert into vl (clv, pcs, kpv, ico, rci, vla, crc, crc1, id, kataster) values (200, 1, 1, 31234567, 0, 'Firma s.r.o.', 3, 0, 9, 804096)");
					NaPoplatnika(3);
					G.oEvidOkno.PressButton("btnPopl");
					var w = Assert.IsType<WinEdit>(G.oAktualneOkno);
					Assert.Equal("31234567", w.GetControl("ICO").TextValue.Trim());
					w.GetControl("ICO").TextValue = "";
					w.PressButton("btnOK");
					Assert.Null(Text("select ico from kataster_ico where rodcis=3"));
					Assert.Equal("0", Text("select crc from vl where id=9"));
				}
				finally
				{
					G.G_KATASTER = lKataster;
					Prikaz("delete from vl where id=9");
					Prikaz("delete from kataster_ico where rodcis=3");
				}
			});
		}

		[Fact]
		public void PrazdnePriezvisko_KartaSaNeulozi()
		{
			DapSession.Run(() =>
			{
				var w = Karta();
				int nRodcis = G.G_RODCIS;
				string cPriezvisko = Text("select priezvisko from evidpopl where rodcis=" + nRodcis);
				w.GetControl("priezvisko").TextValue = "";
				var boxes = DapSession.BoxesOf(() => w.PressButton("btnOK"));
				Assert.Contains(boxes, b => b.Contains("Nezadané priezvisko"));
				Assert.Equal(cPriezvisko, Text("select priezvisko from evidpopl where rodcis=" + nRodcis));
				w.EndWindow();
			});
		}

		static void Prikaz(string sql)
		{
			bool ok = (bool)RT.Send(G.oShellOkno, "StmtExec", sql);
			RT.Send(G.oShellOkno, ok ? "Commit" : "Rollback");
			Assert.True(ok, sql);
		}

		static VO.Window Stranka(WinEdit w, string cPole) =>
			(VO.Window)typeof(WinEdit).GetField(cPole, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(w);

		// the register on taxpayer 1: the card takes the layout (natural/legal person) of the register's current row
		static void NaPoplatnika1() => NaPoplatnika(1);

		static void NaPoplatnika(int nRodcis)
		{
			G.oEvidOkno.GoTop();
			object srv = __Usual.ToObject(G.oEvidOknoBr.Server);
			for (int i = 0; i < 100 && Convert.ToInt32(__Usual.ToObject(RT.IVarGet(srv, "rodcis"))) != nRodcis; i++)
				RT.Send(srv, "Skip");
			Assert.Equal(nRodcis, Convert.ToInt32(__Usual.ToObject(RT.IVarGet(srv, "rodcis"))));
		}

		// the card for a new taxpayer, as the register's menu item "Nová veta" opens it
		static WinEdit NovaKarta()
		{
			NaPoplatnika1();
			G.oEvidOkno.ChooseMenuItem("Rôzne_Nová_veta");
			var w = Assert.IsType<WinEdit>(G.oAktualneOkno);
			Assert.Equal("N", G.pAKCIA);
			return w;
		}

		[Fact]
		public void Job5_NovyPoplatnik_DuplicityPriPisani()
		{
			DapSession.Run(() =>
			{
				// two people of that name in the whole register, none of them in this fee's register
				Prikaz("insert into evidpopl (tmst, rodcis, priezv, meno, ulica, rc, prav, priezvisko) values ('d1', 9001, ' ', 'Anna', 'Dlhá 1', '', '.F.', 'Duplicitná'), ('d2', 9002, ' ', 'Eva', 'Dlhá 2', '', '.F.', 'Duplicitná')");
				var stary = VO.Window.OnShowModal;
				string cOdkial = null, cVybrany = null;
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
						lv.SelectItem(1);
						cVybrany = RT.AsString(((VO.ListViewItem)__Usual.ToObject(lv.GetSelectedItem())).GetValue(new __Symbol("VS"))).Trim();
						z.PressButton("btnVyber");
					};
					w.GetControl("priezvisko").TextValue = "Duplicitná";
					G.pFokusMenoDBFPrem = "PRIEZVISKO";
					w.PreValidate();
					Assert.Equal("evidpopl", cOdkial);
					Assert.Equal(2, nRiadkov);
					Assert.Equal("1", Text("select count(*) from " + G.G_DBESKRATKA + " where rodcis=" + cVybrany + " and ks='" + RT.AsString(G.G_INDKS[0]) + "'"));
				}
				finally
				{
					VO.Window.OnShowModal = stary;
					Prikaz("delete from " + G.G_DBESKRATKA + " where rodcis in (9001, 9002)");
					Prikaz("delete from evidpopl where rodcis in (9001, 9002)");
				}
			});
		}

		[Fact]
		public void Job7_VyberZEvidencieObyvatelstva()
		{
			DapSession.Run(() =>
			{
				// two inhabitants of that name in the population register, nobody of that name among the taxpayers
				Prikaz("insert into evidobyv (rodcis, pobyt, priezvisko, meno, titul_pred, titul_za, trv_ulica, trv_cislo_or, trv_psc, trv_mesto, statprisl) values "
					+ "('905101/1111', 'P', 'Obyvateľová', 'Mária', '', '', 'Panská', '7', '81101', 'Bratislava', 'SK'), "
					+ "('905102/2222', 'P', 'Obyvateľová', 'Zuzana', '', '', 'Obchodná', '9', '81106', 'Bratislava', 'SK')");
				var stary = VO.Window.OnShowModal;
				string cOdkial = null, cVybrane = null;
				try
				{
					var w = NovaKarta();
					VO.Window.OnShowModal = o =>
					{
						if (!(o is ZoznamPopl z)) return;
						cOdkial = z.odkial;
						var lv = (VO.ListView)z.GetControl("PoplView");
						lv.SelectItem(1);
						cVybrane = RT.AsString(((VO.ListViewItem)__Usual.ToObject(lv.GetSelectedItem())).GetValue(new __Symbol("RC")));
						z.PressButton("btnVyber");
					};
					w.GetControl("priezvisko").TextValue = "Obyvateľová";
					G.pFokusMenoDBFPrem = "PRIEZVISKO";
					w.PreValidate();
					Assert.Equal("evidobyv", cOdkial);
					string cMeno = Text("select meno from evidobyv where rodcis='" + cVybrane + "'");
					Assert.Equal(cMeno, w.GetControl("meno").TextValue.Trim());
					w.EndWindow();
				}
				finally
				{
					VO.Window.OnShowModal = stary;
					Prikaz("delete from evidobyv where priezvisko='Obyvateľová'");
				}
			});
		}

		[Fact]
		public void Job5_NovyPoplatnik_UlozenieSoZastupcomAPrechodnymBydliskom()
		{
			DapSession.Run(() =>
			{
				var stary = VO.Window.OnShowModal;
				int nVs = 0;
				try
				{
					var w = NovaKarta();
					w.GetControl("priezvisko").TextValue = "Nováková";
					w.GetControl("meno").TextValue = "Eva";
					w.GetControl("ulica").TextValue = "Hlavná";
					w.GetControl("cisul").TextValue = "5";
					var p = Stranka(w, "oTPPRECHBYDLISKO");
					p.GetControl("ulicap").TextValue = "Krátka";
					p.GetControl("cisulp").TextValue = "3";
					var z = Stranka(w, "oTPZASTUPCA");
					z.GetControl("priezv").TextValue = "Novák";
					z.GetControl("sz_meno").TextValue = "Ján";
					// the offered variable symbol is accepted; pick lists of look-alikes are left without a choice
					VO.Window.OnShowModal = o =>
					{
						if (o is Dialog d) d.PressButton("OnOkClicked");
						else if (o is ZoznamPopl zp) zp.PressButton("btnNavrat");
					};
					w.PressButton("btnOK");
					nVs = G.G_RODCIS;
				}
				finally { VO.Window.OnShowModal = stary; }
				try
				{
					Assert.Equal("Nováková", Text("select priezvisko from evidpopl where rodcis=" + nVs));
					Assert.Equal("Krátka 3", Text("select ulicap from evidpopl where rodcis=" + nVs));
					Assert.Equal("Novák", Text("select z.priezvisko from zastupca z join evidpopl e on z.tmstevidpopl=e.tmst where e.rodcis=" + nVs));
				}
				finally
				{
					if (nVs > 0) Prikaz("delete from " + G.G_DBESKRATKA + " where rodcis=" + nVs);
					Prikaz("delete from email where tmst in (select tmst from evidpopl where priezvisko='Nováková')");
					Prikaz("delete from zastupca where tmstevidpopl in (select tmst from evidpopl where priezvisko='Nováková')");
					Prikaz("delete from evidpopl where priezvisko='Nováková'");
				}
			});
		}

		[Fact]
		public void RozdelUlicu_OddeliCisloOdUlice()
		{
			DapSession.Run(() =>
			{
				var w = Karta();
				bool lStary = G.G_CISULIC;
				try
				{
					G.G_CISULIC = true;
					var a = (__Array)w.RozdelUlicu("Hlavná ulica 12");
					Assert.Equal("Hlavná ulica", RT.AsString(a[0]));
					Assert.Equal("12", RT.AsString(a[1]));
					G.G_CISULIC = false;
					a = (__Array)w.RozdelUlicu("Hlavná ulica 12");
					Assert.Equal("Hlavná ulica 12", RT.AsString(a[0]));
				}
				finally { G.G_CISULIC = lStary; w.EndWindow(); }
			});
		}
	}
}
