#pragma warning disable 108
using VO;
using XSharp;
using bTools.bBrowser;

public partial class W_Verej : DataWindow
{
	/// <summary>
	/// Thirteen DataColumn fields, each named oDB plus a field name. Most of these names recur as
	/// an oDC edit control and as a property below (oDBDATUMOD, oDCDATUMOD, DATUMOD), so when
	/// renaming one, look for the matching names too.
	/// </summary>
	protected DataColumn oDBRODCIS;
	protected DataColumn oDBrodcis1;
	protected DataColumn oDBPRIEZVISKO;
	protected DataColumn oDBVYUZITIE;
	protected DataColumn oDBDATUMOD;
	protected DataColumn oDBDATUMDO;
	protected DataColumn oDBDNI;
	protected DataColumn oDBVYMERA;
	protected DataColumn oDBSADZBA;
	protected DataColumn oDBP_DAN;
	protected DataColumn oDBuhrp_dan;
	protected DataColumn oDBspolu;
	protected DataColumn oDBUmiestnenie;

	/// <summary>
	/// Controls carry an oDC prefix with a few exceptions such as TaxByDaysCheckBox, KsFixedText
	/// and NoteEdit, so a search by prefix alone misses them. C# compares names case-sensitively,
	/// so oDCrodcis1 and oDCRODCIS must be written exactly as declared.
	/// </summary>
	protected SingleLineEdit oDCrodcis1;
	protected SingleLineEdit oDCRODCIS;
	protected SingleLineEdit oDCPRIEZVISKO;
	/// <summary>
	/// One of the controls declared without the oDC prefix.
	/// </summary>
	protected CheckBox TaxByDaysCheckBox;
	protected SingleLineEdit oDCsplatnost;
	protected SingleLineEdit oDCrodcis_dodv;
	protected ComboBox oDCpopis;
	protected SingleLineEdit oDCziadost;
	protected SingleLineEdit oDCDAT_ROZ;
	protected SingleLineEdit oDCR_Z;
	protected SingleLineEdit oDCciskon;
	protected SingleLineEdit oDCVYUZITIE;
	protected MultiLineEdit oDCUmiestnenie;
	protected SingleLineEdit oDCdatohlasod;
	protected SingleLineEdit oDCdatohlasdo;
	protected SingleLineEdit oDCpovolvymera;
	/// <summary>
	/// The unsuffixed DATUMOD, DATUMDO, DNI, VYMERA, SADZBA and MA_DAT edits form the first of
	/// several rows that repeat with numeric suffixes. Later rows are declared out of order, so
	/// look a row up by its suffix rather than by its position in this list.
	/// </summary>
	protected SingleLineEdit oDCDATUMOD;
	protected SingleLineEdit oDCDATUMDO;
	protected SingleLineEdit oDCDNI;
	protected SingleLineEdit oDCVYMERA;
	protected SingleLineEdit oDCSADZBA;
	protected SingleLineEdit oDCMA_DAT;
	protected SingleLineEdit oDCDATUMOD1;
	protected SingleLineEdit oDCDATUMDO1;
	protected SingleLineEdit oDCDNI1;
	protected SingleLineEdit oDCVYMERA1;
	protected SingleLineEdit oDCSADZBA1;
	protected SingleLineEdit oDCMA_DAT1;
	protected SingleLineEdit oDCDATUMOD2;
	protected SingleLineEdit oDCDATUMDO2;
	protected SingleLineEdit oDCDNI2;
	protected SingleLineEdit oDCVYMERA2;
	protected SingleLineEdit oDCSADZBA2;
	protected SingleLineEdit oDCMA_DAT2;
	protected SingleLineEdit oDCDATUMOD3;
	protected SingleLineEdit oDCDATUMDO3;
	protected SingleLineEdit oDCDNI3;
	protected SingleLineEdit oDCVYMERA3;
	protected SingleLineEdit oDCSADZBA3;
	protected SingleLineEdit oDCMA_DAT3;
	protected SingleLineEdit oDCDATUMOD4;
	protected SingleLineEdit oDCDATUMDO4;
	protected SingleLineEdit oDCDNI4;
	protected SingleLineEdit oDCVYMERA4;
	protected SingleLineEdit oDCSADZBA4;
	protected SingleLineEdit oDCMA_DAT4;
	protected SingleLineEdit oDCDATUMOD5;
	protected SingleLineEdit oDCDATUMDO5;
	protected SingleLineEdit oDCDNI5;
	protected SingleLineEdit oDCVYMERA5;
	protected SingleLineEdit oDCSADZBA5;
	protected SingleLineEdit oDCMA_DAT5;
	protected CheckBox oDCkorekcia;
	protected SingleLineEdit oDCspolu;
	protected FixedText oDCSC_R_Z;
	protected FixedText oDCSC_NAZOV;
	protected FixedText oDCSC_KTO;
	protected FixedText oDCSC_UMISTNENIE;
	protected FixedText oDCSC_SALDO;
	protected FixedText oDCSC_POZN;
	protected FixedText oDCSC_RODCIS;
	protected SingleLineEdit oDCP_DAN;
	protected FixedText oDCtxtUlava;
	protected FixedText oDCFixedText18;
	protected FixedText oDCFixedText20;
	protected SingleLineEdit oDCKs;
	protected FixedText KsFixedText;
	protected GroupBox oDCGroupBox7;
	protected CheckBox oDCprav;
	protected FixedText oDCFixedText24;
	protected SingleLineEdit oDCuhrp_dan;
	protected FixedText oDCFixedText27;
	protected SingleLineEdit oDCPokuty;
	protected SingleLineEdit oDCuhrpok;
	protected SingleLineEdit oDCzvyspok;
	protected SingleLineEdit oDCzvysp_dan;
	/// <summary>
	/// Weekday checkbox sets, each with a PracDni box, use the same kind of numeric suffixes as the
	/// date rows. Declaration order mixes suffixes: oDCchkStreda6 appears after the suffix-7 set
	/// and oDCchkUtorok12 after NoteEdit, so find a box by its name.
	/// </summary>
	protected CheckBox oDCchkPondelok;
	protected CheckBox oDCchkUtorok;
	protected CheckBox oDCchkStreda;
	protected CheckBox oDCchkStvrtok;
	protected CheckBox oDCchkPiatok;
	protected CheckBox oDCchkSobota;
	protected CheckBox oDCchkNedela;
	protected CheckBox oDCchkPracDni;
	protected CheckBox oDCchkPondelok1;
	protected CheckBox oDCchkUtorok1;
	protected CheckBox oDCchkStreda1;
	protected CheckBox oDCchkStvrtok1;
	protected CheckBox oDCchkPiatok1;
	protected CheckBox oDCchkSobota1;
	protected CheckBox oDCchkNedela1;
	protected CheckBox oDCchkPracDni1;
	protected GroupBox oDCGroupBox2;
	protected GroupBox oDCGroupBox5;
	protected CheckBox oDCchkPracDni2;
	protected CheckBox oDCchkPracDni3;
	protected CheckBox oDCchkPracDni4;
	protected CheckBox oDCchkNedela2;
	protected CheckBox oDCchkSobota2;
	protected CheckBox oDCchkPiatok2;
	protected CheckBox oDCchkStvrtok2;
	protected CheckBox oDCchkStreda2;
	protected CheckBox oDCchkUtorok2;
	protected CheckBox oDCchkPondelok2;
	protected CheckBox oDCchkNedela3;
	protected CheckBox oDCchkSobota3;
	protected CheckBox oDCchkPiatok3;
	protected CheckBox oDCchkStvrtok3;
	protected CheckBox oDCchkStreda3;
	protected CheckBox oDCchkUtorok3;
	protected CheckBox oDCchkPondelok3;
	protected CheckBox oDCchkNedela4;
	protected CheckBox oDCchkSobota4;
	protected CheckBox oDCchkPiatok4;
	protected CheckBox oDCchkStvrtok4;
	protected CheckBox oDCchkStreda4;
	protected CheckBox oDCchkUtorok4;
	protected CheckBox oDCchkPondelok4;
	protected CheckBox oDCchkNedela5;
	protected CheckBox oDCchkSobota5;
	protected CheckBox oDCchkPiatok5;
	protected CheckBox oDCchkStvrtok5;
	protected CheckBox oDCchkStreda5;
	protected CheckBox oDCchkUtorok5;
	protected CheckBox oDCchkPondelok5;
	protected CheckBox oDCchkPracDni5;
	protected SingleLineEdit oDCDATUMOD6;
	protected SingleLineEdit oDCDATUMDO6;
	protected SingleLineEdit oDCDNI6;
	protected SingleLineEdit oDCVYMERA6;
	protected SingleLineEdit oDCDATUMOD7;
	protected SingleLineEdit oDCDATUMDO7;
	/// <summary>
	/// Row 7 breaks the oDC naming. Only its dates use oDCDATUMOD7 and oDCDATUMDO7. Its other edits
	/// are DaysEdit7 and AreaEdit7 here, plus RateEdit7 and AmountEdit7 declared further down.
	/// </summary>
	protected SingleLineEdit DaysEdit7;
	protected SingleLineEdit AreaEdit7;
	protected SingleLineEdit oDCDATUMOD8;
	protected SingleLineEdit oDCDATUMDO8;
	protected SingleLineEdit oDCDNI8;
	protected SingleLineEdit oDCVYMERA8;
	protected CheckBox oDCchkPracDni6;
	protected SingleLineEdit oDCDATUMOD9;
	protected SingleLineEdit oDCDATUMDO9;
	protected SingleLineEdit oDCDNI9;
	protected SingleLineEdit oDCVYMERA9;
	protected SingleLineEdit oDCDATUMOD10;
	protected SingleLineEdit oDCDATUMDO10;
	protected SingleLineEdit oDCDNI10;
	protected SingleLineEdit oDCVYMERA10;
	/// <summary>
	/// The SADZBA and MA_DAT edits for row 6 and rows 8 to 11 are declared here, apart from their
	/// date rows. Row 12's pair comes after NoteEdit.
	/// </summary>
	protected SingleLineEdit oDCSADZBA6;
	protected SingleLineEdit oDCMA_DAT6;
	/// <summary>
	/// Row 7's remaining edits, declared among the row 6 and row 11 fields rather than beside
	/// DaysEdit7 and AreaEdit7.
	/// </summary>
	protected SingleLineEdit RateEdit7;
	protected SingleLineEdit AmountEdit7;
	protected SingleLineEdit oDCDATUMOD11;
	protected SingleLineEdit oDCDATUMDO11;
	protected SingleLineEdit oDCDNI11;
	protected SingleLineEdit oDCVYMERA11;
	protected SingleLineEdit oDCSADZBA8;
	protected SingleLineEdit oDCMA_DAT8;
	protected SingleLineEdit oDCSADZBA9;
	protected SingleLineEdit oDCMA_DAT9;
	protected SingleLineEdit oDCSADZBA10;
	protected SingleLineEdit oDCMA_DAT10;
	protected SingleLineEdit oDCSADZBA11;
	protected SingleLineEdit oDCMA_DAT11;
	protected CheckBox oDCchkPondelok6;
	protected CheckBox oDCchkUtorok6;
	protected CheckBox oDCchkStvrtok6;
	protected CheckBox oDCchkPiatok6;
	protected CheckBox oDCchkSobota6;
	protected CheckBox oDCchkNedela6;
	protected CheckBox oDCchkPracDni7;
	protected CheckBox oDCchkPondelok7;
	protected CheckBox oDCchkUtorok7;
	protected CheckBox oDCchkStreda7;
	protected CheckBox oDCchkStvrtok7;
	protected CheckBox oDCchkPiatok7;
	protected CheckBox oDCchkSobota7;
	protected CheckBox oDCchkNedela7;
	protected CheckBox oDCchkPracDni8;
	protected CheckBox oDCchkStreda6;
	protected CheckBox oDCchkPracDni9;
	protected CheckBox oDCchkPracDni10;
	protected CheckBox oDCchkNedela8;
	protected CheckBox oDCchkSobota8;
	protected CheckBox oDCchkPiatok8;
	protected CheckBox oDCchkStvrtok8;
	protected CheckBox oDCchkStreda8;
	protected CheckBox oDCchkUtorok8;
	protected CheckBox oDCchkPondelok8;
	protected CheckBox oDCchkNedela9;
	protected CheckBox oDCchkSobota9;
	protected CheckBox oDCchkPiatok9;
	protected CheckBox oDCchkStvrtok9;
	protected CheckBox oDCchkStreda9;
	protected CheckBox oDCchkUtorok9;
	protected CheckBox oDCchkPondelok9;
	protected CheckBox oDCchkNedela10;
	protected CheckBox oDCchkSobota10;
	protected CheckBox oDCchkPiatok10;
	protected CheckBox oDCchkStvrtok10;
	protected CheckBox oDCchkStreda10;
	protected CheckBox oDCchkUtorok10;
	protected CheckBox oDCchkPondelok10;
	protected CheckBox oDCchkNedela11;
	protected CheckBox oDCchkSobota11;
	protected CheckBox oDCchkPiatok11;
	protected CheckBox oDCchkStvrtok11;
	protected CheckBox oDCchkStreda11;
	protected CheckBox oDCchkUtorok11;
	protected CheckBox oDCchkPondelok11;
	protected CheckBox oDCchkPracDni11;
	protected CheckBox oDCchkNedela12;
	protected CheckBox oDCchkSobota12;
	protected CheckBox oDCchkPiatok12;
	protected CheckBox oDCchkStvrtok12;
	protected CheckBox oDCchkStreda12;
	protected CheckBox oDCchkPondelok12;
	protected CheckBox oDCchkPracDni12;
	protected SingleLineEdit oDCDATUMOD12;
	protected SingleLineEdit oDCDATUMDO12;
	protected SingleLineEdit oDCDNI12;
	protected SingleLineEdit oDCVYMERA12;
	protected SingleLineEdit oDCperc;
	protected SingleLineEdit oDCulava;
	protected MultiLineEdit NoteEdit;
	/// <summary>
	/// Row 12's SADZBA and MA_DAT edits, declared after the row 12 date edits and NoteEdit. The
	/// last row 12 weekday box, oDCchkUtorok12, follows them.
	/// </summary>
	protected SingleLineEdit oDCSADZBA12;
	protected SingleLineEdit oDCMA_DAT12;
	protected CheckBox oDCchkUtorok12;
	protected FixedText oDCSC_R_Z1;
	/// <summary>
	/// Push buttons use an oCC prefix instead of oDC.
	/// </summary>
	protected PushButton oCCbtnVytvorSplatku1;
	protected FixedText oDCtxtrodcis_dodv;
	protected SingleLineEdit oDCspz;
	/// <summary>
	/// The two bBrowser grids. The auStruct and auData __Array pairs declared further down are
	/// named after them, one pair per grid.
	/// </summary>
	protected bBrowser oDCsplview;
	protected bBrowser oDCbBrowserDoklady;
	protected FixedText oDCSC_KTO1;
	protected FixedText oDCSC_R_Z2;
	protected FixedText oDCSC_R_Z3;
	protected FixedText oDCSC_R_Z4;
	protected FixedText oDCSC_R_Z5;
	protected SingleLineEdit oDCpopis_ws;
	protected SingleLineEdit oDCid_upvs;
	protected FixedText oDCtxtid_upvs;
	protected SingleLineEdit oDCtyp_ws;
	/// <summary>
	/// Each of these edits (FormaVystupu, CasPodania, DatumPodania, PocetPriloh, DatumNotifikacie,
	/// DatumPrevzatia) is followed by its oDCtxt label. Four of them share a name with a property
	/// below once the oDC prefix is dropped.
	/// </summary>
	protected SingleLineEdit oDCFormaVystupu;
	protected FixedText oDCtxtFormaVystupu;
	protected SingleLineEdit oDCCasPodania;
	protected FixedText oDCtxtCasPodania;
	protected SingleLineEdit oDCDatumPodania;
	protected FixedText oDCtxtDatumPodania;
	protected SingleLineEdit oDCPocetPriloh;
	protected FixedText oDCtxtPocetPriloh;
	protected SingleLineEdit oDCDatumNotifikacie;
	protected FixedText oDCtxtDatumNotifikacie;
	protected SingleLineEdit oDCDatumPrevzatia;
	protected FixedText oDCtxtDatumPrevzatia;
	protected PushButton oCCbtnZobrazPrilohy;
	protected FixedText oDCtxttyp_ws;
	/// <summary>
	/// oDCperc has eleven numbered siblings, oDCperc0 to oDCperc10, declared as one block here.
	/// </summary>
	protected SingleLineEdit oDCperc1;
	protected SingleLineEdit oDCperc2;
	protected SingleLineEdit oDCperc3;
	protected SingleLineEdit oDCperc4;
	protected SingleLineEdit oDCperc5;
	protected SingleLineEdit oDCperc6;
	protected SingleLineEdit oDCperc7;
	protected SingleLineEdit oDCperc8;
	protected SingleLineEdit oDCperc9;
	protected SingleLineEdit oDCperc10;
	protected SingleLineEdit oDCperc0;

