using System.Drawing;
using System.Drawing.Text;

namespace GalmeTec.GoogleWorkspace.UI.Infrastructure;

/// <summary>
/// Loads the program's own font, shipped beside the exe, so views can use it without it being
/// installed on the machine.
/// </summary>
public class PrivateFonts
{
    private const string FontFile = "Comfortaa-Regular.ttf";

    private static readonly PrivateFontCollection _collection = new PrivateFontCollection();

    /// <summary>
    /// The loaded font; valid once Install has run.
    /// </summary>
    public static FontFamily Family => _collection.Families[0];

    public void Install()
    {
        _collection.AddFontFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FontFile));
    }
}
