/*
 * A data window for editing one person's record: it declares its edit controls and handles its
 * buttons. The handlers read control values and query tables through Global.Functions.oSpojenie1.
 * With the results they fill BirthNumberEdit with a generated number, write a text report to a
 * temp file and open it, or open CisUlicOkno lookup windows. btnkopia also uses shared state in
 * Global.Functions: it stores the current browse row's values there before closing this window and
 * opening a fresh WinEdit. Every call to another window or object goes through late-bound
 * __InternalSend or IVarPut, so a misspelled method or property name fails only when the button is
 * pressed.
 */
#pragma warning disable 1591, 0162, 0219, 0618, 0628, 0105, 0108, 0109
#pragma warning disable 1591
/// <summary>
/// The WinEdit class.
/// </summary>
public partial class WinEdit : VO.DataWindow
{

	protected VO.SingleLineEdit oDCRodcis;

	protected VO.FixedText oDCtheFixedText1;

	protected VO.FixedText RcCaptionLabel;

	protected VO.SingleLineEdit BirthNumberEdit;

	protected VO.SingleLineEdit oDCFOico;

	protected VO.SingleLineEdit oDCICO;

	protected VO.SingleLineEdit oDCrcmanzel;

	protected VO.SingleLineEdit oDCrodinnyStav;

	protected VO.SingleLineEdit oDCdatum_podania;

	protected VO.SingleLineEdit oDCDIC;

	protected VO.SingleLineEdit oDCIco_dph;

	protected VO.FixedText oDCtheFixedText5;

	protected VO.SingleLineEdit oDCPriezvisko;

	protected VO.SingleLineEdit oDCMeno;

	protected VO.ComboBox oDCtitul;

	protected VO.SingleLineEdit oDCFOfirma;

	protected VO.FixedText oDCtheFixedText4;

	protected VO.FixedText oDCtheFixedText3;

	protected VO.GroupBox oDCtheGroupBox1;

	protected VO.SingleLineEdit oDCpov_rodcis;

	protected VO.ComboBox oDCulica;

	protected VO.SingleLineEdit oDCcisul;

	protected VO.SingleLineEdit oDCObec;

	protected VO.SingleLineEdit PostalCodeEdit;

	protected VO.SingleLineEdit CityEdit;

	protected VO.ComboBox oDCstatt;

	protected VO.SingleLineEdit oDCTelefon;

	protected VO.SingleLineEdit oDCFax;

	protected VO.SingleLineEdit oDCemail;

	protected VO.FixedText oDCtheFixedText6;

	protected VO.FixedText oDCtxtObec;

	protected VO.FixedText oDCtheFixedText8;

	protected VO.FixedText oDCtheFixedText9;

	protected VO.FixedText oDCtheFixedText10;

	protected VO.FixedText oDCtheFixedText16;

	protected VO.SingleLineEdit oDCPen_ust;

	protected VO.SingleLineEdit oDCNSKB;

	protected VO.SingleLineEdit oDCUcet;

	protected VO.GroupBox oDCtheGroupBox4;

	protected VO.PushButton OkButton;

	protected VO.PushButton oCCbtnOpustit;

	protected VO.FixedText oDCtheFixedText18;

	protected VO.FixedText oDCtheFixedText17;

	protected VO.CheckBox oDCprav;

	protected VO.FixedText oDCpozntxt;

	protected VO.SingleLineEdit SecondaryEdit;

	protected VO.FixedText oDCFixedText19;

	protected VO.PushButton oCCbtnkopia;

	protected VO.GroupBox oDCGroupBox5;

	protected VO.SingleLineEdit oDCf_meno;

	protected VO.ComboBox oDCf_ulica;

	protected VO.SingleLineEdit oDCf_cisul;

	protected VO.SingleLineEdit PostalCodeEdit2;

	protected VO.SingleLineEdit oDCf_mesto;

	protected VO.FixedText oDCtxt_fpriezvisko;

	protected VO.FixedText oDCtxt_fulica;

	protected VO.FixedText oDCtxt_fpsc;

	protected VO.FixedText oDCtxt_fmesto;

	protected VO.PushButton oCCbtnEditUlice;

	protected VO.FixedText oDCtxtICO;

	protected VO.TabControl oDCZalozka1;

	protected Prechbydlisko oTPPRECHBYDLISKO;

	protected Zastupca oTPZASTUPCA;

	protected VO.CheckBox oDCchkDP;

