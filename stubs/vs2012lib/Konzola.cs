// Stands in for vs2012lib (the maker's .NET helper library, not to be had here): Konzola, its console trace log,
// and the CAVO helpers. The trace goes to standard error, as a console would show it.
using System;

namespace vs2012lib
{
    public static class Konzola
    {
        /// <summary>Whether the console is shown (developer mode); the trace is written either way.</summary>
        public static bool Zobrazena { get; set; }
        public static void WriteBeginningLine(string place) { Console.Error.WriteLine("> " + place); }
        public static void WriteLine(string place, string text, params object[] args)
        {
            Console.Error.WriteLine("  " + place + ": " + (args == null || args.Length == 0 ? text : string.Format(text, args)));
        }
        public static void WriteEndLine(string place) { Console.Error.WriteLine("< " + place); }
    }
}

namespace vs2012lib.CAVO
{
    public sealed class Helpers
    {
        public static readonly Helpers Instance = new Helpers();
        public string LineBreak => "\r\n";
        public string DoubleLineBreak => "\r\n\r\n";
    }
}
