/*
 * Builds and drives one page of a sensor's analogue output setup: the output type selector and the
 * high and low moisture values. SetupControls applies colours, fonts, localized text and
 * engineer-only enabling. ReadSensorConfig queues GET requests and polls until the sensor object
 * is filled, then pushes the values into the controls through Invoke. After that, any change to
 * the selector or the moisture buttons' text copies the change into the shared SensorWriteData. A
 * new thread then sends a copy of it. The readingconfig flag is set while the code
 * itself writes to the controls, so its own updates are not sent back to the sensor.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Resources;
using System.Reflection;
using HydroView_IV.Classes;
using SensorClass;
using HydroLinkProtocol;

namespace HydroView_IV
{
    public partial class Sensor1aForm : Form
    {
        /// <summary>
        /// Last moisture range values read from the sensor. SetupControls formats them to one
        /// decimal for the button text.
        /// </summary>
        private double moislo, moishi;
        /// <summary>
        /// True while this code fills or rebuilds the controls. The change handlers and
        /// EnableMoistureBoxes do nothing while it is set.
        /// </summary>
        private bool readingconfig;
        /// <summary>
        /// Holds one pending write. A change handler fills it and a copy of it is sent on a
        /// new thread.
        /// </summary>
        ClassGlobal._SensorWriteData SensorWriteData;

        /// <summary>
        /// The moisture buttons' TextChanged handlers are attached here rather than in
        /// InitializeComponent. Any change to their text, however it happens, leads to a write
        /// unless readingconfig is set.
        /// </summary>
        public Sensor1aForm()
        {
            InitializeComponent();
            // Under Mono a form gets its window only when first shown; the read threads Invoke on it before.
            CreateHandle();
            btnMoisHi.TextChanged += new EventHandler(btnMoisHi_TextChanged);
            btnMoisLo.TextChanged += new EventHandler(btnMoisLo_TextChanged);
        }

        public void SetupControls()
        {
            // Localized strings are looked up by key for ClassGlobal.Culture.
            ResourceManager languagestrings = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", Assembly.GetExecutingAssembly());
            BackColor = ClassGlobal.FormColour;
            if (ClassGlobal.RunningCE) Cursor.Hide();
            // Set for the whole method, so the Text and SelectedIndex assignments below raise no
            // writes to the sensor.
            readingconfig = true;

            tbTitle.BackColor = BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, (float)ClassGlobal.ControlFontSize, FontStyle.Regular);
            tbTitle.Text = languagestrings.GetString("GBAnalogueOutputText", ClassGlobal.Culture) + " (2)";
            // The title bar shows this form as page 2 of 3.
            tbTitle.PageCount = 3;
            tbTitle.PageNumber = 2;

            btnMenu.Font = new Font(ClassGlobal.ControlFontName, (float)ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMenu.Text = languagestrings.GetString("BtnMenuText", ClassGlobal.Culture);
            btnMenu.MainColour = ClassGlobal.ButtonColour;
            btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = ClassGlobal.FormColour;
            btnMenu.BaseColor = ClassGlobal.FormColour;
            btnMenu.ForeColor = ClassGlobal.ButtonFontColour;

            btnNext.Font = new Font(ClassGlobal.ControlFontName, (float)ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnNext.Text = languagestrings.GetString("BtnNextText", ClassGlobal.Culture);
            btnNext.MainColour = ClassGlobal.ButtonColour;
            btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = ClassGlobal.FormColour;
            btnNext.BaseColor = ClassGlobal.FormColour;
            btnNext.ForeColor = ClassGlobal.ButtonFontColour;

            lblIOType.Text = languagestrings.GetString("LblOutputTypeText", ClassGlobal.Culture);
            lblIOType.Font = new Font(ClassGlobal.ControlFontName, (float)ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblIOType.ForeColor = ClassGlobal.ControlFontColour;
            // Only the Engineer access level gets enabled inputs. Other users see the values
            // greyed out.
            lblIOType.Enabled = ClassGlobal.CurrentUser==ClassGlobal.AccessLevel.Engineer;
            sbIOType.BackColor = BackColor;
            sbIOType.BaseColor = BackColor;
            sbIOType.MainColour = ClassGlobal.ButtonColour;
            sbIOType.PressedColour = ClassGlobal.ButtonPressedColour;
            sbIOType.Font = new Font(ClassGlobal.ControlFontName, (float)ClassGlobal.ControlFontSize, FontStyle.Regular);
            // Rebuilding Items would lose the selection, so the index is saved and put back. With
            // no selection the index stays -1.
            int typeindex = sbIOType.SelectedIndex;
            sbIOType.Items.Clear();
            sbIOType.Items.Add("4-20mA");
            sbIOType.Items.Add("0-20mA");
            sbIOType.Items.Add(languagestrings.GetString("CBOutputTypeText", ClassGlobal.Culture));
            sbIOType.SelectedIndex = typeindex;
            sbIOType.Enabled = ClassGlobal.CurrentUser==ClassGlobal.AccessLevel.Engineer;

            btnMoisHi.BackColor = BackColor;
            btnMoisHi.BaseColor = BackColor;
            btnMoisHi.BorderColor = Color.Black;
            btnMoisHi.MainColour = Color.White;
            btnMoisHi.PressedColour = Color.White;
            btnMoisHi.CornerSize = new Size(0, 0);
            btnMoisHi.Font = new Font(ClassGlobal.ControlFontName,(float)ClassGlobal.ControlFontSize, FontStyle.Regular);
            // F1 gives one decimal in the current culture, for example 12.5 or 12,5.
            btnMoisHi.Text = moishi.ToString("F1",ClassGlobal.Culture);
            btnMoisHi.Enabled = ClassGlobal.CurrentUser==ClassGlobal.AccessLevel.Engineer;
            lblMoisHi.Text = languagestrings.GetString("LblAnalogueHighText", ClassGlobal.Culture);
            lblMoisHi.Font = new Font(ClassGlobal.ControlFontName,(float)ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblMoisHi.ForeColor = ClassGlobal.ControlFontColour;
            lblMoisHi.Enabled = btnMoisHi.Enabled;

            btnMoisLo.BackColor = BackColor;
            btnMoisLo.BaseColor = BackColor;
            btnMoisLo.BorderColor = Color.Black;
            btnMoisLo.MainColour = Color.White;
            btnMoisLo.PressedColour = Color.White;
            btnMoisLo.CornerSize = new Size(0, 0);
            btnMoisLo.Font = new Font(ClassGlobal.ControlFontName,(float)ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMoisLo.Text = moislo.ToString("F1",ClassGlobal.Culture);
            btnMoisLo.Enabled = ClassGlobal.CurrentUser==ClassGlobal.AccessLevel.Engineer;
            lblMoisLo.Text = languagestrings.GetString("LblAnalogueLowText", ClassGlobal.Culture);
            lblMoisLo.Font = new Font(ClassGlobal.ControlFontName,(float)ClassGlobal.ControlFontSize, FontStyle.Regular);
            lblMoisLo.ForeColor = ClassGlobal.ControlFontColour;
            lblMoisLo.Enabled = btnMoisLo.Enabled;

            readingconfig = false;
        }

        /// <summary>
        /// Reads the four output parameters from the sensor at ClassGlobal.ConfigSensor and updates
        /// the page. Controls are changed through Invoke, so the method can run off the UI thread.
        /// Menu, Next and the inputs are disabled during the read, and Menu and Next are re-enabled
        /// at the end whatever happens.
        /// </summary>
        public void ReadSensorConfig()
        {
            ResourceManager languagestrings = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", Assembly.GetExecutingAssembly());
            readingconfig = true;
            int initrequests, i, j;
            // Timeout counter in 100 ms polls. 150 polls allow about 15 seconds for each wait
            // below.
            int to = 150;
            try
            {
                Sensor Sens = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                // The baseline counts requests that are already complete or queued. Example: 10
                // complete and 2 pending gives 12, so the loop waits until RequestsComplete
                // reaches 16. That is the earlier 2 plus these 4.
                initrequests = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMenu, false });
                Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnNext, false });
                Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbIOType, false });
                Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMoisHi, false });
                Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMoisLo, false });

                SensorComms.AddRequest(Sens, HydroLink.MessageType.GET, Sensor.Parameter.ConfigOutputType);
                SensorComms.AddRequest(Sens, HydroLink.MessageType.GET, Sensor.Parameter.ConfigOutputVariable);
                SensorComms.AddRequest(Sens, HydroLink.MessageType.GET, Sensor.Parameter.ConfigOutputHighMoisture);
                SensorComms.AddRequest(Sens, HydroLink.MessageType.GET, Sensor.Parameter.ConfigOutputLowMoisture);
                while (SensorComms.RequestsComplete < initrequests + 4 && to > 0) { Thread.Sleep(100); to--; }

                // Second pass: only parameters still negative after the first wait are asked for
                // again. A negative value is taken as not yet received. j counts the retries. With
                // j = 0 and nothing pending, the loop below exits at once.
                to = 150;
                initrequests = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                j = 0;
                if (Sens.ConfigOutputType < 0) { SensorComms.AddRequest(Sens, HydroLink.MessageType.GET, Sensor.Parameter.ConfigOutputType); j++; }
                if (Sens.ConfigOutputVariable < 0) { SensorComms.AddRequest(Sens, HydroLink.MessageType.GET, Sensor.Parameter.ConfigOutputVariable); j++; }
                if (Sens.ConfigOutputHighMoisture < 0) { SensorComms.AddRequest(Sens, HydroLink.MessageType.GET, Sensor.Parameter.ConfigOutputHighMoisture); j++; }
                if (Sens.ConfigOutputLowMoisture < 0) { SensorComms.AddRequest(Sens, HydroLink.MessageType.GET, Sensor.Parameter.ConfigOutputLowMoisture); j++; }
                while (SensorComms.RequestsComplete < initrequests + j && to > 0) { Thread.Sleep(100); to--; }
                // The listed sensor configurations get only the two current ranges. Every other
                // configuration also gets the third localized output type, so the item list can
                // differ from the one SetupControls built.
                Invoke((EventHandler)delegate
                {
                switch (Sens.CustomConfigs)
                {
                    case Sensor.SensorConfig.Solo100:
                    case Sensor.SensorConfig.Solo200:
                    case Sensor.SensorConfig.Solo200I:
                    case Sensor.SensorConfig.Solo300:
                    case Sensor.SensorConfig.Solo300HT:
                    case Sensor.SensorConfig.Solo3002W:
                    case Sensor.SensorConfig.Finesse100:
                    case Sensor.SensorConfig.Solo500:
                    case Sensor.SensorConfig.Solo500Grain:
                    case Sensor.SensorConfig.Solo500Silage:
                    case Sensor.SensorConfig.TV1H:
                        sbIOType.Items.Clear();
                        sbIOType.Items.Add("4-20mA");
                        sbIOType.Items.Add("0-20mA");
                        break;
                    default:
                        sbIOType.Items.Clear();
                        sbIOType.Items.Add("4-20mA");
                        sbIOType.Items.Add("0-20mA");
                        sbIOType.Items.Add(languagestrings.GetString("CBOutputTypeText", ClassGlobal.Culture));
                        break;
                }
                });
                // The sensor's output type is used directly as the item index. A value outside the
                // list clears the selection. For example, type 2 on a Solo100 has only 2 items, so
                // the selection becomes -1.
                i = Sens.ConfigOutputType;
                if (i > -1 && i < sbIOType.Items.Count) Invoke(ClassGlobal.ChangeComboBox, new object[] { sbIOType, i });
                else Invoke(ClassGlobal.ChangeComboBox, new object[] { sbIOType, -1 });
                Invoke(ClassGlobal.ChangeControlEnable, new object[] { sbIOType, ClassGlobal.CurrentUser==ClassGlobal.AccessLevel.Engineer });
                Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblIOType, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer });
                moishi = Sens.ConfigOutputHighMoisture;
                // Values at or below -90 are shown as "---" instead of a number.
                if (moishi > -90) Invoke(ClassGlobal.ChangeTextBox, new object[] { btnMoisHi, moishi.ToString("F1",ClassGlobal.Culture) });
                else  Invoke(ClassGlobal.ChangeTextBox, new object[] { btnMoisHi, "---" });
                moislo = Sens.ConfigOutputLowMoisture;
                if (moislo > -90) Invoke(ClassGlobal.ChangeTextBox, new object[] { btnMoisLo, moislo.ToString("F1",ClassGlobal.Culture) });
                else Invoke(ClassGlobal.ChangeTextBox, new object[] { btnMoisLo, "---" });

                // The moisture fields are shown when either output's variable is 0, 1, 2 or 7, and
                // hidden otherwise. When shown they are enabled for engineers only. When hidden
                // their enabled state is left as set at the start of the read.
                if (Sens.ConfigOutputVariable == 0 || Sens.ConfigOutputVariable == 1 || Sens.ConfigOutputVariable == 2 || Sens.ConfigOutputVariable == 7 ||
                    Sens.ConfigOutput2Variable == 0 || Sens.ConfigOutput2Variable == 1 || Sens.ConfigOutput2Variable == 2 || Sens.ConfigOutput2Variable == 7)
                {
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMoisHi, ClassGlobal.CurrentUser==ClassGlobal.AccessLevel.Engineer });
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblMoisHi,ClassGlobal.CurrentUser==ClassGlobal.AccessLevel.Engineer });
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMoisLo, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer});
                    Invoke(ClassGlobal.ChangeControlEnable, new object[] { lblMoisLo, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer});
                    Invoke(ClassGlobal.ChangeControlVisible, new object[] { btnMoisHi, true });
                    Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblMoisHi, true });
                    Invoke(ClassGlobal.ChangeControlVisible, new object[] { btnMoisLo, true });
                    Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblMoisLo, true });
                }
                else 
                {
                    Invoke(ClassGlobal.ChangeControlVisible, new object[] { btnMoisHi, false });
                    Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblMoisHi, false });
                    Invoke(ClassGlobal.ChangeControlVisible, new object[] { btnMoisLo, false });
                    Invoke(ClassGlobal.ChangeControlVisible, new object[] { lblMoisLo, false });
                }
            }
            catch 
            {
            }
                // These run after the try block, so an exception still leaves navigation usable
                // and clears readingconfig.
                Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnMenu, true });
                Invoke(ClassGlobal.ChangeControlEnable, new object[] { btnNext, true });
                readingconfig = false;
        }

        /// <summary>
        /// Writes the parameter described in the given copy of SensorWriteData, only when
        /// ConfigSensor is between 0 and 15.
        /// </summary>
        private void WriteSensorConfig(ClassGlobal._SensorWriteData data)
        {
            if (ClassGlobal.ConfigSensor > -1 && ClassGlobal.ConfigSensor < 16)
            {
                Sensor Sens = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                SensorComms.WriteSensorParameter(Sens,data.ParamName,data.ParamType,data.ParamValue,data.senderControl);
            }
        }

        /// <summary>
        /// Returns a thread body that writes the given copy of the pending write data.
        /// </summary>
        private ThreadStart WriteSensorConfigFor(ClassGlobal._SensorWriteData data)
        {
            return delegate { WriteSensorConfig(data); };
        }

        /// <summary>
        /// Shows or hides the moisture fields and reapplies the Engineer-only enabling. It does
        /// nothing while a read or setup is running.
        /// </summary>
        public void EnableMoistureBoxes(bool State)
        {
            if (!readingconfig)
            {
                btnMoisHi.Visible = lblMoisHi.Visible = State;
                btnMoisLo.Visible = lblMoisLo.Visible = State;
                btnMoisHi.Enabled = lblMoisHi.Enabled = ClassGlobal.CurrentUser==ClassGlobal.AccessLevel.Engineer;
                btnMoisLo.Enabled = lblMoisLo.Enabled = ClassGlobal.CurrentUser==ClassGlobal.AccessLevel.Engineer;
            }
        }

        /// <summary>
        /// Leaves this page by hiding it and showing the shared sensor menu form.
        /// </summary>
        private void btnMenu_Click(object sender, EventArgs e)
        {
            Visible = false;
            ClassGlobal.SensorMenu.Show();
        }

        private void btnMoisHi_Click(object sender, EventArgs e)
        {
            // Focus goes to Menu first, so the tapped field is not left focused under the keypad.
            btnMenu.Focus();
            ClassGlobal.Keypad.Target = btnMoisHi;
            ClassGlobal.Keypad.BringToFront();
            // The keypad allows a decimal point but no sign, so only non-negative values can be
            // typed.
            ClassGlobal.Keypad.DecimalVisible = true;
            ClassGlobal.Keypad.PlusMinusVisible = false;
            // The shared keypad is aimed at this button. A text change it makes there reaches
            // btnMoisHi_TextChanged.
            ClassGlobal.Keypad.Show(this);
        }

        private void btnMoisLo_Click(object sender, EventArgs e)
        {
            btnMenu.Focus();
            // Same keypad setup as the high field, but aimed at the low moisture button.
            ClassGlobal.Keypad.Target = btnMoisLo;
            ClassGlobal.Keypad.BringToFront();
            ClassGlobal.Keypad.DecimalVisible = true;
            ClassGlobal.Keypad.PlusMinusVisible = false;
            ClassGlobal.Keypad.Show(this);
        }

        /// <summary>
        /// Sends the new high moisture text to the sensor. The value goes as the displayed string,
        /// for example "15.0", with the label text as the parameter name.
        /// </summary>
        private void btnMoisHi_TextChanged(object sender, EventArgs e)
        {
            if (!readingconfig)
            {

                SensorWriteData.ParamName = lblMoisHi.Text;
                SensorWriteData.ParamType = Sensor.Parameter.ConfigOutputHighMoisture;
                SensorWriteData.ParamValue = btnMoisHi.Text;
                SensorWriteData.senderControl = btnMoisHi;

                // The write runs on a new thread, so the UI thread is not blocked while the sensor
                // is contacted.
                Thread WriteSensorConfigThread = new Thread(WriteSensorConfigFor(SensorWriteData));
                WriteSensorConfigThread.Start();
            }
        }

        /// <summary>
        /// Same as the high handler, but for the low moisture parameter.
        /// </summary>
        private void btnMoisLo_TextChanged(object sender, EventArgs e)
        {
            if (!readingconfig)
            {
                SensorWriteData.ParamName = lblMoisLo.Text;
                SensorWriteData.ParamType = Sensor.Parameter.ConfigOutputLowMoisture;
                SensorWriteData.ParamValue = btnMoisLo.Text;
                SensorWriteData.senderControl = btnMoisLo;

                Thread WriteSensorConfigThread = new Thread(WriteSensorConfigFor(SensorWriteData));
                WriteSensorConfigThread.Start();
            }
        }

        /// <summary>
        /// Moves to the next setup page, the shared Sensor2 form, and hides this one.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            Hide();
            ClassGlobal.Sensor2.Show();
        }

        /// <summary>
        /// Moves focus to the Menu button.
        /// </summary>
        private void losefocus(object sender, EventArgs e)
        {
            btnMenu.Focus();
        }

        /// <summary>
        /// Sends the output type as the selected index in text form, for example "1" for the second
        /// item, 0-20mA. The item order therefore has to match the sensor's type numbering.
        /// </summary>
        private void sbIOType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!readingconfig)
            {
                SensorWriteData.ParamName = lblIOType.Text;
                SensorWriteData.ParamType = Sensor.Parameter.ConfigOutputType;
                // A cleared selection would send "-1".
                SensorWriteData.ParamValue = sbIOType.SelectedIndex.ToString();
                SensorWriteData.senderControl = sbIOType;

                Thread WriteSensorConfigThread = new Thread(WriteSensorConfigFor(SensorWriteData));
                WriteSensorConfigThread.Start();
            }
        }

    }
}
