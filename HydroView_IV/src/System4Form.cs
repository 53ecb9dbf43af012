/*
 * Shows the fourth system configuration page, where four check boxes turn streaming and ASCII
 * requests on or off for Ethernet and for the SIM01 module, each writing straight into a
 * ClassGlobal flag. SetupControls must be called before the form is shown: it styles every control
 * from ClassGlobal, loads the saved flags into the boxes and enables each pair only when its link
 * is present. While the page is up, tmrCheckUSB re-polls FindSIM01 once a second and disables the
 * SIM01 options when the module goes away. Both navigation buttons stop that timer before hiding
 * the form.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using HydroView_IV.Classes;
using System.Resources;
using System.Reflection;
using System.IO;

namespace HydroView_IV
{
    public partial class System4Form : Form
    {
        public System4Form()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Restyles and reloads the page each time it is entered, so flags changed in ClassGlobal
        /// elsewhere show up on the next visit. Check state is loaded before availability is
        /// decided, so a disabled box can still show a saved tick.
        /// </summary>
        public void SetupControls()
        {

            ResourceManager rm;
            rm = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rmGeneral;
            rmGeneral = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rmMenu;
            rmMenu = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmMainMenu.LanguageStrings", Assembly.GetExecutingAssembly());

            this.BackColor = ClassGlobal.FormColour;
            if (ClassGlobal.RunningCE) Cursor.Hide();


            tbTitle.BackColor = this.BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            tbTitle.Text = rmMenu.GetString("BtnRemoteCommsText", ClassGlobal.Culture);                
            tbTitle.PageCount = ClassGlobal.SystemConfigPageCount;
            tbTitle.PageNumber = 4;

            btnMenu.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMenu.Text = rm.GetString("BtnMenuText", ClassGlobal.Culture);
            btnMenu.MainColour = ClassGlobal.ButtonColour;
            btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = this.BackColor;
            btnMenu.BaseColor = this.BackColor;
            btnMenu.ForeColor = ClassGlobal.ButtonFontColour;

            btnNext.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnNext.Text = rm.GetString("BtnNextText", ClassGlobal.Culture);
            btnNext.MainColour = ClassGlobal.ButtonColour;
            btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = this.BackColor;
            btnNext.BaseColor = this.BackColor;
            btnNext.ForeColor = ClassGlobal.ButtonFontColour;

            cbEthernetStream.BaseColour = this.BackColor;
            cbEthernetStream.Checked = ClassGlobal.EthernetStream;
            lblEthernetStream.BackColor = ClassGlobal.FormColour;
            lblEthernetStream.ForeColor = ClassGlobal.ControlFontColour;
            lblEthernetStream.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize);
            lblEthernetStream.Text = "#Stream on Ethernet (Port 18)";
            if (ClassGlobal.FindMyIPAddress() == "")
            {
                cbEthernetStream.Enabled = lblEthernetStream.Enabled = false;;
            }
            else
            {
                cbEthernetStream.Enabled = lblEthernetStream.Enabled = true; 
            }

            cbEthernetRequest.BaseColour = this.BackColor;
            cbEthernetRequest.Checked = ClassGlobal.EthernetRequest;
            lblEthernetRequest.BackColor = ClassGlobal.FormColour;
            lblEthernetRequest.ForeColor = ClassGlobal.ControlFontColour;
            lblEthernetRequest.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize);
            lblEthernetRequest.Text = "#ASCII on Ethernet (Port 23)";
            // The request option copies the stream option's availability, so the two Ethernet
            // boxes are enabled or disabled together.
            cbEthernetRequest.Enabled = lblEthernetRequest.Enabled = cbEthernetStream.Enabled;

            cbSIM01Stream.BaseColour = this.BackColor;
            cbSIM01Stream.Checked = ClassGlobal.SIM01Stream;
            lblSIM01Stream.BackColor = ClassGlobal.FormColour;
            lblSIM01Stream.ForeColor = ClassGlobal.ControlFontColour;
            lblSIM01Stream.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize);
            lblSIM01Stream.Text = "#Stream on SIM01";
            
            cbSIM01Request.BaseColour = this.BackColor;
            cbSIM01Request.Checked = ClassGlobal.SIM01Request;
            lblSIM01Request.BackColor = ClassGlobal.FormColour;
            lblSIM01Request.ForeColor = ClassGlobal.ControlFontColour;
            lblSIM01Request.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize);
            lblSIM01Request.Text = "#ASCII on SIM01";

            // Unlike the timer tick, an absent module here only disables the SIM01 boxes and keeps
            // their saved ticks.
            if (ClassGlobal.FindSIM01())
            {
                 cbSIM01Request.Enabled = lblSIM01Request.Enabled = true;
                 cbSIM01Stream.Enabled = lblSIM01Stream.Enabled = true;
            }
            else
            {
                cbSIM01Request.Enabled = lblSIM01Request.Enabled = false;
                cbSIM01Stream.Enabled = lblSIM01Stream.Enabled = false;                
            }



        }

        /// <summary>
        /// The timer is stopped first so it does not keep polling the USB module and changing
        /// controls on a hidden page. System1 is set up before it is shown, so it loads current
        /// values.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            tmrCheckUSB.Enabled = false;
            this.Hide();
            ClassGlobal.System1.SetupControls();
            ClassGlobal.System1.Show();
        }

        private void btnMenu_Click(object sender, EventArgs e)
        {
            // The timer is stopped for the same reason as in btnNext_Click before the main menu
            // takes over.
            tmrCheckUSB.Enabled = false;
            this.Hide();
            ClassGlobal.Menu.Show();
        }

        /// <summary>
        /// Ethernet streaming and Ethernet requests may both be on at once. Only the SIM01 pair
        /// excludes each other.
        /// </summary>
        private void cbEthernetStream_CheckChanged(object sender, EventArgs e)
        {
            ClassGlobal.EthernetStream = cbEthernetStream.Checked;
        }

        private void cbEthernetRequest_CheckChanged(object sender, EventArgs e)
        {
            ClassGlobal.EthernetRequest = cbEthernetRequest.Checked;
        }

        /// <summary>
        /// Stream and request on SIM01 are mutually exclusive, so ticking stream while request is
        /// ticked unticks request. This handler stores only SIM01Stream, so SIM01Request changes
        /// only through the request box's own handler.
        /// </summary>
        private void cbSIM01Stream_CheckChanged(object sender, EventArgs e)
        {
            ClassGlobal.SIM01Stream = cbSIM01Stream.Checked;
            if (cbSIM01Stream.Checked && cbSIM01Request.Checked)
            {
                cbSIM01Request.Checked = false;
            }
        }

        /// <summary>
        /// Mirrors the stream handler: ticking request clears stream, so the option ticked last
        /// wins.
        /// </summary>
        private void cbSIM01Request_CheckChanged(object sender, EventArgs e)
        {
            ClassGlobal.SIM01Request = cbSIM01Request.Checked;
            if (cbSIM01Stream.Checked && cbSIM01Request.Checked)
            {
                cbSIM01Stream.Checked = false;
            }
        }

        //Check the USB connection every second
        private void tmrCheckUSB_Tick(object sender, EventArgs e)
        {
            // Runs on the designer's 1000 ms interval. When the module is missing, both boxes are
            // also unticked, which SetupControls does not do, so a module unplugged while the page
            // is open leaves neither SIM01 option ticked.
            if (ClassGlobal.FindSIM01())
            {
                cbSIM01Request.Enabled = cbSIM01Stream.Enabled = true;
                lblSIM01Request.Enabled = lblSIM01Stream.Enabled = true;
            }
            else
            {
            	cbSIM01Request.Enabled = cbSIM01Stream.Enabled = false;
            cbSIM01Request.Checked = cbSIM01Stream.Checked = false;
            lblSIM01Request.Enabled = lblSIM01Stream.Enabled = false;
            }



        }
        
    }
}
