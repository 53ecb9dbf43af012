/*
 * Runs the logging page. The operator builds a list of log features, each a ClassLogging shown as
 * one button in pnlLogFeatures, picks an interval and starts a run. loggingobjectlist and the
 * panel's buttons are kept index-aligned, and the highlighted button, found by its MainColour, is
 * the current selection for scrolling, editing and deleting. StartLogging reads each sensor's
 * settings over SensorComms, writes a UTF-16 header to a file in the drive's LogFiles folder, then
 * starts every feature's own logger and the one-second tmrLogProgress. Each tick updates the
 * status text and, when the NextDataDump countdown runs out, DumpLogData appends the rows every
 * feature has filled; StopLogging stops everything and appends whatever is left.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SensorClass;
using HydroLinkProtocol;

namespace HydroView_IV
{
    public partial class LoggingForm : Form
    {
        // ================ COMPONENTS, FORMS AND OTHER USEFUL OBJECTS ===============

        List<Classes.ClassLogging> loggingobjectlist = new List<Classes.ClassLogging>();
        /// <summary>
        /// loggingfilename is the name the operator confirms in btnStart_Click, with .txt possibly
        /// added in StartLogging; loggingfilepath is the full path built from it, and DumpLogData
        /// and the timer both test it for existence.
        /// </summary>
        private string loggingfilename, loggingfilepath;
        /// <summary>
        /// Set just after the feature loggers start; every row's seconds column and the status text
        /// measure from this moment.
        /// </summary>
        private DateTime LogStartTime;
        /// <summary>
        /// Tick countdown to the next partial dump; set to 45 at start and again after each dump.
        /// </summary>
        private int NextDataDump;
        /// <summary>
        /// True from just before the header is written until StopLogging finishes; LoadLogFeatures
        /// reads it to lock list editing while a run is active.
        /// </summary>
        private bool logging;

        /// <summary>
        /// Only builds the designer controls; colours, localised texts and interval items are
        /// applied later by SetupControls.
        /// </summary>
        public LoggingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read-only view of the run state for other forms; only StartLogging and StopLogging
        /// change the backing field.
        /// </summary>
        public bool Logging
        {
            get { return logging; }
        }

        /// <summary>
        /// Applies the shared theme and localised texts, loaded by culture from three resource
        /// sets, and fills the interval list. It leaves Start, Stop, Delete and the scroll buttons
        /// disabled; LoadLogFeatures later enables them from the feature list and run state.
        /// </summary>
        public void SetupControls()
        {
            System.Resources.ResourceManager rms = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager rmg = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmMain.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager rme = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            this.BackColor = Classes.ClassGlobal.FormColour;

            // The pointer is hidden only in the CE build; a desktop run keeps it visible.
            if (Classes.ClassGlobal.RunningCE)
                Cursor.Hide();

            tbTitle.BackColor = this.BackColor;
            tbTitle.ForeColor = Classes.ClassGlobal.ControlFontColour;
            tbTitle.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, (float)Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            tbTitle.Text = rmg.GetString("LoggingTitleText", Classes.ClassGlobal.Culture);
            tbTitle.ShowPageTrack = false;

            btnMenu.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, (float)Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnMenu.Text = rmg.GetString("BtnMenuText", Classes.ClassGlobal.Culture);
            btnMenu.MainColour = Classes.ClassGlobal.ButtonColour;
            btnMenu.PressedColour = Classes.ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = Classes.ClassGlobal.FormColour;
            btnMenu.BaseColor = Classes.ClassGlobal.FormColour;
            btnMenu.ForeColor = Classes.ClassGlobal.ButtonFontColour;

            btnStart.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, (float)Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnStart.Text = rmg.GetString("BtnMain1TextA", Classes.ClassGlobal.Culture);
            btnStart.MainColour = System.Drawing.Color.LimeGreen;
            btnStart.PressedColour = System.Drawing.Color.Green;
            btnStart.BackColor = Classes.ClassGlobal.FormColour;
            btnStart.BaseColor = Classes.ClassGlobal.FormColour;
            btnStart.ForeColor = Classes.ClassGlobal.ButtonFontColour;
            // Start stays off here; it is enabled only once StartAllowed passes, which needs a
            // chosen interval and a complete feature list.
            btnStart.Enabled = false;

            btnStop.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, (float)Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnStop.Text = rmg.GetString("BtnMain3TextB", Classes.ClassGlobal.Culture);
            btnStop.MainColour = System.Drawing.Color.Crimson;
            btnStop.PressedColour = System.Drawing.Color.DarkRed;
            btnStop.BackColor = Classes.ClassGlobal.FormColour;
            btnStop.BaseColor = Classes.ClassGlobal.FormColour;
            btnStop.ForeColor = Classes.ClassGlobal.ButtonFontColour;
            btnStop.Enabled = false;

            btnNewLogFeature.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, (float)Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnNewLogFeature.ForeColor = Classes.ClassGlobal.ButtonFontColour;
            btnNewLogFeature.Text = rme.GetString("BtnNewLogFeatureText", Classes.ClassGlobal.Culture);
            btnNewLogFeature.MainColour = Classes.ClassGlobal.FunctionButtonColour;
            btnNewLogFeature.PressedColour = Classes.ClassGlobal.FunctionButtonPressedColour;
            btnNewLogFeature.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, (float)Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnNewLogFeature.BackColor = Classes.ClassGlobal.FormColour;
            btnNewLogFeature.BaseColor = Classes.ClassGlobal.FormColour;

            btnDelLogFeature.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, (float)Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnDelLogFeature.ForeColor = Classes.ClassGlobal.ButtonFontColour;
            btnDelLogFeature.Text = rme.GetString("BtnDeleteText", Classes.ClassGlobal.Culture);
            btnDelLogFeature.MainColour = Classes.ClassGlobal.FunctionButtonColour;
            btnDelLogFeature.PressedColour = Classes.ClassGlobal.FunctionButtonPressedColour;
            btnDelLogFeature.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, (float)Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnDelLogFeature.BackColor = Classes.ClassGlobal.FormColour;
            btnDelLogFeature.BaseColor = Classes.ClassGlobal.FormColour;
            btnDelLogFeature.Enabled = false;

            lblInterval.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, (float)Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            lblInterval.Text = rms.GetString("LblIntervalText", Classes.ClassGlobal.Culture);

            sbLogInterval.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, (float)Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            sbLogInterval.BackColor = this.BackColor;
            sbLogInterval.BaseColor = this.BackColor;
            sbLogInterval.MainColour = Classes.ClassGlobal.ButtonColour;
            sbLogInterval.PressedColour = Classes.ClassGlobal.ButtonPressedColour;
            // The item order matters: indexes 0 to 7 are matched by position in AvailableMessages,
            // in the interval header text in StartLogging and in the LogInterval mapping in
            // sbLogInterval_SelectedIndexChanged and btnNewLogFeature_Click, so inserting or
            // reordering items shifts the meaning in all of them.
            sbLogInterval.Items.Clear();
            sbLogInterval.Items.Add("40ms");
            sbLogInterval.Items.Add("200ms");
            sbLogInterval.Items.Add("400ms");
            sbLogInterval.Items.Add("1s");
            sbLogInterval.Items.Add("2s");
            sbLogInterval.Items.Add("5s");
            sbLogInterval.Items.Add("10s");
            sbLogInterval.Items.Add("30s");
            // No interval is selected at first, so StartAllowed returns false until the operator
            // picks one.
            sbLogInterval.SelectedIndex = -1;


            pnlLogFeatures.BackColor = System.Drawing.Color.LightGray;

            btnUp.MainColour = Classes.ClassGlobal.FunctionButtonColour;
            btnUp.PressedColour = Classes.ClassGlobal.FunctionButtonPressedColour;
            btnUp.BackColor = this.BackColor;
            btnUp.BaseColor = this.BackColor;
            btnUp.ScrollDirection = CustomControls.ScrollDirections.Up;
            btnUp.Enabled = false;

            btnDown.MainColour = Classes.ClassGlobal.FunctionButtonColour;
            btnDown.PressedColour = Classes.ClassGlobal.FunctionButtonPressedColour;
            btnDown.BackColor = this.BackColor;
            btnDown.BaseColor = this.BackColor;
            btnDown.ScrollDirection = CustomControls.ScrollDirections.Down;
            btnDown.Enabled = false;

            // Text is cleared; whether the label shows is decided by LoadLogFeatures from the
            // logging flag.
            lblMessage.Text = "";
        }

        /// <summary>
        /// Rebuilds the feature buttons from loggingobjectlist, one 30 px button per entry stacked
        /// from the top, and highlights the first so the selection starts at index 0. It then sets
        /// each button's enabled state: Down needs two or more entries, New needs fewer entries
        /// than AvailableMessages allows, Delete needs at least one, Start needs StartAllowed and
        /// no active run, Stop needs an active run.
        /// </summary>
        public void LoadLogFeatures()
        {
            // With an empty list the panel is left as it is and no highlight is set.
            if (loggingobjectlist.Count > 0)
            {
                while (pnlLogFeatures.Controls.Count > 0) pnlLogFeatures.Controls[0].Dispose();
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    CustomControls.FancyButton Featurebutton = new CustomControls.FancyButton();

                    Featurebutton.BackColor = pnlLogFeatures.BackColor;
                    Featurebutton.BaseColor = pnlLogFeatures.BackColor;
                    Featurebutton.MainColour = System.Drawing.Color.White;
                    Featurebutton.PressedColour = System.Drawing.Color.White;
                    Featurebutton.ForeColor = Classes.ClassGlobal.ControlFontColour;
                    Featurebutton.CornerSize = new System.Drawing.Size(0, 0);
                    Featurebutton.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, (float)Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
                    Featurebutton.Text = loggingobject.ToString();
                    Featurebutton.Height = 30;
                    Featurebutton.Width = pnlLogFeatures.Width - 2;
                    Featurebutton.Left = 1;
                    // Top uses the number of buttons already added, so the third button goes to 2
                    // * 30 = 60 and the buttons touch with no gap.
                    Featurebutton.Top = (pnlLogFeatures.Controls.Count) * Featurebutton.Height;
                    // Clicking a feature opens its editor through LogFeatureButton_Click.
                    Featurebutton.Click += new EventHandler(LogFeatureButton_Click);
                    pnlLogFeatures.Controls.Add(Featurebutton);
                }
                ((CustomControls.FancyButton)pnlLogFeatures.Controls[0]).MainColour = Classes.ClassGlobal.HighlightColour;
                ((CustomControls.FancyButton)pnlLogFeatures.Controls[0]).PressedColour = Classes.ClassGlobal.HighlightColour;
                // Selection is held only in colour: the scroll, delete and click handlers find the
                // current entry by comparing MainColour with HighlightColour.
                pnlLogFeatures.Controls[0].ForeColor = System.Drawing.Color.White;
            }
            btnDown.Enabled = pnlLogFeatures.Controls.Count > 1;
            btnUp.Enabled = false;
            // Caps the number of features at the message budget worked out by AvailableMessages.
            btnNewLogFeature.Enabled = pnlLogFeatures.Controls.Count < AvailableMessages();
            btnDelLogFeature.Enabled = pnlLogFeatures.Controls.Count > 0;
            btnStart.Enabled = StartAllowed() && !logging;
            btnStop.Enabled = logging;

            lblMessage.Visible = logging;
            // These overrides come after the normal rules, so while a run is active no list
            // editing control is left enabled.
            if (logging)
            {
                pnlLogFeatures.Enabled = false;
                btnUp.Enabled = false;
                btnDown.Enabled = false;
                btnNewLogFeature.Enabled = false;
                btnDelLogFeature.Enabled = false;
            }
        }

        /// <summary>
        /// Moves the highlight one button up by recolouring, without moving any button;
        /// ScrollToHighlight then shifts the panel if the new selection is out of view. Nothing
        /// happens with fewer than two buttons or when the first is already highlighted.
        /// </summary>
        private void ScrollUp()
        {
            if (pnlLogFeatures.Controls.Count > 1)
            {
                for (int i = 0; i < pnlLogFeatures.Controls.Count; i++)
                {
                    if (((CustomControls.FancyButton)pnlLogFeatures.Controls[i]).MainColour == Classes.ClassGlobal.HighlightColour)
                    {
                        if (i > 0)
                        {
                            ((CustomControls.FancyButton)pnlLogFeatures.Controls[i]).MainColour = System.Drawing.Color.White;
                            ((CustomControls.FancyButton)pnlLogFeatures.Controls[i]).PressedColour = System.Drawing.Color.White;
                            pnlLogFeatures.Controls[i].ForeColor = Classes.ClassGlobal.ControlFontColour;

                            // Steps back to the button above and gives it the highlight; Up stays
                            // enabled only if yet another button lies above it.
                            i--;
                            ((CustomControls.FancyButton)pnlLogFeatures.Controls[i]).MainColour = Classes.ClassGlobal.HighlightColour;
                            ((CustomControls.FancyButton)pnlLogFeatures.Controls[i]).PressedColour = Classes.ClassGlobal.HighlightColour;
                            pnlLogFeatures.Controls[i].ForeColor = System.Drawing.Color.White;

                            btnUp.Enabled = i > 0;
                            btnDown.Enabled = true;
                            // Setting i to Count ends the loop, so the moved highlight is not met
                            // again on a later pass.
                            i = pnlLogFeatures.Controls.Count;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of ScrollUp: moves the highlight to the next button and leaves the last button
        /// highlighted when it is already at the end.
        /// </summary>
        private void ScrollDown()
        {
            if (pnlLogFeatures.Controls.Count > 1)
            {
                for (int i = 0; i < pnlLogFeatures.Controls.Count; i++)
                {
                    if (((CustomControls.FancyButton)pnlLogFeatures.Controls[i]).MainColour == Classes.ClassGlobal.HighlightColour)
                    {
                        if (i < pnlLogFeatures.Controls.Count - 1)
                        {
                            ((CustomControls.FancyButton)pnlLogFeatures.Controls[i]).MainColour = System.Drawing.Color.White;
                            ((CustomControls.FancyButton)pnlLogFeatures.Controls[i]).PressedColour = System.Drawing.Color.White;
                            pnlLogFeatures.Controls[i].ForeColor = Classes.ClassGlobal.ControlFontColour;

                            // Because i now points at the newly highlighted button, the loop would
                            // meet it again and keep moving the highlight down; the i = Count
                            // below stops that.
                            i++;
                            ((CustomControls.FancyButton)pnlLogFeatures.Controls[i]).MainColour = Classes.ClassGlobal.HighlightColour;
                            ((CustomControls.FancyButton)pnlLogFeatures.Controls[i]).PressedColour = Classes.ClassGlobal.HighlightColour;
                            pnlLogFeatures.Controls[i].ForeColor = System.Drawing.Color.White;

                            // Down stays enabled only if there is still a button below the new
                            // selection.
                            btnDown.Enabled = i < pnlLogFeatures.Controls.Count - 1;
                            btnUp.Enabled = true;
                            i = pnlLogFeatures.Controls.Count;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shifts every button by the same amount so the highlighted one lies fully inside the
        /// panel. A button above the top gives delta = -Top; one overhanging the bottom gives a
        /// negative delta. Example: panel height 126 and a highlighted button at Top 120 with
        /// height 30 give delta = 126 - 120 - 30 = -24, so all buttons move up 24 px and the
        /// highlight spans 96 to 126.
        /// </summary>
        private void ScrollToHighlight()
        {
            int delta = 0;
            if (pnlLogFeatures.Controls.Count > 1)
            {
                foreach (System.Windows.Forms.Control control in pnlLogFeatures.Controls)
                {
                    if (((CustomControls.FancyButton)control).MainColour == Classes.ClassGlobal.HighlightColour)
                    {
                        if (control.Top < 0)
                        {
                            delta = -control.Top;
                        }
                        if (control.Top + control.Height > pnlLogFeatures.Height)
                        {
                            delta = pnlLogFeatures.Height - control.Top - control.Height;
                        }
                    }
                }

                // Moving all buttons together keeps their spacing, which btnNewLogFeature_Click
                // relies on when it places a new button relative to the last one's Top.
                if (delta != 0)
                {
                    foreach (System.Windows.Forms.Control control in pnlLogFeatures.Controls)
                    {
                        control.Top += delta;
                    }
                }
            }
        }

        /// <summary>
        /// Re-enables title, Start and menu for callers returning to this page; Start is set on
        /// directly here, without StartAllowed.
        /// </summary>
        public void EnableControls()
        {
            tbTitle.Enabled = true;
            btnStart.Enabled = true;
            btnMenu.Enabled = true;
        }

        /// <summary>
        /// Start is allowed only when an interval is selected, at least one feature exists, every
        /// feature has a sensor, and every feature whose LogVariable is outside the listed
        /// analysis, amplitude, frequency and sensor-3 variables logs at least one of the three
        /// temperatures. Example: a feature with some other variable and all three temperature
        /// flags off makes this return false.
        /// </summary>
        public bool StartAllowed()
        {
            bool startallowed = true;

            if (sbLogInterval.SelectedIndex < 0)
                startallowed = false;
            // An empty list fails here whatever the interval.
            if (loggingobjectlist.Count < 1)
                startallowed = false;
            else
            {
                foreach (Classes.ClassLogging loggings in loggingobjectlist)
                {
                    // The listed variables need nothing more; any other variable passes only when
                    // a temperature flag is set.
                    switch (loggings.LogVariable)
                    {
                        case Sensor.Parameter.MeasurementAnalysisLogSensor3:
                        case Sensor.Parameter.FrequencyOnlyLogSensor3:
                        case Sensor.Parameter.LogMeasurementAnalysisGrouped:
                        case Sensor.Parameter.LogAmplitudeOnlyGrouped:
                        case Sensor.Parameter.LogFrequencyOnlyGrouped:
                        case Sensor.Parameter.LogMeasurementAnalysis:
                        case Sensor.Parameter.LogAmplitudeOnly:
                        case Sensor.Parameter.LogFrequencyOnly:
                        case Sensor.Parameter.TemperatureOnlyLogSensor3:
                            {
                                break;
                            }
                        default:
                            {
                                if ((loggings.LogMaterialTemperature == false) && (loggings.LogResonatorTemperature == false) && (loggings.LogElectronicsTemperature == false))
                                {
                                    startallowed = false;
                                }
                                break;
                            }
                    }
                    // StartLogging reads MySensor for every entry, so each feature must have one.
                    if (loggings.MySensor == null)
                    {
                        startallowed = false;
                    }
                }
            }
            return startallowed;
        }

        /// <summary>
        /// Estimates how many log features the sensor link can carry. It starts from 12, takes off
        /// 2 for each main view showing Moisture or Unscaled, 3 for each averaged one and 1 for any
        /// other, clamps at 0, scales by the interval for 2 s and longer, and caps at 10. Example:
        /// two views, Moisture and AvMoisture, give 12 - 2 - 3 = 7; at 1 s (index 3) that stays 7,
        /// at 2 s (index 4) it becomes 14 and is capped to 10.
        /// </summary>
        private int AvailableMessages()
        {
            // per 2 seconds, for 10 IDs, in normal mode
            int messages = 12;

            // Each main view already uses part of the budget, so the loop walks the active view
            // types.
            for (int i = 0; i < Classes.ClassGlobal.MainViewCount; i++)
            {
                switch (Classes.ClassGlobal.ActiveVariableType[i])
                {
                    case Classes.ClassGlobal.DisplayVariable.Moisture:
                    case Classes.ClassGlobal.DisplayVariable.Unscaled:
                        messages -= 2;
                        break;
                    case Classes.ClassGlobal.DisplayVariable.AvMoisture:
                    case Classes.ClassGlobal.DisplayVariable.AvUnscaled:
                        messages -= 3;
                        break;
                    default:
                        messages -= 1;
                        break;
                }
            }

            // if negative, the number is 0
            messages = messages > 0 ? messages : 0;

            //update for logging interval
            switch (sbLogInterval.SelectedIndex)
            {
                // Indexes 0 to 3 (40 ms to 1 s) and no selection (-1) keep the base figure; longer
                // intervals multiply it by their length in seconds.
                case 4: // 2s
                    messages *= 2;
                    break;
                case 5: // 5s
                    messages *= 5;
                    break;
                case 6: // 10s
                    messages *= 10;
                    break;
                case 7: // 30s
                    messages *= 30;
                    break;
            }

            // max 10 is supported by the controls
            messages = messages > 10 ? 10 : messages;

            return messages;
        }

        /// <summary>
        /// Starts a run. It locks the page, checks the drive, creates the LogFiles folder, opens
        /// the file, queues setting reads for every feature's sensor and waits for them, writes the
        /// UTF-16 header rows with one column block per feature, closes the file, starts every
        /// feature's logger and finally the progress timer. Any exception lands in the catch, which
        /// shows the no-drive message and unlocks the page.
        /// </summary>
        private void StartLogging()
        {
            System.Resources.ResourceManager rm1 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager rm2 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig2.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager rm3 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager rm4 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager rm5 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmMainMenu.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager rm6 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmMain.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager rm7 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            byte[] txt;
            string writestring, spacer;
            // Little-endian UTF-16; GetBytes never adds a byte order mark, so the two mark bytes
            // are written by hand at the start of the file.
            System.Text.UnicodeEncoding enc = new System.Text.UnicodeEncoding(false, true);
            System.IO.FileStream loggingFile = null;

            try
            {
                // All editing and navigation are locked first so nothing changes the feature list
                // while the header is built.
                btnMenu.Enabled = false;
                btnStart.Enabled = false;
                btnNewLogFeature.Enabled = false;
                btnDelLogFeature.Enabled = false;
                sbLogInterval.Enabled = false;
                btnDown.Enabled = false;
                btnUp.Enabled = false;
                pnlLogFeatures.Enabled = false;

                // Without the drive folder the run is refused, the lock is undone and logging
                // stays false.
                if (!System.IO.Directory.Exists("\\Hard Disk"))
                {
                    Classes.ClassGlobal.CustomMessageBox.Show(this, rm7.GetString("LblNoDriveDescText", Classes.ClassGlobal.Culture));
                    lblMessage.Visible = false;
                    btnMenu.Enabled = true;
                    btnStart.Enabled = true;
                    btnNewLogFeature.Enabled = true;
                    btnDelLogFeature.Enabled = true;
                    sbLogInterval.Enabled = true;
                    btnDown.Enabled = true;
                    btnUp.Enabled = true;
                    pnlLogFeatures.Enabled = true;
                    return;
                }

                // The leading line break pushes the text down one line inside the label.
                lblMessage.Text = "\n\r" + rm7.GetString("ProcessingDataText", Classes.ClassGlobal.Culture);
                lblMessage.ForeColor = System.Drawing.Color.DarkGreen;
                lblMessage.Visible = true;

                // Refresh paints the processing message now, because the rest of this method
                // blocks the UI thread, including up to several seconds of Sleep calls.
                this.Refresh();
                logging = true;

                // CreateDirectory also creates any missing parent folders along the path.
                if (!System.IO.Directory.Exists("\\Hard Disk\\HydroView_IV\\LogFiles\\"))
                {
                    System.IO.Directory.CreateDirectory("\\Hard Disk\\HydroView_IV\\LogFiles");
                }

                // Appends .txt unless a dot appears in the five characters starting six from the
                // end. Example: "Run.csv" (length 7) checks "un.cs" and is kept as is; "Run 7"
                // (length 5) checks the whole name, finds no dot and becomes "Run 7.txt".
                if (loggingfilename.Substring(Math.Max(0, loggingfilename.Length - 6), Math.Min(5, loggingfilename.Length)).Contains(".") == false)
                    loggingfilename += ".txt";

                loggingfilepath = "\\Hard Disk\\HydroView_IV\\LogFiles\\" + loggingfilename;
                // OpenWrite opens an existing file or creates a new one, positioned at the
                // beginning.
                loggingFile = System.IO.File.OpenWrite(loggingfilepath);

                // A drive folder whose creation time is under two seconds old is treated as one
                // just made by the CreateDirectory call above rather than an attached drive, so
                // the run is refused and the three folders are removed innermost first.
                if (System.IO.Directory.GetCreationTime("\\Hard Disk").AddSeconds(2) > DateTime.Now)
                {
                    Classes.ClassGlobal.CustomMessageBox.Show(this, rm7.GetString("LblNoDriveDescText", Classes.ClassGlobal.Culture));
                    lblMessage.Visible = false;
                    loggingFile.Close();
                    System.IO.Directory.Delete("\\Hard Disk\\HydroView_IV\\LogFiles");
                    System.IO.Directory.Delete("\\Hard Disk\\HydroView_IV");
                    System.IO.Directory.Delete("\\Hard Disk");
                    btnMenu.Enabled = true;
                    btnStart.Enabled = true;
                    btnNewLogFeature.Enabled = true;
                    btnDelLogFeature.Enabled = true;
                    sbLogInterval.Enabled = true;
                    btnUp.Enabled = true;
                    btnDown.Enabled = true;
                    pnlLogFeatures.Enabled = true;
                    lblMessage.Visible = false;
                    return;
                }

                // expectedReplies counts the replies to wait for, 10 per feature. requestBaseline
                // holds the link's complete-plus-pending total before anything is queued, so
                // waiting for RequestsComplete to reach requestBaseline + expectedReplies also
                // waits out requests that were already queued.
                int expectedReplies = 0;
                int requestBaseline = Classes.SensorComms.RequestsComplete+ Classes.SensorComms.RequestsPending;
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    Sensor sensor = loggingobject.MySensor;
                    // These reads refresh the address, smoothing, slew, analogue output and DSP
                    // settings on the sensor object, which the header rows below print.
                    Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.SensorAddress, "");
                    Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.SmoothingManualSet, "");
                    Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.SlewPositiveManualSet, "");
                    Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.SlewNegativeManualSet, "");
                    Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.UnscaledType, "");
                    Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.DSPType, "");
                    // The coefficients read depend on the configuration: the three CMlt energy
                    // Brix configurations read the four Brix coefficients, the other Brix
                    // configurations read BrixSlope, and everything else reads calibration
                    // coefficients A to D.
                    if ((sensor.CustomConfigs == Sensor.SensorConfig.CMlt_Energy_Brix)
                        || (sensor.CustomConfigs == Sensor.SensorConfig.CMlt_Energy_Brix_II)
                        || (sensor.CustomConfigs == Sensor.SensorConfig.CMlt_Energy_Brix_III))
                    {
                        Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.BrixCoeffA, "");
                        Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.BrixCoeffB, "");
                        Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.BrixCoeffC, "");
                        Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.BrixCoeffD, "");
                    }
                    else
                    {
                        switch (sensor.CustomConfigs)
                        {
                            case Sensor.SensorConfig.CMlt_Brix:
                            case Sensor.SensorConfig.Energy_Brix:
                            case Sensor.SensorConfig.Energy_Brix_II:
                            case Sensor.SensorConfig.Energy_Brix_III:
                            case Sensor.SensorConfig.Spec_Brix:
                            case Sensor.SensorConfig.Spec_Brix_II:
                            case Sensor.SensorConfig.Spec_Brix_III:
                            case Sensor.SensorConfig.Spec_Brix_MF:
                                {
                                    Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.BrixSlope, "");
                                    break;
                                }
                            case Sensor.SensorConfig.CMlt_Zeus_:
                                {
                                    Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.CalibrationCoefficientA, "");
                                    Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.CalibrationCoefficientB, "");
                                    Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.CalibrationCoefficientC, "");
                                    Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.CalibrationCoefficientD, "");
                                    break;
                                }
                            default:
                                {
                                    Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.CalibrationCoefficientA, "");
                                    Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.CalibrationCoefficientB, "");
                                    Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.CalibrationCoefficientC, "");
                                    Classes.SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.CalibrationCoefficientD, "");
                                    break;
                                }
                        }
                    }
                    // Fixed step of 10 per feature, whatever the number of reads queued for it.
                    expectedReplies += 10;
                }

                // Polls every 100 ms for at most expectedReplies * 5 polls, half a second per
                // expected reply. Example: two features give expectedReplies = 20 and up to 100
                // polls, about 10 s, ending early once RequestsComplete reaches
                // requestBaseline + 20. If the wait runs out, the header is written from whatever
                // the sensor objects hold.
                int wait = expectedReplies * 5;
                while ((Classes.SensorComms.RequestsComplete < requestBaseline+expectedReplies) && (wait > 0))
                {
                    System.Threading.Thread.Sleep(100);
                    wait--;
                }

                // spacer follows each feature's value in the settings rows: three tabs, or four
                // when the editor's only-when-averaging box is checked.
                int cols = 3;
                if (Classes.ClassGlobal.Logging2.cbOnlyWhenAverage.Checked) cols++;
                spacer = "";
                for (int i = 0; i < cols; i++)
                {
                    spacer = spacer + "\t";
                }

                // 0xFF 0xFE is the UTF-16 little-endian byte order mark; it must be the first two
                // bytes for readers to detect the encoding.
                loggingFile.WriteByte((byte)(0xFF));
                loggingFile.WriteByte((byte)(0xFE));

                txt = enc.GetBytes("#===========================================#");
                loggingFile.Write(txt, 0, txt.Length);
                // Line ends are CR LF in UTF-16LE, each character followed by a zero byte,
                // matching the encoding of the text.
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                txt = enc.GetBytes("Hydro-View IV Log File");
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                txt = enc.GetBytes("#===========================================#");
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                // Start time uses the culture's general short date and time format.
                txt = enc.GetBytes(rm5.GetString("BtnLoggingText", Classes.ClassGlobal.Culture) + " " + rm7.GetString("LoggingStartedText", Classes.ClassGlobal.Culture) + ":\t" + DateTime.Now.ToString("g", Classes.ClassGlobal.Culture));
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                // Header text for the interval chosen in sbLogInterval; no selection falls back to
                // the 40 ms text, though StartAllowed needs a selection before Start is enabled.
                switch (sbLogInterval.SelectedIndex)
                {
                    case 0:
                        txt = enc.GetBytes(rm1.GetString("LoggingEveryText", Classes.ClassGlobal.Culture) + "\t40ms"); break;
                    case 1:
                        txt = enc.GetBytes(rm1.GetString("LoggingEveryText", Classes.ClassGlobal.Culture) + "\t200ms"); break;
                    case 2:
                        txt = enc.GetBytes(rm1.GetString("LoggingEveryText", Classes.ClassGlobal.Culture) + "\t400ms"); break;
                    case 3:
                        txt = enc.GetBytes(rm1.GetString("LoggingEveryText", Classes.ClassGlobal.Culture) + "\t1s"); break;
                    case 4:
                        txt = enc.GetBytes(rm1.GetString("LoggingEveryText", Classes.ClassGlobal.Culture) + "\t2s"); break;
                    case 5:
                        txt = enc.GetBytes(rm1.GetString("LoggingEveryText", Classes.ClassGlobal.Culture) + "\t5s"); break;
                    case 6:
                        txt = enc.GetBytes(rm1.GetString("LoggingEveryText", Classes.ClassGlobal.Culture) + "\t10s"); break;
                    case 7:
                        txt = enc.GetBytes(rm1.GetString("LoggingEveryText", Classes.ClassGlobal.Culture) + "\t30s"); break;
                    default:
                        txt = enc.GetBytes(rm1.GetString("LoggingEveryText", Classes.ClassGlobal.Culture) + "\t40ms"); break;
                }

                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                // Each settings row has one block per feature in list order: label, colon, tab,
                // value, spacer. A feature's block position therefore matches its position in
                // loggingobjectlist and in the data rows.
                writestring = "";
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    writestring += rm2.GetString("LblNodeText", Classes.ClassGlobal.Culture) + ":\t" + loggingobject.MySensor.SensorAddress.ToString() + spacer;
                }

                txt = enc.GetBytes(writestring);
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                writestring = "";
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    writestring += rm2.GetString("LblSensorNameText", Classes.ClassGlobal.Culture) + ":\t" + loggingobject.MySensor.SensorName + spacer;
                }

                txt = enc.GetBytes(writestring);
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                writestring = "";
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    writestring += rm4.GetString("GBFirmwareText", Classes.ClassGlobal.Culture) + ":\t" + loggingobject.MySensor.FirmwareVersion + spacer;
                }

                txt = enc.GetBytes(writestring);
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                writestring = "";
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    writestring += rm2.GetString("LblSensorIDText", Classes.ClassGlobal.Culture) + ":\t" + loggingobject.MySensor.ID + spacer;
                }

                txt = enc.GetBytes(writestring);
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                writestring = "";
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    writestring += rm3.GetString("LblFilteringTimeText", Classes.ClassGlobal.Culture) + ":\t";
                    // SmoothingTime is an index: 0 to 5 map to 0.0, 1.0, 2.5, 5.0, 7.5 and 10.0 s,
                    // and any other value is printed as the number itself with one decimal.
                    // Example: index 2 prints 2.5s, written with the culture's decimal separator.
                    switch (loggingobject.MySensor.SmoothingTime)
                    {
                        case 0:
                            writestring += 0.0.ToString("F1", Classes.ClassGlobal.Culture) + "s";
                            break;
                        case 1:
                            writestring += 1.0.ToString("F1", Classes.ClassGlobal.Culture) + "s";
                            break;
                        case 2:
                            writestring += 2.5.ToString("F1", Classes.ClassGlobal.Culture) + "s";
                            break;
                        case 3:
                            writestring += 5.0.ToString("F1", Classes.ClassGlobal.Culture) + "s";
                            break;
                        case 4:
                            writestring += 7.5.ToString("F1", Classes.ClassGlobal.Culture) + "s";
                            break;
                        case 5:
                            writestring += 10.0.ToString("F1", Classes.ClassGlobal.Culture) + "s";
                            break;
                        default:
                            writestring += ((double)loggingobject.MySensor.SmoothingTime).ToString("F1", Classes.ClassGlobal.Culture) + "s";
                            break;
                    }
                    writestring += spacer;
                }

                txt = enc.GetBytes(writestring);
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                writestring = "";
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    writestring += rm3.GetString("LblSlewPlusText", Classes.ClassGlobal.Culture) + " :\t";
                    // Slew index 0 to 3 maps to the filter texts A, C, D and E; other values leave
                    // the cell empty but still add the spacer so later blocks stay in place.
                    switch (loggingobject.MySensor.PositiveSlew)
                    {
                        case 0:
                            writestring += rm3.GetString("CBFilterAText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        case 1:
                            writestring += rm3.GetString("CBFilterCText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        case 2:
                            writestring += rm3.GetString("CBFilterDText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        case 3:
                            writestring += rm3.GetString("CBFilterEText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        default:
                            writestring += spacer;
                            break;
                    }
                }

                txt = enc.GetBytes(writestring);
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                writestring = "";
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    writestring += rm3.GetString("LblSlewMinusText", Classes.ClassGlobal.Culture) + " :\t";
                    switch (loggingobject.MySensor.NegativeSlew)
                    {
                        case 0:
                            writestring += rm3.GetString("CBFilterAText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        case 1:
                            writestring += rm3.GetString("CBFilterCText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        case 2:
                            writestring += rm3.GetString("CBFilterDText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        case 3:
                            writestring += rm3.GetString("CBFilterEText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        default:
                            writestring += spacer;
                            break;
                    }
                }

                txt = enc.GetBytes(writestring);
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                writestring = "";
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    writestring += rm3.GetString("LblDSPFilterText", Classes.ClassGlobal.Culture) + " :\t";
                    // DSP type 0 to 5 maps to filter texts A to F; anything else leaves an empty
                    // cell followed by the spacer.
                    switch (loggingobject.MySensor.DSPType)
                    {
                        case 0:
                            writestring += rm3.GetString("CBFilterAText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        case 1:
                            writestring += rm3.GetString("CBFilterBText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        case 2:
                            writestring += rm3.GetString("CBFilterCText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        case 3:
                            writestring += rm3.GetString("CBFilterDText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        case 4:
                            writestring += rm3.GetString("CBFilterEText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        case 5:
                            writestring += rm3.GetString("CBFilterFText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        default:
                            writestring += spacer;
                            break;
                    }
                }

                txt = enc.GetBytes(writestring);
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                writestring = "";
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    writestring += rm3.GetString("LblAnalogueOP1Text", Classes.ClassGlobal.Culture) + " :\t";
                    // Analogue output mode: 0, 2 and 3 use localised texts, 1 and 4 fixed labels,
                    // and any other value prints Unknown.
                    switch (loggingobject.MySensor.UnscaledType)
                    {
                        case 0:
                            writestring += rm3.GetString("CBAnalogueAText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        case 1:
                            writestring += "Mode A" + spacer;
                            break;
                        case 2:
                            writestring += rm3.GetString("CBAnalogueBText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        case 3:
                            writestring += rm3.GetString("CBAnalogueCText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        case 4:
                            writestring += "Mode I" + spacer;
                            break;
                        default:
                            writestring += "Unknown" + spacer;
                            break;
                    }
                }

                txt = enc.GetBytes(writestring);
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                writestring = "";
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    writestring += rm3.GetString("LblAnalogueOP2Text", Classes.ClassGlobal.Culture) + " :\t";
                    switch (loggingobject.MySensor.UnscaledType2)
                    {
                        case 0:
                            writestring += rm3.GetString("CBAnalogueAText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        case 1:
                            writestring += "Mode A" + spacer;
                            break;
                        case 2:
                            writestring += rm3.GetString("CBAnalogueBText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        case 3:
                            writestring += rm3.GetString("CBAnalogueCText", Classes.ClassGlobal.Culture) + spacer;
                            break;
                        case 4:
                            writestring += "Mode I" + spacer;
                            break;
                        default:
                            writestring += "Unknown" + spacer;
                            break;
                    }
                }

                txt = enc.GetBytes(writestring);
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                writestring = "";
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    // The A row depends on the configuration: the CMlt energy Brix set prints
                    // BrixCoeffA, the other Brix configurations print elements 0, 2 and 3 of the A
                    // array labelled F, V, E, and all others print CalibrationCoefficientA, each
                    // with four decimals.
                    switch (loggingobject.MySensor.CustomConfigs)
                    {
                        case Sensor.SensorConfig.CMlt_Energy_Brix:
                        case Sensor.SensorConfig.CMlt_Energy_Brix_II:
                        case Sensor.SensorConfig.CMlt_Energy_Brix_III:
                            {
                                writestring += rm3.GetString("CBOPVarHText", Classes.ClassGlobal.Culture) + rm3.GetString("LblAText", Classes.ClassGlobal.Culture) + " :\t" + loggingobject.MySensor.BrixCoeffA.ToString("F4", Classes.ClassGlobal.Culture) + spacer;
                                break;
                            }
                        case Sensor.SensorConfig.CMlt_Brix:
                        case Sensor.SensorConfig.Energy_Brix:
                        case Sensor.SensorConfig.Energy_Brix_II:
                        case Sensor.SensorConfig.Energy_Brix_III:
                        case Sensor.SensorConfig.Spec_Brix:
                        case Sensor.SensorConfig.Spec_Brix_II:
                        case Sensor.SensorConfig.Spec_Brix_III:
                        case Sensor.SensorConfig.Spec_Brix_MF:
                            {
                                writestring += rm3.GetString("LblAText", Classes.ClassGlobal.Culture) + " (F, V, E) :\t";
                                // An apostrophe is written in front of the values when element 0
                                // is negative.
                                if (loggingobject.MySensor.CalibrationCoefficientAArray[0] < 0)
                                {
                                    writestring += "'";
                                }
                                writestring += loggingobject.MySensor.CalibrationCoefficientAArray[0].ToString("F4", Classes.ClassGlobal.Culture) + " " + loggingobject.MySensor.CalibrationCoefficientAArray[2].ToString("F4", Classes.ClassGlobal.Culture) + " " + loggingobject.MySensor.CalibrationCoefficientAArray[3].ToString("F4", Classes.ClassGlobal.Culture) + spacer;
                                break;
                            }
                        default:
                            {
                                writestring += rm3.GetString("LblAText", Classes.ClassGlobal.Culture) + " :\t" + loggingobject.MySensor.CalibrationCoefficientA.ToString("F4", Classes.ClassGlobal.Culture) + spacer;
                                break;
                            }
                    }
                }

                txt = enc.GetBytes(writestring);
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                writestring = "";
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    // The B row follows the same three-way choice as the A row, reading the B
                    // coefficient or array.
                    switch (loggingobject.MySensor.CustomConfigs)
                    {
                        case Sensor.SensorConfig.CMlt_Energy_Brix:
                        case Sensor.SensorConfig.CMlt_Energy_Brix_II:
                        case Sensor.SensorConfig.CMlt_Energy_Brix_III:
                            {
                                writestring += rm3.GetString("CBOPVarHText", Classes.ClassGlobal.Culture) + rm3.GetString("LblBText", Classes.ClassGlobal.Culture) + " :\t" + loggingobject.MySensor.BrixCoeffB.ToString("F4", Classes.ClassGlobal.Culture) + spacer;
                                break;
                            }
                        case Sensor.SensorConfig.CMlt_Brix:
                        case Sensor.SensorConfig.Energy_Brix:
                        case Sensor.SensorConfig.Energy_Brix_II:
                        case Sensor.SensorConfig.Energy_Brix_III:
                        case Sensor.SensorConfig.Spec_Brix:
                        case Sensor.SensorConfig.Spec_Brix_II:
                        case Sensor.SensorConfig.Spec_Brix_III:
                        case Sensor.SensorConfig.Spec_Brix_MF:
                            {
                                writestring += rm3.GetString("LblBText", Classes.ClassGlobal.Culture) + " (F, V, E) :\t";
                                if (loggingobject.MySensor.CalibrationCoefficientBArray[0] < 0)
                                {
                                    writestring += "'";
                                }
                                writestring += loggingobject.MySensor.CalibrationCoefficientBArray[0].ToString("F4", Classes.ClassGlobal.Culture) + " " + loggingobject.MySensor.CalibrationCoefficientBArray[2].ToString("F4", Classes.ClassGlobal.Culture) + " " + loggingobject.MySensor.CalibrationCoefficientBArray[3].ToString("F4", Classes.ClassGlobal.Culture) + spacer;
                                break;
                            }
                        default:
                            {
                                writestring += rm3.GetString("LblBText", Classes.ClassGlobal.Culture) + " :\t" + loggingobject.MySensor.CalibrationCoefficientB.ToString("F4", Classes.ClassGlobal.Culture) + spacer;
                                break;
                            }
                    }
                }

                txt = enc.GetBytes(writestring);
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                writestring = "";
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    // The C row follows the same three-way choice again, reading the C coefficient
                    // or array.
                    switch (loggingobject.MySensor.CustomConfigs)
                    {
                        case Sensor.SensorConfig.CMlt_Energy_Brix:
                        case Sensor.SensorConfig.CMlt_Energy_Brix_II:
                        case Sensor.SensorConfig.CMlt_Energy_Brix_III:
                            {
                                writestring += rm3.GetString("CBOPVarHText", Classes.ClassGlobal.Culture) + rm3.GetString("LblCText", Classes.ClassGlobal.Culture) + " :\t" + loggingobject.MySensor.BrixCoeffC.ToString("F4", Classes.ClassGlobal.Culture) + spacer;
                                break;
                            }
                        case Sensor.SensorConfig.CMlt_Brix:
                        case Sensor.SensorConfig.Energy_Brix:
                        case Sensor.SensorConfig.Energy_Brix_II:
                        case Sensor.SensorConfig.Energy_Brix_III:
                        case Sensor.SensorConfig.Spec_Brix:
                        case Sensor.SensorConfig.Spec_Brix_II:
                        case Sensor.SensorConfig.Spec_Brix_III:
                        case Sensor.SensorConfig.Spec_Brix_MF:
                            {
                                writestring += rm3.GetString("LblCText", Classes.ClassGlobal.Culture) + " (F, V, E) :\t";
                                if (loggingobject.MySensor.CalibrationCoefficientCArray[0] < 0)
                                {
                                    writestring += "'";
                                }
                                writestring += loggingobject.MySensor.CalibrationCoefficientCArray[0].ToString("F4", Classes.ClassGlobal.Culture) + " " + loggingobject.MySensor.CalibrationCoefficientCArray[2].ToString("F4", Classes.ClassGlobal.Culture) + " " + loggingobject.MySensor.CalibrationCoefficientCArray[3].ToString("F4", Classes.ClassGlobal.Culture) + spacer;
                                break;
                            }
                        default:
                            {
                                writestring += rm3.GetString("LblCText", Classes.ClassGlobal.Culture) + " :\t" + loggingobject.MySensor.CalibrationCoefficientC.ToString("F4", Classes.ClassGlobal.Culture) + spacer;
                                break;
                            }
                    }
                }

                txt = enc.GetBytes(writestring);
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                writestring = "";
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    // The last row prints BrixCoeffD for the CMlt energy Brix set and
                    // CalibrationSSD for every other configuration, including the other Brix ones.
                    switch (loggingobject.MySensor.CustomConfigs)
                    {
                        case Sensor.SensorConfig.CMlt_Energy_Brix:
                        case Sensor.SensorConfig.CMlt_Energy_Brix_II:
                        case Sensor.SensorConfig.CMlt_Energy_Brix_III:
                            {
                                writestring += rm3.GetString("CBOPVarHText", Classes.ClassGlobal.Culture) + rm3.GetString("LblSSDText", Classes.ClassGlobal.Culture) + " :\t" + loggingobject.MySensor.BrixCoeffD.ToString("F4", Classes.ClassGlobal.Culture) + spacer;
                                break;
                            }
                        default:
                            {
                                writestring += rm3.GetString("LblSSDText", Classes.ClassGlobal.Culture) + " :\t" + loggingobject.MySensor.CalibrationSSD.ToString("F4", Classes.ClassGlobal.Culture) + spacer;
                                break;
                            }
                    }
                }

                txt = enc.GetBytes(writestring);
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                // An extra CR LF leaves a blank line between the settings rows and the column
                // headings.
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);

                // Column headings per feature: the time label twice (clock time, then seconds
                // since start), then the variable name when no temperature is logged, or an empty
                // value cell and the material temperature name when that flag is set; with only
                // electronics or resonator temperature set, no name is added.
                writestring = "";
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    writestring += rm6.GetString("GraphXAxisText", Classes.ClassGlobal.Culture) + "\t" + rm6.GetString("GraphXAxisText", Classes.ClassGlobal.Culture) + " (" + rm6.GetString("SecondsText", Classes.ClassGlobal.Culture) + ")\t";
                    if ((loggingobject.LogElectronicsTemperature == false) && (loggingobject.LogResonatorTemperature == false) && (loggingobject.LogMaterialTemperature == false))
                    {
                        switch (loggingobject.LogVariable)
                        {
                            case Sensor.Parameter.LogMeasurementAnalysis:
                                writestring += rm3.GetString("CBOPVarDText", Classes.ClassGlobal.Culture);
                                break;
                            case Sensor.Parameter.LogAmplitudeOnly:
                                writestring += rm3.GetString("CBOPVarEText", Classes.ClassGlobal.Culture);
                                break;
                            case Sensor.Parameter.LogFrequencyOnly:
                                writestring += rm3.GetString("CBOPVarFText", Classes.ClassGlobal.Culture);
                                break;
                            case Sensor.Parameter.LogMeasurementAnalysisGrouped:
                                writestring += rm3.GetString("CBOPVarAText", Classes.ClassGlobal.Culture);
                                break;
                            case Sensor.Parameter.LogAmplitudeOnlyGrouped:
                                writestring += rm3.GetString("CBOPVarBText", Classes.ClassGlobal.Culture);
                                break;
                            case Sensor.Parameter.LogFrequencyOnlyGrouped:
                                writestring += rm3.GetString("CBOPVarCText", Classes.ClassGlobal.Culture);
                                break;

                            // add sensor3
                            case Sensor.Parameter.MeasurementAnalysisLogSensor3:
                                // The sensor-3 variants reuse the D and E texts with a 2 appended;
                                // the temperature-only one uses the H text.
                                writestring += rm3.GetString("CBOPVarDText", Classes.ClassGlobal.Culture) + "2";
                                break;
                            case Sensor.Parameter.FrequencyOnlyLogSensor3:
                                writestring += rm3.GetString("CBOPVarEText", Classes.ClassGlobal.Culture) + "2";
                                break;
                            case Sensor.Parameter.TemperatureOnlyLogSensor3:
                                writestring += rm3.GetString("CBOPVarHText", Classes.ClassGlobal.Culture);
                                break;
                        }
                    }
                    else if (loggingobject.LogMaterialTemperature)
                        writestring += "\t" + rm3.GetString("CBOPVarJText", Classes.ClassGlobal.Culture);
                    switch (loggingobject.LogMode)
                    {
                        case 'F':
                        case 'E':
                        case 'I':
                        case 'V':
                        case 'f':
                        case 'e':
                        case 'i':
                        case 'v':
                            {
                                writestring += " (" + loggingobject.LogMode + ")\t";
                                break;
                            }
                        default:
                            {
                                writestring += "\t";
                                break;
                            }
                    }
                    // With batch averaging a further heading follows: batch plus the F text for
                    // the three ungrouped variables, batch plus the C text for all others.
                    if (loggingobject.LogWhenAveraging)
                    {
                        switch (loggingobject.LogVariable)
                        {
                            case Sensor.Parameter.LogMeasurementAnalysis:
                            case Sensor.Parameter.LogAmplitudeOnly:
                            case Sensor.Parameter.LogFrequencyOnly:
                                {
                                    writestring += "\t" + rm6.GetString("LblBatchText", Classes.ClassGlobal.Culture) + " " + rm3.GetString("CBOPVarFText", Classes.ClassGlobal.Culture);
                                    break;
                                }
                            default:
                                {
                                    writestring += "\t" + rm6.GetString("LblBatchText", Classes.ClassGlobal.Culture) + " " + rm3.GetString("CBOPVarCText", Classes.ClassGlobal.Culture);
                                    break;
                                }
                        }
                    }
                    writestring += "\t";
                }

                txt = enc.GetBytes(writestring);
                loggingFile.Write(txt, 0, txt.Length);
                loggingFile.WriteByte((byte)13);
                loggingFile.WriteByte((byte)0);
                loggingFile.WriteByte((byte)10);
                loggingFile.WriteByte((byte)0);
                // The file is closed once the header is done; DumpLogData reopens it in append
                // mode for each dump.
                loggingFile.Close();

                //start threads to attend to the sensors themselves
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    // Each feature starts its own logger, which fills its LogData list; this form
                    // only reads and empties those lists in DumpLogData.
                    loggingobject.StartLogging();
                }

                // Taken after the loggers start, so each row's seconds column is measured from
                // here.
                LogStartTime = DateTime.Now;
                // The timer ticks every second; with NextDataDump at 45 the first partial dump
                // happens on the 46th tick, when the count drops to -1.
                NextDataDump = 45;
                btnStop.Enabled = true;
                tmrLogProgress.Enabled = true;
            }

            catch
            {
                if (loggingFile != null) try { loggingFile.Close(); } catch { }
                // Any failure from the drive check onward, including file and sensor errors, shows
                // the no-drive message and unlocks the page.
                Classes.ClassGlobal.CustomMessageBox.Show(this, rm7.GetString("LblNoDriveDescText", Classes.ClassGlobal.Culture));
                lblMessage.Visible = false;
                btnMenu.Enabled = true;
                btnStart.Enabled = true;
                btnNewLogFeature.Enabled = true;
                btnDelLogFeature.Enabled = true;
                sbLogInterval.Enabled = true;
                btnDown.Enabled = true;
                btnUp.Enabled = true;
                pnlLogFeatures.Enabled = true;
            }
            finally
            {
                // Menu is unlocked on every way out, including the early returns above and a
                // successful start.
                btnMenu.Enabled = true;
            }
        }

        /// <summary>
        /// Ends a run: the timer is stopped before the loggers so no partial dump starts in
        /// between, each logger is stopped, and if the LogFiles folder still exists everything left
        /// in the buffers is appended. The finally block unlocks the page and clears logging even
        /// when the dump throws.
        /// </summary>
        private void StopLogging()
        {
            // Stop the timer and the individual threads, then dump final buffer
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            // Stop and menu are locked so neither a second stop nor navigation can start while the
            // final dump runs.
            btnStop.Enabled = false;
            btnMenu.Enabled = false;
            tmrLogProgress.Enabled = false;

            lblMessage.Text = "\n\r" + rm.GetString("ProcessingDataText", Classes.ClassGlobal.Culture);
            // Refresh paints the message now, because the final dump blocks the UI thread.
            lblMessage.Refresh();

            try
            { 
                foreach (Classes.ClassLogging logger in loggingobjectlist)
                {
                    logger.StopLogging();
                }

                if (System.IO.Directory.Exists("\\Hard Disk\\HydroView_IV\\LogFiles"))
                {
                    // A full dump writes every remaining row, padding features with fewer rows,
                    // and then empties all buffers.
                    DumpLogData(false); // Dump all, not just partial dump
                }
            }
            catch (Exception ex)
            {
                // Errors are shown with message and stack trace, and the finally block still
                // unlocks the page.
                System.Windows.Forms.MessageBox.Show(ex.Message + ex.StackTrace, "Marlow");
            }
            finally
            {
                btnMenu.Enabled = true;
                btnStart.Enabled = true;
                btnNewLogFeature.Enabled = true;
                btnDelLogFeature.Enabled = true;
                pnlLogFeatures.Enabled = true;
                sbLogInterval.Enabled = true;
                btnUp.Enabled = true;
                btnDown.Enabled = true;
                lblMessage.Text = "";
                lblMessage.Visible = false;
                logging = false;
            }
        }

        /// <summary>
        /// Appends buffered rows to the log file, one line per sample index with one block per
        /// feature in list order. A partial dump writes shortest - 1 rows, which every buffer has
        /// (none while a buffer is empty, as one logging only when averaging is between batches),
        /// and removes them, leaving the newest sample of each buffer behind; a full dump writes as
        /// many rows as the longest buffer and clears all. Example: buffers of 50 and 47 give 46
        /// rows on a partial dump, leaving 4 and 1; a full dump writes 50 rows, padding the second
        /// feature's last three.
        /// </summary>
        private void DumpLogData(bool PartialDump)
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            int counter, shortest, longest, i;
            TimeSpan delta;

            byte[] txt;
            System.Text.UnicodeEncoding enc = new System.Text.UnicodeEncoding(false, true);

            // If the file is missing, for example after the drive was removed, nothing is written
            // and the buffers are left as they are.
            if (System.IO.File.Exists(loggingfilepath))
            {
                counter = 0;
                // After the loop counter holds the longest buffer length and shortest the
                // shortest.
                shortest = Int32.MaxValue;
                //find the longest data set in the list
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    if (loggingobject.LogData.Count > counter)
                        counter = loggingobject.LogData.Count;

                    if (loggingobject.LogData.Count < shortest)
                        shortest = loggingobject.LogData.Count;
                }
            }
            else
                return;

            System.IO.FileStream loggingFile = null;
            try
            {
                // Append mode places the stream at the end, after the header and any earlier
                // dumps.
                loggingFile = System.IO.File.Open(loggingfilepath, System.IO.FileMode.Append);

                string writestring = "";

                if (PartialDump)
                    longest = Math.Max(shortest - 1, 0);
                else
                    longest = counter;

                //now create, dump that line, delete it, and move to next 
                for (i = 0; i < longest; i++)
                {
                    // Every 100 rows the status shows progress as an integer percentage and
                    // DoEvents lets the UI repaint. Example: row 300 of 1200 shows 25%. DoEvents
                    // also processes queued clicks, which is why the timer path disables Stop
                    // before dumping.
                    if ((i % 100 == 0) && (i > 0))
                    {
                        lblMessage.Text = "\n\r" + rm.GetString("LoggingStartedText", Classes.ClassGlobal.Culture) + " : " + LogStartTime.ToString("g", Classes.ClassGlobal.Culture) + "\n\r" + rm.GetString("ProcessingDataText", Classes.ClassGlobal.Culture) + "\n\r\n\r" + (100 * i / longest).ToString() + "%";
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20); //To give some time to Gui to be responsive
                    }
                    foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                    {
                        //if there is some data in this dataset, add a line
                        if (i < loggingobject.LogData.Count)
                        {
                            // Row i of this feature's buffer; the cells written depend on the
                            // feature's LogType, and features whose buffer is shorter than i + 1
                            // get padding in the else branch instead.
                            Classes.ClassLogging._logdata currentrow = loggingobject.LogData[i];
                            switch (loggingobject.LogType)
                            {
                                case Classes.ClassLogging._logtype.Standard:
                                    {
                                        writestring += currentrow.Time.ToString("HH:mm:ss", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        // Seconds since LogStartTime, written with two decimals.
                                        delta = currentrow.Time.Subtract(LogStartTime);
                                        writestring += (delta.TotalSeconds + delta.Milliseconds / 1000).ToString("F2", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        // The value is left out when any temperature is logged;
                                        // values of -95 or lower are treated as missing and leave
                                        // the cell empty. Each temperature follows in a cell of
                                        // its own, as the padding below counts them.
                                        if ((loggingobject.LogElectronicsTemperature == false) && (loggingobject.LogMaterialTemperature == false) && (loggingobject.LogResonatorTemperature == false) && (currentrow.LogValue > -95))
                                            writestring += currentrow.LogValue.ToString("F1", Classes.ClassGlobal.Culture);
                                        if (loggingobject.LogWhenAveraging)
                                        {
                                            writestring += "\t";
                                            if (currentrow.BatchAverage > -95)
                                                writestring += currentrow.BatchAverage.ToString("F1", Classes.ClassGlobal.Culture);
                                        }
                                        if (loggingobject.LogElectronicsTemperature)
                                            writestring += "\t" + currentrow.ElecTemp.ToString("F1", Classes.ClassGlobal.Culture);
                                        if (loggingobject.LogResonatorTemperature)
                                            writestring += "\t" + currentrow.ResTemp.ToString("F1", Classes.ClassGlobal.Culture);
                                        if (loggingobject.LogMaterialTemperature)
                                            writestring += "\t" + currentrow.MatTemp.ToString("F1", Classes.ClassGlobal.Culture);
                                        break;
                                    }
                                // Same layout as Standard plus an Unscaled2 cell; values of -95 or
                                // lower again leave their cell empty.
                                case Classes.ClassLogging._logtype.StandardPlusUnscaled2:
                                    {
                                        writestring += currentrow.Time.ToString("HH:mm:ss", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        delta = currentrow.Time.Subtract(LogStartTime);
                                        writestring += (delta.TotalSeconds + delta.Milliseconds / 1000).ToString("F2", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        if (currentrow.LogValue > -95)
                                            writestring += currentrow.LogValue.ToString("F1", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        if (currentrow.Unscaled2 > -95)
                                            writestring += currentrow.Unscaled2.ToString("F1", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        if (loggingobject.LogWhenAveraging)
                                        {
                                            writestring += "\t";
                                            if (currentrow.BatchAverage > -95)
                                                writestring += currentrow.BatchAverage.ToString("F1", Classes.ClassGlobal.Culture);
                                        }
                                        if (loggingobject.LogElectronicsTemperature)
                                            writestring += "\t" + currentrow.ElecTemp.ToString("F1", Classes.ClassGlobal.Culture);
                                        if (loggingobject.LogResonatorTemperature)
                                            writestring += "\t" + currentrow.ResTemp.ToString("F1", Classes.ClassGlobal.Culture);
                                        if (loggingobject.LogMaterialTemperature)
                                            writestring += "\t" + currentrow.MatTemp.ToString("F1", Classes.ClassGlobal.Culture);
                                        break;
                                    }
                                // Short analysis writes frequency, amplitude and both
                                // temperatures, with no missing-value check.
                                case Classes.ClassLogging._logtype.ShortMeasurementAnalysis:
                                    {
                                        writestring += currentrow.Time.ToString("HH:mm:ss", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        delta = currentrow.Time.Subtract(LogStartTime);
                                        writestring += (delta.TotalSeconds + delta.Milliseconds / 1000).ToString("F2", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        writestring += currentrow.Frequency.ToString("F1", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        writestring += currentrow.Amplitude.ToString("F1", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        writestring += currentrow.ElecTemp.ToString("F1", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        writestring += currentrow.ResTemp.ToString("F1", Classes.ClassGlobal.Culture);
                                        break;
                                    }
                                // Full analysis writes frequency, amplitude and the five mode
                                // values, with no missing-value check.
                                case Classes.ClassLogging._logtype.FullMeasurementAnalysis:
                                    {
                                        writestring += currentrow.Time.ToString("HH:mm:ss", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        delta = currentrow.Time.Subtract(LogStartTime);
                                        writestring += (delta.TotalSeconds + delta.Milliseconds / 1000).ToString("F2", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        writestring += currentrow.Frequency.ToString("F1", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        writestring += currentrow.Amplitude.ToString("F1", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        writestring += currentrow.ModeF.ToString("F1", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        writestring += currentrow.ModeA.ToString("F1", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        writestring += currentrow.ModeV.ToString("F1", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        writestring += currentrow.ModeE.ToString("F1", Classes.ClassGlobal.Culture);
                                        writestring += "\t";
                                        writestring += currentrow.ModeI.ToString("F1", Classes.ClassGlobal.Culture);
                                        break;
                                    }
                            }
                            // Two extra tabs separate this feature's block from the next one.
                            writestring += "\t";
                            writestring += "\t";
                        }
                        else
                        {
                            //need to write blank spaces and equivalent number of tabs!
                            switch (loggingobject.LogType)
                            {
                                // Padding writes a tab in place of each cell a written row of the
                                // feature holds, one more for each option the feature has
                                // enabled, so the next feature's values stay in the columns they
                                // have on written rows.
                                case Classes.ClassLogging._logtype.Standard:
                                    writestring += "\t\t";
                                    if (loggingobject.LogWhenAveraging)
                                        writestring += "\t";
                                    if (loggingobject.LogElectronicsTemperature)
                                        writestring += "\t";
                                    if (loggingobject.LogResonatorTemperature)
                                        writestring += "\t";
                                    if (loggingobject.LogMaterialTemperature)
                                        writestring += "\t";
                                    break;
                                case Classes.ClassLogging._logtype.StandardPlusUnscaled2:
                                    writestring += "\t\t\t\t";
                                    if (loggingobject.LogWhenAveraging)
                                        writestring += "\t";
                                    if (loggingobject.LogElectronicsTemperature)
                                        writestring += "\t";
                                    if (loggingobject.LogResonatorTemperature)
                                        writestring += "\t";
                                    if (loggingobject.LogMaterialTemperature)
                                        writestring += "\t";
                                    break;
                                case Classes.ClassLogging._logtype.ShortMeasurementAnalysis:
                                    writestring += "\t\t\t\t\t";
                                    break;
                                case Classes.ClassLogging._logtype.FullMeasurementAnalysis:
                                    {
                                        writestring += "\t\t\t\t\t\t\t\t";
                                        break;
                                    }
                            }
                            writestring += "\t\t";
                        }
                    }
                    // Environment.NewLine is CR LF on Windows, matching the header line ends.
                    writestring += Environment.NewLine;
                    // Text is written out every 20 rows so writestring does not grow over the
                    // whole dump; i = 0 also matches, so the first row is written on its own.
                    if ((i % 20) == 0)
                    {
                        txt = enc.GetBytes(writestring);
                        loggingFile.Write(txt, 0, txt.Length);
                        writestring = "";
                    }
                }
                // Writes the rows after the last multiple of 20.
                if (writestring.Length > 0)
                {
                    txt = enc.GetBytes(writestring);
                    loggingFile.Write(txt, 0, txt.Length);
                    writestring = "";
                }

                // Rows are removed only after all writing succeeded; on a partial dump the same
                // count leaves every buffer, so row i of each buffer still belongs to the same
                // line in the next dump.
                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                {
                    if (PartialDump)
                        loggingobject.LogData.RemoveRange(0, longest);
                    else
                        loggingobject.LogData.Clear();

                    System.Threading.Thread.Sleep(20); //To give some time to Gui to be responsive
                }
                loggingFile.Close();
            }
            catch (Exception ex)
            {
                if (loggingFile != null) try { loggingFile.Close(); } catch { }
                // Write errors are shown, and when they occur before the removal loop the buffers
                // keep their rows.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Quentin");
            }
        }

        /// <summary>
        /// Rejects an empty file name and any name containing a character Windows forbids in file
        /// names: colon, slash, backslash, asterisk, question mark, double quote, angle brackets or
        /// vertical bar.
        /// </summary>
        private Boolean FileNameValid(String FileName)
        {
            if (loggingfilename == "" 
                || loggingfilename.Contains(":") 
                || loggingfilename.Contains("/") 
                || loggingfilename.Contains("\\") 
                || loggingfilename.Contains(":") 
                || loggingfilename.Contains("*") 
                || loggingfilename.Contains("?") 
                || loggingfilename.Contains("\"") 
                || loggingfilename.Contains("<") 
                || loggingfilename.Contains(">") 
                || loggingfilename.Contains("|") 
                )
                return false;
            else
                return true;
        }

// ===================================  EVENT HANDLERS =================================


        private void sbLogInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When the interval changes, warns if the list is already longer than the new budget
            // allows (the list is kept, only New is disabled), pushes the matching LogInterval
            // into every feature, and re-evaluates New and Start. Example: 8 features with a
            // budget of 7 show the warning and leave New off.
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            if (pnlLogFeatures.Controls.Count > AvailableMessages())
            {
                Classes.ClassGlobal.CustomMessageBox.Show(this, rm.GetString("TooMuchDataText", Classes.ClassGlobal.Culture));
            }

            foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
            {
                // Index order matches the items added in SetupControls, 0 for 40 ms through 7 for
                // 30 s.
                switch (sbLogInterval.SelectedIndex)
                {
                    case 0:
                        loggingobject.LogInterval = Classes.ClassLogging._loginterval.ms40;
                        break;
                    case 1:
                        loggingobject.LogInterval = Classes.ClassLogging._loginterval.ms200;
                        break;
                    case 2:
                        loggingobject.LogInterval = Classes.ClassLogging._loginterval.ms400;
                        break;
                    case 3:
                        loggingobject.LogInterval = Classes.ClassLogging._loginterval.s1;
                        break;
                    case 4:
                        loggingobject.LogInterval = Classes.ClassLogging._loginterval.s2;
                        break;
                    case 5:
                        loggingobject.LogInterval = Classes.ClassLogging._loginterval.s5;
                        break;
                    case 6:
                        loggingobject.LogInterval = Classes.ClassLogging._loginterval.s10;
                        break;
                    case 7:
                        loggingobject.LogInterval = Classes.ClassLogging._loginterval.s30;
                        break;
                    case 8:
                        loggingobject.LogInterval = Classes.ClassLogging._loginterval.s60;
                        break;
                }
            }
            btnNewLogFeature.Enabled = pnlLogFeatures.Controls.Count < AvailableMessages();
            btnStart.Enabled = StartAllowed();
        }

        /// <summary>
        /// The page is hidden, not closed, so the feature list and any running log keep their
        /// state, and the timer keeps counting and dumping while the menu is shown.
        /// </summary>
        private void btnMenu_Click(object sender, EventArgs e)
        {
            this.Hide();
            Classes.ClassGlobal.Menu.Show();
        }

        /// <summary>
        /// Asks for a file name, proposing one built from the current date and time, and repeats
        /// until the name passes FileNameValid or the operator cancels; only a valid name reaches
        /// StartLogging.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            // variables
            System.Resources.ResourceManager rm1 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager rm7 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            // get the filename to save to
            // if bad, continue going round
            loggingfilename = "";

            // loggingfilename is cleared first so the loop always shows the dialog at least once.
            while (FileNameValid(loggingfilename) == false)
            {
                // TimeOfDay.ToString gives hours, minutes and seconds separated by colons, plus
                // any fraction after a dot; slashes from the date and the colons become dashes, so
                // at most the fraction's dot is left.
                DateTime now = DateTime.Now;
                loggingfilename = "Log File " + now.Date.ToString("d", Classes.ClassGlobal.Culture) + " " + now.TimeOfDay.ToString();
                loggingfilename = loggingfilename.Replace("/", "-");
                loggingfilename = loggingfilename.Replace(":", "-");
                // The dialog returns the edited text through the out argument straight into
                // loggingfilename; an invalid entry shows a message and the loop proposes a fresh
                // default.
                if (Classes.ClassGlobal.CustomMessageBox.Show(this, rm1.GetString("LblEnterFileNameText", Classes.ClassGlobal.Culture), loggingfilename, out loggingfilename, false) == DialogResult.OK)
                {
                    if (!FileNameValid(loggingfilename))
                    {
                        Classes.ClassGlobal.CustomMessageBox.Show(null, rm7.GetString("FilenameCantBeBlankText", Classes.ClassGlobal.Culture));
                    }
                }
                else
                {
                    //clicked cancel
                    tbTitle.Enabled = true;
                    // Cancel returns without touching the run state.
                    btnMenu.Enabled = true;
                    return;
                }
            }
            
            // Clears the message and repaints it before the blocking start.
            lblMessage.Text = "";
            lblMessage.Refresh();

            StartLogging();
        }

        /// <summary>
        /// Stopping runs synchronously on the UI thread, including the final dump.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            StopLogging();
        }

        /// <summary>
        /// Runs once a second during a run. While the page is visible it shows the start time with
        /// the elapsed time, or a red warning when the log file has disappeared or any feature
        /// reports its sensor gone. Whether visible or not, it counts NextDataDump down and, once
        /// it drops below zero, appends the complete rows with a partial DumpLogData.
        /// </summary>
        private void tmrLogProgress_Tick(object sender, EventArgs e)
        {
            //localised strings
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            //Time difference
            TimeSpan duration;
            bool SensorGone = false;

            if (this.Visible)
            {
                duration = DateTime.Now.Subtract(LogStartTime);

                foreach (Classes.ClassLogging loggingobject in loggingobjectlist)
                    if (loggingobject.SensorGone == true)
                        SensorGone = true;

                // A missing file takes priority over a lost sensor in the message.
                if (!System.IO.File.Exists(loggingfilepath))
                {
                    lblMessage.Text = "\n\r" + rm.GetString("LoggingStartedText", Classes.ClassGlobal.Culture) + " : " + LogStartTime.ToString("g", Classes.ClassGlobal.Culture) + "\n\r" + rm.GetString("LblNoDriveDescText", Classes.ClassGlobal.Culture);
                    lblMessage.ForeColor = System.Drawing.Color.Red;
                }
                else if (!SensorGone)
                {
                    // TimeSpan.ToString gives the elapsed time as hours, minutes and seconds with
                    // a fractional part, and a day count in front once a day has passed.
                    lblMessage.Text = "\n\r" + rm.GetString("LoggingStartedText", Classes.ClassGlobal.Culture) + " : " + LogStartTime.ToString("g", Classes.ClassGlobal.Culture) + "\n\r" + rm.GetString("LoggingDurationText", Classes.ClassGlobal.Culture) + " : " + duration.ToString();
                    lblMessage.ForeColor = System.Drawing.Color.DarkGreen;
                }
                else
                {
                    lblMessage.Text = "\n\r" + rm.GetString("LoggingStartedText", Classes.ClassGlobal.Culture) + " : " + LogStartTime.ToString("g", Classes.ClassGlobal.Culture) + "\n\r" + rm.GetString("SensorGoneText", Classes.ClassGlobal.Culture);
                    lblMessage.ForeColor = System.Drawing.Color.Red;
                }
            }
            NextDataDump--;
            // During the dump the timer and Stop are disabled: the timer so no tick starts another
            // dump, and Stop because DumpLogData calls DoEvents, which could otherwise run
            // StopLogging in the middle of it.
            if (NextDataDump < 0)
            {
                //time to dump out some data
                tmrLogProgress.Enabled = false;
                btnStop.Enabled = false;

                lblMessage.Text = "\n\r" + rm.GetString("LoggingStartedText", Classes.ClassGlobal.Culture) + " : " + LogStartTime.ToString("g", Classes.ClassGlobal.Culture) + "\n\r" + rm.GetString("ProcessingDataText", Classes.ClassGlobal.Culture);
                lblMessage.ForeColor = System.Drawing.Color.DarkGreen;
                lblMessage.Refresh();

                DumpLogData(true);

                // The countdown restarts only after the dump, so time spent dumping is not
                // counted.
                NextDataDump = 45;
                tmrLogProgress.Enabled = true;
                btnStop.Enabled = true;
            }
        }

        /// <summary>
        /// Whenever a feature button's text changes, Start is re-evaluated with StartAllowed.
        /// </summary>
        private void LogFeatureButton_TextChanged(object sender, System.EventArgs e)
        {
            btnStart.Enabled = StartAllowed();
        }

        /// <summary>
        /// Finds the clicked button's index, makes it the only highlighted one, updates Up and
        /// Down, and opens the Logging2 editor on the feature at the same index in
        /// loggingobjectlist, passing the button as well. This page is disabled while the editor is
        /// shown; enabling it again happens outside this method.
        /// </summary>
        private void LogFeatureButton_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < pnlLogFeatures.Controls.Count; i++)
            {
                if (pnlLogFeatures.Controls[i].Equals(sender))
                {
                    try
                    {
                        foreach (System.Windows.Forms.Control box in pnlLogFeatures.Controls)
                        {
                            ((CustomControls.FancyButton)box).MainColour = System.Drawing.Color.White;
                            ((CustomControls.FancyButton)box).PressedColour = System.Drawing.Color.White;
                            box.ForeColor = Classes.ClassGlobal.ControlFontColour;
                        }
                        ((CustomControls.FancyButton)pnlLogFeatures.Controls[i]).MainColour = Classes.ClassGlobal.HighlightColour;
                        ((CustomControls.FancyButton)pnlLogFeatures.Controls[i]).PressedColour = Classes.ClassGlobal.HighlightColour;
                        pnlLogFeatures.Controls[i].ForeColor = System.Drawing.Color.White;
                        pnlLogFeatures.Refresh();

                        btnDown.Enabled = (i < pnlLogFeatures.Controls.Count - 1);
                        btnUp.Enabled = (i > 0);

                        Classes.ClassGlobal.Logging2.Show(loggingobjectlist[i], (CustomControls.FancyButton)sender);

                        this.Enabled = false;

                        // Ends the search once the clicked button is handled.
                        i = pnlLogFeatures.Controls.Count;
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Moves the highlight first, then brings it into view; ScrollToHighlight looks for the
        /// highlight's new position, so the order matters.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            ScrollDown();
            ScrollToHighlight();
        }

        /// <summary>
        /// Same order as btnDown_Click: move the highlight, then scroll it into view.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            ScrollUp();
            ScrollToHighlight();
        }

        /// <summary>
        /// Adds a feature: clears every highlight, adds a new highlighted button below the last
        /// one, creates a ClassLogging bound to the first sensor in SensorList with the selected
        /// interval (1 s when none is chosen), then opens its editor. The entry is appended to both
        /// the panel and the list so their indexes stay matched.
        /// </summary>
        private void btnNewLogFeature_Click(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.Control fancy in pnlLogFeatures.Controls)
            {
                if (fancy.GetType() == typeof(CustomControls.FancyButton))
                {
                    ((CustomControls.FancyButton)fancy).PressedColour = System.Drawing.Color.White;
                    ((CustomControls.FancyButton)fancy).MainColour = System.Drawing.Color.White;
                    ((CustomControls.FancyButton)fancy).ForeColor = Classes.ClassGlobal.ControlFontColour;
                }
            }

            CustomControls.FancyButton Featurebutton = new CustomControls.FancyButton();
            Featurebutton.BackColor = pnlLogFeatures.BackColor;
            Featurebutton.BaseColor = pnlLogFeatures.BackColor;
            Featurebutton.MainColour = Classes.ClassGlobal.HighlightColour;
            Featurebutton.PressedColour = Classes.ClassGlobal.HighlightColour;
            Featurebutton.ForeColor = System.Drawing.Color.White;
            Featurebutton.CornerSize = new System.Drawing.Size(0, 0);
            Featurebutton.Font = new System.Drawing.Font(Classes.ClassGlobal.ControlFontName, (float)Classes.ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            Featurebutton.Height = 30;
            Featurebutton.Width = pnlLogFeatures.Width - 2;
            Featurebutton.Left = 1;
            // A new button goes 1 px below the last button's current Top, so it follows any
            // scrolling already applied; the first goes at 1. Example: last Top 61 gives 61 + 30 +
            // 1 = 92.
            if (pnlLogFeatures.Controls.Count > 0)
                Featurebutton.Top = pnlLogFeatures.Controls[pnlLogFeatures.Controls.Count - 1].Top + Featurebutton.Height + 1;
            else
                Featurebutton.Top = 1;
            Featurebutton.Click += new EventHandler(LogFeatureButton_Click);
            Featurebutton.TextChanged += new EventHandler(LogFeatureButton_TextChanged);
            pnlLogFeatures.Controls.Add(Featurebutton);

            // SensorList[0] is the sensor every new feature starts with.
            Classes.ClassLogging newloggingobject = new Classes.ClassLogging(Classes.ClassGlobal.SensorList[0]);
            switch (sbLogInterval.SelectedIndex)
            {
                case 0:
                    newloggingobject.LogInterval = Classes.ClassLogging._loginterval.ms40;
                    break;
                case 1:
                    newloggingobject.LogInterval = Classes.ClassLogging._loginterval.ms200;
                    break;
                case 2:
                    newloggingobject.LogInterval = Classes.ClassLogging._loginterval.ms400;
                    break;
                case 3:
                    newloggingobject.LogInterval = Classes.ClassLogging._loginterval.s1;
                    break;
                case 4:
                    newloggingobject.LogInterval = Classes.ClassLogging._loginterval.s2;
                    break;
                case 5:
                    newloggingobject.LogInterval = Classes.ClassLogging._loginterval.s5;
                    break;
                case 6:
                    newloggingobject.LogInterval = Classes.ClassLogging._loginterval.s10;
                    break;
                case 7:
                    newloggingobject.LogInterval = Classes.ClassLogging._loginterval.s30;
                    break;
                case 8:
                    newloggingobject.LogInterval = Classes.ClassLogging._loginterval.s60;
                    break;
                default:
                    newloggingobject.LogInterval = Classes.ClassLogging._loginterval.s1;
                    break;
            }
            loggingobjectlist.Add(newloggingobject);
            // The new entry is last, so Down is off, and Up is on when there are others above it.
            btnDown.Enabled = false;
            btnUp.Enabled = pnlLogFeatures.Controls.Count > 1;
            ScrollToHighlight();
            btnDelLogFeature.Enabled = true;
            btnNewLogFeature.Enabled = pnlLogFeatures.Controls.Count < AvailableMessages();
            // Start stays off after adding; the TextChanged handler and the interval handler
            // re-check it later.
            btnStart.Enabled = false;

            // Calling the click handler directly reuses its path, which highlights the new button,
            // opens the editor and disables this page.
            LogFeatureButton_Click(Featurebutton, new EventArgs());
        }

        /// <summary>
        /// After a Yes, removes the highlighted feature from panel and list at the same index,
        /// passes the highlight to the button that took its place or, when the last was removed, to
        /// the one above, and moves every later button up by its height plus 1 px. Example:
        /// removing index 1 of three 30 px buttons at Tops 1, 32 and 63 leaves buttons at 1 and 32,
        /// the second highlighted.
        /// </summary>
        private void btnDelLogFeature_Click(object sender, EventArgs e)
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            bool Removing = false;
            if (Classes.ClassGlobal.CustomMessageBox.Show(this, rm.GetString("DeletePointText", Classes.ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                for (int i = 0; i < pnlLogFeatures.Controls.Count; i++)
                {
                    // The highlight marks the entry to delete; only one button carries it at a
                    // time.
                    if (((CustomControls.FancyButton)pnlLogFeatures.Controls[i]).MainColour == Classes.ClassGlobal.HighlightColour)
                    {
                        pnlLogFeatures.Controls[i].Dispose();
                        // Removing from loggingobjectlist at the same index keeps button i and
                        // feature i matched.
                        loggingobjectlist.RemoveAt(i);
                        if (i < pnlLogFeatures.Controls.Count)
                        {
                            ((CustomControls.FancyButton)pnlLogFeatures.Controls[i]).MainColour = Classes.ClassGlobal.HighlightColour;
                            ((CustomControls.FancyButton)pnlLogFeatures.Controls[i]).PressedColour = Classes.ClassGlobal.HighlightColour;
                            pnlLogFeatures.Controls[i].ForeColor = System.Drawing.Color.White;
                        }
                        else if (i > 0)
                        {
                            ((CustomControls.FancyButton)pnlLogFeatures.Controls[i - 1]).MainColour = Classes.ClassGlobal.HighlightColour;
                            ((CustomControls.FancyButton)pnlLogFeatures.Controls[i - 1]).PressedColour = Classes.ClassGlobal.HighlightColour;
                            pnlLogFeatures.Controls[i - 1].ForeColor = System.Drawing.Color.White;
                        }
                        btnUp.Enabled = (i > 0);
                        btnDown.Enabled = (i < pnlLogFeatures.Controls.Count - 1);
                        Removing = true;
                    }
                    // From the removal on, each button now at index i sits one slot lower than it
                    // should, so its Top is reduced by one button height plus the 1 px gap.
                    if (Removing)
                    {
                        if (i < pnlLogFeatures.Controls.Count)
                            pnlLogFeatures.Controls[i].Top -= (pnlLogFeatures.Controls[i].Height + 1);
                    }

                    // These run on every pass of the loop; the states from the last pass are the
                    // ones that remain.
                    ScrollToHighlight();
                    btnDelLogFeature.Enabled = (pnlLogFeatures.Controls.Count > 0);
                    btnNewLogFeature.Enabled = pnlLogFeatures.Controls.Count < AvailableMessages();
                    btnStart.Enabled = StartAllowed();
                }
            }
        }

    }
}
