namespace HydroView_IV
{
    partial class DisplayWizard1Form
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
            this.btn1 = new CustomControls.FancyButton();
            this.btn2 = new CustomControls.FancyButton();
            this.btn4 = new CustomControls.FancyButton();
            this.lblDisplayAreas = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2a = new System.Windows.Forms.Panel();
            this.panel2b = new System.Windows.Forms.Panel();
            this.panel4b = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4d = new System.Windows.Forms.Panel();
            this.panel4c = new System.Windows.Forms.Panel();
            this.btnExit = new CustomControls.FancyButton();
            this.btnNext = new CustomControls.FancyButton();
            this.pnlHighlight = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // btn1
            // 
            this.btn1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn1.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btn1.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btn1.BorderColor = System.Drawing.Color.Black;
            this.btn1.CornerSize = new System.Drawing.Size(30, 30);
            this.btn1.HoldDownRepeatAction = false;
            this.btn1.Location = new System.Drawing.Point(19, 140);
            this.btn1.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btn1.Name = "btn1";
            this.btn1.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btn1.RepeatActionSpeed = 0;
            this.btn1.Size = new System.Drawing.Size(83, 83);
            this.btn1.TabIndex = 101;
            this.btn1.Click += new System.EventHandler(this.btn1_Click);
            // 
            // btn2
            // 
            this.btn2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn2.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btn2.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btn2.BorderColor = System.Drawing.Color.Black;
            this.btn2.CornerSize = new System.Drawing.Size(30, 30);
            this.btn2.HoldDownRepeatAction = false;
            this.btn2.Location = new System.Drawing.Point(125, 140);
            this.btn2.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btn2.Name = "btn2";
            this.btn2.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btn2.RepeatActionSpeed = 0;
            this.btn2.Size = new System.Drawing.Size(83, 83);
            this.btn2.TabIndex = 102;
            this.btn2.Click += new System.EventHandler(this.btn2_Click);
            // 
            // btn4
            // 
            this.btn4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn4.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btn4.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btn4.BorderColor = System.Drawing.Color.Black;
            this.btn4.CornerSize = new System.Drawing.Size(30, 30);
            this.btn4.HoldDownRepeatAction = false;
            this.btn4.Location = new System.Drawing.Point(231, 140);
            this.btn4.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btn4.Name = "btn4";
            this.btn4.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btn4.RepeatActionSpeed = 0;
            this.btn4.Size = new System.Drawing.Size(83, 83);
            this.btn4.TabIndex = 103;
            this.btn4.Click += new System.EventHandler(this.btn4_Click);
            // 
            // lblDisplayAreas
            // 
            this.lblDisplayAreas.Location = new System.Drawing.Point(19, 24);
            this.lblDisplayAreas.Name = "lblDisplayAreas";
            this.lblDisplayAreas.Size = new System.Drawing.Size(334, 34);
            this.lblDisplayAreas.Text = "lblDisplayAreas";
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(19, 71);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(83, 47);
            // 
            // panel2a
            // 
            this.panel2a.Location = new System.Drawing.Point(125, 71);
            this.panel2a.Name = "panel2a";
            this.panel2a.Size = new System.Drawing.Size(83, 22);
            // 
            // panel2b
            // 
            this.panel2b.Location = new System.Drawing.Point(125, 96);
            this.panel2b.Name = "panel2b";
            this.panel2b.Size = new System.Drawing.Size(83, 22);
            // 
            // panel4b
            // 
            this.panel4b.Location = new System.Drawing.Point(231, 96);
            this.panel4b.Name = "panel4b";
            this.panel4b.Size = new System.Drawing.Size(40, 22);
            // 
            // panel3
            // 
            this.panel3.Location = new System.Drawing.Point(231, 71);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(40, 22);
            // 
            // panel4d
            // 
            this.panel4d.Location = new System.Drawing.Point(274, 96);
            this.panel4d.Name = "panel4d";
            this.panel4d.Size = new System.Drawing.Size(40, 22);
            // 
            // panel4c
            // 
            this.panel4c.Location = new System.Drawing.Point(274, 71);
            this.panel4c.Name = "panel4c";
            this.panel4c.Size = new System.Drawing.Size(40, 22);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnExit.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnExit.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnExit.BorderColor = System.Drawing.Color.Black;
            this.btnExit.CornerSize = new System.Drawing.Size(15, 15);
            this.btnExit.HoldDownRepeatAction = false;
            this.btnExit.Location = new System.Drawing.Point(381, 13);
            this.btnExit.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnExit.Name = "btnExit";
            this.btnExit.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnExit.RepeatActionSpeed = 0;
            this.btnExit.Size = new System.Drawing.Size(45, 45);
            this.btnExit.TabIndex = 104;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnNext.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnNext.BorderColor = System.Drawing.Color.Black;
            this.btnNext.CornerSize = new System.Drawing.Size(30, 30);
            this.btnNext.HoldDownRepeatAction = false;
            this.btnNext.Location = new System.Drawing.Point(337, 140);
            this.btnNext.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnNext.Name = "btnNext";
            this.btnNext.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnNext.RepeatActionSpeed = 0;
            this.btnNext.Size = new System.Drawing.Size(83, 83);
            this.btnNext.TabIndex = 112;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // pnlHighlight
            // 
            this.pnlHighlight.BackColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.pnlHighlight.Location = new System.Drawing.Point(17, 69);
            this.pnlHighlight.Name = "pnlHighlight";
            this.pnlHighlight.Size = new System.Drawing.Size(88, 52);
            // 
            // DisplayWizard1Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Goldenrod;
            this.ClientSize = new System.Drawing.Size(440, 250);
            this.ControlBox = false;
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.panel2b);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.panel4d);
            this.Controls.Add(this.panel4c);
            this.Controls.Add(this.panel4b);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2a);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblDisplayAreas);
            this.Controls.Add(this.btn4);
            this.Controls.Add(this.btn2);
            this.Controls.Add(this.btn1);
            this.Controls.Add(this.pnlHighlight);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(20, 12);
            this.Name = "DisplayWizard1Form";
            this.Text = "Logging2Form";
            this.TopMost = true;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DisplayWizard1Form_Paint);
            this.ResumeLayout(false);

        }

        #endregion

        private CustomControls.FancyButton btn1;
        private CustomControls.FancyButton btn2;
        private CustomControls.FancyButton btn4;
        private System.Windows.Forms.Label lblDisplayAreas;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2a;
        private System.Windows.Forms.Panel panel2b;
        private System.Windows.Forms.Panel panel4b;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4d;
        private System.Windows.Forms.Panel panel4c;
        private CustomControls.FancyButton btnExit;
        private CustomControls.FancyButton btnNext;
        private System.Windows.Forms.Panel pnlHighlight;
    }
}
