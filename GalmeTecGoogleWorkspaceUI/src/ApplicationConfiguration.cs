namespace GalmeTec.GoogleWorkspace.UI;

/// <summary>
/// The SDK generates this class only for .NET 6 and later, so net48 gets it written out.
/// </summary>
internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
    }
}
