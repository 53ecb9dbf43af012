/*
 * Drives one wizard page that shows how reliably the unit has talked to the sensor chosen by
 * ClassGlobal.ConfigSensor and, for a fixed set of sensor configurations, the sensor's total run
 * time. SetupControls sets fonts, colours and localized text from the FrmSensorConfig4 string
 * table. Loading the form starts a timer, and while the form is visible each tick calls
 * UpdateForm. UpdateForm asks SensorComms for the run time, waits a bounded time for the reply and
 * rewrites the labels. The Next and Menu buttons hide this form and show the shared
 * ClassGlobal.Sensor8 or SensorMenu instance.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Reflection;
using HydroView_IV.Classes;
using SensorClass;
using HydroLinkProtocol;

namespace HydroView_IV
{
    public partial class Sensor7bForm : Form
    {
        /// <summary>
        /// Styles every control from the ClassGlobal theme values, and the constructor does not
        /// call it.
        /// </summary>
        public void SetupControls()
        {
            ResourceManager LangResources = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings", Assembly.GetExecutingAssembly());

            BackColor = ClassGlobal.FormColour;
            if (ClassGlobal.RunningCE == true)
            {
                Cursor.Hide();
            }

            tbTitle.BackColor = BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            tbTitle.Text = LangResources.GetString("GBIOStatusText", ClassGlobal.Culture);
			tbTitle.PageCount = 4;
			tbTitle.PageNumber = 3;

            this.btnNext.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            this.btnNext.Text = LangResources.GetString("BtnNextText", ClassGlobal.Culture);
            this.btnNext.MainColour = ClassGlobal.ButtonColour;
            this.btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            this.btnNext.BackColor = BackColor;
            this.btnNext.BaseColor = BackColor;
            this.btnNext.ForeColor = ClassGlobal.ButtonFontColour;

            this.btnMenu.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            this.btnMenu.Text = LangResources.GetString("BtnMenuText", ClassGlobal.Culture);
            this.btnMenu.MainColour = ClassGlobal.ButtonColour;
            this.btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            this.btnMenu.BackColor = BackColor;
			this.btnMenu.BaseColor = BackColor;
            this.btnMenu.ForeColor = ClassGlobal.ButtonFontColour;

            lblCommsRel.Text = LangResources.GetString("LblCommsRelText", ClassGlobal.Culture);
            lblCommsRel.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            lblCommsRel.ForeColor = ClassGlobal.ControlFontColour;

            // Placeholder kept until UpdateForm has a nonzero completed count to compute from.
            lblCommsRelValue.Text = "100%";
            lblCommsRelValue.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            lblCommsRelValue.ForeColor = ClassGlobal.ControlFontColour;

            lblSensorRun.Text = LangResources.GetString("LblSensorRunText", ClassGlobal.Culture);
            lblSensorRun.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            lblSensorRun.ForeColor = ClassGlobal.ControlFontColour;

            // Left blank until the first UpdateForm run fills in a run time or "---".
            lblSensorRunValue.Text = "";
            lblSensorRunValue.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            lblSensorRunValue.ForeColor = ClassGlobal.ControlFontColour;
        }

        /// <summary>
        /// Runs on the timer's thread. The run-time request waits on that same thread for up to
        /// five seconds.
        /// </summary>
        public void UpdateForm()
        {
            ResourceManager LangResources = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings", Assembly.GetExecutingAssembly());

            try
            {
                // An out-of-range ConfigSensor throws here, and the empty catch below then leaves
                // every label unchanged.
                Sensor thisSensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];

                switch (thisSensor.CustomConfigs)
                {
                    case Sensor.SensorConfig.AftertoolPT1000:
                    case Sensor.SensorConfig.VaisalaP:
                    case Sensor.SensorConfig.VaisalaPT:
                    case Sensor.SensorConfig.VaisalaPTH:
                    case Sensor.SensorConfig.VaisalaPTHU:
                    case Sensor.SensorConfig.VaisalaPTU:
                    case Sensor.SensorConfig.VaisalaTH:
                    case Sensor.SensorConfig.VaisalaTHU:
                    case Sensor.SensorConfig.VaisalaU:
                    case Sensor.SensorConfig.VaisalaT:
                    case Sensor.SensorConfig.VaisalaH:
                        // The counter allows 50 polls of 100 ms each, so the wait lasts at most
                        // five seconds.
                        int Counter = 50;
                        // The snapshot counts requests already pending, so the loop below ends
                        // only after they and the new request have all completed.
                        int RequestCount = SensorComms.RequestsComplete + SensorComms.RequestsPending;

                        SensorComms.AddRequest(thisSensor, HydroLink.MessageType.GetData, Sensor.Parameter.SenRunTime, "");

                        // On timeout the code goes on and shows whatever MinutesRun already holds.
                        while ((SensorComms.RequestsComplete < (RequestCount + 1)) && (Counter > 0))
                        {
                            Counter--;
                            Thread.Sleep(100);
                        }

                        // Splits the minutes using integer division. For example, 1505 minutes
                        // gives d = 25/24 = 1, h = 25 - 24 = 1 and m = 1505 - 60 - 1440 = 5, which
                        // shows as "1 days 1 hours 05 minutes" with the localized words.
                        int d = thisSensor.MinutesRun / 60 / 24;
                        int h = (thisSensor.MinutesRun / 60) - (d * 24);
                        int m = thisSensor.MinutesRun - (h * 60) - (d * 60 * 24);

                        lblSensorRunValue.Text = d.ToString() + " " + LangResources.GetString("DaysText", ClassGlobal.Culture) + " " + h.ToString() + " " + LangResources.GetString("HoursText", ClassGlobal.Culture) + " " + m.ToString("D2") + " " + LangResources.GetString("MinutesText", ClassGlobal.Culture);
                        lblSensorRunValue.Enabled = true;
                        lblSensorRun.Enabled = true;
                        break;

                    default:
                        lblSensorRunValue.Enabled = false;
                        lblSensorRunValue.Text = "---";
                        lblSensorRun.Enabled = false;
                        break;
                }

                // A short text such as "---" sits next to its caption and is centred. A longer
                // run-time string moves to a full-width row under the caption and is
                // right-aligned.
                if (this.lblSensorRunValue.Text.Length < 10)
                {
                    lblSensorRunValue.Width = 101;
                    lblSensorRunValue.Location = new Point(217, 154);
                    lblSensorRunValue.TextAlign = ContentAlignment.TopCenter;
                }
                else
                {
                    lblSensorRunValue.Width = 310;
                    lblSensorRunValue.Location = new Point(8, 184);
                    lblSensorRunValue.TextAlign = ContentAlignment.TopRight;
                }

                // Comms Reliability
                int RequestsComplete = SensorComms.CommsReliability[ClassGlobal.ConfigSensor, 1];
                int RequestsSent = SensorComms.CommsReliability[ClassGlobal.ConfigSensor, 0];

                // The check on the completed count prevents a division by zero. Until that count
                // is positive, the label keeps its last value.
                if (RequestsComplete > 0)
                {
                    // Uses element 1 as the divisor and subtracts element 0 from it. For example,
                    // 200 and 10 give 100 * 190 / 200 = 95.0%.
                    double PercRel = 100 * (double)(RequestsComplete - RequestsSent) / RequestsComplete;

                    lblCommsRelValue.Text = PercRel.ToString("F1", ClassGlobal.Culture) + "%";
                }
            }
            catch
            {
            }
        }

        public Sensor7bForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hides the form instead of closing it, so the instance and its timer survive for later
        /// use.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            this.Hide();
            ClassGlobal.Sensor8.Show();
        }

        private void btnMenu_Click(object sender, EventArgs e)
        {
            this.Hide();
            ClassGlobal.SensorMenu.Show();
        }

        /// <summary>
        /// The timer interval is 2000 ms, so the first refresh comes about two seconds after the
        /// first show.
        /// </summary>
        private void Sensor7bForm_Load(object sender, EventArgs e)
        {
            tmrUpdateForm.Enabled = true;
        }

        /// <summary>
        /// The timer keeps ticking while the form is hidden, and this check skips those ticks.
        /// </summary>
        private void tmrUpdateForm_Tick(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                UpdateForm();
            }
        }
    }
}
