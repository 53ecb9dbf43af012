///////////////////////////////////////////////////////////////////////////////////////////
///File to represent the main screen for the device
///Called by any script that needs to see it
///Creates instances of various controls that are coded seperately for convenience
////////////////////////////////////////////////////////////////////////////////////////////


#region Using directives

using System;
using System.Windows.Forms;
using System.Resources;   //Language translation dlls
using System.Reflection;

using HydroView_IV.Classes;   //Added for Globals, etc
using System.Drawing;  //Added for colours, etc

#endregion

namespace HydroView_IV
{
    /// <summary>
    ///   This class implements the forms used by the application and the user.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        
        /// <summary>
        /// Container handed to Dispose; when it is null the Dispose override only runs the base
        /// disposal.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Fires every 250 ms on the UI thread, so its handlers may touch controls directly. Each
        /// tick refreshes the alarm bar, and every eighth tick refreshes the tile readings.
        /// </summary>
        private System.Windows.Forms.Timer tmrUpdateForm;
        
        /// <summary>
        /// Full-width red band 49 pixels high at y 112, across the middle of a 480 by 272 screen,
        /// so it covers the seam between the upper and lower tiles. It stays hidden until ShowAlarm
        /// finds alarm text.
        /// </summary>
        private System.Windows.Forms.Label lblAlarmBar;
        
        /// <summary>
        /// Localized temperature unit label, static so every MainForm shares it. UpdateForm reads
        /// it for temperature tiles, so SetupControls or SetupBottomLeft must fill it before the
        /// first temperature reading is shown. Otherwise the Contains call in UpdateForm throws
        /// inside its try block.
        /// </summary>
        private static string celsius;

        /// <summary>
        /// Tick counter running 0 to 7, so readings refresh once every 8 ticks, about every two
        /// seconds.
        /// </summary>
        private int updatecount = 0;

        /// <summary>
        /// Tile for slot 0 (top left); its Index picks the entries of the ClassGlobal per-slot
        /// arrays that feed it.
        /// </summary>
        private ucMainDisplay MainDisplay1;

        /// <summary>
        /// Tile for slot 1, below MainDisplay1 in the two- and four-tile layouts.
        /// </summary>
        private ucMainDisplay MainDisplay2;

        /// <summary>
        /// Tile for slot 2, shown at the top right only in the four-tile layout.
        /// </summary>
        private ucMainDisplay MainDisplay3;

        /// <summary>
        /// Tile for slot 3, shown at the bottom right only in the four-tile layout.
        /// </summary>
        private ucMainDisplay MainDisplay4;

