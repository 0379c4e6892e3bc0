using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 选色控件: 画标题 (Tiltle) 与当前颜色块, 单击弹出颜色表 (colorTable) 选色.
    /// 颜色改变 (单击选色、SelectedColor 赋值、colorTable.AddCustomColor) 时发生 SelectedColorIndexChanged.
    /// </summary>
    [DefaultEvent("SelectedColorIndexChanged")]
    public class ColorControl : Control
    {
        /// <summary>
        /// Never null: the setter turns null into an empty string, so SwatchRectangle and OnPaint
        /// only need to test for empty.
        /// </summary>
        string tiltle = string.Empty;
        bool over;
        ToolStripDropDown dropDown;

        public ColorControl()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);

            colorTable = new ColorTable();
            // Forwards every change of the table's selection as SelectedColorIndexChanged, after a
            // repaint. This covers a click, a SelectedColor assignment and AddCustomColor alike.
            colorTable.SelectedIndexChanged += new EventHandler(colorTable_SelectedIndexChanged);
            // ColorPicked fires on every click in the table, even on the color already selected,
            // so the drop-down closes in both cases.
            colorTable.ColorPicked += new EventHandler(colorTable_ColorPicked);
            this.Size = new Size(120, 22);
        }

        #region 属性
        /// <summary>颜色表 (弹出的选色面板)</summary>
        public readonly ColorTable colorTable;

        /// <summary>所属窗体; 选完颜色后把焦点还给它</summary>
        [Browsable(false)]
        public Form syform { get; set; }

        /// <summary>所属窗体的句柄; syform 为空时用它找窗体</summary>
        [Browsable(false)]
        public IntPtr hand { get; set; }

        /// <summary>是否放在窗体上 (选完颜色后激活所属窗体)</summary>
        [Category("Custom"), DefaultValue(false)]
        public bool Iswinform { get; set; }

        /// <summary>是否画成工具栏按钮: 只画颜色块, 不画标题</summary>
        [Category("Custom"), DefaultValue(false)]
        public bool IstoolStripButton1
        {
            get { return isToolStripButton; }
            set { isToolStripButton = value; Invalidate(); }
        }
        bool isToolStripButton;

        [Category("Custom"), Description("标题")]
        public string Tiltle
        {
            get { return tiltle; }
            set { tiltle = value ?? string.Empty; Invalidate(); }
        }

        [Category("Custom"), Description("选中的颜色; 只能选颜色表中有的颜色, 没有的用 colorTable.AddCustomColor 加")]
        public Color SelectedColor
        {
            get { return colorTable.SelectedColor; }
            set { colorTable.SelectedColor = value; }
        }

        [Category("Custom"), Description("选中的颜色改变后发生")]
        public event EventHandler SelectedColorIndexChanged;

        /// <summary>颜色块的位置: 工具栏按钮样式时占满控件, 否则在标题右边</summary>
        internal Rectangle SwatchRectangle
        {
            get
            {
                // With toolbar style or no title, the swatch fills the control minus a margin of
                // about 2 px. Math.Max keeps the size at 0 on a tiny control, and OnPaint then
                // skips the swatch.
                if (isToolStripButton || string.IsNullOrEmpty(tiltle))
                    return new Rectangle(2, 2, Math.Max(0, Width - 5), Math.Max(0, Height - 5));
                // Example: a title measured at 40 px puts the swatch left edge at x = 44. Math.Min
                // caps it at Width - 2, so a long title can leave the swatch with no width.
                int tw = TextRenderer.MeasureText(tiltle, Font).Width + 4;
                return Rectangle.FromLTRB(Math.Min(tw, Width - 2), 2, Width - 3, Height - 3);
            }
        }
        #endregion

        void colorTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            Invalidate();
            EventHandler h = SelectedColorIndexChanged;
            if (h != null) h(this, EventArgs.Empty);
        }

        void colorTable_ColorPicked(object sender, EventArgs e)
        {
            if (dropDown != null) dropDown.Close();
        }

        /// <summary>弹出颜色表</summary>
        internal void ShowDropDown()
        {
            // The drop-down and its host are built on the first show and reused afterwards;
            // colorTable is the only hosted control.
            if (dropDown == null)
            {
                dropDown = new ToolStripDropDown();
                dropDown.Padding = Padding.Empty;
                ToolStripControlHost host = new ToolStripControlHost(colorTable);
                host.Margin = Padding.Empty;
                host.Padding = Padding.Empty;
                dropDown.Items.Add(host);
                dropDown.Closed += new ToolStripDropDownClosedEventHandler(dropDown_Closed);
            }
            // Opens just below the control, aligned with its left edge.
            dropDown.Show(this, new Point(0, Height));
        }

        void dropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Focus is handed back only when Iswinform is set. syform wins over hand, and a handle
            // that maps to no Form is ignored.
            if (!Iswinform) return;
            Form owner = syform ?? (hand != IntPtr.Zero ? Control.FromHandle(hand) as Form : null);
            if (owner != null && !owner.IsDisposed && owner.Visible)
                owner.Activate();
        }

        #region 绘制与鼠标
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            Color fore = Enabled ? ForeColor : Util.DisableColor;
            if (!isToolStripButton && !string.IsNullOrEmpty(tiltle))
            {
                // The title area ends where the swatch begins.
                Rectangle tr = new Rectangle(0, 0, SwatchRectangle.Left, Height);
                TextRenderer.DrawText(g, tiltle, Font, tr, fore, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
            Rectangle sr = SwatchRectangle;
            // A swatch with no area is not drawn; the title has already been painted.
            if (sr.Width <= 0 || sr.Height <= 0) return;
            // When disabled, the swatch shows the selected color blended with the disable color.
            Color c = Enabled ? SelectedColor : Util.MiddleColor(SelectedColor, Util.DisableColor);
            using (SolidBrush b = new SolidBrush(c))
                Util.FillRectangle(g, sr, 3f, b);
            // The hover frame color is used only while enabled.
            Util.DrawFrame(g, sr, 3f, over && Enabled ? Util.OverColor : fore, 1f);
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

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                ShowDropDown();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (dropDown != null)
                {
                    // The drop-down is disposed before colorTable, the control it hosts.
                    dropDown.Dispose();
                    dropDown = null;
                }
                colorTable.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
