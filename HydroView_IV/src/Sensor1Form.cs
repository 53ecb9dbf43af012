/*
 * Lets an engineer choose, for each of a sensor's two analogue outputs, which measured variable it
 * carries and, on some sensor types, its output mode, and writes every change to the sensor as
 * soon as it is made. SetupControls styles the page and rebuilds the mode lists, and
 * ReadSensorConfig then fills the variable lists for the current sensor type, asks the sensor for
 * its present settings and shows them. The selection-change handlers turn the chosen list position
 * into a numeric code, store it in the shared SensorWriteData and start a thread that runs
 * WriteSensorConfig. The readingconfig flag is shared by all of these, so selections made while
 * loading produce no writes. Both directions rely on the list order built in ReadSensorConfig
 * matching the code tables in the handlers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;                 // For ArrayList
using System.Threading;
using System.Resources;
using System.Reflection;
using HydroView_IV.Classes;
using Ionic.Zip;
using GraphControl;
using HydroLinkProtocol;

namespace HydroView_IV
{
    /// <summary>
    /// Page one of a three-page analogue output setup sequence. The sensor being configured is
    /// always ClassGlobal.SensorList[ClassGlobal.ConfigSensor], and the page's behaviour is chosen
    /// by that sensor's CustomConfigs value.
    /// </summary>
    public class Sensor1Form : System.Windows.Forms.Form
    {
        /// <summary>
        /// Guard flag. While it is true, the four SelectedIndexChanged handlers do nothing, so
        /// filling or selecting list items from code does not send writes to the sensor.
        /// SetupControls and ReadSensorConfig set it at the start of their work and clear it at the
        /// end.
        /// </summary>
        private bool readingconfig = false;

        // Data for thread updates
        private ClassGlobal._SensorWriteData SensorWriteData;

        /// <summary>
        /// Disposed in Dispose when not null. InitializeComponent never assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private CustomControls.FancyButton btnMenu;
        private System.Windows.Forms.Label lblOPVar1;
        private CustomControls.FancyButton btnNext;
        /// <summary>
        /// Variable list for output 1. Its items are rebuilt by ReadSensorConfig to suit the sensor
        /// type. SelectedIndex is a position in that list, and the handlers translate it into the
        /// code sent to the sensor.
        /// </summary>
        private CustomControls.SelectionBox sbOPVar1;
        private ucTitleBar tbTitle;
        /// <summary>
        /// Mode list for output 1. It holds three items, and positions 0, 1 and 2 stand for the
        /// mode characters 'F', 'V' and 'E' held on the sensor object. It is shown only for the
        /// sensor types and variables that the handlers and ReadSensorConfig allow.
        /// </summary>
        private CustomControls.SelectionBox sbOPMode1;
        private CustomControls.SelectionBox sbOPVar2;
        private System.Windows.Forms.Label lblOPVar2;
        private CustomControls.SelectionBox sbOPMode2;

        /// <summary>
        /// Only creates and places the controls. Colours, fonts, texts and the mode items come from
        /// SetupControls, and the list contents and current values come from ReadSensorConfig.
        /// </summary>
        public Sensor1Form()
        {
            InitializeComponent();
            // Under Mono a form gets its window only when first shown; the read threads Invoke on it before.
            CreateHandle();
        }

        /// <summary>
        /// Goes back to the shared sensor menu form held in ClassGlobal. Nothing is written here,
        /// because each change was already sent when it was selected.
        /// </summary>
        private void btnMenu_Click(object sender, System.EventArgs e)
        {
            Hide();
            ClassGlobal.SensorMenu.Show();
        }

        /// <summary>
        /// Before moving to the next page (ClassGlobal.Sensor1a), decides whether that page's
        /// moisture boxes may be edited. They are enabled when at least one output carries one of
        /// the variables listed below for the sensor type, and only when the current user is an
        /// Engineer.
        /// </summary>
        private void btnNext_Click(object sender, System.EventArgs e)
        {
            bool AnalogueOutput_Enable = false;
            // The positions checked here must match the list order built in ReadSensorConfig. For
            // the Moisture types, position 2 is the CBOPVarH item (code "7"). For FNC and FNC_LW,
            // positions 0, 1 and 4 are the B, C and H items. For every other type, positions 0 and
            // 1 are the B and C items.
            switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
            {
                case SensorClass.Sensor.SensorConfig.Moisture:
                case SensorClass.Sensor.SensorConfig.Moisture_Pressure_Temperature:
                case SensorClass.Sensor.SensorConfig.Moisture_M32:
                    // Example: with a Moisture sensor, output 1 at position 2 and output 2 at
                    // position 0, the first test is true, so the flag is set.
                    AnalogueOutput_Enable = (sbOPVar1.SelectedIndex == 2) || (sbOPVar2.SelectedIndex == 2);
                    break;
                case SensorClass.Sensor.SensorConfig.FNC:
                case SensorClass.Sensor.SensorConfig.FNC_LW:
                    AnalogueOutput_Enable = ((sbOPVar1.SelectedIndex == 0) || (sbOPVar1.SelectedIndex == 1) || (sbOPVar1.SelectedIndex == 4) ||
                                             (sbOPVar2.SelectedIndex == 0) || (sbOPVar2.SelectedIndex == 1) || (sbOPVar2.SelectedIndex == 4));
                    break;
                default:
                    // The default branch also covers the Current, Single_Volt, Resistance, LW,
                    // Baroflex and Rain types. An output with no selection has SelectedIndex -1,
                    // so it never matches.
                    AnalogueOutput_Enable = ((sbOPVar1.SelectedIndex == 0) || (sbOPVar1.SelectedIndex == 1) ||
                                             (sbOPVar2.SelectedIndex == 0) || (sbOPVar2.SelectedIndex == 1));
                    break;
            }

            // Even when an output qualifies, a user below Engineer level still gets the boxes
            // disabled, because the argument is the access-level test.
            if (AnalogueOutput_Enable == true)
            {
                ClassGlobal.Sensor1a.EnableMoistureBoxes(ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            }
            else
            {
                ClassGlobal.Sensor1a.EnableMoistureBoxes(false);
            }

            // Hides this page rather than closing it, so the form and its selections are still
            // there when the user comes back from the next page.
            Visible = false;
            ClassGlobal.Sensor1a.Show();
        }

        private void losefocus(object sender, System.EventArgs e)
        {
            // Move focus somewhere else
            btnMenu.Focus();
        }

        /// <summary>
        /// Sends the newly chosen variable for output 1 to the sensor. It fills SensorWriteData
        /// with the label text, the ConfigOutputVariable parameter, the sending control and a code
        /// taken from the list position, and then starts a thread that runs WriteSensorConfig. The
        /// mode-1 handler calls this method as well, so that a mode change also leads to a write.
        /// </summary>
        private void sbOPVar1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Skipped while readingconfig is set. Without this check, the items and selection that
            // ReadSensorConfig or SetupControls put into the list would be written straight back
            // to the sensor.
            if (readingconfig == false)
            {
                // SensorWriteData is one field shared by both outputs and both mode handlers. It
                // is filled just before each thread is started, and the thread reads it when it
                // runs.
                SensorWriteData.ParamName = lblOPVar1.Text;
                SensorWriteData.ParamType = SensorClass.Sensor.Parameter.ConfigOutputVariable;
                SensorWriteData.senderControl = sbOPVar1;

                // The mode box is hidden first. Only the LW-type and FNC_LW branches below show it
                // again, and only for variables that carry a mode. For every other sensor type it
                // stays hidden.
                sbOPMode1.Visible = false;
                sbOPMode1.Enabled = true;

                // The position-to-code table depends on the sensor type, because each type gets a
                // different item list in ReadSensorConfig. Each table here is the reverse of the
                // display-index table in ReadSensorConfig for the same type. For example, with a
                // Current sensor, position 4 (the CBOPVarK item) gives "12", and reading back code
                // 12 gives position 4.
                switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                {
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency:
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_hPa:
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_psi:
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_bar:
                    case SensorClass.Sensor.SensorConfig.Rain:
                    // The default label shares this branch, so any sensor type not named in the
                    // switch uses the five-item table: positions 0 to 4 give "1", "2", "4", "5"
                    // and "9".
                    default:
                        switch (sbOPVar1.SelectedIndex)
                        {
                            case 0: SensorWriteData.ParamValue = "1"; break;
                            case 1: SensorWriteData.ParamValue = "2"; break;
                            case 2: SensorWriteData.ParamValue = "4"; break;
                            case 3: SensorWriteData.ParamValue = "5"; break;
                            case 4: SensorWriteData.ParamValue = "9"; break;
                            // Reached when nothing is selected (SelectedIndex -1) or when the
                            // position is past the table. In that case "-1" is what gets written.
                            default: SensorWriteData.ParamValue = "-1"; break;
                        }
                        break;

                    // These types have a sixth item, a second CBOPVarE entry with " 2" added to
                    // its text. It sits at position 4 and gives code "11", which moves code "9" to
                    // position 5.
                    case SensorClass.Sensor.SensorConfig.Single_Volt:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_25_V:
                    case SensorClass.Sensor.SensorConfig.Resistance:
                    case SensorClass.Sensor.SensorConfig.Resistance_in_3_5_K:
                        switch (sbOPVar1.SelectedIndex)
                        {
                            case 0: SensorWriteData.ParamValue = "1"; break;
                            case 1: SensorWriteData.ParamValue = "2"; break;
                            case 2: SensorWriteData.ParamValue = "4"; break;
                            case 3: SensorWriteData.ParamValue = "5"; break;
                            case 4: SensorWriteData.ParamValue = "11"; break;
                            case 5: SensorWriteData.ParamValue = "9"; break;
                            default: SensorWriteData.ParamValue = "-1"; break;
                        }
                        break;
                    
                    // Current adds the K and L items at positions 4 and 5 (codes "12" and "13").
                    // This moves code "9" to position 6. Current has no mode box here, unlike the
                    // LW types that follow.
                    case SensorClass.Sensor.SensorConfig.Current:
                        switch (sbOPVar1.SelectedIndex)
                        {
                            case 0: SensorWriteData.ParamValue = "1"; break;
                            case 1: SensorWriteData.ParamValue = "2"; break;
                            case 2: SensorWriteData.ParamValue = "4"; break;
                            case 3: SensorWriteData.ParamValue = "5"; break;
                            case 4: SensorWriteData.ParamValue = "12"; break;
                            case 5: SensorWriteData.ParamValue = "13"; break;
                            case 6: SensorWriteData.ParamValue = "9"; break;
                            default: SensorWriteData.ParamValue = "-1"; break;
                        }
                        break;

                    // The same seven-item table as Current. Every code except "9" also makes the
                    // mode box visible again, so a mode can be chosen for those variables.
                    case SensorClass.Sensor.SensorConfig.Current_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_25_V_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_100_V_LW:
                    case SensorClass.Sensor.SensorConfig.Resistance_LW:
                    case SensorClass.Sensor.SensorConfig.Resistance_in_3_5_K_LW:
                    case SensorClass.Sensor.SensorConfig.Current_LW_Custom:
                    case SensorClass.Sensor.SensorConfig.Current_LW_Single_Output:
                        switch (sbOPVar1.SelectedIndex)
                        {
                            case 0: SensorWriteData.ParamValue = "1"; sbOPMode1.Visible = true; break;
                            case 1: SensorWriteData.ParamValue = "2"; sbOPMode1.Visible = true; break;
                            case 2: SensorWriteData.ParamValue = "4"; sbOPMode1.Visible = true; break;
                            case 3: SensorWriteData.ParamValue = "5"; sbOPMode1.Visible = true; break;
                            case 4: SensorWriteData.ParamValue = "12"; sbOPMode1.Visible = true; break;
                            case 5: SensorWriteData.ParamValue = "13"; sbOPMode1.Visible = true; break;
                            case 6: SensorWriteData.ParamValue = "9"; break;
                            default: SensorWriteData.ParamValue = "-1"; break;
                        }
                        break;

                    // The Moisture lists start at the E item, so position 0 gives "4" rather than
                    // "1". Position 2 gives "7", which is the position btnNext_Click checks.
                    case SensorClass.Sensor.SensorConfig.Moisture:
                    case SensorClass.Sensor.SensorConfig.Moisture_Pressure_Temperature:
                        switch (sbOPVar1.SelectedIndex)
                        {
                            case 0: SensorWriteData.ParamValue = "4"; break;
                            case 1: SensorWriteData.ParamValue = "5"; break;
                            case 2: SensorWriteData.ParamValue = "7"; break;
                            case 3: SensorWriteData.ParamValue = "9"; break;
                            default: SensorWriteData.ParamValue = "-1"; break;
                        }
                        break;

                    // Moisture_M32 places K and L (codes "12" and "13") between H and J. Its last
                    // item, J, sits at position 5 and gives "9".
                    case SensorClass.Sensor.SensorConfig.Moisture_M32:
                        switch (sbOPVar1.SelectedIndex)
                        {
                            case 0: SensorWriteData.ParamValue = "4"; break;
                            case 1: SensorWriteData.ParamValue = "5"; break;
                            case 2: SensorWriteData.ParamValue = "7"; break;
                            case 3: SensorWriteData.ParamValue = "12"; break;
                            case 4: SensorWriteData.ParamValue = "13"; break;
                            case 5: SensorWriteData.ParamValue = "9"; break;
                            default: SensorWriteData.ParamValue = "-1"; break;
                        }
                        break;

                    // FNC has six items: B, C, E, F, H and J. H at position 4 gives "7", and J at
                    // position 5 gives "9".
                    case SensorClass.Sensor.SensorConfig.FNC:
                        switch (sbOPVar1.SelectedIndex)
                        {
                            case 0: SensorWriteData.ParamValue = "1"; break;
                            case 1: SensorWriteData.ParamValue = "2"; break;
                            case 2: SensorWriteData.ParamValue = "4"; break;
                            case 3: SensorWriteData.ParamValue = "5"; break;
                            case 4: SensorWriteData.ParamValue = "7"; break;
                            case 5: SensorWriteData.ParamValue = "9"; break;
                            default: SensorWriteData.ParamValue = "-1"; break;
                        }
                        break;

                    // FNC_LW has eight items. The mode box is shown for every code except "7" (H,
                    // position 4) and "9" (J, position 7). ReadSensorConfig uses the same rule
                    // when it decides whether to show the mode box.
                    case SensorClass.Sensor.SensorConfig.FNC_LW:
                        switch (sbOPVar1.SelectedIndex)
                        {
                            case 0: SensorWriteData.ParamValue = "1"; sbOPMode1.Visible = true; break;
                            case 1: SensorWriteData.ParamValue = "2"; sbOPMode1.Visible = true; break;
                            case 2: SensorWriteData.ParamValue = "4"; sbOPMode1.Visible = true; break;
                            case 3: SensorWriteData.ParamValue = "5"; sbOPMode1.Visible = true; break;
                            case 4: SensorWriteData.ParamValue = "7"; break;
                            case 5: SensorWriteData.ParamValue = "12"; sbOPMode1.Visible = true; break;
                            case 6: SensorWriteData.ParamValue = "13"; sbOPMode1.Visible = true; break;
                            case 7: SensorWriteData.ParamValue = "9"; break;
                            default: SensorWriteData.ParamValue = "-1"; break;
                        }
                        break;

                }
                // The write runs on its own thread, so the touch screen stays responsive while the
                // link is busy. Each change starts a new thread, and each one sends whatever
                // SensorWriteData holds at the moment it runs.
                ClassGlobal._SensorWriteData data = SensorWriteData;
                Thread WriteSensorConfig_t = new Thread(delegate() { WriteSensorConfig(data); });
                WriteSensorConfig_t.Start();
            }
        }

        /// <summary>
        /// The output 2 version of sbOPVar1_SelectedIndexChanged. It uses the same per-type code
        /// tables but writes the ConfigOutput2Variable parameter, names lblOPVar2 and sbOPVar2, and
        /// shows or hides sbOPMode2.
        /// </summary>
        private void sbOPVar2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Skipped while readingconfig is set, for the same reason as for output 1.
            // ReadSensorConfig sets the selection of this list from code.
            if (readingconfig == false)
            {
                SensorWriteData.ParamName = lblOPVar2.Text;
                SensorWriteData.ParamType = SensorClass.Sensor.Parameter.ConfigOutput2Variable;
                SensorWriteData.senderControl = sbOPVar2;

                // Hidden first and shown again only by the LW-type and FNC_LW cases. This keeps
                // the mode box's visibility in step with the chosen variable.
                sbOPMode2.Visible = false;
                sbOPMode2.Enabled = true;

                // Must stay identical to the output 1 tables and to the list order in
                // ReadSensorConfig. Both outputs receive the same items for a given sensor type.
                switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                {
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency:
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_hPa:
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_psi:
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_bar:
                    case SensorClass.Sensor.SensorConfig.Rain:
                    // The default label shares the five-item table, so unlisted sensor types map
                    // positions 0 to 4 to "1", "2", "4", "5" and "9".
                    default:
                        switch (sbOPVar2.SelectedIndex)
                        {
                            case 0: SensorWriteData.ParamValue = "1"; break;
                            case 1: SensorWriteData.ParamValue = "2"; break;
                            case 2: SensorWriteData.ParamValue = "4"; break;
                            case 3: SensorWriteData.ParamValue = "5"; break;
                            case 4: SensorWriteData.ParamValue = "9"; break;
                            default: SensorWriteData.ParamValue = "-1"; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.Single_Volt:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_25_V:
                    case SensorClass.Sensor.SensorConfig.Resistance:
                    case SensorClass.Sensor.SensorConfig.Resistance_in_3_5_K:
                        switch (sbOPVar2.SelectedIndex)
                        {
                            case 0: SensorWriteData.ParamValue = "1"; break;
                            case 1: SensorWriteData.ParamValue = "2"; break;
                            case 2: SensorWriteData.ParamValue = "4"; break;
                            case 3: SensorWriteData.ParamValue = "5"; break;
                            case 4: SensorWriteData.ParamValue = "11"; break;
                            case 5: SensorWriteData.ParamValue = "9"; break;
                            default: SensorWriteData.ParamValue = "-1"; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.Current:
                        switch (sbOPVar2.SelectedIndex)
                        {
                            case 0: SensorWriteData.ParamValue = "1"; break;
                            case 1: SensorWriteData.ParamValue = "2"; break;
                            case 2: SensorWriteData.ParamValue = "4"; break;
                            case 3: SensorWriteData.ParamValue = "5"; break;
                            case 4: SensorWriteData.ParamValue = "12"; break;
                            case 5: SensorWriteData.ParamValue = "13"; break;
                            case 6: SensorWriteData.ParamValue = "9"; break;
                            default: SensorWriteData.ParamValue = "-1"; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.Current_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_25_V_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_100_V_LW:
                    case SensorClass.Sensor.SensorConfig.Resistance_LW:
                    case SensorClass.Sensor.SensorConfig.Resistance_in_3_5_K_LW:
                    case SensorClass.Sensor.SensorConfig.Current_LW_Custom:
                    case SensorClass.Sensor.SensorConfig.Current_LW_Single_Output:
                        // For LW types, picking the last item (code "9") is the only choice here
                        // that leaves sbOPMode2 hidden.
                        switch (sbOPVar2.SelectedIndex)
                        {
                            case 0: SensorWriteData.ParamValue = "1"; sbOPMode2.Visible = true; break;
                            case 1: SensorWriteData.ParamValue = "2"; sbOPMode2.Visible = true; break;
                            case 2: SensorWriteData.ParamValue = "4"; sbOPMode2.Visible = true; break;
                            case 3: SensorWriteData.ParamValue = "5"; sbOPMode2.Visible = true; break;
                            case 4: SensorWriteData.ParamValue = "12"; sbOPMode2.Visible = true; break;
                            case 5: SensorWriteData.ParamValue = "13"; sbOPMode2.Visible = true; break;
                            case 6: SensorWriteData.ParamValue = "9"; break;
                            default: SensorWriteData.ParamValue = "-1"; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.Moisture:
                    case SensorClass.Sensor.SensorConfig.Moisture_Pressure_Temperature:
                        switch (sbOPVar2.SelectedIndex)
                        {
                            case 0: SensorWriteData.ParamValue = "4"; break;
                            case 1: SensorWriteData.ParamValue = "5"; break;
                            case 2: SensorWriteData.ParamValue = "7"; break;
                            case 3: SensorWriteData.ParamValue = "9"; break;
                            default: SensorWriteData.ParamValue = "-1"; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.Moisture_M32:
                        switch (sbOPVar2.SelectedIndex)
                        {
                            case 0: SensorWriteData.ParamValue = "4"; break;
                            case 1: SensorWriteData.ParamValue = "5"; break;
                            case 2: SensorWriteData.ParamValue = "7"; break;
                            case 3: SensorWriteData.ParamValue = "12"; break;
                            case 4: SensorWriteData.ParamValue = "13"; break;
                            case 5: SensorWriteData.ParamValue = "9"; break;
                            default: SensorWriteData.ParamValue = "-1"; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.FNC:
                        switch (sbOPVar2.SelectedIndex)
                        {
                            case 0: SensorWriteData.ParamValue = "1"; break;
                            case 1: SensorWriteData.ParamValue = "2"; break;
                            case 2: SensorWriteData.ParamValue = "4"; break;
                            case 3: SensorWriteData.ParamValue = "5"; break;
                            case 4: SensorWriteData.ParamValue = "7"; break;
                            case 5: SensorWriteData.ParamValue = "9"; break;
                            default: SensorWriteData.ParamValue = "-1"; break;
                        }
                        break;

                    // For FNC_LW, codes "7" and "9" leave the mode box hidden. Every other code
                    // shows it.
                    case SensorClass.Sensor.SensorConfig.FNC_LW:
                        switch (sbOPVar2.SelectedIndex)
                        {
                            case 0: SensorWriteData.ParamValue = "1"; sbOPMode2.Visible = true; break;
                            case 1: SensorWriteData.ParamValue = "2"; sbOPMode2.Visible = true; break;
                            case 2: SensorWriteData.ParamValue = "4"; sbOPMode2.Visible = true; break;
                            case 3: SensorWriteData.ParamValue = "5"; sbOPMode2.Visible = true; break;
                            case 4: SensorWriteData.ParamValue = "7"; break;
                            case 5: SensorWriteData.ParamValue = "12"; sbOPMode2.Visible = true; break;
                            case 6: SensorWriteData.ParamValue = "13"; sbOPMode2.Visible = true; break;
                            case 7: SensorWriteData.ParamValue = "9"; break;
                            default: SensorWriteData.ParamValue = "-1"; break;
                        }
                        break;
                }
                // Same threading as output 1. The thread shares SensorWriteData with any write
                // started by the other handlers.
                ClassGlobal._SensorWriteData data = SensorWriteData;
                Thread WriteSensorConfig_t = new Thread(delegate() { WriteSensorConfig(data); });
                WriteSensorConfig_t.Start();
            }
        }

        /// <summary>
        /// Stores the chosen mode character on the shared sensor object, then re-runs the output 1
        /// variable handler. That handler fills SensorWriteData and starts a write thread for
        /// output 1.
        /// </summary>
        private void sbOPMode1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (readingconfig == false)
            {
                // Position 0 gives 'F', 1 gives 'V' and 2 gives 'E'. With no selection (-1), no
                // case matches, the stored mode is left as it was, and a write is still started.
                switch (sbOPMode1.SelectedIndex)
                {
                    case 0: ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputMode = 'F'; break;
                    case 1: ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputMode = 'V'; break;
                    case 2: ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputMode = 'E'; break;
                }
                // The call passes the mode box as sender, but the variable handler sets
                // senderControl to sbOPVar1 regardless. As a side effect, it also resets the mode
                // box's visibility and Enabled state from the current variable.
                sbOPVar1_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// The output 2 version of the mode handler. It sets ConfigOutput2Mode using the same F/V/E
        /// order and then re-runs the output 2 variable handler.
        /// </summary>
        private void sbOPMode2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (readingconfig == false)
            {
                switch (sbOPMode2.SelectedIndex)
                {
                    case 0: ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutput2Mode = 'F'; break;
                    case 1: ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutput2Mode = 'V'; break;
                    case 2: ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutput2Mode = 'E'; break;
                }
                sbOPVar2_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// Applies the global colours, fonts and localized texts, and rebuilds the two mode lists.
        /// It touches the controls directly, so it must run on the UI thread. It is meant to run
        /// before ReadSensorConfig, which fills the variable lists this method leaves alone.
        /// </summary>
        public void SetupControls()
        {
            ResourceManager Language1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", Assembly.GetExecutingAssembly());
            // The mode item texts come from the string resources of the FrmSensorConfig3 page.
            // Only the page titles and labels come from this page's resources.
            ResourceManager Language3 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", Assembly.GetExecutingAssembly());

            BackColor = ClassGlobal.FormColour;
            // On Windows CE the mouse cursor is hidden, since the panel is driven by touch.
            if (ClassGlobal.RunningCE)
            {
                Cursor.Hide();
            }

            // Set before the mode lists are cleared and refilled below, because those changes can
            // raise SelectedIndexChanged. Without it, the mode handlers would write to the sensor
            // during setup.
            readingconfig = true;
            tbTitle.BackColor = BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            // The title is suffixed " (1)" and marked as page 1 of 3 in the title bar.
            tbTitle.Text = Language1.GetString("GBAnalogueOutputText", ClassGlobal.Culture) + " (1)";
            tbTitle.PageCount = 3;
            tbTitle.PageNumber = 1;

            btnMenu.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMenu.Text = Language1.GetString("BtnMenuText", ClassGlobal.Culture);
            btnMenu.MainColour = ClassGlobal.ButtonColour;
            btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = ClassGlobal.FormColour;
            btnMenu.BaseColor = ClassGlobal.FormColour;
            btnMenu.ForeColor = ClassGlobal.ButtonFontColour;

            btnNext.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnNext.Text = Language1.GetString("BtnNextText", ClassGlobal.Culture);
            btnNext.MainColour = ClassGlobal.ButtonColour;
            btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = ClassGlobal.FormColour;
            btnNext.BaseColor = ClassGlobal.FormColour;
            btnNext.ForeColor = ClassGlobal.ButtonFontColour;

            lblOPVar1.Text = Language1.GetString("LblOutputVariable1Text", ClassGlobal.Culture);
            lblOPVar1.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblOPVar1.ForeColor = ClassGlobal.ControlFontColour;
            // Both output labels are greyed out for any user below Engineer level.
            lblOPVar1.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            sbOPVar1.BackColor = BackColor;
            sbOPVar1.BaseColor = BackColor;
            sbOPVar1.MainColour = ClassGlobal.ButtonColour;
            sbOPVar1.PressedColour = ClassGlobal.ButtonPressedColour;
            sbOPVar1.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);

            sbOPMode1.BackColor = BackColor;
            sbOPMode1.BaseColor = BackColor;
            sbOPMode1.MainColour = ClassGlobal.ButtonColour;
            sbOPMode1.PressedColour = ClassGlobal.ButtonPressedColour;
            sbOPMode1.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);

            // The current mode selection is saved before Clear and put back after the three items
            // are re-added. Switching language therefore keeps the chosen position. A box that had
            // no selection stays at -1.
            int tempmodeindex = sbOPMode1.SelectedIndex;
            sbOPMode1.Items.Clear();
            sbOPMode1.Items.Add(Language3.GetString("CBAnalogueAText", ClassGlobal.Culture));
            sbOPMode1.Items.Add(Language3.GetString("CBAnalogueBText", ClassGlobal.Culture));
            sbOPMode1.Items.Add(Language3.GetString("CBAnalogueCText", ClassGlobal.Culture));
            sbOPMode1.SelectedIndex = tempmodeindex;
            // The mode box is editable only by an Engineer. The variable handlers later set
            // Enabled to true when the user changes a variable.
            sbOPMode1.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            lblOPVar2.Text = Language1.GetString("LblOutputVariable2Text", ClassGlobal.Culture);
            lblOPVar2.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblOPVar2.ForeColor = ClassGlobal.ControlFontColour;
            lblOPVar2.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            sbOPVar2.BackColor = BackColor;
            sbOPVar2.BaseColor = BackColor;
            sbOPVar2.MainColour = ClassGlobal.ButtonColour;
            sbOPVar2.PressedColour = ClassGlobal.ButtonPressedColour;
            sbOPVar2.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);

            sbOPMode2.BackColor = BackColor;
            sbOPMode2.BaseColor = BackColor;
            sbOPMode2.MainColour = ClassGlobal.ButtonColour;
            sbOPMode2.PressedColour = ClassGlobal.ButtonPressedColour;
            sbOPMode2.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);

            tempmodeindex = sbOPMode2.SelectedIndex;
            sbOPMode2.Items.Clear();
            sbOPMode2.Items.Add(Language3.GetString("CBAnalogueAText", ClassGlobal.Culture));
            sbOPMode2.Items.Add(Language3.GetString("CBAnalogueBText", ClassGlobal.Culture));
            sbOPMode2.Items.Add(Language3.GetString("CBAnalogueCText", ClassGlobal.Culture));
            sbOPMode2.SelectedIndex = tempmodeindex;
            sbOPMode2.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            // Cleared only after both mode lists are rebuilt and reselected.
            readingconfig = false;
        }

        /// <summary>
        /// Loads the current output settings from the sensor into the page. It calls Invoke for
        /// every control change, so it is meant to run on a worker thread: it blocks in Sleep loops
        /// for up to 15 s per pass while waiting on SensorComms. Steps run in this order: set
        /// readingconfig, rebuild both variable lists for the sensor type, disable the page,
        /// request both output variables, map the replies to list positions, set selections and
        /// visibility, then re-enable the buttons and clear readingconfig.
        /// </summary>
        public void ReadSensorConfig()
        {
            ResourceManager Language1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", Assembly.GetExecutingAssembly());

            int displayindex;
            int opvar_index;
            int opvar2_index;

            // timeout after 15s
            int timeout = 150;

            // Set before the lists are cleared and refilled, so the SelectedIndexChanged events
            // raised by ChangeComboBox below do not send the values just read straight back to the
            // sensor.
            readingconfig = true;
            // Both lists are emptied through the ClassGlobal delegates on the UI thread, so items
            // from an earlier sensor type do not remain.
            Invoke(ClassGlobal.ClearListBox, new object[] { sbOPVar1 });
            Invoke(ClassGlobal.ClearListBox, new object[] { sbOPVar2 });

            #region Add Supported Items To Lists

            // The order items are added in here defines the meaning of every list position. The
            // code tables in the variable handlers and the display-index tables below must follow
            // the same order. For example, a Single_Volt list reads B, C, E, F, "E 2", J, so
            // position 4 is the second E entry, which maps to code 11.
            switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
            {
                case SensorClass.Sensor.SensorConfig.BaroflexFrequency:
                case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_hPa:
                case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_psi:
                case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_bar:
                case SensorClass.Sensor.SensorConfig.Rain:
                // Any sensor type not named in this switch falls through to the five-item list B,
                // C, E, F, J.
                default:
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarBText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarCText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarEText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarFText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarJText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarBText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarCText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarEText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarFText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarJText", ClassGlobal.Culture) });
                    break;
                case SensorClass.Sensor.SensorConfig.Single_Volt:
                case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_25_V:
                case SensorClass.Sensor.SensorConfig.Resistance:
                case SensorClass.Sensor.SensorConfig.Resistance_in_3_5_K:
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarBText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarCText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarEText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarFText", ClassGlobal.Culture) });
                    // The second E entry reuses the E text with " 2" appended, so no separate
                    // resource string is needed for it.
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarEText", ClassGlobal.Culture) + " 2" });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarJText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarBText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarCText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarEText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarFText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarEText", ClassGlobal.Culture) + " 2" });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarJText", ClassGlobal.Culture) });
                    break;
                // Current and all LW types share one seven-item list, B, C, E, F, K, L, J. The
                // handlers give Current a separate case only because Current has no mode box.
                case SensorClass.Sensor.SensorConfig.Current:
                case SensorClass.Sensor.SensorConfig.Current_LW:
                case SensorClass.Sensor.SensorConfig.Single_Volt_LW:
                case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_25_V_LW:
                case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_100_V_LW:
                case SensorClass.Sensor.SensorConfig.Resistance_LW:
                case SensorClass.Sensor.SensorConfig.Resistance_in_3_5_K_LW:
                case SensorClass.Sensor.SensorConfig.Current_LW_Custom:
                case SensorClass.Sensor.SensorConfig.Current_LW_Single_Output:
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarBText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarCText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarEText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarFText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarKText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarLText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarJText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarBText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarCText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarEText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarFText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarKText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarLText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarJText", ClassGlobal.Culture) });
                    break;
                // The Moisture types offer neither B nor C, so their lists start at E.
                case SensorClass.Sensor.SensorConfig.Moisture:
                case SensorClass.Sensor.SensorConfig.Moisture_Pressure_Temperature:
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarEText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarFText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarHText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarJText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarEText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarFText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarHText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarJText", ClassGlobal.Culture) });
                    break;
                case SensorClass.Sensor.SensorConfig.Moisture_M32:
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarEText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarFText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarHText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarKText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarLText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarJText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarEText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarFText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarHText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarKText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarLText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarJText", ClassGlobal.Culture) });
                    break;
                case SensorClass.Sensor.SensorConfig.FNC:
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarBText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarCText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarEText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarFText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarHText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarJText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarBText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarCText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarEText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarFText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarHText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarJText", ClassGlobal.Culture) });
                    break;
                case SensorClass.Sensor.SensorConfig.FNC_LW:
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarBText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarCText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarEText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarFText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarHText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarKText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarLText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar1, Language1.GetString("CBOPVarJText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarBText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarCText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarEText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarFText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarHText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarKText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarLText", ClassGlobal.Culture) });
                    Invoke(ClassGlobal.AddListBox, new object[] { sbOPVar2, Language1.GetString("CBOPVarJText", ClassGlobal.Culture) });
                    break;

            }

            #endregion

            // Any exception while reading or mapping is swallowed by the empty catch below.
            // Execution then continues to the lines after it, which re-enable btnMenu and btnNext
            // and clear readingconfig.
            try
            {
                #region Read Sensor

                // tSensor refers to the sensor's entry in the global list. ConfigOutputVariable
                // and ConfigOutput2Variable are read from it after the waits below.
                SensorClass.Sensor tSensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                // The completion target is a snapshot of all requests known so far, plus the ones
                // this method adds. Example: with 10 requests done and 2 pending, TotalRequests is
                // 12. After the two requests below are added, the loop waits until
                // RequestsComplete reaches 14 or the timeout runs out.
                int TotalRequests = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                int TotalNeeded = 0;

                // Every control is disabled while the link traffic runs, so the user cannot start
                // a write mid-read. The buttons are re-enabled at the end of the method. The lists
                // and mode boxes are re-enabled by the mapping code.
                Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMenu, false });
                Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnNext, false });
                Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbOPVar1, false });
                Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbOPMode1, false });
                Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbOPVar2, false });
                Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbOPMode2, false });

                // Two Get requests are queued, one per output. TotalNeeded counts them so the wait
                // below knows how many completions to expect.
                SensorComms.AddRequest(tSensor, HydroLink.MessageType.Get, SensorClass.Sensor.Parameter.ConfigOutputVariable, "");  TotalNeeded++;
                SensorComms.AddRequest(tSensor, HydroLink.MessageType.Get, SensorClass.Sensor.Parameter.ConfigOutput2Variable, ""); TotalNeeded++;
                // Polls every 100 ms until the expected number of requests has completed, or the
                // 150 ticks run out.
                while ((SensorComms.RequestsComplete < (TotalRequests + TotalNeeded)) && (timeout > 0))
                {
                    Thread.Sleep(100);
                    timeout--;
                }

                timeout = 150;
                // The snapshot is taken again for the second pass, so requests queued elsewhere in
                // the meantime count toward the baseline rather than toward this pass.
                TotalRequests = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                TotalNeeded = 0;

                // A negative value is treated as not yet received, and only that output is asked
                // for again. If both values are already present, TotalNeeded stays 0 and the loop
                // below exits at once.
                if (tSensor.ConfigOutputVariable < 0)
                {
                    SensorComms.AddRequest(tSensor, HydroLink.MessageType.Get, SensorClass.Sensor.Parameter.ConfigOutputVariable, ""); TotalNeeded++;
                }
                if (tSensor.ConfigOutput2Variable < 0)
                {
                    SensorComms.AddRequest(tSensor, HydroLink.MessageType.Get, SensorClass.Sensor.Parameter.ConfigOutput2Variable, ""); TotalNeeded++;
                }
                while ((SensorComms.RequestsComplete < (TotalRequests + TotalNeeded)) && (timeout > 0))
                {
                    Thread.Sleep(100);
                    timeout--;
                }

                // The sensor's code is turned back into a list position. Each table here is the
                // reverse of the matching handler table: with a Current sensor, code 9 gives
                // position 6 (the final J item). A code the sensor type does not list gives -1.
                opvar_index = tSensor.ConfigOutputVariable;
                switch (tSensor.CustomConfigs)
                {
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency:
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_hPa:
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_psi:
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_bar:
                    case SensorClass.Sensor.SensorConfig.Rain:
                    default:
                        switch (opvar_index)
                        {
                            case 1: displayindex = 0; break;
                            case 2: displayindex = 1; break;
                            case 4: displayindex = 2; break;
                            case 5: displayindex = 3; break;
                            case 9: displayindex = 4; break;
                            default: displayindex = -1; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.Single_Volt:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_25_V:
                    case SensorClass.Sensor.SensorConfig.Resistance:
                    case SensorClass.Sensor.SensorConfig.Resistance_in_3_5_K:
                        switch (opvar_index)
                        {
                            case 1: displayindex = 0; break;
                            case 2: displayindex = 1; break;
                            case 4: displayindex = 2; break;
                            case 5: displayindex = 3; break;
                            case 9: displayindex = 5; break;
                            case 11: displayindex = 4; break;
                            default: displayindex = -1; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.Current:
                    case SensorClass.Sensor.SensorConfig.Current_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_25_V_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_100_V_LW:
                    case SensorClass.Sensor.SensorConfig.Resistance_LW:
                    case SensorClass.Sensor.SensorConfig.Resistance_in_3_5_K_LW:
                    case SensorClass.Sensor.SensorConfig.Current_LW_Custom:
                    case SensorClass.Sensor.SensorConfig.Current_LW_Single_Output:
                        switch (opvar_index)
                        {
                            case 1: displayindex = 0; break;
                            case 2: displayindex = 1; break;
                            case 4: displayindex = 2; break;
                            case 5: displayindex = 3; break;
                            case 9: displayindex = 6; break;
                            case 12: displayindex = 4; break;
                            case 13: displayindex = 5; break;
                            default: displayindex = -1; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.Moisture:
                    case SensorClass.Sensor.SensorConfig.Moisture_Pressure_Temperature:
                        switch (opvar_index)
                        {
                            case 4: displayindex = 0; break;
                            case 5: displayindex = 1; break;
                            case 7: displayindex = 2; break;
                            case 9: displayindex = 3; break;
                            default: displayindex = -1; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.Moisture_M32:
                        switch (opvar_index)
                        {
                            case 4: displayindex = 0; break;
                            case 5: displayindex = 1; break;
                            case 7: displayindex = 2; break;
                            case 9: displayindex = 5; break;
                            case 12: displayindex = 3; break;
                            case 13: displayindex = 4; break;
                            default: displayindex = -1; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.FNC:
                        switch (opvar_index)
                        {
                            case 1: displayindex = 0; break;
                            case 2: displayindex = 1; break;
                            case 4: displayindex = 2; break;
                            case 5: displayindex = 3; break;
                            case 7: displayindex = 4; break;
                            case 9: displayindex = 5; break;
                            default: displayindex = -1; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.FNC_LW:
                        switch (opvar_index)
                        {
                            case 1: displayindex = 0; break;
                            case 2: displayindex = 1; break;
                            case 4: displayindex = 2; break;
                            case 5: displayindex = 3; break;
                            case 7: displayindex = 4; break;
                            case 9: displayindex = 7; break;
                            case 12: displayindex = 5; break;
                            case 13: displayindex = 6; break;
                            default: displayindex = -1; break;
                        }
                        break;
                }
                // The position for output 1 is applied as computed, and the list is then enabled
                // only for an Engineer.
                Invoke(ClassGlobal.ChangeComboBox, new object[] { sbOPVar1, displayindex });
                Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbOPVar1, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer });
                // The stored mode character selects the mode position: 'F' gives 0, 'V' gives 1,
                // 'E' gives 2. Any other character gives -1, which clears the selection.
                switch (tSensor.ConfigOutputMode)
                {
                    case 'F': Invoke(ClassGlobal.ChangeComboBox, new object[] { sbOPMode1, 0 }); break;
                    case 'V': Invoke(ClassGlobal.ChangeComboBox, new object[] { sbOPMode1, 1 }); break;
                    case 'E': Invoke(ClassGlobal.ChangeComboBox, new object[] { sbOPMode1, 2 }); break;
                    default: Invoke(ClassGlobal.ChangeComboBox, new object[] { sbOPMode1, -1 }); break;
                }

                // The mode box for output 1 is shown only on LW types and FNC_LW, and only when
                // the variable code is one listed below. Codes 7 and 9, and any value the switch
                // does not list, hide it. For other sensor types it is always hidden.
                switch (tSensor.CustomConfigs)
                {
                    case SensorClass.Sensor.SensorConfig.Current_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_25_V_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_100_V_LW:
                    case SensorClass.Sensor.SensorConfig.Resistance_LW:
                    case SensorClass.Sensor.SensorConfig.Resistance_in_3_5_K_LW:
                    case SensorClass.Sensor.SensorConfig.Current_LW_Custom:
                    case SensorClass.Sensor.SensorConfig.Current_LW_Single_Output:
                    case SensorClass.Sensor.SensorConfig.FNC_LW:
                        switch (tSensor.ConfigOutputVariable)
                        {
                            case 0:
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                            case 12:
                            case 13:
                                Invoke(ClassGlobal.ChangeControlVisible, new object[] { sbOPMode1, true });
                                // Shown for every user but enabled only for an Engineer, matching
                                // the rule used in SetupControls.
                                Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbOPMode1, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });
                                break;
                            default:
                                Invoke(ClassGlobal.ChangeControlVisible, new object[] { sbOPMode1, false });
                                break;
                        }
                        break;
                    default:
                        Invoke(ClassGlobal.ChangeControlVisible, new object[] { sbOPMode1, false });
                        break;
                }

                // Output 2 is mapped with the same tables as output 1, reusing displayindex.
                opvar2_index = tSensor.ConfigOutput2Variable;
                switch (tSensor.CustomConfigs)
                {
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency:
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_hPa:
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_psi:
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_bar:
                    case SensorClass.Sensor.SensorConfig.Rain:
                    default:
                        switch (opvar2_index)
                        {
                            case 1: displayindex = 0; break;
                            case 2: displayindex = 1; break;
                            case 4: displayindex = 2; break;
                            case 5: displayindex = 3; break;
                            case 9: displayindex = 4; break;
                            default: displayindex = -1; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.Single_Volt:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_25_V:
                    case SensorClass.Sensor.SensorConfig.Resistance:
                    case SensorClass.Sensor.SensorConfig.Resistance_in_3_5_K:
                        switch (opvar2_index)
                        {
                            case 1: displayindex = 0; break;
                            case 2: displayindex = 1; break;
                            case 4: displayindex = 2; break;
                            case 5: displayindex = 3; break;
                            case 9: displayindex = 5; break;
                            case 11: displayindex = 4; break;
                            default: displayindex = -1; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.Current:
                    case SensorClass.Sensor.SensorConfig.Current_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_25_V_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_100_V_LW:
                    case SensorClass.Sensor.SensorConfig.Resistance_LW:
                    case SensorClass.Sensor.SensorConfig.Resistance_in_3_5_K_LW:
                    case SensorClass.Sensor.SensorConfig.Current_LW_Custom:
                    case SensorClass.Sensor.SensorConfig.Current_LW_Single_Output:
                        switch (opvar2_index)
                        {
                            case 1: displayindex = 0; break;
                            case 2: displayindex = 1; break;
                            case 4: displayindex = 2; break;
                            case 5: displayindex = 3; break;
                            case 9: displayindex = 6; break;
                            case 12: displayindex = 4; break;
                            case 13: displayindex = 5; break;
                            default: displayindex = -1; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.Moisture:
                    case SensorClass.Sensor.SensorConfig.Moisture_Pressure_Temperature:
                        switch (opvar2_index)
                        {
                            case 4: displayindex = 0; break;
                            case 5: displayindex = 1; break;
                            case 7: displayindex = 2; break;
                            case 9: displayindex = 3; break;
                            default: displayindex = -1; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.Moisture_M32:
                        switch (opvar2_index)
                        {
                            case 4: displayindex = 0; break;
                            case 5: displayindex = 1; break;
                            case 7: displayindex = 2; break;
                            case 9: displayindex = 5; break;
                            case 12: displayindex = 3; break;
                            case 13: displayindex = 4; break;
                            default: displayindex = -1; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.FNC:
                        switch (opvar2_index)
                        {
                            case 1: displayindex = 0; break;
                            case 2: displayindex = 1; break;
                            case 4: displayindex = 2; break;
                            case 5: displayindex = 3; break;
                            case 7: displayindex = 4; break;
                            case 9: displayindex = 5; break;
                            default: displayindex = -1; break;
                        }
                        break;

                    case SensorClass.Sensor.SensorConfig.FNC_LW:
                        switch (opvar2_index)
                        {
                            case 1: displayindex = 0; break;
                            case 2: displayindex = 1; break;
                            case 4: displayindex = 2; break;
                            case 5: displayindex = 3; break;
                            case 7: displayindex = 4; break;
                            case 9: displayindex = 7; break;
                            case 12: displayindex = 5; break;
                            case 13: displayindex = 6; break;
                            default: displayindex = -1; break;
                        }
                        break;
                }
                // The position is applied only if it falls inside the list just built. Otherwise
                // -1 is used, leaving output 2 with no selection.
                if ((displayindex > -1) && (displayindex < sbOPVar2.Items.Count))
                {
                    Invoke(ClassGlobal.ChangeComboBox, new object[] { sbOPVar2, displayindex });
                }
                else
                {
                    Invoke(ClassGlobal.ChangeComboBox, new object[] { sbOPVar2, -1 });
                }

                // Output 2 and its label are disabled for all users on the Baroflex and Rain types
                // and on Current_LW_Single_Output. For other types, the firmware version string
                // decides.
                switch (tSensor.CustomConfigs)
                {
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency:
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_hPa:
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_psi:
                    case SensorClass.Sensor.SensorConfig.BaroflexFrequency_To_Pressure_bar:
                    case SensorClass.Sensor.SensorConfig.Rain:
                    case SensorClass.Sensor.SensorConfig.Current_LW_Single_Output:
                        Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbOPVar2, false });
                        Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblOPVar2, false });
                        break;
                    default:
                        // When the firmware version text does not contain "HS0048", an Engineer
                        // may edit output 2. When it does, output 2 stays disabled for everyone.
                        if (tSensor.FirmwareVersion.IndexOf("HS0048") < 0)
                        {
                            Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbOPVar2, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer });
                            Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblOPVar2, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer });
                        }
                        else
                        {
                            Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbOPVar2, false });
                            Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblOPVar2, false });
                        }
                        break;
                }

                // Same F/V/E to position mapping as for output 1, applied to sbOPMode2 from
                // ConfigOutput2Mode.
                switch (tSensor.ConfigOutput2Mode)
                {
                    case 'F': Invoke(ClassGlobal.ChangeComboBox, new object[] { sbOPMode2, 0 }); break;
                    case 'V': Invoke(ClassGlobal.ChangeComboBox, new object[] { sbOPMode2, 1 }); break;
                    case 'E': Invoke(ClassGlobal.ChangeComboBox, new object[] { sbOPMode2, 2 }); break;
                    default: Invoke(ClassGlobal.ChangeComboBox, new object[] { sbOPMode2, -1 }); break;
                }

                // Same visibility rule as for output 1, applied to output 2's variable code.
                // Current_LW_Single_Output is included here even though its output 2 list was
                // disabled above.
                switch (tSensor.CustomConfigs)
                {
                    case SensorClass.Sensor.SensorConfig.Current_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_25_V_LW:
                    case SensorClass.Sensor.SensorConfig.Single_Volt_in_0_100_V_LW:
                    case SensorClass.Sensor.SensorConfig.Resistance_LW:
                    case SensorClass.Sensor.SensorConfig.Resistance_in_3_5_K_LW:
                    case SensorClass.Sensor.SensorConfig.Current_LW_Custom:
                    case SensorClass.Sensor.SensorConfig.Current_LW_Single_Output:
                    case SensorClass.Sensor.SensorConfig.FNC_LW:
                        switch (tSensor.ConfigOutput2Variable)
                        {
                            case 0:
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                            case 12:
                            case 13:
                                Invoke(ClassGlobal.ChangeControlVisible, new object[] { sbOPMode2, true });
                                Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbOPMode2, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) &&
                                                                                                  (tSensor.CustomConfigs != SensorClass.Sensor.SensorConfig.Current_LW_Single_Output) &&
                                                                                                  (tSensor.FirmwareVersion.IndexOf("HS0048") < 0) });
                                break;
                            default:
                                Invoke(ClassGlobal.ChangeControlVisible, new object[] { sbOPMode2, false });
                                break;
                        }
                        break;
                    default:
                        Invoke(ClassGlobal.ChangeControlVisible, new object[] { sbOPMode2, false });
                        break;
                }

                #endregion
            }
            catch
            { }

            // Runs whether or not the read failed, so the user can always leave the page or move
            // on.
            Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMenu, true });
            Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnNext, true });
            // Cleared last, after all the ChangeComboBox calls, so none of the selections set
            // during loading reached the write handlers.
            readingconfig = false;
        }

        /// <summary>
        /// Runs on the worker thread started by a variable handler. It sends the parameter named in
        /// the copy of SensorWriteData it was given to the configured sensor through SensorComms,
        /// passing along the control that triggered the change. The range check keeps ConfigSensor between 0 and 15 before it
        /// is used as an index. Outside that range, nothing is sent.
        /// </summary>
        private void WriteSensorConfig(ClassGlobal._SensorWriteData data)
        {
            if ((ClassGlobal.ConfigSensor > -1) && (ClassGlobal.ConfigSensor < 16))
            {
                SensorClass.Sensor tSensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                SensorComms.WriteSensorParameter(tSensor, data.ParamName, data.ParamType, data.ParamValue, data.senderControl);
            }
        }

        /// <summary>
        /// Disposes the components container when there is one, then lets the base Form release its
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
        /// Creates the nine controls, sets their positions for a 480 by 272 client area, and hooks
        /// up the button Click and selection-change events. The fonts and colours set here are
        /// replaced by SetupControls.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblOPVar1 = new System.Windows.Forms.Label();
            this.sbOPVar1 = new CustomControls.SelectionBox();
            this.btnNext = new CustomControls.FancyButton();
            this.btnMenu = new CustomControls.FancyButton();
            this.sbOPMode1 = new CustomControls.SelectionBox();
            this.sbOPVar2 = new CustomControls.SelectionBox();
            this.lblOPVar2 = new System.Windows.Forms.Label();
            this.sbOPMode2 = new CustomControls.SelectionBox();
            this.tbTitle = new HydroView_IV.ucTitleBar();
            this.SuspendLayout();
            // 
            // lblOPVar1
            // 
            this.lblOPVar1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblOPVar1.Location = new System.Drawing.Point(12, 95);
            this.lblOPVar1.Name = "lblOPVar1";
            this.lblOPVar1.Size = new System.Drawing.Size(144, 29);
            this.lblOPVar1.Text = "lblOPVar1";
            // 
            // sbOPVar1
            // 
            this.sbOPVar1.Location = new System.Drawing.Point(162, 94);
            this.sbOPVar1.Name = "sbOPVar1";
            this.sbOPVar1.Size = new System.Drawing.Size(155, 30);
            this.sbOPVar1.TabIndex = 41;
            this.sbOPVar1.SelectedIndexChanged += new System.EventHandler(this.sbOPVar1_SelectedIndexChanged);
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
            this.btnNext.TabIndex = 1;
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
            this.btnMenu.TabIndex = 0;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // sbOPMode1
            // 
            this.sbOPMode1.Location = new System.Drawing.Point(204, 131);
            this.sbOPMode1.Name = "sbOPMode1";
            this.sbOPMode1.Size = new System.Drawing.Size(114, 30);
            this.sbOPMode1.TabIndex = 63;
            this.sbOPMode1.SelectedIndexChanged += new System.EventHandler(this.sbOPMode1_SelectedIndexChanged);
            // 
            // sbOPVar2
            // 
            this.sbOPVar2.Location = new System.Drawing.Point(163, 184);
            this.sbOPVar2.Name = "sbOPVar2";
            this.sbOPVar2.Size = new System.Drawing.Size(155, 30);
            this.sbOPVar2.TabIndex = 65;
            this.sbOPVar2.SelectedIndexChanged += new System.EventHandler(this.sbOPVar2_SelectedIndexChanged);
            // 
            // lblOPVar2
            // 
            this.lblOPVar2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblOPVar2.Location = new System.Drawing.Point(13, 185);
            this.lblOPVar2.Name = "lblOPVar2";
            this.lblOPVar2.Size = new System.Drawing.Size(144, 29);
            this.lblOPVar2.Text = "lblOPVar2";
            // 
            // sbOPMode2
            // 
            this.sbOPMode2.Location = new System.Drawing.Point(204, 220);
            this.sbOPMode2.Name = "sbOPMode2";
            this.sbOPMode2.Size = new System.Drawing.Size(114, 30);
            this.sbOPMode2.TabIndex = 68;
            this.sbOPMode2.SelectedIndexChanged += new System.EventHandler(this.sbOPMode2_SelectedIndexChanged);
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 55;
            // 
            // Sensor1Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.sbOPMode2);
            this.Controls.Add(this.sbOPVar2);
            this.Controls.Add(this.lblOPVar2);
            this.Controls.Add(this.sbOPMode1);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.sbOPVar1);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lblOPVar1);
            this.Controls.Add(this.btnMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Sensor1Form";
            this.ResumeLayout(false);

        }
    }
}
