/*
 * Finds the audio processing objects (APOs) that a device's driver INF registers, and keeps one
 * node per device instance ID in a static pool. The constructor parses the device's INF for the
 * current host only and keeps the sections whose hardware IDs overlap the device's. It then
 * follows their AddReg directives into registry lines and extracts CLSIDs from
 * AudioEngine\AudioProcessingObjects paths. Each CLSID is resolved to COM objects in two ways.
 * GetInstance fills the pool through LoadAll on first use and then looks nodes up by instance ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading;
using static DORVETRO.Inf.Inf;

namespace DORVETRO.Catalog
{

    public class AudioProcessingObjectDeviceNode
    {
        #region Instance Pool

        /// <summary>
        /// Pool keyed by device instance ID; it doubles as the lock object for LoadAll and
        /// GetInstance.
        /// </summary>
        private static readonly Dictionary<string, AudioProcessingObjectDeviceNode> _byDeviceInstanceId = [];

        #endregion

        #region Constructors

        private AudioProcessingObjectDeviceNode(DeviceNode deviceNode)
        {
            DeviceNode = deviceNode;

            // The LINQ below walks INF data in stages: matching sections, then their AddReg
            // sections, then registry lines with more than two values.
            _audioProcessingObjectInf = new(DeviceNode.DriverInfPath, null, Inf.OSVersionProcessingOptions.CurrentHostOnly);

            var compatible_sections = _audioProcessingObjectInf
                .Where(parsedEntry =>
                        parsedEntry.CompatibleHwIds.Intersect(CompatibleIds).Any()
                        &&
                        parsedEntry.Section.Entries.Any(entry => "AddReg".Equals(entry.Key)))
                .Select
                    (x => (    x.CompatibleHwIds,
                        x.Section
                            .Entries
                            .Where(entry => "AddReg".Equals(entry.Key))
                            .SelectMany(addreg_entry => addreg_entry.Values.Cast<string>().Select(addreg_section_name => _audioProcessingObjectInf[addreg_section_name]))
                            .SelectMany(x => x.Entries.Where(entry => entry.Values.Count > 2))));

            // Only the second value of each registry line is tested against _reCLSID; lines
            // without a match are dropped.
            var compatible_clsids = compatible_sections
                .Select(hwids_and_addreg_entry => 
                    (hwids_and_addreg_entry.CompatibleHwIds,
                    hwids_and_addreg_entry.Item2
                        .Select(entry => (entry.Section, _reCLSID.Match(entry.Values[1].ToString() ?? string.Empty)))
                        .Where(section_match => section_match.Item2.Success && section_match.Item2.Groups.Count > 1)
                        .Select(section_match => (section_match.Section, Guid.Parse(section_match.Item2.Groups[1].Value)))));

            // Builds a map from each CLSID to the set of (section, hardware IDs) pairs that
            // mention it, so one CLSID can be traced to several sections.
            _sectionHwidsForClsid = compatible_clsids
                .SelectMany(hwids_for_section_and_clsid => hwids_for_section_and_clsid.Item2.Select(section_and_clsid => (section_and_clsid.Item2, (section_and_clsid.Item1, hwids_for_section_and_clsid.CompatibleHwIds))))
                .GroupBy(hwids_for_clsid => hwids_for_clsid.Item1)
                .ToDictionary(hwids_for_clsid => hwids_for_clsid.Key, hwids_for_clsid => hwids_for_clsid.Select(x => x.Item2).ToHashSet());

            AudioProcessingObjects = [];

            foreach (var clsid in _clsids)
            {
                try
                {
                    // The first attempt uses the CLSID alone; the second reads it under the
                    // device's software key at Classes\CLSID. A KeyNotFoundException skips only
                    // that attempt, so each CLSID adds zero, one or two entries.
                    var apoCom = new AudioProcessingObjectCOM(clsid, this);
                    AudioProcessingObjects.Add(apoCom);
                }
                catch (KeyNotFoundException)
                {
                }

                try
                {
                    var apoComRegistry = new AudioProcessingObjectCOM(clsid, this, deviceNode.SoftwareKey, "Classes\\CLSID");
                    AudioProcessingObjects.Add(apoComRegistry);
                }
                catch (KeyNotFoundException)
                {
                }
            }

            // Dictionary.Add throws if this instance ID is already pooled.
            _byDeviceInstanceId.Add(DeviceNode.InstanceID, this);
        }

        #endregion

        #region Factory

        public static void LoadAll()
        {
            lock (_byDeviceInstanceId)
            {
                // A non-empty pool means loading already ran, so this loads at most once per
                // process.
                if (_byDeviceInstanceId.Count > 0)
                {
                    return;
                }

                // Select is lazy, so every constructor runs while the lock is held.
                foreach (var apodn in DeviceClass.AudioProcessingObject.Devices.Select(dn => new AudioProcessingObjectDeviceNode(dn)))
                {
                    if (!_byDeviceInstanceId.ContainsKey(apodn.DeviceNode.InstanceID))
                        _byDeviceInstanceId.Add(apodn.DeviceNode.InstanceID, apodn);
                }
            }
        }

        public static AudioProcessingObjectDeviceNode? GetInstance(DeviceNode deviceNode)
        {
            Monitor.Enter(_byDeviceInstanceId);
            try
            {
                // The lock is released while LoadAll runs, because LoadAll takes the same lock
                // itself, and it is taken again afterwards.
                if (0 == _byDeviceInstanceId.Count)
                {
                    Monitor.Exit(_byDeviceInstanceId);
                    LoadAll();
                    Monitor.Enter(_byDeviceInstanceId);
                }

                _ = new Inf(deviceNode.DriverInfPath, null, Inf.OSVersionProcessingOptions.CurrentHostOnly);

                // The Dictionary indexer throws KeyNotFoundException for a device that is not in
                // the pool.
                return _byDeviceInstanceId[deviceNode.InstanceID];
            }
            finally
            {
                // Exits only if the lock is held, so that a failure between Exit and the re-Enter
                // does not release a lock that was never taken.
                if (Monitor.IsEntered(_byDeviceInstanceId))
                {
                    Monitor.Exit(_byDeviceInstanceId);
                }
            }
        }

        #endregion

        #region Equality

        /// <summary>
        /// Hash and equality both come from the parsed INF, which keeps the two consistent with
        /// each other.
        /// </summary>
        public override int GetHashCode()
        {
            return _audioProcessingObjectInf.GetHashCode();
        }

        public override bool Equals(object? obj)
        {
            return obj is AudioProcessingObjectDeviceNode apodn
                                    && _audioProcessingObjectInf.Equals(apodn._audioProcessingObjectInf);
        }

        #endregion

        #region Properties

        public DeviceNode DeviceNode { get; private set; }
        public List<AudioProcessingObjectCOM> AudioProcessingObjects { get; private set; }
        public string Provider            => DeviceNode.DriverProvider;
        public string DriverVer           => DeviceNode.Version;
        public string CatalogFile         => _audioProcessingObjectInf.CatalogFile;
        public Guid ContainerId           => DeviceNode.ContainerId;
        /// <summary>
        /// Each access builds a new case-insensitive copy, so changing the result does not touch
        /// the device's IDs.
        /// </summary>
        public ISet<string> CompatibleIds => new HashSet<string>(DeviceNode.HardwareIds, StringComparer.OrdinalIgnoreCase);

        #endregion

        #region Private

        private IEnumerable<Guid> _clsids => _sectionHwidsForClsid.Keys;
        private Dictionary<Guid, HashSet<(DORVETRO.Inf.Section Section, IReadOnlyCollection<string> CompatibleHwIds)>> _sectionHwidsForClsid = [];

        private Inf? _audioProcessingObjectInf;
        /// <summary>
        /// The lazy .*? stops at the first closing brace. For example,
        /// "...AudioEngine\AudioProcessingObjects\{X}\FxProperties" captures "{X}", which is then
        /// passed to Guid.Parse in braced form.
        /// </summary>
        private static  Regex _reCLSID = new(@"AudioEngine\\AudioProcessingObjects\\(\{.*?\})", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        #endregion

        #region To String

        public override string ToString() => _audioProcessingObjectInf.ToString();
        public string ToString(string? format)
        {
            // Only "F" and "f" produce the detailed dump; null, empty or any other format falls
            // back to ToString().
            return string.IsNullOrEmpty(format) ? ToString() : format switch
            {
                "F" => WriteDetailed(new StringWriter()).ToString(),
                "f" => WriteDetailed(new StringWriter()).ToString(),
                _ => ToString()
            };
        }

        /// <summary>
        /// Returns the writer it was given, which lets ToString(format) chain .ToString() on the
        /// StringWriter.
        /// </summary>
        public TextWriter WriteDetailed(TextWriter writer, string indent = "")
        {
            DeviceNode.WriteDetailed(writer, indent);
            _audioProcessingObjectInf.WriteDetailed(writer, indent);
            writer.WriteLine($"{indent}AudioProcessingObjects: {AudioProcessingObjects.Count}");

            foreach (var apoCom in AudioProcessingObjects)
            {
                apoCom.WriteDetailed(writer, indent + "\t");

                // For each section that registers this APO's CLSID, prints published INF name ->
                // original INF name -> section -> the device hardware IDs that matched that
                // section.
                foreach (var (Section, CompatibleHwIds) in _sectionHwidsForClsid[apoCom.Clsid])
                {
                    var matchedHwIds = DeviceNode.HardwareIds.Intersect(CompatibleHwIds);
                    var inf = Section.Inf;

                    writer.WriteLine(indent + "\t\tFound in: "
                                       + Path.GetFileName(inf.PublishedName) + " -> "
                                       + Path.GetFileName(inf.OriginalName)  + " -> "
                                       + Section.Name + " -> "
                                       + string.Join(",", matchedHwIds));
                }
            }


            return writer;
        }

        #endregion

    }
}
