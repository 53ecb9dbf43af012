/*
 * Shows and edits four calibration values (a, b, c and d) for the sensor selected by
 * ClassGlobal.ConfigSensor, and picks the sensor parameters they map to from that sensor's
 * CustomConfigs. ReadSensorConfig runs off the UI thread. It queues HydroLink parameter requests
 * through SensorComms, polls the completed-request counter, and asks again for any value still
 * below -95. It then chooses a set to display and updates the controls through Invoke. Edits
 * arrive as Text changes on btnA to btnD: each TextChanged handler parses its value and, unless
 * the shared readingconfig flag says the form is filling the buttons itself, fills SensorWriteData
 * and starts a thread running WriteSensorConfig. For the LM sensors and ContactProbe001 the values
 * are read-only, and btnModeSel_Click steps through the stored coefficient sets using DisplayMode.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using SensorClass;

using HydroLinkProtocol;
using System.Resources;

using HydroView_IV.Classes;

namespace HydroView_IV
{
    // FORM -------------------------------------------------------------------------

    public class Sensor3bForm : Form
        {
        // THESE ARE THE ACTUAL COEFFICIENTS INVOLVED TO CALCULATE BRIX

        double a;
        /// <summary>
        /// Together with a on the line above, these hold the four numbers shown on btnA to btnD.
        /// ReadSensorConfig loads them from the sensor, btnModeSel_Click loads them from a stored
        /// set, and each TextChanged handler parses its button's text back into its field. d only
        /// ever takes CalibrationSSD, BrixCoeffD or btnD's parsed text, never a value from the A, B
        /// or C arrays.
        /// </summary>
        double b;
        double c;
        double d;

        /// <summary>
        /// Index into the CalibrationCoefficient A, B and C arrays for the set that
        /// btnModeSel_Click shows; that cycle only produces 0, 2, 3 and 5. ReadSensorConfig resets
        /// it to 0 for the LM sensors other than LM3 and for ContactProbe001, even when it put set
        /// 5 on screen, so the next press of the mode button moves to set 2.
        /// </summary>
        int DisplayMode;

        /// <summary>
        /// True while the form writes values into the coefficient buttons itself, that is during
        /// SetupControls and for the whole of ReadSensorConfig. The TextChanged handlers still
        /// parse the new text while it is set, but they skip the sensor write, so a value just read
        /// from the sensor is not sent straight back to it.
        /// </summary>
        bool readingconfig;

        /// <summary>
        /// True while a LaserPT0300 shows its Brix set, so edits write the Brix coefficients.
        /// </summary>
        bool laserBrixShown;

        /// <summary>
        /// Hand-over record between a TextChanged handler and WriteSensorConfig. The handler sets
        /// ParamName, ParamType, ParamValue and senderControl, then starts the thread with a copy
        /// of them, so every field must be filled before the copy is taken.
        /// </summary>
        ClassGlobal._SensorWriteData SensorWriteData;

        System.ComponentModel.IContainer components;
        CustomControls.FancyButton btnNext;
        CustomControls.FancyButton btnMenu;
        System.Windows.Forms.Label lblD;
        System.Windows.Forms.Label lblB;
        System.Windows.Forms.Label lblC;
        System.Windows.Forms.Label lblA;
        CustomControls.FancyButton btnCalibrations;
        ucTitleBar tbTitle;
        /// <summary>
        /// Coefficient buttons: each shows one value, opens the keypad when clicked and, through
        /// its own TextChanged handler, can write an edited value to the sensor.
        /// </summary>
        CustomControls.FancyButton btnA;
        CustomControls.FancyButton btnB;
        CustomControls.FancyButton btnC;
        CustomControls.FancyButton btnD;
        /// <summary>
        /// Made visible only by ReadSensorConfig's branch for the LM sensors and ContactProbe001.
        /// That branch hides it again when only set 5 holds data, or when a ContactProbe001 reports
        /// calibration type 3.
        /// </summary>
        CustomControls.FancyButton btnModeSel;
        /// <summary>
        /// Names the set currently on screen; ReadSensorConfig always shows or hides it together
        /// with btnModeSel.
        /// </summary>
        System.Windows.Forms.Label lblMode;
		
		// CONSTRUCTOR ------------------------------------------------------------------

		public Sensor3bForm()
			{
			// The designer code creates the controls first. The TextChanged handlers are attached
			// after it, so they react only to text set later, by SetupControls, ReadSensorConfig,
			// btnModeSel_Click or an edit.
			InitializeComponent();
			// Under Mono a form gets its window only when first shown; the read threads Invoke on it before.
			CreateHandle();
			btnA.TextChanged += new EventHandler(btnA_TextChanged);
            btnB.TextChanged += new EventHandler(btnB_TextChanged);
            btnC.TextChanged += new EventHandler(btnC_TextChanged);
            btnD.TextChanged += new EventHandler(btnD_TextChanged);
			}
		
		// SETUP CONTROLS ---------------------------------------------------------------

		public void SetupControls()
			{
			// Two resource sets are in use: FrmSensorConfig1 strings supply the title, button
			// captions and coefficient labels, and FrmSensorConfig3 strings supply the set names
			// shown in lblMode.
			ResourceManager CalibrationsRM = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
			ResourceManager ConfigRM = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

			// Held true until the end of this method, so that giving btnA to btnD their text below
			// parses into a to d without starting a sensor write.
			readingconfig = true;

            // Set Colours and Language

			BackColor = ClassGlobal.FormColour;

			// The pointer cursor is hidden only when ClassGlobal reports the program is running on
			// CE.
			if (ClassGlobal.RunningCE) { Cursor.Hide(); }

            ucTitleBar TitleBar = tbTitle;
            TitleBar.BackColor = BackColor;
            TitleBar.ForeColor = ClassGlobal.ControlFontColour;
            TitleBar.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			TitleBar.Text = CalibrationsRM.GetString("GBMaterialCalibrationText", ClassGlobal.Culture);
			// The title bar marks this screen as page 3 of 3.
			TitleBar.PageCount = 3;
			TitleBar.PageNumber = 3;

            // The same local is reused to style btnMenu, btnNext and btnCalibrations identically;
            // btnModeSel then gets the function-button colours instead.
            CustomControls.FancyButton Button = btnMenu;
            Button.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            Button.Text = CalibrationsRM.GetString("BtnMenuText", ClassGlobal.Culture);
            Button.MainColour = ClassGlobal.ButtonColour;
            Button.PressedColour = ClassGlobal.ButtonPressedColour;
			Button.BackColor = BackColor;
            Button.BaseColor = BackColor;
            Button.ForeColor = ClassGlobal.ButtonFontColour;

            Button = btnNext;
            Button.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            Button.Text = CalibrationsRM.GetString("BtnNextText", ClassGlobal.Culture);
            Button.MainColour = ClassGlobal.ButtonColour;
            Button.PressedColour = ClassGlobal.ButtonPressedColour;
			Button.BackColor = BackColor;
            Button.BaseColor = BackColor;
            Button.ForeColor = ClassGlobal.ButtonFontColour;

            Button = btnCalibrations;
            Button.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            Button.Text = CalibrationsRM.GetString("GBMaterialCalibrationText", ClassGlobal.Culture);
            Button.MainColour = ClassGlobal.ButtonColour;
            Button.PressedColour = ClassGlobal.ButtonPressedColour;
			Button.BackColor = BackColor;
            Button.BaseColor = BackColor;
            Button.ForeColor = ClassGlobal.ButtonFontColour;

            Button = btnModeSel;
            Button.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            // The mode button's caption is the localized mode text followed by " >".
            Button.Text = CalibrationsRM.GetString("ModeText", ClassGlobal.Culture) + " >";
            Button.MainColour = ClassGlobal.FunctionButtonColour;
            Button.PressedColour = ClassGlobal.FunctionButtonPressedColour;
			Button.BackColor = ClassGlobal.FormColour;
            Button.BaseColor = ClassGlobal.FormColour;
            Button.ForeColor = ClassGlobal.ButtonFontColour;

			lblMode.ForeColor = ClassGlobal.ButtonFontColour;
            lblMode.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			// Starts on the set-A name, which matches DisplayMode 0; ReadSensorConfig rewrites
			// this text whenever it shows the label.
			lblMode.Text = ConfigRM.GetString("CBAnalogueAText", ClassGlobal.Culture);
			
			lblA.Text = CalibrationsRM.GetString("LblAText", ClassGlobal.Culture);
			lblB.Text = CalibrationsRM.GetString("LblBText", ClassGlobal.Culture);
			lblC.Text = CalibrationsRM.GetString("LblCText", ClassGlobal.Culture);
			// lblD takes the SSD string, matching d's usual source, CalibrationSSD.
			lblD.Text = CalibrationsRM.GetString("LblSSDText", ClassGlobal.Culture);

            lblA.ForeColor = ClassGlobal.ButtonFontColour;
            lblB.ForeColor = ClassGlobal.ButtonFontColour;
            lblC.ForeColor = ClassGlobal.ButtonFontColour;
            lblD.ForeColor = ClassGlobal.ButtonFontColour;

            // Labels are enabled only when the current user is at the Engineer access level.
            lblA.Enabled = ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer;
            lblB.Enabled = ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer;
            lblC.Enabled = ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer;
            lblD.Enabled = ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer;

			lblA.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			lblB.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			lblC.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			lblD.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);

			// Shows whatever a to d hold now, to four decimals in ClassGlobal.Culture. Before any
			// read they hold the double default of 0, so each button shows 0.0000.
			btnA.Text = a.ToString("F4", ClassGlobal.Culture);
			btnB.Text = b.ToString("F4", ClassGlobal.Culture);
			btnC.Text = c.ToString("F4", ClassGlobal.Culture);
			btnD.Text = d.ToString("F4", ClassGlobal.Culture);

			btnA.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			btnB.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			btnC.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
			btnD.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);

			// The coefficient buttons are drawn as flat white boxes with a black border and square
			// corners, unlike the rounded navigation buttons.
			btnA.BackColor = btnA.BaseColor = BackColor;
			btnB.BackColor = btnB.BaseColor = BackColor;
			btnC.BackColor = btnC.BaseColor = BackColor;
			btnD.BackColor = btnD.BaseColor = BackColor;

			btnA.MainColour = btnA.PressedColour = System.Drawing.Color.White;
            btnB.MainColour = btnB.PressedColour = System.Drawing.Color.White;
            btnC.MainColour = btnC.PressedColour = System.Drawing.Color.White;
            btnD.MainColour = btnD.PressedColour = System.Drawing.Color.White;

			btnA.BorderColor = System.Drawing.Color.Black;
			btnB.BorderColor = System.Drawing.Color.Black;
			btnC.BorderColor = System.Drawing.Color.Black;
			btnD.BorderColor = System.Drawing.Color.Black;

			btnA.CornerSize = new System.Drawing.Size(0, 0);
			btnB.CornerSize = new System.Drawing.Size(0, 0);
			btnC.CornerSize = new System.Drawing.Size(0, 0);
			btnD.CornerSize = new System.Drawing.Size(0, 0);

			// Set after the texts, so while those texts change, each handler's Enabled check still
			// sees the state left by the last read; readingconfig blocks any write either way.
			btnA.Enabled = ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer;
			btnB.Enabled = ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer;
			btnC.Enabled = ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer;
			btnD.Enabled = ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer;

			// Cleared only here. From now on a text change on an enabled coefficient button
			// becomes a sensor write.
			readingconfig = false;
			}
		
		// THREAD TO READ SENSOR CONFIGURATION VALUES -----------------------------------

		public void ReadSensorConfig()
			{
			// Every control change in this method goes through Invoke with the ClassGlobal
			// delegates, because the method runs on a worker thread. It blocks in two polling
			// loops, each lasting up to about 10 s, while the sensor answers.
			ResourceManager ConfigRM = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
			ClassGlobal.EnableControl ECDel = ClassGlobal.ChangeControlEnable;

			SensorClass.Sensor ConfigSensor;
			int RequestCount;
			int RequestsMade;
			int TimeoutCounter;

			// Navigation and coefficient buttons are disabled for the whole read, so the user can
			// neither leave the form nor edit a value that is about to be replaced. The navigation
			// buttons are re-enabled at the end even after an exception.
			Invoke(ECDel, btnMenu, false);
			Invoke(ClassGlobal.ChangeControlEnable, btnNext, false);
			Invoke(ClassGlobal.ChangeControlEnable, btnCalibrations, false);
            Invoke(ClassGlobal.ChangeControlEnable, btnA, false);
			Invoke(ClassGlobal.ChangeControlEnable, btnB, false);
			Invoke(ClassGlobal.ChangeControlEnable, btnC, false);
			Invoke(ClassGlobal.ChangeControlEnable, btnD, false);

			// 100 polls of 100 ms each, so each wait below lasts at most about 10 s.
			TimeoutCounter = 100;
			// Keeps the values refreshed from the sensor from being written back by the
			// TextChanged handlers.
			readingconfig = true;

			try
				{
				// REQUEST VALUES FROM SENSOR

				ConfigSensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];

				// Snapshot of every request the comms layer knows of, complete or queued, taken
				// before ours are added. Example: 7 complete and 2 pending give 9; after queuing
				// 4, the wait below ends once RequestsComplete reaches 13.
				RequestCount = SensorComms.RequestsComplete + SensorComms.RequestsPending;

				// IF THIS IS A CI TYPE SENSOR, REQUEST THE BRIX COEFFICIENTS AND SOME ADDITIONAL INFO AS WELL
                switch(ConfigSensor.CustomConfigs)
                    {
                    // SP sensors: request the four Brix coefficients.
                    case Sensor.SensorConfig.SP01:      // Falling drop
                    case Sensor.SensorConfig.SP02:
                    case Sensor.SensorConfig.SP03:

                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_A, "");
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_B, "");
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_C, "");
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_D, "");

                    RequestsMade = 4;
                    break;

                    case Sensor.SensorConfig.LM1:
                    case Sensor.SensorConfig.LM2:
                    case Sensor.SensorConfig.LM4:
                    case Sensor.SensorConfig.LM5:
                    case Sensor.SensorConfig.LM6:
                    case Sensor.SensorConfig.LMDopVt:
                    case Sensor.SensorConfig.LM3:
                    case Sensor.SensorConfig.LM3_5:
                    case Sensor.SensorConfig.LM3_Mod:

                    // For the LM sensors this single Calibration_Type request with argument "0" is
                    // the only one made, although the display below reads the A, B and C arrays
                    // and CalibrationSSD.
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_Type, "0");

                    RequestsMade = 1;
                    break;

		            // LaserPT0300 can carry either kind of set, so both the four Brix coefficients
		            // and the three calibration coefficients plus SSD are requested: eight in all.
		            case Sensor.SensorConfig.LaserPT0300:
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_A, "");
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_B, "");
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_C, "");
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_D, "");

                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_Coefficient_A, "");
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_Coefficient_B, "");
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_Coefficient_C, "");
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_SSD, "");

                    RequestsMade = 8;
		
                    break;

                    case Sensor.SensorConfig.ContactProbe001:
                    // ContactProbe001 makes three requests: Calibration_Type and Coefficient_N,
                    // both with argument "0", and Brix coefficient D.
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_Type, "0");
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_D, "");
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Coefficient_N, "0");

                    RequestsMade = 3;
                    break;

                    default:
                    // Any other sensor: calibration coefficients A, B and C plus the SSD.
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_Coefficient_A, "");
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_Coefficient_B, "");
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_Coefficient_C, "");
                    SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_SSD, "");

                    RequestsMade = 4;
                    break;

                    }

                // CHECK THAT REQUEST WAS RESPONDED TO
				
                while (SensorComms.RequestsComplete < RequestCount + RequestsMade && TimeoutCounter > 0)
					{ Thread.Sleep(100); TimeoutCounter -= 1; }

                // ALSO NEED TO CHECK THAT THERE ARE VALUES TO SHOW

				RequestCount = SensorComms.RequestsComplete + SensorComms.RequestsPending;

				// Second pass: a fresh snapshot and timeout, and a count of only the repeated
				// requests. If nothing is repeated, the wait still holds until the requests
				// pending at the snapshot finish, or until about 10 s pass.
				RequestsMade = 0;
				TimeoutCounter = 100;

				// IF THIS IS A CI TYPE SENSOR, MAKE A REQUEST TO READ THE BRIX COEFFICIENTS, ADDITIONAL VALUE IF REQUIRED, AND INCLUDE THE SSD

                switch (ConfigSensor.CustomConfigs)
                    {
                    case Sensor.SensorConfig.SP01:      // Falling drop
                    case Sensor.SensorConfig.SP02:
                    case Sensor.SensorConfig.SP03:
                    // A coefficient still below -95 is treated as missing and is asked for once
                    // more; each repeat is counted for the wait below.
                    if (ConfigSensor.BrixCoeffA < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_A, ""); RequestsMade += 1; }

                    if (ConfigSensor.BrixCoeffB < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_B, ""); RequestsMade += 1; }

                    if (ConfigSensor.BrixCoeffC < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_C, ""); RequestsMade += 1; }

                    if (ConfigSensor.BrixCoeffD < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_D, ""); RequestsMade += 1; }

                    break;

                    case Sensor.SensorConfig.LM1:
                    case Sensor.SensorConfig.LM2:
                    case Sensor.SensorConfig.LM4:
                    case Sensor.SensorConfig.LM5:
                    case Sensor.SensorConfig.LM6:
                    case Sensor.SensorConfig.LMDopVt:
                    case Sensor.SensorConfig.LM3:
                    case Sensor.SensorConfig.LM3_5:
                    case Sensor.SensorConfig.LM3_Mod:
                    // For the LM sensors only element 0 of the A, B and C arrays is checked. Any
                    // one of them below -95 repeats the single Calibration_Type request.
                    if (ConfigSensor.CalibrationCoefficientAArray[0] < -95 || ConfigSensor.CalibrationCoefficientBArray[0] < -95 ||
                        ConfigSensor.CalibrationCoefficientCArray[0] < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_Type, "0"); RequestsMade += 1; }
                        break;

		            case Sensor.SensorConfig.LaserPT0300:
                    // Each of the eight LaserPT0300 values is checked on its own, so only those
                    // still below -95 are requested again.
                    if (ConfigSensor.BrixCoeffA < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_A, ""); RequestsMade += 1; }
                    if (ConfigSensor.BrixCoeffB < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_B, ""); RequestsMade += 1; }
                    if (ConfigSensor.BrixCoeffC < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_C, ""); RequestsMade += 1; }
                    if (ConfigSensor.BrixCoeffD < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_D, ""); RequestsMade += 1; }

                    if (ConfigSensor.CalibrationCoefficientA < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_Coefficient_A, ""); RequestsMade += 1; }
                    if (ConfigSensor.CalibrationCoefficientB < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_Coefficient_B, ""); RequestsMade += 1; }
                    if (ConfigSensor.CalibrationCoefficientC < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_Coefficient_C, ""); RequestsMade += 1; }
                    if (ConfigSensor.CalibrationSSD < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_SSD, ""); RequestsMade += 1; }
                    break;

                    case Sensor.SensorConfig.ContactProbe001:
                    if (ConfigSensor.CalibrationCoefficientAArray[0] < -95 || ConfigSensor.CalibrationCoefficientBArray[0] < -95 ||
                        ConfigSensor.CalibrationCoefficientCArray[0] < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_Type, "0"); RequestsMade += 1; }

                    if (ConfigSensor.BrixCoeffD < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Brix_Coeff_D, ""); RequestsMade += 1; }

                    // Coefficient_N is repeated when CalibrationType is still -1, not on a
                    // coefficient threshold.
                    if (ConfigSensor.CalibrationType == -1)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Coefficient_N, "0"); RequestsMade += 1; }
                    break;

                    default:
                    if (ConfigSensor.CalibrationCoefficientA < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_Coefficient_A, ""); RequestsMade += 1; }
                    if (ConfigSensor.CalibrationCoefficientB < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_Coefficient_B, ""); RequestsMade += 1; }
                    if (ConfigSensor.CalibrationCoefficientC < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_Coefficient_C, ""); RequestsMade += 1; }
                    if (ConfigSensor.CalibrationSSD < -95)
                        { SensorComms.AddRequest(ConfigSensor, HydroLink.MessageType.RequestParameter, Sensor.Parameter.Calibration_SSD, ""); RequestsMade += 1; }
                    break;
                    }

                // CHECK THAT REQUEST WAS RESPONDED TO

				while (SensorComms.RequestsComplete < RequestCount + RequestsMade && TimeoutCounter > 0)
					{ Thread.Sleep(100); TimeoutCounter -= 1; }

                // DISPLAY A RECORDED VALUE OR SUITABLE PLACEHOLDER

                switch(ConfigSensor.CustomConfigs)
                    {
                    case Sensor.SensorConfig.SP01:      // Falling drop
                    case Sensor.SensorConfig.SP02:
                    case Sensor.SensorConfig.SP03:

                    // SP sensors show the Brix coefficients and stay editable. The mode button and
                    // label are hidden, since there is only one set to show.
                    a = ConfigSensor.BrixCoeffA;
                    b = ConfigSensor.BrixCoeffB;
                    c = ConfigSensor.BrixCoeffC;
                    d = ConfigSensor.BrixCoeffD;

                    // Enabled for engineers before the text is set at the end of the try block, so
                    // for them the TextChanged handlers parse the new values into a to d, while
                    // readingconfig stops them from writing.
                    Invoke(ClassGlobal.ChangeControlEnable, btnA, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                    Invoke(ClassGlobal.ChangeControlEnable, btnB, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                    Invoke(ClassGlobal.ChangeControlEnable, btnC, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                    Invoke(ClassGlobal.ChangeControlEnable, btnD, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

                    Invoke(ClassGlobal.ChangeControlVisible, btnModeSel, false);
                    Invoke(ClassGlobal.ChangeControlVisible, lblMode, false);

                    break;

                    case Sensor.SensorConfig.LM1:
                    case Sensor.SensorConfig.LM2:
                    case Sensor.SensorConfig.LM4:
                    case Sensor.SensorConfig.LM5:
                    case Sensor.SensorConfig.LM6:
                    case Sensor.SensorConfig.LMDopVt:
                    case Sensor.SensorConfig.LM3_Mod:
                    case Sensor.SensorConfig.LM3_5:
                    case Sensor.SensorConfig.ContactProbe001:

                    // DETERMINE DEFAULT DISPLAY MODE

                    if (Math.Abs(ConfigSensor.CalibrationCoefficientAArray[0]) > 0 ||
                        Math.Abs(ConfigSensor.CalibrationCoefficientBArray[0]) > 0 ||
                        Math.Abs(ConfigSensor.CalibrationCoefficientCArray[0]) > 0 ||
                        Math.Abs(ConfigSensor.CalibrationCoefficientAArray[2]) > 0 ||
                        Math.Abs(ConfigSensor.CalibrationCoefficientBArray[2]) > 0 ||
                        Math.Abs(ConfigSensor.CalibrationCoefficientCArray[2]) > 0 ||
                        Math.Abs(ConfigSensor.CalibrationCoefficientAArray[3]) > 0 ||
                        Math.Abs(ConfigSensor.CalibrationCoefficientBArray[3]) > 0 ||
                        Math.Abs(ConfigSensor.CalibrationCoefficientCArray[3]) > 0)
                        {
                        // A nonzero value anywhere in sets 0, 2 or 3 means the stepped sets are in
                        // use, so set 0 is shown first, with CalibrationSSD as d. Example: A[2] =
                        // 1.25 with everything else zero still picks set 0, which then shows
                        // 0.0000 for a.
                        a = ConfigSensor.CalibrationCoefficientAArray[0];
                        b = ConfigSensor.CalibrationCoefficientBArray[0];
                        c = ConfigSensor.CalibrationCoefficientCArray[0];
                        d = ConfigSensor.CalibrationSSD;

                        // The LM sensors in this branch show the mode button, with lblMode set to
                        // the set-A name, so the engineer can step through the sets.
                        if (ConfigSensor.CustomConfigs != Sensor.SensorConfig.ContactProbe001)
                            {
                            Invoke(ClassGlobal.ChangeControlVisible, btnModeSel, true);
                            Invoke(ClassGlobal.ChangeControlVisible, lblMode, true);

                            Invoke(ClassGlobal.ChangeTextBox, lblMode, ConfigRM.GetString("CBAnalogueAText", ClassGlobal.Culture));
                            }
                        else
                            {
                            // A ContactProbe001 reporting calibration type 3 gets no mode
                            // controls, and d shows BrixCoeffD instead of the SSD.
                            if (ConfigSensor.CalibrationType == 3)
                                {
                                Invoke(ClassGlobal.ChangeControlVisible, btnModeSel, false);
                                Invoke(ClassGlobal.ChangeControlVisible, lblMode, false);

                                d = ConfigSensor.BrixCoeffD;
                                }
                            else
                                {
                                Invoke(ClassGlobal.ChangeControlVisible, btnModeSel, true);
                                Invoke(ClassGlobal.ChangeControlVisible, lblMode, true);

                                Invoke(ClassGlobal.ChangeTextBox, lblMode, ConfigRM.GetString("CBAnalogueAText", ClassGlobal.Culture));
                                }
                            }
                        }
                    else
                        {
                        // Sets 0, 2 and 3 are all zero, so set 5 is shown instead and the mode
                        // controls are hidden.
                        a = ConfigSensor.CalibrationCoefficientAArray[5];
                        b = ConfigSensor.CalibrationCoefficientBArray[5];
                        c = ConfigSensor.CalibrationCoefficientCArray[5];
                        d = ConfigSensor.CalibrationSSD;

                        Invoke(ClassGlobal.ChangeControlVisible, btnModeSel, false);
                        Invoke(ClassGlobal.ChangeControlVisible, lblMode, false);
                        }

                    // Values are read-only for these sensors. Because each TextChanged handler
                    // begins with an Enabled check, disabling the buttons also keeps
                    // btnModeSel_Click's later text changes from being parsed or written.
                    Invoke(ClassGlobal.ChangeControlEnable, btnA, false);
                    Invoke(ClassGlobal.ChangeControlEnable, btnB, false);
                    Invoke(ClassGlobal.ChangeControlEnable, btnC, false);
                    Invoke(ClassGlobal.ChangeControlEnable, btnD, false);

                    // Reset in both branches above, including when set 5 is on screen.
                    DisplayMode = 0;
                    break;

                    // LM3 has its own display rule: only set 0 is tested, with set 5 as the
                    // fallback. The values are read-only, the mode controls are hidden, and
                    // DisplayMode is left unchanged.
                    case Sensor.SensorConfig.LM3:

                    if (Math.Abs(ConfigSensor.CalibrationCoefficientAArray[0]) > 0 ||
                        Math.Abs(ConfigSensor.CalibrationCoefficientBArray[0]) > 0 ||
                        Math.Abs(ConfigSensor.CalibrationCoefficientCArray[0]) > 0)
                        {
                        a = ConfigSensor.CalibrationCoefficientAArray[0];
                        b = ConfigSensor.CalibrationCoefficientBArray[0];
                        c = ConfigSensor.CalibrationCoefficientCArray[0];
                        d = ConfigSensor.CalibrationSSD;
                        }
                    else
                        {
                        a = ConfigSensor.CalibrationCoefficientAArray[5];
                        b = ConfigSensor.CalibrationCoefficientBArray[5];
                        c = ConfigSensor.CalibrationCoefficientCArray[5];
                        d = ConfigSensor.CalibrationSSD;
                        }

                    Invoke(ClassGlobal.ChangeControlEnable, btnA, false);
                    Invoke(ClassGlobal.ChangeControlEnable, btnB, false);
                    Invoke(ClassGlobal.ChangeControlEnable, btnC, false);
                    Invoke(ClassGlobal.ChangeControlEnable, btnD, false);

                    Invoke(ClassGlobal.ChangeControlVisible, btnModeSel, false);
                    Invoke(ClassGlobal.ChangeControlVisible, lblMode, false);
                    break;

		            // LaserPT0300 prefers the calibration set if any of its four values is
		            // nonzero, negative ones included, and otherwise falls back to the Brix set if
		            // that has a nonzero value. Example: calibration A to SSD all 0 with
		            // BrixCoeffB = 0.8 shows the Brix set; all eight at 0 shows the calibration
		            // set as 0.0000.
		            case Sensor.SensorConfig.LaserPT0300:

                    // DETERMINE WHICH COEFFICIENTS TO GIVE DEFAULT DISPLAY MODE

                    if (Math.Abs(ConfigSensor.CalibrationCoefficientA) > 0 || Math.Abs(ConfigSensor.CalibrationCoefficientB) > 0 || Math.Abs(ConfigSensor.CalibrationCoefficientC) > 0 ||
                        Math.Abs(ConfigSensor.CalibrationSSD) > 0)
                        {
                        laserBrixShown = false;
                        a = ConfigSensor.CalibrationCoefficientA;
                        b = ConfigSensor.CalibrationCoefficientB;
                        c = ConfigSensor.CalibrationCoefficientC;
                        d = ConfigSensor.CalibrationSSD;
                        }
                    else if (Math.Abs(ConfigSensor.BrixCoeffA) > 0 || Math.Abs(ConfigSensor.BrixCoeffB) > 0 ||
                        Math.Abs(ConfigSensor.BrixCoeffC) > 0 || Math.Abs(ConfigSensor.BrixCoeffD) > 0)
                        {
                        laserBrixShown = true;
                        a = ConfigSensor.BrixCoeffA;
                        b = ConfigSensor.BrixCoeffB;
                        c = ConfigSensor.BrixCoeffC;
                        d = ConfigSensor.BrixCoeffD;
                        }
                    else
                        {
                        laserBrixShown = false;
                        a = ConfigSensor.CalibrationCoefficientA;
                        b = ConfigSensor.CalibrationCoefficientB;
                        c = ConfigSensor.CalibrationCoefficientC;
                        d = ConfigSensor.CalibrationSSD;
                        }
						
                    // Editable for engineers. When a value changes, its TextChanged handler writes
                    // the set shown here, Brix or calibration.
                    Invoke(ClassGlobal.ChangeControlEnable, btnA, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                    Invoke(ClassGlobal.ChangeControlEnable, btnB, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                    Invoke(ClassGlobal.ChangeControlEnable, btnC, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                    Invoke(ClassGlobal.ChangeControlEnable, btnD, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

                    Invoke(ClassGlobal.ChangeControlVisible, btnModeSel, false);
                    Invoke(ClassGlobal.ChangeControlVisible, lblMode, false);
                    break;

                    default:
                    // Other sensors show calibration A, B, C and the SSD, all editable by
                    // engineers, with no mode controls.
                    a = ConfigSensor.CalibrationCoefficientA;
                    b = ConfigSensor.CalibrationCoefficientB;
                    c = ConfigSensor.CalibrationCoefficientC;
                    d = ConfigSensor.CalibrationSSD;

                    Invoke(ClassGlobal.ChangeControlEnable, btnA, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                    Invoke(ClassGlobal.ChangeControlEnable, btnB, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                    Invoke(ClassGlobal.ChangeControlEnable, btnC, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                    Invoke(ClassGlobal.ChangeControlEnable, btnD, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

                    Invoke(ClassGlobal.ChangeControlVisible, btnModeSel, false);
                    Invoke(ClassGlobal.ChangeControlVisible, lblMode, false);
                    break;
                    }

                // DISPLAY

				if (a > -90) { Invoke(ClassGlobal.ChangeTextBox, btnA, a.ToString("F4", ClassGlobal.Culture)); } else { Invoke(ClassGlobal.ChangeTextBox, btnA, "---"); }
				// Values of -90 or lower are shown as "---" instead of a number: -99 shows "---",
				// -12.5 shows "-12.5000". "---" cannot be parsed, so the TextChanged handler's
				// catch leaves the field with the value assigned above.
				if (b > -90) { Invoke(ClassGlobal.ChangeTextBox, btnB, b.ToString("F4", ClassGlobal.Culture)); } else { Invoke(ClassGlobal.ChangeTextBox, btnB, "---"); }
				if (c > -90) { Invoke(ClassGlobal.ChangeTextBox, btnC, c.ToString("F4", ClassGlobal.Culture)); } else { Invoke(ClassGlobal.ChangeTextBox, btnC, "---"); }
				if (d > -90) { Invoke(ClassGlobal.ChangeTextBox, btnD, d.ToString("F4", ClassGlobal.Culture)); } else { Invoke(ClassGlobal.ChangeTextBox, btnD, "---"); }
				}

			catch
				{}

			// Reached after success and after a swallowed exception alike, so navigation is
			// unlocked either way. The coefficient buttons keep whatever state the try block last
			// gave them.
			Invoke(ClassGlobal.ChangeControlEnable, btnMenu, true);
			Invoke(ClassGlobal.ChangeControlEnable, btnNext, true);
			Invoke(ClassGlobal.ChangeControlEnable, btnCalibrations, true);
			// Cleared last, after every Invoke that changed the coefficient texts has returned, so
			// none of those changes led to a write.
			readingconfig = false;
			}
		
		// THREAD TO WRITE SENSOR CONFIGURATION VALUES ----------------------------------

		void WriteSensorConfig(ClassGlobal._SensorWriteData data)
			{
			// Only sensor slots 0 to 15 are written; any other ConfigSensor index does nothing.
			if (ClassGlobal.ConfigSensor > -1 && ClassGlobal.ConfigSensor < 16)
				{
				Sensor CSensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];

				// Runs on the thread started by a TextChanged handler and reads the
				// SensorWriteData that handler filled, passing the sender control along with the
				// name, type and value.
				SensorComms.WriteSensorParameter(CSensor, data.ParamName, data.ParamType, data.ParamValue, data.senderControl);
				}
			}
		
		// DISPOSE ----------------------------------------------------------------------
		
		protected override void Dispose(bool disposing)
			{
			// Designer components are released only on an explicit Dispose; the base form then
			// releases the rest.
			if (disposing)
				{
				if (!(components == null)) {components.Dispose();}
				}
			
			base.Dispose(disposing);
			}
		
		// FORM INITIALIZER -------------------------------------------------------------
		
		void InitializeComponent()
			{
			this.btnNext = new CustomControls.FancyButton();
			this.btnMenu = new CustomControls.FancyButton();
			this.lblD = new System.Windows.Forms.Label();
			this.lblB = new System.Windows.Forms.Label();
			this.lblC = new System.Windows.Forms.Label();
			this.lblA = new System.Windows.Forms.Label();
			this.btnCalibrations = new CustomControls.FancyButton();
			this.btnA = new CustomControls.FancyButton();
			this.btnB = new CustomControls.FancyButton();
			this.btnC = new CustomControls.FancyButton();
			this.btnD = new CustomControls.FancyButton();
			this.btnModeSel = new CustomControls.FancyButton();
			this.lblMode = new System.Windows.Forms.Label();
			this.tbTitle = new ucTitleBar();
			this.SuspendLayout();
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
			// lblD
			// 
			this.lblD.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.lblD.Location = new System.Drawing.Point(163, 156);
			this.lblD.Name = "lblD";
			this.lblD.Size = new System.Drawing.Size(58, 22);
			this.lblD.Text = "lblD";
			this.lblD.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblB
			// 
			this.lblB.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.lblB.Location = new System.Drawing.Point(163, 101);
			this.lblB.Name = "lblB";
			this.lblB.Size = new System.Drawing.Size(58, 22);
			this.lblB.Text = "lblB";
			this.lblB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblC
			// 
			this.lblC.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.lblC.Location = new System.Drawing.Point(8, 156);
			this.lblC.Name = "lblC";
			this.lblC.Size = new System.Drawing.Size(58, 22);
			this.lblC.Text = "lblC";
			this.lblC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblA
			// 
			this.lblA.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.lblA.Location = new System.Drawing.Point(8, 101);
			this.lblA.Name = "lblA";
			this.lblA.Size = new System.Drawing.Size(58, 22);
			this.lblA.Text = "lblA";
			this.lblA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnCalibrations
			// 
			this.btnCalibrations.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.btnCalibrations.BaseColor = System.Drawing.Color.PaleGoldenrod;
			this.btnCalibrations.BorderColor = System.Drawing.Color.Black;
			this.btnCalibrations.CornerSize = new System.Drawing.Size(30, 30);
			this.btnCalibrations.HoldDownRepeatAction = false;
			this.btnCalibrations.Location = new System.Drawing.Point(327, 6);
			this.btnCalibrations.MainColour = System.Drawing.Color.LightSkyBlue;
			this.btnCalibrations.Name = "btnCalibrations";
			this.btnCalibrations.PressedColour = System.Drawing.Color.LightSlateGray;
			this.btnCalibrations.RepeatActionSpeed = 0;
			this.btnCalibrations.Size = new System.Drawing.Size(146, 83);
			this.btnCalibrations.TabIndex = 76;
			this.btnCalibrations.Click += new System.EventHandler(this.btnCalibration_Click);
			// 
			// btnA
			// 
			this.btnA.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.btnA.Location = new System.Drawing.Point(72, 95);
			this.btnA.Name = "btnA";
			this.btnA.Size = new System.Drawing.Size(91, 28);
			this.btnA.TabIndex = 86;
			this.btnA.Click += new System.EventHandler(this.CoeffButton_Click);
			// 
			// btnB
			// 
			this.btnB.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.btnB.Location = new System.Drawing.Point(227, 95);
			this.btnB.Name = "btnB";
			this.btnB.Size = new System.Drawing.Size(91, 28);
			this.btnB.TabIndex = 87;
			this.btnB.Click += new System.EventHandler(this.CoeffButton_Click);
			// 
			// btnC
			// 
			this.btnC.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.btnC.Location = new System.Drawing.Point(72, 150);
			this.btnC.Name = "btnC";
			this.btnC.Size = new System.Drawing.Size(91, 28);
			this.btnC.TabIndex = 88;
			this.btnC.Click += new System.EventHandler(this.CoeffButton_Click);
			// 
			// btnD
			// 
			this.btnD.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.btnD.Location = new System.Drawing.Point(227, 150);
			this.btnD.Name = "btnD";
			this.btnD.Size = new System.Drawing.Size(91, 28);
			this.btnD.TabIndex = 89;
			this.btnD.Click += new System.EventHandler(this.CoeffButton_Click);
			// 
			// btnModeSel
			// 
			this.btnModeSel.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.btnModeSel.BaseColor = System.Drawing.Color.PaleGoldenrod;
			this.btnModeSel.BorderColor = System.Drawing.Color.Black;
			this.btnModeSel.CornerSize = new System.Drawing.Size(30, 30);
			this.btnModeSel.HoldDownRepeatAction = false;
			this.btnModeSel.Location = new System.Drawing.Point(8, 184);
			this.btnModeSel.MainColour = System.Drawing.Color.LightSkyBlue;
			this.btnModeSel.Name = "btnModeSel";
			this.btnModeSel.PressedColour = System.Drawing.Color.LightSlateGray;
			this.btnModeSel.RepeatActionSpeed = 0;
			this.btnModeSel.Size = new System.Drawing.Size(146, 83);
			this.btnModeSel.TabIndex = 94;
			this.btnModeSel.Click += new System.EventHandler(this.btnModeSel_Click);
			// 
			// lblMode
			// 
			this.lblMode.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.lblMode.Location = new System.Drawing.Point(8, 57);
			this.lblMode.Name = "lblMode";
			this.lblMode.Size = new System.Drawing.Size(155, 22);
			this.lblMode.Text = "lblMode";
			// 
			// tbTitle
			// 
			this.tbTitle.Location = new System.Drawing.Point(8, 6);
			this.tbTitle.Name = "tbTitle";
			this.tbTitle.Size = new System.Drawing.Size(310, 38);
			this.tbTitle.TabIndex = 81;
			// 
			// Sensor3bForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(480, 272);
			this.ControlBox = false;
			this.Controls.Add(this.lblMode);
			this.Controls.Add(this.btnModeSel);
			this.Controls.Add(this.btnD);
			this.Controls.Add(this.btnC);
			this.Controls.Add(this.btnB);
			this.Controls.Add(this.btnA);
			this.Controls.Add(this.tbTitle);
			this.Controls.Add(this.btnCalibrations);
			this.Controls.Add(this.lblD);
			this.Controls.Add(this.lblB);
			this.Controls.Add(this.lblC);
			this.Controls.Add(this.lblA);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnMenu);
			this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "Sensor3bForm";
			this.Text = "Sensor3bForm";
			this.ResumeLayout(false);

			}

		// SCREEN NAVIGATION BUTTONS ----------------------------------------------------
		#region Buttons
		private void btnNext_Click(object sender, EventArgs e)
			{
			// Moves on to the Sensor6 screen. This form is hidden, not closed, so its fields and
			// control state remain for the next visit.
			Hide();
            ClassGlobal.Sensor6.Show();
			}
		
		private void btnMenu_Click(object sender, EventArgs e)
			{
			// Returns to the sensor menu by swapping visibility between the two forms.
			Visible = false;
            ClassGlobal.SensorMenu.Visible = true;
			}

		private void btnCalibration_Click(object sender, EventArgs e)
			{
			// The calibrations screen loads its current calibrations and starts its check timer
			// before it is shown.
			ClassGlobal.Calibrations.LoadCurrentCalibrations();
			ClassGlobal.Calibrations.StartCheckTimer();
			Hide();
			ClassGlobal.Calibrations.Show();
			}
		#endregion

		#region Numeric Value Entry For Coefficients
		private void CoeffButton_Click(object sender, EventArgs e)
			{
			// The keypad allows a decimal point and a sign, since coefficients are shown as signed
			// values with four decimals.
			ClassGlobal.Keypad.DecimalVisible = true;
			ClassGlobal.Keypad.PlusMinusVisible = true;

			// The clicked coefficient button becomes the keypad's target. A change to that
			// button's Text is what the handlers below parse and, for an enabled button outside a
			// read, write to the sensor.
			ClassGlobal.Keypad.Target = (CustomControls.FancyButton)sender;
			ClassGlobal.Keypad.Show(this);
			}
		#endregion

        private void LoseFocus(object sender, EventArgs e)
        {

            // Moves input focus onto the menu button.
            btnMenu.Focus();

        }

        // EVENT THAT TRIGGERS WHEN SELECTING CHOICES
        #region Selection Complete

        private void btnA_TextChanged(object sender, EventArgs e)
            {
            // A disabled button never writes, which covers the read-only LM displays and any other
            // time the button is disabled.
            if (btnA.Enabled)
                {
                try
                    {
                    // Parsed with ClassGlobal.Culture, the same culture used to display it. "---"
                    // or any other non-numeric text throws, the empty catch swallows it, a keeps
                    // its old value, and nothing is written.
                    a = Convert.ToDouble(btnA.Text, ClassGlobal.Culture);

                    // IF USER CHANGED THE VALUE, AND NOT UPDATING FROM CONFIGURATION READ

                    if (!readingconfig)
                        {
                        // The parameter name is the title bar text, a space, then the A label's
                        // text.
                        SensorWriteData.ParamName = tbTitle.Text + " " + lblA.Text;

                        // SP sensors write Brix A. LaserPT0300 writes Brix A only if the sensor's
                        // Brix set is shown, and calibration A otherwise. Every other sensor writes
                        // calibration A.
                        switch(ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                            {
                            case Sensor.SensorConfig.SP01:      // Falling drop
                            case Sensor.SensorConfig.SP02:
                            case Sensor.SensorConfig.SP03:

                            SensorWriteData.ParamType = Sensor.Parameter.Brix_Coeff_A;
                            break;

                            case Sensor.SensorConfig.LaserPT0300:
                            if (laserBrixShown)
                                { SensorWriteData.ParamType = Sensor.Parameter.Brix_Coeff_A; }
                            else
                                { SensorWriteData.ParamType = Sensor.Parameter.Calibration_Coefficient_A; }
                            break;

                            default:
                            SensorWriteData.ParamType = Sensor.Parameter.Calibration_Coefficient_A;
                            break;
                            }
						
						// The value sent is the parsed double converted back to text.
						SensorWriteData.ParamValue = a.ToString();
                        SensorWriteData.senderControl = btnA;

                        // Each edit starts its own thread, so the UI does not wait on the sensor;
                        // that thread reads SensorWriteData as it was just filled.
                        ClassGlobal._SensorWriteData data = SensorWriteData;
                        var WrtThread = new Thread(delegate() { WriteSensorConfig(data); });
						WrtThread.Start();
						}
                    }
				catch
					{}
				}
			}

        private void btnB_TextChanged(object sender, EventArgs e)
            {
            // Same flow as btnA_TextChanged, applied to b, with Brix B or calibration B as the
            // target.
            if (btnB.Enabled)
                {
                try
                    {
                    b = Convert.ToDouble(btnB.Text, ClassGlobal.Culture);

                    // IF USER CHANGED THE VALUE, AND NOT UPDATING FROM CONFIGURATION READ

                    if (!readingconfig)
                        {
						SensorWriteData.ParamName = tbTitle.Text + " " + lblB.Text;

						switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
							{
							case Sensor.SensorConfig.SP01:      // Falling drop
							case Sensor.SensorConfig.SP02:
							case Sensor.SensorConfig.SP03:

							SensorWriteData.ParamType = Sensor.Parameter.Brix_Coeff_B;
							break;

							case Sensor.SensorConfig.LaserPT0300:
							if (laserBrixShown)
								{ SensorWriteData.ParamType = Sensor.Parameter.Brix_Coeff_B; }
							else
								{ SensorWriteData.ParamType = Sensor.Parameter.Calibration_Coefficient_B; }
							break;

							default:
							SensorWriteData.ParamType = Sensor.Parameter.Calibration_Coefficient_B;
							break;
							}

						SensorWriteData.ParamValue = b.ToString();
                        SensorWriteData.senderControl = btnB;

                        ClassGlobal._SensorWriteData data = SensorWriteData;
                        var WrtThread = new Thread(delegate() { WriteSensorConfig(data); });
						WrtThread.Start();
						}
                    }
				catch
					{}
				}
			}

        private void btnC_TextChanged(object sender, EventArgs e)
            {
            // Same flow as btnA_TextChanged, applied to c, with Brix C or calibration C as the
            // target.
            if (btnC.Enabled)
                {
                try
                    {
                    c = Convert.ToDouble(btnC.Text, ClassGlobal.Culture);

                    // IF USER CHANGED THE VALUE, AND NOT UPDATING FROM CONFIGURATION READ

                    if (!readingconfig)
                        {
                        SensorWriteData.ParamName = tbTitle.Text + " " + lblC.Text;

						switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
							{
							case Sensor.SensorConfig.SP01:      // Falling drop
							case Sensor.SensorConfig.SP02:
							case Sensor.SensorConfig.SP03:

							SensorWriteData.ParamType = Sensor.Parameter.Brix_Coeff_C;
							break;

							case Sensor.SensorConfig.LaserPT0300:
							if (laserBrixShown)
								{ SensorWriteData.ParamType = Sensor.Parameter.Brix_Coeff_C; }
							else
								{ SensorWriteData.ParamType = Sensor.Parameter.Calibration_Coefficient_C; }
							break;

							default:
							SensorWriteData.ParamType = Sensor.Parameter.Calibration_Coefficient_C;
							break;
							}

						SensorWriteData.ParamValue = c.ToString();
                        SensorWriteData.senderControl = btnC;

                        ClassGlobal._SensorWriteData data = SensorWriteData;
                        var WrtThread = new Thread(delegate() { WriteSensorConfig(data); });
						WrtThread.Start();
						}
                    }
				catch
					{}
				}
			}

        private void btnD_TextChanged(object sender, EventArgs e)
            {
            // Same flow applied to d, except that the non-Brix target is Calibration_SSD rather
            // than a fourth coefficient, matching where d is displayed from.
            if (btnD.Enabled)
                {
                try
                    {
                    d = Convert.ToDouble(btnD.Text, ClassGlobal.Culture);

                    // IF USER CHANGED THE VALUE, AND NOT UPDATING FROM CONFIGURATION READ
                    if (!readingconfig)
                        {
                        SensorWriteData.ParamName = tbTitle.Text + " " + lblD.Text;
						
						switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
							{
							case Sensor.SensorConfig.SP01:      // Falling drop
							case Sensor.SensorConfig.SP02:
							case Sensor.SensorConfig.SP03:

							SensorWriteData.ParamType = Sensor.Parameter.Brix_Coeff_D;
							break;

							case Sensor.SensorConfig.LaserPT0300:
							if (laserBrixShown)
								{ SensorWriteData.ParamType = Sensor.Parameter.Brix_Coeff_D; }
							else
								{ SensorWriteData.ParamType = Sensor.Parameter.Calibration_SSD; }
							break;

							default:
							SensorWriteData.ParamType = Sensor.Parameter.Calibration_SSD;
							break;
							}

						SensorWriteData.ParamValue = d.ToString();
                        SensorWriteData.senderControl = btnD;

						ClassGlobal._SensorWriteData data = SensorWriteData;
						var WrtThread = new Thread(delegate() { WriteSensorConfig(data); });
						WrtThread.Start();
						}
                    }
				catch
					{}
				}
			}

        #endregion

        /// <summary>
        /// Steps the read-only display through the stored sets: 0, 2, 3, then 5 only when set 5 has
        /// a nonzero A, B or C, then back to 0. Example: with set 5 all zero, presses give 2, 3, 0;
        /// with CalibrationCoefficientBArray[5] = 0.4, they give 2, 3, 5, 0.
        /// </summary>
        private void btnModeSel_Click(object sender, EventArgs e)
            {
            ResourceManager ConfigRM = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            SensorClass.Sensor CSensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];

            // STEP THROUGH DIFFERENT CALIBRATION DISPLAY MODES

            switch (DisplayMode)
                {
                // This method never sets 1 or 4; if DisplayMode holds either, the next step is the
                // same as from 0 or 5.
                case 0:
                case 1:
                DisplayMode = 2; lblMode.Text = ConfigRM.GetString("CBAnalogueBText", ClassGlobal.Culture);      // Go to step displaying calibration type B
                break;

                case 2:
                DisplayMode = 3; lblMode.Text = ConfigRM.GetString("CBAnalogueCText", ClassGlobal.Culture);      // Go to step displaying calibration type C
                break;

                case 3:
                DisplayMode = 0;
                if (Math.Abs(CSensor.CalibrationCoefficientAArray[5]) > 0) { DisplayMode = 5; }
                if (Math.Abs(CSensor.CalibrationCoefficientBArray[5]) > 0) { DisplayMode = 5; }
                if (Math.Abs(CSensor.CalibrationCoefficientCArray[5]) > 0) { DisplayMode = 5; }

                if (DisplayMode == 5)
                        { lblMode.Text = ConfigRM.GetString("CBAnalogueDText", ClassGlobal.Culture); }   // Go to step displaying user calibration
                    else
                        { lblMode.Text = ConfigRM.GetString("CBAnalogueAText", ClassGlobal.Culture); }
                break;

                case 4:
                case 5:
                DisplayMode = 0; lblMode.Text = ConfigRM.GetString("CBAnalogueAText", ClassGlobal.Culture);      // Go to step displaying calibration type A
                break;
                }

            // a to c come from the chosen set; d is always CalibrationSSD, whichever set is shown.
            a = CSensor.CalibrationCoefficientAArray[DisplayMode];
            b = CSensor.CalibrationCoefficientBArray[DisplayMode];
            c = CSensor.CalibrationCoefficientCArray[DisplayMode];
            d = CSensor.CalibrationSSD;

            // Same -90 cutoff as ReadSensorConfig. The read branch that made the mode button
            // visible also disabled these buttons, so the TextChanged handlers ignore these
            // changes and nothing is written.
            btnA.Text = (a > -90) ? a.ToString("F4") : "---";
            btnB.Text = (b > -90) ? b.ToString("F4") : "---";
            btnC.Text = (c > -90) ? c.ToString("F4") : "---";
            btnD.Text = (d > -90) ? d.ToString("F4") : "---";
            }

        }
    }
