using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using XSharp;
using XSharp.VO;
using VO;

#pragma warning disable 219

public partial class DlgZmeny : DialogWindow
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnEvidpoplICO(params __Usual[] args) {
        __Usual c = "";
        if (!(bool)(UTILDZN.Functions.OznamOtazka(new __Usual[] {"Doplnenie a úprava položky ICO do evidpopl ","Chceš pokračovať ?"}))) return __Usual._NIL;
        if ((bool)this.oDCchkIcoRodcis.Value && !(bool)( UTILDZN.Functions.OznamOtazka(new __Usual[] {"Je nastavené ICO=Rodcis ","Chceš pokračovať ?"}))) return __Usual._NIL;
        Global.Functions.oInfoOkno.info(new __Usual[] {"Čakaj","Úprava EvidPopl"});
        SQLSelect oThis = new SQLSelect((__Usual)"select * from evidpopl where rodcis=(select Min(rodcis) from evidpopl)", Global.Functions.oSpojenie1);
        oThis.Execute();
        if (!(bool)( UTILDZN.Functions.ShowSelError_xide(new __Usual[] {false, true, oThis}))  ||  (bool)oThis.BoF) {
            UTILDZN.Functions.OZT(new __Usual[] {"Úprava EvidPopl", "Chyba pri čítaní"});
            oThis.Close();
            Global.Functions.oInfoOkno.Hide();
            return false;
        }
        if (oThis.FieldInfo(((__Usual)1), "ICO") == __Usual._NIL) {
            oThis.Close();
            c = "alter table evidpopl add ico numeric(12,0)";
            Global.Functions.oInfoOkno.info(new __Usual[] {c,"Úprava Evidpopl add ico"});
            if (!(bool)( XSharp.RT.Functions.Send(this.Owner, "StmtExec", c))) {
                Global.Functions.oInfoOkno.Hide();
                XSharp.RT.Functions.Send(this.Owner, "Rollback");
                return __Usual._NIL;
            }
            XSharp.RT.Functions.Send(this.Owner, "Commit");
            c = " CREATE NONCLUSTERED INDEX ico ON evidpopl (ico)";
            Global.Functions.oInfoOkno.info(new __Usual[] {c,"Index ico"});
            if (!(bool)( XSharp.RT.Functions.Send(this.Owner, "StmtExec", c))) {
                Global.Functions.oInfoOkno.Hide();
                XSharp.RT.Functions.Send(this.Owner, "Rollback");
                return __Usual._NIL;
            }
            XSharp.RT.Functions.Send(this.Owner, "Commit");
        }
        else {
            oThis.Close();
        }
        c = "update evidpopl set ico=0 ";
        Global.Functions.oInfoOkno.info(new __Usual[] {c,"Úprava evidpopl"});
        if (!(bool)( XSharp.RT.Functions.Send(this.Owner, "StmtExec", c))) {
            Global.Functions.oInfoOkno.Hide();
            XSharp.RT.Functions.Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        XSharp.RT.Functions.Send(this.Owner, "Commit");
        c = "update evidpopl set ico=convert(FLOAT,replace(replace(rc,'/',''),' ','')) where prav='.T.' and ico=0 and rodcis in (select rodcis from " + ((__Usual)Global.Functions.G_DBESKRATKA) + " where ks='02') and Len(rc)>2";
        Global.Functions.oInfoOkno.info(new __Usual[] {c,"Úprava evidpopl"});
        if (!(bool)( XSharp.RT.Functions.Send(this.Owner, "StmtExec", c))) {
            Global.Functions.oInfoOkno.Hide();
            XSharp.RT.Functions.Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        XSharp.RT.Functions.Send(this.Owner, "Commit");
        if ((bool)this.oDCchkIcoRodcis.Value) {
            c = "update evidpopl set ico=convert(FLOAT,replace(replace(rc,'/',''),' ','')) where prav='.F.' and ico=0 and rodcis in (select rodcis from " + ((__Usual)Global.Functions.G_DBESKRATKA) + " where ks='02') and Len(rc)>2";
            c = c + " and (convert(FLOAT,replace(replace(rc,'/',''),' ','')) IN (select ico from " + ((__Usual)Global.Functions.G_IKNtext) + "vl)";
            c = c + " or convert(FLOAT,replace(replace(rc,'/',''),' ','')) IN (select rci from " + ((__Usual)Global.Functions.G_IKNtext) + "vl)";
            c = c + " or convert(FLOAT,replace(replace(rc,'/',''),' ','')) IN (select ico from " + ((__Usual)Global.Functions.G_IKNtext) + "uz))";
            Global.Functions.oInfoOkno.info(new __Usual[] {c,"Úprava evidpopl"});
            if (!(bool)( XSharp.RT.Functions.Send(this.Owner, "StmtExec", c))) {
                Global.Functions.oInfoOkno.Hide();
                XSharp.RT.Functions.Send(this.Owner, "Rollback");
                return __Usual._NIL;
            }
            XSharp.RT.Functions.Send(this.Owner, "Commit");
        }
        c = @"update evidpopl set ico=convert(INT,Left(replace(replace(rc,'/',''),' ',''),6)) where prav='.F.' and ico=0 and rodcis in (select rodcis from " + ((__Usual)Global.Functions.G_DBESKRATKA) + " where ks='02') and Len(rc)>=6";
        Global.Functions.oInfoOkno.info(new __Usual[] {c,"Úprava evidpopl"});
        if (!(bool)( XSharp.RT.Functions.Send(this.Owner, "StmtExec", c))) {
            Global.Functions.oInfoOkno.Hide();
            XSharp.RT.Functions.Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        XSharp.RT.Functions.Send(this.Owner, "Commit");
        c = "update evidpopl set ico=convert(INT,(substring(LTrim(Str(ico)),1,2)+LTrim(Str(convert(INT,substring(LTrim(Str(ico)),3,1))-5))+substring(LTrim(Str(ico)),4,3))) ";
        c = c + " where prav='.F.' and rodcis in (select rodcis from " + ((__Usual)Global.Functions.G_DBESKRATKA) + " where ks='02') and Len(ico)=6 and convert(INT,(substring(LTrim(Str(ico)),3,1)))>=5";
        Global.Functions.oInfoOkno.info(new __Usual[] {c,"Úprava evidpopl"});
        if (!(bool)( XSharp.RT.Functions.Send(this.Owner, "StmtExec", c))) {
            Global.Functions.oInfoOkno.Hide();
            XSharp.RT.Functions.Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        XSharp.RT.Functions.Send(this.Owner, "Commit");
        c = "update kataster_ico set icoU=0 ";
        Global.Functions.oInfoOkno.info(new __Usual[] {c,"Úprava kataster_ico"});
        if (!(bool)( XSharp.RT.Functions.Send(this.Owner, "StmtExec", c))) {
            Global.Functions.oInfoOkno.Hide();
            XSharp.RT.Functions.Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        XSharp.RT.Functions.Send(this.Owner, "Commit");
        c = "update kataster_ico set icoU=ico where rodcis IN (select rodcis from evidpopl where prav='.T.')";
        Global.Functions.oInfoOkno.info(new __Usual[] {c,"Úprava evidpopl"});
        if (!(bool)( XSharp.RT.Functions.Send(this.Owner, "StmtExec", c))) {
            Global.Functions.oInfoOkno.Hide();
            XSharp.RT.Functions.Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        XSharp.RT.Functions.Send(this.Owner, "Commit");
        if ((bool)this.oDCchkIcoRodcis.Value) {
            c = "update kataster_ico set icoU=ico where rodcis IN (select rodcis from evidpopl where prav='.F.')";
            c = c + " and (ico IN (select ico from " + ((__Usual)Global.Functions.G_IKNtext) + "vl)";
            c = c + " or ico IN (select rci from " + ((__Usual)Global.Functions.G_IKNtext) + "vl)";
            c = c + " or ico IN (select ico from " + ((__Usual)Global.Functions.G_IKNtext) + "uz))";
            Global.Functions.oInfoOkno.info(new __Usual[] {c,"Úprava evidpopl"});
            if (!(bool)( XSharp.RT.Functions.Send(this.Owner, "StmtExec", c))) {
                Global.Functions.oInfoOkno.Hide();
                XSharp.RT.Functions.Send(this.Owner, "Rollback");
                return __Usual._NIL;
            }
            XSharp.RT.Functions.Send(this.Owner, "Commit");
        }
        c = "update kataster_ico set icoU=convert(int,substring(ltrim(str(ico)),1,6)) where icoU=0 ";
        c = c + " and rodcis IN (select rodcis from evidpopl where prav='.F.') and Len(ico)>=6";
        Global.Functions.oInfoOkno.info(new __Usual[] {c,"Úprava kataster_ico"});
        if (!(bool)( XSharp.RT.Functions.Send(this.Owner, "StmtExec", c))) {
            Global.Functions.oInfoOkno.Hide();
            XSharp.RT.Functions.Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        XSharp.RT.Functions.Send(this.Owner, "Commit");
        c = "update  kataster_ico set icoU=convert(INT,";
        c = c + " substring(LTrim(Str(icoU)),1,2)+LTrim(Str(convert(INT,substring(LTrim(Str(icoU)),3,1))-5))+substring(LTrim(Str(icoU)),4,3)";
        c = c + ") where rodcis IN (select rodcis from evidpopl where prav='.F.')";
        c = c + " and Len(icoU)=6 and convert(int,(substring(ltrim(str(icoU)),3,1)))>=5 ";
        Global.Functions.oInfoOkno.info(new __Usual[] {c,"Úprava  kataster_ico"});
        if (!(bool)( XSharp.RT.Functions.Send(this.Owner, "StmtExec", c))) {
            Global.Functions.oInfoOkno.Hide();
            XSharp.RT.Functions.Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        XSharp.RT.Functions.Send(this.Owner, "Commit");
        if ((bool)UTILDZN.Functions.OznamOtazka(new __Usual[] {"Úprava databázy VL","Chceš odstrániť 19 vo VL pre KPV=3 (FO)?"})) {
            c = "update  " + ((__Usual)Global.Functions.G_IKNtext) + "vl set ico=convert(int,substring(LTrim(RTrim(Str(ico))),3,12))";
            c = c + " where kpv=3 and len(ico)=8 and substring(LTrim(RTrim(Str(ico))),1,2)='19'";
            if (!(bool)( XSharp.RT.Functions.Send(this.Owner, "StmtExec", c))) {
                XSharp.RT.Functions.Send(this.Owner, "Rollback");
                return __Usual._NIL;
            }
            XSharp.RT.Functions.Send(this.Owner, "Commit");
            c = "update  " + ((__Usual)Global.Functions.G_IKNtext) + "vl set rci=convert(int,substring(LTrim(RTrim(Str(rci))),3,12))";
            c = c + " where kpv=3 and len(rci)=8 and substring(LTrim(RTrim(Str(rci))),1,2)='19'";
            if (!(bool)( XSharp.RT.Functions.Send(this.Owner, "StmtExec", c))) {
                XSharp.RT.Functions.Send(this.Owner, "Rollback");
                return __Usual._NIL;
            }
            XSharp.RT.Functions.Send(this.Owner, "Commit");
            c = "update  " + ((__Usual)Global.Functions.G_IKNtext) + "vl set rci=convert(int,substring(LTrim(RTrim(Str(rci))),4,12))";
            c = c + " where kpv=3 and len(rci)=9 and substring(LTrim(RTrim(Str(rci))),1,3)='-19'";
            if (!(bool)( XSharp.RT.Functions.Send(this.Owner, "StmtExec", c))) {
                XSharp.RT.Functions.Send(this.Owner, "Rollback");
                return __Usual._NIL;
            }
            XSharp.RT.Functions.Send(this.Owner, "Commit");
        }
        if ((bool)UTILDZN.Functions.OznamOtazka(new __Usual[] {"Úprava databázy UZ","Chceš odstrániť 19 v UZ pre KPV=3 (FO)?"})) {
            c = "update  " + ((__Usual)Global.Functions.G_IKNtext) + "uz set ico=convert(int,substring(LTrim(RTrim(Str(ico))),3,12))";
            c = c + " where kpv=3 and len(ico)=8 and substring(LTrim(RTrim(Str(ico))),1,2)='19'";
            if (!(bool)( XSharp.RT.Functions.Send(this.Owner, "StmtExec", c))) {
                XSharp.RT.Functions.Send(this.Owner, "Rollback");
                return __Usual._NIL;
            }
            XSharp.RT.Functions.Send(this.Owner, "Commit");
        }
        Global.Functions.oInfoOkno.Hide();
        return __Usual._NIL;
    }

}
