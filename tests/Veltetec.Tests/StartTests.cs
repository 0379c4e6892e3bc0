using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Veltetec.oComponent;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>The program's start (Program.Main) and its two pages.</summary>
    public class StartTests : WorkFolder
    {
        [Fact]
        public void WithoutCameraTheDocumentPageListsThePictureFolder()
        {
            // Two files of different formats: both must be listed.
            string pictures = MadeDocuments("picture");
            using (Bitmap b = new Bitmap(40, 30))
            {
                b.Save(Path.Combine(pictures, "a.jpg"), ImageFormat.Jpeg);
                b.Save(Path.Combine(pictures, "b.png"), ImageFormat.Png);
            }

            // With no cameras, no product check runs, so no message is expected.
            string[] report = AppRun.Start(dir, DocumentPage, "VELTETEC_CAMERAS", "0");

            Assert.DoesNotContain(report, r => r.StartsWith("error") || r.StartsWith("message"));
            Assert.Contains("title: GXCapture Ver8.1", report);
            Assert.Contains("page: 1", report);
            Assert.Contains("files: a.jpg,b.png", report);
            // The settings file is looked for under dir, at the public documents path, so the
            // start must have created it there.
            Assert.True(File.Exists(Path.Combine(dir, "C:", "Users", "Public", "Documents", "setting", "app", "GXCapture.ini")));
        }

        static void DocumentPage(MainForm form, List<string> report)
        {
            report.Add("title: " + form.Text);
            form.TabBarSelectedIndex = 1;
            // The document page fills its list after the switch; 1.5 s of pumping lets it finish.
            AppRun.Pump(1500);
            report.Add("page: " + form.TabBarSelectedIndex);
            ListView list = AppRun.Get<ListViewEx>(form, "lvDoc");
            // Sorted, because the order of the list view is not what is tested.
            report.Add("files: " + string.Join(",", list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t)));
        }

        [Fact]
        public void ThePreviewPageListsTheStandInCameraAndTheSerialGateClosesIt()
        {
            // No variables are set: the program enumerates the cameras it finds on its own.
            string[] report = AppRun.Start(dir, PreviewPage);

            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            // The WiFi camera follows once its filter is registered (the start registers it).
            Assert.Contains(report, r => r.StartsWith("cameras: USB Camera"));
            // The stand-in camera has no vendor serial: message 79 and the camera is closed.
            Assert.Contains("message: This camera is not supported by this software.", report);
            Assert.Contains("page: 0", report);
        }

        static void PreviewPage(MainForm form, List<string> report)
        {
            ComboBox cameras = AppRun.Get<ComboBoxEx>(form, "cbVideoDevice");
            report.Add("cameras: " + string.Join(",", cameras.Items.Cast<CamUi>().Select(c => c.SpecifiedName)));
            report.Add("page: " + form.TabBarSelectedIndex);
        }
    }
}
