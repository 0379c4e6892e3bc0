using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// The program's ini files: the product settings (setting\app\&lt;Product&gt;.ini) and the
    /// language texts (setting\Lang\0x&lt;LCID&gt;.ini). Read and written in managed code with the
    /// rules of the Windows profile functions: sections and keys ignore case, values are trimmed and
    /// lose one pair of enclosing quotes. Paths are Windows paths; elsewhere '\' becomes the
    /// directory separator and a path part loses its trailing dots, as Windows does.
    /// </summary>
    public class oLang
    {
        /// <summary>What oReadStringFromIni returns for a key (or file) that is not there.</summary>
        private const string Missing = "99999";

        /// <summary>The language file chosen by oInitUILang (full path).</summary>
        private static string langFile;

        private static readonly Dictionary<string, IniFile> cache = new Dictionary<string, IniFile>(StringComparer.Ordinal);
        private static readonly object sync = new object();

        /// <summary>
        /// Reads key of section from file; "99999" when the file, the section or the key is missing.
        /// </summary>
        public static string oReadStringFromIni(string section, string key, string file)
        {
            string value = Read(section, key, file);
            return value ?? Missing;
        }

        /// <summary>
        /// Writes key=value into section of file (file and folders are created). A null value
        /// removes the key, a null key the whole section. Returns false if the file can't be written.
        /// </summary>
        public static bool WritePrivateProfileString(string section, string key, string value, string file)
        {
            if (section == null || string.IsNullOrEmpty(file)) return false;
            string path = ToLocalPath(file);
            lock (sync)
            {
                try
                {
                    IniFile ini = Load(path) ?? new IniFile(path, new List<string>(), new UTF8Encoding(false));
                    ini.Set(section, key, value);
                    string dir = Path.GetDirectoryName(Path.GetFullPath(path));
                    if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                    ini.Save();
                    cache.Remove(path);
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Makes dir + fileName the current language file (0x0409.ini when that file is missing),
        /// gives form the font and the texts of its section ([form.Name] Text_&lt;control name&gt;;
        /// the parts of a UserControl look first under [its name]; the items of the context menus
        /// the form keeps in its fields are read under the form's section too)
        /// and returns the name of the file now in use.
        /// </summary>
        public static string oInitUILang(string dir, string fileName, Control form, Font font)
        {
            string name = fileName;
            if (string.IsNullOrEmpty(name) || !File.Exists(ToLocalPath(Path.Combine(dir, name))))
            {
                name = "0x0409.ini";
            }
            langFile = Path.Combine(dir, name);

            if (form != null)
            {
                if (font != null) form.Font = font;
                Relabel(form, form.Name);
                // the context menus the window keeps in its fields are not among its Controls
                foreach (FieldInfo field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!typeof(ContextMenuStrip).IsAssignableFrom(field.FieldType)) continue;
                    ContextMenuStrip menu = (ContextMenuStrip)field.GetValue(form);
                    if (menu != null) RelabelItems(menu.Items, new string[] { form.Name });
                }
            }
            return name;
        }

        /// <summary>
        /// Reads key of section from the current language file; "" when it is not there.
        /// </summary>
        public string oReadLangFromIni(string section, string key)
        {
            if (langFile == null) return "";
            return Read(section, key, langFile) ?? "";
        }

        /// <param name="sections">where a control's text is looked for, the innermost first</param>
        private static void Relabel(Control control, params string[] sections)
        {
            foreach (Control child in control.Controls)
            {
                SetText(child.Name, sections, text => child.Text = text);
                ToolStrip strip = child as ToolStrip;
                if (strip != null) RelabelItems(strip.Items, sections);
                // the parts of a panel of the program's own (a UserControl) have their texts under the
                // panel's name, else under the sections around it
                string[] inner = sections;
                if (child is UserControl)
                {
                    inner = new string[sections.Length + 1];
                    inner[0] = child.Name;
                    sections.CopyTo(inner, 1);
                }
                Relabel(child, inner);
            }
        }

        private static void RelabelItems(ToolStripItemCollection items, string[] sections)
        {
            foreach (ToolStripItem item in items)
            {
                SetText(item.Name, sections, text => item.Text = text);
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                if (dropDown != null && dropDown.HasDropDownItems) RelabelItems(dropDown.DropDownItems, sections);
            }
        }

        private static void SetText(string name, string[] sections, Action<string> set)
        {
            if (string.IsNullOrEmpty(name)) return;
            foreach (string section in sections)
            {
                string text = Read(section, "Text_" + name, langFile);
                if (text != null)
                {
                    set(text);
                    return;
                }
            }
        }

        /// <summary>The value, or null when the file, section or key is missing.</summary>
        private static string Read(string section, string key, string file)
        {
            if (section == null || key == null || string.IsNullOrEmpty(file)) return null;
            string path = ToLocalPath(file);
            lock (sync)
            {
                IniFile ini;
                try
                {
                    ini = Load(path);
                }
                catch (IOException)
                {
                    return null;
                }
                catch (UnauthorizedAccessException)
                {
                    return null;
                }
                return ini == null ? null : ini.Get(section, key);
            }
        }

        /// <summary>The parsed file (cached while it is unchanged on disk), null if there is none.</summary>
        private static IniFile Load(string path)
        {
            FileInfo info = new FileInfo(path);
            if (!info.Exists)
            {
                cache.Remove(path);
                return null;
            }
            IniFile ini;
            if (cache.TryGetValue(path, out ini) && ini.Stamp == info.LastWriteTimeUtc && ini.Length == info.Length)
            {
                return ini;
            }
            byte[] bytes = File.ReadAllBytes(path);
            Encoding encoding = DetectEncoding(bytes);
            string text = encoding.GetString(bytes, encoding.GetPreamble().Length, bytes.Length - encoding.GetPreamble().Length);
            List<string> lines = new List<string>(text.Split('\n'));
            for (int i = 0; i < lines.Count; i++) lines[i] = lines[i].TrimEnd('\r');
            if (lines.Count > 0 && lines[lines.Count - 1].Length == 0) lines.RemoveAt(lines.Count - 1);
            ini = new IniFile(path, lines, encoding) { Stamp = info.LastWriteTimeUtc, Length = info.Length };
            cache[path] = ini;
            return ini;
        }

        /// <summary>UTF-16 or UTF-8 by byte order mark, else UTF-8 (the language files are UTF-8).</summary>
        private static Encoding DetectEncoding(byte[] b)
        {
            if (b.Length >= 2 && b[0] == 0xFF && b[1] == 0xFE) return new UnicodeEncoding(false, true);
            if (b.Length >= 2 && b[0] == 0xFE && b[1] == 0xFF) return new UnicodeEncoding(true, true);
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) return new UTF8Encoding(true);
            return new UTF8Encoding(false);
        }

        /// <summary>
        /// A Windows path as this system takes it: '\' is the separator, and a path part loses its
        /// trailing dots and spaces ("Documents.\setting" is "Documents\setting"). On Windows the
        /// path stays as it is.
        /// </summary>
        internal static string ToLocalPath(string path)
        {
            if (Path.DirectorySeparatorChar == '\\' || path == null) return path;
            string[] parts = path.Replace('\\', '/').Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i] != "." && parts[i] != "..") parts[i] = parts[i].TrimEnd('.', ' ');
            }
            return string.Join("/", parts);
        }

        /// <summary>An ini file as lines, edited in place so comments and order are kept.</summary>
        private class IniFile
        {
            private readonly string path;
            private readonly List<string> lines;
            private readonly Encoding encoding;
            public DateTime Stamp;
            public long Length;

            public IniFile(string path, List<string> lines, Encoding encoding)
            {
                this.path = path;
                this.lines = lines;
                this.encoding = encoding;
            }

            public string Get(string section, string key)
            {
                int start, end;
                if (!FindSection(section, out start, out end)) return null;
                int line = FindKey(key, start, end);
                if (line < 0) return null;
                string value = lines[line].Substring(lines[line].IndexOf('=') + 1).Trim();
                if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                {
                    value = value.Substring(1, value.Length - 2);
                }
                return value;
            }

            public void Set(string section, string key, string value)
            {
                int start, end;
                bool found = FindSection(section, out start, out end);
                if (key == null)
                {
                    if (found) lines.RemoveRange(start - 1, end - start + 1);
                    return;
                }
                int line = found ? FindKey(key, start, end) : -1;
                if (value == null)
                {
                    if (line >= 0) lines.RemoveAt(line);
                    return;
                }
                string text = key + "=" + value;
                if (line >= 0)
                {
                    lines[line] = text;
                }
                else if (found)
                {
                    int at = end;
                    while (at > start && lines[at - 1].Trim().Length == 0) at--;
                    lines.Insert(at, text);
                }
                else
                {
                    lines.Add("[" + section + "]");
                    lines.Add(text);
                }
            }

            public void Save()
            {
                StringBuilder sb = new StringBuilder();
                foreach (string l in lines) sb.Append(l).Append("\r\n");
                File.WriteAllText(path, sb.ToString(), encoding);
            }

            /// <summary>start = first line after the header, end = the next header or the end.</summary>
            private bool FindSection(string section, out int start, out int end)
            {
                start = end = -1;
                for (int i = 0; i < lines.Count; i++)
                {
                    string t = lines[i].Trim();
                    if (!t.StartsWith("[")) continue;
                    if (start >= 0)
                    {
                        end = i;
                        return true;
                    }
                    int close = t.IndexOf(']');
                    if (close > 0 && string.Equals(t.Substring(1, close - 1).Trim(), section.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        start = i + 1;
                    }
                }
                end = lines.Count;
                return start >= 0;
            }

            private int FindKey(string key, int start, int end)
            {
                for (int i = start; i < end; i++)
                {
                    int eq = lines[i].IndexOf('=');
                    if (eq <= 0) continue;
                    string k = lines[i].Substring(0, eq).Trim();
                    if (k.StartsWith(";")) continue;
                    if (string.Equals(k, key.Trim(), StringComparison.OrdinalIgnoreCase)) return i;
                }
                return -1;
            }
        }
    }
}

namespace Veltetec.oTool
{
    /// <summary>
    /// The settings reads of the tool panels' code (MainForm_Function.cs calls them as
    /// oTool.oLang); the same files and rules as Veltetec.oLang.
    /// </summary>
    public static class oLang
    {
        public static string oReadStringFromIni(string section, string key, string file)
        {
            return Veltetec.oLang.oReadStringFromIni(section, key, file);
        }

        public static bool WritePrivateProfileString(string section, string key, string value, string file)
        {
            return Veltetec.oLang.WritePrivateProfileString(section, key, value, file);
        }
    }
}
