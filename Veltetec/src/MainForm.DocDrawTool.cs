/*
 * Handles a change of selection on the DocdrawTool strip in MainForm. It marks the chosen button
 * and puts every drawing window into the matching create mode. For indices 0 to 25, the first tab
 * of tabBar hands the choice to drawTool at the same index and runs its handler. Any other tab
 * loops over wnds.KoWindows and sets function mode 0 plus an entity type fixed per case, sometimes
 * with one extra numeric parameter. Indices 26 to 29 always go straight to the windows, and 30 to
 * 37 call FindControl on objectTool, DocobjectTool and tabPage in place of ReSetInitAlltools. The
 * last two cases also give each window a stamp image path under the application folder before
 * choosing entity type 11.
 */
using System;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using AxKoDrawLib;
using Microsoft.Win32;
using Veltetec.oComponent;
using Application = System.Windows.Forms.Application;
using Control = System.Windows.Forms.Control;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using WebBrowser = System.Windows.Forms.WebBrowser;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {

        /// <summary>
        /// Runs when the DocdrawTool selection changes; sender and e are never read, so a caller
        /// may pass null for both. The work depends only on DocdrawTool.SelectedIndex. An index
        /// with no case below, such as -1 or 38, leaves every button, tool and window untouched,
        /// with no reset either. Each case repeats the same pattern: reset, mark its own Bt field,
        /// then configure. A new button therefore needs a whole new case rather than a table entry.
        /// </summary>
        private void DocDrawTool_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Holds the value passed as parameter 7 in cases 7 to 14. Each of those cases assigns
            // it before the loop, and no other case reads it, so nothing carries over from an
            // earlier selection.
            int i = 0;
            // The case number is the button's position in DocdrawTool. Cases 0 to 25 also rely on
            // drawTool having the same order, because the first-tab path copies the index across
            // unchanged.
            switch (DocdrawTool.SelectedIndex)
            {
                case 0://多边形 
                    // ReSetInitAlltools runs before the button is marked, so the selection set on
                    // the next line is the last change this case makes to the strip.
                    ReSetInitAlltools();
                    DocdrawTool.Bt0.Selected = true;
                    // Only tab index 0 is routed through drawTool. Every other tab index takes the
                    // else branch and sets up the windows directly.
                    if (tabBar.SelectedIndex == 0)
                    {
                        // The index is set before the handler is called, so the handler sees the
                        // index chosen here. It is passed drawTool and a null EventArgs, so it
                        // must not depend on e.
                        drawTool.SelectedIndex = 0;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        // Every window in wnds.KoWindows gets the same settings. With an empty
                        // collection, only the reset and the button selection take effect.
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            // Every window path in this method sets function mode 0 before
                            // choosing the entity type. A new case should keep that pairing so
                            // that all windows end up in the same state.
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(1);
                        }
                    }
                    break;
                case 1://箭头 
                    ReSetInitAlltools();
                    DocdrawTool.Bt1.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 1;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(14);
                        }
                    }
                    break;
                case 2://椭圆 
                    ReSetInitAlltools();
                    DocdrawTool.Bt2.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 2;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            // Case 19 also sends entity type 8. On any tab but the first, those
                            // two buttons leave the windows in the same state and differ only in
                            // which Bt field is selected.
                            iKoWindow.KoSetEntityType(8);
                        }
                    }
                    break;
                case 3://直线不带点
                    ReSetInitAlltools();
                    DocdrawTool.Bt3.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 3;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(15);
                        }
                    }
                    break;
                case 4:
                    ReSetInitAlltools();
                    DocdrawTool.Bt4.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 4;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(16);
                        }
                    }
                    break;
                case 5:
                    ReSetInitAlltools();
                    DocdrawTool.Bt5.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        // The index assignment and the handler call share one line here, but they
                        // run in the same order as in the other cases.
                        drawTool.SelectedIndex = 5; drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            // Case 5 is one of the few cases that follow the entity type with an
                            // extra numeric setting: parameter 31 set to 1 on each window.
                            iKoWindow.KoSetEntityType(40);
                            iKoWindow.KoSetParam(31, 0, 1);
                        }
                    }
                    break;
                case 6:
                    ReSetInitAlltools();
                    DocdrawTool.Bt6.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 6;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            // Case 6 pairs entity type 12 with parameter 38 set to 1. As in case
                            // 5, the extra parameter is applied after the entity type.
                            iKoWindow.KoSetEntityType(12);
                            iKoWindow.KoSetParam(38, 0, 1);
                        }
                    }
                    break;
                case 7://直线类型1
                    ReSetInitAlltools();
                    DocdrawTool.Bt7.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 7;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        // Cases 7, 8 and 9 share entity type 4 and differ only in parameter 7,
                        // which gets 0, 2 and 3 in that order. Here i is 0, so every window
                        // receives KoSetParam(7, 0, 0).
                        i = 0;
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(4);
                           // The value of i is fixed before the loop starts, so every window
                           // receives the same parameter 7.
                           iKoWindow.KoSetParam(7, 0, i);
                        }
                    }
                    break;
                case 8://直线类型2
                    ReSetInitAlltools();
                    DocdrawTool.Bt8.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex=8;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        // Case 8 differs from case 7 only in this value. With i = 2, each window
                        // gets KoSetParam(7, 0, 2) after entity type 4.
                        i = 2;
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(4);
                            iKoWindow.KoSetParam(7, 0, i);
                        }
                    }
                    break;
                case 9://直线类型3
                    ReSetInitAlltools();
                    DocdrawTool.Bt9.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 9;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        // With i = 3, each window gets KoSetParam(7, 0, 3), the last of the three
                        // values used with entity type 4.
                        i = 3;
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(4);
                           iKoWindow.KoSetParam(7, 0, i);
                        }
                    }

                    break;
                case 10://连续直线类型1
                    ReSetInitAlltools();
                    DocdrawTool.Bt10.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 10;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        // Cases 10 to 12 repeat the 0, 2, 3 sequence of cases 7 to 9, but use
                        // entity type 17 in place of 4.
                        i = 0;
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(17);
                           iKoWindow.KoSetParam(7, 0, i);
                        }
                    }
                    break;
                case 11://连续直线类型2
                    ReSetInitAlltools();
                    DocdrawTool.Bt11.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 11;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        i = 2;
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(17);
                           iKoWindow.KoSetParam(7, 0, i);
                        }
                    }
                    break;
                case 12://连续直线类型3
                    ReSetInitAlltools();
                    DocdrawTool.Bt12.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 12;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        i = 3;
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(17);
                           iKoWindow.KoSetParam(7, 0, i);
                        }
                    }
                    break;
                case 13://连续连接直线类型1
                    ReSetInitAlltools();
                    DocdrawTool.Bt13.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 13;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        // Cases 13 and 14 use entity type 18 with parameter 7 values 0 and 2. This
                        // group has no variant with the value 3.
                        i = 0;
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(18);
                           iKoWindow.KoSetParam(7, 0, i);
                        }
                    }
                    break;
                case 14://连续连接直线类型2
                    ReSetInitAlltools();
                    DocdrawTool.Bt14.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 14;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        i = 2;
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(18);
                           iKoWindow.KoSetParam(7, 0, i);
                        }
                    }
                    break;
                case 15://表格
                    ReSetInitAlltools();
                    DocdrawTool.Bt15.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 15;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(21);
                        }
                    }
                    break;
                case 16://矩形
                    // From here through case 25, the window path sets only the function mode and
                    // the entity type, with no extra parameter.
                    ReSetInitAlltools();
                    DocdrawTool.Bt16.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 16;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(7);
                        }
                    }
                    break;
                case 17://圆角矩形
                    ReSetInitAlltools();
                    DocdrawTool.Bt17.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 17;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(22);
                        }
                    }
                    break;
                case 18://菱形
                    ReSetInitAlltools();
                    DocdrawTool.Bt18.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 18;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(19);
                        }
                    }
                    break;
                case 19://椭圆
                    ReSetInitAlltools();
                    DocdrawTool.Bt19.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 19;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(8);
                        }
                    }
                    break;
                case 20://平行四边形
                    ReSetInitAlltools();
                    DocdrawTool.Bt20.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 20;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(24);
                        }
                    }
                    break;
                case 21://直角三角形
                    ReSetInitAlltools();
                    DocdrawTool.Bt21.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 21;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(25);
                        }
                    }
                    break;
                case 22://梯形
                    ReSetInitAlltools();
                    DocdrawTool.Bt22.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 22;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(33);
                        }
                    }
                    break;
                case 23://星形
                    ReSetInitAlltools();
                    DocdrawTool.Bt23.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        // The index assignment and the handler call again share one line; the
                        // order is the same as in the other cases.
                        drawTool.SelectedIndex = 23;drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(26);
                        }
                    }
                    break;
                case 24://圆弧
                    ReSetInitAlltools();
                    DocdrawTool.Bt24.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 24;
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(28);
                        }
                    }
                    break;
                case 25://扇形
                    ReSetInitAlltools();
                    DocdrawTool.Bt25.Selected = true;
                    if (tabBar.SelectedIndex == 0)
                    {
                        drawTool.SelectedIndex = 25; 
                        drawTool_SelectedIndexChanged(drawTool, null);
                    }
                    else
                    {
                        foreach (var iKoWindow in wnds.KoWindows)
                        {
                            iKoWindow.KoSetFunctionMode(0);
                            iKoWindow.KoSetEntityType(29);
                        }
                    }
                    break;
                case 26://文本
                    ReSetInitAlltools();
                    DocdrawTool.Bt26.Selected = true;
                    // Cases 26 to 29 skip the tabBar check. Even on the first tab, these buttons
                    // configure the windows directly and never set drawTool.SelectedIndex.
                    foreach (var iKoWindow in wnds.KoWindows)
                    {
                        iKoWindow.KoSetFunctionMode(0);
                        iKoWindow.KoSetEntityType(32);
                    }
                    break;
                case 27://批注框
                    ReSetInitAlltools();
                    DocdrawTool.Bt27.Selected = true;
                    foreach (var iKoWindow in wnds.KoWindows)
                    {
                        iKoWindow.KoSetFunctionMode(0);
                        iKoWindow.KoSetEntityType(30);
                    }
                    break;
                case 28://创建坐标轴
                    ReSetInitAlltools();
                    DocdrawTool.Bt28.Selected = true;
                    foreach (var iKoWindow in wnds.KoWindows)
                    {
                        iKoWindow.KoSetFunctionMode(0);
                        iKoWindow.KoSetEntityType(38);
                    }
                    break;
                case 29://字母标识管理
                    ReSetInitAlltools();
                    DocdrawTool.Bt29.Selected = true;
                    foreach (var iKoWindow in wnds.KoWindows)
                    {
                        iKoWindow.KoSetFunctionMode(0);
                        // Case 29 is the last case that calls ReSetInitAlltools. The cases after
                        // it call FindControl instead.
                        iKoWindow.KoSetEntityType(35);
                    }
                    break;
                case 30:
                    // From case 30 on, ReSetInitAlltools is not called. FindControl is applied to
                    // objectTool, DocobjectTool and tabPage in that order, before the button is
                    // marked.
                    FindControl(objectTool);
                    FindControl(DocobjectTool);
                    FindControl(tabPage);
                    // Because ReSetInitAlltools is skipped here, this method does nothing to clear
                    // an earlier button before Bt30 is marked. As with cases 26 to 29, the windows
                    // are configured whatever tab is active.
                    DocdrawTool.Bt30.Selected = true;
                    foreach (var iKoWindow in wnds.KoWindows)
                    {
                        iKoWindow.KoSetFunctionMode(0);
                        iKoWindow.KoSetEntityType(39);
                    }
                    break;
                case 31:
                    FindControl(objectTool);
                    FindControl(DocobjectTool);
                    FindControl(tabPage);
                    DocdrawTool.Bt31.Selected = true;
                    foreach (var iKoWindow in wnds.KoWindows)
                    {
                        iKoWindow.KoSetFunctionMode(0);
                        iKoWindow.KoSetEntityType(36);
                    }
                    break;
                case 32:
                    FindControl(objectTool);
                    FindControl(DocobjectTool);
                    FindControl(tabPage);
                    // Cases 30 to 35 differ only in the Bt field and the entity type they send:
                    // 39, 36, 31, 34, 27 and 37 in case order.
                    DocdrawTool.Bt32.Selected = true;
                    foreach (var iKoWindow in wnds.KoWindows)
                    {
                        iKoWindow.KoSetFunctionMode(0);
                        iKoWindow.KoSetEntityType(31);
                    }
                    break;
                case 33:
                    FindControl(objectTool);
                    FindControl(DocobjectTool);
                    FindControl(tabPage);
                    DocdrawTool.Bt33.Selected = true;
                    foreach (var iKoWindow in wnds.KoWindows)
                    {
                        iKoWindow.KoSetFunctionMode(0);
                        iKoWindow.KoSetEntityType(34);
                    }
                    break;
                case 34:
                    FindControl(objectTool);
                    FindControl(DocobjectTool);
                    FindControl(tabPage);
                    DocdrawTool.Bt34.Selected = true;
                    foreach (var iKoWindow in wnds.KoWindows)
                    {
                        iKoWindow.KoSetFunctionMode(0);
                        iKoWindow.KoSetEntityType(27);
                    }
                    break;
                case 35:
                    FindControl(objectTool);
                    FindControl(DocobjectTool);
                    FindControl(tabPage);
                    DocdrawTool.Bt35.Selected = true;
                    foreach (var iKoWindow in wnds.KoWindows)
                    {
                        iKoWindow.KoSetFunctionMode(0);
                        iKoWindow.KoSetEntityType(37);
                    }
                    break;
                case 36:
                    FindControl(objectTool);
                    FindControl(DocobjectTool);
                    FindControl(tabPage);
                    DocdrawTool.Bt36.Selected = true;
                    foreach (var iKoWindow in wnds.KoWindows)
                    {
                        // Cases 36 and 37 give each window four parameters before the mode and
                        // entity type. They differ only in the image file name: dui.png here and
                        // cuo.png in case 37.
                        iKoWindow.KoSetParam(32, 0, 2);//0表示线条图片;1表示填充图片 ;2表示iTalk对号标志图片覆盖显示
                        // A new StringBuilder is made on every pass of the loop, so each window
                        // receives its own freshly formatted path string.
                        StringBuilder FileName = new StringBuilder();
                        // The path is built from Application.StartupPath, not the working
                        // directory. With a StartupPath of D:\App, the result is
                        // D:\App\data\Stamp\dui.png. This code does not check that the file exists
                        // before passing the path on.
                        FileName.AppendFormat("{0}\\data\\Stamp\\dui.png", System.Windows.Forms.Application.StartupPath);
                        // The path is passed as string parameter 33. KoSetStringParam is the only
                        // string-valued setting used anywhere in this method.
                        iKoWindow.KoSetStringParam(33, 0, FileName.ToString());
                        // Parameters 21 and 22 are both set to 1 only in the two stamp cases; no
                        // other case here touches them.
                        iKoWindow.KoSetParam(21, 0, 1);
                        iKoWindow.KoSetParam(22, 0, 1);

                        // Here the mode and entity type come after all the image settings, whereas
                        // cases 5 to 14 set their extra parameter after the entity type.
                        iKoWindow.KoSetFunctionMode(0);
                        iKoWindow.KoSetEntityType(11);
                    }
                    break;
                case 37:
                    FindControl(objectTool);
                    FindControl(DocobjectTool);
                    FindControl(tabPage);
                    DocdrawTool.Bt37.Selected = true;
                    foreach (var iKoWindow in wnds.KoWindows)
                    {
                        // This loop matches case 36 line for line except for the file name. A
                        // change to either stamp loop has to be made in both to keep them alike.
                        iKoWindow.KoSetParam(32, 0, 2);//0表示线条图片;1表示填充图片 ;2表示iTalk对号标志图片覆盖显示
                        StringBuilder FileName = new StringBuilder();
                        // Only the file name differs from case 36. With a StartupPath of D:\App,
                        // the string becomes D:\App\data\Stamp\cuo.png.
                        FileName.AppendFormat("{0}\\data\\Stamp\\cuo.png", System.Windows.Forms.Application.StartupPath);
                        iKoWindow.KoSetStringParam(33, 0, FileName.ToString());
                        iKoWindow.KoSetParam(21, 0, 1);
                        iKoWindow.KoSetParam(22, 0, 1);

                        iKoWindow.KoSetFunctionMode(0);
                        // Both stamp cases end on entity type 11. The windows therefore tell the
                        // two buttons apart only by the image path given in parameter 33.
                        iKoWindow.KoSetEntityType(11);
                    }
                    break;
            }
        }
    }
}
