using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace DORVETRO.Inf
{
    /// <summary>
    /// Reads an INF file: [section] headers, "key = value1, value2" and keyless lines, ';'
    /// comments outside double quotes, quoted values ("" inside quotes is one quote), '\' at the
    /// end of a line continuing it, and %token% replaced from [Strings] (%% is a literal %).
    /// </summary>
    public class Parser
    {
        public enum FileLocation
        {
            /// <summary>
            /// A published INF such as "oem12.inf": read from the Windows inf folder, its original
            /// name taken from the driver database in the registry.
            /// </summary>
            Published,
            /// <summary>
            /// Any other file: read from the path as given, which also gives both names.
            /// </summary>
            Other,
        }

        private readonly string _path;
        private readonly FileLocation _location;
        private static readonly Regex _reToken = new(@"%([^%]*)%", RegexOptions.Compiled);

        public Parser(string path, FileLocation location)
        {
            _path = path;
            _location = location;
        }

        public Inf Parse()
        {
            var publishedName = Path.GetFileName(_path);
            var originalName = publishedName;
            var filePath = _path;
            if (_location == FileLocation.Published)
            {
                filePath = Path.Combine(Environment.GetEnvironmentVariable("windir"), "inf", publishedName);
                using var key = Registry.LocalMachine.OpenSubKey(@"DRIVERS\DriverDatabase\DriverInfFiles\" + publishedName);
                // The default value lists driver store packages such as "mydriver.inf_amd64_0123abcd";
                // the original name runs up to and including ".inf".
                var packageId = ((string[])key!.GetValue(null))[0];
                originalName = packageId.Substring(0, packageId.IndexOf(".inf_", StringComparison.OrdinalIgnoreCase) + 4);
            }

            var inf = new Inf(originalName, publishedName);
            // Lines are kept unsubstituted until [Strings], wherever it is, has been read.
            var lines = new List<(Section Section, string? Key, List<string> Values)>();
            Section? section = null;
            var logicalLine = new StringBuilder();
            foreach (var physicalLine in File.ReadLines(filePath))
            {
                var line = StripComment(physicalLine).TrimEnd();
                if (line.EndsWith("\\"))
                {
                    logicalLine.Append(line, 0, line.Length - 1);
                    continue;
                }
                var text = logicalLine.Append(line).ToString().Trim();
                logicalLine.Clear();
                if (text.Length == 0)
                {
                    continue;
                }
                if (text[0] == '[')
                {
                    var name = text.Substring(1, text.IndexOf(']') - 1).Trim();
                    section = inf[name];
                    if (section == null)
                    {
                        section = new Section(inf, name);
                        inf.Sections.Add(section);
                    }
                    continue;
                }
                // Lines before the first section belong to none and are dropped.
                if (section != null)
                {
                    lines.Add(SplitLine(section, text));
                }
            }

            var noStrings = new Dictionary<string, string>();
            var strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var (lineSection, key, values) in lines)
            {
                if (key != null && values.Count > 0 && string.Equals(lineSection.Name, "Strings", StringComparison.OrdinalIgnoreCase))
                {
                    strings[key] = Substitute(values[0], noStrings);
                }
            }
            foreach (var (lineSection, key, values) in lines)
            {
                var entryValues = new Entry.ValueList();
                values.ForEach(value => entryValues.Add(Substitute(value, strings)));
                lineSection.Entries.Add(new Entry(lineSection, key == null ? null : Substitute(key, strings), entryValues));
            }
            return inf;
        }

        private static string StripComment(string line)
        {
            var quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == '"')
                {
                    quoted = !quoted;
                }
                else if (line[i] == ';' && !quoted)
                {
                    return line.Substring(0, i);
                }
            }
            return line;
        }

        /// <summary>
        /// Splits a line at its first '=' and its commas outside quotes. Blanks around each part
        /// are dropped, blanks inside quotes kept, and the quotes themselves removed.
        /// </summary>
        private static (Section, string?, List<string>) SplitLine(Section section, string text)
        {
            string? key = null;
            var values = new List<string>();
            var part = new StringBuilder();
            // The length of part up to its last quoted or non-blank character.
            var kept = 0;
            var quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (c == '"')
                {
                    if (quoted && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        part.Append(c);
                        kept = part.Length;
                        i++;
                    }
                    else
                    {
                        quoted = !quoted;
                    }
                }
                else if (quoted || !char.IsWhiteSpace(c) && c != '=' && c != ',')
                {
                    part.Append(c);
                    kept = part.Length;
                }
                else if (c == '=' && (key != null || values.Count > 0))
                {
                    part.Append(c);
                    kept = part.Length;
                }
                else if (c == '=' || c == ',')
                {
                    var done = part.ToString(0, kept);
                    if (c == '=')
                    {
                        key = done;
                    }
                    else
                    {
                        values.Add(done);
                    }
                    part.Clear();
                    kept = 0;
                }
                else if (part.Length > 0)
                {
                    part.Append(c);
                }
            }
            values.Add(part.ToString(0, kept));
            return (section, key, values);
        }

        private static string Substitute(string text, Dictionary<string, string> strings)
        {
            return _reToken.Replace(text, match =>
            {
                var token = match.Groups[1].Value;
                if (token.Length == 0)
                {
                    return "%";
                }
                // A token that [Strings] does not define is left as written.
                return strings.TryGetValue(token, out var value) ? value : match.Value;
            });
        }
    }
}
