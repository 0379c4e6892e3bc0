/*
 * Document-mode toolbar handlers for the main form. Each one turns a toolbar's SelectedIndex into
 * calls on the AxKoDraw windows in wnds.KoWindows. Some calls go to every window, for example to
 * set a function mode and an entity or erase type. Others act only on the window at
 * wnds.SelectedWindowIndex, for example to pick a tool or apply an effect. The handlers share
 * wnds, tabBar, toolEarse, the per-window Measured_ lists, and the single-instance dialogs cf and
 * SetScaleform. Several handlers call FindControl on the same three controls before acting, and a
 * few first look for running processes by name.
 */
using Veltetec.oComponent;
using Veltetec.oTool.TheUpperToolbar;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AxKoDrawLib;
using ZentatoType;

namespace Veltetec
{
	public partial class MainForm : KoPaLayoutForm, IMessageFilter
	{
		/// <summary>
		/// Sends the color picker's Alpha to every window. The first parameter pair depends on
		/// KodarwParam: normally it is (KodarwParam, argSetLineWidth), but when KodarwParam is
		/// argSetBackColor the pair becomes (argSetAlpha, argSetBackColor). A second pass then
		/// writes five fixed parameter ids to every window, whatever KodarwParam is.
		/// </summary>
		private void DocTeLineParentValue()
		{
			EDrawArgument argcolor2nd = KodarwParam;
			EDrawArgument arglinewidth = EDrawArgument.argSetLineWidth;
			// For example, KodarwParam == argSetBackColor sends KoSetParam((int)argSetAlpha,
			// (int)argSetBackColor, Alpha); any other value sends KoSetParam((int)KodarwParam,
			// (int)argSetLineWidth, Alpha).
			if (KodarwParam == EDrawArgument.argSetBackColor)
			{
				argcolor2nd = EDrawArgument.argSetAlpha;
				arglinewidth = EDrawArgument.argSetBackColor;
			}
			foreach (AxKoDraw pn in wnds.KoWindows)
			{
				AxKoDraw axKoDraw = pn;
				axKoDraw.KoSetParam((int)argcolor2nd, (int)arglinewidth, Docdrawsetting.KoColorPicker.Alpha);
			}
			// This pass starts only after every window has had the first call, and it uses the
			// same Alpha value with the fixed ids 25, 24, 27, 26 and 28, each paired with 2.
			foreach (AxKoDraw pn2 in wnds.KoWindows)
			{
				AxKoDraw axKoDraw2 = pn2;
				axKoDraw2.KoSetParam(25, 2, Docdrawsetting.KoColorPicker.Alpha);
				axKoDraw2.KoSetParam(24, 2, Docdrawsetting.KoColorPicker.Alpha);
				axKoDraw2.KoSetParam(27, 2, Docdrawsetting.KoColorPicker.Alpha);
				axKoDraw2.KoSetParam(26, 2, Docdrawsetting.KoColorPicker.Alpha);
				axKoDraw2.KoSetParam(28, 2, Docdrawsetting.KoColorPicker.Alpha);
			}
		}

		/// <summary>
		/// The draw settings panel forwards its sender unchanged to the shared
		/// AllTeLineParent_SetValue.
		/// </summary>
		private void DocdrawsetTeLineParent_ValueChaned(object sender, EventArgs e)
		{
			AllTeLineParent_SetValue(sender);
		}

		/// <summary>
		/// The measure settings panel uses the same shared handler as the draw panel, so a change
		/// in either panel takes the same path.
		/// </summary>
		private void DocmeasuresetTeLineParent_ValueChaned(object sender, EventArgs e)
		{
			AllTeLineParent_SetValue(sender);
		}

