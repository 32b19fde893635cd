/*
 * Copies rows from dBASE tables in a dated local folder into SQL tables, one generated INSERT per
 * record, showing progress in the info window. Both methods build the folder path from today's
 * date, open each source table with VO.DbServer, walk it to end of file and render every kept
 * field as SQL literal text by its runtime type. Statements, commits and rollbacks are sent by
 * late-bound calls to the shared Global.Functions.oShellOkno. ImportCiselnikyDBF copies four fixed
 * tables with all their fields, while ImportKatasterDBF copies five tables named by a number
 * argument, keeps listed columns only and appends extra values.
 */
using System;

using XSharp;
using VO;

using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class ShellOkno_external_class : ShellOkno
{
	/// <summary>
	/// Codes compared with RT.UsualType results to choose how a field value is written into the SQL
	/// text.
	/// </summary>
	private const uint UsualTypeDate = 2;
	private const uint UsualTypeFloat = 3;
	private const uint UsualTypeString = 7;
	private const uint UsualTypeLogic = 8;
	/// <summary>
	/// TextBox style and reply codes for the yes/no prompt shown when a statement fails.
	/// </summary>
	private const int BoxYesNoQuestion = 36;
	private const int BoxReplyYes = 6;

	public ShellOkno_external_class(params XSharp.__Usual[] c) : base(c)
	{
	}

	/// <summary>
	/// Copies four tables; a table that fails to open is reported and skipped, and the loop goes on
	/// to the next one.
	/// </summary>
	public virtual XSharp.__Usual ImportCiselnikyDBF(params XSharp.__Usual[] c)
	{
		VO.DbServer oServer = null;
		string test = "";
		// Joins characters 9-10, 4-5 and 1-2 of today's date text, so a dd.mm.yyyy text gives
		// yymmdd.
		string datum = RT.SubStr(RT.DToC(RT.Today()), 9, 2) + RT.SubStr(RT.DToC(RT.Today()), 4, 2) + RT.SubStr(RT.DToC(RT.Today()), 1, 2);
		string LOKAL_CESTA = Global.Functions.G_TalmelorVzor + "\\kataster" + datum + "\\";
		int pos = 0;
		// Target names and source file names are matched by index, so both arrays must keep the
		// same order.
		string[] a_sDBF = { Global.Functions.G_IKNtext + "DRP", Global.Functions.G_IKNtext + "DRS", Global.Functions.G_IKNtext + "DRV", Global.Functions.G_IKNtext + "PKK" };
		string[] a_soubor = { "DRP", "DRS", "DRV", "PKK" };
		Global.Functions.oInfoOkno.info("ImportCiselnikyDBF", "Čakaj - pracujem");
		for (int i = 1; i <= a_sDBF.Length; i++)
		{
			UTILDZN.Functions.OZT(i, LOKAL_CESTA + a_soubor[i - 1]);
			try
			{
				oServer = new VO.DbServer(LOKAL_CESTA + a_soubor[i - 1]);
			}
			catch (Exception)
			{
				UTILDZN.Functions.OZT(LOKAL_CESTA + a_soubor[i - 1], "Chyba pri open");
			}
			// Covers both a thrown constructor and a server that opened with a non-NIL Status.
			if (oServer == null || !RT.IsNil(oServer.Status))
			{
				UTILDZN.Functions.OZT(LOKAL_CESTA + a_soubor[i - 1], "Chyba pri open");
				continue;
			}
			Global.Functions.oInfoOkno.info(a_soubor[i - 1], "Čakaj - pracujem");
			pos = 0;
			while (!oServer.EoF)
			{
				pos++;
				Global.Functions.oInfoOkno.info(a_soubor[i - 1], RT.Str(pos, 5) + "/" + RT.Str(oServer.RecCount, 5));
				test = "insert into " + a_sDBF[i - 1] + " Values (";
				// Values are inserted by position, so the SQL table's column order must match the
				// DBF field order.
				for (int j = 1; j <= oServer.FCount; j++)
				{
					if (j > 1)
					{
						test = test + ",";
					}
					if (RT.UsualType(oServer.FIELDGET(j)) == UsualTypeString)
					{
						// Single quotes are doubled, so O'Neil becomes 'O''Neil'.
						test = test + "'" + RT.StrTran(Core.AllTrim((string)oServer.FIELDGET(j)), "'", "''") + "'";
					}
					else if (RT.UsualType(oServer.FIELDGET(j)) == UsualTypeDate)
					{
						test = test + "'" + RT.DToC((XSharp.__Date)oServer.FIELDGET(j)) + "'";
					}
					else if (RT.UsualType(oServer.FIELDGET(j)) == UsualTypeLogic)
					{
						test = test + "'" + Core.LTOC((bool)oServer.FIELDGET(j)) + "'";
					}
					else if (RT.UsualType(oServer.FIELDGET(j)) == UsualTypeFloat)
					{
						// A comma decimal separator becomes a point, so 12,50 is sent as 12.50.
						test = test + RT.StrTran(Core.AllTrim(RT.Str(oServer.FIELDGET(j), 16, 2)), ",", ".");
					}
					else
					{
						// Any other type, such as an integer, is written unquoted; 42 becomes 42.
						test = test + Core.AllTrim(RT.Str(oServer.FIELDGET(j)));
					}
				}
				test = test + ")";
				// After a failed statement, answering Yes skips that row without a commit; any
				// other reply rolls back, closes the table and stops the whole import.
				if (!RT.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "StmtExec", test))
				{
					VO.TextBox oTextBox = new VO.TextBox(this.Owner, "Varovanie", "Chceš pokračovať?");
					oTextBox.Type = BoxYesNoQuestion;
					if (oTextBox.Show() != BoxReplyYes)
					{
						Global.Functions.oInfoOkno.Hide();
						RT.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "Rollback");
						oServer.Close();
						return XSharp.__Usual._NIL;
					}
				}
				else
				{
					RT.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "Commit");
				}
				oServer.Skip();
			}
			RT.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "Commit");
		}
		if (oServer != null)
		{
			oServer.Close();
		}
		Global.Functions.oInfoOkno.Hide();
		return XSharp.__Usual._NIL;
	}

	/// <summary>
	/// Arguments are the number used in the source file names and the RDD used to open them; a
	/// table that fails to open ends the import, leaving tables copied before it committed.
	/// </summary>
	public virtual XSharp.__Usual ImportKatasterDBF(params XSharp.__Usual[] c)
	{
		// A missing argument becomes NIL instead of raising an index error.
		XSharp.__Usual cisku = (c != null && c.Length >= 1) ? c[0] : XSharp.__Usual._NIL;
		XSharp.__Usual sRDD = (c != null && c.Length >= 2) ? c[1] : XSharp.__Usual._NIL;
		VO.DbServer oServer = null;
		string test = "";
		string pomVL = "";
		int pos = 0;
		XSharp.__Array aV = new XSharp.__Array(new XSharp.__Usual[] { "CLV", "PCS", "CIT", "MEN", "PVZ", "KPV", "ICO", "RCI", "VLA", "TVL", "CRC", "CRC1" });
		XSharp.__Array aBP = new XSharp.__Array(new XSharp.__Usual[] { "CEL", "SIP", "SEK", "PKS", "PVZ", "RZP", "KPV", "PPE", "ICO", "UZI", "CRC" });
		XSharp.__Array aVL = new XSharp.__Array(new XSharp.__Usual[] { "ICP", "CLV", "PCS", "BNP", "CIP", "CIB", "CNP", "CIV", "VYM", "PEC", "CIT", "MEN", "PVZ", "KPV", "CRC" });
		XSharp.__Array a_IC = new XSharp.__Array(new XSharp.__Usual[] { "ICS", "CLV", "CEL", "CPA", "PEC", "VYM", "PKK", "DRS", "PVZ", "KPV", "CRC" });
		XSharp.__Array a_PA = new XSharp.__Array(new XSharp.__Usual[] { "CPA", "VYM", "KVV", "DRP", "DON", "PKK", "MSS", "PEC", "CEL", "CLV", "KPV", "UMP", "PVZ", "MIV", "CLM", "DRV", "PRP", "SPN", "CRC" });
		string datum = RT.SubStr(RT.DToC(RT.Today()), 9, 2) + RT.SubStr(RT.DToC(RT.Today()), 4, 2) + RT.SubStr(RT.DToC(RT.Today()), 1, 2);
		string LOKAL_CESTA = Global.Functions.G_TalmelorVzor + "\\kataster" + datum + "\\";
		pomVL = Core.AllTrim(RT.Str(cisku));
		string[] a_DBF = { Global.Functions.G_IKNtext + "VL", Global.Functions.G_IKNtext + "UZ", Global.Functions.G_IKNtext + "BP", Global.Functions.G_IKNtext + "CS", Global.Functions.G_IKNtext + "PA" };
		// With a number of 123 the sources are VL123, UZ123, BP123, CS123 and PA123 in the dated
		// folder.
		string[] a_sDBF = { "VL" + pomVL, "UZ" + pomVL, "BP" + pomVL, "CS" + pomVL, "PA" + pomVL };
		Global.Functions.oInfoOkno.info("ImportDBF", "Čakaj - pracujem");
		for (int i = 1; i <= a_DBF.Length; i++)
		{
			oServer = new VO.DbServer(LOKAL_CESTA + a_sDBF[i - 1], XSharp.__Usual._NIL, true, sRDD);
			if (!oServer.Used)
			{
				Global.Functions.oInfoOkno.Hide();
				UTILDZN.Functions.OZT("Chyba pri DBServer - použi iné RDD", LOKAL_CESTA + a_sDBF[i - 1]);
				return XSharp.__Usual._NIL;
			}
			Global.Functions.oInfoOkno.info(a_sDBF[i - 1], "Čakaj - pracujem");
			pos = 0;
			while (!oServer.EoF)
			{
				pos++;
				// Progress is refreshed only every 100th record.
				if (pos % 100 == 0)
				{
					Global.Functions.oInfoOkno.info(a_sDBF[i - 1], RT.Str(pos, 5) + "/" + RT.Str(oServer.RecCount, 5));
				}
				test = "insert into " + a_DBF[i - 1] + " Values (";
				for (int j = 1; j <= oServer.FCount; j++)
				{
					// The first two letters of the source name choose which column list applies; a
					// field not named in that list is left out.
					if (Core.Upper(RT.SubStr(a_sDBF[i - 1], 1, 2)) == "VL" && RT.AScan(aV, oServer.FieldName(j)) == 0)
					{
						continue;
					}
					else if (Core.Upper(RT.SubStr(a_sDBF[i - 1], 1, 2)) == "UZ" && RT.AScan(aBP, oServer.FieldName(j)) == 0)
					{
						continue;
					}
					else if (Core.Upper(RT.SubStr(a_sDBF[i - 1], 1, 2)) == "BP" && RT.AScan(aVL, oServer.FieldName(j)) == 0)
					{
						continue;
					}
					else if (Core.Upper(RT.SubStr(a_sDBF[i - 1], 1, 2)) == "CS" && RT.AScan(a_IC, oServer.FieldName(j)) == 0)
					{
						continue;
					}
					else if (Core.Upper(RT.SubStr(a_sDBF[i - 1], 1, 2)) == "PA" && RT.AScan(a_PA, oServer.FieldName(j)) == 0)
					{
						continue;
					}
					// A comma is added unless nothing has been written after the opening bracket,
					// which works even when leading fields are skipped.
					if (!test.EndsWith("("))
					{
						test = test + ",";
					}
					if (RT.UsualType(oServer.FIELDGET(j)) == UsualTypeString)
					{
						// Single quotes are removed here, so O'Neil is sent as 'ONeil'.
						test = test + "'" + RT.StrTran(Core.AllTrim((string)oServer.FIELDGET(j)), "'", "") + "'";
					}
					else if (RT.UsualType(oServer.FIELDGET(j)) == UsualTypeDate)
					{
						test = test + "'" + RT.DToC((XSharp.__Date)oServer.FIELDGET(j)) + "'";
					}
					else if (RT.UsualType(oServer.FIELDGET(j)) == UsualTypeLogic)
					{
						test = test + "'" + Core.LTOC((bool)oServer.FIELDGET(j)) + "'";
					}
					else if (RT.UsualType(oServer.FIELDGET(j)) == UsualTypeFloat)
					{
						test = test + RT.StrTran(Core.AllTrim(RT.Str(oServer.FIELDGET(j), 16, 2)), ",", ".");
					}
					else
					{
						test = test + Core.AllTrim(RT.Str(oServer.FIELDGET(j)));
					}
				}
				// The checks search the target name, with its G_IKNtext prefix. For number 123 a
				// VL row gets ",0,123,0,'',''", a UZ row ",123,''" and the others ",123".
				if (Core.At("VL", a_DBF[i - 1]) != 0)
				{
					test = test + ",0," + pomVL + ",0,'',''";
				}
				else if (Core.At("UZ", a_DBF[i - 1]) != 0)
				{
					test = test + "," + pomVL + ",''";
				}
				else
				{
					test = test + "," + pomVL;
				}
				// Every table also receives one trailing empty string value after the number.
				test = test + ",''";
				test = test + ")";
				if (!RT.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "StmtExec", test))
				{
					VO.TextBox oTextBox = new VO.TextBox(new XSharp.__Usual(this), "Varovanie", "Chceš pokračovať?");
					oTextBox.Type = BoxYesNoQuestion;
					if (oTextBox.Show() != BoxReplyYes)
					{
						Global.Functions.oInfoOkno.Hide();
						RT.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "Rollback");
						oServer.Close();
						return XSharp.__Usual._NIL;
					}
				}
				else
				{
					RT.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "Commit");
				}
				oServer.Skip();
			}
			RT.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "Commit");
			// Closed here so each table is released before the next one is opened.
			oServer.Close();
		}
		Global.Functions.oInfoOkno.Hide();
		return XSharp.__Usual._NIL;
	}
}
