/*
 * Label that, after normal label painting, outlines a circle in its ForeColor, centred in the
 * control, with a diameter equal to the smaller of its width and height.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Veltetec.oComponent
{
    public class ArcLabel : Label
    {
        public ArcLabel()
        {
            this.BackColor = Color.Transparent;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Pen p = new Pen(this.ForeColor,1);

            int d = Math.Min(this.Width, this.Height);
            int x = this.Width / 2 - d / 2;
            int y = this.Height / 2 - d / 2;

            e.Graphics.DrawEllipse(p, x, y, d - 1, d - 1);

            p.Dispose();
            p = null;
        }
    }
}
