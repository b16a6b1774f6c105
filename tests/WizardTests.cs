using System;
using System.Collections.Generic;
using System.IO;
using System.CodeDom.Compiler;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.CSharp;
using Microsoft.Win32;
using PrilaRen;
using Utils;
using Xunit;

namespace Installer.Tests
{
	public class WizardTests
	{
		private static PayloadActionItem Exe(string phase, string arguments) =>
			new PayloadActionItem { phase = phase, type = "exe", file = "run.sh", arguments = arguments };

		[Fact]
		public async Task ActionEngine_RunsTheActionsOfThePhase_WithOptionValuesAndExitCodes()
		{
			string dir = TestSupport.NewTempDir();
			// Appends its arguments to args.txt in the working folder and exits with the first
			// argument.
			TestSupport.WriteScript(Path.Combine(dir, "run.sh"), "echo \"$@\" >> args.txt\nexit $1");
			// Unix exit codes stop at 255, so 3010 comes from a ca action whose wixca.dll (its own
			// assembly name, so the loaded wixca is not reused) returns it.
			var compiled = new CSharpCodeProvider().CompileAssemblyFromSource(
				new CompilerParameters { OutputAssembly = Path.Combine(dir, "reboot.dll") },
				"namespace wixca { public static class CustomActions { public static int RunPhase(string phase, string temp, string vars, string version, " +
				"string installed, string metadata, string bootstrap, bool noARP, int state, string log) { System.IO.File.AppendAllText(temp + \"/args.txt\", phase + \"\\n\"); return 3010; } } }");
			Assert.False(compiled.Errors.HasErrors);
			// The ca action loads wixca.dll from the folder, so the ten-parameter RunPhase
			// signature must match.
			File.Move(Path.Combine(dir, "reboot.dll"), Path.Combine(dir, "wixca.dll"));
			// A ca action's file is the vars JSON passed to RunPhase.
			File.WriteAllText(Path.Combine(dir, "vars.json"), "{ \"Version\": \"2.0\" }");
			var pa = new PayloadActions
			{
				type = "general",
				actions = new[]
				{
					Exe("install", "0 $(option.Dir)"), Exe("uninstall", "5"),
					new PayloadActionItem { phase = "install", type = "ca", file = "vars.json" }, Exe("install", "0 $(option.None)")
				}
			};
			var pids = new List<int>();
			var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { ["dir"] = "/opt/app" };

			// Runs on a deep copy; pa is used again below.
			int exitCode = await pa.CloneDeep().ExecutePhaseAsync("install", dir, dir, Path.Combine(dir, "main.log"), null, pids.Add, null, options);

			// 3010 did not stop the phase (the last exe still ran), and the later exit 0 does not
			// replace it.
			Assert.Equal(3010, exitCode);
			Assert.Equal(new[] { "0 /opt/app", "install", "0 $(option.None)" }, File.ReadAllLines(Path.Combine(dir, "args.txt")));
			// Only the two install exe actions start processes; the ca action runs in-process.
			Assert.Equal(2, pids.Count);

			// Runs only the uninstall-phase actions, whose exit code 5 comes back.
			Assert.Equal(5, await pa.UninstallExisting("0.9", dir, dir, Path.Combine(dir, "main.log"), null, null, null));
			var failing = new[] { Exe("install", "7"), Exe("install", "0") };
			// An explicit list replaces pa.actions, and exit 7 stops the phase before the second
			// action.
			Assert.Equal(7, await pa.ExecutePhaseAsync("install", dir, dir, Path.Combine(dir, "main.log"), null, null, failing, null));
			// 3 install lines, plus "5" and "7": the exe after the failure never ran.
			Assert.Equal(5, File.ReadAllLines(Path.Combine(dir, "args.txt")).Length);
		}

		[Fact]
		public void Product_ReadsTheInstallStateFromTheUninstallEntries()
		{
			const string code = "{11111111-2222-3333-4444-555555555555}";
			string key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + code;
			using (RegistryKey entry = Registry.LocalMachine.CreateSubKey(key))
			{
				entry.SetValue("BundleUpgradeCode", new[] { code }, RegistryValueKind.MultiString);
				entry.SetValue("BundleVersion", "1.2.3.4");
			}
			try
			{
				// An unknown code clears every flag and the version, so earlier state does not
				// carry over.
				Product.GetInstallState("{00000000-0000-0000-0000-000000000000}", "1.2.3.4", false);
				Assert.Null(Product.InstalledBundleVersion);
				Assert.False(Product.IsInstalled || Product.UpgradeAvailable || Product.SameMajMinRevVersion || Product.DowngradeMajMinRevVersion);

				var cases = new[]
				{
					// version to install, upgrade available, same major/minor/revision, downgrade
					("1.2.3.4", false, true, false),
					("1.2.9.4", true, true, false),
					("1.1.0.0", true, false, true),
					("2.0.0.0", true, false, false),
				};
				foreach (var (version, upgrade, same, downgrade) in cases)
				{
					// The upgrade code is matched regardless of case.
					Product.GetInstallState(code.ToLowerInvariant(), version, false);
					Assert.Equal("1.2.3.4", Product.InstalledBundleVersion);
					Assert.True(Product.IsInstalled);
					Assert.Equal((upgrade, same, downgrade), (Product.UpgradeAvailable, Product.SameMajMinRevVersion, Product.DowngradeMajMinRevVersion));
				}
			}
			finally
			{
				Registry.LocalMachine.DeleteSubKeyTree(key);
			}
		}

