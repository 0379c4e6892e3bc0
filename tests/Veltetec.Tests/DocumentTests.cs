using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AxKoDrawLib;
using Veltetec.oComponent;
using Veltetec.oTool;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>
    /// The document page and its file list. The program runs without a
    /// camera on a.jpg (40x30) and b.png (50x20) in its picture folder, pictures red on the left and
    /// blue on the right; each check enters the page by its tab and works it as a user does.
    /// </summary>
    public class DocumentTests : WorkFolder
    {
        /// <summary>Runs the program on a.jpg, b.png and the extra files ("folder/name").</summary>
        string[] Run(AppRun.Check check, params string[] extra)
        {
            // The two pictures differ in size, so the size in a "canvas:" line alone tells which
            // one a pane holds: 40x30 is a.jpg, 50x20 is b.png.
            Picture("picture/a.jpg", 40, 30);
            Picture("picture/b.png", 50, 20);
            // Extra files are 10x10 pictures when they end in .jpg or .png; any other extension,
            // such as .pdf, .avi or .rtf, gets a text file.
            foreach (string f in extra) Picture(f, 10, 10);
            string[] report = AppRun.Start(dir, check, "VELTETEC_CAMERAS", "0");
            // A report line starting with "error" fails the check before any expected lines are
            // compared.
            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            return report;
        }

        /// <summary>
        /// A picture's left half is red and the rest is blue; w / 2 rounds down, so 40 wide gives
        /// red columns 0 to 19.
        /// </summary>
        void Picture(string file, int w, int h)
        {
            // The type folder is made first, because neither File.WriteAllText nor Bitmap.Save
            // creates a missing folder.
            Directory.CreateDirectory(Path.GetDirectoryName(Documents(file)));
            // A file that is not a picture only needs to exist for the list, so its own name is
            // its content.
            if (!file.EndsWith(".jpg") && !file.EndsWith(".png"))
            {
                File.WriteAllText(Documents(file), file);
                return;
            }
            using (Bitmap b = new Bitmap(w, h))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(Color.Blue);
                    g.FillRectangle(Brushes.Red, 0, 0, w / 2, h);
                }
                // The format follows the extension, so a.jpg is a real JPEG; the resize check
                // depends on that when it expects a JPEG to stay a JPEG.
                b.Save(Documents(file), file.EndsWith(".png") ? ImageFormat.Png : ImageFormat.Jpeg);
            }
        }

        string Size(string file)
        {
            // Image.FromFile keeps the file locked until the image is disposed, so the using block
            // lets the program overwrite the file afterwards.
            using (Image img = Image.FromFile(Documents(file))) return img.Width + "x" + img.Height;
        }

        /// <summary>Blue on the left: the picture was saved mirrored.</summary>
        bool Mirrored(string file)
        {
            // Column 1 at mid-height is red in the picture as written. If blue is stronger there,
            // the left and right halves have swapped.
            using (Bitmap b = new Bitmap(Documents(file)))
                return b.GetPixel(1, b.Height / 2).B > b.GetPixel(1, b.Height / 2).R;
        }

        // ---- entering the document page ----

        [Fact]
        public void TheTabOpensTheDocumentPageOnTheLastFileInOneScreen()
        {
            string[] report = Run(EnterPage);
            // There are four colour entries while only one screen shows, because the pick reaches
            // every canvas in KoWindows, shown or not.
            Assert.Equal(new[] { "mode: Doc 1", "canvas: b.png 50x20", "screens: 1 next/previous: True",
                "colour: 1 00FF00,1 00FF00,1 00FF00,1 00FF00" }, report);
        }

        static void EnterPage(MainForm form, List<string> report)
        {
            Enter(form, report);
            report.Add("mode: " + Frame(form).AppMode + " " + AppRun.Get<TabControl>(form, "tabTool").SelectedIndex);
            Canvas(form, report);
            // The next/previous buttons show only with one screen; the two- and four-screen check
            // expects them hidden.
            report.Add("screens: " + Windows(form).ScreenNumber + " next/previous: " + AppRun.Get<Control>(form, "btNextPicture").Visible);
            // DocEventProc wired the page's colour picker: a colour picked goes to every canvas
            AppRun.Get<drawsetting>(form, "Docdrawset").KoColorPicker.SelectedRGBColor = Color.Lime;
            // The second value of each pair is printed as six hex digits, so Color.Lime reads
            // 00FF00.
            report.Add("colour: " + string.Join(",", Windows(form).KoWindows.Select(w => w.KoGetParam(38, 0) + " " + w.KoGetParam(0, 0).ToString("X6"))));
        }

        [Fact]
        public void WithAnEmptyListTheDocumentPageOpensABlankPicture()
        {
            // No pictures are written here, so the picture folder is empty when the page opens.
            string[] report = AppRun.Start(dir, EnterPage, "VELTETEC_CAMERAS", "0");
            Assert.DoesNotContain(report, r => r.StartsWith("error"));
            Assert.Equal("mode: Doc 1", report[0]);
            // Two spaces follow the colon: the pane has no file path (null becomes ""), so the
            // name is empty and only the size follows.
            Assert.StartsWith("canvas:  ", report[1]);
        }

        // ---- the list: type filter, reload, views, slideshow ----

        [Fact]
        public void TheTypeFilterListsOneKindOfFileAndAllListsEveryFolder()
        {
            string[] report = Run(Filter, "pdf/c.pdf", "video/d.avi", "ocr/e.rtf");
            Assert.Equal(new[] { "1: a.jpg,b.png", "2: c.pdf", "3: d.avi", "4: e.rtf", "0: a.jpg,b.png,c.pdf,d.avi,e.rtf" }, report);
        }

        static void Filter(MainForm form, List<string> report)
        {
            Enter(form, report);
            // Index 0 (All) comes last, so the four single-type views (1 picture, 2 pdf, 3 video,
            // 4 ocr) are seen before the list that spans every folder.
            foreach (int i in new[] { 1, 2, 3, 4, 0 })
            {
                AppRun.Get<ComboBoxEx>(form, "cbFileTypeFilter").SelectedIndex = i;
                report.Add(i + ": " + Listed(form));
            }
        }

        [Fact]
        public void AFileThatAppearsInTheWatchedFolderIsListed()
        {
            Assert.Equal(new[] { "listed: a.jpg,b.png,z.jpg" }, Run(Appear));
        }

        static void Appear(MainForm form, List<string> report)
        {
            Enter(form, report);
            // The test makes this copy, not the program, so only the folder watch can bring z.jpg
            // into the list.
            File.Copy("C:/Users/Public/Documents/picture/a.jpg", "C:/Users/Public/Documents/picture/z.jpg");
            AppRun.Pump(1500);   // the folder watch, message 24577, the 200 ms reload timer
            report.Add("listed: " + Listed(form));
        }

        [Fact]
        public void TheDetailsViewFillsThePanelAndASecondClickGivesItBack()
        {
            Assert.Equal(new[] { "details: Details tools False", "back: LargeIcon tools True" }, Run(Views));
        }

        static void Views(MainForm form, List<string> report)
        {
            Enter(form, report);
            // Bt0 of DoclistThumbnail toggles the details view, and DoctoolEdit is hidden while
            // the details view fills the panel.
            Control details = AppRun.Get<ButtonStrip>(form, "DoclistThumbnail").Bt0, tools = AppRun.Get<Control>(form, "DoctoolEdit");
            ListView list = AppRun.Get<ListViewEx>(form, "lvDoc");
            Click(details);
            report.Add("details: " + list.View + " tools " + tools.Visible);
            // The same button clicked again brings back LargeIcon and the edit bar.
            Click(details);
            report.Add("back: " + list.View + " tools " + tools.Visible);
        }

        [Fact]
        public void TheSlideshowShowsTheFirstFilePauseHoldsItAndStopReturnsToTheOpenFile()
        {
            // The open file stays b.png while the show puts a.jpg (40x30) on the canvas; the pause
            // holds it past the next 3 s tick.
            Assert.Equal(new[] { "canvas: b.png 40x30", "paused:", "canvas: b.png 40x30", "stopped:", "canvas: b.png 50x20" }, Run(Slideshow));
        }

        static void Slideshow(MainForm form, List<string> report)
        {
            Enter(form, report);
            // Bt2 starts the slideshow.
            Click(AppRun.Get<ButtonStrip>(form, "DoclistThumbnail").Bt2);
            // 3.5 s covers one 3 s tick, so the show has put a.jpg, the first file, on the canvas
            // in place of b.png.
            AppRun.Pump(3500);
            Canvas(form, report);
            Item(form, "mnRightPause");
            // Without the pause this second wait would pass another tick; with it the canvas still
            // holds a.jpg's 40x30.
            AppRun.Pump(3500);
            report.Add("paused:");
            Canvas(form, report);
            // Stop puts back the open file's own picture, b.png at 50x20.
            Item(form, "mnRightStop");
            report.Add("stopped:");
            Canvas(form, report);
        }

        [Fact]
        public void TheSlideshowTimerReachesTheCanvasOnTheWindowsThread()
        {
            // The timer ticks on a pool thread; the canvas, like the control in its window's
            // apartment, takes the call on the window's thread (its zoom event tells where).
            Assert.Equal(new[] { "canvas: b.png 40x30", "on the window's thread: True" }, Run(SlideshowThread));
        }

        static void SlideshowThread(MainForm form, List<string> report)
        {
            Enter(form, report);
            Click(AppRun.Get<ButtonStrip>(form, "DoclistThumbnail").Bt2);
            // Taken before any tick. Every zoom event must come on this thread for the check to
            // print True.
            System.Threading.Thread window = System.Threading.Thread.CurrentThread;
            var threads = new List<bool>();
            // The lock is there because the handler may run on another thread, and List<T> is not
            // safe to change from two threads at once.
            Windows(form).KoWindows[Windows(form).SelectedWindowIndex].OnZoomChanged += (s, e) => { lock (threads) threads.Add(System.Threading.Thread.CurrentThread == window); };
            AppRun.Pump(3500);
            Canvas(form, report);
            Item(form, "mnRightStop");
            // Distinct reduces the flags to "True" only when every event came on the window's
            // thread. A mix prints two values, and no events print an empty string.
            report.Add("on the window's thread: " + string.Join(",", threads.Distinct()));
        }

        // ---- open: double-click, next/previous ----

        [Fact]
        public void DoubleClickOpensTheFileAndAfterAChangeSavesItFirst()
        {
            Assert.Equal(new[] { "canvas: a.jpg 40x30", "message: The document has been changed. Save the changes?", "canvas: b.png 50x20" }, Run(Open));
            // The first message button saved a.jpg flipped before b.png opened.
            Assert.True(Mirrored("picture/a.jpg"));
        }

        static void Open(MainForm form, List<string> report)
        {
            Enter(form, report);
            DoubleClick(Select(form, "a.jpg"));
            // Canvas saves the pane and clears its changed flag, so the flip must come after this
            // call for the save question to appear.
            Canvas(form, report);
            // a change, then another file: message 17, Yes saves a.jpg first
            Windows(form).KoWindows[0].KoFlip(0);
            DoubleClick(Select(form, "b.png"));
            Canvas(form, report);
        }

        [Fact]
        public void NextAndPreviousPictureStepThroughTheListAndStopAtBothEnds()
        {
            Assert.Equal(new[] { "message: This is the last picture.", "canvas: a.jpg 40x30",
                "message: This is the first picture.", "canvas: a.jpg 40x30", "canvas: b.png 50x20" }, Run(Step));
        }

        static void Step(MainForm form, List<string> report)
        {
            Enter(form, report);
            Control next = AppRun.Get<Veltetec.oTool.DoclistView.NextPicture>(form, "btNextPicture").BtNextPic;
            Control previous = AppRun.Get<Veltetec.oTool.DoclistView.PrePicture>(form, "btPrePictrue").BtPrePic;
            // The page opens on b.png, the last file, so this first Next gives only the message.
            Click(next);
            Click(previous);
            Canvas(form, report);
            // a.jpg is first, so this Previous gives the message and the canvas keeps a.jpg.
            Click(previous);
            Canvas(form, report);
            Click(next);
            Canvas(form, report);
        }

        // ---- the list's right-click menu ----

        [Fact]
        public void CopyAndPasteAddACopyAndCutAndPasteMovesAFileToTheFolderOfItsType()
        {
            // The list reads the same after the move; only the folder holding x.jpg changes, and
            // the file checks that follow confirm it.
            Assert.Equal(new[] { "copied: a (2).jpg,a.jpg,b.png,x.jpg", "moved: a (2).jpg,a.jpg,b.png,x.jpg" }, Run(CopyPaste, "pdf/x.jpg"));
            Assert.True(File.Exists(Documents("picture/a (2).jpg")) && File.Exists(Documents("picture/x.jpg")) && !File.Exists(Documents("pdf/x.jpg")));
        }

        static void CopyPaste(MainForm form, List<string> report)
        {
            Enter(form, report);
            Select(form, "a.jpg");
            Menu(form, "mnRightCopy");
            // A paste into the folder that already holds a.jpg names the copy "a (2).jpg".
            Menu(form, "mnRightPaste");
            report.Add("copied: " + Listed(form));
            // a picture in the PDF folder, cut and pasted, moves to the picture folder
            Select(form, "x.jpg");
            Menu(form, "mnRightCut");
            Menu(form, "mnRightPaste");
            report.Add("moved: " + Listed(form));
        }

        [Fact]
        public void DeleteFromTheMenuRemovesTheFileAndTheCanvasShowsTheOneBefore()
        {
            // b.png was the last file, so after its deletion the canvas falls back to a.jpg, the
            // one before it.
            Assert.Equal(new[] { "listed: a.jpg", "canvas: a.jpg 40x30" }, Run(MenuDelete));
            Assert.False(File.Exists(Documents("picture/b.png")));
        }

        static void MenuDelete(MainForm form, List<string> report)
        {
            Enter(form, report);
            Select(form, "b.png");
            Menu(form, "mnRightDel");
            report.Add("listed: " + Listed(form));
            Canvas(form, report);
        }

        [Fact]
        public void RenameFromTheMenuRenamesTheFileWithTheNameTyped()
        {
            // The renamed file keeps its place in the list: c.jpg stays ahead of b.png.
            Assert.Equal(new[] { "listed: c.jpg,b.png" }, Run(Rename));
            Assert.True(File.Exists(Documents("picture/c.jpg")) && !File.Exists(Documents("picture/a.jpg")));
        }

        static void Rename(MainForm form, List<string> report)
        {
            Enter(form, report);
            ListView list = Select(form, "a.jpg");
            Menu(form, "mnRightRename");
            // the list's name editor (Mono keeps it in the list's item area): type, press Enter
            object items = typeof(ListView).GetField("item_control", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list);
            TextBox box = (TextBox)items.GetType().GetField("edit_text_box", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(items);
            box.Text = "c.jpg";
            // OnKeyDown is called directly with Enter to commit the edit, as a key press would.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
            report.Add("listed: " + Listed(form));
        }

        [Fact]
        public void MergeMakesAPdfOfTheSelectedPicturesAndIsOfferedOnlyForSeveral()
        {
            string[] report = Run(Merge);
            string pdf = Assert.Single(Directory.GetFiles(Documents("pdf"), "*.pdf"));
            // The name is fourteen digits followed by .pdf.
            Assert.Matches(@"^\d{14}\.pdf$", Path.GetFileName(pdf));
            // The \b keeps "/Type /Pages" out of the count, so 2 means one page per selected
            // picture.
            Assert.Equal(2, Regex.Matches(File.ReadAllText(pdf), @"/Type /Page\b").Count);
            // The PDF, whose name is all digits, is listed ahead of a.jpg.
            Assert.Equal(new[] { "one: merge False mail True", "two: merge True mail False", "listed: " + Path.GetFileName(pdf) + ",a.jpg,b.png" }, report);
        }

        static void Merge(MainForm form, List<string> report)
        {
            Enter(form, report);
            foreach (string[] files in new[] { new[] { "a.jpg" }, new[] { "a.jpg", "b.png" } })
            {
                Select(form, files);
                // The Opening handler sets the items' Enabled state; it is called directly because
                // no real right-click happens.
                AppRun.Call(form, "mnRight_Opening", null, new System.ComponentModel.CancelEventArgs());
                report.Add((files.Length == 1 ? "one" : "two") + ": merge " + AppRun.Get<ToolStripItem>(form, "mnRightToPdf").Enabled
                    + " mail " + AppRun.Get<ToolStripItem>(form, "mnRightEmail").Enabled);
            }
            // The loop's last pass left both pictures selected, so the merge takes the two of
            // them.
            Menu(form, "mnRightToPdf");
            report.Add("listed: " + Listed(form));
        }

        [Fact]
        public void EmailStagesTheFileAndWithoutAMailProgramSaysSo()
        {
            Assert.Equal(new[] { "message: No e-mail program was found, or it could not be started." }, Run(Mail));
            Assert.True(File.Exists(Documents("a.jpg")));   // no c:\ here: staged in the public documents
        }

        static void Mail(MainForm form, List<string> report)
        {
            Enter(form, report);
            Select(form, "a.jpg");
            Menu(form, "mnRightEmail");
        }

        // ---- document file operations ----

        [Fact]
        public void OpenCopiesAPictureFromElsewhereIntoThePictureFolderAndAsksBeforeReplacingOne()
        {
            Directory.CreateDirectory(Path.Combine(dir, "elsewhere"));
            // o.png is written outside the documents folders at 33x22, a size neither a.jpg nor
            // b.png has.
            using (Bitmap b = new Bitmap(33, 22)) b.Save(Path.Combine(dir, "elsewhere", "o.png"), ImageFormat.Png);
            Assert.Equal(new[] { "dialog: o.png", "canvas: o.png 33x22", "listed: a.jpg,b.png,o.png",
                "dialog: o.png", "message: A file with this name already exists. Replace it?", "canvas: o.png 33x22" }, Run(OpenFile));
            Assert.Equal("33x22", Size("picture/o.png"));
        }

        static void OpenFile(MainForm form, List<string> report)
        {
            Enter(form, report);
            answers.Enqueue("elsewhere/o.png");
            Item(form, "Menu1OpenFile");
            Canvas(form, report);
            report.Add("listed: " + Listed(form));
            // The same file a second time reaches the replace question. Its first button replaces,
            // and o.png stays 33x22.
            answers.Enqueue("elsewhere/o.png");
            Item(form, "t_Open");
            Canvas(form, report);
        }

        [Fact]
        public void NewAsksToSaveTheChangedPictureAndSavingTheNewOneAsksForAName()
        {
            Assert.Equal(new[] { "message: The document has been changed. Save it before creating a new one?", "new: ''",
                "message: The document has been changed. Save it before creating a new one?", "dialog: cancel", "kept: True",
                "dialog: n.png", "listed: a.jpg,b.png,n.png" }, Run(NewSave));
            Assert.True(Mirrored("picture/b.png"));
        }

        static void NewSave(MainForm form, List<string> report)
        {
            Enter(form, report);
            // The flip marks b.png as changed. New then asks, the first button saves it, and the
            // canvas gets an empty path.
            Windows(form).KoWindows[0].KoFlip(0);
            Tool(form, 0);
            report.Add("new: '" + Frame(form).CurFilePath[0] + "'");
            // the new picture changed, New again, Save, and the name dialog cancelled: it stays
            Windows(form).KoWindows[0].KoFlip(0);
            Tool(form, 0);
            report.Add("kept: " + (Windows(form).KoWindows[0].KoCheckModify() != 0));
            answers.Enqueue("n.png");
            Item(form, "btFileMenu1SavePicture");
            // The list reloads after the save, so the pump waits before the list is read.
            AppRun.Pump(800);
            report.Add("listed: " + Listed(form));
        }

        [Fact]
        public void SaveAsWritesACopyThatIsListedAndNeedsAnOpenFile()
        {
            Assert.Equal(new[] { "dialog: s.png", "listed: a.jpg,b.png,s.png", "canvas: b.png 50x20",
                "message: No file is open. Open or capture a picture first." }, Run(SaveAs));
            Assert.Equal("50x20", Size("picture/s.png"));
        }

        static void SaveAs(MainForm form, List<string> report)
        {
            Enter(form, report);
            answers.Enqueue("s.png");
            Item(form, "btFileMenu1SaveAs");
            report.Add("listed: " + Listed(form));
            // Save As writes a copy, but b.png stays the open file at 50x20.
            Canvas(form, report);
            // After New no file is open, so Save As only gives the message.
            Tool(form, 0);
            Item(form, "btFileMenu1SaveAs");
        }

        [Fact]
        public void PrintSavesThePictureAndPutsItTurnedUprightOnThePage()
        {
            // b.png (50x20, red left) mirrored on the canvas, turned upright: red above blue
            Assert.Equal(new[] { "print dialog", "page: red over blue" }, Run(Print));
            Assert.True(Mirrored("picture/b.png"));
        }

        static void Print(MainForm form, List<string> report)
        {
            Enter(form, report);
            // The flip is saved into b.png before printing, which the Mirrored check afterwards
            // confirms.
            Windows(form).KoWindows[0].KoFlip(0);
            Tool(form, 7);
        }

        [Fact]
        public void PdfWritesTheOpenPictureAsAPdfAndNeedsAnOpenFile()
        {
            Assert.Equal(new[] { "dialog: p.pdf", "listed: a.jpg,b.png,p.pdf", "message: No file is open. Open or capture a picture first." }, Run(Pdf));
            // 40 by 30 is a.jpg's size, so the PDF holds the picture that was open.
            Assert.Contains("/Subtype /Image /Width 40 /Height 30", File.ReadAllText(Documents("pdf/p.pdf")));
        }

        static void Pdf(MainForm form, List<string> report)
        {
            Enter(form, report);
            DoubleClick(Select(form, "a.jpg"));
            answers.Enqueue("p.pdf");
            Tool(form, 8);
            AppRun.Pump(800);
            report.Add("listed: " + Listed(form));
            // After New no file is open, so PDF gives only the message.
            Tool(form, 0);
            Tool(form, 8);
        }

        [Fact]
        public void DeleteAsksThenRemovesTheOpenFileAndShowsTheNextOne()
        {
            Assert.Equal(new[] { "message: Delete the selected file?", "listed: b.png", "canvas: b.png 50x20" }, Run(Delete));
            Assert.False(File.Exists(Documents("picture/a.jpg")));
        }

        static void Delete(MainForm form, List<string> report)
        {
            Enter(form, report);
            DoubleClick(Select(form, "a.jpg"));
            // Button 11 asks first; the first button (Yes) deletes a.jpg, and b.png, the next
            // file, takes the canvas.
            Tool(form, 11);
            report.Add("listed: " + Listed(form));
            Canvas(form, report);
        }

        // ---- compare in 2 or 4 screens ----

        [Fact]
        public void TwoAndFourScreensShowTheFollowingFilesBesideTheOpenOneOnlyOnTheDocumentPage()
        {
            Assert.Equal(new[] { "preview page: 1", "t_twoScreen: a.jpg,b.png next/previous False", "t_fourScreen: a.jpg,b.png,, next/previous False",
                "t_oneScreen: a.jpg next/previous True", "synchronised: Time zoom/rotate False", "free: None zoom/rotate True" }, Run(Screens));
        }

        static void Screens(MainForm form, List<string> report)
        {
            KoWindow wnds = Windows(form);
            // Two screens chosen on the preview page before the document page is entered leave the
            // screen count at 1.
            Item(form, "t_twoScreen");
            report.Add("preview page: " + wnds.ScreenNumber);
            Enter(form, report);
            DoubleClick(Select(form, "a.jpg"));
            foreach (string button in new[] { "t_twoScreen", "t_fourScreen", "t_oneScreen" })
            {
                Item(form, button);
                // Four screens but only two files: the panes past the end of the list have empty
                // names, hence the trailing commas.
                report.Add(button + ": " + string.Join(",", wnds.VisibleWindowIndex.Where(i => wnds.KoWindows[i].Visible).Select(i => NameOf(Frame(form).CurFilePath[i])))
                    + " next/previous " + AppRun.Get<Control>(form, "btNextPicture").Visible);
            }
            var lower = AppRun.Get<Veltetec.oTool.TheLowerToolbar.DocLowerToolbar>(form, "DoctheLowerToolbar");
            Click(lower.BtScreenSyn);
            report.Add("synchronised: " + wnds.Locked_Style + " zoom/rotate " + lower.Tezoom.Visible);
            // A second click frees the panes (None), and both zoom and rotate show again.
            Click(lower.BtScreenSyn);
            report.Add("free: " + wnds.Locked_Style + " zoom/rotate " + (lower.Tezoom.Visible && lower.TeRotate.Visible));
        }

        // ---- resize the picture ----

        [Fact]
        public void ResizeOverwritesThePictureWithTheWidthTypedKeepingItsShape()
        {
            Assert.Equal(new[] { "message: No file is open. Open or capture a picture first.", "dialog: 50 x 20", "canvas: b.png 25x10", "closed: True",
                "canvas: a.jpg 20x15" }, Run(Resize));
            Assert.Equal("25x10", Size("picture/b.png"));
            using (Image img = Image.FromFile(Documents("picture/a.jpg"))) Assert.Equal(ImageFormat.Jpeg.Guid, img.RawFormat.Guid);
        }

        static void Resize(MainForm form, List<string> report)
        {
            Enter(form, report);
            Control button = AppRun.Get<Veltetec.oTool.DocUpperbarbox.ClipSizeAdj>(form, "clipSizeAdj").BtImageSizeSet;
            // After New, the resize button gives only the message.
            Tool(form, 0);
            Click(button);
            DoubleClick(Select(form, "b.png"));
            Click(button);
            ImageSizeSet dialog = AppRun.Get<ImageSizeSet>(form, "iss");
            // The dialog opens on b.png's size, 50 x 20.
            report.Add("dialog: " + dialog.TxHH.Text + " x " + dialog.TxVV.Text);
            // Width 25 of 50 halves the picture while keeping its shape, so the height becomes 20
            // * 25 / 50 = 10.
            dialog.TxHH.Text = "25";
            dialog.BtOk.PerformClick();
            AppRun.Pump(500);   // the list reloads on a thread
            Canvas(form, report);
            report.Add("closed: " + dialog.IsDisposed);
            // a JPEG stays a JPEG
            DoubleClick(Select(form, "a.jpg"));
            Click(button);
            dialog = AppRun.Get<ImageSizeSet>(form, "iss");
            // a.jpg is 40x30, so width 20 gives 30 * 20 / 40 = 15.
            dialog.TxHH.Text = "20";
            dialog.BtOk.PerformClick();
            AppRun.Pump(500);
            Canvas(form, report);
        }

        // ---- inside the program's domain ----

        static FrameClass Frame(MainForm form)
        {
            return AppRun.Get<FrameClass>(form, "frame");
        }

        static KoWindow Windows(MainForm form)
        {
            return AppRun.Get<KoWindow>(form, "wnds");
        }

        /// <summary>The user clicks the document page's tab. From here on the message boxes and
        /// dialogs the check's clicks open are answered (OnIdle).</summary>
        static void Enter(MainForm form, List<string> report)
        {
            log = report;
            // Removing before adding keeps exactly one handler on Idle across the checks of one
            // process. log then points at this check's report.
            Application.Idle -= OnIdle;
            Application.Idle += OnIdle;
            // Index 1 is the document page's tab.
            form.TabBarSelectedIndex = 1;
            AppRun.Pump(300);
        }

        static string NameOf(string path)
        {
            // Both separators are handled. With neither, LastIndexOf gives -1 and the whole string
            // is returned; "x\y/a.jpg" gives "a.jpg".
            return path.Substring(Math.Max(path.LastIndexOf('/'), path.LastIndexOf('\\')) + 1);
        }

        /// <summary>"canvas: (name of the selected pane's file) (size of what the pane holds)"; the
        /// pane is saved to a temporary file for it, which clears its changed flag.</summary>
        static void Canvas(MainForm form, List<string> report)
        {
            KoWindow wnds = Windows(form);
            // A fresh GUID name keeps two checks from writing the same temporary file.
            string tmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(tmp, 0);
            using (Image img = Image.FromFile(tmp))
                report.Add("canvas: " + NameOf(Frame(form).CurFilePath[wnds.SelectedWindowIndex] ?? "") + " " + img.Width + "x" + img.Height);
            // The file is deleted after the using block, once the image has let go of it.
            File.Delete(tmp);
        }

        static string Listed(MainForm form)
        {
            return string.Join(",", AppRun.Get<ListViewEx>(form, "lvDoc").Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        /// <summary>Selects the named files of the list (clicks with Ctrl held).</summary>
        static ListView Select(MainForm form, params string[] names)
        {
            ListView list = AppRun.Get<ListViewEx>(form, "lvDoc");
            // Every item is set, so an earlier selection is cleared. A name not in the list
            // selects nothing, and FocusedItem becomes null.
            foreach (ListViewItem item in list.Items) item.Selected = names.Contains(item.Text);
            list.FocusedItem = list.SelectedItems.Count > 0 ? list.SelectedItems[0] : null;
            return list;
        }

        /// <summary>The list's right-click menu opens (it sets up its items) and one item is clicked.</summary>
        static void Menu(MainForm form, string item)
        {
            // The Opening handler runs first because it enables and disables the items; the merge
            // check shows it turning mnRightToPdf on only for several files.
            AppRun.Call(form, "mnRight_Opening", null, new System.ComponentModel.CancelEventArgs());
            Item(form, item);
        }

        /// <summary>A menu item or tool bar button.</summary>
        static void Item(MainForm form, string name)
        {
            AppRun.Get<ToolStripItem>(form, name).PerformClick();
        }

        /// <summary>Button n of the document page's edit bar: 0 new, 7 print, 8 PDF, 11 delete.</summary>
        static void Tool(MainForm form, int n)
        {
            ButtonStrip bar = AppRun.Get<ButtonStrip>(form, "DoctoolEdit");
            // Missing numbers are not handled: GetProperty returns null when ButtonStrip has no
            // "Bt" + n property, and the call throws.
            Click((Control)typeof(ButtonStrip).GetProperty("Bt" + n).GetValue(bar, null));
        }

        static void Click(Control c)
        {
            // The protected OnClick is invoked directly, which raises Click with no mouse
            // involved.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        static void DoubleClick(Control c)
        {
            typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0) });
        }

        static List<string> log;
        /// <summary>The names typed into the next file dialogs; with none left a dialog is cancelled.</summary>
        static readonly Queue<string> answers = new Queue<string>();

        /// <summary>Answers the program's message boxes with their first button ("message: text"),
        /// its file dialogs with the next of answers typed into the name box ("dialog: name"), its
        /// print dialog with Print, and reads the page of its print preview ("page: ...").</summary>
        static void OnIdle(object sender, EventArgs e)
        {
            // ToArray takes a copy because pressing a button closes its form, and OpenForms would
            // change during the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
            {
                if (f is MsgBox)
                {
                    log.Add("message: " + string.Join(" ", f.Controls.OfType<Label>().Select(c => c.Text)));
                    // The leftmost button is the first one, such as Yes or OK.
                    f.Controls.OfType<Button>().OrderBy(b => b.Left).First().PerformClick();
                    // One form is handled per Idle; the next Idle picks up whatever opens after
                    // it.
                    return;
                }
                // A form that keeps its dialog object in a private "owner" field is the window of
                // a file or print dialog; any other form gives null here and is skipped.
                FieldInfo owner = f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic);
                object dialog = owner == null ? null : owner.GetValue(f);
                if (dialog is FileDialog)
                {
                    // With no queued name the dialog is cancelled and "dialog: cancel" is logged.
                    string name = answers.Count > 0 ? answers.Dequeue() : null;
                    log.Add("dialog: " + (name == null ? "cancel" : NameOf(name)));
                    if (name != null) Field<ComboBox>(typeof(FileDialog), dialog, "fileNameComboBox").Text = name;
                    Field<Button>(typeof(FileDialog), dialog, name != null ? "openSaveButton" : "cancelButton").PerformClick();
                    return;
                }
                if (dialog is PrintDialog)
                {
                    log.Add("print dialog");
                    Field<Button>(typeof(PrintDialog), dialog, "accept_button").PerformClick();
                    return;
                }
                if (f is PrintPreviewDialog)
                {
                    // the page as the preview gets it from the program's print document
                    PreviewPrintController pages = new PreviewPrintController();
                    PrintDocument document = ((PrintPreviewDialog)f).Document;
                    document.PrintController = pages;
                    document.Print();
                    // Only the first page is read.
                    Bitmap page = (Bitmap)pages.GetPreviewPageInfo()[0].Image;
                    // The middle column is sampled at 3/10 and 7/10 of the page height, one point
                    // above the middle and one below it.
                    log.Add("page: " + Colour(page.GetPixel(page.Width / 2, page.Height * 3 / 10)) + " over " + Colour(page.GetPixel(page.Width / 2, page.Height * 7 / 10)));
                    f.Close();
                    return;
                }
            }
        }

        static string Colour(Color c)
        {
            // The thresholds allow for JPEG and scaling shifts. Any other colour is reported by
            // Color.Name; mid grey, for example, reads "ff808080".
            return c.R > 200 && c.G < 80 && c.B < 80 ? "red" : c.B > 200 && c.R < 80 && c.G < 80 ? "blue" : c.Name;
        }

        static T Field<T>(Type type, object o, string name)
        {
            return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        // ---- the save folders as full paths of this machine ----

        [Fact]
        public void APdfOfTheListAndAPictureOfThePictureFolderOpenInPlace()
        {
            Assert.Equal(new[] { "canvas: a.jpg 40x30", "canvas: c.pdf 50x20", "dialog: a.jpg", "canvas: a.jpg 40x30" }, Run(OpenInPlace));
        }

        static void OpenInPlace(MainForm form, List<string> report)
        {
            Enter(form, report);
            // b.png is saved as c.pdf, so opening c.pdf later shows 50x20.
            Windows(form).KoWindows[0].KoSaveFile("C:/Users/Public/Documents/pdf/c.pdf", 0);   // b.png as a PDF
            AppRun.Pump(1500);   // the folder watch lists it
            DoubleClick(Select(form, "a.jpg"));
            Canvas(form, report);
            DoubleClick(Select(form, "c.pdf"));
            Canvas(form, report);
            // File > Open of a picture already in the picture folder: no replace prompt
            answers.Enqueue(Path.GetFullPath("C:/Users/Public/Documents/picture/a.jpg"));
            Item(form, "Menu1OpenFile");
            Canvas(form, report);
        }
    }
}
