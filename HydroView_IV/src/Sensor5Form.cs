/*
 * Shows and edits nine temperature-compensation values of the sensor picked by
 * ClassGlobal.ConfigSensor. Each of the electronics, resonator and material has an offset, a
 * frequency coefficient and an amplitude coefficient, laid out as a three by three grid of
 * buttons. ReadSensorConfig queues read requests through SensorComms, waits for them, stores the
 * results in the nine double fields and puts them on the buttons through Invoke; SetupControls
 * restyles and relabels the page and redraws the same fields. Tapping a value opens the shared
 * keypad on that button, and a change to the button's Text is parsed by its TextChanged handler,
 * which passes the parameter to StartSensorWrite and from there to WriteSensorConfig on a new
 * thread. The shared readingconfig flag stops values that the code itself puts on the buttons from
 * being written back, and any value of -90 or lower counts as not read, showing "-" on a disabled
 * button.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SensorClass;
using custom = CustomControls;
using HydroLinkProtocol;
using HydroView_IV.Classes;
using System.Resources;
using System.Reflection;

namespace HydroView_IV
{
    public class Sensor5Form : Form
    {
        private System.ComponentModel.IContainer components = null;
        private custom.FancyButton btnNext;
        private custom.FancyButton btnMenu;
        private Label lblElec;
        private Label lblRes;
        private Label lblMat;
        private Label lblOffset;
        private Label lblFreq;
        private Label lblAmp;
        private custom.FancyButton btnElecOff;
        private custom.FancyButton btnResOff;
        private custom.FancyButton btnMatOff;
        private custom.FancyButton btnElecFreqCoeff;
        private custom.FancyButton btnResFreqCoeff;
        private custom.FancyButton btnMatFreqCoeff;
        private custom.FancyButton btnElecAmpCoeff;
        private custom.FancyButton btnResAmpCoeff;
        private custom.FancyButton btnMatAmpCoeff;
        private ucTitleBar tbTitle;
        /// <summary>
        /// True while SetupControls or ReadSensorConfig fill in the buttons, so StartSensorWrite
        /// can tell Text changes made by code from real edits; both methods set it back to false at
        /// their end.
        /// </summary>
        bool readingconfig;
        /// <summary>
        /// Every cached value starts at -99, below the -90 limit that each display check uses, so
        /// SetupControls shows "-" and disables the button until a read succeeds. ReadSensorConfig
        /// overwrites all nine, and each TextChanged handler overwrites its own one with the parsed
        /// button text.
        /// </summary>
        double elecoff = -99;
        double elecfreqcoeff = -99;
        double elecampcoeff = -99;
        double resoff = -99;
        double resfreqcoeff = -99;
        double resampcoeff = -99;
        double matoff = -99;
        double matfreqcoeff = -99;
        double matampcoeff = -99;
        /// <summary>
        /// Holds the one pending write: StartSensorWrite fills in its name, parameter, value text
        /// and control, and each write thread is handed its own copy of them.
        /// </summary>
        ClassGlobal._SensorWriteData SensorWriteData;
        /// <summary>
        /// The TextChanged handlers are attached after InitializeComponent, so every later change
        /// to a value button's Text reaches them, whether it comes from the keypad, SetupControls
        /// or ReadSensorConfig; readingconfig is what separates those cases.
        /// </summary>
        public Sensor5Form()
        {
            InitializeComponent();
            // Under Mono a form gets its window only when first shown; the read threads Invoke on it before.
            CreateHandle();
            btnElecOff.TextChanged += new EventHandler(btnElecOff_TextChanged);
            btnResOff.TextChanged += new EventHandler(btnResOff_TextChanged);
            btnMatOff.TextChanged += new EventHandler(btnMatOff_TextChanged);
            btnElecFreqCoeff.TextChanged += new EventHandler(btnElecFreqCoeff_TextChanged);
            btnResFreqCoeff.TextChanged += new EventHandler(btnResFreqCoeff_TextChanged);
            btnMatFreqCoeff.TextChanged += new EventHandler(btnMatFreqCoeff_TextChanged);
            btnElecAmpCoeff.TextChanged += new EventHandler(btnElecAmpCoeff_TextChanged);
            btnResAmpCoeff.TextChanged += new EventHandler(btnResAmpCoeff_TextChanged);
            btnMatAmpCoeff.TextChanged += new EventHandler(btnMatAmpCoeff_TextChanged);
        }

        /// <summary>
        /// components is disposed only when disposing is true and it exists; InitializeComponent
        /// never assigns it, so in practice only base.Dispose does work here.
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
        /// Builds the fixed layout for a 480 by 272 client area. The value buttons form a grid with
        /// rows at y 110, 144 and 178 and columns at x 117, 161 and 241; offset buttons are 38 wide
        /// and coefficient buttons 74. Row labels sit at x 8, column headers at y 84, and Next and
        /// Menu are stacked on the right. Texts such as "lblElec" are placeholders that
        /// SetupControls replaces, along with most fonts and colours. The three offset buttons
        /// share btnOffset_Click and the six coefficient buttons share btnCoeff_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnNext = new custom.FancyButton();
            this.btnMenu = new custom.FancyButton();
            this.lblElec = new Label();
            this.lblRes = new Label();
            this.lblMat = new Label();
            this.lblOffset = new Label();
            this.lblFreq = new Label();
            this.lblAmp = new Label();
            this.btnElecOff = new custom.FancyButton();
            this.btnResOff = new custom.FancyButton();
            this.btnMatOff = new custom.FancyButton();
            this.btnElecFreqCoeff = new custom.FancyButton();
            this.btnResFreqCoeff = new custom.FancyButton();
            this.btnMatFreqCoeff = new custom.FancyButton();
            this.btnElecAmpCoeff = new custom.FancyButton();
            this.btnResAmpCoeff = new custom.FancyButton();
            this.btnMatAmpCoeff = new custom.FancyButton();
            this.tbTitle = new ucTitleBar();
            this.SuspendLayout();
            // 
            // btnNext
            // 
            this.btnNext.BackColor = Color.PaleGoldenrod;
            this.btnNext.BaseColor = Color.PaleGoldenrod;
            this.btnNext.BorderColor = Color.Black;
            this.btnNext.CornerSize = new Size(30, 30);
            this.btnNext.HoldDownRepeatAction = false;
            this.btnNext.Location = new Point(327, 95);
            this.btnNext.MainColour = Color.LightSkyBlue;
            this.btnNext.Name = "btnNext";
            this.btnNext.PressedColour = Color.LightSlateGray;
            this.btnNext.RepeatActionSpeed = 0;
            this.btnNext.Size = new Size(146, 83);
            this.btnNext.TabIndex = 40;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnMenu
            // 
            this.btnMenu.BackColor = Color.PaleGoldenrod;
            this.btnMenu.BaseColor = Color.PaleGoldenrod;
            this.btnMenu.BorderColor = Color.Black;
            this.btnMenu.CornerSize = new Size(30, 30);
            this.btnMenu.HoldDownRepeatAction = false;
            this.btnMenu.Location = new Point(327, 184);
            this.btnMenu.MainColour = Color.LightSkyBlue;
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.PressedColour = Color.LightSlateGray;
            this.btnMenu.RepeatActionSpeed = 0;
            this.btnMenu.Size = new Size(146, 83);
            this.btnMenu.TabIndex = 39;
            this.btnMenu.Click += new EventHandler(this.btnMenu_Click);
            // 
            // lblElec
            // 
            this.lblElec.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.lblElec.Location = new Point(8, 110);
            this.lblElec.Name = "lblElec";
            this.lblElec.Size = new Size(103, 28);
            this.lblElec.Text = "lblElec";
            // 
            // lblRes
            // 
            this.lblRes.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.lblRes.Location = new Point(8, 144);
            this.lblRes.Name = "lblRes";
            this.lblRes.Size = new Size(103, 28);
            this.lblRes.Text = "lblRes";
            // 
            // lblMat
            // 
            this.lblMat.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.lblMat.Location = new Point(8, 178);
            this.lblMat.Name = "lblMat";
            this.lblMat.Size = new Size(103, 28);
            this.lblMat.Text = "lblMat";
            // 
            // lblOffset
            // 
            this.lblOffset.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.lblOffset.Location = new Point(98, 84);
            this.lblOffset.Name = "lblOffset";
            this.lblOffset.Size = new Size(57, 22);
            this.lblOffset.Text = "lblOffset";
            // 
            // lblFreq
            // 
            this.lblFreq.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.lblFreq.Location = new Point(161, 84);
            this.lblFreq.Name = "lblFreq";
            this.lblFreq.Size = new Size(74, 22);
            this.lblFreq.Text = "lblFreq";
            // 
            // lblAmp
            // 
            this.lblAmp.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.lblAmp.Location = new Point(241, 84);
            this.lblAmp.Name = "lblAmp";
            this.lblAmp.Size = new Size(74, 22);
            this.lblAmp.Text = "lblAmp";
            // 
            // btnElecOff
            // 
            this.btnElecOff.Font = new Font("Arial", 14F, FontStyle.Regular);
            this.btnElecOff.Location = new Point(117, 110);
            this.btnElecOff.Name = "btnElecOff";
            this.btnElecOff.Size = new Size(38, 28);
            this.btnElecOff.TabIndex = 52;
            this.btnElecOff.Click += new EventHandler(this.btnOffset_Click);
            // 
            // btnResOff
            // 
            this.btnResOff.Font = new Font("Arial", 14F, FontStyle.Regular);
            this.btnResOff.Location = new Point(117, 144);
            this.btnResOff.Name = "btnResOff";
            this.btnResOff.Size = new Size(38, 28);
            this.btnResOff.TabIndex = 59;
            this.btnResOff.Click += new EventHandler(this.btnOffset_Click);
            // 
            // btnMatOff
            // 
            this.btnMatOff.Font = new Font("Arial", 14F, FontStyle.Regular);
            this.btnMatOff.Location = new Point(117, 178);
            this.btnMatOff.Name = "btnMatOff";
            this.btnMatOff.Size = new Size(38, 28);
            this.btnMatOff.TabIndex = 60;
            this.btnMatOff.Click += new EventHandler(this.btnOffset_Click);
            // 
            // btnElecFreqCoeff
            // 
            this.btnElecFreqCoeff.Font = new Font("Arial", 14F, FontStyle.Regular);
            this.btnElecFreqCoeff.Location = new Point(161, 110);
            this.btnElecFreqCoeff.Name = "btnElecFreqCoeff";
            this.btnElecFreqCoeff.Size = new Size(74, 28);
            this.btnElecFreqCoeff.TabIndex = 61;
            this.btnElecFreqCoeff.Click += new EventHandler(this.btnCoeff_Click);
            // 
            // btnResFreqCoeff
            // 
            this.btnResFreqCoeff.Font = new Font("Arial", 14F, FontStyle.Regular);
            this.btnResFreqCoeff.Location = new Point(161, 144);
            this.btnResFreqCoeff.Name = "btnResFreqCoeff";
            this.btnResFreqCoeff.Size = new Size(74, 28);
            this.btnResFreqCoeff.TabIndex = 62;
            this.btnResFreqCoeff.Click += new EventHandler(this.btnCoeff_Click);
            // 
            // btnMatFreqCoeff
            // 
            this.btnMatFreqCoeff.Font = new Font("Arial", 14F, FontStyle.Regular);
            this.btnMatFreqCoeff.Location = new Point(161, 178);
            this.btnMatFreqCoeff.Name = "btnMatFreqCoeff";
            this.btnMatFreqCoeff.Size = new Size(74, 28);
            this.btnMatFreqCoeff.TabIndex = 63;
            this.btnMatFreqCoeff.Click += new EventHandler(this.btnCoeff_Click);
            // 
            // btnElecAmpCoeff
            // 
            this.btnElecAmpCoeff.Font = new Font("Arial", 14F, FontStyle.Regular);
            this.btnElecAmpCoeff.Location = new Point(241, 110);
            this.btnElecAmpCoeff.Name = "btnElecAmpCoeff";
            this.btnElecAmpCoeff.Size = new Size(74, 28);
            this.btnElecAmpCoeff.TabIndex = 64;
            this.btnElecAmpCoeff.Click += new EventHandler(this.btnCoeff_Click);
            // 
            // btnResAmpCoeff
            // 
            this.btnResAmpCoeff.Font = new Font("Arial", 14F, FontStyle.Regular);
            this.btnResAmpCoeff.Location = new Point(241, 144);
            this.btnResAmpCoeff.Name = "btnResAmpCoeff";
            this.btnResAmpCoeff.Size = new Size(74, 28);
            this.btnResAmpCoeff.TabIndex = 65;
            this.btnResAmpCoeff.Click += new EventHandler(this.btnCoeff_Click);
            // 
            // btnMatAmpCoeff
            // 
            this.btnMatAmpCoeff.Font = new Font("Arial", 14F, FontStyle.Regular);
            this.btnMatAmpCoeff.Location = new Point(241, 178);
            this.btnMatAmpCoeff.Name = "btnMatAmpCoeff";
            this.btnMatAmpCoeff.Size = new Size(74, 28);
            this.btnMatAmpCoeff.TabIndex = 66;
            this.btnMatAmpCoeff.Click += new EventHandler(this.btnCoeff_Click);
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new Size(310, 38);
            this.tbTitle.TabIndex = 73;
            // 
            // Sensor5Form
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.btnMatAmpCoeff);
            this.Controls.Add(this.btnResAmpCoeff);
            this.Controls.Add(this.btnElecAmpCoeff);
            this.Controls.Add(this.btnMatFreqCoeff);
            this.Controls.Add(this.btnResFreqCoeff);
            this.Controls.Add(this.btnElecFreqCoeff);
            this.Controls.Add(this.btnMatOff);
            this.Controls.Add(this.btnResOff);
            this.Controls.Add(this.btnElecOff);
            this.Controls.Add(this.lblAmp);
            this.Controls.Add(this.lblFreq);
            this.Controls.Add(this.lblOffset);
            this.Controls.Add(this.lblMat);
            this.Controls.Add(this.lblRes);
            this.Controls.Add(this.lblElec);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnMenu);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "Sensor5Form";
            this.Text = "Sensor5Form";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Hides the form instead of closing it, so the instance and its cached values are kept,
        /// then shows the shared menu form.
        /// </summary>
        private void btnMenu_Click(object sender, EventArgs e)
        {
            this.Hide();
            ClassGlobal.SensorMenu.Show();
        }

        /// <summary>
        /// Points the shared keypad at the tapped offset button, with the decimal point and sign
        /// keys shown. Focus first moves to btnMenu so the tapped button does not keep it. Any
        /// change the keypad then makes to the target's Text is parsed and written by that button's
        /// TextChanged handler.
        /// </summary>
        private void btnOffset_Click(object sender, EventArgs e)
        {
            btnMenu.Focus();
            ClassGlobal.Keypad.Target = (custom.FancyButton)sender;
            ClassGlobal.Keypad.DecimalVisible = true;
            ClassGlobal.Keypad.PlusMinusVisible = true;
            ClassGlobal.Keypad.Show(this);
        }

        /// <summary>
        /// Same keypad set-up as btnOffset_Click, shared by the six coefficient buttons; the cast
        /// holds because only FancyButtons are wired to this handler in InitializeComponent.
        /// </summary>
        private void btnCoeff_Click(object sender, EventArgs e)
        {
            btnMenu.Focus();
            ClassGlobal.Keypad.Target = (custom.FancyButton)sender;
            ClassGlobal.Keypad.PlusMinusVisible = true;
            ClassGlobal.Keypad.DecimalVisible = true;
            ClassGlobal.Keypad.Show(this);
        }

        /// <summary>
        /// Goes on to the shared Sensor3b form, hiding this one so its state stays for a return
        /// visit.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            this.Hide();
            ClassGlobal.Sensor3b.Show();
        }

        /// <summary>
        /// Moves focus to btnMenu, the same step the keypad handlers take before showing the
        /// keypad.
        /// </summary>
        private void losefocus(object sender, EventArgs e)
        {
            btnMenu.Focus();
        }

        // Starts a background write of an edited value unless the form is filling in values
        private void StartSensorWrite(string paramName, Sensor.Parameter paramType, double value, custom.FancyButton control)
        {
            // Skipped while readingconfig is set, so redrawn values are never sent back to the
            // sensor; the caller has already stored the parsed value in its field either way.
            if (!readingconfig)
            {
                SensorWriteData.ParamName = paramName;
                SensorWriteData.ParamType = paramType;
                // ParamValue is the double's plain ToString() in the thread's current culture, not
                // the F1 or F4 display text; a keypad entry of 1.30 is sent as 1.3 written in that
                // culture.
                SensorWriteData.ParamValue = value.ToString();
                SensorWriteData.senderControl = control;
                // Each accepted edit runs on its own thread, so the UI thread does not wait on the
                // sensor link; the thread gets a copy of SensorWriteData taken here and reads
                // ClassGlobal.ConfigSensor when it runs.
                ClassGlobal._SensorWriteData data = SensorWriteData;
                System.Threading.Thread writeThread = new System.Threading.Thread(new System.Threading.ThreadStart(delegate { WriteSensorConfig(data); }));
                writeThread.Start();
            }
        }

        private void btnElecOff_TextChanged(object sender, EventArgs e)
        {
            try
            {
                elecoff = Convert.ToDouble(btnElecOff.Text, ClassGlobal.Culture);
                StartSensorWrite(lblElec.Text + " " + lblOffset.Text, Sensor.Parameter.ElectronicsTemperatureOffset, elecoff, btnElecOff);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Electronics row, frequency column; same parse, store and write pattern as
        /// btnElecOff_TextChanged, with the result kept in elecfreqcoeff.
        /// </summary>
        private void btnElecFreqCoeff_TextChanged(object sender, EventArgs e)
        {
            try
            {
                elecfreqcoeff = Convert.ToDouble(btnElecFreqCoeff.Text, ClassGlobal.Culture);
                StartSensorWrite(lblElec.Text + " " + lblFreq.Text, Sensor.Parameter.ElectronicsFrequencyCoefficient, elecfreqcoeff, btnElecFreqCoeff);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Electronics row, amplitude column; the parsed value goes to elecampcoeff and is written
        /// as ElectronicsAmplitudeCoefficient.
        /// </summary>
        private void btnElecAmpCoeff_TextChanged(object sender, EventArgs e)
        {
            try
            {
                elecampcoeff = Convert.ToDouble(btnElecAmpCoeff.Text, ClassGlobal.Culture);
                StartSensorWrite(lblElec.Text + " " + lblAmp.Text, Sensor.Parameter.ElectronicsAmplitudeCoefficient, elecampcoeff, btnElecAmpCoeff);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Resonator row, offset column; unparsable text leaves resoff unchanged and starts no
        /// write.
        /// </summary>
        private void btnResOff_TextChanged(object sender, EventArgs e)
        {
            try
            {
                resoff = Convert.ToDouble(btnResOff.Text, ClassGlobal.Culture);
                StartSensorWrite(lblRes.Text + " " + lblOffset.Text, Sensor.Parameter.ResonatorTemperatureOffset, resoff, btnResOff);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Resonator row, frequency column; the name sent is the resonator label followed by the
        /// frequency header.
        /// </summary>
        private void btnResFreqCoeff_TextChanged(object sender, EventArgs e)
        {
            try
            {
                resfreqcoeff = Convert.ToDouble(btnResFreqCoeff.Text, ClassGlobal.Culture);
                StartSensorWrite(lblRes.Text + " " + lblFreq.Text, Sensor.Parameter.ResonatorFrequencyCoefficient, resfreqcoeff, btnResFreqCoeff);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Resonator row, amplitude column; stores resampcoeff before StartSensorWrite checks
        /// readingconfig, so the field follows the text even during a redraw.
        /// </summary>
        private void btnResAmpCoeff_TextChanged(object sender, EventArgs e)
        {
            try
            {
                resampcoeff = Convert.ToDouble(btnResAmpCoeff.Text, ClassGlobal.Culture);
                StartSensorWrite(lblRes.Text + " " + lblAmp.Text, Sensor.Parameter.ResonatorAmplitudeCoefficient, resampcoeff, btnResAmpCoeff);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Material row, offset column; same pattern, written as MaterialTemperatureOffset.
        /// </summary>
        private void btnMatOff_TextChanged(object sender, EventArgs e)
        {
            try
            {
                matoff = Convert.ToDouble(btnMatOff.Text, ClassGlobal.Culture);
                StartSensorWrite(lblMat.Text + " " + lblOffset.Text, Sensor.Parameter.MaterialTemperatureOffset, matoff, btnMatOff);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Material row, frequency column; result kept in matfreqcoeff.
        /// </summary>
        private void btnMatFreqCoeff_TextChanged(object sender, EventArgs e)
        {
            try
            {
                matfreqcoeff = Convert.ToDouble(btnMatFreqCoeff.Text, ClassGlobal.Culture);
                StartSensorWrite(lblMat.Text + " " + lblFreq.Text, Sensor.Parameter.MaterialFrequencyCoefficient, matfreqcoeff, btnMatFreqCoeff);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Material row, amplitude column; last of the nine handlers wired in the constructor.
        /// </summary>
        private void btnMatAmpCoeff_TextChanged(object sender, EventArgs e)
        {
            try
            {
                matampcoeff = Convert.ToDouble(btnMatAmpCoeff.Text, ClassGlobal.Culture);
                StartSensorWrite(lblMat.Text + " " + lblAmp.Text, Sensor.Parameter.MaterialAmplitudeCoefficient, matampcoeff, btnMatAmpCoeff);
            }
            catch
            {
            }
        }

        // Change displayed values to other language
        public void SetupControls()
        {
            // Strings come from the FrmSensorConfig3 language resources and are looked up in
            // ClassGlobal.Culture.
            ResourceManager LocRM = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", Assembly.GetExecutingAssembly());
            // Raised before any Text is assigned, because every value-button assignment below
            // fires a TextChanged handler.
            readingconfig = true;
            this.BackColor = ClassGlobal.FormColour;
            // The mouse cursor is hidden only when ClassGlobal.RunningCE is set.
            if (ClassGlobal.RunningCE)
            {
                Cursor.Hide();
            }
            tbTitle.BackColor = this.BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            tbTitle.Text = LocRM.GetString("GBTempCompText", ClassGlobal.Culture);
            // The title bar shows this page as page 2 of 3.
            tbTitle.PageCount = 3;
            tbTitle.PageNumber = 2;

            // Menu and Next take the global font, text and button colours, with BackColor and
            // BaseColor matched to the form.
            btnMenu.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMenu.Text = LocRM.GetString("BtnMenuText", ClassGlobal.Culture);
            btnMenu.MainColour = ClassGlobal.ButtonColour;
            btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = this.BackColor;
            btnMenu.BaseColor = this.BackColor;
            btnMenu.ForeColor = ClassGlobal.ButtonFontColour;

            btnNext.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnNext.Text = LocRM.GetString("BtnNextText", ClassGlobal.Culture);
            btnNext.MainColour = ClassGlobal.ButtonColour;
            btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = this.BackColor;
            btnNext.BaseColor = this.BackColor;
            btnNext.ForeColor = ClassGlobal.ButtonFontColour;

            // Each value button is restyled, then shows its cached value, offsets with one decimal
            // and coefficients with four, or "-" when the value is -90 or lower. For example,
            // elecoff 1.26 shows as "1.3"; btnElecOff_TextChanged then sets elecoff to 1.3, and
            // readingconfig stops the write.
            ConfigureButton(btnElecOff);
            if (elecoff > -90)
            {
                btnElecOff.Text = elecoff.ToString("F1", ClassGlobal.Culture);
            }
            else
            {
                btnElecOff.Text = "-";
            }
            // A button can be tapped only when its value was read and the current user is an
            // Engineer; any other access level sees the value but cannot edit it.
            btnElecOff.Enabled = (elecoff > -90) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            ConfigureButton(btnElecFreqCoeff);
            if (elecfreqcoeff > -90)
            {
                // F4 keeps four decimals, so a coefficient of 0.00012 shows as "0.0001" and the
                // field then holds 0.0001.
                btnElecFreqCoeff.Text = elecfreqcoeff.ToString("F4", ClassGlobal.Culture);
            }
            else
            {
                btnElecFreqCoeff.Text = "-";
            }
            btnElecFreqCoeff.Enabled = (elecfreqcoeff > -90) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            ConfigureButton(btnElecAmpCoeff);
            if (elecampcoeff > -90)
            {
                btnElecAmpCoeff.Text = elecampcoeff.ToString("F4", ClassGlobal.Culture);
            }
            else
            {
                btnElecAmpCoeff.Text = "-";
            }
            btnElecAmpCoeff.Enabled = (elecampcoeff > -90) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            // Resonator row repeats the electronics pattern: F1 for the offset, F4 for both
            // coefficients.
            ConfigureButton(btnResOff);
            if (resoff > -90)
            {
                btnResOff.Text = resoff.ToString("F1", ClassGlobal.Culture);
            }
            else
            {
                btnResOff.Text = "-";
            }
            btnResOff.Enabled = (resoff > -90) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            ConfigureButton(btnResFreqCoeff);
            if (resfreqcoeff > -90)
            {
                btnResFreqCoeff.Text = resfreqcoeff.ToString("F4", ClassGlobal.Culture);
            }
            else
            {
                btnResFreqCoeff.Text = "-";
            }
            btnResFreqCoeff.Enabled = (resfreqcoeff > -90) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            ConfigureButton(btnResAmpCoeff);
            if (resampcoeff > -90)
            {
                btnResAmpCoeff.Text = resampcoeff.ToString("F4", ClassGlobal.Culture);
            }
            else
            {
                btnResAmpCoeff.Text = "-";
            }
            btnResAmpCoeff.Enabled = (resampcoeff > -90) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            // Material row, same rules as the two rows above.
            ConfigureButton(btnMatOff);
            if (matoff > -90)
            {
                btnMatOff.Text = matoff.ToString("F1", ClassGlobal.Culture);
            }
            else
            {
                btnMatOff.Text = "-";
            }
            btnMatOff.Enabled = (matoff > -90) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            ConfigureButton(btnMatFreqCoeff);
            if (matfreqcoeff > -90)
            {
                btnMatFreqCoeff.Text = matfreqcoeff.ToString("F4", ClassGlobal.Culture);
            }
            else
            {
                btnMatFreqCoeff.Text = "-";
            }
            btnMatFreqCoeff.Enabled = (matfreqcoeff > -90) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            ConfigureButton(btnMatAmpCoeff);
            if (matampcoeff > -90)
            {
                btnMatAmpCoeff.Text = matampcoeff.ToString("F4", ClassGlobal.Culture);
            }
            else
            {
                btnMatAmpCoeff.Text = "-";
            }
            btnMatAmpCoeff.Enabled = (matampcoeff > -90) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            lblElec.Text = LocRM.GetString("LblElectronicText", ClassGlobal.Culture);
            lblElec.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblElec.ForeColor = ClassGlobal.ControlFontColour;
            // A row label is enabled when any of its three buttons is. Enabled buttons already
            // require the Engineer level, so the extra access check never changes the result.
            lblElec.Enabled = (btnElecOff.Enabled || btnElecFreqCoeff.Enabled || btnElecAmpCoeff.Enabled) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            lblRes.Text = LocRM.GetString("LblResonatorText", ClassGlobal.Culture);
            lblRes.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblRes.ForeColor = ClassGlobal.ControlFontColour;
            lblRes.Enabled = (btnResOff.Enabled || btnResFreqCoeff.Enabled || btnResAmpCoeff.Enabled) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            lblMat.Text = LocRM.GetString("LblMaterialText", ClassGlobal.Culture);
            lblMat.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblMat.ForeColor = ClassGlobal.ControlFontColour;
            lblMat.Enabled = (btnMatOff.Enabled || btnMatFreqCoeff.Enabled || btnMatAmpCoeff.Enabled) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            lblOffset.Text = LocRM.GetString("LblOffsetText", ClassGlobal.Culture);
            lblOffset.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblOffset.ForeColor = ClassGlobal.ControlFontColour;
            // Column headers follow the same rule, taken over the three buttons in their column.
            lblOffset.Enabled = (btnElecOff.Enabled || btnResOff.Enabled || btnMatOff.Enabled) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            lblFreq.Text = LocRM.GetString("LblFrequencyText", ClassGlobal.Culture);
            lblFreq.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblFreq.ForeColor = ClassGlobal.ControlFontColour;
            lblFreq.Enabled = (btnElecFreqCoeff.Enabled || btnResFreqCoeff.Enabled || btnMatFreqCoeff.Enabled) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            lblAmp.Text = LocRM.GetString("LblAmplitudeText", ClassGlobal.Culture);
            lblAmp.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblAmp.ForeColor = ClassGlobal.ControlFontColour;
            lblAmp.Enabled = (btnElecAmpCoeff.Enabled || btnResAmpCoeff.Enabled || btnMatAmpCoeff.Enabled) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            // Cleared only here, after every Text assignment above has already run its TextChanged
            // handler.
            readingconfig = false;
        }

        // Make button style consistent
        private void ConfigureButton(custom.FancyButton ThisButton)
        {
            // Gives value buttons a flat white look with square corners and a black border on the
            // form's background; SetupControls sets BackColor before calling it, so the buttons
            // pick up the current colour.
            ThisButton.BackColor = this.BackColor;
            ThisButton.BaseColor = this.BackColor;
            ThisButton.MainColour = Color.White;
            ThisButton.PressedColour = Color.White;
            ThisButton.BorderColor = Color.Black;
            ThisButton.CornerSize = new Size(0, 0);
            ThisButton.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
        }

        // Read configuration back from selected sensor
        public void ReadSensorConfig()
        {
            // t snapshots completed plus pending requests before queuing, and i counts re-queued
            // reads. TOut counts 100 ms sleeps, so each wait lasts at most 200 × 100 ms, about 20
            // seconds.
            int t, i;
            int TOut = 200;
            Sensor s;
            // Every control change goes through Invoke with ClassGlobal delegates, which marshals
            // it to the thread that owns the form; nothing here can be tapped while reads are in
            // flight.
            this.Invoke(ClassGlobal.ChangeControlEnable, btnMenu, false);
            this.Invoke(ClassGlobal.ChangeControlEnable, btnNext, false);
            this.Invoke(ClassGlobal.ChangeControlEnable, btnElecAmpCoeff, false);
            this.Invoke(ClassGlobal.ChangeControlEnable, btnElecFreqCoeff, false);
            this.Invoke(ClassGlobal.ChangeControlEnable, btnElecOff, false);
            this.Invoke(ClassGlobal.ChangeControlEnable, btnMatAmpCoeff, false);
            this.Invoke(ClassGlobal.ChangeControlEnable, btnMatFreqCoeff, false);
            this.Invoke(ClassGlobal.ChangeControlEnable, btnMatOff, false);
            this.Invoke(ClassGlobal.ChangeControlEnable, btnResAmpCoeff, false);
            this.Invoke(ClassGlobal.ChangeControlEnable, btnResFreqCoeff, false);
            this.Invoke(ClassGlobal.ChangeControlEnable, btnResOff, false);
            // Set so the Text changes made below start no writes. It is cleared after the catch,
            // so a failure inside the try still ends the read state.
            readingconfig = true;
            try
            {
                // An index outside SensorList, or any other exception before the last control
                // update, lands in the empty catch. Menu and Next are re-enabled afterwards, but
                // value buttons not yet reached stay disabled.
                s = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                // Example: with 40 requests complete and 2 pending, t is 42, and the loop below
                // waits until 51 are complete, which covers the nine reads queued here.
                t = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.ElectronicsTemperatureOffset, "");
                SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.ResonatorTemperatureOffset, "");
                SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.MaterialTemperatureOffset, "");
                SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.ElectronicsFrequencyCoefficient, "");
                SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.ResonatorFrequencyCoefficient, "");
                SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.MaterialFrequencyCoefficient, "");
                SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.ElectronicsAmplitudeCoefficient, "");
                SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.ResonatorAmplitudeCoefficient, "");
                SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.MaterialAmplitudeCoefficient, "");
                // Stops when the count is reached or after 200 sleeps. A timeout is not reported;
                // whatever values the sensor object holds at that point are used.
                while ((SensorComms.RequestsComplete < (t + 9)) && TOut > 0)
                {
                    System.Threading.Thread.Sleep(100);
                    TOut--;
                }
                // Second pass: any parameter still at -90 or below is queued again and counted in
                // i, and the 20 second budget starts over.
                t = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                i = 0;
                TOut = 200;
                if (s.ElectronicsTemperatureOffset < -90)
                {
                    SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.ElectronicsTemperatureOffset, "");
                    i++;
                }
                if (s.ResonatorTemperatureOffset < -90)
                {
                    SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.ResonatorTemperatureOffset, "");
                    i++;
                }
                if (s.MaterialTemperatureOffset < -90)
                {
                    SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.MaterialTemperatureOffset, "");
                    i++;
                }
                if (s.ElectronicsFrequencyCoefficient < -90)
                {
                    SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.ElectronicsFrequencyCoefficient, "");
                    i++;
                }
                if (s.ResonatorFrequencyCoefficient < -90)
                {
                    SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.ResonatorFrequencyCoefficient, "");
                    i++;
                }
                if (s.MaterialFrequencyCoefficient < -90)
                {
                    SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.MaterialFrequencyCoefficient, "");
                    i++;
                }
                if (s.ElectronicsAmplitudeCoefficient < -90)
                {
                    SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.ElectronicsAmplitudeCoefficient, "");
                    i++;
                }
                if (s.ResonatorAmplitudeCoefficient < -90)
                {
                    SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.ResonatorAmplitudeCoefficient, "");
                    i++;
                }
                if (s.MaterialAmplitudeCoefficient < -90)
                {
                    SensorComms.AddRequest(s, HydroLink.MessageType.Read, Sensor.Parameter.MaterialAmplitudeCoefficient, "");
                    i++;
                }
                // With i at 0 the target is t itself, so this loop only waits for requests that
                // were already pending when t was taken.
                while ((SensorComms.RequestsComplete < (t + i)) && TOut > 0)
                {
                    System.Threading.Thread.Sleep(100);
                    TOut--;
                }

                // Each value is copied into its field and shown with the same format and Engineer
                // rule as SetupControls. On success its row and column labels are enabled; on
                // failure the button shows "-" and is disabled, and the labels are left as they
                // were.
                elecoff = s.ElectronicsTemperatureOffset;
                if (elecoff > -90)
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnElecOff, elecoff.ToString("F1", ClassGlobal.Culture));
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnElecOff, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer));
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblElec, true);
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblOffset, true);
                }
                else
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnElecOff, "-");
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnElecOff, false);
                }
                resoff = s.ResonatorTemperatureOffset;
                if (resoff > -90)
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnResOff, resoff.ToString("F1", ClassGlobal.Culture));
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnResOff, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer));
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblRes, true);
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblOffset, true);
                }
                else
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnResOff, "-");
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnResOff, false);
                }
                matoff = s.MaterialTemperatureOffset;
                if (matoff > -90)
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnMatOff, matoff.ToString("F1", ClassGlobal.Culture));
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnMatOff, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer));
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblMat, true);
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblOffset, true);
                }
                else
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnMatOff, "-");
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnMatOff, false);
                }
                // Frequency coefficients follow, in electronics, resonator, material order, shown
                // with four decimals.
                elecfreqcoeff = s.ElectronicsFrequencyCoefficient;
                if (elecfreqcoeff > -90)
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnElecFreqCoeff, elecfreqcoeff.ToString("F4", ClassGlobal.Culture));
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnElecFreqCoeff, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer));
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblElec, true);
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblFreq, true);
                }
                else
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnElecFreqCoeff, "-");
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnElecFreqCoeff, false);
                }
                resfreqcoeff = s.ResonatorFrequencyCoefficient;
                if (resfreqcoeff > -90)
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnResFreqCoeff, resfreqcoeff.ToString("F4", ClassGlobal.Culture));
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnResFreqCoeff, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer));
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblRes, true);
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblFreq, true);
                }
                else
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnResFreqCoeff, "-");
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnResFreqCoeff, false);
                }
                matfreqcoeff = s.MaterialFrequencyCoefficient;
                if (matfreqcoeff > -90)
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnMatFreqCoeff, matfreqcoeff.ToString("F4", ClassGlobal.Culture));
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnMatFreqCoeff, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer));
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblMat, true);
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblFreq, true);
                }
                else
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnMatFreqCoeff, "-");
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnMatFreqCoeff, false);
                }
                // Amplitude coefficients come last, with the same four-decimal format and enable
                // rules.
                elecampcoeff = s.ElectronicsAmplitudeCoefficient;
                if (elecampcoeff > -90)
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnElecAmpCoeff, elecampcoeff.ToString("F4", ClassGlobal.Culture));
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnElecAmpCoeff, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer));
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblElec, true);
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblAmp, true);
                }
                else
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnElecAmpCoeff, "-");
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnElecAmpCoeff, false);
                }
                resampcoeff = s.ResonatorAmplitudeCoefficient;
                if (resampcoeff > -90)
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnResAmpCoeff, resampcoeff.ToString("F4", ClassGlobal.Culture));
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnResAmpCoeff, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer));
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblRes, true);
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblAmp, true);
                }
                else
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnResAmpCoeff, "-");
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnResAmpCoeff, false);
                }
                matampcoeff = s.MaterialAmplitudeCoefficient;
                if (matampcoeff > -90)
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnMatAmpCoeff, matampcoeff.ToString("F4", ClassGlobal.Culture));
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnMatAmpCoeff, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer));
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblMat, true);
                    this.Invoke(ClassGlobal.ChangeControlEnable, lblAmp, true);
                }
                else
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, btnMatAmpCoeff, "-");
                    this.Invoke(ClassGlobal.ChangeControlEnable, btnMatAmpCoeff, false);
                }
            }
            catch
            {
            }
            // Menu and Next are re-enabled whether the reads succeeded or not; the value buttons
            // keep whatever state the try block left them in.
            this.Invoke(ClassGlobal.ChangeControlEnable, btnMenu, true);
            this.Invoke(ClassGlobal.ChangeControlEnable, btnNext, true);
            readingconfig = false;
        }

        // Writes a parameter to the sensor
        private void WriteSensorConfig(ClassGlobal._SensorWriteData data)
        {
            // Writes only when ConfigSensor is 0 to 15; any other index, such as -1, sends nothing
            // and shows nothing.
            if (ClassGlobal.ConfigSensor > -1 && ClassGlobal.ConfigSensor < 16)
            {
                Sensor s = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                // The sensor is looked up when this thread runs, so the write goes to whichever
                // sensor ConfigSensor names at that moment, along with the label-based name and
                // the edited control.
                SensorComms.WriteSensorParameter(s, data.ParamName, data.ParamType, data.ParamValue, data.senderControl);
            }
        }
    }
}
