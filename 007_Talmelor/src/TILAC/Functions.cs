/*
 * Builds SQL text and opens windows and reports for the print library. VjazdZostavaStmt turns a
 * value and a report name into a quoted list fragment. OpenTalmelorSQL queries the tlaclib or
 * tlaclib1 table on the shared oSpojenie1 connection, opens a TalmelorOkno over the result and
 * optionally positions it on a given timestamp. PrezeranieZostavy and PrezeranieZostavyTyp route
 * to PrintReport, which builds an RP3Report, fills per-section variables from globals, may repoint
 * section tables, and previews it.
 */
using XSharp.Core;
using XSharp.RT;
using XSharp;
using XSharp.Internal;
using Global;
using System.Linq;
using System;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using rp3runtimelibrary;
using static Utilities.Functions;

namespace TALMELOR
{
	public static partial class Functions
	{

		[ClipperCallingConvention(new string[] { "vdobe", "ldruh" }) ] 
		public static XSharp.__Usual VjazdZostavaStmt(params XSharp.__Usual[] x)
		{
			// Clipper-style parameters: any argument not passed becomes NIL, and the finally block
			// writes vmenostav back into x[1] so the caller sees the stripped name.
			var vx = ((x == null) || (x.Length < 1)) ? XSharp.__Usual._NIL : x[0];
			var vmenostav = ((x == null) || (x.Length < 2)) ? XSharp.__Usual._NIL : x[1];
			try
			{
				string vpridajstav = "";
				// At returns 0 when the marker is absent, so the branch runs when any listed
				// marker appears or "c1/" is present. Example: vx "A", vmenostav "j1/Foo" gives
				// ",'A Foo'"; a name with no marker gives ",'A'".
				if (!((At("i2/", vmenostav) <= 0) && (At("i1/", vmenostav) <= 0) && (At("i/", vmenostav) <= 0) && (At("j/du", vmenostav) <= 0) && (At("j1/", vmenostav) <= 0) && (At("g/vl", vmenostav) <= 0) && (At("g2/", vmenostav) <= 0) && (At("c/FO", vmenostav) <= 0)) || ( At("c1/", vmenostav) != 0))
				{
					// The prefixes are removed one after another, so a name can lose several of
					// them.
					vmenostav = StrTran(vmenostav, "i/", "");
					vmenostav = StrTran(vmenostav, "i1/", "");
					vmenostav = StrTran(vmenostav, "i2/M/", "");
					vmenostav = StrTran(vmenostav, "j/", "");
					vmenostav = StrTran(vmenostav, "j1/", "");
					vmenostav = StrTran(vmenostav, "g/", "");
					vmenostav = StrTran(vmenostav, "g2/", "");
					vmenostav = StrTran(vmenostav, "c/", "");
					vmenostav = StrTran(vmenostav, "c1/", "");
					vpridajstav = ( ",'" + vx + " " + vmenostav + "'");
				}
				else
				{
					vpridajstav = ( ",'" + vx + "'");
				}
				return vpridajstav;
			}
			finally
			{
				if (x != null)
				{
					if (x.Length >= 2)
						x[1] = vmenostav;
				}
			}

		}

