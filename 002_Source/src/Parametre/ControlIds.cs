/*
 * Gathers numeric identifiers as integer constants in two static classes, split by the prefix of
 * their names, with no state or methods beside them; being internal, they are visible only inside
 * this assembly. Within each class some numbers are given to more than one name. Code that maps a
 * number back to a name cannot tell those names apart. A switch over these constants also cannot
 * list two names with the same value as separate case labels, since C# rejects duplicate case
 * values.
 */
namespace Parametre
{
    /// <summary>
    /// Values run from 100 to 204 and are not listed in numeric order. A new number therefore has
    /// to be checked against the whole list, because several values here already belong to more
    /// than one name.
    /// </summary>
    internal static class ParamOknoControlIds
    {
        internal const int PARAMOKNO_BTN_PODROBNAKONTROLA = 167;

        internal const int PARAMOKNO_BTNDIAKRITIKA = 125;

        internal const int PARAMOKNO_BTNDIALOGPOSTA = 191;

        internal const int PARAMOKNO_BTNENABLE = 122;

        internal const int PARAMOKNO_BTNENABLETLACLIB = 121;

        internal const int PARAMOKNO_BTNGDPRINFO = 195;

        internal const int PARAMOKNO_BTNGDPRTEST = 197;

        internal const int PARAMOKNO_BTNGDPRZABUDNUTIE = 194;

        internal const int PARAMOKNO_BTNGDPRZABUDNUTIEOBNOVENIE = 196;

        internal const int PARAMOKNO_BTNHELP = 201;

        internal const int PARAMOKNO_BTNKOEF = 124;

        /// <summary>
        /// 179 is also held by PARAMOKNO_ROZNE.
        /// </summary>
        internal const int PARAMOKNO_BTNKONTR2007_2008 = 179;

        internal const int PARAMOKNO_BTNKONTROLA_PRENOS_E_SKRATKA = 171;

        internal const int PARAMOKNO_BTNKONTRPRENOSEVIDPOPL = 160;

        internal const int PARAMOKNO_BTNKONTRPRENOSNEDOPL = 154;

        internal const int PARAMOKNO_BTNKONTRPRENOSNEDOPLCEZPOROVNANIEVYMEROV = 173;

        internal const int PARAMOKNO_BTNKONTRPRENOSPOZNAMKA = 170;

        internal const int PARAMOKNO_BTNKONTRPRENOSPREDPIS = 156;

        internal const int PARAMOKNO_BTNMISSINGTABDROP = 168;

        internal const int PARAMOKNO_BTNMISSINGTABSELECTINTO = 166;

        internal const int PARAMOKNO_BTNNAVRAT = 102;

        /// <summary>
        /// 139 is also held by PARAMOKNO_CHKSPL2DO15.
        /// </summary>
        internal const int PARAMOKNO_BTNOBNOVKATASTER = 139;

        internal const int PARAMOKNO_BTNOK = 101;

        /// <summary>
        /// 134 is also held by PARAMOKNO_CPARUJDISABLE, while PARAMOKNO_BTNOKOLDHESLO just below
        /// takes 135.
        /// </summary>
        internal const int PARAMOKNO_BTNOKNEWHESLO = 134;

        internal const int PARAMOKNO_BTNOKOLDHESLO = 135;

        /// <summary>
        /// Same value, 160, as PARAMOKNO_BTNKONTRPRENOSEVIDPOPL, so comparing against either name
        /// matches both.
        /// </summary>
        internal const int PARAMOKNO_BTNPARAMSAMO = 160;

        internal const int PARAMOKNO_BTNPRECISLUJPES = 172;

        internal const int PARAMOKNO_BTNPRENOSNEDOPL = 155;

        internal const int PARAMOKNO_BTNPRENOSPREDPIS = 165;

        internal const int PARAMOKNO_BTNPRENOSPREDPISPES = 169;

        internal const int PARAMOKNO_BTNPRIKAZCELKPOHLAD = 118;

        internal const int PARAMOKNO_BTNPRIKAZSQL = 153;

        internal const int PARAMOKNO_BTNPRIKAZTRIMEL = 119;

        internal const int PARAMOKNO_BTNPRIKAZVS = 116;

        /// <summary>
        /// 140 is also held by PARAMOKNO_CHKSPL3DO15.
        /// </summary>
        internal const int PARAMOKNO_BTNPRIKAZZAKAZNIK = 140;

        internal const int PARAMOKNO_BTNPRIVILEG = 123;

        internal const int PARAMOKNO_BTNROZDELENIEABC_2022 = 189;

