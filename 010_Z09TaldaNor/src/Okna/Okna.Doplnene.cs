// Members of the fee windows of part 010 that their code calls and that came without their code (written from the
// callers and the sibling windows that have them), the browse menu Z_UPDATEMENU, the TELVEREL dialog's handlers.
using VO;
using XSharp;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using G = Global.Functions;
using F = Z09_TaldaNor.Functions;

// the browse menu of the fee windows: the register's menu UPDMENU (part 008) under the name these windows use
public class Z_UPDATEMENU : UPDMENU
{
    /// <summary>
    /// Passes the arguments to UPDMENU unchanged.
    /// </summary>
    public Z_UPDATEMENU(params __Usual[] args) : base(args) { }
}

public partial class EntryWindow
{
    /// <summary>
    /// The base class handles the event first. The method returns Fokus's NIL, not the base result.
    /// </summary>
    public override __Usual EditFocusChange(params __Usual[] x) { base.EditFocusChange(x); return W_Poplatok.Fokus(x); }
    public virtual __Usual PoplZmenaVlastnika(params __Usual[] x) => F.PoplZmenaVlastnika(this);

    public virtual __Usual _Návrat(params __Usual[] x)
    {
        // The first argument, or NIL, goes to F_Návrat. The window itself is returned.
        Utilities.Functions.F_Návrat(x != null && x.Length > 0 ? x[0] : __Usual._NIL, new __Usual((object)this));
        return new __Usual((object)this);
    }

    // days of the permit from datumOd to datumDo: all days, working days (not Saturday, Sunday, holiday) or the chosen weekdays
    public virtual __Usual VypocetPoctuDni(params __Usual[] x)
    {
        // If either date is empty, the count is 0.
        if (Empty(oDCdatumOd.Value) || Empty(oDCdatumDo.Value))
            return 0;
        __Date dOd = (__Date)oDCdatumOd.Value, dDo = (__Date)oDCdatumDo.Value;
        // The boxes are in the order Monday to Sunday, matching the index of aMena, so index 5 and
        // 6 are Saturday and Sunday.
        bool[] aDni = { (bool)oDCchkPondelok.Value, (bool)oDCchkUtorok.Value, (bool)oDCchkStreda.Value, (bool)oDCchkStvrtok.Value,
                        (bool)oDCchkPiatok.Value, (bool)oDCchkSobota.Value, (bool)oDCchkNedela.Value };
        string[] aMena = { "pondelok", "utorok", "streda", "štvrtok", "piatok", "sobota", "nedeľa" };
        // lEx is true as soon as one weekday box is ticked.
        bool lPrac = (bool)oDCchkPracDni.Value, lEx = System.Array.IndexOf(aDni, true) >= 0;
        // The count includes both ends: from the 1st to the 3rd gives 3. When datumDo is before
        // datumOd, the count is negative; the return below then gives 0, and the loop would not
        // run.
        int nDni = dDo - dOd + 1;
        if (!lPrac && !lEx)
            return nDni < 0 ? 0 : nDni;
        int xx = 0;
        for (int i = 0; i < nDni; i++)
        {
            __Date d = dOd + i;
            // Looks up the day's lower-case CDoW name in aMena. If the name is not found, the
            // index is -1.
            int nDen = System.Array.IndexOf(aMena, Lower(CDoW(d)));
            // A day is skipped if it falls on a weekend or holiday while lPrac is set. An index of
            // -1 is not taken for a weekend here.
            if (lPrac && (nDen >= 5 || (bool)Utilities.Functions.JeSviatok(DToC(d))))
                continue;
            // With ticked weekdays, only those days count, and an unknown name never counts. Both
            // filters apply together: Monday the 1st to Sunday the 7th, with lPrac and no holiday,
            // gives 5.
            if (lEx && (nDen < 0 || !aDni[nDen]))
                continue;
            xx++;
        }
        return xx;
    }

