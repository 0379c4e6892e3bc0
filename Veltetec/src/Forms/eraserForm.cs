namespace Veltetec
{
    /// <summary>
    /// Floating window for the eraser and background removal tools.
    /// MainForm moves DoctoolEarse into it at y = 30 and sizes it; its FormClosing handler cancels the
    /// close, so closing only hides the window.
    /// </summary>
    public class eraserForm : FloatToolForm
    {
    }
}
