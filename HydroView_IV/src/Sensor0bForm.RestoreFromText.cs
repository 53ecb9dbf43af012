/*
 * Restores a sensor's configuration from a text backup. It reads the file line by line and turns
 * each recognised "key = value" or "key: value" pair into a parameter-set request. Each request
 * goes through SensorComms to the sensor chosen by ClassGlobal.ConfigSensor. A header line naming
 * the configuration in one of ten languages sets the culture. That culture is used to parse
 * numbers and dates and to look up the localized key and value texts that later lines are compared
 * against, so the header has to come before the settings it governs. After the file ends, a save
 * command is queued and the method polls the request counters while animating the restore button.
 * It then re-enables buttons according to access level and sensor type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Globalization;

using HydroView_IV.Classes;


namespace HydroView_IV
{
    public partial class Sensor0bForm : Form
    {
        /// <summary>
        /// Runs entirely on the calling UI thread. It asks for confirmation, disables the action
        /// buttons and queues requests. It then blocks in a sleep loop until enough requests
        /// complete or the poll budget runs out, and finally restores the buttons. Answering
        /// anything but Yes skips straight to the button restoration at the end. The form field
        /// backupfilename must name a file in the device's backup folder.
        /// </summary>
        private void RestoreSensorFromText()
        {
            // Index of the '=' or ':' separator in the current line, or -1 when the line has
            // neither.
            int _spos;
            String _line;
            // Declared outside the loop and the try block so the catch handler can show the key
            // and value of the line being processed when an exception escapes.
            String _tok = "";
            String _value = "";
            // The file is read as UTF-8 so that headers and keys written in Cyrillic, Korean,
            // Japanese or Chinese script compare equal to the string literals and resource strings
            // below.
            System.Text.UTF8Encoding m_Encoding = new System.Text.UTF8Encoding(true);
            CultureInfo _culture = null;
            // Scratch value for every numeric setting. It is reparsed from the text on each
            // matching line and reformatted with the precision that setting expects.
            double _doubleval;
            // Holds the value of the most recent sensor-name line. The temperature-compensation
            // branches apply their values only while it equals the ID of the sensor being
            // restored.
            String _tempsensortype = "";


            //Language String
            SensorClass.Sensor _matchingSensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
            // Supplies the localized key and value texts of the backup file format. Nearly every
            // comparison below builds its expected text from these strings, looked up in the
            // file's culture rather than the application's.
            System.Resources.ResourceManager rmIDGenText = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.BackupFile.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            //Language String
            System.Resources.ResourceManager rmCMBSText = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            //Language String
            System.Resources.ResourceManager rmSenConText = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            // Two sensor-configuration resource sets are used because some labels in the backup
            // come from one set and some from the other. The offset, undefined and analogue labels
            // come from the first set; the filter label used for calibration rules comes from this
            // one.
            System.Resources.ResourceManager rmSenCon2Text = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig2.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            // The prompt is assembled from two localized fragments placed around the backup file
            // name. Only a Yes answer restores; any other result leaves the sensor untouched and
            // falls through to the button reset after the if block.
            if (ClassGlobal.CustomMessageBox.Show(this, rmCMBSText.GetString("RestoringThisSensorText", ClassGlobal.Culture) + " " + backupfilename + " " + rmCMBSText.GetString("WillOverWriteSettingsText", ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                System.IO.StreamReader textFile = null;
                try
                {
                    // Every action button is disabled first, so no other backup, restore or
                    // factory reset can be started while this restore's requests are queued and
                    // awaited.
                    btnMenu.Enabled = false;
                    btnNext.Enabled = false;
                    btnBackupToFile.Enabled = false;
                    btnRestoreFromFile.Enabled = false;
                    btnBackupToMemory.Enabled = false;
                    btnRestoreFromMemory.Enabled = false;
                    btnResetFactory.Enabled = false;
                    // Forces the disabled buttons to paint now, because the rest of the method
                    // blocks the UI thread until the wait loop finishes.
                    this.Refresh();
                    // Snapshot of the communication counters taken before anything is queued. The
                    // wait loop treats the restore as done once RequestsComplete reaches this
                    // snapshot plus the number of requests this restore queued, taken from a
                    // second snapshot after the save. For example, with 40 complete and 2 pending
                    // at the start and 12 queued requests, the loop waits until RequestsComplete
                    // reaches 54.
                    int _id = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                    // Counts the queued numeric and choice settings. The final wait target and
                    // timeout budget come from the request counters, so they also cover requests
                    // queued without incrementing it.
                    int _count = 0;
                    // The backup is read from a fixed folder on the device's hard disk. A missing
                    // file throws here and is reported by the catch below before any request has
                    // been queued.
                    textFile = new System.IO.StreamReader(@"\Hard Disk\HydroView_IV\BackupFiles\" + backupfilename, m_Encoding);
                    // Starts each restore with no language selected, so any culture used later can
                    // only come from this file's own header line.
                    _culture = null;
                    while (!textFile.EndOfStream)
                    {
                        // Each line is split into a key (_tok) and a value (_value). '=' is
                        // searched first, so when a line uses '=', any colon in its value, such as
                        // the time inside a calibration point, stays part of the value.
                        _line = textFile.ReadLine();
                        _spos = _line.IndexOf('=');
                        if (_spos > -1)
                        {
                            // The key ends one character before '='. In the spaced form "A = 1.23"
                            // that character is the blank, so Trim gives the key "A" and the value
                            // "1.23".
                            _tok = _line.Substring(0, _spos - 1).Trim();
                            // Everything after the separator, trimmed at both ends, is the value.
                            // A line ending in the separator gives an empty value.
                            _value = _line.Substring(_spos + 1, _line.Length - _spos - 1).Trim();
                        }
                        else
                        {
                            // Lines without '=' are tried with ':' instead, and everything before
                            // it is kept as the key. For example, "Sensor: X1" gives the key
                            // "Sensor" and the value "X1".
                            _spos = _line.IndexOf(':');
                            if (_spos > -1)
                            {
                                _tok = _line.Substring(0, _spos).Trim();
                                _value = _line.Substring(_spos + 1, _line.Length - _spos - 1).Trim();
                            }
                            else
                            {
                                // A line with no separator, such as a language header or a blank
                                // line, becomes a key on its own with an empty value. The whole
                                // line is used untrimmed.
                                _tok = _line;
                                _value = "";
                            }
                        }
                        // A header line sets the culture for every line after it. The culture is
                        // used to parse numbers and dates and to fetch the localized key texts, so
                        // a German file's "1,5" parses as one and a half and its keys match the
                        // German resources. Header lines never reach the setting branches in the
                        // else part.
                        if (_tok == "Sensor Configuration")
                            _culture = CultureInfo.CreateSpecificCulture("en-GB");
                        else if (_tok == "Sensor Konfiguration")
                            _culture = CultureInfo.CreateSpecificCulture("de");
                        else if (_tok == "Sensor Configuración")
                            _culture = CultureInfo.CreateSpecificCulture("es");
                        else if (_tok == "Sonde Configuration")
                            _culture = CultureInfo.CreateSpecificCulture("fr");
                        else if (_tok == "Sensore Configurazione")
                            _culture = CultureInfo.CreateSpecificCulture("it");
                        else if (_tok == "Sensor Configuratie")
                            _culture = CultureInfo.CreateSpecificCulture("nl");
                        else if (_tok == "Датчик Конфигурация")
                            _culture = CultureInfo.CreateSpecificCulture("ru");
                        else if (_tok == "센서 구성")
                            _culture = CultureInfo.CreateSpecificCulture("ko-KR");
                        else if (_tok == "センサ コンフィギュレーション")
                            _culture = CultureInfo.CreateSpecificCulture("ja");
                        else if (_tok == "传感器 配置")
                            _culture = CultureInfo.CreateSpecificCulture("zh-CN");
                        else
                        {
                            // Plain coefficient keys A to D are language independent. Each value
                            // is parsed in the file's culture and re-sent with five decimals; for
                            // example "1,5" in a German file becomes 1.5 and is formatted as
                            // 1.50000. The three hyperspectral configurations take these values as
                            // HYPCAL parameters, all other configurations as CONFIG parameters.
                            if (_tok == "A")
                            {
                                // A value that does not parse in the file's culture, including an
                                // empty one, throws. The outer catch then ends the whole restore
                                // with the remaining lines unread and no save queued.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                if ((_matchingSensor.CustomConfigs == SensorClass.Sensor.SensorConfig.Hyperspectral) ||
                                    (_matchingSensor.CustomConfigs == SensorClass.Sensor.SensorConfig.HyperspectralEncoder) ||
                                    (_matchingSensor.CustomConfigs == SensorClass.Sensor.SensorConfig.HyperspectralVoltage))
                                {
                                    // Hyperspectral, hyperspectral-encoder and
                                    // hyperspectral-voltage sensors receive coefficient A in their
                                    // own calibration parameter.
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_HYPCAL_AIN, _doubleval.ToString("F5"));
                                    _count++;
                                }
                                else
                                {
                                    // Every other configuration receives coefficient A in the
                                    // standard configuration parameter, with no mode argument.
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_AIN, _doubleval.ToString("F5"));
                                    _count++;
                                }
                            }
                            else if (_tok == "B")
                            {
                                // Coefficient B uses the same routing as A: HYPCAL B for the
                                // hyperspectral family, CONFIG B otherwise.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                if ((_matchingSensor.CustomConfigs == SensorClass.Sensor.SensorConfig.Hyperspectral) ||
                                    (_matchingSensor.CustomConfigs == SensorClass.Sensor.SensorConfig.HyperspectralEncoder) ||
                                    (_matchingSensor.CustomConfigs == SensorClass.Sensor.SensorConfig.HyperspectralVoltage))
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_HYPCAL_BIN, _doubleval.ToString("F5"));
                                    _count++;
                                }
                                else
                                {
                                    // Non-hyperspectral sensors take coefficient B through the
                                    // standard configuration parameter.
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_BIN, _doubleval.ToString("F5"));
                                    _count++;
                                }
                            }
                            else if (_tok == "C")
                            {
                                // Coefficient C follows the same hyperspectral-or-standard routing
                                // as A and B.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                if ((_matchingSensor.CustomConfigs == SensorClass.Sensor.SensorConfig.Hyperspectral) ||
                                    (_matchingSensor.CustomConfigs == SensorClass.Sensor.SensorConfig.HyperspectralEncoder) ||
                                    (_matchingSensor.CustomConfigs == SensorClass.Sensor.SensorConfig.HyperspectralVoltage))
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_HYPCAL_CIN, _doubleval.ToString("F5"));
                                    _count++;
                                }
                                else
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_CIN, _doubleval.ToString("F5"));
                                    _count++;
                                }
                            }
                            else if (_tok == "D")
                            {
                                // Only the plain D key exists. The per-mode bracketed keys below
                                // cover coefficients A to C only.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                if ((_matchingSensor.CustomConfigs == SensorClass.Sensor.SensorConfig.Hyperspectral) ||
                                    (_matchingSensor.CustomConfigs == SensorClass.Sensor.SensorConfig.HyperspectralEncoder) ||
                                    (_matchingSensor.CustomConfigs == SensorClass.Sensor.SensorConfig.HyperspectralVoltage))
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_HYPCAL_DIN, _doubleval.ToString("F5"));
                                    _count++;
                                }
                                else
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_DIN, _doubleval.ToString("F5"));
                                    _count++;
                                }
                            }
                            else if (_tok == "A (F)")
                            {
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_AIN, "F", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == "A (A)")
                            {
                                // Mode A variant of coefficient A, formatted with five decimals
                                // like the plain key.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_AIN, "A", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == "A (V)")
                            {
                                // Mode V variant of coefficient A.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_AIN, "V", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == "A (E)")
                            {
                                // Mode E variant of coefficient A.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_AIN, "E", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == "A (I)")
                            {
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_AIN, "I", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == "B (F)")
                            {
                                // The B coefficients repeat the five mode letters against the B
                                // parameter. For example, "B (F) = 0.25" sends F with 0.25000.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_BIN, "F", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == "B (A)")
                            {
                                // Mode A variant of coefficient B.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_BIN, "A", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == "B (V)")
                            {
                                // Mode V variant of coefficient B.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_BIN, "V", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == "B (E)")
                            {
                                // Mode E variant of coefficient B.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_BIN, "E", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == "B (I)")
                            {
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_BIN, "I", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == "C (F)")
                            {
                                // The C coefficients repeat the five mode letters against the C
                                // parameter.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_CIN, "F", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == "C (A)")
                            {
                                // Mode A variant of coefficient C.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_CIN, "A", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == "C (V)")
                            {
                                // Mode V variant of coefficient C.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_CIN, "V", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == "C (E)")
                            {
                                // Mode E variant of coefficient C.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_CIN, "E", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == "C (I)")
                            {
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_CIN, "I", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == "A (" + rmSenConText.GetString("CBAnalogueDText", _culture) + ")")//Language String
                            {
                                // When the bracket holds the analogue label, looked up in the
                                // file's culture, instead of a mode letter, the coefficient is
                                // sent with an empty mode argument. This lookup depends on
                                // _culture, so it only matches once the header has been read.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_AIN, "", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == "B (" + rmSenConText.GetString("CBAnalogueDText", _culture) + ")")//Language String
                            {
                                // Analogue-label form of coefficient B, sent with an empty mode
                                // argument.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_BIN, "", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == "C (" + rmSenConText.GetString("CBAnalogueDText", _culture) + ")")//Language String
                            {
                                // Analogue-label form of coefficient C, sent with an empty mode
                                // argument.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CONFIG_CIN, "", _doubleval.ToString("F5"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("CalibrationNameText", _culture))//Language String
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CAL_NAME, _value);
                            else if (_tok == rmIDGenText.GetString("CalibrationGUIDText", _culture))//Language String
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CAL_GUID, "0", _value);
                            else if (_tok == rmIDGenText.GetString("CalibrationTypeText", _culture))//Language String
                            {
                                // Calibration type is sent as a code: the fixed text "Brix" is 3,
                                // the localized quadratic text 2, linear 1 and undefined 0. The
                                // tests are separate ifs, so a value matching none of them queues
                                // nothing. Neither these requests nor the name and GUID lines
                                // above increment _count.
                                if (_value == "Brix")
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CAL_TYPE, "3");
                                }
                                // The quadratic and linear texts are looked up in the file's
                                // culture, unlike "Brix", which is the same in every language.
                                if (_value == rmIDGenText.GetString("QuadraticText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CAL_TYPE, "2");
                                }
                                if (_value == rmIDGenText.GetString("LinearText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CAL_TYPE, "1");
                                }
                                // The undefined label comes from the sensor-configuration
                                // resources rather than the backup-file resources.
                                if (_value == rmSenConText.GetString("LblUndefinedText", _culture))
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CAL_TYPE, "0");
                                }
                            }
                            else if (_tok == rmIDGenText.GetString("CalibrationRulesText", _culture))//Language String
                            {
                                // Calibration rules: the localized aggregates text sends 1 and the
                                // filter label from the second configuration set sends 0. Any
                                // other value is ignored, and neither request is counted in
                                // _count.
                                if (_value == rmIDGenText.GetString("AggregatesText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CAL_RULES, "1");
                                }
                                if (_value == rmSenCon2Text.GetString("CBFilterAText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CAL_RULES, "0");
                                }
                            }
                            else if (_tok == rmIDGenText.GetString("PointText", _culture))//Language String
                            {
                                try
                                {
                                    // A point's value is tab separated. Field 0 is the point's
                                    // index and field 1 its timestamp; the measurement fields that
                                    // follow are laid out according to the sensor configuration.
                                    // Missing trailing fields default to zero or an empty note, so
                                    // a short line still yields a point.
                                    string[] _tok2 = _value.Split('\t');

                                    ClassCalibrations._calpoint _newPoint = new ClassCalibrations._calpoint();
                                    // Every restored point is given CalNum 0 before it is sent.
                                    _newPoint.CalNum = 0;


                                    // Humidity-temperature sensors store a single unscaled value.
                                    // Field 2 is the unscaled value, 3 the moisture, 4 the include
                                    // flag and 5 the note, and the other four unscaled slots are
                                    // zeroed.
                                    if (_matchingSensor.CustomConfigs == SensorClass.Sensor.SensorConfig.HumidityTemperature)
                                    {
                                        // The measurement fields are converted without a culture
                                        // argument, so only the timestamp in field 1 follows the
                                        // file's culture.
                                        if (_tok2.Length > 2) { _newPoint.Unscaled[0] = Convert.ToDouble(_tok2[2]);} else{_newPoint.Unscaled[0] = 0.0;}
                                        _newPoint.Unscaled[1] = 0.0;
                                        _newPoint.Unscaled[2] = 0.0;
                                        _newPoint.Unscaled[3] = 0.0;
                                        _newPoint.Unscaled[4] = 0.0;
                                        if (_tok2.Length > 3) { _newPoint.Moisture = Convert.ToDouble(_tok2[3]); } else { _newPoint.Moisture = 0.0; }
                                        // The include flag must be an integer string. A value such
                                        // as "1.0" throws, and the catch below drops the point.
                                        if (_tok2.Length > 4) { _newPoint.Include = Convert.ToInt32(_tok2[4]); } else { _newPoint.Include = 0; }
                                        if (_tok2.Length > 5) { _newPoint.Note = _tok2[5]; } else { _newPoint.Note = ""; }
                                        // The timestamp is parsed in the file's culture and stored
                                        // as minutes since the fixed base DateTime. A point one
                                        // day and 90 minutes after the base gets 1530. A time
                                        // before the base gives a negative number that
                                        // Convert.ToUInt32 rejects, which drops the point through
                                        // the catch.
                                        if (_tok2.Length > 1) { _newPoint.TimeStamp = Convert.ToUInt32(DateTime.Parse(_tok2[1], _culture).Subtract(new DateTime(2000, 1, 1, 0, 0, 0)).TotalMinutes); } else { _newPoint.TimeStamp = 0; }
                                    }
                                    else
                                    {
                                        // Other configurations carry five unscaled values in
                                        // fields 2 to 6, then moisture in 7, the include flag in 8
                                        // and the note in 9. For example, the value
                                        // "3<tab>time<tab>10<tab>20" fills Unscaled[0]=10 and
                                        // Unscaled[1]=20 and leaves the rest at zero.
                                        if (_tok2.Length > 2) { _newPoint.Unscaled[0] = Convert.ToDouble(_tok2[2]); } else { _newPoint.Unscaled[0] = 0.0; }
                                        if (_tok2.Length > 3) { _newPoint.Unscaled[1] = Convert.ToDouble(_tok2[3]); } else { _newPoint.Unscaled[1] = 0.0; }
                                        if (_tok2.Length > 4) { _newPoint.Unscaled[2] = Convert.ToDouble(_tok2[4]); } else { _newPoint.Unscaled[2] = 0.0; }
                                        if (_tok2.Length > 5) { _newPoint.Unscaled[3] = Convert.ToDouble(_tok2[5]); } else { _newPoint.Unscaled[3] = 0.0; }
                                        if (_tok2.Length > 6) { _newPoint.Unscaled[4] = Convert.ToDouble(_tok2[6]); } else { _newPoint.Unscaled[4] = 0.0; }
                                        // Moisture moves from field 3 in the single-value layout
                                        // to field 7 here because four more unscaled values come
                                        // before it.
                                        if (_tok2.Length > 7) { _newPoint.Moisture = Convert.ToDouble(_tok2[7]); } else { _newPoint.Moisture = 0.0; }
                                        if (_tok2.Length > 8) { _newPoint.Include = Convert.ToInt32(_tok2[8]); } else { _newPoint.Include = 0; }
                                        if (_tok2.Length > 9) { _newPoint.Note = _tok2[9]; } else { _newPoint.Note = ""; }
                                        // Same minutes-since-base conversion as in the
                                        // humidity-temperature layout.
                                        if (_tok2.Length > 1) { _newPoint.TimeStamp = Convert.ToUInt32(DateTime.Parse(_tok2[1], _culture).Subtract(new DateTime(2000, 1, 1, 0, 0, 0)).TotalMinutes); } else { _newPoint.TimeStamp = 0; }
                                    }
                                    // The point index from field 0 is sent as the first argument
                                    // and the point's own string form as the value. Point requests
                                    // are not counted in _count.
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CAL, _tok2[0].ToString(), _newPoint.ToString());
                                    // Skips the remaining comparisons, since the point branch has
                                    // finished with this line.
                                    continue;
                                }
                                catch
                                {
                                    // Any failure while building the point, such as a bad number
                                    // or date, drops only that point and moves on to the next line
                                    // instead of ending the restore.
                                    continue;
                                }
                            }
                            else if (_tok == "Sensor")
                                _tempsensortype = _value;
                            else if (_tok == "Sonde")
                                _tempsensortype = _value;
                            else if (_tok == "Sensore")
                                _tempsensortype = _value;
                            else if (_tok == "センサ")
                                _tempsensortype = _value;
                            else if (_tok == "센서")
                                _tempsensortype = _value;
                            else if (_tok == "Датчик")
                                _tempsensortype = _value;
                            else if (_tok == "传感器")
                                _tempsensortype = _value;
                            else if (_tok == rmIDGenText.GetString("HighText", _culture) + " %")//Language String
                            {
                                // The High % and Low % keys are the localized word followed by "
                                // %". Values are parsed in the file's culture and re-sent with one
                                // decimal; for example "12,34" in a comma culture becomes 12.34
                                // and is sent rounded to 12.3.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CALDEL_REG, _doubleval.ToString("F1"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("LowText", _culture) + " %")//Language String
                            {
                                // Low % goes to the CALDEL_OUT parameter, just as High % goes to
                                // CALDEL_REG.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_CALDEL_OUT, _doubleval.ToString("F1"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("MoistureText", _culture) + " " + rmIDGenText.GetString("LowText", _culture))//Language String
                            {
                                // The moisture and unscaled range keys join two localized words
                                // with a single space, for example the moisture text, a blank and
                                // the low text. Each value is re-sent with one decimal.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_RAWRANGE_OUTRAW_OUT, _doubleval.ToString("F1"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("MoistureText", _culture) + " " + rmIDGenText.GetString("HighText", _culture))//Language String
                            {
                                // Moisture high sets the maximum of the output range, and moisture
                                // low above sets its lower end.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_RAWRANGE_OUTRAW_MAX, _doubleval.ToString("F1"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("UnscaledText", _culture) + " " + rmIDGenText.GetString("LowText", _culture))//Language String
                            {
                                // Unscaled low and high set the raw ends of the same range through
                                // the RAW_OUT and RAW_MAX parameters.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_RAWRANGE_OUTRAW_RAW_OUT, _doubleval.ToString("F1"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("UnscaledText", _culture) + " " + rmIDGenText.GetString("HighText", _culture))//Language String
                            {
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_RAWRANGE_OUTRAW_RAW_MAX, _doubleval.ToString("F1"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("ElectronicText", _culture) + " " + rmIDGenText.GetString("CoeffsText", _culture) && _tempsensortype == _matchingSensor.ID)//Language String
                            {
                                // The temperature-compensation settings apply only while the last
                                // sensor-name line matched this sensor's ID; otherwise the line
                                // falls through to the later comparisons. Coefficients are sent
                                // with four decimals, so 0.00123 becomes 0.0012.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_ELEC_TEMPCOMP_SENSOR, _doubleval.ToString("F4"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("ResonatorText", _culture) + " " + rmIDGenText.GetString("CoeffsText", _culture) && _tempsensortype == _matchingSensor.ID)//Language String
                            {
                                // Resonator coefficient: four decimals, with the same sensor-ID
                                // guard.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_RESON_TEMPCOMP_SENSOR, _doubleval.ToString("F4"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("MaterialText", _culture) + " " + rmIDGenText.GetString("CoeffsText", _culture) && _tempsensortype == _matchingSensor.ID)//Language String
                            {
                                // Material coefficient: four decimals, with the same sensor-ID
                                // guard.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_MATERIAL_TEMPCOMP_SENSOR, _doubleval.ToString("F4"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("WaterText", _culture) && _tempsensortype == _matchingSensor.ID)//Language String
                            {
                                // The water value is sent to the register reference parameter with
                                // one decimal and is guarded by the sensor ID.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_REGISTER_TEMPCOMP_REF, _doubleval.ToString("F1"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("AirText", _culture) && _tempsensortype == _matchingSensor.ID)//Language String
                            {
                                // The air value is sent to the FLOAT_UNUSED_3 parameter with one
                                // decimal, under the same guard.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_FLOAT_UNUSED_3, _doubleval.ToString("F1"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("AmplitudeText", _culture) + " " + rmIDGenText.GetString("ResonatorText", _culture) + " " + rmIDGenText.GetString("TempCompText", _culture) + " " + rmIDGenText.GetString("CoeffsText", _culture) && _tempsensortype == _matchingSensor.ID)//Language String
                            {
                                // Amplitude keys join four localized words with single spaces:
                                // amplitude, resonator, temperature compensation and coefficients.
                                // This value goes to the resonator amplitude parameter with four
                                // decimals.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_RESON_TEMPCOMP_AMP, _doubleval.ToString("F4"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("AmplitudeText", _culture) + " " + rmIDGenText.GetString("MaterialText", _culture) + " " + rmIDGenText.GetString("TempCompText", _culture) + " " + rmIDGenText.GetString("CoeffsText", _culture) && _tempsensortype == _matchingSensor.ID)//Language String
                            {
                                // Material amplitude coefficient, built and formatted like the
                                // resonator one.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_MATERIAL_TEMPCOMP_AMP, _doubleval.ToString("F4"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("AmplitudeText", _culture) + " " + rmIDGenText.GetString("ElectronicText", _culture) + " " + rmIDGenText.GetString("TempCompText", _culture) + " " + rmIDGenText.GetString("CoeffsText", _culture) && _tempsensortype == _matchingSensor.ID)//Language String
                            {
                                // Electronic amplitude coefficient, built and formatted like the
                                // resonator one.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_ELEC_TEMPCOMP_AMP, _doubleval.ToString("F4"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("AmplitudeText", _culture) + " " + rmIDGenText.GetString("WaterText", _culture) && _tempsensortype == _matchingSensor.ID)//Language String
                            {
                                // Amplitude water and amplitude air are one-decimal values; air is
                                // sent to FLOAT_UNUSED_4.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_REGISTER_TEMPCOMP_REF_AMP, _doubleval.ToString("F1"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("AmplitudeText", _culture) + " " + rmIDGenText.GetString("AirText", _culture) && _tempsensortype == _matchingSensor.ID)//Language String
                            {
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_FLOAT_UNUSED_4, _doubleval.ToString("F1"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("ElectronicText", _culture) + " " + rmSenConText.GetString("LblOffsetText", _culture) && _tempsensortype == _matchingSensor.ID)//Language String
                            {
                                // Offset keys combine a backup-file word with the offset label
                                // from the configuration resources. Values are sent with two
                                // decimals, so -3.456 becomes -3.46.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_ELEC_TEMPCOMP_UC, _doubleval.ToString("F2"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("ResonatorText", _culture) + " " + rmSenConText.GetString("LblOffsetText", _culture) && _tempsensortype == _matchingSensor.ID)//Language String
                            {
                                // Resonator offset, two decimals, guarded by the sensor ID.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_RESON_TEMPCOMP_UC, _doubleval.ToString("F2"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("MaterialText", _culture) + " " + rmSenConText.GetString("LblOffsetText", _culture) && _tempsensortype == _matchingSensor.ID)//Language String
                            {
                                // Material offset, two decimals, guarded by the sensor ID.
                                _doubleval = Convert.ToDouble(_value, _culture);
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_MATERIAL_TEMPCOMP_UC, _doubleval.ToString("F2"));
                                _count++;
                            }
                            else if (_tok == rmIDGenText.GetString("OPTypeText", _culture))//Language String
                            {
                                // Output type: the two current-range texts are fixed and the same
                                // in every language; only the compatibility text is localized.
                                // These map to codes 0, 1 and 2, and any other value is ignored.
                                if (_value == "4-20mA")
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_AIN_MODE, "0");
                                    _count++;
                                }
                                else if (_value == "0-20mA (0-10V)")
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_AIN_MODE, "1");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("CompatibilityText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_AIN_MODE, "2");
                                    _count++;
                                }
                            }
                            else if (_tok == rmIDGenText.GetString("OPVarText", _culture) + " 1")//Language String
                            {
                                // Output variable 1 selects one of fourteen sources, sent as an
                                // index from 0 to 13 in the order of these branches. The suffixes
                                // " US" and " US 2" and the word "Brix" are fixed text. So the raw
                                // text followed by " US" sends 3, while the same text followed by
                                // " US 2" sends 10.
                                if (_value == rmIDGenText.GetString("RawText", _culture) + " " + rmIDGenText.GetString("MoistureText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG1, "0");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("FilteredText", _culture) + " " + rmIDGenText.GetString("MoistureText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG1, "1");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("AverageText", _culture) + " " + rmIDGenText.GetString("MoistureText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG1, "2");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("RawText", _culture) + " US")//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG1, "3");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("FilteredText", _culture) + " US")//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG1, "4");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("AverageText", _culture) + " US")//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG1, "5");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("RemValueText", _culture))//Language String
                                {
                                    // The remote value text is a single localized word with no
                                    // suffix.
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG1, "6");
                                    _count++;
                                }
                                else if (_value == "Brix")
                                {
                                    // "Brix" is compared as fixed text in every language, as it is
                                    // for the calibration type.
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG1, "7");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("StrainText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG1, "8");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("MaterialText", _culture) + " " + rmIDGenText.GetString("TemperatureText", _culture))//Language String
                                {
                                    // The material temperature option joins two localized words
                                    // with a blank and selects index 9.
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG1, "9");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("RawText", _culture) + " US 2")//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG1, "10");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("FilteredText", _culture) + " US 2")//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG1, "11");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("AutoTrackValueText", _culture))//Language String
                                {
                                    // The two auto-track options, value and deviation, occupy the
                                    // last indices, 12 and 13.
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG1, "12");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("AutoTrackDeviationText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG1, "13");
                                    _count++;
                                }
                            }
                            else if (_tok == rmIDGenText.GetString("OPVarText", _culture) + " 2")//Language String
                            {
                                if (_value == rmIDGenText.GetString("RawText", _culture) + " " + rmIDGenText.GetString("MoistureText", _culture))//Language String
                                {
                                    // Output variable 2 uses exactly the same value-to-index table
                                    // as variable 1; only the target register differs.
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG2, "0");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("FilteredText", _culture) + " " + rmIDGenText.GetString("MoistureText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG2, "1");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("AverageText", _culture) + " " + rmIDGenText.GetString("MoistureText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG2, "2");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("RawText", _culture) + " US")//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG2, "3");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("FilteredText", _culture) + " US")//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG2, "4");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("AverageText", _culture) + " US")//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG2, "5");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("RemValueText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG2, "6");
                                    _count++;
                                }
                                else if (_value == "Brix")
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG2, "7");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("StrainText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG2, "8");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("MaterialText", _culture) + " " + rmIDGenText.GetString("TemperatureText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG2, "9");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("RawText", _culture) + " US 2")//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG2, "10");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("FilteredText", _culture) + " US 2")//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG2, "11");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("AutoTrackValueText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG2, "12");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("AutoTrackDeviationText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_REG2, "13");
                                    _count++;
                                }
                            }
                            else if (_tok == rmIDGenText.GetString("OPVarText", _culture) + " " + rmIDGenText.GetString("MeasurementModeText", _culture))//Language String
                            {
                                // The key and the values for this branch are looked up in the
                                // file's culture. No request is
                                // queued: only the in-memory sensor's ConfigOutputMode is set to
                                // F, A, V, E or I, and an unmatched value leaves it unchanged.
                                if (_value == rmIDGenText.GetString("StdModeText", _culture))//Language String
                                    _matchingSensor.ConfigOutputMode = 'F';
                                else if (_value == rmIDGenText.GetString("ModeAText", _culture))//Language String
                                    _matchingSensor.ConfigOutputMode = 'A';
                                else if (_value == rmIDGenText.GetString("ModeVText", _culture))//Language String
                                    _matchingSensor.ConfigOutputMode = 'V';
                                else if (_value == rmIDGenText.GetString("ModeEText", _culture))//Language String
                                    _matchingSensor.ConfigOutputMode = 'E';
                                else if (_value == rmIDGenText.GetString("ModeIText", _culture))//Language String
                                    _matchingSensor.ConfigOutputMode = 'I';
                            }
                            else if (_tok == rmIDGenText.GetString("OPVarText", _culture) + " 2 " + rmIDGenText.GetString("MeasurementModeText", _culture))//Language String
                            {
                                // Same as the first output's mode, but stored in
                                // ConfigOutput2Mode. Its key has " 2 " between the two localized
                                // words.
                                if (_value == rmIDGenText.GetString("StdModeText", _culture))//Language String
                                    _matchingSensor.ConfigOutput2Mode = 'F';
                                else if (_value == rmIDGenText.GetString("ModeAText", _culture))//Language String
                                    _matchingSensor.ConfigOutput2Mode = 'A';
                                else if (_value == rmIDGenText.GetString("ModeVText", _culture))//Language String
                                    _matchingSensor.ConfigOutput2Mode = 'V';
                                else if (_value == rmIDGenText.GetString("ModeEText", _culture))//Language String
                                    _matchingSensor.ConfigOutput2Mode = 'E';
                                else if (_value == rmIDGenText.GetString("ModeIText", _culture))//Language String
                                    _matchingSensor.ConfigOutput2Mode = 'I';
                            }
                            else if (_tok == rmIDGenText.GetString("Input1UseText", _culture))//Language String
                            {
                                // Input 1 use maps five localized texts to the codes 0 to 4:
                                // unused, average/hold, moisture/temperature, synchronised average
                                // and measurement start.
                                if (_value == rmIDGenText.GetString("UnusedText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DIN1_MODE, "0");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("AvgHoldText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DIN1_MODE, "1");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("MoisTempText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DIN1_MODE, "2");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("SyncAverageText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DIN1_MODE, "3");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("MeasureStartText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DIN1_MODE, "4");
                                    _count++;
                                }
                            }
                            else if (_tok == rmIDGenText.GetString("Input2UseText", _culture))//Language String
                            {
                                // Input 2 values mostly carry a localized direction in brackets.
                                // Unused on its own sends 0, the input form sends 1 and the seven
                                // output forms send 2 to 8. The value must match exactly,
                                // including the single blank before the bracket.
                                if (_value == rmIDGenText.GetString("UnusedText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DIN2_MODE, "0");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("MoisTempText", _culture) + " (" + rmIDGenText.GetString("InputText", _culture) + ")")//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DIN2_MODE, "1");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("BinEmptyText", _culture) + " (" + rmIDGenText.GetString("OutputText", _culture) + ")")//Language String
                                {
                                    // Output forms join a localized label with " (", the localized
                                    // output word and ")".
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DIN2_MODE, "2");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("DataInvalidText", _culture) + " (" + rmIDGenText.GetString("OutputText", _culture) + ")")//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DIN2_MODE, "3");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("ProbeOKText", _culture) + " (" + rmIDGenText.GetString("OutputText", _culture) + ")")//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DIN2_MODE, "4");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("VibratorControlText", _culture) + " (" + rmIDGenText.GetString("OutputText", _culture) + ")")//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DIN2_MODE, "5");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("TempAlarmText", _culture) + " (" + rmIDGenText.GetString("OutputText", _culture) + ")")//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DIN2_MODE, "6");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("AutoTrackStableText", _culture) + " (" + rmIDGenText.GetString("OutputText", _culture) + ")")//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DIN2_MODE, "7");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("CalOutofRangeText", _culture) + " (" + rmIDGenText.GetString("OutputText", _culture) + ")")//Language String
                                {
                                    // The calibration-out-of-range output is the last code, 8.
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DIN2_MODE, "8");
                                    _count++;
                                }
                            }
                            else if (_tok == rmIDGenText.GetString("AlarmModeText", _culture))//Language String
                            {
                                // The alarm mode value is forwarded unchanged as text and is not
                                // counted in _count.
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_ALARM_MODE, _value);
                            }
                            else if (_tok == rmIDGenText.GetString("AvgHoldText", _culture) + " " + rmIDGenText.GetString("DelayText", _culture))//Language String
                            {
                                // The delay is matched as text rather than parsed, so both the '.'
                                // and ',' spellings are listed. The value sent is an index, so
                                // "1,5" sends 3 and "5" sends 5. A value outside the six listed
                                // steps queues nothing.
                                switch (_value)
                                {
                                    case "0":
                                    case "0.0":
                                    case "0,0":
                                        SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_SYNC_DELAY, "0");
                                        _count++;
                                        break;
                                    case "0.5":
                                    case "0,5":
                                        SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_SYNC_DELAY, "1");
                                        _count++;
                                        break;
                                    case "1.0":
                                    case "1,0":
                                    case "1":
                                        SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_SYNC_DELAY, "2");
                                        _count++;
                                        break;
                                    case "1.5":
                                    case "1,5":
                                        SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_SYNC_DELAY, "3");
                                        _count++;
                                        break;
                                    case "2.0":
                                    case "2,0":
                                    case "2":
                                        SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_SYNC_DELAY, "4");
                                        _count++;
                                        break;
                                    case "5.0":
                                    case "5,0":
                                    case "5":
                                        SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_SYNC_DELAY, "5");
                                        _count++;
                                        break;
                                }
                            }
                            else if (_tok == rmIDGenText.GetString("AverageModeText", _culture))//Language String
                            {
                                // Average mode: the raw text sends 0 and the filtered text sends
                                // 1. Neither is counted in _count.
                                if (_value == rmIDGenText.GetString("RawText", _culture))//Language String
                                {			
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_AVG, "0");
                                }
                                if (_value == rmIDGenText.GetString("FilteredText", _culture))//Language String
                                {			
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_AVG, "1");
                                }
                            }
                            else if (_tok == rmIDGenText.GetString("FiltTimeText", _culture))//Language String
                            {
                                // Filter time: the six standard steps are matched as text and sent
                                // as indices 0 to 5, so "7,5" sends 4.
                                switch (_value)
                                {
                                    case "0":
                                    case "0.0":
                                    case "0,0":
                                        SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_FILTER_1_TIME, "0");
                                        _count++;
                                        break;
                                    case "1.0":
                                    case "1,0":
                                    case "1":
                                        SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_FILTER_1_TIME, "1");
                                        _count++;
                                        break;
                                    case "2.5":
                                    case "2,5":
                                        SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_FILTER_1_TIME, "2");
                                        _count++;
                                        break;
                                    case "5.0":
                                    case "5,0":
                                    case "5":
                                        SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_FILTER_1_TIME, "3");
                                        _count++;
                                        break;
                                    case "7.5":
                                    case "7,5":
                                        SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_FILTER_1_TIME, "4");
                                        _count++;
                                        break;
                                    case "10.0":
                                    case "10,0":
                                    case "10":
                                        SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_FILTER_1_TIME, "5");
                                        _count++;
                                        break;
                                    default:
                                        // Any other time is parsed with the file's culture and
                                        // sent rounded to a whole number. Under a culture using
                                        // '.', "3.7" becomes 3.7 and is sent as "4". A value that
                                        // does not parse ends the restore through the outer catch.
                                        _doubleval = Convert.ToDouble(_value, _culture);
                                        SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_FILTER_1_TIME, _doubleval.ToString("F0"));
                                        _count++;
                                        break;
                                }
                            }
                            else if (_tok == rmIDGenText.GetString("SlewRateText", _culture) + " +")//Language String
                            {
                                // Positive slew rate: none, light, medium and heavy map to 0 to 3,
                                // and other values are ignored.
                                if (_value == rmIDGenText.GetString("NoneText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_CHANGE_UP, "0");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("LightText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_CHANGE_UP, "1");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("MediumText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_CHANGE_UP, "2");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("HeavyText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_CHANGE_UP, "3");
                                    _count++;
                                }
                            }
                            else if (_tok == rmIDGenText.GetString("SlewRateText", _culture) + " -")//Language String
                            {
                                // Negative slew rate uses the same four-step table against the
                                // change-down parameter.
                                if (_value == rmIDGenText.GetString("NoneText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_CHANGE_DOWN, "0");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("LightText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_CHANGE_DOWN, "1");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("MediumText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_CHANGE_DOWN, "2");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("HeavyText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_CHANGE_DOWN, "3");
                                    _count++;
                                }
                            }
                            else if (_tok == rmIDGenText.GetString("DSPText", _culture))//Language String
                            {
                                // DSP mode has six levels: unused sends 0, then very light, light,
                                // medium and heavy up to very heavy, which sends 5.
                                if (_value == rmIDGenText.GetString("UnusedText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DSP_MODE, "0");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("VeryLightText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DSP_MODE, "1");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("LightText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DSP_MODE, "2");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("MediumText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DSP_MODE, "3");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("HeavyText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DSP_MODE, "4");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("VeryHeavyText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_DSP_MODE, "5");
                                    _count++;
                                }
                            }
                            else if (_tok == rmIDGenText.GetString("FilterIncludeText", _culture))//Language String
                            {
                                // This key comes from the file's culture. The value is forwarded
                                // as text with every comma turned into '.', so "2,5" is sent as
                                // "2.5" whatever the culture. It is not counted in _count.
                                _value = _value.Replace(',', '.');
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.MODBUS_FILTER_MAX, _value);
                            }
                            else if (_tok == rmIDGenText.GetString("MatTempAlarmHiText", _culture))//Language String
                            {
                                // High material temperature alarm, forwarded as text after the
                                // same comma-to-point replacement.
                                _value = _value.Replace(',', '.');
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_ALARM_MATERIAL_TEMPERATURE_HIGH, _value);
                            }
                            else if (_tok == rmIDGenText.GetString("MatTempAlarmLoText", _culture))//Language String
                            {
                                // Low material temperature alarm, handled the same way as the high
                                // one.
                                _value = _value.Replace(',', '.');
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_ALARM_MATERIAL_TEMPERATURE_LOW, _value);
                            }
                            else if (_tok == rmIDGenText.GetString("AutoTrackTimeText", _culture))//Language String
                            {
                                // Auto-track time, forwarded as text with commas replaced by
                                // points.
                                _value = _value.Replace(',', '.');
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_AUTOTRACK_TIME, _value);
                            }
                            else if (_tok == rmIDGenText.GetString("AutoTrackThresholdText", _culture))//Language String
                            {
                                // Only trailing separators are stripped: "12." and "12," become
                                // "12". "1.5" is sent unchanged because TrimEnd stops at the first
                                // character from the end that is not a separator.
                                if (_value.Contains(".") || _value.Contains(","))
                                {
                                    _value = _value.TrimEnd('.', ',');
                                }
                                SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SENSOR_AUTOTRACK_THRESHOLD, _value);
                            }
                            else if (_tok == rmIDGenText.GetString("MeasurementModeText", _culture))//Language String
                            {
                                if (_value == rmIDGenText.GetString("StdModeText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_AIN_MEAS_MODE, "0");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("ModeAText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_AIN_MEAS_MODE, "1");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("ModeVText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_AIN_MEAS_MODE, "2");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("ModeEText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_AIN_MEAS_MODE, "3");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("ModeIText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_AIN_MEAS_MODE, "4");
                                    _count++;
                                }
                            }
                            else if (_tok == rmIDGenText.GetString("MeasurementModeText", _culture) + " 2")//Language String
                            {
                                // The second analogue input uses the same five-text table against
                                // SYSTEM_AIN2_MEAS_MODE.
                                if (_value == rmIDGenText.GetString("StdModeText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_AIN2_MEAS_MODE, "0");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("ModeAText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_AIN2_MEAS_MODE, "1");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("ModeVText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_AIN2_MEAS_MODE, "2");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("ModeEText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_AIN2_MEAS_MODE, "3");
                                    _count++;
                                }
                                else if (_value == rmIDGenText.GetString("ModeIText", _culture))//Language String
                                {
                                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Parameter_set, SensorClass.Sensor.Parameter.SYSTEM_AIN2_MEAS_MODE, "4");
                                    _count++;
                                }
                            }
                        }
                    }
                    // Closes the file before the save is queued. This point is reached only when
                    // every line was processed without an exception escaping to the catch.
                    textFile.Close();
                    // The save command is queued after all the set requests, so it is the last
                    // request of this restore, and it is counted like them.
                    SensorComms.AddRequest(_matchingSensor, HydroLinkProtocol.HydroLink.MessageType.Command, SensorClass.Sensor.Parameter.PARAM_SAVE, "");
                    _count++;
                    // The poll budget is two polls per request queued by this restore, at 300 ms
                    // each. For example, 20 queued requests allow 40 polls, about 12 seconds,
                    // before the loop gives up.
                    int _target = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                    int timeout = (_target - _id) * 2;
                    // Ends when RequestsComplete reaches the second snapshot or when the
                    // budget is spent. Because timeout-- tests the old value, a budget of 2 allows
                    // exactly two polls. Nothing in this loop advances the counters, so they must
                    // change outside it.
                    while ((SensorComms.RequestsComplete < _target) && (timeout-- > 0))
                    {
                        // While waiting, the restore button shows a large "/" or "\" glyph as a
                        // busy indicator, flipped once per poll.
                        btnRestoreFromFile.Font = new Font(btnRestoreFromFile.Font.Name, 24, btnRestoreFromFile.Font.Style);
                        if (btnRestoreFromFile.Text == "/")
                            btnRestoreFromFile.Text = @"\";
                        else
                            btnRestoreFromFile.Text = "/";
                        btnRestoreFromFile.Refresh();
                        System.Threading.Thread.Sleep(300);
                    }
                }
                catch (Exception exp)
                {
                    if (textFile != null)
                        textFile.Close();
                    // The message adds the last key and value read, so the failing line of the
                    // backup can be found. This method queues no save command for requests that
                    // were queued before the failure.
                    MessageBox.Show(exp.Message + "\n\r" + _tok + "\n\r" + _value, "Morgan");
                }
            }

            // Reached after Yes, No or an error. The button's normal font size and localized
            // caption replace the spinner glyph.
            btnRestoreFromFile.Font = new Font(btnRestoreFromFile.Font.Name, ClassGlobal.ControlFontSize, btnRestoreFromFile.Font.Style);
            btnRestoreFromFile.Text = rmCMBSText.GetString("BtnRestoreText", ClassGlobal.Culture);
            // Menu and Next are always usable afterwards. The file backup and restore buttons are
            // enabled only for the Engineer access level.
            btnMenu.Enabled = true;
            btnNext.Enabled = true;
            btnBackupToFile.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            btnRestoreFromFile.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            // On the listed configurations, the memory backup, memory restore and factory reset
            // buttons are re-enabled for Engineer users only. On any other configuration they keep
            // their current state, which is disabled after a confirmed restore and unchanged after
            // a No.
            switch (_matchingSensor.CustomConfigs)
            {
                case SensorClass.Sensor.SensorConfig.Humidity:
                case SensorClass.Sensor.SensorConfig.CO2:
                case SensorClass.Sensor.SensorConfig.Moisture:
                case SensorClass.Sensor.SensorConfig.Microwave:
                case SensorClass.Sensor.SensorConfig.MicrowaveTemp:
                case SensorClass.Sensor.SensorConfig.HumidityTemperature:
                case SensorClass.Sensor.SensorConfig.Penetrometer:
                case SensorClass.Sensor.SensorConfig.MP2016_Electronic:
                case SensorClass.Sensor.SensorConfig.MP2016_Resonator:
                case SensorClass.Sensor.SensorConfig.MP2016_Material:
                case SensorClass.Sensor.SensorConfig.Electrochemical:
                case SensorClass.Sensor.SensorConfig.HyperspectralEncoder:
                case SensorClass.Sensor.SensorConfig.HyperspectralVoltage:
                case SensorClass.Sensor.SensorConfig.EC_1V3:
                    btnBackupToMemory.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                    btnRestoreFromMemory.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                    btnResetFactory.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                    break;
                default:
                    break;
            }
        }
    }
}
