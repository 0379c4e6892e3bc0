/*
 * Fills in the About dialog held in fmAboutSet. It copies the main form's colours, icon and font
 * onto the dialog and its direct child controls, fills the labels with localized captions from the
 * language file plus values held by frame, and wires the two link-click handlers. A first check
 * swaps in a bundled logo for one group of product names. A single else-if chain on
 * Application.ProductName then overrides texts, logos, sizes, positions and visibility for each
 * listed product; a product that matches nothing keeps the defaults. The method only writes
 * properties of fmAboutSet, and some branches move controls relative to where they already are.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

using Veltetec.oComponent;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        // load about form setting
        public void InitAboutSetting()
        {
            // Copies the main form's colours and icon onto the dialog. TopMost keeps the dialog
            // above every window that is not itself topmost, the main form included.
            fmAboutSet.BackColor = this.BackColor;
            fmAboutSet.ForeColor = this.ForeColor;
            fmAboutSet.Icon = this.Icon;
            fmAboutSet.TopMost = true;

            // The loop walks only the dialog's direct child controls, so anything nested inside a
            // panel or group box keeps its own font and colours. Each child is given explicit
            // colours here. Later changes to the form's BackColor or ForeColor in the product
            // branches below therefore no longer flow down to these children.
            foreach (Control c in fmAboutSet.Controls)
            {
                c.Font = frame.CurFont;
                c.BackColor = this.BackColor;
                c.ForeColor = this.ForeColor;
            }

            // Shows G3_4K_Sn exactly as stored. A null value sets Label.Text to an empty string,
            // so the label is just blank.
            fmAboutSet.lbG3_4K_Sn.Text = G3_4K_Sn;

            // Each handler is removed before it is added. Delegate removal matches on target and
            // method, so a new delegate instance still detaches one added on an earlier call, and
            // removing a handler that was never added does nothing. However many times this method
            // runs, a click then reaches each handler once.
            fmAboutSet.lklbWebSite.LinkClicked -= new LinkLabelLinkClickedEventHandler(lklbWebSite_LinkClicked);
            fmAboutSet.lklbWebSite.LinkClicked += new LinkLabelLinkClickedEventHandler(lklbWebSite_LinkClicked);

            // The CYDEVIO7 link is wired for every product, whether or not a branch below makes it
            // visible. Its clicks go to DIGIPHOT7_LinkClicked.
            fmAboutSet.CYDEVIO7.LinkClicked -= new LinkLabelLinkClickedEventHandler(DIGIPHOT7_LinkClicked);
            fmAboutSet.CYDEVIO7.LinkClicked += new LinkLabelLinkClickedEventHandler(DIGIPHOT7_LinkClicked);

            fmAboutSet.Font = frame.CurFont;
            // The title is the localized caption from the AboutForm section, a space, then
            // frame.AppMainTilte. For example, a caption "About" and a title "Viewer" give "About
            // Viewer".
            fmAboutSet.Text = oLang.oReadLangFromIni("AboutForm", "Text_AboutForm") + " " + frame.AppMainTilte;

            // Products in this group only swap in the bundled company logo at 300 x 95. None of
            // these names appears in the chain below, so they keep every default text set next.
            if (Application.ProductName == "KoPa Zoom" ||
                Application.ProductName == "KoPa Cam" ||
                Application.ProductName == "KoPa Scope" ||
                Application.ProductName == "KoPa Scanner" ||
                Application.ProductName == "KoPa Capture" ||
                Application.ProductName == "KoPa Pro")
            {
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.Veltetec;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(300, 95);
            }

            // Each default line is a localized caption, a colon and a space, then the value held
            // by frame. Products not matched in the chain end up with these, and the branches
            // overwrite them one property at a time.
            fmAboutSet.lbProduct.Font = frame.CurFont;
            fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ": " + frame.AppProductName;
            fmAboutSet.lbVersion.Font = frame.CurFont;
            // Only the major and minor parts are shown, joined by a dot with no padding. VerMajor
            // 3 and VerMinor 12 give "3.12"; 3 and 2 give "3.2".
            fmAboutSet.lbVersion.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbVersion") + ": " + frame.VerMajor + "." + frame.VerMinor;
            fmAboutSet.lbCopyRight.Font = frame.CurFont;
            fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ": " + frame.AppCopyRight;
            fmAboutSet.lbCompany.Font = frame.CurFont;
            fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ": " + frame.CompanyNameFull;

            fmAboutSet.lbWebSiteMore.Font = frame.CurFont;
            fmAboutSet.lbWebSiteMore.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbWebSiteMore");
            fmAboutSet.lklbWebSite.Font = frame.CurFont;
            // By default the link label shows frame.WebSite. Several branches replace it with a
            // fixed address, empty it or hide it.
            fmAboutSet.lklbWebSite.Text = frame.WebSite;

            // From here one else-if chain applies at most one product-specific override. It
            // compares Application.ProductName, the assembly's product name, by exact,
            // case-sensitive equality, so every space counts: a name with a doubled space matches
            // only a product name spelled the same way. Each branch changes only the properties it
            // names and leaves the rest at the defaults above.
            if (System.Windows.Forms.Application.ProductName == "CL Scanner")
            {
                fmAboutSet.lklbWebSite.Text = "http://www.vendor-a.example/";
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.CL_Scanner1;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(96, 96);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(152, 35);
                fmAboutSet.lbCopyRight.Text = "Copyright (C) 2013 ";
                fmAboutSet.lbCompany.Text = "Vendor A1 OPTO-ELECTRONIC TECHNOLOGY CO.,LTD";
            }
            else if (System.Windows.Forms.Application.ProductName == "CL Capture")
            {
                fmAboutSet.lklbWebSite.Text = "http://www.vendor-a.example/";
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.CL_Scanner1;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(96, 96);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(152, 35);
                fmAboutSet.lbCopyRight.Text = "Copyright (C) 2013 ";
                fmAboutSet.lbCompany.Text = "Vendor A2 OPTO-ELECTRONIC TECHNOLOGY CO.,LTD";
            }
            else if (System.Windows.Forms.Application.ProductName == "CL Scope")
            {
                fmAboutSet.lklbWebSite.Text = "http://www.vendor-a.example/";
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.CL_Scanner1;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(96, 96);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(152, 35);
                fmAboutSet.lbCopyRight.Text = "Copyright (C) 2013 ";
                fmAboutSet.lbCompany.Text = "Vendor A3 OPTO-ELECTRONIC TECHNOLOGY CO.,LTD";
            }
            else if (System.Windows.Forms.Application.ProductName == "Micro Capture" || System.Windows.Forms.Application.ProductName == "鑫丽维康")
            {
                fmAboutSet.lklbWebSite.Visible = false;
                fmAboutSet.fmpbAboutCompanyLogo.Visible = false;
                fmAboutSet.lbCopyRight.Visible = false;
                fmAboutSet.lbWebSiteMore.Visible = false;
                fmAboutSet.lbCompany.Visible = false;
                fmAboutSet.lbProduct.Visible = true;
                fmAboutSet.lbVersion.Visible = true;
            }
            else if (System.Windows.Forms.Application.ProductName == "TalmeLix")
            {
                fmAboutSet.lklbWebSite.Visible = false;
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.TalmeLixPng;
                fmAboutSet.lbCopyRight.Visible = false;
                fmAboutSet.lbWebSiteMore.Visible = false;
                fmAboutSet.lbProduct.Visible = false;
                fmAboutSet.lbVersion.Visible = false;
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":示例一计量仪器有限公司";
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(96, 96);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(152, 35);
            }
            else if (System.Windows.Forms.Application.ProductName == "dorreria")
            {
                fmAboutSet.lklbWebSite.Text = "http://www.vendor-i.example/";

                string logoPath = Path.GetDirectoryName(frame.CompanyLogoPath);
                string logoName = Path.GetFileNameWithoutExtension(frame.CompanyLogoPath);

                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ":示例二电子有限公司";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":示例二电子有限公司";
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(96, 96);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(152, 35);
            }
            else if (System.Windows.Forms.Application.ProductName == "CalvoTra")
            {
                // Besides the new text, this branch paints the form itself dark grey with black
                // text. The children received explicit colours in the loop at the top, so they
                // keep the main form's colours rather than these.
                fmAboutSet.lklbWebSite.Text = "http://www.vendor-j.example";
                string logoPath = Path.GetDirectoryName(frame.CompanyLogoPath);
                string logoName = Path.GetFileNameWithoutExtension(frame.CompanyLogoPath);

                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ":示例三智能科技有限公司";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":示例三智能科技有限公司";
                fmAboutSet.BackColor = Color.DarkGray;
                fmAboutSet.ForeColor = Color.Black;
                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                // The logo box becomes 252 x 126 at (85, 31), wider than most branches use.
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(252, 126);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(85, 31);
            }
            else if (System.Windows.Forms.Application.ProductName == "JC Cam")
            {
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.JC_CamPng;
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":Vendor K Teaching-Aids";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ":示例四教具公司";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":示例四教具公司";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(100, 94);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(150, 31);
                // The more-info label is reused for contact text and moved to (40, 260). The link
                // text is emptied, leaving nothing to click.
                fmAboutSet.lbWebSiteMore.Text = "Tel：00000000   Email：sales@vendor-k.example";
                fmAboutSet.lbWebSiteMore.Location = new Point(40, 260);
                fmAboutSet.lklbWebSite.Text = "";
            }
            else if (System.Windows.Forms.Application.ProductName == "Valmelin Microscope")
            {
                // This branch and the next are identical apart from the product code shown. Both
                // use the same bundled logo in a 100 x 94 box at (150, 35) and fixed text after
                // the localized captions.
                fmAboutSet.lklbWebSite.Text = "http://www.vendor-b.example/";
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.Valmelin_Mini_ScanPng;
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":DKMC01";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ":Copyright (C) 2013 Vendor B";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":Vendor B SYSTEMS CORP.";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(100, 94);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(150, 35);
            }
            else if (System.Windows.Forms.Application.ProductName == "Valmelin Mini Scan")
            {
                fmAboutSet.lklbWebSite.Text = "http://www.vendor-b.example/";
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.Valmelin_Mini_ScanPng;
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":3R-SSA300";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ":Copyright (C) 2013 Vendor B";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":Vendor B SYSTEMS CORP.";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(100, 94);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(150, 35);
            }
            else if (System.Windows.Forms.Application.ProductName == "UCam")
            {
                fmAboutSet.lklbWebSite.Text = "http://www.vendor-c.example/";
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.UCam;
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":UCam";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ":Vendor C Trade";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":Vendor C Trade";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(134, 60);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(130, 55);
            }
            else if (System.Windows.Forms.Application.ProductName == "Valmelin FILM READER")
            {
                // Hides the more-info label and the link.
                fmAboutSet.lbWebSiteMore.Visible = false;
                fmAboutSet.lklbWebSite.Visible = false;
                // The logo is loaded at run time from frame.CompanyLogoPath rather than from
                // resources. Image.FromFile throws if the file is missing or is not a readable
                // image. That exception leaves this method, and the rest of the branch is not
                // applied.
                fmAboutSet.fmpbAboutCompanyLogo.Image = Image.FromFile(frame.CompanyLogoPath);

                string logoPath = Path.GetDirectoryName(frame.CompanyLogoPath);
                string logoName = Path.GetFileNameWithoutExtension(frame.CompanyLogoPath);

                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":Valmelin FILM READER";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ":Vendor B Group.2015";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":Vendor B Technologies & Systems Corp.";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(80, 60);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(130, 55);
            }
            else if (System.Windows.Forms.Application.ProductName == "3R Valmelin  Microscope 03U")
            {
                // This branch and the next two differ only in the product text. Each sets the
                // form's ForeColor to black, which changes only the form, because its children
                // already hold explicit colours from the loop at the top.
                fmAboutSet.ForeColor = Color.Black;
                fmAboutSet.lbWebSiteMore.Visible = false;
                fmAboutSet.lklbWebSite.Visible = false;
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.Valmelin_Mini_ScanPng;
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":3R Valmelin  Microscope 03U";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ":Vendor B Group.2016";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":Vendor B Systems Corp .";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(80, 60);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(130, 55);
            }
            else if (System.Windows.Forms.Application.ProductName == "3R Valmelin  Microscope 03W")
            {
                fmAboutSet.ForeColor = Color.Black;
                fmAboutSet.lbWebSiteMore.Visible = false;
                fmAboutSet.lklbWebSite.Visible = false;
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.Valmelin_Mini_ScanPng;
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":3R Valmelin  Microscope 03W";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ":Vendor B Group.2016";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":Vendor B Systems Corp .";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(80, 60);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(130, 55);
            }
            else if (System.Windows.Forms.Application.ProductName == "3R Valmelin SSDT Microscope")
            {
                fmAboutSet.ForeColor = Color.Black;
                fmAboutSet.lbWebSiteMore.Visible = false;
                fmAboutSet.lklbWebSite.Visible = false;
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.Valmelin_Mini_ScanPng;
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":3R Valmelin SSDT Microscope";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ":Vendor B Group.2016";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":Vendor B Systems Corp .";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(80, 60);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(130, 55);
            }
            else if (System.Windows.Forms.Application.ProductName == "ValmelinWiFiMicroscope")
            {
                // Same layout and text pattern as the three branches above, without the ForeColor
                // change.
                fmAboutSet.lbWebSiteMore.Visible = false;
                fmAboutSet.lklbWebSite.Visible = false;
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.Valmelin_Mini_ScanPng;
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":ValmelinWiFiMicroscope";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ":Vendor B Group.2016";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":Vendor B Systems Corp .";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(80, 60);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(130, 55);
            }
            else if (System.Windows.Forms.Application.ProductName == "TP Capture")
            {
                // Like the earlier branch that reads frame.CompanyLogoPath, this loads the logo
                // from that file and throws if it can't be opened as an image.
                fmAboutSet.fmpbAboutCompanyLogo.Image = Image.FromFile(frame.CompanyLogoPath);
                string logoPath = Path.GetDirectoryName(frame.CompanyLogoPath);
                string logoName = Path.GetFileNameWithoutExtension(frame.CompanyLogoPath);

                // Here the link stays visible, drawn in red with a fixed address.
                fmAboutSet.lklbWebSite.LinkColor = Color.Red;
                fmAboutSet.lklbWebSite.Text = "http://www.vendor-l.example/";

                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":TP Capture";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ":示例五科技有限公司";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":示例五科技有限公司";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(220, 100);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(100, 40);
            }
            else if (System.Windows.Forms.Application.ProductName == "DaldaRo")
            {
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.DaldaRoPng;
                fmAboutSet.lklbWebSite.LinkColor = Color.Red;
                fmAboutSet.lklbWebSite.Text = "http://www.vendor-m.example/";
                fmAboutSet.lklbWebSite.Location = new Point(40, 250);
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":DaldaRo";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ":RALDALIN";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":RALDALIN";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(220, 70);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(100, 50);
                fmAboutSet.lbWebSiteMore.Visible = false;
            }
            else if (System.Windows.Forms.Application.ProductName == "ISM-DM40")
            {
                // This branch and the next share the same logo and text apart from the product
                // code. ShowIcon false removes the icon from the title bar; the Icon copied at the
                // top stays assigned but is not drawn. The more-info label is forced visible.
                fmAboutSet.ShowIcon = false;
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.ELRILOR_ISM_DM40;
                fmAboutSet.lklbWebSite.Text = "http://www.vendor-n.example/";
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ": ISM-DM40";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ": Copyright (C) 2016 ELRILOR";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ": ELRILOR CO., LTD";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(128, 128);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(130, 35);
                fmAboutSet.lbWebSiteMore.Visible = true;
            }
            else if (System.Windows.Forms.Application.ProductName == "ISM-ZS60")
            {
                fmAboutSet.ShowIcon = false;
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.ELRILOR_ISM_DM40;
                fmAboutSet.lklbWebSite.Text = "http://www.vendor-n.example/";
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ": ISM-ZS60";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ": Copyright (C) 2016 ELRILOR";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ": ELRILOR CO., LTD";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(128, 128);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(130, 35);
                fmAboutSet.lbWebSiteMore.Visible = true;
            }
            else if (System.Windows.Forms.Application.ProductName == "GARVENEX-WIFI")
            {
                // Same pattern as the two branches above, with its own bundled logo in a 100 x 100
                // box at (130, 35).
                fmAboutSet.ShowIcon = false;
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.GARVENEX_WIFI_Png;
                fmAboutSet.lklbWebSite.Text = " http://www.vendor-o.example/";
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ": GARVENEX-WIFI";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ": 示例六射箭器材有限公司";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ": 示例六射箭器材有限公司";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(100, 100);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(130, 35);
                fmAboutSet.lbWebSiteMore.Visible = true;
            }
            else if (System.Windows.Forms.Application.ProductName == "PTI Micro Capture")
            {
                // Same pattern again, with a 168 x 63 logo box at (115, 55).
                fmAboutSet.ShowIcon = false;
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.PTI_Micro_CaptureLoGo;
                fmAboutSet.lklbWebSite.Text = " http://www.vendor-p.example/";
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ": PTI Micro Capture";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ": 示例七电子技术有限公司";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ": 示例七电子技术有限公司";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(168, 63);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(115, 55);
                fmAboutSet.lbWebSiteMore.Visible = true;
            }
            else if (System.Windows.Forms.Application.ProductName == "SPI Microscope")
            {
                // ShowIcon is set to true explicitly, so the title-bar icon shows for this
                // product.
                fmAboutSet.ShowIcon = true;
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.SPI_Microscope;
                fmAboutSet.lklbWebSite.Text = " https://www.vendor-e.example/ ";
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ": SPI Microscope";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ": Vendor E Instrument, Inc.™";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ": Vendor E Instrument, Inc.™";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(200, 70);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(95, 50);
                fmAboutSet.lbWebSiteMore.Visible = true;
            }
            else if (System.Windows.Forms.Application.ProductName == "BelveVio Micro Capture")
            {
                // The link is set to a blank and hidden, and the more-info label is hidden too.
                fmAboutSet.ShowIcon = true;
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.BelveVio_Micro_Capture_1_PNG;
                fmAboutSet.lklbWebSite.Text = " ";
                fmAboutSet.lklbWebSite.Visible = false;
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ": BelveVio Micro Capture";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ": 示例八光电仪器设备有限公司";
                fmAboutSet.lbCopyRight.Visible = false;
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ": 示例八光电仪器设备有限公司";
                fmAboutSet.lbCompany.Location = fmAboutSet.lbCopyRight.Location;
                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(100, 100);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(135, 38);
                fmAboutSet.lbWebSiteMore.Visible = false;
            }
            else if (System.Windows.Forms.Application.ProductName == "CYDEVIO CAM")
            {
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.CYDEVIO_LOGO;
                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(150, 40);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(120, 50);

                fmAboutSet.lklbWebSite.Text = "";
                fmAboutSet.lklbWebSite.Visible = false;
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ": CYDEVIO CAM";
                fmAboutSet.lbCopyRight.Visible = false;
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ": CYDEVIO e.K.";
                // The company line moves 25 pixels up from wherever it is now, so Y 210 becomes
                // 185. The move is relative: each further call of this method lifts it another 25
                // pixels.
                fmAboutSet.lbCompany.Location = new Point(fmAboutSet.lbCompany.Location.X, fmAboutSet.lbCompany.Location.Y - 25);
                fmAboutSet.lbWebSiteMore.Visible = false;

                // Turns on the contact block: an address caption, three further lines whose text
                // is left as designed, an e-mail line and a homepage caption. The captions come
                // from the language file.
                fmAboutSet.CYDEVIO1address.Visible = true;
                fmAboutSet.CYDEVIO1address.Text = oLang.oReadLangFromIni("AboutForm", "Text_CYDEVIO1address") + ": ";
                fmAboutSet.CYDEVIO2.Visible = true;
                fmAboutSet.CYDEVIO3.Visible = true;
                fmAboutSet.CYDEVIO4.Visible = true;
                fmAboutSet.CYDEVIO5email.Visible = true;
                fmAboutSet.CYDEVIO5email.Text = oLang.oReadLangFromIni("AboutForm", "Text_CYDEVIO5email") + ": info@vendor-h.example";
                fmAboutSet.CYDEVIO6homepage.Visible = true;
                fmAboutSet.CYDEVIO6homepage.Text = oLang.oReadLangFromIni("AboutForm", "Text_CYDEVIO6homepage") + ":";
                fmAboutSet.CYDEVIO7.Visible = true;
                // The homepage link is placed right after its caption, keeping its own Y. X is the
                // caption's X plus its current Width, so a caption at X 40 that is 70 wide puts
                // the link at X 110. The caption's width is read after its text was set above.
                fmAboutSet.CYDEVIO7.Location = new Point(fmAboutSet.CYDEVIO6homepage.Location.X + fmAboutSet.CYDEVIO6homepage.Width, fmAboutSet.CYDEVIO7.Location.Y);
            }
            else if (System.Windows.Forms.Application.ProductName == "MelbeTor-O")
            {
                // Same header layout as the branch above, with its own logo and company line, and
                // the company line again moved 25 pixels up.
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.MELBETOR_O_LOGO;
                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(150, 40);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(120, 50);

                fmAboutSet.lklbWebSite.Text = "";
                fmAboutSet.lklbWebSite.Visible = false;
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ": MelbeTor-O";
                fmAboutSet.lbCopyRight.Visible = false;
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ": Vendor D Ltd";
                fmAboutSet.lbCompany.Location = new Point(fmAboutSet.lbCompany.Location.X, fmAboutSet.lbCompany.Location.Y - 25);
                fmAboutSet.lbWebSiteMore.Visible = false;

                // Only the e-mail and homepage rows are used here. Each is lifted 80 pixels from
                // its current position.
                fmAboutSet.CYDEVIO5email.Visible = true;
                fmAboutSet.CYDEVIO5email.Text = oLang.oReadLangFromIni("AboutForm", "Text_CYDEVIO5email") + ": sales@vendor-d.example";
                fmAboutSet.CYDEVIO5email.Location = new Point(fmAboutSet.CYDEVIO5email.Location.X, fmAboutSet.CYDEVIO5email.Location.Y - 80);
                fmAboutSet.CYDEVIO6homepage.Visible = true;
                fmAboutSet.CYDEVIO6homepage.Location = new Point(fmAboutSet.CYDEVIO6homepage.Location.X, fmAboutSet.CYDEVIO6homepage.Location.Y - 80);
                fmAboutSet.CYDEVIO6homepage.Text = oLang.oReadLangFromIni("AboutForm", "Text_CYDEVIO6homepage") + ":";
                fmAboutSet.CYDEVIO7.Text = "http://www.vendor-d.example";
                fmAboutSet.CYDEVIO7.Visible = true;
                // X is taken from the homepage caption after the line above has moved it, so that
                // move must come first. Y is the link's own current Y minus 80, so 300 becomes
                // 220.
                fmAboutSet.CYDEVIO7.Location = new Point(fmAboutSet.CYDEVIO6homepage.Location.X + fmAboutSet.CYDEVIO6homepage.Width, fmAboutSet.CYDEVIO7.Location.Y - 80);
            }
            else if (System.Windows.Forms.Application.ProductName == "Oasis Scientific")
            {
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.Oasis;
                fmAboutSet.lklbWebSite.Text = "http://www.vendor-f.example";
                fmAboutSet.lklbWebSite.Location = new Point(40, 250);
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":Oasis Scientific";
                fmAboutSet.lbCopyRight.Visible = false;
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":Vendor F Inc.";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(220, 70);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(100, 50);
                fmAboutSet.lbWebSiteMore.Visible = false;
            }
            else if (System.Windows.Forms.Application.ProductName == "SKYE View")
            {
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.SkypeViewSplashscreen;
                fmAboutSet.lklbWebSite.Text = "";
                fmAboutSet.lklbWebSite.Visible = false;
                fmAboutSet.lklbWebSite.Location = new Point(40, 250);
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":";
                fmAboutSet.lbProduct.Visible = false;
                fmAboutSet.lbCopyRight.Visible = false;
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(378, 270);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(10, 60);
                fmAboutSet.lbWebSiteMore.Visible = false;
                fmAboutSet.lbVersion.Visible = false;
                fmAboutSet.lbCompany.Visible = false;
            }
            else if (System.Windows.Forms.Application.ProductName == "西格图像采集系统")
            {
                // Setting Image to null clears whatever picture the box held, so no logo is drawn
                // for this product.
                fmAboutSet.fmpbAboutCompanyLogo.Image = null;
                fmAboutSet.lklbWebSite.Text = "http://www.vendor-q.example";

                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":示例九图像采集系统";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":示例九光电科技有限公司";

                if (frame.LangFileName == "0x0804.ini")
                {
                    fmAboutSet.lbCopyRight.Text = "电话: 4000-000-000";
                }
                else
                {
                    fmAboutSet.lbCopyRight.Text = "Tel: 4000-000-000";
                }
            }
            else if (System.Windows.Forms.Application.ProductName == "LIOO光学显微镜相机")
            {
                // Bundled logo in a 180 x 60 box at (100, 50). The phone line picks its text by
                // language file name, as in the branch above.
                fmAboutSet.lklbWebSite.Text = " http://vendor-r.example";
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.LIOO光学png;
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":LIOO光学显微镜相机";

                if (frame.LangFileName == "0x0804.ini")
                {
                    fmAboutSet.lbCopyRight.Text = "电话: 010-00000000";
                }
                else
                {
                    fmAboutSet.lbCopyRight.Text = "Tel: 010-00000000";
                }

                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":示例十商贸有限公司";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(180, 60);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(100, 50);
            }
            else if (System.Windows.Forms.Application.ProductName == "Symerix Sync")
            {
                fmAboutSet.lklbWebSite.Text = "http://www.vendor-s.example/";

                // The dialog icon comes from an .ico file next to the company logo. Its path is
                // the logo's directory, a backslash, the logo's name without extension, then
                // ".ico", so C:\Data\logo.png leads to C:\Data\logo.ico. The Icon constructor
                // throws if that file can't be read, and the remaining lines of the branch are
                // then skipped.
                string logoPath = Path.GetDirectoryName(frame.CompanyLogoPath);
                string logoName = Path.GetFileNameWithoutExtension(frame.CompanyLogoPath);

                fmAboutSet.Icon = new Icon(logoPath + "\\" + logoName + ".ico");
                // These four lines use fixed English captions instead of the localized ones, so
                // they don't change with the language file.
                fmAboutSet.lbProduct.Text = "Name:Symerix Sync";
                fmAboutSet.lbCopyRight.Text = "Copyright:©2016 All rights reserved";
                fmAboutSet.lbCompany.Text = "Company:Sytera Technologies Ltd";
                fmAboutSet.lbVersion.Text = "Version:" + frame.VerMajor + "." + frame.VerMinor;

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(90, 90);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(140, 45);
                // The more-info label gets fixed text, and the e-mail label is shown.
                fmAboutSet.lbWebSiteMore.Text = "Please visite the following link to get more";
                fmAboutSet.lbEmail.Visible = true;
            }
            else if (System.Windows.Forms.Application.ProductName == "dorrevex")
            {
                // Bundled logo, with the link blanked and hidden and the more-info and e-mail
                // labels hidden. The version caption is fixed English, while the product and
                // company lines keep their localized captions.
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.派特美;
                fmAboutSet.lklbWebSite.Text = "";
                fmAboutSet.lklbWebSite.Visible = false;
                fmAboutSet.lbCopyRight.Text = "Copyright (C) 2014 dorrevex";
                fmAboutSet.lbVersion.Text = "Version:" + frame.VerMajor + "." + frame.VerMinor;

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(90, 90);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(140, 45);
                fmAboutSet.lbWebSiteMore.Text = "Please visite the following link to get more";
                fmAboutSet.lbWebSiteMore.Visible = false;
                fmAboutSet.lbEmail.Visible = false;
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":示例十一";
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":示例十一生物科技有限公司";
                
            }
            else if (System.Windows.Forms.Application.ProductName == "Symerix Pro")
            {
                // Lays the dialog out centred. Each control's X becomes half the form's width
                // minus half its own width, using integer division, and its Y is kept. For a
                // 400-wide form and a 151-wide label that is 200 - 75 = 125. Each centring reads
                // the control's Width at that moment, so it follows the text or size change made
                // just before it.
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.Symerix_Pro_Png;
                fmAboutSet.lklbWebSite.Text = "http://www.vendor-s.example/";
                fmAboutSet.lklbWebSite.Location = new Point(fmAboutSet.Width/2 - fmAboutSet.lklbWebSite.Width/2, fmAboutSet.lklbWebSite.Location.Y);
                // The product line carries the version itself, which is why the separate version
                // line is hidden further down.
                fmAboutSet.lbProduct.Text = "Symerix Pro " + frame.VerMajor + "."+ frame.VerMinor;
                fmAboutSet.lbProduct.Location = new Point(fmAboutSet.Width / 2 - fmAboutSet.lbProduct.Width / 2, fmAboutSet.lbProduct.Location.Y);
                fmAboutSet.lbCopyRight.Text = "©2019 All rights reserved";
                fmAboutSet.lbCopyRight.Location = new Point(fmAboutSet.Width / 2 - fmAboutSet.lbCopyRight.Width / 2, fmAboutSet.lbCopyRight.Location.Y);
                fmAboutSet.lbCompany.Text = "Sytera Technologies Ltd"; 
                fmAboutSet.lbCompany.Location = new Point(fmAboutSet.Width / 2 - fmAboutSet.lbCompany.Width / 2, fmAboutSet.lbCompany.Location.Y);
                fmAboutSet.lbVersion.Visible = false;
                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(80, 80);
                // The logo is resized to 80 x 80 first, so the centring uses the new width. For a
                // 400-wide form that gives 200 - 40 = 160.
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(fmAboutSet.Width / 2 - fmAboutSet.fmpbAboutCompanyLogo.Width / 2, fmAboutSet.fmpbAboutCompanyLogo.Location.Y);
                fmAboutSet.lbWebSiteMore.Text = "Please visit the following link to get more";
                fmAboutSet.lbWebSiteMore.Location = new Point(fmAboutSet.Width / 2 - fmAboutSet.lbWebSiteMore.Width / 2, fmAboutSet.lbWebSiteMore.Location.Y);
                fmAboutSet.lbEmail.Visible = true;
                fmAboutSet.lbEmail.Location = new Point(fmAboutSet.Width / 2 - fmAboutSet.lbEmail.Width / 2, fmAboutSet.lbEmail.Location.Y);
            }
            else if (System.Windows.Forms.Application.ProductName == "Selvalix Capture")
            {
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.Selvalix_Capture;
                fmAboutSet.lklbWebSite.Visible = false;
                fmAboutSet.lklbWebSite.Location = new Point(40, 250);
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":Selvalix Capture";
                fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ":";
                fmAboutSet.lbCopyRight.Visible = false;
                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":";
                fmAboutSet.lbCompany.Visible = false;

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(220, 70);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(100, 50);
                fmAboutSet.lbWebSiteMore.Visible = false;
                fmAboutSet.CYDEVIO5email.Visible = true;
                fmAboutSet.CYDEVIO5email.Location = new Point(fmAboutSet.CYDEVIO5email.Location.X, fmAboutSet.CYDEVIO5email.Location.Y - 100);
                fmAboutSet.CYDEVIO5email.Text = oLang.oReadLangFromIni("AboutForm", "Text_CYDEVIO5email") + ": sales@vendor-g.example";
                fmAboutSet.CYDEVIO6homepage.Visible = true;
                fmAboutSet.CYDEVIO6homepage.Text = oLang.oReadLangFromIni("AboutForm", "Text_CYDEVIO6homepage") + ":";
                fmAboutSet.CYDEVIO6homepage.Location = new Point(fmAboutSet.CYDEVIO6homepage.Location.X, fmAboutSet.CYDEVIO6homepage.Location.Y - 100);
                fmAboutSet.CYDEVIO7.Text = "http://www.vendor-g.example";
                // The link first moves 100 pixels up from its own Y. The next assignment then sets
                // X just right of the homepage caption and keeps that lifted Y, so these two lines
                // must stay in this order. Like the other relative moves, each further call of
                // this method lifts these rows again.
                fmAboutSet.CYDEVIO7.Location = new Point(fmAboutSet.CYDEVIO7.Location.X, fmAboutSet.CYDEVIO7.Location.Y - 100);
                fmAboutSet.CYDEVIO7.Visible = true;
                fmAboutSet.CYDEVIO7.Location = new Point(fmAboutSet.CYDEVIO6homepage.Location.X + fmAboutSet.CYDEVIO6homepage.Width, fmAboutSet.CYDEVIO7.Location.Y);

            }
            else if (System.Windows.Forms.Application.ProductName == "LIOO光学")
            {
                // Same layout and logo resource as the earlier branch that uses it, apart from the
                // product text and link address. The phone line again depends on the language file
                // name.
                fmAboutSet.lklbWebSite.Text = "http://vendor-r.example/";
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.LIOO光学png;
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":LIOO光学";
                if (frame.LangFileName == "0x0804.ini")
                {
                    fmAboutSet.lbCopyRight.Text = "电话: 010-00000000";
                }
                else
                {
                    fmAboutSet.lbCopyRight.Text = "Tel: 010-00000000";
                }

                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":示例十商贸有限公司";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(180, 60);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(100, 50);
            }
            else if (System.Windows.Forms.Application.ProductName == "山东友谊体育")
            {
                // Bundled logo in a 100 x 100 box at (100, 40), with the phone line chosen by
                // language file name as in the branches above.
                fmAboutSet.lklbWebSite.Text = "http://www.vendor-t.example/";
                fmAboutSet.fmpbAboutCompanyLogo.Image = Veltetec.Properties.Resources.友谊体育APP图标White;
                fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":示例十二体育";
                if (frame.LangFileName == "0x0804.ini")
                {
                    fmAboutSet.lbCopyRight.Text = "电话: +86-000-0000000";
                }
                else
                {
                    fmAboutSet.lbCopyRight.Text = "Tel: +86-000-0000000";
                }

                fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":示例十二体育器材有限公司";

                fmAboutSet.fmpbAboutCompanyLogo.BackgroundImageLayout = ImageLayout.Stretch;
                fmAboutSet.fmpbAboutCompanyLogo.Size = new Size(100, 100);
                fmAboutSet.fmpbAboutCompanyLogo.Location = new Point(100, 40);
            }
        }
    }
}
