using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec
{
    /// <summary>
    /// Settings of one drawn or measured object: font size and colour, line type, width,
    /// transparency and colour, one row each from top to bottom. MainForm.
    /// OneMeasuringToolSettingsFormInit hides the rows that do not apply and moves the rows below
    /// them up (font rows: 120 pixels; line type, width and transparency rows: 230 pixels), then
    /// shrinks the form by the same amount; the layout here is the one it expects.
    /// </summary>
    public class OneMeasuringToolSettingsForm : Form
    {
        public Panel panel1;
        public Label lbbtSetFontSize;
        public NumericUpDown btFontSizeSet;
        public Label lbbtFontColorSet;
        public ColorControl btFontColorSet;
        public Label lblinetype;
        public ComboBox cblineType;
        public Label lbteLineWidth;
        public TrackEditBarEx teLineWidth;
        public Label lbtelineParent;
        public TrackEditBarEx telineParent;
        public Label lbbtlineColorSet;
        public ColorControl btlineColorSet;
        public Panel panel2;

        public OneMeasuringToolSettingsForm()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            this.SuspendLayout();

            // Thin rules above the first row and below the last one.
            this.panel1 = new Panel();
            this.panel1.Location = new Point(0, 2);
            this.panel1.Size = new Size(220, 2);
            this.panel2 = new Panel();
            this.panel2.Location = new Point(0, 420);
            this.panel2.Size = new Size(220, 2);

            // Font size: 10..70
            this.lbbtSetFontSize = NewLabel("Font size", 10);
            this.btFontSizeSet = new NumericUpDown();
            this.btFontSizeSet.Location = new Point(10, 32);
            this.btFontSizeSet.Size = new Size(200, 23);
            this.btFontSizeSet.Minimum = 1;
            this.btFontSizeSet.Maximum = 600;
            this.btFontSizeSet.Value = 12;

            // Font colour: 70..130
            this.lbbtFontColorSet = NewLabel("Font color", 70);
            this.btFontColorSet = new ColorControl();
            this.btFontColorSet.Location = new Point(10, 92);
            this.btFontColorSet.Size = new Size(200, 24);

            // Line type: 130..206
            this.lblinetype = NewLabel("Line type", 130);
            this.cblineType = new ComboBox();
            this.cblineType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cblineType.Location = new Point(10, 152);
            this.cblineType.Size = new Size(200, 23);
            // One item per dash style of MainForm.adsLine, in the same order.
            this.cblineType.Items.AddRange(new object[] { "Solid", "Dash", "Dot", "DashDot", "DashDotDot" });

            // Line width: 206..283
            this.lbteLineWidth = NewLabel("Line width", 206);
            this.teLineWidth = new TrackEditBarEx();
            this.teLineWidth.Location = new Point(10, 228);
            this.teLineWidth.Size = new Size(200, 22);

            // Transparency: 283..360
            this.lbtelineParent = NewLabel("Transparency", 283);
            this.telineParent = new TrackEditBarEx();
            this.telineParent.Location = new Point(10, 305);
            this.telineParent.Size = new Size(200, 22);

            // Line colour: 360..420
            this.lbbtlineColorSet = NewLabel("Line color", 360);
            this.btlineColorSet = new ColorControl();
            this.btlineColorSet.Location = new Point(10, 382);
            this.btlineColorSet.Size = new Size(200, 24);

            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btFontSizeSet);
            this.Controls.Add(this.btFontColorSet);
            this.Controls.Add(this.cblineType);
            this.Controls.Add(this.teLineWidth);
            this.Controls.Add(this.telineParent);
            this.Controls.Add(this.btlineColorSet);
            this.Controls.Add(this.panel2);

            this.ClientSize = new Size(220, 430);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.ResumeLayout(false);
        }

        Label NewLabel(string text, int y)
        {
            Label lb = new Label();
            lb.Text = text;
            lb.AutoSize = true;
            lb.Location = new Point(10, y);
            this.Controls.Add(lb);
            return lb;
        }
    }
}
