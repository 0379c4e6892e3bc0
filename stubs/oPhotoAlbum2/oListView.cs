// Stand-in for oPhotoAlbum2.oListView (oPhotoAlbum2.dll, the vendor's file list library that is not
// available): fills the document page's ListView with the files of the save folders, answers the
// selection and navigation questions, copies/cuts/pastes/deletes/renames/opens the files, and tells
// the window set by SetReceiveMsgWnd (message 24577, "reload file list" in MainForm.WndProc) when a
// listed folder changes. Only the members the program calls.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace oPhotoAlbum2
{
    public class oListView : IDisposable
    {
        /// <summary>MainForm.WndProc: "Reload file list event".</summary>
        private const int WM_RELOAD_FILE_LIST = 24577;

        internal static readonly string[] PhotoExts = { ".jpg", ".jpeg", ".bmp", ".png", ".tif", ".tiff" };
        internal static readonly string[] PdfExts = { ".pdf" };
        internal static readonly string[] VideoExts = { ".avi", ".mkv", ".mp4", ".wmv" };
        internal static readonly string[] OcrExts = { ".rtf", ".txt" };

        private readonly ListView lv;
        private readonly List<string> folders = new List<string>();
        private string[] exts = AllExts();
        private readonly List<FileSystemWatcher> watchers = new List<FileSystemWatcher>();
        private IntPtr hReceiveWnd = IntPtr.Zero;
        private System.Threading.Timer notifyTimer;
        private readonly object notifyLock = new object();
        private bool disposed;
        private bool renaming;
        private bool labelEditBefore;

        public oListView(ListView listView)
        {
            lv = listView;
            if (lv.LargeImageList == null)
            {
                lv.LargeImageList = new ImageList { ImageSize = new Size(96, 72), ColorDepth = ColorDepth.Depth32Bit };
            }
            // The program shrinks SmallImageList.ImageSize in details view, so it must exist.
            if (lv.SmallImageList == null)
            {
                lv.SmallImageList = new ImageList { ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit };
            }
            if (lv.Columns.Count == 0)
            {
                lv.Columns.Add("Name", 220);
                lv.Columns.Add("Type", 60);
                lv.Columns.Add("Modified", 140);
                lv.Columns.Add("Size", 90, HorizontalAlignment.Right);
                lv.Columns.Add("Resolution", 90);
            }
            lv.AfterLabelEdit += lv_AfterLabelEdit;
        }

        #region Filling the list

        /// <summary>Lists the files of all known types in the given folders; the list is watched
        /// and hWnd is told (message 24577) when one of them changes.</summary>
        public void AddItems2ListView(IntPtr hWnd, string[] paths)
        {
            if (hWnd != IntPtr.Zero)
            {
                hReceiveWnd = hWnd;
            }
            SetFolders(paths, AllExts(), true);
        }

        /// <summary>Lists the files of one type ("Photo", "PDF", "Video", "OCR") in one folder.</summary>
        public void AddItems2ListViewType(IntPtr hWnd, string type, bool bWatch, string path)
        {
            if (hWnd != IntPtr.Zero)
            {
                hReceiveWnd = hWnd;
            }
            SetFolders(new[] { path }, ExtsOfType(type), bWatch);
        }

        /// <summary>Loads the thumbnails of the listed files that have none yet; with bReloadAll
        /// every thumbnail is made again.</summary>
        public void LoadDocs2ListView(bool bReloadAll)
        {
            Ui(() =>
            {
                foreach (ListViewItem item in lv.Items)
                {
                    string path = (string)item.Tag;
                    if (bReloadAll || !lv.LargeImageList.Images.ContainsKey(path))
                    {
                        SetThumbnail(path, IntPtr.Zero);
                    }
                }
            });
        }

        /// <summary>Adds one new (or rewritten) file to the list when it belongs to the listed
        /// folders and types. hBitmap, when not zero, is used as its thumbnail.</summary>
        public void LoadDoc2ListView(string filePath, IntPtr hBitmap)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }
            Ui(() =>
            {
                if (!File.Exists(IoPath(filePath)) || !IsListable(filePath))
                {
                    return;
                }
                string path = ListPath(filePath);
                ListViewItem item = FindItem(path);
                if (item == null)
                {
                    item = NewItem(path);
                    int at = 0;
                    while (at < lv.Items.Count && CompareItems(path, (string)lv.Items[at].Tag) > 0)
                    {
                        at++;
                    }
                    lv.Items.Insert(at, item);
                }
                else
                {
                    UpdateDetails(item);
                }
                SetThumbnail(path, hBitmap);
                item.EnsureVisible();
            });
        }

        /// <summary>A file was rewritten: its thumbnail and details are made again and the
        /// window is told that its folder changed.</summary>
        public void WhenFileBeChangedInFolder(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }
            Ui(() =>
            {
                ListViewItem item = FindItem(filePath);
                if (item != null && File.Exists(IoPath(filePath)))
                {
                    UpdateDetails(item);
                    SetThumbnail((string)item.Tag, IntPtr.Zero);
                }
            });
            if (InListedFolder(filePath))
            {
                ScheduleNotify();
            }
        }

        /// <summary>The window that gets message 24577 when a listed folder changes.</summary>
        public void SetReceiveMsgWnd(IntPtr hWnd)
        {
            hReceiveWnd = hWnd;
        }

        #endregion

        #region Selection and navigation

        public bool IsSelectedItem()
        {
            return Ui(() => lv.SelectedItems.Count > 0);
        }

        /// <summary>Only a single selected picture can be read by the OCR program.</summary>
        public bool IsCanOcrFile()
        {
            return Ui(() => lv.SelectedItems.Count == 1 && HasExt((string)lv.SelectedItems[0].Tag, PhotoExts));
        }

        public string GetFirstSelectedFilePath()
        {
            return Ui(() => lv.SelectedItems.Count > 0 ? (string)lv.SelectedItems[0].Tag : string.Empty);
        }

        /// <summary>The selected files in list order, or null when nothing is selected.</summary>
        public StringCollection GetSlectedFilePaths()
        {
            return Ui(() =>
            {
                if (lv.SelectedItems.Count == 0)
                {
                    return null;
                }
                StringCollection sc = new StringCollection();
                foreach (ListViewItem item in lv.SelectedItems)
                {
                    sc.Add((string)item.Tag);
                }
                return sc;
            });
        }

        public string GetFirstFilePath()
        {
            return Ui(() => lv.Items.Count > 0 ? (string)lv.Items[0].Tag : string.Empty);
        }

        public string GetLastFilePath()
        {
            return Ui(() => lv.Items.Count > 0 ? (string)lv.Items[lv.Items.Count - 1].Tag : string.Empty);
        }

        /// <summary>The file after filePath in the list; empty at the end or for a file not listed.</summary>
        public string GetNextFilePath(string filePath)
        {
            return Ui(() =>
            {
                ListViewItem item = FindItem(filePath);
                if (item == null || item.Index + 1 >= lv.Items.Count)
                {
                    return string.Empty;
                }
                return (string)lv.Items[item.Index + 1].Tag;
            });
        }

        /// <summary>The file before filePath in the list; empty at the start or for a file not listed.</summary>
        public string GetPreFilePath(string filePath)
        {
            return Ui(() =>
            {
                ListViewItem item = FindItem(filePath);
                if (item == null || item.Index <= 0)
                {
                    return string.Empty;
                }
                return (string)lv.Items[item.Index - 1].Tag;
            });
        }

        #endregion

        #region File operations

        /// <summary>Puts the selected files on the clipboard as a file drop list; bCut marks them
        /// to be moved by the next paste ("Preferred DropEffect" 2, copy is 5).</summary>
        public void CopyCutFiles2Clipboard(bool bCut)
        {
            Ui(() =>
            {
                StringCollection sc = GetSlectedFilePaths();
                if (sc == null)
                {
                    return;
                }
                StringCollection drop = new StringCollection();
                foreach (string s in sc)
                {
                    drop.Add(Path.GetFullPath(IoPath(s)));
                }
                DataObject data = new DataObject();
                data.SetFileDropList(drop);
                data.SetData("Preferred DropEffect", new MemoryStream(BitConverter.GetBytes(bCut ? 2 : 5)));
                Clipboard.SetDataObject(data, true);
            });
        }

        /// <summary>Copies (or moves, after a cut) the clipboard's files into the folder of their
        /// type: folders[0] pictures, [1] PDF, [2] videos, [3] OCR results. A name that is taken
        /// gets " (n)" added unless bOverwrite.</summary>
        public void PasteFilesFromClipboard(bool bOverwrite, string[] folders)
        {
            Ui(() =>
            {
                if (folders == null || !Clipboard.ContainsFileDropList())
                {
                    return;
                }
                StringCollection files = Clipboard.GetFileDropList();
                bool cut = IsCutOnClipboard();
                foreach (string src in files)
                {
                    int type = TypeIndex(src);
                    if (type < 0 || type >= folders.Length || string.IsNullOrEmpty(folders[type]))
                    {
                        continue;
                    }
                    string srcIo = IoPath(src);
                    if (!File.Exists(srcIo))
                    {
                        continue;
                    }
                    Directory.CreateDirectory(IoPath(folders[type]));
                    string dest = Path.Combine(folders[type], NameOf(src));
                    bool same = SamePath(IoPath(dest), srcIo);
                    if (same && cut)
                    {
                        continue;
                    }
                    if (same || (File.Exists(IoPath(dest)) && !bOverwrite))
                    {
                        dest = FreeName(folders[type], NameOf(src));
                    }
                    else if (File.Exists(IoPath(dest)))
                    {
                        RemoveItem(FindItem(dest));
                        File.Delete(IoPath(dest));
                    }
                    if (cut)
                    {
                        File.Move(srcIo, IoPath(dest));
                        RemoveItem(FindItem(src));
                    }
                    else
                    {
                        File.Copy(srcIo, IoPath(dest));
                    }
                    LoadDoc2ListView(dest, IntPtr.Zero);
                }
                // After a cut the files have moved: the clipboard no longer points at them.
                if (cut)
                {
                    Clipboard.Clear();
                }
            });
        }

        /// <summary>Deletes the selected files and takes them out of the list.</summary>
        public void DeleteFiles()
        {
            Ui(() =>
            {
                List<ListViewItem> items = new List<ListViewItem>();
                foreach (ListViewItem item in lv.SelectedItems)
                {
                    items.Add(item);
                }
                foreach (ListViewItem item in items)
                {
                    string io = IoPath((string)item.Tag);
                    try
                    {
                        if (File.Exists(io))
                        {
                            File.Delete(io);
                        }
                        RemoveItem(item);
                    }
                    catch (IOException)
                    {
                        // A file in use stays, and so does its entry.
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                }
            });
        }

        /// <summary>Deletes one file and takes it out of the list.</summary>
        public void DelteFilesFromFilePath(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }
            Ui(() =>
            {
                string io = IoPath(filePath);
                if (File.Exists(io))
                {
                    File.Delete(io);
                }
                RemoveItem(FindItem(filePath));
            });
        }

        /// <summary>Starts editing the name of the first selected file; the file is renamed when
        /// the edit is committed.</summary>
        public void RenameFIles()
        {
            Ui(() =>
            {
                if (lv.SelectedItems.Count == 0)
                {
                    return;
                }
                ListViewItem item = lv.FocusedItem != null && lv.FocusedItem.Selected ? lv.FocusedItem : lv.SelectedItems[0];
                labelEditBefore = lv.LabelEdit;
                renaming = true;
                lv.LabelEdit = true;
                item.BeginEdit();
            });
        }

        private void lv_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (!renaming)
            {
                return;
            }
            renaming = false;
            lv.LabelEdit = labelEditBefore;
            // The item text is set here after the file is moved, never by the ListView itself.
            e.CancelEdit = true;
            if (e.Item < 0 || e.Item >= lv.Items.Count)
            {
                return;
            }
            ListViewItem item = lv.Items[e.Item];
            string oldPath = (string)item.Tag;
            string newName = e.Label == null ? null : e.Label.Trim();
            if (string.IsNullOrEmpty(newName) || newName == item.Text || newName.IndexOfAny(BadNameChars) >= 0)
            {
                return;
            }
            string newPath = Path.Combine(DirOf(oldPath), newName);
            if (File.Exists(IoPath(newPath)) && !SamePath(IoPath(newPath), IoPath(oldPath)))
            {
                return;
            }
            try
            {
                File.Move(IoPath(oldPath), IoPath(newPath));
            }
            catch (IOException)
            {
                return;
            }
            catch (UnauthorizedAccessException)
            {
                return;
            }
            RemoveThumbnail(oldPath);
            item.Tag = newPath;
            item.Name = newPath;
            item.Text = newName;
            item.ImageKey = newPath;
            UpdateDetails(item);
            SetThumbnail(newPath, IntPtr.Zero);
        }

        /// <summary>Opens the first selected file with the system's program for it.</summary>
        public void OpenFileWithDefaulSystemApp()
        {
            string path = GetFirstSelectedFilePath();
            if (!string.IsNullOrEmpty(path))
            {
                OpenWithSystem(IoPath(path), null);
            }
        }

        /// <summary>Opens the folder of the first selected file (on Windows with the file selected).</summary>
        public void OpenWindwosDirectoryFromSelect()
        {
            string path = GetFirstSelectedFilePath();
            if (!string.IsNullOrEmpty(path))
            {
                OpenWithSystem(IoPath(DirOf(path)), IoPath(path));
            }
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            disposed = true;
            hReceiveWnd = IntPtr.Zero;
            StopWatching();
            lock (notifyLock)
            {
                if (notifyTimer != null)
                {
                    notifyTimer.Dispose();
                    notifyTimer = null;
                }
            }
            if (!lv.IsDisposed)
            {
                Ui(() => lv.AfterLabelEdit -= lv_AfterLabelEdit);
            }
        }

        #endregion

        #region Helpers

        private static readonly char[] BadNameChars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };

        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        private static string[] AllExts()
        {
            List<string> all = new List<string>();
            all.AddRange(PhotoExts);
            all.AddRange(PdfExts);
            all.AddRange(VideoExts);
            all.AddRange(OcrExts);
            return all.ToArray();
        }

        private static string[] ExtsOfType(string type)
        {
            switch ((type ?? string.Empty).ToLowerInvariant())
            {
                case "photo":
                    return PhotoExts;
                case "pdf":
                    return PdfExts;
                case "video":
                    return VideoExts;
                case "ocr":
                    return OcrExts;
                default:
                    return AllExts();
            }
        }

        /// <summary>0 picture, 1 PDF, 2 video, 3 OCR result, -1 other.</summary>
        internal static int TypeIndex(string path)
        {
            if (HasExt(path, PhotoExts)) return 0;
            if (HasExt(path, PdfExts)) return 1;
            if (HasExt(path, VideoExts)) return 2;
            if (HasExt(path, OcrExts)) return 3;
            return -1;
        }

        internal static bool HasExt(string path, string[] list)
        {
            string name = NameOf(path);
            int dot = name.LastIndexOf('.');
            if (dot < 0)
            {
                return false;
            }
            string ext = name.Substring(dot);
            foreach (string e in list)
            {
                if (string.Equals(e, ext, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The program writes Windows paths (backslashes, "C:\..."); off Windows they are
        /// turned into this system's form for file access (MONO_IOMAP=all does the same).</summary>
        internal static string IoPath(string path)
        {
            if (IsWindows || string.IsNullOrEmpty(path))
            {
                return path;
            }
            return path.Replace('\\', '/');
        }

        internal static string NameOf(string path)
        {
            int i = Math.Max(path.LastIndexOf('\\'), path.LastIndexOf('/'));
            return i < 0 ? path : path.Substring(i + 1);
        }

        private static string DirOf(string path)
        {
            int i = Math.Max(path.LastIndexOf('\\'), path.LastIndexOf('/'));
            return i < 0 ? string.Empty : path.Substring(0, i);
        }

        private static string Norm(string path)
        {
            string p = IoPath(path ?? string.Empty).TrimEnd('/', '\\');
            try
            {
                p = Path.GetFullPath(p);
            }
            catch (Exception)
            {
            }
            return p;
        }

        private static bool SamePath(string a, string b)
        {
            return string.Equals(Norm(a), Norm(b), IsWindows ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        private bool InListedFolder(string filePath)
        {
            string dir = DirOf(filePath);
            foreach (string f in folders)
            {
                if (SamePath(f, dir))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsListable(string filePath)
        {
            return HasExt(filePath, exts) && (folders.Count == 0 || InListedFolder(filePath));
        }

        /// <summary>The path as the list hands it out: the listed folder as the program wrote it
        /// joined with the file name, so it matches the program's own Path.Combine.</summary>
        private string ListPath(string filePath)
        {
            string dir = DirOf(filePath);
            foreach (string f in folders)
            {
                if (SamePath(f, dir))
                {
                    return Path.Combine(f, NameOf(filePath));
                }
            }
            return filePath;
        }

        private static string FreeName(string folder, string name)
        {
            string stem = Path.GetFileNameWithoutExtension(name);
            string ext = Path.GetExtension(name);
            for (int n = 2; ; n++)
            {
                string candidate = Path.Combine(folder, stem + " (" + n + ")" + ext);
                if (!File.Exists(IoPath(candidate)))
                {
                    return candidate;
                }
            }
        }

        private static int CompareItems(string a, string b)
        {
            int c = string.Compare(NameOf(a), NameOf(b), StringComparison.OrdinalIgnoreCase);
            return c != 0 ? c : string.CompareOrdinal(a, b);
        }

        private ListViewItem FindItem(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }
            foreach (ListViewItem item in lv.Items)
            {
                if (SamePath((string)item.Tag, filePath))
                {
                    return item;
                }
            }
            return null;
        }

        private ListViewItem NewItem(string path)
        {
            ListViewItem item = new ListViewItem(NameOf(path));
            item.Name = path;
            item.Tag = path;
            item.ImageKey = path;
            item.SubItems.Add(Path.GetExtension(NameOf(path)).TrimStart('.').ToUpperInvariant());
            item.SubItems.Add(string.Empty);
            item.SubItems.Add(string.Empty);
            item.SubItems.Add(string.Empty);
            UpdateDetails(item);
            return item;
        }

        /// <summary>The program's columns: name, type, date modified, size, resolution (pictures).</summary>
        private static void UpdateDetails(ListViewItem item)
        {
            try
            {
                FileInfo fi = new FileInfo(IoPath((string)item.Tag));
                item.SubItems[2].Text = fi.LastWriteTime.ToString("yyyy-MM-dd HH:mm");
                item.SubItems[3].Text = Math.Max(1, (fi.Length + 1023) / 1024).ToString("N0") + " KB";
                if (HasExt((string)item.Tag, PhotoExts))
                {
                    using (FileStream fs = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    using (Image img = Image.FromStream(fs, false, false))
                    {
                        item.SubItems[4].Text = img.Width + "×" + img.Height;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void RemoveItem(ListViewItem item)
        {
            if (item == null)
            {
                return;
            }
            RemoveThumbnail((string)item.Tag);
            lv.Items.Remove(item);
        }

        private void RemoveThumbnail(string path)
        {
            if (lv.LargeImageList != null && lv.LargeImageList.Images.ContainsKey(path))
            {
                lv.LargeImageList.Images.RemoveByKey(path);
            }
        }

        /// <summary>Sets the folders and types of the list, brings the list in line with the
        /// files on disk (keeping the selection) and watches the folders.</summary>
        private void SetFolders(string[] paths, string[] types, bool bWatch)
        {
            Ui(() =>
            {
                folders.Clear();
                if (paths != null)
                {
                    foreach (string p in paths)
                    {
                        if (!string.IsNullOrEmpty(p) && !folders.Exists(f => SamePath(f, p)))
                        {
                            folders.Add(p);
                        }
                    }
                }
                exts = types;

                List<string> wanted = new List<string>();
                foreach (string f in folders)
                {
                    string io = IoPath(f);
                    if (!Directory.Exists(io))
                    {
                        continue;
                    }
                    foreach (string file in Directory.GetFiles(io))
                    {
                        if (HasExt(file, exts))
                        {
                            wanted.Add(Path.Combine(f, NameOf(file)));
                        }
                    }
                }
                wanted.Sort(CompareItems);

                bool same = wanted.Count == lv.Items.Count;
                for (int i = 0; same && i < wanted.Count; i++)
                {
                    same = (string)lv.Items[i].Tag == wanted[i];
                }
                if (!same)
                {
                    HashSet<string> selected = new HashSet<string>();
                    foreach (ListViewItem item in lv.SelectedItems)
                    {
                        selected.Add((string)item.Tag);
                    }
                    HashSet<string> keep = new HashSet<string>(wanted);
                    foreach (ListViewItem item in lv.Items)
                    {
                        if (!keep.Contains((string)item.Tag))
                        {
                            RemoveThumbnail((string)item.Tag);
                        }
                    }
                    lv.BeginUpdate();
                    lv.Items.Clear();
                    List<ListViewItem> items = new List<ListViewItem>();
                    foreach (string w in wanted)
                    {
                        ListViewItem item = NewItem(w);
                        item.Selected = selected.Contains(w);
                        items.Add(item);
                    }
                    lv.Items.AddRange(items.ToArray());
                    lv.EndUpdate();
                }
                else
                {
                    foreach (ListViewItem item in lv.Items)
                    {
                        UpdateDetails(item);
                    }
                }
            });
            StopWatching();
            if (bWatch)
            {
                StartWatching();
            }
        }

        private void SetThumbnail(string path, IntPtr hBitmap)
        {
            ImageList il = lv.LargeImageList;
            if (il == null)
            {
                return;
            }
            Image thumb = MakeThumbnail(path, hBitmap, il.ImageSize);
            RemoveThumbnail(path);
            il.Images.Add(path, thumb);
        }

        /// <summary>Pictures are scaled into the thumbnail box; other files get a page with their
        /// extension written on it.</summary>
        private static Image MakeThumbnail(string path, IntPtr hBitmap, Size size)
        {
            Bitmap bmp = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Transparent);
                g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                bool drawn = false;
                if (hBitmap != IntPtr.Zero || HasExt(path, PhotoExts))
                {
                    try
                    {
                        if (hBitmap != IntPtr.Zero)
                        {
                            using (Image img = Image.FromHbitmap(hBitmap))
                            {
                                DrawFitted(g, img, size);
                            }
                        }
                        else
                        {
                            // Read through a stream that is closed at once, so the file is not
                            // held open (it may be renamed or deleted next).
                            using (FileStream fs = new FileStream(IoPath(path), FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                            using (Image img = Image.FromStream(fs, false, false))
                            {
                                DrawFitted(g, img, size);
                            }
                        }
                        drawn = true;
                    }
                    catch (Exception)
                    {
                        // A picture that cannot be read gets the page icon below.
                    }
                }
                if (!drawn)
                {
                    Rectangle page = new Rectangle(size.Width / 2 - size.Height * 3 / 8, 2, size.Height * 3 / 4, size.Height - 5);
                    g.FillRectangle(Brushes.White, page);
                    g.DrawRectangle(Pens.Gray, page);
                    string ext = Path.GetExtension(NameOf(path)).TrimStart('.').ToUpperInvariant();
                    using (Font font = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold))
                    using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    {
                        g.DrawString(ext, font, Brushes.DimGray, page, sf);
                    }
                }
            }
            return bmp;
        }

        private static void DrawFitted(Graphics g, Image img, Size size)
        {
            float scale = Math.Min((float)size.Width / img.Width, (float)size.Height / img.Height);
            int w = Math.Max(1, (int)(img.Width * scale));
            int h = Math.Max(1, (int)(img.Height * scale));
            g.DrawImage(img, (size.Width - w) / 2, (size.Height - h) / 2, w, h);
        }

        private static bool IsCutOnClipboard()
        {
            try
            {
                object effect = Clipboard.GetData("Preferred DropEffect");
                MemoryStream ms = effect as MemoryStream;
                if (ms != null && ms.Length >= 4)
                {
                    byte[] b = ms.ToArray();
                    return (BitConverter.ToInt32(b, 0) & 2) != 0;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        private static void OpenWithSystem(string target, string selectFile)
        {
            try
            {
                if (IsWindows)
                {
                    if (selectFile != null)
                    {
                        Process.Start("explorer.exe", "/select,\"" + selectFile + "\"");
                    }
                    else
                    {
                        Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
                    }
                    return;
                }
                // Elsewhere the desktop's opener (xdg-open); without it nothing is opened.
                string opener = FindInPath("xdg-open");
                if (opener == null)
                {
                    return;
                }
                ProcessStartInfo psi = new ProcessStartInfo(opener, "\"" + Path.GetFullPath(target).Replace("\"", "\\\"") + "\"");
                psi.UseShellExecute = false;
                Process.Start(psi);
            }
            catch (Exception)
            {
                // No program to open the file with: nothing happens, as on a system without one.
            }
        }

        private static string FindInPath(string program)
        {
            string path = Environment.GetEnvironmentVariable("PATH") ?? string.Empty;
            foreach (string dir in path.Split(Path.PathSeparator))
            {
                if (dir.Length == 0)
                {
                    continue;
                }
                string candidate = Path.Combine(dir, program);
                if (File.Exists(candidate))
                {
                    return candidate;
                }
            }
            return null;
        }

        #endregion

        #region Watching and telling the window

        private void StartWatching()
        {
            foreach (string f in folders)
            {
                string io = IoPath(f);
                if (!Directory.Exists(io))
                {
                    continue;
                }
                try
                {
                    FileSystemWatcher w = new FileSystemWatcher(io);
                    w.IncludeSubdirectories = false;
                    w.NotifyFilter = NotifyFilters.FileName;
                    w.Created += (s, e) => ScheduleNotify();
                    w.Deleted += (s, e) => ScheduleNotify();
                    w.Renamed += (s, e) => ScheduleNotify();
                    w.EnableRaisingEvents = true;
                    lock (watchers)
                    {
                        watchers.Add(w);
                    }
                }
                catch (Exception)
                {
                    // A folder that cannot be watched is still listed.
                }
            }
        }

        private void StopWatching()
        {
            lock (watchers)
            {
                foreach (FileSystemWatcher w in watchers)
                {
                    w.EnableRaisingEvents = false;
                    w.Dispose();
                }
                watchers.Clear();
            }
        }

        /// <summary>Changes come in bursts (a copy is a create and several writes); the window
        /// is told once, 300 ms after the last one.</summary>
        private void ScheduleNotify()
        {
            lock (notifyLock)
            {
                if (disposed)
                {
                    return;
                }
                if (notifyTimer == null)
                {
                    notifyTimer = new System.Threading.Timer(s => PostReload(), null, 300, Timeout.Infinite);
                }
                else
                {
                    notifyTimer.Change(300, Timeout.Infinite);
                }
            }
        }

        private static readonly MethodInfo WndProcMethod = typeof(Control).GetMethod("WndProc",
            BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Message).MakeByRefType() }, null);

        /// <summary>Posts message 24577 to the receive window. The window is a managed Control
        /// (MainForm); Control.BeginInvoke queues the call in the window's own message loop (under
        /// Mono that is Mono's WinForms queue, where a Win32 PostMessage would not arrive), and
        /// there the window's WndProc gets the message, as a posted message would reach it.</summary>
        private void PostReload()
        {
            IntPtr hWnd = hReceiveWnd;
            if (hWnd == IntPtr.Zero)
            {
                return;
            }
            Control target = Control.FromHandle(hWnd);
            if (target == null || target.IsDisposed || !target.IsHandleCreated)
            {
                return;
            }
            try
            {
                target.BeginInvoke(new MethodInvoker(() =>
                {
                    if (target.IsDisposed)
                    {
                        return;
                    }
                    Message m = Message.Create(hWnd, WM_RELOAD_FILE_LIST, IntPtr.Zero, IntPtr.Zero);
                    WndProcMethod.Invoke(target, new object[] { m });
                }));
            }
            catch (InvalidOperationException)
            {
                // The window is closing.
            }
        }

        #endregion

        #region UI thread

        /// <summary>The program calls the list from worker threads too (loading thread, timers);
        /// the ListView is only touched on its own thread.</summary>
        private void Ui(Action a)
        {
            if (lv.InvokeRequired)
            {
                lv.Invoke(a);
            }
            else
            {
                a();
            }
        }

        private T Ui<T>(Func<T> f)
        {
            if (lv.InvokeRequired)
            {
                return (T)lv.Invoke(f);
            }
            return f();
        }

        #endregion
    }
}
