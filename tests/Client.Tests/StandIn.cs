using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Stubs.Server;

namespace Client.Tests
{
    /// <summary>
    /// The servers' stand-in, started once in this process on a free loopback port.
    /// </summary>
    public static class StandIn
    {
        public static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
        public static readonly int Port = Start();

        private static int Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            new StubServer(Data, port).Start();
            return port;
        }
    }
}
