/*
 * Lets an operator collect an averaged sensor reading and add it to a calibration as a new point.
 * The caller sets RememberSensorInputUse, AverageFilteredMode and CanAddNewPoint, calls
 * SetupControls, then calls Show with the calibration to edit. In manual mode the Start button
 * toggles averaging and sends start and stop actions to the sensor selected in
 * ClassGlobal.SensorList. In automatic mode a polling timer watches the sensor's averaging status
 * and presses the button on its behalf. While averaging, a timer refreshes the live and averaged
 * values on worker threads; stopping reads the final average, may store it in the calibration's
 * points, and Exit restores the sensor's original Input Use before handing control back to
 * ClassGlobal.EditCalibration2.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using SensorClass;
using HydroView_IV.Classes;
using CustomControls;

namespace HydroView_IV 
{
	/// <summary>
	/// Borderless popup; one instance holds the working calibration and the point being averaged
	/// from Show until Exit, and is hidden rather than closed so it can be shown again.
	/// </summary>
	public class RemoteAverageForm : Form
	{
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Calibration passed to Show; its CalMode picks which unscaled channel is shown, and an
        /// accepted average is added to its Points list.
        /// </summary>
        private HydroView_IV.Classes.ClassCalibrations._cal workingcal;
        private FancyButton btnStart;
        private FancyButton btnOK;
        private Label lblRawUnscaled;
        private TextBox tbRawUnscaled;
        private TextBox tbAverageUnscaled;
        private Label lblAverageUnscaled;
        /// <summary>
        /// Fires every 1.5 s while averaging to refresh the readings.
        /// </summary>
        private System.Windows.Forms.Timer tmrAverage;
        private Label lblMessage;
        /// <summary>
        /// Fires every 600 ms while averaging to blink the message label.
        /// </summary>
        private System.Windows.Forms.Timer tmrFlashLabel;
        /// <summary>
        /// Fires every 3 s in automatic mode to keep tmrAverage in step with the sensor's own
        /// averaging status.
        /// </summary>
        private System.Windows.Forms.Timer tmrCheckStart;
        /// <summary>
        /// Input Use value the sensor had when the form was opened; btnOK_Click writes it back if
        /// the mode selector changed it.
        /// </summary>
        private int remembersensorinputuse;
        private Label lblRawMode;
        private Label lblAvMode;
        /// <summary>
        /// Point filled by UpdateForm; StartAveraging replaces it with a fresh instance, so a point
        /// already added to workingcal.Points is not overwritten by the next average.
        /// </summary>
        private HydroView_IV.Classes.ClassCalibrations._calpoint WorkingPoint = new HydroView_IV.Classes.ClassCalibrations._calpoint();
        /// <summary>
        /// True for manual averaging (selector index 1, sensor Input Use 0), where the Start button
        /// drives averaging; false for automatic, where tmrCheckStart follows the sensor.
        /// </summary>
        private bool usingremoteaveraging = true;
        /// <summary>
        /// When true, UpdateForm shows filtered rather than raw live readings.
        /// </summary>
        private bool averagefilteredmode = false;
        /// <summary>
        /// Set by the caller; when false, StopAveraging offers to leave instead of adding a point.
        /// </summary>
        private bool canaddnewpoint = false;
        private Label lblAveraging;
        private SelectionBox sbAutoAveraging;
        /// <summary>
        /// Guards writes to WorkingPoint; worker threads only write while acceptworkerupdates is
        /// true, which is cleared as soon as the operator stops averaging.
        /// </summary>
        private readonly object workingpointlock = new object();
        private bool acceptworkerupdates = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls; both text boxes pass focus straight to Exit through losefocus, and
        /// the timer intervals set here drive refresh, blinking and automatic-mode polling.
        /// </summary>
        private void InitializeComponent()
        {
            btnStart = new FancyButton();
            btnOK = new FancyButton();
            lblRawUnscaled = new Label();
            tbRawUnscaled = new TextBox();
            tbAverageUnscaled = new TextBox();
            lblAverageUnscaled = new Label();
            tmrAverage = new System.Windows.Forms.Timer();
            lblMessage = new Label();
            tmrFlashLabel = new System.Windows.Forms.Timer();
            tmrCheckStart = new System.Windows.Forms.Timer();
            lblRawMode = new Label();
            lblAvMode = new Label();
            lblAveraging = new Label();
            sbAutoAveraging = new SelectionBox();
            SuspendLayout();

            btnStart.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnStart.BackColor = Color.PaleGoldenrod;
            btnStart.BaseColor = Color.PaleGoldenrod;
            btnStart.BorderColor = Color.Black;
            btnStart.CornerSize = new Size(30, 30);
            btnStart.HoldDownRepeatAction = false;
            btnStart.Location = new Point(8, 165);
            btnStart.MainColour = Color.LightSkyBlue;
            btnStart.Name = "btnStart";
            btnStart.PressedColour = Color.LightSlateGray;
            btnStart.RepeatActionSpeed = 0;
            btnStart.Size = new Size(146, 83);
            btnStart.TabIndex = 59;
            btnStart.Click += new EventHandler(btnStart_Click);

            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.BackColor = Color.PaleGoldenrod;
            btnOK.BaseColor = Color.PaleGoldenrod;
            btnOK.BorderColor = Color.Black;
            btnOK.CornerSize = new Size(30, 30);
            btnOK.HoldDownRepeatAction = false;
            btnOK.Location = new Point(165, 165);
            btnOK.MainColour = Color.LightSkyBlue;
            btnOK.Name = "btnOK";
            btnOK.PressedColour = Color.LightSlateGray;
            btnOK.RepeatActionSpeed = 0;
            btnOK.Size = new Size(146, 83);
            btnOK.TabIndex = 56;
            btnOK.Click += new EventHandler(btnOK_Click);

            lblRawUnscaled.Font = new Font("Arial", 14F, FontStyle.Regular);
            lblRawUnscaled.Location = new Point(8, 13);
            lblRawUnscaled.Name = "lblRawUnscaled";
            lblRawUnscaled.Size = new Size(177, 24);
            lblRawUnscaled.Text = "lblRawUnscaled";

            tbRawUnscaled.Font = new Font("Arial", 14F, FontStyle.Regular);
            tbRawUnscaled.Location = new Point(237, 9);
            tbRawUnscaled.Name = "tbRawUnscaled";
            tbRawUnscaled.Size = new Size(74, 28);
            tbRawUnscaled.TabIndex = 61;
            tbRawUnscaled.GotFocus += new EventHandler(losefocus);

            tbAverageUnscaled.Font = new Font("Arial", 14F, FontStyle.Regular);
            tbAverageUnscaled.Location = new Point(237, 43);
            tbAverageUnscaled.Name = "tbAverageUnscaled";
            tbAverageUnscaled.Size = new Size(74, 28);
            tbAverageUnscaled.TabIndex = 63;
            tbAverageUnscaled.GotFocus += new EventHandler(losefocus);

            lblAverageUnscaled.Font = new Font("Arial", 14F, FontStyle.Regular);
            lblAverageUnscaled.Location = new Point(8, 47);
            lblAverageUnscaled.Name = "lblAverageUnscaled";
            lblAverageUnscaled.Size = new Size(177, 24);
            lblAverageUnscaled.Text = "lblAverageUnscaled";

            tmrAverage.Interval = 1500;
            tmrAverage.Tick += new EventHandler(tmrAverage_Tick);

            lblMessage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblMessage.Font = new Font("Arial", 14F, FontStyle.Regular);
            lblMessage.ForeColor = Color.Red;
            lblMessage.Location = new Point(8, 116);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(303, 35);
            lblMessage.Text = "lblMessage";
            lblMessage.TextAlign = ContentAlignment.TopCenter;

            tmrFlashLabel.Interval = 600;
            tmrFlashLabel.Tick += new EventHandler(tmrFlashLabel_Tick);

            tmrCheckStart.Interval = 3000;
            tmrCheckStart.Tick += new EventHandler(tmrCheckStart_Tick);

            lblRawMode.Font = new Font("Arial", 14F, FontStyle.Regular);
            lblRawMode.Location = new Point(191, 13);
            lblRawMode.Name = "lblRawMode";
            lblRawMode.Size = new Size(40, 24);
            lblRawMode.Text = "lblRawMode";

            lblAvMode.Font = new Font("Arial", 14F, FontStyle.Regular);
            lblAvMode.Location = new Point(191, 47);
            lblAvMode.Name = "lblAvMode";
            lblAvMode.Size = new Size(40, 24);
            lblAvMode.Text = "lblAvMode";

            lblAveraging.Font = new Font("Arial", 14F, FontStyle.Regular);
            lblAveraging.Location = new Point(8, 81);
            lblAveraging.Name = "lblAveraging";
            lblAveraging.Size = new Size(177, 24);
            lblAveraging.Text = "lblAveraging";

            sbAutoAveraging.Location = new Point(191, 81);
            sbAutoAveraging.Name = "sbAutoAveraging";
            sbAutoAveraging.Size = new Size(120, 30);
            sbAutoAveraging.TabIndex = 130;
            sbAutoAveraging.SelectedIndexChanged += new EventHandler(sbAutoAveraging_SelectedIndexChanged);

            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new Size(320, 260);
            ControlBox = false;
            Controls.Add(sbAutoAveraging);
            Controls.Add(lblAveraging);
            Controls.Add(lblAvMode);
            Controls.Add(lblRawMode);
            Controls.Add(lblMessage);
            Controls.Add(tbAverageUnscaled);
            Controls.Add(lblAverageUnscaled);
            Controls.Add(tbRawUnscaled);
            Controls.Add(lblRawUnscaled);
            Controls.Add(btnStart);
            Controls.Add(btnOK);
            Font = new Font("Arial", 14F, FontStyle.Regular);
            FormBorderStyle = FormBorderStyle.None;
            Location = new Point(77, 10);
            Name = "RemoteAverageForm";
            Text = "RemoteAverageForm";
            Paint += new PaintEventHandler(RemoteAverageForm_Paint);
            ResumeLayout(false);
        }

        public RemoteAverageForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Entry point for each use. It labels both readings with a letter for the calibration's
        /// CalMode (0 to 4; any other value leaves them blank) and blanks them again for a
        /// SensorPad Logger sensor. It then sets the selector and timers for the current mode,
        /// re-enables the controls btnOK_Click disabled and shows the form.
        /// </summary>
        public void Show(HydroView_IV.Classes.ClassCalibrations._cal CalibrationToEdit)
        {
            workingcal = CalibrationToEdit;
            switch (workingcal.CalMode)
            {
                case 0:
                    lblRawMode.Text = "F";
                    lblAvMode.Text = "F";
                    break;

                case 1:
                    lblRawMode.Text = "A";
                    lblAvMode.Text = "A";
                    break;

                case 2:
                    lblRawMode.Text = "V";
                    lblAvMode.Text = "V";
                    break;

                case 3:
                    lblRawMode.Text = "E";
                    lblAvMode.Text = "E";
                    break;

                case 4:
                    lblRawMode.Text = "I";
                    lblAvMode.Text = "I";
                    break;

                default:
                    lblRawMode.Text = "";
                    lblAvMode.Text = "";
                    break;
            }

            // The index check keeps SensorList from being read when no sensor is selected.
            if ((ClassGlobal.ConfigSensor > -1) &&
                        (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs == Sensor.SensorConfig.SensorPadLogger)) // SensorPad Logger
            {
                lblRawMode.Text = "";
                lblAvMode.Text = "";
            }

            // These indexes refer to the entries SetupControls adds: 0 is Automatic, 1 is Manual.
            if (usingremoteaveraging)
            {
                sbAutoAveraging.SelectedIndex = 1;
            }
            else
            {
                sbAutoAveraging.SelectedIndex = 0;
            }
            // Only manual mode lets the operator press Start; automatic mode polls the sensor
            // instead.
            btnStart.Enabled = usingremoteaveraging;
            tmrCheckStart.Enabled = !usingremoteaveraging;
            btnOK.Enabled = true;
            sbAutoAveraging.Enabled = true;
            lblAverageUnscaled.Enabled = true;
            lblAveraging.Enabled = true;
            lblAvMode.Enabled = true;
            lblRawMode.Enabled = true;
            lblRawUnscaled.Enabled = true;
            Show();
        }

		/// <summary>
		/// Exit: stops both timers and, if a sensor is selected, disables the controls and writes
		/// back the remembered Input Use when the sensor's current setting differs, undoing any
		/// mode change made here. It then rebuilds the calibration editor's point list, highlights
		/// its first line and re-enables the editor before hiding. StopAveraging also calls it when
		/// the operator declines to continue.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
            lblMessage.Text = "";
            tmrAverage.Enabled = false;
            tmrCheckStart.Enabled = false;

            if (ClassGlobal.ConfigSensor > -1)
            {
                Sensor s = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                btnOK.Enabled = false;
                btnStart.Enabled = false;
                sbAutoAveraging.Enabled = false;
                lblAverageUnscaled.Enabled = false;
                lblAveraging.Enabled = false;
                lblAvMode.Enabled = false;
                lblRawMode.Enabled = false;
                lblRawUnscaled.Enabled = false;

                if (remembersensorinputuse != s.ConfigInputUse)
                {
                    SensorComms.WriteSensorParameter(s, "Input Use", Sensor.Parameter.InputUse, remembersensorinputuse.ToString(), this);
                }
            }

            HydroView_IV.Classes.ClassGlobal.EditCalibration2.SetupPointsList();
            HydroView_IV.Classes.ClassGlobal.EditCalibration2.SetHighlightLine(0);
            HydroView_IV.Classes.ClassGlobal.EditCalibration2.ScrollToHighlightLine();
            HydroView_IV.Classes.ClassGlobal.EditCalibration2.Enabled = true;
            Hide();
        }

		/// <summary>
		/// Toggles averaging, using tmrAverage.Enabled as the in-progress flag. Both buttons are
		/// disabled first so they are inactive during the blocking waits in StartAveraging and
		/// StopAveraging. Exit is only re-enabled after a stop, so the operator cannot leave
		/// mid-average. tmrCheckStart calls this with a null sender to act as a press in automatic
		/// mode.
		/// </summary>
		private void btnStart_Click(object sender, EventArgs e)
		{
            System.Resources.ResourceManager resourcemanager1 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmMain.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            btnOK.Enabled = false;
            btnStart.Enabled = false;
            

            // Timers are stopped before StopAveraging so no further refresh threads are started
            // while the final average is read.
            if (tmrAverage.Enabled)
            {
                tmrAverage.Enabled = false;
                tmrFlashLabel.Enabled = false;
                lock (workingpointlock)
                {
                    acceptworkerupdates = false;
                }
                btnStart.Text = resourcemanager1.GetString("BtnMain1TextA", ClassGlobal.Culture);
                btnStart.MainColour = Color.Green;
                btnStart.PressedColour = Color.LimeGreen;
                btnStart.Focus();
                StopAveraging();
                btnOK.Enabled = true;
            }
            else
            {
                // StartAveraging runs before the timers start, so the first refresh comes 1.5 s
                // after the sensor was told to start.
                StartAveraging();
                lock (workingpointlock)
                {
                    acceptworkerupdates = true;
                }
                btnStart.Text = resourcemanager1.GetString("BtnMain3TextB", ClassGlobal.Culture);
                btnStart.MainColour = Color.DarkRed;
                btnStart.PressedColour = Color.Crimson;
                tmrAverage.Enabled = true;
                tmrFlashLabel.Enabled = true;
            }
            // In automatic mode the button ends up disabled whichever branch ran, because
            // tmrCheckStart drives it.
            btnStart.Enabled = usingremoteaveraging;
		}

        /// <summary>
        /// True while an UpdateForm thread runs; set on the UI thread, cleared when it ends.
        /// </summary>
        private volatile bool updating;

        /// <summary>
        /// Runs UpdateForm on a new thread each tick, unless the last one is still running,
        /// because UpdateForm sleeps while waiting for sensor replies; UpdateForm sends its text
        /// box changes back to the form through Invoke.
        /// </summary>
        private void tmrAverage_Tick(object sender, EventArgs e)
        {
            Thread UpdateFormThread;

            if (updating) return;
            updating = true;
            UpdateFormThread = new Thread(delegate() { try { UpdateForm(); } finally { updating = false; } });
            UpdateFormThread.Start();
        }

        /// <summary>
        /// The text boxes are display-only: as soon as one gets focus, focus moves to Exit, so they
        /// cannot be typed into.
        /// </summary>
        private void losefocus(object sender, EventArgs e)
        {
            btnOK.Focus();
        }

        /// <summary>
        /// Blinks the averaging message; StopAveraging makes it visible again when averaging ends.
        /// </summary>
        private void tmrFlashLabel_Tick(object sender, EventArgs e)
        {
            lblMessage.Visible = !lblMessage.Visible;
        }

        /// <summary>
        /// Automatic mode only. If averaging is running here but the sensor reports it is not, the
        /// simulated press stops it. If it is idle here but the sensor reports averaging, the press
        /// starts it. Nothing happens while the form is hidden.
        /// </summary>
        private void tmrCheckStart_Tick(object sender, EventArgs e)
        {
            if (Visible)
            {
                if (tmrAverage.Enabled)
                {
                    if (CheckSensorAveraging() == false)
                    {
                        btnStart_Click(null, new EventArgs());
                    }
                }
                else
                {
                    if (CheckSensorAveraging())
                    {
                        btnStart_Click(null, new EventArgs());
                    }
                }
            }
        }

        private void RemoteAverageForm_Paint(object sender, PaintEventArgs e)
        {
            // The form has no border style, so the shared bevel is drawn here.
            ClassGlobal.DrawFormBevel(sender, e);
        }

        private void sbAutoAveraging_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 selects automatic and 1 manual; ChangeRemoteAverageMode pushes the matching
            // Input Use to the sensor.
            ChangeRemoteAverageMode(sbAutoAveraging.SelectedIndex);
        }

        /// <summary>
        /// Write-only; set before Show with the sensor's current Input Use. A value of 1 opens the
        /// form in automatic mode; any other value opens it in manual mode.
        /// </summary>
        public int RememberSensorInputUse
        {
            set
            {
                remembersensorinputuse = value;
                usingremoteaveraging = value != 1;
            }
        }

        /// <summary>
        /// Write-only; picks filtered or raw live values in UpdateForm and relabels the live
        /// reading. SetupControls resets that label to the raw text, so set this after
        /// SetupControls.
        /// </summary>
        public bool AverageFilteredMode
        {
            set
            {
                System.Resources.ResourceManager resourcemanager1 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
                averagefilteredmode = value;
                if (averagefilteredmode)
                {
                    lblRawUnscaled.Text = resourcemanager1.GetString("CBOPVarEText", ClassGlobal.Culture);
                }
                else
                {
                    lblRawUnscaled.Text = resourcemanager1.GetString("CBOPVarDText", ClassGlobal.Culture);
                }
            }
        }

        /// <summary>
        /// Write-only; decides whether StopAveraging offers to add the average as a point or offers
        /// to exit.
        /// </summary>
        public bool CanAddNewPoint
        {
            set
            {
                canaddnewpoint = value;
            }
        }

        /// <summary>
        /// Applies the shared colours, fonts and localised texts, and refills the mode selector
        /// with Automatic at index 0 and Manual at index 1, the order Show and
        /// ChangeRemoteAverageMode rely on. It also resets Start to its idle text and colours and
        /// clears the mode letters, which Show fills in again.
        /// </summary>
        public void SetupControls()
        {
            System.Resources.ResourceManager resourcemanager1 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmMain.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager resourcemanager2 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager resourcemanager3 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());


            BackColor = ClassGlobal.PopupColour;
            // When ClassGlobal.RunningCE is set, the mouse cursor is hidden.
            if (ClassGlobal.RunningCE)
            {
                Cursor.Hide();
            }

            btnOK.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnOK.Text = resourcemanager2.GetString("BtnExitText", ClassGlobal.Culture);
            btnOK.MainColour = ClassGlobal.ButtonColour;
            btnOK.PressedColour = ClassGlobal.ButtonPressedColour;
            btnOK.BackColor = BackColor;
            btnOK.BaseColor = BackColor;
            btnOK.ForeColor = ClassGlobal.ButtonFontColour;

            btnStart.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnStart.Text = resourcemanager1.GetString("BtnMain1TextA", ClassGlobal.Culture);
            btnStart.MainColour = Color.Green;
            btnStart.PressedColour = Color.LimeGreen;
            btnStart.BackColor = BackColor;
            btnStart.BaseColor = BackColor;
            btnStart.ForeColor = ClassGlobal.ButtonFontColour;

            lblRawUnscaled.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblRawUnscaled.Text = resourcemanager3.GetString("CBOPVarDText", ClassGlobal.Culture);
            lblRawUnscaled.ForeColor = ClassGlobal.ControlFontColour;
            lblRawUnscaled.Enabled = true;

            lblRawMode.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblRawMode.Text = "";
            lblRawMode.ForeColor = ClassGlobal.ControlFontColour;
            lblRawMode.Enabled = true;

            lblAverageUnscaled.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblAverageUnscaled.Text = resourcemanager3.GetString("CBOPVarFText", ClassGlobal.Culture);
            lblAverageUnscaled.ForeColor = ClassGlobal.ControlFontColour;
            lblAverageUnscaled.Enabled = true;

            lblAvMode.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblAvMode.Text = "";
            lblAvMode.ForeColor = ClassGlobal.ControlFontColour;
            lblAvMode.Enabled = true;

            lblAveraging.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblAveraging.Text = resourcemanager2.GetString("AveragingText", ClassGlobal.Culture);
            lblAveraging.ForeColor = ClassGlobal.ControlFontColour;

            sbAutoAveraging.BackColor = BackColor;
            sbAutoAveraging.BaseColor = BackColor;
            sbAutoAveraging.MainColour = ClassGlobal.ButtonColour;
            sbAutoAveraging.PressedColour = ClassGlobal.ButtonPressedColour;
            sbAutoAveraging.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            sbAutoAveraging.Items.Clear();
            sbAutoAveraging.Items.Add(resourcemanager1.GetString("AutomaticText", ClassGlobal.Culture));
            sbAutoAveraging.Items.Add(resourcemanager1.GetString("ManualText", ClassGlobal.Culture));

            lblMessage.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblMessage.Text = "";
        }

        /// <summary>
        /// Locks the mode selector, shows an enlarged averaging message and starts a new
        /// WorkingPoint. In manual mode it also queues an AverageStart action and blocks the UI
        /// thread until it completes or times out.
        /// </summary>
        private void StartAveraging()
        {
            System.Resources.ResourceManager resourcemanager1 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            int requests_completed;
            int milliseconds_to_go;

            sbAutoAveraging.Enabled = false;
            sbAutoAveraging.Refresh();
            lblAveraging.Enabled = false;
            lblAveraging.Refresh();

            Sensor s = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
            lblMessage.Text = resourcemanager1.GetString("AveragingText", ClassGlobal.Culture);
            lblMessage.Font = new Font(lblMessage.Font.Name, 22, lblMessage.Font.Style);

            WorkingPoint = new HydroView_IV.Classes.ClassCalibrations._calpoint();
            if (usingremoteaveraging)
            {
                // The baseline counts completed plus still-queued requests, so the loop waits for
                // every earlier request and this one. Example: 12 complete and 3 pending gives 15,
                // so the wait ends when RequestsComplete reaches 16, or after 40 sleeps of 100 ms
                // (about 4 s), whichever comes first; a timeout is not reported.
                requests_completed = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                milliseconds_to_go = 40;
                SensorComms.AddRequest(s, HydroLinkProtocol.HydroLink.MessageType.ActionMessage, Sensor.Parameter.AverageStart, "");
                while (SensorComms.RequestsComplete < requests_completed + 1 && milliseconds_to_go > 0)
                {
                    Thread.Sleep(100);
                    milliseconds_to_go--;
                }
            }
        }

        /// <summary>
        /// Resets the message, then tells the sensor to finish averaging (manual) or just waits 700
        /// ms (automatic, where the sensor has already stopped). It reads the final values with
        /// UpdateForm on the UI thread, then either asks whether to add the average as a point or,
        /// when no point may be added, asks whether to continue.
        /// </summary>
        private void StopAveraging()
        {
            System.Resources.ResourceManager resourcemanager1 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            int requests_completed;
            int milliseconds_to_go;

            lblMessage.Text = "";
            lblMessage.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblMessage.Visible = true;
            lblMessage.Refresh();

            if (usingremoteaveraging)
            {
                // Same bounded wait as in StartAveraging, here for the AverageComplete action.
                milliseconds_to_go = 40;
                Sensor s = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                requests_completed = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                SensorComms.AddRequest(s, HydroLinkProtocol.HydroLink.MessageType.ActionMessage, Sensor.Parameter.AverageComplete, "");
                while (SensorComms.RequestsComplete < requests_completed + 1 && milliseconds_to_go > 0)
                {
                    Thread.Sleep(100);
                    milliseconds_to_go--;
                }
            }
            else
            {
                Thread.Sleep(700);
            }

            // Called directly so WorkingPoint holds the final average before it may be stored;
            // Invoke on the UI thread runs the text box update in place.
            UpdateForm();

            if (canaddnewpoint)
            {
                if (ClassGlobal.CustomMessageBox.Show(this, resourcemanager1.GetString("AddNewPointText", ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The timestamp is minutes since a fixed epoch, rounded by Convert.ToUInt32 to
                    // a whole number; the averaged unscaled values are already in WorkingPoint.
                    WorkingPoint.TimeStamp = Convert.ToUInt32(DateTime.Now.Subtract(new DateTime(2000, 1, 1, 0, 0, 0)).TotalMinutes);
                    WorkingPoint.Moisture = -99;
                    workingcal.Points.Add(WorkingPoint);
                }
            }
            else
            {
                // A No answer closes the form through btnOK_Click, which also restores the
                // sensor's Input Use.
                if (ClassGlobal.CustomMessageBox.Show(this, resourcemanager1.GetString("NotEnoughSpaceAveragingText", ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    btnOK_Click(this, new EventArgs());
                }
            }
            // Re-enables the selector that StartAveraging locked.
            sbAutoAveraging.Enabled = true;
            lblAveraging.Enabled = true;
        }

        /// <summary>
        /// Applies a selector change. It locks the form and repaints it so the disabled state shows
        /// during the sensor write, then sets Input Use to 0 for manual or 1 for automatic.
        /// Controls are re-enabled with Start active only in manual mode and tmrCheckStart running
        /// only in automatic; the original Input Use is restored on Exit.
        /// </summary>
        private void ChangeRemoteAverageMode(int SelectedMode)
        {
            btnStart.Enabled = false;
            lblAverageUnscaled.Enabled = false;
            lblAveraging.Enabled = false;
            lblAvMode.Enabled = false;
            lblMessage.Enabled = false;
            lblRawMode.Enabled = false;
            lblRawUnscaled.Enabled = false;
            tbAverageUnscaled.Enabled = false;
            tbRawUnscaled.Enabled = false;
            sbAutoAveraging.Enabled = false;

            Refresh();

            usingremoteaveraging = SelectedMode == 1;
            if (ClassGlobal.ConfigSensor > -1)
            {
                Sensor s = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                if (usingremoteaveraging)
                {
                    SensorComms.WriteSensorParameter(s, "Input Use", Sensor.Parameter.InputUse, "0", this);
                }
                else
                {
                    SensorComms.WriteSensorParameter(s, "Input Use", Sensor.Parameter.InputUse, "1", this);
                }
            }
            btnStart.Enabled = usingremoteaveraging;
            tmrCheckStart.Enabled = !usingremoteaveraging;
            lblAverageUnscaled.Enabled = true;
            lblAveraging.Enabled = true;
            lblAvMode.Enabled = true;
            lblMessage.Enabled = true;
            lblRawMode.Enabled = true;
            lblRawUnscaled.Enabled = true;
            tbAverageUnscaled.Enabled = true;
            tbRawUnscaled.Enabled = true;
            sbAutoAveraging.Enabled = true;
        }

        /// <summary>
        /// Queues an AveragingStatus query but reads s.AveragingStatus straight away without
        /// waiting, so the answer is whatever value the sensor object holds at that moment. Returns
        /// false when no sensor is selected or the status is anything other than 1.
        /// </summary>
        private bool CheckSensorAveraging()
        {
            if (ClassGlobal.ConfigSensor > -1)
            {
                Sensor s = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                SensorComms.AddRequest(s, HydroLinkProtocol.HydroLink.MessageType.QueryMessage, Sensor.Parameter.AveragingStatus, "");
                if (s.AveragingStatus == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Fetches the live and averaged readings for the selected sensor, stores the average in
        /// WorkingPoint and shows both with one decimal through ClassGlobal.ChangeTextBox and
        /// Invoke. This lets it run both on tmrAverage_Tick's worker threads and from
        /// StopAveraging. Which queries it sends depends on the sensor's CustomConfigs.
        /// </summary>
        private void UpdateForm()
        {
            int requests_completed;
            int requests;
            double caldata = 0;
            int milliseconds_to_go = 40;

            Sensor s = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
            // Same baseline rule as StartAveraging: the wait ends when every earlier request plus
            // the ones added here are done, or after 40 sleeps of 100 ms.
            requests_completed = SensorComms.RequestsComplete + SensorComms.RequestsPending;
            requests = 0;
            if (s != null)
            {
                switch (s.CustomConfigs)
                {
                    // These configurations return all five averaged channels in one AverageuSArray
                    // reply: Unscaled[0] to [4] receive them and Unscaled[5] is zeroed. The live
                    // value and the displayed average are both picked by CalMode; for example,
                    // CalMode 2 shows RawUnscaledArray[2] or FilteredUnscaledArray[2] beside
                    // Unscaled[2].
                    case Sensor.SensorConfig.SensorPadLogger:
                    case Sensor.SensorConfig.CustomLevel:
                    case Sensor.SensorConfig.Pelderia_AES:
                    case Sensor.SensorConfig.Pelderia_PF_Discharge:
                    case Sensor.SensorConfig.Pelderia_PF_Dose:
                    case Sensor.SensorConfig.Pelderia_Timer:
                    case Sensor.SensorConfig.SAP:
                    case Sensor.SensorConfig.SP100_2F:
                    case Sensor.SensorConfig.SP100_5P:
                    case Sensor.SensorConfig.SP100_OM:
                    case Sensor.SensorConfig.WaterLevel:
                        SensorComms.AddRequest(s, HydroLinkProtocol.HydroLink.MessageType.QueryMessage, Sensor.Parameter.AverageuSArray, "");
                        requests = 1;
                        while (SensorComms.RequestsComplete < requests_completed + requests && milliseconds_to_go > 0)
                        {
                            Thread.Sleep(100);
                            milliseconds_to_go--;
                        }
                        // Any failure while copying is swallowed: entries already copied are kept,
                        // entries not reached keep their previous values, and caldata stays 0, so
                        // the boxes still update.
                        try
                        {
                            lock (workingpointlock)
                            {
                                if (acceptworkerupdates || !InvokeRequired)
                                {
                                    WorkingPoint.Unscaled[0] = s.AverageUnscaledArray[0];
                                    WorkingPoint.Unscaled[1] = s.AverageUnscaledArray[1];
                                    WorkingPoint.Unscaled[2] = s.AverageUnscaledArray[2];
                                    WorkingPoint.Unscaled[3] = s.AverageUnscaledArray[3];
                                    WorkingPoint.Unscaled[4] = s.AverageUnscaledArray[4];
                                    WorkingPoint.Unscaled[5] = 0;
                                }
                            }

                            if (averagefilteredmode)
                            {
                                caldata = s.FilteredUnscaledArray[workingcal.CalMode];
                            }
                            else
                            {
                                caldata = s.RawUnscaledArray[workingcal.CalMode];
                            }
                        }
                        catch 
                        {
                        }
                        Invoke(ClassGlobal.ChangeTextBox, new object[] { tbRawUnscaled, caldata.ToString("F1", ClassGlobal.Culture) });
                        Invoke(ClassGlobal.ChangeTextBox, new object[] { tbAverageUnscaled, WorkingPoint.Unscaled[workingcal.CalMode].ToString("F1", ClassGlobal.Culture) });
                        break;

                    // Other configurations report single values: one query for the live reading
                    // (filtered or raw) and one for the average, so two completions are awaited.
                    // The average goes in Unscaled[5] with the five channel slots zeroed, and the
                    // display shows Unscaled[5] whatever the CalMode.
                    default:
                        if (averagefilteredmode)
                        {
                            SensorComms.AddRequest(s, HydroLinkProtocol.HydroLink.MessageType.QueryMessage, Sensor.Parameter.FilteredUnscaled, "");
                        }
                        else
                        {
                            SensorComms.AddRequest(s, HydroLinkProtocol.HydroLink.MessageType.QueryMessage, Sensor.Parameter.RawUnscaled, "");
                        }
                        SensorComms.AddRequest(s, HydroLinkProtocol.HydroLink.MessageType.QueryMessage, Sensor.Parameter.AverageUnscaled, "");
                        requests = 2;
                        while (SensorComms.RequestsComplete < requests_completed + requests && milliseconds_to_go > 0)
                        {
                            Thread.Sleep(100);
                            milliseconds_to_go--;
                        }
                        if (averagefilteredmode)
                        {
                            Invoke(ClassGlobal.ChangeTextBox, new object[] { tbRawUnscaled, ClassGlobal.SensorList[ClassGlobal.ConfigSensor].FilteredUnscaled.ToString("F1", ClassGlobal.Culture) });
                        }
                        else
                        {
                            Invoke(ClassGlobal.ChangeTextBox, new object[] { tbRawUnscaled, ClassGlobal.SensorList[ClassGlobal.ConfigSensor].RawUnscaled.ToString("F1", ClassGlobal.Culture) });
                        }
                        lock (workingpointlock)
                        {
                            if (acceptworkerupdates || !InvokeRequired)
                            {
                                WorkingPoint.Unscaled[0] = 0;
                                WorkingPoint.Unscaled[1] = 0;
                                WorkingPoint.Unscaled[2] = 0;
                                WorkingPoint.Unscaled[3] = 0;
                                WorkingPoint.Unscaled[4] = 0;
                                WorkingPoint.Unscaled[5] = ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AverageUnscaled;
                            }
                        }
                        Invoke(ClassGlobal.ChangeTextBox, new object[] { tbAverageUnscaled, WorkingPoint.Unscaled[5].ToString("F1", ClassGlobal.Culture) });

                        break;
                }
            }
        }
    }
}
