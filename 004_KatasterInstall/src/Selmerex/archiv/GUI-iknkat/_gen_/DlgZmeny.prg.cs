/*
 * Runs database maintenance from a dialog by sending SQL text to the shell window object's
 * StmtExec method and treating a false result as failure. Each handler stops at the first failed
 * statement: it sends Rollback to the shell window and returns NIL, and it sends Commit only after
 * every statement has succeeded. btnCreateCiselniky asks two yes/no questions, then either drops
 * and recreates or truncates four tables whose names start with G_IKNtext, commits, and asks the
 * shell window to run ImportCiselnikyDBF. btnKatasterIco rebuilds the kataster_ico table and its
 * index on ico. Both handlers share the shell window's Commit and Rollback as their unit of work,
 * so the order "all statements, then Commit" must be kept.
 */
using System;
using System.Runtime.CompilerServices;
using XSharp;


public partial class DlgZmeny : VO.DialogWindow
{
    /// <summary>
    /// The handlers compare the result of TextBox.Show() with this value to detect a Yes answer;
    /// any other result counts as No.
    /// </summary>
    private const int BoxReplyYes = 6;

    /// <summary>
    /// The dialog's control fields; neither handler in this class reads or changes them.
    /// </summary>
    protected VO.PushButton oCCbtnTalmelorZmienVL;
    protected VO.PushButton oCCbtnNavrat;
    protected VO.PushButton oCCbtnOznacZmeny;
    protected VO.GroupBox oDCGroupBox1;
    protected VO.CheckBox oDCchkVL;
    protected VO.CheckBox oDCchkPA;
    protected VO.PushButton oCCbtnTalmelorZmienPA;
    protected VO.CheckBox oDCchkCS;
    protected VO.CheckBox oDCchkBP;
    protected VO.CheckBox oDCchkUZ;
    protected VO.PushButton oCCbtnTalmelorZmienCS;
    protected VO.PushButton oCCbtnTalmelorZmienBP;
    protected VO.PushButton oCCbtnTalmelorZmienUZ;
    protected VO.PushButton oCCbtnOldTabulky;
    protected VO.PushButton oCCbtnOdblokuj;
    protected VO.PushButton oCCbtnNovyKataster;
    protected VO.PushButton oCCbtnKatasterIco;
    protected VO.PushButton oCCbtnCreateCiselniky;
    protected VO.PushButton oCCbtnKontrolaCiselnikov;
    protected VO.PushButton oCCbtnTalmelorZmienVLOLD;
    protected VO.PushButton oCCbtnTalmelorZmienPAOLD;
    protected VO.PushButton oCCbtnTalmelorZmienCSOLD;
    protected VO.PushButton oCCbtnTalmelorZmienBPOLD;
    protected VO.PushButton oCCbtnTalmelorZmienUZOLD;
    protected VO.FixedText oDCFixedText1;
    protected VO.FixedText oDCFixedText2;
    protected VO.GroupBox oDCGroupBox2;
    protected VO.PushButton oCCbtnPovIco;
    protected VO.PushButton oCCbtnIND;
    protected VO.PushButton oCCbtnEvidpoplICO;
    protected VO.PushButton oCCbtnBytVL;
    protected VO.PushButton oCCbtnDiakritika;
    protected VO.PushButton oCCbtnNaplnVLCRC;
    protected VO.PushButton oCCbtnNaplnUZCRC;
    protected VO.FixedText oDCtxtPovIco;
    protected VO.FixedText oDCtxtInd;
    protected VO.PushButton oCCbtnManualneNaplnenieVLCRC;
    protected VO.PushButton oCCbtnManualneNaplnenieVLCRC1;
    protected VO.PushButton oCCbtnManualneNaplnenieVLCRC2;
    protected VO.PushButton oCCbtnAutomatickeNaplnenieVLCRC;
    protected VO.PushButton oCCbtnManualneNaplnenieVLCRC3;
    protected VO.FixedText FixedTextRow1;
    protected VO.FixedText FixedTextRow2;
    protected VO.FixedText FixedTextRow3;
    protected VO.FixedText FixedTextRow4;
    protected VO.FixedText FixedTextRow5;
    protected VO.SingleLineEdit oDCsRDD;
    protected VO.FixedText oDCtxtRDD;
    protected VO.CheckBox oDCchkIcoRodcis;

