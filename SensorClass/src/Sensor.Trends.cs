/*
 * Exposes instrument parameters through pairs of methods on the partial Sensor class: temperature
 * extremes, the high temperature alarm, averaging and sensor status, autotrack value and
 * deviation, product type, log data, and the fast, slow and mixer trend series. Each immediate
 * method calls ReadSensorDouble, ReadSensorInt, ReadSensorString or WriteToSensor, stores the
 * answer in a per-instance cache field and returns it. Each overload that takes AddToQueue either
 * forwards to that immediate method or builds a SensorUpdate and appends it to the shared
 * taskqueue, returning a placeholder at once. Mode-aware autotrack and trend reads keep one cache
 * slot per mode, chosen through GetModeInt. The Reset methods fill the same caches as the matching
 * Read methods, so a cache holds whichever of the two ran last.
 */
namespace SensorClass
{
    using System;
    using System.IO.Ports;


    public partial class Sensor
    {

        #region Temperature




        /// <summary>
        /// Reads the temperature (Celcius) alarm high value.
        /// This may not reflect the user changing the value directly on 
        /// the instrument if the software does not poll the instrument.
        /// </summary>
        /// <remarks>
        /// added for MELVINIX
        /// </remarks>
        /// <returns>
        /// Temperature alarm high value Celcius.
        /// </returns>
        public double ReadMaterialTempAlarmHigh(bool AddToQueue)
        {
            // With AddToQueue false the call blocks on the instrument through the parameterless
            // overload and passes its value straight back; any other value of the flag queues the
            // request instead and returns without touching the instrument.
            if (AddToQueue == false)
            {
                return ReadMaterialTempAlarmHigh();
            }
            else
            {
                // SensorUpdate is a struct declared here without an initialiser, so the compiler
                // accepts passing newtask to taskqueue.Add only because every one of its fields is
                // assigned below; a field added to the struct must be set here and in every other
                // queued branch in this file.
                SensorUpdate newtask;
                // Reader is the message type paired with every queued read in this file; the
                // queued write overload further down uses Writer for this same parameter.
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                // ReturnValue holds no reading for a queued read; 0d makes the placeholder a
                // double, matching what this method returns.
                newtask.ReturnValue = 0d;
                newtask.SendParameter = Parameter.MATTEMPALARMHI;
                // 302 is the same parameter number the immediate write passes to WriteToSensor, so
                // the queued read and the write both address one instrument parameter.
                newtask.ParamNumber = 302;
                newtask.ExtraParameter = null;
                // The task is only appended; nothing here waits for it, so mattempalarmhi is not
                // changed by this branch.
                taskqueue.Add(newtask);
                // 0 is a placeholder, not a reading: a caller cannot tell it apart from a genuine
                // alarm limit of 0 degrees.
                return 0;
            }
        }







        /// <summary>
        /// Writes the temperature (Celcius) high alarm value.
        /// </summary>
        /// <remarks>
        /// added for MELVINIX
        ///
        /// </remarks>
        /// <returns>
        /// success or failure of the write.
        /// 0 = success
        /// -1 = failure
        /// </returns>
        public HS_STATUS WriteMaterialTempAlarmHigh(double Number)
        {
            // Only the SensorConfig values listed in the cases below may have this alarm written;
            // any other value of customconfigs reaches the default branch and fails without any
            // traffic to the instrument.
            switch (customconfigs)
            {
                case SensorConfig.HP04:
                case SensorConfig.HPXT2:
                case SensorConfig.HM08:
                case SensorConfig.HMXT:
                case SensorConfig.HMXT_EX:
                case SensorConfig.HT03:
                case SensorConfig.HPSE2:
                case SensorConfig.HPORB3:
                case SensorConfig.HITEMPMIX:
                case SensorConfig.HITEMPPROBE:
                case SensorConfig.UNSPECIFIED:
                    // WriteToSensor signals success with 0 and anything else counts as failure.
                    // Example: writing 55.5 to parameter 302 with a result of 0 stores 55.5 in
                    // mattempalarmhi and yields HS_SUCCESS; a result of -1 yields HS_FAIL.
                    if (WriteToSensor(302, Number) == 0)
                    {
                        // The cache is updated only after the instrument accepts the value, so a
                        // failed write leaves mattempalarmhi at its previous value and later reads
                        // of the cache still match the instrument.
                        mattempalarmhi = Number;
                        return HS_STATUS.HS_SUCCESS;
                    }
                    else
                    {
                        // Failure returns at once; there is no retry, so a caller wanting another
                        // attempt has to call again.
                        return HS_STATUS.HS_FAIL;
                    }
                // Configurations missing from the case list, including any new SensorConfig value
                // that is not added there, land here and get HS_FAIL before anything is sent.
                default:
                    return HS_STATUS.HS_FAIL;
            }
        }

        /// <summary>
        /// Writes the temperature (Celcius) high alarm value.
        /// </summary>
        /// <param name="Number">an int value in Celcius for the high alarm</param>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <remarks>
        /// added for MELVINIX
        ///
        /// </remarks>
        /// <returns>
        /// success or failure of the write.
        /// </returns>
        public HS_STATUS WriteMaterialTempAlarmHigh(double Number, bool AddToQueue)
        {
            // A false flag routes through the immediate overload and so through its configuration
            // switch; the queued branch below performs no configuration check of its own.
            if (AddToQueue == false)
            {
                return WriteMaterialTempAlarmHigh(Number);
            }
            else
            {
                // Same struct rule as the queued reads: all five fields must be assigned before
                // the task can be added.
                SensorUpdate newtask;
                // Writer is the only message type used for a queued request in this file; the
                // value to send travels in ReturnValue, while ExtraParameter stays null.
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Writer;
                // For this write the field holds the requested value, not a placeholder; for
                // example a queued 55.5 is the number meant for parameter 302.
                newtask.ReturnValue = Number;
                newtask.SendParameter = Parameter.MATTEMPALARMHI;
                // 302 matches the number the immediate path hands to WriteToSensor, so both routes
                // target the same instrument parameter.
                newtask.ParamNumber = 302;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // HS_SUCCESS here only means the task was appended; the instrument has not been
                // contacted and mattempalarmhi keeps its old value, because this branch never
                // assigns it.
                return HS_STATUS.HS_SUCCESS;
            }
        }


        /// <summary>
        /// Retrieves the minimum temperature detected since instrument power
        /// up or since last reset.
        /// </summary>
        /// <returns>minimum temperature detected since instrument power
        /// up or since last reset.</returns>
        public double ReadMinimumTemperature()
        {
            // 42 is passed as a raw parameter number rather than a Parameter value; the queued
            // overload records the same 42 in ParamNumber. Every call overwrites the mintemp cache
            // with the fresh reading.
            mintemp = ReadSensorDouble(42);
            return mintemp;
        }

        /// <summary>
        /// Adds minimum temperature detected since instrument power
        /// up or since last reset to the command queue.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>0 cannot be retrieved from the instrument in this call.</returns>
        public double ReadMinimumTemperature(bool AddToQueue)
        {
            // False reads the minimum now and returns it; true only queues a request and returns 0
            // without contacting the instrument.
            if (AddToQueue == false)
            {
                return ReadMinimumTemperature();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = 0;
                // SendParameter names MINTEMP while the immediate read uses the bare number;
                // ParamNumber below holds that same 42, so the entry describes the parameter both
                // ways.
                newtask.SendParameter = Parameter.MINTEMP;
                newtask.ParamNumber = 42;
                newtask.ExtraParameter = null;
                // Appending does not update mintemp, so the cache keeps whatever the last
                // immediate read stored.
                taskqueue.Add(newtask);
                // 0 cannot be told apart from a real minimum of 0 degrees, so a queued caller
                // should not treat it as a measurement.
                return 0;
            }
        }

        /// <summary>
        /// Retrieves the maximum temperature detected since instrument power
        /// up or since last reset.
        /// </summary>
        /// <returns>maximum temperature detected since instrument power
        /// up or since last reset.</returns>
        public double ReadMaximumTemperature()
        {
            // Same pattern as the minimum with parameter 43; the result replaces maxtemp on every
            // call and is then returned from that field.
            maxtemp = ReadSensorDouble(43);
            return maxtemp;
        }

