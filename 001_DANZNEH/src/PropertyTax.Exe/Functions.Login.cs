/*
 * Opens the program's two ODBC connections, and reads one switch from the program's ini settings.
 * SQL_CONNECT_POPL may show a login dialog first. It then connects oSpojenie with autocommit off,
 * letting the driver complete missing details. Next it reads the resulting user, data source and
 * password back from oSpojenie to connect oSpojenie1 read-only with autocommit on and no prompt.
 * When the DSN name differs from SQL_DATABAZA, both connections are switched with "use".
 * VybEnableTlaclib looks up an ini path and sets G_EnableTlaclib from its EnableTlaclib parameter.
 */
using XSharp;
using System.Runtime.CompilerServices;

namespace PropertyTax.Exe
{
    public static partial class Functions
    {
        /// <summary>
        /// ODBC connection attribute and value codes passed to SetConnectOption, AccessMode and
        /// DriverConnect below.
        /// </summary>
        private const int SQL_AUTOCOMMIT = 102;
        private const int SQL_AUTOCOMMIT_OFF = 0;
        private const int SQL_AUTOCOMMIT_ON = 1;
        private const uint SQL_MODE_READ_ONLY = 1;
        private const int SQL_DRIVER_NOPROMPT = 0;
        private const int SQL_DRIVER_COMPLETE = 1;