    // the permit ends early (check box Zánik, dates from DialogOdDo in G_DATUMOD/G_DATUMDO): the end must lie in the permit
    public virtual __Usual ZanikDokladu(params __Usual[] x)
    {
        // An empty bound is not checked. An end date equal to either bound is accepted.
        if (!Empty(oDCdatumOd.Value) && G.G_DATUMDO < (__Date)oDCdatumOd.Value)
        {
            Utilities.Functions.OZT("Upozornenie", "Dátum zániku " + DToC(G.G_DATUMDO) + " je pred začiatkom povolenia");
            return false;
        }
        if (!Empty(oDCdatumDo.Value) && G.G_DATUMDO > (__Date)oDCdatumDo.Value)
        {
            Utilities.Functions.OZT("Upozornenie", "Dátum zániku " + DToC(G.G_DATUMDO) + " je po konci povolenia");
            return false;
        }
        // BolaZmena is set only when the end date is accepted. A refusal leaves it unchanged.
        BolaZmena = true;
        return true;
    }

    public virtual __Usual ZrusZanikDokladu(params __Usual[] x)
    {
        // Only the answer yes goes on; any other answer leaves the window unchanged and returns
        // false.
        if (!(bool)Utilities.Functions.OznamOtazka("Zánik", "Chceš zrušiť zánik povolenia ?"))
            return false;
        BolaZmena = true;
        return true;
    }

    // the object becomes non-taxable: a cancelling document (druhpredpisu 6, minus the tax) and rodcis turned negative
    public virtual __Usual ZmenaObjektuNaNedanovyPopl(params __Usual[] x) => W_Poplatok.NaNedanovy(this, "FORMATNAME");
}

public partial class W_ParkKarty
{
    public override __Usual EditFocusChange(params __Usual[] x) { base.EditFocusChange(x); return W_Poplatok.Fokus(x); }
    // the edit window of the card under the browse's cursor (the register's fee button sends it for a new card)
    public virtual __Usual Rôzne_Oprava(params __Usual[] x)
    {
        // BOF and EOF together mean the server has no rows, so no edit window opens.
        if ((bool)IVarGet(__Usual.ToObject(Server), "BOF") && (bool)IVarGet(__Usual.ToObject(Server), "EOF"))
        {
            Utilities.Functions.OZT("Oznam", "Prázdny výber");
            return __Usual._NIL;
        }
        // The browse is passed as the fourth argument. StavRiadok receives it again after Show.
        W_ParkKarty oWin = new W_ParkKarty(Owner, __Usual._NIL, __Usual._NIL, new __Usual((object)this));
        oWin.Size = new __Usual((object)G.G_POPL_SIZE);
        oWin.Origin = new __Usual((object)new Point(1, 1));
        oWin.EnableParkKarty();
        oWin.Show();
        oWin.StavRiadok(new __Usual((object)this));
        return __Usual._NIL;
    }

