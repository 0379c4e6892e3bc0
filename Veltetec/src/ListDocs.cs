/*
 * Holds the capture devices found by oDshowEx.EnumVideos, binds them to the frame's cbUvcEnum
 * combo box, and repoints the frame's open and selected cameras at the new CamUi objects. Refresh
 * clears the list, creates a CamUi for each device index, disposes unsupported ones and rebinds
 * the box. It then matches old objects against new ones with IsDevice on the CamUi objects
 * themselves. The other members are list operations over the private list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Veltetec
{
    public class ListDocs : IDisposable, IEnumerable
    {
        private FrameClass frame;
        private List<CamUi> cams;

        public ListDocs(FrameClass frame)
        {
            this.frame = frame;
            cams = new List<CamUi>();
        }

        bool disposed = false;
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


        public int Refresh()
        {
            return EnumVideoDevice(frame);
        }


        /// <summary>
        /// Returns -1 without touching the list when the combo box is missing, and otherwise
        /// returns frame.listCams.Count.
        /// </summary>
        private int EnumVideoDevice(FrameClass frame)
        {
            ComboBox cb = frame.camUiCtl.cbUvcEnum;
            if (cb == null) return -1;

            CamUi cu = null;
            Clear();

            int camCnt = oDshowEx.EnumVideos();

            for(int i=0; i < camCnt; i++)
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

            cb.DataSource = cams;
            cb.DisplayMember = "SpecifiedName";
            // Old open cameras are compared directly with the new objects through IsDevice(CamUi),
            // so no names are captured before Clear. Each match replaces the entry in openCams,
            // and the last match wins.
            for (int i = 0; i < frame.openCams.Count; i++)
            {
                foreach (CamUi cb_ in cams)
                {
                    if (cb_.IsDevice(frame.openCams[i]))
                    {
                        frame.openCams.Replace(frame.openCams[i], cb_);
                    }
                }
            }

            // Only this list is searched for a device matching frame.SelectedCam. A match becomes
            // the box selection and the new SelectedCam, with no change to its parent window or
            // preview.
            foreach (CamUi cb_ in cams)
            {
                if (cb_.IsDevice(frame.SelectedCam))
                {
                    cb.SelectedItem = frame.SelectedCam = cb_;
                }
            }

            return frame.listCams.Count;
        }
        
        public void Add(CamUi value)
        {
            cams.Add(value);
        }

        /// <summary>
        /// The DataSource is unset first because a bound combo box's Items cannot be cleared.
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
        /// Matches by device through IsDevice, not by reference.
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
        /// A null oldValue appends newValue, and an unknown oldValue changes nothing. Exceptions
        /// are shown in a message box instead of being thrown.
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
        /// Out-of-range reads return null; writes still throw.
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
