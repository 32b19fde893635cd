/*
 * Provides one static entry point that hands control to EVIDPOPL.Functions.NoOpFirst.
 */
using System.IO.Compression;

namespace Poplatnik
{
    static class Module1
    {
        public static void RunInitProcs()
        {
            EVIDPOPL.Functions.NoOpFirst();
        }
    }
}
