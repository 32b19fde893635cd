/*
 * Shows the overall assessment table named by Global.Functions.G_VYMERC in a browse sub-window,
 * with column totals and a balance, and lets the user rebuild that table for a date range or with
 * restricting flags. PostInit builds the row query from the global filters and order and binds it
 * to the sub-window. It then fills the total fields from a second, aggregate query. Rebuilding,
 * filtering, indexing and checkbox clicks do not refresh in place: on success each one ends this
 * window and constructs a fresh WinVymer, stored in Global.Functions.oVymerOkno, so every data
 * change passes through PostInit again. Dates, filters, order and the FORMATNAME marker are shared
 * through Global.Functions, and StavRiadok needs the caption to keep a bracketed part.
 */
using XSharp;
using VO;
using RtF = XSharp.RT.Functions;
using CoreF = XSharp.Core.Functions;

public partial class WinVymer : DataWindow
{
	protected PushButton oCCbtnUhrady;
	protected PushButton oCCbtnDoklady;
	protected FixedText oDCtheFixedText4;
	protected SingleLineEdit oDCVSaldo;
	protected PushButton oCCbtnPenale;
	protected PushButton oCCbtnPokuta;
	protected PushButton oCCbtnSplatky;
	protected PushButton oCCbtnNedopl;
	protected SingleLineEdit oDCdan;
	protected SingleLineEdit oDCpenale;
	protected SingleLineEdit oDCpokuta;
	protected SingleLineEdit oDCnedopl;
	protected SingleLineEdit oDCdovpredpis;
	protected SingleLineEdit oDCuhradene;
	protected SingleLineEdit oDCsaldo;
	protected SingleLineEdit oDCurok;
	protected PushButton oCCbtnUrok;
	protected PushButton oCCbtnDovpredpis;
	protected FixedText oDCtheFixedText5;
	protected SingleLineEdit oDCid_mcasti;
	protected FixedText oDCtxtid_mcasti;
	/// <summary>
	/// The five iba checkboxes below are shown only for the "Dralatix" version (see PostInit).
	/// ButtonClick reads them into a token string and copies their state onto the rebuilt window.
	/// </summary>
	protected CheckBox oDCchkNenuloveSaldo;
	protected CheckBox oDCchkAktualizovanyVymer;
	protected CheckBox oDCchkibaUrok;
	protected CheckBox oDCchkibaSankcnyUrok;
	protected CheckBox oDCchkibaPredpis;
	protected CheckBox oDCchkibaPokuty;
	protected CheckBox oDCchkibaDovPredpis;
	protected GroupBox oDCGroupBoxIba;
	protected PushButton oCCbtnAktual;
	/// <summary>
	/// Browse sub-window. Its Server is the SQLSelect bound in PostInit, and its Browser gets focus
	/// before every navigation or search call. The button handlers read the current row's rodcis
	/// from it.
	/// </summary>
	protected VymerSubOkno oSFVymerSubOkno;

	protected string IbaPrefix;

