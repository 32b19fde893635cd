/*
 * Builds a four-part money breakdown from the tables pokuty, penale or penale1, nedopl and
 * dovpredpis. Each part is a grouped SQL sum filtered by G_RokPodmienka and G_KSPodmienka, then
 * written out row by row with running totals. When G_PAR_GENRPT is set, every report line becomes
 * one record in a table from CreateGENRPT, with all four parts, and the G_TALMELOR_RP2* globals
 * are set afterwards. Otherwise the first three parts are joined into one CRLF text, saved as
 * rozpis.txt in G_TEMP_TXT and handed to RunWord. A failed query sends "Rollback" to Owner and
 * ends the method with NIL.
 */
using XSharp;
using VO;

public partial class TalmelorOkno : VO.DataWindow
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { "talmelor" })]
    public virtual __Usual Rozpis(params __Usual[] x)
    {
        // Only the first argument is read. It chooses between the two RunWord command prefixes in
        // the text path, and a call with no arguments leaves it NIL.
        __Usual llPdf = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
        const string cRET = "\r\n";
        // Title line with 21 leading spaces. cTxt is only extended and written in the text path;
        // the table path never uses it.
        __Usual cTxt = "                     Rozpis pokút, sankčného úroku a nedoplatkov" + cRET;
        string cSql = "";
        SQLSelect oSql;
        // Running totals start at zero and grow by one group row at a time. Each section has its
        // own set, so a section's total line sums only that section's rows.
        __Usual nPokuta = 0, nPokutaUh = 0, nPokutaZv = 0;
        __Usual nPenALE = 0, nPenALEUh = 0, nPenALEZv = 0;
        __Usual nNedopl = 0, nPrepl = 0, nNedoplZv = 0, nNedoplUh = 0;
        __Usual nDovPrd = 0, nDovPrdZv = 0, nDovPrdUh = 0;
        DbServer oOKS;
        // Field layout for CreateGENRPT. Each entry is {name, type, length, decimals}, here filled
        // by the single AAdd below.
        __Array aFelder = new __Array(new __Usual[0]);
        string cVybO = "";

        if (Global.Functions.G_PAR_GENRPT)
        {
            // One character field "aaa", 90 wide. Every report line is one record in this field,
            // which is why the separator lines are exactly 90 dashes.
            XSharp.RT.Functions.AAdd(aFelder, new __Array(new __Usual[] { "aaa", "C", 90, 0 }));
            oOKS = (DbServer)__Usual.ToObject(UtilityFunctions.Functions.CreateGENRPT(aFelder));
            // If the report table cannot be created, the method returns false. This is the only
            // exit that returns a logical value rather than NIL.
            if (oOKS == null)
            {
                return false;
            }

            Global.Functions.oInfoOkno.info("Rozpis", "Čakaj - pracujem");

            // Sums pokuta, uhrady and zvysok per popis. The aliases PokutaSuma, UhradySuma and
            // SplZvys1 are the names read back below through ControlSymbols._pokutasuma,
            // _uhradysuma and _splzvys1.
            cSql = "select popis,PokutaSuma=sum(pokuta),UhradySuma=sum(uhrady),SplZvys1=sum(zvysok) from pokuty" +
                   " where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " group by popis";
            oSql = new SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
            oSql.Execute();
            // ShowSelError_xide is treated as returning false on a failed query. That path sends
            // "Rollback" to Owner and stops before any further section is written.
            if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(oSql)))
            {
                XSharp.RT.Functions.__InternalSend(this.Owner, "Rollback", new __Usual[0]);
                return __Usual._NIL;
            }

            // Every line is written the same way: Append adds an empty record and FIELDPUT fills
            // "aaa" in that record. Swapping the two calls would overwrite the previous line
            // instead of adding one.
            cVybO = " ";
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            cVybO = "P O K U T Y ";
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            cVybO = " ";
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            // The column header's spacing is laid out by hand to sit over the 14-wide amounts
            // written in the loop below.
            cVybO = "Popis                                           Pokuta        Uhradené          Zvyšok";
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            cVybO = XSharp.Core.Functions.Replicate("-", 90u);
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            // Each group row is added to the totals and written as one line: the description,
            // three spaces, then three amounts joined by two spaces. Str(x,14,2) right-aligns to
            // 14 characters with two decimals, so 1234.5 becomes seven spaces followed by
            // "1234.50".
            while (!(bool)oSql.EoF)
            {
                nPokuta = nPokuta + oSql.FIELDGET(ControlSymbols._pokutasuma);
                nPokutaUh = nPokutaUh + oSql.FIELDGET(ControlSymbols._uhradysuma);
                nPokutaZv = nPokutaZv + oSql.FIELDGET(ControlSymbols._splzvys1);
                // The description is taken as returned by the query with no trimming or cutting,
                // so the amount columns only line up if every popis value has the same length.
                cVybO = (string)(oSql.FIELDGET(ControlSymbols._popis) + "   ");
                cVybO += XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._pokutasuma), 14, 2) + "  ";
                cVybO += XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._uhradysuma), 14, 2) + "  ";
                cVybO += XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._splzvys1), 14, 2);
                oOKS.Append();
                oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);
                oSql.Skip();
            }

            cVybO = XSharp.Core.Functions.Replicate("-", 90u);
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            // The totals line starts with 40 plus 3 spaces in place of the description and its
            // separator. Its amounts line up under the rows only when the descriptions are 40
            // characters wide.
            cVybO = XSharp.Core.Functions.Space(40u) + "   " + XSharp.RT.Functions.Str(nPokuta, 14, 2) + "  " + XSharp.RT.Functions.Str(nPokutaUh, 14, 2) + "  " + XSharp.RT.Functions.Str(nPokutaZv, 14, 2);
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            cVybO = " ";
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            // The result set is closed before oSql is reassigned to the next query.
            oSql.Close();

            // GPenale1 picks the source table: false reads penale, true reads penale1. Rows are
            // grouped by pozn instead of popis.
            cSql = "select pozn,PenaleSuma=sum(sumapen),UhradySuma=sum(uhrady),SplZvys2=sum(zvysok) from " +
                   (!Global.Functions.GPenale1 ? "penale" : "penale1");
            cSql = cSql + " where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " group by pozn";
            oSql = new SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
            oSql.Execute();
            if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(oSql)))
            {
                XSharp.RT.Functions.__InternalSend(this.Owner, "Rollback", new __Usual[0]);
                return __Usual._NIL;
            }

            cVybO = " ";
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            cVybO = "P E N Á L E";
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            cVybO = " ";
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            cVybO = "Popis                                         Sankčný úrok        Uhradené          Zvyšok";
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            cVybO = XSharp.Core.Functions.Replicate("-", 90u);
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            // Same row layout as the fines section, but the text column is pozn and the remainder
            // column comes from the SplZvys2 alias.
            while (!(bool)oSql.EoF)
            {
                nPenALE = nPenALE + oSql.FIELDGET(ControlSymbols._penalesuma);
                nPenALEUh = nPenALEUh + oSql.FIELDGET(ControlSymbols._uhradysuma);
                nPenALEZv = nPenALEZv + oSql.FIELDGET(ControlSymbols._splzvys2);
                cVybO = (string)(oSql.FIELDGET(ControlSymbols._pozn) + "   ");
                cVybO += XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._penalesuma), 14, 2) + "  ";
                cVybO += XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._uhradysuma), 14, 2) + "  ";
                cVybO += XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._splzvys2), 14, 2);
                oOKS.Append();
                oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);
                oSql.Skip();
            }

            cVybO = XSharp.Core.Functions.Replicate("-", 90u);
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            cVybO = XSharp.Core.Functions.Space(40u) + "   " + XSharp.RT.Functions.Str(nPenALE, 14, 2) + "  " + XSharp.RT.Functions.Str(nPenALEUh, 14, 2) + "  " + XSharp.RT.Functions.Str(nPenALEZv, 14, 2);
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            // A blank spacer line of 74 spaces (40+3+14+3+14), written as a record so the next
            // section is separated.
            cVybO = XSharp.Core.Functions.Space(40u) + "   " + XSharp.Core.Functions.Space(14u) + "   " + XSharp.Core.Functions.Space(14u);
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            oSql.Close();

            // Grouped by rok and popis and ordered by rok, so one description can show up once per
            // year. Preplatok is summed under the alias SelectInt.
            cSql = "select popis,rok,NedoplSuma=sum(nedopl),SelectInt=sum(preplatok),UhradySuma=sum(uhrady),SplZvys3=sum(zvysok) from nedopl" +
                   " where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " group by rok,popis order by rok";
            oSql = new SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
            oSql.Execute();
            if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(oSql)))
            {
                XSharp.RT.Functions.__InternalSend(this.Owner, "Rollback", new __Usual[0]);
                return __Usual._NIL;
            }

            cVybO = " ";
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            cVybO = "N E D O P L A T K Y";
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            cVybO = " ";
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            cVybO = "Rok  Popis                  Nedoplatok       Preplatok        Uhradené          Zvyšok";
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            cVybO = XSharp.Core.Functions.Replicate("-", 90u);
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            while (!(bool)oSql.EoF)
            {
                nNedopl = nNedopl + oSql.FIELDGET(ControlSymbols._nedoplsuma);
                nPrepl = nPrepl + oSql.FIELDGET(ControlSymbols._selectint);
                nNedoplUh = nNedoplUh + oSql.FIELDGET(ControlSymbols._uhradysuma);
                nNedoplZv = nNedoplZv + oSql.FIELDGET(ControlSymbols._splzvys3);
                // Row layout: the year, a space, the first 21 characters of popis and a space,
                // followed by four 14-wide amounts.
                cVybO = (string)(oSql.FIELDGET(ControlSymbols._rok) + " ");
                cVybO += XSharp.RT.Functions.SubStr(oSql.FIELDGET(ControlSymbols._popis), 1, 21) + " ";
                cVybO += XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._nedoplsuma), 14, 2) + "  ";
                cVybO += XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._selectint), 14, 2) + "  ";
                cVybO += XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._uhradysuma), 14, 2) + "  ";
                cVybO += XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._splzvys3), 14, 2);
                oOKS.Append();
                oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);
                oSql.Skip();
            }

            cVybO = XSharp.Core.Functions.Replicate("-", 90u);
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            // The totals line uses 24 plus 3 spaces in place of the year and description, then the
            // four column totals.
            cVybO = XSharp.Core.Functions.Space(24u) + "   " + XSharp.RT.Functions.Str(nNedopl, 14, 2) + "  " + XSharp.RT.Functions.Str(nPrepl, 14, 2) + "  " + XSharp.RT.Functions.Str(nNedoplUh, 14, 2) + "  " + XSharp.RT.Functions.Str(nNedoplZv, 14, 2);
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            cVybO = XSharp.Core.Functions.Space(40u) + "   " + XSharp.Core.Functions.Space(14u) + "   " + XSharp.Core.Functions.Space(14u);
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            oSql.Close();

            // dovpredpis is summed under the same aliases as nedopl (NedoplSuma, SplZvys3), so the
            // same ControlSymbols read it. There is no preplatok column here.
            cSql = "select popis,rok,NedoplSuma=sum(dovpredpis),UhradySuma=sum(uhrady),SplZvys3=sum(zvysok) from dovpredpis" +
                   " where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " group by rok,popis order by rok";
            oSql = new SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
            oSql.Execute();
            if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(oSql)))
            {
                XSharp.RT.Functions.__InternalSend(this.Owner, "Rollback", new __Usual[0]);
                return __Usual._NIL;
            }

            cVybO = " ";
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);
            cVybO = "D O V Y R U B E N Ý  P R E D P I S";
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);
            cVybO = " ";
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);
            cVybO = "Rok  Popis                                   Dov.predpis      Uhradené          Zvyšok";
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            cVybO = XSharp.Core.Functions.Replicate("-", 90u);
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            while (!(bool)oSql.EoF)
            {
                nDovPrd = nDovPrd + oSql.FIELDGET(ControlSymbols._nedoplsuma);
                nDovPrdUh = nDovPrdUh + oSql.FIELDGET(ControlSymbols._uhradysuma);
                nDovPrdZv = nDovPrdZv + oSql.FIELDGET(ControlSymbols._splzvys3);
                cVybO = (string)(oSql.FIELDGET(ControlSymbols._rok) + " ");
                cVybO += XSharp.RT.Functions.SubStr(oSql.FIELDGET(ControlSymbols._popis), 1, 21) + " ";
                // Sixteen spaces (one 14-wide amount plus its two-space separator) fill the
                // Preplatok column, which this section lacks, so the three amounts stay under the
                // later columns.
                cVybO += XSharp.Core.Functions.Space(16u);
                cVybO += XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._nedoplsuma), 14, 2) + "  ";
                cVybO += XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._uhradysuma), 14, 2) + "  ";
                cVybO += XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._splzvys3), 14, 2);
                oOKS.Append();
                oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);
                oSql.Skip();
            }

            cVybO = XSharp.Core.Functions.Replicate("-", 90u);
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            // The totals line repeats the 16-space gap so its three totals sit under the row
            // amounts.
            cVybO = XSharp.Core.Functions.Space(24u) + "   " + XSharp.Core.Functions.Space(16u) + XSharp.RT.Functions.Str(nDovPrd, 14, 2) + "  " + XSharp.RT.Functions.Str(nDovPrdUh, 14, 2) + "  " + XSharp.RT.Functions.Str(nDovPrdZv, 14, 2);
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            cVybO = XSharp.Core.Functions.Space(40u) + "   " + XSharp.Core.Functions.Space(14u) + "   " + XSharp.Core.Functions.Space(14u);
            oOKS.Append();
            oOKS.FIELDPUT(ControlSymbols._aaa, cVybO);

            oSql.Close();

            // The report table is closed only after all four sections are written. The globals
            // that follow are set only on this fully successful table path.
            oOKS.Close();
            Global.Functions.oInfoOkno.Hide();
            Global.Functions.G_TALMELOR_RP2HLAV = ". ";
            Global.Functions.G_TALMELOR_RP2SUCET = "";
            // RP2NADPIS is set to the same text as the title line in cTxt.
            Global.Functions.G_TALMELOR_RP2NADPIS = "Rozpis pokút, sankčného úroku a nedoplatkov";
            Global.Functions.G_TALMELOR_RP2ORDER = "";
        }
        else
        {
            // Text path: the same three queries, built into one string instead of records. There
            // is no dovpredpis section here.
            Global.Functions.oInfoOkno.info("Rozpis", "Čakaj - pracujem");

            cSql = "select popis,PokutaSuma=sum(pokuta),UhradySuma=sum(uhrady),SplZvys1=sum(zvysok) from pokuty" +
                   " where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " group by popis";
            oSql = new SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
            oSql.Execute();
            if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(oSql)))
            {
                XSharp.RT.Functions.__InternalSend(this.Owner, "Rollback", new __Usual[0]);
                return __Usual._NIL;
            }

            // Each section in the text starts with its heading and a line of 90 '=' characters.
            cTxt = cTxt + "P O K U T Y " + cRET;
            cTxt = cTxt + "==========================================================================================" + cRET;
            while (!(bool)oSql.EoF)
            {
                // No separator is added between the description and the first amount. The leading
                // spaces of the 14-wide Str field supply the gap.
                cTxt = cTxt + oSql.FIELDGET(ControlSymbols._popis);
                cTxt = cTxt + XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._pokutasuma), 14, 2);
                nPokuta = nPokuta + oSql.FIELDGET(ControlSymbols._pokutasuma);
                cTxt = cTxt + ("  " + XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._uhradysuma), 14, 2));
                nPokutaUh = nPokutaUh + oSql.FIELDGET(ControlSymbols._uhradysuma);
                cTxt = cTxt + ("  " + XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._splzvys1), 14, 2));
                nPokutaZv = nPokutaZv + oSql.FIELDGET(ControlSymbols._splzvys1);
                cTxt = cTxt + cRET;
                oSql.Skip();
            }

            cTxt = cTxt + "==========================================================================================" + cRET;
            // The totals line here uses 37 plus 3 spaces, unlike the 40 plus 3 in the table path.
            cTxt = cTxt + (XSharp.Core.Functions.Space(37u) + "   " + XSharp.RT.Functions.Str(nPokuta, 14, 2) + "  " + XSharp.RT.Functions.Str(nPokutaUh, 14, 2) + "  " + XSharp.RT.Functions.Str(nPokutaZv, 14, 2) + cRET);
            oSql.Close();

            cSql = "select pozn,PenaleSuma=sum(sumapen),UhradySuma=sum(uhrady),SplZvys2=sum(zvysok) from " +
                   (!Global.Functions.GPenale1 ? "penale" : "penale1");
            cSql = cSql + " where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " group by pozn";
            oSql = new SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
            oSql.Execute();
            if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(oSql)))
            {
                XSharp.RT.Functions.__InternalSend(this.Owner, "Rollback", new __Usual[0]);
                return __Usual._NIL;
            }

            cTxt = cTxt + "P E N Á L E " + cRET;
            cTxt = cTxt + "==========================================================================================" + cRET;
            while (!(bool)oSql.EoF)
            {
                // The penalty section reads pozn and the SplZvys2 alias, and its totals line uses
                // the same 40-character prefix as the fines section.
                cTxt = cTxt + oSql.FIELDGET(ControlSymbols._pozn);
                cTxt = cTxt + XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._penalesuma), 14, 2);
                nPenALE = nPenALE + oSql.FIELDGET(ControlSymbols._penalesuma);
                cTxt = cTxt + ("  " + XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._uhradysuma), 14, 2));
                nPenALEUh = nPenALEUh + oSql.FIELDGET(ControlSymbols._uhradysuma);
                cTxt = cTxt + ("  " + XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._splzvys2), 14, 2));
                nPenALEZv = nPenALEZv + oSql.FIELDGET(ControlSymbols._splzvys2);
                cTxt = cTxt + cRET;
                oSql.Skip();
            }

            cTxt = cTxt + "==========================================================================================" + cRET;
            cTxt = cTxt + (XSharp.Core.Functions.Space(37u) + "   " + XSharp.RT.Functions.Str(nPenALE, 14, 2) + "  " + XSharp.RT.Functions.Str(nPenALEUh, 14, 2) + "  " + XSharp.RT.Functions.Str(nPenALEZv, 14, 2) + cRET);
            oSql.Close();

            cSql = "select popis,rok,NedoplSuma=sum(nedopl),SelectInt=sum(preplatok),UhradySuma=sum(uhrady),SplZvys3=sum(zvysok) from nedopl" +
                   " where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " group by rok,popis order by rok";
            oSql = new SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
            oSql.Execute();
            if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(oSql)))
            {
                XSharp.RT.Functions.__InternalSend(this.Owner, "Rollback", new __Usual[0]);
                return __Usual._NIL;
            }

            cTxt = cTxt + "N E D O P L A T K Y " + cRET;
            cTxt = cTxt + "==========================================================================================" + cRET;
            while (!(bool)oSql.EoF)
            {
                // Only the first 24 characters of popis are written. The year is selected by the
                // query but not printed in this path.
                cTxt = cTxt + XSharp.RT.Functions.SubStr(oSql.FIELDGET(ControlSymbols._popis), 1, 24);
                cTxt = cTxt + XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._nedoplsuma), 14, 2);
                nNedopl = nNedopl + oSql.FIELDGET(ControlSymbols._nedoplsuma);
                cTxt = cTxt + ("  " + XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._selectint), 14, 2));
                nPrepl = nPrepl + oSql.FIELDGET(ControlSymbols._selectint);
                cTxt = cTxt + ("  " + XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._uhradysuma), 14, 2));
                nNedoplUh = nNedoplUh + oSql.FIELDGET(ControlSymbols._uhradysuma);
                cTxt = cTxt + ("  " + XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._splzvys3), 14, 2));
                nNedoplZv = nNedoplZv + oSql.FIELDGET(ControlSymbols._splzvys3);
                cTxt = cTxt + cRET;
                oSql.Skip();
            }

            cTxt = cTxt + "==========================================================================================" + cRET;
            // The totals prefix is 23 spaces plus one, matching the 24-character description cut.
            // This last line gets no trailing CRLF.
            cTxt = cTxt + (XSharp.Core.Functions.Space(23u) + " " + XSharp.RT.Functions.Str(nNedopl, 14, 2) + "  " + XSharp.RT.Functions.Str(nPrepl, 14, 2) + "  " + XSharp.RT.Functions.Str(nNedoplUh, 14, 2) + "  " + XSharp.RT.Functions.Str(nNedoplZv, 14, 2));
            oSql.Close();

            Global.Functions.oInfoOkno.Hide();
            // The whole text is written in one call to G_TEMP_TXT\rozpis.txt, replacing that
            // file's contents each run.
            XSharp.Core.Functions.MemoWrit(Global.Functions.G_TEMP_TXT + "\\rozpis.txt", (string)cTxt);

            // A true first argument passes "write /p " to RunWord. Anything else passes "write ".
            // Both get the same file path and "write".
            if ((bool)llPdf)
            {
                TALMELOR.Functions.RunWord("write /p ", Global.Functions.G_TEMP_TXT + "\\rozpis.txt", "write");
            }
            else
            {
                TALMELOR.Functions.RunWord("write ", Global.Functions.G_TEMP_TXT + "\\rozpis.txt", "write");
            }
        }

        // Both successful paths end here with NIL.
        return __Usual._NIL;
    }
}
