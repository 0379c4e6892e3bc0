using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Veltetec.oComponent;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>
    /// IP cameras: the camera listed in VELTETEC_IPCAMS is found by the program's
    /// enumeration thread, opened (stream, logon, sensor panel) and closed again by the product
    /// check (message 79: the stand-in's name holds no "XW"); the tests go on behind that check by
    /// calling the handlers. Only 127.0.0.1 is ever contacted. The WiFi camera is tested in
    /// CameraParamTests.
    /// </summary>
    public class IPCamTests : WorkFolder
    {
        const string NotSupported = "message: This camera is not supported by this software.";

        /// <summary>
        /// Starts the program with the USB camera list set to "0" and the IP camera list set to
        /// `cameras`. The arguments after the check are name/value pairs of environment variables.
        /// </summary>
        string[] Run(AppRun.Check check, string cameras = "127.0.0.1")
        {
            return AppRun.Start(dir, check, "VELTETEC_CAMERAS", "0", "VELTETEC_IPCAMS", cameras);
        }

        // ---- inside the program's domain ----

        static MainForm.hw Player(MainForm form)
        {
            // Only slot 0 is read: every test here lists a single camera.
            return AppRun.Get<MainForm.hw[]>(form, "hw_Players")[0];
        }

        /// <summary>The opened stream, its size, whether a decoder is open, and the logon.</summary>
        static string Stream(MainForm form)
        {
            MainForm.hw p = Player(form);
            // The assertions compare this exact text, "url WxH open|closed logged on|not logged
            // on", so any change of wording breaks them all. A non-zero decoder context counts as
            // open, a non-zero server handle as logged on.
            return p.Play_url + " " + p.nwidth + "x" + p.nheight + (p.m_pH264DecCtxl != IntPtr.Zero ? " open" : " closed")
                + (AppRun.Get<IntPtr>(form, "Select_mServerHandle") != IntPtr.Zero ? " logged on" : " not logged on");
        }

        static int Lost(MainForm form)
        {
            // Cameras that have gone away are counted here; mIPCamApc keeps listing them.
            return AppRun.Get<System.Collections.IList>(form, "mLostIPCam").Count;
        }

        /// <summary>The camera's sensor settings as the SDK reads them back.</summary>
        static HHSDK.VIDEO_IN_SENSOR_S Sensor(MainForm form)
        {
            HHSDK.VIDEO_IN_SENSOR_S s = new HHSDK.VIDEO_IN_SENSOR_S();
            int size;
            byte version;
            // Read back through the SDK on the form's own server handle, so the values are what
            // the camera holds, not what the panel shows. The size and version it returns are not
            // used.
            HHSDK.GetServerConfig(AppRun.Get<IntPtr>(form, "Select_mServerHandle"), HHSDK.HHCMD_NET.NETCMD_GET_VI_SENSOR, ref s, out size, out version);
            return s;
        }

        static void Slide(MainForm form, string name, int value)
        {
            // Setting Value does what a drag on the bar does; the tests rely on it reaching the
            // camera, as read back by Sensor.
            AppRun.Get<TrackEditBarEx>(form, name).Value = value;
        }

        static void Tick(MainForm form, string name, bool value)
        {
            AppRun.Get<CheckBox>(form, name).Checked = value;
        }

        static void SpeedMode(MainForm form)
        {
            // The handler is called directly with a null sender; it reopens the stream and logs on
            // again.
            AppRun.Call(form, "IPCam_BtSpeedMode_Click", null, EventArgs.Empty);
        }

        // ---- connect ----

        [Fact]
        public void TheListedCameraIsOpenedAndTheProductCheckClosesIt()
        {
            string[] report = Run(Opened);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains(NotSupported, report);
            // Main stream at its decoded size, logged on, decoder closed again by the check.
            Assert.Contains("stream: rtsp://127.0.0.1/av0_0 1920x1080 closed logged on", report);
            Assert.Contains("mode: 0", report);
            // The sensor panel shows what the camera holds.
            Assert.Contains("panel: True 128", report);
        }

        static void Opened(MainForm form, List<string> report)
        {
            report.Add("stream: " + Stream(form));
            report.Add("mode: " + AppRun.Get<int>(form, "IsIPCAM_mode"));
            report.Add("panel: " + AppRun.Get<Control>(form, "SSHDK_VideoPram").Visible + " " + AppRun.Get<TrackEditBarEx>(form, "IPCam_teBrightness").Value);
        }

        [Fact]
        public void LogonFallsBackToAdmin123AndAFailedLogonMarksTheCameraLost()
        {
            // The list entry carries host, port, user and password, separated by colons.
            string[] report = Run(Logon, "127.0.0.1:80:admin:admin123");

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("admin123: rtsp://127.0.0.1/av0_0 1920x1080 closed logged on, lost 0", report);
            // With the wrong password the sub stream still opens and decodes, but there is no
            // logon and the camera is counted as lost.
            Assert.Contains("wrong password: rtsp://127.0.0.1/av0_1 640x360 open not logged on, lost 1", report);
        }

        static void Logon(MainForm form, List<string> report)
        {
            report.Add("admin123: " + Stream(form) + ", lost " + Lost(form));
            // Changed inside the running program's process, so the reopen in SpeedMode logs on
            // with these credentials.
            Environment.SetEnvironmentVariable("VELTETEC_IPCAMS", "127.0.0.1:80:admin:secret");
            SpeedMode(form);
            report.Add("wrong password: " + Stream(form) + ", lost " + Lost(form));
        }

        [Fact]
        public void AnUnpluggedCameraStaysListedAsLostAndIsOpenedAgainWhenBack()
        {
            string[] report = Run(Replug);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("unplugged: listed 1, lost 1", report);
            Assert.Contains("back: listed 1, lost 0, " + NotSupported, report);
        }

        static void Replug(MainForm form, List<string> report)
        {
            // The same list object is read both times: a count of 1 before and after shows the
            // camera is never dropped from it.
            System.Collections.IList listed = AppRun.Get<System.Collections.IList>(form, "mIPCamApc");
            Environment.SetEnvironmentVariable("VELTETEC_IPCAMS", "");
            // Waits up to 50 × 100 ms = 5 s for the enumeration thread to see the camera gone.
            for (int i = 0; i < 50 && Lost(form) == 0; i++) AppRun.Pump(100);
            report.Add("unplugged: listed " + listed.Count + ", lost " + Lost(form));

            // Plugged in again: the enumeration thread posts 24579 and the camera is opened (and
            // closed by the product check, whose message is answered here).
            string message = null;
            // The message box may be modal; Application.Idle is still raised by its message loop.
            // The handler keeps the box's text and clicks its leftmost button.
            EventHandler answer = (s, e) =>
            {
                MsgBox box = Application.OpenForms.OfType<MsgBox>().FirstOrDefault(f => f.Visible);
                if (box == null) return;
                message = "message: " + string.Join(" ", box.Controls.OfType<Label>().Select(c => c.Text));
                box.Controls.OfType<Button>().OrderBy(b => b.Left).First().PerformClick();
            };
            // Attached before the camera is listed again, so the message cannot be shown before
            // anyone answers it.
            Application.Idle += answer;
            Environment.SetEnvironmentVariable("VELTETEC_IPCAMS", "127.0.0.1");
            // Up to 150 × 100 ms = 15 s: the camera must be found, opened and checked within that
            // time.
            for (int i = 0; i < 150 && message == null; i++) AppRun.Pump(100);
            // Detached so that later messages are left for the report.
            Application.Idle -= answer;
            report.Add("back: listed " + listed.Count + ", lost " + Lost(form) + ", " + message);
        }

        // ---- stream mode ----

        [Fact]
        public void StreamModeSwitchesBetweenSubStreamAndMainStream()
        {
            string[] report = Run(StreamMode);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("speed: rtsp://127.0.0.1/av0_1 640x360 open logged on", report);
            Assert.Contains("speed again: same", report);
            Assert.Contains("height: rtsp://127.0.0.1/av0_0 1920x1080 open logged on", report);
        }

        static void StreamMode(MainForm form, List<string> report)
        {
            // The product check left the decoder closed; this opens the sub stream (av0_1,
            // 640x360).
            SpeedMode(form);
            report.Add("speed: " + Stream(form));
            // Pressing the same mode again must keep this decoder context rather than reopen it.
            IntPtr decoder = Player(form).m_pH264DecCtxl;
            SpeedMode(form);
            report.Add("speed again: " + (Player(form).m_pH264DecCtxl == decoder ? "same" : "reopened"));
            AppRun.Call(form, "IPCam_BtHeightMode_Click", null, EventArgs.Empty);
            report.Add("height: " + Stream(form));
        }

        // ---- sensor parameters ----

        [Fact]
        public void TheSensorControlsWriteTheCameraAndDefaultsRestoreIt()
        {
            string[] report = Run(Parameters);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Contains("set: brightness 200 contrast 90 saturation 70 sharpness 60 gamma 50 backlight 40 antifog 1", report);
            // The sliders are read back scaled: R 30 gives 480 and B 20 gives 320, sixteen times
            // the slider. Green was not moved.
            Assert.Contains("manual white balance: 1 R480 G2048 B320", report);
            Assert.Contains("manual exposure: 1 time 100", report);
            Assert.Contains("automatic exposure: 0", report);
            // Defaults: the five levels at 128, and backlight, antifog and the white balance flag
            // at 0.
            Assert.Contains("default: brightness 128 contrast 128 saturation 128 sharpness 128 gamma 128 backlight 0 antifog 0 awb 0", report);
        }

        static void Parameters(MainForm form, List<string> report)
        {
            Slide(form, "IPCam_teBrightness", 200);
            Slide(form, "IPCam_teContrast", 90);
            Slide(form, "IPCam_teSaturation", 70);
            Slide(form, "teSHARPNESS", 60);
            Slide(form, "teGAMMA", 50);
            Slide(form, "teBLCLEVEL", 40);
            Tick(form, "CK_ANTIFOG", true);
            HHSDK.VIDEO_IN_SENSOR_S s = Sensor(form);
            report.Add("set: brightness " + s.byBrightness + " contrast " + s.byContrast + " saturation " + s.bySaturation + " sharpness " + s.bySharpness
                + " gamma " + s.byGamma + " backlight " + s.byBlcLevel + " antifog " + s.byAntiFog);

            Tick(form, "IPCam_ckAwb", false);
            Slide(form, "IPCam_teR", 30);
            Slide(form, "IPCam_teB", 20);
            s = Sensor(form);
            report.Add("manual white balance: " + s.byAutoAwb + " R" + s.byAwbRed + " G" + s.byAwbGreen + " B" + s.byAwBblue);

            Tick(form, "IPCam_ckExp", false);
            Slide(form, "IPCam_teExp", 100);
            s = Sensor(form);
            report.Add("manual exposure: " + s.byAutoExposureEx + " time " + s.wExpTimeMax);
            // Ticked again so the last read shows the automatic state.
            Tick(form, "IPCam_ckExp", true);
            report.Add("automatic exposure: " + Sensor(form).byAutoExposureEx);

            AppRun.Call(form, "IPCam_btDefaultPam_Click", null, EventArgs.Empty);
            s = Sensor(form);
            report.Add("default: brightness " + s.byBrightness + " contrast " + s.byContrast + " saturation " + s.bySaturation + " sharpness " + s.bySharpness
                + " gamma " + s.byGamma + " backlight " + s.byBlcLevel + " antifog " + s.byAntiFog + " awb " + s.byAutoAwb);
        }

        [Fact]
        public void AWhiteBalanceValueTypedInThePanelReadsBackTheSameAfterARefresh()
        {
            string[] report = Run(WhiteBalance);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            // The refill must undo the scaling on the way back: 30 on the slider, 480 in the
            // camera, 30 shown again.
            Assert.Contains("red after a refresh: 30", report);
        }

        static void WhiteBalance(MainForm form, List<string> report)
        {
            Tick(form, "IPCam_ckAwb", false);
            Slide(form, "IPCam_teR", 30);
            // The panel is filled again from the camera as when it is plugged in (the product
            // check's message answered).
            EventHandler answer = (s, e) =>
            {
                MsgBox box = Application.OpenForms.OfType<MsgBox>().FirstOrDefault(f => f.Visible);
                if (box != null) box.Controls.OfType<Button>().OrderBy(b => b.Left).First().PerformClick();
            };
            // Attached only for this call, so the message raised by the refill is dismissed and
            // later ones are not.
            Application.Idle += answer;
            AppRun.Call(form, "IPCamAutoOpen");
            Application.Idle -= answer;
            report.Add("red after a refresh: " + AppRun.Get<TrackEditBarEx>(form, "IPCam_teR").Value);
        }

        // ---- recording ----

        [Fact]
        public void RecordingWritesAnAviToTheVideoFolder()
        {
            string[] report = Run(Record);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            string[] videos = Directory.GetFiles(Documents("video"), "*.avi");
            Assert.Single(videos);
            // A RIFF file starts with "RIFF", a 4-byte size, then the form type, here "AVI ".
            byte[] head = File.ReadAllBytes(videos[0]).Take(12).ToArray();
            Assert.Equal("RIFF", Encoding.ASCII.GetString(head, 0, 4));
            Assert.Equal("AVI ", Encoding.ASCII.GetString(head, 8, 4));
            Assert.Contains("recording: True then False", report);
        }

        static void Record(MainForm form, List<string> report)
        {
            SpeedMode(form);   // the product check closed the stream: open it again
            ToolStripMenuItem record = AppRun.Get<ToolStripMenuItem>(form, "view_record");
            record.PerformClick();
            bool recording = AppRun.Get<bool>(form, "is_recordVideoing_");
            // Leaves 1.2 s of stream for frames to be written before recording stops.
            AppRun.Pump(1200);
            record.PerformClick();
            report.Add("recording: " + recording + " then " + AppRun.Get<bool>(form, "is_recordVideoing_"));
        }

        // ---- snapshot ----

        [Fact]
        public void SnapshotSavesTheCamerasPictureToThePictureFolder()
        {
            // The camera's web interface (the stand-in's, on 127.0.0.1:80) gives its picture: the
            // test frame, yellow the second of its colour bars; an ellipse is drawn over the video
            // from a quarter to three quarters of it.
            string[] report = Run(Snapshot);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            string[] pictures = Directory.GetFiles(Documents("picture"));
            Assert.Single(pictures);   // the download (a1) and the overlay (a2) are gone
            using (Bitmap saved = new Bitmap(pictures[0]))
            {
                Assert.Equal(new Size(1920, 1080), saved.Size);
                // Row 100 lies above the ellipse, whose top is at a quarter of 1080, row 270.
                Color bar = saved.GetPixel(360, 100);
                Assert.True(bar.R > 150 && bar.G > 150 && bar.B < 60, "not the camera's picture: " + bar);
                // (480, 540) is the ellipse's leftmost point: a quarter of 1920, halfway down. It
                // must show the outline, not the video.
                Color left = saved.GetPixel(480, 540);
                Assert.True(left.R < 60 && left.G < 60 && left.B > 150, "no ellipse over the cyan bar: " + left);
            }
        }

        static void Snapshot(MainForm form, List<string> report)
        {
            // The ellipse of the drawing tools (window: Drawing tools), dragged on what lies over
            // the middle of the video.
            AppRun.Get<Veltetec.oTool.DrawTool>(form, "DocdrawTool").SelectedIndex = 2;
            Control video = AppRun.Get<Control>(form, "pb_SSKDK0");
            // The mouse events must go to whatever lies on top of the middle of the video
            // (invisible controls skipped), not to the video itself.
            Control over = video.Parent.GetChildAtPoint(new Point(video.Left + video.Width / 2, video.Top + video.Height / 2), GetChildAtPointSkip.Invisible);
            foreach (string what in new[] { "OnMouseDown", "OnMouseMove", "OnMouseUp" })
            {
                // Down at a quarter, move and up at three quarters of the control. On an 800 × 600
                // surface that drags from (200, 150) to (600, 450).
                int f = what == "OnMouseDown" ? 1 : 3;
                // The OnMouse methods are protected, so they are called through reflection; no
                // real cursor is needed.
                typeof(Control).GetMethod(what, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(over, new object[] { new MouseEventArgs(MouseButtons.Left, 1, over.Width * f / 4, over.Height * f / 4, 0) });
            }
            AppRun.Get<ToolStripMenuItem>(form, "acquire_capture").PerformClick();
        }
    }
}
