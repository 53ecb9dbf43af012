/*
 * Shows one calibration point as a row of three flat buttons and a tick box, and sends every click
 * on it to the shared calibration editor. The data constructor stores the point, an index into its
 * Unscaled readings and a type, then styles each button and fills its text. UpdateValues later
 * refills the same texts from the stored point. Time stamps are whole minutes counted from
 * midnight on 1 January 2000, and a zero or negative value shows as an empty button.
 */
using HydroView_IV.Classes;
using System;
using System.Windows.Forms;



namespace HydroView_IV {
    public partial class ucCalPointDisplay : UserControl {
        System.Resources.ResourceManager rm2 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
        /// <summary>
        /// The point shown by this row. WorkingMode picks which entry of its Unscaled readings is
        /// shown, and WorkingType is only passed on to the point editor.
        /// </summary>
        ClassCalibrations._calpoint WorkingPoint;
        int WorkingMode;
        int WorkingType;

        /// <summary>
        /// Styles the three buttons but sets no point, mode or type, so the buttons show no value.
        /// </summary>
        public ucCalPointDisplay() {
            InitializeComponent();
            btnDateTime.MainColour = System.Drawing.Color.White;
            btnDateTime.PressedColour = System.Drawing.Color.White;
            btnDateTime.BackColor = this.BackColor;
            btnDateTime.BaseColor = this.BackColor;
            btnDateTime.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize);
            btnDateTime.ForeColor = ClassGlobal.ControlFontColour;
            btnDateTime.CornerSize = new System.Drawing.Size(0, 0);

            btnMoisture.MainColour = System.Drawing.Color.White;
            btnMoisture.PressedColour = System.Drawing.Color.White;
            btnMoisture.BackColor = this.BackColor;
            btnMoisture.BaseColor = this.BackColor;
            btnMoisture.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize);
            btnMoisture.ForeColor = ClassGlobal.ControlFontColour;
            btnMoisture.CornerSize = new System.Drawing.Size(0, 0);

