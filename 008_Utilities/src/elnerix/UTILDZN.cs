/*
 * Three helpers that run SQL over the shared connection Global.Functions.oSpojenie1 and report
 * results as usuals, with query errors handled by ShowSelError_xide before any row is read.
 * DatumAutomaty reads rows from a caller-given table and condition and totals the predpis column.
 * It joins each row's text columns with CRLF into one of two global six-slot arrays, and returns
 * the total and three joined columns through its by-reference arguments. HladajVsetkyObjekty
 * builds a multi-line listing of row counts for one rodcis, through SelectPocet. PocetObjPreRodcis
 * returns a single count as a string and may write a year-suffixed pFormat back to its caller.
 */
using XSharp;
using VO;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

namespace Utilities
{
    public static partial class Functions
    {
        [XSharp.Internal.ClipperCallingConvention(new string[] { "aObjekt", "pPodm", "Suma", "pPocetPreVymer", "pSadzbaPreVymer", "pSumaPreVymer" })]
        public static __Usual DatumAutomaty(params __Usual[] _args)
        {
            // Missing arguments become NIL. Arguments three to six act as outputs: the finally
            // block copies them back into _args, so callers passing by reference see the new
            // values.
            int nArgs = _args == null ? 0 : _args.Length;
            __Usual aObjekt = nArgs < 1 ? __Usual._NIL : _args[0];
            __Usual pPodm = nArgs < 2 ? __Usual._NIL : _args[1];
            __Usual suma = nArgs < 3 ? __Usual._NIL : _args[2];
            __Usual pPocetPreVymer = nArgs < 4 ? __Usual._NIL : _args[3];
            __Usual pSadzbaPreVymer = nArgs < 5 ? __Usual._NIL : _args[4];
            __Usual pSumaPreVymer = nArgs < 6 ? __Usual._NIL : _args[5];

            int nPocet;
            int qPorCis;
            SQLSelect qSqlSelect;
            __Float nSumaPeni, qSadzba, qPredpis;
            string qSQL, qIdentCislo, qDatumOd, qDatumDo, qVyrobCislo, qAdresa;
            string vetkoDatumOd, vetkoDatumDo, vetkoPorCis, vetkoVyrobCislo, vetkoUlava, vetkoAdresa;

            try
            {
                qSQL = "";
                qIdentCislo = "";
                qDatumOd = "";
                qDatumDo = "";
                qVyrobCislo = "";
                qAdresa = "";
                vetkoDatumOd = "";
                vetkoDatumDo = "";
                vetkoPorCis = "";
                vetkoVyrobCislo = "";
                vetkoUlava = "";
                vetkoAdresa = "";
                nSumaPeni = (__Float)0;

                // Table name and condition are concatenated as given, so pPodm must be a complete
                // SQL condition without the leading where.
                qSQL = (string)((__Usual)"select porcis,predpis,sadzba,datumod,datumdo,druh,ident_cislo,vyrob_cislo,ulava,adresa_prev from " + aObjekt + (__Usual)" where " + pPodm);

                qSqlSelect = new SQLSelect(qSQL, Global.Functions.oSpojenie1);
                qSqlSelect.Execute();
                // On a select error, "Rollback" is sent to the shell window and false is returned.
                // Suma and the other outputs keep whatever the caller passed in.
                if (!(bool)ShowSelError_xide(false, false, qSqlSelect))
                {
                    RT.Send(Global.Functions.oShellOkno, "Rollback");
                    return false;
                }

                // EoF and BoF together mean no rows. The method returns true without touching the
                // global arrays or the outputs.
                if ((bool)qSqlSelect.EoF && (bool)qSqlSelect.BoF)
                {
                    qSqlSelect.Close();
                    return true;
                }

                nPocet = 0;
                while (!(bool)qSqlSelect.EoF)
                {
                    nPocet++;

                    qPorCis = (int)qSqlSelect.FIELDGET(ControlSymbols._porcis);
                    qSadzba = (__Float)qSqlSelect.FIELDGET(ControlSymbols.Rate);
                    qPredpis = (__Float)qSqlSelect.FIELDGET(ControlSymbols._predpis);
                    qIdentCislo = Core.AllTrim((string)qSqlSelect.FIELDGET(ControlSymbols._ident_cislo));
                    qVyrobCislo = Core.AllTrim((string)qSqlSelect.FIELDGET(ControlSymbols._vyrob_cislo));
                    qDatumOd = Core.AllTrim((string)qSqlSelect.FIELDGET(ControlSymbols._datumod));
                    qDatumDo = Core.AllTrim((string)qSqlSelect.FIELDGET(ControlSymbols._datumdo));
                    // The address is cut to its first 30 characters before trimming.
                    qAdresa = Core.AllTrim(Core.Left((string)qSqlSelect.FIELDGET(ControlSymbols._adresa_prev), 30u));

                    // The first row seeds each string and later rows are appended after a CRLF, so
                    // each column becomes a list aligned row by row. For example, two rows with
                    // ident_cislo "A" and "B" give "A\r\nB".
                    if (nPocet == 1)
                    {
                        // vetkoPorCis is filled from ident_cislo, while the porcis value goes into
                        // pPocetPreVymer.
                        vetkoPorCis = qIdentCislo;
                        vetkoDatumOd = qDatumOd;
                        vetkoDatumDo = qDatumDo;
                        vetkoVyrobCislo = qVyrobCislo;
                        vetkoUlava = RT.Str(qSqlSelect.FIELDGET(ControlSymbols._ulava), 12, 2);
                        vetkoAdresa = qAdresa;
                        // porcis is trimmed, but rate and predpis keep Str padding to widths 6 and
                        // 12 with two decimals, so those lines stay right-aligned.
                        pPocetPreVymer = Core.AllTrim(RT.Str(qPorCis));
                        pSadzbaPreVymer = RT.Str(qSadzba, 6, 2);
                        pSumaPreVymer = RT.Str(qPredpis, 12, 2);
                    }
                    else
                    {
                        vetkoPorCis = vetkoPorCis + "\r\n" + qIdentCislo;
                        vetkoDatumOd = vetkoDatumOd + "\r\n" + qDatumOd;
                        vetkoDatumDo = vetkoDatumDo + "\r\n" + qDatumDo;
                        vetkoVyrobCislo = vetkoVyrobCislo + "\r\n" + qVyrobCislo;
                        vetkoUlava = vetkoUlava + "\r\n" + RT.Str(qSqlSelect.FIELDGET(ControlSymbols._ulava), 12, 2);
                        vetkoAdresa = vetkoAdresa + "\r\n" + qAdresa;
                        pPocetPreVymer = pPocetPreVymer + (__Usual)("\r\n" + Core.AllTrim(RT.Str(qPorCis)));
                        pSadzbaPreVymer = pSadzbaPreVymer + (__Usual)("\r\n" + RT.Str(qSadzba, 6, 2));
                        pSumaPreVymer = pSumaPreVymer + (__Usual)("\r\n" + RT.Str(qPredpis, 12, 2));
                    }

                    // The running total of predpis over every row is handed back through suma
                    // after the loop.
                    nSumaPeni = nSumaPeni + qPredpis;

                    qSqlSelect.Skip();
                }

                qSqlSelect.Close();

                suma = nSumaPeni;

                // The target array is chosen by whether the lowercased table name contains
                // "autpred". Any other name goes to G_aAutnevyhRozhodnutie, and both arrays need
                // at least six elements.
                if (Core.At("autpred", Core.Lower((string)aObjekt)) != 0)
                {
                    Global.Functions.G_aAutpredRozhodnutie[0] = vetkoPorCis;
                    Global.Functions.G_aAutpredRozhodnutie[1] = vetkoDatumOd;
                    Global.Functions.G_aAutpredRozhodnutie[2] = vetkoDatumDo;
                    Global.Functions.G_aAutpredRozhodnutie[3] = vetkoVyrobCislo;
                    Global.Functions.G_aAutpredRozhodnutie[4] = vetkoUlava;
                    Global.Functions.G_aAutpredRozhodnutie[5] = vetkoAdresa;
                }
                else
                {
                    Global.Functions.G_aAutnevyhRozhodnutie[0] = vetkoPorCis;
                    Global.Functions.G_aAutnevyhRozhodnutie[1] = vetkoDatumOd;
                    Global.Functions.G_aAutnevyhRozhodnutie[2] = vetkoDatumDo;
                    Global.Functions.G_aAutnevyhRozhodnutie[3] = vetkoVyrobCislo;
                    Global.Functions.G_aAutnevyhRozhodnutie[4] = vetkoUlava;
                    Global.Functions.G_aAutnevyhRozhodnutie[5] = vetkoAdresa;
                }

                return true;
            }
            finally
            {
                // This runs on every return path, including the error and empty ones, and writes
                // back only positions the caller actually supplied.
                if (nArgs >= 3) _args[2] = suma;
                if (nArgs >= 4) _args[3] = pPocetPreVymer;
                if (nArgs >= 5) _args[4] = pSadzbaPreVymer;
                if (nArgs >= 6) _args[5] = pSumaPreVymer;
            }
        }

