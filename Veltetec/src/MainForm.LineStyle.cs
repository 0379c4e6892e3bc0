/*
 * Pushes line-style settings (colour, line type, line width and a transparency value taken from a
 * 0–100 slider) from several mirrored setting panels to the KoDraw controls. Each width, type and
 * transparency handler first copies the new value into every sibling control, with that control's
 * change handler detached so the copy cannot re-enter. It then sends the value through KoSetParam
 * and KoSetSelectedEntityParam to every control in wnds.KoWindows, to MultipleScreen and to the
 * selected camera's KoWnd. The colour and radio-button handlers only reach the selected camera.
 * KodarwParam decides the argument order of every typed KoSetParam call. frame's per-screen arrays
 * record the chosen values under the index of the selected display screen.
 */
using Newtonsoft.Json;
using Veltetec.oTool;
using System;
using System.Windows.Forms;
using AxKoDrawLib;
using Veltetec.oComponent;
using ZentatoType;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Gives these handlers SelectedCam, openCams.DispalyScreens and the per-screen value
        /// arrays. Every handler here dereferences it, so it must be set before any of their events
        /// can fire.
        /// </summary>
        public Veltetec.FrameClass frame;
        #region 绘画设置
        //线父宽
        //线宽宽度
        Veltetec.oComponent.TrackEditBarEx TeLineWidth;
        //线类型
        Veltetec.oComponent.ComboBoxExLineX cmbLineType;
        /// <summary>
        /// Its KoColorPicker is the only colour source read by KoColorPicker_ColorChanged.
        /// </summary>
        public Veltetec.oTool.drawsetting drawsetting;
        /// <summary>
        /// Given focus in the line-type path after every window has received the new type and
        /// before MultipleScreen does.
        /// </summary>
        public Veltetec.oTool.VideoTool videoTool; 
        /// <summary>
        /// One of the mirrored panels whose CblineType, TeLineWidth and TeLineParent are kept in
        /// step with the others by the shared SetValue routines.
        /// </summary>
        public oTool.drawsetting Docmeasureset;
        /// <summary>
        /// Gets the same line-type, width and transparency settings as each control in
        /// wnds.KoWindows, but is not part of that collection, so each routine addresses it
        /// separately.
        /// </summary>
        public AxKoDrawLib.AxKoDraw MultipleScreen;
        //测量颜色
        private void KoColorPicker_ColorChanged(object sender, EventArgs e)
        {
            // Without a selected camera nothing happens. Unlike the width and type paths, colour
            // goes only to the active camera's control, not to wnds.KoWindows or MultipleScreen.
            CamUi ActiveCam = frame.SelectedCam;//活动窗体
            if (ActiveCam == null) return;
            // KodarwParam normally goes first and the setting id second. When KodarwParam is
            // argSetBackColor the two swap: the pair (argSetBackColor, argSetForeColor) is sent as
            // (argSetForeColor, argSetBackColor). The same swap is rebuilt before every typed
            // KoSetParam call below.
            EDrawArgument firsArg = KodarwParam;
            EDrawArgument lastArg = EDrawArgument.argSetForeColor;
            if(KodarwParam== EDrawArgument.argSetBackColor)
            {
                firsArg = EDrawArgument.argSetForeColor;
                lastArg = EDrawArgument.argSetBackColor;
            }
            // The picker's SelectedRGBColor goes through GetCustomColor and is cast to Int32
            // before it reaches the control. The same conversion is repeated for each later call.
            ActiveCam.KoWnd.KoSetParam((Int32)firsArg, (Int32)lastArg, (Int32)GetCustomColor(drawsetting.KoColorPicker.SelectedRGBColor));


            int curcolor;
            bool bFont = false;
            curcolor = (Int32)GetCustomColor(drawsetting.KoColorPicker.SelectedRGBColor);
            ActiveCam.KoWnd.KoSetParam(38, 0, 1);
            ActiveCam.KoWnd.KoSetParam(0, 0, curcolor);
            //系统自定义标志
            bFont = false;
            // The colour goes to ids 25, 24, 27, 26 and 28 with second argument 1, in the same id
            // order used for slots 2, 3 and 4 elsewhere in this file.
            ActiveCam.KoWnd.KoSetParam(25, 1, (Int32)GetCustomColor(drawsetting.KoColorPicker.SelectedRGBColor));
            ActiveCam.KoWnd.KoSetParam(24, 1, (Int32)GetCustomColor(drawsetting.KoColorPicker.SelectedRGBColor));
            ActiveCam.KoWnd.KoSetParam(27, 1, (Int32)GetCustomColor(drawsetting.KoColorPicker.SelectedRGBColor));
            ActiveCam.KoWnd.KoSetParam(26, 1, (Int32)GetCustomColor(drawsetting.KoColorPicker.SelectedRGBColor));
            ActiveCam.KoWnd.KoSetParam(28, 1, (Int32)GetCustomColor(drawsetting.KoColorPicker.SelectedRGBColor));


        }
        /// <summary>
        /// Handler for the draw panel's line-type combo. It passes sender through so the shared
        /// routine reads the index from whichever combo fired.
        /// </summary>
        private void drawCblineType_SelectedIndexChanged(object sender, EventArgs e)
        {
            AllLineType_SetValue(sender);
        }
        /// <summary>
        /// Mirrors the checked draw-panel radio button onto the measure panel and sends its code to
        /// the active camera. The handler reads only the current Checked states, so it gives the
        /// same result whether it is raised by the button being checked or by the one being
        /// unchecked.
        /// </summary>
        private void drawRbLineFontx_CheckedChanged(object sender, EventArgs e)
        {
            CamUi ActiveCam = frame.SelectedCam;//活动窗体
            if (ActiveCam == null) return;
            // Stays 0 if no radio button is checked. The checks run in sequence, so if more than
            // one were checked the last matching block would win.
            Int32 nWidth = 0;
            EDrawArgument firsArg = KodarwParam;
            EDrawArgument lastArg = EDrawArgument.argSetLineType;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                firsArg = EDrawArgument.argSetLineType;
                lastArg = EDrawArgument.argSetBackColor;
            }
            // Codes per button: z→0, dz→1, x→2, dx→3, dsdz→4. The measure-panel twin is checked
            // while measureRbLineFontx_CheckedChanged is detached, so the mirror cannot call back
            // and resend.
            if (drawset.RbLineFontz.Checked)
            {
                measureset.RbLineFontz.CheckedChanged -= measureRbLineFontx_CheckedChanged;
                measureset.RbLineFontz.Checked = true;
                measureset.RbLineFontz.CheckedChanged += measureRbLineFontx_CheckedChanged;
                nWidth = 0;
            }
            if (drawset.RbLineFontx.Checked)
            {
                measureset.RbLineFontx.CheckedChanged -= measureRbLineFontx_CheckedChanged;
                measureset.RbLineFontx.Checked = true;
                measureset.RbLineFontx.CheckedChanged += measureRbLineFontx_CheckedChanged;
                nWidth = 2;
            }
            if (drawset.RbLineFontdz.Checked)
            {
                measureset.RbLineFontdz.CheckedChanged -= measureRbLineFontx_CheckedChanged;
                measureset.RbLineFontdz.Checked = true;
                measureset.RbLineFontdz.CheckedChanged += measureRbLineFontx_CheckedChanged;
                nWidth = 1;
            }
            if (drawset.RbLineFontdx.Checked)
            {
                measureset.RbLineFontdx.CheckedChanged -= measureRbLineFontx_CheckedChanged;
                measureset.RbLineFontdx.Checked = true;
                measureset.RbLineFontdx.CheckedChanged += measureRbLineFontx_CheckedChanged;
                nWidth = 3;
            }
            if (drawset.RbLineFontdsdz.Checked)
            {
                measureset.RbLineFontdsdz.CheckedChanged -= measureRbLineFontx_CheckedChanged;
                measureset.RbLineFontdsdz.Checked = true;
                measureset.RbLineFontdsdz.CheckedChanged += measureRbLineFontx_CheckedChanged;
                nWidth = 4;
            }
            // The typed call comes first, then the same code goes to the raw ids below.
            ActiveCam.KoWnd.KoSetParam((int)firsArg, (int)lastArg, nWidth);

            // In this series the first argument is 24, 25, 26, 27 or 28, and sometimes
            // 31 or 4. Across these handlers the second argument picks the setting: 1 for colour,
            // 2 for transparency, 3 for width, 4 for line type.
            ActiveCam.KoWnd.KoSetParam(25, 4, nWidth);
            ActiveCam.KoWnd.KoSetParam(24, 4, nWidth);
            ActiveCam.KoWnd.KoSetParam(27, 4, nWidth);
            ActiveCam.KoWnd.KoSetParam(26, 4, nWidth);
            ActiveCam.KoWnd.KoSetParam(28, 4, nWidth);
            // The active camera also gets ids 31 and 4 here. The colour handler does not send
            // those two ids.
            ActiveCam.KoWnd.KoSetParam(31, 4, nWidth);
            ActiveCam.KoWnd.KoSetParam(4, 4, nWidth);


        }

        //teLineType线类型
        private void AllLineType_SetValue(object sender)
        {
            // sender must be a ComboBoxExLineX. For any other type the as cast gives null, and the
            // first SelectedIndex read throws.
            Veltetec.oComponent.ComboBoxExLineX teLineWidth = sender as Veltetec.oComponent.ComboBoxExLineX;


            // Copies the index into all four panel combos. Each combo's own handler is detached
            // around the assignment, so setting SelectedIndex cannot raise SelectedIndexChanged
            // back into this method and recurse. The combo that fired is among them and is guarded
            // the same way.
            drawset.CblineType.SelectedIndexChanged -= drawCblineType_SelectedIndexChanged;
            drawset.CblineType.SelectedIndex = teLineWidth.SelectedIndex;
            drawset.CblineType.SelectedIndexChanged += drawCblineType_SelectedIndexChanged;
            measureset.CblineType.SelectedIndexChanged -= measureCblineType_SelectedIndexChanged;
            measureset.CblineType.SelectedIndex = teLineWidth.SelectedIndex;
            measureset.CblineType.SelectedIndexChanged += measureCblineType_SelectedIndexChanged;
            this.Docdrawset.CblineType.SelectedIndexChanged -= DocdrawsetCblineType_SelectedIndexChanged;
            this.Docdrawset.CblineType.SelectedIndex = teLineWidth.SelectedIndex;
            this.Docdrawset.CblineType.SelectedIndexChanged += DocdrawsetCblineType_SelectedIndexChanged;
            this.Docmeasureset.CblineType.SelectedIndexChanged -= DocmeasuresetCblineType_SelectedIndexChanged;
            this.Docmeasureset.CblineType.SelectedIndex = teLineWidth.SelectedIndex;
            this.Docmeasureset.CblineType.SelectedIndexChanged += DocmeasuresetCblineType_SelectedIndexChanged;
            // The Pixit line toolbar (cmbLineType, TeLineWidth, TeLineParent, LineColor) exists
            // only for the Pixit products (MainForm_Shown).
            if (this.cmbLineType != null)
            {
                // The optional toolbar combo is wrapped with
                // DocmeasuresetCblineType_SelectedIndexChanged, and that is the handler detached
                // and reattached here.
                this.cmbLineType.SelectedIndexChanged -= DocmeasuresetCblineType_SelectedIndexChanged;
                this.cmbLineType.SelectedIndex = teLineWidth.SelectedIndex;
                this.cmbLineType.SelectedIndexChanged += DocmeasuresetCblineType_SelectedIndexChanged;
            }
            int index = 0;
            EDrawArgument firsArg = KodarwParam;
            EDrawArgument lastArg = EDrawArgument.argSetLineType;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                firsArg = EDrawArgument.argSetLineType;
                lastArg = EDrawArgument.argSetBackColor;
            }
            // Indexes 0–4 map to themselves. Any other value, such as -1 when the combo has no
            // selection, leaves index at 0, so the controls fall back to code 0.
            switch (teLineWidth.SelectedIndex)
            {
                case 0: index = 0; break;
                case 1: index = 1; break;
                case 2: index = 2; break;
                case 3: index = 3; break;
                case 4: index = 4; break;
            }
            // Each window gets id 4 and ids 25–28 with slot 4, then KoSetSelectedEntityParam with
            // 4 and the same index.
            foreach (AxKoDrawLib.AxKoDraw ko in wnds.KoWindows)
            {
                AxKoDrawLib.AxKoDraw curko = ko as AxKoDrawLib.AxKoDraw;
                curko.KoSetParam(4, 4, index);
                curko.KoSetParam(25, 4, index);
                curko.KoSetParam(24, 4, index);
                curko.KoSetParam(27, 4, index);
                curko.KoSetParam(26, 4, index);
                curko.KoSetParam(28, 4, index);
                curko.KoSetSelectedEntityParam(4, index, 0);
            }
            this.videoTool.Focus();//(绘画)
            // MultipleScreen receives exactly the sequence each window got above.
            MultipleScreen.KoSetParam(4, 4, index);
            MultipleScreen.KoSetParam(25, 4, index);
            MultipleScreen.KoSetParam(24, 4, index);
            MultipleScreen.KoSetParam(27, 4, index);
            MultipleScreen.KoSetParam(26, 4, index);
            MultipleScreen.KoSetParam(28, 4, index);
            MultipleScreen.KoSetSelectedEntityParam(4, index, 0);

            //测量线型
            index = 0;
            firsArg = KodarwParam;
            lastArg = EDrawArgument.argSetCalcLineType;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                firsArg = EDrawArgument.argSetCalcLineType;
                lastArg = EDrawArgument.argSetBackColor;
            }
            switch (teLineWidth.SelectedIndex)
            {
                case 0: index = 0; break;
                case 1: index = 1; break;
                case 2: index = 2; break;
                case 3: index = 3; break;
                case 4: index = 4; break;
            }
            MultipleScreen.KoSetParam((Int32)firsArg, (Int32)lastArg, index);
            //测量线型
            foreach (AxKoDrawLib.AxKoDraw ko in wnds.KoWindows)
            {
                AxKoDrawLib.AxKoDraw curko = ko as AxKoDrawLib.AxKoDraw;
                // The ordering and index are rebuilt on each pass. KodarwParam and the selection
                // do not change inside the loop, so every window gets identical arguments.
                index = 0;
                firsArg = KodarwParam;
                lastArg = EDrawArgument.argSetCalcLineType;
                if (KodarwParam == EDrawArgument.argSetBackColor)
                {
                    firsArg = EDrawArgument.argSetCalcLineType;
                    lastArg = EDrawArgument.argSetBackColor;
                }
                switch (teLineWidth.SelectedIndex)
                {
                    case 0: index = 0; break;
                    case 1: index = 1; break;
                    case 2: index = 2; break;
                    case 3: index = 3; break;
                    case 4: index = 4; break;
                }
                curko.KoSetParam((Int32)firsArg, (Int32)lastArg, index);
            }

            // The selected camera is updated only when both SelectedCam and its KoWnd exist.
            // Otherwise the routine ends after the broadcast to the windows and MultipleScreen.
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.KoWnd != null)
                {

                    index = 0;
                    firsArg = KodarwParam;
                    lastArg = EDrawArgument.argSetLineType;
                    if (KodarwParam == EDrawArgument.argSetBackColor)
                    {
                        firsArg = EDrawArgument.argSetLineType;
                        lastArg = EDrawArgument.argSetBackColor;
                    }
                    switch (teLineWidth.SelectedIndex)
                    {
                        case 0: index = 0; break;
                        case 1: index = 1; break;
                        case 2: index = 2; break;
                        case 3: index = 3; break;
                        case 4: index = 4; break;
                    }
                    // Unlike the window loop, the selected camera also gets ids 31 and 4 with slot
                    // 4 after the typed call.
                    frame.SelectedCam.KoWnd.KoSetParam((Int32)firsArg, (Int32)lastArg, index);
                    frame.SelectedCam.KoWnd.KoSetParam(25, 4, index);
                    frame.SelectedCam.KoWnd.KoSetParam(24, 4, index);
                    frame.SelectedCam.KoWnd.KoSetParam(27, 4, index);
                    frame.SelectedCam.KoWnd.KoSetParam(26, 4, index);
                    frame.SelectedCam.KoWnd.KoSetParam(28, 4, index);
                    frame.SelectedCam.KoWnd.KoSetParam(31, 4, index);
                    frame.SelectedCam.KoWnd.KoSetParam(4, 4, index);
                    frame.SelectedCam.KoWnd.KoSetSelectedEntityParam(4, index, 0);
                    // vj ends as the Index of the last panel with Selected set, or 0 if none is
                    // selected. It is used directly as an array index into frame's per-screen
                    // arrays, so it must be within their bounds.
                    int vj = 0;
                    foreach (oComponent.PanelEx PanelScreen in frame.openCams.DispalyScreens)
                    {
                        if (PanelScreen.Selected == true)
                        {
                            vj = PanelScreen.Index;
                        }
                    }
                    // Stores drawset.CblineType.SelectedIndex, which was synced above. This is the
                    // raw selection, so a -1 would be stored as -1 and not as the clamped 0 sent
                    // to the controls.
                    frame.drawsetTeLineType[vj] = drawset.CblineType.SelectedIndex;
                    //测量线型
                    index = 0;
                    firsArg = KodarwParam;
                    lastArg = EDrawArgument.argSetCalcLineType;
                    if (KodarwParam == EDrawArgument.argSetBackColor)
                    {
                        firsArg = EDrawArgument.argSetCalcLineType;
                        lastArg = EDrawArgument.argSetBackColor;
                    }
                    switch (teLineWidth.SelectedIndex)
                    {
                        case 0: index = 0; break;
                        case 1: index = 1; break;
                        case 2: index = 2; break;
                        case 3: index = 3; break;
                        case 4: index = 4; break;
                    }
                    // The last step sends the clamped index to the selected camera under
                    // argSetCalcLineType.
                    frame.SelectedCam.KoWnd.KoSetParam(
                        (Int32)firsArg,
                        (Int32)lastArg, index);
                }

            }

        }
        //线型选择方法（测量）
        private void measureCblineType_SelectedIndexChanged(object sender, EventArgs e)
        {
            AllLineType_SetValue(sender);
        }
        /// <summary>
        /// Counterpart of drawRbLineFontx_CheckedChanged for the measure panel. It uses the same
        /// codes and sends the same commands to the active camera.
        /// </summary>
        private void measureRbLineFontx_CheckedChanged(object sender, EventArgs e)
        {
            CamUi ActiveCam = frame.SelectedCam;//活动窗体
            if (ActiveCam == null) return;
            Int32 nWidth = 0;
            EDrawArgument firsArg = KodarwParam;
            EDrawArgument lastArg = EDrawArgument.argSetLineType;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                firsArg = EDrawArgument.argSetLineType;
                lastArg = EDrawArgument.argSetBackColor;
            }
            // Here the draw-panel twin is checked while drawRbLineFontx_CheckedChanged is
            // detached. The two radio handlers therefore never trigger each other.
            if (measureset.RbLineFontz.Checked)
            {
                drawset.RbLineFontz.CheckedChanged -= drawRbLineFontx_CheckedChanged;
                drawset.RbLineFontz.Checked = true;
                drawset.RbLineFontz.CheckedChanged += drawRbLineFontx_CheckedChanged;
                nWidth = 0;
            }
            if (measureset.RbLineFontx.Checked)
            {
                drawset.RbLineFontx.CheckedChanged -= drawRbLineFontx_CheckedChanged;
                drawset.RbLineFontx.Checked = true;
                drawset.RbLineFontx.CheckedChanged += drawRbLineFontx_CheckedChanged;
                nWidth = 2;
            }
            if (measureset.RbLineFontdz.Checked)
            {
                drawset.RbLineFontdz.CheckedChanged -= drawRbLineFontx_CheckedChanged;
                drawset.RbLineFontdz.Checked = true;
                drawset.RbLineFontdz.CheckedChanged += drawRbLineFontx_CheckedChanged;
                nWidth = 1;
            }
            if (measureset.RbLineFontdx.Checked)
            {
                drawset.RbLineFontdx.CheckedChanged -= drawRbLineFontx_CheckedChanged;
                drawset.RbLineFontdx.Checked = true;
                drawset.RbLineFontdx.CheckedChanged += drawRbLineFontx_CheckedChanged;
                nWidth = 3;
            }
            if (measureset.RbLineFontdsdz.Checked)
            {
                drawset.RbLineFontdsdz.CheckedChanged -= drawRbLineFontx_CheckedChanged;
                drawset.RbLineFontdsdz.Checked = true;
                drawset.RbLineFontdsdz.CheckedChanged += drawRbLineFontx_CheckedChanged;
                nWidth = 4;
            }
            // After the typed call, ids 25, 24, 27, 26, 28, 31 and 4 get the code with slot 4, the
            // same set the draw-side handler sends.
            ActiveCam.KoWnd.KoSetParam((int)firsArg, (int)lastArg, nWidth);
            ActiveCam.KoWnd.KoSetParam(25, 4, nWidth);
            ActiveCam.KoWnd.KoSetParam(24, 4, nWidth);
            ActiveCam.KoWnd.KoSetParam(27, 4, nWidth);
            ActiveCam.KoWnd.KoSetParam(26, 4, nWidth);
            ActiveCam.KoWnd.KoSetParam(28, 4, nWidth);
            ActiveCam.KoWnd.KoSetParam(31, 4, nWidth);
            ActiveCam.KoWnd.KoSetParam(4, 4, nWidth);


        }

        //选择线宽（绘画）
        private void drawTeLineWidth_ValueChaned(object sender, EventArgs e)
        {
            // Handler for the draw panel's width slider. Both width sliders share one routine, so
            // the source does not change what is applied.
            AllTeLineWidth_SetValue(sender);
        }
        //线宽(绘画和测量)
        private void AllTeLineWidth_SetValue(object sender)
        {
            // Delay(30) runs before the slider value is read and before any panel is synced.
            this.Delay(30);

            // sender must be a TrackEditBarEx. For any other type the as cast gives null, and the
            // first Value read throws.
            Veltetec.oComponent.TrackEditBarEx teLineWidth = sender as Veltetec.oComponent.TrackEditBarEx;


            // The new width is written into all four panel sliders, each with its own
            // TrackValueChaned handler detached, so the writes do not call back into this routine.
            this.Docdrawset.TeLineWidth.TrackValueChaned -= DocdrawsetTeLineWidth_ValueChaned;
            this.Docdrawset.TeLineWidth.Value = teLineWidth.Value;
            this.Docdrawset.TeLineWidth.TrackValueChaned += DocdrawsetTeLineWidth_ValueChaned;
            this.Docmeasureset.TeLineWidth.TrackValueChaned -= DocmeasuresetTeLineWidth_ValueChaned;
            this.Docmeasureset.TeLineWidth.Value = teLineWidth.Value;
            this.Docmeasureset.TeLineWidth.TrackValueChaned += DocmeasuresetTeLineWidth_ValueChaned;
            drawset.TeLineWidth.TrackValueChaned -= drawTeLineWidth_ValueChaned;
            drawset.TeLineWidth.Value = teLineWidth.Value;
            drawset.TeLineWidth.TrackValueChaned += drawTeLineWidth_ValueChaned;
            measureset.TeLineWidth.TrackValueChaned -= measureTeLineWidth_ValueChaned;
            measureset.TeLineWidth.Value = teLineWidth.Value;
            measureset.TeLineWidth.TrackValueChaned += measureTeLineWidth_ValueChaned ;
            // The toolbar slider is optional and is wrapped with
            // DocmeasuresetTeLineWidth_ValueChaned, which is the handler detached while its value
            // is set.
            if (this.TeLineWidth != null)
            {
                this.TeLineWidth.TrackValueChaned -= DocmeasuresetTeLineWidth_ValueChaned;
                this.TeLineWidth.Value = teLineWidth.Value;
                this.TeLineWidth.TrackValueChaned += DocmeasuresetTeLineWidth_ValueChaned;
            }
            // The width is applied in stages. Each window and MultipleScreen first get
            // argSetCalcLineWidth and KoSetSelectedEntityParam(3, …). Then argSetLineWidth and the
            // raw ids with slot 3 follow. The selected camera comes last.
            EDrawArgument firsArg = KodarwParam;
            EDrawArgument lastArg = EDrawArgument.argSetCalcLineWidth;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                firsArg =  EDrawArgument.argSetCalcLineWidth;
                lastArg = EDrawArgument.argSetBackColor;
            }
            foreach (AxKoDrawLib.AxKoDraw ko in wnds.KoWindows)
            {
                AxKoDrawLib.AxKoDraw AxKoDraw = ko as AxKoDrawLib.AxKoDraw;

                // The value is cast to int for KoSetParam but passed as is to
                // KoSetSelectedEntityParam.
                AxKoDraw.KoSetParam((Int32)firsArg, (Int32)lastArg, (int)teLineWidth.Value);
                AxKoDraw.KoSetSelectedEntityParam(3, teLineWidth.Value, 0);
            }
            firsArg = KodarwParam;
            lastArg = EDrawArgument.argSetCalcLineWidth;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                firsArg =  EDrawArgument.argSetCalcLineWidth;
                lastArg = EDrawArgument.argSetBackColor;
            }
            MultipleScreen.KoSetParam((Int32)firsArg, (Int32)lastArg, (int)teLineWidth.Value);
            MultipleScreen.KoSetSelectedEntityParam(3, teLineWidth.Value, 0);
            firsArg = KodarwParam;
            lastArg = EDrawArgument.argSetLineWidth;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                firsArg = EDrawArgument.argSetLineWidth;
                lastArg = EDrawArgument.argSetBackColor;
            }
            foreach (AxKoDrawLib.AxKoDraw ko in wnds.KoWindows)
            {
                AxKoDrawLib.AxKoDraw curko = ko as AxKoDrawLib.AxKoDraw;
                curko.KoSetParam((Int32)firsArg, (Int32)lastArg, (int)teLineWidth.Value);
            }
            // A separate loop sends ids 25, 24, 27, 26 and 28 with slot 3, after every window has
            // already received argSetLineWidth.
            foreach (AxKoDrawLib.AxKoDraw ko in wnds.KoWindows)
            {
                AxKoDrawLib.AxKoDraw curko = ko as AxKoDrawLib.AxKoDraw;
                curko.KoSetParam(25, 3, (int)teLineWidth.Value);
                curko.KoSetParam(24, 3, (int)teLineWidth.Value);
                curko.KoSetParam(27, 3, (int)teLineWidth.Value);
                curko.KoSetParam(26, 3, (int)teLineWidth.Value);
                curko.KoSetParam(28, 3, (int)teLineWidth.Value);
            }
            firsArg = KodarwParam;
            lastArg = EDrawArgument.argSetLineWidth;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                firsArg = EDrawArgument.argSetLineWidth;
                lastArg = EDrawArgument.argSetBackColor;
            }
            foreach (AxKoDrawLib.AxKoDraw ko in wnds.KoWindows)
            {
                AxKoDrawLib.AxKoDraw curko = ko as AxKoDrawLib.AxKoDraw;
                MultipleScreen.KoSetParam((Int32)firsArg, (Int32)lastArg, (int)teLineWidth.Value);
            }

            // MultipleScreen gets the same raw slot-3 ids as the windows after its typed width
            // call.
            MultipleScreen.KoSetParam(25, 3, (int)teLineWidth.Value);
            MultipleScreen.KoSetParam(24, 3, (int)teLineWidth.Value);
            MultipleScreen.KoSetParam(27, 3, (int)teLineWidth.Value);
            MultipleScreen.KoSetParam(26, 3, (int)teLineWidth.Value);
            MultipleScreen.KoSetParam(28, 3, (int)teLineWidth.Value);
            // Only runs when a camera and its KoWnd both exist, so without a selection neither
            // per-screen width array is updated.
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.KoWnd != null)
                {
                    firsArg = KodarwParam;
                    lastArg = EDrawArgument.argSetCalcLineWidth;
                    if (KodarwParam == EDrawArgument.argSetBackColor)
                    {
                        firsArg =  EDrawArgument.argSetCalcLineWidth;
                        lastArg = EDrawArgument.argSetBackColor;
                    }
                    frame.SelectedCam.KoWnd.KoSetParam((Int32)firsArg, (Int32)lastArg, (int)teLineWidth.Value);
                    frame.SelectedCam.KoWnd.KoSetSelectedEntityParam(3, teLineWidth.Value, 0);
                    // vj is the Index of the last selected display panel, or 0 if none is
                    // selected.
                    int vj = 0;
                    foreach (oComponent.PanelEx PanelScreen in frame.openCams.DispalyScreens)
                    {
                        if (PanelScreen.Selected == true)
                        {
                            vj = PanelScreen.Index;
                        }
                    }
                    // The measure-side array records the width right after the calc-width call.
                    // The draw-side array receives the same value at the same vj further down.
                    frame.MeasuresetTeLineWidthVaule[vj] = teLineWidth.Value;

                    firsArg = KodarwParam;
                    lastArg = EDrawArgument.argSetLineWidth;
                    if (KodarwParam == EDrawArgument.argSetBackColor)
                    {
                        firsArg =  EDrawArgument.argSetLineWidth;
                        lastArg = EDrawArgument.argSetBackColor;
                    }
                    frame.SelectedCam.KoWnd.KoSetParam((Int32)firsArg, (Int32)lastArg, (int)teLineWidth.Value);
                    frame.SelectedCam.KoWnd.KoSetParam(25, 3, (int)teLineWidth.Value);
                    frame.SelectedCam.KoWnd.KoSetParam(24, 3, (int)teLineWidth.Value);
                    frame.SelectedCam.KoWnd.KoSetParam(27, 3, (int)teLineWidth.Value);
                    frame.SelectedCam.KoWnd.KoSetParam(26, 3, (int)teLineWidth.Value);
                    frame.SelectedCam.KoWnd.KoSetParam(28, 3, (int)teLineWidth.Value);
                    vj = 0;
                    foreach (oComponent.PanelEx PanelScreen in frame.openCams.DispalyScreens)
                    {
                        if (PanelScreen.Selected == true)
                        {
                            vj = PanelScreen.Index;
                        }
                    }
                    // With a slider value of 5, both MeasuresetTeLineWidthVaule[vj] and
                    // drawsetTeLineWidthVaule[vj] end as 5.
                    frame.drawsetTeLineWidthVaule[vj] = teLineWidth.Value;


                }
            }
        }
        //线宽（测量）
        private void measureTeLineWidth_ValueChaned(object sender, EventArgs e)
        {
            AllTeLineWidth_SetValue(sender);
        }
        //线父宽(绘画)
        private void drawsetTeLineParent_ValueChaned(object sender, EventArgs e)
        {
            // Handler for the draw panel's transparency slider. It forwards sender so the shared
            // routine mirrors the value and applies it.
            AllTeLineParent_SetValue(sender);
        }
        //设置两个窗口值
        private void crossRuleParent_SetValue(object sender)
        {
            // Delay(30) is called before the cross-rule slider value is read.
            this.Delay(30);

            // sender must be a TrackEditBarEx. If it is not, the as cast gives null and the first
            // Value read throws.
            Veltetec.oComponent.TrackEditBarEx teLineWidth = sender as Veltetec.oComponent.TrackEditBarEx;


            // Both cross-rule sliders are synced with their own handlers detached, so neither
            // assignment fires TeCrossRuleParent_ValueChaned or DocTeCrossRuleParent_ValueChaned.
            crossRulesetting.TeCrossRuleParent.TrackValueChaned -= TeCrossRuleParent_ValueChaned;
            crossRulesetting.TeCrossRuleParent.Value = teLineWidth.Value;
            crossRulesetting.TeCrossRuleParent.TrackValueChaned += TeCrossRuleParent_ValueChaned;

            this.DoccrossRulesetting.TeCrossRuleParent.TrackValueChaned -= DocTeCrossRuleParent_ValueChaned;
            this.DoccrossRulesetting.TeCrossRuleParent.Value = teLineWidth.Value;
            this.DoccrossRulesetting.TeCrossRuleParent.TrackValueChaned += DocTeCrossRuleParent_ValueChaned;
            // Turns the 0–100 slider into a reversed 0–255 value: 0→255, 40→153, 100→0. The int
            // cast truncates, so 33 gives 170.85 and then 170. A value above 100 would go
            // negative, for example 120→-51.
            double value = teLineWidth.Value;
            value = (1 - value / 100) * 255;
            // The window at SelectedWindowIndex is set first. The loop below covers it again, so
            // it receives these parameters twice and is refreshed with KoUpdateAllEntity(2) only
            // inside the loop. The ccColor colour is passed as both colour arguments.
            this.wnds.KoWindows[this.wnds.SelectedWindowIndex].KoSetCrossRuleParam((int)value, (int)GetCustomColor(DoccrossRulesetting.ccColor.SelectedColor), (int)GetCustomColor(DoccrossRulesetting.ccColor.SelectedColor), SaveCrossRuleFontSize);

            foreach (AxKoDrawLib.AxKoDraw ko in wnds.KoWindows)
            {
                AxKoDrawLib.AxKoDraw curko = ko as AxKoDrawLib.AxKoDraw;
                curko.KoSetCrossRuleParam((int)value, (int)GetCustomColor(DoccrossRulesetting.ccColor.SelectedColor), (int)GetCustomColor(DoccrossRulesetting.ccColor.SelectedColor),SaveCrossRuleFontSize);
                curko.KoUpdateAllEntity(2);
            }
            // Recomputed from the same slider value, so the result equals the earlier one.
            value = teLineWidth.Value;
            value = (1 - value / 100) * 255;
            MultipleScreen.KoSetCrossRuleParam((int)value, (int)GetCustomColor(DoccrossRulesetting.ccColor.SelectedColor), (int)GetCustomColor(DoccrossRulesetting.ccColor.SelectedColor), SaveCrossRuleFontSize);
            // When a camera is selected, its KoWnd gets the same cross-rule parameters and the
            // same KoUpdateAllEntity(2) refresh as each window.
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.KoWnd != null)
                {
                    value = teLineWidth.Value;
                    value = (1 - value / 100) * 255;
                    frame.SelectedCam.KoWnd.KoSetCrossRuleParam((int)value, (int)GetCustomColor(DoccrossRulesetting.ccColor.SelectedColor), (int)GetCustomColor(DoccrossRulesetting.ccColor.SelectedColor), SaveCrossRuleFontSize);
                    frame.SelectedCam.KoWnd.KoUpdateAllEntity(2);
                }
            }

        }
        //线父宽(绘画和测量)
        private void AllTeLineParent_SetValue(object sender)
        {
            this.Delay(30);

            // sender must be a TrackEditBarEx. Otherwise the as cast gives null and the first
            // Value read throws.
            Veltetec.oComponent.TrackEditBarEx teLineWidth = sender as Veltetec.oComponent.TrackEditBarEx;


            // All four panel sliders take the new value with their own handlers detached, so
            // mirroring cannot re-enter this routine.
            drawset.TeLineParent.TrackValueChaned -= drawsetTeLineParent_ValueChaned;
            drawset.TeLineParent.Value = teLineWidth.Value;
            drawset.TeLineParent.TrackValueChaned += drawsetTeLineParent_ValueChaned;
            measureset.TeLineParent.TrackValueChaned -= measuresetTeLineParent_ValueChaned;
            measureset.TeLineParent.Value = teLineWidth.Value;
            measureset.TeLineParent.TrackValueChaned += measuresetTeLineParent_ValueChaned;
            this.Docdrawset.TeLineParent.TrackValueChaned -= DocdrawsetTeLineParent_ValueChaned;
            this.Docdrawset.TeLineParent.Value = teLineWidth.Value;
            this.Docdrawset.TeLineParent.TrackValueChaned += DocdrawsetTeLineParent_ValueChaned;
            this.Docmeasureset.TeLineParent.TrackValueChaned -= DocmeasuresetTeLineParent_ValueChaned;
            this.Docmeasureset.TeLineParent.Value = teLineWidth.Value;
            this.Docmeasureset.TeLineParent.TrackValueChaned += DocmeasuresetTeLineParent_ValueChaned;
            // The optional toolbar slider is wrapped with DocmeasuresetTeLineParent_ValueChaned
            // while its value is set.
            if (this.TeLineParent != null)
            {
                this.TeLineParent.TrackValueChaned -= DocmeasuresetTeLineParent_ValueChaned;
                this.TeLineParent.Value = teLineWidth.Value;
                this.TeLineParent.TrackValueChaned += DocmeasuresetTeLineParent_ValueChaned;
            }
            EDrawArgument firsArg = KodarwParam;
            EDrawArgument lastArg = EDrawArgument.argSetCalcAlphe;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                firsArg = EDrawArgument.argSetCalcAlphe;
                lastArg = EDrawArgument.argSetBackColor;
            }
            // The slider is converted with the same reversed 0–255 formula as the cross rule. For
            // example, 40 becomes (1 − 0.4) × 255 = 153.
            double dValue = teLineWidth.Value;
            dValue = (1 - dValue / 100) * 255;
            foreach (AxKoDrawLib.AxKoDraw ko in wnds.KoWindows)
            {
                AxKoDrawLib.AxKoDraw curko = ko as AxKoDrawLib.AxKoDraw;


                // Each window gets argSetCalcAlphe, then KoSetSelectedEntityParam with 2 and with
                // 53 carrying the same converted value.
                curko.KoSetParam((Int32)firsArg, (Int32)lastArg, (int)dValue);
                curko.KoSetSelectedEntityParam(2, (int)dValue, 0);
                curko.KoSetSelectedEntityParam(53, (int)dValue, 0);
            }
            firsArg = KodarwParam;
            lastArg = EDrawArgument.argSetCalcAlphe;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                firsArg = EDrawArgument.argSetCalcAlphe;
                lastArg = EDrawArgument.argSetBackColor;
            }
            dValue = teLineWidth.Value;
            dValue = (1 - dValue / 100) * 255;
            MultipleScreen.KoSetParam((Int32)firsArg, (Int32)lastArg, (int)dValue);
            MultipleScreen.KoSetSelectedEntityParam(2, (int)dValue, 0);
            MultipleScreen.KoSetSelectedEntityParam(53, (int)dValue, 0);
            // Second stage: the converted value goes under argSetAlpha, then to ids 25, 24, 27, 26
            // and 28 with slot 2, first for every window and then for MultipleScreen.
            firsArg = KodarwParam;
            lastArg = EDrawArgument.argSetAlpha;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                firsArg = EDrawArgument.argSetAlpha;
                lastArg = EDrawArgument.argSetBackColor;
            }
            dValue = teLineWidth.Value;
            dValue = (1 - dValue / 100) * 255;
            foreach (AxKoDrawLib.AxKoDraw ko in wnds.KoWindows)
            {
                AxKoDrawLib.AxKoDraw curko = ko as AxKoDrawLib.AxKoDraw;
                curko.KoSetParam((Int32)firsArg, (Int32)lastArg, (int)dValue);
            }
            foreach (AxKoDrawLib.AxKoDraw ko in wnds.KoWindows)
            {
                AxKoDrawLib.AxKoDraw curko = ko as AxKoDrawLib.AxKoDraw;
                curko.KoSetParam(25, 2, (int)dValue);
                curko.KoSetParam(24, 2, (int)dValue);
                curko.KoSetParam(27, 2, (int)dValue);
                curko.KoSetParam(26, 2, (int)dValue);
                curko.KoSetParam(28, 2, (int)dValue);
            }
            firsArg = KodarwParam;
            lastArg = EDrawArgument.argSetAlpha;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                firsArg = EDrawArgument.argSetAlpha;
                lastArg = EDrawArgument.argSetBackColor;
            }
            dValue = teLineWidth.Value;
            dValue = (1 - dValue / 100) * 255;
            MultipleScreen.KoSetParam((Int32)firsArg, (Int32)lastArg, (int)dValue);
            MultipleScreen.KoSetParam(25, 2, (int)dValue);
            MultipleScreen.KoSetParam(24, 2, (int)dValue);
            MultipleScreen.KoSetParam(27, 2, (int)dValue);
            MultipleScreen.KoSetParam(26, 2, (int)dValue);
            MultipleScreen.KoSetParam(28, 2, (int)dValue);
            // The selected camera repeats both stages. Without a selected camera or KoWnd, the
            // per-screen arrays keep their old values.
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.KoWnd != null)
                {
                    firsArg = KodarwParam;
                    lastArg = EDrawArgument.argSetCalcAlphe;
                    if (KodarwParam == EDrawArgument.argSetBackColor)
                    {
                        firsArg = EDrawArgument.argSetCalcAlphe;
                        lastArg = EDrawArgument.argSetBackColor;
                    }
                    dValue = teLineWidth.Value;
                    dValue = (1 - dValue / 100) * 255;
                    frame.SelectedCam.KoWnd.KoSetParam((Int32)firsArg, (Int32)lastArg, (int)dValue);
                    frame.SelectedCam.KoWnd.KoSetSelectedEntityParam(2, (int)dValue, 0);
                    frame.SelectedCam.KoWnd.KoSetSelectedEntityParam(53, (int)dValue, 0);
                    int vj = 0;
                    foreach (oComponent.PanelEx PanelScreen in frame.openCams.DispalyScreens)
                    {
                        if (PanelScreen.Selected == true)
                        {
                            vj = PanelScreen.Index;
                        }
                    }
                    // The arrays store the raw slider percentage, not the converted value. A
                    // slider at 40 stores 40 while 153 is sent to the controls.
                    frame.MeasuresetTeLineParentVaule[vj] = teLineWidth.Value;
                    firsArg = KodarwParam;
                    lastArg = EDrawArgument.argSetAlpha;
                    if (KodarwParam == EDrawArgument.argSetBackColor)
                    {
                        firsArg = EDrawArgument.argSetAlpha;
                        lastArg = EDrawArgument.argSetBackColor;
                    }
                    dValue = teLineWidth.Value;
                    dValue = (1 - dValue / 100) * 255;
                    frame.SelectedCam.KoWnd.KoSetParam((Int32)firsArg, (Int32)lastArg, (int)dValue);
                    frame.SelectedCam.KoWnd.KoSetParam(25, 2, (int)dValue);
                    frame.SelectedCam.KoWnd.KoSetParam(24, 2, (int)dValue);
                    frame.SelectedCam.KoWnd.KoSetParam(27, 2, (int)dValue);
                    frame.SelectedCam.KoWnd.KoSetParam(26, 2, (int)dValue);
                    frame.SelectedCam.KoWnd.KoSetParam(28, 2, (int)dValue);
                    vj = 0;
                    foreach (oComponent.PanelEx PanelScreen in frame.openCams.DispalyScreens)
                    {
                        if (PanelScreen.Selected == true)
                        {
                            vj = PanelScreen.Index;
                        }
                    }
                    // The draw-side array gets the same raw value at the same vj, recomputed from
                    // the last selected display panel, or 0 if none is selected.
                    frame.drawsetTeLineParentVaule[vj] = teLineWidth.Value;

                }
            }
        }

    }
    #endregion
}
