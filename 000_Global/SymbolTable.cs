// Symbol table of the part Global (missing from the first commit): the field names that 001 DANZNEH reads (KODY, PRISTUP, CISPRISTUP, SAMO...).
// Each symbol is the name of the field or control it stands for.
using XSharp;

#pragma warning disable 1591

/// <summary>
/// Keeps one X# symbol for each field or control name that the DANZNEH code reads, built from
/// upper-case text once when the class is first used and shared through readonly static fields.
/// Like ColumnNames, the class is internal and sits in the global namespace. It repeats some of
/// ColumnNames' texts in fields of the same name, and the class name in front of each field keeps
/// the two apart. Fields are ordered by field name, and each field name is its text in lower case
/// behind an underscore.
/// </summary>
internal static class SymbolTable
{
    internal static readonly __Symbol _allpopl = new __Symbol("ALLPOPL");
    internal static readonly __Symbol _chkdzn = new __Symbol("CHKDZN");
    internal static readonly __Symbol _cislo = new __Symbol("CISLO");
    internal static readonly __Symbol _datum_prihlasenia = new __Symbol("DATUM_PRIHLASENIA");
    /// <summary>
    /// DATUM_SU matches, apart from case, the datum_su edit control of ParamOkno. The same holds
    /// further down for KOD_POSTA, KOMENTAR, PRIEZVISKO, TELEFON, EMAIL and ROZNE, which match
    /// controls of the same names in that window.
    /// </summary>
    internal static readonly __Symbol _datum_su = new __Symbol("DATUM_SU");
    /// <summary>
    /// _e_rc, _e_rodcis, _rc and _rodcis are four distinct texts, so a lookup by one of them never
    /// finds a value stored under another.
    /// </summary>
    internal static readonly __Symbol _e_rc = new __Symbol("E_RC");
    internal static readonly __Symbol _e_rodcis = new __Symbol("E_RODCIS");
    internal static readonly __Symbol _email = new __Symbol("EMAIL");
    internal static readonly __Symbol _euro = new __Symbol("EURO");
    internal static readonly __Symbol _fax = new __Symbol("FAX");
    internal static readonly __Symbol _format = new __Symbol("FORMAT");
    internal static readonly __Symbol _fyz = new __Symbol("FYZ");
    internal static readonly __Symbol _genrpt = new __Symbol("GENRPT");
    /// <summary>
    /// The texts HESLO and KOD match, apart from case, the names of the heslo and kod edit controls
    /// that the SQL_LOGIN constructor creates.
    /// </summary>
    internal static readonly __Symbol _heslo = new __Symbol("HESLO");
    internal static readonly __Symbol _hodnota = new __Symbol("HODNOTA");
    internal static readonly __Symbol _ibacitanie = new __Symbol("IBACITANIE");
    internal static readonly __Symbol _kod = new __Symbol("KOD");
    internal static readonly __Symbol _kod_posta = new __Symbol("KOD_POSTA");
    internal static readonly __Symbol _komentar = new __Symbol("KOMENTAR");
    internal static readonly __Symbol _ksymbol = new __Symbol("KSYMBOL");
    internal static readonly __Symbol _meno = new __Symbol("MENO");
    internal static readonly __Symbol _mesto = new __Symbol("MESTO");
    internal static readonly __Symbol _nazku = new __Symbol("NAZKU");
    /// <summary>
    /// O_CISLO_OR and O_CISLO_OR1 are separate texts; the trailing 1 makes a second name, not an
    /// index into the first.
    /// </summary>
    internal static readonly __Symbol _o_cislo_or = new __Symbol("O_CISLO_OR");
    internal static readonly __Symbol _o_cislo_or1 = new __Symbol("O_CISLO_OR1");
    internal static readonly __Symbol _o_cislo_sup = new __Symbol("O_CISLO_SUP");
    internal static readonly __Symbol _o_dat_umrtia = new __Symbol("O_DAT_UMRTIA");
    internal static readonly __Symbol _o_meno = new __Symbol("O_MENO");
    internal static readonly __Symbol _o_mesto = new __Symbol("O_MESTO");
    internal static readonly __Symbol _o_pobyt = new __Symbol("O_POBYT");
    internal static readonly __Symbol _o_priezvisko = new __Symbol("O_PRIEZVISKO");
    internal static readonly __Symbol _o_psc = new __Symbol("O_PSC");
    internal static readonly __Symbol _o_titul = new __Symbol("O_TITUL");
    internal static readonly __Symbol _o_ulica = new __Symbol("O_ULICA");
    internal static readonly __Symbol _obec = new __Symbol("OBEC");
    internal static readonly __Symbol _podmienka = new __Symbol("PODMIENKA");
    internal static readonly __Symbol _pozn = new __Symbol("POZN");
    internal static readonly __Symbol _prav = new __Symbol("PRAV");
    internal static readonly __Symbol _predpis = new __Symbol("PREDPIS");
    internal static readonly __Symbol _prenosnedopl = new __Symbol("PRENOSNEDOPL");
    internal static readonly __Symbol _priamy_zapis = new __Symbol("PRIAMY_ZAPIS");
    internal static readonly __Symbol _priezvisko = new __Symbol("PRIEZVISKO");
    internal static readonly __Symbol _pristup = new __Symbol("PRISTUP");
    internal static readonly __Symbol _psc = new __Symbol("PSC");
    internal static readonly __Symbol _rc = new __Symbol("RC");
    internal static readonly __Symbol _rcmanzel = new __Symbol("RCMANZEL");
    internal static readonly __Symbol _rodcis = new __Symbol("RODCIS");
    internal static readonly __Symbol _rozdel = new __Symbol("ROZDEL");
    internal static readonly __Symbol _rozne = new __Symbol("ROZNE");
    internal static readonly __Symbol _spis = new __Symbol("SPIS");
    internal static readonly __Symbol _sqlmeno = new __Symbol("SQLMENO");
    internal static readonly __Symbol _statt = new __Symbol("STATT");
    internal static readonly __Symbol _stavpovolenie = new __Symbol("STAVPOVOLENIE");
    internal static readonly __Symbol _system = new __Symbol("SYSTEM");
    internal static readonly __Symbol _telefon = new __Symbol("TELEFON");
    internal static readonly __Symbol _titul = new __Symbol("TITUL");
    internal static readonly __Symbol _tmst = new __Symbol("TMST");
    internal static readonly __Symbol _triedenie = new __Symbol("TRIEDENIE");
    internal static readonly __Symbol _typ_ws = new __Symbol("TYP_WS");
    internal static readonly __Symbol _typvymeru = new __Symbol("TYPVYMERU");
    internal static readonly __Symbol _ulica = new __Symbol("ULICA");
    internal static readonly __Symbol _value = new __Symbol("VALUE");
    /// <summary>
    /// This is the last field. A new one keeps the order only if it goes in by its lower-case field
    /// name, where an underscore sorts before letters (e_rc comes before email).
    /// </summary>
    internal static readonly __Symbol _zaokr_5centov = new __Symbol("ZAOKR_5CENTOV");
}
