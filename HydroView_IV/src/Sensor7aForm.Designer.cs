namespace HydroView_IV
{
    partial class Sensor7aForm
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
            this.lblDataInvalid = new System.Windows.Forms.Label();
            this.lblDigIn1 = new System.Windows.Forms.Label();
            this.lblDigIn2 = new System.Windows.Forms.Label();
            this.lblTooCold = new System.Windows.Forms.Label();
            this.lblTooHot = new System.Windows.Forms.Label();
            this.tmrUpdateForm = new System.Windows.Forms.Timer();
            this.iolDataInvalid = new CustomControls.IOLight();
            this.iolDigIn1 = new CustomControls.IOLight();
            this.iolDigIn2 = new CustomControls.IOLight();
            this.iolTooCold = new CustomControls.IOLight();
            this.iolTooHot = new CustomControls.IOLight();
            this.tbTitle = new ucTitleBar();
            this.iolMatTempAlarm = new CustomControls.IOLight();
            this.lblMatTempAlarm = new System.Windows.Forms.Label();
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
            // lblDataInvalid
            // 
            this.lblDataInvalid.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblDataInvalid.Location = new System.Drawing.Point(8, 62);
            this.lblDataInvalid.Name = "lblDataInvalid";
            this.lblDataInvalid.Size = new System.Drawing.Size(203, 24);
            this.lblDataInvalid.Text = "lblDataInvalid";
            // 
            // lblDigIn1
            // 
            this.lblDigIn1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblDigIn1.Location = new System.Drawing.Point(8, 92);
            this.lblDigIn1.Name = "lblDigIn1";
            this.lblDigIn1.Size = new System.Drawing.Size(203, 24);
            this.lblDigIn1.Text = "lblDigIn1";
            // 
            // lblDigIn2
            // 
            this.lblDigIn2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblDigIn2.Location = new System.Drawing.Point(8, 122);
            this.lblDigIn2.Name = "lblDigIn2";
            this.lblDigIn2.Size = new System.Drawing.Size(203, 24);
            this.lblDigIn2.Text = "lblDigIn2";
            // 
            // lblTooCold
            // 
            this.lblTooCold.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblTooCold.Location = new System.Drawing.Point(8, 152);
            this.lblTooCold.Name = "lblTooCold";
            this.lblTooCold.Size = new System.Drawing.Size(203, 24);
            this.lblTooCold.Text = "lblTooCold";
            // 
            // lblTooHot
            // 
            this.lblTooHot.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblTooHot.Location = new System.Drawing.Point(8, 182);
            this.lblTooHot.Name = "lblTooHot";
            this.lblTooHot.Size = new System.Drawing.Size(203, 24);
            this.lblTooHot.Text = "lblTooHot";
            // 
            // tmrUpdateForm
            // 
            this.tmrUpdateForm.Interval = 2000;
            this.tmrUpdateForm.Tick += new System.EventHandler(this.tmrUpdateForm_Tick);
            // 
            // iolDataInvalid
            // 
            this.iolDataInvalid.Location = new System.Drawing.Point(217, 62);
            this.iolDataInvalid.Name = "iolDataInvalid";
            this.iolDataInvalid.OffShade1 = System.Drawing.Color.White;
            this.iolDataInvalid.OffShade2 = System.Drawing.Color.White;
            this.iolDataInvalid.OnShade1 = System.Drawing.Color.Red;
            this.iolDataInvalid.OnShade2 = System.Drawing.Color.Red;
            this.iolDataInvalid.Size = new System.Drawing.Size(24, 24);
            this.iolDataInvalid.TabIndex = 73;
            // 
            // iolDigIn1
            // 
            this.iolDigIn1.Location = new System.Drawing.Point(217, 92);
            this.iolDigIn1.Name = "iolDigIn1";
            this.iolDigIn1.OffShade1 = System.Drawing.Color.White;
            this.iolDigIn1.OffShade2 = System.Drawing.Color.White;
            this.iolDigIn1.OnShade1 = System.Drawing.Color.Red;
            this.iolDigIn1.OnShade2 = System.Drawing.Color.Red;
            this.iolDigIn1.Size = new System.Drawing.Size(24, 24);
            this.iolDigIn1.TabIndex = 74;
            // 
            // iolDigIn2
            // 
            this.iolDigIn2.Location = new System.Drawing.Point(217, 122);
            this.iolDigIn2.Name = "iolDigIn2";
            this.iolDigIn2.OffShade1 = System.Drawing.Color.White;
            this.iolDigIn2.OffShade2 = System.Drawing.Color.White;
            this.iolDigIn2.OnShade1 = System.Drawing.Color.Red;
            this.iolDigIn2.OnShade2 = System.Drawing.Color.Red;
            this.iolDigIn2.Size = new System.Drawing.Size(24, 24);
            this.iolDigIn2.TabIndex = 75;
            // 
            // iolTooCold
            // 
            this.iolTooCold.Location = new System.Drawing.Point(217, 152);
            this.iolTooCold.Name = "iolTooCold";
            this.iolTooCold.OffShade1 = System.Drawing.Color.White;
            this.iolTooCold.OffShade2 = System.Drawing.Color.White;
            this.iolTooCold.OnShade1 = System.Drawing.Color.Red;
            this.iolTooCold.OnShade2 = System.Drawing.Color.Red;
            this.iolTooCold.Size = new System.Drawing.Size(24, 24);
            this.iolTooCold.TabIndex = 76;
            // 
            // iolTooHot
            // 
            this.iolTooHot.Location = new System.Drawing.Point(217, 182);
            this.iolTooHot.Name = "iolTooHot";
            this.iolTooHot.OffShade1 = System.Drawing.Color.White;
            this.iolTooHot.OffShade2 = System.Drawing.Color.White;
            this.iolTooHot.OnShade1 = System.Drawing.Color.Red;
            this.iolTooHot.OnShade2 = System.Drawing.Color.Red;
            this.iolTooHot.Size = new System.Drawing.Size(24, 24);
            this.iolTooHot.TabIndex = 77;
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 72;
            // 
            // iolMatTempAlarm
            // 
            this.iolMatTempAlarm.Location = new System.Drawing.Point(217, 212);
            this.iolMatTempAlarm.Name = "iolMatTempAlarm";
            this.iolMatTempAlarm.OffShade1 = System.Drawing.Color.White;
            this.iolMatTempAlarm.OffShade2 = System.Drawing.Color.White;
            this.iolMatTempAlarm.OnShade1 = System.Drawing.Color.Red;
            this.iolMatTempAlarm.OnShade2 = System.Drawing.Color.Red;
            this.iolMatTempAlarm.Size = new System.Drawing.Size(24, 24);
            this.iolMatTempAlarm.TabIndex = 86;
            // 
            // lblMatTempAlarm
            // 
            this.lblMatTempAlarm.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblMatTempAlarm.Location = new System.Drawing.Point(8, 212);
            this.lblMatTempAlarm.Name = "lblMatTempAlarm";
            this.lblMatTempAlarm.Size = new System.Drawing.Size(203, 24);
            this.lblMatTempAlarm.Text = "lblMatTempAlarm";
            // 
            // Sensor7aForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.iolMatTempAlarm);
            this.Controls.Add(this.lblMatTempAlarm);
            this.Controls.Add(this.iolTooHot);
            this.Controls.Add(this.iolTooCold);
            this.Controls.Add(this.iolDigIn2);
            this.Controls.Add(this.iolDigIn1);
            this.Controls.Add(this.iolDataInvalid);
            this.Controls.Add(this.lblTooHot);
            this.Controls.Add(this.lblTooCold);
            this.Controls.Add(this.lblDigIn2);
            this.Controls.Add(this.lblDigIn1);
            this.Controls.Add(this.lblDataInvalid);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnMenu);
            this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Sensor7aForm";
            this.Text = "Sensor7aForm";
            this.Load += new System.EventHandler(this.Sensor7aForm_Load);
            this.ResumeLayout(false);
        }

        private ucTitleBar tbTitle;
        private CustomControls.FancyButton btnNext;
        private CustomControls.FancyButton btnMenu;
        private System.Windows.Forms.Label lblDataInvalid;
        private System.Windows.Forms.Label lblDigIn1;
        private System.Windows.Forms.Label lblDigIn2;
        private System.Windows.Forms.Label lblTooCold;
        private System.Windows.Forms.Label lblTooHot;
        private System.Windows.Forms.Timer tmrUpdateForm;
        private CustomControls.IOLight iolDataInvalid;
        private CustomControls.IOLight iolDigIn1;
        private CustomControls.IOLight iolDigIn2;
        private CustomControls.IOLight iolTooCold;
        private CustomControls.IOLight iolTooHot;
        private CustomControls.IOLight iolMatTempAlarm;
        private System.Windows.Forms.Label lblMatTempAlarm;
    }
}
