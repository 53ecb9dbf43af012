/*
 * Drives one sensor-setup page that either flashes a firmware image onto the selected sensor or
 * reads its event history into a tab-separated UTF-16 text report on the storage card. The button
 * handlers gather input first. The upgrade handler lists candidate files through SelectFiles and
 * stores the chosen name in upgradefilename, and the event-log handler stores a typed name in
 * eventlogfilename. Each handler then calls the worker that reads that field. Both workers run on
 * the UI thread, disable the page buttons, talk to the sensor through the shared SensorComms
 * request queue, poll its completion counters with Thread.Sleep, and restore the buttons in a
 * finally block. The sensor acted on is always ClassGlobal.SensorList[ClassGlobal.ConfigSensor].
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Threading;
using System.Diagnostics;

using Ionic.Zip;

using CustomControls;
using SensorClass;
using HydroView_IV.Classes;
using HydroLinkProtocol;

namespace HydroView_IV
{
    public partial class Sensor0aForm : Form
    {
        #region Variable Declarations

        /// <summary>
        /// One decoded event-log record. EventLogSensor fills it from up to six space-separated
        /// numbers read back from the sensor and keeps it only when ResetCount is above zero.
        /// </summary>
        private struct _EventLogItem
        {
            /// <summary>
            /// Minutes value from the first field. TimeStamp is derived from it, and the report
            /// uses it to find where the stored order wraps.
            /// </summary>
            public long MinutesRun;
            /// <summary>
            /// MinutesRun split into days, hours and minutes, e.g. 3000 minutes becomes 2 days
            /// 02:00:00.
            /// </summary>
            public TimeSpan TimeStamp;
            /// <summary>
            /// Flag word. The report prints bits 15 down to 4 as twelve 0/1 columns, and bits 0 to
            /// 3 are not shown.
            /// </summary>
            public uint EventDetails;
            public int CorruptCount;
            public int FlashWrites;
            /// <summary>
            /// Records with zero here are dropped. A change between consecutive printed rows also
            /// makes the reset cause appear on that row.
            /// </summary>
            public int ResetCount;
            /// <summary>
            /// Compared with the Sensor.RESETFLAG values, and any value not matched prints as the
            /// power-up text.
            /// </summary>
            public int ResetCause;
        }

        /// <summary>
        /// Report file name typed by the user in btnEventLog_Click. EventLogSensor appends .txt
        /// when it has no dot and places it in the EventLogFiles folder.
        /// </summary>
        private string eventlogfilename;
        /// <summary>
        /// Set to a bare file name picked in btnUpgrade_Click. UpgradeSensor then overwrites it
        /// with either the full path under FirmwareFiles or the name of the archive entry it
        /// extracted.
        /// </summary>
        private string upgradefilename;

        #endregion

        #region Procedures

        #region SetupControls
        /// <summary>
        /// Applies the shared colours, font and localised captions, then gates the buttons by user
        /// level. Upgrading needs the Engineer level. The event log needs a selected sensor whose
        /// CustomConfigs is in the listed set and a user other than Operator.
        /// </summary>
        public void SetupControls()
        {
            ResourceManager LangRes1 = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager LangRes2 = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager LangRes3 = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmMainMenu.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager LangRes4 = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu2.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager LangRes5 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings", Assembly.GetExecutingAssembly());
            
            BackColor = ClassGlobal.FormColour;
            if(ClassGlobal.RunningCE) Cursor.Hide();

            // The Title Box
            tbTitle.BackColor = this.BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName,ClassGlobal.ControlFontSize,FontStyle.Regular);
            // The title joins two localised strings from different resource sets, the firmware
            // group caption and the event-log caption, with " / " between them.
            tbTitle.Text = LangRes5.GetString("GBFirmwareText",ClassGlobal.Culture) + " / " + LangRes4.GetString("BtnEventLogText",ClassGlobal.Culture);
            // Marks this page as page 2 of 3; btnNext continues to ClassGlobal.Sensor0b.
            tbTitle.PageNumber = 2;
            tbTitle.PageCount = 3;

            // The Menu Button
            btnMenu.Font = new Font(ClassGlobal.ControlFontName,ClassGlobal.ControlFontSize,FontStyle.Regular);
            btnMenu.Text = LangRes1.GetString("BtnMenuText",ClassGlobal.Culture);
            btnMenu.MainColour = ClassGlobal.ButtonColour;
            btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = this.BackColor;
            btnMenu.BaseColor = this.BackColor;
            btnMenu.ForeColor = ClassGlobal.ButtonFontColour;

            // The Next Button
            btnNext.Font = new Font(ClassGlobal.ControlFontName,ClassGlobal.ControlFontSize,FontStyle.Regular);
            btnNext.Text = LangRes1.GetString("BtnNextText",ClassGlobal.Culture);
            btnNext.MainColour = ClassGlobal.ButtonColour;
            btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = this.BackColor;
            btnNext.BaseColor = this.BackColor;
            btnNext.ForeColor = ClassGlobal.ButtonFontColour;

            // The Upgrade Button
            btnUpgrade.Font = new Font(ClassGlobal.ControlFontName,ClassGlobal.ControlFontSize,FontStyle.Regular);
            // The upgrade caption comes from the BtnTaskManagerText resource, and UpgradeSensor
            // puts the same string back after its percentage display.
            btnUpgrade.Text = LangRes4.GetString("BtnTaskManagerText",ClassGlobal.Culture);
            btnUpgrade.MainColour = ClassGlobal.FunctionButtonColour;
            btnUpgrade.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnUpgrade.ForeColor = ClassGlobal.ButtonFontColour;
            btnUpgrade.BaseColor = this.BackColor;
            btnUpgrade.BackColor = this.BackColor;
            // Only Engineer users may flash firmware, and UpgradeSensor reapplies this rule when
            // it re-enables the button.
            btnUpgrade.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            // The Event Log Button
            btnEventLog.Font = new Font(ClassGlobal.ControlFontName,ClassGlobal.ControlFontSize,FontStyle.Regular);
            btnEventLog.Text = LangRes4.GetString("BtnEventLogText",ClassGlobal.Culture);
            btnEventLog.MainColour = ClassGlobal.FunctionButtonColour;
            btnEventLog.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnEventLog.ForeColor = ClassGlobal.ButtonFontColour;
            btnEventLog.BaseColor = this.BackColor;
            btnEventLog.BackColor = this.BackColor;
            
            // A negative ConfigSensor cannot index SensorList, so the event log stays disabled in
            // that case.
            if (ClassGlobal.ConfigSensor > -1)
            {
                // Only the configurations listed below offer the event log, and on those it is
                // open to every level except Operator.
                switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                {
                    case Sensor.SensorConfig.TSensorDataAccessExportMode :
                    case Sensor.SensorConfig.TSensorDataAccessVmeterMode :
                    case Sensor.SensorConfig.TSensorBeamEmitterRF :
                    case Sensor.SensorConfig.TSensorBeamEmitterNT:
                    case Sensor.SensorConfig.TPenetratorEmitterRF :
                    case Sensor.SensorConfig.TPenetratorEmitterRF_10V :
                    case Sensor.SensorConfig.TPenetratorEmitterNT_10V :
                    case Sensor.SensorConfig.TPenetratorEmitterNT:
                    case Sensor.SensorConfig.T700EmitterRF:
                    case Sensor.SensorConfig.T700EmitterNT:
                    case Sensor.SensorConfig.TPenetratorEmitterRF_5V_10V:
                        btnEventLog.Enabled = (ClassGlobal.CurrentUser != ClassGlobal.AccessLevel.Operator);
                        break;
                    default:
                        btnEventLog.Enabled = false;
                        break;
                }
            }
            else
            {
                btnEventLog.Enabled = false;
            }
        }
        #endregion

        #region SelectFiles
        /// <summary>
        /// Returns the bare names of files in \Hard Disk\&lt;PathName&gt;. It keeps names that end
        /// with Extension (case-insensitive), or, when Extension is empty, paths with no dot at
        /// all. A missing card or folder shows a message and yields an empty array, and any
        /// exception is shown and also yields an empty array, so callers never receive null.
        /// </summary>
        private string[] SelectFiles(string PathName,string Extension)
        {
            string[] Files;
            string PosName;
            int Index2;
            int Index;
            List<string> FileNames = new List<string>();
            ResourceManager LangRes = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());

            //Find the files in the current directory and add to FileName array
            try
            {
                // The storage card is expected to appear as the \Hard Disk folder, and every path
                // here is rooted there.
                if (Directory.Exists("\\Hard Disk"))
                {
                    if (Directory.Exists("\\Hard Disk\\" + PathName))
                    {
                        FileNames.Clear();
                        Files = Directory.GetFiles("\\Hard Disk\\" + PathName);
                        for (Index = 0; Index < Files.Length; Index++)
                        {
                            // Suffix test on the upper-cased full path, e.g. \Hard
                            // Disk\HydroView_IV\FirmwareFiles\A.ZIP passes for Extension "zip".
                            if (Extension != "")
                            {
                                if (Files[Index].ToUpper().EndsWith(Extension.ToUpper()))
                                {
                                    // Everything after the last folder separator is the file name: for
                                    // ...\FirmwareFiles\A.ZIP, Index2 points at that backslash and
                                    // the Substring returns A.ZIP.
                                    Index2 = Files[Index].LastIndexOf(Path.DirectorySeparatorChar);
                                    PosName = Files[Index].Substring(Index2 + 1, Files[Index].Length - Index2 - 1);
                                    FileNames.Add(PosName);
                                }
                            }
                            else
                            {
                                // Contains checks the whole path, so this works as a no-extension
                                // test only while the folder path itself has no dot, as
                                // HydroView_IV\FirmwareFiles does.
                                if (!Files[Index].Contains("."))
                                {
                                    Index2 = Files[Index].LastIndexOf(Path.DirectorySeparatorChar);
                                    PosName = Files[Index].Substring(Index2 + 1, Files[Index].Length - Index2 - 1);
                                    FileNames.Add(PosName);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A missing folder and a missing card show different messages, but both
                        // fall through to return an empty array.
                        ClassGlobal.CustomMessageBox.Show(this, LangRes.GetString("NoFileFoundText", ClassGlobal.Culture), MessageBoxButtons.OK);
                    }
                }
                else
                {
                    ClassGlobal.CustomMessageBox.Show(this, LangRes.GetString("LblNoDriveDescText", ClassGlobal.Culture), MessageBoxButtons.OK);
                }

                // Copied into an array by hand; an empty list gives a zero-length array, which
                // btnUpgrade_Click relies on when it adds the lengths.
                string[] returnFileNames = new string[FileNames.Count]; 
                for (int i = 0; i < FileNames.Count; i++)
                {
                    returnFileNames[i] = FileNames[i];
                }
                return returnFileNames;
            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, "Maribel");
                return new string[0]; 
            }
        }
        #endregion

        #region UpgradeSensor
        /// <summary>
        /// Accepts an archive entry name only if it is non-empty, has no leading slash or
        /// backslash, has no colon, is not rooted and has no ".." segment. For example,
        /// fw/ABC123.rom passes, while fw/../ABC123.rom and C:/x.rom fail. UpgradeSensor extracts
        /// only entries that pass.
        /// </summary>
        private static bool IsEntryInsideBase(string entryName)
        {
            if (String.IsNullOrEmpty(entryName)) return false;
            if (entryName.StartsWith("/") || entryName.StartsWith("\\") || entryName.IndexOf(':') > -1 || Path.IsPathRooted(entryName)) return false;
            foreach (string part in entryName.Split('/', '\\'))
            {
                if (part == "..") return false;
            }
            return true;
        }

        /// <summary>
        /// Flashes the file named in upgradefilename onto the selected sensor in 128-byte blocks. A
        /// .zip is opened first and its matching entry extracted. A .rom image is sent whole after
        /// one confirmation. Any other file is a container whose text header lists images, and one
        /// is chosen by the sensor's first six firmware-version characters or by the user.
        /// Afterwards the version and checksum are re-read, and if either answered, the
        /// configuration is reloaded. It must run after btnUpgrade_Click has set upgradefilename.
        /// </summary>
        private void UpgradeSensor()
        {
            string LineRead;
            string StrVersion;
            // Used as the 128-byte block buffer; the container path swaps it for a one-byte
            // scanner before the transfer recreates it.
            byte[] TempRead = new byte[128];
            // Stays null when the user declines a .rom or no container image is chosen, which
            // skips the transfer block while the version refresh below still runs.
            FileStream strFile2 = null;
            StreamReader strFile = null;
            System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding(true);
            int Address;
            int Line;
            int EndLine;
            int LastRequests;
            uint SaveTimeOut;
            int RetryCount;
            int RetryCounter;
            bool Retried;
            ResourceManager LangRes = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager LangRes4 = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu2.LanguageStrings", Assembly.GetExecutingAssembly());

            List<string> FirmwareSIDs = new List<string>();
            // The version and checksum checked after the transfer are read back from this same
            // object once the queued status requests complete.
            Sensor TempSensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];

            // The buttons are disabled and the form repainted before the long blocking work,
            // because nothing else repaints while this method holds the UI thread except the
            // explicit Refresh calls.
            btnMenu.Enabled = false;
            btnNext.Enabled = false;
            btnUpgrade.Enabled = false;
            btnEventLog.Enabled = false;
            Refresh();
            // Sets the shared SensorComms pause flag for the flash; it is cleared after the
            // transfer block below and again in the finally block.
            SensorComms.CommsPaused = true;
            try
            {
                // The test ignores case: names ending in .zip in any case are opened as
                // archives, and any other name is taken as a path under FirmwareFiles.
                if (upgradefilename.ToUpper().EndsWith(".ZIP"))
                {
                    using (ZipFile zip = ZipFile.Read("\\Hard Disk\\HydroView_IV\\FirmwareFiles\\" + upgradefilename))
                    {
                        foreach (ZipEntry e in zip)
                        {
                            // An entry is extracted when its name passes IsEntryInsideBase and
                            // contains the first six characters of the sensor's firmware version.
                            // With several matches the last one wins, because upgradefilename is
                            // overwritten each time. A firmware version shorter than six
                            // characters makes Substring throw into the outer catch.
                            if (IsEntryInsideBase(e.FileName) && e.FileName.IndexOf(TempSensor.FirmwareVersion.Substring(0, 6)) > -1)
                            {
                                e.Extract(ExtractExistingFileAction.OverwriteSilently);
                                // From here upgradefilename holds the entry name as stored in the
                                // archive, with no folder prefix, and it is opened by that name
                                // below.
                                upgradefilename = e.FileName;
                            }
                        }
                    }
                }
                else
                {
                    upgradefilename = "\\Hard Disk\\HydroView_IV\\FirmwareFiles\\" + upgradefilename;
                }

                // A .ROM or .rom file is a single image sent from its first byte, and its length
                // decides how many 128-byte blocks go out.
                if (upgradefilename.EndsWith(".ROM") || upgradefilename.EndsWith(".rom"))
                {
                    // Derives the version shown to the user from the name. For example,
                    // fw/ABC123.Upgrade.rom becomes ABC123.Upgrade.rom after the last "/",
                    // ABC123.Upgrade after the extension is cut, and ABC123 after ".Upgrade" is
                    // cut.
                    StrVersion = upgradefilename;
                    if (upgradefilename.LastIndexOf('/') > -1) StrVersion = upgradefilename.Substring(upgradefilename.LastIndexOf('/') + 1);
                    if (StrVersion.LastIndexOf('.') > -1) StrVersion = StrVersion.Substring(0, StrVersion.LastIndexOf('.'));
                    if (StrVersion.LastIndexOf(".Upgrade") > -1) StrVersion = StrVersion.Substring(0, StrVersion.LastIndexOf(".Upgrade"));
                    if (ClassGlobal.CustomMessageBox.Show(this, LangRes.GetString("UpgradeSensorToText", ClassGlobal.Culture) + " " + StrVersion + "?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        Refresh();
                        FileInfo strInfo = new FileInfo(upgradefilename);
                        // Counts whole 128-byte blocks only: a 65536-byte file gives 512, and a
                        // trailing part block shorter than 128 bytes is not counted.
                        EndLine = (int)(strInfo.Length / 128);

                        strFile2 = new FileStream(upgradefilename, FileMode.Open, FileAccess.Read);
                        btnUpgrade.Text = "0%";
                        btnUpgrade.Font = new Font(btnUpgrade.Font.Name, 24, btnUpgrade.Font.Style);
                        Line = -1;    // No line selected yet, see if our sensor's on the list
                    }
                    else
                    {
                        // EndLine of 0 with strFile2 left null means nothing is written.
                        EndLine = 0;
                        Refresh();
                    }
                }
                else
                {
                    // Any other file starts with a text header of image lines that ends in a line
                    // that is just "@", with the binary images after it.
                    strFile = new StreamReader(upgradefilename, enc);
                    // Every image in this container format is sent as 512 blocks of 128 bytes,
                    // 65536 bytes in all.
                    EndLine = 512;
                    LineRead = "";
                    Line = -1;    // No line selected yet, see if our sensor's on the list

                    // The header must end with a line that is exactly "@". Without one, ReadLine
                    // reaches end of file and returns null, and the Length access throws into the
                    // outer catch. Lines shorter than six characters, including "@", are not
                    // listed.
                    while (LineRead != "@")
                    {
                        LineRead = strFile.ReadLine();
                        if (LineRead.Length >= 6) FirmwareSIDs.Add(LineRead.Substring(0, 6));
                    }

                    if (FirmwareSIDs.Contains(TempSensor.FirmwareVersion.Substring(0, 6)))
                    {
                        Line = FirmwareSIDs.IndexOf(TempSensor.FirmwareVersion.Substring(0, 6)) + 1;
                    }
                    else if (TempSensor.FirmwareVersion.Contains("HS"))
                    {
                        // For a version containing "HS" that is not in the header, only a
                        // not-found message is shown and no manual choice is offered. Line stays
                        // -1, so nothing is written.
                        ClassGlobal.CustomMessageBox.Show(this,LangRes.GetString("FirmwareNotFoundText",ClassGlobal.Culture),MessageBoxButtons.OK);
                    }
                    else if (ClassGlobal.CustomMessageBox.Show(this,LangRes.GetString("SelectFirmwareVersionText",ClassGlobal.Culture),FirmwareSIDs.ToArray(),out LineRead) == DialogResult.OK)
                    {
                        // The user picks an ID from the header list; Cancel leaves Line at -1.
                        // LineRead is reused here as the dialog's out value.
                        Line = FirmwareSIDs.IndexOf(LineRead) + 1;
                    }

                    // If found, get the Start Address for the selected firmware
                    if (Line > 0)
                    {
                        // Rewinding the base stream alone would not reset a StreamReader that has
                        // buffered ahead; DiscardBufferedData makes the next ReadLine start again
                        // at byte 0.
                        strFile.BaseStream.Position = 0;
                        strFile.DiscardBufferedData();
                        // Reads Line lines, so LineRead ends up holding the selected header line,
                        // e.g. the third line when Line is 3.
                        for (Address = 0; Address < Line; Address++)
                        {
                            LineRead = strFile.ReadLine();
                        }
                        // The text reader is closed and the file reopened as a raw FileStream,
                        // because the image data after the header has to be read as bytes rather
                        // than decoded text.
                        strFile.Close();
                        strFile2 = new FileStream(upgradefilename, FileMode.Open, FileAccess.Read);
                        // The shown version is the 12 characters starting at index 7 of the header
                        // line, cut to 11 when they contain "#". The line must be at least 19
                        // characters long, or Substring throws.
                        StrVersion = LineRead.Substring(7, 12);
                        if (StrVersion.Contains("#")) StrVersion = StrVersion.Substring(0, 11);

                        if (ClassGlobal.CustomMessageBox.Show(this, LangRes.GetString("UpgradeSensorToText", ClassGlobal.Culture) + " " + StrVersion + "?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            Refresh();
                            btnUpgrade.Text = "0%";
                            btnUpgrade.Font = new Font(btnUpgrade.Font.Name, 24, btnUpgrade.Font.Style);
                            TempRead = new byte[1];
                            // Scans one byte at a time to the first byte equal to 64, the code of
                            // "@", then skips the two bytes after it, so reading continues at the
                            // first image.
                            strFile2.Read(TempRead, 0, 1);
                            while (TempRead[0] != 64)
                            {
                                strFile2.Read(TempRead, 0, 1);
                            }
                            strFile2.ReadByte();
                            strFile2.ReadByte();
                            if (Line > 1)
                            {
                                byte[] NullBytes = new byte[(0x10002 * (Line - 1))];
                                strFile2.Read(NullBytes, 0, NullBytes.Length);
                            }
                        }
                        else
                        {
                            // Declining sets EndLine to 0. strFile2 is already open, so the
                            // transfer loop runs no iterations, but the version refresh still
                            // follows.
                            EndLine = 0;
                        }
                    }
                }
                
                //Transfer image to flash
                string StrTemp;
                // A fresh 128-byte buffer for the block loop, replacing the one-byte scanner used
                // above.
                TempRead = new byte[128];

                // Wait until all pending requests are over
                while (SensorComms.RequestsPending > 0) Thread.Sleep(150);

                // The transfer runs only when an image stream was opened; the wait for pending
                // requests just above runs either way, polling every 150 ms.
                if (strFile2 != null)
                {
                    // The sensor timeout is shortened to 1000 for the block writes and put back
                    // afterwards.
                    SaveTimeOut = TempSensor.TimeOut;
                    TempSensor.TimeOut = 1000;
                    Address = 0;
                    RetryCounter = 0;
                    Retried = false;
                    StrTemp = "";
                        
                    // Address is the block number passed to PrivateWriteFlash, counting from 0 to
                    // EndLine - 1.
                    while (Address < EndLine)
                    {
                        // On a retry the block already read is sent again instead of reading the
                        // next 128 bytes.
                        if (!Retried)
                        {
                            strFile2.Read(TempRead, 0, 128);
                            StrTemp = "";
                            // Converts each byte to the char with the same code, 0 to 255, so the
                            // string carries the raw block at one char per byte.
                            for( int NewIndex = 0; NewIndex < TempRead.Length ; StrTemp = StrTemp + Convert.ToChar(TempRead[NewIndex++]));
                        }
                        // Each block gets up to five failed writes. After the fifth failure the
                        // transfer ends with that block unwritten.
                        if (RetryCounter < 5)
                        {
                            if (TempSensor.PrivateWriteFlash(Address, StrTemp) == Sensor.HS_STATUS.OK)
                            {
                                Retried = false;
                                Address++;
                                RetryCounter = 0;
                            }
                            else
                            {
                                Retried = true;
                                RetryCounter++;
                            }
                        }
                        else
                        {
                            break;
                        }
                        // Integer percentage, e.g. block 256 of 512 gives 50%. The button is
                        // redrawn only when the text changes, so about a hundred repaints happen
                        // at most. EndLine is above zero here, because the loop only runs while
                        // Address < EndLine.
                        if (btnUpgrade.Text != (100 * Address / EndLine).ToString("F0") + "%")
                        {
                            btnUpgrade.Text = (100 * Address / EndLine).ToString("F0") + "%";
                            btnUpgrade.Refresh();
                        }
                    }
                    // The stream is closed whether or not any block was sent.
                    strFile2.Close();
                    TempSensor.TimeOut = SaveTimeOut;
                    // A transfer that ended early gets no finishing call, and the sensor's error
                    // is shown.
                    if (Address < EndLine) throw new Exception(TempSensor.ErrorText);

                    // The finishing call and the four-second pause only follow a transfer that had
                    // blocks to send.
                    if (EndLine > 0)
                    {
                        TempSensor.TimeOut = SaveTimeOut;

                        // Called once after all blocks with this fixed text argument, and the 4000
                        // ms sleep follows before any status request is queued.
                        TempSensor.PrivateUpdateFlash("HANG ON EVERYBODY");
                        Thread.Sleep(4000);
                    }
                    // Comms resume here, so the status requests below go through the normal queue.
                    SensorComms.CommsPaused = false;
                }
                SensorComms.CommsPaused = false;

                // Snapshot of completed plus pending requests. Once RequestsComplete reaches this
                // plus 2, both requests queued next have completed, e.g. 40 complete and 1 pending
                // give a target of 43.
                LastRequests = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                SensorComms.AddRequest(TempSensor, HydroLink.MessageType.Status, Sensor.Parameter.FirmwareVersion, "");
                SensorComms.AddRequest(TempSensor, HydroLink.MessageType.Status, Sensor.Parameter.FirmwareChecksum, "");

                // Waits at most 30 × 100 ms = 3 s; on timeout, whatever values TempSensor already
                // holds are used.
                RetryCount = 30;
                while ((RetryCount > 0) && (SensorComms.RequestsComplete < LastRequests + 2))
                {
                    RetryCount--;
                    Thread.Sleep(100);
                }

                // A value of -99 in either field is treated as no answer, and one more attempt is
                // made after a 2 s pause with the same 3 s wait.
                if (TempSensor.FirmwareVersion == "-99" || TempSensor.FirmwareChecksum == "-99")
                {
                    Thread.Sleep(2000);
                    LastRequests = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                    SensorComms.AddRequest(TempSensor, HydroLink.MessageType.Status, Sensor.Parameter.FirmwareVersion, "");
                    SensorComms.AddRequest(TempSensor, HydroLink.MessageType.Status, Sensor.Parameter.FirmwareChecksum, "");

                    RetryCount = 30;
                    while ((RetryCount > 0) && (SensorComms.RequestsComplete < LastRequests + 2))
                    {
                        RetryCount--;
                        Thread.Sleep(100);
                    }
                }

                // The configuration is reread when at least one of the two values is not -99.
                if (TempSensor.FirmwareVersion != "-99" || TempSensor.FirmwareChecksum != "-99")
                {
                    ClassGlobal.Sensor0.ReadSensorConfig();
                }

                // Re-enables the buttons and gives the upgrade button back its normal font and
                // caption, which the percentage display replaced.
                btnMenu.Enabled = true;
                btnNext.Enabled = true;
                btnUpgrade.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                btnUpgrade.Font = new Font(btnUpgrade.Font.Name, ClassGlobal.ControlFontSize, btnUpgrade.Font.Style);
                btnUpgrade.Text = LangRes4.GetString("BtnTaskManagerText",ClassGlobal.Culture);
            }
            catch (Exception Ex)
            {
                // Any exception, from a missing file to a Substring on a short header line, ends
                // the upgrade here with its message shown, and the finally block still re-enables
                // the page.
                ClassGlobal.CustomMessageBox.Show(this, "Corwin : " + Ex.Message, MessageBoxButtons.OK);
            }
            finally
            {
                SensorComms.CommsPaused = false;
                if (strFile != null) strFile.Close();
                if (strFile2 != null) strFile2.Close();
                btnMenu.Enabled = true;
                btnNext.Enabled = true;
                btnUpgrade.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                btnUpgrade.Font = new Font(btnUpgrade.Font.Name, ClassGlobal.ControlFontSize, btnUpgrade.Font.Style);
                btnUpgrade.Text = LangRes4.GetString("BtnTaskManagerText",ClassGlobal.Culture);
                // After an upgrade, the event log is re-enabled only for Engineer users and only
                // for the configurations listed here.
                switch (TempSensor.CustomConfigs)
                {
                    case Sensor.SensorConfig.TSensorDataAccessExportMode:
                    case Sensor.SensorConfig.TSensorDataAccessVmeterMode:
                    case Sensor.SensorConfig.TSensorBeamEmitterRF:
                    case Sensor.SensorConfig.TSensorBeamEmitterNT:
                    case Sensor.SensorConfig.TPenetratorEmitterRF:
                    case Sensor.SensorConfig.TPenetratorEmitterRF_10V:
                    case Sensor.SensorConfig.TPenetratorEmitterNT_10V:
                    case Sensor.SensorConfig.TPenetratorEmitterNT:
                    case Sensor.SensorConfig.T700EmitterRF:
                    case Sensor.SensorConfig.T700EmitterNT:
                    case Sensor.SensorConfig.TPenetratorEmitterRF_5V_10V :
                        btnEventLog.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        break;
                    default:
                        btnEventLog.Enabled = false;
                        break;
                }

            }
        }
        #endregion

        #region EventLogSensor
        /// <summary>
        /// Requests event-log records 1 to 48 from the selected sensor one at a time and keeps
        /// those with a non-zero reset count. It writes them under a fixed legend and column header
        /// to \Hard Disk\HydroView_IV\EventLogFiles\&lt;eventlogfilename&gt; as tab-separated
        /// UTF-16 text. Rows start at the last point where MinutesRun drops and wrap around. A
        /// field is printed only when it differs from the row before. It must run after
        /// btnEventLog_Click has set eventlogfilename.
        /// </summary>
        private void EventLogSensor()
        {
            int EventRecordCount;
            int FirstEvent;
            int PrevEvent,ThisEvent;
            // Number of records requested. The progress text is record × 2, so 48 records show 2%
            // to 96%.
            const int MaxRecordCount = 48;
            long TempTimeStamp;
            int TempDays;
            int TempHours;
            string[] GetList;
            _EventLogItem TempItem;
            List<_EventLogItem> ItemList = new List<_EventLogItem>();
            FileStream FileSave;
            string FileName;
            // Little-endian UTF-16, so every line break below is written as the byte pairs 13, 0
            // and 10, 0, which are CR and LF in this encoding.
            UnicodeEncoding ESave = new UnicodeEncoding(false, true);   // Store As Unicode - Can use standard viewers
            byte[] EventBytes;

            ResourceManager LangRes = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.EventLog.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager LangRes2 = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager LangRes3 = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu2.LanguageStrings", Assembly.GetExecutingAssembly());

            try
            {
                btnMenu.Enabled = false;
                btnNext.Enabled = false;
                btnUpgrade.Enabled = false;
                btnEventLog.Enabled = false;
                // Everything needs the \Hard Disk folder; without it only a message is shown and
                // the sensor is not queried.
                if (Directory.Exists("\\Hard Disk"))
                {
                    if (!Directory.Exists("\\Hard Disk\\HydroView_IV\\EventLogFiles")) Directory.CreateDirectory("\\Hard Disk\\HydroView_IV\\EventLogFiles");
                    // A name with no dot gets .txt, e.g. ABC becomes ABC.txt, while a name
                    // containing any dot is kept as typed.
                    if (!eventlogfilename.Contains(".")) eventlogfilename += ".txt";
                    FileName = "\\Hard Disk\\HydroView_IV\\EventLogFiles\\" + eventlogfilename;
                    // Any old report is deleted first, because File.OpenWrite below does not
                    // truncate, and a shorter new report would otherwise keep the old file's tail.
                    if (File.Exists(FileName)) File.Delete(FileName);
                    // If \Hard Disk was created less than two seconds ago, the method shows the
                    // no-drive message and returns without querying the sensor. It first removes
                    // EventLogFiles, then HydroView_IV, then \Hard Disk. Innermost goes first
                    // because Directory.Delete without the recursive flag only removes empty
                    // folders.
                    if (Directory.GetCreationTime("\\Hard Disk").AddSeconds(2) > DateTime.Now)
                    {
                        CustomMessageBoxForm TempBox = new CustomMessageBoxForm();
                        TempBox.SetupControls();
                        TempBox.Show(null, LangRes2.GetString("LblNoDriveDescText", ClassGlobal.Culture), MessageBoxButtons.OK);
                        Directory.Delete("\\Hard Disk\\HydroView_IV\\EventLogFiles");
                        Directory.Delete("\\Hard Disk\\HydroView_IV");
                        Directory.Delete("\\Hard Disk");
                        return;
                    }
                    Sensor TempSensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                    // The button shows progress in a larger font until the finally block restores
                    // it.
                    btnEventLog.Font = new Font(btnEventLog.Font.Name, 24, btnEventLog.Font.Style);

                    for (EventRecordCount = 1; EventRecordCount < MaxRecordCount+1; EventRecordCount++)
                    {
                        btnEventLog.Text = (EventRecordCount * 2).ToString() + "%";
                        btnEventLog.Refresh();

                        // Snapshot taken so that RequestsComplete reaching this plus 1 means the
                        // event-log request just queued has completed.
                        int LastRequests = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                        // The record number is sent as text, "1" to "48".
                        SensorComms.AddRequest(TempSensor,HydroLink.MessageType.Status,Sensor.Parameter.SIDEventLog,EventRecordCount.ToString());

                        // Each record gets at most 25 × 100 ms = 2.5 s before it is skipped.
                        int RetryCount = 25;
                        while ((SensorComms.RequestsComplete < LastRequests+1) && (RetryCount > 0))
                        {
                            Thread.Sleep(100);
                            RetryCount--;
                        }

                        // RetryCount still above 0 means the completion count was reached in time;
                        // otherwise no data is read for this record.
                        if (RetryCount > 0)
                        {
                            try
                            {
                                // A parse failure in any field throws before the Add, so that
                                // record is dropped and the loop goes on to the next one.
                                TempItem = new _EventLogItem();
                                // The space-separated fields are taken as minutes, flags, corrupt
                                // count, flash writes, reset count and reset cause, in that order,
                                // and missing trailing fields stay 0.
                                GetList = TempSensor.EventLogEvent.Split(' ');
                                if (GetList.Length > 0)
                                {
                                    // Parsed as a 32-bit int before widening to long, so a value
                                    // outside the int range throws and the record is skipped.
                                    TempItem.MinutesRun = Convert.ToInt32(GetList[0]);
                                    TempTimeStamp = TempItem.MinutesRun;
                                    // For example, 3000 minutes gives 50 hours, which splits into
                                    // 2 days with 2 hours left over and 0 minutes, a TimeSpan of
                                    // 2.02:00:00.
                                    TempHours = (int)(TempTimeStamp / 60);

                                    TempDays = TempHours / 24;
                                    TempHours = TempHours % 24;
                                    TempItem.TimeStamp = new TimeSpan(TempDays, TempHours, (int)(TempTimeStamp % 60), 0, 0);
                                }
                                // Parsed as signed and cast to uint, so a negative field keeps its
                                // bit pattern, e.g. -1 sets all 32 bits.
                                if (GetList.Length > 1) TempItem.EventDetails = (uint)Convert.ToInt32(GetList[1]);
                                if (GetList.Length > 2) TempItem.CorruptCount = Convert.ToInt32(GetList[2]);
                                if (GetList.Length > 3) TempItem.FlashWrites = Convert.ToInt32(GetList[3]);
                                if (GetList.Length > 4) TempItem.ResetCount = Convert.ToInt32(GetList[4]);
                                if (GetList.Length > 5) TempItem.ResetCause = Convert.ToInt32(GetList[5]);

                                // Only records with a reset count above 0 reach the report.
                                if (TempItem.ResetCount > 0)
                                {
                                    ItemList.Add(TempItem);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    
                    // Opened only after all 48 requests, so a sensor that answered none of them
                    // still yields a report with headers only.
                    FileSave = File.OpenWrite(FileName);

                    try
                    {
                        // Header block: banner, program version and banner, each followed by a
                        // line break, then a blank line.
                        EventBytes = ESave.GetBytes("#===========================================#");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);
                        EventBytes = ESave.GetBytes("HydroView IV : " + ClassGlobal.HydroViewVersion);
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);
                        EventBytes = ESave.GetBytes("#===========================================#");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);

                        // "g" is the culture's short date plus short time pattern.
                        EventBytes = ESave.GetBytes(DateTime.Now.ToString("g",ClassGlobal.Culture));
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);
                        // Sensor name and ID separated by a tab, followed by a blank line.
                        EventBytes = ESave.GetBytes(TempSensor.SensorName + "\t" + TempSensor.ID);
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);

                        // Legend with one line per flag column, each a letter and then its
                        // localised meaning, in the same order as the twelve flag columns below. H
                        // and C each appear twice, for the sensor and the material temperature.
                        EventBytes = ESave.GetBytes("\tI  :\t");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes(LangRes.GetString("DataInvalidText",ClassGlobal.Culture));
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);

                        EventBytes = ESave.GetBytes("\tU  :\t");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes(LangRes.GetString("DataUnreliableText",ClassGlobal.Culture));
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);

                        EventBytes = ESave.GetBytes("\tO  :\t");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes(LangRes.GetString("AnalogueOffscaleText",ClassGlobal.Culture));
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);

                        EventBytes = ESave.GetBytes("\tH  :\t");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes(LangRes.GetString("SensorTooHotText",ClassGlobal.Culture));
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);

                        EventBytes = ESave.GetBytes("\tC  :\t");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes(LangRes.GetString("SensorTooColdText",ClassGlobal.Culture));
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);

                        EventBytes = ESave.GetBytes("\tA  :\t");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes(LangRes.GetString("AutoTrackStableText",ClassGlobal.Culture));
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);

                        EventBytes = ESave.GetBytes("\tH  :\t");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes(LangRes.GetString("MaterialTooHotText",ClassGlobal.Culture));
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);

                        EventBytes = ESave.GetBytes("\tC  :\t");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes(LangRes.GetString("MaterialTooColdText",ClassGlobal.Culture));
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);

                        EventBytes = ESave.GetBytes("\tR  :\t");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes(LangRes.GetString("UnscaledCalRangeText",ClassGlobal.Culture));
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);

                        EventBytes = ESave.GetBytes("\tF  :\t");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes(LangRes.GetString("FreqCalRangeText",ClassGlobal.Culture));
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);

                        EventBytes = ESave.GetBytes("\tV  :\t");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes(LangRes.GetString("SupplyErrorText",ClassGlobal.Culture));
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);

                        EventBytes = ESave.GetBytes("\tRF :\t");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes(LangRes.GetString("RFErrorText",ClassGlobal.Culture));
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);

                        // A localised note line, placed between the legend and the column
                        // headings.
                        EventBytes = ESave.GetBytes(LangRes.GetString("BlankFieldText",ClassGlobal.Culture));
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);

                        // Column heading row, tab-separated: minutes, time stamp, the twelve flag
                        // letters, corrupt count, flash writes, reset count and reset cause.
                        EventBytes = ESave.GetBytes(LangRes.GetString("MinutesRunText",ClassGlobal.Culture) + "\t");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes(LangRes.GetString("TimeStampText",ClassGlobal.Culture));
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes("\tI\tU\tO\tH\tC\tA\tH\tC\tR\tF\tV\tRF\t");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes(LangRes.GetString("CorruptCountText",ClassGlobal.Culture) + "\t");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes(LangRes.GetString("FlashWritesText",ClassGlobal.Culture) + "\t");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes(LangRes.GetString("ResetCountText",ClassGlobal.Culture) + "\t");
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        EventBytes = ESave.GetBytes(LangRes.GetString("ResetCauseText",ClassGlobal.Culture));
                        FileSave.Write(EventBytes, 0, EventBytes.Length);
                        FileSave.WriteByte(13);
                        FileSave.WriteByte(0);
                        FileSave.WriteByte(10);
                        FileSave.WriteByte(0);

                        // An empty list leaves only the headers in the file.
                        if (ItemList.Count > 0)
                        {
                            // check for integrity if hours went backwards in list - start at beginning of logged events
                            FirstEvent = 0;
                            // Finds the last place where MinutesRun is lower than in the record
                            // before it, and printing starts there and wraps. For example, minutes
                            // 500, 600, 100, 200 give FirstEvent 2 and the print order 100, 200,
                            // 500, 600. With no drop, FirstEvent stays 0.
                            for (EventRecordCount = 1 ; EventRecordCount < ItemList.Count ; EventRecordCount++)
                            {
                                if (ItemList[EventRecordCount].MinutesRun < ItemList[EventRecordCount-1].MinutesRun) 
                                {
                                    FirstEvent = EventRecordCount;
                                }
                            }

                            EventRecordCount = FirstEvent; 
                            // PrevEvent is the row printed before the current one. For the first
                            // row it points at the element before FirstEvent in circular order,
                            // though every field of the first row is printed anyway.
                            PrevEvent = (FirstEvent > 0) ? FirstEvent-1 : ItemList.Count-1;

                            // Visits every item once, starting at FirstEvent and wrapping from the
                            // end to index 0, and stops on returning to FirstEvent. A single item
                            // prints one row.
                            do
                            {
                                // MinutesRun followed by its days.hh:mm:ss form.
                                EventBytes = ESave.GetBytes(ItemList[EventRecordCount].MinutesRun + "\t" + ItemList[EventRecordCount].TimeStamp.ToString() + "\t");
                                FileSave.Write(EventBytes, 0, EventBytes.Length);

                                for (int TempFlag = 0x8000; TempFlag > 8; TempFlag >>= 1)
                                {
                                    // A flag is printed as 1 or 0 only on the first row or when it
                                    // differs from the previous row; otherwise the cell is left
                                    // empty, so each column shows only its changes.
                                    if (((TempFlag & ItemList[EventRecordCount].EventDetails) != (TempFlag & ItemList[PrevEvent].EventDetails)) || (EventRecordCount == FirstEvent))
                                    {
                                        if((TempFlag & ItemList[EventRecordCount].EventDetails) > 0) 
                                            EventBytes = ESave.GetBytes("1\t");
                                        else
                                            EventBytes = ESave.GetBytes("0\t");
                                    }
                                    else
                                    {
                                        EventBytes = ESave.GetBytes("\t");
                                    }

                                    FileSave.Write(EventBytes, 0, EventBytes.Length);
                                }

                                // The counters follow the same rule: shown on the first row or
                                // when changed, and blank otherwise.
                                if ((ItemList[EventRecordCount].CorruptCount != ItemList[PrevEvent].CorruptCount) || (EventRecordCount == FirstEvent))
                                    EventBytes = ESave.GetBytes(ItemList[EventRecordCount].CorruptCount + "\t");
                                else
                                    EventBytes = ESave.GetBytes("\t");

                                FileSave.Write(EventBytes, 0, EventBytes.Length);

                                if ((ItemList[EventRecordCount].FlashWrites != ItemList[PrevEvent].FlashWrites) || (EventRecordCount == FirstEvent))
                                    EventBytes = ESave.GetBytes(ItemList[EventRecordCount].FlashWrites + "\t");
                                else
                                    EventBytes = ESave.GetBytes("\t");

                                FileSave.Write(EventBytes, 0, EventBytes.Length);

                                if ((ItemList[EventRecordCount].ResetCount != ItemList[PrevEvent].ResetCount) || (EventRecordCount == FirstEvent))
                                    EventBytes = ESave.GetBytes(ItemList[EventRecordCount].ResetCount + "\t");
                                else
                                    EventBytes = ESave.GetBytes("\t");
 
                                FileSave.Write(EventBytes, 0, EventBytes.Length);

                                // The reset cause is shown only when the reset count changed from
                                // the previous row, or on the first row. It is the last column, so
                                // no tab follows the text, while the blank case writes one tab.
                                if ((ItemList[EventRecordCount].ResetCount != ItemList[PrevEvent].ResetCount) || (EventRecordCount == FirstEvent))
                                {
                                    switch (ItemList[EventRecordCount].ResetCause)
                                    {
                                        case (int)Sensor.RESETFLAG.PORF :
                                            EventBytes = ESave.GetBytes(LangRes.GetString("LowVoltageText", ClassGlobal.Culture));
                                            break;
                                        case (int)Sensor.RESETFLAG.ILAD :
                                            EventBytes = ESave.GetBytes(LangRes.GetString("IllegalMemoryText", ClassGlobal.Culture));
                                            break;
                                        case (int)Sensor.RESETFLAG.RPER :
                                            EventBytes = ESave.GetBytes(LangRes.GetString("RAMParityText", ClassGlobal.Culture));
                                            break;
                                        case (int)Sensor.RESETFLAG.SWDT :
                                            EventBytes = ESave.GetBytes(LangRes.GetString("WatchdogText", ClassGlobal.Culture));
                                            break;
                                        case (int)Sensor.RESETFLAG.ILOP :
                                            EventBytes = ESave.GetBytes(LangRes.GetString("IllegalInstructionText", ClassGlobal.Culture));
                                            break;
                                        // Any value not matched above prints as the power-up text.
                                        default :
                                            EventBytes = ESave.GetBytes(LangRes.GetString("PowerUpText", ClassGlobal.Culture));
                                            break;
                                    }
                                }
                                else
                                {
                                    EventBytes = ESave.GetBytes("\t");
                                }

                                FileSave.Write(EventBytes, 0, EventBytes.Length);
                                // Ends the row with CR LF.
                                FileSave.WriteByte(13);
                                FileSave.WriteByte(0);
                                FileSave.WriteByte(10);
                                FileSave.WriteByte(0);
                                PrevEvent = EventRecordCount;
                                // Advances circularly: past the last item, the index wraps to 0.
                                if (++EventRecordCount >= ItemList.Count) EventRecordCount = 0;
                            } while (EventRecordCount != FirstEvent);
                        }

                        FileSave.Close();
                    }
                    catch
                    {
                        // A write error shows the same no-drive message as a missing card, and the
                        // partly written file is closed and left in place.
                        CustomMessageBoxForm TempBox = new CustomMessageBoxForm();
                        TempBox.SetupControls();
                        TempBox.Show(null, LangRes2.GetString("LblNoDriveDescText", ClassGlobal.Culture), MessageBoxButtons.OK);
                        if (FileSave != null)
                            FileSave.Close();
                    }
                }
                else
                {
                    CustomMessageBoxForm TempBox = new CustomMessageBoxForm();
                    TempBox.SetupControls();
                    TempBox.Show(null, LangRes2.GetString("LblNoDriveDescText", ClassGlobal.Culture), MessageBoxButtons.OK);
                }
            }
            catch (Exception Ex)
            {
                // Any other failure, such as one of the directory deletes above, is shown in a
                // plain message box, and the finally block still restores the page.
                System.Windows.Forms.MessageBox.Show(Ex.Message, "Tobin");
            }
            finally
            {
                // Restores the event-log caption and font that the progress display replaced, and
                // re-enables the navigation buttons.
                btnEventLog.Text = LangRes3.GetString("BtnEventLogText", ClassGlobal.Culture);
                btnEventLog.Font = new Font(btnEventLog.Font.Name, ClassGlobal.ControlFontSize, btnEventLog.Font.Style);
                btnMenu.Enabled = true;
                btnNext.Enabled = true;
                btnUpgrade.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                // The event-log button comes back for every level except Operator on the listed
                // configurations.
                switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                {
                    case Sensor.SensorConfig.TSensorDataAccessExportMode:
                    case Sensor.SensorConfig.TSensorDataAccessVmeterMode:
                    case Sensor.SensorConfig.TSensorBeamEmitterRF:
                    case Sensor.SensorConfig.TSensorBeamEmitterNT:
                    case Sensor.SensorConfig.TPenetratorEmitterRF:
                    case Sensor.SensorConfig.TPenetratorEmitterRF_10V:
                    case Sensor.SensorConfig.TPenetratorEmitterNT_10V:
                    case Sensor.SensorConfig.TPenetratorEmitterNT:
                    case Sensor.SensorConfig.T700EmitterRF:
                    case Sensor.SensorConfig.T700EmitterNT:
                    case Sensor.SensorConfig.TPenetratorEmitterRF_5V_10V :
                        btnEventLog.Enabled = (ClassGlobal.CurrentUser != ClassGlobal.AccessLevel.Operator);
                        break;
                    default:
                        btnEventLog.Enabled = false;
                        break;
                }

            }
        }
        #endregion

        #region Sensor0aForm
        /// <summary>
        /// Builds the designer layout only; captions, shared colours and button enabling are
        /// applied by SetupControls.
        /// </summary>
        public Sensor0aForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Handlers

        private void losefocus(object sender, EventArgs e)
        {
            btnMenu.Focus();
        }

        /// <summary>
        /// Pages are shared instances on ClassGlobal, so moving on hides this form and shows
        /// Sensor0b instead of creating a new form.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            Hide();
            ClassGlobal.Sensor0b.Show();
        }

        /// <summary>
        /// Returns to the shared sensor menu form the same way.
        /// </summary>
        private void btnMenu_Click(object sender, EventArgs e)
        {
            Hide();
            ClassGlobal.SensorMenu.Show();
        }

        /// <summary>
        /// Refuses to start while ClassGlobal.Logging is active. Otherwise it lists the firmware
        /// folder three times: files with no extension, names ending in zip, and names ending in
        /// rom. It joins them in that order and lets the user pick one. The pick lands in
        /// upgradefilename through the out parameter, and UpgradeSensor is called only on OK.
        /// </summary>
        private void btnUpgrade_Click(object sender, EventArgs e)
        {
            string[] Binary;
            string[] ZIP;
            string[] ROM;
            ResourceManager LangRes = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager LangRes3 = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", Assembly.GetExecutingAssembly());

            if (ClassGlobal.Logging.Logging)
            {
                ClassGlobal.CustomMessageBox.Show(this, LangRes.GetString("CantUpgradeWhenLoggingText",ClassGlobal.Culture), MessageBoxButtons.OK);
                return;
            }
            // SelectFiles returns an empty array rather than null on a missing card, so the
            // lengths can be added directly; the missing-card message appears once per call.
            Binary = SelectFiles("HydroView_IV\\FirmwareFiles", "");
            ZIP = SelectFiles("HydroView_IV\\FirmwareFiles", "zip");
            ROM = SelectFiles("HydroView_IV\\FirmwareFiles", "rom");
            string[] FileNames = new string[Binary.Length + ZIP.Length + ROM.Length];
            Binary.CopyTo(FileNames, 0);
            ZIP.CopyTo(FileNames, Binary.Length);
            ROM.CopyTo(FileNames, Binary.Length + ZIP.Length);
            // With no candidate files, no dialog is shown.
            if (FileNames.Length > 0)
            {
                if (ClassGlobal.CustomMessageBox.Show(this, LangRes3.GetString("LblSelectFileText", ClassGlobal.Culture), FileNames, out upgradefilename) == DialogResult.OK)
                {
                    UpgradeSensor();
                }
            }
        }

        /// <summary>
        /// Suggests the sensor's ID plus .txt as the report name. The export runs only when the
        /// dialog returns OK with a non-empty name, which lands in eventlogfilename.
        /// </summary>
        private void btnEventLog_Click(object sender, EventArgs e)
        {
            ResourceManager LangRes = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", Assembly.GetExecutingAssembly());

            string TempFile = ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ID + ".txt";
            if (ClassGlobal.CustomMessageBox.Show(this, LangRes.GetString("LblEnterFileNameText", ClassGlobal.Culture), TempFile, out eventlogfilename,false) == DialogResult.OK &&
                eventlogfilename != "")
            {
                // Repaints before the long blocking export so the area under the closed dialog is
                // redrawn first.
                Refresh();
                EventLogSensor();
            }
        }
        #endregion

        #endregion
    }
}
