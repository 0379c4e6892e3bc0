using System.Drawing;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// Small borderless window for a tip text: the type of MainForm's toolTipForm.
    /// MainForm.ToolTipFormInit sets TopMost, the font and the text colour of it and its controls.
    /// </summary>
    public class ToolTipForm : Form
    {
        public ToolTipForm()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.ClientSize = new Size(200, 40);
        }
    }
}
