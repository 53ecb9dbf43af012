/*
 * Builds a readable UTF-16 text report of the selected sensor's settings and saves it in the
 * backup folder on the \Hard Disk card. BackupSensorToText first locks the form's buttons and
 * checks that the card looks like a real mounted drive. It then refreshes the sensor's cached values
 * through the ClassGlobal and ClassCalibrations readers and six queued SensorComms requests. Next
 * it writes one labelled line per setting, and the sensor's CustomConfigs value decides which
 * sections appear. Labels come from several localized resource sets in ClassGlobal.Culture, and
 * the finally block always puts the button text back and re-enables buttons by access level and
 * sensor config.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Resources;
using System.Diagnostics;
using HydroView_IV.Classes;
using HydroView_IV.Properties;
using SensorClass;
using HydroLinkProtocol;
using Ionic.Zip;

namespace HydroView_IV
{
    public partial class Sensor0bForm : Form
    {
        #region Backup to file method

        #region Sensor backup

        /// <summary>
        /// Backup all configuration settings of the active sensor into a file
        /// </summary>
        private void BackupSensorToText()
        {
            // Create a resource manager for each of the languages strings of the local files that will be used
            ResourceManager LanguagesStringsConfigBackup = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.BackupFile.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            // Six resource sets supply the labels. The backup-file set gives most line labels. The
            // message-box set gives the no-drive warning and the restored button caption. The four
            // sensor-setup page sets lend wording shared with those pages: run-time units, the
            // undefined word, the sixth coefficient-set name, the offset word, the rules wording
            // and the table column titles. All six are declared before the try, so the finally
            // block can still read the button caption even when the backup fails early.
            ResourceManager LanguagesStringsCustomMessageBox = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            ResourceManager LanguagesStringsMixerConfig3 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            ResourceManager LanguagesStringsMixerConfig2 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig2.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            ResourceManager LanguagesStringsMixerConfig1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            ResourceManager LanguagesStringsMixerConfig4 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            // The try covers the whole backup. Any file, parse or index error jumps straight to
            // the catch, which only reports it. The finally block then restores the button
            // captions and enable states, so the form is usable again after a failed backup as
            // well as after a good one.
            FileStream fFile = null;
            try
            {
                // Disable the next and backup buttons to indicate busy
                Invoke(ClassGlobal.ChangeControlEnable, btnMenu, false);
                // Each change goes through Invoke, so it runs on the thread that owns the form's
                // controls. That lets BackupSensorToText run on a worker thread, which it needs
                // because it sleeps in the request wait loop further down. All seven action
                // buttons are disabled, so the user cannot start a second backup, a restore, a
                // factory reset or a page change while this one is reading the sensor and writing
                // the file.
                Invoke(ClassGlobal.ChangeControlEnable, btnNext, false);
                Invoke(ClassGlobal.ChangeControlEnable, btnBackupToFile, false);
                Invoke(ClassGlobal.ChangeControlEnable, btnBackupToMemory, false);
                Invoke(ClassGlobal.ChangeControlEnable, btnRestoreFromFile, false);
                Invoke(ClassGlobal.ChangeControlEnable, btnRestoreFromMemory, false);
                Invoke(ClassGlobal.ChangeControlEnable, btnResetFactory, false);

                // Create the folders to contain the backup files if they don't exist
                if (Directory.Exists("\\Hard Disk"))
                {
                    // The only test for the card is whether \Hard Disk exists. The backup folder
                    // tree is created on demand, and Directory.CreateDirectory also creates the
                    // HydroView_IV folder when that is missing, so one call builds the whole path.
                    if (!Directory.Exists("\\Hard Disk\\HydroView_IV\\BackupFiles"))
                    {
                        Directory.CreateDirectory("\\Hard Disk\\HydroView_IV\\BackupFiles");
                    }

                    // Add a .txt extension to the file name if it's not already there
                    if (!backupfilename.Contains("."))
                    {
                        // backupfilename is a member of the form, not a local, so the added
                        // extension stays on it after this call returns. Any dot anywhere in the
                        // name counts as an extension: "mixer1" becomes "mixer1.txt", while
                        // "mixer.1" and "a.b.c" are kept unchanged and get no .txt.
                        backupfilename += ".txt";
                    }

                    // Generate the file path
                    string BackupFilePath = "\\Hard Disk\\HydroView_IV\\BackupFiles\\" + backupfilename;

                    // Delete any backup file with the same name
                    if (File.Exists(BackupFilePath))
                    {
                        // Delete the backup file with the same name
                        File.Delete(BackupFilePath);
                    }

                    // Check if the \Hard Disk drive is available. This drive is not always mounted automatically under Windows
                    if(Directory.GetCreationTime("\\Hard Disk").AddSeconds(2) > System.DateTime.Now)
                    {
                        // The drive was not available so notify the user
                        CustomMessageBoxForm MblNoDrive = new CustomMessageBoxForm();
                        // Reached when \Hard Disk reports a creation time less than two seconds
                        // old. The code takes that to mean the folder was only just made, not that
                        // it is a mounted card. For example, a folder created 1.5 s ago gives
                        // creation time plus 2 s later than now, so this warning is shown. A
                        // folder created a minute ago passes and the backup goes ahead. The
                        // message uses the same no-drive text as the branch where \Hard Disk is
                        // absent.
                        MblNoDrive.SetupControls();
                        MblNoDrive.Show(null, LanguagesStringsCustomMessageBox.GetString("LblNoDriveDescText", ClassGlobal.Culture), MessageBoxButtons.OK);

                        // Delete the directories that are mistakenly created
                        Directory.Delete("\\Hard Disk\\HydroView_IV\\BackupFiles");
                        // Directory.Delete without the recursive flag only removes an empty
                        // folder, so the tree is removed innermost first: BackupFiles, then
                        // HydroView_IV, then \Hard Disk itself. Reversing the order would make the
                        // first call throw, and the catch would end the backup. No file is written
                        // on this branch.
                        Directory.Delete("\\Hard Disk\\HydroView_IV");
                        Directory.Delete("\\Hard Disk");

                    }
                    else
                    {
                        // Add a .txt extension to the file name if it's not already there
                        if (!backupfilename.Contains("."))
                        {
                            // The extension was already added above, so here the name already
                            // contains a dot and this repeat leaves it as it is. The path rebuilt
                            // next is the same string as the one computed earlier.
                            backupfilename += ".txt";
                        }

                        // Generate the file path
                        BackupFilePath = "\\Hard Disk\\HydroView_IV\\BackupFiles\\" + backupfilename;

                        // Delete any backup file with the same name
                        if (File.Exists(BackupFilePath))
                        {
                            // Delete the backup file with the same name
                            File.Delete(BackupFilePath);
                        }

                        // Set the button font to a larger size
                        Invoke(ClassGlobal.ChangeControlFontSize, btnBackupToFile, 24);

                        // Indicate the progress of the backup
                        Invoke(ClassGlobal.ChangeTextBox, btnBackupToFile, "10%");

                        // Read the sensor configuration
                        ClassGlobal.ReadSensorIOConfig();
                        // The readers run one after another on this thread, and the button caption
                        // moves on after each one, so the user sees 10% rising towards 90% while
                        // the sensor is queried. The writing code below never talks to the sensor
                        // itself. It only reads the Sensor entry taken from
                        // ClassGlobal.SensorList, so every value in the file is whatever these
                        // calls and the queued requests have left in that entry.
                        Invoke(ClassGlobal.ChangeTextBox, btnBackupToFile, "40%");

                        // Read the configuration
                        ClassGlobal.ReadSensorSigProcConfig();
                        Invoke(ClassGlobal.ChangeTextBox, btnBackupToFile, "50%");

                        // Read the factory information
                        ClassGlobal.ReadSensorFactoryConfig();
                        Invoke(ClassGlobal.ChangeTextBox, btnBackupToFile, "60%");

                        // Read the calibration
                        ClassCalibrations.ReadSensorCalibration(ClassGlobal.ConfigSensor);
                        // Both ClassCalibrations calls are given the ClassGlobal.ConfigSensor
                        // index, the same index that picks TmpSensor below. That ties the
                        // calibration values and the point table printed later to the same list
                        // entry as the rest of the report.
                        Invoke(ClassGlobal.ChangeTextBox, btnBackupToFile, "70%");

                        // Read the calibration points
                        ClassCalibrations.ReadSensorCalibrationPoints(ClassGlobal.ConfigSensor);
                        Invoke(ClassGlobal.ChangeTextBox, btnBackupToFile, "90%");

                        // Get the sensor
                        Sensor TmpSensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];

                        // Use a timeout of 20 seconds
                        int TimeOut = 200;

                        // Get the SPI request counter
                        int SPIRequestCounter = SensorComms.RequestsComplete + SensorComms.RequestsPending;

                        // Add the SPI Requests
                        SensorComms.AddRequest(TmpSensor, HydroLink.MessageType.Read_Multiple_SPI, Sensor.Parameter.SPI1_8_Speed, "");
                        // The baseline adds RequestsComplete and RequestsPending before anything
                        // is queued, so requests already waiting from other traffic are counted
                        // too. With 40 complete and 2 pending, the baseline is 42, and the loop
                        // below waits for 48 completions: the two that were already pending plus
                        // the six queued here. Three of the six are multiple-register SPI reads.
                        SensorComms.AddRequest(TmpSensor, HydroLink.MessageType.Read_Multiple_SPI, Sensor.Parameter.SPI2_16_Speed, "");
                        SensorComms.AddRequest(TmpSensor, HydroLink.MessageType.Read_Multiple_SPI, Sensor.Parameter.SPI3_32_Speed, "");

                        // Add the frequency calibration requests
                        SensorComms.AddRequest(TmpSensor, HydroLink.MessageType.Read_Memory32, Sensor.Parameter.ADV_RES_FREQ_CALIB, "");
                        // Two 32-bit memory reads are queued between the SPI block reads and the
                        // temperature register read. The wait below compares against the baseline
                        // plus 6, which must equal the number of AddRequest calls in this block.
                        // Adding or removing a request here means changing that 6, or the loop
                        // either stops early or always runs to its timeout.
                        SensorComms.AddRequest(TmpSensor, HydroLink.MessageType.Read_Memory32, Sensor.Parameter.ADV_ELEC_FREQ_CALIB, "");

                        // Add the temperature request
                        SensorComms.AddRequest(TmpSensor, HydroLink.MessageType.Read_Multiple_SPI, Sensor.Parameter.TEMPERATURE_REGISTER, "");

                        // Wait until the requests have been handled
                        while (SensorComms.RequestsComplete < (SPIRequestCounter + 6) && TimeOut > 0)
                        {
                            // Wait for the multiple read SPI requests
                            Thread.Sleep(100);
                            // Each pass sleeps 100 ms and counts TimeOut down from 200, so the
                            // wait lasts about 20 s at most. On timeout nothing is reported: the
                            // file is still written from whatever values the sensor entry already
                            // holds, which may predate these requests.
                            TimeOut--;
                        }

                        // Indicate the progress of the backup
                        Invoke(ClassGlobal.ChangeTextBox, btnBackupToFile, "100%");

                        // Open the file for writing
                        fFile = File.OpenWrite(BackupFilePath);

                        // Write a UTF-16 unicode byte order mark
                        fFile.WriteByte(0xff);
                        // File.OpenWrite does not truncate an existing file, which is why any file
                        // with the same name was deleted first; otherwise a shorter new report
                        // would keep the tail of the old one. 0xFF then 0xFE is the little-endian
                        // UTF-16 byte order mark, and it matches the little-endian UnicodeEncoding
                        // created next. GetBytes does not emit the mark itself, so it is written
                        // once by hand at offset zero.
                        fFile.WriteByte(0xfe);

                        // Create a Unicode encoding class for strings
                        UnicodeEncoding AsciiText = new UnicodeEncoding(false, true);

                        // Write the title
                        fFile.Write(AsciiText.GetBytes("#===========================================#"), 0, "#===========================================#".Length * 2);
                        // Every line break in the file is the four bytes 0D 00 0A 00: a carriage
                        // return and a line feed, each as one little-endian UTF-16 unit. Two such
                        // groups in a row, as after this title block, leave a blank line. Writing
                        // single bytes such as 0D 0A without the zero bytes would shift every
                        // later character by one byte and garble the rest of the file.
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);
                        // Stream.Write takes a byte count. This encoder turns each C# char into
                        // exactly two bytes, so Length * 2 equals the length of the GetBytes
                        // array; a 10-char line writes 20 bytes. The encoder was built with error
                        // detection on, so a string holding an unpaired surrogate would throw and
                        // the catch would end the backup.
                        fFile.Write(AsciiText.GetBytes("HydroView IV : " + ClassGlobal.HydroViewVersion), 0, ("HydroView IV : " + ClassGlobal.HydroViewVersion).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);
                        fFile.Write(AsciiText.GetBytes("#===========================================#"), 0, "#===========================================#".Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the date and time
                        string now = DateTime.Now.ToString("g", ClassGlobal.Culture);
                        fFile.Write(AsciiText.GetBytes(now), 0, now.Length * 2);
                        // "g" is the culture's general pattern: the short date followed by the
                        // short time, with no seconds, laid out as ClassGlobal.Culture defines.
                        // Two line breaks follow, so a blank line separates the timestamp from the
                        // identity lines.
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the name
                        string TmpText = LanguagesStringsConfigBackup.GetString("NameText", ClassGlobal.Culture);
                        // The name, ID and address lines share one shape: a localized label, ": ",
                        // then the value. TmpText holds only the label, and the full joined string
                        // is built twice, once for the bytes and once for the byte count. A null
                        // SensorName adds nothing, because C# string concatenation treats null as
                        // empty.
                        fFile.Write(AsciiText.GetBytes(TmpText + ": " + TmpSensor.SensorName), 0, (TmpText + ": " + TmpSensor.SensorName).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the ID
                        TmpText = LanguagesStringsConfigBackup.GetString("SensorText", ClassGlobal.Culture);
                        fFile.Write(AsciiText.GetBytes(TmpText + ": " + TmpSensor.ID), 0, (TmpText + ": " + TmpSensor.ID).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the address
                        TmpText = LanguagesStringsConfigBackup.GetString("AddressText", ClassGlobal.Culture);
                        fFile.Write(AsciiText.GetBytes(TmpText + ": " + TmpSensor.SensorAddress.ToString()), 0, (TmpText + ": " + TmpSensor.SensorAddress.ToString()).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the product type
                        switch (TmpSensor.CustomConfigs)
                        {
                            // The product line is chosen by CustomConfigs. Some configs share one
                            // label: Amtest_10_bit and Amtest_0_ma, the two EE336 entries, and
                            // EE185 with EE185_2. EE161 gets question marks in place of a model
                            // name. Each case rebuilds TmpText from the ProductTypeText label plus
                            // a fixed model text.
                            case Sensor.SensorConfig.EE314_Soil_10_Bit:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Mix HMHT";
                                break;
                            case Sensor.SensorConfig.EE413_Soil_14_Bit:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Probe HPHT";
                                break;
                            case Sensor.SensorConfig.Amtest_10_bit:
                            case Sensor.SensorConfig.Amtest_0_ma:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Mix HM05";
                                break;
                            case Sensor.SensorConfig.Amtest_10_bit_mustard:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Mix HM06";
                                break;
                            case Sensor.SensorConfig.Amtest_10_bit_rubber:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Mix HM07";
                                break;
                            case Sensor.SensorConfig.Amtest_10_bit_tar:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Mix HM08";
                                break;
                            case Sensor.SensorConfig.EE076_AP05_Soil:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Mix HMXT";
                                break;
                            case Sensor.SensorConfig.EE076_AP06_Soil_2:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Mix HMXT-EX";
                                break;
                            case Sensor.SensorConfig.EE336_Soil:
                            case Sensor.SensorConfig.EE336_Soil_No_ATR:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Probe HP02";
                                break;
                            case Sensor.SensorConfig.EE169:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Probe HP03";
                                break;
                            case Sensor.SensorConfig.EE169_Gen2:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Probe HP04";
                                break;
                            case Sensor.SensorConfig.EE185:
                            case Sensor.SensorConfig.EE185_2:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Orbiter ORB1";
                                break;
                            case Sensor.SensorConfig.AC013050_HP05:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Orbiter ORB2";
                                break;
                            case Sensor.SensorConfig.AC013050_HP06:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Orbiter ORB3";
                                break;
                            case Sensor.SensorConfig.EE076_AP05_Soil_2:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Probe HPXT";
                                break;
                            case Sensor.SensorConfig.EE076_HCO1_Concrete:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Probe HPXT2";
                                break;
                            case Sensor.SensorConfig.Hydro_Trac_HT01:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Trac HT01";
                                break;
                            case Sensor.SensorConfig.Hydro_Trac_HT02:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Trac HT02";
                                break;
                            case Sensor.SensorConfig.Hydro_Trac_HT03:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Trac HT03";
                                break;
                            case Sensor.SensorConfig.Hydro_Lab:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Lab HL01";
                                break;
                            case Sensor.SensorConfig.EE161:
                                TmpText = LanguagesStringsConfigBackup.GetString("ProductTypeText", ClassGlobal.Culture) + " = ??";
                                break;
                        }
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the sensor run time
                        switch (TmpSensor.CustomConfigs)
                        {
                            // The run-time line is written only for the ten configs listed here.
                            // The explicitly empty cases, and every config not named, write
                            // nothing. The line break after the switch is written for all configs,
                            // so the run-time line, when present, is followed by a blank line
                            // before the configuration header.
                            case Sensor.SensorConfig.EE169_Gen2:
                            case Sensor.SensorConfig.EE076_HCO1_Concrete:
                            case Sensor.SensorConfig.Amtest_10_bit_tar:
                            case Sensor.SensorConfig.EE076_AP05_Soil:
                            case Sensor.SensorConfig.EE076_AP06_Soil_2:
                            case Sensor.SensorConfig.Hydro_Trac_HT03:
                            case Sensor.SensorConfig.AC013050_HP06:
                            case Sensor.SensorConfig.EE314_Soil_10_Bit:
                            case Sensor.SensorConfig.EE413_Soil_14_Bit:
                            case Sensor.SensorConfig.EE161:
                                // Set the number of minutes the sensor has been running
                                int days = TmpSensor.MinutesRun / 60 / 24;
                                // MinutesRun is split with integer division. For 3000 minutes:
                                // days = 3000 / 60 / 24 = 50 / 24 = 2, hours = 50 - 2 * 24 = 2,
                                // and minutes = 3000 % 60 = 0, which the D2 format prints as "00".
                                // The line reads 2, days word, 2, hours word, 00, minutes word,
                                // using the fourth setup page's unit words. Hours and days are
                                // never zero-padded.
                                int hours = (TmpSensor.MinutesRun / 60) - (days * 24);
                                int minutes = TmpSensor.MinutesRun % 60;
                                TmpText = LanguagesStringsMixerConfig4.GetString("LblSensorRunText", ClassGlobal.Culture) + " = " +
                                          days.ToString() + " " + LanguagesStringsMixerConfig4.GetString("DaysText", ClassGlobal.Culture) + " " +
                                          hours.ToString() + " " + LanguagesStringsMixerConfig4.GetString("HoursText", ClassGlobal.Culture) + " " +
                                          minutes.ToString("D2") + " " + LanguagesStringsMixerConfig4.GetString("MinutesText", ClassGlobal.Culture);
                                fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                fFile.WriteByte(0x0d);
                                fFile.WriteByte(0x00);
                                fFile.WriteByte(0x0a);
                                fFile.WriteByte(0x00);
                                break;
                            // EE076_AP05_Soil_2 and the Hydro_Trac HT01, HT02 and Hydro_Lab
                            // entries are named only to write nothing; with no default case,
                            // leaving them out would have the same effect.
                            case Sensor.SensorConfig.EE076_AP05_Soil_2:
                                break;
                            case Sensor.SensorConfig.Hydro_Trac_HT01:
                            case Sensor.SensorConfig.Hydro_Trac_HT02:
                            case Sensor.SensorConfig.Hydro_Lab:
                                break;
                        }
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the header
                        TmpText = LanguagesStringsConfigBackup.GetString("SensorText", ClassGlobal.Culture) + " " +
                                  LanguagesStringsConfigBackup.GetString("ConfigurationText", ClassGlobal.Culture);
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Add the Orbiter lengths
                        switch (TmpSensor.CustomConfigs)
                        {
                            // The arm type line appears only for the two AC013050 configs; every
                            // other config skips straight to the arm ID check.
                            case Sensor.SensorConfig.AC013050_HP05:
                            case Sensor.SensorConfig.AC013050_HP06:
                                // Place the text into the buffer
                                TmpText = LanguagesStringsConfigBackup.GetString("OrbArmTypeText", ClassGlobal.Culture);

                                // Check the radar length and write the corresponding string
                                switch (TmpSensor.ConfigOrbArmType)
                                {
                                    // ConfigOrbArmType is a code. 16 has its own label, and 32
                                    // through 35 each map to a label that includes a length in
                                    // millimetres. Any other value, 0 included, falls to the
                                    // default and writes the first setup page's localized
                                    // undefined word after " = ".
                                    case 16:
                                        TmpText += " = ORBA1";
                                        break;
                                    case 32:
                                        TmpText += " = ORBA2 560mm";
                                        break;
                                    case 33:
                                        TmpText += " = ORBA2 700mm";
                                        break;
                                    case 34:
                                        TmpText += " = ORBA2 1200mm";
                                        break;
                                    case 35:
                                        TmpText += " = ORBA2 1420mm";
                                        break;
                                    default:
                                        TmpText += " = " + LanguagesStringsMixerConfig1.GetString("LblUndefinedText", ClassGlobal.Culture);
                                        break;
                                }

                                // Write the temporary storage buffer to the file
                                fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                fFile.WriteByte(0x0d);
                                fFile.WriteByte(0x00);
                                fFile.WriteByte(0x0a);
                                fFile.WriteByte(0x00);
                                break;
                        }

                        // Add the Orbiter ID
                        if (TmpSensor.CustomConfigs == Sensor.SensorConfig.AC013050_HP06)
                        {
                            // Place the text into the buffer
                            TmpText = LanguagesStringsConfigBackup.GetString("OrbArmIDText", ClassGlobal.Culture) + " = " +
                                      TmpSensor.ConfigOrbArmID;

                            // Write the temporary storage buffer to the file
                            fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                            // Only AC013050_HP06 also gets the arm ID line. ConfigOrbArmID is
                            // appended as it is after " = ", with no culture or format applied.
                            fFile.WriteByte(0x0d);
                            fFile.WriteByte(0x00);
                            fFile.WriteByte(0x0a);
                            fFile.WriteByte(0x00);
                        }

                        // This break always follows the arm block. After arm lines it adds one
                        // blank line. For sensors with no arm lines, it adds a second blank line
                        // after the configuration header.
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the calibration information
                        if (TmpSensor.CustomConfigs == Sensor.SensorConfig.Hydro_Trac_HT01 ||
                            TmpSensor.CustomConfigs == Sensor.SensorConfig.Hydro_Trac_HT02 ||
                            TmpSensor.CustomConfigs == Sensor.SensorConfig.Hydro_Trac_HT03 ||
                            TmpSensor.CustomConfigs == Sensor.SensorConfig.Hydro_Trac_HT04 ||
                            TmpSensor.CustomConfigs == Sensor.SensorConfig.Hydro_Trac_HT05)
                        {

                            // Write the calibration brix coefficients
                            TmpText = "Brix "+ LanguagesStringsConfigBackup.GetString("CoeffsText", ClassGlobal.Culture);
                            // All five Hydro_Trac configs, HT01 to HT05, get the Brix block. It
                            // has a title made from a fixed word and the coeffs label, then
                            // BrixCoeffA to BrixCoeffD on their own lines, then a blank line.
                            fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                            fFile.WriteByte(0x0d);
                            fFile.WriteByte(0x00);
                            fFile.WriteByte(0x0a);
                            fFile.WriteByte(0x00);
                            // F2 rounds to two decimals and uses the culture's decimal separator,
                            // so 1.236 prints as 1.24, or as 1,24 in a culture that uses a comma.
                            fFile.Write(AsciiText.GetBytes("A = " + TmpSensor.BrixCoeffA.ToString("F2", ClassGlobal.Culture)), 0, ("A = " + TmpSensor.BrixCoeffA.ToString("F2", ClassGlobal.Culture)).Length * 2);
                            fFile.WriteByte(0x0d);
                            fFile.WriteByte(0x00);
                            fFile.WriteByte(0x0a);
                            fFile.WriteByte(0x00);
                            fFile.Write(AsciiText.GetBytes("B = " + TmpSensor.BrixCoeffB.ToString("F2", ClassGlobal.Culture)), 0, ("B = " + TmpSensor.BrixCoeffB.ToString("F2", ClassGlobal.Culture)).Length * 2);
                            fFile.WriteByte(0x0d);
                            fFile.WriteByte(0x00);
                            fFile.WriteByte(0x0a);
                            fFile.WriteByte(0x00);
                            fFile.Write(AsciiText.GetBytes("C = " + TmpSensor.BrixCoeffC.ToString("F2", ClassGlobal.Culture)), 0, ("C = " + TmpSensor.BrixCoeffC.ToString("F2", ClassGlobal.Culture)).Length * 2);
                            fFile.WriteByte(0x0d);
                            fFile.WriteByte(0x00);
                            fFile.WriteByte(0x0a);
                            fFile.WriteByte(0x00);
                            fFile.Write(AsciiText.GetBytes("D = " + TmpSensor.BrixCoeffD.ToString("F2", ClassGlobal.Culture)), 0, ("D = " + TmpSensor.BrixCoeffD.ToString("F2", ClassGlobal.Culture)).Length * 2);
                            fFile.WriteByte(0x0d);
                            fFile.WriteByte(0x00);
                            fFile.WriteByte(0x0a);
                            fFile.WriteByte(0x00);
                            fFile.WriteByte(0x0d);
                            fFile.WriteByte(0x00);
                            fFile.WriteByte(0x0a);
                            fFile.WriteByte(0x00);
                        }

                        // The moisture section is skipped only for HT01 to HT03. HT04 and HT05
                        // therefore write both the Brix block above and the moisture block below.
                        if (TmpSensor.CustomConfigs != Sensor.SensorConfig.Hydro_Trac_HT01 &&
                            TmpSensor.CustomConfigs != Sensor.SensorConfig.Hydro_Trac_HT02 &&
                            TmpSensor.CustomConfigs != Sensor.SensorConfig.Hydro_Trac_HT03)
                        {
                            // Write the calibration coefficients
                            TmpText = LanguagesStringsConfigBackup.GetString("MoistureText", ClassGlobal.Culture) + " % " +
                                      LanguagesStringsConfigBackup.GetString("CoeffsText", ClassGlobal.Culture);
                            // The section title is written without a line end. Each branch of the
                            // switch below starts with its own break, which finishes the title
                            // line before the coefficients.
                            fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                            switch (TmpSensor.CustomConfigs)
                            {
                                // These ten configs get the full calibration: coefficient sets,
                                // name, GUID, type, rules and the point table. Every other config
                                // that reaches this switch, HT04 included, falls to the default
                                // branch, which writes only single A, B, C and D values.
                                case Sensor.SensorConfig.EE169_Gen2:
                                case Sensor.SensorConfig.EE076_HCO1_Concrete:
                                case Sensor.SensorConfig.Amtest_10_bit_tar:
                                case Sensor.SensorConfig.EE076_AP05_Soil:
                                case Sensor.SensorConfig.EE076_AP06_Soil_2:
                                case Sensor.SensorConfig.Hydro_Trac_HT05:
                                case Sensor.SensorConfig.AC013050_HP06:
                                case Sensor.SensorConfig.EE314_Soil_10_Bit:
                                case Sensor.SensorConfig.EE413_Soil_14_Bit:
                                case Sensor.SensorConfig.EE161:
                                    // EE169_Gen2 prints only the F set, which is index 0 of each
                                    // coefficient array. The other table configs print indexes 0
                                    // to 5, so for them each of the three arrays needs at least
                                    // six entries; a shorter array throws
                                    // IndexOutOfRangeException, and the catch ends the backup
                                    // part-way through the file.
                                    if (TmpSensor.CustomConfigs == Sensor.SensorConfig.EE169_Gen2)
                                    {
                                        // Alternate the carriage returns / Line feeds
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        // The labels are padded to the same width, so the " = "
                                        // signs of all fixed-letter coefficient lines line up.
                                        // Each A, B, C group ends with a blank line. Values use
                                        // four decimals, so 0.12345 prints as 0.1235.
                                        fFile.Write(AsciiText.GetBytes("A (F)      = " + TmpSensor.CalibrationCoefficientAArray[0].ToString("F4", ClassGlobal.Culture)), 0, ("A (F)      = " + TmpSensor.CalibrationCoefficientAArray[0].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("B (F)      = " + TmpSensor.CalibrationCoefficientBArray[0].ToString("F4", ClassGlobal.Culture)), 0, ("B (F)      = " + TmpSensor.CalibrationCoefficientBArray[0].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("C (F)      = " + TmpSensor.CalibrationCoefficientCArray[0].ToString("F4", ClassGlobal.Culture)), 0, ("C (F)      = " + TmpSensor.CalibrationCoefficientCArray[0].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        // D comes from CalibrationSSD, a single value that is not
                                        // part of the coefficient arrays. It is printed to four
                                        // decimals and followed by a blank line before the
                                        // calibration name.
                                        fFile.Write(AsciiText.GetBytes("D          = " + TmpSensor.CalibrationSSD.ToString("F4", ClassGlobal.Culture)), 0, ("D          = " + TmpSensor.CalibrationSSD.ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                    }
                                    else
                                    {
                                        // Alternate the carriage returns / Line feeds
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("A (F)      = " + TmpSensor.CalibrationCoefficientAArray[0].ToString("F4", ClassGlobal.Culture)), 0, ("A (F)      = " + TmpSensor.CalibrationCoefficientAArray[0].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("B (F)      = " + TmpSensor.CalibrationCoefficientBArray[0].ToString("F4", ClassGlobal.Culture)), 0, ("B (F)      = " + TmpSensor.CalibrationCoefficientBArray[0].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("C (F)      = " + TmpSensor.CalibrationCoefficientCArray[0].ToString("F4", ClassGlobal.Culture)), 0, ("C (F)      = " + TmpSensor.CalibrationCoefficientCArray[0].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("A (A)      = " + TmpSensor.CalibrationCoefficientAArray[1].ToString("F4", ClassGlobal.Culture)), 0, ("A (A)      = " + TmpSensor.CalibrationCoefficientAArray[1].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("B (A)      = " + TmpSensor.CalibrationCoefficientBArray[1].ToString("F4", ClassGlobal.Culture)), 0, ("B (A)      = " + TmpSensor.CalibrationCoefficientBArray[1].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("C (A)      = " + TmpSensor.CalibrationCoefficientCArray[1].ToString("F4", ClassGlobal.Culture)), 0, ("C (A)      = " + TmpSensor.CalibrationCoefficientCArray[1].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        // Same layout for index 2 under V; only the letter and the
                                        // index change between groups, and each group is followed
                                        // by a blank line.
                                        fFile.Write(AsciiText.GetBytes("A (V)      = " + TmpSensor.CalibrationCoefficientAArray[2].ToString("F4", ClassGlobal.Culture)), 0, ("A (V)      = " + TmpSensor.CalibrationCoefficientAArray[2].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("B (V)      = " + TmpSensor.CalibrationCoefficientBArray[2].ToString("F4", ClassGlobal.Culture)), 0, ("B (V)      = " + TmpSensor.CalibrationCoefficientBArray[2].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("C (V)      = " + TmpSensor.CalibrationCoefficientCArray[2].ToString("F4", ClassGlobal.Culture)), 0, ("C (V)      = " + TmpSensor.CalibrationCoefficientCArray[2].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("A (E)      = " + TmpSensor.CalibrationCoefficientAArray[3].ToString("F4", ClassGlobal.Culture)), 0, ("A (E)      = " + TmpSensor.CalibrationCoefficientAArray[3].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("B (E)      = " + TmpSensor.CalibrationCoefficientBArray[3].ToString("F4", ClassGlobal.Culture)), 0, ("B (E)      = " + TmpSensor.CalibrationCoefficientBArray[3].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("C (E)      = " + TmpSensor.CalibrationCoefficientCArray[3].ToString("F4", ClassGlobal.Culture)), 0, ("C (E)      = " + TmpSensor.CalibrationCoefficientCArray[3].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("A (I)      = " + TmpSensor.CalibrationCoefficientAArray[4].ToString("F4", ClassGlobal.Culture)), 0, ("A (I)      = " + TmpSensor.CalibrationCoefficientAArray[4].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("B (I)      = " + TmpSensor.CalibrationCoefficientBArray[4].ToString("F4", ClassGlobal.Culture)), 0, ("B (I)      = " + TmpSensor.CalibrationCoefficientBArray[4].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("C (I)      = " + TmpSensor.CalibrationCoefficientCArray[4].ToString("F4", ClassGlobal.Culture)), 0, ("C (I)      = " + TmpSensor.CalibrationCoefficientCArray[4].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        // The sixth set, index 5, takes its name from the third
                                        // setup page's strings instead of a fixed letter. The
                                        // padding around its " = " therefore depends on the
                                        // translated word and may not line up with the
                                        // fixed-letter lines above.
                                        fFile.Write(AsciiText.GetBytes("A (" + LanguagesStringsMixerConfig3.GetString("CBAnalogueDText", ClassGlobal.Culture) + ") = " + TmpSensor.CalibrationCoefficientAArray[5].ToString("F4", ClassGlobal.Culture)), 0, ("A (" + LanguagesStringsMixerConfig3.GetString("CBAnalogueDText", ClassGlobal.Culture) + ") = " + TmpSensor.CalibrationCoefficientAArray[5].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("B (" + LanguagesStringsMixerConfig3.GetString("CBAnalogueDText", ClassGlobal.Culture) + ") = " + TmpSensor.CalibrationCoefficientBArray[5].ToString("F4", ClassGlobal.Culture)), 0, ("B (" + LanguagesStringsMixerConfig3.GetString("CBAnalogueDText", ClassGlobal.Culture) + ") = " + TmpSensor.CalibrationCoefficientBArray[5].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.Write(AsciiText.GetBytes("C (" + LanguagesStringsMixerConfig3.GetString("CBAnalogueDText", ClassGlobal.Culture) + ") = " + TmpSensor.CalibrationCoefficientCArray[5].ToString("F4", ClassGlobal.Culture)), 0, ("C (" + LanguagesStringsMixerConfig3.GetString("CBAnalogueDText", ClassGlobal.Culture) + ") = " + TmpSensor.CalibrationCoefficientCArray[5].ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        // D is written again after the sixth set, so both branches
                                        // end the coefficient part with CalibrationSSD and a blank
                                        // line.
                                        fFile.Write(AsciiText.GetBytes("D          = " + TmpSensor.CalibrationSSD.ToString("F4", ClassGlobal.Culture)), 0, ("D          = " + TmpSensor.CalibrationSSD.ToString("F4", ClassGlobal.Culture)).Length * 2);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);
                                    }

                                    // Name and GUID are written as stored, each joined to its
                                    // label by " = ". A null value leaves the text after " = "
                                    // empty, because C# string concatenation treats null as empty.
                                    fFile.Write(AsciiText.GetBytes(LanguagesStringsConfigBackup.GetString("CalibrationNameText", ClassGlobal.Culture) + " = " +
                                                                    TmpSensor.CalibrationName), 0, (LanguagesStringsConfigBackup.GetString("CalibrationNameText", ClassGlobal.Culture) + " = " +
                                                                    TmpSensor.CalibrationName).Length * 2);
                                    fFile.WriteByte(0x0d);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0a);
                                    fFile.WriteByte(0x00);
                                    fFile.Write(AsciiText.GetBytes(LanguagesStringsConfigBackup.GetString("CalibrationGUIDText", ClassGlobal.Culture) + " = " +
                                                                    TmpSensor.CalibrationGUID), 0, (LanguagesStringsConfigBackup.GetString("CalibrationGUIDText", ClassGlobal.Culture) + " = " +
                                                                    TmpSensor.CalibrationGUID).Length * 2);
                                    fFile.WriteByte(0x0d);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0a);
                                    fFile.WriteByte(0x00);
                                    // CalibrationType codes: 0 writes the third page's undefined
                                    // word, 1 linear, 2 quadratic and 3 a fixed Brix word. Any
                                    // other code writes no text here but still gets the line break
                                    // below, which leaves an empty line in the file.
                                    switch (TmpSensor.CalibrationType)
                                    {
                                        case 0:
                                            TmpText = LanguagesStringsConfigBackup.GetString("CalibrationTypeText", ClassGlobal.Culture) + " = " +
                                                               LanguagesStringsMixerConfig3.GetString("LblUndefinedText", ClassGlobal.Culture);
                                            fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                            break;
                                        case 1:
                                            TmpText = LanguagesStringsConfigBackup.GetString("CalibrationTypeText", ClassGlobal.Culture) + " = " +
                                                               LanguagesStringsConfigBackup.GetString("LinearText", ClassGlobal.Culture);
                                            fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                            break;
                                        case 2:
                                            TmpText = LanguagesStringsConfigBackup.GetString("CalibrationTypeText", ClassGlobal.Culture) + " = " +
                                                               LanguagesStringsConfigBackup.GetString("QuadraticText", ClassGlobal.Culture);
                                            fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                            break;
                                        case 3:
                                            TmpText = LanguagesStringsConfigBackup.GetString("CalibrationTypeText", ClassGlobal.Culture) + " = " +
                                                               "Brix";
                                            fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                            break;
                                    }
                                    fFile.WriteByte(0x0d);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0a);
                                    fFile.WriteByte(0x00);
                                    // CalibrationRules 0 borrows its wording from the second setup
                                    // page's strings, and 1 uses the aggregates label. Other
                                    // values write no text. The two breaks that follow finish the
                                    // line and leave a blank line before the table title.
                                    switch (TmpSensor.CalibrationRules)
                                    {
                                        case 0:
                                            TmpText = LanguagesStringsConfigBackup.GetString("CalibrationRulesText", ClassGlobal.Culture) + " = " +
                                                               LanguagesStringsMixerConfig2.GetString("CBFilterAText", ClassGlobal.Culture);
                                            fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                            break;
                                        case 1:
                                            TmpText = LanguagesStringsConfigBackup.GetString("CalibrationRulesText", ClassGlobal.Culture) + " = " +
                                                               LanguagesStringsConfigBackup.GetString("AggregatesText", ClassGlobal.Culture);
                                            fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                            break;
                                    }
                                    fFile.WriteByte(0x0d);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0a);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0d);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0a);
                                    fFile.WriteByte(0x00);
                                    // The table title and the tab-separated column header come
                                    // next. Every row written below follows the same column order,
                                    // so a spreadsheet opened on this text lines up cells with
                                    // their titles.
                                    fFile.Write(AsciiText.GetBytes(LanguagesStringsConfigBackup.GetString("CalibrationTableText", ClassGlobal.Culture)), 0, LanguagesStringsConfigBackup.GetString("CalibrationTableText", ClassGlobal.Culture).Length * 2);
                                    fFile.WriteByte(0x0d);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0a);
                                    fFile.WriteByte(0x00);
                                    if (TmpSensor.CustomConfigs == Sensor.SensorConfig.EE169_Gen2)
                                    {
                                        // The header starts with two tabs so the date title sits
                                        // over the date cells. Each row begins with the point
                                        // label and " =", a tab, the point number and a tab, which
                                        // also gives two tab stops before the date.
                                        fFile.Write(AsciiText.GetBytes("\t\t" + LanguagesStringsMixerConfig1.GetString("DateTimeText", ClassGlobal.Culture) + "\t" +
                                            LanguagesStringsConfigBackup.GetString("UnscaledText", ClassGlobal.Culture) + " (F)\t" +
                                            LanguagesStringsConfigBackup.GetString("MoistureText", ClassGlobal.Culture) + "\t" +
                                            LanguagesStringsMixerConfig1.GetString("LblInclText", ClassGlobal.Culture) + "\t" +
                                            LanguagesStringsMixerConfig1.GetString("CommentText", ClassGlobal.Culture)), 0, ("\t\t" + LanguagesStringsMixerConfig1.GetString("DateTimeText", ClassGlobal.Culture) + "\t" +
                                            LanguagesStringsConfigBackup.GetString("UnscaledText", ClassGlobal.Culture) + " (F)\t" +
                                            LanguagesStringsConfigBackup.GetString("MoistureText", ClassGlobal.Culture) + "\t" +
                                            LanguagesStringsMixerConfig1.GetString("LblInclText", ClassGlobal.Culture) + "\t" +
                                            LanguagesStringsMixerConfig1.GetString("CommentText", ClassGlobal.Culture)).Length * 2);
                                    }
                                    else
                                    {
                                        fFile.Write(AsciiText.GetBytes("\t\t" + LanguagesStringsMixerConfig1.GetString("DateTimeText", ClassGlobal.Culture) + "\t" +
                                            LanguagesStringsConfigBackup.GetString("UnscaledText", ClassGlobal.Culture) + " (F)\t" +
                                            LanguagesStringsConfigBackup.GetString("UnscaledText", ClassGlobal.Culture) + " (A)\t" +
                                            LanguagesStringsConfigBackup.GetString("UnscaledText", ClassGlobal.Culture) + " (V)\t" +
                                            LanguagesStringsConfigBackup.GetString("UnscaledText", ClassGlobal.Culture) + " (E)\t" +
                                            LanguagesStringsConfigBackup.GetString("UnscaledText", ClassGlobal.Culture) + " (I)\t" +
                                            LanguagesStringsConfigBackup.GetString("MoistureText", ClassGlobal.Culture) + "\t" +
                                            LanguagesStringsMixerConfig1.GetString("LblInclText", ClassGlobal.Culture) + "\t" +
                                            LanguagesStringsMixerConfig1.GetString("CommentText", ClassGlobal.Culture)), 0, ("\t\t" + LanguagesStringsMixerConfig1.GetString("DateTimeText", ClassGlobal.Culture) + "\t" +
                                            LanguagesStringsConfigBackup.GetString("UnscaledText", ClassGlobal.Culture) + " (F)\t" +
                                            LanguagesStringsConfigBackup.GetString("UnscaledText", ClassGlobal.Culture) + " (A)\t" +
                                            LanguagesStringsConfigBackup.GetString("UnscaledText", ClassGlobal.Culture) + " (V)\t" +
                                            LanguagesStringsConfigBackup.GetString("UnscaledText", ClassGlobal.Culture) + " (E)\t" +
                                            LanguagesStringsConfigBackup.GetString("UnscaledText", ClassGlobal.Culture) + " (I)\t" +
                                            LanguagesStringsConfigBackup.GetString("MoistureText", ClassGlobal.Culture) + "\t" +
                                            LanguagesStringsMixerConfig1.GetString("LblInclText", ClassGlobal.Culture) + "\t" +
                                            LanguagesStringsMixerConfig1.GetString("CommentText", ClassGlobal.Culture)).Length * 2);
                                    }
                                    fFile.WriteByte(0x0d);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0a);
                                    fFile.WriteByte(0x00);
                                    // One row is written per entry in CalibrationPoints, numbered
                                    // from 0. An empty array writes only the header and then the
                                    // blank line after the loop.
                                    for (int PointCount = 0; PointCount < TmpSensor.CalibrationPoints.Length; PointCount++)
                                    {
                                        fFile.Write(AsciiText.GetBytes(LanguagesStringsConfigBackup.GetString("PointText", ClassGlobal.Culture) + " =\t"
                                                                       + PointCount.ToString() + "\t"), 0, (LanguagesStringsConfigBackup.GetString("PointText", ClassGlobal.Culture) + " =\t"
                                                                       + PointCount.ToString() + "\t").Length * 2);
                                        // TimeStamp counts minutes from a fixed base moment set in
                                        // the code, and AddMinutes moves forward from it. A stamp
                                        // of 1500 adds 25 hours, which is one day, one hour and
                                        // zero minutes.
                                        DateTime TmpDate = new DateTime(2000, 01, 01, 0, 0, 0);
                                        TmpDate = TmpDate.AddMinutes(TmpSensor.CalibrationPoints[PointCount].TimeStamp);
                                        // The date uses the culture's short date pattern, but the
                                        // time is built by hand: HH hours, the culture's time
                                        // separator, then mm minutes. Times are therefore always
                                        // 24-hour with no seconds, whatever the culture's own time
                                        // pattern is. A stamp at five past one in the afternoon
                                        // prints 13 and 05 around the separator, even in a culture
                                        // that shows 12-hour times.
                                        string TmpString = TmpDate.ToString("d", ClassGlobal.Culture) + " " + TmpDate.ToString("HH");
                                        TmpString += ClassGlobal.Culture.DateTimeFormat.TimeSeparator + TmpDate.ToString("mm");
                                        fFile.Write(AsciiText.GetBytes(TmpString + "\t"), 0, (TmpString + "\t").Length * 2);
                                        // Every numeric cell is two decimals followed by a tab.
                                        // The F cell is always present.
                                        fFile.Write(AsciiText.GetBytes(TmpSensor.CalibrationPoints[PointCount].Unscaled_F.ToString("F2", ClassGlobal.Culture) + "\t"), 0, (TmpSensor.CalibrationPoints[PointCount].Unscaled_F.ToString("F2", ClassGlobal.Culture) + "\t").Length * 2);
                                        if (TmpSensor.CustomConfigs != Sensor.SensorConfig.EE169_Gen2)
                                        {
                                            fFile.Write(AsciiText.GetBytes(TmpSensor.CalibrationPoints[PointCount].Unscaled_A.ToString("F2", ClassGlobal.Culture) + "\t"), 0, (TmpSensor.CalibrationPoints[PointCount].Unscaled_A.ToString("F2", ClassGlobal.Culture) + "\t").Length * 2);
                                            fFile.Write(AsciiText.GetBytes(TmpSensor.CalibrationPoints[PointCount].Unscaled_V.ToString("F2", ClassGlobal.Culture) + "\t"), 0, (TmpSensor.CalibrationPoints[PointCount].Unscaled_V.ToString("F2", ClassGlobal.Culture) + "\t").Length * 2);
                                            fFile.Write(AsciiText.GetBytes(TmpSensor.CalibrationPoints[PointCount].Unscaled_E.ToString("F2", ClassGlobal.Culture) + "\t"), 0, (TmpSensor.CalibrationPoints[PointCount].Unscaled_E.ToString("F2", ClassGlobal.Culture) + "\t").Length * 2);
                                            fFile.Write(AsciiText.GetBytes(TmpSensor.CalibrationPoints[PointCount].Unscaled_I.ToString("F2", ClassGlobal.Culture) + "\t"), 0, (TmpSensor.CalibrationPoints[PointCount].Unscaled_I.ToString("F2", ClassGlobal.Culture) + "\t").Length * 2);
                                        }
                                        fFile.Write(AsciiText.GetBytes(TmpSensor.CalibrationPoints[PointCount].Moisture.ToString("F2", ClassGlobal.Culture) + "\t"), 0, (TmpSensor.CalibrationPoints[PointCount].Moisture.ToString("F2", ClassGlobal.Culture) + "\t").Length * 2);
                                        // Include is written with its own ToString and no culture,
                                        // then a tab, so the note column starts after it.
                                        fFile.Write(AsciiText.GetBytes(TmpSensor.CalibrationPoints[PointCount].Include.ToString() + "\t"), 0, (TmpSensor.CalibrationPoints[PointCount].Include.ToString() + "\t").Length * 2);
                                        // A null note writes nothing, so the row ends right after
                                        // the include cell's tab. A non-null note is written as it
                                        // is: a tab inside it would add an extra column, and a
                                        // line break inside it would split the row.
                                        if (TmpSensor.CalibrationPoints[PointCount].Note != null)
                                        {
                                            fFile.Write(AsciiText.GetBytes(TmpSensor.CalibrationPoints[PointCount].Note), 0, TmpSensor.CalibrationPoints[PointCount].Note.Length * 2);
                                        }
                                        fFile.WriteByte(0x0d);
                                        fFile.WriteByte(0x00);
                                        fFile.WriteByte(0x0a);
                                        fFile.WriteByte(0x00);

                                    }

                                    // Write a blank line to separate the calibration table from the analogue output
                                    fFile.WriteByte(0x0d);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0a);
                                    fFile.WriteByte(0x00);
                                    break;
                                // Configs outside the list, HT04 among them, print four single
                                // values. These use the culture's default number format rather
                                // than a fixed number of decimals, so the digits in the file
                                // follow the stored value; 0.5 prints as 0.5 and 1.23456 prints in
                                // full.
                                default:
                                    fFile.WriteByte(0x0d);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0a);
                                    fFile.WriteByte(0x00);
                                    fFile.Write(AsciiText.GetBytes("A = " + TmpSensor.CalibrationCoefficientA.ToString(ClassGlobal.Culture)), 0, ("A = " + TmpSensor.CalibrationCoefficientA.ToString(ClassGlobal.Culture)).Length * 2);
                                    fFile.WriteByte(0x0d);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0a);
                                    fFile.WriteByte(0x00);
                                    fFile.Write(AsciiText.GetBytes("B = " + TmpSensor.CalibrationCoefficientB.ToString(ClassGlobal.Culture)), 0, ("B = " + TmpSensor.CalibrationCoefficientB.ToString(ClassGlobal.Culture)).Length * 2);
                                    fFile.WriteByte(0x0d);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0a);
                                    fFile.WriteByte(0x00);
                                    fFile.Write(AsciiText.GetBytes("C = " + TmpSensor.CalibrationCoefficientC.ToString(ClassGlobal.Culture)), 0, ("C = " + TmpSensor.CalibrationCoefficientC.ToString(ClassGlobal.Culture)).Length * 2);
                                    fFile.WriteByte(0x0d);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0a);
                                    fFile.WriteByte(0x00);
                                    fFile.Write(AsciiText.GetBytes("D = " + TmpSensor.CalibrationSSD.ToString(ClassGlobal.Culture)), 0, ("D = " + TmpSensor.CalibrationSSD.ToString(ClassGlobal.Culture)).Length * 2);
                                    fFile.WriteByte(0x0d);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0a);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0d);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0a);
                                    fFile.WriteByte(0x00);
                                    break;
                            }
                        }

                        // Write the analogue output information
                        TmpText = LanguagesStringsConfigBackup.GetString("AnalogueText", ClassGlobal.Culture) + " " + LanguagesStringsConfigBackup.GetString("OutputText", ClassGlobal.Culture);
                        // The analogue output section is written for every config, whatever
                        // happened in the calibration sections above.
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the output type
                        TmpText = LanguagesStringsConfigBackup.GetString("OPTypeText", ClassGlobal.Culture) + " = ";
                        // ConfigOutputType 0 and 1 write fixed current or voltage range text, 2
                        // writes the localized compatibility word, and any other value writes only
                        // the label and " = ".
                        switch (TmpSensor.ConfigOutputType)
                        {
                            case 0:
                                fFile.Write(AsciiText.GetBytes(TmpText + "4-20mA"), 0, (TmpText + "4-20mA").Length * 2);
                                break;
                            case 1:
                                fFile.Write(AsciiText.GetBytes(TmpText + "0-20mA (0-10V)"), 0, (TmpText + "0-20mA (0-10V)").Length * 2);
                                break;
                            case 2:
                                TmpText += LanguagesStringsConfigBackup.GetString("CompatibilityText", ClassGlobal.Culture);
                                fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                break;
                            default:
                                fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                break;
                        }
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the output variable
                        TmpText = LanguagesStringsConfigBackup.GetString("OPVarText", ClassGlobal.Culture) + " 1 = ";
                        // ConfigOutputVariable codes 0 to 13 each map to a label. 0 to 2 are the
                        // raw, filtered and average words before the moisture word. 3 to 5 use the
                        // same three words followed by " US", and 10 and 11 use raw and filtered
                        // followed by " US 2". 7 is a fixed Brix word. A code outside 0 to 13
                        // leaves only the label and " 1 = ".
                        switch (TmpSensor.ConfigOutputVariable)
                        {
                            case 0:
                                TmpText += LanguagesStringsConfigBackup.GetString("RawText", ClassGlobal.Culture) + " " + LanguagesStringsConfigBackup.GetString("MoistureText", ClassGlobal.Culture);
                                break;
                            case 1:
                                TmpText += LanguagesStringsConfigBackup.GetString("FilteredText", ClassGlobal.Culture) + " " + LanguagesStringsConfigBackup.GetString("MoistureText", ClassGlobal.Culture);
                                break;
                            case 2:
                                TmpText += LanguagesStringsConfigBackup.GetString("AverageText", ClassGlobal.Culture) + " " + LanguagesStringsConfigBackup.GetString("MoistureText", ClassGlobal.Culture);
                                break;
                            case 3:
                                TmpText += LanguagesStringsConfigBackup.GetString("RawText", ClassGlobal.Culture) + " US";
                                break;
                            case 4:
                                TmpText += LanguagesStringsConfigBackup.GetString("FilteredText", ClassGlobal.Culture) + " US";
                                break;
                            case 5:
                                TmpText += LanguagesStringsConfigBackup.GetString("AverageText", ClassGlobal.Culture) + " US";
                                break;
                            case 6:
                                TmpText += LanguagesStringsConfigBackup.GetString("RemValueText", ClassGlobal.Culture);
                                break;
                            case 7:
                                TmpText += "Brix";
                                break;
                            case 8:
                                TmpText += LanguagesStringsConfigBackup.GetString("StrainText", ClassGlobal.Culture);
                                break;
                            case 9:
                                TmpText += LanguagesStringsConfigBackup.GetString("MaterialText", ClassGlobal.Culture) + " " +
                                        LanguagesStringsConfigBackup.GetString("TemperatureText", ClassGlobal.Culture);
                                break;
                            case 10:
                                TmpText += LanguagesStringsConfigBackup.GetString("RawText", ClassGlobal.Culture) + " US 2";
                                break;
                            case 11:
                                TmpText += LanguagesStringsConfigBackup.GetString("FilteredText", ClassGlobal.Culture) + " US 2";
                                break;
                            case 12:
                                TmpText += LanguagesStringsConfigBackup.GetString("AutoTrackValueText", ClassGlobal.Culture);
                                break;
                            case 13:
                                TmpText += LanguagesStringsConfigBackup.GetString("AutoTrackDeviationText", ClassGlobal.Culture);
                                break;
                        }
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the output variable 2
                        TmpText = LanguagesStringsConfigBackup.GetString("OPVarText", ClassGlobal.Culture) + " 2 = ";
                        // Output 2 uses the same code table as output 1. The two switches are
                        // separate copies, so a new code has to be added to both for the two lines
                        // to agree.
                        switch (TmpSensor.ConfigOutput2Variable)
                        {
                            case 0:
                                TmpText += LanguagesStringsConfigBackup.GetString("RawText", ClassGlobal.Culture) + " " + LanguagesStringsConfigBackup.GetString("MoistureText", ClassGlobal.Culture);
                                break;
                            case 1:
                                TmpText += LanguagesStringsConfigBackup.GetString("FilteredText", ClassGlobal.Culture) + " " + LanguagesStringsConfigBackup.GetString("MoistureText", ClassGlobal.Culture);
                                break;
                            case 2:
                                TmpText += LanguagesStringsConfigBackup.GetString("AverageText", ClassGlobal.Culture) + " " + LanguagesStringsConfigBackup.GetString("MoistureText", ClassGlobal.Culture);
                                break;
                            case 3:
                                TmpText += LanguagesStringsConfigBackup.GetString("RawText", ClassGlobal.Culture) + " US";
                                break;
                            case 4:
                                TmpText += LanguagesStringsConfigBackup.GetString("FilteredText", ClassGlobal.Culture) + " US";
                                break;
                            case 5:
                                TmpText += LanguagesStringsConfigBackup.GetString("AverageText", ClassGlobal.Culture) + " US";
                                break;
                            case 6:
                                TmpText += LanguagesStringsConfigBackup.GetString("RemValueText", ClassGlobal.Culture);
                                break;
                            case 7:
                                TmpText += "Brix";
                                break;
                            case 8:
                                TmpText += LanguagesStringsConfigBackup.GetString("StrainText", ClassGlobal.Culture);
                                break;
                            case 9:
                                TmpText += LanguagesStringsConfigBackup.GetString("MaterialText", ClassGlobal.Culture) + " " +
                                        LanguagesStringsConfigBackup.GetString("TemperatureText", ClassGlobal.Culture);
                                break;
                            case 10:
                                TmpText += LanguagesStringsConfigBackup.GetString("RawText", ClassGlobal.Culture) + " US 2";
                                break;
                            case 11:
                                TmpText += LanguagesStringsConfigBackup.GetString("FilteredText", ClassGlobal.Culture) + " US 2";
                                break;
                            case 12:
                                TmpText += LanguagesStringsConfigBackup.GetString("AutoTrackValueText", ClassGlobal.Culture);
                                break;
                            case 13:
                                TmpText += LanguagesStringsConfigBackup.GetString("AutoTrackDeviationText", ClassGlobal.Culture);
                                break;
                        }
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Measurement-mode lines for the outputs are written only for these nine
                        // configs. The named empty cases and any config not listed write none.
                        switch (TmpSensor.CustomConfigs)
                        {
                            case Sensor.SensorConfig.EE076_HCO1_Concrete:
                            case Sensor.SensorConfig.Amtest_10_bit_tar:
                            case Sensor.SensorConfig.EE076_AP05_Soil:
                            case Sensor.SensorConfig.EE076_AP06_Soil_2:
                            case Sensor.SensorConfig.Hydro_Trac_HT05:
                            case Sensor.SensorConfig.AC013050_HP06:
                            case Sensor.SensorConfig.EE314_Soil_10_Bit:
                            case Sensor.SensorConfig.EE413_Soil_14_Bit:
                            case Sensor.SensorConfig.EE161:
                                // Write this if the output variable is below unscaled US 2, AutoTrack or AutoTrack deviation
                                if (TmpSensor.ConfigOutputVariable < 6 || TmpSensor.ConfigOutputVariable == 12 || TmpSensor.ConfigOutputVariable == 13)
                                {
                                    // Write the data logging mode
                                    TmpText = LanguagesStringsConfigBackup.GetString("OPVarText", ClassGlobal.Culture) + " " + LanguagesStringsConfigBackup.GetString("MeasurementModeText", ClassGlobal.Culture) + " = ";
                                    switch (TmpSensor.ConfigOutputMode)
                                    {
                                        case 'F':
                                        case 'f':
                                            TmpText += LanguagesStringsConfigBackup.GetString("StdModeText", ClassGlobal.Culture);
                                            break;
                                        case 'A':
                                        case 'a':
                                            TmpText += LanguagesStringsConfigBackup.GetString("ModeAText", ClassGlobal.Culture);
                                            break;
                                        case 'V':
                                        case 'v':
                                            TmpText += LanguagesStringsConfigBackup.GetString("ModeVText", ClassGlobal.Culture);
                                            break;
                                        case 'E':
                                        case 'e':
                                            TmpText += LanguagesStringsConfigBackup.GetString("ModeEText", ClassGlobal.Culture);
                                            break;
                                        case 'I':
                                        case 'i':
                                            TmpText += LanguagesStringsConfigBackup.GetString("ModeIText", ClassGlobal.Culture);
                                            break;
                                    }
                                    fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                    fFile.WriteByte(0x0d);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0a);
                                    fFile.WriteByte(0x00);
                                }

                                // Write this if the output variable 2 is below unscaled US 2, AutoTrack or AutoTrack deviation
                                if (TmpSensor.ConfigOutput2Variable < 6 || TmpSensor.ConfigOutput2Variable == 12 || TmpSensor.ConfigOutput2Variable == 13)
                                {
                                    // Write the data logging mode
                                    TmpText = LanguagesStringsConfigBackup.GetString("OPVarText", ClassGlobal.Culture) + " 2 " + LanguagesStringsConfigBackup.GetString("MeasurementModeText", ClassGlobal.Culture) + " = ";
                                    // Same rule and letter table for output 2, using
                                    // ConfigOutput2Variable and ConfigOutput2Mode. Output 2 can
                                    // have a mode line while output 1 has none, or the other way
                                    // round.
                                    switch (TmpSensor.ConfigOutput2Mode)
                                    {
                                        case 'F':
                                        case 'f':
                                            TmpText += LanguagesStringsConfigBackup.GetString("StdModeText", ClassGlobal.Culture);
                                            break;
                                        case 'A':
                                        case 'a':
                                            TmpText += LanguagesStringsConfigBackup.GetString("ModeAText", ClassGlobal.Culture);
                                            break;
                                        case 'V':
                                        case 'v':
                                            TmpText += LanguagesStringsConfigBackup.GetString("ModeVText", ClassGlobal.Culture);
                                            break;
                                        case 'E':
                                        case 'e':
                                            TmpText += LanguagesStringsConfigBackup.GetString("ModeEText", ClassGlobal.Culture);
                                            break;
                                        case 'I':
                                        case 'i':
                                            TmpText += LanguagesStringsConfigBackup.GetString("ModeIText", ClassGlobal.Culture);
                                            break;
                                    }
                                    fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                    fFile.WriteByte(0x0d);
                                    fFile.WriteByte(0x00);
                                    fFile.WriteByte(0x0a);
                                    fFile.WriteByte(0x00);
                                }
                                break;
                            // EE185, EE185_2, AC013050_HP05 and Hydro_Lab are named only to write
                            // nothing; with no default case, leaving them out would behave the
                            // same.
                            case Sensor.SensorConfig.EE185:
                            case Sensor.SensorConfig.EE185_2:
                            case Sensor.SensorConfig.AC013050_HP05:
                            case Sensor.SensorConfig.Hydro_Lab:
                                break;
                        }

                        // Write the high moisture alarm limit
                        TmpText = LanguagesStringsConfigBackup.GetString("HighText", ClassGlobal.Culture) + " % = ";
                        // Both alarm limits use the culture's default number format, so 12.5
                        // prints as 12.5 or 12,5. The high limit is read through
                        // ClassGlobal.SensorList at ConfigSensor, the same entry TmpSensor was
                        // taken from.
                        fFile.Write(AsciiText.GetBytes(TmpText + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputHighMoisture.ToString(ClassGlobal.Culture)), 0, (TmpText + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputHighMoisture.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the low moisture alarm limit
                        TmpText = LanguagesStringsConfigBackup.GetString("LowText", ClassGlobal.Culture) + " % = ";
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.ConfigOutputLowMoisture.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.ConfigOutputLowMoisture.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);
                        // Two breaks end the low-limit line and leave a blank line before the
                        // digital section.
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the digital information
                        TmpText = LanguagesStringsConfigBackup.GetString("DigitalText", ClassGlobal.Culture) + " " + LanguagesStringsConfigBackup.GetString("InputText", ClassGlobal.Culture);
                        // The digital heading joins the localized input and output words with a
                        // slash after the digital word.
                        TmpText += "/" + LanguagesStringsConfigBackup.GetString("OutputText", ClassGlobal.Culture);
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the input 1 information
                        TmpText = LanguagesStringsConfigBackup.GetString("Input1UseText", ClassGlobal.Culture) + " = ";
                        // ConfigInputUse codes 0 to 4 map to the UnusedText, AvgHoldText,
                        // MoisTempText, SyncAverageText and MeasureStartText labels. Any other
                        // code leaves only the label and " = ".
                        switch (TmpSensor.ConfigInputUse)
                        {
                            case 0:
                                TmpText += LanguagesStringsConfigBackup.GetString("UnusedText", ClassGlobal.Culture);
                                break;
                            case 1:
                                TmpText += LanguagesStringsConfigBackup.GetString("AvgHoldText", ClassGlobal.Culture);
                                break;
                            case 2:
                                TmpText += LanguagesStringsConfigBackup.GetString("MoisTempText", ClassGlobal.Culture);
                                break;
                            case 3:
                                TmpText += LanguagesStringsConfigBackup.GetString("SyncAverageText", ClassGlobal.Culture);
                                break;
                            case 4:
                                TmpText += LanguagesStringsConfigBackup.GetString("MeasureStartText", ClassGlobal.Culture);
                                break;
                        }
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the input 2 information
                        TmpText = LanguagesStringsConfigBackup.GetString("Input2UseText", ClassGlobal.Culture) + " = ";
                        // For ConfigIO2Use, 0 writes the unused label. 1 is tagged with the
                        // localized input word in brackets, and 2 to 8 with the output word, so
                        // the line shows which direction the second I/O was set to. A code above 8
                        // leaves only the label.
                        switch (TmpSensor.ConfigIO2Use)
                        {
                            case 0:
                                TmpText += LanguagesStringsConfigBackup.GetString("UnusedText", ClassGlobal.Culture);
                                break;
                            case 1:
                                TmpText += LanguagesStringsConfigBackup.GetString("MoisTempText", ClassGlobal.Culture) + " (" +
                                           LanguagesStringsConfigBackup.GetString("InputText", ClassGlobal.Culture) + ")";
                                break;
                            case 2:
                                TmpText += LanguagesStringsConfigBackup.GetString("BinEmptyText", ClassGlobal.Culture) + " (" +
                                           LanguagesStringsConfigBackup.GetString("OutputText", ClassGlobal.Culture) + ")";
                                break;
                            case 3:
                                TmpText += LanguagesStringsConfigBackup.GetString("DataInvalidText", ClassGlobal.Culture) + " (" +
                                           LanguagesStringsConfigBackup.GetString("OutputText", ClassGlobal.Culture) + ")";
                                break;
                            case 4:
                                TmpText += LanguagesStringsConfigBackup.GetString("ProbeOKText", ClassGlobal.Culture) + " (" +
                                           LanguagesStringsConfigBackup.GetString("OutputText", ClassGlobal.Culture) + ")";
                                break;
                            case 5:
                                TmpText += LanguagesStringsConfigBackup.GetString("VibratorControlText", ClassGlobal.Culture) + " (" +
                                           LanguagesStringsConfigBackup.GetString("OutputText", ClassGlobal.Culture) + ")";
                                break;
                            case 6:
                                TmpText += LanguagesStringsConfigBackup.GetString("TempAlarmText", ClassGlobal.Culture) + " (" +
                                           LanguagesStringsConfigBackup.GetString("OutputText", ClassGlobal.Culture) + ")";
                                break;
                            case 7:
                                TmpText += LanguagesStringsConfigBackup.GetString("AutoTrackStableText", ClassGlobal.Culture) + " (" +
                                           LanguagesStringsConfigBackup.GetString("OutputText", ClassGlobal.Culture) + ")";
                                break;
                            case 8:
                                TmpText += LanguagesStringsConfigBackup.GetString("CalOutofRangeText", ClassGlobal.Culture) + " (" +
                                           LanguagesStringsConfigBackup.GetString("OutputText", ClassGlobal.Culture) + ")";
                                break;
                        }
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the alarm mode with an additional blank line after the digital I/O settings
                        switch (TmpSensor.CustomConfigs)
                        {
                            // Alarm mode lines are written only for these ten configs. The named
                            // empty cases and configs not listed go straight to the blank line
                            // after the switch.
                            case Sensor.SensorConfig.EE169_Gen2:
                            case Sensor.SensorConfig.EE076_HCO1_Concrete:
                            case Sensor.SensorConfig.Amtest_10_bit_tar:
                            case Sensor.SensorConfig.EE076_AP05_Soil:
                            case Sensor.SensorConfig.EE076_AP06_Soil_2:
                            case Sensor.SensorConfig.Hydro_Trac_HT03:
                            case Sensor.SensorConfig.AC013050_HP06:
                            case Sensor.SensorConfig.EE314_Soil_10_Bit:
                            case Sensor.SensorConfig.EE413_Soil_14_Bit:
                            case Sensor.SensorConfig.EE161:
                                switch (TmpSensor.AlarmMode)
                                {
                                    // A valid mode letter is written as the character itself,
                                    // keeping its case, so 'e' prints as "e" and 'E' as "E".
                                    case 'F':
                                    case 'f':
                                    case 'A':
                                    case 'a':
                                    case 'V':
                                    case 'v':
                                    case 'E':
                                    case 'e':
                                    case 'I':
                                    case 'i':
                                        // Check that the mode is valid
                                        TmpText = LanguagesStringsConfigBackup.GetString("AlarmModeText", ClassGlobal.Culture) + " = " + TmpSensor.AlarmMode;
                                        break;
                                    // Any other AlarmMode character prints the third setup page's
                                    // sixth-set name instead of the raw character.
                                    default:
                                        TmpText = LanguagesStringsConfigBackup.GetString("AlarmModeText", ClassGlobal.Culture) + " = "
                                         + LanguagesStringsMixerConfig3.GetString("CBAnalogueDText", ClassGlobal.Culture);
                                        break;
                                }
                                fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                fFile.WriteByte(0x0d);
                                fFile.WriteByte(0x00);
                                fFile.WriteByte(0x0a);
                                fFile.WriteByte(0x00);
                                break;
                            case Sensor.SensorConfig.EE076_AP05_Soil_2:
                            case Sensor.SensorConfig.Hydro_Trac_HT01:
                            case Sensor.SensorConfig.Hydro_Trac_HT02:
                            case Sensor.SensorConfig.Hydro_Lab:
                                break;
                        }
                        // This break ends the digital section with a blank line, whether or not
                        // the alarm mode line was written.
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the averaging information
                        TmpText = LanguagesStringsConfigBackup.GetString("AveragingText", ClassGlobal.Culture);
                        // The averaging section is written for every config. Its four include
                        // limits use the culture's default number format.
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the moisture low
                        TmpText = LanguagesStringsConfigBackup.GetString("MoistureText", ClassGlobal.Culture) + " " +
                                  LanguagesStringsConfigBackup.GetString("LowText", ClassGlobal.Culture) + " = ";
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.AverageIncludeLow.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.AverageIncludeLow.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the moisture high
                        TmpText = LanguagesStringsConfigBackup.GetString("MoistureText", ClassGlobal.Culture) + " " +
                                  LanguagesStringsConfigBackup.GetString("HighText", ClassGlobal.Culture) + " = ";
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.AverageIncludeHigh.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.AverageIncludeHigh.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the unscaled low
                        TmpText = LanguagesStringsConfigBackup.GetString("UnscaledText", ClassGlobal.Culture) + " " +
                                  LanguagesStringsConfigBackup.GetString("LowText", ClassGlobal.Culture) + " = ";
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.UnscaledIncludeLow.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.UnscaledIncludeLow.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the unscaled high
                        TmpText = LanguagesStringsConfigBackup.GetString("UnscaledText", ClassGlobal.Culture) + " " +
                                  LanguagesStringsConfigBackup.GetString("HighText", ClassGlobal.Culture) + " = ";
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.UnscaledIncludeHigh.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.UnscaledIncludeHigh.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the average hold delay
                        TmpText = LanguagesStringsConfigBackup.GetString("AvgHoldText", ClassGlobal.Culture) + " " +
                                  LanguagesStringsConfigBackup.GetString("DelayText", ClassGlobal.Culture) + " = ";
                        // AverageHoldDelay is a code, not a time. Code 0 prints 0, and codes 1 to
                        // 5 print 0.5, 1, 1.5, 2 and 5, so a code of 3 prints 1.5, or 1,5 in a
                        // culture that uses a comma. Any other code prints nothing after " = ".
                        switch (TmpSensor.AverageHoldDelay)
                        {
                            case 0:
                                TmpText += TmpSensor.AverageHoldDelay.ToString(ClassGlobal.Culture);
                                break;
                            case 1:
                                TmpText += (0.5).ToString(ClassGlobal.Culture);
                                break;
                            case 2:
                                TmpText += (1).ToString(ClassGlobal.Culture);
                                break;
                            case 3:
                                TmpText += (1.5).ToString(ClassGlobal.Culture);
                                break;
                            case 4:
                                TmpText += (2).ToString(ClassGlobal.Culture);
                                break;
                            case 5:
                                TmpText += (5).ToString(ClassGlobal.Culture);
                                break;
                        }
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the average mode
                        switch (TmpSensor.CustomConfigs)
                        {
                            // The average mode line appears for these fifteen configs. 0 prints
                            // the raw word and 1 the filtered word; other codes leave only the
                            // label and " = ".
                            case Sensor.SensorConfig.EE169:
                            case Sensor.SensorConfig.EE169_Gen2:
                            case Sensor.SensorConfig.EE076_AP05_Soil_2:
                            case Sensor.SensorConfig.EE076_HCO1_Concrete:
                            case Sensor.SensorConfig.Amtest_10_bit_rubber:
                            case Sensor.SensorConfig.Amtest_10_bit_tar:
                            case Sensor.SensorConfig.EE076_AP05_Soil:
                            case Sensor.SensorConfig.EE076_AP06_Soil_2:
                            case Sensor.SensorConfig.Hydro_Trac_HT02:
                            case Sensor.SensorConfig.Hydro_Trac_HT03:
                            case Sensor.SensorConfig.AC013050_HP05:
                            case Sensor.SensorConfig.AC013050_HP06:
                            case Sensor.SensorConfig.EE314_Soil_10_Bit:
                            case Sensor.SensorConfig.EE413_Soil_14_Bit:
                            case Sensor.SensorConfig.EE161:
                                // Write the average output type
                                TmpText = LanguagesStringsConfigBackup.GetString("AverageModeText", ClassGlobal.Culture) + " = ";
                                switch (TmpSensor.AverageMode)
                                {
                                    case 0:
                                        TmpText += LanguagesStringsConfigBackup.GetString("RawText", ClassGlobal.Culture);
                                        break;
                                    case 1:
                                        TmpText += LanguagesStringsConfigBackup.GetString("FilteredText", ClassGlobal.Culture);
                                        break;

                                }
                                fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                fFile.WriteByte(0x0d);
                                fFile.WriteByte(0x00);
                                fFile.WriteByte(0x0a);
                                fFile.WriteByte(0x00);
                                break;
                        }
                        // Two breaks close the averaging section. They leave two blank lines
                        // before the signal processing title, whether or not the mode line was
                        // written.
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Signal Processing
                        TmpText = LanguagesStringsConfigBackup.GetString("SigProcText", ClassGlobal.Culture);
                        // Signal processing settings are stored as codes that are mapped to words
                        // or display numbers. The smoothing line and the two slew lines are
                        // written for every config.
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the smoothing time
                        TmpText = LanguagesStringsConfigBackup.GetString("FiltTimeText", ClassGlobal.Culture) + " = ";
                        // SmoothingTime codes 0 to 5 print 0, 1, 2.5, 5, 7.5 and 10. Unlike the
                        // hold delay, any other code is printed as the raw number, so a code of 7
                        // prints 7.
                        switch (TmpSensor.SmoothingTime)
                        {
                            case 0:
                                TmpText += TmpSensor.SmoothingTime.ToString(ClassGlobal.Culture);
                                break;
                            case 1:
                                TmpText += (1).ToString(ClassGlobal.Culture);
                                break;
                            case 2:
                                TmpText += (2.5).ToString(ClassGlobal.Culture);
                                break;
                            case 3:
                                TmpText += (5).ToString(ClassGlobal.Culture);
                                break;
                            case 4:
                                TmpText += (7.5).ToString(ClassGlobal.Culture);
                                break;
                            case 5:
                                TmpText += (10).ToString(ClassGlobal.Culture);
                                break;
                            default:
                                TmpText += TmpSensor.SmoothingTime.ToString(ClassGlobal.Culture);
                                break;
                        }
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the positive slew
                        TmpText = LanguagesStringsConfigBackup.GetString("SlewRateText", ClassGlobal.Culture) + " + = ";
                        // Both slew lines share the 0 to 3 table: none, light, medium and heavy.
                        // Other codes print only the label with " + = " or " - = ".
                        switch (TmpSensor.PositiveSlew)
                        {
                            case 0:
                                TmpText += LanguagesStringsConfigBackup.GetString("NoneText", ClassGlobal.Culture);
                                break;
                            case 1:
                                TmpText += LanguagesStringsConfigBackup.GetString("LightText", ClassGlobal.Culture);
                                break;
                            case 2:
                                TmpText += LanguagesStringsConfigBackup.GetString("MediumText", ClassGlobal.Culture);
                                break;
                            case 3:
                                TmpText += LanguagesStringsConfigBackup.GetString("HeavyText", ClassGlobal.Culture);
                                break;
                        }
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the negative slew
                        TmpText = LanguagesStringsConfigBackup.GetString("SlewRateText", ClassGlobal.Culture) + " - = ";
                        switch (TmpSensor.NegativeSlew)
                        {
                            case 0:
                                TmpText += LanguagesStringsConfigBackup.GetString("NoneText", ClassGlobal.Culture);
                                break;
                            case 1:
                                TmpText += LanguagesStringsConfigBackup.GetString("LightText", ClassGlobal.Culture);
                                break;
                            case 2:
                                TmpText += LanguagesStringsConfigBackup.GetString("MediumText", ClassGlobal.Culture);
                                break;
                            case 3:
                                TmpText += LanguagesStringsConfigBackup.GetString("HeavyText", ClassGlobal.Culture);
                                break;
                        }
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // The DSP filter line is written for these seventeen configs only. 0
                        // prints the unused word, and 1 to 5 run from very light to very heavy;
                        // other codes print just the label and " = ".
                        switch (TmpSensor.CustomConfigs)
                        {
                            case Sensor.SensorConfig.EE169:
                            case Sensor.SensorConfig.EE169_Gen2:
                            case Sensor.SensorConfig.EE076_AP05_Soil_2:
                            case Sensor.SensorConfig.EE076_HCO1_Concrete:
                            case Sensor.SensorConfig.Amtest_10_bit_rubber:
                            case Sensor.SensorConfig.Amtest_10_bit_tar:
                            case Sensor.SensorConfig.EE076_AP05_Soil:
                            case Sensor.SensorConfig.EE076_AP06_Soil_2:
                            case Sensor.SensorConfig.Hydro_Trac_HT02:
                            case Sensor.SensorConfig.Hydro_Trac_HT03:
                            case Sensor.SensorConfig.Hydro_Trac_HT04:
                            case Sensor.SensorConfig.Hydro_Trac_HT05:
                            case Sensor.SensorConfig.AC013050_HP05:
                            case Sensor.SensorConfig.AC013050_HP06:
                            case Sensor.SensorConfig.EE314_Soil_10_Bit:
                            case Sensor.SensorConfig.EE413_Soil_14_Bit:
                            case Sensor.SensorConfig.EE161:
                                // Write the DSP filter parameters
                                TmpText = LanguagesStringsConfigBackup.GetString("DSPText", ClassGlobal.Culture) + " = ";
                                switch (TmpSensor.DSPType)
                                {
                                    case 0:
                                        TmpText += LanguagesStringsConfigBackup.GetString("UnusedText", ClassGlobal.Culture);
                                        break;
                                    case 1:
                                        TmpText += LanguagesStringsConfigBackup.GetString("VeryLightText", ClassGlobal.Culture);
                                        break;
                                    case 2:
                                        TmpText += LanguagesStringsConfigBackup.GetString("LightText", ClassGlobal.Culture);
                                        break;
                                    case 3:
                                        TmpText += LanguagesStringsConfigBackup.GetString("MediumText", ClassGlobal.Culture);
                                        break;
                                    case 4:
                                        TmpText += LanguagesStringsConfigBackup.GetString("HeavyText", ClassGlobal.Culture);
                                        break;
                                    case 5:
                                        TmpText += LanguagesStringsConfigBackup.GetString("VeryHeavyText", ClassGlobal.Culture);
                                        break;
                                }
                                fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                fFile.WriteByte(0x0d);
                                fFile.WriteByte(0x00);
                                fFile.WriteByte(0x0a);
                                fFile.WriteByte(0x00);
                                break;
                        }

                        // These eleven configs get the include feedback, the material temperature
                        // alarm limits, the autotrack time and the autotrack threshold. The named
                        // empty cases and configs not listed write none of these lines.
                        switch (TmpSensor.CustomConfigs)
                        {
                            case Sensor.SensorConfig.EE169_Gen2:
                            case Sensor.SensorConfig.EE076_HCO1_Concrete:
                            case Sensor.SensorConfig.Amtest_10_bit_tar:
                            case Sensor.SensorConfig.EE076_AP05_Soil:
                            case Sensor.SensorConfig.EE076_AP06_Soil_2:
                            case Sensor.SensorConfig.Hydro_Trac_HT03:
                            case Sensor.SensorConfig.Hydro_Trac_HT05:
                            case Sensor.SensorConfig.AC013050_HP06:
                            case Sensor.SensorConfig.EE314_Soil_10_Bit:
                            case Sensor.SensorConfig.EE413_Soil_14_Bit:
                            case Sensor.SensorConfig.EE161:
                                // Write the include feedback
                                TmpText = LanguagesStringsConfigBackup.GetString("FilterIncludeText", ClassGlobal.Culture) + " = " + TmpSensor.FilterInclude.ToString("F1", ClassGlobal.Culture);
                                // FilterInclude and the two temperature alarm limits use one
                                // decimal with the culture's separator, so 30.24 prints as 30.2.
                                fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                fFile.WriteByte(0x0d);
                                fFile.WriteByte(0x00);
                                fFile.WriteByte(0x0a);
                                fFile.WriteByte(0x00);

                                // Write the material temperature AlarmHi
                                TmpText = LanguagesStringsConfigBackup.GetString("MatTempAlarmHiText", ClassGlobal.Culture) + " = " + TmpSensor.MaterialTemperatureAlarmHigh.ToString("F1", ClassGlobal.Culture);
                                fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                fFile.WriteByte(0x0d);
                                fFile.WriteByte(0x00);
                                fFile.WriteByte(0x0a);
                                fFile.WriteByte(0x00);

                                // Write the material temperature AlarmLo
                                TmpText = LanguagesStringsConfigBackup.GetString("MatTempAlarmLoText", ClassGlobal.Culture) + " = " + TmpSensor.MaterialTemperatureAlarmLow.ToString("F1", ClassGlobal.Culture);
                                fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                fFile.WriteByte(0x0d);
                                fFile.WriteByte(0x00);
                                fFile.WriteByte(0x0a);
                                fFile.WriteByte(0x00);

                                // AutotrackTime is written with a plain ToString(), not with
                                // ClassGlobal.Culture like the lines around it.
                                TmpText = LanguagesStringsConfigBackup.GetString("AutoTrackTimeText", ClassGlobal.Culture) + " = " + TmpSensor.AutotrackTime.ToString();
                                fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                fFile.WriteByte(0x0d);
                                fFile.WriteByte(0x00);
                                fFile.WriteByte(0x0a);
                                fFile.WriteByte(0x00);

                                // Write the Autotrack threshold
                                TmpText = LanguagesStringsConfigBackup.GetString("AutoTrackThresholdText", ClassGlobal.Culture) + " = " + TmpSensor.AutotrackDeviationThreshold.ToString("F1", ClassGlobal.Culture);
                                // The autotrack threshold is printed with one decimal in
                                // ClassGlobal.Culture, like the feedback and alarm lines above.
                                fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                fFile.WriteByte(0x0d);
                                fFile.WriteByte(0x00);
                                fFile.WriteByte(0x0a);
                                fFile.WriteByte(0x00);
                                break;
                            case Sensor.SensorConfig.EE076_AP05_Soil_2:
                            case Sensor.SensorConfig.Hydro_Trac_HT01:
                            case Sensor.SensorConfig.Hydro_Trac_HT02:
                            case Sensor.SensorConfig.Hydro_Trac_HT04:
                            case Sensor.SensorConfig.EE185:
                            case Sensor.SensorConfig.EE185_2:
                            case Sensor.SensorConfig.AC013050_HP05:
                            case Sensor.SensorConfig.Hydro_Lab:
                                break;
                        }
                        // One break here leaves a blank line before the diagnostics, whether or
                        // not the feedback lines were written.
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the Diagnostic information
                        TmpText = LanguagesStringsConfigBackup.GetString("DiagnosticsText", ClassGlobal.Culture);
                        // Diagnostics are written for every config. They include values that the
                        // queued requests above may have refreshed just before writing.
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the electronics temperature
                        TmpText = LanguagesStringsConfigBackup.GetString("ElectronicText", ClassGlobal.Culture) + " " +
                                  LanguagesStringsConfigBackup.GetString("TemperatureText", ClassGlobal.Culture) + " = ";
                        // The three temperatures use the culture's default number format, so they
                        // keep all stored digits.
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.ElectronicsTemperature.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.ElectronicsTemperature.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the resonator temperature
                        TmpText = LanguagesStringsConfigBackup.GetString("ResonatorText", ClassGlobal.Culture) + " " +
                                  LanguagesStringsConfigBackup.GetString("TemperatureText", ClassGlobal.Culture) + " = ";
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.ResonatorTemperature.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.ResonatorTemperature.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the material temperature
                        TmpText = LanguagesStringsConfigBackup.GetString("MaterialText", ClassGlobal.Culture) + " " +
                                  LanguagesStringsConfigBackup.GetString("TemperatureText", ClassGlobal.Culture) + " = ";
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.MaterialTemperature.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.MaterialTemperature.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Create an array of strings to receive the parameters from the resonator
                        string[] TmpParameters = TmpSensor.ResonatorParameters.Split(Convert.ToChar(" "));

                        // Parse the uncompensated oscillator frequency
                        int Index = 0;
                        while (TmpParameters[Index] == "") Index++;
                        // ResonatorParameters is split on single spaces, so runs of spaces give
                        // empty strings that the while loops step over. For "  812.5 790.1 0.98
                        // 430" the tokens are "", "", "812.5", "790.1", "0.98" and "430". The
                        // first loop stops at index 2, and 812.5 is printed as the uncompensated
                        // frequency. A string with no non-empty token runs the index off the
                        // array, and the exception goes to the catch.
                        TmpText = LanguagesStringsConfigBackup.GetString("UncompFreqText", ClassGlobal.Culture) + " = ";
                        double TmpDouble = Convert.ToDouble(TmpParameters[Index]);
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpDouble.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpDouble.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Step past the uncompensated oscillator frequency
                        Index++;
                        while (TmpParameters[Index] == "") Index++;

                        // Skip the compensated oscillator frequency
                        Index++;
                        while (TmpParameters[Index] == "") Index++;

                        // Skip the frequency coefficient
                        Index++;
                        while (TmpParameters[Index] == "") Index++;

                        // Parse the amplitude
                        TmpText = LanguagesStringsConfigBackup.GetString("AmplitudeText", ClassGlobal.Culture) + " = ";
                        // From the first token, three single steps reach the fourth non-empty
                        // token, and that is the token parsed for this line. In the example above,
                        // Index moves to 3 (790.1), 4 (0.98) and 5 (430), so 430 is printed after
                        // the amplitude label.
                        TmpDouble = Convert.ToDouble(TmpParameters[Index]);
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpDouble.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpDouble.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the electronics temperature gain
                        TmpText = LanguagesStringsConfigBackup.GetString("ElectronicText", ClassGlobal.Culture) + " " +
                                  LanguagesStringsConfigBackup.GetString("CoeffsText", ClassGlobal.Culture) + " = ";
                        // The three frequency coefficient lines print stored sensor values, each
                        // labelled with the coeffs word, in the culture's default number format.
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.ElectronicsFrequencyCoefficient.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.ElectronicsFrequencyCoefficient.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the resonator temperature gain
                        TmpText = LanguagesStringsConfigBackup.GetString("ResonatorText", ClassGlobal.Culture) + " " +
                                  LanguagesStringsConfigBackup.GetString("CoeffsText", ClassGlobal.Culture) + " = ";
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.ResonatorFrequencyCoefficient.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.ResonatorFrequencyCoefficient.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the material temperature gain
                        TmpText = LanguagesStringsConfigBackup.GetString("MaterialText", ClassGlobal.Culture) + " " +
                                  LanguagesStringsConfigBackup.GetString("CoeffsText", ClassGlobal.Culture) + " = ";
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.MaterialFrequencyCoefficient.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.MaterialFrequencyCoefficient.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Create an array of strings to receive the minimum and maximum temperatures
                        string[] TmpMinMaxParameters = TmpSensor.MinMaxTemp.Split(Convert.ToChar(" "));

                        // parse the minimum temperature during operation
                        Index = 0;
                        while (TmpMinMaxParameters[Index] == "") ++Index;
                        // MinMaxTemp is parsed the same way. For " -5 45" the tokens are "", "-5"
                        // and "45", so -5 is the minimum and the next non-empty token, 45, is the
                        // maximum. Fewer than two non-empty tokens run past the array, and the
                        // catch ends the backup.
                        TmpText = LanguagesStringsConfigBackup.GetString("MinText", ClassGlobal.Culture) + " " +
                                  LanguagesStringsConfigBackup.GetString("TemperatureText", ClassGlobal.Culture) + " = ";
                        TmpDouble = Convert.ToDouble(TmpMinMaxParameters[Index]);
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpDouble.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpDouble.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // parse the maximum temperature during operation
                        Index++;
                        while (TmpMinMaxParameters[Index] == "") Index++;
                        TmpText = LanguagesStringsConfigBackup.GetString("MaxText", ClassGlobal.Culture) + " " +
                                  LanguagesStringsConfigBackup.GetString("TemperatureText", ClassGlobal.Culture) + " = ";
                        TmpDouble = Convert.ToDouble(TmpMinMaxParameters[Index]);
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpDouble.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpDouble.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the frequency water calibration
                        TmpText = LanguagesStringsConfigBackup.GetString("WaterText", ClassGlobal.Culture) + " = ";
                        // The water and air calibration values use the default number format, and
                        // the air line is followed by a blank line.
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.FrequencyWaterCalibration.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.FrequencyWaterCalibration.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the frequency air calibration
                        TmpText = LanguagesStringsConfigBackup.GetString("AirText", ClassGlobal.Culture) + " = ";
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.FrequencyAirCalibration.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.FrequencyAirCalibration.ToString(ClassGlobal.Culture)).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the selected language
                        TmpText = LanguagesStringsConfigBackup.GetString("LanguageText", ClassGlobal.Culture) + " = ";
                        // The first two letters of the culture name pick a number: en 0, nl 2, fr
                        // 3, de 4, it 5, es 6, pl 7, ru 8, ja 9, zh 10, vi 11 and ko 12, so
                        // "de-DE" writes 4. No prefix maps to 1. Any other prefix writes only the
                        // label, and a culture name shorter than two characters makes Substring
                        // throw.
                        switch (ClassGlobal.Culture.Name.Substring(0, 2))
                        {
                            case "en":
                                TmpText += "0";
                                break;
                            case "nl":
                                TmpText += "2";
                                break;
                            case "fr":
                                TmpText += "3";
                                break;
                            case "de":
                                TmpText += "4";
                                break;
                            case "it":
                                TmpText += "5";
                                break;
                            case "es":
                                TmpText += "6";
                                break;
                            case "pl":
                                TmpText += "7";
                                break;
                            case "ru":
                                TmpText += "8";
                                break;
                            case "ja":
                                TmpText += "9";
                                break;
                            case "zh":
                                TmpText += "10";
                                break;
                            case "vi":
                                TmpText += "11";
                                break;
                            case "ko":
                                TmpText += "12";
                                break;
                        }
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the firmware
                        TmpText = LanguagesStringsConfigBackup.GetString("FirmwareText", ClassGlobal.Culture);
                        // The firmware heading and version are written for every config;
                        // FirmwareVersion is appended as stored after the version label and a
                        // space.
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the firmware version
                        TmpText = LanguagesStringsConfigBackup.GetString("VersionText", ClassGlobal.Culture) + " ";
                        fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.FirmwareVersion), 0, (TmpText + TmpSensor.FirmwareVersion).Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the measurement mode
                        switch (TmpSensor.CustomConfigs)
                        {
                            case Sensor.SensorConfig.EE076_AP05_Soil_2:
                            case Sensor.SensorConfig.EE076_HCO1_Concrete:
                            case Sensor.SensorConfig.Amtest_10_bit_rubber:
                            case Sensor.SensorConfig.Amtest_10_bit_tar:
                            case Sensor.SensorConfig.EE076_AP05_Soil:
                            case Sensor.SensorConfig.EE076_AP06_Soil_2:
                            case Sensor.SensorConfig.Hydro_Trac_HT04:
                            case Sensor.SensorConfig.Hydro_Trac_HT05:
                            case Sensor.SensorConfig.AC013050_HP05:
                            case Sensor.SensorConfig.AC013050_HP06:
                            case Sensor.SensorConfig.EE314_Soil_10_Bit:
                            case Sensor.SensorConfig.EE413_Soil_14_Bit:
                            case Sensor.SensorConfig.EE161:
                                TmpText = LanguagesStringsConfigBackup.GetString("MeasurementModeText", ClassGlobal.Culture) + " = ";
                                switch (TmpSensor.UnscaledType)
                                {
                                    case 0:
                                        TmpText += LanguagesStringsConfigBackup.GetString("StdModeText", ClassGlobal.Culture);
                                        break;
                                    case 1:
                                        TmpText += LanguagesStringsConfigBackup.GetString("ModeAText", ClassGlobal.Culture);
                                        break;
                                    case 2:
                                        TmpText += LanguagesStringsConfigBackup.GetString("ModeVText", ClassGlobal.Culture);
                                        break;
                                    case 3:
                                        TmpText += LanguagesStringsConfigBackup.GetString("ModeEText", ClassGlobal.Culture);
                                        break;
                                    case 4:
                                        TmpText += LanguagesStringsConfigBackup.GetString("ModeIText", ClassGlobal.Culture);
                                        break;
                                }
                                fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                fFile.WriteByte(0x0d);
                                fFile.WriteByte(0x00);
                                fFile.WriteByte(0x0a);
                                fFile.WriteByte(0x00);
                                break;
                        }

                        switch (TmpSensor.CustomConfigs)
                        {
                            // The same thirteen configs as the measurement-mode switch above also
                            // get the three amplitude compensation coefficients, the amplitude
                            // water and air calibrations and the second measurement mode. The two
                            // lists are separate copies, so a config added to one is not added to
                            // the other.
                            case Sensor.SensorConfig.EE076_AP05_Soil_2:
                            case Sensor.SensorConfig.EE076_HCO1_Concrete:
                            case Sensor.SensorConfig.Amtest_10_bit_rubber:
                            case Sensor.SensorConfig.Amtest_10_bit_tar:
                            case Sensor.SensorConfig.EE076_AP05_Soil:
                            case Sensor.SensorConfig.EE076_AP06_Soil_2:
                            case Sensor.SensorConfig.Hydro_Trac_HT04:
                            case Sensor.SensorConfig.Hydro_Trac_HT05:
                            case Sensor.SensorConfig.AC013050_HP05:
                            case Sensor.SensorConfig.AC013050_HP06:
                            case Sensor.SensorConfig.EE314_Soil_10_Bit:
                            case Sensor.SensorConfig.EE413_Soil_14_Bit:
                            case Sensor.SensorConfig.EE161:
                                // Write the electronics temperature amplitude compensation coefficient
                                TmpText = LanguagesStringsConfigBackup.GetString("AmplitudeText", ClassGlobal.Culture) + " " +
                                          LanguagesStringsConfigBackup.GetString("ElectronicText", ClassGlobal.Culture) + " " +
                                          LanguagesStringsConfigBackup.GetString("TempCompText", ClassGlobal.Culture) + " " +
                                          LanguagesStringsConfigBackup.GetString("CoeffsText", ClassGlobal.Culture) + " = ";
                                // Each amplitude compensation label is built from four localized
                                // words joined by spaces. The value is printed in the default
                                // number format.
                                fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.ElectronicsAmplitudeCoefficient.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.ElectronicsAmplitudeCoefficient.ToString(ClassGlobal.Culture)).Length * 2);
                                fFile.WriteByte(0x0d);
                                fFile.WriteByte(0x00);
                                fFile.WriteByte(0x0a);
                                fFile.WriteByte(0x00);

                                // Write the resonator temperature amplitude compensation coefficient
                                TmpText = LanguagesStringsConfigBackup.GetString("AmplitudeText", ClassGlobal.Culture) + " " +
                                          LanguagesStringsConfigBackup.GetString("ResonatorText", ClassGlobal.Culture) + " " +
                                          LanguagesStringsConfigBackup.GetString("TempCompText", ClassGlobal.Culture) + " " +
                                          LanguagesStringsConfigBackup.GetString("CoeffsText", ClassGlobal.Culture) + " = ";
                                fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.ResonatorAmplitudeCoefficient.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.ResonatorAmplitudeCoefficient.ToString(ClassGlobal.Culture)).Length * 2);
                                fFile.WriteByte(0x0d);
                                fFile.WriteByte(0x00);
                                fFile.WriteByte(0x0a);
                                fFile.WriteByte(0x00);

                                // Write the material temperature amplitude compensation coefficient
                                TmpText = LanguagesStringsConfigBackup.GetString("AmplitudeText", ClassGlobal.Culture) + " " +
                                          LanguagesStringsConfigBackup.GetString("MaterialText", ClassGlobal.Culture) + " " +
                                          LanguagesStringsConfigBackup.GetString("TempCompText", ClassGlobal.Culture) + " " +
                                          LanguagesStringsConfigBackup.GetString("CoeffsText", ClassGlobal.Culture) + " = ";
                                fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.MaterialAmplitudeCoefficient.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.MaterialAmplitudeCoefficient.ToString(ClassGlobal.Culture)).Length * 2);
                                fFile.WriteByte(0x0d);
                                fFile.WriteByte(0x00);
                                fFile.WriteByte(0x0a);
                                fFile.WriteByte(0x00);

                                // Write the amplitude water calibration
                                TmpText = LanguagesStringsConfigBackup.GetString("AmplitudeText", ClassGlobal.Culture) + " " + LanguagesStringsConfigBackup.GetString("WaterText", ClassGlobal.Culture) + " = ";
                                fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.AmplitudeWaterCalibration.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.AmplitudeWaterCalibration.ToString(ClassGlobal.Culture)).Length * 2);
                                fFile.WriteByte(0x0d);
                                fFile.WriteByte(0x00);
                                fFile.WriteByte(0x0a);
                                fFile.WriteByte(0x00);

                                // Write the amplitude air calibration
                                TmpText = LanguagesStringsConfigBackup.GetString("AmplitudeText", ClassGlobal.Culture) + " " + LanguagesStringsConfigBackup.GetString("AirText", ClassGlobal.Culture) + " = ";
                                fFile.Write(AsciiText.GetBytes(TmpText + TmpSensor.AmplitudeAirCalibration.ToString(ClassGlobal.Culture)), 0, (TmpText + TmpSensor.AmplitudeAirCalibration.ToString(ClassGlobal.Culture)).Length * 2);
                                fFile.WriteByte(0x0d);
                                fFile.WriteByte(0x00);
                                fFile.WriteByte(0x0a);
                                fFile.WriteByte(0x00);

                                // Write the measurement mode 2
                                TmpText = LanguagesStringsConfigBackup.GetString("MeasurementModeText", ClassGlobal.Culture) + " 2 = ";
                                // UnscaledType2 uses the same 0 to 4 table as the first mode, with
                                // " 2" after the label.
                                switch (TmpSensor.UnscaledType2)
                                {
                                    case 0:
                                        TmpText += LanguagesStringsConfigBackup.GetString("StdModeText", ClassGlobal.Culture);
                                        break;
                                    case 1:
                                        TmpText += LanguagesStringsConfigBackup.GetString("ModeAText", ClassGlobal.Culture);
                                        break;
                                    case 2:
                                        TmpText += LanguagesStringsConfigBackup.GetString("ModeVText", ClassGlobal.Culture);
                                        break;
                                    case 3:
                                        TmpText += LanguagesStringsConfigBackup.GetString("ModeEText", ClassGlobal.Culture);
                                        break;
                                    case 4:
                                        TmpText += LanguagesStringsConfigBackup.GetString("ModeIText", ClassGlobal.Culture);
                                        break;
                                }
                                fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                                fFile.WriteByte(0x0d);
                                fFile.WriteByte(0x00);
                                fFile.WriteByte(0x0a);
                                fFile.WriteByte(0x00);
                                break;
                        }

                        // Write the electronics temperature offset
                        TmpText = LanguagesStringsConfigBackup.GetString("ElectronicText", ClassGlobal.Culture) + " " +
                                  LanguagesStringsMixerConfig3.GetString("LblOffsetText", ClassGlobal.Culture) + " = " +
                                  TmpSensor.ElectronicsTemperatureOffset.ToString("F4", ClassGlobal.Culture);
                        // The three temperature offsets are written for every config, four
                        // decimals each, using the third setup page's offset word.
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the temperature offset
                        TmpText = LanguagesStringsConfigBackup.GetString("ResonatorText", ClassGlobal.Culture) + " " +
                                  LanguagesStringsMixerConfig3.GetString("LblOffsetText", ClassGlobal.Culture) + " = " +
                                  TmpSensor.ResonatorTemperatureOffset.ToString("F4", ClassGlobal.Culture);
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);

                        // Write the temperature offset
                        TmpText = LanguagesStringsConfigBackup.GetString("MaterialText", ClassGlobal.Culture) + " " +
                                  LanguagesStringsMixerConfig3.GetString("LblOffsetText", ClassGlobal.Culture) + " = " +
                                  TmpSensor.MaterialTemperatureOffset.ToString("F4", ClassGlobal.Culture);
                        fFile.Write(AsciiText.GetBytes(TmpText), 0, TmpText.Length * 2);
                        fFile.WriteByte(0x0d);
                        fFile.WriteByte(0x00);
                        fFile.WriteByte(0x0a);
                        fFile.WriteByte(0x00);
                        // Close flushes any buffered bytes to the card and releases the file. It
                        // is the last step of the successful write path, so the file is complete
                        // only once it returns.
                        fFile.Close();
                    }
                }
                else
                {
                    // Notify the user that the backup microSD is not available
                    CustomMessageBoxForm MblNoDrive = new CustomMessageBoxForm();
                    // Reached when \Hard Disk does not exist at all. Nothing is created or
                    // written, and the finally block still restores the buttons.
                    MblNoDrive.SetupControls();
                    MblNoDrive.Show(null, LanguagesStringsCustomMessageBox.GetString("LblNoDriveDescText", ClassGlobal.Culture), MessageBoxButtons.OK);
                }
            }
            catch (Exception Ex)
            {
                if (fFile != null) try { fFile.Close(); } catch { }
                // Any exception is shown with its message and stack trace in a plain MessageBox
                // with a fixed caption. The method then returns normally after the finally block,
                // so its caller sees no error.
                MessageBox.Show(Ex.Message + "\n\r " + Ex.StackTrace, "Welvilia");
            }
            finally
            {
                // Re-enable the next and backup buttons
                Invoke(ClassGlobal.ChangeControlFontSize, btnBackupToFile, ClassGlobal.ControlFontSize);
                // The button that showed percentages gets its normal font size and localized
                // caption back before the enable states are set.
                Invoke(ClassGlobal.ChangeTextBox, btnBackupToFile, LanguagesStringsCustomMessageBox.GetString("BtnBackupText", ClassGlobal.Culture));
                Invoke(ClassGlobal.ChangeControlEnable, btnMenu, true);
                Invoke(ClassGlobal.ChangeControlEnable, btnNext, true);
                // Menu and next always come back. Backup-to-file and restore-from-file are enabled
                // only for the Engineer access level, so other users leave this method with them
                // disabled.
                Invoke(ClassGlobal.ChangeControlEnable, btnBackupToFile, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer));
                Invoke(ClassGlobal.ChangeControlEnable, btnRestoreFromFile, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer));

                // The memory backup, memory restore and factory reset buttons come back only for
                // these seventeen configs and an Engineer user; for any other config they stay
                // disabled from the start of this method. The config is read fresh from
                // ClassGlobal.SensorList, so this check does not depend on TmpSensor having been
                // set in the try.
                switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                {
                    case Sensor.SensorConfig.EE169:
                    case Sensor.SensorConfig.EE169_Gen2:
                    case Sensor.SensorConfig.EE076_AP05_Soil_2:
                    case Sensor.SensorConfig.EE076_HCO1_Concrete:
                    case Sensor.SensorConfig.Amtest_10_bit_rubber:
                    case Sensor.SensorConfig.Amtest_10_bit_tar:
                    case Sensor.SensorConfig.EE076_AP05_Soil:
                    case Sensor.SensorConfig.EE076_AP06_Soil_2:
                    case Sensor.SensorConfig.Hydro_Trac_HT02:
                    case Sensor.SensorConfig.Hydro_Trac_HT03:
                    case Sensor.SensorConfig.Hydro_Trac_HT04:
                    case Sensor.SensorConfig.Hydro_Trac_HT05:
                    case Sensor.SensorConfig.AC013050_HP05:
                    case Sensor.SensorConfig.AC013050_HP06:
                    case Sensor.SensorConfig.EE314_Soil_10_Bit:
                    case Sensor.SensorConfig.EE413_Soil_14_Bit:
                    case Sensor.SensorConfig.EE161:
                        Invoke(ClassGlobal.ChangeControlEnable, btnBackupToMemory, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer));
                        Invoke(ClassGlobal.ChangeControlEnable, btnRestoreFromMemory, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer));
                        Invoke(ClassGlobal.ChangeControlEnable, btnResetFactory, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer));
                        break;
                }
            }
        }
        #endregion
        #endregion

    }
}
