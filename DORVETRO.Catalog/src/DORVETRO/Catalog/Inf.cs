/*
 * Loads an INF file through DorvetroInf.Parser, either from %windir%\inf (parsed as Published) or
 * from a given directory (parsed as Other), and exposes its sections and device models.
 * Enumerating an Inf walks the [Manufacturer] entries, picks the models sections that match each
 * entry's target-OS decorations, resolves each model's DDInstall section and yields one Entry per
 * model line. The constructor runs that enumeration once to fill CompatibleIds, so the
 * TargetOSVersionOption passed in decides which decorations feed the set. TargetOSVersion parses
 * and orders decorations such as "NTamd64.10.0", and the host's own version, read with
 * RtlGetVersion, is used to choose among them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Windows.Win32;
using Windows.Win32.System.SystemInformation;
using DorvetroInf = DORVETRO.Inf;

namespace DORVETRO.Catalog
{
    /// <summary>
    /// Represents an INF file and provides methods to handle its associated data.
    /// </summary>
    /// <remarks>
    /// Essentially, this represents an INF file that is (purportedly) available in the system and possibly in the Driver Store in its published form.
    /// </remarks>
    public partial class Inf : IEnumerable<Inf.Entry>
    {
        /// <summary>
        /// Controls how enumeration treats a [Manufacturer] entry that lists decorations; an entry
        /// with no decorations is handled the same way in both modes.
        /// </summary>
        public enum OSVersionProcessingOptions
        {
            /// <summary>
            /// Narrows each decorated manufacturer to the single decoration GetAsWindowsWouldChoose
            /// picks for this machine; enumeration then calls RtlGetVersion.
            /// </summary>
            CurrentHostOnly,
            /// <summary>
            /// Visits every listed decoration in turn, each resolving DDInstall sections with its
            /// own architecture.
            /// </summary>
            All,
        }
        /// <summary>
        /// Set once by the constructor from the parser result; the other members read it assuming
        /// it is non-null.
        /// </summary>
        internal DorvetroInf.Inf? _parsedInf;
        /// <summary>
        /// The caller must set dwOSVersionInfoSize before the call (see GetOSVersionInfo); the
        /// return value is an NTSTATUS code.
        /// </summary>
        [DllImport("ntdll.dll", CharSet = CharSet.Auto)]
        private static extern int RtlGetVersion(ref OSVERSIONINFOEXW versionInfo);

        /// <summary>
        /// Reads the CatalogFile entry of [Version] and takes only its first value.
        /// </summary>
        public string CatalogFile
            => _parsedInf[DorvetroInf.Section.Version][DorvetroInf.Entry.CatalogFile].First().Value;

        public string Provider
            => _parsedInf[DorvetroInf.Section.Version][DorvetroInf.Entry.Provider].First().Value;

        public DorvetroInf.Section this[string section]
            => _parsedInf![section];

        /// <summary>
        /// With "Install" and "amd64" the candidates are Install, Install.nt and Install.ntamd64; a
        /// decoration with no architecture makes ".nt" + null equal ".nt", so the set holds two
        /// names. Exactly one section must match: zero matches, or both Install.NT and
        /// Install.NTamd64 being present, throws instead of returning null.
        /// </summary>
        public DorvetroInf.Section? GetDDInstallSection(string ddInstallSectionName, string arch)
        {
            // Form a list of all candidate section names for the given section name and architecture
            var candidateSectionNames = new[] { "", ".nt", ".nt" + arch }.Select(
                suffix => ddInstallSectionName + suffix)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            // Each section in the list is counted, so two sections whose names match the same
            // candidate count as two.
            var sections = _parsedInf!.Sections.Where(
                section => candidateSectionNames.Contains(section.Name, StringComparer.OrdinalIgnoreCase))
                .ToList();
            if (sections.Count != 1)
            {
                throw new KeyNotFoundException($"{sections.Count} DDInstall section found for {ddInstallSectionName} and architecture {arch} in {Path.GetFileName(OriginalName)}.");
            }
            return sections[0];
        }

        public string OriginalName => _parsedInf!.OriginalName;
        public string PublishedName => _parsedInf!.PublishedName;
        public List<DorvetroInf.Section> Sections => _parsedInf!.Sections;
        /// <summary>
        /// Filled only by the constructor with distinct IDs compared case-insensitively; the
        /// private setter keeps the set instance fixed.
        /// </summary>
        public ISet<string> CompatibleIds { get; private set; }

        /// <summary>
        /// One model line of a models section, carrying the Manufacturer key, the undecorated
        /// models section name, the model key, the resolved DDInstall section, and every value from
        /// the second onward.
        /// </summary>
        public struct Entry
        {
            public string ManufacturerId;
            public string ModelsSection;
            public string DeviceDescription;
            public DorvetroInf.Section Section;
            public IReadOnlyCollection<string> CompatibleHwIds;
            public Entry(string manufacturerId, string modelsSection, string deviceDescription, DorvetroInf.Section section, IReadOnlyCollection<string> compatibleHwIds)
            {
                ManufacturerId = manufacturerId;
                ModelsSection = modelsSection;
                DeviceDescription = deviceDescription;
                Section = section;
                CompatibleHwIds = compatibleHwIds;
            }
        }

        /// <summary>
        /// Read on every enumeration, so changing it after construction affects later enumerations
        /// but not the CompatibleIds gathered by the constructor.
        /// </summary>
        public OSVersionProcessingOptions TargetOSVersionOption = OSVersionProcessingOptions.CurrentHostOnly;

        /// <summary>
        /// new Inf("oem12.inf") reads %windir%\inf\oem12.inf as a Published file, while passing a
        /// directory reads from there as Other. _parsedInf must be assigned before the enumeration
        /// below, because GetEnumerator reads it.
        /// </summary>
        public Inf(string infFilename, string? infDirectoryPath = null, OSVersionProcessingOptions targetOSVersionOption = OSVersionProcessingOptions.CurrentHostOnly)
        {
            CompatibleIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            TargetOSVersionOption = targetOSVersionOption;

            DorvetroInf.Parser.FileLocation location = DorvetroInf.Parser.FileLocation.Other;
            if (infDirectoryPath == null)
            {
                location = DorvetroInf.Parser.FileLocation.Published;
                infDirectoryPath = _defaultInfDirectoryPath;
            }
            var infPath = Path.Combine(
                infDirectoryPath,
                infFilename);
            var dorvetroInfParser = new DorvetroInf.Parser(infPath, location);
            _parsedInf = dorvetroInfParser.Parse();

            // Enumerates every Entry, so exceptions from decoration parsing or choosing, or from a
            // DDInstall lookup, propagate out of the constructor.
            var compatibleIds = this.SelectMany(x => x.CompatibleHwIds).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            // Add distinct compatibleIds to CompatibleIds
            compatibleIds.ForEach(x => CompatibleIds.Add(x));
        }

        /// <summary>
        /// A lazy iterator: nothing is read until it is enumerated, and each pass re-reads the
        /// sections and, in CurrentHostOnly mode, the host version.
        /// </summary>
        public IEnumerator<Entry> GetEnumerator()
        {
            var manufacturerEntries = _parsedInf!["Manufacturer"].Entries;
            foreach (var entry in manufacturerEntries)
            {
                // For "%Mfg% = Models, NTamd64, NTx86" the first value is the base name "Models"
                // and the remaining values are decorations.
                var models_section_name = (string)entry.Values[0];
                // With no decorations the list holds only null: the undecorated models section is
                // read in either mode, and its install sections are looked up by their bare names.
                IEnumerable<TargetOSVersion?> target_os_versions = new TargetOSVersion?[] { null };
                if (entry.Values.Count > 1)
                {
                    // Deferred Select: a malformed decoration throws only when the sequence is
                    // enumerated.
                    target_os_versions = entry.Values.Skip(1).Select(s => TargetOSVersion.Parse((string)s));
                }
                // Example: decorations NTamd64.10.0 and NTx86 on an amd64 host running 10.0 leave
                // only NTamd64.10.0. If none fits the host, the exception ends the enumeration.
                if (TargetOSVersionOption == OSVersionProcessingOptions.CurrentHostOnly && entry.Values.Count > 1)
                {
                    target_os_versions = new[] { TargetOSVersion.GetAsWindowsWouldChoose(target_os_versions!, GetHostOSVersionAsTargetOSVersion()) };
                }
                foreach (var target_os_version in target_os_versions)
                {
                    // Keeps the bare models section for every target and keeps a decorated section
                    // only when its suffix parses to a version equal to the current target.
                    var possibleSections = _parsedInf.Sections.Where(possibleSection =>
                    {
                        if (!possibleSection.Name.StartsWith(models_section_name, StringComparison.OrdinalIgnoreCase))
                        {
                            return false;
                        }
                        if (possibleSection.Name.Length == models_section_name.Length)
                        {
                            return true;
                        }
                        try
                        {
                            // The +1 skips the separator, so "Models.NTamd64.10.0" with base
                            // "Models" gives "NTamd64.10.0". A longer name such as "ModelsExtra"
                            // gives "xtra", which Parse rejects as an architecture.
                            var parts = possibleSection.Name.Substring(models_section_name.Length + 1);
                            if (!string.IsNullOrEmpty(parts))
                            {
                                var parsed = TargetOSVersion.Parse(parts);
                                // With a null target CompareTo throws ArgumentNullException, which
                                // the catch absorbs, so an undecorated manufacturer reads only the
                                // bare section.
                                if (parsed.CompareTo(target_os_version) == 0)
                                {
                                    return true;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // If parsing fails, this section is ignored
                        }
                        return false;
                    });
                    foreach (var possibleSection in possibleSections)
                    {
                        if (possibleSection == null)
                        {
                            continue;
                        }
                        // A section without entries contributes nothing.
                        var targetItems = possibleSection.Entries ?? new List<DorvetroInf.Entry>();
                        foreach (var targetItem in targetItems)
                        {
                            // A model line's key is its device description.
                            string deviceDescription = targetItem.Key ?? "<no device description>";
                            // The first value is the DDInstall section name; a null value skips
                            // the model.
                            var ddInstallName = (string?)targetItem?.Values[0];
                            if (ddInstallName == null)
                            {
                                continue;
                            }
                            // The second value is the model's hardware ID; a null value skips the
                            // model.
                            var compatibleHwId = targetItem?.Values[1];
                            if (compatibleHwId == null)
                            {
                                continue;
                            }
                            DorvetroInf.Section? ddInstallSection;
                            // A decorated target looks up the DDInstall section for that
                            // decoration's architecture, and an undecorated one looks up the bare
                            // name directly.
                            if (target_os_version != null)
                            {
                                ddInstallSection = this.GetDDInstallSection(ddInstallName, target_os_version.Architecture);
                            }
                            else
                            {
                                ddInstallSection = this._parsedInf![ddInstallName];
                            }
                            if (ddInstallSection == null)
                            {
                                continue;
                            }
                            // Takes the hardware ID and all compatible IDs after it. ToHashSet
                            // uses the default case-sensitive comparer, so only exact duplicates
                            // merge here; the constructor merges case-insensitively.
                            var targetCompatibleHwIds = (targetItem?.Values.Cast<string>().Skip(1) ?? Array.Empty<string>()).ToList();
                            // A null Manufacturer key becomes an empty string.
                            yield return new Entry(
                                entry.Key ?? "",
                                models_section_name,
                                deviceDescription,
                                ddInstallSection,
                                targetCompatibleHwIds.ToHashSet()
                            );
                        }
                    }
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Writes the name line, then counted, tab-indented lists of section names and
        /// CompatibleIds. It returns the same writer so that ToString("F") can read the text back
        /// from it.
        /// </summary>
        public TextWriter WriteDetailed(TextWriter writer, string indent = "")
        {
            // Output the mapping between original name and published name, and the paths involved
            writer.WriteLine(indent + PublishedName + " <- " + OriginalName);
            writer.WriteLine($"{indent}Section                : ({Sections.Count})");
            foreach (var section in Sections)
            {
                writer.WriteLine(indent + "\t" + section.Name);
            }

            writer.WriteLine($"{indent}Referenced hardware IDs: ({CompatibleIds.Count})");
            foreach (var compatibleId in CompatibleIds)
            {
                writer.WriteLine(indent + "\t" + compatibleId);
            }
            return writer;
        }  
        
        /// <summary>
        /// Hash and equality both come from the parsed INF, so they stay consistent with each
        /// other.
        /// </summary>
        public override int GetHashCode() => _parsedInf!.GetHashCode();

        public override bool Equals(object? obj)
        {
            if (obj is not Inf other)
            {
                return false;
            }
            return _parsedInf!.Equals(other._parsedInf);
        }

        /// <summary>
        /// Only "F" or "f" selects the detailed multi-line form; null, empty or any other format
        /// gives the short form.
        /// </summary>
        public string ToString(string format)
        {
            if (string.IsNullOrEmpty(format))
            {
                return ToString();
            }
            return format switch
            {
                "F" => WriteDetailed(new StringWriter()).ToString(),
                "f" => WriteDetailed(new StringWriter()).ToString(),
                _ => ToString(),
            };
        }

        public override string ToString() => PublishedName + " <- " + OriginalName;

        /// <summary>
        /// Compared case-insensitively; the Architecture setter rejects any name outside this set.
        /// </summary>
        public static readonly HashSet<string> SupportedArchitectures = new(StringComparer.OrdinalIgnoreCase) { "x86", "ia64", "amd64", "arm", "arm64" };

        /// <summary>
        /// A decoration split into architecture, major, minor, product type, suite mask and build
        /// number, where null means the decoration does not set that field. Ordering compares the
        /// fields in that order.
        /// </summary>
        public class TargetOSVersion : IComparable<TargetOSVersion>, IComparable
        {
            /// <summary>
            /// Sorts descending and skips every decoration for another architecture or that compares
            /// above the given version on the fields the decoration sets, so the first one left is
            /// the highest not above it. Example: with NTamd64.10.0 and NTamd64.6.3 and a host of
            /// amd64 10.0 build 19045, the result is NTamd64.10.0. If every decoration is skipped,
            /// an exception is thrown.
            /// </summary>
            public static TargetOSVersion GetAsWindowsWouldChoose(IEnumerable<TargetOSVersion> targetOSVersions, TargetOSVersion givenVersion)
            {
                // A decoration with no architecture sorts last, because string.Compare ranks null
                // below any string, so it is reached only as a fallback. For NTamd64.10.0 against
                // an amd64 10.0 host, LimitedTo drops the host's other fields and the comparison
                // gives 0, so that decoration is kept.
                var sortedTargetOSVersions = targetOSVersions.OrderByDescending(x => x)
                    .SkipWhile(x => (x.Architecture != null && !string.Equals(x.Architecture, givenVersion.Architecture, StringComparison.OrdinalIgnoreCase))
                        || x.CompareTo(givenVersion.LimitedTo(x)) > 0);
                if (!sortedTargetOSVersions.Any())
                {
                    throw new Exception("No suitable target OS version found.");
                }
                else
                {
                    return sortedTargetOSVersions.First();
                }
            }

            /// <summary>
            /// This version with only the fields that decoration sets, so a field the decoration
            /// leaves out, such as the host's product type, does not rank it below the host.
            /// </summary>
            private TargetOSVersion LimitedTo(TargetOSVersion decoration) => new()
            {
                _architecture = decoration.Architecture == null ? null : Architecture,
                OSMajorVersion = decoration.OSMajorVersion == null ? null : OSMajorVersion,
                OSMinorVersion = decoration.OSMinorVersion == null ? null : OSMinorVersion,
                ProductType = decoration.ProductType == null ? null : ProductType,
                SuiteMask = decoration.SuiteMask == null ? null : SuiteMask,
                BuildNumber = decoration.BuildNumber == null ? null : BuildNumber,
            };

            /// <summary>
            /// Besides the setter, only LimitedTo writes this field, and it copies a value that
            /// already passed the setter's check.
            /// </summary>
            private string? _architecture;
            /// <summary>
            /// Get or set the target OS version architecture.
            /// </summary>
            /// <value>Must be one of "x86", "ia64", "amd64", "arm", or "arm64" (case-insensitive).</value>
            public string? Architecture
            {
                get => _architecture;
                set
                {
                    // Null means any architecture. A value such as "x64" is not in the set and
                    // throws ArgumentException.
                    if (value != null && !SupportedArchitectures.Contains(value))
                    {
                        throw new ArgumentException($"{value} not supported. Architecture must be one of {string.Join(", ", SupportedArchitectures)} (case-insensitive).");
                    }
                    _architecture = value;
                }
            }
            public uint? OSMajorVersion;
            public uint? OSMinorVersion;
            /// <summary>
            /// Only SetProductType and UnsetProductType change it; its enum type comes from the
            /// Win32 bindings.
            /// </summary>
            internal OS_PRODUCT_TYPE? ProductType { get; private set; }
            public uint? SuiteMask;
            public uint? BuildNumber;
            public TargetOSVersion()
            {
            }

            /// <summary>
            /// Each setter returns this so that calls can be chained, as
            /// GetHostOSVersionAsTargetOSVersion does.
            /// </summary>
            public TargetOSVersion SetArchitecture(string? architecture)
            {
                Architecture = architecture;
                return this;
            }

            public TargetOSVersion UnsetArchitecture()
            {
                Architecture = null;
                return this;
            }

            public TargetOSVersion SetOSMajorVersion(uint osMajorVersion)
            {
                OSMajorVersion = osMajorVersion;
                return this;
            }

            public TargetOSVersion UnsetOSMajorVersion()
            {
                OSMajorVersion = null;
                return this;
            }

            public TargetOSVersion SetOSMinorVersion(uint osMinorVersion)
            {
                OSMinorVersion = osMinorVersion;
                return this;
            }

            public TargetOSVersion UnsetOSMinorVersion()
            {
                OSMinorVersion = null;
                return this;
            }

            internal TargetOSVersion SetProductType(OS_PRODUCT_TYPE productType)
            {
                ProductType = productType;
                return this;
            }

            public TargetOSVersion UnsetProductType()
            {
                ProductType = null;
                return this;
            }

            public TargetOSVersion SetSuiteMask(uint suiteMask)
            {
                SuiteMask = suiteMask;
                return this;
            }

            public TargetOSVersion UnsetSuiteMask()
            {
                SuiteMask = null;
                return this;
            }

            public TargetOSVersion SetBuildNumber(uint buildNumber)
            {
                BuildNumber = buildNumber;
                return this;
            }

            public TargetOSVersion UnsetBuildNumber()
            {
                BuildNumber = null;
                return this;
            }

            /// <summary>
            /// Splits on "." and fills the fields by position, leaving a field null when its part
            /// is empty and ignoring parts past the sixth. "NTamd64.10.0...22000" gives amd64, 10,
            /// 0, null, null, 22000. A non-numeric number part throws FormatException, and
            /// Enum.Parse accepts an OS_PRODUCT_TYPE name or number.
            /// </summary>
            public static TargetOSVersion Parse(string s)
            {
                var result = new TargetOSVersion();
                var parts = s.Split('.');
                // An empty string, or one beginning with ".", returns a version with every field
                // null.
                if (parts.Length < 1 || string.IsNullOrEmpty(parts[0]))
                {
                    // .NT
                    return result;
                }

                // The "NT" prefix is removed case-insensitively, so a plain "NT" leaves no
                // architecture.
                if (parts[0].StartsWith("NT", StringComparison.OrdinalIgnoreCase))
                {
                    parts[0] = parts[0].Substring(2);
                }
                if (!string.IsNullOrEmpty(parts[0]))
                {
                    result.SetArchitecture(parts[0]);
                }
                if (parts.Length < 2)
                {
                    return result;
                }
                if (!string.IsNullOrEmpty(parts[1]))
                {
                    result.SetOSMajorVersion(uint.Parse(parts[1]));
                }
                if (parts.Length < 3)
                {
                    return result;
                }
                if (!string.IsNullOrEmpty(parts[2]))
                {
                    result.SetOSMinorVersion(uint.Parse(parts[2]));
                }
                if (parts.Length < 4)
                {
                    return result;
                }
                if (!string.IsNullOrEmpty(parts[3]))
                {
                    result.SetProductType((OS_PRODUCT_TYPE)Enum.Parse(typeof(OS_PRODUCT_TYPE), parts[3]));
                }
                if (parts.Length < 5)
                {
                    return result;
                }
                if (!string.IsNullOrEmpty(parts[4]))
                {
                    result.SetSuiteMask(uint.Parse(parts[4]));
                }
                if (parts.Length < 6)
                {
                    return result;
                }
                if (!string.IsNullOrEmpty(parts[5]))
                {
                    result.SetBuildNumber(uint.Parse(parts[5]));
                }
                return result;
            }

            /// <summary>
            /// "F" in any case writes all six slots, so amd64 with major 10 gives "NTamd64.10....".
            /// Any other format stops at the last set field and gives "NTamd64.10".
            /// </summary>
            public string ToString(string format)
            {
                var prefix = "NT";
                return format.Equals("F", StringComparison.OrdinalIgnoreCase) ? prefix + string.Join(".", this.AsArray().Select(x => x ?? "")) : prefix + string.Join(".", this.AsArray().Take(this.GetLastSetValue()).Select(x => x ?? ""));
            }

            /// <summary>
            /// All checks only that BuildNumber is set; Any checks that at least one field is set.
            /// </summary>
            public bool All() => this.GetLastSetValue() == 6;
            public bool Any() => this.GetLastSetValue() > 0;

            /// <summary>
            /// The slot order matches Parse and GetLastSetValue.
            /// </summary>
            public string?[] AsArray() => [Architecture, OSMajorVersion?.ToString(), OSMinorVersion?.ToString(), ProductType?.ToString(), SuiteMask?.ToString(), BuildNumber?.ToString()];

            /// <summary>
            /// Returns the 1-based position of the last non-null field, or 0 when none is set.
            /// ToString uses it as the count of slots to write.
            /// </summary>
            public int GetLastSetValue()
            {
                int lastSetIndex = 0;
                if (Architecture != null)
                {
                    lastSetIndex = 1;
                }
                if (OSMajorVersion != null)
                {
                    lastSetIndex = 2;
                }
                if (OSMinorVersion != null)
                {
                    lastSetIndex = 3;
                }
                if (ProductType != null)
                {
                    lastSetIndex = 4;
                }
                if (SuiteMask != null)
                {
                    lastSetIndex = 5;
                }
                if (BuildNumber != null)
                {
                    lastSetIndex = 6;
                }
                return lastSetIndex;
            }


            public override string ToString() { return ToString("G"); }

            /// <summary>
            /// Equal when CompareTo returns 0, so the architecture's case is ignored. GetHashCode
            /// lowercases the architecture to agree with this.
            /// </summary>
            public override bool Equals(object? obj)
            {
                if (obj is not TargetOSVersion other)
                {
                    return false;
                }
                return CompareTo(other) == 0;
            }

            public override int GetHashCode() => HashCode.Combine(Architecture?.ToLowerInvariant(), OSMajorVersion, OSMinorVersion, ProductType, SuiteMask, BuildNumber);

            /// <summary>
            /// A null architecture ranks below any architecture. For each numeric field, a set
            /// value ranks above an unset one, so NTamd64 &lt; NTamd64.6.3 &lt; NTamd64.10.0. The
            /// first field that differs decides the result.
            /// </summary>
            public int CompareTo(TargetOSVersion? other)
            {
                if (other == null)
                {
                    throw new ArgumentNullException(nameof(other));
                }

                int result = string.Compare(Architecture, other.Architecture, StringComparison.OrdinalIgnoreCase);
                if (result != 0)
                {
                    return result;
                }

                // If this side is set, comparing with the other side's boxed value gives 1 when
                // the other side is null. If only the other side is set, its comparison is negated
                // to give -1. When both are null the result falls through to 0.
                result = OSMajorVersion?.CompareTo(other.OSMajorVersion) ?? -other.OSMajorVersion?.CompareTo(OSMajorVersion) ?? 0;
                if (result != 0)
                {
                    return result;
                }

                result = OSMinorVersion?.CompareTo(other.OSMinorVersion) ?? -other.OSMinorVersion?.CompareTo(OSMinorVersion) ?? 0;
                if (result != 0)
                {
                    return result;
                }

                result = ProductType?.CompareTo(other.ProductType) ?? -other.ProductType?.CompareTo(ProductType) ?? 0;
                if (result != 0)
                {
                    return result;
                }

                result = SuiteMask?.CompareTo(other.SuiteMask) ?? -other.SuiteMask?.CompareTo(SuiteMask) ?? 0;
                if (result != 0)
                {
                    return result;
                }

                result = BuildNumber?.CompareTo(other.BuildNumber) ?? -other.BuildNumber?.CompareTo(BuildNumber) ?? 0;
                if (result != 0)
                {
                    return result;
                }

                return 0;
            }

            /// <summary>
            /// Any argument that is not a TargetOSVersion, including null, throws
            /// ArgumentException.
            /// </summary>
            public int CompareTo(object? obj)
            {
                if (obj is not TargetOSVersion other)
                {
                    throw new ArgumentException("Object must be of type TargetOSVersion");
                }
                return CompareTo(other);
            }
        }

        /// <summary>
        /// The size field must be filled in before RtlGetVersion is called; the structure is then
        /// returned as filled.
        /// </summary>
        private static OSVERSIONINFOEXW GetOSVersionInfo()
        {
            OSVERSIONINFOEXW versionInfo = new OSVERSIONINFOEXW
            {
                dwOSVersionInfoSize = (uint)Marshal.SizeOf(typeof(OSVERSIONINFOEXW))
            };
            RtlGetVersion(ref versionInfo);
            return versionInfo;
        }

        /// <summary>
        /// The architecture comes from the running process, so a 32-bit process on 64-bit Windows
        /// reports "x86", and any architecture outside the four listed throws. Every field is set,
        /// which makes this the fullest possible version to compare decorations against.
        /// </summary>
        public static TargetOSVersion GetHostOSVersionAsTargetOSVersion()
        {
            var architecture = RuntimeInformation.ProcessArchitecture switch
            {
                Architecture.X86 => "x86",
                Architecture.X64 => "amd64",
                Architecture.Arm => "arm",
                Architecture.Arm64 => "arm64",
                _ => throw new NotSupportedException($"The host architecture {RuntimeInformation.ProcessArchitecture} is not supported."),
            };

            var versionInfo = GetOSVersionInfo();
            var suiteMask = versionInfo.wSuiteMask;
            // A decoration's product type is the workstation, domain controller or server type
            // that RtlGetVersion reports, not the edition that GetProductInfo gives.
            var productType = (OS_PRODUCT_TYPE)versionInfo.wProductType;

            return new TargetOSVersion()
                .SetArchitecture(architecture)
                .SetOSMajorVersion(versionInfo.dwMajorVersion)
                .SetOSMinorVersion(versionInfo.dwMinorVersion)
                .SetProductType(productType)
                .SetSuiteMask(suiteMask)
                .SetBuildNumber(versionInfo.dwBuildNumber);
        }

        /// <summary>
        /// The directory used when the constructor receives no path, for example %windir%\inf.
        /// </summary>
        private static readonly string _defaultInfDirectoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "inf");
    }
}
