using CustomControls;

namespace HydroView_IV
{
    partial class Sensor7Form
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
            this.lblElectronics = new System.Windows.Forms.Label();
            this.lblResonator = new System.Windows.Forms.Label();
            this.lblMaterial = new System.Windows.Forms.Label();
            this.lblMaximum = new System.Windows.Forms.Label();
            this.lblMinimum = new System.Windows.Forms.Label();
            this.tmrReadTemperatures = new System.Windows.Forms.Timer();
            this.tbTitle = new ucTitleBar();
            this.btnElectronics = new CustomControls.FancyButton();
            this.btnResonator = new CustomControls.FancyButton();
            this.btnMaterial = new CustomControls.FancyButton();
            this.btnMaximum = new CustomControls.FancyButton();
            this.btnMinimum = new CustomControls.FancyButton();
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
            this.btnNext.TabIndex = 48;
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
            this.btnMenu.TabIndex = 47;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // lblElectronics
            // 
            this.lblElectronics.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblElectronics.Location = new System.Drawing.Point(8, 61);
            this.lblElectronics.Name = "lblElectronics";
            this.lblElectronics.Size = new System.Drawing.Size(179, 22);
            this.lblElectronics.Text = "lblElectronics";
            // 
            // lblResonator
            // 
            this.lblResonator.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblResonator.Location = new System.Drawing.Point(8, 95);
            this.lblResonator.Name = "lblResonator";
            this.lblResonator.Size = new System.Drawing.Size(179, 22);
            this.lblResonator.Text = "lblResonator";
            // 
            // lblMaterial
            // 
            this.lblMaterial.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblMaterial.Location = new System.Drawing.Point(8, 129);
            this.lblMaterial.Name = "lblMaterial";
            this.lblMaterial.Size = new System.Drawing.Size(179, 22);
            this.lblMaterial.Text = "lblMaterial";
            // 
            // lblMaximum
            // 
            this.lblMaximum.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblMaximum.Location = new System.Drawing.Point(8, 184);
            this.lblMaximum.Name = "lblMaximum";
            this.lblMaximum.Size = new System.Drawing.Size(179, 22);
            this.lblMaximum.Text = "lblMaximum";
            // 
            // lblMinimum
            // 
            this.lblMinimum.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblMinimum.Location = new System.Drawing.Point(8, 218);
            this.lblMinimum.Name = "lblMinimum";
            this.lblMinimum.Size = new System.Drawing.Size(179, 22);
            this.lblMinimum.Text = "lblMinimum";
            // 
            // tmrReadTemperatures
            // 
            this.tmrReadTemperatures.Interval = 2100;
            this.tmrReadTemperatures.Tick += new System.EventHandler(this.tmrReadTemperatures_Tick);
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 69;
            // 
            // btnElectronics
            // 
            this.btnElectronics.BackColor = System.Drawing.Color.White;
            this.btnElectronics.BorderColor = System.Drawing.Color.Black;
            this.btnElectronics.Enabled = false;
            this.btnElectronics.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnElectronics.Location = new System.Drawing.Point(193, 55);
            this.btnElectronics.MainColour = System.Drawing.Color.White;
            this.btnElectronics.Name = "btnElectronics";
            this.btnElectronics.PressedColour = System.Drawing.Color.White;
            this.btnElectronics.Size = new System.Drawing.Size(100, 28);
            this.btnElectronics.TabIndex = 75;
            // 
            // btnResonator
            // 
            this.btnResonator.BackColor = System.Drawing.Color.White;
            this.btnResonator.BorderColor = System.Drawing.Color.Black;
            this.btnResonator.Enabled = false;
            this.btnResonator.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnResonator.Location = new System.Drawing.Point(193, 89);
            this.btnResonator.MainColour = System.Drawing.Color.White;
            this.btnResonator.Name = "btnResonator";
            this.btnResonator.PressedColour = System.Drawing.Color.White;
            this.btnResonator.Size = new System.Drawing.Size(100, 28);
            this.btnResonator.TabIndex = 76;
            // 
            // btnMaterial
            // 
            this.btnMaterial.BackColor = System.Drawing.Color.White;
            this.btnMaterial.BorderColor = System.Drawing.Color.Black;
            this.btnMaterial.Enabled = false;
            this.btnMaterial.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnMaterial.Location = new System.Drawing.Point(193, 123);
            this.btnMaterial.MainColour = System.Drawing.Color.White;
            this.btnMaterial.Name = "btnMaterial";
            this.btnMaterial.PressedColour = System.Drawing.Color.White;
            this.btnMaterial.Size = new System.Drawing.Size(100, 28);
            this.btnMaterial.TabIndex = 77;
            // 
            // btnMaximum
            // 
            this.btnMaximum.BackColor = System.Drawing.Color.White;
            this.btnMaximum.BorderColor = System.Drawing.Color.Black;
            this.btnMaximum.Enabled = false;
            this.btnMaximum.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnMaximum.Location = new System.Drawing.Point(193, 178);
            this.btnMaximum.MainColour = System.Drawing.Color.White;
            this.btnMaximum.Name = "btnMaximum";
            this.btnMaximum.PressedColour = System.Drawing.Color.White;
            this.btnMaximum.Size = new System.Drawing.Size(100, 28);
            this.btnMaximum.TabIndex = 78;
            // 
            // btnMinimum
            // 
            this.btnMinimum.BackColor = System.Drawing.Color.White;
            this.btnMinimum.BorderColor = System.Drawing.Color.Black;
            this.btnMinimum.Enabled = false;
            this.btnMinimum.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnMinimum.Location = new System.Drawing.Point(193, 212);
            this.btnMinimum.MainColour = System.Drawing.Color.White;
            this.btnMinimum.Name = "btnMinimum";
            this.btnMinimum.PressedColour = System.Drawing.Color.White;
            this.btnMinimum.Size = new System.Drawing.Size(100, 28);
            this.btnMinimum.TabIndex = 79;
            // 
            // Sensor7Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.btnMinimum);
            this.Controls.Add(this.btnMaximum);
            this.Controls.Add(this.btnMaterial);
            this.Controls.Add(this.btnResonator);
            this.Controls.Add(this.btnElectronics);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.lblMinimum);
            this.Controls.Add(this.lblMaximum);
            this.Controls.Add(this.lblMaterial);
            this.Controls.Add(this.lblResonator);
            this.Controls.Add(this.lblElectronics);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnMenu);
            this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Sensor7Form";
            this.Text = "Sensor7Form";
            this.Load += new System.EventHandler(this.Sensor7Form_Load);
            this.Closed += new System.EventHandler(this.Sensor7Form_Closed);
            this.ResumeLayout(false);

        }

        private CustomControls.FancyButton btnNext;
        private CustomControls.FancyButton btnMenu;
        private System.Windows.Forms.Label lblElectronics;
        private System.Windows.Forms.Label lblResonator;
        private System.Windows.Forms.Label lblMaterial;
        private System.Windows.Forms.Label lblMaximum;
        private System.Windows.Forms.Label lblMinimum;
        private System.Windows.Forms.Timer tmrReadTemperatures;
        private ucTitleBar tbTitle;
        private CustomControls.FancyButton btnElectronics;
        private CustomControls.FancyButton btnResonator;
        private CustomControls.FancyButton btnMaterial;
        private CustomControls.FancyButton btnMaximum;
        private CustomControls.FancyButton btnMinimum;
    }
}
