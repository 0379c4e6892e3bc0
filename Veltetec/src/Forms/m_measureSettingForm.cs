using System.Drawing;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// Which labels measured objects show (date, leg wire, name, unit): the type of MainForm's
    /// m_meaureSettingform. MainForm.m_measureSettingFormInit fills it from the settings file and
    /// wires OK and Cancel.
    /// </summary>
    public class m_measureSettingForm : Form
    {
        public CheckBox CalcStyle_ShowDate;
        public CheckBox CalcStyle_ShowLegWire;
        public CheckBox CalcStyle_ShowName;
        public CheckBox CalcStyle_ShowUnit;
        public Button btOK;
        public Button btCancel;

        public m_measureSettingForm()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            this.SuspendLayout();

            this.CalcStyle_ShowDate = NewCheckBox("Date", 12);
            this.CalcStyle_ShowLegWire = NewCheckBox("Leg wire", 40);
            this.CalcStyle_ShowName = NewCheckBox("Name", 68);
            this.CalcStyle_ShowUnit = NewCheckBox("Unit", 96);

            this.btOK = new Button();
            this.btOK.Text = "OK";
            this.btOK.Location = new Point(40, 132);
            this.btOK.Size = new Size(80, 28);
            this.btCancel = new Button();
            this.btCancel.Text = "Cancel";
            this.btCancel.Location = new Point(128, 132);
            this.btCancel.Size = new Size(80, 28);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);

            this.ClientSize = new Size(220, 170);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Boxes stack at x = 16, 28 px apart: the callers pass y = 12, 40, 68 and 96.
        /// </summary>
        CheckBox NewCheckBox(string text, int y)
        {
            CheckBox ck = new CheckBox();
            ck.Text = text;
            ck.AutoSize = true;
            ck.Location = new Point(16, y);
            this.Controls.Add(ck);
            return ck;
        }
    }
}
