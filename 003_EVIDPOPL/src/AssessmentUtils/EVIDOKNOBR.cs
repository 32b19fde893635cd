/*
 * Fills the shared and interest-related fields of the EvidOknoBr data window for one record, keyed
 * by a personal number. NastavPravSpolocne reads single values through AssessmentUtils lookups
 * into controls and branches on the G_VERSION global. It can also check stored prescriptions
 * against summed documents and check permanent residence, showing warnings through OZT.
 * NastavPravUrok fills the interest fields and hands its running totals back through the caller's
 * argument array. SqlQuoted escapes apostrophes for the residence query.
 */
using XSharp;

public partial class EvidOknoBr : VO.DataWindow
{
	/// <summary>
	/// Fills the shared fields and runs the checks for one record, then returns the window itself.
	/// The chkdp2006 flag is read for oDCRODCIS.Value, while the other lookups use the sRodcis
	/// argument.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "sRodcis" })]
	public virtual __Usual NastavPravSpolocne(params __Usual[] args)
	{
		int argCount = args == null ? 0 : args.Length;
		__Usual sRodcis = argCount < 1 ? __Usual._NIL : args[0];
		string cChkDp2006;
		string cSpisCondition;
		int nSpisNumber;
		string cParkingNote;
		string cPublicNote;

		cChkDp2006 = (string)AssessmentUtils.Functions.SelectValueString(new __Usual[] { "evidpopl", "chkdp2006", "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCRODCIS.Value)) });
		// The stored text ".T." ticks the checkbox; any other value, or no row, clears it.
		oDCFilter_chkDP2006.Value = XSharp.RT.Functions.__StringEquals(cChkDp2006, ".T.");

		if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "ElmeTia")
			&& (Global.Functions.G_DANZNEHN
				|| XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower((string)Global.Functions.G_FORMAT_BEZ_ROK[0]), "verej")
				|| XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower((string)Global.Functions.G_FORMAT_BEZ_ROK[0]), "rozvoj")))
		{
			// The case code is '02' when G_DANZNEHN is set, and otherwise the first element of
			// G_INDKS.
			cSpisCondition = (string)((__Usual)string.Concat("rok_dennik='", Global.Functions.G_ROK, "' and dan_rodcis=") + sRodcis);
			if (Global.Functions.G_DANZNEHN)
			{
				cSpisCondition = cSpisCondition + " and dan_ks='02'";
			}
			else
			{
				cSpisCondition = (string)((__Usual)cSpisCondition + ((__Usual)" and dan_ks='" + Global.Functions.G_INDKS[0] + (__Usual)"'"));
			}
			nSpisNumber = (int)AssessmentUtils.Functions.SelectValueNumeric(new __Usual[] { Global.Functions.G_POSTA_DATABAZA + ".dbo.r_spis", "EVC", cSpisCondition });
			oDCpov_rodcis.Value = nSpisNumber;
		}

		// Menu item 3410 on the owner's menu is enabled unless IDGovis holds "Úmrtie".
		if (!__Usual.__InexactEquals(oDCIDGovis.Value, "Úmrtie"))
		{
			__Usual oMenu = XSharp.RT.Functions.IVarGet(__Usual.ToObject(Owner), "Menu");
			XSharp.RT.Functions.Send(oMenu, "EnableItem", 3410);
		}

		if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dralatix"))
		{
			oDCRCMANZEL.Value = XSharp.Core.Functions.AllTrim((string)AssessmentUtils.Functions.SelectValueString(new __Usual[] { "evidpopl", "rcmanzel", (__Usual)"rodcis=" + sRodcis }));
		}

		if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dralatix")
			&& __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "VEREJ"))
		{
			cParkingNote = "";
			cPublicNote = "";

			// CCODE "parkovanie" loads the case-12 note, "ibaverej" loads the case-13 note, and
			// "verej" loads both.
			if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.CCODE), "parkovanie")
				|| XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.CCODE), "verej"))
			{
				cParkingNote = XSharp.Core.Functions.AllTrim((string)AssessmentUtils.Functions.SelectValueString(new __Usual[] { "poznamka", "pozn", (__Usual)string.Concat(Global.Functions.G_RokPodmienka, " and ks='12' and rodcis=") + sRodcis }));
			}

			if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.CCODE), "ibaverej")
				|| XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.CCODE), "verej"))
			{
				cPublicNote = XSharp.Core.Functions.AllTrim((string)AssessmentUtils.Functions.SelectValueString(new __Usual[] { "poznamka", "pozn", (__Usual)string.Concat(Global.Functions.G_RokPodmienka, " and ks='13' and rodcis=") + sRodcis }));
			}

			// The line break goes in only when both notes are non-empty. So "A" and "B" give
			// "A\r\nB", while "A" and "" give "A".
			EditNote.Value = string.Concat(cParkingNote, XSharp.RT.Functions.Empty(cPublicNote) || XSharp.RT.Functions.Empty(cParkingNote) ? "" : "\r\n", cPublicNote);
		}
		else
		{
			EditNote.Value = XSharp.Core.Functions.AllTrim((string)AssessmentUtils.Functions.SelectValueString(new __Usual[] { "poznamka", "pozn", (__Usual)string.Concat(Global.Functions.G_RokPodmienka, " and ks='") + Global.Functions.G_INDKS[0] + (__Usual)"' and rodcis=" + sRodcis }));
		}

		if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "ElmeTia"))
		{
			// Here the year is followed by the trimmed first case code, so "2024" and "1" give
			// "20241".
			EditYear.Value = string.Concat(Global.Functions.G_ROK, XSharp.Core.Functions.AllTrim((string)Global.Functions.G_INDKS[0]));
		}
		else
		{
			EditYear.Value = Global.Functions.G_ROK;
		}

		if (Global.Functions.GAutomatickeVytvorenieDokladu)
		{
			// For each linked row (rodcis1) it compares the prescribed amount p_dan with the sum
			// of its type-6 documents for the same case and year. A mismatch produces a warning.
			string cSql = (string)((__Usual)"Select rodcis1,p_dan from " + Global.Functions.G_FORMAT[0] + (__Usual)" where rodcis=" + sRodcis);
			VO.SQLSelect oSelect = new VO.SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
			oSelect.Execute();
			// If the select fails, a single error message is shown and the cursor is not walked.
			if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(new __Usual[] { false, false, new __Usual(oSelect) }))
			{
				AssessmentUtils.Functions.OZT(new __Usual[] { "Chyba pri kontrole dokladov", cSql });
			}
			else
			{
				// BoF and EoF are both true only when the result is empty, so the loop is skipped
				// then.
				if (!((bool)oSelect.BoF && (bool)oSelect.EoF))
				{
					while (!(bool)oSelect.EoF)
					{
						string cCondition = (string)((__Usual)"rodcis=" + sRodcis);
						cCondition = cCondition + " and rodcis2=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oSelect.FIELDGET(FieldSymbols._rodcis1)));
						cCondition = cCondition + " and " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka;
						cCondition = cCondition + " and DruhPredpisu='6'";
						__Float nDocumentSum = (__Float)AssessmentUtils.Functions.SelectValueNumeric(new __Usual[] { "doklady", "sum(sumadokl) as sumadokl", cCondition });
						// The comparison is inexact. For example, p_dan 100.00 against a document
						// sum of 90.00 produces one warning for that row.
						if (__Usual.__InexactNotEquals(nDocumentSum, oSelect.FIELDGET(FieldSymbols._p_dan)))
						{
							string cMessage = (string)((__Usual)"VS:" + sRodcis + (__Usual)"/" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oSelect.FIELDGET(FieldSymbols._rodcis1))) + (__Usual)"\r\n" + (__Usual)"\r\n");
							cMessage = cMessage + "Suma predpisu " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oSelect.FIELDGET(FieldSymbols._p_dan), 12, 2)) + " sa nerovná suma dokladov " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nDocumentSum, 12, 2)) + "\r\n\r\n";
							AssessmentUtils.Functions.OZT(new __Usual[] { "Upozornenie", cMessage });
						}
						oSelect.Skip();
					}
				}
				oSelect.Close();
			}
		}

		if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "ElmeTia"))
		{
			if (__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "PARKKARTY"))
			{
				// The stored personal number is matched on its first six characters and on the
				// four characters at position 8. The entered value is read from position 8 when
				// G_RC_LOMITKO is set and from position 7 otherwise. For example, "123456/7890"
				// and "1234567890" both yield "123456" and "7890".
				string cRcCondition = "substring(rodcis,1,6)='" + SqlQuoted(XSharp.RT.Functions.SubStr(EditPersonalId.Value, 1, 6)) + "'";
				cRcCondition = cRcCondition + " and ltrim(substring(rodcis,8,4))='" + SqlQuoted(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.SubStr(EditPersonalId.Value, Global.Functions.G_RC_LOMITKO ? 8 : 7, 4))) + "'";
				int nResidentCount = (int)AssessmentUtils.Functions.SelectPocet(new __Usual[] { Global.Functions.G_EVIDOBYV + ".DBO.EVIDOBYV", cRcCondition });
				// No matching resident means the applicant is not registered in the district. The
				// warning then lists the name, street, postal code and town.
				if (nResidentCount == 0)
				{
					string cMessage = (string)((__Usual)"Žiadateľ RČ: " + EditPersonalId.Value + (__Usual)" nemá trvalý pobyt v časti Bratislava-ElmeTia" + (__Usual)"\r\n" + (__Usual)"\r\n");
					cMessage = (string)((__Usual)cMessage + ((__Usual)XSharp.Core.Functions.Space(10u) + EditSurname.Value + (__Usual)" " + oDCMENO.Value + (__Usual)"\r\n"));
					cMessage = (string)((__Usual)cMessage + ((__Usual)XSharp.Core.Functions.Space(10u) + oDCULICA.Value + (__Usual)"\r\n"));
					cMessage = (string)((__Usual)cMessage + ((__Usual)string.Concat(XSharp.Core.Functions.Space(10u), XSharp.RT.Functions.Str(EditPostalCode.Value, 5), " ") + EditName.Value + (__Usual)"\r\n"));
					AssessmentUtils.Functions.OZT(new __Usual[] { "Upozornenie", cMessage });
				}
			}
		}
		else
		{
			// Outside ElmeTia, the unpaid-amount label and the two unpaid-amount fields are
			// hidden.
			oDCtd_nedoplp.Hide();
			oDCsingle_nedoplp.Hide();
			oDCsingle_nedoplzvysokp.Hide();
		}

		// The document list is refreshed for the global G_RODCIS, not for the sRodcis argument.
		AssessmentUtils.Functions.InfoDokladyListview(new __Usual[] { Global.Functions.G_RODCIS });

		return new __Usual(this);
	}

	/// <summary>
	/// Doubles each apostrophe so the text can sit inside a quoted SQL literal: "O'Hara" becomes
	/// "O''Hara". Null is returned as null.
	/// </summary>
	private static string SqlQuoted(string text)
	{
		return text == null ? null : text.Replace("'", "''");
	}

	/// <summary>
	/// Shows interest and its unpaid remainder for the current record and returns false when the
	/// computed remainder differs from the stored one. The first argument is never read. Arguments
	/// 2 to 5 act as in/out values.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "opakuj", "SumaUrok", "CPredpis", "SucetZvysok", "pbuff" })]
	public virtual __Usual NastavPravUrok(params __Usual[] args)
	{
		int argCount = args == null ? 0 : args.Length;
		__Usual sumaUrok = argCount < 2 ? __Usual._NIL : args[1];
		__Usual cPredpis = argCount < 3 ? __Usual._NIL : args[2];
		__Usual sucetZvysok = argCount < 4 ? __Usual._NIL : args[3];
		__Usual pbuff = argCount < 5 ? __Usual._NIL : args[4];
		__Usual result;

		try
		{
			string cRet;
			bool lOK;
			__Array aReturn;
			__Float nSumaUhrad;
			__Float nSucetDlhu;

			lOK = true;
			// Any incoming interest value is discarded. SumaUrok's first element replaces it, and
			// cPredpis and sucetZvysok are accumulated on top of their incoming values.
			sumaUrok = 0;

			cRet = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCRODCIS.Value));
			aReturn = (__Array)AssessmentUtils.Functions.SumaUrok(new __Usual[] { oDCRODCIS.Value });
			sumaUrok = aReturn[0];
			cPredpis = cPredpis + sumaUrok;
			nSumaUhrad = (__Float)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "SumaUhrad", cRet, "4");

			// The remainder is interest minus payments. For example, 10.00 minus 4.00 paid gives
			// 6.00, and that amount is added to sucetZvysok.
			nSucetDlhu = (__Float)(sumaUrok - (__Usual)nSumaUhrad);
			sucetZvysok = (__Float)sucetZvysok + nSucetDlhu;

			// Both amounts are compared as 2-decimal strings, so 6.004 and 6.00 count as equal.
			// aReturn[1] is the remainder returned by SumaUrok.
			if (XSharp.RT.Functions.Str(nSucetDlhu, 14, 2) != XSharp.RT.Functions.Str(aReturn[1], 14, 2))
			{
				// A mismatch is reported, and the result set to false, only for record numbers
				// below the value of G_NEZNAMY_0.
				if (oDCRODCIS.Value < XSharp.RT.Functions.Val(Global.Functions.G_NEZNAMY_0))
				{
					pbuff = pbuff + (__Usual)("Suma úroku - suma úhrad úroku :" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nSucetDlhu, 14, 2)) + " <> Zvyšok : " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(aReturn[1], 14, 2)) + "\r\n");
					lOK = false;
				}
			}

			// The interest fields appear when either the interest or the remainder is nonzero.
			// NastavPravFarby then receives both fields.
			if (__Usual.__InexactNotEquals(sumaUrok, 0) || nSucetDlhu != (__Float)0)
			{
				oDCtd_urok.Value = "Úrok1:";
				if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Ixtevik"))
				{
					oDCtd_urok.Value = "Zml.pokuta:";
				}

				oDCsingle_urok.Value = sumaUrok;
				oDCsingle_urok.Show();
				oDCsingle_urokzvysok.Value = nSucetDlhu;
				oDCsingle_urokzvysok.Show();
				oDCtd_urok.Show();
				NastavPravFarby(new __Usual[] { new __Usual(oDCsingle_urok), new __Usual(oDCsingle_urokzvysok) });
			}
			else
			{
				oDCsingle_urok.Hide();
				oDCsingle_urokzvysok.Hide();
				oDCtd_urok.Hide();
			}

			result = lOK;
		}
		finally
		{
			// The finally block copies the working values back into the caller's array so that
			// updates reach the caller. This happens even when an exception is thrown. The nesting
			// writes back only the slots the caller actually passed.
			if (argCount >= 2)
			{
				args[1] = sumaUrok;
				if (argCount >= 3)
				{
					args[2] = cPredpis;
					if (argCount >= 4)
					{
						args[3] = sucetZvysok;
						if (argCount >= 5)
						{
							args[4] = pbuff;
						}
					}
				}
			}
		}

		return result;
	}
}
