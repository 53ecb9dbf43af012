/*
 * Runs start-up. On load the form hides and disables the Windows CE taskbar, hides the cursor and
 * starts a half-second timer. On the first tick the timer stops itself, ClassGlobal.GlobalStart
 * loads global data, and the form goes behind the shared Overview form, which is then shown. A
 * hidden serial-number box and OK button take input through the shared on-screen keypad, and OK
 * stores the number in both ClassGlobal and ClassDatabase.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace HydroView_IV
{
    public class SplashForm : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Timer tmrSplash;
        public System.Windows.Forms.Label lblMessage;
        public System.Windows.Forms.TextBox tbSerialNumber;
        public System.Windows.Forms.Button btnOK;

        [DllImport("coredll.dll", CharSet = CharSet.Auto)]
        public static extern int FindWindow(string lpClassName, string lpWindowName);
        [DllImport("coredll.dll", CharSet = CharSet.Auto)]
        public static extern bool ShowWindow(int hwnd, int nCmdShow);
        [DllImport("coredll.dll", CharSet = CharSet.Auto)]
        public static extern bool EnableWindow(int hwnd, bool enabled);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.tmrSplash = new System.Windows.Forms.Timer();
            this.lblMessage = new System.Windows.Forms.Label();
            this.tbSerialNumber = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tmrSplash
            // 
            this.tmrSplash.Interval = 500;
            this.tmrSplash.Tick += new System.EventHandler(this.tmrSplash_Tick);
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblMessage.Location = new System.Drawing.Point(3, 70);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(474, 28);
            this.lblMessage.Text = "lblMessage";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tbSerialNumber
            // 
            this.tbSerialNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSerialNumber.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.tbSerialNumber.Location = new System.Drawing.Point(190, 120);
            this.tbSerialNumber.Name = "tbSerialNumber";
            this.tbSerialNumber.Size = new System.Drawing.Size(100, 28);
            this.tbSerialNumber.TabIndex = 1;
            this.tbSerialNumber.Visible = false;
            this.tbSerialNumber.GotFocus += new System.EventHandler(this.tbSerialNumber_GotFocus);
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.btnOK.Location = new System.Drawing.Point(292, 176);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 50);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // SplashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 272);
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tbSerialNumber);
            this.Controls.Add(this.lblMessage);
            this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashForm";
            this.Text = "SplashForm";
            this.Load += new System.EventHandler(this.SplashForm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        public SplashForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private void SplashForm_Load(object sender, EventArgs e)
        {
            this.lblMessage.Text = "";
            int taskBarHwnd = FindWindow("HHTaskBar", "");
            // A show command of 0 hides the window found by the class name HHTaskBar, and
            // disabling it stops it taking input.
            ShowWindow(taskBarHwnd, 0);
            EnableWindow(taskBarHwnd, false);
            Cursor.Hide();

            // Create 0.5second delay to load global data so the Splash screen is at the foreground 
            this.tmrSplash.Enabled = true;
        }

        // After 0.5second delay, load global data and show the overview
        private void tmrSplash_Tick(object sender, EventArgs e)
        {
            // Stopping the timer first makes it fire once, so global data is loaded only once.
            this.tmrSplash.Enabled = false;

            Classes.ClassGlobal.GlobalStart();

            // Processes messages queued during the load before the overview appears.
            Application.DoEvents();

            this.SendToBack();
            Classes.ClassGlobal.Overview.Show();
        }

        private void tbSerialNumber_GotFocus(object sender, EventArgs e)
        {
            // Focus leaves the box at once, so digits come only from the keypad. Hiding the sign
            // and decimal keys limits entry to whole numbers.
            this.btnOK.Focus();
            Classes.ClassGlobal.Keypad.PlusMinusVisible = false;
            Classes.ClassGlobal.Keypad.DecimalVisible = false;
            Classes.ClassGlobal.Keypad.Target = this.tbSerialNumber;
            Classes.ClassGlobal.Keypad.Show(this);
        }

        // The OK button stores the entered SerialNumber and hides the entry controls
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Convert.ToInt32 throws on empty, non-numeric or out-of-range text.
            Classes.ClassGlobal.SerialNumber = Convert.ToInt32(this.tbSerialNumber.Text);
            Classes.ClassDatabase.SerialNumber = Classes.ClassGlobal.SerialNumber;
            this.tbSerialNumber.Visible = false;
            this.btnOK.Visible = false;
        }
    }
}
