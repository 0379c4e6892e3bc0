using System;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>The Veltetec.oComponent controls that MainForm uses, as they are used there.</summary>
    public class ControlTests
    {
        /// <summary>
        /// The point (2, 2) lies inside any control larger than 2×2 pixels.
        /// </summary>
        static readonly MouseEventArgs LeftPress = new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0);

        class PressableButton : oButton
        {
            /// <summary>
            /// Drives the same protected handlers a real mouse would, since the button never gets a
            /// window here.
            /// </summary>
            public void Hover(bool on) { if (on) OnMouseEnter(EventArgs.Empty); else OnMouseLeave(EventArgs.Empty); }
            /// <summary>
            /// Down, up, then Click, in the order of a real click. The Click handler records that
            /// Selected has already toggled by then.
            /// </summary>
            public void Press() { OnMouseDown(LeftPress); OnMouseUp(LeftPress); OnClick(EventArgs.Empty); }
        }

        class PressableSplit : SplitContainerEx
        {
            public void Press(Point p) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); }
        }

        class LayoutForm : KoPaLayoutForm
        {
            public TabControl Bar { get { return tabBar; } }
        }

        [Fact]
        public void TipButtonClickTogglesSelectedAndPicksTheStateImage()
        {
            using (Bitmap def = new Bitmap(4, 4), over = new Bitmap(4, 4), sel = new Bitmap(4, 4), dis = new Bitmap(4, 4))
            using (var bt = new PressableButton { ImageDefault = def, ImageOver = over, ImageSelect = sel, ImageDisable = dis })
            {
                bt.isSelect_Color = Color.Silver;
                bt.isNo_Select_Color = Color.Gray;
                bool seenInClick = false;
                bt.Click += (s, e) => seenInClick = bt.Selected;

                Assert.Same(def, bt.CurrentImage);
                bt.Hover(true);
                Assert.Same(over, bt.CurrentImage);
                // Leaves again, so the presses below start from the default, not the hover, state.
                bt.Hover(false);

                bt.Press();
                Assert.True(bt.Selected);
                Assert.True(seenInClick);
                Assert.Same(sel, bt.CurrentImage);
                Assert.Equal(Color.Silver, bt.CurrentBackColor);

                bt.Press();
                Assert.False(bt.Selected);
                Assert.Equal(Color.Gray, bt.CurrentBackColor);

                // A disabled button shows ImageDisable. When that is null, it falls back to
                // ImageDefault.
                bt.Enabled = false;
                Assert.Same(dis, bt.CurrentImage);
                bt.ImageDisable = null;
                Assert.Same(def, bt.CurrentImage);
            }
        }

        [Fact]
        public void TrackEditBarClampsAndRaisesTrackValueChanedOnlyOnChange()
        {
            using (var te = new TrackEditBarEx { Min = 0, Max = 100 })
            {
                int changes = 0;
                te.TrackValueChaned += (s, e) => changes++;

                te.Value = 150;
                Assert.Equal(100, te.Value);
                // The same out-of-range value clamps to the same 100, so no second event is
                // raised.
                te.Value = 150;
                Assert.Equal(1, changes);
                Assert.Equal("100", te.EditBox.Text);

                // Unlike oTrackBar, lowering Max here raises TrackValueChaned: the count goes from
                // 1 to 2.
                te.Max = 10;
                Assert.Equal(10, te.Value);
                Assert.Equal(2, changes);

                // CommitEdit parses EditBox.Text. Unparsable text keeps Value at 4, rewrites the
                // box to "4" and raises nothing. The 3 changes are 150→100, the Max clamp to 10,
                // and 4.
                te.EditBox.Text = "4";
                te.CommitEdit();
                Assert.Equal(4, te.Value);
                te.EditBox.Text = "x";
                te.CommitEdit();
                Assert.Equal(4, te.Value);
                Assert.Equal("4", te.EditBox.Text);
                Assert.Equal(3, changes);
            }
        }

        [Fact]
        public void SplitContainerCollapsesTheChosenPanel()
        {
            using (var sp = new PressableSplit { Size = new Size(300, 200), CollapsePanel = CollapsePanel.Panel2 })
            {
                sp.CollapseStatus = CollapseStatus.Collapsed;
                Assert.True(sp.Panel2Collapsed);
                Assert.False(sp.Panel1Collapsed);
                sp.CollapseStatus = CollapseStatus.Open;
                Assert.False(sp.Panel2Collapsed);
                // PanelA collapses Panel1 even though CollapsePanel names Panel2.
                sp.CollapseStatus = CollapseStatus.PanelA;
                Assert.True(sp.Panel1Collapsed);
                Assert.False(sp.Panel2Collapsed);
                // The press on the collapse button below toggles from this Expanded state to
                // Collapsed.
                sp.CollapseStatus = CollapseStatus.Expanded;

                sp.EnableDragSplitterLine = false;
                Assert.True(sp.IsSplitterFixed);

                // ButtonRectangle follows CollapseButtonPosition, so it is read only after Top is
                // set.
                sp.CollapseButtonPosition = CollapseButtonPosition.Top;
                Rectangle button = sp.ButtonRectangle;
                Assert.False(button.IsEmpty);
                sp.Press(new Point(button.X + button.Width / 2, button.Y + button.Height / 2));
                Assert.Equal(CollapseStatus.Collapsed, sp.CollapseStatus);
                Assert.True(sp.Panel2Collapsed);
            }
        }

        [Fact]
        public void LayoutFormTabBarRaisesTabBarSelectedIndexChangedOnlyOnChange()
        {
            using (var form = new LayoutForm())
            {
                int changes = 0;
                form.TabBarSelectedIndexChanged += (s, e) => changes++;

                form.TabBarSelectedIndex = 1;
                // An unchanged index raises no second TabBarSelectedIndexChanged.
                form.TabBarSelectedIndex = 1;
                Assert.Equal(1, changes);
                Assert.Equal(1, form.Bar.SelectedIndex);

                // After Show, a selection made on the tab bar itself flows back to
                // TabBarSelectedIndex and counts as a change.
                form.Show();
                form.Bar.SelectedIndex = 0;
                Assert.Equal(0, form.TabBarSelectedIndex);
                Assert.Equal(2, changes);

                // A message with no window handle is passed on: PreFilterMessage returns false.
                Message m = Message.Create(IntPtr.Zero, 0x0201, IntPtr.Zero, IntPtr.Zero);
                Assert.False(form.PreFilterMessage(ref m));
            }
        }

        [Fact]
        public void LayoutFormWindowStageFullScreenAndBack()
        {
            using (var form = new LayoutForm { Bounds = new Rectangle(10, 10, 300, 200) })
            {
                form.Show();
                Assert.Equal(WindowStage.Default, form.WindowStage);
                form.WindowStage = WindowStage.FullScreen;
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                Assert.Equal(Screen.FromControl(form).Bounds.Size, form.Size);

                // Default restores the Sizable border and the 300×200 size from before FullScreen.
                form.WindowStage = WindowStage.Default;
                Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
                Assert.Equal(new Size(300, 200), form.Size);
            }
        }

        [Fact]
        public void ColorControlsSyncThroughSelectedColorAndCustomColors()
        {
            using (var source = new ColorControl())
            using (var target = new ColorControl())
            {
                int changes = 0;
                target.SelectedColorIndexChanged += (s, e) => changes++;

                source.SelectedColor = Color.Red;
                // Copying a colour the table holds takes, and raises SelectedColorIndexChanged
                // once.
                target.SelectedColor = source.SelectedColor;
                Assert.Equal(source.SelectedColor, target.SelectedColor);
                Assert.Equal(1, changes);

                // a colour the table lacks does not take; the program then adds it as custom colour
                Color odd = Color.FromArgb(255, 1, 2, 3);
                source.colorTable.AddCustomColor(odd);
                target.SelectedColor = source.SelectedColor;
                Assert.NotEqual(source.SelectedColor, target.SelectedColor);
                // AddCustomColor also selects the added colour: no assignment comes before the
                // check, and the event count reaches 2.
                target.colorTable.AddCustomColor(source.SelectedColor);
                Assert.Equal(source.SelectedColor, target.SelectedColor);
                Assert.Equal(2, changes);
            }
        }

        [Fact]
        public void ColorPickerDialogKeepsItsColourUntilAccepted()
        {
            using (var dlg = new ColorPickerDialog())
            {
                Color odd = Color.FromArgb(255, 9, 8, 7);
                dlg.SelectedRGBColor = odd;
                // Compared through ToArgb because Color.Equals treats a named colour and the same
                // ARGB value as different.
                Assert.Equal(odd.ToArgb(), dlg.Table.SelectedColor.ToArgb());

                dlg.Table.SelectedColor = Color.Blue;
                Assert.Equal(odd.ToArgb(), dlg.SelectedRGBColor.ToArgb());
                // Changes made on Table reach SelectedRGBColor only through Accept, which also
                // sets DialogResult to OK.
                dlg.Accept();
                Assert.Equal(Color.Blue.ToArgb(), dlg.SelectedRGBColor.ToArgb());
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
        }

        [Fact]
        public void OwnerDrawnControlsPaint()
        {
            using (var form = new Form())
            {
                var controls = new Control[]
                {
                    new TipButton { Text = "tip" }, new oButton { Text = "bt", isImage_Center = false, is_biangguan_Color = Color.Gray },
                    new RadioButtonEx { Text = "r", Checked = true }, new ColorControl { Tiltle = "Color" },
                    new TrackEditBarEx(), new SplitContainerEx { CollapseButtonPosition = CollapseButtonPosition.Bottom },
                    new ColorTable(), new ListViewEx(),
                };
                form.Controls.AddRange(controls);
                form.Show();
                // The test passes if no control throws while drawing itself.
                foreach (Control c in controls)
                {
                    // Bitmap rejects a zero width or height, so an unsized control gets a 1×1
                    // bitmap.
                    using (var bmp = new Bitmap(Math.Max(1, c.Width), Math.Max(1, c.Height)))
                        c.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                }
            }
        }
    }
}