    // a new card of the taxpayer (row number after his last one), then its edit window
    public virtual __Usual Rôzne_Nová_veta(params __Usual[] x)
    {
        // ZistiIdentUdaje must run first, because InsPoplatok adds the row for the taxpayer it
        // found.
        Send(Owner, "ZistiIdentUdaje", IVarGet(__Usual.ToObject(Server), "ks"));
        string cTmst = AsString(F.InsPoplatok());
        // An empty tmst means the insert failed. The transaction is then rolled back and no window
        // opens.
        if (Len(cTmst) == 0)
        {
            Send(Owner, "Rollback");
            return __Usual._NIL;
        }
        Send(Owner, "Commit");
        // The browse is reopened standing on the new tmst before Rôzne_Oprava, so the edit window
        // opens on the new card.
        Utilities.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, cTmst, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual((object)this));
        return Rôzne_Oprava();
    }

    public virtual __Usual StavRiadok(params __Usual[] x) => F.StavRiadok(this, x != null && x.Length > 0 ? x[0] : __Usual._NIL);

    // the menu's batch recalculation (Užívateľ 1) sends the selection to the card's own CelkPrepocet, as EntryWindow's
    public virtual __Usual Užívateľ__1(params __Usual[] x)
    {
        // This window is never shown. It serves only to run CelkPrepocet on the browse's
        // SQLString.
        W_ParkKarty oWin = new W_ParkKarty(Owner, __Usual._NIL, __Usual._NIL, new __Usual((object)this));
        oWin.CelkPrepocet(IVarGet(__Usual.ToObject(Server), "SQLString"));
        return Utilities.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual((object)this));
    }

    public virtual __Usual _Návrat(params __Usual[] x)
    {
        Utilities.Functions.F_Návrat(x != null && x.Length > 0 ? x[0] : __Usual._NIL, new __Usual((object)this));
        return new __Usual((object)this);
    }

    // the catalogue button of the window (W_PARKKARTY_BTNEDIT): the fee catalogue of the card's KS, as EntryWindow's btnEdit
    public virtual __Usual btnEdit(params __Usual[] x)
    {
        // The catalogue window is kept in G.oMainWindow. Its title starts with G_KSYMBOL.
        G.oMainWindow = new CiselnikPnl(this, __Usual._NIL, __Usual._NIL, G.G_KSYMBOL + "[Parkovacie karty - číselník]");
        Send(G.oMainWindow, "show", 3);
        return __Usual._NIL;
    }

    // saves the edited parking card into its row of G_FORMAT[0] (the fields Naplnparkkarty shows) and notes it in the journal
    public virtual __Usual Updparkkarty(params __Usual[] x)
    {
        __Usual pServer = x != null && x.Length > 0 ? x[0] : __Usual._NIL;
        // Without an argument, the server of oAktBrowser is used.
        if (IsNil(pServer))
            pServer = IVarGet(oAktBrowser, "server");
        object oServer = __Usual.ToObject(pServer);
        // NIL or empty becomes 0. The value is formatted to width 13 with d decimals, and a comma
        // becomes a point. For example, 12,5 with d = 2 gives "12.50".
        string N(__Usual v, int d) => StrTran(AllTrim(Str(IsNil(v) || Empty(v) ? (__Usual)0 : v, 13, d)), ",", ".");
        // NIL and an empty date become "", a date goes through DToC, and single quotes are
        // doubled: O'Hara becomes O''Hara.
        string T(__Usual v) => AllTrim(IsNil(v) || (v.IsDate && Empty(v)) ? "" : (v.IsDate ? DToC((__Date)v) : AsString(v))).Replace("'", "''");
        string c = "update " + AsString(G.G_FORMAT[0]) + " set priezvisko='" + T(oDCPRIEZVISKO.Value) + "',ks='" + T(oDCKS.Value)
            + "',prav='" + ((bool)oDCprav.Value ? ".T." : ".F.") + "',combopopis='" + T(oDCComboPopis.CurrentText)
            + "',datum='" + T(oDCdatum.Value) + "',poplatok=" + N(oDCPoplatok.Value, 2) + ",ulavaperc=" + N(oDCulavaperc.Value, 2)
            + ",ulava=" + N(oDCulava.Value, 2) + ",p_dan=" + N(oDCP_DAN.Value, 2) + ",uhrp_dan=" + N(oDCuhrp_dan.Value, 2)
            + ",zvysp_dan=" + N(oDCzvysp_dan.Value, 2) + ",pokuty=" + N(oDCPokuty.Value, 2) + ",uhrpok=" + N(oDCuhrpok.Value, 2)
            + ",zvyspok=" + N(oDCzvyspok.Value, 2) + ",spolu=" + N(oDCspolu.Value, 2) + ",pozn='" + T(oDCPOZN.Value)
            + "',pozn1='" + T(oDCPOZN1.Value) + "',sadzba=" + N(oDCSadzba.Value, 3) + ",cislo=" + N(oDCcislo.Value, 0)
            + ",cspisu='" + T(oDCcspisu.Value) + "',datplatod='" + T(oDCdatplatod.Value) + "',datplatdo='" + T(oDCdatplatdo.Value)
            + "',spz='" + T(oDCspz.Value) + "',rok='" + T(oDCrok.Value) + "',vydal='" + T(oDCvydal.Value) + "',vs='" + T(oDCvs.Value)
            + "',datsplat='" + T(oDCdatsplat.Value) + "',porcis=" + N(oDCporcis.Value, 0);
        // Val of an empty G_ROK is 0, so neither the 2020 column nor the 2022 columns are added.
        if (Val(G.G_ROK) >= 2020)
            c += ",ulica='" + T(oDCulica.Value) + "'";
        if (Val(G.G_ROK) >= 2022)
            c += ",datum_zac_neplatnosti='" + T(oDCdatum_zac_neplatnosti.Value) + "',datum_konca_neplatnosti='" + T(oDCdatum_konca_neplatnosti.Value) + "'";
        // The row is found by the tmst of the server's current row.
        c += " where tmst='" + AsString(IVarGet(oServer, "tmst")) + "'";
        // On failure, the work is rolled back and nothing is written to the journal.
        if (!(bool)Send(Owner, "StmtExec", c))
        {
            Send(Owner, "Rollback");
            return false;
        }
        // The journal entry is made before Commit, so the update and its entry are committed
        // together. The new p_dan comes from the edit and the old one from the server.
        Send(Owner, "P_Zurnal", IVarGet(oServer, "tmst"), G.CCODE, IVarGet(oServer, "rodcis"), "U", "O", G.G_FORMAT[0], oDCP_DAN.Value, __Usual._NIL, IVarGet(oServer, "p_dan"));
        Send(Owner, "Commit");
        return true;
    }
}

