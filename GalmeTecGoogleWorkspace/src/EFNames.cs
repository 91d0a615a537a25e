/*
 * Text constants shared by the Admin Console page objects: rule, host and IP-entry names, and the
 * signature header the compliance rule looks for.
 */
namespace GalmeTec.GoogleWorkspace;

public static class EFNames
{
    public const string RouteToGalmeTec = "Route to GalmeTec";
    public const string XGalmeTecSignatureHeader = "X-GalmeTecSignature";

    public const string HostName = "GalmeTec";

    public const string RouteFromGalmeTec = "Route from GalmeTec";
    public const string RouteFromGalmeTecSmtpIpAddressDescription = "GalmeTec";
}
