using System;
using System.Drawing;
using System.Windows.Forms;
using AxKoDrawLib;

namespace Veltetec
{
    /// <summary>
    /// The canvases of the document page: lays out 1, 2 or 4 of them in their parent panel by
    /// ScreenNumber and keeps which one the user works in (the last one clicked or focused).
    /// </summary>
    public class KoWindow
    {
        /// <summary>How the visible windows follow each other.</summary>
        public enum LockedStyle
        {
            None = 0,
            Time = 1,
        }

        private readonly Control parent;
        private readonly AxKoDraw[] koWindows;
        private int screenNumber = 1;
        private int selectedWindowIndex;
        private int[] visibleWindowIndex = new int[] { 0 };
        private bool bindWindow;

        public KoWindow(Control parent, AxKoDraw[] windows)
        {
            this.parent = parent;
            koWindows = windows;
            for (int i = 0; i < windows.Length; i++)
            {
                int index = i;
                AxKoDraw window = windows[i];
                if (window.Parent != parent) parent.Controls.Add(window);
                window.Enter += (s, e) => selectedWindowIndex = index;
                window.MouseDown += (s, e) => selectedWindowIndex = index;
                window.OnZoomChanged += (s, e) => Follow(index, w => w.KoCanvasZoom(e.nZoom, -1));
                window.OnCanvasMoving += (s, e) => Follow(index, w => w.KoMoveCanvas(e.offset_x, e.offset_y));
            }
            parent.Resize += (s, e) => Layout();
        }

        public AxKoDraw[] KoWindows
        {
            get { return koWindows; }
        }

        /// <summary>The window the user works in.</summary>
        public int SelectedWindowIndex
        {
            get { return selectedWindowIndex; }
        }

        /// <summary>The windows shown: the selected one (1), it and the next (2), or all four (4).</summary>
        public int[] VisibleWindowIndex
        {
            get { return visibleWindowIndex; }
        }

        public int ScreenNumber
        {
            get { return screenNumber; }
            set
            {
                screenNumber = value;
                int count = Math.Max(1, Math.Min(value, koWindows.Length));
                int first = Math.Min(count == koWindows.Length ? 0 : selectedWindowIndex, koWindows.Length - count);
                visibleWindowIndex = new int[count];
                for (int i = 0; i < count; i++) visibleWindowIndex[i] = first + i;
                Layout();
            }
        }

        /// <summary>
        /// True while the document page owns the parent panel: the windows are then placed and
        /// shown by ScreenNumber. False leaves them as they are (the preview page uses the panel).
        /// </summary>
        public bool BindWindow
        {
            get { return bindWindow; }
            set
            {
                bindWindow = value;
                Layout();
            }
        }

        /// <summary>While not None, a zoom, rotation or move of the selected window is applied to the other visible ones.</summary>
        public LockedStyle Locked_Style { get; set; }

        /// <summary>Turns the selected window to angle (the canvas raises no event for it); the others follow while locked.</summary>
        public void Rotate(double angle)
        {
            koWindows[selectedWindowIndex].KoCanvasRotate(angle);
            Follow(selectedWindowIndex, w => w.KoCanvasRotate(angle));
        }

        private void Follow(int index, Action<AxKoDraw> change)
        {
            if (Locked_Style == LockedStyle.None || index != selectedWindowIndex) return;
            foreach (int i in visibleWindowIndex)
                if (i != index) change(koWindows[i]);
        }

        private void Layout()
        {
            if (!bindWindow) return;
            Rectangle area = parent.ClientRectangle;
            int count = visibleWindowIndex.Length;
            int columns = count == 1 ? 1 : 2;
            int rows = count > 2 ? 2 : 1;
            for (int i = 0; i < koWindows.Length; i++)
            {
                int slot = Array.IndexOf(visibleWindowIndex, i);
                if (slot < 0)
                {
                    koWindows[i].Visible = false;
                    continue;
                }
                int col = slot % columns, row = slot / columns;
                int x0 = area.Left + area.Width * col / columns, x1 = area.Left + area.Width * (col + 1) / columns;
                int y0 = area.Top + area.Height * row / rows, y1 = area.Top + area.Height * (row + 1) / rows;
                koWindows[i].Bounds = new Rectangle(x0, y0, x1 - x0, y1 - y0);
                koWindows[i].Visible = true;
            }
        }
    }
}