        /// <summary>
        /// Returns an empty string if the config query fails, otherwise CRLF-terminated lines of
        /// "count name" for the given rodcis.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pRodcis", "bezSplatky" })]
        public static __Usual HladajVsetkyObjekty(params __Usual[] _args)
        {
            int nArgs = _args == null ? 0 : _args.Length;
            __Usual pRodCis = nArgs < 1 ? __Usual._NIL : _args[0];
            __Usual bezSplatky = nArgs < 2 ? __Usual._NIL : _args[1];

            string retStr = "";
            string qSQL = "";
            string cFormat = "";
            string cDruh = "";
            string cParameter = "";
            string cKS = "";
            int nPocet;
            SQLSelect qSqlSelect;

            // The urok and penale entries switch to their "1" variants according to the GUrok1 and
            // GPenale1 flags.
            __Array lLokalizacia = new __Array(new __Usual[] {
                Global.Functions.GUrok1 ? "urok1" : "urok",
                Global.Functions.GPenale1 ? "penale1" : "penale",
                "doklady",
                "uhrady",
                "pokuty",
                "nedopl",
                "dovpredpis"
            });

            // "splatky" is checked only when bezSplatky is omitted or false.
            if (bezSplatky.IsNil || __Usual.__InexactEquals(bezSplatky, false))
            {
                RT.AAdd(lLokalizacia, "splatky");
            }

            retStr = "";

            // Reads the entries for program 'POPLATKY' within the current year condition from
            // GCISPRISTUP.
            qSQL = "select * from " + Global.Functions.GCISPRISTUP + " where " + Global.Functions.G_RokPodmienka + " and program='POPLATKY'";

            qSqlSelect = new SQLSelect(qSQL, Global.Functions.oSpojenie1);
            qSqlSelect.Execute();
            if (!(bool)ShowSelError_xide(false, false, qSqlSelect))
            {
                return "";
            }

            while (!(bool)qSqlSelect.EoF)
            {
                cFormat = Core.AllTrim((string)qSqlSelect.FIELDGET(ControlSymbols._format));
                // The table name is the format plus G_ROK unless G_ROK is "2011". For example,
                // format "byt" with G_ROK "2015" gives "byt2015".
                cDruh = cFormat + (!RT.__StringEquals(Global.Functions.G_ROK, "2011") ? Global.Functions.G_ROK : "");
                cParameter = Core.AllTrim((string)qSqlSelect.FIELDGET(ControlSymbols._popis));
                cKS = Core.AllTrim((string)qSqlSelect.FIELDGET(ControlSymbols._ksymbol));

                nPocet = (int)SelectPocet(cDruh, "rodcis=" + Core.AllTrim(RT.Str(pRodCis)));

                if (nPocet > 0)
                {
                    // Str(nPocet, 3) right-aligns the count, so 5 becomes "  5 " followed by the
                    // popis text.
                    retStr = retStr + RT.Str(nPocet, 3) + " " + cParameter + "\r\n";
                }
                else
                {
                    // When the format table has no rows, G_DBESKRATKA is checked for this rodcis
                    // and ks, with quotes in ks doubled for the SQL literal. A hit is listed as "
                    // -1" instead of a count.
                    nPocet = (int)SelectPocet(Global.Functions.G_DBESKRATKA, "rodcis=" + Core.AllTrim(RT.Str(pRodCis)) + " and ks='" + cKS.Replace("'", "''") + "'");

                    if (nPocet > 0)
                    {
                        // byt, stavby and pozemky, in any case, collapse into one "Daň z
                        // nehnuteľností" line, which the At check adds only once.
                        if (RT.__StringEquals(Core.Lower(cFormat), "byt") || RT.__StringEquals(Core.Lower(cFormat), "stavby") || RT.__StringEquals(Core.Lower(cFormat), "pozemky"))
                        {
                            if (Core.At("Daň z nehnuteľností", retStr) == 0)
                            {
                                retStr = retStr + " -1 Daň z nehnuteľností\r\n";
                            }
                        }
                        else
                        {
                            retStr = retStr + " -1 " + cParameter + "\r\n";
                        }
                    }
                }

                qSqlSelect.Skip();
            }

            qSqlSelect.Close();

            // The separator is added only when at least one line was produced above.
            if (retStr.Length != 0)
            {
                retStr = retStr + "-----------------------\r\n";
            }

            // The loop is 1-based over the array and reads it at iLoc - 1. uhrady is counted in
            // G_DBUHRADY under G_Okruh, while every other entry is used directly as a table name
            // under the year condition.
            for (int iLoc = 1; iLoc <= RT.Len(lLokalizacia); iLoc++)
            {
                if (__Usual.__InexactEquals(lLokalizacia[iLoc - 1], "uhrady"))
                {
                    nPocet = (int)SelectPocet(Global.Functions.G_DBUHRADY, Global.Functions.G_Okruh + (__Usual)" and rodcis=" + (__Usual)Core.AllTrim(RT.Str(pRodCis)));
                }
                else
                {
                    nPocet = (int)SelectPocet(lLokalizacia[iLoc - 1], Global.Functions.G_RokPodmienka + " and rodcis=" + Core.AllTrim(RT.Str(pRodCis)));
                }

                if (nPocet > 0)
                {
                    // Tables with zero rows are left out.
                    retStr = retStr + RT.Str(nPocet, 3) + " " + (string)lLokalizacia[iLoc - 1] + "\r\n";
                }
            }

            return retStr;
        }

