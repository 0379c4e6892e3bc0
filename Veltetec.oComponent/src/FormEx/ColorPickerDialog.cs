using System;
using System.Drawing;
using System.Windows.Forms;

namespace Veltetec.oComponent.FormEx
{
    /// <summary>
    /// 选色对话框: 颜色表加确定/取消. 确定 (或双击颜色) 后 SelectedRGBColor 为选中的颜色,
    /// 取消则不变.
    /// </summary>
    public class ColorPickerDialog : Form
    {
        readonly ColorTable table;
        readonly Button btOK;
        readonly Button btCancel;
        /// <summary>
        /// Opaque black is the table's first standard color, so it matches the table's initial
        /// selection.
        /// </summary>
        Color selectedRGBColor = Color.FromArgb(255, 0, 0, 0);

        public ColorPickerDialog()
        {
            Text = "Color";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            table = new ColorTable();
            table.Location = new Point(8, 8);
            // A double-click accepts like OK; its first click has already selected the cell.
            table.DoubleClick += (s, e) => Accept();

            btOK = new Button();
            btOK.Text = "OK";
            btOK.Size = new Size(72, 24);
            btOK.Location = new Point(table.Right - btOK.Width * 2 - 6, table.Bottom + 8);
            // btOK has no DialogResult of its own. Accept copies the color first and then sets
            // DialogResult, which closes the form.
            btOK.Click += (s, e) => Accept();

            btCancel = new Button();
            btCancel.Text = "Cancel";
            btCancel.Size = btOK.Size;
            btCancel.Location = new Point(table.Right - btCancel.Width, btOK.Top);
            // Cancel closes the form without touching selectedRGBColor.
            btCancel.DialogResult = DialogResult.Cancel;

            Controls.Add(table);
            Controls.Add(btOK);
            Controls.Add(btCancel);
            AcceptButton = btOK;
            CancelButton = btCancel;
            ClientSize = new Size(table.Right + 8, btOK.Bottom + 8);
        }

        /// <summary>选中的颜色; 赋值时颜色表选中它 (表中没有则作为自定义色加入)</summary>
        public Color SelectedRGBColor
        {
            get { return selectedRGBColor; }
            set
            {
                // Stored without its name, so it compares directly with colors read from the
                // table.
                selectedRGBColor = Color.FromArgb(value.ToArgb());
                // A color missing from the table is added as a custom color, possibly replacing
                // the oldest one.
                table.AddCustomColor(selectedRGBColor);
            }
        }

        /// <summary>对话框里的颜色表</summary>
        internal ColorTable Table { get { return table; } }

        /// <summary>确定: 取颜色表的颜色并关闭</summary>
        internal void Accept()
        {
            selectedRGBColor = table.SelectedColor;
            DialogResult = DialogResult.OK;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // 每次打开时表中选中当前颜色 (上次取消时表里的选择不算)
            table.AddCustomColor(selectedRGBColor);
        }
    }
}
