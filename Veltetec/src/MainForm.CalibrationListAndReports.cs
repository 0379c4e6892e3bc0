/*
 * Manages the calibration list and the report export for the measuring views. Applying a selected
 * calibration row sends its id to every drawing window and to the live view, which is either
 * MultipleScreen or the selected camera's window. It then sets the unit combo and fills
 * cbSelectDiaoding from the calibration text read back from a control. Removing a row deletes its
 * id from the controls, the list and that combo. DocIdflag and VideoIdflag hold the applied id,
 * rows are highlighted in blue to match it, and combo entries take the form "id_percent". The
 * report buttons pick a Word or Excel builder by app mode, camera mode and product name. The
 * Doc-mode Word builder writes a window's measurement records into a table and adds the window's
 * image below them.
 */
using System;
using Microsoft.Win32;
using System.Drawing;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using AxKoDrawLib;
using System.Media;
using Word = Microsoft.Office.Interop.Word;
using System.Reflection;
using Veltetec.oComponent;
using Newtonsoft.Json;




namespace Veltetec
{
    partial class MainForm
    {
        #region ~事件~

        #region MouseDown

        /// <summary>
        /// Applies the calibration row selected in cf.dataGV. The item text is the id and sub-item
        /// 4 is the unit. The id goes to every drawing window and to the live view, the row is
        /// marked, and cbSelectDiaoding is refilled from the calibration text of the control for
        /// the current mode. An unknown unit shows message 60 and stops before anything is applied;
        /// an empty selection shows message 38.
        /// </summary>
        private void btDocOK_Click(object sender, EventArgs e)
        {
            if (cf.dataGV.SelectedItems.Count != 0)
            {
                if (cf.dataGV.SelectedItems[0].Text != null)
                {

                    int idflag;
                    float distance;

                    // Sub-item 2 holds the calibration length, and it is parsed by hand below.
                    string str = cf.dataGV.SelectedItems[0].SubItems[2].Text;

                    if (!str.Contains("."))
                    {
                        // Without a dot, the text must be a whole number. int.Parse throws on
                        // anything else, and this handler has no try, so the handler ends there.
                        distance = int.Parse(cf.dataGV.SelectedItems[0].SubItems[2].Text);
                    }
                    else
                    {

                        // The text is split at the dot, and the fraction is rebuilt from its digit
                        // count. For example, "12.05" gives 12 + 5 / 10^2 = 12.05. With more than
                        // one dot, only the first two pieces are used.
                        string[] ss = str.Split('.');
                        int count = ss[1].Length;

                        int atemp = int.Parse(ss[0].ToString());
                        int btemp = int.Parse(ss[1].ToString());

                        distance = atemp + btemp / (float)Math.Pow(10, count);
                    }


                    if (cf.dataGV.SelectedItems[0].SubItems[2].Text != null)
                    {
                        // The item text is the calibration id. It becomes DocIdflag here and
                        // VideoIdflag a few steps later, so both modes end up with the same
                        // applied id.
                        DocIdflag = idflag = int.Parse(cf.dataGV.SelectedItems[0].Text);
                        int dist = int.Parse(cf.dataGV.SelectedItems[0].SubItems[3].Text);
                        string name = cf.dataGV.SelectedItems[0].SubItems[1].Text;

                        // The unit text is lower-cased before matching, so "MM" and "mm" are
                        // treated alike. Each unit maps to the same index in SetMesureSize and
                        // DoccbMeasureUnit, so the combo's items must stay in the order mm, cm,
                        // inch, μm, mil, thou.
                        switch (cf.dataGV.SelectedItems[0].SubItems[4].Text.ToLower())
                        {
                            case "mm":
                                SetMesureSize = 0;
                                // The change handler is detached while the index is set, so that
                                // picking the unit here does not run
                                // DocmeasurecbMeasureUnit_SelectedIndexChanged. It is attached
                                // again right after; every case below does the same.
                                DoccbMeasureUnit.SelectedIndexChanged -= DocmeasurecbMeasureUnit_SelectedIndexChanged;
                                DoccbMeasureUnit.SelectedIndex = 0; //转换后的单位
                                DoccbMeasureUnit.SelectedIndexChanged += DocmeasurecbMeasureUnit_SelectedIndexChanged;
                                break;
                            case "cm":
                                SetMesureSize = 1;
                                DoccbMeasureUnit.SelectedIndexChanged -= DocmeasurecbMeasureUnit_SelectedIndexChanged;
                                DoccbMeasureUnit.SelectedIndex = 1; //转换后的单位
                                DoccbMeasureUnit.SelectedIndexChanged += DocmeasurecbMeasureUnit_SelectedIndexChanged;
                                break;
                            case "inch":
                                SetMesureSize = 2;
                                DoccbMeasureUnit.SelectedIndexChanged -= DocmeasurecbMeasureUnit_SelectedIndexChanged;
                                DoccbMeasureUnit.SelectedIndex = 2; //转换后的单位
                                DoccbMeasureUnit.SelectedIndexChanged += DocmeasurecbMeasureUnit_SelectedIndexChanged;
                                break;
                            case "μm":
                                SetMesureSize = 3;
                                DoccbMeasureUnit.SelectedIndexChanged -= DocmeasurecbMeasureUnit_SelectedIndexChanged;
                                DoccbMeasureUnit.SelectedIndex = 3; //转换后的单位
                                DoccbMeasureUnit.SelectedIndexChanged += DocmeasurecbMeasureUnit_SelectedIndexChanged;
                                break;
                            case "mil":
                                SetMesureSize = 4;
                                DoccbMeasureUnit.SelectedIndexChanged -= DocmeasurecbMeasureUnit_SelectedIndexChanged;
                                DoccbMeasureUnit.SelectedIndex = 4; //转换后的单位
                                DoccbMeasureUnit.SelectedIndexChanged += DocmeasurecbMeasureUnit_SelectedIndexChanged;
                                break;
                            case "thou":
                                SetMesureSize = 5;
                                DoccbMeasureUnit.SelectedIndexChanged -= DocmeasurecbMeasureUnit_SelectedIndexChanged;
                                DoccbMeasureUnit.SelectedIndex = 5; //转换后的单位
                                DoccbMeasureUnit.SelectedIndexChanged += DocmeasurecbMeasureUnit_SelectedIndexChanged;
                                break;
                            default:
                                // Any other unit text shows message 60 and returns before the
                                // windows or the live view are touched.
                                MsgFromIni2(60);
                                return;
                        }
                        SaveDemarcateUnit = DoccbMeasureUnit.SelectedIndex;//修改的单位
                        foreach (AxKoDraw s in wnds.KoWindows)
                        {

                            // When either image size field is still zero, both are set to 1024 ×
                            // 768. After the first pass they are nonzero, so later windows skip
                            // this step.
                            if (igeHeigh == 0 || igeWidth == 0)
                            {
                                igeWidth = 1024;
                                igeHeigh = 768;
                            }
                            // Each window gets the id and then recomputes all its measurements, so
                            // the shapes already drawn show values in the new calibration.
                            s.KoSetDemarcate(DocIdflag);
                            s.KoUpdateAllCalc();
                        }
                        // This call depends on the selection check above, because SetMesureFlag
                        // colours SelectedItems[0].
                        SetMesureFlag(); //设置标定值
                        // Clearing this flag lets StartSetHeaderFlag highlight the Doc-mode row
                        // from now on.
                        IsFirstOpenDocDis = false;   //首次打开数据表
                        VideoIdflag = DocIdflag;
                        // When IsIPCAM_mode is 0, the id goes to MultipleScreen. Any other value
                        // sends it to the selected camera's window, and the step is skipped when
                        // there is no camera or the camera has no window.
                        if (IsIPCAM_mode == 0)
                        {
                            MultipleScreen.KoSetDemarcate(VideoIdflag);
                            MultipleScreen.KoUpdateAllCalc();
                        }
                        else
                        {
                            if (frame.SelectedCam != null)
                            {
                                if (frame.SelectedCam.KoWnd != null)
                                {
                                    frame.SelectedCam.KoWnd.KoSetDemarcate(VideoIdflag);
                                    frame.SelectedCam.KoWnd.KoUpdateAllCalc();
                                }
                            }
                        }
                        // In Preview mode, the selector combo is filled from the live view's
                        // calibration text, and the entry matching VideoIdflag is selected. In Doc
                        // mode it is filled from the first drawing window and matched against
                        // DocIdflag.
                        if (frame.AppMode == AppMode.Preview)
                        {
                            if (IsIPCAM_mode == 0)
                            {
                                string multipleScreenDemarcate = wnds.KoWindows[0].KoGetDemarcate();
                                // The first window's text read on the line above is replaced here,
                                // so the records come from MultipleScreen.
                                multipleScreenDemarcate = MultipleScreen.KoGetDemarcate();
                                if (multipleScreenDemarcate != "")
                                {
                                    // The text is split into lines at '\n'. The first line holds
                                    // two comma-separated values, and each later line is one
                                    // calibration record.
                                    string[] str_Demarcate2 = multipleScreenDemarcate.Split('\n');
                                    //第一行
                                    string[] str_Arry = str_Demarcate2[0].Split(',');
                                    // The header values are parsed the same way as the length
                                    // above. For example, "3,0.5" gives val1 = 3 and unitVal =
                                    // 0.5.
                                    int val1 = int.Parse(str_Arry[0]);
                                    string unitStr = str_Arry[1];
                                    float unitVal;
                                    if (!unitStr.Contains("."))
                                    {
                                        unitVal = int.Parse(str_Arry[1]);
                                    }
                                    else
                                    {

                                        string[] ss2 = unitStr.Split('.');
                                        int count2 = ss2[1].Length;

                                        int atemp2 = int.Parse(ss2[0].ToString());
                                        int btemp2 = int.Parse(ss2[1].ToString());

                                        unitVal = atemp2 + btemp2 / (float)Math.Pow(10, count2);
                                    }
                                    //第2-n行
                                    for (int j = 1; j < str_Demarcate2.Length - 1; j++)
                                    {
                                        // The loop runs from the second piece up to, but not
                                        // including, the last one, which is empty when the text
                                        // ends with a newline. For example, "h\nr1\nr2\n" splits
                                        // into four pieces, and only r1 and r2 are read.
                                        string[] str_Arry2 = str_Demarcate2[j].Split(',');

                                        // Record fields by position: 0 id, 1 name, 2 length, 3
                                        // second length, 4 unit code, 5 percent, 8 time. Each
                                        // record needs at least nine fields, because field 8 is
                                        // read.
                                        string idtemp = str_Arry2[0];
                                        string dist_id = j.ToString();
                                        string nametemp = str_Arry2[1];
                                        string disttemp = this.StringToFloat(str_Arry2[2]).ToString();
                                        string disttemp2 = str_Arry2[3];
                                        string unittemp = str_Arry2[4];
                                        // Field 4 is a unit code that is turned into the same
                                        // names the list uses. A code outside 0 to 5 keeps its raw
                                        // digits, and a non-numeric code makes int.Parse throw.
                                        switch (int.Parse(str_Arry2[4]))
                                        {
                                            case 0:
                                                unittemp = "mm";
                                                break;
                                            case 1:
                                                unittemp = "cm";
                                                break;
                                            case 2:
                                                unittemp = "inch";
                                                break;
                                            case 3:
                                                unittemp = "μm";
                                                break;
                                            case 4:
                                                unittemp = "mil";
                                                break;
                                            case 5:
                                                unittemp = "thou";
                                                break;
                                            default:
                                                break;
                                        }
                                        string percenttemp = str_Arry2[5];
                                        string timetemp = str_Arry2[8];
                                        object[] row = { idtemp, percenttemp, disttemp, nametemp, unittemp, null, null, timetemp, disttemp2 };

                                        // A record is added as "id_percent" only when no entry
                                        // with the same id before the underscore is already there.
                                        // Repeated applies therefore add no duplicates, and an
                                        // existing entry keeps its old percent text.
                                        bool exitFlag = false;
                                        for (int k = 0; k < cbSelectDiaoding.Items.Count; k++)
                                        {
                                            string[] strIdtemp = cbSelectDiaoding.Items[k].ToString().Split('_');
                                            if (strIdtemp[0].ToString() == idtemp.ToString())
                                            {// 重复记录，则退出 
                                                exitFlag = true;
                                                break;
                                            }

                                        }
                                        if (!exitFlag)
                                        {
                                            cbSelectDiaoding.Items.Add(idtemp.ToString() + "_" + percenttemp.ToString());
                                        }

                                    }
                                }
                            }
                            else
                            {
                                // In the camera path, the handler returns when no camera is
                                // selected. The id has already been applied above by then, and the
                                // selector is left as it was.
                                string multipleScreenDemarcate = wnds.KoWindows[0].KoGetDemarcate();
                                CamUi imageArea = frame.SelectedCam;
                                if (imageArea == null)
                                {
                                    return;
                                }
                                // The selected camera window's text replaces the first window's
                                // text. It has the same layout as in the MultipleScreen branch.
                                multipleScreenDemarcate = imageArea.KoWnd.KoGetDemarcate();
                                if (multipleScreenDemarcate != "")
                                {
                                    string[] str_Demarcate2 = multipleScreenDemarcate.Split('\n');
                                    //第一行
                                    string[] str_Arry = str_Demarcate2[0].Split(',');
                                    int val1 = int.Parse(str_Arry[0]);
                                    string unitStr = str_Arry[1];
                                    float unitVal;
                                    if (!unitStr.Contains("."))
                                    {
                                        unitVal = int.Parse(str_Arry[1]);
                                    }
                                    else
                                    {

                                        string[] ss2 = unitStr.Split('.');
                                        int count2 = ss2[1].Length;

                                        int atemp2 = int.Parse(ss2[0].ToString());
                                        int btemp2 = int.Parse(ss2[1].ToString());

                                        unitVal = atemp2 + btemp2 / (float)Math.Pow(10, count2);
                                    }
                                    //第2-n行
                                    for (int j = 1; j < str_Demarcate2.Length - 1; j++)
                                    {
                                        string[] str_Arry2 = str_Demarcate2[j].Split(',');

                                        // Same field positions as in the MultipleScreen branch
                                        // above.
                                        string idtemp = str_Arry2[0];
                                        string dist_id = j.ToString();
                                        string nametemp = str_Arry2[1];
                                        string disttemp = this.StringToFloat(str_Arry2[2]).ToString();
                                        string disttemp2 = str_Arry2[3];
                                        string unittemp = str_Arry2[4];
                                        switch (int.Parse(str_Arry2[4]))
                                        {
                                            case 0:
                                                unittemp = "mm";
                                                break;
                                            case 1:
                                                unittemp = "cm";
                                                break;
                                            case 2:
                                                unittemp = "inch";
                                                break;
                                            case 3:
                                                unittemp = "μm";
                                                break;
                                            case 4:
                                                unittemp = "mil";
                                                break;
                                            case 5:
                                                unittemp = "thou";
                                                break;
                                            default:
                                                break;
                                        }
                                        string percenttemp = str_Arry2[5];
                                        string timetemp = str_Arry2[8];
                                        object[] row = { idtemp, percenttemp, disttemp, nametemp, unittemp, null, null, timetemp, disttemp2 };

                                        bool exitFlag = false;
                                        for (int k = 0; k < cbSelectDiaoding.Items.Count; k++)
                                        {
                                            string[] strIdtemp = cbSelectDiaoding.Items[k].ToString().Split('_');
                                            // Entries are compared only by the part before the
                                            // first underscore, so "12_50" and "12_75" count as
                                            // the same id.
                                            if (strIdtemp[0].ToString() == idtemp.ToString())
                                            {// 重复记录，则退出 
                                                exitFlag = true;
                                                break;
                                            }
                                        }
                                        if (!exitFlag)
                                        {
                                            cbSelectDiaoding.Items.Add(idtemp.ToString() + "_" + percenttemp.ToString());
                                        }
                                    }
                                }
                            }
                            //当双面镜头时候，需要互斥互选,默认显示标定值
                            for (int i = 0; i < cbSelectDiaoding.Items.Count; i++)
                            {
                                 // Each entry whose id equals VideoIdflag is selected in turn, so
                                 // the last match wins. With no match, the current selection is
                                 // left unchanged.
                                 str = cbSelectDiaoding.Items[i].ToString();
                                string[] temp = str.Split('_');

                                if (temp[0].ToString() == VideoIdflag.ToString())
                                {
                                    cbSelectDiaoding.SelectedIndex = i;
                                }
                            }
                        }
                        else if (frame.AppMode == AppMode.Doc)
                        {
                            // Doc mode reads the first drawing window and also keeps the text in
                            // strDemarcate.
                            strDemarcate = wnds.KoWindows[0].KoGetDemarcate();
                            if (strDemarcate != "")
                            {
                                string[] str_Demarcate2 = strDemarcate.Split('\n');
                                //第一行
                                string[] str_Arry = str_Demarcate2[0].Split(',');
                                int val1 = int.Parse(str_Arry[0]);
                                string unitStr = str_Arry[1];
                                float unitVal;
                                if (!unitStr.Contains("."))
                                {
                                    unitVal = int.Parse(str_Arry[1]);
                                }
                                else
                                {

                                    string[] ss2 = unitStr.Split('.');
                                    int count2 = ss2[1].Length;

                                    int atemp2 = int.Parse(ss2[0].ToString());
                                    int btemp2 = int.Parse(ss2[1].ToString());

                                    unitVal = atemp2 + btemp2 / (float)Math.Pow(10, count2);
                                }
                                //第2-n行
                                for (int j = 1; j < str_Demarcate2.Length - 1; j++)
                                {
                                    string[] str_Arry2 = str_Demarcate2[j].Split(',');

                                    string idtemp = str_Arry2[0];
                                    string dist_id = j.ToString();
                                    string nametemp = str_Arry2[1];
                                    // The length is passed through StringToFloat and formatted
                                    // again. Like the other fields, it only feeds the unused row
                                    // array, not the combo entry.
                                    string disttemp = this.StringToFloat(str_Arry2[2]).ToString();
                                    string disttemp2 = str_Arry2[3];
                                    string unittemp = str_Arry2[4];
                                    switch (int.Parse(str_Arry2[4]))
                                    {
                                        case 0:
                                            unittemp = "mm";
                                            break;
                                        case 1:
                                            unittemp = "cm";
                                            break;
                                        case 2:
                                            unittemp = "inch";
                                            break;
                                        case 3:
                                            unittemp = "μm";
                                            break;
                                        case 4:
                                            unittemp = "mil";
                                            break;
                                        case 5:
                                            unittemp = "thou";
                                            break;
                                        default:
                                            break;
                                    }
                                    string percenttemp = str_Arry2[5];
                                    string timetemp = str_Arry2[8];
                                    object[] row = { idtemp, percenttemp, disttemp, nametemp, unittemp, null, null, timetemp, disttemp2 };

                                    bool exitFlag = false;
                                    for (int k = 0; k < cbSelectDiaoding.Items.Count; k++)
                                    {
                                        string[] strIdtemp = cbSelectDiaoding.Items[k].ToString().Split('_');
                                        if (strIdtemp[0].ToString() == idtemp.ToString())
                                        {// 重复记录，则退出 
                                            exitFlag = true;
                                            break;
                                        }
                                    }
                                    if (!exitFlag)
                                    {
                                        cbSelectDiaoding.Items.Add(idtemp.ToString() + "_" + percenttemp.ToString());
                                    }
                                }
                            }
                            //当双面镜头时候，需要互斥互选,默认显示标定值
                            for (int i = 0; i < cbSelectDiaoding.Items.Count; i++)
                            {
                                // Same selection step as in Preview, but matched against
                                // DocIdflag.
                                str = cbSelectDiaoding.Items[i].ToString();
                                string[] temp = str.Split('_');

                                if (temp[0].ToString() == DocIdflag.ToString())
                                {
                                    cbSelectDiaoding.SelectedIndex = i;
                                }
                            }
                        }

                    }
                    else
                    {
                        MsgFromIni2(36);
                    }
                }
                else
                {
                    MsgFromIni2(26);
                }

            }
            else
            {
                MsgFromIni2(38);
            }
        }

