using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;
using PrilaRen;

namespace CaRun
{
    /// <summary>
    /// Does the wizard's part for one phase of wixca: runs wixca.dll from the folder given on the
    /// command line with that folder's installer variables (installer.json), as PayloadActions does,
    /// prints the code it returns and exits with it.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: CaRun <install|uninstall> <folder>");
                return 1;
            }
            string phase = args[0];
            string folder = Path.GetFullPath(args[1]);
            string installerVarsJson = File.ReadAllText(Path.Combine(folder, "installer.json"));
            string productVersion = (string)JObject.Parse(installerVarsJson)["Version"];
            int exitCode = CaRunner.RunPhase(folder, phase, folder, installerVarsJson, productVersion, null, null,
                Assembly.GetEntryAssembly().Location, false, 0, Path.Combine(folder, $"dorvetro.{phase}.log"), Console.WriteLine);
            Console.WriteLine($"{phase}: {exitCode}");
            return exitCode;
        }
    }
}