	// User definitions
	protected object oAktBrowser;
	/// <summary>
	/// Window-level state kept outside the control set. As C# fields, oAktBrowser starts as null
	/// and BolaZmena as false until some method assigns them, so code that reads them first must
	/// cope with those defaults.
	/// </summary>
	protected bool BolaZmena;

	/// <summary>
	/// Both pairs of __Array fields start as null; names pair auStructSplView and auDataSplView
	/// with oDCsplview, and the bBrowserDoklady pair with oDCbBrowserDoklady.
	/// </summary>
	protected __Array auStructSplView;
	protected __Array auDataSplView;
	protected __Array auStructbBrowserDokladyView;
	protected __Array auDatabBrowserDokladyView;
	/// <summary>
	/// Like the arrays above, P_TMST and P_aSviatky are null until assigned.
	/// </summary>
	protected string P_TMST;

	protected __Array P_aSviatky;

	/// <summary>
	/// Pattern for every property below. Reading CasPodania calls FIELDGET with { _caspodania },
	/// and assigning x calls FIELDPUT with { _caspodania, x }. The symbol is the property name
	/// lower-cased with a leading underscore. Because the properties are virtual, a subclass can
	/// override any of them.
	/// </summary>
	public virtual __Usual CasPodania
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._caspodania }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._caspodania, value }); }
	}

	/// <summary>
	/// Same shape with _ciskon. The property name is already lower case, so C# callers must write
	/// ciskon exactly.
	/// </summary>
	public virtual __Usual ciskon
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._ciskon }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._ciskon, value }); }
	}

	/// <summary>
	/// DAT_ROZ keeps its underscore in the symbol too, giving _dat_roz.
	/// </summary>
	public virtual __Usual DAT_ROZ
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._dat_roz }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._dat_roz, value }); }
	}

	/// <summary>
	/// Properties are declared in alphabetical order of name rather than grouped by meaning, so
	/// datohlasdo precedes its datohlasod counterpart.
	/// </summary>
	public virtual __Usual datohlasdo
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datohlasdo }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datohlasdo, value }); }
	}

	public virtual __Usual datohlasod
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datohlasod }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datohlasod, value }); }
	}

	/// <summary>
	/// A private method rather than a property, and read-only. This class has no setter that calls
	/// FIELDPUT with _datum_uhrady. Its symbol keeps an underscore that the method name DatumUhrady
	/// does not have, so the lower-casing rule from CasPodania does not produce it.
	/// </summary>
	private __Usual DatumUhrady()
	{
		return FIELDGET(new __Usual[] { FormFieldSymbols._datum_uhrady });
	}

	/// <summary>
	/// DATUMDO and its numbered siblings sort as text, so DATUMDO10 to DATUMDO12 come before
	/// DATUMDO2. Suffix n maps to _datumdo plus n: for example, DATUMDO10 uses _datumdo10.
	/// </summary>
	public virtual __Usual DATUMDO
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumdo }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumdo, value }); }
	}

	public virtual __Usual DATUMDO1
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumdo1 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumdo1, value }); }
	}

	public virtual __Usual DATUMDO10
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumdo10 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumdo10, value }); }
	}

	public virtual __Usual DATUMDO11
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumdo11 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumdo11, value }); }
	}

	public virtual __Usual DATUMDO12
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumdo12 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumdo12, value }); }
	}

	public virtual __Usual DATUMDO2
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumdo2 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumdo2, value }); }
	}

	public virtual __Usual DATUMDO3
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumdo3 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumdo3, value }); }
	}

	public virtual __Usual DATUMDO4
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumdo4 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumdo4, value }); }
	}

	public virtual __Usual DATUMDO5
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumdo5 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumdo5, value }); }
	}

	public virtual __Usual DATUMDO6
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumdo6 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumdo6, value }); }
	}

	public virtual __Usual DATUMDO7
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumdo7 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumdo7, value }); }
	}

	public virtual __Usual DATUMDO8
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumdo8 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumdo8, value }); }
	}

	public virtual __Usual DATUMDO9
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumdo9 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumdo9, value }); }
	}

	/// <summary>
	/// The property name uses mixed case, but its symbol _datumnotifikacie is all lower case,
	/// following the same rule.
	/// </summary>
	public virtual __Usual DatumNotifikacie
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumnotifikacie }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumnotifikacie, value }); }
	}

	/// <summary>
	/// DATUMOD follows the same text ordering as DATUMDO, with DATUMOD10 to DATUMOD12 placed before
	/// DATUMOD2.
	/// </summary>
	public virtual __Usual DATUMOD
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumod }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumod, value }); }
	}

	public virtual __Usual DATUMOD1
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumod1 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumod1, value }); }
	}

	public virtual __Usual DATUMOD10
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumod10 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumod10, value }); }
	}

	public virtual __Usual DATUMOD11
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumod11 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumod11, value }); }
	}

	public virtual __Usual DATUMOD12
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumod12 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumod12, value }); }
	}

	public virtual __Usual DATUMOD2
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumod2 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumod2, value }); }
	}

	public virtual __Usual DATUMOD3
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumod3 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumod3, value }); }
	}

	public virtual __Usual DATUMOD4
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumod4 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumod4, value }); }
	}

	public virtual __Usual DATUMOD5
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumod5 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumod5, value }); }
	}

	public virtual __Usual DATUMOD6
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumod6 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumod6, value }); }
	}

	public virtual __Usual DATUMOD7
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumod7 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumod7, value }); }
	}

	public virtual __Usual DATUMOD8
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumod8 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumod8, value }); }
	}

	public virtual __Usual DATUMOD9
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumod9 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumod9, value }); }
	}

	/// <summary>
	/// Shares its name with the oDCDatumPodania edit once the oDC prefix is dropped; the symbol is
	/// _datumpodania.
	/// </summary>
	public virtual __Usual DatumPodania
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumpodania }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumpodania, value }); }
	}

	/// <summary>
	/// Same pairing as DatumPodania, this time with oDCDatumPrevzatia and the symbol
	/// _datumprevzatia.
	/// </summary>
	public virtual __Usual DatumPrevzatia
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._datumprevzatia }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._datumprevzatia, value }); }
	}

	/// <summary>
	/// DNI and its numbered siblings follow the same text ordering, so DNI10 to DNI12 precede DNI2.
	/// </summary>
	public virtual __Usual DNI
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._dni }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._dni, value }); }
	}

	public virtual __Usual DNI1
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._dni1 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._dni1, value }); }
	}

	public virtual __Usual DNI10
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._dni10 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._dni10, value }); }
	}

	public virtual __Usual DNI11
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._dni11 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._dni11, value }); }
	}

	public virtual __Usual DNI12
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._dni12 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._dni12, value }); }
	}

	public virtual __Usual DNI2
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._dni2 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._dni2, value }); }
	}

	public virtual __Usual DNI3
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._dni3 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._dni3, value }); }
	}

	public virtual __Usual DNI4
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._dni4 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._dni4, value }); }
	}

	public virtual __Usual DNI5
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._dni5 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._dni5, value }); }
	}

	public virtual __Usual DNI6
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._dni6 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._dni6, value }); }
	}

	/// <summary>
	/// For row 7, the property is DNI7 but the matching edit is DaysEdit7, so that control's name
	/// cannot be derived from the property name.
	/// </summary>
	public virtual __Usual DNI7
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._dni7 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._dni7, value }); }
	}

	public virtual __Usual DNI8
	{
		get { return FIELDGET(new __Usual[] { FormFieldSymbols._dni8 }); }
		set { FIELDPUT(new __Usual[] { FormFieldSymbols._dni8, value }); }
	}
}
