// Stands in for ISSAMO (the maker's .NET library, not to be had here): the program-update module. There is no update
// server here: the check answers as a check that finds no newer version, and an update run installs nothing.
using System;
using System.IO;

namespace ISSAMO.ProgramModules
{
    internal static class Marker { }
}

namespace ISSAMO.ProgramModules.Common
{
    public class VersionCheck
    {
        /// <summary>False: no newer version of the module was found.</summary>
        public bool CheckVersion(string module, string version, string updatePath) => false;

        /// <summary>Nothing to install: the request is recorded in $DAP_DRIVES/out/run/commands.log.</summary>
        public void RunUpdate(string updateFile, string directory, int attempts, string appPath, string workDir)
        {
            File.AppendAllText(Path.Combine(VO.OutLog.Dir("run"), "commands.log"),
                DateTime.Now.ToString("s") + " update " + updateFile + " (none installed)" + Environment.NewLine);
        }
    }
}
