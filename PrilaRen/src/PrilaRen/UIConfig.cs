using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace PrilaRen
{
    /// <summary>
    /// Window and language settings, read from the embedded uiconfig.json.
    /// </summary>
    public class UIConfig
    {
        public double windowWidth { get; set; }
        public string appIcon { get; set; }
        public string sideImage { get; set; }
        public string languageDefault { get; set; }
        public List<string> languages { get; set; } = new List<string>();

        /// <summary>
        /// Returns null when the settings are not embedded.
        /// </summary>
        public static UIConfig Load()
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("PrilaRen.uiconfig.json"))
            {
                if (stream == null)
                    return null;
                using (StreamReader reader = new StreamReader(stream))
                    return JsonConvert.DeserializeObject<UIConfig>(reader.ReadToEnd());
            }
        }
    }
}
