/*
 * Reads and writes individual sensor settings and readings, each identified by a fixed parameter
 * number, through the ReadSensorInt, ReadSensorDouble, ReadSensorString and WriteToSensor helpers
 * of the partial Sensor class. Most settings come as a pair of overloads. The direct one talks to
 * the sensor now and caches the result in a private field. The one taking AddToQueue, when true,
 * builds a SensorUpdate and appends it to taskqueue instead of communicating. Reads queue with
 * HS_REQUEST_PROGRAM and a placeholder ReturnValue of the read's own type, while writes queue with
 * HS_REQUEST_CHECK and carry the value to write in ReturnValue. Many calls first switch on
 * customconfigs so that only listed models are contacted, and mode-based moisture and unscaled
 * reads keep one cached value per mode in arrays indexed through GetModeInt.
 */
using System;
using System.IO.Ports;
using HydroLinkProtocol;
using MessageType = HydroLinkProtocol.HydroLink.MessageType;

namespace SensorClass
{
    public partial class Sensor
    {
        #region Methods
        
        #region Unscaled Type
        /// <summary>
        /// Reads parameter 38 only for the models listed below. Any other customconfigs value,
        /// including HP04, which is absent from this list, skips communication and stores
        /// (int)CommsError in unscaledtype instead. Either way the cached field is overwritten, so
        /// after a call it reflects this attempt rather than an earlier good reading.
        /// </summary>
        public int ReadUnscaledType()
        {
            // The switch is the model filter: only these case labels lead to a sensor exchange,
            // and the default branch never touches the port.
            switch (customconfigs)
            {
                case SensorConfig.HP03:
                case SensorConfig.HPXT:
                case SensorConfig.HPXT2:
                case SensorConfig.HM07:
                case SensorConfig.HM08:
                case SensorConfig.HMXT:
                case SensorConfig.HMXT_EX:
                case SensorConfig.HT02:
                case SensorConfig.HT03:
                case SensorConfig.HPSE1:
                case SensorConfig.HPSE2:
                case SensorConfig.HPORB2:
                case SensorConfig.HPORB3:
                case SensorConfig.HL01:
                case SensorConfig.HITEMPMIX:
                case SensorConfig.HITEMPPROBE:
                case SensorConfig.UNSPECIFIED:
                    unscaledtype = ReadSensorInt(38);
                    break;
                default:
                    // Unlisted models get the error value cast to int, and that value is cached in
                    // unscaledtype as well as returned.
                    unscaledtype = (int)CommsError;
                    break;
            }
            return unscaledtype;
        }

        /// <summary>
        /// With AddToQueue false this is simply the direct read. With true it only appends a
        /// request and returns 0, which is a placeholder and not a reading; unscaledtype is left
        /// untouched by this call.
        /// </summary>
        public int ReadUnscaledType(bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadUnscaledType();
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                // Read requests are tagged HS_REQUEST_PROGRAM, cast to the protocol's MessageType;
                // the queued writes below use HS_REQUEST_CHECK instead.
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                // ReturnValue starts as int 0, matching the int this read returns; string reads
                // below start with an empty string and double reads with 0d.
                currentupdate.ReturnValue = 0;
                // SendParameter and ParamNumber must name the same setting as the direct path,
                // here parameter 38, or the queued request would address a different parameter
                // than ReadUnscaledType does.
                currentupdate.SendParameter = Parameter.UNSCALEDTYPE;
                currentupdate.ParamNumber = 38;
                // This parameter takes no mode, so ExtraParameter is null; only the per-mode reads
                // put a value here.
                currentupdate.ExtraParameter = null;
                
                taskqueue.Add(currentupdate);
                // The caller gets 0 immediately, so a queued read cannot be told apart from a
                // genuine reading of 0 by the return value alone.
                return 0;
            }
        }

        /// <summary>
        /// Writes parameter 38 only for the listed models and only for Number 0 to 4. For example 4
        /// is sent, while 5 or -1 return HS_FAIL without any write. All three failure paths
        /// (unlisted model, out of range, failed write) return the same HS_FAIL, so a caller cannot
        /// tell them apart.
        /// </summary>
        public HS_STATUS WriteUnscaledType(int Number)
        {
            switch (customconfigs)
            {
                case SensorConfig.HP03:
                case SensorConfig.HPXT:
                case SensorConfig.HPXT2:
                case SensorConfig.HM07:
                case SensorConfig.HM08:
                case SensorConfig.HMXT:
                case SensorConfig.HMXT_EX:
                case SensorConfig.HT02:
                case SensorConfig.HT03:
                case SensorConfig.HPSE1:
                case SensorConfig.HPSE2:
                case SensorConfig.HPORB2:
                case SensorConfig.HPORB3:
                case SensorConfig.HL01:
                case SensorConfig.HITEMPMIX:
                case SensorConfig.HITEMPPROBE:
                case SensorConfig.UNSPECIFIED:
                    if (Number >= 0 && Number < 5)
                    {
                        // unscaledtype is updated only after WriteToSensor reports
                        // HS_SUCCESS, so a failed write leaves the previously cached value
                        // in place.
                        if (WriteToSensor(38, Number) == HS_STATUS.HS_SUCCESS)
                        {
                            //Remember what we have now written
                            unscaledtype = Number;
                            return HS_STATUS.HS_SUCCESS;
                        }
                        else
                        {
                            return HS_STATUS.HS_FAIL;
                        }
                    }
                    else
                    {
                        return HS_STATUS.HS_FAIL;
                    }
                default:
                    return HS_STATUS.HS_FAIL;
            }                
        }