        internal const int PARAMOKNO_BTNSQLINI = 141;

        internal const int PARAMOKNO_BTNTLACLIB1 = 158;

        internal const int PARAMOKNO_BTNTRIGGER = 126;

        internal const int PARAMOKNO_BTNVIEWPREDP = 136;

        internal const int PARAMOKNO_BTNVIEWPRILOHA = 137;

        internal const int PARAMOKNO_BTNZMENAHESLA = 128;

        internal const int PARAMOKNO_BTNZMENAKODY = 186;

        internal const int PARAMOKNO_BTNZOBRAZSAMO = 152;

        internal const int PARAMOKNO_BTNZRUSBLOKOVANIE = 157;

        internal const int PARAMOKNO_BTNZRUSCITANIE = 127;

        internal const int PARAMOKNO_BTNZRUSKATASTER = 138;

        internal const int PARAMOKNO_CKOPIADISABLE = 114;

        /// <summary>
        /// ENABLE/DISABLE pairs mostly sit on consecutive numbers with ENABLE first: 113 and 114
        /// here, 104 and 105 for CPREP, 133 and 134 for CPARUJ.
        /// </summary>
        internal const int PARAMOKNO_CKOPIAENABLE = 113;

        internal const int PARAMOKNO_CPARUJDISABLE = 134;

        /// <summary>
        /// 133 is also held by PARAMOKNO_GROUPBOX9, and its DISABLE partner 134 is also
        /// PARAMOKNO_BTNOKNEWHESLO.
        /// </summary>
        internal const int PARAMOKNO_CPARUJENABLE = 133;

        internal const int PARAMOKNO_CPREPDISABLE = 105;

        internal const int PARAMOKNO_CPREPENABLE = 104;

        internal const int PARAMOKNO_CREATEPOMTABLES = 115;

        internal const int PARAMOKNO_DATUM_SU = 150;

        internal const int PARAMOKNO_DRUHMEDIA = 198;

        internal const int PARAMOKNO_EMAIL = 178;

        internal const int PARAMOKNO_GENRPT = 111;

        internal const int PARAMOKNO_GROUPBOX10 = 145;

        internal const int PARAMOKNO_GROUPBOX11 = 183;

        internal const int PARAMOKNO_GROUPBOX12 = 164;

        internal const int PARAMOKNO_GROUPBOX2 = 103;

        internal const int PARAMOKNO_GROUPBOX3 = 106;

        /// <summary>
        /// 132 is also held by PARAMOKNO_TXTNEWHESLO.
        /// </summary>
        internal const int PARAMOKNO_GROUPBOX5 = 132;

        internal const int PARAMOKNO_GROUPBOX7 = 112;

        internal const int PARAMOKNO_GROUPBOX9 = 133;

        internal const int PARAMOKNO_CHKBEZDIAKRIT = 120;

        internal const int PARAMOKNO_CHKEURODUAL = 159;

        /// <summary>
        /// 182 is also held by PARAMOKNO_SC_KOMENTAR.
        /// </summary>
        internal const int PARAMOKNO_CHKEUROPREPOCET = 182;

        internal const int PARAMOKNO_CHKKONTROLAPRENOSU = 161;

        internal const int PARAMOKNO_CHKPRIAMY = 100;

        internal const int PARAMOKNO_CHKSPL2DO15 = 139;

        internal const int PARAMOKNO_CHKSPL3DO15 = 140;

        internal const int PARAMOKNO_CHKTYP1 = 107;

        internal const int PARAMOKNO_CHKTYP2 = 108;

        internal const int PARAMOKNO_KOD_POSTA = 174;

        internal const int PARAMOKNO_KOMENTAR = 175;

        internal const int PARAMOKNO_MULTILINEPRIKAZ = 117;

        internal const int PARAMOKNO_NASTAVE_SKRATKA = 109;

        internal const int PARAMOKNO_NEWHESLO = 130;

        internal const int PARAMOKNO_NULUJE_SKRATKA = 110;

        internal const int PARAMOKNO_OLDHESLO = 129;

        internal const int PARAMOKNO_POSTOVNE = 148;

        /// <summary>
        /// In this pair the order is reversed: DISABLE takes 162 and ENABLE takes 163, so code that
        /// derives one from the other by adding or subtracting one must treat this pair separately.
        /// </summary>
        internal const int PARAMOKNO_PRENOSFILTRADISABLE = 162;

        internal const int PARAMOKNO_PRENOSFILTRAENABLE = 163;

        internal const int PARAMOKNO_PRIEZVISKO = 177;

