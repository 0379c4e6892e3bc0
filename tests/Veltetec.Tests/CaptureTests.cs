/*
 * Runs MainForm through AppRun.Start with a scenario method that gets the form and a report list,
 * then asserts on the report lines and on files in the work folder. Each scenario reaches the
 * form's private fields and handlers by name through AppRun.Get and AppRun.Call, and pumps
 * messages with AppRun.Pump so timers and hot-plug checks can run. Most scenarios first call
 * BehindTheGate, which starts message answering, marks the selected camera open, points its
 * folders at the frame's save paths, starts the preview and wires the snapshot and record strips.
 * AnswerMessages uses one static timer that clicks through message boxes and writes each box's
 * text into the report. Every test checks that no "error" line was recorded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Veltetec.oComponent;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>
    /// The preview page's camera jobs and the capture jobs through MainForm's own
    /// handlers. The stand-in camera has no vendor serial, so the start's serial gate closes it
    /// (message 79) and leaves the video panels unwired; the tests begin behind that gate.
    /// </summary>
    public class CaptureTests : WorkFolder
    {
        /// <summary>
        /// The report line AnswerMessages writes for the serial-gate box; tests compare against it
        /// or count it to see how often the serial check ran.
        /// </summary>
        const string Gate = "message: This camera is not supported by this software.";

        // ---- inside the program's domain ----

        static FrameClass Frame(MainForm form)
        {
            // The form's "frame" field holds the selected camera, the resolution lock and the
            // picture and video save paths that the scenarios read and change.
            return AppRun.Get<FrameClass>(form, "frame");
        }

        /// <summary>
        /// What RefreshPropSetting does past the serial gate for a camera that passes it: the
        /// selected camera stays open with its snapshot and recording folders, and previews.
        /// </summary>
        static CamUi BehindTheGate(MainForm form, List<string> report)
        {
            // Answering starts first, so the gate's box and any later box are clicked away while
            // the preview starts and do not hold up the pump.
            AnswerMessages(report);
            FrameClass frame = Frame(form);
            CamUi cam = frame.SelectedCam;
            // The camera is marked open by hand so that StartPreview treats it as a camera that is
            // already open.
            cam.OpenStatus = OpenStatus.Open;
            // The stand-in camera keeps its resolutions from one program start to the next.
            cam.PreviewRes = cam.SnapRes = "1280×720";
            // Snapshots and recordings go to the frame's picture and video save paths, which the
            // Fact methods then list.
            cam.SnapDir = frame.PictureSavePath;
            cam.RecordFileDir = frame.VideoSavePath;
            AppRun.Call(form, "StartPreview", cam);
            // Past the gate RefreshPropSetting joins the snapshot and record strips to their handlers.
            oTool.TheLowerToolbar.LowerToolbar bar = AppRun.Get<oTool.TheLowerToolbar.LowerToolbar>(form, "theLowerToolbar");
            // CreateDelegate binds by name to the form's instance method and throws if no method
            // with an EventHandler signature has that name. Each call adds one more subscription,
            // so a scenario calls BehindTheGate only once.
            bar.ScanOcr.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "scanOcr_SelectedIndexChanged");
            bar.Record.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "record_SelectedIndexChanged");
            return cam;
        }

        /// <summary>
        /// Shared by all scenarios that run in the same process; once it exists, later
        /// AnswerMessages calls return at once, so the ThreadException handler is added only once.
        /// </summary>
        static Timer answering;

        /// <summary>
        /// Message boxes opened by the check are answered (first button) and recorded, as at the
        /// start; errors inside message handlers are recorded.
        /// </summary>
        static void AnswerMessages(List<string> report)
        {
            if (answering != null) return;
            // Exceptions raised inside UI event handlers become "error: " lines, which every Fact
            // checks are absent.
            Application.ThreadException += (sender, e) => report.Add("error: " + e.Exception);
            // The timer ticks only while messages are pumped, and that includes a modal box's own
            // loop, so a box that blocks a handler call is still answered.
            answering = new Timer { Interval = 100 };
            answering.Tick += delegate
            {
                // ToArray takes a snapshot first because clicking a button closes the box, which
                // changes Application.OpenForms during the loop.
                foreach (MsgBox box in Application.OpenForms.OfType<MsgBox>().Where(f => f.Visible).ToArray())
                {
                    // All label texts are joined with single spaces after "message: ", which gives
                    // lines such as the Gate constant.
                    report.Add("message: " + string.Join(" ", box.Controls.OfType<Label>().Select(c => c.Text)));
                    // The leftmost button counts as the first. First throws if a box has no
                    // buttons, and under the ThreadException handler that throw would show up as
                    // an error line.
                    box.Controls.OfType<Button>().OrderBy(b => b.Left).First().PerformClick();
                }
            };
            answering.Start();
        }

        /// <summary>
        /// Fetches the menu item field by name and runs its Click handlers through PerformClick,
        /// just as a user click would.
        /// </summary>
        static void Click(MainForm form, string menuItem)
        {
            AppRun.Get<ToolStripMenuItem>(form, menuItem).PerformClick();
        }

        static string Listed(MainForm form)
        {
            // Only the sorted extensions are kept, joined with commas. Three JPG items give
            // ".jpg,.jpg,.jpg", and an empty list gives an empty string.
            ListView list = AppRun.Get<ListViewEx>(form, "lvDoc");
            return string.Join(",", list.Items.Cast<ListViewItem>().Select(i => Path.GetExtension(i.Text)).OrderBy(t => t));
        }

        /// <summary>
        /// Sets the selection in code, then calls the named handler directly with the box as
        /// sender, so the step does not depend on the box's event being wired.
        /// </summary>
        static void Select(ComboBox box, string item, MainForm form, string handler)
        {
            box.SelectedItem = item;
            AppRun.Call(form, handler, box, EventArgs.Empty);
        }

        // ---- camera and preview ----

        [Fact]
        public void SwitchingCameraOffersOnlySupportedCamerasAndChecksTheSerialAgain()
        {
            // The camera environment variable is set to "2". The report should list only USB
            // Camera, show the gate twice, and show the camera closed with its rotation back at 0.
            string[] report = AppRun.Start(dir, SwitchCamera, "VELTETEC_CAMERAS", "2");

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("cameras: USB Camera", report);
            // Exactly two gate messages: one at the program start and one when the selection
            // change runs the serial check again.
            Assert.Equal(2, report.Count(r => r == Gate));
            Assert.Contains("after: USB Camera Close rotate 0", report);
        }

        static void SwitchCamera(MainForm form, List<string> report)
        {
            AnswerMessages(report);
            ComboBox cameras = AppRun.Get<ComboBoxEx>(form, "cbVideoDevice");
            report.Add("cameras: " + string.Join(",", cameras.Items.Cast<CamUi>().Select(c => c.SpecifiedName)));
            // The rotation is set to 90 before the switch, so the "after" line shows whether
            // switching sets it back to 0.
            AppRun.Get<oTool.TheLowerToolbar.LowerToolbar>(form, "theLowerToolbar").TeRotate.Value = 90;
            AppRun.Call(form, "cbUvcEnum_SelectionChangeCommitted", cameras, EventArgs.Empty);
            // The 300 ms pump lets the timer answer the gate's box and lets the switch finish
            // before the camera's state is read.
            AppRun.Pump(300);
            CamUi cam = Frame(form).SelectedCam;
            report.Add("after: " + cam.SpecifiedName + " " + cam.OpenStatus + " rotate " + AppRun.Get<oTool.TheLowerToolbar.LowerToolbar>(form, "theLowerToolbar").TeRotate.Value);
        }

        [Fact]
        public void PausingHoldsThePreviewAtThePreviewSizeAndPreviewResumesIt()
        {
            string[] report = AppRun.Start(dir, PausePreview);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("paused: Pausing snap 1280×720", report);
            Assert.Contains("resumed: Previewing", report);
        }

        static void PausePreview(MainForm form, List<string> report)
        {
            CamUi cam = BehindTheGate(form, report);
            // The snapshot size is set larger than the 1280×720 preview before pausing; the
            // expected "paused" line shows the snapshot size brought back to the preview size.
            cam.SnapRes = "1920×1080";
            Click(form, "acquire_");
            report.Add("paused: " + cam.VideoStatus + " snap " + cam.SnapRes);
            Click(form, "acquire_Preview");
            report.Add("resumed: " + cam.VideoStatus);
        }

        [Fact]
        public void ResolutionAndFileTypeChoicesGoToTheCameraAndPdfSnapshotsToThePdfFolder()
        {
            string[] report = AppRun.Start(dir, ResolutionAndType);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("preview: 1920×1080 Previewing", report);
            Assert.Contains("locked snap: 1600×1200 preview 1600×1200", report);
            Assert.Contains("message: The resolution is unlocked. Preview and snapshot resolutions can now differ.", report);
            Assert.Contains("type: .pdf", report);
            // A PDF snapshot must be the only PDF in the pdf folder and must leave the picture
            // folder empty.
            Assert.Single(Directory.GetFiles(Documents("pdf"), "*.pdf"));
            Assert.Empty(Directory.GetFiles(Documents("picture")));
        }

        static void ResolutionAndType(MainForm form, List<string> report)
        {
            CamUi cam = BehindTheGate(form, report);
            oTool.VideoAdj adj = AppRun.Get<oTool.VideoAdj>(form, "videoAdj");
            Select(adj.CbPreviewRes, "1920×1080", form, "CbPreviewRes_SelectedIndexChanged");
            report.Add("preview: " + cam.PreviewRes + " " + cam.VideoStatus);
            // With the lock on, a snapshot resolution the preview list has is taken by the preview too.
            if (!Frame(form).IsResLock) AppRun.Call(form, "btRsLock_Click", null, EventArgs.Empty);
            Select(adj.CbSnapRes, "1600×1200", form, "CbSnapRes_SelectedIndexChanged");
            report.Add("locked snap: " + cam.SnapRes + " preview " + cam.PreviewRes);
            // The second toggle turns the lock off and raises the unlock message that the Fact
            // expects in the report.
            AppRun.Call(form, "btRsLock_Click", null, EventArgs.Empty);
            // The pump gives the answering timer time to click away the unlock message before the
            // file type changes.
            AppRun.Pump(300);
            Select(adj.CbSnapFileType, ".pdf", form, "CbSnapFileType_SelectedIndexChanged");
            report.Add("type: " + cam.SnapFileType);
            Click(form, "acquire_capture");
            // One second of pumping lets the capture write its PDF before the type is set back to
            // .jpg.
            AppRun.Pump(1000);
            Select(adj.CbSnapFileType, ".jpg", form, "CbSnapFileType_SelectedIndexChanged");
        }

        [Fact]
        public void AWordReportOfAPdfSnapshotHoldsItsPictureAndLeavesNoCopyBehind()
        {
            string[] report = AppRun.Start(dir, PdfWordReport);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            // The RTF control words \pict\jpegblip in report.doc show that a JPEG picture is
            // embedded in the Word report.
            Assert.Contains(@"\pict\jpegblip", File.ReadAllText(Path.Combine(dir, "report.doc")));
            // The JPG that Word was given in place of the PDF is gone.
            string jpg = Path.GetFileNameWithoutExtension(Directory.GetFiles(Documents("picture"), "*.pdf").Single()) + ".jpg";
            Assert.False(File.Exists(Path.Combine(dir, jpg)));
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), jpg)));
        }

        static void PdfWordReport(MainForm form, List<string> report)
        {
            BehindTheGate(form, report);
            oTool.VideoAdj adj = AppRun.Get<oTool.VideoAdj>(form, "videoAdj");
            Select(adj.CbSnapFileType, ".pdf", form, "CbSnapFileType_SelectedIndexChanged");
            // The Word button click goes through AppJobTests.Windows.Run with the report and the
            // path of report.doc under the current directory.
            AppJobTests.Windows.Run(report, () => AppRun.Get<ToolStripMenuItem>(form, "btWord").PerformClick(), Path.Combine(Environment.CurrentDirectory, "report.doc"));
            Select(adj.CbSnapFileType, ".jpg", form, "CbSnapFileType_SelectedIndexChanged");
        }

        [Fact]
        public void PluggingTheCameraInAndOutRefreshesTheCameraList()
        {
            // The program starts with the camera variable at "0", so the first list read is empty.
            string[] report = AppRun.Start(dir, HotPlug, "VELTETEC_CAMERAS", "0");

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            // Only camera and message lines are compared, in order: empty list, gate on plug-in,
            // USB Camera listed, empty list again after unplugging.
            Assert.Equal(new[] { "cameras: ", Gate, "cameras: USB Camera", "cameras: " }, report.Where(r => r.StartsWith("cameras") || r.StartsWith("message")));
            // Unplugged in full screen: the full-screen window closes.
            Assert.Contains("full screen shown False", report);
        }

        static void HotPlug(MainForm form, List<string> report)
        {
            AnswerMessages(report);
            ComboBox cameras = AppRun.Get<ComboBoxEx>(form, "cbVideoDevice");
            CamUi cam = null;
            // "" reads the list as it is, "1" plugs the camera in, and "0" unplugs it again after
            // the camera is set up and full screen is opened.
            foreach (string plugged in new[] { "", "1", "0" })
            {
                // The camera setup and full screen happen only on the last pass, while the camera
                // is still plugged in; that pass also sets cam for the final check.
                if (plugged == "0") { cam = BehindTheGate(form, report); Click(form, "view_fullscreen"); }
                if (plugged != "") Environment.SetEnvironmentVariable("VELTETEC_CAMERAS", plugged);
                // The first pass changes nothing, so it does not pump. Later passes pump 1.5 s so
                // the program notices the changed variable and refreshes the list.
                AppRun.Pump(plugged == "" ? 0 : 1500);
                report.Add("cameras: " + string.Join(",", cameras.Items.Cast<CamUi>().Select(c => c.SpecifiedName)));
            }
            report.Add("full screen shown " + cam.FullScreenForm.Visible);
        }

        [Fact]
        public void UnpluggingSavesTheCameraSettingsAndPluggingInChecksTheSerialAgain()
        {
            string[] report = AppRun.Start(dir, Replug, "VELTETEC_CAMERAS", "1");

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            // The start's gate, then the same gate again when the camera comes back.
            Assert.Equal(new[] { Gate, "unplugged: saved True", Gate }, report.Where(r => r.StartsWith("unplugged") || r.StartsWith("message")));
        }

        static void Replug(MainForm form, List<string> report)
        {
            AnswerMessages(report);
            // The settings file is the product-named .ini under SettingIniFilePath\setting\app.
            // The check only looks for a [DefaultCam] section written when the camera is
            // unplugged.
            string ini = AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + Frame(form).AppProductName + ".ini";
            Environment.SetEnvironmentVariable("VELTETEC_CAMERAS", "0");
            AppRun.Pump(1500);
            report.Add("unplugged: saved " + File.ReadAllText(ini).Contains("[DefaultCam]"));
            Environment.SetEnvironmentVariable("VELTETEC_CAMERAS", "1");
            // Plugging the camera back in and pumping should produce the second gate message that
            // the Fact expects.
            AppRun.Pump(1500);
        }

        [Fact]
        public void FullScreenMovesTheVideoToItsOwnWindowAndQuittingBringsItBack()
        {
            string[] report = AppRun.Start(dir, FullScreen);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("full: FullScreen in FullScreenForm shown True", report);
            Assert.Contains("quit: Normal back True shown False", report);
        }

        static void FullScreen(MainForm form, List<string> report)
        {
            CamUi cam = BehindTheGate(form, report);
            FrameClass frame = Frame(form);
            Click(form, "view_fullscreen");
            AppRun.Pump(200);
            // The parent's type name shows that the shared openCams control has moved into the
            // full-screen window.
            report.Add("full: " + cam.ScreenMode + " in " + frame.openCams.Parent.GetType().Name + " shown " + cam.FullScreenForm.Visible);
            // The quit handler is called directly with a null sender, as the right-click menu's
            // full-screen quit would call it.
            AppRun.Call(form, "mnRightFullScreenQuit_Click", null, EventArgs.Empty);
            AppRun.Pump(200);
            // Being back means openCams is parented to Panel1 of the spEx3 split container again.
            bool back = frame.openCams.Parent == AppRun.Get<SplitContainer>(form, "spEx3").Panel1;
            report.Add("quit: " + cam.ScreenMode + " back " + back + " shown " + cam.FullScreenForm.Visible);
        }

        [Fact]
        public void ZoomRotateAndMirrorChangeTheLiveVideo()
        {
            string[] report = AppRun.Start(dir, ZoomRotateMirror);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("zoom: +1", report);
            // Turning right by 90° three times wraps from 180° to -90°; the video is rebuilt turned.
            Assert.Equal(new[] { "rotate: 90 720×1280 Previewing", "rotate: 180 1280×720 Previewing", "rotate: -90 720×1280 Previewing" },
                report.Where(r => r.StartsWith("rotate")));
            Assert.Contains("mirror: Previewing", report);
        }

        static void ZoomRotateMirror(MainForm form, List<string> report)
        {
            CamUi cam = BehindTheGate(form, report);
            oTool.TheLowerToolbar.LowerToolbar bar = AppRun.Get<oTool.TheLowerToolbar.LowerToolbar>(form, "theLowerToolbar");
            // Past the serial gate RefreshPropSetting joins the zoom and turn strips: each menu click runs its step once.
            bar.ZoomControl.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "ZoomControl_SelectedIndexChanged");
            bar.Flip.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "Flit_SelectedIndexChanged");
            // Reads the zoom rate before and after one zoom-in click. The "+0;-0" format prints 1
            // as "+1" and -1 as "-1", and zero takes the first section as "+0".
            int zoom = cam.GetZoomRateToKodraw;
            Click(form, "view_zoomin");
            report.Add("zoom: " + (cam.GetZoomRateToKodraw - zoom).ToString("+0;-0"));
            for (int i = 0; i < 3; i++)
            {
                Click(form, "view_clockwise");
                // The rotation handler is called directly after each clockwise click, so the
                // rebuilt video and its render size can be read right away.
                AppRun.Call(form, "teRotate_ValueChaned", bar.TeRotate, EventArgs.Empty);
                // A quarter turn swaps the render size's sides: 1280×720 turns to 720×1280 at 90°
                // and -90° and stays 1280×720 at 180°.
                Size size = cam.PreviewSourceRenderSize;
                report.Add("rotate: " + bar.TeRotate.Value + " " + size.Width + "×" + size.Height + " " + cam.VideoStatus);
            }
            // Mirror index 0 is chosen and its handler run; the video must still be previewing
            // afterwards.
            bar.FitMirror.SelectedIndex = 0;
            AppRun.Call(form, "FitMirrow_SelectedIndexChanged", bar.FitMirror, EventArgs.Empty);
            report.Add("mirror: " + cam.VideoStatus);
            // The rotation goes back to 0 through the same handler, which rebuilds the video
            // unturned.
            bar.TeRotate.Value = 0;
            AppRun.Call(form, "teRotate_ValueChaned", bar.TeRotate, EventArgs.Empty);
        }

        // ---- capture ----

        [Fact]
        public void SnapshotSavesAPictureInThePictureFolderAndListsIt()
        {
            string[] report = AppRun.Start(dir, Snapshot);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("listed: .jpg", report);
            // Exactly one JPG in the picture folder, matching the single ".jpg" item in the
            // document list.
            Assert.Single(Directory.GetFiles(Documents("picture"), "*.jpg"));
        }

        static void Snapshot(MainForm form, List<string> report)
        {
            BehindTheGate(form, report);
            Click(form, "acquire_capture");
            AppRun.Pump(1000);
            report.Add("listed: " + Listed(form));
        }

        [Fact]
        public void ASnapshotLargerThanThePreviewKeepsItsOwnSize()
        {
            string[] report = AppRun.Start(dir, LargeSnapshot);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            // The drawing overlay is merged in through output.jpg, which is deleted again.
            string[] files = Directory.GetFiles(Documents("picture"));
            Assert.Single(files);
            // The saved picture keeps the 1920×1080 snapshot size, not the 1280×720 preview size.
            using (Image picture = Image.FromFile(files[0])) Assert.Equal(new Size(1920, 1080), picture.Size);
        }

        static void LargeSnapshot(MainForm form, List<string> report)
        {
            CamUi cam = BehindTheGate(form, report);
            cam.SnapRes = "1920×1080";
            Click(form, "acquire_capture");
            AppRun.Pump(1000);
        }

        [Fact]
        public void TimedCaptureTakesTheSetNumberOfPictures()
        {
            string[] report = AppRun.Start(dir, TimedCapture);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("listed: .jpg,.jpg,.jpg", report);
            Assert.Equal(3, Directory.GetFiles(Documents("picture"), "*.jpg").Length);
        }

        static void TimedCapture(MainForm form, List<string> report)
        {
            BehindTheGate(form, report);
            // The timed-capture click opens ContinueSnapForm and returns only after it closes, so
            // this timer fills in and closes the dialog from inside that click.
            Timer dialog = new Timer { Interval = 200 };
            // The 30-second deadline closes the dialog even if the run never reaches the end
            // state.
            DateTime end = DateTime.Now.AddSeconds(30);
            dialog.Tick += delegate
            {
                ContinueSnapForm csf = Application.OpenForms.OfType<ContinueSnapForm>().FirstOrDefault();
                if (csf == null) return;
                // No selection yet means the run has not started: the interval is set to 0, the
                // count to 3, and index 0 starts it.
                if (csf.fmSnapShot.SelectedIndex == -1)
                {
                    csf.txtSetTime.Text = "0";
                    csf.txtSetAllPic.Text = "3";
                    csf.fmSnapShot.SelectedIndex = 0;   // Start
                }
                else if (csf.fmSnapShot.SelectedIndex == 3 || DateTime.Now > end)   // the run has ended
                {
                    csf.Close();
                }
            };
            dialog.Start();
            Click(form, "acquire_timecapture");
            // Stopped once the click returns, so the timer no longer looks for dialogs in later
            // scenarios.
            dialog.Stop();
            // The half-second pump lets the list take in the last pictures before it is read.
            AppRun.Pump(500);
            report.Add("listed: " + Listed(form));
        }

        [Fact]
        public void RecordingWritesAnAviToTheVideoFolderAndListsIt()
        {
            string[] report = AppRun.Start(dir, Record);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            // Auto-crop is on before; the whole picture is recorded.
            Assert.Contains("crop: Auto SingleClip", report);
            // While recording, auto-crop is off, the region is Full and the no-crop box is
            // checked, so the whole picture is recorded.
            Assert.Contains("recording: Recording None Full no-crop True", report);
            Assert.Contains("stopped: Previewing", report);
            Assert.Contains("listed: .avi", report);
            Assert.Single(Directory.GetFiles(Documents("video"), "*.avi"));
        }

        static void Record(MainForm form, List<string> report)
        {
            CamUi cam = BehindTheGate(form, report);
            oTool.VideoAdj adj = AppRun.Get<oTool.VideoAdj>(form, "videoAdj");
            // The box is checked in code and its click handler called directly, which turns
            // auto-crop on with a single-clip region.
            adj.CkSingleClip.Checked = true;
            AppRun.Call(form, "CkSingleClip_Click", adj.CkSingleClip, EventArgs.Empty);
            report.Add("crop: " + cam.EdgeCheckStatus + " " + cam.SnapShotRegion);
            Click(form, "view_record");
            report.Add("recording: " + cam.VideoStatus + " " + cam.EdgeCheckStatus + " " + cam.SnapShotRegion + " no-crop " + adj.CkNoClip.Checked);
            AppRun.Pump(1000);
            // The second click on the same menu item stops the recording, and the camera goes back
            // to previewing.
            Click(form, "view_record");
            report.Add("stopped: " + cam.VideoStatus);
            // The half-second pump lets the AVI file be written and listed.
            AppRun.Pump(500);
            report.Add("listed: " + Listed(form));
        }

        [Fact]
        public void A5MPreviewRecordsAt1280x960AndComesBackAfterwards()
        {
            string[] report = AppRun.Start(dir, Record5M);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            // With a 2592×1944 preview, recording runs at 1280×960, and stopping brings the
            // preview back to 2592×1944.
            Assert.Contains("recording: 1280×960", report);
            Assert.Contains("stopped: 2592×1944", report);
        }

        static void Record5M(MainForm form, List<string> report)
        {
            CamUi cam = BehindTheGate(form, report);
            oTool.VideoAdj adj = AppRun.Get<oTool.VideoAdj>(form, "videoAdj");
            Select(adj.CbPreviewRes, "2592×1944", form, "CbPreviewRes_SelectedIndexChanged");
            Click(form, "view_record");
            report.Add("recording: " + cam.PreviewRes);
            AppRun.Pump(500);
            Click(form, "view_record");
            report.Add("stopped: " + cam.PreviewRes);
        }

        [Fact]
        public void ScreenToolsRunOnTheCameraCanvasAndTheHiddenWindowComesBack()
        {
            string[] report = AppRun.Start(dir, ScreenTools);

            // A "message: The operation failed." line counts as a failure here, just like an error
            // line.
            Assert.DoesNotContain(report, r => r.StartsWith("error") || r.StartsWith("message: The operation failed."));
            Assert.Contains("after capture: visible True", report);
        }

        static void ScreenTools(MainForm form, List<string> report)
        {
            BehindTheGate(form, report);
            // With the hide box checked the screenshot hides the main window; the report line
            // checks that the window is visible again afterwards.
            AppRun.Get<oTool.InsertFontPic>(form, "insertFontPic").CkCapHide.Checked = true;
            AppRun.Call(form, "BtScreenShots1_Click", null, EventArgs.Empty);
            report.Add("after capture: visible " + form.Visible);
            oTool.ButtonStrip tools = AppRun.Get<oTool.ButtonStrip>(form, "toolsbar");
            // Starts from index 1 and selects each later tool in turn, calling the selection
            // handler directly each time.
            for (int i = 1; i < tools.ButtonCount; i++)
            {
                tools.SelectedIndex = i;
                AppRun.Call(form, "toolsbar_SelectedIndexChanged", tools, EventArgs.Empty);
            }
            AppRun.Pump(300);
        }

        [Fact]
        public void ACutOutOfTheVideoIsSavedAsAPictureAndListed()
        {
            string[] report = AppRun.Start(dir, CutOut);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("listed: .jpg", report);
            string[] files = Directory.GetFiles(Documents("picture"), "*.jpg");
            Assert.Single(files);
            // The cut-out runs from (10,10) to (110,60), which gives a 100×50 picture.
            using (Image picture = Image.FromFile(files[0])) Assert.Equal(new Size(100, 50), picture.Size);
        }

        static void CutOut(MainForm form, List<string> report)
        {
            BehindTheGate(form, report);
            AppRun.Call(form, "BtClip_Click", null, EventArgs.Empty);
            Clip clip = Application.OpenForms.OfType<Clip>().Single();
            // OnMouseDown, OnMouseMove and OnMouseUp are protected on Control, so reflection with
            // NonPublic is needed to raise them on the Clip form.
            foreach (string what in new[] { "OnMouseDown", "OnMouseMove", "OnMouseUp" })
            {
                // The drag starts at (10,10) on mouse down, and the move and the release both
                // happen at (110,60).
                int x = what == "OnMouseDown" ? 10 : 110, y = what == "OnMouseDown" ? 10 : 60;
                typeof(Control).GetMethod(what, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(clip, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            }
            // OK saves the cut-out region as a picture.
            clip.tbtnOK.PerformClick();
            // Under Mono the folder's path is compared with '/' against '\', so the list takes
            // the picture when it sees the folder change.
            AppRun.Pump(3000);
            report.Add("listed: " + Listed(form));
        }
    }
}
