/*
 * Fills owner ("vl") and user ("uz") rows of the cadastral tables with a crc value taken from
 * matching payer records. btnDiakritika builds lowercase, diacritic-free copies of vla and uzi in
 * the columns vlabezdiakritiky and uzbezdiakritiky, adding those columns when they are absent.
 * btnAutomatickeNaplnenieVLCRC then matches payers against those columns with LIKE, so it relies
 * on them already being filled. Every change goes through oShellOkno's StmtExec, followed by
 * Commit on success or Rollback on failure.
 */
using XSharp;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;

public partial class DlgZmeny : DialogWindow
{
	/// <summary>
	/// For each evidpopl row with obecp=0 whose rodcis appears with ks='02' in the G_DBESKRATKA
	/// table, writes that rodcis into crc of every vl and uz row whose diacritic-free text contains
	/// the surname, the first name and the start of the street.
	/// </summary>
	public virtual __Usual btnAutomatickeNaplnenieVLCRC(params __Usual[] c)
	{
		string cSQL, cSzmena;
		SQLSelect oDATA;
		int til;
		NastavObecp1();

		cSQL = "select rodcis,RC,ico,priezv_bez_abc,meno,ulica from evidpopl where rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and obecp=0 ";
		oDATA = new SQLSelect(cSQL, oSpojenie1);
		oDATA.Execute();
		if ((bool)ShowSelError_xide(false, false, oDATA) == false)
			return __Usual._NIL;
		// The loop runs from 1 to RecCount, and Skip at the end moves the cursor forward, so with
		// 3 records the progress window shows "1 z 3" through "3 z 3".
		for (til = 1; til <= (int)oDATA.RecCount; til++)
		{
			oInfoOkno.info(Str(til, -1) + " z " + Str(oDATA.RecCount, -1));
			cSzmena = "update " + G_IKNtext + "vl set crc=" + AllTrim(Str(oDATA.FIELDGET(DatabaseColumns._rodcis)));
			// The crc=0, ico=0 and rci=0 conditions leave rows that are already assigned
			// untouched, so a rerun only fills rows that are still empty.
			cSzmena += " where crc=0 and ico=0 and rci=0";
			// Unlike the name and street below, the surname is not passed through BezDiakrit.
			cSzmena += " and vlabezdiakritiky like '%" + EscapeSql(AllTrim((string)oDATA.FIELDGET(DatabaseColumns.SurnameWithoutAbc))) + "%'";
			cSzmena += " and vlabezdiakritiky like '%" + EscapeSql(BezDiakrit(AllTrim((string)oDATA.FIELDGET(DatabaseColumns._meno)))) + "%'";
			// Only the first five characters of the street are compared, so "Hlavná 12" becomes
			// "Hlavn" once BezDiakrit has run.
			cSzmena += " and vlabezdiakritiky like '%" + EscapeSql(BezDiakrit(AllTrim(SubStr(oDATA.FIELDGET(DatabaseColumns._ulica), 1, 5)))) + "%'";
			if (!(bool)Send(oShellOkno, "StmtExec", cSzmena))
			{
				oInfoOkno.Hide();
				OZT("Chyba pri update", cSzmena);
				Send(oShellOkno, "Rollback");
				return false;
			}
			// The same match is applied to uz, but without the rci condition.
			cSzmena = "update " + G_IKNtext + "uz set crc=" + AllTrim(Str(oDATA.FIELDGET(DatabaseColumns._rodcis)));
			cSzmena += " where crc=0 and ico=0 ";
			cSzmena += " and uzbezdiakritiky like '%" + EscapeSql(AllTrim((string)oDATA.FIELDGET(DatabaseColumns.SurnameWithoutAbc))) + "%'";
			cSzmena += " and uzbezdiakritiky like '%" + EscapeSql(BezDiakrit(AllTrim((string)oDATA.FIELDGET(DatabaseColumns._meno)))) + "%'";
			cSzmena += " and uzbezdiakritiky like '%" + EscapeSql(BezDiakrit(AllTrim(SubStr(oDATA.FIELDGET(DatabaseColumns._ulica), 1, 5)))) + "%'";
			if (!(bool)Send(oShellOkno, "StmtExec", cSzmena))
			{
				oInfoOkno.Hide();
				OZT("Chyba pri update", cSzmena);
				Send(oShellOkno, "Rollback");
				return false;
			}
			// Commit runs once per payer, after both updates. A failure rolls back only the
			// current payer's uncommitted vl update, and earlier payers stay committed.
			Send(oShellOkno, "Commit");
			oDATA.Skip();
		}
		oDATA.Close();
		oInfoOkno.Hide();
		return this;
	}

