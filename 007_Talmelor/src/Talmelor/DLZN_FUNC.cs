/*
 * Registers a record in the R_SPIS table and an entry in R_SPIS_INDEX in the database named by
 * G_POSTA_DATABAZA, and adds amounts to numbered global running totals. Insert_R_Spis first calls
 * Zisti_Reg_plan_id, which returns a REG_PLAN ID and also writes extra values back into the
 * argument array it was given. It then inserts one positional R_SPIS row keyed by a timestamp
 * string and passes that key to INSERT_R_SPIS_WORKFLOW. NAPLN_R_SPIS_INDEX inserts an index row
 * only when a matching row is not already there. Each insert runs through StmtExec on oShellOkno;
 * on failure the code calls Rollback and logs the statement with OZT.
 */
using System;
using XSharp;
using System.Windows.Forms;
using Utilities;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Utilities.Functions;

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// Makes sure R_SPIS_INDEX has a row for this ICO, ID_SPIS and year. Returns false only
        /// when the existence query reports an error or the insert fails. Every skip case and every
        /// success returns true, so a caller can treat true as "nothing went wrong".
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "ROK_DENNIK", "ID_SPIS", "ODOSLANE_KTO", "SMER_POSTY", "ODOSLANE_ORGSTR1", "ODOSLANE_ORGSTR2", "PRIDELENE_KOMU", "PRIDELENE_ORGSTR1", "PRIDELENE_ORGSTR2" })]
        public static __Usual NAPLN_R_SPIS_INDEX(params __Usual[] x)
        {
            // Clipper-style arguments: a missing trailing argument becomes NIL rather than causing
            // an index error, so callers may pass fewer than nine values.
            int __arg_count = x == null ? 0 : x.Length;
            __Usual U_ROK_DENNIK = __arg_count < 1 ? __Usual._NIL : x[0];
            __Usual U_ID_SPIS = __arg_count < 2 ? __Usual._NIL : x[1];
            __Usual U_ODOSLANE_KTO = __arg_count < 3 ? __Usual._NIL : x[2];
            __Usual U_SMER_POSTY = __arg_count < 4 ? __Usual._NIL : x[3];
            __Usual U_ODOSLANE_ORGSTR1 = __arg_count < 5 ? __Usual._NIL : x[4];
            __Usual U_ODOSLANE_ORGSTR2 = __arg_count < 6 ? __Usual._NIL : x[5];
            __Usual U_PRIDELENE_KOMU = __arg_count < 7 ? __Usual._NIL : x[6];
            __Usual U_PRIDELENE_ORGSTR1 = __arg_count < 8 ? __Usual._NIL : x[7];
            __Usual U_PRIDELENE_ORGSTR2 = __arg_count < 9 ? __Usual._NIL : x[8];

            string L_ICO = "";
            string L_ID_SPIS = "";
            int L_ROK = 0;
            string L_cS2 = "";

            // The year is read before the ID check, so U_ROK_DENNIK must be convertible to int
            // even on calls that return early.
            L_ROK = (int)U_ROK_DENNIK;
            object oSelect;

            // With no ID_SPIS there is nothing to index, and that counts as success rather than as
            // an error.
            if (Empty(U_ID_SPIS))
            {
                return true;
            }
            L_ID_SPIS = (string)U_ID_SPIS ;

            // For direction "D", the sender in ODOSLANE_KTO becomes the ICO, but only when both
            // sender org-structure fields are empty. An entry that names an org unit is not
            // indexed under an ICO.
            if (!Empty(U_ODOSLANE_KTO) && __Usual.__InexactEquals(U_SMER_POSTY, "D") &&
                 Empty(U_ODOSLANE_ORGSTR1) && Empty(U_ODOSLANE_ORGSTR2))
            {
                L_ICO = AllTrim((string)U_ODOSLANE_KTO);
            }
            // For direction "O", the assignee in PRIDELENE_KOMU is used under the same empty
            // org-structure rule. This check runs second, so if both conditions were ever true,
            // the assignee would win.
            if (!Empty(U_PRIDELENE_KOMU) && __Usual.__InexactEquals(U_SMER_POSTY, "O") &&
                Empty(U_PRIDELENE_ORGSTR1) && Empty(U_PRIDELENE_ORGSTR2))
            {
                L_ICO = AllTrim((string)U_PRIDELENE_KOMU);
            }
            // When no ICO was chosen (for example, direction "D" with ODOSLANE_ORGSTR1 filled) or
            // the year is 0, the method returns true without touching the database.
            if (Empty(L_ID_SPIS) || Empty(L_ICO) || L_ROK == 0)
            {
                return true;
            }

            // The existence check compares ltrim(ICO), so a stored value with leading spaces still
            // matches the trimmed L_ICO. Doubling single quotes keeps a value such as O'Neil
            // (written O''Neil) inside its SQL literal.
            L_cS2 = "SELECT ICO FROM "+Global.Functions.G_POSTA_DATABAZA+".DBO.R_SPIS_INDEX " ; 
            L_cS2 += "WHERE ltrim(ICO) = '" + L_ICO.Replace("'", "''") + "' AND " ; 
            L_cS2 += "ID_SPIS = '" + L_ID_SPIS.Replace("'", "''") + "' AND " ;
            // The year in the query comes from U_ROK_DENNIK through Str and AllTrim, and the
            // insert below uses L_ROK. Both come from the same argument.
            L_cS2 += "ROK = " + AllTrim(Str(U_ROK_DENNIK)) ;       										

            oSelect = new VO.SQLSelect(L_cS2, Global.Functions.oSpojenie1);
            Send(oSelect, "execute");
            // If ShowSelError_xide reports a query error, the method returns false and the insert
            // is not attempted.
            if (!(bool)ShowSelError_xide(false, false, new __Usual(oSelect)))
            {
                return false;
            }
            else
            {
                // A result that is both at EOF and at BOF is empty, so no row exists for this ICO,
                // ID_SPIS and year, and one is inserted.
                if ((bool)IVarGet(oSelect, "EOF") && (bool)IVarGet(oSelect, "BOF"))
                {
                    L_cS2 = "INSERT INTO "+Global.Functions.G_POSTA_DATABAZA+".DBO.R_SPIS_INDEX VALUES(";
                    L_cS2 += "'"+L_ICO.Replace("'", "''") + "','" + L_ID_SPIS.Replace("'", "''") + "'," + AllTrim(Str(L_ROK)) + ")";

                    // The positional VALUES list holds ICO, ID_SPIS, ROK in that order, so it
                    // depends on the table having exactly these three columns in this order.
                    if (!(bool)Send(Global.Functions.oShellOkno, "StmtExec", L_cS2))
                    {
                        Send(Global.Functions.oShellOkno, "Rollback");
                        OZT("NAPLN_R_SPIS_INDEX", L_cS2);
                        return false;

                    }
                   
                }
                else
                {
                    // A matching row already exists, so nothing is inserted and repeated calls
                    // with the same values cause no duplicates.
                    Send(oSelect, "close");
                    oSelect =  null;
                    return true;
                }
            }

            // Reached after a successful insert.
            return true;


        }

        /// <summary>
        /// Creates one R_SPIS row and returns its timestamp key as a string, or an empty string
        /// when the insert or the workflow step fails. Callers can test the result with Empty.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pKod_dennik", "pRok_dennik", "pVEC", "pPovodca", "pPovodcaPopis", "pZalozil", "pZalozilPopis", "pZalozilorgstr1", "pZalozilorgstr2", "pReg_plan_id" })]
        public static __Usual Insert_R_Spis(params __Usual[] x)
        {
            
            // Missing trailing arguments become NIL. SqlText passes a non-string NIL through
            // unchanged into the concatenated SQL.
            int __arg_count = x == null ? 0 : x.Length;
            __Usual U_pKod_dennik = __arg_count < 1 ? __Usual._NIL : x[0];
            __Usual U_pRok_dennik = __arg_count < 2 ? __Usual._NIL : x[1];
            __Usual U_pVEC = __arg_count < 3 ? __Usual._NIL : x[2];
            __Usual U_pPovodca = __arg_count < 4 ? __Usual._NIL : x[3];
            __Usual U_pPovodcaPopis = __arg_count < 5 ? __Usual._NIL : x[4];
            __Usual U_pZalozil = __arg_count < 6 ? __Usual._NIL : x[5];
            __Usual U_pZalozilPopis = __arg_count < 7 ? __Usual._NIL : x[6];
            __Usual U_pZalozilorgstr1 = __arg_count < 8 ? __Usual._NIL : x[7];
            __Usual U_pZalozilorgstr2 = __arg_count < 9 ? __Usual._NIL : x[8];
            __Usual U_pReg_plan_id = __arg_count < 10 ? __Usual._NIL : x[9];

            string L_cS = "";
            string L_cTS = "";
            string L_colsTypZal = "";
            string L_cVypzamestnanec = "";
            string L_cPovodcaPopis = "";
            string L_cTypZalOdoslane = "";
            string L_cTypZal = "";
            string L_colsNazevTZal = "";
            string L_cVecPopis = "";
            int L_cRok_spisu = 0;
            int L_cCislo_spisu = 0;
            int L_ncisMax = 0;
            string L_ckn_zasilky = "";
            string L_cPid_organicacni_struktury = "";
            string nRok = "";
            string L_cReg_plan_id = "";

            // Zisti_Reg_plan_id receives this array as its params array and writes into elements 1
            // to 3 in its finally block. This lets the array carry values back to the caller as if
            // they were by-reference arguments.
            __Usual[] L_aRegPlan = new __Usual[] { U_pReg_plan_id, L_ncisMax, L_ckn_zasilky, "" };
            __Usual L_uRegPlanId = Zisti_Reg_plan_id(L_aRegPlan);
            // After the call, element 1 holds G_RODCIS and element 2 holds G_INDKS[0], copied
            // there by Zisti_Reg_plan_id. Element 3 (the REG_PLAN Znacka) is not read back here.
            L_ncisMax = (int)L_aRegPlan[1];
            L_ckn_zasilky = (string)L_aRegPlan[2];
            L_cReg_plan_id = (string)L_uRegPlanId;

            // The timestamp string is both the first column of the new row and the return value.
            // INSERT_R_SPIS_WORKFLOW also receives it as the ID, so all three must stay the same
            // value.
            nRok = (string)(ZistiTimeStamp());
            // VALUES is positional with no column list. Each appended value must stay in the
            // table's column order, and adding or removing a line shifts every later column.
            L_cS = "INSERT INTO "+(Global.Functions.G_POSTA_DATABAZA)+ ".dbo.R_SPIS " ; 
            L_cS += "Values(";
            L_cS += "'"+nRok+"',";
            L_cS += "'',";
            // L_cRok_spisu and L_cCislo_spisu are never assigned after initialisation, so both
            // columns are inserted as zero.
            L_cS += Str(L_cRok_spisu) + ",";
            L_cS += Str(L_cCislo_spisu) + ",";
            L_cS += "'" + SqlText(U_pKod_dennik) + "'" + ",";
            L_cS += Str(U_pRok_dennik) + ",";
            L_cS += "'" + SqlText(U_pVEC) + "'" + ",";
            L_cS += "'" + AllTrim(L_cVecPopis) + "'" + ",";
            L_cS += "'',";
            L_cS += "'',";
            L_cS += "'" + SqlText(U_pPovodca) + "'" + ",";
            L_cS += "'" + SqlText(U_pPovodcaPopis) + "'" + ",";
            L_cS += "getdate(),";
            L_cS += "'" + SqlText(U_pZalozilorgstr1) + "'" + ",";
            L_cS += "'" + SqlText(U_pZalozilorgstr2) + "'" + ",";
            L_cS += "'" + SqlText(U_pZalozil) + "'" + ",";
            L_cS += "'" + SqlText(U_pZalozilPopis) + "'" + ",";
            // The new record starts with the fixed status text "OTV".
            L_cS += "'" + AllTrim((string)"OTV") + "'" + ",";
            L_cS += "'" + SqlText(U_pZalozilorgstr1) + "'" + ",";
            L_cS += "'" + SqlText(U_pZalozilorgstr2) + "'" + ",";
            L_cS += "'" + SqlText(U_pZalozil) + "'" + ",";
            L_cS += "'" + SqlText(U_pZalozilPopis) + "'" + ",";
            // The Space(10) literals store ten blanks, not empty strings, in their columns.
            L_cS += "'" + Space(10) + "'" + ",";
            L_cS += "'" + AllTrim(L_cVypzamestnanec) + "'" + ",";
            L_cS += "'" + Space(10) + "'" + ",";
            L_cS += "'" + AllTrim(L_cPovodcaPopis) + "'" + ",";
            L_cS += "'" + Space(10) + "'" + ",";
            L_cS += "'',";
            L_cS += "'',";
            L_cS += "'',";
            L_cS += "'',";
            L_cS += "'',";
            L_cS += "'" + SqlText(U_pZalozilorgstr1) + "'" + ",";
            L_cS += "'" + SqlText(U_pZalozilorgstr2) + "'" + ",";
            L_cS += "'" + SqlText(U_pZalozilPopis) + "'" + ",";
            // This is the REG_PLAN ID from Zisti_Reg_plan_id. It is trimmed here but not passed
            // through SqlText.
            L_cS += "'" + AllTrim(L_cReg_plan_id) + "'" + ",";
            L_cS += "'" + Space(10) + "'" + ",";
            L_cS += "'" + AllTrim(L_colsNazevTZal) + "'" + ",";
            L_cS += "'" + Space(10) + "'" + ",";
            L_cS += "'" + Space(10) + "'" + ",";
            L_cS += "'" + AllTrim(L_cTypZalOdoslane) + "'" + ",";
            L_cS += "'" + Space(10) + "'" + ",";
            L_cS += "'" + AllTrim(L_cTypZal) + "'" + ",";
            L_cS += "'" + AllTrim(L_cTS) + "'" + ",";
            // L_ncisMax holds whatever Zisti_Reg_plan_id wrote into element 1, which is G_RODCIS
            // cast to int.
            L_cS += Str(L_ncisMax) + ",";
            L_cS += "'" + AllTrim(L_ckn_zasilky) + "'" + ",";
            L_cS += "'" + AllTrim(L_colsTypZal) + "'" + ",";
            L_cS += "'" + AllTrim(L_cPid_organicacni_struktury) + "'";
            // When G_R_ZAZNAM_ID_DS is set, two extra empty columns are appended, so the value
            // count matches a table layout with two more columns.
            if (Global.Functions.G_R_ZAZNAM_ID_DS)
            {
                L_cS += ",'','')";
            }
            else
            {
                L_cS += ")";
            }

            // A failed insert rolls back through oShellOkno and logs the full statement, so the
            // caller gets an empty string instead of a key.
            if (!(bool)Send(Global.Functions.oShellOkno, "StmtExec", L_cS))
            {
                Send(Global.Functions.oShellOkno, "Rollback");
                OZT("Chyba pri zápise spisu do pošty", L_cS);
                return "";
            }

            // The workflow call runs only after the R_SPIS insert succeeds, and a false result
            // also makes the method return an empty string.
            if (!(bool)INSERT_R_SPIS_WORKFLOW("Otvorenie spisu", nRok))
            {
                return "";
            }



            return nRok;

        }

        /// <summary>
        /// Doubles single quotes so that a string value can sit inside a '...' SQL literal, for
        /// example ab'c becomes ab''c. Non-string values, NIL included, are returned unchanged.
        /// </summary>
        private static __Usual SqlText(__Usual value)
        {
            // The null check keeps Replace from being called on a null string.
            if (XSharp.RT.Functions.IsString(value) && (string)value != null)
            {
                return ((string)value).Replace("'", "''");
            }
            return value;
        }

        /// <summary>
        /// Receives a change description and the R_SPIS key from Insert_R_Spis.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "sPOPIS_ZMENY", "sID_SPIS" })]
        public static __Usual INSERT_R_SPIS_WORKFLOW(params __Usual[] x)
        {

            int __arg_count = x == null ? 0 : x.Length;
            __Usual U_sPOPIS_ZMENY = __arg_count < 1 ? __Usual._NIL : x[0];
            __Usual U_sID_SPIS = __arg_count < 2 ? __Usual._NIL : x[1];

            
            // Returns true without using its arguments, so Insert_R_Spis always continues to
            // return its timestamp key after a successful insert.
            return true;

        }
        /// <summary>
        /// Finds the REG_PLAN ID for a new record and returns it as a string. It also sets the
        /// caller's array elements 1 to 3 to G_RODCIS, G_INDKS[0] and the Znacka of the chosen
        /// plan.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pREG_PLAN_ID", "DAN_RODCIS", "DAN_KS", "REG_PLAN_ZNACKA" })]
        public static __Usual Zisti_Reg_plan_id(params __Usual[] x)
        {
            
            int __arg_count = x == null ? 0 : x.Length;
            __Usual L_pREG_PLAN_ID = __arg_count < 1 ? __Usual._NIL : x[0];
            __Usual DAN_RODCIS = __arg_count < 2 ? __Usual._NIL : x[1];
            __Usual DAN_KS = __arg_count < 3 ? __Usual._NIL : x[2];
            __Usual U_REG_PLAN_ZNACKA = __arg_count < 4 ? __Usual._NIL : x[3];

            string cId,cRod;
            try {
                cId = "";
                cRod = "";

                // Under G_DANZNEHN, the format text is chosen by G_ROZDEL from four fixed cases.
                // Any other G_ROZDEL value leaves cRod empty, so the lookup below searches for an
                // empty format.
                if (Global.Functions.G_DANZNEHN)
                {
                    if (Global.Functions.G_ROZDEL == 2)
                    {
                        cRod = "byt";
                    }
                    else if (Global.Functions.G_ROZDEL == 31)
                    {
                        cRod = "pes";
                    }
                    else if (Global.Functions.G_ROZDEL == 23)
                    {
                        cRod = "autpred";
                    }
                    else if (Global.Functions.G_ROZDEL == 24)
                    {
                        cRod = "autnevyh";
                    }
                }
                else
                {
                    // Otherwise the format comes from element [0] of G_FORMAT_BEZ_ROK.
                    cRod = (string)Global.Functions.G_FORMAT_BEZ_ROK[0];
                }
                // The ID is read from cispristup_opbk when G_OPBK is "OPBK" and from cispristup
                // otherwise, filtered by the current year G_ROK and the chosen format.
                cId = AllTrim((string)SelectValueString((Global.Functions.G_OPBK == "OPBK" ? "cispristup_opbk" : "cispristup"), "reg_plan_id", "a_rok='" + Global.Functions.G_ROK + "' and format='" + SqlText(cRod) + "'"));

                // When an ID is found, its Znacka is read from R_REG_PLAN so it can be copied back
                // through element 3.
                if (!Empty(cId))
                {
                    U_REG_PLAN_ZNACKA = AllTrim((string)SelectValueString((Global.Functions.G_POSTA_DATABAZA + ".dbo.R_REG_PLAN"), "Znacka", "ID='" + SqlText(cId) + "'"));
                }
                else
                {
                    // When no ID is configured for the format, the method logs it through OZT and
                    // falls back to the R_REG_PLAN row whose Znacka is "--". It can still return
                    // an empty ID if that row does not exist either.
                    OZT("Formát:" + Global.Functions.G_FORMAT_BEZ_ROK[0], "Nenastavené  REG_PLAN_ID pre nový spis ");
                    U_REG_PLAN_ZNACKA = "--";
                    cId = AllTrim((string)SelectValueString((Global.Functions.G_POSTA_DATABAZA + ".dbo.R_REG_PLAN"), "ID", "Znacka='" + U_REG_PLAN_ZNACKA + "'"));
                }



                // For one specific G_VERSION value and the two listed formats, the lookup result
                // is discarded and the caller's pREG_PLAN_ID is returned instead.
                if (((string)Global.Functions.G_VERSION == "ValbeMex") && ((Global.Functions.G_FORMAT_BEZ_ROK[0] == "ZMLUVYNAJB") || __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ZMLUVYGO")))
                { // nasazenie identov z nakup.modulu
                    // ak som tu nic nezmenil vrat nazad
                    cId = (string)L_pREG_PLAN_ID;
                }

                // cez inkrementacny identif. - neplati volaj toto len preto aby som naplnil premenne
                DAN_RODCIS = Global.Functions.G_RODCIS;
                // These two values are set from globals on every successful path, whatever ID was
                // chosen.
                DAN_KS = Global.Functions.G_INDKS[0];

                // The finally block below still runs after this return, so the copied-back values
                // are written before the caller resumes.
                return cId;
            } finally {
                // Each write-back is guarded by the argument count, so a shorter array is never
                // written past its end. The writes also run when the body throws, in which case
                // unset locals keep their original argument values.
                if (__arg_count >= 2)
                {
                    x[1] = DAN_RODCIS;
                }
                if (__arg_count >= 3)
                {
                    x[2] = DAN_KS;
                }
                if (__arg_count >= 4)
                {
                    x[3] = U_REG_PLAN_ZNACKA;
                }
            }
        }


        /// <summary>
        /// Adds n_suma to the global total selected by the text key CisloPreSumu and returns NIL.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "CisloPreSumu", "n_suma" })]
        public static __Usual CreateSuma(params __Usual[] x)
        {
            

            int __arg_count = x == null ? 0 : x.Length;
            __Usual U_CisloPreSumu = __arg_count < 1 ? __Usual._NIL : x[0];
            __Usual U_n_suma = __arg_count < 2 ? __Usual._NIL : x[1];

            // Keys "1" to "50" select G_s1 to G_s50. Any other text, such as "0" or "51", changes
            // nothing. The key is compared as a string, so a numeric 3 is not the same as "3".
            if ((string)U_CisloPreSumu == "1") {
                Global.Functions.G_s1 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "2") {
                Global.Functions.G_s2 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "3") {
                Global.Functions.G_s3 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "4") {
                Global.Functions.G_s4 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "5") {
                Global.Functions.G_s5 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "6") {
                Global.Functions.G_s6 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "7") {
                Global.Functions.G_s7 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "8") {
                Global.Functions.G_s8 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "9") {
                Global.Functions.G_s9 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "10") {
                Global.Functions.G_s10 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "11") {
                Global.Functions.G_s11 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "12") {
                Global.Functions.G_s12 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "13") {
                Global.Functions.G_s13 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "14") {
                Global.Functions.G_s14 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "15") {
                Global.Functions.G_s15 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "16") {
                Global.Functions.G_s16 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "17") {
                Global.Functions.G_s17 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "18") {
                Global.Functions.G_s18 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "19") {
                Global.Functions.G_s19 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "20") {
                Global.Functions.G_s20 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "21") {
                Global.Functions.G_s21 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "22") {
                Global.Functions.G_s22 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "23") {
                Global.Functions.G_s23 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "24") {
                Global.Functions.G_s24 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "25") {
                Global.Functions.G_s25 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "26") {
                Global.Functions.G_s26 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "27") {
                Global.Functions.G_s27 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "28") {
                Global.Functions.G_s28 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "29") {
                Global.Functions.G_s29 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "30") {
                Global.Functions.G_s30 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "31") {
                Global.Functions.G_s31 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "32") {
                Global.Functions.G_s32 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "33") {
                Global.Functions.G_s33 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "34") {
                Global.Functions.G_s34 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "35") {
                Global.Functions.G_s35 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "36") {
                Global.Functions.G_s36 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "37") {
                Global.Functions.G_s37 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "38") {
                Global.Functions.G_s38 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "39") {
                Global.Functions.G_s39 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "40") {
                Global.Functions.G_s40 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "41") {
                Global.Functions.G_s41 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "42") {
                Global.Functions.G_s42 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "43") {
                Global.Functions.G_s43 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "44") {
                Global.Functions.G_s44 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "45") {
                Global.Functions.G_s45 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "46") {
                Global.Functions.G_s46 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "47") {
                Global.Functions.G_s47 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "48") {
                Global.Functions.G_s48 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "49") {
                Global.Functions.G_s49 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "50") {
                Global.Functions.G_s50 += (__Float)U_n_suma;
            } 

            // Keys "1" to "10" also add to G_m1 to G_m10. For example, ("3", 12.5) adds 12.5 to
            // both G_s3 and G_m3, while ("25", 4) adds 4 only to G_s25.
            if ((string)U_CisloPreSumu == "1") {
                Global.Functions.G_m1 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "2") {
                Global.Functions.G_m2 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "3") {
                Global.Functions.G_m3 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "4") {
                Global.Functions.G_m4 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "5") {
                Global.Functions.G_m5 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "6") {
                Global.Functions.G_m6 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "7") {
                Global.Functions.G_m7 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "8") {
                Global.Functions.G_m8 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "9") {
                Global.Functions.G_m9 += (__Float)U_n_suma;
            } else  if ((string)U_CisloPreSumu == "10") {
                Global.Functions.G_m10 += (__Float)U_n_suma;
            }
            // Callers get no result and observe the change only through the globals.
            return __Usual._NIL;
        }



    }
}
