/*
 * Shows one sensor's summary over three pages and keeps the live values current from a background
 * polling loop. Show(int) picks the sensor through ClassGlobal.ActiveSensors, fixes the
 * measurement mode letter, lays out page 1 and starts the one-shot tmrShow. That tick reads the
 * sensor's calibration, fills the calibration list and then starts UpdatePage on its own thread.
 * UpdatePage queues reading requests through SensorComms for whichever page CurrentPage names,
 * waits on the completed-request count, and writes the results into the value buttons through
 * Invoke. Choosing a calibration fills the shared ClassCalibrations.CurrentSensorCalibration and
 * ClassGlobal.ConfigSensor before a write thread starts, and OK stops polling, hides the form and
 * re-enables the overview.
 */
using System;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using CustomControls;
using HydroLinkProtocol;
using SensorClass;
using HydroView_IV.Classes;

namespace HydroView_IV
{
    // ReSharper disable once InconsistentNaming
    public partial class SensorSummaryForm : Form
    {
        #region Variables

        /// <summary>
        /// Index into ClassGlobal.ActiveSensors and ClassGlobal.ActiveVariableMode for the panel
        /// this form was opened from, set by Show(int); every later sensor lookup in the form goes
        /// through ActiveSensors[WhichPanel].
        /// </summary>
        private int WhichPanel;
        /// <summary>
        /// Background thread running UpdatePage; it is created in tmrShow_Tick and only ended by
        /// Abort in btnOK_Click, because UpdatePage loops forever.
        /// </summary>
        private Thread UpdatePageThread;
        /// <summary>
        /// Page being shown, kept in the range 1 to 3 by CustomiseControls; UpdatePage reads it on
        /// its own thread to choose which readings to request and which value buttons to fill.
        /// </summary>
        private int CurrentPage;
        /// <summary>
        /// Mode letter passed with every page 2 reading request and shown in the page 2 titles;
        /// '\0' marks a sensor configuration that has no selectable mode.
        /// </summary>
        private char MeasMode;

        #endregion

        #region Constructors

        public SensorSummaryForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Override the display procedure

