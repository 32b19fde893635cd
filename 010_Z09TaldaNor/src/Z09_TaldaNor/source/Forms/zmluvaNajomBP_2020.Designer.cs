using System.Runtime.CompilerServices;
using System.Windows.Forms;
using XSharp;
using XSharp.VO;
namespace Z09_TaldaNor
{
	internal static class ContractControlIds
	{
		internal const int TABCONTROL1_PAGE1_FIXEDTEXT1 = 105;

		internal const int TABCONTROL1_PAGE1_FIXEDTEXT2 = 106;

		internal const int TABCONTROL1_PAGE1_FIXEDTEXT3 = 107;

		internal const int TABCONTROL1_PAGE1_FIXEDTEXT4 = 108;

		internal const int TABCONTROL1_PAGE1_FIXEDTEXT5 = 109;

		internal const int TABCONTROL1_PAGE1_ICOM = 100;

		internal const int TABCONTROL1_PAGE1_PODNIK3M = 102;

		internal const int TABCONTROL1_PAGE1_PODNIK4M = 103;

		internal const int TABCONTROL1_PAGE1_PODNIKM = 101;

		internal const int TABCONTROL1_PAGE1_PODPPARTM = 104;

		internal const int TABCONTROL1_PAGE2_FIXEDTEXT1 = 104;

		internal const int TABCONTROL1_PAGE2_FIXEDTEXT2 = 105;

		internal const int TABCONTROL1_PAGE2_FIXEDTEXT3 = 106;

		internal const int TABCONTROL1_PAGE2_FIXEDTEXT4 = 107;

		internal const int TABCONTROL1_PAGE2_FIXEDTEXT5 = 109;

		internal const int TABCONTROL1_PAGE2_ICOM = 100;

		internal const int TABCONTROL1_PAGE2_PODNIK3M = 102;

		internal const int TABCONTROL1_PAGE2_PODNIK4M = 103;

		internal const int TABCONTROL1_PAGE2_PODNIKM = 101;

		internal const int TABCONTROL1_PAGE2_PODPISALM = 108;

		internal const int W_STAVKY_CCC = 136;

		internal const int ZMLUVYBP_AKTDO = 116;

		internal const int ZMLUVYBP_AKTOD = 114;

		internal const int ZMLUVYBP_BTNEDIT = 174;

		internal const int ZMLUVYBP_BTNEDIT1 = 173;

		internal const int ZMLUVYBP_BTNEXPORT = 153;

		internal const int ZMLUVYBP_BTNVYTVORSPLATKU1 = 169;

		internal const int ZMLUVYBP_DRUH = 102;

		internal const int ZMLUVYBP_EP_DAN = 157;

		internal const int ZMLUVYBP_ESPOLU = 155;

		internal const int ZMLUVYBP_EUHRP_DAN = 156;

		internal const int ZMLUVYBP_EVC = 107;

		internal const int ZMLUVYBP_EVC1 = 110;

		internal const int ZMLUVYBP_FIXEDTEXT15 = 144;

		internal const int ZMLUVYBP_FIXEDTEXT16 = 145;

		internal const int ZMLUVYBP_FIXEDTEXT17 = 158;

		internal const int ZMLUVYBP_FIXEDTEXT18 = 160;

		internal const int ZMLUVYBP_FIXEDTEXT19 = 164;

		internal const int ZMLUVYBP_FIXEDTEXT26 = 134;

		internal const int ZMLUVYBP_FIXEDTEXT33 = 137;

		internal const int ZMLUVYBP_FIXEDTEXT34 = 139;

		internal const int ZMLUVYBP_FIXEDTEXT35 = 140;

		internal const int ZMLUVYBP_FIXEDTEXT36 = 141;

		internal const int ZMLUVYBP_FIXEDTEXT38 = 162;

		internal const int ZMLUVYBP_FIXEDTEXT39 = 142;

		internal const int ZMLUVYBP_FIXEDTEXT40 = 170;

		internal const int ZMLUVYBP_FIXEDTEXT41 = 171;

		internal const int ZMLUVYBP_FIXEDTEXT42 = 161;

		internal const int ZMLUVYBP_FIXEDTEXT43 = 163;

		internal const int ZMLUVYBP_FIXEDTEXT44 = 165;

		internal const int ZMLUVYBP_FIXEDTEXT49 = 148;

		internal const int ZMLUVYBP_FIXEDTEXT50 = 150;

		internal const int ZMLUVYBP_FIXEDTEXT51 = 151;

		internal const int ZMLUVYBP_GROUPBOX13 = 138;

		internal const int ZMLUVYBP_GROUPBOX16 = 143;

		internal const int ZMLUVYBP_GROUPBOX18 = 166;

		internal const int ZMLUVYBP_GROUPBOX19 = 167;

		internal const int ZMLUVYBP_GROUPBOX6 = 147;

		internal const int ZMLUVYBP_GROUPBOX9 = 146;

		internal const int ZMLUVYBP_CHK_NEURCITO = 105;

		internal const int ZMLUVYBP_KATASTER = 108;

		internal const int ZMLUVYBP_KOREKCIA = 149;

		internal const int ZMLUVYBP_KS = 127;

		internal const int ZMLUVYBP_NAZOV = 123;

		internal const int ZMLUVYBP_P_DAN = 119;

		internal const int ZMLUVYBP_PARCCISLO = 109;

		internal const int ZMLUVYBP_PLATNDO = 115;

		internal const int ZMLUVYBP_PLATNOD = 113;

		internal const int ZMLUVYBP_POCET_ROK = 106;

		internal const int ZMLUVYBP_POKUTY = 130;

		internal const int ZMLUVYBP_POPIS = 124;

		internal const int ZMLUVYBP_POPLATOK = 118;

		internal const int ZMLUVYBP_POV_UCEL = 152;

		internal const int ZMLUVYBP_POZN = 125;

		internal const int ZMLUVYBP_PRAV = 128;

		internal const int ZMLUVYBP_PREDMET = 154;

		internal const int ZMLUVYBP_PRIEZVISKO = 126;

		internal const int ZMLUVYBP_RODCIS = 101;

		internal const int ZMLUVYBP_RODCIS1 = 100;

		internal const int ZMLUVYBP_SADZBA = 104;

		internal const int ZMLUVYBP_SC_NAZOV1 = 135;

		internal const int ZMLUVYBP_SC_NAZOV2 = 168;

		internal const int ZMLUVYBP_SC_NAZOV3 = 172;

		internal const int ZMLUVYBP_SC_NAZOV4 = 175;

		internal const int ZMLUVYBP_SC_RODCIS1 = 136;

		internal const int ZMLUVYBP_SPOLU = 133;

		internal const int ZMLUVYBP_SUPISNE = 103;

		internal const int ZMLUVYBP_TXTEUR = 159;

		internal const int ZMLUVYBP_UCEL = 117;

		internal const int ZMLUVYBP_UHRP_DAN = 122;

		internal const int ZMLUVYBP_UHRPOK = 131;

		internal const int ZMLUVYBP_ULAVA = 121;

		internal const int ZMLUVYBP_ULAVA_PERC = 120;

		internal const int ZMLUVYBP_VS = 111;

		internal const int ZMLUVYBP_VYMERA = 112;

		internal const int ZMLUVYBP_ZVYSP_DAN = 129;

		internal const int ZMLUVYBP_ZVYSPOK = 132;
	}
}
