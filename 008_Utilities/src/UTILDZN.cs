/*
 * Message display, message logging and small string helpers, all taking loosely typed arguments in
 * the Clipper style. OZT is the central routine: it turns NIL, numbers and dates into tagged text,
 * then either appends the pair to OZT_BUF or shows it in a TextBox, depending on G_OznamyCezOZT.
 * OztWrite and ozttwrite log text into database tables; OztWrite can also route its text through
 * OZT first. In that modal path, the global G_OZT_KILL decides whether the user's answer can close
 * the shell window via oShellOkno, and that step sets G_QueryClose beforehand.
 */
using XSharp;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;
using USUAL = XSharp.__Usual;
namespace Utilities
{

    public static partial class Functions
    {
        [XSharp.Internal.ClipperCallingConvention(new string[] { "txt1", "txt2" })]
        public static void OZT(params USUAL[] x)
        {
            // The arguments arrive as an array. Missing positions become NIL, so OZT() with no
            // arguments shows or buffers "NIL - NIL".
            int count = x != null ? x.Length : 0;
            USUAL txt1 = count < 1 ? USUAL._NIL : x[0];
            USUAL txt2 = count < 2 ? USUAL._NIL : x[1];
            try
            {
                if (txt1 == USUAL._NIL)
                    txt1 = "NIL";
                if (txt2 == USUAL._NIL)
                    txt2 = "NIL";
                // Non-string values get a type tag so the reader can tell them from text. For
                // example, a number 5 becomes "[N]" followed by Str(5), a date becomes "[D]" plus
                // DToC, and anything else becomes "[?]" with the value concatenated.
                if (UsualType(txt1) != (uint)__UsualType.String)
                    if (UsualType(txt1) == (uint)__UsualType.Long || UsualType(txt1) == (uint)__UsualType.Float)
                        txt1 = "[N]" + Str(txt1);
                    else
                        if (UsualType(txt1) == (uint)__UsualType.Date)
                            txt1 = "[D]" + DToC((__Date)txt1);
                        else
                            txt1 = "[?]" + txt1;
                if (UsualType(txt2) != (uint)__UsualType.String)
                    if (UsualType(txt2) == (uint)__UsualType.Long || UsualType(txt2) == (uint)__UsualType.Float)
                        txt2 = "[N]" + Str(txt2);
                    else
                        if (UsualType(txt2) == (uint)__UsualType.Date)
                            txt2 = "[D]" + DToC((__Date)txt2);
                        else
                            txt2 = "[?]" + txt2;


                // When G_OznamyCezOZT is false, nothing is shown. The pair is appended to OZT_BUF
                // as "txt1 - txt2" plus CRLF, so repeated calls pile up lines in that buffer.
                if (!G_OznamyCezOZT)
                {
                    OZT_BUF += txt1 + " - " + txt2 + "\r\n";
                    return;
                }

                TextBox oOZT;
                oOZT = new TextBox(USUAL._NIL, txt1, txt2);
                // Only the exact string "ano" in G_OZT_KILL selects this branch. Here a Show
                // result of 3 sets G_QueryClose before EndWindow is sent, so the shell's close
                // handling can see it.
                if (__StringEquals(G_OZT_KILL, "ano"))
                {
                    oOZT.Type = 36;
                    if (oOZT.Show() == 3)
                    {
                        G_QueryClose = true;
                        __InternalSend(oShellOkno, "EndWindow", (USUAL)true);
                    }
                    return;
                }

                oOZT.Type = 32;
                oOZT.Show();
            }
            finally
            {
                // The converted strings are copied back into the argument array, so a caller
                // passing by reference sees "NIL" or the tagged text instead of its original
                // value.
                if (count >= 1)
                {
                    x[0] = txt1;
                    if (count >= 2)
                        x[1] = txt2;
                }
            }
            return;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "txt1", "txt2", "pClipBoard", "pIgnoreIgnore" })]
        public static void OZT_TELVEREL(params USUAL[] x)
        {
            int count = x != null ? x.Length : 0;

            USUAL txt1 = count >= 1 ? x[0] : USUAL._NIL;

            USUAL txt2 = count >= 2 ? x[1] : USUAL._NIL;

            USUAL pClipBoard = count >= 3 ? x[2] : USUAL._NIL;

            USUAL pIgnoreIgnore = count >= 4 ? x[3] : USUAL._NIL;


            // OZT reads only its first two positions, so pClipBoard and pIgnoreIgnore have no
            // effect. Because new locals are passed, OZT's write-back does not reach this method's
            // own argument array.
            OZT(txt1, txt2, pClipBoard, pIgnoreIgnore);


            return;
        }

        // OZT novy spravac obrazovky
        [XSharp.Internal.ClipperCallingConvention(new string[] { "txt1", "txt2" })]
        public static void ShowTextAndCopyToClipboard(params USUAL[] x)
        {
            int count = x != null ? x.Length : 0;
            USUAL txt1 = count < 1 ? USUAL._NIL : x[0];
            USUAL txt2 = count < 2 ? USUAL._NIL : x[1];
            try
            {
                TextBox oOZTT;
                USUAL oClipboard;
                bool kontinue;
                // The Clipboard object is created before the enabling check. It is therefore built
                // even on calls that return at once.
                oClipboard = new Clipboard();
                kontinue = false;


                // Nothing happens unless G_THINK or GZapniOZTT is set. Past this point, kontinue
                // is always true.
                if (G_THINK || GZapniOZTT)
                    kontinue = true;
                else
                    return;

                // Calling with no text at all just sets G_MONITOR and shows nothing.
                if (txt1 == USUAL._NIL && txt2 == USUAL._NIL)
                {
                    G_MONITOR = true;
                    return;
                }

                if (txt1 == USUAL._NIL)
                    txt1 = "NIL";
                if (txt2 == USUAL._NIL)
                    txt2 = "NIL";
                // Unlike OZT, there is no "[?]" branch here: a txt1 of any other non-string type
                // is left as it is.
                if (UsualType(txt1) != (uint)__UsualType.String)
                    if (UsualType(txt1) == (uint)__UsualType.Long || UsualType(txt1) == (uint)__UsualType.Float)
                        txt1 = "[N]" + Str(txt1);
                    else
                        if (UsualType(txt1) == (uint)__UsualType.Date)
                            txt1 = "[D]" + DToC((__Date)txt1);


                // Only a string txt2 is put on the clipboard, replacing its contents. A numeric or
                // date txt2 is tagged for display but not copied.
                if (UsualType(txt2) == (uint)__UsualType.String)
                {
                    if (kontinue)
                    {
                        __InternalSend(oClipboard, "Clear");
                        __InternalSend(oClipboard, "Insert", txt2);
                    }
                }
                else
                    if (UsualType(txt2) == (uint)__UsualType.Long || UsualType(txt2) == (uint)__UsualType.Float)
                        txt2 = "[N]" + Str(txt2);
                    else
                        if (UsualType(txt2) == (uint)__UsualType.Date)
                            txt2 = "[D]" + DToC((__Date)txt2);

                // Both parts are wrapped in brackets, and the title is prefixed with "[OZTT]", so
                // "a" and "b" display as "[OZTT] [a]" and "[b]".
                oOZTT = new TextBox(USUAL._NIL,
                    "[OZTT] [" + txt1 + "]",
                    "[" + txt2 + "]");
                if (__StringEquals(G_OZT_KILL, "ano"))
                {
                    oOZTT.Type = 36;
                    if (oOZTT.Show() == 3)
                    {
                        G_QueryClose = true;
                        __InternalSend(oShellOkno, "EndWindow");
                    }
                }
                else
                {
                    oOZTT.Type = 32;
                    oOZTT.Show();
                }
            }
            finally
            {
                // The converted values are written back to the caller's array, as in OZT.
                if (count >= 1)
                {
                    x[0] = txt1;
                    if (count >= 2)
                        x[1] = txt2;
                }
            }
        }

        // OZT zapis do tabulky ozttwrite
        [XSharp.Internal.ClipperCallingConvention(new string[] { "ptxt1", "plen1", "ptxt2", "plen2", "ptxt3", "plen3", "ptxt4", "plen4" })]
        public static USUAL ozttwrite(params USUAL[] x)
        {
            int count = x != null ? x.Length : 0;
            USUAL ptxt1 = count < 1 ? USUAL._NIL : x[0];
            USUAL plen1 = count < 2 ? USUAL._NIL : x[1];
            USUAL ptxt2 = count < 3 ? USUAL._NIL : x[2];
            USUAL plen2 = count < 4 ? USUAL._NIL : x[3];
            USUAL ptxt3 = count < 5 ? USUAL._NIL : x[4];
            USUAL plen3 = count < 6 ? USUAL._NIL : x[5];
            USUAL ptxt4 = count < 7 ? USUAL._NIL : x[6];
            USUAL plen4 = count < 8 ? USUAL._NIL : x[7];
            SQLStatement lsql;
            USUAL returning;
            string ocelkovytext, otext;
            try
            {
                ocelkovytext = "";
                otext = "";
                // Single quotes are removed rather than escaped before the text is placed inside
                // the quoted literal of the insert. For example, "O'Neil" becomes "ONeil".
                ptxt1 = StrTran(ptxt1, "'", "");
                // plen1 defaults to 200. A longer ptxt1 is cut to plen1 characters; a shorter one
                // is passed to leftJustify with that length.
                if (plen1 == USUAL._NIL)
                    plen1 = 200;
                if (Len(ptxt1) > plen1)
                    otext = Left((string)ptxt1, (uint)plen1);
                else
                    otext = (string)leftJustify(ptxt1, plen1);
                // Each further text present is appended after a "|" separator, using its own
                // length argument.
                if (ptxt2 != USUAL._NIL)
                {
                    ptxt2 = StrTran(ptxt2, "'", "");
                    otext = (string)(otext + "|" + leftJustify(ptxt2, plen2));
                }
                if (ptxt3 != USUAL._NIL)
                {
                    ptxt3 = StrTran(ptxt3, "'", "");
                    otext = (string)(otext + "|" + leftJustify(ptxt3, plen3));
                }
                if (ptxt4 != USUAL._NIL)
                {
                    ptxt4 = StrTran(ptxt4, "'", "");
                    otext = (string)(otext + "|" + leftJustify(ptxt4, plen4));
                }
                // A closing "|" ends the record, and the whole value is then cut to 200
                // characters. With long parts, later fields or the final separator can be lost.
                otext = otext + "|";
                if (Len(otext) > 200)
                    otext = Left(otext, 200);

                ocelkovytext = "insert into ozttwrite Values ('" + otext + "')";
                lsql = new SQLStatement(ocelkovytext, oSpojenie);
                lsql.Execute();
                // A non-NIL Status after Execute is treated as failure: the error is shown, the
                // statement is echoed through OZT, and false is returned without committing.
                if (!IsNil(lsql.Status))
                {
                    ShowError(lsql.ErrInfo);
                    OZT("StmtExec", ocelkovytext);
                    lsql.FreeStmt(1);
                    return false;
                }
                lsql.FreeStmt(1);

                // This statement has no SQL text and is only used to reach the connection for the
                // Commit.
                lsql = new SQLStatement(USUAL._NIL, oSpojenie);

                // A failed Commit is reported through OZT, but the method still returns NIL as on
                // success.
                returning = __InternalSend(lsql.Connection, "Commit");
                if (!returning)
                    OZT("SQLStatement", "Chyba pri Commit");
                if (!IsNil(lsql.Status))
                    ShowError(lsql.ErrInfo);
                lsql.FreeStmt(1);
                otext = "";
                ocelkovytext = "";
                return USUAL._NIL;
            }
            finally
            {
                // Texts are written back after quote removal, and plen1 after its default is
                // applied.
                if (count >= 1)
                    x[0] = ptxt1;
                if (count >= 2)
                    x[1] = plen1;
                if (count >= 3)
                    x[2] = ptxt2;
                if (count >= 5)
                    x[4] = ptxt3;
                if (count >= 7)
                    x[6] = ptxt4;
            }
        }

        // OZT zapis do tabulky oztwrite - tam su dolezite moznosti
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pocc", "pOzt", "pOpakTalmelor", "ptxt1", "ptxt2", "ptxt3", "pBlokujOzt" })]
        public static USUAL OztWrite(params USUAL[] x)
        {
            int count = x != null ? x.Length : 0;
            USUAL pocc = count < 1 ? USUAL._NIL : x[0];
            USUAL pOzt = count < 2 ? USUAL._NIL : x[1];
            USUAL pOpakTalmelor = count < 3 ? USUAL._NIL : x[2];
            USUAL ptxt1 = count < 4 ? USUAL._NIL : x[3];
            USUAL ptxt2 = count < 5 ? USUAL._NIL : x[4];
            USUAL ptxt3 = count < 6 ? USUAL._NIL : x[5];
            USUAL pBlokujOzt = count < 7 ? USUAL._NIL : x[6];
            string ocelkovytext;
            try
            {
                ocelkovytext = "";
                // Defaults mean a call with only pOzt and a text behaves as pocc 0, not repeated,
                // and not blocked.
                if (pBlokujOzt == USUAL._NIL)
                    pBlokujOzt = false;
                if (pOpakTalmelor == USUAL._NIL)
                    pOpakTalmelor = false;
                if (pocc == USUAL._NIL)
                    pocc = 0;
                if (ptxt1 == USUAL._NIL)
                    ptxt1 = "";
                if (ptxt2 == USUAL._NIL)
                    ptxt2 = "";
                if (ptxt3 == USUAL._NIL)
                    ptxt3 = "";

                // Unless pOpakTalmelor is true, ptxt1 and ptxt2 are first shown through OZT, which
                // pBlokujOzt can suppress. The call then stops here for any pocc other than 1 or
                // 2, so only those two values reach the table.
                if (!pOpakTalmelor)
                {
                    if (!pBlokujOzt)
                        OZT(ptxt1, ptxt2);
                    if (pocc != 1 && pocc != 2)
                        return USUAL._NIL;
                }

                // The table is written only when pOzt occurs as a substring of G_OZTWRITE; At
                // returns 0 when it is not found.
                if (At((string)pOzt, G_OZTWRITE) == 0)
                    return USUAL._NIL;

                // A pocc of 1 starts a fresh log: the table is dropped and recreated before the
                // insert. The drop is sent with an extra false argument and its result is not
                // checked, so it proceeds even when there is no table yet.
                if (pocc == 1)
                {
                    ocelkovytext = "drop table dbo.oztwrite";
                    __InternalSend(oShellOkno, "StmtExec", ocelkovytext, false);


                    ocelkovytext = "create table dbo.oztwrite (idoztwrite int identity,pocc int,Druhoztwrite char(20),txt1 char(150),txt2 char(150),txt3 char(150))";
                    if (!__InternalSend(oShellOkno, "StmtExec", ocelkovytext))
                    {
                        OZT("Upozornenie", ocelkovytext);
                        __InternalSend(oShellOkno, "Rollback");
                        return false;
                    }
                    else
                        __InternalSend(oShellOkno, "Commit");
                }

                // Each text is cut to 150 characters to fit its char(150) column, and its quotes
                // are then doubled for the SQL literal. pocc is written with AllTrim(Str()), so 2
                // becomes "2".
                ocelkovytext = "insert into dbo.oztwrite Values (" + AllTrim(Str(pocc)) + ",'" +
                    StrTran(pOzt, "'", "''") + "','" +
                    StrTran(Left((string)ptxt1, 150), "'", "''") + "','" +
                    StrTran(Left((string)ptxt2, 150), "'", "''") + "','" +
                    StrTran(Left((string)ptxt3, 150), "'", "''") + "')";
                // A failed insert is reported and rolled back, and false is returned. On success
                // the insert is committed at once, so each call is its own transaction.
                if (!__InternalSend(oShellOkno, "StmtExec", ocelkovytext))
                {
                    OZT("Upozornenie", ocelkovytext);
                    __InternalSend(oShellOkno, "Rollback");
                    return false;
                }
                else
                    __InternalSend(oShellOkno, "Commit");
                ocelkovytext = "";


                return USUAL._NIL;
            }
            finally
            {
                // The defaults applied above are stored back into the caller's argument array.
                if (count >= 1)
                    x[0] = pocc;
                if (count >= 3)
                    x[2] = pOpakTalmelor;
                if (count >= 4)
                    x[3] = ptxt1;
                if (count >= 5)
                    x[4] = ptxt2;
                if (count >= 6)
                    x[5] = ptxt3;
                if (count >= 7)
                    x[6] = pBlokujOzt;
            }
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "pstring" })]
        public static USUAL PrveVelke(params USUAL[] x)
        {
            int count = x != null ? x.Length : 0;

            USUAL pstring = count >= 1 ? x[0] : USUAL._NIL;

            // NIL gives an empty string. Otherwise the first character is upper-cased and the rest
            // is kept, so "abc" becomes "Abc".
            if (pstring == USUAL._NIL)
                return (USUAL)"";
            else
                return Upper(SubStr(pstring, 1, 1)) + SubStr(pstring, 2);
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "pParameter" })]
        public static USUAL ReturnVybParam(params USUAL[] x)
        {
            int count = x != null ? x.Length : 0;
            USUAL pParameter = count >= 1 ? x[0] : USUAL._NIL;
            string prodits = "";
            // The OZT message is shown on every call before any work, either as a box or in
            // OZT_BUF.
            OZT("ReturnVybParam", "Neexistuje volanie v programe - zistiť odkiaľ to zavolal");
            prodits = (string)Vrat_Dap_ini("ReturnVybParam");
            // An empty value from Vrat_Dap_ini for "ReturnVybParam" gives false. Otherwise
            // VYB_PARAM gets the parameter and that value.
            if (Empty(prodits))
                return false;
            else
                return VYB_PARAM(pParameter, prodits);
        }

        // rightjustify
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pvalue", "dlzka", "znak" })]
        public static USUAL rightJustify(params USUAL[] x)
        {
            int count = x != null ? x.Length : 0;

            USUAL pvalue = count >= 1 ? x[0] : USUAL._NIL;

            USUAL dlzka = count >= 2 ? x[1] : USUAL._NIL;

            USUAL znak = count >= 3 ? x[2] : USUAL._NIL;

            try
            {

                // The fill character defaults to a space.
                if (znak == USUAL._NIL)
                    znak = " ";


                // A value longer than dlzka is cut to its first dlzka characters, so ("123456", 4)
                // gives "1234".
                if (Len(pvalue) > dlzka)
                    pvalue = SubStr(pvalue, 1, dlzka);
                // The value is then padded on the left up to dlzka. For example, ("42", 5, "0")
                // adds three "0" and gives "00042", and a value already at length dlzka gets no
                // fill.
                pvalue = Replicate((string)znak, (uint)(dlzka - Len(pvalue))) + pvalue;
                return pvalue;
            }
            finally
            {
                // The justified value, and the fill character if it was passed, are written back
                // to the caller's array.
                if (count >= 1)
                {
                    x[0] = pvalue;
                    if (count >= 3)
                        x[2] = znak;
                }
            }
        }
    }
}
