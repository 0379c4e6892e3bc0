// Stand-in for oPhotoAlbum2.Files (oPhotoAlbum2.dll, the vendor's file list library that is not
// available): the clipboard question the document page's right-click menu asks. Only the called member.
using System;
using System.IO;
using System.Windows.Forms;

namespace oPhotoAlbum2
{
    public class Files
    {
        /// <summary>True when the clipboard holds a file drop list with at least one existing
        /// file of one of the given extensions (".jpg", ".pdf", ...).</summary>
        public bool IsFilesInClipBoard(string[] exts)
        {
            try
            {
                if (exts == null || !Clipboard.ContainsFileDropList())
                {
                    return false;
                }
                foreach (string f in Clipboard.GetFileDropList())
                {
                    if (oListView.HasExt(f, exts) && File.Exists(oListView.IoPath(f)))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                // No clipboard to read (no display, not an STA thread): nothing to paste.
            }
            return false;
        }
    }
}
