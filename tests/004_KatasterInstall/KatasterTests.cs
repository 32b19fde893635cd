// Tests of part 004 (the cadastre: DlgZmeny "Zmeny v katastri" and VyberRodcis): one test per job, through the
// program's own code as the register's menu item Rôzne_Kataster_Zmeny reaches it, then rules of the same code.
using System;
using System.IO;
using System.Linq;
using Xunit;
using XSharp;
using Tests.Common;
using G = Global.Functions;
using RT = XSharp.RT.Functions;

namespace Tests.Kataster
{
	[Collection("DaP")]
	public class KatasterTests
	{
		/// <summary>
		/// The connection may be held either in a usual or directly; Pripojenie unwraps both.
		/// </summary>
		static VO.SQLConnection Spojenie => Pripojenie(G.oSpojenie1);

		static VO.SQLConnection Pripojenie(object o)
		{
			return o is __Usual u ? (VO.SQLConnection)__Usual.ToObject(u) : (VO.SQLConnection)o;
		}

		/// <summary>
		/// The argument is a table name with an optional where clause, for example "vl where
		/// zmena='Z'".
		/// </summary>
		static int Pocet(string sql)
		{
			var s = new VO.SQLSelect("select count(*) from " + sql, Spojenie);
			s.Execute();
			object v = __Usual.ToObject(s.FIELDGET(1));
			if (v is __Float f)
				v = (double)f;
			int n = Convert.ToInt32(v);
			s.Close();
			return n;
		}

		static void Prikaz(string sql)
		{
			bool ok = (bool)RT.Send(G.oShellOkno, "StmtExec", sql);
			RT.Send(G.oShellOkno, ok ? "Commit" : "Rollback");
			// The statement is the failure message, so a failing SQL shows itself.
			Assert.True(ok, sql);
		}

		// the exchange files of one cadastral area as the cadastre office delivers them: <TalmelorVzor>\kataster<yymmdd>\XX<ku>.dbf
		static void ZapisDbf(string cTab, int nKu, string[][] aStruct, object[][] aRiadky)
		{
			string cDnes = RT.DToC(RT.Today());
			// Takes yy, mm and dd out of the dd.mm.yyyy string. The result must match
			// DemoDodavka's "yyMMdd" folder.
			string cAdr = G.G_TalmelorVzor + "\\kataster" + RT.SubStr(cDnes, 9, 2) + RT.SubStr(cDnes, 4, 2) + RT.SubStr(cDnes, 1, 2);
			XSharp.Core.Functions.DirMake(cAdr);
			var aS = new __Array(new __Usual[0]);
			foreach (var f in aStruct)
				RT.AAdd(aS, new __Array(new __Usual[] { f[0], f[1], Convert.ToInt32(f[2]), Convert.ToInt32(f[3]) }));
			// File name is the table plus the area, e.g. VL804096; nKu 0 gives the bare table
			// name.
			string cSubor = cAdr + "\\" + cTab + (nKu > 0 ? nKu.ToString() : "");
			Assert.True(RT.DbCreate(cSubor, aS, "DBFCDX"));
			var db = new VO.DbServer(cSubor);
			foreach (var r in aRiadky)
			{
				db.Append();
				for (int i = 0; i < r.Length; i++)
					db.FIELDPUT(new __Symbol(aStruct[i][0]), r[i] is string s ? new __Usual(s) : new __Usual(Convert.ToInt32(r[i])));
			}
			db.Close();
		}

		/// <summary>
		/// Each "NAME,TYPE,LEN,DEC" becomes the four parts of one field.
		/// </summary>
		static string[][] N(params string[] a) { var r = new string[a.Length][]; for (int i = 0; i < a.Length; i++) r[i] = a[i].Split(','); return r; }

