/*
 * Groups helper routines that work on shared state in Global.Functions. NulujSuma zeroes two banks
 * of numbered globals. PARTLAC reads one "name=value;" entry out of the shared buffer t_RiadBuf.
 * EvalMakro and EvalMakro1 run a macro string with a temporary error block and report failures
 * through OZT using the code left in ErrGenCode. Evaluate_PUBB rewrites "PUB"-numbered names in a
 * string to "PP"-numbered ones. Each routine takes Clipper-style params and copies some locals
 * back into the argument array so that by-reference callers see them.
 */
using System;
using XSharp;
using XSharp.Internal;
namespace TALMELOR
{
	public static partial class Functions
	{
		[ClipperCallingConvention(new string[] { "pS", "pM" })]
		public static __Usual NulujSuma(params __Usual[] x)
		{
			// Missing arguments become NIL, so a call with no arguments resets neither bank.
			int _up = x != null ? x.Length : 0;
			__Usual _pS = _up >= 1 ? x[0] : __Usual._NIL;
			__Usual _pM = _up >= 2 ? x[1] : __Usual._NIL;
			// A true pS clears the fifty G_s totals, G_s1 through G_s50; pS and pM are tested
			// independently.
			if ((bool)_pS)
			{
				Global.Functions.G_s1 = 0;
				Global.Functions.G_s2 = 0;
				Global.Functions.G_s3 = 0;
				Global.Functions.G_s4 = 0;
				Global.Functions.G_s5 = 0;
				Global.Functions.G_s6 = 0;
				Global.Functions.G_s7 = 0;
				Global.Functions.G_s8 = 0;
				Global.Functions.G_s9 = 0;
				Global.Functions.G_s10 = 0;
				Global.Functions.G_s11 = 0;
				Global.Functions.G_s12 = 0;
				Global.Functions.G_s13 = 0;
				Global.Functions.G_s14 = 0;
				Global.Functions.G_s15 = 0;
				Global.Functions.G_s16 = 0;
				Global.Functions.G_s17 = 0;
				Global.Functions.G_s18 = 0;
				Global.Functions.G_s19 = 0;
				Global.Functions.G_s20 = 0;
				Global.Functions.G_s21 = 0;
				Global.Functions.G_s22 = 0;
				Global.Functions.G_s23 = 0;
				Global.Functions.G_s24 = 0;
				Global.Functions.G_s25 = 0;
				Global.Functions.G_s26 = 0;
				Global.Functions.G_s27 = 0;
				Global.Functions.G_s28 = 0;
				Global.Functions.G_s29 = 0;
				Global.Functions.G_s30 = 0;
				Global.Functions.G_s31 = 0;
				Global.Functions.G_s32 = 0;
				Global.Functions.G_s33 = 0;
				Global.Functions.G_s34 = 0;
				Global.Functions.G_s35 = 0;
				Global.Functions.G_s36 = 0;
				Global.Functions.G_s37 = 0;
				Global.Functions.G_s38 = 0;
				Global.Functions.G_s39 = 0;
				Global.Functions.G_s40 = 0;
				Global.Functions.G_s41 = 0;
				Global.Functions.G_s42 = 0;
				Global.Functions.G_s43 = 0;
				Global.Functions.G_s44 = 0;
				Global.Functions.G_s45 = 0;
				Global.Functions.G_s46 = 0;
				Global.Functions.G_s47 = 0;
				Global.Functions.G_s48 = 0;
				Global.Functions.G_s49 = 0;
				Global.Functions.G_s50 = 0;
			}
			// A true pM clears the ten G_m totals, G_m1 through G_m10.
			if ((bool)_pM)
			{
				Global.Functions.G_m1 = 0;
				Global.Functions.G_m2 = 0;
				Global.Functions.G_m3 = 0;
				Global.Functions.G_m4 = 0;
				Global.Functions.G_m5 = 0;
				Global.Functions.G_m6 = 0;
				Global.Functions.G_m7 = 0;
				Global.Functions.G_m8 = 0;
				Global.Functions.G_m9 = 0;
				Global.Functions.G_m10 = 0;
			}
			return __Usual._NIL;
		}
		[ClipperCallingConvention(new string[] { "set_name" })]
		public static __Usual PARTLAC(params __Usual[] x)
		{
			int _up = x != null ? x.Length : 0;
			__Usual set_name = _up >= 1 ? x[0] : __Usual._NIL;
			try
			{
				// At returns a 1-based position, or 0 when the text is absent. This first test
				// looks for the bare name without "=", and a miss returns an empty string.
				if (0 == XSharp.Core.Functions.At((string)set_name, Global.Functions.t_RiadBuf))
				{
					return "";
				}
				set_name += "=";
				// vname is the tail of the buffer starting at the first "name=". For buffer
				// "A=1;B=22;" and name "B", At gives 5 and vname is "B=22;".
				__Usual vname = XSharp.RT.Functions.SubStr(Global.Functions.t_RiadBuf, XSharp.Core.Functions.At((string)set_name, Global.Functions.t_RiadBuf));
				// The value is the text between the first "=" and the first ";" in vname. In the
				// example, "=" is at 2 and ";" at 5, so SubStr(vname, 3, 5-2-1) returns "22".
				return XSharp.RT.Functions.SubStr(vname, checked(XSharp.Core.Functions.At("=", (string)vname) + 1), checked(XSharp.Core.Functions.At(";", (string)vname) - XSharp.Core.Functions.At("=", (string)vname) - 1));
			}
			finally
			{
				if (_up >= 1)
				{
					// Writes the local back so a by-reference caller sees set_name, which carries
					// the appended "=" once the lookup got past the first test.
					x[0] = set_name;
				}
			}
		}
		[ClipperCallingConvention(new string[] { "par1", "prikaz", "ignoruj14" })]
		public static __Usual EvalMakro(params __Usual[] x)
		{
			int _up = x != null ? x.Length : 0;
			__Usual par1 = _up >= 1 ? x[0] : __Usual._NIL;
			__Usual prikaz = _up >= 2 ? x[1] : __Usual._NIL;
			__Usual ignoruj14 = _up >= 3 ? x[2] : __Usual._NIL;
			__Usual l_res = default(__Usual);
			Functions.Callback<__Usual, __Usual> l_handler;
			XSharp.Codeblock l_block;
			__Usual oldError1;
			try
			{
				// par1 is rewritten before evaluation, and the rewritten value is what the finally
				// block hands back in x[0].
				par1 = Functions.StrtranPreVista(par1);
				if (__Usual.__InexactEquals(ignoruj14, (__Usual._NIL)))
				{
					ignoruj14 = false;
				}
				// Cleared so that a code left over from an earlier call cannot be read in the
				// catch below.
				Global.Functions.ErrGenCode = 0;
				// The handler delegate is built once and cached in CallbackCache.ValidationRule10,
				// and later calls reuse it. Each call still wraps it in a new code block.
				l_handler = Functions.CallbackCache.ValidationRule10;
				if (l_handler == null)
				{
					l_handler = new Functions.Callback<__Usual, __Usual>(Functions.CallbackCache.Instance.ReportError10);
					Functions.CallbackCache.ValidationRule10 = l_handler;
				}
				l_block = new CodeBlock(l_handler, " {|inf_err|MYERROR(inf_err)}");
				// The previous error block is kept so it can be reinstalled before returning.
				oldError1 = XSharp.RT.Functions.ErrorBlock(l_block);
				try
				{
					try
					{
						// EnterBeginSequence and the matching ExitBeginSequence in the finally
						// bracket the evaluation, so the exit runs even when Evaluate throws.
						XSharp.Internal.CompilerServices.EnterBeginSequence();
						// If par1 is a logical value, the evaluated result is turned into its text
						// form with LTOC; otherwise the result is returned as evaluated.
						if (XSharp.RT.Functions.ValType(par1) == "L")
						{
							l_res = XSharp.Core.Functions.LTOC((bool)XSharp.RT.Functions.Evaluate((string)par1));
						}
						else
						{
							l_res = XSharp.RT.Functions.Evaluate((string)par1);
						}
					}
					finally
					{
						XSharp.Internal.CompilerServices.ExitBeginSequence();
					}
				}
				catch(Exception)
				{
					// With ignoruj14 true, any failure is silent and the input text is returned.
					if ((bool)ignoruj14)
					{
						l_res = par1;
					}
					else
					{
						// Code 14 gets a message saying the named global variable does not exist.
						// Any other code is reported together with the command and par1 joined by
						// "/".
						if (14 == Global.Functions.ErrGenCode)
						{
							UtilityFunctions.Functions.OZT(prikaz, "Globálna premenná " + par1 + " neexistuje");
						}
						else
						{
							UtilityFunctions.Functions.OZT(prikaz + "/" + par1, "Chyba pri evaluate:" + XSharp.RT.Functions.Str(Global.Functions.ErrGenCode));
						}
					}
				}
				// A NIL result, whether from a failed evaluation or from an expression that yields
				// NIL, falls back to par1, so the caller gets the input text instead of NIL.
				if (__Usual.__InexactEquals(l_res, (__Usual._NIL)))
				{
					l_res = par1;
				}
				// The old error block is restored only on this path, after the catch has handled
				// the failure.
				XSharp.RT.Functions.ErrorBlock((XSharp.Codeblock)oldError1);
				return l_res;
			}
			finally {
			if (x != null)
			{
				if (_up >= 1)
				{
					x[0] = par1;
				}
				if (_up >= 3)
				{
					// ignoruj14 is written back after NIL was defaulted to false, so a
					// by-reference caller sees false there.
					x[2] = ignoruj14;
				}
			}
			}
		}
		[ClipperCallingConvention(new string[] { "par1", "prikaz", "ignoruj14" })]
		public static __Usual EvalMakro1(params __Usual[] x)
		{
			int _up = x != null ? x.Length : 0;
			__Usual par1 = _up >= 1 ? x[0] : __Usual._NIL;
			__Usual prikaz = _up >= 2 ? x[1] : __Usual._NIL;
			__Usual ignoruj14 = _up >= 3 ? x[2] : __Usual._NIL;
			__Usual l_res = default(__Usual);
			Functions.Callback<__Usual, __Usual> l_handler;
			XSharp.Codeblock l_block;
			__Usual oldError1;
			try
			{
				par1 = Functions.StrtranPreVista(par1);
				if (__Usual.__InexactEquals(ignoruj14, (__Usual._NIL)))
				{
					ignoruj14 = false;
				}
				Global.Functions.ErrGenCode = 0;
				// Same flow as EvalMakro, but it uses its own cached delegate in ValidationRule11
				// and handles one extra error code.
				l_handler = Functions.CallbackCache.ValidationRule11;
				if (l_handler == null)
				{
					l_handler = new Functions.Callback<__Usual, __Usual>(Functions.CallbackCache.Instance.ReportError11);
					Functions.CallbackCache.ValidationRule11 = l_handler;
				}
				l_block = new CodeBlock(l_handler, " {|inf_err|MYERROR(inf_err)}");
				oldError1 = XSharp.RT.Functions.ErrorBlock(l_block);
				try
				{
					try
					{
						XSharp.Internal.CompilerServices.EnterBeginSequence();
						if (XSharp.RT.Functions.ValType(par1) == "L")
						{
							l_res = XSharp.Core.Functions.LTOC((bool)XSharp.RT.Functions.Evaluate((string)par1));
						}
						else
						{
							l_res = XSharp.RT.Functions.Evaluate((string)par1);
						}
					}
					finally
					{
						XSharp.Internal.CompilerServices.ExitBeginSequence();
					}
				}
				catch(Exception)
				{
					// Code 5 is tested before ignoruj14. A division-by-zero failure is therefore
					// always reported, with "-delenie nulou" appended to the command, and yields
					// 0.
					if (5 == Global.Functions.ErrGenCode)
					{
						UtilityFunctions.Functions.OZT(prikaz + "-delenie nulou", par1);
						// The 0 is not NIL, so the fallback to par1 below does not replace it.
						l_res = 0;
					}
					else
					{
						// Other codes follow the EvalMakro rules: silent pass-through of par1 when
						// ignoruj14 is true, otherwise a message for code 14 or for any other
						// code.
						if ((bool)ignoruj14)
						{
							l_res = par1;
						}
						else
						{
							if (14 == Global.Functions.ErrGenCode)
							{
								UtilityFunctions.Functions.OZT(prikaz, "Globálna premenná " + par1 + " neexistuje");
							}
							else
							{
								UtilityFunctions.Functions.OZT(prikaz + "/" + par1, "Chyba pri evaluate:" + XSharp.RT.Functions.Str(Global.Functions.ErrGenCode));
							}
						}
					}
				}
				// A NIL result falls back to par1, as in EvalMakro.
				if (__Usual.__InexactEquals(l_res, (__Usual._NIL)))
				{
					l_res = par1;
				}
				XSharp.RT.Functions.ErrorBlock((XSharp.Codeblock)oldError1);
				return l_res;
			}
			finally {
			if (x != null)
			{
				if (_up >= 1)
				{
					x[0] = par1;
				}
				if (_up >= 3)
				{
					x[2] = ignoruj14;
				}
			}
			}
		}
		[ClipperCallingConvention(new string[] { "pParam1" })]
		public static __Usual Evaluate_PUBB(params __Usual[] x)
		{
			int _up = x != null ? x.Length : 0;
			__Usual pParam1 = _up >= 1 ? x[0] : __Usual._NIL;
			__Usual l_VALUE = pParam1;
			// Lowercase "pub" and capitalised "Pub" are first made uppercase wherever they occur,
			// so the numbered replacements below also catch them. Other mixed cases such as "pUb"
			// are left unchanged.
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "pub", "PUB");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "Pub", "PUB");
			// Each step turns "PUB" followed by a number into "PP" followed by that number.
			// Because only the prefix changes, a longer number is still rewritten correctly by a
			// shorter pattern: "PUB12" becomes "PP12" whether "PUB12" or "PUB1" matches first.
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB60", "PP60");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB59", "PP59");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB58", "PP58");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB57", "PP57");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB56", "PP56");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB55", "PP55");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB54", "PP54");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB53", "PP53");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB52", "PP52");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB51", "PP51");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB50", "PP50");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB49", "PP49");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB48", "PP48");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB47", "PP47");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB46", "PP46");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB45", "PP45");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB44", "PP44");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB43", "PP43");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB42", "PP42");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB41", "PP41");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB40", "PP40");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB39", "PP39");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB38", "PP38");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB37", "PP37");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB36", "PP36");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB35", "PP35");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB34", "PP34");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB33", "PP33");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB32", "PP32");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB31", "PP31");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB30", "PP30");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB29", "PP29");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB28", "PP28");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB27", "PP27");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB26", "PP26");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB25", "PP25");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB24", "PP24");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB23", "PP23");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB22", "PP22");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB21", "PP21");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB20", "PP20");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB19", "PP19");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB18", "PP18");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB17", "PP17");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB16", "PP16");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB15", "PP15");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB14", "PP14");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB13", "PP13");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB12", "PP12");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB11", "PP11");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB10", "PP10");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB9", "PP9");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB8", "PP8");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB7", "PP7");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB6", "PP6");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB5", "PP5");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB4", "PP4");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB3", "PP3");
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB2", "PP2");
			// Net effect: any "PUB" followed by a digit from 1 to 9 becomes "PP". For example,
			// "pub12+Pub3" becomes "PP12+PP3", while "PUB0" or "PUBX" keeps "PUB".
			l_VALUE = XSharp.RT.Functions.StrTran(l_VALUE, "PUB1", "PP1");
			return l_VALUE;
		}
	}
}
