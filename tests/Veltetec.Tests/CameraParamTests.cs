using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oTool;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>
    /// The camera image parameters of the preview page. The stand-in
    /// camera has no vendor serial, so RefreshPropSetting closes it at its serial gate before it
    /// sets the panel up; each check opens and previews the camera again (as the start did to read
    /// its serial), sets the panel up as RefreshPropSetting does past the gate, and then works the
    /// panel's controls or calls the handlers the program wires to them.
    /// </summary>
    public class CameraParamTests : WorkFolder
    {
        // One state of every control; the tests set it in full, as the camera keeps its settings
        // from one start of the program to the next.
        const string StateA = "brightness 20 contrast 80 saturation 30 sharpness 70 gamma 250 backlight 2 powerline 2 wb 3000/2 exposure -9/2";

        static void SetStateA(VideoParam vp)
        {
            vp.TeBrightness.Value = 20;
            vp.TeContrast.Value = 80;
            vp.TeSaturation.Value = 30;
            vp.TeSharpeness.Value = 70;
            vp.TeGamma.Value = 250;
            vp.TeBacklightComp.Value = 2;
            vp.CbPowerline.SelectedIndex = 1;       // 60 Hz
            vp.CkWb.Checked = false;
            vp.TeWb.Value = 3000;
            vp.CkExposure.Checked = false;
            vp.TeExposure.Value = -9;
        }

        // ---- brightness, contrast, ..., white balance, exposure, LED ----

        [Fact]
        public void EachImageControlSetsTheCamera()
        {
            string[] report = AppRun.Start(dir, MoveEachControl);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("camera: " + StateA + " led 80", report);
        }

        static void MoveEachControl(MainForm form, List<string> report)
        {
            WithCamera(form, (cam, vp) =>
            {
                SetStateA(vp);
                vp.TeLed.Value = 80;
                report.Add("camera: " + Describe(cam) + " led " + cam.LedValue.Val);
            });
        }

        [Fact]
        public void AutoBoxesLockTheirSlidersAndTheLedBoxFollowsItsSlider()
        {
            string[] report = AppRun.Start(dir, SwitchAutoAndLed);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            // Auto: the slider shows the default and is locked, nothing is pushed to the camera;
            // manual: the slider's value goes to the camera.
            Assert.Contains("wb auto: flag 1 slider 4600 enabled False camera 3000", report);
            Assert.Contains("wb manual: flag 2 slider 4600 enabled True camera 4600", report);
            // Exposure: the slider mirrors the camera either way and is usable only in manual.
            Assert.Contains("exposure auto: flag 1 slider -9 enabled False", report);
            Assert.Contains("exposure manual: flag 2 slider -9 enabled True camera -9", report);
            // LED: the range minimum is off; ticking the box from off turns the light full on.
            Assert.Contains("led 0: box False camera 0", report);
            Assert.Contains("led box on: camera 100", report);
            Assert.Contains("led box off: camera 0", report);
            Assert.Contains("led 30: box True camera 30", report);
        }

        static void SwitchAutoAndLed(MainForm form, List<string> report)
        {
            WithCamera(form, (cam, vp) =>
            {
                SetStateA(vp);
                vp.CkWb.Checked = true;
                report.Add(string.Format("wb auto: flag {0} slider {1} enabled {2} camera {3}", cam.WhiteBalance.Flag, vp.TeWb.Value, vp.TeWb.Enabled, cam.WhiteBalance.Val));
                vp.CkWb.Checked = false;
                report.Add(string.Format("wb manual: flag {0} slider {1} enabled {2} camera {3}", cam.WhiteBalance.Flag, vp.TeWb.Value, vp.TeWb.Enabled, cam.WhiteBalance.Val));

                vp.CkExposure.Checked = true;
                report.Add(string.Format("exposure auto: flag {0} slider {1} enabled {2}", cam.Exposure.Flag, vp.TeExposure.Value, vp.TeExposure.Enabled));
                vp.CkExposure.Checked = false;
                report.Add(string.Format("exposure manual: flag {0} slider {1} enabled {2} camera {3}", cam.Exposure.Flag, vp.TeExposure.Value, vp.TeExposure.Enabled, cam.Exposure.Val));

                vp.TeLed.Value = vp.TeLed.Min;
                report.Add(string.Format("led 0: box {0} camera {1}", vp.CkLed.Checked, cam.LedValue.Val));
                vp.CkLed.Checked = true;
                report.Add("led box on: camera " + cam.LedValue.Val);
                vp.CkLed.Checked = false;
                report.Add("led box off: camera " + cam.LedValue.Val);
                vp.TeLed.Value = 30;
                report.Add(string.Format("led 30: box {0} camera {1}", vp.CkLed.Checked, cam.LedValue.Val));
            });
        }

        // ---- G3/4K modes, metering, user areas, one-shot exposure and white balance ----

        [Fact]
        public void ACameraWithoutG3FirmwareGetsNoG3Controls()
        {
            string[] report = AppRun.Start(dir, G3Controls);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("g3 False: modes False wb range False one-shot False/False user areas False/False", report);
        }

        static void G3Controls(MainForm form, List<string> report)
        {
            VideoParam vp = AppRun.Get<VideoParam>(form, "videoParam");
            report.Add(string.Format("g3 {0}: modes {1} wb range {2} one-shot {3}/{4} user areas {5}/{6}",
                AppRun.Get<bool>(form, "IsG3_FW"), AppRun.Get<Control>(form, "G3_fw_mode_GBox").Visible,
                AppRun.Get<Control>(form, "G3_WBfanWeiBox").Visible, vp.btOneExp.Visible, vp.btOneWB.Visible,
                vp.btUserExp.Visible, vp.btUserWB.Visible));
        }

        [Fact]
        public void OneShotExposureAndWhiteBalanceLeaveTheCameraOnTheMeasuredManualValue()
        {
            string[] report = AppRun.Start(dir, OneShot);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            // Both end in manual with their auto box cleared, the user areas off and the button up.
            Assert.Contains("exposure: flag 2 auto box False slider enabled True button False user E_None_Exp", report);
            Assert.Contains("white balance: flag 2 auto box False button False user E_None_WB", report);
        }

        static void OneShot(MainForm form, List<string> report)
        {
            WithCamera(form, (cam, vp) =>
            {
                vp.CkExposure.Checked = true;
                vp.CkWb.Checked = true;
                cam.UserExp_Mode = UserExp_Mode.E_User_Exp;
                AppRun.Call(form, "btOneExp_Click", vp.btOneExp, EventArgs.Empty);
                report.Add(string.Format("exposure: flag {0} auto box {1} slider enabled {2} button {3} user {4}",
                    cam.Exposure.Flag, vp.CkExposure.Checked, vp.TeExposure.Enabled, vp.btOneExp.Selected, cam.UserExp_Mode));
                cam.UserWB_Mode = UserWB_Mode.E_User_WB;
                AppRun.Call(form, "btOneWB_Click", vp.btOneWB, EventArgs.Empty);
                report.Add(string.Format("white balance: flag {0} auto box {1} button {2} user {3}",
                    cam.WhiteBalance.Flag, vp.CkWb.Checked, vp.btOneWB.Selected, cam.UserWB_Mode));
            });
        }

        // ---- defaults, one value back to its default, saved on close ----

        [Fact]
        public void DefaultsAskFirstAndALabelResetsItsOwnValue()
        {
            string[] report = AppRun.Start(dir, RestoreDefaults);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            string labelled = StateA.Replace("brightness 20", "brightness 0");
            Assert.Contains("label: " + labelled, report);
            Assert.Equal(2, report.Count(r => r == "message: Restore the default camera settings?"));
            Assert.Contains("no: " + labelled, report);
            Assert.Contains("yes: brightness 0 contrast 50 saturation 64 sharpness 50 gamma 100 backlight 1 powerline 1 wb 4600/1 exposure -6/1 boxes True/True", report);
        }

        static void RestoreDefaults(MainForm form, List<string> report)
        {
            WithCamera(form, (cam, vp) =>
            {
                SetStateA(vp);
                AppRun.Call(form, "videoParam_lbteBrightness_Click", vp.lbteBrightness, EventArgs.Empty);
                report.Add("label: " + Describe(cam));

                Answer(report, "No");
                AppRun.Call(form, "defaultvideoparma_Click", vp.btDefaultVideoParma, EventArgs.Empty);
                report.Add("no: " + Describe(cam));
                Answer(report, "Yes");
                AppRun.Call(form, "defaultvideoparma_Click", vp.btDefaultVideoParma, EventArgs.Empty);
                report.Add("yes: " + Describe(cam) + " boxes " + vp.CkWb.Checked + "/" + vp.CkExposure.Checked);
            });
        }

        [Fact]
        public void ClosingSavesTheSettingsUnderTheKeysTheStartReadsOnlyWhenAsked()
        {
            string[] report = AppRun.Start(dir, SaveOnClose);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            // 99999 is what the program's ini reader gives for a key that is not there.
            Assert.Contains("not asked: IsSaveVideoParam=False Brightness=99999 WhiteBalance=99999 Exposure=99999", report);
            // As RefreshPropSetting and StartPreview read them back: "True" for the boxes, numbers
            // for the values; the camera has no serial, so no VIDPID (the restore needs the same).
            Assert.Contains("asked: IsSaveVideoParam=True VIDPID=99999 Brightness=20 Contrast=80 Saturation=30 Sharpness=70 Gamma=250 "
                + "Powerline=2 BacklightCompensation=2 autoWhiteBalance=False WhiteBalance=3000 autoExposure=False Exposure=-9", report);
        }

        static void SaveOnClose(MainForm form, List<string> report)
        {
            WithCamera(form, (cam, vp) =>
            {
                SetStateA(vp);
                vp.CkSaveVideoParam.Checked = false;
                AppRun.Call(form, "CloseFormSaveVideoParameters");
                report.Add("not asked: " + Saved("IsSaveVideoParam", "Brightness", "WhiteBalance", "Exposure"));
                vp.CkSaveVideoParam.Checked = true;
                AppRun.Call(form, "CloseFormSaveVideoParameters");
                report.Add("asked: " + Saved("IsSaveVideoParam", "VIDPID", "Brightness", "Contrast", "Saturation", "Sharpness", "Gamma",
                    "Powerline", "BacklightCompensation", "autoWhiteBalance", "WhiteBalance", "autoExposure", "Exposure"));
            });
        }

        static string Saved(params string[] keys)
        {
            string ini = AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\GXCapture.ini";
            return string.Join(" ", keys.Select(k => k + "=" + oLang.oReadStringFromIni("VideoParam", k, ini)));
        }

        // ---- parameter file ----

        [Fact]
        public void TheFileMenuExportsTheSettingsAndImportsThemOnlyForTheSameCamera()
        {
            string[] report = AppRun.Start(dir, ExportImport);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("exported: " + StateA, report);
            Assert.Contains("changed: brightness -30 contrast 10 saturation 40 sharpness 20 gamma 400 backlight 0 powerline 1 wb 5000/1 exposure -3/1", report);
            Assert.Contains("imported: " + StateA.Replace("powerline 2", "powerline 1"), report);   // the file has no powerline
            Assert.Contains("message: This settings file belongs to a different camera.", report);
            Assert.Contains("other camera: brightness -30", report);
        }

        static void ExportImport(MainForm form, List<string> report)
        {
            WithCamera(form, (cam, vp) =>
            {
                string file = Path.Combine(Environment.CurrentDirectory, "camera.ini");
                SetStateA(vp);
                ChooseFile(file);
                AppRun.Get<ToolStripMenuItem>(form, "btoutputVideoParam").PerformClick();
                report.Add("exported: " + Describe(cam));

                vp.TeBrightness.Value = -30;
                vp.TeContrast.Value = 10;
                vp.TeSaturation.Value = 40;
                vp.TeSharpeness.Value = 20;
                vp.TeGamma.Value = 400;
                vp.TeBacklightComp.Value = 0;
                vp.CbPowerline.SelectedIndex = 0;
                vp.TeWb.Value = 5000;
                vp.CkWb.Checked = true;
                vp.TeExposure.Value = -3;
                vp.CkExposure.Checked = true;
                report.Add("changed: " + Describe(cam));
                ChooseFile(file);
                AppRun.Get<ToolStripMenuItem>(form, "btInputVideoParam").PerformClick();
                report.Add("imported: " + Describe(cam));

                oLang.WritePrivateProfileString("VideoParam", "VIDPID", "another camera", file);
                vp.TeBrightness.Value = -30;
                ChooseFile(file);
                Answer(report, "OK");
                AppRun.Get<ToolStripMenuItem>(form, "btInputVideoParam").PerformClick();
                report.Add("other camera: brightness " + cam.Brightness.Val);
            });
        }

        // ---- colour curves ----

        [Fact]
        public void TheColourCurveSliderSetsTheInputWhiteOfThePreview()
        {
            string[] report = AppRun.Start(dir, ColourCurve);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("input white: 153", report);     // 255 - 2.55 * 40
        }

        static void ColourCurve(MainForm form, List<string> report)
        {
            WithCamera(form, (cam, vp) =>
            {
                VideoAdj adj = AppRun.Get<VideoAdj>(form, "videoAdj");
                cam.KoWnd.OnCalcResult += (s, e) => report.Add("input white: " + e.result);
                adj.TzColorCurves.Value = 40;
                AppRun.Call(form, "TzColorCurves_ValueChaned", adj.TzColorCurves, EventArgs.Empty);
            });
        }

        // ---- the WiFi camera ----

        [Fact]
        public void TheWirelessBoxListsTheWiFiCameraWhoseServiceTakesTheLedAndParameters()
        {
            // The camera's service stand-in on this machine, and the setting that points the program at it.
            File.WriteAllText(Path.Combine(MadeDocuments(Path.Combine("setting", "app")), "GXCapture.ini"), "[AdsetForm]\r\nWiFiCamAddress=127.0.0.1:18196\r\n");
            string service = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "WiFiCamera", "WiFiCamera.exe");
            string[] report;
            using (Process camera = Process.Start(new ProcessStartInfo("mono", "\"" + service + "\" 127.0.0.1:18196") { UseShellExecute = false }))
            {
                try
                {
                    report = AppRun.Start(dir, WiFiCamera);
                }
                finally
                {
                    camera.Kill();
                }
            }

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("listed: WiFiCamera", report);
            Assert.Contains("led: slider 3 camera 3, camera 1 slider 1", report);
            Assert.Contains("gamma: 250", report);
            Assert.Contains("gamma then: 120", report);
            Assert.Contains("after untick: 0 False", report);
            Assert.Contains("unregistrable: 0 True", report);
        }

        static void WiFiCamera(MainForm form, List<string> report)
        {
            FrameClass frame = AppRun.Get<FrameClass>(form, "frame");
            VideoAdj adj = AppRun.Get<VideoAdj>(form, "videoAdj");
            adj.CkWireless.CheckedChanged += Handler(form, "ckWireless_CheckedChanged");
            adj.CkWireless.Checked = true;
            CamUi wifi = frame.listCams.Cast<CamUi>().FirstOrDefault(c => c.IsDevice("wireless", "cam"));
            report.Add("listed: " + wifi?.SpecifiedName);

            // Past the serial gate the selected camera is previewed; the camera's answer brings up the LED controls.
            frame.SelectedCam = wifi;
            wifi.OpenStatus = OpenStatus.Open;
            AppRun.Call(form, "StartPreview", wifi);
            VideoParam vp = AppRun.Get<VideoParam>(form, "videoParam");
            vp.TeLed.Value = 3;
            string led = Led("led");
            Led("led,1");       // the light changed at the camera
            AppRun.Pump(2500);
            report.Add("led: slider 3 camera " + led + ", camera 1 slider " + vp.TeLed.Value);

            AppRun.Call(form, "WifiCameraSetVideoParam", hwVideoParaCmd.HW_VPCMD_GAMMA, 250);
            AppRun.Call(form, "WifiCamreaGetVideoPaam");
            report.Add("gamma: " + AppRun.Get<MainForm.hwVideoParam[]>(form, "wifiCameraVideoParm")[0].Gamma);
            // Each reply is closed, so the calls after the second one still reach the service.
            AppRun.Call(form, "WifiCameraSetVideoParam", hwVideoParaCmd.HW_VPCMD_GAMMA, 120);
            AppRun.Call(form, "WifiCamreaGetVideoPaam");
            report.Add("gamma then: " + AppRun.Get<MainForm.hwVideoParam[]>(form, "wifiCameraVideoParm")[0].Gamma);
            wifi.OpenStatus = OpenStatus.Close;

            // Unticking unregisters the filter; the list drops the camera.
            adj.CkWireless.Checked = false;
            report.Add("after untick: " + frame.listCams.Cast<CamUi>().Count(c => c.IsDevice("wireless", "cam")) + " " + frame.IsWiFi);

            // A filter that regsvr32 can't register (its module is missing here): the tick ends.
            string module = Path.Combine(Application.StartupPath, "WirelessCam.dll");
            File.Move(module, module + ".away");
            try
            {
                adj.CkWireless.Checked = true;
            }
            finally
            {
                File.Move(module + ".away", module);
            }
            report.Add("unregistrable: " + frame.listCams.Cast<CamUi>().Count(c => c.IsDevice("wireless", "cam")) + " " + frame.IsWiFi);
        }

        /// <summary>Sends a command to the camera's LED service; "led" returns its answer.</summary>
        static string Led(string command)
        {
            using (UdpClient udp = new UdpClient())
            {
                IPEndPoint camera = new IPEndPoint(IPAddress.Loopback, 18196);
                udp.Client.ReceiveTimeout = 3000;
                udp.Send(Encoding.ASCII.GetBytes(command), command.Length, camera);
                return command == "led" ? Encoding.ASCII.GetString(udp.Receive(ref camera)) : null;
            }
        }

        // ---- helpers (inside the program's domain) ----

        /// <summary>
        /// Runs act with the stand-in camera opened and previewing, as a camera past the serial
        /// gate is, and the panel set up for it; then closes the camera as the program's end would.
        /// The stand-in library lives on in the test process from one start to the next, so the
        /// camera is first put back to its own defaults, as it is when plugged in.
        /// </summary>
        static void WithCamera(MainForm form, Action<CamUi, VideoParam> act)
        {
            CamUi cam = AppRun.Get<FrameClass>(form, "frame").SelectedCam;
            cam.OpenStatus = OpenStatus.Open;
            try
            {
                foreach (oUvc.DeviceProperty p in new[] { cam.Brightness, cam.Contrast, cam.Hue, cam.Saturation, cam.Sharpness, cam.Gamma,
                    cam.WhiteBalance, cam.BacklightCompensation, cam.Gain, cam.Powerline, cam.LedValue, cam.Exposure })
                {
                    p.Flag = 2;
                    p.Val = p.DefalutVal;
                }
                cam.WhiteBalance.Flag = cam.Exposure.Flag = 1;
                AppRun.Call(form, "StartPreview", cam);
                act(cam, Panel(form, cam));
            }
            finally
            {
                cam.OpenStatus = OpenStatus.Close;
            }
        }

        /// <summary>
        /// The parameter panel as RefreshPropSetting sets it up past its serial gate (StartPreview
        /// does the exposure and LED parts): each control takes the camera's range and value and
        /// the handler RefreshPropSetting attaches.
        /// </summary>
        static VideoParam Panel(MainForm form, CamUi cam)
        {
            VideoParam vp = AppRun.Get<VideoParam>(form, "videoParam");
            Slider(form, vp.TeBrightness, cam.Brightness, "TeBrightness_ValueChaned");
            Slider(form, vp.TeContrast, cam.Contrast, "TeContrast_ValueChaned");
            Slider(form, vp.TeSaturation, cam.Saturation, "TeSaturation_ValueChaned");
            Slider(form, vp.TeSharpeness, cam.Sharpness, "TeSharpeness_ValueChaned");
            Slider(form, vp.TeGamma, cam.Gamma, "TeGamma_ValueChaned");
            Slider(form, vp.TeBacklightComp, cam.BacklightCompensation, "TeBacklightComp_ValueChaned");
            Slider(form, vp.TeWb, cam.WhiteBalance, "TeWb_ValueChaned");
            vp.CkWb.Checked = cam.WhiteBalance.Flag == 1;
            vp.TeWb.Enabled = !vp.CkWb.Checked;
            vp.CkWb.CheckedChanged += Handler(form, "CkWb_CheckedChanged");
            vp.CbPowerline.SelectedIndex = cam.Powerline.Val == 1 ? 0 : 1;
            vp.CbPowerline.SelectedIndexChanged += Handler(form, "CbPowerline_SelectedIndexChanged");
            return vp;
        }

        static void Slider(MainForm form, TrackEditBarEx bar, oUvc.DeviceProperty property, string handler)
        {
            bar.Max = property.Max;
            bar.Min = property.Min;
            bar.Value = property.Val;
            bar.TrackValueChaned += Handler(form, handler);
        }

        static EventHandler Handler(MainForm form, string name)
        {
            MethodInfo m = typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, m);
        }

        static string Describe(CamUi cam)
        {
            return string.Format("brightness {0} contrast {1} saturation {2} sharpness {3} gamma {4} backlight {5} powerline {6} wb {7}/{8} exposure {9}/{10}",
                cam.Brightness.Val, cam.Contrast.Val, cam.Saturation.Val, cam.Sharpness.Val, cam.Gamma.Val, cam.BacklightCompensation.Val,
                cam.Powerline.Val, cam.WhiteBalance.Val, cam.WhiteBalance.Flag, cam.Exposure.Val, cam.Exposure.Flag);
        }

        /// <summary>Acts on the next window of the given kind that the program shows (the start's answering has ended).</summary>
        static void OnNext(Func<Form, bool> kind, Action<Form> act)
        {
            EventHandler idle = null;
            idle = delegate
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Visible && kind(o));
                if (f == null) return;
                Application.Idle -= idle;
                act(f);
            };
            Application.Idle += idle;
        }

        /// <summary>Answers the next message box with the named button, recording its text.</summary>
        static void Answer(List<string> report, string button)
        {
            OnNext(f => f is MsgBox, box =>
            {
                report.Add("message: " + string.Join(" ", box.Controls.OfType<Label>().Select(l => l.Text)));
                box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
            });
        }

        /// <summary>Types the path into the next file dialog's name box and presses its Open/Save button.</summary>
        static void ChooseFile(string path)
        {
            OnNext(f => f.GetType().Name == "DialogForm", dialog =>
            {
                Label name = dialog.Controls.OfType<Label>().First(l => l.Text == "File name:");
                ComboBox box = dialog.Controls.OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top - name.Top)).First();
                box.Text = path;
                ((Button)dialog.AcceptButton).PerformClick();
            });
        }
    }
}
