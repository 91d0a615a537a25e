/*
 * Deletes the content compliance rule whose row shows "Route to GalmeTec", the name
 * CreateCompliancePage gives it, and confirms the prompt. If there is no such row or no Delete
 * link, nothing happens.
 */
using Microsoft.Playwright;

namespace GalmeTec.GoogleWorkspace.Pages;

public class RemoveCompliancePage(IPage page, GoogleWorkspaceConfiguration configuration)
{
    public async Task RemoveComplianceRule()
    {
        await page.GotoAsync(configuration.CreateComplianceUrl);

        var existingRule = await page.QuerySelectorAsync("tr:has-text('Route to GalmeTec')");
        if (existingRule != null)
        {
            var deleteLink = await existingRule.QuerySelectorAsync("a:has-text('Delete')");
            if (deleteLink != null)
            {
                await deleteLink.ClickAsync();

                // No timeout is passed here, so the page's default timeout applies.
                await page.GetByText("Confirm rule operation").WaitForAsync();

                await page.GetByRole(AriaRole.Button, new()
                {
                    Name = "PROCEED"
                }).ClickAsync();
            }
        }
    }
}
