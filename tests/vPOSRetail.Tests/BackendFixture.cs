/*
 * Starts the stub backend with dotnet run on a free loopback port, blocks until its /items
 * endpoint answers, and kills the process tree on Dispose; xUnit gives each test class that
 * declares it one shared instance.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace vPOSRetail.Tests;

/// <summary>
/// Runs the stand-in management backend (stubs/vPOSBackend) on a free port of 127.0.0.1.
/// </summary>
public sealed class BackendFixture : IDisposable
{
    public string Url { get; } = $"http://127.0.0.1:{FreePort()}";

    private readonly Process process;

    public BackendFixture()
    {
        string root = AppContext.BaseDirectory;
        // Walks up from the test output folder to the first folder that contains stubs; --no-build
        // requires the stub to be built already.
        while (!Directory.Exists(Path.Combine(root, "stubs")))
            root = Path.GetDirectoryName(root);

        process = Process.Start("dotnet",
            ["run", "--no-build", "--project", Path.Combine(root, "stubs", "vPOSBackend"), "--",
             "--urls", Url, "--Logging:LogLevel:Default=Warning"]);

        using var http = new HttpClient();
        // Polls every 200 ms; once the 60-second deadline has passed, the filter no longer catches
        // the exception and the constructor throws.
        var deadline = DateTime.Now.AddSeconds(60);
        while (true)
        {
            try
            {
                http.GetStringAsync($"{Url}/items").Wait();
                return;
            }
            catch (AggregateException) when (DateTime.Now < deadline)
            {
                Thread.Sleep(200);
            }
        }
    }

    public static int FreePort()
    {
        // Port 0 makes the OS choose a free port, which is read back and released for the backend
        // to bind.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// entireProcessTree ends the backend as well as the dotnet run process that started it.
    /// </summary>
    public void Dispose() => process.Kill(entireProcessTree: true);
}
