using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 自绘单选按钮: 圆圈 (与 GroupBoxEx 的复选圆圈同样的画法) 加文字,
    /// 选中时圆内画实心圆点, 悬停时圆圈用悬停色, 禁用时用禁用色.
    /// </summary>
    public class RadioButtonEx : RadioButton
    {
        bool over;

        public RadioButtonEx()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>圆圈: 高为一行文字, 竖直居中</summary>
        RectangleF CircleRectF
        {
            get
            {
                // The diameter is one line of text, but at most Height - 2 so the circle fits.
                // Example: Font.Height 15 and Height 12 give d = 10 at y = 1.
                float d = Math.Min(Font.Height, Height - 2);
                return new RectangleF(1, (Height - d) / 2f, d, d);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // 背景: 透明色时由父控件画
            if (BackColor.A < 255 && Parent != null)
            {
                // The parent's background and content are painted into this control, shifted by
                // -Left and -Top, so what lies behind shows through a translucent BackColor.
                GraphicsState state = g.Save();
                g.TranslateTransform(-Left, -Top);
                PaintEventArgs pe = new PaintEventArgs(g, new Rectangle(Location, Size));
                InvokePaintBackground(Parent, pe);
                InvokePaint(Parent, pe);
                // The transform is restored before the control's own drawing.
                g.Restore(state);
            }
            else
            {
                using (SolidBrush bb = new SolidBrush(BackColor))
                    g.FillRectangle(bb, ClientRectangle);
            }

            g.SmoothingMode = SmoothingMode.HighQuality;
            Color c = !Enabled ? Util.DisableColor : over ? Util.OverColor : ForeColor;
            RectangleF r = CircleRectF;
            using (Pen p = new Pen(c))
                g.DrawEllipse(p, r.X, r.Y, r.Width, r.Height);
            if (Checked)
            {
                RectangleF dot = r;
                // Inset by a quarter on each side, so the dot has half the circle's diameter: a
                // circle of 16 gives a dot of 8.
                dot.Inflate(-r.Width / 4f, -r.Height / 4f);
                using (SolidBrush b = new SolidBrush(Enabled ? ForeColor : Util.DisableColor))
                    g.FillEllipse(b, dot);
            }

            // Text starts 3 px right of the circle; the ceiling keeps it from overlapping the
            // circle.
            Rectangle tr = Rectangle.FromLTRB((int)Math.Ceiling(r.Right) + 3, 0, Width, Height);
            TextRenderer.DrawText(g, Text, Font, tr, Enabled ? ForeColor : Util.DisableColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            // The focus rectangle surrounds the text area only.
            if (Focused && ShowFocusCues)
                ControlPaint.DrawFocusRectangle(g, tr);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            over = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            over = false;
            Invalidate();
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            Invalidate();
        }
    }
}
