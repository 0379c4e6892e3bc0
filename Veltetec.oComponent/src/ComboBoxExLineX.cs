/*
 * Owner-drawn combo box that shows a horizontal sample line in one of five dash styles, chosen by
 * SelectedIndex, instead of item text. WndProc sends WM_PAINT to WmPaint. WmPaint either lets the
 * native control paint and then draws over it, or paints entirely between BeginPaint and EndPaint.
 * Both paths call DrawComboBox, which fills the background and draws the button separator, the
 * arrow and the line sample. Button geometry and the pressed state are read from the native
 * control through GetComboBoxInfo on every access. Hover state is kept in buttonStatus by the
 * mouse handlers, and a change repaints only the button area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace Veltetec.oComponent
{
    [System.Drawing.ToolboxBitmap(typeof(System.Windows.Forms.ComboBox))]
    public class ComboBoxExLineX : ComboBox
    {
        private const int WM_PAINT = 0x000F;

        /// <summary>
        /// Native edit-box window handle, captured once in OnCreateControl; it is IntPtr.Zero until
        /// then and is read only by EditRect for the non-list styles.
        /// </summary>
        private IntPtr editHandle;      // the ComboBox editHandle
        private ButtonStatus buttonStatus;      // the style of ButtonStatus
        /// <summary>
        /// True only while DrawComboBox runs between BeginPaint and EndPaint in the DropDown path,
        /// so a WM_PAINT arriving in that span goes to the base procedure instead of starting
        /// another custom paint.
        /// </summary>
        private bool bPainting;			// used for double-painting in WmPaint

        ///注释尺寸
        private SizeF bellSizeF = new SizeF(0, 0);
        ///线条种类
        DashStyle[] adsLine = new DashStyle[]
        {
            DashStyle.Solid,
            DashStyle.Dash,
            DashStyle.Dot, 
            DashStyle.DashDot,
            DashStyle.DashDotDot
        };

        //constructor
        public ComboBoxExLineX()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            InitMembers();
        }

        //初始化成员变量
        private void InitMembers()
        {
            bPainting = false;
        }

        // Gets the edit HWND for the combobox
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // GetComboBoxInfo needs the window handle, so this runs after base.OnCreateControl has
            // created it.
            NativeMethods.ComboBoxInfo info = GetComboBoxInfo();
            editHandle = info.hwndEdit;
            // Forcing DropDownList means that, unless the style is changed later, WmPaint takes
            // its last branch and EditRect its fixed-inset branch.
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        //属性: 背景色
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                // Assigning Transparent is ignored and the previous colour stays; the base setter
                // would reject it because this control does not enable transparent back colours.
                if (value != Color.Transparent)
                {
                    base.BackColor = value;
                }
            }
        }

        Color BaseColor
        {
            get
            {
                Color c = this.BackColor;
                return c;
            }
        }

        //背景矩形
        RectangleF BackgroudRectF
        {
            get
            {
                // ClientRectangle shifted half a pixel up and left, then grown half a pixel on
                // every side; for example (0,0,100,20) becomes (-0.5,-0.5,100,20) and then
                // (-1,-1,101,21).
                RectangleF rectF = (RectangleF)this.ClientRectangle;
                rectF.Offset(-0.5f, -0.5f);
                rectF.Inflate(0.5f, 0.5f);
                return rectF;
            }
        }
        //填充区域
        RectangleF FillBackgroudRectF
        {
            get
            {
                RectangleF rectF = BackgroudRectF;
                // One pixel inside the background rectangle: (-1,-1,101,21) becomes (0,0,99,19).
                rectF.Inflate(-1, -1);
                return rectF;
            }
        }
        //禁用时填充区域矩形
        RectangleF DisableBackgroudRectF
        {
            get
            {
                RectangleF rectF = BackgroudRectF;
                // Two pixels inside the background rectangle: (-1,-1,101,21) becomes (1,1,97,17).
                rectF.Inflate(-2, -2);
                return rectF;
            }
        }

        Color BorderColor
        {
            // Blend, computed by Util, of the back colour and its inversion; BorderRectF and
            // DrawBorder pair with it.
            get { return Util.MiddleColor(this.BackColor, Util.InvertColor(this.BackColor)); }
        }

        RectangleF BorderRectF
        {
            get
            {
                return this.BackgroudRectF;
            }
        }

        Color ButtonColor
        {
            get
            {
                // Starts from the inverted base colour, which is kept for Default and any unlisted
                // status; each of the other three statuses replaces it with the matching Util
                // colour.
                Color c = Util.InvertColor(BaseColor);
                switch (this.ButtonStatus)
                {
                    case ButtonStatus.Default:

                        break;
                    case ButtonStatus.Over:
                        c = Util.OverColor;
                        break;
                    case ButtonStatus.Dsiable:
                        c = Util.DisableColor;
                        break;
                    case ButtonStatus.Selected_Down:
                        c = Util.SelectDownColor;
                        break;
                    default:
                        break;
                }
                return c;
            }
        }

        /// <summary>
        /// 获取右边按键矩形
        /// </summary>
        RectangleF ButtonRectF
        {
            get
            {
                // Native button rectangle moved 5 px left and half a pixel up, then shrunk 2 px
                // per side; for example (100,1,18,22) becomes (95,0.5,18,22) and then
                // (97,2.5,14,18). Each read calls GetComboBoxInfo, which goes through Handle.
                RectangleF rectF = this.GetDropDownButtonRect();
                rectF.Offset(-5, -0.5f);
                rectF.Inflate(-2, -2);
                return rectF;
            }
        }

        bool ButtonPressed
        {
            get
            {
                // Before the handle exists this returns false instead of reading Handle, which
                // would create the window.
                if (this.IsHandleCreated)
                {
                    return this.GetComboBoxButtonPressed();
                }
                return false;
            }
        }

        Color ArrowColor
        {
            get { return ButtonColor; }
        }

        //目前状态
        ButtonStatus ButtonStatus
        {
            get { return this.buttonStatus; }

            set
            {
                // Only a real change invalidates, and only over the button area, so repeated
                // MouseMove events with the same status cause no repaint.
                if (this.buttonStatus != value)
                {
                    this.buttonStatus = value;
                    this.Invalidate(Util.RectI(ButtonRectF));
                }
            }
        }

        /// <summary>
        /// 获取Text区域句柄
        /// </summary>
        IntPtr EditHandle
        {
            get { return editHandle; }
        }

        Rectangle EditRect
        {
            get
            {
                ///Text矩形
                if (this.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    // Inset 3 px from each edge, leaving out the button width; for example Width
                    // 120, Height 24 and a 14 px button give (3,3,100,18). For right-to-left
                    // layout the rectangle is moved right by the button's right edge.
                    Rectangle ret = new Rectangle(3, 3, this.Width - (int)ButtonRectF.Width - 6, this.Height - 6);
                    if (this.RightToLeft == RightToLeft.Yes)
                    {
                        ret.X += (int)ButtonRectF.Right;
                    }
                    return ret;
                }
                else if (this.IsHandleCreated && this.EditHandle != IntPtr.Zero)
                {
                    NativeMethods.RECT r = new NativeMethods.RECT();
                    // GetWindowRect returns screen coordinates, so the result is converted to
                    // client coordinates.
                    NativeMethods.GetWindowRect(this.EditHandle, ref r);
                    return this.RectangleToClient(r.Rect);
                }
                // Empty when the handle or the edit window is not available.
                return Rectangle.Empty;
            }
        }

        ///响应系统消息
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Only WM_PAINT is intercepted; every other message goes to the base procedure
                // unchanged.
                case WM_PAINT:
                    {
                        WmPaint(ref m);
                        return;
                    }
            }
            base.WndProc(ref m);
        }

        private void WmPaint(ref Message m)
        {
            // Simple style keeps the native painting and gets no custom drawing.
            if (this.DropDownStyle == ComboBoxStyle.Simple)
            {
                base.WndProc(ref m);
            }
            else if (this.DropDownStyle == ComboBoxStyle.DropDown)
            {
                // On WM_PAINT, intercept the base message and paint ourselves
                if (!bPainting)
                {
                    NativeMethods.PAINTSTRUCT ps = new NativeMethods.PAINTSTRUCT();
                    // We paint ourselves in response to BeginPaint
                    bPainting = true;
                    // BeginPaint validates the update region, so the native control does not
                    // repaint that area after the custom drawing.
                    NativeMethods.BeginPaint(m.HWnd, ref ps);
                    DrawComboBox(m.HWnd);
                    NativeMethods.EndPaint(m.HWnd, ref ps);
                    // We can go back to the normal message loop
                    bPainting = false;
                    m.Result = NativeMethods.TRUE;
                }
                else
                {
                    base.WndProc(ref m);
                }
            }
            else
            {
                // For DropDownList the native control paints first, and the custom drawing is laid
                // over it while handling the same message.
                base.WndProc(ref m);
                DrawComboBox(m.HWnd);
            }
        }

        private void DrawComboBox(IntPtr hwnd)
        {
            // A native pressed state takes priority over the hover state kept in buttonStatus.
            ButtonStatus bs = this.ButtonPressed ? ButtonStatus.Selected_Down : this.ButtonStatus;
            using (Graphics g = Graphics.FromHwnd(hwnd))
            {
                //高质量显示
                g.SmoothingMode = SmoothingMode.HighQuality;
                // Order matters: the background fill covers the whole control, so the separator,
                // the arrow and the line sample must be drawn after it.
                DrawBackground(g);
                DrawDropDownButton(g, bs);
                DrawDropDownArrow(g, bs);
                DrawString(g, this.EditRect);
            }
        }

        [System.ComponentModel.Description("是否显示注释文字")]
        [System.ComponentModel.Category("Custom")]
        public SizeF BellSizeF
        {
            get { return bellSizeF; }
            set
            {
                bellSizeF = value;
                this.Invalidate();
            }
        }

        private void DrawBackground(Graphics g)
        {
            RectangleF rectF = BackgroudRectF;
            Color c = BaseColor;
            SolidBrush brush = new SolidBrush(c);
            g.FillRectangle(brush, rectF);
            SolidBrush brush1;

            // The base-colour fill is then painted over across the entire control: light grey with
            // a dark grey one-pixel frame when enabled, plain grey when disabled.
            if (this.Enabled)
            {
                brush1 = new SolidBrush(Color.FromArgb(255, 236, 236, 236));
                g.FillRectangle(brush1, 0, 0, this.Width, this.Height);
                Pen pen = new Pen(Color.FromArgb(255,112,112,112));
                // Width-1 and Height-1 keep the frame's right and bottom edges inside the client
                // area.
                g.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
            }
            else
            {
                brush.Color = Util.DisableColor;
                brush1 = new SolidBrush(Color.Gray);
                g.FillRectangle(brush1, 0, 0, this.Width, this.Height);
            }
            brush.Dispose();
            brush = null;
        }

        private void DrawBorder(Graphics g)
        {
            RectangleF rectF = this.BorderRectF;
            Color c = BorderColor;
            // The frame goes one pixel inside BorderRectF and is drawn by Util.DrawFrame with the
            // control height and a 1 px width.
            rectF.Inflate(-1, -1);
            Util.DrawFrame(g, rectF, this.Height, c, 1f);
        }

        private void DrawDropDownButton(Graphics g, ButtonStatus status)
        {
            RectangleF rectF = ButtonRectF;
            Color c = ButtonColor;
            Pen pen = new Pen(Util.InvertColor(BaseColor));
            // A vertical separator at the button's left edge, inset 2 px at top and bottom, in the
            // inverted base colour.
            PointF pf1 = new PointF(rectF.Left, rectF.Top + 2);
            PointF pf2 = new PointF(rectF.Left, rectF.Bottom - 2);

            g.DrawLine(pen, pf1, pf2);
            pen.Dispose();
            pen = null;
        }

        private void DrawDropDownArrow(Graphics g, ButtonStatus status)
        {
            Color c = ButtonColor;
            // ButtonColor already reflects buttonStatus. The passed status, which is Selected_Down
            // while the native button is pressed, overrides it for Over and Selected_Down, and a
            // disabled control always uses DisableColor.
            if (this.Enabled)
            {
                switch (status)
                {
                    case ButtonStatus.Default:
                        break;
                    case ButtonStatus.Over:
                        c = Util.OverColor;
                        break;
                    case ButtonStatus.Dsiable:
                        break;
                    case ButtonStatus.Selected_Down:
                        c = Util.SelectDownColor;
                        break;
                    default: break;
                }
            }
            else
            {
                c = Util.DisableColor;
            }

            RectangleF rectF = ButtonRectF;
            // Centre of the button rectangle moved 2.5 px right, giving a downward triangle 10 px
            // wide and 6 px tall. For example, button (97,2.5,14,18) gives centre (106.5,11.5) and
            // vertices (101.5,8.5), (111.5,8.5) and (106.5,14.5).
            PointF point = new PointF(rectF.Left + rectF.Width / 2 + 2.5f, rectF.Top + rectF.Height / 2);
            PointF[] pfs = null;

            SolidBrush brush = new SolidBrush(c);
            pfs = new PointF[]
                    { 
                        new PointF(point.X - 5, point.Y - 3), 
                        new PointF(point.X + 5, point.Y - 3), 
                        new PointF(point.X, point.Y + 3) 
                    };

            g.FillPolygon(brush, pfs);
            brush.Dispose();
            brush = null;
        }

        //绘制线条
        private void DrawString(Graphics g, Rectangle rect)
        {
            Pen pen = new Pen(Color.FromArgb(255, 122, 122, 122), 3);
            // Three specific Application.ProductName values select a black pen; every other
            // product name gets the grey one. The sample is placed at fixed coordinates rather
            // than inside rect.
            if ( System.Windows.Forms.Application.ProductName == "3R Valmelin  Microscope 03U" ||
                System.Windows.Forms.Application.ProductName == "3R Valmelin  Microscope 03W" ||
                System.Windows.Forms.Application.ProductName == "3R Valmelin SSDT Microscope")
            {
                pen = new Pen(Color.Black, 3);
            }
            else
            {
                pen = new Pen(Color.FromArgb(255, 122, 122, 122), 3);
            }
            // SelectedIndex 0 to 4 picks the adsLine style at the same position and draws a 3 px
            // line at y=10 from x=5 to Width-25, so Width 120 ends at x=95. An index of -1 (no
            // selection) or above 4 draws no line.
            switch (this.SelectedIndex)
            {
                case 0:
                    pen.DashStyle = adsLine[0];
                    g.DrawLine(pen, new Point(5, 10), new Point(this.Width - 25, 10));
                    break;
                case 1:
                    pen.DashStyle = adsLine[1];
                    g.DrawLine(pen, new Point(5, 10), new Point(this.Width - 25, 10));
                    break;
                case 2:
                    pen.DashStyle = adsLine[2];
                    g.DrawLine(pen, new Point(5, 10), new Point(this.Width - 25, 10));
                    break;
                case 3:
                    pen.DashStyle = adsLine[3];
                    g.DrawLine(pen, new Point(5, 10), new Point(this.Width - 25, 10));
                    break;
                case 4:
                    pen.DashStyle = adsLine[4];
                    g.DrawLine(pen, new Point(5, 10), new Point(this.Width - 25, 10));
                    break;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Point p = this.PointToClient(Cursor.Position);
            // Entering over the arrow area marks it hovered at once, before any MouseMove arrives.
            if (ButtonRectF.Contains(p))
            {
                this.ButtonStatus = ButtonStatus.Over;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving always resets hover, which repaints the button area if the status was not
            // already Default.
            this.ButtonStatus = ButtonStatus.Default;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point p = e.Location;
            if (ButtonRectF.Contains(p))
            {
                this.ButtonStatus = ButtonStatus.Over;
            }
            else
            {
                this.ButtonStatus = ButtonStatus.Default;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // After a release the status goes back to Default; while the button is held down,
            // DrawComboBox reads the native pressed state instead.
            this.ButtonStatus = ButtonStatus.Default;
        }

        #region Native Methods for comboBox

        private NativeMethods.ComboBoxInfo GetComboBoxInfo()
        {
            NativeMethods.ComboBoxInfo info = new NativeMethods.ComboBoxInfo();
            // cbSize must hold the marshalled structure size before the native call; Handle
            // creates the window if it does not exist yet.
            info.cbSize = Marshal.SizeOf(info);
            NativeMethods.GetComboBoxInfo(this.Handle, ref info);
            return info;
        }

        private bool GetComboBoxButtonPressed()
        {
            return this.GetComboBoxInfo().stateButton == NativeMethods.ComboBoxButtonState.STATE_SYSTEM_PRESSED;
        }

        private Rectangle GetDropDownButtonRect()
        {
            NativeMethods.ComboBoxInfo info = this.GetComboBoxInfo();
            return info.rcButton.Rect;
        }

        #endregion

    }
}
