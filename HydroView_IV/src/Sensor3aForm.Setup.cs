/*
 * Applies the global theme and localised captions to every control on the page before it is shown.
 * Fonts and colours come from ClassGlobal, and the text comes from resource tables read in
 * ClassGlobal.Culture. readingconfig is held true for the whole setup, so nothing done here sends
 * a write to the sensor. SetupControls gives the title bar a fixed page count and number, and
 * SetupTitleBar can replace them afterwards.
 */
using System.Text;
using System.Reflection;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using HydroView_IV.Classes;
using SensorClass;

namespace HydroView_IV
{
    public partial class Sensor3aForm
    {
        public void SetupControls()
        {
            // Each GetString call below looks its key up for ClassGlobal.Culture and falls back
            // along the parent-culture chain to the neutral resources.
            ResourceManager rm_1 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rm_3 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.BackupFile.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rm_4 = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig3.LanguageStrings", Assembly.GetExecutingAssembly());

            //main
            this.BackColor = ClassGlobal.FormColour;
            if (ClassGlobal.RunningCE)
            {
                Cursor.Hide();
            }

            // Setting captions, fonts and colours may raise TextChanged on the value buttons. With
            // this flag true, their handlers skip the sensor write.
            readingconfig = true;

            this.tbTitle.BackColor = this.BackColor;
            this.tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            this.tbTitle.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            this.tbTitle.Text = rm_1.GetString("AutoTrackText", ClassGlobal.Culture);
            // These are the defaults for this page, so a later call to SetupTitleBar must come
            // after SetupControls, or these values overwrite it.
            this.tbTitle.PageCount = 4;
            this.tbTitle.PageNumber = 2;

            this.btnMenu.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            this.btnMenu.Text = rm_1.GetString("BtnMenuText", ClassGlobal.Culture);
            this.btnMenu.MainColour = ClassGlobal.ButtonColour;
            this.btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            this.btnMenu.BackColor = this.BackColor;
            // BackColor and BaseColor replace the PaleGoldenrod set in the designer with the form
            // colour, and the same is done for Next and both value buttons.
            this.btnMenu.BaseColor = this.BackColor;
            this.btnMenu.ForeColor = ClassGlobal.ButtonFontColour;

            this.btnNext.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            this.btnNext.Text = rm_1.GetString("BtnNextText", ClassGlobal.Culture);
            this.btnNext.MainColour = ClassGlobal.ButtonColour;
            this.btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            this.btnNext.BackColor = this.BackColor;
            this.btnNext.BaseColor = this.BackColor;
            this.btnNext.ForeColor = ClassGlobal.ButtonFontColour;

            //at time
            this.lblATTime.Text = rm_1.GetString("LblATTimeText", ClassGlobal.Culture);
            this.lblATTime.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            this.lblATTime.ForeColor = ClassGlobal.ControlFontColour;

            btnATTime.BackColor = this.BackColor;
            btnATTime.BaseColor = this.BackColor;
            // Unlike Menu and Next, which have 30 by 30 corners and a separate pressed colour, the
            // value buttons get square corners and white in both states, so pressing one shows no
            // colour change.
            btnATTime.MainColour = Color.White;
            btnATTime.PressedColour = Color.White;
            btnATTime.BorderColor = Color.Black;
            btnATTime.CornerSize = new System.Drawing.Size(0, 0);
            btnATTime.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);

            //at dev thresh
            this.lblATDevThresh.Text = rm_1.GetString("LblATDevThreshText", ClassGlobal.Culture);
            this.lblATDevThresh.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);
            this.lblATDevThresh.ForeColor = ClassGlobal.ControlFontColour;

            btnATDevThresh.BackColor = this.BackColor;
            btnATDevThresh.BaseColor = this.BackColor;
            btnATDevThresh.MainColour = Color.White;
            btnATDevThresh.PressedColour = Color.White;
            btnATDevThresh.BorderColor = Color.Black;
            btnATDevThresh.CornerSize = new System.Drawing.Size(0, 0);
            btnATDevThresh.Font = new System.Drawing.Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, System.Drawing.FontStyle.Regular);

            // Cleared only at the end, so that every change above ran with writes suppressed.
            readingconfig = false;
        }
        /// <summary>
        /// Each argument is applied only when it passes its check. For example, (5, 6) sets the
        /// count to 5 and leaves the number alone, while (0, 0) keeps the existing count but sets
        /// the number to 0.
        /// </summary>
        public void SetupTitleBar(int PageCount, int PageNumber)
        {
            //defines number of pages and which this is
            if (PageCount > 0)
            {
                tbTitle.PageCount = PageCount;
            }
            // The number is compared with the PageCount argument, not with the count the title bar
            // already holds.
            if (PageNumber <= PageCount)
            {
                tbTitle.PageNumber = PageNumber;
            }

        }
    }
}
