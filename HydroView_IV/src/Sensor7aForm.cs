/*
 * Polls the wizard's selected sensor for its probe status and shows the result as a row of lamps.
 * SetupControls applies the shared colours, fonts and localized texts, and runs before the form is
 * shown. Once the form loads, a timer calls UpdateForm while the form is visible. UpdateForm
 * queues a status request through SensorComms, waits for it, then reads single characters of the
 * sensor's status string. The two buttons hide this form and show instances held in ClassGlobal,
 * so the form is reused rather than recreated.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using HydroLinkProtocol;
using SensorClass;

using HydroView_IV.Classes;

namespace HydroView_IV
{
    public partial class Sensor7aForm : Form
    {
        public Sensor7aForm()
        {
            InitializeComponent();
        }

        public void SetupControls()
        {
            // Most texts come from the FrmSensorConfig4 string table; only the material
            // temperature label uses the FrmSensorConfig2 table below.
            System.Resources.ResourceManager CurrentLangResourceS7a = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager CurrentLangResourceS2 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig2.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            this.BackColor = ClassGlobal.FormColour;
            if (ClassGlobal.RunningCE) Cursor.Hide();

            tbTitle.BackColor = BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            tbTitle.Text = CurrentLangResourceS7a.GetString("GBIOStatusText", ClassGlobal.Culture);
            // The title bar shows this as page 2 of 4.
            tbTitle.PageCount = 4;
            tbTitle.PageNumber = 2;

            btnNext.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnNext.Text = CurrentLangResourceS7a.GetString("BtnNextText", ClassGlobal.Culture);
            btnNext.MainColour = ClassGlobal.ButtonColour;
            btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = BackColor;
            btnNext.BaseColor = BackColor;
            btnNext.ForeColor = ClassGlobal.ButtonFontColour;

            btnMenu.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMenu.Text = CurrentLangResourceS7a.GetString("BtnMenuText", ClassGlobal.Culture);
            btnMenu.MainColour = ClassGlobal.ButtonColour;
            btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = BackColor;
            btnMenu.BaseColor = BackColor;
            btnMenu.ForeColor = ClassGlobal.ButtonFontColour;

            lblDataInvalid.Text = CurrentLangResourceS7a.GetString("LblDataInvalidText", ClassGlobal.Culture);
            lblDataInvalid.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblDataInvalid.ForeColor = ClassGlobal.ControlFontColour;
            iolDataInvalid.BackColor = BackColor;

            lblDigIn1.Text = CurrentLangResourceS7a.GetString("LblDigIn1Text", ClassGlobal.Culture);
            lblDigIn1.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblDigIn1.ForeColor = ClassGlobal.ControlFontColour;
            iolDigIn1.BackColor = BackColor;

            lblDigIn2.Text = CurrentLangResourceS7a.GetString("LblDigIn2Text", ClassGlobal.Culture);
            lblDigIn2.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblDigIn2.ForeColor = ClassGlobal.ControlFontColour;
            iolDigIn2.BackColor = BackColor;

            lblTooCold.Text = CurrentLangResourceS7a.GetString("LblTooColdText", ClassGlobal.Culture);
            lblTooCold.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblTooCold.ForeColor = ClassGlobal.ControlFontColour;
            iolTooCold.BackColor = BackColor;

            lblTooHot.Text = CurrentLangResourceS7a.GetString("LblTooHotText", ClassGlobal.Culture);
            lblTooHot.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblTooHot.ForeColor = ClassGlobal.ControlFontColour;
            iolTooHot.BackColor = BackColor;

            lblMatTempAlarm.Text = CurrentLangResourceS2.GetString("CBInputUseHText", ClassGlobal.Culture);
            lblMatTempAlarm.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblMatTempAlarm.ForeColor = ClassGlobal.ControlFontColour;
            iolMatTempAlarm.BackColor = BackColor;
        }

        public void UpdateForm()
        {
            try
            {
                // Any failure here, such as ConfigSensor falling outside SensorList, is swallowed
                // by the catch below, and the lamps keep their last state.
                Sensor S = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                String Temp;

                int Rc;
                int timeout = 50;
    
                // The request is counted as done only when RequestsComplete passes everything
                // already queued or finished plus one. With 3 complete and 2 pending, Rc is 5 and
                // the loop waits for 6.
                Rc = SensorComms.RequestsComplete + SensorComms.RequestsPending;   // should get an extra one done by end of request
                SensorComms.AddRequest(S, HydroLink.MessageType.Request, Sensor.Parameter.Probe_Status, "");

                // The loop polls every 100 ms for at most 50 passes, so it blocks the calling UI
                // thread for up to about 5 seconds. On timeout, SensorStatus is read anyway and
                // may still hold an earlier reply.
                while ((SensorComms.RequestsComplete < (Rc + 1)) && (timeout > 0))
                {          // wait until incremented by one for this request to be complete
                    timeout--;
                    System.Threading.Thread.Sleep(100);
                }
                   
                // check sensor status for alarm conditions
                Temp = S.SensorStatus;
                // Each lamp is one character of the status string, lit on "1". For "10000010100"
                // (length 11), index 0 lights Data Invalid, 6 lights Digital Input 1 and 8 lights
                // Too Hot. Index 7 (Digital Input 2) and index 10 (Too Cold) stay off.
                if ((Temp != null) && (Temp.Length >= 11))
                {
                    iolDataInvalid.OnOff = (Temp.Substring(0, 1) == "1");
                    iolDigIn1.OnOff = (Temp.Substring(6, 1) == "1");
                    iolDigIn2.OnOff = (Temp.Substring(7, 1) == "1");
                    iolTooCold.OnOff = (Temp.Substring(10, 1) == "1");
                    iolTooHot.OnOff = (Temp.Substring(8, 1) == "1");
                    // Only a status longer than 16 characters carries the material temperature
                    // flags. Otherwise the lamp and its label are greyed out.
                    if (Temp.Length > 16)
                    {
                        // The alarm lights if either character 15 or character 17 is "1".
                        iolMatTempAlarm.OnOff = (Temp.Substring(15, 1) == "1") || ((Temp.Length > 17) && (Temp.Substring(17, 1) == "1"));
                        lblMatTempAlarm.Enabled = true;
                        iolMatTempAlarm.Enabled = true;
                    }
                    else
                    {
                        lblMatTempAlarm.Enabled = false;
                        iolMatTempAlarm.Enabled = false;
                    }
                }
                else
                {
                    // A null or too-short status clears these five lamps, but the material
                    // temperature lamp and its enabled state are left as they were.
                    iolDataInvalid.OnOff = false;
                    iolDigIn1.OnOff = false;
                    iolDigIn2.OnOff = false;
                    iolTooCold.OnOff = false;
                    iolTooHot.OnOff = false;
                }
            }
            catch { }           // trap so it doesn't lock up
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Forms are hidden, never closed, so this instance and its timer live on for the next
            // visit.
            this.Hide();
            ClassGlobal.Sensor7b.Show();
        }

        private void btnMenu_Click(object sender, EventArgs e)
        {
            this.Hide();
            ClassGlobal.SensorMenu.Show();
        }

        private void Sensor7aForm_Load(object sender, EventArgs e)
        {
            // Load fires only the first time the form is shown, so the timer is started once and
            // keeps running while the form is hidden.
            tmrUpdateForm.Enabled = true;
        }

        private void tmrUpdateForm_Tick(object sender, EventArgs e)
        {
            // A hidden form skips polling, so only the page on screen adds requests to the sensor
            // queue.
            if (Visible) UpdateForm();
        }
    }
}
