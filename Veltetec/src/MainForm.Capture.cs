using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Text;
using System.Net.Sockets;
using System.Runtime.InteropServices;


using Veltetec.oComponent;
using Veltetec.oTool;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {  private bool SetVideoParamsSHARPNESS(IntPtr mServerHandle, byte SHARPNESS)
        {
            // The current sensor block is read first, so the Set sends every other field back
            // unchanged. eValidSetting tells the device which field to apply. Returns false on any
            // SDK failure. Returns true without writing when the value already matches.
            HHSDK.VIDEO_IN_SENSOR_S mVS = new HHSDK.VIDEO_IN_SENSOR_S();
            // GetServerConfig overwrites dataSize through out, and the Set reuses the size the
            // device returned.
            int dataSize = Marshal.SizeOf(mVS);
            HHSDK.HHERR_CODE ret = HHSDK.HHERR_CODE.HHERR_SUCCESS;

            byte isChannel = 0;
            ret = HHSDK.GetServerConfig(mServerHandle, HHSDK.HHCMD_NET.NETCMD_GET_VI_SENSOR, ref mVS, out dataSize, out isChannel);
            if (ret != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }
            mVS.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_SHARPNESS;
            //判断是否已经被设置,若已经设置,则不进行设置
            if (mVS.bySharpness == SHARPNESS) return true;

            mVS.bySharpness = SHARPNESS;
            ret = HHSDK.SetServerConfig(mServerHandle, HHSDK.HHCMD_NET.NETCMD_SET_VI_SENSOR, ref mVS, dataSize, isChannel);
            if (ret != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs on every change of the bar and waits 300 first. The (byte) cast keeps only the low
        /// 8 bits, so the bar range must stay within 0-255. sender must be a TrackEditBarEx, or tb
        /// is null.
        /// </summary>
        private void videoParam_TeGamma_TrackValueChaned(object sender, EventArgs e)
        {
            Delay(300);
            TrackEditBarEx tb = sender as TrackEditBarEx;
            SetVideoParamsGamma(Select_mServerHandle, (byte)tb.Value);


        }
        /// <summary>
        /// Same read, compare, write pattern as the sharpness setter, applied to byGamma.
        /// </summary>
        private bool SetVideoParamsGamma(IntPtr mServerHandle, byte Gamma)
        {
            HHSDK.VIDEO_IN_SENSOR_S mVS = new HHSDK.VIDEO_IN_SENSOR_S();
            int dataSize = Marshal.SizeOf(mVS);
            HHSDK.HHERR_CODE ret = HHSDK.HHERR_CODE.HHERR_SUCCESS;

            byte isChannel = 0;
            ret = HHSDK.GetServerConfig(mServerHandle, HHSDK.HHCMD_NET.NETCMD_GET_VI_SENSOR, ref mVS, out dataSize, out isChannel);
            if (ret != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }

            mVS.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_GAMMA;
            //判断是否已经被设置,若已经设置,则不进行设置
            if (mVS.byGamma == Gamma) return true;

            mVS.byGamma = Gamma;
            ret = HHSDK.SetServerConfig(mServerHandle, HHSDK.HHCMD_NET.NETCMD_SET_VI_SENSOR, ref mVS, dataSize, isChannel);
            if (ret != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }
            return true;
 
        }

        /// <summary>
        /// Same pattern for backlight compensation (byBlcLevel).
        /// </summary>
        private bool SetVideoParamsBLCLEVEL(IntPtr mServerHandle, byte BLCLEVEL)
        {
            HHSDK.VIDEO_IN_SENSOR_S mVS = new HHSDK.VIDEO_IN_SENSOR_S();
            int dataSize = Marshal.SizeOf(mVS);
            HHSDK.HHERR_CODE ret = HHSDK.HHERR_CODE.HHERR_SUCCESS;

            byte isChannel = 0;
            ret = HHSDK.GetServerConfig(mServerHandle, HHSDK.HHCMD_NET.NETCMD_GET_VI_SENSOR, ref mVS, out dataSize, out isChannel);
            if (ret != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }

            mVS.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_BLCLEVEL;
            //判断是否已经被设置,若已经设置,则不进行设置
            if (mVS.byBlcLevel == BLCLEVEL) return true;

            mVS.byBlcLevel = BLCLEVEL;
            ret = HHSDK.SetServerConfig(mServerHandle, HHSDK.HHCMD_NET.NETCMD_SET_VI_SENSOR, ref mVS, dataSize, isChannel);
            if (ret != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }
            return true;
           
        }
        /// <summary>
        /// Same 300 wait and byte range rule as the gamma handler.
        /// </summary>
        private void videoParam_TeBacklightComp_TrackValueChaned(object sender, EventArgs e)
        {
            Delay(300);
            TrackEditBarEx tb = sender as TrackEditBarEx;
            SetVideoParamsBLCLEVEL(Select_mServerHandle, (byte)tb.Value);
        }

        /// <summary>
        /// Focus is taken on hover so the panel receives MouseWheel, which WinForms sends to the
        /// focused control.
        /// </summary>
        private void pb_SSKDK0_MouseEnter(object sender, EventArgs e)
        {
            Panel pn = sender as Panel;
            if (pn.Visible == false) return;
            pn.Focus();
        }
        /// <summary>
        /// Ignored while hidden or while the pointer is outside spEx3.Panel1 in screen coordinates.
        /// Each notch steps 5 %, clamped to 5..600; for example 598 + 5 = 603 becomes 600. A zero
        /// Delta leaves the value unchanged but still redraws.
        /// </summary>
        private void pb_SSKDK0_MouseWheel(object sender, MouseEventArgs e)
        {
            Panel pn = sender as Panel;
            if (pn.Visible == false) return;
             Point ptMouse = new Point(Control.MousePosition.X, Control.MousePosition.Y); 
             Rectangle ret = this.spEx3.Panel1.RectangleToScreen(this.spEx3.Panel1.ClientRectangle);
             if (ret.Contains(ptMouse) == false) return;

                int oldValue = videoInfo[0].ZoomValue;
                if (e.Delta > 0)
                {
                    videoInfo[0].ZoomValue = videoInfo[0].ZoomValue + 5;
                    if (videoInfo[0].ZoomValue > 600) videoInfo[0].ZoomValue = 600;

                }
                else if (e.Delta < 0)
                {
                    videoInfo[0].ZoomValue = videoInfo[0].ZoomValue - 5;
                    if (videoInfo[0].ZoomValue < 5) videoInfo[0].ZoomValue = 5;
                }

                int hh = 0;
                IPCamZoomValue(videoInfo[0].ZoomValue, hh, pb_SSKDK0);

                old_IPCam_ZoomValue = videoInfo[0].ZoomValue;
                // Controls.Add moves the label out of its previous parent into the main panel. It
                // is hidden while its text and font change, then shown.
                this.spEx3.Panel1.Controls.Add(this.IPCam_lbZoom);
                this.IPCam_lbZoom.Visible = false;
                this.IPCam_lbZoom.Text = videoInfo[0].ZoomValue.ToString() + "%";
                this.IPCam_lbZoom.Font = new Font(frame.CurFont.Name, 35F);
                this.IPCam_lbZoom.BringToFront();

                t_zoomdisp.Text = videoInfo[0].ZoomValue.ToString() + "%";
                this.IPCam_lbZoom.Visible = true;

               

           
         }

        private void pb_FullScreenMain_MouseWheel(object sender, MouseEventArgs e)
        {
        }


       
        //抓-----------------------------------------------
        private void IPCam_SanpShot(  int ScreenNo)
        {
            // Declared outside the try so the catch can dispose whatever was loaded.
            Bitmap btmap = null, btmap1 = null, bitmap = null;
            try
            {
            // Both capture controls stay disabled for the whole snapshot and are re-enabled on
            // every exit path.
            acquire_capture.Enabled = t_Snapshot.Enabled = false;

            StringBuilder S_Url = new StringBuilder(260);
            StringBuilder str_Dir = new StringBuilder(260);
            StringBuilder str_FileName = new StringBuilder(260);
            StringBuilder str_Extension = new StringBuilder(260);
            StringBuilder str_GetFileName = new StringBuilder(260);
            StringBuilder str_GetSnapFileName = new StringBuilder(260);
            StringBuilder str_SaveFileName = new StringBuilder(260);

            S_Url.Length = 0;
            // The camera picture is fetched from its CGI over HTTP. If that download fails, it is
            // retried once with the alternate password.
            S_Url.Append("http://" + selectIPCam_IP + "/cgi-bin/images_cgi?channel=0&user=admin&pwd=admin123");
           
            
           
            str_Dir.Length = 0;
            str_Dir.Append(frame.PictureSavePath);
            if (Directory.Exists(str_Dir.ToString()) == false) Directory.CreateDirectory(str_Dir.ToString());
           

            str_FileName.Length = 0;
            // The temporary name "a1" is reused for every snapshot and deleted at the end.
            str_FileName.Append("a1");
            //扩展名-------------------
            str_Extension.Length = 0;
            // The selected item is appended as-is, so it must carry the leading dot. With no
            // selection the extension falls back to ".jpg".
            if (videoAdj.CbSnapFileType.SelectedItem != null)
            {
                str_Extension.Append(videoAdj.CbSnapFileType.SelectedItem.ToString());
            }

            if (str_Extension.ToString() == "")
            {
                str_Extension.Length = 0;
                str_Extension.Append(".jpg");
            }

             str_GetFileName.Length = 0;
             str_GetFileName.Append(str_Dir.ToString() + "\\" + str_FileName.ToString() + str_Extension.ToString());



            // The result of the retry is not checked; success is judged by File.Exists below.
            bool ret = DownloadPicture(S_Url.ToString(), str_GetFileName.ToString(), 12000);

           
            if (ret==false )
            {
                S_Url.Length = 0;
                S_Url.Append("http://" + selectIPCam_IP + "/cgi-bin/images_cgi?channel=0&user=admin&pwd=admin");
                DownloadPicture(S_Url.ToString(), str_GetFileName.ToString(), 12000);


            }


            str_GetSnapFileName.Length = 0;
            // This is the canvas drawing of screen 0, saved as a PNG overlay beside the camera
            // picture.
            str_GetSnapFileName.Append(str_Dir + "\\" + "a2.png");
            MultipleScreen.KoSaveAnyScreenDrawImage(str_GetSnapFileName.ToString(), 0);

            // If either file is missing, the snapshot ends quietly with the controls re-enabled.
            if (File.Exists(str_GetFileName.ToString()) == false)
            {

                acquire_capture.Enabled = t_Snapshot.Enabled = true;
                return;
            }

            if (File.Exists(str_GetSnapFileName.ToString()) == false)
            {

                acquire_capture.Enabled = t_Snapshot.Enabled = true;
                return;
            }

            // Image.FromFile keeps each file locked until Dispose, so both disposes must come
            // before the File.Delete calls.
            btmap = (Bitmap)Image.FromFile(str_GetFileName.ToString());
            btmap1 = (Bitmap)Image.FromFile(str_GetSnapFileName.ToString());

            Rectangle rect = new Rectangle();
            rect.X = 0;
            rect.Y = 0;
            rect.Width = btmap.Width;
            rect.Height = btmap.Height;

            // The output takes the camera picture's size. It is filled white, then the camera
            // picture is drawn. The overlay is stretched to the same size and drawn on top, so its
            // transparent areas show the picture.
            bitmap = new Bitmap(btmap.Width, btmap.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            Graphics bitmapGraphics = Graphics.FromImage(bitmap);

            SolidBrush _Brush = new SolidBrush(Color.White);

            bitmapGraphics.FillRectangle(_Brush, rect);

            bitmapGraphics.DrawImage(btmap, 0, 0, btmap.Width, btmap.Height);
            bitmapGraphics.DrawImage(btmap1, 0, 0, btmap.Width, btmap.Height);

            str_FileName.Length = 0;
            // The name has one-second resolution, so two snapshots in the same second write to the
            // same file.
            str_FileName.Append( DateTime.Now.ToString("yyyyMMddHHmmss"));


            //扩展名-------------------
            str_Extension.Length = 0;
            if (videoAdj.CbSnapFileType.SelectedItem != null)
            {
                str_Extension.Append(videoAdj.CbSnapFileType.SelectedItem.ToString());
            }

            if (str_Extension.ToString() == "")
            {
                str_Extension.Length = 0;
                str_Extension.Append(".jpg");
            }

            str_SaveFileName.Length = 0;
            str_SaveFileName.Append(str_Dir.ToString() + "\\" + str_FileName.ToString() + str_Extension.ToString());
            
            bitmap.Save(str_SaveFileName.ToString());
        
            btmap.Dispose(); btmap =null;
            btmap1.Dispose(); btmap1 = null;
            bitmap.Dispose(); bitmap = null;

            if (File.Exists(str_GetFileName.ToString()) == true)  File.Delete(str_GetFileName.ToString());
            if (File.Exists(str_GetSnapFileName.ToString()) == true) File.Delete(str_GetSnapFileName.ToString());

            // Only a file that exists is added to the document list.
            if (File.Exists(str_SaveFileName.ToString()) == true) olv.LoadDoc2ListView(str_SaveFileName.ToString(), System.IntPtr.Zero);
            acquire_capture.Enabled = t_Snapshot.Enabled = true;
            }
            catch (Exception ex)
            {
                // Loaded bitmaps are released and the controls re-enabled; the exception text is
                // shown to the user.
                if (btmap != null) btmap.Dispose();
                if (btmap1 != null) btmap1.Dispose();
                if (bitmap != null) bitmap.Dispose();
                acquire_capture.Enabled = t_Snapshot.Enabled = true;
                MessageBox.Show(ex.ToString());
            }

        }



        /// <summary>
        /// Uses the first encoder whose FormatDescription is "JPEG". If none is found, judgeici
        /// stays null and Save throws. Any exception yields false.
        /// </summary>
        public bool SaveImageForSpecifiedQuality(Image sourceImage, string savePath, int imageQualityValue)
        {

            System.Drawing.Imaging.EncoderParameters ep = new System.Drawing.Imaging.EncoderParameters();
            // 画质，如质量：50(L)、75(M)、100(H)
            System.Drawing.Imaging.EncoderParameter ep2 = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)imageQualityValue);
            ep.Param[0] = ep2;
            try
            {
                System.Drawing.Imaging.ImageCodecInfo[] arrayici =
                    System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
                System.Drawing.Imaging.ImageCodecInfo judgeici = null;
                for (int i = 0; i < arrayici.Length; i++)
                {
                    if (arrayici[i].FormatDescription.Equals("JPEG"))


                    {
                        judgeici = arrayici[i];
                        break;
                    }
                }

                sourceImage.Save(savePath, judgeici, ep);//返回true为成功，返回false为失败
                return true;
            }
            catch
            {
                return false;
            }




        }
        

        //采集--------------------------------------------
        private void IPCam_scanOcr_SelectedIndexChanged()
        {
           
            // Index 0 takes one snapshot of screen 0. Index 1 opens the continuous-snap dialog
            // modally, unless one exists that is not yet disposed. Other indexes do nothing.
            switch (theLowerToolbar.ScanOcr.SelectedIndex)
            {
                case 0:
                    IPCam_SanpShot( 0);
                    break;
                case 1:
                    if (csf != null)
                    {
                        if (!csf.IsDisposed) return;
                    }
                    csf = new ContinueSnapForm();
                    InitContinueSnap();
                    csf.ShowDialog();
                    break;
                default:
                    break;
            }



        }

        //全屏---------------------------------------------
        private void IPCam_btFullsen()
        {
            // Every handler is removed before it is added, so repeated calls never stack
            // duplicates; removing an unattached handler does nothing.
            if (WindowStage != WindowStage.FullScreen)
                WindowStage = WindowStage.FullScreen;

            //底层photo开始-----------------------
            pb_FullScreenMain.MouseEnter -= new EventHandler(pb_SSKDK0_MouseEnter);
            pb_FullScreenMain.MouseEnter += new EventHandler(pb_SSKDK0_MouseEnter);

            pb_FullScreenMain.MouseWheel -= new MouseEventHandler(pb_FullScreenMain_MouseWheel);
            pb_FullScreenMain.MouseWheel += new MouseEventHandler(pb_FullScreenMain_MouseWheel);

            pb_FullScreen.Location = new System.Drawing.Point(0, 0);
            pb_FullScreen.Size = this.Size;
            pb_FullScreen.Visible = true;
            pb_FullScreen.BringToFront();

            int Iip;
            for (Iip = 0; Iip < mIPCamApc.Count; Iip++)
            {
                // Only the first camera is shown full screen. With an empty list, only the blank
                // overlay appears.
                if (Iip >= 1) continue;

                ReSetInitAlltools();
                tbResult.Text = "";
                MultipleScreen.KoEntityOperate(20, 0);
                MultipleScreen.KoResetStatus();
                MultipleScreen.KoSetMouseState(1);
                MultipleScreen.KoSetFunctionMode(10);

                // Full screen always uses sub channel 0. The exit restores
                // IPCam_Select_nSubChannel.
                mIPCamApc[Iip].nSubChannel = 0;


                FullScreenOnLoginIn(mIPCamApc[Iip].szIp, mIPCamApc[Iip].port.ToString(),
                    mIPCamApc[Iip].szDeviceName, mIPCamApc[Iip].szUserName, mIPCamApc[Iip].szUserPsw, mIPCamApc[Iip].nSubChannel, 1,
                    ref this.SelectFullScreenIPCam_hOpenChannel, ref this.SelectFullScreenIPCam_mServerHandle,
                     pb_FullScreenMain, pb_FullScreen);

                // After login, TCPMode 1 waits 3 seconds; other modes wait Delay(1).
                if ( TCPMode == 1)
                    DelaySeconds(3);
                else
                    Delay(1);


                mnRightFullScreenFitWidthScale.Click -= new EventHandler(mnRightFullScreenFitWidthScale_Click);
                mnRightFullScreenFitWidthScale.Click += new EventHandler(mnRightFullScreenFitWidthScale_Click);

                mnRightFullScreenActual.Click -= new EventHandler(mnRightFullScreenActual_Click);
                mnRightFullScreenActual.Click += new EventHandler(mnRightFullScreenActual_Click);

                mnRightFullScreenFitSizeScale.Click -= new EventHandler(mnRightFullScreenFitSizeScale_Click);
                mnRightFullScreenFitSizeScale.Click += new EventHandler(mnRightFullScreenFitSizeScale_Click);

                mnRightFullScreenQuit.Click -= new EventHandler(mnRightFullScreenQuit_Click);
                mnRightFullScreenQuit.Click += new EventHandler(mnRightFullScreenQuit_Click);

              

               


            }
            


        }

        //缩放------------------------------------------
        private void IPCam_BtChangeScreen_SelectedIndexChanged()
        {
            FindControl(objectTool);
            FindControl(DocobjectTool);
            FindControl(tabPage);


            // Cases 0-2 rescale the main view. Case 3 only (re)attaches the full-screen menu
            // handlers.
            switch (theLowerToolbar.ChangeScreen.SelectedIndex)
            { 
                case 0:
                    IPCam_SetActual();
                    break;

                case 1:
                    IPCam_SetFitWidth();
                    break;
                case 2:
                    IPCam_SetFitSize();
                    break;

                case 3:
                    mnRightFullScreenFitWidthScale.Click -= new EventHandler(mnRightFullScreenFitWidthScale_Click);
                    mnRightFullScreenFitWidthScale.Click += new EventHandler(mnRightFullScreenFitWidthScale_Click);

                    mnRightFullScreenActual.Click -= new EventHandler(mnRightFullScreenActual_Click);
                    mnRightFullScreenActual.Click += new EventHandler(mnRightFullScreenActual_Click);

                    mnRightFullScreenFitSizeScale.Click -= new EventHandler(mnRightFullScreenFitSizeScale_Click);
                    mnRightFullScreenFitSizeScale.Click += new EventHandler(mnRightFullScreenFitSizeScale_Click);

                    mnRightFullScreenQuit.Click -= new EventHandler(mnRightFullScreenQuit_Click);
                    mnRightFullScreenQuit.Click += new EventHandler(mnRightFullScreenQuit_Click);

                   
                    break;
                
            }






        }




        /// <summary>
        /// Queries the decoded size of the open channel and lets SetWindowMode compute the zoom for
        /// the main view. The result is stored in videoInfo[0]; the full-screen view uses
        /// videoInfo[1].
        /// </summary>
        private void IPCam_SetFitSize()
        {
            HHSDK.HH_CHANNEL_INFO_SIMPLE chInfo = new HHSDK.HH_CHANNEL_INFO_SIMPLE();
            HHSDK.HHAV_INFO avInfo = new HHSDK.HHAV_INFO();
            Decode_GetSize(Select_hOpenChannel, ref avInfo.nVideoWidth, ref avInfo.nVideoHeight);
            videoInfo[0].ZoomValue = SetWindowMode(IPCamZoomMode.FitSize, avInfo.nVideoWidth, avInfo.nVideoHeight, pb_SSKDK0, spEx3.Panel1);
            videoInfo[0].ZoomMode = IPCamZoomMode.FitSize;
            t_zoomdisp.Text = videoInfo[0].ZoomValue.ToString() + "%";
            IPCamZoomValue(videoInfo[0].ZoomValue, 0, pb_SSKDK0);

            videoInfo[0].avInfo = avInfo;
            // chInfo is stored freshly constructed; nothing here fills it.
            videoInfo[0].chInfo = chInfo;
            videoInfo[0].handleChannel = Select_hOpenChannel;
            videoInfo[0].wndIndex = 0;

        }

        private void IPCam_SetFitWidth()
        {

            HHSDK.HH_CHANNEL_INFO_SIMPLE chInfo = new HHSDK.HH_CHANNEL_INFO_SIMPLE();
            HHSDK.HHAV_INFO avInfo = new HHSDK.HHAV_INFO();
            Decode_GetSize(Select_hOpenChannel, ref avInfo.nVideoWidth, ref avInfo.nVideoHeight);
            videoInfo[0].ZoomValue = SetWindowMode(IPCamZoomMode.FitWidth, avInfo.nVideoWidth, avInfo.nVideoHeight, pb_SSKDK0, spEx3.Panel1);
            videoInfo[0].ZoomMode = IPCamZoomMode.FitWidth;
            t_zoomdisp.Text = videoInfo[0].ZoomValue.ToString() + "%";
            IPCamZoomValue(videoInfo[0].ZoomValue, 0, pb_SSKDK0);

            videoInfo[0].avInfo = avInfo;
            videoInfo[0].chInfo = chInfo;
            videoInfo[0].handleChannel = Select_hOpenChannel;
            videoInfo[0].wndIndex = 0;

    

        }
        /// <summary>
        /// The full-screen variants store into videoInfo[1] and leave t_zoomdisp and IPCamZoomValue
        /// untouched.
        /// </summary>
        private void RightIPCamFullScreenFitWidthScale() // 适窗
        {
            HHSDK.HH_CHANNEL_INFO_SIMPLE chInfo = new HHSDK.HH_CHANNEL_INFO_SIMPLE();
            HHSDK.HHAV_INFO avInfo = new HHSDK.HHAV_INFO();
            Decode_GetSize(SelectFullScreenIPCam_hOpenChannel, ref avInfo.nVideoWidth, ref avInfo.nVideoHeight);
            videoInfo[1].ZoomValue = SetWindowMode(IPCamZoomMode.FitWidthScale, avInfo.nVideoWidth, avInfo.nVideoHeight, pb_FullScreenMain, pb_FullScreen);
            videoInfo[1].ZoomMode = IPCamZoomMode.FitWidthScale;

            videoInfo[1].avInfo = avInfo;
            videoInfo[1].chInfo = chInfo;
            videoInfo[1].handleChannel = SelectFullScreenIPCam_hOpenChannel;
            videoInfo[1].wndIndex = 0;
            

        }
        private void RightIPCamFullScreenActual() // 100%
        {
            HHSDK.HH_CHANNEL_INFO_SIMPLE chInfo = new HHSDK.HH_CHANNEL_INFO_SIMPLE();
            HHSDK.HHAV_INFO avInfo = new HHSDK.HHAV_INFO();
            Decode_GetSize(SelectFullScreenIPCam_hOpenChannel, ref avInfo.nVideoWidth, ref avInfo.nVideoHeight);
            videoInfo[1].ZoomValue = SetWindowMode(IPCamZoomMode.Actual, avInfo.nVideoWidth, avInfo.nVideoHeight, pb_FullScreenMain, pb_FullScreen);
            videoInfo[1].ZoomMode = IPCamZoomMode.Actual;

            videoInfo[1].avInfo = avInfo;
            videoInfo[1].chInfo = chInfo;
            videoInfo[1].handleChannel = SelectFullScreenIPCam_hOpenChannel;
            videoInfo[1].wndIndex = 0;
           

        }
        private void RightIPCamFullScreenFitSize() // 满画面
        {
            HHSDK.HH_CHANNEL_INFO_SIMPLE chInfo = new HHSDK.HH_CHANNEL_INFO_SIMPLE();
            HHSDK.HHAV_INFO avInfo = new HHSDK.HHAV_INFO();
            Decode_GetSize(SelectFullScreenIPCam_hOpenChannel, ref avInfo.nVideoWidth, ref avInfo.nVideoHeight);
            videoInfo[1].ZoomValue = SetWindowMode(IPCamZoomMode.FitSize, avInfo.nVideoWidth, avInfo.nVideoHeight, pb_FullScreenMain, pb_FullScreen);
            videoInfo[1].ZoomMode = IPCamZoomMode.FitSize;

            videoInfo[1].avInfo = avInfo;
            videoInfo[1].chInfo = chInfo;
            videoInfo[1].handleChannel = SelectFullScreenIPCam_hOpenChannel;
            videoInfo[1].wndIndex = 0;

        }
        /// <summary>
        /// Hides the overlay and moves the zoom label back to the main panel. It then logs the
        /// full-screen session off and logs the main view in again.
        /// </summary>
        private void RightIPCamFullScreenExit() // 离开全屏
        {
            pb_FullScreen.Visible = false;
         
            this.spEx3.Panel1.Controls.Add(this.IPCam_lbZoom);
            this.IPCam_lbZoom.BringToFront();

            HHSDK.HHERR_CODE ret;
            if (SelectFullScreenIPCam_mServerHandle != System.IntPtr.Zero)
            {
                ret = HHSDK.LogoffServer(SelectFullScreenIPCam_mServerHandle);
                // The handle is zeroed after logoff, so a second exit skips LogoffServer.
                SelectFullScreenIPCam_mServerHandle = System.IntPtr.Zero;

            }
            IntPtr hOpenChannel0 = System.IntPtr.Zero;
            IntPtr mServerHandle0 = System.IntPtr.Zero;

            //全屏退出，返回原子码流
            mIPCamApc[IPCam_Select_Index].nSubChannel = IPCam_Select_nSubChannel;

            OnLoginIn(mIPCamApc[IPCam_Select_Index].szIp, mIPCamApc[IPCam_Select_Index].port.ToString(),
              mIPCamApc[IPCam_Select_Index].szDeviceName, mIPCamApc[IPCam_Select_Index].szUserName,
              mIPCamApc[IPCam_Select_Index].szUserPsw, mIPCamApc[IPCam_Select_Index].nSubChannel, 1,
              ref hOpenChannel0, ref mServerHandle0, pb_SSKDK0, this.spEx3.Panel1);

            // The new handles are written both to the Select_ fields and to the camera entry, so
            // the two always agree.
            Select_hOpenChannel = mIPCamApc[IPCam_Select_Index].hOpenChannel = hOpenChannel0;
            Select_mServerHandle = mIPCamApc[IPCam_Select_Index].mServerHandle = mServerHandle0;

            mIPCamApc[IPCam_Select_Index].mVisbleDisplay = true;
        }




        /// <summary>
        /// A fixed 100 %; the decoded size is not queried.
        /// </summary>
        private void IPCam_SetActual()
        {
            videoInfo[0].ZoomValue = 100;
            t_zoomdisp.Text = videoInfo[0].ZoomValue.ToString() + "%";
            IPCamZoomValue(videoInfo[0].ZoomValue, 0, pb_SSKDK0);
        }






        /// <summary>
        /// Height mode is sub channel 0 and returns early if already selected. The old channel and
        /// login are closed before OnLoginIn replaces both handles.
        /// </summary>
        private void IPCam_BtHeightMode_Click(object sender, EventArgs e)
        {
            if (IPCam_Select_nSubChannel == 0) return;

           
            IPCam_Select_nSubChannel = 0;
            
            //分辨率
            HHSDK.HHERR_CODE ret = HHSDK.CloseChannel(Select_hOpenChannel);
            if (Select_mServerHandle != System.IntPtr.Zero )
                {
                    ret = HHSDK.LogoffServer(Select_mServerHandle);
                }
            // The high-resolution snapshot option shows only in speed mode.
            ckHeightSnapShot.Visible = false;

            string str_res = "oTool.Resources.ChangeScreen.";
           
            IPCam_BtHeightMode.ImageDefault = Rs.GetEmbeddedResourceImage(str_res + "BtHeightMode03.png");
            IPCam_BtHeightMode.Refresh();

            str_res = "oTool.Resources.ChangeScreen.";
            IPCam_BtSpeedMode.ImageDefault = Rs.GetEmbeddedResourceImage(str_res + "BtSpeedMode02.png");
            IPCam_BtSpeedMode.Refresh();


            IntPtr hOpenChannel0 = System.IntPtr.Zero;
            IntPtr mServerHandle0 = System.IntPtr.Zero;
            mIPCamApc[IPCam_Select_Index].nSubChannel = IPCam_Select_nSubChannel;


            OnLoginIn(mIPCamApc[IPCam_Select_Index].szIp, mIPCamApc[IPCam_Select_Index].port.ToString(),
               mIPCamApc[IPCam_Select_Index].szDeviceName, mIPCamApc[IPCam_Select_Index].szUserName,
               mIPCamApc[IPCam_Select_Index].szUserPsw, mIPCamApc[IPCam_Select_Index].nSubChannel, 1, // screen 1 (hw_Players[ScreenNO - 1]); 0 indexed hw_Players[-1]
               ref hOpenChannel0, ref mServerHandle0, pb_SSKDK0, spEx3.Panel1);

            Select_hOpenChannel = mIPCamApc[IPCam_Select_Index].hOpenChannel = hOpenChannel0;
            Select_mServerHandle = mIPCamApc[IPCam_Select_Index].mServerHandle = mServerHandle0;

            mIPCamApc[IPCam_Select_Index].mVisbleDisplay = true;

        }
        /// <summary>
        /// Speed mode is sub channel 1, with the same close, log off, log in order as height mode.
        /// </summary>
        private void IPCam_BtSpeedMode_Click(object sender, EventArgs e)
        {
            if (IPCam_Select_nSubChannel ==1) return;


            IPCam_Select_nSubChannel = 1;
            
            //分辨率
            HHSDK.HHERR_CODE ret = HHSDK.CloseChannel(Select_hOpenChannel);
            if (Select_mServerHandle != System.IntPtr.Zero)
            {
                ret = HHSDK.LogoffServer(Select_mServerHandle);
            }

            ckHeightSnapShot.Visible = true;


            string str_res = "oTool.Resources.ChangeScreen.";

            IPCam_BtHeightMode.ImageDefault = Rs.GetEmbeddedResourceImage(str_res + "BtHeightMode02.png");
            IPCam_BtHeightMode.Refresh();

            str_res = "oTool.Resources.ChangeScreen.";
            IPCam_BtSpeedMode.ImageDefault = Rs.GetEmbeddedResourceImage(str_res + "BtSpeedMode03.png");
            IPCam_BtSpeedMode.Refresh();


            IntPtr hOpenChannel0 = System.IntPtr.Zero;
            IntPtr mServerHandle0 = System.IntPtr.Zero;
            mIPCamApc[IPCam_Select_Index].nSubChannel = IPCam_Select_nSubChannel;


            OnLoginIn(mIPCamApc[IPCam_Select_Index].szIp, mIPCamApc[IPCam_Select_Index].port.ToString(),
              mIPCamApc[IPCam_Select_Index].szDeviceName, mIPCamApc[IPCam_Select_Index].szUserName,
              mIPCamApc[IPCam_Select_Index].szUserPsw, mIPCamApc[IPCam_Select_Index].nSubChannel, 1, // screen 1 (hw_Players[ScreenNO - 1]); 0 indexed hw_Players[-1]
              ref hOpenChannel0, ref mServerHandle0, pb_SSKDK0, spEx3.Panel1);

            Select_hOpenChannel = mIPCamApc[IPCam_Select_Index].hOpenChannel = hOpenChannel0;
            Select_mServerHandle = mIPCamApc[IPCam_Select_Index].mServerHandle = mServerHandle0;

            mIPCamApc[IPCam_Select_Index].mVisbleDisplay = true;

        }


        /// <summary>
        /// 置0 将IP模组设置到初始水平
        /// </summary>
        private bool SetVideoParamsAll_To_Defulat(IntPtr mServerHandle, byte isAEC, int expValue, byte isAwb,
       byte wbR, byte wbG, byte wbB, byte BRIGHTNESS, byte HUE, byte CONTRAST, byte SHARPNESS, byte GAMMA, byte SATURATION, byte BLCLEVEL,byte ANTIFOG)
        {
            // Returns false for a zero handle and on any SDK failure.
            if (mServerHandle == System.IntPtr.Zero)
            {
                return false;
            }



            byte isChannel = 0;

            HHSDK.VIDEO_IN_SENSOR_S mVS = new HHSDK.VIDEO_IN_SENSOR_S();

            int dataSize = Marshal.SizeOf(mVS);
            HHSDK.HHERR_CODE ret = HHSDK.HHERR_CODE.HHERR_SUCCESS;
            ret = HHSDK.GetServerConfig(mServerHandle, HHSDK.HHCMD_NET.NETCMD_GET_VI_SENSOR, ref mVS, out dataSize, out isChannel);
            if (ret != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }

            // The first assignment discards the mask read from the device. The OR then lists every
            // field written below, so a single Set applies them all.
            mVS.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_AWB;

            mVS.eValidSetting = mVS.eValidSetting | HHSDK.VIDEO_IN_SENSOR_E.VCT_AUTOEXPOSUREEX
                                                | HHSDK.VIDEO_IN_SENSOR_E.VCT_BRIGHTNESS
                                                | HHSDK.VIDEO_IN_SENSOR_E.VCT_SHARPNESS
                                                | HHSDK.VIDEO_IN_SENSOR_E.VCT_CONTRAST
                                                | HHSDK.VIDEO_IN_SENSOR_E.VCT_GAMMA
                                                 | HHSDK.VIDEO_IN_SENSOR_E.VCT_HUE
                                                 | HHSDK.VIDEO_IN_SENSOR_E.VCT_SATURATION
                                                  | HHSDK.VIDEO_IN_SENSOR_E.VCT_BLCLEVEL
                                                   |HHSDK.VIDEO_IN_SENSOR_E.VCT_ANTIFOG;


            // Backlight compensation, sharpness and gamma take the device's own defaults. The
            // remaining fields take the arguments.
            mVS.byBlcLevel = mVS.byBlcLevelDefault;

      
            mVS.byAntiFog = ANTIFOG;
            mVS.byAutoExposureEx = isAEC;


            mVS.byAutoAwb = isAwb;


            
            mVS.byBrightness = BRIGHTNESS;
            mVS.byHue = HUE;
            mVS.byContrast = CONTRAST;
            mVS.bySharpness = mVS.bySharpnessDefault; ;
            mVS.byGamma = mVS.byGammaDefault;
            mVS.bySaturation = SATURATION;



            // Each handler is detached while its slider is moved, so the programmatic change does
            // not fire a per-field Set and its 300 wait. The sliders show the defaults even if the
            // Set below fails.
            teSHARPNESS.TrackValueChaned -= new EventHandler(videoParam_TeSHARPNESS_TrackValueChaned);
            teSHARPNESS.Value =(int) mVS.bySharpnessDefault;
            teSHARPNESS.TrackValueChaned += new EventHandler(videoParam_TeSHARPNESS_TrackValueChaned);

            teGAMMA.TrackValueChaned -= new EventHandler(videoParam_TeGamma_TrackValueChaned);
            teGAMMA.Value =(int) mVS.byGammaDefault;
            teGAMMA.TrackValueChaned += new EventHandler(videoParam_TeGamma_TrackValueChaned);

            teBLCLEVEL.TrackValueChaned -= new EventHandler(videoParam_TeBacklightComp_TrackValueChaned);
            teBLCLEVEL.Value =(int) mVS.byBlcLevelDefault;
            teBLCLEVEL.TrackValueChaned += new EventHandler(videoParam_TeBacklightComp_TrackValueChaned);

            ret = HHSDK.SetServerConfig(mServerHandle, HHSDK.HHCMD_NET.NETCMD_SET_VI_SENSOR, ref mVS, dataSize, isChannel);
            if (ret != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }
            return true;
        }
      

       
    }
}
