/// <summary>
/// Holds a fixed set of X# symbol values, one per static readonly field, each built once from an
/// upper-case name string when the class is first initialized. Code in the same assembly can read
/// these fields instead of constructing a symbol at each use, so every reader of a given field
/// shares the one value made here. No initializer reads another field, so the fields can be read in
/// any order, and their order in the file carries no meaning. Each field name is its string
/// lower-cased with a leading underscore added.
/// </summary>
internal static class ControlSymbols {
    /// <summary>
    /// The runtime runs all of these initializers in textual order during type initialization,
    /// which finishes before any field is first read. A reader therefore never sees an unset field.
    /// If any one constructor call threw, type initialization would fail, and every later read of
    /// any field in this class would throw TypeInitializationException, not just the read of the
    /// broken one.
    /// </summary>
    internal static readonly XSharp.__Symbol _druhdokl = new XSharp.__Symbol( "DRUHDOKL" );

    /// <summary>
    /// Fields are readonly, so they can only be set by these initializers; to change the text a
    /// symbol carries, edit the string literal, not some later assignment. Renaming the field alone
    /// is a plain compile-time rename and leaves the symbol's text as it was.
    /// </summary>
    internal static readonly XSharp.__Symbol _druhpredpisu = new XSharp.__Symbol( "DRUHPREDPISU" );

    /// <summary>
    /// The SC_ prefix is part of the string itself, so SC_T_VZOR and T_VZOR are two different texts
    /// and produce two separate symbols. Nothing here derives one from the other; each needs its
    /// own field.
    /// </summary>
    internal static readonly XSharp.__Symbol _sc_t_vzor = new XSharp.__Symbol( "SC_T_VZOR" );

    internal static readonly XSharp.__Symbol _sc_t_popis = new XSharp.__Symbol( "SC_T_POPIS" );

    internal static readonly XSharp.__Symbol _sc_t_riad = new XSharp.__Symbol( "SC_T_RIAD" );

    internal static readonly XSharp.__Symbol _sc_t_format = new XSharp.__Symbol( "SC_T_FORMAT" );

    internal static readonly XSharp.__Symbol _sc_t_tmpsub = new XSharp.__Symbol( "SC_T_TMPSUB" );

    internal static readonly XSharp.__Symbol _sc_t_program = new XSharp.__Symbol( "SC_T_PROGRAM" );

    internal static readonly XSharp.__Symbol _sc_t_ks = new XSharp.__Symbol( "SC_T_KS" );

    /// <summary>
    /// The T_ fields repeat several names from the SC_T_ group above without the prefix (POPIS,
    /// VZOR, RIAD, FORMAT, TMPSUB, PROGRAM, KS). As strings they differ, so their symbols differ
    /// too; a change to one member of such a pair does not carry over to the other.
    /// </summary>
    internal static readonly XSharp.__Symbol _t_popis = new XSharp.__Symbol( "T_POPIS" );

    internal static readonly XSharp.__Symbol _t_vzor = new XSharp.__Symbol( "T_VZOR" );

    internal static readonly XSharp.__Symbol _t_hrm = new XSharp.__Symbol( "T_HRM" );

    internal static readonly XSharp.__Symbol _t_riad = new XSharp.__Symbol( "T_RIAD" );

    internal static readonly XSharp.__Symbol _t_doklad = new XSharp.__Symbol( "T_DOKLAD" );

    internal static readonly XSharp.__Symbol _t_format = new XSharp.__Symbol( "T_FORMAT" );

    internal static readonly XSharp.__Symbol _t_tmpsub = new XSharp.__Symbol( "T_TMPSUB" );

    internal static readonly XSharp.__Symbol _t_program = new XSharp.__Symbol( "T_PROGRAM" );

    internal static readonly XSharp.__Symbol _t_typ = new XSharp.__Symbol( "T_TYP" );

    internal static readonly XSharp.__Symbol _t_ginis = new XSharp.__Symbol( "T_GINIS" );

    internal static readonly XSharp.__Symbol _t_obalkaginis = new XSharp.__Symbol( "T_OBALKAGINIS" );

    internal static readonly XSharp.__Symbol _t_ks = new XSharp.__Symbol( "T_KS" );

    internal static readonly XSharp.__Symbol _t_kod = new XSharp.__Symbol( "T_KOD" );

    /// <summary>
    /// Numbered names such as FIXEDTEXT8 through FIXEDTEXT11 are written out one by one, with no
    /// array or loop. Adding another number means adding another field with its own literal. The
    /// FIXEDTEXT fields with other numbers are spread through the class in no numeric order, which
    /// has no effect because each initializer stands alone.
    /// </summary>
    internal static readonly XSharp.__Symbol _fixedtext8 = new XSharp.__Symbol( "FIXEDTEXT8" );

    internal static readonly XSharp.__Symbol _fixedtext9 = new XSharp.__Symbol( "FIXEDTEXT9" );

    internal static readonly XSharp.__Symbol _fixedtext10 = new XSharp.__Symbol( "FIXEDTEXT10" );

    internal static readonly XSharp.__Symbol _fixedtext11 = new XSharp.__Symbol( "FIXEDTEXT11" );

    internal static readonly XSharp.__Symbol _txtginis = new XSharp.__Symbol( "TXTGINIS" );

    internal static readonly XSharp.__Symbol _t_pidginis = new XSharp.__Symbol( "T_PIDGINIS" );

    internal static readonly XSharp.__Symbol _t_kodobalka = new XSharp.__Symbol( "T_KODOBALKA" );

    /// <summary>
    /// T_POPIS1 is a separate string from T_POPIS and from SC_T_POPIS1 further down, so it gets its
    /// own symbol. The trailing digit is compared as part of the text like any other character.
    /// </summary>
    internal static readonly XSharp.__Symbol _t_popis1 = new XSharp.__Symbol( "T_POPIS1" );

    internal static readonly XSharp.__Symbol _txtspis = new XSharp.__Symbol( "TXTSPIS" );

    internal static readonly XSharp.__Symbol _t_rok = new XSharp.__Symbol( "T_ROK" );

    internal static readonly XSharp.__Symbol _txtt_rok = new XSharp.__Symbol( "TXTT_ROK" );

    internal static readonly XSharp.__Symbol _txtobalkaginis = new XSharp.__Symbol( "TXTOBALKAGINIS" );

    internal static readonly XSharp.__Symbol _sc_t_vzor1 = new XSharp.__Symbol( "SC_T_VZOR1" );

    internal static readonly XSharp.__Symbol _t_pocetkopii = new XSharp.__Symbol( "T_POCETKOPII" );

    internal static readonly XSharp.__Symbol _txtpocetkopii = new XSharp.__Symbol( "TXTPOCETKOPII" );

    /// <summary>
    /// The strings are ordinary literals with no format placeholders or concatenation, so each
    /// symbol's text is exactly the characters between the quotes. For example, TMST here and ETMST
    /// further down are different four- and five-letter texts.
    /// </summary>
    internal static readonly XSharp.__Symbol _tmst = new XSharp.__Symbol( "TMST" );

    internal static readonly XSharp.__Symbol _sc_t_popis1 = new XSharp.__Symbol( "SC_T_POPIS1" );

    internal static readonly XSharp.__Symbol _t_formular = new XSharp.__Symbol( "T_FORMULAR" );

    internal static readonly XSharp.__Symbol _txtformular = new XSharp.__Symbol( "TXTFORMULAR" );

    internal static readonly XSharp.__Symbol _t_ibadms = new XSharp.__Symbol( "T_IBADMS" );

    internal static readonly XSharp.__Symbol _sub_form3 = new XSharp.__Symbol( "SUB_FORM3" );

    /// <summary>
    /// T_DOKLAD1 is distinct from T_DOKLAD; removing either field does not turn the other into an
    /// alias for it.
    /// </summary>
    internal static readonly XSharp.__Symbol _t_doklad1 = new XSharp.__Symbol( "T_DOKLAD1" );

