/*
 * Implements a horizontal integer slider with optional round minus and plus buttons at its ends, a
 * bar between them, a draggable knob and a hover tooltip showing the value under the cursor. The
 * min, max and value fields hold the range: Value clamps into it and raises TrackValueChaned,
 * ValueText and Percent go through Value, and Min and Max pull value back into range directly.
 * Region rectangles are recomputed from Width and Height on every read, and the same rectangles
 * serve painting, hit-testing in CurrentButtonStatus and mouse handling. Each region keeps a
 * ButtonStatus that GetColorFromStatus turns into a paint color; mouse handlers set statuses, then
 * invalidate.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Veltetec.oComponent.Utility.Enum;
using System.Drawing.Drawing2D;

namespace Veltetec.oComponent
{
	[DefaultEvent("TrackValueChaned")]
	[ToolboxBitmap(typeof(TrackBar))]
	class oTrackBarEx : Control
	{
		/// <summary>
		/// When true, default colors use BackColor itself; when false, they use the inverse of
		/// BackColor (see DefaultColor).
		/// </summary>
		bool lockBarColor;
		bool showPlusMinusButton;

		int min;
		int max;
		int value;
		/// <summary>
		/// Tooltip shown over the bar with the range and the value under the cursor; its font
		/// follows Font.
		/// </summary>
		ToolTipEx tp;

		#region 初始化成员
		public oTrackBarEx()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			DoubleBuffered = true;
			SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
			InitMembers();
		}

		private void InitMembers()
		{
			lockBarColor = false;
			showPlusMinusButton = true;

			min = 0;
			max = 10;
			value = 0;
			tp = new ToolTipEx();
			ShowToolTip = true;
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			// The minimum size is applied when the window handle is created, not in the
			// constructor.
			MinimumSize = new Size(100, 20);
			base.OnHandleCreated(e);
		}
		#endregion

		#region  属性
		/// <summary>
		/// 是否锁定滚动条颜色
		/// 如果锁定，则使用BackColor属性指定的颜色;
		/// 否则滚动条颜色BackColor的反色。
		/// </summary>
		[DefaultValue(false), Category("Custom"), Description("是否锁定滚动条颜色；如果锁定，则使用BackColor属性指定的颜色;否则滚动条颜色BackColor的反色。")]
		public bool LockBarColor
		{
			get { return lockBarColor; }
			set
			{
				lockBarColor = value;
				Invalidate();
			}
		}

		/// <summary>
		/// 滚动条颜色
		/// </summary>
		[Category("Custom"), DefaultValue(typeof(Color), "White"), Description("滚动条颜色")]
		public new Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				Invalidate();
			}
		}
		/// <summary>
		/// 是否显示+ - 按钮
		/// </summary>
		[DefaultValue(true), Category("Custom"), Description("是否显示+ - 按钮")]
		public bool ShowPlusMinusButton
		{
			get
			{
				return showPlusMinusButton;
			}
			set
			{
				showPlusMinusButton = value;
				Invalidate();
			}
		}

		/// <summary>
		///  是否显示提示信息
		/// 如果为true，当鼠标停在滚动条时，将显示鼠标当前值
		/// 最大最小值
		/// </summary>
		[Description("是否显示提示信息；如果为true，当鼠标停在滚动条时，将显示鼠标当前值，最大最小值")]
		[DefaultValue(true), Category("Custom")]
		public bool ShowToolTip { get; set; }

		/// <summary>
		/// 获取/设置最小值
		/// </summary>
		[DefaultValue(0), Category("Custom"), Description("获取或设置最小值")]
		public int Min
		{
			get
			{
				return min;
			}
			set
			{
				if (min != value)
				{
					min = value;
					// A new Min above the current value pulls value up directly, without raising
					// TrackValueChaned; Min is not checked against Max.
					if (this.value < value)
						this.value = value;
					Invalidate();
				}
			}
		}


		/// <summary>
		/// 获取/设置最大值
		/// </summary>
		[Category("Custom"), DefaultValue(10), Description("获取或设置最大值")]
		public int Max
		{
			get
			{
				return max;
			}
			set
			{
				if (max != value)
				{
					max = value;
					// A Max below the current value pulls value down directly; no TrackValueChaned
					// is raised here either.
					if (this.value > value)
						this.value = value;
					Invalidate();
				}
			}
		}


		/// <summary>
		/// 获取/设置当前值：int类型
		/// </summary>
		[Category("Custom"), DefaultValue(0), Description("获取或设置当前值:int类型")]
		public int Value
		{
			get
			{
				return value;
			}
			set
			{
				// The comparison uses the unclamped input, so with value already at Max 10,
				// setting 11 clamps back to 10 yet still repaints and raises TrackValueChaned,
				// with null event args.
				if (this.value != value)
				{
					value = Math.Max(min, Math.Min(max, value));
					this.value = value;
					Invalidate();
					if (TrackValueChaned != null)
					{
						TrackValueChaned(this, null);
					}
				}
			}
		}

		/// <summary>
		/// 获取/设置当前值：string类型
		/// </summary>
		[Category("Custom"), DefaultValue("1"), Description("获取或设置当前值:string类型")]
		public string ValueText
		{
			get
			{
				return value.ToString();
			}
			set
			{
				if (this.Text != value)
				{
					int v = 0;
					// Text that does not parse as an int is ignored; a parsed number goes through
					// Value and is clamped.
					bool b = int.TryParse(value, out v);
					if (b)
					{
						Value = v;
					}

				}
			}
		}

		/// <summary>
		/// 获取/设置当前值，占总值的比例
		/// </summary>
		[DefaultValue(0), Category("Custom"), Description(" 获取或设置当前值占总值的比例")]
		public float Percent
		{
			get
			{
				// Equal Min and Max give 0; otherwise this divides by max - min.
				// Example: value 3 in 0..10 gives 0.3.
				if (max == min) return 0;
				float p = (float)(Value - min) / (float)(max - min);
				return p;
			}
			set
			{
				if (Percent != value)
				{
					// Inverse of the getter, truncated by the int cast: 0.35 over 0..10 gives 3.5,
					// then 3.
					Value = (int)(((float)max - (float)min) * value) + min;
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
				// Keeps the tooltip text in the same font as the control.
				tp.Font = value;
			}
		}


		#endregion

		#region 事件处理
		/// <summary>
		/// 滚动值改变后发生
		/// </summary>
		[Category("Custom"), Description("滑动值改变后发生")]
		public event EventHandler TrackValueChaned;


		#endregion

		#region 绘图相关属性：区域及颜色等
		/// <summary>
		/// Knob width is two thirds of Height - 1; Height 31 gives 20, and ButtonGap then gives 12.
		/// </summary>
		private float SliderWidth { get { return (Height - 1) * 2.0f / 3; } }

		private float ButtonGap { get { return SliderWidth / 2 + 2f; } }

		private float ButtonLineGap { get { return 2f; } }

		/// <summary>
		/// 减号按键区域
		/// </summary>
		private RectangleF MinusRectF
		{
			get
			{
				// With the buttons hidden this rectangle is empty, and the bar grows to fill the
				// width.
				RectangleF rf = new RectangleF(0, 0, 0, 0);
				if (showPlusMinusButton)
					rf.Width = rf.Height = Height - 1;

				return rf;
			}
		}
		/// <summary>
		/// 负号按键状态
		/// </summary>
		private ButtonStatus MinusStatus { get; set; }

		/// <summary>
		/// 负号按键颜色
		/// </summary>
		private Color MinusColor
		{
			get
			{
				return GetColorFromStatus(MinusStatus);
			}
		}

		private RectangleF BarRectF
		{
			get
			{
				float width = Width;
				float height = Height;
				float lh = height * 0.2f;
				// The bar is 20% of Height tall, vertically centered, and sits between the button
				// squares with ButtonGap plus one pixel of spacing. With Height 31, Width 200 and
				// buttons shown, X = 30 + 12 + 1 = 43 and Width = 200 - 60 - 24 - 1 = 115; with
				// the buttons hidden, X = 13 and Width = 175.
				RectangleF r = new RectangleF(
					MinusRectF.Width + ButtonGap + 1,
					height / 2 - lh / 2, width - MinusRectF.Width * 2 - ButtonGap * 2 - 1, lh);
				return r;
			}
		}

		/// <summary>
		/// 滚动条状态
		/// </summary>
		private ButtonStatus BarStatus { get; set; }

		/// <summary>
		/// 滚动条颜色
		/// </summary>
		private Color BarColor
		{
			get
			{
				return GetColorFromStatus(BarStatus);
			}
		}


		/// <summary>
		/// 加号按键区域
		/// </summary>
		private RectangleF PlusRectF
		{
			get
			{

				RectangleF rf = MinusRectF;
				if (showPlusMinusButton)
					rf.X = Width - rf.Width;
				return rf;
			}
		}

		/// <summary>
		/// 加号按键状态
		/// </summary>
		private ButtonStatus PlusStatus { get; set; }

		/// <summary>
		/// 加号按键颜色
		/// </summary>
		private Color PlusColor
		{
			get
			{
				return GetColorFromStatus(PlusStatus);
			}
		}


		/// <summary>
		/// 滑块有效显示宽度
		/// </summary>
		private float EffectiveSliderWidth
		{
			get
			{
				return BarRectF.Width;
			}

		}

		/// <summary>
		/// 滑块区域
		/// </summary>
		private RectangleF SliderRectF
		{
			get
			{
				float th = 1;
				// The slider is as high as a button square, whether or not the buttons are shown.
				RectangleF r = new RectangleF(0, 0, Height - 1, Height - 1);
				r.Width = SliderWidth;
				// The knob is centered on the bar position for Percent, clamped to the bar. With
				// bar X 43, width 115, knob width 20 and Percent 0.5, the knob starts at 43 - 10 +
				// 57.5 = 90.5.
				r.X = BarRectF.X - r.Width / 2;
				float x = EffectiveSliderWidth * Percent;
				x = Math.Max(0, Math.Min(BarRectF.Width, x));
				// Moves down 1 pixel and shrinks by 2, so the knob keeps a 1-pixel margin at top
				// and bottom.
				r.Offset(x, r.Top + th);
				r.Height = r.Height - th * 2;

				return r;
			}
		}

		/// <summary>
		/// Pixels per unit of value; 115 pixels over range 10 gives 11.5, which gates drag steps in
		/// OnMouseMove.
		/// </summary>
		private float StepWidth { get { return EffectiveSliderWidth / ((float)(max - min)); } }

		/// <summary>
		/// 滑动按键状态
		/// </summary>
		private ButtonStatus SliderStatus { get; set; }


		/// <summary>
		/// 滑动按键颜色
		/// </summary>
		private Color SliderColor
		{
			get
			{
				return GetColorFromStatus(SliderStatus);
			}
		}

		/// <summary>
		/// 设置所有按键颜色
		/// </summary>
		private ButtonStatus CurrentButtonStatus
		{
			set
			{
				// The disabled state wins over hit-testing and marks every region Dsiable.
				if (!this.Enabled)
				{
					SliderStatus = PlusStatus = MinusStatus = BarStatus = ButtonStatus.Dsiable;
					Invalidate();
					return;
				}

				// Regions are tested against the live cursor in the order minus, plus, knob, bar.
				// Only the first hit takes the new status and the rest return to Default; the knob
				// is tested before the bar it overlaps. While enabled, this setter does not
				// repaint, so callers call Invalidate.
				Point clientP = PointToClient(Cursor.Position);
				if (MinusRectF.Contains(clientP))
				{
					MinusStatus = value;
					SliderStatus = PlusStatus = BarStatus = ButtonStatus.Default;
				}
				else if (PlusRectF.Contains(clientP))
				{
					PlusStatus = value;
					SliderStatus = MinusStatus = BarStatus = ButtonStatus.Default;
				}
				else if (SliderRectF.Contains(clientP))
				{
					SliderStatus = value;
					PlusStatus = MinusStatus = BarStatus = ButtonStatus.Default;
				}
				else if (BarRectF.Contains(clientP))
				{
					BarStatus = value;
					SliderStatus = PlusStatus = MinusStatus = ButtonStatus.Default;
				}
				else
				{
					SliderStatus = PlusStatus = MinusStatus = BarStatus = ButtonStatus.Default;
				}
			}
		}

		/// <summary>
		/// 获取/设置按键默认颜色
		///  如果LockBarColor为真，则为黑色
		///  否则为BackColor的反色
		/// </summary>
		private Color DefaultColor
		{
			get
			{
				Color c = BackColor;
				if (!lockBarColor)
				{
					c = Util.InvertColor(BackColor);
				}
				return c;
			}
		}

		/// <summary>
		/// 鼠标水平移动位置
		/// 用于判断是否发生水平方向移动
		/// </summary>
		private int MouseX { get; set; }
		private int MouseValue
		{
			get
			{
				//计算鼠标当前位置与滚动条起始位置在水平方向的偏移		
				int val = value;
				// Maps the cursor's X offset from the bar start linearly onto min..max, truncated,
				// then clamped. With bar X 43, width 115, range 0..10 and cursor X 100: mx = 57,
				// and 570 / 115 = 4.96 gives 4. Points left of the bar clamp to min.
				int mx = PointToClient(Cursor.Position).X - (int)BarRectF.X;
				int range = (max - min);
				val = (int)(mx * (range) / (float)(EffectiveSliderWidth) + min);

				val = Math.Min(max, Math.Max(min, val));
				return val;
			}
		}

		/// <summary>
		/// 是否正在滚动中
		/// </summary>
		private bool Draging { get; set; }

		/// <summary>
		/// 显示提示信息
		/// </summary>
		private Point ToolTipPoint { get; set; }


		#endregion

		#region 绘图处理
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			//绘制基本图形
			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

			// The bar is drawn first and the knob last, so the knob sits on top of the bar.
			DrawBar(e.Graphics, BarColor);
			DrawMinusButton(e.Graphics, MinusColor);
			DrawPlusButton(e.Graphics, PlusColor);
			DrawSliderButton(e.Graphics, SliderColor);
		}

		/// <summary>
		/// 绘制滚动条
		/// </summary>
		private void DrawBar(Graphics g, Color c)
		{
			if (BarRectF.Width < SliderRectF.Width) //避免滑动到最后+-号遮住滑块
				return;
			using (SolidBrush b = new SolidBrush(c))
			{
				Util.FillRectangle(g, BarRectF, 4, b);
			}
		}

		/// <summary>
		/// 减号按钮
		/// </summary>
		private void DrawMinusButton(Graphics g, Color c)
		{
			if (!showPlusMinusButton) return;

			using (SolidBrush b = new SolidBrush(c))
			{
				using (Pen p = new Pen(Util.InvertColor(c)))
				{
					// The minus stroke is half the bar height thick and drawn in the inverse of
					// the fill color, across the circle's vertical middle.
					p.Width = BarRectF.Height / 2;
					g.FillEllipse(b, MinusRectF);
					g.DrawLine(p, new PointF(MinusRectF.X + 3f + ButtonLineGap, MinusRectF.Height / 2), new PointF(MinusRectF.Width - 2f - ButtonLineGap, MinusRectF.Height / 2));
				}
			}
		}

		/// <summary>
		/// 加号按钮
		/// </summary>
		private void DrawPlusButton(Graphics g, Color c)
		{
			if (!showPlusMinusButton) return;
			using (SolidBrush b = new SolidBrush(c))
			{
				using (Pen p = new Pen(Util.InvertColor(c)))
				{
					p.Width = BarRectF.Height / 2;
					g.FillEllipse(b, PlusRectF);
					g.DrawLine(p, new PointF(PlusRectF.X + 3f + ButtonLineGap, PlusRectF.Height / 2), new PointF(Width - 2f - ButtonLineGap, PlusRectF.Height / 2));
					// The vertical stroke at Width minus half the square sits at the plus circle's
					// center and crosses the horizontal stroke.
					g.DrawLine(p, new PointF(Width - PlusRectF.Width / 2, PlusRectF.Y + 3f + ButtonLineGap), new PointF(Width - PlusRectF.Width / 2, PlusRectF.Height - 2f - ButtonLineGap));
				}
			}
		}

		/// <summary>
		/// 绘制滚动块进地
		/// </summary>
		private void DrawSliderButton(Graphics g, Color c)
		{
			LinearGradientBrush lb = new LinearGradientBrush(SliderRectF, c, Util.InvertColor(c), LinearGradientMode.Horizontal);
			// The gradient reaches the inverted color at 10% of the knob width and fades back to c
			// toward both ends.
			lb.SetBlendTriangularShape(0.1f);
			if (!Enabled)

			{
				lb.LinearColors[0] = Util.DisableColor;
				lb.LinearColors[1] = Util.DisableColor;

			}
			g.FillEllipse(lb, SliderRectF);
			lb.Dispose();
		}
		/// <summary>
		/// 根据按键状态，返回颜色
		/// </summary>
		private Color GetColorFromStatus(ButtonStatus status)
		{
			// Statuses without a case, None and Normal, keep DefaultColor.
			Color c = DefaultColor;
			switch (status)
			{
				case ButtonStatus.Default:
					c = DefaultColor;
					break;
				case ButtonStatus.Dsiable:
					c = Util.DisableColor;
					break;
				case ButtonStatus.Over:
					c = Color.PaleVioletRed;
					break;
				case ButtonStatus.Selected_Down:
					c = Color.Red;
					break;
			}
			return c;
		}
		#endregion
		#region 鼠标事件处理
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			CurrentButtonStatus = ButtonStatus.Over;
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// Only horizontal movement while dragging changes the value; a drag step that moves
			// only vertically falls through to the hover branch.
			if (Draging && MouseX != e.X)
			{
				SliderStatus = ButtonStatus.Selected_Down;
				// posX is the pointer's distance from the knob center. The value follows
				// MouseValue only once that distance exceeds half a step, so with 11.5-pixel steps
				// the knob waits for more than 5.75 pixels.
				float posX = e.X - SliderRectF.X - SliderWidth / 2;
				float stepX = StepWidth;
				//从滑块移动一定距离才算滑动
				//尽量保证按一定单位走动
				if (Math.Abs(posX) > stepX / 2)
				{
					Value = MouseValue;


				}
				MouseX = e.X;
			}
			else		//按钮高亮显示
			{
				CurrentButtonStatus = ButtonStatus.Over;

				//显示提示
				if (BarRectF.Contains(e.Location))
				{
					int x = e.X;
					// The tooltip appears 30 pixels below the pointer and is shown again only when
					// the pointer moves, tracked through ToolTipPoint.
					int y = e.Y + 30;
					int m = MouseValue;
					if ((ToolTipPoint.X != x || ToolTipPoint.Y != y) && ShowToolTip)
					{
						ShowToolTipText(m.ToString(), x, y);
						ToolTipPoint = new Point(x, y);
					}
				}
				else
					tp.Active = false;

				Invalidate();
			}
		}

		private void ShowToolTipText(String val, int x, int y)
		{
			tp.Active = true;
			StringBuilder sb = new StringBuilder(100);
			// The text reads min, value, max, for example "0 ← 4 → 10".
			sb.AppendFormat("{0} ← {1} → {2}", min, val, max);
			tp.Text = sb.ToString();
			tp.Show(sb.ToString(), this, x, y);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left) return;

			Focus(); //让控件获得焦点，否则键盘上下左右不能调整滚动条的值
			tp.Active = false;

			// The pressed status goes to the region under the cursor before the branches below
			// test the same regions in the same order.
			CurrentButtonStatus = ButtonStatus.Selected_Down;

			MouseX = e.X;
			if (MinusRectF.Contains(e.Location))
			{
				// The buttons step by one; the Value setter clamps at the range ends.
				Value = Value - 1;
			}
			else if (PlusRectF.Contains(e.Location))
			{
				Value = Value + 1;
			}
			else if (SliderRectF.Contains(e.Location))
			{
				// Pressing the knob only starts a drag; OnMouseMove changes the value.
				Draging = true;
			}
			else if (BarRectF.Contains(e.Location))
			{
				// Pressing the bar outside the knob jumps straight to the value under the cursor.
				Value = MouseValue;
			}
			else
			{
				Invalidate();
			}

		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button != MouseButtons.Left) return;


			// Only a left-button release reaches here and ends the drag.
			Draging = false;
			CurrentButtonStatus = ButtonStatus.Over;
			// Repaint here, because the status setter does not invalidate while enabled.
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			// Leaving hides the tooltip and, with the cursor outside every region, resets all
			// statuses to Default.
			tp.Active = false;
			CurrentButtonStatus = ButtonStatus.Default;
			Invalidate();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// Disabling goes through the setter's disabled branch and marks every region Dsiable;
			// enabling resets the statuses by hit-test.
			CurrentButtonStatus = Enabled ? ButtonStatus.Default : ButtonStatus.Dsiable;
			Invalidate();
		}
		#endregion
	}
}