		static void ZapisKataster(int nKu, string cVlastnik)
		{
			// Per area: sheet 100 is a natural person (KPV 3, IČO 800101) and sheet 101 a firm
			// (KPV 1, IČO 31234567). Two areas give 4 VL rows and 2 of each kind.
			ZapisDbf("VL", nKu, N("CLV,N,8,0", "PCS,N,6,0", "CIT,N,12,0", "MEN,N,12,0", "PVZ,N,4,0", "KPV,N,2,0", "ICO,N,12,0", "RCI,N,12,0", "VLA,C,150,0", "TVL,N,4,0", "CRC,N,8,0", "CRC1,N,8,0"),
				new[] { new object[] { 100, 1, 1, 1, 1, 3, 800101, 0, cVlastnik, 1, 0, 0 }, new object[] { 101, 1, 1, 2, 1, 1, 31234567, 0, "Firma s.r.o.", 1, 0, 0 } });
			ZapisDbf("UZ", nKu, N("CEL,N,8,0", "SIP,C,20,0", "SEK,C,20,0", "PKS,C,20,0", "PVZ,N,4,0", "RZP,C,20,0", "KPV,N,2,0", "PPE,C,20,0", "ICO,N,12,0", "UZI,C,150,0", "CRC,N,8,0"),
				new[] { new object[] { 5, "1", "1", "1", 1, "1", 3, "1", 800101, cVlastnik, 0 } });
			ZapisDbf("BP", nKu, N("ICP,C,20,0", "CLV,N,8,0", "PCS,N,6,0", "BNP,C,20,0", "CIP,C,20,0", "CIB,C,20,0", "CNP,C,20,0", "CIV,C,20,0", "VYM,N,12,0", "PEC,C,20,0", "CIT,N,12,0", "MEN,N,12,0", "PVZ,N,4,0", "KPV,N,2,0", "CRC,N,8,0"),
				new[] { new object[] { "1", 100, 1, "1", "12", "3", "1", "1", 60, "1", 1, 1, 1, 3, 0 } });
			ZapisDbf("CS", nKu, N("ICS,C,20,0", "CLV,N,8,0", "CEL,N,8,0", "CPA,N,8,0", "PEC,C,20,0", "VYM,N,12,0", "PKK,C,20,0", "DRS,C,20,0", "PVZ,N,4,0", "KPV,N,2,0", "CRC,N,8,0"),
				new[] { new object[] { "1", 100, 5, 121, "1", 300, "1", "20", 1, 3, 0 } });
			ZapisDbf("PA", nKu, N("CPA,N,8,0", "VYM,N,12,0", "KVV,C,20,0", "DRP,C,20,0", "DON,C,20,0", "PKK,C,20,0", "MSS,C,20,0", "PEC,C,20,0", "CEL,N,8,0", "CLV,N,8,0", "KPV,N,2,0", "UMP,C,20,0", "PVZ,N,4,0", "MIV,C,20,0", "CLM,C,20,0", "DRV,C,20,0", "PRP,C,20,0", "SPN,C,20,0", "CRC,N,8,0"),
				new[] { new object[] { 121, 500, "1", "13", "1", "1", "1", "1", 5, 100, 3, "1", 1, "1", "1", "1", "1", "1", 0 } });
		}

		// the shipped demo delivery (c:\talmelor\kataster: the demo taxpayers as owners in both areas, the code lists) laid into
		// the folder of the day, as scripts/setup.sh lays it
		static void DemoDodavka()
		{
			string cKat = Path.Combine(Environment.GetEnvironmentVariable("DAP_DRIVES"), "c", "talmelor", "kataster");
			// an earlier import of the code lists closes only its last server (PKK): DRP, DRS and DRV stay open until collected
			GC.Collect();
			GC.WaitForPendingFinalizers();
			foreach (string f in Directory.GetFiles(cKat))
				File.Copy(f, Path.Combine(cKat + DateTime.Today.ToString("yyMMdd"), Path.GetFileName(f)), true);
		}

		// the dialog as the register's menu opens it; the modal dialog's buttons are pressed while it shows
		static void VDialogu(Action<DlgZmeny> a)
		{
			var stary = VO.Window.OnShowModal;
			try
			{
				// The handler restores the previous one before running the action, so modals the
				// action opens go elsewhere, or to a handler the action installs itself.
				VO.Window.OnShowModal = w => { if (w is DlgZmeny d) { VO.Window.OnShowModal = stary; a(d); } };
				G.oEvidOkno.ChooseMenuItem("Rôzne_Kataster_Zmeny");
			}
			finally { VO.Window.OnShowModal = stary; }
		}

