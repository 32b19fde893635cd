/*
 * Holds integer identifiers in two sets: the first ten constants take each value from 100 to 109
 * once, and the last five take each value from 100 to 104 once.
 */
namespace Z09_TaldaNor {
    internal static class CatalogDialogIds {
        internal const int DialogOkId = 102;
        internal const int CISELNIKDLG_BTNOPUSTIT = 103;
        internal const int CISELNIKDLG_CSPISU = 106;
        internal const int CISELNIKDLG_POPIS = 100;
        internal const int CISELNIKDLG_POPIS1 = 108;
        internal const int CISELNIKDLG_POPLATOK = 101;
        internal const int CISELNIKDLG_TXT_POPIS = 104;
        internal const int CISELNIKDLG_TXT_POPIS1 = 109;
        internal const int CISELNIKDLG_TXT_POPLATOK = 105;
        internal const int CISELNIKDLG_TXT_SPIS = 107;
        /// <summary>
        /// These values repeat those of the first set (102 is both DialogOkId and PanelDeleteId),
        /// so a value names one constant only within its own set.
        /// </summary>
        internal const int CISELNIKPNL_BTNOPUSTIT = 101;
        internal const int CISELNIKPNL_BTNPRIDAT = 103;
        internal const int CISELNIKPNL_BTNUPRAVIT = 100;
        internal const int PanelDeleteId = 102;
        internal const int CISELNIKPNL_CISELNIKLIST = 104;
    }
}
