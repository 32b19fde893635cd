/*
 * Handlers for the buttons of the ParamOkno parameters dialog. One handler opens a coefficient
 * panel. Two handlers query the SQL Server sysobjects catalog through oSpojenie1 and write text
 * scripts into the G_TalmelorVzor folder, which are then opened for the user. Other handlers clear
 * '!' from a cadastre text column, or copy checkbox states into globals and stored parameters and
 * then save a changed date. Work done through oShellOkno is finished with its Commit or Rollback,
 * and most settings live in shared Functions globals.
 */
using System; 
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using XSharp;
using VO; 
using Functions = Global.Functions;

public partial class ParamOkno : DialogWindow
{

	/// <summary>
	/// Sets G_SKRATKA to empty when G_DANZNEHN is set, otherwise to the first G_PRISTUP element. It
	/// then creates a CisKoefPnl owned by this dialog, stores it in the global oMainWindow, places
	/// it at 50,50 without system menu or minimize box, and shows it. The calls are late-bound by
	/// name, so a misspelled member fails only at run time.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnKoef(params __Usual[] u) {
		if (Functions.G_DANZNEHN) {
			Functions.G_SKRATKA = "";
		}
		else {
			Functions.G_SKRATKA = (string)Functions.G_PRISTUP[0];
		}
		Functions.oMainWindow = new CisKoefPnl(this);
		XSharp.RT.Functions.IVarPut(Functions.oMainWindow, "Origin", (__Usual)new Point(50, 50));
		XSharp.RT.Functions.__InternalSend(Functions.oMainWindow, "EnableSystemMenu", (__Usual)false);
		XSharp.RT.Functions.__InternalSend(Functions.oMainWindow, "EnableMinBox", (__Usual)false);
		XSharp.RT.Functions.__InternalSend(Functions.oMainWindow, "show");
		return __Usual._NIL;
	}

	/// <summary>
	/// Builds a review list of tables not tied to the current year. Every emitted line starts with
	/// "--", so nothing in the written missing.txt runs as it stands.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnMissingTabDrop(params __Usual[] u) {
		SQLSelect oRS;
		string cSQL = "";
		string cSkript = "";
		Functions.oInfoOkno.info((__Usual)"Chýbajúce tabuľky");
		uint aj;
		__Array aTab = new __Array(new __Usual[]{});
		cSQL = "select * from " + Functions.SQL_DATABAZA + ".dbo.sysobjects ";
		// Drops names that contain G_ROK_LAST, and names found in cispristup.format for that year
		// either as written or after removing G_ROK_LAST or the listed year strings.
		cSQL = cSQL + "where name not like '%" + Functions.G_ROK_LAST + "%' ";
		cSQL = cSQL + " and name not in (select format from cispristup where a_rok='" + Functions.G_ROK_LAST + "')";
		cSQL = cSQL + " and replace(name,'" + Functions.G_ROK_LAST + "','') not in (select format from cispristup where a_rok='" + Functions.G_ROK_LAST + "')";
		cSQL = cSQL + " and replace(name,'2013','') not in (select format from cispristup where a_rok='" + Functions.G_ROK_LAST + "')";
		cSQL = cSQL + " and replace(name,'2012','') not in (select format from cispristup where a_rok='" + Functions.G_ROK_LAST + "')";
		cSQL = cSQL + " and replace(name,'2011','') not in (select format from cispristup where a_rok='" + Functions.G_ROK_LAST + "')";
		// In T-SQL LIKE, [sub_] is a character class, so this removes every name starting with s,
		// u, b or an underscore. Likewise '_' elsewhere matches any single character, so '%dt_%'
		// also excludes names like "adtx".
		cSQL = cSQL + " and name not like '[sub_]%' ";
		cSQL = cSQL + " and name not like '%dennysumar%' and name not like '%filestream%' ";
		cSQL = cSQL + " and name not in ('nedopl','penale','urok','penale1','urok1','dovpredpis','doklady','splatky','pokuty')";
		cSQL = cSQL + " and name not in ('cisnedopl','cispenale','cispristup','cisdovpredpis','cisdoklady','cispokuta','cisulic')";
		cSQL = cSQL + " and name not in ('ctkrajina','koef','dovoslob','nazku','pravna_forma','e_zurnal','email','dopparcely')";
		cSQL = cSQL + " and name not in ('fakt_adresa','kataster_ico','kniznica','kody','poznamka','preddef_posta','predpisdodokladu','pristup')";
		cSQL = cSQL + " and name not in ('program','spec_zurnal','sqfilter','tlaclib','zastupca','zmena_vlastnika','zostposta','zoznam')";
		cSQL = cSQL + " and name not in ('paramsamo','pescelkzost','psc','samo','cisverej','ciszml','evidpopl','kataster')";
		cSQL = cSQL + " and name not in ('pes_dovod_uhryz','pes_plemena','SplatkovyKalendar','cispredmet','cisrekl','doruc_rajon')";
		cSQL = cSQL + " and name not in ('ozttwrite','pes_plemena','uhrady','uhrady2012','BytStaPoz','BytStaPoz2012','urok_browser_talmelor','urok1tlac')";
		cSQL = cSQL + " and name not in ('register','regcis5','sviatky','sadzbaECB','PohladavkyQualario','StavovaZostava','ZostatkyZostava')";
		cSQL = cSQL + " and name not in ('pesidzanik','PlatobnyModul','PrenosDoUctovnictva','CelkZost')";
		cSQL = cSQL + " and name not like 'e_skratka%' and name not like 'penale_browser%' and name not like 'urok_browser%' and name not like 'p_zurnal%' ";
		cSQL = cSQL + " and name not like 'zoznam%'";
		cSQL = cSQL + " and name not like '%sys%' and name not like '%que%' ";
		cSQL = cSQL + " and name not like '%CONSTRAINT%' and name not like '%VIEW%' ";
		cSQL = cSQL + " and name not like '%COLUMN%' and name not like '%add%' ";
		cSQL = cSQL + " and name not like '%dt_%' and name not like '%PK_%' ";
		cSQL = cSQL + " and name not like '%TABLE%' and name not like '%SCHEMA%' ";
		cSQL = cSQL + " and name not like '%DOMAIN%' and name not like '%_VC_2%' ";
		cSQL = cSQL + " order by name";
		oRS = new SQLSelect(cSQL, Functions.oSpojenie1);
		oRS.Execute();
		// A failed query shows a message and ends the handler with NIL before any file is written.
		if ((bool)UTILDZN.Functions.ShowSelError_xide(false, false, oRS) == false)
		{
			oRS = null;
			UTILDZN.Functions.OZT("Chyba pri zisťovaní chýbajúcich tabuliek", "CHYBA");
			return __Usual._NIL;
		}
		while ((bool)oRS.EoF == false)
		{
			// Names are trimmed before storing, so the generated script has no padding from the
			// catalog column.
			XSharp.RT.Functions.AAdd(aTab, XSharp.Core.Functions.AllTrim((string)oRS.FIELDGET("name")));
			oRS.Skip();
		}
		oRS.Close();
		cSkript = "Scripty pre drop\r\n\r\n";
		aj = 1;
		while (aj <= XSharp.RT.Functions.Len(aTab))
		{
			// Each name gets a commented drop and a commented select for inspecting the table
			// before dropping it.
			cSkript = cSkript + "--drop table " + aTab[(int)aj - 1] + "         --select * from " + aTab[(int)aj - 1] + "\r\n";
			aj++;
		}
		// The second query adds objects whose names contain '_VC_2' to the same aTab, which still
		// holds the first result set.
		cSQL = "select * from " + Functions.SQL_DATABAZA + ".dbo.sysobjects where name like '%_VC_2%'";
		cSQL = cSQL + " and name not like '%" + Functions.G_ROK_LAST + "%' ";
		cSQL = cSQL + " and name not like '%sys%' and name not like '%que%' ";
		cSQL = cSQL + " and name not like '%CONSTRAINT%' and name not like '%VIEW%' ";
		cSQL = cSQL + " and name not like '%COLUMN%' and name not like '%add%' ";
		cSQL = cSQL + " and name not like '%dt_%' and name not like '%PK_%' ";
		cSQL = cSQL + " and name not like '%TABLE%' and name not like '%SCHEMA%' ";
		cSQL = cSQL + " and name not like '%DOMAIN%' ";
		cSQL = cSQL + " order by name";
		oRS = new SQLSelect(cSQL, Functions.oSpojenie1);
		oRS.Execute();
		if ((bool)UTILDZN.Functions.ShowSelError_xide(false, false, oRS) == false)
		{
			oRS = null;
			UTILDZN.Functions.OZT("Chyba pri zisťovaní chýbajúcich tabuliek", "CHYBA");
			return __Usual._NIL;
		}
		while ((bool)oRS.EoF == false)
		{
			XSharp.RT.Functions.AAdd(aTab, XSharp.Core.Functions.AllTrim((string)oRS.FIELDGET("name")));
			oRS.Skip();
		}
		oRS.Close();
		// cSkript restarts here, so missing.txt receives only the lines from the loop below.
		// Because aTab was not cleared, that loop covers names from both queries.
		cSkript = "Scripty pre drop\r\n\r\n";
		aj = 1;
		while (aj <= XSharp.RT.Functions.Len(aTab))
		{
			cSkript = cSkript + "--drop table " + aTab[(int)aj - 1] + "\r\n";
			aj++;
		}
		// The closing note warns that tables owned by another schema than dbo are not covered by
		// these dbo scripts.
		cSkript = cSkript + "\r\n\r\nTabuľky s iným vlastníkom ako DBO treba vymazať manuálne\r\n";
		// The file is written first, then the info window is hidden and the file is opened.
		XSharp.Core.Functions.MemoWrit(Functions.G_TalmelorVzor + "missing.txt", cSkript);
		Functions.oInfoOkno.Hide();
		UTILDZN.Functions.FileOpen(Functions.G_TalmelorVzor + "missing.txt");
		XSharp.RT.Functions.__InternalSend(Functions.oShellOkno, "Commit");
		oRS.Close();
		return this;
	}

	/// <summary>
	/// Finds objects whose names contain G_ROK_PREDCH, excluding '_VC_20' and 'PK_' patterns. For
	/// each one it writes a "select * into" line only when its current-year counterpart does not
	/// exist yet, and the result goes to selectinto.txt.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnMissingTabSelectInto(params __Usual[] u) {
		SQLSelect oRS;
		string cSQL = "";
		string cSkript = "";
		string cTab = "";
		Functions.oInfoOkno.info((__Usual)"Chýbajúce tabuľky");
		uint aj;
		__Array aTab = new __Array(new __Usual[]{});
		cSQL = "select * from " + Functions.SQL_DATABAZA + ".dbo.sysobjects ";
		cSQL = cSQL + " where name Like '%" + Functions.G_ROK_PREDCH + "%' ";
		cSQL = cSQL + " and name not like '%_VC_20%' ";
		cSQL = cSQL + " and name not like '%PK_%'";
		cSQL = cSQL + " order by name";
		oRS = new SQLSelect(cSQL, Functions.oSpojenie1);
		oRS.Execute();
		if ((bool)UTILDZN.Functions.ShowSelError_xide(false, false, oRS) == false)
		{
			oRS = null;
			UTILDZN.Functions.OZT("Chyba pri zisťovaní chýbajúcich tabuliek", "CHYBA");
			return __Usual._NIL;
		}
		while ((bool)oRS.EoF == false)
		{
			XSharp.RT.Functions.AAdd(aTab, XSharp.Core.Functions.AllTrim((string)oRS.FIELDGET("name")));
			oRS.Skip();
		}
		oRS.Close();
		cSkript = "Scripty na prenos\r\n\r\n";
		aj = 1;
		while (aj <= XSharp.RT.Functions.Len(aTab))
		{
			cTab = (string)aTab[(int)aj - 1];
			// StrTran removes every occurrence of the previous year, and the last year is then
			// appended at the end. For example, with G_ROK_PREDCH "2023" and G_ROK_LAST "2024",
			// "abc2023" becomes "abc2024", and "a2023b" becomes "ab2024".
			cTab = (XSharp.RT.Functions.StrTran(cTab, Functions.G_ROK_PREDCH, "")) + Functions.G_ROK_LAST;
			// This lookup has no database prefix, so it searches the connection's current
			// database. Quotes are doubled so a name containing an apostrophe still forms a valid
			// literal.
			cSQL = "select * from sysobjects where name='" + cTab.Replace("'", "''") + "'";
			oRS = new SQLSelect(cSQL, Functions.oSpojenie1);
			oRS.Execute();
			if ((bool)UTILDZN.Functions.ShowSelError_xide(false, false, oRS) == false)
			{
				oRS = null;
				UTILDZN.Functions.OZT("Chyba pri zisťovaní chýbajúcich tabuliek", "CHYBA");
				return __Usual._NIL;
			}
			// BoF and EoF both true means an empty result, so no table with the derived name
			// exists. Only then is a copy from the older table emitted.
			if ((bool)oRS.BoF == true && (bool)oRS.EoF == true)
			{
				cSkript = cSkript + "select * into  dbo." + cTab + " from " + aTab[(int)aj - 1] + "\r\n";
			}
			oRS.Close();
			aj++;
		}
		XSharp.Core.Functions.MemoWrit(Functions.G_TalmelorVzor + "selectinto.txt", cSkript);
		UTILDZN.Functions.FileOpen(Functions.G_TalmelorVzor + "selectinto.txt");
		XSharp.RT.Functions.__InternalSend(Functions.oShellOkno, "Commit");
		oRS.Close();
		return this;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNavrat(params __Usual[] u) {
		// Closes the dialog without applying any of its settings.
		this.EndDialog();
		return this;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnObnovKataster(params __Usual[] u) {
		string cSQL = "";
		cSQL = "update samo set IKNText=Replace(IKNText,'!','')";
		bool lOK = (bool)XSharp.RT.Functions.__InternalSend(this.Owner, "StmtExec", (__Usual)cSQL);
		if (lOK == false)
		{
			XSharp.RT.Functions.__InternalSend(Functions.oShellOkno, "Rollback");
			return __Usual._NIL;
		}
		XSharp.RT.Functions.__InternalSend(Functions.oShellOkno, "Commit");
		UTILDZN.Functions.OZT("Upozornenie", "Práca s katastrom bola obnovená (je nutné vypnúť a reštartovať program)");
		return __Usual._NIL;
	}

	/// <summary>
	/// Applies each checkbox. Most settings are both stored with WriteParamMem and mirrored in a
	/// global; GZapniOZTT, PAR_CPREPOCET, PAR_PRENOS_FILTRA and PAR_KOPIA_POPLATNIKA are only set
	/// as globals here.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnOK(params __Usual[] u) {
		bool lFORSel;
		bool lOK;
		string cSQL = "";
		lFORSel = (bool)oDCchkBezDiakrit.Value;
		if ((bool)oDCchkPriamy.Value)
		{
			// In read-only mode a checked direct-write box only produces a message; both the
			// stored parameter and G_PRIAMY_ZAPIS keep their previous values.
			if (Functions.G_IbaCitanie)
			{
				UTILDZN.Functions.OZT("Priamy zápis", "Priamy zápis je v režime Iba čítanie blokovaný");
		
			}
		else
			{
				UTILDZN.Functions.WriteParamMem(Functions.PAR_PRIAMY, true);
				Functions.G_PRIAMY_ZAPIS = true;
			}
		
		}
		else
		{
			UTILDZN.Functions.WriteParamMem(Functions.PAR_PRIAMY, false);
			Functions.G_PRIAMY_ZAPIS = false;
		}
		if ((bool)GenerateReportCheck.Value)
		{
			UTILDZN.Functions.WriteParamMem(Functions.PAR_GENRPT, true);
			Functions.G_PAR_GENRPT = true;
		}
		else
		{
			UTILDZN.Functions.WriteParamMem(Functions.PAR_GENRPT, false);
			Functions.G_PAR_GENRPT = false;
		}
		if ((bool)EnableOzttCheck.Value)
		{
			Functions.GZapniOZTT = true;
		}
		else
		{
			Functions.GZapniOZTT = false;
		}
		if ((bool)oDCchkeurodual.Value)
		{
			UTILDZN.Functions.WriteParamMem(Functions.PAR_EURODUAL, true);
			Functions.GEuro = true;
		}
		else
		{
			UTILDZN.Functions.WriteParamMem(Functions.PAR_EURODUAL, false);
			Functions.GEuro = false;
		}
		if ((bool)oDCchkKontrolaPrenosu.Value)
		{
			UTILDZN.Functions.WriteParamMem(Functions.PAR_KONTROLA_PRENOSU, true);
			Functions.GKontrolaPrenosuNedoplatkov = true;
		}
		else
		{
			UTILDZN.Functions.WriteParamMem(Functions.PAR_KONTROLA_PRENOSU, false);
			Functions.GKontrolaPrenosuNedoplatkov = false;
		}
		// The stored parameter is a bool while the global is numeric: checked gives G_TYP 1,
		// unchecked gives 2.
		if ((bool)oCCchktyp1.Value)
		{
			UTILDZN.Functions.WriteParamMem(Functions.PAR_TYPVYMER, true);
			Functions.G_TYP = 1;
		}
		else
		{
			UTILDZN.Functions.WriteParamMem(Functions.PAR_TYPVYMER, false);
			Functions.G_TYP = 2;
		}
		if ((bool)oCCCPrepEnable.Value)
		{
			// As with direct write, read-only mode blocks turning on the total recalculation and
			// leaves PAR_CPREPOCET unchanged.
			if (Functions.G_IbaCitanie)
			{
				UTILDZN.Functions.OZT("Celkový prepočet", "Celkový prepočet je v režime Iba čítanie blokovaný");
			}
			else
			{
				Functions.PAR_CPREPOCET = true;
			}
		
		}
		else
		{
			Functions.PAR_CPREPOCET = false;
		}
		if ((bool)oCCPrenosFiltraEnable.Value)
		{
			Functions.PAR_PRENOS_FILTRA = true;
		}
		else
		{
			Functions.PAR_PRENOS_FILTRA = false;
		}
		if ((bool)oCCCKopiaEnable.Value)
		{
			Functions.PAR_KOPIA_POPLATNIKA = true;
		}
		else
		{
			Functions.PAR_KOPIA_POPLATNIKA = false;
		}
		// The new password is processed only when its field is enabled, and this happens before
		// the dialog closes.
		if ((bool)oDCNewHeslo.IsEnabled())
		{
			this.btnOKNewHeslo();
		}
		// The dialog ends before the date update, but its control values are still read
		// afterwards.
		this.EndDialog();
		if (Functions.G_DANZNEHN == false)
		{
			// The date is saved only when G_DANZNEHN is false, the field is not empty, and the
			// value differs from G_DATUM_SANKCNY_UROK.
			if (XSharp.RT.Functions.Empty(oDCdatum_su.Value) == false)
			{
				if (oDCdatum_su.Value != Functions.G_DATUM_SANKCNY_UROK)
				{
					// The update applies to cispristup rows matching G_RokPodmienka and the first
					// G_FORMAT_BEZ_ROK entry, with quotes in the date doubled.
					cSQL = "update cispristup set datum_su='" + ((string)oDCdatum_su.Value).Replace("'", "''") + "' where " + Functions.G_RokPodmienka + " and FORmat='" + (string)Functions.G_FORMAT_BEZ_ROK[0] + "'";
					lOK = (bool)XSharp.RT.Functions.__InternalSend(Functions.oShellOkno, "StmtExec", (__Usual)cSQL);
					if (lOK == false)
					{
						// On failure the transaction is rolled back and the global keeps the old
						// date.
						XSharp.RT.Functions.__InternalSend(Functions.oShellOkno, "Rollback");
						return __Usual._NIL;
					}
					XSharp.RT.Functions.__InternalSend(Functions.oShellOkno, "Commit");
					// The global is updated only after commit, so pressing OK again with the same
					// date causes no second write.
					Functions.G_DATUM_SANKCNY_UROK = (string)oDCdatum_su.Value;
				}
			
			}
		}
		return this;
	}

}
