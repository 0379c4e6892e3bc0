using System.Drawing;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// Continuous snapshot dialog: interval (txtSetTime, seconds), number of pictures
    /// (txtSetAllPic), the countdown (label2) and the start/pause/stop strip fmSnapShot.
    /// Timestart ticks once a second on the UI thread; MainForm.InitContinueSnap wires
    /// Timerun to it and MainForm.Timerun does the counting and the snapshots.
    /// </summary>
    public class ContinueSnapForm : Form
    {
        public Label label5;
        public Label label1;
        public TextBox txtSetTime;
        public Label label3;
        public TextBox txtSetAllPic;
        public Label label2;
        public Veltetec.oTool.fmSnapShot fmSnapShot;
        /// <summary>
        /// SynchronizingObject raises Elapsed on the UI thread, so handlers can touch controls
        /// directly. It stays idle until Enabled is set.
        /// </summary>
        public System.Timers.Timer Timestart;

        public ContinueSnapForm()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            this.SuspendLayout();

            this.label5 = new Label();
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 12);
            this.label5.Text = "Continuous snapshot";

            this.label1 = new Label();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 46);
            this.label1.Text = "Interval (s)";
            this.txtSetTime = new TextBox();
            this.txtSetTime.Location = new Point(150, 43);
            this.txtSetTime.Size = new Size(80, 23);
            this.txtSetTime.Text = "3";

            this.label3 = new Label();
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 80);
            this.label3.Text = "Pictures";
            this.txtSetAllPic = new TextBox();
            this.txtSetAllPic.Location = new Point(150, 77);
            this.txtSetAllPic.Size = new Size(80, 23);
            this.txtSetAllPic.Text = "20";

            // Countdown in seconds; MainForm.Timerun parses it on every tick.
            this.label2 = new Label();
            this.label2.AutoSize = true;
            this.label2.Location = new Point(250, 36);
            this.label2.Text = "3";

            this.fmSnapShot = new Veltetec.oTool.fmSnapShot();
            this.fmSnapShot.Location = new Point(12, 116);

            this.Timestart = new System.Timers.Timer();
            this.Timestart.Interval = 1000;
            this.Timestart.Enabled = false;
            this.Timestart.SynchronizingObject = this;

            this.Controls.Add(this.label5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtSetTime);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtSetAllPic);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.fmSnapShot);

            this.ClientSize = new Size(360, 190);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
