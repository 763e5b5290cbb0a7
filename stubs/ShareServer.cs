// Stand-in for the game's share server (not the real server): a small HTTP server on 127.0.0.1
// that answers POST share/str.php with a message made from the posted "type" and "com" fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class ShareServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();

    /// <summary>The base URL to point ServerExamination.BaseURL at, ending in '/'.</summary>
    public string url { get; }

    /// <summary>Starts on a free port of this machine.</summary>
    public ShareServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            Answer(context);
        }
    }

    static void Answer(HttpListenerContext context)
    {
        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
        Dictionary<string, string> fields = new Dictionary<string, string>();
        foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] kv = pair.Split('=', 2);
            fields[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
        }
        bool known = context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/share/str.php";
        string type, com;
        fields.TryGetValue("type", out type);
        fields.TryGetValue("com", out com);
        byte[] reply = Encoding.UTF8.GetBytes(known ? "Escaped stage " + com + " & shared on " + (type ?? "all") : "not found");
        context.Response.StatusCode = known ? 200 : 404;
        context.Response.ContentType = "text/plain; charset=utf-8";
        context.Response.OutputStream.Write(reply, 0, reply.Length);
        context.Response.Close();
    }

    public void Dispose()
    {
        listener.Close();
    }
}
