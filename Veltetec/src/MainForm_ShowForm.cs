/*
 * Pushes edits from a measuring-tool settings dialog to the currently selected drawing entity,
 * drives a small dialog that nudges the selected camera's image, and computes zoom rectangles and
 * percentages for a video panel. Every settings handler picks a target in the same way. In Preview
 * mode it uses MultipleScreen when IsIPCAM_mode is 0 and otherwise the selected camera's KoWnd,
 * returning early if no camera is selected. In Doc mode it uses the window at
 * wnds.SelectedWindowIndex, and in any other mode it does nothing. The zoom helpers chain
 * together: SetWindowMode calls SetRectZoomMode, which uses GetZoomRateFromZoomMode,
 * GetZoomBeforeRectOrgin and ZoomToAnyRate, then GetCurrentZoomRate turns the result into a
 * percentage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Veltetec.oTool;
using Veltetec.oComponent;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Owner-draw handler for the line-type combo box: each item is painted as a sample line
        /// whose dash style is taken from adsLine at the same index, so adsLine must hold at least
        /// as many entries as the combo has items.
        /// </summary>
        private void OneMeasuringToolSettingsform_cblineType_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index is -1 when the list is empty or nothing is selected; only the background is
            // painted then, because indexing adsLine with -1 would throw.
            if (e.Index != -1)
            {
                Pen pen;
                // The pen colour depends on the running product name: three exact name strings get
                // a black pen and every other name gets a mid-grey one; both pens are 3 pixels
                // wide.
                if (Application.ProductName == "3R Valmelin  Microscope 03U" || Application.ProductName == "3R Valmelin  Microscope 03W" || Application.ProductName == "3R Valmelin SSDT Microscope")
                {
                    pen = new Pen(Color.Black, 3f);
                }
                else
                {
                    pen = new Pen(Color.FromArgb(255, 122, 122, 122), 3f);
                }
                pen.DashStyle = adsLine[e.Index];
                // The sample line is drawn at the vertical middle of the item bounds, starting 5
                // pixels in from the left edge.
                e.Graphics.DrawLine(pen, e.Bounds.X + 5, e.Bounds.Y + e.Bounds.Height / 2, e.Bounds.Width - 5, e.Bounds.Y + e.Bounds.Height / 2);
            }
        }

        /// <summary>
        /// Sends the chosen line-type index as parameter 4 to the selected entity m_nEntityId; the
        /// index is the same position used by adsLine when the item is drawn.
        /// </summary>
        private void OneMeasuringToolSettingsform_cblineType_SelectedIndex(object sender, EventArgs e)
        {
            if (frame.AppMode == AppMode.Preview)
            {
                if (IsIPCAM_mode == 0)
                {
                    MultipleScreen.KoSetEntityParam(m_nEntityId, 4, OneMeasuringToolSettingsform.cblineType.SelectedIndex, 0);
                }
                else
                {
                    CamUi cam = frame.SelectedCam;
                    if (cam == null) return;
                    cam.KoWnd.KoSetEntityParam(m_nEntityId, 4, OneMeasuringToolSettingsform.cblineType.SelectedIndex, 0);
                }
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetEntityParam(m_nEntityId, 4, OneMeasuringToolSettingsform.cblineType.SelectedIndex, 0);
            }
        }

        /// <summary>
        /// Unpacks an integer whose low byte is red, next byte green and third byte blue, with full
        /// alpha; the top byte is ignored. Example: 0x00FF8000 gives red 0x00, green 0x80, blue
        /// 0xFF.
        /// </summary>
        public static Color RgbToColor(int color)
        {
            return Color.FromArgb(color & 255, (color & 65280) >> 8, (color & 16711680) >> 16);
        }

        private void OneMeasuringToolSettingsform_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Applies the line colour picked in the dialog. Drawing tools (Is_drawTool_ true) receive
        /// it as entity parameter 1, while measurement entities receive it through
        /// KoSetCalcEntityParam with code 48, so the same button targets two different parameter
        /// sets.
        /// </summary>
        private void OneMeasuringToolSettingsformbtlineColorSet_SelectedColorIndexChanged(object sender, EventArgs e)
        {
            if (frame.AppMode == AppMode.Preview)
            {
                if (IsIPCAM_mode == 0)
                {
                    if (Is_drawTool_)
                    {
                        MultipleScreen.KoSetEntityParam(m_nEntityId, 1, GetCustomARGBColor(OneMeasuringToolSettingsform.btlineColorSet.SelectedColor), 0);
                    }
                    else
                    {
                        MultipleScreen.KoSetCalcEntityParam(m_nEntityId, 48, GetCustomARGBColor(OneMeasuringToolSettingsform.btlineColorSet.SelectedColor));
                    }
                }
                else
                {
                    CamUi cam = frame.SelectedCam;
                    if (cam == null) return;
                    if (Is_drawTool_)
                    {
                        cam.KoWnd.KoSetEntityParam(m_nEntityId, 1, GetCustomARGBColor(OneMeasuringToolSettingsform.btlineColorSet.SelectedColor), 0);
                    }
                    else
                    {
                        cam.KoWnd.KoSetCalcEntityParam(m_nEntityId, 48, GetCustomARGBColor(OneMeasuringToolSettingsform.btlineColorSet.SelectedColor));
                    }
                }
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                if (Is_drawTool_)
                {
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetEntityParam(m_nEntityId, 1, GetCustomARGBColor(OneMeasuringToolSettingsform.btlineColorSet.SelectedColor), 0);
                }
                else
                {
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetCalcEntityParam(m_nEntityId, 48, GetCustomARGBColor(OneMeasuringToolSettingsform.btlineColorSet.SelectedColor));
                }
            }
        }

        /// <summary>
        /// Turns the transparency slider into an alpha value and sends it as entity parameter 2;
        /// this parameter goes through KoSetEntityParam whether or not Is_drawTool_ is set.
        /// </summary>
        private void OneMeasuringToolSettingsformtelineParent_TrackValueChaned(object sender, EventArgs e)
        {
            double alpha;
            if (frame.AppMode == AppMode.Preview)
            {
                if (IsIPCAM_mode == 0)
                {
                    alpha = OneMeasuringToolSettingsform.telineParent.Value;
                    // The slider is read as a percentage of transparency: 0 gives alpha 255
                    // (opaque), 100 gives 0, and 40 gives (1 - 0.4) * 255 = 153. The later int
                    // cast drops the fraction, so 30 gives 178.5, which is sent as 178.
                    alpha = (1d - alpha / 100d) * 255d;
                    MultipleScreen.KoSetEntityParam(m_nEntityId, 2, (int)alpha, 0);
                }
                else
                {
                    CamUi cam = frame.SelectedCam;
                    if (cam == null) return;
                    alpha = OneMeasuringToolSettingsform.telineParent.Value;
                    alpha = (1d - alpha / 100d) * 255d;
                    cam.KoWnd.KoSetEntityParam(m_nEntityId, 2, (int)alpha, 0);
                }
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                alpha = OneMeasuringToolSettingsform.telineParent.Value;
                alpha = (1d - alpha / 100d) * 255d;
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetEntityParam(m_nEntityId, 2, (int)alpha, 0);
            }
        }

        /// <summary>
        /// Sends the line-width slider value unchanged: as entity parameter 3 for drawing tools, or
        /// as calc parameter 49 for measurement entities.
        /// </summary>
        private void OneMeasuringToolSettingsformteLineWidth_TrackValueChaned(object sender, EventArgs e)
        {
            if (frame.AppMode == AppMode.Preview)
            {
                if (IsIPCAM_mode == 0)
                {
                    if (Is_drawTool_)
                    {
                        MultipleScreen.KoSetEntityParam(m_nEntityId, 3, OneMeasuringToolSettingsform.teLineWidth.Value, 0);
                    }
                    else
                    {
                        MultipleScreen.KoSetCalcEntityParam(m_nEntityId, 49, OneMeasuringToolSettingsform.teLineWidth.Value);
                    }
                }
                else
                {
                    CamUi cam = frame.SelectedCam;
                    if (cam == null) return;
                    if (Is_drawTool_)
                    {
                        cam.KoWnd.KoSetEntityParam(m_nEntityId, 3, OneMeasuringToolSettingsform.teLineWidth.Value, 0);
                    }
                    else
                    {
                        cam.KoWnd.KoSetCalcEntityParam(m_nEntityId, 49, OneMeasuringToolSettingsform.teLineWidth.Value);
                    }
                }
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                if (Is_drawTool_)
                {
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetEntityParam(m_nEntityId, 3, OneMeasuringToolSettingsform.teLineWidth.Value, 0);
                }
                else
                {
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetCalcEntityParam(m_nEntityId, 49, OneMeasuringToolSettingsform.teLineWidth.Value);
                }
            }
        }

        /// <summary>
        /// Applies the colour from btFontColorSet, which is the font colour even though the handler
        /// name says otherwise; it is always sent through KoSetCalcEntityParam with code 52, with
        /// no branch on Is_drawTool_.
        /// </summary>
        private void OneMeasuringToolSettingsformbtColorSet_SelectedColorIndexChanged(object sender, EventArgs e)
        {
            if (frame.AppMode == AppMode.Preview)
            {
                if (IsIPCAM_mode == 0)
                {
                    MultipleScreen.KoSetCalcEntityParam(m_nEntityId, 52, GetCustomARGBColor(OneMeasuringToolSettingsform.btFontColorSet.SelectedColor));
                }
                else
                {
                    CamUi cam = frame.SelectedCam;
                    if (cam == null) return;
                    cam.KoWnd.KoSetCalcEntityParam(m_nEntityId, 52, GetCustomARGBColor(OneMeasuringToolSettingsform.btFontColorSet.SelectedColor));
                }
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetCalcEntityParam(m_nEntityId, 52, GetCustomARGBColor(OneMeasuringToolSettingsform.btFontColorSet.SelectedColor));
            }
        }

        /// <summary>
        /// Applies a new font size. For text entities (Is_Text_ true) a whole font description is
        /// passed; for other entities only the numeric size is sent as calc parameter 65.
        /// </summary>
        private void OneMeasuringToolSettingsformbtFontSizeSet_ValueChanged(object sender, EventArgs e)
        {
            LOGFONT logFont;
            IntPtr fontPtr;
            if (frame.AppMode == AppMode.Preview)
            {
                if (IsIPCAM_mode == 0)
                {
                    if (Is_Text_)
                    {
                        // Only the size changes: the face name is taken from dangchang_logFont,
                        // and the size value is truncated to an integer before the Font is built,
                        // so 11.7 becomes 11.
                        m_localFont = new Font(dangchang_logFont.lfFaceName.ToString(), (int)OneMeasuringToolSettingsform.btFontSizeSet.Value);
                        logFont = new LOGFONT();
                        // Font.ToLogFont fills the LOGFONT object passed in, which is then copied
                        // into unmanaged memory so its address can be handed to the entity as
                        // parameter 6.
                        m_localFont.ToLogFont(logFont);
                        fontPtr = Marshal.AllocHGlobal(Marshal.SizeOf(logFont));
                        Marshal.StructureToPtr(logFont, fontPtr, false);
                        MultipleScreen.KoSetEntityParam(m_nEntityId, 6, (int)fontPtr, 0);
                    }
                    else
                    {
                        MultipleScreen.KoSetCalcEntityParam(m_nEntityId, 65, (int)OneMeasuringToolSettingsform.btFontSizeSet.Value);
                    }
                }
                else
                {
                    CamUi cam = frame.SelectedCam;
                    if (cam == null) return;
                    if (Is_Text_)
                    {
                        m_localFont = new Font(dangchang_logFont.lfFaceName.ToString(), (int)OneMeasuringToolSettingsform.btFontSizeSet.Value);
                        logFont = new LOGFONT();
                        m_localFont.ToLogFont(logFont);
                        fontPtr = Marshal.AllocHGlobal(Marshal.SizeOf(logFont));
                        Marshal.StructureToPtr(logFont, fontPtr, false);
                        cam.KoWnd.KoSetEntityParam(m_nEntityId, 6, (int)fontPtr, 0);
                    }
                    else
                    {
                        cam.KoWnd.KoSetCalcEntityParam(m_nEntityId, 65, (int)OneMeasuringToolSettingsform.btFontSizeSet.Value);
                    }
                }
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                if (Is_Text_)
                {
                    m_localFont = new Font(dangchang_logFont.lfFaceName.ToString(), (int)OneMeasuringToolSettingsform.btFontSizeSet.Value);
                    logFont = new LOGFONT();
                    m_localFont.ToLogFont(logFont);
                    fontPtr = Marshal.AllocHGlobal(Marshal.SizeOf(logFont));
                    Marshal.StructureToPtr(logFont, fontPtr, false);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetEntityParam(m_nEntityId, 6, (int)fontPtr, 0);
                }
                else
                {
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetCalcEntityParam(m_nEntityId, 65, (int)OneMeasuringToolSettingsform.btFontSizeSet.Value);
                }
            }
        }

        /// <summary>
        /// Prepares the image-move dialog: it copies this form's colours, icon and current font,
        /// loads its two labels from the language file, shows the current step, sets the arrow
        /// images and wires the click and key handlers.
        /// </summary>
        public void VideoImageMoveFormInit()
        {
            VideoImageMoveform.ForeColor = this.ForeColor;
            VideoImageMoveform.BackColor = this.BackColor;
            VideoImageMoveform.Icon = this.Icon;
            VideoImageMoveform.TopMost = true;
            VideoImageMoveform.Text = "";
            VideoImageMoveform.Font = frame.CurFont;
            // Only the dialog's direct child controls are restyled here; controls nested inside
            // containers keep their own font and colours.
            foreach (Control control in VideoImageMoveform.Controls)
            {
                control.Font = frame.CurFont;
                control.BackColor = this.BackColor;
                control.ForeColor = this.ForeColor;
            }
            VideoImageMoveform.label2.ForeColor = Color.Red;
            VideoImageMoveform.label1.Text = oLang.oReadLangFromIni("VideoImageMoveform", "Text_label1");
            VideoImageMoveform.label2.Text = oLang.oReadLangFromIni("VideoImageMoveform", "Text_label2");
            VideoImageMoveform.L_txtStep.Text = VideoImageMove_move_step.ToString();
            // Each handler is removed before it is added so that calling this method more than
            // once leaves exactly one subscription, and one click never moves the image twice.
            VideoImageMoveform.L_txtStep.KeyPress -= new KeyPressEventHandler(txtStep_L_KeyPress);
            VideoImageMoveform.L_txtStep.KeyPress += new KeyPressEventHandler(txtStep_L_KeyPress);
            VideoImageMoveform.L_txtStep.KeyUp -= new KeyEventHandler(L_txtStep_KeyUp);
            VideoImageMoveform.L_txtStep.KeyUp += new KeyEventHandler(L_txtStep_KeyUp);
            Rectangle workingArea = Screen.GetWorkingArea(this);
            // The dialog is placed 78 pixels from the left, with its bottom edge 65 pixels above
            // the bottom of the working area of the screen that holds this form.
            VideoImageMoveform.Location = new Point(78, workingArea.Height - VideoImageMoveform.Height - 65);
            string resPath = "oTool.Resources.setting.";
            // Each arrow button uses one embedded image for its default, hover, selected and
            // disabled states, so its look does not change with state.
            VideoImageMoveform.L_T.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "箭头工具上.png");
            VideoImageMoveform.L_T.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "箭头工具上.png");
            VideoImageMoveform.L_T.ImageSelect = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "箭头工具上.png");
            VideoImageMoveform.L_T.ImageDisable = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "箭头工具上.png");
            VideoImageMoveform.L_B.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "箭头工具下.png");
            VideoImageMoveform.L_B.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "箭头工具下.png");
            VideoImageMoveform.L_B.ImageSelect = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "箭头工具下.png");
            VideoImageMoveform.L_B.ImageDisable = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "箭头工具下.png");
            VideoImageMoveform.L_L.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "箭头工具左.png");
            VideoImageMoveform.L_L.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "箭头工具左.png");
            VideoImageMoveform.L_L.ImageSelect = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "箭头工具左.png");
            VideoImageMoveform.L_L.ImageDisable = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "箭头工具左.png");
            VideoImageMoveform.L_R.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "箭头工具右.png");
            VideoImageMoveform.L_R.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "箭头工具右.png");
            VideoImageMoveform.L_R.ImageSelect = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "箭头工具右.png");
            VideoImageMoveform.L_R.ImageDisable = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "箭头工具右.png");
            VideoImageMoveform.L_ReSet.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "恢复移动.png");
            VideoImageMoveform.L_ReSet.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "恢复移动.png");
            VideoImageMoveform.L_ReSet.ImageSelect = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "恢复移动.png");
            VideoImageMoveform.L_ReSet.ImageDisable = Veltetec.oTool.Rs.GetEmbeddedResourceImage(resPath + "恢复移动.png");
            VideoImageMoveform.L_T.Click -= new EventHandler(VideoImageMoveform_L_T_Click);
            VideoImageMoveform.L_T.Click += new EventHandler(VideoImageMoveform_L_T_Click);
            VideoImageMoveform.L_B.Click -= new EventHandler(VideoImageMoveform_L_B_Click);
            VideoImageMoveform.L_B.Click += new EventHandler(VideoImageMoveform_L_B_Click);
            VideoImageMoveform.L_L.Click -= new EventHandler(VideoImageMoveform_L_L_Click);
            VideoImageMoveform.L_L.Click += new EventHandler(VideoImageMoveform_L_L_Click);
            VideoImageMoveform.L_R.Click -= new EventHandler(VideoImageMoveform_L_R_Click);
            VideoImageMoveform.L_R.Click += new EventHandler(VideoImageMoveform_L_R_Click);
            VideoImageMoveform.L_ReSet.Click -= new EventHandler(VideoImageMoveform_L_ReSet_Click);
            VideoImageMoveform.L_ReSet.Click += new EventHandler(VideoImageMoveform_L_ReSet_Click);
            frame.SelectedCam.Aperture.Val = 0;
            int aperture = frame.SelectedCam.Aperture.Val;
            int panMax = frame.SelectedCam.Pan.Max;
            int panMin = frame.SelectedCam.Pan.Min;
            frame.SelectedCam.Aperture.Val = 20;
            aperture = frame.SelectedCam.Aperture.Val;
            panMax = frame.SelectedCam.Pan.Max;
            panMin = frame.SelectedCam.Pan.Min;
            frame.SelectedCam.Aperture.Val = 30;
            aperture = frame.SelectedCam.Aperture.Val;
            panMax = frame.SelectedCam.Pan.Max;
            panMin = frame.SelectedCam.Pan.Min;
        }

        /// <summary>
        /// Moves the image sideways by changing the camera's Pan value by the given step; a
        /// negative step moves left. The new value is kept in dd_xx.
        /// </summary>
        private void D_MaiYou_Width(int MaiYou_step)
        {
            dd_xx = frame.SelectedCam.Pan.Val + MaiYou_step;
            frame.SelectedCam.Aperture.Val = 0;
            int aperture = frame.SelectedCam.Aperture.Val;
            // The Pan and Tilt ranges are set to 0..9360000 before the new Pan value is written. A
            // step that would take Pan below 0 still produces a negative target in dd_xx.
            frame.SelectedCam.Pan.Max = 9360000;
            frame.SelectedCam.Pan.Min = 0;
            frame.SelectedCam.Tilt.Max = 9360000;
            frame.SelectedCam.Tilt.Min = 0;
            frame.SelectedCam.Pan.Val = dd_xx;
        }

        /// <summary>
        /// Vertical counterpart of D_MaiYou_Width: it changes Tilt by the step, keeps the result in
        /// dd_yy and sets the same ranges before writing the value.
        /// </summary>
        private void D_MaiYou_Height(int MaiYou_step)
        {
            dd_yy = frame.SelectedCam.Tilt.Val + MaiYou_step;
            frame.SelectedCam.Aperture.Val = 0;
            int aperture = frame.SelectedCam.Aperture.Val;
            frame.SelectedCam.Pan.Max = 9360000;
            frame.SelectedCam.Pan.Min = 0;
            frame.SelectedCam.Tilt.Max = 9360000;
            frame.SelectedCam.Tilt.Min = 0;
            frame.SelectedCam.Tilt.Val = dd_yy;
        }

        /// <summary>
        /// Sets Aperture, Pan and Tilt back to 0, which undoes every nudge made by the arrow
        /// buttons.
        /// </summary>
        private void VideoImageMoveform_L_ReSet_Click(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            frame.SelectedCam.Aperture.Val = 0;
            frame.SelectedCam.Pan.Val = 0;
            frame.SelectedCam.Tilt.Val = 0;
        }

        /// <summary>
        /// Up arrow: a negative step is passed to D_MaiYou_Height, so Tilt goes down by the step.
        /// An empty step box does nothing.
        /// </summary>
        private void VideoImageMoveform_L_T_Click(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            if (VideoImageMoveform.L_txtStep.Text.ToString() == "") return;
            // int.Parse throws on text that is not a number; the KeyPress filter on the box only
            // blocks typed characters other than digits and backspace.
            int step = int.Parse(VideoImageMoveform.L_txtStep.Text.ToString());
            D_MaiYou_Height(-step);
        }

        /// <summary>
        /// Down arrow: Tilt goes up by the step shown in the step box.
        /// </summary>
        private void VideoImageMoveform_L_B_Click(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            if (VideoImageMoveform.L_txtStep.Text.ToString() == "") return;
            int step = int.Parse(VideoImageMoveform.L_txtStep.Text.ToString());
            D_MaiYou_Height(step);
        }

        /// <summary>
        /// Left arrow: a negative step is passed to D_MaiYou_Width, so Pan goes down by the step.
        /// </summary>
        private void VideoImageMoveform_L_L_Click(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            if (VideoImageMoveform.L_txtStep.Text.ToString() == "") return;
            int step = int.Parse(VideoImageMoveform.L_txtStep.Text.ToString());
            D_MaiYou_Width(-step);
        }

        /// <summary>
        /// Right arrow: Pan goes up by the step shown in the step box.
        /// </summary>
        private void VideoImageMoveform_L_R_Click(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            if (VideoImageMoveform.L_txtStep.Text.ToString() == "") return;
            int step = int.Parse(VideoImageMoveform.L_txtStep.Text.ToString());
            D_MaiYou_Width(step);
        }

        /// <summary>
        /// Holds the step box to the range 1..10 after each key release. Typing 15 changes the text
        /// to "10" and typing 0 changes it to "1"; empty or unparseable text is left as it is.
        /// </summary>
        private void L_txtStep_KeyUp(object sender, KeyEventArgs e)
        {
            // The checks for null and IsDisposed let key events that arrive after the dialog has
            // been closed pass without touching it.
            if (VideoImageMoveform != null)
            {
                if (!VideoImageMoveform.IsDisposed)
                {
                    int step;
                    if (VideoImageMoveform.L_txtStep.Text != "" && int.TryParse(VideoImageMoveform.L_txtStep.Text.ToString(), out step))
                    {
                        if (step < 1)
                        {
                            VideoImageMoveform.L_txtStep.Text = "1";
                            e.Handled = true;
                        }
                        else if (step > 10)
                        {
                            VideoImageMoveform.L_txtStep.Text = "10";
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        private void txtStep_L_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 8 is backspace, which is let through so the user can still delete digits;
            // any other character that is not numeric is swallowed.
            if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Rounds to the nearest integer with halves going away from zero: 2.5 gives 3, -2.5 gives
        /// -3 and 2.4 gives 2.
        /// </summary>
        public int GetMaxInt(float x)
        {
            if (x < 0f)
            {
                return (int)(x - 0.5f);
            }
            else if (x > 0f)
            {
                return (int)(x + 0.5f);
            }
            else return 0;
        }

        /// <summary>
        /// Reports the zoom as a whole percentage of the source width: a rectangle 960 wide over a
        /// source 1920 wide gives 0.5 * 100, which is 50. Height is not used, so a non-uniform
        /// scale is reported by width alone.
        /// </summary>
        private int GetCurrentZoomRate(RectangleF curRect, SizeF srcSize)
        {
            float rate = 1f;
            rate = curRect.Width / srcSize.Width;
            return GetMaxInt(rate * 100f);
        }

        /// <summary>
        /// Builds the displayed rectangle for a zoom mode. The rate is chosen from the mode, the
        /// size is scaled around the centre of the previous rectangle, and the location is then
        /// replaced so the rectangle is centred in the container.
        /// </summary>
        private RectangleF SetRectZoomMode(MainForm.IPCamZoomMode zoomMode, RectangleF rectContainer, RectangleF rectBefore, SizeF srcSize)
        {
            float zoomRate = GetZoomRateFromZoomMode(zoomMode, srcSize, rectContainer.Size);
            PointF origin = GetZoomBeforeRectOrgin(rectBefore);
            RectangleF rect = ZoomToAnyRate(rectContainer, rectBefore, srcSize, zoomRate, origin);
            // Widths and heights are cut to integers before halving. For an 800x600 container and
            // a 400x300 rectangle the location becomes (200, 150); a rectangle larger than the
            // container gets a negative location, so it overhangs evenly on both sides.
            rect.Location = new Point((int)rectContainer.Width / 2 - (int)rect.Width / 2, (int)rectContainer.Height / 2 - (int)rect.Height / 2);
            return rect;
        }

        /// <summary>
        /// Scales the source size by destZoomRate and places the result so that origin stays at the
        /// same relative spot it had inside rectBefore. Example: rectBefore (0,0,100,100), origin
        /// (50,50), source 200x100 at rate 2 gives size 400x200; the ratios are 0.5, so x = 50 -
        /// 200 = -150 and y = 50 - 100 = -50.
        /// </summary>
        public RectangleF ZoomToAnyRate(RectangleF rectContainer, RectangleF rectBefore, SizeF srcSize, float destZoomRate, PointF origin)
        {
            float width = srcSize.Width * destZoomRate;
            float height = srcSize.Height * destZoomRate;
            // A rectBefore with zero width or height makes these float divisions produce NaN or
            // infinity instead of throwing.
            float ratioX = (origin.X - rectBefore.X) / rectBefore.Width;
            float ratioY = (origin.Y - rectBefore.Y) / rectBefore.Height;
            float x = origin.X - ratioX * width;
            float y = origin.Y - ratioY * height;
            return new RectangleF(x, y, width, height);
        }

        public PointF GetZoomBeforeRectOrgin(RectangleF rectBefore)
        {
            // Returns the centre point of the rectangle, the average of its left and right edges
            // and of its top and bottom edges.
            return new PointF(0f, 0f) { X = (rectBefore.X + rectBefore.Right) / 2f, Y = (rectBefore.Y + rectBefore.Bottom) / 2f };
        }

        /// <summary>
        /// Maps a zoom mode to a scale factor. The plain Fit modes never enlarge a source that
        /// already fits in both dimensions and return 1 for it. The Scale variants always scale,
        /// enlarging a small source as well.
        /// </summary>
        private float GetZoomRateFromZoomMode(MainForm.IPCamZoomMode zoomMode, SizeF srcSize, SizeF containerSize)
        {
            float srcWidth = srcSize.Width;
            float srcHeight = srcSize.Height;
            float containerWidth = containerSize.Width;
            float containerHeight = containerSize.Height;
            switch (zoomMode)
            {
                case MainForm.IPCamZoomMode.FitSize:
                    if (srcWidth <= containerWidth && srcHeight <= containerHeight) return 1f;
                    // Uses the smaller of the two ratios so the whole image fits. Example:
                    // 1920x1080 into 960x720 gives min(0.5, 0.667) = 0.5, which is 960x540.
                    return Math.Min(containerWidth / srcWidth, containerHeight / srcHeight);
                case MainForm.IPCamZoomMode.FitSizeScale:
                    // Uses the larger ratio so the image covers the container in both directions.
                    // The same 1920x1080 into 960x720 gives 0.667, so the width overflows to about
                    // 1280.
                    return Math.Max(containerWidth / srcWidth, containerHeight / srcHeight);
                case MainForm.IPCamZoomMode.Actual:
                    return 1f;
                case MainForm.IPCamZoomMode.FitWidth:
                    // Returns 1 only when the source fits in both directions. A source that is too
                    // tall but not too wide still gets containerWidth / srcWidth, which can be
                    // above 1.
                    if (srcWidth <= containerWidth && srcHeight <= containerHeight) return 1f;
                    return containerWidth / srcWidth;
                case MainForm.IPCamZoomMode.FitWidthScale:
                    return containerWidth / srcWidth;
                case MainForm.IPCamZoomMode.FitHeight:
                    if (srcWidth <= containerWidth && srcHeight <= containerHeight) return 1f;
                    return containerHeight / srcHeight;
                case MainForm.IPCamZoomMode.FitHeightScale:
                    return containerHeight / srcHeight;
                default:
                    return 1f;
            }
        }

        /// <summary>
        /// Returns how much the percentage should change for one zoom step. zoomType 1 zooms in and
        /// gives a positive step, zoomType 2 zooms out and gives a negative step, and any other
        /// type gives 0. The current rate is first held within 5..200.
        /// </summary>
        private float Get2345ZoomStep(int zoomType, int currentRate)
        {
            int minRate = 5;
            int maxRate = 200;
            float rate = currentRate;
            float newRate = 0f;
            float step = 0f;
            if (rate > maxRate) rate = maxRate;
            if (rate < minRate) rate = minRate;
            // Zoom in multiplies the rate by a factor chosen from its band. Example: 30 is in the
            // 25..43 band, so 30 * 1.2 = 36 and the step is 6; 100 gives 115 and a step of 15; at
            // 200 the step is 0.
            if (zoomType == 1)
            {
                if (rate >= maxRate)
                {
                    newRate = rate = maxRate;
                }
                else if (rate >= 5f && rate < 15f)
                {
                    newRate = rate * 1.45f;
                }
                else if (rate >= 15f && rate < 20f)
                {
                    newRate = rate * 1.33f;
                }
                else if (rate >= 20f && rate < 25f)
                {
                    newRate = rate * 1.25f;
                }
                else if (rate >= 25f && rate < 43f)
                {
                    newRate = rate * 1.2f;
                }
                else if (rate >= 43f && rate < 50f)
                {
                    newRate = rate * 1.16f;
                }
                else if (rate >= 50f && rate < 57f)
                {
                    newRate = rate * 1.14f;
                }
                else if (rate >= 57f && rate < 200f)
                {
                    newRate = rate * 1.15f;
                }
                else if (rate >= 200f && rate < 231f)
                {
                    newRate = rate * 1.155f;
                }
                else if (rate >= 231f && rate < 266f)
                {
                    newRate = rate * 1.15f;
                }
                else if (rate >= 266f && rate < 302f)
                {
                    newRate = rate * 1.135f;
                }
                else if (rate >= 302f && rate < 352f)
                {
                    newRate = rate * 1.166f;
                }
                else if (rate >= 352f && rate < 405f)
                {
                    newRate = rate * 1.15f;
                }
                else if (rate >= 405f && rate < 465f)
                {
                    newRate = rate * 1.148f;
                }
                else if (rate >= 465f && rate < 600f)
                {
                    newRate = rate * 1.15f;
                }
                else if (rate >= maxRate)
                {
                    newRate = rate;
                }
                step = newRate - rate;
            }
            else if (zoomType == 2)
            {
                if (rate < minRate)
                {
                    newRate = rate = minRate;
                }
                else if (rate <= 600f && rate > 465f)
                {
                    newRate = rate / 1.15f;
                }
                else if (rate <= 465f && rate > 405f)
                {
                    newRate = rate / 1.148f;
                }
                else if (rate <= 405f && rate > 352f)
                {
                    newRate = rate / 1.15f;
                }
                else if (rate <= 352f && rate > 302f)
                {
                    newRate = rate / 1.166f;
                }
                else if (rate <= 302f && rate > 266f)
                {
                    newRate = rate / 1.135f;
                }
                else if (rate <= 266f && rate > 231f)
                {
                    newRate = rate / 1.15f;
                }
                else if (rate <= 231f && rate > 200f)
                {
                    newRate = rate / 1.155f;
                }
                else if (rate <= 200f && rate > 57f)
                {
                    newRate = rate / 1.15f;
                }
                else if (rate <= 57f && rate > 50f)
                {
                    newRate = rate / 1.14f;
                }
                else if (rate > 43f && rate <= 50f)
                {
                    newRate = rate / 1.16f;
                }
                else if (rate <= 43f && rate > 25f)
                {
                    newRate = rate / 1.2f;
                }
                else if (rate <= 25f && rate > 20f)
                {
                    newRate = rate / 1.25f;
                }
                else if (rate <= 20f && rate > 15f)
                {
                    newRate = rate / 1.33f;
                }
                else if (rate <= 15f && rate > 10f)
                {
                    newRate = rate / 1.43f;
                }
                // This is a separate if, evaluated after the chain above. A rate of 10 takes this
                // branch (10 / 1.429, a step of about -3.0), and a rate at the lower limit of 5
                // gets newRate 5 and a step of 0.
                if (rate <= 10f && rate > 5f)
                {
                    newRate = rate / 1.429f;
                }
                else if (rate <= minRate)
                {
                    newRate = 5f;
                }
                // The result is newRate - rate written as a negation, so it is negative whenever
                // the rate goes down.
                step = 0f - (rate - newRate);
            }
            return step;
        }

        /// <summary>
        /// Lays out the video panel PLMain inside PL for a zoom mode and returns the resulting zoom
        /// percentage. If either video dimension is 0 it returns 0 and leaves both panels
        /// unchanged, which also avoids dividing by zero in the rate helpers.
        /// </summary>
        private int SetWindowMode(MainForm.IPCamZoomMode mode, int videoWidth, int videoHeight, Panel PLMain, Panel PL)
        {
            if (videoHeight == 0 || videoWidth == 0) return 0;
            else
            {
                PLMain.Visible = PL.Visible = true;
                SizeF srcSize = new SizeF(videoWidth, videoHeight);
                // PLMain's current bounds act as rectBefore, and PL's client area acts as the
                // container, so the centring is relative to PL's interior.
                Rectangle rectBefore = new Rectangle(PLMain.Location, PLMain.Size);
                RectangleF rect = SetRectZoomMode(mode, PL.ClientRectangle, rectBefore, srcSize);
                // The location is rounded with GetMaxInt while ToSize truncates the size, so a
                // width of 533.9 becomes 533.
                PLMain.Location = new Point(GetMaxInt(rect.Location.X), GetMaxInt(rect.Location.Y));
                PLMain.Size = rect.Size.ToSize();
                Delay(2);
                // The percentage comes from the float rectangle rather than the truncated panel
                // size, so it reflects the exact scale.
                return GetCurrentZoomRate(rect, srcSize);
            }
        }

        /// <summary>
        /// Keeps the tooltip form on top and gives it and its direct child controls the current
        /// font and this form's text colour; its background colour is not changed.
        /// </summary>
        public void ToolTipFormInit()
        {
            toolTipForm.TopMost = true;
            toolTipForm.Font = frame.CurFont;
            toolTipForm.ForeColor = this.ForeColor;
            foreach (Control control in toolTipForm.Controls)
            {
                control.Font = frame.CurFont;
                control.ForeColor = this.ForeColor;
            }
        }
    }
}
