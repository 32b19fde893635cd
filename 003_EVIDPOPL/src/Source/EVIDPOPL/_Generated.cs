/*
 * Every handler on the EvidOknoBr data window hands a fixed string key to OtvorButtonOkno and then
 * returns the window itself, so the handlers differ only in which key they pass. Most handlers
 * pass the number at the end of their own name, covering keys "1" to "9" and "15" to "27". Key
 * "17" is reached only through OpenButtonWindowByVersion, which picks "20" or "17" from three
 * global settings read at the moment of the call. No handler reads its arguments, and none keeps
 * any state between calls.
 */
using XSharp;

using VO;

public partial class EvidOknoBr : VO.DataWindow
{
    /// <summary>
    /// An empty name list with a params __Usual array lets late-bound callers pass any number of
    /// arguments; x is never read here or in the other handlers.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow15(params __Usual[] x)
    {
        this.OtvorButtonOkno("15");
        // Returning this hands the same window back to the caller as a __Usual.
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow16(params __Usual[] x)
    {
        this.OtvorButtonOkno("16");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindowByVersion(params __Usual[] x)
    {
        // All three tests must pass to get "20". For example, G_ROK "2012" gives Val 2012, which
        // is below 2013; if G_VERSION also equals "Dralatix" and CCODE lowercases to "welnozo",
        // key "20" is used. G_ROK "2013" fails the first test, so "17" is used. CCODE is
        // lowercased before comparing, so its case does not matter, but G_VERSION is compared as
        // it stands.
        if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) < 2013 && XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dralatix") && XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.CCODE), "welnozo"))
        {
            // Key "20" can also be reached directly through OpenButtonWindow20.
            this.OtvorButtonOkno("20");
        }
        else
        {
            // This is the only path in the class that passes key "17".
            this.OtvorButtonOkno("17");
        }
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow18(params __Usual[] x)
    {
        this.OtvorButtonOkno("18");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow19(params __Usual[] x)
    {
        this.OtvorButtonOkno("19");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow1(params __Usual[] x)
    {
        this.OtvorButtonOkno("1");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow20(params __Usual[] x)
    {
        // This passes the same key as the first branch of OpenButtonWindowByVersion.
        this.OtvorButtonOkno("20");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow21(params __Usual[] x)
    {
        this.OtvorButtonOkno("21");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow22(params __Usual[] x)
    {
        this.OtvorButtonOkno("22");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow23(params __Usual[] x)
    {
        this.OtvorButtonOkno("23");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow24(params __Usual[] x)
    {
        this.OtvorButtonOkno("24");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow25(params __Usual[] x)
    {
        this.OtvorButtonOkno("25");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow26(params __Usual[] x)
    {
        this.OtvorButtonOkno("26");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow27(params __Usual[] x)
    {
        this.OtvorButtonOkno("27");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow2(params __Usual[] x)
    {
        // The handlers are listed by name order ("1" after "19", "2" after "27"), so each one is
        // linked to its button by its key string, not by where it sits in the class.
        this.OtvorButtonOkno("2");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow3(params __Usual[] x)
    {
        this.OtvorButtonOkno("3");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow4(params __Usual[] x)
    {
        this.OtvorButtonOkno("4");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow5(params __Usual[] x)
    {
        this.OtvorButtonOkno("5");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow6(params __Usual[] x)
    {
        this.OtvorButtonOkno("6");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow7(params __Usual[] x)
    {
        this.OtvorButtonOkno("7");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow8(params __Usual[] x)
    {
        this.OtvorButtonOkno("8");
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButtonWindow9(params __Usual[] x)
    {
        // Like every other handler, this sets up nothing before the call, so all the work for key
        // "9" happens inside OtvorButtonOkno.
        this.OtvorButtonOkno("9");
        return this;
    }
}
