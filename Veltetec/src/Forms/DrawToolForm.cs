namespace Veltetec
{
    /// <summary>
    /// Floating window for the document drawing tools.
    /// MainForm moves DocdrawTool into it at y = 30 and sizes it; its FormClosing handler cancels the
    /// close, so closing only hides the window.
    /// </summary>
    public class DrawToolForm : FloatToolForm
    {
        /// <summary>Wide enough for DocdrawTool (6 columns, 220 px) at x = 1, with a 1-pixel margin on each side.</summary>
        public DrawToolForm()
        {
            this.ClientSize = new System.Drawing.Size(222, this.ClientSize.Height);
        }
    }
}
