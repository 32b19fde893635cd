// Members of the public-space window W_Verej that its code calls and that came without their code (written from the
// callers and the sibling fee windows of part 010 that have them), and the date FieldSpec DATUM of its views.
using VO;
using XSharp;
using static XSharp.RT.Functions;

public partial class W_Verej
{
    protected VO.Font oFont;

    public virtual __Usual Rôzne_Obraz(params __Usual[] x)
    {
        ViewAs(new __Symbol("FORMVIEW"));
        return new __Usual((object)this);
    }

    public virtual __Usual Rôzne_Riadok(params __Usual[] x)
    {
        ViewAs(new __Symbol("BROWSEVIEW"));
        return new __Usual((object)this);
    }

    public virtual __Usual _Návrat(params __Usual[] x)
    {
        Utilities.Functions.F_Návrat(x != null && x.Length > 0 ? x[0] : __Usual._NIL, new __Usual((object)this));
        return new __Usual((object)this);
    }

    public virtual __Usual StavRiadok(params __Usual[] x) => Z09_TaldaNor.Functions.StavRiadok(this, x != null && x.Length > 0 ? x[0] : __Usual._NIL);
    public override __Usual EditFocusChange(params __Usual[] x) { base.EditFocusChange(x); return W_Poplatok.Fokus(x); }
    public virtual __Usual _Suma(params __Usual[] x) => Utilities.Functions._Suma(new __Usual((object)this));

    // Užívateľ 7: the row's change of owner, as the fee windows of 010 join their menu item to it
    public virtual __Usual Užívateľ__7(params __Usual[] x) => PoplZmenaVlastnika(oDCRODCIS.Value);

    // Užívateľ 9: the object becomes non-taxable (as EntryWindow's)
    public virtual __Usual ZmenaObjektuNaNedanovyPopl(params __Usual[] x) => W_Poplatok.NaNedanovy(this, "FORMATNAME");

    // "Vytvor splátku" of the browse (PostInit hides it in the edit window), as CreateInstallmentWindow's: the row under
    // the cursor, its tax as one instalment due on the window's own due date splatnost (NaplnVerej, OK, UpdVerej); without
    // it, PARAMSAMO's first instalment date (datspl1), as 008 AktPocetSplatok dates a new instalment
    public virtual __Usual btnVytvorSplatku1(params __Usual[] x)
    {
        Global.Functions.G_RODCIS = (int)oDCRODCIS.Value;
        Global.Functions.G_RODCIS1 = (int)oDCrodcis1.Value;
        string cSplatnost = Empty(oDCsplatnost.Value) ? AsString(Global.Functions.G_DATSPL1[0]) : AsString(oDCsplatnost.Value.IsDate ? DToC((__Date)oDCsplatnost.Value) : oDCsplatnost.Value);
        return Z09_TaldaNor.Functions.VytvorSplatku(this, oDCRODCIS.Value, oDCP_DAN.Value, cSplatnost, AsString(Global.Functions.G_FORMAT_BEZ_ROK[0]));
    }
}

// a date column of the views (doklady: date delivered, date due)
public class DATUM : VO.FieldSpec
{
    public DATUM() : base(new HyperLabel("DATUM"), "D", 10, 0) { }
}