            btnUnscaled.MainColour = System.Drawing.Color.White;
            btnUnscaled.PressedColour = System.Drawing.Color.White;
            btnUnscaled.BackColor = this.BackColor;
            btnUnscaled.BaseColor = this.BackColor;
            btnUnscaled.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize);
            btnUnscaled.ForeColor = ClassGlobal.ControlFontColour;
            btnUnscaled.CornerSize = new System.Drawing.Size(0, 0);
        }

        /// <summary>
        /// Mode must be a valid index into the point's Unscaled readings, because it is used
        /// directly when the unscaled text is filled.
        /// </summary>
        public ucCalPointDisplay(HydroView_IV.Classes.ClassCalibrations._calpoint PointToDisplay, int Mode, int Type) {
            InitializeComponent();

            this.WorkingPoint = PointToDisplay;
            this.WorkingMode = Mode;
            this.WorkingType = Type;

            btnDateTime.MainColour = System.Drawing.Color.White;
            btnDateTime.PressedColour = System.Drawing.Color.White;
            btnDateTime.BackColor = this.BackColor;
            btnDateTime.BaseColor = this.BackColor;
            btnDateTime.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize);
            btnDateTime.ForeColor = ClassGlobal.ControlFontColour;
            btnDateTime.CornerSize = new System.Drawing.Size(0, 0);
            // A time stamp of 0 leaves the date button blank. For example, 1500 minutes gives 2
            // January 2000 01:00. It is shown as the culture's short date, a space, then hours and
            // minutes joined by the culture's time separator.
            if (WorkingPoint.TimeStamp  > 0) {
                DateTime DateTimeVar = new DateTime(2000, 1, 1, 0, 0, 0);
                DateTimeVar = DateTimeVar.AddMinutes(WorkingPoint.TimeStamp);
                btnDateTime.Text = DateTimeVar.ToString("d", ClassGlobal.Culture) + " " + DateTimeVar.ToString("HH");
                btnDateTime.Text += ClassGlobal.Culture.DateTimeFormat.TimeSeparator + DateTimeVar.ToString("mm");
            }

            btnMoisture.MainColour = System.Drawing.Color.White;
            btnMoisture.PressedColour = System.Drawing.Color.White;
            btnMoisture.BackColor = this.BackColor;
            btnMoisture.BaseColor = this.BackColor;
            btnMoisture.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize);
            btnMoisture.ForeColor = ClassGlobal.ControlFontColour;
            btnMoisture.CornerSize = new System.Drawing.Size(0, 0);
            // F1 rounds to one decimal place, so 12.36 shows as 12.4.
            if (WorkingPoint.Moisture > 0) {
                btnMoisture.Text = WorkingPoint.Moisture.ToString("F1", ClassGlobal.Culture);
            } else {
                btnMoisture.Text = "";
            }

            btnUnscaled.MainColour = System.Drawing.Color.White;
            btnUnscaled.PressedColour = System.Drawing.Color.White;
            btnUnscaled.BackColor = this.BackColor;
            btnUnscaled.BaseColor = this.BackColor;
            btnUnscaled.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize);
            btnUnscaled.ForeColor = ClassGlobal.ControlFontColour;
            btnUnscaled.CornerSize = new System.Drawing.Size(0, 0);

            if (WorkingPoint.Unscaled[Mode] > 0) {
                btnUnscaled.Text = WorkingPoint.Unscaled[Mode].ToString("F1", ClassGlobal.Culture);
            } else {
                btnUnscaled.Text = "";
            }

            // Any nonzero Include value ticks the box.
            if (WorkingPoint.Include == 0) {
                cbInclude.Checked = false;
            } else {
                cbInclude.Checked = true;
            }
        }

        /// <summary>
        /// Handles clicks on the row and on all four child controls. The row's position among its
        /// parent's controls is the line that gets highlighted, so the row must already sit in a
        /// parent.
        /// </summary>
        private void Control_Clicked(object sender, System.EventArgs e) {
            ClassGlobal.EditCalibration2.ClearHighlightLine();
            ClassGlobal.EditCalibration2.SetHighlightLine(this.Parent.Controls.IndexOf(this));
            // Only the tick box is a FancyCheckBox, so this branch runs for it alone. It copies
            // the tick into Include and flags the coefficients for recalculation.
            if (sender.GetType() == typeof(CustomControls.FancyCheckBox)) {
                WorkingPoint.Include = cbInclude.Checked ? 1 : 0;
                ClassCalibrations.CoeffCalcReq = true;
            } else {
                // A point with no time stamp gets the current time in whole minutes since 1
                // January 2000. The uint cast drops the fraction, so 90.7 minutes becomes 90.
                if (WorkingPoint.TimeStamp == 0) {
                    WorkingPoint.TimeStamp = (uint)DateTime.Now.Subtract(new DateTime(2000, 1, 1, 0, 0, 0)).TotalMinutes;
                }
                // Disables the calibration editor before opening the point editor, which receives
                // this row together with the point.
                ClassGlobal.EditCalibration2.Enabled = false;
                ClassGlobal.EditCalPoint.Show(WorkingPoint, WorkingType, this);
            }
        }
        /// <summary>
        /// Refills the texts from the stored point, using the same formats and blank-on-zero rules
        /// as the data constructor.
        /// </summary>
        public void UpdateValues() {
            if (WorkingPoint.Unscaled[WorkingMode] > 0) {
                btnUnscaled.Text = WorkingPoint.Unscaled[WorkingMode].ToString("F1", ClassGlobal.Culture);
            } else {
                btnUnscaled.Text = "";
            }

            if (WorkingPoint.Moisture > 0) {
                btnMoisture.Text = WorkingPoint.Moisture.ToString("F1", ClassGlobal.Culture);
            } else {
                btnMoisture.Text = "";
            }

            if (WorkingPoint.TimeStamp > 0) {
                DateTime DateTimeVar = new DateTime(2000, 1, 1, 0, 0, 0);
                DateTimeVar = DateTimeVar.AddMinutes(WorkingPoint.TimeStamp);
                btnDateTime.Text = DateTimeVar.ToString("d", ClassGlobal.Culture) + " " + DateTimeVar.ToString("HH");
                btnDateTime.Text += ClassGlobal.Culture.DateTimeFormat.TimeSeparator + DateTimeVar.ToString("mm");
            } else {
                // Unlike the constructor, a missing time stamp here also clears the date text and
                // unticks the box, but it does not change the point's Include value.
                btnDateTime.Text = "";
                cbInclude.Checked = false;
            }
        }
    }
}
