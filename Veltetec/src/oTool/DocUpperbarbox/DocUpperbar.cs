using System;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool.DocUpperbarbox
{
    /// <summary>图像特效 (DocspecialEffects): 0..12, 每个按钮下一个标签 lb0..lb12</summary>
    public class SpecialEffects : ButtonStrip
    {
        public SpecialEffects() : base(13, 4, true) { }

        public Label lb0 { get { return LabelAt(0); } }
        public Label lb1 { get { return LabelAt(1); } }
        public Label lb2 { get { return LabelAt(2); } }
        public Label lb3 { get { return LabelAt(3); } }
        public Label lb4 { get { return LabelAt(4); } }
        public Label lb5 { get { return LabelAt(5); } }
        public Label lb6 { get { return LabelAt(6); } }
        public Label lb7 { get { return LabelAt(7); } }
        public Label lb8 { get { return LabelAt(8); } }
        public Label lb9 { get { return LabelAt(9); } }
        public Label lb10 { get { return LabelAt(10); } }
        public Label lb11 { get { return LabelAt(11); } }
        public Label lb12 { get { return LabelAt(12); } }
    }

    /// <summary>裁切与图像尺寸 (clipSizeAdj): 按钮 BtClip, BtImageSizeSet 与它们下面的标签</summary>
    public class ClipSizeAdj : ToolPanel
    {
        public TipButton BtClip;
        public Label lbClip;
        public TipButton BtImageSizeSet;
        public Label lbImageSizeSet;

        public ClipSizeAdj()
        {
            SuspendLayout();
            BtClip = Add<TipButton>("BtClip");
            lbClip = Add<Label>("lbClip");
            BtImageSizeSet = Add<TipButton>("BtImageSizeSet");
            lbImageSizeSet = Add<Label>("lbImageSizeSet");
            Size = new Size(110, 120);
            ResumeLayout(false);
        }
    }

    /// <summary>文档页结果区的两个页签按钮 (tabMacpic): Bttable1, Bttable2; 单击的那个选中, 另一个取消</summary>
    public class MacpicTab : ToolPanel
    {
        public TipButton Bttable1;
        public TipButton Bttable2;

        public MacpicTab()
        {
            SuspendLayout();
            Flow.FlowDirection = FlowDirection.LeftToRight;
            Bttable1 = Add<TipButton>("Bttable1");
            Bttable2 = Add<TipButton>("Bttable2");
            Bttable1.Click += new EventHandler(Table_Click);
            Bttable2.Click += new EventHandler(Table_Click);
            Size = new Size(200, 36);
            ResumeLayout(false);
        }

        void Table_Click(object sender, EventArgs e)
        {
            Bttable1.Selected = sender == Bttable1;
            Bttable2.Selected = sender == Bttable2;
        }
    }
}
