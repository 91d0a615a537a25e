/*
 * Runs the Playwright command-line installer for the Chromium browser after making sure the
 * process has a console, so its output shows even when started as a windowed app. Install returns
 * the installer's exit code, or -1 if the call throws.
 */
using Microsoft.Playwright;
using System.Runtime.InteropServices;

namespace GalmeTec.GoogleWorkspace.UI
{
    public class PlaywrightInstaller
    {
        private const int ATTACH_PARENT_PROCESS = -1; // Default to the parent process


        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool AllocConsole();

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetConsoleWindow();

        [DllImport("kernel32", SetLastError = true)]
        static extern bool AttachConsole(int dwProcessId);

        public static int Install()
        {

            // Tries the parent's console first, as when started from a terminal; a new console is
            // created only when that fails and no console window exists.
            if (!AttachConsole(ATTACH_PARENT_PROCESS) && GetConsoleWindow() == IntPtr.Zero)
            {
                AllocConsole();
            }

            Console.WriteLine("Installing Playwright...");

            try
            {
                // Calls the same entry point as the Playwright CLI.
                var result = Microsoft.Playwright.Program.Main(["install", "chromium"]);
                Console.WriteLine($"Return value: {result}");
                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // Main passes this value back as the process exit code.
                return -1;
            }
        }
    }
}
