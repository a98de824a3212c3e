/*
 * Keeps the language strings loaded for a UI language name; Lang is null until Load runs.
 */
using Update.Entry.Base;

namespace Client.Basic
{
    public static class LanguageManager
    {
        public static LangUnit Lang { get; private set; }

        public static void Load(string uiLang)
        {
            Lang = UpdateLanguageManager.Load(uiLang);
        }
    }
}
