/*
 * Builds a text report of interest or penalty amounts into a per-login report table, one line per
 * row of urok1tlac in surname and rodcis order. For each row it sums an amount due (nSpolu),
 * payments (nuhradene) and interest (nUrok) with SQL aggregate queries, then formats a fixed-width
 * line and inserts it. The global G_ROZDEL picks the table type and prokspl picks where the
 * queries run: a separate year-named database when it is 2010 or lower, otherwise year-suffixed
 * tables on the current connection. Each row's insert is committed on its own. The method returns
 * false on any setup, query or insert failure and true after the last row.
 */
using System;
using System.Linq;
using XSharp;

namespace TALMELOR
{
    public static partial class Functions
    {
        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "pIbauhradene", "prokspl" } )]
        public static __Usual Urok1Talmelor_zostavaDzn2013(params __Usual[] x)
        {
            // Missing arguments become NIL; the finally block relies on _PCount_ to know whether
            // x[0] exists to write back.
            int _PCount_ = (x == null ? 0 : x.Length);
            var pIbauhradene = _PCount_ < 1 ? __Usual._NIL : x[0];
            var prokspl = _PCount_ < 2 ? __Usual._NIL : x[1];
            try
            {
                string cDotaz;
                string cPriezvisko;
                string cVS;
                string cDruh;
                string ctyp;
                string CSQLInsert;
                __Float nSpolu;
                __Float nuhradene;
                __Float nUrok;
                __Float nSumapen;
                int nrodcis;
                int nrodcis1;
                string cdatabaza;
                string csqls;
                cDotaz = "";
                cPriezvisko = "";
                cVS = "";
                cDruh = "";
                ctyp = "";
                CSQLInsert = "";
                cdatabaza = "";
                csqls = "";
                // Defaulting to false lets the bool cast in the title below work when the caller
                // omits the flag.
                if (pIbauhradene == __Usual._NIL)
                {
                    pIbauhradene = false;
                }
                // Any other G_ROZDEL value leaves ctyp empty, and that empty string then flows
                // into the table names and the title.
                if (Global.Functions.G_ROZDEL == 2)
                    ctyp = "Dzn";
                else if (Global.Functions.G_ROZDEL == 31)
                    ctyp = "Pes";
                else if (Global.Functions.G_ROZDEL == 23)
                    ctyp = "Autpred";
                else if (Global.Functions.G_ROZDEL == 24)
                    ctyp = "Autnevyh";

                // The report table must be created before anything is queried; failure ends the
                // run with false.
                if (!(bool)UtilityFunctions.Functions.CreateGENRPT())
                    return false;
                // The column captions line up with the fixed-width row text built at the end of
                // the loop.
                Global.Functions.G_TALMELOR_RP2HLAV = "Priezvisko                         VS        Formát           Istina Druh    Nová suma   Vyrub.Suma       Úrok spolu   Úhrada     Zostatok";
                Global.Functions.G_TALMELOR_RP2SUCET = "";
                // Within this method the flag only changes the title, adding " (Iba uhradené)";
                // the date range comes from G_DATUMOD and G_DATUMDO.
                Global.Functions.G_TALMELOR_RP2NADPIS = "                       " + ctyp + "- úrok " + (!(bool)pIbauhradene ? "" : " (Iba uhradené)") + " za obdobie " + XSharp.RT.Functions.DToC(Global.Functions.G_DATUMOD) + "-" + XSharp.RT.Functions.DToC(Global.Functions.G_DATUMDO) + "\r\n";
                Global.Functions.G_TALMELOR_RP2ORDER = "";
                cDotaz = "select * from urok1tlac order by priezvisko,rodcis";
                VO.SQLSelect tmpalias;
                tmpalias = new VO.SQLSelect(cDotaz, Global.Functions.oSpojenie1);
                tmpalias.Execute();
                // A failed select aborts before any row is written.
                if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, tmpalias))
                    return false;
                // EoF and BoF both true means the select returned no rows, which is treated as
                // failure.
                if ((bool)tmpalias.EoF && (bool)tmpalias.BoF)
                {
                    tmpalias.Close();
                    tmpalias = null;
                    return false;
                }
                Global.Functions.oInfoOkno.info(ctyp + " - úrok", "Čakaj - pracujem");
                while (!(bool)tmpalias.EoF)
                {
                    // ks is trimmed and its quotes doubled because it is pasted into SQL string
                    // literals in the filters below.
                    csqls = XSharp.Core.Functions.AllTrim((string)tmpalias.FIELDGET(FieldNames._ks));
                    if (csqls != null)
                        csqls = csqls.Replace("'", "''");
                    cDruh = XSharp.Core.Functions.AllTrim((string)tmpalias.FIELDGET(FieldNames._indurok));
                    nrodcis = (int)tmpalias.FIELDGET(FieldNames._rodcis);
                    nrodcis1 = (int)tmpalias.FIELDGET(FieldNames._rodcis1);
                    cPriezvisko = (string)tmpalias.FIELDGET(FieldNames._priezvisko);
                    nSumapen = (__Float)tmpalias.FIELDGET(FieldNames._sumapen);
                    // Years up to 2010 are read from another database whose name is SQL_DATABAZA
                    // with its last four characters replaced by the year, e.g. "dane2012" with
                    // prokspl 2009 gives "dane2009". The checked uint subtraction throws
                    // OverflowException if the name is shorter than four characters.
                    if (prokspl <= 2010)
                    {
                        cdatabaza = XSharp.RT.Functions.SubStr(Global.Functions.SQL_DATABAZA, 1, checked(XSharp.RT.Functions.Len(Global.Functions.SQL_DATABAZA) - 4u)) + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(prokspl));
                        cDotaz = "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nrodcis));
                        cDotaz = cDotaz + " and rtrim(ks)='" + csqls + "'";
                        nSpolu = (__Float)UtilityFunctions.Functions.SelectValueNumeric(cdatabaza + ".dbo." + ctyp, "sum(spolu) as spolu", cDotaz);
                        cDotaz = "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nrodcis));
                        // G_KSUHRADYDZN2013 is inserted raw after "in", so it must already be a
                        // parenthesised list of quoted codes.
                        cDotaz = cDotaz + " and RTrim(kspopl) in " + Global.Functions.G_KSUHRADYDZN2013 + "";
                        cDotaz = cDotaz + " and (okruh ='DA' or okruh ='PO' or okruh ='VA' or okruh ='HB' or okruh='BA')";
                        cDotaz = cDotaz + " and druh='7' and rodcis1=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nrodcis1));
                        nuhradene = (__Float)UtilityFunctions.Functions.SelectValueNumeric(cdatabaza + ".dbo.uhrady", "sum(suma) as UhrSuma", cDotaz);
                        // Rows whose indurok starts with "D" take their amount from penale; all
                        // others sum urokcelkom from urok for ReportYear.
                        if (XSharp.Core.Functions.Left(cDruh, 1u) == "D")
                        {
                            cDotaz = "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nrodcis));
                            cDotaz = cDotaz + " and pov_rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nrodcis1));
                            cDotaz = cDotaz + " and rtrim(ks)='" + csqls + "'";
                            nUrok = (__Float)UtilityFunctions.Functions.SelectValueNumeric(cdatabaza + ".dbo.penale", "sum(sumapen) as PenaleSuma", cDotaz);
                        }
                        else
                        {
                            cDotaz = "A_ROK='" + Global.Functions.ReportYear + "' and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nrodcis));
                            cDotaz = cDotaz + " and pov_rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nrodcis1));
                            cDotaz = cDotaz + " and rtrim(ks)='" + csqls + "'";
                            nUrok = (__Float)UtilityFunctions.Functions.SelectValueNumeric(cdatabaza + ".dbo.urok", "sum(urokcelkom) as UrokCelkom", cDotaz);
                        }
                    }
                    else
                    {
                        // Table names get ReportYear as a suffix only when its value exceeds 2011:
                        // "2013" gives "byt2013", while "2011" gives plain "byt".
                        if (Global.Functions.G_ROZDEL == 2)
                        {
                            cDotaz = "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nrodcis));
                            // For G_ROZDEL 2 the amount due is p_dan summed over three tables,
                            // filtered by rodcis alone.
                            nSpolu = (__Float)UtilityFunctions.Functions.SelectValueNumeric("byt" + (!(XSharp.RT.Functions.Val(Global.Functions.ReportYear) > 2011) ? "" : Global.Functions.ReportYear), "sum(p_dan) as spolu", cDotaz) + (__Float)UtilityFunctions.Functions.SelectValueNumeric("stavby" + (!(XSharp.RT.Functions.Val(Global.Functions.ReportYear) > 2011) ? "" : Global.Functions.ReportYear), "sum(p_dan) as spolu", cDotaz) + (__Float)UtilityFunctions.Functions.SelectValueNumeric("pozemky" + (!(XSharp.RT.Functions.Val(Global.Functions.ReportYear) > 2011) ? "" : Global.Functions.ReportYear), "sum(p_dan) as spolu", cDotaz);
                        }
                        else
                        if ((Global.Functions.G_ROZDEL == 31) | (Global.Functions.G_ROZDEL == 23) | (Global.Functions.G_ROZDEL == 24))
                        {
                            cDotaz = "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nrodcis));
                            nSpolu = (__Float)UtilityFunctions.Functions.SelectValueNumeric("sub_" + ctyp + (!(XSharp.RT.Functions.Val(Global.Functions.ReportYear) > 2011) ? "" : Global.Functions.ReportYear), "sum(predpis) as spolu", cDotaz);
                        }
                        else
                        {
                            cDotaz = "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nrodcis));
                            cDotaz = cDotaz + " and rtrim(ks)='" + csqls + "'";
                            nSpolu = (__Float)UtilityFunctions.Functions.SelectValueNumeric("sub_" + ctyp + (!(XSharp.RT.Functions.Val(Global.Functions.ReportYear) > 2011) ? "" : Global.Functions.ReportYear), "sum(predpis) as spolu", cDotaz);
                        }
                        // Unlike the older-year branch, payments here must match ks exactly in
                        // kspopl and are read from the table named in G_DBUHRADY.
                        cDotaz = "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nrodcis));
                        cDotaz = cDotaz + " and RTrim(kspopl)='" + csqls + "'";
                        cDotaz = cDotaz + " and (okruh ='DA' or okruh ='PO' or okruh ='VA' or okruh ='HB' or okruh='BA')";
                        cDotaz = cDotaz + " and druh='7' and rodcis1=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nrodcis1));
                        nuhradene = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as UhrSuma", cDotaz);
                        // "D" rows read penale or penale1, chosen by GPenale1, with pov_rodcis
                        // fixed at 0; other rows read urok1 with pov_rodcis set to rodcis1. Both
                        // also filter on rokspl.
                        if (XSharp.Core.Functions.Left(cDruh, 1u) == "D")
                        {
                            cDotaz = "A_ROK='" + Global.Functions.ReportYear + "' and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nrodcis));
                            cDotaz = cDotaz + " and pov_rodcis=0";
                            cDotaz = cDotaz + " and rtrim(ks)='" + csqls + "' and rokspl='" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(prokspl)) + "'";
                            nUrok = (__Float)UtilityFunctions.Functions.SelectValueNumeric(!Global.Functions.GPenale1 ? "penale" : "penale1", "sum(sumapen) as PenaleSuma", cDotaz);
                        }
                        else
                        {
                            cDotaz = "A_ROK='" + Global.Functions.ReportYear + "' and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nrodcis));
                            cDotaz = cDotaz + " and pov_rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nrodcis1));
                            cDotaz = cDotaz + " and rtrim(ks)='" + csqls + "' and rokspl='" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(prokspl)) + "'";
                            nUrok = (__Float)UtilityFunctions.Functions.SelectValueNumeric("urok1", "sum(sumapen) as PenaleSuma", cDotaz);
                        }
                    }
                    // The surname is padded to 35 characters; VS is rodcis in 5 places, a slash,
                    // then rodcis1 in 2, so 123 and 4 give "  123/ 4".
                    cDotaz = (string)UtilityFunctions.Functions.leftJustify(cPriezvisko, 35) + " ";
                    cVS = XSharp.RT.Functions.Str(nrodcis, 5) + "/";
                    cVS = cVS + XSharp.RT.Functions.Str(nrodcis1, 2);
                    cDotaz = cDotaz + cVS + " " + (string)UtilityFunctions.Functions.leftJustify(ctyp, 10);
                    cDotaz = cDotaz + " " + XSharp.RT.Functions.Str(nSpolu, 12, 2) + " ";
                    cDotaz = cDotaz + (string)UtilityFunctions.Functions.leftJustify(cDruh, 4) + " ";
                    cDotaz = cDotaz + XSharp.RT.Functions.Str(nSumapen, 12, 2) + " ";
                    cDotaz = cDotaz + XSharp.RT.Functions.Str(nUrok, 12, 2);
                    // Total is sumapen plus interest, and the balance subtracts payments: sumapen
                    // 10.00, interest 2.50 and paid 5.00 give 12.50 and 7.50.
                    cDotaz = cDotaz + " " + XSharp.RT.Functions.Str(nSumapen + nUrok, 12, 2);
                    cDotaz = cDotaz + " " + XSharp.RT.Functions.Str(nuhradene, 12, 2);
                    cDotaz = cDotaz + " " + XSharp.RT.Functions.Str(nSumapen + nUrok - nuhradene, 12, 2);
                    // The whole line is quote-doubled again because it contains the surname and
                    // other text and becomes one SQL literal.
                    CSQLInsert = "insert into dbo.genrpt_" + Global.Functions.SQL_KOD_LOGIN + " values ('" + cDotaz.Replace("'", "''") + "')";
                    // StmtExec is called late-bound on the shell window; on failure the current
                    // statement is rolled back. Rows committed on earlier iterations stay in the
                    // table.
                    if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", CSQLInsert))
                    {
                        XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                        return false;
                    }
                    // Committing per row keeps each finished line even if a later insert fails.
                    XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
                    tmpalias.Skip();
                }
                // Closing the cursor and hiding the progress window happen only on this success
                // path.
                tmpalias.Close();
                ((VO.Window)Global.Functions.oInfoOkno).Hide();
                return true;
            }
            finally
            {
                // Writing pIbauhradene back into x[0] means a caller who passed NIL gets false
                // back, as the Clipper calling convention treats the argument by reference.
                if (_PCount_ >= 1)
                    x[0] = pIbauhradene;
            }
        }

    }
}
