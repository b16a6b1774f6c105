using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;
using Inf = DORVETRO.Catalog.Inf;
using Parser = DORVETRO.Inf.Parser;
using TargetOSVersion = DORVETRO.Catalog.Inf.TargetOSVersion;

namespace Installer.Tests
{
	public class InfTests
	{
		/// <summary>
		/// Returns the folder, not the file path, because Inf takes the file name and its folder as
		/// separate arguments.
		/// </summary>
		private static string WriteInf(string dir, string name, params string[] lines)
		{
			Directory.CreateDirectory(dir);
			File.WriteAllLines(Path.Combine(dir, name), lines);
			return dir;
		}

		/// <summary>
		/// Only builds a unique path; WriteInf creates the folder.
		/// </summary>
		private static string NewTempDir() => Path.Combine(Path.GetTempPath(), "InfTests-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// Covers a decorated and a plain manufacturer, a model line with no hardware ID, a section
		/// with an unknown decoration, and quoted strings holding commas.
		/// </summary>
		private static readonly string[] DeviceInf =
		{
			"[Version]",
			"Signature = \"$Windows NT$\"",
			"Provider = %Prov%",
			"CatalogFile = device.cat",
			"[Manufacturer]",
			"%Mfg% = Models, NTamd64.10.0, NTx86",
			"Plain = PlainModels",
			"[Models.NTamd64.10.0]",
			"%Dev% = Install, HW\\A, COMPAT\\A",
			"%Dev% = Install",
			"[Models.NTx86]",
			"%Dev% = Install, HW\\B",
			"[Models.NTbogus]",
			"%Dev% = Install, HW\\C",
			"[PlainModels]",
			"%Dev% = PlainInstall, HW\\D",
			"[Install.NT]",
			"[PlainInstall]",
			"[Strings]",
			"Prov = \"Contoso, Inc.\"",
			"Mfg = Contoso",
			"Dev = \"Contoso Audio\"",
		};

		[Fact]
		public void Enumerate_ListsEachModelWithItsInstallSectionAndHardwareIds()
		{
			var inf = new Inf("device.inf", WriteInf(NewTempDir(), "device.inf", DeviceInf), Inf.OSVersionProcessingOptions.All);

			// One entry per decoration, and the undecorated manufacturer's models with their bare
			// install section: the one-value line and the section with an unknown decoration yield
			// nothing.
			var entries = inf.ToList();
			Assert.Equal(3, entries.Count);
			Assert.All(entries.Take(2), entry =>
			{
				Assert.Equal("Contoso", entry.ManufacturerId);
				Assert.Equal("Models", entry.ModelsSection);
				Assert.Equal("Contoso Audio", entry.DeviceDescription);
				// Section lookup ignores case, and both the NTamd64.10.0 and NTx86 models resolve
				// to the same Install.NT section.
				Assert.Same(inf["install.nt"], entry.Section);
			});
			Assert.Equal(new[] { "HW\\A", "COMPAT\\A" }, entries[0].CompatibleHwIds);
			Assert.Equal(new[] { "HW\\B" }, entries[1].CompatibleHwIds);
			Assert.Equal(("Plain", "PlainModels"), (entries[2].ManufacturerId, entries[2].ModelsSection));
			Assert.Same(inf["PlainInstall"], entries[2].Section);
			Assert.Equal(new[] { "HW\\D" }, entries[2].CompatibleHwIds);
			// Every hardware and compatible ID, in entry order.
			Assert.Equal(new[] { "HW\\A", "COMPAT\\A", "HW\\B", "HW\\D" }, inf.CompatibleIds);

			Assert.Equal("device.cat", inf.CatalogFile);
			Assert.Equal("Contoso, Inc.", inf.Provider);
			// Published name, then original name; an unpublished file shows its own name twice.
			Assert.Equal("device.inf <- device.inf", inf.ToString());
			var nl = Environment.NewLine;
			// "F" lists every section in file order, including Models.NTbogus, which no entry
			// uses.
			Assert.Equal(
				"device.inf <- device.inf" + nl
				+ "Section                : (9)" + nl
				+ "\tVersion" + nl + "\tManufacturer" + nl + "\tModels.NTamd64.10.0" + nl + "\tModels.NTx86" + nl
				+ "\tModels.NTbogus" + nl + "\tPlainModels" + nl + "\tInstall.NT" + nl + "\tPlainInstall" + nl + "\tStrings" + nl
				+ "Referenced hardware IDs: (4)" + nl
				+ "\tHW\\A" + nl + "\tCOMPAT\\A" + nl + "\tHW\\B" + nl + "\tHW\\D" + nl,
				inf.ToString("F"));
		}

		[Fact]
		public void GetDDInstallSection_TakesTheBareNtOrNtArchName_ExactlyOne()
		{
			var inf = new Inf("sections.inf", WriteInf(NewTempDir(), "sections.inf",
				"[Manufacturer]", "[Bare]", "[Nt.NT]", "[Arch.NTamd64]", "[Both.nt]", "[Both.ntamd64]"),
				Inf.OSVersionProcessingOptions.All);

			// The name ignores case, and a bare section is found when no .NT or .NTamd64 variant
			// exists.
			Assert.Equal("Bare", inf.GetDDInstallSection("bare", "amd64")!.Name);
			Assert.Equal("Nt.NT", inf.GetDDInstallSection("Nt", "amd64")!.Name);
			// The architecture also ignores case.
			Assert.Equal("Arch.NTamd64", inf.GetDDInstallSection("Arch", "AMD64")!.Name);
			// A missing match throws rather than returning null.
			Assert.Throws<KeyNotFoundException>(() => inf.GetDDInstallSection("Arch", "x86"));
			// Both Both.nt and Both.ntamd64 match, and anything other than exactly one match
			// throws.
			Assert.Throws<KeyNotFoundException>(() => inf.GetDDInstallSection("Both", "amd64"));
		}

		[Fact]
		public void TargetOSVersion_ParsesPrintsComparesAndChoosesAsWindows()
		{
			// These are INF decoration fields: architecture, major, minor, empty product type and
			// suite mask, then the build number.
			var version = TargetOSVersion.Parse("NTamd64.10.0...17763");
			Assert.Equal("amd64", version.Architecture);
			Assert.Equal(17763u, version.BuildNumber);
			Assert.Equal("NTamd64.10.0...17763", version.ToString());
			// "F" writes the empty trailing fields as dots even when there is no build number.
			Assert.Equal("NTamd64.10.0...", TargetOSVersion.Parse("NTamd64.10.0").ToString("F"));

			// A decoration without a build number sorts below the same one with a build number.
			Assert.True(TargetOSVersion.Parse("NTamd64.10.0").CompareTo(version) < 0);
			// The architecture takes part in the comparison as well.
			Assert.True(TargetOSVersion.Parse("NTx86").CompareTo(TargetOSVersion.Parse("NTamd64")) > 0);

			var decorations = new[] { "NTamd64.6.3", "NTamd64.10.0...22000", "NTamd64.10.0" }.Select(TargetOSVersion.Parse).ToList();
			var host = TargetOSVersion.Parse("NTamd64.10.0...19045");
			// The host is build 19045, so ...22000 is too new; 10.0 fits and beats 6.3.
			Assert.Equal("NTamd64.10.0", TargetOSVersion.GetAsWindowsWouldChoose(decorations, host).ToString());
			// A host older than every decoration throws a plain Exception, not a subclass.
			Assert.Throws<Exception>(() => TargetOSVersion.GetAsWindowsWouldChoose(decorations, TargetOSVersion.Parse("NTamd64.6.1")));
			// A decoration for another architecture never fits, whatever its version.
			var foreign = new[] { "NTx86.10.0", "NTamd64.6.3" }.Select(TargetOSVersion.Parse).ToList();
			Assert.Throws<Exception>(() => TargetOSVersion.GetAsWindowsWouldChoose(foreign, TargetOSVersion.Parse("NTarm64.10.0...19045")));

			// An unknown architecture throws ArgumentException, and a non-numeric version throws
			// FormatException.
			Assert.Throws<ArgumentException>(() => TargetOSVersion.Parse("NTmips.10.0"));
			Assert.Throws<FormatException>(() => TargetOSVersion.Parse("NTamd64.ten"));
		}

		[Fact]
		public void PublishedInf_IsReadFromTheWindowsInfFolder_WithItsOriginalNameFromTheDriverDatabase()
		{
			string windir = NewTempDir();
			WriteInf(Path.Combine(windir, "inf"), "oem7.inf", DeviceInf);
			string? oldWindir = Environment.GetEnvironmentVariable("windir");
			// With no folder given, published INFs are read from %windir%\inf, so windir points at
			// the temp tree.
			Environment.SetEnvironmentVariable("windir", windir);
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"DRIVERS\DriverDatabase\DriverInfFiles\oem7.inf"))
				key.SetValue("", new[] { "my_device.inf_amd64_0123abcd" }, RegistryValueKind.MultiString);
			try
			{
				var published = new Inf("oem7.inf", null, Inf.OSVersionProcessingOptions.All);
				Assert.Equal("oem7.inf", published.PublishedName);
				Assert.Equal("my_device.inf", published.OriginalName);
				Assert.Equal("oem7.inf <- my_device.inf", published.ToString());

				// Equal by content to the file it was published from.
				var original = new Inf("my_device.inf", WriteInf(NewTempDir(), "my_device.inf", DeviceInf), Inf.OSVersionProcessingOptions.All);
				// Equality and hash go by content, so the differing names do not matter.
				Assert.True(published.Equals(original));
				Assert.Equal(original.GetHashCode(), published.GetHashCode());
			}
			finally
			{
				// The environment and the registry are process- and machine-wide, so both are
				// restored even if an assertion fails.
				Environment.SetEnvironmentVariable("windir", oldWindir);
				Registry.LocalMachine.DeleteSubKey(@"DRIVERS\DriverDatabase\DriverInfFiles\oem7.inf");
			}
		}