        /// <summary>
        /// Adds maximum temperature detected since instrument power
        /// up or since last reset to the command queue.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>0 cannot be retrieved from the instrument in this call.</returns>
        public double ReadMaximumTemperature(bool AddToQueue)
        {
            // False reads the maximum at once; true returns 0 and leaves the reading to whoever
            // processes taskqueue.
            if (AddToQueue == false)
            {
                return ReadMaximumTemperature();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = 0;
                // MAXTEMP here pairs with ParamNumber 43, the number the immediate read passes to
                // ReadSensorDouble.
                newtask.SendParameter = Parameter.MAXTEMP;
                newtask.ParamNumber = 43;
                newtask.ExtraParameter = null;
                // Nothing awaits the task, so maxtemp is unchanged by this branch.
                taskqueue.Add(newtask);
                // The 0 returned here is only a placeholder and carries no temperature.
                return 0;
            }
        }
        #endregion Temperature


        #region Additional Parameters
        /// <summary>
        /// Retrieves the averaging status value.
        /// <para />
        /// Averaging status is defined as:
        /// <para />
        /// 0 - Fast Pointer Probe
        /// <para />
        /// 1 - Slow Pointer Probe
        /// <para />
        /// 2 - Convey Minimum
        /// <para />
        /// 3 - Mixer Minimum
        /// </summary>
        /// <returns>averaging status.</returns>
        public int ReadAveragingStatus()
        {
            // ReadSensorInt is given parameter number 68; the result
            // overwrites averagingstatus. The summary lists codes 0 to 3, but the code stores and
            // returns any int the instrument sends without checking that range.
            averagingstatus = ReadSensorInt(68);
            return averagingstatus;
        }

        /// <summary>
        /// Adds averaging status value retrieval to the command queue.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>0 cannot be retrieved from the instrument in this call.</returns>
        public int ReadAveragingStatus(bool AddToQueue)
        {
            // False gives the live status from the immediate read; true queues the request and
            // returns 0, which is also a valid status code, so the placeholder cannot be told
            // apart from a real answer.
            if (AddToQueue == false)
            {
                return ReadAveragingStatus();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = 0;
                newtask.SendParameter = Parameter.AVERAGINGSTATUS;
                // 68 is the number recorded for AVERAGINGSTATUS in the queue entry, the same
                // number the immediate read sends.
                newtask.ParamNumber = 68;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // Returning 0 here does not change averagingstatus.
                return 0;
            }
        }

        /// <summary>
        /// Retrieves the sensor status value.
        /// </summary>
        /// <returns>sensor status.</returns>
        public String ReadSensorStatus()
        {
            // String.Copy gives sensorstatus its own string instance; if ReadSensorString ever
            // returned null, String.Copy would throw ArgumentNullException before the assignment,
            // so the cache would keep its previous value.
            sensorstatus = String.Copy(ReadSensorString(69));
            return sensorstatus;
        }

        /// <summary>
        /// Adds sensor status value retrieval to the command queue.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        public String ReadSensorStatus(bool AddToQueue)
        {
            // False reads the status text now; true only queues a request and returns an empty
            // string.
            if (AddToQueue == false)
            {
                return ReadSensorStatus();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                // Status is text, so the placeholder is an empty string rather than a number.
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.SENSORSTATUS;
                newtask.ParamNumber = 69;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // An empty string is the only result of a queued call and says nothing about the
                // instrument's real status.
                return "";
            }
        }

        /// <summary>
        /// Retrieves the autotrack value.  Only used for AG and NH3/NH4 instruments.  Other instrument
        /// sensor response is undefined.
        /// </summary>
        /// <returns>autotrack value.</returns>
        public double ReadAutotrackValue()
        {
            // Without a mode argument, Constants.NULLCHAR is sent as the mode, so this overload
            // shares the char overload's code path and whichever cache slot GetModeInt gives for
            // that character.
            return ReadAutotrackValue(Constants.NULLCHAR);
        }

        /// <summary>
        /// Retrieves the autotrack value.  Only used for AG and NH3/NH4 instruments.  Other instrument
        /// sensor response is undefined.
        /// </summary>
        /// <param name="Mode">Mode can be 'S' for slow trend, 'F' for fast trend, 'C' for convey, or 'M' for mixer</param>
        /// <returns>autotrack value.</returns>
        public double ReadAutotrackValue(char Mode)
        {
            // GetModeInt turns Mode into an index into autotrackvalue; the reading is stored in
            // that slot and then returned from it, so each mode keeps its own last value. Example:
            // Mode 'S' updates only the slot for 'S', leaving the slots for 'F', 'C' and 'M'
            // untouched.
            autotrackvalue[GetModeInt(Mode)] = ReadSensorDouble(71, Mode);
            return autotrackvalue[GetModeInt(Mode)];
        }

        /// <summary>
        /// Adds autotrack value retrieval to the command queue. Only used for AG and NH3/NH4 instruments.
        /// Other instrument sensor response is undefined.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>0 cannot be retrieved from the instrument in this call.</returns>
        public double ReadAutotrackValue(bool AddToQueue)
        {
            // Forwards with Constants.NULLCHAR so the no-mode request goes through the same branch
            // logic as the mode-aware one.
            return ReadAutotrackValue(AddToQueue, Constants.NULLCHAR);
        }

        /// <summary>
        /// Adds autotrack value retrieval to the command queue. Only used for AG and NH3/NH4 instruments.
        /// Other instrument sensor response is undefined.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <param name="Mode">Mode can be 'S' for slow trend, 'F' for fast trend, 'C' for convey, or 'M' for mixer</param>
        /// <returns>0 cannot be retrieved from the instrument in this call.</returns>
        public double ReadAutotrackValue(bool AddToQueue, char Mode)
        {
            // False performs the mode-specific read and fills the matching slot of autotrackvalue;
            // true queues it instead.
            if (AddToQueue == false)
            {
                return ReadAutotrackValue(Mode);
            }
            else
            {
                SensorUpdate newtask;
                // As with the other reads, the message type marks this entry as a read.
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                // 0d keeps the placeholder typed as a double, matching the method's return type.
                newtask.ReturnValue = 0d;
                newtask.SendParameter = Parameter.AUTOTRACKVALUE;
                // 71 is the number stored for AUTOTRACKVALUE in the queue entry, the same number
                // the immediate path sends.
                newtask.ParamNumber = 71;
                // Unlike the queued trend reads further down, this entry keeps the mode:
                // Mode.ToString() turns the char into a one-character string, so 'F' becomes "F";
                // the no-mode overload puts Constants.NULLCHAR there as a one-character string.
                newtask.ExtraParameter = Mode.ToString();
                taskqueue.Add(newtask);
                // The 0 returned is a placeholder; the autotrackvalue slot for this mode is not
                // touched.
                return 0;
            }
        }

        /// <summary>
        /// Retrieves the autotrack deviation.  Only used for AG and NH3/NH4 instruments.  Other instrument
        /// sensor response is undefined.
        /// </summary>
        /// <returns>autotrack deviation.</returns>
        public double ReadAutotrackDeviation()
        {
            // No mode given, so Constants.NULLCHAR is used and the result lands in the slot
            // GetModeInt assigns to that character.
            return ReadAutotrackDeviation(Constants.NULLCHAR);
        }

        /// <summary>
        /// Retrieves the autotrack deviation.  Only used for AG and NH3/NH4 instruments.  Other instrument
        /// sensor response is undefined.
        /// </summary>
        /// <param name="Mode">Mode can be 'S' for slow trend, 'F' for fast trend, 'C' for convey, or 'M' for mixer</param>
        /// <returns>autotrack deviation.</returns>
        public double ReadAutotrackDeviation(char Mode)
        {
            // Same slot scheme as the autotrack value but in the separate autotrackdeviation
            // array, so a value read and a deviation read for one mode never overwrite each other.
            autotrackdeviation[GetModeInt(Mode)] = ReadSensorDouble(72, Mode);
            return autotrackdeviation[GetModeInt(Mode)];
        }


        /// <summary>
        /// Adds autotrack deviation retrieval to the command queue.  Only used for AG and NH3/NH4 instruments.
        /// Other instrument sensor response is undefined.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <remarks>
        /// added for SCC
        /// </remarks>
        /// <returns>0 cannot be retrieved from the instrument in this call.</returns>
        public double ReadAutotrackDeviation(bool AddToQueue)
        {
            // Forwards with Constants.NULLCHAR, keeping the queued and immediate no-mode variants
            // on one path.
            return ReadAutotrackDeviation(AddToQueue, Constants.NULLCHAR);
        }


