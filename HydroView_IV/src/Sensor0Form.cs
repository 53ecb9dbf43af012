/*
 * Shows identification details for the sensor in the shared ClassGlobal.SensorList slot given by
 * ClassGlobal.ConfigSensor, and writes name and node changes back to it. SetupControls styles and
 * localizes the page and fills the sixteen node choices. ReadSensorConfig copies the sensor's
 * values into the controls while the readingconfig guard is set. The two change handlers call
 * WriteSensorConfig when the user edits the name or picks a free node. WriteSensorConfig runs on
 * the UI thread: it locks the controls, may move the sensor to another slot and renumber or renew
 * its calibration, refreshes overview tiles, sends the node name, and polls SensorComms counters
 * with sleeps while it waits for replies.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Resources;
using System.Reflection;
using GraphControl;
using SensorClass;

using HydroView_IV.Classes;

namespace HydroView_IV
{
    public class Sensor0Form : Form
    {
        #region Constructors and Destructors

        /// <summary>
        /// Only builds the controls; theme, localized text and sensor values arrive later through
        /// SetupControls and ReadSensorConfig.
        /// </summary>
        public Sensor0Form()
        {
            InitializeComponent();
            // Under Mono a form gets its window only when first shown; the read threads Invoke on it before.
            CreateHandle();
        }
        
        #endregion Constructors and Destructors

        /// <summary>
        /// Swaps this page for the shared ClassGlobal.Sensor0a form; both forms stay alive and are
        /// only hidden or shown.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            Hide();
            ClassGlobal.Sensor0a.Show();
        }

        /// <summary>
        /// Returns to the shared sensor menu form by hiding this page rather than closing it, so
        /// the form can be shown again later.
        /// </summary>
        private void btnMenu_Click(object sender, EventArgs e)
        {
            Visible = false;
            ClassGlobal.SensorMenu.Show();
        }

        /// <summary>
        /// Tapping the name box opens the shared on-screen alphabetic keypad, which then edits
        /// tbSensorName directly.
        /// </summary>
        private void tbSensorName_GotFocus(object sender, System.EventArgs e)
	    {
		    
		    // Focus is moved off the text box first, so a later tap on it raises GotFocus again
		    // and reopens the keypad.
		    btnMenu.Focus();
            
            ClassGlobal.AlphaKeypad.Target = tbSensorName;            
            ClassGlobal.AlphaKeypad.Show(this);
            
        }

        private void losefocus(object sender, System.EventArgs e)
        {
            btnMenu.Focus();
        }

        /// <summary>
        /// Runs only for user picks, not while ReadSensorConfig sets the index. Item index i stands
        /// for node i+1 and for SensorList slot i.
        /// </summary>
        private void sbAddress_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!readingconfig)
            {
                ResourceManager rm = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());

                // A slot already holding a different sensor is refused: a message is shown and the
                // selection goes back to the current slot. Re-selecting the current slot fails the
                // second test, so no write follows.
                if ((ClassGlobal.SensorList[sbAddress.SelectedIndex] != null) && (ClassGlobal.ConfigSensor != sbAddress.SelectedIndex))
                {
                    
                    ClassGlobal.CustomMessageBox.Show(this, rm.GetString("CantChangeAddressText", ClassGlobal.Culture), MessageBoxButtons.OK);
                    sbAddress.SelectedIndex = ClassGlobal.ConfigSensor;

                }
                else
                {
                    // Reaching here means the chosen slot is empty or is the current one, and only
                    // a real change triggers a write. For example, a sensor in slot 2 moved to
                    // empty index 5 becomes node 6.
                    if (ClassGlobal.ConfigSensor != sbAddress.SelectedIndex)
                    {
                        WriteSensorConfig();
                    }
                }
            }
        }

        /// <summary>
        /// Outside ReadSensorConfig, every change to the name text closes the keypad and runs a
        /// full WriteSensorConfig, including its wait for the node name reply.
        /// </summary>
        private void tbSensorName_TextChanged(object sender, System.EventArgs e)
        {

            if (!readingconfig)
            {    
                ClassGlobal.AlphaKeypad.Hide();
                WriteSensorConfig();
            }
        }

        /// <summary>
        /// Releases the designer components container when one exists, then lets the base form
        /// dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.btnNext = new CustomControls.FancyButton();
            this.btnMenu = new CustomControls.FancyButton();
            this.lblFirmware = new System.Windows.Forms.Label();
            this.lblChecksum = new System.Windows.Forms.Label();
            this.lblHardwareID = new System.Windows.Forms.Label();
            this.lblAddress = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.tbSensorName = new System.Windows.Forms.TextBox();
            this.lblFirmwareVersion = new System.Windows.Forms.Label();
            this.lblChecksumValue = new System.Windows.Forms.Label();
            this.lblHardwareIDValue = new System.Windows.Forms.Label();
            this.sbAddress = new CustomControls.SelectionBox();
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
            this.btnNext.TabIndex = 28;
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
            this.btnMenu.TabIndex = 27;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // lblFirmware
            // 
            this.lblFirmware.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblFirmware.Location = new System.Drawing.Point(8, 144);
            this.lblFirmware.Name = "lblFirmware";
            this.lblFirmware.Size = new System.Drawing.Size(152, 25);
            this.lblFirmware.Text = "lblFirmware";
            // 
            // lblChecksum
            // 
            this.lblChecksum.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblChecksum.Location = new System.Drawing.Point(8, 177);
            this.lblChecksum.Name = "lblChecksum";
            this.lblChecksum.Size = new System.Drawing.Size(152, 25);
            this.lblChecksum.Text = "lblChecksum";
            // 
            // lblHardwareID
            // 
            this.lblHardwareID.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblHardwareID.Location = new System.Drawing.Point(11, 233);
            this.lblHardwareID.Name = "lblHardwareID";
            this.lblHardwareID.Size = new System.Drawing.Size(149, 25);
            this.lblHardwareID.Text = "lblHardwareID";
            // 
            // lblAddress
            // 
            this.lblAddress.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblAddress.Location = new System.Drawing.Point(11, 95);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(157, 25);
            this.lblAddress.Text = "lblAddress";
            // 
            // lblName
            // 
            this.lblName.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblName.Location = new System.Drawing.Point(11, 59);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(149, 25);
            this.lblName.Text = "lblName";
            // 
            // tbSensorName
            // 
            this.tbSensorName.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.tbSensorName.Location = new System.Drawing.Point(166, 59);
            this.tbSensorName.Name = "tbSensorName";
            this.tbSensorName.Size = new System.Drawing.Size(152, 28);
            this.tbSensorName.TabIndex = 46;
            this.tbSensorName.TextChanged += new System.EventHandler(this.tbSensorName_TextChanged);
            this.tbSensorName.GotFocus += new System.EventHandler(this.tbSensorName_GotFocus);
            // 
            // lblFirmwareVersion
            // 
            this.lblFirmwareVersion.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblFirmwareVersion.Location = new System.Drawing.Point(166, 144);
            this.lblFirmwareVersion.Name = "lblFirmwareVersion";
            this.lblFirmwareVersion.Size = new System.Drawing.Size(152, 25);
            this.lblFirmwareVersion.Text = "lblFirmwareVersion";
            // 
            // lblChecksumValue
            // 
            this.lblChecksumValue.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblChecksumValue.Location = new System.Drawing.Point(166, 177);
            this.lblChecksumValue.Name = "lblChecksumValue";
            this.lblChecksumValue.Size = new System.Drawing.Size(152, 25);
            this.lblChecksumValue.Text = "lblChecksumValue";
            // 
            // lblHardwareIDValue
            // 
            this.lblHardwareIDValue.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblHardwareIDValue.Location = new System.Drawing.Point(166, 233);
            this.lblHardwareIDValue.Name = "lblHardwareIDValue";
            this.lblHardwareIDValue.Size = new System.Drawing.Size(152, 25);
            this.lblHardwareIDValue.Text = "lblHardwareIDValue";
            // 
            // sbAddress
            // 
            this.sbAddress.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.sbAddress.Location = new System.Drawing.Point(166, 93);
            this.sbAddress.Name = "sbAddress";
            this.sbAddress.Size = new System.Drawing.Size(152, 30);
            this.sbAddress.TabIndex = 61;
            this.sbAddress.SelectedIndexChanged += new System.EventHandler(this.sbAddress_SelectedIndexChanged);
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 70;
            // 
            // Sensor0Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.sbAddress);
            this.Controls.Add(this.lblHardwareIDValue);
            this.Controls.Add(this.lblChecksumValue);
            this.Controls.Add(this.lblFirmwareVersion);
            this.Controls.Add(this.tbSensorName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblAddress);
            this.Controls.Add(this.lblHardwareID);
            this.Controls.Add(this.lblChecksum);
            this.Controls.Add(this.lblFirmware);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Sensor0Form";
            this.Text = "Sensor0Form";
            this.ResumeLayout(false);

        }

        #endregion

        #region Misc Functions
        /// <summary>
        /// Gets the page ready before it is shown. Labels come from two localized resource sets in
        /// ClassGlobal.Culture, and colours and fonts from the global theme. Every editable or
        /// detail control is enabled only for the Engineer access level.
        /// </summary>
        public void SetupControls()
        {
            ResourceManager rm = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rm2 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings", Assembly.GetExecutingAssembly());

	        BackColor = ClassGlobal.FormColour;

            // On the CE device the pointer is hidden, since the page is driven by touch.
            if (ClassGlobal.RunningCE == true)
                System.Windows.Forms.Cursor.Hide();

            tbTitle.BackColor = BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, (float)(ClassGlobal.ControlFontSize), FontStyle.Regular);
            tbTitle.Text = rm.GetString("GBSensorIdentificationText", ClassGlobal.Culture);
            // The title bar marks this as page 1 of the 3 sensor setup pages.
            tbTitle.PageNumber = 1;
            tbTitle.PageCount = 3;

            btnMenu.Font = new Font(ClassGlobal.ControlFontName, (float)(ClassGlobal.ControlFontSize), FontStyle.Regular);
            btnMenu.Text = rm.GetString("BtnMenuText", ClassGlobal.Culture);
            btnMenu.MainColour = ClassGlobal.ButtonColour;
            btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = ClassGlobal.FormColour;
            btnMenu.BaseColor = ClassGlobal.FormColour;
            btnMenu.ForeColor = ClassGlobal.ButtonFontColour;

            btnNext.Font = new Font(ClassGlobal.ControlFontName, (float)(ClassGlobal.ControlFontSize), FontStyle.Regular);
            btnNext.Text = rm.GetString("BtnNextText", ClassGlobal.Culture);
            btnNext.MainColour = ClassGlobal.ButtonColour;
            btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = ClassGlobal.FormColour;
            btnNext.BaseColor = ClassGlobal.FormColour;
            btnNext.ForeColor = ClassGlobal.ButtonFontColour;


            lblFirmware.ForeColor = ClassGlobal.ControlFontColour;
            lblFirmwareVersion.ForeColor = ClassGlobal.ControlFontColour;
            lblFirmware.Font = new Font(ClassGlobal.ControlFontName, (float)(ClassGlobal.ControlFontSize), FontStyle.Regular);
            lblFirmware.Text = rm2.GetString("GBFirmwareText", ClassGlobal.Culture);
            lblFirmware.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            lblFirmwareVersion.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            lblFirmwareVersion.Font = new Font(ClassGlobal.ControlFontName, (float)(ClassGlobal.ControlFontSize), FontStyle.Regular);

            lblChecksum.ForeColor = ClassGlobal.ControlFontColour;
            lblChecksumValue.ForeColor = ClassGlobal.ControlFontColour;
            lblChecksum.Font = new Font(ClassGlobal.ControlFontName, (float)(ClassGlobal.ControlFontSize), FontStyle.Regular);
            lblChecksum.Text = rm2.GetString("LblChecksumText", ClassGlobal.Culture);
            lblChecksum.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            lblChecksumValue.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            lblChecksumValue.Font = new Font(ClassGlobal.ControlFontName, (float)(ClassGlobal.ControlFontSize), FontStyle.Regular);

            lblHardwareID.ForeColor = ClassGlobal.ControlFontColour;
            lblHardwareIDValue.ForeColor = ClassGlobal.ControlFontColour;
            lblHardwareID.Font = new Font(ClassGlobal.ControlFontName, (float)(ClassGlobal.ControlFontSize), FontStyle.Regular);
            lblHardwareIDValue.Font = new Font(ClassGlobal.ControlFontName, (float)(ClassGlobal.ControlFontSize), FontStyle.Regular);
            // This caption is fixed text rather than a localized string.
            lblHardwareID.Text = "ID : ";
            lblHardwareID.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            lblHardwareIDValue.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            lblName.Text = rm.GetString("LblSensorNameText", ClassGlobal.Culture);
            lblName.ForeColor = ClassGlobal.ControlFontColour;
            lblName.Font = new Font(ClassGlobal.ControlFontName, (float)(ClassGlobal.ControlFontSize), FontStyle.Regular);
            lblName.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            tbSensorName.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            tbSensorName.Font = new Font(ClassGlobal.ControlFontName, (float)(ClassGlobal.ControlFontSize), FontStyle.Regular);
            
            lblAddress.Text = rm.GetString("LblNodeText", ClassGlobal.Culture);
            lblAddress.Font = new Font(ClassGlobal.ControlFontName, (float)(ClassGlobal.ControlFontSize), FontStyle.Regular);
            lblAddress.ForeColor = ClassGlobal.ControlFontColour;
            lblAddress.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            sbAddress.BackColor = BackColor;
            sbAddress.BaseColor = BackColor;
            sbAddress.MainColour = ClassGlobal.ButtonColour;
            sbAddress.PressedColour = ClassGlobal.ButtonPressedColour;

            sbAddress.Font = new Font(ClassGlobal.ControlFontName, (float)(ClassGlobal.ControlFontSize), FontStyle.Regular);
            // The list is cleared before it is filled, so calling SetupControls again still leaves
            // exactly sixteen items. Item "n" sits at index n-1, which is the mapping
            // ReadSensorConfig and WriteSensorConfig rely on.
            sbAddress.Items.Clear();
            sbAddress.Items.Add("1");
            sbAddress.Items.Add("2");
            sbAddress.Items.Add("3");
            sbAddress.Items.Add("4");
            sbAddress.Items.Add("5");
            sbAddress.Items.Add("6");
            sbAddress.Items.Add("7");
            sbAddress.Items.Add("8");
            sbAddress.Items.Add("9");
            sbAddress.Items.Add("10");
            sbAddress.Items.Add("11");
            sbAddress.Items.Add("12");
            sbAddress.Items.Add("13");
            sbAddress.Items.Add("14");
            sbAddress.Items.Add("15");
            sbAddress.Items.Add("16");
            sbAddress.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
        }

        /// <summary>
        /// Copies the configured sensor's fields into the controls through Control.Invoke with the
        /// shared ChangeTextBox and ChangeComboBox delegates, so the updates run on this form's UI
        /// thread. Each step is skipped when ConfigSensor is -1.
        /// </summary>
        public void ReadSensorConfig()
        {
            // Setting the new text and index raises TextChanged and SelectedIndexChanged. This
            // flag makes those handlers ignore the changes so that loading values does not write
            // them back to the sensor.
            readingconfig = true;

            if (ClassGlobal.ConfigSensor > -1)
            {
                // Versions shorter than 16 characters are shown whole; longer ones are cut to
                // their first 15 characters. A 16-character version therefore shows 15, and a
                // 20-character one shows 15 as well.
                if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].FirmwareVersion.Length < 16)
                {
                    Invoke(ClassGlobal.ChangeTextBox, new object[] { lblFirmwareVersion, ClassGlobal.SensorList[ClassGlobal.ConfigSensor].FirmwareVersion });
                }
                else
                {
                    Invoke(ClassGlobal.ChangeTextBox, new object[] { lblFirmwareVersion, ClassGlobal.SensorList[ClassGlobal.ConfigSensor].FirmwareVersion.Substring(0,15) });
                }       
            }

            if (ClassGlobal.ConfigSensor > -1)
            {
                Invoke(ClassGlobal.ChangeTextBox, new object[] { lblChecksumValue, ClassGlobal.SensorList[ClassGlobal.ConfigSensor].FirmwareChecksum});
            }

            if (ClassGlobal.ConfigSensor > -1)
            {
                Invoke(ClassGlobal.ChangeTextBox, new object[] { lblHardwareIDValue, ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ID });
            }

            if (ClassGlobal.ConfigSensor > -1)
            {
                Invoke(ClassGlobal.ChangeTextBox, new object[] { tbSensorName, ClassGlobal.SensorList[ClassGlobal.ConfigSensor].SensorName.Trim() });
            }

            if (ClassGlobal.ConfigSensor > -1)
            {
                // The sensor's one-based address becomes the zero-based list index, so address 1
                // selects item "1" at index 0.
                Invoke(ClassGlobal.ChangeComboBox, new object[] { sbAddress, ClassGlobal.SensorList[ClassGlobal.ConfigSensor].SensorAddress - 1 });
            }

            // Cleared only after every control is set, so later user edits write again.
            readingconfig = false;
        }



        /// <summary>
        /// Pushes the page's name and node choice to the sensor and to the shared globals. It
        /// blocks the UI thread while waiting on SensorComms, so the controls are disabled and
        /// repainted first to stop further input during the waits.
        /// </summary>
        public void WriteSensorConfig()
        {
	        ResourceManager rm = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());

            int startrequests, timeout;
            Sensor thissensor;
            // The sensor object is captured here, before any slot move, and is the one every later
            // request targets.
            thissensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];            
            
            
            
            lblName.Enabled = false;
            tbSensorName.Enabled = false;
            lblHardwareID.Enabled = false;
            lblHardwareIDValue.Enabled = false;
            lblFirmware.Enabled = false;
            lblFirmwareVersion.Enabled = false;
            lblChecksum.Enabled = false;
            lblChecksumValue.Enabled = false; 
            lblAddress.Enabled = false;
            sbAddress.Enabled = false;
            btnMenu.Enabled = false;
            btnNext.Enabled = false;
            this.Refresh();
            
            
            int oldid, currentguid;
            String calibrationname, calibrationguid;

            // The selection index becomes a one-based node number: index 3 gives node 4. It is
            // compared with the current slot plus one to see whether the address changed.
            int NodeID = sbAddress.SelectedIndex + 1;
            
            if (NodeID != ClassGlobal.ConfigSensor + 1)
            {
                // On Yes, the old and new node numbers go to
                // ClassCalibrations.ChangeCalibrationsNode. On No, sensors whose CustomConfigs
                // value is in the case list below get a new calibration name and GUID instead;
                // other values skip straight to the slot move.
                if ((ClassGlobal.CustomMessageBox.Show(this, rm.GetString("SensorAddressChangedText", ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.Yes))
                {
                    ClassGlobal.CustomMessageBox.Hide();
                    this.Refresh();
                    ClassCalibrations.ChangeCalibrationsNode(ClassGlobal.ConfigSensor + 1, NodeID);
                    
                }
                else
                {
                    ClassGlobal.CustomMessageBox.Hide();
                    this.Refresh();
                    switch (thissensor.CustomConfigs)
                    {

                        case (Sensor.SensorConfig)3:
                        case (Sensor.SensorConfig)5:
                        case (Sensor.SensorConfig)10:
                        case (Sensor.SensorConfig)11:
                        case (Sensor.SensorConfig)12:
                        case (Sensor.SensorConfig)15:
                        case (Sensor.SensorConfig)17:
                        case (Sensor.SensorConfig)21:
                        case (Sensor.SensorConfig)23:
                        case (Sensor.SensorConfig)24:
                        case (Sensor.SensorConfig)25:

                            // The count of complete plus pending requests is taken before the new
                            // request is queued. The wait loop then ends once RequestsComplete
                            // passes that count, meaning one more request has finished, or after
                            // 90 ticks of 100 ms, about 9 seconds. A timeout raises no error.
                            startrequests = (SensorComms.RequestsComplete + SensorComms.RequestsPending);

                            SensorComms.AddRequest(thissensor, HydroLinkProtocol.HydroLink.MessageType.Write, Sensor.Parameter.Cal_Name, "0");
                            timeout = 90;   //waits upto 9sec for response

                            while ((SensorComms.RequestsComplete < (startrequests + 1)) && (timeout > 0))
                            { System.Threading.Thread.Sleep(100); timeout--; }
                            
                            
                            // A null name counts as empty, so it ends up as "~1".
                            calibrationname = (thissensor.CalibrationName != null) ? thissensor.CalibrationName : "";
                            
                            //configure calibration guid            
                            calibrationguid = PocketGUID.PocketGUID.NewGuid().ToString();                                                         
                            
                            // A newly generated GUID string is written to the sensor's Cal_ID
                            // parameter before the name, through WriteSensorParameter with this
                            // form passed in.
                            SensorComms.WriteSensorParameter(thissensor, "Calibration GUID", Sensor.Parameter.Cal_ID, calibrationguid, this);
                            
                            //configure calibration name
                            oldid = calibrationname.LastIndexOf('~');
                            // A name ending in "~n" keeps its stem and bumps the number: "River~3"
                            // gives "River~4". When the text after the last '~' is not a number,
                            // the counter restarts, so "A~x" gives "A~1".
                            if (oldid > -1)
                            {
                                try 
                                { 
                                   currentguid = Convert.ToInt32(calibrationname.Substring(oldid + 1)); 
                                }
                                catch
                                { 
                                   currentguid = 0;
                                }
                                
                                //trim name down to 16 characters
                                if (oldid > 16)
                                {
                                    // The stem keeps at most 16 characters. A '~' at index 20 with
                                    // counter 7 leaves the first 16 characters plus "~8".
                                    oldid = 16;                                    
                                }
                                
                                
                                calibrationname = calibrationname.Substring(0, oldid) + "~" + (currentguid + 1);                                
                            }
                            else if (calibrationname.Length > 16)
                            {
                                // A name with no '~' gets the suffix "~1", after being cut to its
                                // first 16 characters when it is longer than that. "Intake" gives
                                // "Intake~1".
                                calibrationname = calibrationname.Substring(0, 16) + "~" + "1";
                            }
                            else
                            {
                                calibrationname = calibrationname + "~" + "1";
                            }

                            //set name
                            SensorComms.WriteSensorParameter(thissensor, "Calibration Name", Sensor.Parameter.Cal_Name, calibrationname, this);

                            break;

                        default:
                            break;
                    }
                }


                // The sensor moves to its new slot and the old slot is emptied. Any of the four
                // ActiveSensors entries that pointed at the old slot are retargeted. This must
                // come before ConfigSensor is reassigned, because it reads the old index.
                ClassGlobal.SensorList[NodeID - 1] = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                ClassGlobal.SensorList[ClassGlobal.ConfigSensor] = null;
                for (int i = 0; i < 4; i++)
                {
                    if (HydroView_IV.Classes.ClassGlobal.ActiveSensors[i] == ClassGlobal.ConfigSensor)
                    {
                        HydroView_IV.Classes.ClassGlobal.ActiveSensors[i] = NodeID - 1;
                    }
                }

                ClassGlobal.ConfigSensor = NodeID - 1;
            }

            // The name goes onto whatever sensor now sits in ConfigSensor, which after a move is
            // the relocated one. When that slot is empty, the name is not stored.
            if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor] != null)
            {
                ClassGlobal.SensorList[ClassGlobal.ConfigSensor].SensorName = tbSensorName.Text;
            }

            // Each of the four overview tiles whose ActiveSensors entry is this slot is rebuilt.
            // Entries 0 to 3 map to top-left, bottom-left, top-right and bottom-right, in that
            // order.
            for (int i = 0; i < 4; i++)
            {
                if (HydroView_IV.Classes.ClassGlobal.ActiveSensors[i] == ClassGlobal.ConfigSensor)
                {
                    switch (i)
                    {
                        case 0:
                            {
                                HydroView_IV.Classes.ClassGlobal.Overview.SetupTopLeft();
                                break;
                            }

                        case 1:
                            {
                                HydroView_IV.Classes.ClassGlobal.Overview.SetupBottomLeft();
                                break;
                            }

                        case 2:
                            {
                                HydroView_IV.Classes.ClassGlobal.Overview.SetupTopRight();
                                break;
                            }

                        case 3:
                            {
                                HydroView_IV.Classes.ClassGlobal.Overview.SetupBottomRight();
                                break;
                            }
                    }

                }
            }

            // The node name sent is the selected address text, a space, then the sensor name, for
            // example "4 Pump". The loop below polls every 100 ms for up to 70 ticks, about 7
            // seconds.
            startrequests = (SensorComms.RequestsComplete + SensorComms.RequestsPending);
            SensorComms.AddRequest(thissensor, HydroLinkProtocol.HydroLink.MessageType.Unannounced, Sensor.Parameter.Node_Name, sbAddress.Text + " " + tbSensorName.Text);
            timeout = 70;
            while (SensorComms.RequestsComplete < (startrequests + 1) && (timeout > 0))
            { System.Threading.Thread.Sleep(100); timeout--; }

            
            // Menu and Next are always re-enabled. The other controls go back to the Engineer-only
            // rule from SetupControls, and the final Refresh repaints the page after the blocking
            // waits.
            btnMenu.Enabled = true;
            btnNext.Enabled = true;
            lblName.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            tbSensorName.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            lblHardwareID.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            lblHardwareIDValue.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            lblFirmware.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            lblFirmwareVersion.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            lblChecksum.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            lblChecksumValue.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer); 
            lblAddress.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            sbAddress.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            this.Refresh();
        }
	    #endregion

#region Variables

        /// <summary>
        /// True only while ReadSensorConfig is filling the controls; the change handlers skip
        /// WriteSensorConfig while it is set.
        /// </summary>
        private bool readingconfig = false;
        private IContainer components = null;

        private CustomControls.FancyButton btnNext;
        private CustomControls.FancyButton btnMenu;


        private System.Windows.Forms.Label lblFirmware;
        private System.Windows.Forms.Label lblChecksum;
        private System.Windows.Forms.Label lblHardwareID;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox tbSensorName;
        private System.Windows.Forms.Label lblFirmwareVersion;
        private System.Windows.Forms.Label lblChecksumValue;
        private System.Windows.Forms.Label lblHardwareIDValue;
        private CustomControls.SelectionBox sbAddress;

        private ucTitleBar tbTitle;

#endregion
    }
}
