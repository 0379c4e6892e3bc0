/*
 * Draws a custom-painted tab button that flips between selected and unselected on each mouse
 * press. OnPaint reads the selected, showUnfoldFlag and textDirection fields to fill a gradient
 * when selected, draw a plus-or-minus box at the left, place the text beside it and outline the
 * control. The two public properties repaint when set.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace Veltetec.oComponent
{
	class ToolTabButton : Control
	{
		bool selected = false;
		bool showUnfoldFlag = true;
		StringAlignment textDirection = StringAlignment.Near;


		private System.ComponentModel.IContainer components = null;


		public ToolTabButton()
		{
			InitializeComponent();

			// Transparent back color support plus user painting with double buffering lets OnPaint
			// draw everything itself without flicker.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			DoubleBuffered = true;
			SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			// Only the selected state gets a background fill, a 45-degree gradient from BackColor
			// to ForeColor.
			if (selected)
			{
				LinearGradientBrush b = new LinearGradientBrush(ClientRectangle, BackColor, ForeColor, 45f);
				e.Graphics.FillRectangle(b, ClientRectangle);
				b.Dispose();
			}
			#region 展开标记部分
				 
			if (showUnfoldFlag)
			{
				Pen pen = new Pen(ForeColor);
				e.Graphics.DrawRectangle(pen, SymbolRectangle);
				// The horizontal stroke is always drawn and the vertical one only when unselected,
				// so the box shows a plus when unselected and a minus when selected. With Height
				// 24 the box is (3,3,17,17), and both strokes sit at 11, which is Bottom 20 halved
				// plus one.
				e.Graphics.DrawLine(pen, SymbolRectangle.X + 3, SymbolRectangle.Bottom / 2 + 1, SymbolRectangle.Right - 3, SymbolRectangle.Bottom / 2 + 1);
				if (!selected)
					e.Graphics.DrawLine(pen, SymbolRectangle.Right / 2 + 1, SymbolRectangle.Y + 3, SymbolRectangle.Right / 2 + 1, SymbolRectangle.Bottom - 3);

				pen.Dispose();

			}
			#endregion

			
			if (!string.IsNullOrEmpty(Text))
			{
				StringFormat s = new StringFormat();
				s.Alignment = textDirection;
				s.LineAlignment = StringAlignment.Center;
				s.FormatFlags = StringFormatFlags.NoWrap;

				SolidBrush b = new SolidBrush(ForeColor);
				// Text starts 3 pixels right of the symbol box, or at X 0 when the box is hidden;
				// the top stays at the box top.
				Rectangle r = new Rectangle(new Point(SymbolRectangle.Right + 3, SymbolRectangle.Top), new Size(Width, Height - 1));
				if (!showUnfoldFlag)
					r.X = 0;

				e.Graphics.DrawString(Text, Font, b, r, s);
				b.Dispose();
				s.Dispose();
			}

			Rectangle fr = new Rectangle(0, 0, Width -1, Height - 1);
			Util.DrawFrame(e.Graphics, fr, 6f, ForeColor, 1f);
			base.OnPaint(e);
		}



		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// Any mouse button toggles the state, and Invalidate repaints with the new fill and
			// sign.
			selected = !selected;
			Invalidate();
		}
		#region  属性

		/// <summary>
		/// + -负号矩形
		/// </summary>

		[Category("Custom"), Description("+ -负号矩形")]
		private Rectangle SymbolRectangle
		{
			get { return new Rectangle(3, 3, Height - 7, Height - 7); }
		}

		/// <summary>
		/// 是否显示展开标记 
		/// </summary>
		[Description("是否显示展开标记")]
		[Category("Custom")]
		public bool ShowUnfoldFlag
		{
			set
			{
				showUnfoldFlag = value;
				Invalidate();
			}
			get { return showUnfoldFlag; }
		}

		/// <summary>
		/// 文字排列方向
		/// </summary>
		[Category("Custom"), Description("文字排列方向")]
		public StringAlignment TextDirection
		{
			get { return textDirection; }
			set
			{
				textDirection = value;
				Invalidate();
			}
		}
		#endregion
		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}



		#region 组件设计器生成的代码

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
