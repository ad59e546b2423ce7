// Stand-in for the game's data server www.game-data.example, not that server: on 127.0.0.1:80 it
// answers GET with the files of one folder. Paths under /lb/ go to the leaderboard stand-in, since
// the names of both servers point at this machine's port 80.
using System.Net.Sockets;
using System.Text;

namespace Servers
{
    public sealed class WebServer : LoopbackServer
    {
        readonly string folder;
        public readonly Leaderboard Board = new Leaderboard();

        public WebServer(string folder) : base(80)
        {
            this.folder = folder;
            Start();
        }

        protected override void Serve(NetworkStream stream)
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            string path = request.Length > 1 ? request[1] : "/";
            string file = Path.Combine(folder, Path.GetFileName(path));
            string body = path.StartsWith("/lb/") ? Board.Answer(path) : File.Exists(file) ? File.ReadAllText(file) : null;
            byte[] bytes = Encoding.UTF8.GetBytes(body ?? "Not Found");
            string head = (body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") +
                "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
            stream.Write(Encoding.ASCII.GetBytes(head));
            stream.Write(bytes);
        }
    }
}
