/*
 * Shows a connected sensor's pressure resonator response as a graph, with the compensated
 * frequency and amplitude beside it. Load starts tmrLoad, and each tick while the form is visible
 * redraws the graph and starts a new thread running ReadResonator. ReadResonator queues requests
 * through SensorComms, waits for them to complete, fills the graph line from the sensor's
 * ResonatorGraph text and parses ResonatorParameters for the labels. It hands UI work back to the
 * form's thread with Invoke. SetupControls styles the controls and sets the axis ranges and the
 * single line that ReadResonator fills.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using GraphControl;
using HydroLinkProtocol;
using HydroView_IV.Classes;
using SensorClass;
using Timer = System.Windows.Forms.Timer;

namespace HydroView_IV
{
    public partial class Sensor8Form : Form
    {
        public Sensor8Form()
        {
            InitializeComponent();

        }

        #region delagates
        /// <summary>
        /// Lets ReadResonator, which runs on a worker thread, ask the UI thread to draw the graph
        /// through Invoke.
        /// </summary>
        private delegate void RefreshGraphCallBack();
        #endregion

        // 1 while a ReadResonator thread is running, so ticks start no second reader.
        private int _reading;


        #region controls

        /// <summary>
        /// Hides rather than closes, so the form and its timer stay alive; the tick's Visible check
        /// stops reads while the form is hidden.
        /// </summary>
        private void btnMenu_Click(object sender, EventArgs e)
        {
            Hide();
            ClassGlobal.SensorMenu.Show();
        }

        /// <summary>
        /// Ticker to redraw the screen and start the reading the sensor loop
        /// </summary>
        private void tmrLoad_Tick(object sender, EventArgs e)
        {
            // The timer keeps ticking while the form is hidden, so this check is what limits
            // sensor traffic to when the page is on screen.
            if (Visible && Interlocked.CompareExchange(ref _reading, 1, 0) == 0)
            {
                Thread tr = new Thread(ReadResonator);

                // so not to leave non drawn sections in the graph
                grResonator.DrawGraph();
                Refresh();

                // Load sets the first interval to 50 ms so the first read starts almost at once;
                // later reads follow every 2000 ms, for example at about 50 ms, 2050 ms, 4050 ms.
                tmrLoad.Interval = 2000;
                try
                {
                    tr.Start();
                }
                catch
                {
                    Interlocked.Exchange(ref _reading, 0);
                } // an error if already started
            }
        }

        private void Sensor8Form_Load(object sender, EventArgs e)
        {
            // start up the display watch dog
            tmrLoad.Interval = 50;
            tmrLoad.Enabled = true;

        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            Hide();
            ClassGlobal.Sensor7.Show();
        }

        private void losefocus(object sender, EventArgs e)
        {
            btnMenu.Focus();
        }

        /// <summary>
        /// Stops the timer so no new reader threads start once the form is closed.
        /// </summary>
        private void Sensor8Form_Closed(object sender, EventArgs e)
        {
            tmrLoad.Enabled = false;
        }

        #endregion


        #region Setup

        /// <summary>
        /// Takes display strings from the resource set for ClassGlobal.Culture, and fonts and
        /// colours from ClassGlobal, so theme or language changes show up only when this runs
        /// again.
        /// </summary>
        public void SetupControls()
        {
            var rm = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig5.LanguageStrings", Assembly.GetExecutingAssembly());
            BackColor = ClassGlobal.FormColour;
            if (ClassGlobal.RunningCE) Cursor.Hide();

            tbTitle.BackColor = BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            tbTitle.Text = rm.GetString("LblResonatorText", ClassGlobal.Culture);
            // Marks this as the last page, shown as page 4 of 4.
            tbTitle.PageCount = 4;
            tbTitle.PageNumber = 4;

            btnNext.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnNext.Text = rm.GetString("BtnNextText", ClassGlobal.Culture);
            btnNext.MainColour = ClassGlobal.ButtonColour;
            btnNext.PressedColour = ClassGlobal.ButtonPressedColour;
            btnNext.BackColor = BackColor;
            btnNext.BaseColor = BackColor;
            btnNext.ForeColor = ClassGlobal.ButtonFontColour;

            btnMenu.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnMenu.Text = rm.GetString("BtnMenuText", ClassGlobal.Culture);
            btnMenu.MainColour = ClassGlobal.ButtonColour;
            btnMenu.PressedColour = ClassGlobal.ButtonPressedColour;
            btnMenu.BackColor = BackColor;
            btnMenu.BaseColor = BackColor;
            btnMenu.ForeColor = ClassGlobal.ButtonFontColour;

 
            lblCompFreq.BackColor = BackColor;
            lblCompFreq.ForeColor = ClassGlobal.ControlFontColour;
            lblCompFreq.Font = new Font(ClassGlobal.ControlFontName, 12, FontStyle.Regular);
            lblCompFreq.Text = rm.GetString("LblCompensatedFrequencyText", ClassGlobal.Culture) + " :";
            lblFreqValue.BackColor = BackColor;
            lblFreqValue.Font = new Font(ClassGlobal.ControlFontName, 12, FontStyle.Regular);
            lblFreqValue.ForeColor = ClassGlobal.ControlFontColour;
            // Left empty until ReadResonator fills them from the parameters reply.
            lblFreqValue.Text = "";
            lblAmpValue.BackColor = BackColor;
            lblAmpValue.Font = new Font(ClassGlobal.ControlFontName, 12, FontStyle.Regular);
            lblAmpValue.ForeColor = ClassGlobal.ControlFontColour;
            lblAmpValue.Text = "";
            lblCompAmp.BackColor = BackColor;
            lblCompAmp.ForeColor = ClassGlobal.ControlFontColour;
            lblCompAmp.Font = new Font(ClassGlobal.ControlFontName, 12, FontStyle.Regular);
            lblCompAmp.Text = rm.GetString("LblCompensatedAmplitudeText", ClassGlobal.Culture) + " :";

            grResonator.BackColor = ClassGlobal.FormColour;
            Axis xAxis = grResonator.XAxes[0];

            xAxis.TopShiftDown.Visible = false;
            xAxis.TopShiftUp.Visible = false;
            xAxis.BottomShiftDown.Visible = false;
            xAxis.BottomShiftUp.Visible = false;
            xAxis.BottomLimitBox.Visible = false;
            xAxis.TopLimitBox.Visible = false;
            xAxis.TitleBox.Visible = false;
            // X values are character positions in ResonatorGraph, so only the first 51 samples (0
            // to 50) fall inside this range.
            xAxis.TopLimit = 50; // frequency axis
            xAxis.BottomLimit = 0;

            grResonator.GridLinesEnabled = true;
            grResonator.XGridLineDivider = 5;
            grResonator.YGridLineDivider = 5;

            Axis yAxis = grResonator.YAxes[0];

            yAxis.TopShiftDown.Visible = false;
            yAxis.TopShiftUp.Visible = false;
            yAxis.BottomShiftDown.Visible = false;
            yAxis.BottomShiftUp.Visible = false;
            yAxis.BottomLimitBox.Visible = false;
            yAxis.TopLimitBox.Visible = false;
            yAxis.TitleBox.Visible = false;
            yAxis.BottomLimit = 0; // amp axis
            // Y values are character codes, and this range covers codes 0 to 255.
            yAxis.TopLimit = 255;
            yAxis = null;

            // GraphData[0] is the line that ReadResonator clears and refills on every read.
            Line resonatorLine = grResonator.GraphData[0];
            resonatorLine.LegendBox.Visible = false;
            resonatorLine.LineColor = Color.Blue;
            resonatorLine.DotsVisible = false;

            grResonator.Refresh();
        }

        /// <summary>
        /// this should be run as a thread becuase it is all background stuff
        /// </summary>
        public void ReadResonator()
        {
            int lastPacket;
            // The wait loop sleeps 100 ms per count, so 150 counts gives the 15 second limit.
            int endTime = 50 * 3; // 15 second time out
            string resonatorDataString;
            Sensor connectedSensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];

            // Any exception, such as a bad number in the reply, ends this read without a message;
            // the next tick starts another.
            try
            {
                // Snapshot of all requests already queued; with 10 complete and 3 pending,
                // lastPacket is 13 and the loop waits for 15 completions, which includes the two
                // added here.
                lastPacket = SensorComms.RequestsComplete + SensorComms.RequestsPending;

                // Capture mode is written before the data read is queued, so the read follows the
                // mode change in the queue.
                SensorComms.AddRequest(connectedSensor, HydroLink.MessageType.WriteCommand,
                                       Sensor.Parameter.PressureResonatorCaptureMode, "0");
                SensorComms.AddRequest(connectedSensor, HydroLink.MessageType.ReadCommand,
                                       Sensor.Parameter.PressureResonatorData, "");

                // On timeout the code carries on and shows whatever ResonatorGraph holds, which
                // may be from an earlier read.
                while ((SensorComms.RequestsComplete < lastPacket + 2) && (endTime > 0))
                {
                    endTime--;
                    Thread.Sleep(100);
                }

                // Each character is one sample: its index is X and its code is Y, so "AB" becomes
                // points (0,65) and (1,66).
                resonatorDataString = connectedSensor.ResonatorGraph;
                if (resonatorDataString != null)
                {
                    Line resonatorLine = grResonator.GraphData[0];
                    resonatorLine.LineData.Clear();

                    Line.DataPoint dataPoint = new Line.DataPoint();
                    for (int i = 0; i < resonatorDataString.Length; i++)
                    {
                        dataPoint.X = i;
                        dataPoint.Y = Convert.ToInt16(resonatorDataString[i]);
                        resonatorLine.LineData.Add(dataPoint);
                    }

                    // Invoke blocks this thread until the UI thread has drawn the refilled line.
                    var pr = new RefreshGraphCallBack(RefreshGraph);
                    Invoke(pr);
                }

                resonatorDataString = connectedSensor.ResonatorParameters;
                if (resonatorDataString != null)
                {
                    // Splitting on single spaces leaves empty entries for repeated spaces; the
                    // loop moves non-empty tokens to the front, so "a  b" becomes "a","b" at
                    // indexes 0 and 1.
                    string[] dataArray = resonatorDataString.Split(Convert.ToChar(" "));
                    int j = 0;
                    if (dataArray.Length > 7)
                    {
                        for (int i = 0; i < (dataArray.Length); i++)
                        {
                            if (dataArray[i] != "")
                            {
                                dataArray[j] = dataArray[i];
                                j++;
                            }
                        }
                        if (j < 8) return;

                        // The seventh token is the frequency, shown to one decimal with
                        // ClassGlobal.Culture, so 12.34 displays as "12.3MHz".
                        double frequency = Convert.ToDouble(dataArray[6]);
                        Invoke(ClassGlobal.ChangeTextBox, new object[] {lblFreqValue, frequency.ToString("F1", ClassGlobal.Culture) + "MHz"});
                        // The eighth token is shown as received, without parsing.
                        Invoke(ClassGlobal.ChangeTextBox, new object[] { lblAmpValue, dataArray[7]});
                    }
                }
            }
            catch
            {
            }
            finally
            {
                Interlocked.Exchange(ref _reading, 0);
            }
        }

        /// <summary>
        /// Runs on the UI thread through the RefreshGraphCallBack delegate that ReadResonator
        /// invokes.
        /// </summary>
        private void RefreshGraph()
        {
            grResonator.DrawGraph();
        }
        #endregion




    }
}
