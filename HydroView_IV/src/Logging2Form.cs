/*
 * Lets the user edit one ClassLogging entry in place: which connected sensor it reads, which
 * measured value it records, an optional recording mode, and whether it records only while
 * averaging. SetupControls styles the controls and fills the fixed mode list. Show then fills the
 * sensor list from the 16 slots of ClassGlobal.SensorList, restores the entry's current choices
 * and displays the form. The three selection handlers write each pick straight into the shared
 * editinglogfeature object and rebuild or hide dependent lists, so the entry changes as the user
 * taps, not when OK is pressed. OK copies the entry's text onto the calling button, enables
 * ClassGlobal.Logging and hides the form so it can be shown again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using SensorClass;
using System.Resources;
using HydroView_IV.Classes;

namespace HydroView_IV
{
    /// <summary>
    /// Borderless, top-most dialog that is hidden rather than closed, so the same instance is shown
    /// again with a different entry and calling button each time.
    /// </summary>
    public class Logging2Form : System.Windows.Forms.Form
    {
        /// <summary>
        /// Button that opened the dialog; OK overwrites its Text with the entry's ToString so the
        /// button shows the current setting.
        /// </summary>
        private CustomControls.FancyButton Caller;

        /// <summary>
        /// The logging entry being edited. Show stores the reference it is given, and every handler
        /// writes into it directly. It is null until the first Show, which is why the mode and
        /// checkbox handlers test for null.
        /// </summary>
        private ClassLogging editinglogfeature;
        private System.ComponentModel.IContainer components = null;
        private Label lblLogVariable;
        private Label lblSensor;
        private CustomControls.FancyButton btnOK;
        private Label lblOnlyWhenAverage;
        public CustomControls.SelectionBox sbLogVariable;
        public CustomControls.SelectionBox sbSensor;
        public CustomControls.FancyCheckBox cbOnlyWhenAverage;
        public CustomControls.SelectionBox sbMode;
        private Label lblMode;
        /// <summary>
        /// Only builds the controls; SetupControls must still run to style them and load the mode
        /// list before Show is used.
        /// </summary>
        public Logging2Form()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the sensor list, restores the entry's saved sensor, log variable and averaging
        /// flag into the controls, sets mode visibility for the sensor's configuration, then
        /// displays the form. Each configuration group builds an item list here, and
        /// sbSensor_SelectedIndexChanged builds the same lists. sbLogVariable_SelectedIndexChanged
        /// maps the list indices back to parameters, so a change to one list needs the same change
        /// in all three places.
        /// </summary>
        public void Show(ClassLogging EditingLogFeature, CustomControls.FancyButton Sender)
        {
            // Strings for the log-variable items come from the sensor setup resources and are
            // looked up in ClassGlobal.Culture each time the lists are rebuilt.
            ResourceManager rm = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", Assembly.GetExecutingAssembly());

            Caller = Sender;
            editinglogfeature = EditingLogFeature;

            // The sensor list is rebuilt on every Show, so it reflects the sensors present now;
            // the index is reset so no earlier selection points into the new list.
            sbSensor.Items.Clear();
            sbSensor.SelectedIndex = -1;

            int I;

            // SensorList is read as 16 fixed slots, some of them empty. Only filled slots get an
            // item, so a list index is the count of filled slots before it, not the slot number.
            for (I = 0; I <= 15; I++)
            {
                if (ClassGlobal.SensorList[I] != null)
                {

                        // Names are trimmed for display only; the position in the list, not the
                        // text, links an item to its slot.
                        sbSensor.Items.Add(ClassGlobal.SensorList[I].SensorName.Trim());

                }
            }

            // SL counts filled slots so the saved sensor's slot can be turned into its list index.
            // Example: with slots 0, 3 and 7 filled and the saved sensor in slot 7, SL reaches 3
            // there and index 2 is selected.
            int SL = 0;
            sbSensor.SelectedIndex = -1;

            if (editinglogfeature.MySensor != null)
            {
                for (int slot = 0; slot <= 15; slot++)
                {
                    if (ClassGlobal.SensorList[slot] != null)
                    {
                        SL++;

                        // Sensors are matched by SensorAddress rather than by reference. The loop
                        // does not stop at a match, so if two filled slots share an address the
                        // later one is selected; if none matches, the index stays -1 and the
                        // variable list is cleared below.
                        if (ClassGlobal.SensorList[slot].SensorAddress == editinglogfeature.MySensor.SensorAddress)
                        {
                            sbSensor.SelectedIndex = SL - 1;
                        }
                    }
                }
            }
            else
            {
                // An entry with no sensor is given the only connected sensor automatically. The
                // handler is called directly so MySensor is set and the variable list built before
                // the switch below reads MySensor.CustomConfigs. With zero or several sensors,
                // nothing is selected.
                if (sbSensor.Items.Count == 1)
                {
                    sbSensor.SelectedIndex = 0;
                    sbSensor_SelectedIndexChanged(this,new EventArgs());
                }
            }

            // Reached only with a list selection, which at this point means MySensor is set,
            // either from the entry or by the handler call above.
            if (sbSensor.SelectedIndex > -1)
            {
                sbLogVariable.Items.Clear();
                sbLogVariable.SelectedIndex = -1;

                // Each group of sensor configurations gets its own list of loggable values, and
                // the saved LogVariable is turned back into a list index. A saved parameter that
                // the group does not list leaves the index at -1.
                switch (editinglogfeature.MySensor.CustomConfigs)
                {
                        // Group whose entries may also record in a mode. The list holds seven
                        // items: indices 0 to 5 for the six parameters and 6 for material
                        // temperature.
                        case Sensor.SensorConfig.RTDNoCondLongCable:
                        case Sensor.SensorConfig.RTD2NoCondLongCable:
                        case Sensor.SensorConfig.RTDNoCondLongCableEX:
                        case Sensor.SensorConfig.RTDWithVentUnitLongCableEX:
                        case Sensor.SensorConfig.RTDOPNoCondLongCable:
                        case Sensor.SensorConfig.RTDEXOPwithDO:
                        case Sensor.SensorConfig.RTDEXOPwithDOLoggerOnly:
                        case Sensor.SensorConfig.RTDOnlyEX:
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarDText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarEText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarFText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarAText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarBText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarCText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarJText", ClassGlobal.Culture));
                        
                        // Index order must match the items just added: DO_PERCENT 0, DO_CONC 1,
                        // TEMP 2, VOLTS_EX 3, VOLTS_BAT 4, VOLTS_IN 5.
                        switch (editinglogfeature.LogVariable)
                        {
                            case Sensor.Parameter.DO_PERCENT:
                                sbLogVariable.SelectedIndex = 0;
                                break;
                            case Sensor.Parameter.DO_CONC:
                                sbLogVariable.SelectedIndex = 1;
                                break;
                            case Sensor.Parameter.TEMP:
                                sbLogVariable.SelectedIndex = 2;
                                break;
                            case Sensor.Parameter.VOLTS_EX:
                                sbLogVariable.SelectedIndex = 3;
                                break;
                            case Sensor.Parameter.VOLTS_BAT:
                                sbLogVariable.SelectedIndex = 4;
                                break;
                            case Sensor.Parameter.VOLTS_IN:
                                sbLogVariable.SelectedIndex = 5;
                                break;

                        }

                        // Material temperature is stored as LogVariable DO_PERCENT with
                        // LogMaterialTemperature set. The flag is checked after the switch so it
                        // overrides the index 0 that DO_PERCENT would otherwise give.
                        if (editinglogfeature.LogMaterialTemperature == true)
                        {
                            sbLogVariable.SelectedIndex = 6;
                        }

                        // The mode box shows only for a real parameter, indices 0 to 5; it stays
                        // hidden for material temperature and when nothing matched (-1).
                        lblMode.Visible = (sbLogVariable.SelectedIndex > -1 && sbLogVariable.SelectedIndex < 6);
                        sbMode.Visible = lblMode.Visible;
                        sbMode.SelectedIndex = (editinglogfeature.LogMode == 'F') ? 0 : (editinglogfeature.LogMode == 'V') ? 1 : (editinglogfeature.LogMode == 'E') ? 2 : -1;
                        break;

                    // Same seven items and mapping as the group above, but these configurations
                    // never offer a mode, so the mode box is hidden and cleared.
                    case Sensor.SensorConfig.RTDNoCond:

                    case Sensor.SensorConfig.RTD2NoCond:
                    case Sensor.SensorConfig.RTD2NoCond8M:
                    case Sensor.SensorConfig.RTDNoCond8M:
                    case Sensor.SensorConfig.RTDNoCondStandardEX:
                    case Sensor.SensorConfig.RTDNoCondLoggerOnly:
                    case Sensor.SensorConfig.RTDOPNoCond:
                    case Sensor.SensorConfig.RTDWithVentUnitStandardEX:

                        sbLogVariable.Items.Add(rm.GetString("CBOPVarDText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarEText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarFText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarAText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarBText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarCText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarJText", ClassGlobal.Culture));

                        switch (editinglogfeature.LogVariable)
                        {
                            case Sensor.Parameter.DO_PERCENT:
                                sbLogVariable.SelectedIndex = 0;
                                break;
                            case Sensor.Parameter.DO_CONC:
                                sbLogVariable.SelectedIndex = 1;
                                break;
                            case Sensor.Parameter.TEMP:
                                sbLogVariable.SelectedIndex = 2;
                                break;
                            case Sensor.Parameter.VOLTS_EX:
                                sbLogVariable.SelectedIndex = 3;
                                break;
                            case Sensor.Parameter.VOLTS_BAT:
                                sbLogVariable.SelectedIndex = 4;
                                break;
                            case Sensor.Parameter.VOLTS_IN:
                                sbLogVariable.SelectedIndex = 5;
                                break;
                        }

                        if (editinglogfeature.LogMaterialTemperature == true)
                        {
                            sbLogVariable.SelectedIndex = 6;
                        }

                        lblMode.Visible = false;
                        sbMode.Visible = false;
                        // The mode box keeps its selection between uses of the form, so it is
                        // reset here.
                        sbMode.SelectedIndex = -1;
                        break;

                    // These configurations add two more items, the CBOPVarDText and CBOPVarEText
                    // strings with "2" appended, at indices 7 and 8; these map to ORP2 and pH2.
                    case Sensor.SensorConfig.ORSingle:
                    case Sensor.SensorConfig.ORTwin:
                    case Sensor.SensorConfig.ORTwinWithORP2:
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarDText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarEText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarFText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarAText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarBText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarCText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarJText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarDText", ClassGlobal.Culture) + "2");
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarEText", ClassGlobal.Culture) + "2");

                        switch (editinglogfeature.LogVariable)
                        {
                            case Sensor.Parameter.DO_PERCENT:
                                sbLogVariable.SelectedIndex = 0;
                                break;
                            case Sensor.Parameter.DO_CONC:
                                sbLogVariable.SelectedIndex = 1;
                                break;
                            case Sensor.Parameter.TEMP:
                                sbLogVariable.SelectedIndex = 2;
                                break;
                            case Sensor.Parameter.VOLTS_EX:
                                sbLogVariable.SelectedIndex = 3;
                                break;
                            case Sensor.Parameter.VOLTS_BAT:
                                sbLogVariable.SelectedIndex = 4;
                                break;
                            case Sensor.Parameter.VOLTS_IN:
                                sbLogVariable.SelectedIndex = 5;
                                break;
                            case Sensor.Parameter.ORP2:
                                sbLogVariable.SelectedIndex = 7;
                                break;
                            case Sensor.Parameter.pH2:
                                sbLogVariable.SelectedIndex = 8;
                                break;
                        }

                        if (editinglogfeature.LogMaterialTemperature == true)
                        {
                            sbLogVariable.SelectedIndex = 6;
                        }
                    
                        lblMode.Visible = false;
                        sbMode.Visible = false;
                        sbMode.SelectedIndex = -1;
                        break;

                    // pH sensors have a five-item list without the three voltage items, so the
                    // indices shift: 3 is material temperature and 4 (CBOPVarHText) is pH. A saved
                    // VOLTS_EX, VOLTS_BAT or VOLTS_IN leaves the index at -1 here.
                    case Sensor.SensorConfig.pH1Sensor:
                    case Sensor.SensorConfig.pH2Sensor:
                    case Sensor.SensorConfig.pH2SingleSensor:
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarDText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarEText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarFText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarJText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarHText", ClassGlobal.Culture));

                        switch (editinglogfeature.LogVariable)
                        {
                            case Sensor.Parameter.DO_PERCENT:
                                sbLogVariable.SelectedIndex = 0;
                                break;
                            case Sensor.Parameter.DO_CONC:
                                sbLogVariable.SelectedIndex = 1;
                                break;
                            case Sensor.Parameter.TEMP:
                                sbLogVariable.SelectedIndex = 2;
                                break;
                            // Index 3 is not set by this switch because in this list it is the
                            // material temperature item, set below from the flag.
                            case Sensor.Parameter.pH:
                                sbLogVariable.SelectedIndex = 4;
                                break;
                        }

                        // Index 3 here, not 6, because this list has no voltage items.
                        if (editinglogfeature.LogMaterialTemperature == true)
                        {
                            sbLogVariable.SelectedIndex = 3;
                        }

                        lblMode.Visible = false;
                        sbMode.Visible = false;
                        sbMode.SelectedIndex = -1;
                        break;

                    // Eight items: the common seven plus CBOPVarHText at index 7, which maps to
                    // pH. No mode is offered.
                    case Sensor.SensorConfig.ORP2pH2:
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarDText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarEText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarFText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarAText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarBText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarCText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarJText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarHText", ClassGlobal.Culture));

                        switch (editinglogfeature.LogVariable)
                        {
                            case Sensor.Parameter.DO_PERCENT:
                                sbLogVariable.SelectedIndex = 0;
                                break;
                            case Sensor.Parameter.DO_CONC:
                                sbLogVariable.SelectedIndex = 1;
                                break;
                            case Sensor.Parameter.TEMP:
                                sbLogVariable.SelectedIndex = 2;
                                break;
                            case Sensor.Parameter.VOLTS_EX:
                                sbLogVariable.SelectedIndex = 3;
                                break;
                            case Sensor.Parameter.VOLTS_BAT:
                                sbLogVariable.SelectedIndex = 4;
                                break;
                            case Sensor.Parameter.VOLTS_IN:
                                sbLogVariable.SelectedIndex = 5;
                                break;
                            case Sensor.Parameter.pH:
                                sbLogVariable.SelectedIndex = 7;
                                break;
                        }

                        if (editinglogfeature.LogMaterialTemperature == true)
                        {
                            sbLogVariable.SelectedIndex = 6;
                        }
                        lblMode.Visible = false;
                        sbMode.Visible = false;
                        sbMode.SelectedIndex = -1;
                        break;

                    // Same eight items and mapping as ORP2pH2, but this configuration offers a
                    // mode, as the long-cable group does.
                    case Sensor.SensorConfig.RTDORP2pH2:
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarDText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarEText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarFText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarAText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarBText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarCText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarJText", ClassGlobal.Culture));
                        sbLogVariable.Items.Add(rm.GetString("CBOPVarHText", ClassGlobal.Culture));

                        switch (editinglogfeature.LogVariable)
                        {
                            case Sensor.Parameter.DO_PERCENT:
                                sbLogVariable.SelectedIndex = 0;
                                break;
                            case Sensor.Parameter.DO_CONC:
                                sbLogVariable.SelectedIndex = 1;
                                break;
                            case Sensor.Parameter.TEMP:
                                sbLogVariable.SelectedIndex = 2;
                                break;
                            case Sensor.Parameter.VOLTS_EX:
                                sbLogVariable.SelectedIndex = 3;
                                break;
                            case Sensor.Parameter.VOLTS_BAT:
                                sbLogVariable.SelectedIndex = 4;
                                break;
                            case Sensor.Parameter.VOLTS_IN:
                                sbLogVariable.SelectedIndex = 5;
                                break;
                            case Sensor.Parameter.pH:
                                sbLogVariable.SelectedIndex = 7;
                                break;
                        }

                        if (editinglogfeature.LogMaterialTemperature == true)
                        {
                            sbLogVariable.SelectedIndex = 6;
                        }

                        // Only an upper bound is tested, so the mode box shows for indices 0 to 5
                        // and also when the index is -1. It is hidden for material temperature (6)
                        // and pH (7).
                        lblMode.Visible = (sbLogVariable.SelectedIndex < 6);
                        sbMode.Visible = lblMode.Visible;
                        sbMode.SelectedIndex = (editinglogfeature.LogMode == 'F') ? 0 : (editinglogfeature.LogMode == 'V') ? 1 : (editinglogfeature.LogMode == 'E') ? 2 : -1;
                        break;

                    // Configurations not listed get an empty variable list, leaving nothing for
                    // the user to pick.
                    default:

                        break;

                }
            }
            else
            {
                // With no sensor selected there is nothing to list; the mode box is hidden and
                // cleared.
                sbLogVariable.Items.Clear();                
                sbMode.Visible = false;
                sbMode.SelectedIndex = -1;
            }

            // Restores the averaging flag; from here on the checkbox handler keeps
            // LogWhenAveraging in step with the box.
            cbOnlyWhenAverage.Checked = editinglogfeature.LogWhenAveraging;
            
            // With no arguments this resolves to the inherited Show, not a recursive call to this
            // overload.
            Show();
            
        }

        /// <summary>
        /// Accepts the edits already written into editinglogfeature. Hide rather than Close keeps
        /// the instance and its controls for the next Show. Logging is switched on whenever any
        /// entry is confirmed here.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Caller.Text = editinglogfeature.ToString();
            // Refresh forces an immediate repaint so the new text is drawn on the button straight
            // away.
            Caller.Refresh();
            ClassGlobal.Logging.Enabled = true;
            Hide();
        }

        /// <summary>
        /// Turns the chosen list index back into a SensorList slot, stores that sensor in the entry
        /// and rebuilds the variable list for its configuration. Any earlier variable selection and
        /// mode are dropped, so a changed sensor never carries a parameter index meant for another
        /// configuration.
        /// </summary>
        private void sbSensor_SelectedIndexChanged(object sender, EventArgs e)
        {
            ResourceManager rm = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", Assembly.GetExecutingAssembly());
            // filledSlotIndex counts filled slots as the loop goes; when it equals the list
            // index, the current slot holds the chosen sensor. Example: with slots 0, 3 and 7
            // filled and index 1 chosen, filledSlotIndex reaches 1 at slot 3.
            int filledSlotIndex=-1;

            if (sbSensor.SelectedIndex > -1)
            {
                for (int slot = 0; slot <= 15; slot++)
                {
                    if (ClassGlobal.SensorList[slot] != null)
                    {
                        filledSlotIndex++;

                        if (filledSlotIndex == sbSensor.SelectedIndex)
                        {
                            editinglogfeature.MySensor = ClassGlobal.SensorList[slot];
                            // Setting the loop variable past 15 ends the search at the first
                            // match.
                            slot = 16;
                        }
                    }
                }
            }

            // The variable list and the mode are cleared because the same index means different
            // parameters in different configurations. LogMode is reset to character 0, the value
            // sbMode_SelectedIndexChanged uses for no mode.
            sbLogVariable.Items.Clear();
            sbLogVariable.SelectedIndex = -1;
            sbMode.SelectedIndex = -1;
            editinglogfeature.LogMode = (char)0;

            // These item lists must stay identical to the lists in Show for the same configuration
            // group. With no list selection, MySensor keeps its earlier value and its
            // configuration still decides the list.
            switch (editinglogfeature.MySensor.CustomConfigs)
            {
                case Sensor.SensorConfig.RTDOPNoCondLongCable:
                case Sensor.SensorConfig.RTDEXOPwithDOLoggerOnly:
                case Sensor.SensorConfig.RTDNoCondLongCable:
                case Sensor.SensorConfig.RTD2NoCondLongCable:
                case Sensor.SensorConfig.RTDNoCondLongCableEX:
                case Sensor.SensorConfig.RTDWithVentUnitLongCableEX:
                case Sensor.SensorConfig.RTDEXOPwithDO:
                case Sensor.SensorConfig.RTDOnlyEX:
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarDText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarEText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarFText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarAText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarBText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarCText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarJText", ClassGlobal.Culture));

                    // Unlike Show, this group shows the mode box as soon as the sensor is chosen,
                    // before any variable is picked; picking material temperature later hides it.
                    lblMode.Visible = true;
                    sbMode.Visible = true;
                    break;

                case Sensor.SensorConfig.RTDNoCond:
                case Sensor.SensorConfig.RTD2NoCond:
                case Sensor.SensorConfig.RTD2NoCond8M:
                case Sensor.SensorConfig.RTDNoCond8M:
                case Sensor.SensorConfig.RTDNoCondStandardEX:
                case Sensor.SensorConfig.RTDNoCondLoggerOnly:
                case Sensor.SensorConfig.RTDOPNoCond:
                case Sensor.SensorConfig.RTDWithVentUnitStandardEX:
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarDText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarEText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarFText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarAText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarBText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarCText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarJText", ClassGlobal.Culture));
                    lblMode.Visible = false; 
                    sbMode.Visible = false;
                    break;

                case Sensor.SensorConfig.ORSingle:
                case Sensor.SensorConfig.ORTwin:
                case Sensor.SensorConfig.ORTwinWithORP2:

                    sbLogVariable.Items.Add(rm.GetString("CBOPVarDText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarEText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarFText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarAText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarBText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarCText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarJText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarDText", ClassGlobal.Culture) + "2");
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarEText", ClassGlobal.Culture) + "2");
                    lblMode.Visible = false;
                    sbMode.Visible = false;
                    break;

                case Sensor.SensorConfig.pH1Sensor:
                case Sensor.SensorConfig.pH2Sensor:
                case Sensor.SensorConfig.pH2SingleSensor:
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarDText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarEText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarFText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarJText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarHText", ClassGlobal.Culture));
                    lblMode.Visible = false;
                    sbMode.Visible = false;
                    break;

                case Sensor.SensorConfig.ORP2pH2:
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarDText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarEText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarFText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarAText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarBText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarCText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarJText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarHText", ClassGlobal.Culture));
                    lblMode.Visible = false;
                    sbMode.Visible = false;
                    break;

                case Sensor.SensorConfig.RTDORP2pH2:
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarDText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarEText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarFText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarAText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarBText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarCText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarJText", ClassGlobal.Culture));
                    sbLogVariable.Items.Add(rm.GetString("CBOPVarHText", ClassGlobal.Culture));
                    // RTDORP2pH2 likewise shows the mode box as soon as the sensor is chosen.
                    lblMode.Visible = true;
                    sbMode.Visible = true;
                    break;

                default:

                    break;
            }

            // The variable list was just cleared, so this returns false and OK is disabled until a
            // variable is chosen.
            btnOK.Enabled = CheckDataEntered();
        }

        /// <summary>
        /// Writes the chosen item into the entry's LogVariable and LogMaterialTemperature, using
        /// the same index order Show used to fill the list, and shows or hides the mode box. An
        /// index of -1 changes nothing in the entry.
        /// </summary>
        private void sbLogVariable_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            if (sbLogVariable.SelectedIndex > -1)
            {
                // Cleared first so that only the material temperature item sets it; every other
                // pick leaves it false.
                editinglogfeature.LogMaterialTemperature = false;

                switch (editinglogfeature.MySensor.CustomConfigs)
                {
                    case Sensor.SensorConfig.RTDOPNoCondLongCable:
                    case Sensor.SensorConfig.RTDEXOPwithDOLoggerOnly:
                    case Sensor.SensorConfig.RTDNoCondLongCable:
                    case Sensor.SensorConfig.RTD2NoCondLongCable:
                    case Sensor.SensorConfig.RTDNoCondLongCableEX:
                    case Sensor.SensorConfig.RTDWithVentUnitLongCableEX:
                    case Sensor.SensorConfig.RTDEXOPwithDO:
                    case Sensor.SensorConfig.RTDOnlyEX:

                        // Index 6 stores DO_PERCENT plus the material temperature flag and drops
                        // any mode, since the mode box is hidden for it. Indices outside 0 to 6
                        // fall back to DO_CONC.
                        switch (sbLogVariable.SelectedIndex)
                        {
                            case 0: editinglogfeature.LogVariable = Sensor.Parameter.DO_PERCENT; break;
                            case 1: editinglogfeature.LogVariable = Sensor.Parameter.DO_CONC; break;
                            case 2: editinglogfeature.LogVariable = Sensor.Parameter.TEMP; break;
                            case 3: editinglogfeature.LogVariable = Sensor.Parameter.VOLTS_EX; break;
                            case 4: editinglogfeature.LogVariable = Sensor.Parameter.VOLTS_BAT; break;
                            case 5: editinglogfeature.LogVariable = Sensor.Parameter.VOLTS_IN; break;
                            case 6: editinglogfeature.LogVariable = Sensor.Parameter.DO_PERCENT; editinglogfeature.LogMaterialTemperature = true; editinglogfeature.LogMode = (char)0;sbMode.SelectedIndex = -1; break;
                            default: editinglogfeature.LogVariable = Sensor.Parameter.DO_CONC; break;
                        }
                        // SelectedIndex is at least 0 here, so this shows the mode box for exactly
                        // indices 0 to 5.
                        lblMode.Visible = (sbLogVariable.SelectedIndex < 6);
                        sbMode.Visible = lblMode.Visible;

                        break;

                    case Sensor.SensorConfig.RTDNoCond:

                    case Sensor.SensorConfig.RTD2NoCond:
                    case Sensor.SensorConfig.RTD2NoCond8M:
                    case Sensor.SensorConfig.RTDNoCond8M:
                    case Sensor.SensorConfig.RTDNoCondStandardEX:
                    case Sensor.SensorConfig.RTDNoCondLoggerOnly:
                    case Sensor.SensorConfig.RTDOPNoCond:
                    case Sensor.SensorConfig.RTDWithVentUnitStandardEX:

                        switch (sbLogVariable.SelectedIndex)
                        {
                            case 0: editinglogfeature.LogVariable = Sensor.Parameter.DO_PERCENT; break;
                            case 1: editinglogfeature.LogVariable = Sensor.Parameter.DO_CONC; break;
                            case 2: editinglogfeature.LogVariable = Sensor.Parameter.TEMP; break;
                            case 3: editinglogfeature.LogVariable = Sensor.Parameter.VOLTS_EX; break;
                            case 4: editinglogfeature.LogVariable = Sensor.Parameter.VOLTS_BAT; break;
                            case 5: editinglogfeature.LogVariable = Sensor.Parameter.VOLTS_IN; break;
                            case 6: editinglogfeature.LogVariable = Sensor.Parameter.DO_PERCENT; editinglogfeature.LogMaterialTemperature = true; break;
                            default: editinglogfeature.LogVariable = Sensor.Parameter.DO_CONC; break;
                        }

                        // These configurations never record in a mode, so the mode is cleared on
                        // every pick.
                        lblMode.Visible = false;
                        sbMode.Visible = false;
                        sbMode.SelectedIndex = -1;
                        editinglogfeature.LogMode = (char)0;

                        break;

                    case Sensor.SensorConfig.ORSingle:
                    case Sensor.SensorConfig.ORTwin:
                    case Sensor.SensorConfig.ORTwinWithORP2:

                        // Indices 7 and 8 are the two entries with "2" appended, stored as ORP2
                        // and pH2.
                        switch (sbLogVariable.SelectedIndex)
                        {
                            case 0: editinglogfeature.LogVariable = Sensor.Parameter.DO_PERCENT; break;
                            case 1: editinglogfeature.LogVariable = Sensor.Parameter.DO_CONC; break;
                            case 2: editinglogfeature.LogVariable = Sensor.Parameter.TEMP; break;
                            case 3: editinglogfeature.LogVariable = Sensor.Parameter.VOLTS_EX; break;
                            case 4: editinglogfeature.LogVariable = Sensor.Parameter.VOLTS_BAT; break;
                            case 5: editinglogfeature.LogVariable = Sensor.Parameter.VOLTS_IN; break;
                            case 6: editinglogfeature.LogVariable = Sensor.Parameter.DO_PERCENT; editinglogfeature.LogMaterialTemperature = true; break;
                            case 7: editinglogfeature.LogVariable = Sensor.Parameter.ORP2; break;
                            case 8: editinglogfeature.LogVariable = Sensor.Parameter.pH2; break;
                            default: editinglogfeature.LogVariable = Sensor.Parameter.DO_CONC; break;
                        }

                        lblMode.Visible = false;
                        sbMode.Visible = false;
                        sbMode.SelectedIndex = -1;
                        editinglogfeature.LogMode = (char)0;

                        break;

                    case Sensor.SensorConfig.pH1Sensor:
                    case Sensor.SensorConfig.pH2Sensor:
                    case Sensor.SensorConfig.pH2SingleSensor:

                        // The pH list has no voltage items, so index 3 is material temperature and
                        // 4 is pH, unlike in the other groups.
                        switch (sbLogVariable.SelectedIndex)
                        {
                            case 0: editinglogfeature.LogVariable = Sensor.Parameter.DO_PERCENT; break;
                            case 1: editinglogfeature.LogVariable = Sensor.Parameter.DO_CONC; break;
                            case 2: editinglogfeature.LogVariable = Sensor.Parameter.TEMP; break;
                            case 3: editinglogfeature.LogVariable = Sensor.Parameter.DO_PERCENT; editinglogfeature.LogMaterialTemperature = true; break;
                            case 4: editinglogfeature.LogVariable = Sensor.Parameter.pH; break;
                            default: editinglogfeature.LogVariable = Sensor.Parameter.DO_CONC; break;
                        }

                        lblMode.Visible = false;
                        sbMode.Visible = false;
                        sbMode.SelectedIndex = -1;
                        editinglogfeature.LogMode = (char)0;
                        break;

                    case Sensor.SensorConfig.ORP2pH2:
                        switch (sbLogVariable.SelectedIndex)
                        {
                            case 0: editinglogfeature.LogVariable = Sensor.Parameter.DO_PERCENT; break;
                            case 1: editinglogfeature.LogVariable = Sensor.Parameter.DO_CONC; break;
                            case 2: editinglogfeature.LogVariable = Sensor.Parameter.TEMP; break;
                            case 3: editinglogfeature.LogVariable = Sensor.Parameter.VOLTS_EX; break;
                            case 4: editinglogfeature.LogVariable = Sensor.Parameter.VOLTS_BAT; break;
                            case 5: editinglogfeature.LogVariable = Sensor.Parameter.VOLTS_IN; break;
                            case 6: editinglogfeature.LogVariable = Sensor.Parameter.DO_PERCENT; editinglogfeature.LogMaterialTemperature = true; break;
                            case 7: editinglogfeature.LogVariable = Sensor.Parameter.pH; break;
                            default: editinglogfeature.LogVariable = Sensor.Parameter.DO_CONC; break;
                        }

                        lblMode.Visible = false;
                        sbMode.Visible = false;
                        sbMode.SelectedIndex = -1;
                        editinglogfeature.LogMode = (char)0;
                        break;

                    case Sensor.SensorConfig.RTDORP2pH2:
                        switch (sbLogVariable.SelectedIndex)
                        {
                            case 0: editinglogfeature.LogVariable = Sensor.Parameter.DO_PERCENT; break;
                            case 1: editinglogfeature.LogVariable = Sensor.Parameter.DO_CONC; break;
                            case 2: editinglogfeature.LogVariable = Sensor.Parameter.TEMP; break;
                            case 3: editinglogfeature.LogVariable = Sensor.Parameter.VOLTS_EX; break;
                            case 4: editinglogfeature.LogVariable = Sensor.Parameter.VOLTS_BAT; break;
                            case 5: editinglogfeature.LogVariable = Sensor.Parameter.VOLTS_IN; break;
                            // As in the long-cable group, material temperature drops the mode;
                            // index 7 stores pH and also drops the mode.
                            case 6: editinglogfeature.LogVariable = Sensor.Parameter.DO_PERCENT; editinglogfeature.LogMaterialTemperature = true; editinglogfeature.LogMode = (char)0; sbMode.SelectedIndex = -1; break;
                            case 7: editinglogfeature.LogVariable = Sensor.Parameter.pH; editinglogfeature.LogMode = (char)0; sbMode.SelectedIndex = -1; break;
                            default: editinglogfeature.LogVariable = Sensor.Parameter.DO_CONC; break;
                        }

                        // The mode box shows for indices 0 to 5 and is hidden for material
                        // temperature and pH.
                        lblMode.Visible = (sbLogVariable.SelectedIndex < 6);
                        sbMode.Visible = lblMode.Visible;

                        break;

                    default:

                        break;
                }

                // Recomputed on every pick. The mode is not part of the check, so OK can be
                // enabled with no mode chosen.
                btnOK.Enabled = CheckDataEntered();
            }
        }

        /// <summary>
        /// Maps the mode list's position to the character stored in LogMode: 0 gives 'F', 1 gives
        /// 'V', 2 gives 'E', and anything else, including -1, gives character 0 for no mode. The
        /// order must match the three items SetupControls adds. The null test covers any call made
        /// before the first Show has stored an entry, such as while SetupControls resets the list.
        /// </summary>
        private void sbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (editinglogfeature != null)
            {
                switch (sbMode.SelectedIndex)
                {
                    case 0:
                        editinglogfeature.LogMode = 'F';
                        break;
                    case 1:
                        editinglogfeature.LogMode = 'V';
                        break;
                    case 2:
                        editinglogfeature.LogMode = 'E';
                        break;
                    default:
                        editinglogfeature.LogMode = (char)0;
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the checkbox into LogWhenAveraging as it changes. It is guarded like the mode
        /// handler because SetupControls sets Checked before any entry exists.
        /// </summary>
        private void cbOnlyWhenAverage_CheckChanged(object sender, EventArgs e)
        {
            if (editinglogfeature != null)
            {
                editinglogfeature.LogWhenAveraging = cbOnlyWhenAverage.Checked;
            }
        }

        /// <summary>
        /// The form has no border, so a bevel is drawn by the shared ClassGlobal helper on every
        /// paint.
        /// </summary>
        private void Logging2Form_Paint(object sender, PaintEventArgs e)
        {
            ClassGlobal.DrawFormBevel(sender, e);
        }

        /// <summary>
        /// Styles every control from the ClassGlobal colours and fonts, sets the localized texts
        /// and adds the three mode items, which nothing else in the form adds. It also clears the
        /// sensor and variable lists, hides the mode label and disables OK. It must therefore run
        /// before Show, and running it again resets the dialog's controls.
        /// </summary>
        public void SetupControls()
        {
            ResourceManager rm;

            rm = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmMain.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rm1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rm2 = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rm3 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", Assembly.GetExecutingAssembly());


            BackColor = ClassGlobal.PopupColour;  //default 
            // On Windows CE the mouse pointer is hidden.
            if (ClassGlobal.RunningCE)
            {
                Cursor.Hide();

            }

            //Ok Button
            btnOK.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            // The OK text comes from the shared message-box resources, the field labels from the
            // first sensor setup resource set and the mode items from the second.
            btnOK.Text = rm2.GetString("BtnOKText", ClassGlobal.Culture);
            btnOK.MainColour = ClassGlobal.ButtonColour;
            btnOK.PressedColour = ClassGlobal.ButtonPressedColour;
            btnOK.BackColor = this.BackColor;
            btnOK.BaseColor = this.BackColor;
            btnOK.ForeColor = ClassGlobal.ButtonFontColour;
            // OK starts disabled; only the selection handlers enable it, through CheckDataEntered.
            btnOK.Enabled = false;

            //lblSensor
            lblSensor.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            lblSensor.Text = rm1.GetString("LblSensorNameText", ClassGlobal.Culture);
            lblSensor.ForeColor = ClassGlobal.ControlFontColour;

            //sbSensor
            sbSensor.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            sbSensor.BackColor = this.BackColor;
            sbSensor.BaseColor = this.BackColor;
            sbSensor.MainColour = ClassGlobal.FunctionButtonColour;
            sbSensor.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            // Left empty here; Show refills the sensor list each time.
            sbSensor.Items.Clear();

            //lblLogVariable
            lblLogVariable.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            lblLogVariable.Text = rm1.GetString("LblLogVariableText", ClassGlobal.Culture);
            lblLogVariable.ForeColor = ClassGlobal.ControlFontColour;

            //sbLogVariable
            sbLogVariable.BackColor = this.BackColor;
            sbLogVariable.BaseColor = this.BackColor;
            sbLogVariable.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            sbLogVariable.MainColour = ClassGlobal.FunctionButtonColour;
            sbLogVariable.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            sbLogVariable.Items.Clear();
            sbLogVariable.SelectedIndex = -1;

            //Mode
            lblMode.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            lblMode.Text = rm1.GetString("ModeText", ClassGlobal.Culture);
            lblMode.Visible = false;
            lblMode.ForeColor = ClassGlobal.ControlFontColour;
            lblMode.Enabled = true;

            sbMode.BackColor = this.BackColor;
            sbMode.BaseColor = this.BackColor;
            sbMode.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            sbMode.MainColour = ClassGlobal.FunctionButtonColour;
            sbMode.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            sbMode.Items.Clear();
            // Item order fixes the mapping in sbMode_SelectedIndexChanged: the first item is
            // stored as 'F', the second as 'V' and the third as 'E'.
            sbMode.Items.Add(rm3.GetString("CBAnalogueAText", ClassGlobal.Culture));
            sbMode.Items.Add(rm3.GetString("CBAnalogueBText", ClassGlobal.Culture));
            sbMode.Items.Add(rm3.GetString("CBAnalogueCText", ClassGlobal.Culture));
            sbMode.SelectedIndex = -1;
            sbMode.Enabled = true;
    
            //lblOnlyWhenAverage
            lblOnlyWhenAverage.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            lblOnlyWhenAverage.Text = rm1.GetString("LblOnlyWhenAverageText", ClassGlobal.Culture);
            lblOnlyWhenAverage.ForeColor = ClassGlobal.ControlFontColour;
 
            //cbOnlyWhenAverage
            cbOnlyWhenAverage.Checked = false;
        }

        /// <summary>
        /// Both a sensor and a log variable must be selected; the mode and the averaging flag are
        /// optional.
        /// </summary>
        private bool CheckDataEntered()
        {
            return (sbSensor.SelectedIndex > -1 && sbLogVariable.SelectedIndex > -1);
        }

        /// <summary>
        /// Disposes the designer container if one exists, then lets the base Form release its child
        /// controls.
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
        /// Designer layout for a 400 by 250 borderless, top-most form. It also wires the
        /// SelectedIndexChanged, CheckChanged, Click and Paint handlers, so renaming a handler
        /// means updating it here.
        /// </summary>
        private void InitializeComponent()
        {
            this.sbLogVariable = new CustomControls.SelectionBox();
            this.sbSensor = new CustomControls.SelectionBox();
            this.lblLogVariable = new System.Windows.Forms.Label();
            this.lblSensor = new System.Windows.Forms.Label();
            this.btnOK = new CustomControls.FancyButton();
            this.cbOnlyWhenAverage = new CustomControls.FancyCheckBox();
            this.lblOnlyWhenAverage = new System.Windows.Forms.Label();
            this.sbMode = new CustomControls.SelectionBox();
            this.lblMode = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // sbLogVariable
            // 
            this.sbLogVariable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sbLogVariable.Location = new System.Drawing.Point(192, 56);
            this.sbLogVariable.Name = "sbLogVariable";
            this.sbLogVariable.Size = new System.Drawing.Size(195, 30);
            this.sbLogVariable.TabIndex = 106;
            this.sbLogVariable.SelectedIndexChanged += new System.EventHandler(this.sbLogVariable_SelectedIndexChanged);
            // 
            // sbSensor
            // 
            this.sbSensor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sbSensor.Location = new System.Drawing.Point(192, 12);
            this.sbSensor.Name = "sbSensor";
            this.sbSensor.Size = new System.Drawing.Size(195, 30);
            this.sbSensor.TabIndex = 104;
            this.sbSensor.SelectedIndexChanged += new System.EventHandler(this.sbSensor_SelectedIndexChanged);
            // 
            // lblLogVariable
            // 
            this.lblLogVariable.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblLogVariable.Location = new System.Drawing.Point(14, 58);
            this.lblLogVariable.Name = "lblLogVariable";
            this.lblLogVariable.Size = new System.Drawing.Size(172, 28);
            this.lblLogVariable.Text = "lblLogVariable";
            // 
            // lblSensor
            // 
            this.lblSensor.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblSensor.Location = new System.Drawing.Point(14, 12);
            this.lblSensor.Name = "lblSensor";
            this.lblSensor.Size = new System.Drawing.Size(172, 28);
            this.lblSensor.Text = "lblSensor";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnOK.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnOK.BorderColor = System.Drawing.Color.Black;
            this.btnOK.CornerSize = new System.Drawing.Size(30, 30);
            this.btnOK.HoldDownRepeatAction = false;
            this.btnOK.Location = new System.Drawing.Point(241, 153);
            this.btnOK.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnOK.Name = "btnOK";
            this.btnOK.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnOK.RepeatActionSpeed = 0;
            this.btnOK.Size = new System.Drawing.Size(146, 83);
            this.btnOK.TabIndex = 101;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // cbOnlyWhenAverage
            // 
            this.cbOnlyWhenAverage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbOnlyWhenAverage.BaseColour = System.Drawing.Color.PaleGoldenrod;
            this.cbOnlyWhenAverage.BorderColour = System.Drawing.Color.DarkBlue;
            this.cbOnlyWhenAverage.Checked = false;
            this.cbOnlyWhenAverage.Location = new System.Drawing.Point(192, 139);
            this.cbOnlyWhenAverage.MainColour = System.Drawing.Color.White;
            this.cbOnlyWhenAverage.Name = "cbOnlyWhenAverage";
            this.cbOnlyWhenAverage.Size = new System.Drawing.Size(35, 35);
            this.cbOnlyWhenAverage.TabIndex = 113;
            this.cbOnlyWhenAverage.TickColour = System.Drawing.Color.LimeGreen;
            this.cbOnlyWhenAverage.CheckChanged += new System.EventHandler(this.cbOnlyWhenAverage_CheckChanged);
            // 
            // lblOnlyWhenAverage
            // 
            this.lblOnlyWhenAverage.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblOnlyWhenAverage.Location = new System.Drawing.Point(14, 139);
            this.lblOnlyWhenAverage.Name = "lblOnlyWhenAverage";
            this.lblOnlyWhenAverage.Size = new System.Drawing.Size(172, 83);
            this.lblOnlyWhenAverage.Text = "lblOnlyWhenAverage";
            // 
            // sbMode
            // 
            this.sbMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sbMode.Location = new System.Drawing.Point(285, 98);
            this.sbMode.Name = "sbMode";
            this.sbMode.Size = new System.Drawing.Size(102, 30);
            this.sbMode.TabIndex = 125;
            this.sbMode.SelectedIndexChanged += new System.EventHandler(this.sbMode_SelectedIndexChanged);
            // 
            // lblMode
            // 
            this.lblMode.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblMode.Location = new System.Drawing.Point(14, 100);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(172, 28);
            this.lblMode.Text = "lblMode";
            // 
            // Logging2Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Goldenrod;
            this.ClientSize = new System.Drawing.Size(400, 250);
            this.ControlBox = false;
            this.Controls.Add(this.sbMode);
            this.Controls.Add(this.lblMode);
            this.Controls.Add(this.cbOnlyWhenAverage);
            this.Controls.Add(this.lblOnlyWhenAverage);
            this.Controls.Add(this.sbLogVariable);
            this.Controls.Add(this.sbSensor);
            this.Controls.Add(this.lblLogVariable);
            this.Controls.Add(this.lblSensor);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(20, 12);
            this.Name = "Logging2Form";
            this.Text = "Logging2Form";
            this.TopMost = true;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Logging2Form_Paint);
            this.ResumeLayout(false);

        }
    }
}
