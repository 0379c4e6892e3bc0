using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec
{
    /// <summary>
    /// Advanced settings dialog (menu Settings). MainForm.InitAdvancedSetting fills it and wires
    /// the buttons, ExecuteAdSetting reads it. Page 0 holds the save folders and the record-audio
    /// option; InitAdvancedSetting removes pages 2 and 1.
    /// </summary>
    public class AdSetForm : Form
    {
        public TabControl tabAdSet;
        public TabPage tabpPreviewAdSet;
        public TabPage tabpRecordAdSet;
        /// <summary>
        /// The only page without a public field; callers reach it through tabAdSet.TabPages.
        /// </summary>
        TabPage tabpCameraAdSet;

        public Label lbAdSnapPicPath;
        public TextBox txtAdSnapPicDir;
        public TipButton btAdSnapPicDirBrowse;
        public Label lbAdSnapPdfPath;
        public TextBox txtAdSnapPdfDir;
        public TipButton btAdSnapPdfDirBrowse;
        public Label lbAdSnapOcrPath;
        public TextBox txtAdSnapOcrDir;
        public TipButton btAdSnapOcrDirBrowse;
        public Label lbAdRecordPath;
        public TextBox txtAdRecordFileDir;
        public TipButton btAdRecordDirBrowse;
        public CheckBox ckAdIsRecordAudio;

        public GroupBox gbSelectDevice;
        public RadioButton rbConnectWiredDevice;
        /// <summary>
        /// Both radio buttons sit in gbSelectDevice, so checking one clears the other.
        /// </summary>
        public RadioButton rbConnectWirelessDevice;

        public TrackBar tbAdBackLight;
        public TrackBar tbAdGain;

        public Button btAdSetOK;
        public Button btAdSetCancel;
        public Button btAdSetApply;

        public AdSetForm()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            this.SuspendLayout();

            this.tabAdSet = new TabControl();
            this.tabAdSet.Location = new Point(8, 8);
            this.tabAdSet.Size = new Size(474, 262);

            // Page 0: save folders and the audio option.
            this.tabpPreviewAdSet = new TabPage("Preview");
            int y = 14;
            AddPathRow(this.tabpPreviewAdSet, ref y, out this.lbAdSnapPicPath, out this.txtAdSnapPicDir, out this.btAdSnapPicDirBrowse, "Picture folder");
            AddPathRow(this.tabpPreviewAdSet, ref y, out this.lbAdSnapPdfPath, out this.txtAdSnapPdfDir, out this.btAdSnapPdfDirBrowse, "PDF folder");
            AddPathRow(this.tabpPreviewAdSet, ref y, out this.lbAdSnapOcrPath, out this.txtAdSnapOcrDir, out this.btAdSnapOcrDirBrowse, "OCR folder");
            AddPathRow(this.tabpPreviewAdSet, ref y, out this.lbAdRecordPath, out this.txtAdRecordFileDir, out this.btAdRecordDirBrowse, "Video folder");
            this.ckAdIsRecordAudio = new CheckBox();
            this.ckAdIsRecordAudio.Text = "Record audio";
            this.ckAdIsRecordAudio.AutoSize = true;
            this.ckAdIsRecordAudio.Location = new Point(12, y);
            this.ckAdIsRecordAudio.Visible = false;
            this.tabpPreviewAdSet.Controls.Add(this.ckAdIsRecordAudio);

            // Page 1: wired or wireless camera.
            this.tabpRecordAdSet = new TabPage("Device");
            this.gbSelectDevice = new GroupBox();
            this.gbSelectDevice.Text = "Device";
            this.gbSelectDevice.Location = new Point(12, 12);
            this.gbSelectDevice.Size = new Size(440, 80);
            this.rbConnectWiredDevice = new RadioButton();
            this.rbConnectWiredDevice.Text = "Wired";
            this.rbConnectWiredDevice.AutoSize = true;
            this.rbConnectWiredDevice.Location = new Point(16, 30);
            this.rbConnectWirelessDevice = new RadioButton();
            this.rbConnectWirelessDevice.Text = "Wireless";
            this.rbConnectWirelessDevice.AutoSize = true;
            this.rbConnectWirelessDevice.Location = new Point(200, 30);
            this.gbSelectDevice.Controls.Add(this.rbConnectWiredDevice);
            this.gbSelectDevice.Controls.Add(this.rbConnectWirelessDevice);
            this.tabpRecordAdSet.Controls.Add(this.gbSelectDevice);

            // Page 2: backlight and gain sliders.
            this.tabpCameraAdSet = new TabPage("Camera");
            Label lbBackLight = new Label();
            lbBackLight.Text = "Backlight";
            lbBackLight.AutoSize = true;
            lbBackLight.Location = new Point(12, 20);
            this.tbAdBackLight = new TrackBar();
            this.tbAdBackLight.Location = new Point(110, 14);
            this.tbAdBackLight.Size = new Size(330, 45);
            Label lbGain = new Label();
            lbGain.Text = "Gain";
            lbGain.AutoSize = true;
            lbGain.Location = new Point(12, 80);
            this.tbAdGain = new TrackBar();
            this.tbAdGain.Location = new Point(110, 74);
            this.tbAdGain.Size = new Size(330, 45);
            this.tabpCameraAdSet.Controls.Add(lbBackLight);
            this.tabpCameraAdSet.Controls.Add(this.tbAdBackLight);
            this.tabpCameraAdSet.Controls.Add(lbGain);
            this.tabpCameraAdSet.Controls.Add(this.tbAdGain);

            this.tabAdSet.TabPages.Add(this.tabpPreviewAdSet);
            this.tabAdSet.TabPages.Add(this.tabpRecordAdSet);
            this.tabAdSet.TabPages.Add(this.tabpCameraAdSet);

            this.btAdSetOK = new Button();
            this.btAdSetOK.Text = "OK";
            this.btAdSetOK.Location = new Point(230, 280);
            this.btAdSetOK.Size = new Size(80, 28);
            this.btAdSetCancel = new Button();
            this.btAdSetCancel.Text = "Cancel";
            this.btAdSetCancel.Location = new Point(316, 280);
            this.btAdSetCancel.Size = new Size(80, 28);
            this.btAdSetApply = new Button();
            this.btAdSetApply.Text = "Apply";
            this.btAdSetApply.Location = new Point(402, 280);
            this.btAdSetApply.Size = new Size(80, 28);
            // Apply turns on once a value differs from the stored one (MainForm.OnBtDirBrowse).
            this.btAdSetApply.Enabled = false;

            this.Controls.Add(this.tabAdSet);
            this.Controls.Add(this.btAdSetOK);
            this.Controls.Add(this.btAdSetCancel);
            this.Controls.Add(this.btAdSetApply);

            this.ClientSize = new Size(490, 318);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        /// <summary>One folder row: caption, path box and browse button.</summary>
        static void AddPathRow(TabPage page, ref int y, out Label lb, out TextBox tx, out TipButton bt, string caption)
        {
            lb = new Label();
            lb.Text = caption;
            lb.AutoSize = true;
            lb.Location = new Point(12, y);
            tx = new TextBox();
            // The box sits 20 below the caption. The 26-high button starts at y + 18, so it
            // overhangs the 23-high box by about a pixel at each edge.
            tx.Location = new Point(12, y + 20);
            tx.Size = new Size(370, 23);
            bt = new TipButton();
            bt.Text = "...";
            bt.Location = new Point(390, y + 18);
            bt.Size = new Size(60, 26);
            page.Controls.Add(lb);
            page.Controls.Add(tx);
            page.Controls.Add(bt);
            // Each row is 52 pixels tall. Four rows starting at 14 leave y at 222, where the
            // record-audio check box goes.
            y += 52;
        }
    }
}