		static void NovyKataster(string cVlastnik)
		{
			ZapisKataster(804096, cVlastnik);
			ZapisKataster(804274, cVlastnik);
			VDialogu(d => d.PressButton("btnNovyKataster"));
		}

		// the import of the shipped demo delivery and its code lists, then their check
		[Fact]
		public void ImportNovehoKatastraZDbf()
		{
			DapSession.Run(() =>
			{
				DemoDodavka();
				VDialogu(d => d.PressButton("btnNovyKataster"));
				Assert.Equal(3, Pocet("vl where kataster=804096"));
				Assert.Equal(2, Pocet("vl where kataster=804274"));
				Assert.Equal(1, Pocet("uz where kataster=804096 and uzi='Horváth Peter, Obchodná 5, Bratislava'"));
				Assert.Equal(1, Pocet("bp"));
				Assert.Equal(2, Pocet("cs"));
				Assert.Equal(2, Pocet("pa where drp='13'"));
				Assert.Equal(5, Pocet("vl where pov_ico=ico"));
				// the code lists of the same delivery: tables made again and filled from DRP/DRS/DRV/PKK.dbf
				Prikaz("delete from drp");
				VDialogu(d => d.PressButton("btnCreateCiselniky"));
				Assert.Equal(3, Pocet("drp"));
				Assert.Equal(1, Pocet("drs where kod=20 and popis='rodinný dom'"));
				Assert.Equal(1, Pocet("pkk"));
				// every code of the new cadastre is in its list
				var boxes = DapSession.BoxesOf(() => VDialogu(d => d.PressButton("btnKontrolaCiselnikov")));
				Assert.Contains(boxes, b => b.Contains("Kontrola číselníkov") && b.Contains("Bez závad"));
				// a code missing from its list is written to kontrcis.txt
				Prikaz("delete from drs where kod=20");
				VDialogu(d => d.PressButton("btnKontrolaCiselnikov"));
				string cKontrola = XSharp.Core.Functions.MemoRead(G.G_TEMP_TXT + "\\kontrcis.txt");
				Assert.Contains("DRS v CS neexistuje", cKontrola);
				Assert.Contains("20", cKontrola);
			});
		}

		[Fact]
		public void PrevodDoOldAOznacenieZmien()
		{
			DapSession.Run(() =>
			{
				NovyKataster("Kováč Peter");
				VDialogu(d => d.PressButton("btnOldTabulky"));
				Assert.Equal(4, Pocet("vlold"));
				NovyKataster("Kováčová Petra");   // the owner's name changed in both areas
				var boxes = DapSession.BoxesOf(() => VDialogu(d => d.PressButton("btnOznacZmeny")));
				// 2 = one changed owner in each of the two areas.
				Assert.Equal(2, Pocet("vl where zmena='Z'"));
				Assert.Equal(2, Pocet("vl where zmena='E'"));
				Assert.Equal(2, Pocet("vlold where zmena='Z'"));
				Assert.Equal(2, Pocet("uz where zmena='Z'"));
				Assert.Equal(2, Pocet("bp where zmena='E'"));
				Assert.Equal(2, Pocet("cs where zmena='E'"));
				Assert.Equal(2, Pocet("pa where zmena='E'"));
				Assert.Contains(boxes, b => b.Contains("Počet zmien") && b.Contains("VL:       2") && b.Contains("PA:       0") && b.Contains("UZ:       2"));
				// the owners' mark IND of the old data carried into the new (Obnov IND), owner by sheet, area and IČO
				Prikaz("update vlold set ind='A' where clv=101");
				VDialogu(d => d.PressButton("btnIND"));
				// Only the two sheet-101 rows (one per area) take the mark.
				Assert.Equal(2, Pocet("vl where ind='A'"));
				Assert.Equal(2, Pocet("vl where clv=101 and ind='A'"));
			});
		}

