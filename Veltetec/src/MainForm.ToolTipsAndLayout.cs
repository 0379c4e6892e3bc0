/*
 * Keeps the main window's menus, floating toolbars, tooltips and a few overlay picture boxes in
 * step with the state of the controls they describe. Display-menu handlers tick their items from
 * the current visibility of the toolbars and side panels when a menu opens, and clicking an item
 * toggles its own check and then shows or hides the matching toolbar or collapses the matching
 * side panel. Hover handlers put a button's text, or its '#'-separated tooltip text joined into
 * lines, onto the tooltip of the strip holding that button. Visibility and location handlers keep
 * each companion picture box beside its group box or check box. Checked-change handlers swap a
 * button's embedded image between two resources.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Veltetec.oTool;
using Veltetec.oComponent;
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
		

        /// <summary>
        /// Its visibility is mirrored onto plcb_image by cbVideoDevice_VisibleChanged.
        /// </summary>
        public ComboBoxEx cbVideoDevice;

        /// <summary>
        /// These five acquisition items are all enabled or all disabled together by
        /// btAcquire_DropDownOpening, depending on the selected tab.
        /// </summary>
        public System.Windows.Forms.ToolStripMenuItem acquire_;
        public ToolStripMenuItem acquire_capture;
        public ToolStripMenuItem acquire_timecapture;
        public ToolStripMenuItem view_record;

        public ToolStripMenuItem view_setupDevice;
        /// <summary>
        /// Enabled or disabled by btProcess_DropDownOpening each time its menu opens, depending on
        /// the selected tab.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem Process_imagefilters;

        /// <summary>
        /// The six floating strips are shown and hidden through the disp_myToolStrip items, and
        /// strips 1 to 5 carry the hover tooltips set below.
        /// </summary>
        private FloatingToolStrip.MyToolStrip myToolStrip1;
        private ToolStripButton t_Preview;
        private ToolStripButton t_StopPreview;
        private FloatingToolStrip.MyToolStrip myToolStrip2;

        private FloatingToolStrip.MyToolStrip myToolStrip3;
        private ToolStripButton t_selcet;
        private ToolStripButton t_draw;

        /// <summary>
        /// Shown and hidden together with cbVideoDevice.
        /// </summary>
        private Panel plcb_image;

        /// <summary>
        /// Shared by every hover handler in this file: each hover overwrites the tooltip text (and
        /// for most strips the title) left by the previous one.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// Menu items whose Checked state mirrors the visibility of myToolStrip1 to myToolStrip6;
        /// the click handlers toggle Checked themselves before applying it.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem disp_myToolStrip1;
        private System.Windows.Forms.ToolStripMenuItem disp_myToolStrip2;
        private System.Windows.Forms.ToolStripMenuItem disp_myToolStrip3;

        /// <summary>
        /// Companion picture boxes, each kept just left of its group box and matching that box's
        /// visibility and back colour.
        /// </summary>
        public System.Windows.Forms.PictureBox plG3_fw_mode_GBox;
        public System.Windows.Forms.PictureBox plG3_WBfanWeiBox;

        private System.Windows.Forms.ToolStripMenuItem M_China;

        private System.Windows.Forms.ToolStripMenuItem M_Engish;

        private System.Windows.Forms.ToolStripMenuItem disp_lifttools;

        private System.Windows.Forms.ToolStripMenuItem disp_righttools;

        /// <summary>
        /// Follows ck_hdr's visibility and back colour, and takes its X position from
        /// plG3_fw_mode_GBox.
        /// </summary>
        public System.Windows.Forms.PictureBox plck_hdr;		
		
		
		
        private FloatingToolStrip.MyToolStrip myToolStrip4;
        private ToolStripButton t_oneScreen;
        private ToolStripButton t_twoScreen;
        private ToolStripButton t_fourScreen;
        private ToolStripButton t_record;
        private System.Windows.Forms.ToolStripMenuItem disp_myToolStrip4;
        /// <summary>
        /// Used only by the working-mode button handlers, which show it for a fixed time and switch
        /// it off again on mouse leave.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip3;
		
		
		
		
        private FloatingToolStrip.MyToolStrip myToolStrip5;
        private ToolStripMenuItem disp_myToolStrip5;
		
        /// <summary>
        /// Sets a multi-line tooltip on a whole strip: str is split on '#' and the pieces are
        /// joined with CRLF, so "Rotate#90 degrees" becomes two lines. Ten pieces is the limit
        /// handled; a string with more than ten leaves the strip's current tooltip unchanged.
        /// </summary>
        private void toolTip1_SetToolTip(System.Windows.Forms.ToolTip toolTip, FloatingToolStrip.MyToolStrip myToolStrip, string str)
        {
            // An empty segment, such as from "a##b", stays as an empty line in the result.
            string[] text = str.Split('#');
            if (text.Length < 1)
            {
                toolTip.SetToolTip(myToolStrip, str.ToString());
            }
            else if (text.Length == 1)
            {
                toolTip.SetToolTip(myToolStrip, text[0].ToString());
            }
            else if (text.Length == 2)
            {
                toolTip.SetToolTip(myToolStrip, text[0].ToString() + "\r\n" + text[1].ToString());
            }
            else if (text.Length == 3)
            {
                toolTip.SetToolTip(myToolStrip, text[0].ToString() + "\r\n" + text[1].ToString() + "\r\n" + text[2].ToString());
            }
            else if (text.Length == 4)
            {
                toolTip.SetToolTip(myToolStrip, text[0].ToString() + "\r\n" + text[1].ToString() + "\r\n" + text[2].ToString() + "\r\n" + text[3].ToString());
            }
            else if (text.Length == 5)
            {
                toolTip.SetToolTip(myToolStrip, text[0].ToString() + "\r\n" + text[1].ToString() + "\r\n" + text[2].ToString() + "\r\n" + text[3].ToString() + "\r\n" + text[4].ToString());
            }
            else if (text.Length == 6)
            {
                toolTip.SetToolTip(myToolStrip, text[0].ToString() + "\r\n" + text[1].ToString() + "\r\n" + text[2].ToString() + "\r\n" + text[3].ToString() + "\r\n" + text[4].ToString() + "\r\n" + text[5].ToString());
            }
            else if (text.Length == 7)
            {
                toolTip.SetToolTip(myToolStrip, text[0].ToString() + "\r\n" + text[1].ToString() + "\r\n" + text[2].ToString() + "\r\n" + text[3].ToString() + "\r\n" + text[4].ToString() + "\r\n" + text[5].ToString() + "\r\n" + text[6].ToString());
            }
            else if (text.Length == 8)
            {
                toolTip.SetToolTip(myToolStrip, text[0].ToString() + "\r\n" + text[1].ToString() + "\r\n" + text[2].ToString() + "\r\n" + text[3].ToString() + "\r\n" + text[4].ToString() + "\r\n" + text[5].ToString() + "\r\n" + text[6].ToString() + "\r\n" + text[7].ToString());
            }
            else if (text.Length == 9)
            {
                toolTip.SetToolTip(myToolStrip, text[0].ToString() + "\r\n" + text[1].ToString() + "\r\n" + text[2].ToString() + "\r\n" + text[3].ToString() + "\r\n" + text[4].ToString() + "\r\n" + text[5].ToString() + "\r\n" + text[6].ToString() + "\r\n" + text[7].ToString() + "\r\n" + text[8].ToString());
            }
            else if (text.Length == 10)
            {
                toolTip.SetToolTip(myToolStrip, text[0].ToString() + "\r\n" + text[1].ToString() + "\r\n" + text[2].ToString() + "\r\n" + text[3].ToString() + "\r\n" + text[4].ToString() + "\r\n" + text[5].ToString() + "\r\n" + text[6].ToString() + "\r\n" + text[7].ToString() + "\r\n" + text[8].ToString() + "\r\n" + text[9].ToString());
            }

        }

        /// <summary>
        /// Runs just before the display menu opens so its check marks show the current state. A
        /// strip hidden through its container also reads as not visible, because a WinForms
        /// control's Visible getter is false whenever any parent is hidden.
        /// </summary>
        private void btlayform_DropDownOpening(object sender, EventArgs e)
        {
            disp_myToolStrip1.Checked = myToolStrip1.Visible;
            disp_myToolStrip2.Checked = myToolStrip2.Visible;
            disp_myToolStrip3.Checked = myToolStrip3.Visible;
            disp_myToolStrip4.Checked = myToolStrip4.Visible;
            disp_myToolStrip5.Checked = myToolStrip5.Visible;
            disp_myToolStrip6.Checked = myToolStrip6.Visible;

            // The left and right tool panels count as shown only when fully Open, so any other
            // collapse status clears the check.
            if (spEx1.CollapseStatus == CollapseStatus.Open)
                disp_lifttools.Checked = true;
            else
                disp_lifttools.Checked = false;

            if (spEx3.CollapseStatus == CollapseStatus.Open)
                disp_righttools.Checked = true;
            else
                disp_righttools.Checked = false;
        }

        private void disp_myToolStrip1_CheckedChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem tsm = sender as ToolStripMenuItem;


        }

        /// <summary>
        /// Walks up the Parent chain recursively and returns the first Form found, starting with c
        /// itself, or null when the top is reached without one. A null c throws.
        /// </summary>
        public Form FindForm(Control c)
        {
            if (c is Form) return (Form)c;

            else if (c.Parent != null)
                return FindForm(c.Parent);
            else
                return null;
        }

        /// <summary>
        /// Each strip toggle works the same way: flip the item's check, then use the new value as
        /// the target visibility. This keeps the menu and strip consistent even if the item toggles
        /// on its own, since only the handler sets Checked.
        /// </summary>
        private void disp_myToolStrip1_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            item.Checked = !item.Checked;

            // A grandparent whose Text equals the strip's Text is taken as a container built for
            // this strip alone, so both that container and the direct parent are shown or hidden.
            // Otherwise only the strip is toggled. Parent and Parent.Parent must both be non-null
            // here or this line throws.
            if (myToolStrip1.Parent.Parent.Text == myToolStrip1.Text)
            {
                myToolStrip1.Parent.Parent.Visible = item.Checked;
                myToolStrip1.Parent.Visible = item.Checked;

            }
            else
            {
                myToolStrip1.Visible = item.Checked;
            }

        }

        /// <summary>
        /// Same toggle as disp_myToolStrip1_Click, applied to myToolStrip2.
        /// </summary>
        private void disp_myToolStrip2_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            item.Checked = !item.Checked;


            if (myToolStrip2.Parent.Parent.Text == myToolStrip2.Text)
            {
                myToolStrip2.Parent.Parent.Visible = item.Checked;
                myToolStrip2.Parent.Visible = item.Checked;
            }
            else
            {
                myToolStrip2.Visible = item.Checked;
            }



        }

        /// <summary>
        /// Same toggle, applied to myToolStrip3; comparing with Text.ToString() gives the same
        /// result as comparing with Text.
        /// </summary>
        private void disp_myToolStrip3_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            item.Checked = !item.Checked;


            if (myToolStrip3.Parent.Parent.Text == myToolStrip3.Text.ToString())
            {
                myToolStrip3.Parent.Parent.Visible = item.Checked;
                myToolStrip3.Parent.Visible = item.Checked;
            }
            else
            {
                myToolStrip3.Visible = item.Checked;
            }



        }

        /// <summary>
        /// Same toggle, applied to myToolStrip4.
        /// </summary>
        private void disp_myToolStrip4_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            item.Checked = !item.Checked;


            if (myToolStrip4.Parent.Parent.Text == myToolStrip4.Text)
            {
                myToolStrip4.Parent.Parent.Visible = item.Checked;
                myToolStrip4.Parent.Visible = item.Checked;
            }
            else
            {
                myToolStrip4.Visible = item.Checked;
            }



        }

        /// <summary>
        /// Same toggle, applied to myToolStrip5.
        /// </summary>
        private void disp_myToolStrip5_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            item.Checked = !item.Checked;


            if (myToolStrip5.Parent.Parent.Text == myToolStrip5.Text)
            {
                myToolStrip5.Parent.Parent.Visible = item.Checked;
                myToolStrip5.Parent.Visible = item.Checked;
            }
            else
            {
                myToolStrip5.Visible = item.Checked;
            }



        }

        /// <summary>
        /// Same toggle, applied to myToolStrip6.
        /// </summary>
        private void disp_myToolStrip6_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            item.Checked = !item.Checked;


            if (myToolStrip6.Parent.Parent.Text == myToolStrip6.Text)
            {
                myToolStrip6.Parent.Parent.Visible = item.Checked;
                myToolStrip6.Parent.Visible = item.Checked;
            }
            else
            {
                myToolStrip6.Visible = item.Checked;
            }



        }

        private void myToolStrip1_VisibleChanged(object sender, EventArgs e)
        {
            FloatingToolStrip.MyToolStrip ss = sender as FloatingToolStrip.MyToolStrip;

        }

        /// <summary>
        /// Ticks exactly one of the five language items by comparing the current language file name
        /// with five fixed names. If the name matches none of them, the check marks are left as
        /// they were.
        /// </summary>
        private void M_Language_DropDownOpening(object sender, EventArgs e)
        {
            if (frame.LangFileName == "0x0409.ini")
            {
                M_ChineseTai.Checked = false;
                M_China.Checked = false;
                M_French.Checked = false;
                M_PuTaoYa.Checked = false;
                M_Engish.Checked = true;
            }
            else if (frame.LangFileName == "0x0804.ini")
            {
                M_ChineseTai.Checked = false;
                M_Engish.Checked = false;
                M_French.Checked = false;
                M_PuTaoYa.Checked = false;
                M_China.Checked = true;
            }
            else if (frame.LangFileName == "0x040c.ini")
            {
                M_ChineseTai.Checked = false;
                M_Engish.Checked = false;
                M_China.Checked = false;
                M_PuTaoYa.Checked = false;
                M_French.Checked = true;
            }
            else if (frame.LangFileName == "0x0404.ini")
            {
                M_Engish.Checked = false;
                M_China.Checked = false;
                M_French.Checked = false;
                M_PuTaoYa.Checked = false;
                M_ChineseTai.Checked = true;
            }
            else if (frame.LangFileName == "0x0416.ini")
            {
                M_Engish.Checked = false;
                M_China.Checked = false;
                M_French.Checked = false;
                M_ChineseTai.Checked = false;
                M_PuTaoYa.Checked = true;
            }
        }

        /// <summary>
        /// Toggles the item and then collapses or opens the left panel to match, the reverse of the
        /// check done in btlayform_DropDownOpening.
        /// </summary>
        private void disp_lifttools_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            item.Checked = !item.Checked;

            if (item.Checked == false)
            {
                spEx1.CollapseStatus = CollapseStatus.Collapsed;
            }
            else
            {
                spEx1.CollapseStatus = CollapseStatus.Open;
            }


        }

        /// <summary>
        /// Same pattern for the right panel spEx3.
        /// </summary>
        private void disp_righttools_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            item.Checked = !item.Checked;

            if (item.Checked == false)
            {
                spEx3.CollapseStatus = CollapseStatus.Collapsed;
            }
            else
            {
                spEx3.CollapseStatus = CollapseStatus.Open;
            }

        }

        /// <summary>
        /// Copies both visibility and back colour so the picture box looks like part of its group
        /// box.
        /// </summary>
        private void G3_fw_mode_GBox_VisibleChanged(object sender, EventArgs e)
        {
            GroupBoxEx sc = sender as GroupBoxEx;
            plG3_fw_mode_GBox.Visible = sc.Visible;
            plG3_fw_mode_GBox.BackColor = sc.BackColor;
        }

        /// <summary>
        /// Places the picture box flush against the group box's left edge and 4 pixels higher. For
        /// example, a box at (200, 50) with a 20-pixel-wide picture puts the picture at (180, 46).
        /// Both branches compute the same position.
        /// </summary>
        private void G3_fw_mode_GBox_LocationChanged(object sender, EventArgs e)
        {
            GroupBoxEx sc = sender as GroupBoxEx;
            if (sc.Visible)
            {
                plG3_fw_mode_GBox.Location = new System.Drawing.Point(sc.Location.X - plG3_fw_mode_GBox.Width, sc.Location.Y - 4);

            }
            else
            {
                plG3_fw_mode_GBox.Location = new System.Drawing.Point(sc.Location.X - plG3_fw_mode_GBox.Width, sc.Location.Y - 4);
            }
        }

        /// <summary>
        /// Same visibility and colour mirroring for the second group box and its picture.
        /// </summary>
        private void G3_WBfanWeiBox_VisibleChanged(object sender, EventArgs e)
        {
            GroupBoxEx sc = sender as GroupBoxEx;
            plG3_WBfanWeiBox.Visible = sc.Visible;
            plG3_WBfanWeiBox.BackColor = sc.BackColor;
        }

        /// <summary>
        /// Same placement as the first group box: left of the box by the picture's width and 4
        /// pixels up.
        /// </summary>
        private void G3_WBfanWeiBox_LocationChanged(object sender, EventArgs e)
        {
            GroupBoxEx sc = sender as GroupBoxEx;
            if (sc.Visible)
            {
                plG3_WBfanWeiBox.Location = new System.Drawing.Point(sc.Location.X - plG3_WBfanWeiBox.Width, sc.Location.Y - 4);

            }
            else
            {
                plG3_WBfanWeiBox.Location = new System.Drawing.Point(sc.Location.X - plG3_WBfanWeiBox.Width, sc.Location.Y - 4);
            }
        }

        /// <summary>
        /// Mirrors the check box's visibility and back colour onto plck_hdr.
        /// </summary>
        private void ck_hdr_VisibleChanged(object sender, EventArgs e)
        {
            CheckBox sc = sender as CheckBox;
            plck_hdr.Visible = sc.Visible;
            plck_hdr.BackColor= sc.BackColor;
        }

        /// <summary>
        /// The X position comes from plG3_fw_mode_GBox rather than from the check box, so the two
        /// pictures line up in one column. It is only current if that picture has already been
        /// moved.
        /// </summary>
        private void ck_hdr_LocationChanged(object sender, EventArgs e)
        {
            CheckBox sc = sender as CheckBox;
            if (sc.Visible)
            {
                // For example, with plG3_fw_mode_GBox at X 180 and the check box at Y 90, plck_hdr
                // goes to (180, 86).
                plck_hdr.Location = new System.Drawing.Point(plG3_fw_mode_GBox.Location.X, sc.Location.Y - 4);
            }
            else
            {
                plck_hdr.Location = new System.Drawing.Point(plG3_fw_mode_GBox.Location.X, sc.Location.Y - 4);
            }
        }

        /// <summary>
        /// ToolStripButton is not a Control, so the tooltip is attached to the whole strip and
        /// replaced with the hovered button's text each time the mouse enters a button. The
        /// handlers down to t_timerSnapshot_MouseEnter all do this for myToolStrip1.
        /// </summary>
        private void t_Save_MouseEnter(object sender, EventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;
            toolTip1.SetToolTip(myToolStrip1, tsb.Text.ToString());
        }

        private void t_SaveExcel_MouseEnter(object sender, EventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;
            toolTip1.SetToolTip(myToolStrip1, tsb.Text.ToString());
        }

        private void t_SaveWord_MouseEnter(object sender, EventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;
            toolTip1.SetToolTip(myToolStrip1, tsb.Text.ToString());
        }

        private void t_DelectImage_MouseEnter(object sender, EventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;
            toolTip1.SetToolTip(myToolStrip1, tsb.Text.ToString());
        }

        private void t_Preview_MouseEnter(object sender, EventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;
            toolTip1.SetToolTip(myToolStrip1, tsb.Text.ToString());
        }

        private void t_StopPreview_MouseEnter(object sender, EventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;
            toolTip1.SetToolTip(myToolStrip1, tsb.Text.ToString());
        }

        private void t_Snapshot_MouseEnter(object sender, EventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;
            toolTip1.SetToolTip(myToolStrip1, tsb.Text.ToString());
        }

        private void t_timerSnapshot_MouseEnter(object sender, EventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;
            toolTip1.SetToolTip(myToolStrip1, tsb.Text.ToString());
        }

        /// <summary>
        /// Uses the button's Text as the tooltip title and its ToolTipText, split on '#', as the
        /// body. Focus then moves to the strip.
        /// </summary>
        private void t_leftRota_MouseEnter(object sender, EventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;
            // The title is shared by every strip on toolTip1, so each hover that changes the body
            // also resets or replaces the title.
            toolTip1.ToolTipTitle = tsb.Text.ToString();
            toolTip1_SetToolTip(toolTip1, myToolStrip3, tsb.ToolTipText.ToString());
            myToolStrip3.Focus();


        }

        /// <summary>
        /// Same title-and-body tooltip as t_leftRota_MouseEnter, for buttons on myToolStrip2.
        /// </summary>
        private void t_zoomin_MouseEnter(object sender, EventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;
            toolTip1.ToolTipTitle = tsb.Text.ToString();
            toolTip1_SetToolTip(toolTip1, myToolStrip2, tsb.ToolTipText.ToString());
            myToolStrip2.Focus();
        }

        /// <summary>
        /// Clears the title and reads the body from the language file (section "toolStrip1", key
        /// "Text_t_zoomdisp"), so the text follows the current language rather than the button's
        /// own properties.
        /// </summary>
        private void t_zoomdisp_MouseEnter(object sender, EventArgs e)
        {
            toolTip1.ToolTipTitle = "";
            toolTip1_SetToolTip(toolTip1, myToolStrip2, oLang.oReadLangFromIni("toolStrip1", "Text_t_zoomdisp"));
            myToolStrip2.Focus();
        }

        private void MainForm_Scroll(object sender, ScrollEventArgs e)
        {

        }

        /// <summary>
        /// Title-and-body tooltip for buttons on myToolStrip4.
        /// </summary>
        private void t_oneScreen_MouseEnter(object sender, EventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;
            toolTip1.ToolTipTitle = tsb.Text.ToString();
            toolTip1_SetToolTip(toolTip1, myToolStrip4, tsb.ToolTipText.ToString());
            myToolStrip4.Focus();
        }

        /// <summary>
        /// Title-and-body tooltip for buttons on myToolStrip5.
        /// </summary>
        private void t_imagefilters_MouseEnter(object sender, EventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;
            toolTip1.ToolTipTitle = tsb.Text.ToString();
            toolTip1_SetToolTip(toolTip1, myToolStrip5, tsb.ToolTipText.ToString());
            myToolStrip5.Focus();
        }

        /// <summary>
        /// Keeps plcb_image shown exactly while the video device box is shown.
        /// </summary>
        private void cbVideoDevice_VisibleChanged(object sender, EventArgs e)
        {
            plcb_image.Visible = cbVideoDevice.Visible;
        }

        /// <summary>
        /// Each checked-change handler below swaps the button's image between two embedded
        /// resources under the same prefix: the first name while checked, the second while
        /// unchecked. If a name is not found, the result depends on Rs.GetEmbeddedResourceImage.
        /// </summary>
        private void t_oneScreen_CheckedChanged(object sender, EventArgs e)
        {
            // Resource names are the prefix plus a file name, so the prefix must match the
            // embedded resource's namespace path exactly.
            string fileName = @"oTool.Resources.Pixit_Pro.oneScreen.";
            if (t_oneScreen.Checked)
            {
                t_oneScreen.Image = Rs.GetEmbeddedResourceImage(fileName + "一分屏选中状态.png"); ;
            }
            else
            {
                t_oneScreen.Image = Rs.GetEmbeddedResourceImage(fileName + "一分屏.png"); ;
            }
        }

        /// <summary>
        /// Same image swap for t_twoScreen.
        /// </summary>
        private void t_twoScreen_CheckedChanged(object sender, EventArgs e)
        {
            string fileName = @"oTool.Resources.Pixit_Pro.oneScreen.";
            if (t_twoScreen.Checked)
            {
                t_twoScreen.Image = Rs.GetEmbeddedResourceImage(fileName + "二分屏选中状态.png");
            }
            else
            {
                t_twoScreen.Image = Rs.GetEmbeddedResourceImage(fileName + "二分屏.png");
            }
        }

        /// <summary>
        /// Same image swap for t_fourScreen.
        /// </summary>
        private void t_fourScreen_CheckedChanged(object sender, EventArgs e)
        {
            string fileName = @"oTool.Resources.Pixit_Pro.oneScreen.";
            if (t_fourScreen.Checked)
            {
                t_fourScreen.Image = Rs.GetEmbeddedResourceImage(fileName + "四分屏选中状态.png"); ;
            }
            else
            {
                t_fourScreen.Image = Rs.GetEmbeddedResourceImage(fileName + "四分屏.png"); ;
            }
        }

        /// <summary>
        /// Same image swap for t_selcet.
        /// </summary>
        private void t_selcet_CheckedChanged(object sender, EventArgs e)
        {
            string fileName = @"oTool.Resources.Pixit_Pro.oneScreen.";
            if (t_selcet.Checked)
            {
                t_selcet.Image = Rs.GetEmbeddedResourceImage(fileName + "选择选中状态.png"); ;
            }
            else
            {
                t_selcet.Image = Rs.GetEmbeddedResourceImage(fileName + "选择.png"); ;
            }
        }

        /// <summary>
        /// Same image swap for t_draw.
        /// </summary>
        private void t_draw_CheckedChanged(object sender, EventArgs e)
        {
            string fileName = @"oTool.Resources.Pixit_Pro.oneScreen.";
            if (t_draw.Checked)
            {
                t_draw.Image = Rs.GetEmbeddedResourceImage(fileName + "whole_hand_64px选中状态.png"); ;
            }
            else
            {
                t_draw.Image = Rs.GetEmbeddedResourceImage(fileName + "whole_hand_64px.png"); ;
            }
        }

        /// <summary>
        /// Same image swap for t_record.
        /// </summary>
        private void t_record_CheckedChanged(object sender, EventArgs e)
        {
            string fileName = @"oTool.Resources.Pixit_Pro.oneScreen.";
            if (t_record.Checked)
            {
                t_record.Image = Rs.GetEmbeddedResourceImage(fileName + "camera_automation_64px选中状态.png"); ;
            }
            else
            {
                t_record.Image = Rs.GetEmbeddedResourceImage(fileName + "camera_automation_64px.png"); ;
            }
        }

        /// <summary>
        /// Same image swap for t_Preview.
        /// </summary>
        private void t_Preview_CheckedChanged(object sender, EventArgs e)
        {
            string fileName = @"oTool.Resources.Pixit_Pro.oneScreen.";
            if (t_Preview.Checked)
            {
                t_Preview.Image = Rs.GetEmbeddedResourceImage(fileName + "play_round_64px选中状态.png"); ;
            }
            else
            {
                t_Preview.Image = Rs.GetEmbeddedResourceImage(fileName + "play_round_64px.png"); ;
            }
        }

        /// <summary>
        /// Same image swap for t_StopPreview.
        /// </summary>
        private void t_StopPreview_CheckedChanged(object sender, EventArgs e)
        {
            string fileName = @"oTool.Resources.Pixit_Pro.oneScreen.";
            if (t_StopPreview.Checked)
            {
                t_StopPreview.Image = Rs.GetEmbeddedResourceImage(fileName + "circled_pause_64px选中状态.png"); ;
            }
            else
            {
                t_StopPreview.Image = Rs.GetEmbeddedResourceImage(fileName + "circled_pause_64px.png"); ;
            }
        }

        /// <summary>
        /// Applies the current frame font to the button. It then shows toolTip3 with the button's
        /// text 10 pixels right of its left edge and 10 pixels below its bottom, for 8000
        /// milliseconds.
        /// </summary>
        private void btWorkingMode_MouseEnter(object sender, EventArgs e)
        {
            oButton btForm = sender as oButton;
            btForm.Font = frame.CurFont;
            // Active is set to true after Show, so a tooltip switched off by the last MouseLeave
            // works again.
            toolTip3.Show(btForm.Text.ToString(), btForm, 10, btForm.Height + 10, 8000);
            toolTip3.Active = true;
        }

        /// <summary>
        /// Deactivating hides the tooltip at once instead of waiting out the 8000 ms display time.
        /// </summary>
        private void btWorkingMode_MouseLeave(object sender, EventArgs e)
        {
            toolTip3.Active = false;
        }

        /// <summary>
        /// Image filters are offered only when a tab other than the first is selected.
        /// </summary>
        private void btProcess_DropDownOpening(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
                Process_imagefilters.Enabled = false;
            else
                Process_imagefilters.Enabled = true;
        }

        /// <summary>
        /// The reverse of btProcess_DropDownOpening: acquisition, capture, timed capture, recording
        /// and device setup are enabled only on the first tab.
        /// </summary>
        private void btAcquire_DropDownOpening(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                // The chained assignment gives all five items the same value in one statement.
                this.acquire_.Enabled = this.acquire_capture.Enabled=this.acquire_timecapture.Enabled=this.view_record.Enabled =this.view_setupDevice.Enabled = true;
            }
            else
            {
                this.acquire_.Enabled = this.acquire_capture.Enabled = this.acquire_timecapture.Enabled = this.view_record.Enabled=this.view_setupDevice.Enabled = false;
            }
        }

        /// <summary>
        /// M_ChineseTai, M_French and M_PuTaoYa join M_Engish and M_China as the five items ticked
        /// by M_Language_DropDownOpening.
        /// </summary>
        public ToolStripMenuItem M_ChineseTai;
        private ToolStripMenuItem M_French;
        /// <summary>
        /// myToolStrip6 and disp_myToolStrip6 take part in the display-menu sync and toggle like
        /// the other strips, but have no hover tooltip handler here.
        /// </summary>
        private FloatingToolStrip.MyToolStrip myToolStrip6;
        private ToolStripMenuItem disp_myToolStrip6;
        public ToolStripMenuItem M_PuTaoYa;
    }
}
