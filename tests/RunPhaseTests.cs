extern alias wixca;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using PrilaRen;
using Xunit;
using wixca::MMDeviceInterop;
using static wixca::MMDeviceInterop.MMDeviceInteropNative;

namespace Installer.Tests
{
	/// <summary>
	/// xUnit makes a fresh instance per test; the constructor puts stubs/ first on PATH and sends
	/// the stub store to a temp folder, and Dispose undoes both.
	/// </summary>
	public class RunPhaseTests : IDisposable
	{
		private readonly string store = TestSupport.NewTempDir();
		private readonly string originalPath = Environment.GetEnvironmentVariable("PATH");

		public RunPhaseTests()
		{
			Environment.SetEnvironmentVariable("PATH", Path.Combine(TestSupport.RepoRoot, "stubs") + Path.PathSeparator + originalPath);
			Environment.SetEnvironmentVariable("PNPUTIL_STORE", store);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("PATH", originalPath);
			Environment.SetEnvironmentVariable("PNPUTIL_STORE", null);
		}

		/// <summary>
		/// The vars JSON the custom action reads: product, version, bundle upgrade code, and one
		/// APO device per INF.
		/// </summary>
		private static string Vars(string code, params string[] infs) =>
			new JObject { ["ProductName"] = "Spatial Audio", ["Version"] = "2.1.0.0", ["UpgradeCodeBundle"] = code,
				["Devices"] = new JArray(infs.Select(inf => new JObject { ["Type"] = "APO", ["Inf"] = inf })) }.ToString();

		[Fact]
		public void InstallThenUninstall_PublishesAndRemovesInfsAndRegistration()
		{
			const string code = "{AAAAAAAA-0000-0000-0000-000000000001}";
			string logic = TestSupport.NewTempDir();
			File.Copy(typeof(wixca::wixca.CustomActions).Assembly.Location, Path.Combine(logic, "wixca.dll"));
			File.WriteAllText(Path.Combine(logic, "apo.inf"), "[Version]\n");
			File.WriteAllText(Path.Combine(logic, "ext.inf"), "[Version]\n");
			string log = Path.Combine(logic, "dorvetro.install.log");
			string vars = Vars(code, "apo.inf", "ext.inf");

			Assert.Equal(CaRunner.SUCCESS, CaRunner.RunPhase(logic, "install", logic, vars, "2.1.0.0", null, null, "/x/setup.exe", false, 0, log, null));
			// Published names follow device order: apo.inf gets oem0.inf and ext.inf gets
			// oem1.inf.
			Assert.Equal(new[] { "oem0.inf", "oem1.inf" }, Directory.GetFiles(store).Select(Path.GetFileName).OrderBy(n => n));
			Product.GetInstallState(code, "2.0.0.0", false);
			Assert.Equal("2.1.0.0", Product.InstalledBundleVersion);
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + code))
			{
				// The bootstrap path is quoted and /uninstall is appended.
				Assert.Equal("\"/x/setup.exe\" /uninstall", key.GetValue("UninstallString"));
				// InfMapping records each original INF with its published name.
				Assert.Contains("\"originalInf\":\"ext.inf\",\"publishedInf\":\"oem1.inf\"", (string)key.GetValue("InfMapping"));
			}
			Assert.Contains("Published Name", File.ReadAllText(log));

