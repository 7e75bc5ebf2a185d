// The one helper the tests use: data folders, a server on a free port, and the example run as a user runs it.
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(MaxParallelThreads = 2)]

namespace Tests;

public static class Harness
{
    public static string NewData()
    {
        string dir = Path.Combine(Path.GetTempPath(), "configurator-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// Port 0 makes the OS choose an unused loopback port. The listener only reads that number and
    /// is stopped at once, so the caller can bind the port or leave it idle.
    /// </summary>
    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public static QuoteServer.Server StartServer(out string recordsDir)
    {
        recordsDir = NewData();
        var server = new QuoteServer.Server(FreePort(), recordsDir);
        server.Start();
        return server;
    }

    /// <summary>
    /// Nothing is started on the chosen port, so the example gets a base URL where no server
    /// listens.
    /// </summary>
    public static string DeadServer() => $"http://127.0.0.1:{FreePort()}/db/";

    public static string Play(string data, string server, string screen, params string[] commands)
    {
        var info = new ProcessStartInfo("dotnet")
        {
            WorkingDirectory = data,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        foreach (var arg in new[] { "--data", data, "--server", server }) info.ArgumentList.Add(arg);
        if (screen != null) { info.ArgumentList.Add("--screen"); info.ArgumentList.Add(screen); }
        using var process = Process.Start(info);
        // Both pipes are read asynchronously before any command is written, so an example that
        // fills its output buffer cannot stall the writes below.
        var stdout = process.StandardOutput.ReadToEndAsync();
        var stderr = process.StandardError.ReadToEndAsync();
        try
        {
            foreach (var command in commands) process.StandardInput.WriteLine(command);
            // Closing standard input gives the example end of input after the last command.
            process.StandardInput.Close();
        }
        catch (IOException) { } // the example ended before reading everything; its output tells why
        if (!process.WaitForExit(120_000))
        {
            process.Kill(true);
            Assert.Fail("the example ran past 120 s; output so far:\n" + stdout.Result);
        }
        process.WaitForExit();
        string output = stdout.Result, errors = stderr.Result;
        // Standard error is appended only when it is non-empty, so error text lands in the same
        // string the asserts search.
        return errors.Length > 0 ? output + errors : output;
    }

    public static string Shown(string output, string name)
    {
        string prefix = name + ": ";
        // The last matching line wins when an object is shown more than once, and null comes back
        // when it never was; for example "Splash: active" gives "active".
        var line = output.Split('\n').Select(l => l.TrimEnd('\r')).LastOrDefault(l => l.StartsWith(prefix));
        return line?.Substring(prefix.Length);
    }
}
