/*
 * Runs the program's export, print, mail and OCR jobs and its application menus end to end, and
 * checks what each one leaves behind. Each Fact prepares the shared working folder (dir,
 * MadeDocuments) and passes a static check method to AppRun.Start. The check clicks menu items,
 * sets a ButtonStrip index or calls private handlers by name. Windows.Run answers whatever windows
 * a job opens from a timer and records one line per window or message. The Fact then asserts on
 * those report lines and on the files written to dir/out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oTool;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>
    /// The export, print, mail and OCR jobs of the document page and the application menus
    /// (language, settings, about, help, exit), each run from the handler a user's click runs.
    /// </summary>
    public class AppJobTests : WorkFolder
    {
        /// <summary>A landscape picture a.jpg with a word on it in the picture folder.</summary>
        void Picture()
        {
            // The picture is 480×240, twice as wide as high, which the print check relies on once
            // the picture is turned upright.
            using (Bitmap b = new Bitmap(480, 240))
            using (Graphics g = Graphics.FromImage(b))
            using (Font font = new Font(FontFamily.GenericSansSerif, 72, FontStyle.Bold))
            {
                g.Clear(Color.Gainsboro);
                // The 40-pixel SteelBlue band marks the picture's top edge, so the print check can
                // tell which way the picture was turned on the page.
                g.FillRectangle(Brushes.SteelBlue, 0, 0, 480, 40);
                g.DrawString("HELLO", font, Brushes.Black, 40, 80);
                // The Ocr Fact expects the program to see this file as
                // C:\Users\Public\Documents\picture\a.jpg, and OpenFirstPicture opens the first
                // entry the document page lists.
                b.Save(Path.Combine(MadeDocuments("picture"), "a.jpg"), ImageFormat.Jpeg);
            }
        }

        /// <summary>Runs the program without a camera; the checks write their files to dir/out.</summary>
        string[] Run(AppRun.Check check)
        {
            // The folder exists before the program starts, so the save dialogs answered with
            // OutFile paths have a place to write into.
            Directory.CreateDirectory(Path.Combine(dir, "out"));
            // The arguments after the check are name/value pairs: no cameras, and VELTETEC_OUT,
            // which OutFile reads back inside the checks.
            return AppRun.Start(dir, check, "VELTETEC_CAMERAS", "0", "VELTETEC_OUT", Path.Combine(dir, "out"));
        }

        /// <summary>
        /// Test-side path of an output file; it names the same file as OutFile, because Run sets
        /// VELTETEC_OUT to this same folder.
        /// </summary>
        string Out(string name) { return Path.Combine(dir, "out", name); }

        /// <summary>
        /// Used inside the checks, which see only the variable that Run passed in and not the
        /// test's dir.
        /// </summary>
        static string OutFile(string name) { return Path.Combine(Environment.GetEnvironmentVariable("VELTETEC_OUT"), name); }

        static void NoErrors(string[] report)
        {
            // Windows.Run writes "window:", "message:" and similar lines, so only lines starting
            // with "error" count as failures here.
            Assert.DoesNotContain(report, r => r.StartsWith("error"));
        }

        // ---- export, print, mail, OCR ----

        [Fact]
        public void WordExportWritesTheTableAndThePictureOfTheOpenDocument()
        {
            Picture();
            string[] report = Run(WordExport);

            NoErrors(report);
            // The picture goes into the table's spare last row; a row past the end is message 42.
            // (Mono can't hand the saved .doc to a program: message 41 follows here.)
            Assert.DoesNotContain("message: Microsoft Word could not be started. Check that it is installed.", report);
            string doc = File.ReadAllText(Out("report.doc"));
            Assert.StartsWith(@"{\rtf1", doc);
            Assert.Contains(@"No.\cell", doc);
            Assert.Contains(@"Value\cell", doc);
            Assert.Contains(@"\pict\jpegblip", doc);
            // The rectangle's values in one cell, with no paragraph break between them.
            Assert.Matches(@"fs21 Width=[0-9.]+pxHeight=[0-9.]+pxPerimeter=[0-9.]+pxArea=[0-9.]+px\\u178\?\\cell", doc);
        }

        static void WordExport(MainForm form, List<string> report)
        {
            // The measurements are made after the picture is open, because they are drawn on the
            // first window of the "wnds" list that opening creates.
            OpenFirstPicture(form);
            // A line measured and undone leaves an emptied entry before the rectangle's, whose
            // values share one cell.
            AxKoDrawLib.AxKoDraw canvas = AppRun.Get<KoWindow>(form, "wnds").KoWindows[0];
            measure tools = AppRun.Get<measure>(form, "Docmeasure");
            DrawMeasureTests.Click(tools.Bt5);
            // A horizontal 200-pixel drag after Bt5; undoing it through the private
            // _edit_undo_Click handler leaves the emptied entry.
            DrawMeasureTests.Drag(canvas, new Point(100, 100), new Point(300, 100));
            AppRun.Call(form, "_edit_undo_Click", null, EventArgs.Empty);
            DrawMeasureTests.Click(tools.Bt7);
            // The second drag spans 200 × 50 pixels; these are the values the regex finds together
            // in one cell.
            DrawMeasureTests.Drag(canvas, new Point(100, 150), new Point(300, 200));
            // The single answer becomes the save dialog's file name, so the document lands in
            // dir/out/report.doc.
            Windows.Run(report, () => AppRun.Get<ToolStripMenuItem>(form, "btWord").PerformClick(), OutFile("report.doc"));
        }

        [Fact]
        public void ExcelExportWritesTheSheetAndThePictureOfTheOpenDocument()
        {
            Picture();
            string[] report = Run(ExcelExport);

            NoErrors(report);
            Assert.DoesNotContain(report, r => r.StartsWith("message"));
            string sheet = File.ReadAllText(Out("report.xls"));
            Assert.Contains("<td>No.</td><td>Item</td><td>Value</td>", sheet);
            Assert.Contains("<img src=\"report_files/image001.jpg\" width=\"300\" height=\"200\">", sheet);
            // The sheet refers to its picture relatively, so the image file must be written into
            // report_files beside report.xls.
            Assert.True(File.Exists(Out(Path.Combine("report_files", "image001.jpg"))));
        }

        static void ExcelExport(MainForm form, List<string> report)
        {
            OpenFirstPicture(form);
            Windows.Run(report, () => AppRun.Get<ToolStripMenuItem>(form, "btExcel").PerformClick(), OutFile("report.xls"));
        }

        [Fact]
        public void SaveAsPdfWritesTheOpenPictureAsAPdf()
        {
            Picture();
            string[] report = Run(SaveAsPdf);

            NoErrors(report);
            Assert.DoesNotContain(report, r => r.StartsWith("message"));
            byte[] pdf = File.ReadAllBytes(Out("a.pdf"));
            // The first four bytes of a PDF are its "%PDF" header.
            Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
            // The whole file is read as ASCII text to find the image object's subtype entry.
            Assert.Contains("/Subtype /Image", Encoding.ASCII.GetString(pdf));
        }

        static void SaveAsPdf(MainForm form, List<string> report)
        {
            OpenFirstPicture(form);
            // Index 8 of the edit strip starts the PDF save; the answer is the file name for its
            // save dialog.
            Windows.Run(report, () => AppRun.Get<ButtonStrip>(form, "DoctoolEdit").SelectedIndex = 8, OutFile("a.pdf"));
        }

        /// <summary>
        /// Needs a printer (CUPS). Mono's print dialog makes the preview print straight to the
        /// printer, so the page is looked at afterwards: the document, as the job left it, is
        /// printed once more into a preview page.
        /// </summary>
        [Fact]
        public void PrintDrawsTheOpenPictureUprightOnThePage()
        {
            Picture();
            string[] report = Run(Print);

            NoErrors(report);
            Assert.DoesNotContain(report, r => r.StartsWith("message") || r.StartsWith("system message"));
            Assert.Contains("window: print preview", report);
            // The 480×240 picture is turned upright and fitted to the margins: twice as high as wide.
            Assert.Contains("page: picture 2.0 times as high as wide", report);
            Assert.Contains("page: band left", report);
        }

        static void Print(MainForm form, List<string> report)
        {
            OpenFirstPicture(form);
            // Index 7 runs the print job; Windows.Run accepts the print dialog with OK and closes
            // the preview once it has pages.
            Windows.Run(report, () => AppRun.Get<ButtonStrip>(form, "DoctoolEdit").SelectedIndex = 7);
            PrintDocument document = AppRun.Get<PrintDocument>(form, "printDt1");
            // Printing the same PrintDocument again into a PreviewPrintController keeps the page
            // as an image that can be read pixel by pixel.
            PreviewPrintController preview = new PreviewPrintController();
            document.PrintController = preview;
            document.Print();
            // The page is copied into a Bitmap so that GetPixel can be used on it.
            using (Bitmap page = new Bitmap(preview.GetPreviewPageInfo()[0].Image))
            {
                // The blue band along the picture's top edge ends up along the page's left side.
                Rectangle blue = Rectangle.Empty, drawn = Rectangle.Empty;
                // Only every second pixel is sampled in each direction, and only the bounding
                // boxes are kept, which is enough to judge shape and position.
                for (int y = 0; y < page.Height; y += 2)
                    for (int x = 0; x < page.Width; x += 2)
                    {
                        Color c = page.GetPixel(x, y);
                        // Near-white pixels count as paper. The Gainsboro background (220 in each
                        // channel) is not skipped, so drawn covers the whole picture.
                        if (c.R > 240 && c.G > 240 && c.B > 240) continue;
                        Rectangle dot = new Rectangle(x, y, 1, 1);
                        drawn = drawn.IsEmpty ? dot : Rectangle.Union(drawn, dot);
                        // SteelBlue (70, 130, 180) passes B > 150 and R < 120; Gainsboro fails on
                        // red and black fails on blue, so blue covers only the band.
                        if (c.B > 150 && c.R < 120) blue = blue.IsEmpty ? dot : Rectangle.Union(blue, dot);
                    }
                // For the picture turned upright, 240 wide and 480 high before fitting, this gives
                // 480 / 240 = 2.0 at any scale.
                report.Add("page: picture " + ((double)drawn.Height / drawn.Width).ToString("0.0") + " times as high as wide");
                // "left" needs the band to start within 4 pixels of the picture's left edge and to
                // cover more than nine tenths of its height (integer arithmetic).
                report.Add("page: band " + (blue.Left - drawn.Left < 4 && blue.Height > drawn.Height * 9 / 10 ? "left" : "elsewhere"));
            }
        }

        [Fact]
        public void MailWithoutAMailProgramSaysSo()
        {
            Picture();
            string[] report = Run(Mail);

            NoErrors(report);
            Assert.Contains("message: No e-mail program was found, or it could not be started.", report);
        }

        static void Mail(MainForm form, List<string> report)
        {
            OpenFirstPicture(form);
            // No answers are given, so the resulting message box is closed with its leftmost
            // button.
            Windows.Run(report, () => AppRun.Get<ButtonStrip>(form, "DoctoolEdit").SelectedIndex = 10);
        }

        /// <summary>Needs tesseract-ocr: the OCR program stays up showing the text it read.</summary>
        [Fact]
        public void OcrStartsTheOcrProgramOnTheOpenPicture()
        {
            Picture();
            string[] report = Run(Ocr);

            NoErrors(report);
            string picture = Path.Combine("C:", "Users", "Public", "Documents", "picture", "a.jpg").Replace('\\', '/');
            // Backslashes in both the expected path and the report line become slashes, so either
            // separator matches.
            Assert.Contains(report, r => r.StartsWith("ocr: OCR.exe bjdcbxl33-#3 ") && r.Replace('\\', '/').EndsWith(picture + " NO NO 0x0409.ini running"));
        }

        static void Ocr(MainForm form, List<string> report)
        {
            OpenFirstPicture(form);
            // Index 9 starts the OCR program; the five-second pump gives it time to appear among
            // the processes.
            Windows.Run(report, () => AppRun.Get<ButtonStrip>(form, "DoctoolEdit").SelectedIndex = 9);
            AppRun.Pump(5000);
            foreach (Process p in Process.GetProcesses())
            {
                string[] args;
                try
                {
                    // /proc/<pid>/cmdline holds the arguments separated by NUL characters, with a
                    // trailing NUL that would otherwise leave an empty last entry.
                    args = File.ReadAllText("/proc/" + p.Id + "/cmdline").TrimEnd('\0').Split('\0');
                }
                catch (IOException)
                {
                    // A process that ends or cannot be read between listing and reading is
                    // skipped.
                    continue;
                }
                // The executable is looked for by suffix, because the command line can begin with
                // a host program before it.
                int exe = Array.FindIndex(args, a => a.EndsWith("OCR.exe"));
                if (exe < 0 || !args.Contains("bjdcbxl33-#3")) continue;
                // Only the arguments after the executable are recorded, with whether it is still
                // up; it is then killed so it does not outlive the test.
                report.Add("ocr: OCR.exe " + string.Join(" ", args.Skip(exe + 1)) + (p.HasExited ? " ended" : " running"));
                p.Kill();
            }
        }

        [Fact]
        public void WithoutAnOpenPictureExportPrintAndMailAskForOne()
        {
            string[] report = Run(NothingOpen);

            NoErrors(report);
            // Five jobs were started with nothing open: Word, Excel, and strip tools 7, 8 and 10.
            // Each must show the same message.
            Assert.Equal(5, report.Count(r => r == "message: No file is open. Open or capture a picture first."));
        }

        static void NothingOpen(MainForm form, List<string> report)
        {
            // The document page is shown, but nothing on it is opened.
            form.TabBarSelectedIndex = 1;
            AppRun.Pump(500);
            ButtonStrip edit = AppRun.Get<ButtonStrip>(form, "DoctoolEdit");
            Windows.Run(report, () => AppRun.Get<ToolStripMenuItem>(form, "btWord").PerformClick());
            Windows.Run(report, () => AppRun.Get<ToolStripMenuItem>(form, "btExcel").PerformClick());
            // Each Run completes before the next iteration, so every tool is tried in its own
            // pass.
            foreach (int tool in new[] { 7, 8, 10 })
                Windows.Run(report, () => edit.SelectedIndex = tool);
        }

        // ---- application ----

        [Fact]
        public void ALanguageMenuItemSavesTheLanguageAndRelabelsTheWindow()
        {
            string[] report = Run(German);

            NoErrors(report);
            // The switch must be written to GXCapture.ini, and each relabelled text is compared
            // with the entry LangText reads from the same language file.
            string settings = File.ReadAllText(Path.Combine(MadeDocuments(Path.Combine("setting", "app")), "GXCapture.ini"));
            Assert.Contains("Language=0x0407.ini", settings);
            Assert.Contains("exit item: " + LangText("0x0407.ini", "toolStrip1", "Text_btExit"), report);
            Assert.Contains("settings item: " + LangText("0x0407.ini", "MainForm", "Text_mnSetting"), report);
            Assert.Contains("tool: " + LangText("0x0407.ini", "videoTool", "Text_Bt2"), report);
            Assert.Contains("image panel: " + LangText("0x0407.ini", "VideoAdj", "Text_CkNoClip"), report);
            Assert.Contains("file list menu: " + LangText("0x0407.ini", "MainForm", "Text_mnRightOpen"), report);
        }

        static void German(MainForm form, List<string> report)
        {
            // After the click, the texts are read from several separate parts of the window: the
            // toolbar, the menu, the video tool, the image panel and the list's context menu.
            AppRun.Get<ToolStripMenuItem>(form, "tsmnDeutsch").PerformClick();
            AppRun.Pump(500);
            report.Add("exit item: " + AppRun.Get<ToolStripMenuItem>(form, "btExit").Text);
            report.Add("settings item: " + AppRun.Get<ToolStripMenuItem>(form, "mnSetting").Text);
            report.Add("tool: " + AppRun.Get<VideoTool>(form, "videoTool").Bt2.Text);
            report.Add("image panel: " + AppRun.Get<VideoAdj>(form, "videoAdj").CkNoClip.Text);
            report.Add("file list menu: " + AppRun.Get<ContextMenuStrip>(form, "mnListViewRight").Items["mnRightOpen"].Text);
        }

        [Fact]
        public void AfterALanguageSwitchMessagesComeInThatLanguage()
        {
            string[] report = Run(JapaneseMessage);

            NoErrors(report);
            // The expected message is the fifth "/"-separated part (index 4) of MessageBox entry
            // 30 in that language file.
            Assert.Contains("message: " + LangText("0x0411.ini", "MessageBox", "30").Split('/')[4], report);
        }

        static void JapaneseMessage(MainForm form, List<string> report)
        {
            // The language is switched before the PDF tool runs on an empty document page, so the
            // "no file open" message comes up in the new language.
            AppRun.Get<ToolStripMenuItem>(form, "tsmnJapanese").PerformClick();
            form.TabBarSelectedIndex = 1;
            AppRun.Pump(500);
            Windows.Run(report, () => AppRun.Get<ButtonStrip>(form, "DoctoolEdit").SelectedIndex = 8);
        }

        [Fact]
        public void SettingsSaveThePictureFolderPointTheCameraThereAndListIt()
        {
            string folder = MadeDocuments("pictures2");
            // A single 40×30 PNG gives the new folder exactly one file to list.
            using (Bitmap b = new Bitmap(40, 30)) b.Save(Path.Combine(folder, "b.png"), ImageFormat.Png);
            // With the stand-in camera (closed by the serial gate, still the selected camera).
            string[] report = AppRun.Start(dir, Settings);

            NoErrors(report);
            // The settings file must hold the new folder, the camera's snapshot folder must follow
            // it, and the document list must show that folder's one file.
            string settings = File.ReadAllText(Path.Combine(MadeDocuments(Path.Combine("setting", "app")), "GXCapture.ini"));
            Assert.Contains(@"PictureSavePath=C:\Users\Public\Documents\pictures2", settings);
            Assert.Contains(@"camera snapshots: C:\Users\Public\Documents\pictures2", report);
            Assert.Contains("files: b.png", report);
        }

        static void Settings(MainForm form, List<string> report)
        {
            // The answer is typed into the settings window's picture-folder box before its OK is
            // clicked.
            Windows.Run(report, () => AppRun.Get<ToolStripMenuItem>(form, "mnSetting").PerformClick(), @"C:\Users\Public\Documents\pictures2");
            report.Add("camera snapshots: " + AppRun.Get<FrameClass>(form, "frame").SelectedCam.SnapDir);
            form.TabBarSelectedIndex = 1;
            AppRun.Pump(1500);
            // The item texts are joined with commas, so exactly one file gives "b.png".
            report.Add("files: " + string.Join(",", AppRun.Get<ListViewEx>(form, "lvDoc").Items.Cast<ListViewItem>().Select(i => i.Text)));
        }

        [Fact]
        public void AboutShowsTheProductAndVersion()
        {
            string[] report = Run(About);

            NoErrors(report);
            Assert.Contains("window: Veltetec.AboutForm About GXCapture", report);
            Assert.Contains("about: Product: GXCapture | Version: 8.1", report);
        }

        static void About(MainForm form, List<string> report)
        {
            Windows.Run(report, () => AppRun.Get<ToolStripMenuItem>(form, "tsmnAbout").PerformClick());
            // Windows.Run only records the About window and leaves it open; it is read through the
            // form's fmAboutSet field and then closed here.
            AboutForm about = AppRun.Get<AboutForm>(form, "fmAboutSet");
            report.Add("about: " + about.lbProduct.Text + " | " + about.lbVersion.Text);
            about.Close();
        }

        [Fact]
        public void HelpHasItsManualBesideTheProgram()
        {
            string[] report = Run(Help);

            NoErrors(report);
            Assert.Contains(report, r => r.StartsWith("manual: %PDF"));
        }

        static void Help(MainForm form, List<string> report)
        {
            Windows.Run(report, () => AppRun.Get<ToolStripMenuItem>(form, "tsmnHelp").PerformClick());
            string manual = Path.Combine(Application.StartupPath, "help", "User Manual of Micro Scanner Simplified Chinese_V2.1.pdf");
            // The first four characters of the file are compared with a PDF header; "missing" is
            // reported if the file is absent.
            report.Add("manual: " + (File.Exists(manual) ? File.ReadAllText(manual).Substring(0, 4) : "missing"));
        }

        [Fact]
        public void ExitAsksFirstAndNoKeepsTheProgramOpen()
        {
            string[] report = Run(ExitNo);

            NoErrors(report);
            Assert.Contains("message: Exit the program?", report);
            Assert.Contains("open: True", report);
        }

        static void ExitNo(MainForm form, List<string> report)
        {
            // "No" matches a button text in the confirmation box, so that button is clicked
            // instead of the leftmost one.
            Windows.Run(report, () => AppRun.Get<ToolStripMenuItem>(form, "btExit").PerformClick(), "No");
            // The form must still be visible and not disposed after the answer.
            report.Add("open: " + (form.Visible && !form.IsDisposed));
        }

        // ---- helpers ----

        /// <summary>A text of a language file beside the program (setting\Lang).</summary>
        static string LangText(string file, string section, string key)
        {
            // The file is looked for under setting/Lang beside MainForm's assembly.
            string path = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "setting", "Lang", file);
            string current = null;
            foreach (string line in File.ReadAllLines(path))
            {
                string t = line.Trim();
                // A header line sets the current section; key lines are matched only inside the
                // requested section.
                if (t.StartsWith("[")) current = t.Trim('[', ']');
                else if (current == section && t.StartsWith(key + "=")) return t.Substring(key.Length + 1);
            }
            // A missing section or key throws, naming both.
            throw new KeyNotFoundException(section + "/" + key);
        }

        /// <summary>The document page with the first listed picture opened by a double click.</summary>
        static void OpenFirstPicture(MainForm form)
        {
            // Switching to page 1 and pumping for 1.5 s lets the document list fill before its
            // first item is used.
            form.TabBarSelectedIndex = 1;
            AppRun.Pump(1500);
            ListView list = AppRun.Get<ListViewEx>(form, "lvDoc");
            list.Items[0].Selected = true;
            // The private double-click handler is called directly, with the list as sender and a
            // left double click at (10, 10), after the first item is selected.
            AppRun.Call(form, "lvDoc_MouseDoubleClick", list, new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0));
            AppRun.Pump(300);
        }

        /// <summary>
        /// Runs a job while answering, as a user would, the windows it opens (each recorded as
        /// "window: type title"): a message box ("message: text") with the next answer if that is
        /// one of its buttons, else its first button; a file dialog with the next answer as file
        /// name; the print dialog with OK; the settings with the next answer as picture folder and
        /// OK. Mono's print preview ("window: print preview", once it has printed) and error boxes
        /// ("system message: text") are closed.
        /// </summary>
        internal static class Windows
        {
            /// <summary>
            /// Flags for reaching the private fields of the platform's dialog forms.
            /// </summary>
            const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

            public static void Run(List<string> report, Action job, params string[] answers)
            {
                // Answers are used in order; a file dialog or the settings window takes one
                // without checking it, so a job that opens one must be given an answer.
                Queue<string> queue = new Queue<string>(answers);
                // Each window is handled only once, even if it stays open, as the About window
                // does.
                HashSet<Form> seen = new HashSet<Form>();
                // A Windows Forms timer ticks on the UI thread, so it keeps firing while the job
                // waits in a modal dialog's message loop.
                Timer timer = new Timer { Interval = 200 };
                timer.Tick += delegate
                {
                    // The open forms are copied first, because answering a window can close it
                    // while the loop is running.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (f is MainForm || !f.Visible || seen.Contains(f)) continue;
                        if (f is PrintPreviewDialog)
                        {
                            // Closed once it has made its pages (on its first paint).
                            if (Field(Field(f, "print_preview"), "page_infos") == null) continue;
                            seen.Add(f);
                            report.Add("window: print preview");
                            f.Close();
                            continue;
                        }
                        seen.Add(f);
                        report.Add("window: " + f.GetType().FullName + " " + f.Text);
                        // File and print dialogs show up as a DialogForm; the dialog object is
                        // found in its private owner field.
                        object owner = f.GetType().Name == "DialogForm" ? Field(f, "owner") : null;
                        if (f is MsgBox)
                        {
                            // The message text is the texts of all its labels joined with spaces.
                            report.Add("message: " + string.Join(" ", f.Controls.OfType<Label>().Select(c => c.Text)));
                            // Buttons are sorted left to right, so buttons[0] is the leftmost one.
                            Button[] buttons = f.Controls.OfType<Button>().OrderBy(b => b.Left).ToArray();
                            // The next answer is only peeked; it is used up only if a button
                            // carries that text, and otherwise stays for a later window.
                            Button answer = queue.Count > 0 ? buttons.FirstOrDefault(b => b.Text == queue.Peek()) : null;
                            if (answer != null) queue.Dequeue();
                            (answer ?? buttons[0]).PerformClick();
                        }
                        else if (owner is FileDialog)
                        {
                            ((ComboBox)Field(owner, "fileNameComboBox")).Text = queue.Dequeue();
                            ((Button)Field(owner, "openSaveButton")).PerformClick();
                        }
                        else if (owner is PrintDialog)
                        {
                            ((Button)Field(owner, "accept_button")).PerformClick();
                        }
                        else if (f is AdSetForm)
                        {
                            AdSetForm settings = (AdSetForm)f;
                            // The next answer becomes the picture folder before OK is clicked.
                            settings.txtAdSnapPicDir.Text = queue.Dequeue();
                            settings.btAdSetOK.PerformClick();
                        }
                        else if (f.GetType().Name == "MessageBoxForm")
                        {
                            // The box's text comes from its private msgbox_text field; the box is
                            // then closed.
                            report.Add("system message: " + Field(f, "msgbox_text"));
                            f.Close();
                        }
                    }
                };
                timer.Start();
                try
                {
                    job();
                    // The one-second pump lets windows that open late still be answered before the
                    // timer is disposed.
                    AppRun.Pump(1000);
                }
                finally
                {
                    // The timer is disposed even if the job throws, so it cannot answer windows in
                    // a later job.
                    timer.Dispose();
                }
            }

            static object Field(object o, string name)
            {
                // Base types are searched one by one, because GetField on a derived type does not
                // return private fields declared in a base class.
                for (Type t = o.GetType(); t != null; t = t.BaseType)
                {
                    FieldInfo f = t.GetField(name, Any);
                    if (f != null) return f.GetValue(o);
                }
                throw new MissingFieldException(name);
            }
        }
    }
}
