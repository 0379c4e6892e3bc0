// Stand-in for FloatingToolStrip.MyToolStrip (FloatingToolStrip.dll, a ToolStrip that can float;
// not available here). The program uses only ToolStrip's own members (Items, Renderer, Text,
// Visible, Enabled, Parent, ...). Floating: a strip dragged by its grip out of its ToolStripPanel
// moves into a small tool window titled with the strip's Text, inside a ToolStripPanel there (so
// Parent.Parent.Text == Text, which MainForm.ToolTipsAndLayout.cs tests); closing that window puts the strip back.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FloatingToolStrip
{
    public class MyToolStrip : ToolStrip
    {
        private ToolStripPanel dockPanel;
        private Form floatForm;

        protected override void OnEndDrag(EventArgs e)
        {
            base.OnEndDrag(e);
            ToolStripPanel panel = Parent as ToolStripPanel;
            if (floatForm != null || panel == null || panel.FindForm() == null)
            {
                return;
            }
            Point mouse = Control.MousePosition;
            Rectangle area = panel.RectangleToScreen(panel.ClientRectangle);
            area.Inflate(Height, Height);
            if (!area.Contains(mouse))
            {
                Float(panel, mouse);
            }
        }

        private void Float(ToolStripPanel panel, Point at)
        {
            dockPanel = panel;
            floatForm = new Form();
            floatForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            floatForm.ShowInTaskbar = false;
            floatForm.StartPosition = FormStartPosition.Manual;
            floatForm.Location = at;
            floatForm.Text = Text;
            floatForm.Owner = panel.FindForm();
            ToolStripPanel host = new ToolStripPanel();
            host.Dock = DockStyle.Fill;
            floatForm.Controls.Add(host);
            host.Join(this);
            floatForm.ClientSize = new Size(PreferredSize.Width + 4, PreferredSize.Height + 4);
            floatForm.FormClosing += floatForm_FormClosing;
            floatForm.Show();
        }

        private void floatForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing)
            {
                return;
            }
            // Closing the float window docks the strip again.
            e.Cancel = true;
            Form f = floatForm;
            floatForm = null;
            dockPanel.Join(this);
            f.FormClosing -= floatForm_FormClosing;
            f.Hide();
            // Disposed after the closing event has returned.
            dockPanel.BeginInvoke(new MethodInvoker(f.Dispose));
        }
    }
}
