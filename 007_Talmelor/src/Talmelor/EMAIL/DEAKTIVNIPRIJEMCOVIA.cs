/*
 * Two report builders find amounts with no matching row in the splatky table and pass each one as
 * a balance line to StavovaZostavaNaplnZostatky. The first reads the payments table named by
 * G_DBUHRADY, and the second reads doklady. Both use the database connection oSpojenie1 and show a
 * progress window through GOLEAutoObjectTrimel, hiding it before every later return. Each returns
 * NIL when pdatumdo falls before the year in G_ROK, false when the query fails, and true when the
 * result is empty or every row has been processed.
 */
using System.Runtime.CompilerServices;
using VO;
using XSharp;
using XSharp.Internal;
#pragma warning disable 1591
namespace TALMELOR
{
	public static partial class Functions
	{
		[ClipperCallingConvention(new string[] {"pdatumdo", "pindks", "pSumarnaZostava", "pDruh", "pIbaNenulove", "ppredmet", "ppohladavkyzostava"})]
		public static __Usual StavovaZostavaSplatkyDzn2013CelkovyVymer1([CompilerGenerated] params __Usual[] x)
		{
			// Missing trailing arguments become NIL, so callers may pass fewer than seven values,
			// and a null array counts as none.
			int count = x == null ? 0 : x.Length;
			var pdatumdo = count < 1 ? __Usual._NIL : x[0];
			var pindks = count < 2 ? __Usual._NIL : x[1];
			var pSumarnaZostava = count < 3 ? __Usual._NIL : x[2];
			var pDruh = count < 4 ? __Usual._NIL : x[3];
			var pIbaNenulove = count < 5 ? __Usual._NIL : x[4];
			var ppredmet = count < 6 ? __Usual._NIL : x[5];
			var ppohladavkyzostava = count < 7 ? __Usual._NIL : x[6];

			SQLSelect lcSelect;
			int lnRodcis;
			int lnRodrok;
			int nStart;
			int nEnd;
			__Float lnPredpis, lnPredpisNedopl, lnPredpisNespl;
			__Float lnZostatok, lnRozdiel, lnZostatokIne;
			__Float lnUhrada, lnUhradaNedopl, lnUhradaNespl;
			string lcPlusUvod = "";
			string lcMyndro = "";
			string lcPodm = "";
			string lcKS = "";
			__Usual oTrimel;

			// A null date skips this check. Any other date before 1 January of G_ROK, for example
			// 31.12 of the previous year, returns NIL before any query runs or any window opens.
			if (pdatumdo != (__Usual)__Date.NullDate() && (__Date)pdatumdo < XSharp.RT.Functions.CToD("01.01." + Global.Functions.G_ROK))
			{
				return __Usual._NIL;
			}

			// Maps G_ROZDEL 2, 31, 23 or 24 to a two-digit code. Any other value leaves lcKS
			// empty, so the query below matches only rows whose kspopl is empty.
			if (Global.Functions.G_ROZDEL == 2)
			{
				lcKS = "02";
			}
			else
			if (Global.Functions.G_ROZDEL == 31)
			{
				lcKS = "31";
			}
			else
			if (Global.Functions.G_ROZDEL == 23)
			{
				lcKS = "23";
			}
			else
			if (Global.Functions.G_ROZDEL == 24)
			{
				lcKS = "24";
			}

			// The progress window opens here, so every exit below must hide it first.
			oTrimel = new __Usual((object)Global.Functions.GOLEAutoObjectTrimel);
			XSharp.RT.Functions.__InternalSend(oTrimel, "CAVO_TaskProgressWindow_Show",
				new __Usual[] { "select * from " + Global.Functions.G_DBUHRADY + ", ktoré nie sú v splátkach", "Čakaj - pracujem", true });

			// lcPodm picks the splatky rows for the same EvidStmt set and year condition, always
			// with ks '02', whatever lcKS holds.
			lcPodm = " rodcis in (" + Global.Functions.EvidStmt + ")";
			lcPodm = lcPodm + " and " + Global.Functions.G_RokPodmienka + " and ks='02'";

			// Keeps rows with the chosen kspopl, inside G_Okruh, with druh blank or '6', dated up
			// to pdatumdo, whose rodcis and rodcis1 pair has no splatky row with the same rodcis
			// and pov_rodcis. The pairs are compared as concatenated str() text. Style 103 reads
			// both sides as dd/mm/yyyy, so the comparison is by date and not by text.
			lcPlusUvod = (string)((__Usual)("select rodcis,rodcis1,suma from " + Global.Functions.G_DBUHRADY + " where kspopl='" + lcKS + "' and ") + Global.Functions.G_Okruh + (__Usual)" and druh in (' ','6')");
			lcPlusUvod = lcPlusUvod + " and convert(Datetime,DatPrev,103)<=convert(Datetime,'" + XSharp.RT.Functions.DToC((__Date)pdatumdo) + "',103)";
			lcPlusUvod = lcPlusUvod + " and rodcis in (" + Global.Functions.EvidStmt + ")";
			lcPlusUvod = lcPlusUvod + " and str(rodcis)+str(rodcis1) not in (select str(rodcis)+str(pov_rodcis) from splatky where " + lcPodm + ")";
			lcPlusUvod = lcPlusUvod + " order by rodcis";
			lcSelect = new SQLSelect(lcPlusUvod, new __Usual((object)Global.Functions.oSpojenie1));
			lcSelect.Execute();
			// A false result from ShowSelError_xide means the query failed: the failure is logged,
			// the window is hidden and the function returns false.
			if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object)lcSelect)))
			{
				UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaSplatkyDzn2013CelkovyVymer1",
					"select * from " + Global.Functions.G_DBUHRADY + " where neexistuje splátka -  Počet:" + "0" +
					"- RETURN",
					(__Usual)("Rozdel=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL)) + " KS=") + Global.Functions.G_INDKS[0]);
				XSharp.RT.Functions.__InternalSend(oTrimel, "CAVO_TaskProgressWindow_Hide", new __Usual[0]);
				return false;
			}
			else if ((bool)lcSelect.EoF && (bool)lcSelect.BoF)
			{
				// EoF and BoF together mean the result is empty, which counts as success with
				// nothing to add.
				lcSelect.Close();
				XSharp.RT.Functions.__InternalSend(oTrimel, "CAVO_TaskProgressWindow_Hide", new __Usual[0]);
				UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaSplatkyDzn2013CelkovyVymer1",
					"select * from " + Global.Functions.G_DBUHRADY + " where neexistuje splátka -  Počet:" + "0" +
					"- RETURN",
					(__Usual)("Rozdel=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL)) + " KS=") + Global.Functions.G_INDKS[0]);
				return true;
			}
			nStart = 0;
			// nEnd only supplies the row count for the log entry.
			nEnd = (int)lcSelect.RecCount;
			UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaSplatkyDzn2013CelkovyVymer1",
				"select * from " + Global.Functions.G_DBUHRADY + " where neexistuje splátka -  Počet:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nEnd)) +
				"StavovaZostavaNaplnZostatky(",
				(__Usual)("Rozdel=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL)) + " KS=") + Global.Functions.G_INDKS[0]);
			while (!(bool)lcSelect.EoF)
			{
				nStart++;

				// All nine amounts are reset for each row, so no value from the previous row
				// reaches the next call.
				lnPredpis = (__Float)0; lnPredpisNedopl = (__Float)0; lnPredpisNespl = (__Float)0;
				lnZostatok = (__Float)0; lnRozdiel = (__Float)0; lnZostatokIne = (__Float)0;
				lnUhrada = (__Float)0; lnUhradaNedopl = (__Float)0; lnUhradaNespl = (__Float)0;

				lnRodcis = (int)lcSelect.FIELDGET(FieldNames._rodcis);
				lnRodrok = (int)lcSelect.FIELDGET(FieldNames._rodcis1);

				XSharp.RT.Functions.AScan(aRodcis, lnRodcis);
				lnUhrada = (__Float)lcSelect.FIELDGET(FieldNames._suma);

				// These rows have no prescribed amount, so the balance is minus the payment: a
				// suma of 25.50 gives zostatok and rozdiel of -25.50.
				lnPredpis = (__Float)0;
				lnZostatok = lnPredpis - lnUhrada;
				lnRozdiel = lnZostatok;

				lcMyndro = "neex.dokl.";
				// The function's own name is passed as the last argument. The cursor advances
				// whatever the call returns, so a false result does not stop the loop.
				if (!(bool)StavovaZostavaNaplnZostatky(pIbaNenulove, pSumarnaZostava, 5, "neex.spl.",
					lcMyndro, "6",
					lnRodcis, lnRodrok, lnZostatok, lnRozdiel,
					lnZostatokIne, lnPredpis, lnPredpisNedopl,
					lnPredpisNespl, lnUhrada, lnUhradaNedopl,
					lnUhradaNespl,
					"StavovaZostavaSplatkyDzn2013CelkovyVymer1"))
				{
					lcSelect.Skip();
				}
				else
				{
					lcSelect.Skip();
				}
			}
			// Runs after the last row: the window is hidden, the cursor closed and true returned.
			XSharp.RT.Functions.__InternalSend(oTrimel, "CAVO_TaskProgressWindow_Hide", new __Usual[0]);
			lcSelect.Close();
			return true;
		}

		/// <summary>
		/// Follows the same flow as the function above, but reads doklady documents, where the
		/// document sum is the prescribed amount and the payment is zero.
		/// </summary>
		[ClipperCallingConvention(new string[] {"pdatumdo", "pindks", "pSumarnaZostava", "pDruh", "pIbaNenulove", "ppredmet", "ppohladavkyzostava"})]
		public static __Usual StavovaZostavaSplatkyDzn2013CelkovyVymer2([CompilerGenerated] params __Usual[] x)
		{
			int count = x == null ? 0 : x.Length;
			var pdatumdo = count < 1 ? __Usual._NIL : x[0];
			var pindks = count < 2 ? __Usual._NIL : x[1];
			var pSumarnaZostava = count < 3 ? __Usual._NIL : x[2];
			var pDruh = count < 4 ? __Usual._NIL : x[3];
			var pIbaNenulove = count < 5 ? __Usual._NIL : x[4];
			var ppredmet = count < 6 ? __Usual._NIL : x[5];
			var ppohladavkyzostava = count < 7 ? __Usual._NIL : x[6];

			SQLSelect lcSelect;
			int lnRodcis;
			int lnRodrok;
			int nStart;
			int nEnd;
			__Float lnPredpis, lnPredpisNedopl, lnPredpisNespl;
			__Float lnUhrada, lnUhradaNedopl, lnUhradaNespl;
			__Float lnZostatok, lnRozdiel, lnZostatokIne;
			string lcSelectString = "";
			string lcMyndro = "";
			string lcPodm = "";
			string lcPodmIN = "";
			string lcKS = "";
			string lcPodmSplatky = "";
			__Usual oTrimel;

			UtilityFunctions.Functions.MONITOR("**************StavovaZostavaSplatkyDzn2013CelkovyVymer1", pdatumdo);
			if (pdatumdo != (__Usual)__Date.NullDate() && (__Date)pdatumdo < XSharp.RT.Functions.CToD("01.01." + Global.Functions.G_ROK))
			{
				return __Usual._NIL;
			}

			// ks is fixed to '02'. With G_ROZDEL 2 the function returns NIL before any query runs
			// or any window opens.
			lcKS = "02";

			if (Global.Functions.G_ROZDEL == 2)
			{
				return __Usual._NIL;
			}

			// lcPodm limits documents to year G_ROK, druhpredpisu '6', this ks, rodcis2 of 0, the
			// EvidStmt set, and nonzero sumadokl and pes.
			lcPodm = "a_rok='" + Global.Functions.G_ROK + "' and druhpredpisu='6'";
			lcPodm = lcPodm + " and ks='" + lcKS + "'";
			lcPodm = lcPodm + " and rodcis2=0";
			lcPodm = lcPodm + " and rodcis in (" + Global.Functions.EvidStmt + ")";
			lcPodm = lcPodm + "  and sumadokl<>0 and  pes<>0 ";
			// Keeps documents dated up to pdatumdo that are either not cancelled (empty datstorno)
			// or cancelled only after pdatumdo. A document cancelled on 15.03 still counts when
			// pdatumdo is 10.03.
			lcPodmIN = " and convert(datetime,datum,103)<=convert(datetime,'" + XSharp.RT.Functions.DToC((__Date)pdatumdo) + "',103)";
			lcPodmIN = lcPodmIN + " and (len(datstorno)=0 or (len(datstorno)>0 and sumadokl<>0 " +
				" and convert(datetime,datstorno,103)>convert(datetime,'" + XSharp.RT.Functions.DToC((__Date)pdatumdo) + "',103)))";
			lcPodmSplatky = " a_rok='" + Global.Functions.G_ROK + "' and ks='" + lcKS + "'";

			oTrimel = new __Usual((object)Global.Functions.GOLEAutoObjectTrimel);
			XSharp.RT.Functions.__InternalSend(oTrimel, "CAVO_TaskProgressWindow_Show",
				new __Usual[] { "select * from doklady , ktoré nie sú v splátkach", "Čakaj - pracujem", true });

			lcSelectString = "select rodcis,rodcis1,sumadokl from doklady where " + lcPodm + lcPodmIN;
			// The outer parentheses wrap both NOT IN tests. A document is dropped when splatky
			// pairs its rodcis with '2' or with its rodcis2, which lcPodm has already fixed at 0.
			lcSelectString = lcSelectString + " and (str(rodcis)+str('2') not in (select str(rodcis)+str(pov_rodcis) from splatky where " + lcPodmSplatky + ")";
			lcSelectString = lcSelectString + " and str(rodcis)+str(rodcis2) not in (select str(rodcis)+str(pov_rodcis) from splatky where " + lcPodmSplatky + "))";
			lcSelectString = lcSelectString + " order by rodcis";
			lcSelect = new SQLSelect(lcSelectString, new __Usual((object)Global.Functions.oSpojenie1));

			lcSelect.Execute();
			// On a failed query the function logs, hides the window and returns false.
			if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object)lcSelect)))
			{
				UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaSplatkyDzn2013CelkovyVymer2",
					"select * from doklady where neexistuje splátka -  Počet:" + "" +
					"0 t.j. neexistuje - RETURN",
					(__Usual)("Rozdel=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL)) + " KS=") + Global.Functions.G_INDKS[0]);
				XSharp.RT.Functions.__InternalSend(oTrimel, "CAVO_TaskProgressWindow_Hide", new __Usual[0]);
				return false;
			}
			else if ((bool)lcSelect.EoF && (bool)lcSelect.BoF)
			{
				// An empty result closes the cursor, hides the window and returns true, and unlike
				// the first function it writes no log entry.
				lcSelect.Close();
				XSharp.RT.Functions.__InternalSend(oTrimel, "CAVO_TaskProgressWindow_Hide", new __Usual[0]);
				return true;
			}
			nStart = 0;
			nEnd = (int)lcSelect.RecCount;
			UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaSplatkyDzn2013CelkovyVymer2",
				"select * from doklady where neexistuje splátka -  Počet:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nEnd)),
				(__Usual)(" dátum:" + XSharp.RT.Functions.DToC((__Date)pdatumdo) + " KS=") + Global.Functions.G_INDKS[0]);
			while (!(bool)lcSelect.EoF)
			{
				nStart++;

				lnPredpis = (__Float)0; lnPredpisNedopl = (__Float)0; lnPredpisNespl = (__Float)0;
				lnZostatok = (__Float)0; lnRozdiel = (__Float)0; lnZostatokIne = (__Float)0;
				lnUhrada = (__Float)0; lnUhradaNedopl = (__Float)0; lnUhradaNespl = (__Float)0;

				lnRodcis = (int)lcSelect.FIELDGET(FieldNames._rodcis);
				lnRodrok = (int)lcSelect.FIELDGET(FieldNames._rodcis1);

				XSharp.RT.Functions.AScan(aRodcis, lnRodcis);
				// The payment stays 0, so the balance equals the document sum: a sumadokl of 40.00
				// gives zostatok and rozdiel of 40.00.
				lnPredpis = (__Float)lcSelect.FIELDGET(FieldNames._sumadokl);

				lnZostatok = lnPredpis - lnUhrada;
				lnRozdiel = lnZostatok;

				lcMyndro = "neex.splátka.";
				// Str with 8 and 2 writes each amount eight characters wide with two decimals.
				UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaSplatkyDzn2013CelkovyVymer2",
					"select from doklady where neexistuje splátka",
					"Rodcis:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lnRodcis)) + " ma_dat(sumadokl)=" + XSharp.RT.Functions.Str(lnPredpis, 8, 2),
					"Saldo:" + XSharp.RT.Functions.Str(lnZostatok, 8, 2));
				// As in the first function, the cursor advances whatever
				// StavovaZostavaNaplnZostatky returns.
				if (!(bool)StavovaZostavaNaplnZostatky(pIbaNenulove, pSumarnaZostava, 5, "neex.spl.",
					lcMyndro, "6",
					lnRodcis, lnRodrok, lnZostatok, lnRozdiel,
					lnZostatokIne, lnPredpis, lnPredpisNedopl,
					lnPredpisNespl, lnUhrada, lnUhradaNedopl,
					lnUhradaNespl,
					"StavovaZostavaSplatkyDzn2013CelkovyVymer2"))
				{
					lcSelect.Skip();
				}
				else
				{
					lcSelect.Skip();
				}
			}
			// Runs after the last document: the window is hidden, the cursor closed and true
			// returned.
			XSharp.RT.Functions.__InternalSend(oTrimel, "CAVO_TaskProgressWindow_Hide", new __Usual[0]);
			lcSelect.Close();

			return true;
		}
	}
}
#pragma warning restore 1591
