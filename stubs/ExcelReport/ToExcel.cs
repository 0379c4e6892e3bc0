// Stand-in for ExcelReport.ToExcel (ExcelReport.dll, the report export over Excel; Excel is a host
// program that is not available here). Only the called members. What is inserted is kept as a sheet
// of cells and pictures; SaveFile writes it as an HTML table under the name it is given (.xls),
// which Excel opens as a workbook, with the pictures copied beside it in "<name>_files" as Excel
// itself does for a web page.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace ExcelReport
{
    public class ToExcel : IDisposable
    {
        private class SheetPicture
        {
            public int Row;
            public int Col;
            public string Ext;
            public byte[] Data;
            public int Width;
            public int Height;
        }

        private Dictionary<long, string> cells;
        private List<SheetPicture> pictures;
        private string savedFile;

        /// <summary>Starts an empty workbook with one sheet.</summary>
        public void Open()
        {
            cells = new Dictionary<long, string>();
            pictures = new List<SheetPicture>();
            savedFile = null;
        }

        /// <summary>Writes text into the cell Row/Col (counted from 1) relative to the cell
        /// startCell ("A1" is the sheet's first cell). "\r\n" are line breaks in the cell.</summary>
        public void InsertText(string startCell, int Row, int Col, string text)
        {
            CheckOpen();
            int r0, c0;
            ParseCell(startCell, out r0, out c0);
            int r = r0 + Row - 1;
            int c = c0 + Col - 1;
            if (r < 1 || c < 1)
            {
                throw new ArgumentOutOfRangeException("Row", "The cell is outside the sheet.");
            }
            cells[Key(r, c)] = text ?? string.Empty;
        }

        /// <summary>Places the picture file at the cell (e.g. "B7"), Width x Height pixels. The
        /// file is read now.</summary>
        public void InsertPicture(string cell, string fileName, int Width, int Height)
        {
            CheckOpen();
            int r, c;
            ParseCell(cell, out r, out c);
            string io = Environment.OSVersion.Platform == PlatformID.Win32NT ? fileName : fileName.Replace('\\', '/');
            SheetPicture pic = new SheetPicture();
            pic.Row = r;
            pic.Col = c;
            pic.Data = File.ReadAllBytes(io);
            pic.Ext = Path.GetExtension(io).ToLowerInvariant();
            if (pic.Ext.Length == 0)
            {
                pic.Ext = ".jpg";
            }
            pic.Width = Width;
            pic.Height = Height;
            pictures.Add(pic);
        }

        /// <summary>Writes the sheet to fileName; the pictures go to "&lt;name&gt;_files" beside it.</summary>
        public void SaveFile(string fileName)
        {
            CheckOpen();
            string io = Environment.OSVersion.Platform == PlatformID.Win32NT ? fileName : fileName.Replace('\\', '/');
            string stem = Path.GetFileNameWithoutExtension(io);
            string filesDir = stem + "_files";
            string dir = Path.GetDirectoryName(Path.GetFullPath(io));

            int rows = 0, cols = 0;
            foreach (long k in cells.Keys)
            {
                rows = Math.Max(rows, (int)(k >> 32));
                cols = Math.Max(cols, (int)(k & 0xffffffff));
            }
            foreach (SheetPicture p in pictures)
            {
                rows = Math.Max(rows, p.Row);
                cols = Math.Max(cols, p.Col);
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("<html xmlns:o=\"urn:schemas-microsoft-com:office:office\" xmlns:x=\"urn:schemas-microsoft-com:office:excel\" xmlns=\"http://www.w3.org/TR/REC-html40\">\r\n");
            sb.Append("<head>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n");
            sb.Append("<!--[if gte mso 9]><xml><x:ExcelWorkbook><x:ExcelWorksheets><x:ExcelWorksheet><x:Name>Sheet1</x:Name>");
            sb.Append("<x:WorksheetOptions><x:DisplayGridlines/></x:WorksheetOptions></x:ExcelWorksheet></x:ExcelWorksheets></x:ExcelWorkbook></xml><![endif]-->\r\n");
            sb.Append("<style>td { mso-number-format:\"\\@\"; vertical-align:top; white-space:normal; }</style>\r\n");
            sb.Append("</head>\r\n<body>\r\n<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n");
            int n = 0;
            for (int r = 1; r <= rows; r++)
            {
                sb.Append("<tr>");
                for (int c = 1; c <= cols; c++)
                {
                    sb.Append("<td>");
                    string text;
                    if (cells.TryGetValue(Key(r, c), out text))
                    {
                        string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').TrimEnd('\n').Split('\n');
                        for (int i = 0; i < lines.Length; i++)
                        {
                            if (i > 0)
                            {
                                sb.Append("<br style=\"mso-data-placement:same-cell\">");
                            }
                            sb.Append(WebUtility.HtmlEncode(lines[i]));
                        }
                    }
                    foreach (SheetPicture p in pictures)
                    {
                        if (p.Row == r && p.Col == c)
                        {
                            n++;
                            string src = filesDir + "/image" + n.ToString("000", CultureInfo.InvariantCulture) + p.Ext;
                            Directory.CreateDirectory(Path.Combine(dir, filesDir));
                            File.WriteAllBytes(Path.Combine(dir, src), p.Data);
                            sb.AppendFormat(CultureInfo.InvariantCulture, "<img src=\"{0}\" width=\"{1}\" height=\"{2}\">",
                                WebUtility.HtmlEncode(src), p.Width, p.Height);
                        }
                    }
                    sb.Append("</td>");
                }
                sb.Append("</tr>\r\n");
            }
            sb.Append("</table>\r\n</body>\r\n</html>\r\n");
            File.WriteAllText(io, sb.ToString(), new UTF8Encoding(true));
            savedFile = Path.GetFullPath(io);
        }

        /// <summary>Shows the saved workbook in the system's spreadsheet program (xdg-open off
        /// Windows); without one nothing is shown.</summary>
        public void DispPlayExcel()
        {
            if (savedFile == null)
            {
                return;
            }
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    Process.Start(new ProcessStartInfo(savedFile) { UseShellExecute = true });
                    return;
                }
                foreach (string d in (Environment.GetEnvironmentVariable("PATH") ?? string.Empty).Split(Path.PathSeparator))
                {
                    string opener = d.Length > 0 ? Path.Combine(d, "xdg-open") : null;
                    if (opener != null && File.Exists(opener))
                    {
                        Process.Start(new ProcessStartInfo(opener, "\"" + savedFile.Replace("\"", "\\\"") + "\"") { UseShellExecute = false });
                        return;
                    }
                }
            }
            catch (Exception)
            {
                // No program to show it with.
            }
        }

        public void Dispose()
        {
            cells = null;
            pictures = null;
        }

        private void CheckOpen()
        {
            if (cells == null)
            {
                throw new InvalidOperationException("The workbook is not open (call Open first).");
            }
        }

        private static long Key(int r, int c)
        {
            return ((long)r << 32) | (uint)c;
        }

        /// <summary>"B7" -> row 7, column 2.</summary>
        private static void ParseCell(string cell, out int row, out int col)
        {
            row = 0;
            col = 0;
            string s = (cell ?? string.Empty).Trim().ToUpperInvariant();
            int i = 0;
            while (i < s.Length && s[i] >= 'A' && s[i] <= 'Z')
            {
                col = col * 26 + (s[i] - 'A' + 1);
                i++;
            }
            if (col == 0 || i == s.Length || !int.TryParse(s.Substring(i), NumberStyles.None, CultureInfo.InvariantCulture, out row) || row < 1)
            {
                throw new ArgumentException("Not a cell reference: " + cell, "cell");
            }
        }
    }
}