		[Fact]
		public void CaRunner_FailurePaths()
		{
			var log = new List<string>();
			string dir = TestSupport.NewTempDir();
			// A missing logic folder, a folder without wixca.dll, a wixca.dll without RunPhase,
			// and bad vars JSON all return FAILURE and log instead of throwing.
			Assert.Equal(CaRunner.FAILURE, CaRunner.RunPhase(Path.Combine(dir, "none"), "install", dir, "{}", "1.0", null, null, "setup.exe", false, 0, null, log.Add));
			Assert.Equal(CaRunner.FAILURE, CaRunner.RunPhase(dir, "install", dir, "{}", "1.0", null, null, "setup.exe", false, 0, null, log.Add));
			Assert.Contains("wixca.dll not found", log.Last());

			File.Copy(typeof(Newtonsoft.Json.JsonConvert).Assembly.Location, Path.Combine(dir, "wixca.dll"));
			Assert.Equal(CaRunner.FAILURE, CaRunner.RunPhase(dir, "install", dir, "{}", "1.0", null, null, "setup.exe", false, 0, null, log.Add));
			Assert.Contains("RunPhase(...) not found", log.Last());

			string logic = TestSupport.NewTempDir();
			File.Copy(typeof(wixca.CustomActions).Assembly.Location, Path.Combine(logic, "wixca.dll"));
			Assert.Equal(CaRunner.FAILURE, CaRunner.RunPhase(logic, "install", dir, "not json", "1.0", null, null, "setup.exe", false, 0, null, log.Add));
			Assert.Contains("exception", log.Last());
		}

		[Fact]
		public void LogHtmlExporter_OrdersFilesNamesTabsAndColours()
		{
			string dir = TestSupport.NewTempDir();
			File.WriteAllText(Path.Combine(dir, "dorvetro.install.log"), "pnputil returned 0\n");
			File.WriteAllText(Path.Combine(dir, "notes.txt"), "plain\n");
			File.WriteAllText(Path.Combine(dir, "dorvetro.log"), "Install failed <here>\n");
			string colors = Path.Combine(dir, "colors.json");
			File.WriteAllText(colors, "{ \"WordColors\": { \"failed\": \"red\" }, \"LineRules\": [ { \"Expression\": \"failed\", \"Color\": \"#500\" } ] }");
			string html = Path.Combine(dir, "log.html");

			// GetFiles returns the files in no set order; the export still puts the main log
			// first, the install log second, and others as numbered tabs.
			new LogHtmlExporter(Directory.GetFiles(dir, "*.*").Where(f => !f.EndsWith(".json")), colors).Export("Setup <1.0>", html);

			string text = File.ReadAllText(html);
			int main = text.IndexOf(">Main Log<"), install = text.IndexOf(">DORVETRO Install Log<"), other = text.IndexOf(">Tab 3<");
			Assert.True(main > 0 && main < install && install < other, text);
			Assert.Contains("<title>Setup &lt;1.0&gt;</title>", text);
			// Title and text are HTML-escaped; WordColors wraps each matching word, and LineRules
			// sets the line background.
			Assert.Contains("<div class='line' style='background:#500;'>Install <span style='color:red;'>failed</span> &lt;here&gt;</div>", text);
			// A line that matches no rule gets a transparent background.
			Assert.Contains("<div class='line' style='background:transparent;'>pnputil returned 0</div>", text);
		}

		[Fact]
		public void AuthenticodeSignatures_ReadTheSignerDigestAndNestedSignature()
		{
			string dir = TestSupport.NewTempDir();
			File.Copy(typeof(WixToolset.Dtf.WindowsInstaller.Session).Assembly.Location, Path.Combine(dir, "plain.dll"));
			TestSupport.WriteScript(Path.Combine(dir, "sign.sh"), "set -e; cd \"$(dirname \"$0\")\"\n" +
				"openssl req -x509 -newkey rsa:2048 -nodes -days 1 -keyout outer.key -out outer.pem -subj '/CN=Outer Signer' 2>/dev/null\n" +
				"openssl req -x509 -newkey rsa:2048 -nodes -days 1 -keyout nested.key -out nested.pem -subj '/CN=Nested Signer' 2>/dev/null\n" +
				"osslsigncode sign -certs outer.pem -key outer.key -h sha1 -in plain.dll -out signed.dll\n" +
				"osslsigncode sign -nest -certs nested.pem -key nested.key -h sha256 -in signed.dll -out nested.dll");
			var sign = System.Diagnostics.Process.Start(Path.Combine(dir, "sign.sh"));
			sign.WaitForExit();
			Assert.Equal(0, sign.ExitCode);

			// The nested signature hangs off the single outer entry rather than being a second
			// list item.
			WinUtils.AuthenticodeSignatureInfo signature = Assert.Single(WinUtils.AuthenticodeSignatureEx.GetAuthenticodeSignatures(Path.Combine(dir, "nested.dll")));
			Assert.Equal("CN=Outer Signer", signature.SignerCertificate.Subject);
			Assert.Equal("sha1", signature.DigestAlgorithm);
			// Neither signing step adds a timestamp.
			Assert.Empty(signature.TimeStamps);
			Assert.Equal("CN=Nested Signer", signature.NestedSignature.SignerCertificate.Subject);
			Assert.Equal("sha256", signature.NestedSignature.DigestAlgorithm);
			// An unsigned file gives null, not an empty list.
			Assert.Null(WinUtils.AuthenticodeSignatureEx.GetAuthenticodeSignatures(Path.Combine(dir, "plain.dll")));
		}

		[Fact]
		public void UIConfig_LoadsTheEmbeddedSettings()
		{
			UIConfig config = UIConfig.Load();
			Assert.Equal("en", config.languageDefault);
			Assert.Contains("en", config.languages);
			Assert.True(config.windowWidth > 0);
		}
	}
}
