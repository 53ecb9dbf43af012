/*
 * Lets the user back up the configured sensor's settings to a file or to the sensor's own memory,
 * restore them from either place, or reset the sensor to factory defaults. The sensor is always
 * ClassGlobal.SensorList[ClassGlobal.ConfigSensor]. Memory and factory commands queue requests
 * through SensorComms and then poll its RequestsComplete counter on the UI thread, with the
 * buttons disabled until the wait ends. File backup starts a separate thread, and file restore
 * lists .xml and .txt files and chooses the routine by the picked file's extension.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using HydroView_IV.Classes;
using System.Reflection;
using System.Resources;
using Ionic.Zip;
using HydroLinkProtocol;
using SensorClass;


namespace HydroView_IV
{
    public partial class Sensor0bForm : Form
    {

        /// <summary>
        /// With no explicit values, the members are numbered 0 (IDLE) through 8 (SECTIONCOMPLETE).
        /// </summary>
        private enum StateType : int
        {
            IDLE,
            START,
            HEADER,
            COMMENT,
            KEY,
            VALUE,
            CLOSEKEY,
            PROCESS,
            SECTIONCOMPLETE
        }


        public Sensor0bForm()
        {
            InitializeComponent();
            // Under Mono a form gets its window only when first shown; the read threads Invoke on it before.
            CreateHandle();
        }


        #region Private Methods

        /// <summary>
        /// Asks the sensor to save a backup in its own memory, then blocks the caller for up to 2 s
        /// of polling plus a fixed 750 ms pause. It runs on the UI thread from
        /// btnBackupToMemory_Click, so the form does not respond to input meanwhile.
        /// </summary>
        private void BackupSensorToMemory()
        {
            int startrequestsnode;
            Sensor sensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];

            btnMenu.Enabled = false;
            btnNext.Enabled = false;
            btnBackupToFile.Enabled = false;
            btnRestoreFromFile.Enabled = false;
            btnBackupToMemory.Enabled = false;
            btnRestoreFromMemory.Enabled = false;
            btnResetFactory.Enabled = false;
            // Repaints now so the disabled buttons are visible before the thread sleeps, because
            // the form cannot repaint while this method is blocking.
            Refresh();

            // Snapshot of every request already queued or done, so this new request counts as
            // finished once RequestsComplete passes it by one. For example, 5 complete plus 2
            // pending gives 7, and the loop waits for 8.
            startrequestsnode = SensorComms.RequestsComplete + SensorComms.RequestsPending;
            SensorComms.AddRequest(sensor, HydroLink.MessageType.MSG_WBSAVE, Sensor.Parameter.SENSOR_PARAM_SAVEBACKUP, "");

            // Need to wait until the sensor has saved the backup or to timeout
            int timeout = 10;   // Only wait for a maximum of 2 seconds
            // timeout-- > 0 tests the value before decrementing it, so the body runs at most ten
            // times. The loop also ends as soon as the target count is reached.
            while ((SensorComms.RequestsComplete < startrequestsnode + 1) && (timeout-- > 0))
            {
                Thread.Sleep(200);     
            }
            // This pause is taken after both a success and a timeout.
            Thread.Sleep(750);

            btnMenu.Enabled = true;
            btnNext.Enabled = true;
            // The backup, restore and reset buttons come back only for the Engineer access level,
            // so other users are left with just Menu and Next.
            btnBackupToFile.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            btnRestoreFromFile.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            btnBackupToMemory.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            btnRestoreFromMemory.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            btnResetFactory.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
        }

        /// <summary>
        /// Queues two commands in order, restore the stored backup and then save the configuration,
        /// and waits for both. requestssent makes the target the snapshot plus 2, so a snapshot of
        /// 7 waits for 9.
        /// </summary>
        private void RestoreFromMemory()
        {
            int requestssent;
            int startrequestsnode;
            Sensor sensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];

            btnMenu.Enabled = false;
            btnNext.Enabled = false;
            btnBackupToFile.Enabled = false;
            btnRestoreFromFile.Enabled = false;
            btnBackupToMemory.Enabled = false;
            btnRestoreFromMemory.Enabled = false;
            btnResetFactory.Enabled = false;
            Refresh();

            startrequestsnode = SensorComms.RequestsComplete + SensorComms.RequestsPending;
            requestssent = 0;

            SensorComms.AddRequest(sensor, HydroLink.MessageType.MSG_WBSAVE, Sensor.Parameter.SENSOR_PARAM_RESTOREBACKUP, "");
            requestssent++;
            SensorComms.AddRequest(sensor, HydroLink.MessageType.MSG_WBSAVE, Sensor.Parameter.SENSOR_PARAM_SAVECONFIG, "");
            requestssent++;

            // Need to wait until the sensor has restored the backup or to timeout
            int timeout = 10;   // Only wait for a maximum of 2 seconds
            // Uses the same ten 200 ms polls as the backup. If only the first command finishes in
            // time, the loop still stops after 2 s.
            while ((SensorComms.RequestsComplete < startrequestsnode + requestssent) && (timeout-- > 0))
            {
                Thread.Sleep(200);
            }
            Thread.Sleep(750);

            btnMenu.Enabled = true;
            btnNext.Enabled = true;
            btnBackupToFile.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            btnRestoreFromFile.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            btnBackupToMemory.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            btnRestoreFromMemory.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            btnResetFactory.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);

        }

        /// <summary>
        /// Asks for confirmation first, and answering No changes nothing. After a Yes it waits up
        /// to 20 polls of 100 ms, which is 2 s, and then a further 1 s.
        /// </summary>
        private void ResetFactory()
        {
            ResourceManager resources = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());

            if (ClassGlobal.CustomMessageBox.Show(this, resources.GetString("ResetFactoryText", ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                btnResetFactory.Enabled = false;
                btnBackupToMemory.Enabled = false;
                btnBackupToFile.Enabled = false;
                btnRestoreFromFile.Enabled = false;
                btnRestoreFromMemory.Enabled = false;
                btnMenu.Enabled = false;
                btnNext.Enabled = false;
                Refresh();

                int startrequestsnode = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                int timeout = 20;
                Sensor sensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                SensorComms.AddRequest(sensor, HydroLink.MessageType.MSG_WBFACTORY, Sensor.Parameter.SENSOR_PARAM_RESETFACTORY, "");

                // Need to wait until the sensor has finished or to timeout
                while ((timeout > 0) && (SensorComms.RequestsComplete < startrequestsnode + 1))
                {
                    timeout--;
                    Thread.Sleep(100);
                }
                Thread.Sleep(1000);

                // These three buttons and both navigation buttons are re-enabled whatever the
                // user's access level.
                btnResetFactory.Enabled = true;
                btnBackupToFile.Enabled = true;
                btnRestoreFromFile.Enabled = true;
                btnNext.Enabled = true;
                btnMenu.Enabled = true;

                // The memory buttons come back, for Engineers only, just for the configurations
                // listed first. For the CONFIG_6 group and any other value, they stay disabled
                // from the start of this method.
                switch (sensor.CustomConfigs)
                {   
                    case Sensor.SensorConfig.CONFIG_2:
                    case Sensor.SensorConfig.CONFIG_3:
                    case Sensor.SensorConfig.CONFIG_4:
                    case Sensor.SensorConfig.CONFIG_5:
                    case Sensor.SensorConfig.CONFIG_9:
                    case Sensor.SensorConfig.CONFIG_10:
                    case Sensor.SensorConfig.CONFIG_11:
                    case Sensor.SensorConfig.CONFIG_12:
                    case Sensor.SensorConfig.CONFIG_14:
                    case Sensor.SensorConfig.CONFIG_15:
                    case Sensor.SensorConfig.CONFIG_17:
                    case Sensor.SensorConfig.CONFIG_20:
                    case Sensor.SensorConfig.CONFIG_21:
                    case Sensor.SensorConfig.CONFIG_23:
                    case Sensor.SensorConfig.CONFIG_24:
                    case Sensor.SensorConfig.CONFIG_25:
                        btnRestoreFromMemory.Enabled = btnBackupToMemory.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
                        break;

                    case Sensor.SensorConfig.CONFIG_6:
                    case Sensor.SensorConfig.CONFIG_7:
                    case Sensor.SensorConfig.CONFIG_8:
                    case Sensor.SensorConfig.CONFIG_13:
                    case Sensor.SensorConfig.CONFIG_16:
                    case Sensor.SensorConfig.CONFIG_18:
                    case Sensor.SensorConfig.CONFIG_19:
                    case Sensor.SensorConfig.CONFIG_22:
                        break;

                    default:
                        break;
                }
            }

        }

        #endregion



        #region Events handling

        /// <summary>
        /// The form is hidden rather than closed, so the same instance can be shown again later.
        /// Next goes to ClassGlobal.Sensor0.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            this.Hide();
            ClassGlobal.Sensor0.Show();
        }

        private void btnMenu_Click(object sender, EventArgs e)
        {
            this.Hide();
            ClassGlobal.SensorMenu.Show();
        }

        private void btnBackup_Click(object sender, EventArgs e)
        {
            ResourceManager resources = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", Assembly.GetExecutingAssembly());

            // The suggested name is the sensor's ID plus ".xml". The user can edit it in the box,
            // and the result arrives through backupfilename.
            string filename = ClassGlobal.SensorList[ClassGlobal.ConfigSensor].ID + ".xml";

            if (ClassGlobal.CustomMessageBox.Show(this, resources.GetString("LblEnterFileNameText", ClassGlobal.Culture), filename, out backupfilename, false) == DialogResult.OK)
            {
                // An empty name does nothing. Otherwise the backup runs on its own named thread,
                // so the UI keeps responding, unlike the memory commands. A name ending in .txt
                // gets the text backup, any other the XML one, as the restore picks its routine.
                if (backupfilename != "")
                {
                    Thread backupthread = new Thread(new ThreadStart(backupfilename.EndsWith(".txt") ? (ThreadStart)BackupSensorToText : BackupSensorToXML));
                    backupthread.Name = "Sensor Backup";
                    backupthread.Start();
                }

            }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            ResourceManager resources = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager ErrMessages = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());


            // Both lists come from the same folder and are copied into one array, .xml names first
            // and then .txt names, so the user chooses from a single list.
            string[] xmlstrings = SelectFiles("HydroView_IV\\BackupFiles", ".xml");
            string[] txtstrings = SelectFiles("HydroView_IV\\BackupFiles", ".txt");

            string[] strings = new string[xmlstrings.Length + txtstrings.Length];

            for (int c = 0; c < xmlstrings.Length; c++)
            {
                strings[c] = xmlstrings[c];
            }

            for (int c = 0; c < txtstrings.Length; c++)
            {
                strings[xmlstrings.Length + c] = txtstrings[c];
            }


            // When neither kind of file exists, an error message is shown instead of an empty
            // list.
            if (strings.Length > 0)
            {
                if (ClassGlobal.CustomMessageBox.Show(this, resources.GetString("LblSelectFileText", ClassGlobal.Culture), strings, out backupfilename) == DialogResult.OK)
                {
                    // Restore from file
                    if (backupfilename != "")
                    {
                        // The suffix chooses the restore routine. EndsWith is case-sensitive, so a
                        // name ending in neither exact suffix does nothing.
                        if (backupfilename.EndsWith(".xml"))
                        {
                            RestoreSensorFromXML();
                        }
                        else if (backupfilename.EndsWith(".txt"))
                        {
                            RestoreSensorFromText();
                        }
                    }
                }
            }
            else
            {
                ClassGlobal.CustomMessageBox.Show(this, ErrMessages.GetString("NoFileFoundText", ClassGlobal.Culture), MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Runs straight away on the UI thread with no confirmation, unlike restore from memory and
        /// factory reset.
        /// </summary>
        private void btnBackupToMemory_Click(object sender, EventArgs e)
        {
            BackupSensorToMemory();
        }

        private void btnRestoreFromMemory_Click(object sender, EventArgs e)
        {
            ResourceManager resources = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());

            // The restore from memory only starts after the user answers Yes.
            if (ClassGlobal.CustomMessageBox.Show(this, resources.GetString("RestoreSensorFromMemoryText", ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                RestoreFromMemory();
            }
        }

        private void btnResetFactory_Click(object sender, EventArgs e)
        {
            ResetFactory();
        }
        #endregion


        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer's components container only when disposing is true, then lets the
        /// base Form release its own resources.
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
        /// Builds the 480 × 272 borderless form with no control box: seven 146 × 83 buttons, two
        /// labels and a title bar, with layout suspended until everything is added. The file
        /// buttons are wired to btnBackup_Click and btnRestore_Click, and each other button to its
        /// own handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnRestoreFromFile = new CustomControls.FancyButton();
            this.btnBackupToFile = new CustomControls.FancyButton();
            this.btnNext = new CustomControls.FancyButton();
            this.btnMenu = new CustomControls.FancyButton();
            this.lblToFile = new System.Windows.Forms.Label();
            this.lblToMemory = new System.Windows.Forms.Label();
            this.btnRestoreFromMemory = new CustomControls.FancyButton();
            this.btnBackupToMemory = new CustomControls.FancyButton();
            this.btnResetFactory = new CustomControls.FancyButton();
            this.tbTitle = new ucTitleBar();
            this.SuspendLayout();
            // 
            // btnRestoreFromFile
            // 
            this.btnRestoreFromFile.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnRestoreFromFile.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnRestoreFromFile.BorderColor = System.Drawing.Color.Black;
            this.btnRestoreFromFile.CornerSize = new System.Drawing.Size(30, 30);
            this.btnRestoreFromFile.HoldDownRepeatAction = false;
            this.btnRestoreFromFile.Location = new System.Drawing.Point(172, 184);
            this.btnRestoreFromFile.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnRestoreFromFile.Name = "btnRestoreFromFile";
            this.btnRestoreFromFile.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnRestoreFromFile.RepeatActionSpeed = 0;
            this.btnRestoreFromFile.Size = new System.Drawing.Size(146, 83);
            this.btnRestoreFromFile.TabIndex = 34;
            this.btnRestoreFromFile.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnBackupToFile
            // 
            this.btnBackupToFile.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnBackupToFile.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnBackupToFile.BorderColor = System.Drawing.Color.Black;
            this.btnBackupToFile.CornerSize = new System.Drawing.Size(30, 30);
            this.btnBackupToFile.HoldDownRepeatAction = false;
            this.btnBackupToFile.Location = new System.Drawing.Point(8, 184);
            this.btnBackupToFile.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnBackupToFile.Name = "btnBackupToFile";
            this.btnBackupToFile.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnBackupToFile.RepeatActionSpeed = 0;
            this.btnBackupToFile.Size = new System.Drawing.Size(146, 83);
            this.btnBackupToFile.TabIndex = 33;
            this.btnBackupToFile.Click += new System.EventHandler(this.btnBackup_Click);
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
            this.btnNext.TabIndex = 31;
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
            this.btnMenu.TabIndex = 30;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // lblToFile
            // 
            this.lblToFile.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblToFile.Location = new System.Drawing.Point(8, 158);
            this.lblToFile.Name = "lblToFile";
            this.lblToFile.Size = new System.Drawing.Size(310, 22);
            this.lblToFile.Text = "lblToFile";
            // 
            // lblToMemory
            // 
            this.lblToMemory.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblToMemory.Location = new System.Drawing.Point(8, 46);
            this.lblToMemory.Name = "lblToMemory";
            this.lblToMemory.Size = new System.Drawing.Size(310, 22);
            this.lblToMemory.Text = "lblToMemory";
            // 
            // btnRestoreFromMemory
            // 
            this.btnRestoreFromMemory.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnRestoreFromMemory.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnRestoreFromMemory.BorderColor = System.Drawing.Color.Black;
            this.btnRestoreFromMemory.CornerSize = new System.Drawing.Size(30, 30);
            this.btnRestoreFromMemory.HoldDownRepeatAction = false;
            this.btnRestoreFromMemory.Location = new System.Drawing.Point(172, 72);
            this.btnRestoreFromMemory.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnRestoreFromMemory.Name = "btnRestoreFromMemory";
            this.btnRestoreFromMemory.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnRestoreFromMemory.RepeatActionSpeed = 0;
            this.btnRestoreFromMemory.Size = new System.Drawing.Size(146, 83);
            this.btnRestoreFromMemory.TabIndex = 49;
            this.btnRestoreFromMemory.Click += new System.EventHandler(this.btnRestoreFromMemory_Click);
            // 
            // btnBackupToMemory
            // 
            this.btnBackupToMemory.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnBackupToMemory.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnBackupToMemory.BorderColor = System.Drawing.Color.Black;
            this.btnBackupToMemory.CornerSize = new System.Drawing.Size(30, 30);
            this.btnBackupToMemory.HoldDownRepeatAction = false;
            this.btnBackupToMemory.Location = new System.Drawing.Point(8, 72);
            this.btnBackupToMemory.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnBackupToMemory.Name = "btnBackupToMemory";
            this.btnBackupToMemory.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnBackupToMemory.RepeatActionSpeed = 0;
            this.btnBackupToMemory.Size = new System.Drawing.Size(146, 83);
            this.btnBackupToMemory.TabIndex = 48;
            this.btnBackupToMemory.Click += new System.EventHandler(this.btnBackupToMemory_Click);
            // 
            // btnResetFactory
            // 
            this.btnResetFactory.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnResetFactory.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnResetFactory.BorderColor = System.Drawing.Color.Black;
            this.btnResetFactory.CornerSize = new System.Drawing.Size(30, 30);
            this.btnResetFactory.HoldDownRepeatAction = false;
            this.btnResetFactory.Location = new System.Drawing.Point(327, 6);
            this.btnResetFactory.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnResetFactory.Name = "btnResetFactory";
            this.btnResetFactory.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnResetFactory.RepeatActionSpeed = 0;
            this.btnResetFactory.Size = new System.Drawing.Size(146, 83);
            this.btnResetFactory.TabIndex = 81;
            this.btnResetFactory.Click += new System.EventHandler(this.btnResetFactory_Click);
            // 
            // tbTitle
            // 
            this.tbTitle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 45;
            // 
            // Sensor0bForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.btnResetFactory);
            this.Controls.Add(this.lblToMemory);
            this.Controls.Add(this.btnRestoreFromMemory);
            this.Controls.Add(this.btnBackupToMemory);
            this.Controls.Add(this.lblToFile);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.btnRestoreFromFile);
            this.Controls.Add(this.btnBackupToFile);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Sensor0bForm";
            this.Text = "Sensor0aForm";
            this.ResumeLayout(false);
        }

        #endregion

    }

}
