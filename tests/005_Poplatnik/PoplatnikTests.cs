// Tests of part 005 (the taxpayer card WinEdit with its pages Prechbydlisko/Zastupca, the pick list ZoznamPopl):
// the card as the register's button btnPopl and menu item Rôzne_Nová_veta open it, then rules of the same code.
using System;
using Xunit;
using XSharp;
using Tests.Common;
using G = Global.Functions;
using RT = XSharp.RT.Functions;

namespace Tests.Poplatnik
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
		static void NaPoplatnika1()
		{
			G.oEvidOkno.GoTop();
			object srv = __Usual.ToObject(G.oEvidOknoBr.Server);
			for (int i = 0; i < 100 && Convert.ToInt32(__Usual.ToObject(RT.IVarGet(srv, "rodcis"))) != 1; i++)
				RT.Send(srv, "Skip");
			Assert.Equal(1, Convert.ToInt32(__Usual.ToObject(RT.IVarGet(srv, "rodcis"))));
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
				string cOdkial = null;
				int nRiadkov = -1;
				try
				{
					var w = NovaKarta();
					VO.Window.OnShowModal = o =>
					{
						if (o is ZoznamPopl z) { cOdkial = z.odkial; nRiadkov = (int)((VO.ListView)z.GetControl("PoplView")).ItemCount; z.PressButton("btnNavrat"); }
					};
					w.GetControl("priezvisko").TextValue = "Duplicitná";
					G.pFokusMenoDBFPrem = "PRIEZVISKO";
					w.PreValidate();
					w.EndWindow();
				}
				finally
				{
					VO.Window.OnShowModal = stary;
					Prikaz("delete from evidpopl where rodcis in (9001, 9002)");
				}
				Assert.Equal("evidpopl", cOdkial);
				Assert.Equal(2, nRiadkov);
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
