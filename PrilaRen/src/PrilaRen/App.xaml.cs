using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using Newtonsoft.Json;
using PrilaRen.Localization;

namespace PrilaRen
{
    /// <summary>
    /// Starts the wizard: PrilaRen.exe [/uninstall] [/silent] [culture].
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Success values are taken from CaRunner; the failure codes are fixed here.
        /// </summary>
        public const int INSTALLER_SUCCESS = CaRunner.SUCCESS;
        public const int INSTALLER_SUCCESS_REBOOT = CaRunner.SUCCESS_REBOOT;
        public const int INSTALLER_USER_CANCEL = 1602;
        public const int INSTALLER_FAILURE_SAMEVERSION = 1701;
        public const int INSTALLER_FAILURE_DOWNGRADE = 1702;
        public const int INSTALLER_FAILURE_EXTRACT = 1703;
        public const int INSTALLER_FAILURE_ACCESSDENIED = 1704;

        /// <summary>
        /// Computed once at type load from the current user's temp folder.
        /// </summary>
        public static string InstallerTempDir { get; } = Path.Combine(Path.GetTempPath(), "DORVETRO");
        public static string InstallerPayloadDir { get; } = Path.Combine(InstallerTempDir, "Payload");
        /// <summary>
        /// Opened with FileMode.Append, so one file collects the lines of several runs.
        /// </summary>
        public static string LogPathApp { get; } = Path.Combine(Path.GetTempPath(), "dorvetro.log");
        public static string LogPathHtml { get; } = Path.Combine(Path.GetTempPath(), "dorvetro.log.html");

        /// <summary>
        /// The main log; synchronized, as worker threads write to it too.
        /// </summary>
        public static TextWriter Logger { get; private set; }
        public static bool Silent { get; private set; }
        public static TimeSpan StartTime { get; set; }
        public static InstallerMetadataConfig InstallerMetadataFromEmbedded { get; private set; }
        public static PayloadActions PayloadActionsFromEmbedded { get; set; }

        /// <summary>
        /// The log opens before localization and metadata load, and SafeLog drops messages until it
        /// does.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Only the time of day is kept; the date is dropped.
            StartTime = DateTime.Now.TimeOfDay;
            Silent = GetParamFlag(e.Args, "silent");
            // The first argument without a leading "/" is taken as the culture; null when there is
            // none.
            string cultureParam = e.Args.FirstOrDefault(a => !a.StartsWith("/"));

            // FileShare.ReadWrite lets other readers, such as the HTML export, open the log while
            // it is held here.
            var stream = new FileStream(LogPathApp, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            // The synchronized wrapper serializes writes from worker threads, and AutoFlush sends
            // each line to disk at once.
            Logger = TextWriter.Synchronized(new StreamWriter(stream) { AutoFlush = true });
            Logger.WriteLine($"{DateTime.Now} Setup started: {string.Join(" ", e.Args)}");

            LocalizationManager.Load(CultureInfo.CurrentUICulture.Name, cultureParam);

            // A missing resource gives a null stream, which makes the StreamReader constructor
            // throw and ends startup.
            using (Stream metadata = Assembly.GetExecutingAssembly().GetManifestResourceStream("PrilaRen.InstallerMetadata.json"))
            using (StreamReader reader = new StreamReader(metadata))
            {
                InstallerMetadataFromEmbedded = JsonConvert.DeserializeObject<InstallerMetadataConfig>(reader.ReadToEnd());
            }

            MainWindow = new MainWindow(e.Args);
            MainWindow.Show();
        }

