/*
 * Adds two methods to the window class. The first builds an SQL select on a P_ZURNAL table, runs
 * it on oSpojenie1, and either reports an empty result through OZT or opens a PZurnalOkno bound to
 * the result. The second moves the browse to the next record and refreshes the globals G_RODCIS,
 * G_PRIEZV and G_ID_MCASTI from dbevidpopl before calling NastavPrav and StavRiadok.
 */
using System;
using XSharp;
using static Global.Functions;
using static Utilities.Functions;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

public partial class EvidOkno : VO.DataWindow
{
    public virtual __Usual Rôzne_Žurnál_práce(params __Usual[] args)
    {
        __Usual aRelac;
        VO.SQLSelect ocheckAlldelete;
        VO.SQLSelect oDaP1;
        VO.DataWindow oPZurnalOkno;
        string cFilterPocetVietDat, cFilterPocetVietDatR2;

        // The first argument is optional. When it is missing it becomes NIL, which takes the
        // filtered-list branch; any other value is matched against tmstpov instead.
        aRelac = (args == null || args.Length < 1) ? __Usual._NIL : args[0];

        G_FOCUS_EVIDPOPL = Core.Lower(pFokusMenoDBFPrem);
        // The table name gets G_ROK as a suffix unless G_ROK is "2011"; for example, "2015" gives
        // "select * from P_ZURNAL2015".
        cFilterPocetVietDat = "select * from P_ZURNAL" + (G_ROK != "2011" ? G_ROK : "");

        if (aRelac == __Usual._NIL)
        {
            if (G_ALLPOPL)
            {
                // like '%%' matches any non-null kod, so every later clause can safely begin with
                // " and".
                cFilterPocetVietDat = cFilterPocetVietDat + " where kod like '%%'";
            }
            else
            {
                cFilterPocetVietDat = cFilterPocetVietDat + " where A_ROK='" + G_INDKS[0] + "'";
            }

            // With CheckBox2 unchecked, the rows are limited to the current record's rodcis plus
            // every other rodcis that shares its tmst in E_ZURNAL. The parenthesis opened here is
            // closed after the loop.
            if (!(bool)RT.IVarGet(oEvidOkno, "CheckBox2"))
            {
                cFilterPocetVietDat = cFilterPocetVietDat + " and (rodcis=" + Core.AllTrim(RT.Str(RT.IVarGet(dbevidpopl, "rodcis")));

                // Single quotes are doubled so the tmst value stays inside the SQL literal.
                cFilterPocetVietDatR2 = "select distinct rodcis from E_ZURNAL where tmst='" + RT.AsString(RT.IVarGet(dbevidpopl, "tmst")).Replace("'", "''") + "'";

                cFilterPocetVietDatR2 = cFilterPocetVietDatR2 + " and rodcis <> " + Core.AllTrim(RT.Str(RT.IVarGet(dbevidpopl, "rodcis")));
                ocheckAlldelete = new VO.SQLSelect(cFilterPocetVietDatR2, oSpojenie1);
                ocheckAlldelete.Execute();
                if (!(bool)ShowSelError_xide(false, false, ocheckAlldelete))
                {
                    return __Usual._NIL;
                }
                if (!(bool)ocheckAlldelete.BoF && !(bool)ocheckAlldelete.BoF)
                {
                    // Each extra rodcis is appended as an alternative; for current 101 and another
                    // 205, this gives "(rodcis=101 or rodcis=205) ".
                    while (!(bool)ocheckAlldelete.EoF)
                    {
                        cFilterPocetVietDat = cFilterPocetVietDat + " or rodcis=" + Core.AllTrim(RT.Str(ocheckAlldelete.FIELDGET(FieldSymbols._rodcis)));

                        ocheckAlldelete.Skip();
                    }
                }

                cFilterPocetVietDat = cFilterPocetVietDat + ") ";

                ocheckAlldelete.Close();
            }
            else
            {
                // With the checkbox checked and G_ALLPOPL off, the rows come from the EvidStmt
                // subquery. Under G_THINK or the demouser login, rodcis 99999 is also admitted.
                if (!G_ALLPOPL)
                {
                    if (G_THINK || Core.Lower(SQL_KOD_LOGIN) == "demouser")
                    {
                        cFilterPocetVietDat = cFilterPocetVietDat + " and (rodcis IN (" + EvidStmt + ") or rodcis=99999)";
                    }
                    else
                    {
                        cFilterPocetVietDat = cFilterPocetVietDat + " and rodcis IN (" + EvidStmt + ")";
                    }
                }
            }

            if (RT.Len(Core.AllTrim(UnicavoFilter)) != 0u)
            {
                // UnicavoFilter is inserted verbatim as an extra condition.
                cFilterPocetVietDat = cFilterPocetVietDat + " and " + UnicavoFilter;
            }

            if (RT.Len(Core.AllTrim(SQL_BYORDER)) != 0u)
            {
                cFilterPocetVietDat = cFilterPocetVietDat + " order by " + SQL_BYORDER;
            }
            else
            {
                // The default order converts datum with style 103 (dd/mm/yyyy), so sorting is by
                // real date, newest first, then by cas.
                cFilterPocetVietDat = cFilterPocetVietDat + " order by convert(datetime,datum,103) DESC,cas DESC";
            }
        }
        else
        {
            // With an argument, only the tmstpov condition applies; the checkbox, UnicavoFilter
            // and ordering are not used.
            cFilterPocetVietDat = cFilterPocetVietDat + " where tmstpov='" + RT.AsString(aRelac).Replace("'", "''") + "'";
        }

        oDaP1 = new VO.SQLSelect(cFilterPocetVietDat, oSpojenie1);

        oDaP1.Execute();

        if (!(bool)ShowSelError_xide(false, false, oDaP1))
        {
            return __Usual._NIL;
        }

        // BoF and EoF both true means no rows. The message chosen depends on the argument, the
        // checkbox and whether UnicavoFilter is set.
        if ((bool)oDaP1.BoF && (bool)oDaP1.EoF)
        {
            oDaP1.Close();

            if (aRelac != __Usual._NIL)
            {
                if (RT.Len(Core.AllTrim(UnicavoFilter)) != 0u)
                {
                    OZT(Core.AllTrim(UnicavoFilter), "Pre zadanú podmienku filtra neexistuje žiadny záznam");
                }
                else
                {
                    OZT("Oznam", "Neexistuje záznam v žurnáli práce ");
                }
            }
            else
            {
                if ((bool)RT.IVarGet(oEvidOkno, "CheckBox2"))
                {
                    if (RT.Len(Core.AllTrim(UnicavoFilter)) != 0u)
                    {
                        OZT(Core.AllTrim(UnicavoFilter), "Pre zadanú podmienku filtra neexistuje žiadny záznam");
                    }
                    else
                    {
                        OZT("Oznam", "Žurnál práce je prázdny");
                    }
                }
                else
                {
                    if (RT.Len(Core.AllTrim(UnicavoFilter)) != 0u)
                    {
                        OZT(Core.AllTrim(UnicavoFilter), "Pre zadanú podmienku filtra neexistuje žiadny záznam");
                    }
                    else
                    {
                        OZT(Core.AllTrim(RT.Str(RT.IVarGet(dbevidpopl, "rodcis"))), "Poplatník nemá záznam v žurnáli práce");
                    }
                }
            }

            // The filter is cleared only on an empty result; after a successful open it stays set
            // for the next call.
            UnicavoFilter = "";

            return __Usual._NIL;
        }

        // The new window is given oDaP1 to browse. Returning this, rather than NIL, tells the
        // caller the window was opened.
        oPZurnalOkno = new PZurnalOkno(Owner);
        oPZurnalOkno.Use(oDaP1);
        oPZurnalOkno.Show();

        return this;
    }

