/*
 * Event handlers of a data window: two handlers destroy or hide groups of buttons, two show and
 * run a text search over a template table, and TalmelorDP produces a numbered set of documents.
 * TalmelorDP queries several tables for the current G_RODCIS and records one entry per row in
 * three parallel arrays. It then generates one document per entry from a matching template, joins
 * them and opens the result. State is shared through globals such as G_RODCIS, G_TMST, G_ROK and
 * CLIP_DIALOG1, and every query runs over oSpojenie1.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using vs2012lib;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;

public partial class TalmelorOkno : DataWindow
{
    /// <summary>
    /// Destroys the view, print and generate buttons but only hides oCCbtnGeneruj1, then returns
    /// the window itself wrapped in a usual.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual ZrusButton(params __Usual[] x)
    {
        ViewButton.Destroy();
        PrintButton.Destroy();
        oCCbtnGeneruj.Destroy();
        oCCbtnGeneruj1.Hide();
        __Usual result = new __Usual(this);
        return result;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual showHladat(params __Usual[] x)
    {
        // Shows the search field and its button and empties the field, so hladatButton starts from
        // a blank term.
        oDChladatInput.Show();
        oCChladatButton.Show();
        oDChladatInput.Value = "";
        __Usual result = new __Usual(this);
        return result;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual ZrusButton1(params __Usual[] x)
    {
        // Destroys the four template-editing buttons and returns the window itself.
        EditTemplateButton.Destroy();
        oCCbtneditriad.Destroy();
        oCCbtnEditZac.Destroy();
        oCCbtnEditKon.Destroy();
        __Usual result = new __Usual(this);
        return result;
    }

    [ClipperCallingConvention(new string[] { "TalmelorVzor", "TalmelorProgram", "TmpSubor", "TypSuboru", "Popis", "Potvrdenie", "JeTalmelor" })]
    public virtual __Usual TalmelorDP(params __Usual[] x)
    {
        // Trailing arguments the caller leaves out become NIL, so fewer than seven may be passed.
        int paramCount = (x == null) ? 0 : x.Length;
        __Usual TalmelorVzor = ((paramCount >= 1) ? x[0] : __Usual._NIL);
        __Usual TalmelorProgram = ((paramCount >= 2) ? x[1] : __Usual._NIL);
        __Usual TmpSubor = ((paramCount >= 3) ? x[2] : __Usual._NIL);
        __Usual TypSuboru = ((paramCount >= 4) ? x[3] : __Usual._NIL);
        __Usual Popis = ((paramCount >= 5) ? x[4] : __Usual._NIL);
        __Usual Potvrdenie = ((paramCount >= 6) ? x[5] : __Usual._NIL);
        __Usual JeTalmelor = ((paramCount >= 7) ? x[6] : __Usual._NIL);
        int i = 0;
        string number = "";
        string sql = "";
        string template = "";
        // Snapshot of G_RODCIS, compared after each generated document so a change made meanwhile
        // stops the run.
        int rodcis = G_RODCIS;
        G_TalmelorEOF = false;
        C_TalmelorTmpSubor = "";
        G_POHLAD = false;
        __Array tableNames = new __Array(new __Usual[2]
        {
            "byt",
            "pozemky"
        });
        // For a later year the tables carry the year as a suffix, e.g. G_ROK "2015" gives byt2015
        // and pozemky2015.
        if (Val(G_ROK) > 2011)
        {
            tableNames = new __Array(new __Usual[2]
            {
                $"byt{G_ROK}",
                $"pozemky{G_ROK}"
            });
        }
        // PData holds tmst values, types the entry kind and extraData the free1 value; each entry
        // appends to all three, so one index describes one document.
        __Array PData = new __Array();
        __Array types = new __Array();
        __Array extraData = new __Array();
        AAdd(PData, "");
        AAdd(extraData, "");
        // The first entry has an empty tmst and kind FO or PO, chosen by comparing the prav field
        // of dbevidpopl with ".F.".
        if (__Usual.__InexactEquals(__InternalSend(new __Usual(dbevidpopl), "FIELDGET", ControlSymbols._prav), ".F."))
        {
            AAdd(types, "FO");
        }
        else
        {
            AAdd(types, "PO");
        }
        sql = "";
        SQLSelect query = null;
        i = 1;
        while (i <= 2)
        {
            // Walks byt then pozemky, so flat rows always come before land rows in the numbering.
            sql = (string)("select tmst from " + tableNames[i - 1] + " where rodcis=" + AllTrim(Str(G_RODCIS)));
            query = new SQLSelect(sql, new __Usual(oSpojenie1));
            query.Execute();
            // A failed query ends the window and returns NIL before any document is made.
            if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(query)))
            {
                EndWindow();
                return __Usual._NIL;
            }
            // BoF and EoF together mean an empty result, so no entries are added for that table.
            if (query.BoF && query.EoF)
            {
                query.Close();
            }
            else
            {
                while (!query.EoF)
                {
                    AAdd(PData, query.FIELDGET(ControlSymbols._tmst));
                    AAdd(types, tableNames[i - 1]);
                    AAdd(extraData, "");
                    query.Skip();
                }
            }
            query.Close();
            i = checked(i + 1);
        }
        // Buildings with an empty free1 become plain stavby entries.
        sql = $"select tmst from {G_DBSTAVBY} where len(free1)=0 and rodcis=" + AllTrim(Str(G_RODCIS));
        query = new SQLSelect(sql, new __Usual(oSpojenie1));
        query.Execute();
        if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(query)))
        {
            EndWindow();
            return __Usual._NIL;
        }
        if (query.BoF && query.EoF)
        {
            query.Close();
        }
        else
        {
            while (!query.EoF)
            {
                AAdd(PData, query.FIELDGET(ControlSymbols._tmst));
                AAdd(types, "stavby");
                AAdd(extraData, "");
                query.Skip();
            }
        }
        query.Close();
        // Buildings with a non-empty free1 and free2 equal to 1 become stavbyviac entries and keep
        // free1 in extraData for ViacNaplnPUB.
        sql = $"select tmst,free1 from {G_DBSTAVBY} where len(free1)>0 and free2=1 and rodcis=" + AllTrim(Str(G_RODCIS));
        query = new SQLSelect(sql, new __Usual(oSpojenie1));
        query.Execute();
        if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(query)))
        {
            EndWindow();
            return __Usual._NIL;
        }
        if (query.BoF && query.EoF)
        {
            query.Close();
        }
        else
        {
            while (!query.EoF)
            {
                AAdd(PData, query.FIELDGET(ControlSymbols._tmst));
                AAdd(extraData, query.FIELDGET(ControlSymbols._free1));
                AAdd(types, "stavbyviac");
                query.Skip();
            }
        }
        query.Close();
        // The Sumar entry follows all row entries.
        AAdd(PData, "");
        AAdd(extraData, "");
        AAdd(types, "Sumar");
        // Potvrdenie is checked against NIL before the bool cast; if true, a final FO or PO
        // confirmation entry is added.
        if (__Usual.__InexactNotEquals(Potvrdenie, __Usual._NIL) && (bool)Potvrdenie)
        {
            AAdd(PData, "");
            AAdd(extraData, "");
            if (__Usual.__InexactEquals(__InternalSend(new __Usual(dbevidpopl), "FIELDGET", ControlSymbols._prav), ".F."))
            {
                AAdd(types, "PotvrdenieFO");
            }
            else
            {
                AAdd(types, "PotvrdeniePO");
            }
        }
        // The owner window's server becomes ZostavaPointer, the data source passed to each
        // generation call.
        ZostavaPointer = (SQLSelect)__Usual.ToObject(IVarGet(OwnerWindow, "server"));
        G_OPAK_TALMELOR = true;
        CLIP_DIALOG1 = "DP";
        __Array fileNames = new __Array();
        i = 1;
        // Example: one byt row and two stavby rows without Potvrdenie give five entries numbered
        // 001 to 005, the byt entry using template TalmelorVzor + "dp_byt002.doc".
        while (i <= Len(PData))
        {
            // G_TMST is empty for the FO/PO, Sumar and confirmation entries.
            G_TMST = (string)PData[i - 1];
            // The position is padded with zeros to three digits, e.g. 7 gives "007"; it names both
            // the temporary file and the template.
            number = (string)UtilityFunctions.Functions.rightJustify(AllTrim(Str(i)), 3, "0");
            C_TalmelorTmpSubor = (string)(TmpSubor + "_talmelor" + number + ".doc");
            if (__Usual.__InexactEquals(types[i - 1], "byt"))
            {
                template = (string)(TalmelorVzor + "dp_byt" + number + ".doc");
                AAdd(fileNames, $"dp_byt{number}.doc");
            }
            else if (__Usual.__InexactEquals(types[i - 1], "stavbyviac"))
            {
                AAdd(fileNames, $"dp_stavbyviac{number}.doc");
                // Passes the stored free1 value and the rodcis to oShellOkno before the stavbyviac
                // template is built.
                __InternalSend(new __Usual(oShellOkno), "ViacNaplnPUB", extraData[i - 1], AllTrim(Str(G_RODCIS)));
                template = (string)(TalmelorVzor + "dp_stavbyviac" + number + ".doc");
            }
            else if (__Usual.__InexactEquals(types[i - 1], "stavby"))
            {
                AAdd(fileNames, $"dp_stavby{number}.doc");
                template = (string)(TalmelorVzor + "dp_stavby" + number + ".doc");
            }
            else if (__Usual.__InexactEquals(types[i - 1], "pozemky"))
            {
                AAdd(fileNames, $"dp_pozemky{number}.doc");
                template = (string)(TalmelorVzor + "dp_pozemky" + number + ".doc");
            }
            else if (__Usual.__InexactEquals(types[i - 1], "FO"))
            {
                AAdd(fileNames, $"dp_fo{number}.doc");
                template = (string)(TalmelorVzor + "dp_fo" + number + ".doc");
            }
            else if (__Usual.__InexactEquals(types[i - 1], "PO"))
            {
                AAdd(fileNames, $"dp_po{number}.doc");
                template = (string)(TalmelorVzor + "dp_po" + number + ".doc");
            }
            else if (__Usual.__InexactEquals(types[i - 1], "Sumar"))
            {
                AAdd(fileNames, $"dp_sumar{number}.doc");
                template = (string)(TalmelorVzor + "dp_sumar" + number + ".doc");
            }
            else if (__Usual.__InexactEquals(types[i - 1], "PotvrdenieFO") || __Usual.__InexactEquals(types[i - 1], "PotvrdeniePO"))
            {
                AAdd(fileNames, $"dp_potvrd{number}.doc");
                template = (string)(TalmelorVzor + "dp_potvrd" + number + ".doc");
            }
            else
            {
                // A kind with no matching branch shows a message naming the kind.
                UtilityFunctions.Functions.OZT(types[i - 1], "Vzor sa nenašiel");
            }
            TALMELOR.Functions.HrmPohladTalmelor(false, template, TalmelorProgram, new __Usual(ZostavaPointer), false, false, __Usual._NIL, __Usual._NIL, "DaňovéPriznanie", __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, TypSuboru, __Usual._NIL, __Usual._NIL);
            oInfoOkno.info(fileNames[i - 1], "Príprava");
            G_TALMELOR_SUMA = 0.0;
            G_TALMELOR_CISDOKL = "";
            // If G_RODCIS no longer matches the snapshot, a message shows both values,
            // CLIP_DIALOG1 is cleared and the method returns without joining or opening anything.
            if (rodcis != G_RODCIS)
            {
                UtilityFunctions.Functions.OZT("!!! CHYBA - opakuj tlač DP", "Zmena pôv. rodcis:" + AllTrim(Str(rodcis)) + " na iné rodcis:" + AllTrim(Str(G_RODCIS)));
                CLIP_DIALOG1 = "";
                return __Usual._NIL;
            }
            i = checked(i + 1);
        }
        // After the loop i - 1 equals the number of entries, and template holds the last entry's
        // template.
        TALMELOR.Functions.SpojPreHromadna(checked(i - 1), template, fileNames);
        UtilityFunctions.Functions.MyWait(2);
        // Waits two seconds, then opens DanovePriznanie.doc from G_TEMP_TALMELOR through
        // TalmelorProgram, and finally hides the info window and ends this one.
        TALMELOR.Functions.RunWord(TalmelorProgram, G_TEMP_TALMELOR + "\\DanovePriznanie.doc", "TalmelorDzN", JeTalmelor, 1, false, __Usual._NIL, 1);
        CLIP_DIALOG1 = "";
        oInfoOkno.Hide();
        EndWindow();
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual hladatButton(params __Usual[] x)
    {
        string text = "";
        object obj = null;
        string text2 = "";
        // An empty field leaves text2 empty, so each LIKE becomes '%%' and any non-null column
        // value matches.
        if (Len(oDChladatInput.Value) != 0)
        {
            text2 = (string)oDChladatInput.Value;
        }
        else
        {
            text2 = "";
        }
        // Doubling single quotes keeps the typed term inside the SQL string literal.
        string searched = (text2 ?? "").Replace("'", "''");
        // G_Tlaclib1 picks which of the two template tables is searched.
        if (G_Tlaclib1)
        {
            text = "SELECT * FROM [TLACLIB1] ";
        }
        else
        {
            text = "SELECT * FROM [TLACLIB] ";
        }
        text = text + "WHERE ";
        // A row matches when the term appears in any of the five listed columns; results are
        // ordered by format, then description.
        text = text + "[T_POPIS] LIKE '%" + searched + "%' ";
        text = text + "OR [T_VZOR] LIKE '%" + searched + "%' ";
        text = text + "OR [T_FORMAT] LIKE '%" + searched + "%' ";
        text = text + "OR [DRUHDOKL] LIKE '%" + searched + "%' ";
        text = text + "OR [T_FORMULAR] LIKE '%" + searched + "%' ";
        text += "ORDER BY [T_FORMAT], [T_POPIS]";
        Konzola.WriteLine("TalmelorOkno.hladatButton()", "Input: " + text2 + " | SQL: " + text, null);
        obj = new SQLSelect(text, new __Usual(oSpojenie1));
        __InternalSend(new __Usual(obj), "execute");
        // On a query error oShellOkno rolls back and the subform keeps its previous data.
        if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(obj)))
        {
            __InternalSend(new __Usual(oShellOkno), "Rollback");
            return __Usual._NIL;
        }
        // On success the subform is bound to the new result set.
        oSFSub_Form3.Use(new __Usual(obj));
        return __Usual._NIL;
    }
}
