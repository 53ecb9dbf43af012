namespace HydroView_IV
{
    partial class System4Form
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
            this.cbEthernetStream = new CustomControls.FancyCheckBox();
            this.cbEthernetRequest = new CustomControls.FancyCheckBox();
            this.cbSIM01Stream = new CustomControls.FancyCheckBox();
            this.cbSIM01Request = new CustomControls.FancyCheckBox();
            this.lblEthernetStream = new System.Windows.Forms.Label();
            this.lblEthernetRequest = new System.Windows.Forms.Label();
            this.lblSIM01Stream = new System.Windows.Forms.Label();
            this.lblSIM01Request = new System.Windows.Forms.Label();
            this.tbTitle = new ucTitleBar();
            this.tmrCheckUSB = new System.Windows.Forms.Timer();
            this.SuspendLayout();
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
            this.btnNext.Location = new System.Drawing.Point(329, 94);
            this.btnNext.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnNext.Name = "btnNext";
            this.btnNext.PressedColour = System.Drawing.Color.LightCyan;
            this.btnNext.RepeatActionSpeed = 0;
            this.btnNext.Size = new System.Drawing.Size(146, 83);
            this.btnNext.TabIndex = 58;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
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
            this.btnMenu.Location = new System.Drawing.Point(329, 185);
            this.btnMenu.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.PressedColour = System.Drawing.Color.LightCyan;
            this.btnMenu.RepeatActionSpeed = 0;
            this.btnMenu.Size = new System.Drawing.Size(146, 83);
            this.btnMenu.TabIndex = 57;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // cbEthernetStream
            // 
            this.cbEthernetStream.Location = new System.Drawing.Point(6, 65);
            this.cbEthernetStream.Name = "cbEthernetStream";
            this.cbEthernetStream.Size = new System.Drawing.Size(35, 35);
            this.cbEthernetStream.TabIndex = 60;
            this.cbEthernetStream.CheckChanged += new System.EventHandler(this.cbEthernetStream_CheckChanged);
            // 
            // cbEthernetRequest
            // 
            this.cbEthernetRequest.Location = new System.Drawing.Point(6, 106);
            this.cbEthernetRequest.Name = "cbEthernetRequest";
            this.cbEthernetRequest.Size = new System.Drawing.Size(35, 35);
            this.cbEthernetRequest.TabIndex = 61;
            this.cbEthernetRequest.CheckChanged += new System.EventHandler(this.cbEthernetRequest_CheckChanged);
            // 
            // cbSIM01Stream
            // 
            this.cbSIM01Stream.Location = new System.Drawing.Point(6, 178);
            this.cbSIM01Stream.Name = "cbSIM01Stream";
            this.cbSIM01Stream.Size = new System.Drawing.Size(35, 35);
            this.cbSIM01Stream.TabIndex = 62;
            this.cbSIM01Stream.CheckChanged += new System.EventHandler(this.cbSIM01Stream_CheckChanged);
            // 
            // cbSIM01Request
            // 
            this.cbSIM01Request.Location = new System.Drawing.Point(6, 219);
            this.cbSIM01Request.Name = "cbSIM01Request";
            this.cbSIM01Request.Size = new System.Drawing.Size(35, 35);
            this.cbSIM01Request.TabIndex = 63;
            this.cbSIM01Request.CheckChanged += new System.EventHandler(this.cbSIM01Request_CheckChanged);
            // 
            // lblEthernetStream
            // 
            this.lblEthernetStream.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblEthernetStream.Location = new System.Drawing.Point(47, 65);
            this.lblEthernetStream.Name = "lblEthernetStream";
            this.lblEthernetStream.Size = new System.Drawing.Size(269, 35);
            this.lblEthernetStream.Text = "lblEthernetStream";
            // 
            // lblEthernetRequest
            // 
            this.lblEthernetRequest.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblEthernetRequest.Location = new System.Drawing.Point(47, 106);
            this.lblEthernetRequest.Name = "lblEthernetRequest";
            this.lblEthernetRequest.Size = new System.Drawing.Size(269, 35);
            this.lblEthernetRequest.Text = "lblEthernetRequest";
            // 
            // lblSIM01Stream
            // 
            this.lblSIM01Stream.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblSIM01Stream.Location = new System.Drawing.Point(47, 178);
            this.lblSIM01Stream.Name = "lblSIM01Stream";
            this.lblSIM01Stream.Size = new System.Drawing.Size(269, 35);
            this.lblSIM01Stream.Text = "lblSIM01Stream";
            // 
            // lblSIM01Request
            // 
            this.lblSIM01Request.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblSIM01Request.Location = new System.Drawing.Point(47, 219);
            this.lblSIM01Request.Name = "lblSIM01Request";
            this.lblSIM01Request.Size = new System.Drawing.Size(269, 35);
            this.lblSIM01Request.Text = "lblSIM01Request";
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(6, 5);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 59;
            // 
            // tmrCheckUSB
            // 
            this.tmrCheckUSB.Interval = 1000;
            this.tmrCheckUSB.Tick += new System.EventHandler(this.tmrCheckUSB_Tick);
            // 
            // System4Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.lblSIM01Request);
            this.Controls.Add(this.lblSIM01Stream);
            this.Controls.Add(this.lblEthernetRequest);
            this.Controls.Add(this.lblEthernetStream);
            this.Controls.Add(this.cbSIM01Request);
            this.Controls.Add(this.cbSIM01Stream);
            this.Controls.Add(this.cbEthernetRequest);
            this.Controls.Add(this.cbEthernetStream);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnMenu);
            this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "System4Form";
            this.Text = "System4Form";
            this.ResumeLayout(false);

        }

        private ucTitleBar tbTitle;
        private CustomControls.FancyButton btnNext;
        private CustomControls.FancyButton btnMenu;
        private CustomControls.FancyCheckBox cbEthernetStream;
        private CustomControls.FancyCheckBox cbEthernetRequest;
        private CustomControls.FancyCheckBox cbSIM01Stream;
        private CustomControls.FancyCheckBox cbSIM01Request;
        private System.Windows.Forms.Label lblEthernetStream;
        private System.Windows.Forms.Label lblEthernetRequest;
        private System.Windows.Forms.Label lblSIM01Stream;
        private System.Windows.Forms.Label lblSIM01Request;
        public System.Windows.Forms.Timer tmrCheckUSB;
    }
}
