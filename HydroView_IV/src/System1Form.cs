/*
 * Builds and runs a settings page that shows version, serial number, network address and a clock,
 * and offers a language list. SetupControls must run before the page is shown: it styles every
 * control from ClassGlobal values, fills texts from four resource sets in ClassGlobal.Culture, and
 * builds the language list with the current culture selected. Choosing an entry runs
 * ChangeLanguage, which maps the displayed text back to a ClassGlobal.Language and sets
 * changesnotsaved. Leaving through Menu or Next then starts a background save. The form's Load
 * event starts the clock timer, and each tick rewrites the clock button's text.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

using HydroView_IV.Classes;

namespace HydroView_IV
{ 
    public partial class System1Form : Form
    {
        public System1Form()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Can be called more than once, because the language list is cleared before it is
        /// refilled. Each call builds new ResourceManager objects, and every lookup passes
        /// ClassGlobal.Culture, so the texts follow whatever language is current at call time.
        /// </summary>
        public void SetupControls()
        {
            // rm1 serves button texts, the IP title and the language names; rm2 serves only the
            // language label; rm3 serves the title and the version caption; rm4 serves the
            // serial-number caption.
            ResourceManager rm1 = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rm2 = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu2.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rm3 = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmMainMenu.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rm4 = new ResourceManager("HydroView_IV.LanguagesFolder.Remote_Comms.FrmEthernetComms.LanguageStrings", Assembly.GetExecutingAssembly());

            this.BackColor = ClassGlobal.FormColour;

            // On the touch-screen build the mouse pointer is hidden, because input comes by touch.
            if (ClassGlobal.RunningCE)
            {
                Cursor.Hide();
            }

            tbTitle.BackColor = this.BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            tbTitle.Text = rm3.GetString("BtnSystemParamsText", ClassGlobal.Culture);
            // The title bar shows this as page 1 of ClassGlobal.SystemConfigPageCount.
            tbTitle.PageCount = ClassGlobal.SystemConfigPageCount;
            tbTitle.PageNumber = 1;
            tbTitle.Refresh();

            btnMenu.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnMenu.Text = rm1.GetString("BtnMenuText", ClassGlobal.Culture);
            btnMenu.MainColour = ClassGlobal.ButtonColour;
            btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = this.BackColor;
            btnMenu.BaseColor = this.BackColor;
            btnMenu.ForeColor = ClassGlobal.ButtonFontColour;
            btnMenu.Refresh();
            
            btnNext.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnNext.Text = rm1.GetString("BtnNextText", ClassGlobal.Culture);
            btnNext.MainColour = ClassGlobal.ButtonColour;
            btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = this.BackColor;
            btnNext.BaseColor = this.BackColor;
            btnNext.ForeColor = ClassGlobal.ButtonFontColour;
            // Any user above Operator may go on to the next page here. ChangeLanguage later
            // applies the same rule to this button.
            btnNext.Enabled = (ClassGlobal.CurrentUser != ClassGlobal.AccessLevel.Operator);
            btnNext.Refresh();
            
            lblVersionTitle.BackColor = this.BackColor;
            lblVersionTitle.ForeColor = ClassGlobal.ControlFontColour;
            lblVersionTitle.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            lblVersionTitle.Text = rm3.GetString("LblMainMenuText", ClassGlobal.Culture);
            lblVersionTitle.Refresh();

            lblVersion.BackColor = this.BackColor;
            lblVersion.ForeColor = ClassGlobal.ControlFontColour;
            lblVersion.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            lblVersion.Text = ClassGlobal.HydroViewVersion;
            lblVersion.Refresh();

            lblIPTitle.BackColor = this.BackColor;
            lblIPTitle.ForeColor = ClassGlobal.ControlFontColour;
            lblIPTitle.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            lblIPTitle.Text = rm1.GetString("LblIPAddressText", ClassGlobal.Culture);
            lblIPTitle.Refresh();

            lblIPValue.BackColor = this.BackColor;
            lblIPValue.ForeColor = ClassGlobal.ControlFontColour;
            lblIPValue.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            myipaddress = ClassGlobal.FindMyIPAddress();
            if (myipaddress.StartsWith("127.0.0"))
            {
                lblIPValue.Text = "---";
            }
            else
            {
                lblIPValue.Text = myipaddress;
            }
            lblIPValue.Refresh();

            lblSerialNoTitle.BackColor = this.BackColor;
            lblSerialNoTitle.ForeColor = ClassGlobal.ControlFontColour;
            lblSerialNoTitle.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            lblSerialNoTitle.Text = rm4.GetString("LblSerialNumberText", ClassGlobal.Culture);
            lblSerialNoTitle.Refresh();

            lblSerialNoValue.BackColor = this.BackColor;
            lblSerialNoValue.ForeColor = ClassGlobal.ControlFontColour;
            lblSerialNoValue.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            // The custom format pads to at least five digits, so 42 shows as "00042". A longer
            // number such as 123456 prints in full.
            lblSerialNoValue.Text = ClassGlobal.SerialNumber.ToString("00000");
            lblSerialNoValue.Refresh();

            btnDateTime.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            // Main and pressed colours are both white, so pressing this button gives no colour
            // change.
            btnDateTime.MainColour = System.Drawing.Color.White;
            btnDateTime.PressedColour = System.Drawing.Color.White;
            btnDateTime.BackColor = this.BackColor;
            btnDateTime.BaseColor = this.BackColor;
            btnDateTime.ForeColor = ClassGlobal.ControlFontColour;
            // Only non-Operator users can open the date and time setup.
            btnDateTime.Enabled = (ClassGlobal.CurrentUser != ClassGlobal.AccessLevel.Operator);

            sbLanguage.BackColor = this.BackColor;
            sbLanguage.BaseColor = this.BackColor;
            sbLanguage.MainColour = ClassGlobal.ButtonColour;
            sbLanguage.PressedColour = ClassGlobal.ButtonPressedColour;
            sbLanguage.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            sbLanguage.Enabled = true;
            // Clearing first stops a repeat call of SetupControls from listing each language
            // twice.
            sbLanguage.Items.Clear();
            CultureInfo cic;
            // Each language sits in its own try block, because CultureInfo.GetCultureInfo throws
            // CultureNotFoundException when the platform lacks that culture. In that case the Add
            // is skipped and only that language is left out of the list. The selection check
            // compares LCIDs and points at the item just added (Count - 1). For example, with
            // en-GB and en-US already added and ClassGlobal.Culture set to fr-FR, French is
            // selected at index 2.
            try
            {
                cic = CultureInfo.GetCultureInfo("en-GB");
                sbLanguage.Items.Add(rm1.GetString("CBLanguageAText", ClassGlobal.Culture));
                if (cic.LCID == ClassGlobal.Culture.LCID)
                    sbLanguage.SelectedIndex = sbLanguage.Items.Count - 1;
            }
            catch (Exception) { }

            try
            {
                cic = CultureInfo.GetCultureInfo("en-US");
                sbLanguage.Items.Add(rm1.GetString("CBLanguageBText", ClassGlobal.Culture));
                if (cic.LCID == ClassGlobal.Culture.LCID)
                    sbLanguage.SelectedIndex = sbLanguage.Items.Count - 1;
            }
            catch (Exception) { }

            try
            {
                cic = CultureInfo.GetCultureInfo("fr-FR");
                sbLanguage.Items.Add(rm1.GetString("CBLanguageCText", ClassGlobal.Culture));
                if (cic.LCID == ClassGlobal.Culture.LCID)
                    sbLanguage.SelectedIndex = sbLanguage.Items.Count - 1;
            }
            catch (Exception) { }
            
            try
            {
                cic = CultureInfo.GetCultureInfo("de-DE");
                sbLanguage.Items.Add(rm1.GetString("CBLanguageDText", ClassGlobal.Culture));
                if (cic.LCID == ClassGlobal.Culture.LCID)
                    sbLanguage.SelectedIndex = sbLanguage.Items.Count - 1;
            }
            catch (Exception) { }
            
            try
            {
                cic = CultureInfo.GetCultureInfo("it-IT");
                sbLanguage.Items.Add(rm1.GetString("CBLanguageEText", ClassGlobal.Culture));
                if (cic.LCID == ClassGlobal.Culture.LCID)
                    sbLanguage.SelectedIndex = sbLanguage.Items.Count - 1;
            }
            catch (Exception) { }
            
            try
            {
                cic = CultureInfo.GetCultureInfo("es-ES");
                sbLanguage.Items.Add(rm1.GetString("CBLanguageFText", ClassGlobal.Culture));
                if (cic.LCID == ClassGlobal.Culture.LCID)
                    sbLanguage.SelectedIndex = sbLanguage.Items.Count - 1;
            }
            catch (Exception) { }
            
            try
            {
                cic = CultureInfo.GetCultureInfo("nl-NL");
                sbLanguage.Items.Add(rm1.GetString("CBLanguageGText", ClassGlobal.Culture));
                if (cic.LCID == ClassGlobal.Culture.LCID)
                    sbLanguage.SelectedIndex = sbLanguage.Items.Count - 1;
            }
            catch (Exception) { }
            
            try
            {
                cic = CultureInfo.GetCultureInfo("ru-RU");
                sbLanguage.Items.Add(rm1.GetString("CBLanguageHText", ClassGlobal.Culture));
                if (cic.LCID == ClassGlobal.Culture.LCID)
                    sbLanguage.SelectedIndex = sbLanguage.Items.Count - 1;
            }
            catch (Exception) { }
            
            try
            {
                cic = CultureInfo.GetCultureInfo("ja-JP");
                sbLanguage.Items.Add(rm1.GetString("CBLanguageIText", ClassGlobal.Culture));
                if (cic.LCID == ClassGlobal.Culture.LCID)
                    sbLanguage.SelectedIndex = sbLanguage.Items.Count - 1;
            }
            catch (Exception) { }
            
            try
            {
                cic = CultureInfo.GetCultureInfo("ko-KR");
                sbLanguage.Items.Add(rm1.GetString("CBLanguageNText", ClassGlobal.Culture));
                if (cic.LCID == ClassGlobal.Culture.LCID)
                    sbLanguage.SelectedIndex = sbLanguage.Items.Count - 1;
            }
            catch (Exception) { }
            
            try
            {
                cic = CultureInfo.GetCultureInfo("zh-CN");
                sbLanguage.Items.Add(rm1.GetString("CBLanguageLText", ClassGlobal.Culture));
                if (cic.LCID == ClassGlobal.Culture.LCID)
                    sbLanguage.SelectedIndex = sbLanguage.Items.Count - 1;
            }
            catch (Exception) { }

            // Fallback for when no culture in the list could be created: a single CBLanguageBText
            // entry is added. It is selected only when the current culture's LCID is 1033.
            if (sbLanguage.Items.Count == 0)
            {
                sbLanguage.Items.Add(rm1.GetString("CBLanguageBText", ClassGlobal.Culture));
                if (ClassGlobal.Culture.LCID == 1033)
                    sbLanguage.SelectedIndex = 0;
            }

            sbLanguage.Refresh();

            lblLanguage.BackColor = this.BackColor;
            lblLanguage.ForeColor = ClassGlobal.ControlFontColour;
            lblLanguage.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            lblLanguage.Text = rm2.GetString("LblLanguageText", ClassGlobal.Culture);
            lblLanguage.Enabled = true;
            lblLanguage.Refresh();

            // The memory-use label from the designer is always hidden on this page.
            lblMemoryUse.Visible = false;
        }

        /// <summary>
        /// Finds the chosen language by comparing sbLanguage.Text with each language-name string in
        /// turn. It does not use the index, so the order of the list does not matter. Every lookup
        /// reads ClassGlobal.Culture afresh, so a SetLanguage call made by an earlier test applies
        /// to the strings used in the later tests. Text matching none of the names leaves the
        /// language unchanged.
        /// </summary>
        private void ChangeLanguage()
        {
            ResourceManager rm1 = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rm2 = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu2.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rm3 = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmMainMenu.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rm4 = new ResourceManager("HydroView_IV.LanguagesFolder.Remote_Comms.FrmEthernetComms.LanguageStrings", Assembly.GetExecutingAssembly());

            // The four interactive controls are disabled and the form is repainted before
            // SetLanguage runs, so the user sees them disabled while the change is in progress.
            btnDateTime.Enabled = false;
            btnMenu.Enabled = false;
            btnNext.Enabled = false;
            sbLanguage.Enabled = false;
            this.Refresh();

            if (sbLanguage.Text.Equals(rm1.GetString("CBLanguageAText", ClassGlobal.Culture)))
                ClassGlobal.SetLanguage(ClassGlobal.Language.English);
            if (sbLanguage.Text.Equals(rm1.GetString("CBLanguageBText", ClassGlobal.Culture)))
                ClassGlobal.SetLanguage(ClassGlobal.Language.American);
            if (sbLanguage.Text.Equals(rm1.GetString("CBLanguageCText", ClassGlobal.Culture)))
                ClassGlobal.SetLanguage(ClassGlobal.Language.French);
            if (sbLanguage.Text.Equals(rm1.GetString("CBLanguageDText", ClassGlobal.Culture)))
                ClassGlobal.SetLanguage(ClassGlobal.Language.German);
            if (sbLanguage.Text.Equals(rm1.GetString("CBLanguageEText", ClassGlobal.Culture)))
                ClassGlobal.SetLanguage(ClassGlobal.Language.Italian);
            if (sbLanguage.Text.Equals(rm1.GetString("CBLanguageFText", ClassGlobal.Culture)))
                ClassGlobal.SetLanguage(ClassGlobal.Language.Spanish);
            if (sbLanguage.Text.Equals(rm1.GetString("CBLanguageGText", ClassGlobal.Culture)))
                ClassGlobal.SetLanguage(ClassGlobal.Language.Dutch);
            if (sbLanguage.Text.Equals(rm1.GetString("CBLanguageHText", ClassGlobal.Culture)))
                ClassGlobal.SetLanguage(ClassGlobal.Language.Russian);
            if (sbLanguage.Text.Equals(rm1.GetString("CBLanguageIText", ClassGlobal.Culture)))
                ClassGlobal.SetLanguage(ClassGlobal.Language.Japanese);
            if (sbLanguage.Text.Equals(rm1.GetString("CBLanguageNText", ClassGlobal.Culture)))
                ClassGlobal.SetLanguage(ClassGlobal.Language.Korean);
            if (sbLanguage.Text.Equals(rm1.GetString("CBLanguageLText", ClassGlobal.Culture)))
                ClassGlobal.SetLanguage(ClassGlobal.Language.Chinese);
            // Polish, Swedish and Vietnamese are matched here through the J, K and M keys, which
            // SetupControls never adds to the list.
            if (sbLanguage.Text.Equals(rm1.GetString("CBLanguageJText", ClassGlobal.Culture)))
                ClassGlobal.SetLanguage(ClassGlobal.Language.Polish);
            if (sbLanguage.Text.Equals(rm1.GetString("CBLanguageKText", ClassGlobal.Culture)))
                ClassGlobal.SetLanguage(ClassGlobal.Language.Swedish);
            if (sbLanguage.Text.Equals(rm1.GetString("CBLanguageMText", ClassGlobal.Culture)))
                ClassGlobal.SetLanguage(ClassGlobal.Language.Vietnamese);

            // After the change, Date/Time follows the non-Operator rule again and Menu and the
            // language box are re-enabled. Next is enabled for every non-Operator user, as in
            // SetupControls.
            btnDateTime.Enabled = (ClassGlobal.CurrentUser != ClassGlobal.AccessLevel.Operator);
            btnMenu.Enabled = true;
            btnNext.Enabled = (ClassGlobal.CurrentUser != ClassGlobal.AccessLevel.Operator);
            sbLanguage.Enabled = true;
        }

        /// <summary>
        /// Set when the user picks a language. It is cleared as soon as a save thread has been
        /// started, not when the save finishes.
        /// </summary>
        private bool changesnotsaved;
        /// <summary>
        /// Written by SetupControls from ClassGlobal.FindMyIPAddress and read only there, to choose
        /// between the address and "---".
        /// </summary>
        private string myipaddress = "";

        /// <summary>
        /// Runs ClassDatabase.SaveSystemSettings on a new thread and returns at once, so the UI
        /// does not wait for the save to finish. No handle to the thread is kept, so nothing here
        /// can observe when the save ends or whether it fails.
        /// </summary>
        public void SaveSettings()
        {
            Thread SavingThread = new Thread(new ThreadStart(ClassDatabase.SaveSystemSettings));
            SavingThread.Start();
            changesnotsaved = false;
        }

        /// <summary>
        /// Saves only when a language change is pending, then hides this page and shows
        /// ClassGlobal.Menu.
        /// </summary>
        private void btnMenu_Click(object sender, EventArgs e)
        {
            if (changesnotsaved)
            {
                SaveSettings();
            }
            Visible = false;
            ClassGlobal.Menu.Show();
        }

        /// <summary>
        /// The timer interval is set to 1000 ms in the designer, so the clock text refreshes about
        /// once a second from the moment the form loads.
        /// </summary>
        private void System1Form_Load(object sender, EventArgs e)
        {
            tmrDateTime.Enabled = true;
        }

        private void sbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The following line is to avoid automatically resetting the language to that in the configuration file.
            changesnotsaved = true;
            ChangeLanguage();
        }

        private void tmrDateTime_Tick(object sender, EventArgs e)
        {
            // Ticks arrive while the form is hidden too, and they are ignored so that no text is
            // formatted for a page nobody sees.
            if (this.Visible)
            {
                String ss;
                // The short date uses ClassGlobal.Culture, followed by three spaces. The time
                // parts are built separately, using 24-hour "HH" and the culture's TimeSeparator.
                // For example, at 14:05:09 with ':' as the separator, the text ends in "
                // 14:05:09". DateTime.Now is read once, so every part comes from the same
                // reading.
                DateTime now = System.DateTime.Now;
                ss = now.ToString("d", ClassGlobal.Culture) + "   ";
                ss = ss + now.ToString("HH") + ClassGlobal.Culture.DateTimeFormat.TimeSeparator;
                ss = ss + now.ToString("mm") + ClassGlobal.Culture.DateTimeFormat.TimeSeparator;
                ss += now.ToString("ss");
                btnDateTime.Text = ss;
            }
        }

        /// <summary>
        /// Copies the current hour, minute, day, month and year into ClassGlobal.DateTimeSetup so
        /// that it opens at the present time. It then disables every control on this form before
        /// showing it. Nothing in this method re-enables those controls.
        /// </summary>
        private void btnDateTime_Click(object sender, EventArgs e)
        {
            DateTime now = System.DateTime.Now;
            ClassGlobal.DateTimeSetup.Hour = now.Hour;
            ClassGlobal.DateTimeSetup.Minute = now.Minute;
            ClassGlobal.DateTimeSetup.Date = now.Day;
            ClassGlobal.DateTimeSetup.Month = now.Month;
            ClassGlobal.DateTimeSetup.Year = now.Year;
            foreach (Control s in this.Controls)
            {
                s.Enabled = false;
            }
            ClassGlobal.DateTimeSetup.Show();
        }

        /// <summary>
        /// Saves any pending language change, then shows ClassGlobal.System3 before hiding this
        /// page, so one of the two pages is always visible.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (changesnotsaved)
            {
                SaveSettings();
            }
            ClassGlobal.System3.Show();
            this.Hide();
        }
    }
}