        /// <summary>
        /// Adds autotrack deviation retrieval to the command queue.  Only used for AG and NH3/NH4 instruments.
        /// Other instrument sensor response is undefined.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <param name="Mode">Mode can be 'S' for slow trend, 'F' for fast trend, 'C' for convey, or 'M' for mixer</param>
        /// <remarks>
        /// added for SCC
        /// </remarks>
        /// <returns>0 cannot be retrieved from the instrument in this call.</returns>
        public double ReadAutotrackDeviation(bool AddToQueue, char Mode)
        {
            // False reads the deviation for Mode now; true queues a read tagged with that mode.
            if (AddToQueue == false)
            {
                return ReadAutotrackDeviation(Mode);
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                // A double placeholder, consistent with the double this method returns.
                newtask.ReturnValue = 0d;
                newtask.SendParameter = Parameter.AUTOTRACKDEVIATION;
                // 72 pairs with AUTOTRACKDEVIATION in the entry, as it does in the immediate
                // read.
                newtask.ParamNumber = 72;
                // The mode is carried as a one-character string, so the entry records which mode
                // was asked for.
                newtask.ExtraParameter = Mode.ToString();
                taskqueue.Add(newtask);
                // Returns 0 at once; the autotrackdeviation cache is unchanged by this branch.
                return 0;
            }
        }

        /// <summary>
        /// Retrieves the sensor log data.
        /// </summary>
        /// <returns>sensor log data.</returns>
        public String ReadLogData()
        {
            // The whole log comes back as one string; String.Copy gives logdata its own instance,
            // and a null from ReadSensorString would make String.Copy throw ArgumentNullException.
            logdata = String.Copy(ReadSensorString(73));
            return logdata;
        }

        /// <summary>
        /// Adds sensor log data retrieval to the command queue.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        public String ReadLogData(bool AddToQueue)
        {
            // False fetches the log now; true queues the request and returns an empty string,
            // which cannot be told apart from an empty log.
            if (AddToQueue == false)
            {
                return ReadLogData();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.LOGDATA;
                // 73 is the number recorded for LOGDATA in the queue entry.
                newtask.ParamNumber = 73;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // The empty string is a placeholder; logdata keeps its previous content.
                return "";
            }
        }

        /// <summary>
        /// Retrieves the sensor product type code.
        /// </summary>
        /// <returns>sensor product type code.</returns>
        /// <remarks>
        /// value 32768 for HydroSence
        /// value 32769 for Feedometer
        /// value 32771 for Armourview
        /// </remarks>
        public int ReadSensorType()
        {
            // producttype is cached exactly as returned; the remarks list three codes, but any int
            // from the instrument is stored and returned without being checked against them.
            producttype = ReadSensorInt(78);
            return producttype;
        }

        /// <summary>
        /// Adds sensor product type code retrieval to the command queue.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>0 cannot be retrieved from the instrument in this call.</returns>
        public int ReadSensorType(bool AddToQueue)
        {
            // False reads the product type code now; true queues the read and returns 0, which is
            // not one of the codes listed in the remarks.
            if (AddToQueue == false)
            {
                return ReadSensorType();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = 0;
                newtask.SendParameter = Parameter.PRODUCTTYPE;
                // 78 is the number stored for PRODUCTTYPE in the queue entry.
                newtask.ParamNumber = 78;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // Returning 0 leaves producttype unchanged.
                return 0;
            }
        }


        #region Trends




        /// <summary>
        /// Retrieves the unscaled fast trend raw series. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>fast trend unscaled raw string.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ReadFastTrendRawUnscaled()
        {
            // Sends Constants.NULLCHAR as the mode, so the no-mode read fills whichever slot of
            // fasttrendrawunscaled GetModeInt gives for that character.
            return ReadFastTrendRawUnscaled(Constants.NULLCHAR);
        }


        /// <summary>
        /// Retrieves the unscaled fast trend raw series. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="Mode">Mode can be 'S' for slow trend, 'F' for fast trend, 'C' for convey, or 'M' for mixer</param>
        /// <returns>fast trend unscaled raw string.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ReadFastTrendRawUnscaled(char Mode)
        {
            // The series comes back as one string; it is copied into the per-mode slot of
            // fasttrendrawunscaled and returned from that slot. ResetFastTrendRawUnscaled writes
            // the same slot, so the cache holds whichever of the two ran last.
            fasttrendrawunscaled[GetModeInt(Mode)] = String.Copy(ReadSensorString(80, Mode));
            return fasttrendrawunscaled[GetModeInt(Mode)];
        }

