/*
 * Runs the device's main menu and sends the user to each other screen. SetupControls restyles
 * every button from the ClassGlobal colour and font settings, and loads button captions from two
 * localized resource sets. It also enables buttons by the current user's access level and the
 * sensor count, so it must be run again after either one changes. Each click handler hides this
 * form and shows a shared form instance held in ClassGlobal, often after calling a prepare method
 * on that form. Exit stops global work, starts explorer and shows the taskbar again before it ends
 * the application.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using CustomControls;
using System.Text;
using System.Drawing;
using System.Xml.Serialization;
using HydroView_IV.Properties;
using HydroView_IV.Classes;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace HydroView_IV
{
    public partial class MenuForm : Form
    {
        /// <summary>
        /// Windows CE imports from coredll. FindWindow returns the window handle as an int, and
        /// Exit uses it to find the taskbar window by class name.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto)]
        public static extern int FindWindow(string lpClassName, string lpWindowName);
        /// <summary>
        /// An nCmdShow value of 1 shows the window in its normal state.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "ShowWindow", CharSet = CharSet.Auto)]
        public static extern bool ShowWindow(int hwnd, int nCmdShow);
        [DllImport("coredll.dll", EntryPoint = "EnableWindow", CharSet = CharSet.Auto)]
        public static extern bool EnableWindow(int hwnd, bool enabled);

        public MenuForm()
        {
            InitializeComponent();
            // Under Mono a form gets its window only when first shown; the comms thread Invokes on it before.
            CreateHandle();
        }

        /// <summary>
        /// The order matters here. ClassGlobal.GlobalStop runs first, so background work ends
        /// before the application closes. Explorer is then started and the taskbar window with
        /// class "HHTaskBar" is shown and re-enabled. Only after that does Application.Exit close
        /// all forms and end the message loop.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            ClassGlobal.GlobalStop();
                    Process P = new Process();
                    P.StartInfo.FileName = "explorer.exe";
                    P.Start();

                    // Get the Windows Start menu + bar handle
                    int Handle = FindWindow("HHTaskBar", "");

                    // Show the Start menu + bar
                    ShowWindow(Handle, 1);
                    EnableWindow(Handle, true);
            Application.Exit();
            
            
           
        }

        /// <summary>
        /// The Overview form is a single shared instance from ClassGlobal, so showing it reuses the
        /// existing form and its state rather than creating a new one.
        /// </summary>
        private void btnOverview_Click(object sender, EventArgs e)
        {
             Hide();
             ClassGlobal.Overview.Show();
        }

        private void btnSystemSetup_Click(object sender, EventArgs e)
        {
             // The system setup form has SetupControls called before Show, so it opens with
             // current settings and user rights.
             Hide();
             ClassGlobal.System1.SetupControls();
             ClassGlobal.System1.Show();
        }

        private void btnSensorConfig_Click(object sender, EventArgs e)
        {
            // When exactly one sensor exists, the selection screen is skipped. The loop takes the
            // first non-null slot in SensorList. For example, with slots [null, null, sensor,
            // null], foundSensor ends at 2.
            if (ClassGlobal.SensorCount == 1)
            {
                int foundSensor = 0;
                while (foundSensor < ClassGlobal.SensorList.Length && ClassGlobal.SensorList[foundSensor] == null) foundSensor++;
                 // ConfigSensor is assigned before the Sensor0a setup and SensorMenu show calls
                 // that follow.
                 ClassGlobal.ConfigSensor = foundSensor;
                 ClassGlobal.Sensor0a.SetupControls();
                Hide();
                 ClassGlobal.SensorMenu.Show();
            }
            else
            {
                 // With zero or several sensors, SelectSensor is prepared and then shown with the
                 // form that the one-sensor branch would open directly, here SensorMenu.
                 ClassGlobal.SelectSensor.SetupControls();
                Hide();
                 ClassGlobal.SelectSensor.Show(ClassGlobal.SensorMenu);
            }
        }

        private void btnUserAccounts_Click(object sender, EventArgs e)
        {
            // Setting Visible to false has the same effect as Hide in the other handlers.
            Visible = false;
            ClassGlobal.UserAccounts.Show();
        }

        private void btnCalibrations_Click(object sender, EventArgs e)
        {
            // Finds the single sensor the same way as btnSensorConfig_Click, but no sensor form
            // setup is called here.
            if (ClassGlobal.SensorCount == 1)
            {
                int foundSensor = 0;
                while (foundSensor < ClassGlobal.SensorList.Length && ClassGlobal.SensorList[foundSensor] == null) foundSensor++;

                ClassGlobal.ConfigSensor = foundSensor;
                Hide();
                 // The calibrations form's check timer is started before the form is shown.
                 ClassGlobal.Calibrations.StartCheckTimer();
                 ClassGlobal.Calibrations.Show();
            }
            else
            {
                 ClassGlobal.SelectSensor.SetupControls();
                Hide();
                 // Passes the Calibrations form to SelectSensor, just as the sensor config path
                 // passes SensorMenu.
                 ClassGlobal.SelectSensor.Show(ClassGlobal.Calibrations);
            }
        }

        private void btnLogging_Click(object sender, EventArgs e)
        {
            Hide();
             // Log features are loaded before the Logging form is shown.
             ClassGlobal.Logging.LoadLogFeatures();
             ClassGlobal.Logging.Show();
        }

        /// <summary>
        /// Two resource managers read from the executing assembly. The first holds the main menu
        /// captions. The second, from the sensor config strings, supplies only the calibrations
        /// caption.
        /// </summary>
        public void SetupControls()
        {
            string path = "HydroView_IV.LanguagesFolder.Common_Controls.FrmMainMenu.LanguageStrings";
            System.Reflection.Assembly assembly1 = System.Reflection.Assembly.GetExecutingAssembly();
            ResourceManager customString = new ResourceManager(path, assembly1);
            path = "HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings";
            assembly1 = System.Reflection.Assembly.GetExecutingAssembly();
            ResourceManager customString2 = new ResourceManager(path, assembly1);
            
            BackColor = ClassGlobal.FormColour;
            // On Windows CE the mouse cursor is hidden.
            if (ClassGlobal.RunningCE)
            {
                Cursor.Hide();
            }

            //Button 1
            btnOverview.Font = new System.Drawing.Font(
            ClassGlobal.ControlFontName, (float)ClassGlobal.ControlFontSize, FontStyle.Regular);
            // The caption is looked up by key in the ClassGlobal.Culture culture. The font,
            // colours and enabled state are applied the same way to each button.
            btnOverview.Text = customString.GetString("BtnOverviewText", ClassGlobal.Culture);
            btnOverview.MainColour = ClassGlobal.ButtonColour;
            btnOverview.PressedColour = ClassGlobal.ButtonPressedColour;
            btnOverview.BackColor = ClassGlobal.FormColour;
            btnOverview.BaseColor = ClassGlobal.FormColour;
            btnOverview.ForeColor = ClassGlobal.ButtonFontColour;

            //Button 2
            btnSystemSetup.Font = new System.Drawing.Font(
            ClassGlobal.ControlFontName, (float)ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnSystemSetup.Text = customString.GetString("BtnSystemParamsText", ClassGlobal.Culture);
            btnSystemSetup.MainColour = ClassGlobal.ButtonColour;
            btnSystemSetup.PressedColour = ClassGlobal.ButtonPressedColour;
            btnSystemSetup.BackColor = ClassGlobal.FormColour;
            btnSystemSetup.BaseColor = ClassGlobal.FormColour;
            btnSystemSetup.ForeColor = ClassGlobal.ButtonFontColour;
            btnSystemSetup.Enabled = true;

            //Button 3
            btnSensorConfig.Font = new System.Drawing.Font(
            ClassGlobal.ControlFontName, (float)ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnSensorConfig.Text = customString.GetString("BtnSensorConfigText", ClassGlobal.Culture);
            btnSensorConfig.MainColour = ClassGlobal.ButtonColour;
            btnSensorConfig.PressedColour = ClassGlobal.ButtonPressedColour;
            btnSensorConfig.BackColor = ClassGlobal.FormColour;
            btnSensorConfig.BaseColor = ClassGlobal.FormColour;
            btnSensorConfig.ForeColor = ClassGlobal.ButtonFontColour;
            // Sensor config needs a user who is not Operator and at least one sensor. For example,
            // an Operator with two sensors gets this button and calibrations disabled. System
            // setup is always enabled. Overview and user accounts are never changed here, so they
            // keep their designer state.
            btnSensorConfig.Enabled = ((ClassGlobal.CurrentUser !=
             ClassGlobal.AccessLevel.Operator) && (ClassGlobal.SensorCount > 0));

            //Button 4
            btnUserAccounts.Font = new System.Drawing.Font(
            ClassGlobal.ControlFontName, (float)ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnUserAccounts.Text = customString.GetString("BtnAnalysisText", ClassGlobal.Culture);
            btnUserAccounts.MainColour = ClassGlobal.ButtonColour;
            btnUserAccounts.PressedColour = ClassGlobal.ButtonPressedColour;
            btnUserAccounts.BackColor = ClassGlobal.FormColour;
            btnUserAccounts.BaseColor = ClassGlobal.FormColour;
            btnUserAccounts.ForeColor = ClassGlobal.ButtonFontColour;

            //Button 5
            btnCalibrations.Font = new System.Drawing.Font(
            ClassGlobal.ControlFontName, (float)ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnCalibrations.Text = customString2.GetString(
                "GBMaterialCalibrationText", ClassGlobal.Culture);
            btnCalibrations.MainColour = ClassGlobal.ButtonColour;
            btnCalibrations.PressedColour = ClassGlobal.ButtonPressedColour;
            btnCalibrations.BackColor = ClassGlobal.FormColour;
            btnCalibrations.BaseColor = ClassGlobal.FormColour;
            btnCalibrations.ForeColor = ClassGlobal.ButtonFontColour;
            // Calibrations has the same rule as sensor config.
            btnCalibrations.Enabled = (ClassGlobal.CurrentUser !=
            ClassGlobal.AccessLevel.Operator) && (ClassGlobal.SensorCount > 0);
            
            //Button 6
            btnLogging.Font = new System.Drawing.Font(
            ClassGlobal.ControlFontName, (float)ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnLogging.Text = customString.GetString("BtnLoggingText", ClassGlobal.Culture);
            btnLogging.MainColour = ClassGlobal.ButtonColour;
            btnLogging.PressedColour = ClassGlobal.ButtonPressedColour;
            btnLogging.BackColor = ClassGlobal.FormColour;
            btnLogging.BaseColor = ClassGlobal.FormColour;
            btnLogging.ForeColor = ClassGlobal.ButtonFontColour;
            // Logging is stricter and needs Admin plus at least one sensor.
            btnLogging.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Admin) && (ClassGlobal.SensorCount > 0);
            

            //Exit
            btnExit.Text = "Exit";
            btnExit.BackColor = ClassGlobal.FormColour;
            btnExit.BaseColor = ClassGlobal.FormColour;
            // The Exit caption is fixed rather than localized. The button is visible only when not
            // running on Windows CE.
            btnExit.Visible = !ClassGlobal.RunningCE;
        } 
    }
}