	protected VO.GroupBox oDCGroupBox6;

	protected VO.FixedText oDCtxtFOico;

	protected VO.FixedText oDCtxtFOfirma;

	protected VO.ComboBox oDCpravna_forma;

	protected VO.FixedText oDCtheFixedText12;

	protected VO.MultiLineEdit oDCpozn;

	protected VO.SingleLineEdit oDCID_MCASTI;

	protected VO.FixedText oDCtxtID_MCASTI;

	protected VO.CheckBox oDCchkDP2006;

	protected VO.FixedText oDCtxtrodinnyStav;

	protected VO.PushButton oCCbtnInterneRC;

	protected VO.PushButton oCCbtnEditDorRajon;

	protected VO.ComboBox oDCf_stat;

	protected VO.FixedText oDCtheFixedText13;

	protected VO.FixedText oDCtxtDic;

	protected VO.PushButton oCCbtnEmail;

	protected VO.FixedText oDCtxtPov_rodcis;

	protected VO.FixedText oDCtxtIco_Dph;

	protected VO.FixedText oDCtxtPov_rodcis1;

	protected VO.FixedText oDCtxtFax;

	protected VO.PushButton oCCbtnIDCA;

	protected VO.SingleLineEdit oDCIDCA;

	protected VO.SingleLineEdit oDCIDGovis;

	protected VO.FixedText oDCtxtIDGovis;

	protected VO.FixedText oDCtxtCA;

	protected VO.FixedText oDCtxtRCmanzel;

	protected VO.CheckBox oDCchkZtp;

	protected VO.SingleLineEdit oDCdatplatztp;

	protected VO.FixedText oDCtxtZtp;

	protected VO.SingleLineEdit oDCcisloOP;

	protected VO.SingleLineEdit oDCplatnostOP;

	protected VO.SingleLineEdit oDCrodnePriezvisko;

	protected VO.SingleLineEdit oDCmiestoNarodenia;

	protected VO.FixedText oDCtxtrodnePriezvisko;

	protected VO.FixedText oDCtxtmiestoNarodenia;

	protected VO.FixedText oDCtxtplatnostOP;

	protected VO.FixedText oDCtxtcisloOP;

	protected VO.SingleLineEdit oDCstatnaPrislusnost;

	protected VO.FixedText oDCtxtstatnaPrislusnost;

	protected VO.SingleLineEdit oDCpom_ind;

	protected VO.PushButton oCCbtnKontrolaEO;
	protected bool NasielUctAdresy;
	protected bool P_ICODPH;
	protected bool P_EvidObyv;
	protected bool P_UctAdresy;
	protected bool P_EvidPopl;
	protected string P_IDGovis;
	protected bool P_IDCA;

	[XSharp.Internal.ClipperCallingConvention]
	public virtual XSharp.__Usual _Návrat([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] f)
	{
		// EndWindow(true) closes the window. The Clipper-convention params array lets the caller
		// pass any arguments, and they are ignored.
		EndWindow(true);
		return XSharp.__Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention]
	public virtual XSharp.__Usual btnEditDorRajon([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] f)
	{
		object oOkno;
		// The fourth constructor argument "rajon" is the only difference from btnEditUlice, which
		// passes NIL there. Both turn off the system menu and minimize box and place the window at
		// (200, 50) before showing it.
		oOkno = new CisUlicOkno(this.Owner, XSharp.__Usual._NIL, XSharp.__Usual._NIL, "rajon");
		_ = XSharp.RT.Functions.__InternalSend(oOkno,"EnableSystemMenu", new XSharp.__Usual[]{(XSharp.__Usual)(false)});
		_ = XSharp.RT.Functions.__InternalSend(oOkno,"EnableMinBox", new XSharp.__Usual[]{(XSharp.__Usual)(false)});
		XSharp.RT.Functions.IVarPut(oOkno,"Origin",(VO.Point)(new VO.Point((XSharp.__Usual)(200), (XSharp.__Usual)(50))));
		_ = XSharp.RT.Functions.__InternalSend(oOkno,"show");
		return XSharp.__Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention]
	public virtual XSharp.__Usual btnEditUlice([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] f)
	{
		object oOkno;
		oOkno = new CisUlicOkno(this.Owner, XSharp.__Usual._NIL, XSharp.__Usual._NIL, XSharp.__Usual._NIL);
		_ = XSharp.RT.Functions.__InternalSend(oOkno,"EnableSystemMenu", new XSharp.__Usual[]{(XSharp.__Usual)(false)});
		_ = XSharp.RT.Functions.__InternalSend(oOkno,"EnableMinBox", new XSharp.__Usual[]{(XSharp.__Usual)(false)});
		XSharp.RT.Functions.IVarPut(oOkno,"Origin",(VO.Point)(new VO.Point((XSharp.__Usual)(200), (XSharp.__Usual)(50))));
		_ = XSharp.RT.Functions.__InternalSend(oOkno,"show");
		return XSharp.__Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention]
	public virtual XSharp.__Usual btnEmail([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] f)
	{
		// Sends a message using fixed subject and body strings and the global sender and recipient
		// addresses. Unlike _Návrat, this handler returns this rather than NIL.
		_ = UTILDZN.Functions.MyRozneEmail(new XSharp.__Usual[]{(XSharp.__Usual)("Oznámenie"), Global.Functions.GEmailFrom, Global.Functions.GEmail, (XSharp.__Usual)("text emailu"), XSharp.__Usual._NIL, (XSharp.__Usual)(true)});
		return this;
	}

