/*
 * Picture box that gives button-like feedback by painting a translucent layer of its own back
 * colour straight onto the window: alpha 128 on mouse enter and 64 on mouse down. These layers are
 * drawn outside OnPaint, so any repaint removes them, and leaving the control forces one with
 * Refresh.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Veltetec.oComponent
{
    class PictureBoxEx : PictureBox
    {
        private System.ComponentModel.IContainer components = null;
        public PictureBoxEx()
        {
            InitializeComponent();
            //为正确显示Transparent透明背景色
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);

        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Repainting clears the overlay.
            this.Refresh();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            DrawButton(128);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Drawn over the hover layer already on screen, so the two layers add up rather than
            // replace each other.
            DrawButton(64);
        }

        private void DrawButton(int alpha)
        {
            Graphics g = Graphics.FromHwnd(this.Handle);
            // Alpha must be between 0 and 255, or Color.FromArgb throws.
            SolidBrush sb = new SolidBrush(Color.FromArgb(alpha, this.BackColor));
            g.FillRectangle(sb, this.ClientRectangle);
            sb.Dispose();
            g.Dispose();
        }
        
        #region Windows Form Designer generated code

        /// <summary>清理所有正在使用的资源。</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
