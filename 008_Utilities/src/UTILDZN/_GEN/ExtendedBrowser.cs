/*
 * Handles double-clicks in a data browser by checking, in a fixed order, its caption and its first
 * column's caption. It then sends a message to the owner, to the global oEvidOkno, or to the owner
 * of G_oSub_Autpred, or does nothing. The first match wins, and every path returns the browser
 * itself.
 */
using System.Windows.Forms;
using VO;
using XSharp;
using XSharp.Internal;

public class ExtendedBrowser : DataBrowser
{
    public ExtendedBrowser(__Usual owner) : base(owner)
    {
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual CellDoubleClick(params __Usual[] args)
    {
        // At returns the 1-based position of the substring or 0, so any nonzero result means the
        // caption contains it.
        if (XSharp.Core.Functions.At("Výmer]", (string)Caption) != 0)
        {
            XSharp.RT.Functions.__InternalSend(Owner, "Rôzne_Obraz", new __Usual[0]);
            return __Usual.op_Implicit((object)this);
        }

        if (XSharp.Core.Functions.At("EvidOknoBr", (string)Caption) != 0)
        {
            XSharp.RT.Functions.__InternalSend(__Usual.op_Implicit((object)Global.Functions.oEvidOkno), "Rôzne_Obraz", new __Usual[0]);
            return __Usual.op_Implicit((object)this);
        }

        // This test comes before the sub_PES and sub_AUT ones, so a first column captioned Por.č.
        // opens the Autpred window even when the caption names one of those.
        if (__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(__Usual.ToObject(GetColumn(1)), "caption"), "Por.č."))
        {
            __Usual owner = XSharp.RT.Functions.IVarGet((object)Global.Functions.G_oSub_Autpred, "owner");
            __Usual subId = XSharp.RT.Functions.IVarGet((object)Global.Functions.G_oSub_Autpred, "P_SubID");
            XSharp.RT.Functions.__InternalSend(owner, "OpenSub_AutpredOkno", new __Usual[] { subId, "Zmena" });
            return __Usual.op_Implicit((object)this);
        }

        if (XSharp.Core.Functions.At("sub_PES", (string)Caption) != 0)
        {
            return __Usual.op_Implicit((object)this);
        }

        if (XSharp.Core.Functions.At("sub_AUT", (string)Caption) != 0)
        {
            return __Usual.op_Implicit((object)this);
        }

        XSharp.RT.Functions.__InternalSend(Owner, "Rôzne_Obraz", new __Usual[0]);

        return __Usual.op_Implicit((object)this);
    }
}
