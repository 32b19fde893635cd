/*
 * Code-behind for the parking-card window, which runs either as a browse view or as a form that
 * edits a single record. When PostInit receives an extra argument, that argument is the browser
 * being edited. PostInit stores it in oAktBrowser, switches to form view and fills the controls
 * through Naplnparkkarty. PreValidate then recalculates the amounts through PrepocetDane and sets
 * BolaZmena. Picking a rate in the combo also triggers the recalculation. OK saves and closes,
 * while Opustiť asks for confirmation when BolaZmena is set; both then reopen the fee window at
 * the record number taken from the browser's server before closing. NaplnCiskon writes a file
 * number straight to the SQL table through oShellOkno.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;

public partial class W_ParkKarty : DataWindow
{
    #region Oprava dialogu 

	/// <summary>
	/// Makes the editable fields writable, hides the edit button and enables the rate combo. The
	/// computed amount fields (Poplatok, P_DAN, zvysp_dan, spolu, Pokuty, zvyspok) are not touched
	/// here, so their state is left as it was.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual EnableParkKarty(params __Usual[] x)
	{
        oDCrodcis1.ReadOnly =false;
        oDCulavaperc.ReadOnly= false;
        oDCulava.ReadOnly = false;
        oDCdatum.ReadOnly = false;
        oDCPOZN.ReadOnly = false;
        oDCPOZN1.ReadOnly = false;
        oDCcislo.ReadOnly = false;
        oDCcspisu.ReadOnly = false;
        oCCbtnEdit.Hide();
        oDCComboPopis.Enable();
        oDCdatplatod.ReadOnly= false;
        oDCdatplatdo.ReadOnly= false;
        oDCdatum_zac_neplatnosti.ReadOnly= false;
        oDCdatum_konca_neplatnosti.ReadOnly= false;
        oDCspz.ReadOnly = false;
        oDCSadzba.ReadOnly = false;
        oDCrok.ReadOnly = false;
        oDCvydal.ReadOnly = false;
        oDCdatplatod.ReadOnly = false;
        oDCvs.ReadOnly = false;
        oDCporcis.ReadOnly= false;

		return __Usual._NIL;
	}

    /// <summary>
    /// Finds the control that raised the event by reading the event object's Control property, then
    /// runs the base handler first.
    /// </summary>
    [ClipperCallingConvention(new string[] { "oControlEvent" })]
    public override __Usual ListBoxSelect(params __Usual[] x)
    {
		VO.Control oControl;
        __Usual oControlEvent = (x != null && x.Length >= 1) ? x[0] : __Usual._NIL;
        __Usual uControl = default(__Usual);
        if (!(__Usual.ToObject(oControlEvent) == (object)null))
        {
            uControl = IVarGet(__Usual.ToObject(oControlEvent), "Control");
        }
        oControl = (VO.Control) __Usual.ToObject(uControl);
        base.ListBoxSelect(oControlEvent);
        // The name is upper-cased, so the match ignores case. The chosen combo value becomes the
        // rate, and every derived amount is recomputed from it.
        if (Upper((string)oControl.Name) == "COMBOPOPIS")
        {
            oDCSadzba.Value = oControl.Value;
            PrepocetDane();
        }
        return __Usual._NIL;
    }

    /// <summary>
    /// Sets the cspisu control and updates the cspisu column of the table named by G_FORMAT[0], for
    /// the row whose tmst equals the current server's tmst.
    /// </summary>
    [ClipperCallingConvention(new string[] { "pCiskon" })]
    public virtual __Usual NaplnCiskon(params __Usual[] x)
    { // odosiela na MSSQL server textovy string, poslanie textoveho stringu priamo v PRG kode do MSSQL servera nie je mozne vid doc na MSSQL
        __Usual pCiskon = (x != null && x.Length >= 1) ? x[0] : __Usual._NIL;
        string cCislo = "";
        oDCcspisu.Value = pCiskon;
        // Single quotes are doubled so that the value stays inside the SQL literal; for example,
        // AB'1 becomes AB''1.
        string cCiskon = StrTran(AsString(pCiskon), "'", "''");
        string cTmst = StrTran(AsString(IVarGet(__Usual.ToObject(Server), "tmst")), "'", "''");
        cCislo = "update " + AsString(Global.Functions.G_FORMAT[0]) + " set cspisu='" + cCiskon + "' where tmst='" + cTmst + "'";
        // If the statement fails, the shell window rolls back and the method returns false;
        // otherwise it commits and returns true.
        if (!(bool)Send(Global.Functions.oShellOkno, "StmtExec", cCislo))
        {
            Send(Global.Functions.oShellOkno, "Rollback");
            return false; // vrati false
        }
        Send(Global.Functions.oShellOkno, "commit");
        return true; // vrati true
    }

    [ClipperCallingConvention(new string[] { "pserver" })]
    public virtual __Usual Naplnparkkarty(params __Usual[] x)
    {
        // Copies every field of the record into its control. The server comes from the first
        // argument or, when that is NIL, from oAktBrowser, which PostInit sets before calling this
        // method.
        int nPocet = x == null ? 0 : x.Length;
        __Usual pServer = nPocet >= 1 ? x[0] : __Usual._NIL;
        object oServer;
        try
        {
            if (__Usual.__InexactEquals(pServer, __Usual._NIL))
            {
                pServer = IVarGet(oAktBrowser, "server");
            }
            oServer = __Usual.ToObject(pServer);
            oDCRODCIS.Value = IVarGet(oServer, "rodcis");
            oDCrodcis1.Value = IVarGet(oServer, "rodcis1");
            oDCPRIEZVISKO.Value = IVarGet(oServer, "priezvisko");
            oDCKS.Value = IVarGet(oServer, "ks");
            // The checkbox is true only when the stored prav value compares equal to the text
            // ".T."; any other value clears it.
            oDCprav.Value = __Usual.__InexactEquals(IVarGet(oServer, "prav"), ".T.") ? true : false;
            oDCComboPopis.Value= AllTrim((string)IVarGet(oServer, "combopopis"));
            // Fields passed through AllTrim are cast to string, so these server fields must hold
            // text.
            oDCdatum.Value = AllTrim((string)IVarGet(oServer, "datum"));
			oDCPoplatok.Value= IVarGet(oServer, "poplatok");
            oDCulavaperc.Value = IVarGet(oServer, "ulavaperc");
            oDCulava.Value = IVarGet(oServer, "ulava");
            oDCP_DAN.Value= IVarGet(oServer, "p_dan");
            oDCuhrp_dan.Value = IVarGet(oServer, "uhrp_dan");
            oDCzvysp_dan.Value= IVarGet(oServer, "zvysp_dan");
            oDCPokuty.Value = IVarGet(oServer, "pokuty");
            oDCuhrpok.Value= IVarGet(oServer, "uhrpok");
            oDCzvyspok.Value = IVarGet(oServer, "zvyspok");
            oDCspolu.Value = IVarGet(oServer, "spolu");
            oDCPOZN.Value= AllTrim((string)IVarGet(oServer, "pozn"));
            oDCPOZN1.Value= AllTrim((string)IVarGet(oServer, "pozn1"));
            oDCSadzba.Value = IVarGet(oServer, "sadzba");
            oDCcislo.Value = IVarGet(oServer, "cislo");
            oDCcspisu.Value= AllTrim((string)IVarGet(oServer, "cspisu"));

			// The street field is loaded only when the working year G_ROK is 2020 or later. For
			// example, G_ROK "2021" loads ULICA but skips the two invalidity dates below, which
			// require 2022.
			if (Val(Global.Functions.G_ROK) >= 2020)
			{
	            oDCulica.Value = AllTrim((string)IVarGet(oServer, "ULICA"));
			}

            oDCdatplatod.Value = AllTrim((string)IVarGet(oServer, "datplatod"));
            oDCdatplatdo.Value = AllTrim((string)IVarGet(oServer, "datplatdo"));

			if (Val(Global.Functions.G_ROK) >= 2022)
			{
				oDCdatum_zac_neplatnosti.Value= AllTrim((string)IVarGet(oServer, "datum_zac_neplatnosti"));
				oDCdatum_konca_neplatnosti.Value = AllTrim((string)IVarGet(oServer, "datum_konca_neplatnosti"));
			}

			oDCspz.Value= AllTrim((string)IVarGet(oServer, "spz"));
            oDCrok.Value= AllTrim((string)IVarGet(oServer, "rok"));
            oDCvydal.Value = AllTrim((string)IVarGet(oServer, "vydal"));
            oDCvs.Value = AllTrim((string)IVarGet(oServer, "vs"));
            oDCdatsplat.Value = AllTrim((string)IVarGet(oServer, "datsplat"));
			oDCporcis.Value= IVarGet(oServer, "porcis");

			// elektronicke sluzby
			Send(Global.Functions.oShellOkno, "NaplnUpvs",
				pServer,
				oDCpopis_ws,
				oDCtyp_ws,
				oDCtxttyp_ws,
				oDCid_upvs,
				oDCtxtid_upvs,
				oDCDatumPodania,
				oDCtxtDatumPodania,
				oDCCasPodania,
				oDCtxtCasPodania,
				oDCFormaVystupu,
				oDCtxtFormaVystupu,
				oDCGroupUpvs,
				oDCDatumPrevzatia,
				oDCtxtDatumPrevzatia,
				oDCDatumNotifikacie,
				oDCtxtDatumNotifikacie);

            // Just before returning, the shell window's NaplnUpvs fills the e-service controls
            // from the same server.
            return __Usual._NIL;
        }
        finally
        {
            // Writes the resolved server back into the caller's argument array, so a caller that
            // passed NIL sees the server actually used.
            if (nPocet >= 1)
            {
			    x[0] = pServer;
            }
        }
    }

    [ClipperCallingConvention(new string[] { })]
    public override __Usual OK(params __Usual[] x)
    {
		// nastav vo hodiny pracu ak sa okno potvrdilo
		__Usual aktRec;
		// The record number is read before Updparkkarty and EndWindow, so the fee window can be
		// reopened on the same record afterwards.
		aktRec = IVarGet(__Usual.ToObject(IVarGet(oAktBrowser, "server")), "RECNO");
  		Send(Global.Functions.oHodinyOkno, "Info", "OK", IVarGet(__Usual.ToObject(IVarGet(oAktBrowser, "server")), "Name"));
		Updparkkarty();
		Send(Global.Functions.oHodinyOkno, "hide");
		// Clearing BolaZmena is done before the window ends.
		BolaZmena = false;
      	EndWindow();
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(aktRec, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(oAktBrowser));
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual Opustiť(params __Usual[] x)
    {
		__Usual aktRec;
		aktRec = IVarGet(__Usual.ToObject(IVarGet(oAktBrowser, "server")), "RECNO");
        VO.TextBox oTextbox;
        if (BolaZmena)
        {
            // When there are unsaved changes, the owner's work is rolled back only if the message
            // box returns 6. Any other answer returns early and leaves the window open.
            oTextbox = new VO.TextBox(this.Owner, "Varovanie", "Chceš skutočne návrat bez zápisu ?");
            oTextbox.Type = 36;
            if (oTextbox.Show() == 6)
            {
                Send(this.Owner, "Rollback");
            }
            else
            {
                return __Usual._NIL;
            }
        }
        // The window is closed and the fee window is reopened at the record number captured on
        // entry.
        EndWindow(true);
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(aktRec, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(oAktBrowser));
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public override __Usual PostInit(params __Usual[] x)
	{
		int nPocet = x == null ? 0 : x.Length;
		__Usual oWindow = nPocet >= 1 ? x[0] : __Usual._NIL;
		__Usual iCtlID = nPocet >= 2 ? x[1] : __Usual._NIL;
		__Usual oServer = nPocet >= 3 ? x[2] : __Usual._NIL;
		__Usual uExtra = nPocet >= 4 ? x[3] : __Usual._NIL;

        // Without an extra argument the window acts as a browse view with the update menu. With
        // one, that argument is the browser whose current record is being edited.
        if (__Usual.__InexactEquals(uExtra, __Usual._NIL))
        {
            Send(Browser, "SetStandardStyle", 0);
            Menu = new Z_UPDATEMENU();
        }
        else
        {
            Background = new VO.Brush(new VO.Color(190, 190, 190));
            oAktBrowser = __Usual.ToObject(uExtra);
            ViewAs(ControlSymbols._formview);
            Menu = new UHRMENU();
            // PreValidate compares against this exact caption to detect edit mode, so the two
            // strings must stay identical.
            Caption = "[Parkovacie karty - oprava]";
            Naplnparkkarty();
        }
        return __Usual._NIL;
	}

	/// <summary>
	/// Derives the fee, the invalidity days, the discount and the tax balance from the rate and the
	/// dates, and returns P_DAN.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
    public virtual __Usual PrepocetDane(params __Usual[] x)
	{
		// Funkcia prepocita jednotlive polozky
        // aktualna sadzba
		oDCPoplatok.Value = UtilityFunctions.Functions.EuroOdsekni(oDCSadzba.Value);

		// A start of invalidity outside the validity range datplatod–datplatdo is rejected with a
		// warning and cleared.
		if (!Empty(this.oDCdatum_zac_neplatnosti.Value))
		{
			if (this.oDCdatum_zac_neplatnosti.Value < this.oDCdatplatod.Value || this.oDCdatum_zac_neplatnosti.Value > this.oDCdatplatdo.Value)
			{
				UtilityFunctions.Functions.OZT("Upozornenie", "Neplatný dátum - dátum začiatku neplatnosti musí byť v rozmedzí " + DToC((__Date)this.oDCdatplatod.Value) + " - " + DToC((__Date)this.oDCdatplatdo.Value));
				this.oDCdatum_zac_neplatnosti.Value = default(__Date);
			}
		}

		// An end of invalidity outside the validity range is replaced with datplatdo.
		if (!Empty(this.oDCdatum_konca_neplatnosti.Value))
		{
			if (this.oDCdatum_konca_neplatnosti.Value > this.oDCdatplatdo.Value || this.oDCdatum_konca_neplatnosti.Value < this.oDCdatplatod.Value)
			{
				UtilityFunctions.Functions.OZT("Upozornenie", "Neplatný dátum - dátum konca neplatnosti musí byť v rozmedzí " + DToC((__Date)this.oDCdatplatod.Value) + " - " + DToC((__Date)this.oDCdatplatdo.Value));
				this.oDCdatum_konca_neplatnosti.Value = this.oDCdatplatdo.Value;
			}
		}

		// An end date alone is never kept: a missing end with a set start becomes datplatdo, and a
		// missing start clears the end.
		if(Empty(this.oDCdatum_konca_neplatnosti.Value) && !Empty(this.oDCdatum_zac_neplatnosti.Value))
		{
			this.oDCdatum_konca_neplatnosti.Value = this.oDCdatplatdo.Value;
		}

		if(Empty(this.oDCdatum_zac_neplatnosti.Value))
		{
			this.oDCdatum_konca_neplatnosti.Value= default(__Date);
		}

		if (!Empty(this.oDCdatum_konca_neplatnosti.Value) && !Empty(this.oDCdatum_zac_neplatnosti.Value))
		{
			// When the invalidity period covers the whole validity range, Pokuty is set to 365 and
			// zvyspok takes the full fee.
			if (__Usual.__InexactEquals(this.oDCdatum_zac_neplatnosti.Value, this.oDCdatplatod.Value) && __Usual.__InexactEquals(this.oDCdatum_konca_neplatnosti.Value, this.oDCdatplatdo.Value))
			{
				this.oDCPokuty.Value = 365;
				this.oDCzvyspok.Value = this.oDCPoplatok.Value;
			}
			else
			{
				// Otherwise the days are counted inclusively: a period from the 1st to the 10th
				// gives 10 days, and 10 × 0.1068 gives 1.068.
				this.oDCPokuty.Value = this.oDCdatum_konca_neplatnosti.Value - this.oDCdatum_zac_neplatnosti.Value + 1;
				this.oDCzvyspok.Value = (__Float) this.oDCPokuty.Value * new __Float(0.1068, 0, 4);
			}
		}
		else
		{
			this.oDCPokuty.Value = 0;
			this.oDCzvyspok.Value = 0;
		}

		// Prepocitanie ulavy
		if (oDCulavaperc.Value > 0)
		{
			// The discount is recomputed only when the percentage is positive; a fee of 50 at 20 %
			// gives 50 / 100 × 20 = 10. At zero or below, the loaded discount stays as it was.
			oDCulava.Value= oDCPoplatok.Value / 100 * oDCulavaperc.Value;
		}

		// The tax is the rounded fee minus the discount, for example 50 − 10 = 40. The balance
		// then subtracts what has already been paid, and spolu is the rounded balance.
		this.oDCP_DAN.Value = UtilityFunctions.Functions.EuroOdsekni(this.oDCPoplatok.Value - this.oDCulava.Value);

		this.oDCzvysp_dan.Value = this.oDCP_DAN.Value - this.oDCuhrp_dan.Value;
		this.oDCspolu.Value = UtilityFunctions.Functions.EuroOdsekni(this.oDCzvysp_dan.Value);

		return this.oDCP_DAN.Value;
	}

    [ClipperCallingConvention(new string[] { })]
    public override __Usual PreValidate(params __Usual[] x)
    {
        base.PreValidate();
        // Lets the shell window show or hide the e-service controls, the attachment controls, the
        // button and the two related fields.
        Send(Global.Functions.oShellOkno, "ShowUpvs",
            oDCpopis_ws,
            oDCtyp_ws,
            oDCtxttyp_ws,
            oDCid_upvs,
            oDCtxtid_upvs,
            oDCDatumPodania,
            oDCtxtDatumPodania,
            oDCCasPodania,
            oDCtxtCasPodania,
            oDCFormaVystupu,
            oDCtxtFormaVystupu,
            oDCGroupUpvs,
            oDCDatumPrevzatia,
            oDCtxtDatumPrevzatia,
            oDCDatumNotifikacie,
            oDCtxtDatumNotifikacie,
            oDCPocetPriloh,
            oDCtxtPocetPriloh,
            oCCbtnZobrazPrilohy,
            oDCRODCIS,
            oDCSC_KS);
        // ak to je oprava tak vypocitaj dane
        if (__Usual.__InexactEquals(this.Caption, "[Parkovacie karty - oprava]"))
        {
            // In edit mode the amounts are recomputed and BolaZmena is set, so leaving through
            // Opustiť asks before discarding.
            this.PrepocetDane();
            BolaZmena = true;
        }

        return __Usual._NIL;
    }

    #endregion
}
