/*
 * Builds address tables in the SQL database and hands each one, or a fixed view of an existing
 * table, to UtilityFunctions.Functions.SQLExportDoExcel for export to Excel. Both address methods
 * follow the same order. They drop and recreate the target table, show a TestOznam progress
 * notice, and read source rows through a SQLSelect on oSpojenie1. Each row becomes one INSERT
 * built by string concatenation, run through oShellOkno's StmtExec and committed on its own. Text
 * taken from the source rows is passed through QuoteSqlText before it is placed inside quotes.
 * When the loop ends, the finished table is exported with select *.
 */
using System;
using VO;
using XSharp;

public partial class TalmelorOkno : DataWindow
{
	/// <summary>
	/// Exports dbo.excelcip with selected columns renamed through SQL aliases, so the aliases
	/// become the sheet headings; it returns true whatever the export does.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual CreateExcel(params __Usual[] x)
	{
		string tableName = "dbo.excelcip";
		UtilityFunctions.Functions.SQLExportDoExcel("FenreviaDatabazaPreObce", "select [Číslo zberného miesta/WCP],Priezvisko as [Meno obyvateľa/ firmy],PocetOsob as [počet ľudí v domácnosti],[PSČ],Obec,Ulica,cisor as [číslo orientačné],[Druh odpadu],[Typ nádoby] from " + tableName, true);
		return true;
	}

