// Tests of part 007: the send of a document to ÚPVS through the office's registry: from the
// register's _Tlač, a template of the print library, the ÚPVS button (btnGeneruj1) and its dialog DialogPohladTalmelor.
// The office's settings are those of an office with ISSAMO's registry (PARAMSAMO posta, priamyzapisdoposty, zenmenex),
// set for the test and put back after it.
using System;
using System.IO;
using System.Linq;
using Xunit;
using XSharp;
using Tests.Common;
using G = Global.Functions;
using RT = XSharp.RT.Functions;

namespace Tests.Talmelor
{
	/// <summary>
	/// Tests in one xUnit collection run one after another, so they never change the shared
	/// session, settings or tables at the same time.
	/// </summary>
	[Collection("DaP")]
	public class UpvsTests
	{
		/// <summary>
		/// Returns the first column of the first row, or null when there is no row. An __Float
		/// becomes a double so that callers can convert it or compare it as a plain number.
		/// </summary>
		static object Hodnota(string sql)
		{
			var s = new VO.SQLSelect(sql, G.oSpojenie1);
			s.Execute();
			object v = s.EoF ? null : __Usual.ToObject(s.FIELDGET(1));
			s.Close();
			return v is __Float f ? (double)f : v;
		}

		/// <summary>
		/// A missing row gives "". Trimming removes the padding of fixed-width columns so the
		/// values compare exactly.
		/// </summary>
		static string Text(string sql) => (Hodnota(sql) ?? "").ToString().Trim();

		/// <summary>
		/// Each statement is committed when it runs and rolled back when it fails, so no
		/// transaction is left open. The result tells whether it ran.
		/// </summary>
		static bool Prikaz(string sql)
		{
			bool ok = (bool)RT.Send(G.oShellOkno, "StmtExec", sql);
			RT.Send(G.oShellOkno, ok ? "Commit" : "Rollback");
			return ok;
		}

		static readonly System.Text.Encoding Ansi = System.Text.Encoding.GetEncoding(1250);

		/// <summary>
		/// Maps a drive-letter path into the test drives folder: "C:\vzory\a.doc" becomes
		/// DAP_DRIVES + "/c/vzory/a.doc". The path must start with a letter and a colon.
		/// </summary>
		static string Disk(string winPath) =>
			Path.Combine(Environment.GetEnvironmentVariable("DAP_DRIVES"), char.ToLowerInvariant(winPath[0]) + winPath.Substring(2).Replace('\\', '/'));

		// the office's PARAMSAMO settings of the year, read again as after a change in the PARAMSAMO list; without any,
		// the values of the start (InitGlobalSamo: a removed code keeps its value until the next start)
		static void Nastavenia(params string[] kodHodnota)
		{
			// The three codes are deleted first, even when none are given back, so only the pairs
			// passed here exist for the year.
			Prikaz("delete from paramsamo where kod in ('posta','priamyzapisdoposty','zenmenex') and a_rok='" + G.G_ROK + "'");
			if (kodHodnota.Length == 0)
			{
				G.G_POSTA = false;
				G.G_POSTA_DATABAZA = "";
				G.GPriamyZapisDoPosty = "";
				G.G_ZENMENEX = false;
			}
			// Arguments come in code, value pairs. An odd count fails on the last pair. Values are
			// put into the SQL unescaped.
			for (int i = 0; i < kodHodnota.Length; i += 2)
				Assert.True(Prikaz("insert into paramsamo (kod, hodnota, popis, a_rok) values ('" + kodHodnota[i] + "', '" + kodHodnota[i + 1] + "', '', '" + G.G_ROK + "')"));
			Parametre.Functions.ReadPARAMSAMO();
		}

