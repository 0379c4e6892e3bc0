/*
 * Runs two dialogs for the GlassQM scale: a calibration dialog that takes a known length and a
 * pixel count, and a password dialog. Each Init method gives its dialog the main form's colours
 * and language-file texts and attaches its handlers. The calibration Init also refills the two
 * boxes from the SaveGlassQM fields. On OK, the calibration values are checked and saved, then
 * joined with the selected camera's preview resolution and handed to that camera's KoWnd as
 * calibration 1, which is then selected. The password OK compares the typed text with
 * GlassQMPassWordVaule and sets IsGlassQmPassWord when they match.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using AxKoDrawLib;
using Newtonsoft.Json;
using Veltetec.oComponent;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, System.Windows.Forms.IMessageFilter
    {  
        //GlassQM比例系数示教窗口初始化
        public void GlassQMCalibrationFormInit()
        {
            glassQmCalibration.BackColor = this.BackColor;
            glassQmCalibration.ForeColor = this.ForeColor;

            glassQmCalibration.lbGlassQMCalibrationFormName.BackColor = this.BackColor;
            glassQmCalibration.lbGlassQMCalibrationFormName.ForeColor = this.ForeColor;

            glassQmCalibration.lbGlassQM_cfPix.BackColor = this.BackColor;
            glassQmCalibration.lbGlassQM_cfPix.ForeColor = this.ForeColor;

            glassQmCalibration.GlassQM_cfPix.BackColor = this.BackColor;
            glassQmCalibration.GlassQM_cfPix.ForeColor = this.ForeColor;

            glassQmCalibration.lbGlassQM_cfleangth.BackColor = this.BackColor;
            glassQmCalibration.lbGlassQM_cfleangth.ForeColor = this.ForeColor;

            glassQmCalibration.GlassQM_cfleangth.BackColor = this.BackColor;
            glassQmCalibration.GlassQM_cfleangth.ForeColor = this.ForeColor;

            glassQmCalibration.btOK.BackColor = this.BackColor;
            glassQmCalibration.btOK.ForeColor = this.ForeColor;

            glassQmCalibration.btCancel.BackColor = this.BackColor;
            glassQmCalibration.btCancel.ForeColor = this.ForeColor;

            glassQmCalibration.label4.BackColor = this.BackColor;
            glassQmCalibration.label4.ForeColor = this.ForeColor;

            // The boxes show the last values accepted by OK, so reopening the dialog starts from
            // the previous entry.
            glassQmCalibration.GlassQM_cfleangth.Text = SaveGlassQM_cfleangth;
            glassQmCalibration.GlassQM_cfPix.Text = SaveGlassQM_cfPix;



            // The window title and the heading label read the same language key, so they always
            // show the same text.
            glassQmCalibration.Text = this.oLang.oReadLangFromIni("GlassQMCalibrationForm", "Text_lbGlassQMCalibrationFormName");
            glassQmCalibration.lbGlassQMCalibrationFormName.Text = this.oLang.oReadLangFromIni("GlassQMCalibrationForm", "Text_lbGlassQMCalibrationFormName");
            glassQmCalibration.lbGlassQM_cfleangth.Text = this.oLang.oReadLangFromIni("GlassQMCalibrationForm", "Text_lbGlassQM_cfleangth");
            glassQmCalibration.lbGlassQM_cfPix.Text = this.oLang.oReadLangFromIni("GlassQMCalibrationForm", "Text_lbGlassQM_cfPix");
            glassQmCalibration.btOK.Text = this.oLang.oReadLangFromIni("GlassQMCalibrationForm", "Text_btOK");
            glassQmCalibration.btCancel.Text = this.oLang.oReadLangFromIni("GlassQMCalibrationForm", "Text_btCancel");

            // Each handler is removed before it is added, so running this Init more than once
            // still leaves one subscription per event and one action per key or click.
            glassQmCalibration.GlassQM_cfleangth.KeyPress -= glassQmCalibrationGlassQM_cfleangth_KeyPress;
            glassQmCalibration.GlassQM_cfleangth.KeyPress += glassQmCalibrationGlassQM_cfleangth_KeyPress;
            glassQmCalibration.GlassQM_cfPix.KeyPress -= glassQmCalibrationGlassQM_cfPix_KeyPress;
            glassQmCalibration.GlassQM_cfPix.KeyPress += glassQmCalibrationGlassQM_cfPix_KeyPress;
            glassQmCalibration.btOK.Click -= glassQmCalibrationbtOK_Click;
            glassQmCalibration.btOK.Click += glassQmCalibrationbtOK_Click;
            glassQmCalibration.btCancel.Click -= glassQmCalibrationbtCancel_Click;
            glassQmCalibration.btCancel.Click += glassQmCalibrationbtCancel_Click;
        }

        //GlassQM比例系数示教窗口取待函数
        void glassQmCalibrationbtCancel_Click(object sender, EventArgs e)
        {
            // Close is skipped when the dialog was never created or is already disposed, because
            // calling Close on a disposed form would throw.
            if (this.glassQmCalibration != null)
                if (!this.glassQmCalibration.IsDisposed)
                    this.glassQmCalibration.Close();
        }

        //GlassQM比例系数示教窗口确定函数
        void glassQmCalibrationbtOK_Click(object sender, EventArgs e)
        {
            // Any parse or conversion failure below lands in the catch, which says the operation
            // failed and leaves the dialog open.
            try{
                // With no camera selected, OK does nothing and the dialog stays open.
                CamUi c = this.frame.SelectedCam;
                if (c == null)
                    return;
                // An empty length box gets message 59 and stops before anything is saved.
                if (this.glassQmCalibration.GlassQM_cfleangth.Text == null || this.glassQmCalibration.GlassQM_cfleangth.Text == "")
                {
                    this.MsgFromIni2(59);
                    return;
                }
                // A length of exactly "0" gets message 63.
                if (this.glassQmCalibration.GlassQM_cfleangth.Text == "0" || this.glassQmCalibration.GlassQM_cfleangth.Text == "")
                {
                    this.MsgFromIni2(63);
                    return;
                }
                // An empty pixel box gets message 58.
                if (this.glassQmCalibration.GlassQM_cfPix.Text == null || this.glassQmCalibration.GlassQM_cfPix.Text == "")
                {
                    this.MsgFromIni2(58);
                    return;
                }

                // The array gathers the arguments for KoAddDemarcate: index 1, the name, the two
                // texts, the type 3 and the unit.
                object[] workingOrder = new object[6];
                workingOrder[0] = 1;                       // 标靶序号
                workingOrder[1] = "GlassQM";                       // 校正物名称
                workingOrder[2] = this.glassQmCalibration.GlassQM_cfleangth.Text.ToString();
                workingOrder[3] = this.glassQmCalibration.GlassQM_cfPix.Text.ToString();
                workingOrder[4] = 3;                                    // 标靶类型
                workingOrder[5] = "mk";                              //标靶大小单位
                // Both texts are saved before the camera call, so they are kept for the next Init
                // even when a later step throws.
                SaveGlassQM_cfleangth = this.glassQmCalibration.GlassQM_cfleangth.Text.ToString();
                SaveGlassQM_cfPix = this.glassQmCalibration.GlassQM_cfPix.Text.ToString();
                // PreviewRes is split at the '×' sign into the shared igeWidth and igeHeigh
                // fields, e.g. "1920×1080" gives 1920 and 1080. Without that sign, IndexOf returns
                // -1, Substring throws and the catch shows message 0x37.
                string resMode = c.PreviewRes;
                igeWidth = int.Parse(resMode.Substring(0, resMode.IndexOf("×")));
                igeHeigh = int.Parse(resMode.Substring(resMode.IndexOf("×") + 1));
                string te = workingOrder[2].ToString();
                float W; 
                // The length is built from its integer and fraction parts by splitting at '.',
                // e.g. "12.05" gives 12 + 5 / 10^2 = 12.05. An empty part such as in "12." or ".5"
                // counts as 0.
                if(!te.Contains(".")){
                    // A whole number too large for an int makes int.Parse throw, which ends in the
                    // catch.
                    W = int.Parse(workingOrder[2].ToString());
                }else{
                    string[] srt = te.Split('.');
                    // H counts the fraction digits, leading zeros included, so "3.05" divides 5 by
                    // 100, not by 10.
                    int H = srt[1].Length;
                    int w = srt[0].Length == 0 ? 0 : int.Parse(srt[0].ToString());
                    int h = srt[1].Length == 0 ? 0 : int.Parse(srt[1].ToString());
                    W = w + h / (float)Math.Pow(10, H);
                }
                // The pixel text is read as a decimal number and rounded to the nearest integer,
                // so a value with a dot such as "10.5" is accepted as the key filter allows.
                c.KoWnd.KoAddDemarcate(Convert.ToInt32(workingOrder[0]), Convert.ToInt32(Convert.ToDouble(workingOrder[3], CultureInfo.InvariantCulture)), W, 1, 3, workingOrder[1].ToString(), igeWidth, igeHeigh, workingOrder[5].ToString());
                // A 200 ms pause on the UI thread comes between adding calibration 1 and selecting
                // it.
                System.Threading.Thread.Sleep(200); 
                // Index 1 here matches workingOrder[0], so the calibration just added is the one
                // selected.
                c.KoWnd.KoSetDemarcate(1);
                this.glassQmCalibration.Close();
            }catch{
                // Any exception in the block, from parsing or from the camera calls, shows message
                // 0x37 and leaves the dialog open with its text unchanged.
                this.MsgFromIni2(0x37);
            }
        }
        /// <summary>
        /// Filters keys for the length box. Control keys such as Backspace pass, and so do digits
        /// and a single dot; every other key is swallowed.
        /// </summary>
        void glassQmCalibrationGlassQM_cfleangth_KeyPress(object sender, KeyPressEventArgs e)
        {

            if (char.IsControl(e.KeyChar))
                return;

            if (char.IsDigit(e.KeyChar))
            {
                // A digit passes only when its code fits in one byte, so only '0' to '9' get
                // through and digits from other scripts are blocked.
                if (((int)e.KeyChar & 0xFF) == e.KeyChar)
                    return;
            }

            else if (e.KeyChar == '.')
            {
                // A dot passes only while the whole text has no dot yet, so a second dot is
                // refused. The check looks at the full text, even text that is selected and about
                // to be replaced.
                if (this.glassQmCalibration.GlassQM_cfleangth.Text.Split('.').Length < 2)
                    return;
            }

            // Setting Handled stops the key from reaching the text box.
            e.Handled = true;
        }
        /// <summary>
        /// Same filter as the length box, applied to the pixel box. That is why OK reads the pixel
        /// text as a decimal and rounds it.
        /// </summary>
        void glassQmCalibrationGlassQM_cfPix_KeyPress(object sender, KeyPressEventArgs e)
        {

            if (char.IsControl(e.KeyChar))
                return;

            if (char.IsDigit(e.KeyChar))
            {
                if (((int)e.KeyChar & 0xFF) == e.KeyChar)
                    return;
            }

            else if (e.KeyChar == '.')
            {
                if (this.glassQmCalibration.GlassQM_cfPix.Text.Split('.').Length < 2)
                    return;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Gives the password dialog the main form's colours and language texts. The title and the
        /// label share one key.
        /// </summary>
        public void GlassQmPassWordFormInit()
        {
            glassQmPassWordform.BackColor = this.BackColor;
            glassQmPassWordform.ForeColor = this.ForeColor;

            glassQmPassWordform.txtPassWord.BackColor = this.BackColor;
            glassQmPassWordform.txtPassWord.ForeColor = this.ForeColor;

            glassQmPassWordform.lbPassWord.BackColor = this.BackColor;
            glassQmPassWordform.lbPassWord.ForeColor = this.ForeColor;

            glassQmPassWordform.btOK.BackColor = this.BackColor;
            glassQmPassWordform.btOK.ForeColor = this.ForeColor;

            glassQmPassWordform.btCancel.BackColor = this.BackColor;
            glassQmPassWordform.btCancel.ForeColor = this.ForeColor;

            glassQmPassWordform.Text = this.oLang.oReadLangFromIni("GlassQmPassWordForm", "Text_lbPassWord");
            glassQmPassWordform.lbPassWord.Text = this.oLang.oReadLangFromIni("GlassQmPassWordForm", "Text_lbPassWord");            
            glassQmPassWordform.btOK.Text = this.oLang.oReadLangFromIni("GlassQmPassWordForm", "Text_btOK");
            glassQmPassWordform.btCancel.Text = this.oLang.oReadLangFromIni("GlassQmPassWordForm", "Text_btCancel");

            // Removing each handler before adding it keeps a single subscription when Init is
            // called repeatedly.
            glassQmPassWordform.btOK.Click -= glassQmPassWordformbtOK_Click;
            glassQmPassWordform.btOK.Click += glassQmPassWordformbtOK_Click;
            glassQmPassWordform.btCancel.Click -= glassQmPassWordformbtCancel_Click;
            glassQmPassWordform.btCancel.Click += glassQmPassWordformbtCancel_Click;
        }

        void glassQmPassWordformbtOK_Click(object sender, EventArgs e)
        {
            // The typed text must equal GlassQMPassWordVaule exactly, with case and spaces
            // counted. On a match the flag is set and the dialog closes.
            if (glassQmPassWordform.txtPassWord.Text == GlassQMPassWordVaule)
            {
                IsGlassQmPassWord = true;
                glassQmPassWordform.Close();
            }
            else
            {
                // On a mismatch, message 75 is shown, the dialog stays open and IsGlassQmPassWord
                // keeps its value.
                this.MsgFromIni2(75);
                
            }
        }

        void glassQmPassWordformbtCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes without touching IsGlassQmPassWord.
            glassQmPassWordform.Close();
        }
    }
}
