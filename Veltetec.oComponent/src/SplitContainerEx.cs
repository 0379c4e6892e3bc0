using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 可折叠的分隔容器: CollapseStatus 为 Collapsed 时隐藏 CollapsePanel 指定的面板,
    /// PanelA 时隐藏 Panel1, Expanded/Open 时两个面板都显示.
    /// 分隔条上按 CollapseButtonPosition 画一个折叠按钮, 单击即折叠;
    /// EnableDragSplitterLine 为 false 时不能拖动分隔条.
    /// </summary>
    public class SplitContainerEx : SplitContainer
    {
        CollapseStatus collapseStatus = CollapseStatus.Expanded;
        CollapsePanel collapsePanel = CollapsePanel.Panel1;
        CollapseButtonPosition collapseButtonPosition = CollapseButtonPosition.None;
        /// <summary>
        /// The part under the mouse; it drives the button's hover color.
        /// </summary>
        HistTest hot = HistTest.None;

        /// <summary>折叠按钮沿分隔条方向的长度</summary>
        const int ButtonLength = 40;

        public SplitContainerEx()
        {
            // 大小改变时重画折叠按钮
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        #region 属性
        [Category("Custom"), Description("折叠状态")]
        [DefaultValue(typeof(CollapseStatus), "Expanded")]
        public CollapseStatus CollapseStatus
        {
            get { return collapseStatus; }
            set
            {
                // Always reapplies, even when the value is unchanged.
                collapseStatus = value;
                ApplyCollapse();
            }
        }

        [Category("Custom"), Description("折叠时隐藏的面板")]
        [DefaultValue(typeof(CollapsePanel), "Panel1")]
        public CollapsePanel CollapsePanel
        {
            get { return collapsePanel; }
            set
            {
                collapsePanel = value;
                ApplyCollapse();
            }
        }

        [Category("Custom"), Description("折叠按钮在分隔条上的位置; None 不显示按钮")]
        [DefaultValue(typeof(CollapseButtonPosition), "None")]
        public CollapseButtonPosition CollapseButtonPosition
        {
            get { return collapseButtonPosition; }
            set
            {
                collapseButtonPosition = value;
                Invalidate();
            }
        }

        [Category("Custom"), Description("是否可以拖动分隔条"), DefaultValue(true)]
        public bool EnableDragSplitterLine
        {
            get { return !IsSplitterFixed; }
            // No field of its own; it is the inverse of IsSplitterFixed.
            set { IsSplitterFixed = !value; }
        }
        #endregion

        void ApplyCollapse()
        {
            bool hide1 = false, hide2 = false;
            // PanelA always hides Panel1, whatever CollapsePanel is.
            if (collapseStatus == CollapseStatus.PanelA)
                hide1 = true;
            else if (collapseStatus == CollapseStatus.Collapsed)
            {
                // Only Panel1 or Panel2 hides a panel; any other CollapsePanel value leaves both
                // shown.
                hide1 = collapsePanel == CollapsePanel.Panel1;
                hide2 = collapsePanel == CollapsePanel.Panel2;
            }
            // 先显示再隐藏, 两个面板不会同时折叠
            if (!hide1) Panel1Collapsed = false;
            if (!hide2) Panel2Collapsed = false;
            if (hide1) Panel1Collapsed = true;
            if (hide2) Panel2Collapsed = true;
            Invalidate();
        }

        /// <summary>分隔条上的折叠按钮; 没有按钮或分隔条不可见时为空</summary>
        internal Rectangle ButtonRectangle
        {
            get
            {
                Rectangle s = SplitterRectangle;
                // Empty while either panel is collapsed, so once folded the button is gone and
                // expanding goes through CollapseStatus.
                if (collapseButtonPosition == CollapseButtonPosition.None || Panel1Collapsed || Panel2Collapsed
                    || s.Width <= 0 || s.Height <= 0)
                    return Rectangle.Empty;
                if (Orientation == Orientation.Vertical)
                {
                    // 竖直分隔条: 按钮在上部或下部, Left/Right 时居中
                    int len = Math.Min(ButtonLength, s.Height);
                    // Example: a vertical splitter 300 high with Bottom gives len = 40 and y =
                    // s.Top + 260. Left, Right or None center it at s.Top + 130.
                    int y = collapseButtonPosition == CollapseButtonPosition.Top ? s.Top
                        : collapseButtonPosition == CollapseButtonPosition.Bottom ? s.Bottom - len
                        : s.Top + (s.Height - len) / 2;
                    return new Rectangle(s.X, y, s.Width, len);
                }
                else
                {
                    // 水平分隔条: 按钮在左部或右部, Top/Bottom 时居中
                    int len = Math.Min(ButtonLength, s.Width);
                    int x = collapseButtonPosition == CollapseButtonPosition.Left ? s.Left
                        : collapseButtonPosition == CollapseButtonPosition.Right ? s.Right - len
                        : s.Left + (s.Width - len) / 2;
                    return new Rectangle(x, s.Y, len, s.Height);
                }
            }
        }

        HistTest HitTest(Point p)
        {
            // The button is tested first because it lies inside the splitter.
            if (ButtonRectangle.Contains(p)) return HistTest.Button;
            if (SplitterRectangle.Contains(p)) return HistTest.Spliter;
            return HistTest.None;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = ButtonRectangle;
            if (r.IsEmpty) return;
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            // When not hot, the fill is a blend of BackColor and its inverse.
            Color c = hot == HistTest.Button ? Util.OverColor : Util.MiddleColor(BackColor, Util.InvertColor(BackColor));
            using (SolidBrush b = new SolidBrush(c))
                Util.FillRectangle(g, r, 3f, b);

            // 三角箭头指向被折叠的面板
            bool toPanel1 = collapsePanel != CollapsePanel.Panel2;
            PointF[] arrow;
            float cx = r.X + r.Width / 2f, cy = r.Y + r.Height / 2f;
            // a is at least 2. For a 4-px-wide button, 4 / 2 - 1 = 1, raised to 2.
            float a = Math.Max(2f, Math.Min(r.Width, r.Height) / 2f - 1f);
            // A vertical splitter points the arrow left toward Panel1 or right toward Panel2; a
            // horizontal one points up or down.
            if (Orientation == Orientation.Vertical)
                arrow = toPanel1
                    ? new[] { new PointF(cx - a / 2, cy), new PointF(cx + a / 2, cy - a), new PointF(cx + a / 2, cy + a) }
                    : new[] { new PointF(cx + a / 2, cy), new PointF(cx - a / 2, cy - a), new PointF(cx - a / 2, cy + a) };
            else
                arrow = toPanel1
                    ? new[] { new PointF(cx, cy - a / 2), new PointF(cx - a, cy + a / 2), new PointF(cx + a, cy + a / 2) }
                    : new[] { new PointF(cx, cy + a / 2), new PointF(cx - a, cy - a / 2), new PointF(cx + a, cy - a / 2) };
            // The arrow uses the inverse of the button fill.
            using (SolidBrush b = new SolidBrush(Util.InvertColor(c)))
                g.FillPolygon(b, arrow);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // base is skipped, so a press on the button starts no splitter drag.
            if (e.Button == MouseButtons.Left && HitTest(e.Location) == HistTest.Button)
            {
                // 按钮上按下不开始拖动, 直接折叠
                CollapseStatus = CollapseStatus.Collapsed;
                return;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            HistTest h = HitTest(e.Location);
            if (h != hot)
            {
                hot = h;
                // Repaints only the button area, where the hover color shows.
                Invalidate(ButtonRectangle);
            }
            if (h == HistTest.Button)
                Cursor = Cursors.Hand;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (hot != HistTest.None)
            {
                hot = HistTest.None;
                Invalidate();
            }
        }
    }
}
