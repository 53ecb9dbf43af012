namespace HydroView_IV
{
    partial class Sensor1aForm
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
            this.lblIOType = new System.Windows.Forms.Label();
            this.lblMoisLo = new System.Windows.Forms.Label();
            this.lblMoisHi = new System.Windows.Forms.Label();
            this.sbIOType = new CustomControls.SelectionBox();
            this.btnNext = new CustomControls.FancyButton();
            this.btnMenu = new CustomControls.FancyButton();
            this.btnMoisHi = new CustomControls.FancyButton();
            this.btnMoisLo = new CustomControls.FancyButton();
            this.tbTitle = new HydroView_IV.ucTitleBar();
            this.SuspendLayout();
            // 
            // lblIOType
            // 
            this.lblIOType.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblIOType.Location = new System.Drawing.Point(12, 96);
            this.lblIOType.Name = "lblIOType";
            this.lblIOType.Size = new System.Drawing.Size(144, 29);
            this.lblIOType.Text = "lblIOType";
            // 
            // lblMoisLo
            // 
            this.lblMoisLo.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblMoisLo.Location = new System.Drawing.Point(13, 220);
            this.lblMoisLo.Name = "lblMoisLo";
            this.lblMoisLo.Size = new System.Drawing.Size(144, 29);
            this.lblMoisLo.Text = "lblMoisLo";
            // 
            // lblMoisHi
            // 
            this.lblMoisHi.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblMoisHi.Location = new System.Drawing.Point(13, 184);
            this.lblMoisHi.Name = "lblMoisHi";
            this.lblMoisHi.Size = new System.Drawing.Size(144, 29);
            this.lblMoisHi.Text = "lblMoisHi";
            // 
            // sbIOType
            // 
            this.sbIOType.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.sbIOType.Location = new System.Drawing.Point(162, 95);
            this.sbIOType.Name = "sbIOType";
            this.sbIOType.Size = new System.Drawing.Size(155, 30);
            this.sbIOType.TabIndex = 40;
            this.sbIOType.SelectedIndexChanged += new System.EventHandler(this.sbIOType_SelectedIndexChanged);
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
            this.btnNext.TabIndex = 1;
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
            this.btnMenu.TabIndex = 0;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // btnMoisHi
            // 
            this.btnMoisHi.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnMoisHi.Location = new System.Drawing.Point(162, 184);
            this.btnMoisHi.Name = "btnMoisHi";
            this.btnMoisHi.Size = new System.Drawing.Size(155, 30);
            this.btnMoisHi.TabIndex = 48;
            this.btnMoisHi.Click += new System.EventHandler(this.btnMoisHi_Click);
            // 
            // btnMoisLo
            // 
            this.btnMoisLo.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnMoisLo.Location = new System.Drawing.Point(162, 220);
            this.btnMoisLo.Name = "btnMoisLo";
            this.btnMoisLo.Size = new System.Drawing.Size(155, 30);
            this.btnMoisLo.TabIndex = 49;
            this.btnMoisLo.Click += new System.EventHandler(this.btnMoisLo_Click);
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 55;
            // 
            // Sensor1aForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.btnMoisLo);
            this.Controls.Add(this.btnMoisHi);
            this.Controls.Add(this.sbIOType);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lblMoisLo);
            this.Controls.Add(this.lblMoisHi);
            this.Controls.Add(this.lblIOType);
            this.Controls.Add(this.btnMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Sensor1aForm";
            this.ResumeLayout(false);

        }

        private CustomControls.FancyButton btnMenu;
        private System.Windows.Forms.Label lblIOType;
        private CustomControls.FancyButton btnNext;
        private CustomControls.SelectionBox sbIOType;
        private ucTitleBar tbTitle;
        public System.Windows.Forms.Label lblMoisLo;
        public System.Windows.Forms.Label lblMoisHi;
        private CustomControls.FancyButton btnMoisHi;
        private CustomControls.FancyButton btnMoisLo;
    }
}
