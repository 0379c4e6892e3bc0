using System;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec
{
    /// <summary>
    /// Borderless floating tool window shared by DrawToolForm, annotationtoolsForm, eraserForm,
    /// CrossRulesForm and imagefiltersForm. It draws its own 30-pixel title bar (Text and a close
    /// button) and is moved by dragging that bar; MainForm puts its tool panel at y = 30 and sets
    /// Height to fit it. Clicking the close button calls Close(), which MainForm's FormClosing
    /// handlers turn into hiding.
    /// </summary>
    public class FloatToolForm : Form
    {
        /// <summary>Height of the self-drawn title bar.</summary>
        protected const int TitleHeight = 30;

        /// <summary>
        /// Drives how OnPaint draws the close button. Selected_Down means the left button went down
        /// on it and has not been released.
        /// </summary>
        ButtonStatus closeButtonStatus = ButtonStatus.Default;
        bool dragging;
        /// <summary>
        /// Client point where the drag began. Moving the form by the offset from it keeps that
        /// point under the cursor.
        /// </summary>
        Point dragStart;

        public FloatToolForm()
        {
            // With no border, the bar OnPaint draws is the only title bar, and the system gives no
            // move or close.
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(200, 300);
            // ResizeRedraw repaints the whole client area on resize, so the bar and close button
            // follow the new width.
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// State of the close button in the title bar: Over and Selected_Down draw it highlighted,
        /// every other value (Default, None, Normal) draws it plain.
        /// </summary>
        public ButtonStatus CloseButtonStatus
        {
            get { return closeButtonStatus; }
            set
            {
                closeButtonStatus = value;
                // Repaints only the close button area.
                this.Invalidate(CloseButtonRect);
            }
        }

        Rectangle CloseButtonRect
        {
            // Square at the top right. With width 200 it spans x 170 to 199.
            get { return new Rectangle(this.ClientSize.Width - TitleHeight, 0, TitleHeight, TitleHeight); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.Invalidate(new Rectangle(0, 0, this.ClientSize.Width, TitleHeight));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle title = new Rectangle(0, 0, this.ClientSize.Width, TitleHeight);
            using (Brush b = new SolidBrush(ControlPaint.Dark(this.BackColor, 0.1f)))
            {
                g.FillRectangle(b, title);
            }
            // Text stops before the close button. With width 200 it runs from x 6 and is 164 wide,
            // and longer text ends in an ellipsis.
            Rectangle textRect = new Rectangle(6, 0, this.ClientSize.Width - TitleHeight - 6, TitleHeight);
            TextRenderer.DrawText(g, this.Text, this.Font, textRect, this.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);

            Rectangle cb = CloseButtonRect;
            if (closeButtonStatus == ButtonStatus.Over || closeButtonStatus == ButtonStatus.Selected_Down)
            {
                Color hot = closeButtonStatus == ButtonStatus.Selected_Down ? Color.FromArgb(160, 30, 30) : Color.FromArgb(200, 50, 50);
                using (Brush b = new SolidBrush(hot))
                {
                    g.FillRectangle(b, cb);
                }
            }
            using (Pen p = new Pen(this.ForeColor, 2f))
            {
                // The cross is inset 10 pixels on each side, leaving a 10-pixel cross in the
                // 30-pixel button.
                int m = 10;
                g.DrawLine(p, cb.Left + m, cb.Top + m, cb.Right - m, cb.Bottom - m);
                g.DrawLine(p, cb.Right - m, cb.Top + m, cb.Left + m, cb.Bottom - m);
            }
            using (Pen p = new Pen(ControlPaint.Dark(this.BackColor, 0.3f)))
            {
                // Width - 1 and Height - 1 because DrawRectangle includes the far edge, which
                // would otherwise fall outside the client area.
                g.DrawRectangle(p, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button presses the close button or starts a drag.
            if (e.Button != MouseButtons.Left) return;
            if (CloseButtonRect.Contains(e.Location))
            {
                CloseButtonStatus = ButtonStatus.Selected_Down;
            }
            else if (e.Y < TitleHeight)
            {
                dragging = true;
                dragStart = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging)
            {
                // e is in client coordinates, so e - dragStart is how far the cursor moved
                // relative to the form.
                this.Location = new Point(this.Left + e.X - dragStart.X, this.Top + e.Y - dragStart.Y);
                return;
            }
            bool inClose = CloseButtonRect.Contains(e.Location);
            // While pressed, hover changes are ignored, so the button keeps its pressed look until
            // release.
            if (closeButtonStatus == ButtonStatus.Selected_Down) return;
            ButtonStatus want = inClose ? ButtonStatus.Over : ButtonStatus.Default;
            if (closeButtonStatus != want) CloseButtonStatus = want;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
            if (closeButtonStatus == ButtonStatus.Selected_Down)
            {
                CloseButtonStatus = ButtonStatus.Default;
                // Closes only when released over the button. Pressing and sliding off cancels.
                if (CloseButtonRect.Contains(e.Location))
                {
                    this.Close();
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (closeButtonStatus == ButtonStatus.Over) CloseButtonStatus = ButtonStatus.Default;
        }
    }
}
