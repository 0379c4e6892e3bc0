/*
 * Switches the main form from the document view to the live video preview page. If a thumbnail
 * view button is active it is released and its list view applied. The measuring-result text is
 * swapped: the document text is parked on the frame and the video text is loaded. The frame then
 * gets references to this form's video controls. The preview toggles and tool tabs are reset to
 * match the selected camera. Finally every visible document window is hidden, and only the
 * selected camera's window is re-enabled through KoAllowRecvCompasses.
 */
using System.Data.OleDb;
using System.Windows.Forms;
using MSWord = Microsoft.Office.Interop.Word;
using System.Net.Sockets;
using Veltetec.oComponent;
using Veltetec.oTool;
using Veltetec.oComponent.Utility.Enum;
using Veltetec.oTool.DoclistView;
using Veltetec.oTool.TheLowerToolbar;
using UvcCam;
using Veltetec.oTool.TheUpperToolbar;
using Veltetec.oTool.toolsBox;
using Veltetec.oTool.DocUpperbarbox;
using AppSetZentatoId;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        private void InitPreviewPageUI(FrameClass frame)
        {
            // When neither thumbnail button is selected the list view is left alone. Otherwise
            // each selected button is cleared and its view applied (Bt0 to details, Bt1 to large
            // icons), and only then are the tools re-enabled.
            if ((!DoclistThumbnail.Bt1.Selected) && (!DoclistThumbnail.Bt0.Selected))
            {

            }
            else
            {
                if (DoclistThumbnail.Bt0.Selected)
                {
                    DoclistThumbnail.Bt0.Selected = false;
                    DoclistViewDetails();
                }
                if (DoclistThumbnail.Bt1.Selected)
                {
                    DoclistThumbnail.Bt1.Selected = false;
                    DoclistViewLargeIcon();
                }
                SetToolEnabled_True();
            }
            FindControl(objectTool);
            FindControl(DocobjectTool);
            FindControl(tabPage);
            // Only the build whose product name matches this string hides the video device
            // selector; every other build shows it.
            if (Application.ProductName == "Anyty Mini Scan")
            {
                cbVideoDevice.Visible = false;
            }
            else
            {
                cbVideoDevice.Visible = true;
            }
            DoctoolEdit.Visible = false;
            DoclistThumbnail.Visible = false;
            // The document-side measuring text and the selected document window's file path are
            // stored on the frame before the box is overwritten with the video-side text.
            // CurFilePath needs a valid wnds.SelectedWindowIndex here.
            if (tbResult.Text != null)
            {
                this.frame.DocSaveMeasuringData = tbResult.Text;
                this.frame.DocSaveMeasuringDataPic = this.frame.CurFilePath[wnds.SelectedWindowIndex];
            }
            tbResult.Text = this.frame.VideoSaveMeasuringData;
            tbResult.SelectionStart = 0; tbResult.SelectionLength = 0;
            // These assignments give code that only holds the frame a way to reach this form's
            // video selector, toolbars and drawing controls.
            frame.camUiCtl.cbUvcEnum = cbVideoDevice;
            frame.VideoTool = videoTool;
            frame.BtSplitVideo = theLowerToolbar.SplitVideoScreen;
            frame.VideoParam = videoParam;
            frame.drawTool = drawTool;
            frame.drawsetting = drawsetting;
            frame.InsertFontPic = insertFontPic;
            frame.TheLowerToolbar = theLowerToolbar;
            t_imagefilters.Enabled = false;
            if (frame.bShowCrossRule[0])
            {
                DoccrossRulesetting.BtCrossRule.Selected = true;
            }
            else
            {
                DoccrossRulesetting.BtCrossRule.Selected = false;
            }
            ReSetInitAlltools();
            // Both preview toggles are cleared first, so with no selected camera neither stays
            // checked. With a camera, exactly one is checked, chosen by whether it is currently
            // previewing.
            t_StopPreview.Checked = false;
            t_Preview.Checked = false;
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.VideoStatus == VideoStatus.Previewing)
                {
                    t_Preview.Checked = true;
                    t_StopPreview.Checked = false;
                }
                else
                {
                    t_Preview.Checked = false;
                    t_StopPreview.Checked = true;
                }
            }
            OnSetVideoTool(frame);
            btPrePictrue.Visible = false; btNextPicture.Visible = false;
            tabTool.SelectedTab = tabTool.TabPages[0];
            tabLowerToolbar.SelectedTab = tabLowerToolbar.TabPages[0];
            tabUpperToolbar.SelectedTab = tabUpperToolbar.TabPages[0];
            tabUpperToolbar1.SelectedTab = tabUpperToolbar1.TabPages[0];
            Page0.Enabled = Page1.Enabled = true;
            // The tool-tab handler is called directly with null event args so that it applies the
            // tab just selected above.
            VideoTool_SelectedIndexChanged(this, null);

            if (IsIPCAM_mode == 0)
            {
                pb_SSKDK0.Visible = MultipleScreen.Visible = true;
            }//关闭两幅窗口
            // Each visible document window is hidden and sent 0. Afterwards only the selected
            // camera's own window, when both the camera and its window exist, is sent 1.
            foreach (int i in wnds.VisibleWindowIndex)
            {
                wnds.KoWindows[i].Visible = false;
                wnds.KoWindows[i].KoAllowRecvCompasses(0);
            }
            if (this.frame.SelectedCam != null)
            {
                if (this.frame.SelectedCam.KoWnd != null)
                {
                    this.frame.SelectedCam.KoWnd.KoAllowRecvCompasses(1);
                }
            }
            wnds.BindWindow = false;
        }
    }
    
}
