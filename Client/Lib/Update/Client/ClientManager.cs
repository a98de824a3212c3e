using System;
using System.Threading.Tasks;

namespace Lib.Update.Client
{
    public static class ClientManager
    {
        public static UpdateProxy Proxy { get; private set; }

        public static void Init(string server, int port, string tempFolder, string tag)
        {
            throw new NotImplementedException();
        }

        public static Task<string> DownloadAsync(Action<double> progress)
        {
            throw new NotImplementedException();
        }
    }
}