    internal static readonly XSharp.__Symbol _formview = new XSharp.__Symbol( "FORMVIEW" );

    internal static readonly XSharp.__Symbol _browseview = new XSharp.__Symbol( "BROWSEVIEW" );

    internal static readonly XSharp.__Symbol _talmelor_logik = new XSharp.__Symbol( "TALMELOR_LOGIK" );

    internal static readonly XSharp.__Symbol _pesidzanik = new XSharp.__Symbol( "PESIDZANIK" );

    internal static readonly XSharp.__Symbol _evc = new XSharp.__Symbol( "EVC" );

    internal static readonly XSharp.__Symbol _check_opaktlac = new XSharp.__Symbol( "CHECK_OPAKTLAC" );

    internal static readonly XSharp.__Symbol _check_vsetkyvzory = new XSharp.__Symbol( "CHECK_VSETKYVZORY" );

    internal static readonly XSharp.__Symbol _chkulozpockopii = new XSharp.__Symbol( "CHKULOZPOCKOPII" );

    internal static readonly XSharp.__Symbol _btneditkon = new XSharp.__Symbol( "BTNEDITKON" );

    internal static readonly XSharp.__Symbol _tlacpo = new XSharp.__Symbol( "TLACPO" );

    internal static readonly XSharp.__Symbol _tlacpocet = new XSharp.__Symbol( "TLACPOCET" );

    internal static readonly XSharp.__Symbol _zapdodokl = new XSharp.__Symbol( "ZAPDODOKL" );

    internal static readonly XSharp.__Symbol _fixedtext2 = new XSharp.__Symbol( "FIXEDTEXT2" );

    internal static readonly XSharp.__Symbol _groupbox1 = new XSharp.__Symbol( "GROUPBOX1" );

    internal static readonly XSharp.__Symbol _btngeneruj1 = new XSharp.__Symbol( "BTNGENERUJ1" );

    internal static readonly XSharp.__Symbol _groupbox3 = new XSharp.__Symbol( "GROUPBOX3" );

    internal static readonly XSharp.__Symbol _btnzobraz = new XSharp.__Symbol( "BTNZOBRAZ" );

    internal static readonly XSharp.__Symbol _fixedtext3 = new XSharp.__Symbol( "FIXEDTEXT3" );

    internal static readonly XSharp.__Symbol _btnpohlad = new XSharp.__Symbol( "BTNPOHLAD" );

    internal static readonly XSharp.__Symbol _btntlac = new XSharp.__Symbol( "BTNTLAC" );

    internal static readonly XSharp.__Symbol _btneditvzor = new XSharp.__Symbol( "BTNEDITVZOR" );

    internal static readonly XSharp.__Symbol _btngeneruj = new XSharp.__Symbol( "BTNGENERUJ" );

    internal static readonly XSharp.__Symbol _btneditriad = new XSharp.__Symbol( "BTNEDITRIAD" );

    internal static readonly XSharp.__Symbol _kopii = new XSharp.__Symbol( "KOPII" );

    internal static readonly XSharp.__Symbol _fixedtext4 = new XSharp.__Symbol( "FIXEDTEXT4" );

    internal static readonly XSharp.__Symbol _btneditzac = new XSharp.__Symbol( "BTNEDITZAC" );

    internal static readonly XSharp.__Symbol _btnopakposlednejtlace = new XSharp.__Symbol( "BTNOPAKPOSLEDNEJTLACE" );

    /// <summary>
    /// Underscores inside a string, as in BTNOK_PROTOKOL, are kept in the field name as they are,
    /// giving _btnok_protokol. The field name is not converted to a different case style.
    /// </summary>
    internal static readonly XSharp.__Symbol _btnhelp = new XSharp.__Symbol( "BTNHELP" );

    internal static readonly XSharp.__Symbol _btnok_protokol = new XSharp.__Symbol( "BTNOK_PROTOKOL" );

    internal static readonly XSharp.__Symbol _btnerror_protokol = new XSharp.__Symbol( "BTNERROR_PROTOKOL" );

    internal static readonly XSharp.__Symbol _btnzaslanieemailom = new XSharp.__Symbol( "BTNZASLANIEEMAILOM" );

    internal static readonly XSharp.__Symbol _btntlacexcel = new XSharp.__Symbol( "BTNTLACEXCEL" );

    internal static readonly XSharp.__Symbol _btntlacautzostava = new XSharp.__Symbol( "BTNTLACAUTZOSTAVA" );

    internal static readonly XSharp.__Symbol _btnopakposlednejzostavy = new XSharp.__Symbol( "BTNOPAKPOSLEDNEJZOSTAVY" );

    internal static readonly XSharp.__Symbol _chkzapisbeztlace = new XSharp.__Symbol( "CHKZAPISBEZTLACE" );

    internal static readonly XSharp.__Symbol _hladatinput = new XSharp.__Symbol( "HLADATINPUT" );

    internal static readonly XSharp.__Symbol _hladatbutton = new XSharp.__Symbol( "HLADATBUTTON" );

    internal static readonly XSharp.__Symbol _tlacokno = new XSharp.__Symbol( "TLACOKNO" );

    /// <summary>
    /// POPIS here is a separate text from T_POPIS, SC_T_POPIS and the later *_POPIS names such as
    /// POPIS_WS. Each of these literals yields its own symbol.
    /// </summary>
    internal static readonly XSharp.__Symbol _popis = new XSharp.__Symbol( "POPIS" );

    internal static readonly XSharp.__Symbol _sumadokl = new XSharp.__Symbol( "SUMADOKL" );

    internal static readonly XSharp.__Symbol _datum = new XSharp.__Symbol( "DATUM" );

    internal static readonly XSharp.__Symbol _pocetviet = new XSharp.__Symbol( "POCETVIET" );

    internal static readonly XSharp.__Symbol _nedopl = new XSharp.__Symbol( "NEDOPL" );

    internal static readonly XSharp.__Symbol _prav = new XSharp.__Symbol( "PRAV" );

    internal static readonly XSharp.__Symbol _free1 = new XSharp.__Symbol( "FREE1" );

    /// <summary>
    /// RODCIS, RODCIS1 and the later RODCIS2, DRODCIS, SRODCIS and POV_RODCIS are six different
    /// strings, and each has its own field. Treat them as unrelated texts when editing.
    /// </summary>
    internal static readonly XSharp.__Symbol _rodcis = new XSharp.__Symbol( "RODCIS" );

    internal static readonly XSharp.__Symbol _zvysok = new XSharp.__Symbol( "ZVYSOK" );

    internal static readonly XSharp.__Symbol _rodcis1 = new XSharp.__Symbol( "RODCIS1" );

    internal static readonly XSharp.__Symbol _rok = new XSharp.__Symbol( "ROK" );

    internal static readonly XSharp.__Symbol _dovod = new XSharp.__Symbol( "DOVOD" );

    internal static readonly XSharp.__Symbol _ks = new XSharp.__Symbol( "KS" );

    internal static readonly XSharp.__Symbol _neplatic = new XSharp.__Symbol( "NEPLATIC" );

    internal static readonly XSharp.__Symbol _ulica = new XSharp.__Symbol( "ULICA" );

    internal static readonly XSharp.__Symbol _psc = new XSharp.__Symbol( "PSC" );

    internal static readonly XSharp.__Symbol _mesto = new XSharp.__Symbol( "MESTO" );

    internal static readonly XSharp.__Symbol _suma = new XSharp.__Symbol( "SUMA" );

    /// <summary>
    /// NEPLATIČ differs from NEPLATIC above only in its last letter, which carries a diacritic. As
    /// strings they are different, so they give two distinct symbols. C# allows such letters in
    /// identifiers, so the field name keeps the same letter.
    /// </summary>
    internal static readonly XSharp.__Symbol _neplatič = new XSharp.__Symbol( "NEPLATIČ" );

