using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace DORVETRO.Catalog
{
    /// <summary>
    /// The COM registration of an audio processing object's CLSID, as found either globally
    /// (HKLM\SOFTWARE\Classes\CLSID) or under a device node's software key.
    /// </summary>
    public class AudioProcessingObjectCOM
    {
        /// <summary>
        /// Reads the CLSID's global registration. Throws KeyNotFoundException when it has none.
        /// </summary>
        public AudioProcessingObjectCOM(Guid clsid, AudioProcessingObjectDeviceNode deviceNode)
            : this(clsid, deviceNode, @"SOFTWARE\Classes", "CLSID")
        {
        }

        /// <summary>
        /// Reads the registration at HKLM\&lt;key&gt;\&lt;clsidKey&gt;\{clsid}, for example under the device
        /// node's software key at "Classes\CLSID". Throws KeyNotFoundException when that key does not
        /// exist.
        /// </summary>
        public AudioProcessingObjectCOM(Guid clsid, AudioProcessingObjectDeviceNode deviceNode, string key, string clsidKey)
        {
            Clsid = clsid;
            _registryPath = $"{key}\\{clsidKey}\\{clsid:B}";
            using var clsidRegistryKey = Registry.LocalMachine.OpenSubKey(_registryPath)
                ?? throw new KeyNotFoundException($"{clsid:B} is not registered at HKLM\\{key}\\{clsidKey}.");
            _name = clsidRegistryKey.GetValue(null) as string;
            using var inprocServer32Key = clsidRegistryKey.OpenSubKey("InprocServer32");
            _inprocServer32 = inprocServer32Key?.GetValue(null) as string;
        }

        public Guid Clsid { get; }

        public TextWriter WriteDetailed(TextWriter writer, string indent = "")
        {
            writer.WriteLine($"{indent}CLSID                  : {Clsid:B}");
            writer.WriteLine($"{indent}Name                   : {_name}");
            writer.WriteLine($"{indent}InprocServer32         : {_inprocServer32}");
            writer.WriteLine($"{indent}Registered at          : HKLM\\{_registryPath}");
            return writer;
        }

        private readonly string _registryPath;
        private readonly string? _name;
        private readonly string? _inprocServer32;
    }
}
