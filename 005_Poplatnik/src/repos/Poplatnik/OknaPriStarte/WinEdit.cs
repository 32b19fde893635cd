/*
 * Looks up database values for the window over the shared connection oSpojenie1, using
 * ShowSelError_xide to detect query errors and OZT to show messages. ZistiFormu turns a legal-form
 * code into a display string. ZistiMaxRodcis finds an unused rodcis: a value one above an existing
 * rodcis that is not yet taken and stays below G_NEZNAMY_0. Its optional extra range depends on
 * the program configuration and the oDCprav control, and if that range leaves no candidate it
 * warns and retries without it.
 */
using XSharp;

public partial class WinEdit : VO.DataWindow
{
    public virtual __Usual ZistiFormu(params __Usual[] args)
    {
        // The code is the first argument, or NIL when no arguments are passed.
        __Usual pkod = (args == null || args.Length < 1) ? __Usual._NIL : args[0];
        string f = "";
        VO.SQLSelect oSel;

        // A NIL or blank code skips the query and yields an empty string.
        if (!pkod.IsNil && XSharp.Core.Functions.AllTrim((string)pkod).Length != 0)
        {
            // Single quotes in the code are doubled so it stays inside the SQL literal. For
            // example, kod 12 with form "X" yields pforma "12 X".
            f = "select pforma=ltrim(str(kod))+' '+forma from pravna_forma where kod='" + ((string)pkod).Replace("'", "''") + "'";
            oSel = new VO.SQLSelect(f, new __Usual(Global.Functions.oSpojenie1));
            oSel.Execute();
            if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, new __Usual(oSel)))
            {
                UTILDZN.Functions.OZT("Chyba!", "Chyba pri napĺňaní číselníka práv. foriem");
                return "";
            }
            // BoF and EoF both true means no matching row.
            if ((bool)oSel.BoF && (bool)oSel.EoF)
            {
                UTILDZN.Functions.OZT("Chyba!", "Neexistujúca právna forma");
                return "";
            }
            return oSel.FIELDGET(FormSymbols._pforma);
        }
        else
        {
            return "";
        }
    }

    public virtual __Usual ZistiMaxRodcis(params __Usual[] args)
    {
        int npom;
        string c;
        VO.SQLSelect oSel;

        // The default takes the largest rodcis+1 and keeps it below G_NEZNAMY_0.
        c = "select SelectInt=Max(rodcis+1) from evidpopl where rodcis+1 < " + Global.Functions.G_NEZNAMY_0;

        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Zakaznik Sever") && XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Upper((string)Global.Functions.G_FORMAT_BEZ_ROK[0]), "VEREJ"))
        {
            // In this configuration the whole query is replaced and the smallest free successor is
            // taken instead.
            c = "select SelectInt=min(rodcis+1) from evidpopl where rodcis < " + Global.Functions.G_NEZNAMY_0;
        }
        else
        {
            if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Zakaznik Juh") && XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Upper((string)Global.Functions.G_FORMAT_BEZ_ROK[0]), "JASLE"))
            {
                c = c + " and rodcis<40001";
            }
            else
            {
                // Each G_MAX* value is appended right after "rodcis+1 ", so it must carry its own
                // operator. For example, "< 5000" gives "and rodcis+1 < 5000". Only the first
                // non-empty match in this chain is used.
                if ((bool)oDCprav.Value && !XSharp.RT.Functions.Empty(Global.Functions.G_MAXPRAV))
                {
                    c = c + " and rodcis+1 " + Global.Functions.G_MAXPRAV;
                }
                else
                {
                    if (!(bool)oDCprav.Value && !XSharp.RT.Functions.Empty(Global.Functions.G_MAXFYZ))
                    {
                        c = c + " and rodcis+1 " + Global.Functions.G_MAXFYZ;
                    }
                    else
                    {
                        if (Global.Functions.G_DANZNEHN && !XSharp.RT.Functions.Empty(Global.Functions.G_MAXDZN))
                        {
                            c = c + " and rodcis+1 " + Global.Functions.G_MAXDZN;
                        }
                        else
                        {
                            if (!Global.Functions.G_DANZNEHN && !XSharp.RT.Functions.Empty(Global.Functions.G_MAXPOPL))
                            {
                                c = c + " and rodcis+1 " + Global.Functions.G_MAXPOPL;
                            }
                        }
                    }
                }
            }
        }
        // Excludes candidates that are already used.
        c = c + " and rodcis+1 not IN (select rodcis from evidpopl)";

        oSel = new VO.SQLSelect(c, new __Usual(Global.Functions.oSpojenie1));

        if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, new __Usual(oSel)))
        {
            return __Usual._NIL;
        }
        // NIL here means no candidate met the combined conditions, which triggers the fallback
        // below.
        if (oSel.FIELDGET(FormSymbols._selectint) != __Usual._NIL)
        {
            npom = (int)oSel.FIELDGET(FormSymbols._selectint);
            oSel.Close();
            return npom;
        }
        else
        {
            oSel.Close();
            UTILDZN.Functions.OZT("Upozornenie", "Žiadny voľný variabilný symbol pre nastavenú podmienku, bude " +
                                                  "použitý prvý voľný variabilný symbol.");
            // The fallback drops every range condition except the G_NEZNAMY_0 ceiling.
            c = "select SelectInt=min(rodcis+1) from evidpopl where rodcis+1 not in(select rodcis from evidpopl)";
            c = c + " and rodcis < " + Global.Functions.G_NEZNAMY_0;
            oSel = new VO.SQLSelect(c, new __Usual(Global.Functions.oSpojenie1));
            if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, new __Usual(oSel)))
            {
                return __Usual._NIL;
            }

            if (oSel.FIELDGET(FormSymbols._selectint) != __Usual._NIL)
            {
                npom = (int)oSel.FIELDGET(FormSymbols._selectint);
                oSel.Close();
                return npom;
            }
            else
            {
                oSel.Close();
                UTILDZN.Functions.OZT("Nie je možné vytvoriť rodcis,všetky pozície 0-" + Global.Functions.G_NEZNAMY_0 + " sú obsadené");
                // -1 means no free value, unlike NIL, which means the query failed.
                return -1;
            }
        }
    }
}
