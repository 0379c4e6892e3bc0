using System.Drawing;
using System.Windows.Forms;

namespace Veltetec.UI_MyWindow
{
    /// <summary>
    /// Borderless top-most box for typing a text annotation on the canvas. MainForm
    /// (DocMultipleScreen_OnShowTextEdit) moves it to the click position, sets the text box's
    /// bounds, font and colour, and commits txtInsertText to the canvas on the next event.
    /// </summary>
    public class fullScreenInstrFontForm : Form
    {
        public TextBox txtInsertText;

        public fullScreenInstrFontForm()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            this.SuspendLayout();

            this.txtInsertText = new TextBox();
            this.txtInsertText.Location = new Point(0, 0);
            this.txtInsertText.Size = new Size(400, 30);
            this.txtInsertText.BorderStyle = BorderStyle.FixedSingle;
            this.txtInsertText.Text = "";
            this.Controls.Add(this.txtInsertText);

            this.ClientSize = new Size(400, 30);
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowOnly;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.StartPosition = FormStartPosition.Manual;
            this.ResumeLayout(false);
        }
    }
}
