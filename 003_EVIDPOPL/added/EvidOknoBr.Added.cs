// New code of part 003 (not in the first commit): the members of EvidOknoBr that its callers use and nobody
// defines -- NastavPrav (the refresh of a taxpayer's balances that 001, 005, 007, 008 and EvidOkno call), the
// NastavPrav* pieces NastavPrav2013/NastavPravDzN2013 call, RODCIS, oFont, _Pokracuj. Written from the callers
// and from the sibling pieces they mirror (NastavPravUrok, NastavPravDovPredpis, NastavPravbBrowserPreDoklady2012).
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class EvidOknoBr : VO.DataWindow
{
	protected VO.Font oFont;

	/// <summary>
	/// Passes straight through to the attached server's rodcis field with FIELDGET and FIELDPUT;
	/// the methods below read the taxpayer number from oDCRODCIS.Value instead, not from this
	/// property.
	/// </summary>
	public virtual __Usual RODCIS
	{
		get { return FIELDGET(FieldSymbols._rodcis); }
		set { FIELDPUT(FieldSymbols._rodcis, value); }
	}

	// Refresh of the shown taxpayer: the 2013 form of the balances (tax on real estate or the fee program).
	[ClipperCallingConvention(new string[] { "opakuj" })]
	public virtual __Usual NastavPrav(params __Usual[] x)
	{
		// The optional first argument; it is NIL when the caller passes nothing. It is handed on
		// unchanged to whichever 2013 refresh runs.
		__Usual opakuj = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
		// With no server attached or an empty taxpayer number, the method returns NIL at once and
		// leaves every control as it is.
		if (__Usual.ToObject(Server) == null || RT.IsNil(oDCRODCIS.Value))
		{
			return __Usual._NIL;
		}
		// The global G_DANZNEHN flag decides which 2013 refresh runs; exactly one of the two is
		// called.
		if (Global.Functions.G_DANZNEHN)
		{
			return NastavPravDzN2013(opakuj);
		}
		return NastavPrav2013(opakuj);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual _Pokračuj(params __Usual[] x)
	{
		// Hands the window itself to AssessmentUtils._Pokračuj and then returns the window, so a
		// caller can go on sending it messages.
		AssessmentUtils.Functions._Pokračuj(new __Usual(this));
		return this;
	}

	// {opakuj, suma, predpis (sum of all), sucet zvyskov, pbuff}: arrears (nedopl), payments of kind '9'
	[ClipperCallingConvention(new string[] { "opakuj", "SumaNedopl", "CPredpis", "SucetZvysok", "pbuff" })]
	public virtual __Usual NastavPravNedopl(params __Usual[] x)
	{
		// Arrears are matched against payments of kind "9"; the running totals come back through
		// the slots of x, as in the sibling methods below.
		return NastavPravTabulka(x, "9", AssessmentUtils.Functions.SumaNedopl(oDCRODCIS.Value), "Nedoplatok:", oDCtd_nedopl, oDCsingle_nedopl, oDCsingle_nedoplzvysok, "nedoplatku");
	}

	// penalties (penale/penale1), payments of kind '7'
	[ClipperCallingConvention(new string[] { "opakuj", "SumaPenale", "CPredpis", "SucetZvysok", "pbuff" })]
	public virtual __Usual NastavPravPenale(params __Usual[] x)
	{
		return NastavPravTabulka(x, "7", AssessmentUtils.Functions.SumaPenale(oDCRODCIS.Value), "Sankčný úrok:", oDCtd_penale, oDCsingle_penale, oDCsingle_penalezvysok, "sankčného úroku");
	}

	// fines (pokuty), payments of kind '8'
	[ClipperCallingConvention(new string[] { "opakuj", "SumaPokuty", "CPredpis", "SucetZvysok", "pbuff" })]
	public virtual __Usual NastavPravPokuty(params __Usual[] x)
	{
		return NastavPravTabulka(x, "8", AssessmentUtils.Functions.SumaPokuty(oDCRODCIS.Value), "Pokuty:", oDCtd_pokuty, oDCsingle_pokuty, oDCsingle_pokutyzvysok, "pokút");
	}

	// the common form of NastavPravUrok: sum, payments of the kind, remainder; shows them or hides them
	private __Usual NastavPravTabulka(__Usual[] x, string cDruh, __Usual aSumy, string cPopis, VO.FixedText oTd, VO.SingleLineEdit oSuma, VO.SingleLineEdit oZvysok, string cCo)
	{
		// Every slot of x is optional. Missing ones fall back to 0, or to an empty string for the
		// message buffer, and nothing is written back to them at the end.
		int argCount = x == null ? 0 : x.Length;
		__Usual nSuma = 0;
		__Usual cPredpis = argCount < 3 ? (__Usual)0 : x[2];
		__Usual sucetZvysok = argCount < 4 ? (__Usual)0 : x[3];
		__Usual pbuff = argCount < 5 ? (__Usual)"" : x[4];
		bool lOK = true;
		// aSumy is read as an array: [0] the sum, [1] the remainder the data expects, [2] an
		// overpayment. A missing or NIL entry counts as 0.
		__Array aReturn = (__Array)aSumy;
		string cRet = Core.AllTrim(RT.Str(oDCRODCIS.Value));
		if (!RT.IsNil(aReturn[0]))
		{
			nSuma = aReturn[0];
		}
		__Usual nZvysok = RT.Len(aReturn) > 1 && !RT.IsNil(aReturn[1]) ? aReturn[1] : (__Usual)0;
		// The caller's running prescription total grows by this table's sum.
		cPredpis = cPredpis + nSuma;
		// The shell window supplies the payments of this kind for this taxpayer; a NIL answer is
		// treated as no payments.
		__Usual nSumaUhrad = RT.Send(new __Usual(Global.Functions.oShellOkno), "SumaUhrad", cRet, cDruh);
		if (RT.IsNil(nSumaUhrad))
		{
			nSumaUhrad = 0;
		}
		// The overpayment is taken as an absolute value, so either sign reduces the debt.
		__Usual nPreplatok = RT.Len(aReturn) > 2 && !RT.IsNil(aReturn[2]) ? RT.Abs(aReturn[2]) : (__Usual)0;
		// For example, a sum of 100, payments of 30 and an overpayment of -10 give 100 - 30 - 10 =
		// 60.
		__Usual nSucetDlhu = nSuma - nSumaUhrad - nPreplatok;
		sucetZvysok = sucetZvysok + nSucetDlhu;
		// Both values are compared as 14.2 strings, so differences smaller than a cent do not
		// count: 60.00 and 60.004 both print as "60.00".
		if (RT.Str(nSucetDlhu, 14, 2) != RT.Str(nZvysok, 14, 2))
		{
			// A mismatch is written to the buffer, and makes the result false, only for taxpayer
			// numbers below the value of G_NEZNAMY_0; for any other number it is ignored.
			if (oDCRODCIS.Value < RT.Val(Global.Functions.G_NEZNAMY_0))
			{
				pbuff = pbuff + (__Usual)("Suma " + cCo + " - suma úhrad " + cCo + " :" + Core.AllTrim(RT.Str(nSucetDlhu, 14, 2)) + " <> Zvyšok : " + Core.AllTrim(RT.Str(nZvysok, 14, 2)) + "\r\n");
				lOK = false;
			}
		}
		// The three controls are shown when either the sum or the computed debt is nonzero, and
		// hidden when both are zero.
		if (__Usual.__InexactNotEquals(nSuma, 0) || __Usual.__InexactNotEquals(nSucetDlhu, 0))
		{
			oTd.Value = cPopis;
			oSuma.Value = nSuma;
			oZvysok.Value = nSucetDlhu;
			oSuma.Show();
			oZvysok.Show();
			oTd.Show();
			NastavPravFarby(new __Usual(oSuma), new __Usual(oZvysok));
		}
		else
		{
			oSuma.Hide();
			oZvysok.Hide();
			oTd.Hide();
		}
		// x[1] is replaced with this table's sum, while x[2], x[3] and x[4] carry the accumulated
		// totals and the message buffer.
		if (argCount >= 2) x[1] = nSuma;
		if (argCount >= 3) x[2] = cPredpis;
		if (argCount >= 4) x[3] = sucetZvysok;
		if (argCount >= 5) x[4] = pbuff;
		// The result is false only when a mismatch was written into the buffer.
		return lOK;
	}

	// {opakuj, rodcis, uhrady, predpisSplatok, splatkyUhrad, zvysokSplatok, nReturn, aSplatky}: the instalments
	// of the fee (table splatky), one line per instalment; aSplatky gets {suma, pov_rodcis} per row of splatky; only the
	// instalments of the taxes' accesses join the register's sums uhrady/nReturn (the fees' are in SumaPoplatok's sum)
	[ClipperCallingConvention(new string[] { "opakuj", "rodcis", "uhrady", "PredpisSplatok", "SplatkyUhrad", "ZvysokSplatok", "nReturn", "aSplatky" })]
	public virtual __Usual NastavPravSplatky(params __Usual[] x)
	{
		int argCount = x == null ? 0 : x.Length;
		// The taxpayer comes from the second argument when it is given, and otherwise from the
		// control.
		string cRodcis = argCount >= 2 && !RT.IsNil(x[1]) ? Core.AllTrim(RT.AsString(x[1])) : Core.AllTrim(RT.Str(oDCRODCIS.Value));
		__Usual nPredpis = 0, nUhrady = 0, nZvysok = 0, nPredpisDane = 0, nZvysokDane = 0;
		// cKSDane becomes a comma-framed list such as ",12,15,". It holds the KS codes whose
		// access is a tax access. The framing commas make Contains match whole codes only, so
		// ",12," does not match inside ",112,".
		string cKSDane = ",";
		// The loop stops at the shorter of G_PRISTUP and G_KS.
		for (int i = 0; i < (int)RT.ALen(Global.Functions.G_PRISTUP) && i < (int)RT.ALen(Global.Functions.G_KS); i++)
			if (ShellOkno.PristupDane(Global.Functions.G_PRISTUP[i]))
				cKSDane += Core.AllTrim(RT.AsString(Global.Functions.G_KS[i])) + ",";
		__Array aSplatky = new __Array(new __Usual[0]);
		__Array aSpl = new __Array(new __Usual[0]);
		__Array aZvys = new __Array(new __Usual[0]);
		bool lOK = true;
		string cSQL = "select suma,splzvysok,uhrady,pocet,pov_rodcis,ks,spl1,spl2,spl3,spl4,spl5,spl6,spl7,spl8,spl9,spl10,spl11,spl12,";
		cSQL += "splzvys1,splzvys2,splzvys3,splzvys4,splzvys5,splzvys6,splzvys7,splzvys8,splzvys9,splzvys10,splzvys11,splzvys12";
		cSQL += " from splatky where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and rodcis=" + cRodcis + " order by pov_rodcis";
		VO.SQLSelect oSql = new VO.SQLSelect(cSQL, new __Usual(Global.Functions.oSpojenie1));
		oSql.Execute();
		// A true result means the select succeeded. On failure no rows are read, so every
		// instalment line is hidden and the outputs are written as zeros.
		if ((bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(oSql)))
		{
			while (!(bool)oSql.EoF)
			{
				__Usual nSuma = RT.IsNil(oSql.FIELDGET("suma")) ? (__Usual)0 : oSql.FIELDGET("suma");
				__Usual nZvys = RT.IsNil(oSql.FIELDGET("splzvysok")) ? (__Usual)0 : oSql.FIELDGET("splzvysok");
				nPredpis = nPredpis + nSuma;
				nZvysok = nZvysok + nZvys;
				if (cKSDane.Contains("," + Core.AllTrim(RT.AsString(oSql.FIELDGET("ks"))) + ","))
				{
					nPredpisDane = nPredpisDane + nSuma;
					nZvysokDane = nZvysokDane + nZvys;
				}
				nUhrady = nUhrady + (RT.IsNil(oSql.FIELDGET("uhrady")) ? (__Usual)0 : oSql.FIELDGET("uhrady"));
				RT.AAdd(aSplatky, new __Array(new __Usual[] { nSuma, oSql.FIELDGET("pov_rodcis") }));
				int nPocet = (int)RT.Val(Core.AllTrim(RT.AsString(oSql.FIELDGET("pocet"))));
				for (int n = 1; n <= nPocet && n <= 12; n++)
				{
					RT.AAdd(aSpl, RT.IsNil(oSql.FIELDGET("spl" + n)) ? (__Usual)0 : oSql.FIELDGET("spl" + n));
					RT.AAdd(aZvys, RT.IsNil(oSql.FIELDGET("splzvys" + n)) ? (__Usual)0 : oSql.FIELDGET("splzvys" + n));
				}
				oSql.Skip();
			}
			oSql.Close();
		}
		else
		{
			lOK = false;
		}
		VO.FixedText[] aPopisy = { LabelInstallment1, LabelInstallment2, LabelInstallment3, LabelInstallment4, LabelInstallment5, LabelInstallment6,
			LabelInstallment7, LabelInstallment8, LabelInstallment9, LabelInstallment10, LabelInstallment11, LabelInstallment12 };
		VO.SingleLineEdit[] aSplatkyCtl = { oDCsingle_spl1, oDCsingle_spl2, oDCsingle_spl3, oDCsingle_spl4, oDCsingle_spl5, oDCsingle_spl6,
			oDCsingle_spl7, oDCsingle_spl8, oDCsingle_spl9, oDCsingle_spl10, oDCsingle_spl11, oDCsingle_spl12 };
		VO.SingleLineEdit[] aZvyskyCtl = { oDCsingle_spl1zvysok, oDCsingle_spl2zvysok, oDCsingle_spl3zvysok, oDCsingle_spl4zvysok, oDCsingle_spl5zvysok, oDCsingle_spl6zvysok,
			oDCsingle_spl7zvysok, oDCsingle_spl8zvysok, oDCsingle_spl9zvysok, oDCsingle_spl10zvysok, oDCsingle_spl11zvysok, oDCsingle_spl12zvysok };
		// Only the first 12 collected instalments can be shown, and lines beyond the collected
		// count are hidden.
		for (int i = 0; i < aPopisy.Length; i++)
		{
			if (i < (int)RT.Len(aSpl))
			{
				aPopisy[i].Value = Core.AllTrim(RT.Str(i + 1)) + ".splátka:";
				aSplatkyCtl[i].Value = aSpl[i];
				aZvyskyCtl[i].Value = aZvys[i];
				aPopisy[i].Show();
				aSplatkyCtl[i].Show();
				aZvyskyCtl[i].Show();
				NastavPravFarby(new __Usual(aSplatkyCtl[i]), new __Usual(aZvyskyCtl[i]));
			}
			else
			{
				aPopisy[i].Hide();
				aSplatkyCtl[i].Hide();
				aZvyskyCtl[i].Hide();
			}
		}
		if (argCount >= 3) x[2] = x[2] + nPredpisDane;      // the register's sums of prescriptions and of remainders: the taxes' instalments only
		if (argCount >= 7) x[6] = x[6] + nZvysokDane;
		// Unlike the register totals above, these slots are overwritten with this method's own
		// sums.
		if (argCount >= 4) x[3] = nPredpis;
		if (argCount >= 5) x[4] = nUhrady;
		if (argCount >= 6) x[5] = nZvysok;
		if (argCount >= 8) x[7] = aSplatky;
		return lOK;
	}

	// the documents of the taxpayer in the second grid (oDCbBrowser1Doklady), rows as auStructbBrowserDoklady
	// (ZOSTATOK = doklady.sumazost, what is left to pay of the document)
	[ClipperCallingConvention(new string[] { "sRodcis" })]
	public virtual __Usual NastavPravbBrowserPreDoklady2013(params __Usual[] x)
	{
		__Usual sRodcis = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
		string cRodcis = Core.AllTrim(RT.AsString(sRodcis));
		// The data array is emptied before the query, so a failed select leaves no rows from an
		// earlier taxpayer.
		auDatabBrowser1Doklady = new __Array(new __Usual[0]);
		oDCbBrowserDoklady.Hide();
		string cDmp = "select tmst,rodcis1,rodcis2,druhdokl,sumadokl,sumazost,datum,datdor,popis,DruhPredpisu from doklady where rodcis=" + cRodcis
			+ " and " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka + " order by rodcis1,rodcis2";
		VO.SQLSelect oSqlSel = new VO.SQLSelect(cDmp, new __Usual(Global.Functions.oSpojenie1));
		oSqlSel.Execute();
		// A failed select is logged with the taxpayer, the first G_INDKS entry and the SQL text.
		// NIL is then returned, and the second grid is neither shown nor hidden.
		if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(oSqlSel)))
		{
			AssessmentUtils.Functions.OZT(cRodcis + "/" + Global.Functions.G_INDKS[0] + "-Chyba pri hľadaní dokladov", cDmp);
			return __Usual._NIL;
		}
		while (!(bool)oSqlSel.EoF)
		{
			__Usual nSuma = RT.IsNil(oSqlSel.FIELDGET("sumadokl")) ? (__Usual)0 : oSqlSel.FIELDGET("sumadokl");
			// Each row has 12 positions; positions 9 and 11 are empty strings. A NIL sumadokl or
			// sumazost is stored as 0.
			RT.AAdd(auDatabBrowser1Doklady, new __Array(new __Usual[] { oSqlSel.FIELDGET("tmst"), oSqlSel.FIELDGET("rodcis1"), oSqlSel.FIELDGET("rodcis2"),
				oSqlSel.FIELDGET("druhdokl"), nSuma, RT.IsNil(oSqlSel.FIELDGET("sumazost")) ? (__Usual)0 : oSqlSel.FIELDGET("sumazost"), oSqlSel.FIELDGET("datum"), oSqlSel.FIELDGET("datdor"), oSqlSel.FIELDGET("popis"), "",
				oSqlSel.FIELDGET("DruhPredpisu"), "" }));
			oSqlSel.Skip();
		}
		oSqlSel.Close();
		if (RT.Len(auDatabBrowser1Doklady) == 0)
		{
			oDCbBrowser1Doklady.Hide();
			return this;
		}
		oDCbBrowser1Doklady.Show();
		// Runs only after the grid is shown and the array is filled; an empty result hides the
		// grid and skips this call.
		ZadefinujbBrowser1Doklady2013();
		return this;
	}
}