		[ClipperCallingConvention(new string[] { "caption", "pointer", "ViewBrowse", "TimeStamp" }) ] 
		public static XSharp.__Usual OpenTalmelorSQL(params XSharp.__Usual[] x)
		{
			var vCaption = ((x == null) || (x.Length < 1)) ? XSharp.__Usual._NIL : x[0];
			var vpointer = ((x == null) || (x.Length < 2)) ? XSharp.__Usual._NIL : x[1];
			var vViewBrowse = ((x == null) || (x.Length < 3)) ? XSharp.__Usual._NIL : x[2];
			var vTimeStamp = ((x == null) || (x.Length < 4)) ? XSharp.__Usual._NIL : x[3];
			try
			{
				object oSelect;
				object oTalmelorOkno;
				string vSQLString = "";
				// Single quotes are removed from the caption before it is logged.
				debugwrite(XSharp.__Usual._NIL, "DEBUG_TLAČ", "OpenTalmelorSQL", (!XSharp.__Usual.__InexactEquals(vCaption, XSharp.__Usual._NIL)) ? StrTran(vCaption, "'", "") : "");
				// NIL defaults are an empty timestamp (no positioning) and a view-browse flag of
				// true; both are written back to the caller in the finally block.
				if (XSharp.__Usual.__InexactEquals(vTimeStamp, XSharp.__Usual._NIL))
				{
					vTimeStamp = ( "");
				}
				if (XSharp.__Usual.__InexactEquals(vViewBrowse, XSharp.__Usual._NIL))
				{
					vViewBrowse = ( true);
				}
				if (G_Tlaclib1)
				{
					vSQLString = ( "select * from tlaclib1 ");
				}
				else
				{
					vSQLString = ( "select * from tlaclib ");
				}
				// A caption switches to the filtered query that feeds a print selection; without
				// one the whole library is listed for editing.
				if (!XSharp.__Usual.__InexactEquals(vCaption, XSharp.__Usual._NIL))
				{
					vSQLString = ( vSQLString + " where (len(t_ks)=0 or ");
					// G_INDKS is 1-based in the loop, hence the index minus one, and " or " goes
					// only between terms. Rows with an empty t_ks also match.
					for (int ivsql = 1; ivsql <= ((int)Len(G_INDKS)); ivsql ++)
					{
						vSQLString = ( vSQLString + " ltrim(t_ks) like '%" + SqlText(G_INDKS[ivsql - 1]) + "%'");
						if (ivsql < ((int)Len(G_INDKS)))
						{
							vSQLString = ( vSQLString + " or ");
						}
					}
					// Either rows tagged with the current G_ROZDEL in parentheses or rows with
					// t_ks 'POP' are also accepted.
					if (G_DANZNEHN)
					{
						vSQLString = ( vSQLString + " or ltrim(t_ks) like '%(" + ((string)AllTrim(Str(G_ROZDEL))) + ")%'");
					}
					else
					{
						vSQLString = ( vSQLString + " or LTrim(t_ks)='POP'");
					}
					vSQLString = ( vSQLString + ")");
					vSQLString = ( vSQLString + " and (t_kod is NULL or len(t_kod)=0 or t_kod='" + SqlText(SQL_KOD) + "'");
					vSQLString = ( vSQLString + " or t_kod='" + SqlText(SQL_KOD_LOGIN) + "'");
					vSQLString = ( vSQLString + ")");
					// Rows whose tmst appears on a tlaclib row with "(SQL_KOD)" in t_popis1 are
					// excluded.
					vSQLString = ( vSQLString + " and tmst not in (select tmst from tlaclib where LTrim(t_popis1) like '%(" + SqlText(SQL_KOD) + ")%')");
					vSQLString = ( vSQLString + " and (len(T_ROK)=0 or T_ROK='" + SqlText(G_ROK) + "')");
					// For this version, when the first format starts with "VJAZD" and the
					// lowercased CCODE equals GVjazdZrusenie, only the vjazd cancellation
					// templates are listed.
					if (((__StringEquals(G_VERSION, "Staré Mesto")) && (__StringEquals(Left((string)G_FORMAT_BEZ_ROK[0],  5), "VJAZD")) && ( !Empty(GVjazdZrusenie))) && ( __StringEquals(Lower(CCODE),GVjazdZrusenie)))
					{
						vSQLString = ( vSQLString + " and t_format='vjazd' and t_vzor like '%Zrusenie%'");
					}
					// The report format is the caption text between the brackets. Example:
					// "Zostava [VJAZD]" has '[' at 9 and ']' at 15, so SubStr(caption, 10, 5)
					// yields "VJAZD".
					uint vMenostavCislo=At("[",vCaption);
					uint vMenostavCislo2=At("]",vCaption);
					vSQLString = ( vSQLString + " and (t_format='" + SqlText(SubStr(vCaption,  ((uint)(vMenostavCislo + 1)),  ((uint)(vMenostavCislo2 - vMenostavCislo - 1)))) + "' or t_format='Automatická zostava')");
					// Rows are sorted by description, then by tmst read as a day-first date, then
					// by its characters from position 13.
					vSQLString = ( vSQLString + " order by t_popis,convert(datetime,tmst,103),substring(tmst,13,12)");
				}
				else
				{
					if (G_Tlaclib1)
					{
						vSQLString = ( "select * from tlaclib1 ");
					}
					else
					{
						vSQLString = ( "select * from tlaclib ");
					}
					vSQLString = ( vSQLString + " order by t_format,t_popis");
				}
				// With G_THINK set, the query text is kept in G_PRE_HELP.
				if (G_THINK)
				{
					G_PRE_HELP = ( vSQLString);
				}
				oSelect = new SQLSelect(vSQLString, oSpojenie1);
				Send(oSelect, "execute");
				// On a query error the shell window rolls back and no window is opened.
				if (!(bool)ShowSelError_xide(false, false, new XSharp.__Usual(oSelect)))
				{
					Send(oShellOkno, "Rollback");
					return XSharp.__Usual._NIL;
				}
				if (!XSharp.__Usual.__InexactEquals(vCaption, XSharp.__Usual._NIL))
				{
					G_TLACKNIZNICA = false;
					// The selection window gets the caller's pointer, while the library window
					// gets the result set itself, and three menu items are turned off here.
					oTalmelorOkno = new TalmelorOkno(oShellOkno, XSharp.__Usual._NIL, XSharp.__Usual._NIL, vpointer);
					Send(IVarGet(oTalmelorOkno, "Menu"), "DisableItem", IDM_KNIZNICAMENU_Rôzne_Nová_veta_ID);
					Send(IVarGet(oTalmelorOkno, "Menu"), "DisableItem", IDM_KNIZNICAMENU_Rôzne_Vymaž_vetu_ID);
					Send(IVarGet(oTalmelorOkno, "Menu"), "DisableItem", IDM_KNIZNICAMENU_Oprava_ID);
					if ((bool)IVarGet(oTalmelorOkno, "P_T_POCET_KOPII"))
					{
						var vPocetKopii = Send(oSelect, "FIELDGET", ColumnNames._t_pocetkopii);
						Send(oTalmelorOkno, "NastavPocetKopii", (!XSharp.__Usual.__InexactEquals(vPocetKopii, XSharp.__Usual._NIL)) ? vPocetKopii : (XSharp.__Usual)"");
					}
				}
				else
				{
					G_TLACKNIZNICA = true;
					oTalmelorOkno = new TalmelorOkno(oShellOkno, XSharp.__Usual._NIL, XSharp.__Usual._NIL, new XSharp.__Usual(oSelect));
					Send(oTalmelorOkno, "ZrusButton");
					Send(oTalmelorOkno, "showHladat");
					IVarPut(oTalmelorOkno, "P_T_POCET_KOPII", false);
				}
				// "EOF" jumps to the last row; any other timestamp scans from the top until tmst
				// matches, and the cursor ends at EOF if no row matches.
				if ((Len(vTimeStamp) != 0))
				{
					Send(oSelect, "GoTop");
					if (XSharp.__Usual.__InexactEquals(vTimeStamp, "EOF"))
					{
						Send(oSelect, "GoBottom");
					}
					else
					{
						while (!(bool)IVarGet(oSelect, "EOF"))
						{
							if ((IVarGet(oSelect, "tmst") == vTimeStamp))
							{
								break;
							}
							Send(oSelect, "skip");
						}
					}
				}
				Send(oTalmelorOkno, "EnableSystemMenu", false);
				// Screen type 800 puts the window nearer the top.
				if (G_TYP_OBRAZOVKY == 800)
				{
					IVarPut(oTalmelorOkno, "Origin", new Point(100, 5));
				}
				else
				{
					IVarPut(oTalmelorOkno, "Origin", new Point(100, 80));
				}
				Send(oTalmelorOkno, "EnableMinBox", false);
				// The result set and browse flag are handed over before the window is shown.
				Send(oTalmelorOkno, "UseDBTLAC", oSelect, vViewBrowse);
				Send(oTalmelorOkno, "show");
				return XSharp.__Usual._NIL;

			}
			finally
			{
				if (x != null)
				{
					if (x.Length >= 3)
						x[2] = vViewBrowse;
					if (x.Length >= 4)
						x[3] = vTimeStamp;
				}
			}

		}

