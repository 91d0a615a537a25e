/*
 * Builds a small fixed dialog that shows the product name and version, with an OK button that
 * closes it and also answers Enter.
 */
namespace GalmeTec.GoogleWorkspace.UI.Views.About;

public class AboutView : Form, IAboutView
{
    public AboutView()
    {
        Text = "About";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        MinimizeBox = MaximizeBox = false;
        ClientSize = new Size(320, 120);

        var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(230, 80) };
        Controls.Add(new Label
        {
            Text = $"{Application.ProductName}\nVersion {Application.ProductVersion}",
            Location = new Point(12, 12),
            Size = new Size(296, 60)
        });
        Controls.Add(ok);
        AcceptButton = ok;
    }

    void IAboutView.ShowDialog()
    {
        // The form is disposed once the dialog closes, so each instance can be shown only once.
        using (this)
        {
            // This resolves to Form.ShowDialog and not to this method, because an explicit
            // interface member cannot be reached by its simple name.
            ShowDialog();
        }
    }
}
