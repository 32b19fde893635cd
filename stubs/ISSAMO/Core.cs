// Stands in for ISSAMO (the maker's .NET library, not to be had here): ISSAMO.Core's configuration and print folders,
// and the type-extension wrappers the parts call. The print folders lie under the data folder, $DAP_DRIVES/out/print.
using System;
using System.Globalization;
using System.IO;

namespace ISSAMO.Core
{
    public sealed class Configuration
    {
        public static readonly Configuration Instance = new Configuration();
        /// <summary>The folder for print work files and logs.</summary>
        public string PrintTemp => VO.OutLog.Dir("print");
    }
}

namespace ISSAMO.Core.IO
{
    public static class FileSystem
    {
        static string Root => Path.Combine(ISSAMO.Core.Configuration.Instance.PrintTemp, "jobs");

        /// <summary>Removes the print folders of earlier runs.</summary>
        public static void CleanPrintDirectories()
        {
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
        }

        /// <summary>Empties the root print folder of loose files.</summary>
        public static void ClearPrintDirectory()
        {
            foreach (var f in Directory.GetFiles(ISSAMO.Core.Configuration.Instance.PrintTemp, "*.htm*")) File.Delete(f);
        }

        /// <summary>A new empty folder for one printed document.</summary>
        public static string GetNewPrintDirectory()
        {
            var d = Path.Combine(Root, DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Guid.NewGuid().ToString("N").Substring(0, 6));
            Directory.CreateDirectory(d);
            return d;
        }

        /// <summary>Opening a file in its program: recorded in $DAP_DRIVES/out/run/commands.log, not run.</summary>
        public static void OpenFile(string path) { File.AppendAllText(Path.Combine(VO.OutLog.Dir("run"), "commands.log"), DateTime.Now.ToString("s") + " open " + path + Environment.NewLine); }
    }
}

namespace ISSAMO.TypeExtensions
{
    internal static class Marker { }
}

namespace ISSAMO.TypeExtensions.StaticWrappers
{
    public static class DateTimeExtensionsWrapper
    {
        public static string ToDateAndTimeString(DateTime value, IFormatProvider provider)
            => value.ToString("dd.MM.yyyy HH:mm:ss", provider ?? CultureInfo.InvariantCulture);
    }

    public static class StringExtensionsWrapper
    {
        /// <summary>The text with each line break (CR LF, CR or LF) as one space.</summary>
        public static string LineBreakCharactersToSpaces(string value)
            => value == null ? null : value.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');

        /// <summary>A VO logical kept as text (".T.", "T", "Y", "A", "1", "true") as a bool.</summary>
        public static bool ToBoolCAVOLegacy3(string value)
        {
            var v = (value ?? "").Trim().Trim('.').ToUpperInvariant();
            return v == "T" || v == "Y" || v == "A" || v == "1" || v == "TRUE" || v == "ANO";
        }
    }

    public static class ObjectExtensionsWrapper
    {
        public static int ConvertToInt32Value(object value)
        {
            if (value == null) return 0;
            int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture).Trim(), out var n);
            return n;
        }
    }
}