    /// <summary>
    /// PSČ and PSC are likewise two different strings with two different fields. Both must stay
    /// spelled exactly as written, because normalizing the diacritic would silently merge the text
    /// of one into the other.
    /// </summary>
    internal static readonly XSharp.__Symbol _psč = new XSharp.__Symbol( "PSČ" );

    internal static readonly XSharp.__Symbol _pes = new XSharp.__Symbol( "PES" );

    /// <summary>
    /// The non-ASCII letters in this and nearby literals and identifiers depend on the source file
    /// being read in an encoding that preserves them. If it were read in another encoding, both the
    /// identifier and the string literal would change, or the file would fail to compile.
    /// </summary>
    internal static readonly XSharp.__Symbol _verejné = new XSharp.__Symbol( "VEREJNÉ" );

    internal static readonly XSharp.__Symbol _parkovanie = new XSharp.__Symbol( "PARKOVANIE" );

    internal static readonly XSharp.__Symbol _alkohol = new XSharp.__Symbol( "ALKOHOL" );

    /// <summary>
    /// The string here begins with an underscore, so adding the usual leading underscore gives the
    /// field a double underscore. _TLACOKNO and TLACOKNO are different texts, held in __tlacokno
    /// and _tlacokno respectively.
    /// </summary>
    internal static readonly XSharp.__Symbol __tlacokno = new XSharp.__Symbol( "_TLACOKNO" );

    internal static readonly XSharp.__Symbol _tlacokno_info = new XSharp.__Symbol( "TLACOKNO_INFO" );

    /// <summary>
    /// PREPNINATLACLIB1 and PREPNINATLACLIB, and PRESUNDOTLACLIB1 and PRESUNDOTLACLIB below, each
    /// come as a pair where the numbered form comes first. Each of the four is its own string and
    /// symbol.
    /// </summary>
    internal static readonly XSharp.__Symbol _prepninatlaclib1 = new XSharp.__Symbol( "PREPNINATLACLIB1" );

    internal static readonly XSharp.__Symbol _prepninatlaclib = new XSharp.__Symbol( "PREPNINATLACLIB" );

    internal static readonly XSharp.__Symbol _presundotlaclib1 = new XSharp.__Symbol( "PRESUNDOTLACLIB1" );

    internal static readonly XSharp.__Symbol _presundotlaclib = new XSharp.__Symbol( "PRESUNDOTLACLIB" );

    internal static readonly XSharp.__Symbol _edit = new XSharp.__Symbol( "EDIT" );

    internal static readonly XSharp.__Symbol _skipprevious = new XSharp.__Symbol( "SKIPPREVIOUS" );

    internal static readonly XSharp.__Symbol _skipnext = new XSharp.__Symbol( "SKIPNEXT" );

    internal static readonly XSharp.__Symbol _gotop = new XSharp.__Symbol( "GOTOP" );

    internal static readonly XSharp.__Symbol _gobottom = new XSharp.__Symbol( "GOBOTTOM" );

    /// <summary>
    /// These names mix non-ASCII letters with underscores, and the field identifiers repeat the
    /// same letters in lower case, for example RÔZNE_NOVÁ_VETA becomes _rôzne_nová_veta.
    /// Lower-casing Ô and Á gives ô and á, so the field names stay readable as the same words.
    /// </summary>
    internal static readonly XSharp.__Symbol _rôzne_nová_veta = new XSharp.__Symbol( "RÔZNE_NOVÁ_VETA" );

    internal static readonly XSharp.__Symbol _rôzne_vymaž_vetu = new XSharp.__Symbol( "RÔZNE_VYMAŽ_VETU" );

    internal static readonly XSharp.__Symbol _rôzne_obraz = new XSharp.__Symbol( "RÔZNE_OBRAZ" );

    internal static readonly XSharp.__Symbol _rôzne_riadok = new XSharp.__Symbol( "RÔZNE_RIADOK" );

    /// <summary>
    /// _OPRAVA and _NÁVRAT also start with an underscore in the string, which is why their fields
    /// start with two underscores.
    /// </summary>
    internal static readonly XSharp.__Symbol __oprava = new XSharp.__Symbol( "_OPRAVA" );

    internal static readonly XSharp.__Symbol __návrat = new XSharp.__Symbol( "_NÁVRAT" );

    internal static readonly XSharp.__Symbol _chkdovlastnychruk = new XSharp.__Symbol( "CHKDOVLASTNYCHRUK" );

    internal static readonly XSharp.__Symbol _chksfikcioudorucenia = new XSharp.__Symbol( "CHKSFIKCIOUDORUCENIA" );

    internal static readonly XSharp.__Symbol _chkdoschvalovaciehoprocesu = new XSharp.__Symbol( "CHKDOSCHVALOVACIEHOPROCESU" );

    internal static readonly XSharp.__Symbol _cmbtypprocesu = new XSharp.__Symbol( "CMBTYPPROCESU" );

    internal static readonly XSharp.__Symbol _btnibaupvs = new XSharp.__Symbol( "BTNIBAUPVS" );

    internal static readonly XSharp.__Symbol _fixedtext1 = new XSharp.__Symbol( "FIXEDTEXT1" );

    internal static readonly XSharp.__Symbol _chkpecat = new XSharp.__Symbol( "CHKPECAT" );

    internal static readonly XSharp.__Symbol _chkodoslaniedoupvs = new XSharp.__Symbol( "CHKODOSLANIEDOUPVS" );

    internal static readonly XSharp.__Symbol _fixedtext5 = new XSharp.__Symbol( "FIXEDTEXT5" );

    internal static readonly XSharp.__Symbol _fixedtext6 = new XSharp.__Symbol( "FIXEDTEXT6" );

    internal static readonly XSharp.__Symbol _groupbox2 = new XSharp.__Symbol( "GROUPBOX2" );

    internal static readonly XSharp.__Symbol _dialogpohladtlac = new XSharp.__Symbol( "DIALOGPOHLADTLAC" );

    /// <summary>
    /// ID is one of the shortest texts here, and it is distinct from ID_UPVS, ID_SPIS, ID_MCASTI,
    /// ID_ULICA and the other ID_ names that follow. Each of those has its own literal and field.
    /// </summary>
    internal static readonly XSharp.__Symbol _id = new XSharp.__Symbol( "ID" );

    internal static readonly XSharp.__Symbol _nazov = new XSharp.__Symbol( "NAZOV" );

    internal static readonly XSharp.__Symbol _radioprepis = new XSharp.__Symbol( "RADIOPREPIS" );

    internal static readonly XSharp.__Symbol _radionovy = new XSharp.__Symbol( "RADIONOVY" );

    internal static readonly XSharp.__Symbol _radiobezzapisu = new XSharp.__Symbol( "RADIOBEZZAPISU" );

    internal static readonly XSharp.__Symbol _btnok = new XSharp.__Symbol( "BTNOK" );

    internal static readonly XSharp.__Symbol _existsuma = new XSharp.__Symbol( "EXISTSUMA" );

    internal static readonly XSharp.__Symbol _novasuma = new XSharp.__Symbol( "NOVASUMA" );

    internal static readonly XSharp.__Symbol _novydatum = new XSharp.__Symbol( "NOVYDATUM" );

    internal static readonly XSharp.__Symbol _existdatum = new XSharp.__Symbol( "EXISTDATUM" );

    internal static readonly XSharp.__Symbol _btnnavrat = new XSharp.__Symbol( "BTNNAVRAT" );

    internal static readonly XSharp.__Symbol _rozdiel = new XSharp.__Symbol( "ROZDIEL" );

    internal static readonly XSharp.__Symbol _dialogzapisdodokladov = new XSharp.__Symbol( "DIALOGZAPISDODOKLADOV" );

    internal static readonly XSharp.__Symbol _byty = new XSharp.__Symbol( "BYTY" );

