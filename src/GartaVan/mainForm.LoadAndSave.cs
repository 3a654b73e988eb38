/*
 * Applies the scanner's capabilities and the saved user settings to the main form at startup, and
 * writes scanned images to disk. mainForm_Load opens the default TWAIN source and copies the
 * duplex, bit-depth and data-stream-type capabilities into the settings. It then calls
 * LoadSettings, which hides or disables menu items the device cannot support, resets saved choices
 * that point at them, and replays the rest with PerformClick so the items' own Click handlers
 * apply them. saveImage chooses among GDI+, WPF encoders and the native FIO writer by file format,
 * pixel format, page size and resolution. It shares the ZJFIO handle with the FIO paths, and
 * closeTiffMultipages finishes and releases the shared multipagesBitmap.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using NTwain;
using NTwain.Data;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Printing;
using System.Data.SQLite;
using Microsoft.Win32;
using ImageMagick;

namespace GartaVan
{
	/// <summary>
	/// メインのフォームです
	/// </summary>
	public partial class mainForm : Form
	{
		/// <summary>
		/// Reads SCANNER_nDataStreamTypes and SCANNER_nBitDepth from the settings, so it must run
		/// after those are filled from the device, as mainForm_Load does just before calling it.
		/// The order matters: items are enabled or hidden first, then saved choices that need a
		/// disabled item are reset, and only then are the choices replayed by clicking, so no click
		/// lands on an item the device lacks.
		/// </summary>
		private void LoadSettings()
		{
			// Each device flag both enables and shows its menu item; Convert.ToBoolean turns any
			// nonzero capability value into true.
			autoScanMenuItem.Enabled = autoScanMenuItem.Visible = Convert.ToBoolean(MiiGetCapabilityOneValue(MICapability.DEVICE_HAVE_ASSL));
			HallSensorMenuItem.Enabled = HallSensorMenuItem.Visible = Convert.ToBoolean(MiiGetCapabilityOneValue(MICapability.DEVICE_HAVE_HALL_SENSOR));
			AutoCoverSensorMenuItem.Enabled = AutoCoverSensorMenuItem.Visible = Convert.ToBoolean(MiiGetCapabilityOneValue(MICapability.DEVICE_HAVE_AUTO_COVER_SENSOR));
			// A saved advanced mode whose sensor item was just disabled falls back to NONE, so the
			// replay further down never clicks a hidden item.
			if(!autoScanMenuItem.Enabled && Properties.Settings.Default.MAIN_ScanAdvanced == (int)SCANADVANCED.AUTOPAPERDETECTION)
			{
				Properties.Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.NONE;
			}
			if (!HallSensorMenuItem.Enabled && Properties.Settings.Default.MAIN_ScanAdvanced == (int)SCANADVANCED.HALLSENSORDETECTION)
			{
				Properties.Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.NONE;
			}
			if (!AutoCoverSensorMenuItem.Enabled && Properties.Settings.Default.MAIN_ScanAdvanced == (int)SCANADVANCED.AUTOCOVERDETECTION)
			{
				Properties.Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.NONE;
			}
			// Indices 0, 1 and 3 to 8 select their interval item. Index 2 and any unknown value
			// reach default, which stores REPEATSCAN.INDEX_3 and checks the 3-second item; for
			// example a saved 9 becomes the 3-second setting.
			switch (Properties.Settings.Default.MAIN_RepeatScanIndex)
			{
				case 0: // 1 sec
					repeat1secMenuItem.Checked = true;
					// The repeat-scan parent item shows the chosen interval after its localized
					// label, so the current delay is visible without opening the submenu.
					repeatScanMenuItem.Text = MDLocalize.GetString("Main_Menu_RepeatScan") + " " + MDLocalize.GetString("Main_Menu_Repeat1Sec");
					break;
				case 1: // 2 sec
					repeat2secMenuItem.Checked = true;
					repeatScanMenuItem.Text = MDLocalize.GetString("Main_Menu_RepeatScan") + " " + MDLocalize.GetString("Main_Menu_Repeat2Sec");
					break;
				case 3: // 4 sec
					repeat4secMenuItem.Checked = true;
					repeatScanMenuItem.Text = MDLocalize.GetString("Main_Menu_RepeatScan") + " " + MDLocalize.GetString("Main_Menu_Repeat4Sec");
					break;
				case 4: // 5 sec
					repeat5secMenuItem.Checked = true;
					repeatScanMenuItem.Text = MDLocalize.GetString("Main_Menu_RepeatScan") + " " + MDLocalize.GetString("Main_Menu_Repeat5Sec");
					break;
				case 5: // 10 sec
					repeat10secMenuItem.Checked = true;
					repeatScanMenuItem.Text = MDLocalize.GetString("Main_Menu_RepeatScan") + " " + MDLocalize.GetString("Main_Menu_Repeat10Sec");
					break;
				case 6: // 15 sec
					repeat15secMenuItem.Checked = true;
					repeatScanMenuItem.Text = MDLocalize.GetString("Main_Menu_RepeatScan") + " " + MDLocalize.GetString("Main_Menu_Repeat15Sec");
					break;
				case 7: // 20 sec
					repeat20secMenuItem.Checked = true;
					repeatScanMenuItem.Text = MDLocalize.GetString("Main_Menu_RepeatScan") + " " + MDLocalize.GetString("Main_Menu_Repeat20Sec");
					break;
				case 8: // 30 sec
					repeat30secMenuItem.Checked = true;
					repeatScanMenuItem.Text = MDLocalize.GetString("Main_Menu_RepeatScan") + " " + MDLocalize.GetString("Main_Menu_Repeat30Sec");
					break;
				default: // 3 sec
					Properties.Settings.Default.MAIN_RepeatScanIndex = (int)REPEATSCAN.INDEX_3;
					repeat3secMenuItem.Checked = true;
					repeatScanMenuItem.Text = MDLocalize.GetString("Main_Menu_RepeatScan") + " " + MDLocalize.GetString("Main_Menu_Repeat3Sec");
					break;
			}
			// PerformClick raises the item's Click event, so each mode is switched on by the same
			// handler a user click would run.
			if (Properties.Settings.Default.MAIN_ScanAdvanced == (int)SCANADVANCED.AUTOPAPERDETECTION)
			{
				autoScanMenuItem.PerformClick();
			}
			else if (Properties.Settings.Default.MAIN_ScanAdvanced == (int)SCANADVANCED.HALLSENSORDETECTION)
			{
				HallSensorMenuItem.PerformClick();
			}
			else if (Properties.Settings.Default.MAIN_ScanAdvanced == (int)SCANADVANCED.AUTOCOVERDETECTION)
			{
				AutoCoverSensorMenuItem.PerformClick();
			}
			else if (Properties.Settings.Default.MAIN_ScanAdvanced == (int)SCANADVANCED.REPEAT)
			{
				// Checked is cleared before the simulated click so the Click handler always starts
				// from the unchecked state.
				repeatScanMenuItem.Checked = false;
				repeatScanMenuItem.PerformClick();
				// CAP_AUTOSNAP is sent to the source as false, packed as a UInt8 one-value
				// container.
				TWOneValue value = new TWOneValue();
				value.Item = Convert.ToUInt32(false);
				value.ItemType = ItemType.UInt8;
				ReturnCode rc = ReturnCode.Failure;
				using (TWCapability twCapability = new TWCapability(MICapability.CAP_AUTOSNAP, value))
				{
					rc = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(twCapability);
				}
			}
			else
			{
				// Any other stored value, including NONE, is normalized to NONE, and auto-snap is
				// turned off on the source the same way as in the repeat branch.
				Properties.Settings.Default.MAIN_ScanAdvanced = (int)SCANADVANCED.NONE;
				TWOneValue value = new TWOneValue();
				value.Item = Convert.ToUInt32(false);
				value.ItemType = ItemType.UInt8;
				ReturnCode rc = ReturnCode.Failure;
				using (TWCapability twCapability = new TWCapability(MICapability.CAP_AUTOSNAP, value))
				{
					rc = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(twCapability);
				}
			}

			if (Properties.Settings.Default.MAIN_ScanRealTimeDisplay)
				displayModeToolStripMenuItem.Checked = true;
			else
				displayModeToolStripMenuItem.Checked = false;

			resetLocationComboboxItems(Properties.Settings.Default.MAIN_ImageLocations);
			// Only indices below Count - 2 are accepted as a saved location, so the last two combo
			// entries are never restored. With 5 items, saved indices 0 to 2 are kept and 3 or
			// more become 0.
			if (Properties.Settings.Default.MAIN_ImageLocationIndex < 0 || Properties.Settings.Default.MAIN_ImageLocationIndex >= locationComboBox.Items.Count - 2)
				Properties.Settings.Default.MAIN_ImageLocationIndex = 0;
			// If setting the selection still throws, the first entry is selected and stored as the
			// saved index.
			try
			{
				locationComboBox.SelectedIndex = Properties.Settings.Default.MAIN_ImageLocationIndex;
			}
			catch
			{
				locationComboBox.SelectedIndex = Properties.Settings.Default.MAIN_ImageLocationIndex = 0;
			}
			// The tooltip repeats the selected entry's text, which may be wider than the combo
			// box.
			locationComboBox.ToolTipText = locationComboBox.SelectedItem.ToString();

			// Fast JPEG and its separator stay visible only when DEVICE_HAVE_JPEG is exactly 1.
			if (MiiGetCapabilityOneValue(MICapability.DEVICE_HAVE_JPEG) != 1)
			{
				fastjpegMenuItem.Enabled = fastjpegMenuItem.Visible = false;
				toolStripSeparator5.Visible = false;
			}

			switch ((FILE_FORMAT)Properties.Settings.Default.MAIN_FileFormatIndex)
			{
				case FILE_FORMAT.BMP:	// bmp
					bmpMenuItem.PerformClick();
					break;
				case FILE_FORMAT.JPEG2K:	// jpeg2k
					jpeg2KMenuItem.PerformClick();
					break;
				case FILE_FORMAT.PDF:	// pdf
					pdfMenuItem.PerformClick();
					break;
				case FILE_FORMAT.PDFMP:
					if (pdfMultiplePagesMenuItem.Enabled)
						pdfMultiplePagesMenuItem.PerformClick();
					else
						pdfMenuItem.PerformClick();
					break;
				case FILE_FORMAT.TIFF:	//tiff
					tiffMenuItem.PerformClick();
					break;
				case FILE_FORMAT.TIFFMP:	// tiff multple pages
					if (tiffMultiplePagesMenuItem.Enabled)
						tiffMultiplePagesMenuItem.PerformClick();
					else
						tiffMenuItem.PerformClick();
					break;
				case FILE_FORMAT.FASTJPEG:	// fast jpeg
					// With device JPEG support the fast JPEG item is clicked and
					// ICAP_FASTJPEGENABLE is set to true on the source. Without it, plain JPEG is
					// clicked instead.
					if (MiiGetCapabilityOneValue(MICapability.DEVICE_HAVE_JPEG) == 1)
					{
						fastjpegMenuItem.PerformClick();
						ReturnCode rc = ReturnCode.Failure;
						if (MiiGetCapabilityOneValue(MICapability.DEVICE_HAVE_JPEG) == 1)
						{
							TWOneValue value = new TWOneValue();
							value.Item = Convert.ToUInt32(true);
							value.ItemType = ItemType.Bool;
							using (TWCapability twCapability = new TWCapability(MICapability.ICAP_FASTJPEGENABLE, value))
							{
								rc = ntwain.CurrentSource.DGControl.Capability.MiiSetCurrent(twCapability);
							}
						}
					}
					else
						jpegMenuItem.PerformClick();
					break;
				default: // jpeg
					// An unknown format index is stored back as JPEG before its item is clicked.
					Properties.Settings.Default.MAIN_FileFormatIndex = (int)FILE_FORMAT.JPEG;
					jpegMenuItem.PerformClick();
					break;
			}

			// Index 0 selects large thumbnails; every other value selects small ones.
			if (Properties.Settings.Default.MAIN_ImageIconSizeIndex == 0) largeImageViewButton.PerformClick();
			else smallImageViewButton.PerformClick();

			// Combine images?
			FileNamingForm.StreamTypesChanged();
			// Multi-page TIFF and PDF are allowed only when the data stream type is 0 and the
			// device does not combine images. Otherwise both items are disabled, and a saved
			// multi-page choice is replaced by its single-page format.
			Properties.Settings.Default.SCANNER_bCombineImage = Convert.ToBoolean(MiiGetCapabilityOneValue(MICapability.DEVICE_COMBINE_IMAGE));
			if (Properties.Settings.Default.SCANNER_nDataStreamTypes == 0 && !Properties.Settings.Default.SCANNER_bCombineImage)
			{
				tiffMultiplePagesMenuItem.Enabled = true;
				pdfMultiplePagesMenuItem.Enabled = true;
			}
			else
			{
				tiffMultiplePagesMenuItem.Enabled = false;
				pdfMultiplePagesMenuItem.Enabled = false;
				if (Properties.Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.PDFMP)
					pdfMenuItem.PerformClick();
				else if (Properties.Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.TIFFMP)
					tiffMenuItem.PerformClick();
			}

			// file naming
			SelectFileNamingMethod((FILENAMINGMETHOD)Properties.Settings.Default.MAIN_FileNamingMethodIndex);

			// Unknown book-scan direction values default to left-to-right.
			switch ((BOOK_SCAN_MODE)Properties.Settings.Default.MAIN_BookScanModeIndex)
			{
				case BOOK_SCAN_MODE.RIGHT_HAND:
					rightToLeftMenuItem.Checked = true;
					break;
				case BOOK_SCAN_MODE.UPWARD:
					upwardMenuItem.Checked = true;
					break;
				case BOOK_SCAN_MODE.LEFT_HAND:
				default:
					leftToRightMenuItem.Checked = true;
					break;
			}

			bookScanMenuItem.Enabled = bookScanMenuItem.Visible = Convert.ToBoolean(MiiGetCapabilityOneValue(MICapability.DEVICE_HAVE_BOOKSCAN));
			// The pinch book-scan side is read from the device only when book scan is available.
			if (bookScanMenuItem.Enabled)
				MDUtilities.bookScanSide = (BOOK_SCAN_SIDE)Convert.ToInt32(MiiGetCapabilityOneValue(MICapability.DEVICE_PINCH_BOOKSCAN));

			// Soft duplex is shown whenever the device has it, but it can be used only while the
			// feeder is also enabled.
			softDuplexScanMenuItem.Visible = Convert.ToBoolean(MiiGetCapabilityOneValue(MICapability.DEVICE_HAVE_SOFTDUPLEX));
			bool deviceHaveSoftDuplex = Convert.ToBoolean(MiiGetCapabilityOneValue(MICapability.DEVICE_HAVE_SOFTDUPLEX));
			bool feederEnabled = Convert.ToBoolean(GetCapabilityOneValue(CapabilityId.CapFeederEnabled));
			softDuplexScanMenuItem.Enabled = deviceHaveSoftDuplex && feederEnabled;
			cardScanMenuItem.Enabled = cardScanMenuItem.Visible = Convert.ToBoolean(MiiGetCapabilityOneValue(MICapability.DEVICE_HAVE_CARDSCAN));
			// A saved scan mode whose item is disabled is demoted to normal scan before the replay
			// below.
			if (((Properties.Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.BOOK_SCAN) && (!bookScanMenuItem.Enabled))
				|| ((Properties.Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.SOFT_DUPLEX_SCAN) && (!softDuplexScanMenuItem.Enabled))
				|| ((Properties.Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.CARD_SCAN) && (!cardScanMenuItem.Enabled)))
				Properties.Settings.Default.MAIN_ScanModeIndex = (int)SCAN_MODE.NORMAL_SCAN;
			switch ((SCAN_MODE)Properties.Settings.Default.MAIN_ScanModeIndex)
			{
				case SCAN_MODE.BOOK_SCAN:
					bookScanMenuItem.PerformClick();
					break;
				case SCAN_MODE.SOFT_DUPLEX_SCAN:
					softDuplexScanMenuItem.PerformClick();
					break;
				case SCAN_MODE.CARD_SCAN:
					cardScanMenuItem.PerformClick();
					break;
				case SCAN_MODE.NORMAL_SCAN:
				default:
					normalScanMenuItem.PerformClick();
					break;
			}

			// A bit depth of 1 maps to BlackWhite and 8 to Gray; every other depth, such as 24,
			// stays RGB. The result is shared with the file-format and OCR settings forms.
			PixelType pt = PixelType.RGB;
			if (Properties.Settings.Default.SCANNER_nBitDepth == 1)
				pt = PixelType.BlackWhite;
			else if (Properties.Settings.Default.SCANNER_nBitDepth == 8)
				pt = PixelType.Gray;

			FileFormatForm.pixelType = pt;
			OCRSettingsForm.pixelType = pt;

			// Status blocks are refreshed last, after every replayed click has changed the
			// settings.
			UpdateStatus(GartaVan.STATUSBLOCK.SCANMODE);
			UpdateStatus(GartaVan.STATUSBLOCK.FILEFORMAT);
			UpdateStatus(GartaVan.STATUSBLOCK.FILENAME);
		}
		/// <summary>
		/// Startup order: initialize TWAIN, open the default source, copy device capabilities into
		/// the settings, apply them through LoadSettings, and close the splash form. Then the
		/// button-launch modes are handled. A failure to initialize or open the source ends the
		/// process through Environment.Exit(0).
		/// </summary>
		private void mainForm_Load(object sender, EventArgs e)
		{
			Log.Write("mainForm_Load Start");
			if (!InitTwain())
			{
				Log.Write("mainForm_Load End fail (InitTwain() fail)");
				MessageBox.Show(MDLocalize.GetString("Msg_DIInstalled"), MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Environment.Exit(0);
			}

			if (ntwain.DefaultSource.Open() != ReturnCode.Success)
			{
				Log.Write("mainForm_Load End fail (ntwain.DefaultSource.Open() != ReturnCode.Success)");
				Environment.Exit(0);
			}

			// These three settings must be filled before LoadSettings runs, because it reads the
			// data stream types and the bit depth.
			Properties.Settings.Default.SCANNER_bDuplex = Convert.ToBoolean(GetCapabilityOneValue(CapabilityId.CapDuplexEnabled));
			Properties.Settings.Default.SCANNER_nBitDepth = Convert.ToInt32(GetCapabilityOneValue(CapabilityId.ICapBitDepth));
			Properties.Settings.Default.SCANNER_nDataStreamTypes = Convert.ToInt32(MiiGetCapabilityOneValue(MICapability.DEVICE_DATA_STREAM_TYPES));

			LoadSettings();

			StartupForm.Close();
			StartupForm.Dispose();

			// A btn_Status other than NONE means the form was started for a button action, so the
			// subfolder option is turned off for that run.
			if (btn_Status != BTNSTATUS.BTNSTATUS_NONE)
			{
				FileNamingForm.subFolderCheckBox.Checked = false;
				if (btn_Status == BTNSTATUS.BTNSTATUS_SCAN)
				{
					// For a button scan, the settings named by btnArgs2 are loaded, the scan
					// folder is created, the settings are shown in the UI and a scan starts at
					// once. If the settings cannot be loaded, TWAIN is cleaned up and the process
					// exits.
					if (readButtonSettingData(btnArgs2))
					{
						createButtonScanFolder();
						setButtonSettingToUI();
						scanButton_ButtonClick(null, null);
					}
					else
					{
						Log.Write("mainForm_Load End fail :　Cann't load button setting files");
						MessageBox.Show(MDLocalize.GetString("Msg_ResetButtonScanSettings"), MDUtilities.twainAPName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						CleanupTwain();
						Environment.Exit(0);
					}
				}
				// In the show modes, fast JPEG is replaced by plain JPEG before the scan setup
				// dialog opens.
				if (btn_Status == BTNSTATUS.BTNSTATUS_SHOW || btn_Status == BTNSTATUS.BTNSTATUS_SHOW_FOR_CONTROL_PANEL)
				{
					if((int)FILE_FORMAT.FASTJPEG == Properties.Settings.Default.MAIN_FileFormatIndex)
					{
						Properties.Settings.Default.MAIN_FileFormatIndex = (int)FILE_FORMAT.JPEG;
						jpegMenuItem.PerformClick();
					}
					scanSetupButton_Click(null, null);
				}
			}
			Log.Write("mainForm_Load End");
			Log.EscapeChar("\n");
		}
		#region Save

		/// <summary>
		/// Writes one scanned page to param.saveFilePath and then disposes param.image, so the
		/// caller must not use that image afterwards. TIFF, PDF and multi-page PDF indices all take
		/// the TIFF-encoding branch, JPEG has three branches, and every other index goes through a
		/// plain GDI+ Save. The FIO branches write param.dibImage instead of param.image, and they
		/// create and release the shared ZJFIO handle within this call.
		/// </summary>
		private void saveImage(object saveImageParam)
		{
			PostScanThreadParam param = (PostScanThreadParam)saveImageParam;

			// Pixel count divided by resolution gives inches. A page counts as large beyond 14
			// inches; for example, 4500 pixels at 300 dpi is 15 inches, which is large.
			bool isLargePaper = (param.image.Height / param.image.HorizontalResolution > 14.0f || param.image.Width / param.image.VerticalResolution > 14.0f);

			float hResolution = param.image.HorizontalResolution;

			if (Properties.Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.TIFF
					|| Properties.Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.PDF
					|| Properties.Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.PDFMP)
			{
				System.Drawing.Imaging.EncoderParameters ep = new System.Drawing.Imaging.EncoderParameters(1);
				System.Drawing.Imaging.Encoder aE = System.Drawing.Imaging.Encoder.Compression;
				// Compression defaults to none. Only LZW is also passed to FIO, so a CCITT or RLE
				// choice reaches the FIO writer as no compression.
				System.Drawing.Imaging.EncoderParameter aEp = new System.Drawing.Imaging.EncoderParameter(aE, (long)EncoderValue.CompressionNone);
				FIO_COMPRESSION FIOCompress = FIO_COMPRESSION.FIO_COMPRESSION_NONE;

				switch (FileFormatForm.GetTIFF_Compression())
				{
					case TiffCompressOption.Lzw:
						aEp = new System.Drawing.Imaging.EncoderParameter(aE, (long)EncoderValue.CompressionLZW);
						FIOCompress = FIO_COMPRESSION.FIO_COMPRESSION_LZW;
						break;
					case TiffCompressOption.Ccitt3:
						aEp = new System.Drawing.Imaging.EncoderParameter(aE, (long)EncoderValue.CompressionCCITT3);
						break;
					case TiffCompressOption.Ccitt4:
						aEp = new System.Drawing.Imaging.EncoderParameter(aE, (long)EncoderValue.CompressionCCITT4);
						break;
					case TiffCompressOption.Rle:
						aEp = new System.Drawing.Imaging.EncoderParameter(aE, (long)EncoderValue.CompressionRle);
						break;
				}
				ep.Param[0] = aEp;

				if (param.image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb
				|| param.image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
				{
					// 24-bit and 8-bit indexed pages that are large or above 300 dpi go to the
					// native FIO TIFF writer unless book scan is active. For example, a 400 dpi
					// page outside book scan takes this path.
					if ((isLargePaper || hResolution > 300.0f) && Properties.Settings.Default.MAIN_ScanModeIndex != (int)SCAN_MODE.BOOK_SCAN)
					{
						int ret = 0;
						// FIO
						if (ZJFIO != System.IntPtr.Zero)
						{
							ret = FIORelease(ZJFIO);
							ZJFIO = System.IntPtr.Zero;
						}

						if (ZJFIO == System.IntPtr.Zero)
						{
							ZJFIO = FIOCreate((int)FIO_FMT.FIO_FMT_TIF, System.IntPtr.Zero);
							if (ZJFIO == System.IntPtr.Zero)
								Console.WriteLine("Create FIO failure.");
						}

						// Each FIO call returns 1 on success. A failure is only written to the
						// console, and the remaining steps still run.
						ret = FIOBeginWrite(ZJFIO, param.saveFilePath);
						if (ret != 1)
							Console.WriteLine("FIO begin write failure.");

						ret = FIOSetValueInt32(ZJFIO, (int)FIO_ATTR.FIO_ATTR_TIFF_COMPRESS_FMT, (int)FIOCompress);
						if (ret != 1)
							Console.WriteLine("FIO set tiff compress failure.");

						ret = FIODoWrite(ZJFIO, param.dibImage);
						if (ret != 1)
							Console.WriteLine("FIO do write failure.");


						ret = FIOEndWrite(ZJFIO);
						if (ret != 1)
							Console.WriteLine("FIO end write failure.");

						if (ZJFIO != System.IntPtr.Zero)
						{
							ret = FIORelease(ZJFIO);
							ZJFIO = System.IntPtr.Zero;
						}
					}
					else
					{
						if (param.image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
						{
							// Pages that are large or above 300 dpi are saved straight to the
							// file; smaller ones are first encoded into a MemoryStream and then
							// copied to the file in one write.
							if (isLargePaper || hResolution > 300.0f)
								param.image.Save(param.saveFilePath, imageCodecInfo, ep);
							else
							{
								MemoryStream memoryStream = new MemoryStream();
								param.image.Save(memoryStream, imageCodecInfo, ep);

								using (FileStream fileStream = new FileStream(param.saveFilePath, FileMode.Create))
								{
									memoryStream.WriteTo(fileStream);
									memoryStream.Close();
									fileStream.Close();
								}
							}
						}
						else
						{
							// The locked buffer holds Stride bytes per row, with rows padded to 4
							// bytes; an 8-bit image 1001 pixels wide has a stride of 1004. The raw
							// bytes are wrapped as Gray8 with the Gray256 palette, so pixel
							// indices are written as gray levels.
							System.Drawing.Imaging.BitmapData bmpData = param.image.LockBits(new Rectangle(0, 0, param.image.Width, param.image.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, param.image.PixelFormat);
							int strideSize = bmpData.Stride * bmpData.Height;
							byte[] Data = new byte[strideSize];
							System.Runtime.InteropServices.Marshal.Copy(bmpData.Scan0, Data, 0, strideSize);
							param.image.UnlockBits(bmpData);

							BitmapSource bmpSrc = BitmapSource.Create(param.image.Width, param.image.Height,
								param.image.HorizontalResolution, param.image.VerticalResolution,
								PixelFormats.Gray8, System.Windows.Media.Imaging.BitmapPalettes.Gray256, Data, bmpData.Stride);

							using (FileStream fileStream = new FileStream(param.saveFilePath, FileMode.Create))
							{
								TiffBitmapEncoder tiffEncoder = new TiffBitmapEncoder();
								tiffEncoder.Compression = FileFormatForm.GetTIFF_Compression();
								tiffEncoder.Frames.Add(BitmapFrame.Create(bmpSrc));
								tiffEncoder.Save(fileStream);
								fileStream.Close();
							}

						}
					}
				}
				else
				{
					// Other pixel formats are treated as 1 bit per pixel. Windows 5.2 or older
					// saves them through GDI+; later versions re-encode them through the WPF TIFF
					// encoder as BlackWhite.
					Version maxVersion = new Version(5, 2);  // XP
					if (Environment.OSVersion.Version <= maxVersion)
					{
						param.image.Save(param.saveFilePath, imageCodecInfo, ep);
					}
					else
					{
						System.Drawing.Imaging.BitmapData bmpData = param.image.LockBits(new Rectangle(0, 0, param.image.Width, param.image.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, param.image.PixelFormat);
						int strideSize = bmpData.Stride * bmpData.Height;
						byte[] Data = new byte[strideSize];
						System.Runtime.InteropServices.Marshal.Copy(bmpData.Scan0, Data, 0, strideSize);
						param.image.UnlockBits(bmpData);

						BitmapSource bmpSrc = BitmapSource.Create(param.image.Width, param.image.Height,
							param.image.HorizontalResolution, param.image.VerticalResolution,
							PixelFormats.BlackWhite, System.Windows.Media.Imaging.BitmapPalettes.BlackAndWhite, Data, bmpData.Stride);

						using (FileStream fileStream = new FileStream(param.saveFilePath, FileMode.Create))
						{
							TiffBitmapEncoder tiffEncoder = new TiffBitmapEncoder();
							tiffEncoder.Compression = FileFormatForm.GetTIFF_Compression();
							tiffEncoder.Frames.Add(BitmapFrame.Create(bmpSrc));
							tiffEncoder.Save(fileStream);
							fileStream.Close();
						}

					}
				}
			}
			else if (Properties.Settings.Default.MAIN_FileFormatIndex == (int)FILE_FORMAT.JPEG)
			{
				// Book-scan pages and 1-bit pages use the managed encoders. 24-bit pages go
				// through GDI+ with the quality parameter; 1-bit and other formats are copied out
				// and encoded by WPF as BlackWhite or Gray8.
				if (Properties.Settings.Default.MAIN_ScanModeIndex == (int)SCAN_MODE.BOOK_SCAN || param.image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
				{
					System.Drawing.Imaging.Encoder aE = System.Drawing.Imaging.Encoder.Quality;
					System.Drawing.Imaging.EncoderParameters ep = new System.Drawing.Imaging.EncoderParameters(1);
					System.Drawing.Imaging.EncoderParameter aEp = new System.Drawing.Imaging.EncoderParameter(aE, FileFormatForm.GetJPEG_Quality());
					ep.Param[0] = aEp;

					if (param.image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
						param.image.Save(param.saveFilePath, imageCodecInfo, ep);
					else
					{
						System.Drawing.Imaging.BitmapData bmpData = param.image.LockBits(new Rectangle(0, 0, param.image.Width, param.image.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, param.image.PixelFormat);
						int strideSize = bmpData.Stride * bmpData.Height;
						byte[] Data = new byte[strideSize];
						System.Runtime.InteropServices.Marshal.Copy(bmpData.Scan0, Data, 0, strideSize);
						param.image.UnlockBits(bmpData);
						BitmapSource bmpSrc = null;
						if (param.image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
						{
							bmpSrc = BitmapSource.Create(param.image.Width, param.image.Height,
								param.image.HorizontalResolution, param.image.VerticalResolution,
								PixelFormats.BlackWhite, System.Windows.Media.Imaging.BitmapPalettes.BlackAndWhite, Data, bmpData.Stride);
						}
						else
						{
							bmpSrc = BitmapSource.Create(param.image.Width, param.image.Height,
							param.image.HorizontalResolution, param.image.VerticalResolution,
							PixelFormats.Gray8, System.Windows.Media.Imaging.BitmapPalettes.Gray256, Data, bmpData.Stride);

						}

						using (FileStream fileStream = new FileStream(param.saveFilePath, FileMode.Create))
						{
							JpegBitmapEncoder jpegEncoder = new JpegBitmapEncoder();
							// A quality of 0 is raised to 1, because the WPF JPEG encoder's
							// QualityLevel range starts at 1.
							jpegEncoder.QualityLevel = (int)FileFormatForm.GetJPEG_Quality() == 0 ? 1 : (int)FileFormatForm.GetJPEG_Quality();
							jpegEncoder.Frames.Add(BitmapFrame.Create(bmpSrc));
							jpegEncoder.Save(fileStream);
							fileStream.Close();
						}
					}
				}
				else if (!isLargePaper
				&& Properties.Settings.Default.MAIN_ScanModeIndex != (int)SCAN_MODE.BOOK_SCAN
				&& hResolution <= 600.0f)
				{
					// Pages that are not large, not book scans and at most 600 dpi are written by
					// FIO as JPEG, with the configured JPEG quality passed as the compression
					// quantizer.
					int ret = 0;
					// FIO
					if (ZJFIO != System.IntPtr.Zero)
					{
						ret = FIORelease(ZJFIO);
						ZJFIO = System.IntPtr.Zero;
					}

					if (ZJFIO == System.IntPtr.Zero)
					{
						ZJFIO = FIOCreate((int)FIO_FMT.FIO_FMT_JPG, System.IntPtr.Zero);
						if (ZJFIO == System.IntPtr.Zero)
							Console.WriteLine("Create FIO failure.");
					}

					ret = FIOBeginWrite(ZJFIO, param.saveFilePath);
					if (ret != 1)
						Console.WriteLine("FIO begin write failure.");

					ret = FIOSetValueInt32(ZJFIO, (int)FIO_ATTR.FIO_ATTR_JPEG_COMPRESS_QUANT, (int)FileFormatForm.GetJPEG_Quality());
					if (ret != 1)
						Console.WriteLine("FIO set jpeg compress failure.");

					ret = FIODoWrite(ZJFIO, param.dibImage);
					if (ret != 1)
						Console.WriteLine("FIO do write failure.");


					ret = FIOEndWrite(ZJFIO);
					if (ret != 1)
						Console.WriteLine("FIO end write failure.");

					if (ZJFIO != System.IntPtr.Zero)
					{
						ret = FIORelease(ZJFIO);
						ZJFIO = System.IntPtr.Zero;
					}
				}
				else
				{
					// Large pages and pages above 600 dpi use FIO with the FIO_FMT_IPP_PNG format,
					// still passing the JPEG quality attribute.
					int ret = 0;
					// FIO
					if (ZJFIO != System.IntPtr.Zero)
					{
						ret = FIORelease(ZJFIO);
						ZJFIO = System.IntPtr.Zero;
					}

					if (ZJFIO == System.IntPtr.Zero)
					{
						ZJFIO = FIOCreate((int)FIO_FMT.FIO_FMT_IPP_PNG, System.IntPtr.Zero);
						if (ZJFIO == System.IntPtr.Zero)
							Console.WriteLine("Create FIO failure.");
					}

					ret = FIOBeginWrite(ZJFIO, param.saveFilePath);
					if (ret != 1)
						Console.WriteLine("FIO begin write failure.");

					ret = FIOSetValueInt32(ZJFIO, (int)FIO_ATTR.FIO_ATTR_JPEG_COMPRESS_QUANT, (int)FileFormatForm.GetJPEG_Quality());
					if (ret != 1)
						Console.WriteLine("FIO set jpeg compress failure.");

					ret = FIODoWrite(ZJFIO, param.dibImage);
					if (ret != 1)
						Console.WriteLine("FIO do write failure.");


					ret = FIOEndWrite(ZJFIO);
					if (ret != 1)
						Console.WriteLine("FIO end write failure.");

					if (ZJFIO != System.IntPtr.Zero)
					{
						ret = FIORelease(ZJFIO);
						ZJFIO = System.IntPtr.Zero;
					}
				}
			}
			else
			{
				// JPEG2K is written with GDI+ ImageFormat.Jpeg. Every other index reaching this
				// branch, which includes BMP, TIFFMP and FASTJPEG, is written as BMP.
				ImageFormat format = ImageFormat.Bmp;
				switch ((FILE_FORMAT)Properties.Settings.Default.MAIN_FileFormatIndex)
				{
					case FILE_FORMAT.JPEG2K: // jpeg2k
						format = ImageFormat.Jpeg;
						break;
					default:
						break;
				}
				param.image.Save(param.saveFilePath, format);
			}

			// The page bitmap is freed here, and a full collection with pending finalizers
			// releases its memory before the next page arrives.
			param.image.Dispose();
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		#endregion
		#region Close TIFF

		/// <summary>
		/// Finishes a multi-page TIFF by sending the Flush save flag, together with the same
		/// compression mapping used in saveImage, to multipagesBitmap. It then disposes the bitmap
		/// and sets the field to null, so it must be called only while a multi-page file is open,
		/// and at most once for each file.
		/// </summary>
		public void closeTiffMultipages()
		{
			System.Drawing.Imaging.Encoder aE = System.Drawing.Imaging.Encoder.Compression;
			System.Drawing.Imaging.Encoder bE = System.Drawing.Imaging.Encoder.SaveFlag;
			System.Drawing.Imaging.EncoderParameters ep = new System.Drawing.Imaging.EncoderParameters(2);
			long compress = (long)EncoderValue.CompressionNone;
			switch (FileFormatForm.GetTIFF_Compression())
			{
				case TiffCompressOption.Lzw:
					compress = (long)EncoderValue.CompressionLZW;
					break;
				case TiffCompressOption.Rle:
					compress = (long)EncoderValue.CompressionRle;
					break;
				case TiffCompressOption.Ccitt3:
					compress = (long)EncoderValue.CompressionCCITT3;
					break;
				case TiffCompressOption.Ccitt4:
					compress = (long)EncoderValue.CompressionCCITT4;
					break;
				case TiffCompressOption.None:
				default:
					break;
			}

			System.Drawing.Imaging.EncoderParameter aEp = new System.Drawing.Imaging.EncoderParameter(aE, compress);
			System.Drawing.Imaging.EncoderParameter bEp = new System.Drawing.Imaging.EncoderParameter(bE, (long)EncoderValue.Flush);
			ep.Param[0] = aEp;
			ep.Param[1] = bEp;
			multipagesBitmap.SaveAdd(ep);
			multipagesBitmap.Dispose();
			multipagesBitmap = null;
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}
		#endregion
	}
}
