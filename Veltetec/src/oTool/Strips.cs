using System.Windows.Forms;

namespace Veltetec.oTool
{
    // 预览页与文档页的按钮条. 按钮数取自处理程序的 case 与代码用到的 BtN.

    /// <summary>预览页的工具选择 (0..10, 对应 tabPage 的页), 每个按钮下一个标签 Lb0..Lb10</summary>
    public class VideoTool : ButtonStrip
    {
        public VideoTool() : base(11, 4, true) { }

        public Label Lb0 { get { return LabelAt(0); } }
        public Label Lb1 { get { return LabelAt(1); } }
        public Label Lb2 { get { return LabelAt(2); } }
        public Label Lb3 { get { return LabelAt(3); } }
        public Label Lb4 { get { return LabelAt(4); } }
        public Label Lb5 { get { return LabelAt(5); } }
        public Label Lb6 { get { return LabelAt(6); } }
        public Label Lb7 { get { return LabelAt(7); } }
        public Label Lb8 { get { return LabelAt(8); } }
        public Label Lb9 { get { return LabelAt(9); } }
        public Label Lb10 { get { return LabelAt(10); } }
    }

    /// <summary>文档页的工具选择 (0..10, 对应 tabPage 的第 10.. 页)</summary>
    public class DocVideoTool : ButtonStrip
    {
        public DocVideoTool() : base(11, 4, false) { }
    }

    /// <summary>画图工具 (drawTool, DocdrawTool, frame.drawTool): 0..37</summary>
    public class DrawTool : ButtonStrip
    {
        public DrawTool() : base(38, 6, false) { }
    }

    /// <summary>测量工具 (measure 与 Docmeasure: 0..25)</summary>
    public class measure : ButtonStrip
    {
        public measure() : base(26, 7, false) { }
    }

    /// <summary>录像: 0 开始/停止录像</summary>
    public class @record : ButtonStrip
    {
        public @record() : base(1, 0, false, "Record") { }
    }

    /// <summary>拍照: 0 拍照, 1 定时拍照, 2 暂停/继续预览</summary>
    public class ScanOcr : ButtonStrip
    {
        public ScanOcr() : base(3, 0, false, "Snapshot", "Timed snapshot", "Pause preview") { }
    }

    /// <summary>视频分屏: 序号即 SplitMode (0 一屏, 1 二屏, 2 四屏)</summary>
    public class SplitVideoScreen : ButtonStrip
    {
        public SplitVideoScreen() : base(3, 0, false, "One screen", "Two screens", "Four screens") { }
    }

    /// <summary>定时拍照窗口的按钮: 0 开始, 1 暂停, 2 停止</summary>
    public class fmSnapShot : ButtonStrip
    {
        public fmSnapShot() : base(3, 0, false, "Start", "Pause", "Stop") { }
    }

    /// <summary>镜像: 0 水平, 1 垂直 (KoFlip)</summary>
    public class FitMirror : ButtonStrip
    {
        public FitMirror() : base(2, 0, false, "Mirror", "Flip") { }
    }

    /// <summary>旋转 90°: 0 向左, 1 向右</summary>
    public class Flip : ButtonStrip
    {
        public Flip() : base(2, 0, false, "Rotate left", "Rotate right") { }
    }

    /// <summary>缩放: 0 缩小, 1 放大</summary>
    public class ZoomControl : ButtonStrip
    {
        public ZoomControl() : base(2, 0, false, "Zoom out", "Zoom in") { }
    }
}
