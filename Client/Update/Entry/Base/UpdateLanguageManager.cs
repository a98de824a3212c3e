/*
 * Loads the updater's interface texts from a JSON file for each language. Init must run before
 * Lang and IsForeignVersion are read, because they are only set there.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Update.Entry.Base
{
    public static class UpdateLanguageManager
    {
        public static LangUnit Lang { get; private set; }

        public static bool IsForeignVersion { get; private set; }

        public static void Init(UpdateEntryParas paras)
        {
            IsForeignVersion = paras.IsForeignVersion;
            Lang = Load(paras.UILang);
        }

        /// <summary>
        /// Fills a LangUnit from Lang\[uiLang].json beside the program, each text set by its property name.
        /// </summary>
        public static LangUnit Load(string uiLang)
        {
            // The file is looked up beside the program, not in the working folder. A missing or
            // malformed file makes this method throw.
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lang", uiLang + ".json");
            var lang = new LangUnit(new Uri(path));
            foreach (var text in JObject.Parse(File.ReadAllText(path)).Properties())
            {
                var property = typeof(LangUnit).GetProperty(text.Name);
                // A JSON name with no matching property is skipped by the null check. Each value
                // is converted to its property's own type, so a JSON array can fill an array
                // property. Properties that the file does not name keep their defaults.
                property?.SetValue(lang, text.Value.ToObject(property.PropertyType));
            }
            return lang;
        }
    }
}
