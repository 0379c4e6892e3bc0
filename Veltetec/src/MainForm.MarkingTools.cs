/*
 * Reacts to a selection change on the MarkingTools strip by reconfiguring the drawing engine of
 * the currently selected camera view. The handler first puts that view back into an arrow-cursor
 * state, with messages routed to the engine's view window and the current zoom rate pushed to the
 * engine. It then branches on the selected index. For indices 0 to 12, a selected button loads one
 * stamp image and an entity type into the engine, and an unselected button hands input back to the
 * video window with a hand cursor. Index 13 removes a size.dat file instead. Any exception raised
 * anywhere in the handler is caught and reported through MsgFromIni2(55).
 */
using System;
using System.IO;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Veltetec.oComponent;
using Veltetec.oTool;
using Veltetec.oTool.TheUpperToolbar;
namespace Veltetec {
    public partial class MainForm : KoPaLayoutForm, IMessageFilter {
        /// <summary>
        /// Event handler wired to MarkingTools' selection change; it does nothing when no camera is
        /// selected, and the switch has no default, so an index below 0 or above 13 only performs
        /// the common reset steps before the switch.
        /// </summary>
        private void MarkingTools_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                // The camera is read once from frame.SelectedCam, and every engine call below goes
                // to that instance's KoWnd, so the stamp settings apply only to the view that was
                // selected when the event fired.
                CamUi camUi = this.frame.SelectedCam;
                if (camUi != null) {
                    // These three reset steps run for every index, including index 13 and indices
                    // outside the switch, so any selection change leaves the view in arrow mode,
                    // aimed at the engine's view window, before a branch adjusts it further.
                    camUi.CursorFunction = CursorFunction.Arrow;
                    // The view handle from KoGetViewHWnd is cast to IntPtr and stored as the
                    // message target; the unselected branches below later replace it with
                    // HwndVideo.
                    camUi.HwndSystemMsg = (IntPtr)camUi.KoWnd.KoGetViewHWnd();
                    // Passes the view's current GetZoomRateToKodraw value under parameter 23 so
                    // the engine works at the same zoom the view is showing before any mode change
                    // is made.
                    camUi.KoWnd.KoSetParam(23, 0, camUi.GetZoomRateToKodraw);
                    // Each case from 0 to 12 tests the matching Bt0 to Bt12 button and shares the
                    // same sequence; only the image file name differs between cases.
                    switch (this.MarkingTools.SelectedIndex) {
                        case 0:
                            // The branch depends on the button's Selected state rather than on the
                            // index alone, so choosing the same index again with the button
                            // deselected takes the else path and leaves stamp mode.
                            if (this.MarkingTools.Bt0.Selected) {
                                // FindControl is applied to objectTool, DocobjectTool and tabPage,
                                // in that order, before the engine is configured; every stamp case
                                // and case 13 repeat the same three calls.
                                FindControl(this.objectTool);
                                FindControl(this.DocobjectTool);
                                FindControl(this.tabPage);
                                // After the FindControl calls the button's Selected flag is set to
                                // true again, so it is true when the engine calls below run.
                                this.MarkingTools.Bt0.Selected = true;
                                // Parameter 32 is set to 2 before the image path is sent under
                                // string parameter 33; every stamp case keeps this order.
                                camUi.KoWnd.KoSetParam(32, 0, 2);
                                StringBuilder stringBuilder = new StringBuilder();
                                // The path is built from Application.StartupPath with a fixed
                                // relative part, for example a StartupPath of C:\App gives
                                // C:\App\data\Stamp\dui.png; whether the file exists is not
                                // checked here.
                                stringBuilder.AppendFormat("{0}\\data\\Stamp\\dui.png", Application.StartupPath);
                                // The image path is handed to the engine as string parameter 33,
                                // and this string is the only value that changes from one stamp
                                // case to the next.
                                camUi.KoWnd.KoSetStringParam(33, 0, stringBuilder.ToString());
                                // The UI thread blocks for 300 ms after the image path is sent and
                                // before parameters 21 and 22 are written, and every stamp case
                                // waits at this same point.
                                Thread.Sleep(300);
                                // Parameters 21 and 22 are both set to 1 after the pause, then
                                // function mode 0 and entity type 11 are applied last.
                                camUi.KoWnd.KoSetParam(21, 0, 1);
                                camUi.KoWnd.KoSetParam(22, 0, 1);
                                // Function mode 0 here contrasts with mode 6 in the deselected
                                // branch; these two values are the only modes this handler sets.
                                camUi.KoWnd.KoSetFunctionMode(0);
                                camUi.KoWnd.KoSetEntityType(11);
                            } else {
                                // Deselecting reverses the reset done above: mode 6 is set,
                                // messages go to HwndVideo instead of the engine's view window,
                                // and the cursor becomes Hand instead of Arrow.
                                camUi.KoWnd.KoSetFunctionMode(6);
                                camUi.HwndSystemMsg = camUi.HwndVideo;
                                camUi.CursorFunction = CursorFunction.Hand;
                            }
                            break;
                        // Same sequence as case 0, checking Bt1 and loading cuo.png from the same
                        // data\Stamp folder.
                        case 1:
                            if (this.MarkingTools.Bt1.Selected) {
                                FindControl(this.objectTool);
                                FindControl(this.DocobjectTool);
                                FindControl(this.tabPage);
                                this.MarkingTools.Bt1.Selected = true;
                                camUi.KoWnd.KoSetParam(32, 0, 2);
                                StringBuilder stringBuilder2 = new StringBuilder();
                                stringBuilder2.AppendFormat("{0}\\data\\Stamp\\cuo.png", Application.StartupPath);
                                camUi.KoWnd.KoSetStringParam(33, 0, stringBuilder2.ToString());
                                Thread.Sleep(300);
                                camUi.KoWnd.KoSetParam(21, 0, 1);
                                camUi.KoWnd.KoSetParam(22, 0, 1);
                                camUi.KoWnd.KoSetFunctionMode(0);
                                camUi.KoWnd.KoSetEntityType(11);
                            } else {
                                camUi.KoWnd.KoSetFunctionMode(6);
                                camUi.HwndSystemMsg = camUi.HwndVideo;
                                camUi.CursorFunction = CursorFunction.Hand;
                            }
                            break;
                        // Same sequence as case 0, checking Bt2 and loading sanjiao.png.
                        case 2:
                            if (this.MarkingTools.Bt2.Selected) {
                                FindControl(this.objectTool);
                                FindControl(this.DocobjectTool);
                                FindControl(this.tabPage);
                                this.MarkingTools.Bt2.Selected = true;
                                camUi.KoWnd.KoSetParam(32, 0, 2);
                                StringBuilder stringBuilder3 = new StringBuilder();
                                stringBuilder3.AppendFormat("{0}\\data\\Stamp\\sanjiao.png", Application.StartupPath);
                                camUi.KoWnd.KoSetStringParam(33, 0, stringBuilder3.ToString());
                                Thread.Sleep(300);
                                camUi.KoWnd.KoSetParam(21, 0, 1);
                                camUi.KoWnd.KoSetParam(22, 0, 1);
                                camUi.KoWnd.KoSetFunctionMode(0);
                                camUi.KoWnd.KoSetEntityType(11);
                            } else {
                                camUi.KoWnd.KoSetFunctionMode(6);
                                camUi.HwndSystemMsg = camUi.HwndVideo;
                                camUi.CursorFunction = CursorFunction.Hand;
                            }
                            break;
                        // Same sequence as case 0, checking Bt3 and loading yuan.png.
                        case 3:
                            if (this.MarkingTools.Bt3.Selected) {
                                FindControl(this.objectTool);
                                FindControl(this.DocobjectTool);
                                FindControl(this.tabPage);
                                this.MarkingTools.Bt3.Selected = true;
                                camUi.KoWnd.KoSetParam(32, 0, 2);
                                StringBuilder stringBuilder4 = new StringBuilder();
                                stringBuilder4.AppendFormat("{0}\\data\\Stamp\\yuan.png", Application.StartupPath);
                                camUi.KoWnd.KoSetStringParam(33, 0, stringBuilder4.ToString());
                                Thread.Sleep(300);
                                camUi.KoWnd.KoSetParam(21, 0, 1);
                                camUi.KoWnd.KoSetParam(22, 0, 1);
                                camUi.KoWnd.KoSetFunctionMode(0);
                                camUi.KoWnd.KoSetEntityType(11);
                            } else {
                                camUi.KoWnd.KoSetFunctionMode(6);
                                camUi.HwndSystemMsg = camUi.HwndVideo;
                                camUi.CursorFunction = CursorFunction.Hand;
                            }
                            break;
                        // Same sequence as case 0, checking Bt4 and loading wenhao.png.
                        case 4:
                            if (this.MarkingTools.Bt4.Selected) {
                                FindControl(this.objectTool);
                                FindControl(this.DocobjectTool);
                                FindControl(this.tabPage);
                                this.MarkingTools.Bt4.Selected = true;
                                camUi.KoWnd.KoSetParam(32, 0, 2);
                                StringBuilder stringBuilder5 = new StringBuilder();
                                stringBuilder5.AppendFormat("{0}\\data\\Stamp\\wenhao.png", Application.StartupPath);
                                camUi.KoWnd.KoSetStringParam(33, 0, stringBuilder5.ToString());
                                Thread.Sleep(300);
                                camUi.KoWnd.KoSetParam(21, 0, 1);
                                camUi.KoWnd.KoSetParam(22, 0, 1);
                                camUi.KoWnd.KoSetFunctionMode(0);
                                camUi.KoWnd.KoSetEntityType(11);
                            } else {
                                camUi.KoWnd.KoSetFunctionMode(6);
                                camUi.HwndSystemMsg = camUi.HwndVideo;
                                camUi.CursorFunction = CursorFunction.Hand;
                            }
                            break;
                        // Same sequence as case 0, checking Bt5 and loading gantan.png.
                        case 5:
                            if (this.MarkingTools.Bt5.Selected) {
                                FindControl(this.objectTool);
                                FindControl(this.DocobjectTool);
                                FindControl(this.tabPage);
                                this.MarkingTools.Bt5.Selected = true;
                                camUi.KoWnd.KoSetParam(32, 0, 2);
                                StringBuilder stringBuilder6 = new StringBuilder();
                                stringBuilder6.AppendFormat("{0}\\data\\Stamp\\gantan.png", Application.StartupPath);
                                camUi.KoWnd.KoSetStringParam(33, 0, stringBuilder6.ToString());
                                Thread.Sleep(300);
                                camUi.KoWnd.KoSetParam(21, 0, 1);
                                camUi.KoWnd.KoSetParam(22, 0, 1);
                                camUi.KoWnd.KoSetFunctionMode(0);
                                camUi.KoWnd.KoSetEntityType(11);
                            } else {
                                camUi.KoWnd.KoSetFunctionMode(6);
                                camUi.HwndSystemMsg = camUi.HwndVideo;
                                camUi.CursorFunction = CursorFunction.Hand;
                            }
                            break;
                        // Same sequence as case 0, checking Bt6 and loading jiahao.png.
                        case 6:
                            if (this.MarkingTools.Bt6.Selected) {
                                FindControl(this.objectTool);
                                FindControl(this.DocobjectTool);
                                FindControl(this.tabPage);
                                this.MarkingTools.Bt6.Selected = true;
                                camUi.KoWnd.KoSetParam(32, 0, 2);
                                StringBuilder stringBuilder7 = new StringBuilder();
                                stringBuilder7.AppendFormat("{0}\\data\\Stamp\\jiahao.png", Application.StartupPath);
                                camUi.KoWnd.KoSetStringParam(33, 0, stringBuilder7.ToString());
                                Thread.Sleep(300);
                                camUi.KoWnd.KoSetParam(21, 0, 1);
                                camUi.KoWnd.KoSetParam(22, 0, 1);
                                camUi.KoWnd.KoSetFunctionMode(0);
                                camUi.KoWnd.KoSetEntityType(11);
                            } else {
                                camUi.KoWnd.KoSetFunctionMode(6);
                                camUi.HwndSystemMsg = camUi.HwndVideo;
                                camUi.CursorFunction = CursorFunction.Hand;
                            }
                            break;
                        // Same sequence as case 0, checking Bt7 and loading jianhao.png.
                        case 7:
                            if (this.MarkingTools.Bt7.Selected) {
                                FindControl(this.objectTool);
                                FindControl(this.DocobjectTool);
                                FindControl(this.tabPage);
                                this.MarkingTools.Bt7.Selected = true;
                                camUi.KoWnd.KoSetParam(32, 0, 2);
                                StringBuilder stringBuilder8 = new StringBuilder();
                                stringBuilder8.AppendFormat("{0}\\data\\Stamp\\jianhao.png", Application.StartupPath);
                                camUi.KoWnd.KoSetStringParam(33, 0, stringBuilder8.ToString());
                                Thread.Sleep(300);
                                camUi.KoWnd.KoSetParam(21, 0, 1);
                                camUi.KoWnd.KoSetParam(22, 0, 1);
                                camUi.KoWnd.KoSetFunctionMode(0);
                                camUi.KoWnd.KoSetEntityType(11);
                            } else {
                                camUi.KoWnd.KoSetFunctionMode(6);
                                camUi.HwndSystemMsg = camUi.HwndVideo;
                                camUi.CursorFunction = CursorFunction.Hand;
                            }
                            break;
                        // Same sequence as case 0, checking Bt8 and loading you.png.
                        case 8:
                            if (this.MarkingTools.Bt8.Selected) {
                                FindControl(this.objectTool);
                                FindControl(this.DocobjectTool);
                                FindControl(this.tabPage);
                                this.MarkingTools.Bt8.Selected = true;
                                camUi.KoWnd.KoSetParam(32, 0, 2);
                                StringBuilder stringBuilder9 = new StringBuilder();
                                stringBuilder9.AppendFormat("{0}\\data\\Stamp\\you.png", Application.StartupPath);
                                camUi.KoWnd.KoSetStringParam(33, 0, stringBuilder9.ToString());
                                Thread.Sleep(300);
                                camUi.KoWnd.KoSetParam(21, 0, 1);
                                camUi.KoWnd.KoSetParam(22, 0, 1);
                                camUi.KoWnd.KoSetFunctionMode(0);
                                camUi.KoWnd.KoSetEntityType(11);
                            } else {
                                camUi.KoWnd.KoSetFunctionMode(6);
                                camUi.HwndSystemMsg = camUi.HwndVideo;
                                camUi.CursorFunction = CursorFunction.Hand;
                            }
                            break;
                        // Same sequence as case 0, checking Bt9 and loading liang.png.
                        case 9:
                            if (this.MarkingTools.Bt9.Selected) {
                                FindControl(this.objectTool);
                                FindControl(this.DocobjectTool);
                                FindControl(this.tabPage);
                                this.MarkingTools.Bt9.Selected = true;
                                camUi.KoWnd.KoSetParam(32, 0, 2);
                                StringBuilder stringBuilder10 = new StringBuilder();
                                stringBuilder10.AppendFormat("{0}\\data\\Stamp\\liang.png", Application.StartupPath);
                                camUi.KoWnd.KoSetStringParam(33, 0, stringBuilder10.ToString());
                                Thread.Sleep(300);
                                camUi.KoWnd.KoSetParam(21, 0, 1);
                                camUi.KoWnd.KoSetParam(22, 0, 1);
                                camUi.KoWnd.KoSetFunctionMode(0);
                                camUi.KoWnd.KoSetEntityType(11);
                            } else {
                                camUi.KoWnd.KoSetFunctionMode(6);
                                camUi.HwndSystemMsg = camUi.HwndVideo;
                                camUi.CursorFunction = CursorFunction.Hand;
                            }
                            break;
                        // Same sequence as case 0, checking Bt10 and loading cha.png.
                        case 10:
                            if (this.MarkingTools.Bt10.Selected) {
                                FindControl(this.objectTool);
                                FindControl(this.DocobjectTool);
                                FindControl(this.tabPage);
                                this.MarkingTools.Bt10.Selected = true;
                                camUi.KoWnd.KoSetParam(32, 0, 2);
                                StringBuilder stringBuilder11 = new StringBuilder();
                                stringBuilder11.AppendFormat("{0}\\data\\Stamp\\cha.png", Application.StartupPath);
                                camUi.KoWnd.KoSetStringParam(33, 0, stringBuilder11.ToString());
                                Thread.Sleep(300);
                                camUi.KoWnd.KoSetParam(21, 0, 1);
                                camUi.KoWnd.KoSetParam(22, 0, 1);
                                camUi.KoWnd.KoSetFunctionMode(0);
                                camUi.KoWnd.KoSetEntityType(11);
                            } else {
                                camUi.KoWnd.KoSetFunctionMode(6);
                                camUi.HwndSystemMsg = camUi.HwndVideo;
                                camUi.CursorFunction = CursorFunction.Hand;
                            }
                            break;
                        // Same sequence as case 0, checking Bt11 and loading jige.png.
                        case 11:
                            if (this.MarkingTools.Bt11.Selected) {
                                FindControl(this.objectTool);
                                FindControl(this.DocobjectTool);
                                FindControl(this.tabPage);
                                this.MarkingTools.Bt11.Selected = true;
                                camUi.KoWnd.KoSetParam(32, 0, 2);
                                StringBuilder stringBuilder12 = new StringBuilder();
                                stringBuilder12.AppendFormat("{0}\\data\\Stamp\\jige.png", Application.StartupPath);
                                camUi.KoWnd.KoSetStringParam(33, 0, stringBuilder12.ToString());
                                Thread.Sleep(300);
                                camUi.KoWnd.KoSetParam(21, 0, 1);
                                camUi.KoWnd.KoSetParam(22, 0, 1);
                                camUi.KoWnd.KoSetFunctionMode(0);
                                camUi.KoWnd.KoSetEntityType(11);
                            } else {
                                camUi.KoWnd.KoSetFunctionMode(6);
                                camUi.HwndSystemMsg = camUi.HwndVideo;
                                camUi.CursorFunction = CursorFunction.Hand;
                            }
                            break;
                        // Same sequence as case 0, checking Bt12 and loading bujige.png; this is
                        // the last stamp case.
                        case 12:
                            if (this.MarkingTools.Bt12.Selected) {
                                FindControl(this.objectTool);
                                FindControl(this.DocobjectTool);
                                FindControl(this.tabPage);
                                this.MarkingTools.Bt12.Selected = true;
                                camUi.KoWnd.KoSetParam(32, 0, 2);
                                StringBuilder stringBuilder13 = new StringBuilder();
                                stringBuilder13.AppendFormat("{0}\\data\\Stamp\\bujige.png", Application.StartupPath);
                                camUi.KoWnd.KoSetStringParam(33, 0, stringBuilder13.ToString());
                                Thread.Sleep(300);
                                camUi.KoWnd.KoSetParam(21, 0, 1);
                                camUi.KoWnd.KoSetParam(22, 0, 1);
                                camUi.KoWnd.KoSetFunctionMode(0);
                                camUi.KoWnd.KoSetEntityType(11);
                            } else {
                                camUi.KoWnd.KoSetFunctionMode(6);
                                camUi.HwndSystemMsg = camUi.HwndVideo;
                                camUi.CursorFunction = CursorFunction.Hand;
                            }
                            break;
                        // Unlike the stamp cases, index 13 checks no button and makes no engine
                        // call beyond the common reset, so selecting it leaves the view in the
                        // arrow state set before the switch.
                        case 13:
                            FindControl(this.objectTool);
                            FindControl(this.DocobjectTool);
                            FindControl(this.tabPage);
                            // Application.ProductName is joined directly to "RegsvrDLL" with no
                            // separator, for example a product name of Veltetec gives
                            // C:\Windows\VeltetecRegsvrDLL\size.dat.
                            string text = "C:\\Windows\\" + Application.ProductName + "RegsvrDLL\\size.dat";
                            // The file is deleted only when it exists; when it is absent the case
                            // ends without calling MsgFromIni2.
                            if (File.Exists(text)) {
                                File.Delete(text);
                                // MsgFromIni2(66) is called only after File.Delete returns; if the
                                // delete throws, control jumps to the catch block and 55 is
                                // reported instead.
                                this.MsgFromIni2(66);
                            }
                            break;
                    }
                }
            } catch {
                // The bare catch handles every exception from the engine calls, the FindControl
                // calls and the file operations alike, so the caller never sees the error. All of
                // them are reported as MsgFromIni2(55), and any engine steps that ran before the
                // failure stay in effect.
                this.MsgFromIni2(55);
            }
        }
    }
}