public partial class CreateInstallmentWindow
{
    public override __Usual EditFocusChange(params __Usual[] x) { base.EditFocusChange(x); return W_Poplatok.Fokus(x); }
    public virtual __Usual PoplZmenaVlastnika(params __Usual[] x) => F.PoplZmenaVlastnika(this);
    public virtual __Usual StavRiadok(params __Usual[] x) => F.StavRiadok(this, x != null && x.Length > 0 ? x[0] : __Usual._NIL);

    public virtual __Usual _Návrat(params __Usual[] x)
    {
        Utilities.Functions.F_Návrat(x != null && x.Length > 0 ? x[0] : __Usual._NIL, new __Usual((object)this));
        return new __Usual((object)this);
    }

    // the instalment of the KP4528 fee: the tax as one instalment, due at the start of its validity in the year (AKTOD),
    // as its first-commit sibling ContractDataWindow's (the same PrepocetDane clips AKTOD/AKTDO to the year); without
    // AKTOD, PARAMSAMO's first instalment date (datspl1), as 008 AktPocetSplatok dates a new instalment
    public virtual __Usual btnVytvorSplatku(params __Usual[] x)
    {
        // Empty is tested first, so DToC gets only a real date. A value that is not a date is
        // passed on as its string.
        string cSplatnost = Empty(oDCAKTOD.Value) ? AsString(G.G_DATSPL1[0]) : AsString(oDCAKTOD.Value.IsDate ? DToC((__Date)oDCAKTOD.Value) : oDCAKTOD.Value);
        return F.VytvorSplatku(this, oDCRODCIS.Value, oDCp_dan.Value, cSplatnost, AsString(G.G_FORMAT_BEZ_ROK[0]));
    }
}

public partial class Odtah
{
    public virtual __Usual CelkPrepocet(params __Usual[] x) => F.CelkPrepocet(this, x);
    public virtual __Usual Rôzne_Vymaž_vetu(params __Usual[] x) => F.VymazVetu(this);
    public virtual __Usual _Návrat(params __Usual[] x) => Utilities.Functions.F_Návrat(x != null && x.Length > 0 ? x[0] : __Usual._NIL, new __Usual((object)this));
    public override __Usual EditFocusChange(params __Usual[] x) { base.EditFocusChange(x); return W_Poplatok.Fokus(x); }
    public virtual __Usual _Suma(params __Usual[] x) => Utilities.Functions._Suma(new __Usual((object)this));
    public virtual __Usual StavRiadok(params __Usual[] x) => F.StavRiadok(this, x != null && x.Length > 0 ? x[0] : __Usual._NIL);
    public virtual __Usual PoplZmenaVlastnika(params __Usual[] x) => F.PoplZmenaVlastnika(this);

