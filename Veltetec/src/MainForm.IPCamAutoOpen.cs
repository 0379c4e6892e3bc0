using System;
using System.Windows.Forms;
using System.IO;
using Veltetec.oTool;
using Veltetec.oComponent;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;



using System.Drawing.Drawing2D;

using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using Veltetec.oComponent;
using System.Drawing.Imaging;

namespace Veltetec
{
    partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Opens only the first camera in mIPCamApc and sets up the IP camera screen for it. An
        /// empty list returns at once. Every pass through the loop ends in a break, so the body
        /// runs at most once.
        /// </summary>
        private void IPCamAutoOpen()
        {
            // With no configured cameras, nothing on the form is changed.
            if (mIPCamApc.Count == 0) return;
            int xIndex = 0;
            while (xIndex < mIPCamApc.Count)
            {
                // This guard and the breaks below keep the handling to index 0.
                if (xIndex >= 1) return;

                this.lbWiFiConond.Font = new System.Drawing.Font(frame.CurFont.Name, 30F);
                // Centres the label in the panel. For example, a panel 800 wide with a label 200
                // wide gives x = 400 - 100 = 300.
                lbWiFiConond.Location = new System.Drawing.Point((spEx3.Panel1.Width / 2) - lbWiFiConond.Width / 2, (spEx3.Panel1.Height / 2) - lbWiFiConond.Height / 2);
                lbWiFiConond.Visible = true;
                lbWiFiConond.BringToFront();

                // Both handles start at zero, so if OnLoginIn does not set them they stay zero.
                // The check on Select_hOpenChannel below relies on that.
                IntPtr mOpenHandle = IntPtr.Zero;
                IntPtr mServerHandle = IntPtr.Zero;
                // The sub channel is forced to 0 here, so the nSubChannel == 1 branch further down
                // is not taken on this path.
                mIPCamApc[xIndex].nSubChannel = 0;
                this.selectIPCam_IP = mIPCamApc[xIndex].szIp;

                OnLoginIn(mIPCamApc[xIndex].szIp, mIPCamApc[xIndex].port.ToString(), mIPCamApc[xIndex].szDeviceName, mIPCamApc[xIndex].szUserName, mIPCamApc[xIndex].szUserPsw,
                          mIPCamApc[xIndex].nSubChannel, 1, ref mOpenHandle, ref mServerHandle, pb_SSKDK0, spEx3.Panel1);
                // The handles are kept on the camera entry and also in the Select_ fields. The
                // anti-fog and sharpness handlers read Select_mServerHandle.
                mIPCamApc[xIndex].hOpenChannel = this.Select_hOpenChannel = mOpenHandle;
                mIPCamApc[xIndex].mServerHandle = this.Select_mServerHandle = mServerHandle;


                mIPCamApc[xIndex].mVisbleDisplay = true;

                // The list is cleared before it is filled, so repeated calls do not duplicate
                // entries. Index 0 makes ".jpg" the default.
                this.videoAdj.CbSnapFileType.Items.Clear();
                this.videoAdj.CbSnapFileType.Items.Add(".jpg");
                this.videoAdj.CbSnapFileType.Items.Add(".bmp");
                this.videoAdj.CbSnapFileType.Items.Add(".png");
                this.videoAdj.CbSnapFileType.SelectedIndex = 0;

                IPCam_Select_Index = xIndex;
                this.IPCam_BtSpeedMode.Visible = this.IPCam_BtHeightMode.Visible = false;

                this.IPCam_BtSpeedMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtSpeedMode");
                this.IPCam_BtHeightMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtHeightMode");
                this.ckHeightSnapShot.Text = oLang.oReadLangFromIni("MainForm", "Text_ckHeightSnapShot");

                string xXX = "oTool.Resources.ChangeScreen.";
                this.IPCam_BtSpeedMode.ImageDefault = Rs.GetEmbeddedResourceImage(xXX + "BtSpeedMode02.png");
                this.IPCam_BtSpeedMode.ImageOver = Rs.GetEmbeddedResourceImage(xXX + "BtSpeedMode04.png");
                this.IPCam_BtSpeedMode.ImageSelect = Rs.GetEmbeddedResourceImage(xXX + "BtSpeedMode03.png");
                this.IPCam_BtSpeedMode.ImageDisable = Rs.GetEmbeddedResourceImage(xXX + "BtSpeedMode01.png");

                this.IPCam_BtHeightMode.ImageDefault = Rs.GetEmbeddedResourceImage(xXX + "BtHeightMode02.png");
                this.IPCam_BtHeightMode.ImageOver = Rs.GetEmbeddedResourceImage(xXX + "BtHeightMode04.png");
                this.IPCam_BtHeightMode.ImageSelect = Rs.GetEmbeddedResourceImage(xXX + "BtHeightMode03.png");
                this.IPCam_BtHeightMode.ImageDisable = Rs.GetEmbeddedResourceImage(xXX + "BtHeightMode01.png");

                this.IPCam_Select_nSubChannel = mIPCamApc[xIndex].nSubChannel;

                // Removing the handlers here and adding them back after the branch keeps exactly
                // one subscription each, however often this method runs.
                this.IPCam_BtHeightMode.Click -= new EventHandler(IPCam_BtHeightMode_Click);
                this.IPCam_BtSpeedMode.Click -= new EventHandler(IPCam_BtSpeedMode_Click);

                // Exactly one of the two mode buttons ends up Selected, and the height snapshot
                // box is shown only in speed mode.
                if ((mIPCamApc[xIndex].nSubChannel == 1))
                {
                    this.IPCam_BtSpeedMode.Selected = true;
                    this.IPCam_BtHeightMode.Selected = false;
                    this.ckHeightSnapShot.Visible = true;

                    xXX = "oTool.Resources.ChangeScreen.";
                    this.IPCam_BtHeightMode.ImageDefault = Rs.GetEmbeddedResourceImage(xXX + "BtHeightMode02.png");
                    xXX = "oTool.Resources.ChangeScreen.";
                    this.IPCam_BtSpeedMode.ImageDefault = Rs.GetEmbeddedResourceImage(xXX + "BtSpeedMode03.png");
                }
                else
                {
                    this.IPCam_BtSpeedMode.Selected = false;
                    this.IPCam_BtHeightMode.Selected = true;
                    this.ckHeightSnapShot.Visible = false;
                    xXX = "oTool.Resources.ChangeScreen.";
                    this.IPCam_BtHeightMode.ImageDefault = Rs.GetEmbeddedResourceImage(xXX + "BtHeightMode03.png");
                    xXX = "oTool.Resources.ChangeScreen.";
                    this.IPCam_BtSpeedMode.ImageDefault = Rs.GetEmbeddedResourceImage(xXX + "BtSpeedMode02.png");
                }
                this.IPCam_BtHeightMode.Click += new EventHandler(IPCam_BtHeightMode_Click);
                this.IPCam_BtSpeedMode.Click += new EventHandler(IPCam_BtSpeedMode_Click);

                // TCPMode 1 waits with DelaySeconds(3). Every other mode uses Delay(1).
                if (TCPMode == 1)
                    DelaySeconds(3);
                else
                    Delay(1);
                this.IPCam_lbZoom.Visible = false;

                // A zero open handle stops the set-up here. The controls below are then left as
                // they were.
                if (this.Select_hOpenChannel != IntPtr.Zero)
                {
                    IsIPCAM_mode = 0;

                    cbVideoDevice.Visible = false;
                    videoTool.Bt0.Visible = videoTool.Bt2.Visible = videoTool.Bt3.Visible = videoTool.Bt4.Visible = videoTool.Bt5.Visible = videoTool.Bt6.Visible = videoTool.Bt7.Visible = videoTool.Bt8.Visible = videoTool.Bt9.Visible = videoTool.Bt10.Visible = false;
                    videoTool.Lb0.Visible = videoTool.Lb1.Visible = videoTool.Lb2.Visible = videoTool.Lb3.Visible = videoTool.Lb4.Visible = videoTool.Lb5.Visible = videoTool.Lb6.Visible = videoTool.Lb7.Visible = videoTool.Lb8.Visible = videoTool.Lb9.Visible = videoTool.Lb10.Visible = false;
                    // The capture controls are changed only when the first tab is active.
                    if (tabBar.SelectedIndex == 0)
                    {
                        this.t_leftRota.Visible = this.view_counterclockwise.Visible = false;
                        this.t_rightRota.Visible = this.view_clockwise.Visible = false;
                        this.acquire_Preview.Visible = false;
                        this.t_StopPreview.Visible = false;
                        this.acquire_.Visible = false;
                        this.btInputVideoParam.Visible = false;
                        this.btoutputVideoParam.Visible = false;

                        this.acquire_capture.Enabled = true;
                        this.acquire_timecapture.Enabled = true;
                        this.videoAdj.CbPreviewRes.Visible = false;
                        this.videoAdj.pllbcbPreviewRes.Visible = false;
                        this.videoAdj.CbSnapRes.Visible = false;
                        this.videoAdj.pllbcbSnapRes.Visible = false;
                        this.videoAdj.CbSnapFileType.Visible = true;

                        this.t_record.Enabled = this.t_Preview.Enabled = this.t_Snapshot.Enabled = this.t_timerSnapshot.Enabled = true;
                        this.t_Preview.Checked = true;
                    }
                }
                else
                {
                    break;
                }

                this.objectTool.Enabled = false;
                this.ToolEdit.Visible = false;

                //高级控件背景色换成右侧，添加IPCam属性控件
                //右侧客件控件
                this.IPCam_ckExp.ForeColor = this.videoParam.CkExposure.ForeColor;
                this.IPCam_ckExp.BackColor = this.videoParam.CkExposure.BackColor;
                this.IPCam_ckExp.Text = this.videoParam.CkExposure.Text;


                this.IPCam_ckAwb.ForeColor = this.videoParam.CkExposure.ForeColor;
                this.IPCam_ckAwb.Text = this.videoParam.CkWb.Text;

                this.IPCam_lbBrightness.ForeColor = this.videoParam.CkExposure.ForeColor;
                this.IPCam_lbBrightness.BackColor = this.videoParam.CkExposure.BackColor;
                this.IPCam_lbBrightness.Text = this.videoParam.Label4.Text;


                this.IPCam_lbContrast.ForeColor = this.videoParam.CkExposure.ForeColor;
                this.IPCam_lbContrast.BackColor = this.videoParam.CkExposure.BackColor;
                this.IPCam_lbContrast.Text = this.videoParam.Label6.Text;

                this.IPCam_lbSaturation.ForeColor = this.videoParam.CkExposure.ForeColor;
                this.IPCam_lbSaturation.BackColor = this.videoParam.CkExposure.BackColor;
                this.IPCam_lbSaturation.Text = this.videoParam.Label7.Text;

                this.IPCam_teG.BackColor = IPCam_teR.BackColor = this.IPCam_teB.BackColor = this.IPCam_teExp.BackColor = this.IPCam_teBrightness.BackColor = this.IPCam_teContrast.BackColor = this.IPCam_teSaturation.BackColor = this.videoParam.CkExposure.BackColor;

                xXX = "oTool.Resources.DefaultVideoPrama.";
                this.IPCam_btDefaultPam.ForeColor = this.videoParam.CkExposure.ForeColor;
                this.IPCam_btDefaultPam.BackColor = this.videoParam.CkExposure.BackColor;
                this.IPCam_btDefaultPam.Text = this.videoParam.btDefaultVideoParma.Text;


                this.IPCam_btDefaultPam.ImageDefault = Rs.GetEmbeddedResourceImage(xXX + "DefPrama_default.png");
                this.IPCam_btDefaultPam.ImageOver = Rs.GetEmbeddedResourceImage(xXX + "DefPrama_over.png");
                this.IPCam_btDefaultPam.ImageSelect = Rs.GetEmbeddedResourceImage(xXX + "DefPrama_down.png");
                this.IPCam_btDefaultPam.ImageDisable = Rs.GetEmbeddedResourceImage(xXX + "DefPrama_disable.png");
                SSHDK_VideoPram.ForeColor = this.videoParam.ForeColor;
                SSHDK_VideoPram.BackColor = this.videoParam.BackColor;
                foreach (Control obj in SSHDK_VideoPram.Controls)
                {
                    obj.Font = frame.CurFont;
                    obj.ForeColor = this.videoParam.TeContrast.ForeColor;
                    obj.BackColor = this.videoParam.TeContrast.BackColor;
                }
                // These replace the images loaded from resources above, so the button matches the
                // default button in videoParam.
                this.IPCam_btDefaultPam.ImageDefault = this.videoParam.btDefaultVideoParma.ImageDefault;
                this.IPCam_btDefaultPam.ImageSelect = this.videoParam.btDefaultVideoParma.ImageSelect;
                this.IPCam_btDefaultPam.ImageOver = this.videoParam.btDefaultVideoParma.ImageOver;
                this.IPCam_btDefaultPam.ImageDisable = this.videoParam.btDefaultVideoParma.ImageDisable;
                this.IPCam_btDefaultPam.Size = this.videoParam.btDefaultVideoParma.Size;
                SSHDK_VideoPram.Dock = DockStyle.Fill;
                SSHDK_VideoPram.Visible = true;
                this.theLowerToolbar.BtTraf.Visible = false;
                this.theLowerToolbar.Flip.Visible = false;
                this.theLowerToolbar.FitMirror.Visible = false;
                this.theLowerToolbar.ScanOcr.Bt1.Visible = this.theLowerToolbar.ScanOcr.Bt2.Visible = false;
                this.theLowerToolbar.Record.Visible = false;
                this.theLowerToolbar.ZoomControl.Visible = false;
                // The camera values are read only with a live server handle. Without one, the
                // sliders and check boxes keep their previous state.
                if (this.Select_mServerHandle != IntPtr.Zero)
                {
                    GetVideoParamsAll(this.Select_mServerHandle, ref isAec, ref expValue, ref wExpTimeMax, ref isAwb, ref wbR, ref wbG, ref wbB, ref BRIGHTNESS, ref HUE, ref CONTRAST, ref SHARPNESS, ref GAMMA, ref SATURATION, ref AUTOBLC, ref BLCLEVEL, ref ANTIFOG, ref AGCLEVEL);

                    #region 自动曝光

                    // Setting Checked in code raises CheckedChanged. Detaching first keeps the
                    // value just read from being sent back to the camera.
                    IPCam_ckExp.CheckedChanged -= IPCam_ckExp_CheckedChanged;
                    // An isAec of 0 shows as a checked box with the manual exposure slider
                    // disabled. Any other value enables the slider.
                    if (isAec == 0)
                    {
                        IPCam_ckExp.Checked = true;
                        IPCam_teExp.Enabled = false;
                    }
                    else
                    {
                        IPCam_ckExp.Checked = false;
                        IPCam_teExp.Enabled = true;
                    }
                    IPCam_ckExp.CheckedChanged += IPCam_ckExp_CheckedChanged;
                    #endregion

                    #region 曝光
                    // The same detach-and-reattach pattern is used for every slider below, so
                    // loading a value does not trigger a write.
                    IPCam_teExp.TrackValueChaned -= IPCam_teExp_TrackValueChaned;
                    // Every slider in this block covers 0 to 255.
                    IPCam_teExp.Max = 255;
                    IPCam_teExp.Min = 0;
                    int xExpToInt = ExpToint(expValue);
                    IPCam_teExp.Value = xExpToInt;
                    IPCam_teExp.TrackValueChaned += IPCam_teExp_TrackValueChaned;

                    #endregion


                    #region 白平衡

                    IPCam_ckAwb.CheckedChanged -= IPCam_ckAwb_CheckedChanged;
                    // An isAwb of 0 checks the box and locks the R, G and B sliders. Any other
                    // value unlocks them.
                    if (isAwb == 0)
                    {
                        IPCam_ckAwb.Checked = true;

                        IPCam_teR.Enabled = IPCam_teG.Enabled = IPCam_teB.Enabled = false;

                    }
                    else
                    {
                        IPCam_ckAwb.Checked = false;

                        IPCam_teR.Enabled = IPCam_teG.Enabled = IPCam_teB.Enabled = true;
                    }
                    IPCam_ckAwb.CheckedChanged += IPCam_ckAwb_CheckedChanged;

                    IPCam_teR.TrackValueChaned -= IPCam_teR_TrackValueChaned;
                    IPCam_teR.Max = 255;
                    IPCam_teR.Min = 0;

                    int xR = mAWBUshortToInt(wbR);
                    IPCam_teR.Value = xR;
                    IPCam_teR.TrackValueChaned += IPCam_teR_TrackValueChaned;
                    // The G slider is hidden, but it is still loaded and wired like R and B.
                    IPCam_teG.Visible = IPCam_lbG.Visible = false;
                    IPCam_teG.TrackValueChaned -= IPCam_teG_TrackValueChaned;
                    IPCam_teG.Max = 255;
                    IPCam_teG.Min = 0;
                    int xG = mAWBUshortToInt(wbG);
                    IPCam_teG.Value = xG;
                    IPCam_teG.TrackValueChaned += IPCam_teG_TrackValueChaned;

                    IPCam_teB.TrackValueChaned -= IPCam_teB_TrackValueChaned;
                    IPCam_teB.Max = 255;
                    IPCam_teB.Min = 0;
                    int xB = mAWBUshortToInt(wbB);
                    IPCam_teB.Value = xB;
                    IPCam_teB.TrackValueChaned += IPCam_teB_TrackValueChaned;

                    #endregion

                    #region 高级设置

                    //亮度
                    IPCam_teBrightness.TrackValueChaned -= IPCam_teBrightness_TrackValueChaned;
                    IPCam_teBrightness.Max = 255;
                    IPCam_teBrightness.Min = 0;
                    IPCam_teBrightness.Value = BRIGHTNESS;
                    IPCam_teBrightness.TrackValueChaned += IPCam_teBrightness_TrackValueChaned;

                    //对比度
                    IPCam_teContrast.TrackValueChaned -= IPCam_teContrast_TrackValueChaned;
                    IPCam_teContrast.Max = 255;
                    IPCam_teContrast.Min = 0;
                    IPCam_teContrast.Value = CONTRAST;
                    IPCam_teContrast.TrackValueChaned += IPCam_teContrast_TrackValueChaned;

                    //饱和度
                    IPCam_teSaturation.TrackValueChaned -= IPCam_teSaturation_TrackValueChaned;
                    IPCam_teSaturation.Max = 255;
                    IPCam_teSaturation.Min = 0;
                    IPCam_teSaturation.Value = SATURATION;
                    IPCam_teSaturation.TrackValueChaned += IPCam_teSaturation_TrackValueChaned;

                    //锐度
                    teSHARPNESS.TrackValueChaned -= new EventHandler(videoParam_TeSHARPNESS_TrackValueChaned);
                    teSHARPNESS.Max = 255;
                    teSHARPNESS.Min = 0;
                    teSHARPNESS.Value = SHARPNESS;
                    teSHARPNESS.TrackValueChaned += new EventHandler(videoParam_TeSHARPNESS_TrackValueChaned);

                    //gamma
                    teGAMMA.TrackValueChaned -= new EventHandler(videoParam_TeGamma_TrackValueChaned);
                    teGAMMA.Max = 255;
                    teGAMMA.Min = 0;
                    teGAMMA.Value = GAMMA;
                    teGAMMA.TrackValueChaned += new EventHandler(videoParam_TeGamma_TrackValueChaned);

                    //背光补偿
                    teBLCLEVEL.TrackValueChaned -= new EventHandler(videoParam_TeBacklightComp_TrackValueChaned);
                    teBLCLEVEL.Max = 255;
                    teBLCLEVEL.Min = 0;
                    teBLCLEVEL.Value = BLCLEVEL;
                    teBLCLEVEL.TrackValueChaned += new EventHandler(videoParam_TeBacklightComp_TrackValueChaned);

                    //抗雾化
                    CK_ANTIFOG.CheckedChanged -= new System.EventHandler(this.videoParam_RdANTIFOG_CheckedChanged);
                    CK_ANTIFOG.BackColor = teBLCLEVEL.BackColor;
                    // Any ANTIFOG value other than 0 checks the box.
                    if (ANTIFOG == 0)
                    {
                        CK_ANTIFOG.Checked = false;
                    }
                    else
                    {
                        CK_ANTIFOG.Checked = true;
                    }
                    CK_ANTIFOG.CheckedChanged += new System.EventHandler(this.videoParam_RdANTIFOG_CheckedChanged);

                    CK_ColorToBlack.CheckedChanged -= new System.EventHandler(this.CK_ColorToBlack_CheckedChanged);
                    System.Text.StringBuilder xCmd = new System.Text.StringBuilder();
                    System.Text.StringBuilder xColorToBlackValue = new System.Text.StringBuilder();
                    xCmd.Length = 0;
                    xCmd.Append("http://" + selectIPCam_IP + "/cgi-bin/camerasetting_cgi?action=get&user=admin&pwd=YOUR_PASSWORD");
                    // The read waits up to 5000 ms.
                    GetIPCam_ColorAndBlack(xCmd, 5000, ref xColorToBlackValue);
                    // Any value other than "color", in any case, checks the box. That includes an
                    // empty value when the request fails or no ColorToBlack line comes back.
                    if (xColorToBlackValue.ToString().ToLower() == "color")
                        CK_ColorToBlack.Checked = false;
                    else
                        CK_ColorToBlack.Checked = true;
                    CK_ColorToBlack.CheckedChanged += new System.EventHandler(this.CK_ColorToBlack_CheckedChanged);



                    // Removing before adding keeps a single subscription across repeated calls.
                    IPCam_btDefaultPam.Click -= IPCam_btDefaultPam_Click;
                    IPCam_btDefaultPam.Click += IPCam_btDefaultPam_Click;
                    #endregion
                }
                // Index 2 is selected with the handler detached, so this change does not run
                // BtChangeScreen_SelectedIndexChanged.
                theLowerToolbar.ChangeScreen.SelectedIndexChanged -= BtChangeScreen_SelectedIndexChanged;
                theLowerToolbar.ChangeScreen.SelectedIndex = 2;
                theLowerToolbar.ChangeScreen.SelectedIndexChanged += BtChangeScreen_SelectedIndexChanged;

                //全屏
                pb_FullScreenMain.ContextMenuStrip = this.mnFullScreenRight;
                pb_FullScreen.ContextMenuStrip = this.mnFullScreenRight;
                theLowerToolbar.BtFullsen.Click -= btFullsen_Click;
                theLowerToolbar.BtFullsen.Click += btFullsen_Click;



                theLowerToolbar.ScanOcr.SelectedIndexChanged -= scanOcr_SelectedIndexChanged;
                theLowerToolbar.ScanOcr.SelectedIndexChanged += scanOcr_SelectedIndexChanged;

                pb_SSKDK0.MouseEnter -= new EventHandler(pb_SSKDK0_MouseEnter);
                pb_SSKDK0.MouseEnter += new EventHandler(pb_SSKDK0_MouseEnter);
                pb_SSKDK0.MouseWheel -= new MouseEventHandler(pb_SSKDK0_MouseWheel);
                pb_SSKDK0.MouseWheel += new MouseEventHandler(pb_SSKDK0_MouseWheel);

                // The check is tried up to three times, with Delay(1000) and then Delay(2000)
                // between attempts.
                bool xBVS = Veltetec_Product_oThread_Chcek();
                if (!xBVS)
                {
                    Delay(1000);
                    xBVS = Veltetec_Product_oThread_Chcek();
                    if (!xBVS)
                    {
                        Delay(2000);
                        xBVS = Veltetec_Product_oThread_Chcek();
                        if (!xBVS)
                        {
                            // After the third failure, a message is shown and player 0's decoder
                            // is released.
                            this.MsgFromIni2(79);
                            // The zero test stops a second destroy call. Clearing the pointer
                            // afterwards marks the decoder as released.
                            if (hw_Players[0].m_pH264DecCtxl != IntPtr.Zero)
                            {
                                Decode_DestroyCtrl(hw_Players[0].m_pH264DecCtxl);
                                hw_Players[0].m_pH264DecCtxl = IntPtr.Zero;
                                hw_Players[0].IsPlaying = false;
                            }
                            break;
                        }
                    }
                }
                break;
            }
        }
        /// <summary>
        /// 获取网络摄像机当前的色彩模式
        /// </summary>
        public bool GetIPCam_ColorAndBlack(System.Text.StringBuilder picUrl, int timeOut, ref System.Text.StringBuilder ColorToBlack)
        {
            // Returns true once a response has been read, including when no line mentions
            // ColorToBlack, in which case ColorToBlack is left unchanged. Returns false on any
            // exception, or when a matching line has no '='.
            bool xFlag = false;
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(picUrl.ToString());
                request.Method = "GET";
                request.ContentType = "text/html;charset=UTF-8";
                request.KeepAlive = false;
                // HTTP/1.0 with KeepAlive off means each call uses its own connection, closed
                // after the response.
                request.ProtocolVersion = HttpVersion.Version10;
                // Timeout covers GetResponse, in milliseconds.
                request.Timeout = timeOut;
                bool xBians = true;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                // The reader detects the encoding from a byte order mark and otherwise reads as
                // UTF-8.
                System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream(), xBians);
                string xResult = reader.ReadToEnd();
                response.Close();

