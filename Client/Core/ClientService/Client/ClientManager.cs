using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Client.EntityModels.Menu;
using Core.Model;
using Newtonsoft.Json;

namespace Core.ClientService.Client
{
    /// <summary>
    /// The translation service's client.
    /// </summary>
    public static class ClientManager
    {
        private static string baseUrl;

        /// <summary>
        /// Connects to the service at host and port; true when it answers.
        /// </summary>
        public static async Task<bool> ConnectAsync(string host, int port)
        {
            baseUrl = "http://" + host + ":" + port + "/service/";
            try
            {
                await Task.Run(() => GetServerTime());
                return true;
            }
            catch (WebException)
            {
                return false;
            }
        }

        public static async Task<List<MenuInfo>> GetDomainTypesListAsync(string language)
        {
            using (var web = new WebClient())
                return JsonConvert.DeserializeObject<List<MenuInfo>>(await web.DownloadStringTaskAsync(baseUrl + "domains?language=" + Uri.EscapeDataString(language)));
        }

        /// <summary>
        /// Signs in; the user, or null when the name or password is wrong.
        /// </summary>
        public static async Task<User> LoginAsync(string userName, string password)
        {
            using (var web = new WebClient())
                return JsonConvert.DeserializeObject<User>(await web.UploadStringTaskAsync(baseUrl + "login", JsonConvert.SerializeObject(new { UserName = userName, Password = password })));
        }

        /// <summary>
        /// The server's clock, in the round-trip format, which sorts in time order.
        /// </summary>
        public static string GetServerTime()
        {
            using (var web = new WebClient())
                return web.DownloadString(baseUrl + "time");
        }
    }
}
