using System.Drawing;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 可设字体与前景色的提示 (oTrackBar / oTrackBarEx 显示当前值)
    /// </summary>
    public class ToolTipEx : ToolTip
    {
        public Font Font { get; set; } = Control.DefaultFont;

        /// <summary>最近一次显示的文本</summary>
        public string Text { get; set; } = string.Empty;

        public ToolTipEx()
        {
            OwnerDraw = true;
            Popup += (s, e) =>
            {
                Size sz = TextRenderer.MeasureText(Text, Font);
                e.ToolTipSize = new Size(sz.Width + 6, sz.Height + 4);
            };
            Draw += (s, e) =>
            {
                e.DrawBackground();
                e.DrawBorder();
                TextRenderer.DrawText(e.Graphics, e.ToolTipText, Font, e.Bounds, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            };
        }
    }
}
