/*
 * Fills the SQL table zmluvyzostbp2U with a contract report for the chosen year and symbol. It
 * first empties or creates the table, lets the user pick a place of rent when there are several,
 * and warns about interest records that belong to no contract. It then walks the contracts ordered
 * by surname and, for each one, writes a header row holding the contract data, its first interest
 * record and its first payment. Detail rows follow that list the remaining interest records and
 * payments side by side. The running number pozs links header and detail rows through por_cis, and
 * each contract is committed on its own.
 */
#pragma warning disable 105
using System;
using XSharp;
using RT = global::XSharp.RT.Functions;
using XCore = global::XSharp.Core.Functions;
using G = global::Global.Functions;
using utildzn = global::Utilities.Functions;

namespace TALMELOR
{
	#region Function definitions
	public static partial class Functions
	{
		/// <summary>
		/// Returns true once every contract is written and false when a query or insert fails or
		/// the user chooses to stop. Returns NIL when the report table can be neither emptied nor
		/// created. The arguments are not read.
		/// </summary>
		public static __Usual BuildContractReport2(params __Usual[] x)
		{
			VO.SQLSelect kt = null;
			// blokhodt holds the current rodcis in lrodcis, so the code block passed to AScan can
			// compare each lookup row against it.
			RodcisHolder blokhodt = new RodcisHolder();
			string pok = "";
			string kam = "";
			string pod = "";
			string prikaz = "";
			bool nepriradeneUroky = false;
			// indKs, the first element of G_INDKS, is the symbol value used in the ks and kspopl
			// filters below.
			string indKs = (string)G.G_INDKS[0];
			int pozs = 0;
			int sle = 0;
			// Sums urokzvysok over all interest records of one contract and ends up in the saldo
			// columns; it is reset for each contract.
			__Usual urokKumul = 0;
			uint masLen = 0;
			// These six arrays are parallel value/date queues for the second and later interest
			// records and payments of one contract. hod and datpreppomocne receive no values in
			// this method, so after padding their detail columns hold 0 and a blank.
			__Array hod = new __Array(new __Usual[0]);
			__Array datpreppomocne = new __Array(new __Usual[0]);
			__Array uhrady = new __Array(new __Usual[0]);
			__Array datUhrady = new __Array(new __Usual[0]);
			__Array urokUkum = new __Array(new __Usual[0]);
			__Array datUrok = new __Array(new __Usual[0]);
			int lpovrodc;
			string poplatnik;
			string ulica;
			string chybneUroky = "";

			pod = "zmluvyzostbp2U";
			G.G_PRE_PRENOS1 = "";
			pok = "delete from " + pod;
			// A failed delete is taken to mean the table is missing. The statement is rolled back
			// and the table is created with 22 columns, in the order that the inserts below fill
			// them.
			if (!(bool)RT.__InternalSend(new __Usual((object)G.oShellOkno), "StmtExec", new __Usual[] { pok, false }))
			{
				RT.__InternalSend(new __Usual((object)G.oShellOkno), "Rollback", new __Usual[0]);
				pok = "create table dbo." + pod + " (";
				pok = pok + "[por_cis] [int] NOT NULL,";
				pok = pok + "[rodcis] [int] NOT NULL,";
				pok = pok + "[varsym] [char](10) NOT NULL,";
				pok = pok + "[poplatnik] [char](100) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				pok = pok + "[ulica] [char](100) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				pok = pok + "[rozhod] [char](50) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				pok = pok + "[spos_uhrady] [char](50) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				pok = pok + "[platnod] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				pok = pok + "[platndo] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				pok = pok + "[dan] [numeric](14, 2) NOT NULL,";
				pok = pok + "[uhrady] [numeric](14, 2) NOT NULL,";
				pok = pok + "[datuhr] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				pok = pok + "[roknedopl] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				pok = pok + "[nedopl] [numeric](14, 2) NOT NULL,";
				pok = pok + "[roknedoplp] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				pok = pok + "[nedoplp] [numeric](14, 2) NOT NULL,";
				pok = pok + "[uhr_nedopl] [numeric](14, 2) NOT NULL,";
				pok = pok + "[datuhr_nedopl] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				pok = pok + "[uhr_dovpredpis] [numeric](14, 2) NOT NULL,";
				pok = pok + "[datuhr_dovpredpis] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				pok = pok + "[saldo] [char](14) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				pok = pok + "[saldo1] [numeric](14, 2) NOT NULL";
				pok = pok + ")";
				if (!(bool)RT.__InternalSend(new __Usual((object)G.oShellOkno), "StmtExec", new __Usual[] { pok }))
				{
					RT.__InternalSend(new __Usual((object)G.oShellOkno), "Rollback", new __Usual[0]);
					return __Usual._NIL;
				}
			}
			RT.__InternalSend(new __Usual((object)G.oShellOkno), "Commit", new __Usual[0]);
			utildzn.NaplnG_Zmluvy();
			// The user chooses only when G_ZMLUVY has more than one entry, and the dialog leaves
			// the choice in G_PRE_PRENOS1. That value was cleared above, so with one entry or none
			// the report covers all places.
			if (RT.Len((__Usual)G.G_ZMLUVY) > 1)
			{
				object zm = new DialogPredmetPribevex(new __Usual((object)G.oShellOkno));
				RT.IVarPut(zm, "Caption", "Zadaj miesto nájmu");
				RT.__InternalSend(new __Usual(zm), "NaplnBox", new __Usual[0]);
				RT.__InternalSend(new __Usual(zm), "show", new __Usual[0]);
				// "všetky" stands for no filter, so it becomes the empty string, which skips the
				// pov_ucel condition.
				if (RT.__StringEquals(G.G_PRE_PRENOS1, "všetky"))
				{
					G.G_PRE_PRENOS1 = "";
				}
				G.G_TALMELOR_RP2HLAV = G.G_PRE_PRENOS1;
			}
			// Selects interest records of the year and symbol whose pov_rodcis is empty or matches
			// no rodcis1 among the same person's contracts in the G_FORMAT table.
			pok = "select rodcis,priezvisko,pov_rodcis,rodcis1 from urok where " + G.G_RokPodmienka + " and ks='" + indKs + "'";
			pok = pok + " and (pov_rodcis is null ";
			pok = pok + " or convert(int,pov_rodcis) not IN (select rodcis1 from " + (string)G.G_FORMAT[0] + " where rodcis=urok.rodcis))";
			pok = pok + " and rodcis IN (" + G.EvidStmt + ")";
			VO.SQLSelect ks = new VO.SQLSelect(pok, new __Usual((object)G.oSpojenie1));
			ks.Execute();
			if (!utildzn.ShowSelError_xide(false, false, new __Usual((object)ks)))
			{
				return false;
			}
			// The result is non-empty unless the cursor sits at both BoF and EoF. Each line of the
			// list gives rodcis padded to 5 and the contract number that was not found.
			if (!((bool)((VO.DataServer)ks).BoF && (bool)((VO.DataServer)ks).EoF))
			{
				nepriradeneUroky = true;
				while (!(bool)((VO.DataServer)ks).EoF)
				{
					chybneUroky = chybneUroky + "Úrok Rodcis:" + RT.Str(((VO.DataServer)ks).FIELDGET(ColumnNames._rodcis), 5)
						+ "  neex. zmluva:" + XCore.AllTrim(RT.Str(((VO.DataServer)ks).FIELDGET(ColumnNames._pov_rodcis))) + "\r\n";
					((VO.DataServer)ks).Skip();
				}
				((VO.DataServer)ks).Close();
			}
			if (nepriradeneUroky)
			{
				XCore.MemoWrit(G.G_TEMP_TXT + "\\Urok2.txt", chybneUroky);
				prikaz = "notepad \"" + G.G_TEMP_TXT + "\\Urok2.txt\"";
				// Opens the list in notepad through the owner window's run. A return value from 1
				// to 32 is reported as an error with the command text, and then the user decides
				// whether to go on.
				int kv = (int)RT.__InternalSend(RT.IVarGet((object)G.oShellOkno, "Owner"), "run", new __Usual[] { prikaz });
				if (kv > 0 && kv <= 32)
				{
					utildzn.OZT(prikaz, "Chyba");
				}
				if (!utildzn.OznamOtazka("Upozornenie", "Tabuľka úrokov obsahuje nepriradené úroky, chceš pokračovať?"))
				{
					return false;
				}
			}
			G.oInfoOkno.info("Celková zostava", "Čakaj - pracujem");
			// Person data for everyone in the register who has a contract is read once and turned
			// into three lookup arrays.
			pok = "select rodcis,meno,titul,prav,ulica,nazov from evidpopl where rodcis in (" + G.EvidStmt + ") ";
			pok = pok + " and rodcis in (select rodcis from  " + (string)G.G_FORMAT[0] + " )";
			VO.SQLSelect kspop = new VO.SQLSelect(pok, new __Usual((object)G.oSpojenie1));
			kspop.Execute();
			if (!utildzn.ShowSelError_xide(false, false, new __Usual((object)kspop)))
			{
				return false;
			}
			// All three lookups are built from the same rows in the same order, with GoTop before
			// each rescan. A slot found in MenoL by rodcis therefore also indexes the matching
			// rows of TitulyL and UlicyL.
			__Array MenoL = (__Array)kspop.GetLookupTable(((VO.DataServer)kspop).RecCount, ColumnNames._rodcis, ColumnNames._meno);
			((VO.DataServer)kspop).GoTop();
			__Array TitulyL = (__Array)kspop.GetLookupTable(((VO.DataServer)kspop).RecCount, ColumnNames._prav, ColumnNames._titul);
			((VO.DataServer)kspop).GoTop();
			__Array UlicyL = (__Array)kspop.GetLookupTable(((VO.DataServer)kspop).RecCount, ColumnNames._ulica, ColumnNames._nazov);
			((VO.DataServer)kspop).Close();
			// Keeps only contracts of people who have an interest record for the year and symbol
			// and, if a place was chosen, only that pov_ucel. The order by priezvisko then tmst
			// sets the por_cis order.
			pok = "select * from " + (string)G.G_FORMAT[0] + " where rodcis IN (" + G.EvidStmt + ")";
			pok = pok + " and rodcis in (select rodcis from  urok where " + G.G_RokPodmienka + " and ks='" + (string)G.G_INDKS[0] + "')";
			if (!RT.Empty(G.G_PRE_PRENOS1))
			{
				pok = pok + " and  pov_ucel='" + SqlText(G.G_PRE_PRENOS1) + "'";
			}
			pok = pok + " order by priezvisko,tmst";
			VO.SQLSelect ksbp = new VO.SQLSelect(pok, new __Usual((object)G.oSpojenie1));
			ksbp.Execute();
			if (!utildzn.ShowSelError_xide(false, false, new __Usual((object)ksbp)))
			{
				return false;
			}
			while (!(bool)((VO.DataServer)ksbp).EoF)
			{
				sle += 1;
				G.oInfoOkno.info(RT.Str(sle, 5), "Celková zostava");
				urokKumul = 0;
				blokhodt.lrodcis = (int)((VO.DataServer)ksbp).FIELDGET(ColumnNames._rodcis);
				lpovrodc = (int)((VO.DataServer)ksbp).FIELDGET(ColumnNames._rodcis1);
				poplatnik = XCore.AllTrim((string)((VO.DataServer)ksbp).FIELDGET(ColumnNames._priezvisko));
				// AScan returns a 1-based slot, or 0 when rodcis is not in MenoL. A missing person
				// stops the report with false, and contracts committed earlier stay in the table.
				var nslot = RT.AScan(MenoL, new __Usual((object)new CodeBlock(new Callback<__Usual, __Usual>(blokhodt.MatchesValueMatcherCode), "{|x|x[1]=lrodcis}")));
				if (nslot == 0)
				{
					utildzn.OZT(blokhodt.lrodcis, "Neexistuje v EvidPopl");
					return false;
				}
				// When the prav value in the TitulyL row equals ".F.", the first name and the
				// title are appended, giving "surname firstname,title".
				if (__Usual.__InexactEquals(((__Array)TitulyL[(int)nslot - 1])[0], ".F."))
				{
					poplatnik = poplatnik + " " + XCore.AllTrim((string)((__Array)MenoL[(int)nslot - 1])[1]);
					poplatnik = poplatnik + "," + XCore.AllTrim((string)((__Array)TitulyL[(int)nslot - 1])[1]);
				}
				// ulica takes the first element of the UlicyL row, which is the ulica key value
				// and not nazov.
				ulica = XCore.AllTrim((string)((__Array)UlicyL[(int)nslot - 1])[0]);

				// pozs numbers every inserted row, headers and details alike, across all
				// contracts.
				pozs += 1;
				kam = "insert into " + pod + " values(";
				kam = kam + XCore.AllTrim(RT.Str(pozs, 5));
				kam = kam + "," + XCore.AllTrim(RT.Str(blokhodt.lrodcis, 5));
				kam = kam + ",'" + SqlText(XCore.AllTrim((string)((VO.DataServer)ksbp).FIELDGET(ColumnNames._vs))) + "'";
				kam = kam + ",'" + SqlText(poplatnik) + "'";
				kam = kam + ",'" + SqlText(ulica) + "'";
				kam = kam + ",'" + SqlText(XCore.AllTrim((string)((VO.DataServer)ksbp).FIELDGET(ColumnNames._predmet))) + "'";
				kam = kam + ",'" + SqlText(XCore.AllTrim((string)((VO.DataServer)ksbp).FIELDGET(ColumnNames._ucel))) + "'";
				kam = kam + ",'" + SqlText(XCore.AllTrim((string)((VO.DataServer)ksbp).FIELDGET(ColumnNames._platnod))) + "'";
				// An empty platndo is written as "neurčitá".
				kam = kam + ",'" + (!RT.Empty(((VO.DataServer)ksbp).FIELDGET(ColumnNames._platndo))
					? SqlText(XCore.AllTrim((string)((VO.DataServer)ksbp).FIELDGET(ColumnNames._platndo)))
					: "neurčitá") + "'";
				// Str may use a decimal comma, so commas become dots for SQL; for example
				// "1234,50" becomes "1234.50". The two literal pairs that follow fill
				// uhrady/datuhr and roknedopl/nedopl with 0 and blanks.
				kam = kam + "," + RT.StrTran(XCore.AllTrim(RT.Str(((VO.DataServer)ksbp).FIELDGET(ColumnNames._p_dan))), ",", ".");
				kam = kam + ",0,' '";
				kam = kam + ",' ',0";

				// Reads this person's interest records that belong to this contract, matched by
				// pov_rodcis against the contract's rodcis1.
				pok = "select rodcis,urokcelkom,datprep,indurok,urokzvysok from urok where " + G.G_RokPodmienka + " and ks='" + indKs + "'";
				pok = pok + " and rodcis=" + XCore.AllTrim(RT.Str(blokhodt.lrodcis));
				pok = pok + " and pov_rodcis=" + XCore.AllTrim(RT.Str(lpovrodc));
				ks = new VO.SQLSelect(pok, new __Usual((object)G.oSpojenie1));
				ks.Execute();
				if (!utildzn.ShowSelError_xide(false, false, new __Usual((object)ks)))
				{
					((VO.Window)G.oInfoOkno).Hide();
					return false;
				}
				// The first record's datprep and urokcelkom fill roknedoplp and nedoplp on the
				// header, and later records are queued. For example, three records with urokzvysok
				// 10, 5 and 2.50 give urokKumul 17.50 and two queued entries.
				if (((VO.DataServer)ks).RecCount > 0)
				{
					kam = kam + ",'" + XCore.AllTrim((string)((VO.DataServer)ks).FIELDGET(ColumnNames._datprep)) + "'";
					kam = kam + "," + RT.StrTran(XCore.AllTrim(RT.Str(((VO.DataServer)ks).FIELDGET(ColumnNames._urokcelkom), 14, 2)), ",", ".");
					urokKumul = urokKumul + ((VO.DataServer)ks).FIELDGET(ColumnNames._urokzvysok);
					if (((VO.DataServer)ks).RecCount > 1)
					{
						for (int nm = 2; nm <= ((VO.DataServer)ks).RecCount; nm++)
						{
							((VO.DataServer)ks).Skip();
							RT.AAdd(urokUkum, ((VO.DataServer)ks).FIELDGET(ColumnNames._urokcelkom));
							RT.AAdd(datUrok, XCore.AllTrim((string)((VO.DataServer)ks).FIELDGET(ColumnNames._datprep)));
							urokKumul = urokKumul + ((VO.DataServer)ks).FIELDGET(ColumnNames._urokzvysok);
						}
					}
				}
				else
				{
					((VO.DataServer)ks).Close();
					((VO.DataServer)ksbp).Skip();
					// A contract without interest records is skipped and its header string is
					// discarded. The number already taken in pozs is not reused, so por_cis jumps
					// by one.
					continue;
				}
				((VO.DataServer)ks).Close();
				// uhr_nedopl and datuhr_nedopl stay 0 and blank on the header.
				kam = kam + ",0,' '";

				// Selects payments of druh '4' by this person whose rodcis1 belongs to this
				// contract's interest records. Sorting datprev as dd/mm/yyyy (style 103) puts the
				// earliest payment on the header.
				pok = " select rodcis,suma,datuhr,datprev from " + G.G_DBUHRADY + " where kspopl='" + indKs + "' and " + (string)G.G_Okruh;
				pok = pok + " and druh='4'";
				pok = pok + " and rodcis=" + XCore.AllTrim(RT.Str(blokhodt.lrodcis));
				pok = pok + " and rodcis1 IN (select rodcis1 from urok where " + G.G_RokPodmienka + " and rodcis=" + XCore.AllTrim(RT.Str(blokhodt.lrodcis));
				pok = pok + " and pov_rodcis=" + XCore.AllTrim(RT.Str(lpovrodc));
				pok = pok + ")";
				pok = pok + " order by convert(datetime,datprev,103)";
				kt = new VO.SQLSelect(pok, new __Usual((object)G.oSpojenie1));
				kt.Execute();
				if (!utildzn.ShowSelError_xide(false, false, new __Usual((object)kt)))
				{
					((VO.Window)G.oInfoOkno).Hide();
					return false;
				}
				// The first payment fills uhr_dovpredpis and datuhr_dovpredpis, and later payments
				// are queued.
				if (((VO.DataServer)kt).RecCount > 0)
				{
					kam = kam + "," + RT.StrTran(XCore.AllTrim(RT.Str(((VO.DataServer)kt).FIELDGET(ColumnNames._suma), 14, 2)), ",", ".");
					kam = kam + ",'" + XCore.AllTrim((string)((VO.DataServer)kt).FIELDGET(ColumnNames._datprev)) + "'";
					if (((VO.DataServer)kt).RecCount > 1)
					{
						for (int nm = 2; nm <= ((VO.DataServer)kt).RecCount; nm++)
						{
							((VO.DataServer)kt).Skip();
							RT.AAdd(uhrady, ((VO.DataServer)kt).FIELDGET(ColumnNames._suma));
							RT.AAdd(datUhrady, ((VO.DataServer)kt).FIELDGET(ColumnNames._datprev));
						}
					}
				}
				else
				{
					kam = kam + ",0,' '";
				}
				((VO.DataServer)kt).Close();

				// masLen is the length of the longest queue, which is the number of detail rows
				// needed. With exactly one interest record and one payment it stays 0.
				masLen = RT.Len(hod);
				if (RT.Len(uhrady) > masLen)
				{
					masLen = RT.Len(uhrady);
				}
				if (RT.Len(urokUkum) > masLen)
				{
					masLen = RT.Len(urokUkum);
				}
				// With no detail rows, saldo as text and saldo1 carry urokKumul on the header.
				// Otherwise the header gets a blank and 0, and the sum moves to the last detail
				// row.
				if (masLen == 0)
				{
					kam = kam + ",'" + RT.StrTran(XCore.AllTrim(RT.Str(urokKumul, 14, 2)), ",", ".") + "'";
					kam = kam + "," + RT.StrTran(XCore.AllTrim(RT.Str(urokKumul, 14, 2)), ",", ".") + ")";
				}
				else
				{
					kam = kam + ",' ',0)";
				}
				if (!(bool)RT.__InternalSend(new __Usual((object)G.oShellOkno), "StmtExec", new __Usual[] { kam }))
				{
					((VO.Window)G.oInfoOkno).Hide();
					RT.__InternalSend(new __Usual((object)G.oShellOkno), "Rollback", new __Usual[0]);
					return false;
				}
				if (masLen > 0)
				{
					// ASize pads the shorter queues, and the loop below turns the NIL padding into
					// 0 and a blank date. For example, two queued interest records and one queued
					// payment give masLen 2, so the second payment slot becomes 0 with date " ".
					RT.ASize(hod, masLen);
					RT.ASize(datpreppomocne, masLen);
					RT.ASize(uhrady, masLen);
					RT.ASize(datUhrady, masLen);
					RT.ASize(urokUkum, masLen);
					RT.ASize(datUrok, masLen);
					for (int nah = 1; nah <= masLen; nah++)
					{
						if (__Usual.__InexactEquals(hod[nah - 1], __Usual._NIL))
						{
							hod[nah - 1] = 0;
							datpreppomocne[nah - 1] = " ";
						}
						if (__Usual.__InexactEquals(uhrady[nah - 1], __Usual._NIL))
						{
							uhrady[nah - 1] = 0;
							datUhrady[nah - 1] = " ";
						}
						if (__Usual.__InexactEquals(urokUkum[nah - 1], __Usual._NIL))
						{
							urokUkum[nah - 1] = 0;
							datUrok[nah - 1] = " ";
						}
					}
					// Detail rows carry rodcis 0 and blank contract text. Queued interest goes to
					// roknedoplp/nedoplp and queued payments go to
					// uhr_dovpredpis/datuhr_dovpredpis, and por_cis keeps the rows under their
					// header.
					for (int nah = 1; nah <= masLen; nah++)
					{
						pozs += 1;
						kam = "insert into " + pod + " values(";
						kam = kam + XCore.AllTrim(RT.Str(pozs)) + ",";
						kam = kam + "0,'',' ',' ',' ',''";
						if (RT.__StringEquals(XCore.Lower((string)G.G_FORMAT_BEZ_ROK[0]), "zmluvybp"))
						{
							kam = kam + ",'',''";
						}
						else
						{
							kam = kam + ",'',''";
						}
						kam = kam + ",0,";
						kam = kam + RT.StrTran(XCore.AllTrim(RT.Str(hod[nah - 1], 14, 2)), ",", ".");
						kam = kam + ",'" + XCore.AllTrim((string)datpreppomocne[nah - 1]) + "'";
						kam = kam + ",''";
						kam = kam + ",0";
						// When a slot has a payment but no interest date, roknedoplp takes the
						// last four characters of the payment date, which is the year for a
						// dd/mm/yyyy value.
						if (RT.Empty(XCore.AllTrim((string)datUrok[nah - 1])) && __Usual.__InexactNotEquals(uhrady[nah - 1], 0))
						{
							kam = kam + ",'" + XCore.Right((string)datUhrady[nah - 1], 4u) + "'";
						}
						else
						{
							kam = kam + ",'" + XCore.AllTrim((string)datUrok[nah - 1]) + "'";
						}
						kam = kam + "," + RT.StrTran(XCore.AllTrim(RT.Str(urokUkum[nah - 1], 14, 2)), ",", ".");
						kam = kam + ",0";
						kam = kam + ",''";
						kam = kam + "," + RT.StrTran(XCore.AllTrim(RT.Str(uhrady[nah - 1], 14, 2)), ",", ".");
						kam = kam + ",'" + XCore.AllTrim((string)datUhrady[nah - 1]) + "'";
						// Only the last detail row carries the accumulated saldo.
						if (nah == masLen)
						{
							kam = kam + ",'" + RT.StrTran(XCore.AllTrim(RT.Str(urokKumul, 14, 2)), ",", ".") + "'";
							kam = kam + "," + RT.StrTran(XCore.AllTrim(RT.Str(urokKumul, 14, 2)), ",", ".") + ")";
						}
						else
						{
							kam = kam + ",' ',0)";
						}
						// A failed insert rolls back this contract's uncommitted rows and stops
						// the report.
						if (!(bool)RT.__InternalSend(new __Usual((object)G.oShellOkno), "StmtExec", new __Usual[] { kam }))
						{
							((VO.Window)G.oInfoOkno).Hide();
							RT.__InternalSend(new __Usual((object)G.oShellOkno), "Rollback", new __Usual[0]);
							return false;
						}
					}
				}
				// Commits one contract at a time, so contracts already written stay even if a
				// later one fails.
				RT.__InternalSend(new __Usual((object)G.oShellOkno), "Commit", new __Usual[0]);
				// Fresh arrays keep queued values from carrying into the next contract.
				hod = new __Array(new __Usual[0]);
				datpreppomocne = new __Array(new __Usual[0]);
				uhrady = new __Array(new __Usual[0]);
				datUhrady = new __Array(new __Usual[0]);
				urokUkum = new __Array(new __Usual[0]);
				datUrok = new __Array(new __Usual[0]);
				masLen = 0;
				((VO.DataServer)ksbp).Skip();
			}
			((VO.DataServer)ksbp).Close();
			((VO.Window)G.oInfoOkno).Hide();
			return true;
		}
	}
	#endregion
}
