/*
 * Keeps the capture devices found by oDshowEx.EnumVideos in a private list, binds that list to the
 * frame's cbUvcEnum combo box, and keeps the frame's open and selected cameras pointing at the
 * newly created CamUi objects. Refresh and WifiCammearRefresh both rebuild the list in the same
 * way. They record the display names of the selected and open cameras, clear the list, create a
 * CamUi for each device index and drop unsupported ones, then rebind the box and reselect by name.
 * Refresh also reads an eight-character code from each camera through Pan and Tilt reads, and
 * renames the camera when that code matches an entry of an SnList table. The remaining members are
 * list operations over the same private list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;


namespace Veltetec
{
    public class ListCams : IDisposable, IEnumerable
    {
        /// <summary>
        /// The frame supplies the combo box, open cameras, selected camera and listCams that
        /// enumeration reads and updates, so it must have camUiCtl set before Refresh,
        /// WifiCammearRefresh or Clear run.
        /// </summary>
        private FrameClass frame;
        /// <summary>
        /// Handed to the combo box as its DataSource, so the box shows these same CamUi objects
        /// rather than copies of their names.
        /// </summary>
        private List<CamUi> cams;

        public ListCams(FrameClass frame)
        {
            this.frame = frame;
            cams = new List<CamUi>();
        }

        bool disposed = false;
        /// <summary>
        /// The interface Dispose only suppresses finalization while disposed is still false; it
        /// does not dispose any listed camera.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (!disposed)
            {
                GC.SuppressFinalize(this);
            }
        }
        void Dispose()
        {
            disposed = true;
        }

        /// <summary>
        /// Rebuilds the list without reading any serial code. Returns the frame's listCams count,
        /// or -1 when the combo box is missing.
        /// </summary>
        public int WifiCammearRefresh()
        {
            return WifiCammearEnumVideoDevice(frame);
        }

        private int WifiCammearEnumVideoDevice(FrameClass frame)
        {
            ComboBox cb = frame.camUiCtl.cbUvcEnum;
            // Checked before Clear, because Clear dereferences the same combo box.
            if (cb == null) return -1;

            CamUi cu = null;

            Clear();
            List<string> names = new List<string>(128);
            // The selected camera's name is captured now so that the same device can be found
            // again among the recreated CamUi objects. It stays empty when nothing is selected.
            string cam = "";
            if (frame.SelectedCam != null)
            {
                cam = frame.SelectedCam.DisplayName;
            }

            // Names are captured in openCams order, so names[i] later pairs with openCams[i].
            foreach (CamUi cb_ in frame.openCams)
            {
                names.Add(cb_.DisplayName);
            }

            // EnumVideos returns the device count. Each index from 0 to camCnt-1 becomes a new
            // CamUi, and one whose driver is not supported is disposed at once instead of being
            // listed.
            int camCnt = oDshowEx.EnumVideos();

            for (int i = 0; i < camCnt; i++)
            {
                cu = new CamUi(i);
                if (cu.IsDriverSupported)
                {
                    cams.Add(cu);
                }
                else
                {
                    cu.Dispose();
                    cu = null;
                }
            }

            // Binding after the list is filled makes the box show each camera's SpecifiedName.
            cb.DataSource = cams;
            cb.DisplayMember = "SpecifiedName";
            // Each open camera entry is swapped for the new CamUi of the same device, so the open
            // screens stop referring to the old objects. If several new cameras match one name,
            // each Replace overwrites the previous one, so the last match is the one left in
            // openCams[i].
            for (int i = 0; i < frame.openCams.Count; i++)
            {
                foreach (CamUi cb_ in cams)
                {
                    if (cb_.IsDevice(names[i]))
                    {
                        frame.openCams.Replace(frame.openCams[i], cb_);
                    }
                }
            }

            names.Clear();
            // Reselection walks frame.listCams and matches on the name captured before Clear. A
            // match gets the first selected screen as its parent window and becomes both the box
            // selection and frame.SelectedCam.
            foreach (CamUi cb_ in frame.listCams)
            {
                if (cb_.IsDevice(cam))
                {
                    cb_.ParentWindow = this.frame.openCams.SelectedScreens[0];
                    cb.SelectedItem = frame.SelectedCam = cb_;

                    // A device matching "wireless" and "cam" also has the box's SelectedText set.
                    if (cb_.IsDevice("wireless", "cam"))
                    {
                        cb.SelectedText = "WiFiCamera";
                    }
                }
            }

            return frame.listCams.Count;
        }


        /// <summary>
        /// Full rebuild that includes the serial lookup, with the same return values as
        /// WifiCammearRefresh.
        /// </summary>
        public int Refresh()
        {
            return EnumVideoDevice(frame);
        }

        // for Delay time
        public static bool Delay(int delayTime)
        {
            // Busy-waits until delayTime milliseconds have passed since the call, pumping the
            // message loop with DoEvents on each pass so the window keeps responding. Other event
            // handlers can therefore run during the wait. The do-while makes at least one pass
            // even for a zero or negative delay, and the result is always true. For example,
            // Delay(300) returns once 300 ms or more have elapsed.
            DateTime current = DateTime.Now;
            int msPast;

            do
            {
                msPast = (int)(DateTime.Now - current).TotalMilliseconds;
                System.Windows.Forms.Application.DoEvents();
            }
            while (msPast < delayTime);
            return true;
        }

        /// <summary>
        /// Builds an eight-character code from Pan and Tilt values read back from the camera. A
        /// null camera yields an empty string.
        /// </summary>
        private string G3_Get_SN(CamUi cam)
        {
            if (cam == null) return "";

            // The camera is opened here for the read, and closed again at the end unless it was
            // already open.
            bool wasOpen = cam.OpenStatus == OpenStatus.Open;
            cam.OpenStatus = OpenStatus.Open;
            // Waits 300 ms through Delay after opening, so UI events are processed before Aperture
            // is first written.
            Delay(300);
            string sn = "";

            // The first four characters come from the Pan and Tilt reads after Aperture is set to
            // 160, and the last four come from the reads after it is set to 170.
            cam.Aperture.Val = 160;
            int t1 = 0;
            int t2 = 0;

            int l = 0;
            // Polls Pan until it reads nonzero, giving up after 1001 reads (l reaches 1001). A
            // value still zero then adds two '\0' characters to the code; the Tilt loop below
            // works the same way.
            do
            {
                t1 = cam.Pan.Val;
                l++;
                if (l > 1000)
                {
                    break;
                }
            } while (t1 == 0);

            int l1 = 0;
            do
            {
                t2 = cam.Tilt.Val;
                l1++;
                if (l1 > 1000)
                {
                    break;
                }
            } while (t2 == 0);

            // Each value adds two characters, high byte first. For example, t1 = 0x1234 adds
            // (char)0x12 then (char)0x34. Bits above the low 16 are dropped by the masks.
            sn = sn + (char)(t1 >> 8 & 0xFF) + (char)(t1 & 0xFF) + (char)(t2 >> 8 & 0xFF) + (char)(t2 & 0xFF);

            cam.Aperture.Val = 170;

            l = 0;
            do
            {
                t1 = cam.Pan.Val;
                l++;
                if (l > 1000)
                {
                    break;
                }
            } while (t1 == 0);

            l1 = 0;
            do
            {
                t2 = cam.Tilt.Val;
                l1++;
                if (l1 > 1000)
                {
                    break;
                }
            } while (t2 == 0);

            sn = sn + (char)(t1 >> 8 & 0xFF) + (char)(t1 & 0xFF) + (char)(t2 >> 8 & 0xFF) + (char)(t2 & 0xFF);

            if (!wasOpen) cam.OpenStatus = OpenStatus.Close;
            return sn;
        }

        /// <summary>
        /// Same flow as WifiCammearEnumVideoDevice, plus a serial lookup for each supported camera
        /// and a switch to preview for the reselected one.
        /// </summary>
        private int EnumVideoDevice(FrameClass frame)
        {
            ComboBox cb = frame.camUiCtl.cbUvcEnum;
            if (cb == null) return -1;

            CamUi cu = null;

            Clear();
            List<string> names = new List<string>(128);
            string cam = "";
            if (frame.SelectedCam != null)
            {
                cam = frame.SelectedCam.DisplayName;
            }

            foreach (CamUi cb_ in frame.openCams)
            {
                names.Add(cb_.DisplayName);
            }

            int camCnt = oDshowEx.EnumVideos();

            for (int i = 0; i < camCnt; i++)
            {
                cu = new CamUi(i);
                if (cu.IsDriverSupported)
                {
                    // Devices matching "wireless" and "cam", or matching IsDevice_DM210 with
                    // "0603", skip the serial read and keep the SpecifiedName they were created
                    // with.
                    if (cu.IsDevice("wireless", "cam") || cu.IsDevice_DM210("0603"))
                    {
                        
                    }
                    else
                    {
                        string sn = G3_Get_SN(cu);

                        SnList[] SnLists = new SnList[] {};

                        // SN 체크해서 각 제품 construct..
                        if (Application.ProductName == "KoPa Capture")
                            SnLists = SnList.KoPaCaptureSnList; // KoPa Capture
                        else if (Application.ProductName == "Pixit Pro")
                            SnLists = SnList.PixitSnList; // Pixit Pro
                        else
                            SnLists = SnList.MicroCaptureSnList; // Micro Capture

                        // The table is chosen by Application.ProductName, and any name other than
                        // the first two falls through to the last table. Entries are matched as
                        // substrings of sn with no break, so when several codes occur the last
                        // matching entry sets SpecifiedName and SN. With no match, both stay as
                        // created.
                        foreach (SnList s in SnLists)
                        {
                            if (sn.Contains(s.SN))
                            {
                                cu.SpecifiedName = s.Name;
                                cu.SN = s.SN;
                            }
                        }
                    }

                    // Supported cameras are listed whether or not a code matched.
                    cams.Add(cu);
                }
                else
                {
                    cu.Dispose();
                    cu = null;
                }
            }

            cb.DataSource = cams;
            cb.DisplayMember = "SpecifiedName";
            // As in the other variant, each open camera is swapped for the new object whose device
            // matches the name captured before Clear.
            for (int i = 0; i < frame.openCams.Count; i++)
            {
                foreach (CamUi cb_ in cams)
                {
                    if (cb_.IsDevice(names[i]))
                    {
                        frame.openCams.Replace(frame.openCams[i], cb_);
                    }
                }
            }

            names.Clear();
            foreach (CamUi cb_ in frame.listCams)
            {
                if (cb_.IsDevice(cam))
                {
                    cb_.ParentWindow = this.frame.openCams.SelectedScreens[0];
                    cb.SelectedItem = frame.SelectedCam = cb_;

                    // Unlike WifiCammearEnumVideoDevice, the reselected camera is also put into
                    // preview here.
                    cb_.VideoStatus = VideoStatus.Previewing;
                }
            }

            return frame.listCams.Count;
        }

        /// <summary>
        /// Pairs a serial code with the display name given to a matching camera. The three static
        /// tables list the same codes in the same order; PixitSnList gives them a different name
        /// from the other two.
        /// </summary>
        public class SnList
        {
            public static SnList[] KoPaCaptureSnList = 
            {
                new SnList("XW10700", "USB Camera"),
                new SnList("XW10800", "USB Camera"),
                new SnList("XW12000", "USB Camera"),
                new SnList("XW12040", "USB Camera"),
                new SnList("XW12070", "USB Camera"),
                new SnList("XW12071", "USB Camera"),
                new SnList("XW13000", "USB Camera"),
                new SnList("XW13100", "USB Camera"),
                new SnList("XW13040", "USB Camera"),
                new SnList("XW13140", "USB Camera"),
                new SnList("XW13101", "USB Camera"),
                new SnList("XW12100", "USB Camera"),
                new SnList("XW26000", "USB Camera"),
                new SnList("XW26040", "USB Camera"),
                new SnList("XW26041", "USB Camera"),
                new SnList("XW32000", "USB Camera"),
                new SnList("XW32040", "USB Camera"),
                new SnList("XW33000", "USB Camera"),
                new SnList("XW41000", "USB Camera"),
                new SnList("XW59000", "USB Camera"),
                new SnList("XW42000", "USB Camera"),
                new SnList("XW33040", "USB Camera"),
                new SnList("XW41040", "USB Camera"),
                new SnList("XW59040", "USB Camera"),
                new SnList("XW42040", "USB Camera"),
                new SnList("XW41100", "USB Camera"),
                new SnList("XW41140", "USB Camera"),
                new SnList("XW42100", "USB Camera"),
                new SnList("XW42140", "USB Camera"),
                new SnList("XW36000", "USB Camera"),
                new SnList("XW36040", "USB Camera")
            };
            public static SnList[] MicroCaptureSnList =
            {
                new SnList("XW10700", "USB Camera"),
                new SnList("XW10800", "USB Camera"),
                new SnList("XW12000", "USB Camera"),
                new SnList("XW12040", "USB Camera"),
                new SnList("XW12070", "USB Camera"),
                new SnList("XW12071", "USB Camera"),
                new SnList("XW13000", "USB Camera"),
                new SnList("XW13100", "USB Camera"),
                new SnList("XW13040", "USB Camera"),
                new SnList("XW13140", "USB Camera"),
                new SnList("XW13101", "USB Camera"),
                new SnList("XW12100", "USB Camera"),
                new SnList("XW26000", "USB Camera"),
                new SnList("XW26040", "USB Camera"),
                new SnList("XW26041", "USB Camera"),
                new SnList("XW32000", "USB Camera"),
                new SnList("XW32040", "USB Camera"),
                new SnList("XW33000", "USB Camera"),
                new SnList("XW41000", "USB Camera"),
                new SnList("XW59000", "USB Camera"),
                new SnList("XW42000", "USB Camera"),
                new SnList("XW33040", "USB Camera"),
                new SnList("XW41040", "USB Camera"),
                new SnList("XW59040", "USB Camera"),
                new SnList("XW42040", "USB Camera"),
                new SnList("XW41100", "USB Camera"),
                new SnList("XW41140", "USB Camera"),
                new SnList("XW42100", "USB Camera"),
                new SnList("XW42140", "USB Camera"),
                new SnList("XW36000", "USB Camera"),
                new SnList("XW36040", "USB Camera")
            };
            public static SnList[] PixitSnList =
            {
                new SnList("XW10700", "Sytera Camera"),
                new SnList("XW10800", "Sytera Camera"),
                new SnList("XW12000", "Sytera Camera"),
                new SnList("XW12040", "Sytera Camera"),
                new SnList("XW12070", "Sytera Camera"),
                new SnList("XW12071", "Sytera Camera"),
                new SnList("XW13000", "Sytera Camera"),
                new SnList("XW13100", "Sytera Camera"),
                new SnList("XW13040", "Sytera Camera"),
                new SnList("XW13140", "Sytera Camera"),
                new SnList("XW13101", "Sytera Camera"),
                new SnList("XW12100", "Sytera Camera"),
                new SnList("XW26000", "Sytera Camera"),
                new SnList("XW26040", "Sytera Camera"),
                new SnList("XW26041", "Sytera Camera"),
                new SnList("XW32000", "Sytera Camera"),
                new SnList("XW32040", "Sytera Camera"),
                new SnList("XW33000", "Sytera Camera"),
                new SnList("XW41000", "Sytera Camera"),
                new SnList("XW59000", "Sytera Camera"),
                new SnList("XW42000", "Sytera Camera"),
                new SnList("XW33040", "Sytera Camera"),
                new SnList("XW41040", "Sytera Camera"),
                new SnList("XW59040", "Sytera Camera"),
                new SnList("XW42040", "Sytera Camera"),
                new SnList("XW41100", "Sytera Camera"),
                new SnList("XW41140", "Sytera Camera"),
                new SnList("XW42100", "Sytera Camera"),
                new SnList("XW42140", "Sytera Camera"),
                new SnList("XW36000", "Sytera Camera"),
                new SnList("XW36040", "Sytera Camera")
            };
            string sn = string.Empty;
            string name = string.Empty;
            public SnList(string sn, string name)
            {
                this.sn = sn;
                this.name = name;
            }
            public string Name
            {
                get { return name; }
                set { name = value; }
            }
            public string SN
            {
                get { return sn; }
                set { sn = value; }
            }
        }

        public void Add(CamUi value)
        {
            cams.Add(value);
        }

        /// <summary>
        /// The DataSource is unset first because a combo box's Items cannot be cleared while it is
        /// bound. The list is emptied afterwards.
        /// </summary>
        public void Clear()
        {
            frame.camUiCtl.cbUvcEnum.DataSource = null;
            frame.camUiCtl.cbUvcEnum.Items.Clear();
            cams.Clear();
            foreach (CamUi camUi in cams)
            {
                camUi.Dispose();
            }
        }

        /// <summary>
        /// Matches by device through IsDevice rather than by reference, so a fresh CamUi for a
        /// device already in the list counts as contained. IndexOf and Remove use List equality
        /// instead.
        /// </summary>
        public bool Contains(CamUi value)
        {
            foreach (CamUi camUi in cams)
            {
                if (value.IsDevice(camUi)) return true;
            }
            return false;
        }

        public int IndexOf(CamUi value)
        {
            return cams.IndexOf(value);
        }

        public void Insert(int index, CamUi value)
        {
            cams.Insert(index, value);
        }

        /// <summary>
        /// A null oldValue appends newValue, and an oldValue that is not in the list leaves it
        /// unchanged. Any exception is shown in a message box instead of being thrown.
        /// </summary>
        public void Replace(CamUi oldValue, CamUi newValue)
        {
            try
            {
                if (oldValue == null)
                {
                    cams.Add(newValue);
                }
                else
                {
                    int index = cams.IndexOf(oldValue);
                    if (index > -1)
                    {
                        cams.RemoveAt(index);
                        cams.Insert(index, newValue);
                    }
                }
            }
            catch
            {
                MessageBox.Show("Error: Invalid object.");
            }
        }

        public void Remove(CamUi value)
        {
            cams.Remove(value);
        }

        public void RemoveAt(int index)
        {
            cams.RemoveAt(index);
        }

        /// <summary>
        /// Reading an index out of range yields null instead of throwing; writing to one still
        /// throws.
        /// </summary>
        public CamUi this[int index]
        {
            get
            {
                try
                {
                    return cams[index];
                }
                catch (ArgumentOutOfRangeException)
                {
                    return null;
                }
            }
            set { cams[index] = value; }
        }

        public int Count { get { return cams.Count; } }

        public IEnumerator GetEnumerator()
        {
            return cams.GetEnumerator();
        }

    }
}
