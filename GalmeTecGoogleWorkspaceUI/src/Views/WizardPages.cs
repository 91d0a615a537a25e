/*
 * Base control for the wizards. Each step gets a hidden full-size panel, and GoToStep shows the
 * panel for the current step. Subclasses build their pages in the constructor through AddPage and
 * its progress and failure variants. The progress bar, progress message and error label are single
 * shared controls that UpdateProgress and ShowOutcome write to.
 */
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Multithreading;
using GalmeTec.GoogleWorkspace.UI.Tasks;

namespace GalmeTec.GoogleWorkspace.UI.Views;

/// <summary>
/// One page shown per wizard step, with the progress and failure parts that the install and
/// remove wizards share.
/// </summary>
public class WizardPages<TStep> : UserControl
{
    private readonly Dictionary<TStep, Control> _pages = new Dictionary<TStep, Control>();
    private readonly ProgressBar _progress = new ProgressBar { Width = 400 };
    private readonly Label _progressMessage = Paragraph("");
    private readonly Label _error = Paragraph("");

    protected void AddPage(TStep step, params Control[] controls)
    {
        var page = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(24), Visible = false };
        page.Controls.AddRange(controls);
        // Dictionary.Add throws when a step already has a page.
        _pages.Add(step, page);
        Controls.Add(page);
    }

    protected void AddProgressPage(TStep step, Action cancel)
    {
        var cancelButton = new Button { Text = "Cancel" };
        cancelButton.Click += (_, _) => cancel();
        // A control can have only one parent, so a second progress page would take these shared
        // controls away from the first.
        AddPage(step, _progress, _progressMessage, cancelButton);
    }

    protected void AddFailurePage(TStep step, params Control[] controls)
    {
        // The heading and the shared error label come first, then any extra controls the wizard
        // passes, such as a report button.
        AddPage(step, [Paragraph("The wizard did not finish:"), _error, .. controls]);
    }

    protected static Label Paragraph(string text)
    {
        // A maximum height of zero leaves the height unlimited, so long text wraps at 560 pixels
        // and grows downward.
        return new Label { Text = text, AutoSize = true, MaximumSize = new Size(560, 0) };
    }

    public virtual void GoToStep(TStep step)
    {
        foreach (var page in _pages)
        {
            // A step that has no page leaves every page hidden.
            page.Value.Visible = page.Key.Equals(step);
        }
    }

    public void UpdateProgress(ProgressInfo progressInfo)
    {
        // The bar keeps its default range of 0 to 100, and the setter throws for a value outside
        // that range.
        _progress.Value = progressInfo.Percentage;
        // Without a new message, the previous one stays on screen.
        if (progressInfo.HasMessage())
        {
            _progressMessage.Text = progressInfo.Message;
        }
    }

    /// <summary>
    /// A cancelled run has no error message, so its status is shown instead.
    /// </summary>
    protected void ShowOutcome(OperationResultEventArgs result)
    {
        _error.Text = result.ErrorMessage ?? result.Status.ToString();
    }
}
