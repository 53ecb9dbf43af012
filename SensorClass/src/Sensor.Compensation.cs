/*
 * Reads and writes the probe's calibration, temperature offset, compensation coefficient and
 * averaging parameters, each through a pair of overloads. The overload without a queue flag talks
 * to the sensor at once through ReadSensorDouble, ReadSensorInt or WriteToSensor. The overload
 * with a flag either forwards to that one or builds a SensorUpdate and appends it to taskqueue for
 * later handling. Every direct call caches its result in a per-parameter field such as
 * amplitudeaircal or avholddelay, and writes refresh that field only once WriteToSensor reports
 * HS_SUCCESS. Settings that some probe models lack are gated by a switch on customconfigs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HydroLinkProtocol;
using System.IO.Ports;

namespace SensorClass
{
    /// <summary>
    /// this class handles controlling all of the parameters and updates of the sensor.
    /// </summary>
    public partial class Sensor
    {
        #region Execute Task Queue Reading Methods
        /// <summary>
        /// this function reads parameter 11 from the sensor to determine the current frequency air cal
        /// </summary>
        /// <returns>returns the current frequency air cal from the sensor</returns>
        public double ReadFrequencyAirCalibration(bool AddToQueue)
        {
            // With AddToQueue false the call goes straight to the parameterless overload and
            // returns its value. Otherwise nothing is read now and 0.0 comes back as a
            // placeholder, so callers of the queued form must not treat the return value as the
            // calibration.
            if (!AddToQueue)
            {
                return ReadFrequencyAirCalibration();
            }
            else
            {
                // The queued request carries everything needed later: READ as the message type,
                // the Parameter tag FREQUENCYAIRCAL, the parameter number 11 and a zero
                // ReturnValue, with no extra parameter. SendParameter and ParamNumber are both set
                // by hand, so they must be kept naming the same setting when either is changed.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.READ;
                Update.ReturnValue = 0.0;
                Update.SendParameter = Parameter.FREQUENCYAIRCAL;
                Update.ParamNumber = 11;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return 0.0;
            }
        }

        /// <summary>
        /// this function sets the value for the frequency air calibration.
        /// </summary>
        /// <param name="Number">the value to be set for the frequency air calibration</param>
        /// <returns>returns HS_SUCCESS if the value was reported successfully, and HS_FAIL is comms was broken.</returns>
        public HS_STATUS WriteFrequencyAirCalibration(double Number)
        {
            // Only strictly positive calibrations are sent. Zero or any negative value returns
            // HS_FAIL without touching the sensor or the cached frequencyaircal; for example 1.5
            // goes on to WriteToSensor(11, 1.5), while 0.0 or -2.0 stops here.
            if (Number > 0)
            {
                if (WriteToSensor(11, Number) == HS_STATUS.HS_SUCCESS)
                {
                    // The cache is updated only after the sensor accepted the write, so
                    // frequencyaircal never picks up a value that this method failed to send to
                    // parameter 11.
                    frequencyaircal = Number;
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
        /// this function sets the value for the frequency air calibration.
        /// </summary>
        /// <param name="Number">the value to be set for the frequency air calibration</param>
        /// <returns>returns HS_SUCCESS if the value was reported successfully, and HS_FAIL is comms was broken.</returns>
        public HS_STATUS WriteFrequencyAirCalibration(double Number, bool AddToQueue)
        {
            // The unqueued path delegates to the single-argument overload, so the positive check
            // and the cache update are kept in one place.
            if (!AddToQueue)
            {
                return WriteFrequencyAirCalibration(Number);
            }
            else
            {
                // The same positive check runs before queueing, so a value of 0 or below adds no
                // entry to taskqueue.
                if (Number > 0)
                {
                    SensorUpdate Update = new SensorUpdate();
                    Update.MessageTyperequired = HydroLink.MessageType.WRITE;
                    // For WRITE entries ReturnValue carries the value to be written, here Number
                    // unchanged, rather than a result read back.
                    Update.ReturnValue = Number;
                    Update.SendParameter = Parameter.FREQUENCYAIRCAL;
                    Update.ParamNumber = 11;
                    Update.ExtraParameter = null;
                    taskqueue.Add(Update);
                }
                return HS_STATUS.HS_SUCCESS;
            }
        }

        /// <summary>
        /// this function reads the value from parameter 39 to get the current amplitude water calibration
        /// </summary>
        /// <returns>the value read from the sensor</returns>
        public double ReadAmplitudeWaterCalibration()
        {
            // Parameter 39 is read as a double and stored in amplitudewatercal before it is
            // returned, so the field matches what this call hands back.
            amplitudewatercal = ReadSensorDouble(39);
            return amplitudewatercal;
        }

        /// <summary>
        /// this function reads the value from parameter 39 to get the current amplitude water calibration
        /// </summary>
        /// <returns>the value read from the sensor</returns>
        public double ReadAmplitudeWaterCalibration(bool AddToQueue)
        {
            // A false flag performs the read now; a true flag only queues a READ for parameter 39
            // and returns the placeholder 0.0.
            if (!AddToQueue)
            {
                return ReadAmplitudeWaterCalibration();
            }
            else
            {
                // The AMPLITUDEWATERCAL tag and parameter number 39 must stay paired, matching the
                // number used by the direct read and write.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.READ;
                Update.ReturnValue = 0.0;
                Update.SendParameter = Parameter.AMPLITUDEWATERCAL;
                Update.ParamNumber = 39;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return 0.0;
            }
        }

        /// <summary>
        /// this function writes a value to the amplitude water calibration in the sensor
        /// </summary>
        /// <param name="Number">the value to give to the amplitude water calibration</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteAmplitudeWaterCalibration(double Number)
        {
            // Values of 0 or below are refused with HS_FAIL before any sensor traffic; for example
            // 0.8 is sent to parameter 39, while -0.8 is not.
            if (Number > 0)
            {
                if (WriteToSensor(39, Number) == HS_STATUS.HS_SUCCESS)
                {
                    // amplitudewatercal follows the sensor only after a successful write, so a
                    // failed send leaves the previous cached value in place.
                    amplitudewatercal = Number;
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
        /// this function writes a value to the amplitude water calibration in the sensor
        /// </summary>
        /// <param name="Number">the value to give to the amplitude water calibration</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteAmplitudeWaterCalibration(double Number, bool AddToQueue)
        {
            // This overload returns early instead of using an else branch. A false flag writes now
            // through the single-argument overload, including its positive check.
            if (!AddToQueue)
            {
                return WriteAmplitudeWaterCalibration(Number);
            }
            // The positive check is repeated before queueing, so a value of 0 or below puts
            // nothing in taskqueue.
            if (Number > 0)
            {
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.WRITE;
                Update.ReturnValue = Number;
                Update.SendParameter = Parameter.AMPLITUDEWATERCAL;
                Update.ParamNumber = 39;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
            }
            return HS_STATUS.HS_SUCCESS;
        }

        /// <summary>
        /// this function reads the value from parameter 40 to get the current amplitude air calibration
        /// </summary>
        /// <returns>the value read from the sensor</returns>
        public double ReadAmplitudeAirCalibration()
        {
            // Parameter 40 is read as a double and cached in amplitudeaircal; there is no config
            // gate, so every probe model is asked for it.
            amplitudeaircal = ReadSensorDouble(40);
            return amplitudeaircal;
        }

        /// <summary>
        /// this function reads the value from parameter 40 to get the current amplitude air calibration
        /// </summary>
        /// <returns>the value read from the sensor</returns>
        public double ReadAmplitudeAirCalibration(bool AddToQueue)
        {
            // Queued reads return 0.0 at once; the real value is not available from this call.
            if (!AddToQueue)
            {
                return ReadAmplitudeAirCalibration();
            }
            else
            {
                // The request pairs the AMPLITUDEAIRCAL tag with parameter number 40 and a zero
                // ReturnValue as its starting value.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.READ;
                Update.ReturnValue = 0.0;
                Update.SendParameter = Parameter.AMPLITUDEAIRCAL;
                Update.ParamNumber = 40;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return 0.0;
            }
        }

        /// <summary>
        /// this function writes a value to the amplitude air calibration in the sensor
        /// </summary>
        /// <param name="Number">the value to give to the amplitude air calibration</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteAmplitudeAirCalibration(double Number)
        {
            // Strictly positive values only: 2.0 reaches WriteToSensor(40, 2.0), while 0.0 returns
            // HS_FAIL with the cache untouched.
            if (Number > 0)
            {
                if (WriteToSensor(40, Number) == HS_STATUS.HS_SUCCESS)
                {
                    // The cache is set only on HS_SUCCESS, keeping amplitudeaircal equal to the
                    // last value the sensor accepted through this method.
                    amplitudeaircal = Number;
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
        /// this function writes a value to the amplitude air calibration in the sensor
        /// </summary>
        /// <param name="Number">the value to give to the amplitude air calibration</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteAmplitudeAirCalibration(double Number, bool AddToQueue)
        {
            // A false flag writes immediately through the single-argument overload.
            if (!AddToQueue)
            {
                return WriteAmplitudeAirCalibration(Number);
            }
            else
            {
                // Non-positive values are filtered out here as well, so they are never queued.
                if (Number > 0)
                {
                    SensorUpdate Update = new SensorUpdate();
                    Update.MessageTyperequired = HydroLink.MessageType.WRITE;
                    Update.ReturnValue = Number;
                    Update.SendParameter = Parameter.AMPLITUDEAIRCAL;
                    Update.ParamNumber = 40;
                    Update.ExtraParameter = null;
                    taskqueue.Add(Update);
                }
                return HS_STATUS.HS_SUCCESS;
            }
        }

        /// <summary>
        /// this function reads the value from parameter 52 to get the electronics temperature offset
        /// </summary>
        /// <returns>the value read from the sensor divided by 10 to make it a float</returns>
        public double ReadElectronicsTemperatureOffset()
        {
            // The configs HP02, HP02V2, HM05V1PRE15, HM05V1POST15 and HM06 skip the sensor
            // entirely and cache CommsError. Every config not listed falls into default and is
            // read, so any new SensorConfig value is treated as supporting parameter 52 unless it
            // is added here.
            switch (this.customconfigs)
            {
                case SensorConfig.HP02:
                case SensorConfig.HP02V2:
                case SensorConfig.HM05V1PRE15:
                case SensorConfig.HM05V1POST15:
                case SensorConfig.HM06:
                    //not supported
                    electempoffset = CommsError;
                    break;
                default:
                    // The sensor holds the offset as an integer count of tenths; for example a raw
                    // 25 becomes 2.5 and a raw -12 becomes -1.2. Converting to double before
                    // dividing keeps the fraction that integer division would drop.
                    electempoffset = (Convert.ToDouble(ReadSensorInt(52)) / 10.0);
                    break;
            }
            // On unsupported configs the value returned is CommsError, so callers must compare
            // against it before using the result as an offset.
            return electempoffset;
        }

        /// <summary>
        /// this function reads the value from parameter 52 to get the electronics temperature offset
        /// </summary>
        /// <returns>the value read from the sensor divided by 10 to make it a float</returns>
        public double ReadElectronicsTemperatureOffset(bool AddToQueue)
        {
            // A false flag runs the config-gated read now; a true flag only queues a READ for
            // parameter 52 and returns 0.0.
            if (!AddToQueue)
            {
                return ReadElectronicsTemperatureOffset();
            }
            else
            {
                // The queued READ is built the same way for every config; whether the model has
                // parameter 52 is not looked at when queueing.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.READ;
                Update.ReturnValue = 0.0;
                Update.SendParameter = Parameter.ELECTEMPOFFSET;
                Update.ParamNumber = 52;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return 0.0;
            }
        }

        /// <summary>
        /// this function writes a value to the electronics temperature offset in the sensor
        /// </summary>
        /// <param name="Number">the value to give to the electronics temperature offset</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteElectronicsTemperatureOffset(double Number)
        {
            // Unsupported configs fail at once with no sensor traffic and leave electempoffset
            // unchanged. There is no sign check, so negative offsets are written as negative
            // tenths.
            switch (this.customconfigs)
            {
                case SensorConfig.HP02:
                case SensorConfig.HP02V2:
                case SensorConfig.HM05V1PRE15:
                case SensorConfig.HM05V1POST15:
                case SensorConfig.HM06:
                    //not supported
                    return HS_STATUS.HS_FAIL;
                default:
                    // Number is scaled to tenths and rounded by Convert.ToInt32, which rounds
                    // halves to the even integer: 2.54 becomes 25.4 and then 25, and 0.25 becomes
                    // 2.5 and then 2. The unrounded Number is what gets cached, so electempoffset
                    // can differ slightly from the tenths the sensor holds.
                    if (WriteToSensor(52, Convert.ToInt32(Number * 10.0)) == HS_STATUS.HS_SUCCESS)
                    {
                        // The cache is updated only after a successful write.
                        electempoffset = Number;
                        return HS_STATUS.HS_SUCCESS;
                    }
                    else
                    {
                        return HS_STATUS.HS_FAIL;
                    }
            }
        }

        /// <summary>
        /// this function writes a value to the electronics temperature offset in the sensor
        /// </summary>
        /// <param name="Number">the value to give to the electronics temperature offset</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteElectronicsTemperatureOffset(double Number, bool AddToQueue)
        {
            // A false flag goes through the config check and tenths scaling in the single-argument
            // overload.
            if (!AddToQueue)
            {
                return WriteElectronicsTemperatureOffset(Number);
            }
            else
            {
                // The queued entry stores Number unscaled in ReturnValue; neither the config check
                // nor the conversion to tenths happens at this point.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.WRITE;
                Update.ReturnValue = Number;
                Update.SendParameter = Parameter.ELECTEMPOFFSET;
                Update.ParamNumber = 52;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return HS_STATUS.HS_SUCCESS;
            }
        }
        
        /// <summary>
        /// this function reads the value from parameter 53 to get the resonator temperature offset
        /// </summary>
        /// <returns>the value read from the sensor divided by 10 to make it a float</returns>
        public double ReadResonatorTemperatureOffset()
        {
            // The same five configs as for the electronics offset are excluded and cache
            // CommsError; all others read parameter 53.
            switch (this.customconfigs)
            {
                case SensorConfig.HP02:
                case SensorConfig.HP02V2:
                case SensorConfig.HM05V1PRE15:
                case SensorConfig.HM05V1POST15:
                case SensorConfig.HM06:
                    //not supported
                    restempoffset = CommsError;
                    break;
                default:
                    // Tenths again: a raw 7 gives 0.7 and a raw -30 gives -3.0, computed in double
                    // so that the fraction survives.
                    restempoffset = (Convert.ToDouble(ReadSensorInt(53)) / 10.0);
                    break;
            }
            // The result is CommsError on excluded configs, so it should be checked before it is
            // treated as a temperature offset.
            return restempoffset;
        }

        /// <summary>
        /// this function reads the value from parameter 53 to get the resonator temperature offset
        /// </summary>
        /// <returns>the value read from the sensor divided by 10 to make it a float</returns>
        public double ReadResonatorTemperatureOffset(bool AddToQueue)
        {
            // The direct path applies the config gate, while the queued path returns 0.0 and
            // defers the read.
            if (!AddToQueue)
            {
                return ReadResonatorTemperatureOffset();
            }
            else
            {
                // The RESTEMPOFFSET tag is paired with parameter number 53; the queued entry holds
                // no scaling information, only the tag and the number.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.READ;
                Update.ReturnValue = 0.0;
                Update.SendParameter = Parameter.RESTEMPOFFSET;
                Update.ParamNumber = 53;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return 0.0;
            }
        }

        /// <summary>
        /// this function writes a value to the resonator temperature offset in the sensor
        /// </summary>
        /// <param name="Number">the value to give to the resonator temperature offset</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteResonatorTemperatureOffset(double Number)
        {
            // Excluded configs return HS_FAIL before any write and leave restempoffset as it was.
            switch (this.customconfigs)
            {
                case SensorConfig.HP02:
                case SensorConfig.HP02V2:
                case SensorConfig.HM05V1PRE15:
                case SensorConfig.HM05V1POST15:
                case SensorConfig.HM06:
                    //not supported
                    return HS_STATUS.HS_FAIL;
                default:
                    // Number times 10 is rounded to an integer before sending: 1.26 becomes 12.6
                    // and then 13 tenths, while -0.4 becomes -4.
                    if (WriteToSensor(53, Convert.ToInt32(Number * 10.0)) == HS_STATUS.HS_SUCCESS)
                    {
                        // restempoffset keeps the caller's unrounded Number, set only after the
                        // sensor accepted the write.
                        restempoffset = Number;
                        return HS_STATUS.HS_SUCCESS;
                    }
                    else
                    {
                        return HS_STATUS.HS_FAIL;
                    }
            }
        }

        /// <summary>
        /// this function writes a value to the resonator temperature offset in the sensor
        /// </summary>
        /// <param name="Number">the value to give to the resonator temperature offset</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteResonatorTemperatureOffset(double Number, bool AddToQueue)
        {
            // A false flag applies the config gate and the tenths scaling through the
            // single-argument overload.
            if (!AddToQueue)
            {
                return WriteResonatorTemperatureOffset(Number);
            }
            else
            {
                // The queued value is the unscaled offset, and the config is not checked while
                // queueing.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.WRITE;
                Update.ReturnValue = Number;
                Update.SendParameter = Parameter.RESTEMPOFFSET;
                Update.ParamNumber = 53;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return HS_STATUS.HS_SUCCESS;
            }
        }
        
        /// <summary>
        /// this function reads the value from parameter 54 to get the material temperature offset
        /// </summary>
        /// <returns>the value read from the sensor divided by 10 to make it a float</returns>
        public double ReadMaterialTemperatureOffset()
        {
            // Parameter 54 is read only for configs outside the excluded five; the excluded ones
            // cache CommsError without contacting the sensor.
            switch (this.customconfigs)
            {
                case SensorConfig.HP02:
                case SensorConfig.HP02V2:
                case SensorConfig.HM05V1PRE15:
                case SensorConfig.HM05V1POST15:
                case SensorConfig.HM06:
                    //not supported
                    materialtempoffset = CommsError;
                    break;
                default:
                    // The integer reading is treated as tenths, so a raw 15 becomes 1.5.
                    materialtempoffset = (Convert.ToDouble(ReadSensorInt(54)) / 10.0);
                    break;
            }
            // Callers get CommsError back on excluded configs and the scaled offset otherwise.
            return materialtempoffset;
        }

        /// <summary>
        /// this function reads the value from parameter 54 to get the material temperature offset
        /// </summary>
        /// <returns>the value read from the sensor divided by 10 to make it a float</returns>
        public double ReadMaterialTemperatureOffset(bool AddToQueue)
        {
            // Queued reads return 0.0 immediately and leave materialtempoffset untouched.
            if (!AddToQueue)
            {
                return ReadMaterialTemperatureOffset();
            }
            else
            {
                // The MATERIALTEMPOFFSET tag and parameter number 54 identify the queued request.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.READ;
                Update.ReturnValue = 0.0;
                Update.SendParameter = Parameter.MATERIALTEMPOFFSET;
                Update.ParamNumber = 54;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return 0.0;
            }
        }

        /// <summary>
        /// this function writes a value to the material temperature offset in the sensor
        /// </summary>
        /// <param name="Number">the value to give to the material temperature offset</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteMaterialTemperatureOffset(double Number)
        {
            // Excluded configs return HS_FAIL before any write and leave materialtempoffset as it
            // was. The same tenths scaling and rounding apply: -1.26 becomes -12.6 and then -13.
            switch (this.customconfigs)
            {
                case SensorConfig.HP02:
                case SensorConfig.HP02V2:
                case SensorConfig.HM05V1PRE15:
                case SensorConfig.HM05V1POST15:
                case SensorConfig.HM06:
                    //not supported
                    return HS_STATUS.HS_FAIL;
                default:
                    if (WriteToSensor(54, Convert.ToInt32(Number * 10.0)) == HS_STATUS.HS_SUCCESS)
                    {
                        // The cached materialtempoffset is set to the unrounded Number, and only on
                        // success.
                        materialtempoffset = Number;
                        return HS_STATUS.HS_SUCCESS;
                    }
                    else
                    {
                        return HS_STATUS.HS_FAIL;
                    }
            }
        }

        /// <summary>
        /// this function writes a value to the material temperature offset in the sensor
        /// </summary>
        /// <param name="Number">the value to give to the material temperature offset</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteMaterialTemperatureOffset(double Number, bool AddToQueue)
        {
            // A false flag sends the value now through the single-argument overload.
            if (!AddToQueue)
            {
                return WriteMaterialTemperatureOffset(Number);
            }
            else
            {
                // The entry keeps Number unscaled; the conversion to tenths is not applied when
                // queueing.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.WRITE;
                Update.ReturnValue = Number;
                Update.SendParameter = Parameter.MATERIALTEMPOFFSET;
                Update.ParamNumber = 54;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return HS_STATUS.HS_SUCCESS;
            }
        }

        /// <summary>
        /// this function reads parameter 12 from the sensor to determine the current frequency coefficient
        /// </summary>
        /// <returns>returns the current frequency coefficient from the sensor</returns>
        public double ReadElectronicsFrequencyCoefficient()
        {
            // Parameter 12 is read as a double for every config, with no scaling, and cached in
            // elecfreqcoeff.
            elecfreqcoeff = ReadSensorDouble(12);
            return elecfreqcoeff;
        }

        /// <summary>
        /// this function reads parameter 12 from the sensor to determine the current frequency coefficient
        /// </summary>
        /// <returns>returns the current frequency coefficient from the sensor</returns>
        public double ReadElectronicsFrequencyCoefficient(bool AddToQueue)
        {
            // A true flag defers the read and returns the placeholder 0.0 instead of the
            // coefficient.
            if (!AddToQueue)
            {
                return ReadElectronicsFrequencyCoefficient();
            }
            else
            {
                // The ELECFREQCOEFF tag goes with parameter number 12, matching the direct read
                // and write.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.READ;
                Update.ReturnValue = 0.0;
                Update.SendParameter = Parameter.ELECFREQCOEFF;
                Update.ParamNumber = 12;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return 0.0;
            }
        }

        /// <summary>
        /// this function writes the electronics frequency coefficient to the sensor
        /// </summary>
        /// <param name="Number">the value to give to the electronics frequency coefficient</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteElectronicsFrequencyCoefficient(double Number)
        {
            // There is no sign, range or config check, so any double, zero and negative values
            // included, is sent to parameter 12; elecfreqcoeff changes only on success.
            if (WriteToSensor(12, Number) == HS_STATUS.HS_SUCCESS)
            {
                elecfreqcoeff = Number;
                return HS_STATUS.HS_SUCCESS;
            }
            else
            {
                return HS_STATUS.HS_FAIL;
            }
        }

        /// <summary>
        /// this function writes the electronics frequency coefficient to the sensor
        /// </summary>
        /// <param name="Number">the value to give to the electronics frequency coefficient</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteElectronicsFrequencyCoefficient(double Number, bool AddToQueue)
        {
            // The direct path delegates so that the cache update stays in the single-argument
            // overload.
            if (!AddToQueue)
            {
                return WriteElectronicsFrequencyCoefficient(Number);
            }
            else
            {
                // Every value is queued unchanged, since the direct write performs no validation
                // either.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.WRITE;
                Update.ReturnValue = Number;
                Update.SendParameter = Parameter.ELECFREQCOEFF;
                Update.ParamNumber = 12;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return HS_STATUS.HS_SUCCESS;
            }
        }

        /// <summary>
        /// this function reads parameter 55 from the sensor to determine the current frequency coefficient
        /// </summary>
        /// <returns>returns the current frequency coefficient from the sensor</returns>
        public double ReadResonatorFrequencyCoefficient()
        {
            // The same five configs are excluded and cache CommsError. Others read parameter 55 as
            // a plain double, unlike the temperature offsets, which are stored as tenths.
            switch (this.customconfigs)
            {
                case SensorConfig.HP02:
                case SensorConfig.HP02V2:
                case SensorConfig.HM05V1PRE15:
                case SensorConfig.HM05V1POST15:
                case SensorConfig.HM06:
                    //not supported
                    resfreqcoeff = CommsError;
                    break;
                default:
                    resfreqcoeff = ReadSensorDouble(55);
                    break;
            }
            return resfreqcoeff;
        }

        /// <summary>
        /// this function reads parameter 55 from the sensor to determine the current frequency coefficient
        /// </summary>
        /// <returns>returns the current frequency coefficient from the sensor</returns>
        public double ReadResonatorFrequencyCoefficient(bool AddToQueue)
        {
            // With the flag set, only a READ request for parameter 55 is queued and 0.0 is
            // returned.
            if (!AddToQueue)
            {
                return ReadResonatorFrequencyCoefficient();
            }
            else
            {
                // The RESFREQCOEFF tag pairs with parameter number 55.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.READ;
                Update.ReturnValue = 0.0;
                Update.SendParameter = Parameter.RESFREQCOEFF;
                Update.ParamNumber = 55;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return 0.0;
            }
        }

        /// <summary>
        /// this function writes the resonator frequency coefficient to the sensor
        /// </summary>
        /// <param name="Number">the value to give to the resonator frequency coefficient</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteResonatorFrequencyCoefficient(double Number)
        {
            // Excluded configs fail immediately without sensor traffic, leaving resfreqcoeff
            // unchanged.
            switch (this.customconfigs)
            {
                case SensorConfig.HP02:
                case SensorConfig.HP02V2:
                case SensorConfig.HM05V1PRE15:
                case SensorConfig.HM05V1POST15:
                case SensorConfig.HM06:
                    //not supported
                    return HS_STATUS.HS_FAIL;
                default:
                    // The coefficient is sent as a double without scaling, and the cache follows
                    // only a successful write.
                    if (WriteToSensor(55, Number) == HS_STATUS.HS_SUCCESS)
                    {
                        resfreqcoeff = Number;
                        return HS_STATUS.HS_SUCCESS;
                    }
                    else
                    {
                        return HS_STATUS.HS_FAIL;
                    }
            }
        }

        /// <summary>
        /// this function writes the resonator frequency coefficient to the sensor
        /// </summary>
        /// <param name="Number">the value to give to the resonator frequency coefficient</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteResonatorFrequencyCoefficient(double Number, bool AddToQueue)
        {
            // The direct path keeps the config gate; the queued path below does not check the
            // config.
            if (!AddToQueue)
            {
                return WriteResonatorFrequencyCoefficient(Number);
            }
            else
            {
                // Number is queued as is, tagged RESFREQCOEFF with parameter number 55.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.WRITE;
                Update.ReturnValue = Number;
                Update.SendParameter = Parameter.RESFREQCOEFF;
                Update.ParamNumber = 55;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return HS_STATUS.HS_SUCCESS;
            }
        }

        /// <summary>
        /// this function reads parameter 56 from the sensor to determine the current frequency coefficient
        /// </summary>
        /// <returns>returns the current frequency coefficient from the sensor</returns>
        public double ReadMaterialFrequencyCoefficient()
        {
            // Parameter 56 is read as a double for configs outside the excluded five; those five
            // cache CommsError instead.
            switch (this.customconfigs)
            {
                case SensorConfig.HP02:
                case SensorConfig.HP02V2:
                case SensorConfig.HM05V1PRE15:
                case SensorConfig.HM05V1POST15:
                case SensorConfig.HM06:
                    //not supported
                    matfreqcoeff = CommsError;
                    break;
                default:
                    matfreqcoeff = ReadSensorDouble(56);
                    break;
            }  
            // The returned value is either the sensor reading or CommsError, and both are left in
            // matfreqcoeff.
            return matfreqcoeff;
            
        }

        /// <summary>
        /// this function reads parameter 56 from the sensor to determine the current frequency coefficient
        /// </summary>
        /// <returns>returns the current frequency coefficient from the sensor</returns>
        public double ReadMaterialFrequencyCoefficient(bool AddToQueue)
        {
            // A queued read returns 0.0 right away and does not refresh matfreqcoeff.
            if (!AddToQueue)
            {
                return ReadMaterialFrequencyCoefficient();
            }
            else
            {
                // The MATERIALFREQCOEFF tag is paired with parameter number 56.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.READ;
                Update.ReturnValue = 0.0;
                Update.SendParameter = Parameter.MATERIALFREQCOEFF;
                Update.ParamNumber = 56;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return 0.0;
            }
        }

        /// <summary>
        /// this function writes the material frequency coefficient to the sensor
        /// </summary>
        /// <param name="Number">the value to give to the material frequency coefficient</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteMaterialFrequencyCoefficient(double Number)
        {
            // Excluded configs return HS_FAIL without a write attempt.
            switch (this.customconfigs)
            {
                case SensorConfig.HP02:
                case SensorConfig.HP02V2:
                case SensorConfig.HM05V1PRE15:
                case SensorConfig.HM05V1POST15:
                case SensorConfig.HM06:
                    //not supported
                    return HS_STATUS.HS_FAIL;
                default:
                    // There is no range check on the coefficient, and matfreqcoeff is updated only
                    // after WriteToSensor succeeds.
                    if (WriteToSensor(56, Number) == HS_STATUS.HS_SUCCESS)
                    {
                        matfreqcoeff = Number;
                        return HS_STATUS.HS_SUCCESS;
                    }
                    else
                    {
                        return HS_STATUS.HS_FAIL;
                    }
            }
        }

        /// <summary>
        /// this function writes the material frequency coefficient to the sensor
        /// </summary>
        /// <param name="Number">the value to give to the material frequency coefficient</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteMaterialFrequencyCoefficient(double Number, bool AddToQueue)
        {
            // A false flag applies the config gate through the single-argument overload.
            if (!AddToQueue)
            {
                return WriteMaterialFrequencyCoefficient(Number);
            }
            else
            {
                // The queued entry carries Number unchanged, with the config left unchecked.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.WRITE;
                Update.ReturnValue = Number;
                Update.SendParameter = Parameter.MATERIALFREQCOEFF;
                Update.ParamNumber = 56;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return HS_STATUS.HS_SUCCESS;
            }
        }

        /// <summary>
        /// this function reads parameter 57 from the sensor to determine the current amplitude coefficient
        /// </summary>
        /// <returns>returns the current amplitude coefficient from the sensor</returns>
        public double ReadElectronicsAmplitudeCoefficient()
        {
            // The amplitude coefficients use an allow list instead: only the configs named here,
            // plus UNSPECIFIED, read parameter 57. Any other config, including the five excluded
            // from the temperature and frequency settings, caches CommsError, so a new
            // SensorConfig value is unsupported here until it is listed.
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
                    // The coefficient is read as a plain double with no scaling.
                    elecampcoeff = ReadSensorDouble(57);
                    break;
                default:
                    //not supported
                    elecampcoeff = CommsError;
                    break;
            }
            // CommsError comes back for configs outside the allow list, so the value must be
            // checked before use.
            return elecampcoeff;
        }

        /// <summary>
        /// this function reads parameter 57 from the sensor to determine the current amplitude coefficient
        /// </summary>
        /// <returns>returns the current amplitude coefficient from the sensor</returns>
        public double ReadElectronicsAmplitudeCoefficient(bool AddToQueue)
        {
            // With the flag set the read is deferred and 0.0 is returned as a placeholder.
            if (!AddToQueue)
            {
                return ReadElectronicsAmplitudeCoefficient();
            }
            else
            {
                // The ELECAMPCOEFF tag pairs with parameter number 57.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.READ;
                Update.ReturnValue = 0.0;
                Update.SendParameter = Parameter.ELECAMPCOEFF;
                Update.ParamNumber = 57;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return 0.0;
            }
        }

        /// <summary>
        /// this function writes the electronics amplitude coefficient to the sensor
        /// </summary>
        /// <param name="Number">the value to give to the electronics amplitude coefficient</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteElectronicsAmplitudeCoefficient(double Number)
        {
            // Writing uses the same allow list as reading, so the supported configs must be kept
            // identical in both switches.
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
                    // The value is sent unscaled, and elecampcoeff is cached only when the write
                    // succeeds.
                    if (WriteToSensor(57, Number) == HS_STATUS.HS_SUCCESS)
                    {
                        elecampcoeff = Number;
                        return HS_STATUS.HS_SUCCESS;
                    }
                    else
                    {
                        return HS_STATUS.HS_FAIL;
                    }
                // Configs outside the list return HS_FAIL with no sensor traffic, and elecampcoeff
                // keeps its old value.
                default:
                    //not supported
                    return HS_STATUS.HS_FAIL;
            }
        }

        /// <summary>
        /// this function writes the electronics amplitude coefficient to the sensor
        /// </summary>
        /// <param name="Number">the value to give to the electronics amplitude coefficient</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteElectronicsAmplitudeCoefficient(double Number, bool AddToQueue)
        {
            // The direct path applies the allow list; the queued path does not.
            if (!AddToQueue)
            {
                return WriteElectronicsAmplitudeCoefficient(Number);
            }
            else
            {
                // The queued entry stores Number unchanged under ELECAMPCOEFF and parameter number
                // 57.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.WRITE;
                Update.ReturnValue = Number;
                Update.SendParameter = Parameter.ELECAMPCOEFF;
                Update.ParamNumber = 57;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return HS_STATUS.HS_SUCCESS;
            }
        }

        /// <summary>
        /// this function reads parameter 58 from the sensor to determine the current amplitude coefficient
        /// </summary>
        /// <returns>returns the current amplitude coefficient from the sensor</returns>
        public double ReadResonatorAmplitudeCoefficient()
        {
            // Only allow-listed configs and UNSPECIFIED read parameter 58; every other config
            // caches CommsError.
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
                    resampcoeff = ReadSensorDouble(58);
                    break;
                default:
                    //not supported
                    resampcoeff = CommsError;
                    break;
            }
            // The return value is the reading, or CommsError when the config is outside the allow
            // list.
            return resampcoeff;
        }

        /// <summary>
        /// this function reads parameter 58 from the sensor to determine the current amplitude coefficient
        /// </summary>
        /// <returns>returns the current amplitude coefficient from the sensor</returns>
        public double ReadResonatorAmplitudeCoefficient(bool AddToQueue)
        {
            // The queued form returns 0.0 immediately rather than a coefficient.
            if (!AddToQueue)
            {
                return ReadResonatorAmplitudeCoefficient();
            }
            else
            {
                // The RESAMPCOEFF tag pairs with parameter number 58.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.READ;
                Update.ReturnValue = 0.0;
                Update.SendParameter = Parameter.RESAMPCOEFF;
                Update.ParamNumber = 58;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return 0.0;
            }
        }

        /// <summary>
        /// this function writes the resonator amplitude coefficient to the sensor
        /// </summary>
        /// <param name="Number">the value to give to the resonator amplitude coefficient</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteResonatorAmplitudeCoefficient(double Number)
        {
            // The allow list must match the one in ReadResonatorAmplitudeCoefficient so that reads
            // and writes agree on which probes support parameter 58.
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
                    // The cache follows the sensor only after a successful write of the unscaled
                    // value.
                    if (WriteToSensor(58, Number) == HS_STATUS.HS_SUCCESS)
                    {
                        resampcoeff = Number;
                        return HS_STATUS.HS_SUCCESS;
                    }
                    else
                    {
                        return HS_STATUS.HS_FAIL;
                    }
                // Unlisted configs fail at once without contacting the sensor.
                default:
                    //not supported
                    return HS_STATUS.HS_FAIL;
            }
        }

        /// <summary>
        /// this function writes the resonator amplitude coefficient to the sensor
        /// </summary>
        /// <param name="Number">the value to give to the resonator amplitude coefficient</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteResonatorAmplitudeCoefficient(double Number, bool AddToQueue)
        {
            // A false flag enforces the allow list through the single-argument overload.
            if (!AddToQueue)
            {
                return WriteResonatorAmplitudeCoefficient(Number);
            }
            else
            {
                // Number is queued unchanged, tagged RESAMPCOEFF with parameter number 58.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.WRITE;
                Update.ReturnValue = Number;
                Update.SendParameter = Parameter.RESAMPCOEFF;
                Update.ParamNumber = 58;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return HS_STATUS.HS_SUCCESS;
            }
        }

        /// <summary>
        /// this function reads parameter 59 from the sensor to determine the current amplitude coefficient
        /// </summary>
        /// <returns>returns the current amplitude coefficient from the sensor</returns>
        public double ReadMaterialAmplitudeCoefficient()
        {
            // Parameter 59 is read only for allow-listed configs and UNSPECIFIED; the rest cache
            // CommsError.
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
                    matampcoeff = ReadSensorDouble(59);
                    break;
                default:
                    //not supported
                    matampcoeff = CommsError;
                    break;
            }

            // matampcoeff and the return value hold either the reading or CommsError.
            return matampcoeff;
        }

        /// <summary>
        /// this function reads parameter 59 from the sensor to determine the current amplitude coefficient
        /// </summary>
        /// <returns>returns the current amplitude coefficient from the sensor</returns>
        public double ReadMaterialAmplitudeCoefficient(bool AddToQueue)
        {
            // With the flag set, only the request is queued and 0.0 is returned.
            if (!AddToQueue)
            {
                return ReadMaterialAmplitudeCoefficient();
            }
            else
            {
                // The MATAMPCOEFF tag pairs with parameter number 59.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.READ;
                Update.ReturnValue = 0.0;
                Update.SendParameter = Parameter.MATAMPCOEFF;
                Update.ParamNumber = 59;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return 0.0;
            }
        }

        /// <summary>
        /// this function writes the material amplitude coefficient to the sensor
        /// </summary>
        /// <param name="Number">the value to give to the material amplitude coefficient</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteMaterialAmplitudeCoefficient(double Number)
        {
            // The allow list here matches the read path for parameter 59.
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
                    // The unscaled coefficient is sent, and matampcoeff is updated only on
                    // HS_SUCCESS.
                    if (WriteToSensor(59, Number) == HS_STATUS.HS_SUCCESS)
                    {
                        matampcoeff = Number;
                        return HS_STATUS.HS_SUCCESS;
                    }
                    else
                    {
                        return HS_STATUS.HS_FAIL;
                    }
                // Configs outside the list return HS_FAIL and leave matampcoeff untouched.
                default:
                    //not supported
                    return HS_STATUS.HS_FAIL;
            }
        }

        /// <summary>
        /// this function writes the material amplitude coefficient to the sensor
        /// </summary>
        /// <param name="Number">the value to give to the material amplitude coefficient</param>
        /// <returns>HS_SUCCESS if the value was set, HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteMaterialAmplitudeCoefficient(double Number, bool AddToQueue)
        {
            // A false flag applies the allow list through the single-argument overload.
            if (!AddToQueue)
            {
                return WriteMaterialAmplitudeCoefficient(Number);
            }
            else
            {
                // The queued entry holds Number as is, with no config check.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.WRITE;
                Update.ReturnValue = Number;
                Update.SendParameter = Parameter.MATAMPCOEFF;
                Update.ParamNumber = 59;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return HS_STATUS.HS_SUCCESS;
            }
        }

        /// <summary>
        /// this function reads parameter 13 from the sensor to determine the current average hold delay
        /// </summary>
        /// <returns>the current average hold delay of the sensor</returns>
        public int ReadAverageHoldDelay()
        {
            // Parameter 13 is read as an integer for every config and cached in avholddelay.
            avholddelay = ReadSensorInt(13);
            return avholddelay;
        }

        /// <summary>
        /// this function reads parameter 13 from the sensor to determine the current average hold delay
        /// </summary>
        /// <returns>the current average hold delay of the sensor</returns>
        public int ReadAverageHoldDelay(bool AddToQueue)
        {
            // The queued form returns 0, which is also an accepted delay, so the return value
            // cannot show whether a reading took place.
            if (!AddToQueue)
            {
                return ReadAverageHoldDelay();
            }
            else
            {
                // ReturnValue starts as the integer 0 here, unlike the 0.0 used by the
                // double-valued parameters.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.READ;
                Update.ReturnValue = 0;
                Update.SendParameter = Parameter.AVHOLDDELAY;
                Update.ParamNumber = 13;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return 0;
            }
        }

        /// <summary>
        /// this function writes the average hold delay to the sensor.
        /// </summary>
        /// <param name="Number">the value to be set for the average hold delay.</param>
        /// <returns>would return HS_SUCCESS if the value was reported successfully, and HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteAverageHoldDelay(int Number)
        {
            // Accepted delays are the integers 0 through 5: 5 is written, while 6 or -1 return
            // HS_FAIL without contacting the sensor.
            if ((Number >= 0) && (Number < 6))
            {
                if (WriteToSensor(13, Number) == HS_STATUS.HS_SUCCESS)
                {
                    // avholddelay is set only after the sensor accepted the new delay.
                    avholddelay = Number;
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
        /// this function writes the average hold delay to the sensor.
        /// </summary>
        /// <param name="Number">the value to be set for the average hold delay.</param>
        /// <returns>would return HS_SUCCESS if the value was reported successfully, and HS_FAIL if comms were broken.</returns>
        public HS_STATUS WriteAverageHoldDelay(int Number, bool AddToQueue)
        {
            // A false flag writes now, with the same 0 to 5 range check.
            if (!AddToQueue)
            {
                return WriteAverageHoldDelay(Number);
            }
            else
            {
                // The range check is repeated before queueing, so an out-of-range delay such as 6
                // adds no entry to taskqueue.
                if ((Number >= 0) && (Number < 6))
                {
                    SensorUpdate Update = new SensorUpdate();
                    Update.MessageTyperequired = HydroLink.MessageType.WRITE;
                    Update.ReturnValue = Number;
                    Update.SendParameter = Parameter.AVHOLDDELAY;
                    Update.ParamNumber = 13;
                    Update.ExtraParameter = null;
                    taskqueue.Add(Update);
                }
                return HS_STATUS.HS_SUCCESS;
            }
        }

        /// <summary>
        /// this function returns the current value of the sensors average mode.
        /// </summary>
        /// <returns>the sensor's current average mode value</returns>
        public int ReadAverageMode()
        {
            // Parameter 49 is read as an integer and cached in averagemode; there is no config
            // gate and no range check on the value read back.
            averagemode = ReadSensorInt(49);
            return averagemode;
        }

        /// <summary>
        /// this function returns the current value of the sensors average mode.
        /// </summary>
        /// <returns>the sensor's current average mode value</returns>
        public int ReadAverageMode(bool AddToQueue)
        {
            // A true flag only queues the READ and returns 0 at once.
            if (!AddToQueue)
            {
                return ReadAverageMode();
            }
            else
            {
                // The AVERAGEMODE tag is paired with parameter number 49, the same number the
                // direct read uses.
                SensorUpdate Update = new SensorUpdate();
                Update.MessageTyperequired = HydroLink.MessageType.READ;
                Update.ReturnValue = 0;
                Update.SendParameter = Parameter.AVERAGEMODE;
                Update.ParamNumber = 49;
                Update.ExtraParameter = null;
                taskqueue.Add(Update);
                return 0;
            }
        }
        #endregion
    }
}
