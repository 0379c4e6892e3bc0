using System.Drawing;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>导出工具 (MainForm 字段 ExportTool): 导出到 Word / Excel</summary>
    public class ExportTool : ToolPanel
    {
        public TipButton BtExportWord;
        public TipButton BtExportExcel;

        public ExportTool()
        {
            SuspendLayout();
            BtExportWord = Add<TipButton>("BtExportWord");
            BtExportExcel = Add<TipButton>("BtExportExcel");
            Size = new Size(110, 80);
            ResumeLayout(false);
        }
    }
}
