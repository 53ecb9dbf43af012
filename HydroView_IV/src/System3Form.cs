/*
 * Lets the operator pick a light, medium or dark colour scheme, saves the choice, and then
 * restyles every shared form in turn while a label shows a percentage. SetupControls reads fonts,
 * colours, culture and page count from ClassGlobal, and pulls localised text from a resource
 * table. The colour-button handler writes the scheme number into both ClassGlobal and
 * ClassDatabase before saving, and only then calls SetupControls on each form. Navigation hides
 * this form and shows form instances kept in ClassGlobal, so forms are reused rather than rebuilt.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using HydroView_IV.Classes;

namespace HydroView_IV
{
    public partial class System3Form : Form
    {
        #region FORM CONTROLS SETUP

        /// <summary>
        /// Re-applies the global styling and localised text to every control, and can be called
        /// again at any time. The colour handler does this after a scheme change. Until it first
        /// runs, the controls keep the designer's colours and the label still shows its placeholder
        /// text.
        /// </summary>
        public void SetupControls()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager
                ("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            
            BackColor = ClassGlobal.FormColour;

            // Under Windows CE the pointer is hidden on each call, because the touch screen needs
            // no cursor.
            if (ClassGlobal.RunningCE) Cursor.Hide();
           
            tbTitle.BackColor = BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            tbTitle.Text = resources.GetString("DisplaySetupTitleText", ClassGlobal.Culture);
            tbTitle.PageCount = ClassGlobal.SystemConfigPageCount;
            tbTitle.PageNumber = 2;

            btnMenu.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMenu.Text = resources.GetString("BtnMenuText", ClassGlobal.Culture);
            btnMenu.MainColour = ClassGlobal.ButtonColour;
            btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = BackColor;
            btnMenu.BaseColor = BackColor;
            btnMenu.ForeColor = ClassGlobal.ButtonFontColour;

            btnNext.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnNext.Text = resources.GetString("BtnNextText", ClassGlobal.Culture);
            btnNext.MainColour = ClassGlobal.ButtonColour;
            btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = BackColor;
            btnNext.BaseColor = BackColor;
            btnNext.ForeColor = ClassGlobal.ButtonFontColour;
            btnNext.Enabled = true;

            btnSetupDisplay.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            // Uses the same resource key as the title bar, so the button and the page title always
            // read alike.
            btnSetupDisplay.Text = resources.GetString("DisplaySetupTitleText", ClassGlobal.Culture);
            btnSetupDisplay.MainColour = ClassGlobal.FunctionButtonColour;
            btnSetupDisplay.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnSetupDisplay.BackColor = BackColor;
            btnSetupDisplay.BaseColor = BackColor;
            btnSetupDisplay.ForeColor = ClassGlobal.ButtonFontColour;
            btnSetupDisplay.Enabled = true;
          
            // The colour handler switches this label to centred progress text, so it is put back
            // to top-left alignment here.
            lblSystemColour.TextAlign = ContentAlignment.TopLeft;
            lblSystemColour.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblSystemColour.Text = resources.GetString("LblSystemColourText", ClassGlobal.Culture) + ":";

            // The three colour buttons never get MainColour from ClassGlobal, so they keep their
            // designer swatch colours: WhiteSmoke, Gainsboro and DarkGray.
            btnMedium.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMedium.Text = resources.GetString("BtnMediumText", ClassGlobal.Culture);
            btnMedium.BackColor = BackColor;
            btnMedium.BaseColor = BackColor;
            // A swatch button is disabled when its colour equals the form background, so the
            // scheme already in use cannot be picked again. For example, if FormColour is
            // Gainsboro, btnMedium is disabled and the other two stay enabled.
            btnMedium.Enabled = btnMedium.MainColour != BackColor;

            btnLight.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnLight.Text = resources.GetString("BtnLightText", ClassGlobal.Culture);
            btnLight.BackColor = BackColor;
            btnLight.BaseColor = BackColor;
            btnLight.Enabled = btnLight.MainColour != BackColor;

            btnDark.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnDark.Text = resources.GetString("BtnDarkText", ClassGlobal.Culture);
            btnDark.BackColor = BackColor;
            btnDark.BaseColor = BackColor;
            btnDark.Enabled = btnDark.MainColour != BackColor;
        }

        #endregion

        #region CONSTRUCTOR

        public System3Form()
        {
            InitializeComponent();
        }

        #endregion

        #region FORM CONTROL EVENT HANDLERS

        /// <summary>
        /// Hides this form rather than closing it, so the shared instance can be shown again later.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            Hide();
            ClassGlobal.System2.Show();
        }

        private void btnMenu_Click(object sender, EventArgs e)
        {
            Hide();
            ClassGlobal.Menu.Show();
        }

        /// <summary>
        /// Shared Click handler for the three swatch buttons. It matches the sender by control Name
        /// and stores scheme 1, 2 or 3.
        /// </summary>
        private void ColourButton_Click(object sender, EventArgs e)
        {
            // If the sender is not a FancyButton, the cast throws and the empty catch swallows it.
            // The save and restyle below still run with the scheme left unchanged.
            try
            {
                CustomControls.FancyButton BtnPressed = (CustomControls.FancyButton)sender;
                if (BtnPressed.Name == "btnLight")
                {
                    ClassGlobal.ColourScheme = 1;
                    ClassDatabase.ColourScheme = 1;
                }
                if (BtnPressed.Name == "btnMedium")
                {
                    ClassGlobal.ColourScheme = 2;
                    ClassDatabase.ColourScheme = 2;
                }
                if (BtnPressed.Name == "btnDark")
                {
                    ClassGlobal.ColourScheme = 3;
                    ClassDatabase.ColourScheme = 3;
                }
            }
            catch { }
            
            // Saves on the UI thread, so the save finishes before any form is restyled.
            ClassDatabase.SaveSystemSettings();

            // Every button is disabled so the operator cannot leave the page or pick another
            // scheme while the forms are being restyled.
            btnMenu.Enabled = false;
            btnNext.Enabled = false;
            btnLight.Enabled = false;
            btnMedium.Enabled = false;
            btnDark.Enabled = false;
            btnSetupDisplay.Enabled = false;
            
            lblSystemColour.TextAlign = ContentAlignment.TopCenter;
            
            // Restyling runs on the UI thread without pumping messages. Refresh forces the label
            // to repaint, so each percentage appears before the next SetupControls call blocks.
            lblSystemColour.Text = "0%"; lblSystemColour.Refresh();
            ClassGlobal.Overview.SetupControls();

            lblSystemColour.Text = "3%"; lblSystemColour.Refresh();
            ClassGlobal.SensorMenu.SetupControls();

            lblSystemColour.Text = "6%"; lblSystemColour.Refresh();
            ClassGlobal.Menu.SetupControls();

            lblSystemColour.Text = "9%"; lblSystemColour.Refresh();
            ClassGlobal.SelectSensor.SetupControls();

            lblSystemColour.Text = "12%"; lblSystemColour.Refresh();
            ClassGlobal.Sensor0.SetupControls();

            lblSystemColour.Text = "15%"; lblSystemColour.Refresh();
            ClassGlobal.Sensor0a.SetupControls();

            lblSystemColour.Text = "18%"; lblSystemColour.Refresh();
            // Some steps restyle two forms, so the percentages follow steps of three rather than a
            // count of forms.
            ClassGlobal.Sensor1.SetupControls(); ClassGlobal.Sensor1a.SetupControls();

            lblSystemColour.Text = "21%"; lblSystemColour.Refresh();
            ClassGlobal.Sensor2.SetupControls();

            lblSystemColour.Text = "24%"; lblSystemColour.Refresh();
            ClassGlobal.Sensor2a.SetupControls();

            lblSystemColour.Text = "27%"; lblSystemColour.Refresh();
            ClassGlobal.Sensor3.SetupControls(); ClassGlobal.Sensor3a.SetupControls();

            lblSystemColour.Text = "30%"; lblSystemColour.Refresh();
            ClassGlobal.Sensor3b.SetupControls();

            lblSystemColour.Text = "33%"; lblSystemColour.Refresh();
            ClassGlobal.Sensor4.SetupControls(); ClassGlobal.Sensor4a.SetupControls();

            lblSystemColour.Text = "36%"; lblSystemColour.Refresh();
            ClassGlobal.Sensor5.SetupControls();

            lblSystemColour.Text = "39%"; lblSystemColour.Refresh();
            ClassGlobal.Sensor6.SetupControls();

            lblSystemColour.Text = "42%"; lblSystemColour.Refresh();
            ClassGlobal.Sensor7.SetupControls();

            lblSystemColour.Text = "45%"; lblSystemColour.Refresh();
            ClassGlobal.Sensor7a.SetupControls(); ClassGlobal.Sensor7b.SetupControls();

            lblSystemColour.Text = "48%"; lblSystemColour.Refresh();
            ClassGlobal.Sensor8.SetupControls();

            lblSystemColour.Text = "51%"; lblSystemColour.Refresh();
            ClassGlobal.System1.SetupControls();

            lblSystemColour.Text = "54%"; lblSystemColour.Refresh();
            ClassGlobal.System2.SetupControls(); ClassGlobal.System4.SetupControls();

            lblSystemColour.Text = "57%"; lblSystemColour.Refresh();
            ClassGlobal.DateTimeSetup.SetupControls();

            lblSystemColour.Text = "60%"; lblSystemColour.Refresh();
            ClassGlobal.UserAccounts.SetupControls();

            lblSystemColour.Text = "63%"; lblSystemColour.Refresh();
            ClassGlobal.Logging.SetupControls();

            lblSystemColour.Text = "66%"; lblSystemColour.Refresh();
            ClassGlobal.Logging2.SetupControls();

            lblSystemColour.Text = "69%"; lblSystemColour.Refresh();
            ClassGlobal.Sensor0b.SetupControls();

            lblSystemColour.Text = "72%"; lblSystemColour.Refresh();
            ClassGlobal.Calibrations.SetupControls();

            lblSystemColour.Text = "75%"; lblSystemColour.Refresh();
            ClassGlobal.EditCalibration1.SetupControls();

            lblSystemColour.Text = "78%"; lblSystemColour.Refresh();
            ClassGlobal.EditCalibration2.SetupControls();

            lblSystemColour.Text = "81%"; lblSystemColour.Refresh();
            ClassGlobal.EditCalibration3.SetupControls();

            lblSystemColour.Text = "84%"; lblSystemColour.Refresh();
            ClassGlobal.RemoteAveraging.SetupControls();

            lblSystemColour.Text = "87%"; lblSystemColour.Refresh();
            ClassGlobal.Keypad.SetupControls();

            lblSystemColour.Text = "90%"; lblSystemColour.Refresh();
            ClassGlobal.AlphaKeypad.SetupControls();

            lblSystemColour.Text = "93%"; lblSystemColour.Refresh();
            ClassGlobal.CustomMessageBox.SetupControls();

            // The label is cleared just before this form's own SetupControls runs. That call
            // writes the localised caption back and restores top-left alignment.
            lblSystemColour.Text = ""; lblSystemColour.Refresh();
            // Runs last because it recomputes which swatch buttons are enabled from the new
            // background colour. This re-enables the two schemes not in use, which were disabled
            // above.
            ClassGlobal.System3.SetupControls();
        
            // Only the navigation buttons are re-enabled here, because the swatch buttons keep the
            // state that SetupControls just gave them.
            btnMenu.Enabled = true;
            btnNext.Enabled = true;
            btnSetupDisplay.Enabled = true;
        }

        private void btnSetupDisplay_Click(object sender, EventArgs e)
        {
            // Shows the wizard with this form as its owner and without hiding this page.
            ClassGlobal.DisplayWizard1.Show(this);
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Starts ClassDatabase.SaveSystemSettings on a new thread and returns at once. Nothing
        /// joins or waits for the thread, so the caller cannot tell when the save has finished.
        /// </summary>
        private void SaveSettings()
        {
            Thread SaveSettingsThread = new Thread(ClassDatabase.SaveSystemSettings);
            SaveSettingsThread.Start();
        }

        #endregion
    }
}
