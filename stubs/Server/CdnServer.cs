// Stand-in for the app's backend and its image CDN (not the real services): an HTTP server on
// 127.0.0.1 that serves the files of one folder by path, whatever the host and query string. It
// also answers requests in proxy form (GET http://cdn.example/a.png?... HTTP/1.1), so the addresses
// that the scripts name reach it through the standard http_proxy setting. A missing file is a 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class CdnServer
{
    /// <summary>Starts serving ROOT and returns the port.</summary>
    public static int Start(string root)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                var client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(() => Answer(client, root));
            }
        });
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    static void Answer(TcpClient client, string root)
    {
        using (client)
        {
            var stream = client.GetStream();
            var request = new StreamReader(stream, Encoding.ASCII);
            string target = request.ReadLine()?.Split(' ')[1] ?? "/";
            while (!string.IsNullOrEmpty(request.ReadLine())) { }
            string path = Uri.UnescapeDataString(new Uri(new Uri("http://any/"), target).AbsolutePath);
            string file = Path.Combine(root, path.TrimStart('/'));
            byte[] body = File.Exists(file) ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
            string status = File.Exists(file) ? "200 OK" : "404 Not Found";
            stream.Write(Encoding.ASCII.GetBytes($"HTTP/1.1 {status}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n"));
            stream.Write(body);
        }
    }
}
