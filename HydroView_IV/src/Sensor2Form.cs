/*
 * Shows and edits how a sensor's two digital inputs are used, and on some configurations its arm
 * type and arm ID, as the third of three setup pages. SetupControls styles the controls and puts
 * localised text on them. ReadSensorConfig fills the choice lists, queues read requests through
 * SensorComms and polls until they complete, then pushes the values into the controls through
 * Invoke. When the user changes a selection, its handler stores the parameter and value in the
 * shared SensorWriteData and starts a thread that runs WriteSensorConfig. The readingconfig flag
 * stops the handlers from writing back while code is setting selections.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using SensorClass;
using HydroLinkProtocol;
using HydroView_IV.Classes;
using System.Resources;

namespace HydroView_IV
{
    public class Sensor2Form : Form
    {
        /// <summary>
        /// True while SetupControls or ReadSensorConfig is setting selections, so that the
        /// SelectedIndexChanged handlers do not send those programmatic changes back to the sensor
        /// as writes.
        /// </summary>
        private bool readingconfig = false;
        /// <summary>
        /// Holds one pending write: a handler fills it, then starts a thread that passes a copy of
        /// it to WriteSensorConfig. There is a single instance, so each change overwrites the
        /// previous one.
        /// </summary>
        private ClassGlobal._SensorWriteData SensorWriteData;

        private System.ComponentModel.IContainer components = null;
        private CustomControls.FancyButton btnNext;
        private CustomControls.FancyButton btnMenu;
        private System.Windows.Forms.Label lblDig2Use;
        private System.Windows.Forms.Label lblDig1Use;
        private CustomControls.SelectionBox sbDig1Use;
        private CustomControls.SelectionBox sbDig2Use;
        private CustomControls.FancyButton btnTestIO;
        private ucTitleBar tbTitle;
        public CustomControls.SelectionBox sbOrbArmType;
        public System.Windows.Forms.Label lblOrbArmType;
        public System.Windows.Forms.Label lblOrbArmID;
        public CustomControls.FancyButton btnOrbArmIDValue;

        public Sensor2Form()
        {
            InitializeComponent();
            // Under Mono a form gets its window only when first shown; the read threads Invoke on it before.
            CreateHandle();
        }

        /// <summary>
        /// Disposes the container only on an explicit dispose, then lets the base form release its
        /// own handle and child controls.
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
        /// Builds the fixed layout for a 480×272 borderless screen and wires the handlers. Fonts,
        /// colours and text set here are placeholders that SetupControls replaces. btnOrbArmIDValue
        /// gets no Click handler, so it only displays the arm ID.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnNext = new CustomControls.FancyButton();
            this.btnMenu = new CustomControls.FancyButton();
            this.lblDig2Use = new System.Windows.Forms.Label();
            this.lblDig1Use = new System.Windows.Forms.Label();
            this.sbDig1Use = new CustomControls.SelectionBox();
            this.sbDig2Use = new CustomControls.SelectionBox();
            this.btnTestIO = new CustomControls.FancyButton();
            this.sbOrbArmType = new CustomControls.SelectionBox();
            this.lblOrbArmType = new System.Windows.Forms.Label();
            this.lblOrbArmID = new System.Windows.Forms.Label();
            this.tbTitle = new ucTitleBar();
            this.btnOrbArmIDValue = new CustomControls.FancyButton();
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
            // lblDig2Use
            // 
            this.lblDig2Use.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblDig2Use.Location = new System.Drawing.Point(8, 96);
            this.lblDig2Use.Name = "lblDig2Use";
            this.lblDig2Use.Size = new System.Drawing.Size(144, 29);
            this.lblDig2Use.Text = "lblDig2Use";
            // 
            // lblDig1Use
            // 
            this.lblDig1Use.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblDig1Use.Location = new System.Drawing.Point(8, 60);
            this.lblDig1Use.Name = "lblDig1Use";
            this.lblDig1Use.Size = new System.Drawing.Size(144, 29);
            this.lblDig1Use.Text = "lblDig1Use";
            // 
            // sbDig1Use
            // 
            this.sbDig1Use.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.sbDig1Use.Location = new System.Drawing.Point(168, 59);
            this.sbDig1Use.Name = "sbDig1Use";
            this.sbDig1Use.Size = new System.Drawing.Size(150, 30);
            this.sbDig1Use.TabIndex = 37;
            this.sbDig1Use.SelectedIndexChanged += new System.EventHandler(this.sbDig1Use_SelectedIndexChanged);
            // 
            // sbDig2Use
            // 
            this.sbDig2Use.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.sbDig2Use.Location = new System.Drawing.Point(168, 95);
            this.sbDig2Use.Name = "sbDig2Use";
            this.sbDig2Use.Size = new System.Drawing.Size(150, 30);
            this.sbDig2Use.TabIndex = 38;
            this.sbDig2Use.SelectedIndexChanged += new System.EventHandler(this.sbDig2Use_SelectedIndexChanged);
            // 
            // btnTestIO
            // 
            this.btnTestIO.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnTestIO.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnTestIO.BorderColor = System.Drawing.Color.Black;
            this.btnTestIO.CornerSize = new System.Drawing.Size(30, 30);
            this.btnTestIO.HoldDownRepeatAction = false;
            this.btnTestIO.Location = new System.Drawing.Point(327, 6);
            this.btnTestIO.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnTestIO.Name = "btnTestIO";
            this.btnTestIO.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnTestIO.RepeatActionSpeed = 0;
            this.btnTestIO.Size = new System.Drawing.Size(146, 83);
            this.btnTestIO.TabIndex = 41;
            this.btnTestIO.Click += new System.EventHandler(this.btnTestIO_Click);
            // 
            // sbOrbArmType
            // 
            this.sbOrbArmType.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.sbOrbArmType.Location = new System.Drawing.Point(168, 184);
            this.sbOrbArmType.Name = "sbOrbArmType";
            this.sbOrbArmType.Size = new System.Drawing.Size(150, 30);
            this.sbOrbArmType.TabIndex = 48;
            this.sbOrbArmType.SelectedIndexChanged += new System.EventHandler(this.sbOrbArmType_SelectedIndexChanged);
            // 
            // lblOrbArmType
            // 
            this.lblOrbArmType.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblOrbArmType.Location = new System.Drawing.Point(8, 184);
            this.lblOrbArmType.Name = "lblOrbArmType";
            this.lblOrbArmType.Size = new System.Drawing.Size(144, 29);
            this.lblOrbArmType.Text = "lblOrbArmType";
            // 
            // lblOrbArmID
            // 
            this.lblOrbArmID.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblOrbArmID.Location = new System.Drawing.Point(8, 220);
            this.lblOrbArmID.Name = "lblOrbArmID";
            this.lblOrbArmID.Size = new System.Drawing.Size(144, 29);
            this.lblOrbArmID.Text = "lblOrbArmID";
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 44;
            // 
            // btnOrbArmIDValue
            // 
            this.btnOrbArmIDValue.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnOrbArmIDValue.Location = new System.Drawing.Point(168, 220);
            this.btnOrbArmIDValue.Name = "btnOrbArmIDValue";
            this.btnOrbArmIDValue.Size = new System.Drawing.Size(150, 30);
            this.btnOrbArmIDValue.TabIndex = 54;
            // 
            // Sensor2Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.btnOrbArmIDValue);
            this.Controls.Add(this.lblOrbArmID);
            this.Controls.Add(this.sbOrbArmType);
            this.Controls.Add(this.lblOrbArmType);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.btnTestIO);
            this.Controls.Add(this.sbDig2Use);
            this.Controls.Add(this.sbDig1Use);
            this.Controls.Add(this.lblDig2Use);
            this.Controls.Add(this.lblDig1Use);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Sensor2Form";
            this.Text = "Sensor2Form";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Applies the global theme and the current culture's strings, and makes the engineer-only
        /// controls depend on ClassGlobal.CurrentUser. Call it before ReadSensorConfig: it only
        /// styles the controls, and the values come later.
        /// </summary>
        public void SetupControls()
        {
            // Two string tables: the first supplies the title, buttons and input labels; the
            // second supplies only the arm type and arm ID labels.
            ResourceManager rmgrIO = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig2.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rmgrMain = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", Assembly.GetExecutingAssembly());


            // Set before any selection is changed below, so that restoring the arm type index does
            // not trigger a write to the sensor.
            readingconfig = true;

            this.BackColor = ClassGlobal.FormColour;
            // On the device the pointer is hidden because the panel is used by touch.
            if (ClassGlobal.RunningCE) Cursor.Hide();

            //' ***************  Set Control Text and Properties ***************
            tbTitle.BackColor = this.BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            tbTitle.Text = rmgrIO.GetString("GBDigitalInputsText", ClassGlobal.Culture);
            // This page is marked as the last of three, and btnNext leads back to
            // ClassGlobal.Sensor1.
            tbTitle.PageCount = 3;
            tbTitle.PageNumber = 3;

            //Main Menu Button
            btnMenu.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMenu.Text = rmgrIO.GetString("BtnMenuText", ClassGlobal.Culture);
            btnMenu.MainColour = ClassGlobal.ButtonColour;
            btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = this.BackColor;
            btnMenu.BaseColor = this.BackColor;
            btnMenu.ForeColor = ClassGlobal.ButtonFontColour;

            btnNext.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnNext.Text = rmgrIO.GetString("BtnNextText", ClassGlobal.Culture);
            btnNext.MainColour = ClassGlobal.ButtonColour;
            btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = this.BackColor;
            btnNext.BaseColor = this.BackColor;
            btnNext.ForeColor = ClassGlobal.ButtonFontColour;

            btnTestIO.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnTestIO.Text = rmgrIO.GetString("BtnTestIOText", ClassGlobal.Culture);
            btnTestIO.MainColour = ClassGlobal.FunctionButtonColour;
            btnTestIO.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnTestIO.BackColor = this.BackColor;
            btnTestIO.BaseColor = this.BackColor;
            btnTestIO.ForeColor = ClassGlobal.ButtonFontColour;
            // Only the Engineer access level may start the input test. Every other user sees the
            // button greyed out.
            btnTestIO.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            //Input 1 Use
            sbDig1Use.MainColour = ClassGlobal.ButtonColour;
            sbDig1Use.PressedColour = ClassGlobal.ButtonPressedColour;
            sbDig1Use.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);            
            sbDig1Use.BackColor = this.BackColor;
            sbDig1Use.BaseColor = this.BackColor;
            lblDig1Use.Text = rmgrIO.GetString("LblInput1UseText", ClassGlobal.Culture);
            lblDig1Use.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblDig1Use.ForeColor = ClassGlobal.ControlFontColour;
            lblDig1Use.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            //Input 2 Use
            sbDig2Use.MainColour = ClassGlobal.ButtonColour;
            sbDig2Use.PressedColour = ClassGlobal.ButtonPressedColour;
            sbDig2Use.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            sbDig2Use.BackColor = this.BackColor;
            sbDig2Use.BaseColor = this.BackColor;
            lblDig2Use.Text = rmgrIO.GetString("LblInput2UseText", ClassGlobal.Culture);
            lblDig2Use.ForeColor = ClassGlobal.ControlFontColour;
            lblDig2Use.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            // The label is enabled only if the box already has a selection, so it stays greyed out
            // on first display, before ReadSensorConfig has filled the list.
            lblDig2Use.Enabled = (sbDig2Use.SelectedIndex > -1) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);


            // Items.Clear below drops the current selection, so the index is kept here and put
            // back after the five items are re-added. A value of -1 leaves the box empty.
            int storage = sbOrbArmType.SelectedIndex;
            //Orb Arm Type
            sbOrbArmType.MainColour = ClassGlobal.ButtonColour;
            sbOrbArmType.PressedColour = ClassGlobal.ButtonPressedColour;
            sbOrbArmType.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            sbOrbArmType.BackColor = this.BackColor;
            sbOrbArmType.BaseColor = this.BackColor;
            sbOrbArmType.Items.Clear();
            sbOrbArmType.Items.Add("ORBA1");
            sbOrbArmType.Items.Add("ORBA2 (560mm)");
            sbOrbArmType.Items.Add("ORBA2 (700mm)");
            sbOrbArmType.Items.Add("ORBA2 (1200mm)");
            sbOrbArmType.Items.Add("ORBA2 (1420mm)");
            sbOrbArmType.SelectedIndex = storage;
            // The box can be edited only when it shows a value and the user is an engineer, so an
            // unread arm type cannot be changed from an empty selection.
            sbOrbArmType.Enabled = (sbOrbArmType.SelectedIndex > -1) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            lblOrbArmType.Text = rmgrMain.GetString("LblArmTypeText", ClassGlobal.Culture);
            lblOrbArmType.ForeColor = ClassGlobal.ControlFontColour;
            lblOrbArmType.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblOrbArmType.Enabled = (sbOrbArmType.SelectedIndex > -1) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            lblOrbArmID.Text = rmgrMain.GetString("LblArmIDText", ClassGlobal.Culture);
            lblOrbArmID.ForeColor = ClassGlobal.ControlFontColour;
            lblOrbArmID.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            // The ID value starts blank. Square corners and matching colours make the button look
            // like a plain field. ReadSensorConfig sets its text.
            btnOrbArmIDValue.Text = "";
            btnOrbArmIDValue.Enabled = true;
            btnOrbArmIDValue.BackColor = Color.White;
            btnOrbArmIDValue.CornerSize = new System.Drawing.Size(0, 0);
            btnOrbArmIDValue.MainColour = ClassGlobal.FormColour;
            btnOrbArmIDValue.PressedColour = ClassGlobal.FormColour;
            btnOrbArmIDValue.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);

            readingconfig = false;
        }

        /// <summary>
        /// Runs the full read cycle. It locks the page, rebuilds the lists for the sensor's
        /// configuration, requests the parameters twice with bounded waits, then maps the cached
        /// values to selections and unlocks. All control changes go through Invoke, so they run on
        /// the form's thread. That lets this method run on a worker thread while it sleeps between
        /// polls.
        /// </summary>
        public void ReadSensorConfig()
        {
            ResourceManager rmgr = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig2.LanguageStrings", Assembly.GetExecutingAssembly());

            // Caps each wait at six polls of ClassGlobal.SensorProtocolResponseDelay. The counter
            // is reset before the second round of requests.
            int loopCount = 6;
                
            // Navigation, the test button and the editable boxes are disabled before the lists are
            // cleared and refilled, so nothing can be pressed or chosen while the values are
            // unknown.
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMenu, false });
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnNext, false });
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnTestIO, false });

            //Disable all controls until reading is complete
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbDig1Use, false });
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbDig2Use, false });
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbOrbArmType, false });

            // Input 1 always offers options A, B and C at indexes 0 to 2. Option G is added at
            // index 3 only for the configurations listed below.
            this.Invoke(ClassGlobal.ClearListBox, new object[] {sbDig1Use});
            this.Invoke(ClassGlobal.AddListBox, new object[] { sbDig1Use, rmgr.GetString("CBInputUseAText", ClassGlobal.Culture) });
            this.Invoke(ClassGlobal.AddListBox, new object[] { sbDig1Use, rmgr.GetString("CBInputUseBText", ClassGlobal.Culture) });
            this.Invoke(ClassGlobal.AddListBox, new object[] { sbDig1Use, rmgr.GetString("CBInputUseCText", ClassGlobal.Culture) });

            if (ClassGlobal.ConfigSensor > -1)
            {
                // If the configuration is not listed, no case matches and the list keeps its three
                // base options.
                switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                {
                    case SensorClass.Sensor.SensorConfig.Orb_Arm_Standard:
                    case SensorClass.Sensor.SensorConfig.Orb_Arm_Shuttle:
                    case SensorClass.Sensor.SensorConfig.Orb_Dock_Pumped:
                    case SensorClass.Sensor.SensorConfig.Orb_Dock_Grav:
                    case SensorClass.Sensor.SensorConfig.Orb_Dock_Rugged:
                    case SensorClass.Sensor.SensorConfig.Replicate_Orb_Arm:
                    case SensorClass.Sensor.SensorConfig.Replicate_Orb_Dock:
                    case SensorClass.Sensor.SensorConfig.Orb_Dock_IP68_Duckbill:
                    case SensorClass.Sensor.SensorConfig.Orb_Processor:
                    case SensorClass.Sensor.SensorConfig.Orb_Data_Retrieval:
                    case SensorClass.Sensor.SensorConfig.Orb_Dock_IntelliDuck:
                        this.Invoke(ClassGlobal.AddListBox, new object[] { sbDig1Use, rmgr.GetString("CBInputUseGText", ClassGlobal.Culture) });
                        break;
                }
            }

            this.Invoke(ClassGlobal.ClearListBox, new object[] { sbDig2Use });
            this.Invoke(ClassGlobal.AddListBox, new object[] { sbDig2Use, rmgr.GetString("CBInputUseAText", ClassGlobal.Culture) });
            this.Invoke(ClassGlobal.AddListBox, new object[] { sbDig2Use, rmgr.GetString("CBInputUseCText", ClassGlobal.Culture) });
            this.Invoke(ClassGlobal.AddListBox, new object[] { sbDig2Use, rmgr.GetString("CBInputUseDText", ClassGlobal.Culture) });
            this.Invoke(ClassGlobal.AddListBox, new object[] { sbDig2Use, rmgr.GetString("CBInputUseEText", ClassGlobal.Culture) });
            this.Invoke(ClassGlobal.AddListBox, new object[] { sbDig2Use, rmgr.GetString("CBInputUseFText", ClassGlobal.Culture) });
     
            //Additional Options for Orb Arm
            if (ClassGlobal.ConfigSensor > -1)
            {
                switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                {
                    case SensorClass.Sensor.SensorConfig.Orb_Arm_Standard:
                    case SensorClass.Sensor.SensorConfig.Orb_Arm_Shuttle:
                    case SensorClass.Sensor.SensorConfig.Orb_Dock_Pumped:
                    case SensorClass.Sensor.SensorConfig.Orb_Dock_Grav:
                    case SensorClass.Sensor.SensorConfig.Orb_Dock_Rugged:
                    case SensorClass.Sensor.SensorConfig.Replicate_Orb_Arm:
                    case SensorClass.Sensor.SensorConfig.Replicate_Orb_Dock:
                    case SensorClass.Sensor.SensorConfig.Orb_Dock_IP68_Duckbill:
                    case SensorClass.Sensor.SensorConfig.Orb_Processor:
                    case SensorClass.Sensor.SensorConfig.Orb_Data_Retrieval:
                    case SensorClass.Sensor.SensorConfig.Orb_Dock_IntelliDuck:
                        this.Invoke(ClassGlobal.AddListBox, new object[] { sbDig2Use, rmgr.GetString("CBInputUseHText", ClassGlobal.Culture) });
                        this.Invoke(ClassGlobal.AddListBox, new object[] { sbDig2Use, rmgr.GetString("CBInputUseIText", ClassGlobal.Culture) });
                        this.Invoke(ClassGlobal.AddListBox, new object[] { sbDig2Use, rmgr.GetString("CBInputUseJText", ClassGlobal.Culture) });
                        
                        break;
                }
            }
       
            try
            {
                // A ConfigSensor of -1, or any failure later in this block, jumps to the empty
                // catch. That skips the remaining updates, but the buttons are still re-enabled
                // after it.
                Sensor sens = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                readingconfig = true;

                // The baseline counts the requests already pending as well as those complete, so
                // the wait also covers earlier queued requests. For example, with 10 complete and
                // 1 pending, after 2 new requests the loop waits until RequestsComplete reaches
                // 13.
                int startSensorPackets = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                int requestcount = 0;
                //Input 1 Use
                SensorComms.AddRequest(sens, HydroLink.MessageType.Request, Sensor.Parameter.OrbArmInput1Use, string.Empty);
                //Input 2 Use
                SensorComms.AddRequest(sens, HydroLink.MessageType.Request, Sensor.Parameter.OrbArmInput2Use, string.Empty);
                // Both input uses are requested for every sensor. Arm type is requested only for
                // Orb_Arm_Standard, Orb_Arm_Shuttle and Orb_Processor, and the arm ID code only
                // for Orb_Processor.
                requestcount += 2;
                //Check for orb only options
                if ((sens.CustomConfigs == SensorClass.Sensor.SensorConfig.Orb_Arm_Standard) || (sens.CustomConfigs == SensorClass.Sensor.SensorConfig.Orb_Arm_Shuttle) || (sens.CustomConfigs == SensorClass.Sensor.SensorConfig.Orb_Processor))
                {
                    //OrbArmType
                    SensorComms.AddRequest(sens, HydroLink.MessageType.Request, Sensor.Parameter.OrbArmType, string.Empty);
                    requestcount++;
                    if (sens.CustomConfigs == SensorClass.Sensor.SensorConfig.Orb_Processor)
                    {
                        //OrbArmIDCode
                        SensorComms.AddRequest(sens, HydroLink.MessageType.Request, Sensor.Parameter.OrbArmTLSCode, string.Empty);
                        requestcount++;
                    }
                }
                // Stops as soon as all counted requests are complete, or after six sleeps. No
                // error is raised on a timeout; any value still unread keeps its negative or short
                // cached value.
                while ((SensorComms.RequestsComplete < (startSensorPackets + requestcount)) && (loopCount > 0))
                {
                    Thread.Sleep(ClassGlobal.SensorProtocolResponseDelay);
                    loopCount--;
                }
                //second chance for dunked sensors
                loopCount = 6;
                // Second pass: only values still missing after the first wait are requested again,
                // so a sensor that answered in full adds a requestcount of 0 and the loop exits at
                // once.
                startSensorPackets = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                requestcount = 0;
                // A negative cached value means the parameter has not been received. This check
                // triggers the retry and, below, also decides whether a selection is shown.
                if (sens.ConfigInputUse < 0)
                {
                    SensorComms.AddRequest(sens, HydroLink.MessageType.Request, Sensor.Parameter.OrbArmInput1Use, string.Empty);
                    requestcount++;
                }
                if (sens.ConfigIO2Use < 0)
                {
                    SensorComms.AddRequest(sens, HydroLink.MessageType.Request, Sensor.Parameter.OrbArmInput2Use, string.Empty);
                    requestcount++;
                }
                //Check for orb only options
                if ((sens.ConfigOrbArmType < 0))
                {
                    if ((sens.CustomConfigs == SensorClass.Sensor.SensorConfig.Orb_Arm_Standard) || (sens.CustomConfigs == SensorClass.Sensor.SensorConfig.Orb_Arm_Shuttle) || (sens.CustomConfigs == SensorClass.Sensor.SensorConfig.Orb_Processor))
                    {
                        //OrbArmType
                        SensorComms.AddRequest(sens, HydroLink.MessageType.Request, Sensor.Parameter.OrbArmType, string.Empty);
                        requestcount++;      
                    }
                }
                // An arm ID shorter than 8 characters is treated as not yet read, and it is
                // requested again only for Orb_Processor.
                if ((sens.ConfigOrbArmID.Length < 8) && (sens.CustomConfigs == SensorClass.Sensor.SensorConfig.Orb_Processor))
                {
                    //OrbArmIDCode
                    SensorComms.AddRequest(sens, HydroLink.MessageType.Request, Sensor.Parameter.OrbArmTLSCode, string.Empty);
                    requestcount++;
                }
                while ((SensorComms.RequestsComplete < (startSensorPackets + requestcount)) && (loopCount > 0))
                {
                    Thread.Sleep(ClassGlobal.SensorProtocolResponseDelay);
                    loopCount--;
                }

                // Input 1's value is used directly as the list index. A negative value, or one
                // beyond the list (for example 3 when G was not added), clears the selection.
                int boxsel = sens.ConfigInputUse;
                if ((boxsel > -1) && (boxsel < sbDig1Use.Items.Count))
                    this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbDig1Use, boxsel});
                else
                    this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbDig1Use, -1 });
                this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbDig1Use, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });  
                this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblDig1Use, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });  
  
                // The sensor code and the list index differ by one above 5. Codes 0 to 4 map to
                // the same index, code 5 clears the box, and codes 6 to 8 map to indexes 5 to 7,
                // so code 7 selects index 6. Codes of 9 or more match no branch and leave the box
                // as it is.
                boxsel = sens.ConfigIO2Use;
                if (boxsel > -1)
                {
                    //Deal with potential missing No Use option in config2
                    if (boxsel == 5)
                        this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbDig2Use, -1 });
                    else if (boxsel < 5)
                        this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbDig2Use, boxsel });
                    else if (boxsel < 9)
                        this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbDig2Use, boxsel-1 });    
                }
                else
                {
                    this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbDig2Use, -1 });
                }
                // Enabling depends on the raw sensor code, not the index, so code 5 leaves an
                // empty but editable box, while an unread value locks it.
                this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbDig2Use, ((boxsel>-1)&&(ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer)) });
                this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblDig2Use, ((boxsel > -1) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer)) });

                // Arm type codes are mapped to list positions: 0x10 to index 0, and 0x20 to 0x23
                // to indexes 1 to 4. Any other code clears the selection.
                // sbOrbArmType_SelectedIndexChanged sends the same codes back in decimal.
                if ((sens.CustomConfigs == SensorClass.Sensor.SensorConfig.Orb_Arm_Standard) || (sens.CustomConfigs == SensorClass.Sensor.SensorConfig.Orb_Arm_Shuttle) || (sens.CustomConfigs == SensorClass.Sensor.SensorConfig.Orb_Processor))
                {
                    boxsel = sens.ConfigOrbArmType;
                    switch (boxsel)
                    {
                        case 0x10:
                            this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbOrbArmType, 0 });
                            break;
                        case 0x20:
                            this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbOrbArmType, 1 });
                            break;
                        case 0x21:
                            this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbOrbArmType, 2 });
                            break;
                        case 0x22:
                            this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbOrbArmType, 3 });
                            break;
                        case 0x23:
                            this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbOrbArmType, 4 });
                            break;
                        default:
                            this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbOrbArmType, -1});
                            break;

                    }
                    // The arm type row is shown only for the three configurations that requested
                    // it, and it is hidden for all others.
                    this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { sbOrbArmType, true });
                    this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblOrbArmType, true });
                }
                else
                {
                    this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { sbOrbArmType, false });
                    this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblOrbArmType, false });
                }
                // As in SetupControls, arm type can be edited only when a known type is shown and
                // the user is an engineer.
                this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbOrbArmType, ((sbOrbArmType.SelectedIndex > -1) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer)) });
                this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblOrbArmType, ((sbOrbArmType.SelectedIndex > -1) && (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer)) });
                // An arm ID longer than 5 characters is shown. Arm type is then locked even for
                // engineers, overriding the enable just above. Otherwise the ID row is hidden.
                if (sens.ConfigOrbArmID.Length > 5)
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnOrbArmIDValue, sens.ConfigOrbArmID });
                    this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblOrbArmID, true });
                    this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblOrbArmID, true });
                    this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { btnOrbArmIDValue, true });
                    this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbOrbArmType, false });
                }
                else
                {
                    this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { btnOrbArmIDValue, false });
                    this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblOrbArmID, false });
                }
            }
            catch{}
            // Reached whether or not the try block failed, so the page never stays locked after a
            // read. The test button again follows the access level.
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMenu, true });
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnNext, true });
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnTestIO, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
            // Cleared last, so that only selections the user makes from now on cause writes.
            readingconfig = false;
        }

        /// <summary>
        /// Runs on the thread started by a selection handler. It passes the copy of SensorWriteData
        /// taken when the thread was started to SensorComms.WriteSensorParameter, with the box that
        /// was changed as senderControl.
        /// </summary>
        private void WriteSensorConfig(ClassGlobal._SensorWriteData data)
        {
            // The write is skipped unless ConfigSensor is in the range 0 to 15.
            if ((ClassGlobal.ConfigSensor > -1) && (ClassGlobal.ConfigSensor < 16))
            {
                Sensor sens = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                SensorComms.WriteSensorParameter(sens, data.ParamName, data.ParamType, data.ParamValue, data.senderControl);
            }
        }

        /// <summary>
        /// Hides this page and shows the sensor menu form. The page is only hidden, so its state
        /// remains for the next Show.
        /// </summary>
        private void btnMenu_Click(object sender, EventArgs e)
        {
            this.Hide();
            ClassGlobal.SensorMenu.Show();
        }

        /// <summary>
        /// Moves on to ClassGlobal.Sensor1, which wraps to the first setup page since this one is
        /// page 3 of 3.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            this.Hide();
            ClassGlobal.Sensor1.Show();
        }

        private void losefocus(object sender, EventArgs e)
        {
            this.btnMenu.Focus();
        }

        /// <summary>
        /// Disables every control on this page, then starts the test on ClassGlobal.Sensor2a before
        /// showing it. Nothing here re-enables the controls.
        /// </summary>
        private void btnTestIO_Click(object sender, EventArgs e)
        {
            foreach (Control ctrl in this.Controls)
            {
                ctrl.Enabled = false;
            }
            ClassGlobal.Sensor2a.StartTest();
            ClassGlobal.Sensor2a.Show();
        }

        /// <summary>
        /// The list index itself is the value written, as text: choosing index 2 sends "2". This
        /// matches the read side, which uses the value directly as the index.
        /// </summary>
        private void sbDig1Use_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!readingconfig)
            {
                // The localised label text goes out as ParamName with the parameter ID and value.
                SensorWriteData.ParamName = lblDig1Use.Text;
                SensorWriteData.ParamType = Sensor.Parameter.OrbArmInput1Use;
                SensorWriteData.ParamValue = sbDig1Use.SelectedIndex.ToString();
                SensorWriteData.senderControl = sbDig1Use;
                // The write runs on a new thread, so the slow protocol call does not block the
                // touch UI.
                ClassGlobal._SensorWriteData data = SensorWriteData;
                ThreadStart ts = delegate { WriteSensorConfig(data); };
                Thread myThread = new Thread(ts);
                myThread.Start();  
            }
        }

        /// <summary>
        /// Applies the reverse of the read mapping. Indexes 0 to 4 are sent unchanged, and indexes
        /// 5 to 7 are sent as 6 to 8, so code 5 is never written from here. For example, index 5
        /// (option H) sends "6".
        /// </summary>
        private void sbDig2Use_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!readingconfig)
            {
                SensorWriteData.ParamName = lblDig2Use.Text;
                SensorWriteData.ParamType = Sensor.Parameter.OrbArmInput2Use;             
                if (sbDig2Use.SelectedIndex < 5)
                {
                    SensorWriteData.ParamValue = sbDig2Use.SelectedIndex.ToString();
                }
                else
                {
                    SensorWriteData.ParamValue = (sbDig2Use.SelectedIndex+1).ToString();
                }                   

                SensorWriteData.senderControl = sbDig2Use;
                ClassGlobal._SensorWriteData data = SensorWriteData;
                ThreadStart ts = delegate { WriteSensorConfig(data); };
                Thread myThread = new Thread(ts);
                myThread.Start();
         
            }
        }

        /// <summary>
        /// Converts the list position back to the sensor's arm type code in decimal: index 0 sends
        /// 16 (0x10), and indexes 1 to 4 send 32 to 35 (0x20 to 0x23). These are the same codes
        /// ReadSensorConfig recognises.
        /// </summary>
        private void sbOrbArmType_SelectedIndexChanged(object sender, EventArgs e) {
            if (!readingconfig) {                
                SensorWriteData.ParamName = lblOrbArmType.Text;
                SensorWriteData.ParamType = Sensor.Parameter.OrbArmType; ;
                switch (sbOrbArmType.SelectedIndex) {
                    case 0:
                        SensorWriteData.ParamValue = "16";
                        break;
                    case 1:
                        SensorWriteData.ParamValue = "32";
                        break;
                    case 2:
                        SensorWriteData.ParamValue = "33";
                        break;
                    case 3:
                        SensorWriteData.ParamValue = "34";
                        break;
                    case 4:
                        SensorWriteData.ParamValue = "35";
                        break;
                }
                // The write runs on a new thread, the same way as for the two input boxes.
                SensorWriteData.senderControl = sbOrbArmType;
                ClassGlobal._SensorWriteData data = SensorWriteData;
                ThreadStart ts = delegate { WriteSensorConfig(data); };
                Thread myThread = new Thread(ts);
                myThread.Start();
            }
        }
    }
}
