/*
 * A custom-drawn horizontal slider control made of a minus button on the left, a thin bar in the
 * middle, a plus button on the right and a pentagon-shaped handle that moves along the bar. The
 * integer Value is kept within Min..Max, and every screen region is recomputed from the current
 * Width and Height each time it is read. Mouse handlers hit-test the cursor against those regions
 * through CurrentButtonStatus, then step, jump or drag Value. Each Value change repaints and
 * raises TrackValueChaned, and while the cursor is over the bar a tooltip shows "min ← value →
 * max".
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Policy;
using System.Security.Permissions;

namespace Veltetec.oComponent
{
    /// <summary>
    /// Uses the TrackBar toolbox icon and makes TrackValueChaned the event the designer opens by
    /// default; everything on screen is painted by OnPaint rather than by a native control.
    /// </summary>
    [ToolboxBitmap(typeof(TrackBar))]
    [DefaultEvent("TrackValueChaned")]
    class oTrackBar : Control
    {
        public oTrackBar()
        {
            // Transparent-backcolor support lets BackColor carry alpha, and together with
            // UserPaint and OptimizedDoubleBuffer the whole control is drawn in OnPaint into an
            // off-screen buffer, which avoids flicker while dragging.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // The field defaults are set here rather than in initializers, and InitMembers must
            // run in the constructor because the ForeColor and Font setters write through to tp
            // and need it to exist.
            this.InitMembers();
        }

        #region Init -----------------------------------------------------------------
        /// <summary>
        /// Shared tooltip instance, created once in InitMembers and reused by every mouse handler,
        /// which only toggle Active and reposition it.
        /// </summary>
        ToolTipEx tp;

        private void InitMembers() {
            this.lockBarColor = false;
            this.showPlusMinusButton = true;

            this.min = 0;
            this.max = 10;
            this.value = 0;

            tp = new ToolTipEx();
            this.ShowToolTip = true;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // The minimum size is applied once the window handle exists, so design-time sizes
            // smaller than 100 by 20 are enlarged at that point.
            this.MinimumSize = new Size(100, 20);
            base.OnHandleCreated(e);
        }
        #endregion

        #region Config --------------------------------------------------------------
        bool lockBarColor;
        [Description("是否锁定滚动条颜色；如果锁定，则使用BackColor属性指定的颜色;否则滚动条颜色BackColor的反色。"), DefaultValue(false), Category("Custom")]
        public bool LockBarColor
        {
            get { return lockBarColor; }
            set
            {
                // Only DefaultColor reads this flag; with it false, the status colour used for
                // regions is the inverse of BackColor computed by Util.InvertColor.
                this.lockBarColor = value;
                this.Invalidate();
            }
        }
        [Category("Custom")]
        [Description("滚动条颜色")]
        [DefaultValue(typeof(Color), "White")]
        public new Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                this.Invalidate();
            }
        }
        [DefaultValue(typeof(Color), "White")]
        [Description(" 前景色tool tip前景色"), Category("Custom")]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                // Kept in sync with the tooltip so hover text uses the control's foreground
                // colour.
                this.tp.ForeColor = value;
            }
        }
        [Category("Custom"), Description("是否显示+ - 按钮"), DefaultValue(true)]
        public bool ShowPlusMinusButton {
            get { return this.showPlusMinusButton; }
            set {
                this.showPlusMinusButton = value;
                this.Invalidate();
            }
        }
        [DefaultValue(true),
        Description("是否显示提示信息；如果为true，当鼠标停在滚动条时，将显示鼠标当前值，最大最小值"),
        Category("Custom")]
        public bool ShowToolTip { get; set; }
        
        bool showPlusMinusButton;

        #endregion

        #region value --------------------------------------------
        int min;
        [DefaultValue(0)]
        [Description("获取或设置最小值")]
        [Category("Custom")]
        public int Min
        {
            get { return this.min; }
            set
            {
                if (this.min != value)
                {
                    // Only Value is pulled up to the new minimum; the field is written directly,
                    // so TrackValueChaned is not raised here, and Max is not checked.
                    this.min = value;
                    if (this.value < value) this.value = value;
                    this.Invalidate();
                }
            }
        }

        int max;
        [DefaultValue(10)]
        [Description("获取或设置最大值")]
        [Category("Custom")]
        public int Max
        {
            get { return this.max; }
            set
            {
                if (this.max != value)
                {
                    this.max = value;
                    // Mirrors Min: Value is pulled down to the new maximum through the field, with
                    // no event and no check against Min.
                    if (this.value > value) this.value = value;
                    this.Invalidate();
                }
            }
        }

        int value;
        [Description("获取或设置当前值:int类型")]
        [Category("Custom")]
        [DefaultValue(0)]
        public int Value
        {
            get { return this.value; }
            set
            {
                if (this.value != value)
                {
                    // The clamp runs after the inequality test. For example, with Min 0, Max 10,
                    // Value 3, setting 15 stores 10.
                    value = Math.Max(min,Math.Min( max, value));
                    this.value = value;
                    this.Invalidate();
                    if(this.trackValueChaned!=null)
                    {
                        // Handlers receive null rather than an EventArgs instance, and the call
                        // comes after Invalidate, so a repaint is already queued when they run.
                        this.trackValueChaned(this, null);
                    }
                }
            }
        }

        [DefaultValue("1")]
        [Category("Custom")]
        [Description("获取或设置当前值:string类型")]
        public String ValueText
        {
            get
            {
                // Reads the int field, so the text always reflects the clamped value.
                return value.ToString();
            }
            set
            {
                if (this.Text != value)
                {
                    int i = 0;
                    // Input that is not a valid int is silently ignored; parsed numbers go through
                    // Value, so they are clamped and raise the event.
                    bool b = int.TryParse(value, out i);
                    if (b)
                    {
                        this.Value = i;
                    }
                }
            }
        }

        [Description(" 获取或设置当前值占总值的比例"),
        DefaultValue(0),
        Category("Custom")]
        public float Percent
        {
            get
            {
                // Fraction of the range covered. For example, with Min 0, Max 10, Value 5 the
                // result is 0.5, and with Min 2, Max 12, Value 7 it is also 0.5.
                float i = (Value-min) * 1.0f / (max - min);
                return i;
            }
            set
            {
                if (Percent != value)
                {
                    // The cast truncates toward zero. For example, with Min 0, Max 10, setting
                    // 0.55 gives (int)5.5 + 0, which is 5.
                    this.Value = (int)((max-min)* value)+min;
                }
            }
        }
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                // Forwarded so the tooltip text uses the same font as the control.
                this.tp.Font = value;
            }
        }
        #endregion

        #region Event ------------------------------------------------------------------
        private EventHandler trackValueChaned;
        [Category("Custom")]
        [Description("滑动值改变后发生")]
        public event EventHandler TrackValueChaned {
            add {
                // Lock-free subscription: snapshot the delegate, build the combined one, and
                // publish it only if the field still holds the snapshot. CompareExchange returns
                // the value it found, so a concurrent change makes the loop retry with that newer
                // value.
                EventHandler eHandler = this.trackValueChaned;
                EventHandler original;
                do
                {
                    original = eHandler;
                    EventHandler comboBoxTmp = (EventHandler)Delegate.Combine(original, value);
                    eHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.trackValueChaned, comboBoxTmp, original);
                } while (eHandler != original);
            }
            remove {
                // The same compare-and-swap retry loop as add, with Delegate.Remove; removing a
                // handler that was never added leaves the delegate unchanged.
                EventHandler eHandler = this.trackValueChaned;
                EventHandler original;
                do
                {
                    original = eHandler;
                    EventHandler comboBoxTmp = (EventHandler)Delegate.Remove(original, value);
                    eHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.trackValueChaned, comboBoxTmp, original);
                } while (eHandler != original);
            }
        }
        #endregion

        #region Color ------------------------------------------------------------
        /// <summary>
        /// Outer fill of the handle pentagon; the _Enabled pair below is the lighter set
        /// DrawSliderButton uses when Enabled is false.
        /// </summary>
        Color ColorLinear1 { get { return Color.FromArgb(255, 91, 91, 91); } }
        /// <summary>
        /// Inner fill of the handle, drawn 1 px inside the outer pentagon so a 1 px rim of
        /// ColorLinear1 remains visible.
        /// </summary>
        Color ColorLinear2 { get { return Color.FromArgb(255, 185, 185, 185); } }

         Color ColorLinear1_Enabled { get { return Color.FromArgb(255, 141, 141, 141); } }
        Color ColorLinear2_Enabled { get { return Color.FromArgb(255, 235, 235, 235); } }

        #endregion

        #region Geometry ---------------------------------------------------------
        
        /// <summary>
        /// The handle is one third of a button's width, whether or not the buttons are shown.
        /// </summary>
        float SliderWidth { get { return (this.Height - 1) * 2f / 6f; } }
        /// <summary>
        /// Space between each button and the bar. For example, with Height 21, SliderWidth is 20 ×
        /// 2 / 6 ≈ 6.67, so the gap is ≈ 3.33 px.
        /// </summary>
        float ButtonGap { get { return this.SliderWidth / 2; } }
        /// <summary>
        /// Extra inset in pixels for the plus and minus strokes, added to the fixed 3 px and 2 px
        /// margins in the draw methods.
        /// </summary>
        float ButtonLineGap { get { return 2.0F; } }  //+,-按钮尺寸

        //--------------------------------------------------------------------------
        RectangleF MinusRectF {
            get {
                // When the buttons are hidden this stays an empty rectangle at the origin, so its
                // Width of 0 drops the buttons out of the bar layout and Contains never matches
                // it.
                RectangleF rgt = new RectangleF(0,0,0,0);
                if (showPlusMinusButton) {
                    // The button is a square as tall as the client area minus one pixel, for
                    // example 20 × 20 at Height 21.
                    rgt.Width = rgt.Height = this.Height - 1;
                }

                return rgt;
            }
        }
        ButtonStatus MinusStatus {get;set;}
        Color MinusColor { get { return this.GetColorFromStatus(MinusStatus); } }

        RectangleF BarRectF {
            get {
                float width = this.Width;
                float height = this.Height;
                // The bar is about a fifth of the height, one pixel thinner once above 2 px. For
                // example, at 200 × 21, fixedHeight is 4.2 − 1 = 3.2, X is 20 + 3.33 + 1 ≈ 24.33,
                // Y is 10.5 − 1.6 = 8.9 and Width is 200 − 40 − 6.67 − 1 ≈ 152.33; without
                // buttons, X ≈ 4.33 and Width ≈ 192.33.
                float fixedHeight = height * 0.2f;
                if (fixedHeight > 2) fixedHeight--;
                RectangleF rgt = new RectangleF(MinusRectF.Width + ButtonGap +1,
                    height / 2f-fixedHeight/2,
                    width - MinusRectF.Width * 2 - ButtonGap * 2-1,
                    fixedHeight);

                return rgt;
            }
        }
        ButtonStatus BarStatus {get;set;}
        Color BarColor { get { return this.GetColorFromStatus(BarStatus); } }

        RectangleF PlusRectF {
            get {
                // Starts from a copy of the minus rectangle so it has the same size, then moves it
                // against the right edge; when hidden it stays the empty rectangle at the origin.
                RectangleF rgt = this.MinusRectF;
                if (showPlusMinusButton) {
                    rgt.X = this.Width - rgt.Width;
                }

                return rgt;
            }
        }
        ButtonStatus PlusStatus { get; set; }
        Color PlusColor { get { return this.GetColorFromStatus(PlusStatus); } }

       
        /// <summary>
        /// The handle's travel equals the bar width, so Percent 0 puts the handle centre on the
        /// bar's left end and Percent 1 puts it on the right end.
        /// </summary>
        float EffectiveSliderWidth { get { return BarRectF.Width; } }
        RectangleF SliderRectF {
            get {
                float sliderFixWidth = 1;

                // The handle is as high as a button square, whether or not the buttons are shown.
                RectangleF rgt = new RectangleF(0, 0, this.Height - 1, this.Height - 1);
                // Example at 200 × 21 with Min 0, Max 10, Value 5: Y = 2, Width ≈ 6.67 and X =
                // 24.33 − 3.33 = 21. The offset left = 152.33 × 0.5 ≈ 76.17 moves X to ≈ 97.17,
                // and the Y offset Top + 1 = 3 makes Y = 5.
                rgt.Y = rgt.Height * 0.1f;
                rgt.Width = this.SliderWidth;
                rgt.X = BarRectF.X - rgt.Width / 2;

                float left = EffectiveSliderWidth * Percent;
                // Keeps the handle on the bar even if Percent falls outside 0..1.
                left = Math.Max(0, Math.Min(this.BarRectF.Width, left));
                rgt.Offset(left, rgt.Top+sliderFixWidth);

                // Height becomes 20 − 5 = 15, then 15 × 0.9 = 13.5. DrawSliderButton adds a 2 px
                // point below this rectangle.
                rgt.Height = rgt.Height - sliderFixWidth*5;

                rgt.Height =  rgt.Height* 0.9f;

                return rgt;
            }
        }

        float StepWidth {
            get {
                // Pixels per unit of value. For example, 152.33 / 10 ≈ 15.23 px; OnMouseMove uses
                // half a step as its drag threshold.
                float step = EffectiveSliderWidth / (max - min);
                return step;
            }
        }
        ButtonStatus SliderStatus { get; set; }
        Color SliderColor { get { return this.GetColorFromStatus(this.SliderStatus); } }

        /// <summary>
        /// Set-only: hit-tests the live cursor position and gives the assigned status to the first
        /// region that contains it, resetting the others to Default. The slider is tested before
        /// the bar because the handle lies over the bar.
        /// </summary>
        ButtonStatus CurrentButtonStatus {
            set {
                if (!this.Enabled)
                {
                    // While disabled, whatever status was assigned is replaced by Dsiable for
                    // every region and the control repaints at once.
                    value = ButtonStatus.Dsiable;
                    this.BarStatus = value;
                    this.SliderStatus = this.PlusStatus = this.MinusStatus = value;
                    this.Invalidate();
                    return;
                }
                // Uses the global cursor position rather than event coordinates, so it also works
                // from OnMouseEnter and OnEnabledChanged, which carry no location.
                Point pt = this.PointToClient(Cursor.Position);
                if (MinusRectF.Contains(pt)){
                    MinusStatus = value;
                    value = ButtonStatus.Default;
                    this.BarStatus = value;
                    this.SliderStatus = this.PlusStatus = value;
                }
                else if (PlusRectF.Contains(pt)) {
                    PlusStatus = value;
                    value= ButtonStatus.Default;
                    this.BarStatus = value;
                    this.SliderStatus = this.MinusStatus = value;
                }
                else if (SliderRectF.Contains(pt)) {
                    SliderStatus = value;
                    value = ButtonStatus.Default;
                    this.BarStatus = value;
                    this.PlusStatus = this.MinusStatus = value;
                }
                else if (BarRectF.Contains(pt)) {
                    BarStatus = value;
                    value = ButtonStatus.Default;
                    this.BarStatus = value;
                    this.SliderStatus = this.PlusStatus = this.MinusStatus = value;
                }
                else {
                    value = ButtonStatus.Default;
                    this.BarStatus = value;
                    this.SliderStatus = this.PlusStatus = this.MinusStatus = value;
                }

            }
        }

        Color DefaultColor {
            get {
                // Base colour for regions in the Default status: BackColor when LockBarColor is
                // true, otherwise its inverse.
                Color rgt = BackColor;
                if (!this.lockBarColor)
                {
                    rgt = Util.InvertColor(this.BackColor);
                }
                return rgt;
            }
        }
        #endregion
      
        #region MouseMove---------------------------------------------------------
      

        /// <summary>
        /// X of the last mouse-down or drag step; OnMouseMove compares against it to skip drag work
        /// when the cursor only moved vertically.
        /// </summary>
        int MouseX { get; set; }
        int MouseValue {
            get {
                int itmp = value;
                // The cursor offset is taken from the bar's truncated left edge, and then pixels
                // are scaled to units. For example, with a bar at X 24 and width ≈ 152.33 in range
                // 0..10, cursor x 100 gives mouseX 76 and 76 × 10 / 152.33 ≈ 4.99, which truncates
                // to 4.
                int mouseX = this.PointToClient(Cursor.Position).X - (int)BarRectF.X;
                int range = max - min;
                itmp = (int)( (mouseX * range )/ EffectiveSliderWidth+min);
                // Clicks or drags left of the bar give Min and those right of it give Max.
                itmp = Math.Min(max, Math.Max(min, itmp));
                return itmp;
            }
        }

        /// <summary>
        /// True from a left mouse-down on the handle until the left button is released.
        /// </summary>
        bool Draging { get; set; }

        /// <summary>
        /// Last position where the tooltip was shown, so it is re-shown only when the cursor
        /// actually moves.
        /// </summary>
        Point ToolTipPoint { get; set; }
        #endregion

        #region Redraw
        #region Draw -----------------------------------------------------------------
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System. Drawing.Drawing2D.SmoothingMode.HighQuality; 
            // The paint order is bar, minus, plus and handle last, so the handle is drawn on top
            // of the bar.
            DrawBar(e.Graphics, BarColor);
            DrawMinusButton(e.Graphics, MinusColor);
            DrawPlusButton(e.Graphics, PlusColor);
            DrawSliderButton(e.Graphics, SliderColor);
        }
   
        private void DrawBar(Graphics g, Color c)
        {
            // When the control is so narrow that the bar is thinner than the handle, the bar is
            // not drawn at all.
            if (this.BarRectF.Width< this.SliderRectF.Width) return;
            RectangleF rct = this.BarRectF;
         
            LinearGradientBrush line = null;
            if (!this.Enabled)
            {
                // Both gradient stops are the same grey, so the fill is a flat colour; disabled
                // uses the lighter grey 188 and enabled the darker 122.
                line = new LinearGradientBrush(rct, Color.FromArgb(255, 188, 188, 188), Color.FromArgb(255, 188, 188, 188), (float)-90D);
                line.SetBlendTriangularShape(1F, 0.1F);
                Util.FillRectangle(g, this.BarRectF, rct.Height, line);
                line.Dispose();
                line = null;
            }
            else
            {
                line = new LinearGradientBrush(rct, Color.FromArgb(255, 122, 122, 122), Color.FromArgb(255, 122, 122, 122), (float)-90D);
                line.SetBlendTriangularShape(1F, 1F);
                Util.FillRectangle(g, this.BarRectF, rct.Height, line);
                line.Dispose();
                line = null;
            }
        }

        private void DrawMinusButton(Graphics g, Color c)
        {
            if (!this.showPlusMinusButton) return;
            RectangleF rct = this.MinusRectF;
            Pen pen ;
            if (!this.Enabled)
            {
                pen = new Pen(Color.FromArgb(255, 188, 188, 188));
                pen.Width = BarRectF.Height/2 ;
                // Horizontal minus stroke at mid-height, inset 5 px from the left and 4 px from
                // the right edge of the square; its thickness is half the bar height.
                g.DrawLine(pen,
                    new PointF(rct.X + 3 + ButtonLineGap, rct.Height / 2),
                    new PointF(rct.Width - 2 - ButtonLineGap, rct.Height / 2));
                pen.Dispose();
                pen = null;
            }
            else
            {
                pen = new Pen(Color.FromArgb(255, 0, 0, 0));
               pen.Width = BarRectF.Height / 2;
                g.DrawLine(pen,
                    new PointF(rct.X + 3 + ButtonLineGap, rct.Height / 2),
                    new PointF(rct.Width - 2 - ButtonLineGap, rct.Height / 2));
                pen.Dispose();
                pen = null;
            }
        }

        private void DrawPlusButton(Graphics g, Color c)
        {
            if (!this.showPlusMinusButton) return;
            RectangleF rct = this.PlusRectF;
            Pen pen ;
            if (!this.Enabled)
            {
                pen = new Pen(Color.FromArgb(255, 188, 188, 188));
                pen.Width = BarRectF.Height / 2;
                // Horizontal stroke from 5 px inside the plus square to 4 px before the control's
                // right edge.
                g.DrawLine(pen,
                    new PointF(rct.X + 3 + ButtonLineGap, rct.Height / 2),
                    new PointF(this.Width  - 2 - ButtonLineGap, rct.Height / 2));
                // Vertical stroke at the square's horizontal centre, from 5 px below the top to 4
                // px above the bottom, which completes the plus sign.
                g.DrawLine(pen,
                    new PointF(this.Width - rct.Width / 2, rct.Y + 3 + ButtonLineGap),
                    new PointF(this.Width - rct.Width / 2, rct.Height - 2 - ButtonLineGap));
                pen.Dispose();
                pen = null;
            }
            else
            {
                pen = new Pen(Color.FromArgb(255, 0, 0, 0));
                pen.Width = BarRectF.Height / 2;
                g.DrawLine(pen,
                    new PointF(rct.X + 3 + ButtonLineGap, rct.Height / 2),
                    new PointF(this.Width - 2 - ButtonLineGap, rct.Height / 2));
                g.DrawLine(pen,
                    new PointF(this.Width - rct.Width / 2, rct.Y + 3 + ButtonLineGap),
                    new PointF(this.Width - rct.Width / 2, rct.Height - 2 - ButtonLineGap));
                pen.Dispose();
                pen = null;
            }
                   
        }

        private void DrawSliderButton(Graphics g, Color c)
        {
            SolidBrush brash;
            Point p1, p2, p3, p4, p5;
            Point[] points;
            SolidBrush brash2;
            Point p21, p22, p23, p24, p25;
            Point[] points2;
            if (this.Enabled == false)
            {
                //外围
                brash = new SolidBrush(ColorLinear1_Enabled);
                // The outer pentagon has a flat top, sides that run to 2 px above the rectangle
                // bottom, and a point 2 px below it at the centre, so the handle points down at
                // the bar; each coordinate is truncated to whole pixels.
                p1 = new Point((int)this.SliderRectF.X, (int)this.SliderRectF.Y);
                p2 = new Point((int)this.SliderRectF.X + (int)this.SliderRectF.Width, (int)this.SliderRectF.Y);
                p3 = new Point((int)this.SliderRectF.X + (int)this.SliderRectF.Width, (int)this.SliderRectF.Y + (int)this.SliderRectF.Height - 2);
                p4 = new Point((int)this.SliderRectF.X + (int)this.SliderRectF.Width / 2, (int)this.SliderRectF.Y + (int)this.SliderRectF.Height + 2);
                p5 = new Point((int)this.SliderRectF.X, (int)this.SliderRectF.Y + (int)this.SliderRectF.Height - 2);
                points = new[] { p1, p2, p3, p4, p5 };
                g.FillPolygon(brash, points);
                brash.Dispose();
                brash = null;
                //内圆
                brash2 = new SolidBrush(ColorLinear2_Enabled);
                // The same pentagon inset by 1 px on every side, filled with the lighter colour to
                // leave a 1 px outline.
                p21 = new Point((int)this.SliderRectF.X + 1, (int)this.SliderRectF.Y + 1);
                p22 = new Point((int)this.SliderRectF.X + (int)this.SliderRectF.Width - 1, (int)this.SliderRectF.Y + 1);
                p23 = new Point((int)this.SliderRectF.X + (int)this.SliderRectF.Width - 1, (int)this.SliderRectF.Y + (int)this.SliderRectF.Height - 2 - 1);
                p24 = new Point((int)this.SliderRectF.X + (int)this.SliderRectF.Width / 2, (int)this.SliderRectF.Y + (int)this.SliderRectF.Height + 2 - 1);
                p25 = new Point((int)this.SliderRectF.X + 1, (int)this.SliderRectF.Y + (int)this.SliderRectF.Height - 2 - 1);
                points2 = new[] { p21, p22, p23, p24, p25 };
                g.FillPolygon(brash2, points2);
                brash2.Dispose();
                brash2 = null;
                return;
            }
            // The enabled path repeats the same two pentagons with the darker ColorLinear1 and
            // ColorLinear2 pair.
            brash = new SolidBrush(ColorLinear1);
            p1 = new Point((int)this.SliderRectF.X, (int)this.SliderRectF.Y);
            p2 = new Point((int)this.SliderRectF.X + (int)this.SliderRectF.Width, (int)this.SliderRectF.Y);
            p3 = new Point((int)this.SliderRectF.X + (int)this.SliderRectF.Width, (int)this.SliderRectF.Y + (int)this.SliderRectF.Height - 2);
            p4 = new Point((int)this.SliderRectF.X + (int)this.SliderRectF.Width / 2, (int)this.SliderRectF.Y + (int)this.SliderRectF.Height + 2);
            p5 = new Point((int)this.SliderRectF.X, (int)this.SliderRectF.Y + (int)this.SliderRectF.Height - 2);
            points = new[] { p1, p2, p3, p4, p5 };
            g.FillPolygon(brash, points);
            brash.Dispose();
            brash = null;
            brash2 = new SolidBrush(ColorLinear2);
            p21 = new Point((int)this.SliderRectF.X + 1, (int)this.SliderRectF.Y + 1);
            p22 = new Point((int)this.SliderRectF.X + (int)this.SliderRectF.Width - 1, (int)this.SliderRectF.Y + 1);
            p23 = new Point((int)this.SliderRectF.X + (int)this.SliderRectF.Width - 1, (int)this.SliderRectF.Y + (int)this.SliderRectF.Height - 2 - 1);
            p24 = new Point((int)this.SliderRectF.X + (int)this.SliderRectF.Width / 2, (int)this.SliderRectF.Y + (int)this.SliderRectF.Height + 2 - 1);
            p25 = new Point((int)this.SliderRectF.X + 1, (int)this.SliderRectF.Y + (int)this.SliderRectF.Height - 2 - 1);
            points2 = new[] { p21, p22, p23, p24, p25 };
            g.FillPolygon(brash2, points2);
            brash2.Dispose();
            brash2 = null;


        }

        private Color GetColorFromStatus(ButtonStatus status)
        {
            // Statuses not named below, and Default itself, fall back to DefaultColor.
            Color result = this.DefaultColor;
            switch (status)
            {
                case ButtonStatus.Default:
                    result = this.DefaultColor;
                    break;
                case ButtonStatus.Dsiable:
                    result = Util.DisableColor;
                    break;
                case ButtonStatus.Over:
                    result = Color.PaleVioletRed;
                    break;
                case ButtonStatus.Selected_Down:
                    result = Color.Red;
                    break;
            }
            return result;
        }
        #endregion
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Highlights whichever region is under the cursor as it enters.
            this.CurrentButtonStatus = ButtonStatus.Over;
            this.Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Drag work runs only when the X coordinate changed; a purely vertical move during a
            // drag falls into the hover branch instead.
            if (this.Draging && this.MouseX != e.X)
            {
                this.SliderStatus = ButtonStatus.Selected_Down;
                // Distance from the cursor to the handle centre. The value changes only after the
                // cursor moves more than half a step away: with a 15.23 px step and the centre at
                // 100.5, x 105 (4.5 px) does nothing and x 110 (9.5 px) updates Value.
                float f1 = e.X - this.SliderRectF.X - this.SliderWidth / 2;
                float fstep = this.StepWidth;
                if (Math.Abs(f1)> fstep/2)
                {
                    this.Value = this.MouseValue;
                }
                this.MouseX = e.X;
            }
            else
            {
                this.CurrentButtonStatus = ButtonStatus.Over;
                if (BarRectF.Contains( e.Location)) {
                    int ev_x = e.X;
                    // The tooltip is placed 30 px below the cursor so it does not cover the bar.
                    int ev_y = e.Y + 30;
                    if ((ToolTipPoint.X != ev_x || ToolTipPoint.Y != ev_y) && this.ShowToolTip)
                    {
                        int ival = this.MouseValue;
                        ShowToolTipText(ival.ToString(), ev_x, ev_y);
                        ToolTipPoint =new Point(ev_x, ev_y);
                    }
                     
                }
                else
                {
                    // Leaving the bar area, including over the buttons, hides the tooltip.
                    this.tp.Active = false;
                }
                this.Invalidate();
            }
           
        }
       
        private void ShowToolTipText(String val, int x, int y)
        {
            this.tp.Active = true;
            StringBuilder sb = new StringBuilder(100);
            // The text reads min ← hovered value → max, for example "0 ← 4 → 10".
            sb.AppendFormat("{0} ← {1} → {2}", min, val, max);
            this.tp.Text = sb.ToString();
            this.tp.Show(sb.ToString(), this, x, y);
        }
      
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Only the left button acts; right and middle clicks change nothing.
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;

            this.Focus();

            // The tooltip is hidden while pressing so it does not hide the handle during a click
            // or drag.
            this.tp.Active = false;
            this.CurrentButtonStatus = ButtonStatus.Selected_Down;
            this.MouseX = e.X;
            if (MinusRectF.Contains(e.Location))
            {
                // Each button click steps by exactly 1, and the Value setter clamps the result to
                // Min..Max.
                this.Value = this.Value - 1;
               
            }
            else if (PlusRectF.Contains(e.Location)) {
                this.Value = this.Value + 1;
            }
            else if (SliderRectF.Contains(e.Location)) {
               // Pressing on the handle does not change Value by itself; values change only once
               // OnMouseMove sees movement beyond half a step.
               this.Draging = true;
            }
            else if (BarRectF.Contains(e.Location))
            {
                // Pressing on bare bar jumps straight to the value under the cursor.
                this.Value = this.MouseValue;
            }
            else
            {
                this.Invalidate();
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
            // Releasing the left button anywhere ends a drag that began on the handle.
            this.Draging = false;
            this.CurrentButtonStatus = ButtonStatus.Over;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.tp.Active = false;
            // All regions return to Default, so no highlight remains after the cursor leaves.
            this.CurrentButtonStatus = ButtonStatus.Default;
            this.Invalidate();
        }
        #endregion

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // When disabled, the CurrentButtonStatus setter forces Dsiable on every region; when
            // enabled again, the region under the cursor is reset to Default.
            this.CurrentButtonStatus = this.Enabled ? ButtonStatus.Default : ButtonStatus.Dsiable;
            this.Invalidate();
        }
    }
}
