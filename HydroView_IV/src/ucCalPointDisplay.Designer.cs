namespace HydroView_IV {
	partial class ucCalPointDisplay {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.cbInclude = new CustomControls.FancyCheckBox();
            this.btnUnscaled = new CustomControls.FancyButton();
            this.btnMoisture = new CustomControls.FancyButton();
            this.btnDateTime = new CustomControls.FancyButton();
            this.SuspendLayout();
            // 
            // cbInclude
            // 
            this.cbInclude.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbInclude.BaseColour = System.Drawing.Color.PaleGoldenrod;
            this.cbInclude.BorderColour = System.Drawing.Color.DarkBlue;
            this.cbInclude.Checked = false;
            this.cbInclude.Location = new System.Drawing.Point(359, 2);
            this.cbInclude.MainColour = System.Drawing.Color.White;
            this.cbInclude.Name = "cbInclude";
            this.cbInclude.Size = new System.Drawing.Size(28, 28);
            this.cbInclude.TabIndex = 52;
            this.cbInclude.TickColour = System.Drawing.Color.LimeGreen;
            this.cbInclude.Click += new System.EventHandler(this.Control_Clicked);
            // 
            // btnUnscaled
            // 
            this.btnUnscaled.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUnscaled.Location = new System.Drawing.Point(177, 2);
            this.btnUnscaled.MainColour = System.Drawing.Color.White;
            this.btnUnscaled.Name = "btnUnscaled";
            this.btnUnscaled.PressedColour = System.Drawing.Color.White;
            this.btnUnscaled.Size = new System.Drawing.Size(90, 28);
            this.btnUnscaled.TabIndex = 53;
            this.btnUnscaled.Click += new System.EventHandler(this.Control_Clicked);
            // 
            // btnMoisture
            // 
            this.btnMoisture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoisture.Location = new System.Drawing.Point(273, 2);
            this.btnMoisture.MainColour = System.Drawing.Color.White;
            this.btnMoisture.Name = "btnMoisture";
            this.btnMoisture.PressedColour = System.Drawing.Color.White;
            this.btnMoisture.Size = new System.Drawing.Size(80, 28);
            this.btnMoisture.TabIndex = 54;
            this.btnMoisture.Click += new System.EventHandler(this.Control_Clicked);
            // 
            // btnDateTime
            // 
            this.btnDateTime.Location = new System.Drawing.Point(3, 2);
            this.btnDateTime.MainColour = System.Drawing.Color.White;
            this.btnDateTime.Name = "btnDateTime";
            this.btnDateTime.PressedColour = System.Drawing.Color.White;
            this.btnDateTime.Size = new System.Drawing.Size(168, 28);
            this.btnDateTime.TabIndex = 55;
            this.btnDateTime.Click += new System.EventHandler(this.Control_Clicked);
            // 
            // ucCalPointDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.btnDateTime);
            this.Controls.Add(this.btnMoisture);
            this.Controls.Add(this.btnUnscaled);
            this.Controls.Add(this.cbInclude);
            this.Font = new System.Drawing.Font("Arial", 14F);
            this.Name = "ucCalPointDisplay";
            this.Size = new System.Drawing.Size(390, 32);
            this.Click += new System.EventHandler(this.Control_Clicked);
            this.ResumeLayout(false);

		}
        internal CustomControls.FancyButton btnUnscaled;
        internal CustomControls.FancyButton btnMoisture;
        internal CustomControls.FancyCheckBox cbInclude;
        internal CustomControls.FancyButton btnDateTime;
	    #endregion
		
	}
}
