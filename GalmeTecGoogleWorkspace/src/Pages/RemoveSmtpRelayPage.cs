/*
 * Deletes the SMTP relay rule whose row shows "Route from GalmeTec" and confirms the prompt. If
 * the first matching row or its Delete link is absent, it does nothing.
 */
using Microsoft.Playwright;

namespace GalmeTec.GoogleWorkspace.Pages;

public class RemoveSmtpRelayPage(IPage page, GoogleWorkspaceConfiguration configuration)
{
    public async Task RemoveSmtpRelay()
    {
        await page.GotoAsync(configuration.DefineSmtpRelayUrl);

        var existingRule = await page.QuerySelectorAsync("tr:has-text('Route from GalmeTec')");
        if (existingRule != null)
        {
            var deleteLink = await existingRule.QuerySelectorAsync("a:has-text('Delete')");
            if (deleteLink != null)
            {
                await deleteLink.ClickAsync();

                // The timeout is given in milliseconds as a float, so five seconds becomes 5000.
                await page.GetByText("Confirm rule operation").WaitForAsync(new()
                {
                    State = WaitForSelectorState.Visible,
                    Timeout = (float)TimeSpan.FromSeconds(5).TotalMilliseconds
                });

                await page.GetByRole(AriaRole.Button, new()
                {
                    Name = "PROCEED"
                }).ClickAsync();
            }
        }
    }
}
