using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>
    /// 相机参数面板 (videoParam, frame.VideoParam): 曝光, 白平衡, RGB, 亮度/对比度/饱和度/清晰度/伽马,
    /// 背光补偿, 电源频率, LED, 对焦. 控件自上而下放在 fpnVideoParam 里.
    /// </summary>
    public class VideoParam : ToolPanel
    {
        public TipButton btDefaultVideoParma;
        public FlowLayoutPanel plSaveVideoParam;
        public CheckBox CkSaveVideoParam;
        public CheckBox CkExposure;
        /// <summary>曝光方式 (同组单选) 与自定义曝光</summary>
        public GroupBoxEx GbExp;
        public RadioButtonEx Ck_FullExp;
        public RadioButtonEx CK_CenterExp;
        public RadioButtonEx CK_9ProntExp;
        public CheckBox Ck_UserExp;
        public TipButton btOneExp;
        public Label lbbtOneExp;
        public oButton btUserExp;
        public Label lbbtUserExp;
        public TipButton BtSingExp;
        public TrackEditBarEx TeExposure;
        public TrackEditBarEx TeGain;
        public CheckBox CkWb;
        public FlowLayoutPanel plOneWB;
        public TipButton btOneWB;
        public Label lbbtOneWB;
        public FlowLayoutPanel plUserWB;
        public oButton btUserWB;
        public Label lbbtUserWB;
        public CheckBox ck_UserWB;
        public TipButton BtSingWB;
        public TrackEditBarEx TeWb;
        public Label LbteR;
        public TrackEditBarEx TeR;
        public Label LbteG;
        public TrackEditBarEx TeG;
        public Label LbteB;
        public TrackEditBarEx TeB;
        public FlowLayoutPanel plBrightness;
        public Label lbteBrightness;
        public Label Label4;
        public TrackEditBarEx TeBrightness;
        public FlowLayoutPanel plContrast;
        public Label lbteContrast;
        public Label Label6;
        public TrackEditBarEx TeContrast;
        public FlowLayoutPanel plSaturation;
        public Label lbteSaturation;
        public Label Label7;
        public TrackEditBarEx TeSaturation;
        public FlowLayoutPanel plSharpeness;
        public Label lbteSharpeness;
        public TrackEditBarEx TeSharpeness;
        public Label lbGamma;
        public TrackEditBarEx TeGamma;
        public FlowLayoutPanel plBacklightComp;
        public Label Label10;
        public TrackEditBarEx TeBacklightComp;
        public Label Label9;
        public Label lbcbPowerline;
        public ComboBoxEx CbPowerline;
        public FlowLayoutPanel plLed;
        public CheckBox CkLed;
        public TrackEditBarEx TeLed;
        public CheckBox Ckautoaf;
        public TrackEditBarEx Teautoaf;
        /// <summary>调试: 自定义曝光的起始值与步长</summary>
        public GroupBoxEx gB_Debug;
        public TextBox txt_satrt_exp;
        public TextBox txt_step_exp;

        /// <summary>放全部控件的流式面板</summary>
        public FlowLayoutPanel fpnVideoParam { get { return Flow; } }

        /// <summary>清晰度的标题 (与 lbteSharpeness 是同一个标签)</summary>
        public Label LbteSharpeness { get { return lbteSharpeness; } }

        public VideoParam()
        {
            SuspendLayout();
            Flow.Name = "fpnVideoParam";
            btDefaultVideoParma = Add<TipButton>("btDefaultVideoParma");
            plSaveVideoParam = Add<FlowLayoutPanel>("plSaveVideoParam");
            CkSaveVideoParam = Add<CheckBox>(plSaveVideoParam, "CkSaveVideoParam");
            CkExposure = Add<CheckBox>("CkExposure");
            GbExp = Add<GroupBoxEx>("GbExp");
            Ck_FullExp = Add<RadioButtonEx>(GbExp, "Ck_FullExp");
            CK_CenterExp = Add<RadioButtonEx>(GbExp, "CK_CenterExp");
            CK_9ProntExp = Add<RadioButtonEx>(GbExp, "CK_9ProntExp");
            Ck_UserExp = Add<CheckBox>(GbExp, "Ck_UserExp");
            btOneExp = Add<TipButton>("btOneExp");
            lbbtOneExp = Add<Label>("lbbtOneExp");
            btUserExp = Add<oButton>("btUserExp");
            lbbtUserExp = Add<Label>("lbbtUserExp");
            BtSingExp = Add<TipButton>("BtSingExp");
            TeExposure = Add<TrackEditBarEx>("TeExposure");
            TeGain = Add<TrackEditBarEx>("TeGain");
            CkWb = Add<CheckBox>("CkWb");
            plOneWB = Add<FlowLayoutPanel>("plOneWB");
            btOneWB = Add<TipButton>(plOneWB, "btOneWB");
            lbbtOneWB = Add<Label>(plOneWB, "lbbtOneWB");
            plUserWB = Add<FlowLayoutPanel>("plUserWB");
            btUserWB = Add<oButton>(plUserWB, "btUserWB");
            lbbtUserWB = Add<Label>(plUserWB, "lbbtUserWB");
            ck_UserWB = Add<CheckBox>("ck_UserWB");
            BtSingWB = Add<TipButton>("BtSingWB");
            TeWb = Add<TrackEditBarEx>("TeWb");
            LbteR = Add<Label>("LbteR");
            TeR = Add<TrackEditBarEx>("TeR");
            LbteG = Add<Label>("LbteG");
            TeG = Add<TrackEditBarEx>("TeG");
            LbteB = Add<Label>("LbteB");
            TeB = Add<TrackEditBarEx>("TeB");
            plBrightness = Add<FlowLayoutPanel>("plBrightness");
            lbteBrightness = Add<Label>(plBrightness, "lbteBrightness");
            Label4 = Add<Label>(plBrightness, "Label4");
            TeBrightness = Add<TrackEditBarEx>("TeBrightness");
            plContrast = Add<FlowLayoutPanel>("plContrast");
            lbteContrast = Add<Label>(plContrast, "lbteContrast");
            Label6 = Add<Label>(plContrast, "Label6");
            TeContrast = Add<TrackEditBarEx>("TeContrast");
            plSaturation = Add<FlowLayoutPanel>("plSaturation");
            lbteSaturation = Add<Label>(plSaturation, "lbteSaturation");
            Label7 = Add<Label>(plSaturation, "Label7");
            TeSaturation = Add<TrackEditBarEx>("TeSaturation");
            plSharpeness = Add<FlowLayoutPanel>("plSharpeness");
            lbteSharpeness = Add<Label>(plSharpeness, "lbteSharpeness");
            TeSharpeness = Add<TrackEditBarEx>("TeSharpeness");
            lbGamma = Add<Label>("lbGamma");
            TeGamma = Add<TrackEditBarEx>("TeGamma");
            plBacklightComp = Add<FlowLayoutPanel>("plBacklightComp");
            Label10 = Add<Label>(plBacklightComp, "Label10");
            TeBacklightComp = Add<TrackEditBarEx>("TeBacklightComp");
            Label9 = Add<Label>("Label9");
            lbcbPowerline = Add<Label>("lbcbPowerline");
            CbPowerline = Add<ComboBoxEx>("CbPowerline");
            plLed = Add<FlowLayoutPanel>("plLed");
            CkLed = Add<CheckBox>(plLed, "CkLed");
            TeLed = Add<TrackEditBarEx>("TeLed");
            Ckautoaf = Add<CheckBox>("Ckautoaf");
            Teautoaf = Add<TrackEditBarEx>("Teautoaf");
            gB_Debug = Add<GroupBoxEx>("gB_Debug");
            txt_satrt_exp = Add<TextBox>(gB_Debug, "txt_satrt_exp");
            txt_step_exp = Add<TextBox>(gB_Debug, "txt_step_exp");

            // 电源频率: 序号 0 为 50Hz, 1 为 60Hz (Powerline.Val 1/2); 有的相机直接用 Val 作序号, 所以留第 3 项
            CbPowerline.DropDownStyle = ComboBoxStyle.DropDownList;
            CbPowerline.Items.AddRange(new object[] { "50Hz", "60Hz", "Auto" });
            CbPowerline.SelectedIndex = 0;
            Ck_FullExp.Checked = true;
            foreach (TrackEditBarEx te in new TrackEditBarEx[] { TeR, TeG, TeB })
            {
                te.Min = 0;
                te.Max = 255;
            }
            TeLed.Min = 0;
            TeLed.Max = 4;
            txt_satrt_exp.Text = "0";
            txt_step_exp.Text = "1";
            gB_Debug.Visible = false;
            Size = new Size(210, 900);
            ResumeLayout(false);
        }
    }
}
