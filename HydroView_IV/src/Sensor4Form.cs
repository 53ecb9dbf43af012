/*
 * Shows and edits one page of a sensor's signal-processing settings and keeps the sensor in step
 * with what the user picks. ReadSensorConfig changes controls only through this.Invoke and waits
 * with Thread.Sleep. It queues read requests on the shared SensorComms queue, polls that queue's
 * completion counter, then fills the boxes from the cached fields of the sensor at
 * ClassGlobal.SensorList[ClassGlobal.ConfigSensor]. Each user edit fills the shared
 * SensorWriteData field and starts a thread running WriteSensorConfig, which passes that record to
 * SensorComms.WriteSensorParameter. SetupControls must run before ReadSensorConfig, because the
 * reader compares cached values against the item counts of the filter-time and DSP lists that
 * SetupControls builds. Both methods raise readingconfig so that their own control changes are not
 * written back.
 */
namespace HydroView_IV
{
	using System;
	using System.Threading;
	using System.Windows.Forms;
	using System.Drawing;

	using System.Data.SqlServerCe;
	using Microsoft.Win32;
	using System.Resources;

	/// <summary>
	/// One page in a chain of setup pages held in ClassGlobal. Its navigation buttons hide this
	/// form rather than close it, so the same instance and its field values are reused on the next
	/// visit.
	/// </summary>
	public class Sensor4Form : Form
	{
		/// <summary>
		/// True while SetupControls or ReadSensorConfig are changing controls. Every change handler
		/// tests it first, so clearing a list, setting SelectedIndex or setting button text during
		/// a load does not send the value just read back to the sensor. It is a plain bool read on
		/// the UI thread and set from the reader's thread.
		/// </summary>
		private bool readingconfig;
		/// <summary>
		/// Record for the next write: parameter name, parameter type, value as a string and the
		/// control that caused it. Each handler fills it just before starting a write thread, and
		/// CreateWriteThread hands that thread a copy of it.
		/// </summary>
		private HydroView_IV.Classes.ClassGlobal._SensorWriteData SensorWriteData;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private CustomControls.FancyButton btnNext;
		private CustomControls.FancyButton btnMenu;
		private Label lblFilterTime;
		private Label lblSlewPos;
		private Label lblSlewNeg;

		private Label lblDSP;
		private Label lblFilterInclude;
		/// <summary>
		/// Built by SetupControls as six preset times followed by one custom entry. A preset is
		/// sent as its index, and the last entry opens a prompt for a number of seconds.
		/// </summary>
		private CustomControls.SelectionBox sbFilterTime;
		/// <summary>
		/// Entries are added by ReadSensorConfig, not SetupControls: four fixed entries, plus a
		/// fifth custom entry for some sensor configurations only.
		/// </summary>
		private CustomControls.SelectionBox sbSlewPos;
		private CustomControls.SelectionBox sbSlewNeg;
		/// <summary>
		/// Six filter-type entries added by SetupControls. The selected index is the value sent to
		/// the sensor.
		/// </summary>
		private CustomControls.SelectionBox sbDSP;
		private ucTitleBar tbTitle;
		/// <summary>
		/// Shows the filter include value as text. Changes to its Text are what trigger a write,
		/// through the TextChanged handler attached in the constructor.
		/// </summary>
		private CustomControls.FancyButton btnFilterInclude;
		
		public Sensor4Form()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Under Mono a form gets its window only when first shown; the read threads Invoke on it before.
			CreateHandle();

			// Attached here, after InitializeComponent, which wires only Click for this button.
			// Any Text change made while readingconfig is false is sent to the sensor.
			this.btnFilterInclude.TextChanged += new System.EventHandler(this.btnFilterInclude_TextChanged);


		}

		/// <summary>
		/// Returns to the sensor menu page, leaving this instance in place.
		/// </summary>
		private void btnMenu_Click(object sender, EventArgs e)
		{
			this.Hide();
			HydroView_IV.Classes.ClassGlobal.SensorMenu.Show();
		}

		/// <summary>
		/// Picks the next page from the sensor's CustomConfigs. The eighteen listed configurations
		/// go to Sensor4a and every other configuration goes to Sensor3. The form is hidden first,
		/// so only the chosen page is visible.
		/// </summary>
		private void btnNext_Click(object sender, EventArgs e)
		{
			this.Visible = false;
			switch (HydroView_IV.Classes.ClassGlobal.SensorList[HydroView_IV.Classes.ClassGlobal.ConfigSensor].CustomConfigs)
			{
				case SensorClass.Sensor.SensorConfig.AquaproDERUK1:
				case SensorClass.Sensor.SensorConfig.AquaproDERUK1power:
				case SensorClass.Sensor.SensorConfig.AquaproDERUKNoTemp1:
				case SensorClass.Sensor.SensorConfig.AquaproDERUKNoTemp1power:
				case SensorClass.Sensor.SensorConfig.Hydrops:
				case SensorClass.Sensor.SensorConfig.HydropsPower:
				case SensorClass.Sensor.SensorConfig.PL100SPincher:
				case SensorClass.Sensor.SensorConfig.PL100SPincherPower:
				case SensorClass.Sensor.SensorConfig.SigmaDW:
				case SensorClass.Sensor.SensorConfig.SigmaDWPower:
				case SensorClass.Sensor.SensorConfig.SigmaDWTandem:
				case SensorClass.Sensor.SensorConfig.SigmaDWTandemPower:
				case SensorClass.Sensor.SensorConfig.StevensPower1:
				case SensorClass.Sensor.SensorConfig.StevensPowerLogR:
				case SensorClass.Sensor.SensorConfig.StevensPowerMatrix:
				case SensorClass.Sensor.SensorConfig.StevensPowerSSSI:
				case SensorClass.Sensor.SensorConfig.TruBluOTT:
				case SensorClass.Sensor.SensorConfig.WebbAquatroll2a:
					HydroView_IV.Classes.ClassGlobal.Sensor4a.Show();
					break;
				default:
					HydroView_IV.Classes.ClassGlobal.Sensor3.Show();
					break;
			}
		}

		/// <summary>
		/// Moves input focus onto btnMenu and away from whatever raised the event.
		/// </summary>
		private void losefocus(object sender, System.EventArgs e)
		{
			this.btnMenu.Focus();
		}

		/// <summary>
		/// Sends SMOOTHINGTIME in one of two forms: the index of a preset entry, or a number of
		/// seconds typed for the last, custom entry. The value is sent on a new thread, so the UI
		/// does not wait for the sensor link.
		/// </summary>
		private void sbFilterTime_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			System.Threading.Thread writeThread = null;

			System.Resources.ResourceManager resources = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