        /// <summary>
        /// Hides the base Show so the caller passes the panel index. With no sensor on that panel,
        /// only a message is shown and the form stays hidden.
        /// </summary>
        public void Show(int Index)
        {
            ResourceManager ResCMB = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            // A negative entry in ActiveSensors means the panel has no sensor, so everything below
            // relies on this check to keep SensorList indexing in range.
            if (ClassGlobal.ActiveSensors[Index]  > -1)
            {
                this.WhichPanel = Index;
                // The overview window stays disabled while this form is up; btnOK_Click is the
                // only place here that enables it again.
                ClassGlobal.Overview.Enabled = false;

                // Make the passed array index global
                ClassGlobal.ConfigSensor = ClassGlobal.ActiveSensors[this.WhichPanel];

                // Only the configurations listed here take a mode letter from the panel's display
                // mode; any other configuration gets '\0', which later drops the "(x)" suffix from
                // the page 2 titles and leaves btnModeToggle disabled.
                switch ((Sensor.SensorConfig)ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                {
                    case Sensor.SensorConfig.GB4XNB:
                    case Sensor.SensorConfig.GBPTB:
                    case Sensor.SensorConfig.GBMPT:
                    case Sensor.SensorConfig.GBDLL:
                    case Sensor.SensorConfig.GBX001:
                    case Sensor.SensorConfig.GB4XNA:
                    case Sensor.SensorConfig.GBRTB:
                    case Sensor.SensorConfig.GBMPD:
                    case Sensor.SensorConfig.EXPEDP:
                        // Maps the panel's display mode to its letter, for example
                        // DisplayMode.ModeV becomes 'V'; any mode not listed falls back to 'F'.
                        switch (ClassGlobal.ActiveVariableMode[this.WhichPanel])
                        {
                            case ClassGlobal.DisplayMode.ModeF:
                                this.MeasMode = 'F';
                                break;
                            case ClassGlobal.DisplayMode.ModeA:
                                this.MeasMode = 'A';
                                break;
                            case ClassGlobal.DisplayMode.ModeI:
                                this.MeasMode = 'I';
                                break;
                            case ClassGlobal.DisplayMode.ModeV:
                                this.MeasMode = 'V';
                                break;
                            case ClassGlobal.DisplayMode.ModeE:
                                this.MeasMode = 'E';
                                break;
                            default:
                                this.MeasMode = 'F';
                                break;
                        }
                        break;
                    // Configurations outside the list above, GBLOG among them, have no mode
                    // letter.
                    default:
                        this.MeasMode = '\x0';
                        break;
                }

                // SetupControls must run before CustomiseControls, because it styles the shared
                // buttons and sets the title bar's page count that CustomiseControls then pages
                // through.
                SetupControls();

                CustomiseControls(1);
                // The calibration list is still empty at this point, so the selection is cleared
                // and the box disabled until tmrShow_Tick has read the sensor's calibration and
                // refilled it.
                this.sbCurrentCalibration.SelectedIndex = -1;
                this.sbCurrentCalibration.Enabled = false;

                // The sensor reads are deferred to the timer tick so the form can be shown first;
                // Next and OK stay disabled until that tick finishes, which keeps the page from
                // changing or the form from closing before the polling thread exists.
                tmrShow.Enabled = true;
                btnNext.Enabled = false;
                btnOK.Enabled = false;

                base.Show();
            }
            else
            {
                ClassGlobal.CustomMessageBox.Show(ClassGlobal.Overview, ResCMB.GetString("NoSensorSelectedText", ClassGlobal.Culture), MessageBoxButtons.OK);
            }
        }

        #endregion

        #region Tick Events

        /// <summary>
        /// One-shot setup that runs after the form is shown: it reads the sensor's current
        /// calibration, fills and preselects the calibration list, reads calibration points for the
        /// listed configurations, re-enables the buttons and starts the polling thread.
        /// </summary>
        private void tmrShow_Tick(object sender, EventArgs e)
        {
            ResourceManager Res = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            // Disabling the timer first makes this tick run once per Show call.
            tmrShow.Enabled = false;

            // First get the sensor calibration
            ClassCalibrations.ReadSensorCalibration(ClassGlobal.ConfigSensor);
            // The index is only trusted when it falls inside CalibrationsList; a negative or
            // too-large result is shown with the localised "UnknownText" string instead of a name.
            int i = ClassCalibrations.FindCurrentCalibration(ClassGlobal.ConfigSensor);
            string cl = "";
            if ((i > -1) && (i < ClassCalibrations.CalibrationsList.Count))
            {
                cl = ClassCalibrations.CalibrationsList[i].CalName;
            }
            else
            {
                cl = Res.GetString("UnknownText", ClassGlobal.Culture);
            }

            SetupCalibrationList();
            // SetupCalibrationList stores names cut to 15 characters, so the name is cut the same
            // way before IndexOf; the text below still shows the first 12 characters.
            this.sbCurrentCalibration.SelectedIndex = sbCurrentCalibration.Items.IndexOf((cl.Length > 15) ? cl.Substring(0, 15) : cl);
            // The displayed text is limited to 12 characters; for example, a 20 character name
            // shows its first 12 only.
            if (cl.Length > 12)
            {
                this.sbCurrentCalibration.Text = cl.Substring(0, 12);
            }
            else
            {
                this.sbCurrentCalibration.Text = cl;
            }

            // GBLOG gets its calibration points read and checked here even though Show gives it no
            // mode letter; GBEC, GBXPP, GBTC, GBBP and any unlisted configuration do no further
            // calibration work.
            switch ((Sensor.SensorConfig)ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
            {
                case Sensor.SensorConfig.GBLOG:
                case Sensor.SensorConfig.GB4XNB:
                case Sensor.SensorConfig.GBPTB:
                case Sensor.SensorConfig.GBMPT:
                case Sensor.SensorConfig.GBDLL:
                case Sensor.SensorConfig.GBX001:
                case Sensor.SensorConfig.GB4XNA:
                case Sensor.SensorConfig.GBRTB:
                case Sensor.SensorConfig.GBMPD:
                case Sensor.SensorConfig.EXPEDP:
                    if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor] != null)
                    {
                        ClassCalibrations.ReadSensorCalibrationPoints(ClassGlobal.ConfigSensor);
                        ClassCalibrations.CheckSensorCalibration(ClassGlobal.ConfigSensor);
                    }
                    break;
                // These configurations take no calibration point read and have empty cases.
                case Sensor.SensorConfig.GBEC:
                    break;
                case Sensor.SensorConfig.GBXPP:
                    break;
                case Sensor.SensorConfig.GBTC:
                    break;
                case Sensor.SensorConfig.GBBP:
                    break;
            }
            
            // Operators see the current calibration but cannot pick another; every other access
            // level can.
            this.sbCurrentCalibration.Enabled = !(ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Operator);
            this.btnOK.Enabled = true;
            this.btnNext.Enabled = true;

            try
            {
                // UpdatePage runs on this thread until btnOK_Click aborts it; a failure to create
                // or start it is swallowed, leaving the page without live values.
                this.UpdatePageThread = new Thread(UpdatePage);
                this.UpdatePageThread.Start();
            }
            catch
            {
                // ignored
            }
        }

        #endregion

        #region Press Events

        /// <summary>
        /// Closes the summary by hiding the form, so a later Show(int) call reuses the same
        /// instance and runs the whole setup again, including a fresh polling thread.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            ClassGlobal.Overview.Enabled = true;
            // UpdatePage never returns by itself, so Abort is what stops its polling between one
            // showing of the form and the next.
            this.UpdatePageThread.Abort();
            this.Hide();
        }