        /// <summary>
        /// Adds unscaled fast trend raw series to the command queue. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ReadFastTrendRawUnscaled(bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                // False takes the no-mode immediate path; there is no queued overload that accepts
                // a mode for this series.
                return ReadFastTrendRawUnscaled();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.FASTTRENDRAWUNSCALED;
                // 80 distinguishes this plain queued read; the reset variant uses the same
                // Parameter value with a different ParamNumber.
                newtask.ParamNumber = 80;
                // ExtraParameter is null, so unlike the queued autotrack reads this entry records
                // no mode.
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // The empty string is only a placeholder; no slot of fasttrendrawunscaled is
                // updated here.
                return "";
            }
        }

        #region additional overloads

        /// <summary>
        /// Retrieves the unscaled fast trend raw series. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// This "2" version is for data returned by sensor numbers 4 and above – canopy, pasture, NH3/NH4
        /// </summary>
        /// <returns>fast trend unscaled raw string.</returns>
        /// <remarks>
        /// added for BrateRel
        ///
        /// added for HMXT/HMXT-EX
        /// </remarks>
        public String ReadFastTrendRawUnscaled2()
        {
            // The "2" variant takes no mode: the result goes into the single fasttrendrawunscaled2
            // field rather than a per-mode array slot, and ResetFastTrendRawUnscaled2 shares that
            // same field.
            fasttrendrawunscaled2 = String.Copy(ReadSensorString(96));  // this is for sensor numbers 4 and above – canopy, pasture, NH3/NH4
            return fasttrendrawunscaled2;
        }


        /// <summary>
        /// Adds unscaled fast trend raw series to the command queue. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// This "2" version is for data returned by sensor numbers 4 and above – canopy, pasture, NH3/NH4
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// added for BrateRel
        ///
        /// added for HMXT/HMXT-EX
        /// </remarks>
        public String ReadFastTrendRawUnscaled2(bool AddToQueue)
        {
            // False reads the second series now; true queues it and returns an empty string.
            if (AddToQueue == false)
            {
                return ReadFastTrendRawUnscaled2();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.FASTTRENDRAWUNSCALED2;
                // FASTTRENDRAWUNSCALED2 is paired with 96 here; the reset "2" variant queues the
                // same Parameter value under 117.
                newtask.ParamNumber = 96;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // fasttrendrawunscaled2 keeps its previous value when the read is only queued.
                return "";
            }
        }
        #endregion additional overloads







        /// <summary>
        /// Retrieves the fast trend raw moisture value series. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>fast trend raw moisture string.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ReadFastTrendRawMoisture()
        {
            // Delegates with Constants.NULLCHAR, so the no-mode read uses the same cache array as
            // the mode-aware one.
            return ReadFastTrendRawMoisture(Constants.NULLCHAR);
        }

        /// <summary>
        /// Retrieves the fast trend raw moisture value series. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="Mode">Mode can be 'S' for slow trend, 'F' for fast trend, 'C' for convey, or 'M' for mixer</param>
        /// <returns>fast trend raw moisture string.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ReadFastTrendRawMoisture(char Mode)
        {
            // The moisture series is stored per mode in fasttrendrawmoisture, separate from the
            // unscaled raw array, so moisture and unscaled reads never overwrite one another.
            fasttrendrawmoisture[GetModeInt(Mode)] = String.Copy(ReadSensorString(81, Mode));
            return fasttrendrawmoisture[GetModeInt(Mode)];
        }

        /// <summary>
        /// Adds fast trend raw moisture value series to the command queue. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ReadFastTrendRawMoisture(bool AddToQueue)
        {
            // False reads the no-mode series now; true queues a request without any mode.
            if (AddToQueue == false)
            {
                return ReadFastTrendRawMoisture();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.FASTTRENDRAWMOISTURE;
                // 81 is the number recorded for FASTTRENDRAWMOISTURE; the reset variant queues the
                // same Parameter value under 101.
                newtask.ParamNumber = 81;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // A placeholder only; the fasttrendrawmoisture slots are unchanged.
                return "";
            }
        }




        /// <summary>
        /// Retrieves the unscaled fast trend smoothed series. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>fast trend unscaled smoothed string.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ReadFastTrendSmoothUnscaled()
        {
            // Sends Constants.NULLCHAR as the mode, sharing the char overload's path and cache
            // array.
            return ReadFastTrendSmoothUnscaled(Constants.NULLCHAR);
        }

        /// <summary>
        /// Retrieves the unscaled fast trend smoothed series. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="Mode">Mode can be 'S' for slow trend, 'F' for fast trend, 'C' for convey, or 'M' for mixer</param>
        /// <returns>fast trend unscaled smoothed string.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ReadFastTrendSmoothUnscaled(char Mode)
        {
            // Stored in fasttrendsmoothunscaled at the slot GetModeInt gives for Mode and returned
            // from that slot, so repeated reads of different modes each keep their own last
            // string.
            fasttrendsmoothunscaled[GetModeInt(Mode)] = String.Copy(ReadSensorString(82, Mode));
            return fasttrendsmoothunscaled[GetModeInt(Mode)];
        }

        /// <summary>
        /// Adds unscaled fast trend smoothed series to the command queue. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ReadFastTrendSmoothUnscaled(bool AddToQueue)
        {
            // False performs the no-mode read now; true queues it and returns an empty string.
            if (AddToQueue == false)
            {
                return ReadFastTrendSmoothUnscaled();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.FASTTRENDSMOOTHUNSCALED;
                // 82 pairs with FASTTRENDSMOOTHUNSCALED; the reset variant uses the same Parameter
                // value under 102.
                newtask.ParamNumber = 82;
                // No mode is recorded for the queued request.
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                return "";
            }
        }

        #region additional overloads
        /// <summary>
        /// Retrieves the unscaled fast trend smoothed series. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// This "2" version is for data returned by sensor numbers 4 and above – canopy, pasture, NH3/NH4
        /// </summary>
        /// <returns>fast trend unscaled smoothed string.</returns>
        /// <remarks>
        /// added for BrateRel
        ///
        /// added for HMXT/HMXT-EX
        /// </remarks>
        public String ReadFastTrendSmoothUnscaled2()
        {
            // No mode here either: the single fasttrendsmoothunscaled2 field holds the result, and
            // ResetFastTrendSmoothUnscaled2 writes that same field.
            fasttrendsmoothunscaled2 = String.Copy(ReadSensorString(97));  // this is for sensor numbers 4 and above – canopy, pasture, NH3/NH4
            return fasttrendsmoothunscaled2;
        }

        /// <summary>
        /// Adds unscaled fast trend smoothed series to the command queue. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// This "2" version is for data returned by sensor numbers 4 and above – canopy, pasture, NH3/NH4
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// added for BrateRel
        ///
        /// added for HMXT/HMXT-EX
        /// </remarks>
        public String ReadFastTrendSmoothUnscaled2(bool AddToQueue)
        {
            // False reads the second smoothed series now; true queues it.
            if (AddToQueue == false)
            {
                return ReadFastTrendSmoothUnscaled2();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.FASTTRENDSMOOTHUNSCALED2;
                // 97 is the number recorded for this "2" series; the reset variant queues it under
                // 118.
                newtask.ParamNumber = 97;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // Returning an empty string leaves fasttrendsmoothunscaled2 unchanged.
                return "";
            }
        }
        #endregion additional overloads



        /// <summary>
        /// Retrieves the fast trend smoothed moisture value series. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>fast trend smoothed moisture string.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ReadFastTrendSmoothMoisture()
        {
            // Delegates with Constants.NULLCHAR so the no-mode read lands in that character's slot
            // of fasttrendsmoothmoisture.
            return ReadFastTrendSmoothMoisture(Constants.NULLCHAR);
        }

        /// <summary>
        /// Retrieves the fast trend smoothed moisture value series. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="Mode">Mode can be 'S' for slow trend, 'F' for fast trend, 'C' for convey, or 'M' for mixer</param>
        /// <returns>fast trend smoothed moisture string.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ReadFastTrendSmoothMoisture(char Mode)
        {
            // The smoothed moisture series is copied into its per-mode slot and returned from it;
            // ResetFastTrendSmoothMoisture fills the same array.
            fasttrendsmoothmoisture[GetModeInt(Mode)] = String.Copy(ReadSensorString(83, Mode));
            return fasttrendsmoothmoisture[GetModeInt(Mode)];
        }

        /// <summary>
        /// Adds fast trend smoothed moisture value series to the command queue. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ReadFastTrendSmoothMoisture(bool AddToQueue)
        {
            // False reads the no-mode series at once; true queues a request carrying no mode.
            if (AddToQueue == false)
            {
                return ReadFastTrendSmoothMoisture();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.FASTTRENDSMOOTHMOISTURE;
                // 83 pairs with FASTTRENDSMOOTHMOISTURE here; the reset variant uses 103 with the
                // same Parameter value.
                newtask.ParamNumber = 83;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // The placeholder is an empty string; no cache slot changes.
                return "";
            }
        }




        /// <summary>
        /// Retrieves the unscaled fast trend average series. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>fast trend unscaled average string.</returns>
        /// <remarks>
        /// added for SCC
        /// </remarks>
        public String ReadFastTrendAverageUnscaled()
        {
            // Delegates with Constants.NULLCHAR, so this read shares the mode-aware overload's
            // cache array.
            return ReadFastTrendAverageUnscaled(Constants.NULLCHAR);
        }

        /// <summary>
        /// Retrieves the unscaled fast trend average series. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="Mode">Mode can be 'S' for slow trend, 'F' for fast trend, 'C' for convey, or 'M' for mixer</param>
        /// <returns>fast trend unscaled average string.</returns>
        /// <remarks>
        /// added for SCC
        /// </remarks>
        public String ReadFastTrendAverageUnscaled(char Mode)
        {
            // The average series is stored per mode in fasttrendaverageunscaled and returned from
            // that slot, so each mode's last average stays available until that mode is read
            // again.
            fasttrendaverageunscaled[GetModeInt(Mode)] = String.Copy(ReadSensorString(84, Mode));
            return fasttrendaverageunscaled[GetModeInt(Mode)];
        }

        /// <summary>
        /// Adds unscaled fast trend average series to the command queue. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// added for SCC
        /// </remarks>
        public String ReadFastTrendAverageUnscaled(bool AddToQueue)
        {
            // False reads now through the no-mode path; true queues a request carrying no mode.
            if (AddToQueue == false)
            {
                return ReadFastTrendAverageUnscaled();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.FASTTRENDAVERAGEUNSCALED;
                // 84 is the number recorded for FASTTRENDAVERAGEUNSCALED; the reset variant queues
                // it under 104.
                newtask.ParamNumber = 84;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // Only a placeholder; fasttrendaverageunscaled keeps its contents.
                return "";
            }
        }

        /// <summary>
        /// Retrieves the fast trend average moisture value series. 
        /// Used for HydroSense and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>fast trend average moisture string.</returns>
        /// <remarks>
        /// not available for SCC
        /// </remarks>
        public String ReadFastTrendAverageMoisture()
        {
            // Delegates with Constants.NULLCHAR, so the result goes into that character's slot of
            // fasttrendaveragemoisture.
            return ReadFastTrendAverageMoisture(Constants.NULLCHAR);
        }

        /// <summary>
        /// Retrieves the fast trend average moisture value series. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="Mode">Mode can be 'S' for slow trend, 'F' for fast trend, 'C' for convey, or 'M' for mixer</param>
        /// <returns>fast trend average moisture string.</returns>
        /// <remarks>
        /// not available for SCC
        /// </remarks>
        public String ReadFastTrendAverageMoisture(char Mode)
        {
            // The average moisture series is copied into its per-mode slot and returned from
            // there; ResetFastTrendAverageMoisture shares this array.
            fasttrendaveragemoisture[GetModeInt(Mode)] = String.Copy(ReadSensorString(85, Mode));
            return fasttrendaveragemoisture[GetModeInt(Mode)];
        }

        /// <summary>
        /// Adds fast trend average moisture value series to the command queue. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// not available for SCC
        /// </remarks>
        public String ReadFastTrendAverageMoisture(bool AddToQueue)
        {
            // False reads the no-mode series now; true queues it and returns an empty string.
            if (AddToQueue == false)
            {
                return ReadFastTrendAverageMoisture();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.FASTTRENDAVERAGEMOISTURE;
                // 85 pairs with FASTTRENDAVERAGEMOISTURE; the reset variant uses 105 with the same
                // Parameter value.
                newtask.ParamNumber = 85;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // No cache is touched by the queued branch.
                return "";
            }
        }



        /// <summary>
        /// Retrieves the unscaled slow trend raw series. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>slow trend unscaled raw string.</returns>
        /// <remarks>
        /// Not available for SCC
        ///
        /// Available for BrateRel.
        /// </remarks>
        public String ReadSlowTrendRawUnscaled()
        {
            // Slow trends take no mode: the single slowtrendrawunscaled field receives the copied
            // string, and ResetSlowTrendRawUnscaled overwrites that same field.
            slowtrendrawunscaled = String.Copy(ReadSensorString(86));
            return slowtrendrawunscaled;
        }

        /// <summary>
        /// Adds unscaled slow trend raw series to the command queue. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// Not available for SCC
        ///
        /// Available for BrateRel.
        /// </remarks>
        public String ReadSlowTrendRawUnscaled(bool AddToQueue)
        {
            // False reads the slow raw series now; true queues it and returns an empty string.
            if (AddToQueue == false)
            {
                return ReadSlowTrendRawUnscaled();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.SLOWTRENDRAWUNSCALED;
                // 86 is recorded for SLOWTRENDRAWUNSCALED; the reset variant queues the same
                // Parameter value under 106.
                newtask.ParamNumber = 86;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // slowtrendrawunscaled stays as it was when the read is only queued.
                return "";
            }
        }

        /// <summary>
        /// Retrieves the slow trend raw moisture value series. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>slow trend raw moisture string.</returns>
        /// <remarks>
        /// Not available for SCC.
        ///
        /// Available for BrateRel
        /// </remarks>
        public String ReadSlowTrendRawMoisture()
        {
            // Stored in the single slowtrendrawmoisture field, which ResetSlowTrendRawMoisture
            // also fills, so the field reflects whichever call ran last.
            slowtrendrawmoisture = String.Copy(ReadSensorString(87));
            return slowtrendrawmoisture;
        }

        /// <summary>
        /// Adds slow trend raw moisture value series to the command queue. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// Not available for SCC
        ///
        /// Available for BrateRel.
        /// </remarks>
        public String ReadSlowTrendRawMoisture(bool AddToQueue)
        {
            // False reads now; true queues and returns the empty-string placeholder.
            if (AddToQueue == false)
            {
                return ReadSlowTrendRawMoisture();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.SLOWTRENDRAWMOISTURE;
                // 87 pairs with SLOWTRENDRAWMOISTURE; the reset variant uses 107.
                newtask.ParamNumber = 87;
                newtask.ExtraParameter = null;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // The empty string returned carries no data and the cache is unchanged.
                return "";
            }
        }




        /// <summary>
        /// Retrieves the unscaled slow trend smoothed series. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>slow trend unscaled smoothed string.</returns>
        /// <remarks>
        /// Not available for SCC
        ///
        /// Available for BrateRel
        /// </remarks>
        public String ReadSlowTrendSmoothUnscaled()
        {
            // Copied into the single slowtrendsmoothunscaled field, which
            // ResetSlowTrendSmoothUnscaled shares.
            slowtrendsmoothunscaled = String.Copy(ReadSensorString(88));
            return slowtrendsmoothunscaled;
        }

        /// <summary>
        /// Adds unscaled slow trend smoothed series to the command queue. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// Not available for SCC
        ///
        /// Available for BrateRel
        /// </remarks>
        public String ReadSlowTrendSmoothUnscaled(bool AddToQueue)
        {
            // False reads the smoothed slow series now; true queues the request.
            if (AddToQueue == false)
            {
                return ReadSlowTrendSmoothUnscaled();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.SLOWTRENDSMOOTHUNSCALED;
                // 88 is the number recorded for SLOWTRENDSMOOTHUNSCALED in this queued read.
                newtask.ParamNumber = 88;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // Placeholder only; slowtrendsmoothunscaled is not assigned here.
                return "";
            }
        }

        /// <summary>
        /// Retrieves the slow trend smoothed moisture value series. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>slow trend smoothed moisture string.</returns>
        /// <remarks>
        /// Not available for SCC
        ///
        /// Available for BrateRel
        /// </remarks>
        public String ReadSlowTrendSmoothMoisture()
        {
            // Stored in slowtrendsmoothmoisture, the same field ResetSlowTrendSmoothMoisture
            // fills.
            slowtrendsmoothmoisture = String.Copy(ReadSensorString(89));
            return slowtrendsmoothmoisture;
        }

        /// <summary>
        /// Adds slow trend smoothed moisture value series to the command queue. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// Not available for SCC
        ///
        /// Available for BrateRel
        /// </remarks>
        public String ReadSlowTrendSmoothMoisture(bool AddToQueue)
        {
            // False reads now; true queues the request and returns an empty string.
            if (AddToQueue == false)
            {
                return ReadSlowTrendSmoothMoisture();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.SLOWTRENDSMOOTHMOISTURE;
                // 89 pairs with SLOWTRENDSMOOTHMOISTURE; the reset variant uses the same Parameter
                // value under 109.
                newtask.ParamNumber = 89;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // The cache keeps its old value on this branch.
                return "";
            }
        }




        /// <summary>
        /// Retrieves the unscaled slow trend average series. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>slow trend unscaled average string.</returns>
        /// <remarks>
        /// added for SCC
        /// </remarks>
        public String ReadSlowTrendAverageUnscaled()
        {
            // Copied into the single slowtrendaverageunscaled field, shared with
            // ResetSlowTrendAverageUnscaled.
            slowtrendaverageunscaled = String.Copy(ReadSensorString(90));
            return slowtrendaverageunscaled;
        }

        /// <summary>
        /// Adds unscaled slow trend average series to the command queue. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// </summary>
        /// <remarks>
        /// added for SCC
        /// </remarks>
        public String ReadSlowTrendAverageUnscaled(bool AddToQueue)
        {
            // False reads the slow average now; true queues it.
            if (AddToQueue == false)
            {
                return ReadSlowTrendAverageUnscaled();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.SLOWTRENDAVERAGEUNSCALED;
                // 90 is recorded for SLOWTRENDAVERAGEUNSCALED; the reset variant queues the same
                // Parameter value under 110.
                newtask.ParamNumber = 90;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // Returning an empty string does not touch slowtrendaverageunscaled.
                return "";
            }
        }

        /// <summary>
        /// Retrieves the slow trend average moisture value series. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>slow trend average moisture string.</returns>
        /// <remarks>
        /// not available for SCC
        /// </remarks>
        public String ReadSlowTrendAverageMoisture()
        {
            // Stored in slowtrendaveragemoisture, the field ResetSlowTrendAverageMoisture also
            // overwrites.
            slowtrendaveragemoisture = String.Copy(ReadSensorString(91));
            return slowtrendaveragemoisture;
        }

        /// <summary>
        /// Adds slow trend moisture value series to the command queue. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// not available for SCC
        /// </remarks>
        public String ReadSlowTrendAverageMoisture(bool AddToQueue)
        {
            // False reads now; true queues the request and returns the placeholder.
            if (AddToQueue == false)
            {
                return ReadSlowTrendAverageMoisture();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.SLOWTRENDAVERAGEMOISTURE;
                // 91 pairs with SLOWTRENDAVERAGEMOISTURE; the reset variant uses 111.
                newtask.ParamNumber = 91;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // The empty string is not a reading and the cache is unchanged.
                return "";
            }
        }


        /// <summary>
        /// Retrieves the mixer trend raw moisture value series. 
        /// Used for NH3/NH4 only.
        /// Response format is undefined for other instruments.
        /// </summary>
        /// <returns>mixer trend raw moisture string.</returns>
        /// <remarks>
        /// added for BrateRel
        ///
        /// Not available for SCC
        ///
        /// Available for BrateRel.
        /// </remarks>
        public String ReadMixerTrendRawMoisture()
        {
            // Mixer trend has only this one variant here; the copied string goes into
            // mixertrendrawmoisture and is returned from it.
            mixertrendrawmoisture = String.Copy(ReadSensorString(95));
            return mixertrendrawmoisture;
        }

        /// <summary>
        /// Adds mixer trend raw moisture value series to the command queue. 
        /// Used for NH3/NH4 only.
        /// Response format is undefined for other instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// added for BrateRel
        ///
        /// Not available for SCC
        ///
        /// Available for BrateRel.
        /// </remarks>
        public String ReadMixerTrendRawMoisture(bool AddToQueue)
        {
            // False reads the mixer series now; true queues it and returns an empty string.
            if (AddToQueue == false)
            {
                return ReadMixerTrendRawMoisture();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.MIXERTRENDRAWMOISTURE;
                // 95 is the number recorded for MIXERTRENDRAWMOISTURE in the queue entry.
                newtask.ParamNumber = 95;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // mixertrendrawmoisture keeps its previous value on this branch.
                return "";
            }
        }



        /// <summary>
        /// Retrieves the unscaled fast trend raw series since the last time the data was read. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>unscaled fast trend raw string since last read.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ResetFastTrendRawUnscaled()
        {
            // Delegates with Constants.NULLCHAR, so the reset result lands in that character's
            // slot of the same fasttrendrawunscaled array the plain read uses.
            return ResetFastTrendRawUnscaled(Constants.NULLCHAR);
        }

        /// <summary>
        /// Retrieves the unscaled fast trend raw series since the last time the data was read. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="Mode">Mode can be 'S' for slow trend, 'F' for fast trend, 'C' for convey, or 'M' for mixer</param>
        /// <returns>unscaled fast trend raw string since last read.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ResetFastTrendRawUnscaled(char Mode)
        {
            // Sends the reset parameter yet stores into fasttrendrawunscaled, the array the plain
            // read also fills, so a later read of the cache cannot tell whether the string came
            // from a read or a reset.
            fasttrendrawunscaled[GetModeInt(Mode)] = String.Copy(ReadSensorString(100, Mode));
            return fasttrendrawunscaled[GetModeInt(Mode)];
        }

        /// <summary>
        /// Adds unscaled fast trend raw series since the last time the data was read to the command queue. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ResetFastTrendRawUnscaled(bool AddToQueue)
        {
            // False performs the no-mode reset now; true queues it and returns an empty string.
            if (AddToQueue == false)
            {
                return ResetFastTrendRawUnscaled();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                // SendParameter repeats the plain read's Parameter value; ParamNumber 100, against
                // 80 for the plain queued read, is what tells the two entries apart.
                newtask.SendParameter = Parameter.FASTTRENDRAWUNSCALED;
                // Keep this number distinct from the plain read's, because SendParameter alone no
                // longer identifies the reset.
                newtask.ParamNumber = 100;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // Placeholder only; no slot of fasttrendrawunscaled is assigned here.
                return "";
            }
        }

        #region additional overloads
        /// <summary>
        /// Retrieves the unscaled fast trend raw series since the last time the data was read. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// This "2" version is for data returned by sensor numbers 4 and above – canopy, pasture, NH3/NH4
        /// </summary>
        /// <returns>unscaled fast trend raw string since last read.</returns>
        /// <remarks>
        /// not available for SCC
        ///
        /// available for BrateRel
        ///
        /// available for HMXT/HMXT-EX
        /// </remarks>
        public String ResetFastTrendRawUnscaled2()
        {
            // Shares fasttrendrawunscaled2 with ReadFastTrendRawUnscaled2, so that field holds
            // whichever of the two ran most recently.
            fasttrendrawunscaled2 = String.Copy(ReadSensorString(117));  // this is for sensor numbers 4 and above – canopy, pasture, NH3/NH4
            return fasttrendrawunscaled2;
        }

        /// <summary>
        /// Adds unscaled fast trend raw series since the last time the data was read to the command queue. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// This "2" version is for data returned by sensor numbers 4 and above – canopy, pasture, NH3/NH4
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// not available for SCC
        ///
        /// available for BrateRel
        ///
        /// available for HMXT/HMXT-EX
        /// </remarks>
        public String ResetFastTrendRawUnscaled2(bool AddToQueue)
        {
            // False resets now; true queues the request under ParamNumber 117.
            if (AddToQueue == false)
            {
                return ResetFastTrendRawUnscaled2();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                // The Parameter value matches the plain "2" read; only ParamNumber 117 against 96
                // separates the queued reset from the queued read.
                newtask.SendParameter = Parameter.FASTTRENDRAWUNSCALED2;
                newtask.ParamNumber = 117;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // Returning an empty string leaves fasttrendrawunscaled2 unchanged.
                return "";
            }
        }
        #endregion additional overloads


        /// <summary>
        /// Retrieves the fast trend raw moisture value series since the last time the data was read. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>fast trend raw moisture string since last read.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ResetFastTrendRawMoisture()
        {
            // Delegates with Constants.NULLCHAR so the reset fills that character's slot of
            // fasttrendrawmoisture.
            return ResetFastTrendRawMoisture(Constants.NULLCHAR);
        }

        /// <summary>
        /// Retrieves the fast trend raw moisture value series since the last time the data was read. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="Mode">Mode can be 'S' for slow trend, 'F' for fast trend, 'C' for convey, or 'M' for mixer</param>
        /// <returns>fast trend raw moisture string since last read.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ResetFastTrendRawMoisture(char Mode)
        {
            // The reset result is stored in the same per-mode array the plain moisture read uses,
            // replacing that mode's earlier value.
            fasttrendrawmoisture[GetModeInt(Mode)] = String.Copy(ReadSensorString(101, Mode));
            return fasttrendrawmoisture[GetModeInt(Mode)];
        }

        /// <summary>
        /// Adds fast trend raw moisture value series since the last time the data was read to the command queue. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ResetFastTrendRawMoisture(bool AddToQueue)
        {
            // False resets now; true queues a request carrying no mode.
            if (AddToQueue == false)
            {
                return ResetFastTrendRawMoisture();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                // Same Parameter value as the plain queued read; ParamNumber 101 against 81 is the
                // distinguishing field.
                newtask.SendParameter = Parameter.FASTTRENDRAWMOISTURE;
                newtask.ParamNumber = 101;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // No cache slot is updated on this branch.
                return "";
            }
        }




        /// <summary>
        /// Retrieves the unscaled fast trend smoothed series since the last time the data was read. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>unscaled fast trend smoothed string since last read.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ResetFastTrendSmoothUnscaled()
        {
            // Delegates with Constants.NULLCHAR, sharing the char overload's path and the
            // fasttrendsmoothunscaled array.
            return ResetFastTrendSmoothUnscaled(Constants.NULLCHAR);
        }

        /// <summary>
        /// Retrieves the unscaled fast trend smoothed series since the last time the data was read. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="Mode">Mode can be 'S' for slow trend, 'F' for fast trend, 'C' for convey, or 'M' for mixer</param>
        /// <returns>unscaled fast trend smoothed string since last read.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ResetFastTrendSmoothUnscaled(char Mode)
        {
            // Stores the reset result into the same per-mode slot the plain smoothed read fills
            // and returns it from there.
            fasttrendsmoothunscaled[GetModeInt(Mode)] = String.Copy(ReadSensorString(102, Mode));
            return fasttrendsmoothunscaled[GetModeInt(Mode)];
        }

        /// <summary>
        /// Adds unscaled fast trend smoothed series since the last time the data was read to the command queue. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ResetFastTrendSmoothUnscaled(bool AddToQueue)
        {
            // False resets now; true queues the request without a mode.
            if (AddToQueue == false)
            {
                return ResetFastTrendSmoothUnscaled();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                // Shares the plain read's Parameter value; ParamNumber 102 against 82 tells the
                // queued reset apart.
                newtask.SendParameter = Parameter.FASTTRENDSMOOTHUNSCALED;
                newtask.ParamNumber = 102;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // Placeholder only; fasttrendsmoothunscaled is untouched.
                return "";
            }
        }

        #region additional overloads
        /// <summary>
        /// Retrieves the unscaled fast trend smoothed series since the last time the data was read. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// This "2" version is for data returned by sensor numbers 4 and above – canopy, pasture, NH3/NH4
        /// </summary>
        /// <returns>unscaled fast trend smoothed string since last read.</returns>
        /// <remarks>
        /// added for BrateRel
        ///
        /// added for HMXT/HMXT-EX
        /// </remarks>
        public String ResetFastTrendSmoothUnscaled2()
        {
            // Writes the single fasttrendsmoothunscaled2 field shared with
            // ReadFastTrendSmoothUnscaled2.
            fasttrendsmoothunscaled2 = String.Copy(ReadSensorString(118));  // this is for sensor numbers 4 and above – canopy, pasture, NH3/NH4
            return fasttrendsmoothunscaled2;
        }

        /// <summary>
        /// Adds unscaled fast trend smoothed series since the last time the data was read to the command queue. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// This "2" version is for data returned by sensor numbers 4 and above – canopy, pasture, NH3/NH4
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// added for BrateRel
        ///
        /// added for HMXT/HMXT-EX
        /// </remarks>
        public String ResetFastTrendSmoothUnscaled2(bool AddToQueue)
        {
            // False resets now; true queues the request and returns an empty string.
            if (AddToQueue == false)
            {
                return ResetFastTrendSmoothUnscaled2();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                // Parameter value equals the plain "2" read's; ParamNumber 118 against 97
                // separates them.
                newtask.SendParameter = Parameter.FASTTRENDSMOOTHUNSCALED2;
                newtask.ParamNumber = 118;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // fasttrendsmoothunscaled2 is not assigned on this branch.
                return "";
            }
        }
        #endregion additional overloads


        /// <summary>
        /// Retrieves the fast trend smoothed moisture value series since the last time the data was read. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>fast trend smoothed moisture string since last read.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ResetFastTrendSmoothMoisture()
        {
            // Delegates with Constants.NULLCHAR so the reset lands in that character's slot of
            // fasttrendsmoothmoisture.
            return ResetFastTrendSmoothMoisture(Constants.NULLCHAR);
        }

        /// <summary>
        /// Retrieves the fast trend smoothed moisture value series since the last time the data was read. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="Mode">Mode can be 'S' for slow trend, 'F' for fast trend, 'C' for convey, or 'M' for mixer</param>
        /// <returns>fast trend smoothed moisture string since last read.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ResetFastTrendSmoothMoisture(char Mode)
        {
            // Same per-mode array as the plain smoothed moisture read; the reset result replaces
            // that mode's cached string.
            fasttrendsmoothmoisture[GetModeInt(Mode)] = String.Copy(ReadSensorString(103, Mode));
            return fasttrendsmoothmoisture[GetModeInt(Mode)];
        }

        /// <summary>
        /// Adds fast trend smoothed moisture value series since the last time the data was read to the command queue. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// added for BrateRel
        /// </remarks>
        public String ResetFastTrendSmoothMoisture(bool AddToQueue)
        {
            // False resets now; true queues a request carrying no mode.
            if (AddToQueue == false)
            {
                return ResetFastTrendSmoothMoisture();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                // Shares the plain read's Parameter value; ParamNumber 103 against 83
                // distinguishes the reset.
                newtask.SendParameter = Parameter.FASTTRENDSMOOTHMOISTURE;
                newtask.ParamNumber = 103;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // The empty string returned is a placeholder.
                return "";
            }
        }




        /// <summary>
        /// Retrieves the unscaled fast trend average series since the last time the data was read. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>unscaled fast trend average string since last read.</returns>
        /// <remarks>
        /// added for SCC
        /// </remarks>
        public String ResetFastTrendAverageUnscaled()
        {
            // Delegates with Constants.NULLCHAR, so the result goes into that character's slot of
            // fasttrendaverageunscaled.
            return ResetFastTrendAverageUnscaled(Constants.NULLCHAR);
        }

        /// <summary>
        /// Retrieves the unscaled fast trend average series since the last time the data was read. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="Mode">Mode can be 'S' for slow trend, 'F' for fast trend, 'C' for convey, or 'M' for mixer</param>
        /// <returns>unscaled fast trend average string since last read.</returns>
        /// <remarks>
        /// added for SCC
        /// </remarks>
        public String ResetFastTrendAverageUnscaled(char Mode)
        {
            // Stores into the same per-mode average array the plain read fills and returns that
            // slot's new content.
            fasttrendaverageunscaled[GetModeInt(Mode)] = String.Copy(ReadSensorString(104, Mode));
            return fasttrendaverageunscaled[GetModeInt(Mode)];
        }

        /// <summary>
        /// Adds unscaled fast trend average series since the last time the data was read to the command queue. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Not applicable for HP03 and Volt instruments.
        /// Response format is undefined for these instruments.
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// added for SCC
        /// </remarks>
        public String ResetFastTrendAverageUnscaled(bool AddToQueue)
        {
            // False resets now; true queues the request and returns an empty string.
            if (AddToQueue == false)
            {
                return ResetFastTrendAverageUnscaled();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                // Parameter value matches the plain read's; ParamNumber 104 against 84 tells the
                // entries apart.
                newtask.SendParameter = Parameter.FASTTRENDAVERAGEUNSCALED;
                newtask.ParamNumber = 104;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // No slot of fasttrendaverageunscaled changes here.
                return "";
            }
        }

        /// <summary>
        /// Retrieves the fast trend average moisture value series since the last time the data was read. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>fast trend average moisture string since last read.</returns>
        /// <remarks>
        /// not available for SCC
        /// </remarks>
        public String ResetFastTrendAverageMoisture()
        {
            // Delegates with Constants.NULLCHAR so the reset shares the mode-aware path and cache
            // array.
            return ResetFastTrendAverageMoisture(Constants.NULLCHAR);
        }

        /// <summary>
        /// Retrieves the fast trend average moisture value series since the last time the data was read. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="Mode">Mode can be 'S' for slow trend, 'F' for fast trend, 'C' for convey, or 'M' for mixer</param>
        /// <returns>fast trend average moisture string since last read.</returns>
        /// <remarks>
        /// not available for SCC
        /// </remarks>
        public String ResetFastTrendAverageMoisture(char Mode)
        {
            // Replaces the chosen mode's slot in fasttrendaveragemoisture, the array the plain
            // average moisture read also uses.
            fasttrendaveragemoisture[GetModeInt(Mode)] = String.Copy(ReadSensorString(105, Mode));
            return fasttrendaveragemoisture[GetModeInt(Mode)];
        }

        /// <summary>
        /// Adds fast trend average moisture value series since the last time the data was read to the command queue. 
        /// Used for HydroSense, NH3/NH4 and BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// not available for SCC
        /// </remarks>
        public String ResetFastTrendAverageMoisture(bool AddToQueue)
        {
            // False resets now; true queues a request with no mode.
            if (AddToQueue == false)
            {
                return ResetFastTrendAverageMoisture();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                // Shares the plain read's Parameter value; ParamNumber 105 against 85 is the
                // distinguishing field.
                newtask.SendParameter = Parameter.FASTTRENDAVERAGEMOISTURE;
                newtask.ParamNumber = 105;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // Placeholder only; the cache keeps its contents.
                return "";
            }
        }




        /// <summary>
        /// Retrieves the unscaled slow trend raw series since the last time the data was read. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>unscaled slow trend raw string since last read.</returns>
        /// <remarks>
        /// not available for SCC
        ///
        /// available for BrateRel
        /// </remarks>
        public String ResetSlowTrendRawUnscaled()
        {
            // Overwrites slowtrendrawunscaled, the same field the plain slow raw read fills.
            slowtrendrawunscaled = String.Copy(ReadSensorString(106));
            return slowtrendrawunscaled;
        }

        /// <summary>
        /// Adds unscaled slow trend raw series since the last time the data was read to the command queue. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// not available for SCC
        ///
        /// available for BrateRel
        /// </remarks>
        public String ResetSlowTrendRawUnscaled(bool AddToQueue)
        {
            // False resets now; true queues the request and returns an empty string.
            if (AddToQueue == false)
            {
                return ResetSlowTrendRawUnscaled();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                // Parameter value matches the plain slow read's; ParamNumber 106 against 86
                // separates the queued reset.
                newtask.SendParameter = Parameter.SLOWTRENDRAWUNSCALED;
                newtask.ParamNumber = 106;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // slowtrendrawunscaled stays unchanged on this branch.
                return "";
            }
        }

        /// <summary>
        /// Retrieves the slow trend raw moisture value series since the last time the data was read. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>slow trend raw moisture string since last read.</returns>
        /// <remarks>
        /// not available for SCC
        ///
        /// available for BrateRel
        /// </remarks>
        public String ResetSlowTrendRawMoisture()
        {
            // Overwrites slowtrendrawmoisture, shared with the plain slow raw moisture read.
            slowtrendrawmoisture = String.Copy(ReadSensorString(107));
            return slowtrendrawmoisture;
        }

        /// <summary>
        /// Adds slow trend raw moisture value series since the last time the data was read to the command queue. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// not available for SCC
        ///
        /// available for BrateRel
        /// </remarks>
        public String ResetSlowTrendRawMoisture(bool AddToQueue)
        {
            // False resets now; true queues the request.
            if (AddToQueue == false)
            {
                return ResetSlowTrendRawMoisture();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                // Same Parameter value as the plain read; ParamNumber 107 against 87 tells them
                // apart.
                newtask.SendParameter = Parameter.SLOWTRENDRAWMOISTURE;
                newtask.ParamNumber = 107;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // The empty string is a placeholder, not series data.
                return "";
            }
        }




        /// <summary>
        /// Retrieves the unscaled slow trend smoothed series since the last time the data was read. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>unscaled slow trend smoothed string since last read.</returns>
        /// <remarks>
        /// not available for SCC
        ///
        /// available for BrateRel
        /// </remarks>
        public String ResetSlowTrendSmoothUnscaled()
        {
            // Overwrites slowtrendsmoothunscaled, the field the plain smoothed slow read also
            // fills.
            slowtrendsmoothunscaled = String.Copy(ReadSensorString(108));
            return slowtrendsmoothunscaled;
        }

        /// <summary>
        /// Adds unscaled slow trend smoothed series since the last time the data was read to the command queue. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// not available for SCC
        ///
        /// available for BrateRel
        /// </remarks>
        public String ResetSlowTrendSmoothUnscaled(bool AddToQueue)
        {
            // False resets now; true queues the request and returns an empty string.
            if (AddToQueue == false)
            {
                return ResetSlowTrendSmoothUnscaled();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.SLOWTRENDSMOOTHUNSCALED;
                newtask.ParamNumber = 108;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // No cache is touched when the reset is only queued.
                return "";
            }
        }

        /// <summary>
        /// Retrieves the slow trend smoothed moisture value series since the last time the data was read. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>slow trend smoothed moisture string since last read.</returns>
        /// <remarks>
        /// not available for SCC
        ///
        /// available for BrateRel
        /// </remarks>
        public String ResetSlowTrendSmoothMoisture()
        {
            // Overwrites slowtrendsmoothmoisture, shared with the plain smoothed slow moisture
            // read.
            slowtrendsmoothmoisture = String.Copy(ReadSensorString(109));
            return slowtrendsmoothmoisture;
        }

        /// <summary>
        /// Adds slow trend smoothed moisture value series since the last time the data was read to the command queue. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// not available for SCC
        ///
        /// available for BrateRel
        /// </remarks>
        public String ResetSlowTrendSmoothMoisture(bool AddToQueue)
        {
            // False resets now; true queues the request.
            if (AddToQueue == false)
            {
                return ResetSlowTrendSmoothMoisture();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                // Same Parameter value as the plain read; ParamNumber 109 against 89 distinguishes
                // the queued reset.
                newtask.SendParameter = Parameter.SLOWTRENDSMOOTHMOISTURE;
                newtask.ParamNumber = 109;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // Placeholder only; slowtrendsmoothmoisture keeps its value.
                return "";
            }
        }




        /// <summary>
        /// Retrieves the unscaled slow trend average series since the last time the data was read. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>unscaled slow trend average string since last read.</returns>
        /// <remarks>
        /// added for SCC
        /// </remarks>
        public String ResetSlowTrendAverageUnscaled()
        {
            // Overwrites slowtrendaverageunscaled, the field the plain slow average read fills.
            slowtrendaverageunscaled = String.Copy(ReadSensorString(110));
            return slowtrendaverageunscaled;
        }

        /// <summary>
        /// Adds unscaled slow trend average series since the last time the data was read to the command queue. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// </summary>
        /// <remarks>
        /// added for SCC
        /// </remarks>
        public String ResetSlowTrendAverageUnscaled(bool AddToQueue)
        {
            // False resets now; true queues the request and returns an empty string.
            if (AddToQueue == false)
            {
                return ResetSlowTrendAverageUnscaled();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                // Parameter value matches the plain read's; ParamNumber 110 against 90 separates
                // the two entries.
                newtask.SendParameter = Parameter.SLOWTRENDAVERAGEUNSCALED;
                newtask.ParamNumber = 110;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // slowtrendaverageunscaled is not assigned on this branch.
                return "";
            }
        }

        /// <summary>
        /// Retrieves the slow trend average moisture value series since the last time the data was read. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <returns>slow trend average moisture string since last read.</returns>
        /// <remarks>
        /// not available for SCC
        /// </remarks>
        public String ResetSlowTrendAverageMoisture()
        {
            // Overwrites slowtrendaveragemoisture, shared with the plain slow average moisture
            // read.
            slowtrendaveragemoisture = String.Copy(ReadSensorString(111));
            return slowtrendaveragemoisture;
        }

        /// <summary>
        /// Adds slow trend moisture value series since the last time the data was read to the command queue. 
        /// Used for HydroSense and NH3/NH4 instruments.
        /// Not applicable for HP03, Volt or BrateRel instruments.
        /// Response format is undefined for these instruments.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// not available for SCC
        /// </remarks>
        public String ResetSlowTrendAverageMoisture(bool AddToQueue)
        {
            // False resets now; true queues the request.
            if (AddToQueue == false)
            {
                return ResetSlowTrendAverageMoisture();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                // Same Parameter value as the plain read; ParamNumber 111 against 91 tells them
                // apart.
                newtask.SendParameter = Parameter.SLOWTRENDAVERAGEMOISTURE;
                newtask.ParamNumber = 111;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // The empty string returned carries no data.
                return "";
            }
        }

        /// <summary>
        /// Retrieves the sensor log data series since the last time the data was read. 
        /// <returns>sensor log data since last read.</returns>
        /// <remarks>
        /// not available for SCC
        ///
        /// available for BrateRel
        /// </remarks>
        public String ResetDataLog()
        {
            // The result is kept in datalog, a field separate from the logdata that ReadLogData
            // fills, so the two log caches never overwrite each other.
            datalog = String.Copy(ReadSensorString(112));
            return datalog;
        }

        /// <summary>
        /// Adds sensor log data retrieval to the command queue.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// not available for SCC
        ///
        /// available for BrateRel
        /// </remarks>
        public String ResetDataLog(bool AddToQueue)
        {
            // False fetches and resets the log now; true queues the request and returns an empty
            // string.
            if (AddToQueue == false)
            {
                return ResetDataLog();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.DATALOG;
                // 112 is the number recorded for this queued log reset, distinct from the 73 used
                // by the queued ReadLogData.
                newtask.ParamNumber = 112;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // datalog keeps its previous contents on this branch.
                return "";
            }
        }

        /// <summary>
        /// Retrieves the sensor extended log data series since the last time the data was read. 
        /// <returns>sensor extended log data since last read.</returns>
        /// <remarks>
        /// not available for SCC
        ///
        /// available for BrateRel
        /// </remarks>
        public String ResetDataLogExtended()
        {
            // Kept in datalogextended, a field of its own, so the extended log and the plain log
            // caches are independent.
            datalogextended = String.Copy(ReadSensorString(113));
            return datalogextended;
        }

        /// <summary>
        /// Adds sensor extended log data retrieval to the command queue.
        /// </summary>
        /// <param name="AddToQueue">should the command be added to the queue for processing?</param>
        /// <returns>"" cannot be retrieved from the instrument in this call.</returns>
        /// <remarks>
        /// not available for SCC
        ///
        /// available for BrateRel
        /// </remarks>
        public String ResetDataLogExtended(bool AddToQueue)
        {
            // False fetches the extended log now; true queues it and returns an empty string.
            if (AddToQueue == false)
            {
                return ResetDataLogExtended();
            }
            else
            {
                SensorUpdate newtask;
                newtask.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Reader;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.DATALOGEXTENDED;
                // 113 is the number recorded for the queued extended log request.
                newtask.ParamNumber = 113;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                // Placeholder only; datalogextended is not assigned here.
                return "";
            }
        }
        #endregion Trends
    }

    #endregion Additional Parameters
}
