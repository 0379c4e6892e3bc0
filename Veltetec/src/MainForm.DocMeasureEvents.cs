/*
 * Turns events from the drawing controls on the four document panels into text in the shared
 * result box tbResult, and sets up those controls. Each panel has its own list of measurement
 * records, Measured_output1 to Measured_output4, and its own stack of saved copies,
 * Measured_delSave1 to 4. The add handlers localize a new record, store it and append it to the
 * box. The change handlers blank or restore a stored record and then rebuild the whole box from
 * that panel's list. The remaining members handle the Escape key, reload window 0's document, push
 * default parameters and a marshalled font to every drawing control, and drive the level-curve
 * slider preview through an unmanaged argument block.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.Data.OleDb;
using AxKoDrawLib;
using System.Timers;
using System.Management;
using System.ServiceProcess;
using Veltetec.oComponent;
using Veltetec.oTool;
using oPhotoAlbum2;
using System.Security.Cryptography;
using Microsoft.Win32;
using Newtonsoft.Json;
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        #region 公共函数
        #endregion
        #region 控件事件处理代码
        //doc3
        private void pnDoc3_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // The shared field bClearResult records which panel's list the result box currently
            // shows. The doc3 handler uses 2 and the doc4 handler uses 3, so the first event from
            // a different panel triggers a rebuild.
            int i = 2;
            // When another panel last wrote to the box, it is cleared and refilled from this
            // panel's stored records before the new record is appended. Otherwise the box would
            // mix output from two documents.
            if (bClearResult != i)
            {
                tbResult.Text = "";
                bClearResult = 2;
                if (Measured_output3.Count > 0)
                {
                    for (int ii = 0; ii < Measured_output3.Count; ii++)
                    {
                        // In each stored record, index 3 holds the index number and index 2 holds
                        // the localized type label. The rebuilt header puts these two side by side
                        // and ends it with a colon.
                        tbResult.AppendText(Measured_output3[ii][3] + Measured_output3[ii][2] + ":");
                        tbResult.AppendText("\r\n");
                        // Every element from index 4 onward is one result line, and each is
                        // written on its own line.
                        for (int j = 4; j < Measured_output3[ii].Length; j++)
                        {
							tbResult.AppendText(Measured_output3[ii][j]);
							tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }
			
			
			
			// The raw text from the control is localized before it is split. For example, "length"
			// becomes whatever the ini gives for CalcEntity/Text_Calc_Length.
			string str1=e.sContent;
			// The Replace calls run in order over the whole text, are case-sensitive and match
			// substrings anywhere. As a result, a later key that appears inside an earlier
			// replacement's text is replaced again.
			str1 = str1.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
                str1 = str1.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
                str1 = str1.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
                str1 = str1.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
                str1 = str1.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
                str1 = str1.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
                str1 = str1.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
                str1 = str1.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
                str1 = str1.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
                str1 = str1.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
                str1 = str1.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
                str1 = str1.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
                str1 = str1.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            // Splitting on CRLF with RemoveEmptyEntries drops blank lines, so the fixed indices
            // that follow count only non-empty lines. The text must have at least four such lines,
            // or the index access below throws.
            string[] arrstr = str1.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Element 2 is expected to read "type=NN". For example, "type=48" becomes the ini text
            // for measure/ToolTipText_bt1. A code with no matching case is left as the raw
            // "type=NN" string.
            switch (arrstr[2])
            {
                case "type=48":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
            }
            // The "index=" prefix is removed so that element 3 holds only the number. For example,
            // "index=3" becomes "3", and this number is printed before the label.
            arrstr[3] = arrstr[3].Replace("index=", "");
            // The array itself is stored, so the change handler can later blank or restore it in
            // place by index.
            Measured_output3.Add(arrstr);

            // The TalmeLix product shows only the type label, without the index number.
            if (System.Windows.Forms.Application.ProductName == "TalmeLix")
            {
                tbResult.AppendText(arrstr[2]);
                tbResult.AppendText("\r\n");
            }
            else
            {
                tbResult.AppendText(arrstr[3] + "." + arrstr[2]);
                tbResult.AppendText("\r\n");
            }
            // The remaining lines are indented by three spaces under the header. A blank line then
            // separates this record from the next one.
            for (int s = 4; s < arrstr.Length; s++)
            {
                tbResult.AppendText("   " + arrstr[s]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }
        //doc4
        private void pnDoc4_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // This does the same work as the doc3 add handler but with its own list. The marker
            // value 3 means the box currently shows doc4's records.
            int i = 3;
            if (bClearResult != i)
            {
                tbResult.Text = "";
                bClearResult = 3;
                if (Measured_output4.Count > 0)
                {
                    for (int ii = 0; ii < Measured_output4.Count; ii++)
                    {
                        tbResult.AppendText(Measured_output4[ii][3] + Measured_output4[ii][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output4[ii].Length; j++)
                        {
							tbResult.AppendText(Measured_output4[ii][j]);
							tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }
			
			
			
			// The localization steps are the same as in the doc3 handler. The rules on ordering
			// and case-sensitive substring matching apply in the same way.
			string str1=e.sContent;
			str1 = str1.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
                str1 = str1.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
                str1 = str1.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
                str1 = str1.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
                str1 = str1.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
                str1 = str1.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
                str1 = str1.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
                str1 = str1.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
                str1 = str1.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
                str1 = str1.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
                str1 = str1.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
                str1 = str1.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
                str1 = str1.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            // Blank lines are dropped here too, so the text must have at least four non-empty
            // lines for elements 2 and 3 to exist.
            string[] arrstr = str1.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            switch (arrstr[2])
            {
                case "type=48":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    arrstr[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
            }
            // As in doc3, the "index=" prefix is removed before the record is stored and printed.
            arrstr[3] = arrstr[3].Replace("index=", "");
            Measured_output4.Add(arrstr);
            // For one product name, only the type label is printed. All other products get
            // "index.label", for example "3.Length".
            if (System.Windows.Forms.Application.ProductName == "TalmeLix")
            {
                tbResult.AppendText(arrstr[2]);
                tbResult.AppendText("\r\n");
            }
            else
            {
                tbResult.AppendText(arrstr[3] + "." + arrstr[2]);
                tbResult.AppendText("\r\n");
            }
            for (int s = 4; s < arrstr.Length; s++)
            {
                tbResult.AppendText("   " + arrstr[s]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }
        //doc1
        private void pnDoc1_OnCalcEntityChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            // nCalcIndex is 1-based, so index 1 refers to Measured_output1[0]. Change types 0, 2
            // and 3 save a copy of the record and blank it. Types 1 and 4 pop the most recent copy
            // and write it back.
            switch (e.nChangeType)
            {
                case 0:
                case 2:
                case 3:
                    // A clone is pushed so that blanking the live record below does not also empty
                    // the saved copy.
                    Measured_delSave1.Add((string[])Measured_output1[e.nCalcIndex - 1].Clone());
                    // Only elements from index 2 onward are blanked, so elements 0 and 1 stay as
                    // they were. Because element 3 becomes empty, the redraw below skips the
                    // record, while its list position stays fixed for later indices.
                    for (int i = 2; i < Measured_output1[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output1[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                // A restore takes the top of the save stack, so restores undo blanks in reverse
                // order. The stack must not be empty at this point, or the index Count - 1 is out
                // of range.
                case 1:
                case 4:
                    for (int i = 2; i < Measured_output1[e.nCalcIndex - 1].Length; i++)
                    {
                        // Elements from index 2 onward are copied back into the same array object
                        // that is still in the list. The saved copy is then discarded.
                        Measured_output1[e.nCalcIndex - 1][i] = (string)Measured_delSave1[Measured_delSave1.Count - 1][i].Clone();
                    }
                    Measured_delSave1.RemoveAt(Measured_delSave1.Count - 1);
                    break;
            }
            // After every change, the box is cleared and rebuilt from the full list, not patched
            // line by line.
            tbResult.Text = "";
            for (int ii = 0; ii < Measured_output1.Count; ii++)
            {
                // A blank index field marks a blanked record, so the whole record is left out of
                // the output.
                if (!String.IsNullOrEmpty(Measured_output1[ii][3]))//删除的值 是空
                {
                    if (System.Windows.Forms.Application.ProductName == "TalmeLix")
                    {
                        tbResult.AppendText(Measured_output1[ii][2]);
                    }
                    else
                    {
                        tbResult.AppendText(Measured_output1[ii][3] + "." + Measured_output1[ii][2]);
                    }
                    tbResult.AppendText("\r\n");
                    // Within a shown record, empty result lines are also skipped, so only
                    // non-empty values get printed.
                    for (int j = 4; j < Measured_output1[ii].Length; j++)
                    {
                        if (!String.IsNullOrEmpty(Measured_output1[ii][j]))//删除的值 是空
                        {
                            tbResult.AppendText("   " + Measured_output1[ii][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }
        //doc2
        private void pnDoc2_OnCalcEntityChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            // This is the same snapshot, blank and restore logic as doc1, using Measured_output2
            // and Measured_delSave2. nCalcIndex is again 1-based.
            switch (e.nChangeType)
            {
                case 0:
                case 2:
                case 3:
                    // The record is cloned before blanking so that a later restore has the
                    // original values.
                    Measured_delSave2.Add((string[])Measured_output2[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output2[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output2[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1:
                case 4:
                    for (int i = 2; i < Measured_output2[e.nCalcIndex - 1].Length; i++)
                    {
                        // This writes back from the newest saved copy, which assumes restores come
                        // in reverse order of blanks.
                        Measured_output2[e.nCalcIndex - 1][i] = (string)Measured_delSave2[Measured_delSave2.Count - 1][i].Clone();
                    }
                    Measured_delSave2.RemoveAt(Measured_delSave2.Count - 1);
                    break;
            }
            // The box is rebuilt from doc2's list. Records whose element 3 is empty are hidden.
            tbResult.Text = "";
            for (int ii = 0; ii < Measured_output2.Count; ii++)
            {
                if (!String.IsNullOrEmpty(Measured_output2[ii][3]))//删除的值 是空
                {
                    if (System.Windows.Forms.Application.ProductName == "TalmeLix")
                    {
                        tbResult.AppendText(Measured_output2[ii][2]);
                    }
                    else
                    {
                        tbResult.AppendText(Measured_output2[ii][3] + "." + Measured_output2[ii][2]);
                    }
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output2[ii].Length; j++)
                    {
                        if (!String.IsNullOrEmpty(Measured_output2[ii][j]))//删除的值 是空
                        {
                            tbResult.AppendText("   " + Measured_output2[ii][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }
        //doc3
        private void pnDoc3_OnCalcEntityChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            // This is the doc3 version of the change logic. Types 0, 2 and 3 push a snapshot and
            // blank the record, and types 1 and 4 pop and restore one.
            switch (e.nChangeType)
            {
                case 0:
                case 2:
                case 3:
                    Measured_delSave3.Add((string[])Measured_output3[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output3[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output3[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1:
                case 4:
                    for (int i = 2; i < Measured_output3[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output3[e.nCalcIndex - 1][i] = (string)Measured_delSave3[Measured_delSave3.Count - 1][i].Clone();
                    }
                    Measured_delSave3.RemoveAt(Measured_delSave3.Count - 1);
                    break;
            }
            // The full redraw uses the same format as doc1. It does not set bClearResult.
            tbResult.Text = "";
            for (int ii = 0; ii < Measured_output3.Count; ii++)
            {
                if (!String.IsNullOrEmpty(Measured_output3[ii][3]))//删除的值 是空
                {
                    if (System.Windows.Forms.Application.ProductName == "TalmeLix")
                    {
                        tbResult.AppendText(Measured_output3[ii][2]);
                    }
                    else
                    {
                        tbResult.AppendText(Measured_output3[ii][3] + "." + Measured_output3[ii][2]);
                    }
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output3[ii].Length; j++)
                    {
                        if (!String.IsNullOrEmpty(Measured_output3[ii][j]))//删除的值 是空
                        {
                            tbResult.AppendText("   " + Measured_output3[ii][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }
        //doc4
        private void pnDoc4_OnCalcEntityChanged(object sender, AxKoDrawLib._DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            // This is the doc4 version, working on Measured_output4 and Measured_delSave4 with the
            // same 1-based index.
            switch (e.nChangeType)
            {
                case 0:
                case 2:
                case 3:
                    Measured_delSave4.Add((string[])Measured_output4[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output4[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output4[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1:
                case 4:
                    for (int i = 2; i < Measured_output4[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output4[e.nCalcIndex - 1][i] = (string)Measured_delSave4[Measured_delSave4.Count - 1][i].Clone();
                    }
                    Measured_delSave4.RemoveAt(Measured_delSave4.Count - 1);
                    break;
            }
            // The box is cleared and refilled from doc4's list. Blanked records and empty result
            // lines are skipped.
            tbResult.Text = "";
            for (int ii = 0; ii < Measured_output4.Count; ii++)
            {
                if (!String.IsNullOrEmpty(Measured_output4[ii][3]))//删除的值 是空
                {
                    if (System.Windows.Forms.Application.ProductName == "TalmeLix")
                    {
                        tbResult.AppendText(Measured_output4[ii][2]);
                    }
                    else
                    {
                        tbResult.AppendText(Measured_output4[ii][3] + "." + Measured_output4[ii][2]);
                    }
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output4[ii].Length; j++)
                    {
                        if (!String.IsNullOrEmpty(Measured_output4[ii][j]))//删除的值 是空
                        {
                            tbResult.AppendText("   " + Measured_output4[ii][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        //doc1
        private void pnDoc1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {

            // The key is matched by the name of the enum value, which works out to a check for
            // KeyCode Escape. Escape leaves fullscreen, the slideshow, or both in turn.
            if (e.KeyCode.ToString() == "Escape")
            {

                if (IsFullScreen)//全屏
                {
                    // Fullscreen is turned off on the selected window, which is then zoomed and
                    // centred again.
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFullScreen(0);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                    IsFullScreen = false;
                    // The fullscreen context-menu handlers are detached here, so they no longer
                    // react once fullscreen has ended.
                    mnRightFullScreenFitWidthScale.Click -= DocmnRightFullScreenFitWidthScale_Click;
                    mnRightFullScreenActual.Click -= DocmnRightFullScreenActual_Click;
                    mnRightFullScreenFitSizeScale.Click -= DocmnRightFullScreenFitSizeScale_Click;
                    mnRightFullScreenQuit.Click -= DocmnRightFullScreenQuit_Click;
                }

                // A non-empty showpictruePath means a slideshow is running. Clearing it marks the
                // slideshow as stopped.
                if (!String.IsNullOrEmpty(showpictruePath))//幻灯片全屏播放
                {
                    showpictruePath = String.Empty;
                    timerSlideshow.Enabled = false;
                    timerSlideshow.Stop();
                    // The tick handler is detached as well, so a later slideshow start that
                    // attaches it again does not run it twice.
                    timerSlideshow.Elapsed -= timerSlideshow_Tick;
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFullScreen(0);
                    // JALRATIX passes 1 as the third argument for parameter 72, and every other
                    // product passes 0. The same split is used wherever a document is loaded.
                    if (System.Windows.Forms.Application.ProductName == "JALRATIX")
                    {
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 1);
                    }
                    else
                    {
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 0);
                    }
                    // The selected window reloads the file stored in frame.CurFilePath for its
                    // index, which replaces the picture shown by the slideshow.
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(frame.CurFilePath[wnds.SelectedWindowIndex], -1);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                }
            }
        }
        //doc2
        private void pnDoc2_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }
        //doc3
        private void pnDoc3_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }
        //doc4
        private void pnDoc4_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }
        //doc1
        private void pnDoc1_OnBeginCapture(object sender, _DKoDrawEvents_OnBeginCaptureEvent e)
        {
        }
        //doc1
        private void pnDoc1_OnFinishedCapture(object sender, _DKoDrawEvents_OnFinishedCaptureEvent e)
        {
        }
        //doc2
        private void pnDoc2_OnBeginCapture(object sender, _DKoDrawEvents_OnBeginCaptureEvent e)
        {
        }
        //doc2
        private void pnDoc2_OnFinishedCapture(object sender, _DKoDrawEvents_OnFinishedCaptureEvent e)
        {
        }
        //doc3
        private void pnDoc3_OnBeginCapture(object sender, _DKoDrawEvents_OnBeginCaptureEvent e)
        {
        }
        //doc3
        private void pnDoc3_OnFinishedCapture(object sender, _DKoDrawEvents_OnFinishedCaptureEvent e)
        {
        }
        //doc4
        private void pnDoc4_OnBeginCapture(object sender, _DKoDrawEvents_OnBeginCaptureEvent e)
        {
        }
        //doc4
        private void pnDoc4_OnFinishedCapture(object sender, _DKoDrawEvents_OnFinishedCaptureEvent e)
        {

        }

        /// <summary>
        /// Runs only when no item in lvDoc is selected. If window 0 has no usable file, it loads
        /// the last path from olv, or an empty document if there is none. It then reapplies
        /// measurement scaling and font and line settings, and recalculates all measurements.
        /// </summary>
        private void RefreshDocLoadPictrue(FrameClass frame)
        {
            if (this.lvDoc.SelectedItems.Count == 0)
            {
                // The path counts as unusable when it is null, empty, or names a file that does
                // not exist.
                if (frame.CurFilePath[0] == null || frame.CurFilePath[0] == "" || !System.IO.File.Exists(frame.CurFilePath[0]))
                {
                    // GetLastFilePath supplies a fallback. An empty or null result leads to the
                    // empty-document branch below.
                    string strFilePath = this.olv.GetLastFilePath();
                    if (!string.IsNullOrEmpty(strFilePath))
                    {
                        if (System.Windows.Forms.Application.ProductName == "JALRATIX")
                        {
                            wnds.KoWindows[0].KoSetParam(72, 0, 1);
                        }
                        else
                        {
                            wnds.KoWindows[0].KoSetParam(72, 0, 0);
                        }
                        // The document is loaded into window 0. The zoom and centring calls that
                        // follow act on the selected window.
                        wnds.KoWindows[0].KoNewDocument(strFilePath, -1);
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                        // The path is stored so that the next refresh finds a valid file and takes
                        // the else branch.
                        frame.CurFilePath[0] = strFilePath;
                    }
                    else
                    {
                        if (System.Windows.Forms.Application.ProductName == "JALRATIX")
                        {
                            wnds.KoWindows[0].KoSetParam(72, 0, 1);
                        }
                        else
                        {
                            wnds.KoWindows[0].KoSetParam(72, 0, 0);
                        }
                        // With no fallback file, an empty document is opened and the stored path
                        // is cleared to match.
                        wnds.KoWindows[0].KoNewDocument(string.Empty, -1);
                        frame.CurFilePath[0] = string.Empty;

                    }
                    // SetKoaxMesure takes the current path and writes through igeWidth and
                    // igeHeigh by ref. It runs in both branches, before the font and line settings
                    // are applied.
                    SetKoaxMesure(frame.CurFilePath[0], ref this.igeWidth, ref this.igeHeigh);
                    SetDocFontSizeAndLineWidth();
                }
                else
                {
                    SetKoaxMesure(frame.CurFilePath[0], ref this.igeWidth, ref this.igeHeigh);
                    SetDocFontSizeAndLineWidth();

                }
                // The recalculation runs after the document and measurement settings are in place,
                // so the results reflect them.
                wnds.KoWindows[wnds.SelectedWindowIndex].KoUpdateAllCalc();
            }
        }



        #region KoWindow

        /// <summary>
        /// KoDraw 默认配置
        /// </summary>
        public void SetKoWindowDefValue()
        {
            // One font description is built and marshalled to unmanaged memory. Its address is
            // passed to several parameters on every window and on MultipleScreen, and the memory
            // is freed at the end of this method.
            LOGFONT lf = new LOGFONT();


            // The font uses the name of the system default font at size 26. ToLogFont fills lf
            // from it.
            m_localFont = new System.Drawing.Font(SystemFonts.DefaultFont.Name, 26);
            m_localFont.ToLogFont(lf);
            // The block is sized to the LOGFONT structure. The (int) casts below pass its address
            // as a 32-bit value.
            IntPtr lfPointer = Marshal.AllocHGlobal(Marshal.SizeOf(lf));
            Marshal.StructureToPtr(lf, lfPointer, false);

            // Every window in wnds.KoWindows gets the same colours, sizes, font and measurement
            // style. MultipleScreen receives the same settings afterwards.
            foreach (AxKoDraw v in wnds.KoWindows)
            {
                v.KoSetFunctionMode(6);
                v.KoSetParam(1, 0, (int)GetCustomColor(Color.Blue));
                v.KoSetParam(0, 0, (int)GetCustomColor(Color.Blue));
                v.KoSetParam(52, 0, (int)GetCustomColor(Color.Blue));
                v.KoSetParam(48, 0, (int)GetCustomColor(Color.Blue));
                v.KoSetParam(3, 0, 8);
                v.KoSetParam(25, 3, 8);
                v.KoSetParam(24, 3, 8);
                v.KoSetParam(27, 3, 8);
                v.KoSetParam(26, 3, 8);
                v.KoSetParam(28, 3, 8);
                v.KoSetParam(49, 0, 8);
                v.KoSetParam(4, 0, 0);
                v.KoSetParam(43, 0, (int)lfPointer);
                v.KoSetParam(6, 0, (int)lfPointer);
                v.KoSetParam(54, 0, (int)lfPointer);
                v.KoSetParam(66, 0, (int)lfPointer);
                v.KoSetParam(54, 54, (int)GetCustomColor(Color.Black));
                v.KoSetParam(51, 51, 255);

                // The value 63 is passed as a mask to KoEnableMouseKey. The existing note names
                // keyboard and mouse-wheel zoom and pan.
                v.KoEnableMouseKey(63);//设置键鼠滚轮缩放平移
                v.KoSetParam(44, 0, 0);

                //Values 标注风格 
                //1 (BIT0;0x01)= 代码计算内含； 
                //2 (BIT1;0x02)= 多行测量显示在一行里；（暂时不支持） 
                //4 (BIT2;0x04)= 圆周率使用3.14表示，不使用π表示；（暂时不支持） 
                //8 (BIT3;0x08)= 计算单位为mm，否则为像素；
                string Mark_value = oLang.oReadStringFromIni("m_meaureSettingform", "CaclStyle_value", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                // The style mask comes from the app's ini file. If it is missing or empty, 0x0F is
                // used, which sets all four bits listed above.
                if (Mark_value == "")
                {
                    v.KoSetParam(84, 0, 0x0F);
                }
                else
                {
                    // A stored value such as "9" parses to 0x01 | 0x08. A value that cannot be
                    // parsed falls back to 0x0F.
                    try
                    {
                        int Menu_Mark_value = Int32.Parse(Mark_value);
                        v.KoSetParam(84, 0, Menu_Mark_value);
                    }
                    catch (Exception er)
                    { v.KoSetParam(84, 0, 0x0F); }
                }
                v.KoSetRotateCameraOnly(0);
                v.KoSetParam(57, 0, 0);
                v.KoSetMaxZoom(200);
                v.KoSetParam(56, 0, 50);
                v.KoSetParam(76, 0, 1);
                v.KoShowMenuIcon(0);
                // Parameter 64 is set to 0 only for TalmeLix; other products keep the control's
                // own value.
                if (System.Windows.Forms.Application.ProductName == "TalmeLix")
                {
                    v.KoSetParam(64, 0, 0);
                }
            }
            // The multi-screen control is given zero bounds and then initialised with KoInit
            // before the same parameter set is applied to it.
            MultipleScreen.KoSetScaleType(1);
            //多屏窗体大小设置
            MultipleScreen.SetBounds(0, 0, 0, 0);
            MultipleScreen.KoInit();
            MultipleScreen.KoSetFunctionMode(6);
            MultipleScreen.KoSetParam(1, 0, (int)GetCustomColor(Color.Blue));
            MultipleScreen.KoSetParam(0, 0, (int)GetCustomColor(Color.Blue));
            MultipleScreen.KoSetParam(52, 0, (int)GetCustomColor(Color.Blue));
            MultipleScreen.KoSetParam(48, 0, (int)GetCustomColor(Color.Blue));
            MultipleScreen.KoSetParam(3, 0, 8);
            MultipleScreen.KoSetParam(25, 3, 8);
            MultipleScreen.KoSetParam(24, 3, 8);
            MultipleScreen.KoSetParam(27, 3, 8);
            MultipleScreen.KoSetParam(26, 3, 8);
            MultipleScreen.KoSetParam(28, 3, 8);
            MultipleScreen.KoSetParam(49, 0, 8);
            MultipleScreen.KoSetParam(4, 0, 0);
            MultipleScreen.KoSetParam(43, 0, (int)lfPointer);
            MultipleScreen.KoSetParam(6, 0, (int)lfPointer);
            MultipleScreen.KoSetParam(54, 0, (int)lfPointer);
            MultipleScreen.KoSetParam(66, 0, (int)lfPointer);
            MultipleScreen.KoSetParam(54, 54, (int)GetCustomColor(Color.Black));
            MultipleScreen.KoSetParam(51, 51, 255);


            //Values 标注风格 
            //1 (BIT0;0x01)= 代码计算内含； 
            //2 (BIT1;0x02)= 多行测量显示在一行里；（暂时不支持） 
            //4 (BIT2;0x04)= 圆周率使用3.14表示，不使用π表示；（暂时不支持） 
            //8 (BIT3;0x08)= 计算单位为mm，否则为像素；
            string Mark_value2 = oLang.oReadStringFromIni("m_meaureSettingform", "CaclStyle_value", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
            // The style mask is read again for MultipleScreen, with the same rules: empty or
            // unparsable values fall back to 0x0F.
            if (Mark_value2 == "")
            {
                MultipleScreen.KoSetParam(84, 0, 0x0F);
            }
            else
            {
                try
                {
                    int Menu_Mark_value2 = Int32.Parse(Mark_value2);
                    MultipleScreen.KoSetParam(84, 0, Menu_Mark_value2);
                }
                catch (Exception er)
                {
                    MultipleScreen.KoSetParam(84, 0, 0x0F);
                }
            }
            // The unmanaged font block is released once, after all controls have been given its
            // address.
            Marshal.FreeHGlobal(lfPointer);
        }
        #endregion


        #region 可视化回调
        /// <summary>
        /// Slider callback for the level preview. It does nothing while the selected window has no
        /// file path. Otherwise it turns the slider value into an input-white level and applies a
        /// preview.
        /// </summary>
        private void DoctzPicColorCurves_ValueChaned(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex]))
            {
                return;
            }
            else
            {
                // The shared run flag is cleared before the preview is applied.
                run = false;
                double Value = 0;
                // The value is scaled by 2.55 and inverted. For example, a slider value of 40
                // gives 255 - 102 = 153, and 33 gives 255 - 84.15 = 170.85, which the byte cast
                // truncates to 170.
                Value = 2.55 * DocvideoAdj.TzColorCurves.Value;
                Value = 255 - Value;
                // The fixed arguments are input black 0, output black 0, output white 255, white
                // percent 0, channel 7 and flag 1, applied in preview mode. Per the channel note,
                // 7 combines green 1, blue 2 and red 4.
                PicColorCurves(0, 0, (byte)Value, 255, 0, 7, 1, false, EffectApplyType.EffectApplyType_Preview);
            }
        }
        /// <summary>
        /// 可视化图像的色阶调整
        /// </summary>
        /// <param name="inBlack">等级黑</param>
        /// <param name="outBlack">输出黑</param>
        /// <param name="inWhite">级别白</param>
        /// <param name="outWhite">输出白</param>
        /// <param name="gamma">灰度系数</param>
        /// <param name="channel">通道1.绿2.蓝4.红</param>
        /// <param name="at">预览状态还是真正状态</param>
        private void PicColorCurves(byte inBlack, byte outBlack, byte inWhite, byte outWhite, byte nWhitePrecent, byte channel, byte nFlag, bool bCalcAllFrame, EffectApplyType at)
        {
            // The argument block is marshalled to unmanaged memory and passed as effect 15. It is
            // then read back so that the control's computed value can update the slider.
            try
            {
                // The current cursor is saved so it can be put back after the effect, with a wait
                // cursor shown in the meantime.
                Cursor c = this.Cursor;
                this.Cursor = Cursors.WaitCursor;
                //色阶调整参数
                Effect_ColorCurvesArgInfo effArg = new Effect_ColorCurvesArgInfo();
                effArg.nInputB = inBlack;
                effArg.nOutputB = outBlack;
                effArg.nInputW = inWhite;
                effArg.nOutputW = outWhite;
                effArg.nWhitePrecent = nWhitePrecent;
                effArg.nFlag = nFlag;
                effArg.bCalcEveryFrameInPreMode = bCalcAllFrame;
                effArg.nChannel = channel;
                // The block is sized from the structure. Its address goes to KoApplyEffect as an
                // int.
                IntPtr unmanagedPointer = Marshal.AllocHGlobal(Marshal.SizeOf(effArg));
                Marshal.StructureToPtr(effArg, unmanagedPointer, false);
                // The effect is applied only in Doc mode. In other modes the block is still
                // allocated, read back and freed, but no control sees it.
                if (frame.AppMode == AppMode.Doc)
                {
                    this.wnds.KoWindows[this.wnds.SelectedWindowIndex].KoApplyEffect(15, (int)unmanagedPointer, 0, (int)at);
                }
                // The structure is read back from unmanaged memory to pick up nCalcValue, which
                // the control may have written.
                Marshal.PtrToStructure(unmanagedPointer, effArg);
                if (frame.AppMode == AppMode.Doc)
                {
                    StringBuilder sb = new StringBuilder();
                    // nCalcValue is formatted as text and parsed back to an int.
                    sb.AppendFormat("{0}", effArg.nCalcValue);
                    int va;
                    string s2 = sb.ToString();
                    va = Int32.Parse(s2);
                    int tzValue;
                    // This reverses the slider mapping. For example, 153 gives 100 - 60 = 40, and
                    // the cast truncates any fraction.
                    tzValue = (int)(100 - (va / 2.55));
                    // The slider handler is detached while the value is set, so setting Value does
                    // not call DoctzPicColorCurves_ValueChaned again. It is reattached right
                    // after.
                    DocvideoAdj.TzColorCurves.TrackValueChaned -= DoctzPicColorCurves_ValueChaned;
                    DocvideoAdj.TzColorCurves.Value = tzValue;
                    DocvideoAdj.TzColorCurves.TrackValueChaned += DoctzPicColorCurves_ValueChaned;
                    sb.Remove(0, sb.Length);
                }
                // The unmanaged block is freed and the saved cursor restored only on the success
                // path.
                Marshal.FreeHGlobal(unmanagedPointer);
                this.Cursor = c;
            }
            catch (Exception er)
            {
                // Any exception in the steps above ends up here, and MsgFromIni2 is called with
                // 55.
                MsgFromIni2(55);
            }
        }
        #endregion
        #endregion
    }
}
