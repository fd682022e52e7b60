// Stand-in for the game's server: listens on the setting GAME_SERVER until stopped.
var server = new GameServer.Server(Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:5080");
server.Start();
Console.WriteLine("game server stand-in on " + server.Address);
Thread.Sleep(Timeout.Infinite);
