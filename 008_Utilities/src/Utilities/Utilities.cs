/*
 * Fills one column of the table behind a form with a user-entered expression by building and
 * running an SQL UPDATE. The field under the form's cursor is refused or confirmed first, then a
 * VyplnOkno dialog collects the expression into the global PodmVypln, a yes/no box asks for
 * confirmation, and the statement is run through the form's owner. The WHERE clause comes from the
 * owner's ZistiWhere. The owner's transaction is committed on success and rolled back on failure.
 */
using XSharp;
using Core = XSharp.Core.Functions;
using Rt = XSharp.RT.Functions;

namespace Utilities
{
    public static partial class Functions
    {
        private const int DbsType = 2;
        private const int ButtonYesNoQuestion = 36;
        private const int ReplyYes = 6;

        /// <summary>
        /// The first Clipper-style argument is the calling form; if no argument is passed, pSelf
        /// becomes NIL.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pSelf" })]
        public static __Usual F_Rôzne_Vyplň(params __Usual[] args)
        {
            __Usual pSelf = (args == null || args.Length < 1) ? __Usual._NIL : args[0];
            object self = __Usual.ToObject(pSelf);
            object server = __Usual.ToObject(Rt.IVarGet(self, "server"));
            __Usual cSqlString = Rt.IVarGet(server, "SQLString");
            __Usual cCaption = Rt.IVarGet(self, "caption");
            string cOdkaz = "";
            string cPole = "";
            bool lResult;
            string cSql = "";
            string cPodc = "";
            __Usual cTyp;
            object oVyplnOkno;
            object oUDlg;

            // The flag is reset to "END" before the dialog is shown, so after show() an unchanged
            // "END" is treated as cancel and any other value lets the fill continue.
            Global.Functions.VyplnBUTTON = "END";
            cPole = (string)ZistiMenoPola(pSelf);
            // The comparison is case-insensitive, so the table named in G_DBUHRADY is refused
            // whatever its case.
            if (Core.Upper((string)Rt.IVarGet(server, "Name")) == Core.Upper(Global.Functions.G_DBUHRADY))
            {
                OZT(cPole, "Tabuľku " + (string)Rt.IVarGet(server, "Name") + " nie je možné meniť príkazom Vyplň");
                return false;
            }

            if (cPole == "RODCIS" || cPole == "PRIEZVISKO" || cPole == "KS" || cPole == "POCET")
            {
                OZT(cPole, "Položku nie je možné meniť príkazom Vyplň");
                return false;
            }

            if (cPole == "P_DAN")
            {
                if (!(bool)OznamOtazka(cPole, "Položka obsahuje vypočítanú daň, chceš ju naozaj vyplniť zadaným výrazom?"))
                {
                    return false;
                }
            }

            // FIELDInfo with DbsType yields the column type code; only "C" is treated as text
            // further down.
            cTyp = Rt.Send(server, "FIELDInfo", DbsType, cPole);
            oVyplnOkno = new VyplnOkno(Global.Functions.oShellOkno);
            Rt.Send(oVyplnOkno, "SetText", cPole);
            Rt.Send(oVyplnOkno, "show");
            if (Global.Functions.VyplnBUTTON == "END")
            {
                return false;
            }

            // A leading "&" evaluates the rest of the input as an expression and uses its string
            // result as the value.
            if (Rt.SubStr(Global.Functions.PodmVypln, 1, 1) == "&")
            {
                cPodc = (string)Rt.Evaluate(Rt.SubStr(Global.Functions.PodmVypln, 2));
            }
            else if (Rt.SubStr(Global.Functions.PodmVypln, 1, 1) == "(")
            {
                // Example: "(abc)" has ")" at position 5, so SubStr(2, 5-2) gives "abc"; without a
                // ")" everything after "(" is kept.
                cPodc = Core.At(")", Global.Functions.PodmVypln) == 0 ? Rt.SubStr(Global.Functions.PodmVypln, 2) : Rt.SubStr(Global.Functions.PodmVypln, 2, checked(Core.At(")", Global.Functions.PodmVypln) - 2u));
            }
            else
            {
                cPodc = Global.Functions.PodmVypln;
            }

            // The literal input "Euro" switches to a conversion of the column's existing values,
            // using rounding mode and digit count from the dialog.
            if (Global.Functions.PodmVypln == "Euro")
            {
                oUDlg = new VO.TextBox(Global.Functions.oShellOkno, "Prepočet pola " + cPole + " na Euro", "Zaokrúhlenie:" + (string)Rt.IVarGet(oVyplnOkno, "E_Zaokruhlenie") + " Počet miest:" + Core.AllTrim(Rt.Str(Rt.IVarGet(oVyplnOkno, "E_PocetMiest"))) + " - Pokračovať ?");
            }
            else
            {
                oUDlg = new VO.TextBox(Global.Functions.oShellOkno, "Vyplnenie poľa výrazom " + cPodc, "Pokračovať ?");
            }
            Rt.IVarPut(oUDlg, "Type", ButtonYesNoQuestion);
            // Anything other than ReplyYes, including closing the box, cancels before any SQL is
            // built.
            if ((int)Rt.Send(oUDlg, "show") != ReplyYes)
            {
                return false;
            }

            cSql = "UPDATE " + (string)Rt.IVarGet(server, "NAME") + " set ";
            cSql = cSql + cPole;
            cSql = cSql + "=";
            if (Global.Functions.PodmVypln == "Euro")
            {
                string cZaokruhlenie = (string)Rt.IVarGet(oVyplnOkno, "E_Zaokruhlenie");
                int nPocetMiest = (int)Rt.IVarGet(oVyplnOkno, "E_PocetMiest");
                if (cZaokruhlenie == "M")
                {
                    // Mode "M" uses SQL round with the chosen digit count, so any count is
                    // accepted here.
                    cSql = cSql + "round(" + cPole + "/30.126," + Core.AllTrim(Rt.Str(Rt.IVarGet(oVyplnOkno, "E_PocetMiest"))) + ")";
                }
                else if (cZaokruhlenie == "D")
                {
                    if (nPocetMiest == 2)
                    {
                        // Mode "D" truncates: a quotient of 12.345 becomes 1234.5, then int 1234,
                        // then 12.34.
                        cSql = cSql + "convert(int,(" + cPole + "/30.126)*100)/100.00";
                    }
                    else if (nPocetMiest == 3)
                    {
                        cSql = cSql + "convert(int,(" + cPole + "/30.126)*1000)/1000.00";
                    }
                    else if (nPocetMiest == 4)
                    {
                        cSql = cSql + "convert(int,(" + cPole + "/30.126)*10000)/10000.00";
                    }
                }
                else if (cZaokruhlenie == "H")
                {
                    if (nPocetMiest == 2)
                    {
                        // Mode "H" rounds up: 12.341 becomes 1234.1, ceiling 1235, then 12.35.
                        cSql = cSql + "convert(int,ceiling((" + cPole + "/30.126)*100))/100.00";
                    }
                    else if (nPocetMiest == 3)
                    {
                        cSql = cSql + "convert(int,ceiling((" + cPole + "/30.126)*1000))/1000.00";
                    }
                    else if (nPocetMiest == 4)
                    {
                        cSql = cSql + "convert(int,ceiling((" + cPole + "/30.126)*10000))/10000.00";
                    }
                }
            }
            else
            {
                // Text columns get the value in quotes with each apostrophe doubled, so O'Neil
                // becomes 'O''Neil'; other types get the expression inserted as written.
                bool lZnakovy = (string)cTyp == "C";
                if (lZnakovy)
                {
                    cSql = cSql + "'";
                    cSql = cSql + (cPodc ?? "").Replace("'", "''");
                    cSql = cSql + "'";
                }
                else
                {
                    cSql = cSql + cPodc;
                }
            }
            cSql = cSql + " ";
            // The owner derives the row condition from the server's SQLString; an empty result
            // leaves the UPDATE without a WHERE, so it touches every row.
            cOdkaz = (string)Rt.Send(Rt.IVarGet(self, "owner"), "ZistiWhere", cSqlString);
            if (!string.IsNullOrEmpty(cOdkaz))
            {
                cSql = cSql + "where " + cOdkaz;
            }
            Global.Functions.oInfoOkno.info("Vyplň:" + cPole, "[" + cPodc + "]");
            // The info window is shown only while the statement runs, and it is hidden before the
            // result is checked.
            lResult = (bool)Rt.Send(Rt.IVarGet(self, "owner"), "StmtExec", cSql, false);
            Global.Functions.oInfoOkno.Hide();
            if (!lResult)
            {
                // On failure the full statement is shown to the user, then the owner rolls back
                // and the method returns false.
                Rt.Send(self, "Warningmessage", "Chybný výraz", cSql);
                Rt.Send(Rt.IVarGet(self, "owner"), "Rollback");
                return false;
            }

            Rt.Send(Rt.IVarGet(self, "owner"), "Commit");

            Global.Functions.oInfoOkno.Hide();
            // A non-empty JePomocna result for the caption keeps the form open; otherwise the form
            // closes and the shell is asked about the lower-cased first G_FORMAT entry.
            if (!Rt.Empty(JePomocna(cCaption)))
            {
                return true;
            }
            Rt.Send(self, "EndWindow", true);
            Rt.Send(Global.Functions.oShellOkno, "JeObjekt", Core.Lower((string)Global.Functions.G_FORMAT[0]));
            return true;
        }
    }
}
