using System.Drawing;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// Factory password prompt before the GlassQM calibration. MainForm.GlassQmPassWordFormInit
    /// wires OK and Cancel; glassQmPassWordformbtOK_Click compares txtPassWord with the stored
    /// password. The form itself checks nothing.
    /// </summary>
    public class GlassQmPassWordForm : Form
    {
        public Label lbPassWord;
        /// <summary>
        /// Typed text is masked. Enter anywhere in the form presses btOK, the AcceptButton, so its
        /// handler also runs on Enter.
        /// </summary>
        public TextBox txtPassWord;
        public Button btOK;
        public Button btCancel;

        public GlassQmPassWordForm()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            this.SuspendLayout();

            this.lbPassWord = new Label();
            this.lbPassWord.Text = "Password";
            this.lbPassWord.AutoSize = true;
            this.lbPassWord.Location = new Point(12, 18);
            this.txtPassWord = new TextBox();
            this.txtPassWord.Location = new Point(12, 42);
            this.txtPassWord.Size = new Size(276, 23);
            this.txtPassWord.UseSystemPasswordChar = true;

            this.btOK = new Button();
            this.btOK.Text = "OK";
            this.btOK.Location = new Point(112, 78);
            this.btOK.Size = new Size(84, 28);
            this.btCancel = new Button();
            this.btCancel.Text = "Cancel";
            this.btCancel.Location = new Point(204, 78);
            this.btCancel.Size = new Size(84, 28);

            this.Controls.Add(this.lbPassWord);
            this.Controls.Add(this.txtPassWord);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);

            this.AcceptButton = this.btOK;
            this.ClientSize = new Size(300, 116);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