	/// <summary>
	/// Asks for a date range, rebuilds the assessment data either for the whole year or up to a
	/// date, and then replaces this window with a fresh one. The branch depends on
	/// G_IbaCitanie_kody, G_DANZNEHN, G_VYMERSQL, G_ROK and G_VERSION.
	/// </summary>
	public virtual __Usual btnAktual(params __Usual[] x)
	{
		__Date datumOd = default(__Date), datumDo = default(__Date);
		bool kDatumu, lVymerAkt;
		string cStav;

		// Cleared first, so it only holds the to-date text when one of the dated report branches
		// below succeeds.
		Global.Functions.CLIP_DIALOG2 = "";

		// priprav datum
		Global.Functions.G_DATUMOD = RtF.CToD("01.01." + Global.Functions.G_ROK);

		// The default range runs from the start of G_ROK either to the end of that year (past
		// years) or to today. For example, with G_ROK "2023" and today in 2024 the range is
		// 01.01.2023–31.12.2023. With G_ROK equal to the current year it ends today.
		if (RtF.Val(Global.Functions.G_ROK) < RtF.Year(RtF.Today()))
			Global.Functions.G_DATUMDO = RtF.CToD("31.12." + Global.Functions.G_ROK);
		else
			Global.Functions.G_DATUMDO = RtF.Today();

		// The dialog is seeded with the default range through NaplnOdDo. After show returns, the
		// chosen range is read back from the globals, and the option flags are read from the
		// dialog's e_ fields.
		var dialogOdDo = new DialogOdDo(new __Usual(this), "Celkový výmer");
		RtF.Send(new __Usual(dialogOdDo), "NaplnOdDo", Global.Functions.G_DATUMOD, Global.Functions.G_DATUMDO);
		RtF.Send(new __Usual(dialogOdDo), "show");

		// When G_DATUMOD comes back as 01.01.2099, both dates are cleared and the method returns
		// false before any data is touched, leaving this window as it was.
		if (Global.Functions.G_DATUMOD == RtF.CToD("01.01.2099"))
		{
			Global.Functions.G_DATUMOD = RtF.CToD("");
			Global.Functions.G_DATUMDO = RtF.CToD("");
			return false;
		}

		lVymerAkt = (bool)RtF.IVarGet(dialogOdDo, "e_aktualny");

		// An empty to-date means an undated rebuild. kDatumu stays false and datumOd/datumDo keep
		// their default values, which the debug line and NastavShellCaption then receive.
		if (Global.Functions.G_DATUMDO == RtF.CToD(""))
		{
			kDatumu = false;
		}
		else
		{
			datumOd = Global.Functions.G_DATUMOD;
			datumDo = Global.Functions.G_DATUMDO;
			kDatumu = true;
		}

		AssessmentUtils.Functions.debugwrite(1, "DEBUG_CELKOVÝ_VÝMER", "btnAktual", "tlačítko Aktualizuj k dátumu", RtF.DToC(datumDo));

		// Read-only codes branch. When G_VYMERSQL is set, nothing is rebuilt here, but the window
		// is still recreated below. Unlike the other branch, this one leaves G_DATUMOD/G_DATUMDO
		// set, so StavRiadok later shows Od/Do in the caption.
		if (Global.Functions.G_IbaCitanie_kody && !Global.Functions.G_DANZNEHN)
		{
			if (!Global.Functions.G_VYMERSQL)
			{
				if (Global.Functions.G_DATUMDO == RtF.CToD(""))
				{
					EVIDPOPL.Functions.AktCitajVymer(lVymerAkt);
				}
				else
				{
					AssessmentUtils.Functions.CreateVymer(true);
					TALMELOR.Functions.StavovaZostava(true, "celkový výmer", lVymerAkt, __Usual._NIL, true);

					// A correlated update that copies tmst from evidpopl into each row of the
					// assessment table with the same rodcis. Under standard SQL, rows with no
					// matching rodcis get NULL.
					cStav = "update " + Global.Functions.G_VYMERC + " set tmst=(select tmst from evidpopl where rodcis=" + Global.Functions.G_VYMERC + ".rodcis)";

					// If the update fails, the work is rolled back and the method returns without
					// recreating the window. The old window stays open on the old data.
					if (!(bool)RtF.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cStav))
					{
						RtF.Send(new __Usual(Global.Functions.oShellOkno), "Rollback");
						return __Usual._NIL;
					}
					RtF.Send(new __Usual(Global.Functions.oShellOkno), "Commit");
				}
			}
		}
		else
		{
			if (Global.Functions.G_DATUMDO == RtF.CToD(""))
			{
				// Undated rebuild. From 2013 on with G_DANZNEHN the Dzn2013 variant is used,
				// otherwise the general one. Both receive the dialog's e_ibadan and four
				// e_checkspl flags.
				if (RtF.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
				{
					AssessmentUtils.Functions.AktualizujVymerDzn2013(lVymerAkt, RtF.IVarGet(dialogOdDo, "e_ibadan"), RtF.IVarGet(dialogOdDo, "e_checkspl1"), RtF.IVarGet(dialogOdDo, "e_checkspl2"), RtF.IVarGet(dialogOdDo, "e_checkspl3"), RtF.IVarGet(dialogOdDo, "e_checkspl4"));
				}
				else
				{
					AssessmentUtils.Functions.AktualizujVymer(lVymerAkt, RtF.IVarGet(dialogOdDo, "e_ibadan"), RtF.IVarGet(dialogOdDo, "e_checkspl1"), RtF.IVarGet(dialogOdDo, "e_checkspl2"), RtF.IVarGet(dialogOdDo, "e_checkspl3"), RtF.IVarGet(dialogOdDo, "e_checkspl4"));
				}
			}
			else
			{
				// Dated rebuild: CreateVymer(true) runs first, and then a state report is built up
				// to G_DATUMDO. For G_ROK 2017 or later with version "TorteNor", the plain
				// StavovaZostava is used when G_DANZNEHN is off and the first G_FORMAT_BEZ_ROK
				// entry is "JASLE" or "OPATRUJ". Otherwise the Dzn2013 report is used.
				AssessmentUtils.Functions.CreateVymer(true);
				if (RtF.Val(Global.Functions.G_ROK) >= 2017 && RtF.__StringEquals(Global.Functions.G_VERSION, "TorteNor"))
				{
					if (!Global.Functions.G_DANZNEHN && (__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "JASLE") || __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "OPATRUJ")))
					{
						AssessmentUtils.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "pred StavovaZostava JASLE/OPATRUJ", "Call from Aktualizácia k dátumu", RtF.DToC(datumDo));
						TALMELOR.Functions.StavovaZostava(true, "celkový výmer", lVymerAkt, __Usual._NIL, true);
					}
					else
					{
						AssessmentUtils.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "TorteNor pred StavovaZostavaDzn2013", "Call from Aktualizácia k dátumu", RtF.DToC(datumDo));
						TALMELOR.Functions.StavovaZostavaDzn2013(true, "celkový výmer", lVymerAkt, __Usual._NIL, true);
					}
					Global.Functions.CLIP_DIALOG2 = RtF.DToC(Global.Functions.G_DATUMDO);
				}
				else
				{
					// Outside the TorteNor case the choice follows the same 2013/G_DANZNEHN rule
					// as the undated rebuild.
					if (RtF.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
					{
						AssessmentUtils.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "pred StavovaZostavaDzn2013 DANZNEHN ", "Call from Aktualizácia k dátumu", RtF.DToC(datumDo));
						TALMELOR.Functions.StavovaZostavaDzn2013(true, "celkový výmer", lVymerAkt, __Usual._NIL, true);
						Global.Functions.CLIP_DIALOG2 = RtF.DToC(Global.Functions.G_DATUMDO);
					}
					else
					{
						AssessmentUtils.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "pred StavovaZostava Poplatky", "Call from Aktualizácia k dátumu", RtF.DToC(datumDo));
						TALMELOR.Functions.StavovaZostava(true, "celkový výmer", lVymerAkt, __Usual._NIL, true);
						Global.Functions.CLIP_DIALOG2 = RtF.DToC(Global.Functions.G_DATUMDO);
					}
				}

				// This is the same tmst copy and commit/rollback sequence as in the read-only
				// branch. On failure the dates stay set and this window stays open.
				cStav = "update " + Global.Functions.G_VYMERC + " set tmst=(select tmst from evidpopl where rodcis=" + Global.Functions.G_VYMERC + ".rodcis)";

				if (!(bool)RtF.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cStav))
				{
					RtF.Send(new __Usual(Global.Functions.oShellOkno), "Rollback");
					return __Usual._NIL;
				}
				RtF.Send(new __Usual(Global.Functions.oShellOkno), "Commit");
			}

			// The dates are cleared only after a successful rebuild in this branch, so the new
			// window's caption shows no Od/Do.
			Global.Functions.G_DATUMOD = RtF.CToD("");
			Global.Functions.G_DATUMDO = RtF.CToD("");
		}

		// The window is replaced rather than refreshed, so PostInit of the new instance re-reads
		// the rebuilt table and totals. The caption must keep its brackets, because StavRiadok
		// warns and stops without them.
		EndWindow(true);
		Global.Functions.oVymerOkno = new WinVymer(new __Usual(Global.Functions.oShellOkno));
		RtF.IVarPut(Global.Functions.oVymerOkno, "Caption", "[Celkový výmer]");
		RtF.IVarPut(Global.Functions.oVymerOkno, "Size", new __Usual(Global.Functions.G_POPL_SIZE));
		RtF.IVarPut(Global.Functions.oVymerOkno, "Origin", new __Usual(new Point(1, 1)));
		RtF.Send(new __Usual(Global.Functions.oVymerOkno), "Show");
		RtF.Send(new __Usual(Global.Functions.oVymerOkno), "StavRiadok");
		// After a dated rebuild, the nonzero-balance checkbox is hidden and the updated-assessment
		// checkbox is disabled on the new window.
		if (kDatumu)
		{
			RtF.Send(new __Usual(Global.Functions.oVymerOkno), "Hidechk");
		}
		if (lVymerAkt)
			RtF.IVarPut(Global.Functions.oVymerOkno, "chkAktualizovanyVymer", true);
		else
			RtF.IVarPut(Global.Functions.oVymerOkno, "chkAktualizovanyVymer", false);

		// The dialog is read here after the new window is shown, so its option flags are passed on
		// to the shell caption together with the range.
		EVIDPOPL.Functions.NastavShellCaption(kDatumu, lVymerAkt, datumOd, datumDo, RtF.IVarGet(dialogOdDo, "e_ibadan"), RtF.IVarGet(dialogOdDo, "e_checkspl1"), RtF.IVarGet(dialogOdDo, "e_checkspl2"), RtF.IVarGet(dialogOdDo, "e_checkspl3"), RtF.IVarGet(dialogOdDo, "e_checkspl4"));
		return __Usual._NIL;
	}

	/// <summary>
	/// Called on the new window after a dated rebuild.
	/// </summary>
	public virtual __Usual Hidechk(params __Usual[] x)
	{
		oDCchkNenuloveSaldo.Hide();
		oDCchkAktualizovanyVymer.Disable();
		return new __Usual(this);
	}

	/// <summary>
	/// Runs the shared filter dialog for the sub-window. Only when that returns true does it
	/// rebuild this window under the shell info message, with the system menu and minimize box
	/// disabled.
	/// </summary>
	public virtual __Usual _Filter(params __Usual[] x)
	{
		RtF.Send(oSFVymerSubOkno.Browser, "SetFocus");
		if ((bool)AssessmentUtils.Functions._Filter(this.Caption, __Usual._NIL, __Usual._NIL, new __Usual(oSFVymerSubOkno)))
		{
			EndWindow(true);
			Global.Functions.oVymerOkno = null;
			Global.Functions.FORMATNAME = "C_VYMER";
			// When the filter is being cancelled and the register statement EvidStmt refers to the
			// assessment table, the register window is reopened before the assessment window is
			// recreated.
			if (Global.Functions.PodmFilter == "_Zrus_filter" && CoreF.At(Global.Functions.G_VYMERC, Global.Functions.EvidStmt) != 0)
			{
				EVIDPOPL.Functions.OpenEvidOkno();
			}
			Global.Functions.oInfoOkno.info("Celkový výmer", "Vytváram filter");
			// The new window reuses this window's owner, unlike the rebuilds in btnAktual and
			// ButtonClick, which use the shell window.
			Global.Functions.oVymerOkno = new WinVymer(this.Owner);
			RtF.IVarPut(Global.Functions.oVymerOkno, "Caption", "[Celkový výmer]");
			RtF.IVarPut(Global.Functions.oVymerOkno, "Size", new __Usual(Global.Functions.G_POPL_SIZE));
			RtF.IVarPut(Global.Functions.oVymerOkno, "Origin", new __Usual(new Point(1, 1)));
			RtF.Send(new __Usual(Global.Functions.oVymerOkno), "EnableSystemMenu", false);
			RtF.Send(new __Usual(Global.Functions.oVymerOkno), "EnableMinBox", false);
			Global.Functions.oInfoOkno.Hide();
			RtF.Send(new __Usual(Global.Functions.oVymerOkno), "show");
			RtF.Send(new __Usual(Global.Functions.oVymerOkno), "StavRiadok");
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Searches through the sub-window's server, then calls StavRiadok so the caption shows the
	/// record reached.
	/// </summary>
	public virtual __Usual _Hľadaj(params __Usual[] x)
	{
		RtF.Send(oSFVymerSubOkno.Browser, "SetFocus");
		AssessmentUtils.Functions._Hladaj(new __Usual(oSFVymerSubOkno), oSFVymerSubOkno.Server);
		StavRiadok();
		return new __Usual(this);
	}

	/// <summary>
	/// Same rebuild sequence as _Filter, but driven by the shared index dialog and without
	/// reopening the register window.
	/// </summary>
	public virtual __Usual _Index(params __Usual[] x)
	{
		RtF.Send(oSFVymerSubOkno.Browser, "SetFocus");
		if ((bool)AssessmentUtils.Functions.F_Index(this.Caption, new __Usual(oSFVymerSubOkno)))
		{
			EndWindow(true);
			Global.Functions.oVymerOkno = null;
			Global.Functions.FORMATNAME = "C_VYMER";
			Global.Functions.oInfoOkno.info("Celkový výmer", "Vytváram index");
			Global.Functions.oVymerOkno = new WinVymer(this.Owner);
			RtF.IVarPut(Global.Functions.oVymerOkno, "Caption", "[Celkový výmer]");
			RtF.IVarPut(Global.Functions.oVymerOkno, "Size", new __Usual(Global.Functions.G_POPL_SIZE));
			RtF.IVarPut(Global.Functions.oVymerOkno, "Origin", new __Usual(new Point(1, 1)));
			RtF.Send(new __Usual(Global.Functions.oVymerOkno), "EnableSystemMenu", false);
			RtF.Send(new __Usual(Global.Functions.oVymerOkno), "EnableMinBox", false);
			Global.Functions.oInfoOkno.Hide();
			RtF.Send(new __Usual(Global.Functions.oVymerOkno), "show");
			RtF.Send(new __Usual(Global.Functions.oVymerOkno), "StavRiadok");
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Returns to the taxpayer register. If an assessment filter is active, the user may carry it
	/// over as a subquery on rodcis. For example, VymercFilter "saldo&gt;0" becomes EvidFilter "
	/// rodcis In(select rodcis from &lt;table&gt; where saldo&gt;0)".
	/// </summary>
	public virtual __Usual _Návrat(params __Usual[] x)
	{
		Global.Functions.FORMATNAME = "EVIDPOPL";
		Global.Functions.pFokusMenoDBFPrem = "RODCIS";
		AssessmentUtils.Functions.InfoDokladyShow();
		if (RtF.Len(Global.Functions.VymercFilter) != 0)
		{
			// The window is hidden before the question. If the user accepts, the method returns
			// right after opening the register window and skips the teardown steps below.
			RtF.Send(new __Usual(Global.Functions.oVymerOkno), "hide");
			if ((bool)AssessmentUtils.Functions.OznamOtazka("Prenos filtra", "Chceš preniesť filter z Celkového výmeru do Evidencie poplatníkov ?"))
			{
				Global.Functions.EvidFilter = " rodcis In(select rodcis from " + Global.Functions.G_VYMERC + " where " + Global.Functions.VymercFilter + ")";
				Global.Functions.VymercFilter = "";
				EVIDPOPL.Functions.OpenEvidOkno();
				return new __Usual(this);
			}
			// When the user declines, the assessment filter is dropped and the normal teardown
			// continues.
			Global.Functions.VymercFilter = "";
		}
		// Teardown: resets the shell caption and the saved order, ends the window and clears the
		// global reference. It then asks the register windows to recompute rights and enabled
		// state and to restore focus to the saved field.
		EVIDPOPL.Functions.NastavShellCaption(false, false);
		Global.Functions.SQL_VYMERORDER = "";
		EndWindow(true);
		Global.Functions.oVymerOkno = null;
		RtF.Send(new __Usual(Global.Functions.oEvidOknoBr), "NastavPrav");
		RtF.Send(new __Usual(Global.Functions.oEvidOkno), "EnabDisEvidOkno");

		RtF.Send(new __Usual(Global.Functions.oEvidOkno), "NastavFocus", Global.Functions.G_FOCUS_EVIDPOPL);
		return new __Usual(this);
	}

	/// <summary>
	/// Continues the last search and then refreshes the caption's record position.
	/// </summary>
	public virtual __Usual _Pokračuj(params __Usual[] x)
	{
		RtF.Send(oSFVymerSubOkno.Browser, "SetFocus");
		AssessmentUtils.Functions._Pokračuj(new __Usual(oSFVymerSubOkno));
		StavRiadok();
		return new __Usual(this);
	}

	public virtual __Usual _Tlač(params __Usual[] x)
	{
		// u evidencie sa zvykne opravovat (prehlada) ale u vymeru a uhr fyz os sa vzdy tlaci
		Global.Functions.G_TLACOPRAVA = false;
		// Hands this caption and the sub-window to the shared SQL print routine.
		TALMELOR.Functions.OpenTalmelorSQL(this.Caption, new __Usual(oSFVymerSubOkno));
		return new __Usual(this);
	}

	/// <summary>
	/// Each detail button opens the helper SQL view for the current row's rodcis. The second
	/// argument selects which detail set is shown.
	/// </summary>
	public virtual __Usual btnDoklady(params __Usual[] x)
	{
		POMOCNE.Functions.OpenPomSQL(oSFVymerSubOkno.rodcis, "doklady");
		return new __Usual(this);
	}

	public virtual __Usual btnDovpredpis(params __Usual[] x)
	{
		POMOCNE.Functions.OpenPomSQL(oSFVymerSubOkno.rodcis, "dovpredpis");
		return new __Usual(this);
	}

	public virtual __Usual btnNedopl(params __Usual[] x)
	{
		POMOCNE.Functions.OpenPomSQL(oSFVymerSubOkno.rodcis, "nedopl");
		return new __Usual(this);
	}

	public virtual __Usual btnPenale(params __Usual[] x)
	{
		// GPenale1 switches to the "penale1" variant of the penalty detail.
		if (Global.Functions.GPenale1)
			POMOCNE.Functions.OpenPomSQL(oSFVymerSubOkno.rodcis, "penale1");
		else
			POMOCNE.Functions.OpenPomSQL(oSFVymerSubOkno.rodcis, "penale");
		return __Usual._NIL;
	}

	public virtual __Usual btnPokuta(params __Usual[] x)
	{
		POMOCNE.Functions.OpenPomSQL(oSFVymerSubOkno.rodcis, "pokuty");
		return new __Usual(this);
	}

	public virtual __Usual btnSplatky(params __Usual[] x)
	{
		POMOCNE.Functions.OpenPomSQL(oSFVymerSubOkno.rodcis, "splatky");
		return new __Usual(this);
	}

	public virtual __Usual btnUHrady(params __Usual[] x)
	{
		POMOCNE.Functions.OpenPomSQL(oSFVymerSubOkno.rodcis, "uhrady");
		return new __Usual(this);
	}

	public virtual __Usual btnUrok(params __Usual[] x)
	{
		// GUrok1 switches to the "urok1" variant of the interest detail.
		POMOCNE.Functions.OpenPomSQL(oSFVymerSubOkno.rodcis, !Global.Functions.GUrok1 ? "urok" : "urok1");
		return new __Usual(this);
	}

	/// <summary>
	/// After the base handler runs, this reruns the assessment update using the current checkboxes.
	/// On success it rebuilds the window and carries the checkbox states over to the new one.
	/// </summary>
	public override __Usual ButtonClick(params __Usual[] x)
	{
		__Usual oControlEvent = (x != null && x.Length >= 1) ? x[0] : __Usual._NIL;
		string i;
		bool lazklad;
		bool laktualizovanyVymer;
		bool lneNulove;

		base.ButtonClick(oControlEvent);
		// The checked iba boxes are joined into one token string. For example, interest and fines
		// checked gives "ibaUrokibaPokuty". The update routine receives this string, and the At()
		// checks below decode it again.
		i = "";
		if ((bool)oDCchkibaUrok.Value)
			i = i + "ibaUrok";
		if ((bool)oDCchkibaSankcnyUrok.Value)
			i = i + "ibaSankcnyUrok";
		if ((bool)oDCchkibaPokuty.Value)
			i = i + "ibaPokuty";
		if ((bool)oDCchkibaPredpis.Value)
			i = i + "ibaPredpis";
		if ((bool)oDCchkibaDovPredpis.Value)
			i = i + "ibaDovPredpis";

		if ((bool)oDCchkAktualizovanyVymer.Value)
			laktualizovanyVymer = true;
		else
			laktualizovanyVymer = false;
		if ((bool)oDCchkNenuloveSaldo.Value)
			lneNulove = true;
		else
			lneNulove = false;

		// The same 2013/G_DANZNEHN rule as in btnAktual picks the update variant. The dialog flag
		// slots are NIL here, followed by the nonzero-balance flag and the token string.
		if (RtF.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
			lazklad = (bool)AssessmentUtils.Functions.AktualizujVymerDzn2013(laktualizovanyVymer, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, lneNulove, i);
		else
			lazklad = (bool)AssessmentUtils.Functions.AktualizujVymer(laktualizovanyVymer, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, lneNulove, i);

		if (lazklad)
		{
			EndWindow(true);
			Global.Functions.oVymerOkno = new WinVymer(new __Usual(Global.Functions.oShellOkno));

			// "NULL_OBJECT" is the marker PostInit sets when its main select fails. In that case
			// the new window is dropped and nothing more is done.
			if (RtF.__StringEquals(Global.Functions.FORMATNAME, "NULL_OBJECT"))
			{
				Global.Functions.oVymerOkno = null;
				return __Usual._NIL;
			}

			RtF.IVarPut(Global.Functions.oVymerOkno, "Caption", "[Celkový výmer]");
			RtF.IVarPut(Global.Functions.oVymerOkno, "Size", new __Usual(Global.Functions.G_POPL_SIZE));
			RtF.IVarPut(Global.Functions.oVymerOkno, "Origin", new __Usual(new Point(1, 1)));
			RtF.Send(new __Usual(Global.Functions.oVymerOkno), "Show");
			RtF.Send(new __Usual(Global.Functions.oVymerOkno), "StavRiadok");
		}
		// Reads this ended window's own checkboxes and writes their state onto the new window. The
		// iba boxes are cleared first, and then only those whose token is in i are set again.
		if (lazklad)
		{
			if ((bool)oDCchkNenuloveSaldo.Value)
				RtF.IVarPut(Global.Functions.oVymerOkno, "chknenulovesaldo", true);
			else
				RtF.IVarPut(Global.Functions.oVymerOkno, "chknenulovesaldo", false);
			if ((bool)oDCchkAktualizovanyVymer.Value)
				RtF.IVarPut(Global.Functions.oVymerOkno, "chkAktualizovanyVymer", true);
			else
				RtF.IVarPut(Global.Functions.oVymerOkno, "chkAktualizovanyVymer", false);
			RtF.IVarPut(Global.Functions.oVymerOkno, "chkibaUrok", false);
			RtF.IVarPut(Global.Functions.oVymerOkno, "chkibaSankcnyUrok", false);
			RtF.IVarPut(Global.Functions.oVymerOkno, "chkibaPokuty", false);
			RtF.IVarPut(Global.Functions.oVymerOkno, "chkibaPredpis", false);
			RtF.IVarPut(Global.Functions.oVymerOkno, "chkibaDovPredpis", false);
			// Any active iba restriction also disables the updated-assessment checkbox on the new
			// window.
			if (CoreF.At("ibaUrok", i) != 0)
			{
				RtF.IVarPut(Global.Functions.oVymerOkno, "chkibaUrok", true);
				RtF.Send(new __Usual(Global.Functions.oVymerOkno), "DisableChk");
			}
			if (CoreF.At("ibaSankcnyUrok", i) != 0)
			{
				RtF.IVarPut(Global.Functions.oVymerOkno, "chkibaSankcnyUrok", true);
				RtF.Send(new __Usual(Global.Functions.oVymerOkno), "DisableChk");
			}
			if (CoreF.At("ibaPokuty", i) != 0)
			{
				RtF.IVarPut(Global.Functions.oVymerOkno, "chkibaPokuty", true);
				RtF.Send(new __Usual(Global.Functions.oVymerOkno), "DisableChk");
			}
			if (CoreF.At("ibaPredpis", i) != 0)
			{
				RtF.IVarPut(Global.Functions.oVymerOkno, "chkibaPredpis", true);
				RtF.Send(new __Usual(Global.Functions.oVymerOkno), "DisableChk");
			}
			if (CoreF.At("ibaDovPredpis", i) != 0)
			{
				RtF.IVarPut(Global.Functions.oVymerOkno, "chkibaDovPredpis", true);
				RtF.Send(new __Usual(Global.Functions.oVymerOkno), "DisableChk");
			}
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Shows the id_mcasti field and its label, which start hidden.
	/// </summary>
	public virtual __Usual ShowMcastiFields(params __Usual[] x)
	{
		oDCid_mcasti.Show();
		oDCtxtid_mcasti.Show();
		return new __Usual(this);
	}

	public virtual __Usual DisableChk(params __Usual[] x)
	{
		oDCchkAktualizovanyVymer.Disable();
		return new __Usual(this);
	}

	/// <summary>
	/// Each navigation method focuses the browser, moves the server and then calls StavRiadok, so
	/// the caption's record number follows the cursor.
	/// </summary>
	public override __Usual GoBottom(params __Usual[] x)
	{
		RtF.Send(oSFVymerSubOkno.Browser, "SetFocus");
		RtF.Send(oSFVymerSubOkno.Server, "GoBottom");
		StavRiadok();
		return new __Usual(this);
	}

	public override __Usual GoTop(params __Usual[] x)
	{
		RtF.Send(oSFVymerSubOkno.Browser, "SetFocus");
		RtF.Send(oSFVymerSubOkno.Server, "GoTop");
		StavRiadok();
		return new __Usual(this);
	}

	/// <summary>
	/// Binds the sub-window to the row query and fills the total fields. On a failed select it sets
	/// FORMATNAME to "NULL_OBJECT" and returns a null object, which ButtonClick checks for.
	/// </summary>
	public override __Usual PostInit(params __Usual[] x)
	{
		string cstat = "", cview = "", ci_order = "";
		SQLSelect oSCVymer, oSCVymerC;

		RtF.Send(oSFVymerSubOkno.Browser, "SetStandardStyle", 0);

		// With an assessment filter active, the rebuild button is hidden.
		if (RtF.Len(Global.Functions.VymercFilter) != 0)
		{
			oCCbtnAktual.Hide();
		}
		if (RtF.__StringEquals(Global.Functions.G_VERSION, "Dralatix"))
		{
			oDCGroupBoxIba.Show();

			oDCchkibaUrok.Show();
			oDCchkibaSankcnyUrok.Show();
			oDCchkibaPokuty.Show();
			oDCchkibaPredpis.Show();
			oDCchkibaDovPredpis.Show();
		}
		// The order comes first from the saved SQL_VYMERORDER. When that is empty and PAR_INDEX is
		// "priezv", rows are ordered by priezvisko and tmst. Otherwise they are ordered by rodcis.
		if (RtF.Len(Global.Functions.SQL_VYMERORDER) != 0)
			ci_order = " ORDER BY " + Global.Functions.SQL_VYMERORDER;
		else if (Global.Functions.PAR_INDEX == "priezv")
			ci_order = " ORDER BY priezvisko,convert(datetime,tmst),substring(tmst,13,12)";
		else
			ci_order = " ORDER BY rodcis";

		cstat = "select * from " + Global.Functions.G_VYMERC;
		cstat = cstat + ci_order;
		// The filtered query is built only when a filter exists, and the register filter is
		// applied through EvidStmt. For example, with both filters set: "select * from T where
		// rodcis IN (<EvidStmt>) and (<VymercFilter>) ORDER BY rodcis".
		if (RtF.Len(Global.Functions.EvidFilter) > 0 || RtF.Len(Global.Functions.VymercFilter) != 0)
		{
			cview = "select * from " + Global.Functions.G_VYMERC;
			if (RtF.Len(Global.Functions.EvidFilter) != 0)
				cview = cview + " where rodcis IN (" + Global.Functions.EvidStmt + ")";
			if (RtF.Len(Global.Functions.VymercFilter) != 0)
				cview = cview + (RtF.Len(Global.Functions.EvidFilter) != 0 ? " and (" + Global.Functions.VymercFilter + ")" : " where " + Global.Functions.VymercFilter);
			cview = cview + ci_order;
		}

		if (RtF.Len(cview) != 0)
			oSCVymer = new SQLSelect(cview, new __Usual(Global.Functions.oSpojenie1));
		else
			oSCVymer = new SQLSelect(cstat, new __Usual(Global.Functions.oSpojenie1));
		oSCVymer.Execute();
		if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(oSCVymer)))
		{
			// On a failed select, the table name and the statement that was run are reported.
			AssessmentUtils.Functions.OZT(Global.Functions.G_VYMERC, RtF.Len(cview) > 0 ? cview : cstat);
			Global.Functions.FORMATNAME = "NULL_OBJECT";
			return new __Usual((object)null);
		}
		// An empty result means the filter matched no rows. The assessment filter is cleared and
		// the unfiltered statement is run instead. That statement omits the register filter as
		// well.
		if ((bool)oSCVymer.BoF && (bool)oSCVymer.EoF)
		{
			oSCVymer.Close();
			AssessmentUtils.Functions.OZT("Nulový počet viet filtra-zruším filter", Global.Functions.VymercFilter);
			Global.Functions.VymercFilter = "";
			oSCVymer = new SQLSelect(cstat, new __Usual(Global.Functions.oSpojenie1));
			oSCVymer.Execute();
			if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(oSCVymer)))
			{
				return new __Usual(this);
			}
		}
		oSFVymerSubOkno.Use(new __Usual(oSCVymer));
		oSFVymerSubOkno.Caption = "[Celkový výmer]";
		// Totals query. The sum of urok is read back through the alias field _pocetviet. Its
		// filter uses EvidStmt when EvidFilter is set, and VymercFilter only when EvidFilter is
		// empty.
		cstat = "Select PokutaSuma=sum(pokuta),NedoplSuma=sum(nedopl),DovpredpisSuma=sum(dovpredpis) ";
		cstat = cstat + ",PenaleSuma=sum(penale),PocetViet=sum(urok) ";
		cstat = cstat + ",PoplSuma=sum(dan),UhrSuma=sum(uhradene) ";
		cstat = cstat + ",Nedopl_ID_MCASTI=sum(nedopl_id_mcasti) ";
		cstat = cstat + ",Nedoplsk_suma=sum(nedopl_sk)";
		cstat = cstat + " from " + Global.Functions.G_VYMERC;
		if (RtF.Len(Global.Functions.EvidFilter) != 0)
			cstat = cstat + " where rodcis IN (" + Global.Functions.EvidStmt + ")";
		else if (RtF.Len(Global.Functions.VymercFilter) != 0)
			cstat = cstat + " where " + Global.Functions.VymercFilter;
		oSCVymerC = new SQLSelect(cstat, new __Usual(Global.Functions.oSpojenie1));
		oSCVymerC.Execute();
		if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(oSCVymerC)))
		{
			return new __Usual(this);
		}
		// A NIL sum becomes 0, for example when the aggregate has no rows to add.
		oDCdan.Value = !RtF.IsNil(oSCVymerC.FIELDGET(FieldSymbols._poplsuma)) ? oSCVymerC.FIELDGET(FieldSymbols._poplsuma) : 0;
		oDCpenale.Value = !RtF.IsNil(oSCVymerC.FIELDGET(FieldSymbols._penalesuma)) ? oSCVymerC.FIELDGET(FieldSymbols._penalesuma) : 0;
		oDCpokuta.Value = !RtF.IsNil(oSCVymerC.FIELDGET(FieldSymbols._pokutasuma)) ? oSCVymerC.FIELDGET(FieldSymbols._pokutasuma) : 0;
		oDCnedopl.Value = !RtF.IsNil(oSCVymerC.FIELDGET(FieldSymbols._nedoplsuma)) ? oSCVymerC.FIELDGET(FieldSymbols._nedoplsuma) : 0;
		oDCurok.Value = !RtF.IsNil(oSCVymerC.FIELDGET(FieldSymbols._pocetviet)) ? oSCVymerC.FIELDGET(FieldSymbols._pocetviet) : 0;
		oDCdovpredpis.Value = !RtF.IsNil(oSCVymerC.FIELDGET(FieldSymbols._dovpredpissuma)) ? oSCVymerC.FIELDGET(FieldSymbols._dovpredpissuma) : 0;
		oDCuhradene.Value = !RtF.IsNil(oSCVymerC.FIELDGET(FieldSymbols._uhrsuma)) ? oSCVymerC.FIELDGET(FieldSymbols._uhrsuma) : 0;
		// Balance = dan + nedopl + dovpredpis + pokuta + urok + penale − uhradene. For example,
		// 100 + 20 + 0 + 5 + 3 + 2 − 90 = 40. The same value is copied into VSaldo.
		oDCsaldo.Value = oDCdan.Value + oDCnedopl.Value + oDCdovpredpis.Value + oDCpokuta.Value + oDCurok.Value + oDCpenale.Value - oDCuhradene.Value;
		oDCVSaldo.Value = oDCsaldo.Value;
		oSCVymerC.Close();
		// The listed menu items are disabled for this window.
		RtF.Send(this.Menu, "DisableItem", 3372);
		RtF.Send(this.Menu, "DisableItem", 3373);
		RtF.Send(this.Menu, "DisableItem", 3376);
		RtF.Send(this.Menu, "DisableItem", 3377);
		RtF.Send(this.Menu, "DisableItem", 3374);
		RtF.Send(this.Menu, "DisableItem", 3376);
		RtF.Send(this.Menu, "DisableItem", 3377);
		RtF.Send(this.Menu, "DisableItem", 3378);
		RtF.Send(this.Menu, "DisableItem", 3379);
		RtF.Send(this.Menu, "DisableItem", 3380);
		RtF.Send(this.Menu, "DisableItem", 3381);
		RtF.Send(this.Menu, "DisableItem", 3382);
		RtF.Send(this.Menu, "DisableItem", 3383);
		RtF.Send(this.Menu, "DisableItem", 3390);
		RtF.Send(this.Menu, "DisableItem", 3391);
		RtF.Send(this.Menu, "DisableItem", 3392);
		RtF.Send(this.Menu, "DisableItem", 18746);
		return new __Usual(this);
	}

	/// <summary>
	/// Passes the name of the browser's current column when the browse view is active. Otherwise it
	/// passes the saved field name pFokusMenoDBFPrem.
	/// </summary>
	public virtual __Usual Rôzne_Info(params __Usual[] x)
	{
		AssessmentUtils.Functions.InfoSQL(oSFVymerSubOkno.Server, this.Owner, true,
			(__Symbol)oSFVymerSubOkno.CurrentView == FieldSymbols._browseview
				? RtF.IVarGet(__Usual.ToObject(RtF.IVarGet(__Usual.ToObject(oSFVymerSubOkno.Browser), "CurrentColumn")), "Name")
				: (__Usual)Global.Functions.pFokusMenoDBFPrem);
		return new __Usual(this);
	}

	public override __Usual SkipNext(params __Usual[] x)
	{
		RtF.Send(oSFVymerSubOkno.Browser, "SetFocus");
		RtF.Send(oSFVymerSubOkno.Server, "Skip");
		StavRiadok();
		return new __Usual(this);
	}

	public override __Usual SkipPrevious(params __Usual[] x)
	{
		RtF.Send(oSFVymerSubOkno.Browser, "SetFocus");
		// Moves back one row through the sub-window rather than the server.
		oSFVymerSubOkno.Skip(-1);
		StavRiadok();
		return new __Usual(this);
	}

	/// <summary>
	/// Rebuilds the caption from only its bracketed part, so repeated calls do not pile up text.
	/// For example, "[Celkový výmer] Veta:2/9" with RecNo 3 and RecCount 120 becomes "[Celkový
	/// výmer]  Veta:3/120", followed by any dates, filters and order.
	/// </summary>
	public virtual __Usual StavRiadok(params __Usual[] x)
	{
		// nechava [...] vo viac oknovom okne
		uint io = CoreF.At("[", (string)this.Caption); // zacatok [...]
		uint io1 = CoreF.At("]", (string)this.Caption); // koniec [...]
		string caption;
		// Without both brackets the caption cannot be rebuilt, so a shell warning is shown and the
		// caption is left unchanged.
		if (io == 0 || io1 == 0)
		{
			RtF.Send(new __Usual(Global.Functions.oShellOkno), "WarningMessage", "StavRiadok", this.Caption + "-caption nemá tvar [...]");
			return __Usual._NIL;
		}
		caption = RtF.SubStr(this.Caption, io, io1 - io + 1);
		caption = caption + "  Veta:" + CoreF.AllTrim(RtF.Str(RtF.IVarGet(__Usual.ToObject(oSFVymerSubOkno.Server), "RecNo"), 6));
		caption = caption + "/";
		caption = caption + CoreF.AllTrim(RtF.Str(RtF.IVarGet(__Usual.ToObject(oSFVymerSubOkno.Server), "RecCount")));
		// Od/Do is added when either date is set, as it is after a read-only dated rebuild in
		// btnAktual.
		if (Global.Functions.G_DATUMOD != RtF.CToD("") || Global.Functions.G_DATUMDO != RtF.CToD(""))
		{
			caption = caption + " Od:" + RtF.DToC(Global.Functions.G_DATUMOD) + " Do:" + RtF.DToC(Global.Functions.G_DATUMDO);
		}
		if (!RtF.Empty(Global.Functions.EvidFilter))
		{
			caption = caption + " EvidFilter:" + Global.Functions.EvidFilter;
		}
		if (!RtF.Empty(Global.Functions.VymercFilter))
		{
			caption = caption + " Filter:" + Global.Functions.VymercFilter;
		}
		if (!RtF.Empty(Global.Functions.SQL_VYMERORDER))
		{
			caption = caption + " Index:" + Global.Functions.SQL_VYMERORDER;
		}
		this.Caption = caption;
		return new __Usual(this);
	}

	/// <summary>
	/// ZistiRodcis, ZistiPriezv and ZistiPrav return fields of the sub-window's current row.
	/// </summary>
	public virtual __Usual ZistiRodcis(params __Usual[] x)
	{
		return RtF.IVarGet(__Usual.ToObject(oSFVymerSubOkno.Server), "rodcis");
	}

	public virtual __Usual ZistiPriezv(params __Usual[] x)
	{
		return RtF.IVarGet(__Usual.ToObject(oSFVymerSubOkno.Server), "priezvisko");
	}

	public virtual __Usual ZistiPrav(params __Usual[] x)
	{
		return RtF.IVarGet(__Usual.ToObject(oSFVymerSubOkno.Server), "prav");
	}

	/// <summary>
	/// The properties below read and write this window's own fields by symbol. TaxAmount,
	/// ExtTaxAmount and Interest map to _dan, _edan and _urok. The chk* properties are the names
	/// that btnAktual and ButtonClick set through IVarPut on the new window.
	/// </summary>
	public virtual __Usual TaxAmount
	{
		get { return FIELDGET(FieldSymbols._dan); }
		set { FIELDPUT(FieldSymbols._dan, value); }
	}

	public virtual __Usual dovpredpis
	{
		get { return FIELDGET(FieldSymbols._dovpredpis); }
		set { FIELDPUT(FieldSymbols._dovpredpis, value); }
	}

	public virtual __Usual ExtTaxAmount
	{
		get { return FIELDGET(FieldSymbols._edan); }
		set { FIELDPUT(FieldSymbols._edan, value); }
	}

	public virtual __Usual edovpredpis
	{
		get { return FIELDGET(FieldSymbols._edovpredpis); }
		set { FIELDPUT(FieldSymbols._edovpredpis, value); }
	}

	public virtual __Usual eesaldo
	{
		get { return FIELDGET(FieldSymbols._eesaldo); }
		set { FIELDPUT(FieldSymbols._eesaldo, value); }
	}

	public virtual __Usual enedopl
	{
		get { return FIELDGET(FieldSymbols._enedopl); }
		set { FIELDPUT(FieldSymbols._enedopl, value); }
	}

	public virtual __Usual epenale
	{
		get { return FIELDGET(FieldSymbols._epenale); }
		set { FIELDPUT(FieldSymbols._epenale, value); }
	}

	public virtual __Usual epokuta
	{
		get { return FIELDGET(FieldSymbols._epokuta); }
		set { FIELDPUT(FieldSymbols._epokuta, value); }
	}

	public virtual __Usual ESaldo
	{
		get { return FIELDGET(FieldSymbols._esaldo); }
		set { FIELDPUT(FieldSymbols._esaldo, value); }
	}

	public virtual __Usual euhradene
	{
		get { return FIELDGET(FieldSymbols._euhradene); }
		set { FIELDPUT(FieldSymbols._euhradene, value); }
	}

	public virtual __Usual eurok
	{
		get { return FIELDGET(FieldSymbols._eurok); }
		set { FIELDPUT(FieldSymbols._eurok, value); }
	}

	public virtual __Usual chkAktualizovanyVymer
	{
		get { return FIELDGET(FieldSymbols._chkaktualizovanyvymer); }
		set { FIELDPUT(FieldSymbols._chkaktualizovanyvymer, value); }
	}

	public virtual __Usual chkibaDovPredpis
	{
		get { return FIELDGET(FieldSymbols._chkibadovpredpis); }
		set { FIELDPUT(FieldSymbols._chkibadovpredpis, value); }
	}

	public virtual __Usual chkibaPokuty
	{
		get { return FIELDGET(FieldSymbols._chkibapokuty); }
		set { FIELDPUT(FieldSymbols._chkibapokuty, value); }
	}

	public virtual __Usual chkibaPredpis
	{
		get { return FIELDGET(FieldSymbols._chkibapredpis); }
		set { FIELDPUT(FieldSymbols._chkibapredpis, value); }
	}

	public virtual __Usual chkibaSankcnyUrok
	{
		get { return FIELDGET(FieldSymbols._chkibasankcnyurok); }
		set { FIELDPUT(FieldSymbols._chkibasankcnyurok, value); }
	}

	public virtual __Usual chkibaUrok
	{
		get { return FIELDGET(FieldSymbols._chkibaurok); }
		set { FIELDPUT(FieldSymbols._chkibaurok, value); }
	}

	public virtual __Usual chkNenuloveSaldo
	{
		get { return FIELDGET(FieldSymbols._chknenulovesaldo); }
		set { FIELDPUT(FieldSymbols._chknenulovesaldo, value); }
	}

	public virtual __Usual id_mcasti
	{
		get { return FIELDGET(FieldSymbols._id_mcasti); }
		set { FIELDPUT(FieldSymbols._id_mcasti, value); }
	}

	public virtual __Usual nedopl
	{
		get { return FIELDGET(FieldSymbols._nedopl); }
		set { FIELDPUT(FieldSymbols._nedopl, value); }
	}

	public virtual __Usual penale
	{
		get { return FIELDGET(FieldSymbols._penale); }
		set { FIELDPUT(FieldSymbols._penale, value); }
	}

	public virtual __Usual pokuta
	{
		get { return FIELDGET(FieldSymbols._pokuta); }
		set { FIELDPUT(FieldSymbols._pokuta, value); }
	}

	public virtual __Usual saldo
	{
		get { return FIELDGET(FieldSymbols._saldo); }
		set { FIELDPUT(FieldSymbols._saldo, value); }
	}

	public virtual __Usual uhradene
	{
		get { return FIELDGET(FieldSymbols._uhradene); }
		set { FIELDPUT(FieldSymbols._uhradene, value); }
	}

	public virtual __Usual Interest
	{
		get { return FIELDGET(FieldSymbols._urok); }
		set { FIELDPUT(FieldSymbols._urok, value); }
	}

	public virtual __Usual VSaldo
	{
		get { return FIELDGET(FieldSymbols._vsaldo); }
		set { FIELDPUT(FieldSymbols._vsaldo, value); }
	}
}
