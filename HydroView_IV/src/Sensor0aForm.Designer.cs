namespace HydroView_IV
{
    partial class Sensor0aForm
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
            this.btnUpgrade = new CustomControls.FancyButton();
            this.btnNext = new CustomControls.FancyButton();
            this.btnMenu = new CustomControls.FancyButton();
            this.tbTitle = new ucTitleBar();
            this.btnEventLog = new CustomControls.FancyButton();
            this.SuspendLayout();
            // 
            // btnUpgrade
            // 
            this.btnUpgrade.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnUpgrade.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnUpgrade.BorderColor = System.Drawing.Color.Black;
            this.btnUpgrade.CornerSize = new System.Drawing.Size(30, 30);
            this.btnUpgrade.HoldDownRepeatAction = false;
            this.btnUpgrade.Location = new System.Drawing.Point(93, 72);
            this.btnUpgrade.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnUpgrade.Name = "btnUpgrade";
            this.btnUpgrade.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnUpgrade.RepeatActionSpeed = 0;
            this.btnUpgrade.Size = new System.Drawing.Size(146, 83);
            this.btnUpgrade.TabIndex = 47;
            this.btnUpgrade.Click += new System.EventHandler(this.btnUpgrade_Click);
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
            // tbTitle
            // 
            this.tbTitle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 45;
            // 
            // btnEventLog
            // 
            this.btnEventLog.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnEventLog.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnEventLog.BorderColor = System.Drawing.Color.Black;
            this.btnEventLog.CornerSize = new System.Drawing.Size(30, 30);
            this.btnEventLog.HoldDownRepeatAction = false;
            this.btnEventLog.Location = new System.Drawing.Point(93, 161);
            this.btnEventLog.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnEventLog.Name = "btnEventLog";
            this.btnEventLog.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnEventLog.RepeatActionSpeed = 0;
            this.btnEventLog.Size = new System.Drawing.Size(146, 83);
            this.btnEventLog.TabIndex = 48;
            this.btnEventLog.Click += new System.EventHandler(this.btnEventLog_Click);
            // 
            // Sensor0aForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.btnEventLog);
            this.Controls.Add(this.btnUpgrade);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Sensor0aForm";
            this.Text = "Sensor0aForm";
            this.ResumeLayout(false);

        }

        #endregion

        private CustomControls.FancyButton btnNext;
        private CustomControls.FancyButton btnMenu;
        private ucTitleBar tbTitle;
        private CustomControls.FancyButton btnUpgrade;
        private CustomControls.FancyButton btnEventLog;
    }
}