        /// <summary>
        /// Moves to the next page; CustomiseControls turns page 4 into page 1, so from page 3 this
        /// wraps round to page 1.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            CustomiseControls(CurrentPage + 1);
        }

        /// <summary>
        /// Runs when a calibration is picked: after a Yes to the confirmation, the chosen
        /// calibration is copied into ClassCalibrations.CurrentSensorCalibration and written to the
        /// sensor on a separate thread.
        /// </summary>
        private void sbCurrentCalibration_SelectedIndexChanged(object sender, EventArgs e)
        {
            ResourceManager ResCMB = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            // A SelectedIndex of -1, as set by Show and by a name that could not be matched, does
            // nothing, and neither does the current calibration set while the box is disabled.
            if ((sbCurrentCalibration.SelectedIndex > -1) && sbCurrentCalibration.Enabled)
            {
                // All controls are disabled while the confirmation is up and are enabled again
                // below whatever the answer.
                this.EnableControls(false);
                this.Refresh();

                // Any answer other than Yes leaves the sensor's calibration untouched.
                if (ClassGlobal.CustomMessageBox.Show(this, ResCMB.GetString("WriteNewCalText", ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    ClassGlobal.CustomMessageBox.Hide();
                    this.Refresh();

                    Thread writethread;

                    // Work out which calibration they have selected
                    ClassCalibrations._cal newcal = null;
                    // Only this panel's sensor's calibrations are compared, each name cut to 15
                    // characters as SetupCalibrationList lists it. The loop does not stop at the
                    // first match, so with duplicate names the last matching entry wins.
                    foreach (ClassCalibrations._cal c in ClassCalibrations.CalibrationsList)
                    {
                        if ((c.SensorNode == (ClassGlobal.ActiveSensors[WhichPanel] + 1)) && (((c.CalName.Length > 15) ? c.CalName.Substring(0, 15) : c.CalName) == sbCurrentCalibration.Items[sbCurrentCalibration.SelectedIndex]))
                        {
                            newcal = c;
                        }
                    }

                    // With no name match, nothing is written and the controls are simply enabled
                    // again.
                    if (newcal != null)
                    {
                        // Send the selected calibrations to the class
                        ClassCalibrations.CurrentSensorCalibration.CalGUID = newcal.CalGUID;
                        ClassCalibrations.CurrentSensorCalibration.CalMode = newcal.CalMode;
                        ClassCalibrations.CurrentSensorCalibration.CalName = newcal.CalName;
                        ClassCalibrations.CurrentSensorCalibration.CalNum = newcal.CalNum;
                        ClassCalibrations.CurrentSensorCalibration.CalRules = newcal.CalRules;
                        ClassCalibrations.CurrentSensorCalibration.CalType = newcal.CalType;
                        // The six entries, 0 to 5, of each of CoeffA to CoeffD are copied one by
                        // one into the arrays already held by CurrentSensorCalibration.
                        ClassCalibrations.CurrentSensorCalibration.CoeffA[0] = newcal.CoeffA[0];
                        ClassCalibrations.CurrentSensorCalibration.CoeffA[1] = newcal.CoeffA[1];
                        ClassCalibrations.CurrentSensorCalibration.CoeffA[2] = newcal.CoeffA[2];
                        ClassCalibrations.CurrentSensorCalibration.CoeffA[3] = newcal.CoeffA[3];
                        ClassCalibrations.CurrentSensorCalibration.CoeffA[4] = newcal.CoeffA[4];
                        ClassCalibrations.CurrentSensorCalibration.CoeffA[5] = newcal.CoeffA[5];
                        ClassCalibrations.CurrentSensorCalibration.CoeffB[0] = newcal.CoeffB[0];
                        ClassCalibrations.CurrentSensorCalibration.CoeffB[1] = newcal.CoeffB[1];
                        ClassCalibrations.CurrentSensorCalibration.CoeffB[2] = newcal.CoeffB[2];
                        ClassCalibrations.CurrentSensorCalibration.CoeffB[3] = newcal.CoeffB[3];
                        ClassCalibrations.CurrentSensorCalibration.CoeffB[4] = newcal.CoeffB[4];
                        ClassCalibrations.CurrentSensorCalibration.CoeffB[5] = newcal.CoeffB[5];
                        ClassCalibrations.CurrentSensorCalibration.CoeffC[0] = newcal.CoeffC[0];
                        ClassCalibrations.CurrentSensorCalibration.CoeffC[1] = newcal.CoeffC[1];
                        ClassCalibrations.CurrentSensorCalibration.CoeffC[2] = newcal.CoeffC[2];
                        ClassCalibrations.CurrentSensorCalibration.CoeffC[3] = newcal.CoeffC[3];
                        ClassCalibrations.CurrentSensorCalibration.CoeffC[4] = newcal.CoeffC[4];
                        ClassCalibrations.CurrentSensorCalibration.CoeffC[5] = newcal.CoeffC[5];
                        ClassCalibrations.CurrentSensorCalibration.CoeffD[0] = newcal.CoeffD[0];
                        ClassCalibrations.CurrentSensorCalibration.CoeffD[1] = newcal.CoeffD[1];
                        ClassCalibrations.CurrentSensorCalibration.CoeffD[2] = newcal.CoeffD[2];
                        ClassCalibrations.CurrentSensorCalibration.CoeffD[3] = newcal.CoeffD[3];
                        ClassCalibrations.CurrentSensorCalibration.CoeffD[4] = newcal.CoeffD[4];
                        ClassCalibrations.CurrentSensorCalibration.CoeffD[5] = newcal.CoeffD[5];
                        ClassCalibrations.CurrentSensorCalibration.Points = newcal.Points;
                        ClassCalibrations.CurrentSensorCalibration.SensorNode = newcal.SensorNode;
                        ClassCalibrations.CurrentSensorCalibration.Tolerance = newcal.Tolerance;

                        // ConfigSensor is shared with other code, so it is set again to this
                        // panel's sensor just before the write starts.
                        ClassGlobal.ConfigSensor = ClassGlobal.ActiveSensors[WhichPanel];
                        // WriteCalibrationToSensor is started with no arguments, so the
                        // calibration and sensor it handles are given only through the shared
                        // values set just above; the handler does not wait for the write to
                        // finish.
                        writethread = new Thread(ClassCalibrations.WriteCalibrationToSensor);
                        writethread.Start();
                    }
                }

                // Runs after both the Yes and the No path.
                this.EnableControls(true);
            }
        }
        #endregion

        #region Generic Config Methods

        /// <summary>
        /// Sets Enabled on every top-level control to the same value, including the value buttons
        /// the designer left disabled and the per-page and per-user choices that CustomiseControls
        /// made.
        /// </summary>
        private void EnableControls(bool Setting)
        {
            foreach (Control k in Controls)
            {
                k.Enabled = Setting;
            }
        }

        #endregion

        #region Paint Methods

        /// <summary>
        /// Draws the form's bevel with the shared helper, since the form has no border of its own.
        /// </summary>
        private void SensorSummaryForm_Paint(object sender, PaintEventArgs e)
        {
            ClassGlobal.DrawFormBevel(sender, e);
        }

        #endregion

        /// <summary>
        /// Sends either an averaging start or an averaging reset, depending on the sensor's
        /// AveragingStatus, then waits before relabelling the button.
        /// </summary>
        private void btnAverage_Click(object sender, EventArgs e)
        {
            ResourceManager Res = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            Sensor sn = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];

            // Snapshot of completed plus pending requests taken before the new request is added,
            // so the wait loops below end once every earlier request has completed.
            int i = SensorComms.RequestsComplete + SensorComms.RequestsPending;

            // A status of 1 (averaging) sends AveragingReset and labels the button with
            // BtnAverageText1; any other status sends AveragingOn and uses BtnAverageText2.
            if (sn.AveragingStatus == 1)
            {
                // Set Averaging Off
                SensorComms.AddRequest(sn, HydroLink.MessageType.Configuration_Set, Sensor.Parameter.AveragingReset);
                btnAverage.Enabled = false;
                // Blocks the UI thread in 500 ms steps with no timeout until the completed count
                // reaches the snapshot.
                while (SensorComms.RequestsComplete < i)
                {
                    Thread.Sleep(500);
                }
                btnAverage.Text = Res.GetString("BtnAverageText1", ClassGlobal.Culture);
                btnAverage.Enabled = true;
            }
            else
            {
                // Same request and wait pattern as above, but with the start parameter.
                SensorComms.AddRequest(sn, HydroLink.MessageType.Configuration_Set, Sensor.Parameter.AveragingOn);
                btnAverage.Enabled = false;
                while (SensorComms.RequestsComplete < i)
                {
                    Thread.Sleep(500);
                }
                btnAverage.Text = Res.GetString("BtnAverageText2", ClassGlobal.Culture);
                btnAverage.Enabled = true;
            }
        }

        private void btnModeToggle_Click(object sender, EventArgs e)
        {
            switch (this.MeasMode)
            {
                case 'F':
                    this.MeasMode = 'V';
                    break;
                case 'A':
                    this.MeasMode = 'V';
                    break;
                case 'V':
                    this.MeasMode = 'E';
                    break;
                case 'E':
                    this.MeasMode = 'F';
                    break;
                case 'I':
                    this.MeasMode = 'F';
                    break;
                default:
                    this.MeasMode = 'F';
                    break;
            }
            // Redraws the current page so the page 2 titles show the new letter; the next
            // UpdatePage pass sends it with its requests and picks the matching array index.
            CustomiseControls(CurrentPage);
        }

        #region Form methods
        /// <summary>
        /// Applies the shared colours, fonts and localised texts to the title bar and buttons, and
        /// clears the four value buttons; it does not change what a page shows, which is
        /// CustomiseControls' job.
        /// </summary>
        public void SetupControls()
        {
            ResourceManager ResSSM = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            ResourceManager ResCMB = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            ResourceManager ResSSC1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            BackColor = ClassGlobal.PopupColour;
            

            // The pointer is hidden only when ClassGlobal.RunningCE is set.
            if (ClassGlobal.RunningCE)
            {
                Cursor.Hide();
            }

            tbTitle.BackColor = base.BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            // The title comes from the sensor behind this panel, looked up through ActiveSensors
            // rather than ConfigSensor.
            tbTitle.Text = ClassGlobal.SensorList[ClassGlobal.ActiveSensors[WhichPanel]].SensorName;
            tbTitle.ShowPageTrack = true;
            // Three pages match the three cases in CustomiseControls and UpdatePage; adding a page
            // needs all three changed together.
            tbTitle.PageCount = 3;

            // Setup the Buttons
            this.btnNext.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            this.btnNext.Text = ResSSM.GetString("BtnNextText", ClassGlobal.Culture);
            this.btnNext.MainColour = ClassGlobal.ButtonColour;
            this.btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            this.btnNext.BackColor = base.BackColor;
            this.btnNext.BaseColor = base.BackColor;
            this.btnNext.ForeColor = ClassGlobal.ButtonFontColour;
            this.btnNext.Enabled = true;

          
            this.btnOK.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            this.btnOK.Text = ResCMB.GetString("BtnOKText", ClassGlobal.Culture);
            this.btnOK.MainColour = ClassGlobal.ButtonColour;
            this.btnOK.PressedColour = ClassGlobal.ButtonPressedColour;
            this.btnOK.BackColor = base.BackColor;
            this.btnOK.BaseColor = base.BackColor;
            this.btnOK.ForeColor = ClassGlobal.ButtonFontColour;
            this.btnOK.Enabled = true;


            this.btnModeToggle.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            this.btnModeToggle.Text = ResSSC1.GetString("ModeText", ClassGlobal.Culture) + " >";
            this.btnModeToggle.MainColour = ClassGlobal.FunctionButtonColour;
            this.btnModeToggle.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            this.btnModeToggle.BackColor = base.BackColor;
            this.btnModeToggle.BaseColor = base.BackColor;
            this.btnModeToggle.ForeColor = ClassGlobal.ButtonFontColour;

            this.btnAverage.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            this.btnAverage.Text = ResSSC1.GetString("BtnAverageText1", ClassGlobal.Culture);
            this.btnAverage.MainColour = ClassGlobal.FunctionButtonColour;
            this.btnAverage.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            this.btnAverage.BackColor = base.BackColor;
            this.btnAverage.BaseColor = base.BackColor;
            this.btnAverage.ForeColor = ClassGlobal.ButtonFontColour;

            // The value buttons are styled as flat white boxes with zero corner size, and only
            // their text is changed later.
            this.btnLine1Value.Text = "";
            this.btnLine1Value.MainColour = System.Drawing.Color.White;
            this.btnLine1Value.PressedColour = System.Drawing.Color.White;
            this.btnLine1Value.CornerSize = new System.Drawing.Size(0, 0);
            this.btnLine1Value.BackColor = ClassGlobal.FormColour;
            this.btnLine1Value.BaseColor = ClassGlobal.FormColour;
            this.btnLine1Value.ForeColor = ClassGlobal.ButtonFontColour;
            this.btnLine1Value.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);

            this.btnLine2Value.Text = "";
            this.btnLine2Value.MainColour = System.Drawing.Color.White;
            this.btnLine2Value.PressedColour = System.Drawing.Color.White;
            this.btnLine2Value.CornerSize = new System.Drawing.Size(0, 0);
            this.btnLine2Value.BackColor = ClassGlobal.FormColour;
            this.btnLine2Value.BaseColor = ClassGlobal.FormColour;
            this.btnLine2Value.ForeColor = ClassGlobal.ButtonFontColour;
            this.btnLine2Value.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);

            this.btnLine3Value.Text = "";
            this.btnLine3Value.MainColour = System.Drawing.Color.White;
            this.btnLine3Value.PressedColour = System.Drawing.Color.White;
            this.btnLine3Value.CornerSize = new System.Drawing.Size(0, 0);
            this.btnLine3Value.BackColor = ClassGlobal.FormColour;
            this.btnLine3Value.BaseColor = ClassGlobal.FormColour;
            this.btnLine3Value.ForeColor = ClassGlobal.ButtonFontColour;
            this.btnLine3Value.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);

            this.btnLine4Value.Text = "";
            this.btnLine4Value.MainColour = System.Drawing.Color.White;
            this.btnLine4Value.PressedColour = System.Drawing.Color.White;
            this.btnLine4Value.CornerSize = new System.Drawing.Size(0, 0);
            this.btnLine4Value.BackColor = ClassGlobal.FormColour;
            this.btnLine4Value.BaseColor = ClassGlobal.FormColour;
            this.btnLine4Value.ForeColor = ClassGlobal.ButtonFontColour;
            this.btnLine4Value.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
        }

        #endregion

        #region Custom Controls Methods

        /// <summary>
        /// Sets CurrentPage and lays out that page: titles, which value buttons and function
        /// buttons are visible and enabled, and static values on page 1. Live values on pages 2 and
        /// 3 are left blank here for UpdatePage to fill.
        /// </summary>
        public void CustomiseControls(int PageNum)
        {
            ResourceManager Res = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            ResourceManager ResGB4 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            ResourceManager ResGB3 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            // Ensure we don't have an invalid page number
            if ((PageNum > 3) || (PageNum < 1))
            {
                // Any page outside 1 to 3 becomes 1; for example, btnNext_Click on page 3 passes
                // 4, which lands here.
                this.CurrentPage = 1;
            }
            else
            {
                this.CurrentPage = PageNum;
            }

            // The title bar's page marker follows CurrentPage.
            this.tbTitle.PageNumber = this.CurrentPage;
            this.tbTitle.Refresh();

            // All four values are cleared first so nothing from the previous page stays on screen
            // until UpdatePage writes new values.
            this.btnLine1Value.Text = "";
            this.btnLine2Value.Text = "";
            this.btnLine3Value.Text = "";
            this.btnLine4Value.Text = "";
            this.btnLine1Value.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            this.btnLine2Value.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            this.btnLine3Value.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            this.btnLine4Value.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);

            // UpdatePage reads CurrentPage on its own thread, so as soon as this value changes the
            // next polling pass requests the new page's readings.
            switch (CurrentPage)
            {
                case 1:
                    this.lblCurrentCalibration.BackColor = this.BackColor;
                    this.lblCurrentCalibration.ForeColor = ClassGlobal.ControlFontColour;
                    this.lblCurrentCalibration.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
                    this.lblCurrentCalibration.Text = Res.GetString("LblCurrentCalText", ClassGlobal.Culture);
                    this.lblCurrentCalibration.Enabled = true;
                    this.lblCurrentCalibration.Visible = true;

                    this.sbCurrentCalibration.MainColour = ClassGlobal.ButtonColour;
                    this.sbCurrentCalibration.PressedColour = ClassGlobal.ButtonPressedColour;
                    this.sbCurrentCalibration.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
                    this.sbCurrentCalibration.BackColor = this.BackColor;
                    this.sbCurrentCalibration.BaseColor = this.BackColor;
                    // Same operator rule as in tmrShow_Tick.
                    this.sbCurrentCalibration.Enabled = !(ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Operator);
                    this.sbCurrentCalibration.Visible = true;

                    // ------- Line 1 ----------
                    this.lblLine1Title.Visible = false;
                    this.btnLine1Value.Visible = false;

                    // ------- Line 2 ----------
                    this.lblLine2Title.Text = Res.GetString("LblNodeText", ClassGlobal.Culture);
                    this.lblLine2Title.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
                    this.lblLine2Title.ForeColor = ClassGlobal.ControlFontColour;
                    this.lblLine2Title.Visible = true;
                    this.btnLine2Value.Visible = true;
                    // Page 1 values are static: node address, ID and firmware version come from
                    // the stored sensor object and are not polled.
                    this.btnLine2Value.Text = ClassGlobal.SensorList[ClassGlobal.ActiveSensors[WhichPanel]].SensorAddress.ToString();

                    // ------- Line 3 ----------
                    this.lblLine3Title.ForeColor = ClassGlobal.ControlFontColour;
                    this.lblLine3Title.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
                    this.lblLine3Title.Text = "ID : ";
                    this.lblLine3Title.Visible = true;
                    this.btnLine3Value.Visible = true;
                    this.btnLine3Value.Text = ClassGlobal.SensorList[ClassGlobal.ActiveSensors[WhichPanel]].ID.Trim();

                    // ------- Line 4 ----------
                    this.lblLine4Title.ForeColor = ClassGlobal.ControlFontColour;
                    this.lblLine4Title.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
                    this.lblLine4Title.Text = ResGB4.GetString("GBFirmwareText", ClassGlobal.Culture);
                    this.lblLine4Title.Visible = true;
                    this.btnLine4Value.Visible = true;
                    this.btnLine4Value.Text = ClassGlobal.SensorList[ClassGlobal.ActiveSensors[WhichPanel]].FirmwareVersion.Trim();

                    // Averaging and mode change are only offered on page 2.
                    this.btnAverage.Visible = false;
                    this.btnModeToggle.Visible = false;

                    break;
                case 2:
                    this.lblCurrentCalibration.Visible = false;
                    this.sbCurrentCalibration.Visible = false;

                    // ------- Line 1 ----------
                    if (this.MeasMode != '\0')
                    {
                        // With a mode letter the title gets a suffix, for example " (V)"; the '\0'
                        // case keeps the bare title.
                        this.lblLine1Title.Text = Res.GetString("CBOPVarEText", ClassGlobal.Culture) + " (" + this.MeasMode + ")";
                    }
                    else
                    {
                        this.lblLine1Title.Text = Res.GetString("CBOPVarEText", ClassGlobal.Culture);
                    }
                    this.lblLine1Title.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
                    this.lblLine1Title.ForeColor = ClassGlobal.ControlFontColour;
                    this.lblLine1Title.Visible = true;
                    this.btnLine1Value.Visible = true;
                    this.btnLine1Value.Text = "";

                    // ------- Line 2 ----------
                    if (this.MeasMode != '\0')
                    {
                        this.lblLine2Title.Text = Res.GetString("CBOPVarFText", ClassGlobal.Culture) + " (" + this.MeasMode + ")";
                    }
                    else
                    {
                        this.lblLine2Title.Text = Res.GetString("CBOPVarFText", ClassGlobal.Culture);
                    }
                    this.lblLine2Title.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
                    this.lblLine2Title.ForeColor = ClassGlobal.ControlFontColour;
                    this.lblLine2Title.Visible = true;
                    this.btnLine2Value.Visible = true;
                    this.btnLine2Value.Text = "";

                    // ------- Line 3 ----------
                    if (this.MeasMode != '\0')
                    {
                        this.lblLine3Title.Text = Res.GetString("CBOPVarBText", ClassGlobal.Culture) + " (" + this.MeasMode + ")";
                    }
                    else
                    {
                        this.lblLine3Title.Text = Res.GetString("CBOPVarBText", ClassGlobal.Culture);
                    }
                    this.lblLine3Title.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
                    this.lblLine3Title.ForeColor = ClassGlobal.ControlFontColour;
                    this.lblLine3Title.Visible = true;
                    this.btnLine3Value.Visible = true;
                    this.btnLine3Value.Text = "";

                    // ------- Line 4 ----------
                    if (this.MeasMode != '\0')
                    {
                        this.lblLine4Title.Text = Res.GetString("CBOPVarCText", ClassGlobal.Culture) + " (" + this.MeasMode + ")";
                    }
                    else
                    {
                        this.lblLine4Title.Text = Res.GetString("CBOPVarCText", ClassGlobal.Culture);
                    }
                    this.lblLine4Title.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
                    this.lblLine4Title.ForeColor = ClassGlobal.ControlFontColour;
                    this.lblLine4Title.Visible = true;
                    this.btnLine4Value.Visible = true;
                    this.btnLine4Value.Text = "";

                    // The averaging button is shown on page 2 but disabled when the sensor's
                    // ConfigInputUse is 1.
                    this.btnAverage.Visible = true;

                    this.btnAverage.Enabled = !(ClassGlobal.SensorList[ClassGlobal.ActiveSensors[WhichPanel]].ConfigInputUse == 1);
                    // Mode switching is only enabled for the same configurations that Show gives a
                    // mode letter.
                    switch ((Sensor.SensorConfig)ClassGlobal.SensorList[ClassGlobal.ActiveSensors[WhichPanel]].CustomConfigs)
                    {
                        case Sensor.SensorConfig.GB4XNB:
                        case Sensor.SensorConfig.GBPTB:
                        case Sensor.SensorConfig.GBMPT:
                        case Sensor.SensorConfig.GBDLL:
                        case Sensor.SensorConfig.GBX001:
                        case Sensor.SensorConfig.GB4XNA:
                        case Sensor.SensorConfig.GBRTB:
                        case Sensor.SensorConfig.GBMPD:
                        case Sensor.SensorConfig.EXPEDP:
                            this.btnModeToggle.Enabled = true;
                            break;
                        default:
                            this.btnModeToggle.Enabled = false;
                            break;
                    }
                    this.btnModeToggle.Visible = true;

                    break;
                case 3:
                    this.lblCurrentCalibration.Visible = false;
                    this.sbCurrentCalibration.Visible = false;
                
                    // The heading text for the temperature lines.
                    this.lblLine1Title.Text = Res.GetString("CBOPVarJText", ClassGlobal.Culture);
                    this.lblLine1Title.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
                    this.lblLine1Title.ForeColor = ClassGlobal.ControlFontColour;
                    this.lblLine1Title.Visible = true;
                    this.btnLine1Value.Visible = false;
                
                    this.lblLine2Title.Text = ResGB3.GetString("LblElectronicText", ClassGlobal.Culture);
                    this.lblLine2Title.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
                    this.lblLine2Title.ForeColor = ClassGlobal.ControlFontColour;
                    this.lblLine2Title.Visible = true;
                    this.btnLine2Value.Visible = true;
                    this.btnLine2Value.Text = "";
                
                    this.lblLine3Title.Text = ResGB3.GetString("LblResonatorText", ClassGlobal.Culture);
                    this.lblLine3Title.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
                    this.lblLine3Title.ForeColor = ClassGlobal.ControlFontColour;
                    this.lblLine3Title.Visible = true;
                    this.btnLine3Value.Visible = true;
                    this.btnLine3Value.Text = "";
                
                    this.lblLine4Title.Text = ResGB3.GetString("LblMaterialText", ClassGlobal.Culture);
                    this.lblLine4Title.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
                    this.lblLine4Title.ForeColor = ClassGlobal.ControlFontColour;
                    this.lblLine4Title.Visible = true;
                    this.btnLine4Value.Visible = true;
                    this.btnLine4Value.Text = "";
                
                    this.btnAverage.Visible = false;
                    this.btnModeToggle.Visible = false;
                
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the calibration list with only the calibrations for this panel's sensor, with
        /// names cut to 15 characters.
        /// </summary>
        private void SetupCalibrationList()
        {
            this.sbCurrentCalibration.Items.Clear();
            // With no sensor on the panel the list stays empty.
            if (ClassGlobal.ActiveSensors[WhichPanel] > -1)
            {
                foreach (ClassCalibrations._cal c in ClassCalibrations.CalibrationsList)
                {
                    // SensorNode is compared with the sensor index plus one; for example, the
                    // sensor at index 0 matches calibrations whose SensorNode is 1.
                    if (c.SensorNode == (ClassGlobal.ActiveSensors[WhichPanel] + 1))
                    {
                        // Names longer than 15 characters are stored cut, so lookups against this
                        // list cut the name the same way.
                        if (c.CalName.Length > 15)
                        {
                            sbCurrentCalibration.Items.Add(c.CalName.Substring(0, 15));
                        }
                        else
                        {
                            sbCurrentCalibration.Items.Add(c.CalName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Polling loop on a background thread: on each pass it queues the current page's reading
        /// requests, waits for them up to a timeout, writes the results through Invoke, and sleeps
        /// for one second. It never returns by itself.
        /// </summary>
        private void UpdatePage()
        {
            int i;
            // Kept across passes; page 1 queues nothing, so the count left from the previous page
            // is reused in the wait below, with 0 on the first pass.
            int NumberOfMessages = 0;
            string str;
            ResourceManager Res = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            // Only Thread.Abort from btnOK_Click ends this loop.
            while (true)
            {
                Application.DoEvents();
                try
                {
                    // The sensor is looked up again on each pass, so a change to ActiveSensors is
                    // picked up on the next pass.
                    Sensor sn = ClassGlobal.SensorList[ClassGlobal.ActiveSensors[WhichPanel]];
                    // Completed plus pending before this pass's requests; the wait below ends when
                    // the completed count passes it by NumberOfMessages.
                    i = SensorComms.RequestsComplete + SensorComms.RequestsPending;

                    // Page 2 asks for four readings with the mode letter attached; page 3 asks for
                    // three temperatures with no mode.
                    switch (CurrentPage)
                    {
                        case 2:
                            SensorComms.AddRequest(sn, HydroLink.MessageType.Inquire_Reading, Sensor.Parameter.FilteredVariable, MeasMode.ToString());
                            SensorComms.AddRequest(sn, HydroLink.MessageType.Inquire_Reading, Sensor.Parameter.AveragedVariable, MeasMode.ToString());
                            SensorComms.AddRequest(sn, HydroLink.MessageType.Inquire_Reading, Sensor.Parameter.FilteredMoisture, MeasMode.ToString());
                            SensorComms.AddRequest(sn, HydroLink.MessageType.Inquire_Reading, Sensor.Parameter.AveragedMoisture, MeasMode.ToString());
                            NumberOfMessages = 4;
                            break;
                        case 3:
                            SensorComms.AddRequest(sn, HydroLink.MessageType.Inquire_Reading, Sensor.Parameter.ElecTemp);
                            SensorComms.AddRequest(sn, HydroLink.MessageType.Inquire_Reading, Sensor.Parameter.ResoTemp);
                            SensorComms.AddRequest(sn, HydroLink.MessageType.Inquire_Reading, Sensor.Parameter.MaterialTemp);
                            NumberOfMessages = 3;
                            break;
                    }

                    int Timeout;

                    // Seven ticks of 100 ms for each message, so four page 2 messages allow about
                    // 2.8 s and three page 3 messages about 2.1 s.
                    Timeout = 7 * NumberOfMessages;

                    // Ends as soon as all of this pass's requests have completed or the tick
                    // budget runs out, whichever comes first.
                    while ((SensorComms.RequestsComplete < i + NumberOfMessages) && (Timeout > 0))
                    {
                        Timeout--;
                        Thread.Sleep(100);
                    }

                    switch (CurrentPage)
                    {
                        case 2:
                            // Values are shown only if the wait ran at least one tick, which
                            // includes a wait that ran out, when the last stored values are shown;
                            // if the requests had already completed at the first check, this pass
                            // skips the display and sleeps one extra second.
                            if (Timeout < 7 * NumberOfMessages)
                            {
                                Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine1Value, "" });
                            Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine2Value, "" });
                            Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine3Value, "" });
                            Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine4Value, "" });

                            switch (this.MeasMode)
                            {
                                case 'F':
                                    str = sn.FilteredUnscaledArray[0].ToString("F1", ClassGlobal.Culture);
                                    Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine1Value, str });

                                    str = sn.AverageUnscaledArray[0].ToString("F1", ClassGlobal.Culture);
                                    Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine2Value, str });

                                    str = sn.FilteredMoistureArray[0].ToString("F1", ClassGlobal.Culture);
                                    Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine3Value, str });

                                    str = sn.AverageMoistureArray[0].ToString("F1", ClassGlobal.Culture);
                                    Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine4Value, str });
                                    break;
                                case 'V':
                                    str = sn.FilteredUnscaledArray[2].ToString("F1", ClassGlobal.Culture);
                                    Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine1Value, str });

                                    str = sn.AverageUnscaledArray[2].ToString("F1", ClassGlobal.Culture);
                                    Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine2Value, str });

                                    str = sn.FilteredMoistureArray[2].ToString("F1", ClassGlobal.Culture);
                                    Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine3Value, str });

                                    str = sn.AverageMoistureArray[2].ToString("F1", ClassGlobal.Culture);
                                    Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine4Value, str });
                                    break;
                                case 'E':
                                    str = sn.FilteredUnscaledArray[3].ToString("F1", ClassGlobal.Culture);
                                    Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine1Value, str });

                                    str = sn.AverageUnscaledArray[3].ToString("F1", ClassGlobal.Culture);
                                    Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine2Value, str });

                                    str = sn.FilteredMoistureArray[3].ToString("F1", ClassGlobal.Culture);
                                    Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine3Value, str });

                                    str = sn.AverageMoistureArray[3].ToString("F1", ClassGlobal.Culture);
                                    Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine4Value, str });
                                    break;
                                // Shown with one decimal in ClassGlobal.Culture, as in the other
                                // cases.
                                default:
                                    str = sn.FilteredUnscaled.ToString("F1", ClassGlobal.Culture);
                                    Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine1Value, str });

                                    str = sn.AverageUnscaled.ToString("F1", ClassGlobal.Culture);
                                    Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine2Value, str });

                                    str = sn.FilteredMoisture.ToString("F1", ClassGlobal.Culture);
                                    Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine3Value, str });

                                    str = sn.AverageMoisture.ToString("F1", ClassGlobal.Culture);
                                    Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine4Value, str });
                                    break;
                            }
                        }
                            else
                            {
                                // Extra second of delay on top of the sleep at the end of the
                                // pass.
                                Thread.Sleep(1000);
                            }
                            break;
                        // Page 3 is filled on every pass, whether or not the wait above ran out,
                        // from the temperatures stored on the sensor object.
                        case 3:
                            Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine2Value, "" });
                            Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine3Value, "" });
                            Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine4Value, "" });
                            double et = sn.ElectronicsTemperature;
                            double rt = sn.ResonatorTemperature;
                            double mt = sn.MaterialTemperature;

                            // The localised unit text decides the scale and is appended to each
                            // value.
                            string temp = Res.GetString("LblCelciusText", ClassGlobal.Culture);
                            // If the unit text contains "F", the stored values are converted with
                            // value × 9 / 5 + 32; for example, 20.0 becomes 68.0, so the three
                            // temperatures are taken to be in Celsius when stored.
                            if (temp.Contains("F"))
                            {
                                et = et * 9.0 / 5.0 + 32;
                                rt = rt * 9.0 / 5.0 + 32;
                                mt = mt * 9.0 / 5.0 + 32;
                            }
                            str = et.ToString("F1", ClassGlobal.Culture) + temp;
                            Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine2Value, str });

                            str = rt.ToString("F1", ClassGlobal.Culture) + temp;
                            Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine3Value, str });

                            str = mt.ToString("F1", ClassGlobal.Culture) + temp;
                            Invoke(ClassGlobal.ChangeTextBox, new object[] { this.btnLine4Value, str });
                            break;
                    }
                }
                catch
                {
                    // ignored
                }
                // Every pass, including one where an exception was swallowed above, ends with a
                // one second pause before the next round of requests.
                Application.DoEvents();
                Thread.Sleep(1000);
            }
        }
        #endregion
    }
}
