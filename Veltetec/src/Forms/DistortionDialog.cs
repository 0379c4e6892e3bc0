using System.Drawing;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// Lens distortion dialog of one camera. MainForm makes one per open camera for "KoPa Cam"
    /// (MainForm_Event-Video.cs) and shows btDistortionSetting; nothing else in the code opens or
    /// reads it.
    /// </summary>
    public class DistortionDialog : Form
    {
        /// <summary>The camera this dialog belongs to.</summary>
        readonly oUvc camera;

        public DistortionDialog(oUvc camera)
        {
            this.camera = camera;
            InitializeComponent();
        }

        void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new Size(320, 160);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