    internal static readonly XSharp.__Symbol _druh = new XSharp.__Symbol( "DRUH" );

    /// <summary>
    /// P_DAN is a separate text from DP_DAN, SUMP_DAN, ZVYSP_DAN, UHRP_DAN, P_DAN_BYT, P_DAN_NEBYT
    /// and the numbered P_DAN1 through P_DAN4 later on. All of them are independent fields.
    /// </summary>
    internal static readonly XSharp.__Symbol _p_dan = new XSharp.__Symbol( "P_DAN" );

    internal static readonly XSharp.__Symbol _pozemky = new XSharp.__Symbol( "POZEMKY" );

    internal static readonly XSharp.__Symbol _stavby = new XSharp.__Symbol( "STAVBY" );

    internal static readonly XSharp.__Symbol _vymera = new XSharp.__Symbol( "VYMERA" );

    internal static readonly XSharp.__Symbol _ulava = new XSharp.__Symbol( "ULAVA" );

    internal static readonly XSharp.__Symbol _pperc = new XSharp.__Symbol( "PPERC" );

    internal static readonly XSharp.__Symbol _pzakl = new XSharp.__Symbol( "PZAKL" );

    internal static readonly XSharp.__Symbol _splatkysumabyty = new XSharp.__Symbol( "SPLATKYSUMABYTY" );

    internal static readonly XSharp.__Symbol _splatkysumapozemky = new XSharp.__Symbol( "SPLATKYSUMAPOZEMKY" );

    internal static readonly XSharp.__Symbol _splatkysumastavby = new XSharp.__Symbol( "SPLATKYSUMASTAVBY" );

    internal static readonly XSharp.__Symbol _bbrowserdms = new XSharp.__Symbol( "BBROWSERDMS" );

    internal static readonly XSharp.__Symbol _btnzobrazit = new XSharp.__Symbol( "BTNZOBRAZIT" );

    internal static readonly XSharp.__Symbol _btnnovy = new XSharp.__Symbol( "BTNNOVY" );

    internal static readonly XSharp.__Symbol _btnupvs = new XSharp.__Symbol( "BTNUPVS" );

    internal static readonly XSharp.__Symbol _btnpripojprilohu = new XSharp.__Symbol( "BTNPRIPOJPRILOHU" );

    internal static readonly XSharp.__Symbol _btnemail = new XSharp.__Symbol( "BTNEMAIL" );

    internal static readonly XSharp.__Symbol _btnpokracuj = new XSharp.__Symbol( "BTNPOKRACUJ" );

    internal static readonly XSharp.__Symbol _dms_metadata = new XSharp.__Symbol( "DMS_METADATA" );

    internal static readonly XSharp.__Symbol _expression = new XSharp.__Symbol( "EXPRESSION" );

    internal static readonly XSharp.__Symbol _line = new XSharp.__Symbol( "LINE" );

    internal static readonly XSharp.__Symbol _format = new XSharp.__Symbol( "FORMAT" );

    /// <summary>
    /// PRIEZVISKO, the later PRIEZV and EPRIEZVISKO are three distinct strings. The shorter one is
    /// not treated as a prefix or abbreviation of the longer one.
    /// </summary>
    internal static readonly XSharp.__Symbol _priezvisko = new XSharp.__Symbol( "PRIEZVISKO" );

    internal static readonly XSharp.__Symbol _typ_ws = new XSharp.__Symbol( "TYP_WS" );

    internal static readonly XSharp.__Symbol _id_upvs = new XSharp.__Symbol( "ID_UPVS" );

    internal static readonly XSharp.__Symbol _popis_ws = new XSharp.__Symbol( "POPIS_WS" );

    internal static readonly XSharp.__Symbol _datumpodania = new XSharp.__Symbol( "DATUMPODANIA" );

    internal static readonly XSharp.__Symbol _caspodania = new XSharp.__Symbol( "CASPODANIA" );

    internal static readonly XSharp.__Symbol _datumprevzatia = new XSharp.__Symbol( "DATUMPREVZATIA" );

    internal static readonly XSharp.__Symbol _datumnotifikacie = new XSharp.__Symbol( "DATUMNOTIFIKACIE" );

    internal static readonly XSharp.__Symbol _aktivny = new XSharp.__Symbol( "AKTIVNY" );

    internal static readonly XSharp.__Symbol _orgstr1 = new XSharp.__Symbol( "ORGSTR1" );

    internal static readonly XSharp.__Symbol _orgstr2 = new XSharp.__Symbol( "ORGSTR2" );

    internal static readonly XSharp.__Symbol _typzasielky = new XSharp.__Symbol( "TYPZASIELKY" );

    internal static readonly XSharp.__Symbol _druhmedia = new XSharp.__Symbol( "DRUHMEDIA" );

    internal static readonly XSharp.__Symbol _postovne = new XSharp.__Symbol( "POSTOVNE" );

    internal static readonly XSharp.__Symbol _id_spis = new XSharp.__Symbol( "ID_SPIS" );

    internal static readonly XSharp.__Symbol _pridelene_komu = new XSharp.__Symbol( "PRIDELENE_KOMU" );

    internal static readonly XSharp.__Symbol _vybavuje_kto = new XSharp.__Symbol( "VYBAVUJE_KTO" );

    internal static readonly XSharp.__Symbol _pridelene_orgstr1 = new XSharp.__Symbol( "PRIDELENE_ORGSTR1" );

    internal static readonly XSharp.__Symbol _pridelene_orgstr2 = new XSharp.__Symbol( "PRIDELENE_ORGSTR2" );

    internal static readonly XSharp.__Symbol _vybavuje_popis = new XSharp.__Symbol( "VYBAVUJE_POPIS" );

    internal static readonly XSharp.__Symbol _vybavuje_orgstr1 = new XSharp.__Symbol( "VYBAVUJE_ORGSTR1" );

    internal static readonly XSharp.__Symbol _vybavuje_orgstr2 = new XSharp.__Symbol( "VYBAVUJE_ORGSTR2" );

    internal static readonly XSharp.__Symbol _pridelene_popis = new XSharp.__Symbol( "PRIDELENE_POPIS" );

    internal static readonly XSharp.__Symbol _odoslane_kto = new XSharp.__Symbol( "ODOSLANE_KTO" );

    internal static readonly XSharp.__Symbol _odoslane_popis = new XSharp.__Symbol( "ODOSLANE_POPIS" );

    internal static readonly XSharp.__Symbol _odoslane_orgstr1 = new XSharp.__Symbol( "ODOSLANE_ORGSTR1" );

    internal static readonly XSharp.__Symbol _odoslane_orgstr2 = new XSharp.__Symbol( "ODOSLANE_ORGSTR2" );

    internal static readonly XSharp.__Symbol _kod_dennik = new XSharp.__Symbol( "KOD_DENNIK" );

    internal static readonly XSharp.__Symbol _druh_posty1 = new XSharp.__Symbol( "DRUH_POSTY1" );

    internal static readonly XSharp.__Symbol _druh_posty2 = new XSharp.__Symbol( "DRUH_POSTY2" );

    internal static readonly XSharp.__Symbol _vec = new XSharp.__Symbol( "VEC" );

    internal static readonly XSharp.__Symbol _podnik = new XSharp.__Symbol( "PODNIK" );

    internal static readonly XSharp.__Symbol _meno = new XSharp.__Symbol( "MENO" );

    internal static readonly XSharp.__Symbol _titul = new XSharp.__Symbol( "TITUL" );

    internal static readonly XSharp.__Symbol _rc = new XSharp.__Symbol( "RC" );

    internal static readonly XSharp.__Symbol _foico = new XSharp.__Symbol( "FOICO" );

    internal static readonly XSharp.__Symbol _fofirma = new XSharp.__Symbol( "FOFIRMA" );

    internal static readonly XSharp.__Symbol _priezv = new XSharp.__Symbol( "PRIEZV" );