		/// <summary>
		/// Eraser toolbar. Indices 0 to 3 reset all tools and mark the matching button. If tabBar
		/// is on page 0, the work is handed to toolEarse. Otherwise every window gets function mode
		/// 5 and an erase type. Index 4 clears the selected window instead. Any other index returns
		/// at once.
		/// </summary>
		private void DoctoolEarse_SelectedIndexChanged(object sender, EventArgs e)
		{
			int index = DoctoolEarse.SelectedIndex;
			switch (index)
			{
			default:
				return;
			case 0:
				ReSetInitAlltools();
				DoctoolEarse.Bt0.Selected = true;
				if (tabBar.SelectedIndex == 0)
				{
					// toolEarse gets the same index, and then its handler is called directly with
					// a null EventArgs, so that handler must not depend on e.
					toolEarse.SelectedIndex = 0;
					toolEarse_SelectedIndexChanged(toolEarse, null);
					break;
				}
				foreach (AxKoDraw pn in wnds.KoWindows)
				{
					AxKoDraw axKoDraw = pn;
					axKoDraw.KoSetFunctionMode(5);
					axKoDraw.KoSetEarseType(0);
				}
				break;
			case 1:
				ReSetInitAlltools();
				DoctoolEarse.Bt1.Selected = true;
				if (tabBar.SelectedIndex == 0)
				{
					toolEarse.SelectedIndex = 1;
					toolEarse_SelectedIndexChanged(toolEarse, null);
					break;
				}
				// The erase type is not the toolbar index: index 0 sends 0, index 1 sends 4, index
				// 2 sends 3 and index 3 sends 2.
				foreach (AxKoDraw pn2 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw2 = pn2;
					axKoDraw2.KoSetFunctionMode(5);
					axKoDraw2.KoSetEarseType(4);
				}
				break;
			case 2:
				ReSetInitAlltools();
				DoctoolEarse.Bt2.Selected = true;
				if (tabBar.SelectedIndex == 0)
				{
					toolEarse.SelectedIndex = 2;
					toolEarse_SelectedIndexChanged(toolEarse, null);
					break;
				}
				foreach (AxKoDraw pn3 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw3 = pn3;
					axKoDraw3.KoSetFunctionMode(5);
					axKoDraw3.KoSetEarseType(3);
				}
				break;
			case 3:
				ReSetInitAlltools();
				DoctoolEarse.Bt3.Selected = true;
				if (tabBar.SelectedIndex == 0)
				{
					toolEarse.SelectedIndex = 3;
					toolEarse_SelectedIndexChanged(toolEarse, null);
					break;
				}
				foreach (AxKoDraw pn4 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw4 = pn4;
					axKoDraw4.KoSetFunctionMode(5);
					axKoDraw4.KoSetEarseType(2);
				}
				break;
			// Unlike indices 0 to 3, this case does not call ReSetInitAlltools and does not mark a
			// button.
			case 4:
				if (tabBar.SelectedIndex == 0)
				{
					toolEarse.SelectedIndex = 4;
					toolEarse_SelectedIndexChanged(toolEarse, null);
					break;
				}
				// Only the selected window is operated on and reset, and the result text box is
				// emptied before the per-window lists are cleared.
				wnds.KoWindows[wnds.SelectedWindowIndex].KoEntityOperate(20, 0);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoResetStatus();
				tbResult.Text = "";
				// index is reused to hold the window number. Windows 0 to 3 each own an output
				// list and a delSave list; for example, SelectedWindowIndex 2 clears
				// Measured_output3 and Measured_delSave3. For a window number above 3 the method
				// returns, so the window is reset but no list is touched.
				index = wnds.SelectedWindowIndex;
				switch (index)
				{
				default:
					return;
				case 0:
					Measured_output1.Clear();
					Measured_delSave1.Clear();
					break;
				case 1:
					Measured_output2.Clear();
					Measured_delSave2.Clear();
					break;
				case 2:
					Measured_output3.Clear();
					Measured_delSave3.Clear();
					break;
				case 3:
					Measured_output4.Clear();
					Measured_delSave4.Clear();
					break;
				}
				break;
			}
		}

		/// <summary>
		/// The single checkbox DocCkRemoveBackground1 drives all four panels pnDoc1 to pnDoc4
		/// directly, not through wnds. Parameter 44 gets 1 when the box is checked and 0 when it is
		/// not.
		/// </summary>
		private void DocCkRemoveBackground_Click(object sender, EventArgs e)
		{
			if (DocCkRemoveBackground1.Checked)
			{
				pnDoc1.KoSetParam(44, 0, 1);
				pnDoc2.KoSetParam(44, 0, 1);
				pnDoc3.KoSetParam(44, 0, 1);
				pnDoc4.KoSetParam(44, 0, 1);
			}
			else
			{
				pnDoc1.KoSetParam(44, 0, 0);
				pnDoc2.KoSetParam(44, 0, 0);
				pnDoc3.KoSetParam(44, 0, 0);
				pnDoc4.KoSetParam(44, 0, 0);
			}
		}

