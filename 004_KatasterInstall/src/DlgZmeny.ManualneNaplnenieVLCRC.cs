/*
 * Handles a button that lets the user match taxpayers to owner rows by hand. It selects evidpopl
 * rows with obecp=0 whose rodcis appears in the G_DBESKRATKA table with ks='02', then keeps those
 * for which the G_IKNtext + "vl" table has at least one row with crc=0 whose vlabezdiakritiky
 * contains the surname, the first name and the start of the street. After the user confirms the
 * count, each kept taxpayer gets a VyberRodcis dialog, filled with the matching owner rows and the
 * taxpayer's own evidpopl data. The loop stops early once E_KONIEC is true after a dialog is
 * shown.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Utilities.Functions;
using static Global.Functions;

public partial class DlgZmeny : DialogWindow
{
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnManualneNaplnenieVLCRC(params __Usual[] c)
	{
		// These are the standard Windows message box values: 4 + 32 = 36 asks for Yes/No buttons
		// with a question icon, and 6 is what Show returns for Yes.
		const int ButtonYesNo = 4;
		const int BoxIconQuestionMark = 32;
		const int IdYes = 6;

		TextBox oMessage;
		string cSql = "";
		SQLSelect oSql, oSqlV;
		// Parallel arrays that get one entry per kept taxpayer, so index k refers to the same
		// person in each of them; the second pass reads them at nRiadok - 1.
		__Array aRc = new __Array(new __Usual[0]);
		__Array aRodcis = new __Array(new __Usual[0]);
		__Array aIco = new __Array(new __Usual[0]);
		__Array aPriezv = new __Array(new __Usual[0]);
		__Array aMeno = new __Array(new __Usual[0]);
		__Array aUlica = new __Array(new __Usual[0]);

		int i = 0;
		int nId;

		string cRc = "", cVla = "";
		string cIco = "", cPriezvMenoUlica = "", cKatastralUO_DO = "";
		string cRodCislo = "", cCrc = "", cCrc1 = "";
		string cPcs = "", cClv = "";

		__Usual oVyberRodcisu;

		// The progress window is closed on every exit from the first pass, including the error
		// returns.
		TestOznam oTest = new TestOznam(new __Usual(oShellOkno));
		oTest.Show();

		NastavObecp1();

		cSql = "select rodcis,RC,ico,priezv_bez_abc,meno,ulica from evidpopl where rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and obecp=0 ";
		oSql = new SQLSelect(cSql, new __Usual(oSpojenie1));
		oSql.Execute();

		if (!(bool)ShowSelError_xide(false, false, new __Usual(oSql)))
		{
			oTest.EndWindow();

			return __Usual._NIL;
		}

		while (!(bool)oSql.EoF)
		{
			// The surname is used as stored, while the first name and street go through
			// BezDiakrit. The street is cut to five characters first, so "Hlavná 12" becomes
			// "Hlavn" before conversion.
			cSql = "select crc from " + G_IKNtext + "vl where crc=0 ";
			cSql += " and vlabezdiakritiky like '%" + EscapeSqlText(AllTrim((string)oSql.FIELDGET(new __Symbol("PRIEZV_BEZ_ABC")))) + "%'";
			cSql += " and vlabezdiakritiky like '%" + EscapeSqlText((string)BezDiakrit(AllTrim((string)oSql.FIELDGET(new __Symbol("MENO"))))) + "%'";
			cSql += " and vlabezdiakritiky like '%" + EscapeSqlText((string)BezDiakrit(SubStr(AllTrim((string)oSql.FIELDGET(new __Symbol("ULICA"))), 1, 5))) + "%'";
			oSqlV = new SQLSelect(cSql, new __Usual(oSpojenie1));
			oSqlV.Execute();

			if (!(bool)ShowSelError_xide(false, false, new __Usual(oSqlV)))
			{
				oTest.EndWindow();
				return __Usual._NIL;
			}

			// BoF and EoF both true means no owner row matched. Both branches call Skip, so the
			// outer loop always advances.
			if ((bool)oSqlV.BoF && (bool)oSqlV.EoF)
			{
				oSql.Skip();
				oSqlV.Close();
			}
			else
			{
				oSqlV.Close();
				i++;

				// Shows matches found so far against the total number of candidate taxpayers.
				oTest.info(Str(i, 6), Str(oSql.RecCount, 6));

				AAdd(aRodcis, AllTrim(Str(oSql.FIELDGET(new __Symbol("RODCIS")))));

				// Slashes are stripped from RC, and an empty result is stored as "0".
				cRc = AllTrim(StrTran(oSql.FIELDGET(new __Symbol("RC")), "/", ""));
				if (Empty(cRc))
				{
					cRc = "0";
				}
				AAdd(aRc, cRc);

				AAdd(aIco, AllTrim(Str(oSql.FIELDGET(new __Symbol("ICO")))));

				AAdd(aPriezv, AllTrim((string)oSql.FIELDGET(new __Symbol("PRIEZV_BEZ_ABC"))));

				AAdd(aMeno, AllTrim((string)oSql.FIELDGET(new __Symbol("MENO"))));

				AAdd(aUlica, AllTrim((string)oSql.FIELDGET(new __Symbol("ULICA"))));

				oSql.Skip();
			}
		}

		oSql.Close();

		oTest.EndWindow();

		oMessage = new TextBox(this.Owner, "Počet " + Str(Len(aRodcis), 6), "Chceš pokračovať ?");
		oMessage.Type = ButtonYesNo + BoxIconQuestionMark;

		// Any answer other than Yes sends Rollback to the owner and ends the handler before any
		// dialog opens.
		if (oMessage.Show() != (__Usual)IdYes)
		{
			Send(this.Owner, "Rollback");

			return __Usual._NIL;
		}

		E_KONIEC = false;

		// nRiadok runs from 1, so every array access subtracts one.
		for (int nRiadok = 1; nRiadok <= (int)Len(aRodcis); nRiadok++)
		{
			oVyberRodcisu = new __Usual(new VyberRodcis(new __Usual(this)));

			Send(oVyberRodcisu, "NaplnTxtVlastnik", aRodcis[nRiadok - 1], Str(nRiadok, 6) + "/" + Str(Len(aRodcis), 6));
			// Repeats the first-pass filter with select * and the cached trimmed values, so that
			// every column the list view needs is available.
			cSql = "select * from " + G_IKNtext + "vl where crc=0 ";
			cSql += " and vlabezdiakritiky like '%" + EscapeSqlText((string)aPriezv[nRiadok - 1]) + "%'";
			cSql += " and vlabezdiakritiky like '%" + EscapeSqlText((string)BezDiakrit(aMeno[nRiadok - 1])) + "%'";
			cSql += " and vlabezdiakritiky like '%" + EscapeSqlText((string)BezDiakrit(SubStr(aUlica[nRiadok - 1], 1, 5))) + "%'";
			oSql = new SQLSelect(cSql, new __Usual(oSpojenie1));
			oSql.Execute();

			if (!(bool)ShowSelError_xide(false, false, new __Usual(oSql)))
			{
				return __Usual._NIL;
			}

			// If nothing matches at this point, the dialog is ended without ever being shown.
			if ((bool)oSql.BoF && (bool)oSql.EoF)
			{
				oSql.Close();

				Send(oVyberRodcisu, "EndDialog");
			}
			else
			{
				while (!(bool)oSql.EoF)
				{
					cPcs = AllTrim(Str(oSql.FIELDGET(new __Symbol("PCS"))));
					cClv = AllTrim(Str(oSql.FIELDGET(new __Symbol("CLV"))));
					cCrc = AllTrim(Str(oSql.FIELDGET(new __Symbol("CRC"))));
					cCrc1 = AllTrim(Str(oSql.FIELDGET(new __Symbol("CRC1"))));
					cIco = AllTrim(Str(oSql.FIELDGET(new __Symbol("ICO"))));
					cRc = AllTrim(Str(oSql.FIELDGET(new __Symbol("RCI"))));
					cVla = AllTrim((string)oSql.FIELDGET(new __Symbol("VLA")));
					nId = (int)oSql.FIELDGET(new __Symbol("ID"));
					cKatastralUO_DO = AllTrim(Str(oSql.FIELDGET(new __Symbol("KATASTER"))));

					Send(oVyberRodcisu, "NaplnListViewVL", cClv, cPcs, cVla, cCrc, cIco, cKatastralUO_DO, cRc, nId, cCrc1);

					oSql.Skip();
				}

				oSql.Close();

				// The rodcis text cached in the first pass is inserted unquoted, as a number
				// literal.
				cSql = "select rodcis,ico,priezvisko,meno,ulica,rc from evidpopl where rodcis=" + (string)aRodcis[nRiadok - 1];
				oSql = new SQLSelect(cSql, new __Usual(oSpojenie1));
				oSql.Execute();

				if (!(bool)ShowSelError_xide(false, false, new __Usual(oSql)))
				{
					return __Usual._NIL;
				}

				while (!(bool)oSql.EoF)
				{
					cRodCislo = AllTrim(Str(oSql.FIELDGET(new __Symbol("RODCIS"))));
					cIco = AllTrim(Str(oSql.FIELDGET(new __Symbol("ICO"))));
					cRc = AllTrim((string)oSql.FIELDGET(new __Symbol("RC")));
					cPriezvMenoUlica = AllTrim((string)oSql.FIELDGET(new __Symbol("PRIEZVISKO"))) + " " +
						AllTrim((string)oSql.FIELDGET(new __Symbol("MENO"))) + " " +
						AllTrim((string)oSql.FIELDGET(new __Symbol("ULICA")));

					Send(oVyberRodcisu, "NaplnListViewE", cRodCislo, cPriezvMenoUlica, cIco, cRc);

					oSql.Skip();
				}

				oSql.Close();

				Send(oVyberRodcisu, "show");

				// E_KONIEC was reset before the loop and is read only after a dialog has been
				// shown.
				if (E_KONIEC)
				{
					break;
				}
			}
		}

		oSql.Close();

		return __Usual._NIL;
	}

	/// <summary>
	/// Doubles each single quote so the value stays inside its SQL string literal, so "O'Neil"
	/// becomes "O''Neil"; null becomes an empty string.
	/// </summary>
	private static string EscapeSqlText(string cText)
	{
		return cText == null ? "" : cText.Replace("'", "''");
	}
}
