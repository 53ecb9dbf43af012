/*
 * Shows and edits one sensor's averaging settings: the hold delay, the moisture and unscaled
 * include limits, and the averaging mode. SetupControls styles the page and fills the selectors.
 * ReadSensorConfig runs off the UI thread: it queues read requests, waits for them, and pushes the
 * results into the controls through Invoke. After that, each keypad edit or selector change starts
 * a thread that writes that one parameter back to the sensor. The shared readingconfig flag stops
 * writes while controls are being filled, and the single shared SensorWriteData field carries each
 * write to its thread.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Resources;
using System.Reflection;

namespace HydroView_IV {
    /// <summary>
    /// Third page of the sensor setup sequence. The value buttons double as displays and as targets
    /// for the shared keypad.
    /// </summary>
    public class Sensor3Form : System.Windows.Forms.Form
    {
        /// <summary>
        /// InitializeComponent wires Click and SelectedIndexChanged. The TextChanged handlers are
        /// attached here instead, so a change to a value button's text becomes a write request.
        /// </summary>
        public Sensor3Form()
        {
            InitializeComponent();
            // Under Mono a form gets its window only when first shown; the read threads Invoke on it before.
            CreateHandle();
            // These four handlers fire on every text change, including changes made by
            // SetupControls and ReadSensorConfig. That is why each handler checks readingconfig.
            btnMoisHi.TextChanged += new EventHandler(btnMoisHi_TextChanged);
            btnMoisLo.TextChanged += new EventHandler(btnMoisLo_TextChanged);
            btnUSHi.TextChanged += new EventHandler(btnUSHi_TextChanged);
            btnUSLo.TextChanged += new EventHandler(btnUSLo_TextChanged);
       }

        #region Event Handlers
        /// <summary>
        /// Hides this page and shows the shared sensor menu form. No settings are saved here,
        /// because each change was already written when it was made.
        /// </summary>
        private void btnMenu_Click(object sender, EventArgs e)
        {
            this.Hide();
            Classes.ClassGlobal.SensorMenu.Show();
        }

        /// <summary>
        /// Opens the shared keypad for the moisture high limit. Only a decimal point is offered,
        /// with no sign key, so the keypad allows non-negative decimal entry only.
        /// </summary>
        private void btnMoisHi_Click(object sender, EventArgs e)
        {
            // Moves focus to the Menu button before the keypad opens, so the value button is not
            // left holding focus.
            btnMenu.Focus();
            // The keypad is a single shared form. Setting Target before Show decides which
            // button's text the entry lands in, and that text change reaches
            // btnMoisHi_TextChanged.
            Classes.ClassGlobal.Keypad.Target = btnMoisHi;
            Classes.ClassGlobal.Keypad.BringToFront();
            Classes.ClassGlobal.Keypad.DecimalVisible = true;
            Classes.ClassGlobal.Keypad.PlusMinusVisible = false;
            Classes.ClassGlobal.Keypad.Show(this);
        }
        /// <summary>
        /// Same keypad set-up as btnMoisHi_Click, aimed at the moisture low limit button.
        /// </summary>
        private void btnMoisLo_Click(object sender, EventArgs e)
        {
            btnMenu.Focus();
            Classes.ClassGlobal.Keypad.Target = btnMoisLo;
            Classes.ClassGlobal.Keypad.BringToFront();
            Classes.ClassGlobal.Keypad.DecimalVisible = true;
            Classes.ClassGlobal.Keypad.PlusMinusVisible = false;
            Classes.ClassGlobal.Keypad.Show(this);
        }
        /// <summary>
        /// Same keypad set-up as btnMoisHi_Click, aimed at the unscaled high limit button.
        /// </summary>
        private void btnUSHi_Click(object sender, EventArgs e)
        {
            btnMenu.Focus();
            Classes.ClassGlobal.Keypad.Target = btnUSHi;
            Classes.ClassGlobal.Keypad.BringToFront();
            Classes.ClassGlobal.Keypad.DecimalVisible = true;
            Classes.ClassGlobal.Keypad.PlusMinusVisible = false;
            Classes.ClassGlobal.Keypad.Show(this);
        }
        /// <summary>
        /// Same keypad set-up as btnMoisHi_Click, aimed at the unscaled low limit button.
        /// </summary>
        private void btnUSLo_Click(object sender, EventArgs e)
        {
            btnMenu.Focus();
            Classes.ClassGlobal.Keypad.Target = btnUSLo;
            Classes.ClassGlobal.Keypad.BringToFront();
            Classes.ClassGlobal.Keypad.DecimalVisible = true;
            Classes.ClassGlobal.Keypad.PlusMinusVisible = false;
            Classes.ClassGlobal.Keypad.Show(this);
        }

        /// <summary>
        /// Chooses the next setup page from the configuration of the sensor being set up. The page
        /// is hidden first, so exactly one of the two follow-on forms becomes visible.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            this.Hide();
            // ConfigSensor indexes the global sensor list. Nothing here checks its range, unlike
            // WriteSensorConfig, which accepts only 0 to 15.
            SensorClass.Sensor aSensor = Classes.ClassGlobal.SensorList[Classes.ClassGlobal.ConfigSensor];
            switch (aSensor.CustomConfigs)
            {
                case SensorClass.Sensor.SensorConfig.Dmon:
                case SensorClass.Sensor.SensorConfig.DmonEX:
                case SensorClass.Sensor.SensorConfig.DmonExplosionProof:
                case SensorClass.Sensor.SensorConfig.DmonExplosionProofEX:
                case SensorClass.Sensor.SensorConfig.DmonMineEX:
                case SensorClass.Sensor.SensorConfig.DmonMineExplosionProofEX:
                case SensorClass.Sensor.SensorConfig.DmonMoisture2ndOrder:
                case SensorClass.Sensor.SensorConfig.DmonMoisture2ndOrderExplosionProofEX:
                case SensorClass.Sensor.SensorConfig.DmonMoisture2ndOrderMineEX:
                case SensorClass.Sensor.SensorConfig.DmonMoisture2ndOrderMineExplosionProofEX:
                    // All the listed Dmon-family configurations share the Sensor3a page.
                    Classes.ClassGlobal.Sensor3a.Show();
                    break;
                default:
                    // Every other configuration skips to Sensor4.
                    Classes.ClassGlobal.Sensor4.Show();
                    break;
            }
        }

        /// <summary>
        /// Parks focus on the Menu button whenever it is attached as a handler.
        /// </summary>
        private void losefocus(object sender, EventArgs e)
        {
            btnMenu.Focus();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Parses the moisture high limit from the button text and, outside a config read, sends it
        /// to the sensor.
        /// </summary>
        void btnMoisHi_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The text is parsed with the application culture, because SetupControls and
                // ReadSensorConfig format it with that culture.
                moishi = Convert.ToDouble(btnMoisHi.Text, Classes.ClassGlobal.Culture);
                // While SetupControls or ReadSensorConfig fill the controls, readingconfig is
                // true. The parsed value is kept but not echoed back to the sensor.
                if (readingconfig == false)
                {
                    // WriteSensorConfig reads SensorWriteData only when its thread runs. All four
                    // fields must therefore be set before Start.
                    SensorWriteData.ParamName = lblMoisHi.Text;
                    SensorWriteData.ParamType = SensorClass.Sensor.Parameter.Average_Clamp_Include_Hi;
                    SensorWriteData.ParamValue = moishi.ToString();
                    SensorWriteData.senderControl = btnMoisHi;
                    // A new thread is started for each edit, so the sensor write runs off the UI
                    // thread and this handler returns once the thread has taken its copy.
                    Thread writeThread = new Thread(new ThreadStart(WriteSensorConfig));
                    writeThread.Start();
                    writeDataTaken.WaitOne();
                }
            }
            catch { }
        }
        /// <summary>
        /// Same flow as btnMoisHi_TextChanged for the moisture low limit, stored in moislo.
        /// </summary>
        void btnMoisLo_TextChanged(object sender, EventArgs e)
        {
            try
            {
                moislo = Convert.ToDouble(btnMoisLo.Text, Classes.ClassGlobal.Culture);
                if (readingconfig == false)
                {
                    SensorWriteData.ParamName = lblMoisLo.Text;
                    SensorWriteData.ParamType = SensorClass.Sensor.Parameter.Average_Clamp_Include_Lo;
                    SensorWriteData.ParamValue = moislo.ToString();
                    SensorWriteData.senderControl = btnMoisLo;
                    Thread writeThread = new Thread(new ThreadStart(WriteSensorConfig));
                    writeThread.Start();
                    writeDataTaken.WaitOne();
                }
            }
            catch { }
        }
        /// <summary>
        /// Same flow as btnMoisHi_TextChanged for the unscaled high limit, stored in ushi.
        /// </summary>
        void btnUSHi_TextChanged(object sender, EventArgs e)
        {
            try
            {
                ushi = Convert.ToDouble(btnUSHi.Text, Classes.ClassGlobal.Culture);
                if (readingconfig == false)
                {
                    SensorWriteData.ParamName = lblUSHi.Text;
                    SensorWriteData.ParamType = SensorClass.Sensor.Parameter.Unscaled_Clamp_Include_Hi;
                    SensorWriteData.ParamValue = ushi.ToString();
                    SensorWriteData.senderControl = btnUSHi;
                    Thread writeThread = new Thread(new ThreadStart(WriteSensorConfig));
                    writeThread.Start();
                    writeDataTaken.WaitOne();
                }
            }
            catch { }
        }
        /// <summary>
        /// Same flow as btnMoisHi_TextChanged for the unscaled low limit, stored in uslo.
        /// </summary>
        void btnUSLo_TextChanged(object sender, EventArgs e)
        {
            try
            {
                uslo = Convert.ToDouble(btnUSLo.Text, Classes.ClassGlobal.Culture);
                if (readingconfig == false)
                {
                    SensorWriteData.ParamName = lblUSLo.Text;
                    SensorWriteData.ParamType = SensorClass.Sensor.Parameter.Unscaled_Clamp_Include_Lo;
                    SensorWriteData.ParamValue = uslo.ToString();
                    SensorWriteData.senderControl = btnUSLo;
                    Thread writeThread = new Thread(new ThreadStart(WriteSensorConfig));
                    writeThread.Start();
                    writeDataTaken.WaitOne();
                }
            }
            catch { }
        }
        
        /// <summary>
        /// Writes the hold delay when the user picks a new entry. The value sent is the list index,
        /// not the seconds shown.
        /// </summary>
        private void sbAvHold_SelectedIndexChanged(object sender, EventArgs e)   {
            if (readingconfig == false)
            {
                SensorWriteData.ParamName = lblAvHold.Text;
                SensorWriteData.ParamType = SensorClass.Sensor.Parameter.Average_Hold_Delay;
                // Traced through the item order from SetupControls: picking "1.5 s" gives index 3,
                // so "3" is sent. Picking "5.0 s" gives index 5.
                SensorWriteData.ParamValue = sbAvHold.SelectedIndex.ToString();
                SensorWriteData.senderControl = sbAvHold;
                Thread writeThread = new Thread(new ThreadStart(WriteSensorConfig));
                writeThread.Start();
                writeDataTaken.WaitOne();
            }
        }

        /// <summary>
        /// Writes the averaging mode as the selected index. There is no parse step here, so no try
        /// is needed.
        /// </summary>
        private void sbAverageMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (readingconfig == false)
            {
                SensorWriteData.ParamName = lblAverageMode.Text;
                SensorWriteData.ParamType = SensorClass.Sensor.Parameter.Average_Mode;
                // Items are added in SetupControls as Raw then Filtered, so Raw sends "0" and
                // Filtered sends "1".
                SensorWriteData.ParamValue = sbAverageMode.SelectedIndex.ToString();
                SensorWriteData.senderControl = sbAverageMode;
                Thread writeThread = new Thread(new ThreadStart(WriteSensorConfig));
                writeThread.Start();
                writeDataTaken.WaitOne();
            }
        }

        #endregion

        /// <summary>
        /// Standard form disposal. components stays null in this form unless something assigns it,
        /// so base.Dispose does the real work.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and positions the page's controls and wires their Click and SelectedIndexChanged
        /// events. Colours, fonts and texts set here are mostly replaced by SetupControls.
        /// </summary>
        void InitializeComponent()
        {
            this.btnNext = new CustomControls.FancyButton();
            this.btnMenu = new CustomControls.FancyButton();
            this.lblAvHold = new System.Windows.Forms.Label();
            this.lblMoisHi = new System.Windows.Forms.Label();
            this.lblMoisLo = new System.Windows.Forms.Label();
            this.lblUSLo = new System.Windows.Forms.Label();
            this.lblUSHi = new System.Windows.Forms.Label();
            this.sbAvHold = new CustomControls.SelectionBox();
            this.btnMoisHi = new CustomControls.FancyButton();
            this.btnMoisLo = new CustomControls.FancyButton();
            this.btnUSHi = new CustomControls.FancyButton();
            this.btnUSLo = new CustomControls.FancyButton();
            this.sbAverageMode = new CustomControls.SelectionBox();
            this.lblAverageMode = new System.Windows.Forms.Label();
            this.tbTitle = new HydroView_IV.ucTitleBar();
            this.SuspendLayout();
            // 
            // btnNext
            // 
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
            this.btnNext.TabIndex = 32;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnMenu
            // 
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
            this.btnMenu.TabIndex = 31;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // lblAvHold
            // 
            this.lblAvHold.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblAvHold.Location = new System.Drawing.Point(8, 62);
            this.lblAvHold.Name = "lblAvHold";
            this.lblAvHold.Size = new System.Drawing.Size(178, 28);
            this.lblAvHold.Text = "lblAvHold";
            // 
            // lblMoisHi
            // 
            this.lblMoisHi.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblMoisHi.Location = new System.Drawing.Point(8, 97);
            this.lblMoisHi.Name = "lblMoisHi";
            this.lblMoisHi.Size = new System.Drawing.Size(178, 28);
            this.lblMoisHi.Text = "lblMoisHi";
            // 
            // lblMoisLo
            // 
            this.lblMoisLo.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblMoisLo.Location = new System.Drawing.Point(8, 132);
            this.lblMoisLo.Name = "lblMoisLo";
            this.lblMoisLo.Size = new System.Drawing.Size(178, 28);
            this.lblMoisLo.Text = "lblMoisLo";
            // 
            // lblUSLo
            // 
            this.lblUSLo.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblUSLo.Location = new System.Drawing.Point(8, 202);
            this.lblUSLo.Name = "lblUSLo";
            this.lblUSLo.Size = new System.Drawing.Size(178, 28);
            this.lblUSLo.Text = "lblUSLo";
            // 
            // lblUSHi
            // 
            this.lblUSHi.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblUSHi.Location = new System.Drawing.Point(8, 167);
            this.lblUSHi.Name = "lblUSHi";
            this.lblUSHi.Size = new System.Drawing.Size(178, 28);
            this.lblUSHi.Text = "lblUSHi";
            // 
            // sbAvHold
            // 
            this.sbAvHold.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.sbAvHold.Location = new System.Drawing.Point(189, 60);
            this.sbAvHold.Name = "sbAvHold";
            this.sbAvHold.Size = new System.Drawing.Size(129, 30);
            this.sbAvHold.TabIndex = 51;
            this.sbAvHold.SelectedIndexChanged += new System.EventHandler(this.sbAvHold_SelectedIndexChanged);
            // 
            // btnMoisHi
            // 
            this.btnMoisHi.Location = new System.Drawing.Point(189, 95);
            this.btnMoisHi.Name = "btnMoisHi";
            this.btnMoisHi.Size = new System.Drawing.Size(129, 30);
            this.btnMoisHi.TabIndex = 57;
            this.btnMoisHi.Click += new System.EventHandler(this.btnMoisHi_Click);
            // 
            // btnMoisLo
            // 
            this.btnMoisLo.Location = new System.Drawing.Point(189, 130);
            this.btnMoisLo.Name = "btnMoisLo";
            this.btnMoisLo.Size = new System.Drawing.Size(129, 30);
            this.btnMoisLo.TabIndex = 58;
            this.btnMoisLo.Click += new System.EventHandler(this.btnMoisLo_Click);
            // 
            // btnUSHi
            // 
            this.btnUSHi.Location = new System.Drawing.Point(189, 165);
            this.btnUSHi.Name = "btnUSHi";
            this.btnUSHi.Size = new System.Drawing.Size(129, 30);
            this.btnUSHi.TabIndex = 59;
            this.btnUSHi.Click += new System.EventHandler(this.btnUSHi_Click);
            // 
            // btnUSLo
            // 
            this.btnUSLo.Location = new System.Drawing.Point(189, 200);
            this.btnUSLo.Name = "btnUSLo";
            this.btnUSLo.Size = new System.Drawing.Size(129, 30);
            this.btnUSLo.TabIndex = 60;
            this.btnUSLo.Click += new System.EventHandler(this.btnUSLo_Click);
            // 
            // sbAverageMode
            // 
            this.sbAverageMode.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.sbAverageMode.Location = new System.Drawing.Point(189, 235);
            this.sbAverageMode.Name = "sbAverageMode";
            this.sbAverageMode.Size = new System.Drawing.Size(129, 30);
            this.sbAverageMode.TabIndex = 73;
            this.sbAverageMode.SelectedIndexChanged += new System.EventHandler(this.sbAverageMode_SelectedIndexChanged);
            // 
            // lblAverageMode
            // 
            this.lblAverageMode.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblAverageMode.Location = new System.Drawing.Point(8, 237);
            this.lblAverageMode.Name = "lblAverageMode";
            this.lblAverageMode.Size = new System.Drawing.Size(178, 28);
            this.lblAverageMode.Text = "lblAverageMode";
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 66;
            // 
            // Sensor3Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.sbAverageMode);
            this.Controls.Add(this.lblAverageMode);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.btnUSLo);
            this.Controls.Add(this.btnUSHi);
            this.Controls.Add(this.btnMoisLo);
            this.Controls.Add(this.btnMoisHi);
            this.Controls.Add(this.sbAvHold);
            this.Controls.Add(this.lblUSLo);
            this.Controls.Add(this.lblUSHi);
            this.Controls.Add(this.lblMoisLo);
            this.Controls.Add(this.lblMoisHi);
            this.Controls.Add(this.lblAvHold);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Sensor3Form";
            this.Text = "Sensor3Form";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Restyles and relabels the page from the global theme and the language resources, and
        /// refills both selectors. It keeps the current selections and values.
        /// </summary>
        public void SetupControls()
        {
            ResourceManager res_man = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings",
                                                           Assembly.GetExecutingAssembly());
            ResourceManager res_Units = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.BackupFile.LanguageStrings",
                                                           Assembly.GetExecutingAssembly());

            // Every text and SelectedIndex assignment below would otherwise raise a write to the
            // sensor. The flag is held for the whole method.
            readingconfig = true;
            BackColor = Classes.ClassGlobal.FormColour;
            // On the CE build the cursor is hidden.
            if (Classes.ClassGlobal.RunningCE)
            {
                Cursor.Hide();
            }

            // The title bar control
            tbTitle.BackColor = BackColor;
            tbTitle.ForeColor = Classes.ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);

            // The title comes from the averaging text of the sensor config language strings.
            tbTitle.Text = res_man.GetString("GBAveragingText", Classes.ClassGlobal.Culture);
            // Starts at page 1 of pagecount. SetupTitleBar can override both values afterwards.
            tbTitle.PageCount = pagecount;
            tbTitle.PageNumber = 1;

            btnMenu.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMenu.Text = res_man.GetString("BtnMenuText", Classes.ClassGlobal.Culture);
            btnMenu.MainColour = Classes.ClassGlobal.ButtonColour;
            btnMenu.PressedColour = Classes.ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = BackColor;
            btnMenu.BaseColor = BackColor;
            btnMenu.ForeColor = Classes.ClassGlobal.ButtonFontColour;

            btnNext.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnNext.Text = res_man.GetString("BtnNextText", Classes.ClassGlobal.Culture);
            btnNext.MainColour = Classes.ClassGlobal.ButtonColour;
            btnNext.PressedColour = Classes.ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = BackColor;
            btnNext.BaseColor = BackColor;
            btnNext.ForeColor = Classes.ClassGlobal.ButtonFontColour;

            // The current index is saved because Items.Clear drops the selection.
            int tempselectedindex = sbAvHold.SelectedIndex;
            sbAvHold.BackColor = BackColor;
            sbAvHold.BaseColor = BackColor;
            sbAvHold.MainColour = Classes.ClassGlobal.ButtonColour;
            sbAvHold.PressedColour = Classes.ClassGlobal.ButtonPressedColour;
            sbAvHold.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            // Six fixed delays are rebuilt on each call, so the item order, and so the index sent
            // to the sensor, always runs 0, 0.5, 1, 1.5, 2, 5 seconds.
            sbAvHold.Items.Clear();
            sbAvHold.Items.Add(0.0.ToString("F1", Classes.ClassGlobal.Culture) + " s");
            sbAvHold.Items.Add(0.5.ToString("F1", Classes.ClassGlobal.Culture) + " s");
            sbAvHold.Items.Add(1.0.ToString("F1", Classes.ClassGlobal.Culture) + " s");
            sbAvHold.Items.Add(1.5.ToString("F1", Classes.ClassGlobal.Culture) + " s");
            sbAvHold.Items.Add(2.0.ToString("F1", Classes.ClassGlobal.Culture) + " s");
            sbAvHold.Items.Add(5.0.ToString("F1", Classes.ClassGlobal.Culture) + " s");
            // If no entry was selected before, -1 is restored and the selector stays disabled.
            sbAvHold.SelectedIndex = tempselectedindex;
            sbAvHold.Enabled = (sbAvHold.SelectedIndex > -1);

            lblAvHold.Text = res_man.GetString("LblAverageHoldDelayText", Classes.ClassGlobal.Culture);
            lblAvHold.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblAvHold.ForeColor = Classes.ClassGlobal.ControlFontColour;
            // The label greys out together with its selector.
            lblAvHold.Enabled = sbAvHold.Enabled;

            lblMoisHi.Text = res_man.GetString("LblMoistureHighText", Classes.ClassGlobal.Culture);
            lblMoisHi.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblMoisHi.ForeColor = Classes.ClassGlobal.ControlFontColour;

            btnMoisHi.BackColor = BackColor;
            btnMoisHi.BaseColor = BackColor;
            btnMoisHi.MainColour = System.Drawing.Color.White;
            btnMoisHi.PressedColour = System.Drawing.Color.White;
            btnMoisHi.BorderColor = Color.Black;
            btnMoisHi.CornerSize = new Size(0, 0);
            btnMoisHi.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            // The displayed value is rebuilt from the last parsed moishi. The resulting
            // TextChanged parses it back but does not write, because readingconfig is set.
            btnMoisHi.Text = moishi.ToString("F1", Classes.ClassGlobal.Culture);

            lblMoisLo.Text = res_man.GetString("LblMoistureLowText", Classes.ClassGlobal.Culture);
            lblMoisLo.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblMoisLo.ForeColor = Classes.ClassGlobal.ControlFontColour;

            btnMoisLo.BackColor = BackColor;
            btnMoisLo.BaseColor = BackColor;
            btnMoisLo.MainColour = System.Drawing.Color.White;
            btnMoisLo.PressedColour = System.Drawing.Color.White;
            btnMoisLo.BorderColor = Color.Black;
            btnMoisLo.CornerSize = new Size(0, 0);
            btnMoisLo.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMoisLo.Text = moislo.ToString("F1", Classes.ClassGlobal.Culture);

            lblUSHi.Text = res_man.GetString("LblUnscaledHighText", Classes.ClassGlobal.Culture);
            lblUSHi.ForeColor = Classes.ClassGlobal.ControlFontColour;
            lblUSHi.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);

            btnUSHi.BackColor = BackColor;
            btnUSHi.BaseColor = BackColor;
            btnUSHi.MainColour = System.Drawing.Color.White;
            btnUSHi.PressedColour = System.Drawing.Color.White;
            btnUSHi.BorderColor = Color.Black;
            btnUSHi.CornerSize = new Size(0, 0);
            btnUSHi.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnUSHi.Text = ushi.ToString("F1", Classes.ClassGlobal.Culture);

            lblUSLo.Text = res_man.GetString("LblUnscaledLowText", Classes.ClassGlobal.Culture);
            lblUSLo.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblUSLo.ForeColor = Classes.ClassGlobal.ControlFontColour;

            btnUSLo.BackColor = BackColor;
            btnUSLo.BaseColor = BackColor;
            btnUSLo.MainColour = System.Drawing.Color.White;
            btnUSLo.PressedColour = System.Drawing.Color.White;
            btnUSLo.BorderColor = Color.Black;
            btnUSLo.CornerSize = new Size(0, 0);
            btnUSLo.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnUSLo.Text = uslo.ToString("F1", Classes.ClassGlobal.Culture);

            lblAverageMode.Text = res_man.GetString("LblAverageModeText", Classes.ClassGlobal.Culture);
            lblAverageMode.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblAverageMode.ForeColor = Classes.ClassGlobal.ControlFontColour;
            tempselectedindex = sbAverageMode.SelectedIndex;
            sbAverageMode.BackColor = BackColor;
            sbAverageMode.BaseColor = BackColor;
            sbAverageMode.MainColour = Classes.ClassGlobal.ButtonColour;
            sbAverageMode.PressedColour = Classes.ClassGlobal.ButtonPressedColour;
            sbAverageMode.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            sbAverageMode.Items.Clear();
            // The mode names come from a second resource set, the backup-file strings, and not
            // from the page's own strings.
            sbAverageMode.Items.Add(res_Units.GetString("RawText", Classes.ClassGlobal.Culture));
            sbAverageMode.Items.Add(res_Units.GetString("FilteredText", Classes.ClassGlobal.Culture));
            sbAverageMode.SelectedIndex = tempselectedindex;
            sbAverageMode.Enabled = (sbAverageMode.SelectedIndex > -1);

            // From here on, selector and text changes are sent to the sensor.
            readingconfig = false;
        }
        /// <summary>
        /// Lets the caller renumber the title bar. A PageCount of zero or less leaves the count
        /// unchanged.
        /// </summary>
        public void SetupTitleBar(int PageCount, int PageNumber)
        {
            if (PageCount > 0)
            {
                tbTitle.PageCount = PageCount;
            }
            // PageNumber is checked against the PageCount argument, not the title's current count.
            // For example, SetupTitleBar(0, 1) changes nothing, because 1 <= 0 fails.
            if (PageNumber <= PageCount)
            {
                tbTitle.PageNumber = PageNumber;
            }
        }

        /// <summary>
        /// Fetches the six averaging parameters from the sensor and loads them into the page. It
        /// calls Invoke for every control change, so it is meant to run on a worker thread. It
        /// blocks that thread for up to about 20 seconds.
        /// </summary>
        public void ReadSensorConfig()
        {
            int a;
            int readpagecount;
            // Each wait loop sleeps 100 ms per retry, so 100 retries cap one wait at roughly 10
            // seconds.
            int Retrys = 100;

            // disable menu, next and the setting controls
            Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { btnMenu, false });
            Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { btnNext, false });
            Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { sbAverageMode, false });
            Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { sbAvHold, false });
            Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { btnMoisHi, false });
            Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { btnMoisLo, false });
            Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { btnUSHi, false });
            Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { btnUSLo, false });

            try
            {
                readpagecount = 0;
                // The results are read back from this sensor object after the comms layer has
                // filled it.
                SensorClass.Sensor aSensor = Classes.ClassGlobal.SensorList[Classes.ClassGlobal.ConfigSensor];
                // Set before any control is touched, so the values loaded below are not written
                // back.
                readingconfig = true;

                // AverageHoldDelay
                a = Classes.SensorComms.RequestsComplete + Classes.SensorComms.RequestsPending;
                // The baseline a counts the requests already complete plus those already queued.
                // The wait ends only when those requests and the new ones are done. For example,
                // with 3 complete and 2 pending, a is 5, and after six more requests the loop
                // waits for 11.
                Classes.SensorComms.AddRequest(aSensor, HydroLinkProtocol.HydroLink.MessageType.Request, SensorClass.Sensor.Parameter.Average_Hold_Delay, "");
                readpagecount++;

                // AverageIncludeHigh
                Classes.SensorComms.AddRequest(aSensor, HydroLinkProtocol.HydroLink.MessageType.Request, SensorClass.Sensor.Parameter.Average_Clamp_Include_Hi, "");
                readpagecount++;
                // AverageIncludeLow
                Classes.SensorComms.AddRequest(aSensor, HydroLinkProtocol.HydroLink.MessageType.Request, SensorClass.Sensor.Parameter.Average_Clamp_Include_Lo, "");
                readpagecount++;
                // UnscaledIncludeHigh
                Classes.SensorComms.AddRequest(aSensor, HydroLinkProtocol.HydroLink.MessageType.Request, SensorClass.Sensor.Parameter.Unscaled_Clamp_Include_Hi, "");
                readpagecount++;
                // UnscaledIncludeLow
                Classes.SensorComms.AddRequest(aSensor, HydroLinkProtocol.HydroLink.MessageType.Request, SensorClass.Sensor.Parameter.Unscaled_Clamp_Include_Lo, "");
                readpagecount++;
                // AverageMode
                Classes.SensorComms.AddRequest(aSensor, HydroLinkProtocol.HydroLink.MessageType.Request, SensorClass.Sensor.Parameter.Average_Mode, "");
                readpagecount++;
                // The loop stops when all requests are complete or the retries run out. A timeout
                // is not reported, and the stale values are simply shown below.
                while ((Classes.SensorComms.RequestsComplete < (a + readpagecount)) && (Retrys > 0))
                {
                    Thread.Sleep(100);
                    Retrys--;
                }

                // In the second pass, only parameters that still hold an out-of-range value are
                // requested again, using a fresh baseline and retry budget.
                a = Classes.SensorComms.RequestsComplete + Classes.SensorComms.RequestsPending;
                readpagecount = 0;
                Retrys = 100;
                // The delay and the mode count as unread when they are negative. The four limits
                // count as unread below -50.
                if (aSensor.AverageHoldDelay < 0)
                {
                    Classes.SensorComms.AddRequest(aSensor, HydroLinkProtocol.HydroLink.MessageType.Request, SensorClass.Sensor.Parameter.Average_Hold_Delay, "");
                    readpagecount++;
                }
                if (aSensor.AverageIncludeHigh < -50)
                {
                    Classes.SensorComms.AddRequest(aSensor, HydroLinkProtocol.HydroLink.MessageType.Request, SensorClass.Sensor.Parameter.Average_Clamp_Include_Hi, "");
                    readpagecount++;
                }
                if (aSensor.AverageIncludeLow < -50)
                {
                    Classes.SensorComms.AddRequest(aSensor, HydroLinkProtocol.HydroLink.MessageType.Request, SensorClass.Sensor.Parameter.Average_Clamp_Include_Lo, "");
                    readpagecount++;
                }
                if (aSensor.UnscaledIncludeHigh < -50)
                {
                    Classes.SensorComms.AddRequest(aSensor, HydroLinkProtocol.HydroLink.MessageType.Request, SensorClass.Sensor.Parameter.Unscaled_Clamp_Include_Hi, "");
                    readpagecount++;
                }
                if (aSensor.UnscaledIncludeLow < -50)
                {
                    Classes.SensorComms.AddRequest(aSensor, HydroLinkProtocol.HydroLink.MessageType.Request, SensorClass.Sensor.Parameter.Unscaled_Clamp_Include_Lo, "");
                    readpagecount++;
                }
                if (aSensor.AverageMode < 0)
                {
                    Classes.SensorComms.AddRequest(aSensor, HydroLinkProtocol.HydroLink.MessageType.Request, SensorClass.Sensor.Parameter.Average_Mode, "");
                    readpagecount++;
                }
                // Same bounded wait as the first pass. When nothing was re-requested,
                // readpagecount is 0 and the loop exits at once.
                while ((Classes.SensorComms.RequestsComplete < (a + readpagecount)) && (Retrys > 0))
                {
                    Thread.Sleep(100);
                    Retrys--;
                }

                // The variable a is reused to hold the hold delay, which is taken as an index into
                // sbAvHold.
                a = aSensor.AverageHoldDelay;
                // Only an index inside the six items is selected. Any other value clears the
                // selection.
                if ((a > -1) && (a < sbAvHold.Items.Count))
                {
                    Invoke(Classes.ClassGlobal.ChangeComboBox, new object[] { sbAvHold, a });
                }
                else
                {
                    Invoke(Classes.ClassGlobal.ChangeComboBox, new object[] { sbAvHold, -1 });
                }
                // The delay selector is editable only for the Engineer access level, even when its
                // selection was cleared.
                Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { sbAvHold, (Classes.ClassGlobal.CurrentUser == Classes.ClassGlobal.AccessLevel.Engineer) });
                Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { lblAvHold, (Classes.ClassGlobal.CurrentUser == Classes.ClassGlobal.AccessLevel.Engineer) });

                moishi = aSensor.AverageIncludeHigh;
                // The display cutoff of -90 is lower than the re-request cutoff of -50. A limit of
                // -60 is therefore asked for again above, yet still shown here.
                if (moishi > -90)
                {
                    Invoke(Classes.ClassGlobal.ChangeTextBox, new object[] { btnMoisHi, moishi.ToString("F1", Classes.ClassGlobal.Culture) });
                }
                else
                {
                    // "---" marks an unread limit. If it reaches the TextChanged handler, parsing
                    // fails and nothing is written.
                    Invoke(Classes.ClassGlobal.ChangeTextBox, new object[] { btnMoisHi, "---" });
                }

                Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { btnMoisHi, (Classes.ClassGlobal.CurrentUser == Classes.ClassGlobal.AccessLevel.Engineer) });
                Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { lblMoisHi, (Classes.ClassGlobal.CurrentUser == Classes.ClassGlobal.AccessLevel.Engineer) });

                moislo = aSensor.AverageIncludeLow;
                if (moislo > -90)
                {
                    Invoke(Classes.ClassGlobal.ChangeTextBox, new object[] { btnMoisLo, moislo.ToString("F1", Classes.ClassGlobal.Culture) });
                }
                else
                {
                    Invoke(Classes.ClassGlobal.ChangeTextBox, new object[] { btnMoisLo, "---" });
                }
                Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { btnMoisLo, (Classes.ClassGlobal.CurrentUser == Classes.ClassGlobal.AccessLevel.Engineer) });
                Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { lblMoisLo, (Classes.ClassGlobal.CurrentUser == Classes.ClassGlobal.AccessLevel.Engineer) });

                ushi = aSensor.UnscaledIncludeHigh;
                if (ushi > -90)
                {
                    Invoke(Classes.ClassGlobal.ChangeTextBox, new object[] { btnUSHi, ushi.ToString("F1", Classes.ClassGlobal.Culture) });
                }
                else
                {
                    Invoke(Classes.ClassGlobal.ChangeTextBox, new object[] { btnUSHi, "---" });
                }

                Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { btnUSHi, (Classes.ClassGlobal.CurrentUser == Classes.ClassGlobal.AccessLevel.Engineer) });
                Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { lblUSHi, (Classes.ClassGlobal.CurrentUser == Classes.ClassGlobal.AccessLevel.Engineer) });

                uslo = aSensor.UnscaledIncludeLow;
                if (uslo > -90)
                {
                    Invoke(Classes.ClassGlobal.ChangeTextBox, new object[] { btnUSLo, uslo.ToString("F1", Classes.ClassGlobal.Culture) });
                }
                else
                {
                    Invoke(Classes.ClassGlobal.ChangeTextBox, new object[] { btnUSLo, "---" });
                }

                Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { btnUSLo, (Classes.ClassGlobal.CurrentUser == Classes.ClassGlobal.AccessLevel.Engineer) });
                Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { lblUSLo, (Classes.ClassGlobal.CurrentUser == Classes.ClassGlobal.AccessLevel.Engineer) });

                a = aSensor.AverageMode;
                if ((a > -1) && (a < sbAverageMode.Items.Count))
                {
                    Invoke(Classes.ClassGlobal.ChangeComboBox, new object[] { sbAverageMode, a });
                }
                else
                {
                    Invoke(Classes.ClassGlobal.ChangeComboBox, new object[] { sbAverageMode, -1 });
                }
                // Unlike the hold delay, the mode selector also stays disabled when no valid mode
                // was read.
                Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { sbAverageMode, ((sbAverageMode.SelectedIndex > -1) && (Classes.ClassGlobal.CurrentUser == Classes.ClassGlobal.AccessLevel.Engineer)) });
                Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { lblAverageMode, ((sbAverageMode.SelectedIndex > -1) && (Classes.ClassGlobal.CurrentUser == Classes.ClassGlobal.AccessLevel.Engineer)) });

            }
            catch { }
            // Menu and Next are re-enabled even when the try failed. Setting controls not reached
            // before an exception stay disabled.
            Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { btnMenu, true });
            Invoke(Classes.ClassGlobal.ChangeControlEnable, new object[] { btnNext, true });
            // Cleared last, so only later user edits reach the sensor.
            readingconfig = false;
        }

        /// <summary>
        /// Thread body started by each change handler. It sends the parameter held in
        /// SensorWriteData to the sensor being configured, together with the control that made the
        /// change.
        /// </summary>
        private void WriteSensorConfig()
        {
            Classes.ClassGlobal._SensorWriteData writeData = SensorWriteData;
            writeDataTaken.Set();
            // Only indexes 0 to 15 are accepted. Any other ConfigSensor drops the write silently.
            if ((Classes.ClassGlobal.ConfigSensor > -1) && (Classes.ClassGlobal.ConfigSensor < 16))
            {
                SensorClass.Sensor aSensor = Classes.ClassGlobal.SensorList[Classes.ClassGlobal.ConfigSensor];
                Classes.SensorComms.WriteSensorParameter(aSensor, writeData.ParamName, writeData.ParamType, writeData.ParamValue, writeData.senderControl);
            }
        }
        //-------------------------------------------------
        // Variables
        //-------------------------------------------------

       #region Form Variables
        private System.ComponentModel.IContainer components = null;
        private CustomControls.FancyButton btnNext;
        private CustomControls.FancyButton btnMenu;
        private System.Windows.Forms.Label lblAvHold;
        private System.Windows.Forms.Label lblMoisHi;
        private System.Windows.Forms.Label lblMoisLo;
        private System.Windows.Forms.Label lblUSLo;
        private System.Windows.Forms.Label lblUSHi;
        private CustomControls.SelectionBox sbAvHold;
        private CustomControls.FancyButton btnMoisHi;
        private CustomControls.FancyButton btnMoisLo;
        private CustomControls.FancyButton btnUSHi;
        private CustomControls.FancyButton btnUSLo;
        private ucTitleBar tbTitle;
        private CustomControls.SelectionBox sbAverageMode;
        private System.Windows.Forms.Label lblAverageMode;
        /// <summary>
        /// The last parsed value of each limit. These fields feed the button texts in SetupControls
        /// and are refreshed by ReadSensorConfig and by the TextChanged handlers.
        /// </summary>
        private double moishi;
        private double moislo;
        private double ushi;
        private double uslo;
        /// <summary>
        /// The page count shown in the title bar by SetupControls.
        /// </summary>
        private const int pagecount = 4;
        /// <summary>
        /// True while controls are being filled from code. While set, the change handlers skip
        /// writing to the sensor.
        /// </summary>
        private bool readingconfig;
        /// <summary>
        /// A single parameter record shared by all change handlers and read by WriteSensorConfig on
        /// its own thread.
        /// </summary>
        private Classes.ClassGlobal._SensorWriteData SensorWriteData;
        private AutoResetEvent writeDataTaken = new AutoResetEvent(false);
      #endregion

    }
}