		/// <summary>
		/// Document tools toolbar. After the three FindControl calls, indices 0 to 8 each pick a
		/// tool on the selected window only and set function mode 6 on it. Cases 0 and 5 to 8 pick
		/// the tool before setting the mode, and cases 1 to 4 set the mode first. An index outside
		/// 0 to 8 does nothing beyond the FindControl calls.
		/// </summary>
		private void DocToolsbar_SelectedIndexChanged(object sender, EventArgs e)
		{
			FindControl(objectTool);
			FindControl(DocobjectTool);
			FindControl(tabPage);
			switch (Doctoolsbar.SelectedIndex)
			{
			case 0:
			{
				// Every running process whose name is exactly "Recorder" is killed before
				// eToolRecorder is chosen. The == comparison is case-sensitive.
				Process[] processes = Process.GetProcesses();
				foreach (Process process in processes)
				{
					if (process.ProcessName == "Recorder")
					{
						process.Kill();
					}
				}
				eToolType etooltype = eToolType.eToolRecorder;
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool((int)etooltype);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
				break;
			}
			case 1:
				wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool(3);
				break;
			case 2:
				wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool(2);
				break;
			case 3:
				wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool(0);
				break;
			case 4:
				wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool(1);
				break;
			case 5:
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool(18);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
				break;
			case 6:
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool(14);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
				break;
			case 7:
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool(16);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
				break;
			case 8:
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool(17);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
				break;
			}
		}

