// Part 008 (namespace Utilities) is called by the other parts under three more names: UTILDZN, UtilityFunctions and
// AssessmentUtils (qualified calls such as UTILDZN.Functions.OZT). These aliases point those names at Utilities.
// The window classes of namespace Utilities that global-namespace code names bare are served the same way.
global using UTILDZN = Utilities;
global using UtilityFunctions = Utilities;
global using AssessmentUtils = Utilities;
global using InfoPanel = Utilities.InfoPanel;
global using ProgressOkno = Utilities.ProgressOkno;
global using ProgresOkno = Utilities.ProgresOkno;
global using RtfHelp = Utilities.RtfHelp;
global using CisKoefPnl = Utilities.CisKoefPnl;
