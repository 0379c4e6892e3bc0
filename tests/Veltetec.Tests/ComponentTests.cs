/*
 * Exercises the oComponent controls only through their public properties, events and protected
 * handlers, asserting event counts, selection and the resulting pane layout. ClickableScreenPanel
 * feeds clicks to the split-screen panel, and a reflection call to OnPaint renders the track bars
 * into a bitmap without a window. Only the combo box test shows a real form, so that handles exist
 * while it selects items and refreshes. Every control is owned by a using block and disposed at
 * the end of its test.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oComponent.Controls;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>The Veltetec.oComponent controls as the program uses them.</summary>
    public class ComponentTests
    {
        /// <summary>
        /// Subclass exposing the protected OnMouseDown, so a test can click a left button at any
        /// client point without a window.
        /// </summary>
        class ClickableScreenPanel : ScreenPanelEx
        {
            public void Press(Point p) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); }
        }

        [Fact]
        public void ScreenPanelSwitchesSplitModeAndSelectsTheClickedScreen()
        {
            // 400×300 gives each split pane a nonzero size, so a click at a pane's centre lands
            // inside it.
            using (var panel = new ClickableScreenPanel { Size = new Size(400, 300) })
            {
                int modeEvents = 0, selectEvents = 0;
                panel.SplitModeChanged += (s, e) => modeEvents++;
                panel.SelectedSplitScreenIndexChanged += (s, e) => selectEvents++;

                panel.SplitMode = SplitMode.FourScreen;
                // Assigning the same mode twice checks that a repeated value raises no second
                // SplitModeChanged: modeEvents stays at 1.
                panel.SplitMode = SplitMode.FourScreen;
                Assert.Equal(1, modeEvents);
                Assert.Equal(4, panel.DispalyScreens.Length);

                PanelEx last = panel.DispalyScreens[3];
                // Clicking the centre of pane 3 must make it the only selection, raise one
                // selection event, set Selected and turn its ForeColor red.
                panel.Press(new Point(last.Left + last.Width / 2, last.Top + last.Height / 2));
                Assert.Equal(1, selectEvents);
                Assert.Equal(new[] { last }, panel.SelectedScreens);
                Assert.True(last.Selected);
                Assert.Equal(Color.Red, last.ForeColor);

                // Locking the screen selects every displayed pane at once and counts as one more
                // selection change, so the count goes to 2.
                panel.LockScreen = true;
                Assert.Equal(2, selectEvents);
                Assert.Equal(panel.DispalyScreens, panel.SelectedScreens);

                panel.SplitMode = SplitMode.OneScreen;
                Assert.Single(panel.DispalyScreens);
            }
        }

        [Fact]
        public void ScreenPanelKeepsASelectionAndLaysItsPanesOutAgainOnResizeAndTurn()
        {
            using (var panel = new ClickableScreenPanel { Size = new Size(400, 300), ShowFrame = true })
            {
                panel.SplitMode = SplitMode.FourScreen;
                // With four panes a selection already exists before any click; pressing (0,0), the
                // top-left corner, must leave that same pane as the sole selection.
                PanelEx first = panel.SelectedScreens[0];
                panel.Press(new Point(0, 0));
                Assert.Equal(new[] { first }, panel.SelectedScreens);
                // Dropping to one screen keeps the selected pane as the one still displayed.
                panel.SplitMode = SplitMode.OneScreen;
                Assert.Equal(new[] { first }, panel.DispalyScreens);

                // Side by side, then smaller: both panes stay inside the control.
                panel.SplitMode = SplitMode.TwoScreen;
                panel.Size = new Size(200, 150);
                PanelEx[] two = panel.DispalyScreens;
                // The resize to 200×150 must relayout the two panes: pane 1 has width, starts at
                // or after pane 0's right edge and ends within 200.
                Assert.True(two[1].Width > 0 && two[0].Right <= two[1].Left && two[1].Right <= 200);

                // The same array `two` is checked after the turn, so the pane objects are expected
                // to be reused and only restacked: same Left, pane 0 above pane 1.
                panel.TwoScreenOrientation = Orientation.Vertical;
                Assert.Equal(two[0].Left, two[1].Left);
                Assert.True(two[0].Bottom <= two[1].Top);
            }
        }

        [Fact]
        public void GroupBoxCheckBoxEnablesChildrenOnlyWhenShown()
        {
            using (var box = new GroupBoxEx())
            {
                var child = new Button();
                box.Controls.Add(child);
                int changes = 0;
                box.CheckedChanged += (s, e) => changes++;

                // Without ShowCheckBox the box refuses to uncheck: Checked stays true, the child
                // stays enabled and no event is counted.
                box.Checked = false;
                Assert.True(box.Checked);
                Assert.True(child.Enabled);

                box.ShowCheckBox = true;
                // Once the check box shows, unchecking disables the child and raises
                // CheckedChanged once; checking again re-enables it and raises a second one.
                box.Checked = false;
                Assert.False(child.Enabled);
                Assert.Equal(1, changes);
                box.Checked = true;
                Assert.True(child.Enabled);
                Assert.Equal(2, changes);
            }
        }

        [Fact]
        public void TrackBarsClampTheirValueAndRaiseTrackValueChaned()
        {
            using (var bar = new oTrackBar { Min = 0, Max = 10 })
            using (var barEx = new oTrackBarEx { Min = 0, Max = 10 })
            {
                int changes = 0, changesEx = 0;
                bar.TrackValueChaned += (s, e) => changes++;
                barEx.TrackValueChaned += (s, e) => changesEx++;

                // Out-of-range values are clamped, 15 to Max 10 and -3 to Min 0, each raising
                // TrackValueChaned exactly once.
                bar.Value = 15;
                barEx.Value = -3;
                Assert.Equal(10, bar.Value);
                Assert.Equal(0, barEx.Value);
                Assert.Equal(1, changes);
                Assert.Equal(1, changesEx);

                // Lowering Max to 5 pulls Value from 10 down to 5 but raises no event, so changes
                // is still 1.
                bar.Max = 5;
                Assert.Equal(5, bar.Value);
                Assert.Equal(1, changes);
                // ValueText parses its text: "3" sets the value, while "x" cannot be parsed and
                // leaves 3 in place.
                bar.ValueText = "3";
                Assert.Equal(3, bar.Value);
                bar.ValueText = "x";
                Assert.Equal(3, bar.Value);
            }
        }

        [Fact]
        public void TrackBarsDrawBarAndSliderWithoutThePlusMinusButtons()
        {
            // Each bar type is painted, with plus/minus buttons hidden, into its own white 200×20
            // bitmap.
            foreach (Control bar in new Control[] { new oTrackBar { ShowPlusMinusButton = false }, new oTrackBarEx { ShowPlusMinusButton = false } })
            using (bar)
            using (Bitmap b = new Bitmap(200, 20))
            using (Graphics g = Graphics.FromImage(b))
            {
                bar.Size = b.Size;
                g.Clear(Color.White);
                // OnPaint is protected on Control, so reflection invokes it; the virtual call
                // still runs the bar's own override.
                typeof(Control).GetMethod("OnPaint", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(bar, new object[] { new PaintEventArgs(g, new Rectangle(Point.Empty, b.Size)) });
                // Counts pixels that differ from white; any drawn pixel passes, and the message
                // names the type that drew nothing.
                int drawn = 0;
                for (int x = 0; x < b.Width; x++)
                    for (int y = 0; y < b.Height; y++)
                        if (b.GetPixel(x, y).ToArgb() != Color.White.ToArgb()) drawn++;
                Assert.True(drawn > 0, bar.GetType().Name + " drew nothing");
            }
        }

        [Fact]
        public void ComboBoxesPaintInAShownForm()
        {
            using (var form = new Form())
            {
                var combo = new ComboBoxEx();
                var line = new ComboBoxExLineX();
                combo.Items.AddRange(new object[] { "A", "B" });
                line.Items.AddRange(new object[] { "1", "2" });
                form.Controls.Add(combo);
                form.Controls.Add(line);
                // Showing the form creates the window handles, so selection and Refresh go through
                // real painting; DoEvents then pumps the pending messages.
                form.Show();
                combo.SelectedIndex = 1;
                line.SelectedIndex = 0;
                combo.Refresh();
                line.Refresh();
                Application.DoEvents();
                // ComboBoxEx is expected to default to DropDownList, and its Text follows the
                // selected item, "B" at index 1.
                Assert.Equal(ComboBoxStyle.DropDownList, combo.DropDownStyle);
                Assert.Equal("B", combo.Text);
            }
        }
    }
}
