using System.Drawing;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// Two-sided (ID card) snapshot prompt: the instruction (Label1), OK for the first side and
    /// OK2 for the second side (same place, one shown at a time) and the manual-clip option.
    /// MainForm.showformSetting (and the camFullopBottom variant in MainForm.Message.cs) fills it
    /// and wires the buttons.
    /// </summary>
    public class ShowMessageForm : Form
    {
        public Label Label1;
        public Button OK;
        public Button OK2;
        public CheckBox ManualSingleClip;

        public ShowMessageForm()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            this.SuspendLayout();

            this.Label1 = new Label();
            this.Label1.Location = new Point(12, 12);
            this.Label1.Size = new Size(400, 60);

            this.OK = new Button();
            this.OK.Text = "OK";
            this.OK.Location = new Point(424, 12);
            this.OK.Size = new Size(96, 32);
            this.OK2 = new Button();
            this.OK2.Text = "OK";
            this.OK2.Location = new Point(424, 12);
            this.OK2.Size = new Size(96, 32);
            this.OK2.Visible = false;

            this.ManualSingleClip = new CheckBox();
            this.ManualSingleClip.Text = "Manual";
            this.ManualSingleClip.AutoSize = true;
            this.ManualSingleClip.Location = new Point(12, 80);

            this.Controls.Add(this.Label1);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.OK2);
            this.Controls.Add(this.ManualSingleClip);

            this.ClientSize = new Size(532, 110);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.ResumeLayout(false);
        }
    }
}
