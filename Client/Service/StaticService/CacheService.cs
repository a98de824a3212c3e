/*
 * Holds one process-wide CacheService.Current whose properties different parts of the program read
 * and set while it runs. The login screen and the tests set DomainType, SepicalLang, ViewProcess
 * and the other flags on it, so a value that one caller sets stays in place for the next caller.
 */
using Core.Model;

namespace Client.Service.StaticService
{
    public enum CurrentViewProcess
    {
        Login,
        Main
    }

    /// <summary>
    /// The state that the program's parts share while it runs.
    /// </summary>
    public class CacheService
    {
        /// <summary>
        /// Built once when the type is first used; the property has no setter, so only its
        /// properties change.
        /// </summary>
        public static CacheService Current { get; } = new CacheService();

        public bool IsTranslating { get; set; }
        public string TransFileName { get; set; }
        public string ProjectName { get; set; }
        public bool IsBatchTranslate { get; set; }
        public bool IsOffVersion { get; set; }
        public bool IsShowGuide { get; set; }
        public string DomainType { get; set; }
        public string SepicalLang { get; set; }
        public User User { get; set; }
        public bool IsInitConnected { get; set; }
        public bool IsCustom { get; set; }
        public string CustomNameShort { get; set; }
        public string CustomName { get; set; }
        /// <summary>
        /// Starts as Login, the enum's first member and so its default value.
        /// </summary>
        public CurrentViewProcess ViewProcess { get; set; }
    }
}
