// Stand-in for UvcCam.FullScreenForm, the camera library's full-screen window: a borderless,
// black, maximized form (Name "FullScreenForm", which the program looks up in
// Application.OpenForms) that the program parents the video panel to.
using System.Drawing;
using System.Windows.Forms;

namespace UvcCam
{
    public class FullScreenForm : Form
    {
        public FullScreenForm()
        {
            Name = "FullScreenForm";
            Text = "FullScreenForm";
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;
            BackColor = Color.Black;
            ShowInTaskbar = false;
        }
    }
}
