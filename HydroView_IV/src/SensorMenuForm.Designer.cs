namespace HydroView_IV
{
    partial class SensorMenuForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private CustomControls.FancyButton btnFactory;
        private CustomControls.FancyButton btnMenu;
        private CustomControls.FancyButton btnIO;
        private CustomControls.FancyButton btnSigProc;
        public CustomControls.FancyButton btnSensor;
        private CustomControls.FancyButton btnStatus;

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
            this.btnSigProc = new CustomControls.FancyButton();
            this.btnIO = new CustomControls.FancyButton();
            this.btnSensor = new CustomControls.FancyButton();
            this.btnFactory = new CustomControls.FancyButton();
            this.btnMenu = new CustomControls.FancyButton();
            this.btnStatus = new CustomControls.FancyButton();
            this.SuspendLayout();
            // 
            // btnSigProc
            // 
            this.btnSigProc.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnSigProc.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnSigProc.BorderColor = System.Drawing.Color.Black;
            this.btnSigProc.CornerSize = new System.Drawing.Size(30, 30);
            this.btnSigProc.HoldDownRepeatAction = false;
            this.btnSigProc.Location = new System.Drawing.Point(87, 92);
            this.btnSigProc.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnSigProc.Name = "btnSigProc";
            this.btnSigProc.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnSigProc.RepeatActionSpeed = 0;
            this.btnSigProc.Size = new System.Drawing.Size(146, 83);
            this.btnSigProc.TabIndex = 47;
            this.btnSigProc.Click += new System.EventHandler(this.btnSigProc_Click);
            // 
            // btnIO
            // 
            this.btnIO.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnIO.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnIO.BorderColor = System.Drawing.Color.Black;
            this.btnIO.CornerSize = new System.Drawing.Size(30, 30);
            this.btnIO.HoldDownRepeatAction = false;
            this.btnIO.Location = new System.Drawing.Point(254, 3);
            this.btnIO.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnIO.Name = "btnIO";
            this.btnIO.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnIO.RepeatActionSpeed = 0;
            this.btnIO.Size = new System.Drawing.Size(146, 83);
            this.btnIO.TabIndex = 34;
            this.btnIO.Click += new System.EventHandler(this.btnIO_Click);
            // 
            // btnSensor
            // 
            this.btnSensor.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnSensor.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnSensor.BorderColor = System.Drawing.Color.Black;
            this.btnSensor.CornerSize = new System.Drawing.Size(30, 30);
            this.btnSensor.HoldDownRepeatAction = false;
            this.btnSensor.Location = new System.Drawing.Point(87, 3);
            this.btnSensor.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnSensor.Name = "btnSensor";
            this.btnSensor.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnSensor.RepeatActionSpeed = 0;
            this.btnSensor.Size = new System.Drawing.Size(146, 83);
            this.btnSensor.TabIndex = 33;
            this.btnSensor.Click += new System.EventHandler(this.btnSensor_Click);
            // 
            // btnFactory
            // 
            this.btnFactory.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnFactory.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnFactory.BorderColor = System.Drawing.Color.Black;
            this.btnFactory.CornerSize = new System.Drawing.Size(30, 30);
            this.btnFactory.HoldDownRepeatAction = false;
            this.btnFactory.Location = new System.Drawing.Point(254, 92);
            this.btnFactory.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnFactory.Name = "btnFactory";
            this.btnFactory.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnFactory.RepeatActionSpeed = 0;
            this.btnFactory.Size = new System.Drawing.Size(146, 83);
            this.btnFactory.TabIndex = 31;
            this.btnFactory.Click += new System.EventHandler(this.btnFactory_Click);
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
            // btnStatus
            // 
            this.btnStatus.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnStatus.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnStatus.BorderColor = System.Drawing.Color.Black;
            this.btnStatus.CornerSize = new System.Drawing.Size(30, 30);
            this.btnStatus.HoldDownRepeatAction = false;
            this.btnStatus.Location = new System.Drawing.Point(87, 181);
            this.btnStatus.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnStatus.Name = "btnStatus";
            this.btnStatus.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnStatus.RepeatActionSpeed = 0;
            this.btnStatus.Size = new System.Drawing.Size(146, 83);
            this.btnStatus.TabIndex = 48;
            this.btnStatus.Click += new System.EventHandler(this.btnStatus_Click);
            // 
            // SensorMenuForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.btnStatus);
            this.Controls.Add(this.btnSigProc);
            this.Controls.Add(this.btnIO);
            this.Controls.Add(this.btnSensor);
            this.Controls.Add(this.btnFactory);
            this.Controls.Add(this.btnMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SensorMenuForm";
            this.Text = "Sensor0aForm";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
