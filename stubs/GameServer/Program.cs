// Stand-in for the game server and the chat server, as a console program: serves the client's
// protocol on this machine (see Server), and the chat on URL chat/ (see Chat.cs), until it is killed.
//   GameServer [--url http://127.0.0.1:8080/] [--data FILE]
// --url is the address the client's settings name (DeployManager's default); --data the data
// file, by default GameData.json beside the program.
using System;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            string url = "http://127.0.0.1:8080/";
            string data = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--url") url = args[++i];
                else if (args[i] == "--data") data = args[++i];
            }
            Server server = new Server(url, data);
            server.Start();
            Console.WriteLine("Game server stand-in on " + url + ", chat on " + server.ChatUrl + ", Ctrl+C stops it.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
