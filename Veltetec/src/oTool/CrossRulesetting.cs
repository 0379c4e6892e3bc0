using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>
    /// 十字尺设置面板 (crossRulesetting, DoccrossRulesetting): 显示十字尺, 颜色, 透明度, 字号.
    /// </summary>
    public class CrossRulesetting : ToolPanel
    {
        public TipButton BtCrossRule;
        public CheckBox ck_crossRulese_visble;
        public ColorControl ccColor;
        /// <summary>透明度 0..100</summary>
        public TrackEditBarEx TeCrossRuleParent;
        public TipButton BtSetCrossRuleFontSize;

        public CrossRulesetting()
        {
            SuspendLayout();
            BtCrossRule = Add<TipButton>("BtCrossRule");
            ck_crossRulese_visble = Add<CheckBox>("ck_crossRulese_visble");
            ccColor = Add<ColorControl>("ccColor");
            TeCrossRuleParent = Add<TrackEditBarEx>("TeCrossRuleParent");
            BtSetCrossRuleFontSize = Add<TipButton>("BtSetCrossRuleFontSize");
            TeCrossRuleParent.Min = 0;
            TeCrossRuleParent.Max = 100;
            Size = new Size(210, 230);
            ResumeLayout(false);
        }
    }
}
