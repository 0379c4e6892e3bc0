/*
 * Drives the selected camera through user-region exposure and white-balance setup, a three-frame
 * capture that is fused into one extended-depth image, an eight-character serial-number readout,
 * and a Wi-Fi camera's HTTP parameter interface, plus small form handlers. Most camera access
 * follows one order: a code is written to Aperture.Val, then Pan and Tilt are read or written, so
 * these writes must stay in sequence. The region routines fill the Save_* fields with frame-scaled
 * corner points, the fusion step writes into the shared pOut buffer, and the Wi-Fi reader fills
 * wifiCameraVideoParm[0]. Control handlers are detached around programmatic Checked or Value
 * changes so that those changes do not run the handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Newtonsoft.Json;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;
using Veltetec.oTool;
using Action = System.Action;
using Application = System.Windows.Forms.Application;
using Font = System.Drawing.Font;
using Form = System.Windows.Forms.Form;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;
using Process = System.Diagnostics.Process;
using Rectangle = System.Drawing.Rectangle;
using Word = Microsoft.Office.Interop.Word;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Reads the four drawn exposure-frame points, scales them, writes the frame's corner and
        /// size to the camera, runs region auto exposure, then reads the resulting exposure into
        /// the TeExposure slider and writes the saved white-balance R/B back. btUserWB stays
        /// disabled from the first line to the last, so the white-balance routine cannot be started
        /// from that button meanwhile.
        /// </summary>
        private void Ext_UserExp()
        {
            videoParam.btUserWB.Enabled = false;
            frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;
            //开始为自动曝光
            oDshowEx.oDSEX_GetExpPoint(frame.SelectedCam.DevPtr, 0, ref Save_x1, ref Save_y1);
            oDshowEx.oDSEX_GetExpPoint(frame.SelectedCam.DevPtr, 1, ref Save_x2, ref Save_y2);
            oDshowEx.oDSEX_GetExpPoint(frame.SelectedCam.DevPtr, 2, ref Save_x3, ref Save_y3);
            oDshowEx.oDSEX_GetExpPoint(frame.SelectedCam.DevPtr, 3, ref Save_x4, ref Save_y4);
            // Points are divided by scale/100, so with a zoom rate of 200 a point at x = 800 is
            // stored as 800 / 2.0 = 400; the (int) cast drops any fraction.
            double scale = frame.SelectedCam.GetZoomRateToKodraw;//获取放大倍数
            Save_x2 = (int)(Save_x2 / (scale / 100)); Save_x4 = (int)(Save_x4 / (scale / 100));
            Save_y2 = (int)(Save_y2 / (scale / 100)); Save_y4 = (int)(Save_y4 / (scale / 100));
            Save_x1 = (int)(Save_x1 / (scale / 100)); Save_x3 = (int)(Save_x3 / (scale / 100));
            Save_y1 = (int)(Save_y1 / (scale / 100)); Save_y3 = (int)(Save_y3 / (scale / 100));
            // Both setters run, so whatever the Auto assignment triggers still happens before the
            // final Manual state is set.
            frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
            frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Manual;
            frame.SelectedCam.UserExp_Mode = UserExp_Mode.E_User_Exp;
            frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;
            //保存用户原始曝光
            frame.SelectedCam.Aperture.Val = 0x50050;
            SaveExp_val = frame.SelectedCam.Pan.Val;
            SaveExp_Falg = frame.SelectedCam.Exposure.Flag;
            //保存用户原始白平衡
            frame.SelectedCam.Aperture.Val = 0x50028;
            SaveWB_R = frame.SelectedCam.Pan.Val;
            SaveWB_B = frame.SelectedCam.Tilt.Val;
            SaveWB_Falg = frame.SelectedCam.WhiteBalance.Flag;
            // The previous flags and values were saved on the lines above, before these lines
            // force exposure and white balance to 1.
            if (frame.SelectedCam.Exposure.Flag != 1)
                frame.SelectedCam.Exposure.Flag = 1;
            if (frame.SelectedCam.WhiteBalance.Flag != 1)
                frame.SelectedCam.WhiteBalance.Flag = 1;
            //设置用户框框恢复值和最大最小值
            frame.SelectedCam.Aperture.Val = 20;
            frame.SelectedCam.Pan.Val = Save_x4;
            frame.SelectedCam.Tilt.Val = Save_y4;
            frame.SelectedCam.Aperture.Val = 30;
            frame.SelectedCam.Pan.Max = 9360000; frame.SelectedCam.Pan.Min = 0;
            frame.SelectedCam.Tilt.Max = 9360000; frame.SelectedCam.Tilt.Min = 0;
            //设置用户位置与大小
            var exp_a = Save_x2 - Save_x4;
            var exp_b = Save_y2 - Save_y4;
            // The size is the difference between point 2 and point 4; for x2 = 500, x4 = 100, y2 =
            // 380, y4 = 80 the values written are 400 and 300.
            frame.SelectedCam.Pan.Val = exp_a;
            frame.SelectedCam.Tilt.Val = exp_b;
            // With the example values above, button1 shows "100,80,,400,300": corner, then size.
            button1.Text = Save_x4 + "," + Save_y4 + ",," + exp_a + "," + exp_b;
            //开始区域自动检测曝光和白平衡
            frame.SelectedCam.BacklightCompensation.Val = 3;
            DelaySeconds(2);
            // Both flags switch to 2 only after the region, backlight compensation and wait are in
            // place.
            frame.SelectedCam.WhiteBalance.Flag = 2;
            frame.SelectedCam.Exposure.Flag = 2;
            // The slider is set from the Pan value read after this code, with
            // TeExposure_ValueChaned detached so the assignment is not sent back to the camera.
            frame.SelectedCam.Aperture.Val = 0x50050;
            //设置滚动条实际值
            videoParam.TeExposure.TrackValueChaned -= TeExposure_ValueChaned;
            videoParam.TeExposure.Value = frame.SelectedCam.Pan.Val;
            videoParam.TeExposure.Enabled = true;
            videoParam.TeExposure.TrackValueChaned += TeExposure_ValueChaned;
            // The white-balance R and B saved at the start are written back under code 40 before
            // redraw is re-enabled.
            frame.SelectedCam.Aperture.Val = 40;
            frame.SelectedCam.Pan.Val = SaveWB_R;
            frame.SelectedCam.Tilt.Val = SaveWB_B;
            DelaySeconds(1);
            frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_User_ExpRefish;
            //取消对话框检测并在关闭对话框之前取消它们
            videoParam.Ck_UserExp.CheckedChanged -= Ck_UserExp_CheckedChanged;
            // Checked is cleared while the handler is detached, so Ck_UserExp_CheckedChanged does
            // not run; the two check boxes below use the same detach, set, reattach order.
            videoParam.Ck_UserExp.Checked = false;
            videoParam.Ck_UserExp.CheckedChanged += Ck_UserExp_CheckedChanged;
            videoParam.CkExposure.CheckedChanged -= CkExposure_CheckedChanged;
            videoParam.CkExposure.Checked = false;
            videoParam.CkExposure.CheckedChanged += CkExposure_CheckedChanged;
            videoParam.ck_UserWB.CheckedChanged -= ck_UserWB_CheckedChanged;
            videoParam.ck_UserWB.Checked = false;
            videoParam.ck_UserWB.CheckedChanged += ck_UserWB_CheckedChanged;
            Point point = new Point(0, 0);
            point = Control.MousePosition;
            SetCursorPos(point.X, point.Y);
            videoParam.TeBrightness.Enabled = false;
            videoParam.btUserWB.Enabled = true;
        }

        /// <summary>
        /// Mirrors the exposure routine for the white-balance frame: scales the four drawn points,
        /// writes the corner and size, runs region detection, then restores the exposure mode it
        /// found and loads the camera's R/B values into the TeR and TeB sliders. btUserExp is
        /// disabled for the whole run.
        /// </summary>
        private void Ext_UserWB()
        {
            videoParam.btUserExp.Enabled = false;
            frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;
            videoParam.ck_UserWB.Refresh();
            //开始为自动曝光
            oDshowEx.oDSEX_GetWBPoint(frame.SelectedCam.DevPtr, 0, ref Save_WB_x1, ref Save_WB_y1);
            oDshowEx.oDSEX_GetWBPoint(frame.SelectedCam.DevPtr, 1, ref Save_WB_x2, ref Save_WB_y2);
            oDshowEx.oDSEX_GetWBPoint(frame.SelectedCam.DevPtr, 2, ref Save_WB_x3, ref Save_WB_y3);
            oDshowEx.oDSEX_GetWBPoint(frame.SelectedCam.DevPtr, 3, ref Save_WB_x4, ref Save_WB_y4);
            // Same conversion as in the exposure routine: each point is divided by scale/100.
            double scale = frame.SelectedCam.GetZoomRateToKodraw;//获取放大倍数
            Save_WB_x2 = (int)(Save_WB_x2 / (scale / 100)); Save_WB_x4 = (int)(Save_WB_x4 / (scale / 100));
            Save_WB_y2 = (int)(Save_WB_y2 / (scale / 100)); Save_WB_y4 = (int)(Save_WB_y4 / (scale / 100));
            Save_WB_x1 = (int)(Save_WB_x1 / (scale / 100)); Save_WB_x3 = (int)(Save_WB_x3 / (scale / 100));
            Save_WB_y1 = (int)(Save_WB_y1 / (scale / 100)); Save_WB_y3 = (int)(Save_WB_y3 / (scale / 100));
            frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
            frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Manual;
            frame.SelectedCam.UserWB_Mode = UserWB_Mode.E_User_WB;
            frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;

            var val = frame.SelectedCam.Aperture.Val;
            //设置用户框框恢复值和最大最小值
            frame.SelectedCam.Pan.Max = 9360000; frame.SelectedCam.Pan.Min = 0;
            frame.SelectedCam.Tilt.Max = 9360000; frame.SelectedCam.Tilt.Min = 0;
            //保存用户原始曝光
            frame.SelectedCam.Aperture.Val = 0x50050;
            // The exposure value and flag are kept in locals and decide which restore branch runs
            // after detection.
            var Exp_val = frame.SelectedCam.Pan.Val;
            var Exp_Flag = frame.SelectedCam.Exposure.Flag;
            //设置为自动曝光和自动白平衡
            if (frame.SelectedCam.Exposure.Flag != 1)
                frame.SelectedCam.Exposure.Flag = 1;
            if (frame.SelectedCam.WhiteBalance.Flag != 1)
                frame.SelectedCam.WhiteBalance.Flag = 1;
            DelaySeconds(1);

            //设置用户框框恢复值
            frame.SelectedCam.Aperture.Val = 110;
            frame.SelectedCam.Pan.Val = Save_WB_x4;
            frame.SelectedCam.Tilt.Val = Save_WB_y4;
            frame.SelectedCam.Aperture.Val = 120;
            //设置用户位置与大小
            var wb_x = Save_WB_x2 - Save_WB_x4;
            var wb_y = Save_WB_y2 - Save_WB_y4;
            // Size is point 2 minus point 4; for x2 = 900 and x4 = 300 the width written is 600.
            frame.SelectedCam.Pan.Val = wb_x;
            frame.SelectedCam.Tilt.Val = wb_y;
            button1.Text = Save_WB_x4 + "," + Save_WB_y4 + ",," + wb_x + "," + wb_y;

            //开始区域自动检测曝光和白平衡
            frame.SelectedCam.BacklightCompensation.Val = 3;
            DelaySeconds(3);
            //恢复自动状态
            if (Exp_Flag == 1)
            {
                // Exposure was automatic before the run, so only the flag is set back to 1 and the
                // user white-balance box is cleared.
                frame.SelectedCam.Exposure.Flag = 1;
                videoParam.ck_UserWB.CheckedChanged -= ck_UserWB_CheckedChanged;
                videoParam.ck_UserWB.Checked = false;
                videoParam.ck_UserWB.CheckedChanged += ck_UserWB_CheckedChanged;
            }
            else//恢复手动状态
            {
                // Exposure was manual, so the saved flag is restored and the saved value is
                // written back under code 80.
                frame.SelectedCam.Exposure.Flag = Exp_Flag;
                frame.SelectedCam.Aperture.Val = 80;
                frame.SelectedCam.Pan.Val = Exp_val;
                videoParam.CkExposure.CheckedChanged -= CkExposure_CheckedChanged;
                videoParam.CkExposure.Checked = false;
                videoParam.CkExposure.CheckedChanged += CkExposure_CheckedChanged;
            }
            //取消对话框检测并在关闭对话框之前取消它们
            videoParam.ck_UserWB.CheckedChanged -= ck_UserWB_CheckedChanged;
            videoParam.ck_UserWB.Checked = false;
            videoParam.ck_UserWB.CheckedChanged += ck_UserWB_CheckedChanged;
            videoParam.CkWb.CheckedChanged -= CkWb_CheckedChanged;
            videoParam.CkWb.Checked = false;
            // The white-balance flag changes while CkWb_CheckedChanged is detached, so the cleared
            // box does not feed back into the camera.
            frame.SelectedCam.WhiteBalance.Flag = 2;
            videoParam.CkWb.CheckedChanged += CkWb_CheckedChanged;
            //设置滚动条实际值
            videoParam.TeR.Enabled = videoParam.TeB.Enabled = true;
            videoParam.TeR.TrackValueChaned -= TeR_G3_ValueChaned;
            videoParam.TeB.TrackValueChaned -= TeB_G3_ValueChaned;
            // After this code, Pan and Tilt hold R and B; both sliders are assigned twice with the
            // same values while their handlers are detached.
            frame.SelectedCam.Aperture.Val = 0x50028;
            videoParam.TeR.Value = frame.SelectedCam.Pan.Val;
            videoParam.TeB.Value = frame.SelectedCam.Tilt.Val;
            videoParam.TeR.Value = frame.SelectedCam.Pan.Val;
            videoParam.TeB.Value = frame.SelectedCam.Tilt.Val;
            videoParam.TeR.TrackValueChaned += TeR_G3_ValueChaned;
            videoParam.TeB.TrackValueChaned += TeB_G3_ValueChaned;
            DelaySeconds(1);
            // The user white-balance mode and redraw are set only at the end, after the sliders
            // hold the camera's values.
            frame.SelectedCam.UserWB_Mode = UserWB_Mode.E_User_WB;
            frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_User_WBRefish;
            Point point = new Point(0, 0);
            point = Control.MousePosition;
            SetCursorPos(point.X, point.Y);
            videoParam.btUserExp.Enabled = true;
        }

        /// <summary>
        /// Empties a directory recursively but leaves the directory itself; for a folder holding
        /// a.jpg and sub\b.jpg it deletes a.jpg, then b.jpg, then sub.
        /// </summary>
        public static void DeleteFolder(string dir)
        {
            string[] dirList = Directory.GetFileSystemEntries(dir);
            for (int i = 0; i < dirList.Length; i++)
            {
                string p = dirList[i];
                if (File.Exists(p))
                {
                    FileInfo fileInfo = new FileInfo(p);
                    // Attributes.ToString() lists set flags by name, so any file marked ReadOnly
                    // is reset to Normal before File.Delete.
                    if (fileInfo.Attributes.ToString().IndexOf("ReadOnly") != -1)
                        fileInfo.Attributes = FileAttributes.Normal;
                    File.Delete(p);//直接删除其中的文件 
                }
                else
                {
                    // A non-empty subdirectory is emptied first because Directory.Delete(string)
                    // without the recursive flag throws IOException on a non-empty folder.
                    DirectoryInfo d = new DirectoryInfo(p); if (d.GetFileSystemInfos().Length != 0)
                    {
                        DeleteFolder(d.FullName);////递归删除子文件夹 
                    }
                    Directory.Delete(p);
                }
            }
        }

        private Image GetImg(byte[] bytes, int w, int h, int widthstep)
        {
            // Returns null when building the bitmap or copying fails, after showing the exception
            // text in a message box.
            Image r = null;
            try
            {
                Bitmap bmp = new Bitmap(w, h, PixelFormat.Format24bppRgb);
                BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                // The buffer is copied as one block, so rows line up only when widthstep equals
                // bmpData.Stride, which GDI+ pads to a multiple of 4; for w = 640, 640 * 3 = 1920
                // already is. A shorter byte array throws and takes the catch path.
                Marshal.Copy(bytes, 0, bmpData.Scan0, widthstep * h);
                bmp.UnlockBits(bmpData);
                r = bmp;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }

            return r;
        }

        /// <summary>
        /// Takes three frames of the same scene, one at the automatic exposure value and two at
        /// manual values below and above it, saves them as temp0 to temp2 in EDF_BackPIcture, fuses
        /// them with EdofFusImgFile, saves the result as "EDOF-" plus a 14-digit timestamp and
        /// loads it into the list view. Every exit after capture starts restores exposure.
        /// </summary>
        void EDF_Extue()
        {
            CamUi camui = frame.SelectedCam;
            if (camui == null) { return; }
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // The exposure flag and value before any change are kept for the restore steps.
            int save_Flag = camui.Exposure.Flag;
            int save_val = camui.Exposure.Val;
            string SnapFilePath = camui.SnapFilePath;
            //读入自定义曝光参数

            int start_Val = int.Parse(videoParam.txt_satrt_exp.Text.ToString());
            // int.Parse throws FormatException on empty or non-numeric text in either box, before
            // any folder or camera change.
            int step_Val = int.Parse(videoParam.txt_step_exp.Text.ToString());

            //录制前先删除照片，然后再录制操作
            string edfbackpthbbb = frame.PictureSavePath + "\\EDF_BackPIcture\\";
            // The folder is emptied so only this run's temp files are there.
            if (!Directory.Exists(edfbackpthbbb))
                Directory.CreateDirectory(edfbackpthbbb);
            else
                DeleteFolder(edfbackpthbbb);


            
            
            G3_Hdr_sanpshot_Msg.Font = new Font(frame.CurFont.Name, 25f);
            G3_Hdr_sanpshot_Msg.BackColor = Color.White;
            G3_Hdr_sanpshot_Msg.ForeColor = Color.Red;
            G3_Hdr_sanpshot_Msg.Location = new Point((spEx3.Width / 2) - (G3_Hdr_sanpshot_Msg.Width / 2),
                                                      (spEx3.Height / 2) - (G3_Hdr_sanpshot_Msg.Height / 2));
            G3_Hdr_sanpshot_Msg.Visible = true;


            System.Media.SoundPlayer s_player = new System.Media.SoundPlayer(Application.StartupPath + "\\Res\\SnapVoice.wav");
            // PlaySync blocks until the sound ends, so capture starts only after it; a missing
            // sound file makes it throw.
            s_player.PlaySync();
            // 先拍正常曝光照片
            camui.Aperture.Val = 0x50050;//设置曝光框为整个屏幕
            int save_pan = camui.Pan.Val;
            int save_Falg = (int)camui.Exposure.Flag;
            // Automatic exposure is switched on so the reading taken after the waits reflects the
            // scene.
            camui.Exposure.Flag = 1;

            Delay(200);
            Delay(200);
            Delay(200);
            //读取曝光值
            camui.Aperture.Val = 0x50050;//设置曝光框为整个屏幕
            // This reading is the base for both offset frames; with start_Val = 100 the two manual
            // frames use 90 and 115, or 70 and 110 when RdShenWu is not checked.
            start_Val = camui.Pan.Val;
            camui.Aperture.Val = 80;//设置曝光框为框框
            camui.Pan.Val = start_Val;

            int save_shutert = camui.Exposure.Val;//获取系统值
            string path1 = frame.PictureSavePath + "\\EDF_BackPIcture\\temp" + (0).ToString() + ".jpg";
            Delay(200);
            Delay(200);
            Delay(200);
            Delay(200);

            //保存第一张主图
            int w = 0;
            int h = 0;
            // Buffer size is w * 3 * h; at 640×480 that is 1920 * 480 = 921,600 bytes.
            ReadResToInt(camui.PreviewRes, ref w, ref h);
            int wstep = w * 3;
            long totalbytes2 = wstep * h;
            byte[] bytesdata2 = new byte[totalbytes2];
            oDshowEx.GrabberImageData(camui.DevPtr, bytesdata2);
            Image tttbb = GetImg(bytesdata2, w, h, wstep);
            // A failed bitmap ends the run through RestoreEdfExposure, which applies the same
            // restore as the end of this method.
            if (tttbb == null) { RestoreEdfExposure(camui, save_val, save_Flag, save_Falg, save_pan); return; }
            // Rotate180FlipX is the same transform as a vertical flip, so rows are turned upside
            // down before saving.
            tttbb.RotateFlip(RotateFlipType.Rotate180FlipX);    //镜像
            tttbb.Save(path1, ImageFormat.Jpeg);
            tttbb.Dispose(); 
            GC.Collect();
            GC.WaitForPendingFinalizers();
            //保存第二张远景图
            string path2 = frame.PictureSavePath + "\\EDF_BackPIcture\\temp" + (1).ToString() + ".jpg";
            camui.Exposure.Flag = 2;
            camui.Aperture.Val = 80;
            // Flag 2 and code 80 come before the Pan write, so the offset value is applied under
            // that code.
            if (RdShenWu.Checked)
                camui.Pan.Val = (start_Val - 10);
            else
                camui.Pan.Val = (start_Val - 30);

            Delay(200);
            Delay(200);
            Delay(200);
            Delay(200);
            w = 0;
            h = 0;
            ReadResToInt(camui.PreviewRes, ref w, ref h);
            wstep = w * 3;
            totalbytes2 = wstep * h;
            bytesdata2 = new byte[totalbytes2];
            oDshowEx.GrabberImageData(camui.DevPtr, bytesdata2);
            tttbb = GetImg(bytesdata2, w, h, wstep);
            if (tttbb == null) { RestoreEdfExposure(camui, save_val, save_Flag, save_Falg, save_pan); return; }
            tttbb.RotateFlip(RotateFlipType.Rotate180FlipX);
            tttbb.Save(path2, ImageFormat.Jpeg);
            tttbb.Dispose();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            //保存第三张微景图
            string path3 = frame.PictureSavePath + "\\EDF_BackPIcture\\temp" + (2).ToString() + ".jpg";
            camui.Exposure.Flag = 2;
            camui.Aperture.Val = 80;
            if (RdShenWu.Checked)
                camui.Pan.Val = (start_Val + 15);
            else
                camui.Pan.Val = (start_Val + 10);

            Delay(200);
            Delay(200);
            Delay(200);
            Delay(200);
            w = 0;
            h = 0;
            ReadResToInt(camui.PreviewRes, ref w, ref h);
            wstep = w * 3;
            totalbytes2 = wstep * h;
            bytesdata2 = new byte[totalbytes2];
            oDshowEx.GrabberImageData(camui.DevPtr, bytesdata2);
            tttbb = GetImg(bytesdata2, w, h, wstep);
            if (tttbb == null) { RestoreEdfExposure(camui, save_val, save_Flag, save_Falg, save_pan); return; }
            tttbb.RotateFlip(RotateFlipType.Rotate180FlipX);
            tttbb.Save(path3, ImageFormat.Jpeg);
            tttbb.Dispose();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            //恢复拍照之前的状态
            camui.Exposure.Val = save_val;
            camui.Exposure.Flag = save_Flag;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            //进行算法处理，并保存到路经

            string[] strPaths = mEdofFilePaths.ToArray();
            pOut = null;

            int w2 = w;
            int h2 = h;
            // The fusion buffer uses the last frame's w and h, so all three frames must share one
            // preview resolution; 640×480 gives 921,600 bytes.
            wstep = w2 * h2 * 3;
            pOut = new byte[wstep];
            string[] cc = new string[3] { path1, path2, path3 };
            // The three saved paths go in capture order with their count; the fused pixels come
            // back in pOut.
            EdofFusImgFile(cc, matchMode, bEdge, cc.Length, pOut);
            int ztctj = w2 * 3;
            tttbb = GetImg(pOut, w2, h2, ztctj);
            if (tttbb != null)
            {
                // The timestamp has one-second resolution, so two runs within the same second
                // produce the same name.
                string str = frame.PictureSavePath + "\\" + "EDOF-" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg";
                tttbb.Save(str);
                if (File.Exists(str))
                {
                    //单页
                    olv.LoadDoc2ListView(str.ToString(), IntPtr.Zero);
                }


            }

            pOut = null;
            // The flag saved after the first code write is set last, then Pan is restored under
            // code 80.
            camui.Exposure.Flag = save_Falg;
            camui.Aperture.Val = 80;
            camui.Pan.Val = save_pan;

            G3_Hdr_sanpshot_Msg.Visible = false;
        }

        /// <summary>
        /// Applies the same restore sequence as the end of EDF_Extue and hides the capture message,
        /// for the early returns after a failed bitmap.
        /// </summary>
        private void RestoreEdfExposure(CamUi camui, int save_val, int save_Flag, int save_Falg, int save_pan)
        {
            camui.Exposure.Val = save_val;
            camui.Exposure.Flag = save_Flag;
            camui.Exposure.Flag = save_Falg;
            camui.Aperture.Val = 80;
            camui.Pan.Val = save_pan;
            G3_Hdr_sanpshot_Msg.Visible = false;
        }

        private void OneExp_ation()
        {
            frame.SelectedCam.Aperture.Val = 50;
        }

        /// <summary>
        /// Builds an eight-character string from two code/read pairs (160 and 170), each giving a
        /// Pan and a Tilt value; returns an empty string when no camera is selected.
        /// </summary>
        private string G3_Get_SN()
        {
            CamUi ccc = frame.SelectedCam;
            if (ccc == null)
            {
                return "";
            }
            else
            {
                string Msg = "";
                ccc.Aperture.Val = 160;
                int Pvalue = 0;
                int Tvalue = 0;

                //容错校验
                int dd = 0;
                // Each value is polled until nonzero, at most 1001 reads with Delay(10) between
                // them; if it stays zero, the characters built from it are '\0'.
                do
                {
                    Pvalue = ccc.Pan.Val;
                    Delay(10);
                    dd += 1;
                    if (dd > 1000)
                    {
                        break;
                    }
                    button3.Text = "dd=" + dd;
                    button3.Refresh();
                } while (Pvalue == 0);


                int cc = 0;
                do
                {
                    Tvalue = ccc.Tilt.Val;
                    Delay(10);
                    cc += 1;
                    if (cc > 1000)
                    {
                        break;
                    }
                    button3.Text = "dd=" + dd + ",cc=" + cc;
                    button3.Refresh();
                } while (Tvalue == 0);


                // Shift binds tighter than &, so each value gives its high byte then its low byte;
                // Pvalue = 0x4142 adds 'A' then 'B'.
                Msg = Msg + (char)(Pvalue >> 8 & 0xff) + (char)(Pvalue & 0xff) + (char)(Tvalue >> 8 & 0xff) + (char)(Tvalue & 0xff);

                // Wireless devices get an extra Delay(500) before the second code is written.
                if (ccc.IsDevice("wireless", "cam"))
                {
                    Delay(500);
                }

                ccc.Aperture.Val = 170;
                dd = 0;
                do
                {
                    Pvalue = ccc.Pan.Val;
                    Delay(10);
                    dd += 1;
                    if (dd > 1000)
                    {
                        break;
                    }
                    button3.Text = "dd=" + dd + ",cc=" + cc;
                    button3.Refresh();
                } while (Pvalue == 0);
                cc = 0;
                do
                {
                    Tvalue = ccc.Tilt.Val;
                    Delay(10);
                    cc += 1;
                    if (cc > 1000)
                    {
                        break;
                    }
                    button3.Text = "dd=" + dd + ",cc=" + cc;
                    button3.Refresh();
                } while (Tvalue == 0);

                Msg = Msg + (char)(Pvalue >> 8 & 0xff) + (char)(Pvalue & 0xff) + (char)(Tvalue >> 8 & 0xff) + (char)(Tvalue & 0xff);

                return Msg;
            }
        }

        /// <summary>
        /// Sends an HTTP GET with a 3000 ms timeout and returns the body read as UTF-8; any
        /// exception, including the WebException for an error status, returns an empty string.
        /// </summary>
        public string GetInfo(string url)
        {
            string info = "";
            try
            {
                Uri uri = new Uri(url);
                HttpWebRequest reqHttp = (HttpWebRequest)WebRequest.Create(uri);
                reqHttp.Timeout = 3000;
                HttpWebResponse respHttp = (HttpWebResponse)reqHttp.GetResponse();
                Stream stream = respHttp.GetResponseStream();
                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                info = reader.ReadToEnd();
                respHttp.Close();
            }
            catch (Exception)
            {
                return info;
            }

            return info;
        }

        private void WifiCamreaGetVideoPaam()
        {
            // Reads input.json from the Wi-Fi camera and copies value, max and min of each
            // recognised control into wifiCameraVideoParm[0]; names not listed are ignored.
            string url = "http://" + frame.WiFiCam + "/input.json";
            string input = GetInfo(url);
            if (input == "")
                return;
            string jsonData = input;

            // An empty response returns above; any value, max or min that is not an integer makes
            // int.Parse throw.
            UtilJson.Root root = JsonConvert.DeserializeObject<UtilJson.Root>(jsonData);
            List<UtilJson.ControlsItem> root1 = root.controls;
            foreach (UtilJson.ControlsItem item in root1)
            {
                if (item.name == "Brightness")
                {
                    wifiCameraVideoParm[0].Brightness = int.Parse(item.value);
                    wifiCameraVideoParm[0].BrightnessMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].BrightnessMin = int.Parse(item.min);
                }
                else if (item.name == "Contrast")
                {
                    wifiCameraVideoParm[0].Contrast = int.Parse(item.value);
                    wifiCameraVideoParm[0].ContrastMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].ContrastMin = int.Parse(item.min);
                }
                else if (item.name == "Saturation")
                {
                    wifiCameraVideoParm[0].Saturation = int.Parse(item.value);
                    wifiCameraVideoParm[0].SaturationMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].SaturationMin = int.Parse(item.min);
                }
                else if (item.name == "White Balance Temperature, Auto")
                {
                    wifiCameraVideoParm[0].WhiteBalanceTemperature = int.Parse(item.value);
                    wifiCameraVideoParm[0].WhiteBalanceTemperatureMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].WhiteBalanceTemperatureMin = int.Parse(item.min);
                }
                else if (item.name == "Gamma")
                {
                    wifiCameraVideoParm[0].Gamma = int.Parse(item.value);
                    wifiCameraVideoParm[0].GammaMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].GammaMin = int.Parse(item.min);
                }
                else if (item.name == "Gain")
                {
                    wifiCameraVideoParm[0].Gain = int.Parse(item.value);
                    wifiCameraVideoParm[0].GainMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].GainMin = int.Parse(item.min);
                }
                else if (item.name == "Power Line Frequency")
                {
                    wifiCameraVideoParm[0].PowerLineFrequency = int.Parse(item.value);
                    wifiCameraVideoParm[0].PowerLineFrequencyMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].PowerLineFrequencyMin = int.Parse(item.min);
                }
                else if (item.name == "Sharpness")
                {
                    wifiCameraVideoParm[0].Sharpness = int.Parse(item.value);
                    wifiCameraVideoParm[0].SharpnessMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].SharpnessMin = int.Parse(item.min);
                }
                else if (item.name == "Backlight Compensation")
                {
                    wifiCameraVideoParm[0].BacklightCompensation = int.Parse(item.value);
                    wifiCameraVideoParm[0].BacklightCompensationMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].BacklightCompensationMin = int.Parse(item.min);
                }
                else if (item.name == "Exposure, Auto")
                {
                    wifiCameraVideoParm[0].Exposure = int.Parse(item.value);
                    wifiCameraVideoParm[0].ExposureMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].ExposureMin = int.Parse(item.min);
                }
                else if (item.name == "Pan (Absolute)")
                {
                    // The value is integer-divided by 3600 while max and min are stored as read,
                    // so 7200 becomes 2 and 5000 becomes 1.
                    wifiCameraVideoParm[0].Pan = int.Parse(item.value) / 3600;
                    wifiCameraVideoParm[0].PanMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].PanMin = int.Parse(item.min);
                }
                else if (item.name == "Tilt (Absolute)")
                {
                    wifiCameraVideoParm[0].Tilt = int.Parse(item.value) / 3600;
                    wifiCameraVideoParm[0].TiltMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].TiltMin = int.Parse(item.min);
                }
                else if (item.name == "Iris, Absolute")
                {
                    // Only the value is scaled: 5 becomes 50, with max and min unchanged.
                    wifiCameraVideoParm[0].Iris = int.Parse(item.value) * 10;
                    wifiCameraVideoParm[0].IrisMax = int.Parse(item.max);
                    wifiCameraVideoParm[0].IrisMin = int.Parse(item.min);
                }
            }


        }

        /// <summary>
        /// Sends one control change as a query string, for example id=5 and value=128 in
        /// ".../?action=command_ng&amp;dest=0&amp;plugin=0&amp;id=5&amp;group=1&amp;value=128"; the
        /// response is discarded and failures are swallowed by GetInfo.
        /// </summary>
        private void WifiCameraSetVideoParam(int id, int value)
        {
            string url = "http://" + frame.WiFiCam + "/?action=command_ng&dest=0&plugin=0&id=" + id + "&group=1&value=" + value;
            GetInfo(url);

        }

        private void button3_Click_2(object sender, EventArgs e)
        {
            mm_lineColor.ShowDropDown();
        }

        private unsafe bool SetWirelessIP(int index, string ip, int flags)
        {
            int ip_int = 0;

            fixed (char* cc = ip)
            {
                string ssb = string.Format("{0,10:G}", (int)cc);

                ip_int = int.Parse(ssb);
                MessageBox.Show(ssb + "\r\n" + ip_int);
            }
            return true;
        }

        /// <summary>
        /// Sets the selected camera's zoom to its maximum and writes 0 to Pan and Tilt.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            frame.SelectedCam.Zoom.Val = frame.SelectedCam.Zoom.Max;
            frame.SelectedCam.Pan.Val = 0;
            frame.SelectedCam.Tilt.Val = 0;
        }

        /// <summary>
        /// Reads a "MessageBox" entry from the language ini and shows it with MsgBox.Show,
        /// returning its result.
        /// </summary>
        public int MsgFromIni2(int indexMsgIni)
        {
            string ini_Ret = oLang.oReadLangFromIni("MessageBox", indexMsgIni.ToString());
            // The entry must have at least five '/'-separated fields: family, size, colour, style,
            // text; the literal "null" marks a field as absent, and a '/' inside the text cuts it
            // short.
            string[] allflag = ini_Ret.Split('/');
            string strfamily = allflag[0];
            string strSize = allflag[1] == "null" ? null : allflag[1];
            string strColor = allflag[2] == "null" ? null : allflag[2];
            string strStyle = allflag[3] == "null" ? null : allflag[3];
            string strtext = allflag[4];

            Font cFont = new Font(strfamily, frame.CurFont.Size, frame.CurFont.Style);

            // "Arial/null/Red/Warn/Hello" has no size but a colour, so it uses the second
            // overload; the font passed is always frame.CurFont.
            if (strColor == null && strSize == null)
            {
                return MsgBox.Show(this, this.Text, strtext, strStyle, frame.CurFont);
            }
            else if (strSize == null)
            {
                return MsgBox.Show(this, this.Text, strtext, strColor, strStyle, frame.CurFont);
            }
            else
                return MsgBox.Show(this, this.Text, strtext, strSize, strColor, strStyle, frame.CurFont);
        }

        private void videoParam_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Replaces the preview-resolution list with six fixed entries and selects the camera's
        /// current one.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            CamUi camui = frame.SelectedCam;
            videoAdj.CbPreviewRes.Items.Clear();
            videoAdj.CbPreviewRes.Items.Add("640×480");
            videoAdj.CbPreviewRes.Items.Add("800×600");
            videoAdj.CbPreviewRes.Items.Add("1024×768");
            videoAdj.CbPreviewRes.Items.Add("1280×720");
            videoAdj.CbPreviewRes.Items.Add("1280×960");
            videoAdj.CbPreviewRes.Items.Add("2592×1944");
            // A match needs PreviewRes to equal an entry exactly, including the '×' character.
            videoAdj.CbPreviewRes.SelectedItem = camui.PreviewRes;
        }

        private void pbOCRwait_Click(object sender, EventArgs e)
        {

        }

        private void tbResult_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        /// <summary>
        /// DrawBorder takes left, top, right and bottom in that order, so only a 1-pixel gray
        /// bottom line is drawn.
        /// </summary>
        private void panelEx1_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, panelEx1.ClientRectangle,
                                    Color.Gray, 1, ButtonBorderStyle.None,
                                    Color.Gray, 1, ButtonBorderStyle.None,
                                    Color.Gray, 1, ButtonBorderStyle.None,
                                    Color.Gray, 1, ButtonBorderStyle.Solid);
        }

        private void DocCkRemoveBackground_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
