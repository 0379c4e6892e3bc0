using System.Drawing;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// About window. MainForm.InitAboutSetting sets every text, the logo and the per-brand layout
    /// (it moves and centres the lines, so the labels size themselves to their text) and wires
    /// the links. The CYDEVIO* contact lines and DIGIPHOT7 start hidden; the brands that use them
    /// show them.
    /// </summary>
    public class AboutForm : Form
    {
        public PictureBox fmpbAboutCompanyLogo;
        public Label lbProduct;
        public Label lbVersion;
        public Label lbCopyRight;
        public Label lbCompany;
        public Label lbWebSiteMore;
        public LinkLabel lklbWebSite;
        public Label lbEmail;
        public Label lbG3_4K_Sn;

        public Label CYDEVIO1address;
        public Label CYDEVIO2;
        public Label CYDEVIO3;
        public Label CYDEVIO4;
        public Label CYDEVIO5email;
        public Label CYDEVIO6homepage;
        public LinkLabel CYDEVIO7;
        public LinkLabel DIGIPHOT7;

        public AboutForm()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            this.SuspendLayout();

            this.fmpbAboutCompanyLogo = new PictureBox();
            this.fmpbAboutCompanyLogo.Location = new Point(100, 30);
            this.fmpbAboutCompanyLogo.Size = new Size(200, 95);
            this.fmpbAboutCompanyLogo.SizeMode = PictureBoxSizeMode.Zoom;
            this.Controls.Add(this.fmpbAboutCompanyLogo);

            this.lbProduct = NewLabel(40, 140, true);
            this.lbVersion = NewLabel(40, 165, true);
            this.lbCopyRight = NewLabel(40, 190, true);
            this.lbCompany = NewLabel(40, 215, true);
            this.lbWebSiteMore = NewLabel(40, 240, true);
            this.lklbWebSite = NewLink(40, 262, true);
            this.lbEmail = NewLabel(40, 285, false);
            this.lbG3_4K_Sn = NewLabel(40, 308, true);

            this.CYDEVIO1address = NewLabel(40, 240, false);
            this.CYDEVIO2 = NewLabel(40, 260, false);
            this.CYDEVIO3 = NewLabel(40, 280, false);
            this.CYDEVIO4 = NewLabel(40, 300, false);
            this.CYDEVIO5email = NewLabel(40, 320, false);
            this.CYDEVIO6homepage = NewLabel(40, 340, false);
            this.CYDEVIO7 = NewLink(120, 340, false);
            this.DIGIPHOT7 = NewLink(40, 360, false);

            this.ClientSize = new Size(400, 390);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        Label NewLabel(int x, int y, bool visible)
        {
            Label lb = new Label();
            lb.AutoSize = true;
            lb.Location = new Point(x, y);
            lb.Visible = visible;
            this.Controls.Add(lb);
            return lb;
        }

        LinkLabel NewLink(int x, int y, bool visible)
        {
            LinkLabel lk = new LinkLabel();
            lk.AutoSize = true;
            lk.Location = new Point(x, y);
            lk.Visible = visible;
            this.Controls.Add(lk);
            return lk;
        }
    }
}
