using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>
    /// 带名字控件的工具面板: 控件自上而下依次放在一个 FlowLayoutPanel (Flow) 里.
    /// 每个控件的 Name 与字段同名; 按钮、标签、复选框、分组框的 Text 先取名字, 由语言文件改写.
    /// </summary>
    public class ToolPanel : UserControl
    {
        /// <summary>放控件的流式面板 (充满整个面板)</summary>
        protected readonly FlowLayoutPanel Flow;

        protected ToolPanel()
        {
            Flow = new FlowLayoutPanel();
            Flow.Name = "flow";
            Flow.Dock = DockStyle.Fill;
            Flow.AutoScroll = true;
            Flow.FlowDirection = FlowDirection.TopDown;
            Flow.WrapContents = false;
            Controls.Add(Flow);
        }

        /// <summary>新建控件 T, 名为 name, 加到 Flow</summary>
        protected T Add<T>(string name) where T : Control, new()
        {
            return Add<T>(Flow, name);
        }

        /// <summary>新建控件 T, 名为 name, 加到 parent (分组框则加到它里面的流式面板)</summary>
        protected static T Add<T>(Control parent, string name) where T : Control, new()
        {
            T c = new T();
            c.Name = name;
            if (c is Label || c is ButtonBase || c is TipButton || c is GroupBox)
                c.Text = name;
            if (c is Label || c is CheckBox || c is RadioButton)
                c.AutoSize = true;
            else if (c is FlowLayoutPanel)
            {
                FlowLayoutPanel fp = (FlowLayoutPanel)(Control)c;
                fp.WrapContents = false;
                fp.AutoSize = true;
                fp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            }
            else if (c is oButton)
            {
                // oButton 只画底色、边框与图片; 图片靠左时文字画在右边
                oButton ob = (oButton)(Control)c;
                ob.isImage_Center = false;
                ob.isSelect_Color = Color.FromArgb(96, 51, 153, 255);
                ob.is_biangguan_Color = Color.Gray;
                ob.Size = new Size(130, 28);
            }
            else if (c is TipButton)
                c.Size = new Size(90, 28);
            else if (c is TrackEditBarEx)
                c.Size = new Size(180, 22);
            else if (c is GroupBox)
            {
                c.Size = new Size(190, 110);
                FlowLayoutPanel inner = new FlowLayoutPanel();
                inner.Name = name + "Flow";
                inner.Dock = DockStyle.Fill;
                c.Controls.Add(inner);
            }
            Inner(parent).Controls.Add(c);
            return c;
        }

        /// <summary>分组框里放控件的流式面板; 别的控件就是它自己</summary>
        protected static Control Inner(Control c)
        {
            if (c is GroupBox && c.Controls.Count > 0 && c.Controls[0] is FlowLayoutPanel)
                return c.Controls[0];
            return c;
        }
    }
}
