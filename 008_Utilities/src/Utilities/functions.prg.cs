/*
 * Builds SQL aggregate queries over the connection held in Global.Functions.oSpojenie1 and returns
 * totals read from the results. SumaPenale and SumaPokuty each run one SUM query, filtered by the
 * year condition, the condition from KSPodmienkaPoc and the given or listed rodcis values.
 * SumaPoplatok runs one query per table named in G_FORMAT and adds the results together.
 * SumaPesAutomaty walks the rows of a caller-named table and hands its results back through the
 * argument array. When ShowSelError_xide reports a failed select, each method sends "Rollback" to
 * oShellOkno and returns early.
 */
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

namespace Utilities
{
	/// <summary>
	/// The Functions class.
	/// </summary>
	public static partial class Functions
	{
		[ClipperCallingConvention(new string[] { "p_rodcis", "p_rodcis1" })]
		public static __Usual SumaPenale(params __Usual[] x)
		{
			// A null or short argument array leaves the missing parameters NIL, and NIL selects
			// the broader filters below.
			__Usual p_rodcis = (x != null && x.Length >= 1 ? x[0] : __Usual._NIL);
			__Usual p_rodcis1 = (x != null && x.Length >= 2 ? x[1] : __Usual._NIL);
			string cSQLString = "";
			var RetVal = new __Array(new __Usual[] { 0, 0 });
			VO.SQLSelect oServer;

			MONITOR(new __Usual[] { "****SumaPenale(p_rodcis,p_rodcis1)", p_rodcis });

			// GPenale1 picks the table, and the same flag also gates the ks1 filter further down.
			cSQLString = "select PenaleSuma=sum(sumapen),PoplSuma=sum(zvysok) from " + (Global.Functions.GPenale1 ? "penale1" : "penale");
			cSQLString += " where " + Global.Functions.G_RokPodmienka + " and (";
			cSQLString += (string)Functions.KSPodmienkaPoc(new __Usual[0]);
			cSQLString += ")";
			if (__Usual.__InexactNotEquals(p_rodcis1, __Usual._NIL))
			{
				cSQLString += " and rodcis1=" + Core.AllTrim(RT.Str(p_rodcis1));
			}
			// With no rodcis given, the query covers every id returned by the EvidStmt subquery
			// text.
			if (__Usual.__InexactEquals(p_rodcis, __Usual._NIL))
			{
				cSQLString += " and rodcis IN  (" + Global.Functions.EvidStmt + ")";
			}
			else
			{
				cSQLString += " and rodcis=" + Core.AllTrim(RT.Str(p_rodcis));
			}
			// The ks1 split applies only from 2013 on, with G_DANZNEHN set, a positive G_ROZDEL
			// and GPenale1. For example, G_ROZDEL 31 gives "ks1 in (2,31)" and G_ROZDEL 5 gives
			// "ks1=5".
			if (RT.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN && Global.Functions.G_ROZDEL > 0 && Global.Functions.GPenale1)
			{
				if ((Global.Functions.G_ROZDEL == 2) || (Global.Functions.G_ROZDEL == 31))
				{
					cSQLString += " and ks1  in (2,31)";
				}
				else
				{
					cSQLString += " and ks1=" + Core.AllTrim(RT.Str(Global.Functions.G_ROZDEL));
				}
			}
			oServer = new VO.SQLSelect(new __Usual[] { cSQLString, Global.Functions.oSpojenie1 });
			oServer.Execute(new __Usual[] {});
			if (!Functions.ShowSelError_xide(new __Usual[] { false, false, oServer }))
			{
				RT.__InternalSend(Global.Functions.oShellOkno, "Rollback", new __Usual[0]);
				return RetVal;
			}
			// A NIL aggregate, which the check allows for, leaves the 0 default in place.
			if (__Usual.__InexactNotEquals(oServer.FIELDGET(ControlSymbols._penalesuma), __Usual._NIL))
			{
				RetVal[0] = oServer.FIELDGET(ControlSymbols._penalesuma);
			}
			if (__Usual.__InexactNotEquals(oServer.FIELDGET(ControlSymbols._poplsuma), __Usual._NIL))
			{
				RetVal[1] = oServer.FIELDGET(ControlSymbols._poplsuma);
			}
			oServer.Close(new __Usual[] {});
			return RetVal;
		}

