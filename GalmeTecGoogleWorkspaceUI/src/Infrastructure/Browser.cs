using System.Diagnostics;

namespace GalmeTec.GoogleWorkspace.UI.Infrastructure;

/// <summary>
/// Opens a link in the default browser.
/// </summary>
public static class Browser
{
    public static void Open(string url)
    {
        // Mono's shell execute on Linux never hands a URL on to xdg-open ("Cannot find the
        // specified file"), so there xdg-open is started itself. Elsewhere UseShellExecute makes
        // the URL open in the default browser rather than be started as an executable.
        if (Environment.OSVersion.Platform == PlatformID.Unix)
            Process.Start("xdg-open", url);
        else
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
    }
}
