using AxKoDrawLib;
using Veltetec.oTool;
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Syncs the rotate and zoom trackbars to slot 3 of the stored per-window values, then
        /// rewrites tbResult from the measurement list of whichever window wnds reports as
        /// selected. The list is picked by SelectedWindowIndex, while the trackbar values are
        /// always read from slot 3.
        /// </summary>
        private void pnDoc4_OnLButtonDown(object sender, _DKoDrawEvents_OnLButtonDownEvent e)
        {
            // Both change handlers are detached before Value is assigned and reattached
            // afterwards. Setting Value programmatically therefore does not run
            // DocTeRotate_ValueChaned or DocTezoom_ValueChaned, which would otherwise treat the
            // sync as a user edit.
            this.DoctheLowerToolbar.TeRotate.TrackValueChaned -= this.DocTeRotate_ValueChaned;
            this.DoctheLowerToolbar.Tezoom.TrackValueChaned -= this.DocTezoom_ValueChaned;
            this.DoctheLowerToolbar.TeRotate.Value = this.frame.rotateDegree[3];
            this.DoctheLowerToolbar.Tezoom.Value = this.frame.DocZoomValue[3];
            this.DoctheLowerToolbar.TeRotate.TrackValueChaned += this.DocTeRotate_ValueChaned;
            this.DoctheLowerToolbar.Tezoom.TrackValueChaned += this.DocTezoom_ValueChaned;
            // Only window indexes 0 to 3 select a list; any other index leaves array null.
            string[][] array = null;
            this.tbResult.Text = "";
            switch (this.wnds.SelectedWindowIndex)
            {
                case 0:
                    array = this.Measured_output1.ToArray();
                    break;
                case 1:
                    array = this.Measured_output2.ToArray();
                    break;
                case 2:
                    array = this.Measured_output3.ToArray();
                    break;
                case 3:
                    array = this.Measured_output4.ToArray();
                    break;
                default:
                    break;
            }
            // Each record prints a heading line, then its non-empty value lines, then a blank
            // separator line.
            if (array.Length > 0)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    // When the product name matches this value, the heading is only the type label
                    // at position 2; otherwise the index at position 3 comes first, for example
                    // "1" + label.
                    if (Application.ProductName == "TalmeLix")
                    {
                        this.tbResult.AppendText(array[i][2]);
                    }
                    else
                    {
                        this.tbResult.AppendText(array[i][3] + array[i][2]);
                    }
                    this.tbResult.AppendText("\r\n");
                    // Positions 0 to 3 hold the heading fields, so values start at 4. Null or
                    // empty entries are skipped here, unlike the unconditional value loop in
                    // DocChangeDemarcateUnitOutData.
                    for (int j = 4; j < array[i].Length; j++)
                    {
                        if (!string.IsNullOrEmpty(array[i][j]))
                        {
                            this.tbResult.AppendText(array[i][j]);
                            this.tbResult.AppendText("\r\n");
                        }
                    }
                    this.tbResult.AppendText("\r\n");
                }
            }
        }
        /// <summary>
        /// Mirrors canvas 1's zoom into the shared zoom trackbar, the zoom label and
        /// DocZoomValue[0]. The value is clamped to at most 200; values of 0 or below become 0. For
        /// example, nZoom 250 is stored as 200 and shown as "200%". The pnDoc2 to pnDoc4 handlers
        /// differ only in the DocZoomValue slot they write.
        /// </summary>
        private void pnDoc1_OnZoomChanged(object sender, _DKoDrawEvents_OnZoomChangedEvent e)
        {
            this.DoctheLowerToolbar.Tezoom.Max = 200;
            this.DoctheLowerToolbar.Tezoom.Min = 1;
            if (e.nZoom >= 200)
            {
                e.nZoom = 200;
            }
            else if (e.nZoom <= 0)
            {
                e.nZoom = 0;
            }
            // The change handler is detached while Tezoom.Value is written, so this zoom report is
            // not echoed back to the canvas as a new zoom request.
            this.DoctheLowerToolbar.Tezoom.TrackValueChaned -= this.DocTezoom_ValueChaned;
            // The percentage label is updated only when IsIPCAM_mode is 0; the trackbar and the
            // stored value are updated in every mode.
            if (this.IsIPCAM_mode == 0)
            {
                this.t_zoomdisp.Text = e.nZoom.ToString() + "%";
            }
            // The chained assignment writes the clamped zoom to the trackbar and to this canvas's
            // slot in one step.
            this.frame.DocZoomValue[0] = (this.DoctheLowerToolbar.Tezoom.Value = e.nZoom);
            this.DoctheLowerToolbar.Tezoom.TrackValueChaned += this.DocTezoom_ValueChaned;
        }
        /// <summary>
        /// Same as pnDoc1_OnZoomChanged, but it stores into DocZoomValue[1].
        /// </summary>
        private void pnDoc2_OnZoomChanged(object sender, _DKoDrawEvents_OnZoomChangedEvent e)
        {
            this.DoctheLowerToolbar.Tezoom.Max = 200;
            this.DoctheLowerToolbar.Tezoom.Min = 1;
            if (e.nZoom >= 200)
            {
                e.nZoom = 200;
            }
            else if (e.nZoom <= 0)
            {
                e.nZoom = 0;
            }
            this.DoctheLowerToolbar.Tezoom.TrackValueChaned -= this.DocTezoom_ValueChaned;
            if (this.IsIPCAM_mode == 0)
            {
                this.t_zoomdisp.Text = e.nZoom.ToString() + "%";
            }
            this.frame.DocZoomValue[1] = (this.DoctheLowerToolbar.Tezoom.Value = e.nZoom);
            this.DoctheLowerToolbar.Tezoom.TrackValueChaned += this.DocTezoom_ValueChaned;
        }
        /// <summary>
        /// Same as pnDoc1_OnZoomChanged, but it stores into DocZoomValue[2].
        /// </summary>
        private void pnDoc3_OnZoomChanged(object sender, _DKoDrawEvents_OnZoomChangedEvent e)
        {
            this.DoctheLowerToolbar.Tezoom.Max = 200;
            this.DoctheLowerToolbar.Tezoom.Min = 1;
            if (e.nZoom >= 200)
            {
                e.nZoom = 200;
            }
            else if (e.nZoom <= 0)
            {
                e.nZoom = 0;
            }
            this.DoctheLowerToolbar.Tezoom.TrackValueChaned -= this.DocTezoom_ValueChaned;
            if (this.IsIPCAM_mode == 0)
            {
                this.t_zoomdisp.Text = e.nZoom.ToString() + "%";
            }
            this.frame.DocZoomValue[2] = (this.DoctheLowerToolbar.Tezoom.Value = e.nZoom);
            this.DoctheLowerToolbar.Tezoom.TrackValueChaned += this.DocTezoom_ValueChaned;
        }
        /// <summary>
        /// Same as pnDoc1_OnZoomChanged, but it stores into DocZoomValue[3].
        /// </summary>
        private void pnDoc4_OnZoomChanged(object sender, _DKoDrawEvents_OnZoomChangedEvent e)
        {
            this.DoctheLowerToolbar.Tezoom.Max = 200;
            this.DoctheLowerToolbar.Tezoom.Min = 1;
            if (e.nZoom >= 200)
            {
                e.nZoom = 200;
            }
            else if (e.nZoom <= 0)
            {
                e.nZoom = 0;
            }
            this.DoctheLowerToolbar.Tezoom.TrackValueChaned -= this.DocTezoom_ValueChaned;
            if (this.IsIPCAM_mode == 0)
            {
                this.t_zoomdisp.Text = e.nZoom.ToString() + "%";
            }
            this.frame.DocZoomValue[3] = (this.DoctheLowerToolbar.Tezoom.Value = e.nZoom);
            this.DoctheLowerToolbar.Tezoom.TrackValueChaned += this.DocTezoom_ValueChaned;
        }
        /// <summary>
        /// On the multi-screen canvas, a right click opens the measurement form only when it hits
        /// an entity (entityId non-zero), placed at the screen cursor position. Otherwise nothing
        /// happens.
        /// </summary>
        private void MultipleScreen_OnRButtonUP(object sender, _DKoDrawEvents_OnRButtonUPEvent e)
        {
            if (e.entityId != 0)
            {
                this.OneMeasuringShowForm(e.entityId, e.entityType, Control.MousePosition.X, Control.MousePosition.Y);
            }
        }
        /// <summary>
        /// The right-click result depends on checks in a fixed order, and the first match wins.
        /// Full-screen mode shows the full-screen menu. A non-empty showpictruePath shows the
        /// slideshow menu. A hit entity opens its measurement form. Otherwise, on any tab except
        /// index 0, the open-file command runs. The pnDoc2 to pnDoc4 handlers repeat this logic.
        /// </summary>
        private void pnDoc1_OnRButtonUP(object sender, _DKoDrawEvents_OnRButtonUPEvent e)
        {
            if (this.IsFullScreen)
            {
                this.mnFullScreenRight.Show(Control.MousePosition.X, Control.MousePosition.Y);
                return;
            }
            // The slideshow check comes before the entity check, so during a slideshow a right
            // click on an entity shows the slideshow menu instead of the measurement form.
            if (!string.IsNullOrEmpty(this.showpictruePath))
            {
                this.mnRightSlideshow.Show(Control.MousePosition.X, Control.MousePosition.Y);
                return;
            }
            if (e.entityId != 0)
            {
                this.OneMeasuringShowForm(e.entityId, e.entityType, Control.MousePosition.X, Control.MousePosition.Y);
                return;
            }
            // Menu1OpenFile_Click is called directly with t_Open as sender and null event args, as
            // if the Open item had been clicked.
            if (this.tabBar.SelectedIndex != 0)
            {
                this.Menu1OpenFile_Click(this.t_Open, null);
            }
        }
        /// <summary>
        /// Same priority chain as pnDoc1_OnRButtonUP, for canvas 2.
        /// </summary>
        private void pnDoc2_OnRButtonUP(object sender, _DKoDrawEvents_OnRButtonUPEvent e)
        {
            if (this.IsFullScreen)
            {
                this.mnFullScreenRight.Show(Control.MousePosition.X, Control.MousePosition.Y);
                return;
            }
            if (!string.IsNullOrEmpty(this.showpictruePath))
            {
                this.mnRightSlideshow.Show(Control.MousePosition.X, Control.MousePosition.Y);
                return;
            }
            if (e.entityId != 0)
            {
                this.OneMeasuringShowForm(e.entityId, e.entityType, Control.MousePosition.X, Control.MousePosition.Y);
                return;
            }
            if (this.tabBar.SelectedIndex != 0)
            {
                this.Menu1OpenFile_Click(this.t_Open, null);
            }
        }
        /// <summary>
        /// Same priority chain as pnDoc1_OnRButtonUP, for canvas 3.
        /// </summary>
        private void pnDoc3_OnRButtonUP(object sender, _DKoDrawEvents_OnRButtonUPEvent e)
        {
            if (this.IsFullScreen)
            {
                this.mnFullScreenRight.Show(Control.MousePosition.X, Control.MousePosition.Y);
                return;
            }
            if (!string.IsNullOrEmpty(this.showpictruePath))
            {
                this.mnRightSlideshow.Show(Control.MousePosition.X, Control.MousePosition.Y);
                return;
            }
            if (e.entityId != 0)
            {
                this.OneMeasuringShowForm(e.entityId, e.entityType, Control.MousePosition.X, Control.MousePosition.Y);
                return;
            }
            if (this.tabBar.SelectedIndex != 0)
            {
                this.Menu1OpenFile_Click(this.t_Open, null);
            }
        }
        /// <summary>
        /// Same priority chain as pnDoc1_OnRButtonUP, for canvas 4.
        /// </summary>
        private void pnDoc4_OnRButtonUP(object sender, _DKoDrawEvents_OnRButtonUPEvent e)
        {
            if (this.IsFullScreen)
            {
                this.mnFullScreenRight.Show(Control.MousePosition.X, Control.MousePosition.Y);
                return;
            }
            if (!string.IsNullOrEmpty(this.showpictruePath))
            {
                this.mnRightSlideshow.Show(Control.MousePosition.X, Control.MousePosition.Y);
                return;
            }
            if (e.entityId != 0)
            {
                this.OneMeasuringShowForm(e.entityId, e.entityType, Control.MousePosition.X, Control.MousePosition.Y);
                return;
            }
            if (this.tabBar.SelectedIndex != 0)
            {
                this.Menu1OpenFile_Click(this.t_Open, null);
            }
        }
        private void pnDoc1_OnCanvasMoving(object sender, _DKoDrawEvents_OnCanvasMovingEvent e)
        {
        }
        private void pnDoc2_OnCanvasMoving(object sender, _DKoDrawEvents_OnCanvasMovingEvent e)
        {
        }
        private void pnDoc3_OnCanvasMoving(object sender, _DKoDrawEvents_OnCanvasMovingEvent e)
        {
        }
        private void pnDoc4_OnCanvasMoving(object sender, _DKoDrawEvents_OnCanvasMovingEvent e)
        {
        }
        /// <summary>
        /// When canvas 1 reports a changed calibration line, the calibration form's length, name
        /// and text fields are cleared and its pixel field shows the new on-screen length. The user
        /// then re-enters the real-world values.
        /// </summary>
        private void pnDoc1_OnDemarcateChanged(object sender, _DKoDrawEvents_OnDemarcateChangedEvent e)
        {
            this.cf.cfleangth.Text = "";
            this.cf.cfname.Text = "";
            this.cf.cfPix.Text = e.screen_length.ToString();
            this.cf.cftxt.Text = "";
        }
        /// <summary>
        /// Creating a calibration line on canvas 1 resets the calibration form the same way as a
        /// change does. Only the reported screen_length is kept.
        /// </summary>
        private void pnDoc1_OnCreateDemarcate(object sender, _DKoDrawEvents_OnCreateDemarcateEvent e)
        {
            this.cf.cfleangth.Text = "";
            this.cf.cfname.Text = "";
            this.cf.cfPix.Text = e.screen_length.ToString();
            this.cf.cftxt.Text = "";
        }
        /// <summary>
        /// Same calibration-form reset for canvas 2; canvases 2 to 4 handle only creation in this
        /// file.
        /// </summary>
        private void pnDoc2_OnCreateDemarcate(object sender, _DKoDrawEvents_OnCreateDemarcateEvent e)
        {
            this.cf.cfleangth.Text = "";
            this.cf.cfname.Text = "";
            this.cf.cfPix.Text = e.screen_length.ToString();
            this.cf.cftxt.Text = "";
        }
        private void pnDoc3_OnCreateDemarcate(object sender, _DKoDrawEvents_OnCreateDemarcateEvent e)
        {
            this.cf.cfleangth.Text = "";
            this.cf.cfname.Text = "";
            this.cf.cfPix.Text = e.screen_length.ToString();
            this.cf.cftxt.Text = "";
        }
        private void pnDoc4_OnCreateDemarcate(object sender, _DKoDrawEvents_OnCreateDemarcateEvent e)
        {
            this.cf.cfleangth.Text = "";
            this.cf.cfname.Text = "";
            this.cf.cfPix.Text = e.screen_length.ToString();
            this.cf.cftxt.Text = "";
        }
        /// <summary>
        /// Rebuilds the selected window's measurement list and tbResult from the measurement text
        /// the canvas returns. The list is cleared first, then every page is read and split into
        /// per-entity chunks. Each chunk is translated into display labels, stored, and printed.
        /// The text box and the list are emptied before reading, so a canvas with no measurements
        /// leaves both empty.
        /// </summary>
        private void DocChangeDemarcateUnitOutData()
        {
            this.tbResult.Text = "";
            switch (this.wnds.SelectedWindowIndex)
            {
                case 0:
                    this.Measured_output1.Clear();
                    break;
                case 1:
                    this.Measured_output2.Clear();
                    break;
                case 2:
                    this.Measured_output3.Clear();
                    break;
                case 3:
                    this.Measured_output4.Clear();
                    break;
                default:
                    break;
            }
            // The page count and each page are requested with the same second argument, 10, so
            // both calls refer to the same text source.
            int koGetCalcTextPageCount = this.wnds.KoWindows[this.wnds.SelectedWindowIndex].KoGetCalcTextPageCount(10);
            for (int i = 0; i < koGetCalcTextPageCount; i++)
            {
                string text = this.wnds.KoWindows[this.wnds.SelectedWindowIndex].KoGetCalcText(i, 10);
                // The split is case-insensitive on a CRLF followed by "id", so each piece after
                // the first starts just after an entity's "id" marker. Piece 0, the text before
                // the first marker, is never processed. A page with two entities gives three
                // pieces, and only pieces 1 and 2 are used.
                string[] array = Regex.Split(text, "\r\nid", RegexOptions.IgnoreCase);
                for (int j = 1; j < array.Length; j++)
                {
                    // The split consumed the CRLF and "id", so they are restored with an "entity"
                    // line in front. After the later CRLF split, position 0 is "entity" and
                    // position 1 is the id line, which keeps the type at position 2 and the index
                    // at position 3.
                    array[j] = "\r\nentity\r\nid" + array[j];
                    // alreadyMesure is set as soon as any entity chunk is found, even one that the
                    // type filters below then skip.
                    alreadyMesure = true;
                    string text2 = array[j];
                    // Chunks containing "type=55", "type=94" or "type=95" anywhere are left out of
                    // both the list and the text box. Only chunks with none of the three go
                    // through.
                    int num = text2.IndexOf("type=55");
                    if (num <= -1)
                    {
                        int num2 = text2.IndexOf("type=94");
                        if (num2 <= -1)
                        {
                            int num3 = text2.IndexOf("type=95");
                            if (num3 <= -1)
                            {
                                // Order matters in these substring replacements.
                                // "calcCircumference" is translated before "circumference"; if the
                                // reverse order were used, the shorter word inside it would be
                                // replaced first and the longer key would never match.
                                text2 = text2.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
                                text2 = text2.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
                                text2 = text2.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
                                text2 = text2.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
                                text2 = text2.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
                                text2 = text2.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
                                text2 = text2.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
                                text2 = text2.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
                                text2 = text2.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
                                text2 = text2.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
                                text2 = text2.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
                                text2 = text2.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
                                text2 = text2.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
                                // Type codes are replaced by the localized labels from the
                                // "measure" section of the language file. These are plain
                                // substring replacements on the whole chunk, unlike the exact line
                                // match used in the OnAddCalcEntity handlers.
                                text2 = text2.Replace("type=48", oLang.oReadLangFromIni("measure", "ToolTipText_bt1"));
                                text2 = text2.Replace("type=49", oLang.oReadLangFromIni("measure", "ToolTipText_bt5"));
                                text2 = text2.Replace("type=50", oLang.oReadLangFromIni("measure", "ToolTipText_bt12"));
                                text2 = text2.Replace("type=51", oLang.oReadLangFromIni("measure", "ToolTipText_bt13"));
                                text2 = text2.Replace("type=52", oLang.oReadLangFromIni("measure", "ToolTipText_bt7"));
                                text2 = text2.Replace("type=53", oLang.oReadLangFromIni("measure", "ToolTipText_bt6"));
                                text2 = text2.Replace("type=54", oLang.oReadLangFromIni("measure", "ToolTipText_bt4"));
                                text2 = text2.Replace("type=55", oLang.oReadLangFromIni("measure", "ToolTipText_bt0"));
                                text2 = text2.Replace("type=56", oLang.oReadLangFromIni("measure", "ToolTipText_bt10"));
                                text2 = text2.Replace("type=57", oLang.oReadLangFromIni("measure", "ToolTipText_bt9"));
                                text2 = text2.Replace("type=58", oLang.oReadLangFromIni("measure", "ToolTipText_bt16"));
                                text2 = text2.Replace("type=59", oLang.oReadLangFromIni("measure", "ToolTipText_bt2"));
                                text2 = text2.Replace("type=83", oLang.oReadLangFromIni("measure", "ToolTipText_bt8"));
                                text2 = text2.Replace("type=85", oLang.oReadLangFromIni("measure", "ToolTipText_bt15"));
                                text2 = text2.Replace("type=86", oLang.oReadLangFromIni("measure", "ToolTipText_bt14"));
                                text2 = text2.Replace("type=87", oLang.oReadLangFromIni("measure", "ToolTipText_bt19"));
                                text2 = text2.Replace("type=88", oLang.oReadLangFromIni("measure", "ToolTipText_bt18"));
                                text2 = text2.Replace("type=89", oLang.oReadLangFromIni("measure", "ToolTipText_bt17"));
                                text2 = text2.Replace("type=90", oLang.oReadLangFromIni("measure", "ToolTipText_bt3"));
                                text2 = text2.Replace("type=91", oLang.oReadLangFromIni("measure", "ToolTipText_bt9"));
                                // Removing "index=" leaves only the index number on its line, so
                                // position 3 can be printed directly in front of the label.
                                text2 = text2.Replace("index=", "");
                                text2 = text2.Replace("[entity]", "");
                                // RemoveEmptyEntries drops the blank lines produced by the
                                // restored prefix and by trailing CRLFs, so positions shift only
                                // by real content lines.
                                string[] array2 = text2.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                                // The record goes into the list for the currently selected window,
                                // the same list that was cleared at the start.
                                switch (this.wnds.SelectedWindowIndex)
                                {
                                    case 0:
                                        this.Measured_output1.Add(array2);
                                        break;
                                    case 1:
                                        this.Measured_output2.Add(array2);
                                        break;
                                    case 2:
                                        this.Measured_output3.Add(array2);
                                        break;
                                    case 3:
                                        this.Measured_output4.Add(array2);
                                        break;
                                    default:
                                        break;
                                }
                                // The heading uses the same rule as in pnDoc4_OnLButtonDown: the
                                // label alone for this product name, otherwise the index followed
                                // by the label with no separator.
                                if (Application.ProductName == "TalmeLix")
                                {
                                    this.tbResult.AppendText(array2[2]);
                                }
                                else
                                {
                                    this.tbResult.AppendText(array2[3] + array2[2]);
                                }
                                this.tbResult.AppendText("\r\n");
                                // Every value line from position 4 on is printed, including empty
                                // ones; RemoveEmptyEntries has already removed blank lines.
                                for (int k = 4; k < array2.Length; k++)
                                {
                                    this.tbResult.AppendText(array2[k]);
                                    this.tbResult.AppendText("\r\n");
                                }
                                this.tbResult.AppendText("\r\n");
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Handles one new measurement from canvas 1. If tbResult was last filled for another
        /// window, it is first rebuilt from Measured_output1. The new entity's text is then
        /// localized, split into lines, stored, and appended to tbResult.
        /// </summary>
        private void pnDoc1_OnAddCalcEntity(object sender, _DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            int num = 0;
            // bClearResult holds the window index whose results tbResult shows; 0 marks canvas 1.
            // Switching from another window clears the box and replays this window's stored list,
            // so results from different windows are not mixed.
            if (this.bClearResult != num)
            {
                this.tbResult.Text = "";
                this.bClearResult = 0;
                if (this.Measured_output1.Count > 0)
                {
                    for (int i = 0; i < this.Measured_output1.Count; i++)
                    {
                        // Replayed headings are written as index + label + ":" with unindented
                        // values. New entries below use "index.label" and values indented by three
                        // spaces.
                        this.tbResult.AppendText(this.Measured_output1[i][3] + this.Measured_output1[i][2] + ":");
                        this.tbResult.AppendText("\r\n");
                        for (int j = 4; j < this.Measured_output1[i].Length; j++)
                        {
                            this.tbResult.AppendText(this.Measured_output1[i][j]);
                            this.tbResult.AppendText("\r\n");
                        }
                        this.tbResult.AppendText("\r\n");
                    }
                }
            }
            // Only the key words are localized on the whole text here; the type code is translated
            // separately by an exact match on its line after splitting.
            string text = e.sContent;
            text = text.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            text = text.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            // As in DocChangeDemarcateUnitOutData, "calcCircumference" must be replaced before
            // "circumference" so the longer key is not cut apart.
            text = text.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            text = text.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            text = text.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            text = text.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            text = text.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            text = text.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            text = text.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            text = text.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            text = text.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            text = text.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            text = text.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            // The switch below reads positions 2 and 3, so the event text is expected to have at
            // least four non-empty lines, with the type line at position 2.
            string[] array = text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Only an exact "type=NN" line is replaced with its localized label. Any other content
            // at position 2 is kept as it is and shown unchanged.
            switch (array[2])
            {
                case "type=48":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                default:
                    break;
            }
            // Stripping "index=" leaves the bare index, for example "index=3" becomes "3", which
            // is shown as "3." before the label.
            array[3] = array[3].Replace("index=", "");
            // The record is stored after localization, so a later replay or list rebuild prints
            // the translated label without translating it again.
            this.Measured_output1.Add(array);
            // For this product name only the label is printed; otherwise the index and the label
            // are joined with a dot.
            if (Application.ProductName == "TalmeLix")
            {
                this.tbResult.AppendText(array[2]);
                this.tbResult.AppendText("\r\n");
            }
            else
            {
                this.tbResult.AppendText(array[3] + "." + array[2]);
                this.tbResult.AppendText("\r\n");
            }
            // Values start at position 4 and are indented by three spaces; a blank line then
            // separates this entity from the next one.
            for (int i = 4; i < array.Length; i++)
            {
                this.tbResult.AppendText("   " + array[i]);
                this.tbResult.AppendText("\r\n");
            }
            this.tbResult.AppendText("\r\n");
        }
        /// <summary>
        /// The same as pnDoc1_OnAddCalcEntity for canvas 2. It uses 1 as the bClearResult marker
        /// and Measured_output2 as its list.
        /// </summary>
        private void pnDoc2_OnAddCalcEntity(object sender, _DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // A marker value of 1 means tbResult currently shows canvas 2's results; any other
            // value causes the box to be rebuilt from Measured_output2 first.
            int num = 1;
            if (this.bClearResult != num)
            {
                this.tbResult.Text = "";
                this.bClearResult = 1;
                if (this.Measured_output2.Count > 0)
                {
                    for (int i = 0; i < this.Measured_output2.Count; i++)
                    {
                        this.tbResult.AppendText(this.Measured_output2[i][3] + this.Measured_output2[i][2] + ":");
                        this.tbResult.AppendText("\r\n");
                        for (int j = 4; j < this.Measured_output2[i].Length; j++)
                        {
                            this.tbResult.AppendText(this.Measured_output2[i][j]);
                            this.tbResult.AppendText("\r\n");
                        }
                        this.tbResult.AppendText("\r\n");
                    }
                }
            }
            // Key words are localized first, then the type line is matched exactly after the CRLF
            // split, in the same way as for canvas 1.
            string text = e.sContent;
            text = text.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            text = text.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            text = text.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            text = text.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            text = text.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            text = text.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            text = text.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            text = text.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            text = text.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            text = text.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            text = text.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            text = text.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            text = text.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            // Empty lines are removed, so position 2 is the type line and position 3 the index
            // line when the canvas text has its usual layout.
            string[] array = text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            switch (array[2])
            {
                case "type=48":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                default:
                    break;
            }
            // The bare index is stored so that replays and new entries show the number without the
            // "index=" prefix.
            array[3] = array[3].Replace("index=", "");
            this.Measured_output2.Add(array);
            if (Application.ProductName == "TalmeLix")
            {
                this.tbResult.AppendText(array[2]);
                this.tbResult.AppendText("\r\n");
            }
            else
            {
                this.tbResult.AppendText(array[3] + "." + array[2]);
                this.tbResult.AppendText("\r\n");
            }
            for (int i = 4; i < array.Length; i++)
            {
                this.tbResult.AppendText("   " + array[i]);
                this.tbResult.AppendText("\r\n");
            }
            this.tbResult.AppendText("\r\n");
        }
    }
}
