/*
 * Backs up one sensor's settings, calibration and diagnostics to a file on the handheld's storage
 * root. The method disables the form's buttons and refreshes the shared sensor entry through the
 * global read routines and six queued sensor requests, showing progress as percentages in the
 * backup button's caption. It then writes the file in two layers. The first is a chain of XML
 * comments holding a localized summary for people to read. The second is plain elements for
 * configuration and calibration points, each group chosen by the sensor's product configuration. A
 * finally block restores the buttons by access level.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Data.SqlServerCe;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Resources;
using System.Reflection;
using Microsoft.Win32;
using CustomControls;
using Ionic.Zip;
using FTD2XXCompact;
using HydroView_IV.Classes;

namespace HydroView_IV
{
    public partial class Sensor0bForm : Form
    {
        /// <summary>
        /// Runs the whole backup in one pass and returns nothing; success and failure are reported
        /// only through message boxes. It needs two things from the caller:
        /// ClassGlobal.ConfigSensor must index a valid entry of ClassGlobal.SensorList, and
        /// backupfilename must hold the name to save under. Every value written below is read from
        /// that one SensorList entry after the read routines have refreshed it. The whole file is
        /// therefore a snapshot of the entry at the moment the reads and the request wait finished.
        /// </summary>
        private void BackupSensorToXML()
        {
            // Six resource tables supply the localized labels. rm holds most summary labels, rmc
            // holds the message box text and the backup button caption, and rm1 to rm4 hold labels
            // reused from the configuration pages. Every GetString call passes
            // ClassGlobal.Culture, so the summary follows the language chosen in the application
            // rather than the device's own setting. A key that is missing from a table makes
            // GetString return null, and string concatenation then treats it as an empty label.
            ResourceManager rm = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.BackupFile.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rmc = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rm3 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rm2 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig2.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rm1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rm4 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings", Assembly.GetExecutingAssembly());
            // The encoder is created without a byte order mark, and GetBytes never emits one
            // anyway. The three mark bytes are written by hand once, at the very start of the
            // file. Every later line is encoded with this same object, so the mark appears exactly
            // once and only at offset zero.
            UTF8Encoding strUTF8 = new UTF8Encoding(false);             
            // tempstr first holds the full path of the backup file. From the summary onward it is
            // reused as a scratch buffer for each line. temparray always holds the UTF-8 bytes of
            // the piece currently being written, and each piece is sent to the stream straight
            // after encoding.
            string tempstr;
            double tempdouble;
            DateTime tempdatetime;
            string recordstr;
            byte[] temparray;
            FileStream filestream = null;

            // Everything after the point where the buttons are disabled runs inside this try. That
            // way the finally block always restores the buttons, whether a sensor read, the
            // parsing of a space-separated sensor string, an array index or a file write throws
            // part way through.
            try
            {
                //disable controls on form
                this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMenu, false });
                // Each control change goes through this.Invoke, which runs the delegate on the
                // thread that owns the form. That is needed when this method runs on a worker
                // thread, as the Thread.Sleep polling below suggests. All seven buttons are turned
                // off so that no other backup, restore or factory reset can start while the sensor
                // is being read and the file is built. finally turns them back on according to the
                // user's access level.
                this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnNext, false });
                this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnBackupToFile, false });
                this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnBackupToMemory, false });
                this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnRestoreFromFile, false });
                this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnRestoreFromMemory, false });
                this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnResetFactory, false });

                // A backup is written only when the storage root directory exists. Otherwise the
                // final else branch shows the no-drive message and no file or folder is touched.
                if (Directory.Exists(@"\Hard Disk"))
                {
                    // CreateDirectory builds the BackupFiles folder and any missing parent folders
                    // in one call. A first backup on an empty drive therefore needs no separate
                    // setup step.
                    if (!Directory.Exists(@"\Hard Disk\HydroView_IV\BackupFiles")) Directory.CreateDirectory(@"\Hard Disk\HydroView_IV\BackupFiles");
                    // A name without any dot gets the .xml extension, so "mixer1" becomes
                    // "mixer1.xml". A name that already contains a dot anywhere, such as "line.2",
                    // is left exactly as typed.
                    if (!backupfilename.Contains(".")) backupfilename += ".xml";
                    tempstr = @"\Hard Disk\HydroView_IV\BackupFiles\" + backupfilename;
                    // Any existing file of the same name is deleted before writing.
                    // File.OpenWrite, used below, opens an existing file without truncating it, so
                    // a new backup shorter than the old one would otherwise leave the old file's
                    // tail after the new closing tag.
                    if (File.Exists(tempstr)) File.Delete(tempstr);

                    // The storage root is treated as holding no data when its creation time plus
                    // two seconds is still later than the clock. For example, a root created 1
                    // second ago fails this test and one created 10 seconds ago passes. On failure
                    // the no-drive message is shown and the folders are removed instead of being
                    // written to.
                    if ((Directory.GetCreationTime(@"\Hard Disk").AddSeconds(2)) > (DateTime.Now))
                    {
                        //no data on drive
                        CustomMessageBoxForm frm1 = new CustomMessageBoxForm();
                        frm1.SetupControls();
                        // Show blocks here with a single OK button and the localized no-drive
                        // text. The directory deletions run only after the operator has dismissed
                        // it.
                        frm1.Show(null, rmc.GetString("LblNoDriveDescText", ClassGlobal.Culture), MessageBoxButtons.OK);
                        // Folders are deleted innermost first because Directory.Delete without the
                        // recursive flag only removes an empty directory. BackupFiles is empty at
                        // this point, since any old backup of the same name was deleted just
                        // above.
                        Directory.Delete(@"\Hard Disk\HydroView_IV\BackupFiles");
                        Directory.Delete(@"\Hard Disk\HydroView_IV");
                        Directory.Delete(@"\Hard Disk");
                    }
                    else
                    {
                        //need to gather data before writing to file
                        if (!backupfilename.Contains(".")) backupfilename += ".xml";
                        // On this branch the name already got its extension above, so the dot test
                        // finds a dot and appends nothing. The rebuilt path is the same one
                        // computed before, and any old file there has already been removed.
                        tempstr = @"\Hard Disk\HydroView_IV\BackupFiles\" + backupfilename;
                        if (File.Exists(tempstr)) File.Delete(tempstr);

                        // The backup button itself serves as the progress display. Its font is
                        // enlarged to 24 and its caption replaced by percentages as each read
                        // finishes. finally puts back the normal font size and the localized
                        // caption, on success and on failure alike.
                        this.Invoke(ClassGlobal.ChangeControlFontSize, new object[] { btnBackupToFile, 24 });    //setup progress display
                        this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnBackupToFile, "10%" });

                        // The configuration groups are read in this order before a single byte is
                        // written, so the shared SensorList entry holds current values when the
                        // summary and the data sections read it. The progress steps of 10, 40, 50,
                        // 60, 70, 90 and 100 percent are fixed labels. They do not measure how
                        // much of the work is really done.
                        ClassGlobal.ReadSensorIOConfig();
                        this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnBackupToFile, "40%" });

                        ClassGlobal.ReadSensorSigProcConfig();
                        this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnBackupToFile, "50%" });

                        ClassGlobal.ReadSensorFactoryConfig();
                        this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnBackupToFile, "60%" });

                        // Calibration coefficients and then calibration points are read for
                        // ClassGlobal.ConfigSensor. That is the same index used for every
                        // SensorList lookup in the rest of the method, so the coefficients and the
                        // point table written below belong to the same sensor.
                        ClassCalibrations.ReadSensorCalibration(ClassGlobal.ConfigSensor);
                        this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnBackupToFile, "70%" });

                        ClassCalibrations.ReadSensorCalibrationPoints(ClassGlobal.ConfigSensor);
                        this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnBackupToFile, "90%" });


                        // lMaxCounter limits the wait below to 200 polls of 100 ms each, so the
                        // method waits at most about 20 seconds for the queued requests.
                        int lMaxCounter = 200;
                        SensorClass.Sensor testsensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                        // tempcounter records completed plus pending requests before the six new
                        // ones are added. Once RequestsComplete reaches tempcounter + 6,
                        // everything queued earlier and these six requests have all been counted
                        // as done. Example: with 40 requests complete and 2 pending, the loop
                        // waits until 48 are complete.
                        int tempcounter = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                        // These six requests fetch the serial number, error codes, firmware date
                        // and time, the measurement parameter and message blocks, and the sensor's
                        // current time. AddRequest only queues them with SensorComms and returns
                        // at once. The loop below is what waits for them to finish.
                        SensorComms.AddRequest(testsensor, HydroLinkProtocol.HydroLink.MessageType.Read, SensorClass.Sensor.Parameter.SerialNumber, "");   //serial number
                        SensorComms.AddRequest(testsensor, HydroLinkProtocol.HydroLink.MessageType.Read, SensorClass.Sensor.Parameter.ErrorCodes, "");   //error codes
                        SensorComms.AddRequest(testsensor, HydroLinkProtocol.HydroLink.MessageType.Read, SensorClass.Sensor.Parameter.FirmwareDateTime, "");   //firmware date&time
                        SensorComms.AddRequest(testsensor, HydroLinkProtocol.HydroLink.MessageType.ReadBlock, SensorClass.Sensor.Parameter.MeasurementParameters, "");  //measurement params
                        SensorComms.AddRequest(testsensor, HydroLinkProtocol.HydroLink.MessageType.ReadBlock, SensorClass.Sensor.Parameter.Messages, "");  //messages
                        SensorComms.AddRequest(testsensor, HydroLinkProtocol.HydroLink.MessageType.Read, SensorClass.Sensor.Parameter.CurrentTime, "");   //sensor current time
                        // The loop polls every 100 ms until the completed count reaches the target
                        // or the counter runs out. On timeout nothing stops the backup and no
                        // warning is shown. The file is written with whatever values the sensor
                        // entry holds at that moment.
                        while ((SensorComms.RequestsComplete < (tempcounter + 6)) && (lMaxCounter > 0))
                        {
                            Thread.Sleep(100);
                            lMaxCounter--;
                        }
                        // 100 percent is shown before any writing starts. The file writing that
                        // follows changes the caption no further until finally restores it.
                        this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnBackupToFile, "100%" });


                        //start writing data to file as UTF-8 XML
                        filestream = File.OpenWrite(tempstr);
                        // EF BB BF is the UTF-8 byte order mark. It is written by hand because the
                        // encoder was created without one.
                        filestream.WriteByte(0xEF);
                        filestream.WriteByte(0xBB);
                        filestream.WriteByte(0xBF);
                        // The declaration marks the file as UTF-8 and standalone, matching the
                        // mark written above and the encoder used for every later line.
                        temparray = strUTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>");           //header line for UTF-8 XML file
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        // The root element opened here stays open through both the summary and the
                        // data sections. It is closed only by the last write before the stream is
                        // closed.
                        temparray = strUTF8.GetBytes("<DalvevioSensorBackup>");          //opening root element
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        temparray = strUTF8.GetBytes("\t<FileInformation>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        // FileInformation records the culture's currency decimal separator and,
                        // below it, the culture name. Numbers in the file are formatted with this
                        // same culture, so a reader can use these two values to read them back.
                        // Example: with a German culture the separator written is a comma, and a
                        // value of 0.5 appears as "0,5".
                        temparray = strUTF8.GetBytes("\t\t<DecimalSeperator>" + ClassGlobal.Culture.NumberFormat.CurrencyDecimalSeparator + "</DecimalSeperator>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        // Culture.ToString returns the culture name, such as "de-DE", which a
                        // reader can use to rebuild the same culture when parsing the values
                        // below.
                        temparray = strUTF8.GetBytes("\t\t<Language>" + ClassGlobal.Culture.ToString() + "</Language>");   //language
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        temparray = strUTF8.GetBytes("\t</FileInformation>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // The readable summary is a chain of XML comments. This line opens the
                        // first comment. Every later summary line starts with "-->" followed by
                        // "<!--", which closes the previous comment and opens the next one. A lone
                        // closing marker after the last summary line ends the chain, so an XML
                        // parser skips the whole summary and only the elements that follow carry
                        // data.
                        temparray = strUTF8.GetBytes("<!-- ");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        temparray = strUTF8.GetBytes("--><!--\t#===========================================# ");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        // The application version string is written as stored, between two banner
                        // lines, so the reader can see which release produced the backup.
                        temparray = strUTF8.GetBytes("--><!--\tHydroView IV : " + ClassGlobal.HydroViewVersion);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        temparray = strUTF8.GetBytes("--><!--\t#===========================================#");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // The backup time uses the culture's general short pattern "g", which
                        // gives the date plus hours and minutes without seconds, in the order and
                        // separators of the chosen culture.
                        temparray = strUTF8.GetBytes("--><!--\t" + DateTime.Now.ToString("g", ClassGlobal.Culture));
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        // From here on tempstr holds each summary label in turn. The file path it
                        // held before is no longer needed, because the stream is already open.
                        tempstr = rm.GetString("EditCommentsSectionText", ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // The header names the sensor by its stored name, ID and address. All
                        // three are read from the SensorList entry that the reads above have just
                        // refreshed, and each is written as stored, after a localized label and a
                        // colon.
                        tempstr = rm.GetString("NameText", ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr + ": " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].SensorName); //sensor name
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("SensorText", ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr + ": " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ID); //serial number
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("AddressText", ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr + ": " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].SensorAddress); //sensor address
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        // Turns the product configuration into a product type label for the
                        // summary. Configurations that share one product label, such as the two
                        // first-generation variants of a line, fall through to a single case. The
                        // label text is fixed and only the word before " = " is localized.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = High Temperature Mix";
                                break;
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = High Temperature Probe";
                                break;
                            case SensorClass.Sensor.SensorConfig.HMXGEN1:
                            case SensorClass.Sensor.SensorConfig.HMX1GEN1:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Mix HM05";
                                break;
                            case SensorClass.Sensor.SensorConfig.HM06:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Mix HM06";
                                break;
                            case SensorClass.Sensor.SensorConfig.HM07:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Mix HM07";
                                break;
                            case SensorClass.Sensor.SensorConfig.HM08:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Mix HM08";
                                break;
                            case SensorClass.Sensor.SensorConfig.EXT1:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Mix HMXT";
                                break;
                            case SensorClass.Sensor.SensorConfig.EXT2:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Mix HMXT-EX";
                                break;
                            case SensorClass.Sensor.SensorConfig.HPGEN1:
                            case SensorClass.Sensor.SensorConfig.HP1GEN1:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Probe HP02";
                                break;
                            case SensorClass.Sensor.SensorConfig.HP03:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Probe HP03";
                                break;
                            case SensorClass.Sensor.SensorConfig.HP04:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Probe HP04";
                                break;
                            case SensorClass.Sensor.SensorConfig.ORB1_1:
                            case SensorClass.Sensor.SensorConfig.ORBA1:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Orbiter ORB1";
                                break;
                            case SensorClass.Sensor.SensorConfig.ORB2:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Orbiter ORB2";
                                break;
                            case SensorClass.Sensor.SensorConfig.ORB3:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Orbiter ORB3";
                                break;
                            case SensorClass.Sensor.SensorConfig.Extension:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Probe HPXT";
                                break;
                            case SensorClass.Sensor.SensorConfig.Extension2:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Probe HPXT2";
                                break;
                            case SensorClass.Sensor.SensorConfig.HT01:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Trac HT01";
                                break;
                            case SensorClass.Sensor.SensorConfig.HT02:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Trac HT02";
                                break;
                            case SensorClass.Sensor.SensorConfig.HT03:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Trac HT03";
                                break;
                            case SensorClass.Sensor.SensorConfig.HL01:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = Hydro-Lab HL01";
                                break;
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                tempstr = rm.GetString("ProductTypeText", ClassGlobal.Culture) + " = ??";
                                break;
                        }
                        // The product type line is written once after the switch, so every case
                        // only has to build tempstr.
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // Run time is written only for the configurations listed here. Those in
                        // the empty case group, and any configuration named in neither group, get
                        // no run time line. MinutesRun is split into whole days, leftover hours
                        // and leftover minutes.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.HP04:
                            case SensorClass.Sensor.SensorConfig.Extension2:
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HT03:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    // Example: 3000 minutes gives i1 = 3000 / 60 / 24 = 50 / 24 =
                                    // 2 days, then i2 = 50 - 2 * 24 = 2 hours, and i3 = 3000 % 60
                                    // = 0 minutes, written as "00" through the D2 format. Integer
                                    // division truncates at each step, so partial hours and days
                                    // are dropped rather than rounded.
                                    int i1 = ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MinutesRun / 60 / 24;
                                    int i2 = (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MinutesRun / 60) - (i1 * 24);
                                    int i3 = ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MinutesRun % 60;
                                    tempstr = rm4.GetString("LblSensorRunText", ClassGlobal.Culture);
                                    tempstr += " = " + i1.ToString() + " " + rm4.GetString("DaysText", ClassGlobal.Culture) + " " + i2.ToString() + " " + rm4.GetString("HoursText", ClassGlobal.Culture) + " " + i3.ToString("D2") + " " + rm4.GetString("MinutesText", ClassGlobal.Culture);
                                    temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                            case SensorClass.Sensor.SensorConfig.Extension:
                            case SensorClass.Sensor.SensorConfig.HT01:
                            case SensorClass.Sensor.SensorConfig.HT02:
                            case SensorClass.Sensor.SensorConfig.HL01:
                                break;
                        }


                        // A blank line separates the sensor header from the configuration heading
                        // that follows.
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // The configuration heading joins the localized sensor and configuration
                        // words, and the lines from here down to the closing marker belong to it.
                        tempstr = rm.GetString("SensorText", ClassGlobal.Culture);
                        tempstr += " " + rm.GetString("ConfigurationText", ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // Only the ORB2 and ORB3 configurations get an arm type line.
                        // ConfigOrbArmType codes 16 and 32 to 35 map to the fixed arm labels
                        // written here. Any other code is shown with the localized undefined
                        // label, so an arm type the table does not know still produces a line.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.ORB2:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                                tempstr = rm.GetString("OrbArmTypeText", ClassGlobal.Culture);
                                switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOrbArmType)
                                {
                                    case 16:
                                        tempstr += " = ORBA1";
                                        break;
                                    case 32:
                                        tempstr += " = ORBA2 560mm";
                                        break;
                                    case 33:
                                        tempstr += " = ORBA2 700mm";
                                        break;
                                    case 34:
                                        tempstr += " = ORBA2 1200mm";
                                        break;
                                    case 35:
                                        tempstr += " = ORBA2 1420mm";
                                        break;
                                    default:
                                        tempstr += " = " + rm1.GetString("LblUndefinedText", ClassGlobal.Culture);
                                        break;
                                }
                                temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                filestream.Write(temparray, 0, temparray.Length);
                                filestream.WriteByte(0x0D);
                                filestream.WriteByte(0x0A);
                                break;
                        }

                        // Only ORB3 also records an arm ID, written as stored. The same pairing of
                        // arm type with an arm ID for ORB3 only is repeated in the data section
                        // further down.
                        if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs == SensorClass.Sensor.SensorConfig.ORB3)
                        {
                            tempstr = rm.GetString("OrbArmIDText", ClassGlobal.Culture);
                            tempstr += " = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOrbArmID;
                            temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                            filestream.Write(temparray, 0, temparray.Length);
                            filestream.WriteByte(0x0D);
                            filestream.WriteByte(0x0A);
                        }
                 
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // The Brix block appears in the summary for the three HT configurations
                        // and for HI1 and HI2. Each value is shown with two decimals in the chosen
                        // culture, so 1.23456 is shown as "1.23". The data elements written later
                        // use plain ToString with the culture and keep the full value.
                        if ((ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs == SensorClass.Sensor.SensorConfig.HT01) ||
                            (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs == SensorClass.Sensor.SensorConfig.HT02) ||
                            (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs == SensorClass.Sensor.SensorConfig.HT03) ||
                            (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs == SensorClass.Sensor.SensorConfig.HI1) ||
                            (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs == SensorClass.Sensor.SensorConfig.HI2))
                        {
                            // The heading puts the fixed word "Brix" before the localized
                            // coefficients label. The A to D lines under it are numbered by letter
                            // only.
                            tempstr = "Brix " + rm.GetString("CoeffsText", ClassGlobal.Culture);
                            temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                            filestream.Write(temparray, 0, temparray.Length);
                            filestream.WriteByte(0x0D);
                            filestream.WriteByte(0x0A);
                            temparray = strUTF8.GetBytes("--><!--\tA = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].BrixCoeffA.ToString("F2", ClassGlobal.Culture));
                            filestream.Write(temparray, 0, temparray.Length);
                            filestream.WriteByte(0x0D);
                            filestream.WriteByte(0x0A);
                            temparray = strUTF8.GetBytes("--><!--\tB = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].BrixCoeffB.ToString("F2", ClassGlobal.Culture));
                            filestream.Write(temparray, 0, temparray.Length);
                            filestream.WriteByte(0x0D);
                            filestream.WriteByte(0x0A);
                            temparray = strUTF8.GetBytes("--><!--\tC = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].BrixCoeffC.ToString("F2", ClassGlobal.Culture));
                            filestream.Write(temparray, 0, temparray.Length);
                            filestream.WriteByte(0x0D);
                            filestream.WriteByte(0x0A);
                            temparray = strUTF8.GetBytes("--><!--\tD = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].BrixCoeffD.ToString("F2", ClassGlobal.Culture));
                            filestream.Write(temparray, 0, temparray.Length);
                            filestream.WriteByte(0x0D);
                            filestream.WriteByte(0x0A);
                            filestream.WriteByte(0x0D);
                            filestream.WriteByte(0x0A);
                        }

                        // Every configuration except the three HT ones gets a moisture coefficient
                        // block. HI1 and HI2 therefore show both the Brix block above and this
                        // block. The heading is written without a line break because each branch
                        // below begins with its own CR LF.
                        if ((ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs != SensorClass.Sensor.SensorConfig.HT01) &&
                            (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs != SensorClass.Sensor.SensorConfig.HT02) &&
                            (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs != SensorClass.Sensor.SensorConfig.HT03))
                        {
                            tempstr = rm.GetString("MoistureText", ClassGlobal.Culture) + " % ";
                            tempstr = tempstr + rm.GetString("CoeffsText", ClassGlobal.Culture);
                            temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                            filestream.Write(temparray, 0, temparray.Length);
                            // The configurations listed here keep one coefficient set per
                            // measurement mode, in arrays indexed F=0, A=1, V=2, E=3, I=4 plus a
                            // sixth entry. Every other configuration falls to default and uses the
                            // single A, B and C fields instead. The same list selects the array
                            // form again in the data section below.
                            switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                            {
                                case SensorClass.Sensor.SensorConfig.HP04:
                                case SensorClass.Sensor.SensorConfig.Extension2:
                                case SensorClass.Sensor.SensorConfig.HM08:
                                case SensorClass.Sensor.SensorConfig.EXT1:
                                case SensorClass.Sensor.SensorConfig.EXT2:
                                case SensorClass.Sensor.SensorConfig.HI2:
                                case SensorClass.Sensor.SensorConfig.ORB3:
                                case SensorClass.Sensor.SensorConfig.HighTempMix:
                                case SensorClass.Sensor.SensorConfig.HighTempProbe:
                                case SensorClass.Sensor.SensorConfig.NotUsed:
                                    {
                                        // HP04 writes only the F set at index 0, followed by D.
                                        // Every other listed configuration writes all six sets.
                                        // Coefficients use the F4 format, so 0.123456 is shown as
                                        // "0.1235" in the chosen culture.
                                        if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs == SensorClass.Sensor.SensorConfig.HP04)
                                        {
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tA (F)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientAArray[0].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tB (F)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientBArray[0].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tC (F)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientCArray[0].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tD          = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationSSD.ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                        }
                                        else
                                        {
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            // The sets are written in index order from 0 to 5, and
                                            // the letter in brackets names the mode stored at that
                                            // index. Each set ends with an extra blank line so the
                                            // groups stand apart in a text editor.
                                            temparray = strUTF8.GetBytes("--><!--\tA (F)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientAArray[0].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tB (F)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientBArray[0].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tC (F)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientCArray[0].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tA (A)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientAArray[1].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tB (A)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientBArray[1].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tC (A)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientCArray[1].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tA (V)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientAArray[2].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tB (V)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientBArray[2].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tC (V)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientCArray[2].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tA (E)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientAArray[3].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tB (E)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientBArray[3].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tC (E)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientCArray[3].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tA (I)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientAArray[4].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tB (I)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientBArray[4].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tC (I)      = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientCArray[4].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            // Index 5 takes its bracket label from the
                                            // configuration page's resources, not from a fixed
                                            // mode letter. The padding spaces used after
                                            // single-letter labels are not added here, so these
                                            // lines may not line up with the ones above.
                                            temparray = strUTF8.GetBytes("--><!--\tA (" + rm3.GetString("CBAnalogueDText", ClassGlobal.Culture) + ") = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientAArray[5].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tB (" + rm3.GetString("CBAnalogueDText", ClassGlobal.Culture) + ") = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientBArray[5].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            temparray = strUTF8.GetBytes("--><!--\tC (" + rm3.GetString("CBAnalogueDText", ClassGlobal.Culture) + ") = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientCArray[5].ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            // D comes from the single CalibrationSSD field, not
                                            // from the mode arrays. It is written once, after all
                                            // the mode sets.
                                            temparray = strUTF8.GetBytes("--><!--\tD          = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationSSD.ToString("F4", ClassGlobal.Culture));
                                            filestream.Write(temparray, 0, temparray.Length);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                        }

                
                                        // The calibration name and GUID are written as stored.
                                        // They identify which saved calibration the coefficients
                                        // above belong to.
                                        temparray = strUTF8.GetBytes("--><!--\t" + rm.GetString("CalibrationNameText", ClassGlobal.Culture) + " = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationName);
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);

                                        temparray = strUTF8.GetBytes("--><!--\t" + rm.GetString("CalibrationGUIDText", ClassGlobal.Culture) + " = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationGUID);
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);

                                        // CalibrationType 0 to 3 map to the undefined, linear,
                                        // quadratic and Brix labels. The undefined label comes
                                        // from the configuration page's resources and "Brix" is
                                        // fixed text.
                                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationType)
                                        {
                                            case 0:
                                                temparray = strUTF8.GetBytes("--><!--\t" + rm.GetString("CalibrationTypeText", ClassGlobal.Culture) + " = " + rm3.GetString("LblUndefinedText", ClassGlobal.Culture));
                                                break;
                                            case 1:
                                                temparray = strUTF8.GetBytes("--><!--\t" + rm.GetString("CalibrationTypeText", ClassGlobal.Culture) + " = " + rm.GetString("LinearText", ClassGlobal.Culture));
                                                break;
                                            case 2:
                                                temparray = strUTF8.GetBytes("--><!--\t" + rm.GetString("CalibrationTypeText", ClassGlobal.Culture) + " = " + rm.GetString("QuadraticText", ClassGlobal.Culture));
                                                break;
                                            case 3:
                                                temparray = strUTF8.GetBytes("--><!--\t" + rm.GetString("CalibrationTypeText", ClassGlobal.Culture) + " = Brix");
                                                break;
                                        }
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);

                                        // CalibrationRules 0 and 1 take their labels from two
                                        // different resource tables: rm2 supplies the label for 0
                                        // and rm supplies the one for 1.
                                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationRules)
                                        {
                                            case 0:
                                                temparray = strUTF8.GetBytes("--><!--\t" + rm.GetString("CalibrationRulesText", ClassGlobal.Culture) + " = " + rm2.GetString("CBFilterAText", ClassGlobal.Culture));
                                                break;
                                            case 1:
                                                temparray = strUTF8.GetBytes("--><!--\t" + rm.GetString("CalibrationRulesText", ClassGlobal.Culture) + " = " + rm.GetString("AggregatesText", ClassGlobal.Culture));
                                                break;
                                        }
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);


                                        // HP04 points carry only the F unscaled value, so HP04's
                                        // header has one unscaled column where the others have
                                        // five. The per-point rows below drop the same four
                                        // columns for HP04, so header and rows stay aligned column
                                        // by column.
                                        temparray = strUTF8.GetBytes("--><!--\t" + rm.GetString("CalibrationTableText", ClassGlobal.Culture));
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);
                                        if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs == SensorClass.Sensor.SensorConfig.HP04)
                                        {
                                            temparray = strUTF8.GetBytes("--><!--\t\t\t" + rm1.GetString("DateTimeText", ClassGlobal.Culture) + "\t" + rm.GetString("UnscaledText", ClassGlobal.Culture) + " (F)\t" + rm.GetString("MoistureText", ClassGlobal.Culture) + "\t" + rm1.GetString("LblInclText", ClassGlobal.Culture) + "\t" + rm1.GetString("CommentText", ClassGlobal.Culture));
                                        }
                                        else
                                        {
                                            temparray = strUTF8.GetBytes("--><!--\t\t\t" + rm1.GetString("DateTimeText", ClassGlobal.Culture) + "\t" + rm.GetString("UnscaledText", ClassGlobal.Culture) + " (F)\t" + rm.GetString("UnscaledText", ClassGlobal.Culture) + " (A)\t" + rm.GetString("UnscaledText", ClassGlobal.Culture) + " (V)\t" + rm.GetString("UnscaledText", ClassGlobal.Culture) + " (E)\t" + rm.GetString("UnscaledText", ClassGlobal.Culture) + " (I)\t" + rm.GetString("MoistureText", ClassGlobal.Culture) + "\t" + rm1.GetString("LblInclText", ClassGlobal.Culture) + "\t" + rm1.GetString("CommentText", ClassGlobal.Culture));
                                        }
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);
                                        // Every element of CalibrationPoints is listed, however
                                        // many there are. Each row holds the index, time, unscaled
                                        // values, moisture, include flag and note, separated by
                                        // tabs. An empty array writes only the header line.
                                        for (int i = 0; i < ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints.Length; i++)
                                        {
                                            temparray = strUTF8.GetBytes("--><!--\t" + rm.GetString("PointText", ClassGlobal.Culture) + " =\t" + i.ToString() + "\t");
                                            filestream.Write(temparray, 0, temparray.Length);
                                            // TimeStamp counts minutes from midnight on 1 January
                                            // 2000. For example, a TimeStamp of 1500 gives 25
                                            // hours later, which is 2 January 2000 at 01:00. The
                                            // date uses the culture's short date pattern. The time
                                            // is built from two-digit 24-hour hours, the culture's
                                            // time separator and two-digit minutes.
                                            tempdatetime = new DateTime(2000, 1, 1, 0, 0, 0, 0);
                                            tempdatetime = tempdatetime.AddMinutes(ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].TimeStamp);  //calculate point times
                                            recordstr = tempdatetime.ToString("d", ClassGlobal.Culture) + " ";
                                            recordstr = recordstr + tempdatetime.ToString("HH") + ClassGlobal.Culture.DateTimeFormat.TimeSeparator + tempdatetime.ToString("mm"); //calculate point time
                                            recordstr = recordstr + "\t";
                                            temparray = strUTF8.GetBytes(recordstr);
                                            filestream.Write(temparray, 0, temparray.Length);

                                            // The unscaled and moisture values use two decimals in
                                            // the chosen culture, so 512.345 is shown as "512.35".
                                            // The data elements further down keep the full value.
                                            tempstr = ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Unscaled_F.ToString("F2", ClassGlobal.Culture) + "\t";
                                            temparray = strUTF8.GetBytes(tempstr);
                                            filestream.Write(temparray, 0, temparray.Length);

                                            if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs != SensorClass.Sensor.SensorConfig.HP04)
                                            {
                                                tempstr = ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Unscaled_A.ToString("F2", ClassGlobal.Culture) + "\t";
                                                temparray = strUTF8.GetBytes(tempstr);
                                                filestream.Write(temparray, 0, temparray.Length);

                                                tempstr = ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Unscaled_V.ToString("F2", ClassGlobal.Culture) + "\t";
                                                temparray = strUTF8.GetBytes(tempstr);
                                                filestream.Write(temparray, 0, temparray.Length);

                                                tempstr = ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Unscaled_E.ToString("F2", ClassGlobal.Culture) + "\t";
                                                temparray = strUTF8.GetBytes(tempstr);
                                                filestream.Write(temparray, 0, temparray.Length);

                                                tempstr = ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Unscaled_I.ToString("F2", ClassGlobal.Culture) + "\t";
                                                temparray = strUTF8.GetBytes(tempstr);
                                                filestream.Write(temparray, 0, temparray.Length);

                                            }

                                            tempstr = ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Moisture.ToString("F2", ClassGlobal.Culture) + "\t";
                                            temparray = strUTF8.GetBytes(tempstr);
                                            filestream.Write(temparray, 0, temparray.Length);

                                            // Include is a boolean written through ToString, so
                                            // the column shows "True" or "False".
                                            tempstr = ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Include.ToString() + "\t";
                                            temparray = strUTF8.GetBytes(tempstr);
                                            filestream.Write(temparray, 0, temparray.Length);

                                            // A null note writes nothing, so the row ends right
                                            // after the include column's tab. The CR LF that
                                            // follows always ends the row.
                                            if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Note != null)
                                            {
                                                temparray = strUTF8.GetBytes(ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Note);
                                                filestream.Write(temparray, 0, temparray.Length);
                                            }
                                            filestream.WriteByte(0x0D);
                                            filestream.WriteByte(0x0A);
                                        }
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);
                                        break;
                                    }
                            
                                // Configurations outside the list write the single A, B, C and D
                                // values with ToString and the culture. They therefore keep full
                                // precision rather than the four decimals used above, and no
                                // calibration point table is written for them.
                                default:
                                    {
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);
                                        temparray = strUTF8.GetBytes("--><!--\tA = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientA.ToString(ClassGlobal.Culture));
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);
                                        temparray = strUTF8.GetBytes("--><!--\tB = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientB.ToString(ClassGlobal.Culture));
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);
                                        temparray = strUTF8.GetBytes("--><!--\tC = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientC.ToString(ClassGlobal.Culture));
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);
                                        temparray = strUTF8.GetBytes("--><!--\tD = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationSSD.ToString(ClassGlobal.Culture));
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);
                                        break;
                                    }
                            }
                        }

                        // The analogue output section lists the output type, the variable driven
                        // by each of the two outputs, the measurement mode where it applies, and
                        // the high and low moisture limits.
                        tempstr = rm.GetString("AnalogueText", ClassGlobal.Culture) + " " + rm.GetString("OutputText", ClassGlobal.Culture);
                        //write analogue output section of sensor config
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("OPTypeText", ClassGlobal.Culture) + " = ";
                        // Output type 0 and 1 get fixed range labels, and 2 gets the localized
                        // compatibility label. Any other code writes the line with the label and "
                        // = " only.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputType)
                        {
                            case 0://4-20mA
                                temparray = strUTF8.GetBytes("--><!--\t" + tempstr + "4-20mA");
                                break;
                            case 1:
                                temparray = strUTF8.GetBytes("--><!--\t" + tempstr + "0-20mA (0-10V)");
                                break;
                            case 2:
                                tempstr = tempstr + rm.GetString("CompatibilityText", ClassGlobal.Culture);
                                temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                break;
                            default:
                                temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                break;
                        }
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("OPVarText", ClassGlobal.Culture) + " 1 = ";
                        // Each variable code from 0 to 13 maps to one label built from localized
                        // words, and some of them add the fixed text "US" or "Brix". An unknown
                        // code falls to default and leaves only the label and " = " on the line.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputVariable)
                        {
                            case 0:
                                tempstr = tempstr + rm.GetString("RawText", ClassGlobal.Culture) + " " + rm.GetString("MoistureText", ClassGlobal.Culture);
                                break;
                            case 1:
                                tempstr = tempstr + rm.GetString("FilteredText", ClassGlobal.Culture) + " " + rm.GetString("MoistureText", ClassGlobal.Culture);
                                break;
                            case 2:
                                tempstr = tempstr + rm.GetString("AverageText", ClassGlobal.Culture) + " " + rm.GetString("MoistureText", ClassGlobal.Culture);
                                break;
                            case 3:
                                tempstr = tempstr + rm.GetString("RawText", ClassGlobal.Culture) + " US";
                                break;
                            case 4:
                                tempstr = tempstr + rm.GetString("FilteredText", ClassGlobal.Culture) + " US";
                                break;
                            case 5:
                                tempstr = tempstr + rm.GetString("AverageText", ClassGlobal.Culture) + " US";
                                break;
                            case 6:
                                tempstr = tempstr + rm.GetString("RemValueText", ClassGlobal.Culture);
                                break;
                            case 7:
                                tempstr = tempstr + "Brix";
                                break;
                            case 8:
                                tempstr = tempstr + rm.GetString("StrainText", ClassGlobal.Culture);
                                break;
                            case 9:
                                tempstr = tempstr + rm.GetString("MaterialText", ClassGlobal.Culture) + " " + rm.GetString("TemperatureText", ClassGlobal.Culture);
                                break;
                            case 10:
                                tempstr = tempstr + rm.GetString("RawText", ClassGlobal.Culture) + " US 2";
                                break;
                            case 11:
                                tempstr = tempstr + rm.GetString("FilteredText", ClassGlobal.Culture) + " US 2";
                                break;
                            case 12:
                                tempstr = tempstr + rm.GetString("AutoTrackValueText", ClassGlobal.Culture);
                                break;
                            case 13:
                                tempstr = tempstr + rm.GetString("AutoTrackDeviationText", ClassGlobal.Culture);
                                break;
                            default:
                                break;
                        }
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        // Output 2 uses the same code table as output 1. A new variable code must
                        // be added to both switches, or output 2 will show it with an empty value.
                        tempstr = rm.GetString("OPVarText", ClassGlobal.Culture) + " 2 = ";
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutput2Variable)
                        {
                            case 0:
                                tempstr = tempstr + rm.GetString("RawText", ClassGlobal.Culture) + " " + rm.GetString("MoistureText", ClassGlobal.Culture);
                                break;
                            case 1:
                                tempstr = tempstr + rm.GetString("FilteredText", ClassGlobal.Culture) + " " + rm.GetString("MoistureText", ClassGlobal.Culture);
                                break;
                            case 2:
                                tempstr = tempstr + rm.GetString("AverageText", ClassGlobal.Culture) + " " + rm.GetString("MoistureText", ClassGlobal.Culture);
                                break;
                            case 3:
                                tempstr = tempstr + rm.GetString("RawText", ClassGlobal.Culture) + " US";
                                break;
                            case 4:
                                tempstr = tempstr + rm.GetString("FilteredText", ClassGlobal.Culture) + " US";
                                break;
                            case 5:
                                tempstr = tempstr + rm.GetString("AverageText", ClassGlobal.Culture) + " US";
                                break;
                            case 6:
                                tempstr = tempstr + rm.GetString("RemValueText", ClassGlobal.Culture);
                                break;
                            case 7:
                                tempstr = tempstr + "Brix";
                                break;
                            case 8:
                                tempstr = tempstr + rm.GetString("StrainText", ClassGlobal.Culture);
                                break;
                            case 9:
                                tempstr = tempstr + rm.GetString("MaterialText", ClassGlobal.Culture) + " " + rm.GetString("TemperatureText", ClassGlobal.Culture);
                                break;
                            case 10:
                                tempstr = tempstr + rm.GetString("RawText", ClassGlobal.Culture) + " US 2";
                                break;
                            case 11:
                                tempstr = tempstr + rm.GetString("FilteredText", ClassGlobal.Culture) + " US 2";
                                break;
                            case 12:
                                tempstr = tempstr + rm.GetString("AutoTrackValueText", ClassGlobal.Culture);
                                break;
                            case 13:
                                tempstr = tempstr + rm.GetString("AutoTrackDeviationText", ClassGlobal.Culture);
                                break;
                            default:
                                break;
                        }
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // Measurement modes are listed only for these configurations. Within them,
                        // an output's mode is shown only when its variable code is below 6 or is
                        // 12 or 13. In the table above those are the moisture, US and auto-track
                        // variables.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.Extension2:
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HI2:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    if ((ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputVariable < 6) ||
                                        (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputVariable == 12) ||
                                        (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputVariable == 13))
                                    {
                                        tempstr = rm.GetString("OPVarText", ClassGlobal.Culture) + " " + rm.GetString("MeasurementModeText", ClassGlobal.Culture) + " = ";
                                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputMode)
                                        {
                                            // Mode letters are matched in either case, so 'f' and
                                            // 'F' both give the standard mode label. Any other
                                            // character leaves only the label and " = " on the
                                            // line.
                                            case 'F':
                                            case 'f':
                                                tempstr = tempstr + rm.GetString("StdModeText", ClassGlobal.Culture);
                                                break;
                                            case 'A':
                                            case 'a':
                                                tempstr = tempstr + rm.GetString("ModeAText", ClassGlobal.Culture);
                                                break;
                                            case 'V':
                                            case 'v':
                                                tempstr = tempstr + rm.GetString("ModeVText", ClassGlobal.Culture);
                                                break;

                                            case 'E':
                                            case 'e':
                                                tempstr = tempstr + rm.GetString("ModeEText", ClassGlobal.Culture);
                                                break;
                                            case 'I':
                                            case 'i':
                                                tempstr = tempstr + rm.GetString("ModeIText", ClassGlobal.Culture);
                                                break;
                                        }
                                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);
                                    }
                                    // Output 2 follows the same rule on its own variable code and
                                    // mode letter. Either output's mode line can therefore appear
                                    // without the other.
                                    if ((ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutput2Variable < 6) ||
                                        (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutput2Variable == 12) ||
                                        (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutput2Variable == 13))
                                    {
                                        tempstr = rm.GetString("OPVarText", ClassGlobal.Culture) + " 2 " + rm.GetString("MeasurementModeText", ClassGlobal.Culture) + " = ";
                                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutput2Mode)
                                        {
                                            case 'F':
                                            case 'f':
                                                tempstr = tempstr + rm.GetString("StdModeText", ClassGlobal.Culture);
                                                break;
                                            case 'A':
                                            case 'a':
                                                tempstr = tempstr + rm.GetString("ModeAText", ClassGlobal.Culture);
                                                break;
                                            case 'V':
                                            case 'v':
                                                tempstr = tempstr + rm.GetString("ModeVText", ClassGlobal.Culture);
                                                break;
                                            case 'E':
                                            case 'e':
                                                tempstr = tempstr + rm.GetString("ModeEText", ClassGlobal.Culture);
                                                break;
                                            case 'I':
                                            case 'i':
                                                tempstr = tempstr + rm.GetString("ModeIText", ClassGlobal.Culture);
                                                break;
                                        }
                                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);
                                    }
                                    break;
                                }
                            // The orbiter and HL01 configurations write no measurement mode lines.
                            // Configurations named in neither group skip the block as well.
                            case SensorClass.Sensor.SensorConfig.ORB1_1:
                            case SensorClass.Sensor.SensorConfig.ORBA1:
                            case SensorClass.Sensor.SensorConfig.ORB2:
                            case SensorClass.Sensor.SensorConfig.HL01:
                                break;
                        }

                        tempstr = rm.GetString("HighText", ClassGlobal.Culture) + " % = ";
                        // The high and low limits use plain ToString with the culture, at full
                        // precision. The data section writes the same two values with one decimal.
                        tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputHighMoisture.ToString(ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        tempstr = rm.GetString("LowText", ClassGlobal.Culture) + " % = ";
                        tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputLowMoisture.ToString(ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // The digital I/O heading joins the localized words for digital, input and
                        // output into one line.
                        tempstr = rm.GetString("DigitalText", ClassGlobal.Culture) + " " + rm.GetString("InputText", ClassGlobal.Culture);
                        tempstr += "/" + rm.GetString("OutputText", ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("Input1UseText", ClassGlobal.Culture) + " = ";
                        // Input 1 codes 0 to 4 map to their labels. Any other code leaves the line
                        // with the label and " = " only.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigInputUse)
                        {
                            case 0:
                                tempstr = tempstr + rm.GetString("UnusedText", ClassGlobal.Culture);
                                break;
                            case 1:
                                tempstr = tempstr + rm.GetString("AvgHoldText", ClassGlobal.Culture);
                                break;
                            case 2:
                                tempstr = tempstr + rm.GetString("MoisTempText", ClassGlobal.Culture);
                                break;
                            case 3:
                                tempstr = tempstr + rm.GetString("SyncAverageText", ClassGlobal.Culture);
                                break;
                            case 4:
                                tempstr = tempstr + rm.GetString("MeasureStartText", ClassGlobal.Culture);
                                break;
                        }
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("Input2UseText", ClassGlobal.Culture) + " = ";
                        // IO2 code 1 uses the channel as an input, and codes 2 to 8 use it as an
                        // output. The bracketed localized word shows which one applies. Any other
                        // code leaves only the label.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigIO2Use)
                        {
                            case 0:
                                tempstr = tempstr + rm.GetString("UnusedText", ClassGlobal.Culture);
                                break;
                            case 1://input
                                tempstr = tempstr + rm.GetString("MoisTempText", ClassGlobal.Culture) + " (" + rm.GetString("InputText", ClassGlobal.Culture) + ")";
                                break;
                            case 2://output
                                tempstr = tempstr + rm.GetString("BinEmptyText", ClassGlobal.Culture) + " (" + rm.GetString("OutputText", ClassGlobal.Culture) + ")";
                                break;
                            case 3://output
                                tempstr = tempstr + rm.GetString("DataInvalidText", ClassGlobal.Culture) + " (" + rm.GetString("OutputText", ClassGlobal.Culture) + ")";
                                break;
                            case 4://output
                                tempstr = tempstr + rm.GetString("ProbeOKText", ClassGlobal.Culture) + " (" + rm.GetString("OutputText", ClassGlobal.Culture) + ")";
                                break;
                            case 5://output
                                tempstr = tempstr + rm.GetString("VibratorControlText", ClassGlobal.Culture) + " (" + rm.GetString("OutputText", ClassGlobal.Culture) + ")";
                                break;
                            case 6://output
                                tempstr = tempstr + rm.GetString("TempAlarmText", ClassGlobal.Culture) + " (" + rm.GetString("OutputText", ClassGlobal.Culture) + ")";
                                break;
                            case 7://output
                                tempstr = tempstr + rm.GetString("AutoTrackStableText", ClassGlobal.Culture) + " (" + rm.GetString("OutputText", ClassGlobal.Culture) + ")";
                                break;
                            case 8://output
                                tempstr = tempstr + rm.GetString("CalOutofRangeText", ClassGlobal.Culture) + " (" + rm.GetString("OutputText", ClassGlobal.Culture) + ")";
                                break;
                        }
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // Any of the five mode letters, upper or lower case, is written as the
                        // stored character. Any other character is shown with the label from the
                        // configuration page resource that also names coefficient index 5 above.
                        // Configurations outside the listed group get no alarm mode line.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.HP04:
                            case SensorClass.Sensor.SensorConfig.Extension2:
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HT03:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AlarmMode)
                                    {
                                        case 'A':
                                        case 'F':
                                        case 'E':
                                        case 'I':
                                        case 'V':
                                        case 'a':
                                        case 'f':
                                        case 'e':
                                        case 'i':
                                        case 'v':
                                            tempstr = rm.GetString("AlarmModeText", ClassGlobal.Culture) + " = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AlarmMode;
                                            break;
                                        default:
                                            tempstr = rm.GetString("AlarmModeText", ClassGlobal.Culture) + " = " + rm3.GetString("CBAnalogueDText", ClassGlobal.Culture);
                                            break;
                                    }
                                    temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                            case SensorClass.Sensor.SensorConfig.Extension:
                            case SensorClass.Sensor.SensorConfig.HT01:
                            case SensorClass.Sensor.SensorConfig.HT02:
                            case SensorClass.Sensor.SensorConfig.HL01:
                                break;
                        }

                        // The averaging section lists the moisture and unscaled include limits,
                        // the hold delay and, for some configurations, the averaging mode.
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("AveragingText", ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("MoistureText", ClassGlobal.Culture) + " " + rm.GetString("LowText", ClassGlobal.Culture) + " = ";
                        // The include limits use plain ToString with the culture, at full
                        // precision. The data section writes them with one decimal.
                        tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AverageIncludeLow.ToString(ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("MoistureText", ClassGlobal.Culture) + " " + rm.GetString("HighText", ClassGlobal.Culture) + " = ";
                        tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AverageIncludeHigh.ToString(ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("UnscaledText", ClassGlobal.Culture) + " " + rm.GetString("LowText", ClassGlobal.Culture) + " = ";
                        tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].UnscaledIncludeLow.ToString(ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("UnscaledText", ClassGlobal.Culture) + " " + rm.GetString("HighText", ClassGlobal.Culture) + " = ";
                        tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].UnscaledIncludeHigh.ToString(ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("AvgHoldText", ClassGlobal.Culture) + " " + rm.GetString("DelayText", ClassGlobal.Culture) + " = ";
                        // AverageHoldDelay is an index. Values 0 to 5 map to 0, 0.5, 1, 1.5, 2 and
                        // 5, formatted in the culture, so index 3 is shown as "1.5" or "1,5". Any
                        // other index leaves the line with the label only. The data section stores
                        // the raw index, not the mapped value.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AverageHoldDelay)
                        {
                            case 0: tempstr = tempstr + 0.ToString(ClassGlobal.Culture); break;
                            case 1: tempstr = tempstr + 0.5.ToString(ClassGlobal.Culture); break;
                            case 2: tempstr = tempstr + (1.0).ToString(ClassGlobal.Culture); break;
                            case 3: tempstr = tempstr + 1.5.ToString(ClassGlobal.Culture); break;
                            case 4: tempstr = tempstr + 2.0.ToString(ClassGlobal.Culture); break;
                            case 5: tempstr = tempstr + (5.0).ToString(ClassGlobal.Culture); break;
                        }
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // The averaging mode is listed only for these configurations. Mode 0 shows
                        // the raw label and 1 the filtered label, and any other value leaves the
                        // label and " = " only.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.HP03:
                            case SensorClass.Sensor.SensorConfig.HP04:
                            case SensorClass.Sensor.SensorConfig.Extension:
                            case SensorClass.Sensor.SensorConfig.Extension2:
                            case SensorClass.Sensor.SensorConfig.HM07:
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HT02:
                            case SensorClass.Sensor.SensorConfig.HT03:
                            case SensorClass.Sensor.SensorConfig.ORB2:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    tempstr = rm.GetString("AverageModeText", ClassGlobal.Culture) + " = ";
                                    switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AverageMode)
                                    {
                                        case 0:
                                            tempstr = tempstr + rm.GetString("RawText", ClassGlobal.Culture);
                                            break;
                                        case 1:
                                            tempstr = tempstr + rm.GetString("FilteredText", ClassGlobal.Culture);
                                            break;
                                    }
                                    temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                        }

                        // Two blank lines separate the I/O and averaging part from the signal
                        // processing section.
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("SigProcText", ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);         //write header and open signal processing section
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("FiltTimeText", ClassGlobal.Culture) + " = ";
                        // SmoothingTime values 0 to 5 map to 0, 1, 2.5, 5, 7.5 and 10. Any other
                        // value is written as stored, so 20 is shown as "20". The data section
                        // keeps the raw value.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].SmoothingTime)   //write filter time
                        {
                            case 0: tempstr = tempstr + 0.ToString(ClassGlobal.Culture); break;
                            case 1: tempstr = tempstr + (1.0).ToString(ClassGlobal.Culture); break;
                            case 2: tempstr = tempstr + (2.5).ToString(ClassGlobal.Culture); break;
                            case 3: tempstr = tempstr + (5.0).ToString(ClassGlobal.Culture); break;
                            case 4: tempstr = tempstr + (7.5).ToString(ClassGlobal.Culture); break;
                            case 5: tempstr = tempstr + (10.0).ToString(ClassGlobal.Culture); break;
                            default: tempstr = tempstr + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].SmoothingTime.ToString(ClassGlobal.Culture); break;
                        }
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        tempstr = rm.GetString("SlewRateText", ClassGlobal.Culture) + " + = ";
                        // Both slew rates use the same code table: 0 is none, 1 light, 2 medium
                        // and 3 heavy. Any other code leaves only the label on the line.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].PositiveSlew)   //write +ve slew rate
                        {
                            case 0:
                                tempstr = tempstr + rm.GetString("NoneText", ClassGlobal.Culture);
                                break;
                            case 1:
                                tempstr = tempstr + rm.GetString("LightText", ClassGlobal.Culture);
                                break;
                            case 2:
                                tempstr = tempstr + rm.GetString("MediumText", ClassGlobal.Culture);
                                break;
                            case 3:
                                tempstr = tempstr + rm.GetString("HeavyText", ClassGlobal.Culture);
                                break;
                        }
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("SlewRateText", ClassGlobal.Culture) + " - = ";
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].NegativeSlew)   //write -ve slew rate
                        {
                            case 0:
                                tempstr = tempstr + rm.GetString("NoneText", ClassGlobal.Culture);
                                break;
                            case 1:
                                tempstr = tempstr + rm.GetString("LightText", ClassGlobal.Culture);
                                break;
                            case 2:
                                tempstr = tempstr + rm.GetString("MediumText", ClassGlobal.Culture);
                                break;
                            case 3:
                                tempstr = tempstr + rm.GetString("HeavyText", ClassGlobal.Culture);
                                break;
                        }
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // DSPType values 0 to 5 map to the labels from unused up to very heavy.
                        // The setting is listed only for these configurations.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.HP03:
                            case SensorClass.Sensor.SensorConfig.HP04:
                            case SensorClass.Sensor.SensorConfig.Extension:
                            case SensorClass.Sensor.SensorConfig.Extension2:
                            case SensorClass.Sensor.SensorConfig.HM07:
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HT02:
                            case SensorClass.Sensor.SensorConfig.HT03:
                            case SensorClass.Sensor.SensorConfig.HI1:
                            case SensorClass.Sensor.SensorConfig.HI2:
                            case SensorClass.Sensor.SensorConfig.ORB2:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    tempstr = rm.GetString("DSPText", ClassGlobal.Culture) + " = ";
                                    switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].DSPType) //DSP setting
                                    {
                                        case 0:
                                            tempstr = tempstr + rm.GetString("UnusedText", ClassGlobal.Culture);
                                            break;
                                        case 1:
                                            tempstr = tempstr + rm.GetString("VeryLightText", ClassGlobal.Culture);
                                            break;
                                        case 2:
                                            tempstr = tempstr + rm.GetString("LightText", ClassGlobal.Culture);
                                            break;
                                        case 3:
                                            tempstr = tempstr + rm.GetString("MediumText", ClassGlobal.Culture);
                                            break;
                                        case 4:
                                            tempstr = tempstr + rm.GetString("HeavyText", ClassGlobal.Culture);
                                            break;
                                        case 5:
                                            tempstr = tempstr + rm.GetString("VeryHeavyText", ClassGlobal.Culture);
                                            break;
                                    }
                                    temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                        }

                        // Filter include, the material temperature alarm limits and the auto-track
                        // settings are summarized only for these configurations. The same list
                        // gates the matching elements in the data section.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.HP04:
                            case SensorClass.Sensor.SensorConfig.Extension2:
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HT03:
                            case SensorClass.Sensor.SensorConfig.HI2:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    // Filter include and both alarm limits use one decimal in the
                                    // chosen culture.
                                    tempstr = rm.GetString("FilterIncludeText", ClassGlobal.Culture) + " = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].FilterInclude.ToString("F1", ClassGlobal.Culture); //filter include
                                    temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);

                           
                                    tempstr = rm.GetString("MatTempAlarmHiText", ClassGlobal.Culture) + " = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MaterialTemperatureAlarmHigh.ToString("F1", ClassGlobal.Culture);
                                    temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);

                                    tempstr = rm.GetString("MatTempAlarmLoText", ClassGlobal.Culture) + " = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MaterialTemperatureAlarmLow.ToString("F1", ClassGlobal.Culture);
                                    temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                   
                                    // AutotrackTime uses ToString without ClassGlobal.Culture. The
                                    // threshold on the next line uses one decimal in the chosen
                                    // culture.
                                    tempstr = rm.GetString("AutoTrackTimeText", ClassGlobal.Culture) + " = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AutotrackTime.ToString(); //autotrack time
                                    temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);

                                    tempstr = rm.GetString("AutoTrackThresholdText", ClassGlobal.Culture) + " = " + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AutotrackDeviationThreshold.ToString("F1", ClassGlobal.Culture); //autotrack deviation threshold
                                    temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                            case SensorClass.Sensor.SensorConfig.Extension:
                            case SensorClass.Sensor.SensorConfig.HT01:
                            case SensorClass.Sensor.SensorConfig.HT02:
                            case SensorClass.Sensor.SensorConfig.HI1:
                            case SensorClass.Sensor.SensorConfig.ORB1_1:
                            case SensorClass.Sensor.SensorConfig.ORBA1:
                            case SensorClass.Sensor.SensorConfig.ORB2:
                            case SensorClass.Sensor.SensorConfig.HL01:
                                break;
                        }

                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // The diagnostics section lists temperatures, values parsed from the
                        // resonator parameter string, frequency coefficients, the min and max
                        // temperatures, and the water and air values.
                        tempstr = rm.GetString("DiagnosticsText", ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);         //write header and open diagnostics section
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("ElectronicText", ClassGlobal.Culture) + " " + rm.GetString("TemperatureText", ClassGlobal.Culture) + " = ";
                        // The three temperatures use four decimals in the chosen culture, so 23.5
                        // is shown as "23.5000".
                        tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ElectronicsTemperature.ToString("F4", ClassGlobal.Culture); //electronics temperature
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        tempstr = rm.GetString("ResonatorText", ClassGlobal.Culture) + " " + rm.GetString("TemperatureText", ClassGlobal.Culture) + " = ";
                        tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ResonatorTemperature.ToString("F4", ClassGlobal.Culture); //resonator temperature
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        tempstr = rm.GetString("MaterialText", ClassGlobal.Culture) + " " + rm.GetString("TemperatureText", ClassGlobal.Culture) + " = ";
                        tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MaterialTemperature.ToString("F4", ClassGlobal.Culture); //material temperature diag
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // Split on a single space produces an empty entry for each extra space,
                        // and the while loops step past them. Example: "  1234.5   1230.2  0.25
                        // 812" gives "", "", "1234.5", "", "", "1230.2", "", "0.25", "812". The
                        // frequency is read at index 2, the loops then pass "1230.2" and "0.25", and
                        // "812" at index 8 becomes the amplitude, shown as "812.0". Too few tokens
                        // ends in the catch block.
                        string[] temps = ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ResonatorParameters.Split(Convert.ToChar(" "));  //resonator parameters
                        int iter2 = 0;
                        while (temps[iter2] == "") iter2++;  //number of uncompensated freqeuncy
                        tempstr = rm.GetString("UncompFreqText", ClassGlobal.Culture) + " = ";
                        tempdouble = Convert.ToDouble(temps[iter2]);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr + tempdouble.ToString(ClassGlobal.Culture));
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        iter2++;
                        while (temps[iter2] == "") iter2++; //skip uncompensated freq
                        iter2++;
                        while (temps[iter2] == "") iter2++; //skip compensated freq
                        iter2++;
                        while (temps[iter2] == "") iter2++; //skip freq coefficient
                        tempstr = rm.GetString("AmplitudeText", ClassGlobal.Culture) + " = "; //amplitude
                        tempdouble = Convert.ToDouble(temps[iter2]);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr + tempdouble.ToString("F1", ClassGlobal.Culture));
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // The three frequency coefficients are written with four decimals in the
                        // chosen culture.
                        tempstr = rm.GetString("ElectronicText", ClassGlobal.Culture) + " " + rm.GetString("CoeffsText", ClassGlobal.Culture) + " = "; //electronics frequency coefficient
                        tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ElectronicsFrequencyCoefficient.ToString("F4", ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        tempstr = rm.GetString("ResonatorText", ClassGlobal.Culture) + " " + rm.GetString("CoeffsText", ClassGlobal.Culture) + " = "; //resonator frequency coefficient
                        tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ResonatorFrequencyCoefficient.ToString("F4", ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        tempstr = rm.GetString("MaterialText", ClassGlobal.Culture) + " " + rm.GetString("CoeffsText", ClassGlobal.Culture) + " = "; //material frequency coefficient
                        tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MaterialFrequencyCoefficient.ToString("F4", ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // MinMaxTemp is parsed the same way. Example: " 12.5  48.0" splits into
                        // "", "12.5", "", "48.0", which gives a minimum of 12.5 and a maximum of
                        // 48.0. Each is shown with one decimal.
                        temps = ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MinMaxTemp.Split(Convert.ToChar(" "));  //minimum and maximum temperatures
                        iter2 = 0;
                        while (temps[iter2] == "") iter2++;  //minimum temperature
                        tempstr = rm.GetString("MinText", ClassGlobal.Culture) + " " + rm.GetString("TemperatureText", ClassGlobal.Culture) + " = ";
                        tempdouble = Convert.ToDouble(temps[iter2]);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr + tempdouble.ToString("F1", ClassGlobal.Culture));
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        iter2++;
                        while (temps[iter2] == "") iter2++; //maximum temperature
                        tempstr = rm.GetString("MaxText", ClassGlobal.Culture) + " " + rm.GetString("TemperatureText", ClassGlobal.Culture) + " = ";
                        tempdouble = Convert.ToDouble(temps[iter2]);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr + tempdouble.ToString("F1", ClassGlobal.Culture));
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        tempstr = rm.GetString("WaterText", ClassGlobal.Culture) + " = "; //resonator Frequency Water value
                        // The water and air values use plain ToString with the culture, at full
                        // precision. The data section writes them with three decimals.
                        tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].FrequencyWaterCalibration.ToString(ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("AirText", ClassGlobal.Culture) + " = "; //resonator Frequency Air value
                        tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].FrequencyAirCalibration.ToString(ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("LanguageText", ClassGlobal.Culture) + " = ";
                        // The first two letters of the culture name pick the language code written
                        // here. A culture not in the list, such as "sv-SE", leaves only the label
                        // and " = ". A culture name shorter than two characters makes Substring
                        // throw, which ends in the catch block.
                        switch (ClassGlobal.Culture.Name.Substring(0, 2))
                        {
                            case "en":
                                tempstr = tempstr + "0";
                                break;
                            case "nl":
                                tempstr = tempstr + "2";
                                break;
                            case "fr":
                                tempstr = tempstr + "3";
                                break;
                            case "de":
                                tempstr = tempstr + "4";
                                break;
                            case "it":
                                tempstr = tempstr + "5";
                                break;
                            case "es":
                                tempstr = tempstr + "6";
                                break;
                            case "pl":
                                tempstr = tempstr + "7";
                                break;
                            case "ru":
                                tempstr = tempstr + "8";
                                break;
                            case "ja":
                                tempstr = tempstr + "9";
                                break;
                            case "zh":
                                tempstr = tempstr + "10";
                                break;
                            case "vi":
                                tempstr = tempstr + "11";
                                break;
                            case "ko":
                                tempstr = tempstr + "12";
                                break;
                        }
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        tempstr = rm.GetString("FirmwareText", ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);         //write header and open firmware section
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        tempstr = rm.GetString("VersionText", ClassGlobal.Culture) + " ";
                        // The firmware version is written exactly as stored, after the localized
                        // version word.
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].FirmwareVersion); //firmware version
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // UnscaledType 0 to 4 map to the standard mode and modes A, V, E and I,
                        // the same order as the coefficient array indexes. The line is listed only
                        // for these configurations.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.Extension:
                            case SensorClass.Sensor.SensorConfig.Extension2:
                            case SensorClass.Sensor.SensorConfig.HM07:
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HI1:
                            case SensorClass.Sensor.SensorConfig.HI2:
                            case SensorClass.Sensor.SensorConfig.ORB2:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    tempstr = rm.GetString("MeasurementModeText", ClassGlobal.Culture) + " = ";
                                    switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].UnscaledType) //sensor mode
                                    {
                                        case 0:
                                            tempstr = tempstr + rm.GetString("StdModeText", ClassGlobal.Culture);
                                            break;
                                        case 1:
                                            tempstr = tempstr + rm.GetString("ModeAText", ClassGlobal.Culture);
                                            break;
                                        case 2:
                                            tempstr = tempstr + rm.GetString("ModeVText", ClassGlobal.Culture);
                                            break;
                                        case 3:
                                            tempstr = tempstr + rm.GetString("ModeEText", ClassGlobal.Culture);
                                            break;
                                        case 4:
                                            tempstr = tempstr + rm.GetString("ModeIText", ClassGlobal.Culture);
                                            break;
                                    }
                                    temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                        }

                        // For these configurations the summary also lists the three amplitude
                        // temperature compensation coefficients, the amplitude water and air
                        // values, and the second measurement mode.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.Extension:
                            case SensorClass.Sensor.SensorConfig.Extension2:
                            case SensorClass.Sensor.SensorConfig.HM07:
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HI1:
                            case SensorClass.Sensor.SensorConfig.HI2:
                            case SensorClass.Sensor.SensorConfig.ORB2:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    // The label is built from four localized words, amplitude,
                                    // location, temperature compensation and coefficients, and the
                                    // value follows with four decimals.
                                    tempstr = rm.GetString("AmplitudeText", ClassGlobal.Culture) + " " + rm.GetString("ElectronicText", ClassGlobal.Culture) + " " + rm.GetString("TempCompText", ClassGlobal.Culture) + " ";//electronics amplitude coefficient
                                    tempstr = tempstr + rm.GetString("CoeffsText", ClassGlobal.Culture) + " = ";
                                    tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ElectronicsAmplitudeCoefficient.ToString("F4", ClassGlobal.Culture);
                                    temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);

                                    tempstr = rm.GetString("AmplitudeText", ClassGlobal.Culture) + " " + rm.GetString("ResonatorText", ClassGlobal.Culture) + " " + rm.GetString("TempCompText", ClassGlobal.Culture) + " ";//resonator amplitude coefficient
                                    tempstr = tempstr + rm.GetString("CoeffsText", ClassGlobal.Culture) + " = ";
                                    tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ResonatorAmplitudeCoefficient.ToString("F4", ClassGlobal.Culture);
                                    temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);

                                    tempstr = rm.GetString("AmplitudeText", ClassGlobal.Culture) + " " + rm.GetString("MaterialText", ClassGlobal.Culture) + " " + rm.GetString("TempCompText", ClassGlobal.Culture) + " ";//material amplitude coefficient
                                    tempstr = tempstr + rm.GetString("CoeffsText", ClassGlobal.Culture) + " = ";
                                    tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MaterialAmplitudeCoefficient.ToString("F4", ClassGlobal.Culture);
                                    temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);

                                    // The amplitude water and air values use plain ToString with
                                    // the culture, at full precision. The data section writes them
                                    // with three decimals.
                                    tempstr = rm.GetString("AmplitudeText", ClassGlobal.Culture) + " " + rm.GetString("WaterText", ClassGlobal.Culture) + " = "; //material amplitude Water value
                                    tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AmplitudeWaterCalibration.ToString(ClassGlobal.Culture);
                                    temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);

                                    tempstr = rm.GetString("AmplitudeText", ClassGlobal.Culture) + " " + rm.GetString("AirText", ClassGlobal.Culture) + " = "; //material amplitude Air value
                                    tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AmplitudeAirCalibration.ToString(ClassGlobal.Culture);
                                    temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);

                                    // UnscaledType2 uses the same mode table as UnscaledType
                                    // above.
                                    tempstr = rm.GetString("MeasurementModeText", ClassGlobal.Culture) + " 2 = ";
                                    switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].UnscaledType2) //output 2 sensor mode
                                    {
                                        case 0:
                                            tempstr = tempstr + rm.GetString("StdModeText", ClassGlobal.Culture);
                                            break;
                                        case 1:
                                            tempstr = tempstr + rm.GetString("ModeAText", ClassGlobal.Culture);
                                            break;
                                        case 2:
                                            tempstr = tempstr + rm.GetString("ModeVText", ClassGlobal.Culture);
                                            break;
                                        case 3:
                                            tempstr = tempstr + rm.GetString("ModeEText", ClassGlobal.Culture);
                                            break;
                                        case 4:
                                            tempstr = tempstr + rm.GetString("ModeIText", ClassGlobal.Culture);
                                            break;
                                    }
                                    temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                        }

                        // All configurations list the three temperature offsets with four decimals
                        // here. The data section writes them with two.
                        tempstr = rm.GetString("ElectronicText", ClassGlobal.Culture) + " " + rm3.GetString("LblOffsetText", ClassGlobal.Culture) + " = ";
                        tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ElectronicsTemperatureOffset.ToString("F4", ClassGlobal.Culture); //electronics temperature offset
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        tempstr = rm.GetString("ResonatorText", ClassGlobal.Culture) + " " + rm3.GetString("LblOffsetText", ClassGlobal.Culture) + " = ";
                        tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ResonatorTemperatureOffset.ToString("F4", ClassGlobal.Culture); //resonator temperature offset
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        tempstr = rm.GetString("MaterialText", ClassGlobal.Culture) + " " + rm3.GetString("LblOffsetText", ClassGlobal.Culture) + " = ";
                        tempstr += ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MaterialTemperatureOffset.ToString("F4", ClassGlobal.Culture);//material temperature offset
                        temparray = strUTF8.GetBytes("--><!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // This bare closing marker ends the last comment of the chain, so
                        // everything after it is parsed as real XML content.
                        temparray = strUTF8.GetBytes("-->");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        // ConfigurationData holds the values as machine-readable elements. Most
                        // numbers are formatted with ClassGlobal.Culture, as recorded in
                        // FileInformation, and many codes are stored raw rather than as the labels
                        // used in the summary.
                        temparray = strUTF8.GetBytes("<ConfigurationData>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // This real comment carries a localized note about editing the section. It
                        // is opened and closed on its own lines, separate from the summary chain.
                        tempstr = rm.GetString("EditXMLSectionText", ClassGlobal.Culture);
                        temparray = strUTF8.GetBytes("<!--\t" + tempstr);
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        temparray = strUTF8.GetBytes("-->");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // ID, name and address are inserted as stored, between their tags.
                        temparray = strUTF8.GetBytes("\t<ID>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ID + "</ID>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        temparray = strUTF8.GetBytes("\t<SensorName>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].SensorName + "</SensorName>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        temparray = strUTF8.GetBytes("\t<SensorAddress>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].SensorAddress + "</SensorAddress>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // default is listed first, but C# matches case labels regardless of their
                        // order. The listed configurations take the mode-array branch, HT01 to
                        // HT03 take the Brix branch, and every other configuration takes this
                        // single-set branch. Values use plain ToString with the culture and keep
                        // full precision.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            default:
                                {
                                    tempstr = "\t<CalibrationCoefficientA>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientA.ToString(ClassGlobal.Culture) + "</CalibrationCoefficientA>";
                                    temparray = strUTF8.GetBytes(tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    tempstr = "\t<CalibrationCoefficientB>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientB.ToString(ClassGlobal.Culture) + "</CalibrationCoefficientB>";
                                    temparray = strUTF8.GetBytes(tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    tempstr = "\t<CalibrationCoefficientC>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientC.ToString(ClassGlobal.Culture) + "</CalibrationCoefficientC>";
                                    temparray = strUTF8.GetBytes(tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    tempstr = "\t<CalibrationSSD>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationSSD.ToString(ClassGlobal.Culture) + "</CalibrationSSD>";
                                    temparray = strUTF8.GetBytes(tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                            case SensorClass.Sensor.SensorConfig.Extension2:
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HI2:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    // Each element name pairs the coefficient letter with a mode
                                    // letter, and array indexes 0 to 4 stand for modes F, A, V, E
                                    // and I. The sixth set shown in the summary has no element
                                    // here. SSD closes the group.
                                    temparray = strUTF8.GetBytes("\t<CalibrationCoefficientAModeF>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientAArray[0].ToString(ClassGlobal.Culture) + "</CalibrationCoefficientAModeF>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<CalibrationCoefficientBModeF>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientBArray[0].ToString(ClassGlobal.Culture) + "</CalibrationCoefficientBModeF>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<CalibrationCoefficientCModeF>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientCArray[0].ToString(ClassGlobal.Culture) + "</CalibrationCoefficientCModeF>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<CalibrationCoefficientAModeA>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientAArray[1].ToString(ClassGlobal.Culture) + "</CalibrationCoefficientAModeA>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<CalibrationCoefficientBModeA>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientBArray[1].ToString(ClassGlobal.Culture) + "</CalibrationCoefficientBModeA>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<CalibrationCoefficientCModeA>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientCArray[1].ToString(ClassGlobal.Culture) + "</CalibrationCoefficientCModeA>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<CalibrationCoefficientAModeV>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientAArray[2].ToString(ClassGlobal.Culture) + "</CalibrationCoefficientAModeV>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<CalibrationCoefficientBModeV>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientBArray[2].ToString(ClassGlobal.Culture) + "</CalibrationCoefficientBModeV>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<CalibrationCoefficientCModeV>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientCArray[2].ToString(ClassGlobal.Culture) + "</CalibrationCoefficientCModeV>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<CalibrationCoefficientAModeE>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientAArray[3].ToString(ClassGlobal.Culture) + "</CalibrationCoefficientAModeE>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<CalibrationCoefficientBModeE>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientBArray[3].ToString(ClassGlobal.Culture) + "</CalibrationCoefficientBModeE>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<CalibrationCoefficientCModeE>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientCArray[3].ToString(ClassGlobal.Culture) + "</CalibrationCoefficientCModeE>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<CalibrationCoefficientAModeI>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientAArray[4].ToString(ClassGlobal.Culture) + "</CalibrationCoefficientAModeI>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<CalibrationCoefficientBModeI>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientBArray[4].ToString(ClassGlobal.Culture) + "</CalibrationCoefficientBModeI>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<CalibrationCoefficientCModeI>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationCoefficientCArray[4].ToString(ClassGlobal.Culture) + "</CalibrationCoefficientCModeI>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    tempstr = "\t<CalibrationSSD>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationSSD.ToString(ClassGlobal.Culture) + "</CalibrationSSD>";
                                    temparray = strUTF8.GetBytes(tempstr);
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                            case SensorClass.Sensor.SensorConfig.HT01:
                            case SensorClass.Sensor.SensorConfig.HT02:
                            case SensorClass.Sensor.SensorConfig.HT03:
                                {
                                    // The HT configurations store only Brix A to C here, with no
                                    // moisture coefficients.
                                    temparray = strUTF8.GetBytes("\t<BrixCoeffA>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].BrixCoeffA.ToString(ClassGlobal.Culture) + "</BrixCoeffA>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<BrixCoeffB>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].BrixCoeffB.ToString(ClassGlobal.Culture) + "</BrixCoeffB>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<BrixCoeffC>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].BrixCoeffC.ToString(ClassGlobal.Culture) + "</BrixCoeffC>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                        }
                        // HI1 and HI2 add Brix A to D on top of their coefficient branch above.
                        // HI2 therefore stores the mode arrays plus Brix, and HI1 stores the
                        // single set plus Brix.
                        if ((ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs == SensorClass.Sensor.SensorConfig.HI1) ||
                            (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs == SensorClass.Sensor.SensorConfig.HI2))
                        {
                            temparray = strUTF8.GetBytes("\t<BrixCoeffA>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].BrixCoeffA.ToString(ClassGlobal.Culture) + "</BrixCoeffA>");
                            filestream.Write(temparray, 0, temparray.Length);
                            filestream.WriteByte(0x0D);
                            filestream.WriteByte(0x0A);
                            temparray = strUTF8.GetBytes("\t<BrixCoeffB>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].BrixCoeffB.ToString(ClassGlobal.Culture) + "</BrixCoeffB>");
                            filestream.Write(temparray, 0, temparray.Length);
                            filestream.WriteByte(0x0D);
                            filestream.WriteByte(0x0A);
                            temparray = strUTF8.GetBytes("\t<BrixCoeffC>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].BrixCoeffC.ToString(ClassGlobal.Culture) + "</BrixCoeffC>");
                            filestream.Write(temparray, 0, temparray.Length);
                            filestream.WriteByte(0x0D);
                            filestream.WriteByte(0x0A);
                            temparray = strUTF8.GetBytes("\t<BrixCoeffD>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].BrixCoeffD.ToString(ClassGlobal.Culture) + "</BrixCoeffD>");
                            filestream.Write(temparray, 0, temparray.Length);
                            filestream.WriteByte(0x0D);
                            filestream.WriteByte(0x0A);
                        }
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        // ORB1_1, ORBA1 and ORB2 store only the arm type code. ORB3 also stores
                        // its arm ID as stored. Every other configuration writes neither element.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.ORB1_1:
                            case SensorClass.Sensor.SensorConfig.ORBA1:
                            case SensorClass.Sensor.SensorConfig.ORB2:
                                temparray = strUTF8.GetBytes("\t<ConfigOrbArmType>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOrbArmType.ToString(ClassGlobal.Culture) + "</ConfigOrbArmType>");
                                filestream.Write(temparray, 0, temparray.Length);
                                filestream.WriteByte(0x0D);
                                filestream.WriteByte(0x0A);
                                break;
                            case SensorClass.Sensor.SensorConfig.ORB3:
                                temparray = strUTF8.GetBytes("\t<ConfigOrbArmType>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOrbArmType.ToString(ClassGlobal.Culture) + "</ConfigOrbArmType>");
                                filestream.Write(temparray, 0, temparray.Length);
                                filestream.WriteByte(0x0D);
                                filestream.WriteByte(0x0A);
                                temparray = strUTF8.GetBytes("\t<OrbiterArmID>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOrbArmID + "</OrbiterArmID>");
                                filestream.Write(temparray, 0, temparray.Length);
                                filestream.WriteByte(0x0D);
                                filestream.WriteByte(0x0A);
                                break;
                        }
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // The output type and both variable codes are stored as raw numbers, not
                        // as the labels used in the summary.
                        temparray = strUTF8.GetBytes("\t<ConfigOutputType>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputType.ToString(ClassGlobal.Culture) + "</ConfigOutputType>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        temparray = strUTF8.GetBytes("\t<ConfigOutputVariable>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputVariable.ToString(ClassGlobal.Culture) + "</ConfigOutputVariable>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        temparray = strUTF8.GetBytes("\t<ConfigOutput2Variable>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutput2Variable.ToString(ClassGlobal.Culture) + "</ConfigOutput2Variable>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HT03:
                            case SensorClass.Sensor.SensorConfig.HI2:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    // Mode letters are stored as indexes F=0, A=1, V=2, E=3 and
                                    // I=4. Only the uppercase letters are matched, so any other
                                    // character, lowercase included, is written as 5.
                                    switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputMode)
                                    {
                                        case 'F':
                                            temparray = strUTF8.GetBytes("\t<ConfigOutput1VariableMode>0</ConfigOutput1VariableMode>");
                                            break;
                                        case 'A':
                                            temparray = strUTF8.GetBytes("\t<ConfigOutput1VariableMode>1</ConfigOutput1VariableMode>");
                                            break;
                                        case 'V':
                                            temparray = strUTF8.GetBytes("\t<ConfigOutput1VariableMode>2</ConfigOutput1VariableMode>");
                                            break;
                                        case 'E':
                                            temparray = strUTF8.GetBytes("\t<ConfigOutput1VariableMode>3</ConfigOutput1VariableMode>");
                                            break;
                                        case 'I':
                                            temparray = strUTF8.GetBytes("\t<ConfigOutput1VariableMode>4</ConfigOutput1VariableMode>");
                                            break;
                                        default:
                                            temparray = strUTF8.GetBytes("\t<ConfigOutput1VariableMode>5</ConfigOutput1VariableMode>");
                                            break;
                                    }
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    // Output 2's mode uses the same letter-to-index table and the
                                    // same 5 for any other character.
                                    switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutput2Mode)
                                    {
                                        case 'F':
                                            temparray = strUTF8.GetBytes("\t<ConfigOutput2VariableMode>0</ConfigOutput2VariableMode>");
                                            break;
                                        case 'A':
                                            temparray = strUTF8.GetBytes("\t<ConfigOutput2VariableMode>1</ConfigOutput2VariableMode>");
                                            break;
                                        case 'V':
                                            temparray = strUTF8.GetBytes("\t<ConfigOutput2VariableMode>2</ConfigOutput2VariableMode>");
                                            break;
                                        case 'E':
                                            temparray = strUTF8.GetBytes("\t<ConfigOutput2VariableMode>3</ConfigOutput2VariableMode>");
                                            break;
                                        case 'I':
                                            temparray = strUTF8.GetBytes("\t<ConfigOutput2VariableMode>4</ConfigOutput2VariableMode>");
                                            break;
                                        default:
                                            temparray = strUTF8.GetBytes("\t<ConfigOutput2VariableMode>5</ConfigOutput2VariableMode>");
                                            break;
                                    }
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                        }

                        // The moisture limits are written with one decimal in the chosen culture,
                        // so 19.95 becomes "20.0" or "20,0".
                        temparray = strUTF8.GetBytes("\t<ConfigOutputLowMoisture>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputLowMoisture.ToString("F1", ClassGlobal.Culture) + "</ConfigOutputLowMoisture>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        temparray = strUTF8.GetBytes("\t<ConfigOutputHighMoisture>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigOutputHighMoisture.ToString("F1", ClassGlobal.Culture) + "</ConfigOutputHighMoisture>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // Both I/O use codes are stored as raw numbers.
                        temparray = strUTF8.GetBytes("\t<ConfigInputUse>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigInputUse.ToString(ClassGlobal.Culture) + "</ConfigInputUse>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        temparray = strUTF8.GetBytes("\t<ConfigIO2Use>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigIO2Use.ToString(ClassGlobal.Culture) + "</ConfigIO2Use>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);


                        // The frequency air and water values use three decimals. The amplitude
                        // pair that follows is written only for the listed configurations.
                        temparray = strUTF8.GetBytes("\t<FrequencyAirCalibration>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].FrequencyAirCalibration.ToString("F3", ClassGlobal.Culture) + "</FrequencyAirCalibration>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        temparray = strUTF8.GetBytes("\t<FrequencyWaterCalibration>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].FrequencyWaterCalibration.ToString("F3", ClassGlobal.Culture) + "</FrequencyWaterCalibration>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.HP03:
                            case SensorClass.Sensor.SensorConfig.HP04:
                            case SensorClass.Sensor.SensorConfig.Extension:
                            case SensorClass.Sensor.SensorConfig.Extension2:
                            case SensorClass.Sensor.SensorConfig.HM07:
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HT02:
                            case SensorClass.Sensor.SensorConfig.HT03:
                            case SensorClass.Sensor.SensorConfig.HI1:
                            case SensorClass.Sensor.SensorConfig.HI2:
                            case SensorClass.Sensor.SensorConfig.ORB2:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    temparray = strUTF8.GetBytes("\t<AmplitudeAirCalibration>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AmplitudeAirCalibration.ToString("F3", ClassGlobal.Culture) + "</AmplitudeAirCalibration>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<AmplitudeWaterCalibration>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AmplitudeWaterCalibration.ToString("F3", ClassGlobal.Culture) + "</AmplitudeWaterCalibration>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                        }
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // The offsets are written with two decimals, so 0.125 is stored as "0.13"
                        // or "0.12" depending on .NET rounding, and finer digits are lost.
                        temparray = strUTF8.GetBytes("\t<ElectronicsTemperatureOffset>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ElectronicsTemperatureOffset.ToString("F2", ClassGlobal.Culture) + "</ElectronicsTemperatureOffset>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        temparray = strUTF8.GetBytes("\t<ResonatorTemperatureOffset>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ResonatorTemperatureOffset.ToString("F2", ClassGlobal.Culture) + "</ResonatorTemperatureOffset>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        temparray = strUTF8.GetBytes("\t<MaterialTemperatureOffset>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MaterialTemperatureOffset.ToString("F2", ClassGlobal.Culture) + "</MaterialTemperatureOffset>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // The frequency coefficients keep four decimals, the same as in the
                        // summary.
                        temparray = strUTF8.GetBytes("\t<ElectronicsFrequencyCoefficient>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ElectronicsFrequencyCoefficient.ToString("F4", ClassGlobal.Culture) + "</ElectronicsFrequencyCoefficient>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        temparray = strUTF8.GetBytes("\t<ResonatorFrequencyCoefficient>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ResonatorFrequencyCoefficient.ToString("F4", ClassGlobal.Culture) + "</ResonatorFrequencyCoefficient>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        temparray = strUTF8.GetBytes("\t<MaterialFrequencyCoefficient>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MaterialFrequencyCoefficient.ToString("F4", ClassGlobal.Culture) + "</MaterialFrequencyCoefficient>");
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        // The amplitude coefficients are written for this list, which includes
                        // HL01 even though HL01's summary does not show them.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.HP03:
                            case SensorClass.Sensor.SensorConfig.HP04:
                            case SensorClass.Sensor.SensorConfig.Extension:
                            case SensorClass.Sensor.SensorConfig.Extension2:
                            case SensorClass.Sensor.SensorConfig.HM07:
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HT02:
                            case SensorClass.Sensor.SensorConfig.HT03:
                            case SensorClass.Sensor.SensorConfig.HI1:
                            case SensorClass.Sensor.SensorConfig.HI2:
                            case SensorClass.Sensor.SensorConfig.ORB2:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HL01:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    temparray = strUTF8.GetBytes("\t<ElectronicsAmplitudeCoefficient>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ElectronicsAmplitudeCoefficient.ToString("F4", ClassGlobal.Culture) + "</ElectronicsAmplitudeCoefficient>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<ResonatorAmplitudeCoefficient>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ResonatorAmplitudeCoefficient.ToString("F4", ClassGlobal.Culture) + "</ResonatorAmplitudeCoefficient>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<MaterialAmplitudeCoefficient>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MaterialAmplitudeCoefficient.ToString("F4", ClassGlobal.Culture) + "</MaterialAmplitudeCoefficient>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                        }
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // MinMaxTemp is parsed again from the same string, with the same
                        // blank-skipping walk as in the summary. The results are written with one
                        // decimal.
                        temps = ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MinMaxTemp.Split(Convert.ToChar(" "));                                      //Min-Max temperatures
                        iter2 = 0;
                        while (temps[iter2] == "") iter2++; //skip blanks
                        temparray = strUTF8.GetBytes("\t<MinimumTemperature>" + Convert.ToDouble(temps[iter2]).ToString("F1", ClassGlobal.Culture) + "</MinimumTemperature>"); //minimum temperature
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        iter2++;
                        while (temps[iter2] == "") iter2++; //skip blanks
                        temparray = strUTF8.GetBytes("\t<MaximumTemperature>" + Convert.ToDouble(temps[iter2]).ToString("F1", ClassGlobal.Culture) + "</MaximumTemperature>"); //maximum temperature
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // The slew rates, smoothing time and DSP type are stored as raw codes.
                        // Unlike the summary, no table lookup turns them into labels.
                        temparray = strUTF8.GetBytes("\t<PositiveSlew>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].PositiveSlew.ToString(ClassGlobal.Culture) + "</PositiveSlew>"); //positive slew
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        temparray = strUTF8.GetBytes("\t<NegativeSlew>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].NegativeSlew.ToString(ClassGlobal.Culture) + "</NegativeSlew>"); //negative slew
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        temparray = strUTF8.GetBytes("\t<SmoothingTime>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].SmoothingTime.ToString(ClassGlobal.Culture) + "</SmoothingTime>"); //filter time
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        temparray = strUTF8.GetBytes("\t<DSPType>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].DSPType.ToString(ClassGlobal.Culture) + "</DSPType>"); //dsp
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // Filter include is stored with one decimal, and only for the listed
                        // configurations.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.HP04:
                            case SensorClass.Sensor.SensorConfig.Extension2:
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HT03:
                            case SensorClass.Sensor.SensorConfig.HI2:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    temparray = strUTF8.GetBytes("\t<FilterInclude>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].FilterInclude.ToString("F1", ClassGlobal.Culture) + "</FilterInclude>"); //filter include
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                            case SensorClass.Sensor.SensorConfig.Extension:
                            case SensorClass.Sensor.SensorConfig.HT01:
                            case SensorClass.Sensor.SensorConfig.HT02:
                            case SensorClass.Sensor.SensorConfig.HI1:
                            case SensorClass.Sensor.SensorConfig.ORB1_1:
                            case SensorClass.Sensor.SensorConfig.ORBA1:
                            case SensorClass.Sensor.SensorConfig.ORB2:
                            case SensorClass.Sensor.SensorConfig.HL01:
                                break;
                        }
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        // AverageHoldDelay is stored as the raw index without ClassGlobal.Culture,
                        // so index 3 is stored as "3", not "1.5".
                        temparray = strUTF8.GetBytes("\t<AverageHoldDelay>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AverageHoldDelay.ToString() + "</AverageHoldDelay>"); //average delay
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        // The include limits are stored with one decimal, while the summary above
                        // shows them at full precision.
                        temparray = strUTF8.GetBytes("\t<AverageIncludeHigh>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AverageIncludeHigh.ToString("F1", ClassGlobal.Culture) + "</AverageIncludeHigh>"); //average include high
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        temparray = strUTF8.GetBytes("\t<AverageIncludeLow>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AverageIncludeLow.ToString("F1", ClassGlobal.Culture) + "</AverageIncludeLow>"); //average include low
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        temparray = strUTF8.GetBytes("\t<UnscaledIncludeHigh>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].UnscaledIncludeHigh.ToString("F1", ClassGlobal.Culture) + "</UnscaledIncludeHigh>"); //unscaled include high
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        temparray = strUTF8.GetBytes("\t<UnscaledIncludeLow>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].UnscaledIncludeLow.ToString("F1", ClassGlobal.Culture) + "</UnscaledIncludeLow>"); //unscaled include low
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // The averaging mode code is stored raw, for the same configuration list
                        // that controls the UnscaledType elements further down.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.HP03:
                            case SensorClass.Sensor.SensorConfig.HP04:
                            case SensorClass.Sensor.SensorConfig.Extension:
                            case SensorClass.Sensor.SensorConfig.Extension2:
                            case SensorClass.Sensor.SensorConfig.HM07:
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HT02:
                            case SensorClass.Sensor.SensorConfig.HT03:
                            case SensorClass.Sensor.SensorConfig.HI1:
                            case SensorClass.Sensor.SensorConfig.HI2:
                            case SensorClass.Sensor.SensorConfig.ORB2:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HL01:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    temparray = strUTF8.GetBytes("\t<ConfigAveragingMode>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AverageMode.ToString() + "</ConfigAveragingMode>"); //average mode
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                        }
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // AutotrackTime uses ToString without culture. The deviation threshold is
                        // stored with two decimals, one more than the summary shows.
                        temparray = strUTF8.GetBytes("\t<AutotrackTime>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AutotrackTime.ToString() + "</AutotrackTime>"); //autotrack time
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        temparray = strUTF8.GetBytes("\t<AutotrackDeviationThreshold>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AutotrackDeviationThreshold.ToString("F2", ClassGlobal.Culture) + "</AutotrackDeviationThreshold>"); //autotrack deviation threshold
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // A null or empty mixer mask is written as two spaces, so the element is
                        // never empty.
                        if ((ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MixerMask != null) && (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MixerMask.Length > 0))
                        {
                            temparray = strUTF8.GetBytes("\t<MixerMask>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MixerMask + "</MixerMask>");
                        }
                        else
                        {
                            temparray = strUTF8.GetBytes("\t<MixerMask>  </MixerMask>");
                        }
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // Both unscaled type codes are stored raw, for the same list as the
                        // averaging mode.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.HP03:
                            case SensorClass.Sensor.SensorConfig.HP04:
                            case SensorClass.Sensor.SensorConfig.Extension:
                            case SensorClass.Sensor.SensorConfig.Extension2:
                            case SensorClass.Sensor.SensorConfig.HM07:
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HT02:
                            case SensorClass.Sensor.SensorConfig.HT03:
                            case SensorClass.Sensor.SensorConfig.HI1:
                            case SensorClass.Sensor.SensorConfig.HI2:
                            case SensorClass.Sensor.SensorConfig.ORB2:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HL01:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    temparray = strUTF8.GetBytes("\t<UnscaledType>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].UnscaledType.ToString() + "</UnscaledType>"); //unscaled type
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);

                                    temparray = strUTF8.GetBytes("\t<UnscaledType2>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].UnscaledType2.ToString() + "</UnscaledType2>"); //unscaled type
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                        }
                        // Only HL01 stores its measurement time, written with ToString without
                        // culture.
                        if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs == SensorClass.Sensor.SensorConfig.HL01)
                        {
                            temparray = strUTF8.GetBytes("\t<ConfigHydroLabMeasurementTime>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ConfigHydroLabMeasurementTime.ToString() + "</ConfigHydroLabMeasurementTime>");
                            filestream.Write(temparray, 0, temparray.Length);
                            filestream.WriteByte(0x0D);
                            filestream.WriteByte(0x0A);
                        }

                        // The alarm limits use one decimal. Only the five uppercase letters are
                        // stored as the alarm mode, and any other character, lowercase included,
                        // gives a single space.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.HP04:
                            case SensorClass.Sensor.SensorConfig.Extension2:
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HT03:
                            case SensorClass.Sensor.SensorConfig.HI2:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    temparray = strUTF8.GetBytes("\t<ConfigMaterialTempHighAlarm>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MaterialTemperatureAlarmHigh.ToString("F1", ClassGlobal.Culture) + "</ConfigMaterialTempHighAlarm>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    temparray = strUTF8.GetBytes("\t<ConfigMaterialTempLowAlarm>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].MaterialTemperatureAlarmLow.ToString("F1", ClassGlobal.Culture) + "</ConfigMaterialTempLowAlarm>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AlarmMode)
                                    {
                                        case 'A':
                                        case 'F':
                                        case 'E':
                                        case 'I':
                                        case 'V':
                                            temparray = strUTF8.GetBytes("\t<AlarmMode>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].AlarmMode.ToString() + "</AlarmMode>");
                                            break;
                                        default:
                                            temparray = strUTF8.GetBytes("\t<AlarmMode> </AlarmMode>");
                                            break;
                                    }
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                            case SensorClass.Sensor.SensorConfig.Extension:
                            case SensorClass.Sensor.SensorConfig.HT01:
                            case SensorClass.Sensor.SensorConfig.HT02:
                            case SensorClass.Sensor.SensorConfig.HI1:
                            case SensorClass.Sensor.SensorConfig.ORB1_1:
                            case SensorClass.Sensor.SensorConfig.ORBA1:
                            case SensorClass.Sensor.SensorConfig.ORB2:
                            case SensorClass.Sensor.SensorConfig.HL01:
                                break;
                        }
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        // Enum ToString writes the member name, such as "HP04", so the file
                        // records the product configuration by name rather than by number.
                        temparray = strUTF8.GetBytes("\t<CustomConfigs>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs.ToString() + "</CustomConfigs>");                              //product type
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.HP04:
                            case SensorClass.Sensor.SensorConfig.Extension2:
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HT03:
                            case SensorClass.Sensor.SensorConfig.HI2:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    // A null or empty calibration name is stored as a single
                                    // space. The type, rules and current GUID follow as stored
                                    // values.
                                    if ((ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationName != null) && (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationName.Length > 0))
                                    {
                                        temparray = strUTF8.GetBytes("\t<ConfigCalibrationName>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationName + "</ConfigCalibrationName>");
                                    }
                                    else
                                    {
                                        temparray = strUTF8.GetBytes("\t<ConfigCalibrationName> </ConfigCalibrationName>");
                                    }
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);

                                    temparray = strUTF8.GetBytes("\t<ConfigCalibrationType>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationType.ToString() + "</ConfigCalibrationType>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);

                                    temparray = strUTF8.GetBytes("\t<ConfigCalibrationRules>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationRules.ToString() + "</ConfigCalibrationRules>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);

                                    temparray = strUTF8.GetBytes("\t<CurrentCalibrationInUse>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationGUID + "</CurrentCalibrationInUse>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                            case SensorClass.Sensor.SensorConfig.Extension:
                            case SensorClass.Sensor.SensorConfig.HT01:
                            case SensorClass.Sensor.SensorConfig.HT02:
                            case SensorClass.Sensor.SensorConfig.HI1:
                            case SensorClass.Sensor.SensorConfig.ORB1_1:
                            case SensorClass.Sensor.SensorConfig.ORBA1:
                            case SensorClass.Sensor.SensorConfig.ORB2:
                            case SensorClass.Sensor.SensorConfig.HL01:
                                break;
                        }


                        // ConfigurationData closes here. The calibration point block, if any, is a
                        // sibling of it under the root element.
                        temparray = strUTF8.GetBytes("</ConfigurationData>");               //closing config tag
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // The calibration point block is written only for these configurations.
                        // For all others the file goes straight from the configuration data to the
                        // closing root tag.
                        switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                        {
                            case SensorClass.Sensor.SensorConfig.HP04:
                            case SensorClass.Sensor.SensorConfig.Extension2:
                            case SensorClass.Sensor.SensorConfig.HM08:
                            case SensorClass.Sensor.SensorConfig.EXT1:
                            case SensorClass.Sensor.SensorConfig.EXT2:
                            case SensorClass.Sensor.SensorConfig.HT03:
                            case SensorClass.Sensor.SensorConfig.HI2:
                            case SensorClass.Sensor.SensorConfig.ORB3:
                            case SensorClass.Sensor.SensorConfig.HighTempMix:
                            case SensorClass.Sensor.SensorConfig.HighTempProbe:
                            case SensorClass.Sensor.SensorConfig.NotUsed:
                                {
                                    temparray = strUTF8.GetBytes("<CalibrationData>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);

                                    //write calibration points
                                    for (int i = 0; i < 20; i++)
                                    {
                                        // Exactly twenty points, indexes 0 to 19, are written
                                        // whatever the length of CalibrationPoints. Each becomes
                                        // an element named Point0 to Point19. An array shorter
                                        // than twenty throws inside the loop and ends in the catch
                                        // block.
                                        temparray = strUTF8.GetBytes("\t<Point" + i.ToString() + ">");
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);

                                        // Point values use ToString without ClassGlobal.Culture,
                                        // so they follow the thread's current culture at full
                                        // precision. SampleTime is the raw minute count from
                                        // midnight on 1 January 2000.
                                        temparray = strUTF8.GetBytes("\t\t<SampleTime>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].TimeStamp.ToString() + "</SampleTime>");
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);

                                        temparray = strUTF8.GetBytes("\t\t<ModeF>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Unscaled_F.ToString() + "</ModeF>");
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);

                                        temparray = strUTF8.GetBytes("\t\t<ModeA>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Unscaled_A.ToString() + "</ModeA>");
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);

                                        temparray = strUTF8.GetBytes("\t\t<ModeV>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Unscaled_V.ToString() + "</ModeV>");
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);

                                        temparray = strUTF8.GetBytes("\t\t<ModeE>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Unscaled_E.ToString() + "</ModeE>");
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);

                                        temparray = strUTF8.GetBytes("\t\t<ModeI>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Unscaled_I.ToString() + "</ModeI>");
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);

                                        // Moisture is written at full precision, and Include as
                                        // "True" or "False".
                                        temparray = strUTF8.GetBytes("\t\t<Moisture>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Moisture.ToString() + "</Moisture>");
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);

                                        temparray = strUTF8.GetBytes("\t\t<Include>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Include.ToString() + "</Include>");
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);

                                        // A null note is stored as a single space, so every point
                                        // has a Note element.
                                        if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Note != null)
                                        {
                                            temparray = strUTF8.GetBytes("\t\t<Note>" + ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CalibrationPoints[i].Note + "</Note>");
                                        }
                                        else
                                        {
                                            temparray = strUTF8.GetBytes("\t\t<Note> </Note>");
                                        }
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);

                                        // The closing tag repeats the point index so that each
                                        // point element is properly closed.
                                        temparray = strUTF8.GetBytes("\t</Point" + i.ToString() + ">");
                                        filestream.Write(temparray, 0, temparray.Length);
                                        filestream.WriteByte(0x0D);
                                        filestream.WriteByte(0x0A);
                                    }
                                    temparray = strUTF8.GetBytes("</CalibrationData>");
                                    filestream.Write(temparray, 0, temparray.Length);
                                    filestream.WriteByte(0x0D);
                                    filestream.WriteByte(0x0A);
                                    break;
                                }
                            case SensorClass.Sensor.SensorConfig.Extension:
                            case SensorClass.Sensor.SensorConfig.HT01:
                            case SensorClass.Sensor.SensorConfig.HT02:
                            case SensorClass.Sensor.SensorConfig.HI1:
                            case SensorClass.Sensor.SensorConfig.ORB1_1:
                            case SensorClass.Sensor.SensorConfig.ORBA1:
                            case SensorClass.Sensor.SensorConfig.ORB2:
                            case SensorClass.Sensor.SensorConfig.HL01:
                                break;
                        }

                        // The root tag closes the file. This success path closes the stream with
                        // the call below.
                        temparray = strUTF8.GetBytes("</DalvevioSensorBackup>");                //closing root tag followed by CR/LF to make life easier for text editors
                        filestream.Write(temparray, 0, temparray.Length);
                        filestream.WriteByte(0x0D);
                        filestream.WriteByte(0x0A);

                        // Close flushes the written bytes and releases the file. Paths that throw
                        // earlier have the stream closed and the partial file removed in catch.
                        filestream.Close();
                        filestream = null;
                    }
                }
                else
                {
                    // This message is shown when the storage root does not exist at all. No folder
                    // is created and no file is written.
                    CustomMessageBoxForm frm1 = new CustomMessageBoxForm();
                    frm1.SetupControls();
                    frm1.Show(null, rmc.GetString("LblNoDriveDescText", ClassGlobal.Culture), MessageBoxButtons.OK);
                }
            }
            catch (Exception ex)
            {
                if (filestream != null)
                {
                    try { filestream.Close(); } catch { }
                    File.Delete(@"\Hard Disk\HydroView_IV\BackupFiles\" + backupfilename);
                }
                // Any exception is shown with its message and stack trace in a plain message box,
                // and it does not propagate to the caller. The finally block still restores the
                // buttons afterwards.
                MessageBox.Show(ex.Message + "\n\r " + ex.StackTrace, "Tamsin");
            }
            finally
            {
                // The backup button's font size and localized caption are restored whether the
                // backup succeeded, timed out or threw.
                this.Invoke(ClassGlobal.ChangeControlFontSize, new object[] { btnBackupToFile, ClassGlobal.ControlFontSize });   //restore back to original
                this.Invoke(ClassGlobal.ChangeTextBox, new object[] { btnBackupToFile, rmc.GetString("BtnBackupText", ClassGlobal.Culture) });
                // Menu and Next are always turned back on. The file backup and file restore
                // buttons are turned on only when the current user has the Engineer access level.
                this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMenu, true });      //mark button as enabled
                this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnNext, true });      //mark button as enabled
                this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnBackupToFile, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });      //mark button as enabled
                this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnRestoreFromFile, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });      //mark button as enabled
                // The memory backup, memory restore and factory reset buttons come back only for
                // these configurations, and only for Engineer users. For any other configuration
                // they stay disabled, as they were set at the start of the method.
                switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                {
                    case SensorClass.Sensor.SensorConfig.HP03:
                    case SensorClass.Sensor.SensorConfig.HP04:
                    case SensorClass.Sensor.SensorConfig.Extension:
                    case SensorClass.Sensor.SensorConfig.Extension2:
                    case SensorClass.Sensor.SensorConfig.HM07:
                    case SensorClass.Sensor.SensorConfig.HM08:
                    case SensorClass.Sensor.SensorConfig.EXT1:
                    case SensorClass.Sensor.SensorConfig.EXT2:
                    case SensorClass.Sensor.SensorConfig.HT02:
                    case SensorClass.Sensor.SensorConfig.HT03:
                    case SensorClass.Sensor.SensorConfig.HI1:
                    case SensorClass.Sensor.SensorConfig.HI2:
                    case SensorClass.Sensor.SensorConfig.ORB2:
                    case SensorClass.Sensor.SensorConfig.ORB3:
                    case SensorClass.Sensor.SensorConfig.HighTempMix:
                    case SensorClass.Sensor.SensorConfig.HighTempProbe:
                    case SensorClass.Sensor.SensorConfig.NotUsed:
                        {
                            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnBackupToMemory, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });      //mark button as enabled
                            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnRestoreFromMemory, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });      //mark button as enabled
                            this.Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnResetFactory, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer) });      //mark button as enabled
                            break;
                        }
                }
            }
        }
    }
}