    // "Vytvor splátku" of the browse (PostInit hides it in the edit window), as CreateInstallmentWindow's: the row under
    // the cursor, its fee as one instalment due on AKTDO, which the first commit's PrepocetDane makes the towing's term
    // (AKTOD + 15 days); without it, PARAMSAMO's first instalment date (datspl1), as 008 AktPocetSplatok dates one
    public virtual __Usual btnVytvorSplatku1(params __Usual[] x)
    {
        // The globals are set from the row before VytvorSplatku is called.
        G.G_RODCIS = (int)oDCRODCIS.Value;
        G.G_RODCIS1 = (int)oDCRODCIS1.Value;
        string cSplatnost = Empty(oDCAKTDO.Value) ? AsString(G.G_DATSPL1[0]) : AsString(oDCAKTDO.Value.IsDate ? DToC((__Date)oDCAKTDO.Value) : oDCAKTDO.Value);
        return F.VytvorSplatku(this, oDCRODCIS.Value, oDCp_dan.Value, cSplatnost, AsString(G.G_FORMAT_BEZ_ROK[0]));
    }
}

public partial class ContractDataWindow
{
    public override __Usual EditFocusChange(params __Usual[] x) { base.EditFocusChange(x); return W_Poplatok.Fokus(x); }
    public virtual __Usual PoplZmenaVlastnika(params __Usual[] x) => F.PoplZmenaVlastnika(this);

    // "Vytvor splátku" (btnVytvorSplatku1), as CreateInstallmentWindow's: the contract's fee as one instalment of the row,
    // due at the start of its validity in the year (AKTOD): the window has no due date, and the first commit's 007
    // StavovaZostavaPredpis counts a contract without an instalment as due from its aktod; without AKTOD, PARAMSAMO's
    // first instalment date (datspl1), as 008 AktPocetSplatok dates a new instalment
    public virtual __Usual btnVytvorSplatku1(params __Usual[] x)
    {
        // The globals take the row's rodcis and rodcis1 before VytvorSplatku is called.
        G.G_RODCIS = (int)oDCRODCIS.Value;
        G.G_RODCIS1 = (int)oDCRODCIS1.Value;
        string cSplatnost = Empty(oDCAKTOD.Value) ? AsString(G.G_DATSPL1[0]) : AsString(oDCAKTOD.Value.IsDate ? DToC((__Date)oDCAKTOD.Value) : oDCAKTOD.Value);
        return F.VytvorSplatku(this, oDCRODCIS.Value, oDCp_dan.Value, cSplatnost, AsString(G.G_FORMAT_BEZ_ROK[0]));
    }

    public virtual __Usual _Návrat(params __Usual[] x)
    {
        Utilities.Functions.F_Návrat(x != null && x.Length > 0 ? x[0] : __Usual._NIL, new __Usual((object)this));
        return new __Usual((object)this);
    }
}

public partial class W_Terasy
{
    public virtual __Usual CelkPrepocet(params __Usual[] x) => F.CelkPrepocet(this, x);
    public virtual __Usual Rôzne_Vymaž_vetu(params __Usual[] x) => F.VymazVetu(this);
    public virtual __Usual _Návrat(params __Usual[] x) => Utilities.Functions.F_Návrat(x != null && x.Length > 0 ? x[0] : __Usual._NIL, new __Usual((object)this));
    public override __Usual EditFocusChange(params __Usual[] x) { base.EditFocusChange(x); return W_Poplatok.Fokus(x); }
    public virtual __Usual _Suma(params __Usual[] x) => Utilities.Functions._Suma(new __Usual((object)this));

