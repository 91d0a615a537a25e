namespace GalmeTec.GoogleWorkspace.UI.Tasks.Remove
{
    /// <summary>
    /// The remove wizard has no settings: removal finds what install made by its names.
    /// </summary>
    public class RemoveParameters
    {
    }
}
