/*
 * Provides menu handlers for a contract data window. One handler fills two global lookup arrays
 * from the ciszml and SplatkovyKalendar tables, then opens another ContractDataWindow and prepares
 * it. Another builds an UPDATE statement from the form's controls and runs it through the owner.
 * The owner then commits or rolls back, and a p_dan change is sent to P_Zurnal. The remaining
 * handlers either open a window that gets the current server's SQLString through CelkPrepocet and
 * then call SP4_ReOpenPoplatokOkno, or pass the RODCIS value to PoplZmenaVlastnika.
 */
using System;
using System.Globalization;

#pragma warning disable CS0169, CS0649
#pragma warning disable RCS1036 // Remove unnecessary blank line.
#pragma warning disable RCS1159 // Use EventHandler<T>.
#pragma warning disable RCS1015, RCS1163 // Unused parameter.
#pragma warning disable CA1416



public partial class ContractDataWindow : VO.DataWindow
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual XSharp.__Usual Rôzne_Oprava(params XSharp.__Usual[] args)
	{
		// BOF and EOF are both true only when the server has no rows. In that case a message is
		// shown and NIL is returned before any lookup is loaded or any window is opened.
		if ((bool)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(Server), "BOF") && (bool)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(Server), "EOF"))
		{
			UtilityFunctions.Functions.OZT("Oznam", "Prázdny výber");
			return XSharp.__Usual._NIL;
		}
		// Both global arrays are replaced by empty arrays before reloading, so repeated calls do
		// not append to an earlier load.
		Global.Functions.G_NAZKU = new XSharp.__Array(new XSharp.__Usual[0]);
		Global.Functions.G_CISNAZKU = new XSharp.__Array(new XSharp.__Usual[0]);
		VO.SQLSelect oSQL = new VO.SQLSelect("select * from ciszml", new XSharp.__Usual(Global.Functions.oSpojenie1));
		oSQL.Execute();
		// Rows are read only when ShowSelError_xide returns true. Otherwise G_NAZKU stays empty.
		if ((bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new XSharp.__Usual(oSQL)))
		{
			while (!(bool)oSQL.EoF)
			{
				// Each row adds its trimmed popis, in the order the query returns the rows. The
				// query has no ORDER BY.
				XSharp.RT.Functions.AAdd(Global.Functions.G_NAZKU, XSharp.Core.Functions.AllTrim((string)oSQL.FIELDGET(ControlSymbols._popis)));
				oSQL.Skip();
			}
			oSQL.Close();
		}
		// Same load pattern as above, filling G_INDSPLATKY from popis.
		Global.Functions.G_INDSPLATKY = new XSharp.__Array(new XSharp.__Usual[0]);
		oSQL = new VO.SQLSelect("select * from SplatkovyKalendar", new XSharp.__Usual(Global.Functions.oSpojenie1));
		oSQL.Execute();
		if ((bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new XSharp.__Usual(oSQL)))
		{
			while (!(bool)oSQL.EoF)
			{
				XSharp.RT.Functions.AAdd(Global.Functions.G_INDSPLATKY, XSharp.Core.Functions.AllTrim((string)oSQL.FIELDGET(ControlSymbols._popis)));
				oSQL.Skip();
			}
			oSQL.Close();
		}

		// This window is passed as the last constructor argument and is also passed to StavRiadok.
		// Size, Origin and the method calls are resolved by name at run time, so a misspelled name
		// fails only when the code runs.
		object oZmluvy = new ContractDataWindow(this.Owner, XSharp.__Usual._NIL, XSharp.__Usual._NIL, new XSharp.__Usual(this));
		XSharp.RT.Functions.IVarPut(oZmluvy, "Size", new XSharp.__Usual(Global.Functions.G_POPL_SIZE));
		XSharp.RT.Functions.IVarPut(oZmluvy, "Origin", new XSharp.__Usual(new VO.Point(1, 1)));
		XSharp.RT.Functions.Send(new XSharp.__Usual(oZmluvy), "Show");
		XSharp.RT.Functions.Send(new XSharp.__Usual(oZmluvy), "EnableZmluvy");
		XSharp.RT.Functions.Send(new XSharp.__Usual(oZmluvy), "StavRiadok", new XSharp.__Usual(this));
		return XSharp.__Usual._NIL;
	}


	[XSharp.Internal.ClipperCallingConvention(new string[] { "ppointer" })]
	public virtual XSharp.__Usual UpdZmluvy(params XSharp.__Usual[] args)
	{
		// ppointer is an optional by-reference style argument. The finally block copies it back
		// into args[0], so the caller sees the row that was used.
		int argCount = args != null ? args.Length : 0;
		XSharp.__Usual ppointer = argCount >= 1 ? args[0] : XSharp.__Usual._NIL;
		try
		{
			string SkutPlatit = "";
			if (XSharp.RT.Functions.IsNil(ppointer))
			{
				// When no row is passed in, the active browser's server is used.
				ppointer = XSharp.RT.Functions.IVarGet(oAktBrowser, "server");
			}
			// Compares the row's stored p_dan with the control before the update runs. The result
			// decides whether a journal entry is written later.
			bool lPODAJKOD = !(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(ppointer), "p_dan") == oDCp_dan.Value);
			string cRodcis = XSharp.Core.Functions.AllTrim((string)oDCRODCIS.CurrentText);
			string cRodcis1 = XSharp.Core.Functions.AllTrim((string)oDCRODCIS1.CurrentText);
			// rodcis and rodcis1 are written into the statement without quotes, so both must parse
			// as numbers first. For example "123.5" passes, while "1,5" and "" fail. On failure
			// the owner rolls back and false is returned without running anything.
			if (!IsSqlNumber(cRodcis) || !IsSqlNumber(cRodcis1))
			{
				XSharp.RT.Functions.Send(this.Owner, "Rollback");
				return false;
			}
			// Each text segment opens a quote that the next segment closes. For example
			// ",priezvisko='" plus the value is followed by "',ks='". Reordering or removing a
			// line must keep this pairing intact.
			SkutPlatit = "update " + (string)Global.Functions.G_FORMAT[0] + " set rodcis=" + cRodcis;
			SkutPlatit = SkutPlatit + ",rodcis1=" + cRodcis1;
			SkutPlatit = SkutPlatit + ",priezvisko='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)oDCPRIEZVISKO.CurrentText));
			SkutPlatit = SkutPlatit + "',ks='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)oDCKs.CurrentText));
			// Logical checkboxes are stored as the text '.T.' or '.F.'.
			SkutPlatit = SkutPlatit + "',prav='" + ((bool)oDCprav.Value ? ".T." : ".F.");
			SkutPlatit = SkutPlatit + "',evc='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)oDCEVC.CurrentText));
			SkutPlatit = SkutPlatit + "',evc1='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)oDCEVC1.CurrentText));
			// druh is always overwritten with a single space.
			SkutPlatit = SkutPlatit + "',druh=' '";
			SkutPlatit = SkutPlatit + ",pov_ucel='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)oDCpov_ucel.CurrentText));
			SkutPlatit = SkutPlatit + "',predmet='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)oDCpredmet.CurrentText));
			SkutPlatit = SkutPlatit + "',parccislo='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)oDCPARCCISLO.CurrentText));
			// A date field whose first character compares below "0", such as a leading space, is
			// written as ten spaces. Otherwise its trimmed text is written.
			if (XSharp.RT.Functions.__StringCompare(XSharp.RT.Functions.SubStr(oDCPLATNOD.CurrentText, 1, 1), "0") < 0)
			{
				SkutPlatit = SkutPlatit + "',platnod='" + XSharp.Core.Functions.Space(10u);
			}
			else
			{
				SkutPlatit = SkutPlatit + "',platnod='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)oDCPLATNOD.CurrentText));
			}
			if (XSharp.RT.Functions.__StringCompare(XSharp.RT.Functions.SubStr(oDCPLATNDO.CurrentText, 1, 1), "0") < 0)
			{
				SkutPlatit = SkutPlatit + "',platndo='" + XSharp.Core.Functions.Space(10u);
			}
			else
			{
				SkutPlatit = SkutPlatit + "',platndo='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)oDCPLATNDO.CurrentText));
			}
			if (XSharp.RT.Functions.__StringCompare(XSharp.RT.Functions.SubStr(oDCAKTOD.CurrentText, 1, 1), "0") < 0)
			{
				SkutPlatit = SkutPlatit + "',aktod='" + XSharp.Core.Functions.Space(10u);
			}
			else
			{
				SkutPlatit = SkutPlatit + "',aktod='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)oDCAKTOD.CurrentText));
			}
			if (XSharp.RT.Functions.__StringCompare(XSharp.RT.Functions.SubStr(oDCAKTDO.CurrentText, 1, 1), "0") < 0)
			{
				SkutPlatit = SkutPlatit + "',aktdo='" + XSharp.Core.Functions.Space(10u);
			}
			else
			{
				SkutPlatit = SkutPlatit + "',aktdo='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)oDCAKTDO.CurrentText));
			}
			// Numbers are formatted with width 13 and 2 decimals, trimmed, and any comma is turned
			// into a dot. For example, 1234.5 gives "1234.50" whatever the decimal setting is.
			// These values are written without quotes.
			SkutPlatit = SkutPlatit + "',vymera=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCVymera.Value, 13, 2)), ",", ".");
			SkutPlatit = SkutPlatit + ",sadzba=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCsadzba.Value, 13, 2)), ",", ".");
			SkutPlatit = SkutPlatit + ",poplatok=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCpoplatok.Value, 13, 2)), ",", ".");
			SkutPlatit = SkutPlatit + ",p_dan=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCp_dan.Value, 13, 2)), ",", ".");
			SkutPlatit = SkutPlatit + ",uhrp_dan=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCuhrp_dan.Value, 13, 2)), ",", ".");
			SkutPlatit = SkutPlatit + ",zvysp_dan=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCzvysp_dan.Value, 13, 2)), ",", ".");
			SkutPlatit = SkutPlatit + ",pokuty=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCpokuty.Value, 13, 2)), ",", ".");
			SkutPlatit = SkutPlatit + ",uhrpok=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCuhrpok.Value, 13, 2)), ",", ".");
			SkutPlatit = SkutPlatit + ",zvyspok=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCzvyspok.Value, 13, 2)), ",", ".");
			SkutPlatit = SkutPlatit + ",ulava_perc=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCulava_perc.Value, 13, 2)), ",", ".");
			SkutPlatit = SkutPlatit + ",ulava=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCulava.Value, 13, 2)), ",", ".");
			// spolu is the only numeric value here that is written inside quotes.
			SkutPlatit = SkutPlatit + ",spolu='" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCspolu.Value, 13, 2)), ",", ".");
			SkutPlatit = SkutPlatit + "',pozn='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)oDCpozn.CurrentText));
			SkutPlatit = SkutPlatit + "',popis='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)oDCpopis.CurrentText));
			SkutPlatit = SkutPlatit + "',nazov='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)oDCnazov.CurrentText));
			SkutPlatit = SkutPlatit + "',kataster='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)oDCkataster.CurrentText));
			SkutPlatit = SkutPlatit + "',korekcia='" + ((bool)oDCKorekcia.Value ? ".T." : ".F.");
			SkutPlatit = SkutPlatit + "',chk_neurcito='" + ((bool)oDCchk_neurcito.Value ? ".T." : ".F.");
			SkutPlatit = SkutPlatit + "',supisne=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCsupisne.Value, 13, 2)), ",", ".");
			// pocet_rok uses Str without width or decimals, so the runtime's default number
			// formatting applies.
			SkutPlatit = SkutPlatit + ",pocet_rok=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCpocet_rok.Value));
			SkutPlatit = SkutPlatit + ",VS='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)oDCVS.CurrentText)) + "'";
			SkutPlatit = SkutPlatit + ",ucel='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)oDCucel.CurrentText)) + "'";
			// The target row is chosen by the tmst value read from ppointer. The concatenation is
			// done on __Usual values because IVarGet returns one.
			SkutPlatit = (string)((XSharp.__Usual)SkutPlatit + ((XSharp.__Usual)" where tmst='" + XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(ppointer), "tmst") + (XSharp.__Usual)"'"));
			// If StmtExec fails, the owner rolls back and false is returned. The journal call and
			// the reset of BolaZmena are skipped.
			if (!(bool)XSharp.RT.Functions.Send(this.Owner, "StmtExec", SkutPlatit))
			{
				XSharp.RT.Functions.Send(this.Owner, "Rollback");
				return false;
			}
			// The journal entry is written only when the window is flagged as changed and p_dan
			// differs. It receives the control's p_dan together with the p_dan read from ppointer.
			if (BolaZmena)
			{
				if (lPODAJKOD)
				{
					XSharp.RT.Functions.Send(this.Owner, "P_Zurnal",
						XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(ppointer), "tmst"),
						Global.Functions.CCODE,
						oDCRODCIS.Value, "U", "M",
						Global.Functions.G_FORMAT[0],
						oDCp_dan.Value, XSharp.__Usual._NIL,
						XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(ppointer), "p_dan"));
				}
				// The flag is cleared only after a successful update, so a failed save leaves it
				// set.
				BolaZmena = false;
			}
			// Commit is sent only after the statement and any journal call have been issued.
			XSharp.RT.Functions.Send(this.Owner, "Commit");
			return true;
		}
		finally
		{
			// Runs on every exit, including the early returns, so a row looked up from the browser
			// reaches the caller.
			if (argCount >= 1)
			{
				args[0] = ppointer;
			}
		}
	}

	/// <summary>
	/// Doubles each apostrophe so the text stays inside its quoted SQL literal. For example, O'Neil
	/// becomes O''Neil. A null input is returned unchanged.
	/// </summary>
	private static string EscapeSql(string text)
	{
		return text == null ? text : text.Replace("'", "''");
	}

	/// <summary>
	/// Accepts only an optional leading sign, digits and a dot. There are no thousands separators,
	/// exponents or surrounding spaces, so callers trim first. For example, "-12.5" is accepted and
	/// "1e3" is rejected.
	/// </summary>
	private static bool IsSqlNumber(string text)
	{
		decimal value;
		return !string.IsNullOrEmpty(text) && decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>
	/// Creates a sized window without showing it and sends CelkPrepocet the current server's
	/// SQLString. It then calls SP4_ReOpenPoplatokOkno with this window.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual XSharp.__Usual Užívateľ__1(params XSharp.__Usual[] args)
	{
		object oZmluvy = new ContractDataWindow(this.Owner, XSharp.__Usual._NIL, XSharp.__Usual._NIL, new XSharp.__Usual(this));
		XSharp.RT.Functions.IVarPut(oZmluvy, "Size", new XSharp.__Usual(Global.Functions.G_POPL_SIZE));
		XSharp.RT.Functions.IVarPut(oZmluvy, "Origin", new XSharp.__Usual(new VO.Point(1, 1)));
		XSharp.RT.Functions.Send(new XSharp.__Usual(oZmluvy), "CelkPrepocet", XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(Server), "SQLString"));
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(XSharp.__Usual._NIL, XSharp.__Usual._NIL, XSharp.__Usual._NIL, XSharp.__Usual._NIL, XSharp.__Usual._NIL, new XSharp.__Usual(this));
		return XSharp.__Usual._NIL;
	}

	/// <summary>
	/// Same sequence as the previous handler, but CelkPrepocet receives an extra true argument.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual XSharp.__Usual Užívateľ__2(params XSharp.__Usual[] args)
	{
		object oZmluvy = new ContractDataWindow(this.Owner, XSharp.__Usual._NIL, XSharp.__Usual._NIL, new XSharp.__Usual(this));
		XSharp.RT.Functions.IVarPut(oZmluvy, "Size", new XSharp.__Usual(Global.Functions.G_POPL_SIZE));
		XSharp.RT.Functions.IVarPut(oZmluvy, "Origin", new XSharp.__Usual(new VO.Point(1, 1)));
		XSharp.RT.Functions.Send(new XSharp.__Usual(oZmluvy), "CelkPrepocet", XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(Server), "SQLString"), true);
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(XSharp.__Usual._NIL, XSharp.__Usual._NIL, XSharp.__Usual._NIL, XSharp.__Usual._NIL, XSharp.__Usual._NIL, new XSharp.__Usual(this));
		return XSharp.__Usual._NIL;
	}


	/// <summary>
	/// Passes the RODCIS control's Value, not its trimmed text, to PoplZmenaVlastnika.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual XSharp.__Usual Užívateľ__7(params XSharp.__Usual[] args)
	{
		PoplZmenaVlastnika(oDCRODCIS.Value);
		return XSharp.__Usual._NIL;
	}
}