		// ---- send a decision to ÚPVS: the registry record is written, the ÚPVS form with its metadata goes to the registry;
		// the document (its doklady row) is filed in the DMS folder (PARAMSAM CESTA_DMS_DOKUMENT) and list, which "Zobraz doklady"
		// shows and whose Zobraziť opens it; a second send on the same day is refused ----
		[Fact]
		public void Decision_is_sent_to_UPVS_through_the_registry()
		{
			string popis = "Rozhodnutie - daň z nehnuteľností (ÚPVS)";
			string kdeFee = "a_rok='" + G.G_ROK + "' and format='" + RT.AsString(G.G_FORMAT_BEZ_ROK[0]) + "'";
			string registratura = VO.OutLog.Dir("registratura");
			// Files already in the registry folder are listed so that later checks see only what
			// this send wrote.
			var pred = Directory.GetFiles(registratura).ToList();
			var predTlac = Directory.GetFiles(VO.OutLog.Dir("word"));
			DapSession.Run(() =>
			{
				// The user's registry code and the fee's file are saved so the finally block can
				// put them back.
				string kodPosta = Text("select kod_posta from kody where kod='" + DapSession.Kod + "'");
				int spis = Convert.ToInt32(Hodnota("select spis from cispristup where " + kdeFee));
				string zaznam = null;
				TalmelorOkno w = null;
				// The previous modal handler is kept. Dialogs this test does not answer go to it,
				// and it is restored at the end.
				var predDialog = VO.Window.OnShowModal;
				try
				{
					// the template: the demo's decision (a Word document with its HRM field file, 000_Global/drives/c/vzory)
					// the office: ISSAMO's registry, prints written to it directly, ÚPVS through it; the fee's file in the registry
					// and the user's registry code, as the start reads them (VyberPristup)
					Nastavenia("posta", "posta", "priamyzapisdoposty", "A", "zenmenex", "A");
					Assert.True(Prikaz("update cispristup set spis=12 where " + kdeFee));
					Assert.True(Prikaz("update kody set kod_posta='demo' where kod='" + DapSession.Kod + "'"));
					Assert.True(DapSession.Relogin());
					// the taxpayer: Horváth, whose electronic box the demo holds (rc://sk/..., active for delivery)
					DapSession.NaPoplatnika(2);

					// The generated decision is deleted so that reading it later proves this run
					// wrote it.
					File.Delete(Disk(G.G_TEMP_TALMELOR + "\\_talmelor.doc"));
					// Windows open before _Tlač are listed so the library window it opens can be
					// told apart. First throws if none opened.
					var okna = VO.Window.OpenWindows.ToArray();
					G.oEvidOkno.ChooseMenuItem("_Tlač");
					w = VO.Window.OpenWindows.OfType<TalmelorOkno>().First(o => !okna.Contains(o));
					bool dialog = false;
					// The view dialog is answered with btnTalmelor. The flag shows the send
					// actually reached it.
					VO.Window.OnShowModal = d =>
					{
						if (d is TALMELOR.DialogPohladTalmelor)
						{
							dialog = true;
							d.PressButton("btnTalmelor");
						}
						else predDialog?.Invoke(d);
					};

					// Message boxes shown during the send are collected. They are printed in the
					// failure messages and must be empty on success.
					var boxy = DapSession.BoxesOf(() =>
					{
						DapSession.KlikniRiadok((VO.DataWindow)__Usual.ToObject(RT.IVarGet(w, "oSFSub_Form3")), "druhdokl", "ROZH");
						w.PressButton("btnGeneruj1");
					});
					Assert.True(dialog, string.Join(" / ", boxy));
					// the registry record of the outgoing decision: to the taxpayer's electronic box, in the fee's file (spis),
					// numbered by the registry, with its number made from the registry's pattern
					zaznam = Text("select id_zaznam from r_zaznam where vec='" + popis + "'");
					Assert.True(zaznam != "", string.Join(" / ", boxy));
					Assert.Equal("O|Elektronická schránka|100|rc://sk/7010101109_horvath_peter|demo",
						Text("select smer_posty || '|' || typ_zasielky || '|' || druh_posty || '|' || id_govis || '|' || vybavuje_kto from r_zaznam where id_zaznam='" + zaznam + "'"));
					// to Horváth at his address, as the register holds them (surname, first name, street, postcode, town)
					Assert.Equal("Horváth Peter,Obchodná 5,81106 Bratislava|Horváth Peter|Obchodná 5|81106|Bratislava",
						Text("select odoslane_popis || '|' || rtrim(adr_meno) || '|' || adr_ulica || '|' || adr_psc || '|' || adr_mesto from r_zaznam where id_zaznam='" + zaznam + "'"));
					string cislo = Text("select cislo_konania from r_zaznam where id_zaznam='" + zaznam + "'");
					Assert.Matches(@"^FO/DAN/\d+-\d+/" + G.G_ROK + "/DR$", cislo);
					// the ÚPVS form (general agenda) with its metadata went to the registry: the request written by the host
					string poziadavka = Directory.GetFiles(registratura).Except(pred).Single(f => f.EndsWith("_PripojPrilohu_EXT_XML.txt"));
					string obsah = File.ReadAllText(poziadavka);
					Assert.Contains("arg1: demo", obsah);
					Assert.Contains("ID_EXT_APP: " + zaznam, obsah);
					Assert.Contains("NAZOV: " + popis, obsah);
					Assert.Contains("POPIS: " + cislo, obsah);
					Assert.Contains("TYP: Odoslaná", obsah);
					Assert.Contains("TypFormulara: App.GeneralAgenda", obsah);
					Assert.Contains("<subject>" + popis + "</subject>", obsah);
					// the registry took it: the record's message type is kept
					Assert.Equal("App.GeneralAgenda|1.9", Text("select messagetype || '|' || messageversion from r_zaznam_ext where id_zaznam='" + zaznam + "'"));
					// and the decision itself was made from the template on Horváth's row, with no error box on the way
					string rozhodnutie = File.ReadAllText(Disk(G.G_TEMP_TALMELOR + "\\_talmelor.doc"), Ansi);
					Assert.StartsWith("[c:\\vzory\\rozhodnutie.doc]", rozhodnutie);
					Assert.Contains("PRIEZVISKO=Horváth\r\nULICA=Obchodná 5\r\nOBEC=Bratislava\r\n", rozhodnutie);
					Assert.Empty(boxy);
					// the document of today, with the record's number, filed in the DMS folder and list under its ID (kodobalka)
					string dnes = RT.DToC(RT.Today());
					Assert.Equal(cislo + "|ROZH|2|" + dnes, Text("select obalka || '|' || druhdokl || '|' || rodcis || '|' || datum from doklady where popis='" + popis + "'"));
					string id = Text("select kodobalka from doklady where popis='" + popis + "'");
					string subor = Text("select cesta_fs || '\\' || subor_fs from dms_metadata where druh='Pošta' and id=" + id);
					Assert.StartsWith("c:\\dms\\vlastny\\posta\\" + G.G_ROK + "\\rozhodnutie_", subor);
					Assert.Contains("priezvisko: Horváth", File.ReadAllText(Disk(subor)));
					Assert.Contains(Directory.GetFiles(VO.OutLog.Dir("word"), "print_*_rozhodnutie.txt").Except(predTlac), f => File.ReadAllText(f).Contains("priezvisko: Horváth"));
					// Zobraz doklady lists it, its Zobraziť opens that file
					string zoznam = null, tlacidlo = "btnZobrazit";
					// The DMS list records its row count and selected ID, then presses whatever
					// tlacidlo holds at that moment. The second send below changes it to Nový.
					VO.Window.OnShowModal = d =>
					{
						if (d is TALMELOR.DialogPohladTalmelor) d.PressButton("btnTalmelor");
						else if (d is DMS_METADATA m)
						{
							object sel = __Usual.ToObject(RT.IVarGet(m, "oP_Sel"));
							zoznam = Convert.ToInt32(__Usual.ToObject(RT.IVarGet(sel, "RecCount"))) + "|" + Convert.ToInt32(__Usual.ToObject(RT.IVarGet(sel, "ID")));
							m.PressButton(tlacidlo);
						}
						else predDialog?.Invoke(d);
					};
					Assert.Empty(DapSession.BoxesOf(() => w.PressButton("btnZobraz")));
					Assert.Equal("1|" + id, zoznam);
					Assert.EndsWith("ShellExecute open " + subor, File.ReadLines(Path.Combine(VO.OutLog.Dir("run"), "commands.log")).Last());
					// a second send: the list of the taxpayer's documents, its Nový, and the check of the day's document
					zoznam = null;
					tlacidlo = "btnNovy";
					boxy = DapSession.BoxesOf(() => w.PressButton("btnGeneruj1"));
					Assert.Equal("1|" + id, zoznam);
					Assert.Contains(boxy, b => b.Contains("Dokument pre aktuálny dátum " + dnes + " existuje"));
					// The refused second send must leave the document count at one.
					Assert.Equal("1", Text("select count(*) from doklady where popis='" + popis + "'"));
				}
				finally
				{
					// The handler and window are put back first so cleanup runs without the test's
					// dialog answers.
					VO.Window.OnShowModal = predDialog;
					if (w != null && VO.Window.OpenWindows.Contains(w)) w.EndWindow();
					// Rows are deleted in this order because each subquery reads a table deleted
					// after it: dms_metadata through doklady, r_zaznam_ext through r_zaznam,
					// r_spis_index through r_spis.
					Prikaz("delete from dms_metadata where evc in (select tmst from doklady where popis='" + popis + "')");
					Prikaz("delete from doklady where popis='" + popis + "'");
					Prikaz("delete from r_zaznam_ext where id_zaznam in (select id_zaznam from r_zaznam where vec='" + popis + "')");
					Prikaz("delete from r_spis_index where id_spis in (select id_spis from r_spis where vec='" + popis + "')");
					Prikaz("delete from r_spis where vec='" + popis + "'");
					Prikaz("delete from r_zaznam where vec='" + popis + "'");
					// Clearing the settings resets the globals as well. Relogin then rereads the
					// restored file and registry code the way the start does.
					Nastavenia();
					Prikaz("update cispristup set spis=" + spis + " where " + kdeFee);
					Prikaz("update kody set kod_posta='" + kodPosta + "' where kod='" + DapSession.Kod + "'");
					DapSession.Relogin();
				}
			});
		}

