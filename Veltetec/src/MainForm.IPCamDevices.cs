/*
 * Drives camera exposure, tracks lost cameras, rebuilds the device tree, zooms the video panel and
 * sets up two tool windows for the main form. Shared lists carry camera state between these parts:
 * mIPCamApc holds the known cameras and feeds both the device tree and the lost-camera check, and
 * MessageCB adds to mLostIPCam. Exposure changes read back or write camera video parameters
 * through Select_mServerHandle and keep the trackbars in step with the values the camera reports.
 * The measurement settings dialog loads its check boxes from a per-product INI file when it is set
 * up. Its OK button writes them back and pushes a combined bitmask to every drawing window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
//----------------------------------

using System.Runtime.InteropServices;
using Veltetec.oTool;
using Veltetec.oComponent;


using AxKoDrawLib;

namespace Veltetec
{
    public partial class MainForm : Veltetec.oComponent.KoPaLayoutForm, IMessageFilter
    {
        #region //IPCam_ckExp_CheckedChanged
        /// <summary>
        /// The box is automatic exposure: checked selects it (isAec 0) using the current expValue.
        /// Unchecked reads the camera's parameters back and switches to manual exposure (isAec 1).
        /// </summary>
        private void IPCam_ckExp_CheckedChanged(object sender, EventArgs e)
        {
            // The sender is cast with as, so this handler expects a CheckBox sender; any other
            // sender leaves checkBox null and the Refresh call throws.
            Delay(100);
            CheckBox checkBox = sender as CheckBox;
            // Refresh repaints the box at once, so its new check state shows before the camera
            // calls below run on this thread.
            checkBox.Refresh();

            if (checkBox.Checked)
            {
                Delay(30);
                isAec = 0;
                SetVideoParamsExposure((IntPtr)Select_mServerHandle, isAec, expValue, false);

                // In automatic mode the exposure trackbar is locked, so it cannot send a new
                // exposure value.
                this.IPCam_teExp.Enabled = false;
            }
            else
            {
                // All current video parameters are refreshed from the camera before manual mode
                // is set. The backlight and exposure trackbars below then show the camera's
                // values.
                GetVideoParamsAll((IntPtr)Select_mServerHandle, ref isAec, ref expValue, ref wExpTimeMax, ref isAwb, ref wbR, ref wbG, ref wbB,
                    ref BRIGHTNESS, ref HUE, ref CONTRAST, ref SHARPNESS, ref GAMMA, ref SATURATION, ref AUTOBLC, ref BLCLEVEL, ref ANTIFOG, ref AGCLEVEL);

                // The handler is detached while Max, Min and Value are set, so that loading the
                // camera's BLCLEVEL does not raise TrackValueChaned and run
                // videoParam_TeBacklightComp_TrackValueChaned. It is attached again afterwards.
                this.teBLCLEVEL.TrackValueChaned -= new System.EventHandler(this.videoParam_TeBacklightComp_TrackValueChaned);
                // Max and Min are set before Value, so any BLCLEVEL from 0 to 255 already lies
                // inside the range when it is assigned.
                this.teBLCLEVEL.Max = 255;
                this.teBLCLEVEL.Min = 0;
                this.teBLCLEVEL.Value = BLCLEVEL;
                this.teBLCLEVEL.TrackValueChaned += new System.EventHandler(this.videoParam_TeBacklightComp_TrackValueChaned);

                Delay(30);
                isAec = 1;
                // In manual mode the exposure call receives wExpTimeMax, not expValue, with the
                // final flag set to true.
                SetVideoParamsExposure((IntPtr)Select_mServerHandle, isAec, wExpTimeMax, true);

                // The same detach, assign and reattach pattern applies here: expValue is cast to
                // int and shown without IPCam_teExp_TrackValueChaned running.
                IPCam_teExp.TrackValueChaned -= new System.EventHandler(IPCam_teExp_TrackValueChaned);   
                this.IPCam_teExp.Value = (int)expValue;
                IPCam_teExp.TrackValueChaned += new System.EventHandler(IPCam_teExp_TrackValueChaned);
               
                // The trackbar is enabled only after its value matches the camera's, so the user
                // starts from the value the camera reported.
                this.IPCam_teExp.Enabled = true;

            }
        }
        #endregion
        
        #region [MessageCB]
        /// <summary>
        /// Takes a message code in wParam and a pointer in lParam, and returns 0 in every case.
        /// Only code 1 does work: it copies an HH_CHANNEL_INFO from the pointer, and if that server
        /// IP is not yet in mLostIPCam, it adds the matching mIPCamApc entries there.
        /// </summary>
        private Int32 MessageCB(Int32 wParam, Int32 lParam)
        {
            switch (wParam)
            {
                // Code 0, and every code besides 1, does nothing.
                case 0:
                    {
                        break;
                    }
                case 1:
                    {
                        IntPtr pProChannelInfo = (IntPtr)lParam;
                        // A null pointer ends the call early with 0, before any structure is read.
                        if (pProChannelInfo == IntPtr.Zero)
                            return 0;

                        int lChannelInfoSize = Marshal.SizeOf(typeof(HHSDK.HH_CHANNEL_INFO));
                        // PtrToStructure copies the unmanaged memory into a new boxed
                        // HH_CHANNEL_INFO, which the next line unboxes.
                        object o = Marshal.PtrToStructure(pProChannelInfo, typeof(HHSDK.HH_CHANNEL_INFO));
                        HHSDK.HH_CHANNEL_INFO channelInfo = (HHSDK.HH_CHANNEL_INFO)o;

                        // Duplicate guard: if this IP is already in mLostIPCam, nothing is added,
                        // so repeated messages for one camera list it only once.
                        for (int i = 0; i < this.mLostIPCam.Count; i++)
                        {
                            if (this.mLostIPCam[i].szIp.ToString() == channelInfo.szServerIP.ToString())
                                return 0;
                        }
                        // Every mIPCamApc entry whose szIp equals the server IP is added. If two
                        // entries share an IP, both are added in one pass.
                        for (int i = 0; i < this.mIPCamApc.Count; i++)
                        {
                            if (this.mIPCamApc[i].szIp == channelInfo.szServerIP.ToString())
                            {
                                mLostIPCam.Add(mIPCamApc[i]);
                            }
                        }
                        break;
                    }
                default:
                    break;
            }
            return 0;
        }

        
        #endregion
      

        private void AddDevices(NodeProperty property)
        {
        }


        /// <summary>
        /// Rebuilds the children of each top-level node named "nodeNVS" from mIPCamApc. Each camera
        /// gets a NodeProperty in its node's Tag, and the whole tree stays disabled until the
        /// rebuild ends.
        /// </summary>
        private void treeDevices_Refresh(TreeView treeDevices)
        {
            // Disabling the tree stops the user from selecting or expanding nodes while their
            // children are cleared and added again; it is enabled again at the end.
            treeDevices.Enabled = false;
            #region //ipc
            // Only the children of "nodeNVS" nodes are cleared; other top-level nodes and their
            // children stay as they are.
            foreach (TreeNode node in treeDevices.Nodes)
            {
                if (node.Name == "nodeNVS")
                {
                    node.Nodes.Clear();
                }
            }
            for (int i = 0; i < mIPCamApc.Count; i++)
            {
                {
                    #region Add
                    // Device fields are copied from mIPCamApc[i], while the session fields are
                    // reset: hOpen is zero, the channel is 0 and the play window is -1. The user
                    // name and password are set to fixed strings, not copied.
                    NodeProperty propertyImage = new NodeProperty();
                    propertyImage.DeviceType = mIPCamApc[i].DeviceType;
                    propertyImage.bDecodeDevice = mIPCamApc[i].bDecodeDevice;
                    propertyImage.bChannel = mIPCamApc[i].bChannel;
                    propertyImage.szIp = mIPCamApc[i].szIp;
                    propertyImage.port = mIPCamApc[i].port;
                    propertyImage.hOpen = IntPtr.Zero;
                    propertyImage.dwChannelNo = 0;
                    propertyImage.dwPlayWndNo = -1;
                    propertyImage.dwDeviceID = mIPCamApc[i].dwDeviceID;
                    propertyImage.szUserName = "admin";
                    propertyImage.szUserPsw = "admin";
                    propertyImage.szDeviceName = mIPCamApc[i].szDeviceName;
                    propertyImage.DisplayUserName = mIPCamApc[i].DisplayUserName;
                    propertyImage.ScreenNo = mIPCamApc[i].ScreenNo;
                    // If several top-level nodes share the name "nodeNVS", each gets its own
                    // TreeNode but the same propertyImage. hSelf then points at the last one
                    // added.
                    foreach (TreeNode node in treeDevices.Nodes)
                    {
                        if (node.Name == "nodeNVS")
                        {
                            TreeNode tn = new TreeNode();
                            tn.Tag = propertyImage;
                            propertyImage.hSelf = tn;
                            // Example: DisplayUserName "Cam1" with ScreenNo 2 gives the text
                            // "Cam1,Screen No:2", while ScreenNo 0 shows "Cam1" alone.
                            if (propertyImage.ScreenNo == 0 )
                            {
                                tn.Text = propertyImage.DisplayUserName;
                            }
                            else
                            {
                                tn.Text = propertyImage.DisplayUserName + ",Screen No:" + propertyImage.ScreenNo;
                            }
                             
                            // A camera with an empty IP is still listed, but drawn in gray.
                            if (propertyImage.szIp == "") tn.ForeColor = Color.Gray;
                            node.Nodes.Add(tn);
                        }
                    }
                    #endregion

                }

            }
            AddwifiInfoIPCamNOonline();
            treeDevices.Enabled = true;
            #endregion


        }

        /// <summary>
        /// Clamps the zoom percent, passes it to MultipleScreen, then works out a new location and
        /// size for panel pb from the size of the video on screen ScreenNo.
        /// </summary>
        private void IPCamZoomValue(int zoomValue, int ScreenNo, Panel pb)
        {

            // Example: a value of 800 becomes 600 and a value of 2 becomes 5, so the rate used
            // below stays between 0.05 and 6.
            if (zoomValue > 600) zoomValue = 600;
            else if (zoomValue < 5) zoomValue = 5;

            this.MultipleScreen.KoAnyVideoDrawZoom(zoomValue, 600);
            Rectangle rRange = new Rectangle(pb.Location, pb.Size);
            // ScreenNo must be a valid index into videoInfo; the video's native width and height
            // are the image size for the zoom calculation.
            Size siImage = new Size(videoInfo[ScreenNo].avInfo.nVideoWidth, videoInfo[ScreenNo].avInfo.nVideoHeight);
            // The origin is taken from the panel's current rectangle before the panel is moved, so
            // the zoom works from where it stands now.
            PointF pBeignBeforeZoom = GetZoomBeforeRectOrgin(rRange);
            // The percent becomes a rate here: 250 gives 2.5.
            RectangleF rAfterReZoom = ZoomToAnyRate(pb.ClientRectangle, rRange, siImage, (zoomValue) / 100f, pBeignBeforeZoom);
            // Both coordinates go through GetMaxInt before they become the location. The size on
            // the next lines is turned into whole numbers by SizeF.ToSize, which drops any
            // fraction.
            int intX = GetMaxInt(rAfterReZoom.Location.X);
            int intY = GetMaxInt(rAfterReZoom.Location.Y);

            pb.Location = new Point(intX, intY);
            pb.Size = rAfterReZoom.Size.ToSize();

        }

        private void AddwifiInfoIPCamNOonline()
        {


        }

        #region //Imagefilters ［ImagefiltersInit］
        /// <summary>
        /// Styles the image filter window from the main form, shows it topmost and sets
        /// Is_Imagefiltersform_show. It then moves flowLayoutPanel1 into the window, sizes both,
        /// and wires the closing and mouse-enter handlers.
        /// </summary>
        public void ImagefiltersInit()
        {
            Imagefiltersform.TopMost = true;
            Imagefiltersform.Font = frame.CurFont;
            Imagefiltersform.BackColor = this.measure.BackColor;
            Imagefiltersform.ForeColor = this.ForeColor;
            Imagefiltersform.Text = this.Process_imagefilters.Text;
            this.Is_Imagefiltersform_show = Imagefiltersform.Visible = true;

            // Only the direct children already in the window are restyled here. flowLayoutPanel1
            // is added afterwards, so its back color is set on its own below.
            foreach (Control c in Imagefiltersform.Controls)
            {
                c.Font = frame.CurFont;
                c.BackColor = Imagefiltersform.BackColor;
                c.ForeColor = this.ForeColor;
            }
            
            // Adding the panel to this window's Controls takes it off its previous parent.
            this.Imagefiltersform.Controls.Add(flowLayoutPanel1);

            this.flowLayoutPanel1.BackColor = this.DocspecialEffects.BackColor = this.clipSizeAdj.BackColor = this.Imagefiltersform.BackColor;
            flowLayoutPanel1.Dock = DockStyle.None;
            this.flowLayoutPanel1.Location = new Point(3, 30);
            this.flowLayoutPanel1.Width = 190 + 2;
            this.DocspecialEffects.Height = 190;
            this.flowLayoutPanel1.Height = 310;
            // The window's height comes from the panel: 30 + 310 + 2 = 342.
            this.Imagefiltersform.Height = this.flowLayoutPanel1.Location.Y + this.flowLayoutPanel1.Height + 2;
            // Removing the handler before adding it keeps exactly one subscription, however many
            // times this setup runs.
            this.Imagefiltersform.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.Imagefiltersform_FormClosing);
            this.Imagefiltersform.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Imagefiltersform_FormClosing);

            this.flowLayoutPanel1.MouseEnter -= new System.EventHandler(this.flowLayoutPanel1_MouseEnter);
            this.flowLayoutPanel1.MouseEnter += new System.EventHandler(this.flowLayoutPanel1_MouseEnter);
        }

        private void flowLayoutPanel1_MouseEnter(object sender, EventArgs e)
        {
            // The panel is focused only while the window exists and is not disposed.
            if (Imagefiltersform != null)
                if (!Imagefiltersform.IsDisposed)
                {
                    flowLayoutPanel1.Focus();
                }

        }



        /// <summary>
        /// Closing is cancelled and the window is hidden instead. The same instance stays alive for
        /// ImagefiltersInit to show again, and Is_Imagefiltersform_show stays in step with its
        /// visibility.
        /// </summary>
        void Imagefiltersform_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Is_Imagefiltersform_show = Imagefiltersform.Visible = false;
            Imagefiltersform.CloseButtonStatus = ButtonStatus.Normal;
            e.Cancel = true;
        }
        #endregion
         
        #region//m_measureSettingForm [m_measureSettingFormInit]
        /// <summary>
        /// Styles the measurement settings dialog and loads its localized texts. It then restores
        /// the four display check boxes from the product INI file and wires OK and Cancel, which
        /// m_meaureSettingform_btOK_Click and m_meaureSettingform_btCancel_Click handle.
        /// </summary>
        public void m_measureSettingFormInit()
        {
            m_meaureSettingform.Font = frame.CurFont;
            m_meaureSettingform.BackColor = this.measure.BackColor;
            m_meaureSettingform.ForeColor = this.ForeColor;
            // This title is replaced a few lines below by the localized title read with
            // oReadLangFromIni.
            m_meaureSettingform.Text = process_eraser.Text;

            foreach (Control c in m_meaureSettingform.Controls)
            {
                c.Font = frame.CurFont;
                c.BackColor = m_meaureSettingform.BackColor;
                c.ForeColor = this.ForeColor;
            }
            
            m_meaureSettingform.Text = oLang.oReadLangFromIni("m_measureSettingForm", "Text_m_measureSettingForm");
            m_meaureSettingform.CalcStyle_ShowDate.Text = oLang.oReadLangFromIni("m_measureSettingForm", "Text_CalcStyle_ShowDate");
            m_meaureSettingform.CalcStyle_ShowLegWire.Text = oLang.oReadLangFromIni("m_measureSettingForm", "Text_CalcStyle_ShowLegWire");
            m_meaureSettingform.CalcStyle_ShowName.Text = oLang.oReadLangFromIni("m_measureSettingForm", "Text_CalcStyle_ShowName");
            m_meaureSettingform.CalcStyle_ShowUnit.Text = oLang.oReadLangFromIni("m_measureSettingForm", "Text_CalcStyle_ShowUnit");
            m_meaureSettingform.btOK.Text = oLang.oReadLangFromIni("m_measureSettingForm", "Text_btOK");
            m_meaureSettingform.btCancel.Text = oLang.oReadLangFromIni("m_measureSettingForm", "Text_btCancel");

           

            // Settings live in section "m_meaureSettingform" of
            // SettingIniFilePath\setting\app\<AppProductName>.ini. An empty CaclStyle_value (key
            // spelled as written) checks all four boxes.
            string value = oLang.oReadStringFromIni("m_meaureSettingform", "CaclStyle_value", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (value == "")
            {
                m_meaureSettingform.CalcStyle_ShowDate.Checked = m_meaureSettingform.CalcStyle_ShowLegWire.Checked = m_meaureSettingform.CalcStyle_ShowName.Checked = m_meaureSettingform.CalcStyle_ShowUnit.Checked = true;
            }
            else
            {
                try
                {
                    // The parsed number itself is not used further. If CaclStyle_value is not a
                    // valid int, the exception jumps to the catch, which checks all four boxes;
                    // otherwise each box comes from its own key.
                    int intValue = int.Parse(value);
                    string strShowDate = oLang.oReadStringFromIni("m_meaureSettingform", "CalcStyle_ShowDate", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                    // The comparison ignores case, so the "True" that bool.ToString writes
                    // matches. Any other text, including an empty or missing value, leaves the box
                    // unchecked.
                    if (strShowDate.ToLower() == "true")
                        m_meaureSettingform.CalcStyle_ShowDate.Checked =true ;
                        else m_meaureSettingform.CalcStyle_ShowDate.Checked =false ;
                        string strShowLegWire = oLang.oReadStringFromIni("m_meaureSettingform", "CalcStyle_ShowLegWire", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                    if (strShowLegWire.ToLower() == "true") m_meaureSettingform.CalcStyle_ShowLegWire.Checked =true;
                    else m_meaureSettingform.CalcStyle_ShowLegWire.Checked =false;
                    string strShowName = oLang.oReadStringFromIni("m_meaureSettingform", "CalcStyle_ShowName", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                    if (strShowName.ToLower() == "true") m_meaureSettingform.CalcStyle_ShowName.Checked =true;
                    else m_meaureSettingform.CalcStyle_ShowName.Checked =false;
                    string strShowUnit = oLang.oReadStringFromIni("m_meaureSettingform", "CalcStyle_ShowUnit", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                    if (strShowUnit.ToLower() == "true") m_meaureSettingform.CalcStyle_ShowUnit.Checked =true;
                    else m_meaureSettingform.CalcStyle_ShowUnit.Checked =false;

                }
                catch (Exception )
                {
                    m_meaureSettingform.CalcStyle_ShowDate.Checked = m_meaureSettingform.CalcStyle_ShowLegWire.Checked = m_meaureSettingform.CalcStyle_ShowName.Checked = m_meaureSettingform.CalcStyle_ShowUnit.Checked = true;
                }
            } 

			// The detach before attach keeps one Click handler per button when this setup runs
			// again.
			m_meaureSettingform.btOK.Click-=new EventHandler(this.m_meaureSettingform_btOK_Click);
            m_meaureSettingform.btOK.Click+=new EventHandler(this.m_meaureSettingform_btOK_Click);

			m_meaureSettingform.btCancel.Click-=new EventHandler(this.m_meaureSettingform_btCancel_Click);
            m_meaureSettingform.btCancel.Click+=new EventHandler(this.m_meaureSettingform_btCancel_Click);
            
        }

        //btCancel
        public void m_meaureSettingform_btCancel_Click(object sender, EventArgs e)
        {
            // Closes the dialog only if it still exists and is not disposed; nothing is saved.
            if(m_meaureSettingform!=null)
                if (!m_meaureSettingform.IsDisposed)m_meaureSettingform.Close();
        }

        /// <summary>
        /// Builds a bitmask from the boxes (unit 1, date 2, name 4, leg wire 8) and saves each box
        /// and the mask to the INI file. It then applies the mask with KoSetParam(84, 0, mask) and
        /// KoUpdateAllCalc to the selected camera window, every window in wnds.KoWindows and
        /// MultipleScreen.
        /// </summary>
        public void m_meaureSettingform_btOK_Click(object sender, EventArgs e)
        {
            int intValue = 0;

            // Example: date and unit checked give 2 + 1 = 3, and all four give 15.
            if (m_meaureSettingform.CalcStyle_ShowDate.Checked) intValue += 2;
            if (m_meaureSettingform.CalcStyle_ShowName.Checked) intValue += 4;
            if (m_meaureSettingform.CalcStyle_ShowUnit.Checked) intValue += 1;
            if (m_meaureSettingform.CalcStyle_ShowLegWire.Checked) intValue += 8;
            // Each box is stored as "True" or "False" from bool.ToString, which
            // m_measureSettingFormInit reads back case-insensitively.
            oLang.WritePrivateProfileString("m_meaureSettingform", "CalcStyle_ShowDate", m_meaureSettingform.CalcStyle_ShowDate.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            oLang.WritePrivateProfileString("m_meaureSettingform", "CalcStyle_ShowName", m_meaureSettingform.CalcStyle_ShowName.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            oLang.WritePrivateProfileString("m_meaureSettingform", "CalcStyle_ShowUnit", m_meaureSettingform.CalcStyle_ShowUnit.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            oLang.WritePrivateProfileString("m_meaureSettingform", "CalcStyle_ShowLegWire", m_meaureSettingform.CalcStyle_ShowLegWire.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            oLang.WritePrivateProfileString("m_meaureSettingform", "CaclStyle_value", intValue.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");

            // With no selected camera, or one without a KoWnd, that window is skipped and the
            // other windows are still updated.
            if (frame.SelectedCam != null)
            {
            
                if (frame.SelectedCam.KoWnd != null) 
                {
                    frame.SelectedCam.KoWnd.KoSetParam(84, 0, intValue);
                    frame.SelectedCam.KoWnd.KoUpdateAllCalc();
                }
            }

            foreach (AxKoDrawLib.AxKoDraw wnd in wnds.KoWindows)
            {
                wnd.KoSetParam(84, 0, intValue);
                wnd.KoUpdateAllCalc();
            }
            this.MultipleScreen.KoSetParam(84, 0, intValue);
            this.MultipleScreen.KoUpdateAllCalc();
            // The dialog closes only after the settings are saved and applied.
            if (m_meaureSettingform != null)
                if (!m_meaureSettingform.IsDisposed) m_meaureSettingform.Close();
            
        }


        #endregion

	}

          	
}
