#pragma warning disable 105

using System.Data;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using XSharp;
using VO;
using Global;
using Thread=System.Threading.Thread;

public partial class W_Terasy : DataWindow
{

    /// <summary>
    /// Sixteen VO.DataColumn fields, oDBRODCIS through oDBSADZBA, share their suffixes with
    /// controls and properties declared below, for example oDBDATUMOD beside oDCDATUMOD and the
    /// DATUMOD property.
    /// </summary>
    protected  VO.DataColumn oDBRODCIS ;

    protected  VO.DataColumn oDBRODCIS1 ;

    protected  VO.DataColumn oDBPRIEZVISKO ;

    protected  VO.DataColumn oDBVYUZITIE ;

    protected  VO.DataColumn oDBUMIESTNENIE ;

    protected  VO.DataColumn oDBULICA ;

    protected  VO.DataColumn oDBDAT_ROZ ;

    protected  VO.DataColumn oDBEVC_ZAZNAM_D ;

    protected  VO.DataColumn oDBR_Z2 ;

    protected  VO.DataColumn oDBR_Z ;

    protected  VO.DataColumn oDBR_Z1 ;

    protected  VO.DataColumn oDBCISKON ;

    protected  VO.DataColumn oDBDATUMOD ;

    protected  VO.DataColumn oDBDATUMDO ;

    protected  VO.DataColumn oDBVYMERA ;

    protected  VO.DataColumn oDBSADZBA ;

    /// <summary>
    /// Editable controls are single-line edits, combo boxes, multi-line edits and check boxes. Most
    /// of them have a same-named __Usual property further down, such as oDCztp with ztp or oDCpopis
    /// with popis.
    /// </summary>
    protected  VO.SingleLineEdit oDCrodcis1 ;

    protected  VO.SingleLineEdit oDCRODCIS ;

    protected  VO.SingleLineEdit oDCPRIEZVISKO ;

    /// <summary>
    /// oDCvyuzitie, oDCumiestnenie and oDCulica are combo boxes rather than edits. Their properties
    /// vyuzitie, umiestnenie and ulica still use the same FIELDGET and FIELDPUT pass-through as the
    /// text fields.
    /// </summary>
    protected  VO.ComboBox oDCvyuzitie ;

    protected  VO.ComboBox oDCumiestnenie ;

    protected  VO.ComboBox oDCulica ;

    protected  VO.MultiLineEdit oDCpopis ;

    protected  VO.SingleLineEdit oDCpokuta10 ;

    protected  VO.SingleLineEdit oDCziadost ;

    protected  VO.SingleLineEdit oDCevc_zaznam_D ;

    protected  VO.SingleLineEdit oDCciskon ;

    protected  VO.SingleLineEdit oDCcis_ul_dod ;

    /// <summary>
    /// The dodavatel, ulica_dod and mesto_dod controls are combo boxes, while cis_ul_dod, psc_dod,
    /// zodp_ziad and zodp_dod around them are single-line edits. Each has its own property below.
    /// </summary>
    protected  VO.ComboBox oDCdodavatel ;

    protected  VO.ComboBox oDCulica_dod ;

    protected  VO.ComboBox oDCmesto_dod ;

    protected  VO.SingleLineEdit oDCpsc_dod ;

    protected  VO.SingleLineEdit oDCzodp_ziad ;

    protected  VO.SingleLineEdit oDCzodp_dod ;

    protected  VO.SingleLineEdit oDCSPZ ;

    protected  VO.SingleLineEdit oDCDAT_ROZ ;

    protected  VO.SingleLineEdit oDCR_Z1 ;

    protected  VO.SingleLineEdit oDCsplatnost ;

    protected  VO.SingleLineEdit oDCDATUMOD ;

    protected  VO.SingleLineEdit oDCDATUMDO ;

    protected  VO.SingleLineEdit oDCDNI ;

    protected  VO.SingleLineEdit oDCpocmiest ;

    protected  VO.SingleLineEdit oDCSADZBA ;

    protected  VO.SingleLineEdit oDCsirka ;

