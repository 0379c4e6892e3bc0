using System.Drawing;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// GlassQM scale teaching: real length (GlassQM_cfleangth) and its length in pixels
    /// (GlassQM_cfPix). MainForm.GlassQMCalibrationFormInit fills it and wires the key filters,
    /// OK and Cancel.
    /// </summary>
    public class GlassQMCalibrationForm : Form
    {
        /// <summary>
        /// Created without text, so it shows nothing until the caller sets it.
        /// </summary>
        public Label lbGlassQMCalibrationFormName;
        public Label lbGlassQM_cfleangth;
        public TextBox GlassQM_cfleangth;
        public Label label4;
        public Label lbGlassQM_cfPix;
        public TextBox GlassQM_cfPix;
        public Button btOK;
        public Button btCancel;

        public GlassQMCalibrationForm()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            this.SuspendLayout();

            this.lbGlassQMCalibrationFormName = new Label();
            this.lbGlassQMCalibrationFormName.AutoSize = true;
            this.lbGlassQMCalibrationFormName.Location = new Point(12, 12);

            this.lbGlassQM_cfleangth = new Label();
            this.lbGlassQM_cfleangth.Text = "Length";
            this.lbGlassQM_cfleangth.AutoSize = true;
            this.lbGlassQM_cfleangth.Location = new Point(12, 48);
            this.GlassQM_cfleangth = new TextBox();
            this.GlassQM_cfleangth.Location = new Point(130, 45);
            this.GlassQM_cfleangth.Size = new Size(120, 23);
            // Caption beside the length box; MainForm only colours it.
            this.label4 = new Label();
            this.label4.AutoSize = true;
            this.label4.Location = new Point(258, 48);

            this.lbGlassQM_cfPix = new Label();
            this.lbGlassQM_cfPix.Text = "Pixels";
            this.lbGlassQM_cfPix.AutoSize = true;
            this.lbGlassQM_cfPix.Location = new Point(12, 82);
            this.GlassQM_cfPix = new TextBox();
            this.GlassQM_cfPix.Location = new Point(130, 79);
            this.GlassQM_cfPix.Size = new Size(120, 23);

            this.btOK = new Button();
            this.btOK.Text = "OK";
            this.btOK.Location = new Point(112, 118);
            this.btOK.Size = new Size(84, 28);
            this.btCancel = new Button();
            this.btCancel.Text = "Cancel";
            this.btCancel.Location = new Point(204, 118);
            this.btCancel.Size = new Size(84, 28);

            this.Controls.Add(this.lbGlassQMCalibrationFormName);
            this.Controls.Add(this.lbGlassQM_cfleangth);
            this.Controls.Add(this.GlassQM_cfleangth);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lbGlassQM_cfPix);
            this.Controls.Add(this.GlassQM_cfPix);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);

            this.ClientSize = new Size(300, 156);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
