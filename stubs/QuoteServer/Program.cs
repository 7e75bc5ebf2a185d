// QuoteServer: a small working replacement of the house builder's web server
// (ping.php, Query.php) for running the app locally. It serves on 127.0.0.1 only
// and appends the users, quotes and mails it receives to text files in a records folder.

using System.Net;
using System.Text;

namespace QuoteServer;

public sealed class Server : IDisposable
{
    private readonly int port;
    private readonly string recordsDir;
    private readonly HttpListener listener = new HttpListener();
    private readonly object fileLock = new object();

    public Server(int port, string recordsDir)
    {
        this.port = port;
        this.recordsDir = recordsDir;
        Directory.CreateDirectory(recordsDir);
    }

    public string BaseUrl => $"http://127.0.0.1:{port}/db/";

    public void Start()
    {
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        new Thread(Loop) { IsBackground = true, Name = "QuoteServer" }.Start();
    }

    public void Dispose()
    {
        try { listener.Close(); } catch (ObjectDisposedException) { }
    }

    private void Loop()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception)
            {
                if (!listener.IsListening) return; // stopped by Dispose
                continue;
            }

            try { Handle(context); }
            catch (Exception e)
            {
                Console.WriteLine($"error handling request: {e.Message}");
                try { context.Response.Abort(); } catch (Exception) { }
            }
        }
    }

    private void Handle(HttpListenerContext context)
    {
        var request = context.Request;
        string path = request.Url.AbsolutePath;
        int status = 200;
        string body;
        string logInfo = "";

        if (request.HttpMethod != "GET")
        {
            status = 404;
            body = "not found";
        }
        else if (path == "/db/ping.php")
        {
            body = "internet_check";
        }
        else if (path == "/db/Query.php")
        {
            var fields = ParseQuery(request.Url.Query);
            string type = Value(fields, "querytype");
            logInfo = " querytype=" + type;
            body = Answer(type, fields);
        }
        else
        {
            status = 404;
            body = "not found";
        }

        Console.WriteLine($"{request.HttpMethod} {path}{logInfo} -> {body}");
        byte[] bytes = Encoding.UTF8.GetBytes(body);
        context.Response.StatusCode = status;
        context.Response.ContentType = "text/plain; charset=utf-8";
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    private string Answer(string type, List<KeyValuePair<string, string>> fields)
    {
        string file = type switch { "User" => "users.txt", "Quote" => "quotes.txt", "Mail" => "mails.txt", _ => null };
        if (file == null) return "error_unknown querytype";
        if (string.IsNullOrWhiteSpace(Value(fields, "email")) && string.IsNullOrWhiteSpace(Value(fields, "telephone")))
            return "error_missing email or telephone";

        string line = string.Join("\t", fields
            .Where(f => f.Key != "token" && f.Key != "querytype")
            .Select(f => f.Key + "=" + f.Value.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ')));
        string filePath = Path.Combine(recordsDir, file);
        lock (fileLock)
        {
            File.AppendAllText(filePath, line + "\n", new UTF8Encoding(false));
            if (type == "User") return "new user completed_" + File.ReadAllLines(filePath).Count(l => l.Length > 0);
        }
        return type == "Quote" ? "quote completed" : "email success";
    }

    private static List<KeyValuePair<string, string>> ParseQuery(string query)
    {
        var fields = new List<KeyValuePair<string, string>>();
        foreach (string part in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = part.IndexOf('=');
            string key = eq < 0 ? part : part.Substring(0, eq);
            string value = eq < 0 ? "" : part.Substring(eq + 1);
            fields.Add(new KeyValuePair<string, string>(WebUtility.UrlDecode(key), WebUtility.UrlDecode(value)));
        }
        return fields;
    }

    private static string Value(List<KeyValuePair<string, string>> fields, string key) =>
        fields.FirstOrDefault(f => f.Key == key).Value;
}

public static class Program
{
    public static void Main(string[] args)
    {
        int port = 8085;
        string dataDir = "records";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[++i]);
            else if (args[i] == "--data") dataDir = args[++i];
        }

        var server = new Server(port, dataDir);
        server.Start();
        Console.WriteLine($"Quote server on {server.BaseUrl} (records in {dataDir})");
        Thread.Sleep(Timeout.Infinite);
    }
}
