using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 双缓冲的列表视图 (文档页的缩略图/文件列表), 加载大量缩略图时不闪烁.
    /// </summary>
    public class ListViewEx : ListView
    {
        public ListViewEx()
        {
            // AllPaintingInWmPaint skips the separate background erase, which together with the
            // back buffer stops flicker.
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }
    }
}
