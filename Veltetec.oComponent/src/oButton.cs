using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 工具栏按钮: 在 TipButton 的基础上画底色 (选中/未选中两色) 与边框,
    /// 图片按 isImage_size 画, isImage_Center 为 false 时图片靠左、文字在右.
    /// </summary>
    public class oButton : TipButton
    {
        bool imageCenter = true;
        Size imageSize = Size.Empty;
        Color selectColor = Color.Empty;
        Color noSelectColor = Color.Empty;
        Color borderColor = Color.Empty;

        #region 属性
        [Category("Custom"), Description("图片是否居中 (否则靠左, 文字在右)"), DefaultValue(true)]
        public bool isImage_Center
        {
            get { return imageCenter; }
            set { imageCenter = value; Invalidate(); }
        }

        [Category("Custom"), Description("图片大小; 空则按比例充满按钮")]
        public Size isImage_size
        {
            get { return imageSize; }
            set { imageSize = value; Invalidate(); }
        }

        [Category("Custom"), Description("选中、按下或悬停时的底色")]
        public Color isSelect_Color
        {
            get { return selectColor; }
            set { selectColor = value; Invalidate(); }
        }

        [Category("Custom"), Description("未选中时的底色")]
        public Color isNo_Select_Color
        {
            get { return noSelectColor; }
            set { noSelectColor = value; Invalidate(); }
        }

        [Category("Custom"), Description("边框颜色; 空则不画边框")]
        public Color is_biangguan_Color
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        /// <summary>当前底色: 选中/按下/悬停用 isSelect_Color, 否则 isNo_Select_Color</summary>
        internal Color CurrentBackColor
        {
            get { return (Selected || IsDown || IsOver) && Enabled ? selectColor : noSelectColor; }
        }

        /// <summary>图片的位置</summary>
        internal Rectangle ImageRectangle
        {
            get
            {
                Size sz = imageSize.IsEmpty ? new Size(Math.Min(Width, Height), Math.Min(Width, Height)) : imageSize;
                int y = (Height - sz.Height) / 2;
                int x = imageCenter ? (Width - sz.Width) / 2 : y;
                return new Rectangle(new Point(Math.Max(0, x), y), sz);
            }
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            Color back = CurrentBackColor;
            if (!back.IsEmpty)
            {
                using (SolidBrush b = new SolidBrush(back))
                    g.FillRectangle(b, ClientRectangle);
            }
            if (!borderColor.IsEmpty)
                Util.DrawFrame(g, new RectangleF(0, 0, Width - 1, Height - 1), 2f, Enabled ? borderColor : Util.DisableColor, 1f);

            Rectangle ir = ImageRectangle;
            Image img = CurrentImage;
            if (img != null)
                DrawImageZoom(g, img, ir);

            // 图片靠左时文字画在图片右边
            if (!imageCenter && !string.IsNullOrEmpty(Text))
            {
                Rectangle tr = Rectangle.FromLTRB(ir.Right + 4, 0, Width, Height);
                TextRenderer.DrawText(g, Text, Font, tr, Enabled ? ForeColor : Util.DisableColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }
    }
}
