// Runs the game server stand-in as its own process: dotnet run --project stubs/GameServer [port]
using System;
using System.Threading;

public static class Program
{
    public static void Main(string[] args)
    {
        GameServer server = new GameServer();
        server.Start(args.Length > 0 ? int.Parse(args[0]) : 8080);
        Console.WriteLine("Game server stand-in on " + server.Url);
        Thread.Sleep(Timeout.Infinite);
    }
}
