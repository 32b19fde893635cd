/*
 * Prepares the payer edit dialog for the record whose number is in G_RODCIS, using the mode in
 * pAKCIA: "K" and "E" load an existing record and "N" starts a new one. PostInit first shows,
 * hides or relabels controls by global flags and G_VERSION. It then runs one query on evidpopl,
 * fills the legal-form and state lists, and in edit mode may lock the identity fields. It switches
 * the layout when the browse row has prav ".T.". Next it copies values from the evidpopl row and
 * from the poznamka, kataster_ico, zastupca, email and fakt_adresa tables, or sets defaults for a
 * new record. The evidpopl query runs before the mode branch, and each mode branch closes it.
 */
using XSharp;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;

public partial class WinEdit : DataWindow
{
	/// <summary>
	/// Runs once the window's controls exist and returns NIL. Besides G_RODCIS and pAKCIA it reads
	/// the current row of oEvidOknoBr's server, and the title list and focus are set at the end
	/// whatever the mode.
	/// </summary>
	public override __Usual PostInit(params __Usual[] args)
	{
		SQLSelect oEvidpopl;
		SQLSelect sPom, oFakt_adresa, oKataster_ico, oZastupca, oEmail, oPravnaForma;
		string cSql = "";
		string cIsPristup = "";
		string cAnoKo = "";
		string cPKS = "";
		string q = "";
		string r = "";
		__Array aCUL;
		bool lOut;
		int nAnoKo, nPKS;

		// These flags are cleared on every open, and nothing in this method sets them again.
		this.P_EvidObyv = false;
		this.P_UctAdresy = false;
		this.P_EvidPopl = false;
		this.P_IDCA = false;

		if (__StringEquals(G_VERSION, "Velrifen"))
		{
			// The same Velrifen condition appears again where pom_ind gets its value in both
			// modes, so a change here must be repeated there or the control shows without data.
			if ((G_DANZNEHN && G_ROZDEL == 2) || __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "ROZVOJ"))
			{
				this.oDCpom_ind.Show();
			}
		}

		if (!Empty(G_OPBK))
		{
			this.oDCtxtIDGovis.Value = "Id Úpvs";
			this.oDCtxtIco_Dph.Value = "Kontaktná osoba";
			this.oDCrodinnyStav.Show();
		}

		// IVarGet takes the browse window's "server" and then its "prav" field. The spouse fields
		// and the EO check button stay visible only in real-estate-tax mode for a row whose prav
		// compares inexactly equal to ".F.".
		if (!(G_DANZNEHN && __Usual.__InexactEquals(IVarGet(__Usual.ToObject(IVarGet(oEvidOknoBr, "server")), "prav"), ".F.")))
		{
			this.oDCrcmanzel.Hide();
			this.oDCtxtRCmanzel.Hide();
			this.oCCbtnKontrolaEO.Hide();
		}

		if (G_Govis)
		{
			this.oDCIDGovis.Show();
			this.oDCtxtIDGovis.Show();
			if (GaktualizujEvidpoplzEvidobyv)
			{
				this.oDCtxtIDGovis.Value = "Ev.obyv.";
			}
			// This test runs after the Ev.obyv. relabel, so for Seltelor the label ends as
			// "Datalan" even when both conditions hold.
			if (__StringEquals(G_VERSION, "Seltelor"))
			{
				this.oDCtxtIDGovis.Value = "Datalan";
			}
		}

		if (G_CA)
		{
			this.oDCIDCA.Show();
			this.oDCtxtCA.Show();
			this.oCCbtnIDCA.Show();
		}

		if (__StringEquals(G_VERSION, "Evtaro") ||
			__StringEquals(G_VERSION, "Plavecký Štvrtok") ||
			__StringEquals(G_VERSION, "Veľké Ixroto") ||
			__StringEquals(G_VERSION, "Pelnevel") ||
			__StringEquals(G_VERSION, "Elnovo") ||
			G_Bratislava)
		{
			this.oDCtxtObec.Value = "Súp.číslo";
		}

		if (__StringEquals(G_VERSION, "Dratadex"))
		{
			this.oDCtxtFax.Value = "Súp.číslo";
		}

