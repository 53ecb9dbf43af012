/*
 * Builds a touch screen with one button for each non-null entry in ClassGlobal.SensorList, four to
 * a column, and turns a press into the index stored in ClassGlobal.ConfigSensor. SetupControls
 * clears old sensor buttons, restyles the title and menu button from ClassGlobal settings, and
 * adds the new buttons after those two, so each button's position in Controls follows the order of
 * the non-null sensors. Show(Form) records the form to open next. newbutton_Click maps the pressed
 * button back to its sensor, prepares that form, then hides this screen and shows it.
 * btnMenu_Click returns to ClassGlobal.Menu instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using HydroView_IV.Classes;
using System.Resources;
using System.Reflection;

namespace HydroView_IV
{
    public class SelectSensorForm : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CustomControls.FancyButton btnMenu;
        private ucTitleBar tbTitle;
        /// <summary>
        /// Destination set by Show(Form) and read when a sensor button is pressed, so Show(Form)
        /// must be called before any press.
        /// </summary>
        private System.Windows.Forms.Form nextform;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only when disposing is true; the base call always
            // runs.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnMenu = new CustomControls.FancyButton();
            this.tbTitle = new ucTitleBar();
            this.SuspendLayout();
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
            this.btnMenu.TabIndex = 30;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 31;
            // 
            // SelectSensorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.btnMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SelectSensorForm";
            this.Text = "Sensor00Form";
            this.ResumeLayout(false);

        }

        #endregion

        public SelectSensorForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Stores the destination before showing the form, replacing any earlier one.
        /// </summary>
        public void Show(System.Windows.Forms.Form NextForm)
        {
            nextform = NextForm;
            this.Show();
        }
        private void losefocus(object sender, EventArgs e)
        {
            
        }
        private void btnNext_Click(object sender, EventArgs e)
        {
            this.Hide();
            nextform.Show();
        }
        private void btnMenu_Click(object sender, EventArgs e)
        {
            this.Hide();
            ClassGlobal.Menu.Show();
        }
        private void newbutton_Click(object sender, EventArgs e)
        {
            // tbTitle and btnMenu stay at indices 0 and 1 after SetupControls, so subtracting 2
            // gives the button's rank among the non-null sensors.
            int selectedSensor = this.Controls.IndexOf((Control)sender)-2;
            int linksensor = -1;
            int i;

            // Counts non-null entries until the count equals the rank, and i ends one past the
            // matching entry because the loop increments i before it tests again. Example: list
            // [A, null, B] and the second button (rank 1): A makes the count 0, the null is
            // skipped, B makes it 1, i becomes 3 and the loop stops, so ConfigSensor becomes 2.
            for (i = 0; ((i < ClassGlobal.SensorList.Length)&&(linksensor != selectedSensor)); i++)
            {
                if (ClassGlobal.SensorList[i] != null)
                {
                    linksensor++;
                }
            }
            if (linksensor == selectedSensor)
            {
                ClassGlobal.ConfigSensor = i-1;
                // The destination is matched by reference, so the right form can be readied for
                // the chosen sensor before it appears.
                if (nextform == ClassGlobal.SensorMenu)
                {
                    ClassGlobal.Sensor0a.SetupControls();
                    
                }
                if (nextform == ClassGlobal.Calibrations)
                {
                    ClassGlobal.Calibrations.StartCheckTimer();
                }

                this.Hide();
                nextform.Show();
            }
            else
            {
                // No sensor matched the rank, so the selection is cleared and this screen stays
                // shown.
                ClassGlobal.ConfigSensor = -1;
            }
        }

        #region Form Specific - May need to be customised for individual forms
        public void SetupControls()
        {
            int linksensor;
            int i;
            int buttonsize;
            int ButtonSpacing;
            int ButtonCount=0;

            // Load the Language files
            ResourceManager LocRM = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", Assembly.GetExecutingAssembly());

            this.BackColor = ClassGlobal.FormColour;
            // The pointer is hidden only when ClassGlobal.RunningCE is true.
            if (ClassGlobal.RunningCE == true)
            {
                Cursor.Hide();
            }
            tbTitle.BackColor = this.BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, (float)ClassGlobal.ControlFontSize, FontStyle.Regular);
            tbTitle.Text = LocRM.GetString("SelectSensorText", ClassGlobal.Culture);
            tbTitle.ShowPageTrack = false;
            btnMenu.Font = new Font(ClassGlobal.ControlFontName, (float)ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMenu.Text = LocRM.GetString("BtnMenuText", ClassGlobal.Culture);
            btnMenu.MainColour = ClassGlobal.ButtonColour;
            btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = ClassGlobal.FormColour;
            btnMenu.BaseColor = ClassGlobal.FormColour;
            btnMenu.ForeColor = ClassGlobal.ButtonFontColour;

            // Remove any PressStudy Buttons or other stale controls, also fins how many sensors we have.
            for (i = this.Controls.Count - 1; i >= 0; i--)
            {
                Control C = this.Controls[i];
                if ((C != tbTitle) && (C != btnMenu))
                {
                    this.Controls.Remove(C);
                    C.Dispose();
                }
            }
            for (i = 0; i < ClassGlobal.SensorList.Length; i++)
            {
                if (ClassGlobal.SensorList[i] != null)
                {
                    ButtonCount++;
                }
            }
            // Computes the number of four-button columns and the width each column gets out of 300
            // pixels. Example: 6 sensors give (5/4)+1 = 2 columns, each 150 wide, and the fifth
            // button (i=4) goes at Left 8+154=162, Top 50. Zero sensors give one column and no
            // buttons.
            ButtonSpacing = ((ButtonCount - 1) / 4) + 1;
            buttonsize = 300 / ButtonSpacing;
            linksensor = 0;
            for (i = 0; i < ButtonCount; i++)
            {
                CustomControls.FancyButton NewButton = new CustomControls.FancyButton();
                NewButton.Font = new Font(ClassGlobal.ControlFontName, (float)ClassGlobal.ControlFontSize, FontStyle.Regular);
                NewButton.CornerSize = new System.Drawing.Size(15, 15);
                NewButton.MainColour = ClassGlobal.FunctionButtonColour;
                NewButton.PressedColour = ClassGlobal.FunctionButtonPressedColour;
                NewButton.BackColor = this.BackColor;
                NewButton.BaseColor = this.BackColor;
                NewButton.BorderColor = Color.Black;
                NewButton.ForeColor = ClassGlobal.ButtonFontColour;
                // Fills each column from top to bottom in 50-pixel rows, with columns 4 pixels
                // apart.
                NewButton.Left = 8 + ((i / 4) * (buttonsize + 4));
                NewButton.Top = 50 + ((i % 4) * 50);
                NewButton.Height = 45;
                NewButton.Width = buttonsize;
                NewButton.Click += new EventHandler(newbutton_Click);
                // linksensor carries over from one button to the next. The empty loop steps past
                // null entries and leaves linksensor one past the next non-null sensor, which is
                // why linksensor - 1 is used below.
                do
                {
                }
                while ((ClassGlobal.SensorList[linksensor++] == null) && (linksensor <= ClassGlobal.SensorList.Length));
                // Narrower columns get shorter labels: four or more columns show only the address,
                // three show the address and name cut to 15 characters, and fewer show the full
                // text.
                if (ButtonSpacing > 3)
                {
                    NewButton.Text = ClassGlobal.SensorList[linksensor - 1].SensorAddress.ToString();
                }
                else if (ButtonSpacing > 2)
                {
                    NewButton.Text = ClassGlobal.SensorList[linksensor - 1].SensorAddress.ToString() + " : " + ClassGlobal.SensorList[linksensor - 1].SensorName.Trim();
                    if (NewButton.Text.Length > 15)
                    {
                        NewButton.Text = NewButton.Text.Substring(0, 15);
                    }
                }
                else 
                {
                    NewButton.Text = ClassGlobal.SensorList[linksensor - 1].SensorAddress.ToString() + " : " + ClassGlobal.SensorList[linksensor - 1].SensorName.Trim();
                }
                // Buttons are added in the same order the sensors are found, which newbutton_Click
                // relies on.
                this.Controls.Add(NewButton);
            }
        }
        #endregion
    }
}
