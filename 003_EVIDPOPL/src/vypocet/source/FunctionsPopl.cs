/*
 * Opens the taxpayer register window for the current selection. OpenEvidOkno first rewrites the
 * faktadresa column of evidpopl from fakt_adresa. Unless the whole view is selected, it then runs
 * a row count. Next it builds a SELECT with the shared filters and an ordering, and stores the
 * result in the shared dbevidpopl cursor, replacing any earlier window and cursor. It positions
 * the cursor, copies the current row into G_RODCIS, G_PRIEZV and G_ID_MCASTI, and fills EvidStmt
 * with a parallel filter text. Finally it creates EvidOkno, hands the cursor to oEvidOknoBr,
 * copies the checkbox globals into the window and shows it.
 */
#pragma warning disable 1591
using System;
using XSharp;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;

namespace EVIDPOPL
{
	// Hlavna Evidencia poplatnikov
	public static partial class Functions
	{
		[XSharp.Internal.ClipperCallingConvention(new string[] { "ViewBrowse", "GoToRecno", "TimeStamp", "pStart", "pRodcis" })]
		public static __Usual OpenEvidOkno(params __Usual[] args)
		{
			// Arguments arrive positionally in the order named in the attribute; a null or short
			// array leaves the missing ones NIL.
			int nArgs = args == null ? 0 : args.Length;
			__Usual ViewBrowse = nArgs > 0 ? args[0] : __Usual._NIL;
			__Usual GoToRecno = nArgs > 1 ? args[1] : __Usual._NIL;
			__Usual TimeStamp = nArgs > 2 ? args[2] : __Usual._NIL;
			__Usual pRodcis = nArgs > 4 ? args[4] : __Usual._NIL;

			string cStmtSel = "";
			string cUpdStmt = "";
			string cTimeStamp = "";
			string cCode = "";
			SQLSelect oPocet;

			TestOznam oInfo = new TestOznam(new __Usual(oShellOkno));
			// An empty TimeStamp means no timestamp positioning later, and ViewBrowse defaults to
			// the form view.
			if (TimeStamp.IsNil)
			{
				TimeStamp = "";
			}
			if (ViewBrowse.IsNil)
			{
				ViewBrowse = false;
			}

			// Must run before any statement below concatenates FEvidPodm.
			AssessmentUtils.Functions.NastavFEvidPodm();

			oInfo.Show();
			cCode = Upper(CCODE);
			oInfo.info(cCode, "Otváram evidenciu poplatníkov");

			if (G_POZNAMKA)
			{
				Send(new __Usual(oShellOkno), "NastavPoznamku");
			}
			// Blanking first means rows with no fakt_adresa entry end up empty instead of keeping
			// an older value. A failure here rolls back and warns, but the method goes on.
			cUpdStmt = "update evidpopl set faktadresa='' where " + FEvidPodm;

			if (!(bool)Send(new __Usual(oShellOkno), "StmtExec", cUpdStmt))
			{
				Send(new __Usual(oShellOkno), "Rollback");
				AssessmentUtils.Functions.OZT("Varovanie", "Chyba pri aktualizácii fakt. adresy v EvidPopl");
			}
			// Aktualizacia faktoveho mena a adresy podla rodcisov zo subtab FAKT_ADRESA
			cUpdStmt = "update evidpopl set faktadresa=(select rtrim(meno)+','+rtrim(ulica)+','+psc+' '+mesto from fakt_adresa where rodcis=evidpopl.rodcis and " + G_KSPodmienka + ")";
			// The IN restriction limits the subquery to rows that have a fakt_adresa match; the
			// value reads as "meno,ulica,psc mesto".
			cUpdStmt += " where rodcis IN ( select rodcis from fakt_adresa where " + G_KSPodmienka + ") ";
			cUpdStmt += " and " + FEvidPodm;

			// Only this second update decides between commit and rollback, and its failure shows
			// no message.
			if (!(bool)Send(new __Usual(oShellOkno), "StmtExec", cUpdStmt))
			{
				Send(new __Usual(oShellOkno), "Rollback");
			}
			else
			{
				Send(new __Usual(oShellOkno), "Commit");
			}

			if (!G_CelkovyPohlad)
			{
				// The count uses the same extra filters as the main select below, and runs only
				// outside the whole view.
				cStmtSel = "select count(*) as pocet from evidpopl where " + FEvidPodm;
				if (Len(EvidFilter) != 0)
				{
					cStmtSel = cStmtSel + " and " + EvidFilter;
				}
				if (Len(VymercFilter) != 0)
				{
					cStmtSel = cStmtSel + " and rodcis In(select rodcis from " + G_VYMERC + " where " + VymercFilter + ")";
				}
				if (G_CHK_IBA_DAN)
				{
					if (G_DANZNEHN)
					{
						// Str may use a comma as the decimal mark, so it is swapped for a dot; for
						// example "12,50" becomes "12.50".
						cStmtSel = cStmtSel + " and rodcis IN(select rodcis from  splatky where suma>="
							+ StrTran(AllTrim(Str(G_DANLIMIT[0])), ",", ".")
							+ " and " + G_KSPodmienka
							+ " and " + G_RokPodmienka + ")";
					}
				}
				oPocet = (SQLSelect)__Usual.ToObject(AssessmentUtils.Functions.SQLSel(cStmtSel));
				// A failed count closes the info box, shows the statement and returns false before
				// any window is touched.
				if (oPocet == null)
				{
					oInfo.EndWindow();
					AssessmentUtils.Functions.OZT("OpenEvidOkno", cStmtSel);
					return false;
				}
				// Outside the whole view the TOP limit is switched off, so only G_CelkovyPohlad
				// mode can load a capped block.
				G_IbaJeden = false;
				oPocet.Close();
			}

			// NACIT ZAZNAMY
			if (G_IbaJeden)
			{
				// With G_Pocet_IbaJeden = 50 the statement starts "select TOP 50".
				cStmtSel = "select TOP " + AllTrim(Str(G_Pocet_IbaJeden));
			}
			else
			{
				cStmtSel = "select ";
			}

			if (At("rcico", G_DAP_GDPR) != 0)
			{
				// When G_DAP_GDPR contains "rcico", rc comes from the Crypt function in database
				// GCryptZdroj. It is aliased back to rc so the column list keeps its shape.
				cStmtSel += " id,tmst,rodcis,prav,[" + GCryptZdroj + "].[dbo].[Crypt](rtrim(rc),31) as rc,priezvisko,priezv_bez_abc,priezv,meno,titul,ulica,psc,nazov,pen_ust,ucet,nskb,chkdp,chkdp2006,foico,fofirma,";
			}
			else
			{
				cStmtSel += " id,tmst,rodcis,prav,rc,priezvisko,priezv_bez_abc,priezv,meno,titul,ulica,psc,nazov,pen_ust,ucet,nskb,chkdp,chkdp2006,foico,fofirma,";
			}

			cStmtSel += "IDGovis,IDCA,";

			cStmtSel += "faktadresa,";
			cStmtSel += "pom_ind,";
			cStmtSel += "obec,statt,telefon,fax,pozn,a_rok,pov_rodcis,id_mcasti,datum_podania";
			cStmtSel += ",chkZtp";
			cStmtSel += ",datplatztp";
			cStmtSel += ",faxp";
			cStmtSel += ",ico_dph";

			cStmtSel += " from evidpopl where " + FEvidPodm;
			// EvidStmt starts from FEvidPodm1 and receives the same filters as cStmtSel. In the
			// EvidFilter branch it gets a closing parenthesis before its subquery.
			EvidStmt = FEvidPodm1;

			if (Len(EvidFilter) != 0)
			{
				cStmtSel = cStmtSel + " and " + EvidFilter;
				EvidStmt = EvidStmt + ") and rodcis in (select rodcis from evidpopl where " + EvidFilter;
			}
			if (Len(VymercFilter) != 0)
			{
				cStmtSel = cStmtSel + " and rodcis In(select rodcis from " + G_VYMERC + " where " + VymercFilter + ")";
				EvidStmt = EvidStmt + " and rodcis In(select rodcis from " + G_VYMERC + " where " + VymercFilter + ")";
			}

			if (G_CHK_IBA_DAN)
			{
				if (G_DANZNEHN)
				{
					cStmtSel = cStmtSel + " and rodcis IN(select rodcis from  splatky where suma>="
						+ StrTran(AllTrim(Str(G_DANLIMIT[0])), ",", ".") + " and " + G_KSPodmienka + " and " + G_RokPodmienka + ")";
					EvidStmt = EvidStmt + " and rodcis IN(select rodcis from  splatky where suma>=" + StrTran(AllTrim(Str(G_DANLIMIT[0])), ",", ".")
						+ " and " + G_KSPodmienka + " and " + G_RokPodmienka + ")";
				}
				else
				{
					// Without G_DANZNEHN, rows are limited to rodcis present with nonzero p_dan in
					// the table named by G_FORMAT[0].
					cStmtSel = cStmtSel + " and rodcis IN(select rodcis from " + (string)G_FORMAT[0] + " where p_dan<>0)";
					EvidStmt = EvidStmt + " and rodcis IN(select rodcis from " + (string)G_FORMAT[0] + " where p_dan<>0)";
				}
			}

			// The old window and cursor are released before new ones are built, so a repeated call
			// replaces them instead of stacking windows.
			if (oEvidOkno != null)
			{
				Send(new __Usual(oEvidOkno), "EndWindow", true);
			}
			oEvidOkno = null;
			oEvidOknoBr = null;
			if (dbevidpopl != null)
			{
				Send(new __Usual(dbevidpopl), "close");
			}
			if (G_IbaJeden)
			{
				if (PAR_INDEX == "priezv")
				{
					// The capped block starts at the last selected person. The surname has its
					// quotes doubled and is padded to 100 characters, so "Novak" gets 95 trailing
					// spaces.
					cStmtSel = cStmtSel + " and priezvisko>='" + (G_PRIEZV ?? "").Replace("'", "''") + Space((uint)checked(100 - (int)Len(G_PRIEZV))) + "'";
				}
				else
				{
					cStmtSel = cStmtSel + " and rodcis>=" + Str(G_RODCIS, 6);
				}
			}
			dbevidpopl = null;
			// A configured SQL_EVIDORDER wins. Otherwise the order follows PAR_INDEX, with ID
			// breaking ties between equal surnames.
			if (Len(SQL_EVIDORDER) != 0)
			{
				cStmtSel = cStmtSel + " ORDER BY " + SQL_EVIDORDER;
			}
			else
			{
				if (PAR_INDEX == "priezv")
				{
					cStmtSel = cStmtSel + " ORDER BY priezvisko,ID";
				}
				else
				{
					cStmtSel = cStmtSel + " ORDER BY rodcis";
				}
			}

			dbevidpopl = __Usual.ToObject(AssessmentUtils.Functions.SQLSel(cStmtSel));
			// If loading fails, EvidPocetViet is set to -1, the shell window is closed and NIL is
			// returned.
			if (dbevidpopl == null)
			{
				oInfo.EndWindow();
				AssessmentUtils.Functions.OZT("Chyba pri otvorení evidencie poplatníkov", cStmtSel);
				EvidPocetViet = -1;
				Send(new __Usual(oShellOkno), "EndWindow", true);
				return __Usual._NIL;
			}

			// In TOP mode the row count is taken as the cap rather than read from the cursor.
			if (G_IbaJeden)
			{
				EvidPocetViet = G_Pocet_IbaJeden;
			}
			else
			{
				EvidPocetViet = (int)IVarGet(dbevidpopl, "RecCount");
			}

			// Zero rows only warn and mark the count as -1; the window still opens.
			if (EvidPocetViet == 0)
			{
				AssessmentUtils.Functions.OZT("Nulový počet viet Evidpopl ", "Žiaden poplatník v Evidencii poplatníkov");
				EvidPocetViet = -1;
			}
			// The timestamp scan below restarts from the top, so a given TimeStamp overrides
			// GoToRecno.
			if (!GoToRecno.IsNil)
			{
				Send(new __Usual(dbevidpopl), "GoTo", GoToRecno);
			}
			if (Len(TimeStamp) != 0)
			{
				Send(new __Usual(dbevidpopl), "GoTop");
				// "EOF" jumps to the last row. Any other value scans row by row to the first
				// matching tmst, ending at EOF if none matches.
				if (__Usual.__InexactEquals(TimeStamp, "EOF"))
				{
					Send(new __Usual(dbevidpopl), "GoBottom");
				}
				else
				{
					while (!(bool)IVarGet(dbevidpopl, "EOF"))
					{
						if (IVarGet(dbevidpopl, "tmst") == TimeStamp)
						{
							break;
						}
						Send(new __Usual(dbevidpopl), "skip");
					}
				}
			}

			oEvidOkno = new EvidOkno(new __Usual(oShellOkno));
			Send(new __Usual(oEvidOknoBr), "USE", new __Usual(dbevidpopl));
			Send(new __Usual(oEvidOkno), "EnableSystemMenu", false);
			Send(new __Usual(oEvidOkno), "EnableMinBox", false);

			// With G_PRISTUPP set, a positive G_RODCIS and no stored G_RECNO, the cursor returns
			// to the first row.
			if (Len(G_PRISTUPP) > 0 && G_RODCIS > 0)
			{
				if (Empty(G_RECNO))
				{
					Send(new __Usual(dbevidpopl), "GoTop");
				}
			}

			// These globals mirror the current row, with NIL fields mapped to 0 or "".
			G_RODCIS = (int)(IVarGet(dbevidpopl, "rodcis").IsNil ? (__Usual)0 : IVarGet(dbevidpopl, "RODCIS"));
			G_PRIEZV = IVarGet(dbevidpopl, "priezvisko").IsNil ? "" : AllTrim((string)IVarGet(dbevidpopl, "priezvisko"));
			G_ID_MCASTI = (int)(IVarGet(dbevidpopl, "id_mcasti").IsNil ? (__Usual)0 : IVarGet(dbevidpopl, "id_mcasti"));

			cTimeStamp = (string)(IVarGet(dbevidpopl, "tmst").IsNil ? (__Usual)"" : IVarGet(dbevidpopl, "tmst"));
			// The e-mail is looked up by the row's timestamp, with its quotes doubled.
			if (!Empty(cTimeStamp))
			{
				GEmail = AllTrim((string)AssessmentUtils.Functions.SelectValueString("email",
												"email",
												"tmst='" + cTimeStamp.Replace("'", "''") + "'"));
			}

			if (!pRodcis.IsNil)
			{
				// The search by rodcis is tried only under the rodcis index. If the current row
				// still differs from pRodcis, the cursor goes to the top and the globals are
				// reloaded from that first row.
				if (__StringEquals(PAR_INDEX, "rodcis"))
				{
					Send(new __Usual(oEvidOkno), "HladajRodcis", pRodcis);
				}
				if (__Usual.__InexactNotEquals(Send(new __Usual(dbevidpopl), "FIELDGET", FieldSymbols._rodcis), pRodcis))
				{
					Send(new __Usual(dbevidpopl), "GoTop");
					G_RODCIS = (int)(!Send(new __Usual(dbevidpopl), "FIELDGET", FieldSymbols._rodcis).IsNil ? Send(new __Usual(dbevidpopl), "FIELDGET", FieldSymbols._rodcis) : (__Usual)0);
					G_PRIEZV = !Send(new __Usual(dbevidpopl), "FIELDGET", FieldSymbols._priezvisko).IsNil ? AllTrim((string)Send(new __Usual(dbevidpopl), "FIELDGET", FieldSymbols._priezvisko)) : "";
					G_ID_MCASTI = (int)(!Send(new __Usual(dbevidpopl), "FIELDGET", FieldSymbols._id_mcasti).IsNil ? Send(new __Usual(dbevidpopl), "FIELDGET", FieldSymbols._id_mcasti) : (__Usual)0);
				}
			}

			if (!G_InfoTelverel)
			{
				OknaPriStarte.Functions.InfoDokladyInit();
			}

			OknaPriStarte.Functions.InfoUpomienkyInit();

			if (!Empty(G_OPBK))
			{
				Z06_OPBK.Functions.InfoUPVSInit();
			}

			// Each checkbox is set from its global in both branches, so stale window state cannot
			// persist.
			if (G_CHECKPRAV)
			{
				IVarPut(oEvidOkno, "CheckBoxPrav", true);
			}
			else
			{
				IVarPut(oEvidOkno, "CheckBoxPrav", false);
			}
			if (G_CHECKFYZ)
			{
				IVarPut(oEvidOkno, "CheckBoxFyz", true);
			}
			else
			{
				IVarPut(oEvidOkno, "CheckBoxFyz", false);
			}

			if (G_CHK_IBA_DAN)
			{
				Send(new __Usual(oEvidOkno), "NastavIbaDan", true);
			}
			else
			{
				Send(new __Usual(oEvidOkno), "NastavIbaDan", false);
			}

			Send(new __Usual(oEvidOkno), "NastavChkDP", G_CHK_FA, G_CHK_BEZ_FA);
			Send(new __Usual(oEvidOknoBr), "NastavCHKDP2006", G_chkDP2006, G_CHKDP);

			// NASTAV CHKBOX PRE EDESK
			if (!Empty(G_OPBK))
			{
				// Only with G_OPBK is G_CHK_IBAUPVS passed through. The last flag is true only
				// when neither G_OPBK, the Zalmezo version nor G_ZENMENEX applies.
				Send(new __Usual(oEvidOkno), "NastavChk_EDESK", G_CHK_IBAUPVS, G_CHK_EDESK_NIE, G_CHK_EDESK_ANO, false);
			}
			else if (__StringEquals(G_VERSION, "Zalmezo"))
			{
				Send(new __Usual(oEvidOkno), "NastavChk_EDESK", false, G_CHK_EDESK_NIE, G_CHK_EDESK_ANO, false);
			}
			else if (!Empty(G_ZENMENEX))
			{
				Send(new __Usual(oEvidOkno), "NastavChk_EDESK", false, G_CHK_EDESK_NIE, G_CHK_EDESK_ANO, false);
			}
			else
			{
				Send(new __Usual(oEvidOkno), "NastavChk_EDESK", false, false, false, true);
			}

			Send(new __Usual(oEvidOkno), "NastavIbaJeden");

			// Prepinanie medzi browse a evidencnym oknom
			if ((bool)ViewBrowse)
			{
				Send(new __Usual(oEvidOknoBr), "ViewAs", FieldSymbols._browseview);
			}
			else
			{
				Send(new __Usual(oEvidOknoBr), "ViewAs", FieldSymbols._formview);
			}

			if (G_CelkovyPohlad)
			{
				IVarPut(oEvidOkno, "Checkbox2", true);
			}
			else
			{
				IVarPut(oEvidOkno, "Checkbox2", false);
			}

			Send(new __Usual(oEvidOkno), "NastavbtnPopl");

			if (G_CHK_VYMER)
			{
				IVarPut(oEvidOkno, "Checkboxvymer", true);
			}
			else
			{
				IVarPut(oEvidOkno, "Checkboxvymer", false);
			}

			if (G_CHK_BEZ_VYMER)
			{
				IVarPut(oEvidOkno, "CheckboxBezVymeru", true);
			}
			else
			{
				IVarPut(oEvidOkno, "CheckboxBezVymeru", false);
			}

			Send(new __Usual(oEvidOkno), "EnabDisEvidOkno");
			Send(new __Usual(oEvidOknoBr), "NastavPrav");
			// The progress box closes before the window is sized, placed at (1,1) and shown. Focus
			// then goes to the rodcishladaj control.
			oInfo.EndWindow();
			IVarPut(oEvidOkno, "Size", new __Usual(G_POPL_SIZE));
			IVarPut(oEvidOkno, "Origin", new __Usual(new Point(1, 1)));
			Send(new __Usual(oEvidOkno), "show");
			Send(new __Usual(oEvidOkno), "StavRiadok");
			Send(new __Usual(oEvidOkno), "NastavFocus", "rodcishladaj");

			return __Usual._NIL;
		}
	}
}