		// a template not allowed to write documents (T_DOKLAD .F.) is not sent: no dialog, no registry record, nothing to the registry
		[Fact]
		public void Template_without_documents_is_not_sent_to_UPVS()
		{
			string popis = "Oznámenie poplatníkovi";   // the demo's notice (OZN): T_DOKLAD .F.
			string registratura = VO.OutLog.Dir("registratura");
			var pred = Directory.GetFiles(registratura).ToList();
			DapSession.Run(() =>
			{
				G.oEvidOkno.GoTop();
				TalmelorOkno w = null;
				var predDialog = VO.Window.OnShowModal;
				bool dialog = false;
				try
				{
					Nastavenia("posta", "posta", "priamyzapisdoposty", "A", "zenmenex", "A");
					var okna = VO.Window.OpenWindows.ToArray();
					G.oEvidOkno.ChooseMenuItem("_Tlač");
					w = VO.Window.OpenWindows.OfType<TalmelorOkno>().First(o => !okna.Contains(o));
					// The dialog is only recorded, never answered, since it must not appear at
					// all.
					VO.Window.OnShowModal = d => { if (d is TALMELOR.DialogPohladTalmelor) dialog = true; else predDialog?.Invoke(d); };
					var boxy = DapSession.BoxesOf(() =>
					{
						DapSession.KlikniRiadok((VO.DataWindow)__Usual.ToObject(RT.IVarGet(w, "oSFSub_Form3")), "druhdokl", "OZN");
						w.PressButton("btnGeneruj1");
					});
					Assert.Contains(boxy, b => b.Contains("Dokument nemá povolenie na zápis do dokladov, zaslanie do Úpvs je blokované"));
					Assert.False(dialog);
					Assert.Equal("0", Text("select count(*) from r_zaznam where vec='" + popis + "'"));
					Assert.Empty(Directory.GetFiles(registratura).Except(pred).Where(f => f.EndsWith("_PripojPrilohu_EXT_XML.txt")));
				}
				finally
				{
					VO.Window.OnShowModal = predDialog;
					if (w != null && VO.Window.OpenWindows.Contains(w)) w.EndWindow();
					Nastavenia();
				}
			});
		}
	}
}
