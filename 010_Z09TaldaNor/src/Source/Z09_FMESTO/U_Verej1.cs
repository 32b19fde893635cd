/*
 * Backs a data-entry window. The DataColumn and control fields hold the window's columns and
 * controls, and every public property reads or writes one field by symbol through the DataWindow's
 * FIELDGET and FIELDPUT. _Dopredu moves the browser held in oAktBrowser forward by one record.
 * When BolaZmena is set, it first calls UpdVerej1 while the old record is still current; then it
 * skips, hides the status window, refills the form through NaplnVerej1 and refreshes the row
 * status through StavRiadok. At the last record, where RECNO equals RECCOUNT, it does nothing, and
 * all access to the browser and its server is late-bound, so those members are resolved only at
 * run time.
 */
using VO;
using XSharp;
using static XSharp.RT.Functions;


public partial class W_Verej1 : DataWindow
{
    /// <summary>
    /// Column objects for the record fields shown in the window. They come in pairs with the oDC
    /// controls below, such as oDBRODCIS with oDCRODCIS and oDBVYMERA with oDCVYMERA. Only some of
    /// the controls have a matching column here.
    /// </summary>
    protected DataColumn oDBRODCIS;

    protected DataColumn oDBRODCIS1;

    protected DataColumn oDBPRIEZVISKO;

    protected DataColumn oDBVYUZITIE;

    protected DataColumn oDBUMIESTNENIE;

    protected DataColumn oDBULICA;

    protected DataColumn oDBDAT_ROZ;

    protected DataColumn oDBEVC_ZAZNAM_D;

    protected DataColumn oDBR_Z2;

    protected DataColumn oDBR_Z;

    protected DataColumn oDBR_Z1;

    protected DataColumn oDBCISKON;

    protected DataColumn oDBDATUMOD;

    protected DataColumn oDBDATUMDO;

    protected DataColumn oDBVYMERA;

    protected DataColumn oDBSADZBA;

    /// <summary>
    /// Edit controls of the form. Most field properties further down use a symbol that matches one
    /// of these control names, such as pokuta with oDCpokuta and sirka with oDCsirka.
    /// </summary>
    protected SingleLineEdit oDCrodcis1;

    protected SingleLineEdit oDCRODCIS;

    protected SingleLineEdit oDCPRIEZVISKO;

    protected ComboBox oDCvyuzitie;

    protected ComboBox oDCumiestnenie;

    protected ComboBox oDCulica;

    protected MultiLineEdit oDCpopis;

    protected SingleLineEdit oDCziadost;

    protected SingleLineEdit oDCevc_zaznam_D;

    protected SingleLineEdit oDCciskon;

    protected SingleLineEdit oDCcis_ul_dod;

    protected ComboBox oDCdodavatel;

    protected ComboBox oDCulica_dod;

    protected ComboBox oDCmesto_dod;

    protected SingleLineEdit oDCpsc_dod;

    protected SingleLineEdit oDCzodp_ziad;

    protected SingleLineEdit oDCzodp_dod;

    protected SingleLineEdit oDCSPZ;

    protected SingleLineEdit oDCDAT_ROZ;

    protected SingleLineEdit oDCR_Z1;

    protected SingleLineEdit oDCsplatnost;

    protected SingleLineEdit oDCDATUMOD;

    protected SingleLineEdit oDCDATUMDO;

    protected SingleLineEdit oDCDNI;

    protected SingleLineEdit oDCpocmiest;

    protected SingleLineEdit oDCSADZBA;

    protected SingleLineEdit oDCsirka;

    protected SingleLineEdit oDCdlzka;

    protected SingleLineEdit oDCVYMERA;

    protected SingleLineEdit oDCpokuta10;

    protected SingleLineEdit oDCpokuta;

    protected SingleLineEdit oDCuhrpok;

    /// <summary>
    /// Check boxes. The ztp, Zrusenie, korekcia and prav boxes match the symbols Ztp, _zrusenie,
    /// Korekcia and _prav used by the DisabledParkingPermit, Zrusenie, Correction and Rights
    /// properties.
    /// </summary>
    protected CheckBox oDCztp;

