using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// The program's own message box (MainForm.MsgFromIni2 shows the [MessageBox] entries of the
    /// language file with it). Show returns a msgboxResult as int: mrYes (1) for Yes or OK, mrNo
    /// (2) for No, mrCancel (3) for Cancel.
    /// style names the buttons and optionally an icon, case does not matter, e.g. "YesNoCancel",
    /// "YesNo Question", "OKCancel", "OK Warning"; null or an unknown name gives OK only.
    /// Buttons: YesNoCancel, YesNo, OKCancel, OK. Icons: Question, Warning (Exclamation),
    /// Error (Stop, Hand), Information (Asterisk).
    /// The window's close box answers Cancel when there is a Cancel button and OK when OK is the
    /// only button; a Yes/No box has no close box.
    /// size is the text size in points, color the text colour (a name, #RRGGBB or "R,G,B");
    /// either may be null.
    /// </summary>
    public class MsgBox : Form
    {
        msgboxResult result;

        MsgBox(string title, string text, string size, string color, string style, Font font)
        {
            string s = (style ?? "").ToLowerInvariant();
            bool hasCancel;
            this.SuspendLayout();
            if (font != null) this.Font = font;
            this.Text = title ?? "";

            Font textFont = this.Font;
            float points;
            if (size != null && float.TryParse(size, NumberStyles.Float, CultureInfo.InvariantCulture, out points) && points > 0)
            {
                textFont = new Font(this.Font.FontFamily, points, this.Font.Style);
            }

            PictureBox icon = null;
            Icon sysIcon = IconFor(s);
            int textLeft = 16;
            if (sysIcon != null)
            {
                icon = new PictureBox();
                icon.Image = sysIcon.ToBitmap();
                icon.Location = new Point(16, 16);
                icon.Size = new Size(32, 32);
                icon.SizeMode = PictureBoxSizeMode.CenterImage;
                this.Controls.Add(icon);
                textLeft = 60;
            }

            Label lbText = new Label();
            lbText.AutoSize = true;
            lbText.MaximumSize = new Size(440, 0);
            lbText.Location = new Point(textLeft, 20);
            lbText.Font = textFont;
            lbText.Text = text ?? "";
            Color textColor;
            if (TryColor(color, out textColor)) lbText.ForeColor = textColor;
            this.Controls.Add(lbText);

            // Buttons, left to right, with the number each one returns.
            Button[] buttons;
            if (s.Contains("yesnocancel"))
            {
                buttons = new Button[] { NewButton("Yes", msgboxResult.mrYes), NewButton("No", msgboxResult.mrNo), NewButton("Cancel", msgboxResult.mrCancel) };
                hasCancel = true;
            }
            else if (s.Contains("yesno"))
            {
                buttons = new Button[] { NewButton("Yes", msgboxResult.mrYes), NewButton("No", msgboxResult.mrNo) };
                hasCancel = false;
                this.ControlBox = false;
            }
            else if (s.Contains("okcancel"))
            {
                buttons = new Button[] { NewButton("OK", msgboxResult.mrYes), NewButton("Cancel", msgboxResult.mrCancel) };
                hasCancel = true;
            }
            else
            {
                buttons = new Button[] { NewButton("OK", msgboxResult.mrYes) };
                hasCancel = false;
            }
            // Closing without a button: Cancel if there is one, else OK (Yes/No has no close box).
            this.result = hasCancel ? msgboxResult.mrCancel : msgboxResult.mrYes;
            this.AcceptButton = buttons[0];
            if (hasCancel) this.CancelButton = buttons[buttons.Length - 1];
            else if (buttons.Length == 1) this.CancelButton = buttons[0];

            Size textSize = lbText.GetPreferredSize(new Size(440, 0));
            int contentHeight = Math.Max(textSize.Height, icon != null ? 32 : 0);
            int buttonsWidth = buttons.Length * 88 - 8;
            int width = Math.Max(textLeft + textSize.Width + 20, buttonsWidth + 32);
            width = Math.Max(width, 240);
            int buttonTop = 20 + contentHeight + 20;
            int x = width - 16 - buttonsWidth;
            foreach (Button bt in buttons)
            {
                bt.Location = new Point(x, buttonTop);
                this.Controls.Add(bt);
                x += 88;
            }

            this.ClientSize = new Size(width, buttonTop + 28 + 14);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        Button NewButton(string text, msgboxResult value)
        {
            Button bt = new Button();
            bt.Text = text;
            bt.Size = new Size(80, 28);
            bt.Click += delegate
            {
                this.result = value;
                this.Close();
            };
            return bt;
        }

        static Icon IconFor(string s)
        {
            if (s.Contains("question")) return SystemIcons.Question;
            if (s.Contains("warning") || s.Contains("exclamation")) return SystemIcons.Warning;
            if (s.Contains("error") || s.Contains("stop") || s.Contains("hand")) return SystemIcons.Error;
            if (s.Contains("information") || s.Contains("asterisk")) return SystemIcons.Information;
            return null;
        }

        static bool TryColor(string color, out Color c)
        {
            c = Color.Empty;
            if (string.IsNullOrEmpty(color)) return false;
            try
            {
                c = ColorTranslator.FromHtml(color.Trim());
                return !c.IsEmpty;
            }
            catch (Exception)
            {
                return false;
            }
        }

        static int ShowBox(IWin32Window owner, string title, string text, string size, string color, string style, Font font)
        {
            using (MsgBox box = new MsgBox(title, text, size, color, style, font))
            {
                if (owner != null) box.ShowDialog(owner);
                else box.ShowDialog();
                return (int)box.result;
            }
        }

        /// <summary>Message with the given buttons/icon in the given font.</summary>
        public static int Show(IWin32Window owner, string title, string text, string style, Font font)
        {
            return ShowBox(owner, title, text, null, null, style, font);
        }

        /// <summary>As above, with the text in the given colour.</summary>
        public static int Show(IWin32Window owner, string title, string text, string color, string style, Font font)
        {
            return ShowBox(owner, title, text, null, color, style, font);
        }

        /// <summary>As above, with the text in the given size (points) and colour.</summary>
        public static int Show(IWin32Window owner, string title, string text, string size, string color, string style, Font font)
        {
            return ShowBox(owner, title, text, size, color, style, font);
        }
    }
}
