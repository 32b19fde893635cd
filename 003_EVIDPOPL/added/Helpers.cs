// New code of part 003 (not in the first commit): small classes the part's code uses and nobody defines --
// Euro (the FieldSpec of money columns: 2 decimals; also used by 009), ColumnCallbacks (the cell codeblocks of the
// documents grid, ZadefinujbBrowser1Doklady2013) and EvidOknoBr.StavRiadok (the status line, kept by the register).
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public class Euro : VO.FieldSpec
{
	public Euro(params __Usual[] a) : base(new VO.HyperLabel(new __Symbol("EURO")), "N", 15, 2)
	{
		Picture = "999 999 999 999.99";
	}
}

internal sealed class ColumnCallbacks
{
	internal static readonly ColumnCallbacks Instance = new ColumnCallbacks();
	internal static ValueMapper<__Usual, __Usual> CellRodcis;
	internal static ValueMapper<__Usual, __Usual> CellPopis;

	// {|server|iif(server:rodcis1=0,"",AllTrim(Str(server:rodcis1))+"/"+AllTrim(Str(server:rodcis2)))}
	internal __Usual GetRodcisLabel(__Usual server)
	{
		object oRow = __Usual.ToObject(server);
		if (__Usual.__InexactEquals(RT.IVarGet(oRow, "rodcis1"), 0))
		{
			return "";
		}
		return Core.AllTrim(RT.Str(RT.IVarGet(oRow, "rodcis1"))) + "/" + Core.AllTrim(RT.Str(RT.IVarGet(oRow, "rodcis2")));
	}

	// {|server|server:popis}
	internal __Usual GetPopis(__Usual server)
	{
		return RT.IVarGet(__Usual.ToObject(server), "popis");
	}
}

public partial class EvidOknoBr : VO.DataWindow
{
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual StavRiadok(params __Usual[] x)
	{
		return RT.Send(Owner, "StavRiadok");
	}
}
