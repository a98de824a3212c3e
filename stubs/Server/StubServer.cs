// Stand-in for the update server and the translation service, neither of which can be had.
// It answers over HTTP with JSON on 127.0.0.1, computing each answer from its data folder:
//   update/<tag>/version.txt  the newest version of a tag;  update/<tag>/files/  its files
//   domains/<language>.json   the domain types of a language
//   users.json                the users it signs in, name to password
// and it tells its own clock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Stubs.Server
{
    public class StubServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string data;

        public StubServer(string dataFolder, int port)
        {
            data = Path.GetFullPath(dataFolder);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    var _ = Task.Run(() => Answer(context));
                }
            });
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Answer(HttpListenerContext context)
        {
            var query = context.Request.QueryString;
            var response = context.Response;
            try
            {
                byte[] body;
                switch (context.Request.Url.AbsolutePath)
                {
                    case "/update/check":
                        var newest = new Version(File.ReadAllText(Path.Combine(data, "update", query["tag"], "version.txt")).Trim());
                        body = Json(new { NeedUpdate = newest > new Version(query["version"]), NewVersion = newest.ToString() });
                        break;
                    case "/update/files":
                        var root = Files(query["tag"]);
                        body = Json(Directory.GetFiles(root, "*", SearchOption.AllDirectories).Select(f => f.Substring(root.Length + 1).Replace('\\', '/')));
                        break;
                    case "/update/file":
                        body = File.ReadAllBytes(Path.Combine(Files(query["tag"]), query["path"]));
                        break;
                    case "/service/domains":
                        body = File.ReadAllBytes(Path.Combine(data, "domains", query["language"] + ".json"));
                        break;
                    case "/service/login":
                        var login = JsonConvert.DeserializeObject<Dictionary<string, string>>(new StreamReader(context.Request.InputStream).ReadToEnd());
                        var users = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Path.Combine(data, "users.json")));
                        string password;
                        var known = users.TryGetValue(login["UserName"], out password) && password == login["Password"];
                        body = Json(known ? new { UserName = login["UserName"] } : null);
                        break;
                    case "/service/time":
                        body = Encoding.UTF8.GetBytes(DateTime.UtcNow.ToString("o"));
                        break;
                    default:
                        response.StatusCode = 404;
                        body = new byte[0];
                        break;
                }
                response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception ex)
            {
                response.StatusCode = ex is IOException ? 404 : 500;
            }
            response.Close();
        }

        private string Files(string tag)
        {
            return Path.Combine(data, "update", tag, "files");
        }

        private static byte[] Json(object value)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
        }
    }

    public static class Program
    {
        /// <summary>
        /// Server.exe PORT [DATA_FOLDER]: serves until Enter is pressed.
        /// </summary>
        public static void Main(string[] args)
        {
            var data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            using (var server = new StubServer(data, int.Parse(args[0])))
            {
                server.Start();
                Console.WriteLine("Serving " + data + " on 127.0.0.1:" + args[0]);
                Console.ReadLine();
            }
        }
    }
}
