/*
 * Holds the update server's base URL and asks its check endpoint whether an update is due. The tag
 * is escaped and the version is written as text. The JSON answer becomes a CheckVersionResult.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Lib.Update
{
    public class UpdateProxy
    {
        private readonly string baseUrl;

        public UpdateProxy(string baseUrl)
        {
            this.baseUrl = baseUrl;
        }

        /// <summary>
        /// Asks the server whether a newer version than the given one stands under the tag.
        /// </summary>
        public async Task<CheckVersionResult> CheckVersionAsync(Version version, string tag)
        {
            using (var web = new WebClient())
            {
                var json = await web.DownloadStringTaskAsync(baseUrl + "check?tag=" + Uri.EscapeDataString(tag) + "&version=" + version);
                // VersionConverter turns the JSON version string into a Version; a missing field
                // keeps its default, false or null.
                return JsonConvert.DeserializeObject<CheckVersionResult>(json, new VersionConverter());
            }
        }
    }

    public class CheckVersionResult
    {
        public bool NeedUpdate { get; set; }
        public Version NewVersion { get; set; }
    }
}
