/*
 * Keeps a cached list of every stored calibration, loaded from ClassDatabase, and one shared
 * working calibration, sensorcal, that describes the sensor currently being viewed. Reads fill
 * sensorcal by queuing HydroLink property requests through SensorComms, polling its completion
 * counter, then copying values out of the Sensor object; writes send sensorcal back one parameter
 * at a time. FindCurrentCalibration and CheckSensorCalibration compare sensorcal with the cached
 * list, first by GUID and then by coefficients, and add a new entry when the sensor carries a
 * valid GUID that is not stored. ReadSensorCalibration therefore has to run before matching,
 * upgrading or writing. The upgrade methods move coefficients and readings held in slot 5 into the
 * slot for the sensor's measurement mode.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Resources;
using System.Reflection;
using HydroView_IV.Classes;
using PocketGUID;
using CustomControls;
using SensorClass;
using HydroLinkProtocol;

namespace HydroView_IV.Classes
{
    /// <summary>
    /// Calibration classes
    /// </summary>
    public class ClassCalibrations
    {
        /// <summary>
        /// Calibration structure
        /// </summary>
        public class _cal
        {
            /// <summary>
            /// Key shared with the database: EditCalibration and DeleteCalibration find cached
            /// entries by this value, not by their position in the list.
            /// </summary>
            public int CalNum;             //Index
            public string CalName;         //Calibration Name
            public string CalGUID;         //Calibration GUID
            /// <summary>
            /// Stored as the sensor list index plus one, and every filter compares it with
            /// ConfigSensor + 1 or CheckSensor + 1. So 0, which ClearSensorCalibration sets,
            /// matches no sensor index of 0 or above.
            /// </summary>
            public int SensorNode;         //Sensor node identifier
            /// <summary>
            /// CreateCalibration clamps this to 0..3. A value of 3 sends writes to the
            /// Calibration_A, _B, _C and _SSD parameters instead of Coefficient_A to C and SSD.
            /// </summary>
            public int CalType;            //Calibration prediction method
            public double Tolerance;       //Allowable Calibration error
            /// <summary>
            /// Values 0 to 4 pick a per-mode slot in the coefficient and Unscaled arrays. Value 5
            /// picks the shared slot that single-coefficient configurations read and write, and
            /// that the upgrade methods empty into a per-mode slot.
            /// </summary>
            public int CalMode;            //Calibration mode index (F, A, V, E, I)
            /// <summary>
            /// Clamped to 0..7 when created. UpgradeCalibrations changes 1 to 2 when it moves slot
            /// 5 coefficients into a mode slot; other values pass through unchanged.
            /// </summary>
            public int CalRules;           //Calibration rules
            /// <summary>
            /// Each coefficient array has six slots, indexed by CalMode. Any array assigned here
            /// from outside must be at least that long, because the copy loops and writers index up
            /// to 5 without checking.
            /// </summary>
            public double[] CoeffA;        //Coefficient A
            public double[] CoeffB;        //Coefficient B
            public double[] CoeffC;        //Coefficient C
            /// <summary>
            /// Sent to the sensor as SSD or Brix coefficient D. The default branch of
            /// ReadSensorCalibration fills all six slots with the one CalibrationSSD value the
            /// sensor reports.
            /// </summary>
            public double[] CoeffD;        //Coefficient D
            /// <summary>
            /// Stored readings for this calibration. EditCalibration rebuilds the list from the
            /// edited copy and drops points whose values are all zero.
            /// </summary>
            public List<_calpoint> Points; //Individual Calibration Points

            /// <summary>
            /// Allocates all four arrays at length 6, so any CalMode from 0 to 5 can index them
            /// without a null check, and starts with an empty point list.
            /// </summary>
            public _cal()
            {
                CoeffA = new double[6];
                CoeffB = new double[6];
                CoeffC = new double[6];
                CoeffD = new double[6];
                Points = new List<_calpoint>();
            }

            /// <summary>
            /// Removes points that hold nothing: moisture and all six readings below 0.01, and
            /// TimeStamp 0. Negative values also count as below 0.01, so a point with moisture -5,
            /// zero readings and stamp 0 is removed as well.
            /// </summary>
            public void PurgePoints()
            {
                // Walks backwards, so RemoveAt only shifts entries that have already been checked
                // and no point is skipped.
                for (int i = Points.Count - 1; i >= 0; i--)
                {
                    if ((Points[i].Moisture < 0.01) &&
                        (Points[i].Unscaled[0] < 0.01) &&
                        (Points[i].Unscaled[1] < 0.01) &&
                        (Points[i].Unscaled[2] < 0.01) &&
                        (Points[i].Unscaled[3] < 0.01) &&
                        (Points[i].Unscaled[4] < 0.01) &&
                        (Points[i].Unscaled[5] < 0.01) &&
                        (Points[i].TimeStamp < 1))
                    {
                        Points.RemoveAt(i);
                    }
                }
            }

            /// <summary>
            /// Bubble sort by TimeStamp ascending, with Moisture ascending breaking ties. Example:
            /// stamps 5, 3(moisture 2.0), 3(moisture 1.0) end up as 3(1.0), 3(2.0), 5 after two
            /// swapping passes and one clean pass.
            /// </summary>
            public void SortPoints()
            {
                bool Sorting;
                _calpoint Pnt;

                // Sorting starts true so at least one pass runs. Each pass clears it and any swap
                // sets it again, so the loop stops after the first pass with no swap.
                Sorting = true;
                while (Sorting)
                {
                    Sorting = false;
                    // With zero or one point the bound Count - 1 is 0 or -1, so the inner loop
                    // never runs and the while exits after one pass.
                    for (int i = 0; i < (Points.Count - 1); i++)
                    {
                        if (Points[i].TimeStamp > Points[i + 1].TimeStamp)
                        {
                            Pnt = Points[i];
                            Points[i] = Points[i + 1];
                            Points[i + 1] = Pnt;
                            Sorting = true;
                        }
                        else if (Points[i].TimeStamp == Points[i + 1].TimeStamp)
                        {
                            // Points equal on both TimeStamp and Moisture are never swapped. This
                            // keeps their relative order and lets the loop end.
                            if (Points[i].Moisture > Points[i + 1].Moisture)
                            {
                                Pnt = Points[i];
                                Points[i] = Points[i + 1];
                                Points[i + 1] = Pnt;
                                Sorting = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calibration Point structure
        /// </summary>
        public class _calpoint
        {
            /// <summary>
            /// Carried through EditCalibration unchanged alongside the other point fields.
            /// </summary>
            public int Index;
            public int CalNum;
            public double[] Unscaled;
            public double Moisture;
            /// <summary>
            /// Unsigned. SortPoints orders by it, and PurgePoints treats 0 as one of the signs of
            /// an empty point.
            /// </summary>
            public uint TimeStamp;
            public string Note;
            /// <summary>
            /// Copied from the sensor as an integer and sent back as the include field in the text
            /// ToString builds.
            /// </summary>
            public int Include;

            /// <summary>
            /// A new point has zero readings, zero moisture and TimeStamp 0, so PurgePoints removes
            /// it and EditCalibration skips it until some value is set. Note stays null, which
            /// ToString appends as nothing.
            /// </summary>
            public _calpoint()
            {
                Unscaled = new double[6];
                Unscaled[0] = 0.0;
                Unscaled[1] = 0.0;
                Unscaled[2] = 0.0;
                Unscaled[3] = 0.0;
                Unscaled[4] = 0.0;
                Unscaled[5] = 0.0;
                Moisture = 0.0;
            }

            /// <summary>
            /// Builds the space-separated text that WriteCalibrationPointsToSensor sends for one
            /// point: five readings, moisture, time stamp, include flag, then the note. Example in
            /// a culture that uses a decimal point: readings 10.5, 20, 0, -1, 3, moisture 7.25,
            /// stamp 100, include 1 and note x give "10.50 20.00 0.00 0.00 3.00 7.25 100 1 x".
            /// </summary>
            public override string ToString()
            {
                string Str;

                Str = "";
                // The loop stops at index 4, so Unscaled[5] never appears in the text and cannot
                // be sent to the sensor.
                for (int i = 0; i < 5; i++)
                {
                    // Negative readings are sent as 0.00 instead of their value. Formatting uses
                    // the current culture with two decimals.
                    if (Unscaled[i] >= 0.0)
                    {
                        Str += Unscaled[i].ToString("F2") + " ";
                    }
                    else
                    {
                        Str += "0.00 ";
                    }
                }
                // Moisture gets the same clamp: a negative value is sent as 0.00.
                if (Moisture >= 0.0)
                {
                    Str += Moisture.ToString("F2") + " ";
                }
                else
                {
                    Str += "0.00 ";
                }

                Str += TimeStamp.ToString() + " ";
                // An empty or null note leaves the text ending in a space after the include flag.
                Str += Include.ToString() + " ";
                Str += Note;
                return (Str);
            }
        }

        /// <summary>
        /// Cache of stored calibrations for all sensors, rebuilt from ClassDatabase by
        /// InitialiseCalibrations. FindCurrentCalibration returns positions in this list, and
        /// UpgradeSensorCalibration takes one as CurrentCalibration.
        /// </summary>
        private static List<_cal> cal_list = new List<_cal>();
        /// <summary>
        /// The single working calibration for whichever sensor was read last. Read, match, upgrade
        /// and write all act on this one object, so reading a second sensor overwrites the first
        /// sensor's values.
        /// </summary>
        private static _cal sensorcal = new _cal();
        /// <summary>
        /// Set true by both sensor read methods. Nothing in this class sets it false, so the code
        /// that acts on it has to reset it through CoeffCalcReq.
        /// </summary>
        private static bool coeffcalcreq = true;

        /// <summary>
        /// CalMode values, the slots of the coefficient arrays for the modes F, A, V, E and I, and
        /// the calibration type of a temperature-only calibration (Linear, Quadratic and Brix are
        /// 1 to 3).
        /// </summary>
        public const int cCalStateFrequency = 0, cCalStateAmps = 1, cCalStateVolts = 2, cCalStateExternal = 3, cCalStateInternal = 4;
        public const int cTempOnlyCalType = 4;

        /// <summary>
        /// Return complete list of calibrations
        /// </summary>
        public static List<_cal> CalibrationsList
        {
            get
            {
                // Returns the live cache, not a copy, so callers that add, remove or edit entries
                // change what the delete, edit and matching methods see.
                return (cal_list);
            }
        }

        /// <summary>
        /// Return current calibration from sensor
        /// </summary>
        public static _cal CurrentSensorCalibration
        {
            get
            {
                // Returns the shared object itself. Whatever callers set on it is what
                // WriteCalibrationToSensor and WriteCalibrationPointsToSensor send.
                return (sensorcal);
            }
        }

        /// <summary>
        /// Indicates if coeff update is required (after a calibration is changed)
        /// </summary>
        public static bool CoeffCalcReq
        {
            get { return coeffcalcreq; }
            set { coeffcalcreq = value; }
        }

        /// <summary>
        /// Setup Calibrations from the database file
        /// </summary>
        public static void InitialiseCalibrations()
        {
            //Setup Cal List
            cal_list.Clear();
            // Clears and refills the cache by database position, from 0 to CalibrationCount - 1.
            // List positions therefore follow the database order, and an index taken before a call
            // may refer to a different calibration afterwards.
            for (int i = 0; i < ClassDatabase.CalibrationCount; i++)
            {
                cal_list.Add(ClassDatabase.ReadCalibration(i));
            }
        }

        /// <summary>
        /// Deletes a calibration from the database
        /// </summary>
        public static void DeleteCalibration(int DeleteNumber)
        {
            // Finds the entry by CalNum, not by position, so callers pass the calibration's number
            // rather than its list index.
            int OutIndex;

            try
            {
                OutIndex = -1;
                // The scan does not break early, so if several entries share the number, only the
                // last one found is removed.
                for (int i = 0; i < cal_list.Count; i++)
                {
                    if (cal_list[i].CalNum == DeleteNumber)
                    {
                        OutIndex = i;
                    }
                }
                // With no match the cache is left as it is, but the database delete below still
                // runs.
                if (OutIndex > -1)
                {
                    cal_list.RemoveAt(OutIndex);
                }
            }
            catch { }

            // Runs outside the try, so any exception from the database delete reaches the caller,
            // while list errors above are swallowed.
            ClassDatabase.DeleteCalibration(DeleteNumber);
        }

        /// <summary>
        /// Edits a calibration in the database
        /// </summary>
        public static void EditCalibration(_cal EditedCalibration)
        {
            // Copies an edited calibration field by field into the cached entry with the same
            // CalNum, then saves that entry. The cached object keeps its identity, so references
            // to it held elsewhere see the update.
            int OutIndex;
            _calpoint CalPoint;

            try
            {
                OutIndex = -1;
                for (int i = 0; i < cal_list.Count; i++)
                {
                    // As in DeleteCalibration, the last entry with a matching CalNum is the one
                    // updated.
                    if (cal_list[i].CalNum == EditedCalibration.CalNum)
                    {
                        OutIndex = i;
                    }
                }

                // If no entry matches, OutIndex is still -1, the list indexer throws, and the
                // empty catch ends the method with nothing changed or saved.
                cal_list[OutIndex].CalGUID = EditedCalibration.CalGUID;
                cal_list[OutIndex].CalMode = EditedCalibration.CalMode;
                cal_list[OutIndex].CalName = EditedCalibration.CalName;
                cal_list[OutIndex].CalNum = EditedCalibration.CalNum;
                cal_list[OutIndex].CalRules = EditedCalibration.CalRules;
                cal_list[OutIndex].CalType = EditedCalibration.CalType;
                // Copies element by element into the cached arrays instead of replacing them, so
                // the cache never shares arrays with EditedCalibration. Both sets of arrays need
                // at least six slots.
                for (int i = 0; i < 6; i++)
                {
                    cal_list[OutIndex].CoeffA[i] = EditedCalibration.CoeffA[i];
                    cal_list[OutIndex].CoeffB[i] = EditedCalibration.CoeffB[i];
                    cal_list[OutIndex].CoeffC[i] = EditedCalibration.CoeffC[i];
                    cal_list[OutIndex].CoeffD[i] = EditedCalibration.CoeffD[i];
                }
                cal_list[OutIndex].SensorNode = EditedCalibration.SensorNode;
                cal_list[OutIndex].Tolerance = EditedCalibration.Tolerance;

                cal_list[OutIndex].Points.Clear();
                for (int i = 0; i < EditedCalibration.Points.Count; i++)
                {
                    // Keeps only points with some positive reading, positive moisture or a nonzero
                    // time stamp. A point whose values are all zero or negative, with stamp 0, is
                    // dropped.
                    if ((EditedCalibration.Points[i].Unscaled[0] > 0.0) ||
                        (EditedCalibration.Points[i].Unscaled[1] > 0.0) ||
                        (EditedCalibration.Points[i].Unscaled[2] > 0.0) ||
                        (EditedCalibration.Points[i].Unscaled[3] > 0.0) ||
                        (EditedCalibration.Points[i].Unscaled[4] > 0.0) ||
                        (EditedCalibration.Points[i].Unscaled[5] > 0.0) ||
                        (EditedCalibration.Points[i].Moisture > 0.0) ||
                        (EditedCalibration.Points[i].TimeStamp > 0))
                    {
                        // Each kept point is a new object, so later changes to EditedCalibration's
                        // points do not reach the cache.
                        CalPoint = new _calpoint();
                        CalPoint.Unscaled[0] = EditedCalibration.Points[i].Unscaled[0];
                        CalPoint.Unscaled[1] = EditedCalibration.Points[i].Unscaled[1];
                        CalPoint.Unscaled[2] = EditedCalibration.Points[i].Unscaled[2];
                        CalPoint.Unscaled[3] = EditedCalibration.Points[i].Unscaled[3];
                        CalPoint.Unscaled[4] = EditedCalibration.Points[i].Unscaled[4];
                        CalPoint.Unscaled[5] = EditedCalibration.Points[i].Unscaled[5];
                        CalPoint.Moisture = EditedCalibration.Points[i].Moisture;
                        CalPoint.Include = EditedCalibration.Points[i].Include;
                        CalPoint.Index = EditedCalibration.Points[i].Index;
                        CalPoint.TimeStamp = EditedCalibration.Points[i].TimeStamp;
                        CalPoint.Note = EditedCalibration.Points[i].Note;
                        // CalNum comes from the calibration, not the incoming point, so points
                        // copied from another calibration take this one's number.
                        CalPoint.CalNum = EditedCalibration.CalNum;
                        cal_list[OutIndex].Points.Add(CalPoint);
                    }
                }

                // Only the database entry is updated; nothing is sent to the sensor.
                ClassDatabase.EditCalibration(cal_list[OutIndex]);
            }
            catch { }
        }

        /// <summary>
        /// Creates and adds a new calibration to database
        /// </summary>
        public static void CreateCalibration()
        {
            int SensorID;
            string GUID;
            int Type;
            double[] Array;

            // Node numbers are one above the ConfigSensor index, matching the filter in
            // SetupCalibrationList.
            SensorID = ClassGlobal.ConfigSensor + 1;
            // Every new calibration gets its own GUID string. That GUID is the first key
            // FindCurrentCalibration and CheckSensorCalibration match on.
            GUID = PocketGUID.PocketGUID.NewGuid().ToString();
            //==========================================================
            // Assign calibration type from sensor configuration...
            //==========================================================
            switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
            {
                // These three configurations start with CalType 3 and all others with 1. The typed
                // overload keeps both, since both fall within its 0..3 range.
                case SensorClass.Sensor.SensorConfig.Legacy_BR21:
                case SensorClass.Sensor.SensorConfig.Native_BR:
                case SensorClass.Sensor.SensorConfig.MK3_Native_MultiCal:
                    Type = 3;
                    break;
                default:
                    Type = 1;
                    break;
            }
            // A new blank calibration has all coefficients at zero, an empty name, CalRules 0,
            // Tolerance 0.5 and no points.
            Array = new double[6];
            for (int i = 0; i < Array.Length; i++)
            {
                Array[i] = 0.0;
            }
            CreateCalibration("", SensorID, GUID, Type, 0, Array, Array, Array, Array, 0.5, new List<_calpoint>());
        }

        /// <summary>
        /// Create a single calibration to add to the database
        /// </summary>
        /// <param name="CalName">Calibration Name</param>
        /// <param name="SensorAddress">Sensor Address</param>
        /// <param name="GUID">Calibration GUID</param>
        /// <param name="Type">Calibration Prediction type</param>
        /// <param name="CalRules">Calibration rules</param>
        /// <param name="CoeffA">Coefficient A</param>
        /// <param name="CoeffB">Coefficient B</param>
        /// <param name="CoeffC">Coefficient C</param>
        /// <param name="CoeffD">Coefficient D</param>
        /// <param name="Tolerance">Error tolerance</param>
        /// <param name="DataPoints">Calibration point list</param>
        public static void CreateCalibration(string CalName, int SensorAddress, string GUID, int Type, int CalRules, double[] CoeffA, double[] CoeffB, double[] CoeffC, double[] CoeffD, double Tolerance, List<_calpoint> DataPoints)
        {
            Thread saveThread;
            _cal CalItem;

            // Builds the entry from the arguments and adds it to the database. CalNum is left at 0
            // here and only becomes known when the cache is reloaded from the database.
            CalItem = new _cal();
            CalItem.CalName = CalName;
            CalItem.SensorNode = SensorAddress;
            CalItem.CalGUID = GUID;
            // Out-of-range types fall back to 0. For example, -1 or 4 is stored as 0, while 3 is
            // kept.
            if ((Type > -1) && (Type < 4))
            {
                CalItem.CalType = Type;
            }
            else
            {
                CalItem.CalType = 0;
            }
            // The same bound check applies to rules: 0 to 7 are kept, and 8 or -2 becomes 0.
            if ((CalRules > -1) && (CalRules < 8))
            {
                CalItem.CalRules = CalRules;
            }
            else
            {
                CalItem.CalRules = 0;
            }
            // Arrays and the point list are assigned by reference, not copied.
            // CheckSensorCalibration passes sensorcal's own arrays and point list here.
            CalItem.CoeffA = CoeffA;
            CalItem.CoeffB = CoeffB;
            CalItem.CoeffC = CoeffC;
            CalItem.CoeffD = CoeffD;
            CalItem.Tolerance = Tolerance;
            // CalMode comes from the configuration of ClassGlobal.ConfigSensor, not the sensor
            // named by SensorAddress. Multi-calibration configurations start at slot 0, and all
            // others use slot 5.
            switch (ClassGlobal.SensorList[ClassGlobal.ConfigSensor].CustomConfigs)
            {
                case Sensor.SensorConfig.Native_MK3_Water:
                case Sensor.SensorConfig.Legacy_MultiCal_THA:
                case Sensor.SensorConfig.Legacy_MultiCal_EC:
                case Sensor.SensorConfig.Legacy_MK3_MultiCal:
                case Sensor.SensorConfig.Native_MultiCal_THA:
                case Sensor.SensorConfig.Native_MultiCal_EC:
                case Sensor.SensorConfig.MK3_Native_MultiCal:
                case Sensor.SensorConfig.MK3M_Native_MultiCal:
                case Sensor.SensorConfig.Legacy_BR21_MultiCal:
                case Sensor.SensorConfig.Native_BR_MultiCal:
                case Sensor.SensorConfig.Hinged_Probe_MultiCal:
                    CalItem.CalMode = 0;
                    break;
                default:
                    CalItem.CalMode = 5;
                    break;
            }
            CalItem.Points = DataPoints;
            // Adds the entry to the database, starts SaveCalibrations on a new thread without
            // waiting for it, then reloads the cache. The new entry reaches cal_list only through
            // that reload, and the save may still be running while it happens.
            ClassDatabase.AddCalibration(CalItem);
            saveThread = new Thread(ClassDatabase.SaveCalibrations);
            saveThread.Start();
            // Reloading replaces the cache contents from the database, so list positions taken
            // before this call may no longer refer to the same calibrations.
            InitialiseCalibrations();
        }

        /// <summary>
        /// Setup calibration list
        /// </summary>
        /// <returns>Sorted list of calibrations for sensor</returns>
        public static List<_cal> SetupCalibrationList()
        {
            List<_cal> Lst;

            // Returns a new list that holds references to the cached entries. Sorting it leaves
            // the order of cal_list alone, but edits made to its entries change the cache.
            Lst = new List<_cal>();

            //Locate current cals for this sensor
            if (ClassGlobal.ConfigSensor > -1)
            {
                //Add to list
                foreach (_cal Cal in cal_list)
                {
                    // Matches by node, so only calibrations of the sensor being configured are
                    // included.
                    if (Cal.SensorNode == ClassGlobal.ConfigSensor + 1)
                    {
                        Lst.Add(Cal);
                    }
                }

                //Sort the calibration list alphabetically
                Lst.Sort(delegate(_cal x, _cal y)
                {
                    // string.Compare without options is culture-sensitive and puts a null name
                    // before any other. List.Sort is not stable, so calibrations with the same
                    // name may appear in either order.
                    return (string.Compare(x.CalName, y.CalName));
                });
            }

            // When ConfigSensor is -1 the result is an empty list.
            return (Lst);
        }

        /// <summary>
        /// Clear current viewed sensor calibration
        /// </summary>
        public static void ClearSensorCalibration()
        {
            // Resets the shared calibration in place, keeping its arrays and list objects, so
            // anyone holding CurrentSensorCalibration sees the cleared values.
            sensorcal.CalGUID = "";
            // Slot 5 is the one single-coefficient configurations use, so a cleared calibration
            // starts in that layout.
            sensorcal.CalMode = 5;
            sensorcal.CalName = "";
            sensorcal.CalNum = 0;
            sensorcal.CalRules = 0;
            sensorcal.CalType = 0;
            for (int i = 0; i < 6; i++)
            {
                sensorcal.CoeffA[i] = 0.0;
                sensorcal.CoeffB[i] = 0.0;
                sensorcal.CoeffC[i] = 0.0;
                sensorcal.CoeffD[i] = 0.0;
            }
            // Only sensorcal's own list is emptied. Point objects it shared with a stored
            // calibration through FindCurrentCalibration stay in that calibration's list.
            sensorcal.Points.Clear();
            sensorcal.SensorNode = 0;
            sensorcal.Tolerance = 0.0;
        }

        /// <summary>
        /// Read the current calibration from the sensor
        /// </summary>
        public static void ReadSensorCalibration(int CheckSensor)
        {
            ResourceManager LangRes = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());

            // A negative index skips the read entirely, but coeffcalcreq is still set at the end.
            if (CheckSensor > -1)
            {
                CustomMessageBoxForm MsgBox;
                int InitReq, ReqTot, Time;
                // SensorList is indexed directly, so CheckSensor must be within its range. A null
                // slot zeroes the coefficients instead of reading them.
                Sensor Sens = ClassGlobal.SensorList[CheckSensor];

                if (Sens != null)
                {
                    MsgBox = new CustomMessageBoxForm();
                    // The message box stays up while the calling thread blocks in the polling loop
                    // below, until the replies arrive or the time runs out.
                    MsgBox.Show(null, LangRes.GetString("ReadingCalText", ClassGlobal.Culture));

                    // The wait ends once RequestsComplete reaches InitReq + ReqTot, so requests
                    // already pending count toward it too. Example: 10 complete and 2 pending give
                    // InitReq 12, and with 5 requests added the loop waits for the counter to
                    // reach 17.
                    InitReq = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                    ReqTot = 0;

                    // Which parameters are requested depends on the configuration. Each branch
                    // sets ReqTot to exactly the number it queued, so the wait expects the right
                    // count of replies.
                    switch (Sens.CustomConfigs)
                    {
                        case Sensor.SensorConfig.Legacy_BR21:
                        case Sensor.SensorConfig.Native_BR:
                        case Sensor.SensorConfig.MK3_Native_MultiCal:
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.Calibration_A, "");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.Calibration_B, "");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.Calibration_C, "");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.Brix_Coeff_D, "");
                            ReqTot = 4;
                            // MK3_Native_MultiCal also asks for name, GUID, type and rules with
                            // argument "0". The copy step below uses these for that configuration
                            // only.
                            if (Sens.CustomConfigs == Sensor.SensorConfig.MK3_Native_MultiCal)
                            {
                                SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.CalibrationName, "0");
                                SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.CalibrationGUID, "0");
                                SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.CalibrationType, "0");
                                SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.CalibrationRules, "0");
                                ReqTot += 4;
                            }
                            break;
                        // Legacy_MK3_Water requests both the Calibration_ set and the Coefficient_
                        // set, because the copy step picks one of them depending on whether the
                        // Calibration_ values are nonzero.
                        case Sensor.SensorConfig.Legacy_MK3_Water:
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.Calibration_A, "");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.Calibration_B, "");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.Calibration_C, "");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.Brix_Coeff_D, "");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.Coefficient_A, "");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.Coefficient_B, "");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.Coefficient_C, "");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.SSD, "");
                            ReqTot = 8;
                            break;
                        // Multi-calibration configurations, except MK3_Native_MultiCal, ask for
                        // nine values: the multi-calibration configuration, SSD, the four identity
                        // fields, measurement mode and both output configurations.
                        case Sensor.SensorConfig.Native_MK3_Water:
                        case Sensor.SensorConfig.Legacy_MultiCal_THA:
                        case Sensor.SensorConfig.Legacy_MultiCal_EC:
                        case Sensor.SensorConfig.Legacy_MK3_MultiCal:
                        case Sensor.SensorConfig.Native_MultiCal_THA:
                        case Sensor.SensorConfig.Native_MultiCal_EC:
                        case Sensor.SensorConfig.MK3M_Native_MultiCal:
                        case Sensor.SensorConfig.Legacy_BR21_MultiCal:
                        case Sensor.SensorConfig.Native_BR_MultiCal:
                        case Sensor.SensorConfig.Hinged_Probe_MultiCal:
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.MultiCalConfig, "0");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.SSD, "");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.CalibrationName, "0");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.CalibrationGUID, "0");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.CalibrationType, "0");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.CalibrationRules, "0");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.MeasurementMode, "");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.ConfigOutput, "");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.ConfigOutput2, "");
                            ReqTot = 9;
                            break;
                        default:
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.Coefficient_A, "");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.Coefficient_B, "");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.Coefficient_C, "");
                            SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.SSD, "");
                            ReqTot = 4;
                            break;
                    }
                    // Every configuration also requests CalibrationMeasureType, which is why
                    // ReqTot grows by one after the switch.
                    SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.CalibrationMeasureType, "");
                    ReqTot += 1;

                    // Allows five 100 ms ticks per request. Example: a multi-calibration read has
                    // 10 requests, giving Time 50, so the loop waits about 5 seconds before it
                    // stops and copies whatever the Sensor object holds.
                    Time = ReqTot * 5;
                    while ((SensorComms.RequestsComplete < (InitReq + ReqTot)) && (Time > 0))
                    {
                        Thread.Sleep(100);
                        Time -= 1;
                    }

                    // Copies the values from the Sensor object into sensorcal. After a timeout
                    // these are whatever values the object held at that moment.
                    switch (Sens.CustomConfigs)
                    {
                        // BR configurations keep their single coefficient set in slot 5. Name,
                        // GUID, type, rules and mode are left as they were.
                        case Sensor.SensorConfig.Legacy_BR21:
                        case Sensor.SensorConfig.Native_BR:
                            sensorcal.CoeffA[5] = Sens.BrixCoeffA;
                            sensorcal.CoeffB[5] = Sens.BrixCoeffB;
                            sensorcal.CoeffC[5] = Sens.BrixCoeffC;
                            sensorcal.CoeffD[5] = Sens.BrixCoeffD;
                            break;
                        // MK3_Native_MultiCal puts the same values in slot 0 and forces CalMode to
                        // 0. WriteCalibrationToSensor indexes this configuration by CalMode, so it
                        // sends back the same slot.
                        case Sensor.SensorConfig.MK3_Native_MultiCal:
                            sensorcal.CoeffA[0] = Sens.BrixCoeffA;
                            sensorcal.CoeffB[0] = Sens.BrixCoeffB;
                            sensorcal.CoeffC[0] = Sens.BrixCoeffC;
                            sensorcal.CoeffD[0] = Sens.BrixCoeffD;
                            sensorcal.CalGUID = Sens.CalibrationGUID;
                            sensorcal.CalName = Sens.CalibrationName;
                            sensorcal.CalType = Sens.CalibrationType;
                            sensorcal.CalRules = Sens.CalibrationRules;
                            sensorcal.CalMode = 0;
                            break;
                        case Sensor.SensorConfig.Legacy_MK3_Water:
                            // Uses the Calibration_ values when any of the four is nonzero, and
                            // the alternative set otherwise. In both cases only slot 5 changes.
                            if ((Math.Abs(Sens.CalibrationCoefficientA) > 0.0) ||
                                (Math.Abs(Sens.CalibrationCoefficientB) > 0.0) ||
                                (Math.Abs(Sens.CalibrationCoefficientC) > 0.0) ||
                                (Math.Abs(Sens.CalibrationSSD) > 0.0))
                            {
                                sensorcal.CoeffA[5] = Sens.CalibrationCoefficientA;
                                sensorcal.CoeffB[5] = Sens.CalibrationCoefficientB;
                                sensorcal.CoeffC[5] = Sens.CalibrationCoefficientC;
                                sensorcal.CoeffD[5] = Sens.CalibrationSSD;
                            }
                            else
                            {
                                sensorcal.CoeffA[5] = Sens.BrixCoeffA;
                                sensorcal.CoeffB[5] = Sens.BrixCoeffB;
                                sensorcal.CoeffC[5] = Sens.BrixCoeffC;
                                sensorcal.CoeffD[5] = Sens.BrixCoeffD;
                            }
                            break;
                        // The default covers the other multi-calibration configurations as well as
                        // any unlisted ones. It replaces the A to C arrays with the ones the
                        // Sensor returns and fills every D slot with the single SSD value, so an
                        // SSD of 0.25 gives 0.25 in all six slots.
                        default:
                            sensorcal.CoeffA = Sens.CalibrationCoefficientAArray;
                            sensorcal.CoeffB = Sens.CalibrationCoefficientBArray;
                            sensorcal.CoeffC = Sens.CalibrationCoefficientCArray;
                            sensorcal.CoeffD[5] = Sens.CalibrationSSD;
                            sensorcal.CoeffD[4] = Sens.CalibrationSSD;
                            sensorcal.CoeffD[3] = Sens.CalibrationSSD;
                            sensorcal.CoeffD[2] = Sens.CalibrationSSD;
                            sensorcal.CoeffD[1] = Sens.CalibrationSSD;
                            sensorcal.CoeffD[0] = Sens.CalibrationSSD;
                            // A null name or GUID from the sensor becomes an empty string, so
                            // later string calls on these fields do not meet null from this path.
                            sensorcal.CalName = (Sens.CalibrationName != null) ? Sens.CalibrationName : "";
                            sensorcal.CalGUID = (Sens.CalibrationGUID != null) ? Sens.CalibrationGUID : "";
                            sensorcal.CalType = Sens.CalibrationType;
                            sensorcal.CalRules = Sens.CalibrationRules;
                            break;
                    }

                    MsgBox.Hide();
                    MsgBox.Dispose();
                }
                else
                {
                    // With no Sensor in the slot, all four coefficient sets are zeroed, but name,
                    // GUID, mode and points are kept.
                    for (int i = 0; i < 6; i++)
                    {
                        sensorcal.CoeffA[i] = 0.0;
                        sensorcal.CoeffB[i] = 0.0;
                        sensorcal.CoeffC[i] = 0.0;
                        sensorcal.CoeffD[i] = 0.0;
                    }
                }
            }
            // Set on every call, including when CheckSensor is negative or the Sensor slot is
            // null.
            coeffcalcreq = true;
        }

        /// <summary>
        /// Read the current calibration point list from the sensor
        /// </summary>
        public static void ReadSensorCalibrationPoints(int SensorIndex)
        {
            ResourceManager LangRes = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());

            if (SensorIndex > -1)
            {
                int InitReq, ReqTot, Time;

                Sensor Sens = ClassGlobal.SensorList[SensorIndex];
                if (Sens != null)
                {
                    // Only multi-calibration configurations hold points. Any other configuration
                    // leaves sensorcal.Points unchanged, although coeffcalcreq is still set.
                    switch (Sens.CustomConfigs)
                    {
                        case Sensor.SensorConfig.Native_MK3_Water:
                        case Sensor.SensorConfig.Legacy_MultiCal_THA:
                        case Sensor.SensorConfig.Legacy_MultiCal_EC:
                        case Sensor.SensorConfig.Legacy_MK3_MultiCal:
                        case Sensor.SensorConfig.Native_MultiCal_THA:
                        case Sensor.SensorConfig.Native_MultiCal_EC:
                        case Sensor.SensorConfig.MK3_Native_MultiCal:
                        case Sensor.SensorConfig.MK3M_Native_MultiCal:
                        case Sensor.SensorConfig.Legacy_BR21_MultiCal:
                        case Sensor.SensorConfig.Native_BR_MultiCal:
                        case Sensor.SensorConfig.Hinged_Probe_MultiCal:
                            // Scans the first 20 of the Sensor's points and stops at the first
                            // with moisture above 0.01 and an F, E or V reading above 0.01. Points
                            // are requested from the sensor only when none qualifies, so values
                            // the Sensor object already holds are reused. CalibrationPoints must
                            // have at least 20 entries.
                            bool IsZero = true;
                            for (int i = 0; (i < 20) && (IsZero == true); i++)
                            {
                                if (Math.Abs(Sens.CalibrationPoints[i].Moisture) > 0.01)
                                {
                                    if ((Math.Abs(Sens.CalibrationPoints[i].Unscaled_F) > 0.01) ||
                                        (Math.Abs(Sens.CalibrationPoints[i].Unscaled_E) > 0.01) ||
                                        (Math.Abs(Sens.CalibrationPoints[i].Unscaled_V) > 0.01))
                                    {
                                        IsZero = false;
                                    }
                                }
                            }
                            if (IsZero)
                            {
                                CustomMessageBoxForm MsgBox = new CustomMessageBoxForm();
                                MsgBox.Show(null, LangRes.GetString("ReadingCalPointsText", ClassGlobal.Culture));
                                // Same counter arithmetic as ReadSensorCalibration: the wait
                                // targets everything complete or pending plus the 21 requests
                                // queued here.
                                InitReq = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                                ReqTot = 0;
                                for (int i = 0; (i < 20); i++)
                                {
                                    // One request per point slot 0 to 19, using the slot number as
                                    // the argument, then one for CalibrationType with argument
                                    // "0".
                                    SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.CalibrationPoint, i.ToString());
                                    ReqTot++;
                                }
                                SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Property, SensorClass.Sensor.Parameter.CalibrationType, "0");
                                ReqTot++;

                                // Four 250 ms ticks per request: 21 requests give Time 84, about
                                // 21 seconds at most.
                                Time = ReqTot * 4;
                                while ((SensorComms.RequestsComplete < (InitReq + ReqTot)) && (Time > 0))
                                {
                                    // Shows progress as an integer percentage of replies received.
                                    // For example, 7 of 21 replies shows 33%, since 700 / 21 is
                                    // truncated.
                                    MsgBox.Message = LangRes.GetString("ReadingCalPointsText", ClassGlobal.Culture) + " " + ((((SensorComms.RequestsComplete - InitReq) * 100) / ReqTot)).ToString() + "%";
                                    Thread.Sleep(250);
                                    Time--;
                                }
                                MsgBox.Hide();
                                MsgBox.Dispose();
                            }

                            sensorcal.Points.Clear();
                            for (int i = 0; i < Sens.CalibrationPoints.Length; i++)
                            {
                                if ((Math.Abs(Sens.CalibrationPoints[i].Unscaled_F) > 0.0) ||
                                    (Math.Abs(Sens.CalibrationPoints[i].Unscaled_V) > 0.0) ||
                                    (Math.Abs(Sens.CalibrationPoints[i].Unscaled_E) > 0.0) ||
                                    (Math.Abs(Sens.CalibrationPoints[i].Moisture) > 0.0))
                                {
                                    _calpoint Pnt;
                                    Pnt = new _calpoint();
                                    Pnt.Unscaled[0] = Sens.CalibrationPoints[i].Unscaled_F;
                                    Pnt.Unscaled[1] = Sens.CalibrationPoints[i].Unscaled_A;
                                    Pnt.Unscaled[2] = Sens.CalibrationPoints[i].Unscaled_V;
                                    Pnt.Unscaled[3] = Sens.CalibrationPoints[i].Unscaled_E;
                                    Pnt.Unscaled[4] = Sens.CalibrationPoints[i].Unscaled_I;
                                    Pnt.Unscaled[5] = 0.0;
                                    Pnt.Moisture = Sens.CalibrationPoints[i].Moisture;
                                    Pnt.Include = Sens.CalibrationPoints[i].Include;
                                    Pnt.TimeStamp = Sens.CalibrationPoints[i].TimeStamp;
                                    Pnt.Note = Sens.CalibrationPoints[i].Note;
                                    sensorcal.Points.Add(Pnt);
                                }
                            }
                            // Type is taken from the Sensor even when no request was sent because
                            // points were already present.
                            sensorcal.CalType = Sens.CalibrationType;
                            break;
                        default:
                            break;
                    }
                }
            }
            coeffcalcreq = true;
        }

        /// <summary>
        /// Writes coefficients to sensor from current calibration
        /// </summary>
        public static void WriteCalibrationToSensor()
        {
            ResourceManager LangRes = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());

            // Always targets ClassGlobal.ConfigSensor and sends whatever sensorcal holds at that
            // moment, so sensorcal has to describe that sensor before this is called.
            Sensor Sens = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
            if (Sens != null)
            {
                // InhibitWriteAndEdit here is paired with EnableWriteAndEdit after the switch.
                // Both run only when the sensor slot is not null.
                ClassGlobal.Calibrations.InhibitWriteAndEdit();
                switch (Sens.CustomConfigs)
                {
                    case Sensor.SensorConfig.Native_MK3_Water:
                    case Sensor.SensorConfig.Legacy_MultiCal_THA:
                    case Sensor.SensorConfig.Legacy_MultiCal_EC:
                    case Sensor.SensorConfig.Legacy_MK3_MultiCal:
                    case Sensor.SensorConfig.Native_MultiCal_THA:
                    case Sensor.SensorConfig.Native_MultiCal_EC:
                    case Sensor.SensorConfig.MK3_Native_MultiCal:
                    case Sensor.SensorConfig.MK3M_Native_MultiCal:
                    case Sensor.SensorConfig.Legacy_BR21_MultiCal:
                    case Sensor.SensorConfig.Native_BR_MultiCal:
                    case Sensor.SensorConfig.Hinged_Probe_MultiCal:
                        CustomMessageBoxForm MsgBox = new CustomMessageBoxForm();
                        MsgBox.Show(null, LangRes.GetString("WritingCalText", ClassGlobal.Culture));

                        // MK3_Native_MultiCal, or a calibration with CalType 3, writes the four
                        // Calibration_ parameters from the slot CalMode selects, so CalMode must
                        // be 0 to 5. Values are rounded to four decimals, so 1.234567 is sent as
                        // 1.2346.
                        if ((Sens.CustomConfigs == Sensor.SensorConfig.MK3_Native_MultiCal) ||
                                (sensorcal.CalType == 3))
                        {
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Brix Coefficient A",
                                                             SensorClass.Sensor.Parameter.Calibration_A,
                                                             (Math.Round(sensorcal.CoeffA[sensorcal.CalMode], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Brix Coefficient B",
                                                             SensorClass.Sensor.Parameter.Calibration_B,
                                                             (Math.Round(sensorcal.CoeffB[sensorcal.CalMode], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Brix Coefficient C",
                                                             SensorClass.Sensor.Parameter.Calibration_C,
                                                             (Math.Round(sensorcal.CoeffC[sensorcal.CalMode], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Brix Coefficient D",
                                                             SensorClass.Sensor.Parameter.Brix_Coeff_D,
                                                             (Math.Round(sensorcal.CoeffD[sensorcal.CalMode], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                        }
                        else if (Sens.CustomConfigs == Sensor.SensorConfig.Native_MK3_Water)
                        {
                            // Native_MK3_Water writes A, B and C only for mode F from slot 0, and
                            // SSD from slot 0, regardless of CalMode.
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient A - Mode F",
                                                             SensorClass.Sensor.Parameter.Coefficient_A,
                                                             "F",
                                                             (Math.Round(sensorcal.CoeffA[0], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient B - Mode F",
                                                             SensorClass.Sensor.Parameter.Coefficient_B,
                                                             "F",
                                                             (Math.Round(sensorcal.CoeffB[0], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            MsgBox.Message = LangRes.GetString("WritingCalText", ClassGlobal.Culture) + " 20%";
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient C - Mode F",
                                                             SensorClass.Sensor.Parameter.Coefficient_C,
                                                             "F",
                                                             (Math.Round(sensorcal.CoeffC[0], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "SSD",
                                                             SensorClass.Sensor.Parameter.SSD,
                                                             (Math.Round(sensorcal.CoeffD[0], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            MsgBox.Message = LangRes.GetString("WritingCalText", ClassGlobal.Culture) + " 40%";
                            // The Coefficient_A to C parameters without a mode argument are then
                            // set to "0", so only the mode F values carry the calibration.
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient A - Legacy",
                                                             SensorClass.Sensor.Parameter.Coefficient_A,
                                                             "0", ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient B - Legacy",
                                                             SensorClass.Sensor.Parameter.Coefficient_B,
                                                             "0", ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient C - Legacy",
                                                             SensorClass.Sensor.Parameter.Coefficient_C,
                                                             "0", ClassGlobal.Calibrations);
                            MsgBox.Message = LangRes.GetString("WritingCalText", ClassGlobal.Culture) + " 70%";
                        }
                        else
                        {
                            // Other multi-calibration configurations write A, B and C for all five
                            // modes, F, A, V, E and I, from slots 0 to 4. That is fifteen writes
                            // before SSD.
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient A - Mode F",
                                                             SensorClass.Sensor.Parameter.Coefficient_A,
                                                             "F",
                                                             (Math.Round(sensorcal.CoeffA[0], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient A - Mode A",
                                                             SensorClass.Sensor.Parameter.Coefficient_A,
                                                             "A",
                                                             (Math.Round(sensorcal.CoeffA[1], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient A - Mode V",
                                                             SensorClass.Sensor.Parameter.Coefficient_A,
                                                             "V",
                                                             (Math.Round(sensorcal.CoeffA[2], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient A - Mode E",
                                                             SensorClass.Sensor.Parameter.Coefficient_A,
                                                             "E",
                                                             (Math.Round(sensorcal.CoeffA[3], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient A - Mode I",
                                                             SensorClass.Sensor.Parameter.Coefficient_A,
                                                             "I",
                                                             (Math.Round(sensorcal.CoeffA[4], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            MsgBox.Message = LangRes.GetString("WritingCalText", ClassGlobal.Culture) + " 20%";
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient B - Mode F",
                                                             SensorClass.Sensor.Parameter.Coefficient_B,
                                                             "F",
                                                             (Math.Round(sensorcal.CoeffB[0], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient B - Mode A",
                                                             SensorClass.Sensor.Parameter.Coefficient_B,
                                                             "A",
                                                             (Math.Round(sensorcal.CoeffB[1], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient B - Mode V",
                                                             SensorClass.Sensor.Parameter.Coefficient_B,
                                                             "V",
                                                             (Math.Round(sensorcal.CoeffB[2], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient B - Mode E",
                                                             SensorClass.Sensor.Parameter.Coefficient_B,
                                                             "E",
                                                             (Math.Round(sensorcal.CoeffB[3], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient B - Mode I",
                                                             SensorClass.Sensor.Parameter.Coefficient_B,
                                                             "I",
                                                             (Math.Round(sensorcal.CoeffB[4], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            MsgBox.Message = LangRes.GetString("WritingCalText", ClassGlobal.Culture) + " 40%";
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient C - Mode F",
                                                             SensorClass.Sensor.Parameter.Coefficient_C,
                                                             "F",
                                                             (Math.Round(sensorcal.CoeffC[0], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient C - Mode A",
                                                             SensorClass.Sensor.Parameter.Coefficient_C,
                                                             "A",
                                                             (Math.Round(sensorcal.CoeffC[1], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient C - Mode V",
                                                             SensorClass.Sensor.Parameter.Coefficient_C,
                                                             "V",
                                                             (Math.Round(sensorcal.CoeffC[2], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient C - Mode E",
                                                             SensorClass.Sensor.Parameter.Coefficient_C,
                                                             "E",
                                                             (Math.Round(sensorcal.CoeffC[3], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient C - Mode I",
                                                             SensorClass.Sensor.Parameter.Coefficient_C,
                                                             "I",
                                                             (Math.Round(sensorcal.CoeffC[4], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            MsgBox.Message = LangRes.GetString("WritingCalText", ClassGlobal.Culture) + " 60%";
                            ClassGlobal.Calibrations.InhibitWriteAndEdit();
                            // SSD is a single value, taken from the CalMode slot only. With
                            // CalMode 5 this is slot 5, which none of the mode writes above use.
                            SensorComms.WriteSensorParameter(Sens,
                                                             "SSD",
                                                             SensorClass.Sensor.Parameter.SSD,
                                                             (Math.Round(sensorcal.CoeffD[sensorcal.CalMode], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            // As in the Native_MK3_Water branch, the Coefficient_A to C parameters
                            // without a mode argument are written as "0" after the per-mode
                            // values.
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient A - Legacy",
                                                             SensorClass.Sensor.Parameter.Coefficient_A,
                                                             "0", ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient B - Legacy",
                                                             SensorClass.Sensor.Parameter.Coefficient_B,
                                                             "0", ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient C - Legacy",
                                                             SensorClass.Sensor.Parameter.Coefficient_C,
                                                             "0", ClassGlobal.Calibrations);
                            MsgBox.Message = LangRes.GetString("WritingCalText", ClassGlobal.Culture) + " 80%";
                            ClassGlobal.Calibrations.InhibitWriteAndEdit();
                        }
                        // Every multi-calibration branch ends with name, GUID, type and rules,
                        // each using argument "0". Type and rules are sent as decimal text.
                        SensorComms.WriteSensorParameter(Sens,
                                                         "Calibration Name",
                                                         SensorClass.Sensor.Parameter.CalibrationName,
                                                         "0",
                                                         sensorcal.CalName,
                                                         ClassGlobal.Calibrations);
                        SensorComms.WriteSensorParameter(Sens,
                                                         "Calibration GUID",
                                                         SensorClass.Sensor.Parameter.CalibrationGUID,
                                                         "0",
                                                         sensorcal.CalGUID,
                                                         ClassGlobal.Calibrations);
                        SensorComms.WriteSensorParameter(Sens,
                                                         "Calibration Type",
                                                         SensorClass.Sensor.Parameter.CalibrationType,
                                                         "0",
                                                         sensorcal.CalType.ToString(),
                                                         ClassGlobal.Calibrations);
                        SensorComms.WriteSensorParameter(Sens,
                                                         "Calibration Rules",
                                                         SensorClass.Sensor.Parameter.CalibrationRules,
                                                         "0",
                                                         sensorcal.CalRules.ToString(),
                                                         ClassGlobal.Calibrations);
                        // The message box is hidden only in the multi-calibration branch. The
                        // other branches never show it.
                        MsgBox.Message = LangRes.GetString("WritingCalText", ClassGlobal.Culture) + " 100%";
                        MsgBox.Hide();
                        MsgBox.Dispose();
                        break;
                    case Sensor.SensorConfig.Legacy_BR21:
                    case Sensor.SensorConfig.Native_BR:
                        // BR configurations write slot 5 to the Calibration_ parameters and leave
                        // the Coefficient_ parameters and identity fields untouched.
                        SensorComms.WriteSensorParameter(Sens,
                                                         "Brix Coefficient A",
                                                         SensorClass.Sensor.Parameter.Calibration_A,
                                                         (Math.Round(sensorcal.CoeffA[5], 4)).ToString(),
                                                         ClassGlobal.Calibrations);
                        SensorComms.WriteSensorParameter(Sens,
                                                         "Brix Coefficient B",
                                                         SensorClass.Sensor.Parameter.Calibration_B,
                                                         (Math.Round(sensorcal.CoeffB[5], 4)).ToString(),
                                                         ClassGlobal.Calibrations);
                        SensorComms.WriteSensorParameter(Sens,
                                                         "Brix Coefficient C",
                                                         SensorClass.Sensor.Parameter.Calibration_C,
                                                         (Math.Round(sensorcal.CoeffC[5], 4)).ToString(),
                                                         ClassGlobal.Calibrations);
                        SensorComms.WriteSensorParameter(Sens,
                                                         "Brix Coefficient D",
                                                         SensorClass.Sensor.Parameter.Brix_Coeff_D,
                                                         (Math.Round(sensorcal.CoeffD[5], 4)).ToString(),
                                                         ClassGlobal.Calibrations);
                        break;
                    default:
                        // Other configurations always send slot 5. CalType 3 writes it to the
                        // Calibration_ parameters and sets Coefficient_A to C and SSD to "0".
                        if (sensorcal.CalType == 3)
                        {
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Brix Coefficient A",
                                                             SensorClass.Sensor.Parameter.Calibration_A,
                                                             (Math.Round(sensorcal.CoeffA[5], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Brix Coefficient B",
                                                             SensorClass.Sensor.Parameter.Calibration_B,
                                                             (Math.Round(sensorcal.CoeffB[5], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Brix Coefficient C",
                                                             SensorClass.Sensor.Parameter.Calibration_C,
                                                             (Math.Round(sensorcal.CoeffC[5], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Brix Coefficient D",
                                                             SensorClass.Sensor.Parameter.Brix_Coeff_D,
                                                             (Math.Round(sensorcal.CoeffD[5], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient A",
                                                             SensorClass.Sensor.Parameter.Coefficient_A,
                                                             "0",
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient B",
                                                             SensorClass.Sensor.Parameter.Coefficient_B,
                                                             "0",
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient C",
                                                             SensorClass.Sensor.Parameter.Coefficient_C,
                                                             "0",
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "SSD",
                                                             SensorClass.Sensor.Parameter.SSD,
                                                             "0",
                                                             ClassGlobal.Calibrations);
                        }
                        else
                        {
                            // Any other CalType writes slot 5 to Coefficient_A to C and SSD and
                            // leaves the Calibration_ parameters as they were.
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient A",
                                                             SensorClass.Sensor.Parameter.Coefficient_A,
                                                             (Math.Round(sensorcal.CoeffA[5], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient B",
                                                             SensorClass.Sensor.Parameter.Coefficient_B,
                                                             (Math.Round(sensorcal.CoeffB[5], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Coefficient C",
                                                             SensorClass.Sensor.Parameter.Coefficient_C,
                                                             (Math.Round(sensorcal.CoeffC[5], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                            SensorComms.WriteSensorParameter(Sens,
                                                             "SSD",
                                                             SensorClass.Sensor.Parameter.SSD,
                                                             (Math.Round(sensorcal.CoeffD[5], 4)).ToString(),
                                                             ClassGlobal.Calibrations);
                        }
                        break;
                }
                // Every configuration ends by queuing an HL80_Action request for Command with an
                // empty argument, after all parameter writes have been issued.
                SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Action, Sensor.Parameter.Command, "");
                ClassGlobal.Calibrations.EnableWriteAndEdit();
            }
        }

        /// <summary>
        /// Writes calibration point list to sensor
        /// </summary>
        public static void WriteCalibrationPointsToSensor()
        {
            ResourceManager LangRes = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());

            // Like WriteCalibrationToSensor, this targets ConfigSensor and sends sensorcal's
            // current point list.
            Sensor Sens = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
            if (Sens != null)
            {
                // Only multi-calibration configurations take points. Any other configuration
                // returns without writing anything.
                switch (Sens.CustomConfigs)
                {
                    case Sensor.SensorConfig.Native_MK3_Water:
                    case Sensor.SensorConfig.Legacy_MultiCal_THA:
                    case Sensor.SensorConfig.Legacy_MultiCal_EC:
                    case Sensor.SensorConfig.Legacy_MK3_MultiCal:
                    case Sensor.SensorConfig.Native_MultiCal_THA:
                    case Sensor.SensorConfig.Native_MultiCal_EC:
                    case Sensor.SensorConfig.MK3_Native_MultiCal:
                    case Sensor.SensorConfig.MK3M_Native_MultiCal:
                    case Sensor.SensorConfig.Legacy_BR21_MultiCal:
                    case Sensor.SensorConfig.Native_BR_MultiCal:
                    case Sensor.SensorConfig.Hinged_Probe_MultiCal:
                        CustomMessageBoxForm MsgBox = new CustomMessageBoxForm();
                        MsgBox.Top = 150;
                        MsgBox.Show(null, LangRes.GetString("WritingCalPointsText", ClassGlobal.Culture));
                        ClassGlobal.Calibrations.InhibitWriteAndEdit();
                        int i;
                        // Writes points in list order to slots 0 upward, using each point's
                        // ToString text. Points are not sorted here, so callers that want time
                        // order call SortPoints first.
                        for (i = 0; i < sensorcal.Points.Count; i++)
                        {
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Calibration Point " + i.ToString(),
                                                             SensorClass.Sensor.Parameter.CalibrationPoint,
                                                             i.ToString(),
                                                             sensorcal.Points[i].ToString(),
                                                             ClassGlobal.Calibrations);
                            // Progress is 5% per slot, starting at 0% for slot 0, so slot 3 shows
                            // 15%.
                            MsgBox.Message = LangRes.GetString("WritingCalPointsText", ClassGlobal.Culture) + " " + (i * 5).ToString() + "%";
                        }
                        // A fresh point sends zero readings, zero moisture, stamp 0, include 0 and
                        // no note. It blanks every slot from the end of the list up to 19, so
                        // exactly 20 slots are written when the list holds 20 or fewer points.
                        // With more than 20, all are written and none is blanked.
                        _calpoint NullCalPoint = new _calpoint();
                        for (i = sensorcal.Points.Count; i < 20; i++)
                        {
                            SensorComms.WriteSensorParameter(Sens,
                                                             "Calibration Point " + i.ToString(),
                                                             SensorClass.Sensor.Parameter.CalibrationPoint,
                                                             i.ToString(),
                                                             NullCalPoint.ToString(),
                                                             ClassGlobal.Calibrations);
                            // The blanking loop uses (i + 1) * 5, so the last slot, 19, shows
                            // 100%.
                            MsgBox.Message = LangRes.GetString("WritingCalPointsText", ClassGlobal.Culture) + " " + ((i + 1) * 5).ToString() + "%";
                            ClassGlobal.Calibrations.InhibitWriteAndEdit();
                        }
                        MsgBox.Hide();
                        MsgBox.Dispose();
                        ClassGlobal.Calibrations.EnableWriteAndEdit();
                        break;
                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// Upgrades calibrations to latest standards
        /// </summary>
        public static void UpgradeCalibrations(int CheckSensor)
        {
            Sensor Sens;

            // With a negative index Sens stays null and the loop below changes nothing.
            if (CheckSensor > -1)
            {
                Sens = ClassGlobal.SensorList[CheckSensor];
            }
            else
            {
                Sens = null;
            }

            // Each entry is handled inside its own try, so an exception on one entry stops work on
            // that entry only and the loop moves to the next.
            for (int i = 0; i < cal_list.Count; i++)
            {
                try
                {
                    if (Sens != null)
                    {
                        // Only entries for this sensor's node are touched. Calibrations stored for
                        // other sensors are left as they are.
                        if (cal_list[i].SensorNode == (CheckSensor + 1))
                        {
                            // An entry whose GUID fails CheckGUID gets a new one in the cache. The
                            // database is updated only if the slot 5 move below also happens for
                            // that entry.
                            if (PocketGUID.PocketGUID.CheckGUID(cal_list[i].CalGUID) == false)
                            {
                                cal_list[i].CalGUID = PocketGUID.PocketGUID.NewGuid().ToString();
                            }
                            switch (Sens.CustomConfigs)
                            {
                                case Sensor.SensorConfig.Native_MK3_Water:
                                case Sensor.SensorConfig.Legacy_MultiCal_THA:
                                case Sensor.SensorConfig.Legacy_MultiCal_EC:
                                case Sensor.SensorConfig.Legacy_MK3_MultiCal:
                                case Sensor.SensorConfig.Native_MultiCal_THA:
                                case Sensor.SensorConfig.Native_MultiCal_EC:
                                case Sensor.SensorConfig.MK3_Native_MultiCal:
                                case Sensor.SensorConfig.MK3M_Native_MultiCal:
                                case Sensor.SensorConfig.Legacy_BR21_MultiCal:
                                case Sensor.SensorConfig.Native_BR_MultiCal:
                                case Sensor.SensorConfig.Hinged_Probe_MultiCal:
                                    // Entries with any nonzero slot 5 coefficient are moved into a
                                    // mode slot, their slot 5 values are zeroed when that slot is
                                    // another one, and the entry is saved. Entries with nothing in
                                    // slot 5 are left unchanged and unsaved.
                                    if ((Math.Abs(cal_list[i].CoeffA[5]) > 0.0) ||
                                        (Math.Abs(cal_list[i].CoeffB[5]) > 0.0) ||
                                        (Math.Abs(cal_list[i].CoeffC[5]) > 0.0) ||
                                        (Math.Abs(cal_list[i].CoeffD[5]) > 0.0))
                                    {
                                        // The target is slot 0 for Native_MK3_Water or CalType 3,
                                        // and otherwise the sensor's UnscaledType, used here
                                        // without a range check.
                                        if ((Sens.CustomConfigs == Sensor.SensorConfig.Native_MK3_Water) ||
                                            (cal_list[i].CalType == 3))
                                        {
                                            cal_list[i].CalMode = 0;
                                        }
                                        else
                                        {
                                            cal_list[i].CalMode = Sens.UnscaledType;
                                        }
                                        // Example: UnscaledType 2 and CoeffA[5] = 1.5 give
                                        // CoeffA[2] = 1.5 and, after the zeroing below, CoeffA[5]
                                        // = 0. Whatever slot 2 held before is overwritten.
                                        cal_list[i].CoeffA[cal_list[i].CalMode] = cal_list[i].CoeffA[5];
                                        cal_list[i].CoeffB[cal_list[i].CalMode] = cal_list[i].CoeffB[5];
                                        cal_list[i].CoeffC[cal_list[i].CalMode] = cal_list[i].CoeffC[5];
                                        cal_list[i].CoeffD[cal_list[i].CalMode] = cal_list[i].CoeffD[5];

                                        // Slot 5 is cleared only when it was moved elsewhere.
                                        if (cal_list[i].CalMode != 5)
                                        {
                                            cal_list[i].CoeffA[5] = 0.0;
                                            cal_list[i].CoeffB[5] = 0.0;
                                            cal_list[i].CoeffC[5] = 0.0;
                                            cal_list[i].CoeffD[5] = 0.0;
                                        }

                                        if (PocketGUID.PocketGUID.CheckGUID(cal_list[i].CalGUID) == false)
                                        {
                                            cal_list[i].CalGUID = PocketGUID.PocketGUID.NewGuid().ToString();
                                        }
                                        // Each point's slot 5 reading moves to the same mode slot,
                                        // overwriting what that slot held, and slot 5 is cleared
                                        // unless it is that mode slot.
                                        foreach (_calpoint Pnt in cal_list[i].Points)
                                        {
                                            Pnt.Unscaled[cal_list[i].CalMode] = Pnt.Unscaled[5];
                                            if (cal_list[i].CalMode != 5) Pnt.Unscaled[5] = 0.0;
                                        }
                                        // CalRules 1 becomes 2 as part of this move. Any other
                                        // value is kept.
                                        if (cal_list[i].CalRules == 1)
                                        {
                                            cal_list[i].CalRules = 2;
                                        }
                                        // Saves only the entry that changed. The database file
                                        // save is left to the code that calls this method.
                                        ClassDatabase.EditCalibration(cal_list[i]);
                                    }
                                    break;
                                default:
                                    // For other configurations only the cached CalMode is set to
                                    // 5. No save is made here.
                                    cal_list[i].CalMode = 5;
                                    break;

                            }
                        }
                    }
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Locates the stored calibration matching the current sensor calibration
        /// </summary>
        /// <returns>Index of matching calibration, -1 if none found</returns>
        public static int FindCurrentCalibration(int CheckSensor)
        {
            Sensor Sens;
            int CalIndex;
            int Mode;
            int ValA, ValB, ValC, ValD;

            // CheckSensor indexes SensorList directly and is also used to filter by node, so it
            // must be a valid index.
            Sens = ClassGlobal.SensorList[CheckSensor];
            CalIndex = -1;

            //Match on calibration GUID first
            if ((sensorcal.CalGUID != null) && PocketGUID.PocketGUID.CheckGUID(sensorcal.CalGUID))
            {
                // With a valid GUID in sensorcal, every cached entry with that GUID matches
                // whatever its SensorNode, and the last match wins. The matched entry takes the
                // sensor's name in the cache only; nothing is saved.
                for (int i = 0; i < cal_list.Count; i++)
                {
                    if (sensorcal.CalGUID.Equals(cal_list[i].CalGUID))
                    {
                        CalIndex = i;
                        cal_list[i].CalName = sensorcal.CalName;
                    }
                }
            }

            //Otherwise match on coefficient values
            if (CalIndex < 0)
            {
                // Without a GUID match, this sensor's entries are compared by coefficients in each
                // entry's own CalMode slot. Sensor values are multiplied by 1000 and converted to
                // int. Stored values are first rounded to four decimals, so the match holds to
                // about 0.001.
                for (int i = 0; i < CalibrationsList.Count; i++)
                {
                    if ((CheckSensor + 1) == CalibrationsList[i].SensorNode)
                    {
                        Mode = CalibrationsList[i].CalMode;
                        // Example: sensor A of 1.2344 becomes 1234 and stored 1.23441 rounds to
                        // 1.2344, giving 1234, a match. A stored 1.2346 gives 1235, no match.
                        // Convert.ToInt32 rounds halves to even.
                        ValA = Convert.ToInt32(1000.0 * sensorcal.CoeffA[Mode]);
                        ValB = Convert.ToInt32(1000.0 * sensorcal.CoeffB[Mode]);
                        ValC = Convert.ToInt32(1000.0 * sensorcal.CoeffC[Mode]);
                        ValD = Convert.ToInt32(1000.0 * sensorcal.CoeffD[Mode]);
                        // A sensor whose four values all round to zero in that slot matches
                        // nothing, so an empty sensor calibration is never paired with an empty
                        // stored one.
                        if ((ValA != 0) || (ValB != 0) || (ValC != 0) || (ValD != 0))
                        {
                            // The try covers only the stored-side conversions. An overflow or bad
                            // slot index in the sensor-side conversions above reaches the caller.
                            try
                            {
                                if ((ValB == Convert.ToInt32(1000.0 * Math.Round(CalibrationsList[i].CoeffB[Mode], 4))) &&
                                    (ValC == Convert.ToInt32(1000.0 * Math.Round(CalibrationsList[i].CoeffC[Mode], 4))) &&
                                    (ValA == Convert.ToInt32(1000.0 * Math.Round(CalibrationsList[i].CoeffA[Mode], 4))) &&
                                    (ValD == Convert.ToInt32(1000.0 * Math.Round(CalibrationsList[i].CoeffD[Mode], 4))))
                                {
                                    // On a match sensorcal takes the stored mode, name, type and
                                    // GUID, and the stored point objects themselves rather than
                                    // copies. Later matches overwrite earlier ones, so the last
                                    // matching position is returned.
                                    CalIndex = i;
                                    sensorcal.CalMode = CalibrationsList[i].CalMode;
                                    sensorcal.CalName = CalibrationsList[i].CalName;
                                    sensorcal.CalType = CalibrationsList[i].CalType;
                                    sensorcal.CalGUID = CalibrationsList[i].CalGUID;
                                    sensorcal.Points.Clear();
                                    foreach (_calpoint Pnt in CalibrationsList[i].Points)
                                    {
                                        sensorcal.Points.Add(Pnt);
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                }
            }

            // Returns a position in cal_list, valid until the list is next rebuilt, or -1 when
            // neither pass matched.
            return (CalIndex);
        }

        /// <summary>
        /// Check if calibration is new, if so reads the sensor calibration points and creates a new calibration entry
        /// </summary>
        public static void CheckSensorCalibration(int CheckSensor)
        {
            bool CalExists;

            CalExists = false;
            // SensorList is indexed directly, so CheckSensor must be in range. A null slot does
            // nothing.
            if (ClassGlobal.SensorList[CheckSensor] != null)
            {
                switch (ClassGlobal.SensorList[CheckSensor].CustomConfigs)
                {
                    case Sensor.SensorConfig.Native_MK3_Water:
                    case Sensor.SensorConfig.Legacy_MultiCal_THA:
                    case Sensor.SensorConfig.Legacy_MultiCal_EC:
                    case Sensor.SensorConfig.Legacy_MK3_MultiCal:
                    case Sensor.SensorConfig.Native_MultiCal_THA:
                    case Sensor.SensorConfig.Native_MultiCal_EC:
                    case Sensor.SensorConfig.MK3_Native_MultiCal:
                    case Sensor.SensorConfig.MK3M_Native_MultiCal:
                    case Sensor.SensorConfig.Legacy_BR21_MultiCal:
                    case Sensor.SensorConfig.Native_BR_MultiCal:
                    case Sensor.SensorConfig.Hinged_Probe_MultiCal:
                        for (int i = 0; i < CalibrationsList.Count; i++)
                        {
                            if ((CheckSensor + 1) == CalibrationsList[i].SensorNode)
                            {
                                // string.Compare is case-sensitive and culture-sensitive. Two null
                                // GUIDs compare as equal and count as existing.
                                if (string.Compare(sensorcal.CalGUID, CalibrationsList[i].CalGUID) == 0)
                                {
                                    CalExists = true;
                                }
                            }
                        }
                        // A valid GUID on the sensor that matches none of its stored entries reads
                        // the points and creates a new entry from sensorcal. ReadSensorCalibration
                        // must therefore have filled sensorcal first.
                        if ((CalExists == false) && (PocketGUID.PocketGUID.CheckGUID(sensorcal.CalGUID)))
                        {
                            ReadSensorCalibrationPoints(CheckSensor);
                            // The new entry gets sensorcal's own arrays and point list, and its
                            // CalMode comes from ConfigSensor's configuration, not CheckSensor's.
                            // Tolerance is fixed at 0.5.
                            CreateCalibration(sensorcal.CalName, CheckSensor + 1, sensorcal.CalGUID, sensorcal.CalType, sensorcal.CalRules,
                                              sensorcal.CoeffA, sensorcal.CoeffB, sensorcal.CoeffC, sensorcal.CoeffD, 0.5, sensorcal.Points);
                            // Runs after CreateCalibration has already reloaded cal_list, so
                            // LoadCurrentCalibrations sees the new entry.
                            ClassGlobal.Calibrations.LoadCurrentCalibrations();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Change the node the calibrations are attached to
        /// </summary>
        public static void ChangeCalibrationsNode(int OldNode, int NewNode)
        {
            bool Changed;

            // Node values are a list index plus one, so moving from sensor index 2 to index 4
            // means OldNode 3 and NewNode 5.
            Changed = false;
            foreach (_cal Cal in cal_list)
            {
                if (Cal.SensorNode == OldNode)
                {
                    Cal.SensorNode = NewNode;
                    // Each moved entry is saved to the database as it changes, while the loop runs
                    // over the live cache.
                    ClassDatabase.EditCalibration(Cal);
                    Changed = true;
                }
            }
            if (Changed)
            {
                // Unlike CreateCalibration, this save runs on the calling thread, and only when at
                // least one entry moved.
                ClassDatabase.SaveCalibrations();
            }
        }

        /// <summary>
        /// Sorts out sensor coefficients relative to current mode
        /// </summary>
        public static void UpgradeSensorCalibration(int CurrentSensor, int CurrentCalibration)
        {
            Sensor Sens;

            if (CurrentSensor > -1)
            {
                Sens = ClassGlobal.SensorList[CurrentSensor];
            }
            else
            {
                Sens = null;
            }
            if (Sens != null)
            {
                // Only multi-calibration configurations are adjusted. Other configurations leave
                // sensorcal and the sensor untouched.
                switch (Sens.CustomConfigs)
                {
                    case Sensor.SensorConfig.Native_MK3_Water:
                    case Sensor.SensorConfig.Legacy_MultiCal_THA:
                    case Sensor.SensorConfig.Legacy_MultiCal_EC:
                    case Sensor.SensorConfig.Legacy_MK3_MultiCal:
                    case Sensor.SensorConfig.Native_MultiCal_THA:
                    case Sensor.SensorConfig.Native_MultiCal_EC:
                    case Sensor.SensorConfig.MK3_Native_MultiCal:
                    case Sensor.SensorConfig.MK3M_Native_MultiCal:
                    case Sensor.SensorConfig.Legacy_BR21_MultiCal:
                    case Sensor.SensorConfig.Native_BR_MultiCal:
                    case Sensor.SensorConfig.Hinged_Probe_MultiCal:
                        // CalMode follows the sensor's UnscaledType when it is 0 to 5, and 0
                        // otherwise.
                        if ((Sens.UnscaledType > -1) && (Sens.UnscaledType < 6))
                        {
                            sensorcal.CalMode = Sens.UnscaledType;
                        }
                        else
                        {
                            sensorcal.CalMode = 0;
                        }
                        //=====================================================
                        // Check output variables are consistent with mode
                        //=====================================================
                        switch (Sens.ConfigOutputVariable)
                        {
                            case 0:
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                            case 12:
                            case 13:
                                if ((Sens.ConfigOutputMode != 'F') && (Sens.ConfigOutputMode != 'A') && (Sens.ConfigOutputMode != 'V') && (Sens.ConfigOutputMode != 'E') && (Sens.ConfigOutputMode != 'I'))
                                {
                                    switch (sensorcal.CalMode)
                                    {
                                        case 0: Sens.ConfigOutputMode = 'F'; break;
                                        case 1: Sens.ConfigOutputMode = 'A'; break;
                                        case 2: Sens.ConfigOutputMode = 'V'; break;
                                        case 3: Sens.ConfigOutputMode = 'E'; break;
                                        case 4: Sens.ConfigOutputMode = 'I'; break;
                                        default: Sens.ConfigOutputMode = ' '; break;
                                    }
                                    // The write is queued with the variable number as its argument
                                    // and is not waited on.
                                    SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Write, Sensor.Parameter.ConfigOutput, Sens.ConfigOutputVariable.ToString());
                                }
                                break;
                        }
                        switch (Sens.ConfigOutput2Variable)
                        {
                            // The same check and write applied to the second output.
                            case 0:
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                            case 12:
                            case 13:
                                if ((Sens.ConfigOutput2Mode != 'F') && (Sens.ConfigOutput2Mode != 'A') && (Sens.ConfigOutput2Mode != 'V') && (Sens.ConfigOutput2Mode != 'E') && (Sens.ConfigOutput2Mode != 'I'))
                                {
                                    switch (sensorcal.CalMode)
                                    {
                                        case 0: Sens.ConfigOutput2Mode = 'F'; break;
                                        case 1: Sens.ConfigOutput2Mode = 'A'; break;
                                        case 2: Sens.ConfigOutput2Mode = 'V'; break;
                                        case 3: Sens.ConfigOutput2Mode = 'E'; break;
                                        case 4: Sens.ConfigOutput2Mode = 'I'; break;
                                        default: Sens.ConfigOutput2Mode = ' '; break;
                                    }
                                    SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Write, Sensor.Parameter.ConfigOutput2, Sens.ConfigOutput2Variable.ToString());
                                }
                                break;
                        }
                        //===================================================
                        // Fix unscaled display mode
                        //===================================================
                        switch (sensorcal.CalMode)
                        {
                            // Writes the unscaled type number for CalMode 0 to 4. CalMode 5 sends
                            // nothing.
                            case 0:
                                SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Write, Sensor.Parameter.UnscaledType, "0");
                                break;
                            case 1:
                                SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Write, Sensor.Parameter.UnscaledType, "1");
                                break;
                            case 2:
                                SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Write, Sensor.Parameter.UnscaledType, "2");
                                break;
                            case 3:
                                SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Write, Sensor.Parameter.UnscaledType, "3");
                                break;
                            case 4:
                                SensorComms.AddRequest(Sens, HydroLink.MessageType.HL80_Write, Sensor.Parameter.UnscaledType, "4");
                                break;
                        }
                        //===================================================
                        // Check calibration CalMode-5 setup
                        //===================================================
                        bool Write;
                        // For A, B and C separately, a slot 5 value larger than 0.0001 in
                        // magnitude moves into the CalMode slot when that slot is smaller than
                        // 0.0001, and slot 5 is cleared. D is never moved. With CalMode 5 the two
                        // tests exclude each other, so nothing moves.
                        Write = false;
                        if ((Math.Abs(sensorcal.CoeffA[5]) > 0.0001) && (Math.Abs(sensorcal.CoeffA[sensorcal.CalMode]) < 0.0001))
                        {
                            sensorcal.CoeffA[sensorcal.CalMode] = sensorcal.CoeffA[5];
                            sensorcal.CoeffA[5] = 0.0;
                            Write = true;
                        }
                        // Example: CalMode 1, CoeffB[5] = 2.0 and CoeffB[1] = 0 give CoeffB[1] =
                        // 2.0 and CoeffB[5] = 0, and Write becomes true.
                        if ((Math.Abs(sensorcal.CoeffB[5]) > 0.0001) && (Math.Abs(sensorcal.CoeffB[sensorcal.CalMode]) < 0.0001))
                        {
                            sensorcal.CoeffB[sensorcal.CalMode] = sensorcal.CoeffB[5];
                            sensorcal.CoeffB[5] = 0.0;
                            Write = true;
                        }
                        if ((Math.Abs(sensorcal.CoeffC[5]) > 0.0001) && (Math.Abs(sensorcal.CoeffC[sensorcal.CalMode]) < 0.0001))
                        {
                            sensorcal.CoeffC[sensorcal.CalMode] = sensorcal.CoeffC[5];
                            sensorcal.CoeffC[5] = 0.0;
                            Write = true;
                        }
                        // The sensor is written only when a coefficient moved. Both writers target
                        // ClassGlobal.ConfigSensor rather than CurrentSensor.
                        if (Write)
                        {
                            // With a valid cache position, the stored GUID and rules are copied
                            // into sensorcal and the points are written before the coefficients.
                            // Without one, only the coefficients are sent, with sensorcal's
                            // existing identity fields.
                            if ((CurrentCalibration > -1) && (CurrentCalibration < cal_list.Count))
                            {
                                sensorcal.CalGUID = cal_list[CurrentCalibration].CalGUID;
                                sensorcal.CalRules = cal_list[CurrentCalibration].CalRules;
                                WriteCalibrationPointsToSensor();
                            }
                            WriteCalibrationToSensor();
                        }
                        break;
                }
            }
        }
    }
}
