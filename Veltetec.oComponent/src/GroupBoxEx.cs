/*
 * Group box that, unless UseDefaultBorder is set, draws its own header: an optional circular check
 * box sized to the caption height, a check mark when checked, the caption after it, and a gradient
 * line under the caption. The geometry properties form a chain: CheckBoxF feeds TextRectF and
 * TextRectF feeds BorderRectF, and each measures the caption through a new Graphics on every read.
 * Clicking inside the check box toggles Checked, which enables or disables the direct child
 * controls, repaints, and raises CheckedChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace Veltetec.oComponent
{
    [System.Drawing.ToolboxBitmap(typeof(GroupBox))]
    [DefaultEvent("CheckedChanged")]
    public class GroupBoxEx : GroupBox
    {
        /// <summary>
        /// 是否显示复选框标志
        /// </summary>
        private bool showCheckBox;
        /// <summary>
        /// 复选框检测状态
        /// </summary>
        private bool isChecked;
        private bool showGap;

        /// <summary>
        /// Delegate behind CheckedChanged; the add and remove accessors update it and the Checked
        /// setter invokes it.
        /// </summary>
        private EventHandler checkChange;

        public GroupBoxEx()
        {
            //为正确显示Transparent透明背景色
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;
            // UserPaint with AllPaintingInWmPaint sends all drawing, background included, through
            // OnPaint.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
            InitMembers();
        }

        //初始化成员
        private void InitMembers()
        {
            this.showCheckBox = false;
            // These defaults match the DefaultValue attributes below: no check box, checked, gap
            // line on, custom header with the extension line.
            this.isChecked = true;
            this.showGap = true;
            this.UseDefaultBorder = false;
            this.UserExtensionBorder = true;
            this.Padding = new Padding(0, 0, 0, 0);
            this.Margin = new Padding(0,0,0,0);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        #region attribute
        [Description("显示的文字")]
        [Category("Custom")]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
            }
        }

        private bool useDefaultBorder;
        [DefaultValue(false)]
        [Category("Custom")]
        [Description("是否显示默认边框")]
        public bool UseDefaultBorder
        {
            get { return useDefaultBorder; }
            // Changing this does not invalidate; the new style appears at the next repaint.
            set { useDefaultBorder = value; }
        }

        [Category("Custom")]
        [DefaultValue(true)]
        [Description("是否显示分隔线")]
        public bool ShowGap
        {
            get { return showGap; }
            set
            {
                showGap = value;
                this.Invalidate();
            }
        }

        private bool useExtensionBorder;
        [DefaultValue(true)]
        [Category("Custom")]
        [Description("是否显示增强边框，只有当UseDefaultBorder为false时才有效")]
        public bool UserExtensionBorder
        {
            get { return useExtensionBorder; }
            // Read by BorderRectF; when false the gap rectangle has zero size and DrawBorder skips
            // it.
            set { useExtensionBorder = value; }
        }

        [DefaultValue(false)]
        [Description("是否显示复选框，当有复选框时，选中则控件及子控件使能；否则禁止")]
        [Category("Custom")]
        public bool ShowCheckBox
        {
            get { return showCheckBox; }
            set
            {
                showCheckBox = value;
                this.Invalidate();
            }
        }

        [Description("复选框是否选中")]
        [Category("Custom")]
        [DefaultValue(true)]
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                // Ignored when the value is unchanged or no check box is shown, so Checked stays
                // true by default while ShowCheckBox is false.
                if (this.isChecked != value && this.ShowCheckBox)//只有当有复选框时才有效
                {
                    isChecked = value;
                    // Only direct children are set; nested controls follow through their
                    // container's Enabled state.
                    foreach (Control c in this.Controls)
                    {
                        c.Enabled = value; //所有子控件随选中状态使能或禁止
                    }
                    this.Invalidate();
                    // Raised with null EventArgs after the repaint has been requested.
                    if (checkChange != null)
                        checkChange(this, null);
                }
            }
        }

        private string CheckedFlag
        {
            get
            {
                return "√";
            }
        }

        [Category("Custom")]
        [Description("当显示复选框，且复选框选中状态改变 后发生")]
        public event EventHandler CheckedChanged
        {
            add
            {
                // Combines the handler with the current delegate and publishes it with
                // CompareExchange, retrying if another thread replaced the field in between.
                EventHandler check = this.checkChange;
                EventHandler check2;
                do
                {
                    check2 = check;
                    EventHandler value2 = (EventHandler)Delegate.Combine(check2, value);
                    check = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.checkChange, value2, check2);
                }
                while (check != check2);
            }
            remove
            {
                // The same retry loop as add, using Delegate.Remove; removing a handler that is
                // not subscribed leaves the list as it was.
                EventHandler check = this.checkChange;
                EventHandler check2;
                do
                {
                    check2 = check;
                    EventHandler value2 = (EventHandler)Delegate.Remove(check2, value);
                    check = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.checkChange, value2, check2);
                }
                while (check != check2);
            }
        } 

        //显示复选框矩形
        RectangleF CheckBoxF
        {
            get
            {
                // A square at the origin whose side is the measured caption height; it is
                // zero-sized when no check box is shown. Graphics.FromHwnd goes through Handle, so
                // reading this creates the window if it is missing.
                RectangleF rectF = new RectangleF(0, 0, 0, 0);
                if (ShowCheckBox)
                {
                    using (Graphics g = Graphics.FromHwnd(this.Handle))
                    {
                        rectF.Width = rectF.Height = g.MeasureString(Text, Font).Height;
                    }
                }
                return rectF;
            }
        }

        RectangleF TextRectF
        {
            get
            {
                RectangleF rectF = new RectangleF(0, 0, 0, 0);
                if (!string.IsNullOrEmpty(Text))
                {
                    using (Graphics g = Graphics.FromHwnd(this.Handle))
                    {
                        SizeF szf = g.MeasureString(Text, Font);
                        // The caption starts 1 px right of the check box (X=1 without one) and
                        // runs to the right edge; for example a caption height of 17 with a check
                        // box gives X=18 and width Width-18.
                        rectF.X = this.CheckBoxF.Right + 1;
                        rectF.Size = new SizeF(this.Width - rectF.X, szf.Height);
                    }
                }
                // Stays all zero when Text is null or empty.
                return rectF;
            }
        }

        RectangleF BorderRectF
        {
            get
            {
                RectangleF rect = new RectangleF(0, 0, 0, 0);
                if (this.UserExtensionBorder)
                {
                    // A 0.5 px high strip 2 px below the caption, inset 20 px on both sides; for
                    // example Width 200 and caption height 17 give (20,19,160,0.5). A control 40
                    // px wide or narrower gets a width of zero or less.
                    rect = new RectangleF(0, this.TextRectF.Bottom + 2, this.Width, 0.5f);
                    rect.Inflate(-20, 0);
                }
                return rect;
            }
        }

        #endregion

        #region event
        /// <summary>
        /// 画图
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // With UseDefaultBorder, the standard group box frame and title are drawn and the
            // custom header is not.
            if (this.UseDefaultBorder)
            {
                //显示默认边框、标题
                base.OnPaint(e);
                return;
            }
            else
            {
                //一条线
                Color c = ForeColor;
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                // Drawing order: the circle, the check mark inside it, the caption, then the gap
                // line.
                DrawBox(e.Graphics);
                DrawCheckedFlag(e.Graphics, StringAlignment.Near, StringAlignment.Center, CheckedFlag);
                DrawText(e.Graphics, StringAlignment.Near, StringAlignment.Center, Text, TextRectF, c);
                DrawBorder(e.Graphics);
            }
        }

        private void DrawBox(Graphics g)
        {
            RectangleF rect = this.CheckBoxF;
            Color c = this.ForeColor;
            Pen p = new Pen(c);
            if (Enabled == false)
            {
                p.Color = Util.DisableColor;
            }
            g.DrawEllipse(p, rect.X, rect.Y, rect.Width, rect.Height);

            p.Dispose();
            p = null;
        }

        private void DrawCheckedFlag(Graphics g, StringAlignment h, StringAlignment v, string text)
        {
            if (this.Checked && this.ShowCheckBox)
            {
                RectangleF rect = this.CheckBoxF;
                Color c = ForeColor;
                DrawText(g, StringAlignment.Near, StringAlignment.Center, text, rect, c);
            }
        }

        private void DrawText(Graphics g, StringAlignment h, StringAlignment v,
            string text, RectangleF rectF, Color c)
        {
            StringFormat sf = new StringFormat();
            sf.Alignment = h;
            sf.LineAlignment = v;
            ///不换行
            sf.FormatFlags = StringFormatFlags.NoWrap;
            SolidBrush sb = new SolidBrush(c);
            g.DrawString(text, Font, sb, rectF, sf);
            sb.Dispose();
            sb = null;
            sf.Dispose();
            sf = null;
        }

        private void DrawBorder(Graphics g)
        {
            if (!ShowGap) 
                return;

            RectangleF rectF = this.BorderRectF;
            // LinearGradientBrush rejects a zero-width or zero-height rectangle, so an empty strip
            // (extension border off, or a narrow control) returns early.
            if (rectF.Width <= 0 || rectF.Height <= 0)
                return;
            Color c1 = this.BackColor;
            Color c2 = Util.InvertColor(c1);
            using (LinearGradientBrush lgb = new LinearGradientBrush(rectF, c1, c2, 180f))
            {
                if (this.Enabled == false)
                {
                    lgb.LinearColors[0] = Util.DisableColor;
                    lgb.LinearColors[1] = Util.DisableColor;
                }
                // The triangular blend puts the inverted colour at the middle of the strip and
                // fades back to the back colour at both ends.
                lgb.SetBlendTriangularShape(0.5f);
                using (Pen p = new Pen(lgb))
                {
                    g.DrawRectangle(p, rectF.X, rectF.Y, rectF.Width, rectF.Height);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Focus is taken for any button, but only a left click inside the check box toggles
            // Checked; CheckBoxF is empty when no check box is shown.
            this.Focus();
            if (e.Button != MouseButtons.Left) 
                return;
            if (this.CheckBoxF.Contains(e.Location))
                this.Checked = !this.Checked;
        }
        #endregion
    }
}
