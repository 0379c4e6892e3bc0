using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 颜色表: 5 行 8 列标准色加一行自定义色, 单击格子选中颜色.
    /// ColorControl 与 FormEx.ColorPickerDialog 用它选色.
    /// </summary>
    [DefaultEvent("SelectedIndexChanged")]
    public class ColorTable : Control
    {
        /// <summary>标准色 (ARGB)</summary>
        static readonly int[] StandardArgb =
        {
            unchecked((int)0xFF000000), unchecked((int)0xFF993300), unchecked((int)0xFF333300), unchecked((int)0xFF003300),
            unchecked((int)0xFF003366), unchecked((int)0xFF000080), unchecked((int)0xFF333399), unchecked((int)0xFF333333),
            unchecked((int)0xFF800000), unchecked((int)0xFFFF6600), unchecked((int)0xFF808000), unchecked((int)0xFF008000),
            unchecked((int)0xFF008080), unchecked((int)0xFF0000FF), unchecked((int)0xFF666699), unchecked((int)0xFF808080),
            unchecked((int)0xFFFF0000), unchecked((int)0xFFFF9900), unchecked((int)0xFF99CC00), unchecked((int)0xFF339966),
            unchecked((int)0xFF33CCCC), unchecked((int)0xFF3366FF), unchecked((int)0xFF800080), unchecked((int)0xFF969696),
            unchecked((int)0xFFFF00FF), unchecked((int)0xFFFFCC00), unchecked((int)0xFFFFFF00), unchecked((int)0xFF00FF00),
            unchecked((int)0xFF00FFFF), unchecked((int)0xFF00CCFF), unchecked((int)0xFF993366), unchecked((int)0xFFC0C0C0),
            unchecked((int)0xFFFF99CC), unchecked((int)0xFFFFCC99), unchecked((int)0xFFFFFF99), unchecked((int)0xFFCCFFCC),
            unchecked((int)0xFFCCFFFF), unchecked((int)0xFF99CCFF), unchecked((int)0xFFCC99FF), unchecked((int)0xFFFFFFFF),
        };

        /// <summary>
        /// Columns also fixes MaxCustomColors, so the custom colors fit in exactly one row.
        /// </summary>
        const int Columns = 8;
        /// <summary>自定义色最多一行</summary>
        const int MaxCustomColors = Columns;
        const int CellSize = 18;
        const int Gap = 3;

        /// <summary>标准色在前, 自定义色在后</summary>
        readonly List<Color> colors = new List<Color>();
        /// <summary>
        /// Counts only the entries after the 40 standard colors, so colors.Count is always 40 +
        /// customCount.
        /// </summary>
        int customCount;
        /// <summary>
        /// Always a valid index into colors. It starts at 0 (the first standard color), and the
        /// setter rejects values out of range.
        /// </summary>
        int selectedIndex;
        /// <summary>
        /// -1 means no cell is under the mouse.
        /// </summary>
        int hotIndex = -1;

        public ColorTable()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            foreach (int argb in StandardArgb)
                colors.Add(Color.FromArgb(argb));
            selectedIndex = 0;
            // Width is 8 * (18 + 3) + 3 = 171. Height covers 6 rows including the custom row: 6 *
            // 21 + 6 = 132, where the extra Gap matches the custom row's offset.
            this.Size = new Size(Columns * (CellSize + Gap) + Gap, 6 * (CellSize + Gap) + Gap * 2);
        }

        #region 颜色与选择
        [Category("Custom"), Description("选中颜色的序号")]
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                // Values out of range and unchanged values are ignored silently, so
                // SelectedIndexChanged fires only on a real change.
                if (value < 0 || value >= colors.Count || value == selectedIndex) return;
                selectedIndex = value;
                Invalidate();
                OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// 选中的颜色; 赋值时只选表中已有的颜色 (按 ARGB 比较), 表中没有则不变.
        /// 读出的颜色不带名字, 两个表的颜色可以直接比较.
        /// </summary>
        public Color SelectedColor
        {
            get { return colors[selectedIndex]; }
            set
            {
                int i = IndexOf(value);
                if (i >= 0) SelectedIndex = i;
            }
        }

        /// <summary>表中 ARGB 相同的颜色的序号, 没有为 -1</summary>
        int IndexOf(Color c)
        {
            // Compares by ARGB value, so a named color such as Color.Red matches the unnamed
            // stored entry with the same value.
            int argb = c.ToArgb();
            for (int i = 0; i < colors.Count; i++)
                if (colors[i].ToArgb() == argb) return i;
            return -1;
        }

        /// <summary>
        /// 加一个自定义色并选中; 表中已有时只选中. 自定义色满一行后替换最早加的那个.
        /// </summary>
        public void AddCustomColor(Color c)
        {
            int i = IndexOf(c);
            if (i < 0)
            {
                // Stored without its name, like the standard colors, so reads give unnamed colors.
                Color plain = Color.FromArgb(c.ToArgb());
                if (customCount < MaxCustomColors)
                {
                    colors.Add(plain);
                    customCount++;
                }
                else
                {
                    // 最早的自定义色在标准色之后; 去掉它, 新色放最后
                    colors.RemoveAt(StandardArgb.Length);
                    // A selection behind the removed slot moves down one place so it keeps
                    // pointing at the same color.
                    if (selectedIndex > StandardArgb.Length) selectedIndex--;
                    colors.Add(plain);
                }
                // A newly added color is always last.
                i = colors.Count - 1;
            }
            // The color is already selected: repaint only, because the custom row may have
            // changed. No event is raised.
            if (i == selectedIndex)
            {
                Invalidate();
                return;
            }
            SelectedIndex = i;
        }

        [Category("Custom"), Description("选中的颜色改变后发生")]
        public event EventHandler SelectedIndexChanged;

        /// <summary>用鼠标单击选了一个颜色 (即使与原来相同)</summary>
        [Category("Custom"), Description("单击选色后发生")]
        public event EventHandler ColorPicked;

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            EventHandler h = SelectedIndexChanged;
            if (h != null) h(this, e);
        }
        #endregion

        #region 绘制与鼠标
        /// <summary>第 i 个颜色的格子; 自定义色在标准色下面隔一点</summary>
        internal Rectangle CellRectangle(int i)
        {
            int row = i / Columns, col = i % Columns;
            // Custom cells sit 2 * Gap lower than the grid alone would put them. Example: index 40
            // gives row 5, col 0, at (3, 3 + 105 + 6) = (3, 114).
            int extra = i >= StandardArgb.Length ? Gap * 2 : 0;
            return new Rectangle(Gap + col * (CellSize + Gap), Gap + row * (CellSize + Gap) + extra, CellSize, CellSize);
        }

        /// <summary>
        /// Returns -1 for points in the gaps between cells as well as outside the grid.
        /// </summary>
        int IndexAt(Point p)
        {
            for (int i = 0; i < colors.Count; i++)
                if (CellRectangle(i).Contains(p)) return i;
            return -1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            for (int i = 0; i < colors.Count; i++)
            {
                Rectangle r = CellRectangle(i);
                using (SolidBrush b = new SolidBrush(Enabled ? colors[i] : Util.MiddleColor(colors[i], Util.DisableColor)))
                    g.FillRectangle(b, r);
                g.DrawRectangle(Pens.Gray, r);
                // The selection frame wins over the hover frame. It is drawn 2 px outside the cell
                // at width 2; the hover frame is 1 px out at width 1.
                if (i == selectedIndex)
                {
                    r.Inflate(2, 2);
                    Util.DrawFrame(g, r, 3f, Util.SelectDownColor, 2f);
                }
                else if (i == hotIndex)
                {
                    r.Inflate(1, 1);
                    Util.DrawFrame(g, r, 3f, Util.OverColor, 1f);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int i = IndexAt(e.Location);
            // Repaints only when the hot cell changes, not on every move.
            if (i != hotIndex)
            {
                hotIndex = i;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hotIndex = -1;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            int i = IndexAt(e.Location);
            // A click in a gap does nothing. On a cell, ColorPicked fires even if the index did
            // not change.
            if (i < 0) return;
            SelectedIndex = i;
            EventHandler h = ColorPicked;
            if (h != null) h(this, EventArgs.Empty);
        }
        #endregion
    }
}
