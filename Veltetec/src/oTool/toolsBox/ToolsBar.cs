namespace Veltetec.oTool.toolsBox
{
    /// <summary>屏幕工具 (toolsbar, Doctoolsbar): 0..8, 处理程序按序号调 KoUseTool</summary>
    public class ToolsBar : ButtonStrip
    {
        public ToolsBar() : base(9, 5, false) { }
    }
}
