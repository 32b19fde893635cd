/*
 * Copies oDCRODCIS and oDCRODCIS1 into the shared globals G_RODCIS and G_RODCIS1 as ints, then
 * calls btnVytvorSplatku with no arguments.
 */
using Global;
using VO;
using XSharp;
using static Global.Functions;

public partial class CreateInstallmentWindow : VO.DataWindow
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual btnVytvorSplatku1(params XSharp.__Usual[] args)
    {
        Global.Functions.G_RODCIS = (int)oDCRODCIS.Value;
        Global.Functions.G_RODCIS1 = (int)oDCRODCIS1.Value;
        // Both globals are assigned first, so any reads of them during this call see this window's
        // current values.
        btnVytvorSplatku();
        return default(XSharp.__Usual);
    }
}