	[XSharp.Internal.ClipperCallingConvention]
	public virtual XSharp.__Usual btnIDCA([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] f)
	{
		string cSQL = "";
		string vidadres = "";
		string ico = "";
		string nazfir1 = "";
		string ulica = "";
		string RC = "";
		string PRIEZVISKO = "";
		string IDGOVIS = "";
		string NAVRAT1 = "";
		string NAVRAT2 = "";
		string hlaska = "";
		string lokidca = "";
		string identita = "";
		string evidpopl = "";
		VO.SQLSelect Adresar1;
		int idAdr;
		long hladaneIdAdr;
		vidadres = XSharp.Core.Functions.AllTrim((string)oDCIDCA.Value);
		RC = XSharp.Core.Functions.AllTrim((string)BirthNumberEdit.Value);
		ulica = XSharp.Core.Functions.AllTrim((string)oDCulica.Value);
		PRIEZVISKO = XSharp.Core.Functions.AllTrim((string)oDCPriezvisko.Value);
		// When G_VERSION is exactly "Staré Mesto", the identifier is read from oDCdatum_podania
		// instead of oDCIDGovis.
		if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto"))
			IDGOVIS = XSharp.Core.Functions.AllTrim((string)oDCdatum_podania.Value);
		else
			IDGOVIS = XSharp.Core.Functions.AllTrim((string)oDCIDGovis.Value);
		// Starts as a 2×2 array of empty strings, so ALen reports 2 unless the array is replaced
		// below.
		XSharp.__Array IdentVysledok = new XSharp.__Array(new XSharp.__Usual[] {(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[] {"",""}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[] {"",""})});
		evidpopl = "EVIDPOPL:"+RC+"  "+PRIEZVISKO+","+ulica;
		hlaska = "             IČO         NÁZOV                  ULICA              ID_ADR       eDesk    Aktívna-----------------------------------------------------------------------\r\n";
		hlaska = hlaska+evidpopl+"\r\n"+"\r\n";
		// The report is built only while the oDCprav check box is ticked; otherwise the handler
		// returns this and does nothing.
		if ((bool)oDCprav.Value)
		{
			if (!XSharp.RT.Functions.Empty(IDGOVIS))
			{
				// A non-empty IDGOVIS swaps in an empty array, so ALen becomes 0 and the
				// GET_IDENTITY line is skipped. With an empty IDGOVIS the line is appended from
				// the initial empty strings.
				IdentVysledok = new XSharp.__Array(new XSharp.__Usual[0]);
			}
			if (XSharp.RT.Functions.ALen(IdentVysledok) >= 2)
				NAVRAT2 = (string)(NAVRAT2+("GET_IDENTITY:          "+identita+"                           "+IdentVysledok[0,1]+" "+IdentVysledok[1,1]));
			hlaska = hlaska+NAVRAT2+"\r\n"+"\r\n";
			// vidadres is used as a number only if long.TryParse accepts it. "12a", for example,
			// becomes id_adr=NULL, and SQL equality with NULL matches no row, so only the ico_org
			// LIKE clause selects. Quotes in RC are doubled to keep the literal intact. An empty
			// RC gives LIKE '%%', which matches every non-null ico_org.
			cSQL = "select * from "+Global.Functions.SQL_UCTZDROJ+".DBO.Adresar where id_adr="+(long.TryParse(vidadres, out hladaneIdAdr) ? hladaneIdAdr.ToString() : "NULL")+" or ico_org like '%"+(RC ?? "").Replace("'", "''")+"%'";
			Adresar1 = new VO.SQLSelect(cSQL, Global.Functions.oSpojenie1);
			Adresar1.Execute();
			// If the select reports an error, the handler returns NIL before any report is
			// written.
			if (!UTILDZN.Functions.ShowSelError_xide(false,false,Adresar1))
			{
				return XSharp.__Usual._NIL;
			}
			NAVRAT1 = "";
			// NAVRAT2 was already added to hlaska above, so it is reset here. From this point it
			// collects only rows that have an Adresar_ext entry.
			NAVRAT2 = "-------------------------------"+"\r\n";
			while (!Adresar1.EoF)
			{
				idAdr = (int)Adresar1.FIELDGET(FormSymbols._id_adr);
				// Each row costs one more lookup of id_upvs in Adresar_ext by that row's id_adr. A
				// non-empty result sends the row to the NAVRAT2 section, and an empty one sends it
				// to NAVRAT1.
				lokidca = (string)UTILDZN.Functions.SelectValueString(new XSharp.__Usual[] {(string)(Global.Functions.SQL_UCTZDROJ+".DBO.Adresar_ext"),(string)("id_upvs"),(string)("id_adr="+XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(idAdr)))});
				nazfir1 = XSharp.Core.Functions.AllTrim((string)Adresar1.FIELDGET(FormSymbols._nazfir1));
				ico = XSharp.Core.Functions.AllTrim((string)Adresar1.FIELDGET(FormSymbols._ico_org));
				ulica = XSharp.Core.Functions.AllTrim((string)Adresar1.FIELDGET(FormSymbols._ulica));
				if (!XSharp.RT.Functions.Empty(lokidca))
					NAVRAT2 = NAVRAT2+"ADRESAR_EXT: IČO:"+ico+" "+nazfir1+","+ulica+"  "+XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(idAdr))+"   ID_UPVS="+lokidca+"\r\n";
				else
					NAVRAT1 = NAVRAT1+"ADRESAR:"+ico+" "+nazfir1+","+ulica+"   "+XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(idAdr))+"\r\n";
				Adresar1.Skip();
			}
			hlaska = hlaska+NAVRAT2+"\r\n"+"\r\n"+NAVRAT1;
			// MemoWrit replaces any earlier ZobrazAdresar.txt in the G_TEMP_TXT folder, and the
			// next line opens that file for viewing.
			XSharp.Core.Functions.MemoWrit(Global.Functions.G_TEMP_TXT+"\\ZobrazAdresar.txt",hlaska+"\r\n"+"\r\n"+NAVRAT1);
			UTILDZN.Functions.FileOpen(Global.Functions.G_TEMP_TXT+"\\ZobrazAdresar.txt");
		}
		return this;
	}

	[XSharp.Internal.ClipperCallingConvention]
	public virtual XSharp.__Usual btnInterneRC([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] f)
	{
		string cSQL = "";
		VO.SQLSelect Popl7Usek1;
		int iRC;
		// The two branches number records in separate ranges. Unticked oDCprav gets positive
		// numbers with a "000000" prefix, and ticked gets negative numbers.
		if (!oDCprav.Value)
		{
			// If G_DAP_GDPR contains "rcico", rc is stored encoded and is passed through the Crypt
			// function in the GCryptZdroj database before being parsed or matched. Otherwise the
			// plain column is used.
			if (XSharp.Core.Functions.At("rcico",Global.Functions.G_DAP_GDPR)!=0)
				cSQL = "select Max(convert( INT,replace( replace( [" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt](RTrim(rc),31),'/','' ),' ',''))) as maxrc from evidpopl where prav='.F.' and substring([" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt](RTrim(rc),31),1,6)='000000'";
			else
				cSQL = "select Max(convert( INT,replace( replace( rc,'/','' ),' ',''))) as maxrc from evidpopl where prav='.F.' and substring(rc,1,6)='000000'";
			Popl7Usek1 = new VO.SQLSelect(cSQL, Global.Functions.oSpojenie1);
			Popl7Usek1.Execute();
			if (!UTILDZN.Functions.ShowSelError_xide(false,false,Popl7Usek1))
				return XSharp.__Usual._NIL;
			// A NIL maximum means no matching row was found, and numbering then starts from 0.
			if (!(Popl7Usek1.FIELDGET(FormSymbols._maxrc)!=XSharp.__Usual._NIL))
				iRC = 0;
			else
				iRC = (int)Popl7Usek1.FIELDGET(FormSymbols._maxrc);
			// The new number is the maximum plus one, right-justified to 4 digits with zeros. A
			// maximum of "0000000012" converts to INT 12, and 13 becomes "0000000013". With no
			// rows the result is "0000000001".
			BirthNumberEdit.Value = "000000"+UTILDZN.Functions.rightJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(iRC+1)),4,"0");
		}
		else
		{
			// Takes the smallest rc among ticked records that begin with '-', that is the most
			// negative one. The Crypt wrapping follows the same G_DAP_GDPR rule as above.
			if (XSharp.Core.Functions.At("rcico",Global.Functions.G_DAP_GDPR)!=0)
				cSQL = "select Min(convert(INT,["+Global.Functions.GCryptZdroj+"].[dbo].[Crypt](RTrim(rc),31))) as maxrc from evidpopl where prav='.T.' and substring([" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt](RTrim(rc),31),1,1)='-'";
			else
				cSQL = "select Min(convert(INT,rc)) as maxrc from evidpopl where prav='.T.' and substring(rc,1,1)='-'";
			Popl7Usek1 = new VO.SQLSelect(cSQL, Global.Functions.oSpojenie1);
			Popl7Usek1.Execute();
			if (!UTILDZN.Functions.ShowSelError_xide(false,false,Popl7Usek1))
				return XSharp.__Usual._NIL;
			if (!(Popl7Usek1.FIELDGET(FormSymbols._maxrc)!=XSharp.__Usual._NIL))
				iRC = 0;
			else
				iRC = (int)Popl7Usek1.FIELDGET(FormSymbols._maxrc);
			// The new value is one below the minimum: -5 gives "-6", and no rows gives "-1".
			BirthNumberEdit.Value = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(iRC-1));
		}
		return this;
	}

	[XSharp.Internal.ClipperCallingConvention]
	public virtual XSharp.__Usual btnkopia([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] f)
	{
		WinEdit OknoPop;
		// These globals are set before this window closes and the new one is created, so anything
		// reading them during that setup sees the copied values. rodcis and priezvisko come from
		// the server of the browse window held in oEvidOknoBr, not from this form's controls.
		Global.Functions.pAKCIA = "K";
		Global.Functions.G_RODCIS = (int)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(Global.Functions.oEvidOknoBr,"server")),"rodcis");
		Global.Functions.G_PRIEZV = (string)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(Global.Functions.oEvidOknoBr,"server")),"priezvisko");
		// This window is closed first. The replacement gets the same Owner, the size stored in
		// G_POPL_SIZE and the origin (1, 1).
		EndWindow(true);
		OknoPop = new WinEdit(this.Owner);
		XSharp.RT.Functions.IVarPut(OknoPop,"Size",(VO.Dimension)Global.Functions.G_POPL_SIZE);
		XSharp.RT.Functions.IVarPut(OknoPop,"Origin",(VO.Point)(new VO.Point((XSharp.__Usual)(1), (XSharp.__Usual)(1))));
		_ = XSharp.RT.Functions.__InternalSend(OknoPop,"EnableSystemMenu", new XSharp.__Usual[]{(XSharp.__Usual)(false)});
		_ = XSharp.RT.Functions.__InternalSend(OknoPop,"EnableMinBox", new XSharp.__Usual[]{(XSharp.__Usual)(false)});
		// oAktualneOkno is pointed at the new window before the setup calls run, so it never
		// refers to the closed one during them.
		Global.Functions.oAktualneOkno = OknoPop;
		// NastavxPrav is sent only when G_VERSION contains ".P". NastavRozdel and show are always
		// sent, in that order.
		if (XSharp.Core.Functions.At(".P",Global.Functions.G_VERSION)!=0)
		{
			_ = XSharp.RT.Functions.__InternalSend(OknoPop,"NastavxPrav");
		}
		_ = XSharp.RT.Functions.__InternalSend(OknoPop,"NastavRozdel");
		_ = XSharp.RT.Functions.__InternalSend(OknoPop,"show");
		return this;
	}
}

#pragma warning restore 1591
