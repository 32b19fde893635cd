/*
 * Handles a double-click in the browser by sending a named message to the owner window, a global
 * window, or a global object's owner. The target is picked from substrings of the browser's
 * caption or from its first column's caption.
 */
using XSharp;
using XSharp.Internal;

public class DataBrowser_external_class : VO.DataBrowser
{
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual CellDoubleClick(params __Usual[] x)
	{
		// At returns 0 when the substring is absent, so any occurrence matches. The tests run in
		// order, and the first match wins.
		if (XSharp.Core.Functions.At("Výmer]", (string) Caption) != 0)
		{
			XSharp.RT.Functions.__InternalSend(this.Owner, "Rôzne_Obraz");
			return this;
		}

		if (XSharp.Core.Functions.At("EvidOknoBr", (string) Caption) != 0)
		{
			XSharp.RT.Functions.__InternalSend(Global.Functions.oEvidOkno, "Rôzne_Obraz");
			return this;
		}

		// This runs before the "sub_PES"/"sub_AUT" checks, so a matching first column overrides
		// those captions.
		if (__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(__Usual.ToObject(GetColumn(1)), "caption"), "Por.č."))
		{
			XSharp.RT.Functions.__InternalSend(XSharp.RT.Functions.IVarGet(Global.Functions.G_oSub_Autpred, "owner"), "OpenSub_AutpredOkno", XSharp.RT.Functions.IVarGet(Global.Functions.G_oSub_Autpred, "P_SubID"), "Zmena");
		}
		else 
		{
			if (XSharp.Core.Functions.At("sub_PES", (string) Caption) != 0)
			{
				return this;
			}
			else 
			{
				if (XSharp.Core.Functions.At("sub_AUT", (string) Caption) != 0)
				{
					return this;
				}
				else 
				{
					// This is the fallback when no caption or column test matched.
					XSharp.RT.Functions.__InternalSend(this.Owner, "Rôzne_Obraz");
				}
			}
		}

		return this;
	}

	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension" })]
	public DataBrowser_external_class(params __Usual[] x)
	: base(x)
	{
	}
}
