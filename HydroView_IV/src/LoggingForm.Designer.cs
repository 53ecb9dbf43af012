namespace HydroView_IV
{
    partial class LoggingForm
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
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnStart = new CustomControls.FancyButton();
            this.btnStop = new CustomControls.FancyButton();
            this.btnMenu = new CustomControls.FancyButton();
            this.tmrLogProgress = new System.Windows.Forms.Timer();
            this.pnlLogFeatures = new System.Windows.Forms.Panel();
            this.btnDown = new CustomControls.FancyButton();
            this.btnUp = new CustomControls.FancyButton();
            this.btnNewLogFeature = new CustomControls.FancyButton();
            this.btnDelLogFeature = new CustomControls.FancyButton();
            this.lblInterval = new System.Windows.Forms.Label();
            this.sbLogInterval = new CustomControls.SelectionBox();
            this.tbTitle = new HydroView_IV.ucTitleBar();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblMessage.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.lblMessage.Location = new System.Drawing.Point(8, 92);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(310, 175);
            this.lblMessage.Text = "lblMessage";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnStart
            // 
            this.btnStart.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnStart.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnStart.BorderColor = System.Drawing.Color.Black;
            this.btnStart.CornerSize = new System.Drawing.Size(30, 30);
            this.btnStart.HoldDownRepeatAction = false;
            this.btnStart.Location = new System.Drawing.Point(327, 95);
            this.btnStart.MainColour = System.Drawing.Color.LimeGreen;
            this.btnStart.Name = "btnStart";
            this.btnStart.PressedColour = System.Drawing.Color.Green;
            this.btnStart.RepeatActionSpeed = 0;
            this.btnStart.Size = new System.Drawing.Size(146, 83);
            this.btnStart.TabIndex = 53;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStop
            // 
            this.btnStop.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnStop.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnStop.BorderColor = System.Drawing.Color.Black;
            this.btnStop.CornerSize = new System.Drawing.Size(30, 30);
            this.btnStop.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnStop.HoldDownRepeatAction = false;
            this.btnStop.Location = new System.Drawing.Point(327, 6);
            this.btnStop.MainColour = System.Drawing.Color.Crimson;
            this.btnStop.Name = "btnStop";
            this.btnStop.PressedColour = System.Drawing.Color.DarkRed;
            this.btnStop.RepeatActionSpeed = 0;
            this.btnStop.Size = new System.Drawing.Size(146, 83);
            this.btnStop.TabIndex = 51;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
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
            this.btnMenu.TabIndex = 50;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // tmrLogProgress
            // 
            this.tmrLogProgress.Interval = 1000;
            this.tmrLogProgress.Tick += new System.EventHandler(this.tmrLogProgress_Tick);
            // 
            // pnlLogFeatures
            // 
            this.pnlLogFeatures.Location = new System.Drawing.Point(69, 95);
            this.pnlLogFeatures.Name = "pnlLogFeatures";
            this.pnlLogFeatures.Size = new System.Drawing.Size(249, 126);
            // 
            // btnDown
            // 
            this.btnDown.BaseColor = System.Drawing.Color.Empty;
            this.btnDown.BorderColor = System.Drawing.Color.Black;
            this.btnDown.CornerSize = new System.Drawing.Size(20, 20);
            this.btnDown.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.btnDown.HoldDownRepeatAction = false;
            this.btnDown.Location = new System.Drawing.Point(8, 171);
            this.btnDown.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnDown.Name = "btnDown";
            this.btnDown.PressedColour = System.Drawing.Color.Empty;
            this.btnDown.RepeatActionSpeed = 250;
            this.btnDown.ScrollDirection = CustomControls.ScrollDirections.None;
            this.btnDown.Size = new System.Drawing.Size(50, 50);
            this.btnDown.TabIndex = 112;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.BaseColor = System.Drawing.Color.Empty;
            this.btnUp.BorderColor = System.Drawing.Color.Black;
            this.btnUp.CornerSize = new System.Drawing.Size(20, 20);
            this.btnUp.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.btnUp.HoldDownRepeatAction = false;
            this.btnUp.Location = new System.Drawing.Point(8, 95);
            this.btnUp.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnUp.Name = "btnUp";
            this.btnUp.PressedColour = System.Drawing.Color.Empty;
            this.btnUp.RepeatActionSpeed = 250;
            this.btnUp.ScrollDirection = CustomControls.ScrollDirections.None;
            this.btnUp.Size = new System.Drawing.Size(50, 50);
            this.btnUp.TabIndex = 111;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnNewLogFeature
            // 
            this.btnNewLogFeature.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnNewLogFeature.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnNewLogFeature.BorderColor = System.Drawing.Color.Black;
            this.btnNewLogFeature.CornerSize = new System.Drawing.Size(20, 20);
            this.btnNewLogFeature.HoldDownRepeatAction = false;
            this.btnNewLogFeature.Location = new System.Drawing.Point(8, 227);
            this.btnNewLogFeature.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnNewLogFeature.Name = "btnNewLogFeature";
            this.btnNewLogFeature.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnNewLogFeature.RepeatActionSpeed = 0;
            this.btnNewLogFeature.Size = new System.Drawing.Size(146, 40);
            this.btnNewLogFeature.TabIndex = 110;
            this.btnNewLogFeature.Click += new System.EventHandler(this.btnNewLogFeature_Click);
            // 
            // btnDelLogFeature
            // 
            this.btnDelLogFeature.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnDelLogFeature.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnDelLogFeature.BorderColor = System.Drawing.Color.Black;
            this.btnDelLogFeature.CornerSize = new System.Drawing.Size(20, 20);
            this.btnDelLogFeature.HoldDownRepeatAction = false;
            this.btnDelLogFeature.Location = new System.Drawing.Point(167, 227);
            this.btnDelLogFeature.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnDelLogFeature.Name = "btnDelLogFeature";
            this.btnDelLogFeature.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnDelLogFeature.RepeatActionSpeed = 0;
            this.btnDelLogFeature.Size = new System.Drawing.Size(146, 40);
            this.btnDelLogFeature.TabIndex = 109;
            this.btnDelLogFeature.Click += new System.EventHandler(this.btnDelLogFeature_Click);
            // 
            // lblInterval
            // 
            this.lblInterval.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblInterval.Location = new System.Drawing.Point(8, 57);
            this.lblInterval.Name = "lblInterval";
            this.lblInterval.Size = new System.Drawing.Size(146, 32);
            this.lblInterval.Text = "lblInterval";
            // 
            // sbLogInterval
            // 
            this.sbLogInterval.Location = new System.Drawing.Point(161, 57);
            this.sbLogInterval.Name = "sbLogInterval";
            this.sbLogInterval.Size = new System.Drawing.Size(157, 30);
            this.sbLogInterval.TabIndex = 115;
            this.sbLogInterval.SelectedIndexChanged += new System.EventHandler(this.sbLogInterval_SelectedIndexChanged);
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 96;
            // 
            // LoggingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.sbLogInterval);
            this.Controls.Add(this.lblInterval);
            this.Controls.Add(this.pnlLogFeatures);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnNewLogFeature);
            this.Controls.Add(this.btnDelLogFeature);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "LoggingForm";
            this.Text = "LoggingForm";
            this.ResumeLayout(false);
        }

        private CustomControls.FancyButton btnStop;
        private CustomControls.FancyButton btnMenu;
        private System.Windows.Forms.Label lblMessage;
        private ucTitleBar tbTitle;
        public CustomControls.FancyButton btnStart;
        private System.Windows.Forms.Timer tmrLogProgress;
        private System.Windows.Forms.Panel pnlLogFeatures;
        internal CustomControls.FancyButton btnDown;
        internal CustomControls.FancyButton btnUp;
        private CustomControls.FancyButton btnNewLogFeature;
        private CustomControls.FancyButton btnDelLogFeature;
        private System.Windows.Forms.Label lblInterval;
        private CustomControls.SelectionBox sbLogInterval;
    }
}
