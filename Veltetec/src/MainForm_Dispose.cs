/*
 * Rebuilds the look and wording of the main window from shared state. frame.CurFont supplies the
 * font, m_Color_TopTools the drop-down colour, and oLang.oReadLangFromIni(section, key) every
 * translated string. The steps run in a fixed order: fonts and colours first, then labels that
 * copy button captions, then menu and toolbar texts, then any tool windows that are not disposed,
 * whose titles are copied from those menu texts, and last the event wiring with its slider ranges.
 * Later steps read values set by earlier ones, so moving a block upward can leave a window or
 * label in the previous language.
 */
namespace Veltetec
{
    using System.Drawing;
    using System.Windows.Forms;

    public partial class MainForm
    {
        /// <summary>
        /// Applies the current font, the toolbar colours and the language texts to the main form,
        /// its docked panels and any tool windows still open, then wires the control events. It is
        /// written to run more than once: fonts and texts are overwritten, and each event
        /// subscription is removed before it is added again.
        /// </summary>
        public void ReadIniFile()
		{
            /// <summary>
            /// 设置界面语言
            /// </summary>
            foreach (Control ctr in this.Controls)
            {
                // Only direct children of the form are set here. Font is an ambient property in
                // Windows Forms, so their descendants that have no Font of their own follow the
                // parent.
                ctr.Font = frame.CurFont;
            }
            // The children of plBottom are set directly, so ones that carry an explicit Font of
            // their own change as well.
            foreach (Control ctr in this.plBottom.Controls)
              {  
                ctr.Font = frame.CurFont;
            }
            // MenuFile is a ToolStrip item rather than a Control, so none of the loops above reach
            // it, and it takes the font here. This sets only the caption on the bar. Its drop-down
            // entries carry fonts of their own, which the loop below sets one by one.
            MenuFile.Font = frame.CurFont;
            // ToolStrip items are not Controls, so the loops over Controls above never reach them,
            // and each drop-down gets its colours and font here. Only one level is covered: items
            // inside a nested sub-menu are not touched.
            for (int i = 0; i < MenuFile.DropDownItems.Count; i++)
            {
                // Colours are forced on every call, so any colour set on these items in the
                // designer is replaced by m_Color_TopTools on black text.
                MenuFile.DropDownItems[i].BackColor = m_Color_TopTools;
                MenuFile.DropDownItems[i].ForeColor = Color.Black;
                // Each entry's Font is set directly, so an entry shows frame.CurFont even if the
                // drop-down or the item itself was given another font in the designer.
                MenuFile.DropDownItems[i].Font = frame.CurFont;
            }

            // btEdit and each top-level button after it repeat the MenuFile pattern. The button
            // gets its own font first, then each direct drop-down entry gets the toolbar colour,
            // black text and the font. A new top-level menu needs the same block added here, or
            // its entries keep their designer colours and font.
            btEdit.Font = frame.CurFont;
            for (int i = 0; i < btEdit.DropDownItems.Count; i++)
            {
                btEdit.DropDownItems[i].BackColor = m_Color_TopTools;
                btEdit.DropDownItems[i].ForeColor = Color.Black;
                btEdit.DropDownItems[i].Font = frame.CurFont;
            }

            // The View menu follows the same three assignments per entry. With an empty drop-down
            // the loop body never runs, and only the button's own font changes.
            btView.Font = frame.CurFont;
            for (int i = 0; i < btView.DropDownItems.Count; i++)
            {
                btView.DropDownItems[i].BackColor = m_Color_TopTools;
                btView.DropDownItems[i].ForeColor = Color.Black;
                btView.DropDownItems[i].Font = frame.CurFont;
            }

            // Acquire menu block. The loop bound is read from DropDownItems.Count on each pass, so
            // it matches however many entries the menu holds when this runs.
            btAcquire.Font = frame.CurFont;
            for (int i = 0; i < btAcquire.DropDownItems.Count; i++)
            {
                btAcquire.DropDownItems[i].BackColor = m_Color_TopTools;
                btAcquire.DropDownItems[i].ForeColor = Color.Black;
                btAcquire.DropDownItems[i].Font = frame.CurFont;
            }

            // Process menu block. The entries coloured here include Process_imagefilters and
            // Process_drawTools, whose captions are set further down and are shared with toolbar
            // buttons.
            btProcess.Font = frame.CurFont;
            for (int i = 0; i < btProcess.DropDownItems.Count; i++)
            {
                btProcess.DropDownItems[i].BackColor = m_Color_TopTools;
                btProcess.DropDownItems[i].ForeColor = Color.Black;
                btProcess.DropDownItems[i].Font = frame.CurFont;
            }

            // Measure menu block. It styles the drop-down that holds m_calibration, m_scale,
            // m_corss and the measure entries captioned later.
            btMeasure.Font = frame.CurFont;
            for (int i = 0; i < btMeasure.DropDownItems.Count; i++)
            {
                btMeasure.DropDownItems[i].BackColor = m_Color_TopTools;
                btMeasure.DropDownItems[i].ForeColor = Color.Black;
                btMeasure.DropDownItems[i].Font = frame.CurFont;
            }
			
            // Report menu block, covering the drop-down that holds entries such as btWord and
            // btExcel.
            btReport.Font = frame.CurFont;
            for (int i = 0; i < btReport.DropDownItems.Count; i++)
            {
                btReport.DropDownItems[i].BackColor = m_Color_TopTools;
                btReport.DropDownItems[i].ForeColor = Color.Black;
                btReport.DropDownItems[i].Font = frame.CurFont;
            }

            // btlayform block. Its entries get the same toolbar colour as every other top-level
            // menu, so the whole menu bar shares one scheme.
            btlayform.Font = frame.CurFont;
            for (int i = 0; i < btlayform.DropDownItems.Count; i++)
            {
                btlayform.DropDownItems[i].BackColor = m_Color_TopTools;
                btlayform.DropDownItems[i].ForeColor = Color.Black;
                btlayform.DropDownItems[i].Font = frame.CurFont;
            }
			
			// Setup menu block, covering the drop-down that holds the language entries and the
			// picture-path entry captioned later.
			btsetup.Font = frame.CurFont;
            for (int i = 0; i < btsetup.DropDownItems.Count; i++)
            {
                btsetup.DropDownItems[i].BackColor = m_Color_TopTools;
                btsetup.DropDownItems[i].ForeColor = Color.Black;
                btsetup.DropDownItems[i].Font = frame.CurFont;
            }

            // btAbort is styled like the menus, although it also gets its own Click handler near
            // the end of this method. Its drop-down entries still receive the toolbar colours and
            // font.
            btAbort.Font = frame.CurFont;
            for (int i = 0; i < btAbort.DropDownItems.Count; i++)
            {
                btAbort.DropDownItems[i].BackColor = m_Color_TopTools;
                btAbort.DropDownItems[i].ForeColor = Color.Black;
                btAbort.DropDownItems[i].Font = frame.CurFont;
            }

            // myToolStrip2 is a whole ToolStrip, so its Items collection is walked instead of a
            // DropDownItems list. Each toolbar button gets the same colour, black text and font as
            // the menu entries. It is the only one of the numbered toolbars coloured here; the
            // others only receive a caption further down.
            myToolStrip2.Font = frame.CurFont;
            for (int i = 0; i < myToolStrip2.Items.Count; i++)
            {
                myToolStrip2.Items[i].BackColor = m_Color_TopTools;
                myToolStrip2.Items[i].ForeColor = Color.Black;
                myToolStrip2.Items[i].Font = frame.CurFont;
            }


            // Same direct assignment for the children of SSHDK_VideoPram, so they take the font
            // even if each has its own.
            foreach (Control ctr in this.SSHDK_VideoPram.Controls)
            {
                ctr.Font = frame.CurFont;
            }

            CK_ANTIFOG.Font = frame.CurFont;

            // Each label takes its text from the button with the same number, so it shows whatever
            // BtN holds at this moment. The buttons must already carry the new language before
            // this line runs, or the labels keep the old wording until the next call.
            DoctoolEarse.lb0.Font = frame.CurFont; DoctoolEarse.lb0.Text = DoctoolEarse.Bt0.Text;
            DoctoolEarse.lb1.Font = frame.CurFont; DoctoolEarse.lb1.Text = DoctoolEarse.Bt1.Text;
            DoctoolEarse.lb2.Font = frame.CurFont; DoctoolEarse.lb2.Text = DoctoolEarse.Bt2.Text;
            DoctoolEarse.lb3.Font = frame.CurFont; DoctoolEarse.lb3.Text = DoctoolEarse.Bt3.Text;
            DoctoolEarse.lb4.Font = frame.CurFont; DoctoolEarse.lb4.Text = DoctoolEarse.Bt4.Text;

            // clipSizeAdj uses the same pairing by name as DoctoolEarse: lbClip copies BtClip and
            // lbImageSizeSet copies BtImageSizeSet. The font is set before the text, so a label's
            // new text is drawn in frame.CurFont.
            clipSizeAdj.lbClip.Font = frame.CurFont; clipSizeAdj.lbClip.Text = clipSizeAdj.BtClip.Text;
            clipSizeAdj.lbImageSizeSet.Font = frame.CurFont; clipSizeAdj.lbImageSizeSet.Text = clipSizeAdj.BtImageSizeSet.Text;

            // DocspecialEffects pairs lb0..lb12 with Bt0..Bt12 by number, thirteen pairs in all. A
            // button added to this panel needs its own matching line here, or its label keeps
            // showing the caption it had before.
            DocspecialEffects.lb0.Font = frame.CurFont; DocspecialEffects.lb0.Text = DocspecialEffects.Bt0.Text;
            DocspecialEffects.lb1.Font = frame.CurFont; DocspecialEffects.lb1.Text = DocspecialEffects.Bt1.Text;
            DocspecialEffects.lb2.Font = frame.CurFont; DocspecialEffects.lb2.Text = DocspecialEffects.Bt2.Text;
            DocspecialEffects.lb3.Font = frame.CurFont; DocspecialEffects.lb3.Text = DocspecialEffects.Bt3.Text;
            DocspecialEffects.lb4.Font = frame.CurFont; DocspecialEffects.lb4.Text = DocspecialEffects.Bt4.Text;
            DocspecialEffects.lb5.Font = frame.CurFont; DocspecialEffects.lb5.Text = DocspecialEffects.Bt5.Text;
            DocspecialEffects.lb6.Font = frame.CurFont; DocspecialEffects.lb6.Text = DocspecialEffects.Bt6.Text;
            DocspecialEffects.lb7.Font = frame.CurFont; DocspecialEffects.lb7.Text = DocspecialEffects.Bt7.Text;
            DocspecialEffects.lb8.Font = frame.CurFont; DocspecialEffects.lb8.Text = DocspecialEffects.Bt8.Text;
            DocspecialEffects.lb9.Font = frame.CurFont; DocspecialEffects.lb9.Text = DocspecialEffects.Bt9.Text;
            DocspecialEffects.lb10.Font = frame.CurFont; DocspecialEffects.lb10.Text = DocspecialEffects.Bt10.Text;
            DocspecialEffects.lb11.Font = frame.CurFont; DocspecialEffects.lb11.Text = DocspecialEffects.Bt11.Text;
            DocspecialEffects.lb12.Font = frame.CurFont; DocspecialEffects.lb12.Text = DocspecialEffects.Bt12.Text;

            // Both check boxes read from the videoParam section, not toolStrip1.
            CK_ANTIFOG.Font = frame.CurFont; CK_ANTIFOG.Text = oLang.oReadLangFromIni("videoParam", "Text_lbANTIFOG");
            CK_ColorToBlack.Font = frame.CurFont; CK_ColorToBlack.Text = oLang.oReadLangFromIni("videoParam", "Text_ColorToBlack");

            // lbWiFiConond is read from the MainForm section, not from toolStrip1.
            lbWiFiConond.Text = oLang.oReadLangFromIni("MainForm", "Text_lbWiFiConond");

            // lbmest reads the key Text_m_mesaure, the same key m_mesaure uses further down, so
            // this label and the measure menu entry always show one text.
            lbmest.Text = oLang.oReadLangFromIni("toolStrip1", "Text_m_mesaure");

            // From here the menu captions are read. oReadLangFromIni takes the section name first
            // and the key second, and nearly every key below sits in toolStrip1. The font and
            // colour passes above already ran, so a new caption is drawn in frame.CurFont.
            MenuFile.Text = oLang.oReadLangFromIni("toolStrip1", "Text_MenuFile");
            btEdit.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btEdit");
            btView.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btView");
            btAcquire.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btAcquire");
            btProcess.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btProcess");
            btMeasure.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btMeasure");
            btReport.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btReport");
            btlayform.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btlayform");
            btsetup.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btsetup");
            btAbort.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btAbort");

            // Key names follow the pattern "Text_" plus the control name. A renamed control keeps
            // working only if the key in the language file is left as it is.
            Menu1OpenFile.Text = oLang.oReadLangFromIni("toolStrip1", "Text_Menu1OpenFile");
            // File menu entries. Each key is Text_ plus the control name, for example
            // btFileMenu1SaveAs reads Text_btFileMenu1SaveAs.
            btFileMenu1SavePicture.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btFileMenu1SavePicture");
            btFileMenu1SaveAs.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btFileMenu1SaveAs");
            btFileMenu1PDF.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btFileMenu1PDF");
            btInputVideoParam.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btFileMenu1PDF");
            btInputVideoParam.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btInputVideoParam");
            // btoutputVideoParam pairs with btInputVideoParam. Both are also given Click handlers
            // of matching names further down.
            btoutputVideoParam.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btoutputVideoParam");
            btExit.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btExit");

            // The key has a double underscore because the control name itself begins with one.
            // Text_ plus _edit_select gives Text__edit_select.
            _edit_select.Text = oLang.oReadLangFromIni("toolStrip1", "Text__edit_select");
            _edit_drag.Text = oLang.oReadLangFromIni("toolStrip1", "Text__edit_drag");
            _edit_undo.Text = oLang.oReadLangFromIni("toolStrip1", "Text__edit_undo");
            _edit_redo.Text = oLang.oReadLangFromIni("toolStrip1", "Text__edit_redo");
            _edit_bringforward.Text = oLang.oReadLangFromIni("toolStrip1", "Text__edit_bringforward");
            _edit_sendbackword.Text = oLang.oReadLangFromIni("toolStrip1", "Text__edit_sendbackword");
            _edit_copy.Text = oLang.oReadLangFromIni("toolStrip1", "Text__edit_copy");
            _edit_crop.Text = oLang.oReadLangFromIni("toolStrip1", "Text__edit_crop");
            _edit_paste.Text = oLang.oReadLangFromIni("toolStrip1", "Text__edit_paste");
            _edit_delete.Text = oLang.oReadLangFromIni("toolStrip1", "Text__edit_delete");

            // View menu captions. Several of these entries share their click handler with a
            // toolbar button wired later: view_zoomin with t_zoomin, view_zoom100 with
            // t_ActualSize, view_aptertoscreen with t_AdaptSize.
            view_zoomin.Text = oLang.oReadLangFromIni("toolStrip1", "Text_view_zoomin");
            view_zoomout.Text = oLang.oReadLangFromIni("toolStrip1", "Text_view_zoomout");
            view_zoom100.Text = oLang.oReadLangFromIni("toolStrip1", "Text_view_zoom100");
            view_zoomfit.Text = oLang.oReadLangFromIni("toolStrip1", "Text_view_zoomfit");
            view_aptertoscreen.Text = oLang.oReadLangFromIni("toolStrip1", "Text_view_aptertoscreen");
            view_fullscreen.Text = oLang.oReadLangFromIni("toolStrip1", "Text_view_fullscreen");
            view_counterclockwise.Text = oLang.oReadLangFromIni("toolStrip1", "Text_view_counterclockwise");
            view_clockwise.Text = oLang.oReadLangFromIni("toolStrip1", "Text_view_clockwise");
            view_mirror.Text = oLang.oReadLangFromIni("toolStrip1", "Text_view_mirror");
            view_filp.Text = oLang.oReadLangFromIni("toolStrip1", "Text_view_filp");

            // Acquire menu captions. acquire_Preview, acquire_, acquire_capture,
            // acquire_timecapture and view_record are later driven by the same handlers as
            // t_Preview, t_StopPreview, t_Snapshot, t_timerSnapshot and t_record.
            acquire_Preview.Text = oLang.oReadLangFromIni("toolStrip1", "Text_acquire_Preview");
            // The control name ends with an underscore, and that underscore stays in the key,
            // giving Text_acquire_.
            acquire_.Text = oLang.oReadLangFromIni("toolStrip1", "Text_acquire_");
            acquire_capture.Text = oLang.oReadLangFromIni("toolStrip1", "Text_acquire_capture");
            acquire_timecapture.Text = oLang.oReadLangFromIni("toolStrip1", "Text_acquire_timecapture");
            view_record.Text = oLang.oReadLangFromIni("toolStrip1", "Text_view_record");
            view_setupDevice.Text = oLang.oReadLangFromIni("toolStrip1", "Text_view_setupDevice");

            // The menu item and the toolbar button for the same tool get one text. Both are given
            // the same click handler further down, so the two entries stay one action under one
            // name.
            Process_imagefilters.Text = t_imagefilters.Text = oLang.oReadLangFromIni("toolStrip1", "Text_Process_imagefilters");
            // Only the toolbar button gets a tooltip. The menu item Process_imagefilters receives
            // a caption but no ToolTipText here.
            t_imagefilters.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_imagefilters_ToolTipText");
            Process_drawTools.Text =t_drawTools.Text= oLang.oReadLangFromIni("toolStrip1", "Text_Process_drawTools");
            t_drawTools.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_drawTools_ToolTipText");
            process_annotationtools.Text =t_annotationtools.Text= oLang.oReadLangFromIni("toolStrip1", "Text_process_annotationtools");
            t_annotationtools.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_annotationtools_ToolTipText");
            process_eraser.Text =t_eraser.Text= oLang.oReadLangFromIni("toolStrip1", "Text_process_eraser");
            t_eraser.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_eraser_ToolTipText");

            // Measure menu captions. m_corss is also the source of the CrossRulesform title
            // further down, so this text becomes that window's title too.
            m_calibration.Text = oLang.oReadLangFromIni("toolStrip1", "Text_m_calibration");
            m_scale.Text = oLang.oReadLangFromIni("toolStrip1", "Text_m_scale");
            m_corss.Text = oLang.oReadLangFromIni("toolStrip1", "Text_m_corss");
            m_mesaure.Text = oLang.oReadLangFromIni("toolStrip1", "Text_m_mesaure");
            // Same section and key as the title of m_meaureSettingform below, so the menu entry
            // and the window title match.
            m_mesaureSetting.Text = oLang.oReadLangFromIni("m_measureSettingForm", "Text_m_measureSettingForm");

            // btWord and btExcel handlers also serve t_SaveWord and t_SaveExcel, so the report
            // menu and the toolbar run the same export code under different captions.
            btWord.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btWord");
            btExcel.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btExcel");

            // Each disp_ menu entry and the toolbar with the same number share one caption.
            disp_myToolStrip1.Text = myToolStrip1.Text = oLang.oReadLangFromIni("toolStrip1", "Text_disp_myToolStrip1");
            disp_myToolStrip2.Text = myToolStrip2.Text = oLang.oReadLangFromIni("toolStrip1", "Text_disp_myToolStrip2");
            disp_myToolStrip3.Text = myToolStrip3.Text = oLang.oReadLangFromIni("toolStrip1", "Text_disp_myToolStrip3");
            disp_myToolStrip4.Text = myToolStrip4.Text = oLang.oReadLangFromIni("toolStrip1", "Text_disp_myToolStrip4");
            disp_myToolStrip5.Text = myToolStrip5.Text = oLang.oReadLangFromIni("toolStrip1", "Text_disp_myToolStrip5");
            disp_myToolStrip6.Text = myToolStrip6.Text = oLang.oReadLangFromIni("toolStrip1", "Text_disp_myToolStrip6");
            // Unlike the numbered disp_ entries, disp_lifttools and disp_righttools set only their
            // own caption; no toolbar text is assigned with them.
            disp_lifttools.Text = oLang.oReadLangFromIni("toolStrip1", "Text_disp_lifttools");
            disp_righttools.Text = oLang.oReadLangFromIni("toolStrip1", "Text_disp_righttools");

            // Language menu captions. Each language entry gets its own click handler near the end
            // of this method.
            M_Language.Text = oLang.oReadLangFromIni("toolStrip1", "Text_M_Language");
            M_China.Text = oLang.oReadLangFromIni("toolStrip1", "Text_M_China");
            M_Engish.Text = oLang.oReadLangFromIni("toolStrip1", "Text_M_Engish");
            M_PuTaoYa.Text = oLang.oReadLangFromIni("toolStrip1", "Text_M_PuTaoYa");
            // This one is read from the MainForm section, not toolStrip1, so its translation lives
            // under MainForm in the language file.
            M_French.Text = oLang.oReadLangFromIni("MainForm", "Text_tsmnFrench");
            M_PicthurePath.Text = oLang.oReadLangFromIni("toolStrip1", "Text_M_PicthurePath");

            // Each t_ toolbar button reads two keys, Text_<name> for its caption and
            // Text_<name>_ToolTipText for its hover text. For example, t_Open reads Text_t_Open
            // and Text_t_Open_ToolTipText.
            t_Open.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_Open");
            t_Open.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_Open_ToolTipText");
            t_Save.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_Save");
            t_Save.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_Save_ToolTipText");
            t_SaveExcel.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_SaveExcel");
            t_SaveExcel.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_SaveExcel_ToolTipText");
            t_SaveWord.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_SaveWord");
            t_SaveWord.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_SaveWord_ToolTipText");
            t_DelectImage.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_DelectImage");
            t_DelectImage.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_DelectImage_ToolTipText");

            // Capture buttons. They are wired to the acquire menu handlers later, so the caption
            // set here names the same action as the matching menu entry.
            t_Preview.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_Preview");
            t_Preview.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_Preview_ToolTipText");
            t_StopPreview.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_StopPreview");
            t_StopPreview.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_StopPreview_ToolTipText");
            t_Snapshot.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_Snapshot");
            t_Snapshot.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_Snapshot_ToolTipText");
            t_timerSnapshot.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_timerSnapshot");
            t_timerSnapshot.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_timerSnapshot_ToolTipText");
            t_record.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_record");
            t_record.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_record_ToolTipText");

            // The mm_ entries borrow keys from the InsertFontPic and measureset sections, so each
            // reads like the panel label it corresponds to. mm_fontSetting takes a key that begins
            // ToolTipText_ and shows it as its caption.
            mm_fontSetting.Text = oLang.oReadLangFromIni("InsertFontPic", "ToolTipText_btSetFontSize");
            mm_lineWidth.Text = oLang.oReadLangFromIni("measureset", "Text_lbteLineWidth");
            mm_lineColor.Text = oLang.oReadLangFromIni("measureset", "Text_lbbtColorPick");
            mm_LinePirlt.Text = oLang.oReadLangFromIni("measureset", "Text_lbteLineParent");
            // cmbLineType is the only control here tested for null. While it is null, its text is
            // simply skipped.
            if (cmbLineType != null) cmbLineType.Text = oLang.oReadLangFromIni("measureset", "Text_lblinetype");

            // View toolbar buttons. The tooltip keys let each button carry a longer hint than its
            // caption.
            t_zoomin.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_zoomin");
            t_zoomin.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_zoomin_ToolTipText");
            t_zoomout.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_zoomout");
            t_zoomout.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_zoomout_ToolTipText");
            t_widthscreen.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_widthscreen");
            t_widthscreen.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_widthscreen_ToolTipText");
            t_ActualSize.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_ActualSize");
            t_ActualSize.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_ActualSize_ToolTipText");
            t_AdaptSize.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_AdaptSize");
            t_AdaptSize.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_AdaptSize_ToolTipText");
            t_fullscreen.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_fullscreen");
            t_fullscreen.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_fullscreen_ToolTipText");
            t_leftRota.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_leftRota");
            t_leftRota.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_leftRota_ToolTipText");
            t_rightRota.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_rightRota");
            t_rightRota.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_rightRota_ToolTipText");
            t_filp.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_filp");
            t_filp.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_filp_ToolTipText");
            t_mirror.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_mirror");
            t_mirror.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_mirror_ToolTipText");
            // Undo and redo buttons are later wired to _edit_undo_Click and _edit_redo_Click, the
            // same handlers as the Edit menu entries.
            t_undo.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_undo");
            t_undo.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_undo_ToolTipText");
            t_redo.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_redo");
            t_redo.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_redo_ToolTipText");
            t_selcet.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_selcet");
            t_selcet.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_selcet_ToolTipText");
            t_draw.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_draw");
            t_draw.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_draw_ToolTipText");
            // t_top and t_booton are later wired to the bring-forward and send-backward handlers
            // of the Edit menu.
            t_top.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_top");
            t_top.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_top_ToolTipText");
            t_booton.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_booton");
            t_booton.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_booton_ToolTipText");
            // Uses the _edit_delete key, so this button reads the same as the _edit_delete menu
            // entry. Only its tooltip has a key of its own.
            t_deltelOdjte.Text = oLang.oReadLangFromIni("toolStrip1", "Text__edit_delete");
            t_deltelOdjte.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_deltelOdjte_ToolTipText");
            t_copy.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_copy");
            t_copy.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_copy_ToolTipText");
            t_pase.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_pase");
            t_pase.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_pase_ToolTipText");
            t_cut.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_cut");
            t_cut.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_cut_ToolTipText");
            // Screen layout buttons. Unlike most toolbar buttons, these three later get handlers
            // of their own rather than menu handlers.
            t_oneScreen.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_oneScreen");
            t_oneScreen.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_oneScreen_ToolTipText");
            t_twoScreen.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_twoScreen");
            t_twoScreen.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_twoScreen_ToolTipText");
            t_fourScreen.Text = oLang.oReadLangFromIni("toolStrip1", "Text_t_fourScreen");
            t_fourScreen.ToolTipText = oLang.oReadLangFromIni("toolStrip1", "Text_t_fourScreen_ToolTipText");

            // Lower toolbar buttons, read from the same toolStrip1 section as the menu bar.
            this.btWorkingMode.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btWorkingMode");
            this.btCameraSetting.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btCameraSetting");
            this.btm_tools.Text = oLang.oReadLangFromIni("toolStrip1", "Text_btm_tools");

            // The key Text_lbGamma differs in case from the control name lbGAMMA, so the key
            // cannot be derived from the control name here.
            lbGAMMA.Text = oLang.oReadLangFromIni("videoParam", "Text_lbGamma");
            lbBLCLEVEL.Text = oLang.oReadLangFromIni("videoParam", "Text_lbBLCLEVEL");
            // Copied from the videoParam panel's label instead of read from the language file. It
            // changes language only if that label has already been updated.
            lbSHARPNESS.Text = this.videoParam.lbteSharpeness.Text;

            // A tool window is retitled only when the field holds one that is not disposed. A form
            // that has been shown and then closed is disposed, and setting its properties would
            // throw ObjectDisposedException. The title is copied from the menu item set above, so
            // these blocks must stay after the menu texts.
            if (this.annotationtoolsform != null)
                if (!this.annotationtoolsform.IsDisposed)
            {
                // The window title follows the menu entry that opens it, so the menu and the
                // window read the same.
                this.annotationtoolsform.Text = process_annotationtools.Text;
                // Refresh repaints the window at once, so the new title shows without waiting for
                // the next paint.
                this.annotationtoolsform.Refresh();
            }

            if (this.CrossRulesform != null)
                if (!this.CrossRulesform.IsDisposed)
                {
                    // The cross-rule window takes its title from the m_corss menu entry.
                    this.CrossRulesform.Text = m_corss.Text;
                    this.CrossRulesform.Refresh();
                }
            
            if (this.drawToolform != null)
                if (!this.drawToolform.IsDisposed)
            {
                // The draw tool window takes its title from Process_drawTools, which shares its
                // caption with t_drawTools.
                this.drawToolform.Text = Process_drawTools.Text;
                this.drawToolform.Refresh();
            }

            if (this.eraserform != null)
                if (!this.eraserform.IsDisposed)
            {
                // The eraser window takes its title from process_eraser, which shares its caption
                // with t_eraser.
                this.eraserform.Text = process_eraser.Text;
                this.eraserform.Refresh();
            }

            if (this.Imagefiltersform != null)
                if (!this.Imagefiltersform.IsDisposed)
            {
                // The image filter window takes its title from Process_imagefilters.
                this.Imagefiltersform.Text = Process_imagefilters.Text;
                this.Imagefiltersform.Refresh();
            }

            // Every label and button in the calibration window gets the font explicitly as well as
            // its text, so controls with their own Font also change.
            if (this.cf != null)
                if (!this.cf.IsDisposed)
                {
                    // The calibration window's own Font is set first. Its children that have no
                    // font of their own follow it, and the explicit assignments below cover the
                    // rest.
                    this.cf.Font = frame.CurFont;

                    // Unlike the tool windows above, this title is read from the language file,
                    // from the CalibrationForm section and key Text_measureFormtext, not copied
                    // from a menu item.
                    this.cf.Text = oLang.oReadLangFromIni("CalibrationForm", "Text_measureFormtext");

                    // The grid gets the font on its own, since it is addressed through cf.dataGV
                    // rather than through a loop over the window's controls.
                    this.cf.dataGV.Font = frame.CurFont;

                    // Columns are addressed by position 0..6, so dataGV needs at least seven
                    // columns; with fewer, the index throws. Column 6 and lbXiaoShuDian read the
                    // same key, so they always show the same text.
                    this.cf.dataGV.Columns[0].Text = oLang.oReadLangFromIni("CalibrationForm", "Text_col_No");
                    this.cf.dataGV.Columns[1].Text = oLang.oReadLangFromIni("CalibrationForm", "Text_col_Name");
                    this.cf.dataGV.Columns[2].Text = oLang.oReadLangFromIni("CalibrationForm", "Text_col_scr_length");
                    this.cf.dataGV.Columns[3].Text = oLang.oReadLangFromIni("CalibrationForm", "Text_col_dst_length");
                    this.cf.dataGV.Columns[4].Text = oLang.oReadLangFromIni("CalibrationForm", "Text_col_unit");
                    // Index 5 reads the key Text_Column6, so for this column the key number is the
                    // index plus one.
                    this.cf.dataGV.Columns[5].Text = oLang.oReadLangFromIni("CalibrationForm", "Text_Column6");
                    this.cf.dataGV.Columns[6].Text = oLang.oReadLangFromIni("CalibrationForm", "Text_xiaoshudian");
                    this.cf.lbXiaoShuDian.Text = oLang.oReadLangFromIni("CalibrationForm", "Text_xiaoshudian");

                    // The four labels each take the font and then their text from
                    // Text_label1..Text_label4.
                    this.cf.Label1.Font = frame.CurFont;
                    this.cf.Label1.Text = oLang.oReadLangFromIni("CalibrationForm", "Text_label1");
                    this.cf.Label2.Font = frame.CurFont;
                    this.cf.Label2.Text = oLang.oReadLangFromIni("CalibrationForm", "Text_label2");
                    this.cf.label3.Font = frame.CurFont;
                    this.cf.Label3.Text = oLang.oReadLangFromIni("CalibrationForm", "Text_label3");
                    this.cf.label4.Font = frame.CurFont;
                    this.cf.Label4.Text = oLang.oReadLangFromIni("CalibrationForm", "Text_label4");

                    // Group box and buttons of the calibration window. Each one gets the font and
                    // then its text from a key named after it in lower case.
                    this.cf.GroupBoxEx4.Font = frame.CurFont;
                    this.cf.GroupBoxEx4.Text = oLang.oReadLangFromIni("CalibrationForm", "Text_groupBoxEx4");
                    this.cf.BtcfAdd.Font = frame.CurFont;
                    this.cf.BtcfAdd.Text = oLang.oReadLangFromIni("CalibrationForm", "Text_btcfAdd");
                    this.cf.btcfEdit.Font = frame.CurFont;
                    this.cf.btcfEdit.Text = oLang.oReadLangFromIni("CalibrationForm", "Text_btcfEdit");
                    this.cf.Btcfdel.Font = frame.CurFont;
                    this.cf.Btcfdel.Text = oLang.oReadLangFromIni("CalibrationForm", "Text_btcfdel");
                    this.cf.BtOk.Font = frame.CurFont;
                    this.cf.BtOk.Text = oLang.oReadLangFromIni("CalibrationForm", "Text_btOK");
                    this.cf.BtCancel.Font = frame.CurFont;
                    this.cf.BtCancel.Text = oLang.oReadLangFromIni("CalibrationForm", "Text_btCancel");
                    // One Refresh after every change, so the window repaints once with all its new
                    // texts and fonts.
                    this.cf.Refresh();
            }

            if (this.SetScaleform != null)
                if (!this.SetScaleform.IsDisposed)
                {
                    // SetScaleform texts come from the SetScaleForm section. Unlike the
                    // calibration window, no font is assigned here.
                    this.SetScaleform.lbLength.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_lblength");
                    this.SetScaleform.lbWidth.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_lbWidth");
                    // One key serves both colour labels, so they always read the same.
                    this.SetScaleform.lbbackdropColor.Text = this.SetScaleform.lbColor.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_lbColor");
                    this.SetScaleform.lbScaleUnit.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_lbScaleUnit");
                    this.SetScaleform.ckbackdrop.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_ckbackdrop");
                    // OK and Cancel read keys from SetScaleForm, not from the other windows'
                    // sections, so each window's buttons can be translated separately.
                    this.SetScaleform.btOK.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_btOK");
                    this.SetScaleform.btCancel.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_btCancel");
                    // The title is read from the language file here rather than copied from the
                    // m_scale menu entry.
                    this.SetScaleform.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_SetScaleForm");

                    // btRedo takes the caption of objectTool.Bt1, so it follows whatever that
                    // button shows when this runs.
                    this.SetScaleform.btRedo.Text = this.objectTool.Bt1.Text;
                    // Repaints the window once after all of its texts are set.
                    this.SetScaleform.Refresh();
                }

            if (this.m_meaureSettingform != null) 
                if (!this.m_meaureSettingform.IsDisposed)
                {
                    this.m_meaureSettingform.Text = oLang.oReadLangFromIni("m_measureSettingForm", "Text_m_measureSettingForm");
                    // The four CalcStyle_ options each read Text_ plus their own control name from
                    // the m_measureSettingForm section.
                    this.m_meaureSettingform.CalcStyle_ShowDate.Text = oLang.oReadLangFromIni("m_measureSettingForm", "Text_CalcStyle_ShowDate");
                    this.m_meaureSettingform.CalcStyle_ShowLegWire.Text = oLang.oReadLangFromIni("m_measureSettingForm", "Text_CalcStyle_ShowLegWire");
                    this.m_meaureSettingform.CalcStyle_ShowName.Text = oLang.oReadLangFromIni("m_measureSettingForm", "Text_CalcStyle_ShowName");
                    this.m_meaureSettingform.CalcStyle_ShowUnit.Text = oLang.oReadLangFromIni("m_measureSettingForm", "Text_CalcStyle_ShowUnit");

                    // This window's OK and Cancel keys sit in its own section, apart from the
                    // SetScaleForm and CalibrationForm button keys.
                    this.m_meaureSettingform.btOK.Text = oLang.oReadLangFromIni("m_measureSettingForm", "Text_btOK");
                    this.m_meaureSettingform.btCancel.Text = oLang.oReadLangFromIni("m_measureSettingForm", "Text_btCancel");
                    // Repaints the settings window once after its title and options change.
                    this.m_meaureSettingform.Refresh();
                }

            // Each handler is removed before it is added. In .NET, removing a delegate that is not
            // attached does nothing, so the first call is harmless. On later calls this keeps
            // every event at exactly one copy of its handler. A plain += here would make one click
            // run the action once for every earlier call of this method. Every subscription below
            // uses the same pair and should keep it.
            Menu1OpenFile.Click -= Menu1OpenFile_Click;
            // File menu handlers, wired with the remove-then-add pair. Several of them also serve
            // toolbar buttons wired further down.
            Menu1OpenFile.Click += Menu1OpenFile_Click;
            btFileMenu1SavePicture.Click -= btFileMenu1SavePicture_Click;
            btFileMenu1SavePicture.Click += btFileMenu1SavePicture_Click;
            btFileMenu1SaveAs.Click -= btFileMenu1SaveAs_Click;
            btFileMenu1SaveAs.Click += btFileMenu1SaveAs_Click;
            btFileMenu1PDF.Click -= btFileMenu1PDF_Click;
            btFileMenu1PDF.Click += btFileMenu1PDF_Click;
            // Video parameter import and export entries. Each has its own handler.
            btInputVideoParam.Click -= btInputVideoParam_Click;
            btInputVideoParam.Click += btInputVideoParam_Click;
            btoutputVideoParam.Click -= btoutputVideoParam_Click;
            btoutputVideoParam.Click += btoutputVideoParam_Click;
            btExit.Click -= btExit_Click;
            btExit.Click += btExit_Click;

            // Edit menu handlers. t_undo, t_redo, t_selcet, t_draw, t_top, t_booton,
            // t_deltelOdjte, t_copy, t_pase and t_cut later reuse these.
            _edit_select.Click -= _edit_select_Click;
            _edit_select.Click += _edit_select_Click;
            _edit_drag.Click -= _edit_drag_Click;
            _edit_drag.Click += _edit_drag_Click;
            _edit_undo.Click -= _edit_undo_Click;
            _edit_undo.Click += _edit_undo_Click;
            _edit_redo.Click -= _edit_redo_Click;
            _edit_redo.Click += _edit_redo_Click;
            _edit_bringforward.Click -= _edit_bringforward_Click;
            _edit_bringforward.Click += _edit_bringforward_Click;
            _edit_sendbackword.Click -= _edit_sendbackword_Click;
            _edit_sendbackword.Click += _edit_sendbackword_Click;
            _edit_copy.Click -= _edit_copy_Click;
            _edit_copy.Click += _edit_copy_Click;
            _edit_crop.Click -= _edit_crop_Click;
            _edit_crop.Click += _edit_crop_Click;
            _edit_paste.Click -= _edit_paste_Click;
            _edit_paste.Click += _edit_paste_Click;
            _edit_delete.Click -= _edit_delete_Click;
            _edit_delete.Click += _edit_delete_Click;

            // View menu handlers. The zoom, rotate, mirror and flip handlers also serve toolbar
            // buttons wired below.
            view_zoomin.Click -= view_zoomin_Click;
            view_zoomin.Click += view_zoomin_Click;
            view_zoomout.Click -= view_zoomout_Click;
            view_zoomout.Click += view_zoomout_Click;
            view_zoom100.Click -= view_zoom100_Click;
            view_zoom100.Click += view_zoom100_Click;
            view_zoomfit.Click -= view_zoomfit_Click;
            view_zoomfit.Click += view_zoomfit_Click;
            view_aptertoscreen.Click -= view_aptertoscreen_Click;
            view_aptertoscreen.Click += view_aptertoscreen_Click;
            view_fullscreen.Click -= view_fullscreen_Click;
            view_fullscreen.Click += view_fullscreen_Click;
            view_counterclockwise.Click -= view_counterclockwise_Click;
            view_counterclockwise.Click += view_counterclockwise_Click;
            view_clockwise.Click -= view_clockwise_Click;
            view_clockwise.Click += view_clockwise_Click;
            view_mirror.Click -= view_mirror_Click;
            view_mirror.Click += view_mirror_Click;
            view_filp.Click -= view_filp_Click;
            view_filp.Click += view_filp_Click;

            // The acquire_ entry's handler is named acquire_Click, without the trailing underscore
            // of the control name.
            acquire_Preview.Click -= acquire_Preview_Click;
            acquire_Preview.Click += acquire_Preview_Click;
            acquire_.Click -= acquire_Click;
            acquire_.Click += acquire_Click;
            acquire_capture.Click -= acquire_capture_Click;
            acquire_capture.Click += acquire_capture_Click;
            acquire_timecapture.Click -= acquire_timecapture_Click;
            acquire_timecapture.Click += acquire_timecapture_Click;
            view_record.Click -= view_record_Click;
            view_record.Click += view_record_Click;
            view_setupDevice.Click -= view_setupDevice_Click;
            view_setupDevice.Click += view_setupDevice_Click;

            // Each menu item and its toolbar button are wired to one handler, the menu item first.
            // The toolbar side is removed and re-added with that same handler, so a second call
            // still leaves one copy on each.
            Process_imagefilters.Click -= Process_imagefilters_Click;
            Process_imagefilters.Click += Process_imagefilters_Click;
            t_imagefilters.Click -= Process_imagefilters_Click;
            t_imagefilters.Click += Process_imagefilters_Click;
            Process_drawTools.Click -= Process_drawTools_Click;
            Process_drawTools.Click += Process_drawTools_Click;
            t_drawTools.Click -= Process_drawTools_Click;
            t_drawTools.Click += Process_drawTools_Click;
            process_annotationtools.Click -= process_annotationtools_Click;
            process_annotationtools.Click += process_annotationtools_Click;
            t_annotationtools.Click -= process_annotationtools_Click;
            t_annotationtools.Click += process_annotationtools_Click;
            process_eraser.Click -= process_eraser_Click;
            process_eraser.Click += process_eraser_Click;
            t_eraser.Click -= process_eraser_Click;
            t_eraser.Click += process_eraser_Click;

            // Measure menu handlers. m_mesaureSetting has no Click subscription here.
            m_calibration.Click -= m_calibration_Click;
            m_calibration.Click += m_calibration_Click;
            m_scale.Click -= m_scale_Click;
            m_scale.Click += m_scale_Click;
            m_corss.Click -= m_corss_Click;
            m_corss.Click += m_corss_Click;
            m_mesaure.Click -= m_mesaure_Click;
            m_mesaure.Click += m_mesaure_Click;

            // Export handlers. t_SaveWord and t_SaveExcel reuse these below.
            btWord.Click -= btWord_Click;
            btWord.Click += btWord_Click;
            btExcel.Click -= btExcel_Click;
            btExcel.Click += btExcel_Click;

            // These toolbar buttons reuse the menu handlers, so a button and its menu entry always
            // do the same thing. Changing one of these handlers changes both entries.
            t_Open.Click -= Menu1OpenFile_Click;
            t_Open.Click += Menu1OpenFile_Click;
            t_Save.Click -= btFileMenu1SavePicture_Click;
            t_Save.Click += btFileMenu1SavePicture_Click;
            t_SaveExcel.Click -= btExcel_Click;
            t_SaveExcel.Click += btExcel_Click;
            t_SaveWord.Click -= btWord_Click;
            t_SaveWord.Click += btWord_Click;
            // t_DelectImage has a handler of its own, unlike the buttons around it, which reuse
            // menu handlers.
            t_DelectImage.Click -= t_DelectImage_Click;
            t_DelectImage.Click += t_DelectImage_Click;

            // The preview button runs the same handler as the acquire_Preview menu entry.
            t_Preview.Click -= acquire_Preview_Click;
            t_Preview.Click += acquire_Preview_Click;
            // The stop-preview button runs acquire_Click, the handler of the acquire_ menu entry.
            t_StopPreview.Click -= acquire_Click;
            t_StopPreview.Click += acquire_Click;
            t_Snapshot.Click -= acquire_capture_Click;
            t_Snapshot.Click += acquire_capture_Click;
            t_timerSnapshot.Click -= acquire_timecapture_Click;
            t_timerSnapshot.Click += acquire_timecapture_Click;
            t_record.Click -= view_record_Click;
            t_record.Click += view_record_Click;

            // Rotate buttons map left to counterclockwise and right to clockwise.
            t_leftRota.Click -= view_counterclockwise_Click;
            t_leftRota.Click += view_counterclockwise_Click;
            t_rightRota.Click -= view_clockwise_Click;
            t_rightRota.Click += view_clockwise_Click;
            t_mirror.Click -= view_mirror_Click;
            t_mirror.Click += view_mirror_Click;
            t_filp.Click -= view_filp_Click;
            t_filp.Click += view_filp_Click;
            t_undo.Click -= _edit_undo_Click;
            t_undo.Click += _edit_undo_Click;
            t_redo.Click -= _edit_redo_Click;
            t_redo.Click += _edit_redo_Click;
            t_selcet.Click -= _edit_select_Click;
            t_selcet.Click += _edit_select_Click;
            // t_draw runs _edit_drag_Click, the handler of the drag entry in the edit menu.
            t_draw.Click -= _edit_drag_Click;
            t_draw.Click += _edit_drag_Click;
            // t_top runs the bring-forward handler and t_booton runs the send-backward handler.
            t_top.Click -= _edit_bringforward_Click;
            t_top.Click += _edit_bringforward_Click;
            t_booton.Click -= _edit_sendbackword_Click;
            t_booton.Click += _edit_sendbackword_Click;
            t_deltelOdjte.Click -= _edit_delete_Click;
            t_deltelOdjte.Click += _edit_delete_Click;
            t_copy.Click -= _edit_copy_Click;
            t_copy.Click += _edit_copy_Click;
            t_pase.Click -= _edit_paste_Click;
            t_pase.Click += _edit_paste_Click;
            // t_cut runs _edit_crop_Click.
            t_cut.Click -= _edit_crop_Click;
            t_cut.Click += _edit_crop_Click;
            t_zoomin.Click -= view_zoomin_Click;
            t_zoomin.Click += view_zoomin_Click;
            t_zoomout.Click -= view_zoomout_Click;
            t_zoomout.Click += view_zoomout_Click;
            // t_ActualSize runs view_zoom100_Click, the 100 percent zoom entry of the View menu.
            t_ActualSize.Click -= view_zoom100_Click;
            t_ActualSize.Click += view_zoom100_Click;
            // t_AdaptSize runs view_aptertoscreen_Click, not view_zoomfit_Click.
            t_AdaptSize.Click -= view_aptertoscreen_Click;
            t_AdaptSize.Click += view_aptertoscreen_Click;
            t_fullscreen.Click -= view_fullscreen_Click;
            t_fullscreen.Click += view_fullscreen_Click;
            // Split-screen layout buttons. Each has a handler of its own.
            t_oneScreen.Click -= t_oneScreen_Click;
            t_oneScreen.Click += t_oneScreen_Click;
            t_twoScreen.Click -= t_twoScreen_Click;
            t_twoScreen.Click += t_twoScreen_Click;
            t_fourScreen.Click -= t_fourScreen_Click;
            t_fourScreen.Click += t_fourScreen_Click;

            // Each language entry is wired to a handler of its own; the handler names begin with
            // tsmn, apart from M_PuTaoYa_Click.
            M_China.Click -= tsmnChinesePRC_Click;
            M_China.Click += tsmnChinesePRC_Click;
            M_Engish.Click -= tsmnEgnlish_Click;
            M_Engish.Click += tsmnEgnlish_Click;
            M_French.Click -= tsmnFrench_Click;
            M_French.Click += tsmnFrench_Click;
            M_ChineseTai.Click -= tsmnChineseTai_Click;
            M_ChineseTai.Click += tsmnChineseTai_Click;
            M_PuTaoYa.Click -= M_PuTaoYa_Click;
            M_PuTaoYa.Click += M_PuTaoYa_Click;
            // The picture-path entry in the setup menu.
            M_PicthurePath.Click -= M_PicthurePath_Click;
            M_PicthurePath.Click += M_PicthurePath_Click;
            // btAbort has both drop-down items and a Click handler. A click on the item itself
            // runs tsmnAbout_Click.
            btAbort.Click -= tsmnAbout_Click;
            btAbort.Click += tsmnAbout_Click;

            // Panel selection changes are routed through SelectedIndexChanged. As with the clicks,
            // each handler is removed before it is added, so this stays at one subscription per
            // panel.
            docVideoTool.SelectedIndexChanged -= DocVideoTool_SelectedIndexChanged;
            docVideoTool.SelectedIndexChanged += DocVideoTool_SelectedIndexChanged;
            DocdrawTool.SelectedIndexChanged -= DocDrawTool_SelectedIndexChanged;
            DocdrawTool.SelectedIndexChanged += DocDrawTool_SelectedIndexChanged;
            DocmarkingTools.SelectedIndexChanged -= DocMarkingTools_SelectedIndexChanged;
            DocmarkingTools.SelectedIndexChanged += DocMarkingTools_SelectedIndexChanged;
            Docmeasure.SelectedIndexChanged -= DocMeasure_SelectedIndexChanged;
            Docmeasure.SelectedIndexChanged += DocMeasure_SelectedIndexChanged;
            // The measure panel's selection change, wired like the other panels above.
            measure.SelectedIndexChanged -= measure_SelectedIndexChanged;
            measure.SelectedIndexChanged += measure_SelectedIndexChanged;

            // The measureset panel has handlers separate from the Docmeasureset panel further
            // down, so changing one does not affect the other.
            measureset.TeLineWidth.TrackValueChaned -= measureTeLineWidth_ValueChaned;
            // measureset's two sliders and line-type box. Unlike Docdrawset and Docmeasureset
            // below, no range is set on these sliders here.
            measureset.TeLineWidth.TrackValueChaned += measureTeLineWidth_ValueChaned;
            measureset.TeLineParent.TrackValueChaned -= measuresetTeLineParent_ValueChaned;
            measureset.TeLineParent.TrackValueChaned += measuresetTeLineParent_ValueChaned;
            measureset.CblineType.SelectedIndexChanged -= measureCblineType_SelectedIndexChanged;
            measureset.CblineType.SelectedIndexChanged += measureCblineType_SelectedIndexChanged;
            // measureset uses Btuplayer_Click and Btdownlayer_Click for its layer buttons.
            measureset.Btuplayer.Click -= Btuplayer_Click;
            measureset.Btuplayer.Click += Btuplayer_Click;
            measureset.Btdownlayer.Click -= Btdownlayer_Click;
            measureset.Btdownlayer.Click += Btdownlayer_Click;
            // Colour picker change on the measureset panel.
            measureset.ccColor.SelectedColorIndexChanged -= measuresetccColor_SelectedColorIndexChanged;
            measureset.ccColor.SelectedColorIndexChanged += measuresetccColor_SelectedColorIndexChanged;
            // cbMeasureUnit and DoccbMeasureUnit are separate combo boxes with separate handlers.
            cbMeasureUnit.SelectedIndexChanged -= measurecbMeasureUnit_SelectedIndexChanged;
            cbMeasureUnit.SelectedIndexChanged += measurecbMeasureUnit_SelectedIndexChanged;

            // Special-effects panel selection. The thirteen button captions copied into labels
            // above belong to this panel.
            DocspecialEffects.SelectedIndexChanged -= DocSpecialEffects_SelectedIndexChanged;
            DocspecialEffects.SelectedIndexChanged += DocSpecialEffects_SelectedIndexChanged;
            // Colour curve slider and text colour check box on the video adjustment panel.
            DocvideoAdj.TzColorCurves.TrackValueChaned -= DoctzPicColorCurves_ValueChaned;
            DocvideoAdj.TzColorCurves.TrackValueChaned += DoctzPicColorCurves_ValueChaned;
            DocvideoAdj.CktextCorler.CheckedChanged -= CkDoctextCorler_CheckedChanged;
            DocvideoAdj.CktextCorler.CheckedChanged += CkDoctextCorler_CheckedChanged;
            // DocBtClip_Click also serves DocinsertFontPic.BtClip below, so both buttons run one
            // action.
            clipSizeAdj.BtClip.Click -= DocBtClip_Click;
            clipSizeAdj.BtClip.Click += DocBtClip_Click;
            // Image size button on clipSizeAdj, separate from the shared clip handler above.
            clipSizeAdj.BtImageSizeSet.Click -= DocBtImageSizeSet_Click;
            clipSizeAdj.BtImageSizeSet.Click += DocBtImageSizeSet_Click;
            // Toolbar panel and eraser panel selection changes.
            Doctoolsbar.SelectedIndexChanged -= DocToolsbar_SelectedIndexChanged;
            Doctoolsbar.SelectedIndexChanged += DocToolsbar_SelectedIndexChanged;
            DoctoolEarse.SelectedIndexChanged -= DoctoolEarse_SelectedIndexChanged;
            DoctoolEarse.SelectedIndexChanged += DoctoolEarse_SelectedIndexChanged;
            // The handler name drops the trailing 1 of the control name DocCkRemoveBackground1.
            DocCkRemoveBackground1.Click -= DocCkRemoveBackground_Click;
            DocCkRemoveBackground1.Click += DocCkRemoveBackground_Click;

            // Handlers for the insert-text-and-picture panel. Each button has its own handler,
            // except BtClip, which shares DocBtClip_Click with clipSizeAdj.BtClip.
            DocinsertFontPic.BtInsertFont.Click -= DocBtInsertFont_Click;
            DocinsertFontPic.BtInsertFont.Click += DocBtInsertFont_Click;
            DocinsertFontPic.BtInsertPic.Click -= DocBtInsertPic_Click;
            DocinsertFontPic.BtInsertPic.Click += DocBtInsertPic_Click;
            DocinsertFontPic.BtSetFontSize.Click -= DocBtSetFontSize_Click;
            DocinsertFontPic.BtSetFontSize.Click += DocBtSetFontSize_Click;
            // BtSetFontSize also reacts to MouseEnter, not only to Click, and that subscription
            // uses the same remove-then-add pair.
            DocinsertFontPic.BtSetFontSize.MouseEnter -= DocinsertFontPic_BtSetFontSize_MouseEnter;
            DocinsertFontPic.BtSetFontSize.MouseEnter += DocinsertFontPic_BtSetFontSize_MouseEnter;
            DocinsertFontPic.BtClip.Click -= DocBtClip_Click;
            DocinsertFontPic.BtClip.Click += DocBtClip_Click;
            DocinsertFontPic.BtToClipBoard.Click -= DocBtToClipBoard_Click;
            DocinsertFontPic.BtToClipBoard.Click += DocBtToClipBoard_Click;
            // The four screenshot buttons each run a handler of their own, numbered 1 to 4 like
            // the buttons.
            DocinsertFontPic.BtScreenShots1.Click -= DocBtScreenShots1_Click;
            DocinsertFontPic.BtScreenShots1.Click += DocBtScreenShots1_Click;
            DocinsertFontPic.BtScreenShots2.Click -= DocBtScreenShots2_Click;
            DocinsertFontPic.BtScreenShots2.Click += DocBtScreenShots2_Click;
            DocinsertFontPic.BtScreenShots3.Click -= DocBtScreenShots3_Click;
            DocinsertFontPic.BtScreenShots3.Click += DocBtScreenShots3_Click;
            DocinsertFontPic.BtScreenShots4.Click -= DocBtScreenShots4_Click;
            DocinsertFontPic.BtScreenShots4.Click += DocBtScreenShots4_Click;
            // A colour index change in FontColorset runs DocFontColorSet_ColorChanged.
            DocinsertFontPic.FontColorset.SelectedColorIndexChanged -= DocFontColorSet_ColorChanged;
            DocinsertFontPic.FontColorset.SelectedColorIndexChanged += DocFontColorSet_ColorChanged;
            DocinsertFontPic.CkCapHide.CheckedChanged -= DocinsertFontPic_CkCapHide_CheckedChanged;
            DocinsertFontPic.CkCapHide.CheckedChanged += DocinsertFontPic_CkCapHide_CheckedChanged;
            // The handler is DocBtInsterTable_Click, spelled differently from the button
            // BtInsertTable.
            DocinsertFontPic.BtInsertTable.Click -= DocBtInsterTable_Click;
            DocinsertFontPic.BtInsertTable.Click += DocBtInsterTable_Click;
            Docfunction.SelectedIndexChanged -= Docfunction_SelectedIndexChanged;
            Docfunction.SelectedIndexChanged += Docfunction_SelectedIndexChanged;

            // The handler is detached while Max and Min change and is attached again afterwards. A
            // value change caused by the new range therefore does not reach
            // DocdrawsetTeLineWidth_ValueChaned. Every call sets the width range to 1..10.
            Docdrawset.TeLineWidth.TrackValueChaned -= DocdrawsetTeLineWidth_ValueChaned;
            Docdrawset.TeLineWidth.Max = 10;
            Docdrawset.TeLineWidth.Min = 1;
            Docdrawset.TeLineWidth.TrackValueChaned += DocdrawsetTeLineWidth_ValueChaned;
            // Writes the current value back through the setter once the 1..10 range and the
            // handler are in place, so any notification the setter raises now reaches the handler.
            Docdrawset.TeLineWidth.Value = Docdrawset.TeLineWidth.Value;
            Docdrawset.TeLineParent.TrackValueChaned -= DocdrawsetTeLineParent_ValueChaned;
            Docdrawset.TeLineParent.Max = 100;
            Docdrawset.TeLineParent.Min = 0;
            Docdrawset.TeLineParent.TrackValueChaned += DocdrawsetTeLineParent_ValueChaned;
            // Every call resets this slider to 0, the lowest value of its 0..100 range, and the
            // handler is already attached when it happens.
            Docdrawset.TeLineParent.Value = 0;
            // Line type and layer buttons of the draw settings panel.
            Docdrawset.CblineType.SelectedIndexChanged -= DocdrawsetCblineType_SelectedIndexChanged;
            Docdrawset.CblineType.SelectedIndexChanged += DocdrawsetCblineType_SelectedIndexChanged;
            // DocBtuplayer_Click and DocBtdownlayer_Click are shared with Docmeasureset. The
            // measureset panel above uses its own Btuplayer_Click and Btdownlayer_Click.
            Docdrawset.Btuplayer.Click -= DocBtuplayer_Click;
            Docdrawset.Btuplayer.Click += DocBtuplayer_Click;
            Docdrawset.Btdownlayer.Click -= DocBtdownlayer_Click;
            Docdrawset.Btdownlayer.Click += DocBtdownlayer_Click;
            // Colour change on the draw settings panel runs its own handler, separate from the
            // measure panels.
            Docdrawset.ccColor.SelectedColorIndexChanged -= DocdrawsetccColor_ColorChanged;
            Docdrawset.ccColor.SelectedColorIndexChanged += DocdrawsetccColor_ColorChanged;

            // Same order as for Docdrawset: detach, set the range, then reattach. The width range
            // is 1..10 and the second slider is 0..100.
            Docmeasureset.TeLineWidth.TrackValueChaned -= DocmeasuresetTeLineWidth_ValueChaned;
            Docmeasureset.TeLineWidth.Max = 10;
            Docmeasureset.TeLineWidth.Min = 1;
            Docmeasureset.TeLineWidth.TrackValueChaned += DocmeasuresetTeLineWidth_ValueChaned;
            // Same write-back through the setter as for Docdrawset, after the range and the
            // handler are in place.
            Docmeasureset.TeLineWidth.Value = Docmeasureset.TeLineWidth.Value;
            // Unlike Docdrawset.TeLineParent, this slider's value is not written after the range
            // is set, so it keeps the value it already holds.
            Docmeasureset.TeLineParent.TrackValueChaned -= DocmeasuresetTeLineParent_ValueChaned;
            Docmeasureset.TeLineParent.Max = 100;
            Docmeasureset.TeLineParent.Min = 0;
            Docmeasureset.TeLineParent.TrackValueChaned += DocmeasuresetTeLineParent_ValueChaned;
            Docmeasureset.CblineType.SelectedIndexChanged -= DocmeasuresetCblineType_SelectedIndexChanged;
            Docmeasureset.CblineType.SelectedIndexChanged += DocmeasuresetCblineType_SelectedIndexChanged;
            Docmeasureset.Btuplayer.Click -= DocBtuplayer_Click;
            Docmeasureset.Btuplayer.Click += DocBtuplayer_Click;
            Docmeasureset.Btdownlayer.Click -= DocBtdownlayer_Click;
            Docmeasureset.Btdownlayer.Click += DocBtdownlayer_Click;
            Docmeasureset.ccColor.SelectedColorIndexChanged -= DocmeasuresetccColor_ColorChanged;
            Docmeasureset.ccColor.SelectedColorIndexChanged += DocmeasuresetccColor_ColorChanged;
            // DoccbMeasureUnit runs its own handler, separate from cbMeasureUnit above.
            DoccbMeasureUnit.SelectedIndexChanged -= DocmeasurecbMeasureUnit_SelectedIndexChanged;
            DoccbMeasureUnit.SelectedIndexChanged += DocmeasurecbMeasureUnit_SelectedIndexChanged;

            // Cross-rule settings panel: the rule button first, then the colour picker.
            DoccrossRulesetting.BtCrossRule.Click -= DocBtCrossRule_Click;
            DoccrossRulesetting.BtCrossRule.Click += DocBtCrossRule_Click;
            DoccrossRulesetting.ccColor.SelectedColorIndexChanged -= DocCrossRulesettingCcColor_SelectedColorIndexChanged;
            DoccrossRulesetting.ccColor.SelectedColorIndexChanged += DocCrossRulesettingCcColor_SelectedColorIndexChanged;
            DoccrossRulesetting.TeCrossRuleParent.TrackValueChaned -= DocTeCrossRuleParent_ValueChaned;
            DoccrossRulesetting.TeCrossRuleParent.Max = 100;
            // The value is set to 0 while the handler is still detached, so this reset is not
            // reported to DocTeCrossRuleParent_ValueChaned. The range ends up as 0..100 once Min
            // is set on the next line.
            DoccrossRulesetting.TeCrossRuleParent.Value = 0;
            DoccrossRulesetting.TeCrossRuleParent.Min = 0;
            DoccrossRulesetting.TeCrossRuleParent.TrackValueChaned += DocTeCrossRuleParent_ValueChaned;
            // Font-size button of the cross-rule panel.
            DoccrossRulesetting.BtSetCrossRuleFontSize.Click -= DocBtSetCrossRuleFontSize_Click;
            DoccrossRulesetting.BtSetCrossRuleFontSize.Click += DocBtSetCrossRuleFontSize_Click;

            // Screen split selection on the lower toolbar.
            DoctheLowerToolbar.SplitDocScreen.SelectedIndexChanged -= SplitDocScreen_SelectedIndexChanged;
            DoctheLowerToolbar.SplitDocScreen.SelectedIndexChanged += SplitDocScreen_SelectedIndexChanged;
            DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.TrackValueChaned -= VideoTeRotate1_ValueChaned;
            // The range is -180..180. It is set while VideoTeRotate1_ValueChaned is detached, so
            // changing the range does not run the rotation handler.
            DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.Max = 180;
            DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.Min = -180;
            DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.TrackValueChaned += VideoTeRotate1_ValueChaned;
            // TeRotate has no range set here, unlike VideoTeRotate1 just above.
            DoctheLowerToolbar.TeRotate.TrackValueChaned -= DocTeRotate_ValueChaned;
            DoctheLowerToolbar.TeRotate.TrackValueChaned += DocTeRotate_ValueChaned;
            // Flip and mirror selections on the lower toolbar, each with its own handler.
            DoctheLowerToolbar.Flip.SelectedIndexChanged -= DocFlit_SelectedIndexChanged;
            DoctheLowerToolbar.Flip.SelectedIndexChanged += DocFlit_SelectedIndexChanged;
            DoctheLowerToolbar.FitMirror.SelectedIndexChanged -= DocFitMirrow_SelectedIndexChanged;
            DoctheLowerToolbar.FitMirror.SelectedIndexChanged += DocFitMirrow_SelectedIndexChanged;
            // Zoom selection and zoom slider on the lower toolbar.
            DoctheLowerToolbar.ZoomControl.SelectedIndexChanged -= DocZoomControl_SelectedIndexChanged;
            DoctheLowerToolbar.ZoomControl.SelectedIndexChanged += DocZoomControl_SelectedIndexChanged;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= DocTezoom_ValueChaned;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += DocTezoom_ValueChaned;
            // tmrZoom's Tick uses the same remove-then-add pair, so each tick runs tmrZoom_Tick
            // once no matter how many times this method has run.
            tmrZoom.Tick -= tmrZoom_Tick;
            tmrZoom.Tick += tmrZoom_Tick;
            // Screen change selection, full-screen button and screen sync button on the lower
            // toolbar.
            DoctheLowerToolbar.ChangeScreen.SelectedIndexChanged -= DocChangeScreen_SelectedIndexChanged;
            DoctheLowerToolbar.ChangeScreen.SelectedIndexChanged += DocChangeScreen_SelectedIndexChanged;
            DoctheLowerToolbar.BtFullsen.Click -= DocbtFullsen_Click;
            DoctheLowerToolbar.BtFullsen.Click += DocbtFullsen_Click;
            DoctheLowerToolbar.BtScreenSyn.Click -= DocbtScreenSyn_Click;
            DoctheLowerToolbar.BtScreenSyn.Click += DocbtScreenSyn_Click;

            // Object tool, edit tool and thumbnail list selections.
            DocobjectTool.SelectedIndexChanged -= DocobjectTool_SelectedIndexChanged;
            DocobjectTool.SelectedIndexChanged += DocobjectTool_SelectedIndexChanged;
            DoctoolEdit.SelectedIndexChanged -= DoctoolEdit_SelectedIndexChanged;
            DoctoolEdit.SelectedIndexChanged += DoctoolEdit_SelectedIndexChanged;
            DoclistThumbnail.SelectedIndexChanged -= DoclistThumbnail_SelectedIndexChanged;
            DoclistThumbnail.SelectedIndexChanged += DoclistThumbnail_SelectedIndexChanged;

            // Play, pause and stop entries, each with its own handler.
            mnRightPlay.Click -= mnRightPlay_Click;
            mnRightPlay.Click += mnRightPlay_Click;
            mnRightPause.Click -= mnRightPause_Click;
            mnRightPause.Click += mnRightPause_Click;
            mnRightStop.Click -= mnRightStop_Click;
            mnRightStop.Click += mnRightStop_Click;
            // The handler goes on the inner button of the composite control, not on the composite
            // itself. The same applies to BtPrePic below.
            btNextPicture.BtNextPic.Click -= btNextPictrue_Click;
            btNextPicture.BtNextPic.Click += btNextPictrue_Click;
            btPrePictrue.BtPrePic.Click -= btPrePictrue_Click;
            btPrePictrue.BtPrePic.Click += btPrePictrue_Click;
		}
    }
}
