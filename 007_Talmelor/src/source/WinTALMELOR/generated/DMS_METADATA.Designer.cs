#pragma warning disable 108
using XSharp;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class DMS_METADATA : DataDialog
{

#region Controls

    protected bTools.bBrowser.bBrowser oDCbBrowserDMS;
    protected PushButton oCCbtnZobrazit;
    protected PushButton oCCbtnNavrat;
    protected PushButton oCCbtnNovy;
    protected PushButton oCCbtnUpvs;
    protected PushButton oCCbtnPripojPrilohu;
    protected PushButton oCCbtnEmail;
    protected PushButton oCCbtnPokracuj;
#endregion
        public int E_RETURN;
        protected object oP_Sel;
        protected int P_DokladUpvs;

    private static string EscapeSql(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    private static string UpvsStav(object server)
    {
        string evc = Core.AllTrim((string)RT.IVarGet(server, "EVC"));
        if (RT.Empty(evc)) return "";
        int stav = (int)UtilityFunctions.Functions.SelectValueNumeric("doklady", "pov_rodcis", "a_rok='" + Global.Functions.G_ROK + "' and cisposta='" + EscapeSql(evc) + "'");
        if (stav == 1) return "pripravený pre Úpvs";
        if (stav == 2) return "odoslaný do Úpvs";
        return "";
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnEmail(params __Usual[] uument) { 
        string P_Adresar;
        string P_FileName;
        P_FileName = "test";
        P_Adresar = "c:\\talmelor";
        UtilityFunctions.Functions.OZT(Global.Functions.GEmailFrom + Global.Functions.GParamEmailTo, P_Adresar);

        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnNavrat(params __Usual[] uument) { 
        E_RETURN = -1;
        this.EndWindow(true);

        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnNovy(params __Usual[] uument) { 
        if (oP_Sel == null)
        {
            E_RETURN = -2;
            this.EndWindow(true);
            return this;
        }
        this.P_DokladUpvs = (int)UtilityFunctions.Functions.SelectValueNumeric("doklady", "pov_rodcis", "a_rok='" + Global.Functions.G_ROK + "' and cisposta='" + EscapeSql(Core.AllTrim((string)RT.IVarGet(oP_Sel, "EVC"))) + "'");
        if (this.P_DokladUpvs <= 0)
        {
            E_RETURN = -2;
            this.EndWindow(true);
        }
        else if (this.P_DokladUpvs == 1)
        {
            E_RETURN = -2;
            this.EndWindow(true);
        }
        else if (this.P_DokladUpvs >= 2)
        {
            UtilityFunctions.Functions.OZT("Oznam", "Dokument už bol zaslaný do Úpvs, vytvorenie nového dokumentu nie je možné");
        }
        
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnPokracuj(params __Usual[] uument) { 
        E_RETURN = -3;
        this.EndWindow(true);

        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnPripojPrilohu(params __Usual[] uument) { 
        if (oP_Sel == null) return this;
        string P_IdZaznam = "";
        string P_Prilcesta = "";
        this.P_DokladUpvs = (int)UtilityFunctions.Functions.SelectValueNumeric("doklady", "pov_rodcis", "a_rok='" + Global.Functions.G_ROK + "' and cisposta='" + EscapeSql(Core.AllTrim((string)RT.IVarGet(oP_Sel, "EVC"))) + "'");
        OpenDialog P_Ofd;
        if (this.P_DokladUpvs <= 0)
        {
            UtilityFunctions.Functions.OZT("Oznam", "Dokument nebol určený pre Úpvs, pripojenie prílohy nie je možné");
        }
        else if (this.P_DokladUpvs == 1)
        {
            P_Ofd = new OpenDialog(this, "*.*");
            P_Ofd.Show();
            P_Prilcesta = (string)P_Ofd.FileName;
            P_IdZaznam = (string)UtilityFunctions.Functions.SelectValueString(Global.Functions.G_POSTA_DATABAZA + ".dbo.r_zaznam", "id_zaznam", "rok_dennik=" + Global.Functions.G_ROK + " and evc_zaznam_rok='" + EscapeSql(Core.AllTrim((string)RT.IVarGet(oP_Sel, "EVC"))) + "'");
            UtilityFunctions.Functions.PripojPrilohu_IRSP(P_IdZaznam, P_Prilcesta, true, "", "", false);
            
        }
        else if (this.P_DokladUpvs >= 2)
        {
            UtilityFunctions.Functions.OZT("Oznam", "Dokument už bol zaslaný do Úpvs, pripojenie prílohy nie je možné");
        }
        
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnUpvs(params __Usual[] uument) { 
        if (oP_Sel == null) return this;
        bool DMControl;
        string P_Cesta;
        string P_CurFile;
        string P_PREDM_DOK;
        string P_Msg;
        P_CurFile = (string)UtilityFunctions.Functions.SelectValueString(Global.Functions.G_POSTA_DATABAZA + ".dbo.r_zaznam", "id_zaznam", "rok_dennik=" + Global.Functions.G_ROK + " and evc_zaznam_rok='" + EscapeSql(Core.AllTrim((string)RT.IVarGet(oP_Sel, "EVC"))) + "'");
        P_Cesta = (string)UtilityFunctions.Functions.SelectValueString(Global.Functions.G_POSTA_DATABAZA + ".dbo.r_zaznam", "id_ex_posta", "rok_dennik=" + Global.Functions.G_ROK + " and evc_zaznam_rok='" + EscapeSql(Core.AllTrim((string)RT.IVarGet(oP_Sel, "EVC"))) + "'");
        this.P_DokladUpvs = (int)UtilityFunctions.Functions.SelectValueNumeric("doklady", "pov_rodcis", "a_rok='" + Global.Functions.G_ROK + "' and cisposta='" + EscapeSql(Core.AllTrim((string)RT.IVarGet(oP_Sel, "EVC"))) + "'");
        P_PREDM_DOK = (string)UtilityFunctions.Functions.SelectValueString("doklady", "tmst", "a_rok='" + Global.Functions.G_ROK + "' and cisposta='" + EscapeSql(Core.AllTrim((string)RT.IVarGet(oP_Sel, "EVC"))) + "'");
        if (this.P_DokladUpvs <= 0)
        {
            UtilityFunctions.Functions.OZT("Oznam", "Dokument nebol určený pre Úpvs");
        }
        else if (this.P_DokladUpvs == 1)
        {
            P_Msg = "Odpoveď YES\r\n-----------------";
            P_Msg += "\r\nDokument bude odoslaný do el. schránky odosielateľa, úprava dokumentu alebo pripojenie prílohy už nebude možné.";
            P_Msg += "\r\n\r\nOdpoveď NO\r\n-----------------";
            P_Msg += "\r\nDokument nebude odoslaný do el. schránky odosielateľa,úprava dokumentu a pripojenie prílohy je naďalej možné.";
            if (!(bool)((bool)UtilityFunctions.Functions.OznamOtazka("Odoslanie do Úpvs", P_Msg)))
            {
                return this;
            }
            DMControl = (bool)UtilityFunctions.Functions.OdosliDoUpvs(P_Cesta, P_CurFile, (string)P_PREDM_DOK, true);
            if (DMControl)
            {
                UtilityFunctions.Functions.OZT("Upozornenie", "Dokument bol úspešne odoslaný do Úpvs");
            }
            else
            {
                UtilityFunctions.Functions.OZT("Upozornenie", "Odoslanie dDokumentu nebolo úspešné");
            }
            
        }
        else if (this.P_DokladUpvs >= 2)
        {
            UtilityFunctions.Functions.OZT("Oznam", "Dokument už bol zaslaný do Úpvs");
        }
        
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnZobrazit(params __Usual[] uument) { 
        if (oP_Sel == null) return this;
        this.P_DokladUpvs = (int)UtilityFunctions.Functions.SelectValueNumeric("doklady", "pov_rodcis", "a_rok='" + Global.Functions.G_ROK + "' and cisposta='" + EscapeSql(Core.AllTrim((string)RT.IVarGet(oP_Sel, "EVC"))) + "'");
        if (this.P_DokladUpvs <= 0)
        {
            E_RETURN = (int)RT.IVarGet(oP_Sel, "id");
            this.EndWindow(true);
        }
        else if (this.P_DokladUpvs == 1)
        {
            E_RETURN = (int)RT.IVarGet(oP_Sel, "id");
            this.EndWindow(true);
        }
        else if (this.P_DokladUpvs >= 2)
        {
            UtilityFunctions.Functions.OZT("Oznam", "Dokument už bol zaslaný do Úpvs, úprava dokumentu nie je možné");
            E_RETURN = (int)RT.IVarGet(oP_Sel, "id");
            this.EndWindow(true);
        }
        
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
    public override __Usual PostInit(params __Usual[] uargs) { 
        int nArgs = uargs == null ? 0 : uargs.Length;
        __Usual uExtra = nArgs >= 4 ? uargs[3] : __Usual._NIL;
        string cStinitData;
        cStinitData = Core.Left((string)uExtra, 1);
        if (RT.__StringEquals(cStinitData, "T"))
        {
            
        }
        else
        {
            oCCbtnNovy.Caption = "Pohľad - nový dokument";
        }

        if (!RT.Empty(Global.Functions.G_OPBK) && RT.Val(Global.Functions.G_ROK) >= 2015)
        {
            oCCbtnUpvs.Show();
            oCCbtnPripojPrilohu.Show();
        }

        if (Global.Functions.G_DANZNEHN && RT.__StringEquals(Global.Functions.G_VERSION, "Dralatix"))
        {
            oCCbtnPokracuj.Show();
        }
            

        uExtra = RT.SubStr(uExtra, 2);
        ZadefinujbBrowserDMS((string)uExtra);

        return __Usual._NIL;
    }

    public virtual __Usual ZadefinujbBrowserDMS(string pPodmDoklady) {
        bTools.bBrowser.bDataColumn oCol;
        string cSql;
        cSql = "SELECT EVC,POPIS,zar_datum,suma,ID,ID_EXT_APP FROM "+Global.Functions.SQL_UCTZDROJ+".dbo.DMS_METADATA ";
        cSql = cSql + " WHERE ID in (select KodObalka from doklady where "+Global.Functions.G_RokPodmienka+" and "+pPodmDoklady+")";
        cSql = cSql + " and (DRUH = 'Pošta'  or DRUH = 'Výmer')";
        cSql = cSql + " ORDER BY ZAR_DATUM DESC ";
        oP_Sel = new SQLSelect(cSql, Global.Functions.oSpojenie1);
        ((SQLSelect)oP_Sel).Execute();
        if (!((bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(oP_Sel))))
        {
            return false;
        }

        if ((bool)RT.IVarGet(oP_Sel, "EOF"))
        {
            ((SQLSelect)oP_Sel).Close();
            oP_Sel = null;
            return this;
        }

        oDCbBrowserDMS.Enable();
        oDCbBrowserDMS.Use(oP_Sel, new __Array(new __Usual[0]));
        if (RT.Empty(Core.AllTrim((string)RT.IVarGet(oP_Sel, "EVC"))))
        {
            this.P_DokladUpvs = 0;
        }
        else
        {
            this.P_DokladUpvs = (int)UtilityFunctions.Functions.SelectValueNumeric("doklady", "pov_rodcis", "a_rok='" + Global.Functions.G_ROK + "' and cisposta='" + EscapeSql(Core.AllTrim((string)RT.IVarGet(oP_Sel, "EVC"))) + "'");
        }
        
        oCol = new bTools.bBrowser.bDataColumn(oDCbBrowserDMS, oP_Sel, new CodeBlock(new Projector<__Usual, __Usual>(Server => RT.IVarGet(__Usual.ToObject(Server), "POPIS")), " {|Server| Server:POPIS}"), ControlSymbols._expression);
        oCol.Caption = "Popis";
        oCol.ValType = "C";
        oCol.Width = 150;
        oCol.Background = new Brush(new Color(213, 234, 255));
        oDCbBrowserDMS.AddColumn(oCol);
        oDCbBrowserDMS.OpenColumn(oCol, 1);
        oCol = new bTools.bBrowser.bDataColumn(oDCbBrowserDMS, oP_Sel, new CodeBlock(new Projector<__Usual, __Usual>(Server => RT.IVarGet(__Usual.ToObject(Server), "EVC")), " {|Server| Server:EVC}"), ControlSymbols._expression);
        oCol.Caption = "Evc";
        oCol.ValType = "C";
        oCol.Width = 90;
        oCol.Background = new Brush(new Color(213, 234, 255));
        oDCbBrowserDMS.AddColumn(oCol);
        oDCbBrowserDMS.OpenColumn(oCol, 2);
        oCol = new bTools.bBrowser.bDataColumn(oDCbBrowserDMS, oP_Sel, new CodeBlock(new Projector<__Usual, __Usual>(Server => RT.IVarGet(__Usual.ToObject(Server), "ZAR_DATUM")), " {|Server| Server:ZAR_DATUM}"), ControlSymbols._expression);
        oCol.Caption = "Dátum";
        oCol.ValType = "C";
        oCol.Width = 120;
        oCol.Background = new Brush(new Color(213, 234, 255));
        oDCbBrowserDMS.AddColumn(oCol);
        oDCbBrowserDMS.OpenColumn(oCol, 3);
        oCol = new bTools.bBrowser.bDataColumn(oDCbBrowserDMS, oP_Sel, new CodeBlock(new Projector<__Usual, __Usual>(Server => RT.IVarGet(__Usual.ToObject(Server), "SUMA")), " {|Server| Server:SUMA}"), ControlSymbols._expression);
        oCol.Caption = "Suma";
        oCol.ValType = "N";
        oCol.Width = 80;
        oCol.FieldSpec = new SumFieldSpec();
        oCol.Background = new Brush(new Color(213, 234, 255));
        oDCbBrowserDMS.AddColumn(oCol);
        oDCbBrowserDMS.OpenColumn(oCol, 4);
        oCol = new bTools.bBrowser.bDataColumn(oDCbBrowserDMS, oP_Sel, new CodeBlock(new Projector<__Usual, __Usual>(Server => RT.IVarGet(__Usual.ToObject(Server), "ID")), " {|Server| Server:ID}"), ControlSymbols._expression);
        oCol.Caption = "ID";
        oCol.ValType = "N";
        oCol.Width = 40;
        oCol.Background = new Brush(new Color(213, 234, 255));
        oDCbBrowserDMS.AddColumn(oCol);
        oDCbBrowserDMS.OpenColumn(oCol, 5);
        if (this.P_DokladUpvs == 0)
        {
            oCol = new bTools.bBrowser.bDataColumn(oDCbBrowserDMS, oP_Sel, new CodeBlock(new Projector<__Usual, __Usual>(Server => UpvsStav(__Usual.ToObject(Server))), " {|Server| UpvsStav(Server)}"), ControlSymbols._expression);
            oCol.Caption = "Úpvs";
            oCol.ValType = "C";
            oCol.Width = 60;
            oCol.Background = new Brush(new Color(213, 234, 255));
            oDCbBrowserDMS.AddColumn(oCol);
            oDCbBrowserDMS.OpenColumn(oCol, 6);

        }
        else if (this.P_DokladUpvs == 1)
        {
            oCol = new bTools.bBrowser.bDataColumn(oDCbBrowserDMS, oP_Sel, new CodeBlock(new Projector<__Usual, __Usual>(Server => UpvsStav(__Usual.ToObject(Server))), " {|Server| UpvsStav(Server)}"), ControlSymbols._expression);
            oCol.Caption = "Úpvs";
            oCol.ValType = "C";
            oCol.Width = 60;
            oCol.Background = new Brush(new Color(213, 234, 255));
            oDCbBrowserDMS.AddColumn(oCol);
            oDCbBrowserDMS.OpenColumn(oCol, 6);

        }
        else if (this.P_DokladUpvs == 2)
        {
            oCol = new bTools.bBrowser.bDataColumn(oDCbBrowserDMS, oP_Sel, new CodeBlock(new Projector<__Usual, __Usual>(Server => UpvsStav(__Usual.ToObject(Server))), " {|Server| UpvsStav(Server)}"), ControlSymbols._expression);
            oCol.Caption = "Úpvs";
            oCol.ValType = "C";
            oCol.Width = 120;
            oCol.Background = new Brush(new Color(213, 234, 255));
            oDCbBrowserDMS.AddColumn(oCol);
            oDCbBrowserDMS.OpenColumn(oCol, 6);

        }
        
        oDCbBrowserDMS.RowHeight = 22;
        oDCbBrowserDMS.EnableRowResize(true);
        oDCbBrowserDMS.EnableSelector(true);
        oDCbBrowserDMS.CurrentMode = ControlSymbols._line;
        oDCbBrowserDMS.CaptionHeight = 40;
        oDCbBrowserDMS.Recalculate();
        oDCbBrowserDMS.Refresh();
        if (!(oP_Sel == null))
        {
            this.GoTop();
        }
        
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Close(params __Usual[] uargs) { 
        int nArgs;
        if (uargs == null)
        {
            nArgs = 0;
        }
        else
        {
            nArgs = uargs.Length;
        }

        __Usual oEvent = nArgs < 1 ? __Usual._NIL : uargs[0];
        base.Close(oEvent);
        if (E_RETURN == 0)
        {
            E_RETURN = -1;
        }

        return this;
    }

}
