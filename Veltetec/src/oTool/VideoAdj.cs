using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>
    /// 图像调整面板 (videoAdj, DocvideoAdj): 预览/拍照分辨率, 拍照文件类型, DPI, 裁切方式, 双摄区域,
    /// 无线, 分色增强.
    /// </summary>
    public class VideoAdj : ToolPanel
    {
        public Label Label1;
        public Panel pllbcbPreviewRes;
        public Label lbcbPreviewRes;
        public ComboBoxEx CbPreviewRes;
        public Label Label2;
        public Panel pllbcbSnapRes;
        public Label lbcbSnapRes;
        public ComboBoxEx CbSnapRes;
        public Label Label3;
        public ComboBoxEx CbSnapFileType;
        public RadioButtonEx RdDeviceDpi;
        public RadioButtonEx RdA4Dpi;
        public CheckBox Ck_ImageAdd_4K_3840;
        /// <summary>裁切方式: 不裁切/单裁切/多裁切/手动单裁切 (同组单选)</summary>
        public GroupBoxEx KOWndClipBox;
        public RadioButtonEx CkNoClip;
        public RadioButtonEx CkSingleClip;
        public RadioButtonEx CkMutilClip;
        public RadioButtonEx CkManualSingleClip;
        /// <summary>双摄拍照区域: 全幅/左右/上下</summary>
        public GroupBoxEx twoCamBox;
        public CheckBox CkPic0;
        public CheckBox CkPic1;
        public CheckBox CkPic2;
        public CheckBox CkWireless;
        public Label LbtzColorCurves;
        public CheckBox CktextCorler;
        public TrackEditBarEx TzColorCurves;

        public VideoAdj()
        {
            SuspendLayout();
            Label1 = Add<Label>("Label1");
            pllbcbPreviewRes = Add<Panel>("pllbcbPreviewRes");
            lbcbPreviewRes = Add<Label>(pllbcbPreviewRes, "lbcbPreviewRes");
            CbPreviewRes = Add<ComboBoxEx>("CbPreviewRes");
            Label2 = Add<Label>("Label2");
            pllbcbSnapRes = Add<Panel>("pllbcbSnapRes");
            lbcbSnapRes = Add<Label>(pllbcbSnapRes, "lbcbSnapRes");
            CbSnapRes = Add<ComboBoxEx>("CbSnapRes");
            Label3 = Add<Label>("Label3");
            CbSnapFileType = Add<ComboBoxEx>("CbSnapFileType");
            RdDeviceDpi = Add<RadioButtonEx>("RdDeviceDpi");
            RdA4Dpi = Add<RadioButtonEx>("RdA4Dpi");
            Ck_ImageAdd_4K_3840 = Add<CheckBox>("Ck_ImageAdd_4K_3840");
            KOWndClipBox = Add<GroupBoxEx>("KOWndClipBox");
            CkNoClip = Add<RadioButtonEx>(KOWndClipBox, "CkNoClip");
            CkSingleClip = Add<RadioButtonEx>(KOWndClipBox, "CkSingleClip");
            CkMutilClip = Add<RadioButtonEx>(KOWndClipBox, "CkMutilClip");
            CkManualSingleClip = Add<RadioButtonEx>(KOWndClipBox, "CkManualSingleClip");
            twoCamBox = Add<GroupBoxEx>("twoCamBox");
            CkPic0 = Add<CheckBox>(twoCamBox, "CkPic0");
            CkPic1 = Add<CheckBox>(twoCamBox, "CkPic1");
            CkPic2 = Add<CheckBox>(twoCamBox, "CkPic2");
            CkWireless = Add<CheckBox>("CkWireless");
            LbtzColorCurves = Add<Label>("LbtzColorCurves");
            CktextCorler = Add<CheckBox>("CktextCorler");
            TzColorCurves = Add<TrackEditBarEx>("TzColorCurves");

            pllbcbPreviewRes.Size = pllbcbSnapRes.Size = new Size(180, 20);
            foreach (ComboBoxEx cb in new ComboBoxEx[] { CbPreviewRes, CbSnapRes, CbSnapFileType })
            {
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                cb.Width = 180;
            }
            RdDeviceDpi.Checked = true;
            CkNoClip.Checked = true;
            CkPic0.Checked = true;
            TzColorCurves.Min = 0;
            TzColorCurves.Max = 100;
            Size = new Size(210, 700);
            ResumeLayout(false);
        }
    }
}
