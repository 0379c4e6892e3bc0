/*
 * Builds and runs the calibration dialog held in cf, and passes measurement unit changes to the
 * drawing windows. CalibrationSetting styles and localizes the dialog. It then attaches button and
 * list handlers chosen by AppMode and IsIPCAM_mode. Finally it fills the list by parsing the
 * newline- and comma-separated calibration text that KoGetDemarcate returns from the multi-screen
 * control, the selected camera window or the first document window. StringToFloat turns numeric
 * text fields from that string into floats for display, and dataGV_SelectedIndexChanged copies a
 * chosen row back into the edit fields. measurecbMeasureUnit_SelectedIndexChanged mirrors the unit
 * combo into the document combo and sends the unit code to the active window.
 */
namespace Veltetec
{
    using AxKoDrawLib;
    using Veltetec.oComponent;
    using Veltetec.oTool;
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Prepares cf before it is shown: colors, fonts, localized captions, unit and
        /// decimal-place choices, event wiring, and a list rebuilt from the current calibration
        /// string. It can run every time the dialog is opened, so every subscription is removed
        /// before it is added again, and the list is cleared before it is refilled.
        /// </summary>
        public void CalibrationSetting()
        {
            // With IsIPCAM_mode 0 the dialog is kept above all windows; otherwise it is owned by
            // this form, so it stays above it and closes with it.
            if (this.IsIPCAM_mode == 0)
            {
                this.cf.TopMost = true;
            }
            else
            {
                this.cf.Owner = this;
            }
            this.bMesureFlag = true;
            this.cf.BackColor = this.measure.BackColor;
            this.cf.BackColor = this.cf.BackColor;
            this.cf.ForeColor = this.ForeColor;
            this.cf.BtCancel.ForeColor = this.ForeColor;
            this.cf.BtcfAdd.ForeColor = this.ForeColor;
            this.cf.BtOk.ForeColor = this.ForeColor;
            this.cf.BtCancel.ForeColor = this.ForeColor;
            this.cf.Btcfdel.ForeColor = this.ForeColor;
            this.cf.Cfunit.ForeColor = this.ForeColor;
            this.cf.Label1.ForeColor = this.ForeColor;
            this.cf.Label2.ForeColor = this.ForeColor;
            this.cf.Label3.ForeColor = this.ForeColor;
            this.cf.Label4.ForeColor = this.ForeColor;
            this.cf.lbXiaoShuDian.BackColor = this.ForeColor;
            this.cf.GroupBoxEx4.ForeColor = this.ForeColor;
            this.cf.BtcfEdit.ForeColor = this.ForeColor;
            this.cf.Cfunit.SelectedIndex = 0;
            this.cf.Cfunit.BackColor = this.cf.BackColor;
            this.cf.BtCancel.BackColor = this.cf.BackColor;
            this.cf.BtcfAdd.BackColor = this.cf.BackColor;
            this.cf.BtOk.ForeColor = this.ForeColor;
            this.cf.BtOk.BackColor = this.cf.BackColor;
            this.cf.BtCancel.BackColor = this.cf.BackColor;
            this.cf.Btcfdel.BackColor = this.cf.BackColor;

            // The decimal-place combo is rebuilt with the choices 1, 2 and 3. Index 2 selects 3 as
            // the default until a row selection overwrites it.
            this.cf.cbXiaoShuDian.Items.Clear();
            this.cf.cbXiaoShuDian.Items.Add(1);
            this.cf.cbXiaoShuDian.Items.Add(2);
            this.cf.cbXiaoShuDian.Items.Add(3);
            this.cf.cbXiaoShuDian.SelectedIndex = 2;
            this.cf.lbXiaoShuDian.ForeColor = this.ForeColor;
            this.cf.cbXiaoShuDian.ForeColor = this.ForeColor;
            this.cf.lbXiaoShuDian.BackColor = this.cf.cftxt.BackColor = this.cf.cfPix.BackColor = this.cf.cfname.BackColor = this.cf.cfleangth.BackColor = this.cf.BackColor;
            this.cf.cbXiaoShuDian.BackColor = this.cf.BackColor;
            // Controls holds only the direct children of cf, so controls nested inside containers
            // keep their own fonts unless they are set one by one below.
            foreach (Control control in this.cf.Controls)
            {
                control.Font = this.frame.CurFont;
            }
            // For this product name the unit list is replaced with six units in the order mm, cm,
            // inch, μm, mil, thou. That order matches the unit codes 0 to 5 decoded from the
            // calibration string below.
            if (Application.ProductName == "Selvalix Capture")
            {
                this.cf.cfunit.Items.Clear();
                this.cf.cfunit.Items.Add("mm");
                this.cf.cfunit.Items.Add("cm");
                this.cf.cfunit.Items.Add("inch");
                this.cf.cfunit.Items.Add("μm");
                this.cf.cfunit.Items.Add("mil");
                this.cf.cfunit.Items.Add("thou");
            }
            this.cf.Font = this.frame.CurFont;
            // Every caption is read from the CalibrationForm section of the language file, so
            // renaming a key here requires the same key in that file.
            this.cf.Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_measureFormtext");
            this.cf.dataGV.Font = this.frame.CurFont;
            this.cf.dataGV.Columns[0].Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_col_No");
            this.cf.dataGV.Columns[1].Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_col_Name");
            this.cf.dataGV.Columns[2].Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_col_scr_length");
            this.cf.dataGV.Columns[3].Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_col_dst_length");
            this.cf.dataGV.Columns[4].Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_col_unit");
            this.cf.dataGV.Columns[5].Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_Column6");
            this.cf.dataGV.Columns[6].Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_xiaoshudian");
            this.cf.lbXiaoShuDian.Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_xiaoshudian");
            this.cf.Label1.Font = this.frame.CurFont;
            this.cf.Label1.Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_label1");
            this.cf.Label2.Font = this.frame.CurFont;
            this.cf.Label2.Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_label2");
            this.cf.label3.Font = this.frame.CurFont;
            this.cf.Label3.Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_label3");
            this.cf.label4.Font = this.frame.CurFont;
            this.cf.Label4.Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_label4");
            this.cf.GroupBoxEx4.Font = this.frame.CurFont;
            this.cf.GroupBoxEx4.Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_groupBoxEx4");
            this.cf.BtcfAdd.Font = this.frame.CurFont;
            this.cf.BtcfAdd.Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_btcfAdd");
            this.cf.btcfEdit.Font = this.frame.CurFont;
            this.cf.btcfEdit.Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_btcfEdit");
            this.cf.Btcfdel.Font = this.frame.CurFont;
            this.cf.Btcfdel.Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_btcfdel");
            this.cf.BtOk.Font = this.frame.CurFont;
            this.cf.BtOk.Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_btOK");
            this.cf.BtCancel.Font = this.frame.CurFont;
            this.cf.BtCancel.Text = this.oLang.oReadLangFromIni("CalibrationForm", "Text_btCancel");
            // Restores the unit last saved in SaveDemarcateUnit. If that value is outside the item
            // range, WinForms throws ArgumentOutOfRangeException.
            this.cf.cfunit.SelectedIndex = this.SaveDemarcateUnit;
            // An image list whose images are 24 pixels high is a common way to raise the row
            // height of a details ListView. The 1-pixel width keeps the images from taking visible
            // space.
            ImageList list1 = new ImageList();
            list1.ImageSize = new System.Drawing.Size(1, 0x18);
            this.cf.dataGV.SmallImageList = list1;
            // Column 0 holds the first field of each calibration record and is hidden by giving it
            // zero width.
            this.cf.dataGV.Columns[0].Width = 0;
            this.cf.dataGV.Items.Clear();
            // Removing a handler before adding it keeps exactly one subscription when this method
            // runs again for the same dialog instance. A plain += would make each handler fire
            // once per call.
            this.cf.cfleangth.KeyPress -= new KeyPressEventHandler(this.cfleangth_KeyPress);
            this.cf.cfleangth.KeyPress += new KeyPressEventHandler(this.cfleangth_KeyPress);
            this.cf.cfPix.KeyPress -= new KeyPressEventHandler(this.cfPix_KeyPress);
            this.cf.cfPix.KeyPress += new KeyPressEventHandler(this.cfPix_KeyPress);
            this.cf.dataGV.SelectedIndexChanged -= new EventHandler(this.dataGV_SelectedIndexChanged);
            this.cf.dataGV.SelectedIndexChanged += new EventHandler(this.dataGV_SelectedIndexChanged);
            // This product gets a read-only dialog: adding, editing and deleting calibrations are
            // disabled, but the list and OK button still work.
            if (Application.ProductName == "Micro Capture SQ")
            {
                this.cf.BtcfEdit.Enabled = this.cf.Btcfdel.Enabled = this.cf.BtcfAdd.Enabled = false;
            }
            // Only Preview and Doc modes attach button handlers and fill the list. In any other
            // AppMode the dialog opens with an empty list and only the close and mouse-move
            // handlers attached.
            if (this.frame.AppMode == AppMode.Preview)
            {
                // IsIPCAM_mode 0 reads calibrations from the multi-screen control; any other value
                // reads them from the selected camera's drawing window.
                if (this.IsIPCAM_mode == 0)
                {
                    this.cf.BtcfAdd.Click -= new EventHandler(this.BtcfAdd_Click);
                    this.cf.BtcfAdd.Click += new EventHandler(this.BtcfAdd_Click);
                    this.cf.BtcfEdit.Click -= new EventHandler(this.BtcfEdit_Click);
                    this.cf.BtcfEdit.Click += new EventHandler(this.BtcfEdit_Click);

                    this.cf.Btcfdel.Click -= new EventHandler(this.btnRmoveDemarcate_Click);
                    this.cf.Btcfdel.Click += new EventHandler(this.btnRmoveDemarcate_Click);
                    this.cf.BtOk.Click -= new EventHandler(this.btnOK_Click);
                    this.cf.BtOk.Click += new EventHandler(this.btnOK_Click);


                    string str = this.wnds.KoWindows[0].KoGetDemarcate();
                    // The list is filled from the calibration text held by the multi-screen
                    // control. An empty string leaves the list empty.
                    str = this.MultipleScreen.KoGetDemarcate();
                    if (str != "")
                    {
                        string[] textArray1 = str.Split(new char[] { '\n' });
                        string[] textArray2 = textArray1[0].Split(new char[] { ',' });
                        int index = int.Parse(textArray2[0]);
                        string str2 = textArray2[1];
                        int num3 = 0;
                        float num2;
                        // Same decimal parse as StringToFloat. For example "2.5" becomes 2 + 5/10
                        // = 2.5, and a value without a dot is read as a whole number.
                        if (!str2.Contains<char>('.'))
                        {
                            num2 = int.Parse(textArray2[1]);
                        }
                        else
                        {
                            string[] textArray3 = str2.Split(new char[] { '.' });
                            int length = textArray3[1].Length;
                            int num6 = int.Parse(textArray3[0].ToString());
                            int num7 = int.Parse(textArray3[1].ToString());
                            num2 = num6 + (((float)num7) / (((float)Math.Pow(10.0, (double)length))));
                        }
                        // The loop starts at 1 to skip the header and stops before the last piece,
                        // which is empty when the string ends with a newline. For example
                        // "h\na\nb\n" splits into four pieces, and only "a" and "b" become rows.
                        for (num3 = 1; num3 < (textArray1.Length - 1); num3++)
                        {
                            // Each record needs at least nine comma fields, because field 8 is
                            // read. A shorter record throws IndexOutOfRangeException, and
                            // non-numeric fields 2 or 4 throw FormatException. Nothing here
                            // catches either exception, so it leaves CalibrationSetting.
                            string[] textArray4 = textArray1[num3].Split(new char[] { ',' });
                            string text1 = textArray4[0];
                            string text2 = textArray4[1];
                            string text5 = this.StringToFloat(textArray4[2]).ToString();
                            string text3 = textArray4[3];
                            string obj3 = textArray4[4];
                            // Field 4 is a unit code: 0 to 5 map to mm, cm, inch, μm, mil and
                            // thou. Any other number leaves the raw field text as the unit shown.
                            switch (int.Parse(textArray4[4]))
                            {
                                case 0:
                                    obj3 = "mm";
                                    break;

                                case 1:
                                    obj3 = "cm";
                                    break;

                                case 2:
                                    obj3 = "inch";
                                    break;

                                case 3:
                                    obj3 = "μm";
                                    break;

                                case 4:
                                    obj3 = "mil";
                                    break;

                                case 5:
                                    obj3 = "thou";
                                    break;
                            }
                            string obj4 = textArray4[5];
                            string text4 = textArray4[8];
                            // Sub-items follow the column order: field 0, name from field 5, field
                            // 2 as a float, field 1, unit name, field 8, and field 3 in the
                            // decimal-places column. dataGV_SelectedIndexChanged reads them back
                            // by these positions, so the two places must change together.
                            ListViewItem item = new ListViewItem();
                            item.SubItems[0].Text = text1;
                            item.SubItems.Add(obj4);
                            item.SubItems.Add(text5);
                            item.SubItems.Add(text2);
                            item.SubItems.Add(obj3);
                            item.SubItems.Add(text4);
                            item.SubItems.Add(text3);
                            this.cf.dataGV.Items.Add(item);
                        }
                    }
                }
                else
                {
                    // Same button wiring as the multi-screen branch, because the buttons share
                    // handlers in both Preview cases.
                    this.cf.BtcfAdd.Click -= new EventHandler(this.BtcfAdd_Click);
                    this.cf.BtcfAdd.Click += new EventHandler(this.BtcfAdd_Click);
                    this.cf.BtcfEdit.Click -= new EventHandler(this.BtcfEdit_Click);
                    this.cf.BtcfEdit.Click += new EventHandler(this.BtcfEdit_Click);

                    this.cf.Btcfdel.Click -= new EventHandler(this.btnRmoveDemarcate_Click);
                    this.cf.Btcfdel.Click += new EventHandler(this.btnRmoveDemarcate_Click);
                    this.cf.BtOk.Click -= new EventHandler(this.btnOK_Click);
                    this.cf.BtOk.Click += new EventHandler(this.btnOK_Click);
                    // Without a selected camera the method returns here. The buttons are already
                    // wired, but the list stays empty, the close and mouse-move handlers are not
                    // attached, and StartSetHeaderFlag is not called.
                    if (this.frame.SelectedCam == null) return;
                    // Drawing events from the selected camera's window are routed to this form, so
                    // calibrations and measurement shapes drawn there reach its handlers. Only
                    // that camera's window is hooked, so a camera selected later gets these
                    // handlers only after another call.
                    this.frame.SelectedCam.KoWnd.OnAddCalcEntity -= new _DKoDrawEvents_OnAddCalcEntityEventHandler(this.KoWnd_OnAddCalcEntity);
                    this.frame.SelectedCam.KoWnd.OnAddCalcEntity += new _DKoDrawEvents_OnAddCalcEntityEventHandler(this.KoWnd_OnAddCalcEntity);
                    this.frame.SelectedCam.KoWnd.OnCreateDemarcate -= new _DKoDrawEvents_OnCreateDemarcateEventHandler(this.KoWnd_OnCreateDemarcate);
                    this.frame.SelectedCam.KoWnd.OnCreateDemarcate += new _DKoDrawEvents_OnCreateDemarcateEventHandler(this.KoWnd_OnCreateDemarcate);
                    this.frame.SelectedCam.KoWnd.OnCalcEntityChanged -= new _DKoDrawEvents_OnCalcEntityChangedEventHandler(this.KoWnd_OnCalcEntityChanged);
                    this.frame.SelectedCam.KoWnd.OnCalcEntityChanged += new _DKoDrawEvents_OnCalcEntityChangedEventHandler(this.KoWnd_OnCalcEntityChanged);
                    this.frame.SelectedCam.KoWnd.OnRButtonUP -= new _DKoDrawEvents_OnRButtonUPEventHandler(this.KoWnd_OnRButtonUP);
                    this.frame.SelectedCam.KoWnd.OnRButtonUP += new _DKoDrawEvents_OnRButtonUPEventHandler(this.KoWnd_OnRButtonUP);
                    this.frame.SelectedCam.KoWnd.OnDemarcateChanged -= new _DKoDrawEvents_OnDemarcateChangedEventHandler(this.KoWnd_OnDemarcateChanged);
                    this.frame.SelectedCam.KoWnd.OnDemarcateChanged += new _DKoDrawEvents_OnDemarcateChangedEventHandler(this.KoWnd_OnDemarcateChanged);
                    string str3 = this.wnds.KoWindows[0].KoGetDemarcate();

                    var selectcam = this.frame.SelectedCam;
                    // The list is filled from the selected camera window's calibration text, using
                    // the same record format and parsing as the multi-screen branch.
                    str3 = selectcam.KoWnd.KoGetDemarcate();
                    if (str3 != "")
                    {
                        string[] textArray5 = str3.Split(new char[] { '\n' });
                        string[] textArray6 = textArray5[0].Split(new char[] { ',' });
                        int num8 = int.Parse(textArray6[0]);
                        string str4 = textArray6[1];
                        int num11 = 0;
                        float num10;
                        if (!str4.Contains<char>('.'))
                        {
                            num10 = int.Parse(textArray6[1]);
                        }
                        else
                        {
                            string[] textArray7 = str4.Split(new char[] { '.' });
                            int num12 = textArray7[1].Length;
                            int num13 = int.Parse(textArray7[0].ToString());
                            int num14 = int.Parse(textArray7[1].ToString());
                            num10 = num13 + (((float)num14) / (((float)Math.Pow(10.0, (double)num12))));
                        }
                        // As above, index 0 (the header) and the last piece after the final
                        // newline are skipped.
                        for (num11 = 1; num11 < (textArray5.Length - 1); num11++)
                        {
                            string[] textArray8 = textArray5[num11].Split(new char[] { ',' });
                            string text10 = textArray8[0];
                            string text11 = textArray8[1];
                            string text14 = this.StringToFloat(textArray8[2]).ToString();
                            string text12 = textArray8[3];
                            string obj7 = textArray8[4];
                            // Same unit-code mapping: 0 to 5 become unit names, and other codes
                            // are shown as their raw text.
                            switch (int.Parse(textArray8[4]))
                            {
                                case 0:
                                    obj7 = "mm";
                                    break;

                                case 1:
                                    obj7 = "cm";
                                    break;

                                case 2:
                                    obj7 = "inch";
                                    break;

                                case 3:
                                    obj7 = "μm";
                                    break;

                                case 4:
                                    obj7 = "mil";
                                    break;

                                case 5:
                                    obj7 = "thou";
                                    break;
                            }
                            string obj8 = textArray8[5];
                            string text13 = textArray8[8];
                            // Same sub-item order as the other branches, so the row-selection
                            // handler can read any of these lists.
                            ListViewItem item = new ListViewItem();
                            item.SubItems[0].Text = text10;
                            item.SubItems.Add(obj8);
                            item.SubItems.Add(text14);
                            item.SubItems.Add(text11);
                            item.SubItems.Add(obj7);
                            item.SubItems.Add(text13);
                            item.SubItems.Add(text12);
                            this.cf.dataGV.Items.Add(item);
                        }
                    }
                }
            }
            else if (this.frame.AppMode == AppMode.Doc)
            {
                // Doc mode uses its own handlers for all four buttons in place of the Preview
                // ones.
                this.cf.BtcfAdd.Click -= new EventHandler(this.BtDoccfAdd_Click);
                this.cf.BtcfAdd.Click += new EventHandler(this.BtDoccfAdd_Click);
                this.cf.BtOk.Click -= new EventHandler(this.btDocOK_Click);
                this.cf.BtOk.Click += new EventHandler(this.btDocOK_Click);
                this.cf.Btcfdel.Click -= new EventHandler(this.btDocRmoveDemarcate_Click);
                this.cf.Btcfdel.Click += new EventHandler(this.btDocRmoveDemarcate_Click);
                this.cf.BtcfEdit.Click -= new EventHandler(this.BtDoccfEdit_Click);
                this.cf.BtcfEdit.Click += new EventHandler(this.BtDoccfEdit_Click);


                // Each of the four document panels gets its own calibration-created and
                // measurement-added handlers. Removing all of them before adding keeps one
                // subscription per panel across repeated calls.
                this.pnDoc1.OnCreateDemarcate -= new _DKoDrawEvents_OnCreateDemarcateEventHandler(this.pnDoc1_OnCreateDemarcate);
                this.pnDoc2.OnCreateDemarcate -= new _DKoDrawEvents_OnCreateDemarcateEventHandler(this.pnDoc2_OnCreateDemarcate);
                this.pnDoc3.OnCreateDemarcate -= new _DKoDrawEvents_OnCreateDemarcateEventHandler(this.pnDoc3_OnCreateDemarcate);
                this.pnDoc4.OnCreateDemarcate -= new _DKoDrawEvents_OnCreateDemarcateEventHandler(this.pnDoc4_OnCreateDemarcate);
                this.pnDoc1.OnCreateDemarcate += new _DKoDrawEvents_OnCreateDemarcateEventHandler(this.pnDoc1_OnCreateDemarcate);
                this.pnDoc2.OnCreateDemarcate += new _DKoDrawEvents_OnCreateDemarcateEventHandler(this.pnDoc2_OnCreateDemarcate);
                this.pnDoc3.OnCreateDemarcate += new _DKoDrawEvents_OnCreateDemarcateEventHandler(this.pnDoc3_OnCreateDemarcate);
                this.pnDoc4.OnCreateDemarcate += new _DKoDrawEvents_OnCreateDemarcateEventHandler(this.pnDoc4_OnCreateDemarcate);

                this.pnDoc1.OnAddCalcEntity -= new _DKoDrawEvents_OnAddCalcEntityEventHandler(this.pnDoc1_OnAddCalcEntity);
                this.pnDoc2.OnAddCalcEntity -= new _DKoDrawEvents_OnAddCalcEntityEventHandler(this.pnDoc2_OnAddCalcEntity);
                this.pnDoc3.OnAddCalcEntity -= new _DKoDrawEvents_OnAddCalcEntityEventHandler(this.pnDoc3_OnAddCalcEntity);
                this.pnDoc4.OnAddCalcEntity -= new _DKoDrawEvents_OnAddCalcEntityEventHandler(this.pnDoc4_OnAddCalcEntity);
  
                this.pnDoc1.OnAddCalcEntity += new _DKoDrawEvents_OnAddCalcEntityEventHandler(this.pnDoc1_OnAddCalcEntity);
                this.pnDoc2.OnAddCalcEntity += new _DKoDrawEvents_OnAddCalcEntityEventHandler(this.pnDoc2_OnAddCalcEntity);
                this.pnDoc3.OnAddCalcEntity += new _DKoDrawEvents_OnAddCalcEntityEventHandler(this.pnDoc3_OnAddCalcEntity);
                this.pnDoc4.OnAddCalcEntity += new _DKoDrawEvents_OnAddCalcEntityEventHandler(this.pnDoc4_OnAddCalcEntity);

                // In Doc mode the calibration text comes from the first window in wnds. It is
                // stored in the strDemarcate field rather than a local, so other members of the
                // form can read the text that was shown.
                this.strDemarcate = this.wnds.KoWindows[0].KoGetDemarcate();
                if (this.strDemarcate != "")
                {
                    string[] textArray9 = this.strDemarcate.Split(new char[] { '\n' });
                    string[] textArray10 = textArray9[0].Split(new char[] { ',' });
                    int num15 = int.Parse(textArray10[0]);
                    string str5 = textArray10[1];
                    int num18 = 0;
                    float num17;
                    if (!str5.Contains<char>('.'))
                    {
                        num17 = int.Parse(textArray10[1]);
                    }
                    else
                    {
                        string[] textArray11 = str5.Split(new char[] { '.' });
                        int num19 = textArray11[1].Length;
                        int num20 = int.Parse(textArray11[0].ToString());
                        int num21 = int.Parse(textArray11[1].ToString());
                        num17 = num20 + (((float)num21) / (((float)Math.Pow(10.0, (double)num19))));
                    }
                    // The header line and the trailing piece after the last newline are skipped,
                    // as in the Preview branches.
                    for (num18 = 1; num18 < (textArray9.Length - 1); num18++)
                    {
                        string[] textArray12 = textArray9[num18].Split(new char[] { ',' });
                        string text19 = textArray12[0];
                        string text20 = textArray12[1];
                        string text23 = this.StringToFloat(textArray12[2]).ToString();
                        string text21 = textArray12[3];
                        string obj12 = textArray12[4];
                        // Unit codes 0 to 5 become unit names; other values stay as the raw field
                        // text.
                        switch (int.Parse(textArray12[4]))
                        {
                            case 0:
                                obj12 = "mm";
                                break;

                            case 1:
                                obj12 = "cm";
                                break;

                            case 2:
                                obj12 = "inch";
                                break;

                            case 3:
                                obj12 = "μm";
                                break;

                            case 4:
                                obj12 = "mil";
                                break;

                            case 5:
                                obj12 = "thou";
                                break;
                        }
                        string obj13 = textArray12[5];
                        string text22 = textArray12[8];
                        // Sub-items are added in the same order as in Preview mode, which the
                        // row-selection handler depends on.
                        ListViewItem item = new ListViewItem();
                        item.SubItems[0].Text = text19;
                        item.SubItems.Add(obj13);
                        item.SubItems.Add(text23);
                        item.SubItems.Add(text20);
                        item.SubItems.Add(obj12);
                        item.SubItems.Add(text22);
                        item.SubItems.Add(text21);
                        this.cf.dataGV.Items.Add(item);
                    }
                }
            }
            // Close and mouse-move handlers are attached in every mode that reaches this point,
            // again removed first so they are never doubled.
            this.cf.FormClosed -= new FormClosedEventHandler(this.frf_FormClosed);
            this.cf.FormClosed += new FormClosedEventHandler(this.frf_FormClosed);
            this.cf.MouseMove -= new MouseEventHandler(this.frf_MouseMove);
            this.cf.MouseMove += new MouseEventHandler(this.frf_MouseMove);
            this.StartSetHeaderFlag();

        }

