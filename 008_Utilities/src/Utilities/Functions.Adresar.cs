/*
 * Writes and looks up entries in the ADRESAR address table of the database named by SQL_UCTZDROJ.
 * SQL text is built by concatenation, and SqlText doubles any single quotes in string values
 * first. InsertAdresar returns the id of a matching record if one exists; otherwise it uses
 * SQLMAX_ID_ADR plus one as the new id, inserts the row, and commits or rolls back through
 * oShellOkno. When G_UCT_GDPR is "ANO" it stores the street in KIRT instead. HladajAdresy and
 * HladajAdresyNazov read through oSpojenie1.
 */
using ISSAMO.ProgramModules;
using System;
using System.Linq;
using XSharp.RT;
using XSharp;
using XSharp.VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;


namespace Utilities
{
    public static partial class Functions
    {
        /// <summary>
        /// Inserts an address and returns its ID_ADR as a trimmed string, or "" when the id cannot
        /// be trusted or a statement fails. Arguments are positional in the listed order, and any
        /// not passed are NIL. A falsy pDruh writes kind 'F' with pRC in the birth-number column; a
        /// truthy one writes 'P' with pRC in the organisation-number column.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pRODCIS", "pDruh", "pNAZFIR1", "pULICA", "pPSC", "pMESTO", "pPRIEZVISKO", "pMENO", "pRC", "pTitul", "pDICO", "pFAX", "pTEL", "pemail", "pPOZN", "pB_UCET", "pDoplnil" })]
        public static __Usual InsertAdresar(params __Usual[] x)
        {
            int argCount = x == null ? 0 : x.Length;
            var pRODCIS = argCount < 1 ? __Usual._NIL : x[0];
            var pDruh = argCount < 2 ? __Usual._NIL : x[1];
            var pNAZFIR1 = argCount < 3 ? __Usual._NIL : x[2];
            var pULICA = argCount < 4 ? __Usual._NIL : x[3];
            var pPSC = argCount < 5 ? __Usual._NIL : x[4];
            var pMESTO = argCount < 6 ? __Usual._NIL : x[5];
            var pPRIEZVISKO = argCount < 7 ? __Usual._NIL : x[6];
            var pMENO = argCount < 8 ? __Usual._NIL : x[7];
            var pRC = argCount < 9 ? __Usual._NIL : x[8];
            var pTitul = argCount < 10 ? __Usual._NIL : x[9];
            var pDICO = argCount < 11 ? __Usual._NIL : x[10];
            var pFAX = argCount < 12 ? __Usual._NIL : x[11];
            var pTEL = argCount < 13 ? __Usual._NIL : x[12];
            var pemail = argCount < 14 ? __Usual._NIL : x[13];
            var pPOZN = argCount < 15 ? __Usual._NIL : x[14];
            var pB_UCET = argCount < 16 ? __Usual._NIL : x[15];
            var pDoplnil = argCount < 17 ? __Usual._NIL : x[16];

            int iID_ADR;
            int iID_ADR1;
            string qry = "";
            string MENOX = "";
            string PRIEZV = "";
            string UL_CIS = "";
            string cWhere = "";
            // A maximum of 0 is accepted only when the table is really empty. AdresarPrazdny also
            // returns false on a query error, so that case aborts as well.
            iID_ADR = SQLMAX_ID_ADR();
            if (iID_ADR == 0 && !AdresarPrazdny())
            {
                OZT("Chyba pri zápise do ADRESAR", "iID_ADR = 0, zápis bude ukončený.");
                return "";
            }
            // Splits the street at its last space or dot, starting one character before the end.
            // For "Hlavna 12" (length 9), nPos goes to 8 ('1') and then to 7 (space). PRIEZV
            // becomes "12" and UL_CIS becomes "Hlavna".
            MENOX = pULICA;
            uint nPos = Len(MENOX);

            for (uint i = Len(MENOX); i >= 1; i--)
            {
                nPos--;
                if ((SubStr(MENOX, nPos, 1) == " ") || (SubStr(MENOX, nPos, 1) == ".") || (nPos == 0))
                {
                    break;
                }
                
            }

            // nPos reaches 0 for an empty street or one with no separator, and then both parts
            // stay empty.
            if (nPos == 0)
            {
                PRIEZV = "";
                MENOX = "";
            }
            else
            {
                PRIEZV = SubStr(MENOX, nPos + 1);
                UL_CIS = SubStr(MENOX, 1, nPos - 1);
            }
            // The duplicate check for kind 'P' matches ICO_ORG plus the first three characters of
            // both the name and the street. For kind 'F' it matches rodcis alone.
            if ((pDruh))
            {
                cWhere = "rtrim(ICO_ORG)='" + SqlText(pRC) + "' and left(nazfir1,3)='" + SqlText(Left(pPRIEZVISKO, 3)) + "' and left(ulica,3)='" + SqlText(Left(pULICA, 3)) + "'";
            }
            else
            {
                cWhere = "rtrim(rodcis)='" + SqlText(pRC) + "'";
            }

            // These diagnostics appear only in THINK mode or for the tester login.
            if (G_THINK || (Lower(SQL_KOD_LOGIN) == "tester"))
                OZT("THINK/tester-" + pRC + " hľadaj v Adresari", "select * from " + SQL_UCTZDROJ + ".dbo.ADRESAR where " + cWhere);

            iID_ADR1 = SelectValueNumeric(SQL_UCTZDROJ + ".dbo.ADRESAR", "id_adr", cWhere);
            // When a matching record exists, its id is returned and nothing is inserted.
            if (iID_ADR1 > 0)
            {
                if (G_THINK || (Lower(SQL_KOD_LOGIN) == "tester"))
                    OZT(pRC + " už existuje v Adresari-" + AllTrim(Str(iID_ADR1)), "select * from " + SQL_UCTZDROJ + ".dbo.ADRESAR where " + cWhere);
                return AllTrim(Str(iID_ADR1));
            }
            // The VALUES list is positional, so every item must stay in the table's column order.
            // Adding or removing one shifts every later column.
            qry = "INSERT INTO " + SQL_UCTZDROJ + ".dbo.ADRESAR ";
            qry += "Values(";
            qry += AllTrim(Str(iID_ADR + 1)) + ",";
            qry += "'" + (!pDruh ? "F" : "P") + "',";
            qry += "'',";
            qry += "'SK',";
            qry += "'',";
            qry += "'P',";
            qry += "'',";
            qry += "'" + SqlText(pPRIEZVISKO) + "',";
            qry += "'',";
            // With GDPR set to "ANO", street fields are written empty here and the street is kept
            // in KIRT.
            if (G_UCT_GDPR == "ANO")
                qry += "'',";
            else
                qry += "'" + SqlText(pULICA) + "',";
            // The postcode is split into its first three and last two characters. For example,
            // "81101" and "Nitra" give "811 01 Nitra".
            qry += "'" + SqlText(Left(pPSC, 3)) + " " + SqlText(Right(pPSC, 2)) + " " + SqlText(pMESTO) + "',";
            if (!pDruh)
                qry += "'" + SqlText(pPRIEZVISKO) + "',";
            else
                qry += "'',";
            qry += "'" + SqlText(pMENO) + "',";
            qry += "'',";
            if (!pDruh)
                qry += "'" + SqlText(pRC) + "',";
            else
                qry += "'',";
            qry += "'',";
            qry += "'" + SqlText(pTitul) + "',";
            qry += "'',";
            if (G_UCT_GDPR == "ANO")
                qry += "'',";
            else
                qry += "'" + SqlText(UL_CIS) + "',";
            qry += "'" + SqlText(PRIEZV) + "',";
            qry += "'',";
            qry += "'',";
            qry += "'" + SqlText(Left(pPSC, 3)) + " " + SqlText(Right(pPSC, 2)) + "',";
            qry += "'" + SqlText(pMESTO) + "',";
            qry += "'',";
            qry += "'', ";
            qry += "'',";
            qry += "'',";
            qry += "'',";
            qry += "'',";
            qry += "'',";
            if (pDruh)
                qry += "'" + SqlText(pRC) + "',";
            else
                qry += "'',";
            qry += "'" + SqlText(pDICO) + "',";
            qry += "'',";
            qry += "'',";
            qry += "'" + SqlText(pFAX) + "',";
            // The phone number is padded to 20 characters by leftJustify before it is escaped.
            qry += "'" + SqlText(leftJustify(pTEL, 20)) + "',";
            qry += "'" + SqlText(pemail) + "',";
            qry += "'" + SqlText(pPOZN) + "',";
            qry += "'" + SqlText(pB_UCET) + "',";
            qry += "'',";
            qry += "'',";
            qry += "'',";
            qry += "'DaP',";
            qry += "'" + SqlText(pDoplnil) + "',";
            qry += "'',";
            qry += "'',";
            qry += "'',";
            // pRODCIS goes in unquoted, as a number formatted by Str.
            qry += Str(pRODCIS) + ",";
            qry += "0,";
            qry += "'',";
            qry += "'')";

            // If execution fails, the insert is rolled back and "" is returned before KIRT is
            // touched.
            if (!(Send(Global.Functions.oShellOkno, "StmtExec", qry)))
            {
                Send(Global.Functions.oShellOkno, "Rollback");
                return "";
            }

            Send(Global.Functions.oShellOkno, "Commit");

            if (G_THINK || (Lower(SQL_KOD_LOGIN) == "tester"))
                OZT("THINK/tester-INSERT INTO SAMONEUR.DBO.ADRESAR", qry);

            // The KIRT key is the new id times three; for example, id 41 gives 123.
            // HladajAdresyNazov joins on k.kiri=a.id_adr*3. The ADRESAR row is already committed
            // when this insert runs, so a failure here does not undo it.
            if (G_UCT_GDPR == "ANO")
            {
                qry = "INSERT INTO " + SQL_UCTZDROJ + ".dbo.KIRT Values(";
                qry += Str((iID_ADR + 1) * 3) + ",";
                qry += "'" + SqlText(pULICA) + "',";
                qry += "'" + SqlText(UL_CIS) + "')";

                if (!(Send(Global.Functions.oShellOkno, "StmtExec", qry)))
                {
                    Send(Global.Functions.oShellOkno, "Rollback");
                    return "";
                }
                Send(Global.Functions.oShellOkno, "Commit");
            }

            // Returns the id that was used in the INSERT, not a value read back from the table.
            return AllTrim(Str(iID_ADR + 1));

        }

