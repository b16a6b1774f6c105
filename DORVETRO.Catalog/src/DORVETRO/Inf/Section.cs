using System;
using System.Collections.Generic;
using System.Linq;

namespace DORVETRO.Inf
{
    /// <summary>
    /// A named section of an INF file; sections repeated in the file are merged into one.
    /// </summary>
    public class Section
    {
        public const string Version = "Version";

        internal Section(Inf inf, string name)
        {
            Inf = inf;
            Name = name;
        }

        public Inf Inf { get; }
        public string Name { get; }
        public List<Entry> Entries { get; } = new List<Entry>();

        /// <summary>
        /// The entries with the given key, case-insensitive, in file order.
        /// </summary>
        public IEnumerable<Entry> this[string key]
            => Entries.Where(entry => string.Equals(entry.Key, key, StringComparison.OrdinalIgnoreCase));
    }
}