        internal const int PARAMOKNO_REG_PLAN_ID = 143;

        internal const int PARAMOKNO_REG_ZNACKA = 190;

        internal const int PARAMOKNO_ROZNE = 179;

        internal const int PARAMOKNO_SC_KOMENTAR = 182;

        internal const int PARAMOKNO_SC_KOMENTAR1 = 181;

        internal const int PARAMOKNO_SC_KOMENTAR2 = 180;

        internal const int PARAMOKNO_SC_KOMENTAR4 = 184;

        internal const int PARAMOKNO_SC_KOMENTAR5 = 185;

        internal const int PARAMOKNO_SC_KOMENTAR6 = 187;

        internal const int PARAMOKNO_SPIS = 142;

        internal const int PARAMOKNO_TELEFON = 176;

        internal const int PARAMOKNO_TMST_KODY = 188;

        internal const int PARAMOKNO_TXTDATUM_SU = 151;

        internal const int PARAMOKNO_TXTNEWHESLO = 132;

        internal const int PARAMOKNO_TXTOLDHESLO = 131;

        internal const int PARAMOKNO_TXTPOSTOVNE = 149;

        internal const int PARAMOKNO_TXTSPIS = 146;

        internal const int PARAMOKNO_TXTSPIS1 = 192;

        internal const int PARAMOKNO_TXTSPIS2 = 193;

        internal const int PARAMOKNO_TXTTYPDOKUMENTU = 147;

        internal const int PARAMOKNO_TXTTYPDOKUMENTU1 = 199;

        internal const int PARAMOKNO_TYPZASIELKY = 144;

        internal const int PARAMOKNO_ZAPNIOZTT = 200;

        internal const int PARAMOKNO_BTNUPRAVACMD = 202;

        /// <summary>
        /// PARAMOKNO_DEVELOPERMODE and PARAMOKNO_BTNDEVELOPERMODE both hold 203, so either name
        /// yields the same identifier.
        /// </summary>
        internal const int PARAMOKNO_DEVELOPERMODE = 203;

        internal const int PARAMOKNO_BTNDEVELOPERMODE = 203;

        /// <summary>
        /// Three names, PARAMOKNO_PUSHBUTTON1, PARAMOKNO_CHECKEMAILS and PARAMOKNO_BTNCHECKEMAILS,
        /// all hold 204, the highest value in this class.
        /// </summary>
        internal const int PARAMOKNO_PUSHBUTTON1 = 204;

        internal const int PARAMOKNO_CHECKEMAILS = 204;

        internal const int PARAMOKNO_BTNCHECKEMAILS = 204;
    }

    /// <summary>
    /// Three name groups share this class: PARAMSAMODLG_, PARAMSAMOPNL_ and W_PRIDELENE_. Numbers
    /// repeat across the groups (101 appears in all three) but are distinct within each group, so a
    /// value identifies an entry only together with its group.
    /// </summary>
    internal static class ParamSamoControlIds
    {
        /// <summary>
        /// PARAMSAMODLG_ values cover 100 to 108 with no gaps and no repeats.
        /// </summary>
        internal const int PARAMSAMODLG_BTNOK = 103;

        internal const int PARAMSAMODLG_BTNOPUSTIT = 104;

        internal const int PARAMSAMODLG_HODNOTA = 101;

        internal const int PARAMSAMODLG_ID = 108;

        internal const int PARAMSAMODLG_KOD = 100;

        internal const int PARAMSAMODLG_POPIS = 102;

        internal const int PARAMSAMODLG_TXT_HODNOTA = 107;

        internal const int PARAMSAMODLG_TXT_KOD = 105;

        internal const int PARAMSAMODLG_TXT_POPIS1 = 106;

        /// <summary>
        /// PARAMSAMOPNL_ values cover 100 to 105, each used once.
        /// </summary>
        internal const int PARAMSAMOPNL_BTNOPUSTIT = 101;

        internal const int PARAMSAMOPNL_BTNPRIDAT = 103;

        internal const int PARAMSAMOPNL_BTNUPRAVIT = 100;

        internal const int PARAMSAMOPNL_BTNVYMAZAT = 102;

        internal const int PARAMSAMOPNL_BTNZOZNAM = 105;

        internal const int PARAMSAMOPNL_CISELNIKLIST = 104;

        /// <summary>
        /// W_PRIDELENE_ uses only 100 and 101.
        /// </summary>
        internal const int W_PRIDELENE_FIXEDTEXT1 = 101;

        internal const int W_PRIDELENE_POPIS = 100;
    }
}