        /// <summary>
        /// Returns the highest ID_ADR read through oSpojenie1. It returns 0 on a query error or
        /// when no rows come back, so callers need AdresarPrazdny to tell 0 apart from an empty
        /// table.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual SQLMAX_ID_ADR(params __Usual[] x)
        {

            VO.SQLSelect osqlMDPOHLAD ;
            string q;

            q = "Select hodn=max(ID_ADR) from "+ SQL_UCTZDROJ + ".dbo.ADRESAR";

            osqlMDPOHLAD = new VO.SQLSelect(q, Global.Functions.oSpojenie1);
            (osqlMDPOHLAD).Execute();

            if ((ShowSelError_xide(false, false, osqlMDPOHLAD) == false))
                return 0;
            // BoF and EoF both being true means no rows. The cursor is closed before returning.
            if (((bool)osqlMDPOHLAD.EoF && (bool)osqlMDPOHLAD.BoF))
            {
                ((VO.DataServer)osqlMDPOHLAD).Close();
                return 0;
            }
            var output = ((int)osqlMDPOHLAD.FieldGet("hodn"));
            ((VO.DataServer)osqlMDPOHLAD).Close();
            
            return output;
            
        }

        /// <summary>
        /// Returns true when at least one row's ICO, trimmed on both sides, equals pICO. It returns
        /// false on a query error or when nothing matches; the no-match case also shows "EOF" with
        /// the query text.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pICO" })]
        public static __Usual HladajAdresy(params __Usual[] x)
        {
            int argCount = x == null ? 0 : x.Length;
            var pICO = argCount < 1 ? __Usual._NIL : x[0];
            VO.SQLSelect osqlMDZamestnanecAp;
            string q;

            q = "Select * from " + SQL_UCTZDROJ + ".dbo.adresar where rtrim(ltrim(ico))='" + SqlText(pICO) + "'";

            osqlMDZamestnanecAp = new VO.SQLSelect(q, Global.Functions.oSpojenie1);
            (osqlMDZamestnanecAp).Execute();
            if ((ShowSelError_xide(false, false, osqlMDZamestnanecAp) == false))
                return false;

            if (((bool)osqlMDZamestnanecAp.BoF && (bool)osqlMDZamestnanecAp.EoF))
            {
                osqlMDZamestnanecAp.Close();
                OZT("EOF", q);
                return false;
            }

            osqlMDZamestnanecAp.Close();

            return true;
        }

