// The part Global (missing from the first commit): the object globals: the shell and the other long-lived windows, the two SQL connections, servers, brushes.
// Each is typed by its use in the parts; the initial value is VO's (NULL_STRING as "", NIL, FALSE, 0) unless the code implies another.
using XSharp;
#if PART008
using Utilities;   // InfoPanel
#endif

namespace Global
{
    public static partial class Functions
    {
        public static dynamic dbevidpopl;
        public static VO.SQLSelect dbtlac;
        public static dynamic G_oApp;
        public static dynamic G_oDocs;
        public static dynamic G_oVzor;
        public static VO.Dimension G_POPL_SIZE = new VO.Dimension(1000, 700);   // size of the fee windows
        public static object oAktualneOkno;
        public static VO.Brush oBLUE_BACK;
        public static VO.Brush oGREEN_BACK;
        public static VO.Window oInfoKataster;
        public static VO.ListView oListWindow;
        public static VO.DataDialog oMainWindow;
        public static VO.Brush oRED_BACK;
        public static VO.SQLConnection oSpojenie;
        public static VO.SQLConnection oSpojenie1;
        public static VO.SQLSelect ZostavaPointer;

#if PART001
        public static InfOznam oInfoOkno;
#endif

#if PART003
        public static EvidOkno oEvidOkno;
        public static EvidOknoBr oEvidOknoBr;
        public static WinVymer oVymerOkno;
#endif

#if PART008
        public static HodinyOkno oHodinyOkno;
        public static InfoPanel oInfoPanel;
        public static ShellOkno oShellOkno;
#endif
    }
}
