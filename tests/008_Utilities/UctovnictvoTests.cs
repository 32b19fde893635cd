// Tests of part 008 (Utilities): the street check of the waste-fee register (KontrolaIdUlicaOdpady, as 001's
// start calls it) and the transfer to the accounting database (zapTRANS_HL, zapisFAK, zapisADRESY), on the demo
// database's tables of 000_Global/db/60_utilities.sql.
using System;
using System.IO;
using Xunit;
using XSharp;
using Tests.Common;
using U = global::Utilities.Functions;
using G = Global.Functions;
using RT = XSharp.RT.Functions;

namespace Tests.UtilitiesPart
{
	[Collection("DaP")]
	public class UctovnictvoJobs
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so every test starts by rolling back anything
		/// a previous test left uncommitted.
		/// </summary>
		public UctovnictvoJobs()
		{
			(G.oShellOkno as ShellOkno)?.Rollback();
		}

		static int Pocet(string cTab, string cPodm) => (int)U.SelectPocet(cTab, cPodm);
		/// <summary>
		/// Each statement is committed at once, so the setup and cleanup rows outlive any later
		/// rollback.
		/// </summary>
		static void Sql(string c) { ((ShellOkno)G.oShellOkno).StmtExec(c); ((ShellOkno)G.oShellOkno).Commit(); }

		// street check: a waste-fee row with id_ulica=0 whose street + number is in eo_ulica gets its id, the list is written
		[Fact]
		public void KontrolaIdUlicaOdpady_doplni_id_ulica()
		{
			DapSession.Run(() =>
			{
				string cTab = "odpady" + G.G_ROK;
				// Rows from an earlier failed run are removed. The 't008' tmst prefix marks every
				// row this test owns.
				Sql("delete from " + cTab + " where tmst like 't008%'");
				// One street that eo_ulica holds and one it does not, so both outcomes of the
				// check are covered.
				Sql("insert into " + cTab + " (tmst, rodcis, ulica, id_ulica) values ('t008-1', 90001, 'Panská 12', 0), ('t008-2', 90002, 'Neznáma 1', 0)");
				try
				{
					Assert.True((bool)U.KontrolaIdUlicaOdpady());
					Assert.Equal(1, Pocet(cTab, "tmst='t008-1' and id_ulica=2"));
					Assert.Equal(1, Pocet(cTab, "tmst='t008-2' and id_ulica=0"));
					Assert.Contains("Panská 12", XSharp.Core.Functions.MemoRead(G.G_TEMP_TXT + "\\kontrolaulic.txt"));   // ANSI, as MemoWrit writes it
				}
				finally
				{
					Sql("delete from " + cTab + " where tmst like 't008%'");
				}
			});
		}

		// accounting transfer: the header, the invoice and the address rows land in the accounting database
		[Fact]
		public void Prenos_do_uctovnictva_zapise_riadky()
		{
			DapSession.Run(() =>
			{
				var shell = (ShellOkno)G.oShellOkno;
				__Date d = RT.CToD("10.12.2026");
				try
				{
					Assert.True((bool)U.zapTRANS_HL("T008H1", "202612", "01", "FA", "Daň z nehnuteľností", "P", "", "E008", 12.5, "demo", "Nováková", "123", "10.12.2026"));
					Assert.True((bool)U.zapisFAK("T008F1", "FA", "FA", "N", "E008", "", "", "2026008", "0308", d, d, d, "Daň", "", "Nováková Jana",
						"123", "", 12.5, 0.0, 12.5, "0900", "SLSP", "SK00", "", "", "", "", "", 0.0, "N", "10.12.2026", 0.0, "EUR", "", "N", "10.12.2026", "F"));
					U.zapisADRESY("T008A1", "123", "", "FO", "Nováková Jana", "", "Panská 12", "81101 Bratislava", "", "", "Nováková",
						"", "", d);
					// The rows are committed so that the counts below see them as stored.
					shell.Commit();
					Assert.Equal(1, Pocet("trans_hl2026", "id='T008H1' and suma=12.5 and obdobie='202612'"));
					Assert.Equal(1, Pocet("predpisy", "id='T008F1' and sk_tot=12.5 and dat_vys='10.12.2026'"));
					Assert.Equal(1, Pocet("adresar", "id='T008A1' and priezvisko='Nováková' and dat_po='10.12.2026'"));
				}
				finally
				{
					// Rollback drops whatever a failing write left uncommitted. The deletes remove
					// rows that were already committed, which a rollback cannot undo.
					shell.Rollback();
					Sql("delete from trans_hl2026 where id='T008H1'");
					Sql("delete from predpisy where id='T008F1'");
					Sql("delete from adresar where id='T008A1'");
				}
			});
		}
	}
}
