/*
 * Holds two separate tables of named constants. DatabaseColumns sits in the global namespace and
 * maps field names to X# symbols built from uppercase strings. SelectCadastreIds sits inside
 * KatasterInstall and holds integer ids from 100 to 107. Neither class has methods or mutable
 * state. The symbols are created once by the static initializer of DatabaseColumns before their
 * first use, and the integer ids are compile-time constants copied into the code that uses them.
 * Every name after the VYBERRODCIS_ prefix in SelectCadastreIds also appears among the symbol
 * strings, but nothing in the code links a symbol to an id.
 */
using XSharp;


/// <summary>
/// Every field is static readonly, so it is assigned once during type initialization and cannot be
/// reassigned afterwards. Field names follow no single pattern: some are English words (OkButton
/// holds "BTNOK"), some add Code to the string (DrsCode), and many are the string in lower case
/// with a leading underscore. The final declaration gives six underscore fields a second name. It
/// must stay below the fields it copies, because static field initializers run in textual order and
/// an alias declared earlier would copy a value not yet assigned.
/// </summary>
internal static class DatabaseColumns {
    /// <summary>DRS</summary>
    internal readonly static __Symbol DrsCode = new __Symbol("DRS");
    /// <summary>PKK</summary>
    internal readonly static __Symbol PkkCode = new __Symbol("PKK");
    /// <summary>DRP</summary>
    internal readonly static __Symbol DrpCode = new __Symbol("DRP");
    /// <summary>DRV</summary>
    internal readonly static __Symbol DrvCode = new __Symbol("DRV");
    /// <summary>CISLO</summary>
    internal readonly static __Symbol CisloCode = new __Symbol("CISLO");
    /// <summary>RODCIS</summary>
    internal readonly static __Symbol _rodcis = new __Symbol("RODCIS");
    /// <summary>PRIEZV_BEZ_ABC</summary>
    internal readonly static __Symbol SurnameWithoutAbc = new __Symbol("PRIEZV_BEZ_ABC");
    /// <summary>MENO</summary>
    internal readonly static __Symbol _meno = new __Symbol("MENO");
    /// <summary>ULICA</summary>
    internal readonly static __Symbol _ulica = new __Symbol("ULICA");
    /// <summary>CLV</summary>
    internal readonly static __Symbol ClvCode = new __Symbol("CLV");
    /// <summary>KATASTER</summary>
    internal readonly static __Symbol _kataster = new __Symbol("KATASTER");
    /// <summary>ICO</summary>
    internal readonly static __Symbol _ico = new __Symbol("ICO");
    /// <summary>RC</summary>
    internal readonly static __Symbol RcCode = new __Symbol("RC");
    /// <summary>PCS</summary>
    internal readonly static __Symbol PcsCode = new __Symbol("PCS");
    /// <summary>CRC</summary>
    internal readonly static __Symbol CrcCode = new __Symbol("CRC");
    /// <summary>CRC1</summary>
    internal readonly static __Symbol CrcCodeAlt = new __Symbol("CRC1");
    /// <summary>RCI</summary>
    internal readonly static __Symbol RciCode = new __Symbol("RCI");
    /// <summary>VLA</summary>
    internal readonly static __Symbol VlaCode = new __Symbol("VLA");
    /// <summary>ID</summary>
    internal readonly static __Symbol Identifier = new __Symbol("ID");
    /// <summary>PRIEZVISKO</summary>
    internal readonly static __Symbol _priezvisko = new __Symbol("PRIEZVISKO");
    /// <summary>POV_ICO</summary>
    internal readonly static __Symbol _pov_ico = new __Symbol("POV_ICO");
    /// <summary>BNP</summary>
    internal readonly static __Symbol BnpCode = new __Symbol("BNP");
    /// <summary>CIP</summary>
    internal readonly static __Symbol CipCode = new __Symbol("CIP");
    /// <summary>CIB</summary>
    internal readonly static __Symbol CibCode = new __Symbol("CIB");
    /// <summary>CIV</summary>
    internal readonly static __Symbol CivCode = new __Symbol("CIV");
    /// <summary>PEC</summary>
    internal readonly static __Symbol PecCode = new __Symbol("PEC");
    /// <summary>VYM</summary>
    internal readonly static __Symbol VymCode = new __Symbol("VYM");
    /// <summary>CIT</summary>
    internal readonly static __Symbol CitCode = new __Symbol("CIT");
    /// <summary>MEN</summary>
    internal readonly static __Symbol MenCode = new __Symbol("MEN");
    /// <summary>PVZ</summary>
    internal readonly static __Symbol PvzCode = new __Symbol("PVZ");
    /// <summary>AAA</summary>
    internal readonly static __Symbol AaaCode = new __Symbol("AAA");
    /// <summary>CPA</summary>
    internal readonly static __Symbol CpaCode = new __Symbol("CPA");
    /// <summary>CEL</summary>
    internal readonly static __Symbol CelCode = new __Symbol("CEL");
    /// <summary>UMP</summary>
    internal readonly static __Symbol UmpCode = new __Symbol("UMP");
    /// <summary>MIV</summary>
    internal readonly static __Symbol MivCode = new __Symbol("MIV");
    /// <summary>UZI</summary>
    internal readonly static __Symbol UziCode = new __Symbol("UZI");
    /// <summary>SIP</summary>
    internal readonly static __Symbol SipCode = new __Symbol("SIP");
    /// <summary>SEK</summary>
    internal readonly static __Symbol SekCode = new __Symbol("SEK");
    /// <summary>PKS</summary>
    internal readonly static __Symbol PksCode = new __Symbol("PKS");
    /// <summary>RZP</summary>
    internal readonly static __Symbol RzpCode = new __Symbol("RZP");
    /// <summary>PPE</summary>
    internal readonly static __Symbol PpeCode = new __Symbol("PPE");
    /// <summary>KPV</summary>
    internal readonly static __Symbol KpvCode = new __Symbol("KPV");
    /// <summary>TVL</summary>
    internal readonly static __Symbol SheetCode = new __Symbol("TVL");
    /// <summary>BTNTLACZMIENVL</summary>
    internal readonly static __Symbol PrintChangeSheetButton = new __Symbol("BTNTLACZMIENVL");
    /// <summary>BTNNAVRAT</summary>
    internal readonly static __Symbol BackButton = new __Symbol("BTNNAVRAT");
    /// <summary>BTNOZNACZMENY</summary>
    internal readonly static __Symbol MarkChangesButton = new __Symbol("BTNOZNACZMENY");
    /// <summary>GROUPBOX1</summary>
    internal readonly static __Symbol _groupbox1 = new __Symbol("GROUPBOX1");
    /// <summary>CHKVL</summary>
    internal readonly static __Symbol SheetCheckBox = new __Symbol("CHKVL");
    /// <summary>CHKPA</summary>
    internal readonly static __Symbol _chkpa = new __Symbol("CHKPA");
    /// <summary>BTNTLACZMIENPA</summary>
    internal readonly static __Symbol PrintChangePaButton = new __Symbol("BTNTLACZMIENPA");
    /// <summary>CHKCS</summary>
    internal readonly static __Symbol CsCheckBox = new __Symbol("CHKCS");
    /// <summary>CHKBP</summary>
    internal readonly static __Symbol BpCheckBox = new __Symbol("CHKBP");
    /// <summary>CHKUZ</summary>
    internal readonly static __Symbol UzCheckBox = new __Symbol("CHKUZ");
    /// <summary>BTNTLACZMIENCS</summary>
    internal readonly static __Symbol PrintChangeCsButton = new __Symbol("BTNTLACZMIENCS");
    /// <summary>BTNTLACZMIENBP</summary>
    internal readonly static __Symbol PrintChangeBpButton = new __Symbol("BTNTLACZMIENBP");
    /// <summary>BTNOLDTABULKY</summary>
    internal readonly static __Symbol _btnoldtabulky = new __Symbol("BTNOLDTABULKY");
    /// <summary>BTNODBLOKUJ</summary>
    internal readonly static __Symbol UnlockButton = new __Symbol("BTNODBLOKUJ");
    /// <summary>BTNNOVYKATASTER</summary>
    internal readonly static __Symbol _btnnovykataster = new __Symbol("BTNNOVYKATASTER");
    /// <summary>BTNKATASTERICO</summary>
    internal readonly static __Symbol _btnkatasterico = new __Symbol("BTNKATASTERICO");
    /// <summary>BTNCREATECISELNIKY</summary>
    internal readonly static __Symbol _btncreateciselniky = new __Symbol("BTNCREATECISELNIKY");
    /// <summary>BTNKONTROLACISELNIKOV</summary>
    internal readonly static __Symbol _btnkontrolaciselnikov = new __Symbol("BTNKONTROLACISELNIKOV");
    /// <summary>BTNTLACZMIENVLOLD</summary>
    internal readonly static __Symbol PrintChangeSheetOldButton = new __Symbol("BTNTLACZMIENVLOLD");
    /// <summary>BTNTLACZMIENPAOLD</summary>
    internal readonly static __Symbol PrintChangePaOldButton = new __Symbol("BTNTLACZMIENPAOLD");
    /// <summary>BTNTLACZMIENCSOLD</summary>
    internal readonly static __Symbol PrintChangeCsOldButton = new __Symbol("BTNTLACZMIENCSOLD");
    /// <summary>BTNTLACZMIENBPOLD</summary>
    internal readonly static __Symbol PrintChangeBpOldButton = new __Symbol("BTNTLACZMIENBPOLD");
    /// <summary>BTNTLACZMIENUZ</summary>
    internal readonly static __Symbol PrintChangeUzButton = new __Symbol("BTNTLACZMIENUZ");
    /// <summary>BTNTLACZMIENUZOLD</summary>
    internal readonly static __Symbol PrintChangeUzOldButton = new __Symbol("BTNTLACZMIENUZOLD");
    /// <summary>FIXEDTEXT1</summary>
    internal readonly static __Symbol _fixedtext1 = new __Symbol("FIXEDTEXT1");
    /// <summary>FIXEDTEXT2</summary>
    internal readonly static __Symbol _fixedtext2 = new __Symbol("FIXEDTEXT2");
    /// <summary>GROUPBOX2</summary>
    internal readonly static __Symbol _groupbox2 = new __Symbol("GROUPBOX2");
    /// <summary>BTNPOVICO</summary>
    internal readonly static __Symbol _btnpovico = new __Symbol("BTNPOVICO");
    /// <summary>BTNIND</summary>
    internal readonly static __Symbol _btnind = new __Symbol("BTNIND");
    /// <summary>BTNEVIDPOPLICO</summary>
    internal readonly static __Symbol _btnevidpoplico = new __Symbol("BTNEVIDPOPLICO");
    /// <summary>BTNBYTVL</summary>
    internal readonly static __Symbol HouseSheetButton = new __Symbol("BTNBYTVL");
    /// <summary>BTNDIAKRITIKA</summary>
    internal readonly static __Symbol _btndiakritika = new __Symbol("BTNDIAKRITIKA");
    /// <summary>BTNNAPLNVLCRC</summary>
    internal readonly static __Symbol FillSheetCrcButton = new __Symbol("BTNNAPLNVLCRC");
    /// <summary>BTNNAPLNUZCRC</summary>
    internal readonly static __Symbol FillUzCrcButton = new __Symbol("BTNNAPLNUZCRC");
    /// <summary>TXTPOVICO</summary>
    internal readonly static __Symbol _txtpovico = new __Symbol("TXTPOVICO");
    /// <summary>TXTIND</summary>
    internal readonly static __Symbol _txtind = new __Symbol("TXTIND");
    /// <summary>BTNMANUALNENAPLNENIEVLCRC</summary>
    internal readonly static __Symbol ManualFillSheetCrcButton = new __Symbol("BTNMANUALNENAPLNENIEVLCRC");
    /// <summary>BTNMANUALNENAPLNENIEVLCRC1</summary>
    internal readonly static __Symbol ManualFillSheetCrcButton1 = new __Symbol("BTNMANUALNENAPLNENIEVLCRC1");
    /// <summary>BTNMANUALNENAPLNENIEVLCRC2</summary>
    internal readonly static __Symbol ManualFillSheetCrcButton2 = new __Symbol("BTNMANUALNENAPLNENIEVLCRC2");
    /// <summary>BTNAUTOMATICKENAPLNENIEVLCRC</summary>
    internal readonly static __Symbol _btnautomatickenaplnenievlcrc = new __Symbol("BTNAUTOMATICKENAPLNENIEVLCRC");
    /// <summary>BTNMANUALNENAPLNENIEVLCRC3</summary>
    internal readonly static __Symbol ManualFillSheetCrcButton3 = new __Symbol("BTNMANUALNENAPLNENIEVLCRC3");
    /// <summary>TXT1</summary>
    internal readonly static __Symbol _txt1 = new __Symbol("TXT1");
    /// <summary>TXT2</summary>
    internal readonly static __Symbol _txt2 = new __Symbol("TXT2");
    /// <summary>TXT3</summary>
    internal readonly static __Symbol _txt3 = new __Symbol("TXT3");
    /// <summary>TXT4</summary>
    internal readonly static __Symbol _txt4 = new __Symbol("TXT4");
    /// <summary>TXT5</summary>
    internal readonly static __Symbol _txt5 = new __Symbol("TXT5");
    /// <summary>SRDD</summary>
    internal readonly static __Symbol SrddCode = new __Symbol("SRDD");
    /// <summary>TXTRDD</summary>
    internal readonly static __Symbol RddTextBox = new __Symbol("TXTRDD");
    /// <summary>CHKICORODCIS</summary>
    internal readonly static __Symbol _chkicorodcis = new __Symbol("CHKICORODCIS");
    /// <summary>DLGZMENY</summary>
    internal readonly static __Symbol ChangeDialog = new __Symbol("DLGZMENY");
    /// <summary>POCET</summary>
    internal readonly static __Symbol _pocet = new __Symbol("POCET");
    /// <summary>BTNOK</summary>
    internal readonly static __Symbol OkButton = new __Symbol("BTNOK");
    /// <summary>LISTVIEWEVIDPOPL</summary>
    internal readonly static __Symbol _listviewevidpopl = new __Symbol("LISTVIEWEVIDPOPL");
    /// <summary>LISTVIEWVL</summary>
    internal readonly static __Symbol _listviewvl = new __Symbol("LISTVIEWVL");
    /// <summary>BTNKONIEC</summary>
    internal readonly static __Symbol _btnkoniec = new __Symbol("BTNKONIEC");
    /// <summary>TXTPOCET</summary>
    internal readonly static __Symbol _txtpocet = new __Symbol("TXTPOCET");
    /// <summary>VYBERRODCIS</summary>
    internal readonly static __Symbol _vyberrodcis = new __Symbol("VYBERRODCIS");
    /// <summary>NAZOV</summary>
    internal readonly static __Symbol Title = new __Symbol("NAZOV");
    /// <summary>VLASTNIK</summary>
    internal readonly static __Symbol Owner = new __Symbol("VLASTNIK");
    /// <summary>PARCELA</summary>
    internal readonly static __Symbol _parcela = new __Symbol("PARCELA");
    /// <summary>TMST</summary>
    internal readonly static __Symbol TmstCode = new __Symbol("TMST");
    /// <summary>CISBYTU</summary>
    internal readonly static __Symbol HouseNumber = new __Symbol("CISBYTU");
    /// <summary>SUPIS</summary>
    internal readonly static __Symbol _supis = new __Symbol("SUPIS");
    // the same fields under the names other files of the part use
    internal readonly static __Symbol IcoCode = _ico, RodcisCode = _rodcis, PriezviskoCode = _priezvisko, MenoCode = _meno, UlicaCode = _ulica, KatasterCode = _kataster;
}

