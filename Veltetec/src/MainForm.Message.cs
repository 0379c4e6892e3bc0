/*
 * Runs a two-step capture dialog and restores the camera's capture settings when a dialog closes.
 * SingleCamFull_TopBottomSetting styles and localizes camFullopBottom, wires its handlers and
 * locks the preview and snapshot resolution boxes. The two buttons then take turns. OK takes the
 * first snapshot in the SingleCamFull_TopBottom region and shows OK2. OK2 takes the next snapshot
 * and shows OK again. When the dialog closes, the resolution boxes are unlocked, except for the
 * two listed device id pairs, and the clip mode is reset from the videoAdj checkboxes.
 */
using Veltetec.oTool;
using System;
using System.Drawing;
using System.IO;
using System.Media;
using System.Threading;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec
{
	public partial class MainForm : KoPaLayoutForm, IMessageFilter
	{
		private void showform_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Settings are restored only when no earlier handler has cancelled the close. A
			// cancelled close leaves the camera in the state the dialog left it.
			if (!e.Cancel)
			{
				// The resolution boxes stay disabled for the two listed device id pairs. A box
				// that is hidden is never enabled.
				if (!this.frame.SelectedCam.IsDevice("04f2", "a003") && !this.frame.SelectedCam.IsDevice("04f2", "a002"))
				{
					if (this.videoAdj.CbSnapRes.Visible)
					{
						this.videoAdj.CbSnapRes.Enabled = true;
					}
					if (this.videoAdj.CbPreviewRes.Visible)
					{
						this.videoAdj.CbPreviewRes.Enabled = true;
					}
				}
				// The checkboxes are tested in a fixed order and only the first checked one is
				// applied. If none is checked, the camera keeps its current edge check and region.
				if (this.videoAdj.CkNoClip.Checked)
				{
					this.frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
					this.frame.SelectedCam.SnapShotRegion = SnapShotRegion.Full;
				}
				else if (this.videoAdj.CkSingleClip.Checked)
				{
					if (!(this.frame.SelectedCam.EdgeCheckStatus == EdgeCheckStatus.Auto))
					{
						this.frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
					}
					if (!(this.frame.SelectedCam.SnapShotRegion == SnapShotRegion.SingleClip))
					{
						this.frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;
					}
				}
				else if (this.videoAdj.CkMutilClip.Checked)
				{
					if (!(this.frame.SelectedCam.EdgeCheckStatus == EdgeCheckStatus.Auto))
					{
						this.frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
					}
					if (!(this.frame.SelectedCam.SnapShotRegion == SnapShotRegion.MutilClip))
					{
						this.frame.SelectedCam.SnapShotRegion = SnapShotRegion.MutilClip;
					}
				}
				else if (this.videoAdj.CkManualSingleClip.Checked)
				{
					// Manual single clip sends system messages to the video window and switches to
					// the hand cursor. The edge check status finishes as Manual and the region as
					// SingleClip.
					this.frame.SelectedCam.HwndSystemMsg = this.frame.SelectedCam.HwndVideo;
					this.frame.SelectedCam.CursorFunction = CursorFunction.Hand;
					if (!(this.frame.SelectedCam.EdgeCheckStatus == EdgeCheckStatus.Auto))
					{
						this.frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
					}
					if (!(this.frame.SelectedCam.EdgeCheckStatus == EdgeCheckStatus.Manual))
					{
						this.frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Manual;
					}
					if (!(this.frame.SelectedCam.SnapShotRegion == SnapShotRegion.SingleClip))
					{
						this.frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;
					}
				}
			}
		}

		public void SingleCamFull_TopBottomSetting()
		{
			// Making this form the owner keeps the dialog tied to the main window. The dialog also
			// takes the main form's colours, font and title.
			this.camFullopBottom.Owner = this;
			this.camFullopBottom.BackColor = this.BackColor;
			this.camFullopBottom.ForeColor = this.ForeColor;
			this.camFullopBottom.Label1.ForeColor = this.ForeColor;
			this.camFullopBottom.Label1.BackColor = this.BackColor;
			this.camFullopBottom.Font = this.frame.CurFont;
			this.camFullopBottom.Text = this.Text;
			this.camFullopBottom.Label1.Font = this.frame.CurFont;
			this.camFullopBottom.Label1.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_Label777");
			this.camFullopBottom.OK.Font = this.frame.CurFont;
			this.camFullopBottom.OK.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_OK");
			this.camFullopBottom.OK2.Font = this.frame.CurFont;
			this.camFullopBottom.OK2.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_OK2");
			this.camFullopBottom.ManualSingleClip.Font = this.frame.CurFont;
			this.camFullopBottom.ManualSingleClip.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_ManualSingleClip");
			// Every setup starts at the first step: OK is shown and OK2 is hidden.
			this.camFullopBottom.OK.Visible = true;
			this.camFullopBottom.OK2.Visible = false;
			// Each handler is removed before it is added, so calling this setup again does not
			// attach it twice. Attaching it twice would take double snapshots on one click.
			this.camFullopBottom.OK.Click -= camFullopBottomOK_Click;
			this.camFullopBottom.OK.Click += camFullopBottomOK_Click;
			this.camFullopBottom.OK2.Click -= camFullopBottomOK2_Click;
			this.camFullopBottom.OK2.Click += camFullopBottomOK2_Click;
			this.camFullopBottom.FormClosing -= camFullopBottom_FormClosing;
			this.camFullopBottom.FormClosing += camFullopBottom_FormClosing;
			// The visible resolution boxes are locked while the dialog is open.
			// camFullopBottom_FormClosing unlocks them again.
			if (this.videoAdj.CbPreviewRes.Visible)
			{
				this.videoAdj.CbPreviewRes.Enabled = false;
			}
			if (this.videoAdj.CbSnapRes.Visible)
			{
				this.videoAdj.CbSnapRes.Enabled = false;
			}
		}

		private void camFullopBottomOK_Click(object sender, EventArgs e)
		{
			// PDF output is refused with message 18. No snapshot is taken and the buttons stay on
			// the first step.
			if (this.videoAdj.CbSnapFileType.SelectedItem.ToString() == ".pdf")
			{
				this.MsgFromIni2(18);
				return;
			}
			// Blocks the UI thread for 300 ms before capturing. The resolution box must have a
			// selected item, or ToString on a null item throws.
			Thread.Sleep(300);
			this.frame.SelectedCam.SnapRes = this.videoAdj.CbSnapRes.SelectedItem.ToString();
			// The region is set here, before the first snapshot. OK2 does not set it again, so
			// later snapshots reuse it.
			this.frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleCamFull_TopBottom;
			if (File.Exists(".\\Res\\SnapVoice.wav"))
			{
				// PlaySync blocks until the sound has finished, so the sound always ends before
				// SnapShot runs.
				SoundPlayer soundPlayer = new SoundPlayer(Application.StartupPath + "\\Res\\SnapVoice.wav");
				soundPlayer.PlaySync();
			}
			this.frame.SelectedCam.SnapShot();
			// Swaps the buttons and the prompt so the next click goes to OK2.
			this.camFullopBottom.OK.Visible = false;
			this.camFullopBottom.OK2.Visible = true;
			this.camFullopBottom.Label1.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_Label888");
		}

		/// <summary>
		/// Takes the next snapshot with the region left by OK. It then returns the dialog to its
		/// first step, so the steps can repeat.
		/// </summary>
		private void camFullopBottomOK2_Click(object sender, EventArgs e)
		{
			this.frame.SelectedCam.SnapRes = this.videoAdj.CbSnapRes.SelectedItem.ToString();
			if (File.Exists(".\\Res\\SnapVoice.wav"))
			{
				SoundPlayer soundPlayer = new SoundPlayer(Application.StartupPath + "\\Res\\SnapVoice.wav");
				soundPlayer.PlaySync();
			}
			this.frame.SelectedCam.SnapShot();
			this.camFullopBottom.Label1.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_Label999");
			this.camFullopBottom.OK.Visible = true;
			this.camFullopBottom.OK2.Visible = false;
		}

		private void camFullopBottom_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Does the same restore as showform_FormClosing, run when camFullopBottom closes. It
			// also undoes the SingleCamFull_TopBottom region set by OK.
			if (!e.Cancel)
			{
				if (!this.frame.SelectedCam.IsDevice("04f2", "a003") && !this.frame.SelectedCam.IsDevice("04f2", "a002"))
				{
					if (this.videoAdj.CbSnapRes.Visible)
					{
						this.videoAdj.CbSnapRes.Enabled = true;
					}
					if (this.videoAdj.CbPreviewRes.Visible)
					{
						this.videoAdj.CbPreviewRes.Enabled = true;
					}
				}
				if (this.videoAdj.CkNoClip.Checked)
				{
					this.frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
					this.frame.SelectedCam.SnapShotRegion = SnapShotRegion.Full;
				}
				else if (this.videoAdj.CkSingleClip.Checked)
				{
					if (!(this.frame.SelectedCam.EdgeCheckStatus == EdgeCheckStatus.Auto))
					{
						this.frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
					}
					if (!(this.frame.SelectedCam.SnapShotRegion == SnapShotRegion.SingleClip))
					{
						this.frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;
					}
				}
				else if (this.videoAdj.CkMutilClip.Checked)
				{
					if (!(this.frame.SelectedCam.EdgeCheckStatus == EdgeCheckStatus.Auto))
					{
						this.frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
					}
					if (!(this.frame.SelectedCam.SnapShotRegion == SnapShotRegion.MutilClip))
					{
						this.frame.SelectedCam.SnapShotRegion = SnapShotRegion.MutilClip;
					}
				}
				else if (this.videoAdj.CkManualSingleClip.Checked)
				{
					this.frame.SelectedCam.HwndSystemMsg = this.frame.SelectedCam.HwndVideo;
					this.frame.SelectedCam.CursorFunction = CursorFunction.Hand;
					if (!(this.frame.SelectedCam.EdgeCheckStatus == EdgeCheckStatus.Auto))
					{
						this.frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
					}
					if (!(this.frame.SelectedCam.EdgeCheckStatus == EdgeCheckStatus.Manual))
					{
						this.frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Manual;
					}
					if (!(this.frame.SelectedCam.SnapShotRegion == SnapShotRegion.SingleClip))
					{
						this.frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;
					}
				}
			}
		}
	}
}
