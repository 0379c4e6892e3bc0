namespace Veltetec
{
    /// <summary>
    /// Floating window for the document drawing tools.
    /// MainForm moves DocdrawTool into it at y = 30 and sizes it; its FormClosing handler cancels the
    /// close, so closing only hides the window.
    /// </summary>
    public class DrawToolForm : FloatToolForm
    {
    }
}
