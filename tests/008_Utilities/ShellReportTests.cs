// Tests of part 008 (Utilities): the shell methods the print library (part 007) sends the shell late-bound, each from
// where the program sends it (the register's _Tlač opens the library, the template row, its button).
using System;
using System.IO;
using System.Linq;
using Xunit;
using XSharp;
using Tests.Common;
using G = Global.Functions;
using RT = XSharp.RT.Functions;

namespace Tests.UtilitiesPart
{
	[Collection("DaP")]
	public class ShellReportJobs
	{
		/// <summary>
		/// Returns the TalmelorOkno window that the action opened. It throws when none was opened.
		/// </summary>
		static TalmelorOkno Otvor(Action a)
		{
			var pred = VO.Window.OpenWindows.ToArray();
			a();
			return VO.Window.OpenWindows.OfType<TalmelorOkno>().First(w => !pred.Contains(w));
		}

		// the person clicks the library's row of that keyword (TLACLIB.druhdokl) in its template list
		static void NaVzor(TalmelorOkno w, string druhdokl) =>
			DapSession.KlikniRiadok((VO.DataWindow)__Usual.ToObject(RT.IVarGet(w, "oSFSub_Form3")), "druhdokl", druhdokl);

		// "Oprava vzoru" of a ReportPro template (t_riad rpt): the library's owner, the shell, opens the report in the
		// ReportPro editor over the program's ODBC source (the editor stand-in records what it was asked to open)
		[Fact]
		public void Oprava_vzoru_RPT_otvori_zostavu_v_editore_ReportPro()
		{
			DapSession.Run(() =>
			{
				string log = Path.Combine(VO.OutLog.Dir("reportpro"), "editor.log");
				// The log's length before the click is kept so that only text added by this edit
				// is read. It is 0 when the log does not exist yet.
				long pred = File.Exists(log) ? new FileInfo(log).Length : 0;
				// The boxes shown so far are counted so only new ones are checked.
				int boxy = DapSession.Boxes.Count;
				var w = Otvor(() => G.oEvidOkno.ChooseMenuItem("_Tlač"));
				try
				{
					NaVzor(w, "DENNY-SUMAR");
					w.PressButton("btneditvzor");
					Assert.DoesNotContain(DapSession.Boxes.Skip(boxy), b => b.StartsWith("Chyba"));
					string novy;
					using (var f = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					{
						f.Seek(pred, SeekOrigin.Begin);
						novy = new StreamReader(f).ReadToEnd();
					}
					Assert.Contains(@"edit c:\vzory\dennysumar.rpt (data source " + G.SQL_ODBC_ZDROJ + ")", novy);
					// the template is handed over: the library closes
					Assert.DoesNotContain(w, VO.Window.OpenWindows);
				}
				finally
				{
					// The window is closed only if the handover did not already close it.
					if (VO.Window.OpenWindows.Contains(w))
						w.EndWindow();
				}
			});
		}
	}
}
