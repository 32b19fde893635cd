/*
 * Dialog handlers that change settings and data tables through SQL sent as late-bound calls by
 * method name. Statements run through the dialog's owner or through the shell window, and each
 * handler then sends Rollback or Commit to the shell window. Several handlers read or change
 * shared Global.Functions flags. btnZrusCitanie closes the window, and other handlers show results
 * with OZT or in a text file.
 */
using System;
using XSharp;

public partial class ParamOkno : VO.DialogWindow
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnZmenaKody(params __Usual[] args)
	{
		string cSql;
		// Builds one UPDATE for the kody row whose tmst equals G_KODY_TMST. Each of the six dialog
		// values is trimmed and passed through SqlText before it is quoted.
		cSql = "update kody set " +
			"priezvisko = '" + SqlText(XSharp.Core.Functions.AllTrim((string)oDCpriezvisko.Value)) + "'" +
			",kod_posta = '" + SqlText(XSharp.Core.Functions.AllTrim((string)oDCKOD_POSTA.Value)) + "'" +
			",telefon = '" + SqlText(XSharp.Core.Functions.AllTrim((string)oDCtelefon.Value)) + "'" +
			",email = '" + SqlText(XSharp.Core.Functions.AllTrim((string)oDCemail.Value)) + "'" +
			",komentar = '" + SqlText(XSharp.Core.Functions.AllTrim((string)oDCKOMENTAR.Value)) + "'" +
			",rozne = '" + SqlText(XSharp.Core.Functions.AllTrim((string)oDCrozne.Value)) + "'" +
			" where tmst='" + Global.Functions.G_KODY_TMST + "'";
		// The owner runs the statement, but the shell window gets Rollback or Commit. A failure
		// returns NIL, and success returns the dialog.
		if (!(bool)Send(this.Owner, "StmtExec", cSql))
		{
			ShellSend("Rollback");
			return __Usual._NIL;
		}
		else
		{
			ShellSend("Commit");
			UTILDZN.Functions.OZT("Informácia", "Zmena v KODY bola vykonaná. Zmena sa aplikuje po reštarte programu.");
		}
		return new __Usual(this);
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnZobrazSamo(params __Usual[] args)
	{
		string cSql;
		string cText;
		cText = "";
		cSql = "select * from samo";
		VO.SQLSelect oTable;
		oTable = (VO.SQLSelect)__Usual.ToObject(UTILDZN.Functions.SQLSel(cSql));
		// A null result or BoF shows the query text instead. The table is closed only if it
		// exists.
		if (oTable == null || (bool)oTable.BoF)
		{
			UTILDZN.Functions.OZT("PARAMETRE - btnZobrazSamo", cSql);
			if (oTable != null)
			{
				oTable.Close();
			}
			return new __Usual(this);
		}
		else
		{
			// Only the last row of samo is listed.
			oTable.GoBottom();
			// Field indexes are 1-based up to FCount, and NIL fields are skipped. Each line is
			// info item 1 justified to width 20 with '.', then " : ".
			for (int i = 1; i <= (int)oTable.FCount; i++)
			{
				if (XSharp.RT.Functions.IsNil(oTable.FIELDGET(i)))
				{
					continue;
				}
				cText += (string)(UTILDZN.Functions.leftJustify(oTable.FieldInfo(1, i), 20, ".") + " : ");
				// Info item 2 equal to "N" marks a numeric field. Str output is trimmed, so a
				// value of 5 prints as "5", not right-padded.
				if ((string)oTable.FieldInfo(2, i) == "N")
				{
					cText += XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oTable.FIELDGET(i))) + "\n";
				}
				else
				{
					cText = (string)(cText + (oTable.FIELDGET(i) + "\n"));
				}
			}
			// The text is written to samo.txt in G_TEMP_TXT, which is then opened.
			XSharp.Core.Functions.MemoWrit(Global.Functions.G_TEMP_TXT + "\\samo.txt", cText);
			UTILDZN.Functions.FileOpen(Global.Functions.G_TEMP_TXT + "\\samo.txt");
			return new __Usual(this);
		}
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnZrusCitanie(params __Usual[] args)
	{
		string cSql;

		// When G_IbaCitanie is false, the method returns NIL and leaves the window open.
		if (Global.Functions.G_IbaCitanie)
		{
			cSql = (string)UTILDZN.Functions.SelectValueString("kody", "IbaCitanie", Global.Functions.G_CCODE_podmienka);
			if (cSql == ".T.")
			{
				UTILDZN.Functions.OZT("Upozornenie", "nastavenie IbaCitanie je cez KODY\r\n\r\nsem by nemal prísť - btnZrusCitanie by sa nemalo zobrazovať");
			}
			else
			{
				// Of these branches, only G_BLOKUJ_AKTIVNU_PRACU set without "*" changes flags.
				// The others only warn, yet every path here still clears G_IbaCitanie and closes
				// the window.
				if (Global.Functions.G_IbaCitanieCezHviezdicku == "*" && Global.Functions.G_BLOKUJ_AKTIVNU_PRACU)
				{
					UTILDZN.Functions.OZT("Upozornenie", "nastavenie IbaCitanie je cez * aj cez BLOKUJ_AKTIVNU_PRACU\r\n\r\nsem by nemal prísť - btnZrusCitanie by sa nemalo zobrazovať");
				}
				else if (Global.Functions.G_IbaCitanieCezHviezdicku == "*")
				{
					UTILDZN.Functions.OZT("Upozornenie", "nastavenie IbaCitanie je cez * \r\n\r\nsem by nemal prísť - btnZrusCitanie by sa nemalo zobrazovať");
				}
				else if (Global.Functions.G_BLOKUJ_AKTIVNU_PRACU)
				{
					Global.Functions.G_BLOKUJ_AKTIVNU_PRACU = false;
					Global.Functions.G_BLOKUJ_BLOKUJ_AKTIVNU_PRACU = true;
				}
				else
				{
					UTILDZN.Functions.OZT("Upozornenie", "nastavenie IbaCitanie nie je cez * ani cez BLOKUJ_AKTIVNU_PRACU - doplniť do programu");
				}
			}
			Global.Functions.G_IbaCitanie = false;
		}
		else
		{
			UTILDZN.Functions.OZT("btnZrusCitanie", "Sem by sa nemal dostať");
			return __Usual._NIL;
		}
		Global.Functions.G_QueryClose = true;
		ShellSend("EndWindow");
		return new __Usual(this);
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnZrusKataster(params __Usual[] args)
	{
		string cSql;
		// Has no WHERE clause, so every samo row gets '!' before its trimmed IKNText: "  abc "
		// becomes "!abc". A second run gives "!!abc".
		cSql = "update samo set IKNText='!'+RTrim(LTrim(IKNText))";
		if (!(bool)Send(this.Owner, "StmtExec", cSql))
		{
			ShellSend("Rollback");
			return __Usual._NIL;
		}
		else
		{
			ShellSend("Commit");
			UTILDZN.Functions.OZT("Upozornenie", "Práca s katastrom bola zablokovaná (je nutné vypnúť a reštartovať program)");
		}
		return new __Usual(this);
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual Diakritika(params __Usual[] args)
	{
		string cSql;
		string[] aIn, aOut;
		// aIn and aOut are paired by index and must keep the same length, 25 each.
		aIn = new string[] {
			"á", "ä", "č", "ć", "ď", "é", "ě", "í", "ľ", "ĺ", "ó", "ö", "ő", "ô", "ü", "ů", "ú", "ű", "ý", "š", "ť", "ž", "ň", "ř", "ŕ"
		};

		aOut = new string[] {
			"a", "a", "c", "c", "d", "e", "e", "i", "l", "l", "o", "o", "o", "o", "u", "u", "u", "u", "y", "s", "t", "z", "n", "r", "r"
		};

		InfOznam oInfo = Global.Functions.oInfoOkno;
		oInfo.info("Čakaj", "Úprava diakritiky");
		// First copies the lowercased priezvisko into every row. Then each replacement runs in
		// array order, so "čáp" becomes "čap" at index 0 and "cap" at index 2.
		cSql = "update evidpopl set priezv_bez_abc=lower(priezvisko)";
		if (!(bool)ShellSend("StmtExec", cSql))
		{
			ShellSend("Rollback");
			return false;
		}
		else
		{
			for (int i = 0; i < aIn.Length; i++)
			{
				Global.Functions.oInfoOkno.info("Úprava diakritiky", aIn[i] + " <=> " + aOut[i]);
				cSql = "update  evidpopl set priezv_bez_abc = replace(priezv_bez_abc,'" + aIn[i] + "','" + aOut[i] + "') where priezv_bez_abc like '%" + aIn[i] + "%'";
				// Any failed statement rolls back and returns false. The single Commit comes only
				// after all 25 replacements.
				if (!(bool)ShellSend("StmtExec", cSql))
				{
					ShellSend("Rollback");
					return false;
				}
			}

			ShellSend("Commit");
		}
		return true;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual NastavE_SKRATKA(params __Usual[] args)
	{
		string cSql;

		// Val turns the year string into a number, so "2013" passes. With G_DANZNEHN set, only
		// rows for the current rozdel and ks '02' are deleted; for example, G_ROZDEL 5 gives
		// "rozdel=5".
		if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
		{
			cSql = "delete from " + Global.Functions.G_DBESKRATKA + "  where rozdel=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL)) + " and ks='02' ";
			if (!(bool)ShellSend("StmtExec", cSql))
			{
				ShellSend("Rollback");
				return false;
			}
			else
			{
				ShellSend("Commit");
			}
		}
		else
		{
			Global.Functions.oInfoOkno.info("Oprava", "Nuluj E_SKRATKA pre ks=" + Global.Functions.G_INDKS[0] + " a format=" + Global.Functions.G_FORMAT[0]);
			// Otherwise, the rows matching the G_KSPodmienka text are deleted, and the info window
			// is hidden on failure.
			cSql = "delete from " + Global.Functions.G_DBESKRATKA + " where " + Global.Functions.G_KSPodmienka;
			if (!(bool)ShellSend("StmtExec", cSql))
			{
				Global.Functions.oInfoOkno.Hide();
				ShellSend("Rollback");
				return false;
			}
			else
			{
				ShellSend("Commit");
			}
		}
		// Nastav_E_SKRATKA runs only after a successful delete and Commit in either branch.
		UTILDZN.Functions.Nastav_E_SKRATKA();
		UTILDZN.Functions.OZT("Oznam", "Nastavenie bolo vykonané");
		return true;
	}

	private static __Usual Send(__Usual target, string method, params __Usual[] args)
	{
		// Calls the named method on target at runtime through __InternalSend, so a misspelled name
		// fails only when the call runs.
		return XSharp.RT.Functions.__InternalSend(target, method, args);
	}

	private static __Usual ShellSend(string method, params __Usual[] args)
	{
		// Sends to the global oShellOkno, which every Commit and Rollback in this class goes
		// through.
		return Send(new __Usual((object)Global.Functions.oShellOkno), method, args);
	}

}
