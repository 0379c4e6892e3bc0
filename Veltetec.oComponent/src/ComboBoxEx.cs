/*
 * Draws a combo box on top of the native control. WM_PAINT is caught in WndProc and handed to
 * WmPaint, which does one of three things by style: Simple is left to the base, DropDown is
 * painted alone between BeginPaint and EndPaint, and every other style (including DropDownList,
 * set on creation) is painted by the base and then drawn over. DrawComboBox fills the background,
 * draws a separator line and a triangle arrow inside the button rectangle that the native
 * GetComboBoxInfo call reports, and writes the selected item's text. Mouse handlers keep a hover
 * state that, together with the native pressed state, picks the arrow colour. OnDataSourceChanged
 * refreshes the binding's position before the base takes the new list, and AllowSelection is off
 * for that span.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 扩展下拉列表
    /// </summary>
    [ToolboxBitmap(typeof(ComboBox))]
    public class ComboBoxEx : ComboBox
    {
        /// <summary>
        /// Filled once in OnCreateControl and IntPtr.Zero until then; when it is zero and the style
        /// is not DropDownList, EditRect returns Rectangle.Empty.
        /// </summary>
        private IntPtr editHandle;//编辑框（Edit）句柄
        /// <summary>
        /// Always written through the ButtonStatus property, so a change repaints only the button
        /// area.
        /// </summary>
        private ButtonStatus buttonStatus=ButtonStatus.Default;//指定按钮当前状态
        /// <summary>
        /// Guard for the DropDown branch of WmPaint: a WM_PAINT that arrives while DrawComboBox is
        /// running goes to the base WndProc instead of re-entering the custom paint.
        /// </summary>
        private bool bPainting=false;//是否处于重绘状态
        /// <summary>
        /// True only while the CurrencyManager refresh runs; AllowSelection reads it.
        /// </summary>
        private bool rebinding = false;// the list is being bound again (OnDataSourceChanged)

        /// <summary>
        /// 构造函数
        /// </summary>
        public ComboBoxEx()
        {
            //去除闪烁
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            //初始化成员
            InitMembers();
        }

        /// <summary>
        /// 初始化成员变量
        /// </summary>
        private void InitMembers()
        {
            // Leaves the paint guard open before any WM_PAINT can arrive.
            bPainting = false;
        }

        /// <summary>
        /// 重写 OnCreateControl事件
        /// </summary>
        protected override void OnCreateControl()
        {
            // The base call comes first so the control has its handle when GetComboBoxInfo reads
            // this.Handle.
            base.OnCreateControl();

            //获得默认Editor 句柄
            NativeMethods.ComboBoxInfo comboBoxInfo = new NativeMethods.ComboBoxInfo();
            // The struct built on the line above is replaced by the filled copy returned here.
            comboBoxInfo = GetComboBoxInfo();
            // The edit handle is read under the style the control was created with, before the
            // switch to DropDownList below; in DropDownList, EditRect computes a fixed rectangle
            // and does not use it.
            editHandle = comboBoxInfo.hwndEdit;

            //设置组合框为DropDownList
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// A list bound again (DataSource = null, then the same list with other items, as
        /// ListCams does) shows its first item, or none when empty: the binding's position is
        /// brought in line with the list first. Mono keeps the position the list had when it was
        /// bound before (none, or an item that is gone, which throws). The box selects nothing
        /// meanwhile: it holds the list's items only after base.OnDataSourceChanged.
        /// </summary>
        protected override void OnDataSourceChanged(EventArgs e)
        {
            // Both are needed: BindingContext[DataSource] needs a context, and a null DataSource,
            // the first half of a rebind, has no list to refresh.
            if (DataSource != null && BindingContext != null)
            {
                // Set before Refresh so any selection the refresh would cause is refused through
                // AllowSelection.
                rebinding = true;
                ((CurrencyManager)BindingContext[DataSource]).Refresh();
                // Cleared before the base call, so the base can select the list's first item in
                // the usual way.
                rebinding = false;
            }
            base.OnDataSourceChanged(e);
        }

        /// <summary>No selection while the list is bound again (OnDataSourceChanged).</summary>
        protected override bool AllowSelection
        {
            // When no rebind is running, the base's own rule still decides.
            get { return !rebinding && base.AllowSelection; }
        }

        /// <summary>
        /// 重写BackColor属性
        /// </summary>
        public override Color BackColor
        {
            set
            {
                // Assigning Color.Transparent is ignored and keeps the previous back colour; any
                // other colour goes to the base.
                if (value != Color.Transparent)
                    base.BackColor = value;
            }
            get { return base.BackColor; }
        }

        /// <summary>
        /// 基准颜色
        /// </summary>
        private Color BaseColor
        {
            get
            {
                // Feeds Util.InvertColor for the separator line and the default arrow colour.
                Color color = this.BackColor;
                return color;
            }
        }

        #region draw functions
        /// <summary>
        /// 绘制背景面板需要的RectangleF
        /// </summary>
        private RectangleF BackgroudRectF
        {
            get
            {
                System.Drawing.RectangleF rect = this.ClientRectangle;
                // The offset and inflate together grow the rectangle one pixel up and left: a
                // 100x20 client area becomes X -1, Y -1, width 101, height 21.
                rect.Offset(-0.5F, -0.5F);
                rect.Inflate(0.5F, 0.5F);
                return rect;
            }
        }

        /// <summary>
        /// 背景填充需要的Rectangle
        /// </summary>
        private RectangleF FillBackgroudRectF
        {
            get
            {
                RectangleF rect = BackgroudRectF;
                // Shrinks one pixel per side: the 100x20 example gives X 0, Y 0, width 99, height
                // 19.
                rect.Inflate(-1F, -1F);
                return rect;
            }
        }

        /// <summary>
        /// 禁用状态下背景填充需要的Rectangle
        /// </summary>
        private RectangleF DisableBackgroudRectF
        {
            get
            {
                RectangleF rect = BackgroudRectF;
                // Shrinks two pixels per side: the 100x20 example gives X 1, Y 1, width 97, height
                // 17.
                rect.Inflate(-2F, -2F);
                return rect;
            }
        }

        /// <summary>
        /// 绘制边框需要的Color
        /// </summary>
        private Color BorderColor
        {
            get
            {
                // Util.MiddleColor of the back colour and its inverse.
                return Util.MiddleColor(BackColor, Util.InvertColor(BackColor));
            }
        }

        /// <summary>
        /// 绘制边框需要的RectangleF
        /// </summary>
        private RectangleF BorderRectF
        {
            get
            {
                return BackgroudRectF;
            }
        }

        /// <summary>
        /// 下拉按钮颜色
        /// </summary>
        private Color ButtonColor
        {
            get
            {
                // The inverse of BaseColor stays for Default; each other state replaces it with
                // its Util colour.
                Color buttonColor = Util.InvertColor(BaseColor);
                switch (ButtonStatus)
                {
                    case ButtonStatus.Default:
                        break;
                    case ButtonStatus.Over:
                        buttonColor = Util.OverColor;
                        break;
                    case ButtonStatus.Dsiable:
                        buttonColor = Util.DisableColor;
                        break;
                    case ButtonStatus.Selected_Down:
                        buttonColor = Util.SelectDownColor;
                        break;
                }
                return buttonColor;
            }
        }

        /// <summary>
        /// 下拉按钮的绘制区域
        /// </summary> 
        private System.Drawing.RectangleF ButtonRectF
        {
            get
            {
                // Moves the native button rectangle 5 pixels left and 0.5 up, then shrinks it 2
                // per side: (80, 2, 17, 16) becomes (77, 3.5, 13, 12).
                RectangleF rect = this.GetDropDownButtonRect();
                rect.Offset(-5F, -0.5F);
                rect.Inflate(-2F, -2F);
                return rect;
            }
        }

        /// <summary>
        /// 按钮状态
        /// </summary>
        private bool ButtonPressed
        {
            get
            {
                // With no handle, this returns false rather than calling GetComboBoxInfo, which
                // reads this.Handle.
                if(this.IsHandleCreated)
                    return GetComboBoxButtonPressed();
                else
                    return false;
            }
        }

        /// <summary>
        /// 箭头颜色
        /// </summary>
        private Color ArrowColor
        {
            get
            {
                return ButtonColor;
            }
        }

        /// <summary>
        /// 按钮当前状态
        /// </summary>
        private ButtonStatus ButtonStatus
        {
            get
            {
                return this.buttonStatus;
            }
            set
            {
                // Setting the same state does nothing, so frequent mouse moves cause no repaint.
                if (this.buttonStatus != value)
                {
                    this.buttonStatus = value;
                    // Invalidates only the button rectangle, turned into integers by Util.RectI.
                    this.Invalidate(Util.RectI(ButtonRectF));
                }
            }
        }

        /// <summary>
        /// 编辑框（Edit）句柄属性
        /// </summary>
        private IntPtr EditHandle
        {
            get
            {
                return this.editHandle;
            }
        }

        /// <summary>
        /// 获取组合框编辑框(Edit) 的区域 
        /// </summary>
        private Rectangle EditRect
        {
            get
            {
                if (DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    // Fixed 3-pixel margins beside the button: Width 120, Height 24 and a 13-wide
                    // button give (3, 3, 101, 18).
                    Rectangle rect = new Rectangle(3, 3, this.Width - (int)ButtonRectF.Width - 6, this.Height - 6);

                    // Right to left, the text area starts past the button's right edge.
                    if (this.RightToLeft == RightToLeft.Yes)
                        rect.X += (int)this.ButtonRectF.Right;

                    return rect;
                }
                else if (this.IsHandleCreated && EditHandle != IntPtr.Zero)
                {
                    //获取编辑框
                    NativeMethods.RECT comboEditRectangle = new NativeMethods.RECT();
                    // GetWindowRect returns screen coordinates, which are turned into client
                    // coordinates below.
                    NativeMethods.GetWindowRect(EditHandle, ref comboEditRectangle);
                    //返回客户区中指定矩形的坐标
                    return RectangleToClient(comboEditRectangle.Rect);
                }
                else
                    return Rectangle.Empty;
            }
        }

        #endregion



        #region 截获Windows消息

        /// <summary>
        /// 截获发送至被继承控件的Windows消息
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Only WM_PAINT is handled here; every other message goes straight to the base.
            switch (m.Msg)
            {
                case (int)NativeMethods.MessageSender.WM_PAINT:
                    WmPaint(ref m);
                    return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// 响应 WM_PAINT消息
        /// </summary>
        /// <param name="m">Windows消息</param>
        private void WmPaint(ref Message m)
        {
            //simple风格，自绘会出现问题，需要调用基类的Wndproc
            if (this.DropDownStyle == ComboBoxStyle.Simple)
                base.WndProc(ref m);
            else if (this.DropDownStyle == ComboBoxStyle.DropDown)
            {
                if (!bPainting)
                {
                    NativeMethods.PAINTSTRUCT ps = new NativeMethods.PAINTSTRUCT();
                    bPainting = true;
                    // BeginPaint and EndPaint validate the update region so Windows stops sending
                    // WM_PAINT; DrawComboBox draws through Graphics.FromHwnd, not through the DC
                    // in ps.
                    NativeMethods.BeginPaint(m.HWnd, ref ps);
                    DrawComboBox(m.HWnd);
                    NativeMethods.EndPaint(m.HWnd, ref ps);
                    bPainting = false;
                    // The base WndProc is not called in this branch; the result marks the message
                    // as handled.
                    m.Result = NativeMethods.TRUE;
                }
                else
                {
                    base.WndProc(ref m);
                }
            }
            else
            {
                //其他风格都可以调用基类的WndProc
                base.WndProc(ref m);
                //然后再绘制
                DrawComboBox(m.HWnd);
            }
        }

        /// <summary>
        /// 暂停指定时间
        /// </summary>
        /// <param name="delayTime">暂停的时间数量（以毫秒为单位）</param>
        /// <returns>返回bool变量，总为true</returns>
        public static bool Delay(int delayTime)
        {
            // Polls the clock and pumps messages with Application.DoEvents on each pass, so the UI
            // keeps handling input while waiting; a delayTime of zero or less runs one pass.
            DateTime now = DateTime.Now;
            int s;
            do
            {
                TimeSpan spand = DateTime.Now - now;
                // TotalMilliseconds is cut to an int; the loop ends once at least delayTime whole
                // milliseconds have passed.
                s = (int)spand.TotalMilliseconds;
                Application.DoEvents();
            }
            while (s < delayTime);
            return true;

        }

        /// <summary>
        /// 绘制控件
        /// </summary>
        /// <param name="hwnd">绘图目标窗口句柄</param>
        private void DrawComboBox(IntPtr hwnd)
        {
            // While the native button is pressed, Selected_Down replaces the stored hover state.
            ButtonStatus status = this.ButtonPressed ? ButtonStatus.Selected_Down : this.ButtonStatus;
            // A Graphics made from the window handle draws over whatever the base painted, and is
            // disposed after the four steps.
            using (Graphics g = Graphics.FromHwnd(hwnd))
            {
                g.SmoothingMode = SmoothingMode.HighQuality;//设置高质量
                DrawBackground(g);//绘制背景
                DrawDropDownButton(g, status);//绘制下拉按钮
                DrawDropDownArrow(g, status);//绘制下拉箭头
                // The text comes last so it lies above the background fill.
                DrawString(g, this.EditRect);//绘制文字
            }
        }
        #endregion

        /// <summary>
        /// Setting it through BellSizeF invalidates the whole control.
        /// </summary>
        SizeF bellSizeF = new SizeF(0, 0);
        [Category("Custom"), Description("是否显示注释文字")]
        public SizeF BellSizeF
        {
            get { return bellSizeF; }
            set
            {
                bellSizeF = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="g">GDI+ Graphics对象</param>
        private void DrawBackground(Graphics g)
        {
            //绘制背景
            RectangleF rect = this.BackgroudRectF;
            Color backColor = this.BaseColor;

            
            // This fill over BackgroudRectF is then covered by the full-control fill in either
            // branch below.
            SolidBrush brush = new SolidBrush(backColor);
            g.FillRectangle(brush, rect);
            //背景颜色

            Brush backGroundBrush;
            
            if (Enabled)
            {
                // Enabled: a fixed light grey fill, then a darker grey one-pixel frame at Width-1
                // and Height-1, so the right and bottom edges fall inside the control.
                backGroundBrush = new SolidBrush(Color.FromArgb(255, 236, 236, 236));
                g.FillRectangle(backGroundBrush, 0, 0, this.Width, this.Height);

                Pen pen=new Pen(Color.FromArgb(255,112,112,112));
                g.DrawRectangle(pen, 0, 0, this.Width-1, this.Height-1);
                backGroundBrush.Dispose();
                backGroundBrush = null;
                pen.Dispose();
                pen = null;
            }
            else
            {
                // Disabled: the brush takes Util.DisableColor, and a new brush of that colour
                // fills the control; no frame is drawn.
                brush.Color = Util.DisableColor;
                backGroundBrush = new SolidBrush(brush.Color);
                g.FillRectangle(backGroundBrush, 0, 0, this.Width, this.Height);
                backGroundBrush.Dispose();
                backGroundBrush = null;
            }
            brush.Dispose();
            brush = null;
        }

        /// <summary>
        /// 绘制边框
        /// </summary>
        /// <param name="g">GDI绘图对象</param>
        private void DrawBorder(Graphics g)
        {
            //边框
            RectangleF rect = this.BorderRectF;
            // The border rectangle is shrunk one pixel per side, then Util.DrawFrame is given the
            // control height and a width of 1.
            Color borderColor = this.BorderColor;
            rect.Inflate(-1F, -1F);
            Util.DrawFrame(g, rect, this.Height, borderColor, 1F);
        }

        /// <summary>
        /// 绘制下拉按钮
        /// </summary>
        /// <param name="g">GDI绘图对象</param>
        /// <param name="status">按钮的绘制状态</param>
        private void DrawDropDownButton(Graphics g, ButtonStatus status)
        {
            //绘制下拉按钮
            RectangleF rect = this.ButtonRectF;
            Color buttonColor = this.ButtonColor;
            // The separator's colour comes from the inverse of BaseColor alone.
            Pen pen = new Pen(Util.InvertColor(BaseColor));
            // A vertical line at the button's left edge, inset 2 at top and bottom: top 3.5 and
            // bottom 15.5 give y 5.5 to 13.5.
            PointF s = new PointF(rect.Left, rect.Top + 2);
            PointF e = new PointF(rect.Left, rect.Bottom - 2);
            g.DrawLine(pen, s, e);
            pen.Dispose();
            pen = null;
        }

        /// <summary>
        /// 绘制下拉的箭头
        /// </summary>
        /// <param name="g">GDI绘图对象</param>
        /// <param name="status">按钮当前状态</param>
        private void DrawDropDownArrow(Graphics g, ButtonStatus status)
        {
            Color buttonColor = this.ButtonColor;
            // When enabled, the status passed in can replace the colour; when disabled,
            // Util.DisableColor always wins.
            if (Enabled)
            {
                switch (status)
                {
                    case ButtonStatus.Default:
                        break;
                    case ButtonStatus.Over:
                        buttonColor = Util.OverColor;
                        break;
                    case ButtonStatus.Selected_Down:
                        buttonColor = Util.SelectDownColor;
                        break;
                }
            }
            else
            {
                buttonColor = Util.DisableColor;
            }

            RectangleF rect = this.ButtonRectF;
            //各点的集合，注意顺序
            PointF mid = new PointF(rect.Left + (rect.Width / 2F +2.5F), rect.Top + rect.Height / 2F);
            PointF[] pts = null;
            SolidBrush brush = new SolidBrush(buttonColor);
            //定位3角形阵列的顶点坐标
            pts = new PointF[] 
                    {
                        new PointF(mid.X - 5F, mid.Y - 3F),
                        new PointF(mid.X + 5F, mid.Y - 3F),
                        new PointF(mid.X , mid.Y + 3F)
                    };
            //填充3角形阵列的区域
            g.FillPolygon(brush, pts);
            brush.Dispose();
            brush = null;
        }

        /// <summary>
        /// 绘制字符串
        /// </summary>
        /// <param name="g">GDI+ 绘图对象</param>
        /// <param name="rect">矩形对象</param>
        private void DrawString(Graphics g, Rectangle rect)
        {
            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
                // Left-aligned, vertically centred and on one line.
                sf.FormatFlags = StringFormatFlags.NoWrap;

                using (Brush brush = new SolidBrush(ForeColor))
                {
                    // Nothing is selected: an empty string, so nothing is drawn (Mono's GetItemText
                    // throws for null).
                    string text = this.SelectedItem == null ? string.Empty : GetItemText(this.SelectedItem);
                    Font font = this.Font;
                    // rect is a copy, so this 4-pixel indent does not change EditRect.
                    rect.Offset(4, 0);
                    g.DrawString(text, font, brush, rect, sf);
                }
            }
        }


        /// <summary>
        /// 重写OnMouseEnter
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // OnMouseEnter carries no position, so the screen cursor is turned into client
            // coordinates.
            Point pt = this.PointToClient(Cursor.Position);
            if (ButtonRectF.Contains(pt))
                this.ButtonStatus = ButtonStatus.Over;
        }

        /// <summary>
        /// 重写OnMouseLeave
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.ButtonStatus = ButtonStatus.Default;
        }
        
        /// <summary>
        /// 重写OnMouseMove
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point pt = e.Location;
            // Hover is checked on every move; the setter skips the repaint when the state is
            // unchanged.
            if (ButtonRectF.Contains(pt))
                this.ButtonStatus = ButtonStatus.Over;
            else
                this.ButtonStatus = ButtonStatus.Default;
        }

        /// <summary>
        /// 重写OnMouseUp
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // After release the state is Default even over the button, until the next move sets
            // Over.
            this.ButtonStatus = ButtonStatus.Default;
        }

        /// <summary>
        /// 返回给定一个文本框的有关编辑控制信息的结构
        /// </summary>
        private NativeMethods.ComboBoxInfo GetComboBoxInfo()
        {
            NativeMethods.ComboBoxInfo cbInfo = new NativeMethods.ComboBoxInfo();
            // cbSize must hold the struct's marshalled size before the native call reads the
            // struct.
            cbInfo.cbSize = Marshal.SizeOf(cbInfo);
            NativeMethods.GetComboBoxInfo(this.Handle, ref cbInfo);
            return cbInfo;
        }

        /// <summary>
        /// 获取下拉按钮是否被按下
        /// </summary>
        private bool GetComboBoxButtonPressed()
        {
            NativeMethods.ComboBoxInfo cbInfo = GetComboBoxInfo();
            // Pressed only when the native button state equals STATE_SYSTEM_PRESSED.
            return cbInfo.stateButton == NativeMethods.ComboBoxButtonState.STATE_SYSTEM_PRESSED;
        }

        /// <summary>
        /// 获取下拉按钮的绘制区域
        /// </summary>
        private Rectangle GetDropDownButtonRect()
        {
            NativeMethods.ComboBoxInfo cbInfo = this.GetComboBoxInfo();
            // The native rcButton, converted through its Rect property.
            return cbInfo.rcButton.Rect;
        }

       
    }
}
