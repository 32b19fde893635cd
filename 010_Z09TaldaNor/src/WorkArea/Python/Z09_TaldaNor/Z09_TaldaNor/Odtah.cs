/*
 * Handles a data window's menu actions: adding a record, opening an edit window over the current
 * selection, saving that window's form back with one SQL UPDATE, and launching recalculation
 * windows. A new record takes the next rodcis1 number under the owner's where clause, is inserted
 * through InsOdtah, then committed or rolled back through the owner before the edit path runs.
 * Rôzne_Oprava replaces the global arrays G_NAZKU, G_CISNAZKU and G_INDSPLATKY before it shows a
 * new Odtah window. UpdOdtah ends every successful database pass with the owner's Commit and every
 * failed one with Rollback.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Runtime.CompilerServices;
using XSharp;
using VO;

public partial class Odtah : DataWindow
{
	/// <summary>
	/// Adds a record. Its number comes from max(rodcis1) + 1 over the rows the owner's where clause
	/// selects. If that query fails, a message is shown and NIL is returned before anything is
	/// inserted.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual Rôzne_Nová_veta(params __Usual[] x)
	{
		string cString = "";
		// The owner turns the server's SQLString into a where fragment, which is appended as is
		// after " where ".
		__Usual uResult = XSharp.RT.Functions.__InternalSend(this.Owner, "ZistiWhere", XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Server), "SQLString"));
		SQLSelect sqlselect3 = new SQLSelect("select POcetViet=Max(rodcis1) from " + Global.Functions.G_FORMAT[0] + " where " + uResult, Global.Functions.oSpojenie1);
		sqlselect3.Execute();
		int iCitBud;
		if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, sqlselect3))
		{
			UtilityFunctions.Functions.OZT("Chyba pri hľadaní max.rodcis1", uResult);
			return __Usual._NIL;
		}
		else
		{
			// Max over no rows gives NULL, which reads as NIL, so the first record gets 0.
			// Otherwise a maximum of 41 gives 42.
			if (__Usual.__InexactEquals(sqlselect3.FIELDGET(ControlSymbols._pocetviet), __Usual._NIL))
			{
				iCitBud = 0;
			}
			else
			{
				iCitBud = (int)(sqlselect3.FIELDGET(ControlSymbols._pocetviet) + 1);
			}
			sqlselect3.Close();
			XSharp.RT.Functions.__InternalSend(Global.Functions.oHodinyOkno, "Info", Global.Functions.G_FORMAT[0], "Nová veta");
			// Identity data for the server's ks is gathered before InsOdtah runs, so this call has
			// to stay ahead of the insert.
			XSharp.RT.Functions.__InternalSend(this.Owner, "ZistiIdentUdaje", XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Server), "ks"));
			// An empty string from InsOdtah marks a failed insert and leads to Rollback. A
			// non-empty one is passed on to SP4_ReOpenPoplatokOkno.
			cString = (string)Z09_TaldaNor.Functions.InsOdtah(iCitBud);
			if (XSharp.RT.Functions.Len(cString) == 0u)
			{
				XSharp.RT.Functions.__InternalSend(this.Owner, "Rollback");
				return __Usual._NIL;
			}
			else
			{
				// The commit comes before the window is reopened and the edit window is opened.
				// The info window shown above is hidden only on this success path.
				XSharp.RT.Functions.__InternalSend(this.Owner, "Commit");
				UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, cString, __Usual._NIL, __Usual._NIL, __Usual._NIL, this);
				Rôzne_Oprava();
				XSharp.RT.Functions.__InternalSend(Global.Functions.oHodinyOkno, "hide");
				return __Usual._NIL;
			}
		}
	}

	/// <summary>
	/// Opens an edit window for the current selection. A server at both BOF and EOF means nothing
	/// is selected, so only a message is shown.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual Rôzne_Oprava(params __Usual[] x)
	{
		if ((bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Server), "BOF") && (bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Server), "EOF"))
		{
			UtilityFunctions.Functions.OZT("Oznam", "Prázdny výber");
			return __Usual._NIL;
		}
		else
		{
			SQLSelect sqlselect3;
			// G_CISNAZKU is reset to an empty array here but is not filled in this method.
			Global.Functions.G_NAZKU = new __Array();
			Global.Functions.G_CISNAZKU = new __Array();
			sqlselect3 = new SQLSelect("select * from ciszml", Global.Functions.oSpojenie1);
			sqlselect3.Execute();
			// If the lookup query fails, the list stays empty and the window is still opened
			// below.
			if ((bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, sqlselect3))
			{
				while (!(bool)sqlselect3.EoF)
				{
					XSharp.RT.Functions.AAdd(Global.Functions.G_NAZKU, XSharp.Core.Functions.AllTrim((string)sqlselect3.FIELDGET(ControlSymbols._popis)));
					sqlselect3.Skip();
				}
				sqlselect3.Close();
			}
			// Same reload pattern as above: each row's trimmed popis is appended in read order.
			Global.Functions.G_INDSPLATKY = new __Array();
			sqlselect3 = new SQLSelect("select * from SplatkovyKalendar", Global.Functions.oSpojenie1);
			sqlselect3.Execute();
			if ((bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, sqlselect3))
			{
				while (!(bool)sqlselect3.EoF)
				{
					XSharp.RT.Functions.AAdd(Global.Functions.G_INDSPLATKY, XSharp.Core.Functions.AllTrim((string)sqlselect3.FIELDGET(ControlSymbols._popis)));
					sqlselect3.Skip();
				}
				sqlselect3.Close();
			}
			// Size and Origin are set before show, while EnableOdtah and StavRiadok, which
			// receives this window, are sent after it.
			Odtah objCitBud = new Odtah(this.Owner, __Usual._NIL, __Usual._NIL, this);
			XSharp.RT.Functions.IVarPut(objCitBud, "Size", Global.Functions.G_POPL_SIZE);
			XSharp.RT.Functions.IVarPut(objCitBud, "Origin", new Point(1, 1));
			XSharp.RT.Functions.__InternalSend(objCitBud, "show");
			XSharp.RT.Functions.__InternalSend(objCitBud, "EnableOdtah");
			XSharp.RT.Functions.__InternalSend(objCitBud, "StavRiadok", this);
			return __Usual._NIL;
		}
	}

	/// <summary>
	/// Saves the form into the row identified by the server's tmst. The optional first argument is
	/// the server; NIL means the active browser's server is used. Returns true after Commit and
	/// false after Rollback.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "ppointer" })]
	public virtual __Usual UpdOdtah(params __Usual[] x)
	{
		int iCount = x?.Length ?? 0;
		__Usual uServer = iCount >= 1 ? x[0] : __Usual._NIL;
		try
		{
			string cStringUpd = "";
			if (__Usual.__InexactEquals(uServer, __Usual._NIL))
			{
				uServer = XSharp.RT.Functions.IVarGet(this.oAktBrowser, "server");
			}
			// Computed before the update, comparing the stored p_dan with the form value, so the
			// journal entry below can tell whether p_dan changed.
			bool lMenil = !(XSharp.RT.Functions.IVarGet(__Usual.ToObject(uServer), "p_dan") == this.oDCp_dan.Value);
			string cRodcis = XSharp.Core.Functions.AllTrim((string)this.oDCRODCIS.CurrentText);
			string cRodcis1 = XSharp.Core.Functions.AllTrim((string)this.oDCRODCIS1.CurrentText);
			// Both numbers go into the SQL unquoted, so each must parse as an invariant decimal.
			// For example, "12.5" passes, while "12,5" or an empty field makes the method roll
			// back and return false.
			if (!IsSqlNumber(cRodcis) || !IsSqlNumber(cRodcis1))
			{
				XSharp.RT.Functions.__InternalSend(this.Owner, "Rollback");
				return false;
			}
			// Text fields pass through EscapeSql before being placed inside quotes. Each quote
			// opened in one line is closed at the start of the next.
			cStringUpd = (string)((__Usual)"update " + Global.Functions.G_FORMAT[0] + " set rodcis=" + cRodcis);
			cStringUpd = cStringUpd + ",rodcis1=" + cRodcis1;
			cStringUpd = cStringUpd + ",priezvisko='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCPRIEZVISKO.CurrentText));
			cStringUpd = cStringUpd + "',ks='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCKs.CurrentText));
			// Logical values are stored as the strings .T. or .F.
			cStringUpd = cStringUpd + "',prav='" + ((bool)(this.oDCprav.Value) ? ".T." : ".F.");
			cStringUpd = cStringUpd + "',evc='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCEVC.CurrentText));
			cStringUpd = cStringUpd + "',evc1='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCEVC1.CurrentText));
			cStringUpd = cStringUpd + "',druh='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCDruh.CurrentText)) + "'";
			cStringUpd = cStringUpd + ",pov_ucel='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCpov_ucel.CurrentText));
			cStringUpd = cStringUpd + "',predmet='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCpredmet.CurrentText));
			cStringUpd = cStringUpd + "',parccislo='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCPARCCISLO.CurrentText));
			// A first character that compares below "0" stores ten spaces instead of the text. The
			// same rule is applied to platndo, aktod, aktdo and ucel.
			if (XSharp.RT.Functions.__StringCompare(XSharp.RT.Functions.SubStr(this.oDCPLATNOD.CurrentText, 1, 1), "0") < 0)
			{
				cStringUpd = cStringUpd + "',platnod='" + XSharp.Core.Functions.Space(10u);
			}
			else
			{
				cStringUpd = cStringUpd + "',platnod='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCPLATNOD.CurrentText));
			}
			if (XSharp.RT.Functions.__StringCompare(XSharp.RT.Functions.SubStr(this.oDCPLATNDO.CurrentText, 1, 1), "0") < 0)
			{
				cStringUpd = cStringUpd + "',platndo='" + XSharp.Core.Functions.Space(10u);
			}
			else
			{
				cStringUpd = cStringUpd + "',platndo='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCPLATNDO.CurrentText));
			}
			if (XSharp.RT.Functions.__StringCompare(XSharp.RT.Functions.SubStr(this.oDCAKTOD.CurrentText, 1, 1), "0") < 0)
			{
				cStringUpd = cStringUpd + "',aktod='" + XSharp.Core.Functions.Space(10u);
			}
			else
			{
				cStringUpd = cStringUpd + "',aktod='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCAKTOD.CurrentText));
			}
			if (XSharp.RT.Functions.__StringCompare(XSharp.RT.Functions.SubStr(this.oDCAKTDO.CurrentText, 1, 1), "0") < 0)
			{
				cStringUpd = cStringUpd + "',aktdo='" + XSharp.Core.Functions.Space(10u);
			}
			else
			{
				cStringUpd = cStringUpd + "',aktdo='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCAKTDO.CurrentText));
			}
			// Str formats to width 13 with 2 decimals. AllTrim removes the padding, and a comma
			// separator is turned into a dot so the SQL literal parses. For example, 1234.5
			// becomes 1234.50.
			cStringUpd = cStringUpd + "',vymera=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCVymera.Value, 13, 2)), ",", ".");
			cStringUpd = cStringUpd + ",sadzba=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCsadzba.Value, 13, 2)), ",", ".");
			cStringUpd = cStringUpd + ",poplatok=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCpoplatok.Value, 13, 2)), ",", ".");
			cStringUpd = cStringUpd + ",p_dan=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCp_dan.Value, 13, 2)), ",", ".");
			cStringUpd = cStringUpd + ",uhrp_dan=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCuhrp_dan.Value, 13, 2)), ",", ".");
			cStringUpd = cStringUpd + ",zvysp_dan=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCzvysp_dan.Value, 13, 2)), ",", ".");
			cStringUpd = cStringUpd + ",pokuty=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCpokuty.Value, 13, 2)), ",", ".");
			cStringUpd = cStringUpd + ",uhrpok=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCuhrpok.Value, 13, 2)), ",", ".");
			cStringUpd = cStringUpd + ",zvyspok=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCzvyspok.Value, 13, 2)), ",", ".");
			cStringUpd = cStringUpd + ",ulava_perc=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCulava_perc.Value, 13, 2)), ",", ".");
			cStringUpd = cStringUpd + ",ulava=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCulava.Value, 13, 2)), ",", ".");
			// spolu is the one amount written inside quotes, closed by the next line.
			cStringUpd = cStringUpd + ",spolu='" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCspolu.Value, 13, 2)), ",", ".");
			cStringUpd = cStringUpd + "',pozn='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCpozn.CurrentText));
			cStringUpd = cStringUpd + "',popis='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCpopis.CurrentText));
			cStringUpd = cStringUpd + "',nazov='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCnazov.CurrentText));
			cStringUpd = cStringUpd + "',kataster='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCkataster.CurrentText));
			cStringUpd = cStringUpd + "',korekcia='" + ((bool)(this.oDCKorekcia.Value) ? ".T." : ".F.");
			cStringUpd = cStringUpd + "',chk_neurcito='" + ((bool)(this.oDCchk_neurcito.Value) ? ".T." : ".F.");
			cStringUpd = cStringUpd + "',supisne=" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCsupisne.Value, 13, 2)), ",", ".");
			// pocet_rok uses Str's default formatting with no comma-to-dot replacement.
			cStringUpd = cStringUpd + ",pocet_rok=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCpocet_rok.Value));
			cStringUpd = cStringUpd + ",VS='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCVS.CurrentText)) + "'";
			if (XSharp.RT.Functions.__StringCompare(XSharp.RT.Functions.SubStr(this.oDCucel.CurrentText, 1, 1), "0") < 0)
			{
				cStringUpd = cStringUpd + ",ucel='" + XSharp.Core.Functions.Space(10u) + "'";
			}
			else
			{
				cStringUpd = cStringUpd + ",ucel='" + EscapeSql(XSharp.Core.Functions.AllTrim((string)this.oDCucel.CurrentText)) + "'";
			}
			// The row is chosen by the tmst of the server row, not by any form value.
			cStringUpd = (string)((__Usual)cStringUpd + ((__Usual)" where tmst='" + XSharp.RT.Functions.IVarGet(__Usual.ToObject(uServer), "tmst") + "'"));
			// StmtExec's result decides the outcome; false rolls back and returns false.
			bool lOK = (bool)XSharp.RT.Functions.__InternalSend(this.Owner, "StmtExec", cStringUpd);
			if (!lOK)
			{
				XSharp.RT.Functions.__InternalSend(this.Owner, "Rollback");
				return false;
			}
			// A journal entry is written only when BolaZmena is set and p_dan changed; it receives
			// the new and the old p_dan. BolaZmena is cleared in either case.
			if (this.BolaZmena)
			{
				if (lMenil)
				{
					XSharp.RT.Functions.__InternalSend(this.Owner, "P_Zurnal", XSharp.RT.Functions.IVarGet(__Usual.ToObject(uServer), "tmst"), Global.Functions.CCODE, this.oDCRODCIS.Value, "U", "M", Global.Functions.G_FORMAT[0], this.oDCp_dan.Value, __Usual._NIL, XSharp.RT.Functions.IVarGet(__Usual.ToObject(uServer), "p_dan"));
				}
				this.BolaZmena = false;
			}
			XSharp.RT.Functions.__InternalSend(this.Owner, "Commit");
			return true;
		}
		finally
		{
			// Writes the resolved server back into the first argument, so a caller passing it by
			// reference gets the server that was actually used.
			if (iCount >= 1) x[0] = uServer;
		}
	}

	/// <summary>
	/// Builds an Odtah window, sends it CelkPrepocet with the server's SQLString, then reopens the
	/// window through SP4_ReOpenPoplatokOkno.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual Užívateľ__1(params __Usual[] x)
	{
		Odtah objCitBud = new Odtah(this.Owner, __Usual._NIL, __Usual._NIL, this);
		XSharp.RT.Functions.IVarPut(objCitBud, "Size", Global.Functions.G_POPL_SIZE);
		XSharp.RT.Functions.IVarPut(objCitBud, "Origin", new Point(1, 1));
		XSharp.RT.Functions.__InternalSend(objCitBud, "CelkPrepocet", XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Server), "SQLString"));
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, this);
		__Usual Result = __Usual._NIL;
		return Result;
	}

	/// <summary>
	/// Same as Užívateľ__1, except CelkPrepocet receives an extra true argument.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual Užívateľ__2(params __Usual[] x)
	{
		Odtah objCitBud = new Odtah(this.Owner, __Usual._NIL, __Usual._NIL, this);
		XSharp.RT.Functions.IVarPut(objCitBud, "Size", Global.Functions.G_POPL_SIZE);
		XSharp.RT.Functions.IVarPut(objCitBud, "Origin", new Point(1, 1));
		XSharp.RT.Functions.__InternalSend(objCitBud, "CelkPrepocet", XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Server), "SQLString"), true);
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, this);
		__Usual Result = __Usual._NIL;
		return Result;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual Užívateľ__7(params __Usual[] x)
	{
		// Passes the current value of the RODCIS control.
		this.PoplZmenaVlastnika(this.oDCRODCIS.Value);
		return __Usual._NIL;
	}

	/// <summary>
	/// Doubles each single quote so the text stays inside its SQL string literal. For example,
	/// O'Neil becomes O''Neil; null is returned as is.
	/// </summary>
	private static string EscapeSql(string cText)
	{
		return cText == null ? cText : cText.Replace("'", "''");
	}

	/// <summary>
	/// Null or empty text is false. Only a leading sign and a decimal point are allowed, read with
	/// the invariant culture, so "-3" and "7.25" pass, while "1,000", "1e3" or text with inner
	/// spaces fail.
	/// </summary>
	private static bool IsSqlNumber(string cText)
	{
		decimal nValue;
		return !string.IsNullOrEmpty(cText) && decimal.TryParse(cText, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out nValue);
	}
}
