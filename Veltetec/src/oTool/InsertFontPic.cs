using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>
    /// 插入面板 (insertFontPic, DocinsertFontPic, frame.InsertFontPic): 插入文字/图片/表格, 字号, 文字颜色,
    /// 截屏 1..4, 裁切, 复制到剪贴板, 截屏时隐藏本程序.
    /// </summary>
    public class InsertFontPic : ToolPanel
    {
        public oButton BtInsertFont;
        public oButton BtSetFontSize;
        public ColorControl FontColorset;
        public TipButton BtInsertPic;
        public TipButton BtInsertTable;
        public Label label1;
        public TipButton BtScreenShots1;
        public TipButton BtScreenShots2;
        public TipButton BtScreenShots3;
        public TipButton BtScreenShots4;
        public CheckBox CkCapHide;
        public TipButton BtClip;
        public TipButton BtToClipBoard;

        public InsertFontPic()
        {
            SuspendLayout();
            BtInsertFont = Add<oButton>("BtInsertFont");
            BtSetFontSize = Add<oButton>("BtSetFontSize");
            FontColorset = Add<ColorControl>("FontColorset");
            BtInsertPic = Add<TipButton>("BtInsertPic");
            BtInsertTable = Add<TipButton>("BtInsertTable");
            label1 = Add<Label>("label1");
            BtScreenShots1 = Add<TipButton>("BtScreenShots1");
            BtScreenShots2 = Add<TipButton>("BtScreenShots2");
            BtScreenShots3 = Add<TipButton>("BtScreenShots3");
            BtScreenShots4 = Add<TipButton>("BtScreenShots4");
            CkCapHide = Add<CheckBox>("CkCapHide");
            BtClip = Add<TipButton>("BtClip");
            BtToClipBoard = Add<TipButton>("BtToClipBoard");
            Size = new Size(210, 460);
            ResumeLayout(false);
        }
    }
}
