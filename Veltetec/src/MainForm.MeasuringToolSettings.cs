/*
 * Fills in and lays out the settings dialog for one measuring or drawing entity, identified by
 * m_nEntityId. OneMeasuringToolSettingsFormInit first gives the dialog this form's colours and
 * frame.CurFont, loads label texts and attaches change handlers. It then hides the font rows or
 * the line rows and shrinks the dialog, according to Is_drawTool_ and Is_Text_. Last, it reads the
 * entity's current line type, width, opacity, colours and font values from a window chosen by
 * frame.AppMode and IsIPCAM_mode. Each value goes into its control with that control's handler
 * detached. The dialog instance, both flags, IsIPCAM_mode and the entity id are shared form state
 * and are read here, so they must be set before the call.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Veltetec
{
    public partial class MainForm : Veltetec.oComponent.KoPaLayoutForm, System.Windows.Forms.IMessageFilter
    {
        /// <summary>
        /// Every event hookup here is a -= followed by +=, so calling this again keeps one
        /// subscription instead of stacking handlers. Location and Height changes subtract from the
        /// current values, so the layout step assumes the dialog still has its designed positions
        /// and size. Value loading happens last, after the ranges and the layout are set.
        /// </summary>
        public void OneMeasuringToolSettingsFormInit()
        {
            // Chained assignment gives the dialog and both panels this form's foreground colour;
            // the next statement does the same for the background.
            OneMeasuringToolSettingsform.panel2.ForeColor =
                OneMeasuringToolSettingsform.panel1.ForeColor =
                OneMeasuringToolSettingsform.ForeColor = this.ForeColor;
            OneMeasuringToolSettingsform.panel2.BackColor =
                OneMeasuringToolSettingsform.panel1.BackColor =
                OneMeasuringToolSettingsform.BackColor = this.BackColor;

            // Setting the dialog's Font passes to children that have no Font of their own. The
            // loop below also overrides direct children that set one. Controls lists only direct
            // children, so controls nested inside the panels are not visited by the loop.
            OneMeasuringToolSettingsform.Font = frame.CurFont;
            foreach (System.Windows.Forms.Control con in OneMeasuringToolSettingsform.Controls)
            {
                con.Font = frame.CurFont;
            }
            // Title text comes from the language ini file, section MainForm, key Text_mnSetting.
            OneMeasuringToolSettingsform.Text = oLang.oReadLangFromIni("MainForm", "Text_mnSetting");

            // 設定字型總　組件 Font該不該顯示
            {
                // The font size range is set here, before any Value is assigned to this control
                // further down.
                OneMeasuringToolSettingsform.btFontSizeSet.Maximum = 600;
                OneMeasuringToolSettingsform.btFontSizeSet.Minimum = 1;

                OneMeasuringToolSettingsform.btFontSizeSet.ForeColor =
                OneMeasuringToolSettingsform.lbbtSetFontSize.ForeColor = this.ForeColor;
                OneMeasuringToolSettingsform.btFontSizeSet.BackColor =
                OneMeasuringToolSettingsform.lbbtSetFontSize.BackColor = this.BackColor;

                OneMeasuringToolSettingsform.lbbtSetFontSize.Text = oLang.oReadLangFromIni("OneMeasuringToolSettingsform", "Text_lbbtSetFontSize");
                // Removing the handler first means repeated initialisation leaves exactly one
                // ValueChanged subscription on the font size control.
                OneMeasuringToolSettingsform.btFontSizeSet.ValueChanged -= new System.EventHandler(OneMeasuringToolSettingsformbtFontSizeSet_ValueChanged);
                OneMeasuringToolSettingsform.btFontSizeSet.ValueChanged += new System.EventHandler(OneMeasuringToolSettingsformbtFontSizeSet_ValueChanged);
            }

            // 設定顏色 總　組件 Font該不該顯示
            {
                // Font colour row: colours, label text and a single SelectedColorIndexChanged
                // subscription, set up in the same way as the font size row.
                OneMeasuringToolSettingsform.btFontColorSet.ForeColor = this.ForeColor;
                OneMeasuringToolSettingsform.btFontColorSet.BackColor = this.BackColor;

                OneMeasuringToolSettingsform.btFontColorSet.SelectedColorIndexChanged -= new System.EventHandler(OneMeasuringToolSettingsformbtColorSet_SelectedColorIndexChanged);
                OneMeasuringToolSettingsform.btFontColorSet.SelectedColorIndexChanged += new System.EventHandler(OneMeasuringToolSettingsformbtColorSet_SelectedColorIndexChanged);
                OneMeasuringToolSettingsform.lbbtFontColorSet.Text = oLang.oReadLangFromIni("OneMeasuringToolSettingsform", "Text_lbbtFontColorSet");
                OneMeasuringToolSettingsform.btFontColorSet.ForeColor =
                  OneMeasuringToolSettingsform.lbbtFontColorSet.ForeColor = this.ForeColor;
                OneMeasuringToolSettingsform.btFontColorSet.BackColor =
                  OneMeasuringToolSettingsform.lbbtFontColorSet.BackColor = this.BackColor;
            }
            // 設定線形
            if (!Is_Text_)
            {
                // The line-type row is styled and wired only when the entity is not text. For a
                // text drawing entity it is hidden further down.
                OneMeasuringToolSettingsform.lblinetype.ForeColor = this.ForeColor;
                OneMeasuringToolSettingsform.lblinetype.BackColor = this.BackColor;
                // The label text is copied from the drawsetting dialog's line-type label, not read
                // from the language file.
                OneMeasuringToolSettingsform.lblinetype.Text = drawsetting.lblinetype.Text;
                // OwnerDrawFixed makes the combo box raise DrawItem for every item, so the
                // attached DrawItem handler paints each line-type entry. Without it the handler
                // would never run.
                OneMeasuringToolSettingsform.cblineType.DrawMode = DrawMode.OwnerDrawFixed;
                OneMeasuringToolSettingsform.cblineType.DrawItem -= new System.Windows.Forms.DrawItemEventHandler(OneMeasuringToolSettingsform_cblineType_DrawItem);
                OneMeasuringToolSettingsform.cblineType.DrawItem += new System.Windows.Forms.DrawItemEventHandler(OneMeasuringToolSettingsform_cblineType_DrawItem);
            }

            // 設定寬度 需有最大最有
            if (frame.AppMode == AppMode.Preview)
            {
                // Preview mode takes the width range from measureset and Doc mode from
                // Docmeasureset. In any other mode the range stays as designed.
                OneMeasuringToolSettingsform.teLineWidth.Max = measureset.TeLineWidth.Max;
                OneMeasuringToolSettingsform.teLineWidth.Min = measureset.TeLineWidth.Min;
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                OneMeasuringToolSettingsform.teLineWidth.Max = Docmeasureset.TeLineWidth.Max;
                OneMeasuringToolSettingsform.teLineWidth.Min = Docmeasureset.TeLineWidth.Min;
            }
            OneMeasuringToolSettingsform.teLineWidth.ForeColor = OneMeasuringToolSettingsform.lbteLineWidth.ForeColor = this.ForeColor;
            OneMeasuringToolSettingsform.teLineWidth.BackColor = OneMeasuringToolSettingsform.lbteLineWidth.BackColor = this.BackColor;
            OneMeasuringToolSettingsform.lbteLineWidth.Text = oLang.oReadLangFromIni("OneMeasuringToolSettingsform", "Text_lbteLineWidth");
            // The width trackbar reports changes through TrackValueChaned, and it is wired once
            // here like the other controls.
            OneMeasuringToolSettingsform.teLineWidth.TrackValueChaned -= new System.EventHandler(OneMeasuringToolSettingsformteLineWidth_TrackValueChaned);
            OneMeasuringToolSettingsform.teLineWidth.TrackValueChaned += new System.EventHandler(OneMeasuringToolSettingsformteLineWidth_TrackValueChaned);

            // 設定Line的透明度 需有最大最有
            if (frame.AppMode == AppMode.Preview)
            {
                // The opacity trackbar range follows the same Preview and Doc choice as the width
                // range above it.
                OneMeasuringToolSettingsform.telineParent.Max = measureset.TeLineParent.Max;
                OneMeasuringToolSettingsform.telineParent.Min = measureset.TeLineParent.Min;
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                OneMeasuringToolSettingsform.telineParent.Max = Docmeasureset.TeLineParent.Max;
                OneMeasuringToolSettingsform.telineParent.Min = Docmeasureset.TeLineParent.Min;

            }
            OneMeasuringToolSettingsform.telineParent.ForeColor = OneMeasuringToolSettingsform.lbteLineWidth.ForeColor = this.ForeColor;
            OneMeasuringToolSettingsform.telineParent.BackColor = OneMeasuringToolSettingsform.lbteLineWidth.BackColor = this.BackColor;
            // The opacity label text is copied from the drawsetting dialog instead of the language
            // file.
            OneMeasuringToolSettingsform.lbtelineParent.Text = drawsetting.lbteLineParent.Text;
            OneMeasuringToolSettingsform.telineParent.TrackValueChaned -= new System.EventHandler(OneMeasuringToolSettingsformtelineParent_TrackValueChaned);
            OneMeasuringToolSettingsform.telineParent.TrackValueChaned += new System.EventHandler(OneMeasuringToolSettingsformtelineParent_TrackValueChaned);

            // Line colour row: colours, label text and one SelectedColorIndexChanged subscription.
            // For text drawing entities this same row is relabelled and serves as the text colour
            // picker.
            OneMeasuringToolSettingsform.btlineColorSet.ForeColor = OneMeasuringToolSettingsform.lbbtlineColorSet.ForeColor = this.ForeColor;
            OneMeasuringToolSettingsform.btlineColorSet.BackColor = OneMeasuringToolSettingsform.lbbtlineColorSet.BackColor = this.BackColor;
            OneMeasuringToolSettingsform.lbbtlineColorSet.Text = oLang.oReadLangFromIni("OneMeasuringToolSettingsform", "Text_lbbtlineColorSet");
            OneMeasuringToolSettingsform.btlineColorSet.SelectedColorIndexChanged -= new System.EventHandler(OneMeasuringToolSettingsformbtlineColorSet_SelectedColorIndexChanged);
            OneMeasuringToolSettingsform.btlineColorSet.SelectedColorIndexChanged += new System.EventHandler(OneMeasuringToolSettingsformbtlineColorSet_SelectedColorIndexChanged);
            // FormClosing is also detached and reattached, so closing the dialog runs its handler
            // only once.
            OneMeasuringToolSettingsform.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(OneMeasuringToolSettingsform_FormClosing);
            OneMeasuringToolSettingsform.FormClosing += new System.Windows.Forms.FormClosingEventHandler(OneMeasuringToolSettingsform_FormClosing);



            // 判斷此為是畫圖或距離或文字 用來決定高度 
            if (Is_drawTool_ && !Is_Text_)
            {

                // Drawing entity that is not text: the font size and font colour rows are hidden.
                // Every row below them, plus panel2, moves up by 120 pixels, and the dialog
                // shrinks by the same amount so no gap is left.
                OneMeasuringToolSettingsform.lbbtSetFontSize.Visible = false;
                OneMeasuringToolSettingsform.btFontSizeSet.Visible = false;

                OneMeasuringToolSettingsform.lbbtFontColorSet.Visible = false;
                OneMeasuringToolSettingsform.btFontColorSet.Visible = false;

                // 減少所需的高度
                int Less_height = 120;

                // Each control keeps its X position and only Y changes. For example, a control at
                // Y = 200 moves to Y = 80.
                OneMeasuringToolSettingsform.lblinetype.Location = new Point(OneMeasuringToolSettingsform.lblinetype.Location.X, OneMeasuringToolSettingsform.lblinetype.Location.Y - Less_height);
                OneMeasuringToolSettingsform.cblineType.Location = new Point(OneMeasuringToolSettingsform.cblineType.Location.X, OneMeasuringToolSettingsform.cblineType.Location.Y - Less_height);

                OneMeasuringToolSettingsform.lbteLineWidth.Location = new Point(OneMeasuringToolSettingsform.lbteLineWidth.Location.X, OneMeasuringToolSettingsform.lbteLineWidth.Location.Y - Less_height);
                OneMeasuringToolSettingsform.teLineWidth.Location = new Point(OneMeasuringToolSettingsform.teLineWidth.Location.X, OneMeasuringToolSettingsform.teLineWidth.Location.Y - Less_height);

                OneMeasuringToolSettingsform.lbtelineParent.Location = new Point(OneMeasuringToolSettingsform.lbtelineParent.Location.X, OneMeasuringToolSettingsform.lbtelineParent.Location.Y - Less_height);
                OneMeasuringToolSettingsform.telineParent.Location = new Point(OneMeasuringToolSettingsform.telineParent.Location.X, OneMeasuringToolSettingsform.telineParent.Location.Y - Less_height);

                OneMeasuringToolSettingsform.lbbtlineColorSet.Location = new Point(OneMeasuringToolSettingsform.lbbtlineColorSet.Location.X, OneMeasuringToolSettingsform.lbbtlineColorSet.Location.Y - Less_height);
                OneMeasuringToolSettingsform.btlineColorSet.Location = new Point(OneMeasuringToolSettingsform.btlineColorSet.Location.X, OneMeasuringToolSettingsform.btlineColorSet.Location.Y - Less_height);

                OneMeasuringToolSettingsform.panel2.Location = new Point(OneMeasuringToolSettingsform.panel2.Location.X, OneMeasuringToolSettingsform.panel2.Location.Y - Less_height);
                // For example, a dialog 400 pixels high becomes 280 pixels high.
                OneMeasuringToolSettingsform.Height = OneMeasuringToolSettingsform.Height - Less_height;

            }
            else if (Is_Text_ && Is_drawTool_)
            {// 只有字體按鈕
                // Text drawing entity: the entity's font is read through an unmanaged buffer the
                // size of LOGFONT. The native call fills the buffer, and the result is copied back
                // into managed memory.
                LOGFONT dangchang_ = new LOGFONT();
                // AllocHGlobal returns memory outside the garbage collector, and FreeHGlobal
                // further down releases it.
                IntPtr buff = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(dangchang_));
                // fDeleteOld is false because the freshly allocated buffer holds no earlier
                // structure whose contents would need releasing.
                Marshal.StructureToPtr(dangchang_, buff, false);
                if (frame.AppMode == AppMode.Preview)
                {
                    if (IsIPCAM_mode == 0)
                    {
                        // Parameter 6 asks for the font; the buffer address is passed as an int
                        // and the callee writes into it. The window used here is chosen the same
                        // way as in the value loading further down.
                        MultipleScreen.KoGetEntityParam(m_nEntityId, 6, (int)buff);// 字體
                    }
                    else
                    {
                        // In camera mode the selected camera's window is asked instead of
                        // MultipleScreen.
                        frame.SelectedCam.KoWnd.KoGetEntityParam(m_nEntityId, 6, (int)buff);// 字體
                    }

                }
                else
                {
                    // Any mode other than Preview reads from the currently selected document
                    // window.
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoGetEntityParam(m_nEntityId, 6, (int)buff);// 字體
                }
                // The filled buffer is copied back into dangchang_ before the buffer is freed.
                // After FreeHGlobal the buffer address must not be used.
                Marshal.PtrToStructure(buff, dangchang_);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(buff);
                // The font just read is kept in dangchang_logFont, form state that outlives this
                // call.
                dangchang_logFont = dangchang_;

                // The handler is detached while the size is loaded, so filling the control from
                // the entity does not run the handler as if the user had changed the size.
                OneMeasuringToolSettingsform.btFontSizeSet.ValueChanged -= new System.EventHandler(OneMeasuringToolSettingsformbtFontSizeSet_ValueChanged);
                // The screen DC is taken only to query its resolution, and it is released right
                // after the query.
                IntPtr hdc = GetDC(OneMeasuringToolSettingsform.Handle);
                // Converts LOGFONT's pixel height to points: negate lfHeight, multiply by 72
                // points per inch, and divide by the logical pixels per inch from GetDeviceCaps
                // index 88 (LOGPIXELSX). Integer maths: lfHeight = -16 at 96 dpi gives 16 × 72 /
                // 96 = 12. A remainder is truncated, so -13 at 96 gives 936 / 96 = 9.
                int tempInt = (-1) * dangchang_.lfHeight * 72 / GetDeviceCaps(hdc, 88);  //計算大小
                ReleaseDC(OneMeasuringToolSettingsform.Handle, hdc);
                OneMeasuringToolSettingsform.btFontSizeSet.Value = tempInt;
                OneMeasuringToolSettingsform.btFontSizeSet.ValueChanged += new System.EventHandler(OneMeasuringToolSettingsformbtFontSizeSet_ValueChanged);

                // A text entity has no line width, opacity or line type, so those three rows are
                // hidden.
                OneMeasuringToolSettingsform.lbteLineWidth.Visible = false;
                OneMeasuringToolSettingsform.teLineWidth.Visible = false;

                OneMeasuringToolSettingsform.lbtelineParent.Visible = false;
                OneMeasuringToolSettingsform.telineParent.Visible = false;

                OneMeasuringToolSettingsform.lblinetype.Visible = false;
                OneMeasuringToolSettingsform.cblineType.Visible = false;

                // 減少所需的高度
                int Less_height = 230;

                // The line colour row stays visible, takes the colour-pick label from
                // Docdrawsetting, and acts as the text colour picker.
                OneMeasuringToolSettingsform.lbbtlineColorSet.Text = Docdrawsetting.lbbtColorPick.Text;
                // Only the colour row and panel2 move, by 230 pixels, because every row between
                // them is hidden.
                OneMeasuringToolSettingsform.lbbtlineColorSet.Location = new Point(OneMeasuringToolSettingsform.lbbtlineColorSet.Location.X, OneMeasuringToolSettingsform.lbbtlineColorSet.Location.Y - Less_height);
                OneMeasuringToolSettingsform.btlineColorSet.Location = new Point(OneMeasuringToolSettingsform.btlineColorSet.Location.X, OneMeasuringToolSettingsform.btlineColorSet.Location.Y - Less_height);

                OneMeasuringToolSettingsform.panel2.Location = new Point(OneMeasuringToolSettingsform.panel2.Location.X, OneMeasuringToolSettingsform.panel2.Location.Y - Less_height);
                // The dialog shrinks by 230 minus 5, so a 400-pixel dialog becomes 175 pixels
                // high.
                OneMeasuringToolSettingsform.Height = OneMeasuringToolSettingsform.Height - Less_height + 5;
            }
            // Loads the entity's current values. Preview mode reads from MultipleScreen, or from
            // the selected camera's window when IsIPCAM_mode is not 0. Doc mode reads from the
            // selected document window. In any other mode nothing is loaded.
            if (frame.AppMode == AppMode.Preview)
            {
                // Drawing entities read plain entity parameters 1 to 4. Measuring entities, in the
                // else branch, also read calculated parameters for font, width and colours.
                if (Is_drawTool_)
                {

                    // 文字跟畫線才需要
                    if (!Is_Text_)
                    {
                        // The font size row is hidden here as well as in the layout step. Text
                        // drawing entities keep it visible.
                        OneMeasuringToolSettingsform.lbbtSetFontSize.Visible = false;
                        OneMeasuringToolSettingsform.btFontSizeSet.Visible = false;

                    }// 如果是畫線顏色按鈕就不用

                    // Drawing entities never show the separate font colour row, because text
                    // colour goes through the line colour picker.
                    OneMeasuringToolSettingsform.lbbtFontColorSet.Visible = false;
                    OneMeasuringToolSettingsform.btFontColorSet.Visible = false;

                    if (IsIPCAM_mode == 0)
                    {
                        OneMeasuringToolSettingsform.cblineType.SelectedIndexChanged -= new System.EventHandler(OneMeasuringToolSettingsform_cblineType_SelectedIndex);
                        // Entity parameter 4 is used directly as the combo box index, with the
                        // handler detached while it is set.
                        OneMeasuringToolSettingsform.cblineType.SelectedIndex = MultipleScreen.KoGetEntityParam(m_nEntityId, 4, 0);
                        OneMeasuringToolSettingsform.cblineType.SelectedIndexChanged += new System.EventHandler(OneMeasuringToolSettingsform_cblineType_SelectedIndex);

                        OneMeasuringToolSettingsform.teLineWidth.TrackValueChaned -= new System.EventHandler(OneMeasuringToolSettingsformteLineWidth_TrackValueChaned);
                        // Entity parameter 3 is loaded as the line width trackbar value.
                        OneMeasuringToolSettingsform.teLineWidth.Value = MultipleScreen.KoGetEntityParam(m_nEntityId, 3, 0);
                        OneMeasuringToolSettingsform.teLineWidth.TrackValueChaned += new System.EventHandler(OneMeasuringToolSettingsformteLineWidth_TrackValueChaned);

                        OneMeasuringToolSettingsform.telineParent.TrackValueChaned -= new System.EventHandler(OneMeasuringToolSettingsformtelineParent_TrackValueChaned);
                        // Entity parameter 2 is an opacity on a 0 to 255 scale, turned into a 0 to
                        // 100 transparency for the trackbar. 255 gives 0, 0 gives 100, and 128
                        // gives (1 - 0.50196) × 100 = 49.8, which the int cast truncates to 49.
                        int opacity = MultipleScreen.KoGetEntityParam(m_nEntityId, 2, 0);
                        float data = opacity / 255.0f;
                        float op = (1 - data) * 100;
                        OneMeasuringToolSettingsform.telineParent.Value = ((int)op);
                        OneMeasuringToolSettingsform.telineParent.TrackValueChaned += new System.EventHandler(OneMeasuringToolSettingsformtelineParent_TrackValueChaned);

                        OneMeasuringToolSettingsform.btlineColorSet.SelectedColorIndexChanged -= new System.EventHandler(OneMeasuringToolSettingsformbtlineColorSet_SelectedColorIndexChanged);
                        // Entity parameter 1 is an integer colour, turned into a Color by
                        // RgbToColor before it goes to the line colour picker.
                        int data2 = MultipleScreen.KoGetEntityParam(m_nEntityId, 1, 0);
                        OneMeasuringToolSettingsform.btlineColorSet.SelectedColor = RgbToColor(data2);
                        OneMeasuringToolSettingsform.btlineColorSet.SelectedColorIndexChanged += new System.EventHandler(OneMeasuringToolSettingsformbtlineColorSet_SelectedColorIndexChanged);
                    }
                    else
                    {
                        // Camera mode performs the same four reads against frame.SelectedCam.KoWnd
                        // instead of MultipleScreen.
                        OneMeasuringToolSettingsform.cblineType.SelectedIndexChanged -= new System.EventHandler(OneMeasuringToolSettingsform_cblineType_SelectedIndex);
                        OneMeasuringToolSettingsform.cblineType.SelectedIndex = frame.SelectedCam.KoWnd.KoGetEntityParam(m_nEntityId, 4, 0);
                        OneMeasuringToolSettingsform.cblineType.SelectedIndexChanged += new System.EventHandler(OneMeasuringToolSettingsform_cblineType_SelectedIndex);

                        OneMeasuringToolSettingsform.teLineWidth.TrackValueChaned -= new System.EventHandler(OneMeasuringToolSettingsformteLineWidth_TrackValueChaned);
                        OneMeasuringToolSettingsform.teLineWidth.Value = frame.SelectedCam.KoWnd.KoGetEntityParam(m_nEntityId, 3, 0);
                        OneMeasuringToolSettingsform.teLineWidth.TrackValueChaned += new System.EventHandler(OneMeasuringToolSettingsformteLineWidth_TrackValueChaned);

                        OneMeasuringToolSettingsform.telineParent.TrackValueChaned -= new System.EventHandler(OneMeasuringToolSettingsformtelineParent_TrackValueChaned);
                        int opacity = frame.SelectedCam.KoWnd.KoGetEntityParam(m_nEntityId, 2, 0);
                        float data = opacity / 255.0f;
                        float op = (1 - data) * 100;
                        OneMeasuringToolSettingsform.telineParent.Value = ((int)op);
                        OneMeasuringToolSettingsform.telineParent.TrackValueChaned += new System.EventHandler(OneMeasuringToolSettingsformtelineParent_TrackValueChaned);

                        OneMeasuringToolSettingsform.btlineColorSet.SelectedColorIndexChanged -= new System.EventHandler(OneMeasuringToolSettingsformbtlineColorSet_SelectedColorIndexChanged);
                        int data2 = frame.SelectedCam.KoWnd.KoGetEntityParam(m_nEntityId, 1, 0);
                        OneMeasuringToolSettingsform.btlineColorSet.SelectedColor = RgbToColor(data2);
                        OneMeasuringToolSettingsform.btlineColorSet.SelectedColorIndexChanged += new System.EventHandler(OneMeasuringToolSettingsformbtlineColorSet_SelectedColorIndexChanged);
                    }
                }
                else
                {
                    // Measuring entities show every row. Font size, font colour, line width and
                    // line colour come from KoGetCalcEntityParam, while line type and opacity use
                    // KoGetEntityParam as for drawings.
                    if (IsIPCAM_mode == 0)
                    {
                        OneMeasuringToolSettingsform.btFontSizeSet.ValueChanged -= new System.EventHandler(OneMeasuringToolSettingsformbtFontSizeSet_ValueChanged);
                        // Calculated parameter 65 goes straight into the font size control.
                        OneMeasuringToolSettingsform.btFontSizeSet.Value = MultipleScreen.KoGetCalcEntityParam(m_nEntityId, 65);// 字體大小
                        OneMeasuringToolSettingsform.btFontSizeSet.ValueChanged += new System.EventHandler(OneMeasuringToolSettingsformbtFontSizeSet_ValueChanged);

                        OneMeasuringToolSettingsform.btFontColorSet.SelectedColorIndexChanged -= new System.EventHandler(OneMeasuringToolSettingsformbtColorSet_SelectedColorIndexChanged);
                        // Calculated parameter 52 is the integer colour shown in the font colour
                        // picker.
                        int data = MultipleScreen.KoGetCalcEntityParam(m_nEntityId, 52);
                        OneMeasuringToolSettingsform.btFontColorSet.SelectedColor = RgbToColor(data);
                        OneMeasuringToolSettingsform.btFontColorSet.SelectedColorIndexChanged += new System.EventHandler(OneMeasuringToolSettingsformbtColorSet_SelectedColorIndexChanged);

                        OneMeasuringToolSettingsform.cblineType.SelectedIndexChanged -= new System.EventHandler(OneMeasuringToolSettingsform_cblineType_SelectedIndex);
                        OneMeasuringToolSettingsform.cblineType.SelectedIndex = MultipleScreen.KoGetEntityParam(m_nEntityId, 4, 0);
                        OneMeasuringToolSettingsform.cblineType.SelectedIndexChanged += new System.EventHandler(OneMeasuringToolSettingsform_cblineType_SelectedIndex);

                        OneMeasuringToolSettingsform.telineParent.TrackValueChaned -= new System.EventHandler(OneMeasuringToolSettingsformtelineParent_TrackValueChaned);
                        // Same opacity-to-transparency conversion as for drawing entities: 255
                        // becomes 0 and 0 becomes 100.
                        int opacity = MultipleScreen.KoGetEntityParam(m_nEntityId, 2, 0);
                        float data2 = opacity / 255.0f;
                        float op = (1 - data2) * 100;
                        OneMeasuringToolSettingsform.telineParent.Value = ((int)op);
                        OneMeasuringToolSettingsform.telineParent.TrackValueChaned += new System.EventHandler(OneMeasuringToolSettingsformtelineParent_TrackValueChaned);

                        OneMeasuringToolSettingsform.teLineWidth.TrackValueChaned -= new System.EventHandler(OneMeasuringToolSettingsformteLineWidth_TrackValueChaned);
                        // Unlike drawing entities, which use entity parameter 3, measuring
                        // entities take line width from calculated parameter 49.
                        OneMeasuringToolSettingsform.teLineWidth.Value = MultipleScreen.KoGetCalcEntityParam(m_nEntityId, 49);
                        OneMeasuringToolSettingsform.teLineWidth.TrackValueChaned += new System.EventHandler(OneMeasuringToolSettingsformteLineWidth_TrackValueChaned);

                        OneMeasuringToolSettingsform.btlineColorSet.SelectedColorIndexChanged -= new System.EventHandler(OneMeasuringToolSettingsformbtlineColorSet_SelectedColorIndexChanged);
                        // Calculated parameter 48 becomes the line colour through RgbToColor.
                        int data3 = MultipleScreen.KoGetCalcEntityParam(m_nEntityId, 48);
                        OneMeasuringToolSettingsform.btlineColorSet.SelectedColor = RgbToColor(data3);
                        OneMeasuringToolSettingsform.btlineColorSet.SelectedColorIndexChanged += new System.EventHandler(OneMeasuringToolSettingsformbtlineColorSet_SelectedColorIndexChanged);
                    }
                    else
                    {
                        // Camera mode repeats the measuring-entity reads against the selected
                        // camera's window.
                        OneMeasuringToolSettingsform.btFontSizeSet.ValueChanged -= new System.EventHandler(OneMeasuringToolSettingsformbtFontSizeSet_ValueChanged);
                        OneMeasuringToolSettingsform.btFontSizeSet.Value = frame.SelectedCam.KoWnd.KoGetCalcEntityParam(m_nEntityId, 65);// 字體大小
                        OneMeasuringToolSettingsform.btFontSizeSet.ValueChanged += new System.EventHandler(OneMeasuringToolSettingsformbtFontSizeSet_ValueChanged);

                        OneMeasuringToolSettingsform.btFontColorSet.SelectedColorIndexChanged -= new System.EventHandler(OneMeasuringToolSettingsformbtColorSet_SelectedColorIndexChanged);
                        int data = frame.SelectedCam.KoWnd.KoGetCalcEntityParam(m_nEntityId, 52);
                        OneMeasuringToolSettingsform.btFontColorSet.SelectedColor = RgbToColor(data);
                        OneMeasuringToolSettingsform.btFontColorSet.SelectedColorIndexChanged += new System.EventHandler(OneMeasuringToolSettingsformbtColorSet_SelectedColorIndexChanged);

                        OneMeasuringToolSettingsform.cblineType.SelectedIndexChanged -= new System.EventHandler(OneMeasuringToolSettingsform_cblineType_SelectedIndex);
                        OneMeasuringToolSettingsform.cblineType.SelectedIndex = frame.SelectedCam.KoWnd.KoGetEntityParam(m_nEntityId, 4, 0);
                        OneMeasuringToolSettingsform.cblineType.SelectedIndexChanged += new System.EventHandler(OneMeasuringToolSettingsform_cblineType_SelectedIndex);

                        OneMeasuringToolSettingsform.telineParent.TrackValueChaned -= new System.EventHandler(OneMeasuringToolSettingsformtelineParent_TrackValueChaned);
                        int opacity = frame.SelectedCam.KoWnd.KoGetEntityParam(m_nEntityId, 2, 0);
                        float data2 = opacity / 255.0f;
                        float op = (1 - data2) * 100;
                        OneMeasuringToolSettingsform.telineParent.Value = ((int)op);
                        OneMeasuringToolSettingsform.telineParent.TrackValueChaned += new System.EventHandler(OneMeasuringToolSettingsformtelineParent_TrackValueChaned);

                        OneMeasuringToolSettingsform.teLineWidth.TrackValueChaned -= new System.EventHandler(OneMeasuringToolSettingsformteLineWidth_TrackValueChaned);
                        OneMeasuringToolSettingsform.teLineWidth.Value = frame.SelectedCam.KoWnd.KoGetCalcEntityParam(m_nEntityId, 49);
                        OneMeasuringToolSettingsform.teLineWidth.TrackValueChaned += new System.EventHandler(OneMeasuringToolSettingsformteLineWidth_TrackValueChaned);

                        OneMeasuringToolSettingsform.btlineColorSet.SelectedColorIndexChanged -= new System.EventHandler(OneMeasuringToolSettingsformbtlineColorSet_SelectedColorIndexChanged);
                        int data3 = frame.SelectedCam.KoWnd.KoGetCalcEntityParam(m_nEntityId, 48);
                        OneMeasuringToolSettingsform.btlineColorSet.SelectedColor = RgbToColor(data3);
                        OneMeasuringToolSettingsform.btlineColorSet.SelectedColorIndexChanged += new System.EventHandler(OneMeasuringToolSettingsformbtlineColorSet_SelectedColorIndexChanged);
                    }
                }
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                // Doc mode always reads from wnds.KoWindows at SelectedWindowIndex, with no camera
                // distinction.
                if (Is_drawTool_)
                {

                    // 文字跟畫線才需要
                    if (!Is_Text_)
                    {
                        // Repeats the Preview-mode hiding, so drawing rows look the same in both
                        // modes.
                        OneMeasuringToolSettingsform.lbbtSetFontSize.Visible = false;
                        OneMeasuringToolSettingsform.btFontSizeSet.Visible = false;

                    }// 如果是畫線顏色按鈕就不用

                    OneMeasuringToolSettingsform.lbbtFontColorSet.Visible = false;
                    OneMeasuringToolSettingsform.btFontColorSet.Visible = false;

                    OneMeasuringToolSettingsform.cblineType.SelectedIndexChanged -= new System.EventHandler(OneMeasuringToolSettingsform_cblineType_SelectedIndex);
                    // Line type, width, opacity and colour come from entity parameters 4, 3, 2 and
                    // 1, as in Preview mode.
                    OneMeasuringToolSettingsform.cblineType.SelectedIndex = wnds.KoWindows[wnds.SelectedWindowIndex].KoGetEntityParam(m_nEntityId, 4, 0);
                    OneMeasuringToolSettingsform.cblineType.SelectedIndexChanged += new System.EventHandler(OneMeasuringToolSettingsform_cblineType_SelectedIndex);

                    OneMeasuringToolSettingsform.teLineWidth.TrackValueChaned -= new System.EventHandler(OneMeasuringToolSettingsformteLineWidth_TrackValueChaned);
                    OneMeasuringToolSettingsform.teLineWidth.Value = wnds.KoWindows[wnds.SelectedWindowIndex].KoGetEntityParam(m_nEntityId, 3, 0);
                    OneMeasuringToolSettingsform.teLineWidth.TrackValueChaned += new System.EventHandler(OneMeasuringToolSettingsformteLineWidth_TrackValueChaned);

                    OneMeasuringToolSettingsform.telineParent.TrackValueChaned -= new System.EventHandler(OneMeasuringToolSettingsformtelineParent_TrackValueChaned);
                    int opacity = wnds.KoWindows[wnds.SelectedWindowIndex].KoGetEntityParam(m_nEntityId, 2, 0);
                    // Casting opacity to float before dividing by 255 gives the same fraction as
                    // dividing by 255.0f in the other branches.
                    float data =(float) opacity / 255;
                    float op = (1f - data) * 100;
                    OneMeasuringToolSettingsform.telineParent.Value = ((int)op);
                    OneMeasuringToolSettingsform.telineParent.TrackValueChaned += new System.EventHandler(OneMeasuringToolSettingsformtelineParent_TrackValueChaned);

                    OneMeasuringToolSettingsform.btlineColorSet.SelectedColorIndexChanged -= new System.EventHandler(OneMeasuringToolSettingsformbtlineColorSet_SelectedColorIndexChanged);
                    int data2 = wnds.KoWindows[wnds.SelectedWindowIndex].KoGetEntityParam(m_nEntityId, 1, 0);
                    OneMeasuringToolSettingsform.btlineColorSet.SelectedColor = RgbToColor(data2);
                    OneMeasuringToolSettingsform.btlineColorSet.SelectedColorIndexChanged += new System.EventHandler(OneMeasuringToolSettingsformbtlineColorSet_SelectedColorIndexChanged);
                }
                else
                {
                    // Measuring entity in Doc mode: font size and font colour come from calculated
                    // parameters 65 and 52 of the selected document window.
                    OneMeasuringToolSettingsform.btFontSizeSet.ValueChanged -= new System.EventHandler(OneMeasuringToolSettingsformbtFontSizeSet_ValueChanged);
                    OneMeasuringToolSettingsform.btFontSizeSet.Value = wnds.KoWindows[wnds.SelectedWindowIndex].KoGetCalcEntityParam(m_nEntityId, 65);// 字體大小
                    OneMeasuringToolSettingsform.btFontSizeSet.ValueChanged += new System.EventHandler(OneMeasuringToolSettingsformbtFontSizeSet_ValueChanged);

                    OneMeasuringToolSettingsform.btFontColorSet.SelectedColorIndexChanged -= new System.EventHandler(OneMeasuringToolSettingsformbtColorSet_SelectedColorIndexChanged);
                    int data = wnds.KoWindows[wnds.SelectedWindowIndex].KoGetCalcEntityParam(m_nEntityId, 52);
                    OneMeasuringToolSettingsform.btFontColorSet.SelectedColor = RgbToColor(data);
                    OneMeasuringToolSettingsform.btFontColorSet.SelectedColorIndexChanged += new System.EventHandler(OneMeasuringToolSettingsformbtColorSet_SelectedColorIndexChanged);

                    OneMeasuringToolSettingsform.cblineType.SelectedIndexChanged -= new System.EventHandler(OneMeasuringToolSettingsform_cblineType_SelectedIndex);
                    OneMeasuringToolSettingsform.cblineType.SelectedIndex = wnds.KoWindows[wnds.SelectedWindowIndex].KoGetEntityParam(m_nEntityId, 4, 0);
                    OneMeasuringToolSettingsform.cblineType.SelectedIndexChanged += new System.EventHandler(OneMeasuringToolSettingsform_cblineType_SelectedIndex);

                    OneMeasuringToolSettingsform.teLineWidth.TrackValueChaned -= new System.EventHandler(OneMeasuringToolSettingsformteLineWidth_TrackValueChaned);
                    // Line width comes from calculated parameter 49 here too, not from entity
                    // parameter 3.
                    OneMeasuringToolSettingsform.teLineWidth.Value = wnds.KoWindows[wnds.SelectedWindowIndex].KoGetCalcEntityParam(m_nEntityId, 49);
                    OneMeasuringToolSettingsform.teLineWidth.TrackValueChaned += new System.EventHandler(OneMeasuringToolSettingsformteLineWidth_TrackValueChaned);

                    OneMeasuringToolSettingsform.telineParent.TrackValueChaned -= new System.EventHandler(OneMeasuringToolSettingsformtelineParent_TrackValueChaned);
                    // Opacity comes from entity parameter 2 and goes through the same 0–255 to
                    // 0–100 conversion.
                    int opacity = wnds.KoWindows[wnds.SelectedWindowIndex].KoGetEntityParam(m_nEntityId, 2, 0);
                    float data2 = opacity / 255.0f;
                    float op = (1 - data2) * 100;
                    OneMeasuringToolSettingsform.telineParent.Value = ((int)op);
                    OneMeasuringToolSettingsform.telineParent.TrackValueChaned += new System.EventHandler(OneMeasuringToolSettingsformtelineParent_TrackValueChaned);

                    OneMeasuringToolSettingsform.btlineColorSet.SelectedColorIndexChanged -= new System.EventHandler(OneMeasuringToolSettingsformbtlineColorSet_SelectedColorIndexChanged);
                    // Calculated parameter 48 sets the line colour, the last value loaded. Its
                    // handler is reattached right after, like every handler before it.
                    int data3 = wnds.KoWindows[wnds.SelectedWindowIndex].KoGetCalcEntityParam(m_nEntityId, 48);
                    OneMeasuringToolSettingsform.btlineColorSet.SelectedColor = RgbToColor(data3);
                    OneMeasuringToolSettingsform.btlineColorSet.SelectedColorIndexChanged += new System.EventHandler(OneMeasuringToolSettingsformbtlineColorSet_SelectedColorIndexChanged);

                }
            }
        }
    }
}