		[Fact]
		public void ZostavyZmienCezTlacovyProgram()
		{
			DapSession.Run(() =>
			{
				NovyKataster("Kováč Peter");
				VDialogu(d => d.PressButton("btnOldTabulky"));
				NovyKataster("Kováčová Petra");
				VDialogu(d => { d.PressButton("btnOznacZmeny"); d.PressButton("btnTalmelorZmienVLOLD"); });
				// what the report engine was given: the template ZmenyVL.rpt with the title and the count, and the rows of
				// its table GENRPT.DBF (a line per changed owner)
				string cZostava = Path.Combine(Environment.GetEnvironmentVariable("DAP_DRIVES"), "out", "reportpro", "ZmenyVL.txt");
				string cText = File.ReadAllText(cZostava);
				Assert.Contains("ZmenyVL.rpt", cText);
				Assert.Contains("Zmeny v starej databáze vlastníkov (VLOLD)", cText);
				Assert.Contains("Počet zmien:    2", cText);
				Assert.Contains("table GENRPT", cText);
				// One line per area names the old owner.
				Assert.Equal(2, cText.Split('\n').Count(r => r.Contains("zmena IČO/VLA") && r.TrimEnd().EndsWith("Kováč Peter")));
				VDialogu(d => d.PressButton("btnTalmelorZmienVL"));
				cText = File.ReadAllText(cZostava);
				Assert.Contains("Zmeny v novej databáze vlastníkov (VL)", cText);
				Assert.Contains("Počet zmien:    2", cText);
				Assert.Equal(2, cText.Split('\n').Count(r => r.Contains("zmena IČO/VLA") && r.TrimEnd().EndsWith("Kováčová Petra")));
			});
		}

		[Fact]
		public void PriradenieVlastnikovPoplatnikom()
		{
			DapSession.Run(() =>
			{
				// the shipped delivery and the demo taxpayers: the IČO keys made from their RČ/IČO (IČO do evidpopl, the 19 of
				// the natural persons' cadastre IČO cut), the names without accents, then the owners linked by them; the owner known by
				// name only stays
				DemoDodavka();
				try
				{
					VDialogu(d => { d.PressButton("btnNovyKataster"); d.PressButton("btnEvidpoplICO"); d.PressButton("btnDiakritika"); d.PressButton("btnNaplnVLCRC"); });
					Assert.Equal(1, Pocet("vl where clv=102 and crc='3'"));
					Assert.Equal(1, Pocet("vl where clv=100 and crc='1'"));
					Assert.Equal(2, Pocet("vl where clv in (101,200) and crc='2'"));
					Assert.Equal(1, Pocet("vl where clv=201 and crc='0'"));
				}
				finally { Prikaz("update evidpopl set ico=0 where rodcis in (1,2)"); }
				NovyKataster("Kováč Peter");
				// the test's own taxpayer of the property tax: a natural person whose IČO key is the owner's
				string cKs = G.G_DBESKRATKA;
				// Rows left by an interrupted run are removed first, so the inserts below do not
				// collide with them.
				Prikaz("delete from " + cKs + " where rodcis=9521");
				Prikaz("delete from evidpopl where rodcis=9521");
				Prikaz("insert into evidpopl (tmst, rodcis, priezv, meno, ulica, rc, prav, priezvisko, priezv_bez_abc, ico, obecp) "
					+ "values ('01.12.2026  10:00:00:521', 9521, ' ', 'Peter', 'Hlavná 1', '', '.F.', 'Kováč Peter', 'Kovac Peter', 800101, 0)");
				Prikaz("insert into " + cKs + " (rodcis, ks, rozdel, prav) values (9521, '02', " + G.G_ROZDEL + ", '.F.')");
				Prikaz("delete from kataster_ico where rodcis in (9521, 9523)");
				// Taxpayer 9523 carries the firm's IČO 31234567, so the automatic pass links the
				// firm rows to it.
				Prikaz("insert into kataster_ico values ('01.12.2026  10:00:03:523',9523,'02',31234567,31234567,0,0)");
				var stary = VO.Window.OnShowModal;
				int nVyber = 0;
				try
				{
					// automatically: legal persons by the IČO key of kataster_ico
					VDialogu(d => d.PressButton("btnNaplnVLCRC"));
					Assert.Equal(2, Pocet("vl where kpv=1 and crc='9523'"));
					// Natural persons are not linked automatically, even though 9521's key matches
					// sheet 100.
					Assert.Equal(0, Pocet("vl where kpv=3 and crc<>'0'"));
					// by hand: VyberRodcis offers the unlinked owners with the taxpayer's IČO; the user links the first one
					Prikaz("update vl set crc=0, crc1=0");
					VDialogu(d =>
					{
						VO.Window.OnShowModal = w =>
						{
							// Only VyberRodcis is answered; other modals shown meanwhile are left
							// alone.
							if (!(w is VyberRodcis v)) return;
							nVyber++;
							var lvE = (VO.ListView)v.GetControl("LISTVIEWEVIDPOPL");
							var lvVL = (VO.ListView)v.GetControl("LISTVIEWVL");
							lvE.SelectItem(1);
							lvVL.SelectItem(1);
							v.PressButton("BTNOK");
							v.PressButton("BTNKONIEC");
						};
						d.PressButton("btnManualneNaplnenieVLCRC2");
					});
				}
				finally
				{
					VO.Window.OnShowModal = stary;
					Prikaz("delete from " + cKs + " where rodcis=9521");
					Prikaz("delete from evidpopl where rodcis=9521");
					Prikaz("delete from kataster_ico where rodcis in (9521, 9523)");
				}
				// The manual linking opens VyberRodcis exactly once.
				Assert.Equal(1, nVyber);
				Assert.Equal(1, Pocet("vl where crc='9521'"));
				Assert.False(G.oInfoOkno.NativeForm.Visible);     // the count's "Informácia" not left over the register
			});
		}

