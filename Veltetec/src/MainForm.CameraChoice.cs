/*
 * Lets the user switch cameras and then keeps the camera state and the video-adjust controls in
 * step, all through the shared `frame` object (`SelectedCam`, `openCams`, `listCams`, the per-slot
 * setting arrays). A committed combo choice clears the per-slot draw, measure and rotate settings
 * and starts split-mode setup. `AddOpenCamToList` asks `DecideOpenCam` for a candidate, swaps it
 * into `openCams` in place of the selected camera, runs first-time language setup and reports a
 * failed open. The refresh methods and the preview/snapshot resolution handlers re-enumerate the
 * combos, restart the preview and reapply the clip mode. Throughout, a handler is detached before
 * a control is set from code and reattached after, so setting the control does not run the handler
 * again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Threading;
using KoDrawLib;
using Veltetec.oComponent;
using Veltetec.oComponent.Utility.Enum;
using Veltetec.oTool;
using Veltetec.oTool.TheUpperToolbar;
using AxKoDrawLib;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm,IMessageFilter
    {
        #region 相机切换

        /// <summary>
        /// Runs when the user commits a choice in the device combo. It raises `IsTrySelsetDev`
        /// before anything else, because `AddOpenCamToList` lets a wireless camera switch go ahead
        /// only when this flag is set. It then resets the per-slot settings and hands off to
        /// split-mode setup.
        /// </summary>
        void cbUvcEnum_SelectionChangeCommitted(object sender, EventArgs e)
        {
            frame.IsTrySelsetDev = true;

            VideoSettingsCleared();
            ChooseCams(frame);
        }
        /// <summary>
        /// Resets four per-slot entries (indices 0 to 3) of the rotation, draw and measure arrays
        /// in `frame` to 0, 8, 0 and 0, writing the same value into the matching toolbar control.
        /// The handlers are detached first so that setting `Value` or `SelectedIndex` from code
        /// does not fire them and write back into `frame`. Both the detach list and the reattach
        /// list must name the same handlers, or a handler ends up subscribed twice or not at all.
        /// </summary>
        private void VideoSettingsCleared()
        {
            theLowerToolbar.TeRotate.TrackValueChaned -= new EventHandler(teRotate_ValueChaned);
            drawset.TeLineWidth.TrackValueChaned -= new EventHandler(drawTeLineWidth_ValueChaned);
            drawset.TeLineParent.TrackValueChaned -= new EventHandler(drawsetTeLineParent_ValueChaned);
            drawset.CblineType.SelectedIndexChanged -= new EventHandler(drawCblineType_SelectedIndexChanged);
            measureset.TeLineWidth.TrackValueChaned -= new EventHandler(measureTeLineWidth_ValueChaned);
            measureset.TeLineParent.TrackValueChaned -= new EventHandler(measuresetTeLineParent_ValueChaned);
            measureset.CblineType.SelectedIndexChanged -= new EventHandler(measureCblineType_SelectedIndexChanged);
            // Needs each `frame` array to hold at least four elements, or indexing throws. The
            // controls end on the values from slot 3, which match every other slot.
            for (int i = 0; i <= 3; i++)
            {
                // Chained assignment: the array element is set first, then that same value goes to
                // the control.
                theLowerToolbar.TeRotate.Value = frame.VideoRotateDegree[i] = 0;
                drawset.TeLineWidth.Value = frame.drawsetTeLineWidthVaule[i] = 8;
                drawset.TeLineParent.Value = frame.drawsetTeLineParentVaule[i] = 0;
                drawset.CblineType.SelectedIndex = frame.drawsetTeLineType[i] = 0;
                measureset.TeLineWidth.Value = frame.MeasuresetTeLineWidthVaule[i] = 8;
                measureset.TeLineParent.Value = frame.MeasuresetTeLineParentVaule[i] = 0;
                measureset.CblineType.SelectedIndex = frame.MeasuresetTeLineType[i] = 0;

            }
            theLowerToolbar.TeRotate.TrackValueChaned += new EventHandler(teRotate_ValueChaned);
            drawset.TeLineWidth.TrackValueChaned += new EventHandler(drawTeLineWidth_ValueChaned);
            drawset.TeLineParent.TrackValueChaned += new EventHandler(drawsetTeLineParent_ValueChaned);
            drawset.CblineType.SelectedIndexChanged += new EventHandler(drawCblineType_SelectedIndexChanged);
            measureset.TeLineWidth.TrackValueChaned += new EventHandler(measureTeLineWidth_ValueChaned);
            measureset.TeLineParent.TrackValueChaned += new EventHandler(measuresetTeLineParent_ValueChaned);
            measureset.CblineType.SelectedIndexChanged += new EventHandler(measureCblineType_SelectedIndexChanged);
            // The measurement lists and the result text are cleared as well, so results from the
            // previous camera do not stay on screen.
            VideoMeasured_output1.Clear();
            VideoMeasured_delSave1.Clear();
            VideoMeasured_output2.Clear();
            VideoMeasured_delSave2.Clear();
            tbResult.Text = "";
        }
        /// <summary>
        /// All camera choosing goes through the split-mode handler with the same `frame`.
        /// </summary>
        private void ChooseCams(FrameClass frame)
        {
            OnSetCamSplitMode(frame);
        }

        /// <summary>
        /// Does nothing when `vCount` is zero or negative; otherwise it tries to open a camera.
        /// </summary>
        private void DecideOpenCams(FrameClass frame)
        {
            if (frame.vCount <= 0)
                return;
            AddOpenCamToList(frame);
        }

        /// <summary>
        /// Picks a camera to open and puts it into `openCams` in place of the currently selected
        /// camera. It returns early when no candidate exists or the candidate is already selected.
        /// Language setup happens on the first open, and a failure message is shown if the camera
        /// does not end up open.
        /// </summary>
        private void AddOpenCamToList(FrameClass frame)
        {
            CamUi openCam = null;
            CamUi selectedCam = null;
            openCam = DecideOpenCam(frame);
            if (openCam == null)
                return;
            // A wireless camera that was not picked by the user (`IsTrySelsetDev` false) is not
            // opened. The combo is set back to `SelectedCam` with its handler detached, so the
            // revert does not start another switch.
            if (openCam.IsDevice("wireless", "cam"))
            {
                if (this.frame.IsTrySelsetDev == false)
                {
                    frame.camUiCtl.cbUvcEnum.SelectionChangeCommitted -= new System.EventHandler(this.cbUvcEnum_SelectionChangeCommitted);
                    frame.camUiCtl.cbUvcEnum.SelectedItem = frame.SelectedCam;
                    frame.camUiCtl.cbUvcEnum.SelectionChangeCommitted += new System.EventHandler(this.cbUvcEnum_SelectionChangeCommitted);
                    return;
                }
            }
            selectedCam = frame.SelectedCam;
            // Choosing the camera that is already selected changes nothing.
            if (openCam.Equals(selectedCam))
                return;
            var cbUvcEnum = frame.camUiCtl.cbUvcEnum;
            // If the candidate is already open (for example, shown in another screen), it is
            // closed and removed first, so the add or replace below never lists it twice.
            bool containsCam = frame.openCams.Contains(openCam);
            if (containsCam)
            {
                openCam.OpenStatus = OpenStatus.Close;
                frame.openCams.Remove(openCam);
            }

            // With no selected camera, the candidate is appended. Otherwise the selected camera is
            // closed and replaced at its position. Example: `openCams` is [A, B], A is selected,
            // and the user picks B. B is removed, leaving [A], then A is replaced, giving [B].
            if (selectedCam == null)
            {
                frame.openCams.Add(openCam);
            }
            else
            {
                selectedCam.OpenStatus = OpenStatus.Close;
                frame.openCams.Replace(selectedCam, openCam);
            }
            // The status is read back after language setup, and any value other than `Open` at
            // that point is treated as a failed open.
            openCam.OpenStatus = OpenStatus.Open;

            //初期化语言环境
            if (frame.LangFileName == null || frame.LangFileName == "")
            {
                // This runs only while `LangFileName` is empty, that is, before a language has
                // been set. The product name picks which set of language file names counts as
                // valid. Each branch makes two passes: the first pass picks `CurFont` and may
                // rewrite the ini, and the second pass re-reads the ini and loads the UI strings.
                if (Application.ProductName == "EduSkan")
                {
                    // Reads the `Language` key from `<settings>\setting\app\<AppProductName>.ini`.
                    // A known file name picks its font. The "99999" entry stores a name built from
                    // the current UI culture's LCID as four lowercase hex digits (LCID 1033 gives
                    // "0x0409.ini") and uses the system default font. Any other value is replaced
                    // in the ini by "0x0409.ini", with Segoe UI.
                    var Value = oLang.oReadStringFromIni(frame.AppProductName, "Language",
                        AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");

                    switch (Value)
                    {
                        case "0x0411.ini":
                            frame.CurFont = new Font("ms gothic", Font.Size, Font.Style);
                            break;
                        case "0x0409.ini":
                            frame.CurFont = new System.Drawing.Font("Segoe UI", Font.Size, Font.Style);
                            break;
                        case "0x0415.ini":
                            frame.CurFont = new System.Drawing.Font("Arial", Font.Size, Font.Style);
                            break;
                        case "99999":
                            // This write goes to the ini named after the form's `Text`, not after
                            // `AppProductName`. The re-read below therefore sees the new name only
                            // when those two names point at the same file.
                            oLang.WritePrivateProfileString(Text, "Language",
                                System.String.Format("0x{0:x4}.ini",
                                    CultureInfo.CurrentUICulture.LCID),
                                Path.Combine(AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\", Text + ".ini"));
                            frame.CurFont = SystemFonts.DefaultFont;
                            break;
                        default:
                            frame.LangFileName = "0x0409.ini";
                            oLang.WritePrivateProfileString(frame.AppProductName, "Language", "0x0409.ini",
                                Path.Combine(
                                    AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\",
                                    frame.AppProductName + ".ini"));
                            frame.CurFont = new System.Drawing.Font("Segoe UI", Font.Size, Font.Style);
                            break;
                    }
                    // The ini is re-read so the second switch sees any value the first pass wrote.
                    // `oInitUILang` gets the `Lang` folder under the startup path and the language
                    // read from the `Text`-named ini, and its return value becomes `LangFileName`.
                    // Once that is non-empty, this block is skipped on later opens.
                    Value = oLang.oReadStringFromIni(frame.AppProductName, "Language", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                    switch (Value)
                    {
                        case "0x0411.ini":
                        case "0x0409.ini":
                        case "0x0415.ini":
                            frame.LangFileName = oLang.oInitUILang(Path.Combine(Application.StartupPath + "\\setting\\", @"Lang\"),
                                                           oLang.oReadStringFromIni(Text, "Language", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + Text + ".ini"), this, frame.CurFont);
                            break;
                        // Anything not accepted falls back to "0x0409.ini": it is written into the
                        // ini, Segoe UI is chosen, and the UI strings are still initialised, so
                        // `LangFileName` is set either way.
                        default:
                            frame.LangFileName = "0x0409.ini";
                            oLang.WritePrivateProfileString(frame.AppProductName, "Language", "0x0409.ini",
                                Path.Combine(
                                    AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\",
                                    frame.AppProductName + ".ini"));
                            frame.CurFont = new System.Drawing.Font("Segoe UI", Font.Size, Font.Style);
                            frame.LangFileName = oLang.oInitUILang(Path.Combine(Application.StartupPath + "\\setting\\", @"Lang\"),
                                                           oLang.oReadStringFromIni(Text, "Language", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + Text + ".ini"), this,frame.CurFont);
                            break;
                    }
                }
                else
                {
                    // Same two-pass scheme as above, but with five accepted file names and their
                    // fonts.
                    var Value = oLang.oReadStringFromIni(frame.AppProductName, "Language",
                        AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                    switch (Value)
                    {
                        case "0x0404.ini":
                            frame.CurFont = new Font("MingLiU", Font.Size, Font.Style);
                            break;
                        case "0x0804.ini":
                            frame.CurFont = new Font("宋体", Font.Size, Font.Style);
                            break;
                        case "0x0409.ini":
                            frame.CurFont = new Font("Segoe UI", Font.Size, Font.Style);
                            break;
                        case "0x040c.ini":
                            frame.CurFont = new Font("Arial", Font.Size, Font.Style);
                            break;
                        case "0x0416.ini":
                            frame.CurFont = new Font("Arial", Font.Size, Font.Style);
                            break;
                        case "99999":
                            oLang.WritePrivateProfileString(Text, "Language",
                                System.String.Format("0x{0:x4}.ini",
                                    CultureInfo.CurrentUICulture.LCID),
                                Path.Combine(AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\", Text + ".ini"));
                            frame.CurFont = SystemFonts.DefaultFont;
                            break;
                        default:
                            frame.LangFileName = "0x0409.ini";
                            oLang.WritePrivateProfileString(frame.AppProductName, "Language", "0x0409.ini",
                                Path.Combine(
                                    AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\",
                                    frame.AppProductName + ".ini"));
                            frame.CurFont = new System.Drawing.Font("Segoe UI", Font.Size, Font.Style);
                            break;
                    }

                    // Re-read after a possible write, as in the branch above.
                    Value = oLang.oReadStringFromIni(frame.AppProductName, "Language", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                    switch (Value)
                    {
                        case "0x0404.ini":
                        case "0x0804.ini":
                        case "0x0409.ini":
                        case "0x040c.ini":
                        case "0x0416.ini":
                            frame.LangFileName = oLang.oInitUILang(Path.Combine(Application.StartupPath + "\\setting\\", @"Lang\"),
                                oLang.oReadStringFromIni(Text, "Language", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + Text + ".ini"), this, frame.CurFont);
                            break;
                        default:
                            frame.LangFileName = "0x0409.ini";
                            oLang.WritePrivateProfileString(frame.AppProductName, "Language", "0x0409.ini",
                                Path.Combine(
                                    AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\",
                                    frame.AppProductName + ".ini"));
                            frame.CurFont = new System.Drawing.Font("Segoe UI", Font.Size, Font.Style);
                            frame.LangFileName = oLang.oInitUILang(Path.Combine(Application.StartupPath + "\\setting\\", @"Lang\"),
                                                           oLang.oReadStringFromIni(Text, "Language", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + Text + ".ini"), this, frame.CurFont);
                            break;
                    }

                }

            }
            //相机是否打开成功
            if (openCam.OpenStatus != OpenStatus.Open)
            {
                // Marks that opening failed and shows message 50 from the message ini, plus
                // message 51 for a wireless camera. The WiFi status label is hidden.
                frame.IsWindowNoShowOpenFail = true;
                MsgFromIni2(50);
                if (openCam.IsDevice("wireless", "cam"))
                {
                    MsgFromIni2(51);
                }
                if (lbWiFiConond.Visible == true)
                {
                    lbWiFiConond.Visible = false;
                }
            }
        }

        /// <summary>
        /// Returns the camera to open, in this order of preference. First comes the item selected
        /// in the combo. Next is an unopened camera matching `RemovedCamDevicePath`, then an
        /// unopened camera matching `DefaultCam1Path`, then the first unopened camera whose driver
        /// is supported. It returns null when none qualifies.
        /// </summary>
        private CamUi DecideOpenCam(FrameClass frame)
        {
            CamUi selectedCam = frame.camUiCtl.cbUvcEnum.SelectedItem as CamUi;
            if (selectedCam != null)
            {
                return selectedCam;
            }
            // Each entry of `listCams` is cast to `CamUi`; an entry of any other type throws
            // `InvalidCastException`.
            foreach (object cam in frame.listCams)
            {
                CamUi camUi = (CamUi)cam;
                // Cameras that are already open are skipped in every scan, so no scan returns an
                // open camera.
                if (camUi.OpenStatus == OpenStatus.Open) continue;
                if (camUi.IsDevice(frame.RemovedCamDevicePath))
                {
                    // The remembered path is cleared once it has been matched, so a later call
                    // does not prefer that device again.
                    frame.RemovedCamDevicePath = null;
                    return camUi;
                }
            }
            foreach (object cam in frame.listCams)
            {
                CamUi camUi = (CamUi)cam;
                if (camUi.OpenStatus == OpenStatus.Open) continue;
                if (camUi.IsDevice(frame.DefaultCam1Path)) return camUi;
            }
            foreach (object cam in frame.listCams)
            {
                CamUi camUi = (CamUi)cam;
                if (camUi.OpenStatus == OpenStatus.Open) continue;
                if (camUi.IsDevice(frame.DefaultCam1Path)) return camUi;
            }
            foreach (object cam in frame.listCams)
            {
                CamUi camUi = (CamUi)cam;
                if (camUi.OpenStatus == OpenStatus.Open) continue;
                if (camUi.IsDevice(frame.DefaultCam1Key))
                {
                    break;
                }
            }
            foreach (object cam in frame.listCams)
            {
                CamUi camUi = (CamUi)cam;
                if (camUi.OpenStatus == OpenStatus.Open) continue;
                if (camUi.IsDevice(frame.DefaultCam2Key))
                {
                    break;
                }
            }
            foreach (object cam in frame.listCams)
            {
                CamUi camUi = (CamUi)cam;
                if (camUi.OpenStatus == OpenStatus.Open) continue;
                if (camUi.IsDevice(frame.DefaultCam1Path)) return camUi;
            }
            foreach (object cam in frame.listCams)
            {
                CamUi camUi = (CamUi)cam;
                if (camUi.OpenStatus == OpenStatus.Open) continue;
                if (camUi.IsDriverSupported) return camUi;
            }
            return null;
        }
        /// <summary>
        /// Picks `SelectedCam` from `openCams` by the first selected screen. Normally that is the
        /// camera whose `ParentWindow` is screen 0. While `IsOpenTwoCamera` is set, it is the first
        /// camera on a different window, and the flag is cleared only when such a camera is found.
        /// `SelectedCam` is nulled first, so it stays null when nothing matches. The UI is then
        /// refreshed.
        /// </summary>
        private void OnRefreshSelectedCamUI(FrameClass frame)
        {
            if (frame.openCams == null) return;
            frame.SelectedCam = null;
            foreach (CamUi camUi in frame.openCams)
            {
                if (IsOpenTwoCamera)
                {
                    if (frame.openCams.SelectedScreens[0] != camUi.ParentWindow)
                    {
                        IsOpenTwoCamera = false;
                        frame.SelectedCam = camUi; break;
                    }
                }
                else
                {
                    if (frame.openCams.SelectedScreens[0] == camUi.ParentWindow)
                    {
                        frame.SelectedCam = camUi; break;
                    }
                }
            }

            RefreshSelectedCamUi(frame);
        }
        /// <summary>
        /// Syncs the device combo to `SelectedCam`. Resolution lists are re-enumerated only when
        /// the camera is open and its video is in the `Stoping` state. The file-type list and the
        /// property settings are always refreshed; the 300 ms sleep before the property settings
        /// blocks the calling thread for that time.
        /// </summary>
        void RefreshSelectedCamUi(FrameClass frame)
        {
            RefreshComboxSelectedDevice(frame);
            CamUi camUi = frame.SelectedCam;
            if (camUi == null) return;

            if (camUi.OpenStatus == OpenStatus.Open && camUi.VideoStatus == VideoStatus.Stoping)
            {
                RefreshPreviewRes(camUi);
                RefreshSnapRes(camUi);
            }

            RefreshSnapFileType(camUi);
            Thread.Sleep(300);
            RefreshPropSetting(camUi);
        }
        /// <summary>
        /// Sets the combo from code with its commit handler detached, so showing the selection does
        /// not start a camera switch.
        /// </summary>
        private void RefreshComboxSelectedDevice(FrameClass frame)
        {
            frame.camUiCtl.cbUvcEnum.SelectionChangeCommitted -= cbUvcEnum_SelectionChangeCommitted;
            frame.camUiCtl.cbUvcEnum.SelectedItem = frame.SelectedCam;
            frame.camUiCtl.cbUvcEnum.SelectionChangeCommitted += cbUvcEnum_SelectionChangeCommitted;
        }
        /// <summary>
        /// Fills the preview resolution combo from the camera with its handler detached, so the
        /// enumeration does not restart the preview.
        /// </summary>
        private void RefreshPreviewRes(CamUi camUi)
        {
            ComboBox cbPreviewRes = videoAdj.CbPreviewRes;
            cbPreviewRes.SelectedIndexChanged -= CbPreviewRes_SelectedIndexChanged;
            camUi.EnumPreviewMediaTypeToComBox(null, cbPreviewRes);
            cbPreviewRes.SelectedIndexChanged += CbPreviewRes_SelectedIndexChanged;
        }

        /// <summary>
        /// Applies a newly chosen preview resolution. It returns early when no camera is selected
        /// or the item equals the current `PreviewRes`. It then resets some modes, stores the
        /// resolution and may sync the snapshot resolution. Finally it restarts the preview behind
        /// a cover panel, reapplies Pan/Tilt and the clip mode, and starts the LED thread.
        /// </summary>
        void CbPreviewRes_SelectedIndexChanged(object sender, EventArgs e)
        {
            CamUi selectedCam = frame.SelectedCam;
            if (selectedCam == null) return;

            string selectedItem = videoAdj.CbPreviewRes.SelectedItem as string;
            if (selectedCam.PreviewRes.Equals(selectedItem)) return;
            tbResult.Text = "";

            // For cameras with LED support, except the two excluded device ids, the current LED
            // value is saved before the restart; the thread at the end uses it.
            if (frame.SelectedCam.LedValue.Support == 1 && !frame.SelectedCam.IsDevice("04f2", "a007") && !frame.SelectedCam.IsDevice("04f2", "a011"))
                frame.CurrentLEDValue = selectedCam.LedValue.Val;
            if (IsG3_FW)
            {
                // On G3 firmware, user exposure or white-balance modes are switched off, together
                // with edge checking and the redraw mode, before the resolution changes.
                if (selectedCam.UserExp_Mode == UserExp_Mode.E_User_Exp || selectedCam.UserWB_Mode == UserWB_Mode.E_User_WB)
                {
                    selectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
                    selectedCam.UserExp_Mode = UserExp_Mode.E_None_Exp;
                    selectedCam.UserWB_Mode = UserWB_Mode.E_None_WB;
                    selectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;
                }
            }
            if (is_wx32)
            {
                // Compares with the exact string "3840×2160", which uses the multiplication sign,
                // so combo items must be spelled the same way. Leaving that resolution with the 4K
                // box checked writes Aperture 150, then Pan 0 after a 10 ms delay.
                if (frame.SelectedCam.PreviewRes == "3840×2160" && selectedItem != "3840×2160")
                {
                    if (videoAdj.Ck_ImageAdd_4K_3840.Checked )
                    {
                        frame.SelectedCam.Aperture.Val = 150;
                        Delay(10);
                        frame.SelectedCam.Pan.Val = 0;
                    }
                }
            }
            selectedCam.PreviewRes = selectedItem;

            // For cameras that are not wireless, the snapshot list is re-enumerated for the new
            // preview resolution. The enumeration must leave an item selected, because
            // `SelectedItem.ToString()` throws on null.
            if (!frame.SelectedCam.IsDevice("wireless", "cam"))
            {
                Delay(100);
                if (videoAdj.CbSnapRes.Visible)
                {
                    Thread.Sleep(200);
                    videoAdj.CbSnapRes.SelectedIndexChanged -= CbSnapRes_SelectedIndexChanged;
                    selectedCam.EnumSnapMediaTypeToComBox(null, videoAdj.CbSnapRes);
                    selectedCam.SnapRes = videoAdj.CbSnapRes.SelectedItem.ToString();
                    videoAdj.CbSnapRes.SelectedIndexChanged += CbSnapRes_SelectedIndexChanged;
                    Thread.Sleep(200);
                    // With the resolution lock on, the snapshot resolution follows the preview
                    // when the same string is in the snapshot list. Example: picking "1920×1080"
                    // when the snapshot list contains it sets `SnapRes` to "1920×1080" and selects
                    // it, with the handler detached.
                    if (frame.IsResLock == true)
                    {
                        bool FR = false;
                        for (int i = 0; i < videoAdj.CbSnapRes.Items.Count; i++)
                        {
                            string text = videoAdj.CbSnapRes.Items[i].ToString();
                            if (videoAdj.CbPreviewRes.SelectedItem.ToString() == videoAdj.CbSnapRes.Items[i].ToString())
                            {
                                FR = true;
                                break;
                            }
                        }
                        if (FR)
                        {
                            selectedCam.SnapRes = selectedItem;
                            videoAdj.CbSnapRes.SelectedIndexChanged -= CbSnapRes_SelectedIndexChanged;
                            videoAdj.CbSnapRes.SelectedItem = selectedItem;
                            videoAdj.CbSnapRes.SelectedIndexChanged += CbSnapRes_SelectedIndexChanged;
                        }
                    }
                }
            }
            if (IsG3_FW)
            {
                if (videoParam.CkWb.Checked == false)
                {
                    // When white balance is unchecked on G3 firmware, a panel painted in the
                    // preview background colour covers the view while the preview restarts. It is
                    // hidden again at the end of this method on every path that gets past the
                    // early returns.
                    pb_SSKDK0.BackColor = spEx3.Panel1.BackColor;
                    pb_SSKDK0.Dock = DockStyle.Fill;
                    pb_SSKDK0.Visible = true;
                    pb_SSKDK0.BringToFront();
                }
            }
            // The preview is restarted only after `PreviewRes` and `SnapRes` hold their new
            // values, so the new stream uses them.
            StartPreview(selectedCam);

            if (IsG3_FW)
            {
                if (videoParam.CkWb.Checked == false)
                {
                    // After the restart, Pan and Tilt are written again from the `TeR` and `TeB`
                    // track values. Aperture is set to 40 before each write, with a 10 ms delay
                    // between the two pairs.
                    frame.SelectedCam.Aperture.Val = 40;
                    frame.SelectedCam.Pan.Val = videoParam.TeR.Value;
                    Delay(10);
                    frame.SelectedCam.Aperture.Val = 40;
                    frame.SelectedCam.Tilt.Val = videoParam.TeB.Value;
                }
            }
            SetZoomControlDisplay();
            // Reapplies the clip mode from the first checked box. NoClip gives None/Full,
            // SingleClip gives Auto/SingleClip, MutilClip gives Auto/MutilClip, and
            // ManualSingleClip gives Manual/SingleClip. Each property is written only when it
            // differs from the target.
            if (videoAdj.CkNoClip.Checked)
            {
                if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.None)
                    frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
                if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.Full)
                    frame.SelectedCam.SnapShotRegion = SnapShotRegion.Full;
            }
            else if (videoAdj.CkSingleClip.Checked)
            {
                if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto)
                    frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.SingleClip)
                    frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;
            }
            else if (videoAdj.CkMutilClip.Checked)
            {
                if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto)
                    frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.MutilClip)
                    frame.SelectedCam.SnapShotRegion = SnapShotRegion.MutilClip;
            }
            else if (videoAdj.CkManualSingleClip.Checked)
            {
                // Manual clipping sends system messages to the video window and shows a hand
                // cursor.
                frame.SelectedCam.HwndSystemMsg = frame.SelectedCam.HwndVideo;
                frame.SelectedCam.CursorFunction = CursorFunction.Hand;
                // From any start other than Auto, `EdgeCheckStatus` is written twice, passing
                // through Auto before it ends at Manual.
                if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto)
                    frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Manual)
                    frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Manual;
                if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.SingleClip)
                    frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;
            }
            FindControl(objectTool);
            FindControl(DocobjectTool);

            FindControl(tabPage);
            if (frame.SelectedCam.LedValue.Support == 1 && !frame.SelectedCam.IsDevice("04f2", "a007") && !frame.SelectedCam.IsDevice("04f2", "a011"))
            {
                // The LED settings are applied on a new thread that is started and not joined,
                // after the preview and clip mode are in place.
                Thread thr = new Thread(Tread_LedSetting);
                thr.Start();
            }
            pb_SSKDK0.Dock = DockStyle.None;
            pb_SSKDK0.Visible = false;
        }
        /// <summary>
        /// Fills the snapshot resolution combo with its handler detached. When the camera offers no
        /// snapshot resolutions, the label, the combo, the lock button and `pictureBox2` are
        /// hidden; otherwise they are shown.
        /// </summary>
        void RefreshSnapRes(CamUi camUi)
        {
            ComboBox cbSnapRes = videoAdj.CbSnapRes;
            cbSnapRes.SelectedIndexChanged -= CbSnapRes_SelectedIndexChanged;
            camUi.EnumSnapMediaTypeToComBox(null, cbSnapRes);
            if (cbSnapRes.Items.Count == 0)
            {
                videoAdj.Label2.Visible = videoAdj.CbSnapRes.Visible = false;
                btResLock.Visible = false;
                pictureBox2.Visible = false;
            }
            else
            {
                videoAdj.Label2.Visible = videoAdj.CbSnapRes.Visible = true;
                btResLock.Visible = true;
                pictureBox2.Visible = true;
            }
            cbSnapRes.SelectedIndexChanged += CbSnapRes_SelectedIndexChanged;

        }
        /// <summary>
        /// Applies a newly chosen snapshot resolution, in the same way as the preview handler. It
        /// returns early when no camera is selected or the item is unchanged. For a wireless camera
        /// the WiFi LED timer is paused and then turned back on once the preview has restarted.
        /// </summary>
        void CbSnapRes_SelectedIndexChanged(object sender, EventArgs e)
        {
            CamUi selectedCam = frame.SelectedCam;
            if (selectedCam == null) return;

            string selectedItem = videoAdj.CbSnapRes.SelectedItem as string;
            if (selectedCam.SnapRes.Equals(selectedItem)) return;
            if (frame.SelectedCam.LedValue.Support == 1 && !frame.SelectedCam.IsDevice("04f2", "a007") && !frame.SelectedCam.IsDevice("04f2", "a011"))
                frame.CurrentLEDValue = selectedCam.LedValue.Val;
            if (selectedCam.IsDevice("wireless", "cam"))
            {
                if (WifiLedTimer != null)
                    WifiLedTimer.Enabled = false;
            }
            selectedCam.SnapRes = selectedItem;
            selectedCam.SnapRes = selectedItem;
            // With the lock on, a snapshot resolution that also appears in the preview list is
            // mirrored into the preview, with the handler detached. "3200×2400" turns the lock off
            // instead: the lock images are reset and NoClip is checked. Because of that, the clip
            // block below takes the NoClip branch and sets the Full region.
            if (frame.IsResLock == true)
            {
                bool FR = false;
                for (int i = 0; i < videoAdj.CbPreviewRes.Items.Count; i++)
                {
                    string text = videoAdj.CbPreviewRes.Items[i].ToString();
                    if (videoAdj.CbSnapRes.SelectedItem.ToString() == videoAdj.CbPreviewRes.Items[i].ToString())
                    {
                        FR = true;
                        break;
                    }
                }
                if (selectedCam.SnapRes != "3200×2400")
                {
                    if (FR)
                    {
                        selectedCam.PreviewRes = selectedItem;
                        videoAdj.CbPreviewRes.SelectedIndexChanged -= CbPreviewRes_SelectedIndexChanged;
                        videoAdj.CbPreviewRes.SelectedItem = selectedItem;
                        videoAdj.CbPreviewRes.SelectedIndexChanged += CbPreviewRes_SelectedIndexChanged;
                    }
                }
                else
                {
                    frame.IsResLock = false;
                    this.btResLock.ImageDefault = Properties.Resources.NewLock1B;
                    this.btResLock.ImageOver = Properties.Resources.NewLock1B;
                    videoAdj.CkNoClip.Checked = true;

                }
            }
            StartPreview(selectedCam);

            SetZoomControlDisplay();
            if (videoAdj.CkNoClip.Checked)
            {
                if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.None)
                    frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
                if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.Full)
                    frame.SelectedCam.SnapShotRegion = SnapShotRegion.Full;
            }
            else if (videoAdj.CkSingleClip.Checked)
            {
                if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto)
                    frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.SingleClip)
                    frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;
            }
            else if (videoAdj.CkMutilClip.Checked)
            {
                if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto)
                    frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.MutilClip)
                    frame.SelectedCam.SnapShotRegion = SnapShotRegion.MutilClip;
            }
            else if (videoAdj.CkManualSingleClip.Checked)
            {
                frame.SelectedCam.HwndSystemMsg = frame.SelectedCam.HwndVideo;
                frame.SelectedCam.CursorFunction = CursorFunction.Hand;
                if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto)
                    frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Manual)
                    frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Manual;
                if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.SingleClip)
                    frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;
            }
            FindControl(objectTool);
            FindControl(DocobjectTool);
            FindControl(tabPage);
            if (selectedCam.IsDevice("wireless", "cam"))
            {
                if (WifiLedTimer != null)
                    WifiLedTimer.Enabled = true;
            }
            if (frame.SelectedCam.LedValue.Support == 1 && !frame.SelectedCam.IsDevice("04f2", "a007") && !frame.SelectedCam.IsDevice("04f2", "a011"))
            {
                Thread thr = new Thread(Tread_LedSetting);
                thr.Start();
            }

        }

        /// <summary>
        /// Refills the five extensions and selects the camera's `SnapFileType`. The handler is
        /// removed and then added, so it ends up subscribed once however often this runs. The
        /// `SelectedItem` assignment comes before that and can fire a subscription left from an
        /// earlier call; for the selected camera, that handler returns early because the value is
        /// unchanged.
        /// </summary>
        void RefreshSnapFileType(CamUi camUi)
        {
            ComboBox cbSnapFileType = videoAdj.CbSnapFileType;
            if (cbSnapFileType.SelectedItem != null)
            {
                cbSnapFileType.Items.Clear();
            }
            cbSnapFileType.Items.AddRange(new string[] { ".jpg", ".bmp", ".png", ".tiff", ".pdf" });
            if (camUi != null)
            {
                cbSnapFileType.SelectedItem = camUi.SnapFileType;
            }
            cbSnapFileType.SelectedIndexChanged -= CbSnapFileType_SelectedIndexChanged;
            cbSnapFileType.SelectedIndexChanged += CbSnapFileType_SelectedIndexChanged;

        }
        /// <summary>
        /// Stores the chosen extension on the selected camera when it differs, then moves focus
        /// back to `videoTool`.
        /// </summary>
        void CbSnapFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            CamUi selectedCam = frame.SelectedCam;
            if (selectedCam == null) return;

            string item = videoAdj.CbSnapFileType.SelectedItem as string;
            if (selectedCam.SnapFileType.Equals(item)) return;
            selectedCam.SnapFileType = item;
            videoTool.Focus();
        }
        /// <summary>
        /// Sets `VideoTool` to the integer value of `VideoToolType` with its handler detached, so
        /// the enum order must match the tab order. Only `VideoParam` also moves `tabTool`, to
        /// match `videoTool`'s index; other values change nothing more.
        /// </summary>
        private void OnSetVideoTool(FrameClass frame)
        {
            if (frame.VideoTool != null)
            {
                frame.VideoTool.SelectedIndexChanged -= VideoTool_SelectedIndexChanged;
                frame.VideoTool.SelectedIndex = (int)frame.VideoToolType;
                frame.VideoTool.SelectedIndexChanged += VideoTool_SelectedIndexChanged;
            }
            switch (frame.VideoToolType)
            {
                case VideoToolType.VideoParam:
                    tabTool.SelectedIndex = videoTool.SelectedIndex;
                    break;
            }
        }

        #endregion
    }
}
