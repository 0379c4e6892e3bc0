/*
 * Event handlers and helpers for the preview window's top bar and edit toolbar. They reset camera
 * image settings to defaults, switch the 4K mode, fit the video screens to union or split layouts,
 * route edit-toolbar commands to the drawing control, and print or email the latest snapshot.
 * Almost every handler works on frame.SelectedCam and returns at once when no camera is selected.
 * The toolbar's print and email entries set a frame flag and take a snapshot. VideoPrint and
 * VideoSendEmail later ask oDshowEx for that snapshot's path and work on the file.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Threading;
using Veltetec.oComponent;
using Veltetec.oComponent.Utility;
using AxKoDrawLib;
using Veltetec.oTool;
using Veltetec.oTool.TheUpperToolbar;
using System.Media;
using System.Drawing.Imaging;


namespace Veltetec
{
    public partial class MainForm
    {
        #region 顶部视频编辑栏

        /// <summary>
        /// Shows the full text of the top message label as a tooltip, because the label itself may
        /// be too narrow to show it all. The tooltip appears 10 pixels right of the label and 10
        /// pixels below its bottom edge, and stays up for 8000 ms.
        /// </summary>
        private void TopMsgText_MouseEnter(object sender, EventArgs e)
        {
            // The cast can give null if the sender is not a Label, so lb is only dereferenced when
            // this handler is wired to a Label's MouseEnter.
            System.Windows.Forms.Label lb = sender as System.Windows.Forms.Label;
            this.TopMsgText.Font = this.frame.CurFont;
            //提示框
            this.toolTip2.Show(this.TopMsgText.Text.ToString(), lb, 10, lb.Height + 10, 8000);
            // The tooltip is re-activated on each enter because the MouseLeave handler deactivates
            // it.
            this.toolTip2.Active = true;
        }

        private void TopMsgText_MouseLeave(object sender, EventArgs e)
        {

            // Deactivating the ToolTip hides it at once, instead of waiting out the 8000 ms from
            // MouseEnter.
            this.toolTip2.Active = false;
        }
        #endregion

        #region videoParam 参数方法 主要为2D3D API接口方法封装

        #region 输出
        /// <summary>
        /// PowerLine 默认值 按钮方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void videoParam_CbPowerline_Click(object sender, EventArgs e)
        {
            // Resets power-line frequency to the camera's own default. The same value goes to the
            // camera property and, through the chained assignment, to the combo box, so DefalutVal
            // must be a valid item index.
            CamUi cam = this.frame.SelectedCam;
            if (cam == null) { return; }
            this.videoParam.CbPowerline.SelectedIndex = cam.Powerline.Val = cam.Powerline.DefalutVal;
        }
        #endregion

        #region 图像
        /// <summary>
        /// gamma 默认值 按钮方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void videoParam_lbGamma_Click(object sender, EventArgs e)
        {
            // On G3 firmware the default depends on the mode held in Pan: 0, 1 and 2 each have
            // their own constant. Any other Pan value leaves gamma unchanged. Other firmware uses
            // the camera's own Gamma.DefalutVal.
            CamUi cam = this.frame.SelectedCam;
            if (cam == null) { return; }

            int mydefval;
            if (IsG3_FW)
            {
                // Aperture gets the fixed value 327770 before the default is written. The
                // Sharpness, Saturation, Contrast and Brightness reset handlers do the same.
                frame.SelectedCam.Aperture.Val = 327770;

                if (frame.SelectedCam.Pan.Val == 0) /*共业*/
                {
                    // The chained assignment sets the camera property first, and then moves the
                    // slider to the same value so the UI matches the device.
                    videoParam.TeGamma.Value = mydefval = cam.Gamma.Val = G3_GongYe_Gamma_DefalutVal;
                }
                else if (frame.SelectedCam.Pan.Val == 1) /*审物*/
                {
                    videoParam.TeGamma.Value = mydefval = cam.Gamma.Val = G3_ShenWu_Gamma_DefalutVal;
                }
                else if (frame.SelectedCam.Pan.Val == 2) /*审物2.0*/
                {
                    videoParam.TeGamma.Value = mydefval = cam.Gamma.Val = G3_ShenWu_2_Gamma_DefalutVal;
                }
            }
            else
            {
                videoParam.TeGamma.Value = mydefval = cam.Gamma.Val = cam.Gamma.DefalutVal;
            }
        }

        /// <summary>
        /// Sharpness 默认值 按钮方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void videoParam_lbteSharpeness_Click(object sender, EventArgs e)
        {
            // Same scheme as the gamma reset. The G3 default is picked by Pan (0, 1 or 2), with
            // nothing written for other Pan values, and the camera's own default is used
            // otherwise.
            CamUi cam = this.frame.SelectedCam;
            if (cam == null) { return; }

            int mydefval;
            if (IsG3_FW)
            {
                frame.SelectedCam.Aperture.Val = 327770;

                if (frame.SelectedCam.Pan.Val == 0) /*共业*/
                {
                    videoParam.TeSharpeness.Value = mydefval = cam.Sharpness.Val = G3_GongYe_Sharpness_DefalutVal;
                }
                else if (frame.SelectedCam.Pan.Val == 1) /*审物*/
                {
                    videoParam.TeSharpeness.Value = mydefval = cam.Sharpness.Val = G3_ShenWu_Sharpness_DefalutVal;
                }
                else if (frame.SelectedCam.Pan.Val == 2) /*审物2.0*/
                {
                    videoParam.TeSharpeness.Value = mydefval = cam.Sharpness.Val = G3_ShenWu_2_Sharpness_DefalutVal;
                }
            }
            else
            {
                videoParam.TeSharpeness.Value = mydefval = cam.Sharpness.Val = cam.Sharpness.DefalutVal;
            }
        }

        /// <summary>
        /// Saturation 默认值 按钮方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void videoParam_lbteSaturation_Click(object sender, EventArgs e)
        {
            // Same scheme as the gamma reset, applied to saturation. Note that the comment on the
            // Pan == 2 branch repeats the label of the Pan == 1 branch.
            CamUi cam = this.frame.SelectedCam;
            if (cam == null) { return; }

            int mydefval;
            if (IsG3_FW)
            {
                frame.SelectedCam.Aperture.Val = 327770;

                if (frame.SelectedCam.Pan.Val == 0) /*共业*/
                {
                    videoParam.TeSaturation.Value = mydefval = cam.Saturation.Val = G3_GongYe_Saturation_DefalutVal;
                }
                else if (frame.SelectedCam.Pan.Val == 1) /*审物*/
                {
                    videoParam.TeSaturation.Value = mydefval = cam.Saturation.Val = G3_ShenWu_Saturation_DefalutVal;
                }
                else if (frame.SelectedCam.Pan.Val == 2) /*审物*/
                {
                    videoParam.TeSaturation.Value = mydefval = cam.Saturation.Val = G3_ShenWu_2_Saturation_DefalutVal;
                }
            }
            else
            {
                videoParam.TeSaturation.Value = mydefval = cam.Saturation.Val = cam.Saturation.DefalutVal;
            }
        }

        /// <summary>
        /// Contrast 默认值 按钮方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void videoParam_lbteContrast_Click(object sender, EventArgs e)
        {
            // Same scheme as the gamma reset, applied to contrast.
            CamUi cam = this.frame.SelectedCam;
            if (cam == null) { return; }

            int mydefval;
            if (IsG3_FW)
            {
                frame.SelectedCam.Aperture.Val = 327770;

                if (frame.SelectedCam.Pan.Val == 0) /*共业*/
                {
                    videoParam.TeContrast.Value = mydefval = cam.Contrast.Val = G3_GongYe_Contrast_DefalutVal;
                }
                else if (frame.SelectedCam.Pan.Val == 1) /*审物*/
                {
                    videoParam.TeContrast.Value = mydefval = cam.Contrast.Val = G3_ShenWu_Contrast_DefalutVal;
                }
                else if (frame.SelectedCam.Pan.Val == 2) /*审物*/
                {
                    videoParam.TeContrast.Value = mydefval = cam.Contrast.Val = G3_ShenWu_2_Contrast_DefalutVal;
                }
            }
            else
            {
                videoParam.TeContrast.Value = mydefval = cam.Contrast.Val = cam.Contrast.DefalutVal;
            }
        }


        /// <summary>
        /// 4K转3840 板5
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Ck_ImageAdd_4K_3840_CheckedChanged(object sender, EventArgs e)
        {
            // Switches the selected camera between the two modes stored in Pan (1 when checked, 0
            // when unchecked), then restarts its preview so the new mode takes effect.
            if (this.frame.SelectedCam == null) { return; }
            // The zoom rate is saved before the restart, so it can be put back afterwards if the
            // rebuilt graph comes up at a different zoom.
            int curzoomrate = this.frame.SelectedCam.GetZoomRateToKodraw;
            CheckBox ck = sender as CheckBox;
            if (ck.Checked)
            {
                // Aperture is set to 150 and followed by a short Delay before Pan is written. The
                // same order is kept in both branches.
                this.frame.SelectedCam.Aperture.Val = 150;
                Delay(10);
                this.frame.SelectedCam.Pan.Val = 1;
                // The restart sequence is: mark the camera as stopping, tear down its graph, pause
                // with Delay(200), then set Previewing. This lets the graph be rebuilt with the
                // new Pan value.
                this.frame.SelectedCam.VideoStatus = VideoStatus.Stoping;
                this.frame.SelectedCam.TearDownGraph();
                Delay(200);
                this.frame.SelectedCam.VideoStatus = VideoStatus.Previewing;
            }
            else
            {
                this.frame.SelectedCam.Aperture.Val = 150;
                Delay(10);
                this.frame.SelectedCam.Pan.Val = 0;
                this.frame.SelectedCam.VideoStatus = VideoStatus.Stoping;
                this.frame.SelectedCam.TearDownGraph();
                Delay(200);
                this.frame.SelectedCam.VideoStatus = VideoStatus.Previewing;
            }
            // For example, if the zoom rate was 200 before and the restarted preview reports 100,
            // ZoomToAnyRate is called with 200, anchored at point (0,0).
            if (curzoomrate != this.frame.SelectedCam.GetZoomRateToKodraw)
            {
                Point p = new Point(0, 0);
                oDshowEx.ZoomToAnyRate(this.frame.SelectedCam.DevPtr, p, curzoomrate);
            }
        }

        /// <summary>
        /// Brightness 默认值 按钮方法 板5G3修改为gain亮度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void videoParam_lbteBrightness_Click(object sender, EventArgs e)
        {
            // On G3 firmware the brightness slider is driven by Gain rather than Brightness. Its
            // default comes from the Pan-specific G3 Gain constant, and nothing is written when
            // Pan is not 0, 1 or 2. Other firmware resets Brightness itself to its default.
            CamUi cam = this.frame.SelectedCam;
            if (cam == null) { return; }

            int mydefval;
            if (IsG3_FW)
            {
                frame.SelectedCam.Aperture.Val = 327770;

                if (frame.SelectedCam.Pan.Val == 0) /*共业*/
                {
                    videoParam.TeBrightness.Value = mydefval = cam.Gain.Val = G3_GongYe_Gain_DefalutVal;
                }
                else if (frame.SelectedCam.Pan.Val == 1) /*审物*/
                {
                    videoParam.TeBrightness.Value = mydefval = cam.Gain.Val = G3_ShenWu_Gain_DefalutVal;
                }
                else if (frame.SelectedCam.Pan.Val == 2) /*审物*/
                {
                    videoParam.TeBrightness.Value = mydefval = cam.Gain.Val = G3_ShenWu_2_Gain_DefalutVal;
                }
            }
            else
            {
                videoParam.TeBrightness.Value = mydefval = cam.Brightness.Val = cam.Brightness.DefalutVal;
            }

        }

        #endregion

        #endregion

        #region 设置视频窗口大小方法
        /// <summary>
        /// 根据截取显示的范围设置窗口的大小
        /// </summary>
        private void ReSetOpenCamsSizeToPreRegion()
        {
            // Union mode stacks both screens over the whole camera area. Each screen takes the
            // full size, and the selected camera's preview region follows screen 0.
            if (Veltetec.oComponent.SplitMode.Union == this.frame.CamMode)
            {
                this.frame.openCams.Screens[0].Size = this.frame.openCams.Size;
                this.frame.openCams.Screens[1].Size = this.frame.openCams.Size;
                if (this.frame.SelectedCam != null)
                    this.frame.SelectedCam.PreRegion = this.frame.openCams.Screens[0].ClientRectangle;
            }
            else if (Veltetec.oComponent.SplitMode.Split == this.frame.CamMode)
            {

                // Split mode gives each screen half the width, using integer division: a width of
                // 1001 yields two 500-pixel screens. The selected camera's PreRegion is taken from
                // screen 0 right after screen 0 is resized. Any other CamMode leaves the sizes
                // untouched.
                this.frame.openCams.Screens[0].Width = this.frame.openCams.Width / 2;
                this.frame.openCams.Screens[0].Height = this.frame.openCams.Height;
                if (this.frame.SelectedCam != null)
                    this.frame.SelectedCam.PreRegion = this.frame.openCams.Screens[0].ClientRectangle;
                this.frame.openCams.Screens[1].Width = this.frame.openCams.Width / 2;
                this.frame.openCams.Screens[1].Height = this.frame.openCams.Height;
            }
        }
        /// <summary>
        /// 视频区域改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenCams_SizeChanged(object sender, EventArgs e)
        {
            // Re-fits the screens and the preview region each time the camera area is resized.
            ReSetOpenCamsSizeToPreRegion();
        }
        /// <summary>
        /// In split mode with at least two open cameras, refreshes the preview regions of both
        /// screens. Cameras on the screen the selected camera is not on get that screen's client
        /// rectangle. The selected camera is re-parented to its own screen's handle and given that
        /// screen's rectangle. Nothing happens in union mode, with fewer than two cameras, or with
        /// no selected camera.
        /// </summary>
        private void ReSetopenCamsScreensSizeToPreRegion()
        {
            if (this.frame.SelectedCam != null)
            {
                if (this.frame.CamMode == Veltetec.oComponent.SplitMode.Split)
                {
                    if (this.frame.openCams.Count >= 2)
                    {
                        if (this.frame.SelectedCam.ParentWindow == this.frame.openCams.Screens[0])
                        {
                            foreach (CamUi ucam in this.frame.openCams)
                            {
                                if (this.frame.openCams.Screens[1] == ucam.ParentWindow)
                                {
                                    ucam.PreRegion = this.frame.openCams.Screens[1].ClientRectangle;
                                }
                            }
                            this.frame.SelectedCam.HwndParent = this.frame.openCams.Screens[0].Handle;
                            this.frame.SelectedCam.PreRegion = this.frame.openCams.Screens[0].ClientRectangle;
                        }
                        else if (this.frame.SelectedCam.ParentWindow == this.frame.openCams.Screens[1])
                        {
                            foreach (CamUi ucam in this.frame.openCams)
                            {
                                if (this.frame.openCams.Screens[0] == ucam.ParentWindow)
                                {
                                    ucam.PreRegion = this.frame.openCams.Screens[0].ClientRectangle;
                                }
                            }
                            this.frame.SelectedCam.HwndParent = this.frame.openCams.Screens[1].Handle;
                            this.frame.SelectedCam.PreRegion = this.frame.openCams.Screens[1].ClientRectangle;
                        }
                    }

                }
            }
        }
        private void openCamsScreens0_SizeChanged(object sender, EventArgs e)
        {

        }
        private void openCamsScreens1_SizeChanged(object sender, EventArgs e)
        {
            // Only screen 1's resize triggers the region refresh. In split mode it follows the
            // resize of screen 0 done by ReSetOpenCamsSizeToPreRegion.
            ReSetopenCamsScreensSizeToPreRegion();
        }
        #endregion

        #region CamMode_Change方法

        /// <summary>
        /// Runs FindControl on each tool panel that is currently visible. It then points the
        /// selected camera's system-message handle at its video window and sets the cursor to the
        /// hand tool.
        /// </summary>
        private void TwoScreenReFindControl()
        {
            if (this.drawTool.Visible) { FindControl(drawTool); }
            if (this.measure.Visible) { FindControl(measure); }
            if (this.toolEarse.Visible) { FindControl(toolEarse); }
            if (this.function.Visible) { FindControl(function); }
            CamUi cam = this.frame.SelectedCam;
            if (cam == null) { return; }
            cam.HwndSystemMsg = cam.HwndVideo;
            cam.CursorFunction = CursorFunction.Hand;
        }
        #endregion

        #region 按键方法
        /// <summary>
        /// 设备DPI 高级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RdDeviceDpi_CheckedChanged(object sender, EventArgs e)
        {
            // Mode 0 is passed to SetSnapDpi with an empty size. A RadioButton's CheckedChanged
            // fires both when it becomes checked and when it becomes unchecked, so this call runs
            // on either change.
            if (this.frame.SelectedCam == null) { return; }
            oDshowEx.SetSnapDpi(this.frame.SelectedCam.DevPtr, 0, new Size(0, 0));
        }

        /// <summary>
        /// A4 DPI 高级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RdA4Dpi_CheckedChanged(object sender, EventArgs e)
        {
            // Same call as RdDeviceDpi_CheckedChanged, but with mode 1.
            if (this.frame.SelectedCam == null) { return; }
            oDshowEx.SetSnapDpi(this.frame.SelectedCam.DevPtr, 1, new Size(0, 0));
        }
      

        /// <summary>
        /// 上面工具栏编辑菜单 VideoToolEdit有关的2D3DAPI接口方法调用 子窗口按钮点击方法 toolEdit的SelectedIndexChanged事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The edit toolbar's selected index picks the action. When IsIPCAM_mode is 0, the
            // commands go to the shared MultipleScreen control and only undo (4), clear all (5),
            // redo (6), save (12), open (13) and close pages (14) do anything. Otherwise the
            // commands go to the selected camera's drawing window, which adds snapshot, PDF, OCR,
            // email and message-window actions.
            if (IsIPCAM_mode == 0)
            {
                /**<顶部工具栏画图状态需下放*/
                if (this.ToolEdit.SelectedIndex != 14)
                {
                    // Index 14 (close pages) skips these FindControl calls. Every other index runs
                    // them before the action.
                    FindControl(objectTool);
                    FindControl(DocobjectTool);
                    FindControl(tabPage);
                }
                switch (this.ToolEdit.SelectedIndex)
                {
                    case 0: break;
                    case 1: break;
                    case 2: break;
                    case 3: break;
                    case 4:
                        MultipleScreen.KoEntityOperate(_Ko_ENTITY_OPERATE.ENTITY_OP_UNDO, 0);
                        break;
                    case 5:
                        MultipleScreen.KoEntityOperate(_Ko_ENTITY_OPERATE.ENTITY_OP_CLEARALL, 0);
                        break;
                    case 6:
                        MultipleScreen.KoEntityOperate(_Ko_ENTITY_OPERATE.ENTITY_OP_REDO, 0);
                        break;
                    case 7:
                        break;
                    case 8:
                        break;
                    case 9:
                        break;
                    case 10:
                        break;
                    case 11:
                        break;
                    case 12:
                        //保存
                        MultipleScreen.KoEntityOperate(_Ko_ENTITY_OPERATE.ENTITY_OP_SAVE, 0);

                        break;
                    case 13:
                        MultipleScreen.KoEntityOperate(_Ko_ENTITY_OPERATE.ENTITY_OP_PLEASE_OPEN, 0);
                        break;
                    case 14:
                        MultipleScreen.KoEntityOperate(_Ko_ENTITY_OPERATE.ENTITY_OP_CLOSE_MANY_PAGE, 0);
                        break;
                    case 15: break;
                    default:
                        break;
                }
            }
            else
            {
                // In this branch a selected camera is required, since every action uses its
                // drawing window or its snapshot.
                CamUi cam = this.frame.SelectedCam;
                if (cam == null) { return; }

                /**<顶部工具栏画图状态需下放*/
                if (this.ToolEdit.SelectedIndex != 14)
                {
                    FindControl(objectTool);
                    FindControl(DocobjectTool);
                    FindControl(tabPage);
                }
                // Before any operation, system messages are routed to the drawing view's window
                // and the current zoom rate is passed to the drawing control, so its marks match
                // the video scale.
                cam.HwndSystemMsg = (IntPtr)cam.KoWnd.KoGetViewHWnd();
                cam.KoWnd.KoSetParam(_Ko_PARAM.Ko_SET_IS_DRAW_MARK_SENDMSG, 0, cam.GetZoomRateToKodraw);
                switch (this.ToolEdit.SelectedIndex)
                {
                    case 0: break;
                    case 1: break;
                    case 2: break;
                    case 3: break;
                    case 4:
                        cam.KoWnd.KoEntityOperate(_Ko_ENTITY_OPERATE.ENTITY_OP_UNDO, 0);
                        break;
                    case 5:
                        cam.KoWnd.KoEntityOperate(_Ko_ENTITY_OPERATE.ENTITY_OP_CLEARALL, 0);
                        break;
                    case 6:
                        cam.KoWnd.KoEntityOperate(_Ko_ENTITY_OPERATE.ENTITY_OP_REDO, 0);
                        break;
                    case 7:
                        // Print: the IsVideoPrint flag is set before the snapshot. The snapshot
                        // goes to the PDF folder when ".pdf" is the chosen snapshot type, and to
                        // the picture folder otherwise.
                        frame.IsVideoPrint = true;
                        if (this.videoAdj.CbSnapFileType.SelectedItem.ToString() == ".pdf")
                        {
                            cam.SnapDir = frame.PDFSavePath;
                        }
                        else
                        {
                            cam.SnapDir = frame.PictureSavePath;
                        }
                        cam.SnapShot();
                        break;
                    case 8:
                        cam.SnapDir = frame.PDFSavePath;
                        // PDF snapshot: the snapshot type is forced to ".pdf" whatever the combo
                        // box shows. PlaySync blocks the UI thread until the shutter sound has
                        // finished, so the snapshot is taken only after it.
                        cam.SnapFileType = ".pdf";
                        SoundPlayer sound = new SoundPlayer(Application.StartupPath + "\\Res\\SnapVoice.wav");
                        sound.PlaySync();
                        frame.IsVideoPdf = true;
                        cam.SnapShot();

                        break;
                    case 9:
                        RunOneOCR();
                        break;
                    case 10:
                        // Email: sets IsVideoSendEmail and takes a snapshot. VideoSendEmail later
                        // reads that snapshot's path from oDshowEx.
                        frame.IsVideoSendEmail = true;
                        cam.SnapShot();
                        break;
                    case 11: break;
                    case 12:
                        //保存
                        cam.KoWnd.KoEntityOperate(_Ko_ENTITY_OPERATE.ENTITY_OP_SAVE, 0);

                        break;
                    case 13:
                        cam.KoWnd.KoEntityOperate(_Ko_ENTITY_OPERATE.ENTITY_OP_PLEASE_OPEN, 0);
                        break;
                    case 14:
                        cam.KoWnd.KoEntityOperate(_Ko_ENTITY_OPERATE.ENTITY_OP_CLOSE_MANY_PAGE, 0);
                        break;
                    case 15:
                        // Only one message window is kept. A new one is created only when none
                        // exists or the old one was disposed, and the window is shown owned by
                        // this form. It is then placed 664 pixels left of the form's right edge
                        // and 160 pixels above its bottom, a position relative to the form's size
                        // rather than to the screen.
                        if (this.showform == null || this.showform.IsDisposed)
                        {
                            this.showform = new ShowMessageForm();
                            showformSetting();
                            this.showform.Show(this);
                            this.showform.Location = new Point(this.Width - 664, this.Height - 160);
                        }
                        break;

                    default: break;
                }

                if (IsG3_FW)
                {
                    // On G3 firmware any toolbar action cancels a pending user exposure or user
                    // white-balance pick. Both modes, edge checking and the redraw mode are
                    // cleared, and the matching buttons are deselected, so the drawing window is
                    // not left in a picking state.
                    if (cam.UserExp_Mode == UserExp_Mode.E_User_Exp || cam.UserWB_Mode == UserWB_Mode.E_User_WB)
                    { // 板5G3暂时只支持KOWND窗口
                        cam.EdgeCheckStatus = EdgeCheckStatus.None;
                        cam.UserExp_Mode = UserExp_Mode.E_None_Exp;
                        cam.UserWB_Mode = UserWB_Mode.E_None_WB;
                        cam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;
                        this.videoParam.btUserExp.Selected = this.videoParam.btUserWB.Selected = false;
                        this.objectTool.Bt3.Selected = false;
                    }
                }
            }
        }

        /// <summary>
        /// 重置打开打印邮件线程
        /// </summary>
        public void Tread_ButtonReset()
        {
            // Runs the same three FindControl calls that the edit toolbar makes before most
            // actions.
            FindControl(objectTool);
            FindControl(DocobjectTool);
            FindControl(tabPage);
        }
        /// <summary>
        /// Wrapper that runs VideoSendEmail.
        /// </summary>
        public void Tread_sendemail()
        {
            VideoSendEmail();
        }

        /// <summary>
        /// 视频抓拍后，邮件发送
        /// </summary>
        private void VideoSendEmail()
        {
            // Gets the last snapshot's path into a 260-character buffer. Message 30 is shown and
            // nothing else happens when that file does not exist.
            String Filename = null;

            StringBuilder curSnapFilePath = new StringBuilder(260);
            oDshowEx.GetSnapFilePath(frame.SelectedCam.DevPtr, curSnapFilePath);
            Filename = curSnapFilePath.ToString();

            if (File.Exists(Filename))
            {
                String FName = Path.GetFileName(Filename);
                String FExtension = Path.GetExtension(Filename);
                try
                {
                    // The snapshot is copied under its own file name to the root of drive C,
                    // replacing any file already there. If any step fails, the catch copies it to
                    // the common Documents folder instead. Either way Filename then names the
                    // copy, and the copy is what gets attached and later deleted.
                    if (File.Exists(@"c:\" + FName))
                    {
                        File.Delete(@"c:\" + FName);
                    }
                    File.Copy(Filename, @"c:\" + FName, true);
                    Filename = @"c:\" + FName;
                }
                catch
                {
                    StringBuilder DocumentsPath = new StringBuilder(260);
                    MainForm.SHGetSpecialFolderPath(System.IntPtr.Zero, DocumentsPath, MainForm.CSIDL_COMMON_DOCUMENTS, 1);
                    String Tpath = DocumentsPath.ToString() + @"\" + FName;

                    File.Copy(Filename, Tpath, true);
                    Filename = Tpath;
                }

            }
            else
            {
                MsgFromIni2(30);
                return;
            }

            if (File.Exists(Filename))
            {
                // The mail program is read from the mailto open command in the registry; a quoted
                // path is kept whole, otherwise only the text before the first space is kept, and
                // quotes are removed.
                Microsoft.Win32.RegistryKey localKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"mailto\shell\open\command");
                if (localKey != null)
                {
                    // A space is appended so the IndexOf(" ") in the else branch always finds one.
                    // For example, `"C:\Mail\mail.exe" -c %1` gives C:\Mail\mail.exe, and an
                    // unquoted `mail.exe` becomes "mail.exe " and gives mail.exe.
                    string s = localKey.GetValue("").ToString() + " ";
                    if (s.StartsWith("\"") && s.IndexOf("\"", 1) > 0)
                        s = s.Substring(1, s.IndexOf("\"", 1) - 1);
                    else
                        s = s.Substring(0, s.IndexOf(" "));
                    s = s.Replace("\"", "");
                    localKey.Close();
                    try
                    {
                        // The mail program is started with "-c IPM.Note /a" and the quoted file
                        // path to attach the copy. The code waits until the program is idle plus
                        // one more second before deleting the copy. Any failure in starting,
                        // waiting or deleting shows message 28, as a missing mailto key does.
                        System.Diagnostics.Process p = System.Diagnostics.Process.Start(s, "-c IPM.Note /a \"" + Filename + "\"");
                        p.WaitForInputIdle();
                        System.Threading.Thread.Sleep(1000);
                        File.Delete(Filename);
                    }
                    catch
                    {
                        MsgFromIni2(28);
                    }
                }
                else
                {
                    MsgFromIni2(28);
                }
            }

        }

        /// <summary>
        /// 视频抓拍后，打印邮件
        /// </summary>
        public void Tread_VideoPrint()
        {
            // Wrapper that runs VideoPrint.
            VideoPrint();
        }
        public void VideoPrint()
        {
            String Filename = null;

            StringBuilder curSnapFilePath = new StringBuilder(260);
            // Fails early with message 30 when the last snapshot file is missing.
            // VideoprintDt1_PrintPage fetches the same path again when each page is drawn.
            oDshowEx.GetSnapFilePath(frame.SelectedCam.DevPtr, curSnapFilePath);
            Filename = curSnapFilePath.ToString();

            if (!File.Exists(Filename))
            {
                MsgFromIni2(30);
                return;
            }
            // Removing the handlers before adding this one keeps one subscription (the document
            // page's too), so repeated prints do not draw each page twice.
            this.printDt1.PrintPage -= new System.Drawing.Printing.PrintPageEventHandler(this.printDt1_PrintPage);
            this.printDt1.PrintPage -= new System.Drawing.Printing.PrintPageEventHandler(this.VideoprintDt1_PrintPage);
            this.printDt1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.VideoprintDt1_PrintPage);
            try
            {
                // The print dialog only selects the printer. Cancel returns at once; otherwise the
                // preview dialog is shown, and rendering it raises PrintPage for printDt1. Any
                // exception in either dialog shows message 53.
                PrintDialog printDialog1 = new PrintDialog();
                PrintPreviewDialog printPreviewDialog1 = new PrintPreviewDialog();
                printDialog1.Document = this.printDt1;
                if (printDialog1.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                printPreviewDialog1.Document = this.printDt1;
                printPreviewDialog1.ShowDialog();

            }
            catch
            {
                MsgFromIni2(53);
            }
        }

        /// <summary>
        /// 视频抓拍后，打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void VideoprintDt1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            float leftMargin = e.MarginBounds.Left;
            float rigithMargin = e.MarginBounds.Right;
            float topMargin = e.MarginBounds.Top;
            float bottomMargin = e.MarginBounds.Bottom;
            float printZoneW = e.MarginBounds.Width;
            float printZoneH = e.MarginBounds.Height;
            // The image area is the page's margin rectangle shifted one pixel right and down,
            // keeping its width and height.
            Rectangle printRect = new Rectangle((int)leftMargin + 1, (int)topMargin + 1, (int)printZoneW, (int)printZoneH);
            Graphics g = e.Graphics;
            StringBuilder curSnapFilePath = new StringBuilder(260);
            oDshowEx.GetSnapFilePath(frame.SelectedCam.DevPtr, curSnapFilePath);
            String strPrintFile = curSnapFilePath.ToString();

            string finally_file = strPrintFile;
            // pdf文件,转成pic在处理
            if (Path.GetExtension(strPrintFile).ToLower() == ".pdf")
            {
                // Parameter 72 is set to 1 or 0 depending on Application.ProductName. The PDF is
                // then opened as a new document in the selected drawing window and saved as
                // pdfToPrint.jpg in the temp folder, which is the image that gets printed.
                if (Application.ProductName == "JCAM")
                {
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 1);

                }
                else
                {
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 0);
                }
                wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(curSnapFilePath.ToString(), -1);
                finally_file = Path.GetTempPath() + "\\pdfToPrint.jpg";
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(finally_file, 0);
            }

            Image img = null;

            if (!string.IsNullOrEmpty(finally_file))
            {
                // Image.FromFile keeps the file locked until the image is disposed, which is why
                // it is disposed below. A landscape image is turned 270 degrees: for example
                // 1600×1200 becomes 1200×1600, so its long side runs down the page before
                // ScaleToFit fits it into printRect.
                img = Image.FromFile(finally_file);
                if (img.Width > img.Height)
                {
                    img.RotateFlip(RotateFlipType.Rotate270FlipNone);
                }
                g.DrawImage(img, ScaleToFit(img, printRect));
            }

            // HasMorePages is never set, so each print job produces one page.
            if (img != null)
            {
                img.Dispose();
                img = null;
            }
        }
        #endregion

        /// <summary>
        /// 窗口鼠标移动操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Kownd_OcanvasMoving(object sender, _DKoDrawEvents_OnCanvasMovingEvent e)
        {
            // Moves the selected camera's drawing canvas by the drag offsets that the drawing
            // control reports.
            CamUi cam = this.frame.SelectedCam;
            if (cam == null) { return; }
            cam.KoWnd.KoMoveCanvas(e.offset_x, e.offset_y);
        }

    }
}
