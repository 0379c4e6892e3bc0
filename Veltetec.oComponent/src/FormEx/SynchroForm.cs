using System.Windows.Forms;

namespace Veltetec.oComponent.FormEx
{
    /// <summary>
    /// 背景与子控件同步绘制的窗体 (TabControlEx 按 BackgroundDrawMode 绘制背景)
    /// </summary>
    public class SynchroForm : Form
    {
        private BackgroundDrawMode backgroundDrawMode = BackgroundDrawMode.BackColor;

        public BackgroundDrawMode BackgroundDrawMode
        {
            get { return backgroundDrawMode; }
            // Invalidate(true) also repaints child controls, so those drawing by
            // BackgroundDrawMode pick up the change.
            set { backgroundDrawMode = value; Invalidate(true); }
        }
    }
}
