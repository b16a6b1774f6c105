extern alias wixca;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Newtonsoft.Json;
using WixToolset.Dtf.WindowsInstaller;
using Xunit;
using wixca::wixca;
using WixcaResourceExtractor = wixca::ResourceExtractor;

namespace Installer.Tests
{
	public class VelveToTests
	{
		[Fact]
		public void ExtractResource_WritesItBesideTheAssembly_OnceAndLogs()
		{
			// The file lands beside the assembly, so it is deleted first to see a fresh
			// extraction.
			string dir = Path.GetDirectoryName(typeof(VelveTo.InstallerActions).Assembly.Location);
			string target = Path.Combine(dir, "sample.txt");
			File.Delete(target);
			var log = new StringWriter();
			var listener = new TextWriterTraceListener(log);
			Trace.Listeners.Add(listener);
			try
			{
				ResourceExtractor.ExtractResource("VelveTo.Data.sample.txt");
				Assert.Equal("sample payload", File.ReadAllText(target).Trim());

				// An existing file is left alone by a second call, which logs "already exists"
				// instead.
				File.WriteAllText(target, "kept");
				ResourceExtractor.ExtractResource("VelveTo.Data.sample.txt");
				Assert.Equal("kept", File.ReadAllText(target));
			}
			finally
			{
				Trace.Listeners.Remove(listener);
				File.Delete(target);
			}
			// Checked after the listener is removed; both messages go through Trace.
			Assert.Contains("extracted successfully", log.ToString());
			Assert.Contains("already exists", log.ToString());
		}

		[Fact]
		public void ExtractResource_MissingResourceThrows()
		{
			// A missing resource throws a plain Exception whose message contains "not found".
			var ex = Assert.Throws<Exception>(() => ResourceExtractor.ExtractResource("VelveTo.Data.none.txt"));
			Assert.Contains("not found", ex.Message);
		}
	}

	public class WixcaTests
	{
		[Fact]
		public void ExtractResource_WritesTheNativeLibraryBesideWixca()
		{
			string dir = Path.GetDirectoryName(typeof(CustomActions).Assembly.Location);
			string target = Path.Combine(dir, "MMDeviceNative.dll");
			File.Delete(target);
			WixcaResourceExtractor.ExtractResource("wixca.MMDeviceNative.dll");
			Assert.True(new FileInfo(target).Length > 0);
			// A name with no dot throws.
			Assert.Throws<Exception>(() => WixcaResourceExtractor.ExtractResource("nodot"));
		}

		public class Result
		{
			public int ErrorCode { get; set; }
			public string[]? Names { get; set; }
		}

		[Fact]
		public void ResultHexConverter_WritesHexAndReadsHexDecimalAndNumbers()
		{
			var converter = new ResultHexConverter<Result>();
			string json = JsonConvert.SerializeObject(new Result { ErrorCode = 1603, Names = new[] { "a" } }, converter);
			// 1603 is written as the hex string 0x643.
			Assert.Contains("\"ErrorCode\":\"0x643\"", json);
			Assert.Equal(1603, JsonConvert.DeserializeObject<Result>(json, converter)!.ErrorCode);

			// JSON numbers are read as they are.
			Assert.Equal(16, JsonConvert.DeserializeObject<Result>("{\"ErrorCode\":16}", converter)!.ErrorCode);
			// Strings are read as hex even without 0x: "16" gives 0x16 = 22.
			Assert.Equal(22, JsonConvert.DeserializeObject<Result>("{\"ErrorCode\":\"16\"}", converter)!.ErrorCode);
			Assert.Equal(-5, JsonConvert.DeserializeObject<Result>("{\"ErrorCode\":\"-5\"}", converter)!.ErrorCode);
			// A single string is read into a one-element array.
			Assert.Equal(new[] { "b" }, JsonConvert.DeserializeObject<Result>("{\"Names\":\"b\"}", converter)!.Names);
			Assert.Null(JsonConvert.DeserializeObject<Result>("null", converter));
			Assert.Equal("null", JsonConvert.SerializeObject(null, converter));
		}

		[Fact]
		public void SendMessage_AndRegDebugBreak_OnlyAboveZero()
		{
			var output = new StringWriter();
			var session = new Session(output);
			session.SendMessage("hello");
			Assert.Contains("hello", output.ToString());

			// RegDebugBreak reads the InstallerBreak DWORD here; 0 prints nothing.
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\DORVETRO\DORVETROSpatialAudio"))
				key.SetValue("InstallerBreak", 0, RegistryValueKind.DWord);
			session.RegDebugBreak("Install");
			Assert.DoesNotContain("Attach the debugger", output.ToString());

			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\DORVETRO\DORVETROSpatialAudio"))
				key.SetValue("InstallerBreak", 1, RegistryValueKind.DWord);
			try
			{
				session.RegDebugBreak("Install");
			}
			finally
			{
				// Removes the whole DORVETRO tree, and runs even when the break call fails.
				Registry.LocalMachine.DeleteSubKeyTree(@"Software\DORVETRO");
			}
			// Above zero, the phase name prefixes the message.
			Assert.Contains("Install Attach the debugger", output.ToString());
		}
	}
}