			Assert.Equal(CaRunner.SUCCESS, CaRunner.RunPhase(logic, "uninstall", logic, vars, "2.1.0.0", null, null, "/x/setup.exe", false, 0, log, null));
			// Uninstall removes both published INFs and the uninstall entry.
			Assert.Empty(Directory.GetFiles(store));
			Product.GetInstallState(code, "2.0.0.0", false);
			Assert.False(Product.IsInstalled);
		}

		[Fact]
		public void NoArpMissingInfAndUnknownPhase()
		{
			const string code = "{AAAAAAAA-0000-0000-0000-000000000002}";
			string dir = TestSupport.NewTempDir();
			File.WriteAllText(Path.Combine(dir, "apo.inf"), "[Version]\n");
			string log = Path.Combine(dir, "phase.log");

			// With noARP true the INF is still published, but no uninstall entry is written, so
			// the product reads as not installed.
			Assert.Equal(0, wixca::wixca.CustomActions.RunPhase("install", dir, Vars(code, "apo.inf"), null, null, null, "setup.exe", true, 0, log));
			Assert.Single(Directory.GetFiles(store));
			Product.GetInstallState(code, "2.1.0.0", false);
			Assert.False(Product.IsInstalled);

			// A missing INF and an unknown phase both return 1603.
			Assert.Equal(1603, wixca::wixca.CustomActions.RunPhase("install", dir, Vars(code, "missing.inf"), null, null, null, "setup.exe", false, 0, log));
			Assert.Equal(1603, wixca::wixca.CustomActions.RunPhase("repair", dir, Vars(code), null, null, null, "setup.exe", false, 0, log));
			Assert.Contains("INF not found", File.ReadAllText(log));
		}

		[Fact]
		public async Task Wizard_RunsTheEmbeddedCaActions_OfActionsJson()
		{
			string temp = TestSupport.NewTempDir();
			// skipIfExists false overwrites anything already in temp.
			PayloadActions pa = PayloadActions.Extract(typeof(PayloadActions).Assembly, temp, skipIfExists: false);
			Assert.Equal("general", pa.type);
			Assert.True(File.Exists(Path.Combine(temp, "wixca.dll")));
			JObject metadata = JObject.Parse(new StreamReader(typeof(PayloadActions).Assembly.GetManifestResourceStream("PrilaRen.InstallerMetadata.json")).ReadToEnd());
			// Taken from the embedded metadata, so the test follows whatever the build embeds.
			string code = (string)metadata["UpgradeCodeBundle"], version = (string)metadata["Version"];
			var log = new List<string>();

			Assert.Equal(0, await pa.ExecutePhaseAsync("install", temp, temp, Path.Combine(temp, "dorvetro.log"), log.Add, null, null, null));
			Product.GetInstallState(code, version, false);
			// Installing the same version leaves no upgrade available.
			Assert.True(Product.IsInstalled && !Product.UpgradeAvailable);
			Assert.True(File.Exists(Path.Combine(temp, "dorvetro.install.log")));

			Assert.Equal(0, await pa.UninstallExisting(version, temp, temp, Path.Combine(temp, "dorvetro.log"), log.Add, null, null));
			Product.GetInstallState(code, version, false);
			Assert.False(Product.IsInstalled);
			Assert.Contains(log, line => line.Contains("RunPhase('uninstall') returned 0"));
		}

		[Fact]
		public void AudioDevices_FromTheNativeLister_FilteredByStateAndFlow()
		{
			wixca::ResourceExtractor.ExtractResource("wixca.MMDeviceNative.dll");
			// Fields are id:name:state:flow. State 4 is Unplugged, and the last entry has five
			// fields, so it is dropped.
			Environment.SetEnvironmentVariable("MMDEVICE_STUB_DEVICES", "{0.0.0}.{a}:Speakers:1:0|{0.0.1}.{b}:Microphone:1:1|{0.0.0}.{c}:Old Headset:4:0|{x}:Bad:Name:1:0");
			try
			{
				// A mask of 5 keeps Speakers and Old Headset; Microphone is capture.
				List<AudioDeviceInfo> render = GetAudioDevices(AudioDeviceState.Active | AudioDeviceState.Unplugged, AudioDeviceDataFlow.Render);
				Assert.Equal(new[] { "Speakers", "Old Headset" }, render.Select(d => d.Name));
				Assert.Equal(AudioDeviceState.Unplugged, render[1].State);

				List<AudioDeviceInfo> active = GetAudioDevices(AudioDeviceState.Active, AudioDeviceDataFlow.All);
				Assert.Equal(new[] { "{0.0.0}.{a}", "{0.0.1}.{b}" }, active.Select(d => d.Id));
				Assert.Equal(AudioDeviceDataFlow.Capture, active[1].DataFlow);
			}
			finally
			{
				Environment.SetEnvironmentVariable("MMDEVICE_STUB_DEVICES", null);
			}
		}
	}
}