        /// <summary>
        /// Searches nazfir1 for pNazov as a substring. When rows are found it shows them in an
        /// AdresyOkno for the user to pick from and returns that window's P_RET. It returns "" on a
        /// query error or when nothing matches.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pNazov" })]
        public static __Usual HladajAdresyNazov(params __Usual[] x)
        {
            int argCount = x == null ? 0 : x.Length;
            var pNazov = argCount < 1 ? __Usual._NIL : x[0];
            VO.SQLSelect osqlMDZamestnanecAp;
            object AdresyOknoX;
            string q;

            if (G_UCT_GDPR == "ANO")
            {
                // With GDPR set to "ANO", each address row is paired with its KIRT row through the
                // id-times-three key written by InsertAdresar.
                q = "Select * from " + SQL_UCTZDROJ + ".dbo.adresar a," + SQL_UCTZDROJ + ".dbo.KIRT k where nazfir1 like '%" + SqlText(pNazov) + "%'";
                q = q+" and k.kiri=a.id_adr*3";
            }
            else
                q = "Select * from " + SQL_UCTZDROJ + ".dbo.adresar where nazfir1 like '%" + SqlText(pNazov) + "%'";

            osqlMDZamestnanecAp = new VO.SQLSelect(q, Global.Functions.oSpojenie1);
            (osqlMDZamestnanecAp).Execute();
            if ((ShowSelError_xide(false, false, osqlMDZamestnanecAp) == false))
                return "";

            if (((bool)osqlMDZamestnanecAp.BoF && (bool)osqlMDZamestnanecAp.EoF))
            {
                osqlMDZamestnanecAp.Close();
                return "";
            }
            else
            {
                // The window gets its columns first and then list boxes filled from the open
                // result set. That result set is closed only after show returns.
                AdresyOknoX = new AdresyOkno(Global.Functions.oShellOkno);
                Send(AdresyOknoX, "PridajColumnAdresy");
                Send(AdresyOknoX, "PridajListBoxy", osqlMDZamestnanecAp);
                IVarPut(AdresyOknoX, "Origin", new VO.Point(5, 20));
                IVarPut(AdresyOknoX, "caption", IVarGet(AdresyOknoX, "caption") + "  " + q);
                Send(AdresyOknoX, "show");


                osqlMDZamestnanecAp.Close();
                // P_RET is read from the window after it has been shown; its value is whatever the
                // window set.
                return IVarGet(AdresyOknoX, "P_RET");
            }
        }

        /// <summary>
        /// Returns true only when count(*) is 0. A query error returns false, which InsertAdresar
        /// treats as a non-empty table.
        /// </summary>
        private static bool AdresarPrazdny()
        {
            VO.SQLSelect osqlPocet = new VO.SQLSelect("Select hodn=count(*) from " + SQL_UCTZDROJ + ".dbo.ADRESAR", Global.Functions.oSpojenie1);
            (osqlPocet).Execute();
            if ((ShowSelError_xide(false, false, osqlPocet) == false))
                return false;
            bool prazdny = ((int)osqlPocet.FieldGet("hodn")) == 0;
            ((VO.DataServer)osqlPocet).Close();
            return prazdny;
        }

        /// <summary>
        /// Doubles single quotes in strings so the value can sit inside '...' literals. Values that
        /// are not strings come back unchanged. For example, O'Neil becomes O''Neil.
        /// </summary>
        private static __Usual SqlText(__Usual value)
        {
            if (IsString(value))
                return ((string)value).Replace("'", "''");
            return value;
        }
    }
}