namespace KatasterInstall {
    /// <summary>
    /// The constants are declared out of numeric order but cover every value from 100 to 107
    /// exactly once. A new id needs a value outside that run to stay unique. Because they are
    /// const, compiled callers hold the literal numbers, so a changed value takes effect only where
    /// the calling code is recompiled.
    /// </summary>
    internal static class SelectCadastreIds {
        /// <summary>
        /// Value 106. The suffix BTNKONIEC is the string of DatabaseColumns._btnkoniec, but the two
        /// are declared separately, so renaming one leaves the other unchanged.
        /// </summary>
        internal const int VYBERRODCIS_BTNKONIEC = 106;
        /// <summary>
        /// Value 101, next after VYBERRODCIS_BTNOK. The suffix BTNNAVRAT is the string held by
        /// DatabaseColumns.BackButton, whose field name differs from its string.
        /// </summary>
        internal const int VYBERRODCIS_BTNNAVRAT = 101;
        /// <summary>
        /// Value 100, the lowest in the block and the start of the unbroken run up to 107. The
        /// suffix matches the string of DatabaseColumns.OkButton.
        /// </summary>
        internal const int VYBERRODCIS_BTNOK = 100;
        /// <summary>
        /// Value 103, between VYBERRODCIS_ICO and the two LISTVIEW ids. The suffix matches
        /// DatabaseColumns._fixedtext1; DatabaseColumns also has _fixedtext2, which has no id here.
        /// </summary>
        internal const int VYBERRODCIS_FIXEDTEXT1 = 103;
        /// <summary>
        /// Value 102. The suffix ICO is the string of DatabaseColumns._ico, which the alias IcoCode
        /// also holds, so either field name gives the same symbol.
        /// </summary>
        internal const int VYBERRODCIS_ICO = 102;
        /// <summary>
        /// Value 104, one below VYBERRODCIS_LISTVIEWVL. The suffix matches the string of
        /// DatabaseColumns._listviewevidpopl.
        /// </summary>
        internal const int VYBERRODCIS_LISTVIEWEVIDPOPL = 104;
        /// <summary>
        /// Value 105. The suffix matches the string of DatabaseColumns._listviewvl.
        /// </summary>
        internal const int VYBERRODCIS_LISTVIEWVL = 105;
        /// <summary>
        /// Value 107, the highest in the block, so a new id placed after it would start at 108.
        /// </summary>
        internal const int VYBERRODCIS_TXTPOCET = 107;
    }
}
