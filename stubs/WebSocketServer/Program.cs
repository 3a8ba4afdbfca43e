// Starts the game's server stand-in on 127.0.0.1 at the port the shipped Resources/WebSocketProxySettings_proto.bytes
// selects, until Enter or Ctrl+C (with no console input, until it is stopped); saves are kept in memory while it runs. Usage: [settings folder] (the folder of the
// server-side settings files, "<T>_proto_version.txt" and "<T>_proto.bytes"; default: none).
using System;
using System.Threading;

namespace GameServerStandIn
{
    public static class Program
    {
        public const int Port = 7870;

        public static void Main(string[] args)
        {
            using (GameServer server = new GameServer(args.Length > 0 ? args[0] : null, Port))
            {
                Console.WriteLine("Game server stand-in on " + server.Url + "; Enter or Ctrl+C stops it.");
                ManualResetEventSlim stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                new Thread(() => { if (Console.ReadLine() != null) stop.Set(); }) { IsBackground = true }.Start();
                stop.Wait();
            }
        }
    }
}
