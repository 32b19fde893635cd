/*
 * Saves a taxpayer's edited data to SQL tables: the cadastre ICO row, a yearly note, and the copy
 * of a taxpayer from the overall register into the current one. Each method reads with an
 * SQLSelect on oSpojenie1 and writes by sending StmtExec with a built SQL string to the shell
 * window or the owner, treating a false result as failure. Missing positional arguments become
 * NIL. ZaradZCelkovejEvidencie also drives the transaction: it rolls back on most failures,
 * commits only after the CRC and journal steps, and moves the shared G_RODCIS1 to the new row when
 * one is copied.
 */
using XSharp;
using VO;
using static Global.Functions;
using static Utilities.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class WinEdit : VO.DataWindow
{
	/// <summary>
	/// Keeps the kataster_ico row for rodcis in step with the ICO field. It inserts a row when the
	/// field is filled and none exists, updates it when the stored ico differs, and deletes it when
	/// the field is empty. Each write is followed by ZapisCRC, or by NulujCRC on delete. Returns
	/// true when the cadastre feature is off or every step passes, and false on any failure.
	/// </summary>
	public virtual __Usual ZapisKatasterIco(params __Usual[] args)
	{
		__Usual lrodcis = (args != null && args.Length > 0) ? args[0] : __Usual._NIL;
		SQLSelect oServer;
		string cMemo = "", cSQL = "", cOriginal = "", cICO = "";
		bool lCommit, lOk;
		__Float lIcoChanged;
		__Usual retVal;

		if (!G_KATASTER)
		{
			retVal = true;
		}
		else
		{
			// icoU stays "0" when prav is set. Otherwise it is the first six characters of the
			// ICO, with the third digit lowered by 5 when it is 5 or more, so 127345 becomes
			// 122345.
			cICO = "0";
			if (RT.Empty(oDCICO.Value))
			{
				lCommit = false;
			}
			else
			{
				lCommit = true;
			}
			if (!(bool)oDCprav.Value)
			{
				cICO = Core.Left(Core.AllTrim(RT.Str(oDCICO.Value)), 6);
				if (RT.Val(RT.SubStr(cICO, 3, 1)) >= 5)
				{
					cICO = RT.SubStr(cICO, 1, 2) + Core.AllTrim(RT.Str(RT.Val(RT.SubStr(cICO, 3, 1)) - 5)) + RT.SubStr(cICO, 4, 3);
				}
			}
			cSQL = "select ico,tmst from kataster_ico where rodcis=" + Core.AllTrim(RT.Str(lrodcis));
			cSQL += " and " + G_KSPodmienka;
			oServer = new SQLSelect(cSQL, oSpojenie1);
			oServer.Execute();
			if (!(bool)ShowSelError_xide(false, false, oServer))
			{
				OZT(Core.AllTrim(RT.Str(lrodcis)) + "/" + G_INDKS[0], "Chyba pri hľadaní IČA pre kataster");
				retVal = false;
			}
			else
			{
				// BoF and EoF both true means the select returned no row.
				if ((bool)oServer.BoF && (bool)oServer.EoF)
				{
					oServer.Close();
					// An empty field with no stored row needs no write and still returns true.
					if (lCommit)
					{
						cOriginal = (string)ZistiTimeStamp();
						cSQL = "insert into kataster_ico values ('" + cOriginal + "'," + Core.AllTrim(RT.Str(lrodcis)) + ",'" + G_KSYMBOL;
						cSQL += "'," + Core.AllTrim(RT.Str(oDCICO.Value)) + "," + cICO + ",0," + Core.AllTrim(RT.Str(G_ID_MCASTI)) + ")";
						lOk = (bool)RT.Send(oShellOkno, "StmtExec", cSQL);
						if (!lOk)
						{
							return false;
						}
						if (!(bool)ZapisCRC(lrodcis, Core.AllTrim(RT.Str(oDCICO.Value)), oDCprav.Value))
						{
							return false;
						}
					}
				}
				else
				{
					// The stored tmst is the key for the later update or delete.
					cMemo = (string)oServer.FIELDGET(FormSymbols._tmst);
					lIcoChanged = (__Float)oServer.FIELDGET(FormSymbols._ico);
					oServer.Close();
					if (lCommit)
					{
						// Both sides go through Str and AllTrim, so a numeric stored ico compares
						// equal to the same value typed in the field.
						if (Core.AllTrim(RT.Str(oDCICO.Value)) == Core.AllTrim(RT.Str(lIcoChanged)))
						{
							// didn't change -> nothing to do
						}
						else
						{
							// For the Str(): in here ico is a USUAL, one of its properties is width, therefore the conversion to AllTrim is needed
							cSQL = "update kataster_ico set ico=" + Core.AllTrim(RT.Str(oDCICO.Value)) + ", icoU=" + cICO;
							cSQL += " where tmst='" + cMemo + "'";
							lOk = (bool)RT.Send(oShellOkno, "StmtExec", cSQL);
							if (!lOk)
							{
								return false;
							}
							if (!(bool)ZapisCRC(lrodcis, Core.AllTrim(RT.Str(oDCICO.Value)), oDCprav.Value))
							{
								return false;
							}
						}
					}
					else
					{
						cSQL = "delete from kataster_ico where tmst='" + cMemo + "'";
						lOk = (bool)RT.Send(oShellOkno, "StmtExec", cSQL);
						if (!lOk)
						{
							return false;
						}
						// The CRC is cleared with the ico that was stored, since the field is now
						// empty.
						if (!(bool)NulujCRC(lrodcis, Core.AllTrim(RT.Str(lIcoChanged)), oDCprav.Value))
						{
							return false;
						}
					}
				}
				retVal = true;
			}
		}
		return retVal;
	}

	/// <summary>
	/// Inserts the note for rodcis in the current year and KS scope, or updates it if one exists.
	/// Statements go to the owner window. Returns false on a select or write failure, else true.
	/// </summary>
	public virtual __Usual ZapisPoznamky(params __Usual[] args)
	{
		__Usual lrodcis = (args != null && args.Length > 0) ? args[0] : __Usual._NIL;
		__Usual lpozn = (args != null && args.Length > 1) ? args[1] : __Usual._NIL;
		SQLSelect oServer;
		string cSQL;
		bool lOk;

		cSQL = "select * from poznamka where " + G_RokPodmienka + " and rodcis=" + Core.AllTrim(RT.Str(lrodcis));
		cSQL += " and " + G_KSPodmienka;
		oServer = new SQLSelect(cSQL, oSpojenie1);
		oServer.Execute();
		if (!(bool)ShowSelError_xide(false, false, oServer))
		{
			OZT(Core.AllTrim(RT.Str(lrodcis)) + "/" + G_INDKS[0], "Chyba pri hľadaní poznámky");
			return false;
		}
		else
		{
			if ((bool)oServer.BoF && (bool)oServer.EoF)
			{
				oServer.Close();
				cSQL = "insert into poznamka values('" + (string)ZistiTimeStamp() + "'," + Core.AllTrim(RT.Str(lrodcis));
				// Single quotes in the note are doubled, so O'Neil is written as 'O''Neil' and the
				// literal stays closed. The ?? turns a null from AllTrim into an empty note.
				cSQL += ",'" + (string)G_INDKS[0] + "','" + (Core.AllTrim((string)lpozn) ?? "").Replace("'", "''") + "'";
				cSQL += "," + Core.AllTrim(RT.Str(lrodcis)) + "," + G_ROK + ",'" + G_ROK + "')";
				lOk = (bool)RT.Send(this.Owner, "StmtExec", cSQL);
				if (!lOk)
				{
					return false;
				}
			}
			else
			{
				oServer.Close();
				cSQL = "update poznamka set pozn='" + (Core.AllTrim((string)lpozn) ?? "").Replace("'", "''") + "'";
				cSQL += ",id_mcasti=" + G_ROK;
				cSQL += " where rodcis=" + Core.AllTrim(RT.Str(lrodcis)) + " and ";
				cSQL += G_KSPodmienka + " and " + G_RokPodmienka;
				lOk = (bool)RT.Send(this.Owner, "StmtExec", cSQL);
				if (!lOk)
				{
					return false;
				}
			}
			return true;
		}
	}

	/// <summary>
	/// Files a taxpayer from the overall register into the current one and commits. It always
	/// returns NIL, and a failure shows only as an early return. That return follows a rollback,
	/// except when InsertE_SKRATKA fails.
	/// </summary>
	public virtual __Usual ZaradZCelkovejEvidencie(params __Usual[] args)
	{
		__Usual pRC = (args != null && args.Length > 0) ? args[0] : __Usual._NIL;
		__Usual pPrav = (args != null && args.Length > 1) ? args[1] : __Usual._NIL;
		__Usual pRozdel = (args != null && args.Length > 2) ? args[2] : __Usual._NIL;
		int maxRodcisNew;
		string cSQL, cOriginal;
		int orig = 0;
		bool lOk;

		// A copy is made only when split access is configured and the given split number is
		// positive and differs from G_ROZDEL. Otherwise G_RODCIS1 is used as it is.
		if (!RT.Empty(G_ROZDEL_PRISTUP) && pRozdel > 0)
		{
			if (pRozdel != G_ROZDEL)
			{
				__Usual uMaxRodcis = ZistiMaxRodcis();
				if (RT.IsNil(uMaxRodcis) || (int)uMaxRodcis < 0)
				{
					RT.Send(oShellOkno, "Rollback");
					return __Usual._NIL;
				}
				maxRodcisNew = (int)uMaxRodcis;
				// The insert has no column list, so this select must match evidpopl's column
				// order, including the empty columns added for P_ICODPH and G_FAKT_ADRESA. It
				// copies the source row under the new rodcis, with the current timestamp as tmst
				// and zeroes for the skipped columns.
				cSQL = "insert into evidpopl select convert(char(24),CURRENT_TIMESTAMP,113)," + Core.AllTrim(RT.Str(maxRodcisNew));
				cSQL += ",PRIEZV,MENO,TITUL,ULICA,OBEC,PSC,NAZOV,STATT,TELEFON,FAX,ULICAP,";
				cSQL += "OBECP,PSCP,NAZOVP,STATP,TELEFP,FAXP,PEN_UST,UCET,NSKB,POZN";
				// When G_DAP_GDPR contains rcico, rc is stored through the Crypt function of the
				// GCryptZdroj database.
				if (Core.At("rcico", G_DAP_GDPR) != 0)
				{
					cSQL += ",[" + GCryptZdroj + "].[dbo].[Crypt](RTrim(rc),31)";
				}
				else
				{
					cSQL += ",RC";
				}
				cSQL += ",PRAV,0,0,0,0,0,0,0,0,";
				cSQL += "0,0,0,0,0,0,0,0,0,A_ROK,priezvisko,0,0,0,0,0,0,0,0,0,ICO,";
				cSQL += "priezv_bez_abc,chkdp,FOico,FOfirma,pravna_forma,postav_k_PO,POV_RODCIS,ID_MCASTI,DATUM_PODANIA,POM_IND";
				cSQL += ",chkDP2006";
				if (P_ICODPH)
				{
					cSQL += ",'',''";
				}
				if (G_FAKT_ADRESA)
				{
					cSQL += ",''";
				}
				cSQL += ",IDGovis,IDCA";
				cSQL += ",rcmanzel,chkZtp,datplatztp";
				cSQL += " from evidpopl where rodcis=" + Core.AllTrim(RT.Str(G_RODCIS1));
				lOk = (bool)RT.Send(oShellOkno, "StmtExec", cSQL);
				if (!lOk)
				{
					RT.Send(oShellOkno, "Rollback");
					return __Usual._NIL;
				}
				// From here on, every step works on the new row.
				G_RODCIS1 = maxRodcisNew;
				orig = G_RODCIS1;
			}
			else
			{
				orig = G_RODCIS1;
			}
		}
		else
		{
			orig = G_RODCIS1;
		}

		if (!(bool)RT.Send(oShellOkno, "InsertE_SKRATKA", G_RODCIS1, G_INDKS[0], G_ROZDEL, false))
		{
			return __Usual._NIL;
		}

		if (G_DANZNEHN)
		{
			// Slashes are removed, so 123/456 becomes 123456, and the ico is written only if what
			// remains is all digits.
			string cIcoCislo = RT.Len(pRC) > 1 ? (string)RT.StrTran(Core.AllTrim((string)pRC), "/", "") : "";
			if (RT.Len(pRC) > 1 && JeLenCislice(cIcoCislo))
			{
				UpdateTable("Evidpopl",
					"ico=" + cIcoCislo,
					"rodcis=" + Core.AllTrim(RT.Str(G_RODCIS1)),
					true);
			}
		}

		if (!(bool)ZapisCRC(G_RODCIS1, pRC, pPrav))
		{
			RT.Send(oShellOkno, "Rollback");
			return __Usual._NIL;
		}

		cSQL = "evidpopl";
		// The tmst of the filed row keys the journal entry.
		cOriginal = (string)SelectValueString(cSQL, "tmst", "rodcis=" + Core.AllTrim(RT.Str(G_RODCIS1)));
		RT.Send(oShellOkno, "P_Zurnal", cOriginal, CCODE, G_RODCIS1, "Z", "M", "evidpopl", 0);

		RT.Send(oShellOkno, "Commit");
		oInfoOkno.info("Zaraďujem do evidencie poplatníkov", pRC);
		if (G_IbaJeden)
		{
			G_RODCIS = orig;
			G_PRIEZV = Core.AllTrim((string)oDCPriezvisko.CurrentText);
			if (PAR_INDEX == "priezv")
			{
				RT.Send(oShellOkno, "ReOpenEvidOkno", G_RODCIS, G_PRIEZV);
			}
			else
			{
				RT.Send(oShellOkno, "ReOpenEvidOkno");
			}
		}
		else
		{
			RT.Send(oShellOkno, "ReOpenEvidOkno", G_RODCIS1, G_PRIEZV);
		}

		oInfoOkno.Hide();
		return __Usual._NIL;
	}

	/// <summary>
	/// Returns true only for a non-empty string made entirely of ASCII digits 0 to 9. A null or
	/// empty string gives false.
	/// </summary>
	private static bool JeLenCislice(string cText)
	{
		if (string.IsNullOrEmpty(cText))
		{
			return false;
		}
		foreach (char c in cText)
		{
			if (c < '0' || c > '9')
			{
				return false;
			}
		}
		return true;
	}
}
