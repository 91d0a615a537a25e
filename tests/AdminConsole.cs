/*
 * Starts the Python server that serves the Admin Console pages and the regions list, waits until
 * it is up, and builds both configurations from its address. Tests use Page to read back what the
 * steps left behind. Dispose kills the process, so every test that creates this must dispose it.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using GalmeTec.GoogleWorkspace.UI.Configuration;

namespace GalmeTec.GoogleWorkspace.Tests;

/// <summary>
/// Runs stubs/admin_console.py on a free loopback port and points both configurations at it.
/// </summary>
public sealed class AdminConsole : IDisposable
{
    private readonly Process _server;
    private readonly string _url;

    public AdminConsole()
    {
        // Binding port 0 makes the OS pick a free port, which is read back and then released so
        // the Python server can bind it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint) listener.LocalEndpoint).Port;
        listener.Stop();

        var root = AppDomain.CurrentDomain.BaseDirectory;
        // Walks up from the test output folder to the folder holding the script; it becomes the
        // working directory, so the relative script path in the arguments resolves.
        while (!File.Exists(Path.Combine(root, "stubs", "admin_console.py")))
            root = Path.GetDirectoryName(root);
        _server = Process.Start(new ProcessStartInfo("python3", $"stubs/admin_console.py {port}")
        {
            WorkingDirectory = root,
            UseShellExecute = false,
            RedirectStandardOutput = true
        });
        // The server prints its address once it listens.
        _server.StandardOutput.ReadLine();

        // Kept without a trailing slash so paths such as "/hosts" append directly; only Url gets
        // the slash.
        _url = $"http://127.0.0.1:{port}";
        GoogleWorkspace = new GoogleWorkspaceConfiguration
        {
            Url = _url + "/",
            CreateHostUrl = _url + "/hosts",
            CreateComplianceUrl = _url + "/compliance",
            DefineSmtpRelayUrl = _url + "/relay",
            AutoLogin = true,
            Login = "admin@example.com",
            Password = "test"
        };
        GalmeTec = new GalmeTecConfiguration { RegionsUrl = _url + "/regions.json", PortalUrl = _url + "/portal" };
    }

    public GoogleWorkspaceConfiguration GoogleWorkspace { get; }
    public GalmeTecConfiguration GalmeTec { get; }

    /// <summary>
    /// The path is relative to the server root, so Page("/relay") fetches the relay page.
    /// </summary>
    public string Page(string path)
    {
        using var client = new WebClient();
        return client.DownloadString(_url + path);
    }

    public void Dispose()
    {
        _server.Kill();
        _server.Dispose();
    }
}