		[ClipperCallingConvention(new string[] { "aObjekt", "pPodm", "Suma", "aId", "pPocetPreVymer", "pSadzbaPreVymer", "pSumaPreVymer" })]
		public static __Usual SumaPesAutomaty(params __Usual[] x)
		{
			int argCount = (x == null ? 0 : x.Length);
			__Usual aObjekt = (argCount >= 1 ? x[0] : __Usual._NIL);
			__Usual pPodm = (argCount >= 2 ? x[1] : __Usual._NIL);
			__Usual Suma = (argCount >= 3 ? x[2] : __Usual._NIL);
			__Usual aId = (argCount >= 4 ? x[3] : __Usual._NIL);
			__Usual pPocetPreVymer = (argCount >= 5 ? x[4] : __Usual._NIL);
			__Usual pSadzbaPreVymer = (argCount >= 6 ? x[5] : __Usual._NIL);
			__Usual pSumaPreVymer = (argCount >= 7 ? x[6] : __Usual._NIL);
			var lastRate = (__Float)0;
			var predpis = (__Float)0;
			string cSQLString = "";
			VO.SQLSelect oServer;
			var suma = (__Float)0;
			// C holds one {count, rate, predpis total} entry for each distinct rate seen, in the
			// order the rates first appear.
			var C = new __Array(new __Usual[0]);
			uint i;
			var RetVal = __Usual._NIL;
			try
			{
				// aObjekt and pPodm are put into the query text exactly as given.
				cSQLString = (string)((__Usual)"select predpis,id,sadzba from " + aObjekt + (__Usual)" where " + pPodm);
				oServer = new VO.SQLSelect(new __Usual[] { cSQLString, Global.Functions.oSpojenie1 });
				oServer.Execute(new __Usual[] {});
				if (!Functions.ShowSelError_xide(new __Usual[] { false, false, oServer }))
				{
					RT.__InternalSend(Global.Functions.oShellOkno, "Rollback", new __Usual[0]);
					return false;
				}
				// On an empty result the method returns true without setting Suma, so the finally
				// block writes back the caller's original value.
				if ((bool)oServer.EoF && (bool)oServer.BoF)
				{
					oServer.Close(new __Usual[] {});
					return true;
				}
				while (!oServer.EoF)
				{
					lastRate = (__Float)oServer.FIELDGET(ControlSymbols.Rate);
					predpis = (__Float)oServer.FIELDGET(ControlSymbols._predpis);
					suma = suma + predpis;
					if (__Usual.__InexactNotEquals(aId, __Usual._NIL))
					{
						RT.AAdd((__Array)aId, new __Array(new __Usual[] { aObjekt, oServer.FIELDGET(ControlSymbols.Id) }));
					}
					if (__Usual.__InexactNotEquals(pSadzbaPreVymer, __Usual._NIL))
					{
						// AScan returns the 1-based index of the first group whose rate equals
						// lastRate, or 0 when there is none. For example, rows with rate/predpis
						// 10/5, 20/7 and 10/3 give C = {{2,10,8},{1,20,7}}.
						i = RT.AScan(C, new CodeBlock(new FieldMapper<__Usual, __Usual>(row => __Usual.__InexactEquals(((IIndexer)row)[1], lastRate)), "{|x|x[2]=lsadzba}"));
						if (i == 0)
						{
							RT.AAdd(C, new __Array(new __Usual[] { 1, lastRate, predpis }));
						}
						else
						{
							// AScan's index is 1-based, so it is shifted down by one to index into
							// C.
							__Array s = (__Array)C[(int)i - 1];
							s[0] = s[0] + 1;
							s = (__Array)C[(int)i - 1];
							s[2] = (__Float)s[2] + predpis;
						}
					}
					oServer.Skip(new __Usual[] {});
				}
				oServer.Close(new __Usual[] {});
				Suma = suma;
				if (__Usual.__InexactNotEquals(pSadzbaPreVymer, __Usual._NIL))
				{
					// Groups are appended to whatever text the caller passed in, one line per
					// group separated by CRLF. Using the example above, the count text becomes
					// "2\r\n1" and the rates become Str(10,6,2) and Str(20,6,2).
					for (i = 1u; i <= RT.Len((__Usual)C); i += 1)
					{
						if (i > 1)
						{
							pPocetPreVymer = pPocetPreVymer + "\r\n";
							pSadzbaPreVymer = pSadzbaPreVymer + "\r\n";
							pSumaPreVymer = pSumaPreVymer + "\r\n";
						}
						pPocetPreVymer = pPocetPreVymer + Core.AllTrim(RT.Str(((__Array)C[(int)i - 1])[0]));
						pSadzbaPreVymer = pSadzbaPreVymer + RT.Str(((__Array)C[(int)i - 1])[1], 6, 2);
						pSumaPreVymer = pSumaPreVymer + RT.Str(((__Array)C[(int)i - 1])[2], 12, 2);
					}
				}
				RetVal = true;
			}
			finally
			{
				// This runs on every exit, including errors, and writes back only the positions
				// the caller actually supplied.
				if (argCount >= 3) { x[2] = Suma; }
				if (argCount >= 5) { x[4] = pPocetPreVymer; }
				if (argCount >= 6) { x[5] = pSadzbaPreVymer; }
				if (argCount >= 7) { x[6] = pSumaPreVymer; }
			}
			return RetVal;
		}