        /// <summary>
        /// Returns true when both connections are open. Returns false if the login is not confirmed
        /// or either connection or the second "use" fails. Each failure is reported through OZT
        /// before returning. It reads and rewrites shared globals, including SQL_KOD,
        /// SQL_ODBC_ZDROJ and CCODE.
        /// </summary>
        public static XSharp.__Usual SQL_CONNECT_POPL(params XSharp.__Usual[] args)
        {
            string cPripojenie = "";

            // The login dialog is only considered when no password is known yet but a DSN is
            // configured.
            if (XSharp.RT.Functions.Len(Global.Functions.SQL_HESLO) == 0 && XSharp.RT.Functions.Len(Global.Functions.SQL_ODBC_ZDROJ) != 0)
            {
                SQL_LOGIN oLogin = new SQL_LOGIN(Global.Functions.oShellOkno);
                // GBezLogin suppresses the dialog once and is cleared, so a later call will show
                // it again.
                if (Global.Functions.GBezLogin)
                {
                    Global.Functions.GBezLogin = false;
                }
                else
                {
                    oLogin.Show();
                }
                // CCODE must equal "OK" after the dialog, or already before it when the dialog was
                // skipped; otherwise nothing is connected.
                if (Global.Functions.CCODE != "OK")
                {
                    return false;
                }
            }

            // A single-space password is treated as empty.
            if (Global.Functions.SQL_HESLO == " ")
            {
                Global.Functions.SQL_HESLO = "";
            }

            // Options are set before DriverConnect so that they apply to the connections about to
            // be opened.
            XSharp.RT.Functions.Send(Global.Functions.oSpojenie, "SetConnectOption", SQL_AUTOCOMMIT, SQL_AUTOCOMMIT_OFF);

            XSharp.RT.Functions.Send(Global.Functions.oSpojenie1, "SetConnectOption", SQL_AUTOCOMMIT, SQL_AUTOCOMMIT_ON);
            XSharp.RT.Functions.IVarPut(Global.Functions.oSpojenie1, "AccessMode", SQL_MODE_READ_ONLY);

            if (XSharp.RT.Functions.Len(Global.Functions.SQL_ODBC_ZDROJ) != 0)
            {
                cPripojenie += "DSN=" + Global.Functions.SQL_ODBC_ZDROJ;
            }

            // Owner mode replaces both user and password with the GFenrevia credentials. For
            // example, DSN "X" gives "DSN=X;UID=u;PWD=p".
            if (Global.Functions.GFenreviaOwner)
            {
                cPripojenie += ";UID=" + Global.Functions.GFenreviaUser;
            }
            else
            {
                if (XSharp.RT.Functions.Len(Global.Functions.SQL_KOD) != 0)
                {
                    cPripojenie += ";UID=" + Global.Functions.SQL_KOD;
                }
            }
            if (Global.Functions.GFenreviaOwner)
            {
                cPripojenie += ";PWD=" + Global.Functions.GFenreviaPassword;
            }
            else
            {
                // The password is sent empty when G_KontrolaHesla is "iba_kody" or when the
                // lowercased SQL_KOD matches the fixed code.
                if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_KontrolaHesla, "iba_kody") || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.SQL_KOD), "welnozo"))
                {
                    cPripojenie += ";PWD=";
                }
                else
                {
                    cPripojenie += ";PWD=" + Global.Functions.SQL_HESLO;
                }
            }

            // SQL_DRIVER_COMPLETE lets the driver ask for details missing from cPripojenie, so the
            // final user and source can differ from what was passed in.
            XSharp.RT.Functions.Send(Global.Functions.oSpojenie, "DriverConnect", XSharp.__Usual._NIL, SQL_DRIVER_COMPLETE, cPripojenie);
            if (!XSharp.RT.Functions.IsNil(XSharp.RT.Functions.IVarGet(Global.Functions.oSpojenie, "ERRINFO")))
            {
                // ";PWD=" is always appended above, so the logged text is the string cut just
                // before the password part.
                Utilities.Functions.OZT("Chyba pripojenia oSpojenie", cPripojenie.Substring(0, cPripojenie.IndexOf(";PWD=")));
                return false;
            }

            // A differing DSN name means the connection does not open SQL_DATABAZA by itself, so
            // it is selected with "use".
            if (Global.Functions.SQL_ODBC_ZDROJ != Global.Functions.SQL_DATABAZA)
            {
                // A failed "use" is rolled back and reported, but execution continues to the
                // commit and the second connection.
                if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", "use " + Global.Functions.SQL_DATABAZA))
                {
                    XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                    Utilities.Functions.OZT("Chyba", "use " + Global.Functions.SQL_DATABAZA);
                }

                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "commit");

                if (!Global.Functions.GFenreviaOwner)
                {
                    // Outside owner mode, the user code and DSN are taken from what oSpojenie
                    // actually connected with, lowercased for the user.
                    Global.Functions.SQL_KOD = XSharp.Core.Functions.Lower((string)XSharp.RT.Functions.IVarGet(Global.Functions.oSpojenie, "UserID"));
                    Global.Functions.SQL_ODBC_ZDROJ = (string)XSharp.RT.Functions.IVarGet(Global.Functions.oSpojenie, "DataSource");
                    Global.Functions.CCODE = XSharp.Core.Functions.AllTrim(Global.Functions.SQL_KOD);
                }

                cPripojenie = "";
                cPripojenie += "DSN=" + Global.Functions.SQL_ODBC_ZDROJ;

                if (Global.Functions.GFenreviaOwner)
                {
                    cPripojenie += ";UID=" + Global.Functions.GFenreviaUser;
                    cPripojenie += ";PWD=" + Global.Functions.GFenreviaPassword;
                }
                else
                {
                    cPripojenie += ";UID=" + Global.Functions.SQL_KOD;
                    // The second connection reuses the password that oSpojenie ended up with, so
                    // no second prompt is needed.
                    cPripojenie += ";PWD=" + (string)XSharp.RT.Functions.IVarGet(Global.Functions.oSpojenie, "Password");
                }

                // SQL_DRIVER_NOPROMPT: if this string is insufficient, the connect fails instead
                // of showing a dialog.
                XSharp.RT.Functions.Send(Global.Functions.oSpojenie1, "DriverConnect", XSharp.__Usual._NIL, SQL_DRIVER_NOPROMPT, cPripojenie);
                if (!XSharp.RT.Functions.IsNil(XSharp.RT.Functions.IVarGet(Global.Functions.oSpojenie1, "ERRINFO")))
                {
                    Utilities.Functions.OZT("Chyba pripojenia oSpojenie1", cPripojenie.Substring(0, cPripojenie.IndexOf(";PWD=")));
                    return false;
                }
                // oSpojenie1 needs its own "use", since the earlier one was not run on it.
                VO.SQLStatement oSPripoj = new VO.SQLStatement("use " + Global.Functions.SQL_DATABAZA, Global.Functions.oSpojenie1);
                oSPripoj.Execute();
                if (!XSharp.RT.Functions.IsNil(oSPripoj.Status))
                {
                    Utilities.Functions.ShowError(oSPripoj.ErrInfo);
                    Utilities.Functions.OZT("StmtExec", "use " + Global.Functions.SQL_DATABAZA);
                    // The statement is freed on both the error and the success path.
                    oSPripoj.FreeStmt(1);
                    return false;
                }
                else
                {
                    oSPripoj.FreeStmt(1);
                }
                // CCODE ends up holding the trimmed user code, no longer "OK".
                Global.Functions.CCODE = XSharp.Core.Functions.AllTrim(Global.Functions.SQL_KOD);
            }
            else
            {
                // Same as the branch above, but without any "use", because the DSN already matches
                // the database.
                if (!Global.Functions.GFenreviaOwner)
                {
                    Global.Functions.SQL_KOD = XSharp.Core.Functions.Lower((string)XSharp.RT.Functions.IVarGet(Global.Functions.oSpojenie, "UserID"));
                    Global.Functions.SQL_ODBC_ZDROJ = (string)XSharp.RT.Functions.IVarGet(Global.Functions.oSpojenie, "DataSource");
                }
                Global.Functions.CCODE = XSharp.Core.Functions.AllTrim(Global.Functions.SQL_KOD);

                cPripojenie = "";
                cPripojenie += "DSN=" + Global.Functions.SQL_ODBC_ZDROJ;

                if (Global.Functions.GFenreviaOwner)
                {
                    cPripojenie += ";UID=" + Global.Functions.GFenreviaUser;
                    cPripojenie += ";PWD=" + Global.Functions.GFenreviaPassword;
                }
                else
                {
                    cPripojenie += ";UID=" + Global.Functions.SQL_KOD;
                    cPripojenie += ";PWD=" + (string)XSharp.RT.Functions.IVarGet(Global.Functions.oSpojenie, "Password");
                }
                XSharp.RT.Functions.Send(Global.Functions.oSpojenie1, "DriverConnect", XSharp.__Usual._NIL, SQL_DRIVER_NOPROMPT, cPripojenie);
                if (!XSharp.RT.Functions.IsNil(XSharp.RT.Functions.IVarGet(Global.Functions.oSpojenie1, "ERRINFO")))
                {
                    Utilities.Functions.OZT("Chyba pripojenia", cPripojenie.Substring(0, cPripojenie.IndexOf(";PWD=")));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false without touching G_EnableTlaclib when the ini has no path for this key.
        /// Otherwise it returns true, having set G_EnableTlaclib.
        /// </summary>
        public static XSharp.__Usual VybEnableTlaclib(params XSharp.__Usual[] args)
        {
            string cfPath = "";
            cfPath = (string)Utilities.Functions.Vrat_Dap_ini("VybEnableTlaclib");

            XSharp.__Usual lEnable;
            if (XSharp.RT.Functions.Empty(cfPath))
            {
                return false;
            }

            lEnable = Utilities.Functions.VYB_PARAM("EnableTlaclib", cfPath);
            // The parameter is compared with "ano" using XSharp's inexact string equality; any
            // other value disables the flag.
            if (XSharp.__Usual.__InexactEquals(lEnable, "ano"))
            {
                Global.Functions.G_EnableTlaclib = true;
            }
            else
            {
                Global.Functions.G_EnableTlaclib = false;
            }
            return true;
        }
    }
}
