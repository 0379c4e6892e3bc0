/*
 * Handles the calibration-scale editor: key filters limit what can be typed into the length and
 * pixel boxes, and the add and edit buttons check the cf form's fields, append or rewrite a
 * seven-column row in cf.dataGV, turn the length text into a float and pass the calibration to
 * KoAddDemarcate on drawing windows. The unit combo sends the selected unit index to every window
 * in wnds.KoWindows. IsIPCAM_mode picks the extra target: MultipleScreen when it is 0, otherwise
 * the selected camera's KoWnd. The fields igeWidth and igeHeigh are shared: the non-Doc handlers
 * set them from a player, control or preview resolution, and the Doc handlers reuse whatever
 * values they hold.
 */
namespace Veltetec
{
    #region namespace
    using System;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO.Compression;
    using System.IO.Ports;
    using System.Linq;
    using System.Net.Sockets;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;
    using Veltetec.oComponent;
    using Veltetec.oTool;
    using AxKoDrawLib;
    using KoDrawLib;

    using Microsoft.Win32;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    using Timer = System.Windows.Forms.Timer;

    #endregion;
    #region namespace.MainForm
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        #region Calibration data grid --2014-03-07
        /// <summary>
        /// Sends the unit chosen in DoccbMeasureUnit to every drawing window, then calls
        /// DocChangeDemarcateUnitOutData.
        /// </summary>
        private void DocmeasurecbMeasureUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The main unit combo is kept in step only while a camera is selected; without one it
            // keeps its own index.
            if (frame.SelectedCam != null)
            {
                cbMeasureUnit.SelectedIndex = DoccbMeasureUnit.SelectedIndex;
            }

            // A DocIdflag of 0 is raised to 1 before it is passed to the windows; any other value
            // is passed unchanged.
            if (DocIdflag == 0) DocIdflag = 1;

