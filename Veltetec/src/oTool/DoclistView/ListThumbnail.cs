using System.Drawing;
using Veltetec.oComponent;

namespace Veltetec.oTool.DoclistView
{
    /// <summary>文件列表的显示方式 (DoclistThumbnail): 0 详细列表, 1 大图标, 2 幻灯片</summary>
    public class ListThumbnail : ButtonStrip
    {
        public ListThumbnail() : base(3, 0, false, "Details", "Large icons", "Slideshow") { }
    }

    /// <summary>下一张图片 (btNextPicture): 按钮 BtNextPic</summary>
    public class NextPicture : ToolPanel
    {
        public TipButton BtNextPic;

        public NextPicture()
        {
            BtNextPic = Add<TipButton>("BtNextPic");
            BtNextPic.Text = ">";
            BtNextPic.Size = new Size(32, 32);
            Size = new Size(40, 40);
        }
    }

    /// <summary>上一张图片 (btPrePictrue): 按钮 BtPrePic</summary>
    public class PrePicture : ToolPanel
    {
        public TipButton BtPrePic;

        public PrePicture()
        {
            BtPrePic = Add<TipButton>("BtPrePic");
            BtPrePic.Text = "<";
            BtPrePic.Size = new Size(32, 32);
            Size = new Size(40, 40);
        }
    }
}
