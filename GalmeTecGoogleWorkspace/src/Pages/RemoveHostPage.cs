using Microsoft.Playwright;

namespace GalmeTec.GoogleWorkspace.Pages;

public class RemoveHostPage(IPage page, GoogleWorkspaceConfiguration configuration)
{
    /// <summary>
    /// Matches the first row with "GalmeTec" anywhere in its text and deletes it with no
    /// confirmation step.
    /// </summary>
    public async Task RemoveHost()
    {
        await page.GotoAsync(configuration.CreateHostUrl);

        var existingHost = await page.QuerySelectorAsync("tr:has-text('GalmeTec')");
        if (existingHost != null)
        {
            var deleteLink = await existingHost.QuerySelectorAsync("a:has-text('Delete')");
            if (deleteLink != null)
            {
                await deleteLink.ClickAsync();
            }
        }
    }
}
