using System.Runtime.CompilerServices;

using XSharp;
using VO;
#pragma warning disable RS0016
/// <summary>
/// The EvidOknoBr DataWindow Window.<br/>
/// </summary>
public partial class EvidOknoBr : DataWindow
{
[XSharp.Internal.ClipperCallingConvention(new string[] { "p1_value", "p_skratka", "p_IbaObrazovka" })]
public virtual __Usual NastavSkratka([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)
{
    #pragma warning disable 219
    int argCount = args == null ? 0 : args.Length;
    __Usual p1_value = argCount>=1?args[0] : __Usual._NIL;
    __Usual p_skratka = argCount>=2?args[1] : __Usual._NIL;
    __Usual p_IbaObrazovka = argCount>=3?args[2] : __Usual._NIL;
    try
    {
        string l1_vratka;
        l1_vratka = "";
        __Usual[] strArgs= {p1_value};
        l1_vratka = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(strArgs));
        if (__Usual.__InexactEquals(p_skratka,__Usual._NIL))
        {
            p_skratka = (__Usual)(Global.Functions.G_SKRATKA);
        }
        if (!Global.Functions.G_DANZNEHN && XSharp.RT.Functions.Len((__Usual)Global.Functions.G_PRISTUP) == 1u)
        {
            oDCUNI.CurrentText = (__Usual)l1_vratka;
            return __Usual._NIL;
        }
        else if (__Usual.__InexactEquals(p_skratka,"STA"))
        {
            oDCSTA.CurrentText = (__Usual)l1_vratka;
            return __Usual._NIL;
        }
        else if (__Usual.__InexactEquals(p_skratka,"POZ"))
        {
            EditPosition.CurrentText = (__Usual)l1_vratka;
            return __Usual._NIL;
        }
        else if (__Usual.__InexactEquals(p_skratka,"BYT"))
        {
            return __Usual._NIL;
        }
        else if (__Usual.__InexactEquals(p_skratka,"AUP"))
        {
            return __Usual._NIL;
        }
        else if (__Usual.__InexactEquals(p_skratka,"AUN"))
        {
            return __Usual._NIL;
        }
        else if (__Usual.__InexactEquals(p_skratka,"PES"))
        {
            return __Usual._NIL;
        }
        else if (p_skratka == (__Usual)"PO1")
        {
            EditItem1.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO2")
        {
            EditItem2.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO3")
        {
            EditItem3.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO4")
        {
            EditItem4.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO5")
        {
            EditItem5.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO6")
        {
            EditItem6.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO7")
        {
            EditItem7.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO8")
        {
            EditItem8.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO9")
        {
            EditItem9.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO10")
        {
            EditItem10.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO11")
        {
            EditItem11.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO12")
        {
            EditItem12.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO13")
        {
            EditItem13.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO14")
        {
            EditItem14.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO15")
        {
            EditItem15.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO16")
        {
            EditItem16.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO17")
        {
            EditItem17.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO18")
        {
            EditItem18.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO19")
        {
            EditItem19.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO20")
        {
            EditItem20.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO21")
        {
            EditItem21.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO22")
        {
            EditItem22.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO23")
        {
            EditItem23.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO24")
        {
            EditItem24.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO25")
        {
            EditItem25.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO26")
        {
            EditItem26.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO27")
        {
            EditItem27.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO28")
        {
            EditItem28.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else if (p_skratka == (__Usual)"PO29")
        {
            EditItem29.CurrentText = (__Usual)l1_vratka;
            return new __Usual((object)this);
        }
        else
        {
            __Usual[] messageArgs= {p_skratka,(__Usual)"Neznáma skratka"};
            AssessmentUtils.Functions.OZT(messageArgs);
            return (__Usual)false;
        }
    }
    finally
    {
        if (argCount>=2)
        {
            args[1] = p_skratka;
        }
    }
}
}
#pragma warning restore RS0016
