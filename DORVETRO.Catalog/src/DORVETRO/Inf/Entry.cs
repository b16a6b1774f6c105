using System.Collections.Generic;

namespace DORVETRO.Inf
{
    /// <summary>
    /// One line of a section: "key = value1, value2", or a line without "=" whose Key is null.
    /// </summary>
    public class Entry
    {
        public const string CatalogFile = "CatalogFile";
        public const string Provider = "Provider";

        internal Entry(Section section, string? key, ValueList values)
        {
            Section = section;
            Key = key;
            Values = values;
        }

        public Section Section { get; }
        public string? Key { get; }
        public ValueList Values { get; }
        public string? Value => (string?)Values[0];

        /// <summary>
        /// The comma-separated values of the line, as strings. Reading past the last value gives
        /// null, so a caller can test for an optional value without checking Count first.
        /// </summary>
        public class ValueList : List<object>
        {
            public new object? this[int index] => index < Count ? base[index] : null;
        }
    }
}
