/*
 * Runs a fixed sequence of SQL consistency checks over evidpopl and related tables. Offending rows
 * are appended as a text report to the shared buf field, and IsIndexed is set when a check returns
 * rows. A TestOznam progress window stays open for the whole run, and its info text is updated
 * before each query. Each query is checked with ShowSelError_xide; a false result closes the
 * window and returns NIL at once, skipping all later checks. If no query fails and G_ROK is 2013
 * or later, Kontrola_integrity_danzneh2013 runs before the window closes.
 */
using XSharp;
using VO;

public partial class EvidOkno : DataWindow
{
	/// <summary>
	/// Returns NIL on every path, so results reach the caller only through buf and IsIndexed. The
	/// args are never read. This method only appends to buf and never clears it, so text from
	/// earlier runs stays.
	/// </summary>
	public virtual __Usual Kontrola_integrity_danzneh(params __Usual[] args)
	{
		// A single SQLSelect is reused for every query, and each one is closed before the next is
		// built.
		SQLSelect sel;
		string s;

		TestOznam oTest = new TestOznam(Global.Functions.oShellOkno);
		oTest.Show();
		// ObjectList and NameList are read with the same index, so NameList needs at least as many
		// entries as ObjectList. Each ObjectList entry is spliced into the SQL as a table name.
		for (int n = 0; n < XSharp.RT.Functions.Len(ObjectList); n++)
		{
			oTest.info(ObjectList[n], "Existencia v EvidPopl s DZN>0");
			// Finds rows with a positive rodcis that is absent from the evidpopl subset limited to
			// numbers present in G_DBESKRATKA under G_KSPodmienka.
			s = "select rodcis,priezvisko from " + (string)ObjectList[n] + " where rodcis>0 and rodcis not IN (select rodcis from evidpopl where rodcis in (select rodcis from " +
				Global.Functions.G_DBESKRATKA + " where " + Global.Functions.G_KSPodmienka + "))";
			sel = new SQLSelect(s, Global.Functions.oSpojenie1);
			sel.Execute();

			// On a false result the whole run stops, and buf keeps whatever earlier checks
			// appended.
			if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, sel))
			{
				oTest.EndWindow();
				return __Usual._NIL;
			}
			else if (!(bool)sel.BoF && !(bool)sel.EoF)
			{
				// In these loops the section header is written only when the cursor is at neither
				// BoF nor EoF after Execute.
				buf += "\r\n" + "[SYSTEM][DZN]" + "Neexistuje v EvidPopl - " + (string)NameList[n] + " ----------------" + "\r\n";
				IsIndexed = true;
				while (!(bool)sel.EoF)
				{
					// Each line is rodcis right-aligned to width 7, a backslash, then the trimmed
					// surname. For example, 123 and 'Novák ' give '    123\Novák'.
					buf += XSharp.RT.Functions.Str(sel.FIELDGET(FieldSymbols._rodcis), 7) + "\\" + XSharp.Core.Functions.AllTrim((string)sel.FIELDGET(FieldSymbols._priezvisko));
					buf += "\r\n";
					sel.Skip();
				}
			}
			sel.Close();
		}

		// kontrola nedanovych objektov
		for (int n = 0; n < XSharp.RT.Functions.Len(ObjectList); n++)
		{
			oTest.info(ObjectList[n], "Nedaňové objekty - existencia v EvidPopl s DZN>0");
			// Same test for rows with a negative rodcis, compared through abs(rodcis). A row with
			// -123 passes only if 123 is in the evidpopl subset.
			s = "select rodcis,priezvisko from " + (string)ObjectList[n] + " where rodcis<0 and abs(rodcis) not IN (select rodcis from evidpopl where abs(rodcis) in (select rodcis from " +
				Global.Functions.G_DBESKRATKA + " where " + Global.Functions.G_KSPodmienka + "))";
			sel = new SQLSelect(s, Global.Functions.oSpojenie1);
			sel.Execute();
			if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, sel))
			{
				oTest.EndWindow();
				return __Usual._NIL;
			}
			else if (!(bool)sel.BoF && !(bool)sel.EoF)
			{
				buf += "\r\n" + "[SYSTEM][DZN]" + " Nedaňové objekty - neexistuje v EvidPopl - " + (string)NameList[n] + " ----------------" + "\r\n";
				IsIndexed = true;
				while (!(bool)sel.EoF)
				{
					buf += XSharp.RT.Functions.Str(sel.FIELDGET(FieldSymbols._rodcis), 7) + "\\" + XSharp.Core.Functions.AllTrim((string)sel.FIELDGET(FieldSymbols._priezvisko));
					buf += "\r\n";
					sel.Skip();
				}
			}
			sel.Close();
		}

		// kontrola KS
		for (int n = 0; n < XSharp.RT.Functions.Len(ObjectList); n++)
		{
			oTest.info(ObjectList[n], "Existencia KS v objektoch");
			// Lists rows where the G_KSPodmienkaIbaKS expression differs from the first element of
			// G_INDKS. Only rodcis values returned by EvidStmt are included.
			s = "select rodcis,priezvisko,ks from " + (string)ObjectList[n] + " where " + Global.Functions.G_KSPodmienkaIbaKS + " <> '" + Global.Functions.G_INDKS[0].ToString() + "'";
			s = s + " and rodcis IN (" + Global.Functions.EvidStmt + ")";

			sel = new SQLSelect(s, Global.Functions.oSpojenie1);
			sel.Execute();
			if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, sel))
			{
				oTest.EndWindow();
				return __Usual._NIL;
			}
			else if (!(bool)sel.BoF && !(bool)sel.EoF)
			{
				buf += "\r\n" + "[DZN]" + " Nesprávne KS  - " + (string)NameList[n] + " ------------------------" + "\r\n";
				IsIndexed = true;
				while (!(bool)sel.EoF)
				{
					buf += XSharp.RT.Functions.Str(sel.FIELDGET(FieldSymbols._rodcis), 7) + "\\" + XSharp.Core.Functions.AllTrim((string)sel.FIELDGET(FieldSymbols._priezvisko));
					// This check also prints the trimmed ks value after a second backslash.
					buf += "\\" + XSharp.Core.Functions.AllTrim((string)sel.FIELDGET(FieldSymbols._ks));
					buf += "\r\n";
					sel.Skip();
				}
			}
			sel.Close();
		}

		// kontrola druhu - BYTY
		oTest.info("Kontrola druhu pre BYT- BYTY");
		// Byt rows whose druh starts with 'a' but have r18a equal to zero and r18b greater than
		// zero.
		s = "select rodcis,druh,r18a,r18b,p_dan from " + Global.Functions.G_DBBYT + " where substring(druh,1,1)='a' and r18a=0 and r18b>0";
		s = s + " and rodcis IN (" + Global.Functions.EvidStmt + ")";

		sel = new SQLSelect(s, Global.Functions.oSpojenie1);
		sel.Execute();
		if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, sel))
		{
			oTest.EndWindow();
			return __Usual._NIL;
		}
		else if (!((bool)sel.BoF && (bool)sel.EoF))
		{
			// From here on, the header is written unless BoF and EoF are both true.
			buf += "\r\n" + "[DZN] Byt - nesprávne zadaný nebytový priestor-----------" + "\r\n";
			while (!(bool)sel.EoF)
			{
				buf += "VS: " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sel.FIELDGET(FieldSymbols._rodcis), 7));
				buf += " " + (string)AssessmentUtils.Functions.leftJustify(XSharp.Core.Functions.AllTrim((string)sel.FIELDGET(FieldSymbols._druh)), 40);
				// Str with width 10 and 2 decimals right-aligns the value, so 12.5 becomes '
				// 12.50'.
				buf += " r18a=" + XSharp.RT.Functions.Str(sel.FIELDGET(FieldSymbols._r18a), 10, 2);
				buf += " r18b=" + XSharp.RT.Functions.Str(sel.FIELDGET(FieldSymbols._r18b), 10, 2);
				buf += " daň=" + XSharp.RT.Functions.Str(sel.FIELDGET(FieldSymbols._p_dan), 15, 2) + "\r\n";
				// Here IsIndexed is set once per printed row rather than once per section.
				IsIndexed = true;
				sel.Skip();
			}
		}
		sel.Close();

		// kontrola druhu - BYTY
		oTest.info("Kontrola druhu pre BYT- BYTY");
		// Mirror of the previous check: druh starting with 'b', with r18a greater than zero and
		// r18b equal to zero.
		s = "select rodcis,druh,r18a,r18b,p_dan from " + Global.Functions.G_DBBYT + " where substring(druh,1,1)='b' and r18a>0 and r18b=0";
		s = s + " and rodcis IN (" + Global.Functions.EvidStmt + ")";

		sel = new SQLSelect(s, Global.Functions.oSpojenie1);
		sel.Execute();
		if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, sel))
		{
			oTest.EndWindow();
			return __Usual._NIL;
		}
		else if (!((bool)sel.BoF && (bool)sel.EoF))
		{
			buf += "\r\n" + "[DZN] Byt - nesprávne zadaný bytový priestor-----------" + "\r\n";
			while (!(bool)sel.EoF)
			{
				buf += "VS: " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sel.FIELDGET(FieldSymbols._rodcis), 7));
				buf += " " + (string)AssessmentUtils.Functions.leftJustify(XSharp.Core.Functions.AllTrim((string)sel.FIELDGET(FieldSymbols._druh)), 40);
				buf += " r18a=" + XSharp.RT.Functions.Str(sel.FIELDGET(FieldSymbols._r18a), 10, 2);
				buf += " r18b=" + XSharp.RT.Functions.Str(sel.FIELDGET(FieldSymbols._r18b), 10, 2);
				buf += " daň=" + XSharp.RT.Functions.Str(sel.FIELDGET(FieldSymbols._p_dan), 15, 2) + "\r\n";
				IsIndexed = true;
				sel.Skip();
			}
		}
		sel.Close();

		// Kontrola na prazdne RC
		oTest.info("Evidpopl FO - Kontrola na prázdne RČ a FOIČO");
		// At returns 0 when 'rcico' is absent from G_DAP_GDPR. Otherwise rc is read through the
		// Crypt function in the database named by GCryptZdroj and aliased back to rc, so
		// FIELDGET(_rc) works in both branches.
		if (XSharp.Core.Functions.At("rcico", Global.Functions.G_DAP_GDPR) != 0)
		{
			s = "select rodcis,[" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt](rtrim(rc),31) as rc,priezvisko from evidpopl where prav='.F.' and foico=0 and (len(rc)=0 or rtrim(ltrim(rc))='/')";
		}
		else
		{
			s = "select rodcis,RC,priezvisko from evidpopl where prav='.F.' and foico=0 and (len(rc)=0 or rtrim(ltrim(rc))='/')";
		}
		// Both variants select prav='.F.' and foico=0 where rc is empty or just '/' after
		// trimming. The EvidStmt restriction is appended to the end.
		s = s + " and rodcis IN (" + Global.Functions.EvidStmt + ")";

		sel = new SQLSelect(s, Global.Functions.oSpojenie1);
		sel.Execute();
		if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, sel))
		{
			oTest.EndWindow();
			return __Usual._NIL;
		}
		else if (!((bool)sel.BoF && (bool)sel.EoF))
		{
			buf += "\r\n" + "[DZN] Evidpopl FO - kontrola na prázdne RČ -----------" + "\r\n";
			while (!(bool)sel.EoF)
			{
				buf += "VS: " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sel.FIELDGET(FieldSymbols._rodcis), 7));
				buf += " RČ: " + (string)AssessmentUtils.Functions.leftJustify(sel.FIELDGET(FieldSymbols._rc), 10);
				buf += " Názov: " + XSharp.Core.Functions.AllTrim((string)sel.FIELDGET(FieldSymbols._priezvisko)) + "\r\n";
				IsIndexed = true;
				sel.Skip();
			}
		}
		sel.Close();

		// Kontrola na prazdne ICO
		oTest.info("Evidpopl PO - Kontrola na prázdne IČO");
		if (XSharp.Core.Functions.At("rcico", Global.Functions.G_DAP_GDPR) != 0)
		{
			s = "select rodcis,[" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt](rtrim(rc),31) as rc,priezvisko from evidpopl where prav='.T.' and (len(rc)=0 or rtrim(ltrim(rc))='0')";
		}
		else
		{
			s = "select rodcis,RC,priezvisko from evidpopl where prav='.T.' and (len(rc)=0 or rtrim(ltrim(rc))='0')";
		}
		// Selects entities with prav='.T.' whose rc is empty or '0' after trimming, using the same
		// Crypt switch as above.
		s = s + " and rodcis IN (" + Global.Functions.EvidStmt + ")";

		sel = new SQLSelect(s, Global.Functions.oSpojenie1);
		sel.Execute();
		if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, sel))
		{
			oTest.EndWindow();
			return __Usual._NIL;
		}
		else if (!((bool)sel.BoF && (bool)sel.EoF))
		{
			buf += "\r\n" + "[DZN] Evidpopl PO - kontrola na prázdne IČO -----------" + "\r\n";
			while (!(bool)sel.EoF)
			{
				buf += "VS: " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sel.FIELDGET(FieldSymbols._rodcis), 7));
				buf += " IČO: " + (string)AssessmentUtils.Functions.leftJustify(sel.FIELDGET(FieldSymbols._rc), 10);
				buf += " Názov: " + XSharp.Core.Functions.AllTrim((string)sel.FIELDGET(FieldSymbols._priezvisko)) + "\r\n";
				IsIndexed = true;
				sel.Skip();
			}
		}
		sel.Close();

		// kontrola viac dokladov pre vymer so zadanym  datumom doručenia
		oTest.info("DOKLADY - Kontrola na viac dokladov pre výmer so zadaným dátumom doručenia");
		// Groups doklady by rodcis under G_RokPodmienka and G_KSPodmienka. Only rows with a
		// non-empty datprav1 and a druhdokl starting with 'výmer' are counted, and groups with
		// more than one row are kept.
		s = "select rodcis from doklady where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and len(datprav1)>0 " +
			" and druhdokl like 'výmer%' group by rodcis having count(*)>1";
		// This text lands after the HAVING clause, so the EvidStmt restriction is ANDed onto the
		// grouped rows rather than the WHERE clause.
		s = s + " and rodcis IN (" + Global.Functions.EvidStmt + ")";

		sel = new SQLSelect(s, Global.Functions.oSpojenie1);
		sel.Execute();
		if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, sel))
		{
			oTest.EndWindow();
			return __Usual._NIL;
		}
		else if (!((bool)sel.BoF && (bool)sel.EoF))
		{
			buf += "\r\n" + "[DZN] DOKLADY - Kontrola na viac dokladov pre výmer so zadaným dátumom doručenia -----------" + "\r\n";
			while (!(bool)sel.EoF)
			{
				// The numbers are joined on one line, separated by three spaces, with no line
				// break after each row.
				buf += "   " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sel.FIELDGET(FieldSymbols._rodcis), 7));
				IsIndexed = true;
				sel.Skip();
			}
		}
		sel.Close();

		// Val turns the G_ROK text into a number, so '2014' runs the extra checks and '2012' skips
		// them.
		if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013)
		{
			Kontrola_integrity_danzneh2013();
		}
		// Closes the progress window on the normal path, after any 2013 checks.
		oTest.EndWindow();
		return __Usual._NIL;
	}
}
