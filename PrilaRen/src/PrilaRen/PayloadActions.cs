using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrilaRen
{
    /// <summary>
    /// The payload's actions.json: its type and the actions of each phase. Exit codes 0 and 3010
    /// let a run go on (3010 is returned at the end); any other code stops it and is returned.
    /// </summary>
    public class PayloadActions
    {
        /// <summary>
        /// Resources embedded under this prefix are the payload's files.
        /// </summary>
        private const string ResourcePrefix = "Payload/";

        public string type { get; set; }
        public PayloadActionItem[] actions { get; set; }

        public PayloadActions CloneDeep()
        {
            return JsonConvert.DeserializeObject<PayloadActions>(JsonConvert.SerializeObject(this));
        }

        /// <summary>
        /// Writes the payload files embedded in assembly to payloadDir (an existing file is kept
        /// when skipIfExists) and returns the actions of its actions.json, or null without one.
        /// </summary>
        public static PayloadActions Extract(Assembly assembly, string payloadDir, bool skipIfExists)
        {
            foreach (string name in assembly.GetManifestResourceNames().Where(n => n.StartsWith(ResourcePrefix)))
            {
                string path = Path.Combine(payloadDir, name.Substring(ResourcePrefix.Length));
                if (skipIfExists && File.Exists(path))
                    continue;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (Stream resource = assembly.GetManifestResourceStream(name))
                using (FileStream file = File.Create(path))
                {
                    resource.CopyTo(file);
                }
            }
            string actionsPath = Path.Combine(payloadDir, "actions.json");
            return File.Exists(actionsPath) ? JsonConvert.DeserializeObject<PayloadActions>(File.ReadAllText(actionsPath)) : null;
        }

        /// <summary>
        /// Removes the installed version by running this payload's uninstall actions.
        /// </summary>
        public Task<int> UninstallExisting(string productVersionInstalled, string baseDir, string workingDir, string logPath,
            Action<string> log, Action<int> processStarted, Dictionary<string, string> optionValues)
        {
            log?.Invoke($"Removing installed version {productVersionInstalled}");
            return RunAsync("uninstall", null, productVersionInstalled, baseDir, workingDir, logPath, log, processStarted, optionValues);
        }

        /// <summary>
        /// Runs items, or when null this payload's actions of the phase, in order.
        /// </summary>
        public Task<int> ExecutePhaseAsync(string phase, string baseDir, string workingDir, string logPath,
            Action<string> log, Action<int> processStarted, PayloadActionItem[] items, Dictionary<string, string> optionValues)
        {
            return RunAsync(phase, items, null, baseDir, workingDir, logPath, log, processStarted, optionValues);
        }

        private async Task<int> RunAsync(string phase, PayloadActionItem[] items, string installedVersion, string baseDir, string workingDir,
            string logPath, Action<string> log, Action<int> processStarted, Dictionary<string, string> optionValues)
        {
            items = items ?? (actions ?? new PayloadActionItem[0]).Where(a => string.Equals(a.phase, phase, StringComparison.OrdinalIgnoreCase)).ToArray();
            int result = CaRunner.SUCCESS;
            foreach (PayloadActionItem item in items)
            {
                string arguments = Regex.Replace(item.arguments ?? "", @"\$\(option\.([^)]+)\)",
                    m => optionValues != null && optionValues.TryGetValue(m.Groups[1].Value, out string value) ? value : m.Value);
                log?.Invoke($"Running {item.type} action '{item.file}' {arguments} ({phase})");
                int exitCode;
                if (item.type == "exe")
                {
                    var startInfo = new ProcessStartInfo(Path.Combine(baseDir, item.file), arguments)
                    {
                        WorkingDirectory = workingDir,
                        UseShellExecute = false
                    };
                    using (Process process = Process.Start(startInfo))
                    {
                        processStarted?.Invoke(process.Id);
                        await Task.Run(() => process.WaitForExit()).ConfigureAwait(false);
                        exitCode = process.ExitCode;
                    }
                }
                else if (item.type == "ca")
                {
                    string installerVarsJson = File.ReadAllText(Path.Combine(baseDir, item.file));
                    string productVersion = (string)JObject.Parse(installerVarsJson)["Version"];
                    string caLogPath = Path.Combine(Path.GetDirectoryName(logPath), $"dorvetro.{phase}.log");
                    exitCode = await Task.Run(() => CaRunner.RunPhase(baseDir, phase, baseDir, installerVarsJson, productVersion,
                        installedVersion, null, Assembly.GetEntryAssembly()?.Location, false, 0, caLogPath, log)).ConfigureAwait(false);
                }
                else
                {
                    log?.Invoke($"Unknown action type '{item.type}'");
                    exitCode = CaRunner.FAILURE;
                }
                log?.Invoke($"Action '{item.file}' returned {exitCode}");

                if (exitCode == CaRunner.SUCCESS_REBOOT)
                    result = exitCode;
                else if (exitCode != CaRunner.SUCCESS)
                    return exitCode;
            }
            return result;
        }
    }

    /// <summary>
    /// One action: the phase it belongs to ("install", "uninstall"; ignored for an option's
    /// actions), its type ("exe" or "ca"), its file relative to the base folder and its arguments,
    /// where $(option.Id) stands for that option's value.
    /// </summary>
    public class PayloadActionItem
    {
        public string phase { get; set; }
        public string type { get; set; }
        public string file { get; set; }
        public string arguments { get; set; }
    }
}
