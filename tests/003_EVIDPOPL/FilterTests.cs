// Tests of the register's filter: the menu "Filter" of EvidOkno -> EvidOknoBr._Filter -> 008's
// FilterOkno on the field that has the focus -> the register opens again (OpenEvidOkno) with the taxpayers of the
// filter (EvidFilter); on own demo taxpayers the test creates and deletes.
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using XSharp;
using Tests.Common;
using G = Global.Functions;
using RT = XSharp.RT.Functions;

namespace Tests.EVIDPOPL003
{
	[Collection("DaP")]
	public class FilterTests
	{
		/// <summary>
		/// The demo taxpayers' rodcis. They double as variable symbols, so they are chosen to be
		/// easy to pick out in the register.
		/// </summary>
		static readonly int[] Vs = { 9181, 9182, 9183 };

		static object Hodnota(string sql)
		{
			var s = new VO.SQLSelect(sql, G.oSpojenie1);
			s.Execute();
			object v = s.EoF ? null : __Usual.ToObject(s.FIELDGET(1));
			s.Close();
			return v;
		}

		static bool Prikaz(string sql)
		{
			bool ok = (bool)RT.Send(G.oShellOkno, "StmtExec", sql);
			// A failed statement is rolled back so that it doesn't ride along with the next
			// commit.
			RT.Send(G.oShellOkno, ok ? "Commit" : "Rollback");
			return ok;
		}

		static void Zmaz()
		{
			string zoznam = string.Join(",", Vs);
			Prikaz("delete from evidpopl where rodcis in (" + zoznam + ")");
			Prikaz("delete from e_skratka" + G.G_ROK + " where rodcis in (" + zoznam + ")");
		}

		// the variable symbols the register shows (its server back on the first row)
		static List<int> Riadky()
		{
			object s = __Usual.ToObject(G.oEvidOknoBr.Server);
			var l = new List<int>();
			RT.Send(s, "GoTop");
			while (!(bool)RT.IVarGet(s, "EoF"))
			{
				l.Add(Convert.ToInt32(__Usual.ToObject(RT.IVarGet(s, "rodcis"))));
				RT.Send(s, "Skip");
			}
			RT.Send(s, "GoTop");
			// Sorted, so the expected lists don't depend on the register's order.
			l.Sort();
			return l;
		}

		// the menu "Filter" of the register on the form's field cPole while a person answers FilterOkno with cOper and
		// cHodnota and presses cTlacidlo
		static void Filter(string cPole, string cOper, string cHodnota, string cTlacidlo)
		{
			bool lOkno = false;
			// Modal windows other than FilterOkno still reach the previous handler. The finally
			// restores it for later tests.
			var before = VO.Window.OnShowModal;
			VO.Window.OnShowModal = w =>
			{
				if (w is FilterOkno)
				{
					lOkno = true;
					if (cOper != null)
					{
						((VO.ComboBox)w.GetControl("ComboBox1")).TextValue = cOper;
						w.GetControl("SingleLineEdit1").TextValue = cHodnota;
					}
					w.PressButton(cTlacidlo);
				}
				else
				{
					before?.Invoke(w);
				}
			};
			try
			{
				G.oEvidOknoBr.ViewAs(new __Symbol("FORMVIEW"));
				G.pFokusMenoDBFPrem = cPole;
				G.oEvidOkno.ChooseMenuItem("_Filter");
			}
			finally
			{
				VO.Window.OnShowModal = before;
			}
			// Fails if the menu never opened FilterOkno, which the row checks alone would miss.
			Assert.True(lOkno);
		}

		// "Filter" on the surname keeps the register's taxpayers with it; "Pridaj podmienku" on the first name narrows
		// the filter (AND); "Zruš filter" gives the whole register back
		[Fact]
		public void Filter_of_the_register_and_its_clearing()
		{
			string rok = G.G_ROK;
			// Reuses an existing ks that meets G_KSPodmienka, so the demo rows fall inside the
			// register. If no such row exists, this is null and Trim throws.
			string ks = ((string)Hodnota("select min(ks) from e_skratka" + rok + " where " + G.G_KSPodmienka)).Trim();
			string[] mena = { "Anna", "Boris", "Cyril" };
			// "Iný Pfiltr" lacks "Pfiltrx", so the surname filter keeps only 9181 and 9182.
			string[] priezviska = { "Pfiltrxová", "Pfiltrx", "Iný Pfiltr" };
			// Clears rows left over from an earlier run that failed.
			Zmaz();
			try
			{
				for (int i = 0; i < Vs.Length; i++)
				{
					// Timestamps differ per row, ending in 180, 181 and 182.
					Assert.True(Prikaz("insert into evidpopl (tmst,rodcis,priezvisko,priezv,meno,a_rok) values ('01.01.2026  00:00:09:" + (180 + i) + "',"
						+ Vs[i] + ",'" + priezviska[i] + "','" + priezviska[i].ToUpperInvariant() + "','" + mena[i] + "','" + rok + "')"));
					Assert.True(Prikaz("insert into e_skratka" + rok + " (rodcis,ks,rozdel) values (" + Vs[i] + ",'" + ks + "'," + G.G_ROZDEL + ")"));
				}
				DapSession.Run(() =>
				{
					G.EvidFilter = "";
					G.VymercFilter = "";
					G.SQL_EVIDORDER = "";
					G.G_IbaJeden = false;
					EVIDPOPL.Functions.OpenEvidOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, false);
					int vsetky = Convert.ToInt32(Hodnota("select count(*) from evidpopl where " + G.FEvidPodm));
					// Other taxpayers must exist, or the narrowing by the filter would prove
					// nothing.
					Assert.True(Riadky().Count == vsetky && vsetky > Vs.Length);

					Filter("PRIEZVISKO", "$", "Pfiltrx", "btnfilter");         // surname contains "Pfiltrx"
					Assert.Equal("PRIEZVISKO LIKE '%Pfiltrx%'", G.EvidFilter.Trim());
					Assert.Equal(new List<int> { 9181, 9182 }, Riadky());
					Assert.Equal(2, G.EvidPocetViet);

					Filter("MENO", "=", "Bor", "btnaddfilter");                  // and the first name starts with "Bor"
					Assert.Equal(new List<int> { 9182 }, Riadky());
					Assert.Equal(9182, G.G_RODCIS);

					Filter("MENO", null, null, "OnCancel");                     // "Zruš filter"
					Assert.Equal("", G.EvidFilter);
					Assert.Equal(vsetky, Riadky().Count);
				});
			}
			finally
			{
				// Clears the filter and reopens the register, so later tests see it whole.
				DapSession.Run(() =>
				{
					G.EvidFilter = "";
					Zmaz();
					EVIDPOPL.Functions.OpenEvidOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, false);
				});
			}
		}
	}
}
