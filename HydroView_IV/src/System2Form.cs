/*
 * Backs up the settings database by copying it into a HydroView_IV folder on the "\Hard Disk"
 * volume, and restores it by copying that file back, with each outcome shown in a red message
 * label. SetupControls runs before the page is shown: it applies the global colours, fonts and
 * localized texts, and it enables Restore only for the Engineer access level. Both action handlers
 * disable all four buttons while the file work runs on the UI thread, then enable them again. A
 * restore goes ahead only after a Yes on a confirmation box. It keeps the serial number read
 * before the copy and writes it back after the global restart. Menu and Next hide this form and
 * show a shared form held in ClassGlobal.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace HydroView_IV
{
    public class System2Form : Form
    {

        #region

        /// <summary>
        /// Write-only; shows a percentage as the Restore button text, so 45 becomes "45%". Values
        /// outside 0 to 100 are ignored and the previous text stays.
        /// </summary>
        public int RestoreProgress
        {
            set
            {
                if (value >= 0 && value <= 100)
                {
                    btnRestore.Text = value.ToString() + "%";
                }
            }
        }

        #endregion

        #region events

        /// <summary>
        /// Clears the message first, so an old backup or restore result is gone the next time this
        /// page is shown.
        /// </summary>
        private void btnMenu_Click(object sender, EventArgs e)
        {
            lblMessage.Text = "";
            Hide();
            Classes.ClassGlobal.Menu.Show();
        }

        /// <summary>
        /// The buttons are greyed out because BackupSettings runs synchronously and the form does
        /// nothing else until it returns.
        /// </summary>
        private void btnBackup_Click(object sender, EventArgs e)
        {
            //temporarily disable a few buttons
            btnBackup.Enabled = false;
            btnMenu.Enabled = false;
            btnNext.Enabled = false;
            btnRestore.Enabled = false;
            
            lblMessage.Text = "";
            // Repaints the cleared label now, because the blocking backup would otherwise leave
            // the previous message on screen until it ends.
            lblMessage.Refresh();

            BackupSettings();

            //re-enable the buttons we disabled
            btnBackup.Enabled = true;
            btnMenu.Enabled = true;
            btnNext.Enabled = true;
            btnRestore.Enabled = true;
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            // Uses the message-box string set, which holds the confirmation text and the button
            // captions used on this page.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            //temporarily disable a few buttons
            btnBackup.Enabled = false;
            btnMenu.Enabled = false;
            btnNext.Enabled = false;
            btnRestore.Enabled = false;

            lblMessage.Text = "";
            lblMessage.Refresh();

            //wait for confirm message box to be answered
            if (Classes.ClassGlobal.CustomMessageBox.Show(this, resources.GetString("RestoreWillOverwriteText", Classes.ClassGlobal.Culture), System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Repaints the area left behind by the closed confirmation box before the restore
                // blocks the UI thread.
                this.Refresh();

                //restore the database
                RestoreSettings();
            }
            
            //re-enable the buttons we disabled
            btnBackup.Enabled = true;
            btnMenu.Enabled = true;
            btnNext.Enabled = true;
            btnRestore.Enabled = true;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            lblMessage.Text = "";
            Hide();

            // Refreshes the next page's texts and colours from the current globals before it
            // becomes visible; its timer watches the SIM01 module while it is up.
            Classes.ClassGlobal.System4.SetupControls();
            Classes.ClassGlobal.System4.tmrCheckUSB.Enabled = true;
            Classes.ClassGlobal.System4.Show();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Must be called before the form is shown. It re-reads ClassGlobal on every call, so a
        /// change of culture, colours or user takes effect the next time the page opens.
        /// </summary>
        public void SetupControls()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager resources2 = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            //this form's attributes
            this.BackColor = Classes.ClassGlobal.FormColour;

            // On the CE target the touch screen needs no pointer, so it is hidden.
            if (Classes.ClassGlobal.RunningCE == true) Cursor.Hide();
            
            //title bar
            tbTitle.BackColor = this.BackColor;
            tbTitle.ForeColor = Classes.ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            tbTitle.Text = resources.GetString("BtnBackupRestoreText", Classes.ClassGlobal.Culture);
            tbTitle.PageCount = Classes.ClassGlobal.SystemConfigPageCount;
            // Shows this page as number 3 of SystemConfigPageCount in the title bar.
            tbTitle.PageNumber = 3;

            //btnMenu
            btnMenu.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMenu.Text = resources.GetString("BtnMenuText", Classes.ClassGlobal.Culture);
            btnMenu.MainColour = Classes.ClassGlobal.ButtonColour;
            btnMenu.PressedColour = Classes.ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = this.BackColor;
            btnMenu.BaseColor = this.BackColor;
            btnMenu.ForeColor = Classes.ClassGlobal.ButtonFontColour;

            //btnNext
            btnNext.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnNext.Text = resources.GetString("BtnNextText", Classes.ClassGlobal.Culture);
            btnNext.MainColour = Classes.ClassGlobal.ButtonColour;
            btnNext.PressedColour = Classes.ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = this.BackColor;
            btnNext.BaseColor = this.BackColor;
            btnNext.ForeColor = Classes.ClassGlobal.ButtonFontColour;
            
            //btnBackup
            btnBackup.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            // The Backup and Restore captions come from the message-box resource set, not from the
            // page's own set.
            btnBackup.Text = resources2.GetString("BtnBackupText", Classes.ClassGlobal.Culture);
            btnBackup.MainColour = Classes.ClassGlobal.FunctionButtonColour;
            btnBackup.PressedColour = Classes.ClassGlobal.FunctionButtonPressedColour;
            btnBackup.BackColor = this.BackColor;
            btnBackup.BaseColor = this.BackColor;
            btnBackup.ForeColor = Classes.ClassGlobal.ButtonFontColour;
            btnBackup.Enabled = true;

            //btnRestore
            btnRestore.Font = new Font(Classes.ClassGlobal.ControlFontName, Classes.ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnRestore.Text = resources2.GetString("BtnRestoreText", Classes.ClassGlobal.Culture);
            btnRestore.MainColour = Classes.ClassGlobal.FunctionButtonColour;
            btnRestore.PressedColour = Classes.ClassGlobal.FunctionButtonPressedColour;
            btnRestore.BackColor = this.BackColor;
            btnRestore.BaseColor = this.BackColor;
            btnRestore.ForeColor = Classes.ClassGlobal.ButtonFontColour;
            // Only an Engineer can start a restore; any other access level leaves the button
            // disabled.
            btnRestore.Enabled = (Classes.ClassGlobal.CurrentUser == Classes.ClassGlobal.AccessLevel.Engineer);

            //lblMessage
            lblMessage.BackColor = this.BackColor;
            lblMessage.Text = "";
        }

        #endregion

        #region private methods

        /// <summary>
        /// Creates the target folder if needed and refuses a volume that appears to be only seconds
        /// old. It replaces any earlier backup with a fresh copy of the live database file. Every
        /// path, including an exception, ends by setting lblMessage.
        /// </summary>
        private void BackupSettings()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            //try to detect the drive
            try
            {
                //if the drive actually exists then check if the folder exists, creating it if not
                if (Directory.Exists("\\Hard Disk"))
                {
                    if (!Directory.Exists("\\Hard Disk\\HydroView_IV"))
                    {
                        Directory.CreateDirectory("\\Hard Disk\\HydroView_IV");
                    }
                    
                    //an 'empty' drive that has just been formatted will appear to exist but will clear after a few seconds - so check how long has past since the directory was created
                    if (Directory.GetCreationTime("\\Hard Disk").AddSeconds(2) > DateTime.Now)
                    {
                        // Taken when the volume's creation time plus 2 seconds is still in the
                        // future. For example, a volume created at 10:00:00 and checked at
                        // 10:00:01 gives 10:00:02 > 10:00:01, so the new folder and the root are
                        // removed and no copy is made.
                        Directory.Delete("\\Hard Disk\\HydroView_IV");
                        Directory.Delete("\\Hard Disk");
                        lblMessage.Text = resources.GetString("UpgradeFailedDescTextC", Classes.ClassGlobal.Culture);
                    }
                    else
                    {
                        //remove what is already backed up
                        if (File.Exists("\\Hard Disk\\HydroView_IV\\" + Classes.ClassDatabase.DatabaseFileName)) File.Delete("\\Hard Disk\\HydroView_IV\\" + Classes.ClassDatabase.DatabaseFileName);
                        
                        //backup the database
                        File.Copy(Classes.ClassDatabase.DatabasePathName + Classes.ClassDatabase.DatabaseFileName, "\\Hard Disk\\HydroView_IV\\" + Classes.ClassDatabase.DatabaseFileName);
                        // Reached only if the copy did not throw. The earlier delete matters
                        // because File.Copy without an overwrite flag throws when the target
                        // already exists.
                        lblMessage.Text = resources.GetString("LblBackupSuccessDescText", Classes.ClassGlobal.Culture);
                    }
                }
                else lblMessage.Text = resources.GetString("UpgradeFailedDescTextC", Classes.ClassGlobal.Culture);
            }
            catch
            {
                // Any I/O exception from the checks, the folder creation, the delete or the copy
                // ends here with the same message.
                lblMessage.Text = resources.GetString("LblNoDriveTitleText", Classes.ClassGlobal.Culture);
            }
        }

        /// <summary>
        /// Replaces the live database file with the backup, restarts the global state, and puts
        /// back the serial number held before the copy. Each outcome sets lblMessage, and any
        /// exception is caught below.
        /// </summary>
        private void RestoreSettings()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            //try to detect the drive
            try
            {
                //if the drive actually exists then check if the backup file exists
                if (Directory.Exists("\\Hard Disk"))
                {
                    if (File.Exists("\\Hard Disk\\HydroView_IV\\" + Classes.ClassDatabase.DatabaseFileName))
                    {
                        //store the serial number
                        int intSN = Classes.ClassGlobal.SerialNumber;
                        
                        //remove existing
                        if (File.Exists(Classes.ClassDatabase.DatabasePathName + Classes.ClassDatabase.DatabaseFileName))
                        {
                            // The live file is deleted first because File.Copy below will not
                            // overwrite an existing target.
                            File.Delete(Classes.ClassDatabase.DatabasePathName + Classes.ClassDatabase.DatabaseFileName);

                            //wait
                            int intLoop = 10;
                            // intLoop-- tests the old value, so the loop sleeps at most 10 times,
                            // about 10 seconds. If the file still exists after that, the copy
                            // throws and the catch reports it.
                            while (File.Exists(Classes.ClassDatabase.DatabasePathName + Classes.ClassDatabase.DatabaseFileName) && intLoop-- > 0)
                            {
                                Thread.Sleep(1000);
                            }
                        }

                        //restore the database
                        File.Copy("\\Hard Disk\\HydroView_IV\\" + Classes.ClassDatabase.DatabaseFileName, Classes.ClassDatabase.DatabasePathName + Classes.ClassDatabase.DatabaseFileName);

                        //wait
                        int intLoop2 = 10;
                        // Polls in the same way, up to about 10 seconds, for the copied file to
                        // appear before the restart reads it.
                        while (!File.Exists(Classes.ClassDatabase.DatabasePathName + Classes.ClassDatabase.DatabaseFileName) && intLoop2-- > 0)
                        {
                            Thread.Sleep(1000);
                        }

                        //restart
                        Classes.ClassGlobal.GlobalStart();

                        //restore the SN
                        Classes.ClassGlobal.SerialNumber = intSN;
                        // The database value is written and saved only when the restored file
                        // holds a different serial number, which avoids a needless save.
                        if (Classes.ClassDatabase.SerialNumber != intSN)
                        {
                            Classes.ClassDatabase.SerialNumber = intSN;
                            Classes.ClassDatabase.SaveSystemSettings();
                        }

                        lblMessage.Text = resources.GetString("DatabaseRestoredText", Classes.ClassGlobal.Culture);
                    }
                    else lblMessage.Text = resources.GetString("LblNoFileDescText", Classes.ClassGlobal.Culture);
                }
                else lblMessage.Text = resources.GetString("LblNoDriveDescText", Classes.ClassGlobal.Culture);
            }
            catch
            {
                // Covers failures in the delete, the copy, GlobalStart or the settings save, which
                // may leave the live file missing or replaced.
                lblMessage.Text = resources.GetString("LblNoDriveTitleText", Classes.ClassGlobal.Culture);
            }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Releases the designer container, if present, before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region WinForm Constructor

        /// <summary>
        /// Only builds the controls. SetupControls must still be called to apply the colours, texts
        /// and access rules.
        /// </summary>
        public System2Form()
        {
            InitializeComponent();
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnNext = new CustomControls.FancyButton();
            this.btnMenu = new CustomControls.FancyButton();
            this.btnRestore = new CustomControls.FancyButton();
            this.btnBackup = new CustomControls.FancyButton();
            this.lblMessage = new System.Windows.Forms.Label();
            this.tbTitle = new HydroView_IV.ucTitleBar();
            this.SuspendLayout();
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnNext.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnNext.BorderColor = System.Drawing.Color.Black;
            this.btnNext.CornerSize = new System.Drawing.Size(30, 30);
            this.btnNext.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnNext.ForeColor = System.Drawing.Color.Black;
            this.btnNext.HoldDownRepeatAction = false;
            this.btnNext.Location = new System.Drawing.Point(331, 95);
            this.btnNext.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnNext.Name = "btnNext";
            this.btnNext.PressedColour = System.Drawing.Color.LightCyan;
            this.btnNext.RepeatActionSpeed = 0;
            this.btnNext.Size = new System.Drawing.Size(146, 83);
            this.btnNext.TabIndex = 32;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnMenu
            // 
            this.btnMenu.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnMenu.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnMenu.BorderColor = System.Drawing.Color.Black;
            this.btnMenu.CornerSize = new System.Drawing.Size(30, 30);
            this.btnMenu.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnMenu.ForeColor = System.Drawing.Color.Black;
            this.btnMenu.HoldDownRepeatAction = false;
            this.btnMenu.Location = new System.Drawing.Point(331, 186);
            this.btnMenu.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.PressedColour = System.Drawing.Color.LightCyan;
            this.btnMenu.RepeatActionSpeed = 0;
            this.btnMenu.Size = new System.Drawing.Size(146, 83);
            this.btnMenu.TabIndex = 31;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnRestore.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnRestore.BorderColor = System.Drawing.Color.Black;
            this.btnRestore.CornerSize = new System.Drawing.Size(30, 30);
            this.btnRestore.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnRestore.ForeColor = System.Drawing.Color.Black;
            this.btnRestore.HoldDownRepeatAction = false;
            this.btnRestore.Location = new System.Drawing.Point(167, 95);
            this.btnRestore.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.PressedColour = System.Drawing.Color.LightCyan;
            this.btnRestore.RepeatActionSpeed = 0;
            this.btnRestore.Size = new System.Drawing.Size(146, 83);
            this.btnRestore.TabIndex = 34;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnBackup
            // 
            this.btnBackup.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnBackup.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnBackup.BorderColor = System.Drawing.Color.Black;
            this.btnBackup.CornerSize = new System.Drawing.Size(30, 30);
            this.btnBackup.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnBackup.ForeColor = System.Drawing.Color.Black;
            this.btnBackup.HoldDownRepeatAction = false;
            this.btnBackup.Location = new System.Drawing.Point(8, 95);
            this.btnBackup.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.PressedColour = System.Drawing.Color.LightCyan;
            this.btnBackup.RepeatActionSpeed = 0;
            this.btnBackup.Size = new System.Drawing.Size(146, 83);
            this.btnBackup.TabIndex = 35;
            this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblMessage.ForeColor = System.Drawing.Color.Red;
            this.lblMessage.Location = new System.Drawing.Point(15, 191);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(297, 66);
            this.lblMessage.Text = "lblMessage";
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 56;
            // 
            // System2Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnBackup);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "System2Form";
            this.Text = "System2Form";
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private CustomControls.FancyButton btnNext;
        private CustomControls.FancyButton btnMenu;
        private CustomControls.FancyButton btnRestore;
        private CustomControls.FancyButton btnBackup;
        /// <summary>
        /// The single status line for every backup and restore result. It is cleared before each
        /// action and on navigation.
        /// </summary>
        private System.Windows.Forms.Label lblMessage;
        private ucTitleBar tbTitle; 
    }
}
