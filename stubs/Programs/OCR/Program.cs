// Stand-in for OCR\OCR.exe, the text recognition program the camera program starts (RunCmd in
// MainForm.DocPdfMailAndFileMenu.cs) as  OCR.exe bjdcbxl33-#3 "<image>" <mode> <folder> <language file>:
//  - mode OneKeyOCR (snapshot OCR, MainForm.WindowEvents.cs): reads the image and writes the text as
//    <folder>\<image name>.rtf, where the document page lists it under the OCR filter;
//  - mode NO, folder NO (document OCR, MainForm.DocPdfMailAndFileMenu.cs DocOCR; OcrStart): shows the text in a window.
// The recognition is handed on to Debian's tesseract-ocr ("tesseract <image> stdout -l <lang>"),
// in the language of the language file (0x0409.ini -> eng, ...) when its data is installed, else
// in English. Without tesseract nothing is written and the exit code is 2. Other exit codes:
// 1 arguments not as the program passes them, 3 image missing, 4 recognition failed.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace OCR
{
    internal static class Program
    {
        /// <summary>The fixed first argument the program passes.</summary>
        private const string CallerToken = "bjdcbxl33-#3";

        /// <summary>The program's language files (setting\Lang\0x&lt;LCID&gt;.ini) and tesseract's languages.</summary>
        private static readonly Dictionary<int, string> Languages = new Dictionary<int, string>
        {
            { 0x0804, "chi_sim" }, { 0x0404, "chi_tra" }, { 0x0409, "eng" }, { 0x0411, "jpn" },
            { 0x041D, "swe" }, { 0x0407, "deu" }, { 0x0419, "rus" }, { 0x0415, "pol" },
            { 0x040c, "fra" }, { 0x0405, "ces" }, { 0x0416, "por" },
        };

        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 5 || args[0] != CallerToken)
            {
                return 1;
            }
            string image = UnixPath(args[1]);
            if (!File.Exists(image))
            {
                return 3;
            }
            string lang = TesseractLanguage(args[4]);
            if (lang == null)
            {
                return 2;
            }
            string text = Recognize(image, lang);
            if (text == null)
            {
                return 4;
            }

            if (args[2] == "OneKeyOCR")
            {
                string folder = UnixPath(args[3]);
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, Path.GetFileNameWithoutExtension(image) + ".rtf"), ToRtf(text), Encoding.ASCII);
                return 0;
            }

            Application.EnableVisualStyles();
            Application.Run(new ResultForm(Path.GetFileName(image), text));
            return 0;
        }

        /// <summary>
        /// The tesseract language for "0x0409.ini"; English when that language's data is not
        /// installed; null when tesseract can't be run.
        /// </summary>
        private static string TesseractLanguage(string langFile)
        {
            string installed = Run("--list-langs");
            if (installed == null)
            {
                return null;
            }
            string name = Path.GetFileNameWithoutExtension(langFile ?? "");
            string lang;
            int lcid;
            if (name.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                && int.TryParse(name.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out lcid)
                && Languages.TryGetValue(lcid, out lang))
            {
                foreach (string line in installed.Split('\n'))
                {
                    if (line.Trim() == lang)
                    {
                        return lang;
                    }
                }
            }
            return "eng";
        }

        private static string Recognize(string image, string lang)
        {
            return Run("\"" + image.Replace("\"", "\\\"") + "\" stdout -l " + lang);
        }

        /// <summary>Runs tesseract and returns what it prints, or null when it can't run or fails.</summary>
        private static string Run(string arguments)
        {
            var info = new ProcessStartInfo("tesseract", arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                CreateNoWindow = true,
            };
            try
            {
                using (Process p = Process.Start(info))
                {
                    var errors = p.StandardError.ReadToEndAsync();
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    errors.Wait();
                    return p.ExitCode == 0 ? output : null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Plain text as an RTF document: one paragraph per line, other than ASCII as \uN?.</summary>
        private static string ToRtf(string text)
        {
            var sb = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs22 ");
            foreach (char c in text.TrimEnd().Replace("\r\n", "\n"))
            {
                switch (c)
                {
                    case '\\':
                    case '{':
                    case '}':
                        sb.Append('\\').Append(c);
                        break;
                    case '\n':
                        sb.Append("\\par\r\n");
                        break;
                    default:
                        if (c < 0x80)
                        {
                            sb.Append(c);
                        }
                        else
                        {
                            sb.Append("\\u").Append((short)c).Append('?');
                        }
                        break;
                }
            }
            return sb.Append("}\r\n").ToString();
        }

        /// <summary>
        /// The program names files the Windows way ("C:\Users\...\x.jpg"): '\' becomes '/', and as on
        /// Windows a folder name loses its trailing dots.
        /// </summary>
        private static string UnixPath(string path)
        {
            string[] parts = path.Replace('\\', '/').Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (parts[i] != "." && parts[i] != "..")
                {
                    parts[i] = parts[i].TrimEnd('.');
                }
            }
            return string.Join("/", parts);
        }
    }

    /// <summary>The recognized text of one image, for reading and copying.</summary>
    internal class ResultForm : Form
    {
        public ResultForm(string imageName, string text)
        {
            Text = "OCR - " + imageName;
            ClientSize = new Size(640, 480);
            StartPosition = FormStartPosition.CenterScreen;
            var box = new TextBox
            {
                Dock = DockStyle.Fill,
                Multiline = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = false,
                Text = text.TrimEnd().Replace("\r\n", "\n").Replace("\n", "\r\n"),
            };
            Controls.Add(box);
        }
    }
}
