using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace DORVETRO.Catalog
{
    /// <summary>
    /// A device setup class; its device nodes are the instance keys under
    /// HKLM\SYSTEM\CurrentControlSet\Enum\&lt;enumerator&gt;\&lt;device&gt;\&lt;instance&gt; whose ClassGUID
    /// value is the class GUID.
    /// </summary>
    public class DeviceClass
    {
        /// <summary>
        /// Class = AudioProcessingObject, the setup class of audio processing object (APO) drivers.
        /// </summary>
        public static readonly DeviceClass AudioProcessingObject = new(new Guid("5989fce8-9cd0-467d-8a6a-5419e31529d4"));

        private readonly Guid _classGuid;

        private DeviceClass(Guid classGuid)
        {
            _classGuid = classGuid;
        }

        /// <summary>
        /// The device nodes of this class, read from the registry on every call.
        /// </summary>
        public IEnumerable<DeviceNode> Devices
        {
            get
            {
                var devices = new List<DeviceNode>();
                using var enumKey = Registry.LocalMachine.OpenSubKey(DeviceNode.EnumKeyPath);
                foreach (var enumeratorName in enumKey!.GetSubKeyNames())
                {
                    using var enumeratorKey = enumKey.OpenSubKey(enumeratorName);
                    foreach (var deviceName in enumeratorKey!.GetSubKeyNames())
                    {
                        using var deviceKey = enumeratorKey.OpenSubKey(deviceName);
                        foreach (var instanceName in deviceKey!.GetSubKeyNames())
                        {
                            using var instanceKey = deviceKey.OpenSubKey(instanceName);
                            if (Guid.TryParse(instanceKey!.GetValue("ClassGUID") as string, out var classGuid) && classGuid == _classGuid)
                            {
                                devices.Add(new DeviceNode($"{enumeratorName}\\{deviceName}\\{instanceName}"));
                            }
                        }
                    }
                }
                return devices;
            }
        }
    }
}