		/// <summary>
		/// Starts tools\osk.exe under the application base directory, but only when that file
		/// exists. The call is ShellExecute with the "open" verb, empty parameters and directory,
		/// and 0 as the last argument. Any exception is swallowed, so a failed launch is not
		/// reported to the caller.
		/// </summary>
		private void ShelloskTool()
		{
			if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\tools\\osk.exe"))
			{
				try
				{
					ShellExecute(IntPtr.Zero, "open", AppDomain.CurrentDomain.BaseDirectory + "\\tools\\osk.exe", "", "", 0);
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Applies a picture effect to the selected window. The current file of that window must
		/// have an extension. Path.GetExtension gives null for a null path and "" when there is no
		/// extension, and either result shows message 30 and returns. For example, "scan" stops
		/// here, while "scan.bmp" gives ".bmp" and goes on.
		/// </summary>
		private void DocSpecialEffects_SelectedIndexChanged(object sender, EventArgs e)
		{
			FindControl(objectTool);
			FindControl(DocobjectTool);
			FindControl(tabPage);
			// This check runs outside the try block, so only the calls that apply the effect are
			// covered by the catch below.
			if (Path.GetExtension(frame.CurFilePath[wnds.SelectedWindowIndex]) == null || Path.GetExtension(frame.CurFilePath[wnds.SelectedWindowIndex]).ToLower() == "")
			{
				MsgFromIni2(30);
				return;
			}
			// The text color check and the color curve slider are reset before any effect is
			// applied. For indices outside 0 to 12 these resets are the only change.
			DocvideoAdj.CktextCorler.Checked = false;
			DocvideoAdj.TzColorCurves.Value = 0;
			try
			{
				int EffectA;
				int EffectB;
				// Each case sets function mode 6 and then calls KoApplyEffect(id, EffectA,
				// EffectB, 1). The effect id is not the index: for example, index 0 uses id 2 and
				// index 2 uses id 11. EffectA is 128 for index 1, 100 for index 6 and 0 everywhere
				// else, and EffectB is always 0.
				switch (DocspecialEffects.SelectedIndex)
				{
				case 0:
					EffectA = 0;
					EffectB = 0;
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoApplyEffect(2, EffectA, EffectB, 1);
					break;
				case 1:
					EffectA = 128;
					EffectB = 0;
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoApplyEffect(1, EffectA, EffectB, 1);
					break;
				case 2:
					EffectA = 0;
					EffectB = 0;
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoApplyEffect(11, EffectA, EffectB, 1);
					break;
				case 3:
					EffectA = 0;
					EffectB = 0;
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoApplyEffect(0, EffectA, EffectB, 1);
					break;
				case 4:
					EffectA = 0;
					EffectB = 0;
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoApplyEffect(7, EffectA, EffectB, 1);
					break;
				case 5:
					EffectA = 0;
					EffectB = 0;
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoApplyEffect(3, EffectA, EffectB, 1);
					break;
				case 6:
					EffectA = 100;
					EffectB = 0;
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoApplyEffect(12, EffectA, EffectB, 1);
					break;
				case 7:
					EffectA = 0;
					EffectB = 0;
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoApplyEffect(6, EffectA, EffectB, 1);
					break;
				case 8:
					EffectA = 0;
					EffectB = 0;
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoApplyEffect(9, EffectA, EffectB, 1);
					break;
				case 9:
					EffectA = 0;
					EffectB = 0;
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoApplyEffect(8, EffectA, EffectB, 1);
					break;
				case 10:
					EffectA = 0;
					EffectB = 0;
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoApplyEffect(10, EffectA, EffectB, 1);
					break;
				case 11:
					EffectA = 0;
					EffectB = 0;
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoApplyEffect(4, EffectA, EffectB, 1);
					break;
				case 12:
					EffectA = 0;
					EffectB = 0;
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoApplyEffect(5, EffectA, EffectB, 1);
					break;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Measurement toolbar. Indices 0 to 19 mark their button and set every window to function
		/// mode 0 with an entity type. Indices 1 to 19 also switch TabPicMes to page 1. Indices 20
		/// to 24 pick a tool on the selected window and set mode 6 on every window. Index 25 opens
		/// the scale dialog. Any other index does nothing.
		/// </summary>
		private void DocMeasure_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (Docmeasure.SelectedIndex)
			{
			case 0:
			{
				Docmeasure.Bt0.Selected = true;
				// Only one CalibrationForm exists at a time. A new one is made only when none
				// exists or the old one is disposed. CalibrationSetting runs after construction
				// and before Show, and Location is set after Show.
				if (cf == null || cf.IsDisposed)
				{
					cf = new CalibrationForm();
					CalibrationSetting();
					cf.Show(this);
					// The position is the main form's size minus the dialog's size; for example, a
					// 1280x800 form and a 300x200 dialog give (980, 600). The main form's own
					// position is not used.
					cf.Location = new Point(base.Width - cf.Width, base.Height - cf.Height);
				}
				foreach (AxKoDraw pn16 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw16 = pn16;
					axKoDraw16.KoSetFunctionMode(0);
					// Index 0 sets entity type 55 but, unlike indices 1 to 19, leaves TabPicMes
					// where it is.
					axKoDraw16.KoSetEntityType(55);
				}
				break;
			}
			case 1:
				Docmeasure.Bt1.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn13 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw13 = pn13;
					axKoDraw13.KoSetFunctionMode(0);
					axKoDraw13.KoSetEntityType(48);
				}
				break;
			case 2:
				Docmeasure.Bt2.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn11 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw11 = pn11;
					axKoDraw11.KoSetFunctionMode(0);
					axKoDraw11.KoSetEntityType(59);
				}
				break;
			case 3:
				Docmeasure.Bt3.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn9 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw9 = pn9;
					axKoDraw9.KoSetFunctionMode(0);
					axKoDraw9.KoSetEntityType(90);
				}
				break;
			case 4:
				Docmeasure.Bt4.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn7 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw7 = pn7;
					axKoDraw7.KoSetFunctionMode(0);
					axKoDraw7.KoSetEntityType(54);
				}
				break;
			case 5:
				Docmeasure.Bt5.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn5 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw5 = pn5;
					axKoDraw5.KoSetFunctionMode(0);
					axKoDraw5.KoSetEntityType(49);
				}
				break;
			case 6:
				Docmeasure.Bt6.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn3 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw3 = pn3;
					axKoDraw3.KoSetFunctionMode(0);
					axKoDraw3.KoSetEntityType(53);
				}
				break;
			case 7:
				Docmeasure.Bt7.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn2 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw2 = pn2;
					axKoDraw2.KoSetFunctionMode(0);
					axKoDraw2.KoSetEntityType(52);
				}
				break;
			case 8:
				Docmeasure.Bt8.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn in wnds.KoWindows)
				{
					AxKoDraw axKoDraw = pn;
					axKoDraw.KoSetFunctionMode(0);
					axKoDraw.KoSetEntityType(83);
				}
				break;
			case 9:
				Docmeasure.Bt9.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn15 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw15 = pn15;
					axKoDraw15.KoSetFunctionMode(0);
					axKoDraw15.KoSetEntityType(91);
				}
				break;
			case 10:
				Docmeasure.Bt10.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn14 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw14 = pn14;
					axKoDraw14.KoSetFunctionMode(0);
					axKoDraw14.KoSetEntityType(56);
				}
				break;
			case 11:
				Docmeasure.Bt11.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn12 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw12 = pn12;
					axKoDraw12.KoSetFunctionMode(0);
					axKoDraw12.KoSetEntityType(57);
				}
				break;
			case 12:
				Docmeasure.Bt12.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn10 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw10 = pn10;
					axKoDraw10.KoSetFunctionMode(0);
					axKoDraw10.KoSetEntityType(50);
				}
				break;
			case 13:
				Docmeasure.Bt13.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn8 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw8 = pn8;
					axKoDraw8.KoSetFunctionMode(0);
					axKoDraw8.KoSetEntityType(86);
				}
				break;
			case 14:
				Docmeasure.Bt14.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn6 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw6 = pn6;
					axKoDraw6.KoSetFunctionMode(0);
					axKoDraw6.KoSetEntityType(51);
				}
				break;
			case 15:
				Docmeasure.Bt15.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn4 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw4 = pn4;
					axKoDraw4.KoSetFunctionMode(0);
					axKoDraw4.KoSetEntityType(85);
				}
				break;
			case 16:
				Docmeasure.Bt16.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn in wnds.KoWindows)
				{
					AxKoDraw axKoDraw = pn;
					axKoDraw.KoSetFunctionMode(0);
					axKoDraw.KoSetEntityType(58);
				}
				break;
			case 17:
				Docmeasure.Bt17.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn17 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw17 = pn17;
					axKoDraw17.KoSetFunctionMode(0);
					axKoDraw17.KoSetEntityType(89);
				}
				break;
			case 18:
				Docmeasure.Bt18.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn18 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw18 = pn18;
					axKoDraw18.KoSetFunctionMode(0);
					axKoDraw18.KoSetEntityType(88);
				}
				break;
			case 19:
				Docmeasure.Bt19.Selected = true;
				TabPicMes.SelectedIndex = 1;
				foreach (AxKoDraw pn in wnds.KoWindows)
				{
					AxKoDraw axKoDraw = pn;
					axKoDraw.KoSetFunctionMode(0);
					axKoDraw.KoSetEntityType(87);
				}
				break;
			// Indices 20 to 24 do not mark a button. The tool is picked on the selected window
			// only, but mode 6 is set on every window.
			case 20:
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool(6);
				foreach (AxKoDraw pn19 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw19 = pn19;
					axKoDraw19.KoSetFunctionMode(6);
				}
				break;
			case 21:
			{
				// If a process named "wbRuler" is already running, the method returns without
				// picking tool 8 or changing any mode.
				Process[] processes = Process.GetProcesses();
				foreach (Process process in processes)
				{
					if (process.ProcessName == "wbRuler")
					{
						return;
					}
				}
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool(8);
				foreach (AxKoDraw pn20 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw20 = pn20;
					axKoDraw20.KoSetFunctionMode(6);
				}
				break;
			}
			case 22:
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool(5);
				foreach (AxKoDraw pn21 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw21 = pn21;
					axKoDraw21.KoSetFunctionMode(6);
				}
				break;
			case 23:
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool(4);
				foreach (AxKoDraw pn22 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw22 = pn22;
					axKoDraw22.KoSetFunctionMode(6);
				}
				break;
			case 24:
			{
				// Like the "wbRuler" case: an existing "Compasses" process makes the method
				// return, whereas the document toolbar kills its "Recorder" process.
				Process[] processes = Process.GetProcesses();
				foreach (Process process in processes)
				{
					if (process.ProcessName == "Compasses")
					{
						return;
					}
				}
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool(7);
				foreach (AxKoDraw pn23 in wnds.KoWindows)
				{
					AxKoDraw axKoDraw23 = pn23;
					axKoDraw23.KoSetFunctionMode(6);
				}
				break;
			}
			case 25:
				// Same single-instance rule as the calibration dialog: SetScaleFormInit runs on a
				// new SetScaleForm before it is shown, and an open one is left as it is.
				if (SetScaleform == null || SetScaleform.IsDisposed)
				{
					SetScaleform = new SetScaleForm();
					SetScaleFormInit();
					SetScaleform.Show(this);
				}
				break;
			}
		}
	}
}
