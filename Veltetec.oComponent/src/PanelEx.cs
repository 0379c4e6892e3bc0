/*
 * A user control panel that can draw gray lines along any chosen mix of its edges and carries a
 * small number badge, the label built in the designer part as a hidden yellow "①" in the
 * bottom-right corner. The Designer attribute lets other controls be dropped into it at design
 * time, and each child added afterwards is pushed behind the badge. Most badge settings are
 * forwarded straight to the label: text, fore color, visibility, position and an 18 point copy of
 * the panel font. ShowLabel and Selected share the label's color, so the order they are set in
 * decides whether it ends up red or yellow.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;
namespace Veltetec.oComponent
{
    [Designer("System.Windows.Forms.Design.ParentControlDesigner,   System.Design ")]
    public partial class PanelEx : UserControl
    {
        public PanelEx()
        {
            InitializeComponent();

            // Allows BackColor to take a transparent value, which the control otherwise rejects.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor   , true);
            this.DoubleBuffered = true;
            // The control paints itself, background erasing is folded into WM_PAINT, and drawing
            // goes through an off-screen buffer to cut flicker.
            this.SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |  
                                   ControlStyles.OptimizedDoubleBuffer ,true);    
            // Runs after InitializeComponent and starts with no frame edges, so nothing is drawn
            // until BoarderStyle is set.
            InitMember();
        }
        #region 变量
        AnchorStyles boarderStyle;
        bool selected;
        int br;



        #endregion

        /// <summary>
        /// 初始化数据成员
        /// </summary>
        void InitMember()
        {
            boarderStyle = AnchorStyles.None;
            selected = false;
        }
        /// <summary>
        /// Each edge flag is tested on its own, so any combination draws. Right and bottom lines
        /// sit at Width-1 and Height-1 because pixels run from 0 to Width-1; on the 216 wide
        /// designer size the right line is at x=215.
        /// </summary>
        void DrawFrame(Graphics g)
        {
            Pen pen = new Pen(Color.Gray);
            if ((boarderStyle & AnchorStyles.Left) == AnchorStyles.Left)
            {
                g.DrawLine(pen, 0 , 0 , 0 , this.Height);
            }
            if ((boarderStyle & AnchorStyles.Top) == AnchorStyles.Top)
            {
                g.DrawLine(pen, 0 , 0, this.Width , 0);
            }
            if ((boarderStyle & AnchorStyles.Right) == AnchorStyles.Right)
            {
                g.DrawLine(pen , this.Width -1, 0, this.Width -1, this.Height-1);
            }
            if ((boarderStyle & AnchorStyles.Bottom) == AnchorStyles.Bottom)
            {
                g.DrawLine(pen , 0, this.Height -1, this.Width-1, this.Height-1);
            }
            pen.Dispose();
            pen = null;

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Base painting and Paint handlers run first, so the frame is drawn over them.
            base.OnPaint(e);
            DrawFrame(e.Graphics);
        }
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // Keeps the badge above each child control added later, which would otherwise cover it
            // in the z-order.
            label1.BringToFront();
        } 

        #region 设计器属性
        /// <summary>
        /// 获取或设置是否显示序号标签
        /// </summary>
        [Category("Custom")]
        [Description("获取或设置是否显示序号标签")]
        [DefaultValue(false)]
        public bool ShowLabel
        {
            get { return label1.Visible; }
            set 
            {
                // Showing the badge resets it to yellow, dropping any red from Selected or a
                // custom ForeColor; hiding leaves the color as it is.
                if (value == true)
                {
                    label1.ForeColor = Color.Yellow;
                }
                label1.Visible = value; 
            }
        }
        /// <summary>
        /// 获取或设置绘制边框的边
        /// </summary>
        [Description("获取或设置绘制边框的边")]
        [DefaultValue(typeof(AnchorStyles),"AnchorStyles.Bottom | AnchorStyles.Right")]
        [Category("Custom")]
        public AnchorStyles BoarderStyle
        {
           
            get { return boarderStyle; }
            set 
            {
                // Repaints only on a real change; Invalidate leads to OnPaint and so to DrawFrame.
                if (boarderStyle != value)
                {
                    boarderStyle = value ;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// 获取或设置字体
        /// </summary>
        public override Font Font
        {
           
            get { return base.Font; }
            set 
            {
                base.Font = value;
                // The label keeps the new font's name and style but always at 18 points, while the
                // panel gets the font unchanged; setting Arial 9 bold gives the label Arial 18
                // bold.
                value = new Font(base.Font.Name,18.0f,base.Font.Style);
                label1.Font = value;//设置标签的字体
            }
        }
        /// <summary>
        ///  获取或设置序号标签的显示位置
        /// </summary>
        [Description("获取或设置序号标签的显示位置")]
        [DefaultValue(typeof(AnchorStyles),"None")]
        [Category("Custom")]
        public AnchorStyles LabelLocation
        {
            get { return label1.Anchor; }
            set 
            {
                // Any value other than the four corner pairs, such as None or a single edge,
                // leaves x and y at 0, so the label goes to the top-left while Anchor still takes
                // that value.
                int x  = 0;
                int y = 0;
                switch(value)
                {
                    case AnchorStyles.Bottom | AnchorStyles.Right:
                    {
                        // Uses the current sizes; with a 216x226 panel and a 34x24 label this
                        // gives (182, 202).
                        x = this.Width -label1.Width;
                        y = this.Height - label1.Height;
                    }
                    break;
                    case AnchorStyles.Left | AnchorStyles.Top:
                    {
                        x = 0;
                        y = 0;
                    }
                    break;
                    case AnchorStyles.Top | AnchorStyles.Right:
                    {
                        x = this.Width -label1.Width;
                        y = 0;
                    }
                    break;
                    case AnchorStyles.Left | AnchorStyles.Bottom:
                    {
                        x = 0;
                        y = this.Height - label1.Height;
                    }
                    break;
                }
                label1.Location = new Point(x ,y);
                // Once placed, the anchor keeps the label at the chosen corner when the panel
                // resizes.
                label1.Anchor = value;
            }
        }

        /// <summary>
        /// 获取或设置控件的Text属性，实际是获取或设置标签的Text
        /// </summary>
        [Description("获取或设置控件的Text属性，实际是获取或设置标签的Text")]
        [Category("Custom")]
        [DefaultValue(typeof(AnchorStyles), "①")]
        [Browsable(true)]
        public string LableText
        {
            get { return label1.Text; }
            set { label1.Text =  value; }
        }
        /// <summary>
        /// 获取或设置控件的ForeColor属性，实际是获取或设置标签的ForeColor
        /// </summary>
        [Description("获取或设置控件的ForeColor属性，实际是获取或设置标签的ForeColor")]
        [Category("Custom")]
        public override Color ForeColor
        {
            // The panel's own ForeColor is not stored; ShowLabel and Selected can overwrite this
            // color.
            get { return label1.ForeColor; }
            set { label1.ForeColor = value; }
        }

        /// <summary>
        /// 获取或设置是否选中
        /// </summary>
        [Category("Custom")]
        [Description("获取或设置控件的ForeColor属性，实际是获取或设置标签的ForeColor")]
        [DefaultValue(false)]
        public bool Selected
        {
            get { return selected; }
            set 
            {
                // While the badge is shown it is red when selected and yellow when not.
                if (selected != value)
                {
                    // A hidden badge keeps its color when selection changes, and showing it later
                    // turns it yellow even if selected.
                    selected = value;
                    if (this.ShowLabel == true)
                    {
                        label1.ForeColor = value ? Color.Red : Color.Yellow;
                    }
                }
            }
        }
        public int Index { get => br; set => br = value; }
        #endregion
    }
}