    internal static readonly XSharp.__Symbol _poplsuma = new XSharp.__Symbol( "POPLSUMA" );

    internal static readonly XSharp.__Symbol _f_stat = new XSharp.__Symbol( "F_STAT" );

    internal static readonly XSharp.__Symbol _statt = new XSharp.__Symbol( "STATT" );

    internal static readonly XSharp.__Symbol _sadzba = new XSharp.__Symbol( "SADZBA" );

    internal static readonly XSharp.__Symbol _pocet = new XSharp.__Symbol( "POCET" );

    internal static readonly XSharp.__Symbol _od1 = new XSharp.__Symbol( "OD1" );

    internal static readonly XSharp.__Symbol _do1 = new XSharp.__Symbol( "DO1" );

    internal static readonly XSharp.__Symbol _typ_odpad = new XSharp.__Symbol( "TYP_ODPAD" );

    internal static readonly XSharp.__Symbol _cip = new XSharp.__Symbol( "CIP" );

    internal static readonly XSharp.__Symbol _druhnadoby = new XSharp.__Symbol( "DRUHNADOBY" );

    internal static readonly XSharp.__Symbol _obalka = new XSharp.__Symbol( "OBALKA" );

    internal static readonly XSharp.__Symbol _chkdodvymer = new XSharp.__Symbol( "CHKDODVYMER" );

    internal static readonly XSharp.__Symbol _druh_tovarov = new XSharp.__Symbol( "DRUH_TOVAROV" );

    internal static readonly XSharp.__Symbol _datumdo = new XSharp.__Symbol( "DATUMDO" );

    internal static readonly XSharp.__Symbol _vyrob_cislo = new XSharp.__Symbol( "VYROB_CISLO" );

    internal static readonly XSharp.__Symbol _datumod = new XSharp.__Symbol( "DATUMOD" );

    internal static readonly XSharp.__Symbol _pozn = new XSharp.__Symbol( "POZN" );

    internal static readonly XSharp.__Symbol _combopopis = new XSharp.__Symbol( "COMBOPOPIS" );

    internal static readonly XSharp.__Symbol _evidcislo = new XSharp.__Symbol( "EVIDCISLO" );

    internal static readonly XSharp.__Symbol _spz = new XSharp.__Symbol( "SPZ" );

    internal static readonly XSharp.__Symbol _datplatod = new XSharp.__Symbol( "DATPLATOD" );

    internal static readonly XSharp.__Symbol _datplatdo = new XSharp.__Symbol( "DATPLATDO" );

    internal static readonly XSharp.__Symbol _v_dobe = new XSharp.__Symbol( "V_DOBE" );

    internal static readonly XSharp.__Symbol _copravn = new XSharp.__Symbol( "COPRAVN" );

    internal static readonly XSharp.__Symbol _porcis = new XSharp.__Symbol( "PORCIS" );

    internal static readonly XSharp.__Symbol _pozn1 = new XSharp.__Symbol( "POZN1" );

    /// <summary>
    /// DATSPL1 through DATSPL12 form a run of twelve fields in ascending order, one for each
    /// number. Each field is still an independent initializer, so reordering them or adding
    /// DATSPL13 affects nothing else.
    /// </summary>
    internal static readonly XSharp.__Symbol _datspl1 = new XSharp.__Symbol( "DATSPL1" );

    internal static readonly XSharp.__Symbol _datspl2 = new XSharp.__Symbol( "DATSPL2" );

    internal static readonly XSharp.__Symbol _datspl3 = new XSharp.__Symbol( "DATSPL3" );

    internal static readonly XSharp.__Symbol _datspl4 = new XSharp.__Symbol( "DATSPL4" );

    internal static readonly XSharp.__Symbol _datspl5 = new XSharp.__Symbol( "DATSPL5" );

    internal static readonly XSharp.__Symbol _datspl6 = new XSharp.__Symbol( "DATSPL6" );

    internal static readonly XSharp.__Symbol _datspl7 = new XSharp.__Symbol( "DATSPL7" );

    internal static readonly XSharp.__Symbol _datspl8 = new XSharp.__Symbol( "DATSPL8" );

    internal static readonly XSharp.__Symbol _datspl9 = new XSharp.__Symbol( "DATSPL9" );

    internal static readonly XSharp.__Symbol _datspl10 = new XSharp.__Symbol( "DATSPL10" );

    internal static readonly XSharp.__Symbol _datspl11 = new XSharp.__Symbol( "DATSPL11" );

    internal static readonly XSharp.__Symbol _datspl12 = new XSharp.__Symbol( "DATSPL12" );

    internal static readonly XSharp.__Symbol _najom = new XSharp.__Symbol( "NAJOM" );

    internal static readonly XSharp.__Symbol _sluzby = new XSharp.__Symbol( "SLUZBY" );

    internal static readonly XSharp.__Symbol _mesiac = new XSharp.__Symbol( "MESIAC" );

    internal static readonly XSharp.__Symbol _druh_1 = new XSharp.__Symbol( "DRUH_1" );

    internal static readonly XSharp.__Symbol _r18 = new XSharp.__Symbol( "R18" );

    internal static readonly XSharp.__Symbol _r13 = new XSharp.__Symbol( "R13" );

    internal static readonly XSharp.__Symbol _r16 = new XSharp.__Symbol( "R16" );

    internal static readonly XSharp.__Symbol _r19 = new XSharp.__Symbol( "R19" );

    internal static readonly XSharp.__Symbol _r21 = new XSharp.__Symbol( "R21" );

    internal static readonly XSharp.__Symbol _r23 = new XSharp.__Symbol( "R23" );

    internal static readonly XSharp.__Symbol _sump_dan = new XSharp.__Symbol( "SUMP_DAN" );

    internal static readonly XSharp.__Symbol _p_dan_byt = new XSharp.__Symbol( "P_DAN_BYT" );

    internal static readonly XSharp.__Symbol _r18a = new XSharp.__Symbol( "R18A" );

    internal static readonly XSharp.__Symbol _sadzbabyt = new XSharp.__Symbol( "SADZBABYT" );

    internal static readonly XSharp.__Symbol _p_dan_nebyt = new XSharp.__Symbol( "P_DAN_NEBYT" );

    internal static readonly XSharp.__Symbol _r18b = new XSharp.__Symbol( "R18B" );

    internal static readonly XSharp.__Symbol _sadzbanebyt = new XSharp.__Symbol( "SADZBANEBYT" );

    internal static readonly XSharp.__Symbol _p75 = new XSharp.__Symbol( "P75" );

    internal static readonly XSharp.__Symbol _ppodn = new XSharp.__Symbol( "PPODN" );

    internal static readonly XSharp.__Symbol _pobyv = new XSharp.__Symbol( "POBYV" );

    internal static readonly XSharp.__Symbol _param1 = new XSharp.__Symbol( "PARAM1" );

    internal static readonly XSharp.__Symbol _param2 = new XSharp.__Symbol( "PARAM2" );

    /// <summary>
    /// SPL1 through SPL4 and SPL13 are each built from their own literal. SPL13 is a separate field
    /// with its own text, not something computed from the others, and the number is simply part of
    /// the string.
    /// </summary>
    internal static readonly XSharp.__Symbol _spl1 = new XSharp.__Symbol( "SPL1" );

    internal static readonly XSharp.__Symbol _spl2 = new XSharp.__Symbol( "SPL2" );

    internal static readonly XSharp.__Symbol _spl3 = new XSharp.__Symbol( "SPL3" );

    internal static readonly XSharp.__Symbol _spl4 = new XSharp.__Symbol( "SPL4" );

    internal static readonly XSharp.__Symbol _spl13 = new XSharp.__Symbol( "SPL13" );

    internal static readonly XSharp.__Symbol _pov_rodcis = new XSharp.__Symbol( "POV_RODCIS" );

    internal static readonly XSharp.__Symbol _id_mcasti = new XSharp.__Symbol( "ID_MCASTI" );

