using System.Drawing;
using System.Windows.Forms;

namespace WindowsApplication1
{
    /// <summary>
    /// Flat renderer for the menu bar and tool strips of the light skin (MainForm.Shown.cs): the
    /// strip is filled with its BackColor and has no border; a hovered, pressed or checked item
    /// gets a darker shade of its BackColor.
    /// </summary>
    public class MyMenuRender : ToolStripProfessionalRenderer
    {
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            using (Brush b = new SolidBrush(e.ToolStrip.BackColor))
            {
                e.Graphics.FillRectangle(b, e.AffectedBounds);
            }
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            // No border line.
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            FillItem(e, e.Item.Selected || e.Item.Pressed, false);
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripButton bt = e.Item as ToolStripButton;
            FillItem(e, e.Item.Selected || e.Item.Pressed, bt != null && bt.Checked);
        }

        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            FillItem(e, e.Item.Selected || e.Item.Pressed, false);
        }

        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            FillItem(e, e.Item.Selected || e.Item.Pressed, false);
        }

        /// <summary>Fills the item; active items (hover, pressed, checked) darker.</summary>
        protected virtual void FillItem(ToolStripItemRenderEventArgs e, bool hot, bool isChecked)
        {
            Rectangle r = new Rectangle(Point.Empty, e.Item.Size);
            Color c = e.Item.BackColor;
            if (hot || isChecked) c = Shade(c, hot ? 24 : 40);
            using (Brush b = new SolidBrush(c))
            {
                e.Graphics.FillRectangle(b, r);
            }
        }

        /// <summary>The colour made darker by the given amount per channel.</summary>
        protected static Color Shade(Color c, int amount)
        {
            return Color.FromArgb(c.A, System.Math.Max(0, c.R - amount), System.Math.Max(0, c.G - amount), System.Math.Max(0, c.B - amount));
        }
    }

    /// <summary>
    /// Like MyMenuRender, for the strip whose tools stay checked (myToolStrip2): a checked item
    /// is drawn with a frame around it instead of a fill, hover still fills.
    /// </summary>
    public class MyMenuRender2 : MyMenuRender
    {
        protected override void FillItem(ToolStripItemRenderEventArgs e, bool hot, bool isChecked)
        {
            base.FillItem(e, hot, false);
            if (isChecked)
            {
                Rectangle r = new Rectangle(0, 0, e.Item.Width - 1, e.Item.Height - 1);
                using (Pen p = new Pen(Shade(e.Item.BackColor, 90)))
                {
                    e.Graphics.DrawRectangle(p, r);
                }
            }
        }
    }
}
