using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 图片按钮: 按状态 (默认/悬停/选中/禁用) 画对应的图片, 鼠标停留时以 Text 作提示.
    /// 每次单击切换 Selected, 在 Click 事件之前, 所以处理程序读到的是新状态.
    /// </summary>
    [DefaultEvent("Click")]
    public class TipButton : Control
    {
        Image imageDefault;
        Image imageOver;
        Image imageSelect;
        Image imageDisable;
        bool selected;
        bool over;
        bool down;
        ToolTip tip;

        public TipButton()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            // 像按钮一样, 快速连点时每一下都是 Click (都切换 Selected)
            this.SetStyle(ControlStyles.StandardDoubleClick, false);
            tip = new ToolTip();
        }

        #region 属性
        [Category("Custom"), Description("默认图片")]
        public Image ImageDefault
        {
            get { return imageDefault; }
            set { imageDefault = value; Invalidate(); }
        }

        [Category("Custom"), Description("鼠标悬停时的图片")]
        public Image ImageOver
        {
            get { return imageOver; }
            set { imageOver = value; Invalidate(); }
        }

        [Category("Custom"), Description("选中或按下时的图片")]
        public Image ImageSelect
        {
            get { return imageSelect; }
            set { imageSelect = value; Invalidate(); }
        }

        [Category("Custom"), Description("禁用时的图片")]
        public Image ImageDisable
        {
            get { return imageDisable; }
            set { imageDisable = value; Invalidate(); }
        }

        [Category("Custom"), Description("是否选中"), DefaultValue(false)]
        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected != value)
                {
                    selected = value;
                    Invalidate();
                }
            }
        }

        /// <summary>鼠标是否在按钮上</summary>
        protected bool IsOver { get { return over; } }

        /// <summary>是否按下 (左键未松开)</summary>
        protected bool IsDown { get { return down; } }

        /// <summary>
        /// 当前状态要画的图片; 缺少某状态的图片时用 ImageDefault.
        /// 顺序: 禁用, 选中或按下, 悬停, 默认.
        /// </summary>
        internal Image CurrentImage
        {
            get
            {
                Image img = null;
                if (!Enabled)
                    img = imageDisable;
                else if (selected || down)
                    img = imageSelect;
                else if (over)
                    img = imageOver;
                return img ?? imageDefault;
            }
        }
        #endregion

        #region 绘制
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            Image img = CurrentImage;
            if (img != null)
            {
                DrawImageZoom(e.Graphics, img, ClientRectangle);
            }
            else
            {
                // 没有图片时画文字与圆角边框, 选中/悬停用公用颜色
                Color c = !Enabled ? Util.DisableColor : (selected || down) ? Util.SelectDownColor : over ? Util.OverColor : ForeColor;
                Rectangle fr = new Rectangle(0, 0, Width - 1, Height - 1);
                if (selected || down)
                {
                    using (SolidBrush b = new SolidBrush(Color.FromArgb(64, c)))
                        Util.FillRectangle(e.Graphics, fr, 4f, b);
                }
                Util.DrawFrame(e.Graphics, fr, 4f, c, 1f);
                TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : Util.DisableColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }

        /// <summary>按比例缩放图片画在矩形中央</summary>
        protected static void DrawImageZoom(Graphics g, Image img, Rectangle r)
        {
            if (r.Width <= 0 || r.Height <= 0 || img.Width <= 0 || img.Height <= 0) return;
            float scale = Math.Min(r.Width * 1f / img.Width, r.Height * 1f / img.Height);
            float w = img.Width * scale;
            float h = img.Height * scale;
            g.DrawImage(img, r.X + (r.Width - w) / 2f, r.Y + (r.Height - h) / 2f, w, h);
        }
        #endregion

        #region 鼠标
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
            down = false;
            if (tip != null) tip.Hide(this);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            down = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            down = false;
            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            Selected = !Selected;
            base.OnClick(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // 提示跟随文字 (语言切换时); 空文字不提示
            if (tip != null) tip.SetToolTip(this, Text);
            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && tip != null)
            {
                tip.Dispose();
                tip = null;
            }
            base.Dispose(disposing);
        }
    }
}