        /// <summary>
        /// Queued writes apply the same 0 to 4 range before anything is added, so an out-of-range
        /// Number never enters taskqueue. HS_SUCCESS here means only that the request was queued,
        /// not that the sensor accepted it, and unscaledtype is not changed.
        /// </summary>
        public HS_STATUS WriteUnscaledType(int Number, bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return WriteUnscaledType(Number);
            }
            else
            {
                if (Number >= 0 && Number < 5)
                {
                    SensorUpdate currentupdate = default(SensorUpdate);
                    // For writes ReturnValue holds the value to send rather than a placeholder,
                    // and the message type is HS_REQUEST_CHECK instead of HS_REQUEST_PROGRAM.
                    currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_CHECK;
                    currentupdate.ReturnValue = Number;
                    currentupdate.SendParameter = Parameter.UNSCALEDTYPE;
                    currentupdate.ParamNumber = 38;
                    currentupdate.ExtraParameter = null;
                    taskqueue.Add(currentupdate);
                }
                else
                {
                    return HS_STATUS.HS_FAIL;
                }

                return HS_STATUS.HS_SUCCESS;
            }
        }

        #endregion

        #region Firmware Checksum
        /// <summary>
        /// Reads parameter 51 for every model, with no customconfigs check, and caches the returned
        /// string in firmwarechecksum.
        /// </summary>
        public string ReadFirmwareChecksum()
        {
            firmwarechecksum = ReadSensorString(51);
            return firmwarechecksum;
        }

        /// <summary>
        /// The queued form returns an empty string straight away; that value is not the checksum,
        /// and firmwarechecksum is not updated.
        /// </summary>
        public string ReadFirmwareChecksum(bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadFirmwareChecksum();
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = "";
                currentupdate.SendParameter = Parameter.FIRMWARECHECKSUM;
                currentupdate.ParamNumber = 51;
                currentupdate.ExtraParameter = null;
                
                taskqueue.Add(currentupdate);
                return "";
            }
        }
        #endregion

        #region Remote Loop
        /// <summary>
        /// Accepts 0 to 100 inclusive and applies to every model, since no customconfigs check is
        /// made. Comparisons with NaN are false, so NaN fails the range test; 100.0 is written
        /// while 100.5 returns HS_FAIL without contacting the sensor.
        /// </summary>
        public HS_STATUS WriteRemoteLoop(double Number)
        {
            if (Number >= 0 && Number <= 100)
            {
                // remoteloop changes only when the write of parameter 70 reports HS_SUCCESS.
                if (WriteToSensor(70, Number) == HS_STATUS.HS_SUCCESS)
                {
                    //Remember what we have now written
                    remoteloop = Number;
                    return HS_STATUS.HS_SUCCESS;
                }
                else
                {
                    return HS_STATUS.HS_FAIL;
                }
            }
            else
            {
                return HS_STATUS.HS_FAIL;
            }
        }

        /// <summary>
        /// Repeats the 0 to 100 check of the direct form before queuing parameter 70, so HS_FAIL
        /// comes back at once for bad input. HS_SUCCESS means only that the entry was added to
        /// taskqueue.
        /// </summary>
        public HS_STATUS WriteRemoteLoop(double Number, bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return WriteRemoteLoop(Number);
            }
            else
            {
                if (Number >= 0 && Number <= 100)
                {
                    SensorUpdate currentupdate = default(SensorUpdate);
                    currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_CHECK;
                    currentupdate.ReturnValue = Number;
                    currentupdate.SendParameter = Parameter.REMOTELOOP;
                    currentupdate.ParamNumber = 70;
                    currentupdate.ExtraParameter = null;
                    
                    taskqueue.Add(currentupdate);
                }
                else
                {
                    return HS_STATUS.HS_FAIL;
                }
                return HS_STATUS.HS_SUCCESS;
            }
        }
        #endregion

        #region DSP Type
        /// <summary>
        /// Unlike ReadUnscaledType this list includes HP04, so HP04 reads parameter 77, while
        /// models outside the list cache and return (int)CommsError without communicating.
        /// </summary>
        public int ReadDSPType()
        {
            switch (customconfigs)
            {
                case SensorConfig.HP03:
                case SensorConfig.HP04:
                case SensorConfig.HPXT:
                case SensorConfig.HPXT2:
                case SensorConfig.HM07:
                case SensorConfig.HM08:
                case SensorConfig.HMXT:
                case SensorConfig.HMXT_EX:
                case SensorConfig.HT02:
                case SensorConfig.HT03:
                case SensorConfig.HPSE1:
                case SensorConfig.HPSE2:
                case SensorConfig.HPORB2:
                case SensorConfig.HPORB3:
                case SensorConfig.HL01:
                case SensorConfig.HITEMPMIX:
                case SensorConfig.HITEMPPROBE:
                case SensorConfig.UNSPECIFIED:
                    dsptype = ReadSensorInt(77);
                    break;
                default:
                    dsptype = (int)CommsError;
                    break;
            }
            return dsptype;
        }

        /// <summary>
        /// Queues a read of parameter 77 and returns the placeholder 0; dsptype keeps whatever
        /// value it held before.
        /// </summary>
        public int ReadDSPType(bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadDSPType();
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = 0;
                currentupdate.SendParameter = Parameter.DSPTYPE;
                currentupdate.ParamNumber = 77;
                currentupdate.ExtraParameter = null;
                
                taskqueue.Add(currentupdate);
                return 0;
            }
        }

        /// <summary>
        /// The DSP type accepts 0 to 5 for the listed models; for example 5 is written, while 6
        /// fails without any traffic. dsptype is cached only after a successful write.
        /// </summary>
        public HS_STATUS WriteDSPType(int Number)
        {
            switch (customconfigs)
            {
                case SensorConfig.HP03:
                case SensorConfig.HP04:
                case SensorConfig.HPXT:
                case SensorConfig.HPXT2:
                case SensorConfig.HM07:
                case SensorConfig.HM08:
                case SensorConfig.HMXT:
                case SensorConfig.HMXT_EX:
                case SensorConfig.HT02:
                case SensorConfig.HT03:
                case SensorConfig.HPSE1:
                case SensorConfig.HPSE2:
                case SensorConfig.HPORB2:
                case SensorConfig.HPORB3:
                case SensorConfig.HL01:
                case SensorConfig.HITEMPMIX:
                case SensorConfig.HITEMPPROBE:
                case SensorConfig.UNSPECIFIED:
                    // The upper bound is exclusive: Number < 6 allows six values, 0 through 5.
                    if (Number >= 0 && Number < 6)
                    {
                        if (WriteToSensor(77, Number) == HS_STATUS.HS_SUCCESS)
                        {
                            //Remember what we have now written
                            dsptype = Number;
                            return HS_STATUS.HS_SUCCESS;
                        }
                        else
                        {
                            return HS_STATUS.HS_FAIL;
                        }
                    }
                    else
                    {
                        return HS_STATUS.HS_FAIL;
                    }
                default:
                    return HS_STATUS.HS_FAIL;
            }   
        }

        /// <summary>
        /// Here the customconfigs switch wraps both paths, so an unlisted model returns HS_FAIL
        /// even when AddToQueue is true, before the queue is reached.
        /// </summary>
        public HS_STATUS WriteDSPType(int Number, bool AddToQueue)
        {
            switch (customconfigs)
            {
                case SensorConfig.HP03:
                case SensorConfig.HP04:
                case SensorConfig.HPXT:
                case SensorConfig.HPXT2:
                case SensorConfig.HM07:
                case SensorConfig.HM08:
                case SensorConfig.HMXT:
                case SensorConfig.HMXT_EX:
                case SensorConfig.HT02:
                case SensorConfig.HT03:
                case SensorConfig.HPSE1:
                case SensorConfig.HPSE2:
                case SensorConfig.HPORB2:
                case SensorConfig.HPORB3:
                case SensorConfig.HL01:
                case SensorConfig.HITEMPMIX:
                case SensorConfig.HITEMPPROBE:
                case SensorConfig.UNSPECIFIED:
                    if (AddToQueue == false)
                    {
                        // The direct path delegates to WriteDSPType(int), which repeats the same
                        // model check and the same 0 to 5 range.
                        return WriteDSPType(Number);
                    }
                    else
                    {
                        // The queued path validates the 0 to 5 range itself, so only values the
                        // direct write would accept are added to taskqueue.
                        if (Number >= 0 && Number < 6)
                        {
                            SensorUpdate currentupdate = default(SensorUpdate);
                            currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_CHECK;
                            currentupdate.ReturnValue = Number;
                            currentupdate.SendParameter = Parameter.DSPTYPE;
                            currentupdate.ParamNumber = 77;
                            currentupdate.ExtraParameter = null;
                            taskqueue.Add(currentupdate);
                        }
                        else
                        {
                            return HS_STATUS.HS_FAIL;
                        }
                        return HS_STATUS.HS_SUCCESS;
                    }
                default:
                    return HS_STATUS.HS_FAIL;
            }   
            
        }
        #endregion

        #region ConfigHydroLabMeasurementTime
        /// <summary>
        /// Only the HL01 model reads parameter 300; every other model caches (int)CommsError in
        /// confighydrolabmeasurementtime and returns it without contacting the sensor.
        /// </summary>
        public int ReadHydroLabMeasurementTime()
        {
            if (customconfigs == SensorConfig.HL01)
            {
                confighydrolabmeasurementtime = ReadSensorInt(300);
            }
            else
            {
                confighydrolabmeasurementtime = (int)CommsError;
            }

            return confighydrolabmeasurementtime;
        }

        /// <summary>
        /// Queues parameter 300 and returns the placeholder 0 at once; the cached field is not
        /// touched.
        /// </summary>
        public int ReadHydroLabMeasurementTime(bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadHydroLabMeasurementTime();
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = 0;
                currentupdate.SendParameter = Parameter.CONFIGHYDROLABMEASUREMENTTIME;
                currentupdate.ParamNumber = 300;
                currentupdate.ExtraParameter = null;
                
                taskqueue.Add(currentupdate);
                return 0;
            }
        }

        /// <summary>
        /// Allowed only on HL01 and only for 0 to 6; for example 6 is written, while 7 returns
        /// HS_FAIL. Wrong model, out-of-range value and failed write all return the same HS_FAIL.
        /// </summary>
        public HS_STATUS WriteConfigHydroLabMeasurementTime(int Number)
        {
            if (customconfigs == SensorConfig.HL01)
            {
                if (Number >= 0 && Number < 7)
                {
                    // confighydrolabmeasurementtime is updated only after the sensor confirms the
                    // write, keeping the cache in step with what was actually stored.
                    if (WriteToSensor(300, Number) == HS_STATUS.HS_SUCCESS)
                    {
                        //Remember what we have now written
                        confighydrolabmeasurementtime = Number;
                        return HS_STATUS.HS_SUCCESS;
                    }
                    else
                    {
                        return HS_STATUS.HS_FAIL;
                    }
                }
                else
                {
                    return HS_STATUS.HS_FAIL;
                }
            }
            else
            {
                return HS_STATUS.HS_FAIL;
            }
        }

        /// <summary>
        /// Checks the 0 to 6 range before queuing, so invalid values never reach taskqueue;
        /// HS_SUCCESS only confirms that the entry was queued.
        /// </summary>
        public HS_STATUS WriteConfigHydroLabMeasurementTime(int Number, bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return WriteConfigHydroLabMeasurementTime(Number);
            }
            else
            {
                if (Number >= 0 && Number < 7)
                {
                    SensorUpdate currentupdate = default(SensorUpdate);
                    currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_CHECK;
                    currentupdate.ReturnValue = Number;
                    currentupdate.SendParameter = Parameter.CONFIGHYDROLABMEASUREMENTTIME;
                    currentupdate.ParamNumber = 300;
                    currentupdate.ExtraParameter = null;
                    taskqueue.Add(currentupdate);
                }
                else
                {
                    return HS_STATUS.HS_FAIL;
                }
                return HS_STATUS.HS_SUCCESS;
            }
        }
        #endregion

        #region Sensor ID
        /// <summary>
        /// Reads the ID string from parameter 33 for every model and caches it in id.
        /// WriteSensorName later passes this id to PrivateSetStation for models outside its list.
        /// </summary>
        public string ReadSensorID()
        {
            id = ReadSensorString(33);
            return id;
        }

        /// <summary>
        /// The queued form returns an empty string and leaves id unchanged, so code that relies on
        /// id must not treat this return value as the ID.
        /// </summary>
        public string ReadSensorID(bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadSensorID();
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = "";
                currentupdate.SendParameter = Parameter.ID;
                currentupdate.ParamNumber = 33;
                currentupdate.ExtraParameter = null;
                
                taskqueue.Add(currentupdate);
                return "";
            }
        }
        #endregion

        #region Sensor Name
        /// <summary>
        /// Listed models read the name from parameter 41. Any other model gets a fixed string
        /// literal, cached in sensorname, without any communication.
        /// </summary>
        public string ReadSensorName()
        {
            switch (customconfigs)
            {
                case SensorConfig.HP03:
                case SensorConfig.HP04:
                case SensorConfig.HPXT:
                case SensorConfig.HPXT2:
                case SensorConfig.HM07:
                case SensorConfig.HM08:
                case SensorConfig.HMXT:
                case SensorConfig.HMXT_EX:
                case SensorConfig.HT02:
                case SensorConfig.HT03:
                case SensorConfig.HPSE1:
                case SensorConfig.HPSE2:
                case SensorConfig.HPORB2:
                case SensorConfig.HPORB3:
                case SensorConfig.HL01:
                case SensorConfig.HITEMPMIX:
                case SensorConfig.HITEMPPROBE:
                case SensorConfig.UNSPECIFIED:
                    sensorname = ReadSensorString(41);
                    break;
                default:
                    sensorname = "-99";
                    break;
            }
            return sensorname;
        }

        /// <summary>
        /// Queues a read of parameter 41 and returns an empty string immediately; sensorname is not
        /// refreshed by this call.
        /// </summary>
        public string ReadSensorName(bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadSensorName();
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = "";
                currentupdate.SendParameter = Parameter.SENSORNAME;
                currentupdate.ParamNumber = 41;
                currentupdate.ExtraParameter = null;
                
                taskqueue.Add(currentupdate);
                return "";
            }
        }

        /// <summary>
        /// Listed models write the name to parameter 41 with WriteToSensor. Other models go through
        /// PrivateSetStation instead, and in both branches sensorname changes only when the write
        /// reports HS_SUCCESS.
        /// </summary>
        public HS_STATUS WriteSensorName(string NewName)
        {
            switch (customconfigs)
            {
                case SensorConfig.HP03:
                case SensorConfig.HP04:
                case SensorConfig.HPXT:
                case SensorConfig.HPXT2:
                case SensorConfig.HM07:
                case SensorConfig.HM08:
                case SensorConfig.HMXT:
                case SensorConfig.HMXT_EX:
                case SensorConfig.HT02:
                case SensorConfig.HT03:
                case SensorConfig.HPSE1:
                case SensorConfig.HPSE2:
                case SensorConfig.HPORB2:
                case SensorConfig.HPORB3:
                case SensorConfig.HL01:
                case SensorConfig.HITEMPMIX:
                case SensorConfig.HITEMPPROBE:
                case SensorConfig.UNSPECIFIED:
                    if (WriteToSensor(41, NewName) == HS_STATUS.HS_SUCCESS)
                    {
                        //Remember what we have now written
                        sensorname = NewName;
                        return HS_STATUS.HS_SUCCESS;
                    }
                    else
                    {
                        return HS_STATUS.HS_FAIL;
                    }
                default:
                    // PrivateSetStation receives whatever id and sensoraddress currently hold; id
                    // is the last value ReadSensorID stored, so that read should come first if the
                    // current ID matters.
                    if (PrivateSetStation(id, sensoraddress, NewName) == HS_STATUS.HS_SUCCESS)
                    {
                        sensorname = NewName;
                        return HS_STATUS.HS_SUCCESS;
                    }
                    else
                    {
                        return HS_STATUS.HS_FAIL;
                    }
            }
        }

        /// <summary>
        /// Queues the name with no model or content check, so any string is added and HS_SUCCESS is
        /// returned for every queued call. The new name travels in ReturnValue under parameter 41.
        /// </summary>
        public HS_STATUS WriteSensorName(string NewName, bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return WriteSensorName(NewName);
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_CHECK;
                currentupdate.ReturnValue = NewName;
                currentupdate.SendParameter = Parameter.SENSORNAME;
                currentupdate.ParamNumber = 41;
                currentupdate.ExtraParameter = null;
                
                taskqueue.Add(currentupdate);
            }

            // Reached only by the queued branch, because the direct branch has already returned
            // the result of WriteSensorName(string).
            return HS_STATUS.HS_SUCCESS;
        }
        #endregion

        #region Firmware Version
        /// <summary>
        /// Reads parameter 50 for every model and caches the text in firmwareversion after removing
        /// leading spaces; trailing characters are kept.
        /// </summary>
        public string ReadSensorFirmwareVersion()
        {

            firmwareversion = ReadSensorString(50);
            // Leading spaces are removed before the prefix test, so for example "  HS0089..."
            // becomes "HS0089..." and still matches.
            firmwareversion = firmwareversion.TrimStart(' ');

            // The length guard keeps Substring(0, 6) from throwing ArgumentOutOfRangeException; a
            // string of fewer than six characters skips the prefix test and is returned as read.
            if (firmwareversion.Length >= 6)
            {
                // When the first six characters equal one of these three prefixes, ReadSensorType
                // is also called and producttype updated, which costs a second exchange with the
                // sensor; for any other prefix producttype keeps its earlier value.
                if (firmwareversion.Substring(0, 6) == "HS0077" || firmwareversion.Substring(0, 6) == "HS0089" || firmwareversion.Substring(0, 6) == "HS0102")
                {
                    producttype = ReadSensorType();
                }
            }
            return firmwareversion;
        }

        /// <summary>
        /// The queued form returns an empty string and does not refresh firmwareversion or
        /// producttype.
        /// </summary>
        public string ReadSensorFirmwareVersion(bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadSensorFirmwareVersion();
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = "";
                currentupdate.SendParameter = Parameter.FIRMWAREVERSION;
                currentupdate.ParamNumber = 50;
                currentupdate.ExtraParameter = null;
                
                taskqueue.Add(currentupdate);
                return "";
            }
        }
        #endregion

        #region Raw Moisture
        /// <summary>
        /// The parameterless read uses Convert.ToChar(0), the NUL character, as the default mode.
        /// </summary>
        public double ReadRawMoisture()
        {
            return ReadRawMoisture(Convert.ToChar(0));
        }
        /// <summary>
        /// Reads parameter 60 for the given mode through the mode-taking ReadSensorDouble overload,
        /// stores it in the rawmoisture slot that GetModeInt(Mode) selects, then returns that slot.
        /// Each mode therefore keeps its own last reading, and a read in one mode never overwrites
        /// another mode's slot.
        /// </summary>
        public double ReadRawMoisture(Char Mode)
        {
            rawmoisture[GetModeInt(Mode)] = ReadSensorDouble(60, Mode);
            return (rawmoisture[GetModeInt(Mode)]);
        }

        /// <summary>
        /// Passes the NUL default mode on, so the queued and direct paths agree on the mode when
        /// none is given.
        /// </summary>
        public double ReadRawMoisture(bool AddToQueue)
        {
            return ReadRawMoisture(AddToQueue, Convert.ToChar(0));
        }
        /// <summary>
        /// With AddToQueue false the mode-taking direct read runs; with true a request for
        /// parameter 60 is queued and 0 is returned as a placeholder.
        /// </summary>
        public double ReadRawMoisture(bool AddToQueue, char Mode)
        {
            if (AddToQueue == false)
            {
                return ReadRawMoisture(Mode);
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                // 0d makes ReturnValue a double, matching the type this read returns.
                currentupdate.ReturnValue = 0d;
                currentupdate.SendParameter = Parameter.RAWMOISTURE;
                currentupdate.ParamNumber = 60;
                // The mode travels as a one-character string; the default NUL mode becomes a
                // string holding that single character, not an empty string.
                currentupdate.ExtraParameter = Mode.ToString();
                
                taskqueue.Add(currentupdate);
                return 0;
            }
        }
        #endregion

        #region Filtered Moisture
        /// <summary>
        /// Uses the NUL character as the default mode, like the other per-mode reads.
        /// </summary>
        public double ReadFilteredMoisture()
        {
            return ReadFilteredMoisture(Convert.ToChar(0));
        }
        /// <summary>
        /// Reads parameter 61 for the given mode into the filteredmoisture slot chosen by
        /// GetModeInt and returns that slot's value.
        /// </summary>
        public double ReadFilteredMoisture(Char Mode)
        {
            filteredmoisture[GetModeInt(Mode)] = ReadSensorDouble(61, Mode);

            return (filteredmoisture[GetModeInt(Mode)]);
        }

        public double ReadFilteredMoisture(bool AddToQueue)
        {
            return ReadFilteredMoisture(AddToQueue, Convert.ToChar(0));
        }
        /// <summary>
        /// Queues parameter 61 with the mode as a one-character string in ExtraParameter and
        /// returns 0 as a placeholder.
        /// </summary>
        public double ReadFilteredMoisture(bool AddToQueue, char Mode)
        {
            if (AddToQueue == false)
            {
                return ReadFilteredMoisture(Mode);
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = 0d;
                currentupdate.SendParameter = Parameter.FILTEREDMOISTURE;
                currentupdate.ParamNumber = 61;
                currentupdate.ExtraParameter = Mode.ToString();
                
                taskqueue.Add(currentupdate);
                return 0;
            }
        }
        #endregion

        #region Average Moisture
        /// <summary>
        /// Uses the NUL character as the default mode, like the other per-mode reads.
        /// </summary>
        public double ReadAverageMoisture()
        {
            return ReadAverageMoisture(Convert.ToChar(0));
        }
        /// <summary>
        /// Reads parameter 62 for the given mode into the averagemoisture slot chosen by
        /// GetModeInt, so each mode's average is cached separately.
        /// </summary>
        public double ReadAverageMoisture(Char Mode)
        {
            averagemoisture[GetModeInt(Mode)] = ReadSensorDouble(62, Mode);
            return (averagemoisture[GetModeInt(Mode)]);
        }

        public double ReadAverageMoisture(bool AddToQueue)
        {
            return ReadAverageMoisture(AddToQueue, Convert.ToChar(0));
        }
        /// <summary>
        /// Queues parameter 62 with the mode in ExtraParameter and returns the placeholder 0;
        /// averagemoisture is unchanged.
        /// </summary>
        public double ReadAverageMoisture(bool AddToQueue, char Mode)
        {
            if (AddToQueue == false)
            {
                return ReadAverageMoisture(Mode);
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = 0d;
                currentupdate.SendParameter = Parameter.AVERAGEMOISTURE;
                currentupdate.ParamNumber = 62;
                currentupdate.ExtraParameter = Mode.ToString();
                
                taskqueue.Add(currentupdate);
                return 0;
            }
        }
        #endregion

        #region Raw Unscaled
        /// <summary>
        /// Uses the NUL character as the default mode, like the other per-mode reads.
        /// </summary>
        public double ReadRawUnscaled()
        {
            return ReadRawUnscaled(Convert.ToChar(0));
        }
        /// <summary>
        /// Reads parameter 63 for the given mode into the rawunscaled slot chosen by GetModeInt and
        /// returns it.
        /// </summary>
        public double ReadRawUnscaled(Char Mode)
        {
            rawunscaled[GetModeInt(Mode)] = ReadSensorDouble(63, Mode);
            return (rawunscaled[GetModeInt(Mode)]);
        }

        public double ReadRawUnscaled(bool AddToQueue)
        {
            return ReadRawUnscaled(AddToQueue, Convert.ToChar(0));
        }
        /// <summary>
        /// Queues parameter 63 with the mode in ExtraParameter and returns the placeholder 0.
        /// </summary>
        public double ReadRawUnscaled(bool AddToQueue, char Mode)
        {
            if (AddToQueue == false)
            {
                return ReadRawUnscaled(Mode);
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = 0d;
                currentupdate.SendParameter = Parameter.RAWUNSCALED;
                currentupdate.ParamNumber = 63;
                currentupdate.ExtraParameter = Mode.ToString();
                
                taskqueue.Add(currentupdate);
                return 0;
            }
        }
        #endregion

        #region Raw Unscaled2
        /// <summary>
        /// Unlike the per-mode reads, parameter 45 is read without a mode and cached in the single
        /// rawunscaled2 field rather than in an array.
        /// </summary>
        public double ReadRawUnscaled2()
        {
            rawunscaled2 = ReadSensorDouble(45);
            return rawunscaled2;
        }

        /// <summary>
        /// The queued request carries a null ExtraParameter because parameter 45 takes no mode; 0
        /// is returned as a placeholder.
        /// </summary>
        public double ReadRawUnscaled2(bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadRawUnscaled2();
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = 0d;
                currentupdate.SendParameter = Parameter.RAWUNSCALED2;
                currentupdate.ParamNumber = 45;
                currentupdate.ExtraParameter = null;
                
                taskqueue.Add(currentupdate);
                return 0;
            }
        }
        #endregion

        #region Filtered Unscaled
        /// <summary>
        /// Uses the NUL character as the default mode, like the other per-mode reads.
        /// </summary>
        public double ReadFilteredUnscaled()
        {
            return ReadFilteredUnscaled(Convert.ToChar(0));
        }
        /// <summary>
        /// Reads parameter 64 for the given mode into the filteredunscaled slot chosen by
        /// GetModeInt and returns it.
        /// </summary>
        public double ReadFilteredUnscaled(Char Mode)
        {
            filteredunscaled[GetModeInt(Mode)] = ReadSensorDouble(64, Mode);
            return (filteredunscaled[GetModeInt(Mode)]);
        }

        public double ReadFilteredUnscaled(bool AddToQueue)
        {
            return ReadFilteredUnscaled(AddToQueue, Convert.ToChar(0));
        }
        /// <summary>
        /// Queues parameter 64 with the mode in ExtraParameter and returns the placeholder 0.
        /// </summary>
        public double ReadFilteredUnscaled(bool AddToQueue, char Mode)
        {
            if (AddToQueue == false)
            {
                return ReadFilteredUnscaled(Mode);
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = 0d;
                currentupdate.SendParameter = Parameter.FILTEREDUNSCALED;
                currentupdate.ParamNumber = 64;
                currentupdate.ExtraParameter = Mode.ToString();
                
                taskqueue.Add(currentupdate);
                return 0;
            }
        }
        #endregion

        #region Filtered Unscaled2
        /// <summary>
        /// Parameter 46 is read without a mode and cached in the single filteredunscaled2 field.
        /// </summary>
        public double ReadFilteredUnscaled2()
        {
            filteredunscaled2 = ReadSensorDouble(46);
            return filteredunscaled2;
        }

        public double ReadFilteredUnscaled2(bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadFilteredUnscaled2();
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = 0d;
                currentupdate.SendParameter = Parameter.FILTEREDUNSCALED2;
                currentupdate.ParamNumber = 46;
                currentupdate.ExtraParameter = null;
                
                taskqueue.Add(currentupdate);
                return 0;
            }
        }

        #endregion

        #region Average Unscaled
        /// <summary>
        /// Uses the NUL character as the default mode, like the other per-mode reads.
        /// </summary>
        public double ReadAverageUnscaled()
        {
            return ReadAverageUnscaled(Convert.ToChar(0));
        }
        /// <summary>
        /// Reads parameter 65 for the given mode into the averageunscaled slot chosen by GetModeInt
        /// and returns it.
        /// </summary>
        public double ReadAverageUnscaled(Char Mode)
        {
            averageunscaled[GetModeInt(Mode)] = ReadSensorDouble(65, Mode);
            return (averageunscaled[GetModeInt(Mode)]);
        }

        public double ReadAverageUnscaled(bool AddToQueue)
        {
            return ReadAverageUnscaled(AddToQueue, Convert.ToChar(0));
        }
        /// <summary>
        /// Queues parameter 65 with the mode in ExtraParameter and returns the placeholder 0.
        /// </summary>
        public double ReadAverageUnscaled(bool AddToQueue, char Mode)
        {
            if (AddToQueue == false)
            {
                return ReadAverageUnscaled(Mode);
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = 0d;
                currentupdate.SendParameter = Parameter.AVERAGEUNSCALED;
                currentupdate.ParamNumber = 65;
                currentupdate.ExtraParameter = Mode.ToString();
                
                taskqueue.Add(currentupdate);
                return 0;
            }
        }
        #endregion

        #region BRIX
        /// <summary>
        /// Reads parameter 74 for every model, with no customconfigs check, and caches it in brix.
        /// </summary>
        public double ReadBRIX()
        {
            brix = ReadSensorDouble(74);
            return brix;
        }

        public double ReadBRIX(bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadBRIX();
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = 0d;
                currentupdate.SendParameter = Parameter.BRIX;
                currentupdate.ParamNumber = 74;
                currentupdate.ExtraParameter = null;
                
                taskqueue.Add(currentupdate);
                return 0;
            }
        }
        #endregion

        #region Strain
        /// <summary>
        /// Reads parameter 76 for every model, with no customconfigs check, and caches it in
        /// strain.
        /// </summary>
        public double ReadStrain()
        {
            strain = ReadSensorDouble(76);
            return strain;
        }

        public double ReadStrain(bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadStrain();
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = 0d;
                currentupdate.SendParameter = Parameter.STRAIN;
                currentupdate.ParamNumber = 76;
                currentupdate.ExtraParameter = null;
                
                taskqueue.Add(currentupdate);
                return 0;
            }
        }
        #endregion

        #region Electronics Temperature
        /// <summary>
        /// Reads parameter 66 for every model and caches it in electemp.
        /// </summary>
        public double ReadElectronicsTemperature()
        {
            electemp = ReadSensorDouble(66);
            return electemp;
        }

        public double ReadElectronicsTemperature(bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadElectronicsTemperature();
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = 0d;
                currentupdate.SendParameter = Parameter.ELECTEMP;
                currentupdate.ParamNumber = 66;
                currentupdate.ExtraParameter = null;
                
                taskqueue.Add(currentupdate);
                return 0;
            }
        }
        #endregion

        #region Resonator Temperature
        /// <summary>
        /// Reads parameter 67 for every model and caches it in restemp.
        /// </summary>
        public double ReadResonatorTemperature()
        {
            restemp = ReadSensorDouble(67);
            return restemp;
        }

        public double ReadResonatorTemperature(bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadResonatorTemperature();
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = 0d;
                currentupdate.SendParameter = Parameter.RESTEMP;
                currentupdate.ParamNumber = 67;
                currentupdate.ExtraParameter = null;
                
                taskqueue.Add(currentupdate);
                return 0;
            }
        }
        #endregion

        #region Material Temperature
        /// <summary>
        /// Uses an exclusion list rather than the inclusion lists used elsewhere: the five named
        /// configurations return CommsError without reading, and every other model reads parameter
        /// 75 into mattemp.
        /// </summary>
        public double ReadMaterialTemperature()
        {
            if (customconfigs == SensorConfig.H1 || customconfigs == SensorConfig.HP02V2 || customconfigs == SensorConfig.HM05V1PRE15 || customconfigs == SensorConfig.HM05V1POST15 || customconfigs == SensorConfig.HM06)
            {
                // This early return leaves mattemp unchanged, unlike the switch-based reads in
                // this file, which overwrite their cache with the error value.
                return (CommsError);
            }
            else
            {
                mattemp = ReadSensorDouble(75);
                return mattemp;
            }
        }

        /// <summary>
        /// Queues parameter 75 and returns the placeholder 0; mattemp keeps its previous value.
        /// </summary>
        public double ReadMaterialTemperature(bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadMaterialTemperature();
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = 0d;
                currentupdate.SendParameter = Parameter.MATTEMP;
                currentupdate.ParamNumber = 75;
                currentupdate.ExtraParameter = null;
                
                taskqueue.Add(currentupdate);
                return 0;
            }
        }

        /// <summary>
        /// Only the eleven listed models read the low alarm from parameter 301; others cache
        /// (double)CommsError in mattempalarmlo and return it without communicating.
        /// </summary>
        public double ReadMaterialTempAlarmLow()
        {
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
                    mattempalarmlo = ReadSensorDouble(301);
                    break;
                default:
                    mattempalarmlo = (double)CommsError;
                    break;
            }
            return mattempalarmlo;
        }

        /// <summary>
        /// Queues parameter 301 and returns the placeholder 0; mattempalarmlo keeps its previous
        /// value.
        /// </summary>
        public double ReadMaterialTempAlarmLow(bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadMaterialTempAlarmLow();
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_PROGRAM;
                currentupdate.ReturnValue = 0d;
                currentupdate.SendParameter = Parameter.MATTEMPALARMLO;
                currentupdate.ParamNumber = 301;
                currentupdate.ExtraParameter = null;
                
                taskqueue.Add(currentupdate);
                return 0;
            }
        }

        /// <summary>
        /// No range is checked on the alarm value; for the listed models any double goes to
        /// WriteToSensor as parameter 301, and mattempalarmlo changes only when the write succeeds.
        /// Unlisted models return HS_FAIL without any traffic.
        /// </summary>
        public HS_STATUS WriteMaterialTempAlarmLow(double Number)
        {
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
                    if (WriteToSensor(301, Number) == HS_STATUS.HS_SUCCESS)
                    {
                        //Remember what we have now written
                        mattempalarmlo = Number;
                        return HS_STATUS.HS_SUCCESS;
                    }
                    else
                    {
                        return HS_STATUS.HS_FAIL;
                    }
                default:
                    return HS_STATUS.HS_FAIL;
            }
        }

        /// <summary>
        /// Queues the value without a model or range check and always returns HS_SUCCESS, which
        /// only means the entry was added to taskqueue.
        /// </summary>
        public HS_STATUS WriteMaterialTempAlarmLow(double Number, bool AddToQueue)
        {
            if (AddToQueue == false)
            {
                return WriteMaterialTempAlarmLow(Number);
            }
            else
            {
                SensorUpdate currentupdate = default(SensorUpdate);
                currentupdate.MessageTyperequired = (MessageType)HS_REQUEST_MODE.HS_REQUEST_CHECK;
                currentupdate.ReturnValue = Number;
                currentupdate.SendParameter = Parameter.MATTEMPALARMLO;
                currentupdate.ParamNumber = 301;
                currentupdate.ExtraParameter = null;
                
                taskqueue.Add(currentupdate);
                return HS_STATUS.HS_SUCCESS;
            }
        }

        /// <summary>
        /// Uses the same model list as ReadMaterialTempAlarmLow but reads parameter 302 into
        /// mattempalarmhi; unlisted models cache and return (double)CommsError.
        /// </summary>
        public double ReadMaterialTempAlarmHigh()
        {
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
                    mattempalarmhi = ReadSensorDouble(302);
                    break;
                default:
                    mattempalarmhi = (double)CommsError;
                    break;
            }
            return mattempalarmhi;
        }
        #endregion

        #endregion

    }
}
