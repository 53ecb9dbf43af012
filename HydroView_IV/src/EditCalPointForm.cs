/*
 * Edits one calibration point in a borderless pop-up form that is hidden rather than closed, so
 * the same instance is reused. SetupControls applies theme colours, fonts and captions, and Show
 * then fills the boxes from the point and the configured sensor. The on-screen keypads change
 * button text, and Button_TextChanged copies every box back into WorkingPoint whenever any of them
 * changes. Caller acts as the write-back switch: it is null while Show fills the boxes and after a
 * delete, so those text changes never reach the point. OK and Delete both end in btnOK_Click,
 * which notifies the caller and the calibration editor.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using CustomControls;
using HydroView_IV.Classes;
using SensorClass;

namespace HydroView_IV
{
    public partial class EditCalPointForm : Form
    {
        /// <summary>
        /// The point being edited. Button_TextChanged and btnDelete_Click write into it; its
        /// Unscaled array is indexed from 0 to 5, so it must hold at least six entries.
        /// </summary>
        ClassCalibrations._calpoint WorkingPoint;
        /// <summary>
        /// Display that opened the dialog. It is non-null only after Show has finished filling the
        /// controls, and Button_TextChanged writes nothing while it is null.
        /// </summary>
        ucCalPointDisplay Caller;
        /// <summary>
        /// True when Show filled the F box from Unscaled slot 0 rather than slot 5.
        /// </summary>
        bool FShowsSlot0;

        public EditCalPointForm()
        {
            // The TextChanged handlers are attached only after the designer has set the initial
            // texts, so those assignments never reach Button_TextChanged.
            InitializeComponent();

            // All five input buttons share one handler, which rereads every box rather than just
            // the one that changed.
            btnNote.TextChanged += new System.EventHandler(Button_TextChanged);
            btnMoistureValue.TextChanged += new System.EventHandler(Button_TextChanged);
            btnUnscaledF.TextChanged += new System.EventHandler(Button_TextChanged);
            btnUnscaledV.TextChanged += new System.EventHandler(Button_TextChanged);
            btnUnscaledE.TextChanged += new System.EventHandler(Button_TextChanged);

        }

        /// <summary>
        /// Show the edit cal point dialog
        /// </summary>
        public void Show(ClassCalibrations._calpoint PointToEdit, int CalType, ucCalPointDisplay Sender)
        {
            // Captions for the note placeholder and the moisture label come from the sensor-setup
            // string table.
            ResourceManager Languages = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            // Cleared before any Text is assigned below, so the TextChanged events raised while
            // the boxes are filled do not write partly loaded values back into the point.
            Caller = null;
            WorkingPoint = PointToEdit;

            // TimeStamp counts minutes from this base moment. For example, 90 adds an hour and a
            // half, giving 01:30 on the base day.
            DateTime timestamp = new DateTime(2000, 1, 1, 0, 0, 0);
            timestamp = timestamp.AddMinutes(PointToEdit.TimeStamp);

            // The time part is built from separate hour and minute fields joined by the culture's
            // own time separator, always as a 24-hour value.
            tbDateTime.Text = timestamp.ToString("d", ClassGlobal.Culture) + " " + timestamp.ToString("HH");
            tbDateTime.Text += ClassGlobal.Culture.DateTimeFormat.TimeSeparator + timestamp.ToString("mm");
            // A null note is normalised to empty on the point itself, so later comparisons with ""
            // hold.
            if (PointToEdit.Note == null) PointToEdit.Note = "";
            // The note's ForeColor doubles as a flag. ControlFontColour means real note text,
            // while DarkCyan italic marks the placeholder that btnNote_Click clears and
            // Button_TextChanged ignores.
            if (PointToEdit.Note != "")
            {
                btnNote.Text = PointToEdit.Note;
                //Change font color if there is a note, otherwise use default
                btnNote.ForeColor = ClassGlobal.ControlFontColour;
                btnNote.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            }
            else
            {
                btnNote.Text = Languages.GetString("NoteText", ClassGlobal.Culture);
                btnNote.ForeColor = System.Drawing.Color.DarkCyan;
                btnNote.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Italic);
            }
            btnNote.Enabled = true;

            //Use the sensor config to determine what unscaled values to show
            if (PointToEdit.Moisture > -90)
                btnMoistureValue.Text = PointToEdit.Moisture.ToString("F1", ClassGlobal.Culture);
            else
                btnMoistureValue.Text = "";
            btnMoistureValue.Enabled = true;
            // If there is no sensor at ConfigSensor, the switch is skipped and the unscaled boxes
            // keep the text and visibility left from the previous Show.
            if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor] != null)
            {
                // CustomConfigs decides which Unscaled slots appear. This group maps F, V and E to
                // slots 0, 2 and 3, SMT100M maps F alone to slot 0, and every other config maps F
                // alone to slot 5.
                switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                {
                    case Sensor.SensorConfig.THERMOCOUPLE:     //5
                    case Sensor.SensorConfig.TMP:              //10
                    case Sensor.SensorConfig.IRT2:             //11
                    case Sensor.SensorConfig.TMP_SMAG:         //12
                    case Sensor.SensorConfig.TMP2:             //15
                    case Sensor.SensorConfig.IRT_E300:         //17
                    case Sensor.SensorConfig.TMPBODY_A9:       //21
                    case Sensor.SensorConfig.TMP_EXT:          //23
                    case Sensor.SensorConfig.SMTANALOG:        //24
                    case Sensor.SensorConfig.TMPPLUG:	        //25
                        // Unscaled values appear only when greater than zero, so a stored 0 shows
                        // as an empty box. Button_TextChanged writes an empty box back as 0.
                        if (PointToEdit.Unscaled[0] > 0)
                            btnUnscaledF.Text = PointToEdit.Unscaled[0].ToString("F1", ClassGlobal.Culture);
                        else
                            btnUnscaledF.Text = "";
                        btnUnscaledF.Visible = true;
                        btnUnscaledF.Enabled = true;
                        // With CalType 3 only the F box remains. Its label and the V and E rows
                        // are hidden, and Button_TextChanged then zeroes slots 2 and 3 because it
                        // keys on label visibility.
                        lblF.Visible = (CalType != 3);
                        FShowsSlot0 = true;

                        if (PointToEdit.Unscaled[2] > 0)
                            btnUnscaledV.Text = PointToEdit.Unscaled[2].ToString("F1", ClassGlobal.Culture);
                        else
                            btnUnscaledV.Text = "";
                        lblV.Visible = btnUnscaledV.Visible = (CalType != 3);
                        btnUnscaledV.Enabled = true;

                        if (PointToEdit.Unscaled[3] > 0)
                            btnUnscaledE.Text = PointToEdit.Unscaled[3].ToString("F1", ClassGlobal.Culture);
                        else
                            btnUnscaledE.Text = "";
                        lblE.Visible = btnUnscaledE.Visible = (CalType != 3);
                        btnUnscaledE.Enabled = true;
                        break;
                    // Uses slot 0 like the group above, but never shows labels or the V and E
                    // rows.
                    case Sensor.SensorConfig.SMT100M:          //3
                        FShowsSlot0 = true;
                        if (PointToEdit.Unscaled[0] > 0)
                            btnUnscaledF.Text = PointToEdit.Unscaled[0].ToString("F1", ClassGlobal.Culture);
                        else
                            btnUnscaledF.Text = "";
                        btnUnscaledF.Visible = true;
                        btnUnscaledF.Enabled = true;
                        lblF.Visible = false;
                        btnUnscaledV.Visible = false;
                        lblV.Visible = false;
                        btnUnscaledE.Visible = false;
                        lblE.Visible = false;
                        break;
                    case Sensor.SensorConfig.SMT100:	        //4
                    case Sensor.SensorConfig.SMT100_H:	        //13
                    case Sensor.SensorConfig.SMT_pFDR:             //14
                    case Sensor.SensorConfig.SMT50_H:        //16
                    case Sensor.SensorConfig.SMT_MATRIC:      //18
                    case Sensor.SensorConfig.SMTANIWAA:	        //19
                    case Sensor.SensorConfig.SMTTURGOR:	        //20
                    case Sensor.SensorConfig.SMTAPAZ:	        //22
                    // Any config not listed above falls through to here, showing slot 5 in the F
                    // box.
                    default:
                        FShowsSlot0 = false;
                        if (PointToEdit.Unscaled[5] > 0)
                            btnUnscaledF.Text = PointToEdit.Unscaled[5].ToString("F1", ClassGlobal.Culture);
                        else
                            btnUnscaledF.Text = "";
                        btnUnscaledF.Visible = true;
                        btnUnscaledF.Enabled = true;
                        lblF.Visible = false;
                        btnUnscaledV.Visible = false;
                        lblV.Visible = false;
                        btnUnscaledE.Visible = false;
                        lblE.Visible = false;
                        break;

                }
            }

            // CalType 3 replaces the moisture caption with a different resource string. Other
            // types restore the default, which also undoes a CalType 3 caption left from an
            // earlier Show.
            if (CalType == 3)
                lblMoisture.Text = Languages.GetString("CBOPVarHText", ClassGlobal.Culture);
            else
                lblMoisture.Text = Languages.GetString("LblMoistureText", ClassGlobal.Culture);

            btnDelete.Enabled = true;

            // Set last, so write-back starts only after every box holds the point's own values.
            Caller = Sender;

            this.Show();
        }

        /// <summary>
        /// A note entry has been requested.  
        /// </summary>
        void btnNote_Click(object sender, EventArgs e)
        {
            // A colour other than ControlFontColour means the placeholder is showing, so it is
            // cleared first. Text is emptied before ForeColor changes, so the TextChanged raised
            // here still sees the placeholder colour and does not copy the note.
            if (((FancyButton)sender).ForeColor != ClassGlobal.ControlFontColour)
            {
                ((FancyButton)sender).Text = "";
                ((FancyButton)sender).ForeColor = ClassGlobal.ControlFontColour;
                ((FancyButton)sender).Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            }

            // The clicked button becomes the alpha keypad's Target, and the keypad opens with this
            // form as its owner.
            ClassGlobal.AlphaKeypad.Target = (Control)sender;
            ClassGlobal.AlphaKeypad.Show(this);
        }

        /// <summary>
        /// A numeric input box has been clicked so bring up the keypad
        /// </summary>
        void NumericBox_Click(object sender, EventArgs e)
        {
            // One handler serves the moisture box and all three unscaled boxes. A decimal point is
            // allowed but the sign key is hidden, which fits the display rule that only values
            // above zero appear.
            ClassGlobal.Keypad.Target = (Control)sender;
            ClassGlobal.Keypad.DecimalVisible = true;
            ClassGlobal.Keypad.PlusMinusVisible = false;
            ClassGlobal.Keypad.Show(this);
        }

        void Button_TextChanged(object sender, EventArgs e)
        {
            if (Caller != null)
            {
                if (btnMoistureValue.Text != "")
                    WorkingPoint.Moisture = Convert.ToDouble(btnMoistureValue.Text, ClassGlobal.Culture);
                else
                    WorkingPoint.Moisture = 0;

                // Label visibility stands for whether the V and E rows are in use, so hidden rows
                // always store 0 whatever text their box still holds.
                if (lblV.Visible && btnUnscaledV.Text != "")
                    WorkingPoint.Unscaled[2] = Convert.ToDouble(btnUnscaledV.Text, ClassGlobal.Culture);
                else
                    WorkingPoint.Unscaled[2] = 0;

                if (lblE.Visible && btnUnscaledE.Text != "")
                    WorkingPoint.Unscaled[3] = Convert.ToDouble(btnUnscaledE.Text, ClassGlobal.Culture);
                else
                    WorkingPoint.Unscaled[3] = 0;

                // Chooses which slot the F box feeds: slot 0 when lblF is shown, Show filled it from
                // slot 0, or the config is one of the three named here, otherwise slot 5. This must
                // stay in step with the slot Show chose for the same config. A missing sensor entry
                // matches none of the three.
                if (lblF.Visible || FShowsSlot0 ||
                    ClassGlobal.SensorList[ClassGlobal.ConfigSensor]?.CustomConfigs == Sensor.SensorConfig.SMT100M ||
                    ClassGlobal.SensorList[ClassGlobal.ConfigSensor]?.CustomConfigs == Sensor.SensorConfig.IRT_E300 ||
                    ClassGlobal.SensorList[ClassGlobal.ConfigSensor]?.CustomConfigs == Sensor.SensorConfig.TMP2)
                {
                    /*The F box holds unscaled[0].  If it contains a number then update unscaled[0].  Otherwise, set unscaled[0] to be 0*/
                    if (btnUnscaledF.Text != "")
                        WorkingPoint.Unscaled[0] = Convert.ToDouble(btnUnscaledF.Text, ClassGlobal.Culture);
                    else
                        WorkingPoint.Unscaled[0] = 0;
                }
                else
                {
                    /*The F box holds unscaled[5].  If the F box contains a number then update unscaled[5].  Otherwise, set unscaled[5] to be 0*/
                    if (btnUnscaledF.Text != "")
                        WorkingPoint.Unscaled[5] = Convert.ToDouble(btnUnscaledF.Text, ClassGlobal.Culture);
                    else
                        WorkingPoint.Unscaled[5] = 0;
                }

                // The placeholder colour means the user never entered a note, so the point's note
                // is left as it is.
                if (btnNote.ForeColor == ClassGlobal.ControlFontColour)
                {
                    // Stored notes are cut to 12 characters, so a 15-character entry keeps only
                    // its first 12.
                    if (btnNote.Text.Length > 12)
                        WorkingPoint.Note = btnNote.Text.Substring(0, 12);
                    else
                        WorkingPoint.Note = btnNote.Text;
                }
            }
        }

        /// <summary>
        /// Shared closing path for OK and Delete. Delete calls it with a null sender, which this
        /// method never reads.
        /// </summary>
        void btnOK_Click(object sender, EventArgs e)
        {
            if (Caller != null)
            {
                /*Update the calibration point in case it was moved OR changed.*/
                Caller.UpdateValues();
            }

            // Sets the flag that asks for the calibration coefficients to be calculated again
            // after any edit or delete.
            ClassCalibrations.CoeffCalcReq = true;

            // Adds a new calibration point to EditCalibration2 only when FindBlankLine returns
            // false.
            if (ClassGlobal.EditCalibration2.FindBlankLine() == false)
                ClassGlobal.EditCalibration2.AddCalPoint();

            // Re-enables EditCalibration2. The form is then hidden rather than disposed, so the
            // next Show reuses it.
            ClassGlobal.EditCalibration2.Enabled = true;
            this.Hide();
        }

        void frmEditCalPoint_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // The form has no border, so its bevel is drawn on every paint.
            ClassGlobal.DrawFormBevel(this, e);
        }

        void btnDelete_Click(object sender, EventArgs e)
        {
            // The delete prompt uses the message-box string table.
            ResourceManager Languages = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            // Only a Yes answer changes anything; No leaves the point and the dialog untouched.
            if (ClassGlobal.CustomMessageBox.Show(this, Languages.GetString("DeletePointText", ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Clears Include and every field, including all six Unscaled slots, then rebuilds
                // the points list from the zeroed data.
                WorkingPoint.Include = 0;
                WorkingPoint.Note = "";
                WorkingPoint.TimeStamp = 0;
                WorkingPoint.Unscaled[0] = 0;
                WorkingPoint.Unscaled[1] = 0;
                WorkingPoint.Unscaled[2] = 0;
                WorkingPoint.Unscaled[3] = 0;
                WorkingPoint.Unscaled[4] = 0;
                WorkingPoint.Unscaled[5] = 0;
                WorkingPoint.Moisture = 0;
                // Cleared before SetupPointsList and btnOK_Click, so Caller.UpdateValues is
                // skipped and later text changes cannot write the old values back.
                Caller = null;
                ClassGlobal.EditCalibration2.SetupPointsList();
                btnOK_Click(null, new EventArgs());
            }
        }

        /*Local Declarations*/
        FancyButton btnOK;
        /// <summary>
        /// The control fields that InitializeComponent creates and places; SetupControls and Show
        /// restyle and refill them.
        /// </summary>
        FancyButton btnDelete;
        TextBox tbDateTime;
        FancyButton btnNote;
        Label lblUnscaled;
        Label lblMoisture;
        FancyButton btnMoistureValue;
        Label lblF;
        Label lblV;
        Label lblE;
        FancyButton btnUnscaledF;
        FancyButton btnUnscaledV;
        FancyButton btnUnscaledE;
        ucTitleBar tbTitle;

        /// <summary>
        /// Must run before Show. Running it afterwards would give btnNote ControlFontColour, so a
        /// showing placeholder would be saved as a real note, and it would reset a CalType 3
        /// moisture caption.
        /// </summary>
        public void SetupControls()
        {
            ResourceManager Languages = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            ResourceManager Languages2 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            BackColor = ClassGlobal.PopupColour;
            // The mouse cursor is hidden only when RunningCE is true.
            if (ClassGlobal.RunningCE == true)
            {
                Cursor.Hide();
            }
            /******************************************
            * Form Specific Code
            ******************************************/

            tbTitle.BackColor = BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            // The title comes from the sensor-setup table, while the OK and Delete captions come
            // from the message-box table.
            tbTitle.Text = Languages2.GetString("LblEditCalibrationPointText", ClassGlobal.Culture);
            tbTitle.ShowPageTrack = false;

            btnOK.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnOK.Text = Languages.GetString("BtnOKText", ClassGlobal.Culture);
            btnOK.MainColour = ClassGlobal.ButtonColour;
            btnOK.PressedColour = ClassGlobal.ButtonPressedColour;
            btnOK.BackColor = BackColor;
            btnOK.BaseColor = BackColor;
            btnOK.ForeColor = ClassGlobal.ButtonFontColour;

            btnDelete.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnDelete.Text = Languages.GetString("BtnDeleteText", ClassGlobal.Culture);
            btnDelete.MainColour = ClassGlobal.ButtonColour;
            btnDelete.PressedColour = ClassGlobal.ButtonPressedColour;
            btnDelete.BackColor = BackColor;
            btnDelete.BaseColor = BackColor;
            btnDelete.ForeColor = ClassGlobal.ButtonFontColour;

            lblUnscaled.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            lblUnscaled.Text = Languages2.GetString("LblUnscaledText", ClassGlobal.Culture);
            lblUnscaled.BackColor = BackColor;
            lblUnscaled.ForeColor = ClassGlobal.ButtonFontColour;

            lblMoisture.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            lblMoisture.Text = Languages2.GetString("LblMoistureText", ClassGlobal.Culture);
            lblMoisture.BackColor = BackColor;
            lblMoisture.ForeColor = ClassGlobal.ButtonFontColour;

            tbDateTime.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            tbDateTime.BackColor = System.Drawing.Color.White;
            tbDateTime.ForeColor = ClassGlobal.ControlFontColour;
            // The timestamp box is disabled, which makes it read-only; Show sets its text
            // directly.
            tbDateTime.Enabled = false;

            btnNote.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            // The input buttons have white faces, a black border and zero corner size, so they
            // look like plain text boxes while still opening the keypads when touched.
            btnNote.MainColour = System.Drawing.Color.White;
            btnNote.PressedColour = System.Drawing.Color.White;
            btnNote.BackColor = BackColor;
            btnNote.BaseColor = BackColor;
            btnNote.ForeColor = ClassGlobal.ControlFontColour;
            btnNote.BorderColor = System.Drawing.Color.Black;
            // Zero corner size removes the rounded corners that btnOK and btnDelete keep from the
            // designer.
            btnNote.CornerSize = new System.Drawing.Size(0, 0);

            btnMoistureValue.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnMoistureValue.MainColour = System.Drawing.Color.White;
            btnMoistureValue.PressedColour = System.Drawing.Color.White;
            btnMoistureValue.BackColor = BackColor;
            btnMoistureValue.BaseColor = BackColor;
            btnMoistureValue.ForeColor = ClassGlobal.ControlFontColour;
            btnMoistureValue.BorderColor = System.Drawing.Color.Black;
            btnMoistureValue.CornerSize = new System.Drawing.Size(0, 0);

            // The F, V and E boxes are styled alike, and Show alone decides which of them are
            // visible.
            btnUnscaledF.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnUnscaledF.MainColour = System.Drawing.Color.White;
            btnUnscaledF.PressedColour = System.Drawing.Color.White;
            btnUnscaledF.BackColor = BackColor;
            btnUnscaledF.BaseColor = BackColor;
            btnUnscaledF.ForeColor = ClassGlobal.ControlFontColour;
            btnUnscaledF.BorderColor = System.Drawing.Color.Black;
            btnUnscaledF.CornerSize = new System.Drawing.Size(0, 0);

            btnUnscaledV.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnUnscaledV.MainColour = System.Drawing.Color.White;
            btnUnscaledV.PressedColour = System.Drawing.Color.White;
            btnUnscaledV.BackColor = BackColor;
            btnUnscaledV.BaseColor = BackColor;
            btnUnscaledV.ForeColor = ClassGlobal.ControlFontColour;
            btnUnscaledV.BorderColor = System.Drawing.Color.Black;
            btnUnscaledV.CornerSize = new System.Drawing.Size(0, 0);

            btnUnscaledE.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            btnUnscaledE.MainColour = System.Drawing.Color.White;
            btnUnscaledE.PressedColour = System.Drawing.Color.White;
            btnUnscaledE.BackColor = BackColor;
            btnUnscaledE.BaseColor = BackColor;
            btnUnscaledE.ForeColor = ClassGlobal.ControlFontColour;
            btnUnscaledE.BorderColor = System.Drawing.Color.Black;
            btnUnscaledE.CornerSize = new System.Drawing.Size(0, 0);


        }

    }
}