    protected  VO.SingleLineEdit oDCdlzka ;

    protected  VO.SingleLineEdit oDCVYMERA ;

    protected  VO.SingleLineEdit oDCpokuta ;

    protected  VO.SingleLineEdit oDCuhrpok ;

    /// <summary>
    /// oDCztp, oDCZrusenie, oDCkorekcia and, further down, oDCprav are the check boxes of the
    /// window. Each one has a matching property.
    /// </summary>
    protected  VO.CheckBox oDCztp ;

    protected  VO.CheckBox oDCZrusenie ;

    protected  VO.SingleLineEdit oDCMA_DAT ;

    protected  VO.CheckBox oDCkorekcia ;

    protected  VO.SingleLineEdit oDCR_Z2 ;

    protected  VO.SingleLineEdit oDCulava ;

    protected  VO.SingleLineEdit oDCspolu ;

    protected  VO.SingleLineEdit oDCrozhodnutie ;

    protected  VO.MultiLineEdit oDCpozn ;

    /// <summary>
    /// FixedText labels and group boxes start here. No FixedText or GroupBox field in this class
    /// has a matching __Usual property.
    /// </summary>
    protected  VO.FixedText oDCSC_DAT_ROZ ;

    protected  VO.FixedText oDCSC_NAZOV ;

    protected  VO.FixedText oDCSC_KTO ;

    protected  VO.FixedText oDCSC_UMISTNENIE ;

    protected  VO.FixedText oDCSC_VYMERA ;

    protected  VO.FixedText oDCSC_OD ;

    protected  VO.FixedText oDCSC_DO1 ;

    protected  VO.FixedText oDCSC_DNI ;

    /// <summary>
    /// oDCrozmer_ext1 is declared among the labels but is a multi-line edit, and it has its own
    /// rozmer_ext1 property.
    /// </summary>
    protected  VO.MultiLineEdit oDCrozmer_ext1 ;

    protected  VO.FixedText oDCSC_POZN ;

    protected  VO.FixedText oDCSC_RODCIS ;

    protected  VO.SingleLineEdit oDCP_DAN ;

    protected  VO.GroupBox oDCGroupBox1 ;

    protected  VO.FixedText oDCFixedText22 ;

    protected  VO.FixedText oDCFixedText26 ;

    protected  VO.CheckBox oDCprav ;

    protected  VO.FixedText oDCFixedText24 ;

    protected  VO.FixedText oDCFixedText25 ;

    protected  VO.SingleLineEdit oDCuhrp_dan ;

    protected  VO.SingleLineEdit oDCPokuty ;

    protected  VO.SingleLineEdit oDCzvyspok ;

    protected  VO.SingleLineEdit oDCzvysp_dan ;

    /// <summary>
    /// There are four push buttons: oCCbtnVytvorSplatkuTerasy, oCCbtnEdit, oCCbtnEdit2 and
    /// oCCbtnZobrazPrilohy. They use the oCC prefix instead of oDC, and none of them has a data
    /// property.
    /// </summary>
    protected  VO.PushButton oCCbtnVytvorSplatkuTerasy ;

    protected  VO.FixedText oDCSC_DNI1 ;

    protected  VO.FixedText oDCFixedText27 ;

    protected  VO.FixedText oDCFixedText28 ;

    protected  VO.FixedText oDCFixedText21 ;

    protected  VO.FixedText oDCSC_DNI2 ;

    protected  VO.FixedText oDCSC_DNI3 ;

    protected  VO.FixedText oDCSC_DNI4 ;

    protected  VO.PushButton oCCbtnEdit ;

    protected  VO.PushButton oCCbtnEdit2 ;

    protected  VO.FixedText oDCFixedText20 ;

    protected  VO.FixedText oDCFixedText29 ;

    protected  VO.FixedText oDCFixedText30 ;

    protected  VO.FixedText oDCsubjekt1 ;

    protected  VO.FixedText oDCul6 ;

    protected  VO.FixedText oDCul7 ;

