using System;
using System.Runtime.CompilerServices;
using VO;
using XSharp;
using XSharp.Internal;

public partial class EvidOknoBr : VO.DataWindow
{
    [ClipperCallingConvention(new string[] {})]
    public virtual __Usual OpenPozButton([CompilerGenerated] params __Usual[] x)
    {
        OtvorButtonOknoDzN("POZ");
        return this;
    }

    [ClipperCallingConvention(new string[] {})]
    public override __Usual PreValidate([CompilerGenerated] params __Usual[] x)
    {
        base.PreValidate();
        if (!XSharp.RT.Functions.Empty(this.oDCFOfirma.Value))
        {
            this.oDCIndPrav1.Show();
        }
        else
        {
            this.oDCIndPrav1.Hide();
        }
        if (!XSharp.RT.Functions.Empty(this.oDCRCMANZEL.Value))
        {
            this.oDCRCMANZEL.Show();
        }
        else
        {
            this.oDCRCMANZEL.Hide();
        }
        if (XSharp.Core.Functions.Lower(Global.Functions.pFokusMenoDBFPrem) == "pozn" && Global.Functions.G_POZNAMKA && XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto"))
        {
            if (__Usual.__InexactNotEquals(AssessmentUtils.Functions.SelectValueString("evidpopl", "a_rok", "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCRODCIS.Value))), Global.Functions.G_ROK + XSharp.Core.Functions.AllTrim((string) Global.Functions.G_INDKS[0])))
            {
                XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "NastavPoznamku");
                if (__Usual.__InexactNotEquals(this.EditYear.Value, Global.Functions.G_ROK + XSharp.Core.Functions.AllTrim((string) Global.Functions.G_INDKS[0])))
                {
                    this.EditNote.Value = XSharp.Core.Functions.AllTrim((string) AssessmentUtils.Functions.SelectValueString("poznamka", "pozn", Global.Functions.G_RokPodmienka + " and ks='" + Global.Functions.G_INDKS[0] + "' and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCRODCIS.Value))));
                }
            }
            this.ZapisPoznamky(this.oDCRODCIS.Value, XSharp.Core.Functions.AllTrim((string) this.EditNote.CurrentText));
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] {})]
    public virtual __Usual OpenStaButton([CompilerGenerated] params __Usual[] x)
    {
        OtvorButtonOknoDzN("STA");
        return this;
    }

    [ClipperCallingConvention(new string[] {})]
    public virtual __Usual UNIT([CompilerGenerated] params __Usual[] x)
    {
        if (Global.Functions.G_DANZNEHN)
        {
            OtvorButtonOknoDzN("BSP");
        }
        else
        {
            OtvorButtonOkno("UNI");
        }
        return this;
    }

    [ClipperCallingConvention(new string[] {"prodcis", "ppozn"})]
    public virtual __Usual ZapisPoznamky([CompilerGenerated] params __Usual[] x)
    {
        int nParametre;
        if (x == null)
        {
            nParametre = 0;
        }
        else
        {
            nParametre = x.Length;
        }
        __Usual rodcis = nParametre >= 1 ? x[0] : __Usual._NIL;
        __Usual pozn = nParametre >= 2 ? x[1] : __Usual._NIL;
        SQLSelect nDoklad = new SQLSelect("select * from poznamka where " + Global.Functions.G_RokPodmienka + " and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(rodcis)) + " and " + Global.Functions.G_KSPodmienka, Global.Functions.oSpojenie1);
        nDoklad.Execute();
        if (!AssessmentUtils.Functions.ShowSelError_xide(false, false, nDoklad))
        {
            AssessmentUtils.Functions.OZT(
                XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(rodcis)) + "/" + Global.Functions.G_INDKS[0],
                "Chyba pri hľadaní poznámky");
            return this;
        }
        string pozn1;
        if ((bool) nDoklad.BoF && (bool) nDoklad.EoF)
        {
            nDoklad.Close();
            if (XSharp.RT.Functions.Empty(pozn))
            {
                XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "Commit");
                return this;
            }
            pozn1 = (string) ("insert into poznamka values('" + AssessmentUtils.Functions.ZistiTimeStamp() + "'," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(rodcis)) + ",'" + Global.Functions.G_INDKS[0] + "','" + XSharp.Core.Functions.AllTrim((string) pozn).Replace("'", "''") + "'");
            pozn1 = pozn1 + "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(rodcis)) + "," + Global.Functions.G_ROK + ",'" + Global.Functions.G_ROK + "')";
            if (!(bool) XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "StmtExec", pozn1))
            {
                XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "Rollback");
                return this;
            }
        }
        else
        {
            string pozn0 = XSharp.Core.Functions.AllTrim((string) nDoklad.FIELDGET(FieldSymbols._pozn));
            nDoklad.Close();
            if (XSharp.RT.Functions.Empty(pozn) && XSharp.RT.Functions.Empty(pozn0))
            {
                return this;
            }
            if (__Usual.__InexactEquals(pozn, pozn0) && XSharp.RT.Functions.Len(pozn) == XSharp.RT.Functions.Len(pozn0))
            {
                return this;
            }
            pozn1 = "update poznamka set pozn='" + XSharp.Core.Functions.AllTrim((string) pozn).Replace("'", "''");
            pozn1 = $"{pozn1}' where rodcis={XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(rodcis))} and {Global.Functions.G_KSPodmienka} and {Global.Functions.G_RokPodmienka}";
            if (!(bool) XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "StmtExec", pozn1))
            {
                XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "Rollback");
                return this;
            }
        }
        XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "Commit");
        return this;
    }

    [ClipperCallingConvention(new string[] {})]
    public virtual __Usual ZistiTmstDokladu([CompilerGenerated] params __Usual[] x)
    {
        string tmst = "";
        if (!((object) this.auDatabBrowserDoklady == null) && XSharp.RT.Functions.Len(this.auDatabBrowserDoklady) != 0)
        {
            int nArrRiadok;
            if (!XSharp.RT.Functions.Empty(nArrRiadok = (int) this.oDCbBrowserDoklady.SelectionFirstRow()) && !XSharp.RT.Functions.Empty(((IIndexer) this.auDatabBrowserDoklady[nArrRiadok - 1])[0]))
            {
                tmst = (string) ((IIndexer) this.auDatabBrowserDoklady[nArrRiadok - 1])[0];
                return tmst;
            }
            return "";
        }
        return "";
    }

    [ClipperCallingConvention(new string[] {})]
    public virtual __Usual Rôzne_Obraz([CompilerGenerated] params __Usual[] x)
    {
        ViewAs(FieldSymbols._formview);
        return this;
    }

    [ClipperCallingConvention(new string[] {})]
    public virtual __Usual Rôzne_Riadok([CompilerGenerated] params __Usual[] x)
    {
        ViewAs(FieldSymbols._browseview);
        return this;
    }

    [ClipperCallingConvention(new string[] {"oMouseEvent"})]
    public override __Usual MouseButtonDoubleClick([CompilerGenerated] params __Usual[] x)
    {
        int nParametre;
        if (x == null)
        {
            nParametre = 0;
        }
        else
        {
            nParametre = x.Length;
        }
        __Usual oMouesEvent = nParametre >= 1 ? x[0] : __Usual._NIL;
        bool lckOkno = (__Symbol) this.CurrentView == FieldSymbols._browseview;
        if (XSharp.Core.Functions.At("oprava", (string) this.Caption) < 1)
        {
            if (!lckOkno)
            {
                Rôzne_Riadok();
            }
            else
            {
                Rôzne_Obraz();
            }
        }
        return this;
    }
}
