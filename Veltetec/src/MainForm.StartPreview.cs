/*
 * Prepares the main form for a camera that is starting preview. StartPreview first fits the
 * selected camera's drawing window (KoWnd) over the video window, clears old measurement text and,
 * when a rotation angle is set, rebuilds the canvas at the rotated size. It then marks camUi as
 * previewing and fills the LED, exposure, focus, white-balance and scene controls from the
 * camera's property values and from the per-product INI file. When IsG3_FW is set it also runs
 * fixed sequences of Aperture, Pan and Roll writes. Most of the deeper setup runs only while
 * IsfirstStartPreview is true, and that flag is cleared as soon as the setup starts. Throughout,
 * an event handler is detached before a control is set from code and attached again afterwards, so
 * loading a value does not send it back to the camera as if the user had changed it.
 */
using AppSetZentatoId;
using AxKoDrawLib;
using Newtonsoft.Json;
using Veltetec.oComponent;
using Veltetec.oTool;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Media;
using System.Threading;
using System.Windows.Forms;

// 引入名称空间
using Veltetec.oComponent.Utility;
using System.IO.Ports;


namespace Veltetec
{
	public partial class MainForm : KoPaLayoutForm, IMessageFilter
	{
        /// <summary>
        /// Called with the UI object of the camera that is starting preview. Several steps read
        /// frame.SelectedCam rather than camUi, so the two are expected to refer to the same active
        /// camera.
        /// </summary>
        public void StartPreview(CamUi camUi)
		{
			// On the first preview with IsG3_FW set, the pb_SSKDK0 picture box and the
			// lbWiFiConond label are brought over the first split panel. The picture box is hidden
			// again near the end of this method, and the label at its very end.
			if (IsG3_FW) {
				if (IsfirstStartPreview) {
					
					// Copying the panel's background colour makes the filled picture box blend
					// with the panel it covers.
					pb_SSKDK0.BackColor = spEx3.Panel1.BackColor;
					pb_SSKDK0.Dock = DockStyle.Fill;
					pb_SSKDK0.Visible = true;
		            pb_SSKDK0.BringToFront();
		            
		            lbWiFiConond.BringToFront();
		            lbWiFiConond.Visible = true;
				}
			}
				
			if(frame.SelectedCam != null)
			{
				// The overlay is reconfigured only when a drawing window exists and the snap
				// resolution is not "3200×2400". The same resolution string is checked later to
				// hide the recording and flip buttons.
				if(frame.SelectedCam.KoWnd!=null && frame.SelectedCam.SnapRes != "3200×2400" )
				{
					int previewresH = 0;
					int previewresW = 0;
					// ReadResToInt parses the PreviewRes text into width and height through the
					// ref parameters. The canvas is then given that pixel size.
					ReadResToInt(frame.SelectedCam.PreviewRes,ref previewresW,ref previewresH);
					frame.SelectedCam.KoWnd.KoSetCanvasSize(previewresW,previewresH);
					// Parameter 72 is set to 1 for one specific product name and to 0 for all
					// others.
					if(Application.ProductName== "JCAM")
					{
						frame.SelectedCam.KoWnd.KoSetParam(72,0,1);
					}
					else
					{
						frame.SelectedCam.KoWnd.KoSetParam(72,0,0);
					}
					// A new empty drawing document is opened and the window is switched to edit
					// mode, so each preview start begins with a blank canvas.
					frame.SelectedCam.KoWnd.KoNewDocument("",100);
					frame.SelectedCam.KoWnd.KoSetWorkingMode((int)ValueType.KoDrawMode.KO_EDITMODE);
					IntPtr formHandle = frame.SelectedCam.HwndVideo;
	
	
					// GetWindowRect gives the video window's rectangle in screen coordinates, and
					// PointToClient converts it to the first selected screen's client coordinates.
					// For example, a video window at screen (500,300) whose screen control starts
					// at (480,260) gives (20,40), and the overlay is then placed at (19,39).
					Rectangle formRect=new Rectangle(0, 0, 0, 0);
					GetWindowRect(formHandle, ref formRect);
					Point bb=frame.openCams.SelectedScreens[0].PointToClient(formRect.Location);
					bb.X=bb.X-1;
					bb.Y=bb.Y-1;
					frame.SelectedCam.KoWnd.Location = bb;
					
					//清空已有的测量结果
					tbResult.Text = "";
					// Each row of VideoMeasured_output1 keeps its first two entries and has the
					// rest blanked. A row of length 5 keeps [0] and [1] and clears [2] to [4]. A
					// row of length 2 or less is left as it is.
					for (int i = 0; i <= VideoMeasured_output1.Count - 1; i++)
					{
						for (int j = 2; j < VideoMeasured_output1[i].Length; j++)
						{
							VideoMeasured_output1[i][j] = "";
						}
					}
					
					// A nonzero TeRotate angle makes the canvas take the rotated size.
					// KoGetRotateSize returns the size as "width,height" text, for example
					// "1080,1920" for a 1920×1080 canvas at 90 degrees. Text that does not split
					// into two integers makes int.Parse throw here.
					if(theLowerToolbar.TeRotate.Value != 0)
					{
						int angle = theLowerToolbar.TeRotate.Value;
						string canvasSize = frame.SelectedCam.KoWnd.KoGetRotateSize(angle);
						string[] tempArr = canvasSize.Split(',');
						int canvasWidth = int.Parse( tempArr[0].ToString());
						int canvasHeight = int.Parse( tempArr[1].ToString());
						
						// The video status is set to Stoping and the graph is torn down before the
						// canvas is rotated and resized. The new size is also stored as
						// PreviewSourceRenderSize for the next render setup.
						frame.SelectedCam.VideoStatus = VideoStatus.Stoping;
						frame.SelectedCam.TearDownGraph();
						
						frame.SelectedCam.KoWnd.KoCanvasRotate((float)angle);
						frame.SelectedCam.KoWnd.KoSetCanvasSize(canvasWidth,canvasHeight);
						frame.SelectedCam.PreviewSourceRenderSize = new Size(canvasWidth,canvasHeight);
					}
				}
			}
			// For one specific product name the resolution-lock button and the preview and snap
			// resolution pickers are hidden.
			if(Application.ProductName == "GlassQM")
			{
				pictureBox2.Visible = false;
				btResLock.Visible = false;
				videoAdj.Label1.Visible = false;
				videoAdj.Label2.Visible = false;
				videoAdj.CbPreviewRes.Visible = false;
				videoAdj.CbSnapRes.Visible = false;
			}

			// The status is set before the control setup below, so handlers that run later during
			// this method already see the camera as previewing.
			camUi.VideoStatus = VideoStatus.Previewing;

			if (frame.SelectedCam != null)
			{    
				// The LED slider and checkbox are shown only when the camera reports LED support
				// and is neither of the two excluded device IDs. Min and Max are set before Value
				// so the value is checked against the camera's own range.
				if(frame.SelectedCam.LedValue.Support==1 && !frame.SelectedCam.IsDevice("04f2","a007") && !frame.SelectedCam.IsDevice("04f2","a011"))
				{
					videoParam.TeLed.Visible = videoParam.CkLed.Visible = true;
					videoParam.TeLed.Max = frame.SelectedCam.LedValue.Max;
					videoParam.TeLed.Min = frame.SelectedCam.LedValue.Min;
					videoParam.TeLed.TrackValueChaned -= new EventHandler(TeLed_ValueChaned);
					videoParam.TeLed.Value = frame.SelectedCam.LedValue.Val;
					videoParam.TeLed.TrackValueChaned += new EventHandler(TeLed_ValueChaned);
					
					//特殊模组LED0最亮，直接设置
					videoParam.CkLed.CheckedChanged -= new EventHandler(CkLed_CheckedChanged);
					// For these two device IDs, 6 means LED off and lower values mean on. The
					// checkbox is checked when Val is below 6. The slider shows 0 for Val 6 and
					// Val+1 otherwise: Val 0 shows 1 and Val 5 shows 6.
					if(frame.SelectedCam.IsDevice("04f2","3008") || frame.SelectedCam.IsDevice("04f2","300b"))
					{
						videoParam.CkLed.Checked  = (frame.SelectedCam.LedValue.Val < 6 ? 1 : 0)!=0;
						
						//override slider
						if(frame.SelectedCam.LedValue.Val == 6)
						{
							videoParam.TeLed.TrackValueChaned -= new EventHandler(TeLed_ValueChaned);
							videoParam.TeLed.Value = 0;
							videoParam.TeLed.TrackValueChaned += new EventHandler(TeLed_ValueChaned);
						}
						else
						{
							videoParam.TeLed.TrackValueChaned -= new EventHandler(TeLed_ValueChaned);
							videoParam.TeLed.Value = frame.SelectedCam.LedValue.Val+1;
							videoParam.TeLed.TrackValueChaned += new EventHandler(TeLed_ValueChaned);
						}
					}
					else
					{
						// For other devices the checkbox is checked when Val is 1 or more, so Val
						// 0 leaves it unchecked.
						videoParam.CkLed.Checked  = (frame.SelectedCam.LedValue.Val < 1 ? 0 : 1)!=0;
					}
					videoParam.CkLed.CheckedChanged += new EventHandler(CkLed_CheckedChanged);

				}
				else
				{
					videoParam.TeLed.Visible = videoParam.CkLed.Visible = false;
				}

				//G3 wifi相机特殊处理
				if (frame.SelectedCam.IsDevice("wireless", "cam") && !IsG3_FW)
				{
					// The message-check thread gets 500 ms while the UI thread sleeps and is then
					// aborted. IsWifiMsgChcekOK is read afterwards to decide whether LED control
					// is offered.
					oThread = new Thread(Tread_WifiMsgChcek);
					oThread.IsBackground = true;
					oThread.Start();
					Thread.Sleep(500);
					oThread.Abort();

					if(IsWifiMsgChcekOK)
					{
						if (oThread != null)
						{
							oThread.Abort();
						}
						// A background thread runs WifiLedTimer_Chcek and is kept in oThread. The
						// LED slider is fixed to the range 0 to 4 for this camera.
						oThread = new Thread(WifiLedTimer_Chcek);
						oThread.IsBackground = true;
						oThread.Start();
						videoParam.TeLed.Visible = videoParam.CkLed.Visible = true;
						videoParam.TeLed.TrackValueChaned -= new EventHandler(TeLed_ValueChaned);
						videoParam.TeLed.Max = 4;
						videoParam.TeLed.Min = 0;
						videoParam.TeLed.TrackValueChaned += new EventHandler(TeLed_ValueChaned);

						// Detaching and then attaching CkLed_CheckedChanged leaves exactly one
						// subscription, however many times preview has been started before.
						videoParam.CkLed.CheckedChanged -= new EventHandler(CkLed_CheckedChanged);
						videoParam.CkLed.CheckedChanged += new EventHandler(CkLed_CheckedChanged);
					}
					else
					{
						videoParam.TeLed.Visible = videoParam.CkLed.Visible = false;
					}
				}

				// IsfirstStartPreview is cleared at the start of the try block, so this one-time
				// setup is not retried even if it throws part-way. Any exception inside it is
				// caught below, and StartPreview goes on with the G3 cleanup and event wiring.
				if(IsfirstStartPreview)
				{
					try
					{
						IsfirstStartPreview = false;
						// Both toolbar items are cleared first, then exactly one is checked
						// according to the camera's current VideoStatus.
						t_StopPreview.Checked = false;
						t_Preview.Checked = false;
						if(frame.SelectedCam != null)
						{
							if(frame.SelectedCam.VideoStatus == VideoStatus.Previewing)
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

						// For one specific product, backlight compensation is set up only while
						// the camera is previewing and reports support for it.
						if(Application.ProductName == "Proscope Capture")
						{
							if(frame.SelectedCam != null)
							{
								if(frame.SelectedCam.VideoStatus == VideoStatus.Previewing)
								{
									VideoParam tmpVideoParam = frame.VideoParam;
									if(frame.SelectedCam.BacklightCompensation.Support==1)
									{
										tmpVideoParam.TeBacklightComp.Visible = tmpVideoParam.Label10.Visible = true;
										tmpVideoParam.TeBacklightComp.Max = frame.SelectedCam.BacklightCompensation.Max;
										tmpVideoParam.TeBacklightComp.Min = frame.SelectedCam.BacklightCompensation.Min;
										tmpVideoParam.TeBacklightComp.TrackValueChaned -= new EventHandler(TeBacklightComp_ValueChaned);
										if(frame.CamMode == (oComponent.SplitMode.Main))
										{
											// Settings are read from SettingIniFilePath +
											// "\setting\app\" + AppProductName + ".ini", the same
											// path used for the exposure, low-light and 4K keys
											// further down. In Main split mode the saved value is
											// used only when saving is enabled, the VID/PID
											// matches and the entry is not empty. Otherwise the
											// camera's default value is written. Other modes keep
											// the camera's current value.
											string pointString = oLang.oReadStringFromIni("VideoParam","BacklightCompensation",Variables.SettingIniFilePath
											                                                                     + "\\setting\\app\\" + frame.AppProductName +".ini");
											if(frame.IsSaveVideoParam && frame.IsSameVIDPID && pointString != "")
											{
												tmpVideoParam.TeBacklightComp.Value = frame.SelectedCam.BacklightCompensation.Val = int.Parse(pointString);
											}
											else
											{
												tmpVideoParam.TeBacklightComp.Value = frame.SelectedCam.BacklightCompensation.Val = frame.SelectedCam.BacklightCompensation.DefalutVal;
											}
										}
										else
										{
											tmpVideoParam.TeBacklightComp.Value = frame.SelectedCam.BacklightCompensation.Val;
										}
										tmpVideoParam.TeBacklightComp.TrackValueChaned += new EventHandler(TeBacklightComp_ValueChaned);
									}
									else
									{
										tmpVideoParam.TeBacklightComp.Visible = tmpVideoParam.Label10.Visible = false;
									}
								}
							}
						}


						//曝光
						if(!frame.SelectedCam.IsDevice("wireless", "cam"))
						{
							// Only cameras that report exposure support get the exposure slider
							// and auto checkbox. The checkbox is checked when Exposure.Flag is 1.
							if(frame.SelectedCam.Exposure.Support==1)
							{
								if (frame.SelectedCam.IsDevice("wireless", "cam") && !IsG3_FW)
								{
									videoParam.TeExposure.Visible = videoParam.CkExposure.Visible = true;
									videoParam.TeExposure.Max = 16;
									videoParam.TeExposure.Min = 1;
									videoParam.TeExposure.TrackValueChaned -= new EventHandler(TeExposure_ValueChaned);
									videoParam.TeExposure.Value = frame.SelectedCam.Exposure.Val;
									videoParam.TeExposure.TrackValueChaned += new EventHandler(TeExposure_ValueChaned);
									videoParam.CkExposure.CheckedChanged -= new EventHandler(CkExposure_CheckedChanged);
									videoParam.CkExposure.Checked = (frame.SelectedCam.Exposure.Flag == 1 ? 1 : 0)!=0;
									videoParam.TeExposure.Enabled = !videoParam.CkExposure.Checked;
									videoParam.CkExposure.CheckedChanged += new EventHandler(CkExposure_CheckedChanged);
								}
								else
								{
									//必须先修改Exposure 的值，如果对象为新创建，则Exposure.Flag 为0 而不是正常的1
									videoParam.TeExposure.Visible = videoParam.CkExposure.Visible = true;
									// The slider's range comes from the camera's own Exposure Min
									// and Max, and the slider stays disabled while auto exposure
									// is checked.
									videoParam.TeExposure.Max = frame.SelectedCam.Exposure.Max;
									videoParam.TeExposure.Min = frame.SelectedCam.Exposure.Min;
									videoParam.TeExposure.TrackValueChaned -= new EventHandler(TeExposure_ValueChaned);
									videoParam.TeExposure.Value = frame.SelectedCam.Exposure.Val;
									videoParam.TeExposure.TrackValueChaned += new EventHandler(TeExposure_ValueChaned);
									videoParam.CkExposure.CheckedChanged -= new EventHandler(CkExposure_CheckedChanged);
									videoParam.CkExposure.Checked = (frame.SelectedCam.Exposure.Flag == 1 ? 1 : 0)!=0;
									videoParam.TeExposure.Enabled = !videoParam.CkExposure.Checked;
									videoParam.CkExposure.CheckedChanged += new EventHandler(CkExposure_CheckedChanged);
								}

								if (frame.SelectedCam.IsDevice("wireless", "cam") && !IsG3_FW)
								{
									if (frame.SelectedCam.Exposure.Flag == 1)
										frame.SelectedCam.Exposure.Flag = 1;
								}

							}


							if(!frame.SelectedCam.IsDevice("wireless", "cam"))
							{
								// A saved exposure is restored only when saving is enabled, the
								// VID/PID matches and IsG3_FW is false. The "autoExposure" entry
								// must be exactly "True", with no case folding, to select auto.
								if(frame.IsSaveVideoParam && frame.IsSameVIDPID && !IsG3_FW)
								{
									bool uAExpSelect = oLang.oReadStringFromIni("VideoParam","autoExposure",Variables.SettingIniFilePath
									                                                                    + "\\setting\\app\\" + frame.AppProductName +".ini") == "True" ? (true) : (false);
									if(uAExpSelect)
									{
										videoParam.CkExposure.Checked = true;
									}
									else
									{
										// A saved manual value is written to both the slider and
										// the camera. Flag is then set to 2 and the checkbox
										// cleared, so the slider becomes enabled. A saved value
										// that is not numeric throws and ends the one-time setup.
										string pointString = oLang.oReadStringFromIni("VideoParam","Exposure",Variables.SettingIniFilePath
										                                                               + "\\setting\\app\\" + frame.AppProductName +".ini");
										if(pointString != "" && frame.IsSameVIDPID)
										{
											videoParam.TeExposure.TrackValueChaned -= new EventHandler(TeExposure_ValueChaned);
											videoParam.TeExposure.Value = frame.SelectedCam.Exposure.Val = int.Parse(pointString);
											videoParam.TeExposure.TrackValueChaned += new EventHandler(TeExposure_ValueChaned);
											videoParam.CkExposure.CheckedChanged -= new EventHandler(CkExposure_CheckedChanged);
											frame.SelectedCam.Exposure.Flag = 2;
											videoParam.CkExposure.Checked = false;
											videoParam.TeExposure.Enabled = !videoParam.CkExposure.Checked;
											videoParam.CkExposure.CheckedChanged += new EventHandler(CkExposure_CheckedChanged);
										}
									}
								}
							}


							//设置所有的参数
							SetAllParameters();

							if (frame.SelectedCam.Zoom.Support==1)
							{
								// Zoom is reset to 0 on both the camera and the lower toolbar
								// slider.
								theLowerToolbar.Tezoom.Value = frame.SelectedCam.Zoom.Val = 0;
							}

							//自动对焦
							if (frame.SelectedCam != null)
							{
								if(frame.SelectedCam.Focus.Support==1)
								{
									//相机FW升级 有自动对焦焦功能
									if (Application.ProductName == "CL Capture")
									{
										frame.SelectedCam.Focus.Flag = 1;
										videoParam.Ckautoaf.CheckedChanged -= new EventHandler(Ckautoaf_CheckedChanged);
										videoParam.Ckautoaf.Checked = true;
										videoParam.Ckautoaf.CheckedChanged += new EventHandler(Ckautoaf_CheckedChanged);
									}
									else
									{
										//G3 wifi相机特殊处理
										if (frame.SelectedCam.IsDevice("wireless", "cam") && !IsG3_FW)
										{

											// Any earlier auto-focus polling thread is aborted
											// before a new WifiAfOKTimer_Chcek thread is started,
											// so at most one is kept in oThreadAfok.
											if (oThreadAfok != null)
											{
												oThreadAfok.Abort();
											}
											oThreadAfok = new Thread(WifiAfOKTimer_Chcek);
											oThreadAfok.IsBackground = true;
											oThreadAfok.Start();

										}
										else
										{
											// A Flag of 1 is first changed to 2, and then TrigAF
											// is called. Both paths then show auto-focus as
											// unchecked and enable the manual focus slider.
											int focusflag = frame.SelectedCam.Focus.Flag;
											if (focusflag==1)
											{
												frame.SelectedCam.Focus.Flag = 2;
												frame.SelectedCam.TrigAF();

												videoParam.Ckautoaf.CheckedChanged -= new EventHandler(Ckautoaf_CheckedChanged);
												videoParam.Ckautoaf.Checked = false;
												videoParam.Ckautoaf.CheckedChanged += new EventHandler(Ckautoaf_CheckedChanged);
												videoParam.Teautoaf.Enabled = true;

											}

											else
											{
												frame.SelectedCam.TrigAF();

												videoParam.Ckautoaf.CheckedChanged -= new EventHandler(Ckautoaf_CheckedChanged);
												videoParam.Ckautoaf.Checked = false;
												videoParam.Ckautoaf.CheckedChanged += new EventHandler(Ckautoaf_CheckedChanged);
												videoParam.Teautoaf.Enabled = true;
											}

										}
									}

								}


							}
						}
						else
						{
							videoParam.TeExposure.Visible = videoParam.CkExposure.Visible = false;
						}

						// For one specific product the cross-line checkbox is shown and set from
						// the drawing window: KoGetParam returning 1 means the cross line is
						// visible.
						if(Application.ProductName == "Anyty Microscope")
						{
							crossRulesetting.ck_crossRulese_visble.Visible = true;
							if(frame.SelectedCam != null)
							{
								if(frame.SelectedCam.KoWnd!=null)
								{
									crossRulesetting.ck_crossRulese_visble.CheckedChanged -= new EventHandler(ck_crossRulese_visble_CheckedChanged);
									if(frame.SelectedCam.KoWnd.KoGetParam((int)ValueType.KoDrawParamID.KO_CROSSLINE_VISIBLE, 0)==1)
										crossRulesetting.ck_crossRulese_visble.Checked = true;
									else
										crossRulesetting.ck_crossRulese_visble.Checked = false;
									crossRulesetting.ck_crossRulese_visble.CheckedChanged += new EventHandler(ck_crossRulese_visble_CheckedChanged);
								}
							}
						}

						// This branch covers every product name except one; the else branch below
						// handles that one.
						if(Application.ProductName != "JCAM")
						{

							//2018.02.26.add for f系列新驱动兼容
							if (IsG3_FW)
							{
								// A wireless camera under IsG3_FW gets its panel values from
								// FillPanelFromWifiCamera and skips the property sequences below.
								if (frame.SelectedCam.IsDevice("wireless", "cam")) {
									
									FillPanelFromWifiCamera();

								}
								else
								{
									IsG3_FW = true;
									
									//110包复位
									frame.SelectedCam.Aperture.Val = 327770;
									
									// These three tests are separate ifs, not else-if, so each one
									// re-reads Pan.Val after the writes made by the branch before
									// it. Each Aperture write is followed directly by a Pan write,
									// and the pairs are kept in this order.
									if (frame.SelectedCam.Pan.Val == 1)
									{
										frame.SelectedCam.Aperture.Val = 90;
										frame.SelectedCam.Pan.Val = 0;
										
										// Roll writes and the 200 ms delays around them are
										// skipped when Is_FenGuangXi is set.
										if (!Is_FenGuangXi)
									    {
									    
											Delay(200);
											frame.SelectedCam.Roll.Val = 0;
											Delay(200);
                                        }
										frame.SelectedCam.Aperture.Val = 90;
										frame.SelectedCam.Pan.Val = 1;
										is_G3_ShenWu = true;
										
										
										if (!Is_FenGuangXi)
									    {
										   frame.SelectedCam.Roll.Val = 1;
									    }
									    


										// The four picture-adjustment handlers are detached while
										// write_G3_xw32_val runs, so any slider values it sets are
										// not sent back through those handlers.
										videoParam.TeBrightness.TrackValueChaned -= new EventHandler(TeBrightness_ValueChaned);
										videoParam.TeContrast.TrackValueChaned -= new EventHandler(TeContrast_ValueChaned);
										videoParam.TeSaturation.TrackValueChaned -= new EventHandler(TeSaturation_ValueChaned);
										videoParam.TeSharpeness.TrackValueChaned -= new EventHandler(TeSharpeness_ValueChaned);
										//光圈参数三
										write_G3_xw32_val();
										videoParam.TeBrightness.TrackValueChaned += new EventHandler(TeBrightness_ValueChaned);
										videoParam.TeContrast.TrackValueChaned += new EventHandler(TeContrast_ValueChaned);
										videoParam.TeSaturation.TrackValueChaned += new EventHandler(TeSaturation_ValueChaned);
										videoParam.TeSharpeness.TrackValueChaned += new EventHandler(TeSharpeness_ValueChaned);
									}

									if (frame.SelectedCam.Pan.Val == 2)
									{
										frame.SelectedCam.Aperture.Val = 90;
										frame.SelectedCam.Pan.Val = 0;
										
										if (!Is_FenGuangXi)
									    {
											Delay(200);
											frame.SelectedCam.Roll.Val = 0;
											Delay(200);
                                        }
										frame.SelectedCam.Aperture.Val = 90;
										frame.SelectedCam.Pan.Val = 2;
										is_G3_ShenWu = true;

										
										if (!Is_FenGuangXi)
									    {
										   frame.SelectedCam.Roll.Val = 1;
									    }
									    


										// After restoring Pan to 2 and setting is_G3_ShenWu, this
										// branch makes one more write pair: Aperture 100, then Pan
										// 3.
										frame.SelectedCam.Aperture.Val = 100;
										frame.SelectedCam.Pan.Val = 3;


										videoParam.TeBrightness.TrackValueChaned -= new EventHandler(TeBrightness_ValueChaned);
										videoParam.TeContrast.TrackValueChaned -= new EventHandler(TeContrast_ValueChaned);
										videoParam.TeSaturation.TrackValueChaned -= new EventHandler(TeSaturation_ValueChaned);
										videoParam.TeSharpeness.TrackValueChaned -= new EventHandler(TeSharpeness_ValueChaned);
										//光圈参数三
										write_G3_xw32_val();
										videoParam.TeBrightness.TrackValueChaned += new EventHandler(TeBrightness_ValueChaned);
										videoParam.TeContrast.TrackValueChaned += new EventHandler(TeContrast_ValueChaned);
										videoParam.TeSaturation.TrackValueChaned += new EventHandler(TeSaturation_ValueChaned);
										videoParam.TeSharpeness.TrackValueChaned += new EventHandler(TeSharpeness_ValueChaned);
									}

									if (frame.SelectedCam.Pan.Val == 0)
									{
										frame.SelectedCam.Aperture.Val = 90;
										frame.SelectedCam.Pan.Val = 1;
										
										if (!Is_FenGuangXi)
									    {
											Delay(200);
											frame.SelectedCam.Roll.Val = 1;
											Delay(200);
                                        }
										frame.SelectedCam.Aperture.Val = 90;
										frame.SelectedCam.Pan.Val = 0;
										
										
										if (!Is_FenGuangXi)
									    {
										    frame.SelectedCam.Roll.Val = 0;
									    }
									    
										// This branch waits 20 ms after its Roll write before
										// detaching the handlers and calling write_G3_xw32_val.
										Delay(20);
										videoParam.TeBrightness.TrackValueChaned -= new EventHandler(TeBrightness_ValueChaned);
										videoParam.TeContrast.TrackValueChaned -= new EventHandler(TeContrast_ValueChaned);
										videoParam.TeSaturation.TrackValueChaned -= new EventHandler(TeSaturation_ValueChaned);
										videoParam.TeSharpeness.TrackValueChaned -= new EventHandler(TeSharpeness_ValueChaned);
										//光圈参数三
										write_G3_xw32_val();
										videoParam.TeBrightness.TrackValueChaned += new EventHandler(TeBrightness_ValueChaned);
										videoParam.TeContrast.TrackValueChaned += new EventHandler(TeContrast_ValueChaned);
										videoParam.TeSaturation.TrackValueChaned += new EventHandler(TeSaturation_ValueChaned);
										videoParam.TeSharpeness.TrackValueChaned += new EventHandler(TeSharpeness_ValueChaned);
									}

									// With IsG3_FW set, the auto-focus, debug and exposure group
									// controls are hidden, and the auto-exposure checkbox stays
									// visible.
									videoParam.Teautoaf.Visible = false;
									videoParam.Ckautoaf.Visible = false;

									videoParam.gB_Debug.Visible = false;
									videoParam.CkExposure.Visible = true;

                                    videoParam.GbExp.Visible = false;
									videoParam.GbExp.ForeColor = this.ForeColor;
									videoParam.GbExp.BackColor = this.BackColor;
									//增加隐藏环境修正功能模块
                                    videoParam.TeBacklightComp.Visible = true;
									videoParam.TeBacklightComp.Visible = false;
									//增加隐藏环境修正功能模块
									videoParam.GbExp.Visible = false;

									//停用设置功能
									frame.SelectedCam.BacklightCompensation.Val = 0x00;
									// An Exposure.Flag of 1 enables the brightness slider and
									// disables the exposure slider; any other flag does the
									// reverse.
									if(frame.SelectedCam.Exposure.Flag == 1 )//自动曝光 
									{
										videoParam.TeBrightness.Enabled = true;
										videoParam.TeExposure.Enabled = false;
									}
									else
									{
										videoParam.TeBrightness.Enabled = false;
										videoParam.TeExposure.Enabled = true;
									}

										 videoParam.lbbtUserExp.Visible = true;
										 videoParam.btUserExp.Visible = true;
										 videoParam.lbbtUserExp.ForeColor = videoParam.btUserExp.ForeColor = this.ForeColor;
										 // All four metering checkboxes and the user-exposure
										 // button are detached while one checkbox is chosen from
										 // BacklightCompensation.Val: 0 for full, 1 for centre, 2
										 // for nine-point and 3 for user. Any other value leaves
										 // all of them as they were. The handlers are attached
										 // again after the choice.
										 videoParam.btUserExp.Click -= new System.EventHandler(btUserExp_Click);
										 videoParam.Ck_UserExp.Visible = false;
										 videoParam.Label10.Visible = videoParam.TeBacklightComp.Visible = false;

										 videoParam.Ck_UserExp.CheckedChanged -= new EventHandler(Ck_UserExp_CheckedChanged);
										 videoParam.Ck_FullExp.CheckedChanged -= new EventHandler(Ck_FullExp_CheckedChanged);
										 videoParam.CK_CenterExp.CheckedChanged -= new EventHandler(CK_CenterExp_CheckedChanged);
										 videoParam.CK_9ProntExp.CheckedChanged -= new EventHandler(CK_9ProntExp_CheckedChanged);
										 if (frame.SelectedCam.BacklightCompensation.Val == 0x00)
											 videoParam.Ck_FullExp.Checked = true;
										 else if (frame.SelectedCam.BacklightCompensation.Val == 0x01)
											videoParam.CK_CenterExp.Checked = true;
										else if (frame.SelectedCam.BacklightCompensation.Val == 0x02)
											 videoParam.CK_9ProntExp.Checked = true;
										else if (frame.SelectedCam.BacklightCompensation.Val == 0x03)
											 videoParam.Ck_UserExp.Checked = true;
										if (frame.SelectedCam.Exposure.Flag == 2)
										 {
											 videoParam.GbExp.Enabled = false;
										 }
										 videoParam.CK_9ProntExp.CheckedChanged += new EventHandler(CK_9ProntExp_CheckedChanged);
										 videoParam.CK_CenterExp.CheckedChanged += new EventHandler(CK_CenterExp_CheckedChanged);
										 videoParam.Ck_FullExp.CheckedChanged += new EventHandler(Ck_FullExp_CheckedChanged);
										 videoParam.Ck_UserExp.CheckedChanged += new EventHandler(Ck_UserExp_CheckedChanged);
										 videoParam.btUserExp.Click += new EventHandler(btUserExp_Click);

									// The tab page and the videoParam panel each grow by 300
									// pixels. This block runs only on a first preview, so the
									// growth happens once per time IsfirstStartPreview is set.
									tabPage.Height = tabPage.Height + 300;
									videoParam.Height = videoParam.Height + 300;
									tabPage.Refresh();
									videoParam.Refresh();

									videoParam.TeExposure.Visible = true;
									//曝光
									frame.SelectedCam.Aperture.Val = 368720;
									videoParam.TeExposure.Min = frame.SelectedCam.Pan.Val;//亮度调节

										frame.SelectedCam.Aperture.Val = 409680;
										videoParam.TeExposure.Max = frame.SelectedCam.Pan.Val;//亮度调节

									frame.SelectedCam.Aperture.Val = 327760;
									videoParam.TeExposure.TrackValueChaned -= new EventHandler(TeExposure_ValueChaned);
									videoParam.TeExposure.Value = frame.SelectedCam.Pan.Val;
									videoParam.TeExposure.TrackValueChaned += new EventHandler(TeExposure_ValueChaned);

									videoParam.TeWb.Visible = false;
									videoParam.CkWb.CheckedChanged -= new EventHandler(CkWb_CheckedChanged); 
									// A WhiteBalance.Flag of 1 checks auto white balance and
									// disables the red and blue sliders. The expressions 0 != 0
									// and 1 != 0 are simply false and true.
									if(frame.SelectedCam.WhiteBalance.Flag == 1)
									{
										videoParam.CkWb.Checked = true;
										videoParam.TeR.Enabled = videoParam.TeB.Enabled = 0 != 0;
									}
									else
									{
										videoParam.CkWb.Checked = false;
										videoParam.TeR.Enabled = videoParam.TeB.Enabled = 1 != 0;
									}
									videoParam.CkWb.CheckedChanged += new EventHandler(CkWb_CheckedChanged); 

									videoParam.LbteR.Visible = true;
									videoParam.TeR.Visible = true;
									videoParam.LbteB.Visible = true;
									videoParam.TeB.Visible = true;
									videoParam.TeR.TrackValueChaned -= new EventHandler(TeR_G3_ValueChaned);
									videoParam.TeB.TrackValueChaned -= new EventHandler(TeB_G3_ValueChaned);

									// Red values are read from Pan and blue values from Tilt after
									// the same Aperture write, in the order minimum, maximum, then
									// current value. The G3-specific handlers are detached for the
									// whole sequence.
									frame.SelectedCam.Aperture.Val = 368680;
									videoParam.TeR.Min = frame.SelectedCam.Pan.Val;
									videoParam.TeB.Min = frame.SelectedCam.Tilt.Val;
									frame.SelectedCam.Aperture.Val = 409640;
									videoParam.TeR.Max = frame.SelectedCam.Pan.Val;
									videoParam.TeB.Max = frame.SelectedCam.Tilt.Val;

									frame.SelectedCam.Aperture.Val = 327720;
									videoParam.TeR.Value = frame.SelectedCam.Pan.Val;
									videoParam.TeB.Value = frame.SelectedCam.Tilt.Val;
									videoParam.TeR.TrackValueChaned += new EventHandler(TeR_G3_ValueChaned);
									videoParam.TeB.TrackValueChaned += new EventHandler(TeB_G3_ValueChaned);

									videoParam.ck_UserWB.Visible = false;
									videoParam.lbbtUserWB.Visible = true;
									videoParam.btUserWB.Visible = true;
									videoParam.lbbtUserWB.ForeColor = videoParam.btUserWB.ForeColor = this.ForeColor;
									videoParam.ck_UserWB.ForeColor = this.ForeColor;
									videoParam.btUserWB.Click -= new System.EventHandler(btUserWB_Click);
									videoParam.btUserWB.Click += new System.EventHandler(btUserWB_Click);

									videoParam.ck_UserWB.CheckedChanged -= new System.EventHandler(ck_UserWB_CheckedChanged);
									videoParam.ck_UserWB.CheckedChanged += new System.EventHandler(ck_UserWB_CheckedChanged);


									//场景
									RdGongYe.CheckedChanged -= new EventHandler(RdGongYe_CheckedChanged); 
									RdShenWu.CheckedChanged -= new EventHandler(RdShenWu_CheckedChanged); 
									// After Aperture is set to 327770, a Pan value of 0 selects
									// RdGongYe and any other value selects RdShenWu. Both radio
									// handlers are detached so the selection is not written back
									// to the camera.
									frame.SelectedCam.Aperture.Val = 327770;
									if(frame.SelectedCam.Pan.Val == 0)
										RdGongYe.Checked = true;
									else
										RdShenWu.Checked = true;
									RdShenWu.CheckedChanged += new EventHandler(RdShenWu_CheckedChanged); 
									RdGongYe.CheckedChanged += new EventHandler(RdGongYe_CheckedChanged); 

									// The saved low-light choice is read from "G3_rdlowlight" or
									// "4K_rdlowlight" depending on is_wx32. Only the text "true",
									// in any letter case, checks rdlowlight; anything else leaves
									// it unchanged.
									if(IsG3_FW && !is_wx32)
									{
										string g3Check =  oLang.oReadStringFromIni("VideoParam","G3_rdlowlight",Variables.SettingIniFilePath
										                                                               + "\\setting\\app\\" + frame.AppProductName  +".ini");
										if(g3Check.ToLower()  == "true")
										{
											rdlowlight.CheckedChanged -= new EventHandler(rdlowlight_CheckedChanged);
											rdlowlight.Checked = true;
											rdlowlight.CheckedChanged += new EventHandler(rdlowlight_CheckedChanged);
										}
									}
									
									if(IsG3_FW && is_wx32)
									{
										string g3Check =  oLang.oReadStringFromIni("VideoParam","4K_rdlowlight",Variables.SettingIniFilePath
										                                                               + "\\setting\\app\\" + frame.AppProductName  +".ini");
										if(g3Check.ToLower()  == "true")
										{
											rdlowlight.CheckedChanged -= new EventHandler(rdlowlight_CheckedChanged);
											rdlowlight.Checked = true;
											rdlowlight.CheckedChanged += new EventHandler(rdlowlight_CheckedChanged);
										}
									}


                                    videoParam.lbbtOneExp.Visible = true;
									// The one-shot exposure and white-balance button handlers are
									// detached before being attached, so repeated previews do not
									// stack Click handlers.
									videoParam.btOneExp.Click -= new System.EventHandler(btOneExp_Click);
									videoParam.btOneExp.Click += new System.EventHandler(btOneExp_Click);
									videoParam.btOneExp.Visible = true;
									videoParam.btOneExp.ForeColor = this.ForeColor;
									videoParam.lbbtOneWB.Visible = true;
									videoParam.btOneWB.Click -= new System.EventHandler(btOneWB_Click);
									videoParam.btOneWB.Click += new System.EventHandler(btOneWB_Click);
									videoParam.btOneWB.Visible = true;
									videoParam.btOneWB.ForeColor = this.ForeColor;
									
									string imageAddCheck =  oLang.oReadStringFromIni("VideoParam",
									                                           "Ck_ImageAdd_4K_3840",
									                                           Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName  +".ini");
									// The 4K image-add checkbox is set from the INI entry, checked
									// only for "true" in any letter case. It is set with its
									// handler detached in both cases.
									if(imageAddCheck.ToLower()  == "true")
									{
										videoAdj.Ck_ImageAdd_4K_3840.CheckedChanged -= new EventHandler(Ck_ImageAdd_4K_3840_CheckedChanged);
										videoAdj.Ck_ImageAdd_4K_3840.Checked = true;
										videoAdj.Ck_ImageAdd_4K_3840.CheckedChanged += new EventHandler(Ck_ImageAdd_4K_3840_CheckedChanged);
									}
									else
									{
										videoAdj.Ck_ImageAdd_4K_3840.CheckedChanged -= new EventHandler(Ck_ImageAdd_4K_3840_CheckedChanged);
										videoAdj.Ck_ImageAdd_4K_3840.Checked = false;
										videoAdj.Ck_ImageAdd_4K_3840.CheckedChanged += new EventHandler(Ck_ImageAdd_4K_3840_CheckedChanged);
									}
								}
							}
						}
						//F系列现在兼容了JCAM 和新型相机
						else
						{
							// For the one excluded product, the same Pan-driven sequence runs
							// without the Delay calls. 0x5a and 0x64 are the decimal values 90 and
							// 100 written in the other branch. The final Aperture write of 327770
							// comes before the Pan tests, so they read Pan after that write.
							if (IsG3_FW)
							{
								IsG3_FW = true;
								videoParam.TeExposure.Visible = true;
								//曝光
								frame.SelectedCam.Aperture.Val = 368720;
								videoParam.TeExposure.Min = frame.SelectedCam.Pan.Val;//亮度调节

									frame.SelectedCam.Aperture.Val = 409680;
									videoParam.TeExposure.Max = frame.SelectedCam.Pan.Val;
								frame.SelectedCam.Aperture.Val = 327770;


								if (frame.SelectedCam.Pan.Val == 1)
								{
									frame.SelectedCam.Aperture.Val = 0x5a;
									frame.SelectedCam.Pan.Val = 0;

									frame.SelectedCam.Aperture.Val = 0x5a;
									frame.SelectedCam.Pan.Val = 1;
									is_G3_ShenWu = true;
									
									
									if (!Is_FenGuangXi)
									{
										frame.SelectedCam.Roll.Val = 1;
									}



									videoParam.TeBrightness.TrackValueChaned -= new EventHandler(TeBrightness_ValueChaned);
									videoParam.TeContrast.TrackValueChaned -= new EventHandler(TeContrast_ValueChaned);
									videoParam.TeSaturation.TrackValueChaned -= new EventHandler(TeSaturation_ValueChaned);
									videoParam.TeSharpeness.TrackValueChaned -= new EventHandler(TeSharpeness_ValueChaned);
									//光圈参数三
									write_G3_xw32_val();
									videoParam.TeBrightness.TrackValueChaned += new EventHandler(TeBrightness_ValueChaned);
									videoParam.TeContrast.TrackValueChaned += new EventHandler(TeContrast_ValueChaned);
									videoParam.TeSaturation.TrackValueChaned += new EventHandler(TeSaturation_ValueChaned);
									videoParam.TeSharpeness.TrackValueChaned += new EventHandler(TeSharpeness_ValueChaned);
								}

								if (frame.SelectedCam.Pan.Val == 2)
								{
									frame.SelectedCam.Aperture.Val = 0x5a;
									frame.SelectedCam.Pan.Val = 0;

									frame.SelectedCam.Aperture.Val = 0x5a;
									frame.SelectedCam.Pan.Val = 2;
									is_G3_ShenWu = true;

									
									if (!Is_FenGuangXi)
									{
										frame.SelectedCam.Roll.Val = 1;
									}



									frame.SelectedCam.Aperture.Val = 0x64;
									frame.SelectedCam.Pan.Val = 3;


									videoParam.TeBrightness.TrackValueChaned -= new EventHandler(TeBrightness_ValueChaned);
									videoParam.TeContrast.TrackValueChaned -= new EventHandler(TeContrast_ValueChaned);
									videoParam.TeSaturation.TrackValueChaned -= new EventHandler(TeSaturation_ValueChaned);
									videoParam.TeSharpeness.TrackValueChaned -= new EventHandler(TeSharpeness_ValueChaned);
									//光圈参数三
									write_G3_xw32_val();
									videoParam.TeBrightness.TrackValueChaned += new EventHandler(TeBrightness_ValueChaned);
									videoParam.TeContrast.TrackValueChaned += new EventHandler(TeContrast_ValueChaned);
									videoParam.TeSaturation.TrackValueChaned += new EventHandler(TeSaturation_ValueChaned);
									videoParam.TeSharpeness.TrackValueChaned += new EventHandler(TeSharpeness_ValueChaned);
								}

								if (frame.SelectedCam.Pan.Val == 0)
								{
									frame.SelectedCam.Aperture.Val = 0x5a;
									frame.SelectedCam.Pan.Val = 1;

									frame.SelectedCam.Aperture.Val = 0x5a;
									frame.SelectedCam.Pan.Val = 0;
									
									
									if (!Is_FenGuangXi)
									{
										frame.SelectedCam.Roll.Val = 0;
									}
									
									
									Delay(20);
									videoParam.TeBrightness.TrackValueChaned -= new EventHandler(TeBrightness_ValueChaned);
									videoParam.TeContrast.TrackValueChaned -= new EventHandler(TeContrast_ValueChaned);
									videoParam.TeSaturation.TrackValueChaned -= new EventHandler(TeSaturation_ValueChaned);
									videoParam.TeSharpeness.TrackValueChaned -= new EventHandler(TeSharpeness_ValueChaned);
									//光圈参数三
									write_G3_xw32_val();
									videoParam.TeBrightness.TrackValueChaned += new EventHandler(TeBrightness_ValueChaned);
									videoParam.TeContrast.TrackValueChaned += new EventHandler(TeContrast_ValueChaned);
									videoParam.TeSaturation.TrackValueChaned += new EventHandler(TeSaturation_ValueChaned);
									videoParam.TeSharpeness.TrackValueChaned += new EventHandler(TeSharpeness_ValueChaned);
								}



								// The white-balance slider is enabled only while the auto
								// white-balance checkbox is cleared.
								videoParam.TeWb.Enabled = !videoParam.CkWb.Checked;
							}

						}
					}
					catch(Exception)
					{
					}
				}
			}
			// With IsG3_FW set, Aperture, Pan and Tilt are each set to 0 after every preview
			// start, not only the first, and an open VideoImageMoveform is closed.
			if(IsG3_FW)
			{
				frame.SelectedCam.Aperture.Val = 0;
				frame.SelectedCam.Pan.Val = 0;
				frame.SelectedCam.Tilt.Val = 0;
				if(VideoImageMoveform!=null)
					if(!VideoImageMoveform.IsDisposed)
						VideoImageMoveform.Close();


				// With is_wx32 set, the 4K image-add checkbox is shown only for the "3840×2160"
				// preview resolution. When shown it is reset to unchecked without running its
				// handler, which overrides any value restored from the INI file earlier.
				if (is_wx32) {
					if (frame.SelectedCam.PreviewRes == "3840×2160") {
						videoAdj.Ck_ImageAdd_4K_3840.Visible = true;
						videoAdj.Ck_ImageAdd_4K_3840.CheckedChanged -= new EventHandler(Ck_ImageAdd_4K_3840_CheckedChanged);
						videoAdj.Ck_ImageAdd_4K_3840.Checked = false;
						videoAdj.Ck_ImageAdd_4K_3840.CheckedChanged += new EventHandler(Ck_ImageAdd_4K_3840_CheckedChanged);
					} else {
						videoAdj.Ck_ImageAdd_4K_3840.Visible = false;
					}
				}
				
				// After a 200 ms delay, the pb_SSKDK0 overlay shown at the start of a first
				// preview is undocked and hidden.
				Delay(200);
				pb_SSKDK0.Dock = DockStyle.None;
				pb_SSKDK0.Visible = false;
			}

            #region 软件版本的不同页面控制开关
			// For a non-wireless camera, the "3200×2400" snap resolution hides the record, mirror
			// and flip buttons and disables clipping, two-camera mode and Bt15. Any other
			// resolution shows and enables them all again.
			if(!frame.SelectedCam.IsDevice("wireless", "cam"))
			{	
				//2017.03.17.兼容落射相机自动抓拍功能
				if(camUi.SnapRes == "3200×2400")
				{
					ToolEdit.Bt8.Visible = theLowerToolbar.Record.Visible = false;
					videoAdj.KOWndClipBox.Enabled = videoAdj.twoCamBox.Enabled = false;
					ToolEdit.Bt15.Enabled = false;
					theLowerToolbar.FitMirror.Visible = false;
					theLowerToolbar.Flip.Visible  = false;
				}
				else
				{
					ToolEdit.Bt8.Visible = theLowerToolbar.Record.Visible = true;
					videoAdj.KOWndClipBox.Enabled = videoAdj.twoCamBox.Enabled = true;
					ToolEdit.Bt15.Enabled = true;
					theLowerToolbar.FitMirror.Visible = true;
					theLowerToolbar.Flip.Visible = true;
					
				}
			}
            #endregion
            
			//设置字体大小和画线宽度
			SetFontSizeAndLineWidth();

			if(frame.SelectedCam != null)
			{
				if(frame.SelectedCam.KoWnd != null)
				{
						// Each drawing-window event is detached and then attached, so every
						// handler is subscribed exactly once no matter how often preview starts.
						frame.SelectedCam.KoWnd.OnAddCalcEntity -= new _DKoDrawEvents_OnAddCalcEntityEventHandler(KoWnd_OnAddCalcEntity);
						frame.SelectedCam.KoWnd.OnAddCalcEntity += new _DKoDrawEvents_OnAddCalcEntityEventHandler(KoWnd_OnAddCalcEntity);
						
						frame.SelectedCam.KoWnd.OnCreateDemarcate -= new _DKoDrawEvents_OnCreateDemarcateEventHandler(KoWnd_OnCreateDemarcate);
						frame.SelectedCam.KoWnd.OnCreateDemarcate += new _DKoDrawEvents_OnCreateDemarcateEventHandler(KoWnd_OnCreateDemarcate);
						
						frame.SelectedCam.KoWnd.OnCalcEntityChanged -= new _DKoDrawEvents_OnCalcEntityChangedEventHandler(KoWnd_OnCalcEntityChanged);
						frame.SelectedCam.KoWnd.OnCalcEntityChanged += new _DKoDrawEvents_OnCalcEntityChangedEventHandler(KoWnd_OnCalcEntityChanged);
						
						frame.SelectedCam.KoWnd.OnRButtonUP -= new _DKoDrawEvents_OnRButtonUPEventHandler(KoWnd_OnRButtonUP);
						frame.SelectedCam.KoWnd.OnRButtonUP += new _DKoDrawEvents_OnRButtonUPEventHandler(KoWnd_OnRButtonUP);

						frame.SelectedCam.KoWnd.OnDemarcateChanged -= new _DKoDrawEvents_OnDemarcateChangedEventHandler(KoWnd_OnDemarcateChanged);
						frame.SelectedCam.KoWnd.OnDemarcateChanged += new _DKoDrawEvents_OnDemarcateChangedEventHandler(KoWnd_OnDemarcateChanged);
				}
			}

			//修改相机自动跳出设置界面问题
			if(lbWiFiConond.Visible)
			{
				// The lbWiFiConond label shown at the start of a first preview is hidden again
				// here, at the end of every call.
				lbWiFiConond.Visible = false;
			}

		}


	}
}