    internal static readonly XSharp.__Symbol _sumabyty = new XSharp.__Symbol( "SUMABYTY" );

    internal static readonly XSharp.__Symbol _sumastavby = new XSharp.__Symbol( "SUMASTAVBY" );

    internal static readonly XSharp.__Symbol _sumapozemky = new XSharp.__Symbol( "SUMAPOZEMKY" );

    internal static readonly XSharp.__Symbol _suma_pes = new XSharp.__Symbol( "SUMA_PES" );

    internal static readonly XSharp.__Symbol _suma_aup = new XSharp.__Symbol( "SUMA_AUP" );

    internal static readonly XSharp.__Symbol _suma_auz = new XSharp.__Symbol( "SUMA_AUZ" );

    internal static readonly XSharp.__Symbol _udaje = new XSharp.__Symbol( "UDAJE" );

    internal static readonly XSharp.__Symbol _datuhr = new XSharp.__Symbol( "DATUHR" );

    internal static readonly XSharp.__Symbol _prijemka = new XSharp.__Symbol( "PRIJEMKA" );

    internal static readonly XSharp.__Symbol _mnozstvo = new XSharp.__Symbol( "MNOZSTVO" );

    internal static readonly XSharp.__Symbol _cena = new XSharp.__Symbol( "CENA" );

    internal static readonly XSharp.__Symbol _dan = new XSharp.__Symbol( "DAN" );

    internal static readonly XSharp.__Symbol _pokuty = new XSharp.__Symbol( "POKUTY" );

    internal static readonly XSharp.__Symbol _sankcnyurok = new XSharp.__Symbol( "SANKCNYUROK" );

    internal static readonly XSharp.__Symbol _dovpredpis = new XSharp.__Symbol( "DOVPREDPIS" );

    internal static readonly XSharp.__Symbol _uhrady = new XSharp.__Symbol( "UHRADY" );

    internal static readonly XSharp.__Symbol _saldo = new XSharp.__Symbol( "SALDO" );

    internal static readonly XSharp.__Symbol _aaa = new XSharp.__Symbol( "AAA" );

    internal static readonly XSharp.__Symbol _pokutasuma = new XSharp.__Symbol( "POKUTASUMA" );

    internal static readonly XSharp.__Symbol _uhradysuma = new XSharp.__Symbol( "UHRADYSUMA" );

    /// <summary>
    /// SPLZVYS1 through SPLZVYS12 are all defined in this class, but they are not next to each
    /// other: numbers 1, 2 and 3 are mixed in with other fields, and 4 through 12 come later. Their
    /// position has no effect because initializers are independent. SPLZVYSOK and SPLZVYS_OST are
    /// further distinct texts.
    /// </summary>
    internal static readonly XSharp.__Symbol _splzvys1 = new XSharp.__Symbol( "SPLZVYS1" );

    internal static readonly XSharp.__Symbol _penalesuma = new XSharp.__Symbol( "PENALESUMA" );

    internal static readonly XSharp.__Symbol _splzvys2 = new XSharp.__Symbol( "SPLZVYS2" );

    internal static readonly XSharp.__Symbol _nedoplsuma = new XSharp.__Symbol( "NEDOPLSUMA" );

    internal static readonly XSharp.__Symbol _selectint = new XSharp.__Symbol( "SELECTINT" );

    internal static readonly XSharp.__Symbol _splzvys3 = new XSharp.__Symbol( "SPLZVYS3" );

    internal static readonly XSharp.__Symbol _telefon = new XSharp.__Symbol( "TELEFON" );

    internal static readonly XSharp.__Symbol _datprev = new XSharp.__Symbol( "DATPREV" );

    internal static readonly XSharp.__Symbol _zvysp_dan = new XSharp.__Symbol( "ZVYSP_DAN" );

    internal static readonly XSharp.__Symbol _dat_odhlas = new XSharp.__Symbol( "DAT_ODHLAS" );

    /// <summary>
    /// TYP_MAJIT3, TYP_MAJIT2 and TYP_MAJIT1 come before TYP_MAJIT, in descending order. Order is
    /// irrelevant here, and the unnumbered TYP_MAJIT is its own text, not a base that the numbered
    /// names extend. STYP_MAJIT further down is distinct again.
    /// </summary>
    internal static readonly XSharp.__Symbol _typ_majit3 = new XSharp.__Symbol( "TYP_MAJIT3" );

    internal static readonly XSharp.__Symbol _typ_majit2 = new XSharp.__Symbol( "TYP_MAJIT2" );

    internal static readonly XSharp.__Symbol _typ_majit1 = new XSharp.__Symbol( "TYP_MAJIT1" );

    internal static readonly XSharp.__Symbol _typ_majit = new XSharp.__Symbol( "TYP_MAJIT" );

    /// <summary>
    /// P_DAN4 to P_DAN1 alternate with ULAVA4 to ULAVA1, counting down in pairs. Each of the eight
    /// literals is its own symbol, separate from plain P_DAN and ULAVA defined earlier.
    /// </summary>
    internal static readonly XSharp.__Symbol _p_dan4 = new XSharp.__Symbol( "P_DAN4" );

    internal static readonly XSharp.__Symbol _ulava4 = new XSharp.__Symbol( "ULAVA4" );

    internal static readonly XSharp.__Symbol _p_dan3 = new XSharp.__Symbol( "P_DAN3" );

    internal static readonly XSharp.__Symbol _ulava3 = new XSharp.__Symbol( "ULAVA3" );

    internal static readonly XSharp.__Symbol _p_dan2 = new XSharp.__Symbol( "P_DAN2" );

    internal static readonly XSharp.__Symbol _ulava2 = new XSharp.__Symbol( "ULAVA2" );

    internal static readonly XSharp.__Symbol _p_dan1 = new XSharp.__Symbol( "P_DAN1" );

    internal static readonly XSharp.__Symbol _ulava1 = new XSharp.__Symbol( "ULAVA1" );

    internal static readonly XSharp.__Symbol _chknedanovy = new XSharp.__Symbol( "CHKNEDANOVY" );

    internal static readonly XSharp.__Symbol _znamka = new XSharp.__Symbol( "ZNAMKA" );

    internal static readonly XSharp.__Symbol _predpis = new XSharp.__Symbol( "PREDPIS" );

    internal static readonly XSharp.__Symbol _predpis1 = new XSharp.__Symbol( "PREDPIS1" );

    internal static readonly XSharp.__Symbol _farba = new XSharp.__Symbol( "FARBA" );

    internal static readonly XSharp.__Symbol _rasa = new XSharp.__Symbol( "RASA" );

    internal static readonly XSharp.__Symbol _chovpr = new XSharp.__Symbol( "CHOVPR" );

    internal static readonly XSharp.__Symbol _orientcislo = new XSharp.__Symbol( "ORIENTCISLO" );

    internal static readonly XSharp.__Symbol _orient = new XSharp.__Symbol( "ORIENT" );

    internal static readonly XSharp.__Symbol _suma_bsp = new XSharp.__Symbol( "SUMA_BSP" );

    internal static readonly XSharp.__Symbol _preplatok = new XSharp.__Symbol( "PREPLATOK" );

    internal static readonly XSharp.__Symbol _splzvysok = new XSharp.__Symbol( "SPLZVYSOK" );

    internal static readonly XSharp.__Symbol _spl_ost = new XSharp.__Symbol( "SPL_OST" );

    internal static readonly XSharp.__Symbol _splzvys4 = new XSharp.__Symbol( "SPLZVYS4" );

    internal static readonly XSharp.__Symbol _splzvys_ost = new XSharp.__Symbol( "SPLZVYS_OST" );

    internal static readonly XSharp.__Symbol _bspfloor = new XSharp.__Symbol( "BSPFLOOR" );

    internal static readonly XSharp.__Symbol _datdor = new XSharp.__Symbol( "DATDOR" );