    // the instalment row of the terrace fee (then split by btnVytvorSplatkuTerasy by the start date), due on the window's
    // own due date splatnost; without it, PARAMSAMO's first instalment date (datspl1), as 008 AktPocetSplatok dates one
    public virtual __Usual btnVytvorSplatku(params __Usual[] x)
    {
        string cSplatnost = Empty(oDCsplatnost.Value) ? AsString(G.G_DATSPL1[0]) : AsString(oDCsplatnost.Value.IsDate ? DToC((__Date)oDCsplatnost.Value) : oDCsplatnost.Value);
        // A first argument replaces the table name; the default is "Terasy".
        return F.VytvorSplatku(this, oDCRODCIS.Value, oDCP_DAN.Value, cSplatnost, x != null && x.Length > 0 ? AsString(x[0]) : "Terasy");
    }
}

public partial class W_Verej1
{
    public virtual __Usual CelkPrepocet(params __Usual[] x) => F.CelkPrepocet(this, x);
    public virtual __Usual Rôzne_Vymaž_vetu(params __Usual[] x) => F.VymazVetu(this);
    public virtual __Usual _Návrat(params __Usual[] x) => Utilities.Functions.F_Návrat(x != null && x.Length > 0 ? x[0] : __Usual._NIL, new __Usual((object)this));
    public override __Usual EditFocusChange(params __Usual[] x) { base.EditFocusChange(x); return W_Poplatok.Fokus(x); }
    public virtual __Usual _Suma(params __Usual[] x) => Utilities.Functions._Suma(new __Usual((object)this));

    // the instalment row of the fee (then split by btnVytvorSplatkuVerej1), due as W_Terasy's
    public virtual __Usual btnVytvorSplatku(params __Usual[] x)
    {
        string cSplatnost = Empty(oDCsplatnost.Value) ? AsString(G.G_DATSPL1[0]) : AsString(oDCsplatnost.Value.IsDate ? DToC((__Date)oDCsplatnost.Value) : oDCsplatnost.Value);
        // The tax comes from TaxAmountEdit, not a P_DAN edit. The default table name is "Verej1".
        return F.VytvorSplatku(this, oDCRODCIS.Value, TaxAmountEdit.Value, cSplatnost, x != null && x.Length > 0 ? AsString(x[0]) : "Verej1");
    }
}

// shared by the fee windows: the field under the cursor, an object turned non-taxable
public static class W_Poplatok
{
    // the field the cursor entered (EditFocusChange of EntryWindow, W_ParkKarty, ContractDataWindow,
    // CreateInstallmentWindow, and of W_Verej, W_Verej1, W_Terasy, Odtah, W_Priestupky for 008's _Suma), which their
    // Suma, Hľadaj, Vyplň and Index read: as W_SpravPopl8's EditFocusChange
    public static __Usual Fokus(__Usual[] x)
    {
        // With no argument, oEvent is null and nothing is stored.
        object oEvent = x != null && x.Length > 0 ? __Usual.ToObject(x[0]) : null;
        // Only gaining the focus stores the name. Losing it leaves the last name in place.
        if (oEvent != null && (bool)IVarGet(oEvent, "GotFocus"))
            G.pFokusMenoDBFPrem = (string)IVarGet(oEvent, "Name");
        return __Usual._NIL;
    }