    protected CheckBox oDCZrusenie;

    protected SingleLineEdit oDCMA_DAT;

    protected CheckBox oDCkorekcia;

    protected SingleLineEdit oDCR_Z2;

    protected SingleLineEdit oDCulava;

    protected SingleLineEdit oDCspolu;

    protected SingleLineEdit oDCrozhodnutie;

    protected MultiLineEdit oDCpozn;

    protected FixedText oDCSC_DAT_ROZ;

    protected FixedText oDCSC_NAZOV;

    protected FixedText oDCSC_KTO;

    protected FixedText oDCSC_UMISTNENIE;

    protected FixedText oDCSC_VYMERA;

    protected FixedText oDCSC_OD;

    protected FixedText oDCSC_DO1;

    protected FixedText oDCSC_DNI;

    protected FixedText oDCSC_POZN;

    protected FixedText oDCSC_RODCIS;

    /// <summary>
    /// The only edit control here named without the oDC prefix. None of the field properties in
    /// this file refers to it.
    /// </summary>
    protected SingleLineEdit TaxAmountEdit;

    protected GroupBox oDCGroupBox1;

    protected FixedText oDCFixedText22;

    protected FixedText oDCFixedText26;

    protected CheckBox oDCprav;

    protected FixedText oDCFixedText24;

    protected FixedText oDCFixedText25;

    protected SingleLineEdit oDCuhrp_dan;

    protected SingleLineEdit oDCPokuty;

    protected SingleLineEdit oDCzvyspok;

    protected SingleLineEdit oDCzvysp_dan;

    /// <summary>
    /// Push buttons use the oCC prefix, unlike the oDC data controls. Their click handling is not
    /// part of this file.
    /// </summary>
    protected PushButton oCCbtnVytvorSplatkuVerej1;

    protected FixedText oDCSC_DNI1;

    protected FixedText oDCFixedText27;

    protected FixedText oDCFixedText28;

    protected FixedText oDCFixedText21;

    protected FixedText oDCSC_DNI2;

    protected FixedText oDCSC_DNI3;

    protected FixedText oDCSC_DNI4;

    protected PushButton oCCbtnEdit;

    protected PushButton oCCbtnEdit2;

    protected FixedText oDCFixedText20;

    protected FixedText oDCFixedText29;

    protected FixedText oDCFixedText30;

    protected FixedText oDCsubjekt1;

    protected FixedText oDCul6;

    protected FixedText oDCul7;

    protected FixedText oDCul8;

    protected FixedText oDCul15;

    protected FixedText oDCul10;

    protected GroupBox oDCGroupBox2;

    protected GroupBox oDCGroupBox3;

    protected GroupBox oDCGroupBox4;

    protected FixedText oDCSC_OD1;

    protected FixedText oDCSC_OD2;

    /// <summary>
    /// Unlike oDCR_Z1 and oDCR_Z2, which are single-line edits, the R_Z field is edited through a
    /// combo box. All three have their own DataColumn and their own DecisionNumber property.
    /// </summary>
    protected ComboBox oDCR_Z;

    protected FixedText oDCFixedText31;

    protected FixedText oDCSC_KS;

    protected SingleLineEdit oDCKS;

    protected SingleLineEdit oDCpopis_ws;

    /// <summary>
    /// The group of controls from here to the end of the field list (id_upvs, typ_ws, FormaVystupu,
    /// CasPodania, DatumPodania and the others) matches the UpvsId, WebServiceType, FormaVystupu,
    /// CasPodania and DatumPodania properties.
    /// </summary>
    protected SingleLineEdit oDCid_upvs;

    protected FixedText oDCtxtid_upvs;

    protected SingleLineEdit oDCtyp_ws;

    protected SingleLineEdit oDCFormaVystupu;

    protected SingleLineEdit oDCCasPodania;

    protected SingleLineEdit oDCDatumPodania;

