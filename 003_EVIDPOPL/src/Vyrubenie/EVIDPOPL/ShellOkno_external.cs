/*
 * Builds a per-person summary in the G_VYMERC table by adding amounts from several source tables,
 * then computes the balance still owed. The entry method either hands off to another routine or
 * runs a fixed chain of SQL updates against the shell window's connection, with a progress window
 * showing each stage. Every update goes through ExecuteVymerUpdate, which rolls back and closes
 * the window on failure, so each caller stops at once by returning false. Each group of updates is
 * committed before the next starts, so a later failure rolls back only the uncommitted group.
 */
using System;
using XSharp;
using XSharp.Internal;

public partial class ShellOkno_external_class : ShellOkno
{
	[ClipperCallingConvention(new string[] { "paktualny" })]
	public virtual __Usual xxxAktCitajVymer(params __Usual[] args)
	{
		int argCount = args == null ? 0 : args.Length;
		// A missing, empty or nil first argument counts as false, so the legacy path below runs
		// unless the caller passes true.
		bool aktualny = argCount >= 1 && !args[0].IsNil && (bool)args[0];
		string sql;
		// This runs before any branch, so it also runs when the work is handed off to the two
		// routines below.
		AssessmentUtils.Functions.CreateVymer();
		if (aktualny)
		{
			return (bool)AktCitajVymerAktualny();
		}
		if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013)
		{
			return (bool)EVIDPOPL.Functions.AktCitajVymer2014();
		}

		TestOznam oznam = new TestOznam(Global.Functions.oShellOkno);
		oznam.Show();
		oznam.info("Celkový výmer", "Daň");
		// AScan returns a 1-based position, or 0 when the value is absent. So this is true only
		// when STA, POZ and BYT are all in G_PRISTUP.
		bool bytovePriestory = XSharp.RT.Functions.AScan(Global.Functions.G_PRISTUP, "STA") > 0
			&& XSharp.RT.Functions.AScan(Global.Functions.G_PRISTUP, "POZ") > 0
			&& XSharp.RT.Functions.AScan(Global.Functions.G_PRISTUP, "BYT") != 0;
		if (bytovePriestory)
		{
			uint bytIndex = XSharp.RT.Functions.AScan(Global.Functions.G_PRISTUP, "BYT");
			// The 1-based position is converted to a 0-based index. For example, BYT found at
			// position 3 reads G_KS[2], the constant symbol paired with that entry.
			string bytKs = SqlText(Global.Functions.G_KS[(int)bytIndex - 1]);
			// The tax for BYT comes from splatky filtered by its constant symbol, not from a
			// G_FORMAT table.
			sql = "update " + Global.Functions.G_VYMERC + " set dan=dan+" + " (select SUM(suma) from splatky where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + bytKs + "')";
			// The WHERE limits the update to people with matching rows. For anyone else the
			// subquery SUM would be NULL, and dan+NULL would wipe the existing value.
			sql = sql + " where rodcis in (select rodcis from splatky where " + Global.Functions.G_RokPodmienka + " and rtrim(ks)='" + bytKs + "')";
			if (!ExecuteVymerUpdate(oznam, sql))
			{
				return false;
			}
			CommitVymer();
			for (int index = 0; index < PristupCount(); index++)
			{
				__Usual pristup = Global.Functions.G_PRISTUP[index];
				// STA, POZ and BYT are skipped because the splatky update above already covered
				// them, and adding them again would double the tax.
				if (__Usual.__InexactEquals(pristup, "STA") || __Usual.__InexactEquals(pristup, "POZ") || __Usual.__InexactEquals(pristup, "BYT"))
				{
					continue;
				}
				if (!AddTaxFromFormat(oznam, index))
				{
					return false;
				}
			}
			CommitVymer();
		}
		else
		{
			for (int index = 0; index < PristupCount(); index++)
			{
				if (!AddTaxFromFormat(oznam, index))
				{
					return false;
				}
			}
			CommitVymer();
		}

