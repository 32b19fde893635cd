// Symbol table of the part Global (missing from the first commit): the column names of 007 TALMELOR's reports.
// Each symbol is the name of the field or control it stands for.
using XSharp;

#pragma warning disable 1591

/// <summary>
/// Holds one X# symbol for each column name that the report code refers to. Each symbol is built
/// from upper-case text once, when the class is first touched, and is shared through readonly
/// static fields that callers cannot replace. Several texts (MENO, PRAV, PRIEZVISKO, RODCIS, TITUL,
/// ULICA) also appear in SymbolTable, where separate fields carry the same names and the same text.
/// </summary>
internal static class ColumnNames
{
    /// <summary>
    /// Fields are ordered by field name, and each name is the lower-case text with an underscore in
    /// front, so a duplicate shows up next to its twin when a name is added.
    /// </summary>
    internal static readonly __Symbol _datprep = new __Symbol("DATPREP");
    internal static readonly __Symbol _datprev = new __Symbol("DATPREV");
    internal static readonly __Symbol _dovpredpis = new __Symbol("DOVPREDPIS");
    internal static readonly __Symbol _druh = new __Symbol("DRUH");
    internal static readonly __Symbol _ks = new __Symbol("KS");
    internal static readonly __Symbol _meno = new __Symbol("MENO");
    internal static readonly __Symbol _nazov = new __Symbol("NAZOV");
    internal static readonly __Symbol _p_dan = new __Symbol("P_DAN");
    internal static readonly __Symbol _platndo = new __Symbol("PLATNDO");
    internal static readonly __Symbol _platnod = new __Symbol("PLATNOD");
    internal static readonly __Symbol _pocet = new __Symbol("POCET");
    internal static readonly __Symbol _popis = new __Symbol("POPIS");
    internal static readonly __Symbol _pov_rodcis = new __Symbol("POV_RODCIS");
    internal static readonly __Symbol _prav = new __Symbol("PRAV");
    internal static readonly __Symbol _predmet = new __Symbol("PREDMET");
    internal static readonly __Symbol _priezvisko = new __Symbol("PRIEZVISKO");
    /// <summary>
    /// _rodcis, _rodcis1 and _rodcis2 are three distinct texts, so each names its own column and
    /// none of them can stand in for another.
    /// </summary>
    internal static readonly __Symbol _rodcis = new __Symbol("RODCIS");
    internal static readonly __Symbol _rodcis1 = new __Symbol("RODCIS1");
    internal static readonly __Symbol _rodcis2 = new __Symbol("RODCIS2");
    internal static readonly __Symbol _rok = new __Symbol("ROK");
    internal static readonly __Symbol _suma = new __Symbol("SUMA");
    /// <summary>
    /// This is the only text with the T_ prefix. Like the others, its field name is the lower-case
    /// text behind an underscore, for example T_POCETKOPII becomes _t_pocetkopii.
    /// </summary>
    internal static readonly __Symbol _t_pocetkopii = new __Symbol("T_POCETKOPII");
    internal static readonly __Symbol _titul = new __Symbol("TITUL");
    internal static readonly __Symbol _ucel = new __Symbol("UCEL");
    internal static readonly __Symbol _ulava = new __Symbol("ULAVA");
    internal static readonly __Symbol _ulica = new __Symbol("ULICA");
    internal static readonly __Symbol _urokcelkom = new __Symbol("UROKCELKOM");
    internal static readonly __Symbol _urokzvysok = new __Symbol("UROKZVYSOK");
    internal static readonly __Symbol _vs = new __Symbol("VS");
    internal static readonly __Symbol _vymera = new __Symbol("VYMERA");
    internal static readonly __Symbol _zvysok = new __Symbol("ZVYSOK");
}
