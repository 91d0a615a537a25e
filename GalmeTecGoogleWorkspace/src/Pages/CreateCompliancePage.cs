/*
 * Adds a content compliance rule named EFNames.RouteToGalmeTec in the Admin Console through
 * Playwright. Outbound and internal-sending mail whose full headers lack
 * EFNames.XGalmeTecSignatureHeader is rerouted to the host named "GalmeTec", with TLS required.
 * Controls are found by visible label, role or text, so the clicks follow the order of the
 * console's dialog.
 */
using Microsoft.Playwright;

namespace GalmeTec.GoogleWorkspace.Pages;

/// <summary>
/// Adds the outbound rule that reroutes mail lacking the signature header to the GalmeTec host, so
/// CreateHost must run first.
/// </summary>
public class CreateCompliancePage(IPage page, GoogleWorkspaceConfiguration configuration)
{
    public async Task CreateComplianceRule()
    {
        await page.GotoAsync(configuration.CreateComplianceUrl);

        var complianceSetting = page.GetByLabel("Content compliance", new()
        {
            Exact = true
        });
        
        var configureLocator = complianceSetting.GetByRole(AriaRole.Button, new()
        {
            Name = "Configure"
        });
        
        // A Configure button opens the rule dialog when the setting offers one; otherwise a new
        // rule is started with Add another rule.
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

        // RemoveCompliancePage looks for the rule's row by the name entered here in order to
        // delete it.
        await page.GetByRole(AriaRole.Textbox, new()
        {
            Name = "Content compliance"
        }).FillAsync(EFNames.RouteToGalmeTec);

        await page.GetByText("Outbound", new()
        {
            Exact = true
        }).ClickAsync();

        await page.GetByText("Internal - Sending", new()
        {
            Exact = true
        }).ClickAsync();

        // The option clicks below come in pairs. The current choice (Simple content match, Headers
        // + Body, Contains text) is clicked first, then the wanted one. Together they give an
        // advanced match on the full headers for text that is not present.
        await page.GetByRole(AriaRole.Button, new()
        {
            Name = "Add"
        }).ClickAsync();

        // Each one-second pause gives the option list opened by the previous click time to render
        // before the next option is picked.
        await Task.Delay(TimeSpan.FromSeconds(1));

        await page.GetByRole(AriaRole.Option, new()
        {
            Name = "Simple content match"
        }).ClickAsync();

        await Task.Delay(TimeSpan.FromSeconds(1));

        await page.GetByRole(AriaRole.Option, new()
        {
            Name = "Advanced content match"
        }).Locator("span").ClickAsync();

        await Task.Delay(TimeSpan.FromSeconds(1));

        await page.GetByRole(AriaRole.Option, new()
        {
            Name = "Headers + Body"
        }).ClickAsync();

        await Task.Delay(TimeSpan.FromSeconds(1));

        await page.GetByRole(AriaRole.Option, new()
        {
            Name = "Full headers"
        }).Locator("span").ClickAsync();

        await Task.Delay(TimeSpan.FromSeconds(1));

        await page.GetByRole(AriaRole.Option, new()
        {
            Name = "Contains text",
            Exact = true
        }).ClickAsync();

        await Task.Delay(TimeSpan.FromSeconds(1));

        await page.GetByRole(AriaRole.Option, new()
        {
            Name = "Not contains text",
        }).ClickAsync();

        await Task.Delay(TimeSpan.FromSeconds(1));

        await page.GetByRole(AriaRole.Textbox, new()
        {
            Name = "Content"
        }).FillAsync(EFNames.XGalmeTecSignatureHeader);
        
        // This Save closes the expression editor; the Save at the end stores the whole rule.
        await page.GetByRole(AriaRole.Button, new()
        {
            Name = "Save"
        }).ClickAsync();
        
        await Task.Delay(TimeSpan.FromSeconds(1));
        
        await page.Locator("label")
            .Filter(new()
            {
                HasText = "Change route"
            })
            .GetByRole(AriaRole.Combobox)
            .ClickAsync();

        await Task.Delay(TimeSpan.FromSeconds(1));

        await page.GetByRole(AriaRole.Option, new()
        {
            Name = "Normal Routing"
        }).ClickAsync();

        await Task.Delay(TimeSpan.FromSeconds(1));

        // Exact match keeps other hosts whose names contain "GalmeTec" from being chosen.
        await page.GetByRole(AriaRole.Option, new()
        {
            Name = "GalmeTec",
            Exact = true
        }).Locator("span").ClickAsync();

        await Task.Delay(TimeSpan.FromSeconds(1));

        // Ticking this box in the route section makes delivery of rerouted mail to the host
        // require TLS.
        await page.Locator("label")
            .Filter(new()
            {
                HasText = "Require secure transport (TLS)"
            })
            .GetByRole(AriaRole.Checkbox)
            .ClickAsync();

        await page.GetByRole(AriaRole.Button, new()
        {
            Name = "Save"
        }).ClickAsync();
    }
}
