/*
 * Turns the calibrations from ClassCalibrations.SetupCalibrationList into a column of FancyButton
 * rows inside pnlCalibrations, one row per entry and in the same order, so a row's index in
 * pnlCalibrations.Controls is also its index in CalibrationList. Every handler keeps three things
 * in step: SelectedLine, SelectedCalNum and the one row painted in ClassGlobal.HighlightColour,
 * which the scroll handlers search for. Loading waits for tmrLoad: StartCheckTimer arms it, and
 * its single tick reads and upgrades the sensor's calibration through ClassCalibrations before
 * LoadCurrentCalibrations rebuilds the rows. Editing passes a list entry to
 * ClassGlobal.EditCalibration1 and hides this form. Writing copies the chosen entry into
 * ClassCalibrations.CurrentSensorCalibration and sends it from two worker threads, while export
 * builds a tab-separated report and saves it under the name held in backupfilename.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using System.Resources;
using System.Reflection;

namespace HydroView_IV
{
    public partial class CalibrationsForm : Form
    {
        /// <summary>
        /// Working copy of the calibrations shown as rows, replaced whole on each reload; entry i
        /// belongs to row i of pnlCalibrations because both loaders add rows in list order.
        /// </summary>
        private List<Classes.ClassCalibrations._cal> CalibrationList = new List<Classes.ClassCalibrations._cal>();
        /// <summary>
        /// Index of the highlighted row, or -1 when nothing is selected; LoadCurrentCalibrations
        /// clamps it into range after the list changes length.
        /// </summary>
        private int SelectedLine = -1;
        /// <summary>
        /// CalNum of the selected calibration, kept beside SelectedLine so that a reload which
        /// reorders the list can put the highlight back on the same calibration rather than the
        /// same position.
        /// </summary>
        private int SelectedCalNum = -1;
        /// <summary>
        /// Name typed into the export prompt, filled through the out argument in
        /// btnExportCalibrations_Click; ExportCalibrations reads it and appends ".txt" to the field
        /// itself when it has no dot.
        /// </summary>
        private string backupfilename;

        /// <summary>
        /// Applies the global colours, fonts and localised captions to the fixed controls; it only
        /// styles, so the calibration rows and the current-calibration caption are filled in later
        /// by tmrLoad_Tick and LoadCurrentCalibrations.
        /// </summary>
        public void SetupControls()
        {
            ResourceManager Resman = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            ResourceManager Resman1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            this.BackColor = Classes.ClassGlobal.FormColour;

            // The mouse pointer is hidden only when ClassGlobal.RunningCE is set; other builds
            // keep it.
            if (Classes.ClassGlobal.RunningCE == true)
            {
                Cursor.Hide();
            }

            tbTitle.ForeColor = Classes.ClassGlobal.ControlFontColour;
            tbTitle.BackColor = this.BackColor;
            tbTitle.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            // Title and button captions come from the sensor-configuration resource set, looked up
            // for the culture in ClassGlobal.Culture.
            tbTitle.Text = Resman1.GetString("GBMaterialCalibrationText", Classes.ClassGlobal.Culture);
            tbTitle.ShowPageTrack = false;

            btnMenu.Font = new Font(btnMenu.Font.Name, Classes.ClassGlobal.ControlFontSize, btnMenu.Font.Style);
            btnMenu.ForeColor = Classes.ClassGlobal.ButtonFontColour;
            btnMenu.Text = Resman1.GetString("BtnMenuText", Classes.ClassGlobal.Culture);
            btnMenu.MainColour = Classes.ClassGlobal.ButtonColour;
            btnMenu.PressedColour = Classes.ClassGlobal.ButtonPressedColour;
            btnMenu.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMenu.BackColor = Classes.ClassGlobal.FormColour;
            btnMenu.BaseColor = Classes.ClassGlobal.FormColour;

            btnNewCalibration.Font = new Font(btnNewCalibration.Font.Name, Classes.ClassGlobal.ControlFontSize, btnNewCalibration.Font.Style);
            btnNewCalibration.ForeColor = Classes.ClassGlobal.ButtonFontColour;
            btnNewCalibration.Text = Resman1.GetString("BtnNewCalText", Classes.ClassGlobal.Culture);
            btnNewCalibration.MainColour = Classes.ClassGlobal.FunctionButtonColour;
            btnNewCalibration.PressedColour = Classes.ClassGlobal.FunctionButtonPressedColour;
            btnNewCalibration.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnNewCalibration.BackColor = Classes.ClassGlobal.FormColour;
            btnNewCalibration.BaseColor = Classes.ClassGlobal.FormColour;

            btnDelCalibration.Font = new Font(btnDelCalibration.Font.Name, Classes.ClassGlobal.ControlFontSize, btnDelCalibration.Font.Style);
            btnDelCalibration.ForeColor = Classes.ClassGlobal.ButtonFontColour;
            btnDelCalibration.Text = Resman1.GetString("BtnDelCalText", Classes.ClassGlobal.Culture);
            btnDelCalibration.MainColour = Classes.ClassGlobal.FunctionButtonColour;
            btnDelCalibration.PressedColour = Classes.ClassGlobal.FunctionButtonPressedColour;
            btnDelCalibration.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnDelCalibration.BackColor = Classes.ClassGlobal.FormColour;
            btnDelCalibration.BaseColor = Classes.ClassGlobal.FormColour;
            // Delete starts disabled and is turned on once a row is selected, by newButton_Click,
            // the scroll handlers or tmrLoad_Tick.
            btnDelCalibration.Enabled = false;

            btnEditCalibration.Font = new Font(btnEditCalibration.Font.Name, Classes.ClassGlobal.ControlFontSize, btnEditCalibration.Font.Style);
            btnEditCalibration.ForeColor = Classes.ClassGlobal.ButtonFontColour;
            btnEditCalibration.Text = Resman1.GetString("BtnEditCalText", Classes.ClassGlobal.Culture);
            btnEditCalibration.MainColour = Classes.ClassGlobal.FunctionButtonColour;
            btnEditCalibration.PressedColour = Classes.ClassGlobal.FunctionButtonPressedColour;
            btnEditCalibration.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnEditCalibration.BackColor = Classes.ClassGlobal.FormColour;
            btnEditCalibration.BaseColor = Classes.ClassGlobal.FormColour;
            btnEditCalibration.Enabled = true;

            btnWriteSensor.Font = new Font(btnWriteSensor.Font.Name, Classes.ClassGlobal.ControlFontSize, btnWriteSensor.Font.Style);
            btnWriteSensor.ForeColor = Classes.ClassGlobal.ButtonFontColour;
            btnWriteSensor.Text = Resman1.GetString("BtnSaveSensorSettingsText", Classes.ClassGlobal.Culture);
            btnWriteSensor.MainColour = Classes.ClassGlobal.FunctionButtonColour;
            btnWriteSensor.PressedColour = Classes.ClassGlobal.FunctionButtonPressedColour;
            btnWriteSensor.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnWriteSensor.BackColor = Classes.ClassGlobal.FormColour;
            btnWriteSensor.BaseColor = Classes.ClassGlobal.FormColour;
            btnWriteSensor.Enabled = true;

            btnExportCalibrations.Font = new Font(btnExportCalibrations.Font.Name, Classes.ClassGlobal.ControlFontSize, btnExportCalibrations.Font.Style);
            btnExportCalibrations.ForeColor = Classes.ClassGlobal.ButtonFontColour;
            btnExportCalibrations.Text = Resman1.GetString("BtnSaveToFileText", Classes.ClassGlobal.Culture);
            btnExportCalibrations.MainColour = Classes.ClassGlobal.FunctionButtonColour;
            btnExportCalibrations.PressedColour = Classes.ClassGlobal.FunctionButtonPressedColour;
            btnExportCalibrations.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnExportCalibrations.BackColor = Classes.ClassGlobal.FormColour;
            btnExportCalibrations.BaseColor = Classes.ClassGlobal.FormColour;
            btnExportCalibrations.Enabled = true;

            // Stays blank until tmrLoad_Tick fills in the caption and the name of the sensor's
            // current calibration.
            lblCurrentCalibration.Text = "";
            lblCurrentCalibration.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);

            // Each row button takes this grey as BackColor and BaseColor, so the area around the
            // row face matches the panel.
            pnlCalibrations.BackColor = Color.LightGray;

            btnUp.MainColour = Classes.ClassGlobal.FunctionButtonColour;
            btnUp.PressedColour = Classes.ClassGlobal.FunctionButtonPressedColour;
            btnUp.BackColor = this.BackColor;
            btnUp.BaseColor = this.BackColor;
            // These ScrollDirection values replace the ones set in InitializeComponent.
            btnUp.ScrollDirection = CustomControls.ScrollDirections.Up;

            btnDown.MainColour = Classes.ClassGlobal.FunctionButtonColour;
            btnDown.PressedColour = Classes.ClassGlobal.FunctionButtonPressedColour;
            btnDown.BackColor = this.BackColor;
            btnDown.BaseColor = this.BackColor;
            btnDown.ScrollDirection = CustomControls.ScrollDirections.Down;
        }

        /// <summary>
        /// Rebuilds the rows from a fresh SetupCalibrationList call and restores the selection.
        /// With three calibrations the rows get Top 0, 30 and 60. If SelectedLine was 2 and one
        /// calibration has since been deleted, only two rows remain, so SelectedLine is clamped to
        /// 1 and SelectedCalNum takes that row's CalNum. The chosen row is then highlighted through
        /// newButton_Click, which also scrolls it into view.
        /// </summary>
        public void LoadCurrentCalibrations()
        {
            // get all of the available calibrations
            CalibrationList = Classes.ClassCalibrations.SetupCalibrationList();

            // put the available calibrations into the list
            pnlCalibrations.Enabled = false;
            while (pnlCalibrations.Controls.Count > 0) pnlCalibrations.Controls[0].Dispose();
            // Every reload discards the old buttons and builds all of them anew, each wired to
            // newButton_Click.
            foreach (Classes.ClassCalibrations._cal CalValue in CalibrationList)
            {
                // Rows are white FancyButtons with square corners; white is the unselected
                // MainColour that newButton_Click and the scroll handlers restore when the
                // highlight moves away.
                CustomControls.FancyButton newButton = new CustomControls.FancyButton();
                newButton.BackColor = pnlCalibrations.BackColor;
                newButton.BaseColor = pnlCalibrations.BackColor;
                newButton.MainColour = Color.White;
                newButton.PressedColour = Color.White;
                newButton.ForeColor = Classes.ClassGlobal.ControlFontColour;
                newButton.CornerSize = new Size(0, 0);
                newButton.Font = new Font("Arial", Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);

                // Names longer than 24 characters are cut to their first 24 for the row caption;
                // the full name stays in CalibrationList.
                if (CalValue.CalName.Length > 24)
                {
                    newButton.Text = CalValue.CalName.Substring(0, 24);
                }
                else
                {
                    newButton.Text = CalValue.CalName;
                }

                newButton.Height = 30;
                newButton.Width = pnlCalibrations.Width - 2;
                newButton.Left = 1;
                // Each row starts right below the previous one, at the number of rows already
                // added times the 30-pixel height. The fifth row therefore starts at 120, below
                // the 108-pixel panel, and is seen only after scrolling.
                newButton.Top = pnlCalibrations.Controls.Count * newButton.Height;
                // All rows share newButton_Click, which finds the tapped row's position through
                // IndexOf on the panel's controls.
                newButton.Click += new EventHandler(newButton_Click);
                pnlCalibrations.Controls.Add((Control)newButton);
            }

            // if the selected calibration is outside the available range then set it back to the first one
            if (SelectedLine < 0)
            {
                // With no selection the first calibration is picked, or both fields are set to -1
                // when the list is empty.
                if (CalibrationList.Count > 0)
                {
                    SelectedLine = 0;
                    SelectedCalNum = CalibrationList[0].CalNum;
                }
                else
                {
                    SelectedLine = -1;
                    SelectedCalNum = -1;
                }
            }
            else if (SelectedLine > pnlCalibrations.Controls.Count - 1)
            {
                // A selection past the end, as after deleting the last row, moves to the new last
                // row; its CalNum is taken as well, so the search below leaves it there.
                if (CalibrationList.Count > 0)
                {
                    SelectedLine = pnlCalibrations.Controls.Count - 1;
                    SelectedCalNum = CalibrationList[SelectedLine].CalNum;
                }
                else
                {
                    SelectedLine = -1;
                    SelectedCalNum = -1;
                }
            }

            // select the current calibration in the box
            if (SelectedLine > -1 && SelectedLine < pnlCalibrations.Controls.Count)
            {
                if (CalibrationList[SelectedLine].CalNum != SelectedCalNum)
                {
                    for (int cnt = 0; cnt < CalibrationList.Count; cnt++)
                    {
                        if (CalibrationList[cnt].CalNum == SelectedCalNum)
                        {
                            SelectedLine = cnt;
                        }
                    }
                }

                // Acts as a tap on the selected row, so highlighting, scrolling, the Up and Down
                // states and SelectedCalNum are set by the same code as a real tap.
                newButton_Click((CustomControls.FancyButton)pnlCalibrations.Controls[SelectedLine], new EventArgs());
            }

            // Up is on only below the first row and Down only above the last. On an empty list
            // SelectedLine is -1 and Count - 1 is -1, so both end disabled.
            btnUp.Enabled = (SelectedLine > 0);
            btnDown.Enabled = ((pnlCalibrations.Controls.Count - 1) > SelectedLine);

            // Delete and Edit need a valid row; Write is not changed here and keeps whatever the
            // row tap set.
            btnDelCalibration.Enabled = btnEditCalibration.Enabled = (SelectedLine > -1 && SelectedLine < pnlCalibrations.Controls.Count);
            pnlCalibrations.Enabled = true;
        }

        /// <summary>
        /// Builds the export text in memory for every calibration in the shared
        /// ClassCalibrations.CalibrationsList, not the form's CalibrationList. It starts with a
        /// framed header holding ClassGlobal.HydroViewVersion and the current time in the short "g"
        /// pattern. Each calibration then gets its name, SensorNode, coefficients and points, with
        /// tab-separated columns, CRLF line ends and two blank lines after the block. All numbers
        /// are formatted with ClassGlobal.Culture, so the decimal separator follows the selected
        /// language.
        /// </summary>
        public string GenerateCalibrationList()
        {
            StringBuilder filestr = new StringBuilder();
            ResourceManager Resman = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.BackupFile.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            ResourceManager Resman1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            filestr.Append("#===========================================#\r\n");
            filestr.Append("HydroView IV: " + Classes.ClassGlobal.HydroViewVersion + "\r\n");
            filestr.Append("#===========================================#\r\n");
            filestr.Append(Resman.GetString("MaterialText", Classes.ClassGlobal.Culture));
            filestr.Append(" ");
            filestr.Append(Resman1.GetString("GBMaterialCalibrationText", Classes.ClassGlobal.Culture));
            filestr.Append(": ");
            filestr.Append(DateTime.Now.ToString("g", Classes.ClassGlobal.Culture));
            filestr.Append("\r\n\r\n");

            foreach (Classes.ClassCalibrations._cal SensorCal in Classes.ClassCalibrations.CalibrationsList)
            {
                filestr.Append(Resman.GetString("NameText", Classes.ClassGlobal.Culture));
                filestr.Append("\t");
                filestr.Append(SensorCal.CalName);
                filestr.Append("\r\n");
                filestr.Append(Resman.GetString("AddressText", Classes.ClassGlobal.Culture));
                filestr.Append("\t");
                filestr.Append(SensorCal.SensorNode.ToString());
                filestr.Append("\r\n");

                // Modes below 5 report three columns per coefficient, from array slots 0, 2 and 3,
                // labelled F, V and E; slots 1 and 4 are not written. Modes 5 and above report
                // slot 5 alone. btnNewCalibration_Click creates calibrations in mode 0 or 5, one
                // for each branch.
                if (SensorCal.CalMode < 5)
                {
                    filestr.Append("A (F)\t");
                    // Coefficients use four decimals, so 1.23456 prints as 1.2346 in a culture
                    // that uses a point as its decimal separator.
                    filestr.Append(SensorCal.CoeffA[0].ToString("F4", Classes.ClassGlobal.Culture));
                    filestr.Append("\tA (V)\t");
                    filestr.Append(SensorCal.CoeffA[2].ToString("F4", Classes.ClassGlobal.Culture));
                    filestr.Append("\tA (E)\t");
                    filestr.Append(SensorCal.CoeffA[3].ToString("F4", Classes.ClassGlobal.Culture));
                    filestr.Append("\r\n");
                    filestr.Append("B (F)\t");
                    filestr.Append(SensorCal.CoeffB[0].ToString("F4", Classes.ClassGlobal.Culture));
                    filestr.Append("\tB (V)\t");
                    filestr.Append(SensorCal.CoeffB[2].ToString("F4", Classes.ClassGlobal.Culture));
                    filestr.Append("\tB (E)\t");
                    filestr.Append(SensorCal.CoeffB[3].ToString("F4", Classes.ClassGlobal.Culture));
                    filestr.Append("\r\n");
                    filestr.Append("C (F)\t");
                    filestr.Append(SensorCal.CoeffC[0].ToString("F4", Classes.ClassGlobal.Culture));
                    filestr.Append("\tC (V)\t");
                    filestr.Append(SensorCal.CoeffC[2].ToString("F4", Classes.ClassGlobal.Culture));
                    filestr.Append("\tC (E)\t");
                    filestr.Append(SensorCal.CoeffC[3].ToString("F4", Classes.ClassGlobal.Culture));
                    filestr.Append("\r\n");
                    filestr.Append("D (F)\t");
                    filestr.Append(SensorCal.CoeffD[0].ToString("F4", Classes.ClassGlobal.Culture));
                    filestr.Append("\tD (V)\t");
                    filestr.Append(SensorCal.CoeffD[2].ToString("F4", Classes.ClassGlobal.Culture));
                    filestr.Append("\tD (E)\t");
                    filestr.Append(SensorCal.CoeffD[3].ToString("F4", Classes.ClassGlobal.Culture));
                    filestr.Append("\r\n");

                    // Heading row of the points table: one unscaled column per reported slot, then
                    // moisture, include flag, time and comment, matching the order of the values
                    // below.
                    filestr.Append(Resman.GetString("UnscaledText", Classes.ClassGlobal.Culture));
                    filestr.Append(" (F)");
                    filestr.Append("\t");
                    filestr.Append(Resman.GetString("UnscaledText", Classes.ClassGlobal.Culture));
                    filestr.Append(" (V)");
                    filestr.Append("\t");
                    filestr.Append(Resman.GetString("UnscaledText", Classes.ClassGlobal.Culture));
                    filestr.Append(" (E)");
                    filestr.Append("\t");
                    filestr.Append(Resman.GetString("MoistureText", Classes.ClassGlobal.Culture));
                    filestr.Append("\t");
                    filestr.Append(Resman1.GetString("LblInclText", Classes.ClassGlobal.Culture));
                    filestr.Append("\t");
                    filestr.Append(Resman1.GetString("DateTimeText", Classes.ClassGlobal.Culture));
                    filestr.Append("\t");
                    filestr.Append(Resman1.GetString("CommentText", Classes.ClassGlobal.Culture));
                    filestr.Append("\r\n");

                    foreach (Classes.ClassCalibrations._calpoint CalPoint in SensorCal.Points)
                    {
                        // A point is listed only if its moisture or one of the three reported
                        // readings is above zero. Slots left all at zero are skipped, and so is a
                        // point whose values are all zero or negative.
                        if (CalPoint.Moisture > 0 || CalPoint.Unscaled[0] > 0 || CalPoint.Unscaled[2] > 0 || CalPoint.Unscaled[3] > 0)
                        {
                            filestr.Append(CalPoint.Unscaled[0].ToString("F2", Classes.ClassGlobal.Culture));
                            filestr.Append("\t");
                            filestr.Append(CalPoint.Unscaled[2].ToString("F2", Classes.ClassGlobal.Culture));
                            filestr.Append("\t");
                            filestr.Append(CalPoint.Unscaled[3].ToString("F2", Classes.ClassGlobal.Culture));
                            filestr.Append("\t");
                            filestr.Append(CalPoint.Moisture.ToString("F2", Classes.ClassGlobal.Culture));
                            filestr.Append("\t");
                            filestr.Append(CalPoint.Include.ToString(Classes.ClassGlobal.Culture));
                            filestr.Append("\t");
                            // TimeStamp counts minutes from the fixed base moment built here, so
                            // 1530 minutes becomes one day after the base at 01:30. The time is
                            // assembled by hand from 24-hour "HH" and "mm" joined by the culture's
                            // time separator, while the date part uses the culture's short "d"
                            // pattern.
                            DateTime CalDate = new DateTime(2000, 1, 1, 0, 0, 0);
                            CalDate = CalDate.AddMinutes(CalPoint.TimeStamp);
                            String CPTime = CalDate.ToString("d", Classes.ClassGlobal.Culture) + " " + CalDate.ToString("HH");
                            CPTime = CPTime + Classes.ClassGlobal.Culture.DateTimeFormat.TimeSeparator + CalDate.ToString("mm");
                            filestr.Append(CPTime);
                            filestr.Append("\t");
                            filestr.Append(CalPoint.Note);
                            filestr.Append("\r\n");
                        }
                    }
                }
                else
                {
                    filestr.Append("A\t");
                    filestr.Append(SensorCal.CoeffA[5].ToString("F4", Classes.ClassGlobal.Culture));
                    filestr.Append("\r\n");
                    filestr.Append("B\t");
                    filestr.Append(SensorCal.CoeffB[5].ToString("F4", Classes.ClassGlobal.Culture));
                    filestr.Append("\r\n");
                    filestr.Append("C\t");
                    filestr.Append(SensorCal.CoeffC[5].ToString("F4", Classes.ClassGlobal.Culture));
                    filestr.Append("\r\n");
                    filestr.Append("D\t");
                    filestr.Append(SensorCal.CoeffD[5].ToString("F4", Classes.ClassGlobal.Culture));
                    filestr.Append("\r\n");

                    // The single-slot layout has one unscaled column ahead of the same moisture,
                    // include, time and comment columns.
                    filestr.Append(Resman.GetString("UnscaledText", Classes.ClassGlobal.Culture));
                    filestr.Append("\t");
                    filestr.Append(Resman.GetString("MoistureText", Classes.ClassGlobal.Culture));
                    filestr.Append("\t");
                    filestr.Append(Resman1.GetString("LblInclText", Classes.ClassGlobal.Culture));
                    filestr.Append("\t");
                    filestr.Append(Resman1.GetString("DateTimeText", Classes.ClassGlobal.Culture));
                    filestr.Append("\t");
                    filestr.Append(Resman1.GetString("CommentText", Classes.ClassGlobal.Culture));
                    filestr.Append("\r\n");

                    foreach (Classes.ClassCalibrations._calpoint CalPoint in SensorCal.Points)
                    {
                        // Single-reading points are listed when slot 5 or the moisture is above
                        // zero; the timestamp is converted from minutes in the same way as in the
                        // three-column branch.
                        if (CalPoint.Unscaled[5] > 0 || CalPoint.Moisture > 0)
                        {
                            filestr.Append(CalPoint.Unscaled[5].ToString("F2", Classes.ClassGlobal.Culture));
                            filestr.Append("\t");
                            filestr.Append(CalPoint.Moisture.ToString("F2", Classes.ClassGlobal.Culture));
                            filestr.Append("\t");
                            filestr.Append(CalPoint.Include.ToString(Classes.ClassGlobal.Culture));
                            filestr.Append("\t");
                            DateTime CalDate = new DateTime(2000, 1, 1, 0, 0, 0);
                            CalDate = CalDate.AddMinutes(CalPoint.TimeStamp);
                            String CPTime = CalDate.ToString("d", Classes.ClassGlobal.Culture) + " " + CalDate.ToString("HH");
                            CPTime = CPTime + Classes.ClassGlobal.Culture.DateTimeFormat.TimeSeparator + CalDate.ToString("mm");
                            filestr.Append(CPTime);
                            filestr.Append("\t");
                            filestr.Append(CalPoint.Note);
                            filestr.Append("\r\n");
                        }
                    }
                }

                // Two blank lines separate one calibration's block from the next.
                filestr.Append("\r\n\r\n");
            }

            return filestr.ToString();
        }

        /// <summary>
        /// Handles a tap on a row and is also called directly by LoadCurrentCalibrations and
        /// CreateNewCalibration. It first clears every highlighted row, then highlights the sender,
        /// records its index and CalNum, scrolls the panel so the row is visible, and updates Up
        /// and Down. Delete, Edit and Write are turned on whatever the sender was.
        /// </summary>
        private void newButton_Click(object sender, EventArgs e)
        {
            CustomControls.FancyButton cntlButton;

            foreach (Control cntButton in pnlCalibrations.Controls)
            {
                if (cntButton.GetType() == typeof(CustomControls.FancyButton))
                {
                    cntlButton = (CustomControls.FancyButton)cntButton;

                    // A row counts as selected only when its MainColour equals
                    // ClassGlobal.HighlightColour; the scroll handlers use the same test, so that
                    // colour must stay unique to the selected row.
                    if (cntlButton.MainColour == Classes.ClassGlobal.HighlightColour)
                    {
                        cntlButton.MainColour = Color.White;
                        cntlButton.PressedColour = Color.White;
                        cntlButton.ForeColor = Classes.ClassGlobal.ControlFontColour;
                    }
                }
            }

            if (sender.GetType() == typeof(CustomControls.FancyButton))
            {
                cntlButton = (CustomControls.FancyButton)sender;
                cntlButton.MainColour = Classes.ClassGlobal.HighlightColour;
                cntlButton.PressedColour = Classes.ClassGlobal.HighlightColour;
                cntlButton.ForeColor = Color.White;
                // The sender's position among the panel's controls is its index in
                // CalibrationList, because both were filled in the same order.
                SelectedLine = pnlCalibrations.Controls.IndexOf((Control)sender);
                SelectedCalNum = CalibrationList[SelectedLine].CalNum;

                // A row that overhangs the panel's bottom moves every row up by one row more than
                // the whole rows it overhangs. With 30-pixel rows in the 108-pixel panel, a row at
                // Top 120 has Bottom 150; (150 - 108) / 30 = 1, so all rows move up 60 and the row
                // ends at Top 60, Bottom 90.
                if (cntlButton.Bottom > pnlCalibrations.Height)
                {
                    int shiftamount = (cntlButton.Bottom - pnlCalibrations.Height) / cntlButton.Height;

                    foreach (Control cntButton in pnlCalibrations.Controls)
                    {
                        cntButton.Top = cntButton.Top - ((shiftamount + 1) * cntButton.Height);
                    }
                }

                // A row above the top moves every row down by one row more than its whole-row
                // offset: Top -60 gives 60 / 30 = 2, so all rows move down 90 and the row ends at
                // Top 30.
                if (cntlButton.Top < 0)
                {
                    int shiftamount = ((-cntlButton.Top) / cntlButton.Height);

                    foreach (Control cntButton in pnlCalibrations.Controls)
                    {
                        cntButton.Top = cntButton.Top + ((shiftamount + 1) * cntButton.Height);
                    }
                }

                btnDown.Enabled = ((pnlCalibrations.Controls.Count - 1) > SelectedLine);
                btnUp.Enabled = (SelectedLine > 0);
            }

            btnDelCalibration.Enabled = true;
            btnEditCalibration.Enabled = true;
            btnWriteSensor.Enabled = true;
        }

        /// <summary>
        /// Asks ClassCalibrations to add a default calibration, rebuilds the rows from a fresh list
        /// and selects row 0. Unlike LoadCurrentCalibrations, rows here are 28 pixels high, names
        /// are not shortened and SelectedLine is not clamped, so row 0 must exist.
        /// btnNewCalibration_Click then edits CalibrationList[0] as the new calibration.
        /// </summary>
        private void CreateNewCalibration()
        {
            Classes.ClassCalibrations.CreateCalibration();

            // get all of the available calibrations
            CalibrationList = Classes.ClassCalibrations.SetupCalibrationList();

            // put the available calibrations into the list
            while (pnlCalibrations.Controls.Count > 0) pnlCalibrations.Controls[0].Dispose();
            foreach (Classes.ClassCalibrations._cal CalValue in CalibrationList)
            {
                // Same row styling as LoadCurrentCalibrations, so the highlight test on MainColour
                // works for these rows too.
                CustomControls.FancyButton newButton = new CustomControls.FancyButton();
                newButton.BackColor = pnlCalibrations.BackColor;
                newButton.BaseColor = pnlCalibrations.BackColor;
                newButton.MainColour = Color.White;
                newButton.PressedColour = Color.White;
                newButton.ForeColor = Classes.ClassGlobal.ControlFontColour;
                newButton.CornerSize = new Size(0, 0);
                newButton.Font = new Font("Arial", Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
                newButton.Text = CalValue.CalName;
                newButton.Height = 28;
                newButton.Width = pnlCalibrations.Width - 2;
                newButton.Left = 1;
                newButton.Top = pnlCalibrations.Controls.Count * newButton.Height;
                newButton.Click += new EventHandler(newButton_Click);
                pnlCalibrations.Controls.Add((Control)newButton);
            }

            // Selecting row 0 through the tap handler also refreshes SelectedCalNum and the button
            // states.
            newButton_Click((CustomControls.FancyButton)pnlCalibrations.Controls[0], new EventArgs());
        }

        /// <summary>
        /// Writes the report from GenerateCalibrationList to the attached drive under the name held
        /// in backupfilename. Every control is disabled first and Refresh repaints at once, because
        /// the file work runs on the UI thread. Any exception is caught and shown in a message box
        /// rather than passed on, so the closing lines always run.
        /// </summary>
        private void ExportCalibrations()
        {
            String BackupFileName;
            Byte[] BackupString;
            UTF8Encoding uniEncoding = new UTF8Encoding(true);
            ResourceManager Resman = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            try
            {
                // Everything that could start another action is switched off, the row panel
                // included.
                btnDelCalibration.Enabled = false;
                btnDown.Enabled = false;
                btnEditCalibration.Enabled = false;
                btnExportCalibrations.Enabled = false;
                btnMenu.Enabled = false;
                btnNewCalibration.Enabled = false;
                btnUp.Enabled = false;
                btnWriteSensor.Enabled = false;
                pnlCalibrations.Enabled = false;
                Refresh();

                // The drive counts as present when its root folder exists; without it the no-drive
                // message is shown and nothing is written.
                if (Directory.Exists("\\Hard Disk"))
                {
                    // The output folder is created on first use, together with any missing parent
                    // folder.
                    if (!Directory.Exists("\\Hard Disk\\HydroView_IV\\CalibrationFiles"))
                    {
                        Directory.CreateDirectory("\\Hard Disk\\HydroView_IV\\CalibrationFiles");
                    }

                    // The report is written only when the drive root's creation time lies more
                    // than two seconds in the past.
                    if (Directory.GetCreationTime("\\Hard Disk").AddSeconds(2) < DateTime.Now)
                    {
                        // A name with no dot gets ".txt": "mix1" becomes "mix1.txt", while
                        // "mix1.csv" and "v1.2" are kept as typed.
                        if (!backupfilename.Contains("."))
                        {
                            backupfilename += ".txt";
                        }

                        BackupFileName = "\\Hard Disk\\HydroView_IV\\CalibrationFiles\\" + backupfilename;

                        // An older file of the same name is removed first because File.OpenWrite
                        // does not truncate an existing file, so a shorter report would otherwise
                        // leave the end of the old one behind.
                        if (File.Exists(BackupFileName))
                        {
                            File.Delete(BackupFileName);
                        }

                        // The whole report is encoded in one pass and written with a single Write
                        // call.
                        FileStream sckt = File.OpenWrite(BackupFileName);
                        try
                        {
                            BackupString = uniEncoding.GetBytes(GenerateCalibrationList());
                            sckt.Write(BackupString, 0, BackupString.Length);
                        }
                        finally
                        {
                            sckt.Close();
                        }
                    }
                    else
                    {
                        Directory.Delete("\\Hard Disk\\HydroView_IV\\CalibrationFiles");
                        Directory.Delete("\\Hard Disk\\HydroView_IV");
                        Directory.Delete("\\Hard Disk");
                        Classes.ClassGlobal.CustomMessageBox.Show(this, Resman.GetString("LblNoDriveDescText", Classes.ClassGlobal.Culture), MessageBoxButtons.OK);
                    }
                }
                else
                {
                    Classes.ClassGlobal.CustomMessageBox.Show(this, Resman.GetString("LblNoDriveDescText", Classes.ClassGlobal.Culture), MessageBoxButtons.OK);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Riley");
            }

            // Runs after success, after either no-drive message and after a caught exception,
            // turning the controls back on, with Up and Down set from the selection.
            btnDelCalibration.Enabled = true;
            btnDown.Enabled = ((pnlCalibrations.Controls.Count - 1) > SelectedLine);
            btnEditCalibration.Enabled = true;
            btnExportCalibrations.Enabled = true;
            btnMenu.Enabled = true;
            btnNewCalibration.Enabled = true;
            btnUp.Enabled = (SelectedLine > 0);
            btnWriteSensor.Enabled = true;
            pnlCalibrations.Enabled = true;
        }

        /// <summary>
        /// Builds only the designer controls; styling comes from SetupControls and data from the
        /// tmrLoad tick that StartCheckTimer starts.
        /// </summary>
        public CalibrationsForm()
        {
            InitializeComponent();
            // Under Mono a form gets its window only when first shown; calibration writes Invoke on it before.
            CreateHandle();
        }

        /// <summary>
        /// Arms tmrLoad, so the sensor read and the list load run in its Tick handler on the UI
        /// thread after the caller returns; the handler disarms the timer, so each call gives one
        /// tick.
        /// </summary>
        public void StartCheckTimer()
        {
            tmrLoad.Enabled = true;
        }

        /// <summary>
        /// Turns Write, Edit and Delete off by calling Invoke on ClassGlobal.Calibrations with the
        /// ClassGlobal.ChangeControlEnable delegate. The change therefore runs on the thread that
        /// owns that control, so these methods can be called from worker threads.
        /// </summary>
        public void InhibitWriteAndEdit()
        {
            Classes.ClassGlobal.Calibrations.Invoke(Classes.ClassGlobal.ChangeControlEnable, btnWriteSensor, false);
            Classes.ClassGlobal.Calibrations.Invoke(Classes.ClassGlobal.ChangeControlEnable, btnEditCalibration, false);
            Classes.ClassGlobal.Calibrations.Invoke(Classes.ClassGlobal.ChangeControlEnable, btnDelCalibration, false);
        }

        /// <summary>
        /// Turns the same three buttons back on through the same Invoke path.
        /// </summary>
        public void EnableWriteAndEdit()
        {
            Classes.ClassGlobal.Calibrations.Invoke(Classes.ClassGlobal.ChangeControlEnable, btnWriteSensor, true);
            Classes.ClassGlobal.Calibrations.Invoke(Classes.ClassGlobal.ChangeControlEnable, btnEditCalibration, true);
            Classes.ClassGlobal.Calibrations.Invoke(Classes.ClassGlobal.ChangeControlEnable, btnDelCalibration, true);
        }

        /// <summary>
        /// Clears the sensor calibration held by ClassCalibrations, then hides this form and shows
        /// ClassGlobal.Menu. The form is hidden rather than closed, so it keeps its rows for the
        /// next visit.
        /// </summary>
        private void btnMenu_Click(object sender, EventArgs e)
        {
            Classes.ClassCalibrations.ClearSensorCalibration();
            this.Visible = false;
            Classes.ClassGlobal.Menu.Show();
        }

        /// <summary>
        /// Creates a default calibration and opens it in ClassGlobal.EditCalibration1 with the flag
        /// set to true, but refuses once CalibrationList holds ten. The limit is checked against
        /// the form's copy from the last reload.
        /// </summary>
        private void btnNewCalibration_Click(object sender, EventArgs e)
        {
            ResourceManager Resman = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            if (CalibrationList.Count < 10)
            {
                // create a new default calibration
                CreateNewCalibration();

                // set the mode based on the sensor configuration
                switch (Classes.ClassGlobal.SensorList[Classes.ClassGlobal.ConfigSensor].CustomConfigs)
                {
                    // These sensor configurations start a new calibration in mode 0, the
                    // three-column layout in GenerateCalibrationList; every other configuration
                    // falls to the default case and gets mode 5, the single-slot layout.
                    case SensorClass.Sensor.SensorConfig.BasicFDR:
                    case SensorClass.Sensor.SensorConfig.AFritsch:
                    case SensorClass.Sensor.SensorConfig.Indurad:
                    case SensorClass.Sensor.SensorConfig.QualiSub:
                    case SensorClass.Sensor.SensorConfig.SDI12Multi1:
                    case SensorClass.Sensor.SensorConfig.BasicTDR:
                    case SensorClass.Sensor.SensorConfig.HoboAnalogue200mV:
                    case SensorClass.Sensor.SensorConfig.HoboAnalogue2v:
                    case SensorClass.Sensor.SensorConfig.Conductivity:
                    case SensorClass.Sensor.SensorConfig.USGSAnalogue:
                    case SensorClass.Sensor.SensorConfig.LocalLevelLogger:
                        // The mode goes on CalibrationList[0], the entry CreateNewCalibration just
                        // selected.
                        CalibrationList[0].CalMode = 0;
                        break;

                    default:
                        CalibrationList[0].CalMode = 5;
                        break;
                }

                // close the menu
                this.Visible = false;

                // show the edit form
                Classes.ClassGlobal.EditCalibration1.Show(true, CalibrationList[0]);
            }
            else
            {
                Classes.ClassGlobal.CustomMessageBox.Show(this, Resman.GetString("Max10CalText", Classes.ClassGlobal.Culture), MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Opens the selected calibration in ClassGlobal.EditCalibration1 with the flag set to
        /// false, passing the list's own entry object; with no selection nothing happens.
        /// </summary>
        private void btnEditCalibration_Click(object sender, EventArgs e)
        {
            if (SelectedLine > -1)
            {
                // close the menu
                this.Visible = false;

                // show the edit form
                Classes.ClassGlobal.EditCalibration1.Show(false, CalibrationList[SelectedLine]);
            }
        }

        /// <summary>
        /// Deletes the selected calibration after a Yes/No confirmation, but never the one
        /// FindCurrentCalibration reports as current for the configured sensor.
        /// ClassDatabase.SaveCalibrations saves the change on a new thread, and
        /// LoadCurrentCalibrations then rebuilds the rows and moves the selection back into range.
        /// </summary>
        private void btnDelCalibration_Click(object sender, EventArgs e)
        {
            ResourceManager Resman = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            // The selection must point at an existing entry; otherwise Delete and Edit are
            // switched off below.
            if (SelectedLine > -1 && SelectedLine < CalibrationList.Count)
            {
                int CalIndex = Classes.ClassCalibrations.FindCurrentCalibration(Classes.ClassGlobal.ConfigSensor);

                // FindCurrentCalibration returns an index into ClassCalibrations.CalibrationsList,
                // not into CalibrationList, so the two entries are compared by CalNum rather than
                // by position; a result of -1 means there is no current calibration, and deleting
                // is allowed.
                if (CalIndex > -1 && Classes.ClassCalibrations.CalibrationsList[CalIndex].CalNum == CalibrationList[SelectedLine].CalNum)
                {
                    Classes.ClassGlobal.CustomMessageBox.Show(this, Resman.GetString("CantDeleteCalText", Classes.ClassGlobal.Culture), MessageBoxButtons.OK);
                }
                else
                {
                    if (Classes.ClassGlobal.CustomMessageBox.Show(this, Resman.GetString("DeleteCalibrationText", Classes.ClassGlobal.Culture) + " " + CalibrationList[SelectedLine].CalName + "?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        if (SelectedLine > -1)
                        {
                            Classes.ClassCalibrations.DeleteCalibration(CalibrationList[SelectedLine].CalNum);
                            // The save thread is started and not joined, so the rows are rebuilt
                            // while it may still be running.
                            Thread SaveCalThread = new Thread(new ThreadStart(Classes.ClassDatabase.SaveCalibrations));
                            SaveCalThread.Start();

                            // Write, Edit and Delete go off first. When a row remains,
                            // LoadCurrentCalibrations turns Edit and Delete back on, and its
                            // simulated tap turns Write on too.
                            btnDelCalibration.Enabled = false;
                            btnEditCalibration.Enabled = false;
                            btnWriteSensor.Enabled = false;
                            LoadCurrentCalibrations();
                        }
                    }
                }
            }
            else
            {
                btnDelCalibration.Enabled = btnEditCalibration.Enabled = false;
            }
        }

        /// <summary>
        /// Sends the selected calibration to the sensor. PurgePoints runs on the list entry first.
        /// The entry's fields, all six slots of each coefficient array and copies of its points
        /// then go into ClassCalibrations.CurrentSensorCalibration, and WriteCalibrationToSensor
        /// and WriteCalibrationPointsToSensor are started on two threads. If the configured
        /// sensor's entry in ClassGlobal.SensorList is null, the SensorGoneText message is shown
        /// instead.
        /// </summary>
        private void btnWriteSensor_Click(object sender, EventArgs e)
        {
            ResourceManager Resman = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            ResourceManager Resman1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            if (SelectedLine > -1)
            {
                // PurgePoints is called on the list entry before anything is copied, so the copy
                // holds whatever points it leaves.
                CalibrationList[SelectedLine].PurgePoints();

                if (Classes.ClassGlobal.SensorList[Classes.ClassGlobal.ConfigSensor] != null)
                {
                    // The condition short-circuits. CalType 3, or any B slot with a magnitude
                    // above 0.001, goes straight on; only when every B slot is within ±0.001 does
                    // the CalBValueTooSmallText question appear, and Yes then continues. With
                    // CalType 1 and every B slot at 0.0005, the question is shown.
                    if (CalibrationList[SelectedLine].CalType == 3 || Math.Abs(CalibrationList[SelectedLine].CoeffB[0]) > 0.001 || Math.Abs(CalibrationList[SelectedLine].CoeffB[1]) > 0.001 || Math.Abs(CalibrationList[SelectedLine].CoeffB[2]) > 0.001 || Math.Abs(CalibrationList[SelectedLine].CoeffB[3]) > 0.001 || Math.Abs(CalibrationList[SelectedLine].CoeffB[4]) > 0.001 || Math.Abs(CalibrationList[SelectedLine].CoeffB[5]) > 0.001 ||
                        Classes.ClassGlobal.CustomMessageBox.Show(Classes.ClassGlobal.Calibrations, Resman.GetString("CalBValueTooSmallText", Classes.ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // load the selected calibration definition
                        Classes.ClassCalibrations.CurrentSensorCalibration.CalGUID = CalibrationList[SelectedLine].CalGUID;
                        Classes.ClassCalibrations.CurrentSensorCalibration.CalMode = CalibrationList[SelectedLine].CalMode;
                        Classes.ClassCalibrations.CurrentSensorCalibration.CalName = CalibrationList[SelectedLine].CalName;
                        Classes.ClassCalibrations.CurrentSensorCalibration.CalNum = CalibrationList[SelectedLine].CalNum;
                        Classes.ClassCalibrations.CurrentSensorCalibration.CalRules = CalibrationList[SelectedLine].CalRules;
                        Classes.ClassCalibrations.CurrentSensorCalibration.CalType = CalibrationList[SelectedLine].CalType;
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffA[0] = CalibrationList[SelectedLine].CoeffA[0];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffA[1] = CalibrationList[SelectedLine].CoeffA[1];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffA[2] = CalibrationList[SelectedLine].CoeffA[2];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffA[3] = CalibrationList[SelectedLine].CoeffA[3];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffA[4] = CalibrationList[SelectedLine].CoeffA[4];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffA[5] = CalibrationList[SelectedLine].CoeffA[5];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffB[0] = CalibrationList[SelectedLine].CoeffB[0];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffB[1] = CalibrationList[SelectedLine].CoeffB[1];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffB[2] = CalibrationList[SelectedLine].CoeffB[2];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffB[3] = CalibrationList[SelectedLine].CoeffB[3];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffB[4] = CalibrationList[SelectedLine].CoeffB[4];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffB[5] = CalibrationList[SelectedLine].CoeffB[5];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffC[0] = CalibrationList[SelectedLine].CoeffC[0];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffC[1] = CalibrationList[SelectedLine].CoeffC[1];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffC[2] = CalibrationList[SelectedLine].CoeffC[2];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffC[3] = CalibrationList[SelectedLine].CoeffC[3];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffC[4] = CalibrationList[SelectedLine].CoeffC[4];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffC[5] = CalibrationList[SelectedLine].CoeffC[5];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffD[0] = CalibrationList[SelectedLine].CoeffD[0];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffD[1] = CalibrationList[SelectedLine].CoeffD[1];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffD[2] = CalibrationList[SelectedLine].CoeffD[2];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffD[3] = CalibrationList[SelectedLine].CoeffD[3];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffD[4] = CalibrationList[SelectedLine].CoeffD[4];
                        Classes.ClassCalibrations.CurrentSensorCalibration.CoeffD[5] = CalibrationList[SelectedLine].CoeffD[5];
                        // Points from an earlier write are cleared before the new ones are added,
                        // so none of them carry over.
                        Classes.ClassCalibrations.CurrentSensorCalibration.Points.Clear();

                        foreach (Classes.ClassCalibrations._calpoint CalPoint in CalibrationList[SelectedLine].Points)
                        {
                            // Each point is rebuilt as a new _calpoint with its values copied one
                            // by one, so CurrentSensorCalibration holds no point object that
                            // belongs to the list entry.
                            Classes.ClassCalibrations._calpoint cp = new Classes.ClassCalibrations._calpoint();
                            cp.CalNum = CalPoint.CalNum;
                            cp.Include = CalPoint.Include;
                            cp.Index = CalPoint.Index;
                            cp.Moisture = CalPoint.Moisture;
                            cp.Note = CalPoint.Note;
                            cp.TimeStamp = CalPoint.TimeStamp;
                            cp.Unscaled[0] = CalPoint.Unscaled[0];
                            cp.Unscaled[1] = CalPoint.Unscaled[1];
                            cp.Unscaled[2] = CalPoint.Unscaled[2];
                            cp.Unscaled[3] = CalPoint.Unscaled[3];
                            cp.Unscaled[4] = CalPoint.Unscaled[4];
                            cp.Unscaled[5] = CalPoint.Unscaled[5];
                            Classes.ClassCalibrations.CurrentSensorCalibration.Points.Add(cp);
                        }

                        Classes.ClassCalibrations.CurrentSensorCalibration.SensorNode = CalibrationList[SelectedLine].SensorNode;
                        Classes.ClassCalibrations.CurrentSensorCalibration.Tolerance = CalibrationList[SelectedLine].Tolerance;

                        // write the calibration details to the sensor as a thread
                        Thread ThreadCalWrite = new Thread(new ThreadStart(Classes.ClassCalibrations.WriteCalibrationToSensor));
                        // The calibration writer starts first. The 250 ms sleep blocks the UI
                        // thread and gives that writer a head start before the points writer
                        // begins, but it does not wait for it to finish.
                        ThreadCalWrite.Start();

                        Thread.Sleep(250);

                        // write the calibration points to the sensor as a thread
                        Thread ThreadPtsWrite = new Thread(new ThreadStart(Classes.ClassCalibrations.WriteCalibrationPointsToSensor));
                        ThreadPtsWrite.Start();

                        lblCurrentCalibration.Text = Resman1.GetString("LblCurrentCalText", Classes.ClassGlobal.Culture) + " : " + CalibrationList[SelectedLine].CalName;
                    }
                }
                else
                {
                    Classes.ClassGlobal.CustomMessageBox.Show(this, Resman.GetString("SensorGoneText", Classes.ClassGlobal.Culture), MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Runs once for each StartCheckTimer call, with every control switched off. It reads the
        /// configured sensor's calibration and checks it, notes the current calibration's index,
        /// upgrades the stored calibrations and the sensor's own, and checks again. It then
        /// rebuilds the rows and shows the current calibration's name. When the sensor's entry is
        /// null none of this runs, and the rows stay as they were before the controls come back on.
        /// </summary>
        private void tmrLoad_Tick(object sender, EventArgs e)
        {
            ResourceManager Resman1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            // Disabling the timer first makes the tick run only once.
            tmrLoad.Enabled = false;
            lblCurrentCalibration.Text = Resman1.GetString("LblCurrentCalText", Classes.ClassGlobal.Culture);
            lblCurrentCalibration.Enabled = false;
            // Refresh paints the caption and the disabled state now, since the sensor work that
            // follows holds the UI thread before any later repaint.
            lblCurrentCalibration.Refresh();

            pnlCalibrations.Enabled = false;
            btnDelCalibration.Enabled = false;
            btnDown.Enabled = false;
            btnEditCalibration.Enabled = false;
            btnExportCalibrations.Enabled = false;
            btnNewCalibration.Enabled = false;
            btnUp.Enabled = false;
            btnWriteSensor.Enabled = false;
            btnMenu.Enabled = false;

            // buffer the sensor data
            if (Classes.ClassGlobal.SensorList[Classes.ClassGlobal.ConfigSensor] != null)
            {
                Classes.ClassCalibrations.ReadSensorCalibration(Classes.ClassGlobal.ConfigSensor);
                Classes.ClassCalibrations.CheckSensorCalibration(Classes.ClassGlobal.ConfigSensor);

                // upgrade calibrations 
                int CalIndex = Classes.ClassCalibrations.FindCurrentCalibration(Classes.ClassGlobal.ConfigSensor);
                // CalIndex was taken just above, before the upgrades; it is passed to
                // UpgradeSensorCalibration and is used again after the reload to name the current
                // calibration.
                Classes.ClassCalibrations.UpgradeCalibrations(Classes.ClassGlobal.ConfigSensor);
                Classes.ClassCalibrations.UpgradeSensorCalibration(Classes.ClassGlobal.ConfigSensor, CalIndex);

                Classes.ClassCalibrations.CheckSensorCalibration(Classes.ClassGlobal.ConfigSensor);

                // put the available calibrations into the list
                LoadCurrentCalibrations();

                String Calname;

                // An index outside CalibrationsList shows UnknownText instead of a name.
                if (CalIndex > -1 && CalIndex < Classes.ClassCalibrations.CalibrationsList.Count)
                {
                    Calname = Classes.ClassCalibrations.CalibrationsList[CalIndex].CalName;
                }
                else
                {
                    Calname = Resman1.GetString("UnknownText", Classes.ClassGlobal.Culture);
                }

                // Names longer than 16 characters keep only their first 16 in the caption, so a
                // 20-character name loses its last 4.
                if (Calname.Length > 16)
                {
                    Calname = Calname.Substring(0, 16);
                }

                lblCurrentCalibration.Text = Resman1.GetString("LblCurrentCalText", Classes.ClassGlobal.Culture) + " : " + Calname;
                lblCurrentCalibration.Refresh();
            }

            pnlCalibrations.Enabled = true;
            lblCurrentCalibration.Enabled = true;
            // Delete and Edit come on only when rows exist; Write, Export and New come on
            // regardless.
            btnDelCalibration.Enabled = (pnlCalibrations.Controls.Count > 0);
            btnEditCalibration.Enabled = (pnlCalibrations.Controls.Count > 0);
            btnExportCalibrations.Enabled = true;
            btnNewCalibration.Enabled = true;
            btnWriteSensor.Enabled = true;
            btnMenu.Enabled = true;
            btnUp.Enabled = (SelectedLine > 0);
            btnDown.Enabled = ((pnlCalibrations.Controls.Count - 1) > SelectedLine);
        }

        /// <summary>
        /// Moves the highlight one row down, finding the highlighted row by its colour rather than
        /// by SelectedLine. On the last row the highlight stays and Down is switched off. The panel
        /// scrolls up one row when the newly highlighted row's bottom passes the panel edge: with
        /// 30-pixel rows in the 108-pixel panel, row 3 spans 90 to 120, so every row moves up 30
        /// and it then spans 60 to 90.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            bool found = false;
            CustomControls.FancyButton cntlButton;

            // The found flag stops the loop at the first highlighted row.
            for (int cnt = 0; cnt < pnlCalibrations.Controls.Count && !found; cnt++)
            {
                if (pnlCalibrations.Controls[cnt].GetType() == typeof(CustomControls.FancyButton))
                {
                    cntlButton = (CustomControls.FancyButton)pnlCalibrations.Controls[cnt];

                    if (cntlButton.MainColour == Classes.ClassGlobal.HighlightColour)
                    {
                        found = true;

                        if (cnt < (pnlCalibrations.Controls.Count - 1))
                        {
                            cntlButton.MainColour = Color.White;
                            cntlButton.PressedColour = Color.White;
                            cntlButton.ForeColor = Classes.ClassGlobal.ControlFontColour;
                            cntlButton = (CustomControls.FancyButton)pnlCalibrations.Controls[cnt + 1];
                            cntlButton.MainColour = Classes.ClassGlobal.HighlightColour;
                            cntlButton.PressedColour = Classes.ClassGlobal.HighlightColour;
                            cntlButton.ForeColor = Color.White;
                            SelectedLine = cnt + 1;
                            SelectedCalNum = CalibrationList[SelectedLine].CalNum;
                        }

                        // Down stays on while a row exists below the selection.
                        btnDown.Enabled = (SelectedLine < pnlCalibrations.Controls.Count - 1);

                        if (cntlButton.Bottom > pnlCalibrations.Height)
                        {
                            foreach (Control ctrl in pnlCalibrations.Controls)
                            {
                                ctrl.Top -= ctrl.Height;
                            }
                        }

                        btnUp.Enabled = true;
                    }
                }
            }

            // When no row carries the highlight colour, row 0 is highlighted and Delete, Edit and
            // Write are turned on; this indexes Controls[0], so the panel must hold at least one
            // row.
            if (!found)
            {
                if (pnlCalibrations.Controls[0].GetType() == typeof(CustomControls.FancyButton))
                {
                    cntlButton = (CustomControls.FancyButton)pnlCalibrations.Controls[0];
                    cntlButton.MainColour = Classes.ClassGlobal.HighlightColour;
                    cntlButton.PressedColour = Classes.ClassGlobal.HighlightColour;
                    cntlButton.ForeColor = Color.White;
                    SelectedLine = 0;
                    SelectedCalNum = CalibrationList[SelectedLine].CalNum;

                    btnDown.Enabled = (pnlCalibrations.Controls.Count > 1);
                    btnUp.Enabled = false;
                    btnDelCalibration.Enabled = true;
                    btnEditCalibration.Enabled = true;
                    btnWriteSensor.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Moves the highlight one row up, searching from the last row. When the new row is row 0,
        /// Up is switched off.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            bool found = false;
            CustomControls.FancyButton cntlButton;

            for (int cnt = pnlCalibrations.Controls.Count - 1; !found && cnt >= 0; cnt--)
            {
                if (pnlCalibrations.Controls[cnt].GetType() == typeof(CustomControls.FancyButton))
                {
                    cntlButton = (CustomControls.FancyButton)pnlCalibrations.Controls[cnt];

                    if (cntlButton.MainColour == Classes.ClassGlobal.HighlightColour)
                    {
                        found = true;

                        if (cnt > 0)
                        {
                            cntlButton.MainColour = Color.White;
                            cntlButton.PressedColour = Color.White;
                            cntlButton.ForeColor = Classes.ClassGlobal.ControlFontColour;
                            cntlButton = (CustomControls.FancyButton)pnlCalibrations.Controls[cnt - 1];
                            cntlButton.MainColour = Classes.ClassGlobal.HighlightColour;
                            cntlButton.PressedColour = Classes.ClassGlobal.HighlightColour;
                            cntlButton.ForeColor = Color.White;
                            SelectedLine = cnt - 1;
                            SelectedCalNum = CalibrationList[SelectedLine].CalNum;
                        }

                        // cnt is the row the highlight left, so 1 means the highlight has just
                        // reached row 0.
                        if (cnt == 1)
                        {
                            btnUp.Enabled = false;
                        }

                        // The panel scrolls down one row when the new row's top is above -1, which
                        // leaves one pixel of slack; a row at Top -30 moves to 0.
                        if (cntlButton.Top < -1)
                        {
                            foreach (Control ctrl in pnlCalibrations.Controls)
                            {
                                ctrl.Top += ctrl.Height;
                            }
                        }

                        btnDown.Enabled = true;
                    }
                }
            }

            // Same fallback as in btnDown_Click, except that Up and Down are left unchanged.
            if (!found)
            {
                if (pnlCalibrations.Controls[0].GetType() == typeof(CustomControls.FancyButton))
                {
                    cntlButton = (CustomControls.FancyButton)pnlCalibrations.Controls[0];
                    cntlButton.MainColour = Classes.ClassGlobal.HighlightColour;
                    cntlButton.PressedColour = Classes.ClassGlobal.HighlightColour;
                    cntlButton.ForeColor = Color.White;
                    SelectedLine = 0;
                    SelectedCalNum = CalibrationList[SelectedLine].CalNum;

                    btnDelCalibration.Enabled = true;
                    btnEditCalibration.Enabled = true;
                    btnWriteSensor.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Asks for a file name through the custom message box's text-entry overload, which stores
        /// the typed text in backupfilename through its out argument. The export runs only on OK,
        /// so Cancel writes nothing.
        /// </summary>
        private void btnExportCalibrations_Click(object sender, EventArgs e)
        {
            // get the filename from the user
            ResourceManager Resman = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            if (Classes.ClassGlobal.CustomMessageBox.Show(this, Resman.GetString("LblEnterFileNameText", Classes.ClassGlobal.Culture), "", out backupfilename, false) == DialogResult.OK)
            {
                ExportCalibrations();
            }
        }
    }
}
