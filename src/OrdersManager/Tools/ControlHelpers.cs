using System.Drawing;
using System.Windows.Forms;

namespace OrdersManager.Tools
{
    public static class ControlHelpers
    {
        /// <summary>
        /// A positive fontSize sets the control's font size; its children inherit it unless they
        /// set their own.
        /// </summary>
        public static void FixDesign(this Control control, int fontSize = default)
        {
            if (fontSize > 0)
                control.Font = new Font(control.Font.FontFamily, fontSize);
        }

        public static void SetDGVDisplay(DataGridView dgv, int fontSize = default)
        {
            dgv.RowHeadersVisible = false;
            dgv.AllowUserToResizeRows = false;
            if (fontSize > 0)
            {
                dgv.DefaultCellStyle.Font = new Font(dgv.Font.FontFamily, fontSize);
                dgv.ColumnHeadersDefaultCellStyle.Font = new Font(dgv.Font.FontFamily, fontSize, FontStyle.Bold);
                dgv.RowTemplate.Height = dgv.DefaultCellStyle.Font.Height + 8;
            }
        }
    }
}
