using System.Resources;
using CustomControls;
namespace HydroView_IV
{
    partial class MenuForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.btnExit = new CustomControls.FancyButton();
            this.btnOverview = new CustomControls.FancyButton();
            this.btnSystemSetup = new CustomControls.FancyButton();
            this.btnSensorConfig = new CustomControls.FancyButton();
            this.btnUserAccounts = new CustomControls.FancyButton();
            this.btnCalibrations = new CustomControls.FancyButton();
            this.btnLogging = new CustomControls.FancyButton();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnExit.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnExit.BorderColor = System.Drawing.Color.Black;
            this.btnExit.CornerSize = new System.Drawing.Size(30, 30);
            this.btnExit.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnExit.ForeColor = System.Drawing.Color.White;
            this.btnExit.HoldDownRepeatAction = false;
            this.btnExit.Location = new System.Drawing.Point(0, 54);
            this.btnExit.MainColour = System.Drawing.Color.DarkRed;
            this.btnExit.Name = "btnExit";
            this.btnExit.PressedColour = System.Drawing.Color.IndianRed;
            this.btnExit.RepeatActionSpeed = 0;
            this.btnExit.Size = new System.Drawing.Size(81, 160);
            this.btnExit.TabIndex = 3;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnOverview
            // 
            this.btnOverview.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnOverview.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnOverview.BorderColor = System.Drawing.Color.Black;
            this.btnOverview.CornerSize = new System.Drawing.Size(30, 30);
            this.btnOverview.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnOverview.ForeColor = System.Drawing.Color.Black;
            this.btnOverview.HoldDownRepeatAction = false;
            this.btnOverview.Location = new System.Drawing.Point(87, 3);
            this.btnOverview.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnOverview.Name = "btnOverview";
            this.btnOverview.PressedColour = System.Drawing.Color.LightCyan;
            this.btnOverview.RepeatActionSpeed = 0;
            this.btnOverview.Size = new System.Drawing.Size(146, 83);
            this.btnOverview.TabIndex = 4;
            this.btnOverview.Click += new System.EventHandler(this.btnOverview_Click);
            // 
            // btnSystemSetup
            // 
            this.btnSystemSetup.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnSystemSetup.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnSystemSetup.BorderColor = System.Drawing.Color.Black;
            this.btnSystemSetup.CornerSize = new System.Drawing.Size(30, 30);
            this.btnSystemSetup.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnSystemSetup.ForeColor = System.Drawing.Color.Black;
            this.btnSystemSetup.HoldDownRepeatAction = false;
            this.btnSystemSetup.Location = new System.Drawing.Point(87, 92);
            this.btnSystemSetup.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnSystemSetup.Name = "btnSystemSetup";
            this.btnSystemSetup.PressedColour = System.Drawing.Color.LightCyan;
            this.btnSystemSetup.RepeatActionSpeed = 0;
            this.btnSystemSetup.Size = new System.Drawing.Size(146, 83);
            this.btnSystemSetup.TabIndex = 5;
            this.btnSystemSetup.Click += new System.EventHandler(this.btnSystemSetup_Click);
            // 
            // btnSensorConfig
            // 
            this.btnSensorConfig.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnSensorConfig.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnSensorConfig.BorderColor = System.Drawing.Color.Black;
            this.btnSensorConfig.CornerSize = new System.Drawing.Size(30, 30);
            this.btnSensorConfig.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnSensorConfig.ForeColor = System.Drawing.Color.Black;
            this.btnSensorConfig.HoldDownRepeatAction = false;
            this.btnSensorConfig.Location = new System.Drawing.Point(87, 181);
            this.btnSensorConfig.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnSensorConfig.Name = "btnSensorConfig";
            this.btnSensorConfig.PressedColour = System.Drawing.Color.LightCyan;
            this.btnSensorConfig.RepeatActionSpeed = 0;
            this.btnSensorConfig.Size = new System.Drawing.Size(146, 83);
            this.btnSensorConfig.TabIndex = 6;
            this.btnSensorConfig.Click += new System.EventHandler(this.btnSensorConfig_Click);
            // 
            // btnUserAccounts
            // 
            this.btnUserAccounts.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnUserAccounts.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnUserAccounts.BorderColor = System.Drawing.Color.Black;
            this.btnUserAccounts.CornerSize = new System.Drawing.Size(30, 30);
            this.btnUserAccounts.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnUserAccounts.ForeColor = System.Drawing.Color.Black;
            this.btnUserAccounts.HoldDownRepeatAction = false;
            this.btnUserAccounts.Location = new System.Drawing.Point(254, 92);
            this.btnUserAccounts.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnUserAccounts.Name = "btnUserAccounts";
            this.btnUserAccounts.PressedColour = System.Drawing.Color.LightCyan;
            this.btnUserAccounts.RepeatActionSpeed = 0;
            this.btnUserAccounts.Size = new System.Drawing.Size(146, 83);
            this.btnUserAccounts.TabIndex = 7;
            this.btnUserAccounts.Click += new System.EventHandler(this.btnUserAccounts_Click);
            // 
            // btnCalibrations
            // 
            this.btnCalibrations.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnCalibrations.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnCalibrations.BorderColor = System.Drawing.Color.Black;
            this.btnCalibrations.CornerSize = new System.Drawing.Size(30, 30);
            this.btnCalibrations.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnCalibrations.ForeColor = System.Drawing.Color.Black;
            this.btnCalibrations.HoldDownRepeatAction = false;
            this.btnCalibrations.Location = new System.Drawing.Point(254, 3);
            this.btnCalibrations.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnCalibrations.Name = "btnCalibrations";
            this.btnCalibrations.PressedColour = System.Drawing.Color.LightCyan;
            this.btnCalibrations.RepeatActionSpeed = 0;
            this.btnCalibrations.Size = new System.Drawing.Size(146, 83);
            this.btnCalibrations.TabIndex = 8;
            this.btnCalibrations.Click += new System.EventHandler(this.btnCalibrations_Click);
            // 
            // btnLogging
            // 
            this.btnLogging.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnLogging.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnLogging.BorderColor = System.Drawing.Color.Black;
            this.btnLogging.CornerSize = new System.Drawing.Size(30, 30);
            this.btnLogging.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnLogging.ForeColor = System.Drawing.Color.Black;
            this.btnLogging.HoldDownRepeatAction = false;
            this.btnLogging.Location = new System.Drawing.Point(254, 181);
            this.btnLogging.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnLogging.Name = "btnLogging";
            this.btnLogging.PressedColour = System.Drawing.Color.LightCyan;
            this.btnLogging.RepeatActionSpeed = 0;
            this.btnLogging.Size = new System.Drawing.Size(146, 83);
            this.btnLogging.TabIndex = 9;
            this.btnLogging.Click += new System.EventHandler(this.btnLogging_Click);
            // 
            // MenuForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.btnLogging);
            this.Controls.Add(this.btnCalibrations);
            this.Controls.Add(this.btnUserAccounts);
            this.Controls.Add(this.btnSensorConfig);
            this.Controls.Add(this.btnSystemSetup);
            this.Controls.Add(this.btnOverview);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MenuForm";
            this.Text = "MenuForm";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        public FancyButton btnExit;
        private FancyButton btnOverview;
        private FancyButton btnSystemSetup;
        public FancyButton btnSensorConfig;
        private FancyButton btnUserAccounts;
        public FancyButton btnCalibrations;
        public FancyButton btnLogging;
    }
}
