using CustomControls;

namespace HydroView_IV
{
    public partial class EditCalPointForm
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
            this.btnOK = new CustomControls.FancyButton();
            this.btnDelete = new CustomControls.FancyButton();
            this.tbDateTime = new System.Windows.Forms.TextBox();
            this.btnNote = new CustomControls.FancyButton();
            this.lblUnscaled = new System.Windows.Forms.Label();
            this.lblMoisture = new System.Windows.Forms.Label();
            this.btnMoistureValue = new CustomControls.FancyButton();
            this.lblF = new System.Windows.Forms.Label();
            this.lblV = new System.Windows.Forms.Label();
            this.lblE = new System.Windows.Forms.Label();
            this.btnUnscaledF = new CustomControls.FancyButton();
            this.btnUnscaledV = new CustomControls.FancyButton();
            this.btnUnscaledE = new CustomControls.FancyButton();
            this.tbTitle = new HydroView_IV.ucTitleBar();
            this.SuspendLayout();
            //
            //btnOK
            //
            this.btnOK.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnOK.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnOK.BorderColor = System.Drawing.Color.Black;
            this.btnOK.CornerSize = new System.Drawing.Size(30, 30);
            this.btnOK.HoldDownRepeatAction = false;
            this.btnOK.Location = new System.Drawing.Point(248, 148);
            this.btnOK.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnOK.Name = "btnOK";
            this.btnOK.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnOK.RepeatActionSpeed = 0;
            this.btnOK.Size = new System.Drawing.Size(146, 83);
            this.btnOK.TabIndex = 67;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            //btnDelete
            //
            this.btnDelete.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnDelete.BaseColor = System.Drawing.Color.PaleGoldenrod;
            this.btnDelete.BorderColor = System.Drawing.Color.Black;
            this.btnDelete.CornerSize = new System.Drawing.Size(20, 20);
            this.btnDelete.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnDelete.HoldDownRepeatAction = false;
            this.btnDelete.Location = new System.Drawing.Point(142, 148);
            this.btnDelete.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.PressedColour = System.Drawing.Color.LightSlateGray;
            this.btnDelete.RepeatActionSpeed = 0;
            this.btnDelete.Size = new System.Drawing.Size(100, 83);
            this.btnDelete.TabIndex = 75;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            //
            //tbDateTime
            //
            this.tbDateTime.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.tbDateTime.Location = new System.Drawing.Point(7, 51);
            this.tbDateTime.Name = "tbDateTime";
            this.tbDateTime.Size = new System.Drawing.Size(180, 28);
            this.tbDateTime.TabIndex = 76;
            this.tbDateTime.Text = "tbDateTime";
            //
            //btnNote
            //
            this.btnNote.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnNote.Location = new System.Drawing.Point(200, 51);
            this.btnNote.Name = "btnNote";
            this.btnNote.Size = new System.Drawing.Size(180, 28);
            this.btnNote.TabIndex = 120;
            this.btnNote.Click += new System.EventHandler(this.btnNote_Click);
            //
            //lblUnscaled
            //
            this.lblUnscaled.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblUnscaled.Location = new System.Drawing.Point(7, 85);
            this.lblUnscaled.Name = "lblUnscaled";
            this.lblUnscaled.Size = new System.Drawing.Size(180, 24);
            this.lblUnscaled.Text = "lblUnscaled";
            //
            //lblMoisture
            //
            this.lblMoisture.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblMoisture.Location = new System.Drawing.Point(200, 85);
            this.lblMoisture.Name = "lblMoisture";
            this.lblMoisture.Size = new System.Drawing.Size(180, 24);
            this.lblMoisture.Text = "lblMoisture";
            //
            //btnMoistureValue
            //
            this.btnMoistureValue.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnMoistureValue.Location = new System.Drawing.Point(200, 114);
            this.btnMoistureValue.Name = "btnMoistureValue";
            this.btnMoistureValue.Size = new System.Drawing.Size(100, 28);
            this.btnMoistureValue.TabIndex = 124;
            this.btnMoistureValue.Click += new System.EventHandler(this.NumericBox_Click);
            //
            //lblF
            //
            this.lblF.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblF.Location = new System.Drawing.Point(7, 114);
            this.lblF.Name = "lblF";
            this.lblF.Size = new System.Drawing.Size(23, 25);
            this.lblF.Text = "F";
            //
            //lblV
            //
            this.lblV.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblV.Location = new System.Drawing.Point(7, 158);
            this.lblV.Name = "lblV";
            this.lblV.Size = new System.Drawing.Size(23, 25);
            this.lblV.Text = "V";
            //
            //lblE
            //
            this.lblE.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblE.Location = new System.Drawing.Point(7, 202);
            this.lblE.Name = "lblE";
            this.lblE.Size = new System.Drawing.Size(23, 25);
            this.lblE.Text = "E";
            //
            //btnUnscaledF
            //
            this.btnUnscaledF.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnUnscaledF.Location = new System.Drawing.Point(34, 114);
            this.btnUnscaledF.Name = "btnUnscaledF";
            this.btnUnscaledF.Size = new System.Drawing.Size(100, 28);
            this.btnUnscaledF.TabIndex = 130;
            this.btnUnscaledF.Click += new System.EventHandler(this.NumericBox_Click);
            //
            //btnUnscaledV
            //
            this.btnUnscaledV.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnUnscaledV.Location = new System.Drawing.Point(34, 158);
            this.btnUnscaledV.Name = "btnUnscaledV";
            this.btnUnscaledV.Size = new System.Drawing.Size(100, 28);
            this.btnUnscaledV.TabIndex = 131;
            this.btnUnscaledV.Click += new System.EventHandler(this.NumericBox_Click);
            //
            //btnUnscaledE
            //
            this.btnUnscaledE.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnUnscaledE.Location = new System.Drawing.Point(34, 202);
            this.btnUnscaledE.Name = "btnUnscaledE";
            this.btnUnscaledE.Size = new System.Drawing.Size(100, 28);
            this.btnUnscaledE.TabIndex = 132;
            this.btnUnscaledE.Click += new System.EventHandler(this.NumericBox_Click);
            //
            //tbTitle
            //
            this.tbTitle.Location = new System.Drawing.Point(7, 7);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(310, 38);
            this.tbTitle.TabIndex = 66;
            //
            //EditCalPointForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(400, 240);
            this.ControlBox = false;
            this.Controls.Add(this.btnUnscaledE);
            this.Controls.Add(this.btnUnscaledV);
            this.Controls.Add(this.btnUnscaledF);
            this.Controls.Add(this.lblE);
            this.Controls.Add(this.lblV);
            this.Controls.Add(this.lblF);
            this.Controls.Add(this.btnMoistureValue);
            this.Controls.Add(this.lblMoisture);
            this.Controls.Add(this.lblUnscaled);
            this.Controls.Add(this.btnNote);
            this.Controls.Add(this.tbDateTime);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tbTitle);
            this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(40, 20);
            this.Name = "EditCalPointForm";
            this.Text = "frmEditCalPoint";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmEditCalPoint_Paint);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
