using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 带编辑框的滑动条: 左边是 oTrackBar (+ - 按钮与滑块), 右边的编辑框显示当前值,
    /// 输入数字后回车或离开编辑框即设置值. 值总在 [Min, Max] 内,
    /// 只有值真正改变时才发生 TrackValueChaned (包括 Min/Max 把值拉回范围时).
    /// </summary>
    [DefaultEvent("TrackValueChaned")]
    [ToolboxBitmap(typeof(TrackBar))]
    public class TrackEditBarEx : Control
    {
        oTrackBar bar;
        TextBox edit;
        int lastValue;

        public TrackEditBarEx()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;

            bar = new oTrackBar();
            bar.Dock = DockStyle.Fill;
            bar.TrackValueChaned += new EventHandler(bar_TrackValueChaned);

            edit = new TextBox();
            edit.Dock = DockStyle.Right;
            edit.Width = 36;
            edit.TextAlign = HorizontalAlignment.Center;
            edit.BorderStyle = BorderStyle.FixedSingle;
            edit.KeyDown += new KeyEventHandler(edit_KeyDown);
            edit.Leave += new EventHandler(edit_Leave);

            // Fill 的控件要后加, 才占用编辑框以外的部分
            this.Controls.Add(bar);
            this.Controls.Add(edit);
            bar.BringToFront();

            lastValue = bar.Value;
            edit.Text = lastValue.ToString();
            this.Size = new Size(160, 22);
        }

        #region 值
        [DefaultValue(0), Category("Custom"), Description("获取或设置最小值")]
        public int Min
        {
            get { return bar.Min; }
            set
            {
                bar.Min = value;
                // oTrackBar 只改字段, 这里补上编辑框和事件
                OnBarValueMaybeChanged();
            }
        }

        [DefaultValue(10), Category("Custom"), Description("获取或设置最大值")]
        public int Max
        {
            get { return bar.Max; }
            set
            {
                bar.Max = value;
                OnBarValueMaybeChanged();
            }
        }

        [DefaultValue(0), Category("Custom"), Description("获取或设置当前值, 超出范围时取边界值")]
        public int Value
        {
            get { return bar.Value; }
            set
            {
                bar.Value = value;
                OnBarValueMaybeChanged();
            }
        }
        #endregion

        #region 事件
        [Category("Custom"), Description("滑动值改变后发生")]
        public event EventHandler TrackValueChaned;

        void bar_TrackValueChaned(object sender, EventArgs e)
        {
            OnBarValueMaybeChanged();
        }

        /// <summary>值变了才刷新编辑框并发生 TrackValueChaned</summary>
        void OnBarValueMaybeChanged()
        {
            int v = bar.Value;
            if (edit.Text != v.ToString())
                edit.Text = v.ToString();
            if (v == lastValue) return;
            lastValue = v;
            EventHandler h = TrackValueChaned;
            if (h != null)
                h(this, EventArgs.Empty);
        }

        void edit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                CommitEdit();
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                edit.Text = bar.Value.ToString();
                e.SuppressKeyPress = true;
            }
        }

        void edit_Leave(object sender, EventArgs e)
        {
            CommitEdit();
        }

        /// <summary>编辑框的数字设为当前值; 不是整数时恢复原值</summary>
        internal void CommitEdit()
        {
            int i;
            if (int.TryParse(edit.Text.Trim(), out i))
                Value = i;
            edit.Text = bar.Value.ToString();
        }

        /// <summary>编辑框 (测试与键盘输入用)</summary>
        internal TextBox EditBox { get { return edit; } }
        #endregion

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // 编辑框宽度按最大值的位数
            int w = TextRenderer.MeasureText(Math.Max(Math.Abs(Max), Math.Abs(Min)).ToString() + "-0", Font).Width + 6;
            edit.Width = Math.Max(24, w);
        }
    }
}
