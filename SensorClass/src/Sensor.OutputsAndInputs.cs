/*
 * Reads and writes a sensor's calibration, output, input/output and frequency-calibration
 * settings, keeping each value in a cached field of the partial class. Most settings come in pairs
 * of methods. The direct form talks to the sensor through ReadSensorInt, ReadSensorDouble,
 * ReadSensorString or WriteToSensor, and it changes the cache only when the write succeeds. The
 * AddToQueue overload, when true, builds a SensorUpdate, appends it to taskqueue and at once
 * returns a placeholder or HS_SUCCESS. The customconfigs model decides which settings are allowed,
 * and unsupported models get HS_FAIL or a marker such as CommsError, -99 or an empty string
 * without any sensor traffic. The output-variable writes reuse the mode letter cached by the
 * matching read, so that read should come first. The numbers sent are the sensor's parameter
 * numbers, as in the other files; the Parameter values only name the queued tasks.
 */
using System;
using System.IO.Ports;
using HydroLinkProtocol;

namespace SensorClass
{
    public partial class Sensor
    {
        /// <summary>
        /// Sends the calibration number and rule count to the sensor as one space-separated string,
        /// so Calibration 2 and NewRules 3 become "2 3". Only the listed models and UNSPECIFIED are
        /// tried. Any other model, or a count outside the range checked below, returns HS_FAIL
        /// without sending anything. calibrules changes only after WriteToSensor reports
        /// HS_SUCCESS, so a failed write leaves the cached count as it was.
        /// </summary>
        public HS_STATUS WriteCalibrationRules(int Calibration, int NewRules)
        {
            HS_STATUS ReturnValue;
            // The model check comes before the range check, so an unsupported model fails even
            // when the rule count is valid.
            switch (this.customconfigs)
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
                    if (NewRules >= 0 && NewRules < 6)//Max 6 rules.
                    {
                        string NewValue = Calibration.ToString() + " " + NewRules.ToString();
                        if (this.WriteToSensor(324, NewValue) == HS_STATUS.HS_SUCCESS)
                        {
                            calibrules = NewRules;
                            ReturnValue = HS_STATUS.HS_SUCCESS;
                        }
                        else
                        {
                            ReturnValue = HS_STATUS.HS_FAIL;
                        }
                    }
                    else
                    {
                        ReturnValue = HS_STATUS.HS_FAIL;
                    }
                    break;
                default:
                    ReturnValue = HS_STATUS.HS_FAIL;
                    break;
            }
            return ReturnValue;
        }
        /// <summary>
        /// With AddToQueue false this behaves exactly like the two-argument overload. With true,
        /// the write is only appended to taskqueue as a SensorUpdate, and HS_SUCCESS means it was
        /// queued, not that the sensor accepted it. calibrules is not changed on this path.
        /// </summary>
        public HS_STATUS WriteCalibrationRules(int Calibration, int NewRules, Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return this.WriteCalibrationRules(Calibration, NewRules);
            }
            else
            {
                switch (this.customconfigs)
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
                        if (NewRules >= 0 && NewRules < 6)
                        {
                            string NewValue = Calibration.ToString() + " " + NewRules.ToString();
                            // The update carries the message type, the value to send, and the
                            // parameter both as an enum and as its number. ExtraParameter stays
                            // null because the calibration number already travels inside the value
                            // string.
                            SensorUpdate NewUpdate = new SensorUpdate();
                            NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_WRITE;
                            NewUpdate.ReturnValue = NewValue;
                            NewUpdate.SendParameter = Parameter.CALIBRATIONRULES;
                            NewUpdate.ParamNumber = 324;
                            NewUpdate.ExtraParameter = null;
                            // taskqueue is shared by every queued read and write of this sensor,
                            // and entries are appended in the order the calls are made.
                            taskqueue.Add(NewUpdate);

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
        }
        /// <summary>
        /// Reads one calibration point with parameter 305 and parses its space-separated fields
        /// into calibpoints[Index], which is also the return value. Index must lie inside
        /// calibpoints' bounds, or the array access throws. Models outside the list get CommsError
        /// in every numeric field, with zero for TimeStamp and Include.
        /// </summary>
        public _calpoint ReadCalibrationPoint(int Calibration, int Index)
        {
            switch (this.customconfigs)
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
                    // The two extra arguments select which calibration and which point within it
                    // the sensor reports.
                    string CalibCoefs = ReadSensorString(305, Calibration, Index);
                    string[] CalibCoefsArray = CalibCoefs.Split(' ');
                    // j counts non-empty tokens rather than array positions, so the empty strings
                    // that Split makes from repeated spaces do not shift the fields. For example,
                    // "1.2 3.4 5 6 7 12.5 1000 1 wet sand" gives F 1.2, A 3.4, V 5, E 6, I 7,
                    // Moisture 12.5, TimeStamp 1000, Include 1 and Note "wet sand ".
                    int j = 0;
                    // Note is cleared first because case 8 appends to it. Without this, every read
                    // would add words onto the previous note.
                    calibpoints[Index].Note = "";
                    for (int i = 0; i < CalibCoefsArray.Length; i++)
                    {
                        if (CalibCoefsArray[i] != "" && CalibCoefsArray[i] != " ")
                        {
                            // A token that fails to convert is swallowed, and its field keeps
                            // whatever value it held before. j still advances afterwards, so the
                            // later tokens still land in their own fields.
                            try
                            {
                                switch (j)
                                {
                                    case 0: calibpoints[Index].Unscaled_F = Convert.ToDouble(CalibCoefsArray[i]); break;
                                    case 1: calibpoints[Index].Unscaled_A = Convert.ToDouble(CalibCoefsArray[i]); break;
                                    case 2: calibpoints[Index].Unscaled_V = Convert.ToDouble(CalibCoefsArray[i]); break;
                                    case 3: calibpoints[Index].Unscaled_E = Convert.ToDouble(CalibCoefsArray[i]); break;
                                    case 4: calibpoints[Index].Unscaled_I = Convert.ToDouble(CalibCoefsArray[i]); break;
                                    case 5: calibpoints[Index].Moisture = Convert.ToDouble(CalibCoefsArray[i]); break;
                                    case 6: calibpoints[Index].TimeStamp = Convert.ToUInt32(CalibCoefsArray[i]); break;
                                    case 7: calibpoints[Index].Include = Convert.ToInt32(CalibCoefsArray[i]); break;
                                    case 8: calibpoints[Index].Note += CalibCoefsArray[i] + " "; break;
                                }
                            }
                            catch
                            {
                            }
                            j++;
                            // Holding j at 8 sends every token from the ninth onward into Note,
                            // each followed by a space, so a note that contains spaces is rebuilt
                            // word by word.
                            if (j > 8)
                            {
                                j = 8;
                            }
                        }
                    }
                    break;
                default:
                    // Every field is set to a known marker rather than left stale, so callers can
                    // tell that this model gave no point data.
                    calibpoints[Index].Unscaled_F = CommsError;
                    calibpoints[Index].Unscaled_A = CommsError;
                    calibpoints[Index].Unscaled_V = CommsError;
                    calibpoints[Index].Unscaled_E = CommsError;
                    calibpoints[Index].Unscaled_I = CommsError;
                    calibpoints[Index].Moisture = CommsError;
                    calibpoints[Index].TimeStamp = 0;
                    calibpoints[Index].Include = 0;
                    calibpoints[Index].Note = "";
                    break;
            }
            return calibpoints[Index];
        }
        /// <summary>
        /// Builds "Calibration Index " followed by pointdata.ToString() and writes it to parameter
        /// 305, the same parameter that ReadCalibrationPoint parses. No model check is made here.
        /// The cached point is replaced only when WriteToSensor reports success.
        /// </summary>
        public HS_STATUS WriteCalibrationPoint(int Calibration, int Index, _calpoint pointdata)
        {
            string NewValue = Calibration.ToString() + " ";
            NewValue += Index.ToString() + " ";
            NewValue += pointdata.ToString();
            if (this.WriteToSensor(305, NewValue) == HS_STATUS.HS_SUCCESS)
            {
                calibpoints[Index] = pointdata;
                return HS_STATUS.HS_SUCCESS;
            }
            else
            {
                return HS_STATUS.HS_FAIL;
            }
        }
        /// <summary>
        /// Shortcut that reads the coefficient set at index 0.
        /// </summary>
        public string ReadCalibrationCoefficientsArray()
        {
            return ReadCalibrationCoefficientsArray(0);
        }
        /// <summary>
        /// Reads parameter 319 for the given index and returns the raw reply. It fills six entries
        /// each of calibcoeffA, calibcoeffB and calibcoeffC from consecutive triples of tokens.
        /// Models outside the list fall back to ReadCalibrationCoefficients and return an empty
        /// string.
        /// </summary>
        public string ReadCalibrationCoefficientsArray(int Index)
        {
            string CalibCoefs;
            switch (this.customconfigs)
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
                    CalibCoefs = ReadSensorString(319, Index);
                    string[] CalibCoefsArray = CalibCoefs.Split(' ');
                    // Token i*3 is A, i*3+1 is B and i*3+2 is C, so i = 2 uses tokens 6, 7 and 8.
                    // Positions come straight from Split(' '), so the reply must use single
                    // spaces; empty tokens are not skipped here as they are in
                    // ReadCalibrationPoint.
                    for (int i = 0; i < 6; i++)
                    {
                        // A missing or unparsable token throws inside the try and is swallowed.
                        // Entries of that triple that converted before the throw are kept, and the
                        // loop goes on with the next i. A reply with fewer than 18 tokens
                        // therefore leaves the missing entries with their old values.
                        try
                        {
                            calibcoeffA[i] = Convert.ToDouble(CalibCoefsArray[i * 3]);
                            calibcoeffB[i] = Convert.ToDouble(CalibCoefsArray[i * 3 + 1]);
                            calibcoeffC[i] = Convert.ToDouble(CalibCoefsArray[i * 3 + 2]);
                        }
                        catch
                        {
                        }
                    }
                    break;
                default:
                    this.ReadCalibrationCoefficients();
                    CalibCoefs = "";
                    break;
            }
            return CalibCoefs;
        }
        /// <summary>
        /// Reads the output type with no model check and caches it in configoutputtype.
        /// </summary>
        public int ReadConfigOutputType()
        {
            configoutputtype = ReadSensorInt(5);
            return configoutputtype;
        }
        /// <summary>
        /// With AddToQueue true the read is only queued. The returned 0 is a placeholder rather
        /// than the sensor's value, and configoutputtype is not changed here.
        /// </summary>
        public int ReadConfigOutputType(Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadConfigOutputType();
            }
            else
            {
                SensorUpdate NewUpdate = new SensorUpdate();
                NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_READ;
                // The placeholder ReturnValue has the type the read produces: 0 for ints, 0.0 for
                // doubles and "" for strings.
                NewUpdate.ReturnValue = 0;
                NewUpdate.SendParameter = Parameter.CONFIGOUTPUTTYPE;
                NewUpdate.ParamNumber = 5;
                NewUpdate.ExtraParameter = null;
                taskqueue.Add(NewUpdate);

                return 0;
            }
        }
        /// <summary>
        /// Accepts only 0, 1 or 2, and any other number fails without contacting the sensor.
        /// configoutputtype follows the sensor only when the write succeeds.
        /// </summary>
        public HS_STATUS WriteConfigOutputType(int Number)
        {
            if (Number >= 0 && Number < 3)
            {
                if (this.WriteToSensor(5, Number) == HS_STATUS.HS_SUCCESS)
                {
                    configoutputtype = Number;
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
        /// The queued form repeats the 0-to-2 check before queuing, so a rejected value never
        /// reaches taskqueue. HS_SUCCESS here means only that the write was queued.
        /// </summary>
        public HS_STATUS WriteConfigOutputType(int Number, Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return this.WriteConfigOutputType(Number);
            }
            else
            {
                if (Number >= 0 && Number < 3)
                {
                    SensorUpdate NewUpdate = new SensorUpdate();
                    NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_WRITE;
                    NewUpdate.ReturnValue = Number;
                    NewUpdate.SendParameter = Parameter.CONFIGOUTPUTTYPE;
                    NewUpdate.ParamNumber = 5;
                    NewUpdate.ExtraParameter = null;
                    taskqueue.Add(NewUpdate);
                }
                else
                {
                    return HS_STATUS.HS_FAIL;
                }

                return HS_STATUS.HS_SUCCESS;
            }
        }
        /// <summary>
        /// Reads UNSCALEDTYPE2 on the listed models, while any other model gets CommsError cast to
        /// int. Either value is cached in unscaledtype2 and returned.
        /// </summary>
        public int ReadUnscaledType2()
        {
            switch (this.customconfigs)
            {
                case SensorConfig.HP03:
                case SensorConfig.HPXT:
                case SensorConfig.HPXT2:
                case SensorConfig.HM07:
                case SensorConfig.HM08:
                case SensorConfig.HMXT:
                case SensorConfig.HMXT_EX:
                case SensorConfig.HT02:
                case SensorConfig.HPSE1:
                case SensorConfig.HPSE2:
                case SensorConfig.HPORB2:
                case SensorConfig.HPORB3:
                case SensorConfig.HL01:
                case SensorConfig.HITEMPMIX:
                case SensorConfig.HITEMPPROBE:
                case SensorConfig.UNSPECIFIED:
                    unscaledtype2 = ReadSensorInt(47);
                    break;
                default:
                    unscaledtype2 = (int)CommsError;
                    break;
            }
            return unscaledtype2;
        }
        /// <summary>
        /// A queued read returns the placeholder 0 and leaves unscaledtype2 untouched until the
        /// queue is handled elsewhere.
        /// </summary>
        public int ReadUnscaledType2(Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadUnscaledType2();
            }
            else
            {
                SensorUpdate NewUpdate = new SensorUpdate();
                NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_READ;
                NewUpdate.ReturnValue = 0;
                NewUpdate.SendParameter = Parameter.UNSCALEDTYPE2;
                NewUpdate.ParamNumber = 47;
                NewUpdate.ExtraParameter = null;
                taskqueue.Add(NewUpdate);

                return 0;
            }
        }
        /// <summary>
        /// Valid values are 0 to 4 on the same models the read supports. An out-of-range number or
        /// another model fails before any write is attempted.
        /// </summary>
        public HS_STATUS WriteUnscaledType2(int Number)
        {
            switch (this.customconfigs)
            {
                case SensorConfig.HP03:
                case SensorConfig.HPXT:
                case SensorConfig.HPXT2:
                case SensorConfig.HM07:
                case SensorConfig.HM08:
                case SensorConfig.HMXT:
                case SensorConfig.HMXT_EX:
                case SensorConfig.HT02:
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
                        if (this.WriteToSensor(47, Number) == HS_STATUS.HS_SUCCESS)
                        {
                            unscaledtype2 = Number;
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
        /// With AddToQueue false this delegates to the direct write, including its model check.
        /// Numbers outside 0 to 4 fail and are not queued.
        /// </summary>
        public HS_STATUS WriteUnscaledType2(int Number, Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return this.WriteUnscaledType2(Number);
            }
            else
            {
                if (Number >= 0 && Number < 5)
                {
                    SensorUpdate NewUpdate = new SensorUpdate();
                    NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_WRITE;
                    NewUpdate.ReturnValue = Number;
                    NewUpdate.SendParameter = Parameter.UNSCALEDTYPE2;
                    NewUpdate.ParamNumber = 47;
                    NewUpdate.ExtraParameter = null;
                    taskqueue.Add(NewUpdate);
                }
                else
                {
                    return HS_STATUS.HS_FAIL;
                }

                return HS_STATUS.HS_SUCCESS;
            }
        }
        /// <summary>
        /// Only the orb models and UNSPECIFIED are read from the sensor, and the others get
        /// CommsError cast to int.
        /// </summary>
        public int ReadConfigOrbArmType()
        {
            switch (this.customconfigs)
            {
                case SensorConfig.HPORBPOST214:
                case SensorConfig.HPORB2:
                case SensorConfig.HPORB3:
                case SensorConfig.UNSPECIFIED:
                    configorbarmtype = ReadSensorInt(79);
                    break;
                default:
                    configorbarmtype = (int)CommsError;
                    break;
            }
            return configorbarmtype;
        }
        /// <summary>
        /// A queued read returns the placeholder 0 and does not touch configorbarmtype.
        /// </summary>
        public int ReadConfigOrbArmType(Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadConfigOrbArmType();
            }
            else
            {
                SensorUpdate NewUpdate = new SensorUpdate();
                NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_READ;
                NewUpdate.ReturnValue = 0;
                NewUpdate.SendParameter = Parameter.CONFIGORBARMTYPE;
                NewUpdate.ParamNumber = 79;
                NewUpdate.ExtraParameter = null;
                taskqueue.Add(NewUpdate);

                return 0;
            }
        }
        /// <summary>
        /// The arm type must be one of 0, 16, 32, 33, 34 or 35. Any other number, such as 17, fails
        /// without writing, and so does any model outside the orb group. configorbarmtype changes
        /// only after a successful write.
        /// </summary>
        public HS_STATUS WriteConfigOrbArmType(int Number)
        {
            switch (this.customconfigs)
            {
                case SensorConfig.HPORBPOST214:
                case SensorConfig.HPORB2:
                case SensorConfig.HPORB3:
                case SensorConfig.UNSPECIFIED:
                    switch (Number)
                    {
                        case 0:
                        case 16:
                        case 32:
                        case 33:
                        case 34:
                        case 35:
                            if (this.WriteToSensor(79, Number) == HS_STATUS.HS_SUCCESS)
                            {
                                configorbarmtype = Number;
                                return HS_STATUS.HS_SUCCESS;
                            }
                            else
                            {
                                return HS_STATUS.HS_FAIL;
                            }
                        default:
                            return HS_STATUS.HS_FAIL;
                    }


                default:
                    return HS_STATUS.HS_FAIL;
            }
        }
        /// <summary>
        /// Checks the same set of accepted numbers as the direct write before queuing. HS_SUCCESS
        /// means only that the update was queued.
        /// </summary>
        public HS_STATUS WriteConfigOrbArmType(int Number, Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return this.WriteConfigOrbArmType(Number);
            }
            else
            {
                switch (Number)
                {
                    case 0:
                    case 16:
                    case 32:
                    case 33:
                    case 34:
                    case 35:
                        SensorUpdate NewUpdate = new SensorUpdate();
                        NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_WRITE;
                        NewUpdate.ReturnValue = Number;
                        NewUpdate.SendParameter = Parameter.CONFIGORBARMTYPE;
                        NewUpdate.ParamNumber = 79;
                        NewUpdate.ExtraParameter = null;
                        taskqueue.Add(NewUpdate);
                        break;
                    default:
                        return HS_STATUS.HS_FAIL;
                }
                return HS_STATUS.HS_SUCCESS;
            }
        }
        /// <summary>
        /// Only HPORB3 has its arm ID read. Every other model gets an empty string in
        /// configorbarmID without contacting the sensor.
        /// </summary>
        public string ReadConfigOrbArmID()
        {
            switch (this.customconfigs)
            {
                case SensorConfig.HPORB3:
                    configorbarmID = ReadSensorString(92);
                    break;
                default:
                    configorbarmID = "";
                    break;
            }
            return configorbarmID;
        }
        /// <summary>
        /// A queued read returns "" as its placeholder.
        /// </summary>
        public string ReadConfigOrbArmID(Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadConfigOrbArmID();
            }
            else
            {
                SensorUpdate NewUpdate = new SensorUpdate();
                NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_READ;
                NewUpdate.ReturnValue = "";
                NewUpdate.SendParameter = Parameter.CONFIGORBARMID;
                NewUpdate.ParamNumber = 92;
                NewUpdate.ExtraParameter = null;
                taskqueue.Add(NewUpdate);

                return "";
            }
        }
        /// <summary>
        /// The reply is a number, optionally followed by a mode letter F, A, V, E or I. The letter
        /// is kept in outputmode for later writes, and the number before it goes into
        /// outputvariable. Any parse failure yields -92.
        /// </summary>
        public int ReadConfigOutputVariable()
        {
            int Index;
            string output = ReadSensorString(119);
            try
            {
                // Substring(0, Index - 1) drops the separator in front of the letter. For "5 F"
                // the letter is at 2, giving "5", and "12 A" gives "12". A reply that starts with
                // a letter makes the length -1, which throws and ends as -92.
                Index = output.IndexOfAny(new char[] { 'F', 'A', 'V', 'E', 'I' });
                if (Index != -1)
                {
                    outputmode = output[Index];
                    outputvariable = Convert.ToInt32(output.Substring(0, Index - 1));
                }
                else
                {
                    // Without a letter, the whole reply must be the number, and the mode is
                    // cleared to '\0'.
                    outputmode = '\0';
                    outputvariable = Convert.ToInt32(output);
                }
            }
            catch
            {
                // -92 marks a reply that could not be parsed. outputmode may already hold the new
                // letter if only the number failed to convert.
                outputvariable = -92;
            }
            return outputvariable;
        }
        /// <summary>
        /// A queued read returns the placeholder 0, and neither outputvariable nor outputmode
        /// changes.
        /// </summary>
        public int ReadConfigOutputVariable(Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadConfigOutputVariable();
            }
            else
            {
                SensorUpdate NewUpdate = new SensorUpdate();
                NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_READ;
                NewUpdate.ReturnValue = 0;
                NewUpdate.SendParameter = Parameter.CONFIGOUTPUTVARIABLE;
                NewUpdate.ParamNumber = 119;
                NewUpdate.ExtraParameter = null;
                taskqueue.Add(NewUpdate);

                return 0;
            }
        }
        /// <summary>
        /// Accepts 0 to 13 and sends the number and mode as one string, so 3 with outputmode 'F'
        /// becomes "3 F". The letter is the one cached by ReadConfigOutputVariable, so reading
        /// first carries the sensor's current mode into the write.
        /// </summary>
        public HS_STATUS WriteConfigOutputVariable(int Number)
        {
            if (Number >= 0 && Number < 14)
            {
                if (this.WriteToSensor(119, Number.ToString() + ' ' + outputmode.ToString()) == HS_STATUS.HS_SUCCESS)
                {
                    outputvariable = Number;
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
        /// Checks the range 0 to 13, then queues the number on its own. HS_SUCCESS means only that
        /// the update was queued.
        /// </summary>
        public HS_STATUS WriteConfigOutputVariable(int Number, Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return this.WriteConfigOutputVariable(Number);
            }
            else
            {
                if (Number >= 0 && Number < 14)
                {
                    SensorUpdate NewUpdate = new SensorUpdate();
                    NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_WRITE;
                    NewUpdate.ReturnValue = Number;
                    NewUpdate.SendParameter = Parameter.CONFIGOUTPUTVARIABLE;
                    NewUpdate.ParamNumber = 119;
                    NewUpdate.ExtraParameter = null;
                    taskqueue.Add(NewUpdate);
                }
                else
                {
                    return HS_STATUS.HS_FAIL;
                }

                return HS_STATUS.HS_SUCCESS;
            }
        }
        /// <summary>
        /// Parses the second output the same way as ReadConfigOutputVariable, storing results in
        /// outputmode2 and output2variable. Models outside the list get -99, which keeps them apart
        /// from -92 for an unparsable reply.
        /// </summary>
        public int ReadConfigOutput2Variable()
        {
            int Index;
            switch (this.customconfigs)
            {
                case SensorConfig.HP03:
                case SensorConfig.HP04:
                case SensorConfig.HPXT:
                case SensorConfig.HPXT2:
                case SensorConfig.HM07:
                case SensorConfig.HM08:
                case SensorConfig.HMXT:
                case SensorConfig.HMXT_EX:
                case SensorConfig.HT01:
                case SensorConfig.HT02:
                case SensorConfig.HT03:
                case SensorConfig.HPSE1:
                case SensorConfig.HPSE2:
                case SensorConfig.HPORBPOST214:
                case SensorConfig.HPORB2:
                case SensorConfig.HPORB3:
                case SensorConfig.HL01:
                case SensorConfig.HITEMPMIX:
                case SensorConfig.HITEMPPROBE:
                case SensorConfig.UNSPECIFIED:
                    string output2 = ReadSensorString(120);
                    try
                    {
                        // As for the first output, "7 V" gives letter V at 2 and variable 7, and a
                        // reply that starts with a letter throws and becomes -92.
                        Index = output2.IndexOfAny(new char[] { 'F', 'A', 'V', 'E', 'I' });
                        if (Index != -1)
                        {
                            outputmode2 = output2[Index];
                            output2variable = Convert.ToInt32(output2.Substring(0, Index - 1));
                        }
                        else
                        {
                            outputmode2 = '\0';
                            output2variable = Convert.ToInt32(output2);
                        }
                    }
                    catch
                    {
                        output2variable = -92;
                    }
                    break;
                default:
                    output2variable = -99;
                    break;
            }
            return output2variable;
        }
        public int ReadConfigOutput2Variable(Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadConfigOutput2Variable();
            }
            else
            {
                SensorUpdate NewUpdate = new SensorUpdate();
                NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_READ;
                NewUpdate.ReturnValue = 0;
                NewUpdate.SendParameter = Parameter.CONFIGOUTPUTVARIABLE2;
                NewUpdate.ParamNumber = 120;
                NewUpdate.ExtraParameter = null;
                taskqueue.Add(NewUpdate);

                return 0;
            }
        }
        /// <summary>
        /// Sends a new variable for the second output, where the allowed range depends on the
        /// model. 0 to 9 is allowed for every model. HM07, HPORB2, HPXT, HL01 and HPSE1 also allow
        /// 10 and 11. The later group, including HM08, HPORB3 and UNSPECIFIED, allows 10 to 13. For
        /// example, 11 on HM07 is written, 12 on HM07 fails and 12 on HM08 is written.
        /// </summary>
        public HS_STATUS WriteConfigOutput2Variable(int Number)
        {
            if (Number >= 0 && Number < 14)
            {
                // Models in neither list, such as HT01 or HP03, pass only through the first clause
                // and are limited to 0 to 9.
                if (Number < 10 || (Number < 12 && (this.customconfigs == SensorConfig.HM07 || this.customconfigs == SensorConfig.HPORB2 || this.customconfigs == SensorConfig.HPXT || this.customconfigs == SensorConfig.HL01 || this.customconfigs == SensorConfig.HPSE1)) || (Number < 14 && (this.customconfigs == SensorConfig.HM08 || this.customconfigs == SensorConfig.HMXT || this.customconfigs == SensorConfig.HMXT_EX || this.customconfigs == SensorConfig.HPORB3 || this.customconfigs == SensorConfig.HP04 || this.customconfigs == SensorConfig.HT03 || this.customconfigs == SensorConfig.HPSE2 || this.customconfigs == SensorConfig.HPXT2 || this.customconfigs == SensorConfig.HITEMPPROBE || this.customconfigs == SensorConfig.UNSPECIFIED || this.customconfigs == SensorConfig.HITEMPMIX)))
                {
                    // Sends the number with the cached outputmode2 letter, so
                    // ReadConfigOutput2Variable should run first to keep the sensor's mode.
                    if (this.WriteToSensor(120, Number.ToString() + ' ' + outputmode2.ToString()) == HS_STATUS.HS_SUCCESS)
                    {
                        output2variable = Number;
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
        /// Checks the range 0 to 13, then queues the number on its own. HS_SUCCESS means only that
        /// the update was queued.
        /// </summary>
        public HS_STATUS WriteConfigOutput2Variable(int Number, Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return this.WriteConfigOutput2Variable(Number);
            }
            else
            {
                if (Number >= 0 && Number < 14)
                {
                    SensorUpdate NewUpdate = new SensorUpdate();
                    NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_WRITE;
                    NewUpdate.ReturnValue = Number;
                    NewUpdate.SendParameter = Parameter.CONFIGOUTPUTVARIABLE2;
                    NewUpdate.ParamNumber = 120;
                    NewUpdate.ExtraParameter = null;
                    taskqueue.Add(NewUpdate);
                }
                else
                {
                    return HS_STATUS.HS_FAIL;
                }

                return HS_STATUS.HS_SUCCESS;
            }
        }
        /// <summary>
        /// Reads the low moisture limit of the output as a double, with no model check, and caches
        /// it in outputlowmoisture.
        /// </summary>
        public double ReadOutputLowMoisture()
        {
            outputlowmoisture = ReadSensorDouble(6);
            return outputlowmoisture;
        }
        /// <summary>
        /// A queued read returns the placeholder 0.0 and leaves outputlowmoisture unchanged.
        /// </summary>
        public double ReadOutputLowMoisture(Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadOutputLowMoisture();
            }
            else
            {
                SensorUpdate NewUpdate = new SensorUpdate();
                NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_READ;
                NewUpdate.ReturnValue = 0.0;
                NewUpdate.SendParameter = Parameter.OUTPUTLOWMOISTURE;
                NewUpdate.ParamNumber = 6;
                NewUpdate.ExtraParameter = null;
                taskqueue.Add(NewUpdate);

                return 0.0;
            }
        }
        /// <summary>
        /// Any double is passed on, with no range check and no comparison against the high limit.
        /// Success depends only on WriteToSensor, and the cache changes only when it succeeds.
        /// </summary>
        public HS_STATUS WriteOutputLowMoisture(double Number)
        {
            if (this.WriteToSensor(6, Number) == HS_STATUS.HS_SUCCESS)
            {
                outputlowmoisture = Number;
                return HS_STATUS.HS_SUCCESS;
            }
            else
            {
                return HS_STATUS.HS_FAIL;
            }
        }
        /// <summary>
        /// The queued form performs no check at all, and HS_SUCCESS means only that the update was
        /// queued.
        /// </summary>
        public HS_STATUS WriteOutputLowMoisture(double Number, Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return this.WriteOutputLowMoisture(Number);
            }
            else
            {
                SensorUpdate NewUpdate = new SensorUpdate();
                NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_WRITE;
                NewUpdate.ReturnValue = Number;
                NewUpdate.SendParameter = Parameter.OUTPUTLOWMOISTURE;
                NewUpdate.ParamNumber = 6;
                NewUpdate.ExtraParameter = null;
                taskqueue.Add(NewUpdate);

                return HS_STATUS.HS_SUCCESS;
            }
        }
        /// <summary>
        /// Reads the high moisture limit of the output as a double, with no model check, and caches
        /// it in outputhighmoisture.
        /// </summary>
        public double ReadOutputHighMoisture()
        {
            outputhighmoisture = ReadSensorDouble(7);
            return outputhighmoisture;
        }
        /// <summary>
        /// A queued read returns the placeholder 0.0 and leaves outputhighmoisture unchanged.
        /// </summary>
        public double ReadOutputHighMoisture(Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadOutputHighMoisture();
            }
            else
            {
                SensorUpdate NewUpdate = new SensorUpdate();
                NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_READ;
                NewUpdate.ReturnValue = 0.0;
                NewUpdate.SendParameter = Parameter.OUTPUTHIGHMOISTURE;
                NewUpdate.ParamNumber = 7;
                NewUpdate.ExtraParameter = null;
                taskqueue.Add(NewUpdate);

                return 0.0;
            }
        }
        /// <summary>
        /// Any double is passed on, with no comparison against the low limit. outputhighmoisture
        /// changes only after a successful write.
        /// </summary>
        public HS_STATUS WriteOutputHighMoisture(double Number)
        {
            if (this.WriteToSensor(7, Number) == HS_STATUS.HS_SUCCESS)
            {
                outputhighmoisture = Number;
                return HS_STATUS.HS_SUCCESS;
            }
            else
            {
                return HS_STATUS.HS_FAIL;
            }
        }
        /// <summary>
        /// The queued form performs no check, and HS_SUCCESS means only that the update was queued.
        /// </summary>
        public HS_STATUS WriteOutputHighMoisture(double Number, Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return this.WriteOutputHighMoisture(Number);
            }
            else
            {
                SensorUpdate NewUpdate = new SensorUpdate();
                NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_WRITE;
                NewUpdate.ReturnValue = Number;
                NewUpdate.SendParameter = Parameter.OUTPUTHIGHMOISTURE;
                NewUpdate.ParamNumber = 7;
                NewUpdate.ExtraParameter = null;
                taskqueue.Add(NewUpdate);

                return HS_STATUS.HS_SUCCESS;
            }
        }
        /// <summary>
        /// Reads the input use setting with no model check and caches it in inputuse.
        /// </summary>
        public int ReadInputUse()
        {
            inputuse = ReadSensorInt(8);
            return inputuse;
        }
        /// <summary>
        /// A queued read returns the placeholder 0 and leaves inputuse unchanged.
        /// </summary>
        public int ReadInputUse(Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadInputUse();
            }
            else
            {
                SensorUpdate NewUpdate = new SensorUpdate();
                NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_READ;
                NewUpdate.ReturnValue = 0;
                NewUpdate.SendParameter = Parameter.INPUTUSE;
                NewUpdate.ParamNumber = 8;
                NewUpdate.ExtraParameter = null;
                taskqueue.Add(NewUpdate);

                return 0;
            }
        }
        /// <summary>
        /// Accepts 0 to 4, and anything else fails without contacting the sensor. inputuse follows
        /// the sensor only on success.
        /// </summary>
        public HS_STATUS WriteInputUse(int Number)
        {
            if (Number >= 0 && Number < 5)
            {
                if (this.WriteToSensor(8, Number) == HS_STATUS.HS_SUCCESS)
                {
                    inputuse = Number;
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
        /// With AddToQueue false the direct write and its range check apply. With true, the value
        /// is queued as an INPUTUSE write.
        /// </summary>
        public HS_STATUS WriteInputUse(int Number, Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return this.WriteInputUse(Number);
            }
            else
            {
                if (Number >= 0 && Number < 4)
                {
                    SensorUpdate NewUpdate = new SensorUpdate();
                    NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_WRITE;
                    NewUpdate.ReturnValue = Number;
                    NewUpdate.SendParameter = Parameter.INPUTUSE;
                    NewUpdate.ParamNumber = 8;
                    NewUpdate.ExtraParameter = null;
                    taskqueue.Add(NewUpdate);
                }

                return HS_STATUS.HS_SUCCESS;
            }
        }
        /// <summary>
        /// HP04 and the two HM05V1 models get CommsError with no read. Other models read IO2USE and
        /// keep only 0 to 8, turning anything else, such as 9, into -99.
        /// </summary>
        public int ReadIO2Use()
        {
            if (this.customconfigs == SensorConfig.HP04 || this.customconfigs == SensorConfig.HM05V1PRE15 || this.customconfigs == SensorConfig.HM05V1POST15)
            {
                io2use = (int)CommsError;
            }
            else
            {
                int io2used = ReadSensorInt(9);
                try
                {
                    if (io2used >= 0 && io2used < 9)
                    {
                        io2use = io2used;
                    }
                    else
                    {
                        io2use = -99;
                    }
                }
                catch
                {
                    io2use = -99;
                }
            }
            return io2use;
        }
        /// <summary>
        /// A queued read returns the placeholder 0 and leaves io2use unchanged.
        /// </summary>
        public int ReadIO2Use(Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadIO2Use();
            }
            else
            {
                SensorUpdate NewUpdate = new SensorUpdate();
                NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_READ;
                NewUpdate.ReturnValue = 0;
                NewUpdate.SendParameter = Parameter.IO2USE;
                NewUpdate.ParamNumber = 9;
                NewUpdate.ExtraParameter = null;
                taskqueue.Add(NewUpdate);

                return 0;
            }
        }
        /// <summary>
        /// The same three models fail outright. Others accept 0 to 8, and io2use changes only after
        /// a successful write.
        /// </summary>
        public HS_STATUS WriteIO2Use(int Number)
        {
            if (this.customconfigs == SensorConfig.HP04 || this.customconfigs == SensorConfig.HM05V1PRE15 || this.customconfigs == SensorConfig.HM05V1POST15)
            {
                return HS_STATUS.HS_FAIL;
            }
            else
            {
                if (Number >= 0 && Number <= 8)
                {
                    if (this.WriteToSensor(9, Number) == HS_STATUS.HS_SUCCESS)
                    {
                        io2use = Number;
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
        }
        /// <summary>
        /// With AddToQueue false this delegates to the direct write, including its exclusion of
        /// HP04 and the HM05V1 models.
        /// </summary>
        public HS_STATUS WriteIO2Use(int Number, Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return this.WriteIO2Use(Number);
            }
            else
            {
                if (Number >= 0 && Number <= 8)
                {
                    SensorUpdate NewUpdate = new SensorUpdate();
                    NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_WRITE;
                    NewUpdate.ReturnValue = Number;
                    NewUpdate.SendParameter = Parameter.IO2USE;
                    NewUpdate.ParamNumber = 9;
                    NewUpdate.ExtraParameter = null;
                    taskqueue.Add(NewUpdate);
                }

                return HS_STATUS.HS_SUCCESS;
            }
        }
        /// <summary>
        /// Reads the water calibration frequency (parameter 10, before the air frequency's 11) as a
        /// double, with no model check, and caches it in frequencywatercal.
        /// </summary>
        public double ReadFrequencyWaterCalibration()
        {
            frequencywatercal = ReadSensorDouble(10);
            return frequencywatercal;
        }
        /// <summary>
        /// A queued read returns the placeholder 0.0 and leaves frequencywatercal unchanged.
        /// </summary>
        public double ReadFrequencyWaterCalibration(Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return ReadFrequencyWaterCalibration();
            }
            else
            {
                SensorUpdate NewUpdate = new SensorUpdate();
                NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_READ;
                NewUpdate.ReturnValue = 0.0;
                NewUpdate.SendParameter = Parameter.FREQUENCYWATERCAL;
                NewUpdate.ParamNumber = 10;
                NewUpdate.ExtraParameter = null;
                taskqueue.Add(NewUpdate);

                return 0.0;
            }
        }
        /// <summary>
        /// Only positive values are written. 0, negative numbers and NaN, for which Number &gt; 0
        /// is false, fail before any sensor traffic.
        /// </summary>
        public HS_STATUS WriteFrequencyWaterCalibration(double Number)
        {
            if (Number > 0)
            {
                if (this.WriteToSensor(10, Number) == HS_STATUS.HS_SUCCESS)
                {
                    frequencywatercal = Number;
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
        /// With AddToQueue false this delegates to the direct write and its positivity check.
        /// </summary>
        public HS_STATUS WriteFrequencyWaterCalibration(double Number, Boolean AddToQueue)
        {
            if (AddToQueue == false)
            {
                return this.WriteFrequencyWaterCalibration(Number);
            }
            else
            {
                if (Number > 0)
                {
                    SensorUpdate NewUpdate = new SensorUpdate();
                    NewUpdate.MessageTyperequired = HydroLink.MessageType.MESSAGE_WRITE;
                    NewUpdate.ReturnValue = Number;
                    NewUpdate.SendParameter = Parameter.FREQUENCYWATERCAL;
                    NewUpdate.ParamNumber = 10;
                    NewUpdate.ExtraParameter = null;
                    taskqueue.Add(NewUpdate);
                }

                return HS_STATUS.HS_SUCCESS;
            }
        }
        /// <summary>
        /// Reads parameter 11 directly as a double rather than through the Parameter enum, with no
        /// model check, and caches it in frequencyaircal.
        /// </summary>
        public double ReadFrequencyAirCalibration()
        {
            frequencyaircal = ReadSensorDouble(11);
            return frequencyaircal;
        }
    }

}