    // an object turned non-taxable (EntryWindow, W_Verej): the inverse of EntryWindow's ZmenaObjektuNaDanovyPopl (which
    // deletes the cancelling document and turns rodcis positive again)
    public static __Usual NaNedanovy(DataWindow oOkno, string cTab)
    {
        object oServer = __Usual.ToObject(oOkno.Server);
        // "FORMATNAME" is a marker that stands for the table in G.FORMATNAME. Any other text is
        // taken as the table name.
        string cTabulka = cTab == "FORMATNAME" ? G.FORMATNAME : cTab;
        int nRodcis = (int)Send(oOkno.Server, "FIELDGET", new __Symbol("RODCIS"));
        int nRodcis1 = (int)Send(oOkno.Server, "FIELDGET", new __Symbol("RODCIS1"));
        __Usual nDan = Send(oOkno.Server, "FIELDGET", new __Symbol("P_DAN"));
        int nRecNo = (int)IVarGet(oServer, "RECNO");
        // A negative rodcis marks an object that is already non-taxable. Because the update below
        // makes it negative, a second run never inserts a second document.
        if (nRodcis < 0)
        {
            Utilities.Functions.OZT(nRodcis, "Objekt je už nastavený ako nedaňový");
            return __Usual._NIL;
        }
        TextBox oBox = new TextBox(oOkno.Owner, "Varovanie", "Chceš skutočne nastaviť daňový objekt ako nedaňový ?");
        // These are the Windows message box values: 4 gives the Yes/No buttons and 32 the question
        // icon. The reply 6 is Yes.
        oBox.Type = 4 + 32;
        if ((int)oBox.Show() != 6)
            return __Usual._NIL;
        // The new document gets a fresh time stamp as its tmst.
        string cTmst = AsString(Utilities.Functions.ZistiTimeStamp());
        // sumadokl and sumazost are both the negated tax: a p_dan of 125.5 gives -125.50. rodcis
        // comes from G_RODCIS, and rodcis2 from the row's RODCIS1.
        string cSql = "insert into doklady (tmst,rodcis,rodcis1,rodcis2,a_rok,ks,priezvisko,druhpredpisu,popis,sumadokl,sumazost,datum) values ('"
            + cTmst + "'," + AllTrim(Str(G.G_RODCIS)) + ",0," + AllTrim(Str(nRodcis1)) + ",'" + G.G_ROK + "','" + AsString(G.G_INDKS[0])
            + "','" + AllTrim(G.G_PRIEZV).Replace("'", "''") + "','6','Zmena na nedaňový objekt',-" + StrTran(AllTrim(Str(nDan, 12, 2)), ",", ".")
            + ",-" + StrTran(AllTrim(Str(nDan, 12, 2)), ",", ".") + ",'" + DToC(Today()) + "')";
        if (!(bool)Send(oOkno.Owner, "StmtExec", cSql))
        {
            Send(oOkno.Owner, "Rollback");
            return __Usual._NIL;
        }
        // Both statements run before a single Commit. If either fails, nothing is kept.
        cSql = "update " + cTabulka + " set rodcis=-" + AllTrim(Str(G.G_RODCIS)) + " where tmst='" + AsString(IVarGet(oServer, "tmst")).Replace("'", "''") + "'";
        if (!(bool)Send(oOkno.Owner, "StmtExec", cSql))
        {
            Send(oOkno.Owner, "Rollback");
            return __Usual._NIL;
        }
        Send(oOkno.Owner, "Commit");
        // The browse reopens on the record number read before the change.
        Utilities.Functions.SP4_ReOpenPoplatokOkno(nRecNo, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual((object)oOkno));
        return __Usual._NIL;
    }
}

