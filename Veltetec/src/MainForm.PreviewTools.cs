/*
 * Handles the main form's preview toolbar: choosing drawing tools, running camera tools, inserting
 * text and pictures, setting fonts and colours, taking screenshots and clipping the preview. Most
 * handlers first take frame.SelectedCam and return when it is null. They then call FindControl on
 * objectTool, DocobjectTool and tabPage, and drive the camera's drawing control (KoWnd) through
 * function-mode, entity-type, tool and parameter calls. Text insertion runs in two steps:
 * BtInsertFont subscribes to OnShowTextEdit, and each later event passes through
 * DocMultipleScreen_OnShowTextEdit, which shares instrfont, pt and m_bEdit between the event that
 * opens the input box and the event that commits its text. Fonts and rectangles pass between
 * managed structs and the control through unmanaged buffers that are allocated, filled and freed
 * within a single call.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Threading;
using System.Media;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using AxKoDrawLib;
using KoDrawLib;
using Timer = System.Threading.Timer;
using Veltetec.UI_MyWindow;
using Veltetec.oComponent;
using Veltetec.oTool;
using Veltetec.oTool.TheUpperToolbar;
using ZentatoType;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        #region 保持MainForm.cs中的代码怎么样就是怎么样的
        /// <summary>
        /// Runs when the drawing-tool strip changes selection. First the selected camera gets an
        /// arrow cursor, its system messages are routed to the drawing view, and its zoom rate is
        /// passed as parameter 23. The case for the new index then either arms a drawing entity,
        /// when that button is selected, or returns the view to mode 6. An index outside 0 to 21
        /// matches no case and gets only that reset.
        /// </summary>
        private void function_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Any exception inside, including one from a drawing-control call, is caught and
            // reported through MsgFromIni2(55), so the handler never throws back into the tool
            // strip.
            try
            {
                CamUi cam = frame.SelectedCam;
                // With no camera selected nothing changes, not even the cursor or the message
                // routing below.
                if (cam == null) return;
                // ----------------------------鼠标右键菜单
                cam.CursorFunction = CursorFunction.Arrow;
                // The view handle comes back as an integer and is cast to IntPtr so messages go to
                // the drawing layer; the deselect branches below switch them back to HwndVideo.
                cam.HwndSystemMsg = (IntPtr)cam.KoWnd.KoGetViewHWnd();
                cam.KoWnd.KoSetParam(23, 0, cam.GetZoomRateToKodraw);
                // ------------------------------------------

                switch (function.SelectedIndex)
                {
                    case 0://选框
                        // Every case follows the same two-branch pattern. When its button is
                        // selected, FindControl is called on the three tool containers, the button
                        // is marked selected again, function mode 0 is set, and then the case's
                        // entity type is passed. Otherwise the view goes back to mode 6. To add a
                        // tool, copy a case and change only the button and the entity number.
                        if (function.Bt0.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            // Selected is set to true after the three FindControl calls, so the
                            // button ends up selected whatever those calls did.
                            function.Bt0.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(60);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            // In the deselected state the video window receives the system
                            // messages and the cursor becomes a hand, which undoes the arrow
                            // cursor and view handle set at the top.
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 1://铅笔
                        if (this.function.Bt1.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt1.Selected = true;
                            // As in every selected branch, the mode call comes before the
                            // entity-type call.
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(61);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 2://直线
                        if (function.Bt2.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt2.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(69);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 3://折线
                        if (function.Bt3.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt3.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(72);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 4://箭头线
                        if (function.Bt4.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt4.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(70);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 5://高亮线
                        if (function.Bt5.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt5.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(81);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 6://椭圆
                        if (function.Bt6.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt6.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(68);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 7://矩形
                        if (function.Bt7.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt7.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(80);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 8://聚光点
                        if (function.Bt8.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt8.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(66);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 9://橡皮
                        if (function.Bt9.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt9.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(67);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 10://文字
                        if (function.Bt10.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt10.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(75);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 11://弧线
                        if (function.Bt11.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt11.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(74);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 12://编辑
                        if (function.Bt12.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt12.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(76);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 13://视频标注
                        if (function.Bt13.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt13.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(71);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 14://抓取
                        if (function.Bt14.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt14.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(62);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 15://视频切割
                        if (function.Bt15.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt15.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(77);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 16://直尺
                        if (function.Bt16.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt16.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(63);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 17://虚线矩形
                        if (function.Bt17.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt17.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(82);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 18://虚线椭圆
                        if (function.Bt18.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt18.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(81);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 19://插入特殊字符
                        if (function.Bt19.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            // In this case the selected branch sets neither a function mode nor an
                            // entity type, so the control keeps the mode it already had.
                            function.Bt19.Selected = true;
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 20://水平标尺
                        if (function.Bt20.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt20.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(79);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                    case 21://带箭头椭圆
                        if (function.Bt21.Selected)
                        {
                            MainForm.FindControl(this.objectTool);
                            MainForm.FindControl(this.DocobjectTool);
                            MainForm.FindControl(this.tabPage);
                            function.Bt21.Selected = true;
                            cam.KoWnd.KoSetFunctionMode(0);
                            cam.KoWnd.KoSetEntityType(64);
                        }
                        else
                        {
                            cam.KoWnd.KoSetFunctionMode(6);
                            cam.HwndSystemMsg = cam.HwndVideo;
                            cam.CursorFunction = CursorFunction.Hand;
                        }
                        break;
                }
            }
            catch
            {
                // The number 55 selects the message that MsgFromIni2 shows; each try block in this
                // part uses the same one.
                MsgFromIni2(55);
            }
        }

        /// <summary>
        /// Runs when the camera tool strip changes selection. It clears the three tool containers,
        /// resets the cursor and message routing, then starts one drawing-control tool by number
        /// with function mode 6. An index outside 0 to 8 only performs the reset.
        /// </summary>
        private void toolsbar_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                CamUi cam = frame.SelectedCam;
                if (cam == null) return;
                MainForm.FindControl(this.objectTool);
                MainForm.FindControl(this.DocobjectTool);
                MainForm.FindControl(this.tabPage);
                cam.CursorFunction = CursorFunction.Arrow;
                cam.HwndSystemMsg = (IntPtr)cam.KoWnd.KoGetViewHWnd();
                switch (toolsbar.SelectedIndex)
                {
                    // The recorder case ends any running Recorder process before it starts the
                    // recorder tool.
                    case 0://小精灵

                        // Kills every process whose name is exactly Recorder (ProcessName has no
                        // .exe suffix). If Kill fails, for example on access denied, the exception
                        // skips the rest of this case and lands in the catch, so the tool is not
                        // started.
                        Process[] AP = Process.GetProcesses();
                        foreach (Process p in AP)
                        {
                            if (p.ProcessName == "Recorder")
                            {
                                p.Kill();
                            }
                        }
                        // The enum value is cast to int because KoUseTool takes the raw tool
                        // number, which the other cases pass directly.
                        eToolType Type = eToolType.eToolRecorder;
                        cam.KoWnd.KoUseTool((int)Type);
                        cam.KoWnd.KoSetFunctionMode(6);
                        break;
                    // Cases 1 to 4 set mode 6 before calling KoUseTool, while cases 0 and 5 to 8
                    // call KoUseTool first and then set mode 6.
                    case 1://三级镜头
                        cam.KoWnd.KoSetFunctionMode(6);
                        cam.KoWnd.KoUseTool(3);
                        break;
                    case 2://二级镜头
                        cam.KoWnd.KoSetFunctionMode(6);
                        cam.KoWnd.KoUseTool(2);
                        break;
                    case 3://一级镜头
                        cam.KoWnd.KoSetFunctionMode(6);
                        cam.KoWnd.KoUseTool(0);
                        break;
                    case 4://镜头中心
                        cam.KoWnd.KoSetFunctionMode(6);
                        cam.KoWnd.KoUseTool(1);
                        break;
                    case 5://屏幕截图
                        cam.KoWnd.KoUseTool(18);
                        cam.KoWnd.KoSetFunctionMode(6);
                        break;
                    case 6://显微移动
                        cam.KoWnd.KoUseTool(14);
                        cam.KoWnd.KoSetFunctionMode(6);
                        break;
                    case 7://标准截屏
                        cam.KoWnd.KoUseTool(16);
                        cam.KoWnd.KoSetFunctionMode(6);
                        break;
                    case 8://截定格图
                        cam.KoWnd.KoUseTool(17);
                        cam.KoWnd.KoSetFunctionMode(6);
                        break;
                }
            }

            catch
            {
                MsgFromIni2(55);
            }
        }
        /// <summary>
        /// Shows the main form again when the drawing control raises its capture-finished event.
        /// </summary>
        private void ScreenShots_OnFinishedCapture(object sender, _DKoDrawEvents_OnFinishedCaptureEvent e)
        {
            this.Show();
        }
        /// <summary>
        /// Unpacks a colour stored as 0x00BBGGRR, with red in the low byte, and ignores the top
        /// byte. For example, 0x00336699 gives R 0x99 = 153, G 0x66 = 102 and B 0x33 = 51.
        /// </summary>
        private Color intToColor(int color)
        {
            int R = color & 0xFF;
            int G = (color >> 8) & 0xFF;
            int B = (color >> 16) & 0xFF;
            return Color.FromArgb(R, G, B);
        }
        /// <summary>
        /// Handles the text-edit event of MultipleScreen. The same event either opens the input box
        /// or commits what was typed in it, depending on bShow and on whether the box already holds
        /// text. Editing an existing entity is carried from the opening event to the committing
        /// event by m_bEdit and the box's Tag.
        /// </summary>
        private void DocMultipleScreen_OnShowTextEdit(object sender, _DKoDrawEvents_OnShowTextEditEvent e)
        {
            // The input form is created on first use and created again if it was disposed. It
            // starts hidden at the mouse position, and that position is written into button3 as
            // "X=Y".
            if (instrfont == null || instrfont.IsDisposed)
            {
                this.instrfont = new fullScreenInstrFontForm();
                this.instrfont.Visible = false;
                this.instrfont.Location = new Point(Control.MousePosition.X, Control.MousePosition.Y);
                this.button3.Text = this.instrfont.Location.X.ToString() + "=" + this.instrfont.Location.Y.ToString();
                this.instrfont.Visible = false;
            }

            // Text and bounds are read before anything changes, so insertTxt holds whatever was
            // typed since the box was last shown. Whether it is empty decides below if this event
            // commits text or opens the box.
            string insertTxt = instrfont.txtInsertText.Text;
            Rectangle insetrTxtZone = instrfont.txtInsertText.Bounds;

            instrfont.txtInsertText.BackColor = Color.White;


            // When an existing text entity is being edited, its edit coordinates replace the click
            // coordinates.
            if (e.bEdit == 1)
            {
                e.x = e.editX;
                e.y = e.editY;
            }
            // The anchor pt changes only while no text is pending, so a commit uses the position
            // where the box was opened. Example: the box opens at (100, 50), text is typed, then a
            // click arrives at (300, 200); pt stays (100, 50) and the text is added there.
            if (insertTxt == "")
            {
                this.pt.x = e.x;//得到鼠标位置
                this.pt.y = e.y;//得到鼠标位置
            }

            Point pos2 = new Point(this.pt.x, this.pt.y);


            // Tag is read only when m_bEdit is true, and m_bEdit becomes true only in the branch
            // below, which also stores e.nEntityId in Tag. New text passes entity id 0.
            int nEntityId = m_bEdit ? (int)instrfont.txtInsertText.Tag : 0;
            // bShow 0 closes the editor. Pending text is added, then the box is cleared and hidden
            // and the edit state is reset, whether or not there was text.
            if (e.bShow == 0)
            {
                if (insertTxt != "")
                {
                    this.MultipleScreen.KoAddText(insertTxt, pos2.X, pos2.Y, nEntityId);
                }

                instrfont.txtInsertText.Text = "";
                instrfont.txtInsertText.Visible = false;
                instrfont.Location = new Point(this.pt.x, this.pt.y);
                instrfont.Visible = false;
                m_bEdit = false;
                return;
            }
            // With the box open and text already typed, this event commits the text at the anchor
            // and resets the same state as the closing branch.
            if (insertTxt != "")
            {
                MultipleScreen.KoAddText(insertTxt, pos2.X, pos2.Y, nEntityId);
                //文本框大小位置
                instrfont.txtInsertText.Visible = false;
                instrfont.Location = new Point(this.pt.x, this.pt.y);
                instrfont.Visible = false;
                instrfont.txtInsertText.Text = "";
                m_bEdit = false;
            }
            else
            {
                //显示字体
                //指定内容
                if (e.bEdit == 1)
                {
                    instrfont.txtInsertText.Text = e.orgText;
                }
                else
                {
                    instrfont.txtInsertText.Text = "";
                    insetrTxtZone.Width = 400;
                    instrfont.Show();//单击后弹出文本输入框
                }
                instrfont.txtInsertText.Bounds = insetrTxtZone;

                //获取字体信息
                StringBuilder txtColor = new StringBuilder();
                // Formats e.textColor as six hex digits; for example 255 becomes #0000FF.
                txtColor.AppendFormat("#{0:X6}", e.textColor);

                //文本颜色
                int value = MultipleScreen.KoGetParam(54, 0);
                //自定义颜色转换
                Color color = intToColor(value);
                // The value returned for parameter 54 is unpacked by intToColor and used as the
                // box's text colour.
                instrfont.txtInsertText.ForeColor = color;

                LOGFONT lf = new LOGFONT();
                IntPtr p;
                // The font is fetched through unmanaged memory. A block the size of LOGFONT is
                // allocated, the empty struct is copied in, and its address is passed as an int
                // for the control to fill. PtrToStructure then copies the result back into lf, so
                // the block may be freed only after that read.
                p = Marshal.AllocHGlobal(Marshal.SizeOf(lf));
                Marshal.StructureToPtr(lf, p, false);
                this.MultipleScreen.KoGetFont(6, p.ToInt32());
                #region
                Marshal.PtrToStructure(p, lf);
                Marshal.FreeHGlobal(p);
                // The box font is built from the LOGFONT that the control filled for id 6, so
                // typed text uses that font.
                Font g_fixedFont = lf.ToFont();
                instrfont.txtInsertText.Font = g_fixedFont;
                #endregion
                instrfont.Location = new Point(pos2.X, pos2.Y);
                this.button3.Text = instrfont.Location.X.ToString() + "=" + instrfont.Location.Y.ToString();
                instrfont.Visible = true;
                instrfont.txtInsertText.Visible = true;
                instrfont.txtInsertText.Focus();
                // Records whether this opening is an edit and stores the entity id in Tag; the
                // committing event reads both to pass the right id to KoAddText.
                m_bEdit = (e.bEdit == 1) ? true : false;
                instrfont.txtInsertText.Tag = e.nEntityId;

            }
        }
        /// <summary>
        /// Arms text insertion. When IsIPCAM_mode is 0 it acts on MultipleScreen and routes its
        /// text events to DocMultipleScreen_OnShowTextEdit. Otherwise it acts on the selected
        /// camera's KoWnd and routes events to KoWnd_OnShowTextEdit. Both paths finish with
        /// function mode 0 and entity type 9.
        /// </summary>
        private void BtInsertFont_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (IsIPCAM_mode == 0)
                {
                    MainForm.FindControl(this.objectTool);
                    MainForm.FindControl(this.DocobjectTool);
                    MainForm.FindControl(this.tabPage);
                    // Refresh repaints the button right away so it shows as selected.
                    this.insertFontPic.BtInsertFont.Selected = true;
                    this.insertFontPic.BtInsertFont.Refresh();
                    // Working mode 4 is set only when the control reports a different mode.
                    if (4 != MultipleScreen.KoGetWorkingMode())
                        MultipleScreen.KoSetWorkingMode(4);
                    MultipleScreen.KoSetMouseState(0);
                    // Removing the handler before adding it keeps exactly one subscription, so
                    // repeated clicks do not make a single text event run the handler several
                    // times.
                    MultipleScreen.OnShowTextEdit -= new _DKoDrawEvents_OnShowTextEditEventHandler(DocMultipleScreen_OnShowTextEdit);
                    MultipleScreen.OnShowTextEdit += new _DKoDrawEvents_OnShowTextEditEventHandler(DocMultipleScreen_OnShowTextEdit);
                    MultipleScreen.KoSetFunctionMode(0);
                    MultipleScreen.KoSetEntityType(9);
                }
                else
                {
                    // Camera path: it returns without change when there is no camera or the camera
                    // has no drawing control yet.
                    CamUi cam = frame.SelectedCam;
                    if (cam == null) return;
                    if (cam.KoWnd == null) return;
                    MainForm.FindControl(this.objectTool);
                    MainForm.FindControl(this.DocobjectTool);
                    MainForm.FindControl(this.tabPage);
                    this.insertFontPic.BtInsertFont.Selected = true;
                    this.insertFontPic.BtInsertFont.Refresh();

                    // ----------------------------鼠标右键菜单
                    cam.CursorFunction = CursorFunction.Arrow;
                    cam.HwndSystemMsg = (IntPtr)cam.KoWnd.KoGetViewHWnd();
                    cam.KoWnd.KoSetParam(23, 0, cam.GetZoomRateToKodraw);
                    // ------------------------------------------

                    cam.KoWnd.OnShowTextEdit -= new _DKoDrawEvents_OnShowTextEditEventHandler(KoWnd_OnShowTextEdit);
                    cam.KoWnd.OnShowTextEdit += new _DKoDrawEvents_OnShowTextEditEventHandler(KoWnd_OnShowTextEdit);
                    cam.KoWnd.KoSetFunctionMode(0);
                    cam.KoWnd.KoSetEntityType(9);
                }
            }
            catch
            {
                MsgFromIni2(55);
            }
        }
        /// <summary>
        /// Lets the user pick an image file and inserts it into the selected camera's drawing at
        /// the preview resolution scaled by the current zoom.
        /// </summary>
        private void BtInsertPic_Click(object sender, System.EventArgs e)
        {
            try
            {
                CamUi cam = frame.SelectedCam;
                if (cam == null) return;
                MainForm.FindControl(this.objectTool);
                MainForm.FindControl(this.DocobjectTool);
                MainForm.FindControl(this.tabPage);

                // Filter entries come in description|pattern pairs: the first pair lists all three
                // image types together, and then each type has its own pair.
                string strFilter = "*.bmp;*.jpg;*.png|*.bmp;*.jpg;*.png|*.bmp|*.bmp|*.jpg|*.jpg|*.png|*.png";
                this.openFileDialog1.Filter = strFilter;
                this.openFileDialog1.FileName = "";

                if (DialogResult.OK == this.openFileDialog1.ShowDialog())
                {
                    int ResHeigth = 0;
                    int ResWidth = 0;
                    // Width and height are read from the camera's PreviewRes and scaled by the
                    // zoom rate, which is in percent. At 1920x1080 and zoom 150 the image is
                    // inserted at 2880x1620; the int casts drop any fraction.
                    ReadResToInt(frame.SelectedCam.PreviewRes, ref ResWidth, ref ResHeigth);
                    int Zoomint = cam.GetZoomRateToKodraw;
                    float Zoomfloat = (float)((float)Zoomint / (float)100);
                    ResWidth = (int)((float)ResWidth * Zoomfloat);
                    ResHeigth = (int)((float)ResHeigth * Zoomfloat);

                    cam.KoWnd.KoInsertImage(this.openFileDialog1.FileName, ResWidth, ResHeigth, 0x46);
                }
                // Mode 6 is set whether the dialog was confirmed or cancelled.
                cam.KoWnd.KoSetFunctionMode(6);
            }
            catch
            {
                MsgFromIni2(55);
            }
        }
        /// <summary>
        /// Opens a font dialog and applies the chosen font to the camera's drawing control. There
        /// is no try block, so exceptions from the control or the dialog reach the caller.
        /// </summary>
        private void BtSetFontSize_Click(object sender, System.EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            MainForm.FindControl(this.objectTool);
            MainForm.FindControl(this.DocobjectTool);
            MainForm.FindControl(this.tabPage);

            // Reads the camera's current font 6 into lf through a temporary unmanaged block, the
            // same way the text editor does.
            LOGFONT lf = new LOGFONT();
            IntPtr p;
            p = Marshal.AllocHGlobal(Marshal.SizeOf(lf));
            Marshal.StructureToPtr(lf, p, false);
            cam.KoWnd.KoGetFont(6, p.ToInt32());
            #region
            Marshal.PtrToStructure(p, lf);
            Marshal.FreeHGlobal(p);
            Font g_fixedFont = lf.ToFont();
            this.fontDialog1.Font = g_fixedFont;
            // The dialog opens with 黑体 at 36 points, because this assignment comes last.
            this.fontDialog1.Font = new System.Drawing.Font("黑体", 36);
            #endregion
            if (DialogResult.OK == this.fontDialog1.ShowDialog())
            {
                // On OK the chosen font is kept in m_localFont and SaveVideoFontSize and written
                // into lf by ToLogFont.
                m_localFont = this.fontDialog1.Font;
                SaveVideoFontSize = this.fontDialog1.Font;
                m_localFont.ToLogFont(lf);
                #region
                // One unmanaged copy of the LOGFONT is passed to parameters 6, 43 and 66 and freed
                // right after them, so its address is valid only during those three calls.
                IntPtr ptrLogFont = Marshal.AllocHGlobal(Marshal.SizeOf(lf));
                Marshal.StructureToPtr(lf, ptrLogFont, false);
                cam.KoWnd.KoSetParam(6, 0, ptrLogFont.ToInt32());
                cam.KoWnd.KoSetParam(43, 0, ptrLogFont.ToInt32());
                cam.KoWnd.KoSetParam(66, 0, ptrLogFont.ToInt32());
                Marshal.FreeHGlobal(ptrLogFont);
                #endregion

                // After the font parameters are set, KoUpdateAllText is called on
                // frame.SelectedCam, the camera read at the start.
                this.frame.SelectedCam.KoWnd.KoUpdateAllText();
            }
        }
        
        //设置光标位置,模拟按相应键
        private void AutoMouseLeftDown(int x, int y)
        {
            // Moves the cursor to (x, y), sends a left-button press and then a release there
            // through mouse_event, and in finally puts the cursor back, even if a call throws.
            POINT oldMousePoint;// 存储当前鼠标位置
            GetCursorPos(out oldMousePoint);
            try
            {
                // 开始进行动作，移动鼠标位置
                SetCursorPos(x, y);
                // 在目标位置进行鼠标操作
                mouse_event(0x8002, 0, 0, 0, IntPtr.Zero);
                // The release follows the press, so together they make one click at the target
                // point.
                mouse_event(0x8004, 0, 0, 0, IntPtr.Zero);
            }
            finally
            {
                // 将鼠标恢复到原先的位置  
                SetCursorPos(oldMousePoint.X, oldMousePoint.Y);
            }
        }
        /// <summary>
        /// Starts a screenshot tool on the selected camera. The four BtScreenShots handlers differ
        /// only in the tool number passed to KoUseTool: 12, 10, 9 and 11.
        /// </summary>
        private void BtScreenShots1_Click(object sender, System.EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            MainForm.FindControl(this.objectTool);
            MainForm.FindControl(this.DocobjectTool);
            MainForm.FindControl(this.tabPage);
            // With CkCapHide checked the form is hidden and the UI thread sleeps 300 ms before
            // capture. Both sleeps in this handler block the UI thread.
            if (insertFontPic.CkCapHide.Checked == true)
            {
                this.Hide();//保证弹出桌面的时候不会挡住桌面
                System.Threading.Thread.Sleep(300);//保证桌面会弹出
            }

            cam.CursorFunction = CursorFunction.Arrow;
            cam.HwndSystemMsg = (IntPtr)cam.KoWnd.KoGetViewHWnd();
            cam.KoWnd.KoSetParam(23, 0, cam.GetZoomRateToKodraw);
            // Without hiding, a click is simulated at the current mouse position before the tool
            // starts.
            if (insertFontPic.CkCapHide.Checked == false) AutoMouseLeftDown(Control.MousePosition.X, Control.MousePosition.Y);

            cam.KoWnd.KoUseTool(12);
            cam.KoWnd.KoSetFunctionMode(6);
            // When the form was hidden, it is shown again right after the tool call, followed by
            // another 300 ms wait.
            if (insertFontPic.CkCapHide.Checked == true)
            {
                this.Show();//截图结束后由于智能模式按钮不能显示，所以放在此处
                System.Threading.Thread.Sleep(300);
            }

        }
        /// <summary>
        /// Same sequence as BtScreenShots1_Click, using tool 10.
        /// </summary>
        private void BtScreenShots2_Click(object sender, System.EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            MainForm.FindControl(this.objectTool);
            MainForm.FindControl(this.DocobjectTool);
            MainForm.FindControl(this.tabPage);
            if (insertFontPic.CkCapHide.Checked == true)
            {
                this.Hide();//保证弹出桌面的时候不会挡住桌面
                System.Threading.Thread.Sleep(300);//保证桌面会弹出
            }

            cam.CursorFunction = CursorFunction.Arrow;
            cam.HwndSystemMsg = (IntPtr)cam.KoWnd.KoGetViewHWnd();
            cam.KoWnd.KoSetParam(23, 0, cam.GetZoomRateToKodraw);
            if (insertFontPic.CkCapHide.Checked == false) AutoMouseLeftDown(Control.MousePosition.X, Control.MousePosition.Y);

            cam.KoWnd.KoUseTool(10);
            cam.KoWnd.KoSetFunctionMode(6);
            if (insertFontPic.CkCapHide.Checked == true)
            {
                this.Show();//截图结束后由于智能模式按钮不能显示，所以放在此处
                System.Threading.Thread.Sleep(300);
            }
        }
        /// <summary>
        /// Same sequence as BtScreenShots1_Click, using tool 9.
        /// </summary>
        private void BtScreenShots3_Click(object sender, System.EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            MainForm.FindControl(this.objectTool);
            MainForm.FindControl(this.DocobjectTool);
            MainForm.FindControl(this.tabPage);
            if (insertFontPic.CkCapHide.Checked == true)
            {
                this.Hide();//保证弹出桌面的时候不会挡住桌面
                System.Threading.Thread.Sleep(300);//保证桌面会弹出
            }

            cam.CursorFunction = CursorFunction.Arrow;
            cam.HwndSystemMsg = (IntPtr)cam.KoWnd.KoGetViewHWnd();
            cam.KoWnd.KoSetParam(23, 0, cam.GetZoomRateToKodraw);
            if (insertFontPic.CkCapHide.Checked == false) AutoMouseLeftDown(Control.MousePosition.X, Control.MousePosition.Y);

            cam.KoWnd.KoUseTool(9);
            cam.KoWnd.KoSetFunctionMode(6);
            if (insertFontPic.CkCapHide.Checked == true)
            {
                this.Show();//截图结束后由于智能模式按钮不能显示，所以放在此处
                System.Threading.Thread.Sleep(300);
            }
        }
        /// <summary>
        /// Same sequence as BtScreenShots1_Click, using tool 11.
        /// </summary>
        private void BtScreenShots4_Click(object sender, System.EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            MainForm.FindControl(this.objectTool);
            MainForm.FindControl(this.DocobjectTool);
            MainForm.FindControl(this.tabPage);
            if (insertFontPic.CkCapHide.Checked == true)
            {
                this.Hide();//保证弹出桌面的时候不会挡住桌面
                System.Threading.Thread.Sleep(300);//保证桌面会弹出
            }

            cam.CursorFunction = CursorFunction.Arrow;
            cam.HwndSystemMsg = (IntPtr)cam.KoWnd.KoGetViewHWnd();
            cam.KoWnd.KoSetParam(23, 0, cam.GetZoomRateToKodraw);
            if (insertFontPic.CkCapHide.Checked == false) AutoMouseLeftDown(Control.MousePosition.X, Control.MousePosition.Y);

            cam.KoWnd.KoUseTool(11);
            cam.KoWnd.KoSetFunctionMode(6);
            if (insertFontPic.CkCapHide.Checked == true)
            {
                this.Show();//截图结束后由于智能模式按钮不能显示，所以放在此处
                System.Threading.Thread.Sleep(300);
            }
        }
        /// <summary>
        /// Opens a clip window over the preview area. Its OK and Save events go to
        /// capForm_PreviewOKClick and capForm_PreviewSaveClick, and saving starts in the frame's
        /// picture folder.
        /// </summary>
        private void BtClip_Click(object sender, System.EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;

            CRect crect = new CRect();
            IntPtr p;

            p = Marshal.AllocHGlobal(Marshal.SizeOf(crect));
            Marshal.StructureToPtr(crect, p, false);

            // Parameter 46 is requested with the address of an unmanaged CRect; r keeps the result
            // of the second call.
            cam.KoWnd.KoGetParam(46, p.ToInt32());
            int r = cam.KoWnd.KoGetParam(46, p.ToInt32());

            // The struct is copied back into crect before the block is freed.
            Marshal.PtrToStructure(p, crect);
            Marshal.FreeHGlobal(p);

            // The capture rectangle starts at the screen position of the openCams top-left corner
            // and takes its size from Right minus Left and Bottom minus Top. For Left 10, Right
            // 810, Top 40 and Bottom 640 it is 800x600.
            Point positon = frame.openCams.PointToScreen(new Point(0, 0));
            int top = frame.openCams.Top;
            int left = frame.openCams.Left;
            int right = frame.openCams.Right;
            int bottom = frame.openCams.Bottom;

            //设置截取范围为画面区域
            Rectangle capRectangle = new Rectangle(positon.X, positon.Y, right - left, bottom - top);
            // A new Clip is created on every click and replaces the one held in capForm.
            capForm = new Clip(capRectangle);

            capForm.OKClick -= new EventHandler(capForm_PreviewOKClick);
            capForm.OKClick += new EventHandler(capForm_PreviewOKClick);
            capForm.SaveClick -= new EventHandler(capForm_PreviewSaveClick);
            capForm.SaveClick += new EventHandler(capForm_PreviewSaveClick);

            capForm.DefaultDir = frame.PictureSavePath;

            // Tooltip texts are read from the language ini under the MainForm section.
            capForm.tbtnClose.ToolTipText = oLang.oReadLangFromIni("MainForm", "ToolTipText_tbtnClose");
            capForm.tbtnSave.ToolTipText = oLang.oReadLangFromIni("MainForm", "ToolTipText_tbtnSave");
            capForm.tbtnOK.ToolTipText = oLang.oReadLangFromIni("MainForm", "ToolTipText_tbtnOK");

            capForm.Show();
        }
        /// <summary>
        /// Sends the colour picked in the font-colour selector to the drawing control as the text
        /// colour.
        /// </summary>
        private void FontColorSet_SelectedColorIndexChanged(object sender, System.EventArgs e)
        {
            // AllColor_SetValue runs with the sender before the camera checks, so it runs even
            // when no camera is selected.
            AllColor_SetValue(sender);
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            // Returns without sending a colour when the camera has no brush argument.
            if (cam.EBrushColor == null) return;
            EDrawArgument TextColor = cam.EBrushColor;
            // ToWin32 packs the colour as 0x00BBGGRR, with red in the low byte, and the mask keeps
            // the top byte clear. Opaque red is sent as 0x000000FF.
            TextColor.textColor = ColorTranslator.ToWin32(_360UserColor.SelectedColor) & 0x00FFFFFF;
            // Role 1 and argument id 3 go with the colour; KoSetArgument takes the argument by
            // ref.
            TextColor.role = 1;
            // The colour is sent to MultipleScreen, not to the camera's KoWnd.
            MultipleScreen.KoSetArgument(3, ref TextColor);
        }
        #endregion 保持MainForm.cs中的代码怎么样就是怎么样的

    }
}