    public bool E_KONIEC;
    protected bool P_IcoRodcis;

    // {{%UC%}} USER CODE STARTS HERE (do NOT remove this line)

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual btnCreateCiselniky(params XSharp.__Usual[] args)
    {
        VO.TextBox oMsg;
        string cText = "";
        // Declining this first prompt sends Rollback and returns before any SQL is built, so no
        // table is touched.
        oMsg = new VO.TextBox(Global.Functions.oShellOkno, "Drop  alebo truncate DRP,DRS,DRV,PKK ", "Chceš pokračovať ?");
        oMsg.Type = YesNoQuestion;
        if (oMsg.Show() != BoxReplyYes)
        {
            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
            return XSharp.__Usual._NIL;
        }
        // The second answer picks the mode: Yes drops and recreates all four tables with the
        // column definitions below, and any other answer truncates them and keeps their existing
        // structure.
        oMsg = new VO.TextBox(Global.Functions.oShellOkno, "Drop,Create DRP,DRS,DRV,PKK ", "Ano - drop,create, Nie - truncate");
        oMsg.Type = YesNoQuestion;
        if (oMsg.Show() == BoxReplyYes)    //ANO zkusim vytvorit tabulky od nova - drop+create
        {
            // Every table name is G_IKNtext followed by a fixed suffix, for example G_IKNtext +
            // "DRP". The same pattern repeats for each statement: if StmtExec returns false, the
            // info window is hidden, Rollback is sent and the method returns, so the remaining
            // tables are not processed.
            cText = "drop table " + Global.Functions.G_IKNtext + "DRP";
            // Send returns a usual value, and the cast to bool turns it into the success flag that
            // decides whether to abort.
            if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cText))
            {
                Global.Functions.oInfoOkno.Hide();
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                return XSharp.__Usual._NIL;
            }
            // DRP is recreated with a two-digit numeric code and a 30-character description, both
            // NOT NULL.
            cText = "create table " + Global.Functions.G_IKNtext + "DRP" + " (DRP numeric(2, 0) NOT NULL,POPIS char (30) NOT NULL)";
            if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cText))
            {
                Global.Functions.oInfoOkno.Hide();
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                return XSharp.__Usual._NIL;
            }

            cText = "drop table " + Global.Functions.G_IKNtext + "DRS";
            if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cText))
            {
                Global.Functions.oInfoOkno.Hide();
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                return XSharp.__Usual._NIL;
            }
            // DRS gets a three-digit KOD column and a wider 100-character POPIS.
            cText = "create table " + Global.Functions.G_IKNtext + "DRS" + " (KOD numeric(3, 0) NOT NULL,POPIS char (100) NOT NULL)";
            if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cText))
            {
                Global.Functions.oInfoOkno.Hide();
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                return XSharp.__Usual._NIL;
            }

            cText = "drop table " + Global.Functions.G_IKNtext + "DRV";
            if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cText))
            {
                Global.Functions.oInfoOkno.Hide();
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                return XSharp.__Usual._NIL;
            }
            // DRV uses an ID column of numeric(2,0) and a 90-character POPIS.
            cText = "create table " + Global.Functions.G_IKNtext + "DRV" + " (ID numeric(2, 0) NOT NULL,POPIS char (90) NOT NULL)";
            if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cText))
            {
                Global.Functions.oInfoOkno.Hide();
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                return XSharp.__Usual._NIL;
            }

            cText = "drop table " + Global.Functions.G_IKNtext + "PKK";
            if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cText))
            {
                Global.Functions.oInfoOkno.Hide();
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                return XSharp.__Usual._NIL;
            }
            // Unlike the other three tables, PKK uses a FLOAT key and a varchar(255) description.
            cText = "create table " + Global.Functions.G_IKNtext + "PKK" + " (ID FLOAT NOT NULL,POPIS varchar (255) NOT NULL)";
            if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cText))
            {
                Global.Functions.oInfoOkno.Hide();
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                return XSharp.__Usual._NIL;
            }
        }
        else
        {
            // The truncate branch empties the same four tables in the same order, with the same
            // abort-on-failure handling as the drop/create branch.
            cText = "truncate table " + Global.Functions.G_IKNtext + "DRP";
            if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cText))
            {
                Global.Functions.oInfoOkno.Hide();
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                return XSharp.__Usual._NIL;
            }
            cText = "truncate table " + Global.Functions.G_IKNtext + "DRS";
            if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cText))
            {
                Global.Functions.oInfoOkno.Hide();
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                return XSharp.__Usual._NIL;
            }

            cText = "truncate table " + Global.Functions.G_IKNtext + "DRV";
            if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cText))
            {
                Global.Functions.oInfoOkno.Hide();
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                return XSharp.__Usual._NIL;
            }
            cText = "truncate table " + Global.Functions.G_IKNtext + "PKK";
            if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cText))
            {
                Global.Functions.oInfoOkno.Hide();
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                return XSharp.__Usual._NIL;
            }
        }    //ANO zkusim vytvorit tabulky od nova - drop+create
        // This point is reached only after all four statements in the chosen branch returned true,
        // so Commit comes before ImportCiselnikyDBF. The import therefore fills tables whose
        // drop/create or truncate has already been committed.
        XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
        XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "ImportCiselnikyDBF");
        // The info window is hidden here on success as well as on every failure path above.
        Global.Functions.oInfoOkno.Hide();

        // A final notice titled "Vytvorenie číselníkov" with the text "OK" reports that the run
        // finished.
        UTILDZN.Functions.OZT("Vytvorenie číselníkov", "OK");
        return XSharp.__Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual btnKatasterIco(params XSharp.__Usual[] args)
    {
        string cText = "";
        // The sysobjects existence check makes the drop a no-op when kataster_ico does not exist
        // yet, so a first run does not fail at this step.
        cText = "if exists (select * from sysobjects where name='kataster_ico') drop table kataster_ico";
        if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cText))
        {
            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
            return XSharp.__Usual._NIL;
        }

        // The CREATE statement is built by appending column fragments. All seven columns are NOT
        // NULL: a 24-character tmst, int rodcis, 5-character ks, numeric(10,0) ico and icoU, and
        // int pov_rodcis and id_mcasti.
        cText = "create table [kataster_ico] (";
        cText = cText + "\t[tmst] [char] (24) NOT NULL ,";
        cText = cText + "\t[rodcis] [int] NOT NULL ,";
        cText = cText + "\t[ks] [char] (5) NOT NULL ,";
        cText = cText + "\t[ico] [numeric](10, 0) NOT NULL, ";
        cText = cText + "\t[icoU] [numeric](10, 0) NOT NULL, [pov_rodcis] [int] NOT NULL, [id_mcasti] [int] NOT NULL ";
        // ON [PRIMARY] puts the table on the PRIMARY filegroup, which is SQL Server syntax, like
        // the bracketed names.
        cText = cText + "\t) ON [PRIMARY]";
        if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cText))
        {
            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
            return XSharp.__Usual._NIL;
        }

        // A nonclustered index on ico is created right after the table while it is still empty; a
        // failure here rolls back like the earlier steps.
        cText = "CREATE NONCLUSTERED INDEX ico ON kataster_ico (ico) ";
        if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cText))
        {
            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
            return XSharp.__Usual._NIL;
        }
        // Commit is sent only after the drop, create and index statements have all succeeded, and
        // then a notice reports that the table was created.
        XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
        UTILDZN.Functions.OZT("Oznam", "Tabuľka Kataster_ico vytvorená");

        return XSharp.__Usual._NIL;
    }
}