    public override __Usual SkipNext(params __Usual[] args)
    {
        // An EvidPocetViet of -1 disables skipping entirely.
        if (EvidPocetViet == -1)
        {
            return __Usual._NIL;
        }

        // At the last record (recno equal to reccount), the method returns without moving.
        if (RT.IVarGet(dbevidpopl, "recno") == RT.IVarGet(dbevidpopl, "reccount"))
        {
            return this;
        }

        // The values are captured before the move, so ReOpenEvidOkno below receives the record
        // that was current.
        G_RODCIS = (int)RT.Send(dbevidpopl, "FIELDGET", FieldSymbols._rodcis);
        G_PRIEZV = Core.AllTrim((string)RT.Send(dbevidpopl, "FIELDGET", FieldSymbols._priezvisko));
        G_ID_MCASTI = (int)RT.Send(dbevidpopl, "FIELDGET", FieldSymbols._id_mcasti);
        if (G_IbaJeden)
        {
            // If the skip fails, the shell reopens the window for the saved rodcis and priezvisko
            // and the skip is tried once more. A second failure shows a message. This branch
            // always returns NIL.
            if (!(bool)oSFEvidOknoBr.SkipNext())
            {
                RT.Send(oShellOkno, "ReOpenEvidOkno", G_RODCIS, G_PRIEZV);

                if (!(bool)oSFEvidOknoBr.SkipNext())
                {
                    OZT("", "Koniec");
                }
                return __Usual._NIL;
            }
            G_RODCIS = (int)RT.Send(dbevidpopl, "FIELDGET", FieldSymbols._rodcis);
            G_PRIEZV = Core.AllTrim((string)RT.Send(dbevidpopl, "FIELDGET", FieldSymbols._priezvisko));
            G_ID_MCASTI = (int)RT.Send(dbevidpopl, "FIELDGET", FieldSymbols._id_mcasti);
            oSFEvidOknoBr.NastavPrav();
            StavRiadok();
            return __Usual._NIL;
        }
        else
        {
            // A failed skip here only shows a message; the globals are still reloaded from
            // whichever record is current.
            if (!(bool)oSFEvidOknoBr.SkipNext())
            {
                OZT("SkipNext", "Chyba");
            }

            G_RODCIS = (int)RT.Send(dbevidpopl, "FIELDGET", FieldSymbols._rodcis);
            G_PRIEZV = Core.AllTrim((string)RT.Send(dbevidpopl, "FIELDGET", FieldSymbols._priezvisko));
            G_ID_MCASTI = (int)RT.Send(dbevidpopl, "FIELDGET", FieldSymbols._id_mcasti);
            oSFEvidOknoBr.NastavPrav();

            StavRiadok();
        }

        return this;
    }
}
