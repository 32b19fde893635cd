using System.Runtime.CompilerServices;
using System.Windows.Forms;
using XSharp;
using XSharp.VO;
namespace Z09_TaldaNor
{
	internal static class RemovalControlIds
	{
		internal const int ODTAH_AKTDO = 113;

		internal const int ODTAH_AKTOD = 105;

		internal const int ODTAH_BTNEDIT = 160;

		internal const int ODTAH_BTNEXPORT = 153;

		internal const int ODTAH_BTNVYTVORSPLATKU1 = 170;

		internal const int ODTAH_DRUH = 123;

		internal const int ODTAH_EP_DAN = 157;

		internal const int ODTAH_ESPOLU = 155;

		internal const int ODTAH_EUHRP_DAN = 156;

		internal const int ODTAH_EVC = 111;

		internal const int ODTAH_EVC1 = 100;

		internal const int ODTAH_FIXEDTEXT15 = 144;

		internal const int ODTAH_FIXEDTEXT16 = 145;

		internal const int ODTAH_FIXEDTEXT17 = 158;

		internal const int ODTAH_FIXEDTEXT18 = 161;

		internal const int ODTAH_FIXEDTEXT19 = 165;

		internal const int ODTAH_FIXEDTEXT20 = 172;

		internal const int ODTAH_FIXEDTEXT26 = 134;

		internal const int ODTAH_FIXEDTEXT33 = 137;

		internal const int ODTAH_FIXEDTEXT34 = 139;

		internal const int ODTAH_FIXEDTEXT35 = 140;

		internal const int ODTAH_FIXEDTEXT36 = 141;

		internal const int ODTAH_FIXEDTEXT38 = 163;

		internal const int ODTAH_FIXEDTEXT39 = 142;

		internal const int ODTAH_FIXEDTEXT42 = 162;

		internal const int ODTAH_FIXEDTEXT43 = 164;

		internal const int ODTAH_FIXEDTEXT44 = 166;

		internal const int ODTAH_FIXEDTEXT49 = 148;

		internal const int ODTAH_FIXEDTEXT50 = 150;

		internal const int ODTAH_FIXEDTEXT51 = 151;

		internal const int ODTAH_FIXEDTEXT52 = 171;

		internal const int ODTAH_GROUPBOX13 = 138;

		internal const int ODTAH_GROUPBOX16 = 143;

		internal const int ODTAH_GROUPBOX18 = 167;

		internal const int ODTAH_GROUPBOX19 = 168;

		internal const int ODTAH_GROUPBOX6 = 147;

		internal const int ODTAH_GROUPBOX9 = 146;

		internal const int ODTAH_CHK_NEURCITO = 109;

		internal const int ODTAH_KATASTER = 112;

		internal const int ODTAH_KOREKCIA = 149;

		internal const int ODTAH_KS = 127;

		internal const int ODTAH_NAZOV = 121;

		internal const int ODTAH_P_DAN = 117;

		internal const int ODTAH_PARCCISLO = 103;

		internal const int ODTAH_PLATNDO = 107;

		internal const int ODTAH_PLATNOD = 106;

		internal const int ODTAH_POCET_ROK = 110;

		internal const int ODTAH_POKUTY = 130;

		internal const int ODTAH_POPIS = 122;

		internal const int ODTAH_POPLATOK = 114;

		internal const int ODTAH_POV_UCEL = 152;

		internal const int ODTAH_POZN = 124;

		internal const int ODTAH_PRAV = 128;

		internal const int ODTAH_PREDMET = 154;

		internal const int ODTAH_PRIEZVISKO = 125;

		internal const int ODTAH_RODCIS = 102;

		internal const int ODTAH_RODCIS1 = 101;

		internal const int ODTAH_SADZBA = 108;

		internal const int ODTAH_SC_NAZOV1 = 135;

		internal const int ODTAH_SC_NAZOV2 = 169;

		internal const int ODTAH_SC_RODCIS1 = 136;

		internal const int ODTAH_SPOLU = 133;

		internal const int ODTAH_SUPISNE = 104;

		internal const int ODTAH_TXTEUR = 159;

		internal const int ODTAH_UCEL = 115;

		internal const int ODTAH_UHRP_DAN = 120;

		internal const int ODTAH_UHRPOK = 131;

		internal const int ODTAH_ULAVA = 119;

		internal const int ODTAH_ULAVA_PERC = 118;

		internal const int ODTAH_VS = 126;

		internal const int ODTAH_VYMERA = 116;

		internal const int ODTAH_ZVYSP_DAN = 129;

		internal const int ODTAH_ZVYSPOK = 132;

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
	}
}
