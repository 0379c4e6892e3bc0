namespace Veltetec
{
    /// <summary>
    /// Floating window for the cross rule settings.
    /// MainForm moves DoccrossRulesetting into it at y = 30 and sizes it; its FormClosing handler cancels the
    /// close, so closing only hides the window.
    /// </summary>
    public class CrossRulesForm : FloatToolForm
    {
    }
}
