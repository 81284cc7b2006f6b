/*
 * Builds a fixed help form in the constructor: a label filling the form above an OK button docked
 * at the bottom, which closes the dialog with DialogResult.OK and answers the Enter key.
 */
using System.Windows.Forms;

namespace RALNOZA.TesterConfigTTD
{
    /// <summary>
    /// The Help menu's dialog.
    /// </summary>
    public class HelpDialog : Form
    {
        public HelpDialog()
        {
            Label text = new Label();
            text.Dock = DockStyle.Fill;
            text.Text = "Each tab on the left is an open tester configuration file; its rows are edited in the grid. "
                + "Link merges the rows of another file, read-only and shown in blue; Embed copies them into this file.";
            Button ok = new Button();
            ok.Text = "OK";
            ok.Dock = DockStyle.Bottom;
            ok.DialogResult = DialogResult.OK;
            Controls.Add(text);
            Controls.Add(ok);
            AcceptButton = ok;
            // HelpOpensTheHelpDialog expects this caption, the text Hosted records for the form.
            Text = "Tester Configuration Help";
        }
    }
}