        /// <summary>
        /// Parses a decimal string by splitting on '.': the integer part plus the fraction digits
        /// divided by 10 to the number of digits. For example "12.05" gives 12 + 5/100 = 12.05. A
        /// string without a dot is read with int.Parse. Empty text on either side of the dot, as in
        /// "3.", makes int.Parse throw FormatException. Only the first two pieces are read, so any
        /// digits after a second dot are not used.
        /// </summary>
        private float StringToFloat(string s)
        {
            float num;
            if (!s.Contains<char>('.'))
            {
                num = int.Parse(s);
                return num;
            }
            string[] textArray1 = s.Split(new char[] { '.' });
            int length = textArray1[1].Length;
            int num5 = int.Parse(textArray1[0].ToString());
            int num6 = int.Parse(textArray1[1].ToString());
            float num2 = num5 + (((float)num6) / (((float)Math.Pow((double)10, (double)length))));
            num = num2;
            return num;
        }

       

        /// <summary>
        /// Loads the selected row into the edit fields so it can be edited or removed. ListView
        /// also raises this event when the selection becomes empty, and that case changes nothing.
        /// </summary>
        private void dataGV_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (0 < this.cf.dataGV.SelectedItems.Count)
            {
                // Sub-item positions match the order used when rows are built: 1 name, 2
                // cfleangth, 3 cfPix, 4 unit, 5 cftxt, 6 decimal places.
                this.cf.cfname.Text = this.cf.dataGV.SelectedItems[0].SubItems[1].Text;
                this.cf.cfleangth.Text = this.cf.dataGV.SelectedItems[0].SubItems[2].Text;
                this.cf.cfPix.Text = this.cf.dataGV.SelectedItems[0].SubItems[3].Text;
                this.cf.cfunit.Text = this.cf.dataGV.SelectedItems[0].SubItems[4].Text;
                this.cf.cftxt.Text = this.cf.dataGV.SelectedItems[0].SubItems[5].Text;
                this.cf.cbXiaoShuDian.Text = this.cf.dataGV.SelectedItems[0].SubItems[6].Text;

                // Every row is reset to the list's background except rows colored Blue, which keep
                // that color. The selected row is then marked DodgerBlue, unless it is Blue
                // itself.
                for (int i = 0; i < this.cf.dataGV.Items.Count; i++)
                {
                    if (this.cf.dataGV.Items[i].BackColor != Color.Blue)
                    {
                        this.cf.dataGV.Items[i].BackColor = this.cf.dataGV.BackColor;
                    }
                }
                if (this.cf.dataGV.SelectedItems[0].BackColor != Color.Blue)
                {
                    this.cf.dataGV.SelectedItems[0].BackColor = Color.DodgerBlue;
                }
            }
        }

        /// <summary>
        /// Runs when the measurement unit combo changes. It copies the selected index into the
        /// document combo and runs that combo's handler directly, then sends the same index as a
        /// unit code to the active drawing target and refreshes the output data.
        /// </summary>
        private void measurecbMeasureUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The document combo is updated first. If no camera is selected in the branch
                // below, the document side has already changed even though no camera window is
                // updated.
                this.DoccbMeasureUnit.SelectedIndex = this.cbMeasureUnit.SelectedIndex;
                this.DocmeasurecbMeasureUnit_SelectedIndexChanged(this.DoccbMeasureUnit, null);
                if (IsIPCAM_mode == 0)
                {
                    // A VideoIdflag of 0 is replaced by 1 before the call, so the unit change
                    // never uses 0 as the window argument.
                    if (this.VideoIdflag == 0) this.VideoIdflag = 1;
                    // The selected index is passed through unchanged as the unit code 0 to 5.
                    // Index -1 or anything above 5 sends no code, but
                    // VideoChangeDemarcateUnitOutData still runs.
                    if (this.cbMeasureUnit.SelectedIndex == 0)
                    {
                        this.MultipleScreen.KoChangeDemarcateUnit(this.VideoIdflag, 0);
                    }
                    else if (this.cbMeasureUnit.SelectedIndex == 1)
                    {
                        this.MultipleScreen.KoChangeDemarcateUnit(this.VideoIdflag, 1);
                    }
                    else if (this.cbMeasureUnit.SelectedIndex == 2)
                    {
                        this.MultipleScreen.KoChangeDemarcateUnit(this.VideoIdflag, 2);
                    }
                    else if (this.cbMeasureUnit.SelectedIndex == 3)
                    {
                        this.MultipleScreen.KoChangeDemarcateUnit(this.VideoIdflag, 3);
                    }
                    else if (this.cbMeasureUnit.SelectedIndex == 4)
                    {
                        this.MultipleScreen.KoChangeDemarcateUnit(this.VideoIdflag, 4);
                    }
                    else if (this.cbMeasureUnit.SelectedIndex == 5)
                    {
                        this.MultipleScreen.KoChangeDemarcateUnit(this.VideoIdflag, 5);
                    }
                    this.VideoChangeDemarcateUnitOutData();
                }
                else
                {
                    // With IsIPCAM_mode other than 0, the unit goes to the selected camera's
                    // window. With no camera selected, the handler returns without sending a unit
                    // or refreshing data.
                    var selectcam = this.frame.SelectedCam;
                    if (selectcam == null) return;
                    if (this.VideoIdflag == 0) this.VideoIdflag = 1;
                    if (this.cbMeasureUnit.SelectedIndex == 0)
                    {
                        this.frame.SelectedCam.KoWnd.KoChangeDemarcateUnit(this.VideoIdflag, 0);
                    }
                    else if (this.cbMeasureUnit.SelectedIndex == 1)
                    {
                        this.frame.SelectedCam.KoWnd.KoChangeDemarcateUnit(this.VideoIdflag, 1);
                    }
                    else if (this.cbMeasureUnit.SelectedIndex == 2)
                    {
                        this.frame.SelectedCam.KoWnd.KoChangeDemarcateUnit(this.VideoIdflag, 2);
                    }
                    else if (this.cbMeasureUnit.SelectedIndex == 3)
                    {
                        this.frame.SelectedCam.KoWnd.KoChangeDemarcateUnit(this.VideoIdflag, 3);
                    }
                    else if (this.cbMeasureUnit.SelectedIndex == 4)
                    {
                        this.frame.SelectedCam.KoWnd.KoChangeDemarcateUnit(this.VideoIdflag, 4);
                    }
                    else if (this.cbMeasureUnit.SelectedIndex == 5)
                    {
                        this.frame.SelectedCam.KoWnd.KoChangeDemarcateUnit(this.VideoIdflag, 5);
                    }
                    this.VideoChangeDemarcateUnitOutData();
                }
            }
            catch
            {
                // Any exception raised in either branch, including one from the document handler,
                // is reported as the message numbered 0x37 from the language file instead of being
                // passed on.
                this.MsgFromIni2(0x37);
            }
        }
    }
}