    protected GroupBox oDCGroupUpvs;

    protected SingleLineEdit oDCPocetPriloh;

    protected SingleLineEdit oDCDatumNotifikacie;

    protected SingleLineEdit oDCDatumPrevzatia;

    protected PushButton oCCbtnZobrazPrilohy;

    protected FixedText oDCtxttyp_ws;

    protected FixedText oDCSC_DNI5;

    protected FixedText oDCSC_DNI6;

    protected FixedText oDCSC_DNI7;

    protected FixedText oDCtxtPocetPriloh;

    protected FixedText oDCtxtFormaVystupu;

    protected FixedText oDCtxtDatumNotifikacie;

    protected FixedText oDCtxtDatumPrevzatia;

    protected FixedText oDCtxtCasPodania;

    protected FixedText oDCtxtDatumPodania;


    /// <summary>
    /// Browser that _Dopredu navigates. It is typed as object and reached only through IVarGet and
    /// __InternalSend, so it must expose a "server" member whose object answers RECNO, RECCOUNT and
    /// skip. A null or wrong object fails only when _Dopredu runs.
    /// </summary>
    protected object oAktBrowser;

    /// <summary>
    /// Checked by _Dopredu before it moves. When true, UpdVerej1 runs on the record being left, and
    /// then menu item 14181 is disabled.
    /// </summary>
    protected bool BolaZmena;

    protected string P_R_Z;

    protected int P_R_Z2;