	/// <summary>
	/// Fills dbo.AdresyDapErasDataPro from every evidpopl row, ordered by priezvisko, and then
	/// exports it; returns false if table creation, the select or any insert fails.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual AdresyDapErasDataPro(params __Usual[] x)
	{
		string query = "";
		string statement;
		string tableName;
		SQLSelect select;
		TestOznam notice;
		int postalCode;
		__Array streetParts;
		string addressId, districtPart, street, registryNumber, municipality, orientationNumber, orientationSuffix, parcel, cadastralArea;

		notice = new TestOznam();
		notice.Show();
		tableName = "dbo.AdresyDapErasDataPro";
		statement = "drop table " + tableName;
		// The extra false argument goes to StmtExec and the result is ignored, so a missing table
		// does not stop the run before create.
		XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", statement, false);
		// Column order here must match the value order in the INSERT below; psc is int in this
		// table, unlike the char(5) psc in AdresyEOErasDataPro.
		statement = "create table " + tableName + " (adresa_id char(24),obec char(100)";
		statement = statement + ",castobce char(20),ulica char(50),orient_c char(50)";
		statement = statement + ",orient_c_znak char(20),supis_c char(10),psc int";
		statement = statement + ",parcela char(20),ku char(20)";
		statement = statement + ")";
		if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", statement))
		{
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
			return false;
		}
		XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
		// G_THINK only changes the notice text, not the work done.
		if (Global.Functions.G_THINK)
		{
			notice.info("Adresy - ErasDataPro", "THINK   Čakaj - pracujem");
		}
		else
		{
			notice.info("Adresy - ErasDataPro", "Čakaj - pracujem");
		}
		query = "select * from evidpopl order by priezvisko";
		select = new SQLSelect(query, Global.Functions.oSpojenie1);
		select.Execute();
		if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, select))
		{
			notice.EndWindow();
			UtilityFunctions.Functions.OZT("AdresyErasDataPro-ShowSelError", query);
			return false;
		}
		// EoF and BoF both true right after Execute means the select returned no rows, which is
		// treated as a failure.
		if ((bool)select.EoF && (bool)select.BoF)
		{
			notice.EndWindow();
			UtilityFunctions.Functions.OZT("AdresyErasDataPro-žiaden záznam", query);
			select.Close();
			return false;
		}
		while (!(bool)select.EoF)
		{
			addressId = (string)select.FIELDGET(ControlSymbols._tmst);
			municipality = XSharp.Core.Functions.AllTrim((string)select.FIELDGET(ControlSymbols._nazov));
			districtPart = "";
			street = XSharp.Core.Functions.AllTrim((string)select.FIELDGET(ControlSymbols._ulica));
			// RozdelUlicu returns an array; element 0 is used as the street name and element 1 as
			// the orientation number.
			streetParts = (__Array)UtilityFunctions.Functions.RozdelUlicu(street);
			street = (string)streetParts[0];
			orientationNumber = (string)streetParts[1];
			orientationSuffix = "";
			registryNumber = "";
			// The postal code is read as an int and written unquoted, matching the int column;
			// AllTrim removes any padding that Str adds.
			postalCode = (int)select.FIELDGET(ControlSymbols._psc);
			parcel = "";
			cadastralArea = "";
			// Values follow the create-table column order; fields with no source here are written
			// as empty '' literals.
			statement = "insert into " + tableName + " values ('" + QuoteSqlText(addressId) + "','" + QuoteSqlText(municipality) + "'";
			statement = statement + ",'" + districtPart + "','" + QuoteSqlText(street) + "'";
			statement = statement + ",'" + QuoteSqlText(orientationNumber) + "','" + orientationSuffix + "'";
			statement = statement + ",'" + registryNumber + "'";
			statement = statement + "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(postalCode));
			statement = statement + ",'" + parcel + "'";
			statement = statement + ",'" + cadastralArea + "'";
			statement = statement + ")";
			// Because every insert is committed separately, a rollback after a failed insert
			// leaves all earlier rows in the table.
			if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", statement))
			{
				XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
				return false;
			}
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
			select.Skip();
		}
		select.Close();
		notice.EndWindow();
		// Exports only after the select is closed and the notice is ended, and reads the rows back
		// from the table just filled.
		UtilityFunctions.Functions.SQLExportDoExcel("AdresyDapErasDataPro", "select * from " + tableName, true);
		return true;
	}

	/// <summary>
	/// Fills dbo.AdresyErasDataPro with the distinct street addresses of one municipality taken
	/// from eo_ulica in the G_EVIDOBYV database, and then exports it.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual AdresyEOErasDataPro(params __Usual[] x)
	{
		string query = "";
		string statement;
		string tableName;
		SQLSelect select;
		TestOznam notice;
		int orientationNumber, registryNumber;
		string postalCode, addressId, districtPart, street, municipality, orientationSuffix, parcel, cadastralArea;

		notice = new TestOznam();
		notice.Show();
		tableName = "dbo.AdresyErasDataPro";
		statement = "drop table " + tableName;
		XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", statement, false);
		statement = "create table " + tableName + " (adresa_id char(24),obec char(100)";
		statement = statement + ",castobce char(20),ulica char(50),orient_c char(50)";
		statement = statement + ",orient_c_znak char(20),supis_c char(10),psc char(5)";
		statement = statement + ",parcela char(20),ku char(20)";
		statement = statement + ")";
		if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", statement))
		{
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
			return false;
		}
		XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
		if (Global.Functions.G_THINK)
		{
			notice.info("Adresy - ErasDataPro", "THINK   Čakaj - pracujem");
		}
		else
		{
			notice.info("Adresy - ErasDataPro", "Čakaj - pracujem");
		}
		// Only three G_VERSION values are handled, and each one filters eo_ulica by its own
		// municipality name. Streets equal to '.' are left out, and the same constant psc literal
		// is used in all three; any other version shows a message and returns false.
		if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Seltelor"))
		{
			query = "select distinct OBEC,ULICA,OR_CISLO,OR_CISLO1,SUP_CISLO,'90081' as psc from " + Global.Functions.G_EVIDOBYV + ".dbo.eo_ulica where upper(obec) = 'SELTELOR' AND ulica <> '.' ORDER BY ULICA,OR_CISLO,OR_CISLO1";
		}
		else if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Sylanix"))
		{
			query = "select distinct OBEC,ULICA,OR_CISLO,OR_CISLO1,SUP_CISLO,'90081' as psc from " + Global.Functions.G_EVIDOBYV + ".dbo.eo_ulica where lower(obec) = 'svätý sylanix' AND ulica <> '.' ORDER BY ULICA,OR_CISLO,OR_CISLO1";
		}
		else if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Velrifen"))
		{
			query = "select distinct OBEC,ULICA,OR_CISLO,OR_CISLO1,SUP_CISLO,'90081' as psc from " + Global.Functions.G_EVIDOBYV + ".dbo.eo_ulica where lower(obec) = 'velrifen' AND ulica <> '.' ORDER BY ULICA,OR_CISLO,OR_CISLO1";
		}
		else
		{
			notice.EndWindow();
			UtilityFunctions.Functions.OZT("AdresyEOErasDataPro", "Nezapojená verzia " + Global.Functions.G_VERSION);
			return false;
		}
		select = new SQLSelect(query, Global.Functions.oSpojenie1);
		select.Execute();
		if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, select))
		{
			notice.EndWindow();
			UtilityFunctions.Functions.OZT("AdresyErasDataPro-ShowSelError", query);
			return false;
		}
		if ((bool)select.EoF && (bool)select.BoF)
		{
			notice.EndWindow();
			UtilityFunctions.Functions.OZT("AdresyErasDataPro-žiaden záznam", query);
			select.Close();
			return false;
		}
		while (!(bool)select.EoF)
		{
			// The eo_ulica query supplies no address identifier, so adresa_id is always written
			// empty.
			addressId = "";
			municipality = XSharp.Core.Functions.AllTrim((string)select.FIELDGET(ControlSymbols._obec));
			districtPart = "";
			street = XSharp.Core.Functions.AllTrim((string)select.FIELDGET(ControlSymbols._ulica));
			// Orientation and registry numbers are read as ints, but they go into quoted char
			// columns as trimmed Str text, so 12 becomes '12'.
			orientationNumber = (int)select.FIELDGET(ControlSymbols._or_cislo);
			orientationSuffix = XSharp.Core.Functions.AllTrim((string)select.FIELDGET(ControlSymbols._or_cislo1));
			registryNumber = (int)select.FIELDGET(ControlSymbols._sup_cislo);
			postalCode = (string)select.FIELDGET(ControlSymbols._psc);
			parcel = "";
			cadastralArea = "";
			statement = "insert into " + tableName + " values ('" + addressId + "','" + QuoteSqlText(municipality) + "'";
			statement = statement + ",'" + districtPart + "','" + QuoteSqlText(street) + "'";
			statement = statement + ",'" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(orientationNumber)) + "','" + QuoteSqlText(orientationSuffix) + "'";
			statement = statement + ",'" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(registryNumber)) + "'";
			statement = statement + ",'" + QuoteSqlText(postalCode) + "'";
			statement = statement + ",'" + parcel + "'";
			statement = statement + ",'" + cadastralArea + "'";
			statement = statement + ")";
			if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", statement))
			{
				XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
				return false;
			}
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
			select.Skip();
		}
		select.Close();
		notice.EndWindow();
		UtilityFunctions.Functions.SQLExportDoExcel("AdresyErasDataPro", "select * from " + tableName, true);
		return true;
	}

	/// <summary>
	/// Doubles each apostrophe so the value can sit inside a single-quoted SQL literal, for example
	/// a'b becomes a''b. Null is returned unchanged, and C# concatenation turns it into an empty
	/// string.
	/// </summary>
	private static string QuoteSqlText(string value)
	{
		return value == null ? value : value.Replace("'", "''");
	}
}