    internal static readonly XSharp.__Symbol _datumodhl = new XSharp.__Symbol( "DATUMODHL" );

    internal static readonly XSharp.__Symbol _splzvys5 = new XSharp.__Symbol( "SPLZVYS5" );

    internal static readonly XSharp.__Symbol _splzvys6 = new XSharp.__Symbol( "SPLZVYS6" );

    internal static readonly XSharp.__Symbol _splzvys7 = new XSharp.__Symbol( "SPLZVYS7" );

    internal static readonly XSharp.__Symbol _splzvys8 = new XSharp.__Symbol( "SPLZVYS8" );

    internal static readonly XSharp.__Symbol _splzvys9 = new XSharp.__Symbol( "SPLZVYS9" );

    internal static readonly XSharp.__Symbol _splzvys10 = new XSharp.__Symbol( "SPLZVYS10" );

    internal static readonly XSharp.__Symbol _splzvys11 = new XSharp.__Symbol( "SPLZVYS11" );

    /// <summary>
    /// SPLZVYS12 closes the numbered SPLZVYS run. Like every other field here, it is initialized
    /// once and then shared by all readers.
    /// </summary>
    internal static readonly XSharp.__Symbol _splzvys12 = new XSharp.__Symbol( "SPLZVYS12" );

    internal static readonly XSharp.__Symbol _indurok = new XSharp.__Symbol( "INDUROK" );

    internal static readonly XSharp.__Symbol _sumapen = new XSharp.__Symbol( "SUMAPEN" );

    internal static readonly XSharp.__Symbol _splatka = new XSharp.__Symbol( "SPLATKA" );

    internal static readonly XSharp.__Symbol _pohlavie = new XSharp.__Symbol( "POHLAVIE" );

    internal static readonly XSharp.__Symbol _pokuta = new XSharp.__Symbol( "POKUTA" );

    internal static readonly XSharp.__Symbol _urokcelkom = new XSharp.__Symbol( "UROKCELKOM" );

    internal static readonly XSharp.__Symbol _platnod = new XSharp.__Symbol( "PLATNOD" );

    internal static readonly XSharp.__Symbol _platndo = new XSharp.__Symbol( "PLATNDO" );

    internal static readonly XSharp.__Symbol _spos_uhrady = new XSharp.__Symbol( "SPOS_UHRADY" );

    /// <summary>
    /// SALDO1 is distinct from SALDO and from the later SALDO_IN, SALDO_OUT and SALDO_OVER. Each of
    /// the five has its own literal.
    /// </summary>
    internal static readonly XSharp.__Symbol _saldo1 = new XSharp.__Symbol( "SALDO1" );

    internal static readonly XSharp.__Symbol _rodcis2 = new XSharp.__Symbol( "RODCIS2" );

    internal static readonly XSharp.__Symbol _spolu = new XSharp.__Symbol( "SPOLU" );

    internal static readonly XSharp.__Symbol _vs = new XSharp.__Symbol( "VS" );

    internal static readonly XSharp.__Symbol _predmet = new XSharp.__Symbol( "PREDMET" );

    internal static readonly XSharp.__Symbol _ucel = new XSharp.__Symbol( "UCEL" );

    internal static readonly XSharp.__Symbol _datprep = new XSharp.__Symbol( "DATPREP" );

    internal static readonly XSharp.__Symbol _urokzvysok = new XSharp.__Symbol( "UROKZVYSOK" );

    internal static readonly XSharp.__Symbol _pcp = new XSharp.__Symbol( "PCP" );

    internal static readonly XSharp.__Symbol _drzanie_od = new XSharp.__Symbol( "DRZANIE_OD" );

    internal static readonly XSharp.__Symbol _pocetnadob = new XSharp.__Symbol( "POCETNADOB" );

    internal static readonly XSharp.__Symbol _pocetvyvozov = new XSharp.__Symbol( "POCETVYVOZOV" );

    internal static readonly XSharp.__Symbol _etmst = new XSharp.__Symbol( "ETMST" );

    internal static readonly XSharp.__Symbol _eprav = new XSharp.__Symbol( "EPRAV" );

    internal static readonly XSharp.__Symbol _ico = new XSharp.__Symbol( "ICO" );

    internal static readonly XSharp.__Symbol _erc = new XSharp.__Symbol( "ERC" );

    internal static readonly XSharp.__Symbol _etitul = new XSharp.__Symbol( "ETITUL" );

    internal static readonly XSharp.__Symbol _epsc = new XSharp.__Symbol( "EPSC" );

    internal static readonly XSharp.__Symbol _eulica = new XSharp.__Symbol( "EULICA" );

    internal static readonly XSharp.__Symbol _idulica = new XSharp.__Symbol( "IDULICA" );

    internal static readonly XSharp.__Symbol _oulica = new XSharp.__Symbol( "OULICA" );

    internal static readonly XSharp.__Symbol _idnadoby = new XSharp.__Symbol( "IDNADOBY" );

    internal static readonly XSharp.__Symbol _stolicky = new XSharp.__Symbol( "STOLICKY" );

    internal static readonly XSharp.__Symbol _kspopl = new XSharp.__Symbol( "KSPOPL" );

    internal static readonly XSharp.__Symbol _datprav1 = new XSharp.__Symbol( "DATPRAV1" );

    internal static readonly XSharp.__Symbol _povnedopl = new XSharp.__Symbol( "POVNEDOPL" );

    internal static readonly XSharp.__Symbol _datstorno = new XSharp.__Symbol( "DATSTORNO" );

    internal static readonly XSharp.__Symbol _pov_ucel = new XSharp.__Symbol( "POV_UCEL" );

    internal static readonly XSharp.__Symbol _varsym = new XSharp.__Symbol( "VARSYM" );

    internal static readonly XSharp.__Symbol _parccislo = new XSharp.__Symbol( "PARCCISLO" );

    internal static readonly XSharp.__Symbol _kataster = new XSharp.__Symbol( "KATASTER" );

    internal static readonly XSharp.__Symbol _platnod2 = new XSharp.__Symbol( "PLATNOD2" );

    internal static readonly XSharp.__Symbol _platndo2 = new XSharp.__Symbol( "PLATNDO2" );

    internal static readonly XSharp.__Symbol _zpnazov = new XSharp.__Symbol( "ZPNAZOV" );

    internal static readonly XSharp.__Symbol _zpulica = new XSharp.__Symbol( "ZPULICA" );

    internal static readonly XSharp.__Symbol _zpmesto = new XSharp.__Symbol( "ZPMESTO" );

    /// <summary>
    /// POHL_IN and the POHL_OUT and POHL_NAD names that follow carry their numbers as literal text,
    /// such as POHL_OUT30 and POHL_NAD720. Nothing here parses or uses those numbers as values.
    /// POHL_BEZ_DATUMU and POHL_PREPLATOK finish the group as two more separate strings.
    /// </summary>
    internal static readonly XSharp.__Symbol _pohl_in = new XSharp.__Symbol( "POHL_IN" );

    internal static readonly XSharp.__Symbol _pohl_out30 = new XSharp.__Symbol( "POHL_OUT30" );

    internal static readonly XSharp.__Symbol _pohl_out60 = new XSharp.__Symbol( "POHL_OUT60" );

    internal static readonly XSharp.__Symbol _pohl_out90 = new XSharp.__Symbol( "POHL_OUT90" );

    internal static readonly XSharp.__Symbol _pohl_out180 = new XSharp.__Symbol( "POHL_OUT180" );

    internal static readonly XSharp.__Symbol _pohl_out360 = new XSharp.__Symbol( "POHL_OUT360" );

    internal static readonly XSharp.__Symbol _pohl_nad360 = new XSharp.__Symbol( "POHL_NAD360" );

    internal static readonly XSharp.__Symbol _pohl_nad720 = new XSharp.__Symbol( "POHL_NAD720" );