        /// <summary>
        /// True when args hold /name (or -name), in any case.
        /// </summary>
        public static bool GetParamFlag(string[] args, string name)
        {
            // The prefix is a single character: "/silent" and "-SILENT" match, "--silent" does
            // not. A bare "/" leaves an empty name that matches no non-empty flag.
            return args.Any(a => (a.StartsWith("/") || a.StartsWith("-")) && string.Equals(a.Substring(1), name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Writes to the main log; a failing log never stops the caller.
        /// </summary>
        public static void SafeLog(string message)
        {
            try
            {
                // Logger is null before OnStartup sets it; such messages are dropped.
                Logger?.WriteLine(message);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns 0 when the installer temp folder can be written, else INSTALLER_FAILURE_ACCESSDENIED.
        /// </summary>
        public static int TestInstallerTempAccess()
        {
            try
            {
                // Does nothing if the folder exists already.
                Directory.CreateDirectory(InstallerTempDir);
                // A random name keeps an existing file from being overwritten; writing and
                // deleting test both rights.
                string probe = Path.Combine(InstallerTempDir, Path.GetRandomFileName());
                File.WriteAllText(probe, "");
                File.Delete(probe);
                return INSTALLER_SUCCESS;
            }
            catch (Exception ex)
            {
                SafeLog($"No write access to '{InstallerTempDir}': {ex.Message}");
                return INSTALLER_FAILURE_ACCESSDENIED;
            }
        }

        /// <summary>
        /// Extracts the embedded payload to InstallerPayloadDir under dir and returns its actions.
        /// </summary>
        public static PayloadActions ExtractEmbeddedPayload(string dir, bool skipIfExists)
        {
            SafeLog($"Extracting payload to '{InstallerPayloadDir}'");
            // The target is the Payload folder name joined to dir, so it equals
            // InstallerPayloadDir only when dir is InstallerTempDir.
            return PayloadActions.Extract(Assembly.GetExecutingAssembly(), Path.Combine(dir, Path.GetFileName(InstallerPayloadDir)), skipIfExists);
        }

        /// <summary>
        /// Runs the actions of the selected options through the payload's action engine.
        /// </summary>
        public static Task<int> ExecuteOptionsAsync(InstallerOption[] options, string baseDir, string logPath,
            Dictionary<string, string> optionValues, Action<int> processStarted)
        {
            // Options without actions are skipped; the options' order and their actions' order are
            // kept. No actions gives an empty array.
            PayloadActionItem[] items = options.Where(o => o.Actions != null).SelectMany(o => o.Actions).ToArray();
            // A new PayloadActions runs this, not PayloadActionsFromEmbedded.
            return new PayloadActions().ExecutePhaseAsync("install", baseDir, baseDir, logPath, SafeLog, processStarted, items, optionValues);
        }

        /// <summary>
        /// Exports the main log and the phase logs beside it to LogPathHtml, which the pages' log
        /// links open.
        /// </summary>
        public static void WriteLogLinks(int exitCode, InstallerMetadataConfig metadata)
        {
            try
            {
                SafeLog($"Exit code: {exitCode}");
                string logDir = Path.GetDirectoryName(LogPathApp);
                // File.Create overwrites any earlier color config at this path.
                string colorConfigPath = Path.Combine(logDir, "LogColorConfig.json");
                using (Stream colors = Assembly.GetExecutingAssembly().GetManifestResourceStream("PrilaRen.LogColorConfig.json"))
                using (FileStream file = File.Create(colorConfigPath))
                {
                    colors.CopyTo(file);
                }
                // Only logs that exist are exported; missing phase logs are skipped.
                var logs = new[] { LogPathApp, Path.Combine(logDir, "dorvetro.install.log"), Path.Combine(logDir, "dorvetro.uninstall.log") };
                var exporter = new Utils.LogHtmlExporter(logs.Where(File.Exists), colorConfigPath);
                // The title falls back to the localized "Title" when metadata or its title is
                // null; e.g. "Setup", "2.0" and exit 1602 give "Setup 2.0 (1602)".
                exporter.Export($"{metadata?.InstallerTitle ?? LocalizationManager.Get("Title")} {metadata?.Version} ({exitCode})", LogPathHtml);
            }
            catch (Exception ex)
            {
                // Failures here are logged and never rethrown.
                SafeLog("Writing the HTML log failed: " + ex.Message);
            }
        }
    }
}