            // Indexes 0 to 5 are passed unchanged as the unit argument. Any other index, such as
            // -1 when nothing is selected, makes no window call, but DocChangeDemarcateUnitOutData
            // still runs below.
            if (DoccbMeasureUnit.SelectedIndex == 0)
            {
                foreach (AxKoDraw wnd in wnds.KoWindows)
                {
                    AxKoDraw mymain = wnd;
                    mymain.KoChangeDemarcateUnit(DocIdflag, 0);
                }
            }
            else if (DoccbMeasureUnit.SelectedIndex == 1)
            {
                foreach (AxKoDraw wnd in wnds.KoWindows)
                {
                    AxKoDraw mymain = wnd;
                    mymain.KoChangeDemarcateUnit(DocIdflag, 1);
                }
            }
            else if (DoccbMeasureUnit.SelectedIndex == 2)
            {
                foreach (AxKoDraw wnd in wnds.KoWindows)
                {
                    AxKoDraw mymain = wnd;
                    mymain.KoChangeDemarcateUnit(DocIdflag, 2);
                }
            }
            else if (DoccbMeasureUnit.SelectedIndex == 3)
            {
                foreach (AxKoDraw wnd in wnds.KoWindows)
                {
                    AxKoDraw mymain = wnd;
                    mymain.KoChangeDemarcateUnit(DocIdflag, 3);
                }
            }
            else if (DoccbMeasureUnit.SelectedIndex == 4)
            {
                foreach (AxKoDraw wnd in wnds.KoWindows)
                {
                    AxKoDraw mymain = wnd;
                    mymain.KoChangeDemarcateUnit(DocIdflag, 4);
                }
            }
            else if (DoccbMeasureUnit.SelectedIndex == 5)
            {
                foreach (AxKoDraw wnd in wnds.KoWindows)
                {
                    AxKoDraw mymain = wnd;
                    mymain.KoChangeDemarcateUnit(DocIdflag, 5);
                }
            }
            // Runs after all windows have the new unit, whichever branch was taken.
            DocChangeDemarcateUnitOutData();
        }

        private void btnAddDemarcate_Click(object sender, EventArgs e)
        {

        }
        #endregion;

        #region Calibration add data --2014-03-06
        /// <summary>
        /// Lets through only text that can be a plain decimal number, so the parsing in the add and
        /// edit handlers sees digits and at most one point.
        /// </summary>
        private void cfleangth_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 允许输入控制字符
            if (char.IsControl(e.KeyChar)) return;

            // 允许输入数字
            if (char.IsDigit(e.KeyChar) && (e.KeyChar & 0xFF) == e.KeyChar) return;

            // 允许输入小数点符号
            if (e.KeyChar == '.')
            {
                // Split gives one piece while the text has no point, so a second point is refused.
                // The check covers the whole text, not the caret position or a selection.
                if (cf.cfleangth.Text.Split('.').Length < 2) return;
            }

            // 其它一律拒绝输入
            e.Handled = true;
        }

        /// <summary>
        /// Allows only characters that char.IsNumber accepts, plus backspace (code 8). The point is
        /// refused, so the pixel length stays a whole number for the int.Parse calls in the button
        /// handlers.
        /// </summary>
        private void cfPix_KeyPress(object sender, KeyPressEventArgs e)
        {
            //限制数字和沦陷而已
            if (!Char.IsNumber(e.KeyChar) && e.KeyChar != (char)8)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Checks the form, appends a new calibration row with the next id, then sends it to
        /// MultipleScreen or the selected camera window and to every window in wnds.KoWindows.
        /// </summary>
        private void BtcfAdd_Click(object sender, EventArgs e)
        {
            // Any exception in this handler, from parsing or from a control call, ends it with a
            // message showing the error. Rows added to the list before the failure stay there.
            try
            {
                // Each failed check shows the message with the given number and returns before any
                // row is added.
                if (cf.cfunit.SelectedItem == null)
                {
                    MsgFromIni2(56);//刻度單位為空
                    return;
                }
                if (cf.cfname.Text == null || cf.cfname.Text == "")
                {
                    MsgFromIni2(57);//刻度名稱為空
                    return;
                }
                if (cf.cfleangth.Text == null || cf.cfleangth.Text == "")
                {
                    MsgFromIni2(59);//刻度實際長度為空
                    return;
                }
                // Only the exact text "0" is caught here; values such as "0.0" or "00" pass on.
                if (cf.cfleangth.Text == "0" || cf.cfleangth.Text == "")
                {
                    MsgFromIni2(63);//刻度實際長度為空
                    return;
                }
                if (cf.cfPix.Text == null || cf.cfPix.Text == "")
                {
                    MsgFromIni2(58);//刻度長度為空
                    return;
                }
                // int.Parse throws on text too large for an int; here the catch below shows the
                // message.
                if (int.Parse(cf.cfPix.Text.ToString()) == 0)
                {
                    MsgFromIni2(58);//刻度長度為空
                    return;
                }
                // Records the unit index of this add; the edit handlers leave it unchanged.
                SaveDemarcateUnit = cf.cfunit.SelectedIndex;
                // Turns ".5" into "0.5" and writes it back to the box. The list row then shows the
                // leading zero, and int.Parse below gets "0" for the integer part instead of an
                // empty string.
                if (cf.cfleangth.Text.ToString().Substring(0, 1) == ".") cf.cfleangth.Text = "0" + cf.cfleangth.Text.ToString();
                object[] objArray = new object[7];
                // The new id is one more than the first column of the last row, or 1 for an empty
                // list. For example, a last row with id 5 gives 6.
                int id = 1;
                if (cf.dataGV.Items.Count > 0)
                {
                    id = Convert.ToInt32(cf.dataGV.Items[cf.dataGV.Items.Count - 1].Text);
                    id++;
                }
                // Column order for the row: id, name, actual length, pixel length, unit text, note
                // text, decimal places.
                objArray[0] = id.ToString();
                objArray[1] = cf.cfname.Text.ToString();
                objArray[2] = cf.cfleangth.Text.ToString();
                objArray[3] = cf.cfPix.Text.ToString();
                objArray[4] = cf.cfunit.SelectedItem.ToString();
                objArray[5] = cf.cftxt.Text.ToString();
                objArray[6] = cf.cbXiaoShuDian.SelectedItem.ToString();
                ListViewItem lsv = new ListViewItem();
                lsv.SubItems[0].Text = objArray[0].ToString();
                lsv.SubItems.Add(objArray[1].ToString());
                lsv.SubItems.Add(objArray[2].ToString());
                lsv.SubItems.Add(objArray[3].ToString());
                lsv.SubItems.Add(objArray[4].ToString());
                lsv.SubItems.Add(objArray[5].ToString());
                lsv.SubItems.Add(objArray[6].ToString());
                // The row is added before any window is updated, so a return or exception after
                // this point leaves it listed.
                cf.dataGV.Items.Add(lsv);
                if (IsIPCAM_mode == 0)
                {
                    // With no first player the handler returns here; the row stays in the list and
                    // no window gets the calibration.
                    if (hw_Players[0] == null) return;
                    igeWidth = hw_Players[0].nwidth;
                    igeHeigh = hw_Players[0].nheight;
                    string numberstr = objArray[2].ToString();
                    float dbl;
                    // The length is parsed by hand from its integer and fraction parts. A fraction
                    // with more digits than an int can hold makes int.Parse throw.
                    if (numberstr.Contains(".") == false)
                    {
                        dbl = int.Parse(objArray[2].ToString());
                    }
                    else
                    {
                        string[] arr = numberstr.Split('.');
                        int count = arr[1].Length;
                        int a = int.Parse(arr[0].ToString());
                        int b = arr[1].Length > 0 ? int.Parse(arr[1].ToString()) : 0;
                        // The divisor uses the fraction's digit count, so leading zeros count. For
                        // "1.05": a = 1, b = 5, count = 2, giving 1 + 5/100 = 1.05. For "3.":
                        // count = 0 and b = 0, giving 3.
                        dbl = a + (float)b / (float)(Math.Pow(10, count));
                    }
                    // MultipleScreen receives the player size unchanged, even zero, because the
                    // 1024×768 substitution happens only inside the loop below.
                    MultipleScreen.KoAddDemarcate(Convert.ToInt32(objArray[0]), Convert.ToInt32(objArray[3]), dbl, Convert.ToInt32(cf.cbXiaoShuDian.SelectedItem.ToString()), Convert.ToInt32(cf.cfunit.SelectedIndex), objArray[1].ToString(), igeWidth, igeHeigh, objArray[5].ToString());

                    foreach (AxKoDraw wnd in wnds.KoWindows)
                    {
                        AxKoDraw mymain = wnd;
                        // A zero width or height becomes 1024×768 and is stored in the shared
                        // fields, so later handlers and calls see that size too.
                        if (igeHeigh == 0 || igeWidth == 0) { igeWidth = 1024; igeHeigh = 768; }
                        mymain.KoAddDemarcate(Convert.ToInt32(objArray[0]), Convert.ToInt32(objArray[3]), dbl, Convert.ToInt32(cf.cbXiaoShuDian.SelectedItem.ToString()), Convert.ToInt32(cf.cfunit.SelectedIndex), objArray[1].ToString(), igeWidth, igeHeigh, objArray[5].ToString());
                    }

                }
                else
                {
                    // PreviewRes is split at the multiplication sign, so "1280×720" gives 1280 and
                    // 720. Text without that sign, or a null SelectedCam, throws and ends in the
                    // catch below.
                    string strProResolution = frame.SelectedCam.PreviewRes;
                    igeWidth = int.Parse(strProResolution.Substring(0, strProResolution.IndexOf("×")));
                    igeHeigh = int.Parse(strProResolution.Substring(strProResolution.IndexOf("×") + 1));
                    string numberstr = objArray[2].ToString();
                    float dbl;
                    if (numberstr.Contains(".") == false)
                    {
                        dbl = int.Parse(objArray[2].ToString());
                    }
                    else
                    {
                        string[] arr = numberstr.Split('.');
                        int count = arr[1].Length;
                        int a = int.Parse(arr[0].ToString());
                        int b = arr[1].Length > 0 ? int.Parse(arr[1].ToString()) : 0;
                        dbl = a + (float)b / (float)(Math.Pow(10, count));
                    }
                    // The selected camera window gets the calibration first, then every window in
                    // wnds.KoWindows.
                    frame.SelectedCam.KoWnd.KoAddDemarcate(Convert.ToInt32(objArray[0]), Convert.ToInt32(objArray[3]), dbl, Convert.ToInt32(cf.cbXiaoShuDian.SelectedItem.ToString()), Convert.ToInt32(cf.cfunit.SelectedIndex), Convert.ToString(objArray[1]), igeWidth, igeHeigh, Convert.ToString(objArray[5]));

                    foreach (AxKoDraw wnd in wnds.KoWindows)
                    {
                        AxKoDraw mymain = wnd;
                        if (igeHeigh == 0 || igeWidth == 0) { igeWidth = 1024; igeHeigh = 768; }
                        mymain.KoAddDemarcate(Convert.ToInt32(objArray[0]), Convert.ToInt32(objArray[3]), dbl, Convert.ToInt32(cf.cbXiaoShuDian.SelectedItem.ToString()), Convert.ToInt32(cf.cfunit.SelectedIndex), objArray[1].ToString(), igeWidth, igeHeigh, objArray[5].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Rewrites the selected row and sends its calibration again under the same id. It has no
        /// try/catch, so a parse failure escapes this handler, and it does not update
        /// SaveDemarcateUnit.
        /// </summary>
        private void BtcfEdit_Click(object sender, EventArgs e)
        {
            // Without a selected row nothing is checked or changed.
            if (cf.dataGV.SelectedItems.Count <= 0) return;
            if (cf.cfunit.SelectedItem == null)
            {
                MsgFromIni2(56);//刻度單位為空
                return;
            }
            if (cf.cfname.Text == null || cf.cfname.Text == "")
            {
                MsgFromIni2(57);//刻度名稱為空
                return;
            }
            if (cf.cfleangth.Text == null || cf.cfleangth.Text == "")
            {
                MsgFromIni2(59);//刻度實際長度為空
                return;
            }
            if (cf.cfleangth.Text == "0" || cf.cfleangth.Text == "")
            {
                MsgFromIni2(63);//刻度實際長度為空
                return;
            }
            if (cf.cfPix.Text == null || cf.cfPix.Text == "")
            {
                MsgFromIni2(58);//刻度長度為空
                return;
            }
            if (int.Parse(cf.cfPix.Text.ToString()) == 0)
            {
                MsgFromIni2(58);//刻度長度為空
                return;
            }
            if (cf.cfleangth.Text.ToString().Substring(0, 1) == ".") cf.cfleangth.Text = "0" + cf.cfleangth.Text.ToString();
            object[] objArray = new object[7];
            int id = 1;
            if (cf.dataGV.Items.Count > 0)
            {
                // Keeps the selected row's own id. A selection means the list is not empty, so
                // this branch always runs.
                id = Convert.ToInt32(cf.dataGV.SelectedItems[0].Text);
            }
            objArray[0] = id.ToString();
            objArray[1] = cf.cfname.Text.ToString();
            objArray[2] = cf.cfleangth.Text.ToString();
            objArray[3] = cf.cfPix.Text.ToString();
            objArray[4] = cf.cfunit.SelectedItem.ToString();
            objArray[5] = cf.cftxt.Text.ToString();
            objArray[6] = cf.cbXiaoShuDian.SelectedItem.ToString();

            // Overwrites all seven columns of the selected row in place rather than adding a new
            // one.
            cf.dataGV.SelectedItems[0].SubItems[0].Text = id.ToString();
            cf.dataGV.SelectedItems[0].SubItems[1].Text = objArray[1].ToString();
            cf.dataGV.SelectedItems[0].SubItems[2].Text = objArray[2].ToString();
            cf.dataGV.SelectedItems[0].SubItems[3].Text = objArray[3].ToString();
            cf.dataGV.SelectedItems[0].SubItems[4].Text = objArray[4].ToString();
            cf.dataGV.SelectedItems[0].SubItems[5].Text = objArray[5].ToString();
            cf.dataGV.SelectedItems[0].SubItems[6].Text = objArray[6].ToString();
            if (IsIPCAM_mode == 0)
            {
                // In this mode the size comes from the pb_SSKDK0 control, not the player. Only
                // MultipleScreen is updated, not the windows in wnds.KoWindows.
                igeWidth = pb_SSKDK0.Width;
                igeHeigh = pb_SSKDK0.Height;
                string numberstr = objArray[2].ToString();
                float dbl;
                if (numberstr.Contains(".") == false)
                {
                    dbl = int.Parse(objArray[2].ToString());
                }
                else
                {
                    string[] arr = numberstr.Split('.');
                    int count = arr[1].Length;
                    int a = int.Parse(arr[0].ToString());
                    int b = arr[1].Length > 0 ? int.Parse(arr[1].ToString()) : 0;
                    dbl = a + (float)b / (float)(Math.Pow(10, count));
                }
                MultipleScreen.KoAddDemarcate(Convert.ToInt32(objArray[0]), Convert.ToInt32(objArray[3]), dbl, Convert.ToInt32(cf.cbXiaoShuDian.SelectedItem.ToString()), Convert.ToInt32(cf.cfunit.SelectedIndex), objArray[1].ToString(), igeWidth, igeHeigh, objArray[5].ToString());

            }
            else
            {
                // Returns after the row text has already been rewritten, so the list changes even
                // though no window is updated.
                if (frame.SelectedCam == null) return;
                string strProResolution = frame.SelectedCam.PreviewRes;
                 // Same "width×height" parse as in BtcfAdd_Click, but here a failure is not
                 // caught.
                 igeWidth = int.Parse(strProResolution.Substring(0, strProResolution.IndexOf("×")));
                igeHeigh = int.Parse(strProResolution.Substring(strProResolution.IndexOf("×") + 1));
                string numberstr = objArray[2].ToString();
                float dbl;
                if (numberstr.Contains(".") == false)
                {
                    dbl = int.Parse(objArray[2].ToString());
                }
                else
                {
                    string[] arr = numberstr.Split('.');
                    int count = arr[1].Length;
                    int a = int.Parse(arr[0].ToString());
                    int b = arr[1].Length > 0 ? int.Parse(arr[1].ToString()) : 0;
                    dbl = a + (float)b / (float)(Math.Pow(10, count));
                }
                // Only the selected camera window is updated in this mode.
                frame.SelectedCam.KoWnd.KoAddDemarcate(Convert.ToInt32(objArray[0]), Convert.ToInt32(objArray[3]), dbl , Convert.ToInt32(cf.cbXiaoShuDian.SelectedItem.ToString()), Convert.ToInt32(cf.cfunit.SelectedIndex), Convert.ToString(objArray[1]), igeWidth, igeHeigh, Convert.ToString(objArray[5]));
            }
        }

        /// <summary>
        /// Adds a row the same way as BtcfAdd_Click but reads no image size: it uses whatever
        /// igeWidth and igeHeigh already hold. It has no try/catch.
        /// </summary>
        private void BtDoccfAdd_Click(object sender, EventArgs e)
        {
            if (cf.cfunit.SelectedItem == null)
            {
                MsgFromIni2(56);//刻度單位為空
                return;
            }
            if (cf.cfname.Text == null || cf.cfname.Text == "")
            {
                MsgFromIni2(57);//刻度名稱為空
                return;
            }
            if (cf.cfleangth.Text == null || cf.cfleangth.Text == "")
            {
                MsgFromIni2(59);//刻度實際長度為空
                return;
            }
            if (cf.cfleangth.Text == "0" || cf.cfleangth.Text == "")
            {
                MsgFromIni2(63);//刻度實際長度為空
                return;
            }
            if (cf.cfPix.Text == null || cf.cfPix.Text == "")
            {
                MsgFromIni2(58);//刻度長度為空
                return;
            }
            if (int.Parse(cf.cfPix.Text.ToString()) == 0)
            {
                MsgFromIni2(58);//刻度長度為空
                return;
            }
            SaveDemarcateUnit = cf.cfunit.SelectedIndex;
            // As in BtcfAdd_Click, a leading point gets a zero in front so the integer part can be
            // parsed.
            if (cf.cfleangth.Text.ToString().Substring(0, 1) == ".") cf.cfleangth.Text = "0" + cf.cfleangth.Text.ToString();
            object[] objArray = new object[7];
            int id = 1;
            if (cf.dataGV.Items.Count > 0)
            {
                id = Convert.ToInt32(cf.dataGV.Items[cf.dataGV.Items.Count - 1].Text);
                id++;
            }
            objArray[0] = id.ToString();
            objArray[1] = cf.cfname.Text.ToString();
            objArray[2] = cf.cfleangth.Text.ToString();
            objArray[3] = cf.cfPix.Text.ToString();
            objArray[4] = cf.cfunit.SelectedItem.ToString();
            objArray[5] = cf.cftxt.Text.ToString();
            objArray[6] = cf.cbXiaoShuDian.SelectedItem.ToString();
            ListViewItem lsv = new ListViewItem();
            lsv.SubItems[0].Text = objArray[0].ToString();
            lsv.SubItems.Add(objArray[1].ToString());
            lsv.SubItems.Add(objArray[2].ToString());
            lsv.SubItems.Add(objArray[3].ToString());
            lsv.SubItems.Add(objArray[4].ToString());
            lsv.SubItems.Add(objArray[5].ToString());
            lsv.SubItems.Add(objArray[6].ToString());
            cf.dataGV.Items.Add(lsv);

            // Same hand parse of the length as in BtcfAdd_Click; for example "2.5" gives 2 + 5/10
            // = 2.5.
            string numberstr = objArray[2].ToString();
            float dbl;
            if (numberstr.Contains(".") == false)
            {
                dbl = int.Parse(objArray[2].ToString());
            }
            else
            {
                string[] arr = numberstr.Split('.');
                int count = arr[1].Length;
                int a = int.Parse(arr[0].ToString());
                int b = arr[1].Length > 0 ? int.Parse(arr[1].ToString()) : 0;
                dbl = a + (float)b / (float)(Math.Pow(10, count));
            }
            // The windows are updated before the mode-specific target. Any 1024×768 substitution
            // made here therefore also reaches MultipleScreen or the camera window.
            foreach (AxKoDraw wnd in wnds.KoWindows)
            {
                AxKoDraw mymain = wnd;
                if (igeHeigh == 0 || igeWidth == 0) { igeWidth = 1024; igeHeigh = 768; }
                mymain.KoAddDemarcate(Convert.ToInt32(objArray[0]), Convert.ToInt32(objArray[3]), dbl, Convert.ToInt32(cf.cbXiaoShuDian.SelectedItem.ToString()), Convert.ToInt32(cf.cfunit.SelectedIndex), objArray[1].ToString(), igeWidth, igeHeigh, objArray[5].ToString());
            }

            // Mode 0 also updates MultipleScreen, using the size left by the loop above.
            if (IsIPCAM_mode == 0)
            {
                MultipleScreen.KoAddDemarcate(Convert.ToInt32(objArray[0]), Convert.ToInt32(objArray[3]), dbl, Convert.ToInt32(cf.cbXiaoShuDian.SelectedItem.ToString()), Convert.ToInt32(cf.cfunit.SelectedIndex), objArray[1].ToString(), igeWidth, igeHeigh, objArray[5].ToString());


            }
            else
            {
                // A missing camera or camera window is skipped without a message; the row and the
                // windows have already been updated.
                if (frame.SelectedCam != null)
                {
                    if (frame.SelectedCam.KoWnd != null)
                    {
                        frame.SelectedCam.KoWnd.KoAddDemarcate(Convert.ToInt32(objArray[0]), Convert.ToInt32(objArray[3]), dbl, Convert.ToInt32(cf.cbXiaoShuDian.SelectedItem.ToString()), Convert.ToInt32(cf.cfunit.SelectedIndex), Convert.ToString(objArray[1]), igeWidth, igeHeigh, Convert.ToString(objArray[5]));
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the selected row like BtcfEdit_Click, then sends the calibration the same way
        /// as BtDoccfAdd_Click, using the stored size and no try/catch.
        /// </summary>
        private void BtDoccfEdit_Click(object sender, EventArgs e)
        {
            if (cf.dataGV.SelectedItems.Count <= 0) return;
            if (cf.cfunit.SelectedItem == null)
            {
                MsgFromIni2(56);//刻度單位為空
                return;
            }
            if (cf.cfname.Text == null || cf.cfname.Text == "")
            {
                MsgFromIni2(57);//刻度名稱為空
                return;
            }
            if (cf.cfleangth.Text == null || cf.cfleangth.Text == "")
            {
                MsgFromIni2(59);//刻度實際長度為空
                return;
            }
            if (cf.cfleangth.Text == "0" || cf.cfleangth.Text == "")
            {
                MsgFromIni2(63);//刻度實際長度為空
                return;
            }
            if (cf.cfPix.Text == null || cf.cfPix.Text == "")
            {
                MsgFromIni2(58);//刻度長度為空
                return;
            }
            if (int.Parse(cf.cfPix.Text.ToString()) == 0)
            {
                MsgFromIni2(58);//刻度長度為空
                return;
            }
            if (cf.cfleangth.Text.ToString().Substring(0, 1) == ".") cf.cfleangth.Text = "0" + cf.cfleangth.Text.ToString();
            object[] objArray = new object[7];
            int id = 1;
            if (cf.dataGV.Items.Count > 0)
            {
                // Keeps the selected row's id so the windows receive the same id again.
                id = Convert.ToInt32(cf.dataGV.SelectedItems[0].Text);
            }
            objArray[0] = id.ToString();
            objArray[1] = cf.cfname.Text.ToString();
            objArray[2] = cf.cfleangth.Text.ToString();
            objArray[3] = cf.cfPix.Text.ToString();
            objArray[4] = cf.cfunit.SelectedItem.ToString();
            objArray[5] = cf.cftxt.Text.ToString();
            objArray[6] = cf.cbXiaoShuDian.SelectedItem.ToString();

            // Overwrites the selected row's seven columns in the same order as a new row.
            cf.dataGV.SelectedItems[0].SubItems[0].Text = id.ToString();
            cf.dataGV.SelectedItems[0].SubItems[1].Text = objArray[1].ToString();
            cf.dataGV.SelectedItems[0].SubItems[2].Text = objArray[2].ToString();
            cf.dataGV.SelectedItems[0].SubItems[3].Text = objArray[3].ToString();
            cf.dataGV.SelectedItems[0].SubItems[4].Text = objArray[4].ToString();
            cf.dataGV.SelectedItems[0].SubItems[5].Text = objArray[5].ToString();
            cf.dataGV.SelectedItems[0].SubItems[6].Text = objArray[6].ToString();
            // Same hand parse as the other handlers, so a length of "1.05" gives 1.05.
            string numberstr = objArray[2].ToString();
            float dbl;
            if (numberstr.Contains(".") == false)
            {
                dbl = int.Parse(objArray[2].ToString());
            }
            else
            {
                string[] arr = numberstr.Split('.');
                int count = arr[1].Length;
                int a = int.Parse(arr[0].ToString());
                int b = arr[1].Length > 0 ? int.Parse(arr[1].ToString()) : 0;
                dbl = a + (float)b / (float)(Math.Pow(10, count));
            }
            // Every window is updated before the mode-specific target, with zero sizes replaced by
            // 1024×768 first.
            foreach (AxKoDraw wnd in wnds.KoWindows)
            {
                AxKoDraw mymain = wnd;
                if (igeHeigh == 0 || igeWidth == 0) { igeWidth = 1024; igeHeigh = 768; }
                mymain.KoAddDemarcate(Convert.ToInt32(objArray[0]), Convert.ToInt32(objArray[3]), dbl, Convert.ToInt32(cf.cbXiaoShuDian.SelectedItem.ToString()), Convert.ToInt32(cf.cfunit.SelectedIndex), objArray[1].ToString(), igeWidth, igeHeigh, objArray[5].ToString());
            }

            // Mode 0 also updates MultipleScreen with the same stored size.
            if (IsIPCAM_mode == 0)
            {
                MultipleScreen.KoAddDemarcate(Convert.ToInt32(objArray[0]), Convert.ToInt32(objArray[3]), dbl, Convert.ToInt32(cf.cbXiaoShuDian.SelectedItem.ToString()), Convert.ToInt32(cf.cfunit.SelectedIndex), objArray[1].ToString(), igeWidth, igeHeigh, objArray[5].ToString());


            }
            else
            {
                // A missing camera or camera window is skipped without a message, after the row
                // and the windows have already changed.
                if (frame.SelectedCam != null)
                {
                    if (frame.SelectedCam.KoWnd != null)
                    {
                        frame.SelectedCam.KoWnd.KoAddDemarcate(Convert.ToInt32(objArray[0]), Convert.ToInt32(objArray[3]), dbl, Convert.ToInt32(cf.cbXiaoShuDian.SelectedItem.ToString()), Convert.ToInt32(cf.cfunit.SelectedIndex), Convert.ToString(objArray[1]), igeWidth, igeHeigh, Convert.ToString(objArray[5]));

                    }
                }
            }
        }
        #endregion;
    }
    #endregion;
}
