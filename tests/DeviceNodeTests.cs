using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DORVETRO.Catalog;
using Microsoft.Win32;
using Xunit;

namespace Installer.Tests
{
	/// <summary>
	/// Mono's registry stands in for the device tree and the driver database, a temporary windir for
	/// the Windows inf folder, and stubs/native/WindowsOS.c for the host OS (10.0 build 19045).
	/// </summary>
	public class DeviceNodeTests : IDisposable
	{
		private const string ApoClass = "{5989fce8-9cd0-467d-8a6a-5419e31529d4}";
		private const string MediaClass = "{4d36e96c-e325-11ce-bfc1-08002be10318}";
		private const string ApoInstance = @"SWC\VEN_1234&AID_0001\4&2f1a0b3c&0";
		private const string MediaInstance = @"HDAUDIO\FUNC_01&VEN_10EC&DEV_0256\4&1c2d3e4f&0&0001";
		private static readonly Guid StreamClsid = new("d1c4c1e2-0b1a-4c3d-9e8f-7a6b5c4d3e21");
		private static readonly Guid ModeClsid = new("d1c4c1e2-0b1a-4c3d-9e8f-7a6b5c4d3e22");
		private static readonly Guid Container = new("0e4f2c6a-8b1d-4e3f-a5c7-9d2b4f6e8a10");

		private static readonly string[] ApoInf =
		{
			"[Version]",
			"Signature = \"$Windows NT$\"",
			"Class = AudioProcessingObject",
			"ClassGuid = " + ApoClass,
			"Provider = %Prov%",
			"CatalogFile = myapo.cat",
			"[Manufacturer]",
			"%Prov% = Models, NTamd64.10.0...19000",
			"[Models.NTamd64.10.0...19000]",
			"%Apo% = ApoInstall, SWC\\VEN_1234&AID_0001, SWC\\VEN_1234",
			"%Apo% = OtherInstall, SWC\\VEN_5678&AID_0002",
			"[ApoInstall.NT]",
			"AddReg = ApoAddReg, ApoModeAddReg",
			"[ApoAddReg]",
			"HKR,FX\\0,%PKEY_FX_StreamEffectClsid%,,%FX_STREAM_CLSID%",
			"HKCR,AudioEngine\\AudioProcessingObjects\\%FX_STREAM_CLSID%,\"FriendlyName\",,%StreamName%",
			"[ApoModeAddReg]",
			"HKCR,AudioEngine\\AudioProcessingObjects\\%FX_MODE_CLSID%,\"FriendlyName\",,%ModeName%",
			"HKCR,AudioEngine\\AudioProcessingObjects\\%FX_UNREGISTERED_CLSID%,\"FriendlyName\",,%ModeName%",
			"[OtherInstall.NT]",
			"AddReg = OtherAddReg",
			"[OtherAddReg]",
			"HKCR,AudioEngine\\AudioProcessingObjects\\%FX_OTHER_CLSID%,\"FriendlyName\",,%ModeName%",
			"[Strings]",
			"Prov = Contoso",
			"Apo = \"Contoso Effects\"",
			"PKEY_FX_StreamEffectClsid = \"{d04e05a6-594b-4fb6-a80d-01af5eed7d1d},5\"",
			"FX_STREAM_CLSID = \"{D1C4C1E2-0B1A-4C3D-9E8F-7A6B5C4D3E21}\"",
			"FX_MODE_CLSID = \"{D1C4C1E2-0B1A-4C3D-9E8F-7A6B5C4D3E22}\"",
			"FX_UNREGISTERED_CLSID = \"{D1C4C1E2-0B1A-4C3D-9E8F-7A6B5C4D3E23}\"",
			"FX_OTHER_CLSID = \"{D1C4C1E2-0B1A-4C3D-9E8F-7A6B5C4D3E24}\"",
			"StreamName = \"Contoso Stream Effect\"",
			"ModeName = \"Contoso Mode Effect\"",
		};

		private readonly string? originalWindir = Environment.GetEnvironmentVariable("windir");

