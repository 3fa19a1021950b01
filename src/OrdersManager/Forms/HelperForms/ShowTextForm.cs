using System.Drawing;
using System.Windows.Forms;

namespace OrdersManager.Forms.HelperForms
{
    /// <summary>
    /// Shows a text that can be read and copied but not changed.
    /// </summary>
    public class ShowTextForm : Form
    {
        public ShowTextForm(string title, string text)
        {
            Text = title;
            ClientSize = new Size(600, 500);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill,
                Text = text
            });
        }
    }
}