			if (!this.readingconfig)
			{
				SensorWriteData.ParamName = this.lblFilterTime.Text;
				SensorWriteData.ParamType = SensorClass.Sensor.Parameter.SMOOTHINGTIME;

				// Indices 0 to Count-2 are presets. With the seven entries from SetupControls,
				// picking the 5.0 s entry at index 3 sends the string "3", not "5".
				if (this.sbFilterTime.SelectedIndex > -1 && this.sbFilterTime.SelectedIndex < (this.sbFilterTime.Items.Count - 1))
				{	
					SensorWriteData.ParamValue = this.sbFilterTime.SelectedIndex.ToString();
					SensorWriteData.senderControl = this.sbFilterTime;
					writeThread = this.CreateWriteThread();
					writeThread.Start();
				}
				else if (this.sbFilterTime.SelectedIndex == (this.sbFilterTime.Items.Count - 1))
				{
					// The prompt text comes from the message-box resource set in
					// ClassGlobal.Culture. Cancel leads to the restore branch below and starts no
					// write.
					string input = "";
					if (HydroView_IV.Classes.ClassGlobal.CustomMessageBox.Show(this, resources.GetString("EnterCustomFilterTimeText", HydroView_IV.Classes.ClassGlobal.Culture), "", out input, true) != System.Windows.Forms.DialogResult.Cancel)
					{
						int value = 0;
						if (input != "")
						{
							try { value = Convert.ToInt32(input); }
							catch (OverflowException) { value = int.MaxValue; }
						}
						else
						{
							value = 10;
						}
						// Accepts 10 to 100 seconds. For example, 45 is shown as "45 s" and sent
						// as "45", while 5 or 200 is shown as "10 s" and sent as "10".
						if (value > 9 && value < 101)
						{
							// Typed seconds are sent as the raw string, while presets are sent as
							// their index, so WriteSensorParameter receives both kinds of value
							// for SMOOTHINGTIME.
							this.sbFilterTime.Text = input + " s";
							SensorWriteData.ParamValue = input;
						}
						else
						{
							this.sbFilterTime.Text = "10 s";
							SensorWriteData.ParamValue = "10";
						}
						SensorWriteData.senderControl = this.sbFilterTime;
						writeThread = this.CreateWriteThread();
						writeThread.Start();
					}
					else
					{
						// On cancel, puts the box back to the sensor's cached SmoothingTime. A
						// value in the preset range reselects that entry, and any other value is
						// shown as text.
						SensorClass.Sensor sensor = HydroView_IV.Classes.ClassGlobal.SensorList[HydroView_IV.Classes.ClassGlobal.ConfigSensor];
						if (sensor.SmoothingTime > -1 && sensor.SmoothingTime < this.sbFilterTime.Items.Count - 1)
						{
							this.sbFilterTime.SelectedIndex = sensor.SmoothingTime;
						}
						else
						{
							// F1 formatting of the integer in ClassGlobal.Culture gives, for
							// example, "30.0 s" for a cached 30.
							this.sbFilterTime.Text = sensor.SmoothingTime.ToString("F1", HydroView_IV.Classes.ClassGlobal.Culture) + " s";
						}
					}
				}
			}
		}
		/// <summary>
		/// Sends SLEWPOS either as the index of one of the four fixed entries or as a typed number
		/// for the custom entry. Unlike the filter-time handler, the single write thread is started
		/// after both branches.
		/// </summary>
		private void sbSlewPos_SelectedIndexChanged(object sender, EventArgs e)
		{
			System.Threading.Thread writeThread = null;

			ResourceManager resources = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

			if (!readingconfig)
			{
				SensorWriteData.ParamName = lblSlewPos.Text;
				SensorWriteData.ParamType = SensorClass.Sensor.Parameter.SLEWPOS;

				// Indices 0 to 3 are the four fixed entries added in ReadSensorConfig. Any other
				// index, including the fifth custom entry when it exists, opens the prompt.
				if (sbSlewPos.SelectedIndex > -1 && sbSlewPos.SelectedIndex < 4)
				{
					SensorWriteData.ParamValue = sbSlewPos.SelectedIndex.ToString();
					SensorWriteData.senderControl = sbSlewPos;
				}
				else
				{
					string input = "";
					if (HydroView_IV.Classes.ClassGlobal.CustomMessageBox.Show(this, resources.GetString("EnterCustomSlewText", HydroView_IV.Classes.ClassGlobal.Culture), "", out input, true) != System.Windows.Forms.DialogResult.Cancel)
					{
						int value = 0;
						if (input != "")
						{
							try { value = Convert.ToInt32(input); }
							catch (OverflowException) { value = int.MaxValue; }
						}
						else
						{
							value = 25;
						}
						// A number from 4 to 50 is kept, and any other number is replaced by 25.
						// For example, 12 is shown and sent as "12", and 60 is shown and sent as
						// "25". No unit suffix is added here, unlike the filter time.
						if (value > 3 && value < 51)
						{
							sbSlewPos.Text = input;
							SensorWriteData.ParamValue = input;
						}
						else
						{
							sbSlewPos.Text = "25";
							SensorWriteData.ParamValue = "25";
						}
						SensorWriteData.senderControl = sbSlewPos;
					}
					else
					{
						// On cancel, puts back the sensor's cached PositiveSlew. A value from 0 to
						// Count-2 reselects that entry, and any other value is shown as F1 text,
						// for example "20.0" for 20.
						SensorClass.Sensor sensor = HydroView_IV.Classes.ClassGlobal.SensorList[HydroView_IV.Classes.ClassGlobal.ConfigSensor];
						this.readingconfig = true;
						if (sensor.PositiveSlew > -1 && sensor.PositiveSlew < (sbSlewPos.Items.Count - 1))
						{
							sbSlewPos.SelectedIndex = sensor.PositiveSlew;
						}
						else
						{
							sbSlewPos.Text = sensor.PositiveSlew.ToString("F1", HydroView_IV.Classes.ClassGlobal.Culture);
						}
						this.readingconfig = false;
						return;
					}
				}
				// One write serves both the preset and the custom path, using whatever the
				// branches above left in SensorWriteData.
				writeThread = this.CreateWriteThread();
				writeThread.Start();
			}
		}

		/// <summary>
		/// Follows the same rules as the SLEWPOS handler, applied to SLEWNEG and the cached
		/// NegativeSlew. Keep the two handlers in step when changing either one.
		/// </summary>
		private void sbSlewNeg_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			System.Threading.Thread writeThread = null;

			System.Resources.ResourceManager resources = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

			if (!this.readingconfig)
			{
				SensorWriteData.ParamName = this.lblSlewNeg.Text;
				SensorWriteData.ParamType = SensorClass.Sensor.Parameter.SLEWNEG;

				// As for the positive slew, 0 to 3 are the fixed entries and anything else opens
				// the custom prompt.
				if (this.sbSlewNeg.SelectedIndex > -1 && this.sbSlewNeg.SelectedIndex < 4)
				{
					SensorWriteData.ParamValue = this.sbSlewNeg.SelectedIndex.ToString();
					SensorWriteData.senderControl = this.sbSlewNeg;
				}
				else
				{
					string input = "";
					if (HydroView_IV.Classes.ClassGlobal.CustomMessageBox.Show(this, resources.GetString("EnterCustomSlewText", HydroView_IV.Classes.ClassGlobal.Culture), "", out input, true) != System.Windows.Forms.DialogResult.Cancel)
					{
						int value = 0;
						if (input != "")
						{
							try { value = Convert.ToInt32(input); }
							catch (OverflowException) { value = int.MaxValue; }
						}
						else
						{
							value = 25;
						}
						// The same 4 to 50 window and the same fallback to 25 as the positive
						// slew.
						if (value > 3 && value < 51)
						{
							this.sbSlewNeg.Text = input;
							SensorWriteData.ParamValue = input;
						}
						else
						{
							this.sbSlewNeg.Text = "25";
							SensorWriteData.ParamValue = "25";
						}
						SensorWriteData.senderControl = this.sbSlewNeg;
					}
					else
					{
						SensorClass.Sensor sensor = HydroView_IV.Classes.ClassGlobal.SensorList[HydroView_IV.Classes.ClassGlobal.ConfigSensor];
						this.readingconfig = true;
						if (sensor.NegativeSlew > -1 && sensor.NegativeSlew < this.sbSlewNeg.Items.Count - 1)
						{
							this.sbSlewNeg.SelectedIndex = sensor.NegativeSlew;
						}
						else
						{
							this.sbSlewNeg.Text = sensor.NegativeSlew.ToString("F1", HydroView_IV.Classes.ClassGlobal.Culture);
						}
						this.readingconfig = false;
						return;
					}
				}
				writeThread = this.CreateWriteThread();
				writeThread.Start();
			}
		}

		/// <summary>
		/// Sends DSPTYPE as the selected index with no prompt or range window. For example, the
		/// third entry is sent as "2".
		/// </summary>
		private void sbDSP_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			System.Threading.Thread writeThread = null;

			if (!(this.readingconfig))
			{
				this.SensorWriteData.ParamName = this.lblDSP.Text;
				this.SensorWriteData.ParamType = SensorClass.Sensor.Parameter.DSPTYPE;

				this.SensorWriteData.ParamValue = this.sbDSP.SelectedIndex.ToString();
				this.SensorWriteData.senderControl = this.sbDSP;
				writeThread = this.CreateWriteThread();
				writeThread.Start();
			}
		}

		/// <summary>
		/// Sets up the shared keypad for signed decimal entry, names the tapped button as its
		/// Target, and shows the keypad over this form.
		/// </summary>
		private void btnFilterInclude_Click(object sender, EventArgs e)
		{
			HydroView_IV.Classes.ClassGlobal.Keypad.DecimalVisible = true;
			HydroView_IV.Classes.ClassGlobal.Keypad.PlusMinusVisible = true;
			HydroView_IV.Classes.ClassGlobal.Keypad.Target = (CustomControls.FancyButton)sender;
			HydroView_IV.Classes.ClassGlobal.Keypad.Show(this);

		}

		/// <summary>
		/// Sends the button's text unchanged as FILTERINCLUDE, with no parsing or range check.
		/// SetupControls clearing the text and ReadSensorConfig filling it both run with
		/// readingconfig raised, so neither of those changes is sent.
		/// </summary>
		private void btnFilterInclude_TextChanged(object sender, EventArgs e)
		{
			System.Threading.Thread writeThread = null;


			try
			{
				if (!this.readingconfig)
				{
					SensorWriteData.ParamName = this.lblFilterInclude.Text;
					SensorWriteData.ParamType = SensorClass.Sensor.Parameter.FILTERINCLUDE;
					SensorWriteData.ParamValue = this.btnFilterInclude.Text;
					SensorWriteData.senderControl = btnFilterInclude;
					writeThread = this.CreateWriteThread();
					writeThread.Start();
				}
			}
			catch (Exception ex)
			{
			}
		}

		#region Form Controls
		/// <summary>
		/// Applies the global colours, fonts and culture strings, rebuilds the filter-time and DSP
		/// lists, and sets enable state from the user's access level. readingconfig stays raised
		/// for the whole method, because clearing and refilling lists changes SelectedIndex and
		/// would otherwise fire writes. The slew lists get styling only; ReadSensorConfig fills
		/// them.
		/// </summary>
		public void SetupControls()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig2.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

			System.Resources.ResourceManager resourcesPage3 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

			this.readingconfig = true;
			this.BackColor = HydroView_IV.Classes.ClassGlobal.FormColour;

			if (HydroView_IV.Classes.ClassGlobal.RunningCE)
			{
				// The pointer is hidden only when ClassGlobal.RunningCE is set.
				Cursor.Hide();
			}

			this.tbTitle.BackColor = this.BackColor;
			this.tbTitle.ForeColor = HydroView_IV.Classes.ClassGlobal.ControlFontColour;
			this.tbTitle.Font = new Font(HydroView_IV.Classes.ClassGlobal.ControlFontName, HydroView_IV.Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
			this.tbTitle.Text = resources.GetString("GBSignalProcessingText", HydroView_IV.Classes.ClassGlobal.Culture);
			// Marks this as page 3 of 4. SetupTitleBar can change both values afterwards.
			this.tbTitle.PageCount = 4;
			this.tbTitle.PageNumber = 3;

			this.btnMenu.Font = new Font(HydroView_IV.Classes.ClassGlobal.ControlFontName, HydroView_IV.Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
			this.btnMenu.Text = resources.GetString("BtnMenuText", HydroView_IV.Classes.ClassGlobal.Culture);
			this.btnMenu.MainColour = HydroView_IV.Classes.ClassGlobal.ButtonColour;
			this.btnMenu.PressedColour = HydroView_IV.Classes.ClassGlobal.ButtonPressedColour;
			this.btnMenu.BackColor = this.BackColor;
			this.btnMenu.BaseColor = this.BackColor;
			this.btnMenu.ForeColor = HydroView_IV.Classes.ClassGlobal.ButtonFontColour;

			this.btnNext.Font = new Font(HydroView_IV.Classes.ClassGlobal.ControlFontName, HydroView_IV.Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
			this.btnNext.Text = resources.GetString("BtnNextText", HydroView_IV.Classes.ClassGlobal.Culture);
			this.btnNext.MainColour = HydroView_IV.Classes.ClassGlobal.ButtonColour;
			this.btnNext.PressedColour = HydroView_IV.Classes.ClassGlobal.ButtonPressedColour;
			this.btnNext.BackColor = this.BackColor;
			this.btnNext.BaseColor = this.BackColor;
			this.btnNext.ForeColor = HydroView_IV.Classes.ClassGlobal.ButtonFontColour;

			this.sbFilterTime.MainColour = HydroView_IV.Classes.ClassGlobal.ButtonColour;
			this.sbFilterTime.PressedColour = HydroView_IV.Classes.ClassGlobal.ButtonPressedColour;
			this.sbFilterTime.BackColor = this.BackColor;
			this.sbFilterTime.BaseColor = this.BackColor;

			this.sbFilterTime.Font = new Font(HydroView_IV.Classes.ClassGlobal.ControlFontName, HydroView_IV.Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
			// Saves the selection before Clear and restores it by position afterwards, so the
			// entries must keep their order. Indices 0 to 5 are 0.0, 1.0, 2.5, 5.0, 7.5 and 10.0
			// s, and index 6 is the custom entry that the change handler and ReadSensorConfig find
			// as Count-1.
			int selectedIndex = 0;
			selectedIndex = this.sbFilterTime.SelectedIndex;
			this.sbFilterTime.Items.Clear();
			// F1 uses the culture's decimal separator, so 2.5 appears as "2,5 s" under a culture
			// that uses a comma.
			this.sbFilterTime.Items.Add(0.0d.ToString("F1", HydroView_IV.Classes.ClassGlobal.Culture) + " s");
			this.sbFilterTime.Items.Add(1.0d.ToString("F1", HydroView_IV.Classes.ClassGlobal.Culture) + " s");
			this.sbFilterTime.Items.Add(2.5d.ToString("F1", HydroView_IV.Classes.ClassGlobal.Culture) + " s");
			this.sbFilterTime.Items.Add(5.0d.ToString("F1", HydroView_IV.Classes.ClassGlobal.Culture) + " s");
			this.sbFilterTime.Items.Add(7.5d.ToString("F1", HydroView_IV.Classes.ClassGlobal.Culture) + " s");
			this.sbFilterTime.Items.Add(10.0d.ToString("F1", HydroView_IV.Classes.ClassGlobal.Culture) + " s");
			this.sbFilterTime.Items.Add(resources.GetString("CBFilterTimeAnyText", HydroView_IV.Classes.ClassGlobal.Culture));
			this.sbFilterTime.SelectedIndex = selectedIndex;
			// Editable only at the Engineer access level. The label's Enabled copies the box.
			this.sbFilterTime.Enabled = (HydroView_IV.Classes.ClassGlobal.CurrentUser == HydroView_IV.Classes.ClassGlobal.AccessLevel.Engineer);
			this.lblFilterTime.Text = resources.GetString("LblFilteringTimeText", HydroView_IV.Classes.ClassGlobal.Culture);
			this.lblFilterTime.Font = new Font(HydroView_IV.Classes.ClassGlobal.ControlFontName, HydroView_IV.Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
			this.lblFilterTime.ForeColor = HydroView_IV.Classes.ClassGlobal.ControlFontColour;
			this.lblFilterTime.Enabled = this.sbFilterTime.Enabled;
	
			this.sbSlewPos.BackColor = this.BackColor;
			this.sbSlewPos.BaseColor = this.BackColor;
			this.sbSlewPos.MainColour = HydroView_IV.Classes.ClassGlobal.ButtonColour;
			this.sbSlewPos.PressedColour = HydroView_IV.Classes.ClassGlobal.ButtonPressedColour;
			this.sbSlewPos.Font = new Font(HydroView_IV.Classes.ClassGlobal.ControlFontName, HydroView_IV.Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
			this.lblSlewPos.Text = resources.GetString("LblSlewPlusText", HydroView_IV.Classes.ClassGlobal.Culture);
			this.lblSlewPos.Font = new Font(HydroView_IV.Classes.ClassGlobal.ControlFontName, HydroView_IV.Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
			this.lblSlewPos.ForeColor = HydroView_IV.Classes.ClassGlobal.ControlFontColour;
			// sbSlewPos.Enabled is not set in this method, so the label copies whatever state the
			// box already has.
			this.lblSlewPos.Enabled = this.sbSlewPos.Enabled;
		
			this.sbSlewNeg.BackColor = this.BackColor;
			this.sbSlewNeg.BaseColor = this.BackColor;
			this.sbSlewNeg.MainColour = HydroView_IV.Classes.ClassGlobal.ButtonColour;
			this.sbSlewNeg.PressedColour = HydroView_IV.Classes.ClassGlobal.ButtonPressedColour;
			this.sbSlewNeg.Font = new Font(HydroView_IV.Classes.ClassGlobal.ControlFontName, HydroView_IV.Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
			this.lblSlewNeg.Text = resources.GetString("LblSlewMinusText", HydroView_IV.Classes.ClassGlobal.Culture);
			this.lblSlewNeg.Font = new Font(HydroView_IV.Classes.ClassGlobal.ControlFontName, HydroView_IV.Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
			this.lblSlewNeg.ForeColor = HydroView_IV.Classes.ClassGlobal.ControlFontColour;
			this.lblSlewNeg.Enabled = this.sbSlewNeg.Enabled;

			this.sbDSP.BackColor = this.BackColor;
			this.sbDSP.BaseColor = this.BackColor;
			this.sbDSP.MainColour = HydroView_IV.Classes.ClassGlobal.ButtonColour;
			this.sbDSP.PressedColour = HydroView_IV.Classes.ClassGlobal.ButtonPressedColour;
			this.sbDSP.Font = new Font(HydroView_IV.Classes.ClassGlobal.ControlFontName, HydroView_IV.Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
			// Same save-and-restore by position as the filter-time list, so the six entries' order
			// must match the indices the sensor uses for DSPTYPE.
			selectedIndex = this.sbDSP.SelectedIndex;
			this.sbDSP.Items.Clear();
			this.sbDSP.Items.Add(resources.GetString("CBFilterAText", HydroView_IV.Classes.ClassGlobal.Culture));
			this.sbDSP.Items.Add(resources.GetString("CBFilterBText", HydroView_IV.Classes.ClassGlobal.Culture));
			this.sbDSP.Items.Add(resources.GetString("CBFilterCText", HydroView_IV.Classes.ClassGlobal.Culture));
			this.sbDSP.Items.Add(resources.GetString("CBFilterDText", HydroView_IV.Classes.ClassGlobal.Culture));
			this.sbDSP.Items.Add(resources.GetString("CBFilterEText", HydroView_IV.Classes.ClassGlobal.Culture));
			this.sbDSP.Items.Add(resources.GetString("CBFilterFText", HydroView_IV.Classes.ClassGlobal.Culture));
			this.sbDSP.SelectedIndex = selectedIndex;
			// Enabled only when an entry is selected and the user is an Engineer. With no
			// selection, the box stays disabled until ReadSensorConfig sets it.
			this.sbDSP.Enabled = (this.sbDSP.SelectedIndex > -1) && (HydroView_IV.Classes.ClassGlobal.CurrentUser == HydroView_IV.Classes.ClassGlobal.AccessLevel.Engineer);
			this.lblDSP.Text = resources.GetString("LblDSPFilterText", HydroView_IV.Classes.ClassGlobal.Culture);
			this.lblDSP.Font = new Font(HydroView_IV.Classes.ClassGlobal.ControlFontName, HydroView_IV.Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
			this.lblDSP.ForeColor = HydroView_IV.Classes.ClassGlobal.ControlFontColour;
			this.lblDSP.Enabled = this.sbDSP.Enabled;

			this.lblFilterInclude.Text = resources.GetString("LblFilterIncludeText", HydroView_IV.Classes.ClassGlobal.Culture);
			this.lblFilterInclude.Font = new Font(HydroView_IV.Classes.ClassGlobal.ControlFontName, HydroView_IV.Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
			this.lblFilterInclude.ForeColor = HydroView_IV.Classes.ClassGlobal.ControlFontColour;

			this.btnFilterInclude.BackColor = this.BackColor;
			this.btnFilterInclude.BaseColor = this.BackColor;
			this.btnFilterInclude.MainColour = Color.White;
			this.btnFilterInclude.PressedColour = Color.White;
			this.btnFilterInclude.BorderColor = Color.Black;
			// A zero corner size and white fill make the button look like a plain entry field.
			this.btnFilterInclude.CornerSize = new Size(0, 0);
			this.btnFilterInclude.Font = new Font(HydroView_IV.Classes.ClassGlobal.ControlFontName, HydroView_IV.Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
			// Cleared while readingconfig is still true, so the TextChanged handler does not send
			// an empty value.
			this.btnFilterInclude.Text = "";

			// Lowered last, so from here on only user edits reach the sensor.
			this.readingconfig = false;
		}

		/// <summary>
		/// Updates the page indicator only for acceptable arguments. The count is kept when
		/// PageCount is 0 or less, and the number is applied only when PageNumber is not greater
		/// than the PageCount argument. For example, (5, 4) sets both, while (0, 2) leaves the
		/// count and skips the number because 2 &gt; 0.
		/// </summary>
		public void SetupTitleBar(int PageCount, int PageNumber)
		{
			if (PageCount > 0)
			{
				this.tbTitle.PageCount = PageCount;
			}
			if (PageNumber <= PageCount)
			{
				this.tbTitle.PageNumber = PageNumber;
			}
		}
		#endregion
		#region Sensor 

		/// <summary>
		/// Loads this page's values from the sensor in two rounds and then shows them. It disables
		/// the controls, raises readingconfig and rebuilds the slew lists for the sensor's
		/// configuration. It then queues reads and waits, queues reads again for fields that still
		/// fail their check and waits again, and finally fills each control from the cached sensor
		/// fields. Because every wait sleeps, the calling thread can be blocked for about 40
		/// seconds when the sensor does not answer.
		/// </summary>
		public void ReadSensorConfig()
		{
			int value = 0;
			int requestBase = 0; int requestCount = 0;

			System.Resources.ResourceManager resources = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig2.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
			// Poll budget in 100 ms steps. 200 steps give about 20 seconds per wait loop, and the
			// budget is reset to 200 before the second round.
			int timeout = 200;

			SensorClass.Sensor sensor = null;

			// All inputs are disabled for the whole read. Menu and Next are re-enabled after the
			// try block, so they come back even when the body throws; the other controls are
			// re-enabled per configuration inside it.
			this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object [] { this.btnMenu, false });
			this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object[] { this.btnNext, false });
			this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object[] { this.sbFilterTime, false });
			this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object[] { this.sbSlewPos, false });
			this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object[] { this.sbSlewNeg, false });
			this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object[] { this.sbDSP, false });
			this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object[] { this.btnFilterInclude, false });

			this.readingconfig = true;

			// Each slew list is rebuilt on every read with four entries from the CBFilterAText, C,
			// D and E strings, followed by a custom entry for the configurations in the switch
			// below.
			this.Invoke(HydroView_IV.Classes.ClassGlobal.ClearListBox, new object[] { this.sbSlewPos });
			this.Invoke(HydroView_IV.Classes.ClassGlobal.AddListBox, new object[] { this.sbSlewPos, resources.GetString("CBFilterAText", HydroView_IV.Classes.ClassGlobal.Culture)	});
			this.Invoke(HydroView_IV.Classes.ClassGlobal.AddListBox, new object[] { this.sbSlewPos, resources.GetString("CBFilterCText", HydroView_IV.Classes.ClassGlobal.Culture)	});
			this.Invoke(HydroView_IV.Classes.ClassGlobal.AddListBox, new object[] { this.sbSlewPos, resources.GetString("CBFilterDText", HydroView_IV.Classes.ClassGlobal.Culture)	});
			this.Invoke(HydroView_IV.Classes.ClassGlobal.AddListBox, new object[] { this.sbSlewPos, resources.GetString("CBFilterEText", HydroView_IV.Classes.ClassGlobal.Culture)	});
			// The fifth entry exists only for these eleven configurations. The display code later
			// treats Count-1 as the custom index for the configurations it lists and allows every
			// index below Count for the rest.
			if (HydroView_IV.Classes.ClassGlobal.ConfigSensor > -1)
			{
				switch (HydroView_IV.Classes.ClassGlobal.SensorList[HydroView_IV.Classes.ClassGlobal.ConfigSensor].CustomConfigs)
				{
					case SensorClass.Sensor.SensorConfig.AquaproDERUK1power:
					case SensorClass.Sensor.SensorConfig.AquaproDERUKNoTemp1:
					case SensorClass.Sensor.SensorConfig.AquaproDERUKNoTemp1power:
					case SensorClass.Sensor.SensorConfig.Hydrops:
					case SensorClass.Sensor.SensorConfig.HydropsPower:
					case SensorClass.Sensor.SensorConfig.PL100SPincherPower:
					case SensorClass.Sensor.SensorConfig.SigmaDWPower:
					case SensorClass.Sensor.SensorConfig.SigmaDWTandem:
					case SensorClass.Sensor.SensorConfig.SigmaDWTandemPower:
					case SensorClass.Sensor.SensorConfig.StevensPowerSSSI:
					case SensorClass.Sensor.SensorConfig.WebbAquatroll2a:
						this.Invoke(HydroView_IV.Classes.ClassGlobal.AddListBox, new object[] { this.sbSlewPos, resources.GetString("CBFilterTimeAnyText", HydroView_IV.Classes.ClassGlobal.Culture) });
						break;
					default:
						break;
				}
			}

			// The same layout as the positive slew list, built for the negative slew.
			this.Invoke(HydroView_IV.Classes.ClassGlobal.ClearListBox, new object[] { this.sbSlewNeg });
			this.Invoke(HydroView_IV.Classes.ClassGlobal.AddListBox, new object[] { this.sbSlewNeg, resources.GetString("CBFilterAText", HydroView_IV.Classes.ClassGlobal.Culture)	});
			this.Invoke(HydroView_IV.Classes.ClassGlobal.AddListBox, new object[] { this.sbSlewNeg, resources.GetString("CBFilterCText", HydroView_IV.Classes.ClassGlobal.Culture)	});
			this.Invoke(HydroView_IV.Classes.ClassGlobal.AddListBox, new object[] { this.sbSlewNeg, resources.GetString("CBFilterDText", HydroView_IV.Classes.ClassGlobal.Culture)	});
			this.Invoke(HydroView_IV.Classes.ClassGlobal.AddListBox, new object[] { this.sbSlewNeg, resources.GetString("CBFilterEText", HydroView_IV.Classes.ClassGlobal.Culture)	});
			if (HydroView_IV.Classes.ClassGlobal.ConfigSensor > -1)
			{
				switch (HydroView_IV.Classes.ClassGlobal.SensorList[HydroView_IV.Classes.ClassGlobal.ConfigSensor].CustomConfigs)
				{
					case SensorClass.Sensor.SensorConfig.AquaproDERUK1power:
					case SensorClass.Sensor.SensorConfig.AquaproDERUKNoTemp1:
					case SensorClass.Sensor.SensorConfig.AquaproDERUKNoTemp1power:
					case SensorClass.Sensor.SensorConfig.Hydrops:
					case SensorClass.Sensor.SensorConfig.HydropsPower:
					case SensorClass.Sensor.SensorConfig.PL100SPincherPower:
					case SensorClass.Sensor.SensorConfig.SigmaDWPower:
					case SensorClass.Sensor.SensorConfig.SigmaDWTandem:
					case SensorClass.Sensor.SensorConfig.SigmaDWTandemPower:
					case SensorClass.Sensor.SensorConfig.StevensPowerSSSI:
					case SensorClass.Sensor.SensorConfig.WebbAquatroll2a:
						this.Invoke(HydroView_IV.Classes.ClassGlobal.AddListBox, new object [] { this.sbSlewNeg, resources.GetString("CBFilterTimeAnyText", HydroView_IV.Classes.ClassGlobal.Culture) });
						break;
					default:
						break;
				}
			}

			try
			{
				sensor = HydroView_IV.Classes.ClassGlobal.SensorList[HydroView_IV.Classes.ClassGlobal.ConfigSensor];

				// The baseline counts requests already complete or pending on the shared queue, so
				// the wait covers everything queued before this call as well as this call's own
				// requests. For example, with 7 complete and 2 pending the baseline is 9, and with
				// five requests added the loop waits until RequestsComplete reaches 14.
				requestBase = HydroView_IV.Classes.SensorComms.RequestsComplete + HydroView_IV.Classes.SensorComms.RequestsPending;
				requestCount = 0;
				HydroView_IV.Classes.SensorComms.AddRequest(sensor, HydroLinkProtocol.HydroLink.MessageType.READSINGLE, SensorClass.Sensor.Parameter.SMOOTHINGTIME, "");
				HydroView_IV.Classes.SensorComms.AddRequest(sensor, HydroLinkProtocol.HydroLink.MessageType.READSINGLE, SensorClass.Sensor.Parameter.SLEWPOS, "");
				HydroView_IV.Classes.SensorComms.AddRequest(sensor, HydroLinkProtocol.HydroLink.MessageType.READSINGLE, SensorClass.Sensor.Parameter.SLEWNEG, "");
				requestCount = requestCount + 3;
				// These seven configurations add only a DSPTYPE read. The switch below adds
				// DSPTYPE and FILTERINCLUDE for its eleven configurations. A configuration in
				// neither set reads just the three filter parameters.
				if (sensor.CustomConfigs == SensorClass.Sensor.SensorConfig.TruBluOTT || 
					sensor.CustomConfigs == SensorClass.Sensor.SensorConfig.SigmaDW || 
					sensor.CustomConfigs == SensorClass.Sensor.SensorConfig.AquaproDERUK1 || 
					sensor.CustomConfigs == SensorClass.Sensor.SensorConfig.PL100SPincher || 
					sensor.CustomConfigs == SensorClass.Sensor.SensorConfig.StevensPower1 || 
					sensor.CustomConfigs == SensorClass.Sensor.SensorConfig.StevensPowerMatrix || 
					sensor.CustomConfigs == SensorClass.Sensor.SensorConfig.StevensPowerLogR)
				{
					HydroView_IV.Classes.SensorComms.AddRequest(sensor,HydroLinkProtocol.HydroLink.MessageType.READSINGLE, SensorClass.Sensor.Parameter.DSPTYPE,"");
					requestCount ++;
				}
				switch (sensor.CustomConfigs)
				{
					case SensorClass.Sensor.SensorConfig.AquaproDERUK1power:
					case SensorClass.Sensor.SensorConfig.AquaproDERUKNoTemp1:
					case SensorClass.Sensor.SensorConfig.AquaproDERUKNoTemp1power:
					case SensorClass.Sensor.SensorConfig.Hydrops:
					case SensorClass.Sensor.SensorConfig.HydropsPower:
					case SensorClass.Sensor.SensorConfig.PL100SPincherPower:
					case SensorClass.Sensor.SensorConfig.SigmaDWPower:
					case SensorClass.Sensor.SensorConfig.SigmaDWTandem:
					case SensorClass.Sensor.SensorConfig.SigmaDWTandemPower:
					case SensorClass.Sensor.SensorConfig.StevensPowerSSSI:
					case SensorClass.Sensor.SensorConfig.WebbAquatroll2a:
						HydroView_IV.Classes.SensorComms.AddRequest(sensor, HydroLinkProtocol.HydroLink.MessageType.READSINGLE, SensorClass.Sensor.Parameter.DSPTYPE, "");
						HydroView_IV.Classes.SensorComms.AddRequest(sensor, HydroLinkProtocol.HydroLink.MessageType.READSINGLE, SensorClass.Sensor.Parameter.FILTERINCLUDE, "");
						requestCount = requestCount + 2;
						break;
					default:
						break;
				}
				// Ends when the counter reaches the target or the 20-second budget runs out. A
				// timeout is not reported, and the display code then works from whatever the
				// cached fields hold.
				while (HydroView_IV.Classes.SensorComms.RequestsComplete < requestBase + requestCount && timeout > 0)
				{
					Thread.Sleep(100);
					timeout --;
				}
				// Second round: a new baseline, then reads only for cached fields that still fail
				// their check. That means integer fields below -1, DSPType below 0 and
				// FilterInclude below -95.0.
				requestBase = HydroView_IV.Classes.SensorComms.RequestsComplete + HydroView_IV.Classes.SensorComms.RequestsPending;
				requestCount = 0;
				timeout = 200;
				if (sensor.SmoothingTime < -1)
				{
					HydroView_IV.Classes.SensorComms.AddRequest(sensor, HydroLinkProtocol.HydroLink.MessageType.READSINGLE, SensorClass.Sensor.Parameter.SMOOTHINGTIME,"");
                    requestCount ++;
				}
				if (sensor.PositiveSlew < -1)
				{
                    HydroView_IV.Classes.SensorComms.AddRequest(sensor, HydroLinkProtocol.HydroLink.MessageType.READSINGLE, SensorClass.Sensor.Parameter.SLEWPOS,"");
                        requestCount ++;
				}
				if (sensor.NegativeSlew < -1)
				{
					HydroView_IV.Classes.SensorComms.AddRequest(sensor, HydroLinkProtocol.HydroLink.MessageType.READSINGLE, SensorClass.Sensor.Parameter.SLEWNEG,"");
                        requestCount ++;
				}
				switch (sensor.CustomConfigs)
				{
					case SensorClass.Sensor.SensorConfig.TruBluOTT:
					case SensorClass.Sensor.SensorConfig.SigmaDW:
					case SensorClass.Sensor.SensorConfig.StevensPowerLogR:
					case SensorClass.Sensor.SensorConfig.StevensPowerMatrix:
					case SensorClass.Sensor.SensorConfig.AquaproDERUK1:
					case SensorClass.Sensor.SensorConfig.PL100SPincher:
					case SensorClass.Sensor.SensorConfig.StevensPower1:
						if (sensor.DSPType < 0)
						{
							HydroView_IV.Classes.SensorComms.AddRequest(sensor, HydroLinkProtocol.HydroLink.MessageType.READSINGLE, SensorClass.Sensor.Parameter.DSPTYPE,"");
                                                requestCount ++;
						}
						break;
					case SensorClass.Sensor.SensorConfig.AquaproDERUK1power:
					case SensorClass.Sensor.SensorConfig.AquaproDERUKNoTemp1:
					case SensorClass.Sensor.SensorConfig.AquaproDERUKNoTemp1power:
					case SensorClass.Sensor.SensorConfig.Hydrops:
					case SensorClass.Sensor.SensorConfig.HydropsPower:
					case SensorClass.Sensor.SensorConfig.PL100SPincherPower:
					case SensorClass.Sensor.SensorConfig.StevensPowerSSSI:
					case SensorClass.Sensor.SensorConfig.SigmaDWPower:
					case SensorClass.Sensor.SensorConfig.SigmaDWTandem:
					case SensorClass.Sensor.SensorConfig.SigmaDWTandemPower:
					case SensorClass.Sensor.SensorConfig.WebbAquatroll2a:
						if (sensor.DSPType < 0)
						{
							HydroView_IV.Classes.SensorComms.AddRequest(sensor, HydroLinkProtocol.HydroLink.MessageType.READSINGLE, SensorClass.Sensor.Parameter.DSPTYPE, "");
										requestCount ++;
						}
						if (sensor.FilterInclude < -95.0d)
						{
							HydroView_IV.Classes.SensorComms.AddRequest(sensor, HydroLinkProtocol.HydroLink.MessageType.READSINGLE, SensorClass.Sensor.Parameter.FILTERINCLUDE, "");
										requestCount ++;
						}
						break;
				}
				// When nothing was re-requested, requestCount is 0, but the loop still waits until
				// the requests that were pending at the new baseline have completed.
				while (HydroView_IV.Classes.SensorComms.RequestsComplete < requestBase + requestCount && timeout > 0)
				{
					Thread.Sleep(100);
					timeout --;
				}

				// A value from 0 to Count-2 selects that preset. Any other value above -90 is
				// shown as seconds text, for example "30.0 s" for 30, and -90 or below shows
				// "---".
				value = sensor.SmoothingTime;
			
				if (value > -90)
				{
					if (value > -1 && value < this.sbFilterTime.Items.Count - 1)
					{
						this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeComboBox, new object [] { this.sbFilterTime, value });
					}
					else
					{
						this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeTextBox, new object [] { this.sbFilterTime, value.ToString("F1", HydroView_IV.Classes.ClassGlobal.Culture) + " s"});
					}
				}
				else
				{
					this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeTextBox, new object [] { this.sbFilterTime, "---" });
				}
				// The box and its label are enabled only for an Engineer, whatever was displayed.
				this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object [] { this.sbFilterTime, HydroView_IV.Classes.ClassGlobal.CurrentUser == HydroView_IV.Classes.ClassGlobal.AccessLevel.Engineer });
				this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object [] { this.lblFilterTime, HydroView_IV.Classes.ClassGlobal.CurrentUser == HydroView_IV.Classes.ClassGlobal.AccessLevel.Engineer });

				// For these configurations, which have the custom entry, 0 to 3 (below Count-1)
				// select a fixed entry, 4 to 50 show the number as text, and anything else clears
				// the selection. For example, 2 selects the third entry and 20 shows "20". In the
				// default branch, any index below Count is selected.
				value = sensor.PositiveSlew;
				switch (sensor.CustomConfigs)
				{
					case SensorClass.Sensor.SensorConfig.StevensPowerSSSI:
					case SensorClass.Sensor.SensorConfig.AquaproDERUK1power:
					case SensorClass.Sensor.SensorConfig.AquaproDERUKNoTemp1:
					case SensorClass.Sensor.SensorConfig.AquaproDERUKNoTemp1power:
					case SensorClass.Sensor.SensorConfig.Hydrops:
					case SensorClass.Sensor.SensorConfig.HydropsPower:
					case SensorClass.Sensor.SensorConfig.PL100SPincherPower:
					case SensorClass.Sensor.SensorConfig.SigmaDWPower:
					case SensorClass.Sensor.SensorConfig.SigmaDWTandem:
					case SensorClass.Sensor.SensorConfig.SigmaDWTandemPower:
					case SensorClass.Sensor.SensorConfig.WebbAquatroll2a:
						if (value > -1 && value < this.sbSlewPos.Items.Count - 1)
						{
							this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeComboBox, new object [] { this.sbSlewPos, value });
						}
						else if (value > 3 && value < 51)
						{
							this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeTextBox, new object [] { this.sbSlewPos, value.ToString() });
						}
						else
						{
							this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeComboBox, new object [] { this.sbSlewPos, -1 });			
						}
						break;
					default:
						if (value > -1 && value < this.sbSlewPos.Items.Count)
						{
							this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeComboBox, new object [] { this.sbSlewPos, value });
						}
						else
						{
							this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeComboBox, new object [] { this.sbSlewPos, -1 });			
						}
						break;
				}

                this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object[] { this.sbSlewPos, HydroView_IV.Classes.ClassGlobal.CurrentUser == HydroView_IV.Classes.ClassGlobal.AccessLevel.Engineer });
				this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object[] { this.lblSlewPos, HydroView_IV.Classes.ClassGlobal.CurrentUser == HydroView_IV.Classes.ClassGlobal.AccessLevel.Engineer });
				// The negative slew follows the same rules as the positive one, using the cached
				// NegativeSlew.
				value = HydroView_IV.Classes.ClassGlobal.SensorList[HydroView_IV.Classes.ClassGlobal.ConfigSensor].NegativeSlew;
				switch (sensor.CustomConfigs)
				{
					case SensorClass.Sensor.SensorConfig.StevensPowerSSSI:
					case SensorClass.Sensor.SensorConfig.AquaproDERUK1power:
					case SensorClass.Sensor.SensorConfig.AquaproDERUKNoTemp1:
					case SensorClass.Sensor.SensorConfig.AquaproDERUKNoTemp1power:
					case SensorClass.Sensor.SensorConfig.Hydrops:
					case SensorClass.Sensor.SensorConfig.HydropsPower:
					case SensorClass.Sensor.SensorConfig.PL100SPincherPower:
					case SensorClass.Sensor.SensorConfig.SigmaDWPower:
					case SensorClass.Sensor.SensorConfig.SigmaDWTandem:
					case SensorClass.Sensor.SensorConfig.SigmaDWTandemPower:
					case SensorClass.Sensor.SensorConfig.WebbAquatroll2a:
						if (value > -1 && value < this.sbSlewPos.Items.Count - 1)
						{
							this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeComboBox, new object [] { this.sbSlewNeg, value });
						}
						else if (value > 3 && value < 51)
						{
							this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeTextBox, new object [] { this.sbSlewNeg, value.ToString() });
						}
						else
						{
							this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeComboBox, new object [] { this.sbSlewNeg, -1 });			
						}
						break;
					default:
						if (value > -1 && value < this.sbSlewNeg.Items.Count)
						{
							this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeComboBox, new object [] { this.sbSlewNeg, value });
						}
						else
						{
							this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeComboBox, new object [] { this.sbSlewNeg, -1 });			
						}
						break;
				}
				this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object[] { this.sbSlewNeg, HydroView_IV.Classes.ClassGlobal.CurrentUser == HydroView_IV.Classes.ClassGlobal.AccessLevel.Engineer });
				this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object[] { this.lblSlewNeg, HydroView_IV.Classes.ClassGlobal.CurrentUser == HydroView_IV.Classes.ClassGlobal.AccessLevel.Engineer });

				// Configurations that read both values show the DSP type and the F1 text of
				// FilterInclude. The seven DSP-only configurations show the DSP type but blank and
				// disable filter include. All others clear and disable both the DSP box and filter
				// include.
				switch (sensor.CustomConfigs)
				{
					case SensorClass.Sensor.SensorConfig.AquaproDERUK1power:
					case SensorClass.Sensor.SensorConfig.AquaproDERUKNoTemp1:
					case SensorClass.Sensor.SensorConfig.AquaproDERUKNoTemp1power:
					case SensorClass.Sensor.SensorConfig.Hydrops:
					case SensorClass.Sensor.SensorConfig.HydropsPower:
					case SensorClass.Sensor.SensorConfig.PL100SPincherPower:
					case SensorClass.Sensor.SensorConfig.StevensPowerSSSI:
					case SensorClass.Sensor.SensorConfig.SigmaDWPower:
					case SensorClass.Sensor.SensorConfig.SigmaDWTandem:
					case SensorClass.Sensor.SensorConfig.SigmaDWTandemPower:
					case SensorClass.Sensor.SensorConfig.WebbAquatroll2a:
						value = sensor.DSPType;
						if (value > -1 && value < this.sbDSP.Items.Count)
						{
							this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeComboBox,new object [] { this.sbDSP, value });
						}
						else
						{
							this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeComboBox,new object [] { this.sbDSP, -1 });
						}
						this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object [] { this.sbDSP, HydroView_IV.Classes.ClassGlobal.CurrentUser == HydroView_IV.Classes.ClassGlobal.AccessLevel.Engineer });
						this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object [] { this.lblDSP, HydroView_IV.Classes.ClassGlobal.CurrentUser == HydroView_IV.Classes.ClassGlobal.AccessLevel.Engineer });

						// Setting the text goes through ChangeTextBox while readingconfig is still
						// true, so the TextChanged handler does not send it back.
						this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeTextBox, new object[] { this.btnFilterInclude, sensor.FilterInclude.ToString("F1", HydroView_IV.Classes.ClassGlobal.Culture) });
						this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object[] { this.btnFilterInclude, HydroView_IV.Classes.ClassGlobal.CurrentUser == HydroView_IV.Classes.ClassGlobal.AccessLevel.Engineer });
						this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object[] { this.lblFilterInclude, HydroView_IV.Classes.ClassGlobal.CurrentUser == HydroView_IV.Classes.ClassGlobal.AccessLevel.Engineer });
						break;
					case SensorClass.Sensor.SensorConfig.AquaproDERUK1:
					case SensorClass.Sensor.SensorConfig.PL100SPincher:
					case SensorClass.Sensor.SensorConfig.SigmaDW:
					case SensorClass.Sensor.SensorConfig.StevensPower1:
					case SensorClass.Sensor.SensorConfig.StevensPowerLogR:
					case SensorClass.Sensor.SensorConfig.StevensPowerMatrix:
					case SensorClass.Sensor.SensorConfig.TruBluOTT:
						value = sensor.DSPType;
						if (value > -1 && value < this.sbDSP.Items.Count)
						{
							this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeComboBox, new object [] { this.sbDSP, value });
						}
						else
						{
							this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeComboBox, new object [] { this.sbDSP, -1 });
						 }
						this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object [] { this.sbDSP, HydroView_IV.Classes.ClassGlobal.CurrentUser == HydroView_IV.Classes.ClassGlobal.AccessLevel.Engineer });
						this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object [] { this.lblDSP, HydroView_IV.Classes.ClassGlobal.CurrentUser == HydroView_IV.Classes.ClassGlobal.AccessLevel.Engineer });
							
						// Emptied and disabled for configurations that do not read FILTERINCLUDE,
						// so no earlier sensor's value stays on screen.
						this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeTextBox, new object [] { this.btnFilterInclude, "" });
						this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable,new object [] { this.btnFilterInclude, false });
						this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object [] { this.lblFilterInclude, false });
						break;
					default:
						this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeComboBox, new object [] { this.sbDSP, -1 });
						this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object [] { this.sbDSP, false });
						this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object [] { this.lblDSP, false });
						this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object [] { this.btnFilterInclude, false });
						this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object [] { this.lblFilterInclude, false });
						break;
				}
			}
			catch (Exception ex)
			{
			}
			// Runs after the catch, so navigation and readingconfig are restored whether or not
			// the read finished.
			this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object[] { this.btnMenu, true });
			this.Invoke(HydroView_IV.Classes.ClassGlobal.ChangeControlEnable, new object[] { this.btnNext, true });
			this.readingconfig = false;
		}

		/// <summary>
		/// Runs on the thread each change handler starts and passes the given copy of the record
		/// to SensorComms.WriteSensorParameter for the selected sensor. Nothing is written unless
		/// ConfigSensor is between 0 and 15.
		/// </summary>
		private void WriteSensorConfig(HydroView_IV.Classes.ClassGlobal._SensorWriteData data)
		{
			if (HydroView_IV.Classes.ClassGlobal.ConfigSensor > -1 && HydroView_IV.Classes.ClassGlobal.ConfigSensor < 16)
			{
				SensorClass.Sensor sensor = HydroView_IV.Classes.ClassGlobal.SensorList[HydroView_IV.Classes.ClassGlobal.ConfigSensor];
				HydroView_IV.Classes.SensorComms.WriteSensorParameter(sensor, data.ParamName, data.ParamType, data.ParamValue, data.senderControl);
			}
		}

		/// <summary>
		/// Copies SensorWriteData as it is now and returns an unstarted thread that writes that copy.
		/// </summary>
		private System.Threading.Thread CreateWriteThread()
		{
			HydroView_IV.Classes.ClassGlobal._SensorWriteData data = this.SensorWriteData;
			return new System.Threading.Thread(delegate() { this.WriteSensorConfig(data); });
		}

		#endregion
		#region InitialiseComponent
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on explicit disposal; the base form is
			// disposed in both cases.
			if (disposing)
			{
				if ((components != null))
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblFilterTime = new System.Windows.Forms.Label();
            this.lblSlewPos = new System.Windows.Forms.Label();
            this.lblSlewNeg = new System.Windows.Forms.Label();
            this.lblDSP = new System.Windows.Forms.Label();
            this.lblFilterInclude = new System.Windows.Forms.Label();
            this.btnNext = new CustomControls.FancyButton();
            this.btnMenu = new CustomControls.FancyButton();
            this.sbFilterTime = new CustomControls.SelectionBox();
            this.sbSlewPos = new CustomControls.SelectionBox();
            this.sbSlewNeg = new CustomControls.SelectionBox();
            this.sbDSP = new CustomControls.SelectionBox();
            this.tbTitle = new HydroView_IV.ucTitleBar();
            this.btnFilterInclude = new CustomControls.FancyButton();
            this.SuspendLayout();
            // 
            // lblFilterTime
            // 
            this.lblFilterTime.Font = new System.Drawing.Font("Arial", 14F);
            this.lblFilterTime.Location = new System.Drawing.Point(8, 65);
            this.lblFilterTime.Name = "lblFilterTime";
            this.lblFilterTime.Size = new System.Drawing.Size(171, 22);
            this.lblFilterTime.Text = "lblFilterTime";
            // 
            // lblSlewPos
            // 
            this.lblSlewPos.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lblSlewPos.Location = new System.Drawing.Point(8, 100);
            this.lblSlewPos.Name = "lblSlewPos";
            this.lblSlewPos.Size = new System.Drawing.Size(171, 24);
            this.lblSlewPos.Text = "lblSlewPos";
            // 
            // lblSlewNeg
            // 
            this.lblSlewNeg.Font = new System.Drawing.Font("Arial", 14F);
            this.lblSlewNeg.Location = new System.Drawing.Point(8, 135);
            this.lblSlewNeg.Name = "lblSlewNeg";
            this.lblSlewNeg.Size = new System.Drawing.Size(171, 22);
            this.lblSlewNeg.Text = "lblSlewNeg";
            // 
            // lblDSP
            // 
            this.lblDSP.Font = new System.Drawing.Font("Arial", 14F);
            this.lblDSP.Location = new System.Drawing.Point(8, 170);
            this.lblDSP.Name = "lblDSP";
            this.lblDSP.Size = new System.Drawing.Size(171, 22);
            this.lblDSP.Text = "lblDSP";
            // 
            // lblFilterInclude
            // 
            this.lblFilterInclude.Font = new System.Drawing.Font("Arial", 14F);
            this.lblFilterInclude.Location = new System.Drawing.Point(8, 221);
            this.lblFilterInclude.Name = "lblFilterInclude";
            this.lblFilterInclude.Size = new System.Drawing.Size(171, 22);
            this.lblFilterInclude.Text = "lblFilterInclude";
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnNext.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnNext.BorderColor = System.Drawing.Color.Black;
            this.btnNext.CornerSize = new System.Drawing.Size(30, 30);
            this.btnNext.HoldDownRepeatAction = false;
            this.btnNext.Location = new System.Drawing.Point(327, 95);
            this.btnNext.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnNext.Name = "btnNext";
            this.btnNext.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnNext.RepeatActionSpeed = 0;
            this.btnNext.Size = new System.Drawing.Size(146, 83);
            this.btnNext.TabIndex = 36;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnMenu
            // 
            this.btnMenu.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnMenu.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnMenu.BorderColor = System.Drawing.Color.Black;
            this.btnMenu.CornerSize = new System.Drawing.Size(30, 30);
            this.btnMenu.HoldDownRepeatAction = false;
            this.btnMenu.Location = new System.Drawing.Point(327, 184);
            this.btnMenu.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnMenu.RepeatActionSpeed = 0;
            this.btnMenu.Size = new System.Drawing.Size(146, 83);
            this.btnMenu.TabIndex = 35;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // sbFilterTime
            // 
            this.sbFilterTime.Location = new System.Drawing.Point(185, 60);
            this.sbFilterTime.Name = "sbFilterTime";
            this.sbFilterTime.Size = new System.Drawing.Size(132, 30);
            this.sbFilterTime.TabIndex = 61;
            this.sbFilterTime.SelectedIndexChanged += new System.EventHandler(this.sbFilterTime_SelectedIndexChanged);
            // 
            // sbSlewPos
            // 
            this.sbSlewPos.Location = new System.Drawing.Point(186, 95);
            this.sbSlewPos.Name = "sbSlewPos";
            this.sbSlewPos.Size = new System.Drawing.Size(132, 30);
            this.sbSlewPos.TabIndex = 62;
            this.sbSlewPos.SelectedIndexChanged += new System.EventHandler(this.sbSlewPos_SelectedIndexChanged);
            // 
            // sbSlewNeg
            // 
            this.sbSlewNeg.Location = new System.Drawing.Point(185, 130);
            this.sbSlewNeg.Name = "sbSlewNeg";
            this.sbSlewNeg.Size = new System.Drawing.Size(132, 30);
            this.sbSlewNeg.TabIndex = 63;
            this.sbSlewNeg.SelectedIndexChanged += new System.EventHandler(this.sbSlewNeg_SelectedIndexChanged);
            // 
            // sbDSP
            // 
            this.sbDSP.Location = new System.Drawing.Point(185, 165);
            this.sbDSP.Name = "sbDSP";
            this.sbDSP.Size = new System.Drawing.Size(132, 30);
            this.sbDSP.TabIndex = 64;
            this.sbDSP.SelectedIndexChanged += new System.EventHandler(this.sbDSP_SelectedIndexChanged);
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 73;
            // 
            // btnFilterInclude
            // 
            this.btnFilterInclude.Location = new System.Drawing.Point(185, 221);
            this.btnFilterInclude.Name = "btnFilterInclude";
            this.btnFilterInclude.Size = new System.Drawing.Size(129, 30);
            this.btnFilterInclude.TabIndex = 80;
            this.btnFilterInclude.Click += new System.EventHandler(this.btnFilterInclude_Click);
            // 
            // Sensor4Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.btnFilterInclude);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.sbDSP);
            this.Controls.Add(this.sbSlewNeg);
            this.Controls.Add(this.sbSlewPos);
            this.Controls.Add(this.sbFilterTime);
            this.Controls.Add(this.lblFilterInclude);
            this.Controls.Add(this.lblDSP);
            this.Controls.Add(this.lblSlewNeg);
            this.Controls.Add(this.lblSlewPos);
            this.Controls.Add(this.lblFilterTime);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnMenu);
            this.Font = new System.Drawing.Font("Arial", 14F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Sensor4Form";
            this.Text = "Sensor4Form";
            this.ResumeLayout(false);

		}
		#endregion

	}
}
