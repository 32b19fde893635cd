/*
 * Compares the poznamka notes between the previous and last year, optionally copies them forward,
 * and runs GDPR actions for the current person, all over the shared connection oSpojenie1. The
 * note check runs two SQL queries and gathers every difference into one text buffer. That text is
 * shown in an info panel offering the transfer, but only when G_THINK is set or the login is
 * devuser. Each GDPR handler calls a Parametre function with G_RODCIS, writes any text returned to
 * a fixed file under G_TEMP_TXT and opens it; the forgetting action first asks for a year and the
 * SQL password.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;

public partial class ParamOkno : DialogWindow
{
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnKontrPrenosPoznamka(params __Usual[] args)
	{
		string cSql = "";
		string cErr = "";
		SQLSelect oDataServer;
		// i counts how many difference sections were added to cErr (zero, one or two); zero later
		// means every note matched.
		int i = 0;
		int nRes;
		// First query: rows from the previous year with a non-empty note whose rodcis has no row
		// at all in the last year, for the same ks taken from the first element of G_INDKS.
		cSql = "select * from poznamka where a_rok='" + SqlText(Global.Functions.G_ROK_PREDCH) + "' and ks='" + SqlText((string)Global.Functions.G_INDKS[0]) + "' and len(pozn)>0";
		cSql = cSql + " and rodcis not in (select rodcis from poznamka where a_rok='" + SqlText(Global.Functions.G_ROK_LAST) + "' and ks='" + SqlText((string)Global.Functions.G_INDKS[0]) + "')";
		oDataServer = new SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
		oDataServer.Execute();
		// On a select error the info window is hidden, P_ERROR is set and the method returns
		// false, so the second query never runs.
		if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, new __Usual(oDataServer)))
		{
			Global.Functions.oInfoOkno.Hide();
			Global.Functions.P_ERROR = true;
			return false;
		}
		else
		{
			Global.Functions.oInfoOkno.Hide();
			// BoF and EoF both true means the result set is empty, and no section is added.
			if ((bool)oDataServer.BoF && (bool)oDataServer.EoF)
			{
				oDataServer.Close();
			}
			else
			{
				cErr = cErr + "Poznámka existujúca v " + Global.Functions.G_ROK_PREDCH + " neexistujúca v " + Global.Functions.G_ROK_LAST + "\r\n";
				cErr = cErr + "--------------------------------------------------\r\n";
				i++;
				nRes = 0;
				while (!(bool)oDataServer.EoF)
				{
					cErr = cErr + XSharp.RT.Functions.Str(oDataServer.FIELDGET(ControlSymbols._rodcis)) + "  " + XSharp.Core.Functions.AllTrim((string)oDataServer.FIELDGET(ControlSymbols._pozn)) + "\r\n";
					nRes++;
					// nRes is incremented before the check, so the listing stops after the 31st
					// row: when row 31 is appended, nRes becomes 31 and 31 > 30 breaks.
					if (nRes > 30)
					{
						break;
					}
					oDataServer.Skip();
				}
				oDataServer.Close();
			}
		}
		// Reset because the first loop may have left nRes non-zero.
		nRes = 0;
		// Self-join pairing each previous-year row with the last-year row of the same rodcis and
		// ks whose note differs; each note is aliased as pozn followed by its year, which is how
		// the loop below reads them back.
		cSql = "select a.rodcis as rodcis,a.ks,a.a_rok,rtrim(a.pozn) as pozn" + Global.Functions.G_ROK_PREDCH + ",rtrim(b.pozn) as pozn" + Global.Functions.G_ROK_LAST + " from poznamka a,poznamka b";
		cSql = cSql + " where len(a.pozn)>0 " + " and b.a_rok='" + SqlText(Global.Functions.G_ROK_LAST) + "' and a.a_rok='" + SqlText(Global.Functions.G_ROK_PREDCH) + "' and a.ks='" + SqlText((string)Global.Functions.G_INDKS[0]) + "' and b.ks='" + SqlText((string)Global.Functions.G_INDKS[0]) + "'";
		cSql = cSql + " and a.rodcis=b.rodcis and a.ks=b.ks and a.pozn<>b.pozn";

		oDataServer = new SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
		oDataServer.Execute();
		if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, new __Usual(oDataServer)))
		{
			Global.Functions.oInfoOkno.Hide();
			Global.Functions.P_ERROR = true;
			return false;
		}
		Global.Functions.oInfoOkno.Hide();
		if ((bool)oDataServer.BoF && (bool)oDataServer.EoF)
		{
			oDataServer.Close();
		}
		else
		{
			cErr = cErr + "\r\nPoznámka v " + Global.Functions.G_ROK_PREDCH + " zmenená v roku " + Global.Functions.G_ROK_LAST + "\r\n";
			cErr = cErr + "--------------------------------------------------------\r\n";
			i++;
			while (!(bool)oDataServer.EoF)
			{
				// rodcis is printed five wide with no decimals; the next line indents seven spaces
				// so the last-year note sits under the previous-year one. This listing stops after
				// 11 rows (nRes > 10).
				cErr = cErr + XSharp.RT.Functions.Str(oDataServer.FIELDGET(ControlSymbols._rodcis), 5, 0) + " " + Global.Functions.G_ROK_PREDCH + ":" + XSharp.Core.Functions.AllTrim((string)oDataServer.FIELDGET("pozn" + Global.Functions.G_ROK_PREDCH)) + "\r\n";
				cErr = cErr + "       " + Global.Functions.G_ROK_LAST + ":" + XSharp.Core.Functions.AllTrim((string)oDataServer.FIELDGET("pozn" + Global.Functions.G_ROK_LAST)) + "\r\n";
				nRes = nRes + 1;
				if (nRes > 10)
				{
					break;
				}
				oDataServer.Skip();
			}
			oDataServer.Close();
		}
		if (i == 0)
		{
			UTILDZN.Functions.OZT("Kontrola poznámky v " + Global.Functions.G_ROK_PREDCH + " a " + Global.Functions.G_ROK_LAST, "Všetky poznámky sa rovnajú");
		}
		else if (Global.Functions.G_THINK || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.SQL_KOD_LOGIN), "devuser"))
		{
			// Other users who have differences get no panel and no message; the method just
			// returns true.
			Global.Functions.oInfoPanel = new InfoPanel(new __Usual(Global.Functions.oShellOkno));
			XSharp.RT.Functions.Send(new __Usual(Global.Functions.oInfoPanel), "napln", "Chceš prevod poznámky ?", cErr);
			XSharp.RT.Functions.Send(new __Usual(Global.Functions.oInfoPanel), "show");
			// InfoPanel_OK is read after show returns; if true, PrevodPoznamky performs the
			// transfer.
			if ((bool)XSharp.RT.Functions.IVarGet(Global.Functions.oInfoPanel, "InfoPanel_OK"))
			{
				Parametre.Functions.PrevodPoznamky();
				UTILDZN.Functions.OZT("Prevod poznámky", "Koniec");
			}
			else
			{
				UTILDZN.Functions.OZT("Porovnanie poznámok", "Bez prevodu poznámky");
				return true;
			}
		}
		return true;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnGDPRinfo(params __Usual[] args)
	{
		string cGDPRinfo = "";

		// The overview text comes from G_DPRPrehlad for the current person and year, using the
		// database, source, GDPR and crypt globals.
		cGDPRinfo = (string)Parametre.Functions.G_DPRPrehlad(new __Usual(Global.Functions.oSpojenie1), Global.Functions.G_RODCIS, __Usual._NIL, Global.Functions.G_ROK, Global.Functions.SQL_DATABAZA, Global.Functions.SQL_UCTZDROJ, Global.Functions.G_DAP_GDPR, Global.Functions.GCryptZdroj, "rcico");
		// The fixed file name is overwritten on each call and then opened.
		XSharp.Core.Functions.MemoWrit(Global.Functions.G_TEMP_TXT + "\\GDPRinfo.txt", cGDPRinfo);

		UTILDZN.Functions.FileOpen(Global.Functions.G_TEMP_TXT + "\\GDPRinfo.txt");

		return new __Usual(this);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnGDPRTest(params __Usual[] args)
	{
		Parametre.Functions.GDPRTest(new __Usual(Global.Functions.oSpojenie1), Global.Functions.G_RODCIS, true);

		return new __Usual(this);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnGDPRZabudnutie(params __Usual[] args)
	{
		string cDoc = "";
		string cHeslo = "";
		string cRok = "";

		object oDialog = new DIALOG2(new __Usual(this));
		XSharp.RT.Functions.IVarPut(oDialog, "Caption", "Zadaj rok a heslo");
		// The second edit is masked as a password; the first defaults to the year of GToDay.
		Layout.Password((SingleLineEdit)((Window)oDialog).GetControl("SecondEdit"));
		XSharp.RT.Functions.Send(new __Usual(oDialog), "setValue1", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.Year(Global.Functions.GToDay))));

		XSharp.RT.Functions.Send(new __Usual(oDialog), "setValue2", "");
		XSharp.RT.Functions.Send(new __Usual(oDialog), "show");

		// P_DIALOG1 equal to "_NAVRAT" marks a cancelled dialog; both values are cleared before
		// returning.
		if (__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(oDialog, "P_DIALOG1"), "_NAVRAT"))
		{
			XSharp.RT.Functions.IVarPut(oDialog, "P_DIALOG1", "");
			XSharp.RT.Functions.IVarPut(oDialog, "P_DIALOG2", "");
			return new __Usual(this);
		}

		cRok = XSharp.Core.Functions.AllTrim((string)XSharp.RT.Functions.IVarGet(oDialog, "P_DIALOG1"));
		cHeslo = (string)XSharp.RT.Functions.IVarGet(oDialog, "P_DIALOG2");

		// The entered text must match SQL_HESLO exactly (ordinary string equality); otherwise a
		// refusal is shown and nothing is done.
		if (Global.Functions.SQL_HESLO == cHeslo)
		{
		}
		else
		{
			UTILDZN.Functions.OZT("Oznam", "Neoprávnený prístup");
			return new __Usual(this);
		}

		// Called with false and the chosen year; an empty result writes no file.
		cDoc = (string)Parametre.Functions.GDPRZabudnutie(new __Usual(Global.Functions.oSpojenie1), Global.Functions.G_RODCIS, false, cRok);
		if (!XSharp.RT.Functions.Empty(cDoc))
		{
			XSharp.Core.Functions.MemoWrit(Global.Functions.G_TEMP_TXT + "\\GDPRzabudnutie.txt", cDoc);

			UTILDZN.Functions.FileOpen(Global.Functions.G_TEMP_TXT + "\\GDPRzabudnutie.txt");
		}

		return new __Usual(this);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnGDPRZabudnutieObnovenie(params __Usual[] args)
	{
		string cTxt = "";

		// Same function called with true and no year; the text is written and opened only when it
		// is non-empty.
		cTxt = (string)Parametre.Functions.GDPRZabudnutie(new __Usual(Global.Functions.oSpojenie1), Global.Functions.G_RODCIS, true);
		if (!XSharp.RT.Functions.Empty(cTxt))
		{
			XSharp.Core.Functions.MemoWrit(Global.Functions.G_TEMP_TXT + "\\GDPRobnoveniezabudnutia.txt", cTxt);

			UTILDZN.Functions.FileOpen(Global.Functions.G_TEMP_TXT + "\\GDPRobnoveniezabudnutia.txt");
		}

		return new __Usual(this);
	}
}