    protected  VO.FixedText oDCul8 ;

    protected  VO.FixedText oDCul15 ;

    protected  VO.FixedText oDCul10 ;

    protected  VO.GroupBox oDCGroupBox2 ;

    protected  VO.GroupBox oDCGroupBox3 ;

    protected  VO.GroupBox oDCGroupBox4 ;

    protected  VO.FixedText oDCSC_OD1 ;

    protected  VO.FixedText oDCSC_OD2 ;

    /// <summary>
    /// oDCR_Z is a combo box, while its siblings oDCR_Z1 and oDCR_Z2 are single-line edits. Code
    /// that treats the three alike must allow for the different control type.
    /// </summary>
    protected  VO.ComboBox oDCR_Z ;

    protected  VO.FixedText oDCFixedText31 ;

    protected  VO.FixedText oDCSC_KS ;

    protected  VO.SingleLineEdit oDCKS ;

    /// <summary>
    /// oDCpopis_ws through oDCDatumPrevzatia form a block declared beside oDCGroupUpvs. Every edit
    /// in that block has a property of the same name below.
    /// </summary>
    protected  VO.SingleLineEdit oDCpopis_ws ;

    protected  VO.SingleLineEdit oDCid_upvs ;

    protected  VO.FixedText oDCtxtid_upvs ;

    protected  VO.SingleLineEdit oDCtyp_ws ;

    protected  VO.SingleLineEdit oDCFormaVystupu ;

    protected  VO.SingleLineEdit oDCCasPodania ;

    protected  VO.SingleLineEdit oDCDatumPodania ;

    protected  VO.GroupBox oDCGroupUpvs ;

    protected  VO.SingleLineEdit oDCPocetPriloh ;

    protected  VO.SingleLineEdit oDCDatumNotifikacie ;

    protected  VO.SingleLineEdit oDCDatumPrevzatia ;

    protected  VO.PushButton oCCbtnZobrazPrilohy ;

    protected  VO.FixedText oDCtxttyp_ws ;

    protected  VO.FixedText oDCSC_DNI5 ;

    protected  VO.FixedText oDCSC_DNI6 ;

    protected  VO.FixedText oDCSC_DNI7 ;

    protected  VO.FixedText oDCtxtPocetPriloh ;

    protected  VO.FixedText oDCtxtFormaVystupu ;

    protected  VO.FixedText oDCtxtDatumNotifikacie ;

    protected  VO.FixedText oDCtxtDatumPrevzatia ;

    protected  VO.FixedText oDCtxtCasPodania ;

    protected  VO.FixedText oDCtxtDatumPodania ;

    protected  VO.FixedText oDCSC_DNI9 ;

    protected  VO.FixedText oDCSC_VYMERA1 ;

    /// <summary>
    /// oAktBrowser is typed object, so every use of it is late-bound through IVarGet or
    /// __InternalSend. _Dopredu expects it to expose a server property whose object answers RECNO,
    /// RECCOUNT and skip.
    /// </summary>
    protected  object oAktBrowser ;

    /// <summary>
    /// BolaZmena tells _Dopredu whether UpdTerasy must run before the record pointer moves.
    /// _Dopredu reads this flag but never changes it.
    /// </summary>
    protected  bool BolaZmena ;

    /// <summary>
    /// P_R_Z holds a plain string and is separate from the R_Z property, which goes through
    /// FIELDGET and FIELDPUT instead of this field.
    /// </summary>
    protected  string P_R_Z ;

    /// <summary>
    /// P_R_Z2 holds a plain int and is kept apart from the __Usual R_Z2 property.
    /// </summary>
    protected  int P_R_Z2 ;

