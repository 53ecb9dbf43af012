/*
 * Runs all sensor bus traffic from one endless loop. RunCommunications finds sensors, polls one
 * reading per display view, probes one bus address per cycle for sensors joining or leaving, and
 * drains a request queue in the idle part of each cycle. Other code only queues work through
 * AddRequest or WriteSensorParameter. ProcessQueue then carries out each request against a cached
 * Sensor object, whose properties hold the result afterwards. The shared state is the queue, a
 * completed-request counter that WriteSensorParameter waits on, a flash-commit flag set by writes
 * and cleared by a commit, and per-address failure and attempt counts.
 */
using System;

namespace HydroView_IV.Classes
{    
    //Description: Sensor Communication Class, HydroLink protocol
    //Notes:       HydroView IV

    internal static class SensorComms
    {
        /// <summary>
        /// Single link to the bus. RunCommunications creates it on first run, and FindSensors
        /// replaces it when the channel will not close. Every Sensor built in this class is handed
        /// this same instance, so a replaced link leaves older Sensor objects holding the old one
        /// until discovery rebuilds them.
        /// </summary>
        private static HydroLinkProtocol.HydroLink SensorLink;
        /// <summary>
        /// Queue of pending work. AddRequest appends at the tail and ProcessQueue always takes
        /// index 0, removing it only after the attempt. Requests therefore run strictly in the
        /// order they were queued, one at a time, and only on the thread running RunCommunications.
        /// </summary>
        private static System.Collections.Generic.List<SensorRequest> SensorRequests = new System.Collections.Generic.List<SensorRequest>();
        /// <summary>
        /// Counts every request taken off the queue, whether it succeeded, failed or had no sensor;
        /// it only ever grows. WriteSensorParameter compares it with a snapshot to know when its
        /// own write and read-back have both run.
        /// </summary>
        private static int requestscomplete = 0;
        /// <summary>
        /// Set by any Write request and by the SetStation and ResetFactory tests. Cleared only
        /// after a CommitToFlash command has been sent, so it stays true from the first such change
        /// until the next commit.
        /// </summary>
        private static bool flashcommitrequired = false;
        /// <summary>
        /// When true, the main loop skips view polling and the address probe but still drains the
        /// queue, so requests keep running while the displays stop updating.
        /// </summary>
        private static bool commspaused = false;
        /// <summary>
        /// Per-address link counts for the 16 bus addresses, indexed by address minus one. Column 0
        /// counts failures: readings below -95, or a request that left ErrorText set. Column 1
        /// counts attempts. Example: a row of 2 and 50 means 2 of 50 exchanges with that sensor
        /// failed. RunCommunications zeroes it once when it starts.
        /// </summary>
        private static int[,] commsrel = new int[16, 2];

        /// <summary>
        /// Running total of requests taken off the queue, see requestscomplete.
        /// </summary>
        public static int RequestsComplete
        {
            get { return requestscomplete; }
        }

        /// <summary>
        /// Number of requests still queued. This includes one ProcessQueue may be working on, since
        /// a request is removed only after it has run.
        /// </summary>
        public static int RequestsPending
        {
            get { return SensorRequests.Count; }
        }

        /// <summary>
        /// True from a write until the next CommitToFlash command has been handled by ProcessQueue.
        /// </summary>
        public static bool FlashCommitRequired
        {
            get { return flashcommitrequired; }
        }

