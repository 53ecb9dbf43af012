/*
 * Lets the user edit the two autotrack values on this page through the shared on-screen keypad and
 * sends each change to the sensor on a background thread. Tapping a value button points
 * ClassGlobal.Keypad at that button. The text that then reaches the button raises TextChanged. The
 * handler copies the label, parameter type and value into SensorWriteData and starts a thread
 * running WriteSensorConfig. While the page fills the buttons itself, readingconfig is true, so
 * those programmatic changes are not echoed back to the sensor. Menu and Next hide this page and
 * show the form held in ClassGlobal.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Resources;
using HydroView_IV.Classes;
using CustomControls;
using SensorClass;

namespace HydroView_IV
{
    public partial class Sensor3aForm : Form
    {
        /// <summary>
        /// Describes the parameter for the next background write: label text, parameter type, value
        /// text and the button it came from. The handlers fill it on the UI thread and hand a copy
        /// of it to WriteSensorConfig's thread.
        /// </summary>
        private ClassGlobal._SensorWriteData SensorWriteData;

        //flag to not write auto track values
        private bool readingconfig = false;

        public Sensor3aForm()
        {
            InitializeComponent();
            // Under Mono a form gets its window only when first shown; the read threads Invoke on it before.
            CreateHandle();
            // These subscriptions catch every later Text change, whether it comes from the keypad
            // or from code, so any code that fills these buttons must set readingconfig first.
            btnATDevThresh.TextChanged += new EventHandler(btnATDevThresh_TextChanged);
            btnATTime.TextChanged += new EventHandler(btnATTime_TextChanged);
        }

        private void btnMenu_Click(object sender, EventArgs e)
        {
            this.Hide();
            ClassGlobal.SensorMenu.Show();
        }

        private void btnATDevThresh_Click(object sender, EventArgs e)
        {
            btnMenu.Focus();
            // The keypad is shared by all pages, so Target and the option flags must be set again
            // on every tap before it is shown.
            ClassGlobal.Keypad.Target = btnATDevThresh;
            ClassGlobal.Keypad.BringToFront();
            // The threshold may have a fractional part, while the time keypad below hides the
            // decimal point so its text stays parseable by Convert.ToInt32.
            ClassGlobal.Keypad.DecimalVisible = true;
            ClassGlobal.Keypad.PlusMinusVisible = false;
            ClassGlobal.Keypad.Show(this);
        }

        private void btnATTime_Click(object sender, EventArgs e)
        {           
            btnMenu.Focus();
            ClassGlobal.Keypad.Target = btnATTime;
            ClassGlobal.Keypad.BringToFront();
            ClassGlobal.Keypad.DecimalVisible = false;
            ClassGlobal.Keypad.PlusMinusVisible = false;
            ClassGlobal.Keypad.Show(this);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            this.Hide();
            ClassGlobal.Sensor4.Show();
        }

        private void losefocus(object sender, EventArgs e)
        {
            btnMenu.Focus();
        }

        private void btnATDevThresh_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Without this check, filling the button from the sensor's own value would write
                // that value straight back.
                if (!readingconfig)
                {
                    SensorWriteData.ParamName = this.lblATDevThresh.Text;
                    SensorWriteData.ParamType = SensorClass.Sensor.Parameter.AutotrackDeviationThreshold;
                    SensorWriteData.ParamValue = this.btnATDevThresh.Text;
                    SensorWriteData.senderControl = this.btnATDevThresh;
                    // Each accepted change gets its own thread, so sensor communication never
                    // blocks the touch screen.
                    ClassGlobal._SensorWriteData data = SensorWriteData;
                    Thread SensorWriteThread = new Thread(delegate() { WriteSensorConfig(data); });
                    SensorWriteThread.Start();
                }
            }
            catch { }
        }

        private void btnATTime_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The value is capped before it is copied: typing 45 sets the text to "30", and 30
                // is what is sent. Text that does not parse, such as the "---" placeholder, throws
                // here, and the empty catch skips the write.
                int time;
                try
                {
                    time = Convert.ToInt32(btnATTime.Text);
                }
                catch (OverflowException)
                {
                    time = int.MaxValue;
                }
                if (time > 30)
                {
                    btnATTime.Text = "30";
                }
                if (!readingconfig)
                {
                    SensorWriteData.ParamName = this.lblATTime.Text;
                    SensorWriteData.ParamType = SensorClass.Sensor.Parameter.AutotrackTime;
                    SensorWriteData.ParamValue = this.btnATTime.Text;
                    SensorWriteData.senderControl = this.btnATTime;
                    ClassGlobal._SensorWriteData data = SensorWriteData;
                    Thread SensorWriteThread = new Thread(delegate() { WriteSensorConfig(data); });
                    SensorWriteThread.Start();
                }
            }
            catch { }
        }
    }
}
