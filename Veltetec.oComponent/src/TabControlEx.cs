/*
 * A tab control whose tab headers are hidden: flat buttons, a 1 pixel item height and a Region
 * clipped to the first page's bounds leave only page content visible, so pages are switched from
 * code through SelectedTab. The region is rebuilt when the handle is created and on every size
 * change. Its background is painted normally or by drawing the parent through the control, chosen
 * by the BackgroundDrawMode of the owning SynchroForm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    public class TabControlEx : TabControl
    {
        public TabControlEx()
        {
            this.Appearance = TabAppearance.FlatButtons;
            // Keeps the item width but shrinks the header height to 1 pixel.
            this.ItemSize = new Size(this.ItemSize.Width, 1);
            this.Multiline = true;
            this.Padding = new Point(0, 0);
            this.Margin = new Padding(0, 0, 0, 0);
            SetStyles();
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Page bounds are laid out once the handle exists, so the clipping region is built
            // here and again on resize.
            this.ToAutoSize();
        }
        private void SetStyles()
        {
            this.SetStyle( ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | 
                           ControlStyles.AllPaintingInWmPaint |
                           ControlStyles.OptimizedDoubleBuffer,true);
            this.UpdateStyles();
        }
        /// <summary>
        /// Hides the base property: reading it through a TabControlEx reference gives yellow, and
        /// setting it only repaints and discards the value.
        /// </summary>
        public new Color BackColor
        {
            get { return Color.Yellow; }
            set { Invalidate(); }
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.ToAutoSize();
        }
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Outside a SynchroForm, or with any other mode, no background is painted.
            FormEx.SynchroForm pform = this.FindForm() as FormEx.SynchroForm;
            if (pform != null)
            {
                if (pform.BackgroundDrawMode == BackgroundDrawMode.BackColor)
                {
                    base.OnPaintBackground(pevent);
                }
                else if (pform.BackgroundDrawMode == BackgroundDrawMode.BackgroundImage)
                {
                    this.PaintTransparentBackground(pevent.Graphics, this.ClientRectangle);
                }
            }
        }
        protected void PaintTransparentBackground(Graphics g, Rectangle clipRect)
        {
            if (this.Parent != null)
            {
                // Moves the clip rectangle into parent coordinates.
                clipRect.Offset(this.Location);
                PaintEventArgs e = new PaintEventArgs(g, clipRect);
                GraphicsState state = g.Save();
                g.SmoothingMode = SmoothingMode.HighSpeed;
                // Shifts drawing so the parent's pixels line up with this control; at Location
                // (10,20) the parent's point (10,20) lands on (0,0).
                g.TranslateTransform((float)-this.Location.X, (float)-this.Location.Y);

                this.InvokePaintBackground(this.Parent, e);
                this.InvokePaint(this.Parent, e);
                // Restores the transform and smoothing so the rest of this paint is unaffected.
                g.Restore(state);
            }
        }
        private void ToAutoSize()
        {
            if (this.TabPages.Count > 0)
            {
                // Page Left and Top are in this control's client coordinates, so the region cuts
                // away the header row and borders. With no pages the region stays unchanged.
                this.Region = new Region(new RectangleF(this.TabPages[0].Left  , this.TabPages[0].Top , this.TabPages[0].Width , this.TabPages[0].Height));
                foreach (TabPage item in this.TabPages)
                {
                    item.Padding = new Padding(0,0,0,0);
                }
            }
        }

        /// <summary>
        /// 获取或设置当前显示的页
        /// </summary>
        [Category("Custom")]
        [Browsable(true)]
        [DefaultValue(typeof(TabPage), "TabPage1")]
        [Description("获取或设置当前显示的页")]
        public new TabPage SelectedTab
        {
            // Re-declared only to carry the Custom designer attributes; reads and writes go
            // straight to the base property.
            get { return base.SelectedTab; }
            set { base.SelectedTab = value; }
        }
    }
}