		public DeviceNodeTests()
		{
			string windir = TestSupport.NewTempDir();
			Directory.CreateDirectory(Path.Combine(windir, "inf"));
			File.WriteAllLines(Path.Combine(windir, "inf", "oem9.inf"), ApoInf);
			Environment.SetEnvironmentVariable("windir", windir);

			RegistryKey hklm = Registry.LocalMachine;
			using (RegistryKey key = hklm.CreateSubKey(@"DRIVERS\DriverDatabase\DriverInfFiles\oem9.inf"))
				key.SetValue("", new[] { "myapo.inf_amd64_0123abcd" }, RegistryValueKind.MultiString);
			using (RegistryKey key = hklm.CreateSubKey(@"SYSTEM\CurrentControlSet\Enum\" + ApoInstance))
			{
				key.SetValue("ClassGUID", ApoClass);
				key.SetValue("HardwareID", new[] { @"SWC\VEN_1234&AID_0001", @"SWC\VEN_1234" }, RegistryValueKind.MultiString);
				key.SetValue("Driver", ApoClass + @"\0000");
				key.SetValue("ContainerID", Container.ToString("B"));
			}
			using (RegistryKey key = hklm.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\Class\" + ApoClass + @"\0000"))
			{
				key.SetValue("InfPath", "oem9.inf");
				key.SetValue("ProviderName", "Contoso");
				key.SetValue("DriverVersion", "1.2.3.4");
			}
			RegisterClsid(@"SOFTWARE\Classes\CLSID\" + StreamClsid.ToString("B"), "Contoso Stream Effect");
			RegisterClsid(@"SYSTEM\CurrentControlSet\Control\Class\" + ApoClass + @"\0000\Classes\CLSID\" + ModeClsid.ToString("B"), "Contoso Mode Effect");
			// Registered by the INF's model for another device only.
			RegisterClsid(@"SOFTWARE\Classes\CLSID\{d1c4c1e2-0b1a-4c3d-9e8f-7a6b5c4d3e24}", "Contoso Other Effect");

			// A device of another class, whose driver is installed from the same INF.
			using (RegistryKey key = hklm.CreateSubKey(@"SYSTEM\CurrentControlSet\Enum\" + MediaInstance))
			{
				key.SetValue("ClassGUID", MediaClass);
				key.SetValue("Driver", MediaClass + @"\0001");
			}
			using (RegistryKey key = hklm.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\Class\" + MediaClass + @"\0001"))
				key.SetValue("InfPath", "oem9.inf");
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("windir", originalWindir);
		}

		private static void RegisterClsid(string path, string name)
		{
			using RegistryKey key = Registry.LocalMachine.CreateSubKey(path);
			key.SetValue("", name);
			using RegistryKey server = key.CreateSubKey("InprocServer32");
			server.SetValue("", @"C:\Windows\System32\ContosoApo.dll");
		}

		[Fact]
		public void AudioProcessingObjectDeviceNode_ListsTheInfsEffectClsids_RegisteredGloballyOrUnderTheSoftwareKey()
		{
			AudioProcessingObjectDeviceNode.LoadAll();
			var device = DeviceClass.AudioProcessingObject.Devices.Single();

			// Mono's registry gives key names, and so the instance ID, in lower case.
			var nl = Environment.NewLine;
			Assert.Equal(
				@"Instance ID            : SWC\VEN_1234&AID_0001\4&2f1a0b3c&0" + nl
				+ @"Hardware IDs           : SWC\VEN_1234&AID_0001, SWC\VEN_1234" + nl
				+ "Container ID           : {0e4f2c6a-8b1d-4e3f-a5c7-9d2b4f6e8a10}" + nl
				+ @"Software key           : SYSTEM\CurrentControlSet\Control\Class\" + ApoClass + @"\0000" + nl
				+ "Driver                 : oem9.inf, Contoso, 1.2.3.4" + nl
				+ "oem9.inf <- myapo.inf" + nl
				+ "Section                : (9)" + nl
				+ "\tVersion" + nl + "\tManufacturer" + nl + "\tModels.NTamd64.10.0...19000" + nl + "\tApoInstall.NT" + nl
				+ "\tApoAddReg" + nl + "\tApoModeAddReg" + nl + "\tOtherInstall.NT" + nl + "\tOtherAddReg" + nl + "\tStrings" + nl
				+ "Referenced hardware IDs: (3)" + nl
				+ "\tSWC\\VEN_1234&AID_0001" + nl + "\tSWC\\VEN_1234" + nl + "\tSWC\\VEN_5678&AID_0002" + nl
				+ "AudioProcessingObjects: 2" + nl
				+ "\tCLSID                  : {d1c4c1e2-0b1a-4c3d-9e8f-7a6b5c4d3e21}" + nl
				+ "\tName                   : Contoso Stream Effect" + nl
				+ "\tInprocServer32         : C:\\Windows\\System32\\ContosoApo.dll" + nl
				+ "\tRegistered at          : HKLM\\SOFTWARE\\Classes\\CLSID\\{d1c4c1e2-0b1a-4c3d-9e8f-7a6b5c4d3e21}" + nl
				+ "\t\tFound in: oem9.inf -> myapo.inf -> ApoAddReg -> SWC\\VEN_1234&AID_0001,SWC\\VEN_1234" + nl
				+ "\tCLSID                  : {d1c4c1e2-0b1a-4c3d-9e8f-7a6b5c4d3e22}" + nl
				+ "\tName                   : Contoso Mode Effect" + nl
				+ "\tInprocServer32         : C:\\Windows\\System32\\ContosoApo.dll" + nl
				+ "\tRegistered at          : HKLM\\SYSTEM\\CurrentControlSet\\Control\\Class\\" + ApoClass + "\\0000\\Classes\\CLSID\\{d1c4c1e2-0b1a-4c3d-9e8f-7a6b5c4d3e22}" + nl
				+ "\t\tFound in: oem9.inf -> myapo.inf -> ApoModeAddReg -> SWC\\VEN_1234&AID_0001,SWC\\VEN_1234" + nl,
				AudioProcessingObjectDeviceNode.GetInstance(device)!.ToString("F"), ignoreCase: true);
		}

		[Fact]
		public void AudioProcessingObjectDeviceNode_GetInstance_ThrowsForADeviceOfAnotherClass()
		{
			Assert.Throws<KeyNotFoundException>(() => AudioProcessingObjectDeviceNode.GetInstance(new DeviceNode(MediaInstance)));
		}

		[Fact]
		public void Inf_CurrentHostOnly_PicksTheDecorationWindowsPicksForTheHost()
		{
			string dir = TestSupport.NewTempDir();
			File.WriteAllLines(Path.Combine(dir, "host.inf"), new[]
			{
				"[Manufacturer]",
				"Contoso = Models, NTamd64.6.3, NTamd64.10.0...17763, NTamd64.10.0...22000, NTarm64.10.0...17763",
				"Plain = PlainModels",
				"[Models.NTamd64.6.3]",
				"Device = Install, HW\\AMD64_6_3",
				"[Models.NTamd64.10.0...17763]",
				"Device = Install, HW\\AMD64_10_0_17763",
				"[Models.NTamd64.10.0...22000]",
				"Device = Install, HW\\AMD64_10_0_22000",
				"[Models.NTarm64.10.0...17763]",
				"Device = Install, HW\\ARM64_10_0_17763",
				"[PlainModels]",
				"Device = PlainInstall, HW\\PLAIN",
				"[Install.NT]",
				"[PlainInstall]",
			});

			// The host is this 64-bit process on the stand-in's Windows 10.0 build 19045.
			var inf = new Inf("host.inf", dir, Inf.OSVersionProcessingOptions.CurrentHostOnly);

			// An undecorated manufacturer's models apply to every host.
			Assert.Equal(new[] { "HW\\AMD64_10_0_17763", "HW\\PLAIN" }, inf.CompatibleIds);
		}
	}
}
