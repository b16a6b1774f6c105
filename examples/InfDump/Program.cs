using System;
using System.IO;
using DORVETRO.Catalog;

namespace InfDump
{
    /// <summary>
    /// Prints the summary of the INF file given on the command line and one line per model entry.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: InfDump <file.inf>");
                return 1;
            }
            var path = Path.GetFullPath(args[0]);
            // All decorations are listed, so the host's version is not needed.
            var inf = new Inf(Path.GetFileName(path), Path.GetDirectoryName(path), Inf.OSVersionProcessingOptions.All);
            Console.Write(inf.ToString("F"));
            Console.WriteLine("Models:");
            foreach (var entry in inf)
            {
                Console.WriteLine($"\t{entry.ManufacturerId} / {entry.ModelsSection}: {entry.DeviceDescription} -> {entry.Section.Name} ({string.Join(", ", entry.CompatibleHwIds)})");
            }
            return 0;
        }
    }
}
