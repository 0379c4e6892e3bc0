/*
 * Saves and restores the selected camera's video settings as an INI section named VideoParam. It
 * also routes each Edit and View menu item to the matching toolbar command, on the preview page
 * (tab 0) or on the document page, and locks or unlocks most of the preview page's controls.
 * SaveParamFile builds a parameter file from the camera and the videoParam panel, and
 * ReadParamFile applies it back only when the file's VIDPID and firmware flag agree with the
 * current device. Menu items reach the toolbar handlers in two ways: by setting a strip's index
 * and calling its handler, or through RunStrip, which sets the index with the handler detached and
 * then calls it once. The lock and unlock methods both act only while tab 0 is selected.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oTool;
#pragma warning disable 414
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm ,IMessageFilter
	{
		#region 函数实现

        /// <summary>
        /// Applies a file written by SaveParamFile to the selected camera. Some values go straight
        /// to the camera object's Val and most go to the videoParam panel's controls. A setting is
        /// read only when the camera reports Support == 1 for it. If the stored text for a
        /// supported setting is not an integer, int.Parse throws a FormatException and the load
        /// stops part way, with the earlier settings already applied.
        /// </summary>
        private void ReadParamFile(string saveFilePaht)
        {
            CamUi cam = frame.SelectedCam;
            if (null == cam) return;
            //read param file if one collected
            if (!File.Exists(saveFilePaht)) return;
            // VIDPID and IsG3_FW are the header keys that SaveParamFile writes first, whatever the
            // camera supports.
            string _sVIDPID = oLang.oReadStringFromIni("VideoParam", "VIDPID", saveFilePaht);
            // The file is applied only when its VIDPID matches G3_4K_Sn, ignoring case; otherwise
            // message 78 from the INI text table is shown and no control is touched.
            // A camera without a serial (G3_4K_Sn null after the serial check) compares as "".
            if (_sVIDPID.ToLower() != (G3_4K_Sn ?? "").ToLower())
            {
                MsgFromIni2(78);
                return;
            }
            // The G3 layout, with its TeR, TeB and TeExposure keys, is used only when the file
            // says true and the running IsG3_FW is also true. Both are compared as lower-case
            // text: IsG3_FW true gives "True", which lowers to "true". Every other combination
            // takes the else branch, which reads the Amcap_WhiteBalance_Val, Amcap_Exposure_Val
            // and Amcap_BacklightCompensation keys.
            string _IsG3_FW = oLang.oReadStringFromIni("VideoParam", "IsG3_FW", saveFilePaht);
            if (_IsG3_FW.ToLower() == "true" && IsG3_FW.ToString().ToLower() == _IsG3_FW.ToLower())
            {
                // In this branch brightness and hue are written to the camera's Val, while
                // contrast, saturation, sharpness and gamma go through the panel's Te controls.
                if (cam.Brightness.Support == 1) { cam.Brightness.Val = int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_Brightness", saveFilePaht)); }
                if (cam.Contrast.Support == 1) { videoParam.TeContrast.Value = int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_Contrast", saveFilePaht)); }
                if (cam.Hue.Support == 1) { cam.Hue.Val = int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_Hue", saveFilePaht)); }
                if (cam.Saturation.Support == 1) { videoParam.TeSaturation.Value = int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_Saturation", saveFilePaht)); }
                if (cam.Sharpness.Support == 1) { videoParam.TeSharpeness.Value = int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_Sharpness", saveFilePaht)); }
                if (cam.Gamma.Support == 1) { videoParam.TeGamma.Value = int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_Gamma", saveFilePaht)); }
                if (cam.WhiteBalance.Support == 1)
                {

                    // Only the integer 1 selects auto white balance, and then the stored TeR and
                    // TeB values are not read at all.
                    if (int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_WhiteBalance_Auto", saveFilePaht)) == 1)
                    { videoParam.CkWb.Checked = true; }
                    else
                    {
                        // The auto checkbox is cleared and Delay(200) runs before the manual
                        // values are set. Keep this order if more manual keys are added.
                        videoParam.CkWb.Checked = false; Delay(200);
                        videoParam.TeR.Value = int.Parse(oLang.oReadStringFromIni("VideoParam", "TeR", saveFilePaht));
                        videoParam.TeB.Value = int.Parse(oLang.oReadStringFromIni("VideoParam", "TeB", saveFilePaht));
                    }

                }
                if (cam.BacklightCompensation.Support == 1)
                {
                }
                if (cam.Gain.Support == 1) { videoParam.TeBrightness.Value = int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_Gain", saveFilePaht)); }
                if (cam.Exposure.Support == 1)
                {

                    // Exposure follows the same rule: 1 checks CkExposure and skips TeExposure;
                    // any other integer clears the box, waits, then sets TeExposure.
                    if (int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_Exposure_Auto", saveFilePaht)) == 1)
                    { videoParam.CkExposure.Checked = true; }
                    else
                    {
                        videoParam.CkExposure.Checked = false; Delay(200);
                        videoParam.TeExposure.Value = int.Parse(oLang.oReadStringFromIni("VideoParam", "TeExposure", saveFilePaht));
                    }
                }
            }
            else
            {

                // In this branch brightness goes through TeBrightness, while hue still goes to the
                // camera's Val.
                if (cam.Brightness.Support == 1) { videoParam.TeBrightness.Value = int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_Brightness", saveFilePaht)); }
                if (cam.Contrast.Support == 1) { videoParam.TeContrast.Value = int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_Contrast", saveFilePaht)); }
                if (cam.Hue.Support == 1) { cam.Hue.Val = int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_Hue", saveFilePaht)); }
                if (cam.Saturation.Support == 1) { videoParam.TeSaturation.Value = int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_Saturation", saveFilePaht)); }
                if (cam.Sharpness.Support == 1) { videoParam.TeSharpeness.Value = int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_Sharpness", saveFilePaht)); }
                if (cam.Gamma.Support == 1) { videoParam.TeGamma.Value = int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_Gamma", saveFilePaht)); }
                if (cam.WhiteBalance.Support == 1)
                {

                    // Same auto rule as the G3 branch: 1 checks CkWb and leaves the manual value
                    // unread.
                    if (int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_WhiteBalance_Auto", saveFilePaht)) == 1)
                    { videoParam.CkWb.Checked = true; }
                    else
                    {
                        videoParam.CkWb.Checked = false; Delay(200);
                        // Manual white balance here is the single Amcap_WhiteBalance_Val value, in
                        // place of the separate TeR and TeB of the G3 branch.
                        videoParam.TeWb.Value = int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_WhiteBalance_Val", saveFilePaht));
                    }

                }
                // Backlight compensation and gain each have their own panel control in this
                // branch.
                if (cam.BacklightCompensation.Support == 1) { videoParam.TeBacklightComp.Value = int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_BacklightCompensation", saveFilePaht)); }
                if (cam.Gain.Support == 1) { videoParam.TeGain.Value = int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_Gain", saveFilePaht)); }
                if (cam.Exposure.Support == 1)
                {

                    // 1 means auto exposure; any other integer clears CkExposure, waits 200, then
                    // loads Amcap_Exposure_Val into TeExposure.
                    if (int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_Exposure_Auto", saveFilePaht)) == 1)
                    { videoParam.CkExposure.Checked = true; }
                    else
                    {
                        videoParam.CkExposure.Checked = false; Delay(200);
                        videoParam.TeExposure.Value = int.Parse(oLang.oReadStringFromIni("VideoParam", "Amcap_Exposure_Val", saveFilePaht));
                    }
                }
            }
        }

        /// <summary>
        /// Asks for an .ini path, starting in the desktop folder, and saves the selected camera's
        /// settings there. With no camera selected the dialog is not shown, and cancelling it
        /// writes nothing.
        /// </summary>
        private void btoutputVideoParam_Click(object sender, EventArgs e)
        {
            if (null == frame.SelectedCam) return;
            //2.选择路径
            SaveFileDialog saveFileDialog2D = new SaveFileDialog();
            string fileMask = "*.ini|*.ini";
            saveFileDialog2D.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);//设定指定目录
            saveFileDialog2D.Filter = fileMask;
            if (saveFileDialog2D.ShowDialog() == DialogResult.OK)
            {
                SaveParamFile(saveFileDialog2D.FileName.ToString());
            }
        }
        /// <summary>
        /// Writes section VideoParam one key at a time: first the VIDPID and IsG3_FW header, then
        /// one key for each setting the camera reports Support == 1 for. The key set therefore
        /// depends on the camera and on IsG3_FW. The key names match the ones ReadParamFile reads
        /// in the branch for the same IsG3_FW value. Nothing here deletes or empties the chosen
        /// file before the writes.
        /// </summary>
        private void SaveParamFile(string saveFilePaht)
        {
            CamUi cam = frame.SelectedCam;
            if (null == cam) return;
            //保存文件头.IsG3_FW
            oLang.WritePrivateProfileString("VideoParam", "VIDPID", G3_4K_Sn ?? "", saveFilePaht);
            // bool.ToString gives True or False; ReadParamFile lower-cases the value before
            // comparing it.
            oLang.WritePrivateProfileString("VideoParam", "IsG3_FW", IsG3_FW.ToString(), saveFilePaht);
            if (IsG3_FW)
            {
                if (cam.Brightness.Support == 1) { oLang.WritePrivateProfileString("VideoParam", "Amcap_Brightness", cam.Brightness.Val.ToString(), saveFilePaht); }
                if (cam.Contrast.Support == 1) { oLang.WritePrivateProfileString("VideoParam", "Amcap_Contrast", cam.Contrast.Val.ToString(), saveFilePaht); }
                if (cam.Hue.Support == 1) { oLang.WritePrivateProfileString("VideoParam", "Amcap_Hue", cam.Hue.Val.ToString(), saveFilePaht); }
                if (cam.Saturation.Support == 1) { oLang.WritePrivateProfileString("VideoParam", "Amcap_Saturation", cam.Saturation.Val.ToString(), saveFilePaht); }
                if (cam.Sharpness.Support == 1) { oLang.WritePrivateProfileString("VideoParam", "Amcap_Sharpness", cam.Sharpness.Val.ToString(), saveFilePaht); }
                if (cam.Gamma.Support == 1) { oLang.WritePrivateProfileString("VideoParam", "Amcap_Gamma", cam.Gamma.Val.ToString(), saveFilePaht); }
                if (cam.WhiteBalance.Support == 1)
                {
                    // The auto flag comes from the camera, but the manual TeR and TeB values come
                    // from the panel controls. Both are written whatever the flag is, so the file
                    // keeps the manual values even when auto is on.
                    oLang.WritePrivateProfileString("VideoParam", "Amcap_WhiteBalance_Auto", cam.WhiteBalance.Flag.ToString(), saveFilePaht);
                    oLang.WritePrivateProfileString("VideoParam", "TeR", videoParam.TeR.Value.ToString(), saveFilePaht);
                    oLang.WritePrivateProfileString("VideoParam", "TeB", videoParam.TeB.Value.ToString(), saveFilePaht);
                }
                if (cam.BacklightCompensation.Support == 1)
                {
                    oLang.WritePrivateProfileString("VideoParam", "Amcap_BacklightCompensation", cam.BacklightCompensation.Val.ToString(), saveFilePaht);
                }
                if (cam.Gain.Support == 1) { oLang.WritePrivateProfileString("VideoParam", "Amcap_Gain", cam.Gain.Val.ToString(), saveFilePaht); }
                if (cam.Exposure.Support == 1)
                {
                    // As with white balance, the exposure flag is taken from the camera and the
                    // manual value from the panel's TeExposure.
                    oLang.WritePrivateProfileString("VideoParam", "Amcap_Exposure_Auto", cam.Exposure.Flag.ToString(), saveFilePaht);
                    oLang.WritePrivateProfileString("VideoParam", "TeExposure", videoParam.TeExposure.Value.ToString(), saveFilePaht);
                }
            }
            else
            {
                if (cam.Brightness.Support == 1) { oLang.WritePrivateProfileString("VideoParam", "Amcap_Brightness", cam.Brightness.Val.ToString(), saveFilePaht); }
                if (cam.Contrast.Support == 1) { oLang.WritePrivateProfileString("VideoParam", "Amcap_Contrast", cam.Contrast.Val.ToString(), saveFilePaht); }
                if (cam.Hue.Support == 1) { oLang.WritePrivateProfileString("VideoParam", "Amcap_Hue", cam.Hue.Val.ToString(), saveFilePaht); }
                if (cam.Saturation.Support == 1) { oLang.WritePrivateProfileString("VideoParam", "Amcap_Saturation", cam.Saturation.Val.ToString(), saveFilePaht); }
                if (cam.Sharpness.Support == 1) { oLang.WritePrivateProfileString("VideoParam", "Amcap_Sharpness", cam.Sharpness.Val.ToString(), saveFilePaht); }
                if (cam.Gamma.Support == 1) { oLang.WritePrivateProfileString("VideoParam", "Amcap_Gamma", cam.Gamma.Val.ToString(), saveFilePaht); }
                if (cam.WhiteBalance.Support == 1)
                {
                    oLang.WritePrivateProfileString("VideoParam", "Amcap_WhiteBalance_Auto", cam.WhiteBalance.Flag.ToString(), saveFilePaht);
                    // Here the manual value is the camera's own Val, stored under the key that
                    // ReadParamFile's else branch reads.
                    oLang.WritePrivateProfileString("VideoParam", "Amcap_WhiteBalance_Val", cam.WhiteBalance.Val.ToString(), saveFilePaht);
                }
                if (cam.BacklightCompensation.Support == 1) { oLang.WritePrivateProfileString("VideoParam", "Amcap_BacklightCompensation", cam.BacklightCompensation.Val.ToString(), saveFilePaht); }
                if (cam.Gain.Support == 1) { oLang.WritePrivateProfileString("VideoParam", "Amcap_Gain", cam.Gain.Val.ToString(), saveFilePaht); }
                if (cam.Exposure.Support == 1)
                {
                    // The exposure flag and the camera's exposure Val are both written whatever
                    // the flag is.
                    oLang.WritePrivateProfileString("VideoParam", "Amcap_Exposure_Auto", cam.Exposure.Flag.ToString(), saveFilePaht);
                    oLang.WritePrivateProfileString("VideoParam", "Amcap_Exposure_Val", cam.Exposure.Val.ToString(), saveFilePaht);
                }
            }
        }
        #endregion

        #region 菜单事件
        /// <summary>
        /// Close raises the form's usual closing events, as closing the window would.
        /// </summary>
        private void btExit_Click(object sender, EventArgs e) { Close(); }
        #region 编辑菜单
        /// <summary>
        /// Each edit and view menu item repeats a toolbar command. The select and drag items and
        /// the view sizes (100%, fit, screen) set the toolbar's index and call the handler
        /// directly, because it is not raised when the index is already at that value; the one-shot
        /// commands (edit, zoom in/out, turn, mirror, flip) go through RunStrip, so they run once.
        /// Tab 0 targets the live-video toolbars; any other tab targets the Doc toolbars.
        /// </summary>
        private void _edit_select_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                // Index meanings on objectTool and DocobjectTool: 0 select, 1 layer up, 2 layer
                // down, 3 drag, 4 delete the selected object, 5 delete all.
                objectTool.SelectedIndex = 0;

                objectTool_SelectedIndexChanged(objectTool, null);


            }
            else
            {
                DocobjectTool.SelectedIndex = 0;

                DocobjectTool_SelectedIndexChanged(DocobjectTool, null);
            }
        }

        /// <summary>
        /// Index 3 is drag. Recording_Enabled_Falsh also calls this method, with t_draw as sender,
        /// to put the preview toolbar into drag mode before it locks the controls.
        /// </summary>
        private void _edit_drag_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                objectTool.SelectedIndex = 3;

                objectTool_SelectedIndexChanged(objectTool, null);
            }
            else
            {
                DocobjectTool.SelectedIndex = 3;
                DocobjectTool_SelectedIndexChanged(DocobjectTool, null);

            }
        }

        private void _edit_undo_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                // ToolEdit: 4 undo, 6 redo.
                RunStrip(ToolEdit, 4, toolEdit_SelectedIndexChanged);
            }
            else
            {
                // The document page's panels have no undo or redo: the selected window's canvas
                // does it, as ToolEdit's undo does on the preview page.
                wnds.KoWindows[wnds.SelectedWindowIndex].KoEntityOperate(AxKoDrawLib._Ko_ENTITY_OPERATE.ENTITY_OP_UNDO, 0);
            }
        }
        private void _edit_redo_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                RunStrip(ToolEdit, 6, toolEdit_SelectedIndexChanged);
            }
            else
            {
                // Same call as undo, but with ENTITY_OP_REDO. It acts on whichever document window
                // SelectedWindowIndex points at.
                wnds.KoWindows[wnds.SelectedWindowIndex].KoEntityOperate(AxKoDrawLib._Ko_ENTITY_OPERATE.ENTITY_OP_REDO, 0);
            }

        }
        /// <summary>
        /// Index 1 is a one-shot command, so it runs through RunStrip, and the strip is left
        /// showing 1.
        /// </summary>
        private void _edit_bringforward_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                RunStrip(objectTool, 1, objectTool_SelectedIndexChanged);
            }
            else
            {
                RunStrip(DocobjectTool, 1, DocobjectTool_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Index 2, one layer down, is one-shot in the same way as bring-forward.
        /// </summary>
        private void _edit_sendbackword_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                RunStrip(objectTool, 2, objectTool_SelectedIndexChanged);

            }
            else
            {
                RunStrip(DocobjectTool, 2, DocobjectTool_SelectedIndexChanged);
            }
        }
        private void _edit_copy_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                // The preview page's panels have no copy, cut or paste: the canvas's own
                // operation (4 copy, 5 cut, 6 paste), as DoctoolEdit's 4, 5 and 6 send it.
                PreviewEntityOperate(4);
            }
            else
            {
                RunStrip(DoctoolEdit, 4, DoctoolEdit_SelectedIndexChanged);
            }
        }
        /// <summary>
        /// Sends operation 5, listed above as cut, on either page.
        /// </summary>
        private void _edit_crop_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                PreviewEntityOperate(5);
            }
            else
            {
                RunStrip(DoctoolEdit, 5, DoctoolEdit_SelectedIndexChanged);
            }

        }
        private void _edit_paste_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                PreviewEntityOperate(6);
            }
            else
            {
                RunStrip(DoctoolEdit, 6, DoctoolEdit_SelectedIndexChanged);
            }

        }
        /// <summary>
        /// Index 4 deletes only the selected object; the strip's delete-all (5) has no menu item
        /// here.
        /// </summary>
        private void _edit_delete_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                RunStrip(objectTool, 4, objectTool_SelectedIndexChanged);
            }
            else
            {
                RunStrip(DocobjectTool, 4, DocobjectTool_SelectedIndexChanged);
            }
        }
        /// <summary>
        /// A menu item's one-shot strip command: the strip shows index and handler runs once. The
        /// strip raises SelectedIndexChanged when its index changes, and past the serial gate the
        /// handler is joined to it (IP camera mode leaves most preview strips unjoined), so the
        /// index is set with the handler held off, as the code does elsewhere, and the handler called.
        /// </summary>
        private static void RunStrip(oTool.ButtonStrip strip, int index, EventHandler handler)
        {
            // Removing a handler that is not attached does nothing. The += on the next line but
            // one attaches it whether or not it was joined before, so after this call the strip
            // also raises the handler on later index changes.
            strip.SelectedIndexChanged -= handler;
            strip.SelectedIndex = index;
            strip.SelectedIndexChanged += handler;
            // The handler gets the strip as sender and null as e, so any handler reached this way
            // must not read e.
            handler(strip, null);
        }
        /// <summary>The preview page's canvas: MultipleScreen in IP camera mode 0, else the selected camera's.</summary>
        private void PreviewEntityOperate(int op)
        {
            // When IsIPCAM_mode is nonzero and no camera is selected, the operation is dropped and
            // nothing is sent.
            if (IsIPCAM_mode == 0) MultipleScreen.KoEntityOperate(op, 0);
            else if (frame.SelectedCam != null) frame.SelectedCam.KoWnd.KoEntityOperate(op, 0);
        }
        #endregion      
        #endregion 
        #region 查看菜单
        private void view_zoomin_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                // The zoom-in item uses ZoomControl index 1 and zoom-out uses 0, on both the
                // preview and the Doc lower toolbars.
                RunStrip(theLowerToolbar.ZoomControl, 1, ZoomControl_SelectedIndexChanged);
            }
            else
            {
                RunStrip(DoctheLowerToolbar.ZoomControl, 1, DocZoomControl_SelectedIndexChanged);
            }

        }

        private void view_zoomout_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                RunStrip(theLowerToolbar.ZoomControl, 0, ZoomControl_SelectedIndexChanged);
            }
            else
            {
                RunStrip(DoctheLowerToolbar.ZoomControl, 0, DocZoomControl_SelectedIndexChanged);
            }

        }
        private void view_zoom100_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                // ChangeScreen index 0 is used for the 100% item, 1 for fit and 2 for the screen
                // item.
                theLowerToolbar.ChangeScreen.SelectedIndex = 0;
                BtChangeScreen_SelectedIndexChanged(theLowerToolbar.ChangeScreen, null);
            }
            else
            {
                DoctheLowerToolbar.ChangeScreen.SelectedIndex = 0;
                DocChangeScreen_SelectedIndexChanged(DoctheLowerToolbar.ChangeScreen, null);
            }
        }
        private void view_zoomfit_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                theLowerToolbar.ChangeScreen.SelectedIndex = 1;
                BtChangeScreen_SelectedIndexChanged(theLowerToolbar.ChangeScreen, null);
            }
            else
            {
                DoctheLowerToolbar.ChangeScreen.SelectedIndex = 1;
                DocChangeScreen_SelectedIndexChanged(DoctheLowerToolbar.ChangeScreen, null);
            }

        }

        private void view_aptertoscreen_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                theLowerToolbar.ChangeScreen.SelectedIndex = 2;
                BtChangeScreen_SelectedIndexChanged(theLowerToolbar.ChangeScreen, null);
            }
            else
            {
                DoctheLowerToolbar.ChangeScreen.SelectedIndex = 2;
                DocChangeScreen_SelectedIndexChanged(DoctheLowerToolbar.ChangeScreen, null);
            }
        }

        private void view_fullscreen_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                // Full screen has no strip index: the button's own click handler is called, with
                // the button as sender and a null e.
                btFullsen_Click(theLowerToolbar.BtFullsen, null);
            }
            else
            {
                DocbtFullsen_Click(DoctheLowerToolbar.BtFullsen, null);
            }

        }

        #endregion 

        private void view_counterclockwise_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                // Flip index 0 is used for the counterclockwise item and 1 for the clockwise one.
                RunStrip(theLowerToolbar.Flip, 0, Flit_SelectedIndexChanged);
            }
            else
            {
                RunStrip(DoctheLowerToolbar.Flip, 0, DocFlit_SelectedIndexChanged);
            }

        }

        private void view_clockwise_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                RunStrip(theLowerToolbar.Flip, 1, Flit_SelectedIndexChanged);
            }
            else
            {
                RunStrip(DoctheLowerToolbar.Flip, 1, DocFlit_SelectedIndexChanged);
            }

        }

        private void view_mirror_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                // FitMirror index 0 is used for the mirror item and 1 for the flip item.
                RunStrip(theLowerToolbar.FitMirror, 0, FitMirrow_SelectedIndexChanged);
            }
            else
            {
                RunStrip(DoctheLowerToolbar.FitMirror, 0, DocFitMirrow_SelectedIndexChanged);
            }

        }
        private void view_filp_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                RunStrip(theLowerToolbar.FitMirror, 1, FitMirrow_SelectedIndexChanged);
            }
            else
            {
                RunStrip(DoctheLowerToolbar.FitMirror, 1, DocFitMirrow_SelectedIndexChanged);
            }

        }


        /// <summary>
        /// Resumes the preview only when the selected camera's VideoStatus is Pausing. It checks
        /// t_Preview, clears t_StopPreview and runs ScanOcr index 2 once. In any other video status
        /// nothing changes.
        /// </summary>
        private void acquire_Preview_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                //预览
                if (null == frame.SelectedCam) return;

                if (frame.SelectedCam.VideoStatus == VideoStatus.Pausing)
                {
                    t_Preview.Checked = true;
                    t_StopPreview.Checked = false;
                    RunStrip(theLowerToolbar.ScanOcr, 2, scanOcr_SelectedIndexChanged);

                }
            }
            else
            {
                //预览
                tabBar.SelectedIndex =
                    0;
                // From another tab, the page switches to tab 0 first, and the preview buttons are
                // marked even when no camera is selected. The tab 0 path, by contrast, returns
                // before it touches them.
                t_Preview.Checked = true;
                t_StopPreview.Checked = false;
                if (null == frame.SelectedCam) return;

                if (frame.SelectedCam.VideoStatus == VideoStatus.Pausing)
                {

                    // Same resume step as on tab 0, done only after the tab switch and only while
                    // paused.
                    RunStrip(theLowerToolbar.ScanOcr, 2, scanOcr_SelectedIndexChanged);
                }
            }
        }



        /// <summary>
        /// Locks most of the preview page on tab 0. It disables the tool strips, the file and
        /// capture buttons, the videoParam one-shot and user buttons, Page0, Page3 and the device
        /// list. It also disables the direct child controls of each tool window that exists and is
        /// not disposed. Among the buttons set here, t_record is the only one left enabled. On any
        /// tab other than 0 the method does nothing.
        /// </summary>
        private void Recording_Enabled_Falsh()
        {
            if (tabBar.SelectedIndex == 0)
            {
                // Drag mode is set and t_draw is checked before the lock; Recording_Enabled_True
                // undoes neither.
                t_draw.Checked = true;
                _edit_drag_Click(t_draw, null);
                myToolStrip2.Enabled = false;
                myToolStrip3.Enabled = false;
                myToolStrip4.Enabled = false;
                myToolStrip5.Enabled = false;
                t_Open.Enabled = false;
                t_Save.Enabled = false;
                t_SaveExcel.Enabled = false;
                t_SaveWord.Enabled = false;
                t_DelectImage.Enabled = false;
                t_Preview.Enabled = false;
                t_StopPreview.Enabled = false;
                t_Snapshot.Enabled = false;
                t_record.Enabled = true;
                t_timerSnapshot.Enabled = false;
                videoParam.btOneWB.Enabled = videoParam.btOneExp.Enabled = videoParam.btUserWB.Enabled = videoParam.btUserExp.Enabled = false ;
                toolStrip1.Enabled = false;
                Page0.Enabled = false;
                Page3.Enabled = false;
                // cbVideoDevice is disabled too, so the capture device cannot be switched while
                // the lock holds.
                cbVideoDevice.Enabled = false;
                // Only direct children are disabled; the tool form itself stays enabled. In
                // WinForms a disabled container also disables the controls it holds.
                if (null != drawToolform)
                    if (!drawToolform.IsDisposed)
                        foreach (var i in drawToolform.Controls)
                        {
                            // The cast always succeeds, because a form's Controls collection holds
                            // only Control objects.
                            var c = (Control)i;
                            c.Enabled = false;
                        }
                if (null != CrossRulesform)
                    if (!CrossRulesform.IsDisposed)
                        foreach (var i in CrossRulesform.Controls)
                        {
                            var c = (Control)i;
                            c.Enabled = false;
                        }
                if (null != annotationtoolsform)
                    if (!annotationtoolsform.IsDisposed)
                        foreach (var i in annotationtoolsform.Controls)
                        {
                            var c = (Control)i;
                            c.Enabled = false;
                        }
                if (null != eraserform)
                    if (!eraserform.IsDisposed)
                        foreach (var i in eraserform.Controls)
                        {
                            var c = (Control)i;
                            c.Enabled = false;
                        }

                // The filter, cf, scale and iss windows follow the same null and IsDisposed check
                // before their children are disabled.
                if (null != Imagefiltersform)
                    if (!Imagefiltersform.IsDisposed)
                        foreach (var i in Imagefiltersform.Controls)
                        {
                            var c = (Control)i;
                            c.Enabled = false;
                        }
                if (null != cf)
                    if (!cf.IsDisposed)
                        foreach (var i in cf.Controls)
                        {
                            var c = (Control)i;
                            c.Enabled = false;
                        }
                if (null != SetScaleform)
                    if (!SetScaleform.IsDisposed)
                        foreach (var i in SetScaleform.Controls)
                        {
                            var c = (Control)i;
                            c.Enabled = false;
                        }
                if (null != iss)
                    if (!iss.IsDisposed)
                        foreach (var i in iss.Controls)
                        {
                            var c = (Control)i;
                            c.Enabled = false;
                        }
            }
        }


        /// <summary>
        /// Undoes the lock, but only when tab 0 is selected. Every control the lock disabled is
        /// enabled again except t_Save and t_DelectImage, which stay disabled here as well. Every
        /// direct child of each live tool window is set to enabled, whatever its state was before
        /// the lock.
        /// </summary>
        private void Recording_Enabled_True()
        {
            if (tabBar.SelectedIndex == 0)
            {
                myToolStrip2.Enabled = true;
                myToolStrip3.Enabled = true;
                myToolStrip4.Enabled = true;
                myToolStrip5.Enabled = true;
                t_Open.Enabled = true;
                t_Save.Enabled = false;
                t_SaveExcel.Enabled = true;
                t_SaveWord.Enabled = true;
                t_DelectImage.Enabled = false;
                t_Preview.Enabled = true;
                t_StopPreview.Enabled = true;
                t_Snapshot.Enabled = true;
                t_record.Enabled = true;
                t_timerSnapshot.Enabled = true;
                // The four videoParam buttons are re-enabled together in one chained assignment.
                videoParam.btOneWB.Enabled = videoParam.btOneExp.Enabled = videoParam.btUserWB.Enabled = videoParam.btUserExp.Enabled = true;
                toolStrip1.Enabled = true;
                Page0.Enabled = true;
                Page3.Enabled = true;
                cbVideoDevice.Enabled = true;
                // Same null and IsDisposed checks as the lock, so a tool window closed in the
                // meantime is skipped.
                if (null != drawToolform)
                    if (!drawToolform.IsDisposed)
                        foreach (var i in drawToolform.Controls)
                        {
                            var c = (Control)i;
                            c.Enabled = true;
                        }
                if (null != CrossRulesform)
                    if (!CrossRulesform.IsDisposed)
                        foreach (var i in CrossRulesform.Controls)
                        {
                            var c = (Control)i;
                            c.Enabled = true;
                        }
                if (null != annotationtoolsform)
                    if (!annotationtoolsform.IsDisposed)
                        foreach (var i in annotationtoolsform.Controls)
                        {
                            var c = (Control)i;
                            c.Enabled = true;
                        }
                if (null != eraserform)
                    if (!eraserform.IsDisposed)
                        foreach (var i in eraserform.Controls)
                        {
                            var c = (Control)i;
                            c.Enabled = true;
                        }

                if (null != Imagefiltersform)
                    if (!Imagefiltersform.IsDisposed)
                        foreach (var i in Imagefiltersform.Controls)
                        {
                            var c = (Control)i;
                            c.Enabled = true;
                        }
                if (null != cf)
                    if (!cf.IsDisposed)
                        foreach (var i in cf.Controls)
                        {
                            var c = (Control)i;
                            c.Enabled = true;
                        }
                if (null != SetScaleform)
                    if (!SetScaleform.IsDisposed)
                        foreach (var i in SetScaleform.Controls)
                        {
                            var c = (Control)i;
                            c.Enabled = true;
                        }
                if (null != iss)
                    if (!iss.IsDisposed)
                        foreach (var i in iss.Controls)
                        {
                            var c = (Control)i;
                            c.Enabled = true;
                        }
            }
        }

    }
}
