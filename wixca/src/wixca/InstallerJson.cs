/*
 * Plain settable data classes for an installer configuration and its device entries, with no logic
 * of their own; every string and array member is nullable and stays null until assigned, so
 * readers must allow for null.
 */
namespace wixca
{
	public class InstallerJson
	{
		public string? InstallerType { get; set; }
		public string? Version { get; set; }
		public string? JobNumberPackage { get; set; }
		public string? JobNumberInstaller { get; set; }
		public string? DevopsCommit { get; set; }
		public string? ProductName { get; set; }
		public string[]? ProductIds { get; set; }
		public string? Headtracking { get; set; }
		public string? APO714 { get; set; }
		public InstallerDeviceJson[]? Devices { get; set; }
		public string? PackageZip { get; set; }
		public string? VIDPID { get; set; }
		public bool TBTAudio { get; set; }
		public string? ClientAppZip { get; set; }
		public string? ClientAppInstallType { get; set; }
		public string? ClientApplicationId { get; set; }
		public string? ClientPackageName { get; set; }
		public string? ClientDisplayName { get; set; }
		public string? ClientPublisherId { get; set; }
		public bool IncludeClientApp { get; set; }
		public bool IncludeClientShortcut { get; set; }
		public string? UpgradeCode { get; set; }
		public string? UpgradeCodeBundle { get; set; }
		public bool UseSetupApi { get; set; }
		/// <summary>
		/// Only member with an explicit default: a new instance starts at StopStartBeginEnd rather
		/// than the enum's zero value.
		/// </summary>
		public AudioSrvMode AudioSrvMode { get; set; } = AudioSrvMode.StopStartBeginEnd;
		public bool RemoveLegacy { get; set; }
		public string? ExtensionId { get; set; }
	}
	/// <summary>
	/// One entry of the Devices array; all four members are optional strings.
	/// </summary>
	public class InstallerDeviceJson
	{
		public string? Type { get; set; }
		public string? Inf { get; set; }
		public string? HardwareId { get; set; }
		public string? ExtensionId { get; set; }
	}
}
