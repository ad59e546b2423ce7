// Part of the server stand-ins: a listener on 127.0.0.1 that serves each connection on a task of its own.
using System.Net;
using System.Net.Sockets;

namespace Servers
{
    public abstract class LoopbackServer : IDisposable
    {
        readonly TcpListener listener;

        protected LoopbackServer(int port) { listener = new TcpListener(IPAddress.Loopback, port); }

        protected void Start()
        {
            listener.Start();
            Task.Run(Accept);
        }

        async Task Accept()
        {
            try
            {
                while (true)
                {
                    var client = await listener.AcceptTcpClientAsync();
                    _ = Task.Run(() => { using (client) Serve(client.GetStream()); });
                }
            }
            catch (ObjectDisposedException) { }
            catch (SocketException) { }
        }

        protected abstract void Serve(NetworkStream stream);

        public void Dispose() => listener.Stop();
    }
}