        /// <summary>
        /// 删除标定值
        /// </summary>
        private void btnRmoveDemarcate_Click(object sender, EventArgs e)
        {
            // Removes the selected calibration id from the live view, the list, every drawing
            // window and the selector combo. Any exception is caught and dropped without a
            // message, and steps already done stay done.
            try
            {
                if (cf.dataGV.SelectedItems.Count != 0)
                {
                    int num;
                    int id;

                    if (IsIPCAM_mode == 0)
                    {
                        num = cf.dataGV.SelectedItems[0].Index;
                        // The item text is the id. Text that is not a number makes int.Parse
                        // throw, and the catch below ends the handler quietly.
                        id = int.Parse(cf.dataGV.SelectedItems[0].Text);
                        MultipleScreen.KoRemoveDemarcate(id);
                        cf.dataGV.Items[num].Remove();

                        cf.Refresh();
                        cf.dataGV.Refresh();

                        string str;
                        foreach (AxKoDraw s in wnds.KoWindows)
                        {
                            s.KoRemoveDemarcate(id);
                        }

                        //清除标定值
                        for (int i = 0; i < cbSelectDiaoding.Items.Count; i++)
                        {
                            // Only the first combo entry with this id is removed, because the loop
                            // stops right after it.
                            str = cbSelectDiaoding.Items[i].ToString();
                            string[] temp = str.Split('_');

                            if (temp[0].ToString() == id.ToString())
                            {
                                cbSelectDiaoding.Items.RemoveAt(i);
                                break;
                            }
                        }
                    }
                    else
                    {
                        num = cf.dataGV.SelectedItems[0].Index;
                        id = int.Parse(cf.dataGV.SelectedItems[0].Text);
                        // With no selected camera, this line throws and the catch ends the
                        // handler. The list row and the drawing windows are then left unchanged.
                        frame.SelectedCam.KoWnd.KoRemoveDemarcate(id);
                        cf.dataGV.Items[num].Remove();

                        cf.Refresh();
                        cf.dataGV.Refresh();

                        string str;
                        foreach (AxKoDraw s in wnds.KoWindows)
                        {
                            s.KoRemoveDemarcate(id);
                        }
                        //清除标定值
                        for (int i = 0; i < cbSelectDiaoding.Items.Count; i++)
                        {
                            str = cbSelectDiaoding.Items[i].ToString();
                            string[] temp = str.Split('_');

                            if (temp[0].ToString() == id.ToString())
                            {
                                cbSelectDiaoding.Items.RemoveAt(i);
                                break;
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Removes the selected calibration like btnRmoveDemarcate_Click, but in a different order:
        /// the drawing windows and the list row go first, then the live view. A missing camera or
        /// camera window is skipped here instead of throwing. An empty selection shows message 26.
        /// </summary>
        private void btDocRmoveDemarcate_Click(object sender, EventArgs e)
        {
            try
            {
                if (cf.dataGV.SelectedItems.Count != 0)
                {
                    int num = cf.dataGV.SelectedItems[0].Index;
                    int id = int.Parse(cf.dataGV.SelectedItems[0].Text);

                    foreach (AxKoDraw s in wnds.KoWindows)
                    {
                        s.KoRemoveDemarcate(id);
                    }
                    cf.dataGV.Items[num].Remove();

                    cf.Refresh();
                    cf.dataGV.Refresh();
                    if (IsIPCAM_mode == 0)
                    {
                        MultipleScreen.KoRemoveDemarcate(id);
                    }
                    else
                    {
                        if (frame.SelectedCam != null)
                        {
                            if (frame.SelectedCam.KoWnd != null)
                            {
                                frame.SelectedCam.KoWnd.KoRemoveDemarcate(id);
                            }
                        }
                    }
                    //清除标定值
                    for (int i = 0; i < cbSelectDiaoding.Items.Count; i++)
                    {
                        // Only the first combo entry whose id before the underscore matches is
                        // removed.
                        string str = cbSelectDiaoding.Items[i].ToString();
                        string[] temp = str.Split('_');

                        if (temp[0].ToString() == id.ToString())
                        {
                            cbSelectDiaoding.Items.RemoveAt(i);
                            break;
                        }
                    }
                }
                else
                {
                    MsgFromIni2(26);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Shows values in the col_dst_length column rounded to two decimals. For example,
        /// "3.0666666666666673" is converted to a double, rounded to 3.07 and shown as "3.07". Only
        /// string values are changed, and null or empty text keeps its default display.
        /// </summary>
        private void DemarcateGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.Columns[e.ColumnIndex].Name == "col_dst_length" && e.Value is string)
            {
                if (string.IsNullOrEmpty((string)e.Value))
                {
                    return;
                } //设置纯text转double格式
                string temptext = (string)e.Value;
                double d = System.Convert.ToDouble(temptext);//3.0666666666666673

                d = Math.Round(d, 2); //选择保留两位 
                e.Value = d.ToString();
                // FormattingApplied tells the grid the value is already final, so the grid does
                // not format the cell again.
                e.FormattingApplied = true; //很重要！！！
            }
        }

        /// <summary>
        /// 编辑当前输入的单元格
        /// </summary>
        private void DemarcateGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void btnSetDemarcate_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void DemarcateGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
        }

        /// <summary>
        /// Colours blue the list rows whose text equals the applied id: VideoIdflag in Preview
        /// mode, DocIdflag in Doc mode. Nothing happens while the matching first-open flag is still
        /// set. Other rows keep their colour, unlike SetMesureFlag, which resets them first.
        /// </summary>
        public void StartSetHeaderFlag()
        {
            if (frame.AppMode == AppMode.Preview)
            {
                if (IsFirstOpenVideDis == true) return;
                for (int i = 0; i < cf.dataGV.Items.Count; i++)
                {
                    if (cf.dataGV.Items[i].Text != null)
                    {
                        if (VideoIdflag.ToString() == cf.dataGV.Items[i].Text)
                        {
                            cf.dataGV.Items[i].BackColor = Color.Blue;
                        }
                    }
                }


            }
            else if (frame.AppMode == AppMode.Doc)
            {
                if (IsFirstOpenDocDis == true) return;
                for (int i = 0; i < cf.dataGV.Items.Count; i++)
                {
                    if (cf.dataGV.Items[i].Text != null)
                    {
                        if (DocIdflag.ToString() == cf.dataGV.Items[i].Text)
                        {
                            cf.dataGV.Items[i].BackColor = Color.Blue;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// 设置设置表头的颜色
        /// </summary>

        public void SetMesureFlag()
        {

            // Every row is reset to the list's background before the selected row is coloured, so
            // only one row stays blue. SelectedItems[0] is read with no check, so callers must
            // make sure an item is selected.
            for (int i = 0; i < cf.dataGV.Items.Count; i++)
            {
                cf.dataGV.Items[i].BackColor = cf.dataGV.BackColor;
            }
            cf.dataGV.Focus();
            cf.dataGV.SelectedItems[0].BackColor = Color.Blue;

        }

        private void DemarcateGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;

            }
        }
        #endregion
   

        #region 生成报告函数
        /// <summary>
        /// Sends the Word export to a builder chosen by app mode. In Preview mode with IsIPCAM_mode
        /// 0, btOpenword is called with no snapshot. In camera mode, nothing happens without a
        /// selected camera. Doc mode picks a builder by product name, and any other mode exports
        /// nothing.
        /// </summary>
        private void btSaveAsWord_Click(object sender, EventArgs e)
        {
           
            // In camera mode a snapshot is taken first, so the report image is current. TalmeLix
            // builds use their own report layout.
            if (frame.AppMode == AppMode.Preview)
            {
                if (IsIPCAM_mode == 0)
                btOpenword();
                else
                {
                    if (frame.SelectedCam == null) return;
                    frame.SelectedCam.SnapShot();
                    if (Application.ProductName == "TalmeLix")
                    {
                        btOpenword_TalmeLix();
                    } 
                    else
                    {
                        btOpenword();
                    }
                }
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                if(Application.ProductName == "TalmeLix")
                {
                    btDocOpenword_TalmeLix();
                }
                else
                {
                    btDocOpenword();
                }                
            }
        }


        /// <summary>
        /// 保存EXCEL
        /// </summary>
        private void btSaveAsExcel_Click(object sender, EventArgs e)
        {            
            // This follows the same routing as the Word export: snapshot first in camera mode,
            // with TalmeLix variants chosen by product name.
            if (frame.AppMode == AppMode.Preview)
            {
                // With IsIPCAM_mode 0, no snapshot is taken. In camera mode with no selected
                // camera, the handler returns without a message.
                if (IsIPCAM_mode == 0)
                btOpenExcel();
                else
                {
                    if (frame.SelectedCam == null) return;
                    frame.SelectedCam.SnapShot();
                    if (Application.ProductName == "TalmeLix")
                    {
                        btOpenExcel_TalmeLix();
                    }
                    else
                    {
                        btOpenExcel();
                    }
                }
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                if(Application.ProductName == "TalmeLix")
                {
                    btDocOpenExcel_TalmeLix();
                }
                else
                {                
                    btDocOpenExcel();
                }  
            }
        }
        /// <summary>
        /// Builds a Word report for the selected drawing window in Doc mode. It saves the window
        /// back to its file and writes that window's measurement records into a three-column table.
        /// The window image goes into a merged last row, and the document is saved to a path the
        /// user picks and then opened. Without a file path for the window, it shows message 30 and
        /// stops.
        /// </summary>
        private void btDocOpenword()
        {
            //判断是否有文件
            if (string.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex]))
            {
                MsgFromIni2(30);
                return;
            }
            //生成图片

            wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[wnds.SelectedWindowIndex], 0);
            //判断文件
            olv.WhenFileBeChangedInFolder(frame.CurFilePath[wnds.SelectedWindowIndex]);

            string imagepath = null;
            string[][] strarrry = null;

            // Each of the four windows has its own record list. Any other index leaves strarrry
            // null, and reading its length below throws into the outer catch, which shows message
            // 42.
            switch (wnds.SelectedWindowIndex)
            {
                case 0:
                    strarrry = Measured_output1.ToArray();
                    break;
                case 1:
                    strarrry = Measured_output2.ToArray();
                    break;
                case 2:
                    strarrry = Measured_output3.ToArray();
                    break;
                case 3:
                    strarrry = Measured_output4.ToArray();
                    break;
                default: break;

            }
            try
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);//默认打开指定路径下的文件

                dlg.Filter = "*.doc|*.doc";
                dlg.FilterIndex = 1;
                dlg.Title = "Word导出";
                dlg.FileName = "";
                // Cancelling the dialog returns before Word is started.
                if (dlg.ShowDialog() != DialogResult.OK) return;

                // Missing.Value fills every optional COM argument. The object named missing holds
                // the chosen file name and is passed as the first argument to SaveAs.
                object nothing = System.Reflection.Missing.Value;
                object missing = dlg.FileName;

                Word._Application a = new Word.Application();
                Word._Document doc = a.Documents.Add(ref nothing, ref nothing, ref nothing, ref nothing);

                // The page is set to landscape and then given a width of 21 cm and a height of
                // 29.7 cm, converted to points by Word.
                doc.PageSetup.Orientation = Microsoft.Office.Interop.Word.WdOrientation.wdOrientLandscape;
                doc.PageSetup.PageWidth = a.CentimetersToPoints(21);
                doc.PageSetup.PageHeight = a.CentimetersToPoints(29.7f);

                a.Selection.ParagraphFormat.LineSpacing = 15f;

                object count1 = 14;
                object unit;
                unit = Microsoft.Office.Interop.Word.WdUnits.wdLine;
                // The selection moves down by up to 14 lines, a paragraph break is typed, and the
                // table is inserted at the resulting selection.
                a.Selection.MoveDown(ref unit, ref count1, ref nothing);

                a.Selection.TypeParagraph();
                // The table starts with two rows: the header and one empty row. Each record that
                // is written adds one more row.
                Word.Table table = doc.Tables.Add(a.Selection.Range, 2, 3, ref nothing, ref nothing);
                table.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleThickThinLargeGap;
                table.Borders.InsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;
                
                // Widths are in points: 40, 180 and 250, which makes 470 in all.
                table.Columns[1].Width = 40f;
                table.Columns[2].Width = 180f;
                table.Columns[3].Width = 250f;
                a.Selection.Cells.VerticalAlignment = Word.WdCellVerticalAlignment.wdCellAlignVerticalCenter;
                // The header texts come from the ExportText section of the language file, keys
                // text1 to text3.
                table.Cell(1, 1).Range.Text = oLang.oReadLangFromIni("ExportText", "text1");
                table.Cell(1, 2).Range.Text = oLang.oReadLangFromIni("ExportText", "text2");
                table.Cell(1, 3).Range.Text = oLang.oReadLangFromIni("ExportText", "text3");

                // Records go to the table from row 2 on, because row 1 is the header. Records with
                // an empty column 3 are skipped and take no row; a row is added for every record
                // that is written, so the table ends with one spare row, which takes the image.
                int row = 2;
                // Example with three records where the second has an empty field 3: records one
                // and three fill rows 2 and 3, two rows are added, and row ends at 4, which is the
                // spare last row.
                for (int i = 2; i < strarrry.Length + 2; i++)
                {
                    if (strarrry[i - 2][3] == "") continue;
                    // Column 1 gets field 3 and column 2 gets field 2, so each record needs at
                    // least four fields. With exactly four fields, column 3 gets an empty string.
                    table.Cell(row, 1).Range.Text = strarrry[i - 2][3];
                    table.Cell(row, 2).Range.Text = strarrry[i - 2][2];
                    // Field 4 and the fields after it are joined before they go in column 3 (a
                    // cell's text read back ends with its end-of-cell mark).
                    table.Cell(row, 3).Range.Text = string.Join("", strarrry[i - 2], 4, strarrry[i - 2].Length - 4);
                    // Tables[1] is the table built above, because the new document holds no other
                    // table. Rows.Add without a position adds the row at the end.
                    doc.Content.Tables[1].Rows.Add(ref nothing);
                    row++;
                }
                // For a .pdf source, the window is rendered to a JPEG in the temp folder under the
                // file's base name. Any other file is inserted as it is.
                if (System.IO.Path.GetExtension(frame.CurFilePath[wnds.SelectedWindowIndex].ToLower()) == ".pdf")
                {

                    imagepath = Path.GetTempPath() + Path.GetFileNameWithoutExtension(frame.CurFilePath[wnds.SelectedWindowIndex]) + ".jpg";

                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(imagepath, 0);
                }
                else imagepath = frame.CurFilePath[wnds.SelectedWindowIndex];
                //图片单独成行，
                table.Cell(row, 1).Merge(table.Cell(row, 3));
                // The merged cell is selected so that the picture anchor below, which is taken
                // from the selection, lands in that cell, centred both ways.
                table.Cell(row, 1).Select();
                a.Selection.Cells.VerticalAlignment = Word.WdCellVerticalAlignment.wdCellAlignVerticalCenter;
                a.Selection.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;

                //插入图片
                string fn = imagepath;
                // The picture is embedded rather than linked, so the report keeps the image even
                // after the temp JPEG is deleted below.
                object linkToFile = false;
                object saveWithDocument = true;
                object anchor = a.ActiveDocument.Application.Selection.Range;
                a.ActiveDocument.InlineShapes.AddPicture(fn, ref linkToFile, ref saveWithDocument, ref anchor);


                // InlineShapes[1] is the picture just added, the only inline shape in the new
                // document. It is set to 300 × 200 points and then turned into a floating shape
                // with square wrapping.
                a.ActiveDocument.InlineShapes[1].Width = 300f;  //图片宽度 
                a.ActiveDocument.InlineShapes[1].Height = 200f;
                Word.Shape s = a.ActiveDocument.InlineShapes[1].ConvertToShape();
                s.WrapFormat.Type = Word.WdWrapType.wdWrapSquare;

                try
                {
                    // The document is saved to the chosen path and closed, and Word quits before
                    // the temp image is deleted and the saved file is opened.
                    doc.SaveAs(ref missing, ref nothing, ref nothing, ref nothing, ref nothing, ref nothing, ref nothing, ref nothing, ref nothing, ref nothing, ref nothing, ref nothing, ref nothing, ref nothing, ref nothing, ref nothing);//
                    doc.Close(ref nothing, ref nothing, ref nothing);
                    a.Quit(ref nothing, ref nothing, ref nothing);
                    // Only the temp JPEG path differs from the source path, so the user's own
                    // image file is not deleted.
                    if (imagepath != frame.CurFilePath[wnds.SelectedWindowIndex])
                    {
                        File.Delete(imagepath);
                    }

                    // The saved report is started as a process right after saving.
                    Process process = new Process();
                    process.StartInfo.FileName = dlg.FileName;
                    process.Start(); //启动程序  
                }
                catch
                {
                    // Message 41 covers failures from saving through starting the file. Earlier
                    // failures, such as starting Word, building the table or adding the picture,
                    // reach the outer catch and show message 42.
                    MsgFromIni2(41);
                    return;
                }

            }
            catch
            {
                MsgFromIni2(42);
                return;
            }
        }
        #endregion
        #endregion
   

    }
}
