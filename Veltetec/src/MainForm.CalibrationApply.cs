/*
 * Applies a calibration entry chosen in the calibration dialog's list (cf.dataGV) to the form's
 * measuring views. btnOK_Click reads the selected row's id and unit and keeps the unit combo box
 * in step with them. It then sends the id to MultipleScreen or to the selected camera's window,
 * and after that to every document window. Finally it reads the calibration text back from a view
 * and adds any missing entries to cbSelectDiaoding. btDocSetDemarcate_Click does a narrower
 * version for document windows only, and SetKoaxMesure reports an image file's pixel size through
 * ref parameters. The handlers share MainForm fields such as VideoIdflag, DocIdflag,
 * SetMesureSize, igeWidth and igeHeigh.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Veltetec.oComponent;
using Microsoft.Win32;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        #region 标定界面 主界面方法
        /// <summary>
        /// The steps run in a fixed order: the unit is set, then the id goes to the views and
        /// KoUpdateAllCalc runs, and only after that is the calibration text read back with
        /// KoGetDemarcate to fill cbSelectDiaoding and select the applied id. With no selected row
        /// only message 38 is shown.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            if (cf.dataGV.SelectedItems.Count != 0)       //判断列表控件的有效行个数。
            {
                if (cf.dataGV.SelectedItems[0].Text != null)
                {
                    float memValue=0;
                    // Column 2 holds the calibration value as text. Without a dot it is parsed as
                    // a whole number. With a dot, the part after it is divided by 10 to the power
                    // of its digit count, so "12.05" gives a=2, num1=12, num2=5 and 12 + 5/100 =
                    // 12.05, and the leading zero keeps its place.
                    if (!cf.dataGV.SelectedItems[0].SubItems[2].Text.Contains("."))
                    {
                        memValue = (int)Convert.ToInt32((cf.dataGV.SelectedItems[0].SubItems[2].Text));
                    }
                    else
                    {
                        string[] strDate = cf.dataGV.SelectedItems[0].SubItems[2].Text.Split(new char[] { '.' });
                        int a = strDate[1].Length;
                        int num1 = int.Parse(strDate[0].ToString());//小数点前的数字
                        int num2 = int.Parse(strDate[1].ToString());//小数点后的数字
                        memValue = num1 + num2 / (float)Math.Pow(10, a);
                    }
                    
                    if (cf.dataGV.SelectedItems[0].SubItems[2].Text != null)
                    {
                        // Column 0 is the calibration id. It becomes VideoIdflag here and is later
                        // copied to DocIdflag, so the video and document views end up on the same
                        // entry.
                        VideoIdflag = int.Parse(cf.dataGV.SelectedItems[0].Text);
                        int IsTrueOnly;
                        // Columns 3, 1 and 5 are read into IsTrueOnly, valueunit and memName.
                        // Convert.ToInt32 throws a FormatException if column 3 is not numeric
                        // text.
                        Convert.ToInt32(IsTrueOnly = Convert.ToInt32(cf.dataGV.SelectedItems[0].SubItems[3].Text));
                        string valueunit = cf.dataGV.SelectedItems[0].SubItems[1].Text;
                        string memName = cf.dataGV.SelectedItems[0].SubItems[5].Text;
                        // Column 4 names the unit and is matched in lower case. Each known name
                        // maps to the same index in SetMesureSize and in cbMeasureUnit: mm 0, cm
                        // 1, inch 2, μm 3, mil 4, thou 5. The change handler is detached while the
                        // index is set, so measurecbMeasureUnit_SelectedIndexChanged does not run
                        // for this programmatic change, and is attached again right after.
                        switch (cf.dataGV.SelectedItems[0].SubItems[4].Text.ToLower())
                        {
                            case "mm":
                                SetMesureSize = 0;
                                cbMeasureUnit.SelectedIndexChanged -= new System.EventHandler(this.measurecbMeasureUnit_SelectedIndexChanged);
                                cbMeasureUnit.SelectedIndex = 0;
                                cbMeasureUnit.SelectedIndexChanged += new System.EventHandler(this.measurecbMeasureUnit_SelectedIndexChanged);
                                break;
                            case "cm":
                                SetMesureSize = 1;
                                cbMeasureUnit.SelectedIndexChanged -= new System.EventHandler(this.measurecbMeasureUnit_SelectedIndexChanged);
                                cbMeasureUnit.SelectedIndex = 1;
                                cbMeasureUnit.SelectedIndexChanged += new System.EventHandler(this.measurecbMeasureUnit_SelectedIndexChanged);
                                break;
                            case "inch":
                                SetMesureSize = 2;
                                cbMeasureUnit.SelectedIndexChanged -= new System.EventHandler(this.measurecbMeasureUnit_SelectedIndexChanged);
                                cbMeasureUnit.SelectedIndex = 2;
                                cbMeasureUnit.SelectedIndexChanged += new System.EventHandler(this.measurecbMeasureUnit_SelectedIndexChanged);
                                break;
                            case "μm":
                                SetMesureSize = 3;
                                cbMeasureUnit.SelectedIndexChanged -= new System.EventHandler(this.measurecbMeasureUnit_SelectedIndexChanged);
                                cbMeasureUnit.SelectedIndex = 3;
                                cbMeasureUnit.SelectedIndexChanged += new System.EventHandler(this.measurecbMeasureUnit_SelectedIndexChanged);
                                break;
                            case "mil":
                                SetMesureSize = 4;
                                cbMeasureUnit.SelectedIndexChanged -= new System.EventHandler(this.measurecbMeasureUnit_SelectedIndexChanged);
                                cbMeasureUnit.SelectedIndex = 4;
                                cbMeasureUnit.SelectedIndexChanged += new System.EventHandler(this.measurecbMeasureUnit_SelectedIndexChanged);
                                break;
                            case "thou":
                                SetMesureSize = 5;
                                cbMeasureUnit.SelectedIndexChanged -= new System.EventHandler(this.measurecbMeasureUnit_SelectedIndexChanged);
                                cbMeasureUnit.SelectedIndex = 5;
                                cbMeasureUnit.SelectedIndexChanged += new System.EventHandler(this.measurecbMeasureUnit_SelectedIndexChanged);
                                break;

                            // An unknown unit name shows message 60 and returns before any view or
                            // id field has been changed.
                            default:
                                MsgFromIni2(60);
                                return;
                        }
                        // The applied unit index is kept in SaveDemarcateUnit; it equals
                        // SetMesureSize for every accepted unit.
                        SaveDemarcateUnit = cbMeasureUnit.SelectedIndex;
                        // In the non-IP-camera mode the calibration goes to MultipleScreen.
                        // Otherwise it goes to the selected camera's window, and if no camera is
                        // selected neither branch runs. In both paths SetMesureFlag is called
                        // between KoSetDemarcate and KoUpdateAllCalc.
                        if(IsIPCAM_mode==0)
                        {
                            MultipleScreen.KoSetDemarcate(VideoIdflag);
                            SetMesureFlag();
                            MultipleScreen.KoUpdateAllCalc();
                        }
                        else if (frame.SelectedCam != null)
                        {
                            // PreviewRes is split at the multiplication sign "×". For example,
                            // "1920×1080" gives igeWidth 1920 and igeHeigh 1080.
                            string memreslution = frame.SelectedCam.PreviewRes;
                            igeWidth = Convert.ToInt32(memreslution.Substring(0, memreslution.IndexOf("×")));
                            igeHeigh = Convert.ToInt32(memreslution.Substring(memreslution.IndexOf("×") + 1));
                            frame.SelectedCam.KoWnd.KoSetDemarcate(VideoIdflag);

                            SetMesureFlag();
                            frame.SelectedCam.KoWnd.KoUpdateAllCalc();
                        }
                        // The first-open flag for video is cleared once a calibration has been
                        // applied. DocIdflag takes the video id so that the document windows below
                        // get the same entry.
                        IsFirstOpenVideDis = false;
                        DocIdflag = VideoIdflag;
                        foreach (AxKoDrawLib.AxKoDraw wnd in wnds.KoWindows)
                        {
                            // If no image size is known yet (either dimension is 0), 1024×768 is
                            // stored. The check sits inside the loop but can only change the
                            // values on the first pass.
                            if(igeHeigh == 0 ||igeWidth ==0)
                            {
                                igeWidth = 1024;
                                igeHeigh = 768;
                            }
                            wnd.KoSetDemarcate(DocIdflag);
                            wnd.KoUpdateAllCalc();
                        }
                        // The document-side first-open flag is cleared after every document window
                        // has received the id and recalculated.
                        IsFirstOpenDocDis = false;

                        // In Preview mode the calibration text is read back from the view that was
                        // just set, either MultipleScreen or the camera window, depending on the
                        // mode.
                        if (frame.AppMode == AppMode.Preview)
                        {
                            if (IsIPCAM_mode == 0)
                            {
                                    String strDemarcate1 = wnds.KoWindows[0].KoGetDemarcate();
                                    String strDemarcate2 = MultipleScreen.KoGetDemarcate();
                                    if(strDemarcate2!="")
                                    {
                                        string[] strList = strDemarcate2.Split('\n');
                                        string[] first = strList[0].Split(',');
                                        int firstid = Convert.ToInt32(first[0]);
                                        string firstdata = first[1];
                                        float firstvalue;
                                        // The header value is parsed with the same dot rule used
                                        // for the row value at the top of the handler.
                                        if (!firstdata.Contains("."))
                                        {
                                            firstvalue = (int)Convert.ToInt32((first[1]));
                                        }
                                        else
                                        {
                                            string[] strDate = firstdata.Split(new char[] { '.' });
                                            int a = strDate[1].Length;
                                            int num1 = int.Parse(strDate[0].ToString());//小数点前的数字
                                            int num2 = int.Parse(strDate[1].ToString());//小数点后的数字
                                            firstvalue = num1 + num2 / (float)Math.Pow(10, a);
                                        }
                                        //加标定项目
                                        for (int i = 1; i < strList.Length - 1; i++)
                                        {
                                            // The loop runs from index 1 to Length-2, so the
                                            // header and the last piece after the final '\n' are
                                            // not parsed. For example, "5,1.2\nA\nB\n" splits into
                                            // four pieces, and only A and B are read.
                                            string[] Content = strList[i].Split(',');

                                            // Each record is read by position: 0 id, 1 name, 2
                                            // value, 3 only-flag, 4 unit code, 5 number and 8
                                            // date. A record therefore needs at least nine fields,
                                            // or the index access throws.
                                            object[] values = new object[9];
                                            String ID = Content[0];
                                            String index = i.ToString();
                                            String name = Content[1];
                                            String value = StringToFloat(Content[2]).ToString();
                                            String flagOnly = Content[3];
                                            String unit = Content[4];
                                            // The numeric unit code is mapped to its name through
                                            // MeasureUnit. A code outside the six cases leaves the
                                            // raw number text in unit, and non-numeric text makes
                                            // int.Parse throw.
                                            switch (int.Parse(Content[4]))
                                            {
                                                case (int)MeasureUnit.mm:
                                                    unit = "mm";
                                                    break;
                                                case (int)MeasureUnit.cm:
                                                    unit = "cm";
                                                    break;
                                                case (int)MeasureUnit.inch:
                                                    unit = "inch";
                                                    break;
                                                case (int)MeasureUnit.μm:
                                                    unit = "μm";
                                                    break;
                                                case (int)MeasureUnit.mil:
                                                    unit = "mil";
                                                    break;
                                                case (int)MeasureUnit.thou:
                                                    unit = "thou";
                                                    break;
                                            }
                                            String num = Content[5];
                                            String date = Content[8];
                                            values[0] = ID;
                                            values[1] = num;
                                            values[2] = value;
                                            values[3] = name;
                                            values[4] = unit;
                                            values[7] = date;
                                            values[8] = flagOnly;
                                            //判断列表中的项是否已经存在
                                            bool isExists = false;
                                            // Combo entries have the form "ID_num". A record whose
                                            // id already appears before the '_' of any entry is
                                            // skipped, so repeated applies add no duplicates. For
                                            // example, an existing "3_A1" blocks a new record with
                                            // ID 3.
                                            for (int j = 0; j < cbSelectDiaoding.Items.Count; j++)
                                            {
                                                String temp = cbSelectDiaoding.Items[j].ToString();
                                                string[] tempid = temp.Split('_');
                                                if (tempid[0].ToString() == ID.ToString())
                                                {
                                                    isExists = true;
                                                    break;
                                                }
                                            }
                                            if (isExists == true) continue;
                                            cbSelectDiaoding.Items.Add(ID.ToString() + "_" + num.ToString());
                                        }
                                    }
                            }
                            else
                            {
                                // Camera branch: the same parsing as above, but the text comes
                                // from the selected camera's window.
                                String strDemarcate1 = wnds.KoWindows[0].KoGetDemarcate();
                                CamUi ui = frame.SelectedCam;
                                // With no selected camera the handler returns here, so the combo
                                // selection after this branch is not updated.
                                if (ui == null) return;
                                String strDemarcate2 = ui.KoWnd.KoGetDemarcate();
                                if (strDemarcate2 != "")
                                {
                                    string[] strList = strDemarcate2.Split('\n');
                                    string[] first = strList[0].Split(',');
                                    int firstid = Convert.ToInt32(first[0]);
                                    string firstdata = first[1];
                                    float firstvalue;
                                    if (!firstdata.Contains("."))
                                    {
                                        firstvalue = (int)Convert.ToInt32((first[1]));
                                    }
                                    else
                                    {
                                        string[] strDate = firstdata.Split(new char[] { '.' });
                                        int a = strDate[1].Length;
                                        int num1 = int.Parse(strDate[0].ToString());//小数点前的数字
                                        int num2 = int.Parse(strDate[1].ToString());//小数点后的数字
                                        firstvalue = num1 + num2 / (float)Math.Pow(10, a);
                                    }
                                    //加标定项目
                                    for (int i = 1; i < strList.Length - 1; i++)
                                    {
                                        string[] Content = strList[i].Split(',');

                                        object[] values = new object[9];
                                        String ID = Content[0];
                                        String index = i.ToString();
                                        String name = Content[1];
                                        String value = StringToFloat(Content[2]).ToString();
                                        String flagOnly = Content[3];
                                        String unit = Content[4];
                                        switch (int.Parse(Content[4]))
                                        {
                                            case (int)MeasureUnit.mm:
                                                unit = "mm";
                                                break;
                                            case (int)MeasureUnit.cm:
                                                unit = "cm";
                                                break;
                                            case (int)MeasureUnit.inch:
                                                unit = "inch";
                                                break;
                                            case (int)MeasureUnit.μm:
                                                unit = "μm";
                                                break;
                                            case (int)MeasureUnit.mil:
                                                unit = "mil";
                                                break;
                                            case (int)MeasureUnit.thou:
                                                unit = "thou";
                                                break;
                                        }
                                        String num = Content[5];
                                        String date = Content[8];
                                        values[0] = ID;
                                        values[1] = num;
                                        values[2] = value;
                                        values[3] = name;
                                        values[4] = unit;
                                        values[7] = date;
                                        values[8] = flagOnly;
                                        //判断列表中的项是否已经存在
                                        bool isExists = false;
                                        for (int j = 0; j < cbSelectDiaoding.Items.Count; j++)
                                        {
                                            String temp = cbSelectDiaoding.Items[j].ToString();
                                            string[] tempid = temp.Split('_');
                                            if (tempid[0].ToString() == ID.ToString())
                                            {
                                                isExists = true;
                                                break;
                                            }
                                        }
                                        if (isExists == true) continue;
                                        cbSelectDiaoding.Items.Add(ID.ToString() + "_" + num.ToString());
                                    }
                                }
                            }

                            // Selects the entry whose id equals VideoIdflag. If several entries
                            // matched, the last one would stay selected; with no match the current
                            // selection is kept.
                            for (int j = 0; j < cbSelectDiaoding.Items.Count; j++)
                            {
                                String temp = cbSelectDiaoding.Items[j].ToString();
                                string[] tempid = temp.Split('_');
                                if (tempid[0].ToString() == VideoIdflag.ToString())
                                {
                                    cbSelectDiaoding.SelectedIndex = j;
                                }
                            }

                        }
                        else if (frame.AppMode == AppMode.Doc)
                        {

                            // Doc mode reads the calibration from the first document window into
                            // the strDemarcate field. All document windows received the same id
                            // above, and the records are listed with the same parsing and
                            // duplicate check.
                            strDemarcate = wnds.KoWindows[0].KoGetDemarcate();
                            if(strDemarcate!="")
                            {
                                string[] strList = strDemarcate.Split('\n');
                                string[] first = strList[0].Split(',');
                                int firstid = Convert.ToInt32(first[0]);
                                string firstdata = first[1];
                                float firstvalue;
                                if (!firstdata.Contains("."))
                                {
                                    firstvalue = (int)Convert.ToInt32((first[1]));
                                }
                                else
                                {
                                    string[] strDate = firstdata.Split(new char[] { '.' });
                                    int a = strDate[1].Length;
                                    int num1 = int.Parse(strDate[0].ToString());//小数点前的数字
                                    int num2 = int.Parse(strDate[1].ToString());//小数点后的数字
                                    firstvalue = num1 + num2 / (float)Math.Pow(10, a);
                                }
                                //加标定项目
                                for (int i = 1; i < strList.Length - 1; i++)
                                {
                                    string[] Content = strList[i].Split(',');

                                    object[] values = new object[9];
                                    String ID = Content[0];
                                    String index = i.ToString();
                                    String name = Content[1];
                                    String value = StringToFloat(Content[2]).ToString();
                                    String flagOnly = Content[3];
                                    String unit = Content[4];
                                    switch (int.Parse(Content[4]))
                                    {
                                        case (int)MeasureUnit.mm:
                                            unit = "mm";
                                            break;
                                        case (int)MeasureUnit.cm:
                                            unit = "cm";
                                            break;
                                        case (int)MeasureUnit.inch:
                                            unit = "inch";
                                            break;
                                        case (int)MeasureUnit.μm:
                                            unit = "μm";
                                            break;
                                        case (int)MeasureUnit.mil:
                                            unit = "mil";
                                            break;
                                        case (int)MeasureUnit.thou:
                                            unit = "thou";
                                            break;
                                    }
                                    String num = Content[5];
                                    String date = Content[8];
                                    values[0] = ID;
                                    values[1] = num;
                                    values[2] = value;
                                    values[3] = name;
                                    values[4] = unit;
                                    values[7] = date;
                                    values[8] = flagOnly;
                                    //判断列表中的项是否已经存在
                                    bool isExists = false;
                                    for (int j = 0; j < cbSelectDiaoding.Items.Count; j++)
                                    {
                                        String temp = cbSelectDiaoding.Items[j].ToString();
                                        string[] tempid = temp.Split('_');
                                        if (tempid[0].ToString() == ID.ToString())
                                        {
                                            isExists = true;
                                            break;
                                        }
                                    }
                                    if (isExists == true) continue;
                                    cbSelectDiaoding.Items.Add(ID.ToString() + "_" + num.ToString());
                                }
                            }
               
                            // Selects the entry whose id matches DocIdflag, which equals
                            // VideoIdflag at this point.
                            for (int j = 0; j < cbSelectDiaoding.Items.Count; j++)
                            {
                                String temp = cbSelectDiaoding.Items[j].ToString();
                                string[] tempid = temp.Split('_');
                                if (tempid[0].ToString() == DocIdflag.ToString())
                                {
                                    cbSelectDiaoding.SelectedIndex = j;
                                }
                            }
                        }
                    }
                    else MsgFromIni2(36);  
                }
                else MsgFromIni2(26);
            }
            else MsgFromIni2(38);
        }

        private void btnSetDemarcate_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Sets width and height to the pixel size of the image behind filepath, with the extension
        /// matched in lower case. For a PDF, the selected document window is saved as a JPEG named
        /// after the file in the temp folder, and that JPEG is measured. For .jpg, .bmp, .png and
        /// .tiff the file itself is opened. With no extension both values are set to 0.
        /// </summary>
        public void SetKoaxMesure(string filepath,ref int width,ref int height)
        {
            string imagefile = null;
            bool onlyCalc = false;
            string ext = Path.GetExtension(filepath.ToLower());
            switch (ext)
            {
                case ".pdf":
                    imagefile = Path.GetTempPath() + Path.GetFileNameWithoutExtension(filepath) + ".jpg";
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(imagefile, 0);
                    break;
                case ".jpg":
                case ".bmp":
                case ".png":
                case ".tiff":
                    imagefile = filepath;
                    break;
                case "":
                    onlyCalc = true;
                    break;
                default:
                    break;
            }
            if (onlyCalc)
            {
                width = height = 0;
            }
            else
            {
                // For any other extension imagefile is still null, so Image.FromFile throws. The
                // exception is caught here, as is any load failure, and width and height keep
                // whatever values the caller passed in.
                try
                {
                    // The image is disposed as soon as its size is read, which releases the file
                    // that Image.FromFile keeps open.
                    Image img = Image.FromFile(imagefile, false);
                    if (img != null)
                    {
                        width = img.Width;
                        height = img.Height;
                        img.Dispose();
                    }

                }
                catch (Exception ex)
                {

                }
            }
        }

        // 在图片上标定.
        private void btDocSetDemarcate_Click(object sender, System.EventArgs e)
        {
            // Applies the selected row to the document windows only. It sets DocIdflag, leaves
            // VideoIdflag and cbMeasureUnit untouched, and calls SetMesureFlag once after every
            // window has the id, without KoUpdateAllCalc. With no selected row nothing happens.
            if (cf.dataGV.SelectedItems.Count != 0)       //判断列表控件的有效行个数。
            {
                if (cf.dataGV.SelectedItems[0].Text != null)
                {
                    float memValue;
                    // The value is parsed with the same dot rule as in btnOK_Click. For example,
                    // "0.5" gives 0 + 5/10.
                    if (!cf.dataGV.SelectedItems[0].SubItems[2].Text.Contains("."))
                    {
                        memValue = (int)Convert.ToInt32((cf.dataGV.SelectedItems[0].SubItems[2].Text));
                    }
                    else
                    {
                        string[] strDate = cf.dataGV.SelectedItems[0].SubItems[2].Text.Split(new char[] { '.' });
                        int a = strDate[1].Length;
                        int num1 = int.Parse(strDate[0].ToString());//小数点前的数字
                        int num2 = int.Parse(strDate[1].ToString());//小数点后的数字
                        memValue = num1 + num2 / (float)Math.Pow(10, a);
                    }

                    if(cf.dataGV.SelectedItems[0].SubItems[2].Text != null)
                    {
                        // Column 0 becomes the document calibration id. Column 3 is converted to
                        // an integer as in btnOK_Click and throws on non-numeric text.
                        DocIdflag = int.Parse(cf.dataGV.SelectedItems[0].Text);
                        int IsTrueOnly; 
                        Convert.ToInt32(IsTrueOnly = Convert.ToInt32(cf.dataGV.SelectedItems[0].SubItems[3].Text));
                        string valueunit =  cf.dataGV.SelectedItems[0].SubItems[1].Text;
                        // Only mm, cm, inch and μm are accepted here, mapped to 0 to 3. Any other
                        // unit, including mil and thou, shows message 60 and returns before any
                        // window is changed.
                        switch (cf.dataGV.SelectedItems[0].SubItems[4].Text.ToLower())
                        {
                            case "mm":
                                SetMesureSize = 0;
                                break;
                            case "cm":
                                SetMesureSize = 1;
                                break;
                            case "inch":
                                SetMesureSize = 2;
                                break;
                            case "μm":
                                SetMesureSize = 3;
                                break;
                            default:
                                MsgFromIni2(60);
                                return;
                        }
                        
                        foreach (AxKoDrawLib.AxKoDraw  wnd in wnds.KoWindows)
                        {
                            // Falls back to a 1024×768 image size when either stored dimension is
                            // 0, the same default used in btnOK_Click.
                            if (igeHeigh == 0 || igeWidth == 0)
                            {
                                igeWidth = 1024;
                                igeHeigh = 768;
                            }
                            wnd.KoSetDemarcate(DocIdflag);
                        }                      
                        SetMesureFlag();
                    }
                    else MsgFromIni2(36);
                }
                else MsgFromIni2(26);
            }
        }
        #endregion
    }
}
