namespace HydroView_IV
{
    partial class System1Form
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
            this.tmrDateTime = new System.Windows.Forms.Timer();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.lblVersionTitle = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.sbLanguage = new CustomControls.SelectionBox();
            this.btnNext = new CustomControls.FancyButton();
            this.btnDateTime = new CustomControls.FancyButton();
            this.btnMenu = new CustomControls.FancyButton();
            this.lblIPValue = new System.Windows.Forms.Label();
            this.lblIPTitle = new System.Windows.Forms.Label();
            this.tbTitle = new ucTitleBar();
            this.lblMemoryUse = new System.Windows.Forms.Label();
            this.lblSerialNoTitle = new System.Windows.Forms.Label();
            this.lblSerialNoValue = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tmrDateTime
            // 
            this.tmrDateTime.Interval = 1000;
            this.tmrDateTime.Tick += new System.EventHandler(this.tmrDateTime_Tick);
            // 
            // lblLanguage
            // 
            this.lblLanguage.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblLanguage.Location = new System.Drawing.Point(8, 173);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(166, 28);
            this.lblLanguage.Text = "lblLanguage";
            // 
            // lblVersionTitle
            // 
            this.lblVersionTitle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblVersionTitle.Location = new System.Drawing.Point(8, 59);
            this.lblVersionTitle.Name = "lblVersionTitle";
            this.lblVersionTitle.Size = new System.Drawing.Size(135, 24);
            this.lblVersionTitle.Text = "lblVersionTitle";
            // 
            // lblVersion
            // 
            this.lblVersion.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblVersion.Location = new System.Drawing.Point(173, 57);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(197, 24);
            this.lblVersion.Text = "lblVersion";
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // sbLanguage
            // 
            this.sbLanguage.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.sbLanguage.Location = new System.Drawing.Point(179, 173);
            this.sbLanguage.Name = "sbLanguage";
            this.sbLanguage.Size = new System.Drawing.Size(139, 30);
            this.sbLanguage.TabIndex = 39;
            this.sbLanguage.SelectedIndexChanged += new System.EventHandler(this.sbLanguage_SelectedIndexChanged);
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
            this.btnNext.TabIndex = 7;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnDateTime
            // 
            this.btnDateTime.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnDateTime.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnDateTime.BorderColor = System.Drawing.Color.Black;
            this.btnDateTime.CornerSize = new System.Drawing.Size(15, 15);
            this.btnDateTime.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnDateTime.ForeColor = System.Drawing.Color.Black;
            this.btnDateTime.HoldDownRepeatAction = false;
            this.btnDateTime.Location = new System.Drawing.Point(3, 229);
            this.btnDateTime.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnDateTime.Name = "btnDateTime";
            this.btnDateTime.PressedColour = System.Drawing.Color.LightCyan;
            this.btnDateTime.RepeatActionSpeed = 0;
            this.btnDateTime.Size = new System.Drawing.Size(315, 40);
            this.btnDateTime.TabIndex = 6;
            this.btnDateTime.Click += new System.EventHandler(this.btnDateTime_Click);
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
            this.btnMenu.TabIndex = 3;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // lblIPValue
            // 
            this.lblIPValue.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblIPValue.Location = new System.Drawing.Point(179, 129);
            this.lblIPValue.Name = "lblIPValue";
            this.lblIPValue.Size = new System.Drawing.Size(139, 24);
            this.lblIPValue.Text = "lblIPValue";
            this.lblIPValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblIPTitle
            // 
            this.lblIPTitle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblIPTitle.Location = new System.Drawing.Point(8, 129);
            this.lblIPTitle.Name = "lblIPTitle";
            this.lblIPTitle.Size = new System.Drawing.Size(162, 24);
            this.lblIPTitle.Text = "lblIPTitle";
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 56;
            // 
            // lblMemoryUse
            // 
            this.lblMemoryUse.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.lblMemoryUse.Location = new System.Drawing.Point(324, 6);
            this.lblMemoryUse.Name = "lblMemoryUse";
            this.lblMemoryUse.Size = new System.Drawing.Size(153, 86);
            this.lblMemoryUse.Text = "Memory Use :";
            // 
            // lblSerialNoTitle
            // 
            this.lblSerialNoTitle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblSerialNoTitle.Location = new System.Drawing.Point(8, 95);
            this.lblSerialNoTitle.Name = "lblSerialNoTitle";
            this.lblSerialNoTitle.Size = new System.Drawing.Size(162, 24);
            this.lblSerialNoTitle.Text = "lblSerialNoTitle";
            // 
            // lblSerialNoValue
            // 
            this.lblSerialNoValue.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblSerialNoValue.Location = new System.Drawing.Point(179, 93);
            this.lblSerialNoValue.Name = "lblSerialNoValue";
            this.lblSerialNoValue.Size = new System.Drawing.Size(139, 24);
            this.lblSerialNoValue.Text = "lblSerialNoValue";
            this.lblSerialNoValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // System1Form
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.lblSerialNoValue);
            this.Controls.Add(this.lblSerialNoTitle);
            this.Controls.Add(this.lblMemoryUse);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.lblIPValue);
            this.Controls.Add(this.lblIPTitle);
            this.Controls.Add(this.sbLanguage);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblVersionTitle);
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnDateTime);
            this.Controls.Add(this.btnMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "System1Form";
            this.Text = "System1Form";
            this.Load += new System.EventHandler(this.System1Form_Load);
            this.ResumeLayout(false);
        }

        private CustomControls.FancyButton btnMenu;
        private System.Windows.Forms.Timer tmrDateTime;
        private CustomControls.FancyButton btnDateTime;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private CustomControls.FancyButton btnNext;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.Label lblVersionTitle;
        private System.Windows.Forms.Label lblVersion;
        private CustomControls.SelectionBox sbLanguage;
        private System.Windows.Forms.Label lblIPValue;
        private System.Windows.Forms.Label lblIPTitle;
        private ucTitleBar tbTitle;
        private System.Windows.Forms.Label lblMemoryUse;
        private System.Windows.Forms.Label lblSerialNoTitle;
        private System.Windows.Forms.Label lblSerialNoValue;
    }
}