                String xRstring = xResult;
                string[] xStrArr = xRstring.Split('\n');
                xFlag = true;
                for (int xindex = 0; xindex < xStrArr.Length; xindex++)
                {
                    // Any line containing the text matches. If several match, the last one wins,
                    // because the builder is cleared before each append.
                    if (xStrArr[xindex].ToString().Contains("ColorToBlack"))
                    {
                        string xStr = xStrArr[xindex].ToString();

                        // For "ColorToBlack=Color" the split gives "ColorToBlack" and "Color", so
                        // "Color" is stored. Anything after a second '=' is dropped.
                        string[] xArr = xStr.Split('=');
                        if (xArr.Length >= 2)
                        {
                            ColorToBlack.Length = 0;
                            ColorToBlack.Append(xArr[1].ToString());
                        }
                        else
                        {
                            xFlag = false;
                        }


                    }
                }
            }
            catch (Exception ex1)
            {
                return xFlag;
            }
            return xFlag;
        }
        /// <summary>
        /// 设置网络摄像机的色彩模式
        /// </summary>
        public bool SetIPCam_ColorAndBlack(System.Text.StringBuilder picUrl, int timeOut)
        {
            // The response body is read and discarded. Any exception is caught here and not passed
            // to the caller.
            bool xFlag = false;
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(picUrl.ToString());
                request.Method = "GET";
                request.ContentType = "text/html;charset=UTF-8";
                request.KeepAlive = false;
                request.ProtocolVersion = HttpVersion.Version10;
                request.Timeout = timeOut;
                bool xBians = true;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream(), xBians);
                string xResult = reader.ReadToEnd();
                response.Close();
            }
            catch (Exception ex1)
            {
                return xFlag;
            }
            return xFlag;
        }
        //色彩模式
        private void CK_ColorToBlack_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox xCK = sender as CheckBox;

            // Checked sends "Black" and unchecked sends "Color". The call runs on the UI thread
            // and can block for up to 5000 ms.
            if (xCK.Checked)
            {
                System.Text.StringBuilder xCmd = new System.Text.StringBuilder();
                xCmd.Length = 0;
                xCmd.Append("http://" + selectIPCam_IP + "/cgi-bin/camerasetting_cgi?action=set&ColorToBlack=Black&user=admin&pwd=YOUR_PASSWORD");
                SetIPCam_ColorAndBlack(xCmd, 5000);
            }
            else
            {
                System.Text.StringBuilder xCmd = new System.Text.StringBuilder();
                xCmd.Length = 0;
                xCmd.Append("http://" + selectIPCam_IP + "/cgi-bin/camerasetting_cgi?action=set&ColorToBlack=Color&user=admin&pwd=YOUR_PASSWORD");
                SetIPCam_ColorAndBlack(xCmd, 5000);
            }
        }

        //抗雾化
        private void videoParam_RdANTIFOG_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox xCK = sender as CheckBox;

            // Checked sends 1 and unchecked sends 0 to the currently selected camera.
            if (xCK.Checked)
            {
                SetVideoParamsANTIFOG(this.Select_mServerHandle, 1);
            }
            else
            {
                SetVideoParamsANTIFOG(this.Select_mServerHandle, 0);
            }
        }
        /// <summary>
        /// This is a read-modify-write. The full sensor config is fetched, only anti-fog is marked
        /// valid and changed, and the rest goes back as it was read. Returns false if either SDK
        /// call fails.
        /// </summary>
        private bool SetVideoParamsANTIFOG(IntPtr mServerHandle, byte ANTIFOG)
        {
            HHSDK.VIDEO_IN_SENSOR_S objVIDEO_IN_SENSOR_S = new HHSDK.VIDEO_IN_SENSOR_S();
            int nSize = Marshal.SizeOf(objVIDEO_IN_SENSOR_S);
            byte bySeq = 0;

            // nSize and bySeq come back from the get call and are passed unchanged to the set
            // call.
            HHSDK.HHERR_CODE ret = HHSDK.GetServerConfig(mServerHandle, HHSDK.HHCMD_NET.NETCMD_GET_VI_SENSOR, ref objVIDEO_IN_SENSOR_S, out nSize, out bySeq);
            if (ret != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }
            objVIDEO_IN_SENSOR_S.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_ANTIFOG;
            // When the camera already has the requested value, it returns true without writing.
            if (objVIDEO_IN_SENSOR_S.byAntiFog == ANTIFOG)
                return true;


            objVIDEO_IN_SENSOR_S.byAntiFog = ANTIFOG;
            ret = HHSDK.SetServerConfig(mServerHandle, HHSDK.HHCMD_NET.NETCMD_SET_VI_SENSOR, ref objVIDEO_IN_SENSOR_S, nSize, bySeq);
            if (ret != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }
            return true;
        }
        //SHARPNESS
        private void videoParam_TeSHARPNESS_TrackValueChaned(object sender, EventArgs e)
        {
            // The slider value is read after the delay, so it reflects the slider at that moment
            // rather than when the event fired.
            Delay(300);
            TrackEditBarEx xHue = sender as TrackEditBarEx;
            // The 0 to 255 range set on this slider fits the byte cast.
            SetVideoParamsSHARPNESS(this.Select_mServerHandle, (byte)xHue.Value);
        }
    }
}
