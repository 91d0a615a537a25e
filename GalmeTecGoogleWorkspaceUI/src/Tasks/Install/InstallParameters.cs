using GalmeTec.GoogleWorkspace.UI.Configuration;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Validation;

namespace GalmeTec.GoogleWorkspace.UI.Tasks.Install
{
    /// <summary>
    /// What the install wizard collects: the region whose host and address are set up.
    /// </summary>
    public class InstallParameters
    {
        public GalmeTecRegion Region { get; set; }

        public ValidationResult ValidateSettings()
        {
            var result = new ValidationResult();
            result.NotNull(() => Region, "Choose the GalmeTec region.");
            return result;
        }
    }
}
