/*
 * Shows one sensor's temperatures on a themed page and refreshes them while the page is visible.
 * The form's Load handler arms a timer. Each tick starts a worker thread running ReadTemperatures,
 * which queues read requests through SensorComms and waits for them to finish. It then formats the
 * sensor's cached electronics, resonator, material and min/max values and pushes them to the
 * read-only value buttons through Invoke. SetupControls must run first, since it fills the shared
 * unit suffix that the worker both appends and uses to choose Fahrenheit conversion.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using HydroView_IV.Classes;
using SensorClass;
using HydroLinkProtocol;
using System.Resources;
using System.Reflection;
using CustomControls;

namespace HydroView_IV
{
    public partial class Sensor7Form : Form
    {
        /// <summary>
        /// Localized unit suffix appended to every value; static, so all instances share it. If it
        /// contains "F", every reading is converted to Fahrenheit before display.
        /// </summary>
        static string celsius;

        /// <summary>
        /// True while a ReadTemperatures worker is running; set and checked on the UI thread,
        /// cleared by the worker when it finishes.
        /// </summary>
        private volatile bool readInProgress;

        /// <summary>
        /// Applies the global theme colours, fonts and localized texts. The five value buttons get
        /// white colours and zero corners so they render as plain boxes; the designer also disables
        /// them, so they never act as buttons.
        /// </summary>
        public void SetupControls()
        {
            ResourceManager LocRM;
            LocRM = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings", Assembly.GetExecutingAssembly());

            this.BackColor = ClassGlobal.FormColour;
            // The cursor is hidden only when ClassGlobal reports running on CE.
            if (ClassGlobal.RunningCE)
            {
                Cursor.Hide();
            }

            tbTitle.BackColor = this.BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            tbTitle.Text = LocRM.GetString("GBTemperatureText", ClassGlobal.Culture);

            // The title bar shows this screen as page 1 of 4.
            tbTitle.PageCount = 4;
            tbTitle.PageNumber = 1;

            btnNext.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnNext.Text = LocRM.GetString("BtnNextText", ClassGlobal.Culture);
            btnNext.MainColour = ClassGlobal.ButtonColour;
            btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = this.BackColor;
            btnNext.BaseColor = this.BackColor;
            btnNext.ForeColor = ClassGlobal.ButtonFontColour;
            btnMenu.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMenu.Text = LocRM.GetString("BtnMenuText", ClassGlobal.Culture);
            btnMenu.MainColour = ClassGlobal.ButtonColour;
            btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = this.BackColor;
            btnMenu.BaseColor = this.BackColor;
            btnMenu.ForeColor = ClassGlobal.ButtonFontColour;

            btnElectronics.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnElectronics.MainColour = Color.White;
            btnElectronics.PressedColour = Color.White;
            btnElectronics.CornerSize = new Size(0, 0);
            btnElectronics.BackColor = this.BackColor;
            btnElectronics.BaseColor = this.BackColor;
            btnElectronics.ForeColor = ClassGlobal.ButtonFontColour;

            btnResonator.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnResonator.MainColour = Color.White;
            btnResonator.PressedColour = Color.White;
            btnResonator.CornerSize = new Size(0, 0);
            btnResonator.BackColor = this.BackColor;
            btnResonator.BaseColor = this.BackColor;
            btnResonator.ForeColor = ClassGlobal.ButtonFontColour;

            btnMaterial.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMaterial.MainColour = Color.White;
            btnMaterial.PressedColour = Color.White;
            btnMaterial.CornerSize = new Size(0, 0);
            btnMaterial.BackColor = this.BackColor;
            btnMaterial.BaseColor = this.BackColor;
            btnMaterial.ForeColor = ClassGlobal.ButtonFontColour;

            btnMaximum.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMaximum.MainColour = Color.White;
            btnMaximum.PressedColour = Color.White;
            btnMaximum.CornerSize = new Size(0, 0);
            btnMaximum.BackColor = this.BackColor;
            btnMaximum.BaseColor = this.BackColor;
            btnMaximum.ForeColor = ClassGlobal.ButtonFontColour;

            btnMinimum.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMinimum.MainColour = Color.White;
            btnMinimum.PressedColour = Color.White;
            btnMinimum.CornerSize = new Size(0, 0);
            btnMinimum.BackColor = this.BackColor;
            btnMinimum.BaseColor = this.BackColor;
            btnMinimum.ForeColor = ClassGlobal.ButtonFontColour;

            lblElectronics.BackColor = this.BackColor;
            lblElectronics.ForeColor = ClassGlobal.ControlFontColour;
            lblElectronics.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblElectronics.Text = LocRM.GetString("LblElectronicsText", ClassGlobal.Culture);
            lblResonator.BackColor = this.BackColor;
            lblResonator.ForeColor = ClassGlobal.ControlFontColour;
            lblResonator.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblResonator.Text = LocRM.GetString("LblResonatorText", ClassGlobal.Culture);
            lblMaterial.ForeColor = ClassGlobal.ControlFontColour;
            lblMaterial.BackColor = this.BackColor;
            lblMaterial.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblMaterial.Text = LocRM.GetString("LblMaterialText", ClassGlobal.Culture);
            lblMaximum.BackColor = this.BackColor;
            lblMaximum.ForeColor = ClassGlobal.ControlFontColour;
            lblMaximum.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblMaximum.Text = LocRM.GetString("LblTempMaxText", ClassGlobal.Culture);
            lblMinimum.BackColor = this.BackColor;
            lblMinimum.ForeColor = ClassGlobal.ControlFontColour;
            lblMinimum.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblMinimum.Text = LocRM.GetString("LblTempMinText", ClassGlobal.Culture);
            // Sets the suffix ReadTemperatures depends on; until this runs, celsius is null, and
            // the Contains call inside the outer try throws, so no value gets shown.
            celsius = LocRM.GetString("LblCelciusText", ClassGlobal.Culture);
        }

        private void ReadTemperatures()
        {
            int LastRequestComplete;
            int ExtraInstructions;
            double Temperature;
            string TempString;
            int LoopCount = 50;

            try
            {
                //Create a new sensor variable based on the current sensor variable
                Sensor LocSens = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];

                // Target for the wait below is everything already queued plus the requests added
                // here; e.g. 10 complete and 2 pending with 4 new requests means waiting until 16
                // are complete.
                LastRequestComplete = SensorComms.RequestsComplete + SensorComms.RequestsPending; //Get current request status
                SensorComms.AddRequest(LocSens, HydroLink.MessageType.Read, Sensor.Parameter.ElectronicsTempUpdate, "");
                SensorComms.AddRequest(LocSens, HydroLink.MessageType.Read, Sensor.Parameter.ResonatorTempUpdate, "");
                SensorComms.AddRequest(LocSens, HydroLink.MessageType.SpecialTest, Sensor.Parameter.ResonatorSpecificTemp, "");
                // ExtraInstructions must equal the number of requests queued here, or the wait
                // ends too early or runs to its limit.
                ExtraInstructions = 3;

                // This case list must match the one further down, so the material temperature is
                // requested exactly for the configurations that display it.
                switch (LocSens.CustomConfigs)
                {
                    case Sensor.SensorConfig.LCI1_0:
                    case Sensor.SensorConfig.LCI2_0: //LCI does not read the material temperature
                    case Sensor.SensorConfig.LCV2_0:
                    case Sensor.SensorConfig.LCV2_1:
                    case Sensor.SensorConfig.LCV_1:
                    case Sensor.SensorConfig.TankGauge:
                    case Sensor.SensorConfig.TankGaugeWithTempMat:
                        break;
                    default:
                        SensorComms.AddRequest(LocSens, HydroLink.MessageType.Read, Sensor.Parameter.MaterialTempUpdate, "");
                        ExtraInstructions = 4;
                        break;
                }

                // Polls every 100 ms for at most 50 rounds, so the worker waits about 5 s at most
                // before using whatever values the sensor object holds.
                while ((SensorComms.RequestsComplete < LastRequestComplete + ExtraInstructions) & (LoopCount > 0))
                {
                    LoopCount--; //stop if after this number of loops the LastRequest continues to stay in sync with the number of pending communications 
                    System.Threading.Thread.Sleep(100);
                }

                // Values are read from the sensor object even if the wait ran out, so a timeout
                // shows the last cached reading.
                Temperature = LocSens.ElectronicsTemperature;
                // Readings at or below -90 show "---" instead of a number.
                if (Temperature > -90)
                {
                    // Conversion example: 25 °C becomes 25 * 9 / 5 + 32 = 77, shown as "77.0" plus
                    // the suffix.
                    if (celsius.Contains("F"))//convert
                        Temperature = (Temperature * 9 / 5) + 32;
                    TempString = Temperature.ToString("F1", ClassGlobal.Culture) + celsius;
                    // Invoke marshals the update to the UI thread and blocks this worker until it
                    // is done.
                    this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnElectronics, TempString });

                }
                else
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnElectronics, "---" });
                }

                Temperature = LocSens.ResonatorTemperature;
                if (Temperature > -90)
                {
                    if (celsius.Contains("F"))//convert
                        Temperature = (Temperature * 9 / 5) + 32;
                    TempString = Temperature.ToString("F1", ClassGlobal.Culture) + celsius;
                    this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnResonator, TempString });
                }
                else
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnResonator, "---" });
                }

                // For these configurations the material label is greyed out and btnMaterial is
                // left untouched, so it keeps whatever text it already had.
                switch (LocSens.CustomConfigs)
                {
                    case Sensor.SensorConfig.LCI1_0:
                    case Sensor.SensorConfig.LCI2_0: //LCI does not uses the material
                    case Sensor.SensorConfig.LCV2_0:
                    case Sensor.SensorConfig.LCV2_1:
                    case Sensor.SensorConfig.LCV_1:
                    case Sensor.SensorConfig.TankGauge:
                    case Sensor.SensorConfig.TankGaugeWithTempMat:
                        this.Invoke(ClassGlobal.ChangeControlState, new object[] { lblMaterial, false }); //make text label grey out 
                        break;
                    default:

                        Temperature = LocSens.MaterialTemperature;
                        if (Temperature > -90)
                        {
                            if (celsius.Contains("F"))//convert
                                Temperature = (Temperature * 9 / 5) + 32;
                            TempString = Temperature.ToString("F1", ClassGlobal.Culture) + celsius;
                            this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnMaterial, TempString });
                            this.Invoke(ClassGlobal.ChangeControlState, new object[] { lblMaterial, true }); //make text label reapper 
                        }
                        else
                        {
                            this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnMaterial, "---" });
                            this.Invoke(ClassGlobal.ChangeControlState, new object[] { lblMaterial, true }); //make text label reapper 
                        }
                        break;

                }


                // The min/max string is parsed separately, so a bad format only skips these two
                // boxes; the values above are already shown.
                try //make code fail silently
                {
                    TempString = LocSens.MinMaxTemp;
                    Temperature = Convert.ToDouble(TempString.Substring(0, TempString.IndexOf(" ")));

                    // Unlike the other values, a minimum at or below -90 leaves the previous text
                    // rather than showing "---".
                    if (Temperature > -90) //only show if the sensor is up to date
                    {
                        if (celsius.Contains("F"))//convert
                            Temperature = (Temperature * 9 / 5) + 32;
                        TempString = Temperature.ToString("F1", ClassGlobal.Culture) + celsius;

                        this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnMinimum, TempString });

                    }
                    // Maximum is the text from the last space of the trimmed string; e.g. "12.5
                    // 30.0" yields " 30.0", and the leading space is accepted by the parse.
                    TempString = LocSens.MinMaxTemp; TempString = TempString.Trim(); Temperature = Convert.ToDouble(TempString.Substring(TempString.LastIndexOf(" ")));

                    if (Temperature > -90) //only show if the sensor is up to date
                    {
                        if (celsius.Contains("F"))//convert
                            Temperature = (Temperature * 9 / 5) + 32;
                        TempString = Temperature.ToString("F1", ClassGlobal.Culture) + celsius;
                        this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnMaximum, TempString });
                    }
                }
                catch { }//just do nothing
            }
            catch
            {
            }
            finally
            {
                readInProgress = false;
            }
        }


        public Sensor7Form()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hides rather than closes, so the timer keeps ticking; the tick handler skips reads while
        /// the form is hidden.
        /// </summary>
        private void btnMenu_Click(object sender, EventArgs e)
        {
            this.Hide();
            ClassGlobal.SensorMenu.Show();
        }

        /// <summary>
        /// Switches to the shared Sensor7a form, leaving this one hidden but alive for reuse.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            this.Hide();
            ClassGlobal.Sensor7a.Show();
        }

        /// <summary>
        /// A 50 ms first interval makes the first read start almost immediately after load.
        /// </summary>
        private void Sensor7Form_Load(object sender, EventArgs e)
        {
            tmrReadTemperatures.Interval = 50;
            tmrReadTemperatures.Enabled = true;
        }

        private void tmrReadTemperatures_Tick(object sender, EventArgs e)
        {
            // A new thread is created on every tick, so the up-to-5 s wait in ReadTemperatures
            // never blocks the UI thread.
            Thread RequestThread = new Thread(new ThreadStart(ReadTemperatures));
            try
            {
                // After the first tick, reads repeat every 2 s.
                tmrReadTemperatures.Interval = 2000;
                // The thread is started only while the form is visible and no earlier read is
                // still running; otherwise the tick just reschedules.
                if (this.Visible && !readInProgress)
                {
                    readInProgress = true;
                    RequestThread.Start();
                }
            }
            catch
            { readInProgress = false; }

        }

        private void losefocus(object sender, EventArgs e)
        {
            // Moves focus to the Menu button whenever this handler fires.
            btnMenu.Focus();
        }

        private void Sensor7Form_Closed(object sender, EventArgs e)
        {
            // Stops further ticks once the form is closed; a read already running still finishes.
            tmrReadTemperatures.Enabled = false;
        }
    }
}
