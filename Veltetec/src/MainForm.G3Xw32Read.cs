/*
 * Loads camera image settings from the product's ini file into fields of MainForm. Each value is
 * stored under the path SettingIniFilePath + "\setting\app\" + AppProductName + ".ini". There are
 * six groups: G3_GongYe, G3_ShenWu and G3_ShenWu_2 come from section "G3", and xw32_GongYe,
 * xw32_ShenWu and xw32_ShenWu_2 come from section "xw32". Every group reads the same eleven keys,
 * nine as integers and two as booleans, in the same order. Empty integer entries leave their field
 * unchanged. The method only writes fields and never applies them, so the code that uses these
 * fields must run after it.
 */
using System;
using System.Windows.Forms;
using AxKoDrawLib;
using Newtonsoft.Json;

namespace Veltetec
{
    public partial class MainForm
    {
        /// <summary>
        /// Reads 66 keys in sequence and assigns each result to the field with the same name. It
        /// takes no arguments, returns nothing and catches no exceptions. If int.Parse throws
        /// partway through, the fields assigned before that key already hold new values and every
        /// later field keeps its old one. A bad entry therefore leaves the settings partly updated
        /// instead of rolled back.
        /// </summary>
        public void Get_G3_xw32_Val()
        {
            //G3賦值
            string G3_GongYe_Brightness = oLang.oReadStringFromIni("G3", "G3_GongYe_Brightness_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // An empty string skips the assignment, so a missing or blank Brightness entry keeps
            // the field's current value (its default on first load). A value such as "12" becomes
            // 12. A value like "12.5" or "abc" makes int.Parse throw FormatException, and
            // "99999999999" throws OverflowException because it exceeds the int range.
            if (G3_GongYe_Brightness != "")
                G3_GongYe_Brightness_Val = int.Parse(G3_GongYe_Brightness);
            // The file path is rebuilt from the same three parts for every key, so every read in
            // this method targets one file. Moving the file means changing all 66 calls.
            string G3_GongYe_Contrast = oLang.oReadStringFromIni("G3", "G3_GongYe_Contrast_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // This is the same empty check and parse as Brightness. Only an empty string is
            // skipped, so a value made of whitespace still reaches int.Parse.
            if (G3_GongYe_Contrast != "")
                G3_GongYe_Contrast_Val = int.Parse(G3_GongYe_Contrast);
            string G3_GongYe_Saturation = oLang.oReadStringFromIni("G3", "G3_GongYe_Saturation_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // Saturation uses the same rule: an empty entry keeps the prior field value, and
            // non-numeric text throws and stops the remaining reads.
            if (G3_GongYe_Saturation != "")
                G3_GongYe_Saturation_Val = int.Parse(G3_GongYe_Saturation);
            string G3_GongYe_Sharpness = oLang.oReadStringFromIni("G3", "G3_GongYe_Sharpness_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // Sharpness is parsed the same way, so any integer int.Parse accepts is stored without
            // a range check. Negative numbers such as "-5" are accepted as written.
            if (G3_GongYe_Sharpness != "")
                G3_GongYe_Sharpness_Val = int.Parse(G3_GongYe_Sharpness);
            string G3_GongYe_Gamma = oLang.oReadStringFromIni("G3", "G3_GongYe_Gamma_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // Gamma is stored as an int like the other numeric keys, so a fractional entry such as
            // "1.8" fails to parse instead of being rounded.
            if (G3_GongYe_Gamma != "")
                G3_GongYe_Gamma_Val = int.Parse(G3_GongYe_Gamma);
            string G3_GongYe_Gain = oLang.oReadStringFromIni("G3", "G3_GongYe_Gain_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // Gain follows the same parse rule, and no clamping happens here.
            if (G3_GongYe_Gain != "")
                G3_GongYe_Gain_Val = int.Parse(G3_GongYe_Gain);
            string G3_GongYe_autoWhiteBalance = oLang.oReadStringFromIni("G3", "G3_GongYe_autoWhiteBalance_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // The boolean keys use an inverted test: only text equal to "false" after ToLower
            // gives false. "False" and "FALSE" give false, while "true", "0", "no", " false" with
            // a space, or an empty string all give true. Unlike the integer keys, an empty entry
            // does not keep the old field value; it sets the field to true.
            if (G3_GongYe_autoWhiteBalance.ToLower() != "false")
                G3_GongYe_autoWhiteBalance_Val = true;
            else
                G3_GongYe_autoWhiteBalance_Val = false;
            string G3_GongYe_B = oLang.oReadStringFromIni("G3", "G3_GongYe_B_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // B is read and parsed on its own, with no link to the R value that follows.
            if (G3_GongYe_B != "")
                G3_GongYe_B_Val = int.Parse(G3_GongYe_B);
            string G3_GongYe_R = oLang.oReadStringFromIni("G3", "G3_GongYe_R_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // R is handled the same way as B. An empty entry keeps the prior value, while bad text
            // throws before autoExposure and Exposure are read.
            if (G3_GongYe_R != "")
                G3_GongYe_R_Val = int.Parse(G3_GongYe_R);
            string G3_GongYe_autoExposure = oLang.oReadStringFromIni("G3", "G3_GongYe_autoExposure_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // autoExposure uses the same "anything but false is true" rule as autoWhiteBalance, so
            // a missing entry switches it to true.
            if (G3_GongYe_autoExposure.ToLower() != "false")
                G3_GongYe_autoExposure_Val = true;
            else
                G3_GongYe_autoExposure_Val = false;
            string G3_GongYe_Exposure = oLang.oReadStringFromIni("G3", "G3_GongYe_Exposure_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // Exposure is read whatever autoExposure holds. Both fields are always loaded, and
            // this method does not decide which one takes effect.
            if (G3_GongYe_Exposure != "")
                G3_GongYe_Exposure_Val = int.Parse(G3_GongYe_Exposure);

            // The second group reads from the same "G3" section. Each key name is the field name,
            // so renaming a field without renaming its ini key means that field is no longer
            // loaded.
            string G3_ShenWu_Brightness = oLang.oReadStringFromIni("G3", "G3_ShenWu_Brightness_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (G3_ShenWu_Brightness != "")
                G3_ShenWu_Brightness_Val = int.Parse(G3_ShenWu_Brightness);
            string G3_ShenWu_Contrast = oLang.oReadStringFromIni("G3", "G3_ShenWu_Contrast_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // This applies the same empty-skip and int.Parse rule as in the first group.
            if (G3_ShenWu_Contrast != "")
                G3_ShenWu_Contrast_Val = int.Parse(G3_ShenWu_Contrast);
            string G3_ShenWu_Saturation = oLang.oReadStringFromIni("G3", "G3_ShenWu_Saturation_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (G3_ShenWu_Saturation != "")
                G3_ShenWu_Saturation_Val = int.Parse(G3_ShenWu_Saturation);
            string G3_ShenWu_Sharpness = oLang.oReadStringFromIni("G3", "G3_ShenWu_Sharpness_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // Sharpness in this group is independent of the first group's value; nothing is shared
            // or copied between groups.
            if (G3_ShenWu_Sharpness != "")
                G3_ShenWu_Sharpness_Val = int.Parse(G3_ShenWu_Sharpness);
            string G3_ShenWu_Gamma = oLang.oReadStringFromIni("G3", "G3_ShenWu_Gamma_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (G3_ShenWu_Gamma != "")
                G3_ShenWu_Gamma_Val = int.Parse(G3_ShenWu_Gamma);
            string G3_ShenWu_Gain = oLang.oReadStringFromIni("G3", "G3_ShenWu_Gain_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // Gain uses the same parse rule, with no range check.
            if (G3_ShenWu_Gain != "")
                G3_ShenWu_Gain_Val = int.Parse(G3_ShenWu_Gain);
            string G3_ShenWu_autoWhiteBalance = oLang.oReadStringFromIni("G3", "G3_ShenWu_autoWhiteBalance_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // This is the same inverted boolean test: only a case-insensitive "false" disables it,
            // and an empty entry enables it.
            if (G3_ShenWu_autoWhiteBalance.ToLower() != "false")
                G3_ShenWu_autoWhiteBalance_Val = true;
            else
                G3_ShenWu_autoWhiteBalance_Val = false;
            string G3_ShenWu_B = oLang.oReadStringFromIni("G3", "G3_ShenWu_B_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (G3_ShenWu_B != "")
                G3_ShenWu_B_Val = int.Parse(G3_ShenWu_B);
            string G3_ShenWu_R = oLang.oReadStringFromIni("G3", "G3_ShenWu_R_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // R is parsed on its own; a failure here leaves this group's autoExposure and Exposure
            // fields at their previous values.
            if (G3_ShenWu_R != "")
                G3_ShenWu_R_Val = int.Parse(G3_ShenWu_R);
            string G3_ShenWu_autoExposure = oLang.oReadStringFromIni("G3", "G3_ShenWu_autoExposure_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // Only the exact text "false", in any letter case, gives false for this flag.
            if (G3_ShenWu_autoExposure.ToLower() != "false")
                G3_ShenWu_autoExposure_Val = true;
            else
                G3_ShenWu_autoExposure_Val = false;
            string G3_ShenWu_Exposure = oLang.oReadStringFromIni("G3", "G3_ShenWu_Exposure_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // This is the last key of the second G3 group. A parse failure here still stops every
            // read that follows, including all of section "xw32".
            if (G3_ShenWu_Exposure != "")
                G3_ShenWu_Exposure_Val = int.Parse(G3_ShenWu_Exposure);

            // The third G3 group repeats the same eleven keys with the G3_ShenWu_2 prefix. Key
            // names must match this spelling exactly, including the "_2".
            string G3_ShenWu_2_Brightness = oLang.oReadStringFromIni("G3", "G3_ShenWu_2_Brightness_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (G3_ShenWu_2_Brightness != "")
                G3_ShenWu_2_Brightness_Val = int.Parse(G3_ShenWu_2_Brightness);
            string G3_ShenWu_2_Contrast = oLang.oReadStringFromIni("G3", "G3_ShenWu_2_Contrast_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (G3_ShenWu_2_Contrast != "")
                G3_ShenWu_2_Contrast_Val = int.Parse(G3_ShenWu_2_Contrast);
            string G3_ShenWu_2_Saturation = oLang.oReadStringFromIni("G3", "G3_ShenWu_2_Saturation_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // This is the same integer rule: an empty entry keeps the field, and bad text throws.
            if (G3_ShenWu_2_Saturation != "")
                G3_ShenWu_2_Saturation_Val = int.Parse(G3_ShenWu_2_Saturation);
            string G3_ShenWu_2_Sharpness = oLang.oReadStringFromIni("G3", "G3_ShenWu_2_Sharpness_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (G3_ShenWu_2_Sharpness != "")
                G3_ShenWu_2_Sharpness_Val = int.Parse(G3_ShenWu_2_Sharpness);
            string G3_ShenWu_2_Gamma = oLang.oReadStringFromIni("G3", "G3_ShenWu_2_Gamma_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // Gamma here also requires an integer string.
            if (G3_ShenWu_2_Gamma != "")
                G3_ShenWu_2_Gamma_Val = int.Parse(G3_ShenWu_2_Gamma);
            string G3_ShenWu_2_Gain = oLang.oReadStringFromIni("G3", "G3_ShenWu_2_Gain_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (G3_ShenWu_2_Gain != "")
                G3_ShenWu_2_Gain_Val = int.Parse(G3_ShenWu_2_Gain);
            string G3_ShenWu_2_autoWhiteBalance = oLang.oReadStringFromIni("G3", "G3_ShenWu_2_autoWhiteBalance_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // This group uses the same inverted boolean test, so a missing entry sets the field to
            // true.
            if (G3_ShenWu_2_autoWhiteBalance.ToLower() != "false")
                G3_ShenWu_2_autoWhiteBalance_Val = true;
            else
                G3_ShenWu_2_autoWhiteBalance_Val = false;
            string G3_ShenWu_2_B = oLang.oReadStringFromIni("G3", "G3_ShenWu_2_B_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // B is parsed independently, and an empty entry keeps the prior value.
            if (G3_ShenWu_2_B != "")
                G3_ShenWu_2_B_Val = int.Parse(G3_ShenWu_2_B);
            string G3_ShenWu_2_R = oLang.oReadStringFromIni("G3", "G3_ShenWu_2_R_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (G3_ShenWu_2_R != "")
                G3_ShenWu_2_R_Val = int.Parse(G3_ShenWu_2_R);
            string G3_ShenWu_2_autoExposure = oLang.oReadStringFromIni("G3", "G3_ShenWu_2_autoExposure_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // Any text other than a case-insensitive "false" turns auto exposure on.
            if (G3_ShenWu_2_autoExposure.ToLower() != "false")
                G3_ShenWu_2_autoExposure_Val = true;
            else
                G3_ShenWu_2_autoExposure_Val = false;
            string G3_ShenWu_2_Exposure = oLang.oReadStringFromIni("G3", "G3_ShenWu_2_Exposure_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // This is the final key of section "G3". Reads after this point come from the "xw32"
            // section of the same file.
            if (G3_ShenWu_2_Exposure != "")
                G3_ShenWu_2_Exposure_Val = int.Parse(G3_ShenWu_2_Exposure);

            // The section name changes to "xw32" while the path stays the same, so G3 and xw32
            // values share one file in separate sections. Key names repeat the section prefix, as
            // in G3.
            string xw32_GongYe_Brightness = oLang.oReadStringFromIni("xw32", "xw32_GongYe_Brightness_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (xw32_GongYe_Brightness != "")
                xw32_GongYe_Brightness_Val = int.Parse(xw32_GongYe_Brightness);
            string xw32_GongYe_Contrast = oLang.oReadStringFromIni("xw32", "xw32_GongYe_Contrast_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // The xw32 keys follow the same empty-skip and int.Parse rule as the G3 keys.
            if (xw32_GongYe_Contrast != "")
                xw32_GongYe_Contrast_Val = int.Parse(xw32_GongYe_Contrast);
            string xw32_GongYe_Saturation = oLang.oReadStringFromIni("xw32", "xw32_GongYe_Saturation_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (xw32_GongYe_Saturation != "")
                xw32_GongYe_Saturation_Val = int.Parse(xw32_GongYe_Saturation);
            string xw32_GongYe_Sharpness = oLang.oReadStringFromIni("xw32", "xw32_GongYe_Sharpness_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // Sharpness is read with no range check; any int that int.Parse accepts is stored.
            if (xw32_GongYe_Sharpness != "")
                xw32_GongYe_Sharpness_Val = int.Parse(xw32_GongYe_Sharpness);
            string xw32_GongYe_Gamma = oLang.oReadStringFromIni("xw32", "xw32_GongYe_Gamma_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (xw32_GongYe_Gamma != "")
                xw32_GongYe_Gamma_Val = int.Parse(xw32_GongYe_Gamma);
            string xw32_GongYe_Gain = oLang.oReadStringFromIni("xw32", "xw32_GongYe_Gain_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // Gain here uses the same rule as in the other groups.
            if (xw32_GongYe_Gain != "")
                xw32_GongYe_Gain_Val = int.Parse(xw32_GongYe_Gain);
            string xw32_GongYe_autoWhiteBalance = oLang.oReadStringFromIni("xw32", "xw32_GongYe_autoWhiteBalance_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // The boolean rule matches the G3 groups: "False" gives false, while an empty or
            // absent entry gives true.
            if (xw32_GongYe_autoWhiteBalance.ToLower() != "false")
                xw32_GongYe_autoWhiteBalance_Val = true;
            else
                xw32_GongYe_autoWhiteBalance_Val = false;
            string xw32_GongYe_B = oLang.oReadStringFromIni("xw32", "xw32_GongYe_B_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (xw32_GongYe_B != "")
                xw32_GongYe_B_Val = int.Parse(xw32_GongYe_B);
            string xw32_GongYe_R = oLang.oReadStringFromIni("xw32", "xw32_GongYe_R_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // R is parsed on its own; a FormatException here leaves the rest of this group and the
            // later groups unread.
            if (xw32_GongYe_R != "")
                xw32_GongYe_R_Val = int.Parse(xw32_GongYe_R);
            string xw32_GongYe_autoExposure = oLang.oReadStringFromIni("xw32", "xw32_GongYe_autoExposure_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // This is the same inverted test: only a case-insensitive "false" gives false.
            if (xw32_GongYe_autoExposure.ToLower() != "false")
                xw32_GongYe_autoExposure_Val = true;
            else
                xw32_GongYe_autoExposure_Val = false;
            string xw32_GongYe_Exposure = oLang.oReadStringFromIni("xw32", "xw32_GongYe_Exposure_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // This is the last key of the xw32_GongYe group.
            if (xw32_GongYe_Exposure != "")
                xw32_GongYe_Exposure_Val = int.Parse(xw32_GongYe_Exposure);

            // The xw32_ShenWu group starts here with the same eleven keys in the same order.
            string xw32_ShenWu_Brightness = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_Brightness_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (xw32_ShenWu_Brightness != "")
                xw32_ShenWu_Brightness_Val = int.Parse(xw32_ShenWu_Brightness);
            string xw32_ShenWu_Contrast = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_Contrast_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (xw32_ShenWu_Contrast != "")
                xw32_ShenWu_Contrast_Val = int.Parse(xw32_ShenWu_Contrast);
            string xw32_ShenWu_Saturation = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_Saturation_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // An empty entry keeps the current value; otherwise int.Parse must succeed.
            if (xw32_ShenWu_Saturation != "")
                xw32_ShenWu_Saturation_Val = int.Parse(xw32_ShenWu_Saturation);
            string xw32_ShenWu_Sharpness = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_Sharpness_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (xw32_ShenWu_Sharpness != "")
                xw32_ShenWu_Sharpness_Val = int.Parse(xw32_ShenWu_Sharpness);
            string xw32_ShenWu_Gamma = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_Gamma_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (xw32_ShenWu_Gamma != "")
                xw32_ShenWu_Gamma_Val = int.Parse(xw32_ShenWu_Gamma);
            string xw32_ShenWu_Gain = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_Gain_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // Gain is stored as written, with no limits applied.
            if (xw32_ShenWu_Gain != "")
                xw32_ShenWu_Gain_Val = int.Parse(xw32_ShenWu_Gain);
            string xw32_ShenWu_autoWhiteBalance = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_autoWhiteBalance_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // The field becomes true for any entry except a case-insensitive "false".
            if (xw32_ShenWu_autoWhiteBalance.ToLower() != "false")
                xw32_ShenWu_autoWhiteBalance_Val = true;
            else
                xw32_ShenWu_autoWhiteBalance_Val = false;
            string xw32_ShenWu_B = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_B_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (xw32_ShenWu_B != "")
                xw32_ShenWu_B_Val = int.Parse(xw32_ShenWu_B);
            string xw32_ShenWu_R = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_R_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // B and R in this group are separate fields from the matching G3 fields.
            if (xw32_ShenWu_R != "")
                xw32_ShenWu_R_Val = int.Parse(xw32_ShenWu_R);
            string xw32_ShenWu_autoExposure = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_autoExposure_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // A missing autoExposure entry sets the field to true instead of keeping its previous
            // value.
            if (xw32_ShenWu_autoExposure.ToLower() != "false")
                xw32_ShenWu_autoExposure_Val = true;
            else
                xw32_ShenWu_autoExposure_Val = false;
            string xw32_ShenWu_Exposure = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_Exposure_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // Exposure is loaded whatever the autoExposure flag holds.
            if (xw32_ShenWu_Exposure != "")
                xw32_ShenWu_Exposure_Val = int.Parse(xw32_ShenWu_Exposure);

            // The last group, xw32_ShenWu_2, uses the same key pattern with the "_2" suffix on the
            // group name.
            string xw32_ShenWu_2_Brightness = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_2_Brightness_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (xw32_ShenWu_2_Brightness != "")
                xw32_ShenWu_2_Brightness_Val = int.Parse(xw32_ShenWu_2_Brightness);
            string xw32_ShenWu_2_Contrast = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_2_Contrast_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (xw32_ShenWu_2_Contrast != "")
                xw32_ShenWu_2_Contrast_Val = int.Parse(xw32_ShenWu_2_Contrast);
            string xw32_ShenWu_2_Saturation = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_2_Saturation_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // This applies the same empty check and integer parse.
            if (xw32_ShenWu_2_Saturation != "")
                xw32_ShenWu_2_Saturation_Val = int.Parse(xw32_ShenWu_2_Saturation);
            string xw32_ShenWu_2_Sharpness = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_2_Sharpness_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (xw32_ShenWu_2_Sharpness != "")
                xw32_ShenWu_2_Sharpness_Val = int.Parse(xw32_ShenWu_2_Sharpness);
            string xw32_ShenWu_2_Gamma = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_2_Gamma_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // Gamma must be an integer string here too.
            if (xw32_ShenWu_2_Gamma != "")
                xw32_ShenWu_2_Gamma_Val = int.Parse(xw32_ShenWu_2_Gamma);
            string xw32_ShenWu_2_Gain = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_2_Gain_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (xw32_ShenWu_2_Gain != "")
                xw32_ShenWu_2_Gain_Val = int.Parse(xw32_ShenWu_2_Gain);
            string xw32_ShenWu_2_autoWhiteBalance = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_2_autoWhiteBalance_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // Only a case-insensitive "false" gives false; an empty entry gives true.
            if (xw32_ShenWu_2_autoWhiteBalance.ToLower() != "false")
                xw32_ShenWu_2_autoWhiteBalance_Val = true;
            else
                xw32_ShenWu_2_autoWhiteBalance_Val = false;
            string xw32_ShenWu_2_B = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_2_B_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (xw32_ShenWu_2_B != "")
                xw32_ShenWu_2_B_Val = int.Parse(xw32_ShenWu_2_B);
            string xw32_ShenWu_2_R = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_2_R_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // A parse failure here skips only the autoExposure and Exposure reads that follow,
            // since every other key has already been handled.
            if (xw32_ShenWu_2_R != "")
                xw32_ShenWu_2_R_Val = int.Parse(xw32_ShenWu_2_R);
            string xw32_ShenWu_2_autoExposure = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_2_autoExposure_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // This is the last boolean read, with the same rule as every other flag in the method.
            if (xw32_ShenWu_2_autoExposure.ToLower() != "false")
                xw32_ShenWu_2_autoExposure_Val = true;
            else
                xw32_ShenWu_2_autoExposure_Val = false;
            string xw32_ShenWu_2_Exposure = oLang.oReadStringFromIni("xw32", "xw32_ShenWu_2_Exposure_Val", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            // This is the final read. If the method returns normally, every integer field holds
            // its file value or keeps its prior value where the entry was empty, and every boolean
            // field has been set.
            if (xw32_ShenWu_2_Exposure != "")
                xw32_ShenWu_2_Exposure_Val = int.Parse(xw32_ShenWu_2_Exposure);
        }
    }
}
