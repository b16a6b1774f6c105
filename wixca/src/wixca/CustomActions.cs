using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace wixca
{
	public static class CustomActions
	{
		/// <summary>
		/// 3010 and 1603 are the Windows Installer codes for success needing a reboot and for
		/// install failure.
		/// </summary>
		private const int SUCCESS = 0;
		private const int SUCCESS_REBOOT = 3010;
		private const int FAILURE = 1603;

		private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

		/// <summary>
		/// Set by RunPhase; until then LogWrite only writes to the event log.
		/// </summary>
		private static string? logPath;

		/// <summary>
		/// The entry point when no Windows Installer session is around: "install" publishes the
		/// device INFs of tempDORVETRO and, unless noARP, writes the product registration;
		/// "uninstall" removes the published INFs of the registration and the registration.
		/// </summary>
		public static int RunPhase(string phase, string tempDORVETRO, string installerVarsJson, string productVersion,
			string installedVersion, string installedMetadata, string bootstrapName, bool noARP, int productState, string logPath)
		{
			CustomActions.logPath = logPath;
			LogWrite($"RunPhase '{phase}': version {productVersion}, installed {installedVersion}, state {productState}", EventLogEntryType.Information);
			InstallerJson vars = JsonConvert.DeserializeObject<InstallerJson>(installerVarsJson);
			// Install and uninstall both derive this key from the bundle upgrade code, so they
			// must agree on it.
			string registrationKey = UninstallKey + @"\" + vars.UpgradeCodeBundle;
			bool reboot = false;

			if (phase == "install")
			{
				var mapping = new InfMapping();
				// A null Devices list publishes nothing, but the registration is still written.
				foreach (InstallerDeviceJson device in vars.Devices ?? new InstallerDeviceJson[0])
				{
					string inf = Path.Combine(tempDORVETRO, device.Inf);
					// Returns before the registration is written, so no mapping is stored for INFs
					// published earlier in this loop.
					if (!File.Exists(inf))
					{
						LogWrite($"INF not found: '{inf}'", EventLogEntryType.Error);
						return FAILURE;
					}
					int exitCode = PnpUtil($"/add-driver \"{inf}\" /install", out string output);
					// Success also requires a Published Name line; that name is what uninstall
					// later passes to /delete-driver.
					Match published = Regex.Match(output, @"Published Name:\s*(\S+)");
					if ((exitCode != SUCCESS && exitCode != SUCCESS_REBOOT) || !published.Success)
						return FAILURE;
					// One reboot-required result makes the whole phase return 3010.
					reboot |= exitCode == SUCCESS_REBOOT;
					mapping.Items.Add(new InfMappingItem { originalInf = Path.GetFileName(inf), publishedInf = published.Groups[1].Value });
				}

				if (!noARP)
				{
					string version = string.IsNullOrEmpty(productVersion) ? vars.Version : productVersion;
					using (RegistryKey key = Registry.LocalMachine.CreateSubKey(registrationKey))
					{
						key.SetValue("BundleUpgradeCode", new[] { vars.UpgradeCodeBundle }, RegistryValueKind.MultiString);
						key.SetValue("BundleVersion", version);
						key.SetValue("DisplayName", vars.ProductName ?? "");
						key.SetValue("DisplayVersion", version);
						key.SetValue("UninstallString", $"\"{bootstrapName}\" /uninstall");
						// This JSON is the only record uninstall uses to find what to delete.
						key.SetValue("InfMapping", JsonConvert.SerializeObject(mapping));
					}
					LogWrite($"Registration written: {registrationKey}", EventLogEntryType.Information);
				}
			}
			else if (phase == "uninstall")
			{
				string? mappingJson;
				using (RegistryKey? key = Registry.LocalMachine.OpenSubKey(registrationKey))
					mappingJson = key?.GetValue("InfMapping") as string;
				// With no key or no InfMapping value nothing is deleted and the key is left in
				// place.
				var mapping = mappingJson == null ? new InfMapping() : JsonConvert.DeserializeObject<InfMapping>(mappingJson);
				foreach (InfMappingItem item in mapping.Items)
				{
					int exitCode = PnpUtil($"/delete-driver {item.publishedInf} /uninstall", out _);
					// Returning here leaves the registration and its mapping in place.
					if (exitCode != SUCCESS && exitCode != SUCCESS_REBOOT)
						return FAILURE;
					reboot |= exitCode == SUCCESS_REBOOT;
				}
				if (mappingJson != null)
				{
					Registry.LocalMachine.DeleteSubKeyTree(registrationKey);
					LogWrite($"Registration removed: {registrationKey}", EventLogEntryType.Information);
				}
			}
			else
			{
				LogWrite($"Unknown phase '{phase}'", EventLogEntryType.Error);
				return FAILURE;
			}
			return reboot ? SUCCESS_REBOOT : SUCCESS;
		}

		/// <summary>
		/// Output is read to the end before WaitForExit, since waiting first can block once the
		/// redirected pipe fills.
		/// </summary>
		private static int PnpUtil(string arguments, out string output)
		{
			var startInfo = new ProcessStartInfo("pnputil", arguments) { UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true };
			using (Process process = Process.Start(startInfo))
			{
				output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				LogWrite($"pnputil {arguments} returned {process.ExitCode}:{Environment.NewLine}{output}", EventLogEntryType.Information);
				return process.ExitCode;
			}
		}

		/// <summary>
		/// Appends the message to the running phase's log file and writes it to the DORVETRO event
		/// log. A failing event log does not make the caller fail.
		/// </summary>
		public static void LogWrite(string message, EventLogEntryType type)
		{
			// A failing file write is not caught and reaches the caller.
			if (!string.IsNullOrEmpty(logPath))
				File.AppendAllText(logPath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {type}: {message}{Environment.NewLine}");
			try
			{
				EventLogger.WriteEntry("wixca", message, type);
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Event log not written: " + ex.Message);
			}
		}
	}
}
