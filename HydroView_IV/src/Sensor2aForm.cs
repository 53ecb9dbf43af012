/*
 * IO test page opened by Sensor2Form's Test I/O button, which disables all its own controls, calls
 * StartTest and shows this page. While the page is visible a timer keeps one status request for
 * the configured sensor in the SensorComms queue; each time that request has completed, the
 * lamps show characters 6 (digital input 1) and 7 (digital I/O 2) of the sensor's status string
 * and the next request is queued. I/O 2 is labelled as an output when its use is one of the
 * output functions (code 2 and up). Back stops the timer, hides the page and enables the
 * controls of Sensor2Form again.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using CustomControls;
using HydroLinkProtocol;
using SensorClass;
using HydroView_IV.Classes;

namespace HydroView_IV
{
    public class Sensor2aForm : Form
    {
        /// <summary>
        /// RequestsComplete value at which the last queued status request is done.
        /// </summary>
        private int requestdone;

        private ucTitleBar tbTitle;
        private FancyButton btnBack;
        private Label lblDigIn1;
        private Label lblDigIO2;
        private IOLight iolDigIn1;
        private IOLight iolDigIO2;
        private Timer tmrUpdateForm;

        public Sensor2aForm()
        {
            InitializeComponent();
        }

        public void SetupControls()
        {
            ResourceManager rmIO = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig2.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rmStatus = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rmMsg = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());
            this.BackColor = ClassGlobal.FormColour;
            if (ClassGlobal.RunningCE) Cursor.Hide();

            tbTitle.BackColor = BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            tbTitle.Text = rmIO.GetString("BtnTestIOText", ClassGlobal.Culture);
            tbTitle.ShowPageTrack = false;

            btnBack.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnBack.Text = rmMsg.GetString("BtnOKText", ClassGlobal.Culture);
            btnBack.MainColour = ClassGlobal.ButtonColour;
            btnBack.PressedColour = ClassGlobal.ButtonPressedColour;
            btnBack.BackColor = BackColor;
            btnBack.BaseColor = BackColor;
            btnBack.ForeColor = ClassGlobal.ButtonFontColour;

            lblDigIn1.Text = rmStatus.GetString("LblDigIn1Text", ClassGlobal.Culture);
            foreach (Label l in new Label[] { lblDigIn1, lblDigIO2 })
            {
                l.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
                l.ForeColor = ClassGlobal.ControlFontColour;
            }
            iolDigIn1.BackColor = BackColor;
            iolDigIO2.BackColor = BackColor;
        }

        /// <summary>
        /// Clears the lamps, labels I/O 2 from the sensor's stored IO2 use (read by Sensor2Form),
        /// queues the first status request and starts polling.
        /// </summary>
        public void StartTest()
        {
            ResourceManager rmStatus = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings", Assembly.GetExecutingAssembly());
            int io2use = -1;
            iolDigIn1.OnOff = false;
            iolDigIO2.OnOff = false;
            try
            {
                Sensor S = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                io2use = S.ConfigIO2Use;
                RequestStatus(S);
            }
            catch { }
            lblDigIO2.Text = rmStatus.GetString(io2use >= 2 ? "LblDigOut2Text" : "LblDigIn2Text", ClassGlobal.Culture);
            tmrUpdateForm.Enabled = true;
        }

        private void RequestStatus(Sensor S)
        {
            requestdone = SensorComms.RequestsComplete + SensorComms.RequestsPending + 1;
            SensorComms.AddRequest(S, HydroLink.MessageType.Read, Sensor.Parameter.SensorStatus, "");
        }

        /// <summary>
        /// Never waits: a tick before the request is done does nothing, so the page stays
        /// responsive and the queue holds at most one of these requests.
        /// </summary>
        private void tmrUpdateForm_Tick(object sender, EventArgs e)
        {
            if (!Visible || SensorComms.RequestsComplete < requestdone) return;
            try
            {
                Sensor S = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                string status = S.SensorStatus;
                if ((status != null) && (status.Length > 7))
                {
                    iolDigIn1.OnOff = (status[6] == '1');
                    iolDigIO2.OnOff = (status[7] == '1');
                }
                RequestStatus(S);
            }
            catch { }
        }

        /// <summary>
        /// Undoes Sensor2Form's Test I/O click, which disabled every control on that page.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            tmrUpdateForm.Enabled = false;
            this.Hide();
            foreach (Control ctrl in ClassGlobal.Sensor2.Controls)
            {
                ctrl.Enabled = true;
            }
        }

        private IOLight NewLamp(int y)
        {
            IOLight l = new IOLight();
            l.Location = new Point(217, y);
            l.Size = new Size(24, 24);
            l.OffShade1 = Color.White;
            l.OffShade2 = Color.White;
            l.OnShade1 = Color.Red;
            l.OnShade2 = Color.Red;
            Controls.Add(l);
            return l;
        }

        private Label NewLabel(int y)
        {
            Label l = new Label();
            l.Font = new Font("Arial", 14F, FontStyle.Regular);
            l.Location = new Point(8, y);
            l.Size = new Size(203, 24);
            Controls.Add(l);
            return l;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            tbTitle = new ucTitleBar();
            tbTitle.Location = new Point(8, 6);
            tbTitle.Size = new Size(310, 38);
            Controls.Add(tbTitle);

            lblDigIn1 = NewLabel(62);
            iolDigIn1 = NewLamp(62);
            lblDigIO2 = NewLabel(92);
            iolDigIO2 = NewLamp(92);

            btnBack = new FancyButton();
            btnBack.BorderColor = Color.Black;
            btnBack.CornerSize = new Size(30, 30);
            btnBack.Location = new Point(327, 184);
            btnBack.Size = new Size(146, 83);
            btnBack.Click += new EventHandler(this.btnBack_Click);
            Controls.Add(btnBack);

            tmrUpdateForm = new Timer();
            tmrUpdateForm.Interval = 1000;
            tmrUpdateForm.Tick += new EventHandler(this.tmrUpdateForm_Tick);

            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(480, 272);
            this.ControlBox = false;
            this.Font = new Font("Arial", 14F, FontStyle.Regular);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "Sensor2aForm";
            this.Text = "Sensor2aForm";
            this.ResumeLayout(false);
        }
    }
}
