/*
 * Runs one-off maintenance SQL against the tax database through the shared shell window object,
 * and also holds small string-padding helpers. Each update routine builds SQL text from global
 * table names and the current year and sends it with StmtExec on Global.Functions.oShellOkno. When
 * a statement fails, the routine sends Rollback and returns false; when it succeeds, it sends
 * Commit and returns true. Three of the four update routines first check the read-only flag
 * G_IbaCitanie and a minimum year in G_ROK. AktualizujUlicuZEvidpopl also reads the rows to change
 * through an SQLSelect and asks the user before writing.
 */
using System;
using XSharp;
using XSharp.Internal;

namespace PropertyTax.Exe
{
    public static partial class Functions
    {
        /// <summary>
        /// Makes four update passes over the payments table, one per entry of two paired arrays.
        /// Each pass sets kspopl1 on rows with kspopl '02' and druh '9' whose rodcis/rodcis1 pair
        /// appears in nedopl for G_ROK with ks '02' and the matching typ. For example, pass i=2
        /// writes '31' where typ is 'Pes'. Commit is sent only after all four passes succeed.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public static __Usual AktualizujUhradyNedopl(params __Usual[] args)
        {
            string pcSTMT = ""; // SQL prikaz
            // aksPopl and aspOpl are parallel arrays, matched by position, so both must keep the
            // same order and length, and the loop bound of 4 must match that length.
            __Array aksPopl = new __Array(new __Usual[] { "02", "31", "23", "24" }); // ks z uhrad
            __Array aspOpl = new __Array(new __Usual[] { "Daň z nehnuteľností", "Pes", "Automaty predajné", "Automaty nevýherné" }); // typ z nedopl

            for (int i = 1; i <= 4; i++)
            {
                // upravit kspopl1
                pcSTMT = "update " + Global.Functions.G_DBUHRADY + " set kspopl1='" + (string)aksPopl[i - 1] + "'";
                pcSTMT += " where kspopl='02' and druh='9' ";
                // Concatenating str() of both columns makes one combined key, so the IN test
                // matches the pair as a whole rather than each column separately.
                pcSTMT += " and str(rodcis)+str(rodcis1) in (select str(rodcis)+str(rodcis1) from nedopl where a_rok='" + Global.Functions.G_ROK + "' and ks='02' and typ='" + (string)aspOpl[i - 1] + "')";

                if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "StmtExec", pcSTMT))
                {
                    XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Rollback");
                    return false;
                }
            }
            XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Commit");
            return true;
        }

        /// <summary>
        /// Finds payers whose trimmed street in evidpopl differs from the street in the table named
        /// by G_FORMAT[0], joined on rodcis. It gathers the number and both streets into three
        /// parallel arrays, builds a text report, asks the user, and then rewrites the G_FORMAT[0]
        /// street from evidpopl. It returns false when read-only, when the year is before 2012,
        /// when the select fails or finds nothing, or when the user declines.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public static __Usual AktualizujUlicuZEvidpopl(params __Usual[] args)
        {
            string pcSTMT = ""; // SQL prikaz
            string pcUlica = ""; // ulica v Evidpopl
            VO.SQLSelect o; // objekt
            string pct = ""; // text na akcie
            int pInt;
            uint pInt2;
            __Array paRodcis;
            __Array paUlica;
            __Array paOUlica;

            if (Global.Functions.G_IbaCitanie) { return false; }
            if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) < 2012) { return false; }
            paRodcis = new __Array(new __Usual[0]);
            paUlica = new __Array(new __Usual[0]);
            paOUlica = new __Array(new __Usual[0]);
            pcSTMT = "select a.rodcis as e_rodcis,a.ulica as ulica,b.ulica as o_ulica";
            pcSTMT += " from evidpopl a," + (string)Global.Functions.G_FORMAT[0] + " b";
            pcSTMT += " where a.rodcis=b.rodcis";
            pcSTMT += " and ltrim(RTrim(a.ULICA))<>ltrim(RTrim(b.ulica))";
            o = (VO.SQLSelect)__Usual.ToObject(Utilities.Functions.SQLSel(pcSTMT));
            if (o == null) { return false; }
            // EoF and BoF both true means the result set is empty, so there is nothing to compare.
            if ((bool)o.EoF && (bool)o.BoF)
            {
                o.Close();
                return false;
            }
            pct = "";
            while (!(bool)o.EoF)
            {
                pInt = (int)o.FIELDGET(XSharp.RT.Functions.String2Symbol("E_RODCIS"));
                XSharp.RT.Functions.AAdd(paRodcis, pInt);
                XSharp.RT.Functions.AAdd(paUlica, XSharp.Core.Functions.AllTrim((string)o.FIELDGET(XSharp.RT.Functions.String2Symbol("ULICA"))));
                XSharp.RT.Functions.AAdd(paOUlica, XSharp.Core.Functions.AllTrim((string)o.FIELDGET(XSharp.RT.Functions.String2Symbol("O_ULICA"))));
                // Each report line shows the number right-aligned in 5 characters, then both
                // trimmed streets left-justified to 30 characters, so the columns line up in a
                // fixed-width view.
                pct = pct + "VS:" + XSharp.RT.Functions.Str(pInt, 5) + " Trvalé bydl. "
                    + (string)Utilities.Functions.leftJustify(XSharp.Core.Functions.AllTrim((string)o.FIELDGET(XSharp.RT.Functions.String2Symbol("ULICA"))), 30)
                    + " Odpady:"
                    + (string)Utilities.Functions.leftJustify(XSharp.Core.Functions.AllTrim((string)o.FIELDGET(XSharp.RT.Functions.String2Symbol("O_ULICA"))), 30)
                    + "\r\n";
                o.Skip();
            }
            o.Close();
            // With more than 20 mismatches, the report goes to a text file that is opened for
            // viewing, and the table is copied into odpady2012_pred_ulica before any change. With
            // 20 or fewer, the list is put directly into the question and no copy is made.
            if (XSharp.RT.Functions.Len(paRodcis) > 20)
            {
                pct = "Nesúlad ulice v ODPADY s trvalým bydliskom v Evid.poplatníkov" + "\r\n" + "\r\n" + pct;
                XSharp.Core.Functions.MemoWrit(Global.Functions.G_TEMP_TXT + "\\opravaulice.txt", pct);
                Utilities.Functions.FileOpen(Global.Functions.G_TEMP_TXT + "\\opravaulice.txt");
                if (!(bool)Utilities.Functions.OznamOtazka("Nesúlad ulice s trvalým bydliskom", "Chceš opraviť ulice v ODPADY ?")) { return false; } //takze ak je otazka ANO
                // backup
                pcSTMT = "select * into odpady2012_pred_ulica from odpady";
                if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "StmtExec", pcSTMT))
                {
                    XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Rollback");
                    return false;
                }
                XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Commit");
            }
            else
            {
                pct = pct + "\r\n" + "Chceš opraviť ulice v ODPADY ?";
                if (!(bool)Utilities.Functions.OznamOtazka("Nesúlad ulice s trvalým bydliskom", pct)) { return false; }
            }
            // Each payer is updated and committed on its own. A failure therefore rolls back only
            // the current statement, and rows committed earlier in the loop keep their new street.
            for (pInt2 = 1; pInt2 <= XSharp.RT.Functions.Len(paRodcis); pInt2++)
            {
                // upravit ulice v ODPADY
                pcUlica = XSharp.Core.Functions.AllTrim((string)paUlica[(int)pInt2 - 1]);
                pInt = (int)paRodcis[(int)pInt2 - 1];
                // Single quotes in the street are doubled so the name stays a valid SQL string
                // literal, for example O'Neil becomes O''Neil.
                pcSTMT = "update " + (string)Global.Functions.G_FORMAT[0] + " set ulica='" + pcUlica.Replace("'", "''") + "'";
                // rodcis is written as a trimmed Str() number without quotes, so the column is
                // compared as a number.
                pcSTMT += " where rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(paRodcis[(int)pInt2 - 1]));
                if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "StmtExec", pcSTMT))
                {
                    XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Rollback");
                    return false;
                }
                XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Commit");
            }
            return true;
        }

        /// <summary>
        /// Uses one statement to copy pov_ucel, cisbyt, poschodie and rodcis from the rental table
        /// into druh, splatka, ulavaperc and rodcis of its sub_ table, matching rows on tmst. It
        /// only runs for 2013 or later and when not read-only.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public static __Usual BytNajomDoSubNajom(params __Usual[] args)
        {
            string pcSTMT = ""; // SQL prikaz

            if (Global.Functions.G_IbaCitanie) { return false; }
            if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) < 2013) { return false; }
            pcSTMT = " update sub_" + Global.Functions.G_DBNAJOM + " set druh=(select pov_ucel from " + Global.Functions.G_DBNAJOM + " where tmst=sub_" + Global.Functions.G_DBNAJOM + ".tmst)";
            pcSTMT += " ,splatka=(select cisbyt from " + Global.Functions.G_DBNAJOM + " where tmst=sub_" + Global.Functions.G_DBNAJOM + ".tmst)";
            pcSTMT += " ,ulavaperc=(select poschodie from " + Global.Functions.G_DBNAJOM + " where tmst=sub_" + Global.Functions.G_DBNAJOM + ".tmst)";
            pcSTMT += " ,rodcis=(select rodcis from " + Global.Functions.G_DBNAJOM + " where tmst=sub_" + Global.Functions.G_DBNAJOM + ".tmst)";
            // Limits the update to sub_ rows that have a matching tmst, because for other rows the
            // correlated subqueries would return NULL and overwrite the four columns.
            pcSTMT += " where tmst in (select tmst from " + Global.Functions.G_DBNAJOM + ")";
            if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "StmtExec", pcSTMT))
            {
                XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Rollback");
                return false;
            }
            XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Commit");
            return true;
        }

        /// <summary>
        /// Fills evidpopl.fax in two statements inside one transaction. First, payers with a rental
        /// row get a flat code; then, payers listed in G_DBESKRATKA under ks G_INDKS[0] but without
        /// a rental row get 'X'. Commit follows only when both statements succeed.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public static __Usual CisloBytuDoFaxp(params __Usual[] args)
        {
            string pcSTMT = ""; // SQL prikaz

            if (Global.Functions.G_IbaCitanie) { return false; }
            if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) < 2013) { return false; }
            // The code is the trimmed pov_ucel, then cisbyt right-aligned in two characters, then
            // poschodie. For example, 'B', 7 and '3' give space(2-1)=1 padding, which makes 'B
            // 73'. The subquery expects at most one rental row per rodcis.
            pcSTMT = "update evidpopl set fax=(select rtrim(pov_ucel)+space(2-len(rtrim(ltrim(str(cisbyt)))))+rtrim(ltrim(str(cisbyt)))+rtrim(ltrim(poschodie)) ";
            pcSTMT += " from " + Global.Functions.G_DBNAJOM + " where rodcis=evidpopl.rodcis)";
            pcSTMT += " where rodcis in (select rodcis from " + Global.Functions.G_DBNAJOM + ")";
            if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "StmtExec", pcSTMT))
            {
                XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Rollback");
                return false;
            }
            pcSTMT = "update evidpopl set fax='X'";
            pcSTMT += " where rodcis in (select rodcis from " + Global.Functions.G_DBESKRATKA + " where ks='" + (string)Global.Functions.G_INDKS[0] + "')";
            pcSTMT += " and rodcis not in (select rodcis from " + Global.Functions.G_DBNAJOM + ")";
            if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "StmtExec", pcSTMT))
            {
                XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Rollback");
                return false;
            }
            XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Commit");
            return true;
        }

        /// <summary>
        /// Passes the first argument, or NIL when none is given, to UDatumNarodeniazRC and returns
        /// whatever that returns.
        /// </summary>
        [ClipperCallingConvention(new string[] { "pRC" })]
        public static __Usual DatumNarodeniazRC(params __Usual[] args)
        {
            int nArgs = args != null ? args.Length : 0;
            __Usual pRC = nArgs >= 1 ? args[0] : __Usual._NIL;
            return Utilities.Functions.UDatumNarodeniazRC(pRC);
        }

        /// <summary>
        /// Returns par1 cut or padded with trailing spaces to exactly pocet characters, without
        /// trimming it first. For example, "ab" with 5 gives "ab   ", and "abcdef" with 3 gives
        /// "abc".
        /// </summary>
        [ClipperCallingConvention(new string[] { "par1", "pocet" })]
        public static __Usual DoplnMedzery(params __Usual[] args)
        {
            int nArgs = args != null ? args.Length : 0;
            __Usual par1 = nArgs >= 1 ? args[0] : __Usual._NIL;
            __Usual pocet = nArgs >= 2 ? args[1] : __Usual._NIL;
            if ((__Usual)XSharp.RT.Functions.Len(par1) >= pocet)
            {
                return XSharp.RT.Functions.SubStr(par1, 1, pocet);
            }
            return par1 + XSharp.Core.Functions.Space((uint)(pocet - XSharp.RT.Functions.Len(par1)));
        }

        /// <summary>
        /// Left-pads a value with zeros to pocet characters. A number is converted with Str and
        /// trimmed, and a string is trimmed. NIL gives pocet spaces, and a value that is too long
        /// keeps its leftmost pocet characters. For example, 42 with 5 gives "00042", and "123456"
        /// with 4 gives "1234".
        /// </summary>
        [ClipperCallingConvention(new string[] { "par1", "pocet" })]
        public static __Usual DoplnNuly(params __Usual[] args)
        {
            int nArgs = args != null ? args.Length : 0;
            __Usual par1 = nArgs >= 1 ? args[0] : __Usual._NIL;
            __Usual pocet = nArgs >= 2 ? args[1] : __Usual._NIL;
            try
            {
                if (XSharp.RT.Functions.IsNil(par1))
                {
                    return XSharp.Core.Functions.Replicate(" ", (uint)pocet);
                }
                if (XSharp.RT.Functions.ValType(par1) == "N")
                {
                    par1 = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(par1));
                }
                else
                {
                    par1 = XSharp.Core.Functions.AllTrim((string)par1);
                }
                if ((__Usual)XSharp.RT.Functions.Len(par1) == pocet)
                {
                    return par1;
                }
                if ((__Usual)XSharp.RT.Functions.Len(par1) > pocet)
                {
                    return XSharp.RT.Functions.SubStr(par1, 1, pocet);
                }
                return XSharp.Core.Functions.Replicate("0", (uint)(pocet - XSharp.RT.Functions.Len(par1))) + par1;
            }
            finally
            {
                // The finally block writes the converted, trimmed par1 back into args[0] on every
                // return path, so the argument array holds the converted value after the call.
                if (!(nArgs < 1))
                {
                    args[0] = par1;
                }
            }
        }

        /// <summary>
        /// Acts only when G_THINK is set. It points both temp folders to a fixed local path, then
        /// picks GServerName from the ODBC source name, compared in lower case. For any other
        /// source, it asks the server through oSpojenie1 for its name and stores that in upper
        /// case. It returns NIL, or false when that query fails.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public static __Usual IbaPreThink(params __Usual[] args)
        {
            string pcSTMT = ""; // SQL prikaz
            VO.SQLSelect o;
            if (Global.Functions.G_THINK)
            {
                Global.Functions.G_TEMP_HRM = "c:\\talmelor\\hrmtlac";
                Global.Functions.G_TEMP_TXT = "c:\\talmelor\\hrmtlac";
                // obmedzit pouzivanie aj nastavenim na konkretny SQL server
                if (XSharp.Core.Functions.Lower(Global.Functions.SQL_ODBC_ZDROJ) == "sqldev")
                {
                    Global.Functions.GServerName = "server\\sqldev";
                }
                else if (XSharp.Core.Functions.Lower(Global.Functions.SQL_ODBC_ZDROJ) == "thinkserver2017")
                {
                    Global.Functions.GServerName = "ASUS";
                }
                else if (XSharp.Core.Functions.Lower(Global.Functions.SQL_ODBC_ZDROJ) == "trimelserver2017")
                {
                    Global.Functions.GServerName = "server\\sql2017";
                }
                else if (XSharp.Core.Functions.Lower(Global.Functions.SQL_ODBC_ZDROJ) == "dap")
                {
                    Global.Functions.GServerName = "127.0.0.1";
                }
                else if (XSharp.Core.Functions.Lower(Global.Functions.SQL_ODBC_ZDROJ) == "dap_jalvizo")
                {
                    Global.Functions.GServerName = "127.0.0.1";
                }
                else if (XSharp.Core.Functions.Lower(Global.Functions.SQL_ODBC_ZDROJ) == "jur2011")
                {
                    Global.Functions.GServerName = "ASUS";
                }
                else
                {
                    // pre ine SQL servery
                    pcSTMT = "select SERVERPROPERTY('ServerName') as servername";
                    o = new VO.SQLSelect(pcSTMT, new __Usual((object)Global.Functions.oSpojenie1));
                    o.Execute();
                    // When the error check returns false, the statement text is shown through OZT
                    // and the routine returns before G_BlokujTHINK is examined, so G_THINK stays
                    // set.
                    if (!(bool)Utilities.Functions.ShowSelError_xide(false, false, new __Usual((object)o)))
                    {
                        Utilities.Functions.OZT("Nastavenie GServerName pre THINK", pcSTMT);
                        return false;
                    }
                    Global.Functions.GServerName = XSharp.Core.Functions.Upper((string)o.FIELDGET(XSharp.RT.Functions.String2Symbol("SERVERNAME")));
                    o.Close();
                }
                // This runs after GServerName has been set. Clearing G_THINK here makes any later
                // call skip the whole block.
                if (Global.Functions.G_BlokujTHINK) { Global.Functions.G_THINK = false; }
            }
            return __Usual._NIL;
        }
    }
}