		[ClipperCallingConvention(new string[] { "p_rodcis", "p_rodcis1" })]
		public static __Usual SumaPokuty(params __Usual[] x)
		{
			__Usual p_rodcis = (x != null && x.Length >= 1 ? x[0] : __Usual._NIL);
			__Usual p_rodcis1 = (x != null && x.Length >= 2 ? x[1] : __Usual._NIL);
			string cSQLString = "";
			var RetVal = new __Array(new __Usual[] { 0, 0 });
			VO.SQLSelect oServer;

			MONITOR(new __Usual[] { "****SumaPokuty(p_rodcis,p_rodcis1)", p_rodcis });

			cSQLString = "select PokutaSuma=sum(pokuta),PoplSuma=sum(zvysok) from pokuty ";
			cSQLString += " where " + Global.Functions.G_RokPodmienka + " and (";
			cSQLString += (string)Functions.KSPodmienkaPoc(new __Usual[0]);
			cSQLString += ")";
			if (__Usual.__InexactNotEquals(p_rodcis1, __Usual._NIL))
			{
				cSQLString += " and rodcis1=" + Core.AllTrim(RT.Str(p_rodcis1));
			}
			if (__Usual.__InexactEquals(p_rodcis, __Usual._NIL))
			{
				cSQLString += " and rodcis IN  (" + Global.Functions.EvidStmt + ")";
			}
			else
			{
				cSQLString += " and rodcis=" + Core.AllTrim(RT.Str(p_rodcis));
			}
			if (RT.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN && Global.Functions.G_ROZDEL > 0)
			{
				// When G_VERSION matches this literal, any district other than 2 or 31 widens the
				// filter to four id_mcasti values. Otherwise a non-matching version with G_ROZDEL
				// 5 filters on "id_mcasti=5".
				if (RT.__StringEquals(Global.Functions.G_VERSION, "Velrifen"))
				{
					if ((Global.Functions.G_ROZDEL == 2) || (Global.Functions.G_ROZDEL == 31))
					{
						cSQLString += " and id_mcasti in (2,31)";
					}
					else
					{
						cSQLString += " and id_mcasti in (2,31,23,24)";
					}
				}
				else
				{
					if ((Global.Functions.G_ROZDEL == 2) || (Global.Functions.G_ROZDEL == 31))
					{
						cSQLString += " and id_mcasti  in (2,31)";
					}
					else
					{
						cSQLString += " and id_mcasti=" + Core.AllTrim(RT.Str(Global.Functions.G_ROZDEL));
					}
				}
			}
			oServer = new VO.SQLSelect(new __Usual[] { cSQLString, Global.Functions.oSpojenie1 });
			oServer.Execute(new __Usual[] {});
			if (!Functions.ShowSelError_xide(new __Usual[] { false, false, oServer }))
			{
				RT.__InternalSend(Global.Functions.oShellOkno, "Rollback", new __Usual[0]);
				return RetVal;
			}
			if (__Usual.__InexactNotEquals(oServer.FIELDGET(ControlSymbols._pokutasuma), __Usual._NIL))
			{
				RetVal[0] = oServer.FIELDGET(ControlSymbols._pokutasuma);
			}
			if (__Usual.__InexactNotEquals(oServer.FIELDGET(ControlSymbols._poplsuma), __Usual._NIL))
			{
				RetVal[1] = oServer.FIELDGET(ControlSymbols._poplsuma);
			}
			oServer.Close(new __Usual[] {});
			return RetVal;
		}

