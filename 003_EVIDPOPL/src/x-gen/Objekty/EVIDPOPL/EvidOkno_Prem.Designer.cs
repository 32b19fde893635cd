#pragma warning disable CS0108

using XSharp;
using VO;
using static XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class EvidOkno : DataWindow
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnVymer(params __Usual[] uiArg)
	{
		object oListVym;
		bool lOk;
		string cMessage = "";
		if (oSFEvidOknoBr.RODCIS > Val(Global.Functions.G_NEZNAMY_0))
		{
			AssessmentUtils.Functions.OZT("Neznámy poplatník", "Prístup je blokovaný");
			return __Usual._NIL;
		}

		AssessmentUtils.Functions.InfoDokladyHide();
		Global.Functions.G_FOCUS_EVIDPOPL = Core.Lower(Global.Functions.pFokusMenoDBFPrem);
		Global.Functions.CLIP_DIALOG2 = "";

		if (CheckBox2)
		{
			if (Global.Functions.oVymerOkno != null)
			{
				Send(new __Usual((object)Global.Functions.oVymerOkno), "Show");
			}
			else
			{
				Global.Functions.G_DATUMOD = __Date.NullDate();
				Global.Functions.G_DATUMDO = __Date.NullDate();
				Global.Functions.FORMATNAME = "C_VYMER";
				if (Global.Functions.G_IbaCitanie_kody && !Global.Functions.G_DANZNEHN)
				{
					if (Global.Functions.G_VYMERSQL)
					{
						lOk = true;
					}
					else
					{
						lOk = EVIDPOPL.Functions.AktCitajVymer();
					}
				}
				else
				{
					if (Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
					{
						lOk = AssessmentUtils.Functions.AktualizujVymerDzn2013();
					}
					else
					{
						lOk = AssessmentUtils.Functions.AktualizujVymer();
					}

					cMessage = "drop table " + Global.Functions.G_VYMERC + "_kopia";
					Send(this.Owner, "StmtExec", cMessage, false);
					cMessage = "select * into " + Global.Functions.G_VYMERC + "_kopia from " + Global.Functions.G_VYMERC;
					if (!(bool)Send(this.Owner, "StmtExec", cMessage))
					{
						Send(this.Owner, "Rollback");
					}
					Send(this.Owner, "Commit");
				}
				if (lOk)
				{
					Global.Functions.oVymerOkno = new WinVymer(new __Usual((object)Global.Functions.oShellOkno));
					if (__StringEquals(Global.Functions.FORMATNAME, "NULL_OBJECT"))
					{
						Global.Functions.oVymerOkno = null;
						return __Usual._NIL;
					}
					IVarPut(Global.Functions.oVymerOkno, "Caption", "[Celkový výmer]");
					IVarPut(Global.Functions.oVymerOkno, "Size", new __Usual((object)Global.Functions.G_POPL_SIZE));
					IVarPut(Global.Functions.oVymerOkno, "Origin", new __Usual((object)new Point(1, 1)));
					Send(new __Usual((object)Global.Functions.oVymerOkno), "Show");
					Send(new __Usual((object)Global.Functions.oVymerOkno), "StavRiadok");
				}
			}
		}
		else if (!(bool)CheckBox2 && Global.Functions.G_TYP == 2)
		{
			Global.Functions.FORMATNAME = "LISTVYMER2";
			Global.Functions.G_RODCIS = (int)IVarGet(__Usual.ToObject(oSFEvidOknoBr.Server), "rodcis");
			Global.Functions.G_PRIEZV = Core.AllTrim((string)IVarGet(__Usual.ToObject(oSFEvidOknoBr.Server), "priezvisko"));
			oListVym = new ListVymer(this.Owner, __Usual._NIL, __Usual._NIL, oSFEvidOknoBr.Server);
			Send(new __Usual(oListVym), "PridajListBoxy");
			IVarPut(oListVym, "Size", new __Usual((object)Global.Functions.G_POPL_SIZE));
			IVarPut(oListVym, "Origin", new __Usual((object)new Point(1, 1)));
			Send(new __Usual(oListVym), "Show");
		}
		else if (!(bool)CheckBox2 && Global.Functions.G_TYP == 1)
		{
			Global.Functions.FORMATNAME = "LISTVYMER1";
			Global.Functions.G_RODCIS = (int)IVarGet(__Usual.ToObject(oSFEvidOknoBr.Server), "rodcis");
			Global.Functions.G_PRIEZV = Core.AllTrim((string)IVarGet(__Usual.ToObject(oSFEvidOknoBr.Server), "priezvisko"));
			oListVym = new ListVymer1(this.Owner);
			IVarPut(oListVym, "Size", new __Usual((object)Global.Functions.G_POPL_SIZE));
			IVarPut(oListVym, "Origin", new __Usual((object)new Point(1, 1)));
			Send(new __Usual((object)Global.Functions.oHodinyOkno), "Info", "Výmer", "");
			Send(new __Usual(oListVym), "PridajListBoxy");
			Send(new __Usual((object)Global.Functions.oHodinyOkno), "Hide");
			Send(new __Usual(oListVym), "Show");
		}

		return __Usual._NIL;
	}
}