		// The next five stages use the same pattern: for each distinct constant symbol, add that
		// person's sum from the source table, touching only people with a nonzero amount.
		if (!AddPerConstantSymbol(oznam, "Sankčný úrok", ks =>
			" update " + Global.Functions.G_VYMERC + " set penale=penale + (select SUM(sumapen) from " + (Global.Functions.GPenale1 ? "penale1" : "penale")
			+ " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + ks + "')"
			+ " where rodcis IN (select rodcis from " + (Global.Functions.GPenale1 ? "penale1" : "penale") + " where " + Global.Functions.G_RokPodmienka + " and sumapen<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + ks + "')"))
		{
			return false;
		}

		if (!AddPerConstantSymbol(oznam, "Nedoplatok", ks =>
			" update " + Global.Functions.G_VYMERC + " set nedopl=nedopl + (select SUM(nedopl) from nedopl "
			+ " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienkaNedopl + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + ks + "')"
			+ " where rodcis IN (select rodcis from nedopl where " + Global.Functions.G_RokPodmienkaNedopl + " and nedopl<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + ks + "')"))
		{
			return false;
		}

		if (!AddPerConstantSymbol(oznam, "Dovyrubený predpis", ks =>
			" update " + Global.Functions.G_VYMERC + " set dovpredpis=dovpredpis + (select SUM(dovpredpis) from dovpredpis "
			+ " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + ks + "')"
			+ " where rodcis IN (select rodcis from dovpredpis where dovpredpis<>0 and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + ks + "')"))
		{
			return false;
		}

		if (!AddPerConstantSymbol(oznam, "Pokuty", ks =>
			" update " + Global.Functions.G_VYMERC + " set pokuta=pokuta + (select SUM(pokuta) from pokuty "
			+ " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + ks + "')"
			+ " where rodcis IN (select rodcis from pokuty where " + Global.Functions.G_RokPodmienka + " and pokuta<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + ks + "')"))
		{
			return false;
		}

		if (!AddPerConstantSymbol(oznam, "Úrok", ks =>
		{
			string urokSql = "update " + Global.Functions.G_VYMERC + " set ";
			if (Global.Functions.GUrok1)
			{
				urokSql = urokSql + " urok=urok+(select SUM(sumapen) from urok1 where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + ks + "')";
				urokSql = urokSql + " where rodcis IN (select rodcis from urok1 where " + Global.Functions.G_RokPodmienka + " and sumapen<>0  and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + ks + "')";
			}
			else
			{
				urokSql = urokSql + " urok=urok+(select SUM(urokcelkom) from urok where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + ks + "')";
				urokSql = urokSql + " where rodcis IN (select rodcis from urok where " + Global.Functions.G_RokPodmienka + " and urokcelkom<>0  and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + ks + "')";
			}
			return urokSql;
		}))
		{
			return false;
		}

		if (!AddPerConstantSymbol(oznam, "Úhrady", ks =>
		{
			string uhradySql = "update " + Global.Functions.G_VYMERC + " set ";
			if (Global.Functions.G_SumyCezVIEW)
			{
				// This branch sums the view without any constant-symbol filter. The final true
				// argument therefore makes AddPerConstantSymbol run it only once, which stops the
				// same payments being added once per symbol.
				uhradySql = uhradySql + "uhradene=uhradene+(select SUM(suma) from ViewSumaUhradZaRodcis where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + ")";
				uhradySql = uhradySql + " where rodcis in (select rodcis from ViewSumaUhradZaRodcis where suma<>0)";
			}
			else
			{
				uhradySql = uhradySql + "uhradene=uhradene+(select SUM(suma) from " + Global.Functions.G_DBUHRADY + " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_Okruh;
				if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
				{
					uhradySql = uhradySql + " and kspopl in " + Global.Functions.G_KSUHRADYDZN2013 + ")";
				}
				else
				{
					uhradySql = uhradySql + " and " + Global.Functions.G_KSPodmienkaIbaKSUhrady + "='" + ks + "')";
				}
				uhradySql = uhradySql + " where rodcis in (select rodcis from " + Global.Functions.G_DBUHRADY + " where suma<>0 and " + Global.Functions.G_Okruh;
				if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
				{
					uhradySql = uhradySql + " and kspopl in " + Global.Functions.G_KSUHRADYDZN2013 + ")";
				}
				else
				{
					uhradySql = uhradySql + " and " + Global.Functions.G_KSPodmienkaIbaKSUhrady + "='" + ks + "')";
				}
			}
			return uhradySql;
		}, Global.Functions.G_SumyCezVIEW))
		{
			return false;
		}

		oznam.info("Celkový výmer", "K úhrade");
		// The balance is charges minus payments. For example, dan 100, penale 5, urok 2, the other
		// charges 0 and uhradene 60 give saldo 47.
		sql = "update " + Global.Functions.G_VYMERC + " set saldo=dan+penale+pokuta+nedopl+dovpredpis+urok-uhradene";
		if (!ExecuteVymerUpdate(oznam, sql))
		{
			return false;
		}
		CommitVymer();
		oznam.EndWindow();
		return true;
	}

	/// <summary>
	/// Adds the tax column p_dan from the table named in G_FORMAT at this index. An empty entry is
	/// skipped and counts as success.
	/// </summary>
	private static bool AddTaxFromFormat(TestOznam oznam, int index)
	{
		string table = XSharp.Core.Functions.AllTrim((string)Global.Functions.G_FORMAT[index]);
		if (string.IsNullOrEmpty(table))
		{
			return true;
		}
		// Only for this version and the VEREJ table are the rows filtered by the entry's constant
		// symbol. Otherwise all rows of the table count for the person.
		bool verejnePriestranstvo = XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dralatix")
			&& XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Upper(table), "VEREJ");
		string sql = "update " + Global.Functions.G_VYMERC + " set dan=dan+";
		sql = sql + "(select SUM(p_dan) from " + table + " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis";
		if (verejnePriestranstvo)
		{
			sql = sql + " and ks='" + SqlText(Global.Functions.G_KS[index]) + "'";
		}
		sql = sql + ")";
		sql = sql + " where rodcis in (select rodcis from " + table;
		if (verejnePriestranstvo)
		{
			sql = sql + " where ks='" + SqlText(Global.Functions.G_KS[index]) + "'";
		}
		sql = sql + ")";
		return ExecuteVymerUpdate(oznam, sql);
	}

	/// <summary>
	/// Runs one update per G_PRISTUP entry that has a non-empty format, using SQL built by buildSql
	/// from the entry's quoted constant symbol. It ends with one commit, which runs even if no
	/// update ran.
	/// </summary>
	private static bool AddPerConstantSymbol(TestOznam oznam, string polozka, Func<string, string> buildSql, bool ibaRaz = false)
	{
		oznam.info("Celkový výmer", polozka);
		// This starting value is only a placeholder, so the first entry is not skipped unless its
		// symbol compares equal to it.
		string lastKs = "xxxxx";
		for (int index = 0; index < PristupCount(); index++)
		{
			string table = XSharp.Core.Functions.AllTrim((string)Global.Functions.G_FORMAT[index]);
			if (string.IsNullOrEmpty(table))
			{
				continue;
			}
			// Only repeats of the last symbol actually run are skipped. Entries with the same
			// symbol separated by a different one run again, so duplicates avoid double counting
			// only when they are listed one after another.
			if (__Usual.__InexactEquals(Global.Functions.G_KS[index], lastKs))
			{
				continue;
			}
			// The symbol passes through SqlText before buildSql places it inside quotes.
			if (!ExecuteVymerUpdate(oznam, buildSql(SqlText(Global.Functions.G_KS[index]))))
			{
				return false;
			}
			lastKs = (string)Global.Functions.G_KS[index];
			// Set when the SQL does not depend on the symbol, so only the first usable entry runs.
			if (ibaRaz)
			{
				break;
			}
		}
		CommitVymer();
		return true;
	}

	/// <summary>
	/// Runs one statement via the shell window's StmtExec. On failure it rolls back the open
	/// transaction and closes the progress window here, so callers only need to return false.
	/// </summary>
	private static bool ExecuteVymerUpdate(TestOznam oznam, string sql)
	{
		bool ok = XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", sql);
		if (!ok)
		{
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
			oznam.EndWindow();
		}
		return ok;
	}

	private static void CommitVymer()
	{
		XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
	}

	private static int PristupCount()
	{
		return (int)XSharp.RT.Functions.Len(Global.Functions.G_PRISTUP);
	}

	/// <summary>
	/// Turns a value into text for a single-quoted SQL literal. Nil gives an empty string, and each
	/// quote is doubled, so O'Brien becomes O''Brien and cannot end the literal early.
	/// </summary>
	private static string SqlText(__Usual value)
	{
		string text = value.IsNil ? string.Empty : value.ToString();
		return text == null ? string.Empty : text.Replace("'", "''");
	}
}
