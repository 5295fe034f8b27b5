// Stands in for the publisher's cross-promotion web server (the games list and the icon files).
// It listens on 127.0.0.1 at a free port and serves the files of a folder by the request's path,
// both when asked directly and when asked as an HTTP proxy (an absolute url in the request line),
// so a fixed host such as the game's icon address is served here once HttpClient.DefaultProxy is
// a WebProxy at Url. It never connects anywhere itself.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace PromoStandIn
{
    public sealed class PromoServer : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly string root;

        public PromoServer(string folder)
        {
            root = Path.GetFullPath(folder);
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            Task.Run(Accept);
        }

        /// <summary>The server's own address, to ask it directly or to use it as the proxy.</summary>
        public string Url { get; }

        private async Task Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Serve(client));
            }
        }

        /// <summary>
        /// Answers one GET with the file at the request's path under the folder, or 404, and
        /// closes the connection.
        /// </summary>
        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }
                    string target = requestLine.Length > 1 ? requestLine[1] : "/";
                    string path = target.StartsWith("http://") ? new Uri(target).AbsolutePath : target.Split('?')[0];
                    string file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(path).TrimStart('/')));
                    bool found = file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file);
                    byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("Not Found");
                    string head = (found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(head));
                    stream.Write(body);
                }
            }
            catch (IOException)
            {
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
