/*
 * Shows and edits a sensor's air and water calibration values, as frequency and amplitude, on one
 * fixed-size screen. SetupControls styles the controls from the cached fields. ReadSensorConfig
 * sends every control change through Invoke; it queues reads on SensorComms, polls the completion
 * counter and fills the four value buttons. Changing a value button's text raises its TextChanged
 * handler, which parses the text, fills the shared SensorWriteData and starts a thread running
 * WriteSensorConfig. NewReading averages 25 resonator samples and AutoCal starts the sensor's
 * automatic routine and polls its status, and both block the UI thread. The readingconfig flag
 * must be true whenever code sets a value button's text only for display, or that text is written
 * back to the sensor.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using CustomControls;
using HydroView_IV.Classes;
using Microsoft.Win32;
using HydroLinkProtocol;
using System.Reflection;
using System.Resources;
namespace HydroView_IV
{

    /// <summary>
    /// Calibration page form. Navigation hides it and shows another form instead of closing it, so
    /// the same instance and its cached values in the fields below are reused on the next visit.
    /// </summary>
    public class Sensor6Form : System.Windows.Forms.Form
    {
        private CustomControls.FancyButton btnNext;
        private CustomControls.FancyButton btnMenu;
        private System.ComponentModel.IContainer components;
        private Label lblFrequency;
        private Label lblAmplitude;
        private Label lblWater;
        private Label lblAir;
        private FancyButton btnNewWater;
        private FancyButton btnNewAir;
        private FancyButton btnAutoCal;
        private Label lblUpdateFactoryCalibration;
        private ucTitleBar tbTitle;
        private FancyButton btnFreqWater;
        private FancyButton btnFreqAir;
        private FancyButton btnAmpWater;
        private FancyButton btnAmpAir;

        /// <summary>
        /// Last known calibration values. Each starts at -99, which the display code treats as no
        /// value, leaving that box blank and disabled.
        /// </summary>
        double freqair = -99;
        double freqwater = -99;
        double ampair = -99;
        double ampwater = -99;
        /// <summary>
        /// True while code writes display, progress or spinner text into the value buttons, so
        /// their TextChanged handlers skip the sensor write. It is cleared again when user edits
        /// should be sent.
        /// </summary>
        bool readingconfig = false;
        /// <summary>
        /// A single shared write request. Whichever TextChanged handler ran last fills it, and that
        /// handler passes a copy of it to the write thread it starts.
        /// </summary>
        ClassGlobal._SensorWriteData SensorWriteData;
        //------------------------------
        public Sensor6Form()
        {
            InitializeComponent();
            // Under Mono a form gets its window only when first shown; the read threads Invoke on it before.
            CreateHandle();
            // The four handlers are attached here rather than in InitializeComponent. Each turns a
            // text change on a value button into a sensor write unless readingconfig is set.
            btnFreqAir.TextChanged += new EventHandler(btnFreqAir_TextChanged);
            btnFreqWater.TextChanged += new EventHandler(btnFreqWater_TextChanged); 
            btnAmpAir.TextChanged += new EventHandler(btnAmpAir_TextChanged);
            btnAmpWater.TextChanged += new EventHandler(btnAmpWater_TextChanged); 
        }
        //-------------------------------
        private void btnMenu_Click(object sender, EventArgs e)
        {
            // Hides rather than closes, so this form and its cached calibration values can be
            // shown again later.
            Hide();
            ClassGlobal.SensorMenu.Show();
        }

        private void btnNewAir_Click(object sender, EventArgs e)
        {
            // Air and water readings share NewReading and differ only in which pair of value
            // buttons receives the averaged results.
            NewReading(btnFreqAir, btnAmpAir);
        }
        //-------------------------------
        private void btnNewWater_Click(object sender, EventArgs e)
        {
            NewReading(btnFreqWater, btnAmpWater);
        }
        //-------------------------------
        private void btnAutoCal_Click(object sender, EventArgs e)
        {
            // AutoCal runs on the UI thread and returns only after the sensor leaves its running
            // status and the values have been reread.
            AutoCal();
        }
        //-------------------------------
        private void btnNext_Click(object sender, EventArgs e)
        {
            Hide();
            // The next page in this sequence is the form held in ClassGlobal.Sensor5.
            ClassGlobal.Sensor5.Show();
        }
        //--------------------------------------------------------------------------
        private void losefocus(object sender, EventArgs e)
        {
            // Moves focus onto the menu button, away from whichever control had it.
            btnMenu.Focus();
        }
        //--------------------------------------------------------------------------
        void btnFreqAir_TextChanged(object sender, EventArgs e)
        {
            // Skipped while readingconfig is set, so text the code writes for display, progress or
            // the AutoCal spinner is never sent to the sensor.
            if (!readingconfig)
            {
                try
                {
                    // Parsed with ClassGlobal.Culture, the same culture used to format it. Blank
                    // text, a progress string such as 48%, or a spinner glyph throws here, and the
                    // empty catch drops the edit without writing.
                    freqair = Convert.ToDouble(btnFreqAir.Text, ClassGlobal.Culture);
                    // The parameter name is built from the two on-screen labels, frequency plus
                    // air. It is handed on with the parameter type, the value and this button as
                    // the sender control.
                    SensorWriteData.ParamName = lblFrequency.Text + " " + lblAir.Text;
                    SensorWriteData.ParamType = SensorClass.Sensor.Parameter.FrequencyAirCalibration;
                    SensorWriteData.ParamValue = freqair.ToString();
                    SensorWriteData.senderControl = this.btnFreqAir;

                    // Written on its own thread so the sensor exchange does not block the UI. The
                    // thread gets a copy of SensorWriteData taken at the moment it is started.
                    ClassGlobal._SensorWriteData writedata = SensorWriteData;
                    Thread t = new Thread(delegate() { WriteSensorConfig(writedata); });
                    t.Start();
                }
                catch { }
            }
        }
        //--------------------------------------------------------------------------
        void btnFreqWater_TextChanged(object sender, EventArgs e)
        {
            // Same pattern as the frequency-air handler, applied to the frequency-water value.
            if (!readingconfig)
            {
                try
                {
                    freqwater = Convert.ToDouble(btnFreqWater.Text, ClassGlobal.Culture);
                    SensorWriteData.ParamName = lblFrequency.Text + " " + lblWater.Text;
                    SensorWriteData.ParamType = SensorClass.Sensor.Parameter.FrequencyWaterCalibration;
                    SensorWriteData.ParamValue = freqwater.ToString();
                    SensorWriteData.senderControl = this.btnFreqWater;

                    ClassGlobal._SensorWriteData writedata = SensorWriteData;
                    Thread t = new Thread(delegate() { WriteSensorConfig(writedata); });
                    t.Start();
                }
                catch { }
            }
        }
        //--------------------------------------------------------------------------
        void btnAmpAir_TextChanged(object sender, EventArgs e)
        {
            // Same pattern, applied to the amplitude-air value.
            if (!readingconfig)
            {
                try
                {
                    ampair = Convert.ToDouble(btnAmpAir.Text, ClassGlobal.Culture);
                    SensorWriteData.ParamName = lblAmplitude.Text + " " + lblAir.Text;
                    SensorWriteData.ParamType = SensorClass.Sensor.Parameter.AmplitudeAirCalibration;
                    SensorWriteData.ParamValue = ampair.ToString();
                    SensorWriteData.senderControl = this.btnAmpAir;

                    ClassGlobal._SensorWriteData writedata = SensorWriteData;
                    Thread t = new Thread(delegate() { WriteSensorConfig(writedata); });
                    t.Start();
                }
                catch { }
            }
        }
        //--------------------------------------------------------------------------
        void btnAmpWater_TextChanged(object sender, EventArgs e)
        {
            // Same pattern, applied to the amplitude-water value.
            if (!readingconfig)
            {
                try
                {
                    ampwater = Convert.ToDouble(btnAmpWater.Text, ClassGlobal.Culture);
                    SensorWriteData.ParamName = lblAmplitude.Text + " " + lblWater.Text;
                    SensorWriteData.ParamType = SensorClass.Sensor.Parameter.AmplitudeWaterCalibration;
                    SensorWriteData.ParamValue = ampwater.ToString();
                    SensorWriteData.senderControl = this.btnAmpWater;

                    ClassGlobal._SensorWriteData writedata = SensorWriteData;
                    Thread t = new Thread(delegate() { WriteSensorConfig(writedata); });
                    t.Start();
                }
                catch { }
            }
        }
        //--------------------------------------------------------------------------
        private void btn_Click(object sender, EventArgs e)
        {
            //ShowKeypad
            ClassGlobal.Keypad.PlusMinusVisible = false;
            // Opens the shared keypad with a decimal point and no plus-minus key, aimed at the
            // tapped value button. A new Text on that button is what triggers its TextChanged
            // handler and the sensor write.
            ClassGlobal.Keypad.DecimalVisible = true;
            ClassGlobal.Keypad.Target = (CustomControls.FancyButton)sender;
            ClassGlobal.Keypad.Show(this);
        }
        //------------------------------
        public void SetupControls()
        {
            // Page strings come from the FrmSensorConfig3 resource set, looked up with
            // ClassGlobal.Culture.
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", Assembly.GetExecutingAssembly());
            // Guards the value-button text assignments below so they are not written back to the
            // sensor. It is cleared at the end of the method.
            readingconfig = true;
            BackColor = ClassGlobal.FormColour;
            
            if (ClassGlobal.RunningCE)
            {
                // On Windows CE the mouse cursor is hidden.
                Cursor.Hide();
            }

            tbTitle.BackColor = BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            tbTitle.Text = rm.GetString("GBFactorySettingsText", ClassGlobal.Culture);
            // The title bar marks this as page 1 of 3.
            tbTitle.PageCount = 3;
            tbTitle.PageNumber = 1;

            btnMenu.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnMenu.Text = rm.GetString("BtnMenuText", ClassGlobal.Culture);
            btnMenu.MainColour = ClassGlobal.ButtonColour;
            btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = BackColor;
            btnMenu.BaseColor = BackColor;
            btnMenu.ForeColor = ClassGlobal.ControlFontColour;

            btnNext.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnNext.Text = rm.GetString("BtnNextText", ClassGlobal.Culture);
            btnNext.MainColour = ClassGlobal.ButtonColour;
            btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = BackColor;
            btnNext.BaseColor = BackColor;
            btnNext.ForeColor = ClassGlobal.ButtonFontColour;

            lblUpdateFactoryCalibration.Text = rm.GetString("LblNewFactorySettingsText", ClassGlobal.Culture);
            lblUpdateFactoryCalibration.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblUpdateFactoryCalibration.ForeColor = ClassGlobal.ControlFontColour;
            // The heading and the three action buttons are usable only at the Engineer access
            // level.
            lblUpdateFactoryCalibration.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            btnAutoCal.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnAutoCal.Text = rm.GetString("BtnAutoCalText", ClassGlobal.Culture);
            btnAutoCal.MainColour = ClassGlobal.FunctionButtonColour;
            btnAutoCal.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnAutoCal.BackColor = BackColor;
            btnAutoCal.BaseColor = BackColor;
            btnAutoCal.ForeColor = ClassGlobal.ControlFontColour;
            btnAutoCal.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            btnNewAir.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnNewAir.Text = rm.GetString("BtnReadAirText", ClassGlobal.Culture);
            btnNewAir.MainColour = ClassGlobal.FunctionButtonColour;
            btnNewAir.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnNewAir.BackColor = BackColor;
            btnNewAir.BaseColor = BackColor;
            btnNewAir.ForeColor = ClassGlobal.ButtonFontColour;
            btnNewAir.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            btnNewWater.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnNewWater.Text = rm.GetString("BtnReadWaterText", ClassGlobal.Culture);
            btnNewWater.MainColour = ClassGlobal.FunctionButtonColour;
            btnNewWater.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnNewWater.BackColor = BackColor;
            btnNewWater.BaseColor = BackColor;
            btnNewWater.ForeColor = ClassGlobal.ButtonFontColour;
            btnNewWater.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            btnFreqAir.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnFreqAir.MainColour = Color.White;
            btnFreqAir.PressedColour = Color.White;
            btnFreqAir.BorderColor = Color.Black;
            btnFreqAir.CornerSize = new Size(0, 0); 
            btnFreqAir.BackColor = BackColor;
            btnFreqAir.BaseColor = BackColor;
            // Shows the cached frequency with two decimals when it is above -99. At the initial
            // -99 the box is blank, and the Enabled line below makes a blank box untappable.
            if (freqair > -99) { btnFreqAir.Text = freqair.ToString("F2", ClassGlobal.Culture); }
            else { btnFreqAir.Text = ""; }
            btnFreqAir.Enabled = (btnFreqAir.Text != "");

            btnAmpAir.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnAmpAir.MainColour = Color.White;
            btnAmpAir.PressedColour = Color.White;
            btnAmpAir.BorderColor = Color.Black;
            btnAmpAir.CornerSize = new Size(0, 0);
            btnAmpAir.BackColor = BackColor;
            btnAmpAir.BaseColor = BackColor;
            // Amplitude needs a value above -90 and shows one decimal, so 12.34 is shown as 12.3.
            if (ampair > -90) { btnAmpAir.Text = ampair.ToString("F1", ClassGlobal.Culture); }
            else { btnAmpAir.Text = ""; }
            btnAmpAir.Enabled = (btnAmpAir.Text != "");

            btnFreqWater.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnFreqWater.MainColour = Color.White;
            btnFreqWater.PressedColour = Color.White;
            btnFreqWater.BorderColor = Color.Black;
            btnFreqWater.CornerSize = new Size(0, 0);
            btnFreqWater.BackColor = BackColor;
            btnFreqWater.BaseColor = BackColor;
            // Water frequency uses the -90 threshold and two decimals.
            if (freqwater > -90) { btnFreqWater.Text = freqwater.ToString("F2", ClassGlobal.Culture); }
            else { btnFreqWater.Text = ""; }
            btnFreqWater.Enabled = (btnFreqWater.Text != "");

            btnAmpWater.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnAmpWater.MainColour = Color.White;
            btnAmpWater.PressedColour = Color.White;
            btnAmpWater.BorderColor = Color.Black;
            btnAmpWater.CornerSize = new Size(0, 0);
            btnAmpWater.BackColor = BackColor;
            btnAmpWater.BaseColor = BackColor;
            if (ampwater > -90) { btnAmpWater.Text = ampwater.ToString("F1", ClassGlobal.Culture); }
            else { btnAmpWater.Text = ""; }
            btnAmpWater.Enabled = (btnAmpWater.Text != "");

            lblFrequency.Text = rm.GetString("LblFrequencyText", ClassGlobal.Culture);
            lblFrequency.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblFrequency.ForeColor = ClassGlobal.ControlFontColour;
            // A row or column heading is enabled only when at least one box in that row or column
            // holds text and the user is an Engineer.
            lblFrequency.Enabled = (btnFreqAir.Enabled || btnFreqWater.Enabled) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            lblAmplitude.Text = rm.GetString("LblAmplitudeText", ClassGlobal.Culture);
            lblAmplitude.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblAmplitude.ForeColor = ClassGlobal.ControlFontColour;
            lblAmplitude.Enabled = (btnAmpAir.Enabled || btnAmpWater.Enabled) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            lblAir.Text = rm.GetString("LblAirText", ClassGlobal.Culture);
            lblAir.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblAir.ForeColor = ClassGlobal.ControlFontColour;
            lblAir.Enabled = (btnFreqAir.Enabled || btnAmpAir.Enabled) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            lblWater.Text = rm.GetString("LblWaterText", ClassGlobal.Culture);
            lblWater.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblWater.ForeColor = ClassGlobal.ControlFontColour;
            lblWater.Enabled = (btnFreqWater.Enabled || btnAmpWater.Enabled) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            // Cleared only after all four boxes are filled, so later keypad edits are written
            // again.
            readingconfig = false;

        }//************************************************************************************
        /// <summary>
        /// Reads the four calibration values and the calibrate status from the configured sensor
        /// and shows them. Every control change goes through Invoke with ClassGlobal delegates, so
        /// the method can run on a worker thread. Its waits sleep whichever thread calls it.
        /// </summary>
        public void ReadSensorConfig()
        { 
            // Counted in 100 ms polls, so each wait gives up after about 15 seconds.
            const int ReadTimeout = 150;
            int reqbasecomplete;
            int waittimeout;
            int i;

            // Navigation, actions and value boxes are all disabled for the duration of the read.
            Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMenu, false });
            Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnNext, false });
            Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnAutoCal, false });
            Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnNewWater, false });
            Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnNewAir, false });
            Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnAmpAir, false });
            Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnAmpWater, false });
            Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnFreqAir, false });
            Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnFreqWater, false });
            // Set after the disables so the text written below counts as display and not as an
            // edit.
            readingconfig = true;

            try
            {
                SensorClass.Sensor thissensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];

                // The baseline counts both finished and already queued requests, so the wait ends
                // only once everything ahead plus these five has completed. For example, 10
                // complete and 2 pending give a target of 17.
                reqbasecomplete = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                // Four calibration reads plus one status command. The 5 in the wait target below
                // must match this count.
                SensorComms.AddRequest(thissensor, HydroLink.MessageType.Read, SensorClass.Sensor.Parameter.FrequencyAirCalibration, "");
                SensorComms.AddRequest(thissensor, HydroLink.MessageType.Read, SensorClass.Sensor.Parameter.FrequencyWaterCalibration, "");
                SensorComms.AddRequest(thissensor, HydroLink.MessageType.Read, SensorClass.Sensor.Parameter.AmplitudeAirCalibration, "");
                SensorComms.AddRequest(thissensor, HydroLink.MessageType.Read, SensorClass.Sensor.Parameter.AmplitudeWaterCalibration, "");
                SensorComms.AddRequest(thissensor, HydroLink.MessageType.Command, SensorClass.Sensor.Parameter.CommandReadStatus, "");
                waittimeout = ReadTimeout;
                // Stops at the target or on timeout. A timeout is not reported, and the code
                // continues with whatever the sensor object holds.
                while (SensorComms.RequestsComplete < (reqbasecomplete + 5) && waittimeout > 0)
                {           
                    Thread.Sleep(100);
                    waittimeout -= 1;
                }

                // The second pass re-requests only values still below -95, which catches the -99
                // no-value marker, plus the status if it still contains -99. i counts the requests
                // added so the wait target matches them.
                reqbasecomplete = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                i = 0;
                waittimeout = ReadTimeout;
                if (thissensor.FrequencyAirCalibration < -95)
                {
                    SensorComms.AddRequest(thissensor, HydroLink.MessageType.Read, SensorClass.Sensor.Parameter.FrequencyAirCalibration, "");
                    i += 1;
                }
                if (thissensor.FrequencyWaterCalibration < -95)
                {
                    SensorComms.AddRequest(thissensor, HydroLink.MessageType.Read, SensorClass.Sensor.Parameter.FrequencyWaterCalibration, "");
                    i += 1;
                }
                if (thissensor.AmplitudeAirCalibration < -95)
                {
                    SensorComms.AddRequest(thissensor, HydroLink.MessageType.Read, SensorClass.Sensor.Parameter.AmplitudeAirCalibration, "");
                    i += 1;
                }
                if (thissensor.AmplitudeWaterCalibration < -95)
                {
                    SensorComms.AddRequest(thissensor, HydroLink.MessageType.Read, SensorClass.Sensor.Parameter.AmplitudeWaterCalibration, "");
                    i += 1;
                }
                if (thissensor.CalibrateStatus.Contains("-99"))
                {
                    SensorComms.AddRequest(thissensor, HydroLink.MessageType.Command, SensorClass.Sensor.Parameter.CommandReadStatus, "");
                    i += 1;
                }                
                // With i at 0, this loop only waits for requests that were already pending when
                // the baseline was taken.
                while (SensorComms.RequestsComplete < (reqbasecomplete + i) && waittimeout > 0)
                {
                    Thread.Sleep(100);
                    waittimeout -= 1;
                }

                // A value above -90 is shown and made editable for an Engineer, together with its
                // headings. Anything else blanks and disables the box. Headings are only ever
                // enabled here, never dimmed.
                freqair = thissensor.FrequencyAirCalibration;
                if (freqair > -90)
                { 
                    Invoke(ClassGlobal.ChangeTextBox, new object[]{btnFreqAir, freqair.ToString("F2", ClassGlobal.Culture)});
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnFreqAir, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblFrequency, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblAir, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                }
                else
                {
                    Invoke(ClassGlobal.ChangeTextBox, new object[] { btnFreqAir, "" });
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnFreqAir, false });
                }

                freqwater = thissensor.FrequencyWaterCalibration;
                if (freqwater > -90)
                {
                    Invoke(ClassGlobal.ChangeTextBox, new object[]{btnFreqWater, freqwater.ToString("F2", ClassGlobal.Culture)});
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnFreqWater, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblFrequency, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblWater, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                }
                else
                {
                    Invoke(ClassGlobal.ChangeTextBox, new object[] { btnFreqWater, "" });
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnFreqWater, false });
                }
                
                // Amplitude values are shown with one decimal, the frequencies above with two.
                ampair = thissensor.AmplitudeAirCalibration;
                if (ampair > -90)
                {
                    Invoke(ClassGlobal.ChangeTextBox, new object[]{btnAmpAir, ampair.ToString("F1", ClassGlobal.Culture)});
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnAmpAir, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblAmplitude, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblAir, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                }
                else
                {
                    Invoke(ClassGlobal.ChangeTextBox, new object[] { btnAmpAir, "" });
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnAmpAir, false });
                }

                ampwater = thissensor.AmplitudeWaterCalibration;
                if (ampwater > -90)
                {
                    Invoke(ClassGlobal.ChangeTextBox, new object[]{btnAmpWater, ampwater.ToString("F1", ClassGlobal.Culture)});
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnAmpWater, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblAmplitude, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblWater, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                }
                else
                {
                    Invoke(ClassGlobal.ChangeTextBox, new object[] { btnAmpWater, "" });
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnAmpWater, false });
                }

                // AutoCal becomes available to an Engineer only when the status text contains a 0.
                // A null status, or any status without a 0, keeps it disabled.
                string calstatus = thissensor.CalibrateStatus;
                if (calstatus != null && calstatus.Contains("0"))
                {
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnAutoCal, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                }
                else
                {
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnAutoCal, (false) });
                }

            }
            catch { }
            // Reached even after an exception in the block above. The read buttons and navigation
            // come back, while the value boxes and AutoCal keep whatever state the block left them
            // in.
            Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnNewWater, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
            Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnNewAir, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });

            Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMenu, (true) });
            Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnNext, (true) });
            // Cleared last so that later edits are written to the sensor again.
            readingconfig = false;
        }//************************************************************************************
        /// <summary>
        /// Runs on the thread started by a TextChanged handler. It sends the copy of SensorWriteData
        /// it is given through SensorComms.WriteSensorParameter and passes the edited button along as the
        /// sender control.
        /// </summary>
        private void WriteSensorConfig(ClassGlobal._SensorWriteData writedata)
        {
            // Only ConfigSensor indices 0 to 15 are written. Any other index makes the edit a
            // silent no-op.
            if (ClassGlobal.ConfigSensor > -1 && ClassGlobal.ConfigSensor < 16)
            {
                SensorClass.Sensor thissensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                SensorComms.WriteSensorParameter(thissensor, writedata.ParamName, writedata.ParamType, writedata.ParamValue, writedata.senderControl);
            }
        }//************************************************************************************
        /// <summary>
        /// Takes 25 resonator readings from the sensor, averages their frequency and amplitude
        /// fields, and puts the results into the given pair of buttons. Because readingconfig is
        /// cleared before those results are assigned, this also writes them to the sensor. It
        /// blocks the UI thread for the whole sampling.
        /// </summary>
        private void NewReading(FancyButton btnFreq, FancyButton btnAmp)
        {
            // Each sample waits at most 50 polls of 100 ms, about 5 seconds.
            const int ReadTimeout = 50;
            int i;
            int reqbasecomplete;
            int waittimeout;
            int count;
            int Freqcount = 0;
            int Ampcount = 0;
            double Freqvalue = 0;
            double Ampvalue = 0;
            string resonparams;
            string[] resparams = new string[8];
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());
            
            // Nothing happens unless the user confirms with Yes.
            if (ClassGlobal.CustomMessageBox.Show(this, rm.GetString("AirWaterCalUpdateDescText", ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                SensorClass.Sensor thissensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                // A missing sensor entry ends the method with all controls untouched.
                if (thissensor != null) 
                {
                    readingconfig = true;
                    // AutoCal's enabled state is saved so it can be restored unchanged. The other
                    // action and navigation buttons are re-enabled unconditionally at the end.
                    bool btnautocal = btnAutoCal.Enabled;    
                    btnMenu.Enabled = false;
                    btnNext.Enabled = false;
                    btnNewAir.Enabled = false;
                    btnNewWater.Enabled = false;
                    btnAutoCal.Enabled = false;
                    btnFreqAir.Enabled = false;
                    btnFreqWater.Enabled = false;
                    btnAmpAir.Enabled = false;
                    btnAmpWater.Enabled = false;
                    // Repaints the disabled state before the blocking loop starts.
                    Refresh();

                    Freqvalue = 0;
                    Freqcount = 0;
                    Ampvalue = 0;
                    Ampcount = 0;
 
                    // Takes 25 samples. The progress text i*4 runs 0%, 4% up to 96% and is written
                    // while readingconfig is set, so it is never sent to the sensor.
                    for (i = 0; i < 25; i++)
                    {
                        if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor] != null)
                        { 
                            reqbasecomplete = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                            waittimeout = ReadTimeout;
                            // One ResonatorParameters list-entry read per sample. After the wait,
                            // the method parses whatever thissensor.ResonatorParameters then
                            // holds, whether or not the request completed.
                            SensorComms.AddRequest(thissensor, HydroLink.MessageType.ReadListEntry, SensorClass.Sensor.Parameter.ResonatorParameters, "");
                            while (waittimeout > 0 && SensorComms.RequestsComplete < reqbasecomplete + 1)
                            { 
                                waittimeout -= 1;
                                Thread.Sleep(100);
                            }

                            try
                            {
                                resonparams = thissensor.ResonatorParameters;
                                // Split with no arguments splits on whitespace, so repeated spaces
                                // give empty entries. count numbers only the non-empty tokens: in
                                // "a  b c", the tokens a, b and c get counts 1, 2 and 3 despite
                                // the empty entry.
                                resparams = resonparams.Split();

                                count = 0;
                                for (int ii = 0; ii < resparams.Length; ii++)
                                {
                                    if (resparams[ii] != "") { count += 1; }

                                    if (count == 7 && resparams[ii] != "")
                                    {
                                        Freqvalue += Convert.ToDouble(resparams[ii]);
                                        Freqcount += 1;
                                        btnFreq.Text = (i * 4).ToString() + "%";
                                    }

                                    // The 8th non-empty token is added to the amplitude sum only
                                    // for the listed sensor configurations. For any other
                                    // configuration Ampcount stays 0 and the amplitude box ends up
                                    // blank.
                                    if (count == 8 && resparams[ii] != "")
                                    {
                                        switch (thissensor.CustomConfigs)
                                        {
                                            case SensorClass.Sensor.SensorConfig.AirPressure:
                                            case SensorClass.Sensor.SensorConfig.AirPressureWaterPressure:
                                            case SensorClass.Sensor.SensorConfig.AirPressureWaterPressureHumidity:
                                            case SensorClass.Sensor.SensorConfig.AirPressureWaterPressureHumidityTemp:
                                            case SensorClass.Sensor.SensorConfig.AirPressureWaterPressureHumidityTempWaterPressure:
                                            case SensorClass.Sensor.SensorConfig.AirPressureWaterPressureHumidityTempWaterPressureMoisture:
                                            case SensorClass.Sensor.SensorConfig.Moisture:
                                            case SensorClass.Sensor.SensorConfig.MoistureSalinity:
                                            case SensorClass.Sensor.SensorConfig.PeriScan:
                                            case SensorClass.Sensor.SensorConfig.Salinity:
                                            case SensorClass.Sensor.SensorConfig.Temp:
                                            case SensorClass.Sensor.SensorConfig.TempHumidity:
                                            case SensorClass.Sensor.SensorConfig.TempHumidityPressure:
                                            case SensorClass.Sensor.SensorConfig.WaterPressure:
                                            case SensorClass.Sensor.SensorConfig.WaterPressureTemp:
                                            case SensorClass.Sensor.SensorConfig.WaterTemp:
                                                {
                                                    Ampvalue += Convert.ToDouble(resparams[ii]);
                                                    Ampcount += 1;
                                                    btnAmp.Text = (i * 4).ToString() + "%";
                                                    break;
                                                }
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }

                    // Cleared before the results are assigned, so setting the averaged text below
                    // raises the TextChanged handlers with writing enabled and sends both values
                    // to the sensor.
                    readingconfig = false;
   
                    // The average covers only the samples that parsed: 25 frequencies summing to
                    // 1250.5 give 50.02. With none, the box is blanked, the parse in its handler
                    // fails and nothing is written.
                    if (Freqcount > 0) { btnFreq.Text = ((double)(Freqvalue / Freqcount)).ToString("F2", ClassGlobal.Culture); }
                    else { btnFreq.Text = ""; }
                    // Both handlers fill the same SensorWriteData before starting a write thread.
                    // This pause spaces the frequency write and the amplitude write apart.
                    Application.DoEvents();
                    Thread.Sleep(100);
                    if (Ampcount > 0) { btnAmp.Text = ((double)(Ampvalue / Ampcount)).ToString("F1", ClassGlobal.Culture); }
                    else { btnAmp.Text = ""; }

                    btnMenu.Enabled = true;
                    btnNext.Enabled = true;
                    btnNewAir.Enabled = true;
                    btnNewWater.Enabled = true;
                    btnAutoCal.Enabled = btnautocal;

                    // Enabled from the current text of all four boxes, including the pair this
                    // reading did not touch.
                    btnFreqAir.Enabled = (btnFreqAir.Text != "");
                    btnFreqWater.Enabled = (btnFreqWater.Text != "");
                    btnAmpAir.Enabled = (btnAmpAir.Text != "");
                    btnAmpWater.Enabled = (btnAmpWater.Text != "");
                }
            }
        }//************************************************************************************
        /// <summary>
        /// Starts the sensor's automatic calibration and polls its status, showing a slash spinner,
        /// until the status is no longer 3. It then rereads all values through ReadSensorConfig,
        /// and runs on and blocks the UI thread throughout.
        /// </summary>
        private void AutoCal()
        {
            // Each command wait is at most 20 polls of 100 ms, about 2 seconds.
            const int ReadTimeout = 20;
            int reqbasecomplete;
            int waittimeout;
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());
            
            if (ClassGlobal.CustomMessageBox.Show(this, rm.GetString("AirWaterCalUpdateDescText", ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                SensorClass.Sensor thissensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];

                btnMenu.Enabled = false;
                btnNext.Enabled = false;
                btnNewAir.Enabled = false;
                btnNewWater.Enabled = false;
                btnAutoCal.Enabled = false;

                // Spinner glyphs replace the values. readingconfig is still false at this point,
                // but "/" fails to parse in the handlers, so nothing is written.
                btnFreqAir.Text = "/";
                btnFreqWater.Text = "/";
                btnAmpAir.Text = "/";
                btnAmpWater.Text = "/";

                btnFreqAir.Enabled = false;
                btnFreqWater.Enabled = false;
                btnAmpAir.Enabled = false;
                btnAmpWater.Enabled = false;

                // Set before the loop so the alternating glyphs are skipped by the handlers
                // without being parsed.
                readingconfig = true;
                Refresh();

                reqbasecomplete = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                waittimeout = ReadTimeout;
                // The start command is followed by a status read, so CalibrateStatus reflects the
                // running routine before the loop tests it.
                SensorComms.AddRequest(thissensor, HydroLink.MessageType.Command, SensorClass.Sensor.Parameter.CommandStartAuto, "");
                while (waittimeout > 0 && SensorComms.RequestsComplete < reqbasecomplete + 1)
                {
                    waittimeout -= 1;
                    Thread.Sleep(100);
                }

                reqbasecomplete = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                waittimeout = ReadTimeout;
                SensorComms.AddRequest(thissensor, HydroLink.MessageType.Command, SensorClass.Sensor.Parameter.CommandReadStatus, "");
                while (waittimeout > 0 && SensorComms.RequestsComplete < reqbasecomplete + 1)
                {
                    waittimeout -= 1;
                    Thread.Sleep(100);
                }
                // An extra half-second pause before the status is first tested.
                Thread.Sleep(500);

                // Each pass polls the status for up to about 2 seconds and then waits 500 ms. The
                // loop ends only when the status string is something other than exactly 3.
                while (thissensor.CalibrateStatus == "3")
                {
                    reqbasecomplete = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                    waittimeout = ReadTimeout;
                    SensorComms.AddRequest(thissensor, HydroLink.MessageType.Command, SensorClass.Sensor.Parameter.CommandReadStatus, "");
                    while (waittimeout > 0 && SensorComms.RequestsComplete < reqbasecomplete + 1)
                    {
                        waittimeout -= 1;
                        Thread.Sleep(100);
                    }

                    // Alternates all four boxes between / and \ on each pass as a busy indicator.
                    if (btnFreqAir.Text == "/") 
                    { 
                        btnFreqAir.Text = "\\";
                        btnFreqWater.Text = "\\";
                        btnAmpAir.Text = "\\";
                        btnAmpWater.Text = "\\";
                    }
                    else
                    {
                        btnFreqAir.Text = "/";
                        btnFreqWater.Text = "/";
                        btnAmpAir.Text = "/";
                        btnAmpWater.Text = "/";
                    }
                    Thread.Sleep(500);
                }

                // Cleared before ReadSensorConfig, which sets and clears it again itself while it
                // refills the boxes and re-enables the buttons, including AutoCal based on the new
                // status.
                readingconfig = false;
                ReadSensorConfig();
            }

        }
        //------------------------------
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //------------------------------
        private void InitializeComponent()
        {
            this.btnNext = new CustomControls.FancyButton();
            this.btnMenu = new CustomControls.FancyButton();
            this.lblFrequency = new System.Windows.Forms.Label();
            this.lblAmplitude = new System.Windows.Forms.Label();
            this.lblWater = new System.Windows.Forms.Label();
            this.lblAir = new System.Windows.Forms.Label();
            this.btnNewWater = new CustomControls.FancyButton();
            this.btnNewAir = new CustomControls.FancyButton();
            this.btnAutoCal = new CustomControls.FancyButton();
            this.lblUpdateFactoryCalibration = new System.Windows.Forms.Label();
            this.btnFreqWater = new CustomControls.FancyButton();
            this.btnFreqAir = new CustomControls.FancyButton();
            this.btnAmpWater = new CustomControls.FancyButton();
            this.btnAmpAir = new CustomControls.FancyButton();
            this.tbTitle = new ucTitleBar();
            this.SuspendLayout();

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
            this.btnNext.TabIndex = 44;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);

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
            this.btnMenu.TabIndex = 43;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);

            this.lblFrequency.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblFrequency.Location = new System.Drawing.Point(8, 86);
            this.lblFrequency.Name = "lblFrequency";
            this.lblFrequency.Size = new System.Drawing.Size(127, 26);
            this.lblFrequency.Text = "lblFrequency";

            this.lblAmplitude.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblAmplitude.Location = new System.Drawing.Point(8, 139);
            this.lblAmplitude.Name = "lblAmplitude";
            this.lblAmplitude.Size = new System.Drawing.Size(127, 26);
            this.lblAmplitude.Text = "lblAmplitude";

            this.lblWater.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblWater.Location = new System.Drawing.Point(141, 50);
            this.lblWater.Name = "lblWater";
            this.lblWater.Size = new System.Drawing.Size(75, 26);
            this.lblWater.Text = "lblWater";

            this.lblAir.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblAir.Location = new System.Drawing.Point(232, 50);
            this.lblAir.Name = "lblAir";
            this.lblAir.Size = new System.Drawing.Size(75, 26);
            this.lblAir.Text = "lblAir";

            this.btnNewWater.BaseColor = System.Drawing.Color.Empty;
            this.btnNewWater.BorderColor = System.Drawing.Color.Black;
            this.btnNewWater.CornerSize = new System.Drawing.Size(20, 20);
            this.btnNewWater.HoldDownRepeatAction = false;
            this.btnNewWater.Location = new System.Drawing.Point(141, 226);
            this.btnNewWater.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnNewWater.Name = "btnNewWater";
            this.btnNewWater.PressedColour = System.Drawing.Color.Empty;
            this.btnNewWater.RepeatActionSpeed = 0;
            this.btnNewWater.Size = new System.Drawing.Size(75, 41);
            this.btnNewWater.TabIndex = 58;
            this.btnNewWater.Click += new System.EventHandler(this.btnNewWater_Click);

            this.btnNewAir.BaseColor = System.Drawing.Color.Empty;
            this.btnNewAir.BorderColor = System.Drawing.Color.Black;
            this.btnNewAir.CornerSize = new System.Drawing.Size(20, 20);
            this.btnNewAir.HoldDownRepeatAction = false;
            this.btnNewAir.Location = new System.Drawing.Point(232, 226);
            this.btnNewAir.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnNewAir.Name = "btnNewAir";
            this.btnNewAir.PressedColour = System.Drawing.Color.Empty;
            this.btnNewAir.RepeatActionSpeed = 0;
            this.btnNewAir.Size = new System.Drawing.Size(75, 41);
            this.btnNewAir.TabIndex = 59;
            this.btnNewAir.Click += new System.EventHandler(this.btnNewAir_Click);

            this.btnAutoCal.BaseColor = System.Drawing.Color.Empty;
            this.btnAutoCal.BorderColor = System.Drawing.Color.Black;
            this.btnAutoCal.CornerSize = new System.Drawing.Size(20, 20);
            this.btnAutoCal.HoldDownRepeatAction = false;
            this.btnAutoCal.Location = new System.Drawing.Point(18, 226);
            this.btnAutoCal.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnAutoCal.Name = "btnAutoCal";
            this.btnAutoCal.PressedColour = System.Drawing.Color.Empty;
            this.btnAutoCal.RepeatActionSpeed = 0;
            this.btnAutoCal.Size = new System.Drawing.Size(105, 41);
            this.btnAutoCal.TabIndex = 60;
            this.btnAutoCal.Click += new System.EventHandler(this.btnAutoCal_Click);

            this.lblUpdateFactoryCalibration.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblUpdateFactoryCalibration.Location = new System.Drawing.Point(18, 197);
            this.lblUpdateFactoryCalibration.Name = "lblUpdateFactoryCalibration";
            this.lblUpdateFactoryCalibration.Size = new System.Drawing.Size(289, 26);
            this.lblUpdateFactoryCalibration.Text = "lblUpdateFactoryCalibration";

            this.btnFreqWater.Location = new System.Drawing.Point(141, 84);
            this.btnFreqWater.Name = "btnFreqWater";
            this.btnFreqWater.Size = new System.Drawing.Size(75, 28);
            this.btnFreqWater.TabIndex = 71;
            this.btnFreqWater.Click += new System.EventHandler(this.btn_Click);

            this.btnFreqAir.Location = new System.Drawing.Point(232, 84);
            this.btnFreqAir.Name = "btnFreqAir";
            this.btnFreqAir.Size = new System.Drawing.Size(75, 28);
            this.btnFreqAir.TabIndex = 72;
            this.btnFreqAir.Click += new System.EventHandler(this.btn_Click);

            this.btnAmpWater.Location = new System.Drawing.Point(141, 137);
            this.btnAmpWater.Name = "btnAmpWater";
            this.btnAmpWater.Size = new System.Drawing.Size(75, 28);
            this.btnAmpWater.TabIndex = 73;
            this.btnAmpWater.Click += new System.EventHandler(this.btn_Click);

            this.btnAmpAir.Location = new System.Drawing.Point(232, 137);
            this.btnAmpAir.Name = "btnAmpAir";
            this.btnAmpAir.Size = new System.Drawing.Size(75, 28);
            this.btnAmpAir.TabIndex = 74;
            this.btnAmpAir.Click += new System.EventHandler(this.btn_Click);

            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 65;

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.btnAmpAir);
            this.Controls.Add(this.btnAmpWater);
            this.Controls.Add(this.btnFreqAir);
            this.Controls.Add(this.btnFreqWater);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.lblUpdateFactoryCalibration);
            this.Controls.Add(this.btnAutoCal);
            this.Controls.Add(this.btnNewAir);
            this.Controls.Add(this.btnNewWater);
            this.Controls.Add(this.lblAir);
            this.Controls.Add(this.lblWater);
            this.Controls.Add(this.lblAmplitude);
            this.Controls.Add(this.lblFrequency);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Sensor6Form";
            this.Text = "Sensor6Form";
            this.ResumeLayout(false);
        }

    }//********************************************************************************************
}
