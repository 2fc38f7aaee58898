// Runs the Seltatec server stand-in (Server.cs) until killed:
// SeltatecServer.exe [--data FILE] [--ftp-root DIR] [--web-root DIR]
using System;
using System.IO;
using System.Threading;

namespace SeltatecServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string data = Path.Combine(dir, "users.txt");
            string ftp = dir;
            string web = dir;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--data")
                {
                    data = args[i + 1];
                }
                else if (args[i] == "--ftp-root")
                {
                    ftp = args[i + 1];
                }
                else if (args[i] == "--web-root")
                {
                    web = args[i + 1];
                }
            }
            Server server = new Server(data, ftp, web);
            server.Start();
            foreach (Network net in server.Networks)
            {
                Console.WriteLine(net.Name + " listening on " + net.Address + ":" + net.Port + ", domain " + net.Domain);
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
