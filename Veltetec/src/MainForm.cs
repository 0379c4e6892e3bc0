/*
 * Sets up the main window: InitVariable makes sure a COM class is registered, then hands the form
 * to the shared frame object, which leads to InitAppUI. InitAppUI first runs InitSoftware, which
 * applies the frame's font, starts document loading on a background thread and wires menu, list
 * and export handlers. It then builds the caption from the frame's version fields, picks the
 * window icon from the product name, and calls OnSetMainFunction. OnSetMainFunction selects the
 * tab and page that match frame.AppMode. Changing the tab writes the new mode back to
 * frame.AppMode and runs OnSetMainFunction again, so the field frame is the state every step
 * shares.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;

using System.Windows.Forms;
using Microsoft.Win32;
using Word = Microsoft.Office.Interop.Word;

using Veltetec.oComponent;
using Veltetec.oTool;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Entry point of the start-up chain; it relies on the field frame already being set, since
        /// everything below reads from it.
        /// </summary>
        public void InitVariable()
        {
            RegistryKey regk = null;
            // A null result means the class ID key is absent under HKEY_CLASSES_ROOT, which is
            // taken as the sign that the camera DLL still has to be registered.
            regk = Registry.ClassesRoot.OpenSubKey(@"CLSID\{C88BC18a-0C98-469A-ABC7-E0A8D2B5C308}\");
            if (regk == null)
            {
                regk = Registry.ClassesRoot.OpenSubKey(@"CLSID\{C88BC18a-0C98-469A-ABC7-E0A8D2B5C308}\");
                // regsvr32 /s registers the DLL from the program folder without showing dialogs;
                // the path is quoted so a folder with spaces still works. Process.Start does not
                // wait, so registration may still be running when the UI set-up below begins.
                Process.Start("regsvr32.exe", "/s \"" + Application.StartupPath + @"\WirelessCam.dll" + "\"");
            }
            InitAppFrame(frame);
        }
        private void InitAppFrame(FrameClass frame)
        {
            // Reading Handle forces the form's window to be created if it does not exist yet, so
            // the frame always receives a valid window handle before the UI is built.
            frame.UserMsgWnd = this.Handle;
            InitAppUI(frame);
        }
       

        /// <summary>
        /// Owner-draw handler that shows each line-style entry as a sample line rather than text.
        /// adsLine must have an entry for every combo item, because e.Index indexes it directly.
        /// </summary>
        private void cmbLineType_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // An index of -1 means there is no item to draw, so only the background is painted.
            if (e.Index == -1) return;

            Pen oPen = new Pen(Color.FromArgb(255, 122, 122, 122), 3);
            oPen.DashStyle = adsLine[e.Index];

            // The line is drawn across the vertical middle of the item; for bounds Y = 20 and
            // Height = 16 it sits at y = 28, in opaque grey, 3 pixels thick.
            e.Graphics.DrawLine(oPen,
                                e.Bounds.X + 5, e.Bounds.Y + e.Bounds.Height / 2,
                                e.Bounds.Width - 5, e.Bounds.Y + e.Bounds.Height / 2);

        }
        /// <summary>
        /// The order matters: InitSoftware wires handlers and starts loading before the caption and
        /// icon are set, and OnSetMainFunction runs last so the page opens on a fully prepared
        /// form.
        /// </summary>
        private void InitAppUI(FrameClass frame)
        {

            InitSoftware();
            string cPath;
            string filename;
            // Only one exact product name and version pair gets the word "Version" in the caption;
            // every other build gets "Ver". The version parts are joined with a dot only after the
            // major part, so "2", "1", "3", "0", "" gives "Ver2.130".
            if (Application.ProductName == "KoPa Capture" && Application.ProductVersion == "9.9.9.9")
            {
                Text = string.Format("{0:s} Version{1:s}.{2:s}{3:s}{4:s}{5:s}",
             frame.AppProductName, frame.VerMajor, frame.VerMinor, frame.VerSub1, frame.VerSub2, frame.VerExt);
            }
            else
            {
                this.Text = string.Format("{0:s} Ver{1:s}.{2:s}{3:s}{4:s}{5:s}",
                    frame.AppProductName, frame.VerMajor, frame.VerMinor, frame.VerSub1, frame.VerSub2, frame.VerExt);
            }
            

            this.ShowIcon = true;
            // Picks the window icon by exact product name; a name that matches no branch leaves
            // whatever icon the form already had.
            if(Application.ProductName=="CL Scanner")
            {
                this.Icon = Veltetec.Properties.Resources.CL_Scanner;
               
            }
            else if (Application.ProductName == "CL Capture")
            {
                this.Icon = Veltetec.Properties.Resources.CL_Scanner;

            }
            else if (Application.ProductName == "CL Scope")
            {
                this.Icon = Veltetec.Properties.Resources.CL_Scanner;

            }
            else if (Application.ProductName == "petmed")
            {
                this.Icon = Veltetec.Properties.Resources.petmed;

            }
            else if (Application.ProductName == "FenYe Micro Capture")
            {
                this.Icon = Veltetec.Properties.Resources.FenYe_Micro_Capture_1;

            }
            else if (Application.ProductName == "SPI Microscope")
            {
                this.Icon = Veltetec.Properties.Resources.SPI_MicroscopeICO666;

            }
            else if (Application.ProductName == "Micro Capture" || Application.ProductName == "Micro Scanner" || Application.ProductName == "Micro Scope"
                || Application.ProductName == "Micro Zoom" || Application.ProductName == "JCAM" || Application.ProductName == "GR Cam"
                || Application.ProductName == "鑫丽维康" || Application.ProductName == "Micro Capture SQ")
            {
                // This group also hides the About menu item and shows btAbort instead.
                this.Icon = Veltetec.Properties.Resources.WiFi_Lab_桌面图标50;
                this.tsmnAbout.Visible = false;
                this.btAbort.Visible = true;
            }
            else if (Application.ProductName == "SKYE View")
            {
                this.Icon = Veltetec.Properties.Resources.SKYE_View;
            }
            else if (Application.ProductName == "D-eyes")
            {
                this.Icon = Veltetec.Properties.Resources.D_eyes;
                this.tsmnAbout.Visible = false;
            }
            else if (Application.ProductName == "GlassQM")
            {
                this.Icon = Veltetec.Properties.Resources.GlassQM;
                this.tsmnAbout.Visible = false;
            }
            else if (Application.ProductName == "AnytyWiFiMicroscope")
            {
                this.Icon = Veltetec.Properties.Resources.Anyty_Microscope_1;
            }
            else if (Application.ProductName == "GXCAM")
            {
                // Loads GXCAM.ico from the folder of the company logo; the logo's own file name is
                // not used for this branch.
                cPath = Path.GetDirectoryName(frame.CompanyLogoPath);
                filename = Path.GetFileNameWithoutExtension(frame.CompanyLogoPath);
                this.Icon = new Icon(cPath + @"\GXCAM.ico");
                this.tsmnAbout.Visible = false;
            }
            else if (Application.ProductName == "JinSong")
            {
                this.Icon = Veltetec.Properties.Resources.JinSong;
            }
            else if (Application.ProductName == "dongyu")
            {
                cPath = Path.GetDirectoryName(frame.CompanyLogoPath);
                filename = Path.GetFileNameWithoutExtension(frame.CompanyLogoPath);
                // Loads an icon beside the company logo with the same base name, so
                // "C:\App\logo\brand.png" becomes "C:\App\logo\brand.ico". The Icon constructor
                // throws if that file cannot be opened, so the .ico must ship next to the logo.
                this.Icon = new Icon(cPath + @"\" + filename + ".ico");
            }
            else if (Application.ProductName == "JossCam")
            {
                cPath = Path.GetDirectoryName(frame.CompanyLogoPath);
                filename = Path.GetFileNameWithoutExtension(frame.CompanyLogoPath);
                this.Icon = new Icon(cPath + @"\" + filename + ".ico");
            }
            else if (Application.ProductName == "JC Cam")
            {
                this.Icon = Veltetec.Properties.Resources.JC_Cam;
            }
            else if (Application.ProductName == "LIOO光学显微镜相机")
            {
                this.Icon = Veltetec.Properties.Resources.LIOO光学显微镜相机;
            }
            else if (Application.ProductName == "西格图像采集系统")
            {
                this.Icon = Veltetec.Properties.Resources.西格显微镜相机;
            }
            else if (Application.ProductName == "ISM-DM40")
            {
                // Hides the caption icon but still assigns one to the form.
                this.ShowIcon = false;
                this.Icon = Veltetec.Properties.Resources.INSIZE_ISM_DM40Ico透明;               
            }
            else if (Application.ProductName == "ISM-ZS60")
            {
                this.ShowIcon = false;
                this.Icon = Veltetec.Properties.Resources.INSIZE_ISM_DM40Ico透明;
            }
            else if (Application.ProductName == "DECUT-WIFI")
            {
                this.Icon = Veltetec.Properties.Resources.DECUT_WIFI;               
            }
            else if (Application.ProductName == "PTI Micro Capture")
            {
                this.Icon = Veltetec.Properties.Resources.PTI_Micro_Capture;
            }
            else if (Application.ProductName == "Oasis Scientific")
            {
                this.Icon = Veltetec.Properties.Resources.Oasis1;
            }
            else if (Application.ProductName == "Pixit Pro")
            {
                this.Icon = Veltetec.Properties.Resources.Pixit_Pro_New;
            }
            else if (Application.ProductName == "KoPa Pro")
            {
                this.Icon = Veltetec.Properties.Resources.AppLogo;
            }
            else if (Application.ProductName == "Pixit Sync")
            {
                this.Icon = Veltetec.Properties.Resources.Pixit_Sync;
            }
            else if (Application.ProductName == "DIGIPHOT CAM")
            {
                this.Icon = Veltetec.Properties.Resources.Micro_Capture;
            }
            else if (Application.ProductName == "MelbeTor-O")
            {
                this.Icon = Veltetec.Properties.Resources.MELBETOR_O_Icon;
            }
            else if (Application.ProductName == "AnytyScope")
            {
                this.Icon = Veltetec.Properties.Resources.AnytyScope;
                this.tsmnAbout.Visible = false;
            }
            else if (Application.ProductName == "山东友谊体育")
            {
                this.Icon = Veltetec.Properties.Resources.友谊体育ICO;           
            }
            else if (Application.ProductName == "Proscope Capture")
            {
                this.Icon = Veltetec.Properties.Resources.Proscope_CaptureICO;
            }
            else if (Application.ProductName == "Anyty Microscope")
            {
                this.Icon = Veltetec.Properties.Resources.Anyty_Microscope;
            }
               else if (Application.ProductName == "Anyty Mini Scan")
            {
                this.Icon = Veltetec.Properties.Resources.Anyty_Mini_ScanIco;
            }
            else if (Application.ProductName == "UCam")
            {
                this.Icon = Veltetec.Properties.Resources.UCamIco;
            }
            else if (Application.ProductName == "LIOO光学")
            {
                this.Icon = Veltetec.Properties.Resources.LIOO光学;

            }
            else if (Application.ProductName == "Anyty FILM READER")
            {
                cPath = Path.GetDirectoryName(frame.CompanyLogoPath);
                filename = Path.GetFileNameWithoutExtension(frame.CompanyLogoPath);
                this.Icon = new Icon(cPath + @"\" + filename + ".ico");                      

            }
            else if (Application.ProductName == "3R Anyty  Microscope 03U")
            {
                cPath = Path.GetDirectoryName(frame.CompanyLogoPath);
                filename = Path.GetFileNameWithoutExtension(frame.CompanyLogoPath);
                this.Icon = new Icon(cPath + @"\" + filename + ".ico");
            }
            else if (Application.ProductName == "3R Anyty  Microscope 03W")
            {
                cPath = Path.GetDirectoryName(frame.CompanyLogoPath);
                filename = Path.GetFileNameWithoutExtension(frame.CompanyLogoPath);
                this.Icon = new Icon(cPath + @"\" + filename + ".ico");
            }
             else if (Application.ProductName == "3R Anyty SSDT Microscope")
            {
                cPath = Path.GetDirectoryName(frame.CompanyLogoPath);
                filename = Path.GetFileNameWithoutExtension(frame.CompanyLogoPath);
                this.Icon = new Icon(cPath + @"\" + filename + ".ico");
            } 
            else if (Application.ProductName == "TP Capture")
            {
                cPath = Path.GetDirectoryName(frame.CompanyLogoPath);
                filename = Path.GetFileNameWithoutExtension(frame.CompanyLogoPath);
                this.Icon = new Icon(cPath + @"\" + filename + ".ico");

            }
            else if (Application.ProductName == "EduSkan")
            {
                this.Icon = Veltetec.Properties.Resources.EduSkan;
            }
             else if (Application.ProductName == "KoPa Capture" || Application.ProductName == "KoPa Scanner" || Application.ProductName == "KoPa Scope" 
                 || Application.ProductName == "KoPa Cam" || Application.ProductName == "KoPa Zoom")
             {
                 this.Icon = Veltetec.Properties.Resources.KoPa_WiFi_Lab_桌面图标50;
             }
            OnSetMainFunction(frame);
        }
        /// <summary>
        /// Re-run on every tab change, so it must stay repeatable. Modes other than Preview and Doc
        /// only update the tab selection and open no page.
        /// </summary>
        private void OnSetMainFunction(FrameClass frame)
        {
            InitTabControl(frame);
            // The cast means frame.AppMode values and the tab indices must follow the same
            // numbering.
            AppMode eMode = (AppMode)frame.AppMode;
            switch (eMode)
            {
                case AppMode.Preview:
                    OnRunPreviewPage(frame);
                    break;

                case AppMode.Doc:
                    OnRunDocPage(frame);
                    break;
            }
        }
        private void InitTabControl(FrameClass frame)
        {
            // The handler is detached while the index is set. If the setter raises the event, the
            // handler would otherwise call OnSetMainFunction, which comes back here and starts a
            // loop.
            TabBarSelectedIndexChanged -= new EventHandler(MainForm_TabBarSelectedIndexChanged);
            TabBarSelectedIndex = (int)frame.AppMode;
            TabBarSelectedIndexChanged += new EventHandler(MainForm_TabBarSelectedIndexChanged);
        }
        /// <summary>
        /// Runs when the user changes the tab. It stores the tab index as the new mode, so the tab
        /// order has to match the AppMode values.
        /// </summary>
        void MainForm_TabBarSelectedIndexChanged(object sender, EventArgs e)
        {
            FrameClass frame = this.frame;
            frame.AppMode = (AppMode)TabBarSelectedIndex;

            OnSetMainFunction(frame);
        }
        private bool InitDocUi()
        {
            return true;
        }
        void InitSoftware()
        {
            // Only the form and its direct child controls get the font explicitly here.
            Font = frame.CurFont;
            foreach (Control cControl in this.Controls)
            {
                cControl.Font = frame.CurFont;
            }

            InitloadDoc();
            InitAdSeting(frame);

            (tabMacpic as Control).Click -= tabMacpictable1_Click;
            // The tabMacpic Click handler is taken off while the first table button is marked
            // selected, then attached again exactly once.
            tabMacpic.Bttable1.Selected = true;
            (tabMacpic as Control).Click += tabMacpictable1_Click;
    
            // Each subscription is removed before it is added, so calling this set-up more than
            // once never leaves a handler attached twice.
            ExportTool.BtExportWord.Click -= btSaveAsWord_Click;
            ExportTool.BtExportWord.Click += btSaveAsWord_Click;

            ExportTool.BtExportExcel.Click -= btSaveAsExcel_Click;
            ExportTool.BtExportExcel.Click += btSaveAsExcel_Click;


            // The same lock image is used for the normal and hover states, so the button does not
            // change when the mouse is over it.
            btResLock.ImageDefault = Veltetec.Properties.Resources.NewLock1A;
            btResLock.ImageOver = Veltetec.Properties.Resources.NewLock1A;

            // Both the document toolbar and the lower toolbar start with the second screen-layout
            // button selected.
            DoctheLowerToolbar.ChangeScreen.Bt2.Selected = true;
            theLowerToolbar.ChangeScreen.Bt2.Selected = true;
        }

        /// <summary>
        /// Starts loading documents and wires the right-click menu and list view handlers. The
        /// loader thread is already running while the handlers are attached.
        /// </summary>
        private void InitloadDoc()
        {

            // This turns off cross-thread checks for the whole application, not just this form.
            Control.CheckForIllegalCrossThreadCalls = false;
            // As a background thread, the loader does not keep the process alive after the main
            // window closes.
            oThread = new Thread(Tread_LoadDoc);
            oThread.IsBackground = true;
            oThread.Start();
            // Each right-click action is removed and then added, so calling this method again does
            // not make one click run its action twice.
            mnListViewRight.Opening -= mnRight_Opening;
            mnListViewRight.Opening += mnRight_Opening;
            mnRightOpen.Click -= mnRightOpen_Click;
            mnRightOpen.Click += mnRightOpen_Click;

            mnRightOpenPath.Click -= mnRightOpenPath_Click;
            mnRightOpenPath.Click += mnRightOpenPath_Click;

            mnRightCut.Click -= mnRightCut_Click;
            mnRightCut.Click += mnRightCut_Click;

            mnRightCopy.Click -= mnRightCopy_Click;
            mnRightCopy.Click += mnRightCopy_Click;

            mnRightPaste.Click -= mnRightPaste_Click;
            mnRightPaste.Click += mnRightPaste_Click;

            mnRightDel.Click -= mnRightDel_Click;
            mnRightDel.Click += mnRightDel_Click;

            mnRightOCR.Click -= mnRightOCR_Click;
            mnRightOCR.Click += mnRightOCR_Click;

            mnRightEmail.Click -= mnRightEmail_Click;
            mnRightEmail.Click += mnRightEmail_Click;

            mnRightrefresh.Click -= mnRightrefresh_Click;
            mnRightrefresh.Click += mnRightrefresh_Click;

            mnRightRename.Click -= mnRightRename_Click;
            mnRightRename.Click += mnRightRename_Click;

            mnRightToPdf.Click -= mnRightToPdf_Click;
            mnRightToPdf.Click += mnRightToPdf_Click;


            // A double-click on a document in lvDoc is handled by lvDoc_MouseDoubleClick.
            lvDoc.MouseDoubleClick -= lvDoc_MouseDoubleClick;
            lvDoc.MouseDoubleClick += lvDoc_MouseDoubleClick;


            (tabMacpic.Bttable1 as Control).Click -= tabMacpictable1_Click;
            (tabMacpic.Bttable1 as Control).Click += tabMacpictable1_Click;

            (tabMacpic.Bttable2 as Control).Click -= tabMacpictable2_Click;
            (tabMacpic.Bttable2 as Control).Click += tabMacpictable2_Click;
        }



    }
}
