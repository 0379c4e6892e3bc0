using System.Windows.Forms;

namespace Veltetec.oTool.TheUpperToolbar
{
    // 上方工具栏的按钮条. 按钮数取自处理程序的 case 与代码用到的 BtN.

    /// <summary>对象工具 (objectTool, DocobjectTool): 0 选择, 1 上移一层, 2 下移一层, 3 平移, 4 删除选中, 5 删除全部</summary>
    public class ObjectTool : ButtonStrip
    {
        public ObjectTool() : base(6, 0, false, "Select", "Bring forward", "Send backward", "Pan", "Delete", "Delete all") { }
    }

    /// <summary>矢量分析/测量功能 (function, Docfunction): 0..21</summary>
    public class FunctionTool : ButtonStrip
    {
        public FunctionTool() : base(22, 6, false) { }
    }

    /// <summary>标记 (印章) 工具 (MarkingTools, DocmarkingTools): 0..12 印章, 13 删除尺寸文件</summary>
    public class MarkingTools : ButtonStrip
    {
        public MarkingTools() : base(14, 6, false) { }
    }

    /// <summary>编辑 (ToolEdit, DoctoolEdit): 撤销/清除/重做/保存/打开 ... 7 打印, 8 PDF, 9 OCR, 10 邮件, 15 身份证</summary>
    public class ToolEdit : ButtonStrip
    {
        public ToolEdit() : base(16, 6, false) { }
    }

    /// <summary>橡皮擦 (toolEarse, DoctoolEarse): 0..4, 每个按钮下一个标签 lb0..lb4</summary>
    public class ToolEarse : ButtonStrip
    {
        public ToolEarse() : base(5, 3, true) { }

        public Label lb0 { get { return LabelAt(0); } }
        public Label lb1 { get { return LabelAt(1); } }
        public Label lb2 { get { return LabelAt(2); } }
        public Label lb3 { get { return LabelAt(3); } }
        public Label lb4 { get { return LabelAt(4); } }
    }
}
