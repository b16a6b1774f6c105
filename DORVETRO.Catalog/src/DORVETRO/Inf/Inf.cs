using System;
using System.Collections.Generic;
using System.Linq;

namespace DORVETRO.Inf
{
    /// <summary>
    /// A parsed INF file: its sections in file order, and the names it is known by.
    /// </summary>
    public class Inf
    {
        internal Inf(string originalName, string publishedName)
        {
            OriginalName = originalName;
            PublishedName = publishedName;
        }

        public List<Section> Sections { get; } = new List<Section>();

        /// <summary>
        /// The file name the INF was written with (for a published INF, as the driver database
        /// records it).
        /// </summary>
        public string OriginalName { get; }

        /// <summary>
        /// The file name the INF is read as, for example "oem12.inf".
        /// </summary>
        public string PublishedName { get; }

        /// <summary>
        /// The section of that name, case-insensitive, or null when the file has none.
        /// </summary>
        public Section? this[string name]
            => Sections.FirstOrDefault(section => string.Equals(section.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Two parsed files are equal when their sections, keys and values are, in order; section
        /// names and keys compare case-insensitively, the file names not at all.
        /// </summary>
        public override bool Equals(object? obj)
        {
            return obj is Inf other
                && Sections.Count == other.Sections.Count
                && Sections.Zip(other.Sections, (section, otherSection) =>
                    string.Equals(section.Name, otherSection.Name, StringComparison.OrdinalIgnoreCase)
                    && section.Entries.Count == otherSection.Entries.Count
                    && section.Entries.Zip(otherSection.Entries, (entry, otherEntry) =>
                        string.Equals(entry.Key, otherEntry.Key, StringComparison.OrdinalIgnoreCase)
                        && entry.Values.SequenceEqual(otherEntry.Values)).All(same => same))
                    .All(same => same);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                foreach (var section in Sections)
                {
                    hash = hash * 31 + StringComparer.OrdinalIgnoreCase.GetHashCode(section.Name);
                    foreach (var entry in section.Entries)
                    {
                        hash = hash * 31 + (entry.Key == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(entry.Key));
                        foreach (var value in entry.Values)
                        {
                            hash = hash * 31 + value.GetHashCode();
                        }
                    }
                }
                return hash;
            }
        }
    }
}
