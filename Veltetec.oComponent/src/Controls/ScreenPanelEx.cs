/*
 * Divides its client area into one, two or four child panes separated by thin Label dividers, and
 * lets the user drag a divider to resize the panes or click a pane to select it. Layout runs in a
 * fixed order. ResetSplitLinePosition places the dividers, SetDisplayScreens picks which of the
 * four panes are shown, and SetDisplayScreenPostions sizes the shown panes around the dividers'
 * current positions. Mouse input arrives through an application-wide message filter. It re-raises
 * left-button and move messages aimed at the control or its direct children as OnMouseDown,
 * OnMouseMove and OnMouseUp calls. A drag moves only a preview Label; when the button is released
 * the real divider takes the preview's position and the panes are laid out again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent.Utility;
using Veltetec.oComponent.Utility.Enum;

namespace Veltetec.oComponent.Controls {
    /// <summary>
    /// Description of ScreenPanelEx.
    /// </summary>
    [System.ComponentModel.Designer("System.Windows.Forms.Design.ParentControlDesigner,System.Design")]
    public class ScreenPanelEx : UserControl,IMessageFilter {
        /// <summary>
        /// Raw frame flag; when it is false the FrameWidth property reports 0, so every layout
        /// calculation ignores the frame.
        /// </summary>
        private bool
            mShowFrame;
        /// <summary>
        /// Frame thickness as set; layout reads it through FrameWidth, while DrawFrameLine reads it
        /// directly.
        /// </summary>
        private int
            mFrameWidth;
        private SplitMode
            mSplitMode;
        /// <summary>
        /// All four panes in fixed order; InitMember gives each pane its position in this array as
        /// its Index, 0 to 3.
        /// </summary>
        private PanelEx[]
            mScreens;
        /// <summary>
        /// Panes currently shown, in layout-slot order: SetDisplayScreenPostions places item 0 top
        /// or left, item 1 right or below, item 2 bottom-left and item 3 bottom-right.
        /// </summary>
        private List<PanelEx>
            mDispalyScreens;
        /// <summary>
        /// Panes currently selected; when the screen is not locked, OneScreen mode shows entry 0.
        /// </summary>
        private List<PanelEx>
            mSelectedScreens;
        private bool
            mLockScreen;
        private Orientation
            mTwoScreenOrientation;
        /// <summary>
        /// True from a left press on a divider band until the left button is released; while it is
        /// set, mouse moves drag the preview divider instead of updating the cursor.
        /// </summary>
        private bool
            mDragingSplitLine;
        private bool
            mEnabledragSplitLine;
        /// <summary>
        /// Only the Width of this pen is read in this class; it is the divider thickness used in
        /// all hit-zone and centering arithmetic.
        /// </summary>
        private Pen
            mPline;
        private Point mPreMs;
        private Color mLineColor;

        private PanelEx scrn1;
        private PanelEx scrn2;
        private PanelEx scrn3;
        private PanelEx scrn4;
        /// <summary>
        /// Horizontal divider; its Top is the boundary between the upper and lower panes.
        /// </summary>
        private Label ySplit;
        /// <summary>
        /// Vertical divider; its Left is where the left panes end and its Right is where the right
        /// panes start.
        /// </summary>
        private Label xSplit;
        /// <summary>
        /// ySplitPre and xSplitPre are preview copies of the dividers, shown during a drag; on
        /// mouse up their positions are copied into ySplit and xSplit.
        /// </summary>
        private Label ySplitPre;
        private Label xSplitPre;
        private System.ComponentModel.IContainer components = null;

        public ScreenPanelEx()
        {
            // InitializeComponent must run first, because InitMember reads and positions the
            // Labels and panes it creates.
            InitializeComponent();

            //支持透明時 背景色
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            //雙緩衝
            this.DoubleBuffered = true;
            //只在 WM_PAINT 消息中進行繪製
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.OptimizedDoubleBuffer, true);
            //設置成員的初值
            this.InitMember();
        }

        /// <summary>
        ///設置成員的初值
        /// </summary>
        private void InitMember()
        {
            // This color is applied to the divider Labels and the frame; it replaces the
            // designer's yellow Label backgrounds below.
            this.mLineColor        = Color.CadetBlue;
            this.mFrameWidth       = 1;
            this.mShowFrame        = false;
            this.mSplitMode        = SplitMode.OneScreen;
            this.mTwoScreenOrientation= Orientation.Horizontal;

            //分屏线 初始化
            mPline=new Pen(mLineColor,1);
            //預置分屏線 初始化
            xSplitPre.Visible = ySplitPre.Visible = false;
            // FrameWidth is 0 here because mShowFrame was just set to false, so the previews start
            // centered: at the designer width of 278 with a 1-pixel pen, Left is (278-1)/2 = 138.
            xSplitPre.Location= new Point((this.Width-(int)mPline.Width)/2 - FrameWidth,0);
            ySplitPre.Location= new Point(0,(this.Height-(int)mPline.Width)/2 - FrameWidth);
            ySplitPre.BackColor=xSplitPre.BackColor=this.mLineColor;
            //分屏線 初始化
            xSplit.Visible = ySplit.Visible = false;
            // ResetSplitLinePosition reads mPline.Width, so the pen has to exist before this call;
            // in OneScreen mode the call only hides both dividers.
            this.ResetSplitLinePosition(mSplitMode);
            ySplit.BackColor=xSplit.BackColor=this.mLineColor;
            this.mDragingSplitLine=false;
            this.mEnabledragSplitLine=true;
            //顯示方式 初始化
            this.mLockScreen = false;
            //初始化屏列表
            scrn1.Index = 0;
            scrn2.Index = 1;
            scrn3.Index = 2;
            scrn4.Index = 3;
            // mScreens is assigned only here, which is what lets SetDisplayScreenPostions skip any
            // layout call made before this point.
            mScreens = new PanelEx[4]{ scrn1,scrn2,scrn3,scrn4};
            scrn1.Visible = true;
            scrn2.Visible = scrn3.Visible = scrn4.Visible = false;
            //初始化顯示的屏
            mDispalyScreens=new List<PanelEx>(mScreens.Length);
            // Start state for one-screen mode: only pane 1 is shown and selected.
            mDispalyScreens.Add(scrn1);
            //初始化選中的屏 單屏時要知道他的Index
            mSelectedScreens = new List<PanelEx>(mScreens.Length);
            mSelectedScreens.Add(scrn1);
            // Lays pane 1 over the whole client area, minus the frame when it is shown.
            SetDisplayScreenPostions(mSplitMode);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The filter is application-wide, so it is added only at run time; Dispose removes it
            // again.
            if(!this.DesignMode)
            {
                Application.AddMessageFilter(this);//用來接受分屏大小拖動事件
            }
        }

        #region property

        /// <summary>
        /// 获取或设置是否显示边框
        /// </summary>
        [System.ComponentModel.Category("Custom")]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Description("获取或设置是否显示边框")]
        public bool ShowFrame {
            // Only repaints. Panes keep their positions until the next layout (resize, mode or
            // orientation change, or divider drag), even though FrameWidth now returns a different
            // value.
            set { mShowFrame = value; this.Invalidate(); }
            get { return mShowFrame; }
        }
        /// <summary>
        /// 获取或设置边框宽度
        /// </summary>
        [System.ComponentModel.Category("Custom")]
        [System.ComponentModel.DefaultValue(1)]
        [System.ComponentModel.Description("获取或设置边框宽度")]
        public int FrameWidth {
            get
            {
                // The layout code uses this getter, so when the frame is hidden the panes start at
                // 0 and reach the far edges.
                if(!mShowFrame)//如果不显示边框，返回什么值什么真的没有重要的吧，反正不会显示
                    return 0;
                else
                    return mFrameWidth;
            }
            set
            {
                // Like ShowFrame, a new width only repaints and does not move the panes.
                if(mFrameWidth!=value){
                    mFrameWidth = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// 获取屏列表
        /// </summary>
        public PanelEx[] Screens {
            // Returns the internal array itself in Index order, so callers see, and can change,
            // the same instance.
            get {
                return mScreens;
            }
        }

        /// <summary>
        /// 获取当前显示的屏列表
        /// </summary>
        public PanelEx[] DispalyScreens {
            get {
                // ToArray builds a new array on each call, so callers get a snapshot that later
                // layout changes do not alter; the panes in it are the live controls.
                return mDispalyScreens.ToArray();
            }
        }
        /// <summary>
        /// 获取当前选中的屏幕列表
        /// </summary>
        public PanelEx[] SelectedScreens {
            get {
                return mSelectedScreens.ToArray();
            }
        }

        /// <summary>
        /// 获取或设置分屏模式
        /// </summary>
        [System.ComponentModel.Category("Custom")]
        [System.ComponentModel.DefaultValue(typeof(SplitMode), "OneScreen")]
        [System.ComponentModel.Description("获取或设置分屏模式")]
        public SplitMode SplitMode {
            set
            {
                // Assigning the same value does nothing and raises no event; otherwise panes and
                // dividers are rebuilt for the new mode before SplitModeChanged fires with null
                // event args.
                if(mSplitMode != value)
                {
                    //对应分屏方式的设置
                    mSplitMode = value;
                    // RestToDefaultStatus reads mSplitMode, so the field must be updated before
                    // this call.
                    RestToDefaultStatus(value);
                    //触发事件
                    if(this.SplitModeChanged!=null)
                        this.SplitModeChanged(this,null);
                }
            }
            get { return mSplitMode; }
        }
        /// <summary>
        /// 获取或设置二分屏时分屏排列方向
        /// </summary>
        [System.ComponentModel.Category("Custom")]
        [System.ComponentModel.Description("获取或设置二分屏时分屏排列方向")]
        [System.ComponentModel.DefaultValue(typeof(Orientation), "Horizontal")]
        public Orientation TwoScreenOrientation {
            set
            {
                // The layout is rebuilt even when the control is not in TwoScreen mode; only the
                // two-screen branches read the orientation.
                if(mTwoScreenOrientation!=value)
                {
                    mTwoScreenOrientation = value;
                    // The dividers and panes are laid out again for the new orientation.
                    RestToDefaultStatus(mSplitMode);
                    this.Invalidate();
                }
            }
            get { return mTwoScreenOrientation; }
        }

        /// <summary>
        /// 允许拖动
        /// </summary>
        [System.ComponentModel.Category("Custom")]
        [System.ComponentModel.Description("获取或设置是否允许拖动分屏线")]
        [System.ComponentModel.DefaultValue(true)]
        public bool EnabledragingSplitLine {
            get { return this.mEnabledragSplitLine; }
            set { this.mEnabledragSplitLine = value; }
        }

        /// <summary>
        /// 分割线宽度
        /// </summary>
        [System.ComponentModel.DefaultValue(1)]
        [System.ComponentModel.Category("Custom")]
        [System.ComponentModel.Description("获取或设置分屏线粗细")]
        public float SplitLineWidth {
            get {
                return mPline.Width;
            }
            set {
                // The value is truncated to int for the Labels, so 1.8 gives a 1-pixel divider.
                // Only visible dividers are resized, and neither the pane layout nor the divider
                // centering is redone until the next layout.
                if(mPline.Width!=value)
                {
                    mPline.Width = value;
                    if(xSplit.Visible)
                        xSplit.Width = (int)value;
                    if(ySplit.Visible)
                        ySplit.Height = (int)value;
                }
            }
        }
        /// <summary>
        /// 单屏时是否为起绘制分屏标记
        /// </summary>
        [System.ComponentModel.Category("Custom")]
        [System.ComponentModel.Description("获取或设置单屏时是否绘制分屏标记")]
        [System.ComponentModel.DefaultValue(false)]
        public bool DrawOneScreenFlag {
            // Reads the label flag of the first selected pane in any mode; the setter changes it
            // only in OneScreen mode and otherwise ignores the value.
            get { return mSelectedScreens[0].ShowLabel; }
            set
            {
                if(mSplitMode == SplitMode.OneScreen)
                    mSelectedScreens[0].ShowLabel = value;
            }
        }
        /// <summary>
        /// 锁屏
        /// </summary>
        public bool LockScreen {
            get { return this.mLockScreen; }
            set
            {
                // The selection event fires only when the value actually changes; unlike a click,
                // this does not recolor the panes' ForeColor.
                if(mLockScreen!=value)
                {
                    mLockScreen = value;
                    // The selection is rebuilt from the current display list, so its order follows
                    // the display slots.
                    mSelectedScreens.Clear();
                    if(value)
                    {
                        foreach(PanelEx scrn in mDispalyScreens) {
                            scrn.Selected = true;
                        }
                        mSelectedScreens.AddRange(mDispalyScreens);
                    }
                    else
                    {
                        foreach(PanelEx scrn in mDispalyScreens)
                        {
                            if (scrn.Equals(mDispalyScreens[0]))
                                scrn.Selected = true;
                            else
                                scrn.Selected = false;
                        }
                        // After unlocking, the selection falls back to display slot 0, not to the
                        // pane that was selected before locking.
                        mSelectedScreens.Add(mDispalyScreens[0]);
                    }
                    //触发事件
                    if(this.SelectedSplitScreenIndexChanged!=null)
                        this.SelectedSplitScreenIndexChanged(this,null);
                }
            }
        }
        #endregion property
        #region event
        /// <summary>
        /// 分屏模式改变后发生
        /// </summary>
        [System.ComponentModel.Category("Custom")]
        [System.ComponentModel.Description("分屏模式改变后发生")]
        public event EventHandler SplitModeChanged;
        /// <summary>
        /// 选中的屏改变后发生
        /// </summary>
        [System.ComponentModel.Category("Custom")]
        [System.ComponentModel.Description("选中的屏改变后发生")]
        public event EventHandler SelectedSplitScreenIndexChanged;
        #endregion event

        #region method
        #region paint
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Painting goes to an off-screen bitmap the size of the control, which is drawn onto
            // the paint surface in one step and then disposed.
            Bitmap bmp = new Bitmap(Width,Height);

            using(Graphics g = Graphics.FromImage(bmp))
            {
                if(mDragingSplitLine)
                {

                }
                // Only the optional frame is painted here; the dividers and panes are child
                // controls that paint themselves.
                this.DrawFrameLine(g);
            }
            e.Graphics.DrawImage(bmp,0,0);
            bmp.Dispose();
            bmp = null;
        }

        private void DrawFrameLine(Graphics g)
        {
            if(mShowFrame)
            {
                // Shrinking the rectangle by the frame width keeps the frame's far edges inside
                // the client area; mFrameWidth is read directly because this branch runs only when
                // the frame is shown.
                Util.DrawFrame(g,new RectangleF(0,0,this.Width-mFrameWidth,this.Height-mFrameWidth),
                               10,mLineColor,mFrameWidth);
            }
        }
        #endregion paint

        /// <summary>
        /// 大小改变 调整分屏位置
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // In the designer a resize fully resets the layout, including which panes are visible.
            if(this.DesignMode)
            {
                this.RestToDefaultStatus(mSplitMode);
                return;
            }
            // At run time a resize puts the dividers back in the middle of the new size (a
            // divider that two-screen mode parks at the edge goes to the new edge) and relays the
            // panes, as the designer does.
            this.SuspendLayout();

            // Divider positions are recomputed from the new size, so a dragged position is lost on
            // resize. Example in four-screen mode at 400 by 300 with a 1-pixel pen and no frame:
            // xSplit.Left becomes 200 and ySplit.Top 150.
            this.ResetSplitLinePosition(mSplitMode);

            // Unlike RestToDefaultStatus, this keeps the current display list and the panes'
            // visibility.
            SetDisplayScreenPostions(mSplitMode);
            this.ResumeLayout();
        }
        /// <summary>
        /// 设置控件默认状态
        /// </summary>
        /// <param name="mode"></param>
        private void RestToDefaultStatus(SplitMode mode)
        {
            this.SuspendLayout();
            // Every pane is hidden first, so panes dropped from the display list stay hidden and
            // only the new list is shown again. The mode argument is not read; every step uses
            // mSplitMode, which is the value all callers in this class pass. The selection list is
            // left untouched.
            foreach(PanelEx scrn in mScreens)
                scrn.Visible = false;

            // The dividers must be placed before SetDisplayScreenPostions, which sizes the panes
            // from xSplit and ySplit.
            this.ResetSplitLinePosition(mSplitMode);

            this.SetDisplayScreens(mSplitMode);
            this.SetDisplayScreenPostions(mSplitMode);
            foreach(PanelEx scrn in mDispalyScreens)
                scrn.Visible = true;
            this.ResumeLayout();
        }

        /// <summary>
        /// 依据鼠标指针在某区域鼠标形状
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private Cursor GetCursor(MouseEventArgs e)
        {
            // The center zone is tested first, so where it overlaps a divider band (as Rcy2 does)
            // the reset cursor wins; OnMouseDown checks the zones in the same order.
            if(Rcc.Contains(e.Location))
            {
                return Cursors.NoMove2D;
            }
            else if(this.Rcx1.Contains(e.Location) || Rcx2.Contains(e.Location))
            {
                // Rcx1 and Rcx2 lie along the horizontal divider, so they get the up-down split
                // cursor; Rcy1 and Rcy2 lie along the vertical divider and get the left-right one.
                return Cursors.HSplit;
            }
            else if(Rcy1.Contains(e.Location) || Rcy2.Contains(e.Location))
            {
                return Cursors.VSplit;
            }
            else
            {
                return Cursors.Default;
            }
        }
        #region SplitLine control
        /// <summary>
        /// 绘制颜色
        /// </summary>
        /// <param name="label"></param>
        private void DrawPreviousSplitLineColor(Label label,int xy)
        {
            // Drawing goes straight onto the Label's window and is not kept, so the next repaint
            // of the Label shows only its BackColor again.
            Graphics g = Graphics.FromHwnd(label.Handle);
            Pen p=new Pen(Color.LightSlateGray,mPline.Width);
            p.DashStyle =  System.Drawing.Drawing2D.DashStyle.Dot;
            // xy 0 marks a vertical preview, so the pen is made as wide as the Label; xy 1 marks a
            // horizontal one, so the pen is as thick as the Label is tall. The corner-to-corner
            // line then covers the Label with a dotted pattern.
            if (xy==0)
                p.Width = label.Width;
            else if (xy==1) p.Width = label.Height;
            g.DrawLine(p,new Point(0,0),new Point(label.Width,label.Height));
            p.Dispose();p=null;
            g.Dispose();g=null;
        }

        /// <summary>
        /// 設置預置分屏線Location
        /// </summary>
        private void SetPreviousSplitLinePosition(MouseEventArgs e)
        {
            // The branch follows the cursor that OnMouseDown set from the hit zone: a press on a
            // vertical-divider band moves xSplitPre, and a press on a horizontal band moves
            // ySplitPre. Any other cursor moves nothing.
            if(this.Cursor.Equals(Cursors.VSplit))
            {
                // Centers the preview on the pointer, and the cast applies before the division:
                // with a 3-pixel pen and X at 100, Left is 100 - 1 = 99. Moves that reach here
                // through PreFilterMessage lie inside the client area.
                this.xSplitPre.Left	= e.X - (int)mPline.Width/2;
                if(xSplitPre.Height!=Height) xSplitPre.Height	= this.Height;
                xSplitPre.Visible	= true;
                this.DrawPreviousSplitLineColor(xSplitPre,0);
                return;
            }
            else if(this.Cursor.Equals(Cursors.HSplit))
            {
                ySplitPre.Top = e.Y - (int)mPline.Width/2;
                if(ySplitPre.Width!=Width) ySplitPre.Width = this.Width;
                ySplitPre.Visible	= true;
                this.DrawPreviousSplitLineColor(ySplitPre,1);
            }
        }
        /// <summary>
        /// 重置分屏线位置
        /// </summary>
        /// <param name="mode"></param>
        private void ResetSplitLinePosition(SplitMode mode)
        {
            //初始化分屏线
            xSplit.Visible = ySplit.Visible = false;
            // Both dividers were hidden just above, so OneScreen and TwoScreenAdd end with no
            // divider shown.
            switch(mode)
            {
                case SplitMode.OneScreen:
                    break;
                case SplitMode.TwoScreen:
                    // Horizontal means the panes sit side by side. Only the vertical divider is
                    // shown, centered, and ySplit is parked at the bottom edge, which moves the
                    // center hot zone there too. Example: width 278, 1-pixel pen, no frame gives
                    // Left = 139 - 0 - 0 = 139.
                    if (mTwoScreenOrientation == Orientation.Horizontal)
                    {
                        ySplit.Top = this.Height;
                        xSplit.Left = Width/2 - this.FrameWidth - (int)mPline.Width/2;
                        if(this.xSplit.Height!=Height) this.xSplit.Height = this.Height;
                        this.xSplit.Visible = true;
                    }
                    else if (mTwoScreenOrientation == Orientation.Vertical)
                    {
                        // Vertical mirrors that case: the panes are stacked, xSplit is parked at
                        // the right edge and ySplit is centered.
                        xSplit.Left = this.Width;
                        ySplit.Top = Height/2 - this.FrameWidth - (int)mPline.Width/2;
                        if(this.ySplit.Width!=Width) this.ySplit.Width = this.Width;
                        this.ySplit.Visible = true;
                    }
                    break;
                case SplitMode.FourScreen:
                    //防止xSplit跳动 需先设置预置竖线的位置
                    xSplitPre.Left = xSplit.Left = this.Width/2 - this.FrameWidth - (int)mPline.Width/2;
                    if(this.xSplit.Height!=Height) this.xSplit.Height = this.Height;
                    ySplitPre.Top = ySplit.Top = this.Height/2 - this.FrameWidth - (int)mPline.Width/2;
                    if(this.ySplit.Width!=Width) this.ySplit.Width = this.Width;

                    this.xSplit.Visible = true;
                    this.ySplit.Visible = true;
                    break;
                case SplitMode.TwoScreenAdd:
                    break;
            }
        }
        /// <summary>
        /// 依据分屏线的预置位置设置分屏线位置
        /// </summary>
        /// <param name="mode"></param>
        private void SetSplitLinePosition(SplitMode mode)
        {
            // Commits a drag: the dividers take the previews' positions and are stretched to the
            // full control size; their visibility is not changed here.
            switch(mode)
            {
                    case SplitMode.OneScreen:
                    break;
                    case SplitMode.TwoScreen:
                    // In two-screen mode only the shown divider is copied, so the parked one stays
                    // at the edge.
                    if (mTwoScreenOrientation == Orientation.Horizontal)
                    {
                        xSplit.Left = xSplitPre.Left;
                                                if(this.xSplit.Height!=Height) this.xSplit.Height = this.Height;
                    }
                    else if (mTwoScreenOrientation == Orientation.Vertical)
                    {
                        ySplit.Top = ySplitPre.Top;
                                              if(this.ySplit.Width!=Width) this.ySplit.Width = this.Width;

                    }
                    break;
                    case SplitMode.FourScreen:

                    xSplit.Left = xSplitPre.Left;
                    if(this.xSplit.Height!=Height) this.xSplit.Height = this.Height;

                    ySplit.Top = ySplitPre.Top;
                    if(this.ySplit.Width!=Width) this.ySplit.Width = this.Width;
                    break;
                    case SplitMode.TwoScreenAdd:
                    break;
            }
        }

        private void SetSplitLineVisble(SplitMode mode)
        {
            switch(mode)
            {
                    case SplitMode.OneScreen:
                    break;
                    case SplitMode.TwoScreen:
                    if (mTwoScreenOrientation == Orientation.Horizontal)
                    {
                        ySplit.Top = ySplitPre.Top;
                                             if(this.ySplit.Width!=Width) this.ySplit.Width = this.Width;

                    }
                    else if (mTwoScreenOrientation == Orientation.Vertical)
                    {
                        xSplit.Left = xSplitPre.Left;
                                                if(this.xSplit.Height!=Height) this.xSplit.Height = this.Height;
                    }
                    break;
                    case SplitMode.FourScreen:

                    xSplit.Left = xSplitPre.Left;
                                        if(this.xSplit.Height!=Height) this.xSplit.Height = this.Height;

                    ySplit.Top = ySplitPre.Top;
                                        if(this.ySplit.Width!=Width) this.ySplit.Width = this.Width;
                    break;
                    case SplitMode.TwoScreenAdd:
                    break;
            }
        }
        #endregion //SplitLine control

        /// <summary>
        /// 设置显示的屏列表
        /// </summary>
        private void SetDisplayScreens(SplitMode mode)
        {
            // The list is rebuilt in layout-slot order, which SetDisplayScreenPostions depends on.
            this.mDispalyScreens.Clear();
            switch(mode)
            {
                case SplitMode.OneScreen:
                    // Unlocked, OneScreen shows the first selected pane: after clicking pane ③ in
                    // four-screen mode and then switching to OneScreen, ③ fills the control.
                    // Locked, it shows pane ① from mScreens.
                    if(mLockScreen)
                        mDispalyScreens.Add(mScreens[0]);
                    else
                        mDispalyScreens.Add(mSelectedScreens[0]);
                    break;
                // Two-screen mode always uses panes ① and ②, whatever is selected.
                case SplitMode.TwoScreen:
                    PanelEx w = null;
                    PanelEx h = null;
                    w = this.mScreens[0];
                    h = this.mScreens[1];
                    mDispalyScreens.Add(w);
                    mDispalyScreens.Add(h);
                    break;
                case SplitMode.FourScreen:
                    foreach(PanelEx scrn in mScreens)
                    {
                        mDispalyScreens.Add(scrn);
                    }
                    break;
                // TwoScreenAdd leaves the display list empty.
                case SplitMode.TwoScreenAdd:
                    break;
            }
        }

        /// <summary>
        /// 设置分屏显示位置
        /// </summary>
        private void SetScreenPostion(PanelEx scrn,int x,int y,int w,int h)
        {
            scrn.Location = new Point(x,y) ;
            scrn.Size = new Size(w,h);
        }

        /// <summary>
        /// 设置显示的屏的位置
        /// </summary>
        private void SetDisplayScreenPostions(SplitMode mode)
        {
            // Returns early when it is called before InitMember has built mScreens.
            if(mScreens==null) return;
            int screenX = 0,screenY= 0,screenWidth = 0,screenHeight = 0;
            switch(mode)
            {
                case SplitMode.OneScreen:
                    // Example at 278 by 250 with a 2-pixel frame shown: the pane is placed at
                    // (2,2) with a size of 274 by 246.
                    screenX = screenY = this.FrameWidth;
                    screenWidth = this.Width - this.FrameWidth*2;
                    screenHeight = this.Height - this.FrameWidth*2;
                    // Each pane's label goes to the corner nearest the divider crossing, or to the
                    // bottom-right corner when there is a single pane.
                    this.mDispalyScreens[0].LabelLocation = AnchorStyles.Bottom | AnchorStyles.Right;

                    SetScreenPostion(this.mDispalyScreens[0],screenX,screenY,screenWidth,screenHeight);
                    break;
                case SplitMode.TwoScreen:
                    if (mTwoScreenOrientation == Orientation.Horizontal)
                    {
                        screenX = screenY = this.FrameWidth;
                        // The left pane ends where xSplit begins and the right pane starts at
                        // xSplit.Right, so the gap between them is the Label's own width, not the
                        // pen width. Example: a 2-pixel xSplit at Left 139 with no frame and a
                        // control width of 278 gives a left pane 139 wide and a right pane from
                        // 141 that is 137 wide.
                        screenWidth = this.xSplit.Left -FrameWidth;
                        // This equals Height minus twice the frame width, because screenY is the
                        // frame width.
                        screenHeight = this.Height - FrameWidth- screenY;

                        this.mDispalyScreens[0].LabelLocation = AnchorStyles.Bottom | AnchorStyles.Right;

                        SetScreenPostion(this.mDispalyScreens[0],screenX,screenY,screenWidth,screenHeight);

                        screenX = this.xSplit.Right;
                        screenWidth = this.Width - FrameWidth- screenX;

                        this.mDispalyScreens[1].LabelLocation = AnchorStyles.Bottom | AnchorStyles.Left;

                        SetScreenPostion(this.mDispalyScreens[1],screenX,screenY,screenWidth,screenHeight);
                    }
                    else if (mTwoScreenOrientation == Orientation.Vertical)
                    {
                        // Stacked panes: the upper pane ends at ySplit.Top and the lower one
                        // starts at ySplit.Bottom, and both span the full width inside the frame.
                        screenX = screenY = FrameWidth;
                        screenWidth = this.Width - FrameWidth- screenX;
                        screenHeight = this.ySplit.Top -FrameWidth;

                        this.mDispalyScreens[0].LabelLocation = AnchorStyles.Bottom | AnchorStyles.Right;

                        SetScreenPostion(this.mDispalyScreens[0],screenX,screenY,screenWidth,screenHeight);

                        screenY = this.ySplit.Bottom;
                        screenHeight = this.Height - FrameWidth- screenY;

                        this.mDispalyScreens[1].LabelLocation = AnchorStyles.Top | AnchorStyles.Right;

                        SetScreenPostion(this.mDispalyScreens[1],screenX,screenY,screenWidth,screenHeight);
                    }
                    break;
                case SplitMode.FourScreen:
                    // The four quadrants are bounded by the frame and the two dividers: the left
                    // column reaches up to xSplit.Left, the right column starts at xSplit.Right,
                    // the top row reaches up to ySplit.Top and the bottom row starts at
                    // ySplit.Bottom.
                    screenX = screenY = FrameWidth;
                    screenWidth = this.xSplit.Left -screenX;
                    screenHeight = this.ySplit.Top -screenY;

                    this.mDispalyScreens[0].LabelLocation = AnchorStyles.Bottom | AnchorStyles.Right;

                    SetScreenPostion(this.mDispalyScreens[0],screenX,screenY,screenWidth,screenHeight);

                    screenX = this.xSplit.Right;
                    screenWidth = this.Width - FrameWidth- screenX;

                    this.mDispalyScreens[1].LabelLocation = AnchorStyles.Bottom | AnchorStyles.Left;

                    SetScreenPostion(this.mDispalyScreens[1],screenX,screenY,screenWidth,screenHeight);

                    screenX = FrameWidth;
                    screenY = ySplit.Bottom;
                    screenWidth = this.xSplit.Left -screenX;
                    screenHeight = this.Height - FrameWidth- screenY;

                    this.mDispalyScreens[2].LabelLocation = AnchorStyles.Top | AnchorStyles.Right;

                    SetScreenPostion(this.mDispalyScreens[2],screenX,screenY,screenWidth,screenHeight);

                    screenX = this.xSplit.Right;
                    screenY = this.ySplit.Bottom;
                    screenWidth = this.Width - FrameWidth- screenX;
                    screenHeight = this.Height - FrameWidth- screenY;

                    this.mDispalyScreens[3].LabelLocation = AnchorStyles.Top | AnchorStyles.Left;

                    SetScreenPostion(this.mDispalyScreens[3],screenX,screenY,screenWidth,screenHeight);
                    break;
                case SplitMode.TwoScreenAdd:
                    break;
            }

        }

        /// <summary>
        /// 设置分屏样式
        /// </summary>
        /// <param name="mode"></param>
        private void SetSplitMode(SplitMode mode)
        {
            //防止闪烁
            this.Invalidate();
            //布局-准备
            if (!this.DesignMode) this.SuspendLayout();

            //布局-恢复
            if (!this.DesignMode) this.ResumeLayout();
        }

        #region IMessageFilter 成员
        /// <summary>
        /// 判断指定的子窗口hwndChild是否为此控件的子窗口
        /// </summary>
        /// <param name="hwndChild"></param>
        /// <returns></returns>
        private bool IsChildWindow(IntPtr hwndChild)
        {
            // Only direct children match, so messages for controls nested inside a pane are left
            // to normal dispatch. Reading Handle creates a child's window handle if it does not
            // have one yet.
            foreach (Control c in Controls)
            {
                if (c.Handle.Equals(hwndChild))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 判断是否是某个父窗口的直接子窗口
        /// </summary>
        /// <param name="hwndParent">父窗口句柄</param>
        /// <param name="hwndChild">直接子窗口句柄</param>
        /// <returns></returns>
        private bool IsChildWindow(IntPtr hwndParent,IntPtr hwndChild)
        {
            if(Win32.FindWindowEx(hwndParent, IntPtr.Zero, null, null).Equals(hwndChild))
                return true;
            return false;
        }
        /// <summary>
        /// 消息处理-处理分屏显示区域鼠标拖动分屏显示位置
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public virtual bool PreFilterMessage(ref Message m)
        {
            //设计模式下不过滤
            if(this.DesignMode) return false;
            //参数检测
            if(m.HWnd == IntPtr.Zero) return false;
            //如果本窗体和调用子窗体都不是本控件句柄 或 是子窗体 返回
            if(!this.Handle.Equals(m.HWnd) && !this.IsChildWindow(m.HWnd)) return false;
            //参数检测
            Point pt = MousePosition;
            // The position comes from the current cursor, not from the message, and is converted
            // to client coordinates; a point outside ClientRectangle is left to normal dispatch.
            pt = this.PointToClient(pt);
            if(!this.ClientRectangle.Contains(pt)) return false;

            //Action
            switch(m.Msg)
            {
                // Returning true consumes the message, so a left press on a pane reaches this
                // control's OnMouseDown instead of the pane itself.
                case Const.WM_LBUTTONDOWN:
                    this.OnMouseDown(new MouseEventArgs(MouseButtons.Left,0,pt.X,pt.Y,0));
                    return true;
                case Const.WM_MOUSEMOVE:
                    // wParam carries the key and button state. Only a move with no buttons held,
                    // or with just the left one, is taken; moves with Shift, Ctrl or another
                    // button held pass through normally.
                    if((int)m.WParam!=Const.MK_LBUTTON && (int)m.WParam!=0) return false;
                    MouseButtons mb = MouseButtons.None;
                    if((int)m.WParam==Const.MK_LBUTTON)
                        mb = MouseButtons.Left;
                    this.OnMouseMove(new MouseEventArgs(mb,0,pt.X,pt.Y,0));
                    return true;
                // A release is consumed as well; OnMouseUp acts on it only while a divider drag is
                // in progress.
                case Const.WM_LBUTTONUP:
                    this.OnMouseUp(new MouseEventArgs(MouseButtons.Left,0,pt.X,pt.Y,0));
                    return true;
            }
            return false;
        }
        #endregion IMessageFilter 成员
        #endregion method


        #region screenEx 加强板事件
        /// <summary>
        /// 鼠标按下 拖分屏线、分屏切换
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            // One-screen and TwoScreenAdd modes have no divider to drag and no other pane to pick,
            // so presses in those modes are ignored.
            if(this.SplitMode==SplitMode.OneScreen || this.SplitMode==SplitMode.TwoScreenAdd) return;
            // Turning EnabledragingSplitLine off, which is checked next, also disables the
            // center-reset click and click selection, because both come after that check.
            if(e.Button!=MouseButtons.Left) return;
            //位置测试
            if (!EnabledragingSplitLine) return;
            //恢复默认
            if(this.Rcc.Contains(e.Location))
            {
                // A press on the divider crossing puts the dividers back in the middle and lays
                // out the panes again for the current mode.
                RestToDefaultStatus(this.mSplitMode);
            }
            else if(Rcx1.Contains(e.Location)||Rcx2.Contains(e.Location)||
                    Rcy1.Contains(e.Location)||Rcy2.Contains(e.Location))
            {
                // 正在拖动分屏条标志置真
                mDragingSplitLine=true;
                mPreMs = e.Location;
                //避免拖动的时候鼠标光标有时显示的移动光标
                this.Cursor = GetCursor(e);
                //置于顶层
                xSplitPre.BringToFront();ySplitPre.BringToFront();
                // SetPreviousSplitLinePosition branches on the cursor just set, so that assignment
                // has to come first; bringing the previews to the front keeps them above the panes
                // and dividers while they move.
                SetPreviousSplitLinePosition(e);
            }
            else
            {
                mDragingSplitLine=false;
                // 非锁屏状态下 点击即可设置为当前屏 注：不由切换按钮切换
                if(!mLockScreen)
                {
                    // Selection is rebuilt from the click point. A click that falls on no pane (the
                    // frame or a gap) keeps the selection, so the list is never empty. The event
                    // fires even if the selection did not change.
                    if(!mDispalyScreens.Exists(s => s.Bounds.Contains(e.Location))) return;
                    // The selection is rebuilt from scratch: each pane whose bounds hold the click
                    // is selected and turns red, and every other shown pane turns yellow.
                    mSelectedScreens.Clear();
                    for(int i = 0;i<mDispalyScreens.Count;i++)
                    {
                        Rectangle rc = new Rectangle(
                            mDispalyScreens[i].Location,mDispalyScreens[i].Size);
                        // This rectangle is the same as the Bounds used in the Exists check above,
                        // so at least one pane ends up selected.
                        mDispalyScreens[i].Selected = rc.Contains(e.Location);
                        if(mDispalyScreens[i].Selected)
                        {
                            mDispalyScreens[i].ForeColor=Color.Red;
                            mSelectedScreens.Add(mDispalyScreens[i]);
                        }
                        else
                        {
                            mDispalyScreens[i].ForeColor=Color.Yellow;
                        }
                    }
                    if(this.SelectedSplitScreenIndexChanged!=null)
                        this.SelectedSplitScreenIndexChanged(this,null);
                }
            }
        }

        /// <summary>
        /// 鼠标移动 显示鼠标样式
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            if(this.SplitMode==SplitMode.OneScreen || this.SplitMode==SplitMode.TwoScreenAdd) return;
            // With no drag in progress, hovering only updates the cursor for the hit zone under
            // the pointer.
            if(!mDragingSplitLine)
            {
                this.Cursor = GetCursor(e);
            }
            else
            {
                // During a drag only the preview follows the pointer; the real divider and the
                // panes move on mouse up.
                this.SetPreviousSplitLinePosition(e);
            }
        }

        /// <summary>
        /// 鼠标弹起
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            // No mode check is needed here, because only OnMouseDown sets mDragingSplitLine, and
            // only after its own mode check.
            if(e.Button==MouseButtons.Left && mDragingSplitLine)
            {
                mDragingSplitLine=false;
                xSplitPre.Visible= ySplitPre.Visible = false;
                this.SuspendLayout();
                // The dividers take the previews' positions before the panes are sized, because
                // the pane layout reads xSplit and ySplit.
                SetSplitLinePosition(mSplitMode);
                SetDisplayScreenPostions(mSplitMode);
                this.ResumeLayout();
            }
        }
        #endregion //screenEx 加强板事件
        #region property
        public Rectangle Rcc { get{
                // Center hot zone: a pen-width square at the crossing of xSplit.Left and
                // ySplit.Top, grown by 6 pixels on each side. Example: a 1-pixel pen with the
                // crossing at (139,125) gives a 13 by 13 square starting at (133,119).
                Rectangle rc=new Rectangle(xSplit.Left,ySplit.Top,(int)mPline.Width,(int)mPline.Width);
                rc.Inflate(6,6);
                return rc;
            }
        }
        public Rectangle Rcx1 { get{
                // Left band along the horizontal divider, from its Left up to the center zone,
                // grown 3 pixels above and below; with a 1-pixel pen it is 7 pixels tall.
                int h=3;
                Rectangle rc=new Rectangle(ySplit.Left,ySplit.Top,Rcc.Left ,
                                           (int)mPline.Width);
                rc.Inflate(0,h);
                return rc;
            }
        }
        public Rectangle Rcx2 { get{
                int h=3;
                // Right band along the horizontal divider, from the center zone to the control's
                // right edge.
                Rectangle rc=new Rectangle(Rcc.Right,ySplit.Top,this.Width-Rcc.Right,
                                           (int)mPline.Width);
                rc.Inflate(0,h);
                return rc;
            }
        }
        public Rectangle Rcy1 { get{
                int w=3;
                // Upper band along the vertical divider, from its Top down to the center zone,
                // grown 3 pixels to the left and right.
                Rectangle rc=new Rectangle(xSplit.Left,xSplit.Top,(int)mPline.Width,
                                           Rcc.Top);
                rc.Inflate(w,0);
                return rc;
            }
        }
        public Rectangle Rcy2 { get{
                int w=3;
                // Lower band; it starts at ySplit.Top and so overlaps the center zone, which every
                // caller tests first.
                Rectangle rc=new Rectangle(xSplit.Left,ySplit.Top,(int)mPline.Width,
                                           this.Height-Rcc.Bottom);
                rc.Inflate(w,0);
                return rc;
            }
        }
        #endregion //property

        #region designer
        /// <summary>
        /// The message filter is removed whenever disposing is true, whether or not components is
        /// set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The application-wide filter added in OnLoad goes with the control.
            if (disposing) Application.RemoveMessageFilter(this);
            if (disposing && components != null)
            {
                if (mPline != null)
                {
                    mPline.Dispose();
                    mPline = null;
                }
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Most of the sizes, positions, colors and zero Index values set here are
        /// replaced by InitMember and the first layout. Controls added first sit highest in the
        /// z-order, so the divider Labels lie above the panes.
        /// </summary>
        private void InitializeComponent()
        {
            this.ySplit = new Label();
            this.xSplit = new Label();
            this.ySplitPre = new Label();
            this.xSplitPre = new Label();
            this.scrn4 = new PanelEx();
            this.scrn3 = new PanelEx();
            this.scrn2 = new PanelEx();
            this.scrn1 = new PanelEx();
            this.SuspendLayout();
            //
            // ySplit
            //
            this.ySplit.BackColor = Color.Yellow;
            this.ySplit.Location = new Point(0, 119);
            this.ySplit.Name = "ySplit";
            this.ySplit.Size = new Size(254, 2);
            this.ySplit.TabIndex = 1;
            //
            // xSplit
            //
            this.xSplit.BackColor = Color.Yellow;
            this.xSplit.Location = new Point(138, 0);
            this.xSplit.Name = "xSplit";
            this.xSplit.Size = new Size(2, 228);
            this.xSplit.TabIndex = 1;
            //
            // ySplitPre
            //
            this.ySplitPre.BackColor = Color.Yellow;
            this.ySplitPre.Location = new Point(0, 234);
            this.ySplitPre.Name = "ySplitPre";
            this.ySplitPre.Size = new Size(254, 2);
            this.ySplitPre.TabIndex = 1;
            //
            // xSplitPre
            //
            this.xSplitPre.BackColor = Color.Yellow;
            this.xSplitPre.Location = new Point(260, 0);
            this.xSplitPre.Name = "xSplitPre";
            this.xSplitPre.Size = new Size(2, 228);
            this.xSplitPre.TabIndex = 1;
            //
            // scrn4
            //
            this.scrn4.BackColor = Color.Chocolate;
            this.scrn4.BoarderStyle = AnchorStyles.None;
            this.scrn4.Index = 0;
            this.scrn4.LabelLocation = AnchorStyles.Bottom | AnchorStyles.Right;
            this.scrn4.LableText = "④";
            this.scrn4.Location = new Point(146, 131);
            this.scrn4.Name = "scrn4";
            this.scrn4.ShowLabel = true;
            this.scrn4.Size = new Size(102, 97);
            this.scrn4.TabIndex = 0;
            //
            // scrn3
            //
            this.scrn3.BackColor = Color.Tomato;
            this.scrn3.BoarderStyle = AnchorStyles.None;
            this.scrn3.Index = 0;
            this.scrn3.LabelLocation = AnchorStyles.Bottom | AnchorStyles.Right;
            this.scrn3.LableText = "③";
            this.scrn3.Location = new Point(29, 131);
            this.scrn3.Name = "scrn3";
            this.scrn3.ShowLabel = true;
            this.scrn3.Size = new Size(102, 97);
            this.scrn3.TabIndex = 0;
            //
            // scrn2
            //
            this.scrn2.BackColor = Color.FromArgb(64, 64, 64);
            this.scrn2.BoarderStyle = AnchorStyles.None;
            this.scrn2.Index = 0;
            this.scrn2.LabelLocation = AnchorStyles.Bottom | AnchorStyles.Right;
            this.scrn2.LableText = "②";
            this.scrn2.Location = new Point(146, 19);
            this.scrn2.Name = "scrn2";
            this.scrn2.ShowLabel = true;
            this.scrn2.Size = new Size(102, 97);
            this.scrn2.TabIndex = 0;
            //
            // scrn1
            //
            this.scrn1.BackColor = Color.FromArgb(64, 64, 64);
            this.scrn1.BoarderStyle = AnchorStyles.None;
            this.scrn1.Index = 0;
            this.scrn1.LabelLocation = AnchorStyles.Bottom | AnchorStyles.Right;
            this.scrn1.LableText = "①";
            this.scrn1.Location = new Point(29, 19);
            this.scrn1.Name = "scrn1";
            this.scrn1.ShowLabel = true;
            this.scrn1.Size = new Size(102, 97);
            this.scrn1.TabIndex = 0;
            //
            // ScreenPanelEx
            //
            this.BackColor = Color.Black;
            this.Controls.Add(this.xSplit);
            this.Controls.Add(this.xSplitPre);
            this.Controls.Add(this.ySplitPre);
            this.Controls.Add(this.ySplit);
            this.Controls.Add(this.scrn4);
            this.Controls.Add(this.scrn3);
            this.Controls.Add(this.scrn2);
            this.Controls.Add(this.scrn1);
            this.Name = "ScreenPanelEx";
            this.Size = new Size(278, 250);
            this.ResumeLayout(false);
        }
        #endregion designer
    }
}