		[ClipperCallingConvention(new string[] { "sMenoZostavy_P", "SQLFilterWhere_P", "SQLOrder_P", "Nadpis_P" }) ] 
		public static XSharp.__Usual PrezeranieZostavy(params XSharp.__Usual[] x)
		{
			var vsMenoZostavy_P = (x == null || x.Length < 1) ? XSharp.__Usual._NIL : x[0];
			var vSQLFilterWhere_P = (x == null || x.Length < 2) ? XSharp.__Usual._NIL : x[1];
			var vSQLOrder_P = (x == null || x.Length < 3) ? XSharp.__Usual._NIL : x[2];
			var vNadpis_P = (x == null || x.Length < 4) ? XSharp.__Usual._NIL : x[3];
			// The four arguments are cast to string, and the file type is always empty on this
			// path.
			PrezeranieZostavyTyp((string)vsMenoZostavy_P, (string)vSQLFilterWhere_P, (string)vSQLOrder_P, (string)vNadpis_P, "");
			return XSharp.__Usual._NIL;
		}
		public static XSharp.__Usual PrezeranieZostavyTyp(string sMenoZostavy_P, string SQLFilterWhere_P, string SQLOrder_P, string Nadpis_P, string TypSuboru)
		{
			PrintReport(oSpojenie1, sMenoZostavy_P, SQLFilterWhere_P, SQLOrder_P, (VO.ShellWindow)(object)oShellOkno, false, TypSuboru);
			// PrintReport previews the report before this name is stored.
			GPoslednaZostava = sMenoZostavy_P;   // the last report (TalmelorOkno btnOpakPoslednejZostavy)
			return XSharp.__Usual._NIL;
		}
		public static rp3runtimelibrary.RP3Report PrintReport(System.Object oSpojenieM, System.String sMenoZostavy_P, System.String SQLFilterWhere_P, System.String SQLOrder_P, VO.ShellWindow oOknoVlastnik, System.Boolean MODAL, System.String TypSuboru)
		{
			// The report opens on the given connection with a fixed title and wait message, and
			// the filter and order strings are passed through unchanged.
			RP3Report vrp3report = new RP3Report(oOknoVlastnik, (SQLConnection)oSpojenieM, sMenoZostavy_P, "Report Pro 3", "Čakajte, prebieha tlač ...", SQLFilterWhere_P, SQLOrder_P, "", PARN);
			Int32 numsection;
			String sectform = "";
			XSharp.__Usual[] vSectionArgs;
			// The section count comes from a report attribute; sections are numbered from 1, and
			// the checked increment throws on overflow.
			numsection = (Int32)Send(vrp3report.Report, "GetReportIntAttribute", 10004);
			for (int a = 1; a <= numsection; a = checked(a + 1))
			{
				// Every section gets the same title, header and total values from globals.
				Send(vrp3report.Report, "SetVariableValue", a, "nadpis", G_TALMELOR_RP2NADPIS);
				Send(vrp3report.Report, "SetVariableValue", a, "hlavicka", G_TALMELOR_RP2HLAV);
				Send(vrp3report.Report, "SetVariableValue", a, "sucet", G_TALMELOR_RP2SUCET);
				// Reports named rp3zost2 or typed hrz have the table in each section pointed at
				// the per-login genrpt table, except for hrz files in the Nové Mesto version.
				if ((At("rp3zost2", Lower(sMenoZostavy_P))) > 0 || __StringEquals(Lower(TypSuboru), "hrz"))
				{
					sectform = "";
					// The section string is fetched through a by-reference usual in the argument
					// array, so it must be read back from index 2 after the call.
					vSectionArgs = new XSharp.__Usual[] { (uint)a, 12014, new XSharp.__Usual((XSharp.__Usual)sectform, true) };
					Send(vrp3report.Report, "GetSectionStringAttribute", vSectionArgs);
					sectform = (string)vSectionArgs[2];
					if (!(__StringEquals(G_VERSION, "Nové Mesto") && __StringEquals(Lower(TypSuboru), "hrz")))
					{
						Send(vrp3report.Report, "SetTableStringAttribute", (uint)a, sectform, 2005, "[" + SQL_DATABAZA + "].[dbo].[genrpt_" + SQL_KOD_LOGIN + "] [genrpt]");
						Send(vrp3report.Report, "SetTableStringAttribute", (uint)a, "genrpt", 3000, (string)(SQL_DATABAZA + ".dbo.genrpt_" + SQL_KOD_LOGIN));
					}
				}
				// Reports with zmenyeo in the name have the EvObyvZmeny table redirected to the
				// G_EVIDOBYV database.
				if ((At("zmenyeo", Lower(sMenoZostavy_P))) != 0)
				{
					sectform = "";
					vSectionArgs = new XSharp.__Usual[] { (uint)a, 12014, new XSharp.__Usual((XSharp.__Usual)sectform, true) };
					Send(vrp3report.Report, "GetSectionStringAttribute", vSectionArgs);
					sectform = (string)vSectionArgs[2];
					Send(vrp3report.Report, "SetTableStringAttribute", (uint)a, sectform, 2005, "[" + G_EVIDOBYV + "].[dbo].[EvObyvZmeny] [EvObyvZmeny]");
					Send(vrp3report.Report, "SetTableStringAttribute", (uint)a, "EvObyvZmeny", 3000, (string)(G_EVIDOBYV + ".dbo.EvObyvZmeny"));
				}
			}
			// The report is previewed here, and the object is also returned to the caller.
			vrp3report.Preview();
			return vrp3report;
		}

	}

}
