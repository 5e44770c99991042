// Stand-in for the IPTV provider's web API and the app-record script: runs the server from the command line.
using System;
using System.IO;
using System.Threading;

namespace Provider
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8080;
            string catalogPath = Path.Combine(AppContext.BaseDirectory, "catalog.json");
            for (int i = 0; i < args.Length; i += 2)
            {
                if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out port)) continue;
                if (args[i] == "--catalog" && i + 1 < args.Length) { catalogPath = args[i + 1]; continue; }
                Console.Error.WriteLine("usage: Provider [--port N] [--catalog PATH]");
                return 2;
            }

            using ProviderServer server = new ProviderServer(port, catalogPath);
            Console.WriteLine("Provider listening on " + server.BaseUrl);
            Console.WriteLine("App record: " + server.BaseUrl + "/exec?action=GETDATA&appid=" + server.AppId);
            Thread.Sleep(Timeout.Infinite);     // runs until the process is killed
            return 0;
        }
    }
}
