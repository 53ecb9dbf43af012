namespace HydroView_IV
{
    partial class Sensor3aForm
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
            this.btnNext = new CustomControls.FancyButton();
            this.btnMenu = new CustomControls.FancyButton();
            this.lblATTime = new System.Windows.Forms.Label();
            this.lblATDevThresh = new System.Windows.Forms.Label();
            this.btnATDevThresh = new CustomControls.FancyButton();
            this.btnATTime = new CustomControls.FancyButton();
            this.tbTitle = new ucTitleBar();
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
            this.btnNext.TabIndex = 32;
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
            this.btnMenu.TabIndex = 31;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // lblATTime
            // 
            this.lblATTime.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblATTime.Location = new System.Drawing.Point(8, 97);
            this.lblATTime.Name = "lblATTime";
            this.lblATTime.Size = new System.Drawing.Size(178, 28);
            this.lblATTime.Text = "lblATTime";
            // 
            // lblATDevThresh
            // 
            this.lblATDevThresh.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblATDevThresh.Location = new System.Drawing.Point(8, 150);
            this.lblATDevThresh.Name = "lblATDevThresh";
            this.lblATDevThresh.Size = new System.Drawing.Size(178, 66);
            this.lblATDevThresh.Text = "lblATDevThresh";
            // 
            // btnATDevThresh
            // 
            this.btnATDevThresh.Location = new System.Drawing.Point(189, 148);
            this.btnATDevThresh.Name = "btnATDevThresh";
            this.btnATDevThresh.Size = new System.Drawing.Size(129, 30);
            this.btnATDevThresh.TabIndex = 57;
            this.btnATDevThresh.Click += new System.EventHandler(this.btnATDevThresh_Click);
            // 
            // btnATTime
            // 
            this.btnATTime.Location = new System.Drawing.Point(189, 95);
            this.btnATTime.Name = "btnATTime";
            this.btnATTime.Size = new System.Drawing.Size(129, 30);
            this.btnATTime.TabIndex = 80;
            this.btnATTime.Click += new System.EventHandler(this.btnATTime_Click);
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 66;
            // 
            // Sensor3aForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.btnATTime);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.btnATDevThresh);
            this.Controls.Add(this.lblATDevThresh);
            this.Controls.Add(this.lblATTime);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Sensor3aForm";
            this.Text = "Sensor3Form";
            this.ResumeLayout(false);

        }

        #endregion

        private CustomControls.FancyButton btnNext;
        private CustomControls.FancyButton btnMenu;
        private System.Windows.Forms.Label lblATTime;
        private System.Windows.Forms.Label lblATDevThresh;
        private CustomControls.FancyButton btnATDevThresh;
        private ucTitleBar tbTitle;
        private CustomControls.FancyButton btnATTime;
    }
}
