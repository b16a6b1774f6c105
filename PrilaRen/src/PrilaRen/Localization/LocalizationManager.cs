/*
 * Loads one JSON table of UI strings from the assembly's embedded resources and serves lookups
 * from it through static state. Load resolves a culture in up to three steps. It first tries the
 * full culture name, then its language part; each is used only when it is listed in the UI
 * config's languages and present as a resource. Otherwise it loads a fallback file. The chosen
 * culture is recorded in CultureName, which the install page also reads to pick its EULA file. Get
 * reads whatever table Load last stored, and before any Load every key comes back marked as
 * missing.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using PrilaRen.Pages;

namespace PrilaRen.Localization
{
    public static class LocalizationManager
    {
        /// <summary>
        /// Replaced as a whole at the end of each Load and never merged, so keys from an earlier
        /// culture don't survive a reload.
        /// </summary>
        private static Dictionary<string, string> _strings = new Dictionary<string, string>();

        public static string CultureName { get; private set; } = "en"; // property

        public static bool LangDebug { get; set; } = false; // property
        
        public static void Load(string cultureName, string cultureParam)
        {
            
            if (cultureParam != null)
            {
                cultureName = cultureParam; // override from command line
                App.Logger.WriteLine($"Overriding culture to '{cultureName}' from command line parameter.");
            }
            Assembly assembly = Assembly.GetExecutingAssembly();

            var langPart = cultureName.Split('-')[0]; // e.g. "en" from "en-US"

            // Example: "de-AT" yields strings-de-AT.json, then strings-de.json, then by default
            // strings-en.json, tried in that order below.
            string formattedResourceName = $"PrilaRen.Locales.strings-{cultureName}.json";
            string formattedResourceNameNeutral = $"PrilaRen.Locales.strings-{langPart}.json";
            string fallbackResourceName = $"PrilaRen.Locales.strings-en.json";
            string fallbackMarker = "en"; // marker for fallback language

            var uiConfig = UIConfig.Load();

            // If no command line parameter is given, use the default language from the config

            if (string.IsNullOrEmpty(cultureParam))
            {
                // The config default replaces the English fallback only when no culture parameter
                // was given; with one, the fallback stays "en".
                if (uiConfig != null)
                {
                    if (!string.IsNullOrEmpty(uiConfig.languageDefault))
                    {
                        fallbackResourceName = $"PrilaRen.Locales.strings-{uiConfig.languageDefault}.json";
                        fallbackMarker = uiConfig.languageDefault;
                    }
                }
            }
            // Stays null only if the JSON text deserializes to null; the last line then swaps in
            // an empty table, so every Get reports a missing key.
            Dictionary<string, string> loadedStrings = null;

            // Without settings no language is listed, so the fallback is loaded.
            if (uiConfig != null && uiConfig.languages.Contains(cultureName) && ResourceExists(assembly, formattedResourceName))
            {
                // Both tests must pass: a resource that is embedded but not listed in the config
                // is skipped.
                using (Stream stream = assembly.GetManifestResourceStream(formattedResourceName))
                using (StreamReader reader = new StreamReader(stream))
                {
                    string json = reader.ReadToEnd();
                    loadedStrings = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
                }
                CultureName = cultureName;
                App.Logger.WriteLine("Loaded specific localization for " + CultureName);
            }
            // Step 2: Try language-only (e.g. "en")
            else if (uiConfig != null && uiConfig.languages.Contains(langPart) && ResourceExists(assembly, formattedResourceNameNeutral))
            {
                using (Stream stream = assembly.GetManifestResourceStream(formattedResourceNameNeutral))
                using (StreamReader reader = new StreamReader(stream))
                {
                    string json = reader.ReadToEnd();
                    loadedStrings = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
                }
                // Example: "fr-CA" with only "fr" listed lands here and records "fr", not "fr-CA".
                CultureName = langPart;
                App.Logger.WriteLine("Loaded neutral localization for " + CultureName);

            }
            // Step 3: Fallback to the default language
            else
            {
                // Reached when no config is loaded or neither name matched; this resource is
                // opened without the existence check used above.
                using (Stream stream = assembly.GetManifestResourceStream(fallbackResourceName))
                using (StreamReader reader = new StreamReader(stream))
                {
                    string json = reader.ReadToEnd();
                    loadedStrings = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
                }
                CultureName = fallbackMarker;
                App.Logger.WriteLine("Loaded fallback localization for " + CultureName);
            }

            _strings = loadedStrings ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// Returns the stored text, tagged with the active culture when LangDebug is on, e.g.
        /// "Close" under "de" becomes "Close[de]". A missing key Title comes back as "!Title!", so
        /// gaps show on screen rather than as blanks.
        /// </summary>
        public static string Get(string key)
        {
            if (_strings.TryGetValue(key, out var value))
            {
                if (LangDebug)
                    value += $"[{CultureName}]";
                return value;
            }
            return $"!{key}!"; // fallback if missing
        }

        /// <summary>
        /// Compares with exact, case-sensitive equality against every manifest resource name.
        /// </summary>
        private static bool ResourceExists(Assembly assembly, string resourceName)
        {
            // Get all resource names embedded in the assembly
            string[] resourceNames = assembly.GetManifestResourceNames();

            foreach (var name in resourceNames)
            {
                if (name == resourceName)
                    return true;
            }
            return false;
        }
    }

}
