/*
 * Provides the final page of a three-page sensor setup sequence, where settings can be backed up
 * or restored through a file or through sensor memory, or reset to factory defaults. SetupControls
 * applies the shared look from ClassGlobal, sets localized text, and sets starting enable states
 * from the current user's access level. ReadSensorConfig then narrows the memory and factory-reset
 * controls for the sensor chosen by ClassGlobal.ConfigSensor, so it must run after SetupControls
 * or its choices are overwritten. SelectFiles lists candidate backup files from a storage folder
 * and always returns an array, never null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using CustomControls;
using SensorClass;
using System.Reflection;
using System.Resources;
using HydroView_IV.Classes;
using System.Text;
using System.Drawing;
using Ionic.Zip;


namespace HydroView_IV
{
    // Sensor Configuration Screen #3 (Backup and Restore)
    public partial class Sensor0bForm : Form
    {
        private string backupfilename;
        private System.ComponentModel.IContainer components;
        private FancyButton btnNext;
        private FancyButton btnMenu;
        private FancyButton btnRestoreFromFile;
        private ucTitleBar tbTitle;
        public FancyButton btnBackupToFile;
        private Label lblToFile;
        private Label lblToMemory;
        private FancyButton btnRestoreFromMemory;
        public FancyButton btnBackupToMemory;
        private FancyButton btnResetFactory;

        #region SetupControls

        /// <summary>
        /// Styles every control and sets its first enable state. Labels and buttons take their
        /// font, colours and text from ClassGlobal and the resource sets, so the page follows the
        /// global theme and the current culture. It touches only controls, so it can run more than
        /// once, but each call undoes any enable changes ReadSensorConfig has made.
        /// </summary>
        public void SetupControls()
        {
            // Each ResourceManager reads one named set of embedded language strings from this
            // assembly. GetString with ClassGlobal.Culture picks the translation, and returns null
            // for a key that is missing from the set.
            ResourceManager SystemMenu1Resx = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager MsgBoxResx = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager MainMenuRes = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmMainMenu.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager SystemMenu2Resx = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu2.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager SensorConfig4Resx = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager SensorConfig3Resx = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", Assembly.GetExecutingAssembly());
            this.BackColor = ClassGlobal.FormColour;
            // The mouse cursor is hidden only when ClassGlobal.RunningCE is set. Otherwise it
            // stays visible.
            if (ClassGlobal.RunningCE) { Cursor.Hide(); }             
            tbTitle.BackColor =  this.BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            tbTitle.Text = MainMenuRes.GetString("SensorConfigurationText", ClassGlobal.Culture);
            // The title bar shows this form as page 3 of 3 in the sensor configuration sequence.
            tbTitle.PageNumber = 3;
            tbTitle.PageCount = 3;
            btnMenu.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMenu.Text = SystemMenu1Resx.GetString("BtnMenuText", ClassGlobal.Culture);
            btnMenu.MainColour  = ClassGlobal.ButtonColour;
            btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = this.BackColor;
            btnMenu.BaseColor = this.BackColor;
            btnMenu.ForeColor = ClassGlobal.ButtonFontColour;

            btnNext.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnNext.Text = SystemMenu1Resx.GetString("BtnNextText", ClassGlobal.Culture);
            btnNext.MainColour = ClassGlobal.ButtonColour;
            btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = this.BackColor;
            btnNext.BaseColor = this.BackColor;
            btnNext.ForeColor = ClassGlobal.ButtonFontColour;

            lblToFile.ForeColor = ClassGlobal.ControlFontColour;
            lblToFile.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblToFile.Text = SystemMenu1Resx.GetString("LblToFileText", ClassGlobal.Culture);
            lblToFile.Enabled = true;

            // The four backup and restore buttons use the function button colours instead of the
            // navigation button colours, so they look different from Menu and Next.
            btnBackupToFile.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnBackupToFile.Text = MsgBoxResx.GetString("BtnBackupText", ClassGlobal.Culture);
            btnBackupToFile.MainColour = ClassGlobal.FunctionButtonColour;
            btnBackupToFile.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnBackupToFile.ForeColor = ClassGlobal.ButtonFontColour;
            btnBackupToFile.BaseColor = this.BackColor;
            btnBackupToFile.BackColor = this.BackColor;
            // Backing up to a file only reads settings, so every access level except Operator may
            // do it.
            btnBackupToFile.Enabled = (ClassGlobal.CurrentUser != ClassGlobal.AccessLevel.Operator);

            btnRestoreFromFile.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnRestoreFromFile.Text = MsgBoxResx.GetString("BtnRestoreText", ClassGlobal.Culture);
            btnRestoreFromFile.MainColour = ClassGlobal.FunctionButtonColour;
            btnRestoreFromFile.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnRestoreFromFile.ForeColor = ClassGlobal.ButtonFontColour;
            btnRestoreFromFile.BaseColor = this.BackColor;
            btnRestoreFromFile.BackColor = this.BackColor;
            // Restoring from a file writes settings, so it is limited to the Engineer level. An
            // Operator can use neither file button, and any other level can back up but not
            // restore.
            btnRestoreFromFile.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            lblToMemory.ForeColor = ClassGlobal.ControlFontColour;
            lblToMemory.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblToMemory.Text = SystemMenu1Resx.GetString("LblToMemoryText", ClassGlobal.Culture);
            // The memory row starts as Engineer-only. ReadSensorConfig may later turn it off
            // completely for some sensor configurations.
            lblToMemory.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            btnBackupToMemory.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnBackupToMemory.Text = MsgBoxResx.GetString("BtnBackupText", ClassGlobal.Culture); 
            btnBackupToMemory.MainColour = ClassGlobal.FunctionButtonColour; 
            btnBackupToMemory.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnBackupToMemory.ForeColor = ClassGlobal.ButtonFontColour;
            btnBackupToMemory.BaseColor = this.BackColor;
            btnBackupToMemory.BackColor = this.BackColor;
            btnBackupToMemory.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            btnRestoreFromMemory.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnRestoreFromMemory.Text = MsgBoxResx.GetString("BtnRestoreText", ClassGlobal.Culture); 
            btnRestoreFromMemory.MainColour = ClassGlobal.FunctionButtonColour; 
            btnRestoreFromMemory.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnRestoreFromMemory.ForeColor = ClassGlobal.ButtonFontColour;
            btnRestoreFromMemory.BaseColor = this.BackColor;
            btnRestoreFromMemory.BackColor = this.BackColor;
            btnRestoreFromMemory.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

            btnResetFactory.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnResetFactory.Text = SensorConfig3Resx.GetString("BtnResetFactoryText", ClassGlobal.Culture); 
            btnResetFactory.MainColour = ClassGlobal.FunctionButtonColour; 
            btnResetFactory.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btnResetFactory.BackColor = this.BackColor;
            btnResetFactory.BaseColor = this.BackColor;
            btnResetFactory.ForeColor = ClassGlobal.ButtonFontColour;
            // Factory reset starts enabled for every user. Only ReadSensorConfig narrows it, to
            // Engineer or to nobody, based on the sensor's configuration.
            btnResetFactory.Enabled = true;
        }

        #endregion
        
        #region ReadSensorConfig
        
        /// <summary>
        /// Sets the memory and factory-reset controls according to the selected sensor's
        /// configuration. Each change goes through Invoke with the ClassGlobal.ChangeControlEnable
        /// delegate, so the change runs on the form's UI thread and the method can be called from
        /// another thread. Invoke needs the form's window handle to exist, so calling this before
        /// the form is created throws.
        /// </summary>
        public void ReadSensorConfig()
        {
            // ConfigSensor is used as an index into SensorList, with -1 or below meaning that no
            // sensor is selected.
            if (ClassGlobal.ConfigSensor > -1)
            {
                // Every listed configuration, and also Unknown, uses the same rule: the three
                // memory controls and factory reset are enabled only for the Engineer level. The
                // SO511 branch and the default branch are the only ones that differ.
                switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
                {
                    case Sensor.SensorConfig.VerdeUnitedStates:
                        this.Invoke(ClassGlobal.ChangeControlEnable, lblToMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnBackupToMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnRestoreFromMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnResetFactory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        break;
                    case Sensor.SensorConfig.VerdeEurope:
                        this.Invoke(ClassGlobal.ChangeControlEnable, lblToMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnBackupToMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnRestoreFromMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnResetFactory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        break;
                    case Sensor.SensorConfig.SO411USA:
                        this.Invoke(ClassGlobal.ChangeControlEnable, lblToMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnBackupToMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnRestoreFromMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnResetFactory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        break;
                    case Sensor.SensorConfig.SO411Europe:
                        this.Invoke(ClassGlobal.ChangeControlEnable, lblToMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnBackupToMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnRestoreFromMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnResetFactory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        break;
                    case Sensor.SensorConfig.SO511:
                        // For SO511 the firmware version string decides the result. If it contains
                        // that exact substring (an ordinal, case-sensitive test), all four
                        // controls are disabled even for an Engineer. Any other firmware falls
                        // back to the Engineer-only rule. A null FirmwareVersion would throw here.
                        if (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].FirmwareVersion.Contains("HS0077"))
                        {
                            this.Invoke(ClassGlobal.ChangeControlEnable, lblToMemory, false);
                            this.Invoke(ClassGlobal.ChangeControlEnable, btnBackupToMemory, false);
                            this.Invoke(ClassGlobal.ChangeControlEnable, btnRestoreFromMemory, false );
                            this.Invoke(ClassGlobal.ChangeControlEnable, btnResetFactory,false);
                        }
                        else
                        {
                            this.Invoke(ClassGlobal.ChangeControlEnable, lblToMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                            this.Invoke(ClassGlobal.ChangeControlEnable, btnBackupToMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                            this.Invoke(ClassGlobal.ChangeControlEnable, btnRestoreFromMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                            this.Invoke(ClassGlobal.ChangeControlEnable, btnResetFactory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        }
                        break;
                    case Sensor.SensorConfig.SO511t:
                        this.Invoke(ClassGlobal.ChangeControlEnable, lblToMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnBackupToMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnRestoreFromMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnResetFactory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        break;
                    case Sensor.SensorConfig.Unknown:
                        this.Invoke(ClassGlobal.ChangeControlEnable, lblToMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnBackupToMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnRestoreFromMemory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnResetFactory, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        break;
                    // A configuration value that no case lists disables all four controls for
                    // every user.
                    default:
                        this.Invoke(ClassGlobal.ChangeControlEnable, lblToMemory, false);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnBackupToMemory, false);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnRestoreFromMemory, false);
                        this.Invoke(ClassGlobal.ChangeControlEnable, btnResetFactory, false);
                        break;
                }
    
            }
            else
            {
                // With no sensor selected only the memory row is disabled. btnResetFactory is left
                // in whatever state it already had, which is enabled straight after SetupControls.
                this.Invoke(ClassGlobal.ChangeControlEnable, lblToMemory, false);
                this.Invoke(ClassGlobal.ChangeControlEnable, btnBackupToMemory, false);
                this.Invoke(ClassGlobal.ChangeControlEnable, btnRestoreFromMemory, false);

            }
        }
        #endregion

        #region SelectFiles

        /// <summary>
        /// Returns the bare file names, without folders, in the folder PathName under the root
        /// "\\Hard Disk" directory. When Extension is empty, only files whose path has no dot are
        /// returned. A missing drive or folder shows a localized message and returns an empty
        /// array. An exception shows its message and also returns an empty array, so callers only
        /// need to check Length.
        /// </summary>
        private string[] SelectFiles(string PathName,string Extension)
        {
            ResourceManager MsgBoxResx = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());
            List<string> temp = new List<string>();
            try
            {
                // The drive is checked before the folder, so the user is told which of the two is
                // missing.
                if (Directory.Exists("\\Hard Disk"))
                {
                    if (Directory.Exists("\\Hard Disk\\" + PathName))
                    {
                        temp.Clear();
                        // GetFiles returns full paths for the top folder only, without subfolders,
                        // and in no guaranteed order. The output keeps that order.
                        string[] AllFiles = Directory.GetFiles("\\Hard Disk\\" + PathName);
                        for (int i = 0; i < AllFiles.Length; i++)
                        {
                            if (Extension != "")
                            {
                                // EndsWith(string) compares case-sensitively using the current
                                // culture, so a file ending in ".CFG" does not match the extension
                                // ".cfg".
                                if (AllFiles[i].EndsWith(Extension))
                                {
                                    int index = AllFiles[i].LastIndexOf(Path.DirectorySeparatorChar);
                                    string SubStr = AllFiles[i].Substring(index + 1, AllFiles[i].Length - index - 1);
                                    temp.Add(SubStr);
                                }
                            }
                            else
                            {
                                // With no extension, a file is kept only when its whole path
                                // contains no '.' at all.
                                if (!(AllFiles[i].Contains(".")))
                                {
                                    int index = AllFiles[i].LastIndexOf(Path.DirectorySeparatorChar);
                                    string SubStr = AllFiles[i].Substring(index + 1, AllFiles[i].Length - index - 1);
                                    temp.Add(SubStr);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The folder-missing message is shown, and the code still reaches the copy
                        // below and returns an empty array.
                        ClassGlobal.CustomMessageBox.Show(this, MsgBoxResx.GetString("NoFileFoundText", ClassGlobal.Culture), MessageBoxButtons.OK);
                    }
                }
                else { ClassGlobal.CustomMessageBox.Show(this, MsgBoxResx.GetString("LblNoDriveDescText", ClassGlobal.Culture), MessageBoxButtons.OK); }

                // Copies the collected names into a new array of exactly temp.Count entries, in
                // the order they were added. The result is empty when nothing matched.
                string[] RetStr = new string[temp.Count];
                for (int i = 0; i < temp.Count; i++)
                {
                    RetStr[i] = temp[i];
                }
                return RetStr;
            }

            catch (Exception err)
            {
                // An IO error or any other exception is shown in a standard message box instead of
                // the custom one, and an empty array is returned in place of a partial list.
                System.Windows.Forms.MessageBox.Show(err.Message, "Morgana");
                return new string[0];
            }
        }
        #endregion
        
    }


}
