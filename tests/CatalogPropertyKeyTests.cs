using System;
using DORVETRO.Catalog;
using Windows.Win32.Devices.Properties;
using Windows.Win32.UI.Shell.PropertiesSystem;
using Xunit;

namespace Installer.Tests
{
	public class CatalogPropertyKeyTests
	{
		[Fact]
		public void Registry_AddsNamesAndLooksThemUpBothWays()
		{
			var key = PropertyKey.Parse("{6d1f0a10-3c5e-4b8e-9c1a-000000000001},2");
			string longName = "PKEY_Test_" + new string('x', 90);
			PInvokeDictionary.Add(key, "PKEY_Test_Short");
			PInvokeDictionary.Add(PropertyKey.Parse("{6d1f0a10-3c5e-4b8e-9c1a-000000000001},3"), longName);

			Assert.Equal("PKEY_Test_Short", PInvokeDictionary.GetName(PropertyKey.Parse("{6d1f0a10-3c5e-4b8e-9c1a-000000000001},2")));
			Assert.Equal(key, PropertyKey.GetKey("PKEY_Test_Short"));
			Assert.Equal(longName.Length, PInvokeDictionary.MaxNameLength);
			// A key made before or after registration takes the registered name, which "N" puts in front.
			Assert.Equal("PKEY_Test_Short{6d1f0a10-3c5e-4b8e-9c1a-000000000001},2", PropertyKey.Parse("{6d1f0a10-3c5e-4b8e-9c1a-000000000001},2").ToString("N"));
			Assert.Equal("PKEY_Test_Short{6d1f0a10-3c5e-4b8e-9c1a-000000000001},2", key.ToString("N"));

			// Unknown keys fall back to their "{guid},pid" text, unknown names to Empty.
			Assert.Equal("{6d1f0a10-3c5e-4b8e-9c1a-000000000001},9", PInvokeDictionary.GetName(PropertyKey.Parse("{6d1f0a10-3c5e-4b8e-9c1a-000000000001},9")));
			Assert.Same(PropertyKey.Empty, PropertyKey.GetKey("PKEY_Test_Missing"));
		}

		[Fact]
		public void Parse_ReadsGuidAndPid_AndRejectsMalformedText()
		{
			var guid = new Guid("6d1f0a10-3c5e-4b8e-9c1a-000000000002");
			var key = PropertyKey.Parse("{6d1f0a10-3c5e-4b8e-9c1a-000000000002},5");
			Assert.Equal(guid, key.fmtid);
			Assert.Equal(5u, key.PropertyId);
			Assert.Equal("{6d1f0a10-3c5e-4b8e-9c1a-000000000002},5", key.ToString());

			var shapeless = PropertyKey.Parse("no comma here");
			Assert.Null(shapeless.fmtid);
			Assert.Null(shapeless.PropertyId);
			Assert.Throws<FormatException>(() => PropertyKey.Parse("not-a-guid,5"));
			Assert.Throws<FormatException>(() => PropertyKey.Parse("{6d1f0a10-3c5e-4b8e-9c1a-000000000002},five"));
		}

		[Fact]
		public void From_InteropStructs_ComparesEqualToThem()
		{
			var guid = new Guid("6d1f0a10-3c5e-4b8e-9c1a-000000000003");
			var shellKey = new PROPERTYKEY { fmtid = guid, pid = 4 };
			var deviceKey = new DEVPROPKEY { fmtid = guid, pid = 4 };

			var key = PropertyKey.From(shellKey);
			Assert.Equal(PropertyKey.Parse("{6d1f0a10-3c5e-4b8e-9c1a-000000000003},4"), key);
			Assert.Equal(key, PropertyKey.From(deviceKey));
			Assert.True(key.Equals(shellKey));
			Assert.True(key.Equals(deviceKey));
			Assert.True(key.Equals("{6d1f0a10-3c5e-4b8e-9c1a-000000000003},4"));
			Assert.False(key.Equals(new DEVPROPKEY { fmtid = guid, pid = 5 }));
		}

		[Fact]
		public void CompareTo_OrdersByGuidThenPid()
		{
			var low = PropertyKey.Parse("{6d1f0a10-3c5e-4b8e-9c1a-000000000004},1");
			var high = PropertyKey.Parse("{6d1f0a10-3c5e-4b8e-9c1a-000000000004},2");
			var otherGuid = PropertyKey.Parse("{7d1f0a10-3c5e-4b8e-9c1a-000000000004},0");

			Assert.True(low.CompareTo(high) < 0);
			Assert.True(high.CompareTo(otherGuid) < 0);
			Assert.Equal(0, low.CompareTo((object)PropertyKey.Parse("{6d1f0a10-3c5e-4b8e-9c1a-000000000004},1")));
			Assert.True(PropertyKey.Empty.CompareTo(low) < 0);
			Assert.Equal(1, low.CompareTo((PropertyKey)null));
			Assert.Equal(-1, low.CompareTo((object)"text"));
		}
	}
}
