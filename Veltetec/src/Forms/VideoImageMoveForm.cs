using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec
{
    /// <summary>
    /// Digital pan of the live picture: up, down, left, right and reset buttons around the step
    /// box (L_txtStep). MainForm (MainForm_ShowForm.cs) sets the images, texts and handlers.
    /// </summary>
    public class VideoImageMoveForm : Form
    {
        public Label label1;
        public Label label2;
        public TextBox L_txtStep;
        public TipButton L_T;
        public TipButton L_B;
        public TipButton L_L;
        public TipButton L_R;
        public TipButton L_ReSet;

        public VideoImageMoveForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// StartPosition is Manual, so the caller must set Location before showing the form.
        /// </summary>
        void InitializeComponent()
        {
            this.SuspendLayout();

            this.label1 = new Label();
            this.label1.Text = "Step";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 12);
            this.L_txtStep = new TextBox();
            this.L_txtStep.Location = new Point(70, 9);
            this.L_txtStep.Size = new Size(70, 23);

            // Cross of arrow buttons with reset in the middle.
            this.L_T = NewButton("^", 70, 44);
            this.L_L = NewButton("<", 26, 88);
            this.L_ReSet = NewButton("o", 70, 88);
            this.L_R = NewButton(">", 114, 88);
            this.L_B = NewButton("v", 70, 132);

            this.label2 = new Label();
            this.label2.Location = new Point(10, 176);
            this.label2.Size = new Size(160, 40);

            this.Controls.Add(this.label1);
            this.Controls.Add(this.L_txtStep);
            this.Controls.Add(this.label2);

            this.ClientSize = new Size(180, 222);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Buttons are 40x40 and spaced 44 px apart, which forms the cross with a 4 px gap.
        /// </summary>
        TipButton NewButton(string text, int x, int y)
        {
            TipButton bt = new TipButton();
            bt.Text = text;
            bt.Location = new Point(x, y);
            bt.Size = new Size(40, 40);
            this.Controls.Add(bt);
            return bt;
        }
    }
}
