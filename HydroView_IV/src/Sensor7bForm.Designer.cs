namespace HydroView_IV
{
    partial class Sensor7bForm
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
            this.btnNext = new CustomControls.FancyButton();
            this.btnMenu = new CustomControls.FancyButton();
            this.tmrUpdateForm = new System.Windows.Forms.Timer();
            this.tbTitle = new ucTitleBar();
            this.lblCommsRel = new System.Windows.Forms.Label();
            this.lblCommsRelValue = new System.Windows.Forms.Label();
            this.lblSensorRun = new System.Windows.Forms.Label();
            this.lblSensorRunValue = new System.Windows.Forms.Label();
            this.SuspendLayout();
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
            this.btnNext.TabIndex = 71;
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
            this.btnMenu.TabIndex = 70;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // tmrUpdateForm
            // 
            this.tmrUpdateForm.Interval = 2000;
            this.tmrUpdateForm.Tick += new System.EventHandler(this.tmrUpdateForm_Tick);
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 72;
            // 
            // lblCommsRel
            // 
            this.lblCommsRel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblCommsRel.Location = new System.Drawing.Point(8, 95);
            this.lblCommsRel.Name = "lblCommsRel";
            this.lblCommsRel.Size = new System.Drawing.Size(203, 24);
            this.lblCommsRel.Text = "lblCommsRel";
            // 
            // lblCommsRelValue
            // 
            this.lblCommsRelValue.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblCommsRelValue.Location = new System.Drawing.Point(217, 95);
            this.lblCommsRelValue.Name = "lblCommsRelValue";
            this.lblCommsRelValue.Size = new System.Drawing.Size(101, 24);
            this.lblCommsRelValue.Text = "lblCRV";
            // 
            // lblSensorRun
            // 
            this.lblSensorRun.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblSensorRun.Location = new System.Drawing.Point(8, 154);
            this.lblSensorRun.Name = "lblSensorRun";
            this.lblSensorRun.Size = new System.Drawing.Size(203, 24);
            this.lblSensorRun.Text = "lblSensorRun";
            // 
            // lblSensorRunValue
            // 
            this.lblSensorRunValue.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblSensorRunValue.Location = new System.Drawing.Point(8, 184);
            this.lblSensorRunValue.Name = "lblSensorRunValue";
            this.lblSensorRunValue.Size = new System.Drawing.Size(310, 24);
            this.lblSensorRunValue.Text = "lblSensorRunValue";
            this.lblSensorRunValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Sensor7bForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.lblSensorRunValue);
            this.Controls.Add(this.lblSensorRun);
            this.Controls.Add(this.lblCommsRelValue);
            this.Controls.Add(this.lblCommsRel);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnMenu);
            this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Sensor7bForm";
            this.Text = "Sensor7bForm";
            this.Load += new System.EventHandler(this.Sensor7bForm_Load);
            this.ResumeLayout(false);
        }

        private ucTitleBar tbTitle;
        private CustomControls.FancyButton btnNext;
        private CustomControls.FancyButton btnMenu;
        private System.Windows.Forms.Timer tmrUpdateForm;
        private System.Windows.Forms.Label lblCommsRel;
        private System.Windows.Forms.Label lblCommsRelValue;
        private System.Windows.Forms.Label lblSensorRun;
        private System.Windows.Forms.Label lblSensorRunValue;
    }
}
