/*
 * Builds a statistics report of rates per category: it reads the category names from koef, then
 * walks every record of the G_DBPES table in surname order. For each record it picks a category
 * from the owner-type columns and adds the chosen rate to per-category sums and counts. It also
 * copies each counted record into the temporary table ##pesstatistika. At the end it writes the
 * report rows through PesRiadok, either into a generated report table or into a text file that
 * RunWord opens. Years from 2013 on are handed to PesStatistika2013 instead.
 */
using XSharp;

public partial class TalmelorOkno : VO.DataWindow
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual PesStatistika(params __Usual[] x)
	{
		// rate and relief hold the current record's values; total is the running sum of rate over
		// every counted record.
		__Float rate = default, relief = default, total = default;
		VO.DbServer reportServer = null;
		string query, line, category, timestamp, statement, deregistered, text;
		VO.SQLSelect select;
		// ownerSlot records which owner column supplied the category (4 for typ_majit3 down to 1
		// for typ_majit), and so which p_dan and ulava columns give the rate and relief.
		int ownerSlot, recordCount, changeCount, index, row;
		// categories, sums, counts and reliefs are parallel: position i in each refers to the same
		// category.
		__Array categories, sums, counts, structure, reliefs;
		__Float changeSum;
		bool retired;

		if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013)
		{
			PesStatistika2013();
			return __Usual._NIL;
		}

		categories = new __Array(new __Usual[0]);
		sums = new __Array(new __Usual[0]);
		reliefs = new __Array(new __Usual[0]);
		counts = new __Array(new __Usual[0]);
		structure = new __Array(new __Usual[0]);
		changeCount = 0;
		recordCount = 0;
		changeSum = 0.0;

		// Only koef rows whose popis is longer than two characters become categories, and their
		// query order fixes the order of the report rows.
		query = "select popis from koef where " + Global.Functions.G_RokPodmienka + " and skratka='PES' and len(popis)>2";
		select = new VO.SQLSelect(query, Global.Functions.oSpojenie1);
		select.Execute();
		if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, select))
		{
			return __Usual._NIL;
		}

		while (!select.EoF)
		{
			XSharp.RT.Functions.AAdd(categories, XSharp.Core.Functions.AllTrim((string)select.FIELDGET(ControlSymbols._popis)));
			XSharp.RT.Functions.AAdd(sums, 0);
			XSharp.RT.Functions.AAdd(counts, 0);
			XSharp.RT.Functions.AAdd(reliefs, 0);
			select.Skip();
		}
		select.Close();

		// With G_PAR_GENRPT set, rows go into a one-column report table (aaa, character 200); if
		// that table cannot be created, the method returns false.
		if (Global.Functions.G_PAR_GENRPT)
		{
			XSharp.RT.Functions.AAdd(structure, new __Array(new __Usual[] { "aaa", "C", 200, 0 }));
			reportServer = (VO.DbServer)__Usual.ToObject(UtilityFunctions.Functions.CreateGENRPT(structure));
			if (reportServer == null)
			{
				return false;
			}
		}

		ownerSlot = 0;
		line = "                     PES - Štatistika\r\n";
		line = line + " druh                                                Počet         Suma\r\n";
		line = line + "==========================================================================================\r\n";

		Global.Functions.G_TALMELOR_RP2HLAV = "Druh sadzby                              Počet Suma";
		Global.Functions.G_TALMELOR_RP2SUCET = "";
		Global.Functions.G_TALMELOR_RP2NADPIS = "                     PES - Štatistika\r\n";
		Global.Functions.G_TALMELOR_RP2ORDER = "";

		Global.Functions.oInfoOkno.info("PES - Štatistika", "Čakaj - pracujem");

		query = "select * from " + Global.Functions.G_DBPES + "  order by priezvisko";
		select = new VO.SQLSelect(query, Global.Functions.oSpojenie1);
		select.Execute();
		if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, select))
		{
			return __Usual._NIL;
		}
		if (select.EoF && select.BoF)
		{
			select.Close();
			select = null;
			return __Usual._NIL;
		}

		// The result of the drop is not checked, so a missing temporary table does not stop the
		// run.
		statement = "drop table ##pesstatistika";
		XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", statement, false);

		XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
		statement = "create table ##pesstatistika (tmst char(24),suma numeric(14,2),druh char(60))";
		if (!XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", statement))
		{
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
			return __Usual._NIL;
		}

		XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
		while (!select.EoF)
		{
			timestamp = (string)select.FIELDGET(ControlSymbols._tmst);
			deregistered = (string)select.FIELDGET(ControlSymbols._dat_odhlas);
			retired = false;
			// Any non-empty deregistration date turns the category into "Vyradený", so that name
			// must be among the koef categories or the record is logged and skipped.
			if (!XSharp.RT.Functions.Empty(deregistered))
			{
				retired = true;
			}

			// The category comes from the highest-numbered owner column whose trimmed value has at
			// least two characters. For example, a blank typ_majit3 and typ_majit2 "A1" give
			// category "A1" with slot 3. A record with all four shorter is skipped without being
			// counted or logged.
			category = XSharp.Core.Functions.AllTrim((string)select.FIELDGET(ControlSymbols._typ_majit3));
			ownerSlot = 4;
			if (XSharp.RT.Functions.Len(category) < 2)
			{
				category = XSharp.Core.Functions.AllTrim((string)select.FIELDGET(ControlSymbols._typ_majit2));
				ownerSlot = 3;
			}
			if (XSharp.RT.Functions.Len(category) < 2)
			{
				category = XSharp.Core.Functions.AllTrim((string)select.FIELDGET(ControlSymbols._typ_majit1));
				ownerSlot = 2;
			}
			if (XSharp.RT.Functions.Len(category) < 2)
			{
				category = XSharp.Core.Functions.AllTrim((string)select.FIELDGET(ControlSymbols._typ_majit));
				ownerSlot = 1;
			}
			if (XSharp.RT.Functions.Len(category) < 2)
			{
				select.Skip();
				continue;
			}

			if (retired)
			{
				category = "Vyradený";
			}
			// AScan gives a 1-based position, or 0 when the category is absent, hence index - 1
			// below.
			index = (int)XSharp.RT.Functions.AScan(categories, category);
			if (index == 0)
			{
				UtilityFunctions.Functions.OZT(
					XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(select.FIELDGET(ControlSymbols._rodcis))) + "/" + select.FIELDGET(ControlSymbols._priezvisko),
					"Pes- neexistujúci druh [" + category + "]");
				select.Skip();
				continue;
			}

			if (ownerSlot == 4)
			{
				rate = (__Float)select.FIELDGET(ControlSymbols._p_dan4);
				relief = (__Float)select.FIELDGET(ControlSymbols._ulava4);
			}
			else if (ownerSlot == 3)
			{
				rate = (__Float)select.FIELDGET(ControlSymbols._p_dan3);
				relief = (__Float)select.FIELDGET(ControlSymbols._ulava3);
				// A positive p_dan here adds p_dan2 to the "Zmena sadzby" row and to the grand
				// total, but not to counts or recordCount.
				if (select.FIELDGET(ControlSymbols._p_dan) > 0)
				{
					changeSum += (__Float)select.FIELDGET(ControlSymbols._p_dan2);
					changeCount = changeCount + 1;
				}
			}
			else if (ownerSlot == 2)
			{
				rate = (__Float)select.FIELDGET(ControlSymbols._p_dan2);
				relief = (__Float)select.FIELDGET(ControlSymbols._ulava2);
			}
			else if (ownerSlot == 1)
			{
				rate = (__Float)select.FIELDGET(ControlSymbols._p_dan1);
				relief = (__Float)select.FIELDGET(ControlSymbols._ulava1);
				if (__Usual.__InexactEquals(select.FIELDGET(ControlSymbols._chknedanovy), ".T."))
				{
					rate = 0.0;
				}
			}

			// A p_dan of zero forces the rate to 0 for every slot, yet the record is still
			// counted.
			if (__Usual.__InexactEquals(select.FIELDGET(ControlSymbols._p_dan), 0))
			{
				rate = 0.0;
			}

			// For example, two records at index 2 with rates 10.00 and 5.50 leave sums[1] at 15.50
			// and counts[1] at 2.
			sums[index - 1] = sums[index - 1] + rate;
			total = total + rate;
			reliefs[index - 1] = reliefs[index - 1] + relief;
			counts[index - 1] = counts[index - 1] + 1;
			recordCount = recordCount + 1;

			// Single quotes are doubled, and the comma from Str becomes a dot so the numeric
			// literal parses in SQL.
			statement = "insert into ##pesstatistika values('" + (timestamp ?? "").Replace("'", "''") + "'," + XSharp.RT.Functions.StrTran(XSharp.RT.Functions.Str(rate, 12, 2), ",", ".") + ",'" + (category ?? "").Replace("'", "''") + "')";
			if (!XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", statement))
			{
				XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
				return __Usual._NIL;
			}

			// Each insert is committed on its own; a failed insert rolls back and ends the method
			// without a report.
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
			select.Skip();
		}
		select.Close();
		select = null;

		text = line;
		row = 1;
		// Every category gets a row, even with a count of zero, and each row is followed by an
		// empty line.
		while (row <= XSharp.RT.Functions.Len(categories))
		{
			line = (string)UtilityFunctions.Functions.leftJustify(categories[row - 1], 40) + " ";
			line = line + XSharp.RT.Functions.Str(counts[row - 1], 5, 0) + " ";
			line = line + XSharp.RT.Functions.Str(sums[row - 1], 12, 2);
			PesRiadok(reportServer, ref text, line);
			line = "";
			PesRiadok(reportServer, ref text, line);
			row = row + 1;
		}

		line = (string)UtilityFunctions.Functions.leftJustify("Zmena sadzby", 40) + " ";
		line = line + XSharp.RT.Functions.Str(changeCount, 5, 0) + " ";
		line = line + XSharp.RT.Functions.Str(changeSum, 12, 2);

		PesRiadok(reportServer, ref text, line);
		line = XSharp.Core.Functions.Replicate("-", 60);
		PesRiadok(reportServer, ref text, line);
		line = (string)UtilityFunctions.Functions.leftJustify(" ", 40) + " ";
		line = line + XSharp.RT.Functions.Str(recordCount, 5, 0) + " ";
		// The grand total adds changeSum to total, so 100.00 plus 20.00 prints 120.00.
		line = line + XSharp.RT.Functions.Str(total + changeSum, 12, 2);
		PesRiadok(reportServer, ref text, line);
		PesRiadok(reportServer, ref text, "");
		line = "Poznámka: Vyradený - zadaný dátum odhlásenia";
		PesRiadok(reportServer, ref text, line);

		Global.Functions.oInfoOkno.Hide();
		line = text + "$$$";
		// In report mode the rows are already appended, so the table is closed and no text file is
		// written.
		if (Global.Functions.G_PAR_GENRPT)
		{
			reportServer.Close();
			return __Usual._NIL;
		}

		XSharp.Core.Functions.MemoWrit(Global.Functions.G_TEMP_TXT + "\\pesstatistika.txt", line);
		TALMELOR.Functions.RunWord("write ", Global.Functions.G_TEMP_TXT + "\\pesstatistika.txt", "write");

		return __Usual._NIL;
	}

	/// <summary>
	/// Sends a row to the report table when one exists, otherwise appends it with CRLF to text;
	/// server is non-null only in G_PAR_GENRPT mode.
	/// </summary>
	private void PesRiadok(VO.DbServer server, ref string text, string value)
	{
		if (server != null)
		{
			server.Append();
			server.FIELDPUT(ControlSymbols._aaa, value);
		}
		else
		{
			text = text + value + "\r\n";
		}
	}
}