        /// <summary>
        ///   This method is overriden to dispose any components used by the class.
        /// </summary>
        /// <param name="disposing">
        ///   Indicates whether to release the managed resources or not.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // disposing is false when called from the finalizer, where managed objects must not be
            // touched, so the container is released only on an explicit Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always runs, so the form's own window handle and child controls are released in both
            // paths.
            base.Dispose(disposing);
        }



        ///<summary>
        /// Initialize the various components on the form
        ///</summary>
        private void InitializeComponent()
        {
            this.tmrUpdateForm = new System.Windows.Forms.Timer();
            this.lblAlarmBar = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tmrUpdateForm
            // 
            this.tmrUpdateForm.Interval = 250;
            this.tmrUpdateForm.Tick += new System.EventHandler(this.tmrUpdateForm_Tick);
            // 
            // lblAlarmBar
            // 
            this.lblAlarmBar.BackColor = System.Drawing.Color.Red;
            this.lblAlarmBar.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Regular);
            this.lblAlarmBar.ForeColor = System.Drawing.Color.White;
            this.lblAlarmBar.Location = new System.Drawing.Point(0, 112);
            this.lblAlarmBar.Name = "lblAlarmBar";
            this.lblAlarmBar.Size = new System.Drawing.Size(480, 49);
            this.lblAlarmBar.Text = "Alarm!";
            this.lblAlarmBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblAlarmBar.Visible = false;
            //
            //MainForm
            //
            this.AutoScaleMode = AutoScaleMode.None;//added from conversion
            this.AutoScroll = true;
            this.BackColor = Color.PaleGoldenrod;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.lblAlarmBar);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "Form1";
            this.ResumeLayout(false);
        }


        ///<summary>
        /// Function to setup 4 blocks
        ///</summary>
        public void SetupControls()
        {
            // *****************                   
            // Language setup here
            ResourceManager ResourceManager1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings",
                Assembly.GetExecutingAssembly());
            // Loads the string table holding the temperature unit label. Lookups use
            // ClassGlobal.Culture rather than the thread culture, so the unit follows the panel's
            // language setting.
            ResourceManager ResourceManager4 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings",
                Assembly.GetExecutingAssembly());
            
            // The label is read once here and cached. UpdateForm then tests it for the letter F to
            // choose between showing the value as it is or converting it to Fahrenheit.
            celsius = ResourceManager4.GetString("LblCelciusText", ClassGlobal.Culture);




            // Form colour is read from settings on every call, so calling SetupControls again
            // after a settings change repaints the background.
            BackColor = ClassGlobal.FormColour;
            if (ClassGlobal.RunningCE)
            {
                    // Only the Windows CE build hides the pointer; other runs keep the cursor
                    // visible.
                    Cursor.Hide();
            }


           

         // Usable area is the smaller of the screen and the form in each direction, so tiles never
         // extend past a screen smaller than the 480 by 272 form.
         int widthScreen;
         int heightScreen;

         if ( Screen.PrimaryScreen.Bounds.Width < this.Width)
           { widthScreen = Screen.PrimaryScreen.Bounds.Width;}
          else
           {widthScreen = this.Width;}

           if (Screen.PrimaryScreen.Bounds.Height < this.Height)
           { heightScreen = Screen.PrimaryScreen.Bounds.Height; }
           else
           {heightScreen = this.Height;}

 
                // *******************
                MainDisplay1.BackColor = ClassGlobal.Overview.BackColor;
                // All four tiles get the overview colour even when they will be hidden, so a later
                // switch to more tiles shows them in the same colour.
                MainDisplay2.BackColor = ClassGlobal.Overview.BackColor;
                MainDisplay3.BackColor = ClassGlobal.Overview.BackColor;
                MainDisplay4.BackColor = ClassGlobal.Overview.BackColor;

                // Each tile's labels, Index and sensor name are set before the layout below.
                // Hidden tiles are filled too, because UpdateForm refreshes every tile whatever
                // its visibility.
                this.SetupTopLeft();
                this.SetupBottomLeft();
                this.SetupTopRight();
                this.SetupBottomRight();

                // Each tile keeps a 1-pixel border to the edge and a 2-pixel gap to its neighbour.
                // A property is written only when it differs, so repeated calls leave tiles that
                // already fit untouched.
                switch (ClassGlobal.MainViewCount)
                {
                    // Counts 1 and 3, and any other unexpected value, fall back to one tile
                    // filling the area; for 480 by 272 that is 478 by 270 at (1,1).
                    case 1: // 1 Display  *1 block*
                    case 3:
                    default:
                        MainDisplay1.Visible = true;
                        MainDisplay2.Visible = false;
                        MainDisplay3.Visible = false;
                        MainDisplay4.Visible = false;
                        if (MainDisplay1.Top != 1)
                        {
                            MainDisplay1.Top = 1;
                        }
                        if (MainDisplay1.Left != 1)
                        {
                            MainDisplay1.Left = 1;
                        }
                        if (MainDisplay1.Width != widthScreen-2)
                        {
                            MainDisplay1.Width = widthScreen - 2;
                        }
                        if (MainDisplay1.Height != heightScreen-2)
                        {
                            MainDisplay1.Height = heightScreen - 2;
                        }
                        break;
                    // Two tiles stack vertically at full width. For a height of 272 each is 272/2
                    // - 2 = 134 high; the first starts at top 1 and ends at 135, and the second
                    // starts at top 137.
                    case 2: // 2 Displays *2 blocks*
                        MainDisplay1.Visible = true;
                        MainDisplay2.Visible = true;
                        MainDisplay3.Visible = false;
                        MainDisplay4.Visible = false;
                        if (MainDisplay1.Top != 1)
                        {
                            MainDisplay1.Top = 1;
                        }
                        if (MainDisplay1.Left != 1)
                        {
                            MainDisplay1.Left = 1;
                        }
                        if (MainDisplay1.Width != widthScreen-2)
                        {
                            MainDisplay1.Width = widthScreen - 2;
                        }
                        // Integer division drops the half pixel on an odd height: 271 gives
                        // 133-pixel tiles and a 2-pixel bottom margin instead of 1.
                        if (MainDisplay1.Height != (heightScreen / 2) - 2)
                        {
                            MainDisplay1.Height = (heightScreen / 2) - 2;
                        }

                        if (MainDisplay2.Top != (heightScreen / 2) + 1) // top range = (128 - 270)
                        {
                            MainDisplay2.Top = (heightScreen / 2) + 1;
                        }
                        if (MainDisplay2.Left != 1)
                        {
                            MainDisplay2.Left = 1;
                        }
                        if (MainDisplay2.Width != widthScreen-2)
                        {
                            MainDisplay2.Width = widthScreen - 2;
                        }
                        if (MainDisplay2.Height != (heightScreen / 2) - 2)
                        {
                            MainDisplay2.Height = (heightScreen / 2) - 2;
                        }
                        break;
                    // Four tiles form a 2 by 2 grid. For 480 by 272 each is 238 by 134, with
                    // columns at left 1 and left 241 and rows at top 1 and top 137.
                    case 4: // 4 Displays *4 blocks*
                        MainDisplay1.Visible = true;
                        MainDisplay2.Visible = true;
                        MainDisplay3.Visible = true;
                        MainDisplay4.Visible = true;
                        if (MainDisplay1.Top != 1)
                        {
                            MainDisplay1.Top = 1;
                        }
                        if (MainDisplay1.Left != 1)
                        {
                            MainDisplay1.Left = 1;
                        }
                        if (MainDisplay1.Width != widthScreen/2 - 2)
                        {
                            MainDisplay1.Width = widthScreen/2 - 2;
                        }
                        if (MainDisplay1.Height != (heightScreen / 2) - 2)
                        {
                            MainDisplay1.Height = (heightScreen / 2) - 2;
                        }

                        //y plane
                        if (MainDisplay2.Top != (heightScreen / 2) + 1) // top range = (128 - 270)
                        {
                            MainDisplay2.Top = (heightScreen / 2) + 1;
                        }
                        if (MainDisplay2.Left != 1)
                        {
                            MainDisplay2.Left = 1;
                        }
                        if (MainDisplay2.Width != widthScreen/2 - 2)
                        {
                            MainDisplay2.Width = widthScreen/2 - 2;
                        }
                        if (MainDisplay2.Height != (heightScreen / 2) - 2)
                        {
                            MainDisplay2.Height = (heightScreen / 2) - 2;
                        }

                        //x plane
                        if (MainDisplay3.Top != 1)
                        {
                            MainDisplay3.Top = 1;
                        }
                        // Right column starts 2 pixels past the left tile: that tile covers 1 +
                        // 238, ending at 239, and this one starts at 480/2 + 1 = 241.
                        if (MainDisplay3.Left != (widthScreen / 2) + 1)
                        {
                            MainDisplay3.Left = (widthScreen / 2) + 1;
                        }
                        if (MainDisplay3.Width != (widthScreen / 2) - 2)
                        {
                            MainDisplay3.Width = (widthScreen / 2) - 2;
                        }
                        if (MainDisplay3.Height != (heightScreen / 2) - 2)
                        {
                            MainDisplay3.Height = (heightScreen / 2) - 2;
                        }

                        // x and y
                        if (MainDisplay4.Top != (heightScreen / 2) + 1)
                        {
                            MainDisplay4.Top = (heightScreen / 2) + 1;
                        }
                        if (MainDisplay4.Left != (widthScreen / 2) + 1)
                        {
                            MainDisplay4.Left = (widthScreen / 2) + 1;
                        }
                        if (MainDisplay4.Width != (widthScreen / 2) - 2)
                        {
                            MainDisplay4.Width = (widthScreen / 2) - 2;
                        } 
                        if (MainDisplay4.Height != (heightScreen / 2) - 2)
                        {
                            MainDisplay4.Height = (heightScreen / 2) - 2;
                        }
                        break;
                }
            }

        /// <summary>
        /// Fills slot 0's tile from the ClassGlobal per-slot settings. The other three Setup
        /// methods repeat the same steps for slots 1 to 3, so a change to one has to be copied to
        /// all four.
        /// </summary>
        public void SetupTopLeft()
        {
            // *****************                   
            // Language setup here
            ResourceManager ResourceManager1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings",
                Assembly.GetExecutingAssembly());
            ResourceManager ResourceManager4 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings",
                Assembly.GetExecutingAssembly());
            // *******************
            MainDisplay1.Index = 0;

            //variable
            switch (ClassGlobal.ActiveVariableType[0])
            {
                // Each DisplayVariable value maps to one key in the sensor setup string table. A
                // type with no case here, including one added to the enumeration later, shows
                // "---" as its label.
                case ClassGlobal.DisplayVariable.Unscaled:
                    MainDisplay1.DisplayVariable = ResourceManager1.GetString("CBOPVarEText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.Moisture:
                    MainDisplay1.DisplayVariable = ResourceManager1.GetString("CBOPVarBText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.AvUnscaled: // added /7/7/09
                    MainDisplay1.DisplayVariable = ResourceManager1.GetString("CBOPVarFText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.AvMoisture:
                    MainDisplay1.DisplayVariable = ResourceManager1.GetString("CBOPVarCText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.AutotrackMoisture:
                    MainDisplay1.DisplayVariable = ResourceManager1.GetString("CBOPVarKText", ClassGlobal.Culture); // 7/2/8
                    break;
                case ClassGlobal.DisplayVariable.AutotrackDeviation:
                    MainDisplay1.DisplayVariable = ResourceManager1.GetString("CBOPVarLText", ClassGlobal.Culture); // 7/2/8
                    break;
                case ClassGlobal.DisplayVariable.Temperature:
                    MainDisplay1.DisplayVariable = ResourceManager1.GetString("CBOPVarJText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.BRIX:
                    MainDisplay1.DisplayVariable = ResourceManager1.GetString("CBOPVarHText", ClassGlobal.Culture); // 7/2/8
                    break;
                default:
                    MainDisplay1.DisplayVariable = "---";
                    break;
            }
            //include display mode
            switch (ClassGlobal.ActiveVariableMode[0]) // adding 7_7_09
            {
                // Mode letter is appended to the label; for example, Moisture in ModeA gives the
                // localized moisture label followed by " (A)". A mode with no case leaves the
                // label without a suffix.
                case ClassGlobal.DisplayMode.ModeF:
                    MainDisplay1.DisplayVariable += " (F)";
                    break;
                case ClassGlobal.DisplayMode.ModeA:
                    MainDisplay1.DisplayVariable += " (A)";
                    break;
                case ClassGlobal.DisplayMode.ModeV:
                    MainDisplay1.DisplayVariable += " (V)";
                    break;
                case ClassGlobal.DisplayMode.ModeE:
                    MainDisplay1.DisplayVariable += " (E)";
                    break;
                case ClassGlobal.DisplayMode.ModeI: // added 7/7/9
                    MainDisplay1.DisplayVariable += " (I)";
                    break;
            }

            //sensor used
            if (ClassGlobal.ActiveSensors[0] > -1) //if not no sensor
            {
                // When ActiveSensors[0] is above -1 it must be a valid index into SensorList. A
                // null entry there shows "---", the same as -1.
                if ((ClassGlobal.SensorList[ClassGlobal.ActiveSensors[0]]) != null) //if not empty
                {
                    // Trim drops padding around the stored name, so the tile shows only its text.
                    MainDisplay1.SensorName = ClassGlobal.SensorList[ClassGlobal.ActiveSensors[0]].SensorName.Trim();
                }
                else
                {
                    MainDisplay1.SensorName = "---";
                }
            }
            else
            {
                MainDisplay1.SensorName = "---";
            }

            // Runs last, after Index, DisplayVariable and SensorName are all set on the tile.
            MainDisplay1.SetupControls();
        }

        /// <summary>
        /// Same steps as SetupTopLeft for slot 1. Besides SetupControls, only this method refreshes
        /// the shared unit label, so calling it alone also picks up a language change for
        /// temperature readings in every tile.
        /// </summary>
        public void SetupBottomLeft()
        {
            // *****************                   
            // Language setup here
            ResourceManager ResourceManager1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings",
                Assembly.GetExecutingAssembly());
            ResourceManager ResourceManager4 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings",
                Assembly.GetExecutingAssembly());

            // The value is written for all tiles, not just this one, since celsius is static and
            // UpdateForm reads it for any temperature slot.
            celsius = ResourceManager4.GetString("LblCelciusText", ClassGlobal.Culture);
            // *******************
            MainDisplay2.Index = 1;


            //variable
            switch (ClassGlobal.ActiveVariableType[1])
            {
                case ClassGlobal.DisplayVariable.Unscaled:
                    MainDisplay2.DisplayVariable = ResourceManager1.GetString("CBOPVarEText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.Moisture:
                    MainDisplay2.DisplayVariable = ResourceManager1.GetString("CBOPVarBText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.AvUnscaled: // added /7/7/09
                    MainDisplay2.DisplayVariable = ResourceManager1.GetString("CBOPVarFText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.AvMoisture:
                    MainDisplay2.DisplayVariable = ResourceManager1.GetString("CBOPVarCText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.AutotrackMoisture:
                    MainDisplay2.DisplayVariable = ResourceManager1.GetString("CBOPVarKText", ClassGlobal.Culture); // 7/2/8
                    break;
                case ClassGlobal.DisplayVariable.AutotrackDeviation:
                    MainDisplay2.DisplayVariable = ResourceManager1.GetString("CBOPVarLText", ClassGlobal.Culture); // 7/2/8
                    break;
                case ClassGlobal.DisplayVariable.Temperature:
                    MainDisplay2.DisplayVariable = ResourceManager1.GetString("CBOPVarJText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.BRIX:
                    MainDisplay2.DisplayVariable = ResourceManager1.GetString("CBOPVarHText", ClassGlobal.Culture); // 7/2/8
                    break;
                default:
                    MainDisplay2.DisplayVariable = "---";
                    break;
            }

            //include display mode
            switch (ClassGlobal.ActiveVariableMode[1]) // adding 7_7_09
            {
                case ClassGlobal.DisplayMode.ModeF:
                    MainDisplay2.DisplayVariable += " (F)";
                    break;
                case ClassGlobal.DisplayMode.ModeA:
                    MainDisplay2.DisplayVariable += " (A)";
                    break;
                case ClassGlobal.DisplayMode.ModeV:
                    MainDisplay2.DisplayVariable += " (V)";
                    break;
                case ClassGlobal.DisplayMode.ModeE:
                    MainDisplay2.DisplayVariable += " (E)";
                    break;
                case ClassGlobal.DisplayMode.ModeI: // added 7/7/9
                    MainDisplay2.DisplayVariable += " (I)";
                    break;
            }

            //sensor used
            if (ClassGlobal.ActiveSensors[1] > -1) //if not no sensor
            {
                if ((ClassGlobal.SensorList[ClassGlobal.ActiveSensors[1]]) != null) //if not empty
                {
                    MainDisplay2.SensorName = ClassGlobal.SensorList[ClassGlobal.ActiveSensors[1]].SensorName.Trim();//copies sensorname
                }
                else
                {
                    MainDisplay2.SensorName = "---";
                }
            }
            else
            {
                MainDisplay2.SensorName = "---";
            }

            MainDisplay2.SetupControls();

        }


        /// <summary>
        /// Slot 2 version of SetupTopLeft. Index 2 ties this tile to the third entry of
        /// ActiveVariableType, ActiveVariableMode and ActiveSensors.
        /// </summary>
        public void SetupTopRight()
        {
            // *****************                   
            // Language setup here
            ResourceManager ResourceManager1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings",
                Assembly.GetExecutingAssembly());
            ResourceManager ResourceManager4 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings",
                Assembly.GetExecutingAssembly());
            // *******************
            MainDisplay3.Index = 2;


            //variable
            switch (ClassGlobal.ActiveVariableType[2])
            {
                case ClassGlobal.DisplayVariable.Unscaled:
                    MainDisplay3.DisplayVariable = ResourceManager1.GetString("CBOPVarEText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.Moisture:
                    MainDisplay3.DisplayVariable = ResourceManager1.GetString("CBOPVarBText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.AvUnscaled: // added /7/7/09
                    MainDisplay3.DisplayVariable = ResourceManager1.GetString("CBOPVarFText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.AvMoisture:
                    MainDisplay3.DisplayVariable = ResourceManager1.GetString("CBOPVarCText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.AutotrackMoisture:
                    MainDisplay3.DisplayVariable = ResourceManager1.GetString("CBOPVarKText", ClassGlobal.Culture); // 7/2/8
                    break;
                case ClassGlobal.DisplayVariable.AutotrackDeviation:
                    MainDisplay3.DisplayVariable = ResourceManager1.GetString("CBOPVarLText", ClassGlobal.Culture); // 7/2/8
                    break;
                case ClassGlobal.DisplayVariable.Temperature:
                    MainDisplay3.DisplayVariable = ResourceManager1.GetString("CBOPVarJText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.BRIX:
                    MainDisplay3.DisplayVariable = ResourceManager1.GetString("CBOPVarHText", ClassGlobal.Culture); // 7/2/8
                    break;
                default:
                    MainDisplay3.DisplayVariable = "---";
                    break;
            }

            //include display mode
            switch (ClassGlobal.ActiveVariableMode[2]) // adding 7_7_09
            {
                case ClassGlobal.DisplayMode.ModeF:
                    MainDisplay3.DisplayVariable += " (F)";
                    break;
                case ClassGlobal.DisplayMode.ModeA:
                    MainDisplay3.DisplayVariable += " (A)";
                    break;
                case ClassGlobal.DisplayMode.ModeV:
                    MainDisplay3.DisplayVariable += " (V)";
                    break;
                case ClassGlobal.DisplayMode.ModeE:
                    MainDisplay3.DisplayVariable += " (E)";
                    break;
                case ClassGlobal.DisplayMode.ModeI: // added 7/7/9
                    MainDisplay3.DisplayVariable += " (I)";
                    break;
            }



            //sensor used
            if (ClassGlobal.ActiveSensors[2] > -1) //if not no sensor
            {
                if ((ClassGlobal.SensorList[ClassGlobal.ActiveSensors[2]]) != null) //if not empty
                {
                    MainDisplay3.SensorName = ClassGlobal.SensorList[ClassGlobal.ActiveSensors[2]].SensorName.Trim();
                }
                else
                {
                    MainDisplay3.SensorName = "---";
                }
            }
            else
            {
                MainDisplay3.SensorName = "---";
            }

            MainDisplay3.SetupControls();
        }


        /// <summary>
        /// Slot 3 version of SetupTopLeft, reading the fourth entry of each per-slot array.
        /// </summary>
        public void SetupBottomRight()
        {
            // *****************                   
            // Language setup here
            ResourceManager ResourceManager1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings",
                Assembly.GetExecutingAssembly());
            ResourceManager ResourceManager4 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings",
                Assembly.GetExecutingAssembly());
            // *******************
            MainDisplay4.Index = 3;


            //variable
            switch (ClassGlobal.ActiveVariableType[3])
            {
                case ClassGlobal.DisplayVariable.Unscaled:
                    MainDisplay4.DisplayVariable = ResourceManager1.GetString("CBOPVarEText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.Moisture:
                    MainDisplay4.DisplayVariable = ResourceManager1.GetString("CBOPVarBText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.AvUnscaled: // added /7/7/09
                    MainDisplay4.DisplayVariable = ResourceManager1.GetString("CBOPVarFText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.AvMoisture:
                    MainDisplay4.DisplayVariable = ResourceManager1.GetString("CBOPVarCText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.AutotrackMoisture:
                    MainDisplay4.DisplayVariable = ResourceManager1.GetString("CBOPVarKText", ClassGlobal.Culture); // 7/2/8
                    break;
                case ClassGlobal.DisplayVariable.AutotrackDeviation:
                    MainDisplay4.DisplayVariable = ResourceManager1.GetString("CBOPVarLText", ClassGlobal.Culture); // 7/2/8
                    break;
                case ClassGlobal.DisplayVariable.Temperature:
                    MainDisplay4.DisplayVariable = ResourceManager1.GetString("CBOPVarJText", ClassGlobal.Culture);
                    break;
                case ClassGlobal.DisplayVariable.BRIX:
                    MainDisplay4.DisplayVariable = ResourceManager1.GetString("CBOPVarHText", ClassGlobal.Culture); // 7/2/8
                    break;
                default:
                    MainDisplay4.DisplayVariable = "---";
                    break;
            }

            //include display mode
            switch (ClassGlobal.ActiveVariableMode[3]) // adding 7_7_09
            {
                case ClassGlobal.DisplayMode.ModeF:
                    MainDisplay4.DisplayVariable += " (F)";
                    break;
                case ClassGlobal.DisplayMode.ModeA:
                    MainDisplay4.DisplayVariable += " (A)";
                    break;
                case ClassGlobal.DisplayMode.ModeV:
                    MainDisplay4.DisplayVariable += " (V)";
                    break;
                case ClassGlobal.DisplayMode.ModeE:
                    MainDisplay4.DisplayVariable += " (E)";
                    break;
                case ClassGlobal.DisplayMode.ModeI: // added 7/7/9
                    MainDisplay4.DisplayVariable += " (I)";
                    break;
            }


            //sensor used
            if (ClassGlobal.ActiveSensors[3] > -1) //if not no sensor
            {
                if ((ClassGlobal.SensorList[ClassGlobal.ActiveSensors[3]]) != null) //if not empty
                {
                    MainDisplay4.SensorName = ClassGlobal.SensorList[ClassGlobal.ActiveSensors[3]].SensorName.Trim();
                }
                else
                {
                    MainDisplay4.SensorName = "---";
                }
            }
            else
            {
                MainDisplay4.SensorName = "---";
            }

            MainDisplay4.SetupControls();
        }




        /// <summary>
        /// This method is for regularly updating the displayed forms data
        /// </summary>
        private void UpdateForm()
        {
            // Any exception ends this pass and is shown in a message box. The next pass, eight
            // ticks later, starts again from the first tile.
            try
            {
            double val;
            string strval;
            int count;

            //update the data readings shown
            foreach (Control cntrl in Controls) //for each control in this form
            {
                // Exact type match, so only the tiles are handled; the alarm label and any
                // subclass of ucMainDisplay are skipped.
                if (cntrl.GetType() == typeof(ucMainDisplay)) //if a display block
                {
                    // Index, set by the Setup methods, has to be 0 to 3, the slot range of the
                    // per-slot arrays read below.
                    count = ((ucMainDisplay)cntrl).Index; //determine what number block it is (0-3)
                    // A slot with no sensor chosen adopts the one stored in ClassDatabase. Once it
                    // is copied into ClassGlobal, the slot is above -1 and this step is skipped on
                    // later passes.
                    if (ClassGlobal.ActiveSensors[count] == -1 && ClassDatabase.ActiveSensors[count] > -1) //if no sensor selected and one exists in the database
                    {
                        // If the database slot points at an empty SensorList entry, the global
                        // slot stays -1. The adoption is then retried on every pass until the
                        // entry is filled.
                        if ((ClassGlobal.SensorList[ClassDatabase.ActiveSensors[count]]) != null) //check if sensor exists first
                        {
                            ClassGlobal.ActiveSensors[count] = ClassDatabase.ActiveSensors[count]; // set active sensor based on database
                            ((ucMainDisplay)cntrl).SensorName = ClassGlobal.SensorList[ClassGlobal.ActiveSensors[count]].SensorName.Trim();
                        }
                        else
                        {
                            ((ucMainDisplay)cntrl).SensorName = "---";
                        }
                    }

                    //check that there is a sensor selected
                    if (ClassGlobal.ActiveSensors[count] > -1) //if there is a real sensor
                    {
                        // ActiveVariable holds the latest reading for each slot. It is shown to
                        // one decimal in ClassGlobal.Culture, so 12.345 becomes "12.3", or "12,3"
                        // where the culture uses a decimal comma.
                        val = ClassGlobal.ActiveVariable[count];        //get variable
                        if (val > -90) //value might display as -90 or -99.9999 otherwise, which is out of range & non-standard
                            { strval = val.ToString("F1", ClassGlobal.Culture); } //convert to string
                        else //if non-sensical value
                        { strval = "---"; } //simply dont show anything


                        //if temperature, convert to local temp unit
                        if (ClassGlobal.ActiveVariableType[count] == ClassGlobal.DisplayVariable.Temperature)
                        {
                            // The conversion replaces val, so with a unit label containing "F",
                            // 20.0 becomes 20*9/5+32 = 68.0. The -90 check below then runs on the
                            // converted value, so -70 becomes -94 and is shown as "---".
                            if (celsius.Contains("F"))
                            { val = ((val * 9 / 5) + 32); } //if it contains "F", then convert val to fahrenheit scale
                            
                            //same process as before 
                            if (val > -90)//again values out of range
                            { strval = val.ToString("F1", ClassGlobal.Culture); }
                            else
                            { strval = "---"; }

                            // The unit label is added even when the text is "---", so an
                            // out-of-range temperature still shows its unit.
                            strval += celsius; //add local temperature sign
                        }

                        //if variables are of percentage, then add a percent sign ("%")
                        if ((ClassGlobal.ActiveVariableType[count]== ClassGlobal.DisplayVariable.AvMoisture) ||
                        (ClassGlobal.ActiveVariableType[count]== ClassGlobal.DisplayVariable.Moisture))
                        { strval += "%"; }


                    }
                    else //no real sensor
                    {
                        // Slots without a sensor show a bare "---", since the unit and percent
                        // suffixes are added only in the branch above. There the percent sign goes
                        // only to Moisture and AvMoisture, not to AutotrackMoisture or other
                        // types.
                        strval = "---"; //show garbage data
                    }

                    ((ucMainDisplay)cntrl).DisplayValue = strval; //update display
                }

            }
}

         catch (Exception e)
        {
            // Only the exception text is shown; the form stays open and the timer keeps running.
            MessageBox.Show(e.Message, "Jordan");
        }

        }


        /// <summary>
        /// Function to show alarms on screen
        /// </summary>
        private void ShowAlarm()
        {
            // Null and empty alarm text both hide the bar, so setting ClassGlobal.AlarmText to
            // either removes the alarm on the next tick.
            if ((ClassGlobal.AlarmText != null) && ClassGlobal.AlarmText != "")
            {
                // While SensorSearchNumber is 3, for example, the bar shows the alarm text
                // followed by " ... 3". At 0 or below, only the text is shown.
                if (SensorComms.SensorSearchNumber>0) //if theres a sensor search in progress
                {
                    //...then add the search number too the alarm bar
                    lblAlarmBar.Text = ClassGlobal.AlarmText+" ... "+SensorComms.SensorSearchNumber;
                }
                else
                { lblAlarmBar.Text = ClassGlobal.AlarmText; }   //else just show the alarm text

                // Font follows ClassGlobal.ControlFontName at the same 22-point size used in
                // InitializeComponent, so a font change in settings reaches the bar within one
                // tick.
                if (lblAlarmBar.Font.Name != ClassGlobal.ControlFontName)
                {
                    System.Drawing.Font oldFont = lblAlarmBar.Font;
                    lblAlarmBar.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, 22F, System.Drawing.FontStyle.Regular);
                    oldFont.Dispose();
                }
                lblAlarmBar.Visible = true;
                // Raises the bar above the tiles in the z-order, so it is drawn over any tile
                // covering its band.
                lblAlarmBar.BringToFront();
            }
            else
            {
                lblAlarmBar.Visible = false;
            }
        }


        /// <summary>
        ///   Class constructor responsible for creating all the forms.
        /// </summary>

        public MainForm()
        {
            // Creates the timer and alarm label first, since the timer is enabled at the end of
            // this constructor.
            InitializeComponent();
            //panels for each parameter
            MainDisplay1 = new ucMainDisplay();
            // Tiles are created here but get their size, place and labels only from SetupControls.
            // Until it runs, UpdateForm already writes values into them.
            MainDisplay2 = new ucMainDisplay();
            MainDisplay3 = new ucMainDisplay();
            MainDisplay4 = new ucMainDisplay();
            this.Controls.Add(MainDisplay1);
            this.Controls.Add(MainDisplay2);
            this.Controls.Add(MainDisplay3);
            this.Controls.Add(MainDisplay4);
            // From here the timer runs for the life of the form: alarm checks begin on the first
            // tick and reading updates on the eighth.
            tmrUpdateForm.Enabled = true; //start updating the on screen readings
        }

        private void tmrUpdateForm_Tick(object sender, EventArgs e)
        {
            // The alarm bar is checked every 250 ms so an alarm appears almost at once, while
            // readings are refreshed less often below.
            this.ShowAlarm(); //update whether there is an alarm or not
            // Pre-increment: ticks 1 to 7 only count, and tick 8 makes updatecount 8, which is
            // above 7. Readings then update and the count restarts, giving one update per 8 × 250
            // = 2000 ms.
            if (++updatecount > 7)
            {
                updatecount = 0;
                UpdateForm();
            }
        }

    }
   
}
