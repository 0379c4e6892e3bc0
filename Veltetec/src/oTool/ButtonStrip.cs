using System;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>
    /// 按钮条: 按钮 Bt0..BtN (oButton) 排成一行或几行, 可在每个按钮下面放一个标签 (显示按钮的文字).
    /// 单击按钮: 按钮自己切换 Selected (TipButton), 选中时其余按钮取消选中; SelectedIndex 设为它的序号,
    /// 每次单击都发生 SelectedIndexChanged (同一个序号也发生; 处理程序读 BtN.Selected 分辨选中还是取消).
    /// 代码给 SelectedIndex 赋值: 只选中该按钮 (超出范围则全不选), 序号变了才发生 SelectedIndexChanged.
    /// </summary>
    public class ButtonStrip : UserControl
    {
        /// <summary>按钮边长</summary>
        protected const int ButtonSize = 32;
        const int Gap = 4;
        const int LabelHeight = 18;

        readonly oButton[] buttons;
        readonly Label[] labels;
        int selectedIndex = -1;

        /// <param name="count">按钮个数</param>
        /// <param name="columns">每行的按钮数 (0: 全在一行)</param>
        /// <param name="withLabels">每个按钮下面放一个标签</param>
        /// <param name="captions">按钮的文字 (提示); 缺的用 "BtN"</param>
        protected ButtonStrip(int count, int columns, bool withLabels, params string[] captions)
        {
            buttons = new oButton[count];
            labels = withLabels ? new Label[count] : null;
            // Zero or negative columns puts every button in one row.
            if (columns <= 0) columns = count;
            // A labelled cell is 16 wider than the button so the label text has room; the button
            // sits centred with 8 on each side.
            int cellW = withLabels ? ButtonSize + 16 : ButtonSize;
            int cellH = withLabels ? ButtonSize + LabelHeight : ButtonSize;

            SuspendLayout();
            for (int i = 0; i < count; i++)
            {
                // Example with labels and 4 columns: cell 48x50, so button 5 gets cell x = 4 +
                // 1*52 = 56, y = 4 + 1*54 = 58.
                int x = Gap + (i % columns) * (cellW + Gap);
                int y = Gap + (i / columns) * (cellH + Gap);

                oButton bt = new oButton();
                bt.Name = "Bt" + i;
                bt.Text = captions != null && i < captions.Length ? captions[i] : bt.Name;
                bt.Size = new Size(ButtonSize, ButtonSize);
                bt.Location = new Point(x + (cellW - ButtonSize) / 2, y);
                bt.isSelect_Color = Color.FromArgb(96, 51, 153, 255);
                bt.is_biangguan_Color = Color.Gray;
                // Button_Click reads this index back from Tag.
                bt.Tag = i;
                bt.Click += new EventHandler(Button_Click);
                buttons[i] = bt;
                Controls.Add(bt);

                if (withLabels)
                {
                    Label lb = new Label();
                    lb.Name = "lb" + i;
                    lb.Text = bt.Text;
                    // Keeps the label in step with later caption changes.
                    bt.TextChanged += delegate { lb.Text = bt.Text; };
                    lb.AutoSize = false;
                    lb.TextAlign = ContentAlignment.TopCenter;
                    lb.Size = new Size(cellW, LabelHeight);
                    lb.Location = new Point(x, y + ButtonSize);
                    labels[i] = lb;
                    Controls.Add(lb);
                }
            }
            // Rounds up: 10 buttons in 4 columns need 3 rows.
            int rows = (count + columns - 1) / columns;
            // Min keeps a short single row from reserving empty columns: 3 labelled buttons with 4
            // columns give width 4 + 3*52 = 160.
            Size = new Size(Gap + Math.Min(count, columns) * (cellW + Gap), Gap + rows * (cellH + Gap));
            ResumeLayout(false);
        }

        /// <summary>按钮个数</summary>
        public int ButtonCount { get { return buttons.Length; } }

        /// <summary>第 index 个按钮</summary>
        protected oButton ButtonAt(int index)
        {
            return buttons[index];
        }

        /// <summary>第 index 个按钮下的标签 (只有带标签的按钮条有)</summary>
        protected Label LabelAt(int index)
        {
            // Labels is null when built without withLabels, so this then throws.
            return labels[index];
        }

        /// <summary>最近单击或设定的按钮序号; -1 为无</summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                // Button states are reset even when the index is unchanged; a value outside
                // 0..count-1 leaves none selected.
                for (int i = 0; i < buttons.Length; i++)
                    buttons[i].Selected = i == value;
                // Only a real change raises the event.
                if (selectedIndex == value) return;
                selectedIndex = value;
                OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        /// <summary>单击按钮 (每次) 或 SelectedIndex 改变时发生</summary>
        public event EventHandler SelectedIndexChanged;

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            // The local copy keeps an unsubscribe between the null test and the call from causing
            // a null call.
            EventHandler h = SelectedIndexChanged;
            if (h != null) h(this, e);
        }

        void Button_Click(object sender, EventArgs e)
        {
            oButton bt = (oButton)sender;
            // TipButton 在 Click 之前已切换了 Selected
            if (bt.Selected)
            {
                // Only a newly selected button clears the others; a deselect leaves them as they
                // are.
                foreach (oButton other in buttons)
                    if (other != bt) other.Selected = false;
            }
            // The field is set directly, bypassing the setter, so the event fires on every click
            // and button states are not reset.
            selectedIndex = (int)bt.Tag;
            OnSelectedIndexChanged(EventArgs.Empty);
        }

        #region Bt0..Bt37
        /// <summary>
        /// Each accessor throws IndexOutOfRangeException when its index is not below ButtonCount.
        /// </summary>
        public oButton Bt0 { get { return buttons[0]; } }
        public oButton Bt1 { get { return buttons[1]; } }
        public oButton Bt2 { get { return buttons[2]; } }
        public oButton Bt3 { get { return buttons[3]; } }
        public oButton Bt4 { get { return buttons[4]; } }
        public oButton Bt5 { get { return buttons[5]; } }
        public oButton Bt6 { get { return buttons[6]; } }
        public oButton Bt7 { get { return buttons[7]; } }
        public oButton Bt8 { get { return buttons[8]; } }
        public oButton Bt9 { get { return buttons[9]; } }
        public oButton Bt10 { get { return buttons[10]; } }
        public oButton Bt11 { get { return buttons[11]; } }
        public oButton Bt12 { get { return buttons[12]; } }
        public oButton Bt13 { get { return buttons[13]; } }
        public oButton Bt14 { get { return buttons[14]; } }
        public oButton Bt15 { get { return buttons[15]; } }
        public oButton Bt16 { get { return buttons[16]; } }
        public oButton Bt17 { get { return buttons[17]; } }
        public oButton Bt18 { get { return buttons[18]; } }
        public oButton Bt19 { get { return buttons[19]; } }
        public oButton Bt20 { get { return buttons[20]; } }
        public oButton Bt21 { get { return buttons[21]; } }
        public oButton Bt22 { get { return buttons[22]; } }
        public oButton Bt23 { get { return buttons[23]; } }
        public oButton Bt24 { get { return buttons[24]; } }
        public oButton Bt25 { get { return buttons[25]; } }
        public oButton Bt26 { get { return buttons[26]; } }
        public oButton Bt27 { get { return buttons[27]; } }
        public oButton Bt28 { get { return buttons[28]; } }
        public oButton Bt29 { get { return buttons[29]; } }
        public oButton Bt30 { get { return buttons[30]; } }
        public oButton Bt31 { get { return buttons[31]; } }
        public oButton Bt32 { get { return buttons[32]; } }
        public oButton Bt33 { get { return buttons[33]; } }
        public oButton Bt34 { get { return buttons[34]; } }
        public oButton Bt35 { get { return buttons[35]; } }
        public oButton Bt36 { get { return buttons[36]; } }
        public oButton Bt37 { get { return buttons[37]; } }
        #endregion
    }
}