    internal static readonly XSharp.__Symbol _pohl_bez_datumu = new XSharp.__Symbol( "POHL_BEZ_DATUMU" );

    internal static readonly XSharp.__Symbol _pohl_preplatok = new XSharp.__Symbol( "POHL_PREPLATOK" );

    internal static readonly XSharp.__Symbol _ma_dat = new XSharp.__Symbol( "MA_DAT" );

    internal static readonly XSharp.__Symbol _saldo_in = new XSharp.__Symbol( "SALDO_IN" );

    internal static readonly XSharp.__Symbol _saldo_out = new XSharp.__Symbol( "SALDO_OUT" );

    internal static readonly XSharp.__Symbol _saldo_over = new XSharp.__Symbol( "SALDO_OVER" );

    internal static readonly XSharp.__Symbol _surok = new XSharp.__Symbol( "SUROK" );

    internal static readonly XSharp.__Symbol _urok = new XSharp.__Symbol( "UROK" );

    internal static readonly XSharp.__Symbol _uhr_nedopl = new XSharp.__Symbol( "UHR_NEDOPL" );

    internal static readonly XSharp.__Symbol _nedopl_id_mcasti = new XSharp.__Symbol( "NEDOPL_ID_MCASTI" );

    internal static readonly XSharp.__Symbol _uhradene = new XSharp.__Symbol( "UHRADENE" );

    internal static readonly XSharp.__Symbol _penale = new XSharp.__Symbol( "PENALE" );

    internal static readonly XSharp.__Symbol _datumstorna = new XSharp.__Symbol( "DATUMSTORNA" );

    internal static readonly XSharp.__Symbol _poplatok = new XSharp.__Symbol( "POPLATOK" );

    internal static readonly XSharp.__Symbol _autpred = new XSharp.__Symbol( "AUTPRED" );

    internal static readonly XSharp.__Symbol _autnevyh = new XSharp.__Symbol( "AUTNEVYH" );

    internal static readonly XSharp.__Symbol _sumauhr = new XSharp.__Symbol( "SUMAUHR" );

    internal static readonly XSharp.__Symbol _sumazost = new XSharp.__Symbol( "SUMAZOST" );

    internal static readonly XSharp.__Symbol _datvyrub = new XSharp.__Symbol( "DATVYRUB" );

    internal static readonly XSharp.__Symbol _povdovpredpis = new XSharp.__Symbol( "POVDOVPREDPIS" );

    internal static readonly XSharp.__Symbol _obec = new XSharp.__Symbol( "OBEC" );

    internal static readonly XSharp.__Symbol _or_cislo = new XSharp.__Symbol( "OR_CISLO" );

    /// <summary>
    /// OR_CISLO1 differs from OR_CISLO by its trailing digit alone, and SUP_CISLO is separate
    /// again. Each gives its own symbol.
    /// </summary>
    internal static readonly XSharp.__Symbol _or_cislo1 = new XSharp.__Symbol( "OR_CISLO1" );

    internal static readonly XSharp.__Symbol _sup_cislo = new XSharp.__Symbol( "SUP_CISLO" );

    internal static readonly XSharp.__Symbol _drodcis = new XSharp.__Symbol( "DRODCIS" );

    internal static readonly XSharp.__Symbol _epriezvisko = new XSharp.__Symbol( "EPRIEZVISKO" );

    internal static readonly XSharp.__Symbol _emeno = new XSharp.__Symbol( "EMENO" );

    internal static readonly XSharp.__Symbol _dp_dan = new XSharp.__Symbol( "DP_DAN" );

    internal static readonly XSharp.__Symbol _dcisku = new XSharp.__Symbol( "DCISKU" );

    internal static readonly XSharp.__Symbol _dparcela = new XSharp.__Symbol( "DPARCELA" );

    internal static readonly XSharp.__Symbol _dlv = new XSharp.__Symbol( "DLV" );

    internal static readonly XSharp.__Symbol _ddruh = new XSharp.__Symbol( "DDRUH" );

    internal static readonly XSharp.__Symbol _dperc_znizenie = new XSharp.__Symbol( "DPERC_ZNIZENIE" );

    internal static readonly XSharp.__Symbol _dvlastnik = new XSharp.__Symbol( "DVLASTNIK" );

    internal static readonly XSharp.__Symbol _dspravca = new XSharp.__Symbol( "DSPRAVCA" );

    internal static readonly XSharp.__Symbol _r17a = new XSharp.__Symbol( "R17A" );

    internal static readonly XSharp.__Symbol _dulica = new XSharp.__Symbol( "DULICA" );

    internal static readonly XSharp.__Symbol _did_ulica = new XSharp.__Symbol( "DID_ULICA" );

    internal static readonly XSharp.__Symbol _dsupis = new XSharp.__Symbol( "DSUPIS" );

    internal static readonly XSharp.__Symbol _r15 = new XSharp.__Symbol( "R15" );

    /// <summary>
    /// ID_ULICA_PLATENIA and ULICA_PLATENIA differ only by the ID_ prefix, and each has its own
    /// field. The same holds for IDULICA, DID_ULICA and the final ID_ULICA, which are four further
    /// distinct texts.
    /// </summary>
    internal static readonly XSharp.__Symbol _id_ulica_platenia = new XSharp.__Symbol( "ID_ULICA_PLATENIA" );

    internal static readonly XSharp.__Symbol _ulica_platenia = new XSharp.__Symbol( "ULICA_PLATENIA" );

    internal static readonly XSharp.__Symbol _eobec = new XSharp.__Symbol( "EOBEC" );

    internal static readonly XSharp.__Symbol _sid = new XSharp.__Symbol( "SID" );

    internal static readonly XSharp.__Symbol _srodcis = new XSharp.__Symbol( "SRODCIS" );

    internal static readonly XSharp.__Symbol _styp_majit = new XSharp.__Symbol( "STYP_MAJIT" );

    internal static readonly XSharp.__Symbol _sdan_za_psa = new XSharp.__Symbol( "SDAN_ZA_PSA" );

    internal static readonly XSharp.__Symbol _ppocet = new XSharp.__Symbol( "PPOCET" );

    internal static readonly XSharp.__Symbol _sznamka = new XSharp.__Symbol( "SZNAMKA" );

    internal static readonly XSharp.__Symbol _sdruh = new XSharp.__Symbol( "SDRUH" );

    internal static readonly XSharp.__Symbol _schovpr = new XSharp.__Symbol( "SCHOVPR" );

    /// <summary>
    /// ID_ADRESA_PLATENIA and ID_ADRESA_CHOVU share a prefix but are compared as whole strings, so
    /// they give two unrelated symbols.
    /// </summary>
    internal static readonly XSharp.__Symbol _id_adresa_platenia = new XSharp.__Symbol( "ID_ADRESA_PLATENIA" );

    internal static readonly XSharp.__Symbol _id_adresa_chovu = new XSharp.__Symbol( "ID_ADRESA_CHOVU" );

    internal static readonly XSharp.__Symbol _sulavaperc = new XSharp.__Symbol( "SULAVAPERC" );

    internal static readonly XSharp.__Symbol _pchkvlastnik = new XSharp.__Symbol( "PCHKVLASTNIK" );

    internal static readonly XSharp.__Symbol _pchkdrzitel = new XSharp.__Symbol( "PCHKDRZITEL" );

    internal static readonly XSharp.__Symbol _uhrp_dan = new XSharp.__Symbol( "UHRP_DAN" );

    internal static readonly XSharp.__Symbol _ulica_nadoby = new XSharp.__Symbol( "ULICA_NADOBY" );

    /// <summary>
    /// The last initializer in the class. Because no static constructor body follows, type
    /// initialization consists only of running these field initializers from top to bottom, so any
    /// new field added anywhere in the class is ready before the first read.
    /// </summary>
    internal static readonly XSharp.__Symbol _id_ulica = new XSharp.__Symbol( "ID_ULICA" );
}
