/*
 * Handles MainForm's window-level events for a camera capture and document program. The close
 * sequence asks whether to save changed drawing documents or confirms the exit, then releases hot
 * keys, saves settings, hides tool windows, shuts down the H.264 decoder and IP camera channels,
 * and kills the process. A WndProc switch turns device, custom and hardware-key messages into
 * snapshot, zoom, LED, focus, exposure, file-list and OCR actions. A snapshot starts from a hot
 * key or hardware key, which picks SnapDir and calls CamUi.SnapShot; the saved file path returns
 * as WM_COPYDATA, where the image may be merged, converted and added to the list view.
 * KeySetPausePreview toggles between previewing and paused states and restores the clip mode
 * chosen in the radio buttons.
 */
using System;
using System.ComponentModel;                         // ToolTipText,ContextMenuStrip
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Ports;
using System.Media;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;                         // ToolTip
using AppSetZentatoId;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using oPhotoAlbum2;
using Veltetec.oComponent;
using Veltetec.oTool;
using Word = Microsoft.Office.Interop.Word;


namespace Veltetec
{
    //用於MainForm表單
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        #region MainForm - Initialize/Load/Close

        /// <summary>
        /// Runs the whole shutdown when the form is closing. Any path that sets e.Cancel keeps the
        /// form open and skips every cleanup step. If the close goes ahead, the process is killed
        /// at the end, so nothing after that point relies on the normal form teardown.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            #region KoDrawPicContainer

            // Set when any drawing window reports unsaved changes; this decides which of the two
            // prompts is shown.
            bool IsModify = false;

            // Stops at the first modified window, because a single changed document is enough to
            // ask about saving.
            foreach (AxKoDrawLib.AxKoDraw KD in wnds.KoWindows)
                if (KD.KoCheckModify() == (int)EscBool.True)
                {
                    IsModify = true;
                    break;
                }

            if (IsModify)
            {
                // The return value of MsgFromIni2 is compared as a plain integer, so the case
                // labels must match the numbers the dialog returns.
                switch (MsgFromIni2(17 /* The document has been changed. Do you want to save changes? */))
                {
                    // A return of 3, the numeric value of MessageBoxButtons.YesNoCancel, is
                    // treated here as Cancel and keeps the form open.
                    case (int)MessageBoxButtons.YesNoCancel:
                        e.Cancel = true;
                        break;

                    case 2:                                                     // No: close without saving
                        break;

                    // Saves every window, including unmodified ones, to its current path, matching
                    // windows to frame.CurFilePath by position.
                    case 1:                                                     // Yes: save the changed documents
                        // iC walks frame.CurFilePath in the same order as wnds.KoWindows, so the
                        // two collections must stay aligned index for index.
                        int iC = 0;
                        foreach (AxKoDrawLib.AxKoDraw KD in wnds.KoWindows)
                        {
                            if (!String.IsNullOrEmpty(frame.CurFilePath[iC])) //若檔名為空的絕對沒辦法儲存
                            {
                                // The second argument 0 lets KoDraw choose the file format
                                // automatically, as the inline note says.
                                KD.KoSaveFile(frame.CurFilePath[iC], 0 /* FormatAuto */);
                            }//if

                            // The index advances even when a window is skipped, so later windows
                            // still line up with their own paths.
                            iC++;
                        }
                        break;
                }
            }
            else
            {
                // When nothing is modified, only an exit confirmation is shown. No and Cancel both
                // keep the form open.
                switch (MsgFromIni2(24 /* Exit confirmation */))
                {
                    case (int)msgboxResult.mrNo:
                    case (int)msgboxResult.mrCancel:
                        e.Cancel = true;
                        break;

                    case (int)msgboxResult.mrYes:
                        e.Cancel = false;
                        break;
                }
            }

            #endregion 

