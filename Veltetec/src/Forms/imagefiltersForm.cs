namespace Veltetec
{
    /// <summary>
    /// Floating window for the image filters.
    /// MainForm moves flowLayoutPanel1 into it at y = 30 and sizes it; its FormClosing handler cancels the
    /// close, so closing only hides the window.
    /// </summary>
    public class imagefiltersForm : FloatToolForm
    {
    }
}
