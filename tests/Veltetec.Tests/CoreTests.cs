/*
 * Drives the program's core classes, FrameClass, CamUi, oLang and KoWindow, against the folder dir
 * inherited from WorkFolder. Paths handed to the program are built Windows-style with backslashes
 * through WinPath, while checks on this machine's files use Path.Combine or swap the separators.
 * The number of cameras offered is chosen by the VELTETEC_CAMERAS environment variable, which the
 * camera test clears in a finally block. The ini and language tests write files first and then
 * read them back through the program's own helpers.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AxKoDrawLib;
using Xunit;

// Mono's Windows Forms (X11, libgdiplus) is not safe for windows made on several threads at once,
// and the stand-in camera is one device: the test classes run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Veltetec.Tests
{
    /// <summary>The program's core classes (Veltetec/src/Core) as the start uses them.</summary>
    public class CoreTests : WorkFolder
    {
        /// <summary>A Windows-style path under the test folder, as the program builds them.</summary>
        string WinPath(string relative) { return dir + "\\" + relative; }

        [Fact]
        public void ListCamsListsTheStandInCameraAndDropsAnUnsupportedOne()
        {
            // VELTETEC_CAMERAS=2: the stand-in camera library offers its test camera and a second
            // one whose id no product names (0: none). Refresh keeps the first, drops the second
            // and binds the list to the camera combo box.
            Environment.SetEnvironmentVariable("VELTETEC_CAMERAS", "2");
            FrameClass frame = new FrameClass(WinPath(@"setting\app\none.ini"));
            using (Form form = new Form())
            {
                try
                {
                    ComboBox combo = new ComboBox();
                    form.Controls.Add(combo);
                    // The combo box is attached before Refresh, because Refresh binds the camera
                    // list to it and the test checks its SelectedItem.
                    frame.camUiCtl.cbUvcEnum = combo;

                    // Refresh returns how many cameras it kept: two are offered, one survives.
                    int count = frame.listCams.Refresh();

                    Assert.Equal(1, count);
                    CamUi cam = frame.listCams[0];
                    // The kept camera must match a key pair in KeyList.camKeyList, and its
                    // SpecifiedName starts out equal to DeviceName.
                    Assert.Contains(KeyList.camKeyList, k => cam.IsDevice(k.Key1, k.Key2));
                    Assert.Equal(cam.DeviceName, cam.SpecifiedName);
                    Assert.Same(cam, combo.SelectedItem);
                    Assert.Equal(OpenStatus.Close, cam.OpenStatus);     // opened to read its serial, then closed
                    Assert.Null(cam.SN);                                 // the stand-in has none
                    cam.Dispose();

                    // One CamUi per index reported by EnumVideos; exactly one of the two must be
                    // neither the kept camera nor driver-supported.
                    CamUi[] all = Enumerable.Range(0, oDshowEx.EnumVideos()).Select(i => new CamUi(i)).ToArray();
                    Assert.Equal(2, all.Length);
                    Assert.Single(all, c => !c.IsDevice(cam) && !c.IsDriverSupported);

                    // No camera plugged in: the start (a new window) stops at a count of 0.
                    Environment.SetEnvironmentVariable("VELTETEC_CAMERAS", "0");
                    // A new FrameClass created after the variable is set to 0 finds nothing, so
                    // Refresh returns 0 and the combo box gets no items.
                    FrameClass start = new FrameClass(WinPath(@"setting\app\none.ini"));
                    using (Form startForm = new Form())
                    {
                        combo = new ComboBox();
                        startForm.Controls.Add(combo);
                        start.camUiCtl.cbUvcEnum = combo;
                        Assert.Equal(0, start.listCams.Refresh());
                        Assert.Equal(0, combo.Items.Count);
                    }
                }
                finally
                {
                    // Cleared in finally so later tests never inherit the camera count, even when
                    // an assert fails.
                    Environment.SetEnvironmentVariable("VELTETEC_CAMERAS", null);
                }
            }
        }

        [Fact]
        public void CameraKeepsItsResolutionWhenTheSettingIsMissingAndSnapsIntoSnapDir()
        {
            CamUi cam = new CamUi(0);
            // The camera is marked open before its resolution is read or changed.
            cam.OpenStatus = OpenStatus.Open;
            string current = cam.PreviewRes;

            // A [DefaultCam] resolution that was never saved reads "99999"; the start catches the
            // refusal and sets the current one again.
            Assert.Throws<ArgumentException>(() => cam.PreviewRes = "99999×99999");
            Assert.Equal(current, cam.PreviewRes);
            // A resolution written with spaces around "×" is accepted and reads back without them,
            // "2592×1944".
            cam.PreviewRes = "2592 × 1944";
            Assert.Equal("2592×1944", cam.PreviewRes);

            // Previewing is set before SnapShot, which must return true and record the written
            // path in SnapFilePath.
            cam.VideoStatus = VideoStatus.Previewing;
            cam.SnapDir = WinPath("picture");
            cam.SnapFileType = ".png";
            Assert.True(cam.SnapShot());
            string file = cam.SnapFilePath;
            Assert.StartsWith(WinPath("picture\\"), file);
            Assert.EndsWith(".png", file);
            // SnapFilePath keeps backslashes, so they are swapped for slashes before checking the
            // file on this machine.
            Assert.True(File.Exists(file.Replace('\\', '/')));

            cam.VideoStatus = VideoStatus.Stoping;
            Assert.Equal(VideoStatus.Stoping, cam.VideoStatus);
            // Dispose closes the camera, so OpenStatus reads Close afterwards.
            cam.Dispose();
            Assert.Equal(OpenStatus.Close, cam.OpenStatus);
        }

        [Fact]
        public void IniValuesThatAreMissingReadAsTheCallersTestThem()
        {
            // The product ini is named with "Documents.\" by some callers and "Documents\" by others.
            string written = WinPath(@"Documents.\setting\app\Product.ini");
            string read = WinPath(@"Documents\setting\app\Product.ini");

            // A value from a file that does not exist reads as "99999".
            Assert.Equal("99999", oLang.oReadStringFromIni("Product", "Language", read));   // no file
            Assert.True(oLang.WritePrivateProfileString("Product", "Language", "0x0804.ini", written));
            Assert.True(oLang.WritePrivateProfileString("VideoMeasure", "ccColorA", "", written));
            // A section and key differing only in case overwrite the existing entry rather than
            // adding one, and "PRODUCT" reads the latest value.
            Assert.True(oLang.WritePrivateProfileString("product", "language", "0x0409.ini", written));

            Assert.Equal("0x0409.ini", oLang.oReadStringFromIni("PRODUCT", "Language", read));
            // A key written empty reads "", while a key never written reads "99999", which
            // separates the two cases.
            Assert.Equal("", oLang.oReadStringFromIni("VideoMeasure", "ccColorA", read));
            Assert.Equal("99999", oLang.oReadStringFromIni("VideoMeasure", "ccColorR", read));
            Assert.Equal("99999", oLang.oReadStringFromIni("DefaultCam", "DefaultCamPreviewResW", read));
            // Both spellings must land in the same file under Documents, holding two entries:
            // Language and ccColorA.
            Assert.Equal(2, File.ReadAllLines(Path.Combine(dir, "Documents", "setting", "app", "Product.ini")).Count(l => l.Contains("=")));
        }

        [Fact]
        public void LanguageFileFallsBackToEnglishAndRelabelsTheForm()
        {
            string lang = WinPath(@"setting\Lang\");
            Directory.CreateDirectory(Path.Combine(dir, "setting", "Lang"));
            // Only the English file exists; form texts use "Text_" plus the control name, and
            // MessageBox entries use numeric keys.
            File.WriteAllText(Path.Combine(dir, "setting", "Lang", "0x0409.ini"),
                "[TestForm]\r\nText_btOK=OK\r\nText_tsmnAbout=About\r\n[MessageBox]\r\n24=Arial/9/0/0/Exit?\r\n");
            using (Form form = new Form { Name = "TestForm" })
            {
                Button ok = new Button { Name = "btOK", Text = "-" };
                Label other = new Label { Name = "lbOther", Text = "keep" };
                MenuStrip menu = new MenuStrip();
                ToolStripMenuItem help = new ToolStripMenuItem { Name = "tsmnHelp", Text = "?" };
                ToolStripMenuItem about = new ToolStripMenuItem { Name = "tsmnAbout", Text = "-" };
                help.DropDownItems.Add(about);
                menu.Items.Add(help);
                form.Controls.AddRange(new Control[] { ok, other, menu });
                Font font = new Font("Arial", 11f);

                // 0x0411.ini is absent, so English is loaded instead and its file name is
                // returned.
                string used = oLang.oInitUILang(lang, "0x0411.ini", form, font);

                Assert.Equal("0x0409.ini", used);
                Assert.Equal("OK", ok.Text);
                // A control without a key keeps its text, the nested menu item is relabelled
                // through DropDownItems, and the form takes the same Font instance.
                Assert.Equal("keep", other.Text);
                Assert.Equal("About", about.Text);
                Assert.Same(font, form.Font);
                // A new oLang reads from the language just loaded; a missing key here reads ""
                // rather than "99999".
                oLang texts = new oLang();
                Assert.Equal("Arial/9/0/0/Exit?", texts.oReadLangFromIni("MessageBox", "24"));
                Assert.Equal("", texts.oReadLangFromIni("MessageBox", "17"));
            }
        }

        [Fact]
        public void FrameTakesTheSaveFoldersOfTheSettingsDialog()
        {
            string ini = WinPath(@"setting\app\Product.ini");
            // Settings go into [AdsetForm] of the ini that FrameClass is then built from.
            oLang.WritePrivateProfileString("AdsetForm", "PictureSavePath", @"D:\pictures", ini);
            oLang.WritePrivateProfileString("AdsetForm", "OCRSavePath", "", ini);
            oLang.WritePrivateProfileString("AdsetForm", "IsRecordAudio", "true", ini);
            oLang.WritePrivateProfileString("AdsetForm", "IsWiFi", "false", ini);

            FrameClass frame = new FrameClass(ini);

            // off Windows as full paths of this machine
            Assert.Equal(Path.GetFullPath("D:/pictures"), frame.PictureSavePath);
            // Keys never written fall back to folders under C:/Users/Public/Documents, while the
            // empty OCR path stays empty rather than taking a default.
            Assert.Equal(Path.GetFullPath("C:/Users/Public/Documents/video"), frame.VideoSavePath);   // never set
            Assert.Equal(Path.GetFullPath("C:/Users/Public/Documents/pdf"), frame.PDFSavePath);
            Assert.Equal("", frame.OCRSavePath);                                      // set empty
            // The strings "true" and "false" are read as booleans.
            Assert.True(frame.IsRecordAudio);
            Assert.False(frame.IsWiFi);
        }

        /// <summary>
        /// Exposes the protected OnMouseDown so a test can right-click a canvas.
        /// </summary>
        class ClickableDraw : AxKoDraw
        {
            public void Press() { OnMouseDown(new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0)); }
        }

        [Fact]
        public void KoWindowLaysOutOneTwoOrFourCanvasesAroundTheSelectedOne()
        {
            using (Form form = new Form { ClientSize = new Size(500, 400) })
            {
                Panel panel = new Panel { Size = new Size(400, 300) };
                form.Controls.Add(panel);
                // The form is shown so Visible reports the canvases' real state; a control in a
                // hidden form always reads as not visible.
                form.Show();
                ClickableDraw[] draws = Enumerable.Range(0, 4).Select(i => new ClickableDraw()).ToArray();
                // KoWindow is given the host panel and the four canvases it lays out.
                KoWindow wnds = new KoWindow(panel, draws);
                wnds.ScreenNumber = 1;
                wnds.BindWindow = true;

                Assert.Equal(new[] { 0 }, wnds.VisibleWindowIndex);
                // With one screen, canvas 0 fills the whole 400×300 panel.
                Assert.Equal(new Rectangle(0, 0, 400, 300), draws[0].Bounds);
                Assert.False(draws[1].Visible);

                wnds.ScreenNumber = 4;
                draws[3].Press();
                Assert.Equal(3, wnds.SelectedWindowIndex);
                // Four screens split the panel into 200×150 quarters, and the clicked canvas 3 is
                // the bottom-right one.
                Assert.Equal(new Rectangle(200, 150, 200, 150), draws[3].Bounds);

                wnds.ScreenNumber = 2;                       // the last one has no next: 2 and 3
                // Two screens show the selected canvas and the next one; 3 has no next, so 2 and 3
                // are shown and 3 takes the right half.
                Assert.Equal(new[] { 2, 3 }, wnds.VisibleWindowIndex);
                Assert.Equal(new Rectangle(200, 0, 200, 300), draws[3].Bounds);
                Assert.True(draws[2].Visible);
                Assert.False(draws[0].Visible);

                wnds.BindWindow = false;                     // the preview page owns the panel
                wnds.ScreenNumber = 1;
                // Once unbound, changing ScreenNumber leaves visibility untouched, so canvas 2 is
                // still shown.
                Assert.True(draws[2].Visible);
            }
        }
    }
}