		[ClipperCallingConvention(new string[] { "p_rodcis", "p_rodcis1", "p_ks" })]
		public static __Usual SumaPoplatok(params __Usual[] x)
		{
			__Usual p_rodcis = (x != null && x.Length >= 1 ? x[0] : __Usual._NIL);
			__Usual p_rodcis1 = (x != null && x.Length >= 2 ? x[1] : __Usual._NIL);
			__Usual p_ks = (x != null && x.Length >= 3 ? x[2] : __Usual._NIL);
			string cSQLString = "";
			var RetVal = new __Array(new __Usual[] { 0, 0 });
			VO.SQLSelect oServer;
			var ctag = "";
			uint i;

			MONITOR(new __Usual[] { "*****SumaPoplatok(p_rodcis)", p_rodcis });

			// G_PRISTUP, G_FORMAT and G_INDKS are read as parallel arrays indexed by the same i.
			for (i = 1u; i <= RT.Len((__Usual)Global.Functions.G_PRISTUP); i += 1)
			{
				// From 2013 on, six access codes are skipped; before 2013 only STA, POZ and BYT
				// are skipped.
				if (RT.Val(Global.Functions.G_ROK) >= 2013)
				{
					if (__Usual.__InexactEquals(Global.Functions.G_PRISTUP[(int)i - 1], "STA") || __Usual.__InexactEquals(Global.Functions.G_PRISTUP[(int)i - 1], "POZ") || __Usual.__InexactEquals(Global.Functions.G_PRISTUP[(int)i - 1], "BYT") || __Usual.__InexactEquals(Global.Functions.G_PRISTUP[(int)i - 1], "PES") || __Usual.__InexactEquals(Global.Functions.G_PRISTUP[(int)i - 1], "AUP") || __Usual.__InexactEquals(Global.Functions.G_PRISTUP[(int)i - 1], "AUN"))
					{
						continue;
					}
				}
				else
				{
					if (__Usual.__InexactEquals(Global.Functions.G_PRISTUP[(int)i - 1], "STA") || __Usual.__InexactEquals(Global.Functions.G_PRISTUP[(int)i - 1], "POZ") || __Usual.__InexactEquals(Global.Functions.G_PRISTUP[(int)i - 1], "BYT"))
					{
						continue;
					}
				}
				ctag = Core.AllTrim((string)Global.Functions.G_FORMAT[(int)i - 1]);
				// Entries with a blank table name add nothing to the totals.
				if (RT.Len((__Usual)ctag) == 0)
				{
					continue;
				}
				cSQLString = "select PoplSuma=SUM(p_dan),PresnaSuma=SUM(zvysp_dan) from " + ctag;
				cSQLString += " where rodcis=" + Core.AllTrim(RT.Str(p_rodcis));
				if (__Usual.__InexactNotEquals(p_rodcis1, __Usual._NIL))
				{
					cSQLString += " and rodcis1=" + Core.AllTrim(RT.Str(p_rodcis1));
				}
				if (__Usual.__InexactNotEquals(p_ks, __Usual._NIL) && !RT.Empty(p_ks))
				{
					// Single quotes are doubled so that the ks value stays inside its SQL string
					// literal.
					cSQLString += " and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + Core.AllTrim((string)p_ks).Replace("'", "''") + "'";
				}
				// With G_KSPodsubor set, each table is also restricted to its own G_INDKS entry
				// for the same index.
				if (Global.Functions.G_KSPodsubor)
				{
					cSQLString += " and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + Core.AllTrim((string)Global.Functions.G_INDKS[(int)i - 1]).Replace("'", "''") + "'";
				}
				oServer = new VO.SQLSelect(new __Usual[] { cSQLString, Global.Functions.oSpojenie1 });
				oServer.Execute(new __Usual[] {});
				if (!Functions.ShowSelError_xide(new __Usual[] { false, false, oServer }))
				{
					RT.__InternalSend(Global.Functions.oShellOkno, "Rollback", new __Usual[0]);
					// A failure part-way through returns the totals from the tables already
					// queried.
					return RetVal;
				}
				if (__Usual.__InexactNotEquals(oServer.FIELDGET(ControlSymbols._poplsuma), __Usual._NIL))
				{
					// Each table's sum is added to the running total, and a NIL result adds
					// nothing.
					RetVal[0] = RetVal[0] + oServer.FIELDGET(ControlSymbols._poplsuma);
				}
				if (__Usual.__InexactNotEquals(oServer.FIELDGET(ControlSymbols._presnasuma), __Usual._NIL))
				{
					RetVal[1] = RetVal[1] + oServer.FIELDGET(ControlSymbols._presnasuma);
				}
				oServer.Close(new __Usual[] {});
			}
			return RetVal;
		}
	}
}