        /// <summary>
        /// Returns the count as a string, "-1" on query failure, and "0" when the count column is
        /// NIL.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "prodcis", "pFormat" })]
        public static __Usual PocetObjPreRodcis(params __Usual[] _args)
        {
            int nArgs = _args == null ? 0 : _args.Length;
            __Usual pRodcis = nArgs < 1 ? __Usual._NIL : _args[0];
            __Usual pFormat = nArgs < 2 ? __Usual._NIL : _args[1];

            string qSQL;
            SQLSelect qSqlSelect;
            string retValue;

            try
            {
                qSQL = "";
                retValue = "";

                // G_ROK is appended when the last four characters hold no "20" and the year is
                // above 2011. For example, "byt" with "2015" becomes "byt2015", while "byt2015"
                // stays as it is.
                if (Core.At("20", Core.Right((string)pFormat, 4u)) == 0 && RT.Val(Global.Functions.G_ROK) > 2011)
                {
                    pFormat = pFormat + (__Usual)Global.Functions.G_ROK;
                }

                // The SUB_PES, SUB_AUTPRED and SUB_AUTNEVYH prefixes count distinct porcis for
                // exactly this rodcis, with no negative match and no KS condition.
                if (RT.__StringEquals(Core.Upper(Core.Left((string)pFormat, 7u)), "SUB_PES") || RT.__StringEquals(Core.Upper(Core.Left((string)pFormat, 11u)), "SUB_AUTPRED") || RT.__StringEquals(Core.Upper(Core.Left((string)pFormat, 12u)), "SUB_AUTNEVYH"))
                {
                    qSQL = (string)((__Usual)"select count(distinct porcis) as ppocet from " + pFormat + (__Usual)" where rodcis=" + pRodcis);
                }
                else
                {
                    qSQL = (string)((__Usual)"select count(*) as ppocet from " + pFormat);

                    // With no rodcis the whole table is counted, except EVIDPOPL, which is limited
                    // to rodcis values from the EvidStmt subquery.
                    if (pRodcis.IsNil)
                    {
                        if (__Usual.__InexactEquals(pFormat, "EVIDPOPL"))
                        {
                            qSQL = qSQL + " where rodcis IN  (" + Global.Functions.EvidStmt + ")";
                        }
                    }
                    else
                    {
                        // Both signs of rodcis are matched, so 123 counts rows with 123 and with
                        // -123.
                        qSQL = (string)((__Usual)qSQL + ((__Usual)" where (rodcis=" + pRodcis + (__Usual)" or rodcis=-" + pRodcis + (__Usual)")"));
                    }

                    if (Global.Functions.G_KSPodsubor && __Usual.__InexactNotEquals(pFormat, "EVIDPOPL"))
                    {
                        // The connector depends on whether a where clause exists yet. EVIDPOPL
                        // never reaches here, so its subquery clause is not doubled.
                        qSQL = qSQL + (pRodcis.IsNil ? " where " : " and ") + Global.Functions.G_KSPodmienka;
                    }
                }

                qSqlSelect = new SQLSelect(qSQL, Global.Functions.oSpojenie1);
                qSqlSelect.Execute();
                if (!(bool)ShowSelError_xide(false, false, qSqlSelect))
                {
                    return "-1";
                }

                if (qSqlSelect.FIELDGET(ControlSymbols._ppocet).IsNil)
                {
                    qSqlSelect.Close();
                    return "0";
                }

                retValue = Core.AllTrim(RT.Str(qSqlSelect.FIELDGET(ControlSymbols._ppocet)));
                qSqlSelect.Close();

                // A zero count becomes "-1" for BYTODPRED, which is checked first because the BYT
                // test below also matches it. It also becomes "-1" for any format outside the byt,
                // stavby, pozemky and SUB_ prefixes, so only those prefixes can return "0".
                if (__Usual.__InexactEquals(RT.Val(retValue), 0))
                {
                    if (RT.__StringEquals(Core.Upper(Core.Left((string)pFormat, 9u)), "BYTODPRED"))
                    {
                        return "-1";
                    }

                    if (!RT.__StringEquals(Core.Upper(Core.Left((string)pFormat, 3u)), "BYT") && !RT.__StringEquals(Core.Upper(Core.Left((string)pFormat, 6u)), "STAVBY") && !RT.__StringEquals(Core.Upper(Core.Left((string)pFormat, 7u)), "POZEMKY") && !RT.__StringEquals(Core.Upper(Core.Left((string)pFormat, 7u)), "SUB_PES") && !RT.__StringEquals(Core.Upper(Core.Left((string)pFormat, 11u)), "SUB_AUTPRED") && !RT.__StringEquals(Core.Upper(Core.Left((string)pFormat, 12u)), "SUB_AUTNEVYH"))
                    {
                        return "-1";
                    }
                }

                return retValue;
            }
            finally
            {
                // The possibly year-suffixed pFormat goes back to the caller on every return path.
                if (nArgs >= 2) _args[1] = pFormat;
            }
        }
    }
}
