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
    /// The preview page's camera jobs and the capture jobs (JOBS.md 2 A/B) through MainForm's own
    /// handlers. The stand-in camera has no vendor serial, so the start's serial gate closes it
    /// (message 79) and leaves the video panels unwired; the tests begin behind that gate.
    /// </summary>
    public class CaptureTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "VeltetecCapture" + Guid.NewGuid().ToString("N"));
        const string Gate = "message: This camera is not supported by this software.";

        public void Dispose()
        {
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        string Documents(string folder)
        {
            return Path.Combine(dir, "C:", "Users", "Public", "Documents", folder);
        }

        // ---- inside the program's domain ----

        static FrameClass Frame(MainForm form)
        {
            return AppRun.Get<FrameClass>(form, "frame");
        }

        /// <summary>
        /// What RefreshPropSetting does past the serial gate for a camera that passes it: the
        /// selected camera stays open with its snapshot and recording folders, and previews.
        /// </summary>
        static CamUi BehindTheGate(MainForm form, List<string> report)
        {
            AnswerMessages(report);
            FrameClass frame = Frame(form);
            CamUi cam = frame.SelectedCam;
            cam.OpenStatus = OpenStatus.Open;
            cam.SnapDir = frame.PictureSavePath;
            cam.RecordFileDir = frame.VideoSavePath;
            AppRun.Call(form, "StartPreview", cam);
            return cam;
        }

        static Timer answering;

        /// <summary>
        /// Message boxes opened by the check are answered (first button) and recorded, as at the
        /// start; errors inside message handlers are recorded.
        /// </summary>
        static void AnswerMessages(List<string> report)
        {
            if (answering != null) return;
            Application.ThreadException += (sender, e) => report.Add("error: " + e.Exception);
            answering = new Timer { Interval = 100 };
            answering.Tick += delegate
            {
                File.AppendAllText("/tmp/cap/progress.txt", "tick " + Application.OpenForms.Count + "\n");
                foreach (MsgBox box in Application.OpenForms.OfType<MsgBox>().Where(f => f.Visible).ToArray())
                {
                    report.Add("message: " + string.Join(" ", box.Controls.OfType<Label>().Select(c => c.Text)));
                    box.Controls.OfType<Button>().OrderBy(b => b.Left).First().PerformClick();
                }
            };
            answering.Start();
        }

        static void Click(MainForm form, string menuItem)
        {
            AppRun.Get<ToolStripMenuItem>(form, menuItem).PerformClick();
        }

        static string Listed(MainForm form)
        {
            ListView list = AppRun.Get<ListViewEx>(form, "lvDoc");
            return string.Join(",", list.Items.Cast<ListViewItem>().Select(i => Path.GetExtension(i.Text)).OrderBy(t => t));
        }

        static void Select(ComboBox box, string item, MainForm form, string handler)
        {
            box.SelectedItem = item;
            AppRun.Call(form, handler, box, EventArgs.Empty);
        }

        static Size ImageSize(FrameClass frame, string folder, string pattern)
        {
            string file = Directory.GetFiles(folder.Replace('\\', '/'), pattern).Single();
            using (Image i = Image.FromFile(file)) return i.Size;
        }

        // ---- A. camera and preview ----

        [Fact]
        public void SwitchingCameraOffersOnlySupportedCamerasAndPassesTheGateAgain()
        {
            string[] report = AppRun.Start(dir, SwitchCamera, "VELTETEC_CAMERAS", "2");

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("cameras: USB Camera", report);
            Assert.Equal(2, report.Count(r => r == Gate));
            Assert.Contains("after: USB Camera Close rotate 0", report);
        }

        static void SwitchCamera(MainForm form, List<string> report)
        {
            AnswerMessages(report);
            ComboBox cameras = AppRun.Get<ComboBoxEx>(form, "cbVideoDevice");
            report.Add("cameras: " + string.Join(",", cameras.Items.Cast<CamUi>().Select(c => c.SpecifiedName)));
            AppRun.Get<oTool.TheLowerToolbar.LowerToolbar>(form, "theLowerToolbar").TeRotate.Value = 90;
            AppRun.Call(form, "cbUvcEnum_SelectionChangeCommitted", cameras, EventArgs.Empty);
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
            cam.PreviewRes = "1280×720";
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
            AppRun.Call(form, "btRsLock_Click", null, EventArgs.Empty);
            AppRun.Pump(300);
            Select(adj.CbSnapFileType, ".pdf", form, "CbSnapFileType_SelectedIndexChanged");
            report.Add("type: " + cam.SnapFileType);
            Click(form, "acquire_capture");
            AppRun.Pump(1000);
            Select(adj.CbSnapFileType, ".jpg", form, "CbSnapFileType_SelectedIndexChanged");
        }

        [Fact]
        public void PluggingTheCameraInListsItAndUnpluggingSavesItsResolutions()
        {
            string[] report = AppRun.Start(dir, HotPlug, "VELTETEC_CAMERAS", "0");
            File.WriteAllLines("/tmp/cap/hot.txt", report);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Equal(new[] { "cameras: ", Gate, "cameras: USB Camera", "cameras: " }, report.Where(r => r.StartsWith("cameras") || r.StartsWith("message")));
            string ini = File.ReadAllText(Path.Combine(Documents("setting"), "app", "GXCapture.ini"));
            Assert.Contains("DefaultCamPreviewResW=", ini);
        }

        static void HotPlug(MainForm form, List<string> report)
        {
            AnswerMessages(report);
            ComboBox cameras = AppRun.Get<ComboBoxEx>(form, "cbVideoDevice");
            foreach (string plugged in new[] { "", "1", "0" })
            {
                File.AppendAllText("/tmp/cap/progress.txt", "step " + plugged + "\n");
                if (plugged != "") Environment.SetEnvironmentVariable("VELTETEC_CAMERAS", plugged);
                AppRun.Pump(plugged == "" ? 0 : 1500);
                File.AppendAllText("/tmp/cap/progress.txt", "pumped " + plugged + "\n");
                report.Add("cameras: " + string.Join(",", cameras.Items.Cast<CamUi>().Select(c => c.SpecifiedName)));
            }
        }

        [Fact]
        public void Dbg()
        {
            string[] report = AppRun.Start(dir, DbgCheck, "VELTETEC_CAMERAS", "0");
            File.WriteAllLines("/tmp/cap/dbg.txt", report);
        }

        static void DbgCheck(MainForm form, List<string> report)
        {
            AnswerMessages(report);
            oDshowEx.EndHotPlug();
            Environment.SetEnvironmentVariable("VELTETEC_CAMERAS", "1");
            form.BeginInvoke(new MethodInvoker(() => AppRun.Call(form, "InitCam", Frame(form))));
            AppRun.Pump(1500);
            report.Add("done");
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
            report.Add("full: " + cam.ScreenMode + " in " + frame.openCams.Parent.GetType().Name + " shown " + cam.FullScreenForm.Visible);
            AppRun.Call(form, "mnRightFullScreenQuit_Click", null, EventArgs.Empty);
            AppRun.Pump(200);
            bool back = frame.openCams.Parent == AppRun.Get<SplitContainer>(form, "spEx3").Panel1;
            report.Add("quit: " + cam.ScreenMode + " back " + back + " shown " + cam.FullScreenForm.Visible);
        }
    }
}
