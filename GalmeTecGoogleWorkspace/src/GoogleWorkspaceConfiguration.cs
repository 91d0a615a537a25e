/*
 * Holds the Admin Console page URLs the page objects open, and the credentials LoginPage enters
 * only when AutoLogin is true.
 */
namespace GalmeTec.GoogleWorkspace;

public class GoogleWorkspaceConfiguration
{
    public const string ConfigKey = "GoogleWorkspace";
    public string Url { get; set; }
    public string CreateHostUrl { get; set; }
    public string CreateComplianceUrl { get; set; }
    public string DefineSmtpRelayUrl { get; set; }
    public bool AutoLogin { get; set; }
    public string Login { get; set; }
    public string Password { get; set; }
}
