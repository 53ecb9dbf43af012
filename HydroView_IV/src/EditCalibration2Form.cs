/*
 * Provides a touch-screen page for editing a calibration's points, shown as a stack of
 * ucCalPointDisplay rows inside pnlCalPoints with one blank row always kept at the end for new
 * entries. The only record of which row is selected is its BackColor. A row painted in
 * ClassGlobal.HighlightColour is the selected one, and red marks a row with a missing value. The
 * up and down buttons move that colour and then shift every row so the selected one is visible.
 * Show loads a calibration and rebuilds the rows; the mode button switches the unscaled column
 * between input signals and rebuilds. The remaining buttons hand editingcal to the averaging,
 * graph or previous calibration forms, and OK first calculates coefficients and checks rules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using HydroLinkProtocol;
using HydroView_IV.Classes;
using SensorClass;

namespace HydroView_IV
{
    public class EditCalibration2Form : Form
    {
        #region Calibration Variables

        /// <summary>
        /// The calibration being edited. Show replaces it with the caller's calibration. Every row,
        /// header and rule check reads its CalMode and CalType.
        /// </summary>
        private ClassCalibrations._cal editingcal = new ClassCalibrations._cal();
        /// <summary>
        /// Caps the number of rows in pnlCalPoints, and the trailing blank row counts toward the
        /// cap.
        /// </summary>
        private const int MaxCalPointCount = 20;

        #endregion
        
        #region Windows Form Designer generated code

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // Only a Dispose call from code releases the designer component container; a finalizer
            // call skips straight to the base class.
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Global Variables

        //***********************************************************************
        //
        //Global Variables
        //
        //***********************************************************************

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private IContainer components;
        private CustomControls.FancyButton btnOK;
        private Label lblUnscaled;
        private Label lblMoisture;
        private Label lblInclude;
        private CustomControls.FancyButton btnShowGraph;
        private CustomControls.FancyButton btnRemoteAverage;
        private ucTitleBar tbTitle;
        private CustomControls.FancyButton btnModeSel;
        internal CustomControls.FancyButton btnUp;
        internal CustomControls.FancyButton btnDown;
        /// <summary>
        /// Its controls are all ucCalPointDisplay rows, placed by hand with Top rather than docked.
        /// Scrolling is done by moving every row's Top, so rows above or below the visible area
        /// have negative or oversized Top values.
        /// </summary>
        public Panel pnlCalPoints;
        private Label lblDateTime;


        /// <summary>
        /// Creates the controls at fixed pixel positions for a 480x272 borderless screen. Fonts,
        /// colours and texts set here are placeholders that SetupControls replaces. Calibration
        /// rows are added to pnlCalPoints at run time, not here.
        /// </summary>
        private void InitializeComponent()
        {
            pnlCalPoints = new Panel();
            lblUnscaled = new Label();
            lblMoisture = new Label();
            lblInclude = new Label();
            btnShowGraph = new CustomControls.FancyButton();
            btnOK = new CustomControls.FancyButton();
            btnRemoteAverage = new CustomControls.FancyButton();
            btnUp = new CustomControls.FancyButton();
            btnDown = new CustomControls.FancyButton();
            btnModeSel = new CustomControls.FancyButton();
            lblDateTime = new Label();
            tbTitle = new ucTitleBar();
            SuspendLayout();
            //
            //pnlCalPoints
            //
            pnlCalPoints.Location = new Point(77, 66);
            pnlCalPoints.Name = "pnlCalPoints";
            pnlCalPoints.Size = new Size(396, 110);
            //
            //lblUnscaled
            //
            lblUnscaled.Font = new Font("Arial", 12F, FontStyle.Bold);
            lblUnscaled.Location = new Point(244, 45);
            lblUnscaled.Name = "lblUnscaled";
            lblUnscaled.Size = new Size(100, 21);
            lblUnscaled.Text = "lblUnscaled";
            //
            //lblMoisture
            //
            lblMoisture.Font = new Font("Arial", 12F, FontStyle.Bold);
            lblMoisture.Location = new Point(351, 45);
            lblMoisture.Name = "lblMoisture";
            lblMoisture.Size = new Size(75, 21);
            lblMoisture.Text = "lblMoisture";
            //
            //lblInclude
            //
            lblInclude.Font = new Font("Arial", 12F, FontStyle.Bold);
            lblInclude.Location = new Point(430, 45);
            lblInclude.Name = "lblInclude";
            lblInclude.Size = new Size(43, 21);
            lblInclude.Text = "lblInclude";
            //
            //btnShowGraph
            //
            btnShowGraph.BackColor = Color.PaleGoldenrod;
            btnShowGraph.BaseColor = Color.PaleGoldenrod;
            btnShowGraph.BorderColor = Color.Black;
            btnShowGraph.CornerSize = new Size(30, 30);
            btnShowGraph.HoldDownRepeatAction = false;
            btnShowGraph.Location = new Point(221, 184);
            btnShowGraph.MainColour = Color.LightSkyBlue;
            btnShowGraph.Name = "btnShowGraph";
            btnShowGraph.PressedColour = Color.LightSlateGray;
            btnShowGraph.RepeatActionSpeed = 0;
            btnShowGraph.Size = new Size(100, 83);
            btnShowGraph.TabIndex = 55;
            btnShowGraph.Click += btnShowGraph_Click;
            //
            //btnOK
            //
            btnOK.BackColor = Color.PaleGoldenrod;
            btnOK.BaseColor = Color.PaleGoldenrod;
            btnOK.BorderColor = Color.Black;
            btnOK.CornerSize = new Size(30, 30);
            btnOK.HoldDownRepeatAction = false;
            btnOK.Location = new Point(327, 184);
            btnOK.MainColour = Color.LightSkyBlue;
            btnOK.Name = "btnOK";
            btnOK.PressedColour = Color.LightSlateGray;
            btnOK.RepeatActionSpeed = 0;
            btnOK.Size = new Size(146, 83);
            btnOK.TabIndex = 42;
            btnOK.Click += btnOK_Click;
            //
            //btnRemoteAverage
            //
            btnRemoteAverage.BackColor = Color.PaleGoldenrod;
            btnRemoteAverage.BaseColor = Color.PaleGoldenrod;
            btnRemoteAverage.BorderColor = Color.Black;
            btnRemoteAverage.CornerSize = new Size(20, 20);
            btnRemoteAverage.Font = new Font("Arial", 14F, FontStyle.Regular);
            btnRemoteAverage.HoldDownRepeatAction = false;
            btnRemoteAverage.Location = new Point(114, 184);
            btnRemoteAverage.MainColour = Color.LightSkyBlue;
            btnRemoteAverage.Name = "btnRemoteAverage";
            btnRemoteAverage.PressedColour = Color.LightSlateGray;
            btnRemoteAverage.RepeatActionSpeed = 0;
            btnRemoteAverage.Size = new Size(100, 83);
            btnRemoteAverage.TabIndex = 60;
            btnRemoteAverage.Click += btnRemoteAverage_Click;
            //
            //btnUp
            //
            btnUp.BaseColor = Color.Empty;
            btnUp.BorderColor = Color.Black;
            btnUp.CornerSize = new Size(20, 20);
            btnUp.Font = new Font("Arial", 16F, FontStyle.Regular);
            btnUp.HoldDownRepeatAction = false;
            btnUp.Location = new Point(8, 60);
            btnUp.MainColour = Color.LightSkyBlue;
            btnUp.Name = "btnUp";
            btnUp.PressedColour = Color.Empty;
            btnUp.RepeatActionSpeed = 250;
            btnUp.ScrollDirection = CustomControls.ScrollDirections.None;
            btnUp.Size = new Size(50, 50);
            btnUp.TabIndex = 72;
            btnUp.Click += btnUp_Click;
            //
            //btnDown
            //
            btnDown.BaseColor = Color.Empty;
            btnDown.BorderColor = Color.Black;
            btnDown.CornerSize = new Size(20, 20);
            btnDown.Font = new Font("Arial", 16F, FontStyle.Regular);
            btnDown.HoldDownRepeatAction = false;
            btnDown.Location = new Point(8, 125);
            btnDown.MainColour = Color.LightSkyBlue;
            btnDown.Name = "btnDown";
            btnDown.PressedColour = Color.Empty;
            btnDown.RepeatActionSpeed = 250;
            btnDown.ScrollDirection = CustomControls.ScrollDirections.None;
            btnDown.Size = new Size(50, 50);
            btnDown.TabIndex = 73;
            btnDown.Click += btnDown_Click;
            //
            //btnModeSel
            //
            btnModeSel.BackColor = Color.PaleGoldenrod;
            btnModeSel.BaseColor = Color.PaleGoldenrod;
            btnModeSel.BorderColor = Color.Black;
            btnModeSel.CornerSize = new Size(20, 20);
            btnModeSel.Font = new Font("Arial", 14F, FontStyle.Regular);
            btnModeSel.HoldDownRepeatAction = false;
            btnModeSel.Location = new Point(8, 184);
            btnModeSel.MainColour = Color.LightSkyBlue;
            btnModeSel.Name = "btnModeSel";
            btnModeSel.PressedColour = Color.LightSlateGray;
            btnModeSel.RepeatActionSpeed = 0;
            btnModeSel.Size = new Size(100, 83);
            btnModeSel.TabIndex = 74;
            btnModeSel.Click += btnModeSel_Click;
            //
            //lblDateTime
            //
            lblDateTime.Font = new Font("Arial", 12F, FontStyle.Bold);
            lblDateTime.Location = new Point(77, 45);
            lblDateTime.Name = "lblDateTime";
            lblDateTime.Size = new Size(165, 21);
            lblDateTime.Text = "lblDateTime";
            //
            //tbTitle
            //
            tbTitle.Location = new Point(8, 6);
            tbTitle.Name = "tbTitle";
            tbTitle.Size = new Size(310, 38);
            tbTitle.TabIndex = 65;
            //
            //EditCalibration2Form
            //
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new Size(480, 272);
            ControlBox = false;
            Controls.Add(lblDateTime);
            Controls.Add(btnModeSel);
            Controls.Add(btnDown);
            Controls.Add(btnUp);
            Controls.Add(tbTitle);
            Controls.Add(btnRemoteAverage);
            Controls.Add(btnShowGraph);
            Controls.Add(lblInclude);
            Controls.Add(lblMoisture);
            Controls.Add(lblUnscaled);
            Controls.Add(pnlCalPoints);
            Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.None;
            Name = "EditCalibration2Form";
            Text = "EditCalibration2Form";
            ResumeLayout(false);
        }
        #endregion
        #endregion

        #region Public Get
        /// <summary>
        /// Counts rows on screen, including the blank entry row, so it can be one more than the
        /// number of points holding values.
        /// </summary>
        public int PointsInList
        {
            get { return pnlCalPoints.Controls.Count; }
        }

        public int MaxCalPointsAllowed
        {
            get { return MaxCalPointCount; }
        }
        #endregion

        #region Setup Functions

        /// <summary>
        /// Applies the global theme colours, fonts and localized texts to every control, and hides
        /// the cursor when ClassGlobal.RunningCE is set. The moisture header depends on
        /// editingcal.CalType, so it reflects whichever calibration the form holds at the time of
        /// the call.
        /// </summary>
        public void SetupControls()
        {
            //Get the string manager to obtain language specific strings
            var ButtonStringManager = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            var StringManager = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            BackColor = ClassGlobal.FormColour;
            if (ClassGlobal.RunningCE)
            {
                Cursor.Hide();
            }
            tbTitle.BackColor = BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            tbTitle.Text = StringManager.GetString("LblEditCalibrationText", ClassGlobal.Culture);
            // Marks this form as page 2 of a 3-page sequence in the title bar.
            tbTitle.PageCount = 3; tbTitle.PageNumber = 2;
            btnOK.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnOK.Text = ButtonStringManager.GetString("BtnOKText", ClassGlobal.Culture);
            btnOK.MainColour = ClassGlobal.ButtonColour; btnOK.PressedColour = ClassGlobal.ButtonPressedColour;
            btnOK.BackColor = ClassGlobal.FormColour; btnOK.BaseColor = ClassGlobal.FormColour; btnOK.ForeColor = ClassGlobal.ButtonFontColour;
            btnRemoteAverage.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnRemoteAverage.Text = ButtonStringManager.GetString("AveragingText", ClassGlobal.Culture);
            btnRemoteAverage.MainColour = ClassGlobal.FunctionButtonColour; btnRemoteAverage.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnRemoteAverage.BackColor = ClassGlobal.FormColour; btnRemoteAverage.BaseColor = ClassGlobal.FormColour; btnRemoteAverage.ForeColor = ClassGlobal.ButtonFontColour;
            btnModeSel.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnModeSel.Text = StringManager.GetString("ModeText", ClassGlobal.Culture) + " >";
            btnModeSel.MainColour = ClassGlobal.FunctionButtonColour; btnModeSel.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnModeSel.BackColor = ClassGlobal.FormColour; btnModeSel.BaseColor = ClassGlobal.FormColour; btnModeSel.ForeColor = ClassGlobal.ButtonFontColour;
            btnShowGraph.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnShowGraph.Text = StringManager.GetString("BtnShowGraphText", ClassGlobal.Culture);
            btnShowGraph.MainColour = ClassGlobal.ButtonColour; btnShowGraph.PressedColour = ClassGlobal.ButtonPressedColour;
            btnShowGraph.BackColor = BackColor; btnShowGraph.BaseColor = BackColor; btnShowGraph.ForeColor = ClassGlobal.ButtonFontColour;
            pnlCalPoints.BackColor = Color.LightGray;
            btnUp.MainColour = ClassGlobal.FunctionButtonColour; btnUp.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            // btnUp and btnDown get different ScrollDirection values here, replacing the shared
            // value given in InitializeComponent.
            btnUp.BackColor = BackColor; btnUp.BaseColor = BackColor; btnUp.ScrollDirection = CustomControls.ScrollDirections.Up;
            btnDown.MainColour = ClassGlobal.FunctionButtonColour; btnDown.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnDown.BackColor = BackColor; btnDown.BaseColor = BackColor; btnDown.ScrollDirection = CustomControls.ScrollDirections.Down;
            lblDateTime.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblDateTime.Text = StringManager.GetString("DateTimeText", ClassGlobal.Culture);
            lblDateTime.ForeColor = ClassGlobal.ControlFontColour;
            lblUnscaled.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblUnscaled.Text = StringManager.GetString("LblUnscaledText", ClassGlobal.Culture);
            lblUnscaled.ForeColor = ClassGlobal.ControlFontColour;
            if (editingcal.CalType == ClassCalibrations.cTempOnlyCalType) lblMoisture.Text = StringManager.GetString("CBOPVarHText", ClassGlobal.Culture); //Temp Only
            else lblMoisture.Text = StringManager.GetString("LblMoistureText", ClassGlobal.Culture);
            lblMoisture.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblMoisture.ForeColor = ClassGlobal.ControlFontColour;
            lblInclude.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblInclude.Text = StringManager.GetString("LblInclText", ClassGlobal.Culture);
            lblInclude.ForeColor = ClassGlobal.ControlFontColour;
        }

        /// <summary>
        /// Appends one blank point. It creates a new _calpoint tagged with the calibration's CalNum
        /// and adds it to both editingcal.Points and the panel. When the panel already holds
        /// MaxCalPointCount rows, nothing is added.
        /// </summary>
        public void AddCalPoint()
        {
            //Only add a new calpoint if we haven't hit the limit
            if (pnlCalPoints.Controls.Count < MaxCalPointCount)
            {
                ClassCalibrations._calpoint NewCalPoint = new ClassCalibrations._calpoint();
                NewCalPoint.CalNum = editingcal.CalNum;
                editingcal.Points.Add(NewCalPoint);

                ucCalPointDisplay CalPointDisplay = new ucCalPointDisplay(NewCalPoint, editingcal.CalMode, editingcal.CalType);
                // A new row starts red because its values are empty.
                CalPointDisplay.BackColor = Color.Red;
                CalPointDisplay.Left = 1;
                if (pnlCalPoints.Controls.Count > 0)
                {
                    // Stacks the row one pixel below the current last row. The last row may have
                    // been scrolled, so the new row follows the scrolled position.
                    CalPointDisplay.Top = 1 + pnlCalPoints.Controls[pnlCalPoints.Controls.Count - 1].Bottom;
                }
                else { CalPointDisplay.Top = 1; }
                pnlCalPoints.Controls.Add(CalPointDisplay);
                // The new row takes the highlight only when no row is highlighted. An existing
                // selection is left alone.
                if (FindHighlightedLine() < 0)
                {
                    SetHighlightLine(pnlCalPoints.Controls.Count - 1);
                    ScrollToHighlightLine();
                }
                // There is now at least one row, so the down button is turned back on.
                // SetHighlightLine may then turn it off again.
                btnDown.Enabled = true;
            }
        }

        /// <summary>
        /// Shows a point produced elsewhere, such as by averaging, then restores a blank row after
        /// it. It needs at least one row in the panel already, because it reads the last control
        /// without checking the count. Example: 20 rows with a blank last row. The blank row is
        /// removed, leaving 19, and the new point makes 20. CanAddNewPoint becomes false, and the
        /// AddCalPoint call at the end adds nothing because the limit is reached.
        /// </summary>
        public void AddCalPoint(ClassCalibrations._calpoint PointToAdd)
        {
            var CalPointDisplay = new ucCalPointDisplay(PointToAdd, editingcal.CalMode, editingcal.CalType);
            CalPointDisplay.Left = 1;
            // The highlight is cleared first so that the last-row test below sees the row's normal
            // colour. After the new row is appended, it becomes the only highlighted row.
            ClearHighlightLine();
            ucCalPointDisplay LastControl = (ucCalPointDisplay)pnlCalPoints.Controls[pnlCalPoints.Controls.Count - 1];
            // The trailing row counts as blank only when all three of its texts are empty. A
            // partly filled row is kept, and the new point goes after it.
            if (LastControl.btnUnscaled.Text == "" && LastControl.btnMoisture.Text == "" && LastControl.btnDateTime.Text == "") { LastControl.Dispose(); }
            if (pnlCalPoints.Controls.Count > 0)
            {
                CalPointDisplay.Top = 1 + pnlCalPoints.Controls[pnlCalPoints.Controls.Count - 1].Bottom;
            }
            else 
            {
                CalPointDisplay.Top = 1; 
            }
            pnlCalPoints.Controls.Add(CalPointDisplay);
            SetHighlightLine(pnlCalPoints.Controls.Count - 1);
            ScrollToHighlightLine();

            // Tells the averaging form whether another point will fit. The value is decided before
            // the blank row is re-added.
            ClassGlobal.RemoteAveraging.CanAddNewPoint = pnlCalPoints.Controls.Count < MaxCalPointCount;
            AddCalPoint();
            if (FindHighlightedLine() < 0)
            {
                SetHighlightLine(pnlCalPoints.Controls.Count - 1);
                ScrollToHighlightLine();
            }
        }

        /// <summary>
        /// Moves the highlight to the row at Index and enables up and down according to whether
        /// rows exist above and below. An out-of-range index changes no colours. It only disables
        /// the button pointing past the end, so repeated presses at either end stop there.
        /// </summary>
        public void SetHighlightLine(int Index)
        {
            if (Index >= 0 && Index < pnlCalPoints.Controls.Count)
            {
                ClearHighlightLine();
                pnlCalPoints.Controls[Index].BackColor = ClassGlobal.HighlightColour;
                btnUp.Enabled = Index > 0;
                btnDown.Enabled = Index < pnlCalPoints.Controls.Count - 1;
            }
            else
            {
                if (Index < 0) { btnUp.Enabled = false; }
                if (Index >= pnlCalPoints.Controls.Count) { btnDown.Enabled = false; }
            }

        }

        /// <summary>
        /// Selects the row whose displayed unscaled and moisture values match the arguments to two
        /// decimal places. Both sides are scaled by 100 and rounded to integers before comparing.
        /// Example: 12.345 becomes 1234 under Convert's round-half-to-even. It matches a row
        /// showing "12.34" but not one showing "12.35". When several rows match, the last one wins.
        /// When none match, -99 is passed on, which only disables the up button.
        /// </summary>
        public void SetHighlightLine(double Unscaled, double Moisture)
        {
            int UnscaledValue = Convert.ToInt32(Unscaled * 100);
            int MoistureValue = Convert.ToInt32(Moisture * 100);
            int HighlightLine = -99;
            for (int Index = 0; Index < pnlCalPoints.Controls.Count; Index++)
            {
                double x;
                double y;
                try
                {
                    // A row whose text cannot be read as a number falls into the catch. It gets
                    // -9900, which becomes -990000 after scaling and is compared like any other
                    // value.
                    x = Convert.ToDouble(((ucCalPointDisplay)pnlCalPoints.Controls[Index]).btnUnscaled.Text);
                    y = Convert.ToDouble(((ucCalPointDisplay)pnlCalPoints.Controls[Index]).btnMoisture.Text);
                }
                catch
                {
                    x = -9900d;
                    y = -9900d;
                }
                int U = Convert.ToInt32(x * 100);
                int M = Convert.ToInt32(y * 100);
                if (UnscaledValue == U && MoistureValue == M)
                {
                    HighlightLine = Index;

                }
            }
            SetHighlightLine(HighlightLine);
        }

        /// <summary>
        /// Shifts all rows by the same amount so that the highlighted row fits inside the panel.
        /// Example: the panel height is 110 and the row's Bottom is 130. The offset is -20, so
        /// every row moves up 20 pixels. If a row were taller than the panel, the bottom check runs
        /// last and decides the offset. Nothing moves when no row is highlighted.
        /// </summary>
        public void ScrollToHighlightLine()
        {
            int Offset = 0;
            int CalPointIndex = FindHighlightedLine();
            if (CalPointIndex > -1 && CalPointIndex < pnlCalPoints.Controls.Count)
            {
                if (pnlCalPoints.Controls[CalPointIndex].Top < 0)
                {
                    Offset = -pnlCalPoints.Controls[CalPointIndex].Top;
                }
                if (pnlCalPoints.Controls[CalPointIndex].Bottom > pnlCalPoints.Height)
                {
                    Offset = pnlCalPoints.Height - pnlCalPoints.Controls[CalPointIndex].Bottom;
                }
                if (Offset != 0)
                {
                    foreach (Control item in pnlCalPoints.Controls)
                    {
                        item.Top += Offset;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when any row has empty moisture, unscaled and date/time texts. It checks
        /// every row, not just the last.
        /// </summary>
        public bool FindBlankLine()
        {
            bool Result = false;
            foreach (Control ctrl in pnlCalPoints.Controls)
            {
                if (ctrl.GetType() == typeof(ucCalPointDisplay))
                {
                    var DisplayPoint = (ucCalPointDisplay)ctrl;
                    if (DisplayPoint.btnMoisture.Text == "" && DisplayPoint.btnUnscaled.Text == "" && DisplayPoint.btnDateTime.Text == "")
                    {
                        Result = true;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Returns each highlighted row to its normal colour. A row missing its unscaled or
        /// moisture text goes back to red, and any other row takes the panel background. Rows that
        /// are not highlighted keep their colour.
        /// </summary>
        public void ClearHighlightLine()
        {
            foreach (Control ctrl in pnlCalPoints.Controls)
            {
                if (ctrl.BackColor == ClassGlobal.HighlightColour)
                {
                    if (ctrl.GetType() == typeof(ucCalPointDisplay))
                    {
                        var DisplayPoint = (ucCalPointDisplay)ctrl;
                        if (DisplayPoint.btnUnscaled.Text == "" || DisplayPoint.btnMoisture.Text == "")
                        {
                            ctrl.BackColor = Color.Red;
                        }
                        else
                        {
                            ctrl.BackColor = pnlCalPoints.BackColor;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the column headers and whether the mode button may be used, based on the configured
        /// sensor and editingcal. Temperature-only calibrations and CBOP sensors lock the mode, and
        /// CBOP also forces frequency mode. Otherwise a letter after the unscaled header shows the
        /// current input mode. If the configured sensor entry is null, nothing changes.
        /// </summary>
        public void SetupListTitle()
        {
            var StringManager = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor] != null)
            {
                if (editingcal.CalType == ClassCalibrations.cTempOnlyCalType) //Temp Only
                {
                    lblUnscaled.Text = "  " + StringManager.GetString("LblUnscaledText", ClassGlobal.Culture);
                    lblMoisture.Text = StringManager.GetString("CBOPVarHText", ClassGlobal.Culture);
                    btnModeSel.Enabled = false;
                }
                else if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs == Sensor.SensorConfig.CBOP)
                {
                    lblUnscaled.Text = "  " + StringManager.GetString("LblUnscaledText", ClassGlobal.Culture);
                    editingcal.CalMode = ClassCalibrations.cCalStateFrequency;
                    btnModeSel.Enabled = false;
                }
                else
                {
                    btnModeSel.Enabled = true;
                    lblMoisture.Text = StringManager.GetString("LblMoistureText", ClassGlobal.Culture);
                    switch (editingcal.CalMode)
                    {
                        case ClassCalibrations.cCalStateFrequency:
                            lblUnscaled.Text = StringManager.GetString("LblUnscaledText", ClassGlobal.Culture) + " F";
                            break;
                        case ClassCalibrations.cCalStateAmps:
                            lblUnscaled.Text = StringManager.GetString("LblUnscaledText", ClassGlobal.Culture) + " A";
                            break;
                        case ClassCalibrations.cCalStateVolts:
                            lblUnscaled.Text = StringManager.GetString("LblUnscaledText", ClassGlobal.Culture) + " V";
                            break;
                        case ClassCalibrations.cCalStateExternal:
                            lblUnscaled.Text = StringManager.GetString("LblUnscaledText", ClassGlobal.Culture) + " E";
                            break;
                        case ClassCalibrations.cCalStateInternal:
                            lblUnscaled.Text = StringManager.GetString("LblUnscaledText", ClassGlobal.Culture) + " I";
                            break;
                        // Any CalMode outside the five known states is set to 5 and the mode
                        // button is locked. Show, likewise, enables the button only when CalMode
                        // is below 5.
                        default:
                            lblUnscaled.Text = "  " + StringManager.GetString("LblUnscaledText", ClassGlobal.Culture);
                            editingcal.CalMode = 5;
                            btnModeSel.Enabled = false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds every row from editingcal. It clears the panel, calls PurgePoints and sets the
        /// headers first, because the row colours and the unscaled column both depend on the
        /// current CalMode. It always ends by appending a blank row through AddCalPoint, subject to
        /// the row limit.
        /// </summary>
        public void SetupPointsList()
        {
            SetupListTitle();
            while (pnlCalPoints.Controls.Count > 0) pnlCalPoints.Controls[0].Dispose();
            editingcal.PurgePoints();
            if (editingcal.Points != null)
            {
                foreach (ClassCalibrations._calpoint point in editingcal.Points)
                {
                    var CalPointDisplay = new ucCalPointDisplay(point, editingcal.CalMode, editingcal.CalType);
                    // A row is red when its value for the current mode or its moisture is below
                    // -90.
                    if (point.Unscaled[editingcal.CalMode] < -90 || point.Moisture < -90)
                    {
                        CalPointDisplay.BackColor = Color.Red;
                    }
                    else
                    {
                        CalPointDisplay.BackColor = pnlCalPoints.BackColor;
                    }
                    CalPointDisplay.Left = 1;
                    // Rows are placed from the top by count times height, so a rebuild always
                    // starts scrolled to the top.
                    CalPointDisplay.Top = 1 + CalPointDisplay.Height * pnlCalPoints.Controls.Count;
                    // A point is shown only if its moisture or any of its six unscaled entries is
                    // positive, whatever the current mode. A point with all of these at zero or
                    // below gets no row.
                    if (point.Moisture > 0 || point.Unscaled[0] > 0 || point.Unscaled[1] > 0 || point.Unscaled[2] > 0 || point.Unscaled[3] > 0 || point.Unscaled[4] > 0 || point.Unscaled[5] > 0) { pnlCalPoints.Controls.Add(CalPointDisplay); }
                }
            }
            AddCalPoint();
        }

        /// <summary>
        /// Returns the index of the last row in the highlight colour, or -99 if there is none.
        /// Callers add or subtract one and pass the result to SetHighlightLine. Example: -99 + 1
        /// gives -98, which that method treats as out of range.
        /// </summary>
        public int FindHighlightedLine()
        {
            int Result = -99;
            for (int LineCount = 0; LineCount < pnlCalPoints.Controls.Count; LineCount++)
            {
                if (pnlCalPoints.Controls[LineCount].BackColor == ClassGlobal.HighlightColour)
                {
                    Result = LineCount;
                }
            }
            return Result;
        }

        /// <summary>
        /// Decides whether averaging may start and prepares the averaging form's shared settings.
        /// Averaging proceeds without a prompt when there is room, meaning fewer than 20 rows, or
        /// exactly 20 with a blank row somewhere. Otherwise the user is asked, and answering Yes
        /// proceeds but forbids adding a new point.
        /// </summary>
        private bool SetupRemoteAveraging()
        {
            //Get the string manager to obtain language specific strings
            var StringManager = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            bool Result = false;
            if (pnlCalPoints.Controls.Count < MaxCalPointCount || (pnlCalPoints.Controls.Count == MaxCalPointCount && FindBlankLine()))
            {
                Result = true;
                ClassGlobal.RemoteAveraging.CanAddNewPoint = true;
            }
            else if (ClassGlobal.CustomMessageBox.Show(this, StringManager.GetString("NotEnoughSpaceAveragingText", ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Result = true;
                ClassGlobal.RemoteAveraging.CanAddNewPoint = false;
            }
            
            if (Result)
            {
                Sensor Sensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                if (Sensor != null)
                {
                    // A value of 0 triggers a request to the sensor before its value is used. The
                    // code then waits for the completed-request count to pass everything queued so
                    // far plus this request. Example: 10 complete and 2 pending give Reps 12, so
                    // the wait ends at 13 complete. The wait gives up after 40 sleeps of 100 ms,
                    // about 4 seconds, and runs on the calling thread.
                    if (Sensor.ConfigInputUse == 0)
                    {
                        int Reps;
                        int Retries;

                        Retries = 40;
                        Reps = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                        SensorComms.AddRequest(Sensor, HydroLink.MessageType.Responsive, Sensor.Parameter.InputUse, "");
                        while (SensorComms.RequestsComplete < Reps + 1 && Retries > 0)
                        {
                            Thread.Sleep(100);
                            Retries -= 1;
                        }
                    }
                    // The value is stored whether or not the request above completed in time.
                    ClassGlobal.RemoteAveraging.RememberSensorInputUse = Sensor.ConfigInputUse;
                    if (Sensor.AverageMode == 0)
                    {
                        int Reps;
                        int Retries;

                        Retries = 40;
                        Reps = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                        SensorComms.AddRequest(Sensor, HydroLink.MessageType.Responsive, Sensor.Parameter.AverageMode, "");
                        while (SensorComms.RequestsComplete < Reps + 1 && Retries > 0)
                        {
                            Thread.Sleep(100);
                            Retries -= 1;
                        }
                    }
                    // Filtered averaging is chosen only when AverageMode is exactly 1.
                    ClassGlobal.RemoteAveraging.AverageFilteredMode = (Sensor.AverageMode == 1);
                }
            }
            return Result;
        }

        #endregion

        #region Public Functions

        public EditCalibration2Form()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Loads a calibration and displays the form. After the rebuild, the first row is
        /// highlighted and the view scrolled to it. The button states are then set from the row
        /// count and the calibration: down is enabled only when a second row exists, and up starts
        /// disabled.
        /// </summary>
        public void Show(ClassCalibrations._cal CalibrationToEdit)
        {
            //Get the string manager to obtain language specific strings
            System.Resources.ResourceManager StringManager = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            editingcal = CalibrationToEdit;
            SetupPointsList();
            SetHighlightLine(0);
            ScrollToHighlightLine();
            btnDown.Enabled = pnlCalPoints.Controls.Count > 1;
            btnUp.Enabled = false;
            // This indexes SensorList with ConfigSensor without the range check that
            // btnOK_Click makes.
            btnModeSel.Enabled = (editingcal.CalMode < 5) && (editingcal.CalType != ClassCalibrations.cTempOnlyCalType) && !(ClassGlobal.SensorList[ClassGlobal.ConfigSensor] != null && ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs == Sensor.SensorConfig.CBOP);
            if (editingcal.CalType == ClassCalibrations.cTempOnlyCalType) lblMoisture.Text = StringManager.GetString("CBOPVarHText", ClassGlobal.Culture); //Temp Only
            else lblMoisture.Text = StringManager.GetString("LblMoistureText", ClassGlobal.Culture);
            
            base.Show();
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Disables and repaints the form before the coefficient work, so the screen shows it is
        /// busy. Coefficients are calculated first. The rule checks run only when CalRules is
        /// positive and a configured sensor exists.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Enabled = false;
            Refresh();

            editingcal.PurgePoints();
            ClassGlobal.EditCalibration3.CalculateCoefficients(ref editingcal);
            if (editingcal.CalRules > 0)
            {
                if (ClassGlobal.ConfigSensor > -1 && ClassGlobal.SensorList[ClassGlobal.ConfigSensor] != null)
                {
                    // The sensor's configuration decides which inputs the rules are checked for.
                    // Configurations in the first group are checked in mode 5 only, and DRL_25 and
                    // CBOP in frequency only. HS2002AL, HS2003AL and any unlisted configuration
                    // are checked in all five input states, in the order shown.
                    switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                    {
                        case Sensor.SensorConfig.BasicCal:
                        case Sensor.SensorConfig.PPTA:
                        case Sensor.SensorConfig.PPT:
                        case Sensor.SensorConfig.TM200PPA:
                        case Sensor.SensorConfig.EnviroSCAN:
                        case Sensor.SensorConfig.OnePointPPT:
                        case Sensor.SensorConfig.HS2000AL:
                        case Sensor.SensorConfig.HS2001AL:
                        case Sensor.SensorConfig.DecagonSoilVue1:
                        case Sensor.SensorConfig.DecagonSoilVue2:
                        case Sensor.SensorConfig.GM3:
                        case Sensor.SensorConfig.MLX90614BAB:
                        case Sensor.SensorConfig.Dacagon5TE:
                        case Sensor.SensorConfig.TEROS12:
                        case Sensor.SensorConfig.Zoram:
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, 5);
                            break;
                        case Sensor.SensorConfig.DRL_25:
                        case Sensor.SensorConfig.CBOP:
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, ClassCalibrations.cCalStateFrequency);
                            break;
                        case Sensor.SensorConfig.HS2002AL:
                        case Sensor.SensorConfig.HS2003AL:
                        default:
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, ClassCalibrations.cCalStateFrequency);
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, ClassCalibrations.cCalStateAmps);
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, ClassCalibrations.cCalStateVolts);
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, ClassCalibrations.cCalStateExternal);
                            ClassGlobal.EditCalibration3.CheckCalibrationRules(ref editingcal, ClassCalibrations.cCalStateInternal);
                            break;
                    }
                }
            }

            // The form is re-enabled before it is hidden, so it responds normally when shown
            // again. Control then returns to the first calibration page.
            Enabled = true;
            Visible = false;
            ClassGlobal.EditCalibration1.Show(false, null);
        }

        /// <summary>
        /// Disables the form, opens the graph on the current calibration, then re-enables and hides
        /// this form.
        /// </summary>
        private void btnShowGraph_Click(object sender, EventArgs e)
        {
            Enabled = false;
            Refresh();

            ClassGlobal.EditCalibration3.Show(editingcal);

            Enabled = true;
            Hide();
        }

        /// <summary>
        /// The form stays disabled while the averaging form is shown, and only when
        /// SetupRemoteAveraging agreed to proceed.
        /// </summary>
        private void btnRemoteAverage_Click(object sender, EventArgs e)
        {
            if (SetupRemoteAveraging())
            {
                Enabled = false;
                ClassGlobal.RemoteAveraging.Show(editingcal);
            }
        }

        /// <summary>
        /// Moves the highlight one row down, or with nothing highlighted passes -98, which disables
        /// up. Scrolling then brings the row into view.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            SetHighlightLine(FindHighlightedLine() + 1);
            ScrollToHighlightLine();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            SetHighlightLine(FindHighlightedLine() - 1);
            ScrollToHighlightLine();
        }

        /// <summary>
        /// Cycles the input mode. Frequency goes to volts, volts to external, and external back to
        /// frequency. Amps, internal and any other value also step into this cycle, at volts or
        /// frequency. Example: from internal the order is frequency, volts, external, frequency.
        /// </summary>
        private void btnModeSel_Click(object sender, EventArgs e)
        {
            switch (editingcal.CalMode)
            {
                case ClassCalibrations.cCalStateFrequency:
                    editingcal.CalMode = ClassCalibrations.cCalStateVolts;
                    break;
                case ClassCalibrations.cCalStateAmps:
                    editingcal.CalMode = ClassCalibrations.cCalStateVolts;
                    break;
                case ClassCalibrations.cCalStateVolts:
                    editingcal.CalMode = ClassCalibrations.cCalStateExternal;
                    break;
                case ClassCalibrations.cCalStateExternal:
                    editingcal.CalMode = ClassCalibrations.cCalStateFrequency;
                    break;
                case ClassCalibrations.cCalStateInternal:
                    editingcal.CalMode = ClassCalibrations.cCalStateFrequency;
                    break;
                default:
                    editingcal.CalMode = ClassCalibrations.cCalStateFrequency;
                    break;
            }
            
            // The highlighted index is read before the rebuild. The rebuild recreates every row
            // and highlights the new blank one, so the original selection is put back afterwards
            // by index.
            int CalPointIndex = FindHighlightedLine();
            SetupPointsList();
            SetHighlightLine(CalPointIndex);
            ScrollToHighlightLine();
        }

        #endregion
        
    }
}
