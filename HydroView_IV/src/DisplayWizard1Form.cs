/*
 * Lets the user choose one, two or four main display areas. Each choice is written straight into
 * ClassGlobal.MainViewCount, and the pnlHighlight frame moves behind the matching preview panels.
 * SetupControls applies the shared colours, fonts and localized text, then re-syncs the frame from
 * the stored count, so it should run before Show. Show disables the calling form, Exit re-enables
 * it, and Next passes the same caller on to ClassGlobal.DisplayWizard2. The form is only hidden,
 * never closed, so the same instance can be set up and shown again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using HydroView_IV.Classes;
using System.Resources;
using System.Reflection;


namespace HydroView_IV
{
    public partial class DisplayWizard1Form : Form
    {
        /// <summary>
        /// Form that opened the wizard. It may be null, in which case every Enabled and Visible
        /// change on it is skipped.
        /// </summary>
        Form CallingForm;

        public DisplayWizard1Form()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This overloads Form.Show rather than overriding it, so the caller is disabled only when
        /// this overload is used.
        /// </summary>
        public void Show(Form Caller)
        {
            CallingForm = Caller;

            if (CallingForm != null)
                CallingForm.Enabled = false;

            base.Show();
        }

        /// <summary>
        /// The count is stored as soon as a button is pressed, not when Next is pressed. Each Left
        /// value sits 2 px left of its button's x (19, 125, 231), so the 88 px wide frame surrounds
        /// the 83 px preview panels above the buttons.
        /// </summary>
        private void btn1_Click(object sender, EventArgs e)
        {
            ClassGlobal.MainViewCount = 1;
            pnlHighlight.Left = 17;
        }

        private void btn2_Click(object sender, EventArgs e)
        {
            ClassGlobal.MainViewCount = 2;
            pnlHighlight.Left = 123;
        }

        private void btn4_Click(object sender, EventArgs e)
        {
            ClassGlobal.MainViewCount = 4;
            pnlHighlight.Left = 229;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // The second step is set up before it is shown, so its controls are ready when it
            // appears.
            ClassGlobal.DisplayWizard2.SetupControls(1);

            this.Hide();

            // The caller is made visible, but its Enabled state is not touched here, so it stays
            // as Show left it while the second step receives the same caller.
            if (CallingForm != null)
                CallingForm.Visible = true;

            ClassGlobal.DisplayWizard2.Show(CallingForm);
        }

        /// <summary>
        /// The caller is re-enabled before this form hides. The stored view count keeps whichever
        /// button was last pressed.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            if (CallingForm != null)
                CallingForm.Enabled = true;
            this.Hide();
        }

        private void DisplayWizard1Form_Paint(object sender, PaintEventArgs e)
        {
            ClassGlobal.DrawFormBevel(sender, e);
        }

        public void SetupControls()
        {
            // Label and Next text come from the FrmSystemMenu1 language resources for
            // ClassGlobal.Culture.
            var resources = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", Assembly.GetExecutingAssembly());

            this.BackColor = ClassGlobal.PopupColour;

            if (ClassGlobal.RunningCE)
                Cursor.Hide();

            #region Buttons
            btn1.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btn1.Text = "1";
            btn1.MainColour = ClassGlobal.FunctionButtonColour;
            btn1.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btn1.BackColor = BackColor;
            btn1.BaseColor = BackColor;
            btn1.ForeColor = ClassGlobal.ButtonFontColour;
            btn1.Enabled = true;

            btn2.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btn2.Text = "2";
            btn2.MainColour = ClassGlobal.FunctionButtonColour;
            btn2.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btn2.BackColor = BackColor;
            btn2.BaseColor = BackColor;
            btn2.ForeColor = ClassGlobal.ButtonFontColour;
            btn2.Enabled = true;

            btn4.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btn4.Text = "4";
            btn4.MainColour = ClassGlobal.FunctionButtonColour;
            btn4.PressedColour = ClassGlobal.FunctionButtonPressedColour;
            btn4.BackColor = BackColor;
            btn4.BaseColor = BackColor;
            btn4.ForeColor = ClassGlobal.ButtonFontColour;
            btn4.Enabled = true;

            btnNext.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnNext.Text = resources.GetString("BtnNextText", ClassGlobal.Culture);
            btnNext.MainColour = ClassGlobal.ButtonColour;
            btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = BackColor;
            btnNext.BaseColor = BackColor;
            btnNext.ForeColor = ClassGlobal.ButtonFontColour;
            btnNext.BorderColor = Color.Black;
            btnNext.Enabled = true;
            #endregion

            #region X - Exit button
            btnExit.Font = new Font(ClassGlobal.ControlFontName, 20f, FontStyle.Regular);
            btnExit.Text = "X";
            btnExit.MainColour = ClassGlobal.ButtonColour;
            btnExit.PressedColour = ClassGlobal.ButtonPressedColour;
            btnExit.BackColor = BackColor;
            btnExit.BaseColor = BackColor;
            btnExit.ForeColor = Color.Red;
            btnExit.BorderColor = Color.Black;

            btnExit.Enabled = true;
            #endregion

            #region Labels
            lblDisplayAreas.Text = resources.GetString("LblMainViewCountText", ClassGlobal.Culture);
            lblDisplayAreas.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblDisplayAreas.ForeColor = ClassGlobal.ControlFontColour;

            // The frame is placed for the count already stored. For example, a stored 2 puts Left
            // at 123, around the two-area preview.
            switch (ClassGlobal.MainViewCount)
            {
                case 1:
                    pnlHighlight.Left = 17;
                    break;
                case 2:
                    pnlHighlight.Left = 123;
                    break;
                case 4:
                    pnlHighlight.Left = 229;
                    break;
                default:
                    // Any other count, such as 0 or 3, shows the frame on the one-area preview
                    // without changing MainViewCount itself.
                    pnlHighlight.Left = 17;
                    break;
            }

            #endregion


        }

    }
}
