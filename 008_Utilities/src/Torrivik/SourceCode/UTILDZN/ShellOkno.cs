/*
 * Shows, hides and colours a group of form controls that callers pass in by position, and builds a
 * short SQL assignment fragment from a control's value. ShowUpvs chooses one of three layouts: a
 * negative rodcis value puts a fixed label on SC_KS and hides popis_ws; otherwise a non-empty
 * id_upvs value shows and highlights the group, and an empty one hides it. UpdUpvs reads typ_ws
 * and returns comma-prefixed assignment text. Both methods read globals (G_VERSION, G_FORMAT,
 * G_ROK) but share no state with each other.
 */
using System;
using XSharp;
using VO;
using static XSharp.RT.Functions;

#pragma warning disable 1591

public partial class ShellOkno : VO.ShellWindow
{
	/// <summary>
	/// Yields NIL when args is null or too short, so callers may pass fewer arguments than
	/// declared; with three arguments, GetArg(x, 5) returns NIL instead of throwing.
	/// </summary>
	private static __Usual GetArg(__Usual[] args, int index)
	{
		return args != null && args.Length > index ? args[index] : __Usual._NIL;
	}

	/// <summary>
	/// Positions in x follow the order of names in this attribute, so index 19 is rodcis and index
	/// 21 is pSC_KS.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oDCpopis_ws", "oDCtyp_ws", "oDCtxttyp_ws", "oDCid_upvs", "oDCtxtid_upvs", "oDCDatumPodania", "oDCTXTDatumPodania", "oDCCasPodania", "oDCtxtCasPodania", "oDCFormaVystupu", "oDCTXTFormaVystupu", "oDCgroupUpvs", "oDCDatumPrevzatia", "oDCTXTDatumPrevzatia", "oDCDatumNotifikacie", "oDCtxtDatumNotifikacie", "oDCPocetPriloh", "oDCTXTPocetPriloh", "oCCbtnZobrazPrilohy", "oDCrodcis", "oDCSC_KS", "pSC_KS" })]
	public virtual __Usual ShowUpvs(params __Usual[] x)
	{
		__Usual popis_ws = GetArg(x, 0);
		__Usual typ_ws = GetArg(x, 1);
		__Usual txttyp_ws = GetArg(x, 2);
		__Usual id_upvs = GetArg(x, 3);
		__Usual txtid_upvs = GetArg(x, 4);
		__Usual DatumPodania = GetArg(x, 5);
		__Usual TXTDatumPodania = GetArg(x, 6);
		__Usual CasPodania = GetArg(x, 7);
		__Usual txtCasPodania = GetArg(x, 8);
		__Usual FormaVystupu = GetArg(x, 9);
		__Usual TXTFormaVystupu = GetArg(x, 10);
		__Usual groupUpvs = GetArg(x, 11);
		__Usual DatumPrevzatia = GetArg(x, 12);
		__Usual TXTDatumPrevzatia = GetArg(x, 13);
		__Usual DatumNotifikacie = GetArg(x, 14);
		__Usual txtDatumNotifikacie = GetArg(x, 15);
		__Usual PocetPriloh = GetArg(x, 16);
		__Usual TXTPocetPriloh = GetArg(x, 17);
		__Usual btnZobrazPrilohy = GetArg(x, 18);
		__Usual rodcis = GetArg(x, 19);
		__Usual SC_KS = GetArg(x, 20);
		__Usual pSC_KS = GetArg(x, 21);

		// The && skips IVarGet when rodcis is NIL. With a negative value the method returns at
		// once, and none of the other controls are shown or hidden.
		if (__Usual.__InexactNotEquals(rodcis, __Usual._NIL) && IVarGet(__Usual.ToObject(rodcis), "value") < 0)
		{
			IVarPut(__Usual.ToObject(SC_KS), "value", "NEDAŇOVÝ OBJEKT");
			IVarPut(__Usual.ToObject(SC_KS), "BackGround", new VO.Brush(new VO.Color(6)));
			IVarPut(__Usual.ToObject(SC_KS), "TextColor", new VO.Color(4));
			Send(popis_ws, "Hide");
			return this;
		}
		else
		{
			// When pSC_KS is given, SC_KS is written without a NIL check, so SC_KS must then be a
			// real control.
			if (__Usual.__InexactNotEquals(pSC_KS, __Usual._NIL))
			{
				IVarPut(__Usual.ToObject(SC_KS), "value", pSC_KS);
				IVarPut(__Usual.ToObject(SC_KS), "BackGround", new VO.Brush(6));
				IVarPut(__Usual.ToObject(SC_KS), "TextColor", new VO.Color(1));
			};
			// groupUpvs is optional and checked for NIL; every other control here gets its message
			// unconditionally and must be supplied.
			if (! Empty(IVarGet(__Usual.ToObject(id_upvs), "VALUE")))
			{
				if (__Usual.__InexactNotEquals(groupUpvs, __Usual._NIL))
				{
					Send(groupUpvs, "Show");
				};
				Send(popis_ws, "Show");
				Send(typ_ws, "Show");
				Send(txttyp_ws, "Show");
				Send(id_upvs, "Show");
				Send(txtid_upvs, "Show");
				Send(DatumPodania, "Show");
				Send(TXTDatumPodania, "Show");
				Send(CasPodania, "Show");
				Send(txtCasPodania, "Show");
				Send(FormaVystupu, "Show");
				Send(TXTFormaVystupu, "Show");
				Send(DatumPrevzatia, "Show");
				Send(TXTDatumPrevzatia, "Show");
				Send(DatumNotifikacie, "Show");
				Send(txtDatumNotifikacie, "Show");
				Send(PocetPriloh, "Show");
				Send(TXTPocetPriloh, "Show");
				Send(btnZobrazPrilohy, "Show");
				// The brush goes only to the value controls, not to the txt/TXT label controls
				// shown above.
				IVarPut(__Usual.ToObject(typ_ws), "BackGround", new VO.Brush(new VO.Color(6)));
				IVarPut(__Usual.ToObject(popis_ws), "BackGround", new VO.Brush(new VO.Color(6)));
				IVarPut(__Usual.ToObject(id_upvs), "BackGround", new VO.Brush(new VO.Color(6)));
				IVarPut(__Usual.ToObject(DatumPodania), "BackGround", new VO.Brush(new VO.Color(6)));
				IVarPut(__Usual.ToObject(CasPodania), "BackGround", new VO.Brush(new VO.Color(6)));
				IVarPut(__Usual.ToObject(FormaVystupu), "BackGround", new VO.Brush(new VO.Color(6)));
				IVarPut(__Usual.ToObject(DatumPrevzatia), "BackGround", new VO.Brush(new VO.Color(6)));
				IVarPut(__Usual.ToObject(DatumNotifikacie), "BackGround", new VO.Brush(new VO.Color(6)));
				IVarPut(__Usual.ToObject(PocetPriloh), "BackGround", new VO.Brush(new VO.Color(6)));
				__Array azPocet = new __Array();
				uint nPocet = Len(azPocet);
				if (nPocet == 0)
				{
					Send(btnZobrazPrilohy, "hide");
				};
				IVarPut(__Usual.ToObject(PocetPriloh), "Value", nPocet);
			}
			else
			{
				if (__Usual.__InexactNotEquals(groupUpvs, __Usual._NIL))
				{
					Send(groupUpvs, "hide");
				};
				Send(popis_ws, "hide");
				Send(typ_ws, "hide");
				Send(txttyp_ws, "hide");
				// When G_VERSION equals "Obsanor" and the first G_FORMAT element equals "STRAVA",
				// DatumPodania and its label keep their current visibility; otherwise they are
				// hidden with the rest.
				if (__StringEquals(Global.Functions.G_VERSION, "Obsanor") && __Usual.__InexactEquals(Global.Functions.G_FORMAT[0], "STRAVA"))
				{
				}
				else
				{
					Send(DatumPodania, "Hide");
					Send(TXTDatumPodania, "Hide");
				};
				Send(CasPodania, "Hide");
				Send(txtCasPodania, "Hide");
				Send(FormaVystupu, "Hide");
				Send(TXTFormaVystupu, "Hide");
				Send(DatumPrevzatia, "Hide");
				Send(TXTDatumPrevzatia, "Hide");
				Send(DatumNotifikacie, "Hide");
				Send(txtDatumNotifikacie, "Hide");
				Send(PocetPriloh, "Hide");
				Send(TXTPocetPriloh, "Hide");
				Send(btnZobrazPrilohy, "Hide");
			};
			return this;
		}
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "pnotifikacia", "oDCtyp_ws", "oDCpopis_ws", "oDCDatumNotifikacie" })]
	public virtual __Usual UpdUpvs(params __Usual[] x)
	{
		__Usual notifikacia = GetArg(x, 0);
		__Usual typ_ws = GetArg(x, 1);
		__Usual popis_ws = GetArg(x, 2);
		__Usual datumNotifikacie = GetArg(x, 3);
		string cSQL = "";
		cSQL = "";
		// Val turns G_ROK into a number; below 2015 the method returns an empty string.
		if (Val(Global.Functions.G_ROK) >= 2015)
		{
			if (__Usual.__InexactNotEquals(notifikacia, __Usual._NIL) && (bool)notifikacia)
			{
				// DToC formats today's date according to the runtime's current date settings.
				cSQL = cSQL + ",DatumNotifikacie='" + DToC(Today()) + "'";
			}

			__Usual typValue = IVarGet(__Usual.ToObject(typ_ws), "value");
			if (IsString(typValue))
			{
				// Doubling single quotes stops a quote in the value from ending the SQL literal
				// early, so O'Neil becomes O''Neil; non-string values are concatenated unchanged.
				typValue = ((string)typValue).Replace("'", "''");
			}
			// The result begins with a comma, for example ",DatumNotifikacie='…',typ_ws='A'", so
			// it fits after an existing list of assignments.
			cSQL = (string)(cSQL + (",typ_ws='" + typValue + "'"));
		}
		return cSQL;
	}
}
#pragma warning restore 1591
