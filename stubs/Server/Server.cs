// Stand-in for the game maker's web servers (games.example: list of the maker's games and icons;
// dev.paycheck.example: purchase receipt checks) and for the internet, which this machine has not.
// Not the real servers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class StubServer
{
    readonly string catalogue;
    readonly Dictionary<string, string> paid = new Dictionary<string, string>();
    TcpListener listener;

    public StubServer(string catalogueXmlPath) { catalogue = Path.GetFullPath(catalogueXmlPath); }

    public int Start(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        var t = new Thread(() =>
        {
            while (true)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); } catch { return; }
                new Thread(() => Serve(c)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true };
        t.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    public void Stop() { listener?.Stop(); }

    // Only a test's own call marks a token paid.
    public void MarkPaid(string token, string bundle, string product, int quantity)
    {
        lock (paid) paid[token] = bundle + "|" + product + "|" + quantity;
    }

    static string ReadLine(Stream s)
    {
        var sb = new StringBuilder();
        int b;
        while ((b = s.ReadByte()) >= 0 && b != '\n') if (b != '\r') sb.Append((char)b);
        return b < 0 && sb.Length == 0 ? null : sb.ToString();
    }

    void Serve(TcpClient c)
    {
        using (c)
        using (var s = c.GetStream())
        {
            try
            {
                string line = ReadLine(s);
                if (string.IsNullOrEmpty(line)) return;
                var parts = line.Split(' ');
                if (parts.Length < 2) { Send(s, 400, "Bad Request", "text/plain", Encoding.UTF8.GetBytes("bad request")); return; }
                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                string h;
                while (!string.IsNullOrEmpty(h = ReadLine(s)))
                {
                    int i = h.IndexOf(':');
                    if (i > 0) headers[h.Substring(0, i).Trim()] = h.Substring(i + 1).Trim();
                }
                if (headers.TryGetValue("Expect", out var ex) && ex.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                {
                    var cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                    s.Write(cont, 0, cont.Length);
                }
                int len = headers.TryGetValue("Content-Length", out var cl) && int.TryParse(cl, out var n) ? n : 0;
                var body = new byte[len];
                for (int read = 0, r; read < len; read += r)
                    if ((r = s.Read(body, read, len - read)) <= 0) break;
                string method = parts[0].ToUpperInvariant(), target = parts[1], host, path;
                if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    var u = new Uri(target);
                    host = u.Host; path = u.AbsolutePath;
                }
                else
                {
                    headers.TryGetValue("Host", out host);
                    host = (host ?? "").Split(':')[0];
                    path = target.Split('?')[0];
                }
                Handle(s, method, host.ToLowerInvariant(), path, Encoding.UTF8.GetString(body));
            }
            catch (Exception e) { Console.Error.WriteLine("stand-in server: " + e.Message); }
        }
    }

    void Handle(Stream s, string method, string host, string path, string body)
    {
        if (host == "games.example")
        {
            if (method == "GET" && (path == "/GetApps.php" || path == "/GetApps2.php"))
            { Send(s, 200, "OK", "text/xml", File.ReadAllBytes(catalogue)); return; }
            string name = Uri.UnescapeDataString(path.Substring(path.LastIndexOf('/') + 1));
            string file = Path.Combine(Path.GetDirectoryName(catalogue), name);
            if (name.Length > 0 && !name.Contains("..") && name.IndexOfAny(new[] { '/', '\\' }) < 0 && File.Exists(file))
                Send(s, 200, "OK", "application/octet-stream", File.ReadAllBytes(file));
            else NotFound(s);
        }
        else if (host == "dev.paycheck.example")
        {
            if (method == "POST" && (path == "/services/check_pay/google/index.php" || path == "/services/check_pay/ios/index.php"))
            {
                var answer = Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(Check(body))));
                Send(s, 200, "OK", "text/plain", answer);
            }
            else NotFound(s);
        }
        else Send(s, 502, "Bad Gateway", "text/plain", Encoding.UTF8.GetBytes("no internet on this machine"));
    }

    string Check(string body)
    {
        var f = new Dictionary<string, string>();
        foreach (var pair in body.Split('&'))
        {
            if (pair.Length == 0) continue;
            int i = pair.IndexOf('=');
            string k = i < 0 ? pair : pair.Substring(0, i), v = i < 0 ? "" : pair.Substring(i + 1);
            f[Uri.UnescapeDataString(k.Replace('+', ' '))] = Uri.UnescapeDataString(v.Replace('+', ' '));
        }
        string[] need = { "uid", "bid", "pid", "q", "token" };
        for (int i = 0; i < need.Length; i++)
            if (!f.TryGetValue(need[i], out var v) || v.Length == 0) return "ERR:" + (i + 1);
        lock (paid) return paid.TryGetValue(f["token"], out var p) ? "OK:" + p : "ERR:7";
    }

    static void NotFound(Stream s) { Send(s, 404, "Not Found", "text/plain", Encoding.UTF8.GetBytes("not found")); }

    static void Send(Stream s, int code, string reason, string type, byte[] body)
    {
        var head = Encoding.ASCII.GetBytes("HTTP/1.1 " + code + " " + reason + "\r\nContent-Type: " + type +
            "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\nProxy-Connection: close\r\n\r\n");
        s.Write(head, 0, head.Length);
        s.Write(body, 0, body.Length);
        s.Flush();
    }

    static void Main(string[] args)
    {
        if (args.Length < 2) { Console.Error.WriteLine("usage: Server.exe PORT CATALOGUE.xml"); Environment.Exit(2); }
        int port = new StubServer(args[1]).Start(int.Parse(args[0]));
        Console.WriteLine("stand-in server on 127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
    }
}
