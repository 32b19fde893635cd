#pragma warning disable 105
using System;
using XSharp;
using VFPIF = global::XSharp.RT.Functions;
using XCore = global::XSharp.Core.Functions;
using ppp1 = global::Global.Functions;
using utildzn = global::Utilities.Functions;

namespace TALMELOR
{
	#region Function definitions
	public static partial class Functions
	{
		public static __Usual BuildContractReport2(params __Usual[] x)
		{
			VO.SQLSelect kt = null;
			RodcisHolder blokhodt = new RodcisHolder();
			string pok = "";
			string kam = "";
			string pod = "";
			string prikaz = "";
			bool nepriradeneUroky = false;
			string indKs = (string)ppp1.G_INDKS[0];
			int pozs = 0;
			int sle = 0;
			__Usual urokKumul = 0;
			uint masLen = 0;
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
			ppp1.G_PRE_PRENOS1 = "";
			pok = "delete from " + pod;
			if (!(bool)VFPIF.__InternalSend(new __Usual((object)ppp1.oShellOkno), "StmtExec", new __Usual[] { pok, false }))
			{
				VFPIF.__InternalSend(new __Usual((object)ppp1.oShellOkno), "Rollback", new __Usual[0]);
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
				if (!(bool)VFPIF.__InternalSend(new __Usual((object)ppp1.oShellOkno), "StmtExec", new __Usual[] { pok }))
				{
					VFPIF.__InternalSend(new __Usual((object)ppp1.oShellOkno), "Rollback", new __Usual[0]);
					return __Usual._NIL;
				}
			}
			VFPIF.__InternalSend(new __Usual((object)ppp1.oShellOkno), "Commit", new __Usual[0]);
			utildzn.NaplnG_Zmluvy();
			if (VFPIF.Len((__Usual)ppp1.G_ZMLUVY) > 1)
			{
				object zm = new DialogPredmetPribevex(new __Usual((object)ppp1.oShellOkno));
				VFPIF.IVarPut(zm, "Caption", "Zadaj miesto nájmu");
				VFPIF.__InternalSend(new __Usual(zm), "NaplnBox", new __Usual[0]);
				VFPIF.__InternalSend(new __Usual(zm), "show", new __Usual[0]);
				if (VFPIF.__StringEquals(ppp1.G_PRE_PRENOS1, "všetky"))
				{
					ppp1.G_PRE_PRENOS1 = "";
				}
				ppp1.G_TALMELOR_RP2HLAV = ppp1.G_PRE_PRENOS1;
			}
			pok = "select rodcis,priezvisko,pov_rodcis,rodcis1 from urok where " + ppp1.G_RokPodmienka + " and ks='" + indKs + "'";
			pok = pok + " and (pov_rodcis is null ";
			pok = pok + " or convert(int,pov_rodcis) not IN (select rodcis1 from " + (string)ppp1.G_FORMAT[0] + " where rodcis=urok.rodcis))";
			pok = pok + " and rodcis IN (" + ppp1.EvidStmt + ")";
			VO.SQLSelect ks = new VO.SQLSelect(pok, new __Usual((object)ppp1.oSpojenie1));
			ks.Execute();
			if (!utildzn.ShowSelError_xide(false, false, new __Usual((object)ks)))
			{
				return false;
			}
			if (!((bool)((VO.DataServer)ks).BoF && (bool)((VO.DataServer)ks).EoF))
			{
				nepriradeneUroky = true;
				while (!(bool)((VO.DataServer)ks).EoF)
				{
					chybneUroky = chybneUroky + "Úrok Rodcis:" + VFPIF.Str(((VO.DataServer)ks).FIELDGET(ColumnNames._rodcis), 5)
						+ "  neex. zmluva:" + XCore.AllTrim(VFPIF.Str(((VO.DataServer)ks).FIELDGET(ColumnNames._pov_rodcis))) + "\r\n";
					((VO.DataServer)ks).Skip();
				}
				((VO.DataServer)ks).Close();
			}
			if (nepriradeneUroky)
			{
				XCore.MemoWrit(ppp1.G_TEMP_TXT + "\\Urok2.txt", chybneUroky);
				prikaz = "notepad \"" + ppp1.G_TEMP_TXT + "\\Urok2.txt\"";
				int kv = (int)VFPIF.__InternalSend(VFPIF.IVarGet((object)ppp1.oShellOkno, "Owner"), "run", new __Usual[] { prikaz });
				if (kv > 0 && kv <= 32)
				{
					utildzn.OZT(prikaz, "Chyba");
				}
				if (!utildzn.OznamOtazka("Upozornenie", "Tabuľka úrokov obsahuje nepriradené úroky, chceš pokračovať?"))
				{
					return false;
				}
			}
			ppp1.oInfoOkno.info("Celková zostava", "Čakaj - pracujem");
			pok = "select rodcis,meno,titul,prav,ulica,nazov from evidpopl where rodcis in (" + ppp1.EvidStmt + ") ";
			pok = pok + " and rodcis in (select rodcis from  " + (string)ppp1.G_FORMAT[0] + " )";
			VO.SQLSelect kspop = new VO.SQLSelect(pok, new __Usual((object)ppp1.oSpojenie1));
			kspop.Execute();
			if (!utildzn.ShowSelError_xide(false, false, new __Usual((object)kspop)))
			{
				return false;
			}
			__Array MenoL = (__Array)kspop.GetLookupTable(((VO.DataServer)kspop).RecCount, ColumnNames._rodcis, ColumnNames._meno);
			((VO.DataServer)kspop).GoTop();
			__Array TitulyL = (__Array)kspop.GetLookupTable(((VO.DataServer)kspop).RecCount, ColumnNames._prav, ColumnNames._titul);
			((VO.DataServer)kspop).GoTop();
			__Array UlicyL = (__Array)kspop.GetLookupTable(((VO.DataServer)kspop).RecCount, ColumnNames._ulica, ColumnNames._nazov);
			((VO.DataServer)kspop).Close();
			pok = "select * from " + (string)ppp1.G_FORMAT[0] + " where rodcis IN (" + ppp1.EvidStmt + ")";
			pok = pok + " and rodcis in (select rodcis from  urok where " + ppp1.G_RokPodmienka + " and ks='" + (string)ppp1.G_INDKS[0] + "')";
			if (!VFPIF.Empty(ppp1.G_PRE_PRENOS1))
			{
				pok = pok + " and  pov_ucel='" + SqlText(ppp1.G_PRE_PRENOS1) + "'";
			}
			pok = pok + " order by priezvisko,tmst";
			VO.SQLSelect ksbp = new VO.SQLSelect(pok, new __Usual((object)ppp1.oSpojenie1));
			ksbp.Execute();
			if (!utildzn.ShowSelError_xide(false, false, new __Usual((object)ksbp)))
			{
				return false;
			}
			while (!(bool)((VO.DataServer)ksbp).EoF)
			{
				sle += 1;
				ppp1.oInfoOkno.info(VFPIF.Str(sle, 5), "Celková zostava");
				urokKumul = 0;
				blokhodt.lrodcis = (int)((VO.DataServer)ksbp).FIELDGET(ColumnNames._rodcis);
				lpovrodc = (int)((VO.DataServer)ksbp).FIELDGET(ColumnNames._rodcis1);
				poplatnik = XCore.AllTrim((string)((VO.DataServer)ksbp).FIELDGET(ColumnNames._priezvisko));
				var nslot = VFPIF.AScan(MenoL, new __Usual((object)new CodeBlock(new Callback<__Usual, __Usual>(blokhodt.MatchesValueMatcherCode), "{|x|x[1]=lrodcis}")));
				if (nslot == 0)
				{
					utildzn.OZT(blokhodt.lrodcis, "Neexistuje v EvidPopl");
					return false;
				}
				if (__Usual.__InexactEquals(((__Array)TitulyL[(int)nslot - 1])[0], ".F."))
				{
					poplatnik = poplatnik + " " + XCore.AllTrim((string)((__Array)MenoL[(int)nslot - 1])[1]);
					poplatnik = poplatnik + "," + XCore.AllTrim((string)((__Array)TitulyL[(int)nslot - 1])[1]);
				}
				ulica = XCore.AllTrim((string)((__Array)UlicyL[(int)nslot - 1])[0]);

				pozs += 1;
				kam = "insert into " + pod + " values(";
				kam = kam + XCore.AllTrim(VFPIF.Str(pozs, 5));
				kam = kam + "," + XCore.AllTrim(VFPIF.Str(blokhodt.lrodcis, 5));
				kam = kam + ",'" + SqlText(XCore.AllTrim((string)((VO.DataServer)ksbp).FIELDGET(ColumnNames._vs))) + "'";
				kam = kam + ",'" + SqlText(poplatnik) + "'";
				kam = kam + ",'" + SqlText(ulica) + "'";
				kam = kam + ",'" + SqlText(XCore.AllTrim((string)((VO.DataServer)ksbp).FIELDGET(ColumnNames._predmet))) + "'";
				kam = kam + ",'" + SqlText(XCore.AllTrim((string)((VO.DataServer)ksbp).FIELDGET(ColumnNames._ucel))) + "'";
				kam = kam + ",'" + SqlText(XCore.AllTrim((string)((VO.DataServer)ksbp).FIELDGET(ColumnNames._platnod))) + "'";
				kam = kam + ",'" + (!VFPIF.Empty(((VO.DataServer)ksbp).FIELDGET(ColumnNames._platndo))
					? SqlText(XCore.AllTrim((string)((VO.DataServer)ksbp).FIELDGET(ColumnNames._platndo)))
					: "neurčitá") + "'";
				kam = kam + "," + VFPIF.StrTran(XCore.AllTrim(VFPIF.Str(((VO.DataServer)ksbp).FIELDGET(ColumnNames._p_dan))), ",", ".");
				kam = kam + ",0,' '";
				kam = kam + ",' ',0";

				pok = "select rodcis,urokcelkom,datprep,indurok,urokzvysok from urok where " + ppp1.G_RokPodmienka + " and ks='" + indKs + "'";
				pok = pok + " and rodcis=" + XCore.AllTrim(VFPIF.Str(blokhodt.lrodcis));
				pok = pok + " and pov_rodcis=" + XCore.AllTrim(VFPIF.Str(lpovrodc));
				ks = new VO.SQLSelect(pok, new __Usual((object)ppp1.oSpojenie1));
				ks.Execute();
				if (!utildzn.ShowSelError_xide(false, false, new __Usual((object)ks)))
				{
					((VO.Window)ppp1.oInfoOkno).Hide();
					return false;
				}
				if (((VO.DataServer)ks).RecCount > 0)
				{
					kam = kam + ",'" + XCore.AllTrim((string)((VO.DataServer)ks).FIELDGET(ColumnNames._datprep)) + "'";
					kam = kam + "," + VFPIF.StrTran(XCore.AllTrim(VFPIF.Str(((VO.DataServer)ks).FIELDGET(ColumnNames._urokcelkom), 14, 2)), ",", ".");
					urokKumul = urokKumul + ((VO.DataServer)ks).FIELDGET(ColumnNames._urokzvysok);
					if (((VO.DataServer)ks).RecCount > 1)
					{
						for (int nm = 2; nm <= ((VO.DataServer)ks).RecCount; nm++)
						{
							((VO.DataServer)ks).Skip();
							VFPIF.AAdd(urokUkum, ((VO.DataServer)ks).FIELDGET(ColumnNames._urokcelkom));
							VFPIF.AAdd(datUrok, XCore.AllTrim((string)((VO.DataServer)ks).FIELDGET(ColumnNames._datprep)));
							urokKumul = urokKumul + ((VO.DataServer)ks).FIELDGET(ColumnNames._urokzvysok);
						}
					}
				}
				else
				{
					((VO.DataServer)ks).Close();
					((VO.DataServer)ksbp).Skip();
					continue;
				}
				((VO.DataServer)ks).Close();
				kam = kam + ",0,' '";

				pok = " select rodcis,suma,datuhr,datprev from " + ppp1.G_DBUHRADY + " where kspopl='" + indKs + "' and " + (string)ppp1.G_Okruh;
				pok = pok + " and druh='4'";
				pok = pok + " and rodcis=" + XCore.AllTrim(VFPIF.Str(blokhodt.lrodcis));
				pok = pok + " and rodcis1 IN (select rodcis1 from urok where " + ppp1.G_RokPodmienka + " and rodcis=" + XCore.AllTrim(VFPIF.Str(blokhodt.lrodcis));
				pok = pok + " and pov_rodcis=" + XCore.AllTrim(VFPIF.Str(lpovrodc));
				pok = pok + ")";
				pok = pok + " order by convert(datetime,datprev,103)";
				kt = new VO.SQLSelect(pok, new __Usual((object)ppp1.oSpojenie1));
				kt.Execute();
				if (!utildzn.ShowSelError_xide(false, false, new __Usual((object)kt)))
				{
					((VO.Window)ppp1.oInfoOkno).Hide();
					return false;
				}
				if (((VO.DataServer)kt).RecCount > 0)
				{
					kam = kam + "," + VFPIF.StrTran(XCore.AllTrim(VFPIF.Str(((VO.DataServer)kt).FIELDGET(ColumnNames._suma), 14, 2)), ",", ".");
					kam = kam + ",'" + XCore.AllTrim((string)((VO.DataServer)kt).FIELDGET(ColumnNames._datprev)) + "'";
					if (((VO.DataServer)kt).RecCount > 1)
					{
						for (int nm = 2; nm <= ((VO.DataServer)kt).RecCount; nm++)
						{
							((VO.DataServer)kt).Skip();
							VFPIF.AAdd(uhrady, ((VO.DataServer)kt).FIELDGET(ColumnNames._suma));
							VFPIF.AAdd(datUhrady, ((VO.DataServer)kt).FIELDGET(ColumnNames._datprev));
						}
					}
				}
				else
				{
					kam = kam + ",0,' '";
				}
				((VO.DataServer)kt).Close();

				masLen = VFPIF.Len(hod);
				if (VFPIF.Len(uhrady) > masLen)
				{
					masLen = VFPIF.Len(uhrady);
				}
				if (VFPIF.Len(urokUkum) > masLen)
				{
					masLen = VFPIF.Len(urokUkum);
				}
				if (masLen == 0)
				{
					kam = kam + ",'" + VFPIF.StrTran(XCore.AllTrim(VFPIF.Str(urokKumul, 14, 2)), ",", ".") + "'";
					kam = kam + "," + VFPIF.StrTran(XCore.AllTrim(VFPIF.Str(urokKumul, 14, 2)), ",", ".") + ")";
				}
				else
				{
					kam = kam + ",' ',0)";
				}
				if (!(bool)VFPIF.__InternalSend(new __Usual((object)ppp1.oShellOkno), "StmtExec", new __Usual[] { kam }))
				{
					((VO.Window)ppp1.oInfoOkno).Hide();
					VFPIF.__InternalSend(new __Usual((object)ppp1.oShellOkno), "Rollback", new __Usual[0]);
					return false;
				}
				if (masLen > 0)
				{
					VFPIF.ASize(hod, masLen);
					VFPIF.ASize(datpreppomocne, masLen);
					VFPIF.ASize(uhrady, masLen);
					VFPIF.ASize(datUhrady, masLen);
					VFPIF.ASize(urokUkum, masLen);
					VFPIF.ASize(datUrok, masLen);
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
					for (int nah = 1; nah <= masLen; nah++)
					{
						pozs += 1;
						kam = "insert into " + pod + " values(";
						kam = kam + XCore.AllTrim(VFPIF.Str(pozs)) + ",";
						kam = kam + "0,'',' ',' ',' ',''";
						if (VFPIF.__StringEquals(XCore.Lower((string)ppp1.G_FORMAT_BEZ_ROK[0]), "zmluvybp"))
						{
							kam = kam + ",'',''";
						}
						else
						{
							kam = kam + ",'',''";
						}
						kam = kam + ",0,";
						kam = kam + VFPIF.StrTran(XCore.AllTrim(VFPIF.Str(hod[nah - 1], 14, 2)), ",", ".");
						kam = kam + ",'" + XCore.AllTrim((string)datpreppomocne[nah - 1]) + "'";
						kam = kam + ",''";
						kam = kam + ",0";
						if (VFPIF.Empty(XCore.AllTrim((string)datUrok[nah - 1])) && __Usual.__InexactNotEquals(uhrady[nah - 1], 0))
						{
							kam = kam + ",'" + XCore.Right((string)datUhrady[nah - 1], 4u) + "'";
						}
						else
						{
							kam = kam + ",'" + XCore.AllTrim((string)datUrok[nah - 1]) + "'";
						}
						kam = kam + "," + VFPIF.StrTran(XCore.AllTrim(VFPIF.Str(urokUkum[nah - 1], 14, 2)), ",", ".");
						kam = kam + ",0";
						kam = kam + ",''";
						kam = kam + "," + VFPIF.StrTran(XCore.AllTrim(VFPIF.Str(uhrady[nah - 1], 14, 2)), ",", ".");
						kam = kam + ",'" + XCore.AllTrim((string)datUhrady[nah - 1]) + "'";
						if (nah == masLen)
						{
							kam = kam + ",'" + VFPIF.StrTran(XCore.AllTrim(VFPIF.Str(urokKumul, 14, 2)), ",", ".") + "'";
							kam = kam + "," + VFPIF.StrTran(XCore.AllTrim(VFPIF.Str(urokKumul, 14, 2)), ",", ".") + ")";
						}
						else
						{
							kam = kam + ",' ',0)";
						}
						if (!(bool)VFPIF.__InternalSend(new __Usual((object)ppp1.oShellOkno), "StmtExec", new __Usual[] { kam }))
						{
							((VO.Window)ppp1.oInfoOkno).Hide();
							VFPIF.__InternalSend(new __Usual((object)ppp1.oShellOkno), "Rollback", new __Usual[0]);
							return false;
						}
					}
				}
				VFPIF.__InternalSend(new __Usual((object)ppp1.oShellOkno), "Commit", new __Usual[0]);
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
			((VO.Window)ppp1.oInfoOkno).Hide();
			return true;
		}
	}
	#endregion
}
