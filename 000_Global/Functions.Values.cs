// The part Global (missing from the first commit): the numeric, date, array and USUAL globals.
// Each is typed by its use in the parts; the initial value is VO's (NULL_STRING as "", NIL, FALSE, 0) unless the code implies another.
using XSharp;

namespace Global
{
    public static partial class Functions
    {
        // int
        public static int ErrGenCode;
        /// <summary>
        /// No int global has an initializer, so each holds 0 from type load until some part assigns
        /// it. Being public and static, one value is shared by all parts, so a write made in one
        /// window is seen by every other.
        /// </summary>
        public static int EvidPocetViet;
        public static int G_ID_MCASTI;
        public static int G_MAXSTART;
        public static int G_nx;
        public static int G_ny;
        public static int G_Pocet_IbaJeden;
        public static int G_PocetSplatokSamo;
        /// <summary>
        /// XApp.Start sets this to 0 once and then adds 1 at the top of each pass of its start
        /// loop. It therefore reads 1 during the first Spusti and 2 after a restart through that
        /// loop.
        /// </summary>
        public static int G_PocetStartov;
        public static int G_PrerusOpakTalmelor;
        public static int G_RECNO;
        /// <summary>
        /// G_RODCIS and G_RODCIS1 are declared as int, so they hold only whole numbers within the
        /// Int32 range.
        /// </summary>
        public static int G_RODCIS;
        public static int G_RODCIS1;
        public static int G_ROZDEL;
        public static int G_SPIS;
        public static int G_SPIS_CISPRISTUP;
        public static int G_SPIS_PRISTUP;
        public static int G_TYP;
        public static int G_TYP_OBRAZOVKY;
        public static int G_TypSchvalovaciehoProcesu;
        public static int GEmailPort;
        public static int GEvcZaznamRok;
        public static int GVykazPovolenyRozdiel;
        public static int GWait;
        public static int NUM_DIALOG;
        public static int PAR_BEZ_DIAKRITIKY;
        public static int PAR_EURODUAL;
        public static int PAR_GENRPT;
        public static int PAR_IBAJEDEN;
        public static int PAR_KONTROLA_PRENOSU;
        public static int PAR_ORDER;
        public static int PAR_PRIAMY;
        public static int PAR_TYPVYMER;

        // uint
        public static uint DokDlzkaPola;
        /// <summary>
        /// Both uint fields start at 0 and cannot go negative: subtracting 1 from 0 in unchecked
        /// code wraps to 4294967295 rather than giving -1.
        /// </summary>
        public static uint SG_LEN;

        // __Float
        public static __Float G_m1;
        /// <summary>
        /// The ten G_m fields and the fifty G_s fields are declared in text order, so G_m10 follows
        /// G_m1 and G_s10 follows G_s1. Each starts as the default __Float, which is zero.
        /// </summary>
        public static __Float G_m10;
        public static __Float G_m2;
        public static __Float G_m3;
        public static __Float G_m4;
        public static __Float G_m5;
        public static __Float G_m6;
        public static __Float G_m7;
        public static __Float G_m8;
        public static __Float G_m9;
        public static __Float G_s1;
        public static __Float G_s10;
        public static __Float G_s11;
        public static __Float G_s12;
        public static __Float G_s13;
        public static __Float G_s14;
        public static __Float G_s15;
        public static __Float G_s16;
        public static __Float G_s17;
        public static __Float G_s18;
        public static __Float G_s19;
        public static __Float G_s2;
        public static __Float G_s20;
        public static __Float G_s21;
        public static __Float G_s22;
        public static __Float G_s23;
        public static __Float G_s24;
        public static __Float G_s25;
        public static __Float G_s26;
        public static __Float G_s27;
        public static __Float G_s28;
        public static __Float G_s29;
        public static __Float G_s3;
        public static __Float G_s30;
        public static __Float G_s31;
        public static __Float G_s32;
        public static __Float G_s33;
        public static __Float G_s34;
        public static __Float G_s35;
        public static __Float G_s36;
        public static __Float G_s37;
        public static __Float G_s38;
        public static __Float G_s39;
        public static __Float G_s4;
        public static __Float G_s40;
        public static __Float G_s41;
        public static __Float G_s42;
        public static __Float G_s43;
        public static __Float G_s44;
        public static __Float G_s45;
        public static __Float G_s46;
        public static __Float G_s47;
        public static __Float G_s48;
        public static __Float G_s49;
        public static __Float G_s5;
        public static __Float G_s50;
        public static __Float G_s6;
        public static __Float G_s7;
        public static __Float G_s8;
        public static __Float G_s9;
        /// <summary>
        /// Like the numbered fields, this total starts at zero and keeps whatever the last writer
        /// left, so code that accumulates into it has to set it to zero first.
        /// </summary>
        public static __Float G_TALMELOR_SUMA;
        /// <summary>
        /// This is the only numeric global here with a non-zero initializer. The double literal is
        /// converted to __Float when the type loads, and because the field is not readonly any part
        /// may still overwrite it.
        /// </summary>
        public static __Float GEuroKurz = 30.126;   // the fixed conversion rate of the Slovak crown to the euro (amounts in Sk times GEuroKurz)

