using System;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec
{
    /// <summary>
    /// Calibration dialog: the list of stored calibrations (dataGV, 7 columns: No, Name, real
    /// length, pixel length, unit, text, decimals) and the edit fields in GroupBoxEx4.
    /// MainForm.CalibrationSetting fills it and wires Add/Edit/Delete/OK; Cancel closes it.
    /// The callers spell a few members in two cases (Cfunit/cfunit, BtcfEdit/btcfEdit,
    /// Label3/label3, Label4/label4); each pair is one control.
    /// </summary>
    public class CalibrationForm : Form
    {
        /// <summary>
        /// Details view with single, full-row selection, so at most one calibration is selected.
        /// </summary>
        public ListView dataGV;
        public GroupBoxEx GroupBoxEx4;
        public Label Label1;
        public TextBox cfname;
        public Label Label2;
        public TextBox cfleangth;
        public Label Label3;
        public TextBox cfPix;
        public Label Label4;
        public ComboBox cfunit;
        public Label lbXiaoShuDian;
        public ComboBox cbXiaoShuDian;
        public TextBox cftxt;
        public Button BtcfAdd;
        public Button BtcfEdit;
        public Button Btcfdel;
        public Button BtOk;
        public Button BtCancel;

        /// <summary>
        /// Get-only alias, so the control cannot be replaced through this name.
        /// </summary>
        public ComboBox Cfunit { get { return cfunit; } }
        public Button btcfEdit { get { return BtcfEdit; } }
        public Label label3 { get { return Label3; } }
        public Label label4 { get { return Label4; } }

        public CalibrationForm()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            this.SuspendLayout();

            this.dataGV = new ListView();
            this.dataGV.Location = new Point(8, 8);
            this.dataGV.Size = new Size(440, 270);
            this.dataGV.View = View.Details;
            this.dataGV.FullRowSelect = true;
            this.dataGV.GridLines = true;
            this.dataGV.MultiSelect = false;
            this.dataGV.HideSelection = false;
            this.dataGV.Columns.Add("No", 40);
            this.dataGV.Columns.Add("Name", 80);
            this.dataGV.Columns.Add("Length", 70);
            this.dataGV.Columns.Add("Pixels", 60);
            this.dataGV.Columns.Add("Unit", 50);
            this.dataGV.Columns.Add("Text", 70);
            this.dataGV.Columns.Add("Decimals", 60);

            this.GroupBoxEx4 = new GroupBoxEx();
            this.GroupBoxEx4.Text = "Calibration";
            this.GroupBoxEx4.Location = new Point(456, 4);
            this.GroupBoxEx4.Size = new Size(290, 274);

            int y = 30;
            this.Label1 = NewLabel("Name", y);
            this.cfname = NewTextBox(y);
            y += 32;
            this.Label2 = NewLabel("Length", y);
            this.cfleangth = NewTextBox(y);
            y += 32;
            this.Label3 = NewLabel("Pixels", y);
            this.cfPix = NewTextBox(y);
            y += 32;
            this.Label4 = NewLabel("Unit", y);
            this.cfunit = new ComboBox();
            this.cfunit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cfunit.Location = new Point(110, y - 3);
            this.cfunit.Size = new Size(170, 23);
            // Unit codes 0..5 in the order the canvas uses; the index is what MainForm stores.
            this.cfunit.Items.AddRange(new object[] { "mm", "cm", "inch", "μm", "mil", "thou" });
            this.GroupBoxEx4.Controls.Add(this.cfunit);
            y += 32;
            this.lbXiaoShuDian = NewLabel("Decimals", y);
            this.cbXiaoShuDian = new ComboBox();
            this.cbXiaoShuDian.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbXiaoShuDian.Location = new Point(110, y - 3);
            this.cbXiaoShuDian.Size = new Size(170, 23);
            this.GroupBoxEx4.Controls.Add(this.cbXiaoShuDian);
            y += 32;
            this.cftxt = new TextBox();
            this.cftxt.Location = new Point(10, y - 3);
            this.cftxt.Size = new Size(270, 23);
            this.GroupBoxEx4.Controls.Add(this.cftxt);
            y += 36;
            this.BtcfAdd = NewButton("Add", 10, y);
            this.BtcfEdit = NewButton("Edit", 102, y);
            this.Btcfdel = NewButton("Delete", 194, y);

            this.BtOk = new Button();
            this.BtOk.Text = "OK";
            this.BtOk.Location = new Point(576, 288);
            this.BtOk.Size = new Size(80, 28);
            this.BtCancel = new Button();
            this.BtCancel.Text = "Cancel";
            this.BtCancel.Location = new Point(664, 288);
            this.BtCancel.Size = new Size(80, 28);
            this.BtCancel.Click += new EventHandler(this.BtCancel_Click);

            this.Controls.Add(this.dataGV);
            this.Controls.Add(this.GroupBoxEx4);
            this.Controls.Add(this.BtOk);
            this.Controls.Add(this.BtCancel);

            this.ClientSize = new Size(754, 324);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adds the label to GroupBoxEx4, which must already exist. InitializeComponent creates it
        /// before the first call.
        /// </summary>
        Label NewLabel(string text, int y)
        {
            Label lb = new Label();
            lb.Text = text;
            lb.AutoSize = true;
            lb.Location = new Point(10, y);
            this.GroupBoxEx4.Controls.Add(lb);
            return lb;
        }

        /// <summary>
        /// Placed 3 pixels above the label's y so its text lines up with the label beside it.
        /// </summary>
        TextBox NewTextBox(int y)
        {
            TextBox tx = new TextBox();
            tx.Location = new Point(110, y - 3);
            tx.Size = new Size(170, 23);
            this.GroupBoxEx4.Controls.Add(tx);
            return tx;
        }

        Button NewButton(string text, int x, int y)
        {
            Button bt = new Button();
            bt.Text = text;
            bt.Location = new Point(x, y);
            bt.Size = new Size(86, 28);
            this.GroupBoxEx4.Controls.Add(bt);
            return bt;
        }

        /// <summary>
        /// For a dialog opened with ShowDialog this only hides the form. A form opened with Show is
        /// disposed and cannot be shown again.
        /// </summary>
        void BtCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
