/*
 * Checks which of last year's records were not carried over into the current year, for the fee or
 * tax kind selected by G_ROZDEL. Each branch runs a query over oSpojenie1 in the same order: build
 * an SQLSelect, Execute, check it with ShowSelError_xide, walk the rows into the text `chyba`,
 * then Close. The result is handed to OZT, or written to a file for the dog branch. The method
 * returns false only when a query fails, or when branch 1 finds nothing carried over at all.
 * oInfoOkno shows progress and is hidden before each return except branch 1's zero-count exit.
 */
using XSharp;
using VO;
using static Global.Functions;
using static Utilities.Functions;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

public partial class ParamOkno : VO.DialogWindow
{
    public virtual __Usual KontrolaPrenosuPredpis(params __Usual[] u)
    {
        SQLSelect x;
        string cSQL;
        string chyba;

        int iPocB = 0, iPocS = 0, iPocP = 0;
        int iPocet;
        P_ERROR = false;
        chyba = "";
        oInfoOkno.info("Kontrola predpisov");
        // When G_DANZNEHN is false, every branch is skipped and the check counts as passed.
        if (!G_DANZNEHN)
        {
            oInfoOkno.Hide();
            return true;
        }

        // Branch 1 first counts old rows whose tmst already exists in the current table. A count
        // of 0 means no transfer happened, which is reported as a failure rather than as a list of
        // missing rows.
        if (G_ROZDEL == 1)
        {
            iPocet = (int)SelectPocet(P_FILE_OLD, (__Usual)"tmst in (select tmst from " + G_FORMAT[0] + (__Usual)")");
            if (iPocet == 0)
            {
                OZT((__Usual)"Kontrola prenosu predpisov " + G_FORMAT[0], "Žiaden predpis z roku " + G_ROK_OLD + " nebol prenesený do roku " + G_ROK);
                return false;
            }

            // The missing rows are old rows whose tmst has no match in the current table named by
            // G_FORMAT[0].
            cSQL = (string)((__Usual)("select * from " + P_FILE_OLD + " where tmst not in (select tmst from ") + G_FORMAT[0] + (__Usual)")");

            x = new SQLSelect(cSQL, new __Usual((object)oSpojenie1));
            x.Execute();
            // On a query error the progress window is hidden and false is returned, so the listing
            // is never built from a failed select.
            if (!(bool)ShowSelError_xide(false, false, new __Usual((object)x)))
            {
                oInfoOkno.Hide();
                return false;
            }
            oInfoOkno.Hide();
            // BoF and EoF both true means an empty result set. In that case every old record has a
            // match, and the method returns true early.
            if ((bool)x.BoF && (bool)x.EoF)
            {
                x.Close();
                OZT("Oznam", "Všetky záznamy poplatku " + P_FILE_OLD + " z roku " + G_ROK_OLD + " existujú v roku " + G_ROK);
                return true;
            }

            while (!(bool)x.EoF)
            {
                // Each missing payer becomes one CRLF-terminated line: the table name, rodcis via
                // Str, and the trimmed surname.
                chyba += P_FILE_OLD + " " + Str(x.FIELDGET(ControlSymbols._rodcis)) + "  " + AllTrim((string)x.FIELDGET(ControlSymbols._priezvisko)) + "\r\n";
                x.Skip();
            }
            x.Close();
            OZT((__Usual)("Poplatníci  " + P_FILE_OLD + " neexistujúci v ") + G_FORMAT[0], chyba);
        }
        else if (G_ROZDEL == 2)
        {
            //   F O

            cSQL = "select * from " + P_BYT_OLD + " where tmst not in (select tmst from " + G_DBBYT + ")";
            // Rows whose exp_doba is 31.12 of the old year are excluded, as are rows with rodcis
            // not above 0. The same filter is repeated for buildings and land below.
            cSQL += " and exp_doba <> '31.12." + G_ROK_OLD + "'";
            cSQL += " and rodcis>0";
            x = new SQLSelect(cSQL, new __Usual((object)oSpojenie1));

            x.Execute();
            if (!(bool)ShowSelError_xide(false, false, new __Usual((object)x)))
            {
                oInfoOkno.Hide();
                return false;
            }

            while (!(bool)x.EoF)
            {
                // The three counters are used only to detect the all-empty case. For example, 2
                // flats + 0 buildings + 1 plot gives 3, so the listing is shown.
                iPocB += 1;
                chyba += "Byt      " + Str(x.FIELDGET(ControlSymbols._rodcis)) + "  " + AllTrim((string)x.FIELDGET(ControlSymbols._priezvisko)) + "\r\n";
                x.Skip();
            }
            // `x` is reused for the next query, so it must be closed before being reassigned.
            x.Close();

            //   S T A V B Y

            cSQL = "select * from " + P_STAVBY_OLD + " where tmst not in (select tmst from " + G_DBSTAVBY + ")";
            cSQL += " and exp_doba <> '31.12." + G_ROK_OLD + "'";
            cSQL += " and rodcis>0";
            x = new SQLSelect(cSQL, new __Usual((object)oSpojenie1));

            x.Execute();
            if (!(bool)ShowSelError_xide(false, false, new __Usual((object)x)))
            {
                // The window is hidden on error here too. On success it stays visible until all
                // three queries finish.
                oInfoOkno.Hide();
                return false;
            }

            while (!(bool)x.EoF)
            {
                iPocS += 1;
                chyba += "Stavby   " + Str(x.FIELDGET(ControlSymbols._rodcis)) + "  " + AllTrim((string)x.FIELDGET(ControlSymbols._priezvisko)) + "\r\n";
                x.Skip();
            }
            x.Close();


            //   P O Z E M K Y

            cSQL = "select * from " + P_POZEMKY_OLD + " where tmst not in (select tmst from " + G_DBPOZEMKY + ")";
            cSQL += " and exp_doba <> '31.12." + G_ROK_OLD + "'";
            cSQL += " and rodcis>0";
            x = new SQLSelect(cSQL, new __Usual((object)oSpojenie1));

            x.Execute();
            if (!(bool)ShowSelError_xide(false, false, new __Usual((object)x)))
            {
                oInfoOkno.Hide();
                return false;
            }

            while (!(bool)x.EoF)
            {
                iPocP += 1;
                chyba += "Pozemky  " + Str(x.FIELDGET(ControlSymbols._rodcis)) + "  " + AllTrim((string)x.FIELDGET(ControlSymbols._priezvisko)) + "\r\n";
                x.Skip();
            }
            x.Close();
            // The window is hidden only after all three lists are built, because they share one
            // `chyba` text.
            oInfoOkno.Hide();

            // Unlike branch 1, missing rows here are listed but the method still ends with true.
            if ((iPocB + iPocS + iPocP) == 0)
            {
                OZT("Oznam", "Všetky objekty dane z nehnuteľností z roku " + G_ROK_OLD + " existujú v roku " + G_ROK);
                return true;
            }

            OZT("Poplatníci roku " + G_ROK_OLD + " neexistujúci v " + G_ROK, chyba);
        }
        else if (G_ROZDEL == 31)
        {
            // For the dog fee, only rows with aktualny='A' are checked. The match uses a string
            // key, tmst concatenated with str() of porcis, rodcis and rodcis1, so a row is missing
            // unless all four agree.
            cSQL = "select * from " + P_SUB_PES_OLD + " where aktualny='A'";
            cSQL += " and  tmst+str(porcis)+str(rodcis)+str(rodcis1) not in ";
            // The current table name is formed by prefixing "sub_" to G_DBPES.
            cSQL += " (select tmst+str(porcis)+str(rodcis)+str(rodcis1)  from sub_" + G_DBPES + ")";

            x = new SQLSelect(cSQL, new __Usual((object)oSpojenie1));
            x.Execute();
            if (!(bool)ShowSelError_xide(false, false, new __Usual((object)x)))
            {
                oInfoOkno.Hide();
                return false;
            }
            oInfoOkno.Hide();
            if ((bool)x.BoF && (bool)x.EoF)
            {
                x.Close();
                OZT("Oznam", "Všetky záznamy poplatku " + P_SUB_PES_OLD + " z roku " + G_ROK_OLD + " existujú v roku " + G_ROK);
                return true;
            }

            while (!(bool)x.EoF)
            {
                chyba += P_SUB_PES_OLD + " " + Str(x.FIELDGET(ControlSymbols._rodcis)) + "  " + AllTrim((string)x.FIELDGET(ControlSymbols._priezvisko));
                // Lines in this branch also carry typ_majit, datumdo and datumodhl, in addition to
                // rodcis and surname.
                chyba += " " + AllTrim((string)x.FIELDGET(ControlSymbols._typ_majit)) + "  " + AllTrim((string)x.FIELDGET(ControlSymbols._datumdo)) + "  " + AllTrim((string)x.FIELDGET(ControlSymbols._datumodhl));
                chyba += "\r\n";
                x.Skip();
            }
            x.Close();

            // Instead of going to OZT, the dog listing is written to kontrolapes.txt under
            // G_TEMP_TXT, and that path is passed to FileOpen.
            MemoWrit(G_TEMP_TXT + "\\kontrolapes.txt", chyba);
            FileOpen(G_TEMP_TXT + "\\kontrolapes.txt");
        }
        else if (G_ROZDEL == 23)
        {
            // Same composite-key check as the dog branch, against sub_ plus G_DBAUTPRED, listing
            // only rodcis and surname.
            cSQL = "select * from " + P_SUB_AUP_OLD + " where aktualny='A'";
            cSQL += " and  tmst+str(porcis)+str(rodcis)+str(rodcis1) not in ";
            cSQL += " (select tmst+str(porcis)+str(rodcis)+str(rodcis1)  from sub_" + G_DBAUTPRED + ")";

            x = new SQLSelect(cSQL, new __Usual((object)oSpojenie1));
            x.Execute();
            if (!(bool)ShowSelError_xide(false, false, new __Usual((object)x)))
            {
                oInfoOkno.Hide();
                return false;
            }
            oInfoOkno.Hide();
            if ((bool)x.BoF && (bool)x.EoF)
            {
                x.Close();
                OZT("Oznam", "Všetky záznamy poplatku " + P_SUB_AUP_OLD + " z roku " + G_ROK_OLD + " existujú v roku " + G_ROK);
                return true;
            }

            while (!(bool)x.EoF)
            {
                chyba += P_SUB_AUP_OLD + " " + Str(x.FIELDGET(ControlSymbols._rodcis)) + "  " + AllTrim((string)x.FIELDGET(ControlSymbols._priezvisko));
                chyba += "\r\n";
                x.Skip();
            }
            x.Close();
            OZT("Poplatníci  " + P_SUB_AUP_OLD + " neexistujúci v sub_" + G_DBAUTPRED, chyba);
        }
        else if (G_ROZDEL == 24)
        {
            // Same pattern again, against sub_ plus G_DBAUTNEVYH.
            cSQL = "select * from " + P_SUB_AUN_OLD + " where aktualny='A'";
            cSQL += " and  tmst+str(porcis)+str(rodcis)+str(rodcis1) not in ";
            cSQL += " (select tmst+str(porcis)+str(rodcis)+str(rodcis1)  from sub_" + G_DBAUTNEVYH + ")";

            x = new SQLSelect(cSQL, new __Usual((object)oSpojenie1));
            x.Execute();
            if (!(bool)ShowSelError_xide(false, false, new __Usual((object)x)))
            {
                oInfoOkno.Hide();
                return false;
            }
            oInfoOkno.Hide();
            if ((bool)x.BoF && (bool)x.EoF)
            {
                x.Close();
                OZT("Oznam", "Všetky záznamy poplatku " + P_SUB_AUN_OLD + " z roku " + G_ROK_OLD + " existujú v roku " + G_ROK);
                return true;
            }

            while (!(bool)x.EoF)
            {
                chyba += P_SUB_AUN_OLD + " " + Str(x.FIELDGET(ControlSymbols._rodcis)) + "  " + AllTrim((string)x.FIELDGET(ControlSymbols._priezvisko));
                chyba += "\r\n";
                x.Skip();
            }
            x.Close();
            OZT("Poplatníci  " + P_SUB_AUN_OLD + " neexistujúci v sub_" + G_DBAUTNEVYH, chyba);
        }

        // Any other G_ROZDEL value, or a branch that listed missing rows, ends here with true;
        // listing rows does not make the check fail.
        return true;
    }
}