		[Fact]
		public void Parser_FollowsTheInfLineRules()
		{
			// Covers a line before any section, quoting with doubled quotes, a ; comment, a
			// backslash continuation, a keyless line, % substitution and a repeated section.
			string dir = WriteInf(NewTempDir(), "rules.inf",
				"before = any section",
				"[First]",
				"Quoted = \"a; b, \"\"c\"\"\", plain ; comment",
				"Joined = one, \\",
				"    two",
				"keyless, line",
				"Percent = %Name%, 100%%, %Undefined%",
				"[strings]",
				"Name = \"Str, ing\"",
				"[FIRST]",
				"Later = merged");
			var inf = new Parser(Path.Combine(dir, "rules.inf"), Parser.FileLocation.Other).Parse();

			// [FIRST] merges into First, keeping the first spelling and order of appearance.
			Assert.Equal(new[] { "First", "strings" }, inf.Sections.Select(section => section.Name));
			// The indexer returns null for a missing section, unlike GetDDInstallSection.
			Assert.Null(inf["Missing"]);
			var first = inf["first"]!;
			// Inside quotes, ; and , are literal and "" becomes ".
			Assert.Equal(new object[] { "a; b, \"c\"", "plain" }, first["QUOTED"].Single().Values);
			Assert.Equal(new object[] { "one", "two" }, first["Joined"].Single().Values);
			Assert.Null(first.Entries[2].Key);
			Assert.Equal(new object[] { "keyless", "line" }, first.Entries[2].Values);
			// A substituted value keeps its comma, %% gives %, and an undefined token stays as
			// written.
			Assert.Equal(new object[] { "Str, ing", "100%", "%Undefined%" }, first["Percent"].Single().Values);
			Assert.Equal("merged", first["later"].Single().Value);
		}
	}
}
