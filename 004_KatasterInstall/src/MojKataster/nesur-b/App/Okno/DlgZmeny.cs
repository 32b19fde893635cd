/*
 * Lets the user manually review owner records for people who have an ico stored but whose rows in
 * the "vl" table still carry a zero crc or crc1. Two passes over the same evidpopl selection
 * collect the matches into parallel arrays. A row that matches in both passes is collected twice.
 * After a Yes/No confirmation, each collected entry opens a VyberRodcis dialog. The dialog is
 * filled with that entry's matching vl rows and evidpopl record, then shown, one entry at a time.
 */
#pragma warning disable 1591

using XSharp;
using VO;
using static Global.Functions;
using static Utilities.Functions;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

public partial class DlgZmeny : DialogWindow
{
	/// <summary>
	/// Returns NIL on every path, including early exits after a failed select reported by
	/// ShowSelError_xide.
	/// </summary>
	public virtual __Usual btnManualneNaplnenieVLCRC2(params __Usual[] args)
	{
		// Message box type for a Yes/No question, and the reply code that counts as Yes.
		const int BoxYesNoQuestion = 36;
		const int BoxReplyYes = 6;

		TextBox oTextBox;
		string cSQL, cVyraz, cVyraz1, cVyraz2, cVyraz3, cVyraz4, PosClv, k, cPriezvisko;
		SQLSelect oServer, oServer1;
		__Array aIco = new __Array();
		__Array aRodc = new __Array();
		__Array aRc = new __Array();
		__Array aPriezv = new __Array();
		__Array aMeno = new __Array();
		__Array aUlica = new __Array();
		int nPocet = 0;
		int nId;
		__Usual oVyr;

		NastavObecp1();

		// Takes evidpopl people with obecp=0 and an ico of at most eight characters, whose rodcis
		// appears in G_DBESKRATKA with ks='02'.
		cSQL = "select rodcis,RC,ico,priezv_bez_abc,meno,ulica " +
			"from evidpopl where rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02')" +
			" and obecp=0" +
			" and len(ico)<=8";
		oServer = new SQLSelect(cSQL, new __Usual(oSpojenie1));
		oServer.Execute();
		if (!(bool)ShowSelError_xide(false, false, new __Usual(oServer)))
		{
			return __Usual._NIL;
		}
		while (!(bool)oServer.EoF)
		{
			// The first pass keeps a person only if some vl row with their ico still has crc=0 or
			// crc1=0.
			cVyraz = "select crc from " + G_IKNtext + "vl where (crc=0 or crc1=0) and ico=" + Core.AllTrim(RT.Str(oServer.FIELDGET("ico")));
			oServer1 = new SQLSelect(cVyraz, new __Usual(oSpojenie1));
			oServer1.Execute();
			if (!(bool)ShowSelError_xide(false, false, new __Usual(oServer1)))
			{
				return __Usual._NIL;
			}
			// BoF and EoF both true means the lookup returned no rows, so this person is skipped.
			if ((bool)oServer1.BoF && (bool)oServer1.EoF)
			{
				oServer1.Close();
				oServer.Skip();
				continue;
			}
			else
			{
				oServer1.Close();
			}
			nPocet++;
			// The progress window shows the running match count and the total row count with the
			// current ico.
			oInfoOkno.info(RT.Str(nPocet, 6), RT.Str(oServer.RecCount, 6) + "/" + Core.AllTrim(RT.Str(oServer.FIELDGET("ico"))));
			RT.AAdd(aRodc, Core.AllTrim(RT.Str(oServer.FIELDGET("rodcis"))));

			// Slashes are stripped from rc, so "12/345" becomes "12345"; an empty result is stored
			// as "0".
			cVyraz1 = Core.AllTrim(RT.StrTran(oServer.FIELDGET("rc"), "/", ""));
			if (RT.Empty(cVyraz1))
			{
				cVyraz1 = "0";
			}
			RT.AAdd(aRc, cVyraz1);

			RT.AAdd(aIco, Core.AllTrim(RT.Str(oServer.FIELDGET("ico"))));
			RT.AAdd(aPriezv, Core.AllTrim((string)oServer.FIELDGET("priezv_bez_abc")));
			RT.AAdd(aMeno, Core.AllTrim((string)oServer.FIELDGET("meno")));
			RT.AAdd(aUlica, Core.AllTrim((string)oServer.FIELDGET("ulica")));
			oServer.Skip();
		}
		oServer.Close();

		//--------------------------
		cSQL = "select rodcis,RC,ico,priezv_bez_abc,meno,ulica " +
			"from evidpopl where rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02')" +
			" and obecp=0" +
			" and len(ico)<=8";
		// The second pass reruns the same selection but matches vl rows by rci instead of ico.
		oServer = new SQLSelect(cSQL, new __Usual(oSpojenie1));
		oServer.Execute();
		if (!(bool)ShowSelError_xide(false, false, new __Usual(oServer)))
		{
			return __Usual._NIL;
		}
		// The counter restarts so that progress for the second pass counts from one.
		nPocet = 0;
		while (!(bool)oServer.EoF)
		{
			cVyraz = "select crc1 from " + G_IKNtext + "vl where crc1=0 and rci=" + Core.AllTrim(RT.Str(oServer.FIELDGET("ico")));
			oServer1 = new SQLSelect(cVyraz, new __Usual(oSpojenie1));
			oServer1.Execute();
			if (!(bool)ShowSelError_xide(false, false, new __Usual(oServer1)))
			{
				return __Usual._NIL;
			}

			if ((bool)oServer1.BoF && (bool)oServer1.EoF)
			{
				oServer1.Close();
				oServer.Skip();
				continue;
			}
			else
			{
				oServer1.Close();
			}
			nPocet++;
			oInfoOkno.info(RT.Str(nPocet, 6), RT.Str(oServer.RecCount, 6) + "/" + Core.AllTrim(RT.Str(oServer.FIELDGET("ico"))));
			RT.AAdd(aRodc, Core.AllTrim(RT.Str(oServer.FIELDGET("rodcis"))));

			cVyraz1 = Core.AllTrim(RT.StrTran(oServer.FIELDGET("rc"), "/", ""));
			if (RT.Empty(cVyraz1))
			{
				cVyraz1 = "0";
			}
			RT.AAdd(aRc, cVyraz1);

			RT.AAdd(aIco, Core.AllTrim(RT.Str(oServer.FIELDGET("ico"))));
			RT.AAdd(aPriezv, Core.AllTrim((string)oServer.FIELDGET("priezv_bez_abc")));
			RT.AAdd(aMeno, Core.AllTrim((string)oServer.FIELDGET("meno")));
			RT.AAdd(aUlica, Core.AllTrim((string)oServer.FIELDGET("ulica")));
			oServer.Skip();
		}
		oServer.Close();
		oInfoOkno.Hide();
		//------------------------
		oTextBox = new TextBox(this.Owner, "Počet " + RT.Str(RT.Len(aRodc), 6), "Chceš pokračovať ?");
		oTextBox.Type = BoxYesNoQuestion;
		if ((int)oTextBox.Show() != BoxReplyYes)
		{
			// Any answer other than Yes sends Rollback to the owner window and stops before any
			// dialog opens.
			RT.Send(this.Owner, "Rollback");
			return __Usual._NIL;
		}
		E_KONIEC = false;

		// The loop index is one-based, so each array is read at nPocetVyber - 1.
		for (int nPocetVyber = 1; nPocetVyber <= RT.Len(aRodc); nPocetVyber++)
		{
			oVyr = new __Usual(new VyberRodcis(new __Usual(this)));
			RT.Send(oVyr, "NaplnTxtVlastnik", aIco[nPocetVyber - 1], RT.Str(nPocetVyber, 6) + "/" + RT.Str(RT.Len(aRodc)));

			// This query joins both pass conditions, so the dialog lists every vl row where the
			// ico sits in an unfilled crc or crc1 slot.
			cVyraz = "select * from " + G_IKNtext + "vl where (crc=0 and ico=" + (string)aIco[nPocetVyber - 1] + ") or (crc1=0 and rci=" + (string)aIco[nPocetVyber - 1] + ")";
			oServer = new SQLSelect(cVyraz, new __Usual(oSpojenie1));
			oServer.Execute();
			if (!(bool)ShowSelError_xide(false, false, new __Usual(oServer)))
			{
				return __Usual._NIL;
			}
			if ((bool)oServer.BoF && (bool)oServer.EoF)
			{
				// With no matching vl rows left, the dialog is ended unshown and the next entry
				// follows.
				oServer.Close();
				RT.Send(oVyr, "EndDialog");
				continue;
			}
			while (!(bool)oServer.EoF)
			{
				cVyraz = Core.AllTrim(RT.Str(oServer.FIELDGET("pcs")));
				cVyraz1 = Core.AllTrim(RT.Str(oServer.FIELDGET("clv")));
				cVyraz2 = Core.AllTrim(RT.Str(oServer.FIELDGET("crc")));
				cVyraz3 = Core.AllTrim(RT.Str(oServer.FIELDGET("ico")));
				cVyraz4 = Core.AllTrim(RT.Str(oServer.FIELDGET("rci")));
				PosClv = Core.AllTrim((string)oServer.FIELDGET("vla"));
				nId = (int)oServer.FIELDGET("id");
				k = Core.AllTrim(RT.Str(oServer.FIELDGET("kataster")));
				RT.Send(oVyr, "NaplnListViewVL", cVyraz1, cVyraz, PosClv, cVyraz2, cVyraz3, k, cVyraz4, nId, Core.AllTrim(RT.Str(oServer.FIELDGET("crc1"))));

				oServer.Skip();
			}
			oServer.Close();

			// The person's evidpopl record is found by rodcis and shown as surname, first name and
			// street in one string.
			cSQL = "select rodcis,ico,priezvisko,meno,ulica,rc from evidpopl where rodcis=" + (string)aRodc[nPocetVyber - 1];
			oServer = new SQLSelect(cSQL, new __Usual(oSpojenie1));
			oServer.Execute();
			if (!(bool)ShowSelError_xide(false, false, new __Usual(oServer)))
			{
				return __Usual._NIL;
			}
			while (!(bool)oServer.EoF)
			{
				cVyraz = Core.AllTrim(RT.Str(oServer.FIELDGET("rodcis")));
				cVyraz1 = Core.AllTrim(RT.Str(oServer.FIELDGET("ico")));
				cVyraz2 = Core.AllTrim((string)oServer.FIELDGET("rc"));
				cPriezvisko = Core.AllTrim((string)oServer.FIELDGET("priezvisko")) + " " + Core.AllTrim((string)oServer.FIELDGET("meno")) + " " + Core.AllTrim((string)oServer.FIELDGET("ulica"));
				RT.Send(oVyr, "NaplnListViewE", cVyraz, cPriezvisko, cVyraz1, cVyraz2);

				oServer.Skip();
			}
			RT.Send(oVyr, "show");
			// E_KONIEC is cleared before the loop and checked after each dialog is shown; when it
			// is true, the remaining entries are not processed.
			if (E_KONIEC)
			{
				break;
			}
		}
		oServer.Close();

		return __Usual._NIL;
	}
}
