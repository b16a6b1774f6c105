using System;
using System.IO;
using Microsoft.Win32;

namespace DORVETRO.Catalog
{
    /// <summary>
    /// A device node as the registry records it: its instance key under
    /// HKLM\SYSTEM\CurrentControlSet\Enum and the software (driver) key its Driver value names under
    /// HKLM\SYSTEM\CurrentControlSet\Control\Class. Every property reads the registry when called.
    /// </summary>
    public class DeviceNode
    {
        internal const string EnumKeyPath = @"SYSTEM\CurrentControlSet\Enum";
        private const string ClassKeyPath = @"SYSTEM\CurrentControlSet\Control\Class";

        /// <param name="instanceId">The device instance ID, "&lt;enumerator&gt;\&lt;device&gt;\&lt;instance&gt;".</param>
        public DeviceNode(string instanceId)
        {
            InstanceID = instanceId;
        }

        public string InstanceID { get; }

        public string[] HardwareIds => (string[])GetValue(InstanceKeyPath, "HardwareID");

        /// <summary>
        /// The software key's path under HKLM; the Driver value holds "{classguid}\NNNN".
        /// </summary>
        public string SoftwareKey => ClassKeyPath + "\\" + (string)GetValue(InstanceKeyPath, "Driver");

        /// <summary>
        /// The published name of the driver's INF, for example "oem5.inf".
        /// </summary>
        public string DriverInfPath => (string)GetValue(SoftwareKey, "InfPath");

        public string DriverProvider => (string)GetValue(SoftwareKey, "ProviderName");

        public string Version => (string)GetValue(SoftwareKey, "DriverVersion");

        public Guid ContainerId => Guid.Parse((string)GetValue(InstanceKeyPath, "ContainerID"));

        public TextWriter WriteDetailed(TextWriter writer, string indent = "")
        {
            writer.WriteLine($"{indent}Instance ID            : {InstanceID}");
            writer.WriteLine($"{indent}Hardware IDs           : {string.Join(", ", HardwareIds)}");
            writer.WriteLine($"{indent}Container ID           : {ContainerId:B}");
            writer.WriteLine($"{indent}Software key           : {SoftwareKey}");
            writer.WriteLine($"{indent}Driver                 : {DriverInfPath}, {DriverProvider}, {Version}");
            return writer;
        }

        private string InstanceKeyPath => EnumKeyPath + "\\" + InstanceID;

        private static object GetValue(string keyPath, string name)
        {
            using var key = Registry.LocalMachine.OpenSubKey(keyPath);
            return key!.GetValue(name);
        }
    }
}