        // __Date
        public static __Date G_DATUMDO;
        /// <summary>
        /// The date globals have no initializer, so each starts as the default __Date, an empty
        /// date, until it is assigned.
        /// </summary>
        public static __Date G_DatumKontrolyNedoplatkov;
        public static __Date G_DATUMOD;
        public static __Date GDatumVS2012lib;
        public static __Date GDenPrevoduDoNovehoRoku;
        /// <summary>
        /// XApp.Start sets GToDay from Today() once, before its start loop. It therefore keeps the
        /// launch date when the program restarts through that loop or keeps running past midnight.
        /// </summary>
        public static __Date GToDay;

        // __Array
        public static __Array A_CISULIC = new __Array();
        /// <summary>
        /// Unlike the other reference globals, each array field gets its own new, empty __Array
        /// when the type loads. Each therefore starts with length 0 and is not null before
        /// assignment, and anything added to it is seen by every part that reads the field.
        /// </summary>
        public static __Array A_CISULIC1 = new __Array();
        public static __Array A_FillUsing = new __Array();
        public static __Array A_FREE1 = new __Array();
        public static __Array A_PSC = new __Array();
        public static __Array A_PUB = new __Array();
        public static __Array A_SUMA = new __Array();
        public static __Array A_TmstPreFilter = new __Array();
        public static __Array aKS2012 = new __Array();
        public static __Array aRozdelenieABC = new __Array();
        public static __Array aTalmelorOknoUpvs = new __Array();
        public static __Array auData = new __Array();
        public static __Array aUlozil = new __Array();
        public static __Array G_A_DRUH = new __Array();
        public static __Array G_A_KATASTER = new __Array();
        public static __Array G_A_OBYV = new __Array();
        public static __Array G_A_PARAM1 = new __Array();
        public static __Array G_A_PARAM2 = new __Array();
        public static __Array G_A_PODN = new __Array();
        public static __Array G_A_POPIS = new __Array();
        public static __Array G_A_ZAKL = new __Array();
        public static __Array G_aAutnevyhRozhodnutie = new __Array();
        public static __Array G_aAutpredRozhodnutie = new __Array();
        public static __Array G_aPESRozhodnutie = new __Array();
        public static __Array G_CIS_ROZNE = new __Array();
        public static __Array G_CISDRUH = new __Array();
        public static __Array G_CISELNIK = new __Array();
        public static __Array G_CISNAZKU = new __Array();
        public static __Array G_CISPOPIS = new __Array();
        public static __Array G_DANLIMIT = new __Array();
        /// <summary>
        /// G_DATSPL1 to G_DATSPL4 are four separate array objects. __Array is a reference type, so
        /// assigning one of them to another field makes both fields refer to the same array.
        /// </summary>
        public static __Array G_DATSPL1 = new __Array();
        public static __Array G_DATSPL2 = new __Array();
        public static __Array G_DATSPL3 = new __Array();
        public static __Array G_DATSPL4 = new __Array();
        public static __Array G_FLIMIT = new __Array();
        public static __Array G_FORMAT = new __Array();
        public static __Array G_FORMAT_BEZ_ROK = new __Array();
        public static __Array G_INDKS = new __Array();
        public static __Array G_INDSPLATKY = new __Array();
        public static __Array G_KS = new __Array();
        public static __Array G_KS_PRE_VYMER = new __Array();
        public static __Array G_NAME = new __Array();
        public static __Array G_NaplnenyCiselnik = new __Array();
        public static __Array G_NAZKU = new __Array();
        public static __Array G_PLIMIT = new __Array();
        public static __Array G_POBOCKA = new __Array();
        public static __Array G_PRISTUP = new __Array();
        public static __Array G_PRISTUPP = new __Array();
        public static __Array G_PRISTUPPCezHviezdicku = new __Array();
        public static __Array G_SUMAAUN = new __Array();
        public static __Array G_SUMAAUP = new __Array();
        public static __Array G_SUMAKS = new __Array();
        public static __Array G_SUMAPES = new __Array();
        public static __Array G_SUMASPL = new __Array();
        public static __Array G_TYP_WS = new __Array();
        public static __Array G_UCET_PRE_VYMER = new __Array();
        public static __Array G_V_MESTE = new __Array();
        public static __Array G_ZMLUVY = new __Array();

