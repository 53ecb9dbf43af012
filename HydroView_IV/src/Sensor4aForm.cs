/*
 * Provides a touchscreen page for viewing and editing sensor settings. Which settings appear
 * depends on the configured sensor's type: either two analogue output types, or low and high
 * material temperature alarm limits plus an alarm mode. SetupControls styles and localises the
 * controls. ReadSensorConfig runs off the UI thread and works in three passes: it queues reads,
 * re-reads whatever is still unset, and then fills in and shows the matching controls through
 * Invoke. The readingconfig flag stops the change handlers while controls are being filled by
 * code. Each change the user makes fills the shared SensorWriteData field and starts a new thread
 * that writes its own copy of it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Threading;
using System.Windows.Forms;

using CustomControls;
using HydroLinkProtocol;
using SensorClass;
using HydroView_IV.Classes;


namespace HydroView_IV
{
    /// <summary>
    /// Form for one sensor setup page. Its controls are shared between two row sets that sit at the
    /// same screen positions, and only one set is made visible for a given sensor type.
    /// </summary>
    public class Sensor4aForm : Form
    {

        /// <summary>
        /// Applies the global colours and fonts and loads localised text. It rebuilds the three
        /// selection boxes while keeping each current selection. readingconfig stays true for the
        /// whole method, so refilling the items and restoring SelectedIndex does not reach the
        /// write handlers.
        /// </summary>
        public void SetupControls()
        {
            // Two resource sets are used: the first supplies the title and navigation button text,
            // and the second supplies the row labels and selection box entries.
            System.Resources.ResourceManager resourcemanager = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig2.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager resourcemanager1 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            // Set before any selection box is changed so that the SelectedIndexChanged handlers,
            // which check this flag, do not write code-driven changes back to the sensor.
            readingconfig = true;

            BackColor = ClassGlobal.FormColour;
            // On Windows CE the mouse cursor is hidden because the page is driven by touch.
            if (ClassGlobal.RunningCE)
            {
                // Hide Cursor
                Cursor.Hide();
            }

            // Title Bar
            tbTitle.BackColor = BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            tbTitle.Text = resourcemanager.GetString("GBSignalProcessingText", ClassGlobal.Culture);
            // These are default page numbers for the title bar; SetupTitleBar can replace them
            // later.
            tbTitle.PageCount = 4;
            tbTitle.PageNumber = 4;

            // Menu Button
            btnMenu.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMenu.Text = resourcemanager.GetString("BtnMenuText", ClassGlobal.Culture);
            btnMenu.MainColour = ClassGlobal.ButtonColour;
            btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = BackColor;
            btnMenu.BaseColor = BackColor;
            btnMenu.ForeColor = ClassGlobal.ButtonFontColour;

            // Next Button
            btnNext.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnNext.Text = resourcemanager.GetString("BtnNextText", ClassGlobal.Culture);
            btnNext.MainColour = ClassGlobal.ButtonColour;
            btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = BackColor;
            btnNext.BaseColor = BackColor;
            btnNext.ForeColor = ClassGlobal.ButtonFontColour;



            sbUnscaledType.BackColor = BackColor;
            sbUnscaledType.BaseColor = BackColor;
            sbUnscaledType.MainColour = ClassGlobal.ButtonColour;
            sbUnscaledType.PressedColour = ClassGlobal.ButtonPressedColour;
            sbUnscaledType.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            // The index is saved before Items.Clear so that a value already loaded by
            // ReadSensorConfig survives a language or style refresh. An index of -1 stays -1.
            int currentindex = sbUnscaledType.SelectedIndex;
            sbUnscaledType.Items.Clear();
            sbUnscaledType.Items.Add(resourcemanager1.GetString("CBAnalogueAText", ClassGlobal.Culture));
            sbUnscaledType.Items.Add(resourcemanager1.GetString("CBAnalogueBText", ClassGlobal.Culture));
            sbUnscaledType.Items.Add(resourcemanager1.GetString("CBAnalogueCText", ClassGlobal.Culture));
            sbUnscaledType.SelectedIndex = currentindex;
            // These Top values replace the designer layout. The analogue rows and the alarm rows
            // share the positions 105 and 145, which works because ReadSensorConfig only ever
            // shows one set.
            sbUnscaledType.Top = 105;
            // The box can only be edited by an Engineer, and only once it holds a selection. If
            // nothing has been read yet (index -1), it stays disabled even for an Engineer.
            sbUnscaledType.Enabled = ((sbUnscaledType.SelectedIndex > -1) && ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            lblUnscaledType.Text = resourcemanager1.GetString("LblAnalogueOP1Text", ClassGlobal.Culture);
            lblUnscaledType.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblUnscaledType.ForeColor = ClassGlobal.ControlFontColour;
            lblUnscaledType.Top = 105;
            lblUnscaledType.Enabled = sbUnscaledType.Enabled;

            sbUnscaled2Type.BackColor = BackColor;
            sbUnscaled2Type.BaseColor = BackColor;
            sbUnscaled2Type.MainColour = ClassGlobal.ButtonColour;
            sbUnscaled2Type.PressedColour = ClassGlobal.ButtonPressedColour;
            sbUnscaled2Type.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            // Same save, refill and restore sequence as the first output box, so an existing
            // selection is kept.
            currentindex = sbUnscaled2Type.SelectedIndex;
            sbUnscaled2Type.Items.Clear();
            sbUnscaled2Type.Items.Add(resourcemanager1.GetString("CBAnalogueAText", ClassGlobal.Culture));
            sbUnscaled2Type.Items.Add(resourcemanager1.GetString("CBAnalogueBText", ClassGlobal.Culture));
            sbUnscaled2Type.Items.Add(resourcemanager1.GetString("CBAnalogueCText", ClassGlobal.Culture));
            sbUnscaled2Type.SelectedIndex = currentindex;
            sbUnscaled2Type.Top = 145;
            sbUnscaled2Type.Enabled = ((sbUnscaled2Type.SelectedIndex > -1) && ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            lblUnscaled2Type.Text = resourcemanager1.GetString("LblAnalogueOP2Text", ClassGlobal.Culture);
            lblUnscaled2Type.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblUnscaled2Type.ForeColor = ClassGlobal.ControlFontColour;
            lblUnscaled2Type.Top = 145;
            lblUnscaled2Type.Enabled = sbUnscaled2Type.Enabled;

            lblMatTempAlarmLo.Text = resourcemanager1.GetString("LblMatTempAlarmLoText", ClassGlobal.Culture);
            lblMatTempAlarmLo.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblMatTempAlarmLo.ForeColor = ClassGlobal.ControlFontColour;
            lblMatTempAlarmLo.Top = 105;
            lblMatTempAlarmLo.Enabled = sbUnscaled2Type.Enabled;
            btnMatTempAlarmLo.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            // The alarm value buttons are drawn flat, white and with a black border so they look
            // like entry fields. Their Text holds the displayed limit, and AlarmButton_Click opens
            // the keypad on them.
            btnMatTempAlarmLo.BackColor = btnMatTempAlarmLo.BaseColor = BackColor;
            btnMatTempAlarmLo.MainColour = btnMatTempAlarmLo.PressedColour = Color.White;
            btnMatTempAlarmLo.BorderColor = Color.Black;
            btnMatTempAlarmLo.CornerSize = new Size(0, 0);
            btnMatTempAlarmLo.Top = 105;

            lblMatTempAlarmHi.Text = resourcemanager1.GetString("LblMatTempAlarmHiText", ClassGlobal.Culture);
            lblMatTempAlarmHi.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblMatTempAlarmHi.ForeColor = ClassGlobal.ControlFontColour;
            lblMatTempAlarmHi.Enabled = sbUnscaled2Type.Enabled;
            lblMatTempAlarmHi.Top = 145;
            btnMatTempAlarmHi.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMatTempAlarmHi.BackColor = btnMatTempAlarmHi.BaseColor = BackColor;
            btnMatTempAlarmHi.MainColour = btnMatTempAlarmHi.PressedColour = Color.White;
            btnMatTempAlarmHi.BorderColor = Color.Black;
            btnMatTempAlarmHi.CornerSize = new Size(0, 0);
            btnMatTempAlarmHi.Top = 145;

            lblAlarmMode.Text = resourcemanager1.GetString("LblAlarmModeText", ClassGlobal.Culture);
            lblAlarmMode.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblAlarmMode.ForeColor = ClassGlobal.ControlFontColour;
            lblAlarmMode.Enabled = sbUnscaled2Type.Enabled;
            lblAlarmMode.Top = 185;

            sbAlarmMode.BackColor = BackColor;
            sbAlarmMode.BaseColor = BackColor;
            sbAlarmMode.MainColour = ClassGlobal.ButtonColour;
            sbAlarmMode.PressedColour = ClassGlobal.ButtonPressedColour;
            sbAlarmMode.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            // The alarm mode box keeps its selection through the refill in the same way as the
            // output boxes. Its Enabled state is not set here; ReadSensorConfig sets it.
            currentindex = sbAlarmMode.SelectedIndex;
            sbAlarmMode.Items.Clear();
            sbAlarmMode.Items.Add(resourcemanager1.GetString("CBAnalogueAText", ClassGlobal.Culture));
            sbAlarmMode.Items.Add(resourcemanager1.GetString("CBAnalogueBText", ClassGlobal.Culture));
            sbAlarmMode.Items.Add(resourcemanager1.GetString("CBAnalogueCText", ClassGlobal.Culture));
            sbAlarmMode.SelectedIndex = currentindex;
            sbAlarmMode.Top = 185;

            // Cleared only after every selection box has been refilled, so user changes made
            // afterwards are written to the sensor.
            readingconfig = false;
        }

        /// <summary>
        /// Updates the title bar's page indicator. A PageCount of zero or less is ignored.
        /// PageNumber is checked against the argument, not the bar's current count. For example,
        /// (5, 2) sets both values; (0, 3) changes neither, because 3 is not ≤ 0. No lower bound is
        /// checked on PageNumber.
        /// </summary>
        public void SetupTitleBar(int PageCount, int PageNumber)
        {
            if (PageCount > 0)
                tbTitle.PageCount = PageCount;

            if (PageNumber <= PageCount)
                tbTitle.PageNumber = PageNumber;
        }


        /// <summary>
        /// Loads the selected sensor's settings and updates the page. Every control update goes
        /// through Invoke, and the method sleeps while polling, so it must run on a worker thread.
        /// On the UI thread it would freeze the form for up to about 20 seconds per wait. If the
        /// sensor type matches none of the cases, no requests are made, and only Menu and Next are
        /// enabled again.
        /// </summary>
        public void ReadSensorConfig()
        {
            // Every input is disabled first so the user cannot change a value while it is being
            // read. The value controls are enabled again only in the third pass, so a failed read
            // leaves them disabled.
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMenu, false });
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnNext, false });
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbUnscaledType, false });
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbUnscaled2Type, false });
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMatTempAlarmLo, false });
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMatTempAlarmHi, false });
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbAlarmMode, false });

            // Prevents the ChangeComboBox and ChangeTextBox updates below from triggering writes
            // through the change handlers.
            readingconfig = true;

            // The number of polling attempts at 100 ms each, which gives roughly 20 seconds per
            // wait loop.
            Int32 timeout = 200;

            try
            {
                // ConfigSensor is not range checked here. A bad index throws, and the empty catch
                // below absorbs it.
                Sensor sensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];

                // The baseline is the number of requests already finished or queued before this
                // page adds any. The loop below waits until the complete count passes the baseline
                // plus the requests added here. For example, with 3 complete, 1 pending and delta
                // 2, the baseline is 4 and the wait ends when 6 are complete.
                Int32 start = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                Int32 delta = 0;

                // First pass: queue a read for every parameter this sensor type's page needs.
                // delta must equal the number of AddRequest calls in the chosen case, or the wait
                // ends early or runs to the timeout.
                switch (sensor.CustomConfigs)
                {
                    case Sensor.SensorConfig.Analogue_1_CH:         //2
                    case Sensor.SensorConfig.Analogue_4_CH:         //4
                    case Sensor.SensorConfig.NucleonicLevel_2CH:    //9
                    case Sensor.SensorConfig.Pressure_MCG1:         //14
                    case Sensor.SensorConfig.Pressure_MCG2:         //16
                    case Sensor.SensorConfig.SolidsMeterFlowRate:   //20
                    case Sensor.SensorConfig.ElectricalArcSensor:   //22
                        // The analogue-output group needs only the two unscaled output types.
                        SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.UnscaledType, "");
                        SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.UnscaledType2, "");
                        delta = 2;
                        break;

                    case Sensor.SensorConfig.DualFrequency_1_CH:        //3
                    case Sensor.SensorConfig.DualFrequency_4_CH:        //5
                    case Sensor.SensorConfig.SolidsMeter1:              //10
                    case Sensor.SensorConfig.SolidsMeter2:              //11
                    case Sensor.SensorConfig.SolidsMeter3:              //12
                    case Sensor.SensorConfig.FrontEndModule:            //15
                    case Sensor.SensorConfig.QSGammaCompensatedDensity: //17
                    case Sensor.SensorConfig.EddyCurrent:               //21
                    case Sensor.SensorConfig.SolidsMeterLarge:          //23
                    case Sensor.SensorConfig.SolidsMeterMenu:           //24
                    case Sensor.SensorConfig.FrequencyDischarge:        //25
                        // The alarm group reads the two temperature limits and the alarm mode, and
                        // also reads both unscaled types, for five requests in total.
                        SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.MaterialTemperatureAlarmLow, "");
                        SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.MaterialTemperatureAlarmHigh, "");
                        SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.AlarmMode, "");

                        SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.UnscaledType, "");
                        SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.UnscaledType2, "");

                        delta = 5;
                        break;
                }
                // Polls until the queued requests have completed or about 20 seconds have passed.
                // On timeout the method carries on with whatever values the sensor object holds.
                while ((SensorComms.RequestsComplete < (start + delta)) && (timeout > 0))
                {
                    Thread.Sleep(100);
                    timeout--;
                }


                // Second pass: the baseline and timeout are reset, and only values that still look
                // unread are requested again. In this case delta counts just the requests added
                // here.
                start = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                delta = 0;
                timeout = 200;

                switch (sensor.CustomConfigs)
                {
                    case Sensor.SensorConfig.Analogue_1_CH:         //2
                    case Sensor.SensorConfig.Analogue_4_CH:         //4
                    case Sensor.SensorConfig.NucleonicLevel_2CH:    //9
                    case Sensor.SensorConfig.Pressure_MCG1:         //14
                    case Sensor.SensorConfig.Pressure_MCG2:         //16
                    case Sensor.SensorConfig.SolidsMeterFlowRate:   //20
                    case Sensor.SensorConfig.ElectricalArcSensor:   //22
                        // Analogue 1                                    
                        if (sensor.UnscaledType < 0)
                        {
                            SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.UnscaledType, "");
                            delta++;
                        }
                        if (sensor.UnscaledType2 < 0)
                        {
                            SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.UnscaledType2, "");
                            delta++;
                        }
                        break;

                    case Sensor.SensorConfig.DualFrequency_1_CH:        //3
                    case Sensor.SensorConfig.DualFrequency_4_CH:        //5
                    case Sensor.SensorConfig.SolidsMeter1:              //10
                    case Sensor.SensorConfig.SolidsMeter2:              //11
                    case Sensor.SensorConfig.SolidsMeter3:              //12
                    case Sensor.SensorConfig.FrontEndModule:            //15
                    case Sensor.SensorConfig.QSGammaCompensatedDensity: //17
                    case Sensor.SensorConfig.EddyCurrent:               //21
                    case Sensor.SensorConfig.SolidsMeterLarge:          //23
                    case Sensor.SensorConfig.SolidsMeterMenu:           //24
                    case Sensor.SensorConfig.FrequencyDischarge:        //25
                        // MaterialTemperatureAlarmLow
                        if (sensor.MaterialTemperatureAlarmLow < -90)
                        {
                            SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.MaterialTemperatureAlarmLow, "");
                            delta++;
                        }
                        // MaterialTemperatureAlarmHigh
                        if (sensor.MaterialTemperatureAlarmHigh < -90)
                        {
                            SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.MaterialTemperatureAlarmHigh, "");
                            delta++;
                        }
                        // AlarmMode
                        if (sensor.AlarmMode != 'F' && sensor.AlarmMode != 'A' && sensor.AlarmMode != 'V' && sensor.AlarmMode != 'E' && sensor.AlarmMode != 'I')
                        {
                            SensorComms.AddRequest(sensor, HydroLink.MessageType.Read, Sensor.Parameter.AlarmMode, "");
                            delta++;
                        }
                        break;
                }
                // Same bounded wait as the first pass. When delta is 0 the condition fails at once
                // and no time is spent.
                while ((SensorComms.RequestsComplete < (start + delta)) && (timeout > 0))
                {
                    Thread.Sleep(100);
                    timeout--;
                }

                // Third pass: show this sensor type's row set, hide the other set, and put the
                // read values into the controls.
                switch (sensor.CustomConfigs)
                {
                    case Sensor.SensorConfig.Analogue_1_CH:         //2                        
                    case Sensor.SensorConfig.Analogue_4_CH:         //4
                    case Sensor.SensorConfig.NucleonicLevel_2CH:    //9
                    case Sensor.SensorConfig.Pressure_MCG1:         //14
                    case Sensor.SensorConfig.Pressure_MCG2:         //16
                    case Sensor.SensorConfig.SolidsMeterFlowRate:   //20
                    case Sensor.SensorConfig.ElectricalArcSensor:   //22
                        // Analogue
                        switch (sensor.UnscaledType)
                        {
                            case 0:
                                this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbUnscaledType, 0 });
                                break;
                            case 2:
                                this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbUnscaledType, 1 });
                                break;
                            case 3:
                                this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbUnscaledType, 2 });
                                break;
                            default:
                                this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbUnscaledType, -1 });
                                break;
                        }
                        // The row is enabled for Engineers whatever the value read, unlike
                        // SetupControls, which also requires a selection.
                        this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbUnscaledType, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                        this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblUnscaledType, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { sbUnscaledType, true });
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblUnscaledType, true });

                        // Uses the same 0/2/3 to 0/1/2 mapping as the first output, applied to the
                        // second output type.
                        switch (sensor.UnscaledType2)
                        {
                            case 0:
                                this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbUnscaled2Type, 0 });
                                break;
                            case 2:
                                this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbUnscaled2Type, 1 });
                                break;
                            case 3:
                                this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbUnscaled2Type, 2 });
                                break;
                            default:
                                this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbUnscaled2Type, -1 });
                                break;
                        }
                        this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbUnscaled2Type, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                        this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblUnscaled2Type, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { sbUnscaled2Type, true });
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblUnscaled2Type, true });

                        // The alarm rows occupy the same screen positions, so they are hidden to
                        // keep the analogue rows readable.
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblMatTempAlarmLo, false });
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblMatTempAlarmHi, false });
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { btnMatTempAlarmLo, false });
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { btnMatTempAlarmHi, false });
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblAlarmMode, false });
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { sbAlarmMode, false });

                        break;

                    case Sensor.SensorConfig.DualFrequency_1_CH:        //3
                    case Sensor.SensorConfig.DualFrequency_4_CH:        //5
                    case Sensor.SensorConfig.SolidsMeter1:              //10
                    case Sensor.SensorConfig.SolidsMeter2:              //11
                    case Sensor.SensorConfig.SolidsMeter3:              //12
                    case Sensor.SensorConfig.FrontEndModule:            //15
                    case Sensor.SensorConfig.QSGammaCompensatedDensity: //17
                    case Sensor.SensorConfig.EddyCurrent:               //21
                    case Sensor.SensorConfig.SolidsMeterLarge:          //23
                    case Sensor.SensorConfig.SolidsMeterMenu:           //24
                    case Sensor.SensorConfig.FrequencyDischarge:        //25
                        // MaterialTemperatureAlarmLow
                        if (sensor.MaterialTemperatureAlarmLow > -90)
                        {
                            this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnMatTempAlarmLo, sensor.MaterialTemperatureAlarmLow.ToString("F1", ClassGlobal.Culture) });
                        }
                        else
                        {
                            this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnMatTempAlarmLo, "---" });
                        }
                        this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMatTempAlarmLo, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                        this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblMatTempAlarmLo, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { btnMatTempAlarmLo, true });
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblMatTempAlarmLo, true });


                        // MaterialTemperatureAlarmHigh
                        if (sensor.MaterialTemperatureAlarmHigh > -90)
                        {
                            this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnMatTempAlarmHi, sensor.MaterialTemperatureAlarmHigh.ToString("F1", ClassGlobal.Culture) });
                        }
                        else
                        {
                            this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnMatTempAlarmHi, "---" });
                        }
                        this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMatTempAlarmHi, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                        this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblMatTempAlarmHi, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { btnMatTempAlarmHi, true });
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblMatTempAlarmHi, true });

                        // AlarmMode
                        switch (sensor.AlarmMode)
                        {
                            case 'F':
                                this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbAlarmMode, 0 });
                                break;

                            case 'V':
                                this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbAlarmMode, 1 });
                                break;

                            case 'E':
                                this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbAlarmMode, 2 });
                                break;

                            default:
                                this.Invoke(ClassGlobal.ChangeComboBox, new object[] { sbAlarmMode, -1 });
                                break;
                        }

                        // EddyCurrent and FrequencyDischarge sensors show the temperature limits
                        // but never the alarm mode row.
                        if (sensor.CustomConfigs != Sensor.SensorConfig.EddyCurrent && sensor.CustomConfigs != Sensor.SensorConfig.FrequencyDischarge)
                        {
                            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbAlarmMode, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblAlarmMode, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                            this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { sbAlarmMode, true });
                            this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblAlarmMode, true });
                        }
                        else
                        {
                            this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { sbAlarmMode, false });
                            this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblAlarmMode, false });
                        }
                        // The analogue rows share positions with the alarm rows and are hidden for
                        // this group.
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { sbUnscaledType, false });
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblUnscaledType, false });
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { sbUnscaled2Type, false });
                        this.Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblUnscaled2Type, false });

                        break;
                }

            }
            catch
            {
            }

            // Navigation is always enabled again, even after an exception, so the user can leave
            // the page. The value controls are not re-enabled here.
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] {btnMenu, true});
            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnNext, true });
            
            readingconfig = false;
        }



        /// <summary>
        /// Set to true while the page fills controls from code, so the change handlers skip writing
        /// to the sensor.
        /// </summary>
        bool readingconfig;

        /// <summary>
        /// A single shared set of write arguments. Each change handler overwrites it and then
        /// starts a thread that writes a copy of it.
        /// </summary>
        ClassGlobal._SensorWriteData SensorWriteData;

        /// <summary>
        /// Thread entry point for a write. It checks that ConfigSensor is in the range 0–15 before
        /// indexing the sensor list; otherwise it does nothing.
        /// </summary>
        private void WriteSensorConfig(ClassGlobal._SensorWriteData writeData)
        {
            if (ClassGlobal.ConfigSensor > -1 && ClassGlobal.ConfigSensor < 16)
            {
                Sensor sensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];

                // Passes the label text, the parameter, the value string and the control that
                // raised the change to the comms layer.
                SensorComms.WriteSensorParameter(sensor, writeData.ParamName, writeData.ParamType, writeData.ParamValue, writeData.senderControl);
            }
        }




        /// <summary>
        /// Disposes the designer component container, if one exists, before the base form cleans
        /// up.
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
            this.lblUnscaledType = new System.Windows.Forms.Label();
            this.lblUnscaled2Type = new System.Windows.Forms.Label();
            this.btnNext = new CustomControls.FancyButton();
            this.btnMenu = new CustomControls.FancyButton();
            this.sbUnscaledType = new CustomControls.SelectionBox();
            this.sbUnscaled2Type = new CustomControls.SelectionBox();
            this.tbTitle = new ucTitleBar();
            this.lblMatTempAlarmHi = new System.Windows.Forms.Label();
            this.lblMatTempAlarmLo = new System.Windows.Forms.Label();
            this.btnMatTempAlarmLo = new CustomControls.FancyButton();
            this.btnMatTempAlarmHi = new CustomControls.FancyButton();
            this.sbAlarmMode = new CustomControls.SelectionBox();
            this.lblAlarmMode = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblUnscaledType
            // 
            this.lblUnscaledType.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblUnscaledType.Location = new System.Drawing.Point(8, 65);
            this.lblUnscaledType.Name = "lblUnscaledType";
            this.lblUnscaledType.Size = new System.Drawing.Size(196, 22);
            this.lblUnscaledType.Text = "lblUnscaledType";
            // 
            // lblUnscaled2Type
            // 
            this.lblUnscaled2Type.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblUnscaled2Type.Location = new System.Drawing.Point(8, 105);
            this.lblUnscaled2Type.Name = "lblUnscaled2Type";
            this.lblUnscaled2Type.Size = new System.Drawing.Size(196, 22);
            this.lblUnscaled2Type.Text = "lblUnscaled2Type";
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
            this.btnNext.TabIndex = 36;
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
            this.btnMenu.TabIndex = 35;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // sbUnscaledType
            // 
            this.sbUnscaledType.Location = new System.Drawing.Point(210, 65);
            this.sbUnscaledType.Name = "sbUnscaledType";
            this.sbUnscaledType.Size = new System.Drawing.Size(110, 30);
            this.sbUnscaledType.TabIndex = 65;
            this.sbUnscaledType.SelectedIndexChanged += new System.EventHandler(this.sbUnscaledType_SelectedIndexChanged);
            // 
            // sbUnscaled2Type
            // 
            this.sbUnscaled2Type.Location = new System.Drawing.Point(210, 105);
            this.sbUnscaled2Type.Name = "sbUnscaled2Type";
            this.sbUnscaled2Type.Size = new System.Drawing.Size(110, 30);
            this.sbUnscaled2Type.TabIndex = 66;
            this.sbUnscaled2Type.SelectedIndexChanged += new System.EventHandler(this.sbUnscaled2Type_SelectedIndexChanged);
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 73;
            // 
            // lblMatTempAlarmHi
            // 
            this.lblMatTempAlarmHi.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblMatTempAlarmHi.Location = new System.Drawing.Point(8, 185);
            this.lblMatTempAlarmHi.Name = "lblMatTempAlarmHi";
            this.lblMatTempAlarmHi.Size = new System.Drawing.Size(196, 22);
            this.lblMatTempAlarmHi.Text = "lblMatTempAlarmHi";
            // 
            // lblMatTempAlarmLo
            // 
            this.lblMatTempAlarmLo.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblMatTempAlarmLo.Location = new System.Drawing.Point(8, 145);
            this.lblMatTempAlarmLo.Name = "lblMatTempAlarmLo";
            this.lblMatTempAlarmLo.Size = new System.Drawing.Size(196, 22);
            this.lblMatTempAlarmLo.Text = "lblMatTempAlarmLo";
            // 
            // btnMatTempAlarmLo
            // 
            this.btnMatTempAlarmLo.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnMatTempAlarmLo.Location = new System.Drawing.Point(210, 145);
            this.btnMatTempAlarmLo.Name = "btnMatTempAlarmLo";
            this.btnMatTempAlarmLo.Size = new System.Drawing.Size(110, 28);
            this.btnMatTempAlarmLo.TabIndex = 80;
            this.btnMatTempAlarmLo.Click += new System.EventHandler(this.AlarmButton_Click);
            // 
            // btnMatTempAlarmHi
            // 
            this.btnMatTempAlarmHi.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnMatTempAlarmHi.Location = new System.Drawing.Point(210, 185);
            this.btnMatTempAlarmHi.Name = "btnMatTempAlarmHi";
            this.btnMatTempAlarmHi.Size = new System.Drawing.Size(110, 28);
            this.btnMatTempAlarmHi.TabIndex = 81;
            this.btnMatTempAlarmHi.Click += new System.EventHandler(this.AlarmButton_Click);
            // 
            // sbAlarmMode
            // 
            this.sbAlarmMode.Location = new System.Drawing.Point(210, 225);
            this.sbAlarmMode.Name = "sbAlarmMode";
            this.sbAlarmMode.Size = new System.Drawing.Size(110, 30);
            this.sbAlarmMode.TabIndex = 87;
            this.sbAlarmMode.SelectedIndexChanged += new System.EventHandler(this.sbAlarmMode_SelectedIndexChanged);
            // 
            // lblAlarmMode
            // 
            this.lblAlarmMode.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblAlarmMode.Location = new System.Drawing.Point(8, 225);
            this.lblAlarmMode.Name = "lblAlarmMode";
            this.lblAlarmMode.Size = new System.Drawing.Size(196, 22);
            this.lblAlarmMode.Text = "lblAlarmMode";
            // 
            // Sensor4aForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.sbAlarmMode);
            this.Controls.Add(this.lblAlarmMode);
            this.Controls.Add(this.btnMatTempAlarmHi);
            this.Controls.Add(this.btnMatTempAlarmLo);
            this.Controls.Add(this.lblMatTempAlarmHi);
            this.Controls.Add(this.lblMatTempAlarmLo);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.sbUnscaled2Type);
            this.Controls.Add(this.sbUnscaledType);
            this.Controls.Add(this.lblUnscaled2Type);
            this.Controls.Add(this.lblUnscaledType);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnMenu);
            this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Sensor4aForm";
            this.Text = "Sensor4Form";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private CustomControls.FancyButton btnNext;
        private CustomControls.FancyButton btnMenu;
        private System.Windows.Forms.Label lblUnscaledType;
        private System.Windows.Forms.Label lblUnscaled2Type;
        private CustomControls.SelectionBox sbUnscaledType;
        private CustomControls.SelectionBox sbUnscaled2Type;
        private ucTitleBar tbTitle;
        private System.Windows.Forms.Label lblMatTempAlarmHi;
        private System.Windows.Forms.Label lblMatTempAlarmLo;
        private CustomControls.FancyButton btnMatTempAlarmLo;
        private CustomControls.FancyButton btnMatTempAlarmHi;
        private CustomControls.SelectionBox sbAlarmMode;
        private System.Windows.Forms.Label lblAlarmMode;

        #endregion
        /// <summary>
        /// Builds the designer controls, then wires the TextChanged handlers on the two alarm value
        /// buttons. Those handlers turn keypad edits into sensor writes.
        /// </summary>
        public Sensor4aForm()
        {
            InitializeComponent();
            // Under Mono a form gets its window only when first shown; the read threads Invoke on it before.
            CreateHandle();

            btnMatTempAlarmLo.TextChanged += new EventHandler(btnMatTempAlarmLo_TextChanged);
            btnMatTempAlarmHi.TextChanged += new EventHandler(btnMatTempAlarmHi_TextChanged);

        }
        /// <summary>
        /// Hides this page and shows the shared sensor menu form held in ClassGlobal.
        /// </summary>
        private void btnMenu_Click(object sender, EventArgs e)
        {
            Hide();
            ClassGlobal.SensorMenu.Show();
        }

        /// <summary>
        /// Hides this page and shows the shared ClassGlobal.Sensor3 form.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            Hide();
            ClassGlobal.Sensor3.Show();
        }
        private void losefocus(object sender, EventArgs e)
        {
            btnMenu.Focus();
        }

        /// <summary>
        /// Writes the first analogue output type when the user picks a new entry. List positions
        /// map back to sensor codes as 0→"0", 1→"2" and 2→"3", so choosing the second entry sends
        /// "2".
        /// </summary>
        private void sbUnscaledType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!readingconfig)
            {
                // Create Parameter Instance
                SensorWriteData.ParamName = lblUnscaledType.Text;
                SensorWriteData.ParamType = Sensor.Parameter.UnscaledType;

                // There is no case for -1, so ParamValue keeps whatever value was stored in it
                // last.
                switch (sbUnscaledType.SelectedIndex)
                {
                    case 0:
                        SensorWriteData.ParamValue = "0";
                        break;
                    case 1:
                        SensorWriteData.ParamValue = "2"; 
                        break;
                    case 2:
                        SensorWriteData.ParamValue = "3"; 
                        break;

                }

                SensorWriteData.senderControl = sbUnscaledType;

                // Write to sensor
                ClassGlobal._SensorWriteData writeData = SensorWriteData;
                Thread threadWriteSensor = new Thread(delegate() { WriteSensorConfig(writeData); });
                threadWriteSensor.Start();

            }
        }

        /// <summary>
        /// Writes the second analogue output type, using the same position-to-code mapping as the
        /// first: 0→"0", 1→"2" and 2→"3".
        /// </summary>
        private void sbUnscaled2Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!readingconfig)
            {
                // Create Parameter Instance
                SensorWriteData.ParamName = lblUnscaled2Type.Text;
                SensorWriteData.ParamType = Sensor.Parameter.UnscaledType2;

                switch (sbUnscaled2Type.SelectedIndex)
                {
                    case 0:
                        SensorWriteData.ParamValue = "0";
                        break;
                    case 1:
                        SensorWriteData.ParamValue = "2"; 
                        break;
                    case 2:
                        SensorWriteData.ParamValue = "3"; 
                        break;

                }

                SensorWriteData.senderControl = sbUnscaled2Type;

                // Write to sensor
                ClassGlobal._SensorWriteData writeData = SensorWriteData;
                Thread threadWriteSensor = new Thread(delegate() { WriteSensorConfig(writeData); });
                threadWriteSensor.Start();

            }
        }


        /// <summary>
        /// Opens the shared keypad on the pressed alarm button, with the decimal and sign keys
        /// enabled to match the one-decimal values shown on the page. The write happens later,
        /// through the button's TextChanged handler, not here.
        /// </summary>
        private void AlarmButton_Click(object sender, EventArgs e)
        {
            ClassGlobal.Keypad.DecimalVisible = true;
            ClassGlobal.Keypad.PlusMinusVisible = true;
            ClassGlobal.Keypad.Target = (FancyButton)sender;
            ClassGlobal.Keypad.Show(this);
        }

        /// <summary>
        /// Sends the low alarm limit exactly as it appears in the button text; the text is not
        /// parsed or range checked here. Any exception is absorbed.
        /// </summary>
        private void btnMatTempAlarmLo_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!readingconfig)
                {
                    // Create Parameter Instance
                    SensorWriteData.ParamName = lblMatTempAlarmLo.Text;
                    SensorWriteData.ParamType = Sensor.Parameter.MaterialTemperatureAlarmLow;
                    SensorWriteData.ParamValue = btnMatTempAlarmLo.Text;
                    SensorWriteData.senderControl = btnMatTempAlarmLo;

                    // Write to sensor
                    ClassGlobal._SensorWriteData writeData = SensorWriteData;
                    Thread threadWriteSensor = new Thread(delegate() { WriteSensorConfig(writeData); });
                    threadWriteSensor.Start();

                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Sends the high alarm limit from the button text in the same way as the low limit, with
        /// exceptions absorbed.
        /// </summary>
        private void btnMatTempAlarmHi_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!readingconfig)
                {
                    // Create Parameter Instance
                    SensorWriteData.ParamName = lblMatTempAlarmHi.Text;
                    SensorWriteData.ParamType = Sensor.Parameter.MaterialTemperatureAlarmHigh;
                    SensorWriteData.ParamValue = btnMatTempAlarmHi.Text;
                    SensorWriteData.senderControl = btnMatTempAlarmHi;

                    // Write to sensor
                    ClassGlobal._SensorWriteData writeData = SensorWriteData;
                    Thread threadWriteSensor = new Thread(delegate() { WriteSensorConfig(writeData); });
                    threadWriteSensor.Start();

                }
            }
            catch
            {
            }
        }



        /// <summary>
        /// Writes the alarm mode letter when the user makes a real selection. An index of -1 is
        /// ignored. Positions map as 0→"F", 1→"V" and 2→"E", which reverses the display mapping in
        /// ReadSensorConfig.
        /// </summary>
        private void sbAlarmMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!readingconfig && (sbAlarmMode.SelectedIndex != -1))
                {
                    // Create Parameter Instance
                    SensorWriteData.ParamName = lblAlarmMode.Text;
                    SensorWriteData.ParamType = Sensor.Parameter.AlarmMode;

                    switch (sbAlarmMode.SelectedIndex)
                    {
                        case 0:
                            SensorWriteData.ParamValue = "F";
                            break;
                        case 1:
                            SensorWriteData.ParamValue = "V";
                            break;
                        case 2:
                            SensorWriteData.ParamValue = "E";
                            break;

                    }

                    SensorWriteData.senderControl = sbAlarmMode;

                    // Write to sensor
                    ClassGlobal._SensorWriteData writeData = SensorWriteData;
                    Thread threadWriteSensor = new Thread(delegate() { WriteSensorConfig(writeData); });
                    threadWriteSensor.Start();

                }
            }
            catch
            {
            }
        }


    }
}
