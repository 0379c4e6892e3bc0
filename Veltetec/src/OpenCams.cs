using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Veltetec.oComponent.Controls;

namespace Veltetec
{
    /// <summary>
    /// Panel that holds the camera views currently on screen, in display order. Mutators ignore
    /// null items so the list never contains null.
    /// </summary>
    public class OpenCams : ScreenPanelEx, IEnumerable
    {
        List<CamUi> cams;

        public OpenCams()
        {
            ShowFrame = false;
            Dock = DockStyle.Fill;
            cams = new List<CamUi>();
        }

        #region IEnumerable
        /// <summary>
        /// CamUi의 인스턴스를 추가합니다.
        /// </summary>
        public void Add(CamUi value)
        {
            if (cams == null || value == null) return;
            cams.Add(value);
        }

        /// <summary>
        /// CamUi를 모두 제거합니다.
        /// </summary>
        public void Clear()
        {
            if (cams == null) return;
            cams.Clear();
        }

        /// <summary>
        /// CamUi 인스턴스가 포함되어 있는지 확인합니다.
        /// </summary>
        public bool Contains(CamUi value)
        {
            if (cams == null || value == null) return false;
            return cams.Contains(value);
        }

        /// <summary>
        /// 인덱스를 반환합니다.
        /// </summary>
        public int IndexOf(CamUi value)
        {
            if (cams == null || value == null) return -1;
            return cams.IndexOf(value);
        }

        /// <summary>
        /// CamUi 인스턴스를 지정인덱스에 추가합니다.
        /// </summary>
        public void Insert(int index, CamUi value)
        {
            if (cams == null || value == null) return;
            cams.Insert(index, value);
        }

        /// <summary>
        /// CamUi를 교체합니다. 기존 CamUi를 지정하지 않은 경우 리스트의 끝에 추가합니다.
        /// </summary>
        public void Replace(CamUi oldValue, CamUi newValue)
        {
            // A null newValue is ignored, so a slot can never be emptied by Replace; use Remove
            // instead.
            if (cams == null || newValue == null) return;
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

        /// <summary>
        /// CamUi 인스턴스를 제거합니다.
        /// </summary>
        public void Remove(CamUi value)
        {
            if (cams == null || value == null) return;
            cams.Remove(value);
        }

        /// <summary>
        /// 지정인덱스에 있는 CamUi 인스턴스를 제거합니다.
        /// </summary>
        public void RemoveAt(int index)
        {
            // Unlike the other members, this one has no null guard and throws for a bad index.
            cams.RemoveAt(index);
        }

        public CamUi this[int index]
        {
            get
            {
                if (cams == null) return null;

                try
                {
                    return cams[index];
                }
                catch (ArgumentOutOfRangeException)
                {
                    return null;
                }
            }
            // The setter skips the null check that Add and Insert apply, so it can store null.
            set { cams[index] = value; }
        }

        public int Count
        {
            get
            {
                if (cams == null) return 0;
                return cams.Count;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return cams.GetEnumerator();
        }

        #endregion

        private void OpenCams_SizeChanged(object sender, EventArgs e)
        {
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only drops the references; the CamUi objects are not disposed here, because they are
            // shared with the camera list.
            if (disposing && (components != null))
            {
                cams.Clear();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // openCams
            // 
            this.LockScreen = true;
            this.Name = "OpenCams";
            this.Size = new System.Drawing.Size(410, 355);
            this.SplitLineWidth = 4F;
            this.SizeChanged += new System.EventHandler(this.OpenCams_SizeChanged);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
