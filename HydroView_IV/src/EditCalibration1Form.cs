/*
 * Lets a touch-screen user edit one calibration in a private working copy, then save it and
 * optionally send it to the connected sensor. Show copies the caller's calibration into editingcal
 * and forces the measurement mode to suit the configured sensor. It then compares the copy with
 * the calibration read back from the sensor, offers to adopt the sensor's values, and only then
 * fills the controls. The type, rules and mode handlers change editingcal, rerun the coefficient
 * calculation and rule checks held by ClassGlobal.EditCalibration3, and redisplay the coefficients
 * for the current mode. OK stores editingcal in the database and, when it is the sensor's current
 * calibration, copies it into ClassCalibrations.CurrentSensorCalibration and starts background
 * writes to the sensor; Cancel discards the edit and removes a new calibration.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using HydroView_IV.Classes;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace HydroView_IV
{
    /// <summary>
    /// First of three calibration pages: the title bar is set to page 1 of 3, and Edit Points hands
    /// editingcal on to ClassGlobal.EditCalibration2. The caller's calibration is never edited
    /// directly; all changes collect in editingcal until OK or Cancel.
    /// </summary>
    public class EditCalibration1Form : Form
    {
        /// <summary>
        /// The mode box offers Factory, Referenced and Scaled, the CalMode slots of F, V and E.
        /// </summary>
        enum MeasuringMode
        {
            Factory = ClassCalibrations.cCalStateFrequency, PreviousCal = ClassCalibrations.cCalStateAmps,
            Referecned = ClassCalibrations.cCalStateVolts, Scaled = ClassCalibrations.cCalStateExternal,
            Analogue = ClassCalibrations.cCalStateInternal
        }
        enum CalTypes { Linear = 1, Quadratic, Brix }
                
        
#region "variables"

        /// <summary>
        /// True when editingcal has the same CalNum as the configured sensor's current calibration
        /// and the sensor entry exists. Show sets it, and btnOK_Click uses it to decide whether to
        /// offer writing the edit back to the sensor.
        /// </summary>
        bool EditingSensorCal;
        /// <summary>
        /// Copied from Show's NewCalibration argument, and only when Show receives a non-null
        /// calibration. When true, Cancel deletes the calibration from the database by its CalNum
        /// instead of only leaving the page.
        /// </summary>
        bool newcal=false;
        private System.ComponentModel.IContainer components;
        private CustomControls.FancyButton btnOK;
        private CustomControls.FancyButton btnCancel;
        private Label lblName;
        private Label lblCalType;
        private Label lblCalRules;
        private Label lblA;
        private Label lblC;
        private Label lblB;
        private Label lblD;
        private CustomControls.FancyButton btnEditPoints;
        public TextBox tbA;
        public TextBox tbC;
        public TextBox tbB;
        public TextBox tbD;
        private CustomControls.SelectionBox sbCaltype;
        private ucTitleBar tbTitle;
        private Label lblTolerance;
        private CustomControls.FancyButton btnTolerance;
        private CustomControls.SelectionBox sbCalRules;
        private CustomControls.FancyButton btnName;
        /// <summary>
        /// Working copy edited by every handler on this form and passed by ref to the coefficient
        /// and rule methods. It is created once with the form and refilled on each Show rather than
        /// replaced. Its coefficient arrays are used at indexes 0 to 5, and CalMode picks which
        /// slot the A to D boxes show and tbD writes into.
        /// </summary>
        private Classes.ClassCalibrations._cal editingcal = new Classes.ClassCalibrations._cal();
        private CustomControls.SelectionBox sbMode;
        private Label lblMode;
#endregion
        public EditCalibration1Form()
        {
            InitializeComponent();

            // btnTolerance's TextChanged is wired here rather than in InitializeComponent; without
            // it, keypad entries into the tolerance button would never reach editingcal.Tolerance.
            btnTolerance.TextChanged +=new EventHandler(btnTolerance_TextChanged);

        }

        /// <summary>
        /// Loads a calibration into the form and shows it, in a fixed order: copy, coerce the mode
        /// for the sensor, compare with the sensor's own calibration and possibly replace the copy,
        /// then fill the controls from editingcal. A null CalibrationToEdit skips all of that, so
        /// editingcal and newcal keep their previous contents and only the mode box and coefficient
        /// boxes are refreshed.
        /// </summary>
        public void Show(bool NewCalibration, Classes.ClassCalibrations._cal CalibrationToEdit)
        {
            //prepare resource managers
            ResourceManager resMan;
            ResourceManager resMan1;
            // resMan supplies message-box prompts; resMan1 supplies sensor-configuration texts
            // such as the Linear and Quadratic type names.
            resMan = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());
            resMan1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", Assembly.GetExecutingAssembly());

            if (CalibrationToEdit != null)
            {
                newcal = NewCalibration;
                editingcal.CalGUID = CalibrationToEdit.CalGUID;
                editingcal.CalMode = CalibrationToEdit.CalMode;
                editingcal.CalName = CalibrationToEdit.CalName;
                editingcal.CalNum = CalibrationToEdit.CalNum;
                editingcal.CalRules = CalibrationToEdit.CalRules;
                editingcal.CalType = CalibrationToEdit.CalType; 

                int i;
                // Copies all six slots of each of A, B, C and D element by element. Only array
                // elements are assigned, never the array references, so editingcal's arrays are
                // not shared with the caller's.
                for (i = 0; i < 6; i++)
                {
                    editingcal.CoeffA[i] = CalibrationToEdit.CoeffA[i];
                    editingcal.CoeffB[i] = CalibrationToEdit.CoeffB[i];
                    editingcal.CoeffC[i] = CalibrationToEdit.CoeffC[i];
                    editingcal.CoeffD[i] = CalibrationToEdit.CoeffD[i];
                }
                editingcal.SensorNode = CalibrationToEdit.SensorNode;
                editingcal.Tolerance = CalibrationToEdit.Tolerance;

                //make sure the measurement mode suits the configured sensor
                if (ClassGlobal.ConfigSensor > -1 && ClassGlobal.SensorList[ClassGlobal.ConfigSensor] != null)
                {
                    // Coerces CalMode to a value this configuration accepts. The first group keeps
                    // modes 0 to 4 and turns anything outside that range into Factory; for
                    // example, a stored CalMode of 5 becomes Factory, while 2 is kept. Every
                    // configuration not listed falls to the default and uses slot 5.
                    switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                    {
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSPV:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSPVRev002:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSPVCurrentLoop:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSiliconSDI12:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12Silicon:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12Silicon2:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSiliconCurrentLoop:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSiliconRev002:
                            if (editingcal.CalMode < 0 || editingcal.CalMode > 4) { editingcal.CalMode = (int)MeasuringMode.Factory; }
                            break;
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12:
                        case SensorClass.Sensor.SensorConfig.Custom3_Evleza2:
                            //Measurement mode specific for some sensors always defaults to Factory
                            editingcal.CalMode = (int)MeasuringMode.Factory;
                            break;
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSilicon:
                            // On this configuration Brix calibrations always use Factory, and
                            // other types keep modes 0 to 4.
                            if (editingcal.CalType == (int)CalTypes.Brix || editingcal.CalMode < 0 || editingcal.CalMode > 4) { editingcal.CalMode = (int)MeasuringMode.Factory; }
                            break;
                        default:
                            // All other configurations use coefficient slot 5, the same slot their
                            // rule checks pass to CheckCalibrationRules(ref editingcal, 5).
                            editingcal.CalMode = 5;
                            break;
                    }
                }

                // Points are rebuilt as new _calpoint objects, with each field and the six
                // Unscaled values copied one by one, so editingcal.Points never holds the caller's
                // point instances. Clearing first drops any points left from the previous Show.
                Classes.ClassCalibrations._calpoint calpoint;
                editingcal.Points.Clear();
                foreach (Classes.ClassCalibrations._calpoint Oldcalpoint in CalibrationToEdit.Points)
                {
                    calpoint = new Classes.ClassCalibrations._calpoint();
                    calpoint.CalNum = Oldcalpoint.CalNum;
                    calpoint.Include = Oldcalpoint.Include;
                    calpoint.Index = Oldcalpoint.Index;
                    calpoint.Moisture = Oldcalpoint.Moisture;
                    calpoint.Note = Oldcalpoint.Note;
                    calpoint.TimeStamp = Oldcalpoint.TimeStamp;
                    calpoint.Unscaled[0] = Oldcalpoint.Unscaled[0];
                    calpoint.Unscaled[1] = Oldcalpoint.Unscaled[1];
                    calpoint.Unscaled[2] = Oldcalpoint.Unscaled[2];
                    calpoint.Unscaled[3] = Oldcalpoint.Unscaled[3];
                    calpoint.Unscaled[4] = Oldcalpoint.Unscaled[4];
                    calpoint.Unscaled[5] = Oldcalpoint.Unscaled[5];

                    editingcal.Points.Add(calpoint);
                }

                // Edit Points stays disabled while the form is being prepared, including the
                // sensor comparison below, and is enabled again at the end of this method.
                btnEditPoints.Enabled = false;
                // The form is shown and painted before the sensor comparison, which may raise a
                // prompt owned by this form.
                this.Show();
                this.Refresh();

                //determine if calibration to be edited is sensor calibration
                EditingSensorCal = false;

                int calnum;
                // The result is used as an index into CalibrationsList only after the range check
                // below, so -1 or any value that is too large means no match and EditingSensorCal
                // stays false.
                calnum = ClassCalibrations.FindCurrentCalibration(ClassGlobal.ConfigSensor);//find the sensor's current calibration

                //if sensor's current calibration was found...
                if (calnum > -1 && calnum < ClassCalibrations.CalibrationsList.Count)
                {
                    //if calibration to be edited is same as the current sensor calibration...
                    if (editingcal.CalNum == ClassCalibrations.CalibrationsList[calnum].CalNum)
                    {
                        // A match on CalNum alone marks this as the sensor's calibration. For the
                        // configurations listed below, the contents are also checked against what
                        // the sensor holds.
                        if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor] != null)
                        {
                            EditingSensorCal = true;

                            switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                            {
                                case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12:
                                case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSPV:
                                case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSPVRev002:
                                case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSPVCurrentLoop:
                                case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSiliconSDI12:
                                case SensorClass.Sensor.SensorConfig.Custom3_Evleza2:
                                case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSilicon:
                                case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12Silicon:
                                case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12Silicon2:
                                case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSiliconCurrentLoop:
                                case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSiliconRev002:

                                    // Fills ClassCalibrations.CurrentSensorCalibration, which the
                                    // comparison below reads. For configurations not in this list,
                                    // nothing is read and no comparison is made.
                                    ClassCalibrations.ReadSensorCalibrationPoints(ClassGlobal.ConfigSensor);//Read the calibration of the sensor

                                    //perform a logic check that the calibration to be edited is indeed the sensor's current calibration
                                    bool CalsMatch;
                                    // Name, type and rules must match exactly. String.Compare here
                                    // is case-sensitive, so "Sand" and "sand" count as different.
                                    CalsMatch = String.Compare(editingcal.CalName, ClassCalibrations.CurrentSensorCalibration.CalName) == 0;

                                    if (editingcal.CalType != ClassCalibrations.CurrentSensorCalibration.CalType) { CalsMatch = false; }
                                    if (editingcal.CalRules != ClassCalibrations.CurrentSensorCalibration.CalRules) { CalsMatch = false; }


                                    // Both point lists are sorted first because they are compared
                                    // position by position. Without sorting, the same points
                                    // stored in a different order would be reported as different.
                                    editingcal.SortPoints();
                                    ClassCalibrations.CurrentSensorCalibration.SortPoints();

                                    // The count check runs before the loop. A mismatch clears
                                    // CalsMatch, which stops the loop before its first pass, so
                                    // the loop never indexes past the end of the sensor's point
                                    // list.
                                    if (editingcal.Points.Count != ClassCalibrations.CurrentSensorCalibration.Points.Count) { CalsMatch = false; }

                                    // Values are compared to two decimal places: each is
                                    // multiplied by 100 and rounded to an integer by
                                    // Convert.ToInt32. For example, moisture 12.341 and 12.344
                                    // both give 1234 and match, while 12.346 gives 1235 and does
                                    // not. TimeStamp must match exactly. Unscaled slots 0 to 4 are
                                    // compared and slot 5 is not. The loop ends at the first
                                    // difference.
                                    for (int i2 = 0; i2 < editingcal.Points.Count && CalsMatch != false; i2++)
                                    {
                                        if (editingcal.Points[i2].TimeStamp != ClassCalibrations.CurrentSensorCalibration.Points[i2].TimeStamp) { CalsMatch = false; }
                                        if (Convert.ToInt32(editingcal.Points[i2].Moisture * 100) != Convert.ToInt32(ClassCalibrations.CurrentSensorCalibration.Points[i2].Moisture * 100)) { CalsMatch = false; }
                                        if (Convert.ToInt32(editingcal.Points[i2].Unscaled[0] * 100) != Convert.ToInt32(ClassCalibrations.CurrentSensorCalibration.Points[i2].Unscaled[0] * 100)) { CalsMatch = false; }
                                        if (Convert.ToInt32(editingcal.Points[i2].Unscaled[1] * 100) != Convert.ToInt32(ClassCalibrations.CurrentSensorCalibration.Points[i2].Unscaled[1] * 100)) { CalsMatch = false; }
                                        if (Convert.ToInt32(editingcal.Points[i2].Unscaled[2] * 100) != Convert.ToInt32(ClassCalibrations.CurrentSensorCalibration.Points[i2].Unscaled[2] * 100)) { CalsMatch = false; }
                                        if (Convert.ToInt32(editingcal.Points[i2].Unscaled[3] * 100) != Convert.ToInt32(ClassCalibrations.CurrentSensorCalibration.Points[i2].Unscaled[3] * 100)) { CalsMatch = false; }
                                        if (Convert.ToInt32(editingcal.Points[i2].Unscaled[4] * 100) != Convert.ToInt32(ClassCalibrations.CurrentSensorCalibration.Points[i2].Unscaled[4] * 100)) { CalsMatch = false; }
                                    }


                                    if (CalsMatch == false)
                                    {
                                        // On Yes, editingcal takes the sensor's name, rules, type,
                                        // coefficients and points, while CalNum, CalGUID, CalMode,
                                        // Tolerance and SensorNode stay as loaded. On No the
                                        // stored version is kept. EditingSensorCal stays true
                                        // either way, so OK will still offer to write the result
                                        // to the sensor.
                                        if (ClassGlobal.CustomMessageBox.Show(this, resMan.GetString("PointsDontMatchText", ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.Yes)
                                        {
                                            
                                            //If user wants to overwrite the software calibration with the sensor's current calibration points...
                                            editingcal.CalName = ClassCalibrations.CurrentSensorCalibration.CalName;

                                            editingcal.CalRules = ClassCalibrations.CurrentSensorCalibration.CalRules;
                                            editingcal.CalType = ClassCalibrations.CurrentSensorCalibration.CalType;
                                            for (int i2 = 0; i2 < 6; i2++)
                                            {
                                                editingcal.CoeffA[i2] = ClassCalibrations.CurrentSensorCalibration.CoeffA[i2];
                                                editingcal.CoeffB[i2] = ClassCalibrations.CurrentSensorCalibration.CoeffB[i2];
                                                editingcal.CoeffC[i2] = ClassCalibrations.CurrentSensorCalibration.CoeffC[i2];
                                                editingcal.CoeffD[i2] = ClassCalibrations.CurrentSensorCalibration.CoeffD[i2];
                                            }
                                            // The sensor's points replace the stored ones entirely
                                            // rather than being merged, and are rebuilt as new
                                            // objects in the same way as the first copy above.
                                            editingcal.Points.Clear();
                                            Classes.ClassCalibrations._calpoint newCalPoint;
                                            foreach (ClassCalibrations._calpoint Calpoint in ClassCalibrations.CurrentSensorCalibration.Points)
                                            {
                                                newCalPoint = new Classes.ClassCalibrations._calpoint();;
                                                newCalPoint.CalNum = Calpoint.CalNum;
                                                newCalPoint.Include = Calpoint.Include;
                                                newCalPoint.Index = Calpoint.Index;
                                                newCalPoint.Moisture = Calpoint.Moisture;
                                                newCalPoint.Note = Calpoint.Note;
                                                newCalPoint.TimeStamp = Calpoint.TimeStamp;
                                                newCalPoint.Unscaled[0] = Calpoint.Unscaled[0];
                                                newCalPoint.Unscaled[1] = Calpoint.Unscaled[1];
                                                newCalPoint.Unscaled[2] = Calpoint.Unscaled[2];
                                                newCalPoint.Unscaled[3] = Calpoint.Unscaled[3];
                                                newCalPoint.Unscaled[4] = Calpoint.Unscaled[4];
                                                newCalPoint.Unscaled[5] = Calpoint.Unscaled[5];

                                                editingcal.Points.Add(newCalPoint);
                                            }

                                        }
                                    }

                                    break;
                            }

                        }
                    }
                    else
                    {
                        EditingSensorCal = false;
                    }
                }

                btnName.Font = new System.Drawing.Font("Arial", ClassGlobal.ControlFontSize, FontStyle.Regular);
                // btnName shows the name that btnOK_Click later reads back and trims; the alpha
                // keypad opened by btnName_Click edits this text directly.
                btnName.Text = editingcal.CalName;
                btnName.Enabled = true;
                lblName.Enabled = true;

                // Tolerance is shown with one decimal in the global culture, so 2.5 appears as 2.5
                // or 2,5 depending on that culture. When the text changes,
                // btnTolerance_TextChanged parses it back with the same culture, so a stored 2.46
                // becomes 2.5 in editingcal.
                btnTolerance.Text = editingcal.Tolerance.ToString("F1",ClassGlobal.Culture);
                btnTolerance.Enabled = true;
                lblTolerance.Enabled = true;

                // A CalRules value below the item count is selected; a larger one leaves the box
                // with its previous selection.
                if (sbCalRules.Items.Count > editingcal.CalRules)
                {
                    sbCalRules.SelectedIndex = editingcal.CalRules;
                }

                // Rebuilds the type list for the sensor configuration. The list's layout decides
                // how sbCaltype_SelectedIndexChanged maps an index back to CalType: index + 1 for
                // two or three entries, and Brix for a single entry.
                if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor] != null)
                    switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                    {

                        case SensorClass.Sensor.SensorConfig.Custom3_C1:
                        case SensorClass.Sensor.SensorConfig.Custom3_Evleza1:
                        case SensorClass.Sensor.SensorConfig.Custom3_Evleza2:
                            // These configurations offer only Brix. A non-Brix calibration is
                            // switched to Linear and left with no selection, so OK will not save
                            // until the user picks Brix. Calibration rules are always off here.
                            sbCaltype.Items.Clear();
                            sbCaltype.Items.Add("Brix");

                            if (editingcal.CalType == (int)CalTypes.Brix)
                            {
                                sbCaltype.SelectedIndex = 0;
                            }
                            else 
                            {
                                editingcal.CalType = (int)CalTypes.Linear; //reset to Linear for this configuration, 
                                sbCaltype.SelectedIndex = -1;
                            }

                            sbCalRules.Enabled = false;
                            lblCalRules.Enabled = false;
                            sbCalRules.SelectedIndex = -1;

                            break;

                        // Three types in the order Linear, Quadratic, Brix, so CalType 1, 2 and 3
                        // select indexes 0, 1 and 2. The bounds check turns a CalType too large
                        // for the list into no selection: with three items, CalType 4 gives 3 > 3,
                        // which is false, so the index is -1. CalType 0 passes the check and also
                        // selects -1.
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12CS616:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSilicon:
                            sbCaltype.Items.Clear();
                            sbCaltype.Items.Add(resMan1.GetString("LblLinearText", ClassGlobal.Culture));
                            sbCaltype.Items.Add(resMan1.GetString("LblQuadraticText", ClassGlobal.Culture));
                            sbCaltype.Items.Add("Brix");

                            if (sbCaltype.Items.Count > (editingcal.CalType - 1))
                            {
                                sbCaltype.SelectedIndex = editingcal.CalType-1;
                            }
                            else
                            {
                                sbCaltype.SelectedIndex = -1;
                            }

                            sbCalRules.Enabled = false;
                            lblCalRules.Enabled = false;
                            sbCalRules.SelectedIndex = -1;
                            break;
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnit:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitCS616:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12:
                            sbCaltype.Items.Clear();
                            sbCaltype.Items.Add(resMan1.GetString("LblLinearText", ClassGlobal.Culture));
                            sbCaltype.Items.Add(resMan1.GetString("LblQuadraticText", ClassGlobal.Culture));

                            if (sbCaltype.Items.Count > (editingcal.CalType - 1))
                            {
                                sbCaltype.SelectedIndex = editingcal.CalType - 1;
                            }
                            else
                            {
                                sbCaltype.SelectedIndex = -1;
                            }

                            // On these configurations, rule selection is available only while the
                            // type is Quadratic, the same rule sbCaltype_SelectedIndexChanged
                            // applies.
                            sbCalRules.Enabled = (editingcal.CalType == (int)CalTypes.Quadratic);
                            lblCalRules.Enabled = (editingcal.CalType == (int)CalTypes.Quadratic);

                            break;
                        case SensorClass.Sensor.SensorConfig.Decagon_Dielectric:
                            sbCaltype.Items.Clear();
                            sbCaltype.Items.Add(resMan1.GetString("LblLinearText", ClassGlobal.Culture));
                            sbCaltype.Items.Add(resMan1.GetString("LblQuadraticText", ClassGlobal.Culture));

                            if (sbCaltype.Items.Count > (editingcal.CalType - 1))
                            {
                                sbCaltype.SelectedIndex = editingcal.CalType - 1;
                            }
                            else
                            {
                                sbCaltype.SelectedIndex = -1;
                            }

                            sbCalRules.Enabled = false;
                            lblCalRules.Enabled = false;
                            sbCalRules.SelectedIndex = -1;
                            break;
                        // Any other configuration gets the same two-entry list with rules
                        // disabled. A Brix CalType of 3 fails 2 > 2 and leaves no selection.
                        default:

                            sbCaltype.Items.Clear();
                            sbCaltype.Items.Add(resMan1.GetString("LblLinearText", ClassGlobal.Culture));
                            sbCaltype.Items.Add(resMan1.GetString("LblQuadraticText", ClassGlobal.Culture));

                            if (sbCaltype.Items.Count > (editingcal.CalType - 1))
                            {
                                sbCaltype.SelectedIndex = editingcal.CalType - 1;
                            }
                            else
                            {
                                sbCaltype.SelectedIndex = -1;
                            }

                            sbCalRules.Enabled = false;
                            lblCalRules.Enabled = false;
                            sbCalRules.SelectedIndex = -1;
                            break;
                    }

                sbCaltype.Enabled = true;                   //enable the calibration type
                lblCalType.Enabled=true;


                lblA.Enabled = true;
                lblB.Enabled = true;
                lblC.Enabled = true;
                lblD.Enabled = true;

                // The coefficient boxes are enabled, but tbA, tbB and tbC pass focus straight to
                // btnOK in lose_focus, and tbD opens the numeric keypad instead of taking typed
                // input.
                tbA.Enabled = true;
                tbB.Enabled = true;
                tbC.Enabled = true;
                tbD.Enabled = true;

                btnCancel.Enabled = true;
                btnOK.Enabled = true;
            }

            this.Show();
            this.Refresh();

            // Maps CalMode onto the three-entry mode list built in SetupControls: Factory to 0,
            // Referecned to 1, Scaled to 2. PreviousCal, Analogue and any other value show no
            // selection. Brix calibrations and the excluded configuration always show no mode.
            if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor] != null && editingcal.CalType != (int)CalTypes.Brix
                && ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs != SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12)
            {
                switch (editingcal.CalMode)
                {
                    case (int)MeasuringMode.Factory:
                        sbMode.SelectedIndex = 0;
                        break;
                    case (int)MeasuringMode.PreviousCal:
                        sbMode.SelectedIndex = -1;
                        break;
                    case (int)MeasuringMode.Referecned:
                        sbMode.SelectedIndex = 1;
                        break;
                    case (int)MeasuringMode.Scaled:
                        sbMode.SelectedIndex = 2;
                        break;
                    case (int)MeasuringMode.Analogue:
                        sbMode.SelectedIndex = -1;
                        break;
                    default:
                        sbMode.SelectedIndex = -1;
                        break;
                }
            }
            else { sbMode.SelectedIndex = -1; }
            if (ClassGlobal.ConfigSensor > -1)
            {
                if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor] != null)
                {
                    // The box and its label are enabled together only for CalMode below 5,
                    // non-Brix types and configurations other than the excluded one.
                    // Configurations set to slot 5 in the first switch therefore keep the mode box
                    // disabled.
                    sbMode.Enabled = lblMode.Enabled = editingcal.CalMode < 5 && editingcal.CalType != (int)CalTypes.Brix
                        && ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs != SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12;
                }
            }

            // The four boxes always show the slot chosen by CalMode; with slot 5, for example,
            // they show CoeffA[5] to CoeffD[5]. tbD is greyed for Brix, and tbD_GotFocus does not
            // open the keypad in that case.
            tbA.Text = editingcal.CoeffA[editingcal.CalMode].ToString("F2", ClassGlobal.Culture);//define the 4 working coefficients
            tbB.Text = editingcal.CoeffB[editingcal.CalMode].ToString("F2", ClassGlobal.Culture);
            tbC.Text = editingcal.CoeffC[editingcal.CalMode].ToString("F2", ClassGlobal.Culture);
            tbD.Text = editingcal.CoeffD[editingcal.CalMode].ToString("F2", ClassGlobal.Culture);
            tbD.BackColor = editingcal.CalType != (int)CalTypes.Brix ? Color.White : Color.Gray;

            tbTitle.Enabled = true;
            // Edit Points is enabled only now that editingcal is fully prepared for
            // EditCalibration2.
            btnEditPoints.Enabled = true;
        }

        /// <summary>
        /// Checks the name and the type, stores editingcal, and optionally copies it to the sensor.
        /// Each failed check shows its own message, and both checks must pass before anything is
        /// saved; otherwise the form stays open with its edits.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            //prepare resource managers
            ResourceManager resMan;
            ResourceManager resMan1;
            resMan = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());
            resMan1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", Assembly.GetExecutingAssembly());

            Thread saveThread;

            //determine if calibration name has been edited
            if (btnName.Text == "")
            {
                ClassGlobal.CustomMessageBox.Show(this, resMan.GetString("BlankCalNameText", ClassGlobal.Culture), MessageBoxButtons.OK);
            }

            if (sbCaltype.SelectedIndex <0)
            {
                ClassGlobal.CustomMessageBox.Show(this, resMan.GetString("UndefinedCalTypeText", ClassGlobal.Culture), MessageBoxButtons.OK);
            }

            if (btnName.Text!="" && sbCaltype.SelectedIndex > -1)
            {
                // The form is disabled during the save so no handler can change editingcal while
                // it is being stored and sent. It is enabled again after being hidden.
                this.Enabled = false;
                this.Refresh();

                // PurgePoints runs before both the database write and the copy into
                // CurrentSensorCalibration, so both receive the same point list.
                editingcal.PurgePoints();
                
                //process editing cal into respective attributes
                if (btnName.Text.Length > 18) { editingcal.CalName = btnName.Text.Substring(0, 18); }
                else { editingcal.CalName = btnName.Text; }
               
                // CalName has just been cut to at most 18 characters; for example, a 20-character
                // name keeps its first 18. The database then receives the whole of editingcal.
                ClassCalibrations.EditCalibration(editingcal); //insert the edited calibration to the database

                // The calibration list form is refreshed straight after the database edit, before
                // any sensor write is offered.
                ClassGlobal.Calibrations.LoadCurrentCalibrations();

                if (EditingSensorCal)
                {
                    if (ClassGlobal.CustomMessageBox.Show(this, resMan.GetString("WriteEditedCalText", ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        this.Refresh();

                        // CurrentSensorCalibration is overwritten field by field, with all six
                        // slots of each coefficient and fresh copies of every point. This happens
                        // before either write thread starts; the thread methods take no arguments,
                        // so this shared object is complete by the time they run.
                        ClassCalibrations.CurrentSensorCalibration.CalGUID = editingcal.CalGUID;
                        ClassCalibrations.CurrentSensorCalibration.CalMode = editingcal.CalMode;
                        ClassCalibrations.CurrentSensorCalibration.CalName = editingcal.CalName;
                        ClassCalibrations.CurrentSensorCalibration.CalNum = editingcal.CalNum;
                        ClassCalibrations.CurrentSensorCalibration.CalRules = editingcal.CalRules;
                        ClassCalibrations.CurrentSensorCalibration.CalType = editingcal.CalType;
                        ClassCalibrations.CurrentSensorCalibration.CoeffA[0] = editingcal.CoeffA[0];
                        ClassCalibrations.CurrentSensorCalibration.CoeffA[1] = editingcal.CoeffA[1];
                        ClassCalibrations.CurrentSensorCalibration.CoeffA[2] = editingcal.CoeffA[2];
                        ClassCalibrations.CurrentSensorCalibration.CoeffA[3] = editingcal.CoeffA[3];
                        ClassCalibrations.CurrentSensorCalibration.CoeffA[4] = editingcal.CoeffA[4];
                        ClassCalibrations.CurrentSensorCalibration.CoeffA[5] = editingcal.CoeffA[5];
                        ClassCalibrations.CurrentSensorCalibration.CoeffB[0] = editingcal.CoeffB[0];
                        ClassCalibrations.CurrentSensorCalibration.CoeffB[1] = editingcal.CoeffB[1];
                        ClassCalibrations.CurrentSensorCalibration.CoeffB[2] = editingcal.CoeffB[2];
                        ClassCalibrations.CurrentSensorCalibration.CoeffB[3] = editingcal.CoeffB[3];
                        ClassCalibrations.CurrentSensorCalibration.CoeffB[4] = editingcal.CoeffB[4];
                        ClassCalibrations.CurrentSensorCalibration.CoeffB[5] = editingcal.CoeffB[5];
                        ClassCalibrations.CurrentSensorCalibration.CoeffC[0] = editingcal.CoeffC[0];
                        ClassCalibrations.CurrentSensorCalibration.CoeffC[1] = editingcal.CoeffC[1];
                        ClassCalibrations.CurrentSensorCalibration.CoeffC[2] = editingcal.CoeffC[2];
                        ClassCalibrations.CurrentSensorCalibration.CoeffC[3] = editingcal.CoeffC[3];
                        ClassCalibrations.CurrentSensorCalibration.CoeffC[4] = editingcal.CoeffC[4];
                        ClassCalibrations.CurrentSensorCalibration.CoeffC[5] = editingcal.CoeffC[5];
                        ClassCalibrations.CurrentSensorCalibration.CoeffD[0] = editingcal.CoeffD[0];
                        ClassCalibrations.CurrentSensorCalibration.CoeffD[1] = editingcal.CoeffD[1];
                        ClassCalibrations.CurrentSensorCalibration.CoeffD[2] = editingcal.CoeffD[2];
                        ClassCalibrations.CurrentSensorCalibration.CoeffD[3] = editingcal.CoeffD[3];
                        ClassCalibrations.CurrentSensorCalibration.CoeffD[4] = editingcal.CoeffD[4];
                        ClassCalibrations.CurrentSensorCalibration.CoeffD[5] = editingcal.CoeffD[5];
                        ClassCalibrations.CurrentSensorCalibration.Points.Clear();

                        foreach (ClassCalibrations._calpoint calpoint in editingcal.Points)
                        {
                            Classes.ClassCalibrations._calpoint newcalpoint = new Classes.ClassCalibrations._calpoint();
                            newcalpoint.CalNum = calpoint.CalNum;
                            newcalpoint.Include = calpoint.Include;
                            newcalpoint.Index = calpoint.Index;
                            newcalpoint.Moisture = calpoint.Moisture;
                            newcalpoint.Note = calpoint.Note;
                            newcalpoint.TimeStamp = calpoint.TimeStamp;
                            newcalpoint.Unscaled[0] = calpoint.Unscaled[0];
                            newcalpoint.Unscaled[1] = calpoint.Unscaled[1];
                            newcalpoint.Unscaled[2] = calpoint.Unscaled[2];
                            newcalpoint.Unscaled[3] = calpoint.Unscaled[3];
                            newcalpoint.Unscaled[4] = calpoint.Unscaled[4];
                            newcalpoint.Unscaled[5] = calpoint.Unscaled[5];
                            ClassCalibrations.CurrentSensorCalibration.Points.Add(newcalpoint);
                        }

                        ClassCalibrations.CurrentSensorCalibration.SensorNode = editingcal.SensorNode;
                        ClassCalibrations.CurrentSensorCalibration.Tolerance = editingcal.Tolerance;

                        string calName;
                        calName = editingcal.CalName;
                        // The on-screen label is limited to 16 characters, two fewer than the
                        // stored name, so an 18-character name shows only its first 16.
                        if (calName.Length > 16) { calName = calName.Substring(0, 16); }

                        ClassGlobal.Calibrations.lblCurrentCalibration.Text = resMan1.GetString("LblCurrentCalText", ClassGlobal.Culture) + " : " + calName;
                        ClassGlobal.Calibrations.lblCurrentCalibration.Refresh();

                        Thread thread;

                        // The calibration write starts first, and the 250 ms pause makes the point
                        // write start after it. Both run on their own threads while this method
                        // goes on to the database save, and nothing here waits for them to finish.
                        thread = new Thread(ClassCalibrations.WriteCalibrationToSensor);
                        thread.Start();
                        Thread.Sleep(250);

                        Thread thread2;
                        thread2 = new Thread(ClassCalibrations.WriteCalibrationPointsToSensor);
                        thread2.Start();


                    }
                }




                // Every accepted edit is saved to the database on a background thread, whether or
                // not the sensor was written. The form hides and returns to the calibration list
                // without waiting for the save.
                saveThread = new Thread(ClassDatabase.SaveCalibrations);
                saveThread.Start();

                this.Visible = false; 
                ClassGlobal.Calibrations.Show();
                this.Enabled = true;

            }



        }

        /// <summary>
        /// Asks for confirmation; on No the form stays open with its edits. On Yes the prompt is
        /// hidden, a new calibration is deleted from the database by its CalNum, the list is
        /// reloaded and its check timer restarted, and the form returns to the list. An existing
        /// calibration keeps its stored version, because the edits lived only in editingcal.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            ResourceManager resMan;
            resMan = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());

            if (ClassGlobal.CustomMessageBox.Show(this, resMan.GetString("CancelCalibrationsText", ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                ClassGlobal.CustomMessageBox.Hide();
                if (newcal)
                {
                    //delete the new calibration from the DB
                    ClassCalibrations.DeleteCalibration(editingcal.CalNum);
                    ClassGlobal.Calibrations.LoadCurrentCalibrations();
                    ClassGlobal.Calibrations.StartCheckTimer();
                }
                this.Visible = false;
                ClassGlobal.Calibrations.Show();
            }
        }

        /// <summary>
        /// Points the shared alpha keypad at btnName, so text entered there replaces the button's
        /// text, which btnOK_Click reads as the new name.
        /// </summary>
        private void btnName_Click(object sender, EventArgs e)
        {
            ClassGlobal.AlphaKeypad.Target = btnName; //show the alpha keypad
            ClassGlobal.AlphaKeypad.Show(this);

        }

        /// <summary>
        /// GotFocus handler for tbA, tbB and tbC. Moving focus to btnOK keeps these boxes
        /// display-only; their values come from editingcal's coefficients.
        /// </summary>
        private void lose_focus(object sender, EventArgs e)
        {
            btnOK.Focus();

        }

        /// <summary>
        /// Hides this page and passes editingcal to ClassGlobal.EditCalibration2.Show, the second
        /// of the three pages.
        /// </summary>
        private void btnEditPoints_Click(object sender, EventArgs e)
        {

            //prepare resource manager
            ResourceManager resMan;
            resMan = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());

            if (sbCaltype.SelectedIndex < 0)
            {
                ClassGlobal.CustomMessageBox.Show(this, resMan.GetString("UndefinedCalTypeText", ClassGlobal.Culture), MessageBoxButtons.OK);
                return;
            }

            this.Visible = false;
            ClassGlobal.EditCalibration2.Show(editingcal);
        }

        /// <summary>
        /// Focus moves to btnOK first so the box never takes typed input. For non-Brix types, the
        /// numeric keypad then opens on tbD with the decimal key shown and the plus/minus key
        /// hidden.
        /// </summary>
        private void tbD_GotFocus(object sender, EventArgs e)
        {
            btnOK.Focus(); 
            if (editingcal.CalType != (int)CalTypes.Brix)
            {
                ClassGlobal.Keypad.PlusMinusVisible = false;
                ClassGlobal.Keypad.DecimalVisible = true;

                ClassGlobal.Keypad.Target = tbD;
                ClassGlobal.Keypad.Show(this);
            }
        }

        /// <summary>
        /// Stores the parsed text in the D slot of the current CalMode, using the global culture.
        /// Text that does not parse, such as an empty box, leaves the stored value unchanged. The
        /// handlers below set tbD.Text with two decimals, so this also runs then and stores the
        /// rounded value: 1.2345 is shown as 1.23 and CoeffD becomes 1.23.
        /// </summary>
        private void tbD_TextChanged(object sender, EventArgs e)
        {
            try
            {

                editingcal.CoeffD[editingcal.CalMode] = Convert.ToDouble(tbD.Text, ClassGlobal.Culture);
            }
            catch
            {
                ;
            }
        }

        /// <summary>
        /// Maps the selection to CalType. With two or three entries, CalType is index + 1, so
        /// Linear, Quadratic and Brix give 1, 2 and 3, and no selection gives -1 + 1 = 0. A
        /// one-entry list holds only Brix, so index 0 gives 3 and no selection gives 0.
        /// </summary>
        private void sbCaltype_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sbCaltype.Items.Count > 1)
            {
                editingcal.CalType = sbCaltype.SelectedIndex + 1;
            }
            else if (sbCaltype.SelectedIndex == 0)
            {
                editingcal.CalType = 3;
            }
            else
            {
                editingcal.CalType = 0;
            }
            // Sets which of rules and mode are available for the new type, according to the sensor
            // configuration.
            switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor]?.CustomConfigs)
            {

                // Rules are offered only for Quadratic: choosing it restores the stored CalRules
                // in the box, and any other type clears the box.
                case SensorClass.Sensor.SensorConfig.SoilMoistureUnit:
                case SensorClass.Sensor.SensorConfig.SoilMoistureUnitCS616:
                case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12:
                    //cal rules only available if quadratic is selected
                    if (editingcal.CalType == (int)CalTypes.Quadratic)
                    {
                        sbCalRules.Enabled = true;
                        lblCalRules.Enabled = true;

                        sbCalRules.SelectedIndex = editingcal.CalRules;
                    }
                    else
                    {
                        sbCalRules.Enabled = false;
                        lblCalRules.Enabled = false;

                        sbCalRules.SelectedIndex = -1;
                    }
                    break;
                case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12CS616:
                    sbCalRules.Enabled = false;
                    lblCalRules.Enabled = false;
                    sbCalRules.SelectedIndex = -1;

                    sbMode.Enabled = false;
                    lblMode.Enabled = false;
                    sbMode.SelectedIndex = -1;
                    break;
                // Mode is disabled and cleared for Brix and enabled for the other types.
                case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSilicon:
                    sbCalRules.Enabled = false;
                    lblCalRules.Enabled = false;
                    sbCalRules.SelectedIndex = -1;

                    sbMode.Enabled = !(editingcal.CalType == (int)CalTypes.Brix);
                    lblMode.Enabled = !(editingcal.CalType == (int)CalTypes.Brix);

                    if (!sbMode.Enabled)
                        sbMode.SelectedIndex = -1;
                    else
                        sbMode.SelectedIndex = editingcal.CalMode == (int)MeasuringMode.Factory ? 0
                            : editingcal.CalMode == (int)MeasuringMode.Referecned ? 1
                            : editingcal.CalMode == (int)MeasuringMode.Scaled ? 2 : -1;


                    break;
                default:
                    sbCalRules.Enabled = false;
                    lblCalRules.Enabled = false;

                    sbCalRules.SelectedIndex = -1;
                    break;
            }

            // CoeffCalcReq is set before the call. editingcal is passed by ref, so the method can
            // update or replace this form's working copy.
            ClassCalibrations.CoeffCalcReq = true;
            ClassGlobal.EditCalibration3.CalculateCoefficients(ref editingcal);

            //enforce calibration rules if cal rule has been set on selected cal
            if (editingcal.CalRules > 0 && ClassGlobal.ConfigSensor > -1)   //if sensor is selected...
            {
                // Reached only when CalRules is above 0 and a sensor is configured, so the first
                // rules entry means no checks.
                if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor] != null)
                {
                    switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                    {

                        // Configurations with a single coefficient set check slot 5, the slot Show
                        // assigns to configurations outside its mode list.
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnit:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitCS616:
                        case SensorClass.Sensor.SensorConfig.Decagon_Dielectric:
                        case SensorClass.Sensor.SensorConfig.Decagon_ECT1:
                        case SensorClass.Sensor.SensorConfig.Decagon_GS3:
                        case SensorClass.Sensor.SensorConfig.Decagon_TE:
                        case SensorClass.Sensor.SensorConfig.Decagon_Both:
                        case SensorClass.Sensor.SensorConfig.Decagon_EC5Only:
                        case SensorClass.Sensor.SensorConfig.Custom3_C1:
                        case SensorClass.Sensor.SensorConfig.Custom3_Evleza1:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12CS616:
                        case SensorClass.Sensor.SensorConfig.Decagon_EC10Only:
                        case SensorClass.Sensor.SensorConfig.ThirdPartyAnalogue:
                        case SensorClass.Sensor.SensorConfig.ThirdPartyDigital:
                        case SensorClass.Sensor.SensorConfig.ThirdPartySDI12:
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, 5);
                            break;
                        // These configurations always use Factory, so only that slot is checked.
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12:
                        case SensorClass.Sensor.SensorConfig.Custom3_Evleza2:
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, (int)MeasuringMode.Factory);
                            break;
                        // Multi-mode configurations check each named mode slot in turn, so every
                        // slot the mode box can later show has been through the rules.
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSPV:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSPVRev002:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSPVCurrentLoop:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSiliconSDI12:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSilicon:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12Silicon:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12Silicon2:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSiliconCurrentLoop:

                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, (int)MeasuringMode.Factory);
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, (int)MeasuringMode.PreviousCal);
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, (int)MeasuringMode.Referecned);
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, (int)MeasuringMode.Scaled);
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, (int)MeasuringMode.Analogue);
                            break;
                        default:
                            break;

                    }
                }
            }
            // The boxes are refreshed after the calculation and rule checks so they show the final
            // values for the current mode. Setting tbD.Text also writes the two-decimal D back
            // through tbD_TextChanged.
            tbA.Text = editingcal.CoeffA[editingcal.CalMode].ToString("F2", ClassGlobal.Culture);//define the 4 working coefficients
            tbB.Text = editingcal.CoeffB[editingcal.CalMode].ToString("F2", ClassGlobal.Culture);
            tbC.Text = editingcal.CoeffC[editingcal.CalMode].ToString("F2", ClassGlobal.Culture);
            tbD.Text = editingcal.CoeffD[editingcal.CalMode].ToString("F2", ClassGlobal.Culture);
        }

        private void btnTolerance_Click(object sender, EventArgs e)
        {
            tbTitle.Focus();

            ClassGlobal.Keypad.DecimalVisible = true;
            ClassGlobal.Keypad.PlusMinusVisible = false;

            ClassGlobal.Keypad.Target = btnTolerance;
            ClassGlobal.Keypad.Show(this);
        }

        private void btnTolerance_TextChanged(object sender, EventArgs e)
        {
            try
            {

                editingcal.Tolerance = Convert.ToDouble(btnTolerance.Text, ClassGlobal.Culture);
                // Values above 10.0 are capped: typing 12.5 rewrites the text to 10.0, which
                // raises this handler again, parses 10.0 and stops there. Values at or below 10.0,
                // including negative ones, are kept as typed.
                if (editingcal.Tolerance > 10.0)
                {
                    btnTolerance.Text = "10.0";
                    editingcal.Tolerance = 10.0;
                }
            }
            catch
            {
                ;
            }
        }

        /// <summary>
        /// Same flow as a type change: store the rule index, recalculate, apply the rule checks for
        /// the sensor configuration, and redisplay. An index of 0 or no selection (-1) stores a
        /// CalRules value that skips the rule checks.
        /// </summary>
        private void sbCalRules_SelectedIndexChanged(object sender, EventArgs e)
        {
            editingcal.CalRules = Math.Max(sbCalRules.SelectedIndex, 0);

            ClassCalibrations.CoeffCalcReq = true;
            ClassGlobal.EditCalibration3.CalculateCoefficients(ref editingcal);

            //enforce calibration rules if cal rule has been set on selected cal
            if (editingcal.CalRules > 0 && ClassGlobal.ConfigSensor > -1)   //if sensor is selected...
            {
                if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor] != null)
                {
                    switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                    {

                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnit:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitCS616:
                        case SensorClass.Sensor.SensorConfig.Decagon_Dielectric:
                        case SensorClass.Sensor.SensorConfig.Decagon_ECT1:
                        case SensorClass.Sensor.SensorConfig.Decagon_GS3:
                        case SensorClass.Sensor.SensorConfig.Decagon_TE:
                        case SensorClass.Sensor.SensorConfig.Decagon_Both:
                        case SensorClass.Sensor.SensorConfig.Decagon_EC5Only:
                        case SensorClass.Sensor.SensorConfig.Custom3_C1:
                        case SensorClass.Sensor.SensorConfig.Custom3_Evleza1:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12CS616:
                        case SensorClass.Sensor.SensorConfig.Decagon_EC10Only:
                        case SensorClass.Sensor.SensorConfig.ThirdPartyAnalogue:
                        case SensorClass.Sensor.SensorConfig.ThirdPartyDigital:
                        case SensorClass.Sensor.SensorConfig.ThirdPartySDI12:
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, 5);
                            break;
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12:
                        case SensorClass.Sensor.SensorConfig.Custom3_Evleza2:
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, (int)MeasuringMode.Factory);
                            break;
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSPV:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSPVRev002:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSPVCurrentLoop:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSiliconSDI12:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSilicon:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12Silicon:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSDI12Silicon2:
                        case SensorClass.Sensor.SensorConfig.SoilMoistureUnitSiliconCurrentLoop:

                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, (int)MeasuringMode.Factory);
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, (int)MeasuringMode.PreviousCal);
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, (int)MeasuringMode.Referecned);
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, (int)MeasuringMode.Scaled);
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, (int)MeasuringMode.Analogue);
                            break;
                        default:
                            break;

                    }
                }
            }
            tbA.Text = editingcal.CoeffA[editingcal.CalMode].ToString("F2", ClassGlobal.Culture);//define the 4 working coefficients
            tbB.Text = editingcal.CoeffB[editingcal.CalMode].ToString("F2", ClassGlobal.Culture);
            tbC.Text = editingcal.CoeffC[editingcal.CalMode].ToString("F2", ClassGlobal.Culture);
            tbD.Text = editingcal.CoeffD[editingcal.CalMode].ToString("F2", ClassGlobal.Culture);
        }

        /// <summary>
        /// Translates the three-entry mode box back into CalMode; index -1 or any other value
        /// leaves CalMode as it was. The A, B, C and D boxes are then reloaded from the slot of the
        /// chosen mode.
        /// </summary>
        private void sbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (sbMode.SelectedIndex)
            {
                case 0: //Factory
                    editingcal.CalMode = (int)MeasuringMode.Factory;
                    break;
                case 1: // Referenced
                    editingcal.CalMode = (int)MeasuringMode.Referecned;
                    break;
                case 2: //Scaled
                    editingcal.CalMode = (int)MeasuringMode.Scaled;
                    break;
            }
            tbA.Text = editingcal.CoeffA[editingcal.CalMode].ToString("F2", ClassGlobal.Culture);//define the 4 working coefficients
            tbB.Text = editingcal.CoeffB[editingcal.CalMode].ToString("F2", ClassGlobal.Culture);
            tbC.Text = editingcal.CoeffC[editingcal.CalMode].ToString("F2", ClassGlobal.Culture);
            tbD.Text = editingcal.CoeffD[editingcal.CalMode].ToString("F2", ClassGlobal.Culture);
        }

        /// <summary>
        /// Applies the global colours, fonts and localised texts to every control and fills the
        /// fixed lists. The three-entry type list built here is rebuilt by Show for the configured
        /// sensor. The rules and mode lists are kept in the order their indexes are used elsewhere:
        /// CalRules is the rules index, and mode indexes 0, 1 and 2 mean Factory, Referecned and
        /// Scaled.
        /// </summary>
        public void SetupControls()
        {

            //prepare resource managers.
            ResourceManager resMan;
            ResourceManager resMan1;
            ResourceManager resMan2;
            ResourceManager resMan3;
            resMan = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());
            resMan1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", Assembly.GetExecutingAssembly());
            resMan2 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.BackupFile.LanguageStrings", Assembly.GetExecutingAssembly());
            resMan3 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig2.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager resMan4 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", Assembly.GetExecutingAssembly());

             this.BackColor = ClassGlobal.FormColour;
            // The mouse cursor is hidden when ClassGlobal.RunningCE is true.
            if (ClassGlobal.RunningCE)
            { Cursor.Hide(); }
            //page title bar 
            tbTitle.BackColor = this.BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            tbTitle.Text = resMan1.GetString("LblEditCalibrationText", ClassGlobal.Culture);
            // Marks this as page 1 of the three calibration pages.
            tbTitle.PageCount = 3;
            tbTitle.PageNumber = 1;

            //OK Button
            btnOK.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnOK.Text = resMan.GetString("BtnOKText", ClassGlobal.Culture);
            btnOK.MainColour = ClassGlobal.ButtonColour;
            btnOK.PressedColour = ClassGlobal.ButtonPressedColour;
            btnOK.BackColor = this.BackColor;
            btnOK.BaseColor = this.BackColor;
            btnOK.ForeColor = ClassGlobal.ButtonFontColour;

            //Cancel button
            btnCancel.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnCancel.Text = resMan.GetString("BtnCancelText", ClassGlobal.Culture);
            btnCancel.MainColour = ClassGlobal.ButtonColour;
            btnCancel.PressedColour = ClassGlobal.ButtonPressedColour;
            btnCancel.BackColor = this.BackColor;
            btnCancel.BaseColor = this.BackColor;
            btnCancel.ForeColor = ClassGlobal.ButtonFontColour;

            //Edit points button
            btnEditPoints.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnEditPoints.Text = resMan1.GetString("BtnEditPointsText", ClassGlobal.Culture);
            btnEditPoints.MainColour = ClassGlobal.FunctionButtonColour;
            btnEditPoints.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnEditPoints.BackColor = this.BackColor;
            btnEditPoints.BaseColor = this.BackColor;
            btnEditPoints.ForeColor = ClassGlobal.ButtonFontColour;

            //Name label
            lblName.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblName.Text = resMan1.GetString("LblNameText", ClassGlobal.Culture);
            lblName.ForeColor = ClassGlobal.ControlFontColour;

            //Name button
            btnName.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            // The name and tolerance buttons are drawn white, with square corners and a black
            // border.
            btnName.MainColour  = Color.White;
            btnName.PressedColour = Color.White;
            btnName.BackColor = this.BackColor;
            btnName.BaseColor = this.BackColor;
            btnName.ForeColor = ClassGlobal.ControlFontColour;
            btnName.BorderColor = Color.Black;
            btnName.CornerSize = new System.Drawing.Size(0, 0);

            //Tolerance label
            lblTolerance.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblTolerance.Text = resMan3.GetString("LblToleranceText", ClassGlobal.Culture);
            lblTolerance.ForeColor = ClassGlobal.ControlFontColour;

            //Tolerance button
            btnTolerance.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            // Tolerance text starts empty, and Show fills it from editingcal. An empty string does
            // not parse, so btnTolerance_TextChanged leaves the stored tolerance unchanged.
            btnTolerance.Text = "";
            btnTolerance.MainColour = Color.White;
            btnTolerance.PressedColour = Color.White;
            btnTolerance.BackColor = this.BackColor;
            btnTolerance.BaseColor = this.BackColor;
            btnTolerance.ForeColor = ClassGlobal.ButtonFontColour;
            btnTolerance.CornerSize = new System.Drawing.Size(0, 0);
            btnTolerance.BorderColor = Color.Black;

            //Calibration type label
            lblCalType.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblCalType.Text = resMan1.GetString("LblCalTypeText", ClassGlobal.Culture);
            lblCalType.ForeColor = ClassGlobal.ControlFontColour;

            //Cal type button
            sbCaltype.BackColor = this.BackColor;
            sbCaltype.BaseColor = this.BackColor;
            sbCaltype.MainColour = ClassGlobal.ButtonColour;
            sbCaltype.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            sbCaltype.PressedColour = ClassGlobal.ButtonPressedColour;

            sbCaltype.Items.Clear();
            sbCaltype.Items.Add(resMan1.GetString("LblLinearText", ClassGlobal.Culture));
            sbCaltype.Items.Add(resMan1.GetString("LblQuadraticText", ClassGlobal.Culture));
            sbCaltype.Items.Add("Brix");
            sbCaltype.SelectedIndex = editingcal.CalType - 1;


            //Cal Ruleslabel
            lblCalRules.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblCalRules.Text = resMan1.GetString("LblCalRulesText", ClassGlobal.Culture);
            lblCalRules.ForeColor = ClassGlobal.ControlFontColour;

            //Cal rules button
            sbCalRules.BackColor = this.BackColor;
            sbCalRules.BaseColor = this.BackColor;
            sbCalRules.MainColour = ClassGlobal.ButtonColour;
            sbCalRules.PressedColour = ClassGlobal.ButtonPressedColour;
            sbCalRules.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            sbCalRules.Items.Clear();
            sbCalRules.Items.Add(resMan3.GetString("CBFilterAText", ClassGlobal.Culture));
            sbCalRules.Items.Add(resMan3.GetString("CalRulesSand0-2mmText", ClassGlobal.Culture));
            sbCalRules.Items.Add(resMan3.GetString("CalRulesSand0-4mmText", ClassGlobal.Culture));
            sbCalRules.Items.Add(resMan3.GetString("CalRulesGravel4-8mmText", ClassGlobal.Culture));
            sbCalRules.Items.Add(resMan3.GetString("CalRulesStone8-16mmText", ClassGlobal.Culture));
            sbCalRules.Items.Add(resMan3.GetString("CalRulesStone16-22mmText", ClassGlobal.Culture));
            // A stored rule index outside the six entries falls back to 0, the first entry. The
            // rule checks need an index above 0, so that entry runs no checks.
            if (editingcal.CalRules > -1 && editingcal.CalRules < sbCalRules.Items.Count)
            {
                sbCalRules.SelectedIndex = editingcal.CalRules;
            }
            else
            {
                sbCalRules.SelectedIndex = 0;
            }

            //Mode label
            lblMode.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblMode.ForeColor = ClassGlobal.ControlFontColour;
            lblMode.Text = resMan1.GetString("MeasModeText", ClassGlobal.Culture);

            //Mode button
            sbMode.BackColor = this.BackColor;
            sbMode.BaseColor = this.BackColor;
            sbMode.MainColour = ClassGlobal.ButtonColour;
            sbMode.PressedColour = ClassGlobal.ButtonPressedColour;
            sbMode.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            sbMode.Items.Clear();
            // Three modes, whose positions are the indexes that Show and
            // sbMode_SelectedIndexChanged translate to Factory, Referecned and Scaled.
            sbMode.Items.Add(resMan4.GetString("CBAnalogueAText", ClassGlobal.Culture));
            sbMode.Items.Add(resMan4.GetString("CBAnalogueBText", ClassGlobal.Culture));
            sbMode.Items.Add(resMan4.GetString("CBAnalogueCText", ClassGlobal.Culture));

            //setup cal coefficients labels
            lblA.Text = resMan1.GetString("LblAText", ClassGlobal.Culture);
            lblB.Text = resMan1.GetString("LblBText", ClassGlobal.Culture);
            lblC.Text = resMan1.GetString("LblCText", ClassGlobal.Culture);
            lblD.Text = resMan1.GetString("LblSSDText", ClassGlobal.Culture);

        }

        /// <summary>
        /// Disposes the designer component container, if there is one, then the form itself through
        /// the base class.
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
        /// Creates and positions the controls for a 480 by 272 borderless form and wires their
        /// events; btnTolerance's TextChanged is wired in the constructor instead. Many fonts and
        /// colours set here are replaced at run time by SetupControls.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.lblCalType = new System.Windows.Forms.Label();
            this.lblCalRules = new System.Windows.Forms.Label();
            this.lblA = new System.Windows.Forms.Label();
            this.tbA = new System.Windows.Forms.TextBox();
            this.tbC = new System.Windows.Forms.TextBox();
            this.lblC = new System.Windows.Forms.Label();
            this.tbB = new System.Windows.Forms.TextBox();
            this.lblB = new System.Windows.Forms.Label();
            this.tbD = new System.Windows.Forms.TextBox();
            this.lblD = new System.Windows.Forms.Label();
            this.btnEditPoints = new CustomControls.FancyButton();
            this.btnCancel = new CustomControls.FancyButton();
            this.btnOK = new CustomControls.FancyButton();
            this.sbCaltype = new CustomControls.SelectionBox();
            this.lblTolerance = new System.Windows.Forms.Label();
            this.btnTolerance = new CustomControls.FancyButton();
            this.sbCalRules = new CustomControls.SelectionBox();
            this.btnName = new CustomControls.FancyButton();
            this.sbMode = new CustomControls.SelectionBox();
            this.lblMode = new System.Windows.Forms.Label();
            this.tbTitle = new ucTitleBar();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblName.Location = new System.Drawing.Point(8, 57);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(152, 24);
            this.lblName.Text = "lblName";
            // 
            // lblCalType
            // 
            this.lblCalType.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblCalType.Location = new System.Drawing.Point(8, 94);
            this.lblCalType.Name = "lblCalType";
            this.lblCalType.Size = new System.Drawing.Size(152, 24);
            this.lblCalType.Text = "lblCalType";
            // 
            // lblCalRules
            // 
            this.lblCalRules.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblCalRules.Location = new System.Drawing.Point(8, 165);
            this.lblCalRules.Name = "lblCalRules";
            this.lblCalRules.Size = new System.Drawing.Size(152, 24);
            this.lblCalRules.Text = "lblCalRules";
            // 
            // lblA
            // 
            this.lblA.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblA.Location = new System.Drawing.Point(16, 239);
            this.lblA.Name = "lblA";
            this.lblA.Size = new System.Drawing.Size(20, 22);
            this.lblA.Text = "A";
            // 
            // tbA
            // 
            this.tbA.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.tbA.ForeColor = System.Drawing.Color.Gray;
            this.tbA.Location = new System.Drawing.Point(42, 239);
            this.tbA.Name = "tbA";
            this.tbA.Size = new System.Drawing.Size(45, 22);
            this.tbA.TabIndex = 55;
            this.tbA.GotFocus += new System.EventHandler(this.lose_focus);
            // 
            // tbC
            // 
            this.tbC.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.tbC.ForeColor = System.Drawing.Color.Gray;
            this.tbC.Location = new System.Drawing.Point(196, 239);
            this.tbC.Name = "tbC";
            this.tbC.Size = new System.Drawing.Size(45, 22);
            this.tbC.TabIndex = 57;
            this.tbC.GotFocus += new System.EventHandler(this.lose_focus);
            // 
            // lblC
            // 
            this.lblC.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblC.Location = new System.Drawing.Point(170, 239);
            this.lblC.Name = "lblC";
            this.lblC.Size = new System.Drawing.Size(20, 22);
            this.lblC.Text = "C";
            // 
            // tbB
            // 
            this.tbB.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.tbB.ForeColor = System.Drawing.Color.Gray;
            this.tbB.Location = new System.Drawing.Point(119, 239);
            this.tbB.Name = "tbB";
            this.tbB.Size = new System.Drawing.Size(45, 22);
            this.tbB.TabIndex = 60;
            this.tbB.GotFocus += new System.EventHandler(this.lose_focus);
            // 
            // lblB
            // 
            this.lblB.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblB.Location = new System.Drawing.Point(93, 239);
            this.lblB.Name = "lblB";
            this.lblB.Size = new System.Drawing.Size(20, 22);
            this.lblB.Text = "B";
            // 
            // tbD
            // 
            this.tbD.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.tbD.Location = new System.Drawing.Point(273, 239);
            this.tbD.Name = "tbD";
            this.tbD.Size = new System.Drawing.Size(45, 22);
            this.tbD.TabIndex = 63;
            this.tbD.TextChanged += new System.EventHandler(this.tbD_TextChanged);
            this.tbD.GotFocus += new System.EventHandler(this.tbD_GotFocus);
            // 
            // lblD
            // 
            this.lblD.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblD.Location = new System.Drawing.Point(247, 239);
            this.lblD.Name = "lblD";
            this.lblD.Size = new System.Drawing.Size(20, 22);
            this.lblD.Text = "D";
            // 
            // btnEditPoints
            // 
            this.btnEditPoints.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnEditPoints.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnEditPoints.BorderColor = System.Drawing.Color.Black;
            this.btnEditPoints.CornerSize = new System.Drawing.Size(30, 30);
            this.btnEditPoints.HoldDownRepeatAction = false;
            this.btnEditPoints.Location = new System.Drawing.Point(327, 6);
            this.btnEditPoints.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnEditPoints.Name = "btnEditPoints";
            this.btnEditPoints.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnEditPoints.RepeatActionSpeed = 0;
            this.btnEditPoints.Size = new System.Drawing.Size(146, 83);
            this.btnEditPoints.TabIndex = 72;
            this.btnEditPoints.Click += new System.EventHandler(this.btnEditPoints_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnCancel.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnCancel.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.CornerSize = new System.Drawing.Size(30, 30);
            this.btnCancel.HoldDownRepeatAction = false;
            this.btnCancel.Location = new System.Drawing.Point(327, 95);
            this.btnCancel.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnCancel.RepeatActionSpeed = 0;
            this.btnCancel.Size = new System.Drawing.Size(146, 83);
            this.btnCancel.TabIndex = 41;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnOK.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnOK.BorderColor = System.Drawing.Color.Black;
            this.btnOK.CornerSize = new System.Drawing.Size(30, 30);
            this.btnOK.HoldDownRepeatAction = false;
            this.btnOK.Location = new System.Drawing.Point(327, 184);
            this.btnOK.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnOK.Name = "btnOK";
            this.btnOK.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnOK.RepeatActionSpeed = 0;
            this.btnOK.Size = new System.Drawing.Size(146, 83);
            this.btnOK.TabIndex = 39;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // sbCaltype
            // 
            this.sbCaltype.Location = new System.Drawing.Point(161, 86);
            this.sbCaltype.Name = "sbCaltype";
            this.sbCaltype.Size = new System.Drawing.Size(157, 30);
            this.sbCaltype.TabIndex = 81;
            this.sbCaltype.SelectedIndexChanged += new System.EventHandler(this.sbCaltype_SelectedIndexChanged);
            // 
            // lblTolerance
            // 
            this.lblTolerance.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblTolerance.Location = new System.Drawing.Point(8, 128);
            this.lblTolerance.Name = "lblTolerance";
            this.lblTolerance.Size = new System.Drawing.Size(152, 24);
            this.lblTolerance.Text = "lblTolerance";
            // 
            // btnTolerance
            // 
            this.btnTolerance.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnTolerance.Location = new System.Drawing.Point(161, 122);
            this.btnTolerance.Name = "btnTolerance";
            this.btnTolerance.Size = new System.Drawing.Size(157, 30);
            this.btnTolerance.TabIndex = 101;
            this.btnTolerance.Click += new System.EventHandler(this.btnTolerance_Click);
            // 
            // sbCalRules
            // 
            this.sbCalRules.Location = new System.Drawing.Point(161, 158);
            this.sbCalRules.Name = "sbCalRules";
            this.sbCalRules.Size = new System.Drawing.Size(157, 30);
            this.sbCalRules.TabIndex = 110;
            this.sbCalRules.SelectedIndexChanged += new System.EventHandler(this.sbCalRules_SelectedIndexChanged);
            // 
            // btnName
            // 
            this.btnName.Location = new System.Drawing.Point(161, 52);
            this.btnName.Name = "btnName";
            this.btnName.Size = new System.Drawing.Size(157, 28);
            this.btnName.TabIndex = 119;
            this.btnName.Click += new System.EventHandler(this.btnName_Click);
            // 
            // sbMode
            // 
            this.sbMode.Location = new System.Drawing.Point(161, 193);
            this.sbMode.Name = "sbMode";
            this.sbMode.Size = new System.Drawing.Size(157, 30);
            this.sbMode.TabIndex = 129;
            this.sbMode.SelectedIndexChanged += new System.EventHandler(this.sbMode_SelectedIndexChanged);
            // 
            // lblMode
            // 
            this.lblMode.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblMode.Location = new System.Drawing.Point(8, 200);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(152, 24);
            this.lblMode.Text = "lblMode";
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 90;
            // 
            // EditCalibration1Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.sbMode);
            this.Controls.Add(this.lblMode);
            this.Controls.Add(this.btnName);
            this.Controls.Add(this.sbCalRules);
            this.Controls.Add(this.btnTolerance);
            this.Controls.Add(this.lblTolerance);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.sbCaltype);
            this.Controls.Add(this.btnEditPoints);
            this.Controls.Add(this.tbD);
            this.Controls.Add(this.lblD);
            this.Controls.Add(this.tbB);
            this.Controls.Add(this.lblB);
            this.Controls.Add(this.tbC);
            this.Controls.Add(this.lblC);
            this.Controls.Add(this.tbA);
            this.Controls.Add(this.lblA);
            this.Controls.Add(this.lblCalRules);
            this.Controls.Add(this.lblCalType);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "EditCalibration1Form";
            this.Text = "EditCalibration1Form";
            this.ResumeLayout(false);

        }
    }
}
