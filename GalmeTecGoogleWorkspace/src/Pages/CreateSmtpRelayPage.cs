/*
 * Adds an SMTP relay rule that accepts mail only from the given address or range and requires TLS.
 * RemoveSmtpRelayPage looks for the rule name typed here. Starting the rule uses the same
 * Configure or Add another rule choice as the content compliance page.
 */
using Microsoft.Playwright;

namespace GalmeTec.GoogleWorkspace.Pages;

public class CreateSmtpRelayPage(IPage page, GoogleWorkspaceConfiguration configuration)
{
    public async Task Define(string smtpIpAddress)
    {
        await page.GotoAsync(configuration.DefineSmtpRelayUrl);
        
        var smtpRelaySetting = page.GetByLabel("SMTP relay service", new()
        {
            Exact = true
        });
        
        var configureLocator = smtpRelaySetting.GetByRole(AriaRole.Button, new()
        {
            Name = "Configure"
        });
        
        if (await configureLocator.IsVisibleAsync())
        {
            await configureLocator.ClickAsync();
        }
        else
        {
            await page.GetByRole(AriaRole.Button, new()
            {
                Name = "Add another rule"
            }).ClickAsync();
        }

        // Literal must stay equal to EFNames.RouteFromGalmeTec, which removal searches by its
        // text.
        await page.GetByRole(AriaRole.Textbox, new()
        {
            Name = "SMTP relay service"
        }).FillAsync("Route from GalmeTec");
        
        // This box restricts senders to listed addresses. Add, below it, opens the form where the
        // single allowed entry is described and entered.
        await page.Locator("label")
            .Filter(new()
            {
                HasText = "Only accept mail from the specified IP addresses"
            })
            .GetByRole(AriaRole.Checkbox)
            .ClickAsync();

        await page.GetByRole(AriaRole.Button, new()
        {
            Name = "Add"
        }).ClickAsync();

        await page.GetByRole(AriaRole.Textbox, new()
        {
            Name = "Description"
        }).FillAsync(EFNames.RouteFromGalmeTecSmtpIpAddressDescription);

        await page.GetByLabel("Enter IP address/range").FillAsync(smtpIpAddress);

        // This Save stores the IP entry; the final Save stores the whole rule.
        await page.GetByRole(AriaRole.Button, new()
        {
            Name = "Save"
        }).ClickAsync();

        // The list item's text runs the Encryption heading and the Require TLS label together with
        // no space, which is why the filter string has none.
        await page.Locator("li")
            .Filter(new()
            {
                HasText = "EncryptionRequire TLS"
            })
            .GetByRole(AriaRole.Checkbox)
            .ClickAsync();

        await page.GetByRole(AriaRole.Button, new()
        {
            Name = "Save"
        }).ClickAsync();
    }
}
