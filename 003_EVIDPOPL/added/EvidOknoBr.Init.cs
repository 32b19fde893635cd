// New code of part 003 (not in the first commit): the window layout of EvidOknoBr, the register's sub-window (the
// taxpayer's form and, in the browse view, the rows of evidpopl), that the VO window editor made: one control per
// field its code declares, named as VO dispatch and the data binding use them (the fee buttons PO1T... call the
// OpenButtonWindow*/OpenButton* methods). The fee buttons and the conditional fields start hidden: PostInit shows
// those of the current access (G_PRISTUP) and version. The controls stand in the order of the form (the taxpayer, his
// objects and fees, the amounts); VO.Layout.Arrange places the shown ones, each label beside its field.
using XSharp;
using XSharp.Internal;

public partial class EvidOknoBr : VO.DataWindow
{
	/// <summary>
	/// The attribute names the positional arguments. args[0] is the owner window, passed to the
	/// base constructor with the resource name "EvidOknoBr", or NIL when no argument is given.
	/// args[2] is the server that is attached further down. args[1] and args[3] are not read here
	/// and reach PostInit only through the same args array.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public EvidOknoBr(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "EvidOknoBr")
	{
		// the taxpayer
		oDCSC_RODCIS = new VO.FixedText(this, "SC_RODCIS", null, null, "Var. symbol");
		// Every control is found by its string name, which matches a field of the server, not by
		// its member name. The data binding and the Arrange call below use that string, so a
		// change to it unbinds the control and drops it from the layout.
		oDCRODCIS = new VO.SingleLineEdit(this, "RODCIS");
		CaptionPersonalId = new VO.FixedText(this, "CaptionPersonalId", null, null, "Rodné číslo");
		// The member names (EditPersonalId, CaptionSurname and so on) differ from the control
		// names ("RC", "PRIEZVISKO"). Only the string matters to binding and layout, so a member
		// can be renamed freely but the string cannot.
		EditPersonalId = new VO.SingleLineEdit(this, "RC");
		// Two texts follow the checkbox. "IndPrav" is shown and "IndPrav1" is hidden at once, so
		// the form starts with only one of the two captions visible.
		oDCPrav = new VO.CheckBox(this, "Prav", null, null, "Právnická osoba");
		oDCIndPrav = new VO.FixedText(this, "IndPrav", null, null, "Fyz. osoba");
		oDCIndPrav1 = new VO.FixedText(this, "IndPrav1", null, null, "Podnikateľ");
		oDCIndPrav1.Hide();
		CaptionSurname = new VO.FixedText(this, "CaptionSurname", null, null, "Priezvisko");
		EditSurname = new VO.SingleLineEdit(this, "PRIEZVISKO");
		oDCFixedText51 = new VO.FixedText(this, "FixedText51", null, null, "Meno");
		oDCMENO = new VO.SingleLineEdit(this, "MENO");
		oDCFixedText52 = new VO.FixedText(this, "FixedText52", null, null, "Titul");
		oDCTITUL = new VO.SingleLineEdit(this, "TITUL");
		oDCSC_ObchMeno = new VO.FixedText(this, "SC_ObchMeno", null, null, "Obch. meno");
		oDCFOfirma = new VO.SingleLineEdit(this, "FOfirma");
		oDCSC_ICO = new VO.FixedText(this, "SC_ICO", null, null, "IČO");
		oDCFOico = new VO.SingleLineEdit(this, "FOico");
		CaptionTaxId = new VO.FixedText(this, "CaptionTaxId", null, null, "DIČ");
		oDCDIC = new VO.SingleLineEdit(this, "DIC");
		// ico_dph has no label control of its own. In the Arrange list it is paired with the
		// literal text "IČ DPH", and it starts hidden.
		oDCico_dph = new VO.SingleLineEdit(this, "ico_dph");
		oDCico_dph.Hide();
		oDCSC_ULICA = new VO.FixedText(this, "SC_ULICA", null, null, "Ulica");
		oDCULICA = new VO.SingleLineEdit(this, "ULICA");
		oDCSC_OBEC = new VO.FixedText(this, "SC_OBEC", null, null, "Obec");
		oDCOBEC = new VO.SingleLineEdit(this, "OBEC");
		CaptionPostalCode = new VO.FixedText(this, "CaptionPostalCode", null, null, "PSČ");
		EditPostalCode = new VO.SingleLineEdit(this, "PSC");
		// NAZOV and STATT get no FixedText here. Arrange pairs them with the literal captions
		// "Pošta" and "Štát", as it does for datum_podania, RCMANZEL, pom_ind, A_ROK, ROZDEL and
		// POZN.
		EditName = new VO.SingleLineEdit(this, "NAZOV");
		oDCSTATT = new VO.SingleLineEdit(this, "STATT");
		oDCtxtFaktAdresa = new VO.FixedText(this, "txtFaktAdresa", null, null, "Fakt. adresa");
		oDCfaktadresa = new VO.SingleLineEdit(this, "faktadresa");
		oDCSC_TELEFON = new VO.FixedText(this, "SC_TELEFON", null, null, "Telefón");
		oDCTELEFON = new VO.SingleLineEdit(this, "TELEFON");
		LabelFax = new VO.FixedText(this, "LabelFax", null, null, "Fax");
		EditFax = new VO.SingleLineEdit(this, "FAX");
		oDCSC_Email = new VO.FixedText(this, "SC_Email", null, null, "Email");
		// This e-mail control is a FixedText, not an edit, so the value is shown read-only. It
		// starts with an empty caption, and nothing in this constructor fills it. Arrange places
		// it beside SC_Email.
		oDCtextEmail = new VO.FixedText(this, "textEmail", null, null, "");
		oDCtxtID_MCASTI = new VO.FixedText(this, "txtID_MCASTI", null, null, "Mestská časť");
		// id_mcasti and its label txtID_MCASTI are not named in the Arrange list, so they are
		// matched by their names, like SC_RODCIS and txtFaktAdresa.
		oDCid_mcasti = new VO.SingleLineEdit(this, "id_mcasti");
		// From here to pom_ind every control starts hidden. Several of them (pov_rodcis,
		// datum_podania, IDGovis, faxp, RCMANZEL) still get a browse column below, so their values
		// appear in the browse view even while the form hides them.
		oDCtxtPov_rodcis = new VO.FixedText(this, "txtPov_rodcis", null, null, "Pôv. VS");
		oDCtxtPov_rodcis.Hide();
		oDCpov_rodcis = new VO.SingleLineEdit(this, "pov_rodcis");
		oDCpov_rodcis.Hide();
		// datum_podania is hidden on the form but is the second column of the browse, right after
		// the variable symbol.
		oDCdatum_podania = new VO.SingleLineEdit(this, "datum_podania");
		oDCdatum_podania.Hide();
		oDCtxtIDGovis = new VO.FixedText(this, "txtIDGovis", null, null, "IDGovis");
		oDCtxtIDGovis.Hide();
		oDCIDGovis = new VO.SingleLineEdit(this, "IDGovis");
		oDCIDGovis.Hide();
		oDCtxtFaxp = new VO.FixedText(this, "txtFaxp", null, null, "Faxp");
		oDCtxtFaxp.Hide();
		oDCfaxp = new VO.SingleLineEdit(this, "faxp");
		oDCfaxp.Hide();
		oDCRCMANZEL = new VO.SingleLineEdit(this, "RCMANZEL");
		oDCRCMANZEL.Hide();
		oDCpom_ind = new VO.SingleLineEdit(this, "pom_ind");
		oDCpom_ind.Hide();
		// The year and split fields have no label controls. Arrange supplies "Rok" and
		// "Rozdelenie" as literal captions.
		EditYear = new VO.SingleLineEdit(this, "A_ROK");
		EditMiscAmount = new VO.SingleLineEdit(this, "ROZDEL");
		// The ZŤP checkbox binds to field CHKZTP. The same field is also a browse column,
		// captioned "ZŤP".
		CheckZtp = new VO.CheckBox(this, "CHKZTP", null, null, "ZŤP");
		oDCFixedText27 = new VO.FixedText(this, "FixedText27", null, null, "Dát. platnosti ZŤP");
		EditZtpPaymentDate = new VO.SingleLineEdit(this, "DATPLATZTP");
		// The two filter checkboxes are not in the Arrange list, and the 2006 one starts hidden.
		oDCFilter_chkDP = new VO.CheckBox(this, "Filter_chkDP", null, null, "Daňové priznanie");
		oDCFilter_chkDP2006 = new VO.CheckBox(this, "Filter_chkDP2006", null, null, "DP 2006");
		oDCFilter_chkDP2006.Hide();
		// txtICO is an empty FixedText that is not in the Arrange list. This constructor gives it
		// no text.
		oDCtxtICO = new VO.FixedText(this, "txtICO", null, null, "");
		// the objects and fees of the taxpayer: each button (captioned by PostInit) beside the field with their number
		oDCGroupBox5 = new VO.GroupBox(this, "GroupBox5", null, null, "Predmety a poplatky (počet)");
		// Each object or fee is a pair: a button, then the field with its count, both hidden here.
		// Arrange lists them as field and button, for example "BYT", "BYTT". A button's name is
		// also the method that VO dispatch calls when it is clicked, so the string must match that
		// method exactly.
		ButtonApartment = new VO.PushButton(this, "BYTT", null, null, "Byty");
		ButtonApartment.Hide();
		BytEdit = new VO.SingleLineEdit(this, "BYT");
		BytEdit.Hide();
		// The building and land buttons are named after their handlers (OpenStaButton,
		// OpenPozButton) rather than after their fields. The count fields STA and POZ keep the
		// field names.
		ButtonStateList = new VO.PushButton(this, "OpenStaButton", null, null, "Stavby");
		ButtonStateList.Hide();
		oDCSTA = new VO.SingleLineEdit(this, "STA");
		oDCSTA.Hide();
		ButtonPosition = new VO.PushButton(this, "OpenPozButton", null, null, "Pozemky");
		ButtonPosition.Hide();
		EditPosition = new VO.SingleLineEdit(this, "POZ");
		EditPosition.Hide();
		oCCAUPT = new VO.PushButton(this, "AUPT", null, null, "Aut. predaj.");
		oCCAUPT.Hide();
		oDCAUP = new VO.SingleLineEdit(this, "AUP");
		oDCAUP.Hide();
		oCCAUNT = new VO.PushButton(this, "AUNT", null, null, "Aut. nevýh.");
		oCCAUNT.Hide();
		oDCAUN = new VO.SingleLineEdit(this, "AUN");
		oDCAUN.Hide();
		oCCPEST = new VO.PushButton(this, "PEST", null, null, "Pes");
		oCCPEST.Hide();
		oDCPES = new VO.SingleLineEdit(this, "PES");
		oDCPES.Hide();
		oCCUNIT = new VO.PushButton(this, "UNIT", null, null, "Poplatok");
		oCCUNIT.Hide();
		oDCUNI = new VO.SingleLineEdit(this, "UNI");
		oDCUNI.Hide();
		// The numbered fee buttons start with an empty caption. Fee n binds its count to field
		// "POn" and dispatches to OpenButtonWindown, so fee 1 uses PO1 and OpenButtonWindow1.
		oCCPO1T = new VO.PushButton(this, "OpenButtonWindow1", null, null, "");
		oCCPO1T.Hide();
		EditItem1 = new VO.SingleLineEdit(this, "PO1");
		EditItem1.Hide();
		oCCPO2T = new VO.PushButton(this, "OpenButtonWindow2", null, null, "");
		oCCPO2T.Hide();
		EditItem2 = new VO.SingleLineEdit(this, "PO2");
		EditItem2.Hide();
		oCCPO3T = new VO.PushButton(this, "OpenButtonWindow3", null, null, "");
		oCCPO3T.Hide();
		EditItem3 = new VO.SingleLineEdit(this, "PO3");
		EditItem3.Hide();
		oCCPO4T = new VO.PushButton(this, "OpenButtonWindow4", null, null, "");
		oCCPO4T.Hide();
		EditItem4 = new VO.SingleLineEdit(this, "PO4");
		EditItem4.Hide();
		oCCPO5T = new VO.PushButton(this, "OpenButtonWindow5", null, null, "");
		oCCPO5T.Hide();
		EditItem5 = new VO.SingleLineEdit(this, "PO5");
		EditItem5.Hide();
		oCCPO6T = new VO.PushButton(this, "OpenButtonWindow6", null, null, "");
		oCCPO6T.Hide();
		EditItem6 = new VO.SingleLineEdit(this, "PO6");
		EditItem6.Hide();
		oCCPO7T = new VO.PushButton(this, "OpenButtonWindow7", null, null, "");
		oCCPO7T.Hide();
		EditItem7 = new VO.SingleLineEdit(this, "PO7");
		EditItem7.Hide();
		oCCPO8T = new VO.PushButton(this, "OpenButtonWindow8", null, null, "");
		oCCPO8T.Hide();
		EditItem8 = new VO.SingleLineEdit(this, "PO8");
		EditItem8.Hide();
		oCCPO9T = new VO.PushButton(this, "OpenButtonWindow9", null, null, "");
		oCCPO9T.Hide();
		EditItem9 = new VO.SingleLineEdit(this, "PO9");
		EditItem9.Hide();
		// Fees 10 to 14 break the pattern: their buttons dispatch to OpenButton10 to OpenButton14,
		// without "Window". The Arrange list repeats these exact names.
		oCCPO10T = new VO.PushButton(this, "OpenButton10", null, null, "");
		oCCPO10T.Hide();
		EditItem10 = new VO.SingleLineEdit(this, "PO10");
		EditItem10.Hide();
		oCCPO11T = new VO.PushButton(this, "OpenButton11", null, null, "");
		oCCPO11T.Hide();
		EditItem11 = new VO.SingleLineEdit(this, "PO11");
		EditItem11.Hide();
		oCCPO12T = new VO.PushButton(this, "OpenButton12", null, null, "");
		oCCPO12T.Hide();
		EditItem12 = new VO.SingleLineEdit(this, "PO12");
		EditItem12.Hide();
		oCCPO13T = new VO.PushButton(this, "OpenButton13", null, null, "");
		oCCPO13T.Hide();
		EditItem13 = new VO.SingleLineEdit(this, "PO13");
		EditItem13.Hide();
		oCCPO14T = new VO.PushButton(this, "OpenButton14", null, null, "");
		oCCPO14T.Hide();
		EditItem14 = new VO.SingleLineEdit(this, "PO14");
		EditItem14.Hide();
		// From fee 15 on, the OpenButtonWindown names resume. Fee 17 is the exception below.
		oCCPO15T = new VO.PushButton(this, "OpenButtonWindow15", null, null, "");
		oCCPO15T.Hide();
		EditItem15 = new VO.SingleLineEdit(this, "PO15");
		EditItem15.Hide();
		oCCPO16T = new VO.PushButton(this, "OpenButtonWindow16", null, null, "");
		oCCPO16T.Hide();
		EditItem16 = new VO.SingleLineEdit(this, "PO16");
		EditItem16.Hide();
		// Fee 17's button is not numbered. It dispatches to OpenButtonWindowByVersion, while its
		// count field keeps the name PO17.
		oCCPO17T = new VO.PushButton(this, "OpenButtonWindowByVersion", null, null, "");
		oCCPO17T.Hide();
		EditItem17 = new VO.SingleLineEdit(this, "PO17");
		EditItem17.Hide();
		oCCPO18T = new VO.PushButton(this, "OpenButtonWindow18", null, null, "");
		oCCPO18T.Hide();
		EditItem18 = new VO.SingleLineEdit(this, "PO18");
		EditItem18.Hide();
		oCCPO19T = new VO.PushButton(this, "OpenButtonWindow19", null, null, "");
		oCCPO19T.Hide();
		EditItem19 = new VO.SingleLineEdit(this, "PO19");
		EditItem19.Hide();
		oCCPO20T = new VO.PushButton(this, "OpenButtonWindow20", null, null, "");
		oCCPO20T.Hide();
		EditItem20 = new VO.SingleLineEdit(this, "PO20");
		EditItem20.Hide();
		oCCPO21T = new VO.PushButton(this, "OpenButtonWindow21", null, null, "");
		oCCPO21T.Hide();
		EditItem21 = new VO.SingleLineEdit(this, "PO21");
		EditItem21.Hide();
		oCCPO22T = new VO.PushButton(this, "OpenButtonWindow22", null, null, "");
		oCCPO22T.Hide();
		EditItem22 = new VO.SingleLineEdit(this, "PO22");
		EditItem22.Hide();
		oCCPO23T = new VO.PushButton(this, "OpenButtonWindow23", null, null, "");
		oCCPO23T.Hide();
		EditItem23 = new VO.SingleLineEdit(this, "PO23");
		EditItem23.Hide();
		oCCPO24T = new VO.PushButton(this, "OpenButtonWindow24", null, null, "");
		oCCPO24T.Hide();
		EditItem24 = new VO.SingleLineEdit(this, "PO24");
		EditItem24.Hide();
		oCCPO25T = new VO.PushButton(this, "OpenButtonWindow25", null, null, "");
		oCCPO25T.Hide();
		EditItem25 = new VO.SingleLineEdit(this, "PO25");
		EditItem25.Hide();
		oCCPO26T = new VO.PushButton(this, "OpenButtonWindow26", null, null, "");
		oCCPO26T.Hide();
		EditItem26 = new VO.SingleLineEdit(this, "PO26");
		EditItem26.Hide();
		oCCPO27T = new VO.PushButton(this, "OpenButtonWindow27", null, null, "");
		oCCPO27T.Hide();
		EditItem27 = new VO.SingleLineEdit(this, "PO27");
		EditItem27.Hide();
		// Fees 28 and 29 name their buttons PO28T and PO29T, the same as the member names. A click
		// therefore dispatches to methods of those names.
		oCCPO28T = new VO.PushButton(this, "PO28T", null, null, "");
		oCCPO28T.Hide();
		EditItem28 = new VO.SingleLineEdit(this, "PO28");
		EditItem28.Hide();
		oCCPO29T = new VO.PushButton(this, "PO29T", null, null, "");
		oCCPO29T.Hide();
		EditItem29 = new VO.SingleLineEdit(this, "PO29");
		EditItem29.Hide();
		// the amounts: what is prescribed and what is left of it, two to a row
		oDCGroupBox6 = new VO.GroupBox(this, "GroupBox6", null, null, "Predpis a zvyšok");
		oDCFixedText25 = new VO.FixedText(this, "FixedText25", null, null, "Predpis");
		oDCFixedText26 = new VO.FixedText(this, "FixedText26", null, null, "Zvyšok");
		oDCFixedText25.Hide();    // (the heading above says it)
		oDCFixedText26.Hide();
		oDCFixedText25.Hide();    // (the heading above says it)
		oDCFixedText26.Hide();
		// Each amount row is a label, the prescribed amount, and its remainder. Arrange lists a
		// row as "single_dan", "LabelTax", "single_danzvysok", "zvyšok", so every remainder field
		// gets the literal caption "zvyšok" instead of a label control.
		LabelTax = new VO.FixedText(this, "LabelTax", null, null, "Daň :");
		oDCsingle_dan = new VO.SingleLineEdit(this, "single_dan");
		oDCsingle_danzvysok = new VO.SingleLineEdit(this, "single_danzvysok");
		// Twelve installment rows follow with the same three controls each. Row n uses
		// single_spln, LabelInstallmentn and single_splnzvysok, so row 3 is single_spl3 and
		// single_spl3zvysok.
		LabelInstallment1 = new VO.FixedText(this, "LabelInstallment1", null, null, "1.splátka:");
		oDCsingle_spl1 = new VO.SingleLineEdit(this, "single_spl1");
		oDCsingle_spl1zvysok = new VO.SingleLineEdit(this, "single_spl1zvysok");
		LabelInstallment2 = new VO.FixedText(this, "LabelInstallment2", null, null, "2.splátka:");
		oDCsingle_spl2 = new VO.SingleLineEdit(this, "single_spl2");
		oDCsingle_spl2zvysok = new VO.SingleLineEdit(this, "single_spl2zvysok");
		LabelInstallment3 = new VO.FixedText(this, "LabelInstallment3", null, null, "3.splátka:");
		oDCsingle_spl3 = new VO.SingleLineEdit(this, "single_spl3");
		oDCsingle_spl3zvysok = new VO.SingleLineEdit(this, "single_spl3zvysok");
		LabelInstallment4 = new VO.FixedText(this, "LabelInstallment4", null, null, "4.splátka:");
		oDCsingle_spl4 = new VO.SingleLineEdit(this, "single_spl4");
		oDCsingle_spl4zvysok = new VO.SingleLineEdit(this, "single_spl4zvysok");
		LabelInstallment5 = new VO.FixedText(this, "LabelInstallment5", null, null, "5.splátka:");
		oDCsingle_spl5 = new VO.SingleLineEdit(this, "single_spl5");
		oDCsingle_spl5zvysok = new VO.SingleLineEdit(this, "single_spl5zvysok");
		LabelInstallment6 = new VO.FixedText(this, "LabelInstallment6", null, null, "6.splátka:");
		oDCsingle_spl6 = new VO.SingleLineEdit(this, "single_spl6");
		oDCsingle_spl6zvysok = new VO.SingleLineEdit(this, "single_spl6zvysok");
		LabelInstallment7 = new VO.FixedText(this, "LabelInstallment7", null, null, "7.splátka:");
		oDCsingle_spl7 = new VO.SingleLineEdit(this, "single_spl7");
		oDCsingle_spl7zvysok = new VO.SingleLineEdit(this, "single_spl7zvysok");
		LabelInstallment8 = new VO.FixedText(this, "LabelInstallment8", null, null, "8.splátka:");
		oDCsingle_spl8 = new VO.SingleLineEdit(this, "single_spl8");
		oDCsingle_spl8zvysok = new VO.SingleLineEdit(this, "single_spl8zvysok");
		LabelInstallment9 = new VO.FixedText(this, "LabelInstallment9", null, null, "9.splátka:");
		oDCsingle_spl9 = new VO.SingleLineEdit(this, "single_spl9");
		oDCsingle_spl9zvysok = new VO.SingleLineEdit(this, "single_spl9zvysok");
		LabelInstallment10 = new VO.FixedText(this, "LabelInstallment10", null, null, "10.splátka:");
		oDCsingle_spl10 = new VO.SingleLineEdit(this, "single_spl10");
		oDCsingle_spl10zvysok = new VO.SingleLineEdit(this, "single_spl10zvysok");
		LabelInstallment11 = new VO.FixedText(this, "LabelInstallment11", null, null, "11.splátka:");
		oDCsingle_spl11 = new VO.SingleLineEdit(this, "single_spl11");
		oDCsingle_spl11zvysok = new VO.SingleLineEdit(this, "single_spl11zvysok");
		LabelInstallment12 = new VO.FixedText(this, "LabelInstallment12", null, null, "12.splátka:");
		oDCsingle_spl12 = new VO.SingleLineEdit(this, "single_spl12");
		oDCsingle_spl12zvysok = new VO.SingleLineEdit(this, "single_spl12zvysok");
		// After the installments come rows for interest, sanction interest, fines, additional
		// prescription and arrears. Each has the same label, amount and remainder layout, with
		// labels named td_* rather than Label*.
		oDCtd_urok = new VO.FixedText(this, "td_urok", null, null, "Úrok:");
		oDCsingle_urok = new VO.SingleLineEdit(this, "single_urok");
		oDCsingle_urokzvysok = new VO.SingleLineEdit(this, "single_urokzvysok");
		oDCtd_penale = new VO.FixedText(this, "td_penale", null, null, "Sankčný úrok:");
		oDCsingle_penale = new VO.SingleLineEdit(this, "single_penale");
		oDCsingle_penalezvysok = new VO.SingleLineEdit(this, "single_penalezvysok");
		oDCtd_pokuty = new VO.FixedText(this, "td_pokuty", null, null, "Pokuty:");
		oDCsingle_pokuty = new VO.SingleLineEdit(this, "single_pokuty");
		oDCsingle_pokutyzvysok = new VO.SingleLineEdit(this, "single_pokutyzvysok");
		oDCtd_dovpredpis = new VO.FixedText(this, "td_dovpredpis", null, null, "Dov. predpis:");
		oDCsingle_dovpredpis = new VO.SingleLineEdit(this, "single_dovpredpis");
		oDCsingle_dovpredpiszvysok = new VO.SingleLineEdit(this, "single_dovpredpiszvysok");
		oDCtd_nedopl = new VO.FixedText(this, "td_nedopl", null, null, "Nedoplatok:");
		oDCsingle_nedopl = new VO.SingleLineEdit(this, "single_nedopl");
		oDCsingle_nedoplzvysok = new VO.SingleLineEdit(this, "single_nedoplzvysok");
		// The P variant of the arrears row starts fully hidden: label, amount and remainder. Its
		// remainder field is named single_nedoplzvysokp, with the p after zvysok, and the Arrange
		// list uses that spelling.
		oDCtd_nedoplp = new VO.FixedText(this, "td_nedoplp", null, null, "Nedoplatok P:");
		oDCtd_nedoplp.Hide();
		oDCsingle_nedoplp = new VO.SingleLineEdit(this, "single_nedoplp");
		oDCsingle_nedoplp.Hide();
		oDCsingle_nedoplzvysokp = new VO.SingleLineEdit(this, "single_nedoplzvysokp");
		oDCsingle_nedoplzvysokp.Hide();
		// The totals have no remainder column. The prescribed total, the saldo and the paid total
		// each pair with one label, here LabelPayments1 captioned "Predpis:".
		LabelPayments1 = new VO.FixedText(this, "LabelPayments1", null, null, "Predpis:");
		oDCsingle_predpis = new VO.SingleLineEdit(this, "single_predpis");
		oDCtd_saldo = new VO.FixedText(this, "td_saldo", null, null, "SALDO:");
		oDCsingle_saldo = new VO.SingleLineEdit(this, "single_saldo");
		LabelPayments = new VO.FixedText(this, "LabelPayments", null, null, "Uhradené:");
		oDCsingle_uhrady = new VO.SingleLineEdit(this, "single_uhrady");
		// The three esingle_* totals have no label controls. Arrange captions them "Predpis:",
		// "Uhradené:" and "Saldo:", so each total appears twice on the form.
		oDCesingle_predpis = new VO.SingleLineEdit(this, "esingle_predpis");
		oDCesingle_uhrady = new VO.SingleLineEdit(this, "esingle_uhrady");
		oDCesingle_saldo = new VO.SingleLineEdit(this, "esingle_saldo");
		// the note, the documents, the other buttons
		EditNote = new VO.MultiLineEdit(this, "POZN", null, new VO.Dimension(230, 44));
		// Two document grids of the same size (700 by 90) are created hidden. They are not in the
		// Arrange list, so their placement does not come from that call.
		oDCbBrowserDoklady = new bTools.bBrowser.bBrowser(this, "bBrowserDoklady", null, new VO.Dimension(700, 90));
		oDCbBrowserDoklady.Hide();
		oDCbBrowser1Doklady = new bTools.bBrowser.bBrowser(this, "bBrowser1Doklady", null, new VO.Dimension(700, 90));
		oDCbBrowser1Doklady.Hide();
		// The import and Epix buttons start hidden. As with the fee buttons, a click dispatches to
		// a method named like the control.
		oCCbtnImportDBF = new VO.PushButton(this, "btnImportDBF", null, null, "Import DBF");
		oCCbtnImportDBF.Hide();
		oCCbtnEpixTechnology = new VO.PushButton(this, "btnEpixTechnology", null, null, "Epix");
		oCCbtnEpixTechnology.Hide();
		oCCbtnEpixTechnologyImport = new VO.PushButton(this, "btnEpixTechnologyImport", null, null, "Epix import");
		oCCbtnEpixTechnologyImport.Hide();
		// btneDesk is created without a Hide call, so it starts visible.
		oCCbtneDesk = new VO.PushButton(this, "btneDesk", null, null, "eDesk");
		// These group boxes have no caption, start hidden and are not in the Arrange list.
		oDCGroupBox2 = new VO.GroupBox(this, "GroupBox2");
		oDCGroupBox2.Hide();
		oDCGroupBox3 = new VO.GroupBox(this, "GroupBox3");
		oDCGroupBox3.Hide();
		oDCGroupBox7 = new VO.GroupBox(this, "GroupBox7");
		oDCGroupBox7.Hide();
		oDCGroupBox8 = new VO.GroupBox(this, "GroupBox8");
		oDCGroupBox8.Hide();
		oDCGroupBox9 = new VO.GroupBox(this, "GroupBox9");
		oDCGroupBox9.Hide();
		// VO.Layout.Arrange places them: each label beside its field (SC_RODCIS, txtFaktAdresa... by their names), the shown ones only
		VO.Layout.Arrange(this, 4, "RC", "CaptionPersonalId", "PRIEZVISKO", "CaptionSurname", "MENO", "FixedText51", "TITUL", "FixedText52", "FOfirma", "SC_ObchMeno", "FOico", "SC_ICO",
			"DIC", "CaptionTaxId", "ico_dph", "IČ DPH", "PSC", "CaptionPostalCode", "NAZOV", "Pošta", "STATT", "Štát", "FAX", "LabelFax", "textEmail", "SC_Email",
			"datum_podania", "Dátum podania", "RCMANZEL", "RČ manžela", "pom_ind", "Pom. index", "A_ROK", "Rok", "ROZDEL", "Rozdelenie", "DATPLATZTP", "FixedText27",
			"BYT", "BYTT", "STA", "OpenStaButton", "POZ", "OpenPozButton", "AUP", "AUPT", "AUN", "AUNT", "PES", "PEST", "UNI", "UNIT",
			"PO1", "OpenButtonWindow1", "PO2", "OpenButtonWindow2", "PO3", "OpenButtonWindow3", "PO4", "OpenButtonWindow4", "PO5", "OpenButtonWindow5", "PO6", "OpenButtonWindow6",
			"PO7", "OpenButtonWindow7", "PO8", "OpenButtonWindow8", "PO9", "OpenButtonWindow9", "PO10", "OpenButton10", "PO11", "OpenButton11", "PO12", "OpenButton12",
			"PO13", "OpenButton13", "PO14", "OpenButton14", "PO15", "OpenButtonWindow15", "PO16", "OpenButtonWindow16", "PO17", "OpenButtonWindowByVersion", "PO18", "OpenButtonWindow18",
			"PO19", "OpenButtonWindow19", "PO20", "OpenButtonWindow20", "PO21", "OpenButtonWindow21", "PO22", "OpenButtonWindow22", "PO23", "OpenButtonWindow23", "PO24", "OpenButtonWindow24",
			"PO25", "OpenButtonWindow25", "PO26", "OpenButtonWindow26", "PO27", "OpenButtonWindow27", "PO28", "PO28T", "PO29", "PO29T",
			"single_dan", "LabelTax", "single_danzvysok", "zvyšok", "single_spl1", "LabelInstallment1", "single_spl1zvysok", "zvyšok", "single_spl2", "LabelInstallment2", "single_spl2zvysok", "zvyšok",
			"single_spl3", "LabelInstallment3", "single_spl3zvysok", "zvyšok", "single_spl4", "LabelInstallment4", "single_spl4zvysok", "zvyšok", "single_spl5", "LabelInstallment5", "single_spl5zvysok", "zvyšok",
			"single_spl6", "LabelInstallment6", "single_spl6zvysok", "zvyšok", "single_spl7", "LabelInstallment7", "single_spl7zvysok", "zvyšok", "single_spl8", "LabelInstallment8", "single_spl8zvysok", "zvyšok",
			"single_spl9", "LabelInstallment9", "single_spl9zvysok", "zvyšok", "single_spl10", "LabelInstallment10", "single_spl10zvysok", "zvyšok", "single_spl11", "LabelInstallment11", "single_spl11zvysok", "zvyšok",
			"single_spl12", "LabelInstallment12", "single_spl12zvysok", "zvyšok", "single_urok", "td_urok", "single_urokzvysok", "zvyšok", "single_penale", "td_penale", "single_penalezvysok", "zvyšok",
			"single_pokuty", "td_pokuty", "single_pokutyzvysok", "zvyšok", "single_dovpredpis", "td_dovpredpis", "single_dovpredpiszvysok", "zvyšok", "single_nedopl", "td_nedopl", "single_nedoplzvysok", "zvyšok",
			"single_nedoplp", "td_nedoplp", "single_nedoplzvysokp", "zvyšok", "single_predpis", "LabelPayments1", "single_saldo", "td_saldo", "single_uhrady", "LabelPayments", "esingle_predpis", "Predpis:",
			"esingle_uhrady", "Uhradené:", "esingle_saldo", "Saldo:", "POZN", "Poznámka");
		// The browse view's columns are added in this order, and that is the order they appear in.
		// Each column binds to a field by its string, and its caption is set before AddColumn.
		oDBRODCIS = new VO.DataColumn(12, "RODCIS");
		oDBRODCIS.Caption = "VS";
		Browser.AddColumn(oDBRODCIS);
		oDBdatum_podania = new VO.DataColumn(12, "datum_podania");
		oDBdatum_podania.Caption = "Dát. podania";
		Browser.AddColumn(oDBdatum_podania);
		oDBfaxp = new VO.DataColumn(12, "faxp");
		oDBfaxp.Caption = "Faxp";
		Browser.AddColumn(oDBfaxp);
		// The "RC" column is captioned "RČ/IČO", while the form labels the same field "Rodné
		// číslo".
		ColumnPersonalId = new VO.DataColumn(12, "RC");
		ColumnPersonalId.Caption = "RČ/IČO";
		Browser.AddColumn(ColumnPersonalId);
		oDBFOico = new VO.DataColumn(12, "FOico");
		oDBFOico.Caption = "FOIČO";
		Browser.AddColumn(oDBFOico);
		// The Prav checkbox field appears in the browse as a column captioned "PO".
		oDBPrav = new VO.DataColumn(12, "Prav");
		oDBPrav.Caption = "PO";
		Browser.AddColumn(oDBPrav);
		ColumnSurname = new VO.DataColumn(12, "PRIEZVISKO");
		ColumnSurname.Caption = "Priezvisko";
		Browser.AddColumn(ColumnSurname);
		oDBMENO = new VO.DataColumn(12, "MENO");
		oDBMENO.Caption = "Meno";
		Browser.AddColumn(oDBMENO);
		oDBTITUL = new VO.DataColumn(12, "TITUL");
		oDBTITUL.Caption = "Titul";
		Browser.AddColumn(oDBTITUL);
		oDBULICA = new VO.DataColumn(12, "ULICA");
		oDBULICA.Caption = "Ulica";
		Browser.AddColumn(oDBULICA);
		oDBOBEC = new VO.DataColumn(12, "OBEC");
		oDBOBEC.Caption = "Obec";
		Browser.AddColumn(oDBOBEC);
		ColumnPostalCode = new VO.DataColumn(12, "PSC");
		ColumnPostalCode.Caption = "PSČ";
		Browser.AddColumn(ColumnPostalCode);
		ColumnName = new VO.DataColumn(12, "NAZOV");
		ColumnName.Caption = "Pošta";
		Browser.AddColumn(ColumnName);
		oDBSTATT = new VO.DataColumn(12, "STATT");
		oDBSTATT.Caption = "Štát";
		Browser.AddColumn(oDBSTATT);
		oDBTELEFON = new VO.DataColumn(12, "TELEFON");
		oDBTELEFON.Caption = "Telefón";
		Browser.AddColumn(oDBTELEFON);
		ColumnFax = new VO.DataColumn(12, "FAX");
		ColumnFax.Caption = "Fax";
		Browser.AddColumn(ColumnFax);
		oDBfaktadresa = new VO.DataColumn(12, "faktadresa");
		oDBfaktadresa.Caption = "Fakt. adresa";
		Browser.AddColumn(oDBfaktadresa);
		ColumnZtpCheck = new VO.DataColumn(12, "CHKZTP");
		ColumnZtpCheck.Caption = "ZŤP";
		Browser.AddColumn(ColumnZtpCheck);
		oDBIDGovis = new VO.DataColumn(12, "IDGovis");
		oDBIDGovis.Caption = "IDGovis";
		Browser.AddColumn(oDBIDGovis);
		ColumnZtpPaymentDate = new VO.DataColumn(12, "DATPLATZTP");
		ColumnZtpPaymentDate.Caption = "Dát. ZŤP";
		Browser.AddColumn(ColumnZtpPaymentDate);
		oDBico_dph = new VO.DataColumn(12, "ico_dph");
		oDBico_dph.Caption = "IČ DPH";
		Browser.AddColumn(oDBico_dph);
		oDBRCMANZEL = new VO.DataColumn(12, "RCMANZEL");
		oDBRCMANZEL.Caption = "RČ manžela";
		Browser.AddColumn(oDBRCMANZEL);
		// A server is attached only when a third argument exists and is not NIL. Use runs after
		// every control and column above exists, since a DataWindow links them to the server's
		// fields by name when the server is attached.
		if (args.Length > 2 && !args[2].IsNil)
		{
			// args[2] is the oServer argument.
			Use(args[2]);
		}
		// PostInit runs last and receives the whole args array. It shows the fee buttons and
		// conditional fields that were hidden above, so it needs every control created first, and
		// the server attached when one was given.
		PostInit(args);
	}

	// the form's fields tell the filter, search and sort which field they work on (as the other windows do)
	[ClipperCallingConvention(new string[] { "oEditFocusChangeEvent" })]
	public override __Usual EditFocusChange(params __Usual[] x)
	{
		// A missing or empty argument list leaves oEvent as NIL, and the base handler is still
		// called with it.
		__Usual oEvent = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
		// The base handler runs first, for both gaining and losing focus. Only the gain case below
		// updates the global.
		base.EditFocusChange(oEvent);
		// Only a control that is receiving focus is recorded. Losing focus leaves the global
		// unchanged, so it keeps the name of the last field that got focus.
		if ((bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "GotFocus"))
		{
			// The global takes the control's name, which is also its field name, for example
			// "PRIEZVISKO". Moving from the surname to the first name sets it to "MENO".
			Global.Functions.pFokusMenoDBFPrem = (string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "Name");
		}
		// The method always returns NIL, whether or not the global was set.
		return __Usual._NIL;
	}
}
