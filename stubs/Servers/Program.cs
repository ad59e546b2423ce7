// Starts the stand-ins for the game's servers on this machine and keeps them until the process ends.
using System.Threading;

using var web = new Servers.WebServer(Path.Combine(AppContext.BaseDirectory, "www"));
using var mail = new Servers.MailServer();
Console.WriteLine("Server stand-ins listening on 127.0.0.1, ports 80 and 25.");
Thread.Sleep(Timeout.Infinite);
