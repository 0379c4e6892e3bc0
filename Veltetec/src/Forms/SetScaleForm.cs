using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec
{
    /// <summary>
    /// Scale bar dialog: length, line width, unit, colour and optional backdrop colour.
    /// MainForm.SetScaleFormInit fills it and wires OK, Cancel, Redo and the key filters.
    /// btbiaoding (calibrate) is hidden by the init.
    /// </summary>
    public class SetScaleForm : Form
    {
        /// <summary>
        /// Calibrate and Redraw both sit at (12, 218); the init hides Calibrate, so only Redraw
        /// shows in that slot.
        /// </summary>
        public Label lbLength;
        public TextBox txtLength;
        public Label lbWidth;
        public TextBox txtWidth;
        public Label lbScaleUnit;
        public ComboBox cbScaleUnit;
        public Panel panel1;
        public Label lbColor;
        public ColorControl colorControl1;
        public CheckBox ckbackdrop;
        public Label lbbackdropColor;
        public ColorControl colorControl2;
        public Button btbiaoding;
        public Button btRedo;
        public Button btOK;
        public Button btCancel;

        public SetScaleForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Labels are parented by NewLabel and buttons by NewButton, so only the remaining controls
        /// are added here. The colour rows live in panel1 so they move together with it.
        /// </summary>
        void InitializeComponent()
        {
            this.SuspendLayout();

            this.lbLength = NewLabel(this, "Length", 12, 15);
            this.txtLength = new TextBox();
            this.txtLength.Location = new Point(120, 12);
            this.txtLength.Size = new Size(160, 23);
            this.lbWidth = NewLabel(this, "Width", 12, 47);
            this.txtWidth = new TextBox();
            this.txtWidth.Location = new Point(120, 44);
            this.txtWidth.Size = new Size(160, 23);
            this.lbScaleUnit = NewLabel(this, "Unit", 12, 79);
            this.cbScaleUnit = new ComboBox();
            this.cbScaleUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbScaleUnit.Location = new Point(120, 76);
            this.cbScaleUnit.Size = new Size(160, 23);
            // Index = unit code handed to the canvas (KoSetParam 63).
            this.cbScaleUnit.Items.AddRange(new object[] { "mm", "cm", "inch", "μm", "mil", "thou" });

            this.panel1 = new Panel();
            this.panel1.Location = new Point(0, 108);
            this.panel1.Size = new Size(296, 100);
            this.lbColor = NewLabel(this.panel1, "Color", 12, 8);
            this.colorControl1 = new ColorControl();
            this.colorControl1.Location = new Point(120, 4);
            this.colorControl1.Size = new Size(160, 24);
            this.ckbackdrop = new CheckBox();
            this.ckbackdrop.Text = "Backdrop";
            this.ckbackdrop.AutoSize = true;
            this.ckbackdrop.Location = new Point(12, 38);
            this.lbbackdropColor = NewLabel(this.panel1, "Color", 12, 70);
            this.colorControl2 = new ColorControl();
            this.colorControl2.Location = new Point(120, 66);
            this.colorControl2.Size = new Size(160, 24);
            this.panel1.Controls.Add(this.colorControl1);
            this.panel1.Controls.Add(this.ckbackdrop);
            this.panel1.Controls.Add(this.colorControl2);

            this.btbiaoding = NewButton("Calibrate", 12, 218);
            this.btbiaoding.Visible = false;
            this.btRedo = NewButton("Redraw", 12, 218);
            this.btOK = NewButton("OK", 112, 218);
            this.btCancel = NewButton("Cancel", 200, 218);

            this.Controls.Add(this.txtLength);
            this.Controls.Add(this.txtWidth);
            this.Controls.Add(this.cbScaleUnit);
            this.Controls.Add(this.panel1);

            this.ClientSize = new Size(296, 256);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The label is added to the given parent, so the colour labels end up inside panel1 and
        /// use its coordinates.
        /// </summary>
        static Label NewLabel(Control parent, string text, int x, int y)
        {
            Label lb = new Label();
            lb.Text = text;
            lb.AutoSize = true;
            lb.Location = new Point(x, y);
            parent.Controls.Add(lb);
            return lb;
        }

        /// <summary>
        /// Buttons always go on the form itself, never on panel1, each 84x28.
        /// </summary>
        Button NewButton(string text, int x, int y)
        {
            Button bt = new Button();
            bt.Text = text;
            bt.Location = new Point(x, y);
            bt.Size = new Size(84, 28);
            this.Controls.Add(bt);
            return bt;
        }
    }
}
