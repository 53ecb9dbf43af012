/*
 * Acts as a hub page that sends the user to the sensor setup pages kept on Classes.ClassGlobal.
 * Most buttons follow the same steps: hide this form, start a named thread that runs one of the
 * global read routines, then show the target page. The page is shown straight after Start, and
 * nothing here waits for or joins that thread, so the page is visible while the read may still be
 * running. The constructor only builds the designer layout; SetupControls must be called to apply
 * the global colours, font and localized labels. The menu button is the only exit that runs the
 * flash-commit check.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CustomControls;
namespace HydroView_IV
{
    public partial class SensorMenuForm : Form
    {
        /// <summary>
        /// Builds only the designer layout, so the buttons keep their designer colours and have no
        /// text until SetupControls runs.
        /// </summary>
        public SensorMenuForm()
        {
            InitializeComponent();
        }

        private void btnMenu_Click(object sender, EventArgs e)
        {
            // Runs the global flash-commit check before leaving this page, so it happens every
            // time the user goes back through this button.
            Classes.ClassGlobal.CheckFlashCommit();
            // The form is hidden rather than closed, so this instance stays alive and can be shown
            // again from the global menu.
            Hide();
            Classes.ClassGlobal.Menu.Show();
        }

        private void btnSensor_Click(object sender, EventArgs e)
        {
            Hide();
            // The read routine runs on its own thread so the UI thread is not blocked; the thread
            // name only helps tell it apart from the other read threads.
            Thread T;
            // -- read sensor settings
            T = new Thread(Classes.ClassGlobal.ReadSensorIDConfig);
            T.Name = "ReadSensorIDConfig";
            T.Start();
            // Sensor0 is shown at once, without waiting for ReadSensorIDConfig to finish.
            Classes.ClassGlobal.Sensor0.Show();
        }

        private void btnIO_Click(object sender, EventArgs e)
        {
            Hide();
            Thread T;
            // -- read sensor settings
            T = new Thread(Classes.ClassGlobal.ReadSensorIOConfig);
            T.Name = "ReadSensorIOConfig";
            T.Start();
            // Sensor1 is shown while ReadSensorIOConfig may still be running, in the same way as
            // the identity page.
            Classes.ClassGlobal.Sensor1.Show();
        }

        private void btnSigProc_Click(object sender, EventArgs e)
        {
            // The form is hidden before ConfigSensor is used to index SensorList, so that index
            // must be in range; otherwise the indexer throws after the page is already hidden.
            Hide();
            // -- setup titlebars
            switch (Classes.ClassGlobal.SensorList[Classes.ClassGlobal.ConfigSensor].CustomConfigs)
            {
                // The configurations listed here get four signal-processing pages, numbered 1 to 4
                // of 4, and include Sensor3a; for example, MX gives Sensor4 the values (4, 3).
                case SensorClass.Sensor.SensorConfig.ONYX:
                case SensorClass.Sensor.SensorConfig.OPUS:
                case SensorClass.Sensor.SensorConfig.DTP:
                case SensorClass.Sensor.SensorConfig.VEGAS_FLAT:
                case SensorClass.Sensor.SensorConfig.VEGAS_LINEAR:
                case SensorClass.Sensor.SensorConfig.MX:
                case SensorClass.Sensor.SensorConfig.OPUS_BATH:
                case SensorClass.Sensor.SensorConfig.BUBBLER:
                case SensorClass.Sensor.SensorConfig.HS4:
                case SensorClass.Sensor.SensorConfig.MP500:
                    Classes.ClassGlobal.Sensor3.SetupTitleBar(4, 1);
                    Classes.ClassGlobal.Sensor3a.SetupTitleBar(4, 2);
                    Classes.ClassGlobal.Sensor4.SetupTitleBar(4, 3);
                    Classes.ClassGlobal.Sensor4a.SetupTitleBar(4, 4);
                    break;
                
                // Any other configuration gets three pages and leaves out Sensor3a; for example,
                // Sensor4 gets (3, 2) here instead of (4, 3).
                default:
                    Classes.ClassGlobal.Sensor3.SetupTitleBar(3, 1);
                    Classes.ClassGlobal.Sensor4.SetupTitleBar(3, 2);
                    Classes.ClassGlobal.Sensor4a.SetupTitleBar(3, 3);
                    break;
            }

            // The title bars are set before the read starts and before Sensor3 is shown, so the
            // first page appears with the right numbering.
            Thread T;
            // -- read sensor settings
            T = new Thread(Classes.ClassGlobal.ReadSensorSigProcConfig);
            T.Name = "ReadSensorSigProcConfig";
            T.Start();
            Classes.ClassGlobal.Sensor3.Show();
        }

        private void btnFactory_Click(object sender, EventArgs e)
        {
            Hide();
            Thread T;
            // -- read sensor settings
            T = new Thread(Classes.ClassGlobal.ReadSensorFactoryConfig);
            T.Name = "ReadSensorFactoryConfig";
            T.Start();
            Classes.ClassGlobal.Sensor6.Show();
        }

        /// <summary>
        /// Unlike the other buttons, this one starts no read thread; Sensor7 is shown directly.
        /// </summary>
        private void btnStatus_Click(object sender, EventArgs e)
        {
            Hide();
            Classes.ClassGlobal.Sensor7.Show();
        }

        /// <summary>
        /// Creates one ResourceManager per string table, because each button takes its label from a
        /// different page's table, all looked up with the global Culture; GetString returns null if
        /// a key is not found in any fallback culture.
        /// </summary>
        public void SetupControls()
        {
            // -- setup languages
            System.Resources.ResourceManager rmInternalFlow = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager rmMenu = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmMainMenu.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager rmSensor0 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager rmSensor1 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig2.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager rmSensor2 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager rmSensor3 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            // ===================================
            // --- General Settings ---
            // ===================================
            BackColor = Classes.ClassGlobal.FormColour;
            // Cursor.Hide lowers the Windows cursor display count, so calling SetupControls more
            // than once hides it again each time.
            if (Classes.ClassGlobal.RunningCE)
            {
                Cursor.Hide();
            }

            // ===================================
            // --- Control Settings ---
            // ===================================
            btnMenu.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnMenu.Text = rmInternalFlow.GetString("BtnMenuText", Classes.ClassGlobal.Culture);
            btnMenu.MainColour = Classes.ClassGlobal.ButtonColour;
            btnMenu.PressedColour = Classes.ClassGlobal.ButtonPressedColour;
            // BackColor and BaseColor take the form colour set above, so the form's BackColor must
            // be assigned before the buttons are styled.
            btnMenu.BackColor = BackColor;
            btnMenu.BaseColor = BackColor;
            btnMenu.ForeColor = Classes.ClassGlobal.ButtonFontColour;

            // ===================================
            // --- General Settings ---
            // ===================================
            btnSensor.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            // The sensor button's label comes from the main menu's table, not from this page's
            // table.
            btnSensor.Text = rmMenu.GetString("BtnSensorConfigText", Classes.ClassGlobal.Culture);
            btnSensor.MainColour = Classes.ClassGlobal.ButtonColour;
            btnSensor.PressedColour = Classes.ClassGlobal.ButtonPressedColour;
            btnSensor.BackColor = BackColor;
            btnSensor.BaseColor = BackColor;
            btnSensor.ForeColor = Classes.ClassGlobal.ButtonFontColour;

            // ===================================
            // --- General Settings ---
            // ===================================
            btnIO.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            // The I/O button's label comes from the first sensor config page's table.
            btnIO.Text = rmSensor0.GetString("BtnIOText", Classes.ClassGlobal.Culture);
            btnIO.MainColour = Classes.ClassGlobal.ButtonColour;
            btnIO.PressedColour = Classes.ClassGlobal.ButtonPressedColour;
            btnIO.ForeColor = Classes.ClassGlobal.ButtonFontColour;
            btnIO.BaseColor = BackColor;
            btnIO.BackColor = BackColor;

            // ===================================
            // --- General Settings ---
            // ===================================
            btnSigProc.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            // The signal-processing button reuses a group box caption key from the second sensor
            // config page's table.
            btnSigProc.Text = rmSensor1.GetString("GBSignalProcessingText", Classes.ClassGlobal.Culture);
            btnSigProc.MainColour = Classes.ClassGlobal.ButtonColour;
            btnSigProc.PressedColour = Classes.ClassGlobal.ButtonPressedColour;
            btnSigProc.ForeColor = Classes.ClassGlobal.ButtonFontColour;
            btnSigProc.BaseColor = BackColor;
            btnSigProc.BackColor = BackColor;

            // ===================================
            // --- General Settings ---
            // ===================================
            btnFactory.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            // The factory button reuses a group box caption from the third sensor config page's
            // table.
            btnFactory.Text = rmSensor2.GetString("GBFactorySettingsText", Classes.ClassGlobal.Culture);
            btnFactory.MainColour = Classes.ClassGlobal.ButtonColour;
            btnFactory.PressedColour = Classes.ClassGlobal.ButtonPressedColour;
            btnFactory.ForeColor = Classes.ClassGlobal.ButtonFontColour;
            btnFactory.BaseColor = BackColor;
            btnFactory.BackColor = BackColor;

            // ===================================
            // --- General Settings ---
            // ===================================
            btnStatus.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            // The status button reuses the I/O status group box caption from the fourth sensor
            // config page's table.
            btnStatus.Text = rmSensor3.GetString("GBIOStatusText", Classes.ClassGlobal.Culture);
            btnStatus.MainColour = Classes.ClassGlobal.ButtonColour;
            btnStatus.PressedColour = Classes.ClassGlobal.ButtonPressedColour;
            btnStatus.ForeColor = Classes.ClassGlobal.ButtonFontColour;
            btnStatus.BaseColor = BackColor;
            btnStatus.BackColor = BackColor;
        }
    }
}
