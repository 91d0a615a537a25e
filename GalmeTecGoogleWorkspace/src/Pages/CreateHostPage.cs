/*
 * Adds an outbound route host named EFNames.HostName that points to the region's SMTP server on
 * port 25. CreateCompliancePage later selects this host by its exact name.
 */
using Microsoft.Playwright;

namespace GalmeTec.GoogleWorkspace.Pages;

public class CreateHostPage(IPage page, GoogleWorkspaceConfiguration configuration)
{
    /// <summary>
    /// Region is put into the host name, so "EU" gives "smtp-eu.galmetec.example".
    /// </summary>
    public async Task CreateHost(string region)
    {
        await page.GotoAsync(configuration.CreateHostUrl);
        
        await page.GetByRole(AriaRole.Button, new()
        {
            Name = "Add Route"
        }).ClickAsync();

        // Name matching is otherwise a case-insensitive substring test, so without Exact the
        // lookup would also match the "Enter host name or IP" box.
        await page.GetByRole(AriaRole.Textbox, new()
        {
            Name = "Name",
            Exact = true
        }).FillAsync(EFNames.HostName);

        await page.GetByLabel("Enter host name or IP").FillAsync(GetHostNameForRegion(region));

        await page.GetByLabel("25").FillAsync("25");

        await page.GetByRole(AriaRole.Button, new()
        {
            Name = "Save"
        }).ClickAsync();
    }

    private static string GetHostNameForRegion(string region)
    {
        return $"smtp-{region}.galmetec.example".ToLowerInvariant();
    }
}