        /// <summary>
        /// Progress of a running network search as reported by the link, or 0 before the link
        /// exists. FindSensors blocks inside SearchNetwork, so only a reader on another thread sees
        /// this change during a search.
        /// </summary>
        public static int SensorSearchNumber
        {
            get 
            {
                if (SensorLink != null)
                    return SensorLink.SearchProgress;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Pauses view polling and the address probe in RunCommunications. Queued requests keep
        /// running, so code that pauses comms can still talk to sensors through AddRequest.
        /// </summary>
        public static bool CommsPaused
        {
            get { return commspaused; }
            set { commspaused = value; }
        }

        /// <summary>
        /// Returns the live array, not a copy, so readers see the counts change as the loop runs,
        /// and writes through it alter the counts the loop keeps.
        /// </summary>
        public static int[,] CommsReliability
        {
            get { return commsrel; }
        }

        /// <summary>
        /// Never returns, so whichever thread calls it is given over to the bus for good. Each
        /// cycle polls the active views, runs up to three queued requests, probes one bus address
        /// and retires sensors that keep failing. It reruns discovery if none remain, then spends
        /// the rest of the SensorCommsDelay period draining the queue.
        /// </summary>
        public static void RunCommunications()
        {
            string msgresp;
            // sensor is the last bus address probed, cycling 1 to 16 across cycles. cycleStart
            // holds the tick count at the start of a cycle for the pacing loops at its end.
            int sensor = 0,
                cycleStart;
            // Consecutive failed readings per display view. A good reading resets its entry, and a
            // sixth failure in a row retires the sensor.
            int[] alarm = new int[4];
            SensorClass.Sensor sensorptr;

            // The link is created on first run only; FindSensors may replace it later.
            if (SensorLink == null)
                SensorLink = new HydroLinkProtocol.HydroLink();

            alarm[0] = 0;
            alarm[1] = 0;
            alarm[2] = 0;
            alarm[3] = 0;

            // Reliability counts start from zero each time the loop is entered.
            for (int i = 0; i < 16; i++)
            {
                commsrel[i, 0] = 0;
                commsrel[i, 1] = 0;
            }

            // Blocks until discovery finds at least one sensor. FindSensors is repeated back to
            // back with no pause, each pass closing and reopening the port and searching the whole
            // network again.
            while (ClassGlobal.SensorCount < 1)
                FindSensors();

            for (; ; )
            {
                // Start of this cycle in milliseconds. The pacing loops at the end wait until
                // SensorCommsDelay has passed from this point.
                cycleStart = System.Environment.TickCount;

                if (!commspaused)
                {
                    // Only the first MainViewCount views are polled. A view with no sensor (index
                    // -1), or whose sensor slot has been cleared, shows 0 and adds nothing to any
                    // count.
                    for (int view = 0; view < ClassGlobal.MainViewCount; view++)
                    {
                        if ((ClassGlobal.ActiveSensors[view] > -1) && (ClassGlobal.SensorList[ClassGlobal.ActiveSensors[view]] != null))
                        {
                            // ActiveSensors holds a SensorList index, which is the bus address
                            // minus one.
                            sensorptr = ClassGlobal.SensorList[ClassGlobal.ActiveSensors[view]];
                            // Live reads use a 300 timeout so one silent sensor cannot hold the
                            // cycle up for long; ProcessQueue sets the same value before queued
                            // work.
                            sensorptr.TimeOut = 300;

                            // Each display variable maps to one Sensor read method. The display
                            // mode picks the channel letter F, A, V, E or I, and any other mode
                            // calls the overload without a channel.
                            switch (ClassGlobal.ActiveVariableType[view])
                            {
                                case ClassGlobal.DisplayVariable.Unscaled:
                                    {
                                        switch (ClassGlobal.ActiveVariableMode[view])
                                        {
                                            case ClassGlobal.DisplayMode.ModeF:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadFilteredUnscaled('F');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeA:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadFilteredUnscaled('A');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeV:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadFilteredUnscaled('V');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeE:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadFilteredUnscaled('E');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeI:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadFilteredUnscaled('I');
                                                break;
                                            default:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadFilteredUnscaled();
                                                break;
                                        }

                                        // Filtered values never show the averaging indicator.
                                        ClassGlobal.Averaging[view] = false;
                                        // Marked invalid only when averaging status reads 1 and
                                        // the status string starts with 1. The status is read only
                                        // when averaging is 1, so this case costs two or three bus
                                        // exchanges per cycle.
                                        ClassGlobal.DataInvalid[view] = (sensorptr.ReadAveragingStatus() == 1) && (sensorptr.ReadSensorStatus().Substring(0, 1) == "1");
                                    }
                                    break;
                                case ClassGlobal.DisplayVariable.Moisture:
                                    {
                                        switch (ClassGlobal.ActiveVariableMode[view])
                                        {
                                            case ClassGlobal.DisplayMode.ModeF:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadFilteredMoisture('F');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeA:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadFilteredMoisture('A');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeV:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadFilteredMoisture('V');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeE:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadFilteredMoisture('E');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeI:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadFilteredMoisture('I');
                                                break;
                                            default:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadFilteredMoisture();
                                                break;
                                        }

                                        // Same validity rule as the filtered unscaled value.
                                        ClassGlobal.Averaging[view] = false;
                                        ClassGlobal.DataInvalid[view] = (sensorptr.ReadAveragingStatus() == 1) && (sensorptr.ReadSensorStatus().Substring(0, 1) == "1");
                                    }
                                    break;
                                case ClassGlobal.DisplayVariable.AvUnscaled:
                                    {
                                        switch (ClassGlobal.ActiveVariableMode[view])
                                        {
                                            case ClassGlobal.DisplayMode.ModeF:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAverageUnscaled('F');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeA:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAverageUnscaled('A');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeV:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAverageUnscaled('V');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeE:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAverageUnscaled('E');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeI:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAverageUnscaled('I');
                                                break;
                                            default:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAverageUnscaled();
                                                break;
                                        }

                                        // Averaged values show the indicator whenever averaging
                                        // status reads 1, and are invalid when that holds and the
                                        // status string starts with 1; while not averaging, the
                                        // status string is never read.
                                        ClassGlobal.Averaging[view] = sensorptr.ReadAveragingStatus() == 1;
                                        ClassGlobal.DataInvalid[view] = ClassGlobal.Averaging[view] && (sensorptr.ReadSensorStatus().Substring(0, 1) == "1");
                                    }
                                    break;
                                case ClassGlobal.DisplayVariable.AvMoisture:
                                    {
                                        switch (ClassGlobal.ActiveVariableMode[view])
                                        {
                                            case ClassGlobal.DisplayMode.ModeF:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAverageMoisture('F');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeA:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAverageMoisture('A');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeV:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAverageMoisture('V');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeE:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAverageMoisture('E');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeI:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAverageMoisture('I');
                                                break;
                                            default:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAverageMoisture();
                                                break;
                                        }

                                        ClassGlobal.Averaging[view] = sensorptr.ReadAveragingStatus() == 1;
                                        // Unlike the averaged unscaled case, the status string
                                        // must be longer than 4 characters or the value is marked
                                        // invalid outright. The first-character test then uses the
                                        // SensorStatus property, and only while averaging.
                                        if (sensorptr.ReadSensorStatus().Length > 4)
                                            ClassGlobal.DataInvalid[view] = ClassGlobal.Averaging[view] && (sensorptr.SensorStatus.Substring(0, 1) == "1");
                                        else
                                            ClassGlobal.DataInvalid[view] = true;
                                    }
                                    break;
                                case ClassGlobal.DisplayVariable.AutotrackMoisture:
                                    {
                                        switch (ClassGlobal.ActiveVariableMode[view])
                                        {
                                            case ClassGlobal.DisplayMode.ModeF:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAutotrackValue('F');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeA:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAutotrackValue('A');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeV:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAutotrackValue('V');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeE:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAutotrackValue('E');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeI:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAutotrackValue('I');
                                                break;
                                            default:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAutotrackValue();
                                                break;
                                        }

                                        // Autotrack values are never flagged as averaging or
                                        // invalid.
                                        ClassGlobal.Averaging[view] = false;
                                        ClassGlobal.DataInvalid[view] = false;
                                    }
                                    break;
                                case ClassGlobal.DisplayVariable.AutotrackDeviation:
                                    {
                                        switch (ClassGlobal.ActiveVariableMode[view])
                                        {
                                            case ClassGlobal.DisplayMode.ModeF:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAutotrackDeviation('F');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeA:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAutotrackDeviation('A');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeV:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAutotrackDeviation('V');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeE:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAutotrackDeviation('E');
                                                break;
                                            case ClassGlobal.DisplayMode.ModeI:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAutotrackDeviation('I');
                                                break;
                                            default:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadAutotrackDeviation();
                                                break;
                                        }

                                        ClassGlobal.Averaging[view] = false;
                                        // Validity comes from the 13th status character, at index
                                        // 12, where 0 means invalid. A status of 12 characters or
                                        // fewer cannot hold that flag, so the deviation is marked
                                        // invalid in that case.
                                        if (sensorptr.ReadSensorStatus().Length > 12)
                                        {
                                            ClassGlobal.DataInvalid[view] = sensorptr.SensorStatus.Substring(12, 1) == "0";
                                        }
                                        else
                                        {
                                            ClassGlobal.DataInvalid[view] = true;
                                        }
                                    }
                                    break;
                                case ClassGlobal.DisplayVariable.Temperature:
                                    {
                                        // The listed configurations show resonator temperature;
                                        // every other configuration shows material temperature.
                                        // Temperatures are never flagged as averaging or invalid
                                        // here.
                                        switch (sensorptr.CustomConfigs)
                                        {
                                            case SensorClass.Sensor.SensorConfig.MoistureOrb:
                                            case SensorClass.Sensor.SensorConfig.DensityOrb:
                                            case SensorClass.Sensor.SensorConfig.Grain:
                                            case SensorClass.Sensor.SensorConfig.Distance:
                                            case SensorClass.Sensor.SensorConfig.Force:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadResonatorTemperature();

                                                ClassGlobal.Averaging[view] = false;
                                                ClassGlobal.DataInvalid[view] = false;
                                                break;
                                            default:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadMaterialTemperature();
                                                ClassGlobal.Averaging[view] = false;
                                                ClassGlobal.DataInvalid[view] = false;
                                                break;
                                        }
                                    }
                                    break;
                                case ClassGlobal.DisplayVariable.BRIX:
                                    {
                                        // Only the sugar-density configurations read BRIX from the
                                        // sensor. Any other shows 0 with no bus read, and that 0
                                        // then counts as a good reading in the failure check
                                        // below.
                                        switch (sensorptr.CustomConfigs)
                                        {
                                            case SensorClass.Sensor.SensorConfig.SugarDensity:
                                            case SensorClass.Sensor.SensorConfig.SugarDensityMoisture:
                                            case SensorClass.Sensor.SensorConfig.SugarDensityBush:
                                            case SensorClass.Sensor.SensorConfig.SugarDensityBushMoisture:
                                            case SensorClass.Sensor.SensorConfig.SugarDensity2:
                                                ClassGlobal.ActiveVariable[view] = sensorptr.ReadBRIX();

                                                ClassGlobal.Averaging[view] = false;
                                                ClassGlobal.DataInvalid[view] = false;
                                                break;
                                            default:
                                                ClassGlobal.ActiveVariable[view] = 0;

                                                ClassGlobal.Averaging[view] = false;
                                                ClassGlobal.DataInvalid[view] = false;
                                                break;
                                        }
                                    }
                                    break;
                                default:
                                    // An unknown display variable gets -99 so the failure check
                                    // below counts it against the sensor.
                                    ClassGlobal.ActiveVariable[view] = -99;
                                    break;
                            }

                            // Readings below -95 count as failures. For example, -99 raises this
                            // view's consecutive count and both the failure and attempt counts of
                            // that address. Any other value counts one attempt only, and the first
                            // good reading after failures clears the alarm text.
                            if (ClassGlobal.ActiveVariable[view] < -95)
                            {
                                alarm[view]++;
                                commsrel[ClassGlobal.ActiveSensors[view], 0]++;
                                commsrel[ClassGlobal.ActiveSensors[view], 1]++;
                            }
                            else
                            {
                                if (alarm[view] > 0)
                                {
                                    alarm[view] = 0;
                                    ClassGlobal.AlarmText = "";
                                }

                                commsrel[ClassGlobal.ActiveSensors[view], 1]++;
                            }
                        }
                        else
                            ClassGlobal.ActiveVariable[view] = 0;
                    }
                }

                // Runs at most three queued requests before the probe, one per call; an empty
                // queue makes these calls do nothing. User requests therefore progress every cycle
                // even when polling takes most of it.
                ProcessQueue();
                ProcessQueue();
                ProcessQueue();

                // The probe runs only with fewer than 3 requests waiting and comms not paused.
                // sensor steps 1 to 16 and wraps: after 16, ++sensor gives 17, which is reset to
                // 1. Each probe reads the DeviceID with a 150 timeout, and a reply from an empty
                // slot adds a sensor there.
                if ((SensorRequests.Count < 3) && (!commspaused))
                    if (SensorLink.SendMessage(++sensor > 16 ? sensor = 1 : sensor, 0, HydroLinkProtocol.HydroLink.MessageType.Read, (int)SensorClass.Sensor.Parameter.DeviceID, out msgresp, 150) == HydroLinkProtocol.HydroLink.HLSTATUS.NoError)
                    {
                        // A new responder gets a Sensor object and its basic details. Each detail
                        // read is repeated once when the first result looks failed: a checksum
                        // under 5 characters, a firmware version under 10 characters or a type of
                        // -99. A name of -99 is replaced by a blank name.
                        if (ClassGlobal.SensorList[sensor - 1] == null)
                        {
                            ClassGlobal.SensorList[sensor - 1] = new SensorClass.Sensor(SensorLink, sensor);
                            if (ClassGlobal.SensorList[sensor - 1].SensorName == "-99")
                                ClassGlobal.SensorList[sensor - 1].SensorName = "";
                            ClassGlobal.SensorList[sensor - 1].ReadFirmwareChecksum();
                            if (ClassGlobal.SensorList[sensor - 1].FirmwareChecksum.Length < 5)
                                ClassGlobal.SensorList[sensor - 1].ReadFirmwareChecksum();
                            ClassGlobal.SensorList[sensor - 1].ReadFirmwareDetails();
                            if (ClassGlobal.SensorList[sensor - 1].FirmwareVersion.Length < 10)
                                ClassGlobal.SensorList[sensor - 1].ReadFirmwareDetails();
                            ClassGlobal.SensorList[sensor - 1].ReadSensorType();
                            if (ClassGlobal.SensorList[sensor - 1].SensorType == -99)
                                ClassGlobal.SensorList[sensor - 1].ReadSensorType();
                        }
                    }
                    else
                    {
                        // A known sensor that missed the probe gets one more try after
                        // WaitSomeTime, with a longer 350 timeout. Its slot is cleared only if
                        // that also fails and no view shows it. A sensor on a view is left for the
                        // alarm count below to retire.
                        if (ClassGlobal.SensorList[sensor - 1] != null)
                        {
                            //worth a second try?
                            System.Threading.Thread.Sleep(ClassGlobal.WaitSomeTime);
                            if (SensorLink.SendMessage(sensor, 0, HydroLinkProtocol.HydroLink.MessageType.Read, (int)SensorClass.Sensor.Parameter.DeviceID, out msgresp, 350) != HydroLinkProtocol.HydroLink.HLSTATUS.NoError)
                            {
                                bool isviewactive = false;
                                // Looks through every view in use for this slot; any match keeps
                                // the sensor listed.
                                for (int view = 0; view < ClassGlobal.MainViewCount; view++)
                                    if (ClassGlobal.ActiveSensors[view] == sensor - 1)
                                        isviewactive = true;

                                if (!isviewactive)
                                    ClassGlobal.SensorList[sensor - 1] = null;
                            }
                        }
                    }

                // A view with more than 5 consecutive failures, that is the sixth in a row,
                // retires its sensor. The slot is cleared, and every view showing that sensor is
                // unassigned and has its count reset, so the same sensor is not retired twice. A
                // later probe of that address can add it back.
                for (int view = 0; view < ClassGlobal.MainViewCount; view++)
                {
                    if (alarm[view] > 5)
                    {
                        int sensorindex = ClassGlobal.ActiveSensors[view];
                        ClassGlobal.SensorList[sensorindex] = null;

                        // Scans MAXVIEWS views, not just those in use, so views hidden by the
                        // current layout also lose the retired sensor.
                        for (int viewnum = 0; viewnum < ClassGlobal.MAXVIEWS; viewnum++)
                        {
                            if (ClassGlobal.ActiveSensors[viewnum] == sensorindex)
                            {
                                ClassGlobal.ActiveSensors[viewnum] = -1;
                                alarm[viewnum] = 0;
                            }
                        }

                        ClassGlobal.AlarmText = "";
                    }
                }

                // If that left no sensors, discovery runs at once instead of waiting for the probe
                // to find them one address per cycle.
                if (ClassGlobal.SensorCount < 1)
                    FindSensors();

                // Pacing: the queue is drained in 10 ms steps until 100 before the cycle's end,
                // then the loop only sleeps. For example, with SensorCommsDelay 1000 and a cycle
                // start of T, requests run until about T+900 and the next cycle starts near
                // T+1000. If polling already used the whole period, both loops are skipped and the
                // next cycle starts at once.
                for (; System.Environment.TickCount < (cycleStart + ClassGlobal.SensorCommsDelay - 100); )
                {
                    ProcessQueue();
                    System.Threading.Thread.Sleep(10);
                }
                while (System.Environment.TickCount < (cycleStart + ClassGlobal.SensorCommsDelay))
                    System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Adds a request to the queue for a sensor.
        /// </summary>
        /// <param name="SensorToRead">The sensor the request is for.</param>
        /// <param name="MessageTypeRequired">The HydroLink message type that is required to be performed.</param>
        /// <param name="SendParameter">The HydroLink parameter that is associated with the write/read value.</param>
        public static void AddRequest(SensorClass.Sensor SensorToRead, HydroLinkProtocol.HydroLink.MessageType MessageTypeRequired, SensorClass.Sensor.Parameter SendParameter, string ParamValue)
        {
            // Only queues the request; it runs later on the comms loop thread, so a caller that
            // needs the result must wait for RequestsComplete to advance and then read the Sensor
            // property. For reads, ParamValue carries the channel letter or index that
            // ProcessQueue dispatches on.
            SensorRequest newrequest = new SensorRequest();

            newrequest.RequestSensor = SensorToRead;
            newrequest.MessageTypeRequired = MessageTypeRequired;
            newrequest.SendParameter = SendParameter;
            newrequest.ParamValue = ParamValue;

            // Appended at the tail, so it runs after everything already waiting.
            lock (SensorRequests)
                SensorRequests.Add(newrequest);
        }

        /// <summary>
        /// A request that carries no value, such as a command or a read without a channel.
        /// </summary>
        public static void AddRequest(SensorClass.Sensor SensorToRead, HydroLinkProtocol.HydroLink.MessageType MessageTypeRequired, SensorClass.Sensor.Parameter SendParameter)
        {
            AddRequest(SensorToRead, MessageTypeRequired, SendParameter, "");
        }

        /// <summary>
        /// Two-value form, mainly for writes: Param2Value picks the channel, slot or point and
        /// ParamValue is the value. Note that Param2Value comes first in the argument list.
        /// ProcessQueue's write cases use both fields; its read cases look only at ParamValue.
        /// </summary>
        public static void AddRequest(SensorClass.Sensor SensorToRead, HydroLinkProtocol.HydroLink.MessageType MessageTypeRequired, SensorClass.Sensor.Parameter SendParameter, string Param2Value, string ParamValue)
        {
            SensorRequest newrequest = new SensorRequest();

            newrequest.RequestSensor = SensorToRead;
            newrequest.MessageTypeRequired = MessageTypeRequired;
            newrequest.SendParameter = SendParameter;
            newrequest.ParamValue = ParamValue;
            newrequest.Param2Value = Param2Value;

            lock (SensorRequests)
                SensorRequests.Add(newrequest);
        }

        /// <summary>
        /// Single-value form; the empty Param2Value makes the other overload queue the plain write
        /// and read.
        /// </summary>
        public static void WriteSensorParameter(SensorClass.Sensor SensorToWrite, string ParamName, SensorClass.Sensor.Parameter SendParameter, string ParamValue, object sender)
        {
            WriteSensorParameter(SensorToWrite, ParamName, SendParameter, "", ParamValue, sender);
        }
        /// <summary>
        /// Blocking write and verify for the settings screens. It queues a write and a read of the
        /// same parameter, waits up to about 2.5 seconds for both, then compares the Sensor's
        /// read-back property with ParamValue. On a mismatch it shows a failure box naming
        /// ParamName and puts the read-back value back into the sender control. It must not be
        /// called from the comms loop thread, the only one that drains the queue.
        /// </summary>
        public static void WriteSensorParameter(SensorClass.Sensor SensorToWrite, string ParamName, SensorClass.Sensor.Parameter SendParameter, string Param2Value, string ParamValue, object sender)
        {
            string readback;
            // Snapshot of the completion count once everything already waiting has run. delay
            // allows 25 waits of 100 ms, about 2.5 seconds in all.
            int requestsrequired = requestscomplete + RequestsPending,
                delay = 25;
            // Localised strings for the failure message box.
            System.Resources.ResourceManager msgmgr = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            if (SensorToWrite != null)
            {
                // With no channel or slot, the read carries an empty ParamValue, which the read
                // cases treat as the default channel. With one, the read is given Param2Value as
                // its ParamValue, because read cases dispatch on ParamValue.
                if (Param2Value == "")
                {
                    //create the write request
                    AddRequest(SensorToWrite, HydroLinkProtocol.HydroLink.MessageType.Write, SendParameter, ParamValue);
                    //make sure there's a read request
                    AddRequest(SensorToWrite, HydroLinkProtocol.HydroLink.MessageType.Read, SendParameter, "");
                }
                else
                {
                    //create the write request
                    AddRequest(SensorToWrite, HydroLinkProtocol.HydroLink.MessageType.Write, SendParameter, Param2Value, ParamValue);
                    //make sure there's a read request
                    AddRequest(SensorToWrite, HydroLinkProtocol.HydroLink.MessageType.Read, SendParameter, Param2Value);
                }

                // Waits until the two new requests have run. Example: 40 done and 3 waiting gives
                // 43, so it waits for 45. Requests others add later do not matter, since the queue
                // runs in order. On timeout it carries on and compares whatever the Sensor
                // property holds, which may still be the value from before the write.
                while ((requestscomplete < requestsrequired + 2) && (delay > 0))
                {
                    System.Threading.Thread.Sleep(100);
                    delay--;
                }

                // Picks the Sensor property that the queued read fills for this parameter and
                // renders it as text. Parameters with no case here get an empty read-back, so the
                // check below passes for them only when ParamValue is blank.
                switch (SendParameter)
                {
                    case SensorClass.Sensor.Parameter.CalibrationCoefficientA:
                        // Without a channel, the single coefficient is converted to double before
                        // rendering. With one, the trimmed letter picks the array entry: F 0, A 1,
                        // V 2, E 3, I 4, anything else 5.
                        if (Param2Value == "")
                            readback = Convert.ToDouble(SensorToWrite.CalibrationCoefficientA).ToString();
                        else
                        {
                            switch (Param2Value.Trim())
                            {
                                case "F":
                                    readback = SensorToWrite.CalibrationCoefficientAArray[0].ToString();
                                    break;
                                case "A":
                                    readback = SensorToWrite.CalibrationCoefficientAArray[1].ToString();
                                    break;
                                case "V":
                                    readback = SensorToWrite.CalibrationCoefficientAArray[2].ToString();
                                    break;
                                case "E":
                                    readback = SensorToWrite.CalibrationCoefficientAArray[3].ToString();
                                    break;
                                case "I":
                                    readback = SensorToWrite.CalibrationCoefficientAArray[4].ToString();
                                    break;
                                default:
                                    readback = SensorToWrite.CalibrationCoefficientAArray[5].ToString();
                                    break;
                            }
                        }
                        break;
                    case SensorClass.Sensor.Parameter.CalibrationCoefficientB:
                        // Same channel-to-index mapping as coefficient A.
                        if (Param2Value == "")
                            readback = Convert.ToDouble(SensorToWrite.CalibrationCoefficientB).ToString();
                        else
                        {
                            switch (Param2Value.Trim())
                            {
                                case "F":
                                    readback = SensorToWrite.CalibrationCoefficientBArray[0].ToString();
                                    break;
                                case "A":
                                    readback = SensorToWrite.CalibrationCoefficientBArray[1].ToString();
                                    break;
                                case "V":
                                    readback = SensorToWrite.CalibrationCoefficientBArray[2].ToString();
                                    break;
                                case "E":
                                    readback = SensorToWrite.CalibrationCoefficientBArray[3].ToString();
                                    break;
                                case "I":
                                    readback = SensorToWrite.CalibrationCoefficientBArray[4].ToString();
                                    break;
                                default:
                                    readback = SensorToWrite.CalibrationCoefficientBArray[5].ToString();
                                    break;
                            }
                        }
                        break;
                    case SensorClass.Sensor.Parameter.CalibrationCoefficientC:
                        // Same channel-to-index mapping as coefficient A.
                        if (Param2Value == "")
                            readback = Convert.ToDouble(SensorToWrite.CalibrationCoefficientC).ToString();
                        else
                        {
                            switch (Param2Value.Trim())
                            {
                                case "F":
                                    readback = SensorToWrite.CalibrationCoefficientCArray[0].ToString();
                                    break;
                                case "A":
                                    readback = SensorToWrite.CalibrationCoefficientCArray[1].ToString();
                                    break;
                                case "V":
                                    readback = SensorToWrite.CalibrationCoefficientCArray[2].ToString();
                                    break;
                                case "E":
                                    readback = SensorToWrite.CalibrationCoefficientCArray[3].ToString();
                                    break;
                                case "I":
                                    readback = SensorToWrite.CalibrationCoefficientCArray[4].ToString();
                                    break;
                                default:
                                    readback = SensorToWrite.CalibrationCoefficientCArray[5].ToString();
                                    break;
                            }
                        }
                        break;
                    case SensorClass.Sensor.Parameter.CalibrationSSD:
                        // SSD is converted to double before rendering, like the single
                        // coefficients.
                        readback = Convert.ToDouble(SensorToWrite.CalibrationSSD).ToString();
                        break;
                    case SensorClass.Sensor.Parameter.BRIXCoefficientA:
                        // The BRIX coefficients and the settings below use the property's own
                        // ToString, so the comparison depends on how each type renders.
                        readback = SensorToWrite.BrixCoeffA.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.BRIXCoefficientB:
                        readback = SensorToWrite.BrixCoeffB.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.BRIXCoefficientC:
                        readback = SensorToWrite.BrixCoeffC.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.BRIXCoefficientD:
                        readback = SensorToWrite.BrixCoeffD.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.CalibrationName:
                        readback = SensorToWrite.CalibrationName;
                        break;
                    case SensorClass.Sensor.Parameter.CalibrationGUID:
                        readback = SensorToWrite.CalibrationGUID;
                        break;
                    case SensorClass.Sensor.Parameter.CalibrationType:
                        readback = SensorToWrite.CalibrationType.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.CalibrationRules:
                        readback = SensorToWrite.CalibrationRules.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.CalibrationPoints_New:
                        // Param2Value is the point index and is parsed with ToInt16, so it must be
                        // numeric or this throws.
                        readback = SensorToWrite.CalibrationPoints[Convert.ToInt16(Param2Value)].ToString();
                        break;
                    case SensorClass.Sensor.Parameter.ConfigOutputType:
                        readback = SensorToWrite.ConfigOutputType.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.ConfigOutputVariable:
                        readback = SensorToWrite.ConfigOutputVariable.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.ConfigOutput2Variable:
                        readback = SensorToWrite.ConfigOutput2Variable.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.ConfigOutputLowMoisture:
                        readback = SensorToWrite.ConfigOutputLowMoisture.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.ConfigOutputHighMoisture:
                        readback = SensorToWrite.ConfigOutputHighMoisture.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.ConfigInputUse:
                        readback = SensorToWrite.ConfigInputUse.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.ConfigIO2Use:
                        readback = SensorToWrite.ConfigIO2Use.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.FrequencyWaterCalibration:
                        readback = SensorToWrite.FrequencyWaterCalibration.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.FrequencyAirCalibration:
                        readback = SensorToWrite.FrequencyAirCalibration.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.AmplitudeWaterCalibration:
                        readback = SensorToWrite.AmplitudeWaterCalibration.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.AmplitudeAirCalibration:
                        readback = SensorToWrite.AmplitudeAirCalibration.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.SensorName:
                        readback = SensorToWrite.SensorName;
                        break;
                    case SensorClass.Sensor.Parameter.ElectronicsTemperatureOffset:
                        readback = SensorToWrite.ElectronicsTemperatureOffset.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.ResonatorTemperatureOffset:
                        readback = SensorToWrite.ResonatorTemperatureOffset.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.MaterialTemperatureOffset:
                        readback = SensorToWrite.MaterialTemperatureOffset.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.ElectronicsFrequencyCoefficient:
                        readback = SensorToWrite.ElectronicsFrequencyCoefficient.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.ResonatorFrequencyCoefficient:
                        readback = SensorToWrite.ResonatorFrequencyCoefficient.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.MaterialFrequencyCoefficient:
                        readback = SensorToWrite.MaterialFrequencyCoefficient.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.ElectronicsAmplitudeCoefficient:
                        readback = SensorToWrite.ElectronicsAmplitudeCoefficient.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.ResonatorAmplitudeCoefficient:
                        readback = SensorToWrite.ResonatorAmplitudeCoefficient.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.MaterialAmplitudeCoefficient:
                        readback = SensorToWrite.MaterialAmplitudeCoefficient.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.MaterialTempAlarmLow:
                        readback = SensorToWrite.MaterialTemperatureAlarmLow.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.MaterialTempAlarmHigh:
                        readback = SensorToWrite.MaterialTemperatureAlarmHigh.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.AverageHoldDelay:
                        readback = SensorToWrite.AverageHoldDelay.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.SmoothTime:
                        readback = SensorToWrite.SmoothingTime.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.MixerMask:
                        readback = SensorToWrite.MixerMask;
                        break;
                    case SensorClass.Sensor.Parameter.PositiveSlew:
                        readback = SensorToWrite.PositiveSlew.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.NegativeSlew:
                        readback = SensorToWrite.NegativeSlew.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.FilterInclude:
                        readback = SensorToWrite.FilterInclude.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.AutotrackTime:
                        readback = SensorToWrite.AutotrackTime.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.AutotrackDeviationThreshold:
                        readback = SensorToWrite.AutotrackDeviationThreshold.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.AlarmMode:
                        readback = SensorToWrite.AlarmMode.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.AverageIncludeLow:
                        readback = SensorToWrite.AverageIncludeLow.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.AverageIncludeHigh:
                        readback = SensorToWrite.AverageIncludeHigh.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.UnscaledIncludeLow:
                        readback = SensorToWrite.UnscaledIncludeLow.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.UnscaledIncludeHigh:
                        readback = SensorToWrite.UnscaledIncludeHigh.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.AverageMode:
                        readback = SensorToWrite.AverageMode.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.UnscaledType:
                        readback = SensorToWrite.UnscaledType.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.UnscaledType2:
                        readback = SensorToWrite.UnscaledType2.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.OrbArmType:
                        readback = SensorToWrite.ConfigOrbArmType.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.DSPType:
                        readback = SensorToWrite.DSPType.ToString();
                        break;
                    case SensorClass.Sensor.Parameter.HydroLabMeasurementTime:
                        readback = SensorToWrite.ConfigHydroLabMeasurementTime.ToString();
                        break;
                    default:
                        // Parameters without a read-back property verify against an empty string.
                        readback = "";
                        break;
                }

                // The comparison is textual after trimming both sides, so ParamValue must be
                // written in the same form as the read-back's ToString; for example 1.5 matches
                // 1.5 but 1.50 does not.
                if (readback.Trim() != ParamValue.Trim())
                {
                    CustomMessageBoxForm msgform = new CustomMessageBoxForm();
                    msgform.SetupControls();
                    // The box shows the localised failure text, then newline and carriage return,
                    // then ParamName.
                    msgform.Show(null, msgmgr.GetString("FailedToWriteSettingText", ClassGlobal.Culture) + ": \n\r" + ParamName, System.Windows.Forms.MessageBoxButtons.OK);
                    msgform.Dispose();

                    // With a sender, the control is reset to the value the sensor now holds. Every
                    // update goes through Menu.Invoke so it runs on the form's thread, and each
                    // branch swallows exceptions, so a read-back that cannot be parsed leaves the
                    // control unchanged.
                    if (sender != null)
                    {
                        int newindex;
                        // Types are matched exactly, so a subclass of SelectionBox, FancyButton or
                        // TextBox matches no branch and is not updated.
                        if (sender.GetType() == typeof(CustomControls.SelectionBox))
                        {
                            try 
                            { 
                                // Output variable boxes list a different subset of OPVariable
                                // codes for each sensor configuration, so the code read back is
                                // mapped to its position in that configuration's list. Codes not
                                // in the list, and a failed read such as -99, give -1, which
                                // clears the selection.
                                if ((((CustomControls.SelectionBox)sender).Name == "sbOPVar1") ||
                                    (((CustomControls.SelectionBox)sender).Name == "sbOPVar2"))
                                { 
                                    switch (SensorToWrite.CustomConfigs)
                                    { 
                                        // Sugar-density list: F unscaled 0, A unscaled 1, V
                                        // moisture 2, E BRIX 3, strain 4.
                                        case SensorClass.Sensor.SensorConfig.SugarDensity:
                                        case SensorClass.Sensor.SensorConfig.SugarDensityMoisture:
                                        case SensorClass.Sensor.SensorConfig.SugarDensity2:
                                            switch (Convert.ToInt32(readback))
                                            { 
                                                case (int)SensorClass.Sensor.OPVariable.None:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.SolutionMass:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.SolutionDensity:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.Unscaled:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.UnscaledF:
                                                    newindex = 0;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.UnscaledA:
                                                    newindex = 1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.Moisture:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.MoistureV:
                                                    newindex = 2;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.BRIX:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.BRIX_E:
                                                    newindex = 3;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.Temperature:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.ADC_Strain:
                                                    newindex = 4;
                                                    break;
                                                default:
                                                    newindex = -1;
                                                    break;
                                            } 
                                            break;
                                        case SensorClass.Sensor.SensorConfig.SugarDensityBush:
                                        case SensorClass.Sensor.SensorConfig.SugarDensityBushMoisture:
                                            switch (Convert.ToInt32(readback))
                                            { 
                                                case (int)SensorClass.Sensor.OPVariable.None:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.SolutionMass:
                                                    newindex = 0;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.SolutionDensity:
                                                    newindex = 1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.Unscaled:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.UnscaledF:
                                                    newindex = 2;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.UnscaledA:
                                                    newindex = 3;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.Moisture:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.MoistureV:
                                                    newindex = 7;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.BRIX:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.BRIX_E:
                                                    newindex = 4;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.Temperature:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.ADC_Strain:
                                                    newindex = 4;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.UnscaledE:
                                                    newindex = 5;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.UnscaledI:
                                                    newindex = 6;
                                                    break;
                                                default:
                                                    newindex = -1;
                                                    break;

                                            } 
                                            break;
                                        case SensorClass.Sensor.SensorConfig.MoistureOrb:
                                        case SensorClass.Sensor.SensorConfig.DensityOrb:
                                        case SensorClass.Sensor.SensorConfig.Grain:
                                        case SensorClass.Sensor.SensorConfig.Force:
                                        case SensorClass.Sensor.SensorConfig.Display:
                                        case SensorClass.Sensor.SensorConfig.Distance:
                                        case SensorClass.Sensor.SensorConfig.Oring:
                                        case SensorClass.Sensor.SensorConfig.Fertiliser:
                                            switch (Convert.ToInt32(readback))
                                            { 
                                                case (int)SensorClass.Sensor.OPVariable.None:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.SolutionMass:
                                                    newindex = 0;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.SolutionDensity:
                                                    newindex = 1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.Unscaled:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.UnscaledF:
                                                    newindex = 2;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.UnscaledA:
                                                    newindex = 3;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.Moisture:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.MoistureV:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.BRIX:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.BRIX_E:
                                                    newindex = 4;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.Temperature:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.ADC_Strain:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.UnscaledE:
                                                    newindex = 5;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.UnscaledI:
                                                    newindex = 6;
                                                    break;
                                                default:
                                                    newindex = -1;
                                                    break;
                                            } 
                                            break;
                                        case SensorClass.Sensor.SensorConfig.Mixer:
                                        case SensorClass.Sensor.SensorConfig.Probe:
                                        case SensorClass.Sensor.SensorConfig.Bin:
                                        case SensorClass.Sensor.SensorConfig.Conveyor:
                                            switch (Convert.ToInt32(readback))
                                            { 
                                                case (int)SensorClass.Sensor.OPVariable.None:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.SolutionMass:
                                                    newindex = 0;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.SolutionDensity:
                                                    newindex = 1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.Unscaled:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.UnscaledF:
                                                    newindex = 2;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.UnscaledA:
                                                    newindex = 3;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.Moisture:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.MoistureV:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.BRIX:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.BRIX_E:
                                                    newindex = 4;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.Temperature:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.ADC_Strain:
                                                    newindex = 5;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.UnscaledE:
                                                    newindex = 6;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.UnscaledI:
                                                    newindex = 7;
                                                    break;
                                                default:
                                                    newindex = -1;
                                                    break;
                                            } 
                                            break;
                                        default: 
                                            switch (Convert.ToInt32(readback))
                                            {                                                
                                                case (int)SensorClass.Sensor.OPVariable.None:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.SolutionMass:
                                                    newindex = 0;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.SolutionDensity:
                                                    newindex = 1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.Unscaled:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.UnscaledF:
                                                    newindex = 2;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.UnscaledA:
                                                    newindex = 3;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.Moisture:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.MoistureV:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.BRIX:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.BRIX_E:
                                                    newindex = 4;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.Temperature:
                                                    newindex = -1;
                                                    break;
                                                case (int)SensorClass.Sensor.OPVariable.ADC_Strain:
                                                    newindex = -1;
                                                    break;
                                                default:
                                                    newindex = -1;
                                                    break;
                                            } 
                                            break;
                                    }
                                }
                                else if (((CustomControls.SelectionBox)sender).Name == "sbOrbArmType")
                                {
                                    // Arm type codes map to positions 0 to 4 in the order
                                    // CNoKnuckle, CPaddle, CKnuckle, Cowen, Z.
                                    switch (Convert.ToInt32(readback))
                                    {
                                        case (int)SensorClass.Sensor.OrbArmTypes.CNoKnuckle:
                                            newindex = 0;
                                            break;
                                        case (int)SensorClass.Sensor.OrbArmTypes.CPaddle:
                                            newindex = 1;
                                            break;
                                        case (int)SensorClass.Sensor.OrbArmTypes.CKnuckle:
                                            newindex = 2;
                                            break;
                                        case (int)SensorClass.Sensor.OrbArmTypes.Cowen:
                                            newindex = 3;
                                            break;
                                        case (int)SensorClass.Sensor.OrbArmTypes.Z:
                                            newindex = 4;
                                            break;
                                        default:
                                            newindex = -1;
                                            break;
                                    }
                                }
                                else if (((CustomControls.SelectionBox)sender).Name == "sbAlarmMode")
                                {
                                    // Alarm mode reads back as a letter: F, V and E select
                                    // positions 0, 1 and 2; any other text clears the selection.
                                    switch (readback.Trim())
                                    {
                                        case "F":
                                            newindex = 0;
                                            break;
                                        case "V":
                                            newindex = 1;
                                            break;
                                        case "E":
                                            newindex = 2;
                                            break;
                                        default:
                                            newindex = -1;
                                            break;
                                    }
                                }
                                else
                                {
                                    // Other selection boxes list values in code order, so the code
                                    // itself is the index. A failed read below -90, such as -99,
                                    // clears the selection with -1.
                                    newindex = Convert.ToInt32(readback);
                                    if (newindex < -90)
                                        newindex = -1;
                                }
                                // Invoked on the menu form with the box and the chosen index.
                                ClassGlobal.Menu.Invoke(ClassGlobal.ChangeComboBox, ((CustomControls.SelectionBox)sender), newindex);
                            }
                            catch { }
                        }
                        else if (sender.GetType() == typeof(CustomControls.FancyButton))
                        {
                            try
                            {
                                // Values above -90 are shown trimmed, while a failed read shows an
                                // empty field. Convert.ToInt32 accepts only whole numbers, so a
                                // read-back such as 1.5 throws and the control keeps its current
                                // text.
                                if (Convert.ToInt32(readback) > -90)
                                    ClassGlobal.Menu.Invoke(ClassGlobal.ChangeTextBox, ((CustomControls.FancyButton)sender), readback.Trim());
                                else
                                    ClassGlobal.Menu.Invoke(ClassGlobal.ChangeTextBox, ((CustomControls.FancyButton)sender), "");
                            }
                            catch { }
                        }
                        else if (sender.GetType() == typeof(System.Windows.Forms.TextBox))
                        {
                            try
                            {
                                // Same rule as for FancyButton, applied to a plain text box.
                                if (Convert.ToInt32(readback) > -90)
                                    ClassGlobal.Menu.Invoke(ClassGlobal.ChangeTextBox, ((System.Windows.Forms.TextBox)sender), readback.Trim());
                                else
                                    ClassGlobal.Menu.Invoke(ClassGlobal.ChangeTextBox, ((System.Windows.Forms.TextBox)sender), "");
                            }
                            catch { }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Full rediscovery. It locks the sensor menus and reopens the bus on COM1, or COM6 if COM1
        /// is absent. It then empties SensorList, searches the network, rebuilds the list from the
        /// sensors that answered and unlocks the menus by user level. Views whose sensor did not
        /// come back are cleared, and the setup wizard is shown when no saved view points at a
        /// found sensor. Only RunCommunications calls it, so no queued request runs during a
        /// search.
        /// </summary>
        private static void FindSensors()
        {
            SensorClass.Sensor newsensor;
            bool thissensortarget;
            string comport = "";
            System.Resources.ResourceManager msgmgr = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmMain.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            System.Resources.ResourceManager cmsgmgr = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            //disable config and calibration menu buttons
            try
            {
                // Config, calibration and logging screens need a sensor, so they stay disabled for
                // the whole search. A failing UI call, for example before the menu exists, is
                // ignored.
                ClassGlobal.Menu.Invoke(ClassGlobal.ChangeControlEnable, ClassGlobal.Menu.btnSensorConfig, false);
                ClassGlobal.Menu.Invoke(ClassGlobal.ChangeControlEnable, ClassGlobal.Menu.btnCalibrations, false);
                ClassGlobal.Menu.Invoke(ClassGlobal.ChangeControlEnable, ClassGlobal.Menu.btnLogging, false);
            }
            catch { }

            // The channel is closed so the search starts from a closed port. If it still reports
            // open or busy afterwards, the link is discarded and a fresh one is created.
            if (SensorLink.ChannelOpen)
                SensorLink.CloseChannel();

            if (SensorLink.ChannelOpen || SensorLink.ChannelBusy)
            {
                SensorLink = null;
                SensorLink = new HydroLinkProtocol.HydroLink();
            }

            // HYDROVIEW_BUS names a networked serial adapter as host:port, and the bus is then
            // reached over TCP; without it, or when the adapter does not answer, COM1 or COM6.
            string bus = Environment.GetEnvironmentVariable("HYDROVIEW_BUS");
            if (bus != null && !SensorLink.ChannelOpen)
            {
                SensorLink.SetChannelType(HydroLinkProtocol.HydroLink.IfaceType.Socket);
                SensorLink.OpenChannel(bus);
                ClassGlobal.AlarmText = "Using: " + bus;
            }

            if (!SensorLink.ChannelOpen)
            {
                // Only RS485 ports are listed. COM1 is preferred, COM6 is used when COM1 is
                // absent, and any other port is ignored. With neither, the channel stays closed
                // and the error branch below reports it.
                SensorLink.SearchChannels(HydroLinkProtocol.HydroLink.IfaceType.RS485);

                if (SensorLink.SerialPortList.Contains("COM1"))
                    comport = "COM1";
                else if (SensorLink.SerialPortList.Contains("COM6"))
                    comport = "COM6";

                if (comport != "")
                {
                    // The channel type is set before opening. AlarmText then shows the port in use
                    // until the search message replaces it.
                    SensorLink.SetChannelType(HydroLinkProtocol.HydroLink.IfaceType.RS485);
                    SensorLink.OpenChannel(comport);
                    ClassGlobal.AlarmText = "Using: " + comport;
                }
            }

            if (SensorLink.ChannelOpen)
            {
                // The list is emptied only once a channel is open, so a failed open keeps the
                // previous entries.
                for (int ptr = 0; ptr < 16; )
                    ClassGlobal.SensorList[ptr++] = null;

                ClassGlobal.AlarmText = msgmgr.GetString("LblAlarmTextE", ClassGlobal.Culture);

                // Blocking search with a 400 timeout; SensorSearchNumber reports its progress in
                // the meantime.
                SensorLink.SearchNetwork(400);

                int count = SensorLink.Sensors.Count;

                // Shows the count found, for example 3 followed by the localised found text.
                ClassGlobal.AlarmText = count + " " + msgmgr.GetString("SensorsFoundText", ClassGlobal.Culture);

                foreach (HydroLinkProtocol.HydroLink.SensorInfo sensorinfo in SensorLink.Sensors)
                {
                    // Each sensor is built from the address, firmware and product type the search
                    // returned. The loopback and the checksum are each repeated once when the
                    // first answer looks failed: a name of -99, or a checksum under 4 characters.
                    // Firmware details are read only when the version from the search is under 8
                    // characters.
                    newsensor = new SensorClass.Sensor(SensorLink, sensorinfo.Address, sensorinfo.FirmwareVersion, sensorinfo.ProductType, 500, 0);

                    newsensor.PrivateLoopback();
                    if (newsensor.SensorName == "-99")
                        newsensor.PrivateLoopback();
                    newsensor.ReadFirmwareChecksum();
                    if (newsensor.FirmwareChecksum.Length < 4)
                        newsensor.ReadFirmwareChecksum();
                    if (newsensor.FirmwareVersion.Length < 8)
                        newsensor.ReadFirmwareDetails();

                    // Stored at address minus one, the indexing the probe and the views also use,
                    // so addresses must lie from 1 to 16.
                    ClassGlobal.SensorList[newsensor.SensorAddress - 1] = newsensor;
                }

                // Views pointing at a slot that is now empty are unassigned. All four views are
                // checked here, whatever MainViewCount is.
                for (int view = 0; view < 4; view++)
                {
                    if ((ClassGlobal.ActiveSensors[view] > -1) && (ClassGlobal.SensorList[ClassGlobal.ActiveSensors[view]] == null))
                        ClassGlobal.ActiveSensors[view] = -1;
                }

                //re-enable config and calibration menu buttons
                try
                {
                    // Operators get neither configuration nor calibration, and logging is enabled
                    // only for engineers. When nothing was found the buttons stay disabled.
                    if (ClassGlobal.SensorCount > 0)
                    {
                        ClassGlobal.Menu.Invoke(ClassGlobal.ChangeControlEnable, ClassGlobal.Menu.btnSensorConfig, (ClassGlobal.CurrentUser != ClassGlobal.AccessLevel.Operator));
                        ClassGlobal.Menu.Invoke(ClassGlobal.ChangeControlEnable, ClassGlobal.Menu.btnCalibrations, (ClassGlobal.CurrentUser != ClassGlobal.AccessLevel.Operator));
                        ClassGlobal.Menu.Invoke(ClassGlobal.ChangeControlEnable, ClassGlobal.Menu.btnLogging, (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer));
                    }
                }
                catch { }

                // The found-count message is cleared once the search is done.
                ClassGlobal.AlarmText = "";
            }
            else
            {
                // The channel could not be opened. The message stays until the next search
                // replaces it, and RunCommunications retries straight away while no sensor is
                // known.
                ClassGlobal.AlarmText = cmsgmgr.GetString("SerialPortErrorText", ClassGlobal.Culture);
            }

            // Checks the saved view assignments in ClassDatabase against the new list. If none of
            // the views in use points at a found sensor, the first display wizard page is shown. A
            // MainViewCount other than 1, 2 or 4 leaves the flag false, so the wizard is shown.
            if (ClassGlobal.SensorCount > 0)
            {
                thissensortarget = false;
                switch (ClassGlobal.MainViewCount)
                {
                    case 1:
                        if ((ClassDatabase.ActiveSensors[0] > -1) && (ClassGlobal.SensorList[ClassDatabase.ActiveSensors[0]] != null))
                            thissensortarget = true;
                        break;
                    case 2:
                        if (((ClassDatabase.ActiveSensors[0] > -1) && (ClassGlobal.SensorList[ClassDatabase.ActiveSensors[0]] != null)) ||
                            ((ClassDatabase.ActiveSensors[1] > -1) && (ClassGlobal.SensorList[ClassDatabase.ActiveSensors[1]] != null)))
                            thissensortarget = true;
                        break;
                    case 4:
                        if (((ClassDatabase.ActiveSensors[0] > -1) && (ClassGlobal.SensorList[ClassDatabase.ActiveSensors[0]] != null)) ||
                            ((ClassDatabase.ActiveSensors[1] > -1) && (ClassGlobal.SensorList[ClassDatabase.ActiveSensors[1]] != null)) ||
                            ((ClassDatabase.ActiveSensors[2] > -1) && (ClassGlobal.SensorList[ClassDatabase.ActiveSensors[2]] != null)) ||
                            ((ClassDatabase.ActiveSensors[3] > -1) && (ClassGlobal.SensorList[ClassDatabase.ActiveSensors[3]] != null)))
                            thissensortarget = true;
                        break;
                }

                if (!thissensortarget)
                    //display the wizard page
                    ClassGlobal.Menu.Invoke(ClassGlobal.ChangeControlVisible, ClassGlobal.DisplayWizard1, true);
            }
        }

        /// <summary>
        /// Handles the oldest request, if any. Reads fill the matching Sensor property, writes send
        /// ParamValue converted to the parameter's type, and ActCmd and SpecialTest requests send
        /// commands. A failure only adds to the reliability counts. The request is then removed and
        /// counted as complete either way, which is what WriteSensorParameter waits on.
        /// </summary>
        private static void ProcessQueue()
        {
            if (SensorRequests.Count > 0)
            {
                int ptr;

                // SensorRequest is a struct, so indexing the list yields a copy; its fields are
                // only read.
                SensorClass.Sensor sensor = SensorRequests[0].RequestSensor;

                // A request with no sensor causes no bus traffic but is still removed and counted
                // as complete.
                if (sensor != null)
                {
                    // Same 300 timeout as the live polls; the flash commit and the flash test
                    // raise it for a single call.
                    sensor.TimeOut = 300;

                    // Finds the sensor's slot by reference so its reliability counts can be
                    // updated. A sensor no longer in the list (ptr -1) is still serviced but not
                    // counted.
                    ptr = -1;
                    for (int address = 0; address < ClassGlobal.SensorList.Length; address++)
                        if (ClassGlobal.SensorList[address] == sensor)
                            ptr = address;

                    if (ptr > -1)
                        commsrel[ptr, 1]++;

                    // Dispatches on message type and then on parameter. A combination with no case
                    // sends nothing, but still counts as complete.
                    try
                    {
                    switch (SensorRequests[0].MessageTypeRequired)
                    {
                        case HydroLinkProtocol.HydroLink.MessageType.Read:
                            switch (SensorRequests[0].SendParameter)
                            {
                                // Reads use ParamValue as the channel letter; any other text,
                                // including empty, reads the value without a channel. Matching is
                                // exact, so a letter with spaces around it falls to the default.
                                case SensorClass.Sensor.Parameter.CalibrationCoefficientA:
                                    switch (SensorRequests[0].ParamValue)
                                    {
                                        case "F":
                                            sensor.ReadCalibrationCoefficientA('F');
                                            break;
                                        case "A":
                                            sensor.ReadCalibrationCoefficientA('A');
                                            break;
                                        case "V":
                                            sensor.ReadCalibrationCoefficientA('V');
                                            break;
                                        case "E":
                                            sensor.ReadCalibrationCoefficientA('E');
                                            break;
                                        case "I":
                                            sensor.ReadCalibrationCoefficientA('I');
                                            break;
                                        default:
                                            sensor.ReadCalibrationCoefficientA();
                                            break;
                                    }
                                    break;
                                case SensorClass.Sensor.Parameter.CalibrationCoefficientB:
                                    switch (SensorRequests[0].ParamValue)
                                    {
                                        case "F":
                                            sensor.ReadCalibrationCoefficientB('F');
                                            break;
                                        case "A":
                                            sensor.ReadCalibrationCoefficientB('A');
                                            break;
                                        case "V":
                                            sensor.ReadCalibrationCoefficientB('V');
                                            break;
                                        case "E":
                                            sensor.ReadCalibrationCoefficientB('E');
                                            break;
                                        case "I":
                                            sensor.ReadCalibrationCoefficientB('I');
                                            break;
                                        default:
                                            sensor.ReadCalibrationCoefficientB();
                                            break;
                                    }
                                    break;
                                case SensorClass.Sensor.Parameter.CalibrationCoefficientC:
                                    switch (SensorRequests[0].ParamValue)
                                    {
                                        case "F":
                                            sensor.ReadCalibrationCoefficientC('F');
                                            break;
                                        case "A":
                                            sensor.ReadCalibrationCoefficientC('A');
                                            break;
                                        case "V":
                                            sensor.ReadCalibrationCoefficientC('V');
                                            break;
                                        case "E":
                                            sensor.ReadCalibrationCoefficientC('E');
                                            break;
                                        case "I":
                                            sensor.ReadCalibrationCoefficientC('I');
                                            break;
                                        default:
                                            sensor.ReadCalibrationCoefficientC();
                                            break;
                                    }
                                    break;
                                // Single-value reads take no argument, so ParamValue is ignored.
                                case SensorClass.Sensor.Parameter.CalibrationSSD:
                                    sensor.ReadCalibrationSSD();
                                    break;
                                case SensorClass.Sensor.Parameter.BRIXCoefficientA:
                                    sensor.ReadBRIXCoefficientA();
                                    break;
                                case SensorClass.Sensor.Parameter.BRIXCoefficientB:
                                    sensor.ReadBRIXCoefficientB();
                                    break;
                                case SensorClass.Sensor.Parameter.BRIXCoefficientC:
                                    sensor.ReadBRIXCoefficientC();
                                    break;
                                case SensorClass.Sensor.Parameter.BRIXCoefficientD:
                                    sensor.ReadBRIXCoefficientD();
                                    break;
                                // Takes an optional index in ParamValue; a blank index, or one
                                // that fails to parse, reads the whole array instead.
                                case SensorClass.Sensor.Parameter.CalibrationPoints:
                                    if (SensorRequests[0].ParamValue != "")
                                    {
                                        try { sensor.ReadCalibrationCoefficientsArray(Convert.ToInt32(SensorRequests[0].ParamValue)); }
                                        catch { sensor.ReadCalibrationCoefficientsArray(); }
                                    }
                                    else
                                        sensor.ReadCalibrationCoefficientsArray();
                                    break;
                                // Name, GUID, type and rules take a calibration index in
                                // ParamValue. A bad index, or any exception from the read, is
                                // swallowed and the property keeps its old value.
                                case SensorClass.Sensor.Parameter.CalibrationName:
                                    try { sensor.ReadCalibrationName(Convert.ToInt32(SensorRequests[0].ParamValue)); }
                                    catch { }
                                    break;
                                case SensorClass.Sensor.Parameter.CalibrationGUID:
                                    try { sensor.ReadCalibrationGUID(Convert.ToInt32(SensorRequests[0].ParamValue)); }
                                    catch { }
                                    break;
                                case SensorClass.Sensor.Parameter.CalibrationType:
                                    try { sensor.ReadCalibrationType(Convert.ToInt32(SensorRequests[0].ParamValue)); }
                                    catch { }
                                    break;
                                case SensorClass.Sensor.Parameter.CalibrationRules:
                                    try { sensor.ReadCalibrationRules(Convert.ToInt32(SensorRequests[0].ParamValue)); }
                                    catch { }
                                    break;
                                case SensorClass.Sensor.Parameter.CalibrationPoints_New:
                                    // Reads the point numbered by ParamValue; the first argument
                                    // is always 0, the same as the point write.
                                    try { sensor.ReadCalibrationPoint(0, Convert.ToInt32(SensorRequests[0].ParamValue)); }
                                    catch { }
                                    break;
                                case SensorClass.Sensor.Parameter.ConfigOutputType:
                                    sensor.ReadConfigOutputType();
                                    break;
                                case SensorClass.Sensor.Parameter.ConfigOutputVariable:
                                    sensor.ReadConfigOutputVariable();
                                    break;
                                case SensorClass.Sensor.Parameter.ConfigOutput2Variable:
                                    sensor.ReadConfigOutput2Variable();
                                    break;
                                case SensorClass.Sensor.Parameter.ConfigOutputLowMoisture:
                                    sensor.ReadOutputLowMoisture();
                                    break;
                                case SensorClass.Sensor.Parameter.ConfigOutputHighMoisture:
                                    sensor.ReadOutputHighMoisture();
                                    break;
                                case SensorClass.Sensor.Parameter.ConfigInputUse:
                                    sensor.ReadInputUse();
                                    break;
                                case SensorClass.Sensor.Parameter.ConfigIO2Use:
                                    sensor.ReadIO2Use();
                                    break;
                                case SensorClass.Sensor.Parameter.FrequencyWaterCalibration:
                                    sensor.ReadFrequencyWaterCalibration();
                                    break;
                                case SensorClass.Sensor.Parameter.FrequencyAirCalibration:
                                    sensor.ReadFrequencyAirCalibration();
                                    break;
                                case SensorClass.Sensor.Parameter.AmplitudeWaterCalibration:
                                    sensor.ReadAmplitudeWaterCalibration();
                                    break;
                                case SensorClass.Sensor.Parameter.AmplitudeAirCalibration:
                                    sensor.ReadAmplitudeAirCalibration();
                                    break;
                                case SensorClass.Sensor.Parameter.SensorName:
                                    sensor.ReadSensorName();
                                    break;
                                case SensorClass.Sensor.Parameter.MinimumTemperature:
                                    sensor.ReadMinimumTemperature();
                                    break;
                                case SensorClass.Sensor.Parameter.MaximumTemperature:
                                    sensor.ReadMaximumTemperature();
                                    break;
                                case SensorClass.Sensor.Parameter.ElectronicsTemperatureOffset:
                                    sensor.ReadElectronicsTemperatureOffset();
                                    break;
                                case SensorClass.Sensor.Parameter.ResonatorTemperatureOffset:
                                    sensor.ReadResonatorTemperatureOffset();
                                    break;
                                case SensorClass.Sensor.Parameter.MaterialTemperatureOffset:
                                    sensor.ReadMaterialTemperatureOffset();
                                    break;
                                case SensorClass.Sensor.Parameter.ElectronicsFrequencyCoefficient:
                                    sensor.ReadElectronicsFrequencyCoefficient();
                                    break;
                                case SensorClass.Sensor.Parameter.ResonatorFrequencyCoefficient:
                                    sensor.ReadResonatorFrequencyCoefficient();
                                    break;
                                case SensorClass.Sensor.Parameter.MaterialFrequencyCoefficient:
                                    sensor.ReadMaterialFrequencyCoefficient();
                                    break;
                                case SensorClass.Sensor.Parameter.ElectronicsAmplitudeCoefficient:
                                    sensor.ReadElectronicsAmplitudeCoefficient();
                                    break;
                                case SensorClass.Sensor.Parameter.ResonatorAmplitudeCoefficient:
                                    sensor.ReadResonatorAmplitudeCoefficient();
                                    break;
                                case SensorClass.Sensor.Parameter.MaterialAmplitudeCoefficient:
                                    sensor.ReadMaterialAmplitudeCoefficient();
                                    break;
                                case SensorClass.Sensor.Parameter.AverageHoldDelay:
                                    sensor.ReadAverageHoldDelay();
                                    break;
                                case SensorClass.Sensor.Parameter.SmoothTime:
                                    sensor.ReadSmoothTime();
                                    break;
                                case SensorClass.Sensor.Parameter.MixerMask:
                                    sensor.ReadMixerMask();
                                    break;
                                case SensorClass.Sensor.Parameter.PositiveSlew:
                                    sensor.ReadPositiveSlew();
                                    break;
                                case SensorClass.Sensor.Parameter.NegativeSlew:
                                    sensor.ReadNegativeSlew();
                                    break;
                                case SensorClass.Sensor.Parameter.FilterInclude:
                                    sensor.ReadFilterInclude();
                                    break;
                                case SensorClass.Sensor.Parameter.AutotrackTime:
                                    sensor.ReadAutotrackTime();
                                    break;
                                case SensorClass.Sensor.Parameter.AutotrackDeviationThreshold:
                                    sensor.ReadAutotrackDeviationThreshold();
                                    break;
                                case SensorClass.Sensor.Parameter.AlarmMode:
                                    sensor.ReadAlarmMode();
                                    break;
                                case SensorClass.Sensor.Parameter.AverageIncludeLow:
                                    sensor.ReadAverageIncludeLow();
                                    break;
                                case SensorClass.Sensor.Parameter.AverageIncludeHigh:
                                    sensor.ReadAverageIncludeHigh();
                                    break;
                                case SensorClass.Sensor.Parameter.UnscaledIncludeLow:
                                    sensor.ReadUnscaledIncludeLow();
                                    break;
                                case SensorClass.Sensor.Parameter.UnscaledIncludeHigh:
                                    sensor.ReadUnscaledIncludeHigh();
                                    break;
                                case SensorClass.Sensor.Parameter.AverageMode:
                                    sensor.ReadAverageMode();
                                    break;
                                case SensorClass.Sensor.Parameter.DigitalInput1:
                                    sensor.ReadDigitalInput1();
                                    break;
                                case SensorClass.Sensor.Parameter.DigitalIO2:
                                    sensor.ReadDigitalIO2();
                                    break;
                                case SensorClass.Sensor.Parameter.SensorID:
                                    sensor.ReadSensorID();
                                    break;
                                case SensorClass.Sensor.Parameter.FlashWrites:
                                    sensor.ReadFlashWrites();
                                    break;
                                case SensorClass.Sensor.Parameter.CorruptCount:
                                    sensor.ReadCorruptCount();
                                    break;
                                case SensorClass.Sensor.Parameter.MinutesRun:
                                    sensor.ReadMinutesRun();
                                    break;
                                case SensorClass.Sensor.Parameter.UnscaledType:
                                    sensor.ReadUnscaledType();
                                    break;
                                case SensorClass.Sensor.Parameter.UnscaledType2:
                                    sensor.ReadUnscaledType2();
                                    break;
                                case SensorClass.Sensor.Parameter.FirmwareDetails:
                                    sensor.ReadFirmwareDetails();
                                    break;
                                case SensorClass.Sensor.Parameter.FirmwareChecksum:
                                    sensor.ReadFirmwareChecksum();
                                    break;
                                // Live and fast trend values take the channel letter in
                                // ParamValue, the same way as the coefficients.
                                case SensorClass.Sensor.Parameter.RawMoisture:
                                    switch (SensorRequests[0].ParamValue)
                                    {
                                        case "F":
                                            sensor.ReadRawMoisture('F');
                                            break;
                                        case "A":
                                            sensor.ReadRawMoisture('A');
                                            break;
                                        case "V":
                                            sensor.ReadRawMoisture('V');
                                            break;
                                        case "E":
                                            sensor.ReadRawMoisture('E');
                                            break;
                                        case "I":
                                            sensor.ReadRawMoisture('I');
                                            break;
                                        default:
                                            sensor.ReadRawMoisture();
                                            break;
                                    }
                                    break;
                                case SensorClass.Sensor.Parameter.FilteredMoisture:
                                    switch (SensorRequests[0].ParamValue)
                                    {
                                        case "F":
                                            sensor.ReadFilteredMoisture('F');
                                            break;
                                        case "A":
                                            sensor.ReadFilteredMoisture('A');
                                            break;
                                        case "V":
                                            sensor.ReadFilteredMoisture('V');
                                            break;
                                        case "E":
                                            sensor.ReadFilteredMoisture('E');
                                            break;
                                        case "I":
                                            sensor.ReadFilteredMoisture('I');
                                            break;
                                        default:
                                            sensor.ReadFilteredMoisture();
                                            break;
                                    }
                                    break;
                                case SensorClass.Sensor.Parameter.AverageMoisture:
                                    switch (SensorRequests[0].ParamValue)
                                    {
                                        case "F":
                                            sensor.ReadAverageMoisture('F');
                                            break;
                                        case "A":
                                            sensor.ReadAverageMoisture('A');
                                            break;
                                        case "V":
                                            sensor.ReadAverageMoisture('V');
                                            break;
                                        case "E":
                                            sensor.ReadAverageMoisture('E');
                                            break;
                                        case "I":
                                            sensor.ReadAverageMoisture('I');
                                            break;
                                        default:
                                            sensor.ReadAverageMoisture();
                                            break;
                                    }
                                    break;
                                case SensorClass.Sensor.Parameter.RawUnscaled:
                                    switch (SensorRequests[0].ParamValue)
                                    {
                                        case "F":
                                            sensor.ReadRawUnscaled('F');
                                            break;
                                        case "A":
                                            sensor.ReadRawUnscaled('A');
                                            break;
                                        case "V":
                                            sensor.ReadRawUnscaled('V');
                                            break;
                                        case "E":
                                            sensor.ReadRawUnscaled('E');
                                            break;
                                        case "I":
                                            sensor.ReadRawUnscaled('I');
                                            break;
                                        default:
                                            sensor.ReadRawUnscaled();
                                            break;
                                    }
                                    break;
                                case SensorClass.Sensor.Parameter.FilteredUnscaled:
                                    switch (SensorRequests[0].ParamValue)
                                    {
                                        case "F":
                                            sensor.ReadFilteredUnscaled('F');
                                            break;
                                        case "A":
                                            sensor.ReadFilteredUnscaled('A');
                                            break;
                                        case "V":
                                            sensor.ReadFilteredUnscaled('V');
                                            break;
                                        case "E":
                                            sensor.ReadFilteredUnscaled('E');
                                            break;
                                        case "I":
                                            sensor.ReadFilteredUnscaled('I');
                                            break;
                                        default:
                                            sensor.ReadFilteredUnscaled();
                                            break;
                                    }
                                    break;
                                case SensorClass.Sensor.Parameter.AverageUnscaled:
                                    switch (SensorRequests[0].ParamValue)
                                    {
                                        case "F":
                                            sensor.ReadAverageUnscaled('F');
                                            break;
                                        case "A":
                                            sensor.ReadAverageUnscaled('A');
                                            break;
                                        case "V":
                                            sensor.ReadAverageUnscaled('V');
                                            break;
                                        case "E":
                                            sensor.ReadAverageUnscaled('E');
                                            break;
                                        case "I":
                                            sensor.ReadAverageUnscaled('I');
                                            break;
                                        default:
                                            sensor.ReadAverageUnscaled();
                                            break;
                                    }
                                    break;
                                // The second unscaled values, BRIX, strain, temperatures and
                                // status take no channel.
                                case SensorClass.Sensor.Parameter.RawUnscaled2:
                                    sensor.ReadRawUnscaled2();
                                    break;
                                case SensorClass.Sensor.Parameter.FilteredUnscaled2:
                                    sensor.ReadFilteredUnscaled2();
                                    break;
                                case SensorClass.Sensor.Parameter.BRIX:
                                    sensor.ReadBRIX();
                                    break;
                                case SensorClass.Sensor.Parameter.Strain:
                                    sensor.ReadStrain();
                                    break;
                                case SensorClass.Sensor.Parameter.OrbArmType:
                                    sensor.ReadConfigOrbArmType();
                                    break;
                                case SensorClass.Sensor.Parameter.OrbArmID:
                                    sensor.ReadConfigOrbArmID();
                                    break;
                                case SensorClass.Sensor.Parameter.ElectronicsTemperature:
                                    sensor.ReadElectronicsTemperature();
                                    break;
                                case SensorClass.Sensor.Parameter.ResonatorTemperature:
                                    sensor.ReadResonatorTemperature();
                                    break;
                                case SensorClass.Sensor.Parameter.MaterialTemperature:
                                    sensor.ReadMaterialTemperature();
                                    break;
                                case SensorClass.Sensor.Parameter.MaterialTempAlarmLow:
                                    sensor.ReadMaterialTempAlarmLow();
                                    break;
                                case SensorClass.Sensor.Parameter.MaterialTempAlarmHigh:
                                    sensor.ReadMaterialTempAlarmHigh();
                                    break;
                                case SensorClass.Sensor.Parameter.AveragingStatus:
                                    sensor.ReadAveragingStatus();
                                    break;
                                case SensorClass.Sensor.Parameter.SensorStatus:
                                    sensor.ReadSensorStatus();
                                    break;
                                case SensorClass.Sensor.Parameter.AutotrackValue:
                                    sensor.ReadAutotrackValue();
                                    break;
                                case SensorClass.Sensor.Parameter.AutotrackDeviation:
                                    sensor.ReadAutotrackDeviation();
                                    break;
                                case SensorClass.Sensor.Parameter.LogData:
                                    sensor.ReadLogData();
                                    break;
                                case SensorClass.Sensor.Parameter.DSPType:
                                    sensor.ReadDSPType();
                                    break;
                                case SensorClass.Sensor.Parameter.HydroLabMeasurementTime:
                                    sensor.ReadHydroLabMeasurementTime();
                                    break;
                                case SensorClass.Sensor.Parameter.FastTrendRawUnscaled:
                                    switch (SensorRequests[0].ParamValue)
                                    {
                                        case "F":
                                            sensor.ReadFastTrendRawUnscaled('F');
                                            break;
                                        case "A":
                                            sensor.ReadFastTrendRawUnscaled('A');
                                            break;
                                        case "V":
                                            sensor.ReadFastTrendRawUnscaled('V');
                                            break;
                                        case "E":
                                            sensor.ReadFastTrendRawUnscaled('E');
                                            break;
                                        case "I":
                                            sensor.ReadFastTrendRawUnscaled('I');
                                            break;
                                        default:
                                            sensor.ReadFastTrendRawUnscaled();
                                            break;
                                    }
                                    break;
                                case SensorClass.Sensor.Parameter.FastTrendRawMoisture:
                                    switch (SensorRequests[0].ParamValue)
                                    {
                                        case "F":
                                            sensor.ReadFastTrendRawMoisture('F');
                                            break;
                                        case "A":
                                            sensor.ReadFastTrendRawMoisture('A');
                                            break;
                                        case "V":
                                            sensor.ReadFastTrendRawMoisture('V');
                                            break;
                                        case "E":
                                            sensor.ReadFastTrendRawMoisture('E');
                                            break;
                                        case "I":
                                            sensor.ReadFastTrendRawMoisture('I');
                                            break;
                                        default:
                                            sensor.ReadFastTrendRawMoisture();
                                            break;
                                    }
                                    break;
                                case SensorClass.Sensor.Parameter.FastTrendSmoothUnscaled:
                                    switch (SensorRequests[0].ParamValue)
                                    {
                                        case "F":
                                            sensor.ReadFastTrendSmoothUnscaled('F');
                                            break;
                                        case "A":
                                            sensor.ReadFastTrendSmoothUnscaled('A');
                                            break;
                                        case "V":
                                            sensor.ReadFastTrendSmoothUnscaled('V');
                                            break;
                                        case "E":
                                            sensor.ReadFastTrendSmoothUnscaled('E');
                                            break;
                                        case "I":
                                            sensor.ReadFastTrendSmoothUnscaled('I');
                                            break;
                                        default:
                                            sensor.ReadFastTrendSmoothUnscaled();
                                            break;
                                    }
                                    break;
                                case SensorClass.Sensor.Parameter.FastTrendSmoothMoisture:
                                    switch (SensorRequests[0].ParamValue)
                                    {
                                        case "F":
                                            sensor.ReadFastTrendSmoothMoisture('F');
                                            break;
                                        case "A":
                                            sensor.ReadFastTrendSmoothMoisture('A');
                                            break;
                                        case "V":
                                            sensor.ReadFastTrendSmoothMoisture('V');
                                            break;
                                        case "E":
                                            sensor.ReadFastTrendSmoothMoisture('E');
                                            break;
                                        case "I":
                                            sensor.ReadFastTrendSmoothMoisture('I');
                                            break;
                                        default:
                                            sensor.ReadFastTrendSmoothMoisture();
                                            break;
                                    }
                                    break;
                                case SensorClass.Sensor.Parameter.FastTrendAverageUnscaled:
                                    switch (SensorRequests[0].ParamValue)
                                    {
                                        case "F":
                                            sensor.ReadFastTrendAverageUnscaled('F');
                                            break;
                                        case "A":
                                            sensor.ReadFastTrendAverageUnscaled('A');
                                            break;
                                        case "V":
                                            sensor.ReadFastTrendAverageUnscaled('V');
                                            break;
                                        case "E":
                                            sensor.ReadFastTrendAverageUnscaled('E');
                                            break;
                                        case "I":
                                            sensor.ReadFastTrendAverageUnscaled('I');
                                            break;
                                        default:
                                            sensor.ReadFastTrendAverageUnscaled();
                                            break;
                                    }
                                    break;
                                case SensorClass.Sensor.Parameter.FastTrendAverageMoisture:
                                    switch (SensorRequests[0].ParamValue)
                                    {
                                        case "F":
                                            sensor.ReadFastTrendAverageMoisture('F');
                                            break;
                                        case "A":
                                            sensor.ReadFastTrendAverageMoisture('A');
                                            break;
                                        case "V":
                                            sensor.ReadFastTrendAverageMoisture('V');
                                            break;
                                        case "E":
                                            sensor.ReadFastTrendAverageMoisture('E');
                                            break;
                                        case "I":
                                            sensor.ReadFastTrendAverageMoisture('I');
                                            break;
                                        default:
                                            sensor.ReadFastTrendAverageMoisture();
                                            break;
                                    }
                                    break;
                                // Slow trend, mixer trend and second-channel fast trend values
                                // take no channel letter.
                                case SensorClass.Sensor.Parameter.SlowTrendRawUnscaled:
                                    sensor.ReadSlowTrendRawUnscaled();
                                    break;
                                case SensorClass.Sensor.Parameter.SlowTrendRawMoisture:
                                    sensor.ReadSlowTrendRawMoisture();
                                    break;
                                case SensorClass.Sensor.Parameter.SlowTrendSmoothUnscaled:
                                    sensor.ReadSlowTrendSmoothUnscaled();
                                    break;
                                case SensorClass.Sensor.Parameter.SlowTrendSmoothMoisture:
                                    sensor.ReadSlowTrendSmoothMoisture();
                                    break;
                                case SensorClass.Sensor.Parameter.SlowTrendAverageUnscaled:
                                    sensor.ReadSlowTrendAverageUnscaled();
                                    break;
                                case SensorClass.Sensor.Parameter.SlowTrendAverageMoisture:
                                    sensor.ReadSlowTrendAverageMoisture();
                                    break;
                                case SensorClass.Sensor.Parameter.MixerTrendRawMoisture:
                                    sensor.ReadMixerTrendRawMoisture();
                                    break;
                                case SensorClass.Sensor.Parameter.FastTrendRawUnscaled2:
                                    sensor.ReadFastTrendRawUnscaled2();
                                    break;
                                case SensorClass.Sensor.Parameter.FastTrendSmoothUnscaled2:
                                    sensor.ReadFastTrendSmoothUnscaled2();
                                    break;
                                // Although queued as reads, these data log reference parameters
                                // call the Sensor's reset methods.
                                case SensorClass.Sensor.Parameter.SetDataLogReference:
                                    sensor.ResetDataLog();
                                    break;
                                case SensorClass.Sensor.Parameter.SetDataLogReference_ext:
                                    sensor.ResetDataLogExtended();
                                    break;
                                case SensorClass.Sensor.Parameter.SetDataLogReference_ext2:
                                    sensor.ResetDataLogDoubleExtended();
                                    break;
                                case SensorClass.Sensor.Parameter.SetDataLogReference_multiple:
                                    sensor.ResetDataLogMultiple();
                                    break;
                                case SensorClass.Sensor.Parameter.SetDataLogReference_multiple2:
                                    sensor.ResetDataLogMultiple2();
                                    break;
                                case SensorClass.Sensor.Parameter.GetDataUnscaledParameters:
                                    sensor.ReadDataUnscaledParameters();
                                    break;
                                case SensorClass.Sensor.Parameter.EventLogEvent:
                                    // ParamValue must parse as an integer, since this case has no
                                    // catch around the conversion.
                                    sensor.ReadEventLogEvent(Convert.ToInt32(SensorRequests[0].ParamValue));
                                    break;
                            }
                            break;
                        case HydroLinkProtocol.HydroLink.MessageType.Write:
                            // Any write, even one with no case below, marks the flash commit as
                            // pending.
                            flashcommitrequired = true;
                            switch (SensorRequests[0].SendParameter)
                            {
                                case SensorClass.Sensor.Parameter.CalibrationCoefficientA:
                                    // Writes take the channel letter from Param2Value and the
                                    // value from ParamValue as a double. Without a letter, the
                                    // single coefficient is written.
                                    switch (SensorRequests[0].Param2Value)
                                    {
                                        case "F":
                                            sensor.WriteCalibrationCoefficientA('F', Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                        case "A":
                                            sensor.WriteCalibrationCoefficientA('A', Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                        case "V":
                                            sensor.WriteCalibrationCoefficientA('V', Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                        case "E":
                                            sensor.WriteCalibrationCoefficientA('E', Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                        case "I":
                                            sensor.WriteCalibrationCoefficientA('I', Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                        default:
                                            sensor.WriteCalibrationCoefficientA(Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                    }
                                    break;
                                case SensorClass.Sensor.Parameter.CalibrationCoefficientB:
                                    switch (SensorRequests[0].Param2Value)
                                    {
                                        case "F":
                                            sensor.WriteCalibrationCoefficientB('F', Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                        case "A":
                                            sensor.WriteCalibrationCoefficientB('A', Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                        case "V":
                                            sensor.WriteCalibrationCoefficientB('V', Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                        case "E":
                                            sensor.WriteCalibrationCoefficientB('E', Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                        case "I":
                                            sensor.WriteCalibrationCoefficientB('I', Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                        default:
                                            sensor.WriteCalibrationCoefficientB(Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                    }
                                    break;
                                case SensorClass.Sensor.Parameter.CalibrationCoefficientC:
                                    switch (SensorRequests[0].Param2Value)
                                    {
                                        case "F":
                                            sensor.WriteCalibrationCoefficientC('F', Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                        case "A":
                                            sensor.WriteCalibrationCoefficientC('A', Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                        case "V":
                                            sensor.WriteCalibrationCoefficientC('V', Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                        case "E":
                                            sensor.WriteCalibrationCoefficientC('E', Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                        case "I":
                                            sensor.WriteCalibrationCoefficientC('I', Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                        default:
                                            sensor.WriteCalibrationCoefficientC(Convert.ToDouble(SensorRequests[0].ParamValue));
                                            break;
                                    }
                                    break;
                                case SensorClass.Sensor.Parameter.CalibrationSSD:
                                    sensor.WriteCalibrationSSD(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.BRIXCoefficientA:
                                    sensor.WriteBRIXCoefficientA(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.BRIXCoefficientB:
                                    sensor.WriteBRIXCoefficientB(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.BRIXCoefficientC:
                                    sensor.WriteBRIXCoefficientC(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.BRIXCoefficientD:
                                    sensor.WriteBRIXCoefficientD(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.CalibrationName:
                                    // Name, GUID, type and rules use Param2Value as the
                                    // calibration index. It is parsed with ToInt16, so it must be
                                    // a whole number from -32768 to 32767.
                                    sensor.WriteCalibrationName((int)Convert.ToInt16(SensorRequests[0].Param2Value), SensorRequests[0].ParamValue);
                                    break;
                                case SensorClass.Sensor.Parameter.CalibrationGUID:
                                    sensor.WriteCalibrationGUID((int)Convert.ToInt16(SensorRequests[0].Param2Value), SensorRequests[0].ParamValue);
                                    break;
                                case SensorClass.Sensor.Parameter.CalibrationType:
                                    sensor.WriteCalibrationType((int)Convert.ToInt16(SensorRequests[0].Param2Value), (int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.CalibrationRules:
                                    sensor.WriteCalibrationRules((int)Convert.ToInt16(SensorRequests[0].Param2Value), (int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.CalibrationPoints_New:
                                    // ParamValue is a space-separated point: Unscaled F, A, V, E
                                    // and I, moisture, timestamp, include flag, then free text for
                                    // the note. Example: 10 20 30 40 50 12.5 1000 1 wet mix gives
                                    // Moisture 12.5, TimeStamp 1000, Include 1 and a Note of wet
                                    // mix followed by a space.
                                    SensorClass.Sensor._calpoint point = new SensorClass.Sensor._calpoint();
                                    point.Note = "";
                                    string[] args = SensorRequests[0].ParamValue.Split(' ');
                                    int flag = 0;
                                    for (int count = 0; count < args.Length; count++)
                                    {
                                        // Splitting on single spaces yields empty entries for runs
                                        // of spaces. Those are skipped and do not advance the
                                        // field position.
                                        if ((args[count] != "") && (args[count] != " "))
                                        {
                                            // A field that fails to parse keeps its default, but
                                            // the position still advances, so later fields stay
                                            // aligned with their slots.
                                            try
                                            {
                                                switch (flag)
                                                {
                                                    case 0:
                                                        point.Unscaled_F = Convert.ToDouble(args[count]);
                                                        break;
                                                    case 1:
                                                        point.Unscaled_A = Convert.ToDouble(args[count]);
                                                        break;
                                                    case 2:
                                                        point.Unscaled_V = Convert.ToDouble(args[count]);
                                                        break;
                                                    case 3:
                                                        point.Unscaled_E = Convert.ToDouble(args[count]);
                                                        break;
                                                    case 4:
                                                        point.Unscaled_I = Convert.ToDouble(args[count]);
                                                        break;
                                                    case 5:
                                                        point.Moisture = Convert.ToDouble(args[count]);
                                                        break;
                                                    case 6:
                                                        point.TimeStamp = Convert.ToUInt32(args[count]);
                                                        break;
                                                    case 7:
                                                        point.Include = Convert.ToInt32(args[count]);
                                                        break;
                                                    case 8:
                                                        point.Note = point.Note + args[count] + " ";
                                                        break;
                                                }
                                            }
                                            catch { }
                                            flag++;
                                            // The position stops at 8, so every remaining word is
                                            // appended to the note.
                                            if (flag > 8)
                                                flag = 8;
                                        }
                                    }
                                    // Param2Value is the point number; the first argument is
                                    // always 0, the same as the point read.
                                    sensor.WriteCalibrationPoint(0, (int)Convert.ToInt16(SensorRequests[0].Param2Value), point);
                                    break;
                                case SensorClass.Sensor.Parameter.ConfigOutputType:
                                    // Integer settings are parsed with Convert.ToInt16 and
                                    // widened, so values outside -32768 to 32767, or with
                                    // decimals, throw.
                                    sensor.WriteConfigOutputType((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.ConfigOutputVariable:
                                    sensor.WriteConfigOutputVariable((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.ConfigOutput2Variable:
                                    sensor.WriteConfigOutput2Variable((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.ConfigOutputLowMoisture:
                                    sensor.WriteOutputLowMoisture(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.ConfigOutputHighMoisture:
                                    sensor.WriteOutputHighMoisture(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.ConfigInputUse:
                                    sensor.WriteInputUse((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.ConfigIO2Use:
                                    sensor.WriteIO2Use((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.FrequencyWaterCalibration:
                                    sensor.WriteFrequencyWaterCalibration(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.FrequencyAirCalibration:
                                    sensor.WriteFrequencyAirCalibration(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.AmplitudeWaterCalibration:
                                    sensor.WriteAmplitudeWaterCalibration(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.AmplitudeAirCalibration:
                                    sensor.WriteAmplitudeAirCalibration(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.SensorName:
                                    sensor.WriteSensorName(SensorRequests[0].ParamValue);
                                    break;
                                case SensorClass.Sensor.Parameter.ElectronicsTemperatureOffset:
                                    sensor.WriteElectronicsTemperatureOffset(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.ResonatorTemperatureOffset:
                                    sensor.WriteResonatorTemperatureOffset(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.MaterialTemperatureOffset:
                                    sensor.WriteMaterialTemperatureOffset(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.ElectronicsFrequencyCoefficient:
                                    sensor.WriteElectronicsFrequencyCoefficient(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.ResonatorFrequencyCoefficient:
                                    sensor.WriteResonatorFrequencyCoefficient(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.MaterialFrequencyCoefficient:
                                    sensor.WriteMaterialFrequencyCoefficient(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.ElectronicsAmplitudeCoefficient:
                                    sensor.WriteElectronicsAmplitudeCoefficient(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.ResonatorAmplitudeCoefficient:
                                    sensor.WriteResonatorAmplitudeCoefficient(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.MaterialAmplitudeCoefficient:
                                    sensor.WriteMaterialAmplitudeCoefficient(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.MaterialTempAlarmLow:
                                    sensor.WriteMaterialTempAlarmLow(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.MaterialTempAlarmHigh:
                                    sensor.WriteMaterialTempAlarmHigh(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.AverageHoldDelay:
                                    sensor.WriteAverageHoldDelay((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.SmoothTime:
                                    sensor.WriteSmoothTime((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.MixerMask:
                                    sensor.WriteMixerMask(SensorRequests[0].ParamValue);
                                    break;
                                case SensorClass.Sensor.Parameter.PositiveSlew:
                                    sensor.WritePositiveSlew((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.NegativeSlew:
                                    sensor.WriteNegativeSlew((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.FilterInclude:
                                    sensor.WriteFilterInclude(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.AutotrackTime:
                                    sensor.WriteAutotrackTime((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.AutotrackDeviationThreshold:
                                    sensor.WriteAutotrackDeviationThreshold(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.AlarmMode:
                                    // Only the first non-blank character is sent; a blank value
                                    // sends the null character.
                                    if (SensorRequests[0].ParamValue.Trim() != "")
                                        sensor.WriteAlarmMode(SensorRequests[0].ParamValue.Trim()[0]);
                                    else
                                        sensor.WriteAlarmMode('\0');
                                    break;
                                case SensorClass.Sensor.Parameter.AverageIncludeLow:
                                    sensor.WriteAverageIncludeLow(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.AverageIncludeHigh:
                                    sensor.WriteAverageIncludeHigh(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.UnscaledIncludeLow:
                                    sensor.WriteUnscaledIncludeLow(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.UnscaledIncludeHigh:
                                    sensor.WriteUnscaledIncludeHigh(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.AverageMode:
                                    sensor.WriteAverageMode((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.DACVCO:
                                    sensor.WriteDACVCO((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.DACLoop1:
                                    sensor.WriteDACLoop1((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.DACLoop2:
                                    sensor.WriteDACLoop2((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.DACAttenuator:
                                    sensor.WriteDACAttenuator((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.DigitalIO2:
                                    sensor.WriteDigitalIO2((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.UnscaledType:
                                    sensor.WriteUnscaledType((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.UnscaledType2:
                                    sensor.WriteUnscaledType2((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.OrbArmType:
                                    sensor.WriteConfigOrbArmType((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.RemoteLoop:
                                    sensor.WriteRemoteLoop(Convert.ToDouble(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.DSPType:
                                    sensor.WriteDSPType((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                                case SensorClass.Sensor.Parameter.HydroLabMeasurementTime:
                                    sensor.WriteConfigHydroLabMeasurementTime((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                    break;
                            }
                            break;
                        // Commands carry no value; ParamValue and Param2Value are ignored.
                        case HydroLinkProtocol.HydroLink.MessageType.ActCmd:
                            switch (SensorRequests[0].SendParameter)
                            {
                                case SensorClass.Sensor.Parameter.CalibrateStatus:
                                    sensor.ActionCalibrateStatus();
                                    break;
                                case SensorClass.Sensor.Parameter.CalibrateNow:
                                    sensor.ActionCalibrate();
                                    break;
                                case SensorClass.Sensor.Parameter.CommitToFlash:
                                    // The commit gets a 1000 timeout for this one call, then the
                                    // previous timeout is restored. This is the only place the
                                    // pending-commit flag is cleared, and it is cleared whatever
                                    // the command's outcome.
                                    uint timeout = sensor.TimeOut;
                                    sensor.TimeOut = 1000;
                                    sensor.ActionCommitToFlash();
                                    sensor.TimeOut = timeout;
                                    flashcommitrequired = false;
                                    break;
                                case SensorClass.Sensor.Parameter.AverageON:
                                    sensor.ActionAverageON();
                                    break;
                                case SensorClass.Sensor.Parameter.AverageOFF:
                                    sensor.ActionAverageOFF();
                                    break;
                                case SensorClass.Sensor.Parameter.CustomerBackup:
                                    sensor.ActionCustomerBackup();
                                    break;
                                case SensorClass.Sensor.Parameter.CustomerRestore:
                                    sensor.ActionCustomerRestore();
                                    break;
                            }
                            break;
                        // Special tests, several of which take their arguments packed into
                        // ParamValue.
                        case HydroLinkProtocol.HydroLink.MessageType.SpecialTest:
                            {
                                switch (SensorRequests[0].SendParameter)
                                {
                                    case SensorClass.Sensor.Parameter.ResonatorParameters:
                                        sensor.PrivateResonatorParameters();
                                        break;
                                    case SensorClass.Sensor.Parameter.ResonatorGraph:
                                        // ResonatorGraph takes a ToInt16 number from ParamValue.
                                        sensor.PrivateResonatorGraph((int)Convert.ToInt16(SensorRequests[0].ParamValue));
                                        break;
                                    case SensorClass.Sensor.Parameter.MinMaxTemp:
                                        sensor.PrivateReadMinMaxTemp();
                                        break;
                                    case SensorClass.Sensor.Parameter.HardwareDiagnostic:
                                        sensor.PrivateHardwareDiagnostic();
                                        break;
                                    case SensorClass.Sensor.Parameter.FlashSpecialTest:
                                        // ParamValue is an address, a space, then the data: 256
                                        // ABCD writes ABCD at 256. It must contain a space,
                                        // because the text before the first one is parsed as the
                                        // address. The timeout is 2000 for this call and then
                                        // restored.
                                        uint tout = sensor.TimeOut;
                                        string buff = "";
                                        sensor.TimeOut = 2000;
                                        int temp = SensorRequests[0].ParamValue.IndexOf(" ");
                                        int address = Convert.ToInt32(SensorRequests[0].ParamValue.Substring(0, temp));
                                        for (int count = (temp + 1); count < SensorRequests[0].ParamValue.Length; count++)
                                            buff += SensorRequests[0].ParamValue[count];
                                        sensor.PrivateWriteFlash(address, buff);
                                        sensor.TimeOut = tout;
                                        break;
                                    case SensorClass.Sensor.Parameter.OrbArmLoopback:
                                        // ParamValue is passed through unchanged.
                                        sensor.PrivateUpdateFlash(SensorRequests[0].ParamValue);
                                        break;
                                    case SensorClass.Sensor.Parameter.SetStation:
                                        // SetStation marks a commit as pending. ParamValue is a
                                        // number, a space, then the rest as text, and the sensor's
                                        // own ID is passed along. Without a space, IndexOf returns
                                        // -1 and the first Substring throws.
                                        flashcommitrequired = true;

                                        string buff2 = SensorRequests[0].ParamValue.Substring(0, SensorRequests[0].ParamValue.IndexOf(" "));
                                        string buff3 = SensorRequests[0].ParamValue.Substring(SensorRequests[0].ParamValue.IndexOf(" ") + 1);
                                        sensor.PrivateSetStation(sensor.ID, (int)Convert.ToInt16(buff2), buff3);
                                        break;
                                    case SensorClass.Sensor.Parameter.ResetFactory:
                                        // A factory reset also marks a commit as pending.
                                        flashcommitrequired = true;
                                        sensor.PrivateResetFactory(sensor.ID);
                                        break;
                                }
                            }
                            break;
                    }
                    }
                    catch { }

                    // Error text left on the sensor after the request counts one failure against
                    // its address; the attempt was already counted before dispatch.
                    if ((sensor.ErrorText != null) && (sensor.ErrorText != "") && (ptr > -1))
                        commsrel[ptr, 0]++;
                }

                // Removed only after the work, so RequestsPending includes the request being run.
                // The completion counter advances even when the sensor was null.
                lock (SensorRequests)
                {
                    SensorRequests.RemoveAt(0);
                    requestscomplete++;
                }
            }
        }

        /// <summary>
        /// One queued operation. ParamValue is the value for writes and the channel letter or index
        /// for reads. Param2Value is the channel, slot or point number for writes, and reads ignore
        /// it.
        /// </summary>
        private struct SensorRequest
        {
            public SensorClass.Sensor RequestSensor;
            public HydroLinkProtocol.HydroLink.MessageType MessageTypeRequired;
            public SensorClass.Sensor.Parameter SendParameter;
            public string ParamValue;
            public string Param2Value;
        }
    }
}
