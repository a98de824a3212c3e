using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Lib.Update.Client
{
    /// <summary>
    /// The update server's client: checks a tag's version and downloads its files.
    /// </summary>
    public static class ClientManager
    {
        private static string baseUrl;
        private static string tempFolder;
        private static string tag;

        public static UpdateProxy Proxy { get; private set; }

        public static void Init(string server, int port, string tempFolder, string tag)
        {
            baseUrl = "http://" + server + ":" + port + "/update/";
            ClientManager.tempFolder = tempFolder;
            ClientManager.tag = tag;
            Proxy = new UpdateProxy(baseUrl);
        }

        /// <summary>
        /// Downloads the tag's files into the temp folder, reporting the percent done after each,
        /// and returns that folder.
        /// </summary>
        public static async Task<string> DownloadAsync(Action<double> progress)
        {
            using (var web = new WebClient())
            {
                var files = JsonConvert.DeserializeObject<List<string>>(await web.DownloadStringTaskAsync(baseUrl + "files?tag=" + Uri.EscapeDataString(tag)));
                for (int i = 0; i < files.Count; i++)
                {
                    var target = Path.Combine(tempFolder, files[i]);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    await web.DownloadFileTaskAsync(baseUrl + "file?tag=" + Uri.EscapeDataString(tag) + "&path=" + Uri.EscapeDataString(files[i]), target);
                    progress(Math.Round((i + 1) * 100.0 / files.Count, 2));
                }
            }
            return tempFolder;
        }
    }
}
