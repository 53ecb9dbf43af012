namespace HydroView_IV
{
    partial class CalibrationsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnNewCalibration = new CustomControls.FancyButton();
            this.btnEditCalibration = new CustomControls.FancyButton();
            this.btnMenu = new CustomControls.FancyButton();
            this.btnDelCalibration = new CustomControls.FancyButton();
            this.btnWriteSensor = new CustomControls.FancyButton();
            this.lblCurrentCalibration = new System.Windows.Forms.Label();
            this.tmrLoad = new System.Windows.Forms.Timer();
            this.btnDown = new CustomControls.FancyButton();
            this.btnUp = new CustomControls.FancyButton();
            this.pnlCalibrations = new System.Windows.Forms.Panel();
            this.tbTitle = new ucTitleBar();
            this.btnExportCalibrations = new CustomControls.FancyButton();
            this.SuspendLayout();
            // 
            // btnNewCalibration
            // 
            this.btnNewCalibration.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnNewCalibration.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnNewCalibration.BorderColor = System.Drawing.Color.Black;
            this.btnNewCalibration.CornerSize = new System.Drawing.Size(30, 30);
            this.btnNewCalibration.HoldDownRepeatAction = false;
            this.btnNewCalibration.Location = new System.Drawing.Point(8, 184);
            this.btnNewCalibration.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnNewCalibration.Name = "btnNewCalibration";
            this.btnNewCalibration.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnNewCalibration.RepeatActionSpeed = 0;
            this.btnNewCalibration.Size = new System.Drawing.Size(146, 83);
            this.btnNewCalibration.TabIndex = 37;
            this.btnNewCalibration.Click += new System.EventHandler(this.btnNewCalibration_Click);
            // 
            // btnEditCalibration
            // 
            this.btnEditCalibration.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnEditCalibration.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnEditCalibration.BorderColor = System.Drawing.Color.Black;
            this.btnEditCalibration.CornerSize = new System.Drawing.Size(20, 20);
            this.btnEditCalibration.HoldDownRepeatAction = false;
            this.btnEditCalibration.Location = new System.Drawing.Point(167, 227);
            this.btnEditCalibration.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnEditCalibration.Name = "btnEditCalibration";
            this.btnEditCalibration.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnEditCalibration.RepeatActionSpeed = 0;
            this.btnEditCalibration.Size = new System.Drawing.Size(146, 40);
            this.btnEditCalibration.TabIndex = 36;
            this.btnEditCalibration.Click += new System.EventHandler(this.btnEditCalibration_Click);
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
            this.btnMenu.TabIndex = 35;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // btnDelCalibration
            // 
            this.btnDelCalibration.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnDelCalibration.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnDelCalibration.BorderColor = System.Drawing.Color.Black;
            this.btnDelCalibration.CornerSize = new System.Drawing.Size(20, 20);
            this.btnDelCalibration.HoldDownRepeatAction = false;
            this.btnDelCalibration.Location = new System.Drawing.Point(167, 184);
            this.btnDelCalibration.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnDelCalibration.Name = "btnDelCalibration";
            this.btnDelCalibration.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnDelCalibration.RepeatActionSpeed = 0;
            this.btnDelCalibration.Size = new System.Drawing.Size(146, 40);
            this.btnDelCalibration.TabIndex = 40;
            this.btnDelCalibration.Click += new System.EventHandler(this.btnDelCalibration_Click);
            // 
            // btnWriteSensor
            // 
            this.btnWriteSensor.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnWriteSensor.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnWriteSensor.BorderColor = System.Drawing.Color.Black;
            this.btnWriteSensor.CornerSize = new System.Drawing.Size(30, 30);
            this.btnWriteSensor.HoldDownRepeatAction = false;
            this.btnWriteSensor.Location = new System.Drawing.Point(327, 95);
            this.btnWriteSensor.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnWriteSensor.Name = "btnWriteSensor";
            this.btnWriteSensor.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnWriteSensor.RepeatActionSpeed = 0;
            this.btnWriteSensor.Size = new System.Drawing.Size(146, 83);
            this.btnWriteSensor.TabIndex = 41;
            this.btnWriteSensor.Click += new System.EventHandler(this.btnWriteSensor_Click);
            // 
            // lblCurrentCalibration
            // 
            this.lblCurrentCalibration.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblCurrentCalibration.Location = new System.Drawing.Point(8, 45);
            this.lblCurrentCalibration.Name = "lblCurrentCalibration";
            this.lblCurrentCalibration.Size = new System.Drawing.Size(307, 25);
            this.lblCurrentCalibration.Text = "lblCurrentCalibration";
            // 
            // tmrLoad
            // 
            this.tmrLoad.Tick += new System.EventHandler(this.tmrLoad_Tick);
            // 
            // btnDown
            // 
            this.btnDown.BaseColor = System.Drawing.Color.Empty;
            this.btnDown.BorderColor = System.Drawing.Color.Black;
            this.btnDown.CornerSize = new System.Drawing.Size(20, 20);
            this.btnDown.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.btnDown.HoldDownRepeatAction = false;
            this.btnDown.Location = new System.Drawing.Point(8, 128);
            this.btnDown.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnDown.Name = "btnDown";
            this.btnDown.PressedColour = System.Drawing.Color.Empty;
            this.btnDown.RepeatActionSpeed = 250;
            this.btnDown.ScrollDirection = CustomControls.ScrollDirections.None;
            this.btnDown.Size = new System.Drawing.Size(50, 50);
            this.btnDown.TabIndex = 75;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.BaseColor = System.Drawing.Color.Empty;
            this.btnUp.BorderColor = System.Drawing.Color.Black;
            this.btnUp.CornerSize = new System.Drawing.Size(20, 20);
            this.btnUp.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.btnUp.HoldDownRepeatAction = false;
            this.btnUp.Location = new System.Drawing.Point(8, 70);
            this.btnUp.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnUp.Name = "btnUp";
            this.btnUp.PressedColour = System.Drawing.Color.Empty;
            this.btnUp.RepeatActionSpeed = 250;
            this.btnUp.ScrollDirection = CustomControls.ScrollDirections.None;
            this.btnUp.Size = new System.Drawing.Size(50, 50);
            this.btnUp.TabIndex = 74;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // pnlCalibrations
            // 
            this.pnlCalibrations.Location = new System.Drawing.Point(64, 70);
            this.pnlCalibrations.Name = "pnlCalibrations";
            this.pnlCalibrations.Size = new System.Drawing.Size(249, 108);
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 43;
            // 
            // btnExportCalibrations
            // 
            this.btnExportCalibrations.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnExportCalibrations.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnExportCalibrations.BorderColor = System.Drawing.Color.Black;
            this.btnExportCalibrations.CornerSize = new System.Drawing.Size(30, 30);
            this.btnExportCalibrations.HoldDownRepeatAction = false;
            this.btnExportCalibrations.Location = new System.Drawing.Point(327, 6);
            this.btnExportCalibrations.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnExportCalibrations.Name = "btnExportCalibrations";
            this.btnExportCalibrations.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnExportCalibrations.RepeatActionSpeed = 0;
            this.btnExportCalibrations.Size = new System.Drawing.Size(146, 83);
            this.btnExportCalibrations.TabIndex = 77;
            this.btnExportCalibrations.Click += new System.EventHandler(this.btnExportCalibrations_Click);
            // 
            // CalibrationsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.btnExportCalibrations);
            this.Controls.Add(this.pnlCalibrations);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.lblCurrentCalibration);
            this.Controls.Add(this.btnWriteSensor);
            this.Controls.Add(this.btnDelCalibration);
            this.Controls.Add(this.btnNewCalibration);
            this.Controls.Add(this.btnEditCalibration);
            this.Controls.Add(this.btnMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CalibrationsForm";
            this.Text = "CalibrationsForm";
            this.ResumeLayout(false);
        }

        private CustomControls.FancyButton btnNewCalibration;
        private CustomControls.FancyButton btnEditCalibration;
        private CustomControls.FancyButton btnMenu;
        private CustomControls.FancyButton btnDelCalibration;
        private CustomControls.FancyButton btnWriteSensor;
        public System.Windows.Forms.Timer tmrLoad;
        private ucTitleBar tbTitle;
        internal CustomControls.FancyButton btnDown;
        internal CustomControls.FancyButton btnUp;
        private System.Windows.Forms.Panel pnlCalibrations;
        private CustomControls.FancyButton btnExportCalibrations;
        public System.Windows.Forms.Label lblCurrentCalibration;
    }
}
