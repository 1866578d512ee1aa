// A web server on 127.0.0.1 for the tests: answers each path with the body given (404 for others) and keeps
// the requests. The game's fixed addresses reach it through the http_proxy setting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class LocalServer : IDisposable
{
    /// <summary>
    /// Port 0 lets the system pick a free port; Address reads it back after Start.
    /// </summary>
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly Dictionary<string, byte[]> answers = new Dictionary<string, byte[]>();
    public readonly List<string> requests = new List<string>();

    public LocalServer()
    {
        listener.Start();
        Environment.SetEnvironmentVariable("http_proxy", Address);
        Task.Run(Serve);
    }

    public string Address { get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port; } }

    public LocalServer Answer(string path, string body) { return Answer(path, Encoding.UTF8.GetBytes(body)); }

    public LocalServer Answer(string path, byte[] body)
    {
        answers[path] = body;
        return this;
    }

    async Task Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = await listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            using (client)
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream);
                // Through a proxy the request target is a full URL, which the path step below
                // trims to path and query. A closed connection gives no line, and then the target
                // is "/".
                string target = (reader.ReadLine() ?? "GET / HTTP/1.1").Split(' ')[1];
                // Headers are skipped up to the blank line; any request body is never read.
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                string path = target.StartsWith("http") ? new Uri(target).PathAndQuery : target;
                // Requests are added on the server task while tests read the list, hence the lock.
                lock (requests) requests.Add(path);
                byte[] body;
                // Answers are looked up without the query, so "/a?x=1" gets "/a"'s body, while
                // requests keeps the full "/a?x=1".
                bool found = answers.TryGetValue(path.Split('?')[0], out body);
                body = body ?? new byte[0];
                byte[] head = Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                await stream.WriteAsync(head, 0, head.Length);
                await stream.WriteAsync(body, 0, body.Length);
            }
        }
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("http_proxy", null);
        listener.Stop();
    }
}
