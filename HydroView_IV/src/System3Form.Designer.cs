using System.Windows.Forms;
using System.Drawing;

namespace HydroView_IV
{
    partial class System3Form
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
            this.btnMedium = new CustomControls.FancyButton();
            this.btnDark = new CustomControls.FancyButton();
            this.btnLight = new CustomControls.FancyButton();
            this.lblSystemColour = new System.Windows.Forms.Label();
            this.tbTitle = new HydroView_IV.ucTitleBar();
            this.btnSetupDisplay = new CustomControls.FancyButton();
            this.SuspendLayout();

            //btnNext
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
            this.btnNext.TabIndex = 35;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            //
            //btnMenu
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
            this.btnMenu.TabIndex = 34;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            //
            //btnMedium
            //
            this.btnMedium.BackColor = System.Drawing.Color.Gainsboro;
            this.btnMedium.BaseColor = System.Drawing.Color.Gainsboro;
            this.btnMedium.BorderColor = System.Drawing.Color.Black;
            this.btnMedium.CornerSize = new System.Drawing.Size(30, 30);
            this.btnMedium.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnMedium.ForeColor = System.Drawing.Color.Black;
            this.btnMedium.HoldDownRepeatAction = false;
            this.btnMedium.Location = new System.Drawing.Point(122, 186);
            this.btnMedium.MainColour = System.Drawing.Color.Gainsboro;
            this.btnMedium.Name = "btnMedium";
            this.btnMedium.PressedColour = System.Drawing.Color.Gainsboro;
            this.btnMedium.RepeatActionSpeed = 0;
            this.btnMedium.Size = new System.Drawing.Size(83, 83);
            this.btnMedium.TabIndex = 59;
            this.btnMedium.Click += new System.EventHandler(this.ColourButton_Click);
            //
            //btnDark
            //
            this.btnDark.BackColor = System.Drawing.Color.DarkGray;
            this.btnDark.BaseColor = System.Drawing.Color.DarkGray;
            this.btnDark.BorderColor = System.Drawing.Color.Black;
            this.btnDark.CornerSize = new System.Drawing.Size(30, 30);
            this.btnDark.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnDark.ForeColor = System.Drawing.Color.Black;
            this.btnDark.HoldDownRepeatAction = false;
            this.btnDark.Location = new System.Drawing.Point(235, 186);
            this.btnDark.MainColour = System.Drawing.Color.DarkGray;
            this.btnDark.Name = "btnDark";
            this.btnDark.PressedColour = System.Drawing.Color.DarkGray;
            this.btnDark.RepeatActionSpeed = 0;
            this.btnDark.Size = new System.Drawing.Size(83, 83);
            this.btnDark.TabIndex = 62;
            this.btnDark.Click += new System.EventHandler(this.ColourButton_Click);
            //
            //btnLight
            //
            this.btnLight.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnLight.BaseColor = System.Drawing.Color.WhiteSmoke;
            this.btnLight.BorderColor = System.Drawing.Color.Black;
            this.btnLight.CornerSize = new System.Drawing.Size(30, 30);
            this.btnLight.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnLight.ForeColor = System.Drawing.Color.Black;
            this.btnLight.HoldDownRepeatAction = false;
            this.btnLight.Location = new System.Drawing.Point(8, 186);
            this.btnLight.MainColour = System.Drawing.Color.WhiteSmoke;
            this.btnLight.Name = "btnLight";
            this.btnLight.PressedColour = System.Drawing.Color.WhiteSmoke;
            this.btnLight.RepeatActionSpeed = 0;
            this.btnLight.Size = new System.Drawing.Size(83, 83);
            this.btnLight.TabIndex = 61;
            this.btnLight.Click += new System.EventHandler(this.ColourButton_Click);
            //
            //lblSystemColour
            //
            this.lblSystemColour.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblSystemColour.Location = new System.Drawing.Point(8, 154);
            this.lblSystemColour.Name = "lblSystemColour";
            this.lblSystemColour.Size = new System.Drawing.Size(310, 24);
            this.lblSystemColour.Text = "lblSystemColour";
            //
            //tbTitle
            //
            this.tbTitle.Location = new System.Drawing.Point(8, 6);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 56;
            //
            //btnSetupDisplay
            //
            this.btnSetupDisplay.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnSetupDisplay.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnSetupDisplay.BorderColor = System.Drawing.Color.Black;
            this.btnSetupDisplay.CornerSize = new System.Drawing.Size(30, 30);
            this.btnSetupDisplay.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnSetupDisplay.ForeColor = System.Drawing.Color.Black;
            this.btnSetupDisplay.HoldDownRepeatAction = false;
            this.btnSetupDisplay.Location = new System.Drawing.Point(88, 50);
            this.btnSetupDisplay.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnSetupDisplay.Name = "btnSetupDisplay";
            this.btnSetupDisplay.PressedColour = System.Drawing.Color.LightCyan;
            this.btnSetupDisplay.RepeatActionSpeed = 0;
            this.btnSetupDisplay.Size = new System.Drawing.Size(146, 83);
            this.btnSetupDisplay.TabIndex = 63;
            this.btnSetupDisplay.Click += new System.EventHandler(this.btnSetupDisplay_Click);
            //
            //System3Form
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.btnSetupDisplay);
            this.Controls.Add(this.lblSystemColour);
            this.Controls.Add(this.btnDark);
            this.Controls.Add(this.btnLight);
            this.Controls.Add(this.btnMedium);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnMenu);
            this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "System3Form";
            this.Text = "System3Form";
            this.ResumeLayout(false);
            
        }

        #endregion
        private CustomControls.FancyButton btnNext;
        private CustomControls.FancyButton btnMenu;
        private ucTitleBar tbTitle;
        private CustomControls.FancyButton btnMedium;
        private CustomControls.FancyButton btnDark;
        private CustomControls.FancyButton btnLight;
        private Label lblSystemColour;
        private CustomControls.FancyButton btnSetupDisplay;
    }
}
