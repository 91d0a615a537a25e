/*
 * Signs in to the Admin Console when AutoLogin is set, then waits until the console's welcome text
 * is visible.
 */
using Microsoft.Playwright;

namespace GalmeTec.GoogleWorkspace.Pages;

public class LoginPage(IPage page, GoogleWorkspaceConfiguration configuration)
{
    public async Task Login()
    {
        if (configuration.AutoLogin)
        {
            var loginTextBox = page.GetByLabel("Email or phone");
            await loginTextBox.ClickAsync();
            await loginTextBox.FillAsync(configuration.Login);
            await loginTextBox.PressAsync("Enter");
            
            var passwordTextBox = page.GetByLabel("Enter your password");
            await passwordTextBox.FillAsync(configuration.Password);
            await passwordTextBox.PressAsync("Enter");
        }

        // Wait for the Admin Console welcome text to appear.
        await page.GetByText("Welcome to the Google Workspace Admin Console").WaitForAsync(new()
        {
            State = WaitForSelectorState.Visible,
            Timeout = 60_000
        });
    }
}