    /// <summary>
    /// Each property below has the same shape. The getter returns FIELDGET for one symbol, and the
    /// setter passes the incoming value unchanged to FIELDPUT for the same symbol, so reading the
    /// property and reading the field by symbol give the same result.
    /// </summary>
    public virtual __Usual CasPodania
    {
        get
        {
            return this.FIELDGET(ControlSymbols._caspodania);
        }

        set
        {
            // The value goes through a local only to be handed to FIELDPUT. Nothing is converted
            // or checked on the way.
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._caspodania, value2);
        }
    }

    /// <summary>
    /// The property name and the field symbol differ here (CisUlDod). Code that reaches the field
    /// by symbol has to use CisUlDod, not the property name.
    /// </summary>
    public virtual __Usual DeliveryStreetNumber
    {
        get
        {
            return this.FIELDGET(ControlSymbols.CisUlDod);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.CisUlDod, value2);
        }
    }

    public virtual __Usual ciskon
    {
        get
        {
            return this.FIELDGET(ControlSymbols._ciskon);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._ciskon, value2);
        }
    }

    /// <summary>
    /// Reads and writes the DatRoz field, which has the DataColumn oDBDAT_ROZ and the edit control
    /// oDCDAT_ROZ.
    /// </summary>
    public virtual __Usual DecisionDate
    {
        get
        {
            return this.FIELDGET(ControlSymbols.DatRoz);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.DatRoz, value2);
        }
    }

    public virtual __Usual DATUMDO
    {
        get
        {
            return this.FIELDGET(ControlSymbols._datumdo);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._datumdo, value2);
        }
    }

    public virtual __Usual DatumNotifikacie
    {
        get
        {
            return this.FIELDGET(ControlSymbols._datumnotifikacie);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._datumnotifikacie, value2);
        }
    }

    public virtual __Usual DATUMOD
    {
        get
        {
            return this.FIELDGET(ControlSymbols._datumod);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._datumod, value2);
        }
    }

    public virtual __Usual DatumPodania
    {
        get
        {
            return this.FIELDGET(ControlSymbols._datumpodania);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._datumpodania, value2);
        }
    }

    public virtual __Usual DatumPrevzatia
    {
        get
        {
            return this.FIELDGET(ControlSymbols._datumprevzatia);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._datumprevzatia, value2);
        }
    }

    /// <summary>
    /// Length reads the Dlzka symbol. The name belongs to this window's property, which could hide
    /// an inherited member of the same name, so callers on a DataWindow reference may not reach it.
    /// </summary>
    public virtual __Usual Length
    {
        get
        {
            return this.FIELDGET(ControlSymbols.Dlzka);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.Dlzka, value2);
        }
    }

    /// <summary>
    /// Reads and writes the Dni field, shown in the oDCDNI edit control.
    /// </summary>
    public virtual __Usual Days
    {
        get
        {
            return this.FIELDGET(ControlSymbols.Dni);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.Dni, value2);
        }
    }

    public virtual __Usual dodavatel
    {
        get
        {
            return this.FIELDGET(ControlSymbols._dodavatel);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._dodavatel, value2);
        }
    }

    /// <summary>
    /// Maps to EvcZaznamD, which matches the oDBEVC_ZAZNAM_D column and the oDCevc_zaznam_D
    /// control.
    /// </summary>
    public virtual __Usual RecordNumber
    {
        get
        {
            return this.FIELDGET(ControlSymbols.EvcZaznamD);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.EvcZaznamD, value2);
        }
    }

    public virtual __Usual FormaVystupu
    {
        get
        {
            return this.FIELDGET(ControlSymbols._formavystupu);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._formavystupu, value2);
        }
    }

    public virtual __Usual UpvsId
    {
        get
        {
            return this.FIELDGET(ControlSymbols.IdUpvs);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.IdUpvs, value2);
        }
    }

    public virtual __Usual Correction
    {
        get
        {
            return this.FIELDGET(ControlSymbols.Korekcia);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.Korekcia, value2);
        }
    }

    public virtual __Usual ConstantSymbol
    {
        get
        {
            return this.FIELDGET(ControlSymbols.Ks);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.Ks, value2);
        }
    }

    public virtual __Usual MA_DAT
    {
        get
        {
            return this.FIELDGET(ControlSymbols.MaDat);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.MaDat, value2);
        }
    }

    public virtual __Usual mesto_dod
    {
        get
        {
            return this.FIELDGET(ControlSymbols._mesto_dod);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._mesto_dod, value2);
        }
    }

    /// <summary>
    /// Maps to the PDan symbol. TaxPayment, SurchargeTax and SurchargeAmount below use the UhrpDan,
    /// ZvyspDan and Zvyspok symbols in the same way.
    /// </summary>
    public virtual __Usual TaxPenalty
    {
        get
        {
            return this.FIELDGET(ControlSymbols.PDan);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.PDan, value2);
        }
    }

    public virtual __Usual PocetPriloh
    {
        get
        {
            return this.FIELDGET(ControlSymbols._pocetpriloh);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._pocetpriloh, value2);
        }
    }

    public virtual __Usual pocmiest
    {
        get
        {
            return this.FIELDGET(ControlSymbols._pocmiest);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._pocmiest, value2);
        }
    }

    public virtual __Usual pokuta
    {
        get
        {
            return this.FIELDGET(ControlSymbols._pokuta);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._pokuta, value2);
        }
    }

    public virtual __Usual pokuta10
    {
        get
        {
            return this.FIELDGET(ControlSymbols._pokuta10);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._pokuta10, value2);
        }
    }

    public virtual __Usual Pokuty
    {
        get
        {
            return this.FIELDGET(ControlSymbols._pokuty);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._pokuty, value2);
        }
    }

    public virtual __Usual popis
    {
        get
        {
            return this.FIELDGET(ControlSymbols._popis);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._popis, value2);
        }
    }

    public virtual __Usual popis_ws
    {
        get
        {
            return this.FIELDGET(ControlSymbols._popis_ws);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._popis_ws, value2);
        }
    }

    public virtual __Usual Note
    {
        get
        {
            return this.FIELDGET(ControlSymbols.Pozn);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.Pozn, value2);
        }
    }

    public virtual __Usual Rights
    {
        get
        {
            return this.FIELDGET(ControlSymbols._prav);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._prav, value2);
        }
    }

    public virtual __Usual PRIEZVISKO
    {
        get
        {
            return this.FIELDGET(ControlSymbols._priezvisko);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._priezvisko, value2);
        }
    }

    public virtual __Usual DeliveryPostalCode
    {
        get
        {
            return this.FIELDGET(ControlSymbols.PscDod);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.PscDod, value2);
        }
    }

    /// <summary>
    /// DecisionNumber, DecisionNumber1 and DecisionNumber2 map to RZ, RZ1 and RZ2, which match the
    /// R_Z, R_Z1 and R_Z2 columns and controls. Each one is a separate field, not a part of one
    /// value.
    /// </summary>
    public virtual __Usual DecisionNumber
    {
        get
        {
            return this.FIELDGET(ControlSymbols.RZ);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.RZ, value2);
        }
    }

    public virtual __Usual DecisionNumber1
    {
        get
        {
            return this.FIELDGET(ControlSymbols.RZ1);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.RZ1, value2);
        }
    }

    public virtual __Usual DecisionNumber2
    {
        get
        {
            return this.FIELDGET(ControlSymbols.RZ2);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.RZ2, value2);
        }
    }

    /// <summary>
    /// RODCIS and rodcis1 are two separate fields, each with its own column (oDBRODCIS, oDBRODCIS1)
    /// and edit control.
    /// </summary>
    public virtual __Usual RODCIS
    {
        get
        {
            return this.FIELDGET(ControlSymbols._rodcis);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._rodcis, value2);
        }
    }

    public virtual __Usual rodcis1
    {
        get
        {
            return this.FIELDGET(ControlSymbols._rodcis1);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._rodcis1, value2);
        }
    }

    public virtual __Usual rozhodnutie
    {
        get
        {
            return this.FIELDGET(ControlSymbols._rozhodnutie);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._rozhodnutie, value2);
        }
    }

    public virtual __Usual Rate
    {
        get
        {
            return this.FIELDGET(ControlSymbols.Sadzba);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.Sadzba, value2);
        }
    }

    public virtual __Usual sirka
    {
        get
        {
            return this.FIELDGET(ControlSymbols._sirka);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._sirka, value2);
        }
    }

    public virtual __Usual splatnost
    {
        get
        {
            return this.FIELDGET(ControlSymbols._splatnost);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._splatnost, value2);
        }
    }

    public virtual __Usual spolu
    {
        get
        {
            return this.FIELDGET(ControlSymbols._spolu);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._spolu, value2);
        }
    }

    /// <summary>
    /// Maps to the Spz symbol, which matches the oDCSPZ edit control.
    /// </summary>
    public virtual __Usual LicensePlate
    {
        get
        {
            return this.FIELDGET(ControlSymbols.Spz);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.Spz, value2);
        }
    }

    /// <summary>
    /// Maps to TypWs, which matches the oDCtyp_ws control in the group with the other _ws and UPVS
    /// fields.
    /// </summary>
    public virtual __Usual WebServiceType
    {
        get
        {
            return this.FIELDGET(ControlSymbols.TypWs);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.TypWs, value2);
        }
    }

    public virtual __Usual TaxPayment
    {
        get
        {
            return this.FIELDGET(ControlSymbols.UhrpDan);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.UhrpDan, value2);
        }
    }

    public virtual __Usual PaymentAmount
    {
        get
        {
            return this.FIELDGET(ControlSymbols.Uhrpok);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.Uhrpok, value2);
        }
    }

    public virtual __Usual ulava
    {
        get
        {
            return this.FIELDGET(ControlSymbols._ulava);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._ulava, value2);
        }
    }

    public virtual __Usual ulica
    {
        get
        {
            return this.FIELDGET(ControlSymbols._ulica);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._ulica, value2);
        }
    }

    public virtual __Usual ulica_dod
    {
        get
        {
            return this.FIELDGET(ControlSymbols._ulica_dod);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._ulica_dod, value2);
        }
    }

    public virtual __Usual umiestnenie
    {
        get
        {
            return this.FIELDGET(ControlSymbols._umiestnenie);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._umiestnenie, value2);
        }
    }

    public virtual __Usual VYMERA
    {
        get
        {
            return this.FIELDGET(ControlSymbols._vymera);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._vymera, value2);
        }
    }

    public virtual __Usual vyuzitie
    {
        get
        {
            return this.FIELDGET(ControlSymbols._vyuzitie);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._vyuzitie, value2);
        }
    }

    public virtual __Usual ziadost
    {
        get
        {
            return this.FIELDGET(ControlSymbols._ziadost);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._ziadost, value2);
        }
    }

    public virtual __Usual DeliveryResponsiblePerson
    {
        get
        {
            return this.FIELDGET(ControlSymbols.ZodpDod);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.ZodpDod, value2);
        }
    }

    public virtual __Usual zodp_ziad
    {
        get
        {
            return this.FIELDGET(ControlSymbols._zodp_ziad);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._zodp_ziad, value2);
        }
    }

    public virtual __Usual Zrusenie
    {
        get
        {
            return this.FIELDGET(ControlSymbols._zrusenie);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols._zrusenie, value2);
        }
    }

    /// <summary>
    /// Maps to Ztp, the same name as the oDCztp check box, so the value it stores is whatever that
    /// check box writes.
    /// </summary>
    public virtual __Usual DisabledParkingPermit
    {
        get
        {
            return this.FIELDGET(ControlSymbols.Ztp);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.Ztp, value2);
        }
    }

    public virtual __Usual SurchargeTax
    {
        get
        {
            return this.FIELDGET(ControlSymbols.ZvyspDan);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.ZvyspDan, value2);
        }
    }

    public virtual __Usual SurchargeAmount
    {
        get
        {
            return this.FIELDGET(ControlSymbols.Zvyspok);
        }

        set
        {
            __Usual value2 = value;
            this.FIELDPUT(ControlSymbols.Zvyspok, value2);
        }
    }

    /// <summary>
    /// Declares Clipper calling convention with no named parameters. Any arguments passed arrive in
    /// x and are ignored by the body.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual _Dopredu(params __Usual[] x)
    {
        __Usual result;

        // End-of-data guard. The server is fetched twice from the browser, and its RECNO is
        // compared with its RECCOUNT using the runtime's inexact equality. For example, RECNO 5
        // with RECCOUNT 5 returns NIL at once, with no save, no skip and no redraw. RECNO 4 with
        // RECCOUNT 5 goes on to the move.
        if (__Usual.__InexactEquals(IVarGet(__Usual.ToObject(IVarGet(oAktBrowser, "server")), "RECNO"), IVarGet(__Usual.ToObject(IVarGet(oAktBrowser, "server")), "RECCOUNT")))
        {
            result = __Usual._NIL;
        }
        else
        {
            // The status window shows the forward marker before any work starts and is hidden
            // again after the skip. If UpdVerej1 or the skip throws, it stays visible.
            __InternalSend(new __Usual(Global.Functions.oHodinyOkno), "Info", "     >>", " ");

            // The update has to come before the skip, so UpdVerej1 runs while the server is still
            // on the record the user edited. Moving first would put it on the next record.
            if (BolaZmena)
            {
                UpdVerej1();
                // Runs only when BolaZmena was set, right after UpdVerej1. The menu item stays
                // enabled when nothing was flagged as changed.
                __InternalSend(new __Usual(this.Menu), "DisableItem", 14181);
            }

            // Moves the browser's server forward by one record. The guard above stops this call
            // when RECNO already equals RECCOUNT.
            __InternalSend(IVarGet(oAktBrowser, "server"), "skip");

            __InternalSend(new __Usual(Global.Functions.oHodinyOkno), "hide");

            // Called after the skip so that the form is refilled from the new current record
            // rather than the one just left.
            NaplnVerej1();

            // The browser is wrapped in a __Usual for the call, so StavRiadok gets the same object
            // whose server was just moved.
            StavRiadok(new __Usual(oAktBrowser));

            // Both branches return NIL, so a caller cannot tell from the result whether the record
            // moved or the end was already reached.
            result = __Usual._NIL;
        }

        return result;
    }
}
