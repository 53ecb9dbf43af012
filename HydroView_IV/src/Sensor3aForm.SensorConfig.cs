/*
 * Loads the page's two autotrack values from the sensor and sends single edits back.
 * ReadSensorConfig disables the buttons and asks SensorComms for both parameters. It polls the
 * request counters, asks again for any value that is still negative, and then fills the buttons,
 * enabling them for engineers only. Every control change goes through this.Invoke with ClassGlobal
 * delegates, so the method can run on a worker thread while it sleeps. WriteSensorConfig runs on
 * the threads started by the TextChanged handlers and passes the current SensorWriteData to
 * SensorComms.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using HydroView_IV.Classes;
using SensorClass;
using HydroLinkProtocol;

namespace HydroView_IV
{
    public partial class Sensor3aForm
    {
        /// <summary>
        /// reads sensor configuration and updates controls
        /// </summary>
                public void ReadSensorConfig()
        {
            int RTemp;      //counters
            int i;
            int j;
            // Each wait loop sleeps 100 ms per pass, so 40 passes allow about 4 seconds before it
            // gives up.
            int timeout = 40;
            double tempD;

            //get config to update controls
            this.Invoke(ClassGlobal.ChangeControlEnable, new Object[] { this.btnMenu, false });
            this.Invoke(ClassGlobal.ChangeControlEnable, new Object[] { this.btnNext, false });
            this.Invoke(ClassGlobal.ChangeControlEnable, new Object[] { this.btnATDevThresh, false });
            this.Invoke(ClassGlobal.ChangeControlEnable, new Object[] { this.btnATTime, false });
            try
            {
                Sensor tempSensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];  //Get current sensor
                readingconfig = true;
                //get at time and atdevthresh

                RTemp = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                // The baseline counts requests already completed or queued, so the loop waits for
                // those plus these two. For example, with 5 complete and 1 pending, RTemp is 6 and
                // the loop runs until 8 are complete or the timeout ends.
                SensorComms.AddRequest(tempSensor, HydroLink.MessageType.Request, Sensor.Parameter.AutotrackTime);
                SensorComms.AddRequest(tempSensor, HydroLink.MessageType.Request, Sensor.Parameter.AutotrackDeviationThreshold);
                while ((SensorComms.RequestsComplete < RTemp + 2) && timeout > 0)
                {
                    //wait for both
                    Thread.Sleep(100);
                    timeout--;
                }
                RTemp = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                j = 0;
                timeout = 40;
                // A negative value is treated as not yet received, and each such parameter is
                // requested once more. j counts them, so with neither negative the next loop exits
                // at once, and with both negative it waits for RTemp + 2.
                if (tempSensor.AutotrackTime < 0)
                {
                    SensorComms.AddRequest(tempSensor, HydroLink.MessageType.Request, Sensor.Parameter.AutotrackTime);
                    j++;
                }
                if (tempSensor.AutotrackDeviationThreshold < 0)
                {
                    SensorComms.AddRequest(tempSensor, HydroLink.MessageType.Request, Sensor.Parameter.AutotrackDeviationThreshold);
                    j++;
                }

                while ((SensorComms.RequestsComplete < RTemp + j) && timeout > 0)
                {
                    //wait for all
                    Thread.Sleep(100);
                    timeout--;
                }

                //get atdevthresh
                tempD = tempSensor.AutotrackDeviationThreshold;
                // Values above -90 are shown, and the rest appear as "---". The threshold is shown
                // with two decimals in ClassGlobal.Culture, so 1.5 appears as "1.50", or as "1,50"
                // in a comma-decimal culture.
                if (tempD > -90)
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, new Object[] { this.btnATDevThresh, tempD.ToString("F2", ClassGlobal.Culture) });
                }
                else
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, new Object[] { this.btnATDevThresh, "---" });
                }
                // Only an Engineer gets an enabled button and label. Other users see the values
                // but cannot open the keypad.
                this.Invoke(ClassGlobal.ChangeControlEnable, new Object[] { this.btnATDevThresh, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer });
                this.Invoke(ClassGlobal.ChangeControlEnable, new Object[] { this.lblATDevThresh, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer });

                //get at time
                i = tempSensor.AutotrackTime;
                if (i > -90)
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, new Object[] { this.btnATTime, i.ToString() });
                }
                else
                {
                    this.Invoke(ClassGlobal.ChangeTextBox, new Object[] { this.btnATTime, "---" });
                }
                this.Invoke(ClassGlobal.ChangeControlEnable, new Object[] { this.btnATTime, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer });
                this.Invoke(ClassGlobal.ChangeControlEnable, new Object[] { this.lblATTime, ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer });
            }
            catch
            {

            }
            // This runs even when the try block threw, so navigation always comes back. The value
            // buttons keep whatever enable state the try had reached.
            this.Invoke(ClassGlobal.ChangeControlEnable, new Object[] { this.btnMenu, true });
            this.Invoke(ClassGlobal.ChangeControlEnable, new Object[] { this.btnNext, true });
            // Invoke waits for the UI thread, so every text change made above has finished while
            // readingconfig was still true.
            readingconfig = false;
        }

        /// <summary>
        /// Runs on its own thread and sends the copy of SensorWriteData it was started with. When
        /// ConfigSensor falls outside 0 to 15, nothing is sent.
        /// </summary>
        private void WriteSensorConfig(ClassGlobal._SensorWriteData data)
        {
            //read change and write to sensor
            if (ClassGlobal.ConfigSensor > -1 && ClassGlobal.ConfigSensor < 16)
            {
                Sensor tempSensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
                SensorComms.WriteSensorParameter(tempSensor, data.ParamName, data.ParamType, data.ParamValue, data.senderControl);
            }
        }
    }
}