		// For this version and format the submission date is shown and editable; in the next two
		// versions it is only shown and the Govis id is hidden.
		if (__StringEquals(G_VERSION, "Dralatix") && __StringEquals(Lower((string)G_FORMAT_BEZ_ROK[0]), "zmluvybp1"))
		{
			this.oDCdatum_podania.Show();
			this.oDCtxtPov_rodcis.Show();
			this.oDCdatum_podania.ReadOnly = false;
		}
		if (__StringEquals(G_VERSION, "Obsanor") && !Empty(G_OPBK))
		{
			this.oDCdatum_podania.Show();
			this.oDCIDGovis.Hide();
		}
		if (__StringEquals(G_VERSION, "Staré Mesto") && !Empty(G_OPBK))
		{
			this.oDCdatum_podania.Show();
			this.oDCIDGovis.Hide();
		}

		// The note field is disabled here but is still filled further down from ks '12' and '13'
		// notes for the same version, so it shows read-only text.
		if (__StringEquals(G_VERSION, "Dralatix") && __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "VEREJ") && __StringEquals(Lower(CCODE), "verej"))
		{
			this.oDCpozn.Disable();
		}

		if (__StringEquals(Upper(G_VERSION), "VELRIFEN"))
		{
			this.oCCbtnEditDorRajon.Show();
		}

		if (!PAR_KOPIA_POPLATNIKA)
		{
			this.oCCbtnkopia.Hide();
		}

		this.oDCchkDP2006.Show();

		// A birth number that is empty or only "/" (as the "@R 999999/9999" mask leaves it with no
		// digits) enables the internal-number button.
		if (Empty(this.BirthNumberEdit.CurrentText) || __StringEquals(AllTrim((string)this.BirthNumberEdit.CurrentText), "/"))
		{
			this.oCCbtnInterneRC.Enable();
		}

		// When G_DAP_GDPR contains "rcico", the query puts an extra rc column, computed by the
		// Crypt function in database GCryptZdroj, in front of all other columns. The key is the
		// number as text, so G_RODCIS 1234 gives "rodcis=1234".
		if (At("rcico", G_DAP_GDPR) != 0)
		{
			cSql = "select [" + GCryptZdroj + "].[dbo].[Crypt](rtrim(rc),31) as rc,* from evidpopl where rodcis=" + AllTrim(Str(G_RODCIS));
		}
		else
		{
			cSql = "select * from evidpopl where rodcis=" + AllTrim(Str(G_RODCIS));
		}
		oEvidpopl = new SQLSelect(cSql, oSpojenie1);
		oEvidpopl.Execute();
		ShowSelError_xide(false, false, oEvidpopl);

		// FieldInfo gives NIL when the result has no ICO_DPH column. P_ICODPH keeps that answer so
		// that DIC and IČO DPH are read later only when the column exists.
		if (!IsNil(oEvidpopl.FieldInfo(1, "ICO_DPH")))
		{
			this.P_ICODPH = true;
		}
		else
		{
			this.P_ICODPH = false;
		}

		// The case-insensitive substring test locks the city-part id whenever either filter
		// condition already restricts by id_mcasti.
		if (At("id_mcasti", Lower(G_PODMIENKA)) > 0 || At("id_mcasti", Lower(G_PODMIENKAP)) > 0)
		{
			this.oDCID_MCASTI.ReadOnly = true;
		}

		if (!G_CISULIC)
		{
			this.oDCcisul.Destroy();
			this.oTPPRECHBYDLISKO.FDestroy();
			this.oCCbtnEditUlice.Hide();
		}

		if (G_IbaCitanie)
		{
			// In read-only mode the OK button is destroyed, so the dialog has no confirm path.
			this.OkButton.Destroy();
		}

		// Each list item is the trimmed code plus a space and the form name, so kod 112 with forma
		// "s.r.o." becomes "112 s.r.o.".
		cSql = "select pforma=ltrim(str(kod))+' '+forma from pravna_forma";
		oPravnaForma = new SQLSelect(cSql, oSpojenie1);
		oPravnaForma.Execute();
		if (!(bool)ShowSelError_xide(false, false, oPravnaForma))
		{
			OZT("Chyba!", "Chyba pri napĺňaní číselníka práv. foriem");
		}
		else
		{
			// BoF and EoF both true means an empty result; then nothing is added, but the query is
			// still closed.
			if (!((bool)oPravnaForma.BoF && (bool)oPravnaForma.EoF))
			{
				while (!(bool)oPravnaForma.EoF)
				{
					this.oDCpravna_forma.AddItem(oPravnaForma.FIELDGET(FormSymbols._pforma));
					oPravnaForma.Skip();
				}
			}
			oPravnaForma.Close();
		}

		this.NaplnStatt();

		// The state list gets "Slovensko" when NaplnStatt leaves no value; edit mode later
		// overwrites it with the stored state.
		if (Empty(this.oDCstatt.Value))
		{
			this.oDCstatt.Value = "Slovensko";
		}

		// The lock checks run only in edit mode outside real-estate-tax and read-only modes. Each
		// later check is skipped once lOut is set, so at most one warning appears.
		if (!G_DANZNEHN && !G_IbaCitanie)
		{
			if (pAKCIA == "E" && !G_Zmena_poplatnika_pre_poplatok)
			{
				lOut = false;
				// The first check locks whenever the payer has any row under the 'BYT' symbol,
				// without comparing against the current symbol G_INDKS[0].
				cIsPristup = (string)SelectValueString(GCISPRISTUP, "ksymbol", G_RokPodmienka + " and pristup='BYT'");
				nAnoKo = (int)SelectPocet(G_DBESKRATKA, "ks='" + cIsPristup + "' and rodcis=" + AllTrim(Str(G_RODCIS)));
				if (nAnoKo > 0)
				{
					OZT("Upozornenie", "Zmenu základných údajov tohto poplatníka môže vykonať iba daň z nehnuteľností");
					lOut = true;
				}
				if ((__StringEquals(G_VERSION, "Zalmezo") || __StringEquals(G_VERSION, "Velrifen")) && !lOut)
				{
					cAnoKo = AllTrim((string)SelectValueString(GCISPRISTUP, "ksymbol", G_RokPodmienka + " and pristup='smk'"));
					nAnoKo = (int)SelectPocet(G_DBESKRATKA, "ks='" + cAnoKo + "' and rodcis=" + AllTrim(Str(G_RODCIS)));
					// This check locks only when the current symbol differs from the 'smk' symbol
					// and the payer has rows under it, so working under that symbol itself stays
					// unlocked.
					if (__Usual.__InexactNotEquals(G_INDKS[0], cAnoKo) && nAnoKo != 0)
					{
						OZT("Upozornenie", "Zmenu základných údajov tohto poplatníka môže vykonať iba poplatok ODPADY");
						lOut = true;
					}
				}
				if (__StringEquals(G_VERSION, "Staré Mesto") && !lOut)
				{
					cPKS = AllTrim((string)SelectValueString(GCISPRISTUP, "ksymbol", G_RokPodmienka + " and pristup='ver'"));
					// The row count for 'ver' is queried only when the current symbol differs from
					// it.
					if (__Usual.__InexactNotEquals(G_INDKS[0], cPKS))
					{
						nPKS = (int)SelectPocet(G_DBESKRATKA, "ks='" + cPKS + "' and rodcis=" + AllTrim(Str(G_RODCIS)));
						if (nPKS != 0)
						{
							OZT("Upozornenie", "Zmenu základných údajov tohto poplatníka môže vykonať iba poplatok VEREJNÉ");
							lOut = true;
						}
					}
				}
				// A lock disables identity, address and bank fields only; phone, fax, notes and
				// the tab pages stay editable.
				if (lOut)
				{
					this.oDCRodcis.Disable();
					this.oDCPriezvisko.Disable();
					this.BirthNumberEdit.Disable();
					this.oDCprav.Disable();
					this.oDCMeno.Disable();
					this.oDCtitul.Disable();
					this.PostalCodeEdit.Disable();
					this.CityEdit.Disable();
					this.oDCulica.Disable();
					this.oDCcisul.Disable();
					this.oDCObec.Disable();
					this.oDCstatt.Disable();
					this.oDCPen_ust.Disable();
					this.oDCNSKB.Disable();
					this.oDCUcet.Disable();
				}
			}
		}

		// The browse row's prav ".T." switches to the company layout. The prechbydlisko tab is
		// deleted and recreated as a new Prechbydlisko page under a new caption, and this must
		// happen before the NaplnPrechbydlisko calls below, which fill that new instance.
		if (__Usual.__InexactEquals(IVarGet(__Usual.ToObject(IVarGet(oEvidOknoBr, "server")), "prav"), ".T."))
		{
			this.oDCtheGroupBox1.Value = "Sídlo";
			this.oDCtheFixedText3.Value = "Obchodné meno";
			this.oDCtheFixedText12.Show();
			this.oDCpravna_forma.Show();
			this.oDCMeno.Hide();
			this.oDCtitul.Hide();
			this.oDCtheFixedText4.Hide();
			this.oDCtheFixedText5.Hide();
			this.oDCZalozka1.DeleteTab(FormSymbols._prechbydlisko);
			this.oTPPRECHBYDLISKO = new Prechbydlisko(this, 0);
			this.oDCZalozka1.AppendTab(FormSymbols._prechbydlisko, "Oprávnená osoba", this.oTPPRECHBYDLISKO, 0);
			this.oDCtxtFOfirma.Hide();
			this.oDCFOfirma.Hide();
			this.oDCFOico.Hide();
			this.oDCtxtFOico.Hide();
			this.RcCaptionLabel.Value = "IČO";
			this.oDCprav.Value = true;
		}
		else
		{
			// For other rows the existing page is kept and HideShowPolia(false) adjusts its
			// fields.
			this.oTPPRECHBYDLISKO.HideShowPolia(false);
		}

		if (pAKCIA == "K" || pAKCIA == "E")
		{
			if (pAKCIA == "K")
			{
				this.oCCbtnkopia.Hide();
			}
			if (G_CISULIC)
			{
				// RozdelUlicu returns street name and number as two elements; both the main street
				// and ulicap on the page are split this way.
				aCUL = (__Array)RozdelUlicu(AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._ulica)));
				this.oDCulica.Value = aCUL[0];
				this.oDCcisul.Value = aCUL[1];
				aCUL = (__Array)RozdelUlicu(AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._ulicap)));
				this.oTPPRECHBYDLISKO.NaplnPrechbydlisko("ulicap", __Usual._NIL, aCUL[0]);
				this.oTPPRECHBYDLISKO.NaplnPrechbydlisko("cisulp", __Usual._NIL, aCUL[1]);
			}
			else
			{
				this.oDCulica.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._ulica));
				this.oDCcisul.Value = "";
				this.oTPPRECHBYDLISKO.NaplnPrechbydlisko("ulicap", __Usual._NIL, AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._ulicap)));
				this.oTPPRECHBYDLISKO.NaplnPrechbydlisko("cisulp", __Usual._NIL, "");
			}
			this.oDCRodcis.Value = oEvidpopl.FIELDGET(FormSymbols._rodcis);
			this.oDCPriezvisko.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._priezvisko));
			if (__StringEquals(G_VERSION, "Velrifen"))
			{
				if ((G_DANZNEHN && G_ROZDEL == 2) || __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "ROZVOJ"))
				{
					this.oDCpom_ind.Value = oEvidpopl.FIELDGET(FormSymbols._pom_ind);
				}
			}
			// Only G_SYSTEM or the Velrifen user "referentka" see the rozdel value taken from
			// G_DBESKRATKA for this payer and symbol condition; for others the field and its label
			// are destroyed.
			if (G_SYSTEM || (__StringEquals(G_VERSION, "Velrifen") && __StringEquals(CCODE, "referentka")))
			{
				if (G_DANZNEHN)
				{
					this.SecondaryEdit.Value = SelectValueNumeric(G_DBESKRATKA, "rozdel", "rodcis=" + AllTrim(Str(oEvidpopl.FIELDGET(FormSymbols._rodcis))) + " and " + G_KSPodmienka);
				}
				else
				{
					this.SecondaryEdit.Value = SelectValueNumeric(G_DBESKRATKA, "rozdel", "rodcis=" + AllTrim(Str(oEvidpopl.FIELDGET(FormSymbols._rodcis))) + " and " + G_KSPodmienka);
				}
			}
			else
			{
				this.oDCFixedText19.Destroy();
				this.SecondaryEdit.Destroy();
			}
			// Stored prav ".T." clears first name and title and fills the page in its "prav"
			// variant; otherwise name and title come from the row and the page uses "fyz".
			if (__Usual.__InexactEquals(oEvidpopl.FIELDGET(FormSymbols._prav), ".T."))
			{
				this.oTPPRECHBYDLISKO.NaplnPrechbydlisko("prav", oEvidpopl);
				this.oDCMeno.Value = "";
				this.oDCtitul.Value = "";
			}
			else
			{
				this.oDCMeno.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._meno));
				this.oDCtitul.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._titul));
				this.oTPPRECHBYDLISKO.NaplnPrechbydlisko("fyz", oEvidpopl);
			}
			// Without street splitting this sets the same street and ulicap values as the earlier
			// unsplit branch.
			if (!G_CISULIC)
			{
				this.oTPPRECHBYDLISKO.NaplnPrechbydlisko("ulicap", __Usual._NIL, AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._ulicap)));
				this.oDCulica.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._ulica));
			}
			this.oDCObec.Value = oEvidpopl.FIELDGET(FormSymbols._obec);
			this.PostalCodeEdit.Value = oEvidpopl.FIELDGET(FormSymbols._psc);
			this.CityEdit.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._nazov));
			this.oDCstatt.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._statt));
			this.oDCTelefon.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._telefon));
			this.oDCFax.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._fax));
			this.oDCFOfirma.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._fofirma));
			this.oDCFOico.Value = oEvidpopl.FIELDGET(FormSymbols._foico);
			this.oDCpravna_forma.Value = this.ZistiFormu(AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._pravna_forma)));
			this.oTPPRECHBYDLISKO.NaplnPrechbydlisko("poliap", oEvidpopl);
			this.oDCPen_ust.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._pen_ust));
			this.oDCNSKB.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._nskb));
			this.oDCUcet.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._ucet));
			this.oDCpozn.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._pozn));
			this.oDCdatum_podania.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._datum_podania));

			if (G_POZNAMKA)
			{
				if (__StringEquals(G_VERSION, "Dralatix") && __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "VEREJ"))
				{
					q = ""; r = "";
					// CCODE "verej" takes both notes, "parkovanie" only ks '12' and "ibaverej"
					// only ks '13'. The line break goes in only when both are non-empty: q "A" and
					// r "B" give "A\r\nB", and q "" with r "B" gives "B".
					if (__StringEquals(Lower(CCODE), "parkovanie") || __StringEquals(Lower(CCODE), "verej"))
					{
						q = AllTrim((string)SelectValueString("poznamka", "pozn",
							G_RokPodmienka + " and ks='12' and rodcis=" + AllTrim(Str(G_RODCIS))));
					}
					if (__StringEquals(Lower(CCODE), "ibaverej") || __StringEquals(Lower(CCODE), "verej"))
					{
						r = AllTrim((string)SelectValueString("poznamka", "pozn",
							G_RokPodmienka + " and ks='13' and rodcis=" + AllTrim(Str(G_RODCIS))));
					}
					this.oDCpozn.Value = q + (Empty(r) || Empty(q) ? "" : "\r\n") + r;
				}
				else
				{
					// Otherwise only the first poznamka row for the year condition, payer and
					// symbol condition is shown, and an empty result clears the field.
					cSql = "select * from poznamka where " + G_RokPodmienka + " and rodcis=" + AllTrim(Str(G_RODCIS));
					cSql += " and " + G_KSPodmienka;
					sPom = new SQLSelect(cSql, oSpojenie1);
					sPom.Execute();
					if (!(bool)ShowSelError_xide(false, false, sPom))
					{
						OZT(AllTrim(Str(G_RODCIS)) + "/" + (string)G_INDKS[0], "Chyba pri aktualizácii poznámky ");
					}
					else
					{
						if ((bool)sPom.BoF && (bool)sPom.EoF)
						{
							this.oDCpozn.Value = "";
						}
						else
						{
							this.oDCpozn.Value = AllTrim((string)sPom.FIELDGET(FormSymbols._pozn));
						}
					}
					sPom.Close();
				}
			}
			// Logical columns are compared as text against ".T.", so any other stored value,
			// including NIL, gives false.
			this.oDCprav.Value = __Usual.__InexactEquals(oEvidpopl.FIELDGET(FormSymbols._prav), ".T.");
			this.oDCchkDP.Value = __Usual.__InexactEquals(oEvidpopl.FIELDGET(FormSymbols._chkdp), ".T.");
			this.oDCchkDP2006.Value = __Usual.__InexactEquals(oEvidpopl.FIELDGET(FormSymbols._chkdp2006), ".T.");
			// With G_RC_LOMITKO the slash is removed so the mask can put it back; "800101/1234" is
			// stored in the field as "8001011234". The mask is set only for rows with prav false,
			// so a company IČO shows without a slash.
			if (G_RC_LOMITKO)
			{
				if (!(bool)this.oDCprav.Value)
				{
					this.BirthNumberEdit.Picture = "@R 999999/9999";
				}
				this.BirthNumberEdit.Value = AllTrim(StrTran(oEvidpopl.FIELDGET(FormSymbols._rc), "/", ""));
			}
			else
			{
				this.BirthNumberEdit.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._rc));
			}

			this.oDCID_MCASTI.Value = oEvidpopl.FIELDGET(FormSymbols._id_mcasti);

			this.oDCpov_rodcis.Value = oEvidpopl.FIELDGET(FormSymbols._pov_rodcis);

			if (this.P_ICODPH)
			{
				this.oDCDIC.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._dic));
				this.oDCIco_dph.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._ico_dph));
			}
			// The kataster IČO control is always shown in this mode; it takes ico for prav rows
			// and icou otherwise, and 0 when no row matches.
			if (G_KATASTER)
			{
				this.oDCtxtICO.Show();
				this.oDCICO.Show();
				cSql = "select * from kataster_ico where rodcis=" + AllTrim(Str(G_RODCIS));
				cSql += " and " + G_KSPodmienka;
				oKataster_ico = new SQLSelect(cSql, oSpojenie1);
				oKataster_ico.Execute();
				if (!(bool)ShowSelError_xide(false, false, oKataster_ico))
				{
					OZT(AllTrim(Str(G_RODCIS)) + "/" + (string)G_INDKS[0], "Chyba pri aktualizácii IČA pre kataster ");
				}
				else
				{
					if ((bool)oKataster_ico.BoF && (bool)oKataster_ico.EoF)
					{
						this.oDCICO.Value = 0;
					}
					else
					{
						if ((bool)this.oDCprav.Value)
						{
							this.oDCICO.Value = AllTrim(Str(oKataster_ico.FIELDGET(FormSymbols._ico)));
						}
						else
						{
							this.oDCICO.Value = AllTrim(Str(oKataster_ico.FIELDGET(FormSymbols._icou)));
						}
					}
					oKataster_ico.Close();
				}
			}

			// Representative and email data are found by the evidpopl row's tmst value quoted as
			// text, not by the payer number.
			cSql = (string)("select * from zastupca where tmstevidpopl='" + oEvidpopl.FIELDGET(FormSymbols._tmst) + (__Usual)"'");
			oZastupca = new SQLSelect(cSql, oSpojenie1);
			oZastupca.Execute();
			if (!(bool)ShowSelError_xide(false, false, oZastupca))
			{
				OZT("Chyba!", "Chyba pri vyhľadávaní zákonného zástupcu.");
			}
			else
			{
				if (!((bool)oZastupca.BoF && (bool)oZastupca.EoF))
				{
					// NaplnUdaje on the representative page gets the open query and is called only
					// when a row exists; the query is closed afterwards.
					this.oTPZASTUPCA.NaplnUdaje(oZastupca);
				}
				oZastupca.Close();
			}

			cSql = (string)("select * from email where tmst='" + oEvidpopl.FIELDGET(FormSymbols._tmst) + (__Usual)"'");
			oEmail = new SQLSelect(cSql, oSpojenie1);
			oEmail.Execute();
			if (!(bool)ShowSelError_xide(false, false, oEmail))
			{
				OZT("Chyba!", "Chyba pri vyhľadávaní emailu.");
			}
			else
			{
				if (!((bool)oEmail.BoF && (bool)oEmail.EoF))
				{
					this.oDCemail.Value = AllTrim((string)oEmail.FIELDGET(FormSymbols._email));
					this.oDCrodnePriezvisko.Value = AllTrim((string)oEmail.FIELDGET(FormSymbols._rodnepriezvisko));
					this.oDCcisloOP.Value = AllTrim((string)oEmail.FIELDGET(FormSymbols._cisloop));
					this.oDCplatnostOP.Value = AllTrim((string)oEmail.FIELDGET(FormSymbols._platnostop));
					this.oDCrodinnyStav.Value = AllTrim((string)oEmail.FIELDGET(FormSymbols._rodinnystav));
					this.oDCmiestoNarodenia.Value = AllTrim((string)oEmail.FIELDGET(FormSymbols._miestonarodenia));
					this.oDCstatnaPrislusnost.Value = AllTrim((string)oEmail.FIELDGET(FormSymbols._statnaprislusnost));
				}
				oEmail.Close();
			}

			// With G_FAKT_ADRESA the billing fields are either filled from the first fakt_adresa
			// row or reset to empty values with "Slovensko" as the state.
			if (G_FAKT_ADRESA)
			{
				cSql = "select * from fakt_adresa where rodcis=" + AllTrim(Str(G_RODCIS)) + " and " + G_KSPodmienka;

				oFakt_adresa = new SQLSelect(cSql, oSpojenie1);
				oFakt_adresa.Execute();
				if (!(bool)ShowSelError_xide(false, false, oFakt_adresa))
				{
					OZT(AllTrim(Str(G_RODCIS)) + "/" + (string)G_INDKS[0], "Chyba pri aktualizácii fakturačnej adresy ");
				}
				else
				{
					if ((bool)oFakt_adresa.BoF && (bool)oFakt_adresa.EoF)
					{
						this.oDCf_meno.Value = "";
						this.oDCf_ulica.Value = "";
						this.oDCf_cisul.Value = "";
						this.PostalCodeEdit2.Value = "";
						this.oDCf_mesto.Value = "";
						this.oDCf_stat.Value = "Slovensko";
					}
					else
					{
						this.oDCf_meno.Value = AllTrim((string)oFakt_adresa.FIELDGET(FormSymbols._meno));
						this.oDCf_ulica.Value = AllTrim((string)oFakt_adresa.FIELDGET(FormSymbols._ulica));
						// The billing house number is cleared first and set only when street
						// splitting is on; otherwise the whole street text stays in f_ulica.
						this.oDCf_cisul.Value = "";
						if (G_CISULIC)
						{
							aCUL = (__Array)RozdelUlicu(AllTrim((string)oFakt_adresa.FIELDGET(FormSymbols._ulica)));
							this.oDCf_ulica.Value = aCUL[0];
							this.oDCf_cisul.Value = aCUL[1];
						}
						this.PostalCodeEdit2.Value = AllTrim((string)oFakt_adresa.FIELDGET(FormSymbols._psc));
						this.oDCf_mesto.Value = AllTrim((string)oFakt_adresa.FIELDGET(FormSymbols._mesto));
						// f_stat is read only when the result has an F_STAT column, and a NIL or
						// empty value falls back to "Slovensko".
						if (!IsNil(oFakt_adresa.FieldInfo(1, "F_STAT")))
						{
							this.oDCf_stat.Value = (IsNil(oFakt_adresa.FIELDGET(FormSymbols._f_stat)) || Empty(oFakt_adresa.FIELDGET(FormSymbols._f_stat))) ? "Slovensko" : AllTrim((string)oFakt_adresa.FIELDGET(FormSymbols._f_stat));
						}
					}
					oFakt_adresa.Close();
				}
			}

			this.oDCIDGovis.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._idgovis));

			if (G_CA)
			{
				// Under G_CA an empty id becomes "0"; without it the trimmed text is used as is.
				this.oDCIDCA.Value = Empty(oEvidpopl.FIELDGET(FormSymbols._idca)) ? (__Usual)"0" : oEvidpopl.FIELDGET(FormSymbols._idca);
			}
			else
			{
				this.oDCIDCA.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._idca));
			}
			// P_IDGovis holds the Govis id as loaded into the control.
			this.P_IDGovis = (string)this.oDCIDGovis.Value;

			this.oDCrcmanzel.Value = AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._rcmanzel));
			this.oDCchkZtp.Value = __Usual.__InexactEquals(oEvidpopl.FIELDGET(FormSymbols._chkztp), ".T.");
			// An empty stored date gives CToD(""), an empty date; otherwise the text is converted
			// by CToD.
			this.oDCdatplatztp.Value = Empty(AllTrim((string)oEvidpopl.FIELDGET(FormSymbols._datplatztp))) ? CToD("") : CToD((string)oEvidpopl.FIELDGET(FormSymbols._datplatztp));

			oEvidpopl.Close();
		}
		else if (pAKCIA == "N")
		{
			this.oDCf_meno.Value = "";
			this.oDCf_ulica.Value = "";
			this.oDCf_cisul.Value = "";
			this.PostalCodeEdit2.Value = "";
			this.oDCf_mesto.Value = "";
			this.oDCf_stat.Value = "Slovensko";

			this.oDCrcmanzel.Value = "";
			this.oDCchkZtp.Value = false;
			this.oDCdatplatztp.Value = "";
			this.oDCdatum_podania.Value = "";

			this.oCCbtnkopia.Hide();
			this.oDCcisul.Value = "";
			this.oTPPRECHBYDLISKO.NaplnPrechbydlisko("cisulp", __Usual._NIL, "");

			this.BirthNumberEdit.Value = "";
			if (G_KATASTER)
			{
				this.oDCtxtICO.Show();
				this.oDCICO.Show();
				this.oDCICO.Value = 0;
			}
			// The mask test reads prav from the evidpopl query run for G_RODCIS and sets the slash
			// mask only when it compares equal to ".F.".
			if (G_RC_LOMITKO)
			{
				if (__Usual.__InexactEquals(oEvidpopl.FIELDGET(FormSymbols._prav), ".F."))
				{
					this.BirthNumberEdit.Picture = "@R 999999/9999";
				}
			}

			// The municipality code defaults to G_KodObce only when that value is not empty.
			if (Len(G_KodObce) != 0)
			{
				this.oDCObec.Value = G_KodObce;
			}
			this.oDCstatt.Value = "Slovensko";
			if (__StringEquals(G_VERSION, "Velrifen"))
			{
				if ((G_DANZNEHN && G_ROZDEL == 2) || __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "ROZVOJ"))
				{
					this.oDCpom_ind.Value = oEvidpopl.FIELDGET(FormSymbols._pom_ind);
				}
				else
				{
					this.oDCpom_ind.Value = 0;
				}
			}
			else
			{
				this.oDCpom_ind.Value = 0;
			}

			// Outside real-estate-tax mode the rozdel lookup runs only when G_ROZDEL is not empty;
			// otherwise SecondaryEdit keeps its initial value.
			if (G_SYSTEM || (__StringEquals(G_VERSION, "Velrifen") && __StringEquals(CCODE, "referentka")))
			{
				if (G_DANZNEHN)
				{
					this.SecondaryEdit.Value = SelectValueNumeric(G_DBESKRATKA, "rozdel", "rodcis=" + AllTrim(Str(G_RODCIS)) + " and " + G_KSPodmienka);
				}
				else
				{
					if (!Empty(G_ROZDEL))
					{
						this.SecondaryEdit.Value = SelectValueNumeric(G_DBESKRATKA, "rozdel", "rodcis=" + AllTrim(Str(G_RODCIS)) + " and " + G_KSPodmienka);
					}
				}
			}
			else
			{
				this.oDCFixedText19.Destroy();
				this.SecondaryEdit.Destroy();
			}
			this.oDCID_MCASTI.Value = 0;
			this.oDCpov_rodcis.Value = 0;
			this.oDCIDGovis.Value = "";
			this.oDCIDCA.Value = "";
			oEvidpopl.Close();
			this.oDCRodcis.Destroy();
		}

		// The title list is filled after either mode branch, in this fixed order, so the choices
		// are the same for new and existing records.
		this.oDCtitul.AddItem("Bc.");
		this.oDCtitul.AddItem("BcA.");
		this.oDCtitul.AddItem("CSc.");
		this.oDCtitul.AddItem("DiS");
		this.oDCtitul.AddItem("doc.");
		this.oDCtitul.AddItem("Dr.");
		this.oDCtitul.AddItem("DrSc.");
		this.oDCtitul.AddItem("Ing.");
		this.oDCtitul.AddItem("Ing. arch.");
		this.oDCtitul.AddItem("JUDr.");

		this.oDCtitul.AddItem("MgA.");
		this.oDCtitul.AddItem("Mgr.");
		this.oDCtitul.AddItem("MUDr.");
		this.oDCtitul.AddItem("MVDr.");
		this.oDCtitul.AddItem("PaedDr.");
		this.oDCtitul.AddItem("Ph. D.");
		this.oDCtitul.AddItem("PharmDr.");
		this.oDCtitul.AddItem("PhDr.");
		this.oDCtitul.AddItem("prof.");
		this.oDCtitul.AddItem("RNDr.");
		this.oDCtitul.AddItem("Th. D.");
		this.oDCtitul.AddItem("ThDr.");
		this.oDCtitul.AddItem("ThLic.");

		// Focus goes to the birth-number field last, after all relabelling and filling.
		this.BirthNumberEdit.SetFocus();

		return __Usual._NIL;
	}
}