	public virtual __Usual btnDiakritika(params __Usual[] c)
	{
		string cSQL, cSzmena = "";
		SQLSelect oDATA;
		int til;
		string[] aVstup = { "á", "ä", "č", "ć", "ď", "é", "ě", "í", "ľ", "ĺ", "ó", "ö", "ő", "ô", "ü", "ů", "ú", "ű", "ý", "š", "ť", "ž", "ň", "ř", "ŕ" };
		string[] aVystup = { "a", "a", "c", "c", "d", "e", "e", "i", "l", "l", "o", "o", "o", "o", "u", "u", "u", "u", "y", "s", "t", "z", "n", "r", "r" };
		oInfoOkno.info("Čakaj", "Úprava diakritiky");
		// Only the rows with the smallest clv are read, just to check which columns the table has;
		// BoF means the table returned no rows.
		cSQL = "select * from " + G_IKNtext + "vl where clv=(select Min(clv) from  " + G_IKNtext + "vl)";
		oDATA = new SQLSelect(cSQL, oSpojenie1);
		oDATA.Execute();
		if ((bool)ShowSelError_xide(false, true, oDATA) == false || (bool)oDATA.BoF)
		{
			oInfoOkno.Hide();
			OZT("Vlastníci", "Chyba pri čítaní");
			oDATA.Close();
			return false;
		}
		// A NIL FieldInfo means the column does not exist, so it is added as char(150) before the
		// data is filled.
		if (IsNil(oDATA.FieldInfo(1, "vlabezdiakritiky")))
		{
			oDATA.Close();
			cSzmena = "alter table  " + G_IKNtext + "vl add vlabezdiakritiky char(150)";
			if (!(bool)Send(oShellOkno, "StmtExec", cSzmena))
			{
				oInfoOkno.Hide();
				Send(oShellOkno, "Rollback");
				return __Usual._NIL;
			}
		}
		else
		{
			oDATA.Close();
		}
		// The column is rebuilt from lower(vla) on every run, so earlier contents are always
		// overwritten.
		cSzmena = "update  " + G_IKNtext + "vl set vlabezdiakritiky = lower(vla)";
		if (!(bool)Send(oShellOkno, "StmtExec", cSzmena))
		{
			oInfoOkno.Hide();
			Send(oShellOkno, "Rollback");
			return __Usual._NIL;
		}
		Send(oShellOkno, "Commit");
		// aVstup and aVystup are parallel arrays: entry i of one is replaced by entry i of the
		// other. Only lowercase letters are listed, because lower() has already been applied; any
		// character not listed stays as it is.
		for (til = 0; til < aVstup.Length; til++)
		{
			oInfoOkno.info("Úprava diakritiky", aVstup[til] + " <=> " + aVystup[til]);
			cSzmena = "update  " + G_IKNtext + "vl set vlabezdiakritiky = replace(vlabezdiakritiky,'" + aVstup[til] + "','";
			cSzmena += aVystup[til] + "') where vlabezdiakritiky like '%" + aVstup[til] + "%'";
			if (!(bool)Send(oShellOkno, "StmtExec", cSzmena))
			{
				oInfoOkno.Hide();
				Send(oShellOkno, "Rollback");
				return __Usual._NIL;
			}
			Send(oShellOkno, "Commit");
		}
		// koniec uprava vlastnici
		oInfoOkno.info("Čakaj", "Úprava diakritiky Užívateľ");
		// Same procedure for uz, checked through the rows with the smallest cel.
		cSQL = "select * from " + G_IKNtext + "uz where cel=(select Min(cel) from  " + G_IKNtext + "uz)";
		oDATA = new SQLSelect(cSQL, oSpojenie1);
		oDATA.Execute();
		if ((bool)ShowSelError_xide(false, true, oDATA) == false || (bool)oDATA.BoF)
		{
			oInfoOkno.Hide();
			OZT("Užívatelia", "Chyba pri čítaní");
			oDATA.Close();
			return false;
		}
		if (IsNil(oDATA.FieldInfo(1, "uzbezdiakritiky")))
		{
			oDATA.Close();
			cSzmena = "alter table  " + G_IKNtext + "uz add uzbezdiakritiky char(150)";
			if (!(bool)Send(oShellOkno, "StmtExec", cSzmena))
			{
				oInfoOkno.Hide();
				Send(oShellOkno, "Rollback");
				return __Usual._NIL;
			}
		}
		else
		{
			oDATA.Close();
		}
		cSzmena = "update  " + G_IKNtext + "uz set uzbezdiakritiky = lower(uzi)";
		if (!(bool)Send(oShellOkno, "StmtExec", cSzmena))
		{
			oInfoOkno.Hide();
			Send(oShellOkno, "Rollback");
			return __Usual._NIL;
		}
		Send(oShellOkno, "Commit");
		for (til = 0; til < aVstup.Length; til++)
		{
			oInfoOkno.info("Úprava diakritiky", aVstup[til] + " <=> " + aVystup[til]);
			cSzmena = "update  " + G_IKNtext + "uz set uzbezdiakritiky = replace(uzbezdiakritiky,'" + aVstup[til] + "','";
			cSzmena += aVystup[til] + "') where uzbezdiakritiky like '%" + aVstup[til] + "%'";
			if (!(bool)Send(oShellOkno, "StmtExec", cSzmena))
			{
				oInfoOkno.Hide();
				Send(oShellOkno, "Rollback");
				return __Usual._NIL;
			}
			Send(oShellOkno, "Commit");
		}
		oInfoOkno.Hide();
		// koniec uprava uzivatelia
		return __Usual._NIL;
	}

	/// <summary>
	/// Doubles single quotes so a value cannot end the SQL literal, and turns null into an empty
	/// string; "O'Neil" becomes "O''Neil".
	/// </summary>
	private static string EscapeSql(__Usual value)
	{
		string text = (string)value;
		return text == null ? "" : text.Replace("'", "''");
	}
}
