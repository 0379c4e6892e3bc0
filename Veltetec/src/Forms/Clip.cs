using System;
using System.Drawing;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// Screen cut-out: a borderless top-most window over an area of the screen that shows a
    /// still picture of that area. The user drags a rectangle; on release DrawSelectedRectOk is
    /// raised and the small tool bar (tbtnOK, tbtnSave, tbtnClose) appears next to it.
    /// OK and Save put the selected part on the clipboard as a bitmap and then raise OKClick or
    /// SaveClick (MainForm's handlers read the clipboard or use RectSelected). OK closes the
    /// window after its handlers ran; after Save the handler closes it (a cancelled save dialog
    /// leaves it open). Esc, a right click or tbtnClose close it.
    /// </summary>
    public class Clip : Form
    {
        public ToolStrip toolStrip;
        public ToolStripButton tbtnOK;
        public ToolStripButton tbtnSave;
        public ToolStripButton tbtnClose;

        /// <summary>The area on the screen this window covers (screen coordinates).</summary>
        Rectangle area;
        /// <summary>Still picture of the area, taken when the window is made.</summary>
        Bitmap shot;
        bool selecting;
        Point startPoint;
        Rectangle selection = Rectangle.Empty;

        /// <summary>Raised when OK is clicked (the selection is then on the clipboard).</summary>
        public event EventHandler OKClick;
        /// <summary>Raised when Save is clicked (the selection is then on the clipboard).</summary>
        public event EventHandler SaveClick;
        /// <summary>Raised when the user has finished dragging a selection.</summary>
        public event EventHandler DrawSelectedRectOk;

        /// <summary>Folder offered for saving cut-outs.</summary>
        public string DefaultDir { get; set; }

        /// <summary>
        /// The selected rectangle, relative to the top-left corner of the covered area, with a
        /// positive width and height.
        /// </summary>
        public Rectangle RectSelected
        {
            get { return selection; }
        }

        /// <summary>Cut-out from the whole screen.</summary>
        public Clip()
            : this(SystemInformation.VirtualScreen)
        {
        }

        /// <summary>Cut-out from an area of the screen (screen coordinates).</summary>
        public Clip(Rectangle area)
        {
            Rectangle screen = SystemInformation.VirtualScreen;
            area.Intersect(screen);
            if (area.Width <= 0 || area.Height <= 0) area = screen;
            this.area = area;
            this.shot = new Bitmap(area.Width, area.Height);
            using (Graphics g = Graphics.FromImage(this.shot))
            {
                g.CopyFromScreen(area.Location, Point.Empty, area.Size);
            }
            InitializeComponent();
        }

        /// <summary>
        /// Cut-out from the area where the document file is shown; RectSelected is then relative
        /// to that area, i.e. to the document's canvas.
        /// </summary>
        public Clip(string filePath, Rectangle area)
            : this(area)
        {
        }

        void InitializeComponent()
        {
            this.SuspendLayout();

            this.tbtnOK = new ToolStripButton("OK");
            this.tbtnOK.Click += new EventHandler(this.tbtnOK_Click);
            this.tbtnSave = new ToolStripButton("Save");
            this.tbtnSave.Click += new EventHandler(this.tbtnSave_Click);
            this.tbtnClose = new ToolStripButton("Close");
            this.tbtnClose.Click += new EventHandler(this.tbtnClose_Click);
            this.toolStrip = new ToolStrip(new ToolStripItem[] { this.tbtnOK, this.tbtnSave, this.tbtnClose });
            this.toolStrip.Dock = DockStyle.None;
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip.AutoSize = true;
            this.toolStrip.Visible = false;
            this.Controls.Add(this.toolStrip);

            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.Bounds = this.area;
            this.TopMost = true;
            this.ShowInTaskbar = false;
            this.KeyPreview = true;
            this.Cursor = Cursors.Cross;
            this.DoubleBuffered = true;
            this.ResumeLayout(false);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The window manager may place a borderless window elsewhere; put it back on the area.
            this.Bounds = this.area;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImageUnscaled(this.shot, 0, 0);
            if (selection.Width > 0 && selection.Height > 0)
            {
                using (Pen p = new Pen(Color.Red, 2f))
                {
                    e.Graphics.DrawRectangle(p, selection);
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The picture covers the whole window.
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Right)
            {
                this.Close();
                return;
            }
            if (e.Button != MouseButtons.Left) return;
            selecting = true;
            startPoint = e.Location;
            selection = Rectangle.Empty;
            this.toolStrip.Visible = false;
            this.Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!selecting) return;
            selection = MakeRect(startPoint, e.Location);
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!selecting || e.Button != MouseButtons.Left) return;
            selecting = false;
            selection = MakeRect(startPoint, e.Location);
            this.Invalidate();
            if (selection.Width < 2 || selection.Height < 2)
            {
                selection = Rectangle.Empty;
                return;
            }
            PlaceToolStrip();
            this.toolStrip.Visible = true;
            if (DrawSelectedRectOk != null) DrawSelectedRectOk(this, EventArgs.Empty);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape) this.Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            this.shot.Dispose();
        }

        /// <summary>Rectangle between two points, kept inside the window.</summary>
        Rectangle MakeRect(Point a, Point b)
        {
            int x1 = Math.Max(0, Math.Min(a.X, b.X));
            int y1 = Math.Max(0, Math.Min(a.Y, b.Y));
            int x2 = Math.Min(this.area.Width, Math.Max(a.X, b.X));
            int y2 = Math.Min(this.area.Height, Math.Max(a.Y, b.Y));
            return new Rectangle(x1, y1, Math.Max(0, x2 - x1), Math.Max(0, y2 - y1));
        }

        /// <summary>Under the selection at its right edge, or above it when there is no room.</summary>
        void PlaceToolStrip()
        {
            Size s = this.toolStrip.PreferredSize;
            int x = Math.Max(0, selection.Right - s.Width);
            int y = selection.Bottom + 4;
            if (y + s.Height > this.area.Height) y = Math.Max(0, selection.Top - s.Height - 4);
            this.toolStrip.Location = new Point(x, y);
        }

        /// <summary>Puts the selected part of the picture on the clipboard.</summary>
        void CopySelectionToClipboard()
        {
            if (selection.Width <= 0 || selection.Height <= 0) return;
            // Not disposed here: the clipboard may hand out this very bitmap later. copy = true:
            // under Mono only a copied data object gives the bitmap back (SetImage does not).
            Bitmap part = this.shot.Clone(selection, this.shot.PixelFormat);
            Clipboard.SetDataObject(new DataObject(part), true);
        }

        void tbtnOK_Click(object sender, EventArgs e)
        {
            CopySelectionToClipboard();
            if (OKClick != null) OKClick(this, EventArgs.Empty);
            if (!this.IsDisposed) this.Close();
        }

        void tbtnSave_Click(object sender, EventArgs e)
        {
            CopySelectionToClipboard();
            if (SaveClick != null) SaveClick(this, EventArgs.Empty);
        }

        void tbtnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
