using System;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec
{
    /// <summary>
    /// Resize dialog for the open picture: width (TxHH) and height (TxVV) in pixels (RbPix) or
    /// percent (RbPre), keep aspect ratio, OK and Cancel. MainForm.ImageSizesetting fills it and
    /// wires OK, the mode buttons and the boxes; Cancel closes it. The callers spell some members
    /// twice (txH/TxHH, txV/TxVV, cbKeepAspectRatio/CbKeepAspectRatio); each pair is one control.
    /// </summary>
    public class ImageSizeSet : Form
    {
        public GroupBoxEx GroupBoxEx1;
        /// <summary>
        /// Starts checked. RbPix and RbPre share GroupBoxEx1, so exactly one is on.
        /// </summary>
        public RadioButton RbPix;
        public RadioButton RbPre;
        public Label LbH;
        public TextBox TxHH;
        public Label LbV;
        public TextBox TxVV;
        /// <summary>
        /// Has no text and sits between the width and height rows, so it shows only what the caller
        /// writes into it.
        /// </summary>
        public Label LbB;
        public CheckBox CbKeepAspectRatio;
        public Button BtOk;
        public Button BtCencel;

        public TextBox txH { get { return TxHH; } }
        public TextBox txV { get { return TxVV; } }
        public CheckBox cbKeepAspectRatio { get { return CbKeepAspectRatio; } }

        public ImageSizeSet()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            this.SuspendLayout();

            this.GroupBoxEx1 = new GroupBoxEx();
            this.GroupBoxEx1.Text = "Size";
            this.GroupBoxEx1.Location = new Point(10, 8);
            this.GroupBoxEx1.Size = new Size(300, 170);

            this.RbPix = new RadioButton();
            this.RbPix.Text = "Pixels";
            this.RbPix.AutoSize = true;
            this.RbPix.Location = new Point(14, 30);
            this.RbPix.Checked = true;
            this.RbPre = new RadioButton();
            this.RbPre.Text = "Percent";
            this.RbPre.AutoSize = true;
            this.RbPre.Location = new Point(150, 30);

            this.LbH = new Label();
            this.LbH.Text = "Width";
            this.LbH.AutoSize = true;
            this.LbH.Location = new Point(14, 66);
            this.TxHH = new TextBox();
            this.TxHH.Location = new Point(110, 63);
            this.TxHH.Size = new Size(110, 23);
            this.LbV = new Label();
            this.LbV.Text = "Height";
            this.LbV.AutoSize = true;
            this.LbV.Location = new Point(14, 98);
            this.TxVV = new TextBox();
            this.TxVV.Location = new Point(110, 95);
            this.TxVV.Size = new Size(110, 23);
            this.LbB = new Label();
            this.LbB.AutoSize = true;
            this.LbB.Location = new Point(228, 82);

            this.CbKeepAspectRatio = new CheckBox();
            this.CbKeepAspectRatio.Text = "Keep aspect ratio";
            this.CbKeepAspectRatio.AutoSize = true;
            this.CbKeepAspectRatio.Checked = true;
            this.CbKeepAspectRatio.Location = new Point(14, 134);

            this.GroupBoxEx1.Controls.Add(this.RbPix);
            this.GroupBoxEx1.Controls.Add(this.RbPre);
            this.GroupBoxEx1.Controls.Add(this.LbH);
            this.GroupBoxEx1.Controls.Add(this.TxHH);
            this.GroupBoxEx1.Controls.Add(this.LbV);
            this.GroupBoxEx1.Controls.Add(this.TxVV);
            this.GroupBoxEx1.Controls.Add(this.LbB);
            this.GroupBoxEx1.Controls.Add(this.CbKeepAspectRatio);

            this.BtOk = new Button();
            this.BtOk.Text = "OK";
            this.BtOk.Location = new Point(134, 188);
            this.BtOk.Size = new Size(84, 28);
            this.BtCencel = new Button();
            this.BtCencel.Text = "Cancel";
            this.BtCencel.Location = new Point(226, 188);
            this.BtCencel.Size = new Size(84, 28);
            this.BtCencel.Click += new EventHandler(this.BtCencel_Click);

            this.Controls.Add(this.GroupBoxEx1);
            this.Controls.Add(this.BtOk);
            this.Controls.Add(this.BtCencel);

            this.ClientSize = new Size(320, 226);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// For a dialog opened with ShowDialog this only hides it. Opened with Show, it disposes
        /// the form.
        /// </summary>
        void BtCencel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