            //Close the LED light before preparing to close the program
            if (!e.Cancel)
            {
                // Runs only when a camera is selected; otherwise nothing is sent to a device.
                if (frame.SelectedCam != null)
                {
                    if (frame.SelectedCam.IsDevice("04f2", "300a"))                    //AA02的攝影機硬體沒有辦法強制關閉
                    {
                        // The LED is written to 1 and then 0, but only when the LED slider is not
                        // already at 0.
                        if (videoParam.TeLed.Value != 0)
                        {
                            frame.SelectedCam.LedValue.Val = 1;
                            frame.SelectedCam.LedValue.Val = 0;
                        }
                    }//if
                }//if
                // Releases the hot keys registered under these IDs on this window's handle. This
                // happens while the handle is still valid, before the form hides.
                UnregisterHotKey(Handle, 999);//刪除熱鍵 (Snapshot)
                UnregisterHotKey(Handle, 888);//刪除熱鍵 (Tab)
                UnregisterHotKey(Handle, 777);//刪除熱鍵 (Multiple screen)

                // CloseFormSaveVideoParameters is called once for each camera whose status is
                // Open, so it can run several times or not at all.
                foreach (CamUi openCam in frame.openCams)   // Close the application and open the camera to save the data
                {
                    if (openCam.OpenStatus == OpenStatus.Open)
                    {
                        CloseFormSaveVideoParameters();
                    }
                }
                // The tool forms are hidden before the split-screen workspace is ended, so they no
                // longer use tools that the shutdown removes.
                if (drawToolform != null)        //Hide SC tool列 避免關閉phone將phone workspace刪除後 annotationtoolform或corsstoolform或drawtoolform中引用到的工具時呈現尋找不到的錯誤  
                    if (!drawToolform.IsDisposed)
                        drawToolform.Visible = false;
                if (CrossRulesform != null)
                    if (!CrossRulesform.IsDisposed)
                        CrossRulesform.Visible = false;
                if (annotationtoolsform != null)
                    if (!annotationtoolsform.IsDisposed)
                        annotationtoolsform.Visible = false;
                if (eraserform != null)
                    if (!eraserform.IsDisposed)
                        eraserform.Visible = false;
                if (Imagefiltersform != null)
                    if (!Imagefiltersform.IsDisposed)
                        Imagefiltersform.Visible = false;
                if (cf != null)
                    if (!cf.IsDisposed)
                        cf.Visible = false;
                // Ends split-screen drawing before the form hides and before the measure and
                // draw-tool parameters are saved.
                MultipleScreen.KoExitAnyScreenDraw();//結束分割畫面
                Visible = false;
                //關閉分割畫面模式與儲存分割畫面參數
                CloseFormSaveMeasureParameters();
                // The settings are saved first, and the tool forms and the measure-setting form
                // are hidden again afterwards.
                CloseFormSaveDrawToolParameters();
                if (annotationtoolsform != null)        //Hide SC tool列 關閉時呈現對應關系  
                    if (!annotationtoolsform.IsDisposed)
                        annotationtoolsform.Visible = false;
                if (CrossRulesform != null)
                    if (!CrossRulesform.IsDisposed)
                        CrossRulesform.Visible = false;
                if (drawToolform != null)
                    if (!drawToolform.IsDisposed)
                        drawToolform.Visible = false;
                if (eraserform != null)
                    if (!eraserform.IsDisposed)
                        eraserform.Visible = false;
                if (m_meaureSettingform != null)
                    if (!m_meaureSettingform.IsDisposed)
                        m_meaureSettingform.Visible = false;

                //解決重新整理產生y軸橫條紋問題
                if (IsIPCAM_mode == (int)AppMode.FormatHD)
                {
                    // The decoder context is destroyed only when the pointer is set. It is then
                    // zeroed and IsPlaying is cleared, so the same context is not destroyed a
                    // second time.
                    if (hw_Players[0].m_pH264DecCtxl != IntPtr.Zero)
                    {
                        Decode_DestroyCtrl(hw_Players[0].m_pH264DecCtxl);
                        hw_Players[0].m_pH264DecCtxl = IntPtr.Zero;
                        hw_Players[0].IsPlaying = false;
                    }                   
                }

                //Stable USB Camera
                if (frame.SelectedCam != null)
                {
                    // Closes drawing tools on the selected camera's own KoDraw window; the
                    // document windows are handled in the loop that follows.
                    if (frame.SelectedCam.KoWnd != null)
                    {
                        frame.SelectedCam.KoWnd.KoCloseAllTools();
                    }
                }

                // Every document window closes its active drawing tools too, so no tool is left
                // open when the process ends.
                foreach (AxKoDrawLib.AxKoDraw KD in wnds.KoWindows)
                {
                    KD.KoCloseAllTools();
                }

                // The list view is disposed, and any worker thread held in oThread, such as the
                // e-mail thread started from WM_COPYDATA, is aborted.
                olv.Dispose();
                if (oThread != null)
                {
                    oThread.Abort();
                }

                // The IP camera SDK is shut down only in HD mode. Each channel is closed before
                // its server logoff, and HHSDK.Cleanup runs last, after all channels are released.
                if (IsIPCAM_mode == (int)AppMode.FormatHD)// Close the P2P camera
                {
                    for (int i = 0; i < mIPCamApc.Count; i++)
                    {
                        // Only entries with an open channel are processed; a server handle is
                        // logged off only when its channel was open.
                        if (mIPCamApc[i].hOpenChannel != System.IntPtr.Zero)
                        {
                            HHSDK.CloseChannel(mIPCamApc[i].hOpenChannel);      // Close the hOpenChannel of the SDK to the camera connection

                            if (mIPCamApc[i].mServerHandle != System.IntPtr.Zero)
                            {
                                HHSDK.HHERR_CODE ret = HHSDK.LogoffServer(mIPCamApc[i].mServerHandle);
                            }

                            // Waits 200 ms after each closed channel before moving on to the next
                            // one.
                            Delay(200);
                        }//if
                    }

                    // The full-screen channel and server handle are kept apart from mIPCamApc, so
                    // they are closed on their own.
                    if (SelectFullScreenIPCam_hOpenChannel != IntPtr.Zero)
                    {
                        HHSDK.CloseChannel(SelectFullScreenIPCam_hOpenChannel);         // Even if you connect to four cameras, at this stage
                    }                                                                   // you can connect to only one camera.

                    if (SelectFullScreenIPCam_mServerHandle != IntPtr.Zero)
                    {
                        HHSDK.HHERR_CODE ret = HHSDK.LogoffServer(SelectFullScreenIPCam_mServerHandle);
                    }

                    HHSDK.Cleanup();
                }

                //
                // When we close the form we also destroy this process
                //
                int iPid = System.Diagnostics.Process.GetCurrentProcess().Id;
                // Gets the current process by its own ID and kills it. The application ends here
                // instead of returning through the normal close path.
                System.Diagnostics.Process.GetProcessById(iPid).Kill();
            }
            // Reached on the cancel path, where the form stays open.
            base.OnClosing(e);
        }

        protected override void OnLoad(EventArgs e)
        {   
            // The base load runs first. Assembly information, UI language and font are set up only
            // at run time, not in the designer.
            base.OnLoad(e);
            if (!DesignMode)
            {             
                InitAsemblyInformation();
                SoftwareUiLangueAndFont();               
            }
            
        }
      

        #endregion

        #region Hotkey Parts                                                    // Hotkey Callback

        /// <summary>
        /// Takes a snapshot on the selected camera after the hot key is received. A null frame or
        /// camera makes it return at once, and any exception from the snapshot path is swallowed.
        /// </summary>
        private void ProScopeButtonCallback()                                   // Execute snapshot, start after receive the hot key
        {
            try
            {
                if (frame == null) return;

                //Place is select pdf or JPEG
                CamUi Cam = frame.SelectedCam;
                if (Cam == null) return;

                // The snapshot folder follows the file type chosen in the combo box: the PDF
                // folder for ".pdf" and the picture folder for any other type.
                if (videoAdj.CbSnapFileType.SelectedItem.ToString() == ".pdf")
                {
                    Cam.SnapDir = frame.PDFSavePath;
                }
                else
                {
                    Cam.SnapDir = frame.PictureSavePath;
                }

                // The shutter sound plays synchronously, so SnapShot waits until it finishes. It
                // does not play at 3200×2400.
                if (Cam.SnapRes != "3200×2400")
                {
                    System.Media.SoundPlayer player = new System.Media.SoundPlayer(Application.StartupPath + "\\Res\\SnapVoice.wav");
                    player.PlaySync();
                }
                Cam.SnapShot();

                // At 3200×2400 the calling thread is held for one second after the snapshot is
                // requested.
                if (Cam.SnapRes == "3200×2400")
                {
                    Thread.Sleep(1000);
                }
            }
            catch (Exception) { }
        }

        #endregion

        #region Virtual Event
        /// <summary>
        /// Routes window messages to camera and file actions. Cases that end in break fall through
        /// to base.WndProc. Cases that return, including the null-camera guards, keep the message
        /// from the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {                                                                       // HotPlug Event
                // Both device-change message values go to the same hot-plug handler.
                case (int)WM._WM_DEVICECHANGE:
                    {
                        OnDeviceHotPlug(m);
                        break;
                    }
                case (int)WM.__WM_DEVICECHANGE:                                      // device change
                    {
                        OnDeviceHotPlug(m);
                        break;
                    }
                // This message is absorbed here and has no action of its own.
                case (int)WM.WM_DRAW_ATTACH_PROC:
                    {
                        break;
                    }
                // Signals a finished snapshot. LParam is read directly as a string holding the
                // saved file's path. The file is post-processed, and any pending print, e-mail,
                // PDF or OCR request is then carried out.
                case (int)WM.WM_COPYDATA:
                    {
                        // Returns before the base handler when no camera is selected, so none of
                        // the follow-up actions run.
                        if (frame.SelectedCam == null) return;

                        string fName = Marshal.PtrToStringAuto(m.LParam);
                        if (File.Exists(fName.ToString()))
                        {
                            #region Virture image frist
                            // The merge step needs all of these: a camera that is not wireless, a
                            // snapshot resolution that is set, a preview size that differs from
                            // the snapshot size, no edge detection, and a region other than
                            // SingleCamFull_TopBottom.
                            if(!frame.SelectedCam.IsDevice("wireless", "cam"))
                            {
                                if (frame.SelectedCam.SnapRes.ToString() != "0×0")
                                {
                                    if (frame.SelectedCam.PreviewRes.ToString() != frame.SelectedCam.SnapRes.ToString() && frame.SelectedCam.EdgeCheckStatus == EdgeCheckStatus.None)
                                    {//每個動作都緊跟者個判斷式
                                        if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.SingleCamFull_TopBottom)
                                        {
                                            String newSnapFName = "";
                                            // A PDF snapshot is first opened in the selected
                                            // drawing window and saved as a JPEG with the same
                                            // base name, so the merge can work on an image.
                                            if (System.IO.Path.GetExtension(fName.ToString()).ToLower() == ".pdf")
                                            {
                                                #region Kodraw pdfToPic
                                                // Single-page mode is turned on only when the
                                                // product name is "JCAM" and turned off for any
                                                // other product.
                                                if (System.Windows.Forms.Application.ProductName == "JCAM")
                                                {
                                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((int)KoParam.KP_SET_SINGLE_PAGE_MODE, 0, 1);
                                                }
                                                else
                                                {
                                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((int)KoParam.KP_SET_SINGLE_PAGE_MODE, 0, 0);
                                                }
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(fName.ToString(), -1);
                                                newSnapFName = System.IO.Path.GetDirectoryName(fName.ToString()) + "\\" + System.IO.Path.GetFileNameWithoutExtension(fName.ToString()) + ".jpg";
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(newSnapFName, 0);
                                                #endregion
                                            }
                                            else
                                            {
                                                newSnapFName = fName.ToString();
                                            }

                                            //Get jpg Path
                                            StringBuilder strbuild = new StringBuilder();
                                            // The merge result is written to output.jpg in the
                                            // snapshot's own folder. Any existing file with that
                                            // name in the folder is overwritten and later deleted.
                                            var oldFolderPath = System.IO.Path.GetDirectoryName(fName.ToString());
                                            strbuild.AppendFormat("{0}\\output.jpg", oldFolderPath);
                                            var outputFileName = strbuild.ToString();
                                             
                                            
                                            //Merage two pic
                                            int TmpTransCount = 0, TmpReads = 0;int idCount = 0;
                                            // Reads the selected camera's preview resolution into
                                            // two integers.
                                            ReadResToInt(frame.SelectedCam.PreviewRes, ref TmpTransCount, ref TmpReads);
                                            
                                            #region Check NewAddTransformCount[idCount]
                                            // Sets EncroachmentChoice when frame.PreviewRes
                                            // contains any entry of NewAddTransformCount. It
                                            // checks frame.PreviewRes, not the camera's
                                            // PreviewRes.
                                            foreach (var item in frame.NewAddTransformCount)
                                            {
                                                if (frame.PreviewRes.Contains(item))
                                                {
                                                    frame.EncroachmentChoice = true;
                                                }
                                                idCount++;
                                            }
                                            #endregion
                                            
                                            // The crop offset is half of the snapshot width minus
                                            // the preview height. For example, preview "1920×1080"
                                            // and snapshot "2592×1944" give (2592 − 1080) / 2 =
                                            // 756.
                                            var focusNext = Convert.ToDecimal(frame.SelectedCam.PreviewRes.Split('×')[1]);
                                            var focusBefore = Convert.ToDecimal(frame.SelectedCam.SnapRes.Split('×')[0]);
                                            var cutLen = focusBefore - focusNext;
                                            cutLen = cutLen / 2;
                                            #region NewCutMethod
                                            // The offset is passed to the merge only when
                                            // EncroachmentChoice is set and the ratio string is
                                            // exactly "0.2"; every other case merges with a zero
                                            // offset.
                                            if (frame.EncroachmentChoice == true)
                                            {
                                                if(frame.SnapEncroachmentRatio == "0.2")
                                                {
                                                    frame.SelectedCam.KoWnd.KoMergeCalcImage(newSnapFName, fName.ToString(), outputFileName, 0, cutLen);
                                                }
                                                else
                                                {
                                                    frame.SelectedCam.KoWnd.KoMergeCalcImage(newSnapFName, fName.ToString(), outputFileName, 0, 0);
                                                }
                                                
                                                // The flag is cleared after use, so the next
                                                // snapshot must set it again through the check
                                                // above.
                                                frame.EncroachmentChoice = false;
                                            }
                                            else
                                            {
                                                frame.SelectedCam.KoWnd.KoMergeCalcImage(newSnapFName, fName.ToString(), outputFileName, 0, 0);
                                            }
                                            #endregion

                                            //Delete former pic
                                            var img = (Bitmap)System.Drawing.Image.FromFile(outputFileName);
                                            // Copies the merged image through a GDI bitmap handle,
                                            // so the saved bitmap does not depend on the image
                                            // object that Image.FromFile opened.
                                            IntPtr ip = img.GetHbitmap();
                                            Bitmap _tmpBitmap = System.Drawing.Image.FromHbitmap(ip);
                                            var extName = Path.GetExtension(newSnapFName);
                                            // Overwrites the snapshot file with the merged image.
                                            // The format follows its extension, and unlisted
                                            // extensions use Bitmap.Save's default format.
                                            switch (Path.GetExtension(newSnapFName).ToLower())
                                            {
                                                case ".bmp":
                                                    _tmpBitmap.Save(newSnapFName, System.Drawing.Imaging.ImageFormat.Bmp);
                                                    break;
                                                case ".jpg":
                                                    _tmpBitmap.Save(newSnapFName, System.Drawing.Imaging.ImageFormat.Jpeg);
                                                    break;
                                                case ".png":
                                                    _tmpBitmap.Save(newSnapFName, System.Drawing.Imaging.ImageFormat.Png);
                                                    break;
                                                default:
                                                    _tmpBitmap.Save(newSnapFName);
                                                    break;
                                            }
                                            // The GDI handle from GetHbitmap is freed here. The
                                            // image loaded from output.jpg is disposed before the
                                            // delete, because Image.FromFile keeps that file
                                            // locked while the image is alive.
                                            DeleteObject(ip);
                                            _tmpBitmap.Dispose();
                                            _tmpBitmap = null;
                                            img.Dispose();
                                            img = null;
                                            File.Delete(outputFileName);

                                            // For a PDF snapshot, the merged JPEG is loaded back
                                            // and saved as a PDF under the original name, and the
                                            // intermediate JPEG is then deleted.
                                            if (System.IO.Path.GetExtension(fName.ToString()).ToLower() == ".pdf")
                                            {                                              
                                                //Picture to pdf
                                                var pdfPath = newSnapFName;
                                                if (System.Windows.Forms.Application.ProductName == "JCAM")
                                                {
                                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((int)KoParam.KP_SET_SINGLE_PAGE_MODE, 0, 1);
                                                }
                                                else
                                                {
                                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((int)KoParam.KP_SET_SINGLE_PAGE_MODE, 0, 0);
                                                }
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(newSnapFName, -1);
                                                newSnapFName = System.IO.Path.GetDirectoryName(fName.ToString()) + "\\" + System.IO.Path.GetFileNameWithoutExtension(fName.ToString()) + ".pdf";
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(newSnapFName, 0);
                                                //Delete picture
                                                File.Delete(pdfPath);
                                            }
                                        }
                                    }//if
                                }//if
                            }
                            #endregion

                            //When size of frist finish will not repeat execute 
                            if (frame.BeforeSnapFilePath != fName.ToString())
                            {
                                olv.LoadDoc2ListView(fName.ToString(), IntPtr.Zero);
                            }

                            frame.BeforeSnapFilePath = fName.ToString();
                        }//if

                        //鍵盤熱鍵列印、郵件功能、掃描辨識執行程式交由滑鼠拍照訊息做，確保有真的拍照
                        if (frame.IsVideoPrint)
                        {
                            // Each request flag is cleared before its action starts, so a later
                            // snapshot message does not repeat the print.
                            frame.IsVideoPrint = false;
                            VideoPrint();
                        }

                        if (frame.IsVideoSendEmail)
                        {
                            frame.IsVideoSendEmail = false;
                            // The e-mail runs on a background thread held in oThread, which the
                            // close sequence aborts if it is still set.
                            oThread = new Thread(Tread_sendemail);
                            oThread.IsBackground = true;
                            oThread.Start();
                        }
                    
                        if (frame.IsVideoPdf)
                        {
                            // Copies the combo box's file type to the camera and points SnapDir
                            // back to the picture folder.
                            frame.SelectedCam.SnapFileType = videoAdj.CbSnapFileType.SelectedItem.ToString();
                            frame.SelectedCam.SnapDir = frame.PictureSavePath;
                        }

                        if (OpenOcr)
                        {
                            // The OCR program gets a fixed first argument, the camera's snapshot
                            // path (read into a 260-character buffer), a mode name, the OCR output
                            // folder and the language file. OpenOcr is then cleared so OCR runs
                            // once per request.
                            HiddenOCR = true;
                            string LangFileName = frame.LangFileName;
                            StringBuilder sb = new StringBuilder(260);
                            oDshowEx.GetSnapFilePath(frame.SelectedCam.DevPtr, sb);
                            string[] parm = new string[5] { "bjdcbxl33-#3", sb.ToString(), "OneKeyOCR", frame.OCRSavePath, LangFileName };
                            RunCmd(parm);
                            OpenOcr = false;        
                        }

                        //pdf截图后恢复视频
                        if (frame.SelectedCam.SnapRes == "3200×2400")
                        {
                            // After a 3200×2400 snapshot the video is marked as stopping and
                            // preview is started again.
                            frame.SelectedCam.VideoStatus = VideoStatus.Stoping;
                            StartPreview(frame.SelectedCam);
                        }

                        break;
                    }
                case (int)WM.WM_DELETEOBJECT:
                    {
                        if (frame.SelectedCam == null) return;

                        // WParam carries a GDI object handle; a zero handle is ignored.
                        IntPtr hdib = m.WParam;
                        if (hdib != IntPtr.Zero)
                        {
                            DeleteObject(hdib);
                        }
                        break;
                    }
                // Handles the snapshot hot key. Wireless cameras and the device with ID
                // "04f2","aa01" are skipped. The shutter sound always plays here, whatever the
                // resolution.
                case (int)WM.WM_CAMERA_SNAP + 3:                                        //Hotkeys Snapshot
                    {
                        if (frame.SelectedCam == null) return;
                        if (frame.SelectedCam.IsDevice("wireless", "cam")) return;
                        if (frame.SelectedCam.IsDevice("04f2", "aa01")) return;
                        System.Media.SoundPlayer player = new System.Media.SoundPlayer(Application.StartupPath + "\\Res\\SnapVoice.wav");
                        player.PlaySync();

                        if (videoAdj.CbSnapFileType.SelectedItem.ToString() == ".pdf")
                        {
                            frame.SelectedCam.SnapDir = frame.PDFSavePath;
                        }
                        else
                        {
                            frame.SelectedCam.SnapDir = frame.PictureSavePath;
                        }
                        frame.SelectedCam.SnapShot();
                        break;
                    }
                // Mirrors the camera's zoom position from WParam into the zoom control, only in
                // Preview mode.
                case (int)WM.WM_CAMERA_PROPPAGECHANGED + 2:                               // Zoom position          
                    {
                        if (frame.SelectedCam == null) return;
                        if (frame.SelectedCam.IsDevice("wireless", "cam")) return;
                        if (frame.AppMode == AppMode.Preview)
                        {
                            theLowerToolbar.Tezoom.Value = m.WParam.ToInt32();
                        }
                        break;
                    }
                // Syncs the LED controls with a level reported by the camera. For the two listed
                // devices, hardware level 6 means off (slider 0), and any other level n maps to
                // slider n + 1.
                case (int)WM.WM_CAMERA_PROPPAGECHANGED + 1:                             // Led light            
                    {
                        if (frame.SelectedCam == null) return;
                        if (frame.SelectedCam.IsDevice("wireless", "cam")) return;
                        if (frame.AppMode == AppMode.Preview)
                        {
                            if (frame.SelectedCam.IsDevice("04f2", "3008") || frame.SelectedCam.IsDevice("04f2", "300b"))    //Take advantage of hardware keys
                            {
                                // Returns when the slider already matches the reported level. For
                                // example, slider 3 with WParam 2, or slider 0 with WParam 6.
                                if (videoParam.TeLed.Value - 1 == m.WParam.ToInt32()) return;
                                if (videoParam.TeLed.Value == 0 && m.WParam.ToInt32() == 6) return;
                                // The change handlers are detached while the slider and checkbox
                                // are set, so the update does not raise TeLed_ValueChaned or
                                // CkLed_CheckedChanged. They are attached again in the same order.
                                videoParam.TeLed.TrackValueChaned -= new System.EventHandler(this.TeLed_ValueChaned);
                                if (m.WParam.ToInt32() == 6)
                                {
                                    videoParam.TeLed.Value = 0;
                                }
                                else
                                {
                                    videoParam.TeLed.Value = m.WParam.ToInt32() + 1;
                                }

                                if (m.WParam.ToInt32() == 6)
                                {
                                    videoParam.CkLed.CheckedChanged -= new System.EventHandler(this.CkLed_CheckedChanged);
                                    videoParam.CkLed.Checked = false;
                                    videoParam.CkLed.CheckedChanged += new System.EventHandler(this.CkLed_CheckedChanged);
                                }
                                else
                                {
                                    videoParam.CkLed.CheckedChanged -= new System.EventHandler(this.CkLed_CheckedChanged);
                                    videoParam.CkLed.Checked = true;
                                    videoParam.CkLed.CheckedChanged += new System.EventHandler(this.CkLed_CheckedChanged);
                                }
                                videoParam.TeLed.TrackValueChaned += new System.EventHandler(this.TeLed_ValueChaned);
                            }
                            else
                            {
                                // For other devices the level is written straight to the slider,
                                // with its handler still attached.
                                videoParam.TeLed.Value = m.WParam.ToInt32();       
                            }
                        }
                        break;
                    }
                case 1034:                                                              // AutoFocus
                    {
                        // Autofocus has started. Record and Scan/OCR are disabled and the
                        // autofocus timer starts, unless the camera is wireless or split-screen
                        // button 1 is selected.
                        if (frame.SelectedCam != null)
                        {
                            if (!frame.SelectedCam.IsDevice("wireless", "cam") && !((oButton)theLowerToolbar.SplitVideoScreen.Bt1).Selected)
                            {
                                ((Control)theLowerToolbar.Record).Enabled = ((Control)theLowerToolbar.ScanOcr).Enabled = false;
                                trmAFtrue.Start();
                            }
                        }
                        break;
                    }
                case 1035:                                                              // NoneAutoFocus
                    {
                        // Autofocus has ended. Record and Scan/OCR are enabled again, whatever the
                        // mode.
                        if (frame.SelectedCam == null) return;
                        ((Control)theLowerToolbar.Record).Enabled = ((Control)theLowerToolbar.ScanOcr).Enabled = true;
                        int abb = m.WParam.ToInt32();
                        // The focus slider is updated, with its handler detached, only when the
                        // value changed and the app is in Preview mode. The autofocus timer is
                        // then stopped and disposed.
                        if (abb != videoParam.Teautoaf.Value)
                        {
                            if (frame.AppMode == AppMode.Preview)
                            {
                                videoParam.Teautoaf.TrackValueChaned -= new System.EventHandler(this.Teautoaf_ValueChaned);
                                videoParam.Teautoaf.Value = m.WParam.ToInt32();
                                videoParam.Teautoaf.TrackValueChaned += new System.EventHandler(this.Teautoaf_ValueChaned);
                                trmAFtrue.Stop();
                                trmAFtrue.Dispose();
                            }
                        }
                        break;
                    }
                case 1040:                                                              // Exposure
                    {
                        // Mirrors the exposure value from WParam into the exposure slider, only in
                        // Preview mode and not for wireless cameras.
                        if (frame.SelectedCam == null) return;
                        if (frame.SelectedCam.IsDevice("wireless", "cam")) return;
                        if (frame.AppMode == AppMode.Preview)
                        {
                            videoParam.TeExposure.Value = m.WParam.ToInt32();
                        }
                        break;
                    }
                case 1125:                                                              // File open event
                    {
                        // WParam holds the opened file's path, which is read after a 100 ms pause
                        // and loaded into the list view. A pending OCR request runs as in the
                        // snapshot case.
                        Thread.Sleep(100);
                        string openfilename = Marshal.PtrToStringAuto(m.WParam);
                        olv.LoadDoc2ListView(openfilename, IntPtr.Zero);
                        if (OpenOcr)
                        {
                            HiddenOCR = true;
                            string LangFileName = frame.LangFileName;
                            StringBuilder sb = new StringBuilder(260);
                            oDshowEx.GetSnapFilePath(frame.SelectedCam.DevPtr, sb);
                            string[] parm = new string[5] { "bjdcbxl33-#3", sb.ToString(), "OneKeyOCR", frame.OCRSavePath, LangFileName };
                            RunCmd(parm);
                            OpenOcr = false;
                        }
                        break;
                    }
                case 24577:                                                             //Reload file list event
                    {
                        // This is a one-shot 200 ms timer. With SynchronizingObject set to this
                        // form, RefreshStartTimer_time runs on the UI thread.
                        System.Timers.Timer trmReloadTimer = new System.Timers.Timer(200);
                        // A new timer is created for each reload message, so several messages
                        // close together each schedule their own refresh.
                        trmReloadTimer.SynchronizingObject = this;
                        trmReloadTimer.Elapsed += new ElapsedEventHandler(RefreshStartTimer_time);
                        trmReloadTimer.AutoReset = false;
                        trmReloadTimer.Start();
                        break;
                    }
                case 24579:                                                             // Plugin IPCam add
                    {
                        // A plugged-in IP camera is opened automatically only when no camera is
                        // open yet.
                        if (frame.openCams.Count == 0)
                            IPCamAutoOpen();
                        break;
                    }
                case 24580:                                                             // Plugout IPCam delete
                    {
                        if (frame.SelectedCam == null) break;
                        // When the selected camera is the wireless one, its video size is
                        // refreshed after a camera is removed.
                        if (frame.SelectedCam.DevPathName == "wireless" && frame.SelectedCam.DevName == "cam")
                        {
                            theLowerToolbar.theVideoAbout.VideoSizeChang(frame.SelectedCam);
                        }
                        break;
                    }
                // All listed hardware keys go to OnHardKey with the selected camera; the message
                // value itself picks the action.
                case (int)UserMsg.SnapKey_Aperture1:                                 // Hardware keys

                case (int)UserMsg.ZoomOutKey_Aperture2:                             //掃瞄器Zoom out 縮小
                case (int)UserMsg.ZoomInKey_Aperture3:                              //掃瞄器Zoom in 放大
                case (int)UserMsg.LedKey_Aperture7:                                 //照明(LYS)
                case (int)UserMsg.FrozenKey_Aperture8:                              //凍結預覽(DJ)
                case (int)UserMsg.RotateKey_Aperture9:                              //視訊360度旋轉(360)
                    {
                        OnHardKey(frame.SelectedCam, (UserMsg)m.Msg);
                        break;
                    }
                case (int)UserMsg.SmallExposureKey:
                    {
                        Ext_UserExp();
                        break;
                    }
                case (int)UserMsg.SmallWBKey:
                    {
                        Ext_UserWB();
                        break;
                    }
                // Opens the line-color drop-down when that control exists.
                case 0x1003:
                    if (mm_lineColor != null) mm_lineColor.ShowDropDown();
                    break;
                // Returns so that this message never reaches base.WndProc.
                case 1224:                                                        //當呼叫Ncap拍照完成後會丟出此訊息給gxcapure的m_meaureSettingformMS訊息，為了避免此事件再進入到switch case default造成錯誤
                    {
                        return;
                    }
            }//switch

            #region Form's standard messenging function

            // Reached by every case that ends with break and by any message not listed above.
            base.WndProc(ref m);

            #endregion
        }

        /// <summary>
        /// Clears the wireless resize flag and selects the matching preview resolution, built as
        /// width × height; for example 1280 and 720 give "1280×720".
        /// </summary>
        private void VideoSizeChang()
        {
            Is_Wifi_VideoSizeChang = false;
            videoAdj.CbPreviewRes.SelectedItem = dd_width.ToString() + "×" + dd_height.ToString();
        }

        /// <summary>
        /// Carries out one hardware key on the given camera. Zoom reads its current rate from
        /// frame.SelectedCam but sends the new rate to cam's device, so both are expected to be the
        /// same camera.
        /// </summary>
        private void OnHardKey(oUvc cam, UserMsg msg)
        {
            switch (msg)
            {
                case UserMsg.ZoomOutKey_Aperture2:
                    {
                        // The zoom-out key raises the rate by 30 for "CL Scanner" and by 5 for
                        // other products, capped at 600. For example, 590 + 30 = 620 is sent as
                        // 600.
                        if (frame.SelectedCam.GetZoomRateToKodraw < 600)
                        {
                            Point pt = new Point(0, 0);
                            if (Application.ProductName == "CL Scanner")
                            {
                                var maxZoom = frame.SelectedCam.GetZoomRateToKodraw + 30;
                                if (maxZoom >= 600)
                                    maxZoom = 600;
                                oDshowEx.ZoomToAnyRate(cam.DevPtr, pt, maxZoom);
                            }
                            else
                            {
                                var maxZoom = frame.SelectedCam.GetZoomRateToKodraw + 5;
                                if (maxZoom >= 600)
                                    maxZoom = 600;
                                oDshowEx.ZoomToAnyRate(cam.DevPtr, pt, maxZoom);
                            }
                        }
                        break;
                    }
                case UserMsg.ZoomInKey_Aperture3:
                    {
                        // The zoom-in key lowers the rate by the same step, floored at 5. For
                        // example, 20 − 30 = −10 is sent as 5.
                        if (frame.SelectedCam.GetZoomRateToKodraw > 5)
                        {
                            Point pt = new Point(0, 0);
                            if (Application.ProductName == "CL Scanner")
                            {
                                var minZoom = frame.SelectedCam.GetZoomRateToKodraw - 30;
                                if (minZoom <= 5)
                                    minZoom = 5;
                                oDshowEx.ZoomToAnyRate(cam.DevPtr, pt, minZoom);
                            }
                            else
                            {                              
                            var minZoom = frame.SelectedCam.GetZoomRateToKodraw - 5;
                            if (minZoom <= 5)
                                minZoom = 5;
                            oDshowEx.ZoomToAnyRate(cam.DevPtr, pt, minZoom);
                            }
                        }
                        break;
                    }
                case UserMsg.RotateKey_Aperture9:
                    {
                        // Rotation is ignored while the preview is paused.
                        if (cam.VideoStatus == VideoStatus.Pausing) return;
                        int tmpRotate = 0;                        
                        tmpRotate = theLowerToolbar.TeRotate.Value + 90;
                        // Adds 90 degrees and wraps anything above 180 into the negative range, so
                        // the value cycles 0 → 90 → 180 → −90 → 0.
                        if (tmpRotate > 180)
                        {
                            theLowerToolbar.TeRotate.Value = -360 + Math.Abs(tmpRotate);
                        }
                        else
                        {
                            theLowerToolbar.TeRotate.Value = theLowerToolbar.TeRotate.Value + 90;
                        }
                        break;
                    }
                case UserMsg.FrozenKey_Aperture8:
                    {
                        KeySetPausePreview();
                        break;
                    }
                case UserMsg.LedKey_Aperture7:
                    {
                        // Steps the LED slider one level up and wraps past Max to 0; for example,
                        // Max 6 gives 6 → 0. The value-changed handler is detached during the
                        // write, so TeLed_ValueChaned is not raised by it.
                        if (!cam.IsDevice("wireless", "cam"))
                        {
                            videoParam.TeLed.TrackValueChaned -= new System.EventHandler(this.TeLed_ValueChaned);
                            int cur_ledval = videoParam.TeLed.Value + 1;
                            if (cur_ledval > videoParam.TeLed.Max) cur_ledval = 0; else if (cur_ledval < videoParam.TeLed.Min) cur_ledval = videoParam.TeLed.Max;
                            videoParam.TeLed.Value = cur_ledval;
                            videoParam.TeLed.TrackValueChaned += new System.EventHandler(this.TeLed_ValueChaned);
                        }
                        break;
                    }
                case UserMsg.SnapKey_Aperture1:
                    {
                        // Same snapshot steps as the hot key callback, but without its exception
                        // handler, so an error here reaches WndProc.
                        if (videoAdj.CbSnapFileType.SelectedItem.ToString() == ".pdf")
                        {
                            cam.SnapDir = frame.PDFSavePath;
                        }
                        else
                        {
                            cam.SnapDir = frame.PictureSavePath;
                        }
                        if (cam.SnapRes != "3200×2400")
                        {
                            System.Media.SoundPlayer player = new System.Media.SoundPlayer(Application.StartupPath + "\\Res\\SnapVoice.wav");
                            player.PlaySync();
                        }
                        cam.SnapShot();

                        //程式現為如果該裝置解析度為最大解析度時 則卡Ui 1秒
                        if (cam.SnapRes == "3200×2400")
                        {
                            Thread.Sleep(1000);
                        }
                        
                        break;
                    }
            }
        }

        /// <summary>
        /// 設定暫停預覽畫面模式
        /// 若有更換解析度則要回移使用者設定的解析度
        /// </summary>
        private void KeySetPausePreview()
        {
            // Switches the selected camera between Previewing and Pausing and updates the Scan/OCR
            // pause button to match. A missing camera or any other video status changes nothing
            // but the button refresh.
            CamUi Cam = frame.SelectedCam;
            if (Cam == null) return;
            string airesPath = "oTool.Resources.ScanOcr.";
            if (Cam.VideoStatus == VideoStatus.Previewing)
            {
                // Before pausing, the snapshot resolution is set to match the preview. The combo
                // box is updated with its handler detached, and the method then waits one second.
                if (Cam.PreviewRes != Cam.SnapRes)
                {
                    Cam.SnapRes = Cam.PreviewRes;
                    videoAdj.CbSnapRes.SelectedIndexChanged -= new System.EventHandler(this.CbSnapRes_SelectedIndexChanged);
                    videoAdj.CbSnapRes.SelectedItem = Cam.PreviewRes;
                    videoAdj.CbSnapRes.SelectedIndexChanged += new System.EventHandler(this.CbSnapRes_SelectedIndexChanged);
                    Cam.VideoStatus = VideoStatus.Previewing;
                    Thread.Sleep(1000);
                }
                Cam.EdgeCheckStatus = EdgeCheckStatus.None;
                
                // Variables.IsPausing is true only while VideoStatus is being assigned, so code
                // that reacts to the status change can tell it comes from here.
                Variables.IsPausing = true;
                Cam.VideoStatus = VideoStatus.Pausing;//即時預覽暫停並保留2個畫面存於UI(2)與C#(1)中
                Variables.IsPausing = false;

                ((Control)theLowerToolbar.ScanOcr.Bt2).Text = oLang.oReadLangFromIni("ScanOcr", "ToolTipText_StartPre");/* 開始預覽 */
                ((oButton)theLowerToolbar.ScanOcr.Bt2).ImageDefault = oTool.Rs.GetEmbeddedResourceImage(airesPath + "startPre_down.png");
                ((oButton)theLowerToolbar.ScanOcr.Bt2).ImageOver = oTool.Rs.GetEmbeddedResourceImage(airesPath + "startPre_over.png");
                ((oButton)theLowerToolbar.ScanOcr.Bt2).ImageSelect = oTool.Rs.GetEmbeddedResourceImage(airesPath + "startPre_down.png");
                ((oButton)theLowerToolbar.ScanOcr.Bt2).ImageDisable = oTool.Rs.GetEmbeddedResourceImage(airesPath + "startPre_disable.png");

                // While paused, the object tool is disabled and system messages go to the KoDraw
                // view handle. The drawing function mode is set to none.
                if (objectTool.Visible) objectTool.Enabled = false;
                if (Cam.KoWnd != null)
                {
                    Cam.HwndSystemMsg = (IntPtr)Cam.KoWnd.KoGetViewHWnd();                        //當改成暫停預覽時需重新補正HWnd的指向
                    Cam.KoWnd.KoSetFunctionMode((int)KoFuncMode.KD_F_NOTHING);
                }
            }
            else if (Cam.VideoStatus == VideoStatus.Pausing)
            {
                // Resuming restores the object tool, the pause icon set and the clip settings from
                // whichever clip radio button is checked.
                if (objectTool.Visible) objectTool.Enabled = true;
                
                Variables.IsPausing = true;
                Cam.VideoStatus = VideoStatus.Previewing;
                Variables.IsPausing = false;

                ((Control)theLowerToolbar.ScanOcr.Bt2).Text = oLang.oReadLangFromIni("ScanOcr", "ToolTipText_bt2");/* 暫停預覽 */
                ((oButton)theLowerToolbar.ScanOcr.Bt2).ImageDefault = oTool.Rs.GetEmbeddedResourceImage(airesPath + "pauhpre_default.png");
                ((oButton)theLowerToolbar.ScanOcr.Bt2).ImageOver = oTool.Rs.GetEmbeddedResourceImage(airesPath + "pauhpre_over.png");
                ((oButton)theLowerToolbar.ScanOcr.Bt2).ImageSelect = oTool.Rs.GetEmbeddedResourceImage(airesPath + "pauhpre_down.png");
                ((oButton)theLowerToolbar.ScanOcr.Bt2).ImageDisable = oTool.Rs.GetEmbeddedResourceImage(airesPath + "pauhpre_disable.png");

                // Each radio button maps to an edge-check status and a snapshot region: no clip
                // gives None with Full, single gives Auto with SingleClip, and multi gives Auto
                // with MutilClip.
                if (((RadioButton)videoAdj.CkNoClip).Checked)
                {
                    if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.None)
                        frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
                    if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.Full)
                        frame.SelectedCam.SnapShotRegion = SnapShotRegion.Full;
                }
                else if (((RadioButton)videoAdj.CkSingleClip).Checked)
                {
                    if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto)
                        frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                    if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.SingleClip)
                        frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;
                }
                else if (((RadioButton)videoAdj.CkMutilClip).Checked)
                {
                    if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto)
                        frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                    if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.MutilClip)
                        frame.SelectedCam.SnapShotRegion = SnapShotRegion.MutilClip;
                }
                else if (((RadioButton)videoAdj.CkManualSingleClip).Checked)
                {
                    // Manual single clip returns message handling to the video window, restores
                    // the hand cursor, and ends with Manual edge checking and the SingleClip
                    // region.
                    frame.SelectedCam.HwndSystemMsg = frame.SelectedCam.HwndVideo;                //因為設成niuDefaultMode故必須主動交還訊息處理權
                    frame.SelectedCam.CursorFunction = CursorFunction.Hand;                       //因為設成niuDefaultMode故必須回復成原來的手型
                    if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto)
                        frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                    if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Manual)
                        frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Manual;
                    if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.SingleClip)
                        frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;
                }
            }
            ((Control)theLowerToolbar.ScanOcr.Bt2).Refresh();
        }

        /// <summary>
        /// Rebuilds the file list from the folders chosen by the type filter. Index 0 lists all
        /// four save folders, and indexes 1 to 4 list only photos, PDFs, videos or OCR output. Any
        /// other index skips listing but still reloads the documents.
        /// </summary>
        public void RefreshStartTimer_time(object source, ElapsedEventArgs e)
        {
            switch (cbFileTypeFilter.SelectedIndex)
            {
                case 0:
                    olv.AddItems2ListView(Handle, new string[] { frame.PictureSavePath, frame.PDFSavePath, frame.VideoSavePath, frame.OCRSavePath });
                    break;

                case 1:
                    olv.AddItems2ListViewType(Handle, "Photo", true, frame.PictureSavePath);    /* Photo */
                    break;

                case 2:
                    olv.AddItems2ListViewType(Handle, "PDF", true, frame.PDFSavePath);
                    break;

                case 3:
                    olv.AddItems2ListViewType(Handle, "Video", true, frame.VideoSavePath);    /* Video */
                    break;

                case 4:
                    olv.AddItems2ListViewType(Handle, "OCR", true, frame.OCRSavePath);    /* OCR */
                    break;
            }
            // Runs after every branch, so documents are always reloaded into the list view after
            // the filter step.
            olv.LoadDocs2ListView(false);
        }

        #endregion

        #region Mouse Event Handling(跳到父類別)

        //處理滑鼠滾輪事件
        protected override void OnMouseWheel(MouseEventArgs e)
        {
        }
        #endregion

    }

}
