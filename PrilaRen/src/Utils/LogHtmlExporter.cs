/*
 * Builds one self-contained HTML page that shows several log files as clickable tabs. Whole lines
 * get a background color, and matched text is wrapped in colored spans. The constructor drops null
 * or empty paths, sorts the rest by a fixed suffix ranking and reads the color rules from a JSON
 * file. Export then writes one tab header per file, one content panel per file, and an inline
 * script that switches between them by index. Header i and panel i are paired only by position, so
 * both loops must visit the files in the same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Windows.Media;
using static System.Net.Mime.MediaTypeNames;

namespace Utils
{
    /// <summary>
    /// JavaScriptSerializer fills these properties by name from the JSON. Any key left out stays
    /// null, and each color pass checks for that before using it.
    /// </summary>
    public class LogColorConfig
    {
        /// <summary>
        /// Maps a literal word to a CSS color. The key is regex-escaped and matched on word
        /// boundaries.
        /// </summary>
        public Dictionary<string, string> WordColors { get; set; }
        public List<LineColorRule> LineRules { get; set; }
        /// <summary>
        /// When empty, ApplyAllColors skips the date/time pass entirely.
        /// </summary>
        public string DateTimeColor { get; set; }
        public List<ExpressionColorRule> ExpressionColors { get; set; }
    }

    /// <summary>
    /// Its Expression is a regex tested against the raw line. The first matching rule in list order
    /// supplies the line's background.
    /// </summary>
    public class LineColorRule
    {
        public string Expression { get; set; }
        public string Color { get; set; }
    }

    /// <summary>
    /// Its Expression is a regex whose matches are wrapped in a span of Color. A rule with an empty
    /// Expression or Color is skipped.
    /// </summary>
    public class ExpressionColorRule
    {
        public string Expression { get; set; }
        public string Color { get; set; }
    }

    public class LogHtmlExporter
    {
        /// <summary>
        /// Export removes each path from this list as it builds the tabs, so after one Export call
        /// the list is empty.
        /// </summary>
        private readonly List<string> _filePaths;
        private readonly LogColorConfig _colorConfig;

        public LogHtmlExporter(IEnumerable<string> filePaths, string colorConfigJsonPath)
        {
            // OrderBy is a stable sort, so files with the same rank keep the caller's order. For
            // example, two unlisted files both ranked 4 stay in the order they were passed.
            _filePaths = (filePaths ?? Enumerable.Empty<string>()).Where(x => !String.IsNullOrEmpty(x)).OrderBy(x =>
            {
                var order = new[]
                {
                    "dorvetro.log",
                    "dorvetro.install.log",
                    "dorvetro.uninstall.log",
                    "dorvetro.setupapi.dev.log",
                };

                // The rank is the index of the first listed suffix the path ends with. So
                // "upgrade-dorvetro.log" ranks 0 because it ends in "dorvetro.log", and unlisted
                // files get 4 and go last.
                var index = Array.FindIndex(order, s => x.EndsWith(s, StringComparison.OrdinalIgnoreCase));
                if (index < 0)
                {
                    return order.Length;
                }
                else
                {
                    return index;
                }
            }).ToList();
            // File.ReadAllText throws for a null or missing path, so the constructor fails without
            // a readable color file.
            _colorConfig = LoadColorConfig(colorConfigJsonPath);
        }

        private LogColorConfig LoadColorConfig(string jsonPath)
        {
            var json = File.ReadAllText(jsonPath);
            var serializer = new JavaScriptSerializer();
            return serializer.Deserialize<LogColorConfig>(json);
        }

        /// <summary>
        /// logPrefix is used only as the HTML-encoded page title and heading, and outputHtmlPath is
        /// overwritten. The whole page is built in memory before a single write, so if any log file
        /// can't be opened, the exception propagates and nothing is written.
        /// </summary>
        public void Export(string logPrefix, string outputHtmlPath)
        {
            var sb = new StringBuilder();
            sb.AppendLine("<!DOCTYPE html>");
            sb.AppendLine("<html><head><meta charset='utf-8'><title>" + WebUtility.HtmlEncode(logPrefix) + "</title>");
            sb.AppendLine(@"<style>
        html, body { min-width: 640px; }
        body { font-family: Consolas, monospace; background: #222; color: white; }
        #page-title { font-size: 24px; text-align: center; margin-bottom: 10px; }    
        .tab { 
            display: inline-block; 
            padding: 8px 16px; 
            cursor: pointer; 
            background: #222; 
            color: white; 
            border: 1px solid #ccc; 
            border-bottom: none; 
            margin-right: 2px; 
            border-top-left-radius: 10px;
            border-top-right-radius: 10px;
        }
        .tab.active { background: #fff; font-weight: bold; color: #222; }
        .tab-content { 
            display: none; 
            border: 1px solid #ccc; 
            padding: 10px; 
            background: #222; 
            color: white; 
            min-height: calc(100vh - 90px); 
            max-height: calc(100vh - 90px); 
            overflow-x: auto; 
            overflow-y: auto; 
            box-sizing: border-box;
        }
        .tab-content.active { display: block; }
        .line { white-space: pre; }
    </style>");
            // showTab(idx) clears 'active' from every tab and panel, then sets it on the pair at
            // idx. It relies on the headers and panels sharing the same order and count. On load,
            // the first tab is shown.
            sb.AppendLine(@"<script>
    function showTab(idx) {
        var tabs = document.getElementsByClassName('tab');
        var contents = document.getElementsByClassName('tab-content');
        for (var i = 0; i < tabs.length; i++) {
            tabs[i].classList.remove('active');
            contents[i].classList.remove('active');
        }
        tabs[idx].classList.add('active');
        contents[idx].classList.add('active');
    }

    window.onload = function() { showTab(0); };
</script>");
            sb.AppendLine("</head><body>");
            sb.AppendLine("<div id='page-title'>" + WebUtility.HtmlEncode(logPrefix) + "</div>");
            sb.AppendLine("<div>");

            int tabIndex = 0;
            var allLogFiles = new List<string>();
            // The loop walks a copy because it removes entries from _filePaths. Removing from the
            // list being enumerated would throw InvalidOperationException.
            foreach (var filePath in new List<string>(_filePaths))
            {
                string fileName = Path.GetFileName(filePath);
                // tabIndex is used in the name only for the "Tab n" fallback. In the markup it
                // becomes the showTab argument that must equal the panel's position.
                string tabName = GetTabName(fileName, tabIndex);

                // tabName is inserted unencoded. It always comes from GetTabName's fixed labels or
                // the "Tab n" form.
                sb.AppendFormat("<div class='tab' onclick='showTab({0})'>{1}</div>", tabIndex, tabName);
                allLogFiles.Add(filePath);

                _filePaths.Remove(filePath);

                tabIndex++;
            }
            sb.AppendLine("</div>");

            // i here equals the tabIndex each file got in the first loop, which keeps header and
            // panel paired.
            for (int i = 0; i < allLogFiles.Count; i++)
            {
                var filePath = allLogFiles[i];

                string[] lines;
                // FileShare.ReadWrite lets the file be read while another process still has it
                // open for writing, as with a log still in use.
                using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var sr = new StreamReader(fs, Encoding.UTF8))
                {
                    var lineList = new List<string>();
                    string line;
                    while ((line = sr.ReadLine()) != null)
                        lineList.Add(line.Replace("'", "\""));

                    lines = lineList.ToArray();
                }

                sb.AppendFormat("<div class='tab-content' id='tab{0}'>", i);
                foreach (var line in lines)
                {
                    // Line rules test the raw line, but the color passes run on HTML-encoded text,
                    // so an expression rule for '<' must match "&lt;".
                    var lineColor = GetLineColor(line);
                    var newLine = ApplyAllColors(WebUtility.HtmlEncode(line));
                    // The background comes from GetLineColor. The span markup is already in
                    // newLine, so it is not encoded again.
                    sb.AppendFormat("<div class='line' style='background:{0};'>{1}</div>", lineColor, newLine);
                }
                sb.AppendLine("</div>");
            }

            sb.AppendLine("</body></html>");
            File.WriteAllText(outputHtmlPath, sb.ToString(), Encoding.UTF8);
        }

        private string GetTabName(string fileName, int index)
        {
            // Suffixes are tested top to bottom, and the first match wins. A suffix must stay
            // above any shorter suffix that it itself ends with: "upgrade-dorvetro.log" also ends
            // with "dorvetro.log", so it has to be checked first to get "Main Upgrade Log".
            if(fileName.EndsWith("upgrade_000_wixmsi.msi.uninstall.log", StringComparison.OrdinalIgnoreCase))
            {
                return "MSI Upgrade Log";
            }
            else if (fileName.EndsWith("wixmsi.msi_rollback.log", StringComparison.OrdinalIgnoreCase))
            {
                return "MSI Rollback Log";
            }
            else if (fileName.EndsWith("wixmsi.msi.upgrade.log", StringComparison.OrdinalIgnoreCase))
            {
                return "MSI Upgrade Log";
            }
            else if (fileName.EndsWith("wixmsi.msi.uninstall.log", StringComparison.OrdinalIgnoreCase))
            {
                return "MSI Uninstall Log";
            }
            else if (fileName.EndsWith("wixmsi.msi.log", StringComparison.OrdinalIgnoreCase))
            {
                return "MSI Log";
            }
            else if (fileName.EndsWith("upgrade_000_wixmsi.msi.uninstall.dorvetro.log", StringComparison.OrdinalIgnoreCase))
            {
                return "DORVETRO MSI Upgrade Log";
            }
            else if (fileName.EndsWith("msi_rollback.dorvetro.log", StringComparison.OrdinalIgnoreCase))
            {
                return "DORVETRO MSI Rollback Log";
            }
            else if (fileName.EndsWith("wixmsi.msi.upgrade.dorvetro.log", StringComparison.OrdinalIgnoreCase))
            {
                return "DORVETRO MSI Upgrade Log";
            }
            else if (fileName.EndsWith("wixmsi.msi.uninstall.dorvetro.log", StringComparison.OrdinalIgnoreCase))
            {
                return "DORVETRO MSI Uninstall Log";
            }
            else if (fileName.EndsWith("msi.dorvetro.log", StringComparison.OrdinalIgnoreCase))
            {
                return "DORVETRO MSI Log";
            }
            else if (fileName.EndsWith("upgrade-dorvetro.log", StringComparison.OrdinalIgnoreCase))
            {
                return "Main Upgrade Log";
            }
            else if (fileName.EndsWith("uninstall-dorvetro.log", StringComparison.OrdinalIgnoreCase))
            {
                return "Main Uninstall Log";
            }
            else if (fileName.EndsWith("dorvetro.log", StringComparison.OrdinalIgnoreCase))
            {
                return "Main Log";
            }
            else if (fileName.EndsWith("dorvetro.install.log", StringComparison.OrdinalIgnoreCase))
            {
                return "DORVETRO Install Log";
            }
            else if (fileName.EndsWith("dorvetro.uninstall.log", StringComparison.OrdinalIgnoreCase))
            {
                return "DORVETRO Uninstall Log";
            }
            else if (fileName.EndsWith("upgrade_000_wixmsi.msi.uninstall.dorvetro.setupapi.dev.log", StringComparison.OrdinalIgnoreCase))
            {
                return "DORVETRO SetupAPI Upgrade Log";
            }
            else if (fileName.EndsWith("_rollback.dorvetro.setupapi.dev.log", StringComparison.OrdinalIgnoreCase))
            {
                return "DORVETRO SetupAPI Rollback Log";
            }
            else if (fileName.EndsWith("wixmsi.msi.upgrade.dorvetro.setupapi.dev.log", StringComparison.OrdinalIgnoreCase))
            {
                return "DORVETRO SetupAPI Upgrade Log";
            }
            else if (fileName.EndsWith("wixmsi.msi.uninstall.dorvetro.setupapi.dev.log", StringComparison.OrdinalIgnoreCase))
            {
                return "DORVETRO SetupAPI Uninstall Log";
            }
            else if (fileName.EndsWith("dorvetro.setupapi.dev.log", StringComparison.OrdinalIgnoreCase))
            {
                return "DORVETRO SetupAPI Log";
            }
            else if (fileName.EndsWith("upgrade.log", StringComparison.OrdinalIgnoreCase))
            {
                return "Wix Upgrade Log";
            }
            else if (fileName.EndsWith(".log", StringComparison.OrdinalIgnoreCase))
            {
                // Any .log name that missed every more specific suffix above gets this label.
                return "DORVETRO Install Log";
            }
            else
            {
                // Only names not ending in ".log" reach here. The label is one-based, so index 2
                // gives "Tab 3".
                return $"Tab {index + 1}";
            }
        }

        /// <summary>
        /// Runs three passes in order: expression rules, then the date/time pattern, then word
        /// colors. Each pass works on the previous pass's output, including the span markup it
        /// inserted. Regexes are built on every call, and an invalid rule expression throws
        /// ArgumentException, which ends Export.
        /// </summary>
        private string ApplyAllColors(string line)
        {
            if (_colorConfig?.ExpressionColors != null)
            {
                foreach (var rule in _colorConfig.ExpressionColors)
                {
                    if (!string.IsNullOrEmpty(rule.Expression) && !string.IsNullOrEmpty(rule.Color))
                    {
                        var regex = new Regex(rule.Expression);
                        // A MatchEvaluator inserts rule.Color and the match text literally. A '$'
                        // in either is therefore not read as a substitution, unlike the
                        // replacement strings used in the date and word passes.
                        line = regex.Replace(line, m => $"<span style='color:{rule.Color};'>{m.Value}</span>");
                    }
                }
            }

            if (!string.IsNullOrEmpty(_colorConfig?.DateTimeColor))
            {
                // Matches times with milliseconds after a colon, such as 12:34:56:789, and
                // day/month/four-digit-year forms followed by a time and an optional AM/PM.
                var regex = new Regex(@"(\d{1,2}:\d{2}:\d{2}:\d{3}|\d{1,2}/\d{1,2}/\d{4}\s+\d{1,2}:\d{2}:\d{2}\s*(AM|PM)?)");
                // $0 puts the whole match back inside the span.
                line = regex.Replace(line, $"<span style='color:{_colorConfig.DateTimeColor};'>$0</span>");
            }

            if (_colorConfig?.WordColors != null)
            {
                foreach (var kv in _colorConfig.WordColors)
                {
                    var word = Regex.Escape(kv.Key);
                    var color = kv.Value;
                    // IgnoreCase and \b mean a key "Error" colors "error" and "ERROR" but not the
                    // "Error" inside "Errors".
                    line = Regex.Replace(line, $@"\b{word}\b", $"<span style='color:{color};'>$0</span>", RegexOptions.IgnoreCase);
                }
            }

            return line;
        }

        /// <summary>
        /// Returns the Color of the first LineRule whose regex matches the raw line. It returns
        /// "transparent" when no rule matches or none are configured.
        /// </summary>
        private string GetLineColor(string line)
        {
            if (_colorConfig?.LineRules != null)
            {
                foreach (var rule in _colorConfig.LineRules)
                {
                    if (System.Text.RegularExpressions.Regex.IsMatch(line, rule.Expression))
                    {
                        return rule.Color;
                    }
                }
            }
            return "transparent";
        }

        /// <summary>
        /// Same word pass as in ApplyAllColors but case-sensitive, so a key "Error" leaves "ERROR"
        /// uncolored.
        /// </summary>
        private string ApplyWordColors(string line)
        {
            if (_colorConfig?.WordColors != null)
            {
                foreach (var kv in _colorConfig.WordColors)
                {
                    var word = System.Text.RegularExpressions.Regex.Escape(kv.Key);
                    var color = kv.Value;
                    line = System.Text.RegularExpressions.Regex.Replace(
                        line,
                        $@"\b{word}\b",
                        $"<span style='color:{color};'>$0</span>"
                    );
                }
            }
            return line;
        }

        /// <summary>
        /// Unlike ApplyAllColors, which skips this pass when no color is set, this method falls
        /// back to "lime" and always wraps matches.
        /// </summary>
        private string ApplyDateTimeColor(string line)
        {
            string colorString = string.IsNullOrEmpty(_colorConfig?.DateTimeColor) ? "lime" : _colorConfig.DateTimeColor;

            var regex = new Regex(@"(\d{1,2}:\d{2}:\d{2}:\d{3}|\d{1,2}/\d{1,2}/\d{4}\s+\d{1,2}:\d{2}:\d{2}\s*(AM|PM)?)");
            return regex.Replace(line, $"<span style='color:{colorString};'>$0</span>");
        }

        /// <summary>
        /// Same loop as the first pass of ApplyAllColors, run on its own.
        /// </summary>
        private string ApplyExpressionColors(string line)
        {
            if (_colorConfig?.ExpressionColors != null)
            {
                foreach (var rule in _colorConfig.ExpressionColors)
                {
                    if (!string.IsNullOrEmpty(rule.Expression) && !string.IsNullOrEmpty(rule.Color))
                    {
                        var regex = new Regex(rule.Expression);
                        line = regex.Replace(line, m => $"<span style='color:{rule.Color};'>{m.Value}</span>");
                    }
                }
            }
            return line;
        }
    }
}
