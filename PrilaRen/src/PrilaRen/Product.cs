using System;
using System.Linq;
using Microsoft.Win32;

namespace PrilaRen
{
    /// <summary>
    /// Install state of the product, read from the uninstall entries that the registration of
    /// wixca writes.
    /// </summary>
    public static class Product
    {
        public static string InstalledBundleVersion { get; private set; }
        public static bool IsInstalled => InstalledBundleVersion != null;
        public static bool UpgradeAvailable { get; private set; }
        public static bool SameMajMinRevVersion { get; private set; }
        public static bool DowngradeMajMinRevVersion { get; private set; }

        /// <summary>
        /// Finds the uninstall entry whose BundleUpgradeCode holds upgradeCodeBundle and compares
        /// its BundleVersion with version. perUser reads HKCU instead of HKLM.
        /// </summary>
        public static void GetInstallState(string upgradeCodeBundle, string version, bool perUser)
        {
            InstalledBundleVersion = null;
            UpgradeAvailable = SameMajMinRevVersion = DowngradeMajMinRevVersion = false;

            RegistryKey root = perUser ? Registry.CurrentUser : Registry.LocalMachine;
            // A missing Uninstall key gives no entries, and the product counts as not installed.
            using (RegistryKey uninstall = root.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall"))
            {
                foreach (string name in uninstall?.GetSubKeyNames() ?? new string[0])
                {
                    using (RegistryKey entry = uninstall.OpenSubKey(name))
                    {
                        // The value may be a single string or a multi-string. A single string is
                        // wrapped so that both forms are searched the same way.
                        object codes = entry?.GetValue("BundleUpgradeCode");
                        if (codes is string code) codes = new[] { code };
                        if (codes is string[] list && list.Contains(upgradeCodeBundle, StringComparer.OrdinalIgnoreCase))
                        {
                            InstalledBundleVersion = entry.GetValue("BundleVersion") as string;
                            // The first matching entry wins. An entry without BundleVersion leaves
                            // the product as not installed.
                            break;
                        }
                    }
                }
            }
            if (InstalledBundleVersion == null || version == null)
                return;

            UpgradeAvailable = InstalledBundleVersion != version;
            // new Version throws on a malformed version string.
            Version installed = new Version(InstalledBundleVersion);
            Version current = new Version(version);
            SameMajMinRevVersion = installed.Major == current.Major && installed.Minor == current.Minor && installed.Revision == current.Revision;
            DowngradeMajMinRevVersion = (installed.Major, installed.Minor, installed.Revision).CompareTo((current.Major, current.Minor, current.Revision)) > 0;
        }
    }
}