// the TELVEREL choice dialog (003 opens it with "<VS>nadoba|nehnutelnost|rozhodnutie|subjekt|..."): OK takes the choices
// into the E_* fields and E_NAVRAT = FALSE; Návrat (or closing) leaves E_NAVRAT = TRUE
public partial class DialogTelverel
{
    public override __Usual PostInit(params __Usual[] x)
    {
        // The second argument carries the VS and the kind. It is "" when absent.
        string cExtra = x != null && x.Length > 1 ? AsString(x[1]) : "";
        // Set first, so closing without either button reports a return.
        E_NAVRAT = true;
        // "12345nadoba" gives rodcis "12345" and kind "nadoba". The kind starts at character 6.
        oDCRodcis.Value = AllTrim(Left(cExtra, 5));
        string cDruh = Lower(AllTrim(SubStr(cExtra, 6)));
        Caption = "TELVEREL - " + cDruh;
        // A kind that contains "tri kontroly" ticks nadoba, nehnutelnost and rozhodnutie together.
        oDCchkNadoba.Value = cDruh == "nadoba" || cDruh.Contains("tri kontroly");
        oDCchkNehnutelnost.Value = cDruh == "nehnutelnost" || cDruh.Contains("tri kontroly");
        oDCchkRozhodnutie.Value = cDruh == "rozhodnutie" || cDruh.Contains("tri kontroly");
        subjectCheckBox.Value = cDruh == "subjekt";
        oDCchkSubjektNehnutelnost.Value = cDruh == "subjektnehnutelnost";
        // Comparison stays on unless the kind starts with "bez porovnania".
        oDCchkPorovnaj.Value = !cDruh.StartsWith("bez porovnania");
        oDCDatumDo.Value = DToC(Today());
        return __Usual._NIL;
    }

    public virtual __Usual btnOK(params __Usual[] x)
    {
        E_Porovnaj = (bool)oDCchkPorovnaj.Value;
        E_BlokujIDNehnutelnost = (bool)oDCchkBlokujIDNehnutelnost.Value;
        E_BlokujIDNadoba = (bool)oDCchkBlokujIDNadoba.Value;
        E_BlokujPredpis = (bool)oDCchkBlokujPredpis.Value;
        E_BlokujSplatky = (bool)oDCchkBlokujSplatky.Value;
        E_BlokujNedopl = (bool)oDCchkBlokujNedopl.Value;
        E_BlokujDovPredpis = (bool)oDCchkBlokujDovPredpis.Value;
        E_BlokujPokutu = (bool)oDCchkBlokujPokutu.Value;
        ContractType = AsString(contractTypeComboBox.CurrentText);
        // An empty date gives NullDate and sets WithoutDate. Otherwise the date is parsed from the
        // edit's text.
        E_DATUMDO = Empty(oDCDatumDo.Value) ? __Date.NullDate() : CToD(AsString(oDCDatumDo.CurrentText));
        WithoutDate = Empty(oDCDatumDo.Value);
        // Cleared before EndDialog(1), so the opener sees the choices as taken.
        E_NAVRAT = false;
        EndDialog(1);
        return __Usual._NIL;
    }

    public virtual __Usual btnNavrat(params __Usual[] x)
    {
        E_NAVRAT = true;
        EndDialog(0);
        return __Usual._NIL;
    }
}

public partial class W_Priestupky
{
    public virtual __Usual CelkPrepocet(params __Usual[] x) => F.CelkPrepocet(this, x);
    public virtual __Usual Rôzne_Vymaž_vetu(params __Usual[] x) => F.VymazVetu(this);
    public virtual __Usual _Návrat(params __Usual[] x) => Utilities.Functions.F_Návrat(x != null && x.Length > 0 ? x[0] : __Usual._NIL, new __Usual((object)this));
    public override __Usual EditFocusChange(params __Usual[] x) { base.EditFocusChange(x); return W_Poplatok.Fokus(x); }
    public virtual __Usual _Suma(params __Usual[] x) => Utilities.Functions._Suma(new __Usual((object)this));
}

public partial class W_SpravPopl8
{
    // the menu item "Kópia záznamu" (UPDMENU 13436) copies the current row
    public virtual __Usual Rôzne_Kópia_záznamu(params __Usual[] x) => KopiaZaznamu(x);
}

public partial class W_SplatkovyKalendar
{
    // the browse of the templates again after an edit, standing on the saved template (OK of the edit window sends it)
    public virtual __Usual ReOpenPoplatokOkno(params __Usual[] x)
    {
        // Only the first two arguments are passed on; the rest go as NIL, along with this window.
        return Utilities.Functions.SP4_ReOpenPoplatokOkno(x != null && x.Length > 0 ? x[0] : __Usual._NIL, x != null && x.Length > 1 ? x[1] : __Usual._NIL,
            __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual((object)this));
    }
}
