/*
 * Shows one calibration as a graph of moisture against raw sensor reading, with one data line and
 * one fitted line per measurement mode, and keeps the fit coefficients in step with the points.
 * SetupControls styles the controls and creates the seventeen graph lines, so it must run before
 * Show. Show stores the calibration, then SetupGraph loads the points, sets axis limits, calls
 * CalculateCoefficients and, for linear fits, CheckCalibrationRules, and draws the fitted curves.
 * UpdateGraph then picks which lines are visible, marks points outside tolerance and lays out the
 * rule message. The mode button cycles modes through UpdateGraph, the arrow buttons move the
 * highlight along the current mode's data, and the list button hands the highlighted point back to
 * the list form, with WorkingCal, RememberMode and CalRulesResult as the state these steps share.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using GraphControl;
using HydroView_IV.Classes;

using Ionic.Zip;

namespace HydroView_IV
{
    /// <summary>
    /// Borderless form sized for a 480 by 272 display: the graph fills the left side and the mode,
    /// arrow and list buttons sit in a column on the right.
    /// </summary>
    public class EditCalibration3Form : System.Windows.Forms.Form
    {
        /// <summary>
        /// Designer container; Dispose releases it only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Indices into grCalibration.GraphData. Entries 0 to 5 hold the raw points of each mode in
        /// the same order as the mode numbers stored in CalMode and in the six-slot coefficient
        /// arrays, so a mode number can index this list directly.
        /// </summary>
        const int LineDataF = 0;
        const int LineDataA = 1;
        const int LineDataV = 2;
        const int LineDataE = 3;
        const int LineDataI = 4;
        const int LineDataLegacy = 5;
        /// <summary>
        /// Each fitted-curve line sits exactly six places after its data line, and UpdateGraph
        /// relies on this when it shows line i + 6 together with data line i.
        /// </summary>
        const int LineBestFitF = 6;
        const int LineBestFitA = 7;
        const int LineBestFitV = 8;
        const int LineBestFitE = 9;
        const int LineBestFitI = 10;
        const int LineBestFitLegacy = 11;
        /// <summary>
        /// Overlay lines drawn on top of the mode lines: the highlighted point, the
        /// out-of-tolerance points, the current-sensor curve and the two rule limit lines.
        /// </summary>
        const int LineHighlight = 12;
        const int LineTolerance = 13;
        const int LineCurrentSensor = 14;
        const int LineMinCalRule = 15;
        const int LineMaxCalRule = 16;
        /// <summary>
        /// Number of lines SetupControls makes sure exist; every index above must stay below it.
        /// </summary>
        const int NumberOfLinesOnGraph = 17;
        /// <summary>
        /// One rule message per mode (0 to 5). CheckCalibrationRules fills it and UpdateGraph shows
        /// it; an empty string means that mode has no message.
        /// </summary>
        private string[] CalRulesResult = new string[6] { "", "", "", "", "", "" };
        private System.Windows.Forms.Label lblCalRuleResult;
        private ucTitleBar tbTitle;
        private CustomControls.FancyButton btnShowList;
        private GraphControl.Graph grCalibration;
        private CustomControls.FancyButton btnLeft;
        private CustomControls.FancyButton btnRight;
        private CustomControls.FancyButton btnModeSel;
        private Label lblF;
        private Label lblV;
        private Label lblE;
        /// <summary>
        /// Calibration being edited. Show sets it, every other method reads it, and
        /// CalculateCoefficients and CheckCalibrationRules write its coefficient arrays.
        /// </summary>
        private Classes.ClassCalibrations._cal WorkingCal;
        /// <summary>
        /// Mode the calibration had when Show was called. btnShowList_Click uses it to pick the
        /// data line for the highlighted point, and restores it when the user leaves from the
        /// combined view.
        /// </summary>
        private int RememberMode;

        /// <summary>
        /// Only builds the controls; SetupControls must still be called to apply colours and text
        /// and to create the graph lines.
        /// </summary>
        public EditCalibration3Form()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
        }

        /// <summary>
        /// Entry point for opening the screen with a calibration. The graph is rebuilt and its
        /// visibility set before the form is shown, so the form appears already drawn.
        /// </summary>
        public void Show(Classes.ClassCalibrations._cal CalibrationToShow)
        {
            WorkingCal = CalibrationToShow;
            RememberMode = WorkingCal.CalMode;
            SetupGraph();
            // The first view uses the mode the calibration was saved with.
            UpdateGraph(WorkingCal.CalMode);

            // Mode switching is offered only when several modes can be shown. Legacy mode 5, fit
            // type 3 and VARIO300 sensors stay on a single mode, so the button is disabled and the
            // F, V and E legend letters are hidden.
            if ((WorkingCal.CalMode == 5) || (WorkingCal.CalType == 3) || (ClassGlobal.SensorList[ClassGlobal.ConfigSensor]?.CustomConfigs == SensorClass.Sensor.SensorConfig.VARIO300))
            {
                // One chained assignment sets the button's Enabled and all three labels' Visible
                // to the same value.
                btnModeSel.Enabled = lblF.Visible = lblV.Visible = lblE.Visible = false;
            }
            else
            {
                btnModeSel.Enabled = lblF.Visible = lblV.Visible = lblE.Visible = true;
            }

            this.Show();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the designer container; in both cases the base form
            // then disposes itself.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

       #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCalRuleResult = new System.Windows.Forms.Label();
            this.btnShowList = new CustomControls.FancyButton();
            this.btnLeft = new CustomControls.FancyButton();
            this.btnRight = new CustomControls.FancyButton();
            this.btnModeSel = new CustomControls.FancyButton();
            this.lblF = new System.Windows.Forms.Label();
            this.lblV = new System.Windows.Forms.Label();
            this.lblE = new System.Windows.Forms.Label();
            this.grCalibration = new GraphControl.Graph();
            this.tbTitle = new ucTitleBar();
            this.SuspendLayout();
            // 
            // lblCalRuleResult
            // 
            this.lblCalRuleResult.BackColor = Color.White;
            this.lblCalRuleResult.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblCalRuleResult.ForeColor = System.Drawing.Color.Red;
            this.lblCalRuleResult.Location = new System.Drawing.Point(33, 79);
            this.lblCalRuleResult.Name = "lblCalRuleResult";
            this.lblCalRuleResult.Size = new System.Drawing.Size(305, 56);
            this.lblCalRuleResult.Text = "lblCalRuleResult";
            this.lblCalRuleResult.TextAlign = ContentAlignment.TopRight;
            this.lblCalRuleResult.Visible = false;
            // 
            // btnShowList
            // 
            this.btnShowList.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnShowList.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnShowList.BorderColor = System.Drawing.Color.Black;
            this.btnShowList.CornerSize = new System.Drawing.Size(30, 30);
            this.btnShowList.HoldDownRepeatAction = false;
            this.btnShowList.Location = new System.Drawing.Point(327, 183);
            this.btnShowList.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnShowList.Name = "btnShowList";
            this.btnShowList.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnShowList.RepeatActionSpeed = 0;
            this.btnShowList.Size = new System.Drawing.Size(146, 83);
            this.btnShowList.TabIndex = 68;
            this.btnShowList.Click += new System.EventHandler(this.btnShowList_Click);
            // 
            // btnLeft
            // 
            this.btnLeft.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnLeft.BorderColor = System.Drawing.Color.Black;
            this.btnLeft.CornerSize = new System.Drawing.Size(30, 30);
            this.btnLeft.Location = new System.Drawing.Point(327, 95);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(70, 83);
            this.btnLeft.TabIndex = 71;
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // btnRight
            // 
            this.btnRight.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnRight.BorderColor = System.Drawing.Color.Black;
            this.btnRight.CornerSize = new System.Drawing.Size(30, 30);
            this.btnRight.Location = new System.Drawing.Point(403, 95);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(70, 83);
            this.btnRight.TabIndex = 72;
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // btnModeSel
            // 
            this.btnModeSel.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnModeSel.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnModeSel.BorderColor = System.Drawing.Color.Black;
            this.btnModeSel.CornerSize = new System.Drawing.Size(30, 30);
            this.btnModeSel.HoldDownRepeatAction = false;
            this.btnModeSel.Location = new System.Drawing.Point(327, 6);
            this.btnModeSel.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnModeSel.Name = "btnModeSel";
            this.btnModeSel.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnModeSel.RepeatActionSpeed = 0;
            this.btnModeSel.Size = new System.Drawing.Size(146, 83);
            this.btnModeSel.TabIndex = 73;
            this.btnModeSel.Click += new System.EventHandler(this.btnModeSel_Click);
            // 
            // lblF
            // 
            this.lblF.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.lblF.ForeColor = System.Drawing.Color.Blue;
            this.lblF.Location = new System.Drawing.Point(145, 47);
            this.lblF.Name = "lblF";
            this.lblF.Size = new System.Drawing.Size(22, 26);
            this.lblF.Text = "F";
            // 
            // lblV
            // 
            this.lblV.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.lblV.ForeColor = System.Drawing.Color.Orange;
            this.lblV.Location = new System.Drawing.Point(173, 47);
            this.lblV.Name = "lblV";
            this.lblV.Size = new System.Drawing.Size(22, 26);
            this.lblV.Text = "V";
            // 
            // lblE
            // 
            this.lblE.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.lblE.ForeColor = System.Drawing.Color.LimeGreen;
            this.lblE.Location = new System.Drawing.Point(201, 47);
            this.lblE.Name = "lblE";
            this.lblE.Size = new System.Drawing.Size(22, 26);
            this.lblE.Text = "E";
            // 
            // grCalibration
            // 
            this.grCalibration.ClickAddPointEnabled = false;
            this.grCalibration.ClickAddPointLine = 0;
            this.grCalibration.GridLinesEnabled = false;
            this.grCalibration.LegendLineLength = 15;
            this.grCalibration.Location = new System.Drawing.Point(8, 50);
            this.grCalibration.Name = "grCalibration";
            this.grCalibration.Size = new System.Drawing.Size(371, 216);
            this.grCalibration.TabIndex = 69;
            this.grCalibration.XGridLineDivider = 0;
            this.grCalibration.YAxisRight = false;
            this.grCalibration.YGridLineDivider = 0;
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 70;
            // 
            // EditCalibration3Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.lblE);
            this.Controls.Add(this.lblV);
            this.Controls.Add(this.lblF);
            this.Controls.Add(this.btnModeSel);
            this.Controls.Add(this.lblCalRuleResult);
            this.Controls.Add(this.btnRight);
            this.Controls.Add(this.btnLeft);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.btnShowList);
            this.Controls.Add(this.grCalibration);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "EditCalibration3Form";
            this.Text = "EditCalibration3Form";
            this.ResumeLayout(false);

        }
        #endregion



        /// <summary>
        /// Applies the global colours, fonts and language strings and builds the fixed graph
        /// structure. It must run before Show, because SetupGraph and UpdateGraph index GraphData
        /// up to NumberOfLinesOnGraph - 1 and only this method creates those lines.
        /// </summary>
        public void SetupControls()
        {
            // This screen takes its texts from the sensor-configuration string table and looks
            // them up with ClassGlobal.Culture.
            ResourceManager rm_FrmEditCalibration1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            this.BackColor = ClassGlobal.FormColour;

            if (ClassGlobal.RunningCE)
            {
                Cursor.Hide();
            }

            tbTitle.BackColor = this.BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            tbTitle.Text = rm_FrmEditCalibration1.GetString("LblEditCalibrationText", ClassGlobal.Culture);
            // The title bar shows this screen as page 3 of 3.
            tbTitle.PageCount = 3;
            tbTitle.PageNumber = 3;

            btnShowList.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnShowList.Text = rm_FrmEditCalibration1.GetString("BtnShowGraphBText", ClassGlobal.Culture);
            btnShowList.MainColour = ClassGlobal.ButtonColour;
            btnShowList.PressedColour = ClassGlobal.ButtonPressedColour;
            btnShowList.BackColor = this.BackColor;
            btnShowList.BaseColor = this.BackColor;
            btnShowList.ForeColor = ClassGlobal.ButtonFontColour;

            btnModeSel.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnModeSel.Text = rm_FrmEditCalibration1.GetString("ModeText", ClassGlobal.Culture) + " >";
            btnModeSel.MainColour = ClassGlobal.FunctionButtonColour;
            btnModeSel.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnModeSel.BackColor = ClassGlobal.FormColour;
            btnModeSel.BaseColor = ClassGlobal.FormColour;
            btnModeSel.ForeColor = ClassGlobal.ButtonFontColour;

            // btnLeft is wired to MoveHighlightPointDown and btnRight to MoveHighlightPointUp,
            // matching the Down and Up directions given here.
            btnLeft.ScrollDirection = CustomControls.ScrollDirections.Down;
            btnLeft.MainColour = ClassGlobal.FunctionButtonColour;
            btnLeft.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnLeft.BackColor = this.BackColor;
            btnLeft.BaseColor = this.BackColor;
            btnLeft.ForeColor = ClassGlobal.ButtonFontColour;

            btnRight.ScrollDirection = CustomControls.ScrollDirections.Up;
            btnRight.MainColour = ClassGlobal.FunctionButtonColour;
            btnRight.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnRight.BackColor = this.BackColor;
            btnRight.BaseColor = this.BackColor;
            btnRight.ForeColor = ClassGlobal.ButtonFontColour;

            grCalibration.BackColor = this.BackColor;

            {
                // The X axis is the unscaled sensor reading. Shift buttons are hidden and the
                // limit boxes are read-only, so the limits change only in code. The range 0 to 100
                // is a starting value that SetupGraph replaces with one derived from the data.
                GraphControl.Axis WorkingAxis = grCalibration.XAxes[0];
                WorkingAxis.TopShiftDown.Visible = false;
                WorkingAxis.TopShiftUp.Visible = false;
                WorkingAxis.BottomShiftDown.Visible = false;
                WorkingAxis.BottomShiftUp.Visible = false;
                WorkingAxis.BottomLimitBox.Visible = true;
                WorkingAxis.BottomLimitBox.BorderStyle = BorderStyle.None;
                WorkingAxis.BottomLimitBox.BackColor = this.BackColor;
                WorkingAxis.BottomLimitBox.Enabled = true;
                WorkingAxis.BottomLimitBox.ReadOnly = true;
                WorkingAxis.BottomLimitBox.Font = new Font(ClassGlobal.ControlFontName, 10, FontStyle.Regular);
                WorkingAxis.TopLimitBox.Visible = true;
                WorkingAxis.TopLimitBox.BorderStyle = BorderStyle.None;
                WorkingAxis.TopLimitBox.BackColor = this.BackColor;
                WorkingAxis.TopLimitBox.Enabled = true;
                WorkingAxis.TopLimitBox.ReadOnly = true;
                WorkingAxis.TopLimitBox.Font = new Font(ClassGlobal.ControlFontName, 10, FontStyle.Regular);
                WorkingAxis.TitleBox.Visible = true;
                WorkingAxis.Title = rm_FrmEditCalibration1.GetString("LblUnscaledText", ClassGlobal.Culture);
                WorkingAxis.TitleBox.Font = new Font(ClassGlobal.ControlFontName, 10, FontStyle.Regular);
                WorkingAxis.TopLimit = 100;
                WorkingAxis.BottomLimit = 0;
            }

            {
                // The Y axis is moisture in percent. SetupGraph later replaces the top limit of
                // 25, and for fit type 3 also the title.
                GraphControl.Axis WorkingAxis = grCalibration.YAxes[0];
                WorkingAxis.TopShiftDown.Visible = false;
                WorkingAxis.TopShiftUp.Visible = false;
                WorkingAxis.BottomShiftDown.Visible = false;
                WorkingAxis.BottomShiftUp.Visible = false;
                WorkingAxis.BottomLimitBox.Visible = true;
                WorkingAxis.BottomLimitBox.BorderStyle = BorderStyle.None;
                WorkingAxis.BottomLimitBox.BackColor = this.BackColor;
                WorkingAxis.BottomLimitBox.Enabled = true;
                WorkingAxis.BottomLimitBox.ReadOnly = true;
                WorkingAxis.BottomLimitBox.Font = new Font(ClassGlobal.ControlFontName, 10, FontStyle.Regular);
                WorkingAxis.TopLimitBox.Visible = true;
                WorkingAxis.TopLimitBox.BorderStyle = BorderStyle.None;
                WorkingAxis.TopLimitBox.BackColor = this.BackColor;
                WorkingAxis.TopLimitBox.Enabled = true;
                WorkingAxis.TopLimitBox.ReadOnly = true;
                WorkingAxis.TopLimitBox.Font = new Font(ClassGlobal.ControlFontName, 10, FontStyle.Regular);
                WorkingAxis.TitleBox.Visible = true;
                WorkingAxis.Title = "%";
                WorkingAxis.TitleBox.Font = new Font(ClassGlobal.ControlFontName, 12, FontStyle.Regular);
                WorkingAxis.TitleBox.Height = 19;
                WorkingAxis.BottomLimit = 0;
                WorkingAxis.TopLimit = 25;
            }

            // Creates any missing lines so that all seventeen fixed indices exist. Lines that
            // already exist, for example on a second call, are kept and only restyled below.
            while (grCalibration.GraphData.Count < NumberOfLinesOnGraph)
            {
                grCalibration.GraphData.Add(new GraphControl.Line(grCalibration));
            }

            {
                // Data lines show dots only, and fitted lines show solid width-2 lines without
                // dots. The graph's own legend boxes are hidden, so the blue, orange and
                // lime-green F, V and E fitted-line colours match the lblF, lblV and lblE labels
                // that serve as the legend.
                GraphControl.Line WorkingLine;
                WorkingLine = grCalibration.GraphData[LineDataF];
                WorkingLine.Name = "Mode F";
                WorkingLine.LegendBox.Visible = false;
                WorkingLine.LineColor = Color.Black;
                WorkingLine.DotsVisible = true;
                WorkingLine.LineVisible = false;
                WorkingLine = grCalibration.GraphData[LineDataA];
                WorkingLine.Name = "Mode A";
                WorkingLine.LegendBox.Visible = false;
                WorkingLine.LineColor = Color.Black;
                WorkingLine.DotsVisible = true;
                WorkingLine.LineVisible = false;
                WorkingLine = grCalibration.GraphData[LineDataV];
                WorkingLine.Name = "Mode V";
                WorkingLine.LegendBox.Visible = false;
                WorkingLine.LineColor = Color.Black;
                WorkingLine.DotsVisible = true;
                WorkingLine.LineVisible = false;
                WorkingLine = grCalibration.GraphData[LineDataE];
                WorkingLine.Name = "Mode E";
                WorkingLine.LegendBox.Visible = false;
                WorkingLine.LineColor = Color.Black;
                WorkingLine.DotsVisible = true;
                WorkingLine.LineVisible = false;
                WorkingLine = grCalibration.GraphData[LineDataI];
                WorkingLine.Name = "Mode I";
                WorkingLine.LegendBox.Visible = false;
                WorkingLine.LineColor = Color.Black;
                WorkingLine.DotsVisible = true;
                WorkingLine.LineVisible = false;
                WorkingLine = grCalibration.GraphData[LineDataLegacy];
                WorkingLine.Name = "Legacy";
                WorkingLine.LegendBox.Visible = false;
                WorkingLine.LineColor = Color.Black;
                WorkingLine.DotsVisible = true;
                WorkingLine.LineVisible = false;
                WorkingLine = grCalibration.GraphData[LineBestFitF];
                WorkingLine.Name = "Best Fit F";
                WorkingLine.LegendBox.Visible = false;
                WorkingLine.LineColor = Color.Blue;
                WorkingLine.LineWidth = 2;
                WorkingLine.DotsVisible = false;
                WorkingLine.LineVisible = true;
                WorkingLine = grCalibration.GraphData[LineBestFitA];
                WorkingLine.Name = "Best Fit A";
                WorkingLine.LegendBox.Visible = false;
                WorkingLine.LineColor = Color.DarkViolet;
                WorkingLine.LineWidth = 2;
                WorkingLine.DotsVisible = false;
                WorkingLine.LineVisible = true;
                WorkingLine = grCalibration.GraphData[LineBestFitV];
                WorkingLine.Name = "Best Fit V";
                WorkingLine.LegendBox.Visible = false;
                WorkingLine.LineColor = Color.Orange;
                WorkingLine.LineWidth = 2;
                WorkingLine.DotsVisible = false;
                WorkingLine.LineVisible = true;
                WorkingLine = grCalibration.GraphData[LineBestFitE];
                WorkingLine.Name = "Best Fit E";
                WorkingLine.LegendBox.Visible = false;
                WorkingLine.LineColor = Color.LimeGreen;
                WorkingLine.LineWidth = 2;
                WorkingLine.DotsVisible = false;
                WorkingLine.LineVisible = true;
                WorkingLine = grCalibration.GraphData[LineBestFitI];
                WorkingLine.Name = "Best Fit I";
                WorkingLine.LegendBox.Visible = false;
                WorkingLine.LineColor = Color.Turquoise;
                WorkingLine.LineWidth = 2;
                WorkingLine.DotsVisible = false;
                WorkingLine.LineVisible = true;
                WorkingLine = grCalibration.GraphData[LineBestFitLegacy];
                WorkingLine.Name = "Best Fit Legacy";
                WorkingLine.LegendBox.Visible = false;
                WorkingLine.LineColor = Color.DarkBlue;
                WorkingLine.LineWidth = 2;
                WorkingLine.DotsVisible = false;
                WorkingLine.LineVisible = true;
                // The highlight line draws hollow size-3 dots in the global highlight colour. Its
                // entries with X = -10 stand for points that are not highlighted.
                WorkingLine = grCalibration.GraphData[LineHighlight];
                WorkingLine.Name = "Highlighted Point";
                WorkingLine.LegendBox.Visible = false;
                WorkingLine.LineColor = ClassGlobal.HighlightColour;
                WorkingLine.DotsVisible = true;
                WorkingLine.DotsFilled = false;
                WorkingLine.DotSize = 3;
                WorkingLine.LineVisible = false;
                // Red dots for points outside tolerance. UpdateGraph fills this line and shows it
                // only when it has entries.
                WorkingLine = grCalibration.GraphData[LineTolerance];
                WorkingLine.Name = "Poor Points";
                WorkingLine.LegendBox.Visible = false;
                WorkingLine.LineColor = Color.Red;
                WorkingLine.DotsVisible = true;
                WorkingLine.LineVisible = false;
                // Gray curve that UpdateGraph draws from
                // ClassCalibrations.CurrentSensorCalibration, shown beside the new fit.
                WorkingLine = grCalibration.GraphData[LineCurrentSensor];
                WorkingLine.Name = "Current";
                WorkingLine.LegendBox.Visible = false;
                WorkingLine.LineColor = Color.Gray;
                WorkingLine.DotsVisible = false;
                WorkingLine.LineVisible = true;
                // Dashed red limit lines. UpdateGraph draws them only when the calibration has
                // rules enabled.
                WorkingLine = grCalibration.GraphData[LineMaxCalRule];
                WorkingLine.Name = "Max Limit";
                WorkingLine.LegendBox.Visible = false;
                WorkingLine.LineColor = Color.Red;
                WorkingLine.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                WorkingLine.DotsVisible = false;
                WorkingLine.LineVisible = true;
                WorkingLine = grCalibration.GraphData[LineMinCalRule];
                WorkingLine.Name = "Min Limit";
                WorkingLine.LegendBox.Visible = false;
                WorkingLine.LineColor = Color.Red;
                WorkingLine.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                WorkingLine.DotsVisible = false;
                WorkingLine.LineVisible = true;

            }

            grCalibration.Refresh();

            // The rule message label sits just under the title and in front of the graph. It stays
            // hidden with empty text until UpdateGraph has a message for the mode being shown.
            lblCalRuleResult.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblCalRuleResult.Top = tbTitle.Bottom + 2;
            lblCalRuleResult.Left = tbTitle.Left;
            lblCalRuleResult.Text = "";
            lblCalRuleResult.BringToFront();
            lblCalRuleResult.Visible = false;
        }

        /// <summary>
        /// Refreshes the overlays and visibility for one mode. Modes 0 to 5 show that mode's
        /// points, fitted curve, tolerance dots, highlight, current-sensor curve and rule limits.
        /// Any mode above 6, which btnModeSel produces as 9, shows only the F, V and E fitted
        /// curves together. It reads fit results stored by SetupGraph and CalculateCoefficients, so
        /// it must follow SetupGraph, and it re-enables btnShowList at the end.
        /// </summary>
        public void UpdateGraph(int Mode)
        {
            GraphControl.Line.DataPoint WorkingPoint;

            if ((Mode >= 0) && (Mode < 6))
            {
                // Tolerance dots are rebuilt from the mode's data line on every call. A point is
                // copied there when its vertical distance from the fitted curve exceeds
                // WorkingCal.Tolerance.
                grCalibration.GraphData[LineTolerance].LineData.Clear();
                for (int i = 0; i < grCalibration.GraphData[Mode].LineData.Count; i++)
                {
                    WorkingPoint = grCalibration.GraphData[Mode].LineData[i];
                    // Fit type 3 evaluates A - B·e^(C·x)/100000 + D·x²/1000 with the Brix terms
                    // stored on the data line. Example: with A = 20, B = 0, D = 1 and x = 10 the
                    // curve gives 20 + 100/1000 = 20.1, so a point at Y = 21 with tolerance 0.5 is
                    // flagged.
                    if (WorkingCal.CalType == 3)
                    {
                        if (Math.Abs(WorkingPoint.Y - (grCalibration.GraphData[Mode].BrixA - (grCalibration.GraphData[Mode].BrixB * Math.Exp(grCalibration.GraphData[Mode].BrixC * WorkingPoint.X) / 100000) + grCalibration.GraphData[Mode].BrixD * WorkingPoint.X * WorkingPoint.X / 1000)) > WorkingCal.Tolerance)
                        {
                            grCalibration.GraphData[LineTolerance].LineData.Add(WorkingPoint);
                        }
                    }
                    else
                    {
                        // Other fit types compare against the fitted value kept in the point's own
                        // bfY field.
                        if (Math.Abs(WorkingPoint.Y - WorkingPoint.bfY) > WorkingCal.Tolerance)
                        {
                            grCalibration.GraphData[LineTolerance].LineData.Add(WorkingPoint);
                        }
                    }
                }

                // Moves the highlighted entry (the one not parked at -10) onto the point with the
                // same index in the current mode's data line, or onto that line's first point when
                // the index is past the end, so the highlight follows a mode change. This pairs
                // entry i of the highlight line with entry i of the data line.
                for (int i = 0; i < grCalibration.GraphData[LineHighlight].LineData.Count; i++)
                {
                    if (grCalibration.GraphData[LineHighlight].LineData[i].X > -9)
                    {
                        WorkingPoint = grCalibration.GraphData[LineHighlight].LineData[i];
                        if (grCalibration.GraphData[WorkingCal.CalMode].LineData.Count > i)
                        {
                            WorkingPoint.X = grCalibration.GraphData[WorkingCal.CalMode].LineData[i].X;
                            WorkingPoint.Y = grCalibration.GraphData[WorkingCal.CalMode].LineData[i].Y;
                        }
                        else if (grCalibration.GraphData[WorkingCal.CalMode].LineData.Count > 0)
                        {
                            WorkingPoint.X = grCalibration.GraphData[WorkingCal.CalMode].LineData[0].X;
                            WorkingPoint.Y = grCalibration.GraphData[WorkingCal.CalMode].LineData[0].Y;
                        }
                        grCalibration.GraphData[LineHighlight].LineData[i] = WorkingPoint;
                    }
                }

                // The current-sensor curve is rebuilt on each call. It uses the formula family of
                // that calibration's own CalType and its coefficients for this mode.
                grCalibration.GraphData[LineCurrentSensor].LineData.Clear();
                switch (ClassCalibrations.CurrentSensorCalibration.CalType)
                {
                    case 3:
                        // The Brix form is sampled at x = 1, 6, 11 … 96, which gives twenty
                        // points.
                        for (int x = 1; x < 100; x += 5)
                        {
                            WorkingPoint = new GraphControl.Line.DataPoint();
                            WorkingPoint.X = x;
                            WorkingPoint.Y = (ClassCalibrations.CurrentSensorCalibration.CoeffA[Mode] - (ClassCalibrations.CurrentSensorCalibration.CoeffB[Mode] * Math.Exp(ClassCalibrations.CurrentSensorCalibration.CoeffC[Mode] * WorkingPoint.X) / 100000) + ClassCalibrations.CurrentSensorCalibration.CoeffD[Mode] * WorkingPoint.X * WorkingPoint.X / 1000);
                            grCalibration.GraphData[LineCurrentSensor].LineData.Add(WorkingPoint);
                        }
                        break;
                    default:
                        // Other types are drawn as A·x² + B·x + C at every whole x from 1 up to
                        // one below the X axis top limit. When A is 0, as CalculateCoefficients
                        // stores for linear fits, this gives a straight line.
                        WorkingPoint = new GraphControl.Line.DataPoint();
                        for (int x = 1; x < grCalibration.XAxes[0].TopLimit; x++)
                        {
                            WorkingPoint.X = x;
                            WorkingPoint.Y = (ClassCalibrations.CurrentSensorCalibration.CoeffA[Mode] * WorkingPoint.X * WorkingPoint.X) + (ClassCalibrations.CurrentSensorCalibration.CoeffB[Mode] * WorkingPoint.X) + ClassCalibrations.CurrentSensorCalibration.CoeffC[Mode];
                            grCalibration.GraphData[LineCurrentSensor].LineData.Add(WorkingPoint);
                        }
                        break;
                }
            }

            // Combined view: all dots, the highlight, the rule lines and the current curve are
            // hidden, and only the F, V and E fitted curves stay. The arrow buttons are disabled
            // because there is no single data line to step through.
            if (Mode > 6)
            {
                grCalibration.GraphData[LineDataF].DotsVisible = false;
                grCalibration.GraphData[LineDataA].DotsVisible = false;
                grCalibration.GraphData[LineDataV].DotsVisible = false;
                grCalibration.GraphData[LineDataE].DotsVisible = false;
                grCalibration.GraphData[LineDataI].DotsVisible = false;
                grCalibration.GraphData[LineTolerance].DotsVisible = false;
                grCalibration.GraphData[LineBestFitF].LineVisible = true;
                grCalibration.GraphData[LineBestFitA].LineVisible = false;
                grCalibration.GraphData[LineBestFitV].LineVisible = true;
                grCalibration.GraphData[LineBestFitE].LineVisible = true;
                grCalibration.GraphData[LineBestFitI].LineVisible = false;
                grCalibration.GraphData[LineMaxCalRule].LineVisible = false;
                grCalibration.GraphData[LineMinCalRule].LineVisible = false;
                grCalibration.GraphData[LineCurrentSensor].LineVisible = false;
                grCalibration.GraphData[LineTolerance].DotsVisible = false;
                grCalibration.GraphData[LineHighlight].DotsVisible = false;
                btnLeft.Enabled = false;
                btnRight.Enabled = false;
            }
            else
            {
                // Shows only the chosen mode's data line and its fitted line, using the i + 6
                // pairing.
                for(int i = 0; i < 6; i++)
                {
                    grCalibration.GraphData[i].DotsVisible = (i == Mode);
                    grCalibration.GraphData[i + 6].LineVisible = (i == Mode);
                }

                grCalibration.GraphData[LineCurrentSensor].LineVisible = true;
                grCalibration.GraphData[LineTolerance].DotsVisible = grCalibration.GraphData[LineTolerance].LineData.Count > 0;
                grCalibration.GraphData[LineHighlight].DotsVisible = true;
                // Graph height is measured against whichever is smaller, the form or the primary
                // screen, so the graph's bottom edge stays on screen.
                int ScreenHeight = (this.Height < Screen.PrimaryScreen.Bounds.Height) ? this.Height : Screen.PrimaryScreen.Bounds.Height;
                switch (WorkingCal.CalRules)
                {
                    // With no rules, the rule lines and the message are hidden and the graph takes
                    // the full height below the title.
                    case 0:
                        grCalibration.GraphData[LineMaxCalRule].LineVisible = false;
                        grCalibration.GraphData[LineMinCalRule].LineVisible = false;
                        lblCalRuleResult.Visible = false;
                        grCalibration.Top = tbTitle.Bottom + 2;
                        grCalibration.Height = ScreenHeight - grCalibration.Top - 2;
                        break;
                    // The two limit lines show the rules CheckCalibrationRules applies. The upper
                    // line is Y = 2X - 10 (slope 2, crossing zero at X = 5) and runs from X = 5 at
                    // Y = 0 to X = 17.5 when the Y top is 25. The lower line is Y = 0.06X - 3
                    // (slope 0.06, crossing at X = 50) and runs from X = 50 at Y = 0 to the X axis
                    // top limit.
                    default:
                        GraphControl.Line.DataPoint WorkingDataPoint = new GraphControl.Line.DataPoint();
                        WorkingDataPoint.Y = 0;
                        WorkingDataPoint.X = (WorkingDataPoint.Y + 10) / 2;
                        grCalibration.GraphData[LineMaxCalRule].LineData.Add(WorkingDataPoint);
                        WorkingDataPoint.Y = grCalibration.YAxes[0].TopLimit;
                        WorkingDataPoint.X = (WorkingDataPoint.Y + 10) / 2;
                        grCalibration.GraphData[LineMaxCalRule].LineData.Add(WorkingDataPoint);

                        WorkingDataPoint.Y = 0;
                        WorkingDataPoint.X = (WorkingDataPoint.Y + 3) / 0.06;
                        grCalibration.GraphData[LineMinCalRule].LineData.Add(WorkingDataPoint);
                        WorkingDataPoint.X = grCalibration.XAxes[0].TopLimit;
                        WorkingDataPoint.Y = 0.06 * WorkingDataPoint.X - 3;
                        grCalibration.GraphData[LineMinCalRule].LineData.Add(WorkingDataPoint);

                        grCalibration.GraphData[LineMaxCalRule].LineVisible = true;
                        grCalibration.GraphData[LineMinCalRule].LineVisible = true;

                        // When this mode has a stored message, the label is shown and the graph is
                        // pushed down below it.
                        if (CalRulesResult[Mode] != "")
                        {
                            lblCalRuleResult.Text = CalRulesResult[Mode];
                            lblCalRuleResult.Visible = true;
                            // Label height grows by 25 pixels for each full 29 characters and
                            // never goes below 40. For example, 20 characters give 25, which is
                            // raised to 40, and 60 characters give 25 + 25·2 = 75.
                            lblCalRuleResult.Height = 25 + (25 * (lblCalRuleResult.Text.Length / 29));
                            if (lblCalRuleResult.Height < 40)
                            {
                                lblCalRuleResult.Height = 40;
                            }
                            grCalibration.Top = lblCalRuleResult.Bottom + 2;
                            grCalibration.Height = ScreenHeight - grCalibration.Top - 2;
                        }
                        else
                        {
                            lblCalRuleResult.Visible = false;
                            grCalibration.Top = tbTitle.Bottom + 2;
                            grCalibration.Height = ScreenHeight - grCalibration.Top - 2;
                        }
                        break;
                }
                btnLeft.Enabled = true;
                btnRight.Enabled = true;
            }
            lblF.Enabled = grCalibration.GraphData[LineBestFitF].LineVisible;
            lblV.Enabled = grCalibration.GraphData[LineBestFitV].LineVisible;
            lblE.Enabled = grCalibration.GraphData[LineBestFitE].LineVisible;
            grCalibration.Refresh();
            // Re-enables the list button that SetupGraph disabled during the rebuild.
            btnShowList.Enabled = true;
        }



        /// <summary>
        /// Fits every mode's coefficients from the calibration points, but only when
        /// ClassCalibrations.CoeffCalcReq is set. The flag is cleared afterwards, so later calls do
        /// nothing until other code sets it again. Besides writing TargetCal's coefficient arrays,
        /// it runs the same fit on the matching graph data line, so that line's fit results are
        /// ready for SetupGraph and UpdateGraph.
        /// </summary>
        public void CalculateCoefficients(ref Classes.ClassCalibrations._cal TargetCal)
        {
              ResourceManager rm_LanguageStrings = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            // Scratch line, attached to no graph, used only to run the fit on this calibration's
            // points.
            GraphControl.Line TempGraph = new GraphControl.Line(null);
            GraphControl.Line.DataPoint WorkingLineData;

            WorkingLineData = new GraphControl.Line.DataPoint();

            if (ClassCalibrations.CoeffCalcReq)
            {
                for (int Mode = 0; Mode < 6; Mode++)
                {
                    TempGraph.LineData.Clear();
                    // A point takes part in a mode's fit only if it is included and both its
                    // moisture and its reading for that mode are above zero.
                    foreach (Classes.ClassCalibrations._calpoint point in TargetCal.Points)
                    {
                        if ((point.Include != 0) && (point.Moisture > 0) && (point.Unscaled[Mode] > 0))
                        {
                            WorkingLineData.X = point.Unscaled[Mode];
                            WorkingLineData.Y = point.Moisture;
                            TempGraph.LineData.Add(WorkingLineData);
                        }
                    }

                    // At least two points are needed. With fewer, A, B and C are zeroed and D
                    // keeps its old value.
                    if (TempGraph.LineData.Count > 1)
                    {
                        switch(TargetCal.CalType)
                        {
                            // Linear fit: moisture = B·reading + C. A is kept at 0 so the
                            // quadratic formula used elsewhere still gives this line.
                            case 1:
                                if (TempGraph.LineData.Count > 0)
                                {
                                    TempGraph.CalculateBestFit();
                                    TargetCal.CoeffA[Mode] = 0;
                                    TargetCal.CoeffB[Mode] = TempGraph.BestFitSlope;
                                    TargetCal.CoeffC[Mode] = TempGraph.BestFitOffset;
                                    // The graph's data line is fitted as well. It holds the points
                                    // SetupGraph copied for this mode, which are none for modes
                                    // the sensor configuration does not use.
                                    if (grCalibration.GraphData[Mode] != null)
                                    {
                                        grCalibration.GraphData[Mode].CalculateBestFit();
                                    }
                                }
                                else
                                {
                                    TargetCal.CoeffA[Mode] = 0;
                                    TargetCal.CoeffB[Mode] = 0;
                                    TargetCal.CoeffC[Mode] = 0;
                                    TargetCal.CoeffD[Mode] = 0;
                                }
                                break;
                            // Quadratic fit: moisture = A·reading² + B·reading + C.
                            case 2:
                                if (TempGraph.LineData.Count > 0)
                                {
                                    TempGraph.CalculateBestQuadraticFit();
                                    TargetCal.CoeffA[Mode] = TempGraph.BestFitSquare;
                                    TargetCal.CoeffB[Mode] = TempGraph.BestFitSlope;
                                    TargetCal.CoeffC[Mode] = TempGraph.BestFitOffset;
                                    if (grCalibration.GraphData[Mode] != null)
                                    {
                                        grCalibration.GraphData[Mode].CalculateBestQuadraticFit();
                                    }
                                }
                                else
                                {
                                    TargetCal.CoeffA[Mode] = 0;
                                    TargetCal.CoeffB[Mode] = 0;
                                    TargetCal.CoeffC[Mode] = 0;
                                    TargetCal.CoeffD[Mode] = 0;
                                }
                                break;
                            // The Brix fit is computed only for modes 0 and 5, and other modes get
                            // zero coefficients. A processing message stays on screen while both
                            // fits run.
                            case 3:
                                if ((TempGraph.LineData.Count > 0) && ((Mode == 0) || (Mode == 5)))
                                {
                                    CustomMessageBoxForm MessageBoxForm;
                                    MessageBoxForm = new CustomMessageBoxForm();
                                    MessageBoxForm.Show(null, rm_LanguageStrings.GetString("ProcessingDataText", ClassGlobal.Culture));
                                    try
                                    {
                                        TempGraph.CalculateBRIXFit();
                                        TargetCal.CoeffA[Mode] = TempGraph.BrixA;
                                        TargetCal.CoeffB[Mode] = TempGraph.BrixB;
                                        TargetCal.CoeffC[Mode] = TempGraph.BrixC;
                                        TargetCal.CoeffD[Mode] = TempGraph.BrixD;
                                        if (grCalibration.GraphData[Mode] != null)
                                        {
                                            grCalibration.GraphData[Mode].CalculateBRIXFit();
                                        }
                                    }
                                    finally
                                    {
                                        MessageBoxForm.Hide();
                                        MessageBoxForm.Dispose();
                                    }
                                }
                                else
                                {
                                    TargetCal.CoeffA[Mode] = 0;
                                    TargetCal.CoeffB[Mode] = 0;
                                    TargetCal.CoeffC[Mode] = 0;
                                    TargetCal.CoeffD[Mode] = 0;
                                }
                                break;
                            // Unknown fit types get zero A, B and C.
                            default:
                                TargetCal.CoeffA[Mode] = 0;
                                TargetCal.CoeffB[Mode] = 0;
                                TargetCal.CoeffC[Mode] = 0;
                                break;
                        }

                    }
                    else
                    {
                        TargetCal.CoeffA[Mode] = 0;
                        TargetCal.CoeffB[Mode] = 0;
                        TargetCal.CoeffC[Mode] = 0;
                    }
                }
            }
            ClassCalibrations.CoeffCalcReq = false;
        }

        /// <summary>
        /// Rebuilds all graph lines from WorkingCal. It clears every line and copies valid points
        /// into the data lines: modes 0 to 4 for multi-mode sensor configurations, mode 5
        /// otherwise. It then builds the highlight line, sets the axis top limits, recalculates the
        /// coefficients, applies the calibration rules for linear fits and fills the fitted-curve
        /// lines. UpdateGraph must run after it to set visibility.
        /// </summary>
        private void SetupGraph()
        {
            ResourceManager rm_FrmEditCalibration1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            // The list button stays disabled until UpdateGraph finishes, so the list cannot be
            // opened during the rebuild.
            btnShowList.Enabled = false;
            int HighlightedPointIndex;
            GraphControl.Line.DataPoint WorkingLineData;
            Classes.ClassCalibrations._calpoint WorkingCalPoint;
            double XaxisMax = 0;
            double YaxisMax = 0;
            // Minimum trackers start at 9999 and maximum trackers at 0. With no valid points
            // XaxisMax stays 0, so the axis tops fall to 10 and 5.
            double XaxisMin = 9999;
            double YaxisMin = 9999;

            for (int i = 0; i < NumberOfLinesOnGraph; i++)
            {
                grCalibration.GraphData[i].LineData.Clear();
            }

            btnLeft.Enabled = true;
            btnRight.Enabled = true;

            // Index into WorkingCal.Points of the row that is highlighted on the list form.
            HighlightedPointIndex = ClassGlobal.EditCalibration2.FindHighlightedLine();
            grCalibration.GraphData[LineHighlight].LineData.Clear();
            for (int i = 0; i < WorkingCal.Points.Count; i++)
            {
                WorkingCalPoint = WorkingCal.Points[i];

                switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor]?.CustomConfigs)
                {
                    case SensorClass.Sensor.SensorConfig.VARIO300:
                    case SensorClass.Sensor.SensorConfig.VARIO300_AgL:
                    case SensorClass.Sensor.SensorConfig.RQuadB:
                    case SensorClass.Sensor.SensorConfig.Capacitance200:
                    case SensorClass.Sensor.SensorConfig.DielectricSlave:
                    case SensorClass.Sensor.SensorConfig.RQuadB_AgL:
                    case SensorClass.Sensor.SensorConfig.EMC:
                    case SensorClass.Sensor.SensorConfig.VIRIDIS:
                    case SensorClass.Sensor.SensorConfig.Dual_Frequency_Capacitance_RS485:
                    case SensorClass.Sensor.SensorConfig.ALTUM:
                    case SensorClass.Sensor.SensorConfig.NMDC:
                        for (int x = 0; x < 5; x++)
                        {
                            if (WorkingCalPoint.Include != 0 && WorkingCalPoint.Moisture > 0 && WorkingCalPoint.Unscaled[x] > 0)
                            {
                                WorkingLineData = new GraphControl.Line.DataPoint();
                                WorkingLineData.X = WorkingCalPoint.Unscaled[x];
                                WorkingLineData.Y = WorkingCalPoint.Moisture;
                                switch(x)
                                {
                                    case 0:     //F
                                    case 2:     //V
                                    case 3:     //E
                                        if (WorkingLineData.X > XaxisMax) XaxisMax = WorkingLineData.X;
                                        if (WorkingLineData.Y > YaxisMax) YaxisMax = WorkingLineData.Y;
                                        if (WorkingLineData.X < XaxisMin) XaxisMin = WorkingLineData.X;
                                        if (WorkingLineData.Y < YaxisMin) YaxisMin = WorkingLineData.Y;
                                        break;
                                }
                                grCalibration.GraphData[x].LineData.Add(WorkingLineData);
                            }
                        }
                        break;
                    default:
                        if (WorkingCalPoint.Include != 0 && WorkingCalPoint.Moisture > 0 && WorkingCalPoint.Unscaled[5] > 0)
                        {
                            WorkingLineData = new GraphControl.Line.DataPoint();
                            WorkingLineData.X = WorkingCalPoint.Unscaled[5];
                            WorkingLineData.Y = WorkingCalPoint.Moisture;
                            if (WorkingLineData.X > XaxisMax) XaxisMax = WorkingLineData.X;
                            if (WorkingLineData.Y > YaxisMax) YaxisMax = WorkingLineData.Y;
                            if (WorkingLineData.X < XaxisMin) XaxisMin = WorkingLineData.X;
                            if (WorkingLineData.Y < YaxisMin) YaxisMin = WorkingLineData.Y;
                            grCalibration.GraphData[LineDataLegacy].LineData.Add(WorkingLineData);
                        }
                        break;
                }

                // The highlight line gets one entry per point plotted for the current mode, in
                // point order. The
                // highlighted point is placed at its reading for the current mode, and every other
                // point is parked at X = -10, which the rest of the code detects with the test X >
                // -9.
                if (WorkingCal.Points[i].Include != 0 && WorkingCal.Points[i].Moisture > 0 && WorkingCal.Points[i].Unscaled[WorkingCal.CalMode] > 0)
                {
                    if (HighlightedPointIndex == i)
                    {
                        WorkingLineData = new GraphControl.Line.DataPoint();
                        WorkingLineData.X = WorkingCal.Points[i].Unscaled[WorkingCal.CalMode];
                        WorkingLineData.Y = WorkingCal.Points[i].Moisture;
                        grCalibration.GraphData[LineHighlight].LineData.Add(WorkingLineData);
                    }
                    else
                    {
                        WorkingLineData = new GraphControl.Line.DataPoint();
                        WorkingLineData.X = -10;
                        WorkingLineData.Y = WorkingCal.Points[i].Moisture;
                        grCalibration.GraphData[LineHighlight].LineData.Add(WorkingLineData);
                    }
                }
            }

            // Fit type 3 uses a fixed 0 to 110 range on both axes.
            if (WorkingCal.CalType == 3)
            {
                grCalibration.XAxes[0].TopLimit = 110;
                grCalibration.YAxes[0].TopLimit = 110;
            }
            else
            {
                // Other types round the top limits with some headroom: X top = 5·floor((max +
                // 10)/5) and Y top = 5·floor((max + 6)/5). Example: a largest reading of 43 gives
                // 5·floor(10.6) = 50, and a largest moisture of 18 gives 5·floor(4.8) = 20.
                grCalibration.XAxes[0].TopLimit = (5 * (int)((XaxisMax + 10) / 5));
                grCalibration.YAxes[0].TopLimit = (5 * (int)((YaxisMax + 6) / 5));
            }

            // The old rule message is cleared before the coefficients and rules are recomputed.
            lblCalRuleResult.Visible = false;
            lblCalRuleResult.Text = "";
            // Coefficients must be fitted before the rules are checked and the curves drawn,
            // because both of those read the coefficient arrays and the data lines' fit results.
            CalculateCoefficients(ref WorkingCal);
            switch (WorkingCal.CalType)
            {
                case 1:
                    // Rules are checked only for the modes each sensor configuration fills.
                    // CheckCalibrationRules can change CoeffB and CoeffC, so the fitted lines
                    // drawn below show the adjusted values.
                    if (WorkingCal.CalRules > 0)
                    {
                        if ((ClassGlobal.ConfigSensor > -1) && (ClassGlobal.SensorList[ClassGlobal.ConfigSensor] != null))
                        {
                            switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                            {
                                case SensorClass.Sensor.SensorConfig.SIEC_AgL:
                                case SensorClass.Sensor.SensorConfig.SIEC:
                                case SensorClass.Sensor.SensorConfig.FDR:
                                case SensorClass.Sensor.SensorConfig.FDR_AgL:
                                case SensorClass.Sensor.SensorConfig.API_SDI_12:
                                case SensorClass.Sensor.SensorConfig.Adcon:
                                case SensorClass.Sensor.SensorConfig.Adcon_AgL:
                                case SensorClass.Sensor.SensorConfig.REG:
                                case SensorClass.Sensor.SensorConfig.SIEC_1Pwr5VDual:
                                case SensorClass.Sensor.SensorConfig.REG_1Pwr5VDual:
                                case SensorClass.Sensor.SensorConfig.API:
                                case SensorClass.Sensor.SensorConfig.API_AgL:
                                case SensorClass.Sensor.SensorConfig.Capacitance:
                                case SensorClass.Sensor.SensorConfig.Capacitance30:
                                case SensorClass.Sensor.SensorConfig.API_12V_RS232:
                                    ClassGlobal.EditCalibration3.CheckCalibrationRules(ref WorkingCal, LineDataLegacy);
                                    break;
                                case SensorClass.Sensor.SensorConfig.VARIO300:
                                case SensorClass.Sensor.SensorConfig.VARIO300_AgL:
                                    ClassGlobal.EditCalibration3.CheckCalibrationRules(ref WorkingCal, LineDataF);
                                    break;
                                case SensorClass.Sensor.SensorConfig.RQuadB:
                                case SensorClass.Sensor.SensorConfig.Capacitance200:
                                case SensorClass.Sensor.SensorConfig.DielectricSlave:
                                case SensorClass.Sensor.SensorConfig.RQuadB_AgL:
                                case SensorClass.Sensor.SensorConfig.EMC:
                                case SensorClass.Sensor.SensorConfig.VIRIDIS:
                                case SensorClass.Sensor.SensorConfig.Dual_Frequency_Capacitance_RS485:
                                case SensorClass.Sensor.SensorConfig.ALTUM:
                                    ClassGlobal.EditCalibration3.CheckCalibrationRules(ref WorkingCal, LineDataF);
                                    ClassGlobal.EditCalibration3.CheckCalibrationRules(ref WorkingCal, LineDataA);
                                    ClassGlobal.EditCalibration3.CheckCalibrationRules(ref WorkingCal, LineDataV);
                                    ClassGlobal.EditCalibration3.CheckCalibrationRules(ref WorkingCal, LineDataE);
                                    ClassGlobal.EditCalibration3.CheckCalibrationRules(ref WorkingCal, LineDataI);
                                    break;
                            }
                        }
                    }

                    // Each linear fitted line is drawn from two end points. The start is at X = 1,
                    // or at the smallest reading if that is below 1; if the line is negative
                    // there, the start moves to where it reaches 0.5. The end is at one below the
                    // X top limit, clipped to one below the Y top limit. Example: B = 0.2 and C =
                    // -3 give Y = -2.8 at X = 1, so the start becomes X = (0.5 + 3)/0.2 = 17.5.
                    for (int Mode = 0; Mode < 6; Mode++)
                    {
                        if (grCalibration.GraphData[Mode].LineData.Count > 1)
                        {
                            WorkingLineData = new GraphControl.Line.DataPoint();
                            WorkingLineData.X = (XaxisMin < 1) ? XaxisMin : 1;
                            WorkingLineData.Y = (WorkingCal.CoeffB[Mode] * WorkingLineData.X) + WorkingCal.CoeffC[Mode];
                            if (WorkingLineData.Y < 0)
                            {
                                WorkingLineData.Y = 0.5;
                                WorkingLineData.X = (WorkingLineData.Y - WorkingCal.CoeffC[Mode]) / WorkingCal.CoeffB[Mode];
                            }
                            grCalibration.GraphData[Mode + 6].LineData.Add(WorkingLineData);

                            WorkingLineData = new GraphControl.Line.DataPoint();
                            WorkingLineData.X = grCalibration.XAxes[0].TopLimit - 1;
                            WorkingLineData.Y = (WorkingCal.CoeffB[Mode] * WorkingLineData.X) + WorkingCal.CoeffC[Mode];
                            if (WorkingLineData.Y > grCalibration.YAxes[0].TopLimit - 1)
                            {
                                WorkingLineData.Y = grCalibration.YAxes[0].TopLimit - 1;
                                WorkingLineData.X = (WorkingLineData.Y - WorkingCal.CoeffC[Mode]) / WorkingCal.CoeffB[Mode];
                            }
                            grCalibration.GraphData[Mode + 6].LineData.Add(WorkingLineData);
                        }
                    }

                    GraphControl.Axis WorkingAxis;
                    WorkingAxis = grCalibration.YAxes[0];
                    WorkingAxis.Title = "%";
                    WorkingAxis.TitleBox.Font = new Font("Arial", 12, FontStyle.Regular);
                    break;
                // Quadratic curves are sampled every 0.5 from 0 to one below the X top limit. They
                // use the fit results on each mode's data line, not the coefficient arrays.
                case 2:
                    for (int Mode = 0; Mode < 6; Mode++)
                    {
                        for (double x = 0; x <= grCalibration.XAxes[0].TopLimit - 1; x += 0.5)
                        {
                            WorkingLineData = new GraphControl.Line.DataPoint();
                            WorkingLineData.X = x;
                            WorkingLineData.Y = (grCalibration.GraphData[Mode].BestFitSquare * Math.Pow(x, 2) + grCalibration.GraphData[Mode].BestFitSlope * x) + grCalibration.GraphData[Mode].BestFitOffset;
                            grCalibration.GraphData[Mode + 6].LineData.Add(WorkingLineData);
                        }
                    }
                    GraphControl.Axis WorkingAxis2;
                    WorkingAxis2 = grCalibration.YAxes[0];
                    WorkingAxis2.Title = "%";
                    WorkingAxis2.TitleBox.Font = new Font("Arial", 12, FontStyle.Regular);
                    break;
                // The Brix curve is drawn only for the current mode, sampled at x = 1, 6 … 96 from
                // the data line's Brix terms, and stored in that mode's fitted line. Any mode
                // above 4 uses the legacy fitted line.
                case 3:
                    for (int x = 1; x < 100; x += 5)
                    {
                        WorkingLineData = new GraphControl.Line.DataPoint();
                        WorkingLineData.X = x;
                        WorkingLineData.Y = (grCalibration.GraphData[WorkingCal.CalMode].BrixA - (grCalibration.GraphData[WorkingCal.CalMode].BrixB * Math.Exp(grCalibration.GraphData[WorkingCal.CalMode].BrixC * WorkingLineData.X) / 100000) + grCalibration.GraphData[WorkingCal.CalMode].BrixD * WorkingLineData.X * WorkingLineData.X / 1000);
                        switch (WorkingCal.CalMode)
                        {
                            case 0:
                                grCalibration.GraphData[LineBestFitF].LineData.Add(WorkingLineData);
                                break;
                            case 1:
                                grCalibration.GraphData[LineBestFitA].LineData.Add(WorkingLineData);
                                break;
                            case 2:
                                grCalibration.GraphData[LineBestFitV].LineData.Add(WorkingLineData);
                                break;
                            case 3:
                                grCalibration.GraphData[LineBestFitE].LineData.Add(WorkingLineData);
                                break;
                            case 4:
                                grCalibration.GraphData[LineBestFitI].LineData.Add(WorkingLineData);
                                break;
                            default:
                                grCalibration.GraphData[LineBestFitLegacy].LineData.Add(WorkingLineData);
                                break;
                        }
                    }
                    GraphControl.Axis WorkingAxis3;
                    WorkingAxis3 = grCalibration.YAxes[0];
                    // For Brix, the Y axis title comes from the string table and uses a smaller
                    // font.
                    WorkingAxis3.Title = rm_FrmEditCalibration1.GetString("CBOPVarHText", ClassGlobal.Culture);
                    WorkingAxis3.TitleBox.Font = new Font("Arial", 10, FontStyle.Regular);
                    break;
            }
        }

        /// <summary>
        /// Checks one mode's linear coefficients against fixed limits and adjusts them where
        /// needed: the slope must lie between 0.06 and 2, and the zero crossing (the reading where
        /// moisture is 0, which is -C/B) must lie between 5 and 50. The resulting message is stored
        /// in CalRulesResult[Mode] for UpdateGraph to show. For any fit type other than 1, the
        /// messages of all modes are cleared and nothing else changes.
        /// </summary>
        public void CheckCalibrationRules(ref Classes.ClassCalibrations._cal TargetCal, int Mode)
        {
            ResourceManager rm_LanguageStrings = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            if (TargetCal.CalType == 1)
            {
                // Modes outside 0 to 5 return without touching any message.
                if ((Mode < 0) || (Mode > 5))
                {
                    return;
                }
                // The message is reset first. Each later rule that fires overwrites it, so only
                // the last one remains.
                CalRulesResult[Mode] = "";
                double YAxisMax = -99;
                double YAxisMin = 999;
                double Yrange;
                double XAxisMax = -99;
                double XAxisMin = 999;
                double Xrange;
                double XAvg = 0;
                double YAvg = 0;
                int PointCount = 0;
                // These range and average statistics count every point with Include above zero,
                // without the moisture and reading checks the fit applies.
                for (int i = 0; i < TargetCal.Points.Count; i++)
                {
                    if (TargetCal.Points[i].Include > 0)
                    {
                        if (TargetCal.Points[i].Unscaled[Mode] > XAxisMax)
                        {
                            XAxisMax = TargetCal.Points[i].Unscaled[Mode];
                        }
                        if (TargetCal.Points[i].Unscaled[Mode] < XAxisMin)
                        {
                            XAxisMin = TargetCal.Points[i].Unscaled[Mode];
                        }
                        if (TargetCal.Points[i].Moisture > YAxisMax)
                        {
                            YAxisMax = TargetCal.Points[i].Moisture;
                        }
                        if (TargetCal.Points[i].Moisture < YAxisMin)
                        {
                            YAxisMin = TargetCal.Points[i].Moisture;
                        }
                        YAvg += TargetCal.Points[i].Moisture;
                        XAvg += TargetCal.Points[i].Unscaled[Mode];
                        PointCount++;
                    }
                }
                // With no counted points the ranges come out negative (for X, -99 - 999 = -1098),
                // which sends control to the preset-slope branch.
                Xrange = XAxisMax - XAxisMin;
                Yrange = YAxisMax - YAxisMin;
                if (PointCount > 0)
                {
                    XAvg /= PointCount;
                    YAvg /= PointCount;
                }
                else
                {
                    XAvg = 0;
                    YAvg = 0;
                }
                // There are three cases. Enough spread (Y range at least 3 and X range at least 6)
                // only reports problems. Some spread (more than one point, Y range at least 1 and
                // X range at least 2) adjusts the line. Anything less replaces the slope with a
                // preset.
                if ((PointCount > 1) && (Yrange >= 1) && (Xrange >= 2))
                {
                    // With narrow spread the slope is clamped to 0.1515 to 0.2857, and C is
                    // recomputed as the mean of moisture - B·reading, which puts the line through
                    // the centroid. Example: B clamped to 0.2857 with points (20, 3) and (24, 4)
                    // gives C = ((3 - 5.714) + (4 - 6.857))/2 ≈ -2.785.
                    if ((Yrange < 3) || (Xrange < 6))
                    {
                        if ((TargetCal.CoeffB[Mode] > 0.2857) || (TargetCal.CoeffB[Mode] < 0.1515))
                        {
                            if (TargetCal.CoeffB[Mode] > 0.2857)
                            {
                                TargetCal.CoeffB[Mode] = 0.2857;
                                CalRulesResult[Mode] = rm_LanguageStrings.GetString("HighSlopeText", ClassGlobal.Culture);
                            }
                            if (TargetCal.CoeffB[Mode] < 0.1515)
                            {
                                TargetCal.CoeffB[Mode] = 0.1515;
                                CalRulesResult[Mode] = rm_LanguageStrings.GetString("LowSlopeText", ClassGlobal.Culture);
                            }
                            TargetCal.CoeffC[Mode] = 0;
                            PointCount = 0;
                            for (int i = 0; i < TargetCal.Points.Count; i++)
                            {
                                if (TargetCal.Points[i].Include > 0)
                                {
                                    TargetCal.CoeffC[Mode] += TargetCal.Points[i].Moisture - (TargetCal.CoeffB[Mode] * TargetCal.Points[i].Unscaled[Mode]);
                                    PointCount++;
                                }
                            }
                            if (PointCount > 0)
                            {
                                TargetCal.CoeffC[Mode] /= PointCount;
                            }
                            else
                            {
                                TargetCal.CoeffC[Mode] = 0;
                            }
                        }

                        double AxisCrossing = -(TargetCal.CoeffC[Mode] / TargetCal.CoeffB[Mode]);

                        if (AxisCrossing < 5)
                        {
                            // Guards the two divisions: an XAvg equal to 5 or to 0 would divide by
                            // zero, so the slope is set to 0 instead.
                            if ((Math.Abs(1 - (XAvg / 5)) > 0) && (Math.Abs(XAvg) > 0))
                            {
                                TargetCal.CoeffC[Mode] = YAvg / (1 - (XAvg / 5));
                                TargetCal.CoeffB[Mode] = (YAvg - TargetCal.CoeffC[Mode]) / XAvg;
                            }
                            else
                            {
                                TargetCal.CoeffB[Mode] = 0;
                            }
                        }
                        else if (AxisCrossing > 50)
                        {
                            // The same refit through X = 50: XAvg 60 and YAvg 2 give C = 2/(1 -
                            // 1.2) = -10 and B = 12/60 = 0.2, which crosses at 50.
                            if ((Math.Abs(1 - (XAvg / 50)) > 0) && (Math.Abs(XAvg) > 0))
                            {
                                TargetCal.CoeffC[Mode] = YAvg / (1 - (XAvg / 50));
                                TargetCal.CoeffB[Mode] = (YAvg - TargetCal.CoeffC[Mode]) / XAvg;
                            }
                            else
                            {
                                TargetCal.CoeffB[Mode] = 0;
                            }
                        }

                        // The refit can leave the slope outside 0.06 to 2, in which case the
                        // invalid-slope text replaces any earlier message.
                        if ((TargetCal.CoeffB[Mode] > 2) || (TargetCal.CoeffB[Mode] < 0.06))
                        {
                            CalRulesResult[Mode] = rm_LanguageStrings.GetString("InvalidSlopeText", ClassGlobal.Culture);
                        }
                    }
                    else
                    {
                        // With wide spread the coefficients are kept and only reported. An
                        // axis-crossing message overrides a slope message because it is written
                        // second.
                        if ((TargetCal.CoeffB[Mode] > 2) || (TargetCal.CoeffB[Mode] < 0.06))
                        {
                            CalRulesResult[Mode] = rm_LanguageStrings.GetString("InvalidSlopeText", ClassGlobal.Culture);
                        }

                        double AxisCrossing = -(TargetCal.CoeffC[Mode] / TargetCal.CoeffB[Mode]);
                        if ((AxisCrossing < 5) || (AxisCrossing > 50))
                        {
                            CalRulesResult[Mode] = rm_LanguageStrings.GetString("InvalidAxisCrossText", ClassGlobal.Culture);
                        }
                    }
                }
                else
                {
                    // With too little data, CalRules picks a preset slope: 1 to 5 map to 0.15,
                    // 0.18, 0.25, 0.3 and 0.35, and any other value gives 0.2186.
                    switch (TargetCal.CalRules)
                    {
                        case 1:
                            TargetCal.CoeffB[Mode] = 0.15;
                            break;
                        case 2:
                            TargetCal.CoeffB[Mode] = 0.18;
                            break;
                        case 3:
                            TargetCal.CoeffB[Mode] = 0.25;
                            break;
                        case 4:
                            TargetCal.CoeffB[Mode] = 0.3;
                            break;
                        case 5:
                            TargetCal.CoeffB[Mode] = 0.35;
                            break;
                        default:
                            TargetCal.CoeffB[Mode] = (0.2186);
                            break;
                    }
                    // The offset puts the line through the first stored point, Points[0], whether
                    // or not that point counted toward PointCount. Example: slope 0.18 and a first
                    // point at reading 30 with moisture 4 give C = 4 - 5.4 = -1.4, a crossing at
                    // about 7.8, which lies inside 5 to 50 and is kept.
                    if (PointCount > 0)
                    {
                        TargetCal.CoeffC[Mode] = TargetCal.Points[0].Moisture - (TargetCal.CoeffB[Mode] * TargetCal.Points[0].Unscaled[Mode]);
                    }
                    else
                    {
                        TargetCal.CoeffC[Mode] = -1.5151;
                    }
                    CalRulesResult[Mode] = rm_LanguageStrings.GetString("UsingAverageSlopeText", ClassGlobal.Culture);

                    // This is the same centroid-based crossing correction as above. With no
                    // counted points the defaults, slope 0.2186 and offset -1.5151, cross at about
                    // 6.9, which is inside the range and left alone.
                    double YIntersect = -(TargetCal.CoeffC[Mode] / TargetCal.CoeffB[Mode]);
                    if (YIntersect < 5)
                    {
                        if ((Math.Abs(1 - (XAvg / 5)) > 0) && (Math.Abs(XAvg) > 0))
                        {
                            TargetCal.CoeffC[Mode] = YAvg / (1 - (XAvg / 5));
                            TargetCal.CoeffB[Mode] = (YAvg - TargetCal.CoeffC[Mode]) / XAvg;
                        }
                        else
                        {
                            TargetCal.CoeffB[Mode] = 0;
                        }
                    }
                    else if (YIntersect > 50)
                    {
                        if ((Math.Abs(1 - (XAvg / 50)) > 0) && (Math.Abs(XAvg) > 0))
                        {
                            TargetCal.CoeffC[Mode] = YAvg / (1 - (XAvg / 50));
                            TargetCal.CoeffB[Mode] = (YAvg - TargetCal.CoeffC[Mode]) / XAvg;
                        }
                        else
                        {
                            TargetCal.CoeffB[Mode] = 0;
                        }
                    }
                }
            }
            else
            {
                //clear rule text
                for (int i = 0; i < CalRulesResult.Length; i++)
                {
                    CalRulesResult[i] = "";
                }
            }
        }

        /// <summary>
        /// Moves the highlight to the data point with the next larger reading in the current mode,
        /// wrapping to the smallest reading after the largest. The highlighted entry is found with
        /// X &gt; -9 and parked at -10 first. If no entry is highlighted, the search starts from 0
        /// and picks the smallest positive reading.
        /// </summary>
        private void MoveHighlightPointUp()
        {
            double WorkingXPoint = 0;
            if (grCalibration.GraphData[WorkingCal.CalMode].LineData.Count > 0)
            {
                for (int i = 0; i < grCalibration.GraphData[LineHighlight].LineData.Count; i++)
                {
                    if (grCalibration.GraphData[LineHighlight].LineData[i].X > -9)
                    {
                        WorkingXPoint = grCalibration.GraphData[LineHighlight].LineData[i].X;
                        GraphControl.Line.DataPoint TempDataPoint = grCalibration.GraphData[LineHighlight].LineData[i];
                        TempDataPoint.X = -10;
                        grCalibration.GraphData[LineHighlight].LineData[i] = TempDataPoint;
                    }
                }

                // Distance and smallest reading both start at 9999, so a reading of 9999 or more
                // is never picked.
                double TempDistance = 9999;
                double SmallestXPoint = 9999;
                int IndexOfTempDataPoint = -99;
                int IndexOfSmallestXPoint = -99;
                foreach (GraphControl.Line.DataPoint TempDataPoint in grCalibration.GraphData[WorkingCal.CalMode].LineData)
                {
                    if (TempDataPoint.X > WorkingXPoint && TempDataPoint.X - WorkingXPoint < TempDistance)
                    {
                        TempDistance = TempDataPoint.X - WorkingXPoint;
                        IndexOfTempDataPoint = grCalibration.GraphData[WorkingCal.CalMode].LineData.IndexOf(TempDataPoint);
                    }
                    if (TempDataPoint.X < SmallestXPoint)
                    {
                        SmallestXPoint = TempDataPoint.X;
                        IndexOfSmallestXPoint = grCalibration.GraphData[WorkingCal.CalMode].LineData.IndexOf(TempDataPoint);
                    }
                }
                if (IndexOfTempDataPoint < 0)
                {
                    IndexOfTempDataPoint = IndexOfSmallestXPoint;
                }
                // Only X is copied into the highlight entry at the chosen index. Its Y stays the
                // moisture SetupGraph gave it, since highlight entry i and data point i are paired
                // by index.
                if (IndexOfTempDataPoint >= 0 && IndexOfTempDataPoint < grCalibration.GraphData[WorkingCal.CalMode].LineData.Count)
                {
                    GraphControl.Line.DataPoint TempDataPoint = grCalibration.GraphData[LineHighlight].LineData[IndexOfTempDataPoint];
                    TempDataPoint.X = grCalibration.GraphData[WorkingCal.CalMode].LineData[IndexOfTempDataPoint].X;
                    grCalibration.GraphData[LineHighlight].LineData[IndexOfTempDataPoint] = TempDataPoint;
                }

                // DrawGraph repaints without running UpdateGraph, so the tolerance dots and line
                // visibility stay as they were.
                grCalibration.DrawGraph();
            }
        }

        /// <summary>
        /// Mirror of MoveHighlightPointUp: it picks the next smaller reading and wraps to the
        /// largest. With no highlighted entry the search starts from 0, finds nothing smaller among
        /// positive readings, and lands on the largest.
        /// </summary>
        private void MoveHighlightPointDown()
        {
            double WorkingXPoint = 0;
            if (grCalibration.GraphData[WorkingCal.CalMode].LineData.Count > 0)
            {
                for (int i = 0; i < grCalibration.GraphData[LineHighlight].LineData.Count; i++)
                {
                    if (grCalibration.GraphData[LineHighlight].LineData[i].X > -9)
                    {
                        WorkingXPoint = grCalibration.GraphData[LineHighlight].LineData[i].X;
                        GraphControl.Line.DataPoint TempDataPoint = grCalibration.GraphData[LineHighlight].LineData[i];
                        TempDataPoint.X = -10;
                        grCalibration.GraphData[LineHighlight].LineData[i] = TempDataPoint;
                    }
                }

                double TempDistance = 9999;
                double LargestXPoint = -9999;
                int IndexOfTempDataPoint = -99;
                int index_of_largest_x_point = -99;
                foreach (GraphControl.Line.DataPoint TempDataPoint in grCalibration.GraphData[WorkingCal.CalMode].LineData)
                {
                    if (TempDataPoint.X < WorkingXPoint && WorkingXPoint - TempDataPoint.X < TempDistance)
                    {
                        TempDistance = WorkingXPoint - TempDataPoint.X;
                        IndexOfTempDataPoint = grCalibration.GraphData[WorkingCal.CalMode].LineData.IndexOf(TempDataPoint);
                    }
                    if (TempDataPoint.X > LargestXPoint)
                    {
                        LargestXPoint = TempDataPoint.X;
                        index_of_largest_x_point = grCalibration.GraphData[WorkingCal.CalMode].LineData.IndexOf(TempDataPoint);
                    }
                }
                if (IndexOfTempDataPoint < 0)
                {
                    IndexOfTempDataPoint = index_of_largest_x_point;
                }
                if (IndexOfTempDataPoint >= 0 && IndexOfTempDataPoint < grCalibration.GraphData[WorkingCal.CalMode].LineData.Count)
                {
                    GraphControl.Line.DataPoint TempDataPoint = grCalibration.GraphData[LineHighlight].LineData[IndexOfTempDataPoint];
                    TempDataPoint.X = grCalibration.GraphData[WorkingCal.CalMode].LineData[IndexOfTempDataPoint].X;
                    grCalibration.GraphData[LineHighlight].LineData[IndexOfTempDataPoint] = TempDataPoint;
                }

                grCalibration.DrawGraph();
            }
        }

        /// <summary>
        /// Returns to the list form. The index of the highlighted entry picks a point from the data
        /// line of RememberMode, not of the current mode, and that point's reading and moisture are
        /// passed so the list can select and scroll to the matching row. Any exception here, such
        /// as an index past that line's end, is swallowed so the form still closes.
        /// </summary>
        private void btnShowList_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < grCalibration.GraphData[LineHighlight].LineData.Count; i++)
                {
                    if (grCalibration.GraphData[LineHighlight].LineData[i].X > -9)
                    {
                        ClassGlobal.EditCalibration2.SetHighlightLine(grCalibration.GraphData[RememberMode].LineData[i].X, grCalibration.GraphData[RememberMode].LineData[i].Y);
                        ClassGlobal.EditCalibration2.ScrollToHighlightLine();
                    }
                }
            }
            catch
            {
            }

            // Leaving from the combined view restores the mode the calibration had on entry, so
            // mode 9 is never left in WorkingCal.
            if (WorkingCal.CalMode > 5)
            {
                WorkingCal.CalMode = RememberMode;
            }
            this.Hide();
            // The list title is refreshed before the list form is shown again.
            ClassGlobal.EditCalibration2.SetupListTitle();
            ClassGlobal.EditCalibration2.Show();
        }

        private void btnRight_Click(object sender, EventArgs e)
        {
            // Right steps to the next larger reading.
            MoveHighlightPointUp();
        }

        private void btnLeft_Click(object sender, EventArgs e)
        {
            // Left steps to the next smaller reading.
            MoveHighlightPointDown();
        }

        /// <summary>
        /// Cycles the view F (0) → V (2) → E (3) → combined view (9) → F. Mode A (1) jumps to V,
        /// and any other value, including 4, 5 and 9, returns to F. The new mode is written into
        /// WorkingCal.CalMode, so modes 0, 2 and 3 stay as the calibration's mode when the list
        /// button is pressed.
        /// </summary>
        private void btnModeSel_Click(object sender, EventArgs e)
        {
            switch (WorkingCal.CalMode)
            {
                case 0:
                    WorkingCal.CalMode = 2; //V
                    break;
                case 1:
                    WorkingCal.CalMode = 2; //V
                    break;
                case 2:
                    WorkingCal.CalMode = 3; //E
                    break;
                case 3:
                    WorkingCal.CalMode = 9;
                    break;
                default:
                    WorkingCal.CalMode = 0; //F
                    break;
            }
            UpdateGraph(WorkingCal.CalMode);
        }
    }
}
