/*
 * Runs the program once per test through AppRun.Start, handing it a check method that receives the
 * main form and a report list, then asserts on the report lines and on pixels of the picture the
 * check saved. Checks act as a user would by calling protected Control handlers and the form's
 * private handlers by reflection, pumping messages after each step so queued work runs. Message
 * boxes and modal dialogs are answered from one Application.Idle handler that Answering installs,
 * which shares the static answers list and the one-shot dialog delegate. Each check must call
 * Answering, directly or through OpenPicture or CameraCanvas, before anything can raise a dialog.
 * The constructor and Dispose bracket every test by removing Kolong.txt, and the constructor
 * writes a white a.png to open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxKoDrawLib;
using Veltetec.oComponent;
using Veltetec.oTool;
using Veltetec.oTool.DocUpperbarbox;
using Veltetec.oTool.TheUpperToolbar;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>
    /// Drawing, annotation, measuring and calibration on a picture opened on
    /// the document page, and on the camera canvas of the preview page.
    /// </summary>
    public class DrawMeasureTests : WorkFolder
    {
        /// <summary>The canvas keeps its calibrations in Kolong.txt beside the program.</summary>
        static readonly string calibrations = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Kolong.txt");

        /// <summary>
        /// Each test gets a fresh instance, so this runs before every test: no stored calibration,
        /// and a blank picture whose pixels Marks counts as 0.
        /// </summary>
        public DrawMeasureTests()
        {
            File.Delete(calibrations);
            string pictures = MadeDocuments("picture");
            using (Bitmap b = new Bitmap(400, 300))
            {
                // A new Bitmap starts with every channel zero, which Marks would count as dark (0
                // < 600), so the picture is cleared to white (255+255+255 = 765, not counted).
                using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.White);
                b.Save(Path.Combine(pictures, "a.png"), ImageFormat.Png);
            }
        }

        /// <summary>
        /// Removes the calibration a test may have stored, so it can't change lengths measured in
        /// the next test.
        /// </summary>
        public override void Dispose()
        {
            File.Delete(calibrations);
            base.Dispose();
        }

        /// <summary>
        /// Same path the constructor wrote to, so assertions read the file the program saved over.
        /// </summary>
        string PicturePath { get { return Path.Combine(MadeDocuments("picture"), "a.png"); } }

        /// <summary>Runs the program (no camera, or the stand-in camera that the serial gate closes) and check.</summary>
        string[] Run(AppRun.Check check, bool camera = false)
        {
            // Without a camera the run is started with VELTETEC_CAMERAS set to "0"; with one, no
            // extra variable is passed.
            string[] report = camera ? AppRun.Start(dir, check) : AppRun.Start(dir, check, "VELTETEC_CAMERAS", "0");
            // Any report line beginning "error" fails the test before its own asserts run.
            Assert.Empty(report.Where(r => r.StartsWith("error")));
            if (!camera) return report;
            // In camera runs the first line must be the unsupported-camera message, and it is
            // dropped. For example, ["message: This camera…", "measured: …"] returns ["measured:
            // …"], so checks index their own lines from 0.
            Assert.Equal("message: This camera is not supported by this software.", report[0]);
            return report.Skip(1).ToArray();
        }

        // ---- inside the program ----

        /// <summary>Document page with a.png opened in the first canvas, as a double-click in the file list does.</summary>
        static AxKoDraw OpenPicture(MainForm form)
        {
            // Installed before the file list opens, so any message raised while opening the file
            // is answered rather than blocking the run.
            Answering();
            form.TabBarSelectedIndex = 1;
            // The 800 ms pump gives the document page time to fill lvDoc before it is searched.
            AppRun.Pump(800);
            ListView list = AppRun.Get<ListViewEx>(form, "lvDoc");
            // First throws if no item is named a.png, so a missing list entry fails the run here.
            list.Items.Cast<ListViewItem>().First(i => i.Text == "a.png").Selected = true;
            // The form's private double-click handler is called directly with a two-click
            // left-button event, as the file list would raise it.
            AppRun.Call(form, "lvDoc_MouseDoubleClick", list, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            // The caller gets the first pane of wnds, which the drags and taps then target.
            return AppRun.Get<KoWindow>(form, "wnds").KoWindows[0];
        }

        static T Get<T>(MainForm form, string name) { return AppRun.Get<T>(form, name); }

        /// <summary>A user's click on a toolbar button (the buttons are plain controls).</summary>
        internal static void Click(Control c)
        {
            // The protected OnClick raises the control's Click event. The 50 ms pump lets work
            // queued by the handlers run before the next step.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
            AppRun.Pump(50);
        }

        static void Mouse(Control c, string what, Point p)
        {
            // what is "Down", "Move" or "Up". The event carries the left button, one click and
            // zero wheel delta at p.
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
        }

        /// <summary>A left-button drag on the canvas from a to b (view pixels).</summary>
        internal static void Drag(Control c, Point a, Point b)
        {
            // A down, a move to the midpoint, a move to b, then an up. For (100,100) to (500,400)
            // the midpoint is (300,250), by integer division.
            Mouse(c, "Down", a);
            Mouse(c, "Move", new Point((a.X + b.X) / 2, (a.Y + b.Y) / 2));
            Mouse(c, "Move", b);
            Mouse(c, "Up", b);
            AppRun.Pump(50);
        }

        /// <summary>The user closes a window (left open, the calibration window keeps Mono from ending the process).</summary>
        static void Close(Form f)
        {
            // The 100 ms pump lets the close finish before the check goes on or returns.
            f.Close();
            AppRun.Pump(100);
        }

        /// <summary>
        /// A zero-length drag: down, two moves and up all at p, so tools that act on a click see
        /// one.
        /// </summary>
        static void Tap(Control c, Point p) { Drag(c, p, p); }

        /// <summary>
        /// Message texts waiting for Messages to move them into a report. It stays null until
        /// Answering installs the Idle handler.
        /// </summary>
        static List<string> answers;
        /// <summary>
        /// One-shot handler for the next non-MsgBox modal form. It is set back to null once it
        /// returns true.
        /// </summary>
        static Func<Form, bool> dialog;

        /// <summary>
        /// From here on message boxes get their first button (text reported as "message: ...")
        /// and other modal dialogs go to 'dialog' until it returns true.
        /// </summary>
        static void Answering()
        {
            // The guard keeps the handler from being added twice, which would answer each box
            // twice and record it twice.
            if (answers != null) return;
            answers = new List<string>();
            Application.Idle += (s, e) =>
            {
                // ToArray takes a copy, because clicking a button closes the form and changes
                // OpenForms while it is being walked.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f is MsgBox && f.Visible)
                    {
                        // The recorded text joins the box's labels in control order, which gives
                        // the "message: …" lines that tests compare exactly.
                        answers.Add("message: " + string.Join(" ", f.Controls.OfType<Label>().Select(l => l.Text)));
                        // The leftmost button counts as the first button. The return below handles
                        // only one box per Idle, so further boxes and dialogs wait for the next
                        // Idle.
                        f.Controls.OfType<Button>().OrderBy(b => b.Left).First().PerformClick();
                        return;
                    }
                }
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // Each visible modal form that is not a MsgBox is offered to dialog. When
                    // dialog returns true it is cleared, so later forms are left alone.
                    if (f.Modal && !(f is MsgBox) && dialog != null && dialog(f)) dialog = null;
                }
            };
        }

        /// <summary>Answers the next open file dialog with path.</summary>
        static void FileAnswer(FileDialog d, string path)
        {
            // The delegate returns false for any form other than this dialog's own, keeping it
            // armed until the file dialog itself appears.
            dialog = f =>
            {
                // FileDialog's private fields form, fileNameComboBox and openSaveButton are read
                // by name; the path is typed and the open/save button pressed.
                if (f != typeof(FileDialog).GetField("form", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(d)) return false;
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(d)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(d)).PerformClick();
                return true;
            };
        }

        /// <summary>
        /// Messages must be called after the step that raised the boxes, so their texts land in the
        /// report in order.
        /// </summary>
        static void Messages(List<string> report)
        {
            // The 100 ms pump lets the Idle handler answer any pending box before its text is
            // collected.
            AppRun.Pump(100);
            report.AddRange(answers);
            // Cleared so each message is reported once, by the first Messages call after it
            // appears.
            answers.Clear();
        }

        /// <summary>Pixels of the saved picture that 'which' picks (default: darker than light grey).</summary>
        static int Marks(string file, Func<Color, bool> which = null)
        {
            // Default: the channel sum must be under 600. White (765) and (200,200,200) (exactly
            // 600) are not counted; pure red (255) is. "select x" only gives Count something to
            // count.
            which = which ?? (c => c.R + c.G + c.B < 600);
            // The using releases the file, so the program can save over it again later in the same
            // check.
            using (Bitmap b = new Bitmap(file))
                return (from y in Enumerable.Range(0, b.Height) from x in Enumerable.Range(0, b.Width) where which(b.GetPixel(x, y)) select x).Count();
        }

        /// <summary>DoctoolEdit 2: the open picture saved with what is drawn on it.</summary>
        static void Save(MainForm form) { Click(Get<ToolEdit>(form, "DoctoolEdit").Bt2); }

        /// <summary>
        /// The first entry of the frame's current file paths, which is the file Save writes.
        /// </summary>
        static string Picture(MainForm form) { return Get<FrameClass>(form, "frame").CurFilePath[0]; }

        // ---- drawing and annotation ----

        [Fact]
        public void ADrawnShapeIsSavedIntoThePicture()
        {
            // The check records the mark count before drawing, proving the picture was blank when
            // the shape was drawn.
            string[] report = Run(DrawAndSave);

            Assert.Contains("before: 0", report);
            // More than 300 dark pixels must be in the file after the save.
            Assert.True(Marks(PicturePath) > 300);
        }

        /// <summary>
        /// The Bt3 drag from (100,100) to (500,400) in view pixels draws the shape, and Save writes
        /// it into a.png.
        /// </summary>
        static void DrawAndSave(MainForm form, List<string> report)
        {
            AxKoDraw canvas = OpenPicture(form);
            report.Add("before: " + Marks(Picture(form)));
            Click(Get<DrawTool>(form, "DocdrawTool").Bt3);
            Drag(canvas, new Point(100, 100), new Point(500, 400));
            Save(form);
        }

        [Fact]
        public void ADimensionToolMeasuresOnlyWhileItsButtonIsDown()
        {
            string[] report = Run(Dimension);

            // Single fails if there is no "down:" line or more than one. Substring(6) strips
            // "down: ".
            string down = report.Single(r => r.StartsWith("down: ")).Substring(6);
            Assert.Matches(@"^1\.type=100\|   Length=[0-9.]+px$", down);
            // The up line must equal the down line, so the drag made after the second click added
            // no measurement.
            Assert.Contains("up: " + down, report);
        }

        static void Dimension(MainForm form, List<string> report)
        {
            AxKoDraw canvas = OpenPicture(form);
            TextBox result = Get<TextBox>(form, "tbResult");
            FunctionTool tool = Get<FunctionTool>(form, "Docfunction");
            // The first click presses Bt0 down; the second click, further on, releases it.
            Click(tool.Bt0);
            Drag(canvas, new Point(100, 100), new Point(500, 100));
            report.Add("down: " + Lines(result));
            Click(tool.Bt0);
            Drag(canvas, new Point(100, 300), new Point(500, 300));
            report.Add("up: " + Lines(result));
        }

        /// <summary>
        /// Empty lines are dropped and the rest joined with '|'. For example, lines "1.type=100", "
        /// Length=400px", "" give "1.type=100|   Length=400px".
        /// </summary>
        static string Lines(TextBox box) { return string.Join("|", box.Lines.Where(l => l != "")); }

        [Fact]
        public void TypedTextAndAnInsertedPictureAreSaved()
        {
            // A 20×10 red picture is 200 pixels, so exactly 200 red pixels after saving means it
            // was inserted once, whole and unscaled.
            using (Bitmap b = new Bitmap(20, 10))
            {
                using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.Red);
                // Written into dir; the check passes Path.GetFullPath("red.png"), which resolves
                // against the process's current directory.
                b.Save(Path.Combine(dir, "red.png"), ImageFormat.Png);
            }
            string[] report = Run(TextAndPicture);

            Assert.Contains("text box: True", report);
            Assert.Contains("drawing tools text box: True", report);
            Assert.Contains("its text saved: True", report);
            Func<Color, bool> red = c => c.R > 200 && c.G < 50 && c.B < 50;
            Assert.Equal(200, Marks(PicturePath, red));
            // Dark pixels that are not red come from the typed texts.
            Assert.True(Marks(PicturePath, c => c.R + c.G + c.B < 600 && !red(c)) > 50);
        }

        static void TextAndPicture(MainForm form, List<string> report)
        {
            AxKoDraw canvas = OpenPicture(form);
            // The insert-text button, then a tap, should place a TextBox as a child control of the
            // canvas.
            Click(Get<InsertFontPic>(form, "DocinsertFontPic").BtInsertFont);
            Tap(canvas, new Point(100, 100));
            TextBox box = canvas.Controls.OfType<TextBox>().FirstOrDefault();
            report.Add("text box: " + (box != null));
            box.Text = "Hello";
            // A tap elsewhere ends editing of the box, so the typed text is on the canvas before
            // the save.
            Tap(canvas, new Point(400, 500));
            // Armed before the click, because the insert-picture click opens openFileDialog1 and
            // the Idle handler answers it with red.png.
            FileAnswer(Get<OpenFileDialog>(form, "openFileDialog1"), Path.GetFullPath("red.png"));
            Click(Get<InsertFontPic>(form, "DocinsertFontPic").BtInsertPic);
            Save(form);

            // The drawing tools' text button (26) asks for a text too.
            int before = Marks(Picture(form));
            Click(Get<DrawTool>(form, "DocdrawTool").Bt26);
            Tap(canvas, new Point(100, 300));
            box = canvas.Controls.OfType<TextBox>().FirstOrDefault();
            report.Add("drawing tools text box: " + (box != null));
            box.Text = "World";
            Tap(canvas, new Point(400, 500));
            Save(form);
            // The new text must add more than 50 dark pixels over the count taken before Bt26.
            report.Add("its text saved: " + (Marks(Picture(form)) > before + 50));
        }

        [Fact]
        public void AStampIsPlacedWhereTheUserClicksAndTheResetToolDeletesTheSizeFile()
        {
            // A size.dat file is created under dir for the stamp reset tool to delete. The test
            // checks that it is gone and that the reset message appeared.
            string size = Path.Combine(dir, "C:", "Windows", "GXCaptureRegsvrDLL", "size.dat");
            Directory.CreateDirectory(Path.GetDirectoryName(size));
            File.WriteAllText(size, "1");
            string[] report = Run(Stamp);

            // The stamp (a 16x16 grey placeholder) once: the second click came after the button was released.
            Assert.InRange(Marks(PicturePath, c => c.R == 128 && c.G == 128 && c.B == 128), 200, 256);
            // The grey count must be 200 to 256, and one 16×16 stamp is 256 pixels. A second stamp
            // would push the count past 256.
            Assert.False(File.Exists(size));
            Assert.Contains("message: The stamp settings have been reset.", report);
        }

        static void Stamp(MainForm form, List<string> report)
        {
            AxKoDraw canvas = OpenPicture(form);
            MarkingTools stamps = Get<MarkingTools>(form, "DocmarkingTools");
            // Pressing Bt0 and tapping places a stamp. The next Bt0 click releases the button, so
            // the tap at (500,400) must place nothing.
            Click(stamps.Bt0);
            Tap(canvas, new Point(200, 200));
            Click(stamps.Bt0);
            Tap(canvas, new Point(500, 400));
            Save(form);
            // Bt13 is the reset, and its message box is collected by Messages.
            Click(stamps.Bt13);
            Messages(report);
        }

        [Fact]
        public void LineWidthAndColourApplyToTheNextShape()
        {
            Run(Style);

            // A horizontal line 3 pixels wide (the default is wider) in pure green, seen in a column across it.
            using (Bitmap b = new Bitmap(PicturePath))
            {
                // Column x = 200 lies inside the line drawn from x 100 to 700 (view pixels) and
                // crosses it.
                Color[] column = Enumerable.Range(0, b.Height).Select(y => b.GetPixel(200, y)).ToArray();
                Assert.Contains(column, c => c.ToArgb() == Color.Lime.ToArgb());
                // Two to four strongly green pixels in the column allow for edge pixels around a
                // 3-pixel width; a wider default line would exceed 4.
                Assert.InRange(column.Count(c => c.G > 150 && c.R < 100 && c.B < 100), 2, 4);
            }
        }

        static void Style(MainForm form, List<string> report)
        {
            AxKoDraw canvas = OpenPicture(form);
            drawsetting set = Get<drawsetting>(form, "Docdrawset");
            // Width and colour are set before Bt7 and the drag, so the next shape takes them.
            set.TeLineWidth.Value = 3;
            set.ccColor.SelectedColor = Color.Lime;
            Click(Get<DrawTool>(form, "DocdrawTool").Bt7);
            Drag(canvas, new Point(100, 300), new Point(700, 300));
            Save(form);
        }

        [Fact]
        public void TheObjectToolRaisesTheSelectedShapeAndDeletesAll()
        {
            string[] report = Run(Layers);

            // At the crossing, green must be on top even though blue was drawn later, which shows
            // Bt1 raised the green line.
            Assert.Contains("crossing: " + Color.Lime.ToArgb(), report);
            // After Bt5 and the second save, nothing darker than light grey may remain.
            Assert.Equal(0, Marks(PicturePath));
        }

        static void Layers(MainForm form, List<string> report)
        {
            AxKoDraw canvas = OpenPicture(form);
            drawsetting set = Get<drawsetting>(form, "Docdrawset");
            ObjectTool objects = Get<ObjectTool>(form, "DocobjectTool");
            set.TeLineWidth.Value = 6;
            set.ccColor.SelectedColor = Color.Lime;
            // Green horizontal line first, then a blue vertical one through (400,300), which lies
            // over it.
            Click(Get<DrawTool>(form, "DocdrawTool").Bt7);
            Drag(canvas, new Point(100, 300), new Point(700, 300));
            set.ccColor.SelectedColor = Color.Blue;
            Drag(canvas, new Point(400, 100), new Point(400, 500));
            // Bt3 then a tap at (200,300) picks the green line away from the crossing, so only
            // that shape is affected.
            Click(objects.Bt3);
            Tap(canvas, new Point(200, 300));
            Click(objects.Bt1);
            Save(form);
            // The pixel read is the saved-picture pixel where the test expects the two lines to
            // cross.
            using (Bitmap b = new Bitmap(Picture(form))) report.Add("crossing: " + b.GetPixel(190, 144).ToArgb());
            // Bt5 removes every shape, not only the selected one, and the second save writes the
            // empty result.
            Click(objects.Bt5);
            Save(form);
        }

        [Fact]
        public void TheSelectToolPicksTheClickedShapeForTheDeleteTool()
        {
            // The report must be exactly these two lines, in order.
            Assert.Equal(new[] { "drawn: True", "after delete: 0" }, Run(SelectShape));
        }

        static void SelectShape(MainForm form, List<string> report)
        {
            AxKoDraw canvas = OpenPicture(form);
            ObjectTool objects = Get<ObjectTool>(form, "DocobjectTool");
            Click(Get<DrawTool>(form, "DocdrawTool").Bt7);
            Drag(canvas, new Point(100, 300), new Point(700, 300));
            Save(form);
            report.Add("drawn: " + (Marks(Picture(form)) > 0));
            // Bt0 selects the line under the tap, and Bt4 deletes what is selected.
            Click(objects.Bt0);
            Tap(canvas, new Point(200, 300));
            Click(objects.Bt4);
            Save(form);
            report.Add("after delete: " + Marks(Picture(form)));
        }

        [Fact]
        public void TheRectangleToolDrawsARectangle()
        {
            // A tap inside, on the diagonal, picks nothing; a tap on the right edge by the corner picks it for Delete.
            Assert.Equal(new[] { "300: True", "500: False" }, Run(Rectangle));
        }

        static void Rectangle(MainForm form, List<string> report)
        {
            AxKoDraw canvas = OpenPicture(form);
            ObjectTool objects = Get<ObjectTool>(form, "DocobjectTool");
            Click(Get<DrawTool>(form, "DocdrawTool").Bt16);
            Drag(canvas, new Point(100, 100), new Point(500, 400));
            // The rectangle drawn is (100,100)–(500,400). The tap at (300,250) lies inside it,
            // away from its edges, so it selects nothing and "300: True" keeps the marks. The tap
            // at (500,110) lies on the right edge, so the shape is deleted and "500: False".
            foreach (Point p in new[] { new Point(300, 250), new Point(500, 110) })
            {
                Click(objects.Bt0);
                Tap(canvas, p);
                Click(objects.Bt4);
                Save(form);
                report.Add(p.X + ": " + (Marks(Picture(form)) > 0));
            }
        }

        [Fact]
        public void TheEraserRemovesDrawingsAndWithRemoveBackgroundWhitensThePicture()
        {
            using (Bitmap b = new Bitmap(400, 300))
            {
                // The grey (200,200,200) sums to exactly 600, which Marks does not count, so
                // "after erasing" counts only drawn shapes.
                using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.FromArgb(200, 200, 200));
                b.Save(PicturePath, ImageFormat.Png);
            }
            string[] report = Run(Eraser);

            // Zero marks means the eraser drag across the line at x = 400 removed the whole line,
            // not just the crossed pixels.
            Assert.Contains("after erasing: 0", report);
            // More than 100 pure white pixels can only come from the second erase, since the
            // background was grey.
            Assert.True(Marks(PicturePath, c => c.ToArgb() == Color.White.ToArgb()) > 100);
        }

        static void Eraser(MainForm form, List<string> report)
        {
            AxKoDraw canvas = OpenPicture(form);
            Click(Get<DrawTool>(form, "DocdrawTool").Bt7);
            Drag(canvas, new Point(100, 300), new Point(700, 300));
            ToolEarse eraser = Get<ToolEarse>(form, "DoctoolEarse");
            Click(eraser.Bt1);
            Drag(canvas, new Point(400, 200), new Point(400, 400));
            Save(form);
            report.Add("after erasing: " + Marks(Picture(form)));
            // Clicking the check box changes its checked state as a user click does, turning on
            // background removal for the next erase.
            Click(Get<CheckBox>(form, "DocCkRemoveBackground1"));
            // The eraser is picked again before the second drag, which runs at x = 200 over bare
            // background.
            Click(eraser.Bt1);
            Drag(canvas, new Point(200, 200), new Point(200, 400));
            Save(form);
        }

        [Fact]
        public void AnEffectNeedsAnOpenPictureAndChangesIt()
        {
            string[] report = Run(Effect);

            // The message comes from Bt1, which is clicked after DoctoolEdit Bt0 leaves no file
            // open.
            Assert.Contains("message: No file is open. Open or capture a picture first.", report);
            // All 400×300 = 120000 pixels must be dark, so Bt0's effect changed the whole white
            // picture.
            Assert.Equal(400 * 300, Marks(PicturePath));
        }

        static void Effect(MainForm form, List<string> report)
        {
            OpenPicture(form);
            SpecialEffects effects = Get<SpecialEffects>(form, "DocspecialEffects");
            Click(effects.Bt0);
            Save(form);
            // After this click the check expects no open file, which is what gives Bt1 the
            // message.
            Click(Get<ToolEdit>(form, "DoctoolEdit").Bt0);
            Click(effects.Bt1);
            Messages(report);
        }

        [Fact]
        public void AFloatingToolWindowHostsTheDrawingToolsAndClosingOnlyHidesIt()
        {
            string[] report = Run(Floating);

            // The window must be a DrawToolForm that shows and fully contains the tools. Closing
            // must hide it without disposing it, and the menu must show the same window again.
            Assert.Equal(new[] { "open: True DrawToolForm whole: True", "closed: False", "again: True" }, report);
        }

        static void Floating(MainForm form, List<string> report)
        {
            OpenPicture(form);
            ToolStripMenuItem item = Get<ToolStripMenuItem>(form, "Process_drawTools");
            DrawTool tools = Get<DrawTool>(form, "DocdrawTool");
            item.PerformClick();
            // After the menu click, FindForm gives the form now hosting the drawing tools.
            Form window = tools.FindForm();
            report.Add("open: " + window.Visible + " " + window.GetType().Name + " whole: " + window.ClientRectangle.Contains(tools.Bounds));
            window.Close();
            // Must be false: neither visible nor disposed, so the same window can come back.
            report.Add("closed: " + (window.Visible || window.IsDisposed));
            item.PerformClick();
            // The same window instance, shown again.
            report.Add("again: " + (tools.FindForm() == window && window.Visible));
        }

        // ---- measuring and calibration ----

        [Fact]
        public void MeasurementsAreListedAndTheClearToolEmptiesTheList()
        {
            string[] report = Run(Measure);

            // Two entries: a line distance in px, then an area entry with Width and Area in px².
            Assert.Matches(@"^two: 1\.Line distance\|   Length=[0-9.]+px\|2\.[^|]+\|   Width=.*\|   Area=[0-9.]+px²$", report[0]);
            // Nothing is left once the eraser's Bt4 clears the list.
            Assert.Equal("cleared: ", report[1]);
            // Numbering restarts at 1 after the clear.
            Assert.Matches(@"^again: 1\.Line distance\|", report[2]);
        }

        static void Measure(MainForm form, List<string> report)
        {
            AxKoDraw canvas = OpenPicture(form);
            measure tools = Get<measure>(form, "Docmeasure");
            TextBox result = Get<TextBox>(form, "tbResult");
            // Bt5 measures a line distance and Bt7 an area. Each drag adds a numbered entry to
            // tbResult.
            Click(tools.Bt5);
            Drag(canvas, new Point(100, 100), new Point(500, 100));
            Click(tools.Bt7);
            Drag(canvas, new Point(100, 200), new Point(300, 300));
            report.Add("two: " + Lines(result));
            // The clear is the eraser toolbar's Bt4, not a measure button.
            Click(Get<ToolEarse>(form, "DoctoolEarse").Bt4);
            report.Add("cleared: " + Lines(result));
            Click(tools.Bt5);
            Drag(canvas, new Point(100, 400), new Point(500, 400));
            report.Add("again: " + Lines(result));
        }

        /// <summary>Docmeasure 0: the calibration window, and the canvas takes a calibration line.</summary>
        static CalibrationForm Calibrate(MainForm form, AxKoDraw canvas, string name, string length)
        {
            // Bt0 shows the calibration window cf. The horizontal drag that follows gives it a
            // 400-view-pixel line, before the name and length are typed.
            Click(Get<measure>(form, "Docmeasure").Bt0);
            CalibrationForm cf = Get<CalibrationForm>(form, "cf");
            Drag(canvas, new Point(100, 300), new Point(500, 300));
            cf.cfname.Text = name;
            cf.cfleangth.Text = length;
            // Index 0 is the unit the tests read back as mm.
            cf.cfunit.SelectedIndex = 0;
            // Adding stores the calibration as a row in dataGV. With an empty name or zero length
            // a message box appears instead.
            cf.BtcfAdd.PerformClick();
            return cf;
        }

        [Fact]
        public void ACalibrationTurnsMeasurementsIntoLengthsAndTheUnitBoxConvertsThem()
        {
            string[] report = Run(CalibrateAndMeasure);

            // The calibration line's whole pixels (cfPix) are 10 mm; a line as long measures 10 mm.
            Assert.Matches(@"^row: ruler\|10\|[0-9]+$", report[0]);
            // The measured line is as long as the calibration line, so it reads 10 mm to two
            // decimals.
            Assert.Matches(@"^result: 1\.Line distance\|   Length=10\.0[0-9]{2}mm$", report[1]);
            // After the switch to cm, entries lose the dot after the number and the leading
            // spaces, and 10 mm reads 1.00x cm.
            Assert.Matches(@"^cm: 1Line distance\|Length=1\.00[0-9]cm$", report[2]);
            // Fields 0, 5, 2 and 4 of the second line of the canvas's calibration text must read
            // 1, ruler, 1 and 1.
            Assert.Equal("stored: 1,ruler,1,1", report[3]);
        }

        static void CalibrateAndMeasure(MainForm form, List<string> report)
        {
            AxKoDraw canvas = OpenPicture(form);
            CalibrationForm cf = Calibrate(form, canvas, "ruler", "10");
            // Row 0 is the calibration just added. Its sub-items 1 to 3 give name, length and
            // pixel count.
            ListViewItem row = cf.dataGV.Items[0];
            report.Add("row: " + row.SubItems[1].Text + "|" + row.SubItems[2].Text + "|" + row.SubItems[3].Text);
            // The row must be selected before OK so that calibration is applied to the canvas.
            row.Selected = true;
            cf.BtOk.PerformClick();
            Click(Get<measure>(form, "Docmeasure").Bt5);
            Drag(canvas, new Point(100, 400), new Point(500, 400));
            TextBox result = Get<TextBox>(form, "tbResult");
            report.Add("result: " + Lines(result));
            // Changing the unit box rewrites the entries already in tbResult.
            Get<ComboBox>(form, "DoccbMeasureUnit").SelectedIndex = 1;
            report.Add("cm: " + Lines(result));
            // Split('\n')[1] skips the first line of KoGetDemarcate's text, and the fields are
            // comma-separated.
            string[] stored = canvas.KoGetDemarcate().Split('\n')[1].Split(',');
            report.Add("stored: " + stored[0] + "," + stored[5] + "," + stored[2] + "," + stored[4]);
            // Closing cf is required, because left open it keeps the process from ending.
            Close(cf);
        }

        [Fact]
        public void ACalibrationIsCheckedEditedAndRemoved()
        {
            string[] report = Run(EditCalibration);

            // The messages come in the order of the failed adds: empty name first, then zero
            // length.
            Assert.Equal("message: Enter a name.", report[0]);
            Assert.Equal("message: The actual length cannot be 0.", report[1]);
            // Edit changes the row in place: one row, and the stored field now 20.
            Assert.Equal("rows: 1 20", report[2]);
            Assert.Matches(@"^1\.Line distance\|   Length=20\.0[0-9]{2}mm$", report[3]);
            Assert.Equal("removed: 0 ", report[4]);
            // After deletion, further lines measure in px, and numbering goes on at 2 because the
            // list is not cleared.
            Assert.Matches(@"\|2\.Line distance\|   Length=[0-9.]+px$", report[5]);
        }

        static void EditCalibration(MainForm form, List<string> report)
        {
            AxKoDraw canvas = OpenPicture(form);
            // An empty name, so the add inside Calibrate raises "Enter a name." and no row is
            // made.
            CalibrationForm cf = Calibrate(form, canvas, "", "10");
            Messages(report);
            cf.cfname.Text = "ruler";
            // With the name set, a zero length is refused next.
            cf.cfleangth.Text = "0";
            cf.BtcfAdd.PerformClick();
            Messages(report);
            // The line taken in Calibrate is still held, so this add succeeds with length 10.
            cf.cfleangth.Text = "10";
            cf.BtcfAdd.PerformClick();
            cf.dataGV.Items[0].Selected = true;
            cf.cfleangth.Text = "20";
            // Edit changes the selected row's length to 20 for the same 400-pixel line, so the
            // same-length line below reads 20 mm.
            cf.BtcfEdit.PerformClick();
            // The row count and field 2 of the second calibration line are reported together.
            report.Add("rows: " + cf.dataGV.Items.Count + " " + canvas.KoGetDemarcate().Split('\n')[1].Split(',')[2]);
            cf.BtOk.PerformClick();
            TextBox result = Get<TextBox>(form, "tbResult");
            Click(Get<measure>(form, "Docmeasure").Bt5);
            Drag(canvas, new Point(100, 400), new Point(500, 400));
            report.Add(Lines(result));
            cf.dataGV.Items[0].Selected = true;
            // Deleting the only row leaves KoGetDemarcate empty, so the report ends in "removed: 0
            // ".
            cf.Btcfdel.PerformClick();
            report.Add("removed: " + cf.dataGV.Items.Count + " " + canvas.KoGetDemarcate());
            // The next line is measured with no calibration, in px.
            Drag(canvas, new Point(100, 500), new Point(500, 500));
            report.Add(Lines(result));
            Close(cf);
        }

        [Fact]
        public void TheScaleBarIsCheckedDrawnAndRemembered()
        {
            string[] report = Run(ScaleBar);

            Assert.Equal(new[]
            {
                "message: Enter the length.", "message: The line width must be from 1 to 20.",
                "bar: 400", "reopened: 100 4",
            }, report);
            // The ini key is written as ScaleWidht, and the width 4 must be stored there under the
            // setting folder.
            Assert.Contains("ScaleWidht=4", File.ReadAllLines(Path.Combine(MadeDocuments("setting"), "app", "GXCapture.ini")));
        }

        static void ScaleBar(MainForm form, List<string> report)
        {
            OpenPicture(form);
            measure tools = Get<measure>(form, "Docmeasure");
            Click(tools.Bt25);
            SetScaleForm scale = Get<SetScaleForm>(form, "SetScaleform");
            // OK with an empty length raises "Enter the length.", and the window stays open for
            // the next try.
            scale.txtLength.Text = "";
            scale.btOK.PerformClick();
            Messages(report);
            scale.txtLength.Text = "100";
            // Width 25 is outside 1 to 20 and raises the second message. Width 4 then passes.
            scale.txtWidth.Text = "25";
            scale.btOK.PerformClick();
            Messages(report);
            scale.txtWidth.Text = "4";
            scale.btOK.PerformClick();
            Save(form);
            // 100 pixels (no calibration: 1 mm = 1 pixel) by 4, 20 pixels from the lower left corner.
            using (Bitmap b = new Bitmap(Picture(form)))
            {
                // With no calibration 100 mm is 100 pixels. Rows 276–279 are the 4 rows ending 20
                // pixels above the bottom of the 300-pixel picture, and x 20–119 is 100 columns
                // from 20. Every one of the 400 pixels must be dark.
                report.Add("bar: " + (from x in Enumerable.Range(20, 100) from y in Enumerable.Range(276, 4) where b.GetPixel(x, y).R < 50 select x).Count());
            }
            // Cancel closes the window. Opening it again with Bt25 must show the values from the
            // last OK.
            scale.btCancel.PerformClick();
            Click(tools.Bt25);
            scale = Get<SetScaleForm>(form, "SetScaleform");
            // The form is fetched again after reopening, since the field may hold a new instance.
            report.Add("reopened: " + scale.txtLength.Text + " " + scale.txtWidth.Text);
            Close(scale);
        }

        [Fact]
        public void TheCrossRuleButtonShowsAndHidesTheCrossInItsColour()
        {
            string[] report = Run(CrossRule);

            // All 300 pixels of column x = 200 lime, then no marks at all once the cross is
            // hidden.
            Assert.Equal(new[] { "shown: 300", "hidden: 0" }, report);
        }

        static void CrossRule(MainForm form, List<string> report)
        {
            OpenPicture(form);
            CrossRulesetting cross = Get<CrossRulesetting>(form, "DoccrossRulesetting");
            // The colour is set before the button, so the cross is drawn in lime.
            cross.ccColor.SelectedColor = Color.Lime;
            Click(cross.BtCrossRule);
            Save(form);
            // The vertical line through the middle of the 400x300 picture.
            using (Bitmap b = new Bitmap(Picture(form)))
                report.Add("shown: " + Enumerable.Range(0, 300).Count(y => b.GetPixel(200, y).ToArgb() == Color.Lime.ToArgb()));
            // The second click hides the cross, and the save then leaves the white picture
            // unmarked.
            Click(cross.BtCrossRule);
            Save(form);
            report.Add("hidden: " + Marks(Picture(form)));
        }

        [Fact]
        public void GlassQmCalibrationIsOnlyOfferedToGlassQmAndWantsThePassword()
        {
            string[] report = Run(GlassQm, true);

            // A camera run: the menu item is unavailable, the password is refused, no calibration
            // window opens, and a non-numeric pixel count fails.
            Assert.Equal(new[] { "menu: False", "message: Wrong password.", "calibration: False", "message: The operation failed." }, report);
        }

        static void GlassQm(MainForm form, List<string> report)
        {
            Answering();
            // Available is false, so a user can't reach the item; the handler is called directly
            // below.
            report.Add("menu: " + Get<ToolStripMenuItem>(form, "mnGlassQMSetting").Available);
            // Behind the product check: the factory password dialog, a wrong password, then Cancel.
            int tries = 0;
            // On its first call the handler presses OK with a wrong password, leaving tries at 1
            // and returning false so it stays armed. The second call presses Cancel, tries becomes
            // 2, and it returns true and is cleared.
            dialog = f =>
            {
                GlassQmPassWordForm password = f as GlassQmPassWordForm;
                if (password == null) return false;
                password.txtPassWord.Text = "1234";
                if (tries++ == 0) password.btOK.PerformClick();
                else password.btCancel.PerformClick();
                return tries > 1;
            };
            // The private click handler is invoked by name, bypassing the unavailable menu item.
            AppRun.Call(form, "mnGlassQMSetting_Click", null, EventArgs.Empty);
            Messages(report);
            report.Add("calibration: " + Application.OpenForms.OfType<GlassQMCalibrationForm>().Any());

            // Behind the password: a pixel count that is no number is refused with a message.
            GlassQMCalibrationForm calibration = new GlassQMCalibrationForm();
            // The field is set by reflection so the form's handlers use this window, which the
            // password path never opened.
            typeof(MainForm).GetField("glassQmCalibration", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(form, calibration);
            form.GlassQMCalibrationFormInit();
            calibration.GlassQM_cfleangth.Text = "10";
            // "." is not a number, so OK must end with "The operation failed.".
            calibration.GlassQM_cfPix.Text = ".";
            AppRun.Call(form, "glassQmCalibrationbtOK_Click", null, EventArgs.Empty);
            Messages(report);
        }

        // ---- the camera canvas of the preview page (behind the serial gate: StartPreview called) ----

        static AxKoDraw CameraCanvas(MainForm form)
        {
            Answering();
            FrameClass frame = Get<FrameClass>(form, "frame");
            // StartPreview gets the selected camera, and that camera's KoWnd is the canvas the
            // camera checks draw on.
            AppRun.Call(form, "StartPreview", frame.SelectedCam);
            return frame.SelectedCam.KoWnd;
        }

        [Fact]
        public void OnTheCameraCanvasMeasurementsAreListedUndoneAndRedone()
        {
            string[] report = Run(CameraMeasure, true);

            // A 300-pixel drag reads exactly 300.00px. Undo empties the list, redo brings the
            // entry back, and the canvas then reports scale bar width 4.
            Assert.Equal(new[] { "measured: 1.Line distance|   Length=300.00px", "undone: ", "redone: 1.Line distance|   Length=300.00px", "scale bar width: 4" }, report);
        }

        static void CameraMeasure(MainForm form, List<string> report)
        {
            AxKoDraw canvas = CameraCanvas(form);
            TextBox result = Get<TextBox>(form, "tbResult");
            Click(Get<measure>(form, "measure").Bt5);
            Drag(canvas, new Point(100, 100), new Point(400, 100));
            report.Add("measured: " + Lines(result));
            ToolEdit edit = Get<ToolEdit>(form, "ToolEdit");
            // Setting SelectedIndex alone doesn't reach the form's handler in these checks, so the
            // handler is called by name after each change. Index 4 gives the "undone" result and
            // index 6 the "redone" result.
            edit.SelectedIndex = 4;
            AppRun.Call(form, "toolEdit_SelectedIndexChanged", edit, null);
            report.Add("undone: " + Lines(result));
            edit.SelectedIndex = 6;
            AppRun.Call(form, "toolEdit_SelectedIndexChanged", edit, null);
            report.Add("redone: " + Lines(result));
            Click(Get<measure>(form, "measure").Bt25);
            SetScaleForm scale = Get<SetScaleForm>(form, "SetScaleform");
            scale.txtLength.Text = "100";
            scale.txtWidth.Text = "4";
            scale.btOK.PerformClick();
            // The value read back from the canvas is compared with the width typed, 4.
            report.Add("scale bar width: " + canvas.KoGetParam(62, 0));
            Close(scale);
        }

        [Fact]
        public void OnTheCameraCanvasShapesAreDrawnAndTheCrossRuleToggles()
        {
            string[] report = Run(CameraDraw, true);

            // One modification after the drawing, then the cross shown (1) and hidden again (0).
            Assert.Equal(new[] { "drawn: 1", "cross: 1", "cross again: 0" }, report);
        }

        static void CameraDraw(MainForm form, List<string> report)
        {
            AxKoDraw canvas = CameraCanvas(form);
            DrawTool tools = Get<DrawTool>(form, "drawTool");
            // Index 3 picks the drawing tool used, and the handler is called directly for the same
            // reason as with ToolEdit.
            tools.SelectedIndex = 3;
            AppRun.Call(form, "drawTool_SelectedIndexChanged", tools, null);
            Drag(canvas, new Point(100, 100), new Point(400, 300));
            // KoCheckModify's value is expected to be 1 once the drag has drawn a shape.
            report.Add("drawn: " + canvas.KoCheckModify());
            AppRun.Call(form, "BtCrossRule_Click", null, EventArgs.Empty);
            // Each BtCrossRule_Click call toggles the value read here: 1, then 0.
            report.Add("cross: " + canvas.KoGetParam(80, 0));
            AppRun.Call(form, "BtCrossRule_Click", null, EventArgs.Empty);
            report.Add("cross again: " + canvas.KoGetParam(80, 0));
        }

        // ---- layer buttons, Edit menu, compare sync, print ----

        [Fact]
        public void TheLayerUpButtonRaisesTheSelectedShapeAndKeepsBoth()
        {
            string[] report = Run(LayerUp);

            // Green must be uppermost at the crossing after Btuplayer, and no other line may be
            // reported.
            Assert.Equal(new[] { "crossing: " + Color.Lime.ToArgb() }, report);
            // More than 100 blue pixels must remain, so the layer button changed the order without
            // removing the blue line.
            Assert.True(Marks(PicturePath, c => c.ToArgb() == Color.Blue.ToArgb()) > 100);
        }

        static void LayerUp(MainForm form, List<string> report)
        {
            AxKoDraw canvas = OpenPicture(form);
            drawsetting set = Get<drawsetting>(form, "Docdrawset");
            set.TeLineWidth.Value = 6;
            set.ccColor.SelectedColor = Color.Lime;
            Click(Get<DrawTool>(form, "DocdrawTool").Bt7);
            Drag(canvas, new Point(100, 300), new Point(700, 300));
            set.ccColor.SelectedColor = Color.Blue;
            Drag(canvas, new Point(400, 100), new Point(400, 500));
            Click(Get<ObjectTool>(form, "DocobjectTool").Bt3);
            Tap(canvas, new Point(200, 300));
            // The same set-up as Layers, but Btuplayer on the drawing settings raises the shape,
            // and nothing is deleted afterwards.
            Click(set.Btuplayer);
            Save(form);
            using (Bitmap b = new Bitmap(Picture(form))) report.Add("crossing: " + b.GetPixel(190, 144).ToArgb());
        }

        [Fact]
        public void EditUndoRemovesTheLastShapeOnEachPage()
        {
            string[] report = Run(EditUndo, true);

            // Exactly one of the two measurements must remain on each page after undo.
            Assert.Equal(new[] { "preview: 1", "document: 1" }, report);
        }

        static void EditUndo(MainForm form, List<string> report)
        {
            AxKoDraw canvas = CameraCanvas(form);
            // Past the serial gate RefreshPropSetting joins the preview page's edit tools.
            Get<ToolEdit>(form, "ToolEdit").SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "toolEdit_SelectedIndexChanged");
            // The preview page comes first, then the document page, each with its own measure
            // toolbar.
            report.Add("preview: " + UndoOneOfTwo(form, canvas, "measure"));
            report.Add("document: " + UndoOneOfTwo(form, OpenPicture(form), "Docmeasure"));
        }

        /// <summary>Two measured lines, then Edit > Undo: the measurements left in the result box.</summary>
        static int UndoOneOfTwo(MainForm form, AxKoDraw canvas, string tools)
        {
            // Two lines are measured with Bt5, then Edit > Undo.
            Click(Get<measure>(form, tools).Bt5);
            Drag(canvas, new Point(100, 100), new Point(400, 100));
            Drag(canvas, new Point(100, 200), new Point(400, 200));
            Get<ToolStripMenuItem>(form, "_edit_undo").PerformClick();
            // Counting "Line distance" lines tells whether undo removed one entry (1), none (2) or
            // all (0).
            return Get<TextBox>(form, "tbResult").Lines.Count(l => l.Contains("Line distance"));
        }

        [Fact]
        public void WhileSyncedZoomingTurningOrMovingOnePaneDoesTheSameToTheOther()
        {
            string[] report = Run(SyncZoom);

            // Each pane's zoom, the second pane's rotation, and both panes' pans are compared
            // after each step.
            Assert.Equal(new[] { "unsynced: False", "synced: True", "synced turn: 90", "synced move: {X=40, Y=30} {X=40, Y=30}" }, report);
        }

        static void SyncZoom(MainForm form, List<string> report)
        {
            AxKoDraw pane = OpenPicture(form);
            Get<ToolStripButton>(form, "t_twoScreen").PerformClick();
            // The array is fetched once and read after each wheel, so the check sees changes made
            // to this same array.
            int[] zoom = Get<FrameClass>(form, "frame").DocZoomValue;
            MethodInfo wheel = typeof(Control).GetMethod("OnMouseWheel", BindingFlags.Instance | BindingFlags.NonPublic);
            // A delta of 120 is one wheel notch, over the first pane at (100,100).
            wheel.Invoke(pane, new object[] { new MouseEventArgs(MouseButtons.None, 0, 100, 100, 120) });
            // Before syncing only the first pane zooms, so the two values must differ.
            report.Add("unsynced: " + (zoom[1] == zoom[0]));
            // BtScreenSyn turns syncing on, so the next wheel must leave both panes at the same
            // zoom.
            Click(Get<Veltetec.oTool.TheLowerToolbar.DocLowerToolbar>(form, "DoctheLowerToolbar").BtScreenSyn);
            wheel.Invoke(pane, new object[] { new MouseEventArgs(MouseButtons.None, 0, 100, 100, 120) });
            report.Add("synced: " + (zoom[1] == zoom[0]));
            Get<Veltetec.oTool.TheLowerToolbar.DocLowerToolbar>(form, "DoctheLowerToolbar").TeRotate.Value = 90;
            // The private rotation field of the second pane must show the 90 typed into TeRotate.
            FieldInfo rotation = typeof(AxKoDraw).GetField("rotation", BindingFlags.Instance | BindingFlags.NonPublic);
            report.Add("synced turn: " + rotation.GetValue(AppRun.Get<KoWindow>(form, "wnds").KoWindows[1]));
            // Move tool, a drag on no shape: the picture moves
            Click(Get<ObjectTool>(form, "DocobjectTool").Bt3);
            // The drag from (5,5) to (45,35) moves by (40,30), and both panes' private pan must
            // show that offset.
            Drag(pane, new Point(5, 5), new Point(45, 35));
            FieldInfo pan = typeof(AxKoDraw).GetField("pan", BindingFlags.Instance | BindingFlags.NonPublic);
            report.Add("synced move: " + pan.GetValue(pane) + " " + pan.GetValue(AppRun.Get<KoWindow>(form, "wnds").KoWindows[1]));
        }

        [Fact]
        public void ADocumentPrintAfterACameraPrintDrawsOnlyTheDocumentPicture()
        {
            using (Bitmap b = new Bitmap(400, 300))
            {
                using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.Red);
                b.Save(PicturePath, ImageFormat.Png);
            }
            string[] report = Run(PrintBoth, true);

            // Marks that are neither the red picture nor the white page: the camera's colour bars.
            Assert.Equal(2, report.Length);
            // The first page, from the camera print, must have marks. The second, from the
            // document, must have none, since red and white are not counted.
            Assert.NotEqual("page: 0", report[0]);
            Assert.Equal("page: 0", report[1]);
        }

        static void PrintBoth(MainForm form, List<string> report)
        {
            // The selected camera is set to open before the preview starts.
            Get<FrameClass>(form, "frame").SelectedCam.OpenStatus = OpenStatus.Open;
            CameraCanvas(form);
            // The camera print opens its dialogs from the snapshot message, where no Idle comes: a timer answers.
            using (Timer answer = new Timer { Interval = 200 })
            {
                // Each tick hands every visible form to PrintPage, which acts only on print and
                // preview dialogs.
                answer.Tick += delegate { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray()) PrintPage(f, report); };
                answer.Start();
                ToolEdit edit = Get<ToolEdit>(form, "ToolEdit");
                // Index 7 starts the camera print. The 1500 ms pump gives the timer time to answer
                // its dialogs before the document page is opened.
                edit.SelectedIndex = 7;
                AppRun.Call(form, "toolEdit_SelectedIndexChanged", edit, null);
                AppRun.Pump(1500);
                OpenPicture(form);
                // DoctoolEdit Bt7 prints the document picture, and the same timer answers its
                // dialogs while the using block is still open.
                Click(Get<ToolEdit>(form, "DoctoolEdit").Bt7);
            }
        }

        /// <summary>The print dialog is answered with Print; the preview's page is read ("page: marks") and the preview closed.</summary>
        static void PrintPage(Form f, List<string> report)
        {
            const BindingFlags any = BindingFlags.Instance | BindingFlags.NonPublic;
            // The form's private owner field is used to find the PrintDialog the form belongs to;
            // other forms have none, so print stays null.
            FieldInfo owner = f.GetType().GetField("owner", any);
            PrintDialog print = owner == null ? null : owner.GetValue(f) as PrintDialog;
            // The dialog's private accept_button is pressed, as a user choosing Print would.
            if (print != null) ((Button)typeof(PrintDialog).GetField("accept_button", any).GetValue(print)).PerformClick();
            PrintPreviewDialog preview = f as PrintPreviewDialog;
            // Only a print preview goes on to render a page.
            if (preview == null) return;
            // The preview's document is printed again into a PreviewPrintController, so the first
            // page can be read as an image.
            var pages = new System.Drawing.Printing.PreviewPrintController();
            preview.Document.PrintController = pages;
            preview.Document.Print();
            // Every fourth pixel in each direction is sampled, and those with red below 200 are
            // counted. Red and white pages therefore count 0. For an 800×1000 page that is 200×250
            // = 50000 samples.
            using (Bitmap page = new Bitmap(pages.GetPreviewPageInfo()[0].Image))
                report.Add("page: " + (from y in Enumerable.Range(0, page.Height / 4) from x in Enumerable.Range(0, page.Width / 4) where page.GetPixel(x * 4, y * 4).R < 200 select x).Count());
            // The preview is closed so the print call that opened it returns and the check can go
            // on.
            preview.Close();
        }
    }
}
