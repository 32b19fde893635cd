// Tests of part 007's print library as a user drives it: the register's Tlač, a click on a template row, the
// library's Tlač button; what the job gives (the stand-ins' output under the drives folder).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using XSharp;
using Tests.Common;
using G = Global.Functions;
using RT = XSharp.RT.Functions;
using WF = System.Windows.Forms;

namespace Tests.Talmelor
{
	[Collection("DaP")]
	public class KniznicaTests
	{
		static string Out(string dir) => Path.Combine(Environment.GetEnvironmentVariable("DAP_DRIVES"), "out", dir);

		// the library from the register's menu; a click on the row of druhdokl (as mono gives it: the current cell moves
		// before the grid has the focus), then the library's Tlač
		static void Vytlac(string druhdokl)
		{
			VKniznici(w =>
			{
				var sub = (Sub_Form3)typeof(TalmelorOkno).GetField("oSFSub_Form3", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(w);
				var g = (WF.DataGridView)sub.Browser.Native;
				var riadok = g.Rows.Cast<WF.DataGridViewRow>().First(r => Convert.ToString(r.Cells["druhdokl"].Value).Trim() == druhdokl);
				g.CurrentCell = riadok.Cells[0];
				typeof(WF.DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(g, new object[] { new WF.DataGridViewCellEventArgs(0, riadok.Index) });
				Assert.Equal(druhdokl, ((string)RT.IVarGet(__Usual.ToObject(sub.Server), "druhdokl")).Trim());
				w.PressButton("btntlac");
			});
		}

		// the library from the register's menu (Tlač), a piece of work on it, then the windows it opened closed
		static void VKniznici(Action<TalmelorOkno> akcia)
		{
			var pred = VO.Window.OpenWindows.ToArray();
			G.oEvidOkno.ChooseMenuItem("_Tlač");
			try { akcia(VO.Window.OpenWindows.OfType<TalmelorOkno>().First(x => !pred.Contains(x))); }
			finally
			{
				foreach (var x in VO.Window.OpenWindows.Where(x => !pred.Contains(x)).ToArray())
					x.EndWindow();
			}
		}

		// ---- Zobraz doklady of a taxpayer with no document in the DMS: on the empty list Zobraziť leaves the list open without
		// an error, Nový goes on to a new document ----
		[Fact]
		public void Empty_document_list_takes_its_buttons()
		{
			var pred = VO.Window.OnShowModal;
			bool otvoreny = false;
			VO.Window.OnShowModal = d =>
			{
				if (d is DMS_METADATA m)
				{
					m.PressButton("btnZobrazit");
					otvoreny = !m.IsDestroyed;
					m.PressButton("btnNovy");
					Assert.Equal(-2, m.E_RETURN);
				}
				else pred?.Invoke(d);
			};
			try { DapSession.Run(() => VKniznici(w => Assert.Empty(DapSession.BoxesOf(() => w.PressButton("btnZobraz"))))); }
			finally { VO.Window.OnShowModal = pred; }
			Assert.True(otvoreny);
		}

		// ---- a Word report over an SQL table (Mesačné úhrady): the template is merged with the table's rows and printed ----
		[Fact]
		public void Word_report_prints_the_template_merged_with_the_report_table()
		{
			DapSession.Run(() =>
			{
				var pred = Directory.Exists(Out("word")) ? Directory.GetFiles(Out("word")) : new string[0];
				Vytlac("MESACNEUHRADY2013");
				string tlac = Directory.GetFiles(Out("word"), "print_*_mesuhr.txt").Single(f => !pred.Contains(f));
				var s = new VO.SQLSelect("select cemar from " + G.G_Talmelor_cez_sql_File, G.oSpojenie1);
				s.Execute();
				string cemar = ((string)RT.AsString(s.FIELDGET(1))).Trim();
				s.Close();
				Assert.NotEqual("0.00", cemar);
				Assert.Matches(@"cemar:\s+" + System.Text.RegularExpressions.Regex.Escape(cemar), File.ReadAllText(tlac));
			});
		}

		// ---- a statistic after another (dogs to a text, then entry permits to ReportPro from c:\talmelor\RP3zost2_sql.rpt,
		// where the code looks): the preview shows the report's own table (genrpt_<user>), not the dogs' GENRPT.DBF ----
		[Fact]
		public void Statistic_preview_shows_its_own_rows_only()
		{
			DapSession.Run(() =>
			{
				Vytlac("PES-STATISTIKA");
				Assert.Empty(DapSession.BoxesOf(() => Vytlac("VJAZD-STATISTIKA")));
				string nahlad = File.ReadAllText(Path.Combine(Out("reportpro"), "RP3zost2_sql.txt"));
				Assert.Contains("report: c:\\talmelor\\RP3zost2_sql.rpt", nahlad);
				Assert.Contains("genrpt_" + G.SQL_KOD_LOGIN, nahlad);
				Assert.DoesNotContain("pes v", nahlad);
			});
		}

		// ---- Pomoc on the claims row (its template pohladavky.rpt): the help of the report's columns ----
		[Fact]
		public void Claims_row_help_describes_the_report_columns()
		{
			DapSession.Run(() =>
			{
				VKniznici(w =>
				{
					var pred = VO.Window.OpenWindows.ToArray();
					DapSession.KlikniRiadok((VO.DataWindow)__Usual.ToObject(RT.IVarGet(w, "oSFSub_Form3")), "druhdokl", "POHLADAVKY-VRAKUNA");
					w.PressButton("btnHelp");
					var pomoc = VO.Window.OpenWindows.OfType<Utilities.RtfHelp>().First(x => !pred.Contains(x));
					Assert.Contains("Po splatnosti do 30 dní (pohl_out30)", (string)pomoc.GetControl("rtfHelp").TextValue);
				});
			});
		}

		// ---- the statement of the property tax (VYKAZ) of the DzN user dzn, from the program's start as dzn (the cadastral
		// areas): the land tax of the year by kinds of land into vykazdzn, which the report lists, the CSV beside it ----
		[Fact]
		public void Statement_lists_the_land_tax_by_kind()
		{
			DapSession.Run(() =>
			{
				try
				{
					DapSession.Login("dzn", DapSession.Heslo, () => new XApp().Start());
					Assert.Empty(DapSession.BoxesOf(() => Vytlac("VYKAZ")));
					// the demo's land (kind 1, none of the statement's kinds a-h): one taxpayer with land (R9 S1), no sums by kind
					string[] riadok = File.ReadAllLines(Path.Combine(Out("reportpro"), "vykaz.txt")).SkipWhile(r => r != "table vykazdzn").ElementAt(1).Split('|');
					Assert.Equal(new[] { "2026", "0", "0.00" }, riadok.Take(3).Select(x => x.Trim()));
					Assert.Equal("1", riadok[73].Trim());
					// the CSV: the land tax's rows R1-R9 and the rates of the office's area (Staré Mesto)
					string csv = File.ReadAllText(VO.OutLog.MapPath(G.G_TEMP_TXT + "\\vykaz.csv"), System.Text.Encoding.GetEncoding(1250));
					Assert.Contains("\"R9\",,\"0.00\"", csv);
					Assert.Contains("\"sadzby-dane-z-bytov,1\"\r\n\"Sa\",\"S1\",\"S2\"\r\n\"Staré Mesto\",\"", csv);
				}
				finally { DapSession.Login(DapSession.Kod, DapSession.Heslo, () => new XApp().Start()); }
			});
		}

		// ---- the statement's rates of flats as dzn: a kind the flats' rates lack is 0, not the rate of the buildings'
		// section before it (a building rate of kind a, the flats have no kind a) ----
		[Fact]
		public void Statement_rates_of_flats_keep_no_building_rate()
		{
			DapSession.Run(() =>
			{
				Func<string, bool> prikaz = sql =>
				{
					bool ok = (bool)RT.Send(G.oShellOkno, "StmtExec", sql);
					RT.Send(G.oShellOkno, ok ? "Commit" : "Rollback");
					return ok;
				};
				Assert.True(prikaz("insert into koef (tmst, skratka, druh, popis, pzakl, a_rok) values ('p007-sta-a', 'STA', 'a', 'stavby na bývanie a', 0.33, '" + G.G_ROK_LAST + "')"));
				try
				{
					DapSession.Login("dzn", DapSession.Heslo, () => new XApp().Start());
					Assert.Empty(DapSession.BoxesOf(() => Vytlac("VYKAZ")));
					string csv = File.ReadAllText(VO.OutLog.MapPath(G.G_TEMP_TXT + "\\vykaz.csv"), System.Text.Encoding.GetEncoding(1250));
					Assert.Contains("\"sadzby-dane-zo-stavieb,1\"\r\n\"Sa\",\"S1\",\"S2\",\"S3\",\"S4\",\"S5\",\"S6\",\"S7\",\"S8\",\"S9\"\r\n\"Staré Mesto\",\"0.3300\",", csv);
					Assert.Contains("\"sadzby-dane-z-bytov,1\"\r\n\"Sa\",\"S1\",\"S2\"\r\n\"Staré Mesto\",\"0.0000\",", csv);
				}
				finally
				{
					prikaz("delete from koef where tmst='p007-sta-a'");
					DapSession.Login(DapSession.Kod, DapSession.Heslo, () => new XApp().Start());
				}
			});
		}

		// ---- the statement's row is the DzN user's (t_kod dzn): demo's library does not list it, so demo can't start the
		// statement whose rates' part needs the cadastral areas of a DzN user's start ----
		[Fact]
		public void Statement_is_listed_to_the_DzN_user_only()
		{
			DapSession.Run(() => VKniznici(w =>
			{
				var g = (WF.DataGridView)((VO.DataWindow)__Usual.ToObject(RT.IVarGet(w, "oSFSub_Form3"))).Browser.Native;
				var druhy = g.Rows.Cast<WF.DataGridViewRow>().Select(r => Convert.ToString(r.Cells["druhdokl"].Value).Trim()).ToList();
				Assert.Contains("DZN2013-SUMAR", druhy);
				Assert.DoesNotContain("VYKAZ", druhy);
			}));
		}

		// ---- the daily summary of payments (DENNY-SUMAR, a ReportPro report over dennysumar<KS>) after the dog statistic:
		// the office's payments, not the dogs' GENRPT.DBF; the library's protocols list the protocol table (empty until a
		// protocol is written), no SQL error ----
		[Fact]
		public void Daily_summary_lists_the_payments_and_protocols_open()
		{
			DapSession.Run(() =>
			{
				Vytlac("PES-STATISTIKA");
				Vytlac("DENNY-SUMAR");
				string nahlad = File.ReadAllText(Path.Combine(Out("reportpro"), "dennysumar.txt"));
				Assert.Contains("table dennysumar02", nahlad);
				Assert.Contains("252.00", nahlad);
				Assert.DoesNotContain("pes v", nahlad);
				VKniznici(w => Assert.Empty(DapSession.BoxesOf(() => { w.PressButton("btnOk_Protokol"); w.PressButton("btnError_Protokol"); })));
			});
		}

		// ---- the decision to ÚPVS (the library's "ÚPVS" on the demo's row ROZH, first taxpayer Horváth): his electronic
		// box, shipped active for delivery, passes the check and the send dialog opens for it ----
		[Fact]
		public void Upvs_send_opens_for_the_taxpayers_electronic_box()
		{
			DapSession.Run(() =>
			{
				string dialog = null;
				var pred = VO.Window.OpenWindows.ToArray();
				var predHook = VO.Window.OnShowModal;
				VO.Window.OnShowModal = d => { if (d is TALMELOR.DialogPohladTalmelor) dialog = d.Caption; else predHook?.Invoke(d); };
				try
				{
					G.oEvidOkno.GoTop();
					RT.Send(G.oEvidOkno, "_Tlač");
					var w = VO.Window.OpenWindows.OfType<TalmelorOkno>().First(x => !pred.Contains(x));
					object s = __Usual.ToObject(RT.IVarGet(__Usual.ToObject(RT.IVarGet(w, "oSFSub_Form3")), "Server"));
					for (RT.Send(s, "GoTop"); ((string)RT.IVarGet(s, "druhdokl")).Trim() != "ROZH"; RT.Send(s, "Skip")) { }
					var boxy = DapSession.BoxesOf(() => w.PressButton("btnGeneruj1"));
					Assert.True(dialog != null, string.Join(" / ", boxy));
					Assert.Contains("rc://sk/7010101109_horvath_peter", dialog);
				}
				finally
				{
					VO.Window.OnShowModal = predHook;
					foreach (var x in VO.Window.OpenWindows.Where(x => !pred.Contains(x)).ToArray())
						x.EndWindow();
				}
			});
		}
	}
}
