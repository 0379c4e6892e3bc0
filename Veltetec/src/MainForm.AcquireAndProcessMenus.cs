/*
 * Handles the main window's menu commands for acquiring, processing, measuring and viewing
 * documents. Most commands call an existing toolbar handler, such as the lower toolbar's
 * index-changed handlers, btm_tools_Click or btCameraSetting_Click, so a menu item and its toolbar
 * control run the same code. Many handlers check tabBar.SelectedIndex: index 0 works on the
 * selected camera in frame, and index 1 works on the document windows in wnds. Each floating tool
 * form is kept in a field, reused while it is not disposed, and otherwise rebuilt, initialised and
 * shown. Paired methods disable and re-enable the toolbars together with every live tool form, and
 * the document layout methods fill windows by walking olv.GetNextFilePath and recording each
 * loaded path in frame.CurFilePath.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using AxKoDrawLib;
using KoDrawLib;
using Veltetec.oComponent;
using Newtonsoft.Json;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Locks the UI while the first tab is selected, leaving t_Preview and t_Snapshot as the
        /// only enabled buttons among the ones it sets. RePreview_Enabled_true is the method that
        /// turns these controls back on. Nothing happens on other tabs, so a later re-enable on the
        /// first tab will still find the earlier state.
        /// </summary>
        void stopPreview_Enabled_Falsh()
        {
            if (tabBar.SelectedIndex == 0)
            {
                // t_draw is checked before it is passed as sender, so _edit_drag_Click sees the
                // draw tool as the user's current choice.
                t_draw.Checked = true;
                _edit_drag_Click(t_draw, null);
                myToolStrip2.Enabled = false;
                myToolStrip3.Enabled = false;
                myToolStrip4.Enabled = false;
                myToolStrip5.Enabled = false;
                t_Open.Enabled = false;
                t_Save.Enabled = false;
                t_SaveExcel.Enabled = false;
                t_SaveWord.Enabled = false;
                t_DelectImage.Enabled = false;
                t_Preview.Enabled = true;
                t_StopPreview.Enabled = false;
                t_Snapshot.Enabled = true;
                t_record.Enabled = false;
                t_timerSnapshot.Enabled = false;
                toolStrip1.Enabled = false;
                tabPage.Enabled = false;
                btWorkingMode.Enabled = false;
                btCameraSetting.Enabled = false;
                btm_tools.Enabled = false;
                cbVideoDevice.Enabled = false;
                // Each tool form is touched only when it exists and is not disposed, so closed
                // forms are skipped and no disposed control is accessed. Only top-level controls
                // are disabled; in WinForms a disabled parent also blocks input to its children.
                if (drawToolform != null)
                    if (!(drawToolform == null || drawToolform.IsDisposed))
                    {
                        foreach (Control p in drawToolform.Controls)
                        {
                            Control c = (Control)p;
                            c.Enabled = false;
                        }

                    }
                if (CrossRulesform != null)
                    if (!(CrossRulesform == null || CrossRulesform.IsDisposed))
                    {
                        foreach (Control p in CrossRulesform.Controls)
                        {
                            Control c = (Control)p;
                            c.Enabled = false;
                        }
                    }
                if (annotationtoolsform != null)
                    if (!(annotationtoolsform == null || annotationtoolsform.IsDisposed))
                    {
                        foreach (Control p in annotationtoolsform.Controls)
                        {
                            Control c = (Control)p;
                            c.Enabled = false;
                        }
                    }
                if (eraserform != null)
                    if (!(eraserform == null || eraserform.IsDisposed))
                    {
                        foreach (Control p in eraserform.Controls)
                        {
                            Control c = (Control)p;
                            c.Enabled = false;
                        }
                    }
                if (Imagefiltersform != null)
                    if (!(Imagefiltersform == null || Imagefiltersform.IsDisposed))
                    {
                        foreach (Control p in Imagefiltersform.Controls)
                        {
                            Control c = (Control)p;
                            c.Enabled = false;
                        }
                    }
                if (cf != null)
                    if (!(cf == null || cf.IsDisposed))
                    {
                        foreach (Control p in cf.Controls)
                        {
                            Control c = (Control)p;
                            c.Enabled = false;
                        }
                    }
                if (SetScaleform != null)
                    if (!(SetScaleform == null || SetScaleform.IsDisposed))
                    {
                        foreach (Control p in SetScaleform.Controls)
                        {
                            Control c = (Control)p;
                            c.Enabled = false;
                        }
                    }
                if (iss != null)
                    if (!(iss == null || iss.IsDisposed))
                    {
                        foreach (Control p in iss.Controls)
                        {
                            Control c = (Control)p;
                            c.Enabled = false;
                        }
                    }
            }
        }

        /// <summary>
        /// Undoes stopPreview_Enabled_Falsh on the first tab. It is not an exact mirror: t_Save and
        /// t_DelectImage stay disabled, while the other file commands, the preview controls and the
        /// device and tool buttons are enabled again.
        /// </summary>
        void RePreview_Enabled_true()
        {
            if (tabBar.SelectedIndex == 0)
            {
                myToolStrip2.Enabled = true;
                myToolStrip3.Enabled = true;
                myToolStrip4.Enabled = true;
                myToolStrip5.Enabled = true;
                t_Open.Enabled = true;
                t_Save.Enabled = false;
                t_SaveExcel.Enabled = true;
                t_SaveWord.Enabled = true;
                t_DelectImage.Enabled = false;
                t_Preview.Enabled = true;
                t_StopPreview.Enabled = true;
                t_Snapshot.Enabled = true;
                t_record.Enabled = true;
                t_timerSnapshot.Enabled = true;
                toolStrip1.Enabled = true;
                tabPage.Enabled = true;
                btWorkingMode.Enabled = true;
                btCameraSetting.Enabled = true;
                btm_tools.Enabled = true;
                cbVideoDevice.Enabled = true;
                // Uses the same guard as the disable path, so a tool form created after the lock
                // was applied is left as it is.
                if (drawToolform != null)
                    if (!(drawToolform == null || drawToolform.IsDisposed))
                    {
                        foreach (Control p in drawToolform.Controls)
                        {
                            Control c = (Control)p;
                            c.Enabled = true;
                        }
                    }
                if (CrossRulesform != null)
                    if (!(CrossRulesform == null || CrossRulesform.IsDisposed))
                    {
                        foreach (Control p in CrossRulesform.Controls)
                        {
                            Control c = (Control)p;
                            c.Enabled = true;
                        }
                    }
                if (annotationtoolsform != null)
                    if (!(annotationtoolsform == null || annotationtoolsform.IsDisposed))
                    {
                        foreach (Control p in annotationtoolsform.Controls)
                        {
                            Control c = (Control)p;
                            c.Enabled = true;
                        }
                    }
                if (eraserform != null)
                    if (!(eraserform == null || eraserform.IsDisposed))
                    {
                        foreach (Control p in eraserform.Controls)
                        {
                            Control c = (Control)p;
                            c.Enabled = true;
                        }
                    }
                if (Imagefiltersform != null)
                    if (!(Imagefiltersform == null || Imagefiltersform.IsDisposed))
                    {
                        foreach (Control p in Imagefiltersform.Controls)
                        {
                            Control c = (Control)p;
                            c.Enabled = true;
                        }
                    }
                if (cf != null)
                    if (!(cf == null || cf.IsDisposed))
                    {
                        foreach (Control p in cf.Controls)
                        {
                            Control c = (Control)p;
                            c.Enabled = true;
                        }
                    }
                if (SetScaleform != null)
                    if (!(SetScaleform == null || SetScaleform.IsDisposed))
                    {
                        foreach (Control p in SetScaleform.Controls)
                        {
                            Control c = (Control)p;
                            c.Enabled = true;
                        }
                    }
                if (iss != null)
                    if (!(iss == null || iss.IsDisposed))
                    {
                        foreach (Control p in iss.Controls)
                        {
                            Control c = (Control)p;
                            c.Enabled = true;
                        }
                    }
            }
        }

        /// <summary>
        /// Acts only when a camera is selected and that camera is in VideoStatus.Previewing;
        /// otherwise the click does nothing. The two buttons' Checked states are set first, so the
        /// toolbar already shows the stopped state when the shared handler runs.
        /// </summary>
        private void acquire_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                if (frame.SelectedCam == null) return;
                if (frame.SelectedCam.VideoStatus == VideoStatus.Previewing)
                {
                    t_Preview.Checked = false;
                    t_StopPreview.Checked = true;
                    // Index 2 of ScanOcr is used here to stop preview. acquire_capture_Click uses
                    // 0 and acquire_timecapture_Click uses 1, and all three run the same change
                    // handler once through RunStrip, whatever the index was.
                    RunStrip(theLowerToolbar.ScanOcr, 2, scanOcr_SelectedIndexChanged);
                }
            }
            else
            {

            }
        }

        /// <summary>
        /// Single capture goes through the same ScanOcr handler as the toolbar, using entry 0.
        /// </summary>
        private void acquire_capture_Click(object sender, EventArgs e)
        {
            
            if (tabBar.SelectedIndex == 0)
            {
                RunStrip(theLowerToolbar.ScanOcr, 0, scanOcr_SelectedIndexChanged);
            }
            else
            {

            }
        }

        /// <summary>
        /// Timed capture uses ScanOcr entry 1. Any timer setup happens inside
        /// scanOcr_SelectedIndexChanged, not here.
        /// </summary>
        private void acquire_timecapture_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                RunStrip(theLowerToolbar.ScanOcr, 1, scanOcr_SelectedIndexChanged);
            }
            else
            {

            }
        }

        /// <summary>
        /// Starts recording through the Record strip, entry 0, and then clears the result text box
        /// and both measurement collections, so results from the previous session are not mixed
        /// with new ones.
        /// </summary>
        private void view_record_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                RunStrip(theLowerToolbar.Record, 0, record_SelectedIndexChanged);
                tbResult.Text = "";
                VideoMeasured_output1.Clear();
                VideoMeasured_delSave1.Clear();
                // The drawing-window events are wired only when a camera and its KoWnd both exist.
                // Without a KoWnd, the recording is started but no measurement events are handled
                // and SetAllParameters is not called.
                if (frame.SelectedCam != null)
                {
                    if (frame.SelectedCam.KoWnd != null)
                    {
                        // Each handler is removed before it is added, so every event keeps a
                        // single subscription however often this menu item is clicked. Without the
                        // removal, each extra click would add another copy and the handler would
                        // run several times per event.
                        frame.SelectedCam.KoWnd.OnAddCalcEntity -= new _DKoDrawEvents_OnAddCalcEntityEventHandler(KoWnd_OnAddCalcEntity);
                        frame.SelectedCam.KoWnd.OnAddCalcEntity += new _DKoDrawEvents_OnAddCalcEntityEventHandler(KoWnd_OnAddCalcEntity);


                        frame.SelectedCam.KoWnd.OnCreateDemarcate -= new _DKoDrawEvents_OnCreateDemarcateEventHandler(KoWnd_OnCreateDemarcate);
                        frame.SelectedCam.KoWnd.OnCreateDemarcate += new _DKoDrawEvents_OnCreateDemarcateEventHandler(KoWnd_OnCreateDemarcate);

                        frame.SelectedCam.KoWnd.OnCalcEntityChanged -= new _DKoDrawEvents_OnCalcEntityChangedEventHandler(KoWnd_OnCalcEntityChanged);
                        frame.SelectedCam.KoWnd.OnCalcEntityChanged += new _DKoDrawEvents_OnCalcEntityChangedEventHandler(KoWnd_OnCalcEntityChanged);
                        frame.SelectedCam.KoWnd.OnRButtonUP -= new _DKoDrawEvents_OnRButtonUPEventHandler(KoWnd_OnRButtonUP);
                        frame.SelectedCam.KoWnd.OnRButtonUP += new _DKoDrawEvents_OnRButtonUPEventHandler(KoWnd_OnRButtonUP);

                        frame.SelectedCam.KoWnd.OnDemarcateChanged -= new _DKoDrawEvents_OnDemarcateChangedEventHandler(KoWnd_OnDemarcateChanged);
                        frame.SelectedCam.KoWnd.OnDemarcateChanged += new _DKoDrawEvents_OnDemarcateChangedEventHandler(KoWnd_OnDemarcateChanged);

                        // Runs only after all five handlers are attached to the current KoWnd.
                        SetAllParameters();
                    }
                }
            }
            else
            {

            }
        }

        /// <summary>
        /// The button is marked Selected before its click handler runs, so the toolbar looks the
        /// same as when the user presses it directly.
        /// </summary>
        private void view_setupDevice_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
                btCameraSetting.Selected = true;
                this.btCameraSetting_Click(btCameraSetting, null);
            }
            else
            {
                
            }
        }

        /// <summary>
        /// Image filters open only away from the first tab; on the first tab the command does
        /// nothing.
        /// </summary>
        private void Process_imagefilters_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
            {
               
            }
            else 
            {
                if (Imagefiltersform != null)
                {
                    if (!(Imagefiltersform == null || Imagefiltersform.IsDisposed))
                    {
                        // The chained assignment sets Visible to true and stores that same true in
                        // Is_Imagefiltersform_show. The flag is updated only on this reuse path,
                        // not when a new form is created.
                        Is_Imagefiltersform_show = Imagefiltersform.Visible = true;
                    }
                    else
                    {
                        // ImagefiltersInit runs between construction and Show, so initialisation
                        // works on the new instance that the field now holds.
                        Imagefiltersform = new imagefiltersForm();
                        ImagefiltersInit();
                        Imagefiltersform.Show();
                    }
                }
                else
                {
                    Imagefiltersform = new imagefiltersForm();
                    ImagefiltersInit();
                    Imagefiltersform.Show();
                }
            }
            
        }

        /// <summary>
        /// Unlike the filter command, this works on any tab. The reuse path also calls Show after
        /// setting Visible, which brings a form that is already visible back into view.
        /// </summary>
        private void Process_drawTools_Click(object sender, EventArgs e)
        {
            if (drawToolform != null)
            {
                if (!(drawToolform == null || drawToolform.IsDisposed))
                {
                    Is_drawToolform_show = drawToolform.Visible = true;
                    drawToolform.Show();
                }
                else
                {
                    // A disposed form cannot be shown again, so a new one is built and
                    // DrawToolInit is run on it before it is displayed.
                    drawToolform = new DrawToolForm();
                    DrawToolInit();
                    drawToolform.Show();
                }
            }
            else
            {
                drawToolform = new DrawToolForm();
                DrawToolInit();
                drawToolform.Show();
            }

        }

        /// <summary>
        /// Same reuse-or-rebuild pattern: a live form is made visible and the flag is recorded;
        /// otherwise a new form is built and annotationtoolsFormInit runs before Show.
        /// </summary>
        private void process_annotationtools_Click(object sender, EventArgs e)
        {
            if (annotationtoolsform != null)
            {
                if (!(annotationtoolsform == null || annotationtoolsform.IsDisposed))
                {
                    Is_annotationtoolsform_show = annotationtoolsform.Visible = true;
                }
                else
                {
                    annotationtoolsform = new annotationtoolsForm();
                    annotationtoolsFormInit();

                    annotationtoolsform.Show();
                }
            }
            else
            {
                annotationtoolsform = new annotationtoolsForm();
                annotationtoolsFormInit();
                annotationtoolsform.Show();
            }

        }

        /// <summary>
        /// Same pattern for the eraser form, with eraserFormInit run before the new form is shown.
        /// </summary>
        private void process_eraser_Click(object sender, EventArgs e)
        {
            if (eraserform != null)
            {
                if (!(eraserform == null || eraserform.IsDisposed))
                {
                    Is_eraserform_show = eraserform.Visible = true;
                }
                else
                {
                    eraserform = new eraserForm();
                    eraserFormInit();

                    eraserform.Show();
                }
            }
            else
            {
                eraserform = new eraserForm();
                eraserFormInit();
                eraserform.Show();
            }

        }

        /// <summary>
        /// Opens the measuring tools first. cf is checked only after btm_tools_Click, so if that
        /// click left a live calibration form open, the command stops there. Otherwise measure
        /// entry 0 is selected and its handler is called, which starts calibration through the
        /// normal measure path.
        /// </summary>
        private void m_calibration_Click(object sender, EventArgs e)
        {
            btm_tools.Selected = true;
            btm_tools_Click(btm_tools, null);
            if (cf != null)
                if (!(cf == null || cf.IsDisposed))
                    return;

            measure.SelectedIndex = 0;
            measure_SelectedIndexChanged(measure, null);
        }

        /// <summary>
        /// A form is created only when none is live; an open scale form is not brought forward.
        /// Show(this) makes the main window its owner, so WinForms keeps it above the main window
        /// and minimises and closes it with the main window.
        /// </summary>
        private void m_scale_Click(object sender, EventArgs e)
        {
            if (SetScaleform == null || SetScaleform.IsDisposed)
            {
                SetScaleform = new SetScaleForm();
                SetScaleFormInit();
                SetScaleform.Show(this);
            }
        }

        /// <summary>
        /// Same reuse-or-rebuild pattern as the other tool forms, with CrossRulesFormInit run on
        /// each new instance before Show.
        /// </summary>
        private void m_corss_Click(object sender, EventArgs e)
        {
            if (CrossRulesform != null)
            {
                if (!(CrossRulesform == null || CrossRulesform.IsDisposed))
                {
                    Is_CrossRulesform_show = CrossRulesform.Visible = true;
                }
                else
                {
                    CrossRulesform = new CrossRulesForm();
                    CrossRulesFormInit();
                    CrossRulesform.Show();
                }
            }
            else
            {
                CrossRulesform = new CrossRulesForm();
                CrossRulesFormInit();
                CrossRulesform.Show();
            }

        }

        /// <summary>
        /// Does exactly what pressing btm_tools does, including selecting the button.
        /// </summary>
        private void m_mesaure_Click(object sender, EventArgs e)
        {
            btm_tools.Selected = true;
           btm_tools_Click(btm_tools, null);
        }

        /// <summary>
        /// The export toolbar's Word button is passed as sender, so btSaveAsWord_Click sees the
        /// same source as a toolbar click.
        /// </summary>
        private void btWord_Click(object sender, EventArgs e)
        {
            btSaveAsWord_Click(ExportTool.BtExportWord, null);
        }

        /// <summary>
        /// Same as the Word export, using the Excel export button.
        /// </summary>
        private void btExcel_Click(object sender, EventArgs e)
        {
            btSaveAsExcel_Click(ExportTool.BtExportExcel, null);
        }

        /// <summary>
        /// Deletion applies only to the second tab. On any other tab the command does nothing.
        /// </summary>
        private void t_DelectImage_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 1)
                DocDel();
        }

        /// <summary>
        /// The one-, two- and four-screen commands map to SplitDocScreen entries 0, 1 and 2. Each
        /// sets the entry and then calls SplitDocScreen_SelectedIndexChanged itself, with the combo
        /// box as sender.
        /// </summary>
        private void t_oneScreen_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 1)
            {
                t_oneScreen.Checked = true;
                this.DoctheLowerToolbar.SplitDocScreen.SelectedIndex = 0;
                SplitDocScreen_SelectedIndexChanged(this.DoctheLowerToolbar.SplitDocScreen, null);
            }
        }

        /// <summary>
        /// Two screens use SplitDocScreen entry 1; see the one-screen command for how the handler
        /// is called.
        /// </summary>
        private void t_twoScreen_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 1)
            {
                t_twoScreen.Checked = true;
                this.DoctheLowerToolbar.SplitDocScreen.SelectedIndex = 1;
                SplitDocScreen_SelectedIndexChanged(this.DoctheLowerToolbar.SplitDocScreen, null);
            }
        }

        /// <summary>
        /// Four screens use SplitDocScreen entry 2, again only on the second tab.
        /// </summary>
        private void t_fourScreen_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 1)
            {
                t_fourScreen.Checked = true;
                this.DoctheLowerToolbar.SplitDocScreen.SelectedIndex = 2;
                SplitDocScreen_SelectedIndexChanged(this.DoctheLowerToolbar.SplitDocScreen, null);
            }
        }

        /// <summary>
        /// A new settings form is created on every click and initialised before ShowDialog.
        /// ShowDialog blocks this handler until the user closes the form, so nothing after it runs
        /// while the form is open.
        /// </summary>
        private void M_PicthurePath_Click(object sender, EventArgs e)
        {
            fmCamAdSet = new AdSetForm();
            InitAdvancedSetting();
            fmCamAdSet.ShowDialog();

        }

        //slide 从右键 播放幻灯片 停止
        private void mnRightStop_Click(object sender, EventArgs e)
        {
            // Stopping the slideshow makes pause available and play unavailable, clears
            // showpictruePath, and leaves full screen in the selected window. The window then
            // reloads the file recorded for it in frame.CurFilePath, so the window goes back to
            // the document it held before the slides.
            mnRightPause.Enabled = true;
            mnRightPlay.Enabled = false;
            showpictruePath = null;
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFullScreen(0);
            // The first KoSetParam argument is the same in both branches; only the last argument
            // changes, depending on whether Application.ProductName matches the one name tested
            // here. The same branch appears wherever a document is loaded in this class.
            if (Application.ProductName == "JCAM")
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 1);
            }
            else
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 0);
            }
            wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(frame.CurFilePath[wnds.SelectedWindowIndex], -1);
            // After loading, the canvas is zoomed and centred with the same arguments used by
            // every layout method below, so all windows get the same fit.
            wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
            wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
            // The timer is stopped and timerSlideshow_Tick is detached. If the handler is attached
            // again on each start, it will not pile up and fire more than once per interval.
            timerSlideshow.Stop();
            timerSlideshow.Elapsed -= new System.Timers.ElapsedEventHandler(timerSlideshow_Tick);
            
        }

        /// <summary>
        /// Re-enables the main toolbars, the file commands, the maximize box and the tool buttons,
        /// but leaves only t_Preview enabled among the camera buttons. Stop, snapshot, record and
        /// timed snapshot stay off until something else enables them.
        /// </summary>
        void SetToolEnabled_True()
        {
            this.MaximizeBox = true;
            myToolStrip2.Enabled = true;
            myToolStrip3.Enabled = true;
            myToolStrip4.Enabled = true;
            myToolStrip5.Enabled = true;
            myToolStrip6.Enabled = true;
            t_Open.Enabled = true;
            t_Save.Enabled = true;
            t_SaveExcel.Enabled = true;
            t_SaveWord.Enabled = true;
            t_DelectImage.Enabled = true;
            t_Preview.Enabled = true;
            t_StopPreview.Enabled = false;
            t_Snapshot.Enabled = false;
            t_record.Enabled = false;
            t_timerSnapshot.Enabled = false;
            toolStrip1.Enabled = true;
             tabPage.Enabled = true;
             btWorkingMode.Enabled = true;
             btCameraSetting.Enabled = true;
             btm_tools.Enabled = true;
             // Away from the first tab, myToolStrip4 is turned off, this.Delay(10) is called, and
             // the strip is turned back on, so it ends up enabled like the other strips.
             if (tabBar.SelectedIndex != 0)
             {
                 myToolStrip4.Enabled = false;
                 this.Delay(10);
                 myToolStrip4.Enabled = true;
             }
             // Every live tool form gets all its top-level controls enabled, matching the disable
             // loops in SetToolEnabled_False.
             if (drawToolform != null)
                if (!(drawToolform == null || drawToolform.IsDisposed))
                {
                    foreach (Control p in drawToolform.Controls)
                    {
                        Control c = (Control)p;
                        c.Enabled = true;
                    }
                }
            if (CrossRulesform != null)
                if (!(CrossRulesform == null || CrossRulesform.IsDisposed))
                {
                    foreach (Control p in CrossRulesform.Controls)
                    {
                        Control c = (Control)p;
                        c.Enabled = true;
                    }
                }
            if (annotationtoolsform != null)
                if (!(annotationtoolsform == null || annotationtoolsform.IsDisposed))
                {
                    foreach (Control p in annotationtoolsform.Controls)
                    {
                        Control c = (Control)p;
                        c.Enabled = true;
                    }
                }
            if (eraserform != null)
                if (!(eraserform == null || eraserform.IsDisposed))
                {
                    foreach (Control p in eraserform.Controls)
                    {
                        Control c = (Control)p;
                        c.Enabled = true;
                    }
                }
            if (Imagefiltersform != null)
                if (!(Imagefiltersform == null || Imagefiltersform.IsDisposed))
                {
                    foreach (Control p in Imagefiltersform.Controls)
                    {
                        Control c = (Control)p;
                        c.Enabled = true;
                    }
                }
            if (cf != null)
                if (!(cf == null || cf.IsDisposed))
                {
                    foreach (Control p in cf.Controls)
                    {
                        Control c = (Control)p;
                        c.Enabled = true;
                    }
                }
            if (SetScaleform != null)
                if (!(SetScaleform == null || SetScaleform.IsDisposed))
                {
                    foreach (Control p in SetScaleform.Controls)
                    {
                        Control c = (Control)p;
                        c.Enabled = true;
                    }
                }
            if (iss != null)
                if (!(iss == null || iss.IsDisposed))
                {
                    foreach (Control p in iss.Controls)
                    {
                        Control c = (Control)p;
                        c.Enabled = true;
                    }
                }
        }
        /// <summary>
        /// The counterpart of SetToolEnabled_True. Besides the toolbars and tool forms, it also
        /// removes the maximize box. t_Preview is the one command this method leaves enabled.
        /// </summary>
        void SetToolEnabled_False()
        {
            this.MaximizeBox = false;
            myToolStrip2.Enabled = false;
            myToolStrip3.Enabled = false;
            myToolStrip4.Enabled = true;
            myToolStrip4.Enabled = false;
            myToolStrip5.Enabled = false;
            myToolStrip6.Enabled = false;
            t_Open.Enabled = false;
            t_Save.Enabled = false;
            t_SaveExcel.Enabled = false;
            t_SaveWord.Enabled = false;
            t_DelectImage.Enabled = false;
            t_Preview.Enabled = true;
            t_StopPreview.Enabled = false;
            t_Snapshot.Enabled = false;
            t_record.Enabled = false;
            t_timerSnapshot.Enabled = false;
            toolStrip1.Enabled = false;
             tabPage.Enabled = false;
             btWorkingMode.Enabled = false;
             btCameraSetting.Enabled = false;
             btm_tools.Enabled = false;
            // Disables the top-level controls of every tool form that exists and is not disposed;
            // closed forms are skipped.
            if (drawToolform != null)
                if (!(drawToolform == null || drawToolform.IsDisposed))
                {
                    foreach (Control p in drawToolform.Controls)
                    {
                        Control c = (Control)p;
                        c.Enabled = false;
                    }
                }
            if (CrossRulesform != null)
                if (!(CrossRulesform == null || CrossRulesform.IsDisposed))
                {
                    foreach (Control p in CrossRulesform.Controls)
                    {
                        Control c = (Control)p;
                        c.Enabled = false;
                    }
                }
            if (annotationtoolsform != null)
                if (!(annotationtoolsform == null || annotationtoolsform.IsDisposed))
                {
                    foreach (Control p in annotationtoolsform.Controls)
                    {
                        Control c = (Control)p;
                        c.Enabled = false;
                    }
                }
            if (eraserform != null)
                if (!(eraserform == null || eraserform.IsDisposed))
                {
                    foreach (Control p in eraserform.Controls)
                    {
                        Control c = (Control)p;
                        c.Enabled = false;
                    }
                }
            if (Imagefiltersform != null)
                if (!(Imagefiltersform == null || Imagefiltersform.IsDisposed))
                {
                    foreach (Control p in Imagefiltersform.Controls)
                    {
                        Control c = (Control)p;
                        c.Enabled = false;
                    }
                }
            if (cf != null)
                if (!(cf == null || cf.IsDisposed))
                {
                    foreach (Control p in cf.Controls)
                    {
                        Control c = (Control)p;
                        c.Enabled = false;
                    }
                }
            if (SetScaleform != null)
                if (!(SetScaleform == null || SetScaleform.IsDisposed))
                {
                    foreach (Control p in SetScaleform.Controls)
                    {
                        Control c = (Control)p;
                        c.Enabled = false;
                    }
                }
            if (iss != null)
                if (!(iss == null || iss.IsDisposed))
                {
                    foreach (Control p in iss.Controls)
                    {
                        Control c = (Control)p;
                        c.Enabled = false;
                    }
                }
        }

        /// <summary>
        /// Each of the three containers is passed to FindControl before the view changes. The list
        /// then switches between details view for entry 0, large icons for entry 1 and a slideshow
        /// for entry 2; any other index only runs the FindControl calls.
        /// </summary>
        private void DoclistThumbnail_SelectedIndexChanged(object sender, EventArgs e)
        {
            FindControl(objectTool);
            FindControl(DocobjectTool);
            FindControl(tabPage);
            switch (DoclistThumbnail.SelectedIndex)
            {
                case 0:
                    DoclistViewDetails();
                    break;
                case 1:
                    DoclistViewLargeIcon();
                    break;
                case 2:
                    DocSlideshow();
                    break;

            }

        }

        /// <summary>
        /// Switches to a single window. Windows are re-zoomed and centred only when no lock style
        /// is active, so a locked layout keeps its current zoom.
        /// </summary>
        private void DocOnScreen(FrameClass frame)
        {
            wnds.ScreenNumber = 1;
            if (wnds.Locked_Style == KoWindow.LockedStyle.None)
            {
                foreach (int i in wnds.VisibleWindowIndex)
                {
                    wnds.KoWindows[i].KoCanvasZoom(-1, 200);
                    wnds.KoWindows[i].KoCenterCanvas(0);
                }
            }
        }

        /// <summary>
        /// The second pane is always the window at SelectedWindowIndex + 1. When the selected
        /// window is index 3, the last one the four-screen layout fills, there is no next window,
        /// so the visible windows are only refitted.
        /// </summary>
        private void DocTwoScreen(FrameClass frame)
        {
            wnds.ScreenNumber = 2;
            if (wnds.SelectedWindowIndex == 3)
            {
                foreach (int i in wnds.VisibleWindowIndex)
                {
                    wnds.KoWindows[i].KoCanvasZoom(-1, 200);
                    wnds.KoWindows[i].KoCenterCanvas(0);
                }
            }
            else
            {
                // An empty or null slot is filled with the file that follows the selected window's
                // file. For example, window 0 shows A and slot 1 is empty; if GetNextFilePath(A)
                // returns B, B is loaded into window 1 and recorded in CurFilePath[1].
                if (string.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex + 1]))
                {
                    String filepath = olv.GetNextFilePath(frame.CurFilePath[wnds.SelectedWindowIndex]);
                    if (!string.IsNullOrEmpty(filepath))
                    {
                        if (Application.ProductName == "JCAM")
                        {
                            wnds.KoWindows[wnds.SelectedWindowIndex + 1].KoSetParam(72, 0, 1);
                        }
                        else
                        {
                            wnds.KoWindows[wnds.SelectedWindowIndex + 1].KoSetParam(72, 0, 0);
                        }
                        wnds.KoWindows[wnds.SelectedWindowIndex + 1].KoNewDocument(filepath, -1);
                        frame.CurFilePath[wnds.SelectedWindowIndex + 1] = filepath;
                    }
                    else
                    {
                        if (Application.ProductName == "JCAM")
                        {
                            wnds.KoWindows[wnds.SelectedWindowIndex + 1].KoSetParam(72, 0, 1);
                        }
                        else
                        {
                            wnds.KoWindows[wnds.SelectedWindowIndex + 1].KoSetParam(72, 0, 0);
                        }
                        wnds.KoWindows[wnds.SelectedWindowIndex + 1].KoNewDocument(string.Empty, -1);
                        frame.CurFilePath[wnds.SelectedWindowIndex + 1] = string.Empty;
                    }
                }
                else
                {
                    // A slot that already has a path keeps its document and is only refitted.
                    wnds.KoWindows[wnds.SelectedWindowIndex + 1].KoCanvasZoom(-1, 200);
                    wnds.KoWindows[wnds.SelectedWindowIndex + 1].KoCenterCanvas(0);
                }
                foreach (int i in wnds.VisibleWindowIndex)
                {
                    wnds.KoWindows[i].KoCanvasZoom(-1, 200);
                    wnds.KoWindows[i].KoCenterCanvas(0);
                }
            }
        }

        /// <summary>
        /// CurFilePath[2] == null is the test for whether the extra slots still need filling.
        /// Because an unfilled slot stores string.Empty rather than null, a later switch to four
        /// screens does not reload slots that were already handled.
        /// </summary>
        private void DocFourScreen(FrameClass frame)
        {
            wnds.ScreenNumber = 4;
            if (frame.CurFilePath[2] == null)
            {
                String filepath = olv.GetNextFilePath(frame.CurFilePath[0]);
                // filepath moves on after every slot, filled or not, so window i always gets the
                // i-th file after window 0's file. With files A, B, C, D and window 0 on A,
                // windows 1 to 3 get B, C and D. If window 1 already held X, it keeps X and window
                // 2 still gets C.
                for (int i = 1; i <= 3; i++)
                {
                    if (frame.CurFilePath[i] == null)
                    {
                        if (!string.IsNullOrEmpty(filepath))
                        {
                            if (Application.ProductName == "JCAM")
                            {
                                wnds.KoWindows[i].KoSetParam(72, 0, 1);
                            }
                            else
                            {
                                wnds.KoWindows[i].KoSetParam(72, 0, 0);
                            }
                            wnds.KoWindows[i].KoNewDocument(filepath, -1);
                            frame.CurFilePath[i] = filepath;
                        }
                        else
                        {
                            if (Application.ProductName == "JCAM")
                            {
                                wnds.KoWindows[i].KoSetParam(72, 0, 1);
                            }
                            else
                            {
                                wnds.KoWindows[i].KoSetParam(72, 0, 0);
                            }
                            wnds.KoWindows[i].KoNewDocument(string.Empty, -1);
                            frame.CurFilePath[i] = string.Empty;
                        }
                    }
                    filepath = olv.GetNextFilePath(filepath);
                }
            }
            // All visible windows are refitted after loading, including windows whose slots were
            // already filled.
            foreach (int i in wnds.VisibleWindowIndex)
            {
                wnds.KoWindows[i].KoCanvasZoom(-1, 200);
                wnds.KoWindows[i].KoCenterCanvas(0);
            }
        }

        /// <summary>
        /// On the first tab this calls the live-view cross-rule button handler. On other tabs it
        /// flips the selected window's own entry in frame.Doc_bShowCrossRule and sends 1 or 0 to
        /// that window, so each document window keeps its own on or off state.
        /// </summary>
        private void DocBtCrossRule_Click(object sender, EventArgs e)
        {
            if (tabBar.SelectedIndex == 0)
                BtCrossRule_Click(DoccrossRulesetting.BtCrossRule, null);
            else
            {
                frame.Doc_bShowCrossRule[wnds.SelectedWindowIndex] = !frame.Doc_bShowCrossRule[wnds.SelectedWindowIndex];
                wnds.KoWindows[wnds.SelectedWindowIndex].KoShowCrossRule(frame.Doc_bShowCrossRule[wnds.SelectedWindowIndex] == true ? 1 : 0);

            }
        }

        /// <summary>
        /// The colour and parent-value handlers pass their sender to the same setters used
        /// elsewhere in the form, so the logic lives in one place.
        /// </summary>
        private void DocCrossRulesettingCcColor_SelectedColorIndexChanged(object sender, EventArgs e)
        {
            CrossRuleColor_SetValue(sender);
        }

        private void DocTeCrossRuleParent_ValueChaned(object sender, EventArgs e)
        {
            crossRuleParent_SetValue(sender);
        }

        /// <summary>
        /// The dialog is preset to one fixed face at size 36 before it opens.
        /// CrossRuleFontSize_SetValue runs only when the user confirms with OK; cancelling leaves
        /// the cross rule font unchanged.
        /// </summary>
        private void DocBtSetCrossRuleFontSize_Click(object sender, EventArgs e)
        {
            fontDialog1.Font = new Font("黑体", 36);
            LOGFONT lf = new LOGFONT();
            if (fontDialog1.ShowDialog() == DialogResult.OK)
            {
                CrossRuleFontSize_SetValue(fontDialog1);
            }
        }

        /// <summary>
        /// The lock toggles between None and Time. Any style other than None, not only Time,
        /// becomes None.
        /// </summary>
        private void DocbtScreenSyn_Click(object sender, EventArgs e)
        {
            wnds.Locked_Style = wnds.Locked_Style == KoWindow.LockedStyle.None ? KoWindow.LockedStyle.Time : KoWindow.LockedStyle.None;
            TrackEditBarEx DoctebrScreenRotate = DoctheLowerToolbar.TeRotate;
            TrackEditBarEx DoctebrScreenZoom = DoctheLowerToolbar.Tezoom;
            {
                // The zoom and rotate bars are shown together only when Locked_Style compares
                // equal to 0, and are hidden otherwise.
                int visible = wnds.Locked_Style == 0 ? 1 : 0;
                DoctebrScreenZoom.Visible = visible > 0;
                DoctebrScreenRotate.Visible = visible > 0;
            }
        }
    }
}
