namespace HydroView_IV
{
    partial class Sensor8Form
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
            this.btnMenu = new CustomControls.FancyButton();
            this.tmrLoad = new System.Windows.Forms.Timer();
            this.grResonator = new GraphControl.Graph();
            this.lblCompFreq = new System.Windows.Forms.Label();
            this.lblCompAmp = new System.Windows.Forms.Label();
            this.lblFreqValue = new System.Windows.Forms.Label();
            this.lblAmpValue = new System.Windows.Forms.Label();
            this.btnNext = new CustomControls.FancyButton();
            this.tbTitle = new HydroView_IV.ucTitleBar();
            this.SuspendLayout();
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
            // tmrLoad
            // 
            this.tmrLoad.Interval = 1000;
            this.tmrLoad.Tick += new System.EventHandler(this.tmrLoad_Tick);
            // 
            // grResonator
            // 
            this.grResonator.ClickAddPointEnabled = false;
            this.grResonator.ClickAddPointLine = 0;
            this.grResonator.GridLinesEnabled = false;
            this.grResonator.LegendLineLength = 15;
            this.grResonator.Location = new System.Drawing.Point(0, 48);
            this.grResonator.Name = "grResonator";
            this.grResonator.Size = new System.Drawing.Size(371, 195);
            this.grResonator.TabIndex = 49;
            this.grResonator.XGridLineDivider = 0;
            this.grResonator.YAxisRight = false;
            this.grResonator.YGridLineDivider = 0;
            // 
            // lblCompFreq
            // 
            this.lblCompFreq.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.lblCompFreq.Location = new System.Drawing.Point(8, 223);
            this.lblCompFreq.Name = "lblCompFreq";
            this.lblCompFreq.Size = new System.Drawing.Size(191, 22);
            this.lblCompFreq.Text = "lblCompFreq";
            // 
            // lblCompAmp
            // 
            this.lblCompAmp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.lblCompAmp.Location = new System.Drawing.Point(8, 245);
            this.lblCompAmp.Name = "lblCompAmp";
            this.lblCompAmp.Size = new System.Drawing.Size(191, 22);
            this.lblCompAmp.Text = "lblCompAmp";
            // 
            // lblFreqValue
            // 
            this.lblFreqValue.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.lblFreqValue.Location = new System.Drawing.Point(205, 223);
            this.lblFreqValue.Name = "lblFreqValue";
            this.lblFreqValue.Size = new System.Drawing.Size(113, 22);
            this.lblFreqValue.Text = "lblFreqValue";
            // 
            // lblAmpValue
            // 
            this.lblAmpValue.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.lblAmpValue.Location = new System.Drawing.Point(205, 245);
            this.lblAmpValue.Name = "lblAmpValue";
            this.lblAmpValue.Size = new System.Drawing.Size(113, 22);
            this.lblAmpValue.Text = "lblAmpValue";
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
            this.btnNext.TabIndex = 50;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 55;
            // 
            // Sensor8Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lblAmpValue);
            this.Controls.Add(this.lblFreqValue);
            this.Controls.Add(this.lblCompAmp);
            this.Controls.Add(this.lblCompFreq);
            this.Controls.Add(this.btnMenu);
            this.Controls.Add(this.grResonator);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Sensor8Form";
            this.Text = "Sensor8Form";
            this.Load += new System.EventHandler(this.Sensor8Form_Load);
            this.Closed += new System.EventHandler(this.Sensor8Form_Closed);
            this.ResumeLayout(false);
        }

        #endregion

        private CustomControls.FancyButton btnMenu;
        private System.Windows.Forms.Timer tmrLoad;
        private GraphControl.Graph grResonator;
        private System.Windows.Forms.Label lblCompFreq;
        private System.Windows.Forms.Label lblCompAmp;
        private System.Windows.Forms.Label lblFreqValue;
        private System.Windows.Forms.Label lblAmpValue;
        private CustomControls.FancyButton btnNext;
        private ucTitleBar tbTitle;
    }
}
