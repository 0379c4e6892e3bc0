/*
 * Maps the index picked in the drawTool toolbar to a drawing setup: a function mode, an entity
 * type and sometimes an extra numeric or string parameter. The MainForm flag IsIPCAM_mode chooses
 * where the setup goes. When it is 0, the settings go to MultipleScreen; otherwise they go to the
 * KoWnd of the camera currently selected in frame. Each path first prepares its target (working
 * mode and mouse state, or cursor, message window and zoom), then runs a switch that marks the
 * matching toolbar button and sends the settings. Any exception along the way ends in
 * MsgFromIni2(55). Indices 0 to 35 produce the same settings on both targets, while the two stamp
 * tools at 36 and 37 are only set up on the camera path.
 */
using System;
using System.Windows.Forms;
using System.Text;

using AxKoDrawLib;
using Newtonsoft.Json;
using Veltetec.oComponent;

using Veltetec.oTool.TheUpperToolbar;
using Veltetec.oTool;
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        #region toolbar

        #region Toolbar Func

        /// <summary>
        /// Runs on every change of drawTool.SelectedIndex and pushes the chosen tool to whichever
        /// drawing surface is active. It keeps no state of its own beyond what it writes into the
        /// controls. Each call works from scratch, so every matched index sends function mode 0 and
        /// its entity type again rather than relying on what the previous selection left behind.
        /// </summary>
        private void drawTool_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The whole handler sits in one try block. A failure in any call, such as an invalid
            // cast of a toolbar button to oButton or a null camera window, skips the remaining
            // settings and lands in the catch at the end.
            try
            {
                // Only cases 7 to 14 send subParam to the control, and each of them assigns it
                // first. This starting value therefore never reaches the control on its own.
                Int32 subParam = 0;
                // A value of 0 selects the MultipleScreen drawing control. Any other value,
                // including negative ones, takes the camera path in the else branch.
                if (IsIPCAM_mode == 0)
                {
                    // Reading the working mode first means KoSetWorkingMode(4) is only issued when
                    // the control is in some other mode, so repeated tool picks do not set a mode
                    // that is already 4.
                    if (4 != MultipleScreen.KoGetWorkingMode()) MultipleScreen.KoSetWorkingMode(4);
                    // The mouse state is set before the switch, so it is applied even when the
                    // index matches no case or is 36 or 37.
                    MultipleScreen.KoSetMouseState(0);//20190307 圖形單步
                    subParam = 0;
                    // Indices outside 0 to 37, such as -1 when nothing is selected, match no case.
                    // They leave only the working-mode and mouse-state changes made above.
                    switch (drawTool.SelectedIndex)
                    {
                        // Every tool case follows the same order: the three FindControl calls on
                        // objectTool, DocobjectTool and tabPage, then marking the matching button
                        // as Selected, then function mode 0, then the entity type. If the button
                        // is not an oButton, the cast throws and control goes to the catch before
                        // the mode and type are sent.
                        case 0: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt0)).Selected = true;
                            // Function mode 0 is sent before the entity type in each case. The
                            // cases that also set a numeric parameter send it only after the type.
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(1);
                            break;
                        // Index 1 selects entity type 14. Button index and entity type number are
                        // independent, so the number sent cannot be derived from SelectedIndex and
                        // must be read from this table.
                        case 1: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt1)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(14);
                            break;
                        case 2: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt2)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(15);
                            break;
                        case 3: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt3)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(14);
                            break;
                        case 4: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt4)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(16);
                            break;
                        case 5: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt5)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(40);
                            // Besides entity type 40, this tool writes 1 to parameter 31, after
                            // the type is set. It is the only case in this switch that writes
                            // parameter 31.
                            MultipleScreen.KoSetParam(31, 0, 1);
                            break;
                        case 6: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt6)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(12);
                            // Entity type 12 comes with parameter 38 set to 1, again written after
                            // the type. This is the only case here that touches parameter 38.
                            MultipleScreen.KoSetParam(38, 0, 1);
                            break;
                        case 7: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt7)).Selected = true;
                            // Cases 7 to 14 share one pattern: entity type 4, 17 or 18, plus
                            // parameter 7 whose value comes from subParam. For type 4, indices 7,
                            // 8 and 9 send 0, 2 and 3, so index 8 gives entity type 4 followed by
                            // parameter 7 equal to 2.
                            subParam = 0;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(4);
                            // Parameter 7 is written after the entity type, in the same order used
                            // for parameters 31 and 38 above.
                            MultipleScreen.KoSetParam(7, 0, subParam);
                            break;
                        case 8: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt8)).Selected = true;
                            // subParam is assigned before the function mode and type are sent, but
                            // it only reaches the control after them, as the third argument of
                            // KoSetParam(7, 0, ...).
                            subParam = 2;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(4);
                            MultipleScreen.KoSetParam(7, 0, subParam);
                            break;
                        case 9: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt9)).Selected = true;
                            subParam = 3;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(4);
                            MultipleScreen.KoSetParam(7, 0, subParam);
                            break;
                        case 10: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt10)).Selected = true;
                            subParam = 0;
                            MultipleScreen.KoSetFunctionMode(0);
                            // Indices 10, 11 and 12 repeat the 0, 2, 3 sequence for entity type
                            // 17. For example, index 12 sends type 17 and then parameter 7 equal
                            // to 3.
                            MultipleScreen.KoSetEntityType(17);
                            MultipleScreen.KoSetParam(7, 0, subParam);
                            break;
                        case 11: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt11)).Selected = true;
                            subParam = 2;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(17);
                            MultipleScreen.KoSetParam(7, 0, subParam);
                            break;
                        case 12: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt12)).Selected = true;
                            subParam = 3;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(17);
                            MultipleScreen.KoSetParam(7, 0, subParam);
                            break;
                        case 13: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt13)).Selected = true;
                            subParam = 0;
                            MultipleScreen.KoSetFunctionMode(0);
                            // Entity type 18 has only two variants: index 13 with parameter 7
                            // equal to 0 and index 14 with 2. There is no value-3 case as there is
                            // for types 4 and 17.
                            MultipleScreen.KoSetEntityType(18);
                            MultipleScreen.KoSetParam(7, 0, subParam);
                            break;
                        case 14: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt14)).Selected = true;
                            subParam = 2;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(18);
                            MultipleScreen.KoSetParam(7, 0, subParam);
                            break;
                        case 15: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt15)).Selected = true;
                            // From index 15 through 35, each case sets only function mode 0 and an
                            // entity type, with no extra parameter. The index-to-type mapping is
                            // not in order; for example, index 16 gives type 7 and index 19 gives
                            // type 8.
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(21);
                            break;
                        case 16: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt16)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(7);
                            break;
                        case 17: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt17)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(22);
                            break;
                        case 18: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt18)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(19);
                            break;
                        case 19: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt19)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(8);
                            break;
                        case 20: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt20)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(24);
                            break;
                        case 21: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt21)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(25);
                            break;
                        case 22: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt22)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(33);
                            break;
                        case 23: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt23)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(26);
                            break;
                        case 24: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt24)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(28);
                            break;
                        case 25: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt25)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(29);
                            break;
                        case 26: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt26)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(32);
                            break;
                        case 27: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt27)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(30);
                            break;
                        case 28: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt28)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(38);
                            break;
                        case 29: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt29)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(35);
                            break;
                        case 30: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt30)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(39);
                            break;
                        case 31: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt31)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(36);
                            break;
                        case 32: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt32)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(31);
                            break;
                        case 33: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt33)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(34);
                            break;
                        case 34: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt34)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(27);
                            break;
                        case 35: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt35)).Selected = true;
                            MultipleScreen.KoSetFunctionMode(0);
                            MultipleScreen.KoSetEntityType(37);
                            break;

                        // In this branch indices 36 and 37 break at once. No button is marked and
                        // no function mode, entity type or parameter is sent, so the control keeps
                        // the tool it had, with only the working mode and mouse state refreshed.
                        case 36:
                            break;
                        case 37:
                            break;
                    }
                }
                else
                {
                    // frame.SelectedCam gives the camera whose drawing window receives the
                    // settings. When it is null the handler returns before any button is marked,
                    // so the toolbar index has changed without any tool being applied.
                    CamUi cam = frame.SelectedCam;
                    if (cam == null) return;
                    // The camera cursor is switched to CursorFunc_KodrawMouseIco before the
                    // switch. It is therefore set for every index, including ones no case handles.
                    cam.CursorFunction = CursorFunction.CursorFunc_KodrawMouseIco;
                    // The handle from KoGetViewHWnd is cast to IntPtr and stored on the camera. It
                    // is read again on each selection rather than cached, so the stored value
                    // follows the view window as it is at the moment a tool is picked.
                    cam.HwndSystemMsg = (IntPtr)cam.KoWnd.KoGetViewHWnd();// 單步時開啟 cam.HwndSystemMsg, 若為0 則關閉
                    // Parameter 23 receives cam.GetZoomRateToKodraw, read at the moment of
                    // selection, before any tool is set. The MultipleScreen path has no matching
                    // step.
                    cam.KoWnd.KoSetParam(23, 0, cam.GetZoomRateToKodraw);
                    // As on the other path, subParam is only sent by cases 7 to 14, each of which
                    // assigns it first.
                    subParam = 0;
                    // Cases 0 to 35 repeat the MultipleScreen table with the same entity types and
                    // parameters, but send them to cam.KoWnd. A change to one table must be copied
                    // to the other, or the two modes will give different tools for the same
                    // button.
                    switch (drawTool.SelectedIndex)
                    {
                        // Same order as the MultipleScreen cases: FindControl calls, then the
                        // button, then function mode 0 and the entity type. A failed button cast
                        // stops before the mode or type reaches the camera window, although the
                        // cursor, handle and zoom above are already set.
                        case 0: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt0)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            // Index 0 maps to entity type 1 here, the same value as MultipleScreen
                            // case 0.
                            cam.KoWnd.KoSetEntityType(1);
                            break;
                        case 1: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt1)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(14);
                            break;
                        case 2: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt2)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(15);
                            break;
                        case 3: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt3)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(14);
                            break;
                        case 4: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt4)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(16);
                            break;
                        case 5: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt5)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(40);
                            // Parameter 31 is written after entity type 40, as in MultipleScreen
                            // case 5.
                            cam.KoWnd.KoSetParam(31, 0, 1);
                            break;
                        case 6: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt6)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(12);
                            // Parameter 38 follows entity type 12, matching MultipleScreen case 6.
                            cam.KoWnd.KoSetParam(38, 0, 1);
                            break;
                        case 7: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt7)).Selected = true;
                            // Indices 7, 8 and 9 send entity type 4 with parameter 7 equal to 0, 2
                            // and 3. Indices 10 to 12 and 13 to 14 repeat this for types 17 and
                            // 18.
                            subParam = 0;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(4);
                            cam.KoWnd.KoSetParam(7, 0, subParam);
                            break;
                        case 8: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt8)).Selected = true;
                            subParam = 2;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(4);
                            cam.KoWnd.KoSetParam(7, 0, subParam);
                            break;
                        case 9: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt9)).Selected = true;
                            subParam = 3;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(4);
                            cam.KoWnd.KoSetParam(7, 0, subParam);
                            break;
                        case 10: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt10)).Selected = true;
                            subParam = 0;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(17);
                            cam.KoWnd.KoSetParam(7, 0, subParam);
                            break;
                        case 11: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt11)).Selected = true;
                            subParam = 2;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(17);
                            cam.KoWnd.KoSetParam(7, 0, subParam);
                            break;
                        case 12: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt12)).Selected = true;
                            subParam = 3;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(17);
                            cam.KoWnd.KoSetParam(7, 0, subParam);
                            break;
                        case 13: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt13)).Selected = true;
                            subParam = 0;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(18);
                            cam.KoWnd.KoSetParam(7, 0, subParam);
                            break;
                        case 14: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt14)).Selected = true;
                            subParam = 2;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(18);
                            cam.KoWnd.KoSetParam(7, 0, subParam);
                            break;
                        case 15: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt15)).Selected = true;
                            // Indices 15 to 35 set only function mode 0 and an entity type on the
                            // camera window, with the same numbers as the MultipleScreen cases.
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(21);
                            break;
                        case 16: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt16)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(7);
                            break;
                        case 17: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt17)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(22);
                            break;
                        case 18: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt18)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(19);
                            break;
                        case 19: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt19)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(8);
                            break;
                        case 20: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt20)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(24);
                            break;
                        case 21: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt21)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(25);
                            break;
                        case 22: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt22)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(33);
                            break;
                        case 23: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt23)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(26);
                            break;
                        case 24: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt24)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(28);
                            break;
                        case 25: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt25)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(29);
                            break;
                        case 26: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt26)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(32);
                            break;
                        case 27: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt27)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(30);
                            break;
                        case 28: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt28)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(38);
                            break;
                        case 29: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt29)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(35);
                            break;
                        case 30: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt30)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(39);
                            break;
                        case 31: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt31)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(36);
                            break;
                        case 32: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt32)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(31);
                            break;
                        case 33: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt33)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(34);
                            break;
                        case 34: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt34)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(27);
                            break;
                        case 35: FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt35)).Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(37);
                            break;

                        // Index 36 is a stamp tool handled only on the camera path. It first sets
                        // parameter 32 to 2, passes the image file path as string parameter 33,
                        // and sets parameters 21 and 22 to 1. Only after these does it select
                        // function mode 0 and entity type 11.
                        case 36:
                            FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt36)).Selected = true;
                            cam.KoWnd.KoSetParam(32, 0, 2);
                            // The path is Application.StartupPath, the folder of the running
                            // executable, followed by data\Stamp\dui.png. With a StartupPath of
                            // C:\App it becomes C:\App\data\Stamp\dui.png, since each doubled
                            // backslash in the literal is one character.
                            StringBuilder png2 = new StringBuilder();
                            png2.AppendFormat("{0}\\data\\Stamp\\dui.png", System.Windows.Forms.Application.StartupPath);
                            // KoSetStringParam is the only string setter in this handler.
                            // Parameter 33 receives the complete path text as built above.
                            cam.KoWnd.KoSetStringParam(33, 0, png2.ToString());
                            cam.KoWnd.KoSetParam(21, 0, 1);
                            // Parameters 21 and 22 are written as 1 on every stamp pick, so a
                            // value changed elsewhere is set back to 1 each time a stamp is
                            // chosen.
                            cam.KoWnd.KoSetParam(22, 0, 1);
                            // The image path and params 21, 22 and 32 are all pushed before
                            // the function mode and entity type. Cases 5 and 6 do the reverse,
                            // setting their param after the type. Keep this order if the stamp
                            // setup is changed.
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(11);           //印章為ICON類型
                            break;
                        // Index 37 repeats the index 36 setup step for step, and only the image
                        // file differs: cuo.png in the same data\Stamp folder. Both stamps become
                        // entity type 11 and differ only by the path in parameter 33.
                        case 37:
                            FindControl(objectTool); FindControl(DocobjectTool); FindControl(tabPage);
                            ((oButton)(drawTool.Bt37)).Selected = true;
                            cam.KoWnd.KoSetParam(32, 0, 2);
                            // png3 is a separate builder from png2. Variables declared in
                            // different switch sections share the switch block's scope, which is
                            // why the two builders need different names.
                            StringBuilder png3 = new StringBuilder();
                            png3.AppendFormat("{0}\\data\\Stamp\\cuo.png", System.Windows.Forms.Application.StartupPath);
                            cam.KoWnd.KoSetStringParam(33, 0, png3.ToString());
                            cam.KoWnd.KoSetParam(21, 0, 1);
                            cam.KoWnd.KoSetParam(22, 0, 1);
                            // Function mode and entity type come last here too, after all four
                            // stamp parameters.
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(11);           //印章為ICON類型
                            break;
                    }
                }
            }
            catch
            {
                // Any exception from the steps above is caught without being inspected, and
                // MsgFromIni2 is called with 55. Settings sent before the failure stay in place.
                // On the camera path, for example, the cursor, handle and zoom may already be
                // changed while no entity type has been set.
                MsgFromIni2(55);
            }
        }
        #endregion
    }
        #endregion
}
