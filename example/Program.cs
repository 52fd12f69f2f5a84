// The start: runs the game as Unity would on a device, driven by typed commands (type help).
//   dotnet run --project example -- [--data FOLDER]
// FOLDER (or the GAME_DATA variable) holds the saved data; an empty one starts a new player.
using System;
using System.IO;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = Environment.GetEnvironmentVariable("GAME_DATA");
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--data") data = args[i + 1];
            }
            Player player = new Player(Path.GetFullPath(data ?? "data"));
            player.Start();
            Host.Log("Type help for the commands.");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    if (!player.Execute(line)) break;
                }
                catch (FormatException e)
                {
                    Host.Log(e.Message);
                }
            }
            return 0;
        }
    }
}
