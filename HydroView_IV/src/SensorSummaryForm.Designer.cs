namespace HydroView_IV
{
    public partial class SensorSummaryForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.sbCurrentCalibration = new CustomControls.SelectionBox();
            this.lblCurrentCalibration = new System.Windows.Forms.Label();
            this.btnOK = new CustomControls.FancyButton();
            this.tmrShow = new System.Windows.Forms.Timer();
            this.btnNext = new CustomControls.FancyButton();
            this.lblLine1Title = new System.Windows.Forms.Label();
            this.lblLine2Title = new System.Windows.Forms.Label();
            this.lblLine3Title = new System.Windows.Forms.Label();
            this.lblLine4Title = new System.Windows.Forms.Label();
            this.btnLine1Value = new CustomControls.FancyButton();
            this.btnLine2Value = new CustomControls.FancyButton();
            this.btnLine3Value = new CustomControls.FancyButton();
            this.btnLine4Value = new CustomControls.FancyButton();
            this.btnAverage = new CustomControls.FancyButton();
            this.tmrFindCalibration = new System.Windows.Forms.Timer();
            this.tbTitle = new HydroView_IV.ucTitleBar();
            this.btnModeToggle = new CustomControls.FancyButton();
            this.SuspendLayout();
            // 
            // sbCurrentCalibration
            // 
            this.sbCurrentCalibration.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.sbCurrentCalibration.Location = new System.Drawing.Point(168, 62);
            this.sbCurrentCalibration.Name = "sbCurrentCalibration";
            this.sbCurrentCalibration.Size = new System.Drawing.Size(150, 30);
            this.sbCurrentCalibration.TabIndex = 53;
            this.sbCurrentCalibration.SelectedIndexChanged += new System.EventHandler(this.sbCurrentCalibration_SelectedIndexChanged);
            // 
            // lblCurrentCalibration
            // 
            this.lblCurrentCalibration.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblCurrentCalibration.Location = new System.Drawing.Point(8, 64);
            this.lblCurrentCalibration.Name = "lblCurrentCalibration";
            this.lblCurrentCalibration.Size = new System.Drawing.Size(154, 28);
            this.lblCurrentCalibration.Text = "lblCurrentCalibration";
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnOK.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnOK.BorderColor = System.Drawing.Color.Black;
            this.btnOK.CornerSize = new System.Drawing.Size(30, 30);
            this.btnOK.HoldDownRepeatAction = false;
            this.btnOK.Location = new System.Drawing.Point(327, 178);
            this.btnOK.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnOK.Name = "btnOK";
            this.btnOK.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnOK.RepeatActionSpeed = 0;
            this.btnOK.Size = new System.Drawing.Size(100, 57);
            this.btnOK.TabIndex = 52;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tmrShow
            // 
            this.tmrShow.Tick += new System.EventHandler(this.tmrShow_Tick);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnNext.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnNext.BorderColor = System.Drawing.Color.Black;
            this.btnNext.CornerSize = new System.Drawing.Size(30, 30);
            this.btnNext.HoldDownRepeatAction = false;
            this.btnNext.Location = new System.Drawing.Point(327, 105);
            this.btnNext.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnNext.Name = "btnNext";
            this.btnNext.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnNext.RepeatActionSpeed = 0;
            this.btnNext.Size = new System.Drawing.Size(100, 57);
            this.btnNext.TabIndex = 70;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lblLine1Title
            // 
            this.lblLine1Title.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblLine1Title.Location = new System.Drawing.Point(8, 105);
            this.lblLine1Title.Name = "lblLine1Title";
            this.lblLine1Title.Size = new System.Drawing.Size(195, 28);
            this.lblLine1Title.Text = "lblLine1Title";
            // 
            // lblLine2Title
            // 
            this.lblLine2Title.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblLine2Title.Location = new System.Drawing.Point(8, 139);
            this.lblLine2Title.Name = "lblLine2Title";
            this.lblLine2Title.Size = new System.Drawing.Size(195, 28);
            this.lblLine2Title.Text = "lblLine2Title";
            // 
            // lblLine3Title
            // 
            this.lblLine3Title.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblLine3Title.Location = new System.Drawing.Point(8, 173);
            this.lblLine3Title.Name = "lblLine3Title";
            this.lblLine3Title.Size = new System.Drawing.Size(195, 28);
            this.lblLine3Title.Text = "lblLine3Title";
            // 
            // lblLine4Title
            // 
            this.lblLine4Title.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblLine4Title.Location = new System.Drawing.Point(8, 207);
            this.lblLine4Title.Name = "lblLine4Title";
            this.lblLine4Title.Size = new System.Drawing.Size(195, 28);
            this.lblLine4Title.Text = "lblLine4Title";
            // 
            // btnLine1Value
            // 
            this.btnLine1Value.BackColor = System.Drawing.Color.White;
            this.btnLine1Value.BorderColor = System.Drawing.Color.Black;
            this.btnLine1Value.Enabled = false;
            this.btnLine1Value.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnLine1Value.Location = new System.Drawing.Point(209, 105);
            this.btnLine1Value.MainColour = System.Drawing.Color.White;
            this.btnLine1Value.Name = "btnLine1Value";
            this.btnLine1Value.PressedColour = System.Drawing.Color.White;
            this.btnLine1Value.Size = new System.Drawing.Size(109, 28);
            this.btnLine1Value.TabIndex = 79;
            // 
            // btnLine2Value
            // 
            this.btnLine2Value.BackColor = System.Drawing.Color.White;
            this.btnLine2Value.BorderColor = System.Drawing.Color.Black;
            this.btnLine2Value.Enabled = false;
            this.btnLine2Value.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnLine2Value.Location = new System.Drawing.Point(209, 139);
            this.btnLine2Value.MainColour = System.Drawing.Color.White;
            this.btnLine2Value.Name = "btnLine2Value";
            this.btnLine2Value.PressedColour = System.Drawing.Color.White;
            this.btnLine2Value.Size = new System.Drawing.Size(109, 28);
            this.btnLine2Value.TabIndex = 80;
            // 
            // btnLine3Value
            // 
            this.btnLine3Value.BackColor = System.Drawing.Color.White;
            this.btnLine3Value.BorderColor = System.Drawing.Color.Black;
            this.btnLine3Value.Enabled = false;
            this.btnLine3Value.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnLine3Value.Location = new System.Drawing.Point(209, 173);
            this.btnLine3Value.MainColour = System.Drawing.Color.White;
            this.btnLine3Value.Name = "btnLine3Value";
            this.btnLine3Value.PressedColour = System.Drawing.Color.White;
            this.btnLine3Value.Size = new System.Drawing.Size(109, 28);
            this.btnLine3Value.TabIndex = 81;
            // 
            // btnLine4Value
            // 
            this.btnLine4Value.BackColor = System.Drawing.Color.White;
            this.btnLine4Value.BorderColor = System.Drawing.Color.Black;
            this.btnLine4Value.Enabled = false;
            this.btnLine4Value.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnLine4Value.Location = new System.Drawing.Point(209, 207);
            this.btnLine4Value.MainColour = System.Drawing.Color.White;
            this.btnLine4Value.Name = "btnLine4Value";
            this.btnLine4Value.PressedColour = System.Drawing.Color.White;
            this.btnLine4Value.Size = new System.Drawing.Size(109, 28);
            this.btnLine4Value.TabIndex = 82;
            // 
            // btnAverage
            // 
            this.btnAverage.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnAverage.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnAverage.BorderColor = System.Drawing.Color.Black;
            this.btnAverage.CornerSize = new System.Drawing.Size(30, 30);
            this.btnAverage.HoldDownRepeatAction = false;
            this.btnAverage.Location = new System.Drawing.Point(23, 52);
            this.btnAverage.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnAverage.Name = "btnAverage";
            this.btnAverage.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnAverage.RepeatActionSpeed = 0;
            this.btnAverage.Size = new System.Drawing.Size(155, 40);
            this.btnAverage.TabIndex = 88;
            this.btnAverage.Click += new System.EventHandler(this.btnAverage_Click);
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 8);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 68;
            // 
            // btnModeToggle
            // 
            this.btnModeToggle.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnModeToggle.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnModeToggle.BorderColor = System.Drawing.Color.Black;
            this.btnModeToggle.CornerSize = new System.Drawing.Size(30, 30);
            this.btnModeToggle.HoldDownRepeatAction = false;
            this.btnModeToggle.Location = new System.Drawing.Point(327, 35);
            this.btnModeToggle.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnModeToggle.Name = "btnModeToggle";
            this.btnModeToggle.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnModeToggle.RepeatActionSpeed = 0;
            this.btnModeToggle.Size = new System.Drawing.Size(100, 57);
            this.btnModeToggle.TabIndex = 94;
            this.btnModeToggle.Click += new System.EventHandler(this.btnModeToggle_Click);
            // 
            // SensorSummaryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Goldenrod;
            this.ClientSize = new System.Drawing.Size(440, 250);
            this.ControlBox = false;
            this.Controls.Add(this.btnModeToggle);
            this.Controls.Add(this.btnAverage);
            this.Controls.Add(this.btnLine4Value);
            this.Controls.Add(this.btnLine3Value);
            this.Controls.Add(this.btnLine2Value);
            this.Controls.Add(this.btnLine1Value);
            this.Controls.Add(this.lblLine4Title);
            this.Controls.Add(this.lblLine3Title);
            this.Controls.Add(this.lblLine2Title);
            this.Controls.Add(this.lblLine1Title);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.sbCurrentCalibration);
            this.Controls.Add(this.lblCurrentCalibration);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(20, 12);
            this.Name = "SensorSummaryForm";
            this.Text = "Logging2Form";
            this.TopMost = true;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SensorSummaryForm_Paint);
            this.ResumeLayout(false);
        }

        #endregion

        private CustomControls.SelectionBox sbCurrentCalibration;
        private System.Windows.Forms.Label lblCurrentCalibration;
        private CustomControls.FancyButton btnOK;
        private ucTitleBar tbTitle;
        private System.Windows.Forms.Timer tmrShow;
        private CustomControls.FancyButton btnNext;
        private System.Windows.Forms.Label lblLine1Title;
        private System.Windows.Forms.Label lblLine2Title;
        private System.Windows.Forms.Label lblLine3Title;
        private System.Windows.Forms.Label lblLine4Title;
        private CustomControls.FancyButton btnLine1Value;
        private CustomControls.FancyButton btnLine2Value;
        private CustomControls.FancyButton btnLine3Value;
        private CustomControls.FancyButton btnLine4Value;
        private CustomControls.FancyButton btnAverage;
        private System.Windows.Forms.Timer tmrFindCalibration;
        private CustomControls.FancyButton btnModeToggle;
    }
}