    /// <exclude/>
    public virtual __Usual CasPodania 
    {
       // Returns whatever FIELDGET yields for the _caspodania symbol, as a __Usual with no
       // conversion, so the caller receives the value in whatever type it is stored.
       get
       {
          return FIELDGET(ControlSymbols._caspodania);
       }

       set
       {
          // The value is copied into a local before FIELDPUT, the same shape every setter here
          // follows. The trailing return only ends the accessor.
          __Usual val = value;
          FIELDPUT(ControlSymbols._caspodania,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual cis_ul_dod 
    {
       get
       {
          // Symbol names differ in style, CisUlDod here against _caspodania above, so the property
          // name does not predict the ControlSymbols member. Check the symbol when adding or
          // renaming a property.
          return FIELDGET(ControlSymbols.CisUlDod);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.CisUlDod,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual ciskon 
    {
       get
       {
          return FIELDGET(ControlSymbols._ciskon);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._ciskon,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual DAT_ROZ 
    {
       get
       {
          // DAT_ROZ maps to the DatRoz symbol, matching the oDCDAT_ROZ edit and the oDBDAT_ROZ
          // column.
          return FIELDGET(ControlSymbols.DatRoz);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.DatRoz,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual DATUMDO 
    {
       get
       {
          // DATUMDO and DATUMOD are separate accessors with their own symbols, _datumdo and
          // _datumod. Reading one never touches the other.
          return FIELDGET(ControlSymbols._datumdo);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._datumdo,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual DatumNotifikacie 
    {
       get
       {
          return FIELDGET(ControlSymbols._datumnotifikacie);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._datumnotifikacie,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual DATUMOD 
    {
       get
       {
          return FIELDGET(ControlSymbols._datumod);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._datumod,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual DatumPodania 
    {
       get
       {
          return FIELDGET(ControlSymbols._datumpodania);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._datumpodania,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual DatumPrevzatia 
    {
       get
       {
          return FIELDGET(ControlSymbols._datumprevzatia);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._datumprevzatia,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual dlzka 
    {
       get
       {
          return FIELDGET(ControlSymbols.Dlzka);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.Dlzka,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual DNI 
    {
       get
       {
          // DNI maps to the Dni symbol and the oDCDNI edit. Like every property here, it does no
          // computation and only returns what FIELDGET gives back.
          return FIELDGET(ControlSymbols.Dni);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.Dni,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual dodavatel 
    {
       get
       {
          return FIELDGET(ControlSymbols._dodavatel);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._dodavatel,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual evc_zaznam_D 
    {
       get
       {
          return FIELDGET(ControlSymbols.EvcZaznamD);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.EvcZaznamD,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual FormaVystupu 
    {
       get
       {
          return FIELDGET(ControlSymbols._formavystupu);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._formavystupu,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual id_upvs 
    {
       get
       {
          return FIELDGET(ControlSymbols.IdUpvs);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.IdUpvs,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual korekcia 
    {
       get
       {
          // korekcia belongs to a check box, yet its accessor is the same untyped __Usual
          // pass-through as the text fields, with no conversion to a logical value.
          return FIELDGET(ControlSymbols.Korekcia);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.Korekcia,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual KS 
    {
       get
       {
          return FIELDGET(ControlSymbols.Ks);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.Ks,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual MA_DAT 
    {
       get
       {
          return FIELDGET(ControlSymbols.MaDat);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.MaDat,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual mesto_dod 
    {
       get
       {
          // mesto_dod uses the _mesto_dod symbol with its underscore kept, while zodp_dod further
          // down uses ZodpDod. The two naming forms coexist in ControlSymbols.
          return FIELDGET(ControlSymbols._mesto_dod);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._mesto_dod,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual P_DAN 
    {
       get
       {
          // P_DAN maps to the PDan symbol and the oDCP_DAN edit. It shares nothing with the P_R_Z
          // fields despite the similar prefix.
          return FIELDGET(ControlSymbols.PDan);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.PDan,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual PocetPriloh 
    {
       get
       {
          return FIELDGET(ControlSymbols._pocetpriloh);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._pocetpriloh,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual pocmiest 
    {
       get
       {
          return FIELDGET(ControlSymbols._pocmiest);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._pocmiest,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual pokuta 
    {
       get
       {
          return FIELDGET(ControlSymbols._pokuta);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._pokuta,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual pokuta10 
    {
       get
       {
          return FIELDGET(ControlSymbols._pokuta10);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._pokuta10,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual Pokuty 
    {
       get
       {
          // Pokuty, pokuta and pokuta10 are three distinct properties with three distinct symbols:
          // _pokuty, _pokuta and _pokuta10.
          return FIELDGET(ControlSymbols._pokuty);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._pokuty,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual popis 
    {
       get
       {
          return FIELDGET(ControlSymbols._popis);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._popis,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual popis_ws 
    {
       get
       {
          return FIELDGET(ControlSymbols._popis_ws);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._popis_ws,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual pozn 
    {
       get
       {
          return FIELDGET(ControlSymbols.Pozn);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.Pozn,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual prav 
    {
       get
       {
          // prav backs the oDCprav check box and, like the other check-box properties, returns the
          // raw __Usual from FIELDGET.
          return FIELDGET(ControlSymbols._prav);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._prav,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual PRIEZVISKO 
    {
       get
       {
          return FIELDGET(ControlSymbols._priezvisko);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._priezvisko,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual psc_dod 
    {
       get
       {
          return FIELDGET(ControlSymbols.PscDod);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.PscDod,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual R_Z 
    {
       get
       {
          // R_Z, R_Z1 and R_Z2 use the RZ, RZ1 and RZ2 symbols. None of these accessors reads or
          // writes the P_R_Z or P_R_Z2 fields.
          return FIELDGET(ControlSymbols.RZ);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.RZ,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual R_Z1 
    {
       get
       {
          return FIELDGET(ControlSymbols.RZ1);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.RZ1,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual R_Z2 
    {
       get
       {
          return FIELDGET(ControlSymbols.RZ2);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.RZ2,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual RODCIS 
    {
       get
       {
          return FIELDGET(ControlSymbols._rodcis);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._rodcis,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual rodcis1 
    {
       get
       {
          // rodcis1 and RODCIS are separate properties with the symbols _rodcis1 and _rodcis,
          // matching the two controls oDCrodcis1 and oDCRODCIS.
          return FIELDGET(ControlSymbols._rodcis1);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._rodcis1,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual rozhodnutie 
    {
       get
       {
          return FIELDGET(ControlSymbols._rozhodnutie);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._rozhodnutie,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual rozmer_ext1 
    {
       get
       {
          return FIELDGET(ControlSymbols._rozmer_ext1);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._rozmer_ext1,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual SADZBA 
    {
       get
       {
          return FIELDGET(ControlSymbols.Sadzba);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.Sadzba,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual sirka 
    {
       get
       {
          return FIELDGET(ControlSymbols._sirka);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._sirka,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual splatnost 
    {
       get
       {
          return FIELDGET(ControlSymbols._splatnost);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._splatnost,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual spolu 
    {
       get
       {
          return FIELDGET(ControlSymbols._spolu);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._spolu,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual SPZ 
    {
       get
       {
          return FIELDGET(ControlSymbols.Spz);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.Spz,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual typ_ws 
    {
       get
       {
          // typ_ws belongs to the oDCGroupUpvs block and uses the TypWs symbol, while the
          // neighbouring popis_ws uses _popis_ws.
          return FIELDGET(ControlSymbols.TypWs);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.TypWs,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual uhrp_dan 
    {
       get
       {
          return FIELDGET(ControlSymbols.UhrpDan);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.UhrpDan,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual uhrpok 
    {
       get
       {
          // uhrpok maps to Uhrpok, and uhrp_dan below maps to UhrpDan. Both are plain
          // pass-throughs like the rest.
          return FIELDGET(ControlSymbols.Uhrpok);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.Uhrpok,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual ulava 
    {
       get
       {
          return FIELDGET(ControlSymbols._ulava);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._ulava,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual ulica 
    {
       get
       {
          return FIELDGET(ControlSymbols._ulica);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._ulica,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual ulica_dod 
    {
       get
       {
          return FIELDGET(ControlSymbols._ulica_dod);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._ulica_dod,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual umiestnenie 
    {
       get
       {
          return FIELDGET(ControlSymbols._umiestnenie);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._umiestnenie,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual VYMERA 
    {
       get
       {
          return FIELDGET(ControlSymbols._vymera);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._vymera,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual vyuzitie 
    {
       get
       {
          return FIELDGET(ControlSymbols._vyuzitie);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._vyuzitie,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual ziadost 
    {
       get
       {
          return FIELDGET(ControlSymbols._ziadost);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._ziadost,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual zodp_dod 
    {
       get
       {
          return FIELDGET(ControlSymbols.ZodpDod);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.ZodpDod,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual zodp_ziad 
    {
       get
       {
          return FIELDGET(ControlSymbols._zodp_ziad);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._zodp_ziad,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual Zrusenie 
    {
       get
       {
          // Zrusenie backs the oDCZrusenie check box through the _zrusenie symbol.
          return FIELDGET(ControlSymbols._zrusenie);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols._zrusenie,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual ztp 
    {
       get
       {
          return FIELDGET(ControlSymbols.Ztp);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.Ztp,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual zvysp_dan 
    {
       get
       {
          return FIELDGET(ControlSymbols.ZvyspDan);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.ZvyspDan,val);
          return;
      }
    }

    /// <exclude/>
    public virtual __Usual zvyspok 
    {
       get
       {
          // zvyspok and zvysp_dan above it use the Zvyspok and ZvyspDan symbols. Like the other
          // accessors, they do no validation of the value they pass on.
          return FIELDGET(ControlSymbols.Zvyspok);
       }

       set
       {
          __Usual val = value;
          FIELDPUT(ControlSymbols.Zvyspok,val);
          return;
      }
    }
    /// <summary>
    /// Moves the active browser's server one record forward unless it already reports the last
    /// record number. Pending edits are saved first and the window is refreshed afterwards. The
    /// Clipper calling convention lets late-bound callers pass any argument list in x. Both
    /// branches return NIL, so the result does not tell a caller whether the record moved.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual _Dopredu(params __Usual[] x)
    {
         __Usual retval;
         // Fetches the server through IVarGet twice and compares its RECNO with its RECCOUNT. For
         // example, at RECNO 7 of RECCOUNT 7 the method returns at once with nothing saved, shown
         // or refreshed. At RECNO 3 of 7 it goes on to the move.
         if (__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(oAktBrowser, "server")), "RECNO"), XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(oAktBrowser, "server")), "RECCOUNT")))
         {
            retval = __Usual._NIL;
         }
         else
         {
            // Shows the "     >>" text through the Info message of oHodinyOkno. The hide call
            // after the skip clears it again, and the early-return branch never shows it.
            XSharp.RT.Functions.__InternalSend(Global.Functions.oHodinyOkno, "Info", new __Usual[] { "     >>", " " });
            if (BolaZmena)
            {
               // UpdTerasy runs while the server still sits on the record being left, so the saved
               // edits belong to that record and not to the one reached after the skip. Menu item
               // 14181 is then disabled.
               UpdTerasy();
               XSharp.RT.Functions.__InternalSend(this.Menu, "DisableItem", new __Usual[] { 14181 });
            }
   
            // Calling skip with no arguments moves the server one record forward. The server is
            // fetched again here, not reused from the test above.
            XSharp.RT.Functions.__InternalSend(XSharp.RT.Functions.IVarGet(oAktBrowser, "server"), "skip", new __Usual[0]);
            XSharp.RT.Functions.__InternalSend(Global.Functions.oHodinyOkno, "hide", new __Usual[0]);
            // NaplnTerasy and then StavRiadok run only after the skip, so both work against the
            // record the server now sits on. StavRiadok receives oAktBrowser wrapped in a __Usual.
            NaplnTerasy();
            StavRiadok(new __Usual(oAktBrowser));
            retval = __Usual._NIL;
         }

         // Both branches set retval to NIL before this single return.
         return retval;
    }
}
