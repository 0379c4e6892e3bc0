/*
 * Drives the document-side toolbar of the main form. It steps the selected drawing window to the
 * next or previous file, arms or disarms a measurement tool in every drawing window, and opens the
 * image size dialog. The handlers share per-window state in frame.CurFilePath and
 * frame.rotateDegree, both indexed by wnds.SelectedWindowIndex. They call FindControl on the tool
 * panels before changing the drawing mode. A file switch always runs in the same order: optional
 * save prompt, temp-file option, KoNewDocument, zoom and centering, then the stored path, the
 * rotation and dependent UI are updated.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using Veltetec.oComponent;
using Veltetec.oTool;
using Veltetec.oTool.TheUpperToolbar;
using AxKoDrawLib;

namespace Veltetec
{
    /// <summary>
    /// 主窗体类的局部类，做一些初始化工作。
    /// </summary>
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Sends the object, document object, document draw, tab page, insert-picture and both
        /// erase panels through FindControl in turn, then clears the select and draw toggles.
        /// </summary>
        void ReSetInitAlltools()//有些引用同一个变量，要重新赋值
        {
            FindControl(this.objectTool);
            FindControl(this.DocobjectTool);
            FindControl(this.DocdrawTool);
            FindControl(this.tabPage);
            FindControl(this.DocinsertFontPic);
            FindControl(this.DoctoolEarse);
            FindControl(this.toolEarse);
            // The chained assignment runs right to left: t_draw.Checked becomes false first, and
            // that same false is then assigned to t_selcet.Checked, so neither toggle is left
            // checked.
            this.t_selcet.Checked = this.t_draw.Checked = false;
        }
        /// <summary>
        /// 下一张---JPG
        /// </summary>
        private void btNextPictrue_Click(object sender, EventArgs e)
        {
            // Before any navigation the panels go through FindControl, and every window (not only
            // the selected one) is put into MOVESHAPE, so a measurement tool armed earlier is not
            // left active anywhere.
            FindControl(this.objectTool);
            FindControl(this.DocobjectTool);
            FindControl(this.tabPage);
            // The loop covers all entries of wnds.KoWindows, so with several windows open each one
            // is switched even though only the selected one loads a new file.
            foreach (AxKoDraw item in this.wnds.KoWindows)
            {
                item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
            }
            //下一张
            string path = this.olv.GetNextFilePath(frame.CurFilePath[wnds.SelectedWindowIndex]);
            // GetNextFilePath has already been called with the current path at this point. If that
            // current path is null or empty, its result is ignored, MsgFromIni2 is called with id
            // 9 and the handler returns without touching any window state.
            if (string.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex])) 
            { 
                // Returning here keeps CurFilePath and rotateDegree unchanged for the selected
                // window.
                MsgFromIni2(9);
                return;
            }
            else
            {
                // An empty or null result from GetNextFilePath stops the step with id 22, and the
                // currently loaded document stays as it is.
                if(string.IsNullOrEmpty(path))
                {
                    MsgFromIni2(22);
                    return;
                }
                else
                {
                    // When KoCheckModify on the selected window returns any non-zero value, the
                    // user's answer from MsgFromIni2(17) decides the outcome. A zero result skips
                    // the prompt and loads the next file directly in the else branch.
                    if (this.wnds.KoWindows[wnds.SelectedWindowIndex].KoCheckModify() != 0)
                    {
                        // The returned value is matched case by case: 1 saves and then loads, 2
                        // loads without saving, 0 and 3 change nothing. Any other value matches no
                        // case, so it also leaves the document, path and rotation untouched.
                        switch (MsgFromIni2(17))
                        {
                            case 0: break;
                            case 1:
                                // The save has to come before KoNewDocument and before CurFilePath
                                // is reassigned. The save target and the thumbnail refresh on the
                                // next line both read the old path from
                                // CurFilePath[SelectedWindowIndex].
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(this.frame.CurFilePath[wnds.SelectedWindowIndex], 0);
                                this.olv.WhenFileBeChangedInFolder(this.frame.CurFilePath[wnds.SelectedWindowIndex]);//修改文件完成以后，需要将对应的图片的win7资源管理器的缩略图改变过来。
                                // The temp-file-on-save option gets 1 only when
                                // Application.ProductName equals one specific product name string,
                                // and 0 for every other product. It is set again before every
                                // KoNewDocument call in this handler.
                                if (Application.ProductName == "JCAM")
                                {
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((short)KoDrawOptionID.kdoUseTempFileOnSave, 0, 1);
                                }
                                else
                                {
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((short)KoDrawOptionID.kdoUseTempFileOnSave, 0, 0);
                                }
                                // KoNewDocument receives the new path with -1 as its second
                                // argument. The canvas is then zoomed with (-1, 200) and centered
                                // with 0. The same three calls in the same order appear in every
                                // branch that loads a file.
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(path, -1);
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                                // The path is stored only after the load call, so CurFilePath
                                // describes what the window now shows. Resetting rotateDegree to 0
                                // makes the newly opened image start from no recorded rotation.
                                this.frame.CurFilePath[wnds.SelectedWindowIndex] = path;
                                this.frame.rotateDegree[wnds.SelectedWindowIndex] = 0;
                                this.tbResult.Text = null;//清空OCR结果文本
                                PictureRefreshValueReset();//刷新轮廓线、去污插页是否显示刷新按钮的问题
                                break;
                            // Choice 2 runs the same option, load, zoom, center and bookkeeping
                            // sequence as choice 1 but skips KoSaveFile and the folder thumbnail
                            // update. The edits in the old document are not written anywhere by
                            // this handler.
                            case 2:
                                if (Application.ProductName == "JCAM")
                                {
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((short)KoDrawOptionID.kdoUseTempFileOnSave, 0, 1);
                                }
                                else
                                {
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((short)KoDrawOptionID.kdoUseTempFileOnSave, 0, 0);
                                }
                                //不进行保存处理
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(path, -1);
                                // Zooming and centering come after the load, so they apply to the
                                // newly opened document rather than the one being replaced.
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                                this.frame.CurFilePath[wnds.SelectedWindowIndex] = path;
                                // As in the save branch, rotation is reset per window index, so
                                // other windows keep their own rotateDegree entries.
                                this.frame.rotateDegree[wnds.SelectedWindowIndex] = 0;
                                this.tbResult.Text = null;//清空OCR结果文本
                                PictureRefreshValueReset();//刷新轮廓线、去污插页是否显示刷新按钮的问题
                                break;
                            // Choice 3, like 0, returns with the old document still loaded and
                            // CurFilePath still pointing at it.
                            case 3: break;
                        }
                    }
                    else
                    {
                        // No pending modification, so no prompt: the temp-file option is chosen by
                        // the same product-name test and the next file loads at once.
                        if (Application.ProductName == "JCAM")
                        {
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((short)KoDrawOptionID.kdoUseTempFileOnSave, 0, 1);
                        }
                        else
                        {
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((short)KoDrawOptionID.kdoUseTempFileOnSave, 0, 0);
                        }
                        // Same load, zoom (-1, 200) and center sequence as the prompted branches,
                        // applied to the selected window only.
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(path, -1);
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                        // CurFilePath now holds the new path, so the next click on this button
                        // looks up the file after this one.
                        this.frame.CurFilePath[wnds.SelectedWindowIndex] = path;
                        this.frame.rotateDegree[wnds.SelectedWindowIndex] = 0;
                        // PictureRefreshValueReset runs last, after path and rotation are updated,
                        // so anything it reads from frame already refers to the new file.
                        PictureRefreshValueReset();
                    }
                }
            }
        }
        /// <summary>
        /// 上一张
        /// </summary>
        private void btPrePictrue_Click(object sender, EventArgs e)
        {
            // Mirrors the next-picture handler step for step. The differences are that
            // GetPreFilePath is used and an empty result shows id 21 instead of 22.
            FindControl(this.objectTool);
            FindControl(this.DocobjectTool);
            FindControl(this.tabPage);
            // Every window is returned to MOVESHAPE before the previous file is looked up, in the
            // same way as for the next picture.
            foreach (AxKoDraw item in this.wnds.KoWindows)
            {
                item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
            }
            //上一张
            string path = this.olv.GetPreFilePath(frame.CurFilePath[wnds.SelectedWindowIndex]);
            // Guards run in this order: no current file shows id 9, then an empty previous path
            // shows id 21. In both cases the handler returns with no window changed.
            if (string.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex])) { MsgFromIni2(9); return; }
            else
            {
                if (string.IsNullOrEmpty(path)) { MsgFromIni2(21); return; }
                else
                {
                    // A non-zero KoCheckModify leads to the same four-way prompt; a zero result
                    // loads the previous file without asking.
                    if (this.wnds.KoWindows[wnds.SelectedWindowIndex].KoCheckModify() != 0)
                    {
                        // 1 saves to the old path and then loads, 2 loads without saving, and 0, 3
                        // or any unmatched value leave the window as it is.
                        switch (MsgFromIni2(17))
                        {
                            case 0: break;
                            case 1:
                                // The save uses CurFilePath before it is overwritten, and the
                                // thumbnail refresh is given that same old path.
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(this.frame.CurFilePath[wnds.SelectedWindowIndex], 0);
                                this.olv.WhenFileBeChangedInFolder(this.frame.CurFilePath[wnds.SelectedWindowIndex]);//修改文件完成以后，需要将对应的图片的win7资源管理器的缩略图改变过来。
                                // The temp-file flag follows the same product-name test as in the
                                // next-picture handler: 1 for the single matching name, 0
                                // otherwise.
                                if (Application.ProductName == "JCAM")
                                {
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((short)KoDrawOptionID.kdoUseTempFileOnSave, 0, 1);
                                }
                                else
                                {
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((short)KoDrawOptionID.kdoUseTempFileOnSave, 0, 0);
                                }
                                // The previous file is loaded, zoomed and centered in the selected
                                // window only; the other windows keep their documents.
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(path, -1);
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                                // Storing the path after the load lets the next press of this
                                // button step back again from the file now shown.
                                this.frame.CurFilePath[wnds.SelectedWindowIndex] = path;
                                this.frame.rotateDegree[wnds.SelectedWindowIndex] = 0;
                                this.tbResult.Text = null;//清空OCR结果文本
                                PictureRefreshValueReset();//刷新轮廓线、去污插页是否显示刷新按钮的问题
                                break;
                            // Choice 2 drops the save and the thumbnail refresh but otherwise
                            // loads exactly as choice 1 does.
                            case 2:
                                if (Application.ProductName == "JCAM")
                                {
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((short)KoDrawOptionID.kdoUseTempFileOnSave, 0, 1);
                                }
                                else
                                {
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((short)KoDrawOptionID.kdoUseTempFileOnSave, 0, 0);
                                }
                                //不进行保存处理
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(path, -1);
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                                this.frame.CurFilePath[wnds.SelectedWindowIndex] = path;
                                this.frame.rotateDegree[wnds.SelectedWindowIndex] = 0;
                                this.tbResult.Text = null;//清空OCR结果文本
                                PictureRefreshValueReset();//刷新轮廓线、去污插页是否显示刷新按钮的问题
                                break;
                            // Choice 3 leaves CurFilePath and rotateDegree untouched, so the
                            // current document stays loaded.
                            case 3: break;
                        }
                    }
                    else
                    {
                        // The unmodified case skips the prompt and goes straight to the option,
                        // load, zoom and center sequence.
                        if (Application.ProductName == "JCAM")
                        {
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((short)KoDrawOptionID.kdoUseTempFileOnSave, 0, 1);
                        }
                        else
                        {
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((short)KoDrawOptionID.kdoUseTempFileOnSave, 0, 0);
                        }
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(path, -1);
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                        // Path and rotation are updated for SelectedWindowIndex only, which keeps
                        // the per-window arrays in step with what each window shows.
                        this.frame.CurFilePath[wnds.SelectedWindowIndex] = path;
                        this.frame.rotateDegree[wnds.SelectedWindowIndex] = 0;
                        PictureRefreshValueReset();
                    }
                }
            }
        }

        /// <summary>
        /// 矢量分析功能
        /// </summary>
        private void Docfunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indexes 0 to 21 each pair one button, Bt0 to Bt21, with one entity type, and each
            // branch is chosen by that button's Selected state when the event fires. For example,
            // index 2 with Bt2 selected puts every window into NEW_LINE_TOOL drawing
            // ENT_DIMENSION_OBJECT_VECLINEAR, while index 2 with Bt2 not selected puts every
            // window into MOVESHAPE. An index outside 0 to 21 matches no case and changes nothing.
            switch (this.Docfunction.SelectedIndex)
            {
                case 0://长度（用左侧界面和下面界面所以要FindControl）
                    // Selected true arms the tool. The panels go through FindControl first, then
                    // all windows, not just the selected one, receive the same mode and entity
                    // type.
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt0).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt0).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            // For each window the function mode is set before the entity type.
                            // NEW_LINE_TOOL is shared by the measurement cases, and the entity
                            // type is what tells them apart.
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_OBJECT_LINEAR);
                        }
                    }
                    else
                    {
                        // Disarming only switches every window back to MOVESHAPE. The entity type
                        // set earlier is not cleared by this branch.
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // Same arm and disarm pattern as index 0; when armed, the line tool draws
                // ENT_DIMENSION_OBJECT_RADIAL.
                case 1://平面角度
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt1).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt1).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_OBJECT_RADIAL);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // When armed, every window draws ENT_DIMENSION_OBJECT_VECLINEAR with the line
                // tool.
                case 2://折线长度
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt2).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt2).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_OBJECT_VECLINEAR);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // When armed, every window draws ENT_DIMENSION_OBJECT_SPACE; deselecting Bt3
                // returns all windows to MOVESHAPE.
                case 3://立体角度
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt3).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt3).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_OBJECT_SPACE);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // When armed, every window draws ENT_DIMENSION_OBJECT_PROFJECTION with the line
                // tool.
                case 4://剖面图
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt4).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt4).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_OBJECT_PROFJECTION);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                case 5://单一样线
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt5).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt5).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_OBJECT_RJIAO);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // When armed, every window draws ENT_DIMENSION_CHANGKUAN with the line tool.
                case 6://长宽批注
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt6).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt6).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_CHANGKUAN);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // This index pairs NEW_LINE_TOOL with ENT_LINETOOL_NETSTRUCTURE rather than one of
                // the dimension types used by most other cases.
                case 7://扣除划伤
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt7).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt7).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_LINETOOL_NETSTRUCTURE);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // When armed, every window draws ENT_DIMENSION_POINT_TOOL with the line tool.
                case 8://聚类
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt8).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt8).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_POINT_TOOL);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // This index uses ENT_pareto_diagram as its entity type, and its on and off
                // branches are the same as for the other indexes.
                case 9://柏拉线
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt9).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt9).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_pareto_diagram);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // When armed, every window draws ENT_DIMENSION_OBJECT_RGB with the line tool.
                case 10://RGB
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt10).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt10).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_OBJECT_RGB);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // When armed, every window draws ENT_DIMENSION_THROUGH_HOLE with the line tool.
                case 11://小孔数量
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt11).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt11).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_THROUGH_HOLE);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // When armed, every window draws ENT_DIMENSION_CIRCLE_COUNT with the line tool.
                case 12://外圈圈数
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt12).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt12).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_CIRCLE_COUNT);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // When armed, every window draws ENT_DIMENSION_CROSS_NOGULAR with the line tool.
                case 13://不规则尺寸
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt13).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt13).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_CROSS_NOGULAR);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // When armed, every window draws ENT_DIMENSION_CIRCULARITY with the line tool.
                case 14://圆同轴度
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt14).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt14).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_CIRCULARITY);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // When armed, every window draws ENT_DIMENSION_LINE_CIRCLE with the line tool.
                case 15://线圆度
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt15).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt15).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_LINE_CIRCLE);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // When armed, every window draws ENT_DIMENSION_OBJECT_ELLIPSE with the line tool.
                case 16://椭圆度
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt16).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt16).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_OBJECT_ELLIPSE);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // When armed, every window draws ENT_DIMENSION_CIRCLE_ARCL with the line tool.
                case 17://圆弧
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt17).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt17).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_CIRCLE_ARCL);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                case 18://R角
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt18).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt18).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_OBJECT_RJIAO);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                case 19://内外切圆
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt19).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt19).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // This index pairs the line tool with ENT_knifeCollsion; deselecting Bt20 returns
                // every window to MOVESHAPE.
                case 20://刀路碰撞
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt20).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt20).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_knifeCollsion);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
                // The highest index handled. With Bt21 selected, every window draws
                // ENT_DIMENSION_CIRCLE; any larger SelectedIndex falls out of the switch.
                case 21://圆形度
                    if (((Veltetec.oComponent.oButton)this.Docfunction.Bt21).Selected)
                    {
                        FindControl(this.objectTool);
                        FindControl(this.DocobjectTool);
                        FindControl(this.tabPage);
                        ((Veltetec.oComponent.oButton)this.Docfunction.Bt21).Selected = true;
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.NEW_LINE_TOOL);
                            item.KoSetEntityType((short)enumEntityType.ENT_DIMENSION_CIRCLE);
                        }
                    }
                    else
                    {
                        foreach (AxKoDraw item in this.wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((short)enumFunctionMode.MOVESHAPE);
                        }
                    }
                    break;
            }
        }        
        /// <summary>
        /// 文件大小设置预览
        /// </summary>
        private void DocBtImageSizeSet_Click(object sender, EventArgs e)
        {
            // The panels go through FindControl first, then the current file's extension alone
            // decides between the two messages and the dialog.
            FindControl(this.objectTool);
            FindControl(this.DocobjectTool);
            FindControl(this.tabPage);
            // Path.GetExtension returns null for a null path, and the ?? "" turns that into an
            // empty string before ToLower runs. For example, "B.PDF" gives ".pdf", and a path with
            // no extension gives "".
            string temp = (Path.GetExtension(this.frame.CurFilePath[wnds.SelectedWindowIndex]) ?? "").ToLower();

            // Lowercasing lets ".PDF" and ".Pdf" take this branch as well; PDF files get message
            // id 65 and no dialog.
            if (temp == ".pdf") //pdf的转化后不显示图像预览功能
            {
                MsgFromIni2(65);
            }
            else if (temp == "" || temp == null) //如果没有文件打开，给出相应提示
            {
                // An empty extension covers both "no file open" and "file name without an
                // extension"; in both cases only id 30 is shown.
                MsgFromIni2(30);
            }
            else if (this.iss == null || this.iss.IsDisposed)
            {
                // Only one ImageSizeSet is kept in iss. A new one is built only when iss is null
                // or already disposed, so clicking while the dialog is still open creates nothing.
                this.iss = new ImageSizeSet();
                // ImageSizesetting runs after construction and before Show, so whatever it
                // prepares is already in place when the dialog first appears.
                ImageSizesetting();
                // Show(this) makes the main form the owner and returns immediately, so the dialog
                // is modeless and this handler finishes without waiting for it.
                this.iss.Show(this);
            }
        }
    }
}
