/*
 * Edits the display settings of each panel, one panel at a time, and then saves them. The settings
 * live in ClassGlobal arrays. SetupControls(n) loads panel n's values into the controls: its
 * sensor, variable, mode, graph flag, graph span and graph height. Each control's change handler
 * writes the operator's choice straight back into the same ClassGlobal slot at index n - 1.
 * btnNext moves n up to ClassGlobal.MainViewCount and after that acts as the exit button. Exit
 * runs PrepareForExit on a worker thread, which copies the ClassGlobal settings into ClassDatabase
 * and calls SaveSystemSettings, while the UI thread refreshes ClassGlobal.Overview and hands
 * control back to the calling form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using SensorClass;
using CustomControls;
using HydroView_IV.Classes;
using System.Resources;
using System.Threading;

namespace HydroView_IV
{
	/// <summary>
	/// Borderless, top-most popup. The list order built in SetupControls and
	/// sbSensor_SelectedIndexChanged must match the index mapping in the SelectedIndexChanged
	/// handlers entry for entry, because the handlers turn a list position back into a stored
	/// value.
	/// </summary>
	public class DisplayWizard2Form : System.Windows.Forms.Form
	{
		/// <summary>
		/// InitializeComponent never assigns this, so it stays null and the null check in Dispose
		/// skips it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set only by Show(Form) and re-enabled when the wizard exits; it stays null if the form
		/// is opened with the plain Show().
		/// </summary>
		private System.Windows.Forms.Form CallingForm;
		/// <summary>
		/// Panel indicator squares. panel4a and panel4c form the top row and panel4b and panel4d
		/// the bottom row; SetupControls paints the panel being edited blue and the rest gray.
		/// </summary>
		private System.Windows.Forms.Panel panel4b;
		private System.Windows.Forms.Panel panel4a;
		private System.Windows.Forms.Panel panel4d;
		private System.Windows.Forms.Panel panel4c;
		private CustomControls.FancyButton btnGraphHeight;
		private System.Windows.Forms.Label lblGraphHeight;
		private CustomControls.SelectionBox sbGraphSize;
		private System.Windows.Forms.Label lblGraphSize;
		private CustomControls.FancyCheckBox cbShowGraph;
		private System.Windows.Forms.Label lblShowGraph;
		private CustomControls.SelectionBox sbVariable;
		private System.Windows.Forms.Label lblVariable;
		private CustomControls.SelectionBox sbSensor;
		private System.Windows.Forms.Label lblSensor;
		/// <summary>
		/// 1-based number of the panel being edited, expected in 1..MainViewCount; every
		/// ClassGlobal array is read and written at WhichPanel - 1.
		/// </summary>
		private int WhichPanel;
		private CustomControls.FancyButton btnNext;
		private CustomControls.FancyButton btnExit;
		/// <summary>
		/// Measurement mode list, shown only for certain sensor configurations and variable types;
		/// otherwise it is hidden and the stored mode is forced in code.
		/// </summary>
		private CustomControls.SelectionBox sbMode;

		#region Configuration

		/// <summary>
		/// Panel is 1-based; an index of 0, or one past the arrays' length, throws
		/// IndexOutOfRangeException at the first Panel - 1 access. btnNext calls this again on the
		/// form while it is showing, so every list is cleared and every Enabled flag set again
		/// rather than assumed from the previous call.
		/// </summary>
		public void SetupControls(int Panel)
		{
            // Four string tables that other setup screens also use; every GetString call passes
            // ClassGlobal.Culture, so the text follows the configured language rather than the
            // thread's culture.
            ResourceManager FrmOptionsRwm = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings",
                System.Reflection.Assembly.GetExecutingAssembly());
            ResourceManager FrmMainMenurwm = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmMainMenu.LanguageStrings",
                System.Reflection.Assembly.GetExecutingAssembly());
            ResourceManager FrmSensorConfigrwm = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings",
                System.Reflection.Assembly.GetExecutingAssembly());
            ResourceManager Frm3rwm = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings",
                System.Reflection.Assembly.GetExecutingAssembly());

			// Assigned before any control is touched, so the btnGraphHeight TextChanged handler,
			// which fires when the graph height text is set further down, writes into the new
			// panel's slot and not the previous one.
			WhichPanel = Panel;

			this.BackColor = ClassGlobal.PopupColour;

			if(ClassGlobal.RunningCE)
				Cursor.Hide();

			// Only view counts 1, 2 and 4 are handled; any other value leaves the indicator
			// squares as an earlier call or the designer left them.
			switch(ClassGlobal.MainViewCount)
			{
				// One panel fills the screen, so no indicator is needed.
				case 1:
					panel4a.Visible = false;
					panel4b.Visible = false;
					panel4c.Visible = false;
					panel4d.Visible = false;
					break;
				// panel4a and panel4b are widened from 40 to 83 pixels, so each runs from x 12 to
				// x 95 and covers both columns, which turns the 2x2 grid into a top half and a
				// bottom half.
				case 2:
					panel4a.Visible = true;
					panel4b.Visible = true;
					panel4c.Visible = false;
					panel4d.Visible = false;
					panel4a.Width = 83;
					panel4b.Width = 83;

					// Only panel 1 gets the top square; any other panel number paints the bottom
					// one blue.
					if(WhichPanel == 1)
					{
						panel4a.BackColor = Color.Blue;
						panel4b.BackColor = Color.Gray;
					}
					else
					{
						panel4a.BackColor = Color.Gray;
						panel4b.BackColor = Color.Blue;
					}

					break;
				// Widths go back to 40 because an earlier call with two panels may have widened a
				// and b. The order a, b, c, d maps panel 2 to bottom-left and panel 3 to
				// top-right.
				case 4:
					panel4a.Visible = true;
					panel4b.Visible = true;
					panel4c.Visible = true;
					panel4d.Visible = true;
					panel4a.Width = 40;
					panel4b.Width = 40;
					panel4a.BackColor = Color.Gray;
					panel4b.BackColor = Color.Gray;
					panel4c.BackColor = Color.Gray;
					panel4d.BackColor = Color.Gray;
					switch(WhichPanel)
					{
						case 1:
							panel4a.BackColor = Color.Blue; break;
						case 2:
							panel4b.BackColor = Color.Blue; break;
						case 3:
							panel4c.BackColor = Color.Blue; break;
						case 4:
							panel4d.BackColor = Color.Blue; break;
					}
					break;
			}

			btnNext.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			btnNext.Text = FrmOptionsRwm.GetString("BtnNextText", ClassGlobal.Culture);
			btnNext.MainColour = ClassGlobal.ButtonColour;
			btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
			btnNext.BackColor = this.BackColor;
			btnNext.BaseColor = this.BackColor;
			btnNext.ForeColor = ClassGlobal.ButtonFontColour;
			btnNext.BorderColor = Color.Black;
			// Each Enabled = true in this method undoes btnExit_Click, which disables every
			// control before hiding the form, so a reused form comes back usable.
			btnNext.Enabled = true;
			
			// The exit button keeps a fixed 20 pt font and red foreground, whatever
			// ControlFontSize is set to.
			btnExit.Font = new Font(ClassGlobal.ControlFontName, 20F, System.Drawing.FontStyle.Regular);
			btnExit.Text = "X";
			btnExit.MainColour = ClassGlobal.ButtonColour;
			btnExit.PressedColour = ClassGlobal.ButtonPressedColour;
			btnExit.BackColor = this.BackColor;
			btnExit.BaseColor = this.BackColor;
			btnExit.ForeColor = Color.Red;
			btnExit.BorderColor = Color.Black;
			btnExit.Enabled = true;


			lblSensor.BackColor = this.BackColor;
			lblSensor.ForeColor = ClassGlobal.ControlFontColour;
			lblSensor.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			lblSensor.Text = FrmSensorConfigrwm.GetString("LblSensorNameText", ClassGlobal.Culture);
			lblSensor.Enabled = true;

			sbSensor.BackColor = this.BackColor;
			sbSensor.BaseColor = this.BackColor;
			sbSensor.MainColour = ClassGlobal.ButtonColour;
			sbSensor.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			sbSensor.PressedColour = ClassGlobal.ButtonPressedColour;
			// Cleared and set to -1 before refilling, so nothing from the previous panel stays
			// selected; if this panel's sensor is not found, nothing is selected.
			sbSensor.Items.Clear();
			sbSensor.SelectedIndex = -1;
			int i;
			// Scans all 16 sensor slots but adds only the non-null ones, so a list position counts
			// occupied slots rather than slot numbers. For example, with slots 0, 3 and 5 in use
			// and ActiveSensors holding 3, the sensor becomes item 1.
			for(i = 0; i < 16; i++)
			{
				if(ClassGlobal.SensorList[i] != null)
				{
					sbSensor.Items.Add(ClassGlobal.SensorList[i].SensorName.Trim());
					// ActiveSensors holds a slot index, and -1 means none; -1 never equals i, so
					// no item is selected in that case.
					if(ClassGlobal.ActiveSensors[WhichPanel - 1] == i)
						sbSensor.SelectedIndex = sbSensor.Items.Count - 1;
				}
			}
			sbSensor.Enabled = true;

			
			
			lblVariable.BackColor = this.BackColor;
			lblVariable.ForeColor = ClassGlobal.ControlFontColour;
			lblVariable.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			lblVariable.Text = FrmOptionsRwm.GetString("LblDisplayVariableText", ClassGlobal.Culture);
			lblVariable.Enabled = true;

			sbVariable.BackColor = this.BackColor;
			sbVariable.BaseColor = this.BackColor;
			sbVariable.MainColour = ClassGlobal.ButtonColour;
			sbVariable.PressedColour = ClassGlobal.ButtonPressedColour;
			sbVariable.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			sbVariable.Enabled = true;
			// The list is cleared first and refilled only when the panel has a valid sensor; with
			// no sensor it stays empty.
			sbVariable.Items.Clear();
			if(ClassGlobal.ActiveSensors[WhichPanel - 1] > -1 && ClassGlobal.SensorList[ClassGlobal.ActiveSensors[WhichPanel - 1]] != null)
			{
				// Each configuration gets its own list, and the switch that follows maps the
				// stored DisplayVariable to that list's positions. The same enum value can sit at
				// different positions: Temperature is item 3 for MU120 but item 4 for the others.
				switch(ClassGlobal.SensorList[ClassGlobal.ActiveSensors[WhichPanel - 1]].CustomConfigs)
				{
					// MU120 sensors offer no moisture entries: the list is unscaled, average
					// unscaled, BRIX at 2 and temperature at 3.
					case SensorClass.Sensor.SensorConfig.cfgMU120SDI:
					case SensorClass.Sensor.SensorConfig.cfgMU120RS485:
					case SensorClass.Sensor.SensorConfig.cfgMU120RS485a:
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarEText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarFText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarHText", ClassGlobal.Culture)); //BRIX
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarJText", ClassGlobal.Culture));
						switch(ClassGlobal.ActiveVariableType[WhichPanel - 1])
						{
							case ClassGlobal.DisplayVariable.Unscaled:
								sbVariable.SelectedIndex = 0; break;
							case ClassGlobal.DisplayVariable.AvUnscaled:
								sbVariable.SelectedIndex = 1; break;
							case ClassGlobal.DisplayVariable.Temperature:
								sbVariable.SelectedIndex = 3; break;
							case ClassGlobal.DisplayVariable.BRIX:
								sbVariable.SelectedIndex = 2; break;
							// A stored type that this list cannot show is replaced by Unscaled in
							// ClassGlobal too, not only on screen; for example, Moisture stored
							// for an MU120 sensor becomes Unscaled, so the stored value always
							// names a listed entry.
							default:
								sbVariable.SelectedIndex = 0;
								ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled;
								break;
						}
						break;
					// The only configuration here that lists both the two autotrack entries (5 and
					// 6) and BRIX (7).
					case SensorClass.Sensor.SensorConfig.cfgMU150SDI:
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarEText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarBText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarFText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarCText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarJText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarKText", ClassGlobal.Culture)); //AT
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarLText", ClassGlobal.Culture)); //ATDev
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarHText", ClassGlobal.Culture)); //BRIX
						switch(ClassGlobal.ActiveVariableType[WhichPanel - 1])
						{
							case ClassGlobal.DisplayVariable.Unscaled:
								sbVariable.SelectedIndex = 0; break;
							case ClassGlobal.DisplayVariable.Moisture:
								sbVariable.SelectedIndex = 1; break;
							case ClassGlobal.DisplayVariable.AvUnscaled:
								sbVariable.SelectedIndex = 2; break;
							case ClassGlobal.DisplayVariable.AvMoisture:
								sbVariable.SelectedIndex = 3; break;
							case ClassGlobal.DisplayVariable.Temperature:
								sbVariable.SelectedIndex = 4; break;
							case ClassGlobal.DisplayVariable.AutotrackMoisture:
								sbVariable.SelectedIndex = 5; break;
							case ClassGlobal.DisplayVariable.AutotrackDeviation:
								sbVariable.SelectedIndex = 6; break;
							case ClassGlobal.DisplayVariable.BRIX:
								sbVariable.SelectedIndex = 7; break;
							default:
								sbVariable.SelectedIndex = 0;
								ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled;
								break;
						}
						break;
					// Combi lists BRIX at 5 but no autotrack entries, so an autotrack type stored
					// for it falls to the default.
					case SensorClass.Sensor.SensorConfig.cfgCombi:
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarEText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarBText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarFText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarCText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarJText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarHText", ClassGlobal.Culture)); //BRIX
						switch(ClassGlobal.ActiveVariableType[WhichPanel - 1])
						{
							case ClassGlobal.DisplayVariable.Unscaled:
								sbVariable.SelectedIndex = 0; break;
							case ClassGlobal.DisplayVariable.Moisture:
								sbVariable.SelectedIndex = 1; break;
							case ClassGlobal.DisplayVariable.AvUnscaled:
								sbVariable.SelectedIndex = 2; break;
							case ClassGlobal.DisplayVariable.AvMoisture:
								sbVariable.SelectedIndex = 3; break;
							case ClassGlobal.DisplayVariable.Temperature:
								sbVariable.SelectedIndex = 4; break;
							case ClassGlobal.DisplayVariable.BRIX:
								sbVariable.SelectedIndex = 5; break;
							default:
								sbVariable.SelectedIndex = 0;
								ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled;
								break;
						}
						break; 
					// Seven entries, with the autotrack pair at 5 and 6 and no BRIX.
					case SensorClass.Sensor.SensorConfig.cfgMU150:
					case SensorClass.Sensor.SensorConfig.cfgMU150RS485:
					case SensorClass.Sensor.SensorConfig.cfgMU150RS485a:
					case SensorClass.Sensor.SensorConfig.cfgMU210:
					case SensorClass.Sensor.SensorConfig.cfgMU210a:
					case SensorClass.Sensor.SensorConfig.cfgMU210SDI:
					case SensorClass.Sensor.SensorConfig.cfgMU210RS485:
					case SensorClass.Sensor.SensorConfig.cfgMU210RS485a:
					case SensorClass.Sensor.SensorConfig.cfgMU210RS485b:
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarEText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarBText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarFText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarCText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarJText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarKText", ClassGlobal.Culture)); //AT
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarLText", ClassGlobal.Culture)); //ATDev
						switch(ClassGlobal.ActiveVariableType[WhichPanel - 1])
						{
							case ClassGlobal.DisplayVariable.Unscaled:
								sbVariable.SelectedIndex = 0; break;
							case ClassGlobal.DisplayVariable.Moisture:
								sbVariable.SelectedIndex = 1; break;
							case ClassGlobal.DisplayVariable.AvUnscaled:
								sbVariable.SelectedIndex = 2; break;
							case ClassGlobal.DisplayVariable.AvMoisture:
								sbVariable.SelectedIndex = 3; break;
							case ClassGlobal.DisplayVariable.Temperature:
								sbVariable.SelectedIndex = 4; break;
							case ClassGlobal.DisplayVariable.AutotrackMoisture:
								sbVariable.SelectedIndex = 5; break;
							case ClassGlobal.DisplayVariable.AutotrackDeviation:
								sbVariable.SelectedIndex = 6; break;
							default:
								sbVariable.SelectedIndex = 0;
								ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled;
								break;
						}
						break;
					// Any other configuration gets the five basic entries, from unscaled at 0 to
					// temperature at 4.
					default:
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarEText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarBText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarFText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarCText", ClassGlobal.Culture));
						sbVariable.Items.Add(FrmSensorConfigrwm.GetString("CBOPVarJText", ClassGlobal.Culture));
						switch(ClassGlobal.ActiveVariableType[WhichPanel - 1])
						{
							case ClassGlobal.DisplayVariable.Unscaled:
								sbVariable.SelectedIndex = 0; break;
							case ClassGlobal.DisplayVariable.Moisture:
								sbVariable.SelectedIndex = 1; break;
							case ClassGlobal.DisplayVariable.AvUnscaled:
								sbVariable.SelectedIndex = 2; break;
							case ClassGlobal.DisplayVariable.AvMoisture:
								sbVariable.SelectedIndex = 3; break;
							case ClassGlobal.DisplayVariable.Temperature:
								sbVariable.SelectedIndex = 4; break;
							default:
								sbVariable.SelectedIndex = 0;
								ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled;
								break;
						}
						break;
				}
			}


			sbMode.BackColor = this.BackColor;
			sbMode.BaseColor = this.BackColor;
			sbMode.MainColour = ClassGlobal.ButtonColour;
			sbMode.PressedColour = ClassGlobal.ButtonPressedColour;
			sbMode.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			// Always rebuilt with exactly three entries; sbMode_SelectedIndexChanged turns
			// positions 0, 1 and 2 into ModeF, ModeV and ModeE.
			sbMode.Items.Clear();
			sbMode.Items.Add(Frm3rwm.GetString("CBAnalogueAText", ClassGlobal.Culture)); //F
			sbMode.Items.Add(Frm3rwm.GetString("CBAnalogueBText", ClassGlobal.Culture)); //V
			sbMode.Items.Add(Frm3rwm.GetString("CBAnalogueCText", ClassGlobal.Culture)); //E
			sbMode.Enabled = true;
			// This reads the variable type after the switch above, so it sees any Unscaled
			// fallback already written. Temperature, BRIX and every other type outside the listed
			// group always hide the mode box.
			switch(ClassGlobal.ActiveVariableType[WhichPanel - 1])
			{
				case ClassGlobal.DisplayVariable.Moisture:
				case ClassGlobal.DisplayVariable.Unscaled:
				case ClassGlobal.DisplayVariable.AvMoisture:
				case ClassGlobal.DisplayVariable.AvUnscaled:
				case ClassGlobal.DisplayVariable.AutotrackMoisture:
				case ClassGlobal.DisplayVariable.AutotrackDeviation:
					// The mode box is shown only for the SDI and RS485 variants listed below; for
					// every other configuration, and when there is no valid sensor, it is hidden
					// and the stored mode is left unchanged.
					if(ClassGlobal.ActiveSensors[WhichPanel - 1] > -1 && ClassGlobal.SensorList[ClassGlobal.ActiveSensors[WhichPanel - 1]] != null)
					{
						switch(ClassGlobal.SensorList[ClassGlobal.ActiveSensors[WhichPanel - 1]].CustomConfigs)
						{
							case SensorClass.Sensor.SensorConfig.cfgMU150SDI:
							case SensorClass.Sensor.SensorConfig.cfgMU150RS485:
							case SensorClass.Sensor.SensorConfig.cfgMU150RS485a:
							case SensorClass.Sensor.SensorConfig.cfgMU210SDI:
							case SensorClass.Sensor.SensorConfig.cfgMU210RS485:
							case SensorClass.Sensor.SensorConfig.cfgMU210RS485a:
							case SensorClass.Sensor.SensorConfig.cfgMU210RS485b:
								sbMode.Visible = true;
								switch(ClassGlobal.ActiveVariableMode[WhichPanel - 1])
								{
									case ClassGlobal.DisplayMode.ModeF:
										sbMode.SelectedIndex = 0; break;
									case ClassGlobal.DisplayMode.ModeV:
										sbMode.SelectedIndex = 1; break;
									case ClassGlobal.DisplayMode.ModeE:
										sbMode.SelectedIndex = 2; break;
									default:
										sbMode.SelectedIndex = -1; break;
								}
								break;
							default:
								sbMode.Visible = false; break;
						}
					}
					else
						sbMode.Visible = false;
					break;
				default:
					sbMode.Visible = false; break;
			}


			lblShowGraph.BackColor = this.BackColor;
			lblShowGraph.ForeColor = ClassGlobal.ControlFontColour;
			lblShowGraph.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			lblShowGraph.Text = FrmSensorConfigrwm.GetString("BtnShowGraphText", ClassGlobal.Culture);
			lblShowGraph.Enabled = true;

			cbShowGraph.BaseColour = this.BackColor;
			// The box is checked when the stored style is Graph; the graph span and height
			// controls below take their visibility from this value, as cbShowGraph_CheckChanged
			// does later.
			cbShowGraph.Checked = ClassGlobal.MainViewStyle[WhichPanel - 1] == ClassGlobal.DisplayStyle.Graph;
			cbShowGraph.Enabled = true;

			lblGraphSize.BackColor = this.BackColor;
			lblGraphSize.ForeColor = ClassGlobal.ControlFontColour;
			lblGraphSize.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			lblGraphSize.Text = FrmOptionsRwm.GetString("LblGraphLengthText", ClassGlobal.Culture);
			lblGraphSize.Visible = cbShowGraph.Checked;
			lblGraphSize.Enabled = true;


			sbGraphSize.BackColor = this.BackColor;
			sbGraphSize.BaseColor = this.BackColor;
			sbGraphSize.MainColour = ClassGlobal.ButtonColour;
			sbGraphSize.PressedColour = ClassGlobal.ButtonPressedColour;
			sbGraphSize.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			sbGraphSize.Items.Clear();
			sbGraphSize.Items.Add("1 min");
			sbGraphSize.Items.Add("5 min");
			sbGraphSize.Items.Add("10 min");
			sbGraphSize.Items.Add("30 min");
			sbGraphSize.Items.Add("60 min");
			sbGraphSize.Visible = cbShowGraph.Checked;
			// GraphLength is in seconds: 60, 300, 600, 1800 and 3600 map to items 0 to 4, "1 min"
			// to "60 min". Any other stored value leaves nothing selected, and the stored length
			// stays unchanged until the operator picks an item.
			switch(ClassGlobal.GraphLength[WhichPanel - 1])
			{
				case 60:
					sbGraphSize.SelectedIndex = 0;
					break;
				case 300:
					sbGraphSize.SelectedIndex = 1;
					break;
				case 600:
					sbGraphSize.SelectedIndex = 2;
					break;
				case 1800:
					sbGraphSize.SelectedIndex = 3;
					break;
				case 3600:
					sbGraphSize.SelectedIndex = 4;
					break;
				default:
					sbGraphSize.SelectedIndex = -1;
					break;
			}
			sbGraphSize.Enabled = true;

			lblGraphHeight.BackColor = this.BackColor;
			lblGraphHeight.ForeColor = ClassGlobal.ControlFontColour;
			lblGraphHeight.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			lblGraphHeight.Text = FrmOptionsRwm.GetString("LblGraphHeightText", ClassGlobal.Culture);
			lblGraphHeight.Visible = cbShowGraph.Checked;
			lblGraphHeight.Enabled = true;

			btnGraphHeight.BackColor = this.BackColor;
			btnGraphHeight.BaseColor = this.BackColor;
			btnGraphHeight.BorderColor = Color.Black;
			// Drawn as a plain white rectangle with square corners; tapping it opens the shared
			// keypad through btnGraphHeight_Click rather than offering a list.
			btnGraphHeight.MainColour = Color.White;
			btnGraphHeight.PressedColour = Color.White;
			btnGraphHeight.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			btnGraphHeight.CornerSize = new Size(0,0);
			// When this changes the text, TextChanged fires and btnGraphHeight_TextChanged parses
			// it back into GraphHeight for the same panel, so the stored value is written back
			// unchanged.
			btnGraphHeight.Text = ClassGlobal.GraphHeight[WhichPanel - 1].ToString(ClassGlobal.Culture);
			btnGraphHeight.Visible = cbShowGraph.Checked;
			btnGraphHeight.Enabled = true;
		}

		#endregion

		/// <summary>
		/// Releases the designer container when there is one, then lets the base Form free the
		/// controls and window.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Lays out a 440 x 250 borderless, top-most form and wires every event except
		/// btnGraphHeight.TextChanged. Sensor, variable, graph flag, span and height rows run down
		/// the left, with the mode box beside the variable row.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel4b = new System.Windows.Forms.Panel();
			this.panel4a = new System.Windows.Forms.Panel();
			this.panel4d = new System.Windows.Forms.Panel();
			this.panel4c = new System.Windows.Forms.Panel();
			this.btnGraphHeight = new CustomControls.FancyButton();
			this.lblGraphHeight = new System.Windows.Forms.Label();
			this.sbGraphSize = new CustomControls.SelectionBox();
			this.lblGraphSize = new System.Windows.Forms.Label();
			this.cbShowGraph = new CustomControls.FancyCheckBox();
			this.lblShowGraph = new System.Windows.Forms.Label();
			this.sbVariable = new CustomControls.SelectionBox();
			this.lblVariable = new System.Windows.Forms.Label();
			this.sbSensor = new CustomControls.SelectionBox();
			this.lblSensor = new System.Windows.Forms.Label();
			this.btnNext = new CustomControls.FancyButton();
			this.btnExit = new CustomControls.FancyButton();
			this.sbMode = new CustomControls.SelectionBox();
			this.SuspendLayout();
			// 
			// panel4b
			// 
			this.panel4b.Location = new System.Drawing.Point(12, 36);
			this.panel4b.Name = "panel4b";
			this.panel4b.Size = new System.Drawing.Size(40, 22);
			// 
			// panel4a
			// 
			this.panel4a.Location = new System.Drawing.Point(12, 11);
			this.panel4a.Name = "panel4a";
			this.panel4a.Size = new System.Drawing.Size(40, 22);
			// 
			// panel4d
			// 
			this.panel4d.Location = new System.Drawing.Point(55, 36);
			this.panel4d.Name = "panel4d";
			this.panel4d.Size = new System.Drawing.Size(40, 22);
			// 
			// panel4c
			// 
			this.panel4c.Location = new System.Drawing.Point(55, 11);
			this.panel4c.Name = "panel4c";
			this.panel4c.Size = new System.Drawing.Size(40, 22);
			// 
			// btnGraphHeight
			// 
			this.btnGraphHeight.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.btnGraphHeight.Location = new System.Drawing.Point(164, 210);
			this.btnGraphHeight.Name = "btnGraphHeight";
			this.btnGraphHeight.TabIndex = 71;
			this.btnGraphHeight.Size = new System.Drawing.Size(111, 30);
			this.btnGraphHeight.Click += new System.EventHandler(this.btnGraphHeight_Click);
			// 
			// lblGraphHeight
			// 
			this.lblGraphHeight.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.lblGraphHeight.Location = new System.Drawing.Point(4, 210);
			this.lblGraphHeight.Name = "lblGraphHeight";
			this.lblGraphHeight.Size = new System.Drawing.Size(154, 28);
			this.lblGraphHeight.Text = "lblGraphHeight";
			// 
			// sbGraphSize
			// 
			this.sbGraphSize.Location = new System.Drawing.Point(164, 176);
			this.sbGraphSize.Name = "sbGraphSize";
			this.sbGraphSize.TabIndex = 70;
			this.sbGraphSize.Size = new System.Drawing.Size(111, 30);
			this.sbGraphSize.SelectedIndexChanged += new System.EventHandler(this.sbGraphSize_SelectedIndexChanged);
			// 
			// lblGraphSize
			// 
			this.lblGraphSize.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.lblGraphSize.Location = new System.Drawing.Point(4, 176);
			this.lblGraphSize.Name = "lblGraphSize";
			this.lblGraphSize.Size = new System.Drawing.Size(154, 28);
			this.lblGraphSize.Text = "lblGraphSize";
			// 
			// cbShowGraph
			// 
			this.cbShowGraph.Location = new System.Drawing.Point(164, 135);
			this.cbShowGraph.Name = "cbShowGraph";
			this.cbShowGraph.TabIndex = 69;
			this.cbShowGraph.Size = new System.Drawing.Size(35, 35);
			this.cbShowGraph.CheckChanged += new System.EventHandler(this.cbShowGraph_CheckChanged);
			// 
			// lblShowGraph
			// 
			this.lblShowGraph.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.lblShowGraph.Location = new System.Drawing.Point(4, 138);
			this.lblShowGraph.Name = "lblShowGraph";
			this.lblShowGraph.Size = new System.Drawing.Size(154, 28);
			this.lblShowGraph.Text = "lblShowGraph";
			// 
			// sbVariable
			// 
			this.sbVariable.Location = new System.Drawing.Point(164, 99);
			this.sbVariable.Name = "sbVariable";
			this.sbVariable.TabIndex = 68;
			this.sbVariable.Size = new System.Drawing.Size(150, 30);
			this.sbVariable.SelectedIndexChanged += new System.EventHandler(this.sbVariable_SelectedIndexChanged);
			// 
			// lblVariable
			// 
			this.lblVariable.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.lblVariable.Location = new System.Drawing.Point(4, 96);
			this.lblVariable.Name = "lblVariable";
			this.lblVariable.Size = new System.Drawing.Size(154, 28);
			this.lblVariable.Text = "lblVariable";
			// 
			// sbSensor
			// 
			this.sbSensor.Location = new System.Drawing.Point(164, 63);
			this.sbSensor.Name = "sbSensor";
			this.sbSensor.TabIndex = 67;
			this.sbSensor.Size = new System.Drawing.Size(150, 30);
			this.sbSensor.SelectedIndexChanged += new System.EventHandler(this.sbSensor_SelectedIndexChanged);
			// 
			// lblSensor
			// 
			this.lblSensor.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.lblSensor.Location = new System.Drawing.Point(4, 63);
			this.lblSensor.Name = "lblSensor";
			this.lblSensor.Size = new System.Drawing.Size(154, 28);
			this.lblSensor.Text = "lblSensor";
			// 
			// btnNext
			// 
			this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNext.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.btnNext.BaseColor = System.Drawing.Color.PaleGoldenrod;
			this.btnNext.BorderColor = System.Drawing.Color.Black;
			this.btnNext.CornerSize = new System.Drawing.Size(30, 30);
			this.btnNext.HoldDownRepeatAction = false;
			this.btnNext.Location = new System.Drawing.Point(280, 158);
			this.btnNext.MainColour = System.Drawing.Color.LightSkyBlue;
			this.btnNext.Name = "btnNext";
			this.btnNext.PressedColour = System.Drawing.Color.LightSlateGray;
			this.btnNext.RepeatActionSpeed = 0;
			this.btnNext.Size = new System.Drawing.Size(146, 83);
			this.btnNext.TabIndex = 66;
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnExit
			// 
			this.btnExit.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.btnExit.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.btnExit.BaseColor = System.Drawing.Color.PaleGoldenrod;
			this.btnExit.BorderColor = System.Drawing.Color.Black;
			this.btnExit.CornerSize = new System.Drawing.Size(15, 15);
			this.btnExit.HoldDownRepeatAction = false;
			this.btnExit.Location = new System.Drawing.Point(381, 13);
			this.btnExit.MainColour = System.Drawing.Color.LightSkyBlue;
			this.btnExit.Name = "btnExit";
			this.btnExit.PressedColour = System.Drawing.Color.LightSlateGray;
			this.btnExit.RepeatActionSpeed = 0;
			this.btnExit.Size = new System.Drawing.Size(45, 45);
			this.btnExit.TabIndex = 81;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// sbMode
			// 
			this.sbMode.Location = new System.Drawing.Point(332, 99);
			this.sbMode.Name = "sbMode";
			this.sbMode.TabIndex = 91;
			this.sbMode.Size = new System.Drawing.Size(94, 30);
			this.sbMode.SelectedIndexChanged += new System.EventHandler(this.sbMode_SelectedIndexChanged);
			// 
			// DisplayWizard2Form
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.Goldenrod;
			this.ClientSize = new System.Drawing.Size(440, 250);
			this.ControlBox = false;
			this.Controls.Add(this.sbMode);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnGraphHeight);
			this.Controls.Add(this.lblGraphHeight);
			this.Controls.Add(this.sbGraphSize);
			this.Controls.Add(this.lblGraphSize);
			this.Controls.Add(this.cbShowGraph);
			this.Controls.Add(this.lblShowGraph);
			this.Controls.Add(this.sbVariable);
			this.Controls.Add(this.lblVariable);
			this.Controls.Add(this.sbSensor);
			this.Controls.Add(this.lblSensor);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.panel4d);
			this.Controls.Add(this.panel4c);
			this.Controls.Add(this.panel4b);
			this.Controls.Add(this.panel4a);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Location = new System.Drawing.Point(20, 12);
			this.Name = "DisplayWizard2Form";
			this.Text = "Logging2Form";
			this.TopMost = true;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.DisplayWizard2Form_Paint);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// TextChanged is hooked up here rather than in the designer code; it is the only path by
		/// which keypad entries reach ClassGlobal.GraphHeight.
		/// </summary>
		public DisplayWizard2Form()
		{
			InitializeComponent();
			btnGraphHeight.TextChanged += new EventHandler(btnGraphHeight_TextChanged);
		}

		/// <summary>
		/// Remembers the caller so btnExit_Click can re-enable it; SetupControls is called
		/// separately to choose which panel is shown.
		/// </summary>
		public void Show(Form Caller)
		{
			CallingForm = Caller;
			this.Show();
		}

		/// <summary>
		/// Points the shared keypad at the height button and hides its sign and decimal keys, so
		/// only whole numbers can be entered; the result reaches GraphHeight through
		/// btnGraphHeight_TextChanged.
		/// </summary>
		private void btnGraphHeight_Click(object sender, System.EventArgs e)
		{
			// Moves focus to btnNext before the keypad opens.
			losefocus(sender, e);

			ClassGlobal.Keypad.Target = btnGraphHeight;
            ClassGlobal.Keypad.PlusMinusVisible = false;
			ClassGlobal.Keypad.DecimalVisible = false;
			ClassGlobal.Keypad.Show(this);
		}

		/// <summary>
		/// Parses the button text as an integer with ClassGlobal.Culture. Empty, non-numeric or
		/// out-of-range text throws and is swallowed, which leaves the previous GraphHeight in
		/// place.
		/// </summary>
		private void btnGraphHeight_TextChanged(object sender, System.EventArgs e)
		{

			try
			{
				ClassGlobal.GraphHeight[WhichPanel - 1] = Convert.ToInt32(btnGraphHeight.Text, ClassGlobal.Culture);

			}
			catch
			{}
		}

		/// <summary>
		/// The inverse of the GraphLength switch in SetupControls. Item 2 ("10 min") stores 600
		/// seconds, and no selection (-1) stores 3600.
		/// </summary>
		private void sbGraphSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(sbGraphSize.SelectedIndex)
			{
				case 0:
					ClassGlobal.GraphLength[WhichPanel - 1] = 60; 
					break;
				case 1:
					ClassGlobal.GraphLength[WhichPanel - 1] = 300; 
					break;
				case 2:
					ClassGlobal.GraphLength[WhichPanel - 1] = 600; 
					break;
				case 3:
					ClassGlobal.GraphLength[WhichPanel - 1] = 1800; 
					break;
				case 4:
					ClassGlobal.GraphLength[WhichPanel - 1] = 3600; 
					break;
				default:
					ClassGlobal.GraphLength[WhichPanel - 1] = 3600; 
					break;
			}
		}

		/// <summary>
		/// Shows or hides the graph span and height rows together with the style: checked stores
		/// Graph, unchecked stores Numeric.
		/// </summary>
		private void cbShowGraph_CheckChanged(object sender, System.EventArgs e)
		{
			lblGraphSize.Visible = cbShowGraph.Checked;
			sbGraphSize.Visible = cbShowGraph.Checked;
			lblGraphHeight.Visible = cbShowGraph.Checked;
			btnGraphHeight.Visible = cbShowGraph.Checked;

			if(cbShowGraph.Checked)
				ClassGlobal.MainViewStyle[WhichPanel - 1] = ClassGlobal.DisplayStyle.Graph; 
			else
				ClassGlobal.MainViewStyle[WhichPanel - 1] = ClassGlobal.DisplayStyle.Numeric ;
		}

		/// <summary>
		/// The position is mapped by the configuration of this panel's sensor, read straight from
		/// SensorList, and by the last mapping when the panel has no sensor. For example, item 2
		/// means BRIX for an MU120 sensor but AvUnscaled for the others; any position not listed
		/// stores Unscaled.
		/// </summary>
		private void sbVariable_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch((ClassGlobal.ActiveSensors[WhichPanel - 1] > -1) ? ClassGlobal.SensorList[ClassGlobal.ActiveSensors[WhichPanel - 1]]?.CustomConfigs : null)
			{
				case SensorClass.Sensor.SensorConfig.cfgMU120SDI:
				case SensorClass.Sensor.SensorConfig.cfgMU120RS485:
				case SensorClass.Sensor.SensorConfig.cfgMU120RS485a:
					switch(sbVariable.SelectedIndex)
					{
						case 0:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled; break;
						case 1:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.AvUnscaled; break;
						case 2:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.BRIX; break;
						case 3:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Temperature; break;
						default:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled; break;
					}
					break;
				case SensorClass.Sensor.SensorConfig.cfgMU150SDI:
					switch(sbVariable.SelectedIndex)
					{
						case 0:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled; break;
						case 1:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Moisture; break;
						case 2:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.AvUnscaled; break;
						case 3:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.AvMoisture; break;
						case 4:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Temperature; break;
						case 5:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.AutotrackMoisture; break;
						case 6:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.AutotrackDeviation; break;
						case 7:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.BRIX; break;
						default:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled; break;
					}
					break;
				case SensorClass.Sensor.SensorConfig.cfgCombi:
					switch(sbVariable.SelectedIndex)
					{
						case 0:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled; break;
						case 1:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Moisture; break;
						case 2:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.AvUnscaled; break;
						case 3:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.AvMoisture; break;
						case 4:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Temperature; break;
						case 5:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.BRIX; break;
						default:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled; break;
					}
					break;
				case SensorClass.Sensor.SensorConfig.cfgMU150:
				case SensorClass.Sensor.SensorConfig.cfgMU150RS485:
				case SensorClass.Sensor.SensorConfig.cfgMU150RS485a:
				case SensorClass.Sensor.SensorConfig.cfgMU210:
				case SensorClass.Sensor.SensorConfig.cfgMU210a:
				case SensorClass.Sensor.SensorConfig.cfgMU210SDI:
				case SensorClass.Sensor.SensorConfig.cfgMU210RS485:
				case SensorClass.Sensor.SensorConfig.cfgMU210RS485a:
				case SensorClass.Sensor.SensorConfig.cfgMU210RS485b:
					switch(sbVariable.SelectedIndex)
					{
						case 0:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled; break;
						case 1:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Moisture; break;
						case 2:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.AvUnscaled; break;
						case 3:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.AvMoisture; break;
						case 4:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Temperature; break;
						case 5:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.AutotrackMoisture; break;
						case 6:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.AutotrackDeviation; break;
						default:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled; break;
					}
					break;
				default:
					switch(sbVariable.SelectedIndex)
					{
						case 0:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled; break;
						case 1:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Moisture; break;
						case 2:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.AvUnscaled; break;
						case 3:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.AvMoisture; break;
						case 4:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Temperature; break;
						default:
							ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled; break;
					}
					break;
			}


			// Re-checks whether the mode box applies to the newly chosen variable. When it is
			// hidden, the stored mode is forced: ModeF for MU120RS485a and Legacy for everything
			// else.
			switch(ClassGlobal.ActiveVariableType[WhichPanel - 1])
			{
				case ClassGlobal.DisplayVariable.Moisture:
				case ClassGlobal.DisplayVariable.Unscaled:
				case ClassGlobal.DisplayVariable.AvMoisture:
				case ClassGlobal.DisplayVariable.AvUnscaled:
				case ClassGlobal.DisplayVariable.AutotrackMoisture:
				case ClassGlobal.DisplayVariable.AutotrackDeviation:
					if(ClassGlobal.ActiveSensors[WhichPanel - 1] > -1)
					{
						switch(ClassGlobal.SensorList[ClassGlobal.ActiveSensors[WhichPanel - 1]].CustomConfigs)
						{
							// This set also includes plain MU150, MU210 and MU210a; the stored
							// mode is left as it was when the box is shown.
							case SensorClass.Sensor.SensorConfig.cfgMU150SDI:
							case SensorClass.Sensor.SensorConfig.cfgMU150RS485:
							case SensorClass.Sensor.SensorConfig.cfgMU150RS485a:
							case SensorClass.Sensor.SensorConfig.cfgMU210:
							case SensorClass.Sensor.SensorConfig.cfgMU210a:
							case SensorClass.Sensor.SensorConfig.cfgMU210SDI:
							case SensorClass.Sensor.SensorConfig.cfgMU210RS485:
							case SensorClass.Sensor.SensorConfig.cfgMU210RS485a:
							case SensorClass.Sensor.SensorConfig.cfgMU210RS485b:
								sbMode.Visible = true;
								break;
							case SensorClass.Sensor.SensorConfig.cfgMU120RS485a:
								sbMode.Visible = false;
								ClassGlobal.ActiveVariableMode[WhichPanel - 1] = ClassGlobal.DisplayMode.ModeF;
								break;
							default:
								sbMode.Visible = false;
								ClassGlobal.ActiveVariableMode[WhichPanel - 1] = ClassGlobal.DisplayMode.Legacy;
								break;
						}
					}
					else
					{
						// A panel without a sensor gets the Legacy mode.
						sbMode.Visible = false;
						ClassGlobal.ActiveVariableMode[WhichPanel - 1] = ClassGlobal.DisplayMode.Legacy;
					}
					break;
				default:
					sbMode.Visible = false;
					ClassGlobal.ActiveVariableMode[WhichPanel - 1] = ClassGlobal.DisplayMode.Legacy;
					break;
			}

		}

		/// <summary>
		/// Maps the chosen list position back to a sensor slot, then rebuilds the variable list and
		/// mode visibility for that sensor. The variable lists here use the same string table that
		/// SetupControls reads through FrmSensorConfigrwm.
		/// </summary>
		private void sbSensor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int Count = -1;
			int i = 0;
			ResourceManager rwm = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings",
				System.Reflection.Assembly.GetExecutingAssembly());
			// The selection SetupControls clears before refilling leaves the panel's sensor as it is.
			if(sbSensor.SelectedIndex < 0)
				return;

			// Counts occupied slots until the count reaches the selected position, leaving i one
			// past the matching slot. With slots 0, 3 and 5 in use and item 1 chosen, Count
			// reaches 1 at slot 3 with i = 4, so slot 3 is stored.
			while(i < 16 && Count != sbSensor.SelectedIndex)
			{
				if(ClassGlobal.SensorList[i++] != null)
					Count++;
			}
			// A position past the last sensor ends the loop at i = 16 with Count short of it,
			// which stores -1.
			if(Count == sbSensor.SelectedIndex)
				ClassGlobal.ActiveSensors[WhichPanel - 1] = i - 1;
			else
				ClassGlobal.ActiveSensors[WhichPanel - 1] = -1;

			// The variable list is rebuilt only for a valid sensor; otherwise the items from the
			// previous sensor stay in place.
			if(ClassGlobal.ActiveSensors[WhichPanel - 1] > -1 && ClassGlobal.SensorList[ClassGlobal.ActiveSensors[WhichPanel - 1]] != null)
			{
				sbVariable.Items.Clear();
				SensorClass.Sensor.SensorConfig SensorConfig = ClassGlobal.SensorList[ClassGlobal.ActiveSensors[WhichPanel - 1]].CustomConfigs;
				switch(SensorConfig)
				{
					// MU120SDI lists temperature at position 3, after BRIX at 2, as SetupControls does.
					case SensorClass.Sensor.SensorConfig.cfgMU120SDI:
						sbVariable.Items.Add(rwm.GetString("CBOPVarEText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarFText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarHText", ClassGlobal.Culture)); //BRIX
						sbVariable.Items.Add(rwm.GetString("CBOPVarJText", ClassGlobal.Culture));
						switch(ClassGlobal.ActiveVariableType[WhichPanel - 1])
						{
							case ClassGlobal.DisplayVariable.Unscaled:
								sbVariable.SelectedIndex = 0; break;
							case ClassGlobal.DisplayVariable.AvUnscaled:
								sbVariable.SelectedIndex = 1; break;
							case ClassGlobal.DisplayVariable.Temperature:
								sbVariable.SelectedIndex = 3; break;
							case ClassGlobal.DisplayVariable.BRIX:
								sbVariable.SelectedIndex = 2; break;
							default:
								sbVariable.SelectedIndex = 0;
								ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled;
								break;
						}
						break;
					// The RS485 MU120 variants keep temperature at position 3, after BRIX at 2.
					case SensorClass.Sensor.SensorConfig.cfgMU120RS485:
					case SensorClass.Sensor.SensorConfig.cfgMU120RS485a:
						sbVariable.Items.Add(rwm.GetString("CBOPVarEText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarFText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarHText", ClassGlobal.Culture)); //BRIX
						sbVariable.Items.Add(rwm.GetString("CBOPVarJText", ClassGlobal.Culture));
						switch(ClassGlobal.ActiveVariableType[WhichPanel - 1])
						{
							case ClassGlobal.DisplayVariable.Unscaled:
								sbVariable.SelectedIndex = 0; break;
							case ClassGlobal.DisplayVariable.AvUnscaled:
								sbVariable.SelectedIndex = 1; break;
							case ClassGlobal.DisplayVariable.Temperature:
								sbVariable.SelectedIndex = 3; break;
							case ClassGlobal.DisplayVariable.BRIX:
								sbVariable.SelectedIndex = 2; break;
							default:
								sbVariable.SelectedIndex = 0;
								ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled;
								break;
						}
						break;
					case SensorClass.Sensor.SensorConfig.cfgMU150SDI:
						sbVariable.Items.Add(rwm.GetString("CBOPVarEText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarBText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarFText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarCText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarJText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarKText", ClassGlobal.Culture)); //AT
						sbVariable.Items.Add(rwm.GetString("CBOPVarLText", ClassGlobal.Culture)); //ATDev
						sbVariable.Items.Add(rwm.GetString("CBOPVarHText", ClassGlobal.Culture)); //BRIX
						switch(ClassGlobal.ActiveVariableType[WhichPanel - 1])
						{
							case ClassGlobal.DisplayVariable.Unscaled:
								sbVariable.SelectedIndex = 0; break;
							case ClassGlobal.DisplayVariable.Moisture:
								sbVariable.SelectedIndex = 1; break;
							case ClassGlobal.DisplayVariable.AvUnscaled:
								sbVariable.SelectedIndex = 2; break;
							case ClassGlobal.DisplayVariable.AvMoisture:
								sbVariable.SelectedIndex = 3; break;
							case ClassGlobal.DisplayVariable.Temperature:
								sbVariable.SelectedIndex = 4; break;
							case ClassGlobal.DisplayVariable.AutotrackMoisture:
								sbVariable.SelectedIndex = 5; break;
							case ClassGlobal.DisplayVariable.AutotrackDeviation:
								sbVariable.SelectedIndex = 6; break;
							case ClassGlobal.DisplayVariable.BRIX:
								sbVariable.SelectedIndex = 7; break;
							default:
								sbVariable.SelectedIndex = 0;
								ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled;
								break;
						}
						break;
					case SensorClass.Sensor.SensorConfig.cfgCombi:
						sbVariable.Items.Add(rwm.GetString("CBOPVarEText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarBText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarFText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarCText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarJText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarHText", ClassGlobal.Culture)); //BRIX
						switch(ClassGlobal.ActiveVariableType[WhichPanel - 1])
						{
							case ClassGlobal.DisplayVariable.Unscaled:
								sbVariable.SelectedIndex = 0; break;
							case ClassGlobal.DisplayVariable.Moisture:
								sbVariable.SelectedIndex = 1; break;
							case ClassGlobal.DisplayVariable.AvUnscaled:
								sbVariable.SelectedIndex = 2; break;
							case ClassGlobal.DisplayVariable.AvMoisture:
								sbVariable.SelectedIndex = 3; break;
							case ClassGlobal.DisplayVariable.Temperature:
								sbVariable.SelectedIndex = 4; break;
							case ClassGlobal.DisplayVariable.BRIX:
								sbVariable.SelectedIndex = 5; break;
							default:
								sbVariable.SelectedIndex = 0;
								ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled;
								break;
						}
						break;
					case SensorClass.Sensor.SensorConfig.cfgMU150:
					case SensorClass.Sensor.SensorConfig.cfgMU150RS485:
					case SensorClass.Sensor.SensorConfig.cfgMU150RS485a:
					case SensorClass.Sensor.SensorConfig.cfgMU210:
					case SensorClass.Sensor.SensorConfig.cfgMU210a:
					case SensorClass.Sensor.SensorConfig.cfgMU210SDI:
					case SensorClass.Sensor.SensorConfig.cfgMU210RS485:
					case SensorClass.Sensor.SensorConfig.cfgMU210RS485a:
					case SensorClass.Sensor.SensorConfig.cfgMU210RS485b:
						sbVariable.Items.Add(rwm.GetString("CBOPVarEText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarBText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarFText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarCText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarJText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarKText", ClassGlobal.Culture)); //AT
						sbVariable.Items.Add(rwm.GetString("CBOPVarLText", ClassGlobal.Culture)); //ATDev
						switch(ClassGlobal.ActiveVariableType[WhichPanel - 1])
						{
							case ClassGlobal.DisplayVariable.Unscaled:
								sbVariable.SelectedIndex = 0; break;
							case ClassGlobal.DisplayVariable.Moisture:
								sbVariable.SelectedIndex = 1; break;
							case ClassGlobal.DisplayVariable.AvUnscaled:
								sbVariable.SelectedIndex = 2; break;
							case ClassGlobal.DisplayVariable.AvMoisture:
								sbVariable.SelectedIndex = 3; break;
							case ClassGlobal.DisplayVariable.Temperature:
								sbVariable.SelectedIndex = 4; break;
							case ClassGlobal.DisplayVariable.AutotrackMoisture:
								sbVariable.SelectedIndex = 5; break;
							case ClassGlobal.DisplayVariable.AutotrackDeviation:
								sbVariable.SelectedIndex = 6; break;
							default:
								sbVariable.SelectedIndex = 0;
								ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled;
								break;
						}
						break;
					default:
						sbVariable.Items.Add(rwm.GetString("CBOPVarEText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarBText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarFText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarCText", ClassGlobal.Culture));
						sbVariable.Items.Add(rwm.GetString("CBOPVarJText", ClassGlobal.Culture));
						switch(ClassGlobal.ActiveVariableType[WhichPanel - 1])
						{
							case ClassGlobal.DisplayVariable.Unscaled:
								sbVariable.SelectedIndex = 0; break;
							case ClassGlobal.DisplayVariable.Moisture:
								sbVariable.SelectedIndex = 1; break;
							case ClassGlobal.DisplayVariable.AvUnscaled:
								sbVariable.SelectedIndex = 2; break;
							case ClassGlobal.DisplayVariable.AvMoisture:
								sbVariable.SelectedIndex = 3; break;
							case ClassGlobal.DisplayVariable.Temperature:
								sbVariable.SelectedIndex = 4; break;
							default:
								sbVariable.SelectedIndex = 0;
								ClassGlobal.ActiveVariableType[WhichPanel - 1] = ClassGlobal.DisplayVariable.Unscaled;
								break;
						}
						break;
				}
			}
			// Mode visibility for the new sensor. A hidden box stores Legacy only for types in the
			// moisture and unscaled group, as does a panel left without a sensor; for any other type
			// the box is hidden and the stored mode is left as it was.
			switch(ClassGlobal.ActiveVariableType[WhichPanel - 1])
			{
				case ClassGlobal.DisplayVariable.Moisture:
				case ClassGlobal.DisplayVariable.Unscaled:
				case ClassGlobal.DisplayVariable.AvMoisture:
				case ClassGlobal.DisplayVariable.AvUnscaled:
				case ClassGlobal.DisplayVariable.AutotrackMoisture:
				case ClassGlobal.DisplayVariable.AutotrackDeviation:
					switch((ClassGlobal.ActiveSensors[WhichPanel - 1] > -1) ? ClassGlobal.SensorList[ClassGlobal.ActiveSensors[WhichPanel - 1]]?.CustomConfigs : null)
					{
						case SensorClass.Sensor.SensorConfig.cfgMU150SDI:
						case SensorClass.Sensor.SensorConfig.cfgMU150RS485:
						case SensorClass.Sensor.SensorConfig.cfgMU150RS485a:
						case SensorClass.Sensor.SensorConfig.cfgMU210:
						case SensorClass.Sensor.SensorConfig.cfgMU210a:
						case SensorClass.Sensor.SensorConfig.cfgMU210SDI:
						case SensorClass.Sensor.SensorConfig.cfgMU210RS485:
						case SensorClass.Sensor.SensorConfig.cfgMU210RS485a:
						case SensorClass.Sensor.SensorConfig.cfgMU210RS485b:
							sbMode.Visible = true;
							break;
						default:
							sbMode.Visible = false;
							ClassGlobal.ActiveVariableMode[WhichPanel - 1] = ClassGlobal.DisplayMode.Legacy;
							break;
					}
					break;
				default:
					sbMode.Visible = false;
					break;
			}
		}

		/// <summary>
		/// Positions 0, 1 and 2 store ModeF, ModeV and ModeE; no selection stores Legacy.
		/// </summary>
		private void sbMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(sbMode.SelectedIndex)
			{
				case 0:
					ClassGlobal.ActiveVariableMode[WhichPanel - 1] = ClassGlobal.DisplayMode.ModeF;
					break;
				case 1:
					ClassGlobal.ActiveVariableMode[WhichPanel - 1] = ClassGlobal.DisplayMode.ModeV;
					break;
				case 2:
					ClassGlobal.ActiveVariableMode[WhichPanel - 1] = ClassGlobal.DisplayMode.ModeE;
					break;
				default:
					ClassGlobal.ActiveVariableMode[WhichPanel - 1] = ClassGlobal.DisplayMode.Legacy;
					break;
			}
		}

		/// <summary>
		/// Settings are saved on a worker thread while the UI thread closes the wizard, so the save
		/// and the overview refresh run at the same time and both read the shared ClassGlobal
		/// settings.
		/// </summary>
		private void btnExit_Click(object sender, System.EventArgs e)
		{

			// Started before any UI work, so the save begins whatever happens in the steps after
			// it.
			Thread SaveSysSetPrepThread = new Thread(new ThreadStart(PrepareForExit));
			SaveSysSetPrepThread.Start();

			// Disables every control to block further input while the form closes; SetupControls
			// enables them again the next time the form is used.
			foreach (Control ctrl in this.Controls)
			{
				ctrl.Enabled = false;
			}

			// Rebuilds the main overview so the panel settings just chosen take effect on screen.
			ClassGlobal.Overview.SetupControls();

			// CallingForm is null when the form was opened without Show(Form).
			if (this.CallingForm != null)
			{
				this.CallingForm.Enabled = true;
			}

			this.Hide();
		}

		/// <summary>
		/// Moves on to the next panel until the last one, then exits. For example, with
		/// MainViewCount 4, pressing Next on panel 4 exits; with MainViewCount 1, it exits at once.
		/// </summary>
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			if(WhichPanel < ClassGlobal.MainViewCount)
				this.SetupControls(WhichPanel + 1);
			else
				btnExit_Click(sender, e);
		}

		/// <summary>
		/// Runs on the worker thread started by btnExit_Click. It copies the wizard's ClassGlobal
		/// settings into ClassDatabase and then saves them.
		/// </summary>
		private void PrepareForExit()
		{
			// Always four slots, one for each possible panel, whatever MainViewCount is.
			int[] TempActiveSensors = new int[4];
			for(int i = 0; i < 4; i++)
			{
				// A panel left without a sensor (-1) keeps the sensor already held in
				// ClassDatabase, so clearing a panel's selection never overwrites a saved sensor
				// with -1.
				if(ClassGlobal.ActiveSensors[i] > -1)
					TempActiveSensors[i] = ClassGlobal.ActiveSensors[i];
				else
					TempActiveSensors[i] = ClassDatabase.ActiveSensors[i];
			}
			ClassDatabase.ActiveSensors = TempActiveSensors;
			ClassDatabase.MainViewCount = ClassGlobal.MainViewCount;
			ClassDatabase.ActiveVariableType = ClassGlobal.ActiveVariableType;
			ClassDatabase.ActiveVariableMode = ClassGlobal.ActiveVariableMode;
            ClassDatabase.MainViewStyle = ClassGlobal.MainViewStyle;
            ClassDatabase.GraphLength = ClassGlobal.GraphLength;
            ClassDatabase.GraphHeight = ClassGlobal.GraphHeight;
            
            // Called last, after every field has been assigned, so the saved settings are
            // complete.
            ClassDatabase.SaveSystemSettings();
		}

		/// <summary>
		/// Gives btnNext the focus; btnGraphHeight_Click calls this before opening the keypad.
		/// </summary>
		private void losefocus(object sender, System.EventArgs e)
		{
			btnNext.Focus();
		}

		/// <summary>
		/// The form has no border, so ClassGlobal.DrawFormBevel draws the bevelled edge on every
		/// repaint.
		/// </summary>
		private void DisplayWizard2Form_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			ClassGlobal.DrawFormBevel(sender, e);
		}

	}
}
