/*
 * Handles the parameter dialog's buttons: a two-step password change, switches that flip global
 * flags, opening configuration files, and rebuilding a SQL view. The password flow goes
 * btnZmenaHesla, then btnOKOldHeslo, then btnOKNewHeslo. Each step reveals or enables the controls
 * the next step needs. State is shared through Globals and the dialog controls. Database writes go
 * through StmtExec on Owner or Globals.oShellOkno and are followed by Commit or Rollback on the
 * shell window. EscapeSql doubles single quotes in every value spliced into a quoted SQL literal.
 */
using System;
using System.Linq;
using XSharp;
using XSharp.Internal;
using XSharp.VO;
using VO;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;
using Util = Utilities.Functions;
using Globals = Global.Functions;

public partial class ParamOkno : DialogWindow
{
    /// <summary>
    /// Show mode passed to the panel opened by btnParamSamo.
    /// </summary>
    private const int SHOWCENTERED = 3;

    /// <summary>
    /// Returns "" for NIL and otherwise the text with each ' doubled, so the value stays inside one
    /// quoted literal; for example O'Neil becomes O''Neil. A null string also yields "".
    /// </summary>
    private static string EscapeSql(__Usual value)
    {
        if (RT.IsNil(value))
            return "";
        return ((string)value)?.Replace("'", "''") ?? "";
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnOKNewHeslo(params __Usual[] u)
    {
        string cSql = "";
        string cStmt1 = "";
        string cMsg = "";
        bool lOk;
        bool lEmptyHeslo = false;
        object oSQLconnectParam;
        SQLStatement oSQLStatement1;

        // NIL or whitespace-only input counts as empty and needs confirmation. Declining returns
        // NIL and leaves every control as it was.
        if (RT.IsNil(oDCNewHeslo.Value) ||
            RT.Empty(Core.AllTrim((string)oDCNewHeslo.Value)))
        {
            if (!(bool)Util.OznamOtazka("Upozornenie", "Chceš naozaj prázdne heslo?"))
            {
                return __Usual._NIL;
            }
            lEmptyHeslo = true;
        }

        // 21.11.2018 SQL režim - zmeň heslo v SQL
        if (RT.__StringEquals(Globals.G_KontrolaHesla, "kody_aj_sql"))
        {
            // The server login password is changed only in this mode, over a separate connection
            // that is opened and closed here.
            oSQLconnectParam = new SQLConnection();
            cMsg += "DSN=" + Globals.SQL_ODBC_ZDROJ;
            cMsg += ";UID=YOUR_SQL_USER";
            cMsg += ";PWD=YOUR_SQL_PASSWORD";
            RT.Send(new __Usual(oSQLconnectParam), "DriverConnect", __Usual._NIL, 1, cMsg);
            // A non-NIL ErrInfo means the connect failed, so the connection text is shown and
            // false is returned before anything changes.
            if (!RT.IsNil(RT.IVarGet(oSQLconnectParam, "ErrInfo")))
            {
                Util.OZT("Chyba pripojenia", cMsg);
                return false;
            }

            // sp_password takes the old password, the new one and the login. The old one is passed
            // as SQL null when the field is NIL. For example, old a'b, new x and CCODE K1 give
            // EXEC sp_password 'a''b','x','K1'.
            cSql = "EXEC sp_password ";
            if (RT.IsNil(oDCOldHeslo.Value))
            {
                cSql += "null";
            }
            else
            {
                cSql += "'" + EscapeSql(oDCOldHeslo.Value) + "'";
            }
            cSql += ",'" + EscapeSql(oDCNewHeslo.Value) + "','" + EscapeSql(Globals.CCODE) + "'";
            oSQLStatement1 = new SQLStatement(cSql, new __Usual(oSQLconnectParam));
            oSQLStatement1.Execute();
            // A non-NIL Status marks failure: the error and statement are shown, the statement is
            // freed and rolled back, and false is returned without touching the kody table.
            if (!RT.IsNil(oSQLStatement1.Status))
            {
                Util.ShowError(oSQLStatement1.ErrInfo);
                Util.OZT("btnOKNewHeslo", cSql);
                oSQLStatement1.FreeStmt(1);
                RT.Send(new __Usual(Globals.oShellOkno), "Rollback");
                return false;
            }
            oSQLStatement1.FreeStmt(1);
            // Commit is sent to the shell window, not to the connection opened above.
            RT.Send(new __Usual(Globals.oShellOkno), "Commit");

            // A failed disconnect is only reported; the kody update still runs.
            lOk = (bool)RT.Send(new __Usual(oSQLconnectParam), "Disconnect");
            if (!lOk)
            {
                Util.OZT("Spojenie", "Chyba pri disconnect");
            }
        }

        // For this version value, KOHES must accept the trimmed new password, or false is returned
        // with nothing written locally (although the SQL branch above may already have run).
        if (RT.__StringEquals(Globals.G_VERSION, "ElmeTia"))
        {
            if (!(bool)Util.KOHES(Core.AllTrim((string)oDCNewHeslo.Value)))
            {
                return false;
            }
        }
        // Computed even for an empty password, but used only in the non-empty branch.
        cStmt1 = (string)Util.Zakryptuj(Core.AllTrim((string)oDCNewHeslo.Value));

        // An empty password is stored as '' rather than encrypted. SQL_HESLO keeps the plain
        // trimmed text, which btnOKOldHeslo later compares against.
        if (lEmptyHeslo)
        {
            cSql = "update kody set heslo = ''";
            Globals.SQL_HESLO = "";
        }
        else
        {
            cSql = "update kody set heslo = '" + EscapeSql(cStmt1) + "'";
            Globals.SQL_HESLO = Core.AllTrim((string)oDCNewHeslo.Value);
        }
        // The kody row is picked by SQL_KOD, while sp_password above used CCODE.
        cSql += " where kod='" + EscapeSql(Globals.SQL_KOD) + "'";

        // On failure the change is rolled back and the fields stay enabled, so the user can retry.
        lOk = (bool)RT.Send(Owner, "StmtExec", cSql);
        if (!lOk)
        {
            RT.Send(new __Usual(Globals.oShellOkno), "Rollback");
            return __Usual._NIL;
        }
        else
        {
            RT.Send(new __Usual(Globals.oShellOkno), "Commit");

            // After success both password fields are disabled and both OK buttons hidden, which
            // ends the flow.
            oDCNewHeslo.Disable();
            oDCtxtNewHeslo.Hide();
            oDCOldHeslo.Disable();
            oDCtxtOldHeslo.Hide();

            oCCbtnOKNewHeslo.Hide();
            oCCbtnOKOldHeslo.Hide();

            Util.OZT("Informácia", "Heslo bolo zmenené.");
        }
        return __Usual._NIL;
    }

    /// <summary>
    /// Checks the old password and, on a match, opens the new-password field and hides this button
    /// so btnOKNewHeslo becomes the next step.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnOKOldHeslo(params __Usual[] u)
    {
        string cSql = "";
        string cMsg = "";
        // 13.07.2016 pre Welnozo kontrolujem ďalšie heslo
        if (RT.__StringEquals(Core.Lower(Globals.SQL_KOD_LOGIN), "welnozo"))
        {
            // For this login, the kody row for CCODE is read only when rozne is empty or matches
            // G_ROK or the fixed pattern. The stored value is decrypted when non-empty, and a
            // match returns early; otherwise the normal SQL_HESLO check below still runs.
            cMsg = " and (len(rozne)=0 or rozne like '%" + EscapeSql(Globals.G_ROK) + "%' or rozne like '%2013%')";
            cSql = Core.AllTrim((string)Util.SelectValueString("kody", "heslo", "kod='" + EscapeSql(Globals.CCODE) + "'" + cMsg));
            if (!RT.Empty(cSql))
            {
                cSql = (string)Parametre.Functions.Odkryptuj(cSql);
            }
            // Compared untrimmed against the decrypted text, so stray spaces make it fail.
            if (oDCOldHeslo.Value == (__Usual)cSql)
            {
                oDCNewHeslo.Enable();
                oDCtxtNewHeslo.Show();

                // Cleared so no earlier text is carried into the new password.
                oDCNewHeslo.Value = (__Usual)"";
                oDCNewHeslo.SetFocus();

                oCCbtnOKOldHeslo.Hide();

                return __Usual._NIL;
            }
        }

        // Entered text must equal SQL_HESLO exactly. A mismatch warns and puts focus back on the
        // old field.
        if (oDCOldHeslo.Value == (__Usual)Globals.SQL_HESLO)
        {
            oDCNewHeslo.Enable();
            oDCtxtNewHeslo.Show();

            oDCNewHeslo.Value = (__Usual)"";
            oDCNewHeslo.SetFocus();

            oCCbtnOKOldHeslo.Hide();
        }
        else
        {
            Util.OZT("Upozornenie", "Nesprávne zadané pôvodné heslo.");
            oDCOldHeslo.SetFocus();
            return __Usual._NIL;
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnParamSamo(params __Usual[] u)
    {
        // The panel is owned by this dialog and replaces whatever Globals.oMainWindow held before.
        Globals.oMainWindow = new ParamSamoPnl(new __Usual(this), __Usual._NIL, __Usual._NIL, "[ParamSamo]");
        RT.Send(new __Usual(Globals.oMainWindow), "show", SHOWCENTERED);
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnPrikazCelkPohlad(params __Usual[] u)
    {
        this.Prikaz("CelkPohlad");
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnPrikazSQL(params __Usual[] u)
    {
        this.Prikaz("SQL");
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnPrikazFenrevia(params __Usual[] u)
    {
        this.Prikaz("Fenrevia");

        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnPrikazVS(params __Usual[] u)
    {
        this.Prikaz("VS");

        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnPrikazZakaznik(params __Usual[] u)
    {

        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnPrivileg(params __Usual[] u)
    {
        // Both flags are set from G_PRIVILEG alone, so G_SYSTEM always ends up equal to it; the
        // message shows the new state.
        if (Globals.G_PRIVILEG)
        {
            Globals.G_PRIVILEG = false;
            Globals.G_SYSTEM = false;
            Util.OZT("Privileg,System", "FALSE");
        }
        else
        {
            Globals.G_PRIVILEG = true;
            Globals.G_SYSTEM = true;
            Util.OZT("Privileg,System", "TRUE");
        }
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnRozdelenieABC_2022(params __Usual[] u)
    {
        Util.btnRozdelenieABC_2022(true);
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnSqlIni(params __Usual[] u)
    {
        string cDap = "";
        // Looks in the current directory first and then in the root of C:, and opens the first
        // file found.
        if (Core.File("DaP.ini"))
        {
            cDap = "DaP.ini";
        }
        else if (Core.File("c:\\DaP.ini"))
        {
            cDap = "c:\\DaP.ini";
        }
        else
        {
            // When neither file exists, the message only adds a hint for one machine name; NIL is
            // returned.
            if (RT.__StringEquals(Core.AllTrim(Core.NetName()), "ASUS"))
            {
                Util.OZT("Chyba btnSqlIni", "Neexistuje textový súbor parametrov DaP.ini\r\n\r\nAk štartujem progran zo XIDE\\BIN\\DEBUG musím ini upraviť manuálne");
            }
            else
            {
                Util.OZT("Chyba btnSqlIni", "Neexistuje textový súbor parametrov DaP.ini");
            }
            return __Usual._NIL;
        }
        Util.FileOpen(cDap);
        // Only for G_THINK or this login is the ini parsed again right away. A parse failure sets
        // G_QueryClose and ends the shell window, closing the program.
        if (Globals.G_THINK || RT.__StringEquals(Core.Lower(Globals.SQL_KOD_LOGIN), "welnozo"))
        {
            if (!(bool)Util.SpracujIni())
            {
                Util.OZT("Chyba", "Chyba nastavenia premenných DaP.ini - program ukončí činnosť");
                Globals.G_QueryClose = true;
                RT.Send(new __Usual(Globals.oShellOkno), "EndWindow", true);
                return new __Usual(this);
            }
            else
            {
                Util.OZT("Upozornenie", "Zmena Dap.ini sa prejaví po reštarte programu");
            }
        }
        else
        {
            Util.OZT("Upozornenie", "Zmena Dap.ini sa prejaví po reštarte programu");
        }
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnUpravaCmd(params __Usual[] u)
    {
        string cDap = "";
        // The path is built from G_TalmelorVzor; a missing file is reported and NIL returned.
        cDap = Globals.G_TalmelorVzor + "\\cmd\\Dap.cmd";
        if (!Core.File(cDap))
        {
            Util.OZT("Chyba Úprava DaP.cmd", "Neexistuje " + Globals.G_TalmelorVzor + "\\cmd\\DaP.cmd");
            return __Usual._NIL;
        }
        Util.FileOpen(cDap);
        Util.OZT("Upozornenie", "Zmena DaP.cmd sa prejaví po reštarte programu.");
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnTlaclib1(params __Usual[] u)
    {
        // Flips the flag and shows its new value.
        if (Globals.G_Tlaclib1)
        {
            Globals.G_Tlaclib1 = false;
            Util.OZT("Tlaclib1", "FALSE");
        }
        else
        {
            Globals.G_Tlaclib1 = true;
            Util.OZT("Tlaclib1", "TRUE");
        }
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnTrigger(params __Usual[] u)
    {
        // Same flip-and-report pattern as btnTlaclib1, with the new state shown as text.
        if (Globals.G_Trigger)
        {
            Globals.G_Trigger = false;
            Util.OZT("Trigger", "Vypnutý");
        }
        else
        {
            Globals.G_Trigger = true;
            Util.OZT("Trigger", "Zapnutý");
        }

        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnViewPriloha(params __Usual[] u)
    {
        bool lOk = false;
        string cSql = "";
        string cTemp = "";
        // The view is dropped first. A failure, for example when the view does not exist yet, only
        // rolls back, and creation still goes ahead.
        cTemp = "drop view dbo.PrilohaPV" + "\n" + "\n";
        cSql = cTemp;
        lOk = (bool)RT.Send(new __Usual(Globals.oShellOkno), "StmtExec", cTemp);
        if (!lOk)
        {
            RT.Send(new __Usual(Globals.oShellOkno), "Rollback");
        }
        cTemp = "create view dbo.PrilohaPV as" + "\n";

        // Three branches with 12 columns each, where tried 1, 2 and 3 marks the source table.
        // Because tried differs, UNION can only drop duplicates within one branch.
        cTemp += "select rodcis,ks,priezvisko,tried=1,typpril='Byt',druh,popis,p_dan,ulica,parcela,vymera=r18a+r18b,cisbytu from " + Globals.G_DBBYT + "\n";
        cTemp += "UNION" + "\n";
        cTemp += "select rodcis,ks,priezvisko,tried=2,typpril=";
        // Rows whose free1 contains viac keep free1 as the type and use r18 for vymera. Other rows
        // get the fixed label and r21.
        cTemp += "CASE when free1 like '%viac%' then free1 ";
        cTemp += "ELSE 'Stavba na jeden účel' END,druh,popis,p_dan,ulica,parcela,vymera=CASE when free1 like '%viac%' then r18 ELSE r21 END,' ' from " + Globals.G_DBSTAVBY + "\n";
        cTemp += "UNION" + "\n";
        cTemp += "select rodcis,ks,priezvisko,tried=3,typpril='Pozemok',druh,popis,p_dan,'',parcela,r15,' ' from " + Globals.G_DBPOZEMKY + "\n";
        // cSql gathers both statements so the full script can be written to the text file.
        cSql = cSql + cTemp;
        lOk = (bool)RT.Send(new __Usual(Globals.oShellOkno), "StmtExec", cTemp);
        if (!lOk)
        {
            RT.Send(new __Usual(Globals.oShellOkno), "Rollback");
            return __Usual._NIL;
        }
        else
        {
            // The file is written and opened only after a successful create and commit.
            RT.Send(new __Usual(Globals.oShellOkno), "Commit");
            Util.OZT("View PrilohaPV - OK", "View bol vytvorený");
            Core.MemoWrit(Globals.G_TEMP_TXT + "\\viewpril.txt", cSql);
            Util.FileOpen(Globals.G_TEMP_TXT + "\\viewpril.txt");
        }
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnZmenaHesla(params __Usual[] u)
    {
        string cAs = "";
        string cMsg = "";

        // Hides the start button so the flow cannot be restarted from this dialog.
        oCCbtnZmenaHesla.Hide();

        // With no stored password, the old-password step is skipped and the new-password field
        // opens directly.
        if (RT.Empty(Globals.SQL_HESLO))
        {
            oDCNewHeslo.Enable();
            oDCtxtNewHeslo.Show();
        }
        else
        {
            if (Globals.G_ASUS && Core.Lower(Globals.SQL_KOD_LOGIN) != "welnozo")
            {
                oDCtxtOldHeslo.Value = (__Usual)Globals.SQL_HESLO;
            }
            else if (RT.__StringEquals(Core.Lower(Globals.SQL_KOD_LOGIN), "welnozo"))
            {
                cMsg = " and (len(rozne)=0 or rozne like '%" + EscapeSql(Globals.G_ROK) + "%' or rozne like '%2013%')";
                cAs = Core.AllTrim((string)Util.SelectValueString("kody", "heslo", "kod='" + EscapeSql(Globals.CCODE) + "'" + cMsg));
                if (!RT.Empty(cAs))
                {
                    cAs = (string)Parametre.Functions.Odkryptuj(cAs);
                }
            }

            // Every non-empty case ends by showing the old-password controls and the button that
            // triggers btnOKOldHeslo.
            oDCtxtOldHeslo.Show();
            oDCOldHeslo.Enable();
            oCCbtnOKOldHeslo.Show();
        }
        return new __Usual(this);
    }
}
