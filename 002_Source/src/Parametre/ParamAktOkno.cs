/*
 * Carries unpaid balances from the previous year's records into the nedopl table, with one button
 * handler for fines and one for fees. Each handler selects source rows that still owe money and
 * walks them with a progress window. For each row it builds an INSERT ... SELECT that copies that
 * row, located by its tmst, and adds computed values: a new tmst from VytvorTmst, and the next
 * rodcis1 for that rodcis in nedopl. Every statement runs through oShellOkno and is committed at
 * once, so rows already carried over survive a later stop.
 */
using System;

using XSharp;
using VO;
using static Global.Functions;
using static Utilities.Functions;
using static Parametre.Functions;


	/// <summary>
	/// The ParamOkno WorkSpace.
	/// </summary>
	public partial class ParamOkno : DialogWindow
	{
		/// <summary>
		/// Carries fines from pokuty with a nonzero zvysok into nedopl. The optional first argument
		/// is a SQL condition; when absent it defaults to G_KSPodmienka.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "lkspodmienka2013" })]
		public virtual XSharp.__Usual BTN_Pokuta(params XSharp.__Usual[] u)
		{
			bool lOk;
			SQLSelect oSelect;
			string cStmt, cTmst, cRokN, cNewTmst;
			int nRec, nRodcis;
			XSharp.__Usual nMaxRodcisPL;
			ProgressOkno oProgrOkno;

			XSharp.__Usual param1 = (u == null || u.Length < 1) ? XSharp.__Usual._NIL : u[0];

			oProgrOkno = new ProgressOkno(new XSharp.__Usual(oShellOkno));
			oProgrOkno.Show();
			cStmt = "";
			cTmst = "";
			// The first 12 characters of the current timestamp are combined with the running
			// record number in VytvorTmst to form each new row's tmst.
			cRokN = (string)ZistiTimeStamp();
			cRokN = XSharp.RT.Functions.SubStr(cRokN, 1, 12);

			if (param1.IsNil)
			{
				param1 = G_KSPodmienka;
			}

			cStmt = "select tmst,rodcis,ks from pokuty where " + P_OldRokPodmienka +
				" and zvysok<>0 ";
			cStmt = cStmt + " and rodcis<99990";

			// When G_DANZNEHN is set, the KS filter is fixed to '02' and param1 is ignored.
			if (G_DANZNEHN)
			{
				cStmt = cStmt + " and ks='02'";
			}
			else
			{
				cStmt = cStmt + " and " + (string)param1;
			}

			// G_ROZDEL values 2, 31, 23 and 24 limit rows to the matching id_mcasti. Any other
			// value applies no id_mcasti filter.
			if (G_ROZDEL == 2)
			{
				cStmt = cStmt + " and id_mcasti=2";
			}
			else if (G_ROZDEL == 31)
			{
				cStmt = cStmt + " and id_mcasti=31";
			}
			else if (G_ROZDEL == 23)
			{
				cStmt = cStmt + " and id_mcasti=23";
			}
			else if (G_ROZDEL == 24)
			{
				cStmt = cStmt + " and id_mcasti=24";
			}

			oSelect = new SQLSelect(cStmt, new XSharp.__Usual(oSpojenie1));
			oSelect.Execute();
			// If the select fails, the progress window closes and NIL is returned before any
			// insert runs.
			if (!(bool)ShowSelError_xide(false, false, new XSharp.__Usual(oSelect)))
			{
				oProgrOkno.EndDialog();
				oSelect = null;
				OZT("Prevod neuhradených pokút", "Chyba");
				return XSharp.__Usual._NIL;
			}

			nRec = 0;
			oProgrOkno.NastavRange(oSelect.RecCount, "Prevod neuhradených pokút");
			while (!(bool)oSelect.EoF)
			{
				nRec += 1;
				nRodcis = (int)oSelect.FIELDGET("rodcis");
				cTmst = (string)oSelect.FIELDGET("tmst");

				oProgrOkno.NastavPocet(nRec);

				// The next rodcis1 is the current maximum plus one, so an existing maximum of 3
				// gives the new row 4. The lookup uses G_RokPodmienka and G_KSPodmienka, not
				// param1.
				nMaxRodcisPL = SelectValueNumeric("nedopl", "max(rodcis1) as maxrodcis1",
					G_RokPodmienka + " and " + G_KSPodmienka + " and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis)));

				cNewTmst = (string)VytvorTmst(nRec, cRokN);
				// The insert names no target columns, so the order of the selected values must
				// match the column order of nedopl. Values such as prav, zvysok, priezvisko,
				// datpok and pozn come from the pokuty row.
				cStmt = "insert into nedopl " +
					"select '" + cNewTmst +
					"'," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis)) +
					",'pokuty'";
				if (G_DANZNEHN)
				{
					cStmt = cStmt + ",'02'";
				}
				else
				{
					cStmt = cStmt + ",'" + (string)G_INDKS[0] + "'";
				}
				cStmt = cStmt + ",prav,zvysok,'" + G_ROK_OLD + "',";
				// The description is built in SQL from fixed text and the trimmed ks of the source
				// row.
				cStmt = cStmt + "'Nedoplatok pokuty '+rtrim(ltrim(ks))" +
					",'" + G_ROK + "',priezvisko,zvysok," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nMaxRodcisPL + 1)) + ",";
				cStmt = cStmt + "zvysok,0,datpok,0,0,'','',0,zvysok,'',''";

				// G_ROZDEL chooses the label and which of four amount slots receives zvysok. With
				// 2 it goes before pozn. With 31, 23 and 24 it goes in the first, second and third
				// slot after pozn. For any other value every slot is 0.
				if (G_ROZDEL == 2)
				{
					cStmt = cStmt + ",'Daň z nehnuteľností'";
					cStmt = cStmt + ",'8'";
					cStmt = cStmt + ",0,0,zvysok,pozn,0,0,0";
				}
				else if (G_ROZDEL == 31)
				{
					cStmt = cStmt + ",'Pes'";
					cStmt = cStmt + ",'8'";
					cStmt = cStmt + ",0,0,0,pozn,zvysok,0,0";
				}
				else if (G_ROZDEL == 23)
				{
					cStmt = cStmt + ",'Automaty predajné'";
					cStmt = cStmt + ",'8'";
					cStmt = cStmt + ",0,0,0,pozn,0,zvysok,0";
				}
				else if (G_ROZDEL == 24)
				{
					cStmt = cStmt + ",'Automaty nevýherné'";
					cStmt = cStmt + ",'8'";
					cStmt = cStmt + ",0,0,0,pozn,0,0,zvysok";
				}
				else
				{
					cStmt = cStmt + ",''";
					cStmt = cStmt + ",'8'";
					cStmt = cStmt + ",0,0,0,pozn,0,0,0";
				}

				cStmt = cStmt + ",''";
				cStmt = cStmt + ",0"; //odprac
				// Apostrophes in tmst are doubled so the value stays a single string literal.
				cStmt = cStmt + " from pokuty where " + " tmst='" + (cTmst ?? "").Replace("'", "''") + "'";

				lOk = (bool)XSharp.RT.Functions.Send(new XSharp.__Usual(oShellOkno), "StmtExec", cStmt);
				if (!lOk)
				{
					// After a failed insert the user may continue. Declining rolls back the open
					// work and returns NIL, but rows already committed remain.
					if (!(bool)OznamOtazka("Varovanie", "Chceš pokračovať?"))
					{
						oProgrOkno.EndDialog();
						oInfoOkno.Hide();
						XSharp.RT.Functions.Send(new XSharp.__Usual(oShellOkno), "Rollback");
						return XSharp.__Usual._NIL;
					}
				}

				// A commit follows every row, including one whose insert failed and was skipped.
				XSharp.RT.Functions.Send(new XSharp.__Usual(oShellOkno), "Commit");

				oSelect.Skip();
			}
			oSelect.Close();

			oProgrOkno.EndDialog();
			oInfoOkno.Hide();
			return new XSharp.__Usual(this);
		}

		/// <summary>
		/// Does the same carry-over for fees in P_FILE_OLD, using zvysp_dan as the balance and
		/// G_FORMAT_BEZ_ROK[0] as the source label. Rows are processed in rodcis order.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "lkspodmienka2012" })]
		public virtual XSharp.__Usual BTN_Popl(params XSharp.__Usual[] u)
		{
			bool lOk;
			SQLSelect oSelect;
			string cStmt, cTmst, cRokN, cNewTmst, cAdresa1, cAdresa2;
			int nRec, nRodcis, nRodcisMPL, nMaxRodcisPL;
			ProgressOkno oProgrOkno;

			XSharp.__Usual param1 = (u == null || u.Length < 1) ? XSharp.__Usual._NIL : u[0];

			oProgrOkno = new ProgressOkno(new XSharp.__Usual(oShellOkno));
			oProgrOkno.Show();
			cStmt = "";
			cTmst = "";
			cRokN = (string)ZistiTimeStamp();
			cRokN = XSharp.RT.Functions.SubStr(cRokN, 1, 12);

			if (param1.IsNil)
			{
				param1 = G_KSPodmienka;
			}

			// For one G_VERSION value with the VEREJ format, umiestnenie and ciskon are also read,
			// to fill the two address columns.
			if (G_VERSION == "Staré Mesto" && XSharp.__Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "VEREJ"))
			{
				cStmt = "select tmst,rodcis,rodcis1,umiestnenie,ciskon from " + P_FILE_OLD + " where zvysp_dan<>0 ";
			}
			else
			{
				cStmt = "select tmst,rodcis,rodcis1 from " + P_FILE_OLD + " where zvysp_dan<>0 ";
			}
			// param1 filters rows only for another G_VERSION value with the VEREJ format. In every
			// other case no KS condition is applied.
			if (G_VERSION == "Dralatix" && XSharp.__Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "VEREJ"))
			{
				cStmt = cStmt + " and " + (string)param1;
			}
			cStmt = cStmt + " and rodcis>0";
			cStmt = cStmt + " order by rodcis";

			oSelect = new SQLSelect(cStmt, new XSharp.__Usual(oSpojenie1));
			oSelect.Execute();
			if (!(bool)ShowSelError_xide(false, false, new XSharp.__Usual(oSelect)))
			{
				oProgrOkno.EndDialog();
				oSelect = null;
				OZT("Prevod nezaplatených poplatkov", "Chyba");
				return XSharp.__Usual._NIL;
			}

			nRec = 0;

			oProgrOkno.NastavRange(oSelect.RecCount, "Prevod nezaplatených poplatkov " + (string)G_FORMAT_BEZ_ROK[0]);

			while (!(bool)oSelect.EoF)
			{
				nRec += 1;
				nRodcis = (int)oSelect.FIELDGET("rodcis");
				nRodcisMPL = (int)oSelect.FIELDGET("rodcis1");
				if (G_VERSION == "Staré Mesto" && XSharp.__Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "VEREJ"))
				{
					// umiestnenie is cut to 200 characters and then trimmed. ciskon is trimmed and
					// then cut to 20 characters.
					cAdresa1 = XSharp.Core.Functions.AllTrim(XSharp.Core.Functions.Left((string)oSelect.FIELDGET("umiestnenie"), 200));
					cAdresa2 = XSharp.Core.Functions.Left(XSharp.Core.Functions.AllTrim((string)oSelect.FIELDGET("ciskon")), 20);
				}
				else
				{
					cAdresa1 = "";
					cAdresa2 = "";
				}
				cTmst = (string)oSelect.FIELDGET("tmst");

				oProgrOkno.NastavPocet(nRec);

				nMaxRodcisPL = (int)SelectValueNumeric("nedopl", "max(rodcis1) as maxrodcis1",
					G_RokPodmienka + " and " + G_KSPodmienka + " and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis)));

				cNewTmst = (string)VytvorTmst(nRec, cRokN);
				cStmt = "insert into nedopl " +
					"select '" + cNewTmst +
					"'," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis)) +
					",'" + (string)G_FORMAT_BEZ_ROK[0] + "'" +
					",'";
				cStmt = cStmt + (string)G_INDKS[0] + "'";

				// The due date is the literal 01.01. of G_ROK, and the source rodcis1 is copied
				// into its own column.
				cStmt = cStmt + ",prav,zvysp_dan,'" + G_ROK_OLD + "'," +
					"'Nedoplatok " + (string)G_FORMAT_BEZ_ROK[0] + "'" +
					",'" + G_ROK + "',priezvisko,zvysp_dan," +
					XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nMaxRodcisPL + 1)) + "," +
					"zvysp_dan,0,'01.01." + G_ROK + "',0,0," +
					XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcisMPL)) + ",'',0,";
				if (G_VERSION == "Staré Mesto")
				{
					// This numeric value joins the literal 634, rodcis1, and rodcis passed through
					// rightJustify with width 5 and fill "0".
					if (XSharp.__Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "VEREJ"))
					{
						cStmt = cStmt + "634" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcisMPL)) +
							(string)rightJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis)), 5, "0") +
							",'" + (cAdresa1 ?? "").Replace("'", "''") + "'" +
							",'" + (cAdresa2 ?? "").Replace("'", "''") + "'";
					}
					else
					{
						cStmt = cStmt + "0" +
							",''" +
							",''";
					}
				}
				else
				{
					cStmt = cStmt + "0" +
						",''" +
						",''";
				}
				cStmt = cStmt + ",''";

				cStmt = cStmt + ",'6',0,0,0";

				cStmt = cStmt + ",''";

				cStmt = cStmt + ",0,0,0";

				cStmt = cStmt + ",''";

				cStmt = cStmt + ",0";

				// The source row is found again in P_FILE_OLD by its quoted tmst.
				cStmt = cStmt + " from  " +
					P_FILE_OLD +
					" where tmst='" + (cTmst ?? "").Replace("'", "''") + "'";

				lOk = (bool)XSharp.RT.Functions.Send(new XSharp.__Usual(oShellOkno), "StmtExec", cStmt);
				if (!lOk)
				{
					if (!(bool)OznamOtazka("Varovanie", "Chceš pokračovať?"))
					{
						oProgrOkno.EndDialog();
						XSharp.RT.Functions.Send(new XSharp.__Usual(oShellOkno), "Rollback");
						return XSharp.__Usual._NIL;
					}
				}

				XSharp.RT.Functions.Send(new XSharp.__Usual(oShellOkno), "Commit");

				oSelect.Skip();
			}
			oSelect.Close();

			oProgrOkno.EndDialog();
			// Returns the window itself when every row has been processed.
			return new XSharp.__Usual(this);
		}
	}