		[Fact]
		public void KatasterIco_MaStlpceKtoreKartaPoplatnikaZapisuje()
		{
			DapSession.Run(() =>
			{
				VDialogu(d => d.PressButton("btnKatasterIco"));
				// The insert has no column list, so it only succeeds if kataster_ico has exactly
				// these seven columns in this order.
				Prikaz("insert into kataster_ico values ('01.12.2026  10:00:03:522',9522,'02',1,1,0,0)");
				Assert.Equal(1, Pocet("kataster_ico where rodcis=9522"));
				Prikaz("delete from kataster_ico where rodcis=9522");
			});
		}

		// on a database that has no kataster_ico yet the button makes it
		[Fact]
		public void KatasterIco_VytvoriChybajucuTabulku()
		{
			DapSession.Run(() =>
			{
				Prikaz("drop table kataster_ico");
				VDialogu(d => d.PressButton("btnKatasterIco"));
				// sysobjects lists the table once it exists.
				Assert.Equal(1, Pocet("sysobjects where name='kataster_ico'"));
			});
		}

		// an owner moved from sheet 100, order 11 to sheet 1001, order 1 (the same digits one after another) is a change
		[Fact]
		public void OznacZmeny_ZmenaListuAPoradia()
		{
			DapSession.Run(() =>
			{
				NovyKataster("Kováč Peter");
				// Old: sheet 100, order 11. New: sheet 1001, order 1. Both joined read "10011", so
				// sheet and order must be compared apart.
				Prikaz("update vl set pcs=11 where clv=100");
				VDialogu(d => d.PressButton("btnOldTabulky"));
				NovyKataster("Kováč Peter");
				Prikaz("update vl set clv=1001 where clv=100");
				VDialogu(d => d.PressButton("btnOznacZmeny"));
				Assert.Equal(2, Pocet("vl where clv=1001 and zmena='Z'"));
				Assert.Equal(2, Pocet("vlold where clv=100 and zmena='Z'"));
			});
		}
	}
}
