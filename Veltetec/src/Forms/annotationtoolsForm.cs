namespace Veltetec
{
    /// <summary>
    /// Floating window for the annotation (text and picture) tools.
    /// MainForm moves DocinsertFontPic into it at y = 30 and sizes it; its FormClosing handler cancels the
    /// close, so closing only hides the window.
    /// </summary>
    public class annotationtoolsForm : FloatToolForm
    {
    }
}
