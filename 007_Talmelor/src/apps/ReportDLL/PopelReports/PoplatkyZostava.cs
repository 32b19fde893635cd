/*
 * Rebuilds the table pescelkzost as a combined per-person report. After a confirmation prompt and
 * a refresh of the assessment data, PoplatkyZostava runs six selects into in-memory lookup tables.
 * It empties pescelkzost and walks the owners in surname order. For each owner it writes one main
 * row holding the first p_dan, payment, nedopl and dovpredpis match, then continuation rows for
 * any further matches. CisloDoSql and TextDoSql format numbers and text for the SQL literals built
 * along the way.
 */
using XSharp;
using VO;
using static XSharp.RT.Functions;

public partial class TalmelorOkno : VO.DataWindow
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { "talmelor" })]
    public virtual __Usual PoplatkyZostava(params __Usual[] x)
    {
        // Clipper-convention methods take their arguments as an array; the first one becomes
        // talmelor, or NIL when the call passes none.
        int y = x == null ? 0 : x.Length;
        __Usual talmelor = y < 1 ? __Usual._NIL : x[0];

        // lrodcis is captured by the jeRodcis lambda, so each assignment in the owner loop changes
        // which person every later AScan looks for.
        int lrodcis = 0;
        int qvypzemok;
        string lMeno;
        string lcUlice;
        __Usual lSaldo;

        string cQuery;
        SQLSelect o;
        bool lOk;
        // The first G_INDKS entry is the KS value matched in the nedopl, dovpredpis and payment
        // filters.
        __Usual ldb = Global.Functions.G_INDKS[0];
        int nPocet = 0;
        __Array aRodneCisla, aPrav, aUlica;
        __Array aVlastnici, aSaldo;
        __Array aNedoplatky, aDovpredpis, aPdan, aUhrady, aUhradyDatum;

        // These six arrays buffer one owner's second and later matches, written as continuation
        // rows. They are rebuilt empty at the end of each owner so nothing carries over to the
        // next person.
        __Array aVlastnici1Uhr = new __Array(new __Usual[0]);
        __Array aVlastnici1UhrDatum = new __Array(new __Usual[0]);
        __Array aVlastnici1UhrDruh = new __Array(new __Usual[0]);
        __Array aVlastnici1Nedop = new __Array(new __Usual[0]);
        __Array aVlastnici1Dovoz = new __Array(new __Usual[0]);
        __Array aVlastnici1PDan = new __Array(new __Usual[0]);

        // Trims the second column of a two-column lookup row in place and returns it. AEval runs
        // it so names, titles and streets compare and insert without padding.
        Projector<__Usual, __Usual> orezDruhyStlpec = riadok =>
        {
            __Array aRiadok = (__Array)riadok;
            aRiadok[1] = XSharp.Core.Functions.AllTrim((string)aRiadok[1]);
            return aRiadok[1];
        };
        // Row predicate for AScan: true when the first column equals the current lrodcis. A row
        // whose first column was overwritten with -1 no longer matches.
        Projector<__Usual, __Usual> jeRodcis = riadok => ((__Array)riadok)[0] == lrodcis;

        TextBox oTextBox = new TextBox(this.Owner, "Poplatky - celková zostava ", "Chceš vytvorenie novej celkovej zostavy?");
        oTextBox.Type = 36;

        // Any answer other than the one coded 6 leaves the report untouched and still returns
        // true.
        if (oTextBox.Show() != 6)
        {
            return true;
        }

        // The assessment refresh and the payment filter below use the same year and G_DANZNEHN
        // test, so the two always follow the same branch.
        if (Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
        {
            UtilityFunctions.Functions.AktualizujVymerDzn2013();
        }
        else
        {
            UtilityFunctions.Functions.AktualizujVymer();
        }

        Global.Functions.oInfoOkno.info("Celková zostava", "Čakaj - pracujem");

        cQuery = "select rodcis,meno,titul,prav,ulica from evidpopl where rodcis in (" + Global.Functions.EvidStmt + ")";
        o = new SQLSelect(cQuery, Global.Functions.oSpojenie1);
        o.Execute();
        if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, o))
        {
            Global.Functions.oInfoOkno.Hide();
            return false;
        }
        // All three tables come from one result set, with GoTop rewinding before each read. Their
        // rows therefore share an index: a position found in aRodneCisla also addresses aPrav and
        // aUlica. aPrav holds prav and titul, not rodcis.
        aRodneCisla = (__Array)o.GetLookupTable(o.RecCount, ControlSymbols._rodcis, ControlSymbols._meno);
        o.GoTop();
        aPrav = (__Array)o.GetLookupTable(o.RecCount, ControlSymbols._prav, ControlSymbols._titul);
        o.GoTop();
        aUlica = (__Array)o.GetLookupTable(o.RecCount, ControlSymbols._rodcis, ControlSymbols._ulica);
        o.Close();
        AEval(aRodneCisla, new CodeBlock(orezDruhyStlpec, "{|x|x[2] := AllTrim(x[2])}"));
        AEval(aPrav, new CodeBlock(orezDruhyStlpec, "{|x|x[2] := AllTrim(x[2])}"));
        AEval(aUlica, new CodeBlock(orezDruhyStlpec, "{|x|x[2] := AllTrim(x[2])}"));

        cQuery = "select rodcis,priezvisko,saldo from " + Global.Functions.G_VYMERC + " order by priezvisko";
        o = new SQLSelect(cQuery, Global.Functions.oSpojenie1);
        o.Execute();
        if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, o))
        {
            Global.Functions.oInfoOkno.Hide();
            return false;
        }
        // aVlastnici and aSaldo are read from the same surname-ordered result, so index iRodcis
        // addresses one owner in both.
        aVlastnici = (__Array)o.GetLookupTable(o.RecCount, ControlSymbols._rodcis, ControlSymbols._priezvisko);
        o.GoTop();
        aSaldo = (__Array)o.GetLookupTable(o.RecCount, ControlSymbols._rodcis, ControlSymbols._saldo);
        o.Close();
        AEval(aVlastnici, new CodeBlock(orezDruhyStlpec, "{|x|x[2] := AllTrim(x[2])}"));

        Global.Functions.oInfoOkno.info("Nedoplatky", "Čakaj - pracujem");
        cQuery = "select rodcis,nedopl from nedopl where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + TextDoSql(AsString(ldb)) + "'";
        cQuery += " and rodcis IN (" + Global.Functions.EvidStmt + ")";
        o = new SQLSelect(cQuery, Global.Functions.oSpojenie1);
        o.Execute();
        if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, o))
        {
            Global.Functions.oInfoOkno.Hide();
            return false;
        }
        aNedoplatky = (__Array)o.GetLookupTable(o.RecCount, ControlSymbols._rodcis, ControlSymbols._nedopl);
        o.Close();

        Global.Functions.oInfoOkno.info("Dov.predpis", "Čakaj - pracujem");
        cQuery = "select rodcis,dovpredpis from dovpredpis where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + TextDoSql(AsString(ldb)) + "'";
        cQuery += " and rodcis IN (" + Global.Functions.EvidStmt + ")";
        o = new SQLSelect(cQuery, Global.Functions.oSpojenie1);
        o.Execute();
        if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, o))
        {
            Global.Functions.oInfoOkno.Hide();
            return false;
        }
        aDovpredpis = (__Array)o.GetLookupTable(o.RecCount, ControlSymbols._rodcis, ControlSymbols._dovpredpis);
        o.Close();

        Global.Functions.oInfoOkno.info(Global.Functions.G_FORMAT[0], "Čakaj - pracujem");
        cQuery = "select rodcis,p_dan from " + AsString(Global.Functions.G_FORMAT[0]) + " where rodcis IN (" + Global.Functions.EvidStmt + ")";
        o = new SQLSelect(cQuery, Global.Functions.oSpojenie1);
        o.Execute();
        if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, o))
        {
            Global.Functions.oInfoOkno.Hide();
            return false;
        }
        aPdan = (__Array)o.GetLookupTable(o.RecCount, ControlSymbols._rodcis, ControlSymbols._p_dan);
        o.Close();

        Global.Functions.oInfoOkno.info("Úhrady", "Čakaj - pracujem");
        cQuery = "select rodcis,suma,datuhr,druh from " + Global.Functions.G_DBUHRADY;
        if (Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
        {
            cQuery += " where kspopl in " + Global.Functions.G_KSUHRADYDZN2013 + " and " + AsString(Global.Functions.G_Okruh);
        }
        else
        {
            cQuery += " where " + Global.Functions.G_KSPodmienkaIbaKSUhrady + "='" + TextDoSql(AsString(ldb)) + "' and " + AsString(Global.Functions.G_Okruh);
        }
        cQuery += " and rodcis IN (" + Global.Functions.EvidStmt + ")";
        o = new SQLSelect(cQuery, Global.Functions.oSpojenie1);
        o.Execute();
        if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, o))
        {
            Global.Functions.oInfoOkno.Hide();
            return false;
        }
        // aUhrady (rodcis, suma) and aUhradyDatum (druh, datuhr) are parallel. A payment found in
        // aUhrady takes its date and type from the same index in aUhradyDatum.
        aUhrady = (__Array)o.GetLookupTable(o.RecCount, ControlSymbols._rodcis, ControlSymbols._suma);
        o.GoTop();
        aUhradyDatum = (__Array)o.GetLookupTable(o.RecCount, ControlSymbols._druh, ControlSymbols._datuhr);
        o.Close();

        // The table is emptied and committed before any row is written, so a failure partway
        // leaves only the rows committed so far.
        cQuery = "truncate table pescelkzost";

        lOk = Send(Global.Functions.oShellOkno, "StmtExec", cQuery);
        if (!lOk)
        {
            Global.Functions.oInfoOkno.Hide();
            Send(Global.Functions.oShellOkno, "Rollback");
            return false;
        }
        Send(Global.Functions.oShellOkno, "Commit");

        // One iteration per owner from the G_VYMERC select, in surname order. nPocet numbers every
        // inserted row across all owners.
        for (int iRodcis = 1; iRodcis <= (int)Len(aVlastnici); iRodcis++)
        {
            Global.Functions.oInfoOkno.info(Str(iRodcis, 6), "Celková zostava");
            lSaldo = ((__Array)aSaldo[iRodcis - 1])[1];
            lrodcis = (int)((__Array)aVlastnici[iRodcis - 1])[0];
            lMeno = (string)((__Array)aVlastnici[iRodcis - 1])[1];

            // Every owner must exist in evidpopl. The first one missing is reported through OZT
            // and aborts the whole run with false, keeping the rows already committed.
            qvypzemok = (int)AScan(aRodneCisla, new CodeBlock(jeRodcis, "{|x|x[1]=lrodcis}"));
            if (qvypzemok == 0)
            {
                UtilityFunctions.Functions.OZT(lrodcis, "Neexistuje v EvidPopl");
                Global.Functions.oInfoOkno.Hide();
                return false;
            }
            // When the prav column reads ".F.", the first name (meno) and then titul are appended
            // to the surname, separated by spaces.
            if (((__Array)aPrav[qvypzemok - 1])[0] == ".F.")
            {
                lMeno = lMeno + " " + (string)((__Array)aRodneCisla[qvypzemok - 1])[1];
                lMeno = lMeno + " " + (string)((__Array)aPrav[qvypzemok - 1])[1];
            }

            lcUlice = (string)((__Array)aUlica[qvypzemok - 1])[1];

            nPocet++;
            // Each row supplies 14 values in this order: row number, rodcis, name, street, p_dan,
            // 0, a blank, payment sum, payment date, payment type, nedopl, dovpredpis, saldo as
            // quoted text, saldo as number.
            cQuery = "insert into pescelkzost values(";
            cQuery += XSharp.Core.Functions.AllTrim(Str(nPocet)) + ",";
            cQuery += XSharp.Core.Functions.AllTrim(Str(lrodcis, 6));
            cQuery += ",'" + TextDoSql(lMeno) + "','" + TextDoSql(lcUlice) + "'";

            //=========Ak nemá p_dan doplň nulu
            qvypzemok = (int)AScan(aPdan, new CodeBlock(jeRodcis, "{|x|x[1]=lrodcis}"));
            if (qvypzemok == 0)
            {
                cQuery += ",0,0,' '";
            }
            else
            {
                cQuery += "," + CisloDoSql(((__Array)aPdan[qvypzemok - 1])[1]);
                cQuery += ",0,' '";
                ((__Array)aPdan[qvypzemok - 1])[0] = -1;
                for (int lnCounter = 1; lnCounter <= 20; lnCounter++)
                {
                    qvypzemok = (int)AScan(aPdan, new CodeBlock(jeRodcis, "{|x|x[1]=lrodcis}"));
                    if (qvypzemok > 0)
                    {
                        AAdd(aVlastnici1PDan, ((__Array)aPdan[qvypzemok - 1])[1]);
                        ((__Array)aPdan[qvypzemok - 1])[0] = -1;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            //=========Ak nemá úhradu doplň nulu
            qvypzemok = (int)AScan(aUhrady, new CodeBlock(jeRodcis, "{|x|x[1]=lrodcis}"));
            if (qvypzemok == 0)
            {
                cQuery += ",0,' ',' '";
            }
            else
            {
                // The first payment fills three columns: the sum, then datuhr and druh taken from
                // the same position in aUhradyDatum.
                cQuery += "," + CisloDoSql(((__Array)aUhrady[qvypzemok - 1])[1]);
                cQuery += ",'" + TextDoSql(XSharp.Core.Functions.AllTrim((string)((__Array)aUhradyDatum[qvypzemok - 1])[1])) + "'";
                cQuery += ",'" + TextDoSql(XSharp.Core.Functions.AllTrim((string)((__Array)aUhradyDatum[qvypzemok - 1])[0])) + "'";
                ((__Array)aUhrady[qvypzemok - 1])[0] = -1;
                for (int lnCounter = 1; lnCounter <= 20; lnCounter++)
                {
                    qvypzemok = (int)AScan(aUhrady, new CodeBlock(jeRodcis, "{|x|x[1]=lrodcis}"));
                    if (qvypzemok > 0)
                    {
                        AAdd(aVlastnici1Uhr, ((__Array)aUhrady[qvypzemok - 1])[1]);
                        AAdd(aVlastnici1UhrDatum, ((__Array)aUhradyDatum[qvypzemok - 1])[1]);
                        AAdd(aVlastnici1UhrDruh, ((__Array)aUhradyDatum[qvypzemok - 1])[0]);
                        ((__Array)aUhrady[qvypzemok - 1])[0] = -1;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            //=========Ak nemá nedoplatok doplň nulu
            qvypzemok = (int)AScan(aNedoplatky, new CodeBlock(jeRodcis, "{|x|x[1]=lrodcis}"));
            if (qvypzemok == 0)
            {
                cQuery += ",0";
            }
            else
            {
                cQuery += "," + CisloDoSql(((__Array)aNedoplatky[qvypzemok - 1])[1]);
                ((__Array)aNedoplatky[qvypzemok - 1])[0] = -1;
                for (int lnCounter = 1; lnCounter <= 20; lnCounter++)
                {
                    qvypzemok = (int)AScan(aNedoplatky, new CodeBlock(jeRodcis, "{|x|x[1]=lrodcis}"));
                    if (qvypzemok > 0)
                    {
                        AAdd(aVlastnici1Nedop, ((__Array)aNedoplatky[qvypzemok - 1])[1]);
                        ((__Array)aNedoplatky[qvypzemok - 1])[0] = -1;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            //=========Ak nemá dovoz pred doplň nulu
            qvypzemok = (int)AScan(aDovpredpis, new CodeBlock(jeRodcis, "{|x|x[1]=lrodcis}"));
            if (qvypzemok == 0)
            {
                cQuery += ",0";
            }
            else
            {
                cQuery += "," + CisloDoSql(((__Array)aDovpredpis[qvypzemok - 1])[1]);
                ((__Array)aDovpredpis[qvypzemok - 1])[0] = -1;
                for (int lnCounter = 1; lnCounter <= 20; lnCounter++)
                {
                    qvypzemok = (int)AScan(aDovpredpis, new CodeBlock(jeRodcis, "{|x|x[1]=lrodcis}"));
                    if (qvypzemok > 0)
                    {
                        AAdd(aVlastnici1Dovoz, ((__Array)aDovpredpis[qvypzemok - 1])[1]);
                        ((__Array)aDovpredpis[qvypzemok - 1])[0] = -1;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // qvypzemok becomes the number of continuation rows: the longest of the four buffers.
            // For example, 2 extra payments and 1 extra nedopl give 2.
            qvypzemok = (int)Len(aVlastnici1Uhr);
            if ((int)Len(aVlastnici1Nedop) > qvypzemok)
            {
                qvypzemok = (int)Len(aVlastnici1Nedop);
            }
            if ((int)Len(aVlastnici1Dovoz) > qvypzemok)
            {
                qvypzemok = (int)Len(aVlastnici1Dovoz);
            }
            if ((int)Len(aVlastnici1PDan) > qvypzemok)
            {
                qvypzemok = (int)Len(aVlastnici1PDan);
            }

            // saldo is written only once per owner. It goes on the main row when there are no
            // continuation rows, otherwise on the last continuation row, and blank and 0 are used
            // here.
            if (qvypzemok == 0)
            {
                cQuery += ",'" + CisloDoSql(lSaldo) + "'";
                cQuery += "," + CisloDoSql(lSaldo) + ")";
            }
            else
            {
                cQuery += ",' ',0)";
            }

            // Every statement goes through oShellOkno. A failed insert rolls back, hides the info
            // window and ends the run with false.
            lOk = Send(Global.Functions.oShellOkno, "StmtExec", cQuery);
            if (!lOk)
            {
                Global.Functions.oInfoOkno.Hide();
                Send(Global.Functions.oShellOkno, "Rollback");
                return false;
            }
            Send(Global.Functions.oShellOkno, "Commit");

            if (qvypzemok > 0)
            {
                // Growing every buffer to the same length pads the shorter ones with NIL. For
                // example, with 2 extra payments and 1 extra nedopl, aVlastnici1Nedop gets one NIL
                // slot.
                ASize(aVlastnici1Uhr, (uint)qvypzemok);
                ASize(aVlastnici1UhrDatum, (uint)qvypzemok);
                ASize(aVlastnici1UhrDruh, (uint)qvypzemok);
                ASize(aVlastnici1Nedop, (uint)qvypzemok);
                ASize(aVlastnici1Dovoz, (uint)qvypzemok);
                ASize(aVlastnici1PDan, (uint)qvypzemok);

                // NIL slots become 0 for amounts and a single space for date and type, so each
                // continuation row still supplies all its columns.
                for (int lnCounter = 1; lnCounter <= qvypzemok; lnCounter++)
                {
                    if (IsNil(aVlastnici1Uhr[lnCounter - 1]))
                    {
                        aVlastnici1Uhr[lnCounter - 1] = 0;
                        aVlastnici1UhrDatum[lnCounter - 1] = " ";
                        aVlastnici1UhrDruh[lnCounter - 1] = " ";
                    }
                    if (IsNil(aVlastnici1Nedop[lnCounter - 1]))
                    {
                        aVlastnici1Nedop[lnCounter - 1] = 0;
                    }
                    if (IsNil(aVlastnici1Dovoz[lnCounter - 1]))
                    {
                        aVlastnici1Dovoz[lnCounter - 1] = 0;
                    }
                    if (IsNil(aVlastnici1PDan[lnCounter - 1]))
                    {
                        aVlastnici1PDan[lnCounter - 1] = 0;
                    }
                }

                // Continuation rows carry rodcis 0 and blank name and street. Their position right
                // after the main row ties them to the owner.
                for (int lnCounter = 1; lnCounter <= qvypzemok; lnCounter++)
                {
                    nPocet++;
                    cQuery = "insert into pescelkzost values(";
                    cQuery += XSharp.Core.Functions.AllTrim(Str(nPocet)) + ",";
                    cQuery += "0,' ',' ',";
                    cQuery += CisloDoSql(aVlastnici1PDan[lnCounter - 1]);
                    cQuery += ",0,' '";
                    cQuery += "," + CisloDoSql(aVlastnici1Uhr[lnCounter - 1]);
                    cQuery += ",'" + TextDoSql(XSharp.Core.Functions.AllTrim((string)aVlastnici1UhrDatum[lnCounter - 1])) + "'";
                    cQuery += ",'" + TextDoSql(XSharp.Core.Functions.AllTrim((string)aVlastnici1UhrDruh[lnCounter - 1])) + "'";
                    cQuery += "," + CisloDoSql(aVlastnici1Nedop[lnCounter - 1]);
                    cQuery += "," + CisloDoSql(aVlastnici1Dovoz[lnCounter - 1]);
                    // Only the final continuation row gets the saldo, matching the main-row rule
                    // above.
                    if (lnCounter == qvypzemok)
                    {
                        cQuery += ",'" + CisloDoSql(lSaldo) + "'";
                        cQuery += "," + CisloDoSql(lSaldo) + ")";
                    }
                    else
                    {
                        cQuery += ",' ',0)";
                    }

                    lOk = Send(Global.Functions.oShellOkno, "StmtExec", cQuery);
                    if (!lOk)
                    {
                        Global.Functions.oInfoOkno.Hide();
                        Send(Global.Functions.oShellOkno, "Rollback");
                        return false;
                    }
                }
            }
            // This commits the continuation rows. When there were none, it follows the commit
            // already made for the main row.
            Send(Global.Functions.oShellOkno, "Commit");
            aVlastnici1Uhr = new __Array(new __Usual[0]);
            aVlastnici1UhrDatum = new __Array(new __Usual[0]);
            aVlastnici1UhrDruh = new __Array(new __Usual[0]);
            aVlastnici1Nedop = new __Array(new __Usual[0]);
            aVlastnici1Dovoz = new __Array(new __Usual[0]);
            aVlastnici1PDan = new __Array(new __Usual[0]);
            qvypzemok = 0;
        }
        Global.Functions.oInfoOkno.Hide();
        return true;
    }

    /// <summary>
    /// Formats a number with two decimals in a width of 14, then trims it. For example, 12.5 gives
    /// "12.50". Any comma, as a decimal separator setting may produce, is turned into a dot so SQL
    /// reads it as a number.
    /// </summary>
    private static string CisloDoSql(__Usual nHodnota)
    {
        return StrTran(XSharp.Core.Functions.AllTrim(Str(nHodnota, 14, 2)), ",", ".");
    }

    /// <summary>
    /// Doubles each apostrophe so the text can sit inside a single-quoted SQL literal: O'Neil
    /// becomes O''Neil. A null input is returned unchanged.
    /// </summary>
    private static string TextDoSql(string cText)
    {
        return cText == null ? cText : cText.Replace("'", "''");
    }
}