        // __Usual
        public static __Usual G_aPenale_browser;
        /// <summary>
        /// The usual globals start as NIL, the default __Usual, so a read before assignment gives
        /// NIL. The type they hold afterwards depends only on the last value assigned.
        /// </summary>
        public static __Usual G_FOFIRMA;
        public static __Usual G_Hodnota1PreVymerDZN;
        public static __Usual G_Hodnota2PreVymerDZN;
        public static __Usual G_Hodnota3PreVymerDZN;
        public static __Usual G_Hodnota4PreVymerDZN;
        public static __Usual G_Hodnota5PreVymerDZN;
        public static __Usual G_Hodnota6PreVymerDZN;
        public static __Usual G_Hodnota7PreVymerDZN;
        public static __Usual G_Hodnota8PreVymerDZN;
        public static __Usual G_IbanGen;
        public static __Usual G_oSub_Autpred;
        public static __Usual G_PARAM1;
        public static __Usual G_POC;
        /// <summary>
        /// G_PocetPreVymerAUN, AUP and PES, like the matching Sadzba and Suma fields, are untyped,
        /// so each may hold a number or any other value, and readers get whatever type was stored
        /// last.
        /// </summary>
        public static __Usual G_PocetPreVymerAUN;
        public static __Usual G_PocetPreVymerAUP;
        public static __Usual G_PocetPreVymerPES;
        public static __Usual G_PocetSplAun;
        public static __Usual G_PocetSplAup;
        public static __Usual G_PocetSplDzn;
        public static __Usual G_PocetSplPes;
        public static __Usual G_POMOCNA1;
        public static __Usual G_POMOCNA2;
        public static __Usual G_POPIS;
        public static __Usual G_RODCIS_CMB;
        public static __Usual G_SadzbaPreVymerAUN;
        public static __Usual G_SadzbaPreVymerAUP;
        public static __Usual G_SadzbaPreVymerPES;
        public static __Usual G_SelectRozne;
        public static __Usual G_SUMA_PAY;
        public static __Usual G_SumaPreVymerAUN;
        public static __Usual G_SumaPreVymerAUP;
        public static __Usual G_SumaPreVymerPES;
        public static __Usual G_ZASTUPCA;
        /// <summary>
        /// Spusti wraps a new Fenrevia object in this __Usual, and Trimel.Instance in the field
        /// below, so late-bound sends through the two fields reach those objects; before Spusti
        /// runs, both fields are NIL.
        /// </summary>
        public static __Usual GOLEAutoObjectFenrevia;
        public static __Usual GOLEAutoObjectTrimel;
        public static __Usual PARN;                    // 007 TILAC: the ReportPro flags argument; nothing assigns it
    }
}
