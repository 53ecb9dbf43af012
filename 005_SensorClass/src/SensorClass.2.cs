/*
 * Defines the sensor's shared types and a set of data reads and action commands. Each operation
 * comes in two forms: a direct overload that calls ReadSensorString or ActionToSensor with a fixed
 * parameter number and keeps the reply in a field, and an AddToQueue overload that packs the same
 * request into a SensorUpdate and appends it to taskqueue. Queued calls return a placeholder at
 * once, "" or HS_SUCCESS, because nothing has been sent yet. An action counts as successful only
 * when the reply is exactly "!". Some requests depend on customconfigs, and the grouped Read
 * methods call several single reads in a fixed order.
 */
using System;
using System.Collections.Generic;
using HydroLinkProtocol;

namespace SensorClass
{
    public partial class Sensor
    {
        /// <summary>
        /// Enumeration of useful status values for actions
        /// </summary>
        public enum HS_STATUS
        {
            /// <summary>
            /// HS_SUCCESS is pinned to 0 and HS_FAIL takes the next implicit value, 1, so code that
            /// tests the status against 0 treats only success as zero.
            /// </summary>
            HS_SUCCESS = 0,
            HS_FAIL,
            OK = HS_SUCCESS
        }

        /// <summary>
        /// Enumeration of all possible sensor parameter values
        /// </summary>
        public enum Parameter
        {
            /// <summary>
            /// Members take implicit values from 0 in declaration order, so CALIBCOEFFA is 0 and
            /// CALIBCOEFFB is 1; inserting or reordering a member shifts every later value. A task
            /// is identified by this value in SensorUpdate.SendParameter, while the number sent to
            /// the sensor travels separately in ParamNumber, so the two orders need not match.
            /// </summary>
            CALIBCOEFFA,
	        CALIBCOEFFB,
	        CALIBCOEFFC,
	        CALIBSSD,
	        BRIXCOEFFA,
	        BRIXCOEFFB,
	        BRIXCOEFFC,
	        BRIXCOEFFD,
	        CALIBRATIONNAME,
	        CALIBRATIONGUID,
	        CALIBRATIONTYPE,
	        CALIBRATIONRULES,
	        CALIBRATIONCOEFFICIENTS,
	        CALIBRATIONPOINT,
	        CONFIGOUTPUTTYPE,
	        OUTPUTVARIABLE,
	        OUTPUT2VARIABLE,
	        OUTPUTLOWMOISTURE,
	        OUTPUTHIGHMOISTURE,
	        INPUTUSE,
	        IO2USE,
	        FREQUENCYWATERCAL,
	        FREQUENCYAIRCAL,
	        AMPLITUDEWATERCAL,
	        AMPLITUDEAIRCAL,
	        ELECTEMPOFFSET,
	        RESTEMPOFFSET,
	        MATERIALTEMPOFFSET,
	        ELECFREQCOEFF,
	        RESFREQCOEFF,
	        MATERIALFREQCOEFF,
	        ELECAMPCOEFF,
	        RESAMPCOEFF,
	        MATAMPCOEFF,
	        AVHOLDDELAY,
	        SMOOTHTIME,
	        MIXERMASK,
	        SLEWPOS,
	        SLEWNEG,
	        AUTOTRACKTIME,
	        AUTOTRACKDEVIATIONTHRESHOLD,
	        AVERAGEINCLUDELOW,
	        AVERAGEINCLUDEHIGH,
	        UNSCALEDINCLUDELOW,
	        UNSCALEDINCLUDEHIGH,
	        FILTERINCLUDE,
	        AVERAGEMODE,
	        DACVCO,
	        DACLOOP1,
	        DACLOOP2,
	        DIGITALINPUT,
	        DIGITALIO2,
	        ID,
	        FLASHWRITES,
	        SENSORNAME,
	        MINTEMP,
	        MAXTEMP,
	        DACATTENUATOR,
	        CORRUPTCOUNT,
	        UNSCALEDTYPE,
	        RAWUNSCALED2,
	        FILTEREDUNSCALED2,
	        UNSCALEDTYPE2,
	        FIRMWAREVERSION,
	        FIRMWARECHECKSUM,
	        RAWMOISTURE,
	        FILTEREDMOISTURE,
	        AVERAGEMOISTURE,
	        RAWUNSCALED,
	        FILTEREDUNSCALED,
	        AVERAGEUNSCALED,
	        BRIX,
	        STRAIN,
	        CONFIGORBARMTYPE,
	        CONFIGORBARMID,
	        ELECTEMP,
	        RESTEMP,
	        MATTEMP,
	        MATTEMPALARMLO,
	        MATTEMPALARMHI,
	        AVERAGINGSTATUS,
	        SENSORSTATUS,
	        REMOTELOOP,
	        AUTOTRACKVALUE,
	        AUTOTRACKDEVIATION,
	        ALARMMODE,
	        LOGDATA,
	        DSPTYPE,
            CONFIGHYDROLABMEASUREMENTTIME,
            PRODUCTTYPE,
            MINUTESRUN,
            FASTTRENDRAWUNSCALED,
            FASTTRENDRAWMOISTURE,
            FASTTRENDSMOOTHUNSCALED,
            FASTTRENDSMOOTHMOISTURE,
            FASTTRENDAVERAGEUNSCALED,
            FASTTRENDAVERAGEMOISTURE,
            SLOWTRENDRAWUNSCALED,
            SLOWTRENDRAWMOISTURE,
            SLOWTRENDSMOOTHUNSCALED,
            SLOWTRENDSMOOTHMOISTURE,
            SLOWTRENDAVERAGEUNSCALED,
            SLOWTRENDAVERAGEMOISTURE,
            MIXERTRENDRAWMOISTURE,
            FASTTRENDRAWUNSCALED2,
            FASTTRENDSMOOTHUNSCALED2,
            DATAUNSCALEDPARAMETERS,
            DATALOG,
            DATALOGEXTENDED,
            DATALOGDOUBLEEXTENDED,
            DATALOGMULTIPLE,
            DATALOGMULTIPLE2,
            CONFIGOUTPUTVARIABLE,
            CONFIGOUTPUTVARIABLE2,
            EVENTLOGEVENT,
            COMMITTOFLASH,
            AVERAGEON,
            AVERAGEOFF,
            CALIBRATESTATUS,
            CALIBRATE,
            CHANGEADDRESS,
            CUSTOMERBACKUP,
            CUSTOMERRESTORE,
            LOOPBACK,
            RESONATORGRAPH,
            RESONATORPARAMETERS,
            SIGNALPARAMETERS,
            MINMAXTEMP,
            HARDWARESTATUS,
            BINARYPARAMETERS,
            RESETMINMAXTEMP,
            HARDWAREDIAGNOSTIC,
            MAKEVIRGIN,
            SETPRODUCTTYPE,
            SETPASSWORDSTATUS,
            SETPASSWORD,
            UPDATEFLASH,
            WRITEFLASH,
            SETSTATION,
            RESETFACTORY,
            STOREFACTORY,
            // LoggingForm asks for the bus address, which the sensor keeps no parameter for and
            // SensorComms serves no case of. Appended, so that no value above shifts.
            SensorAddress,
            // The names SensorComms' dispatcher and the program's pages use, one line per member
            // they mean: a page's request meets the dispatcher's case because both carry its value.
            CalibrationCoefficientA = CALIBCOEFFA, Calibration_Coefficient_A = CalibrationCoefficientA, Coefficient_A = CalibrationCoefficientA, SENSOR_CONFIG_AIN = CalibrationCoefficientA,
            CalibrationCoefficientB = CALIBCOEFFB, Calibration_Coefficient_B = CalibrationCoefficientB, Coefficient_B = CalibrationCoefficientB, SENSOR_CONFIG_BIN = CalibrationCoefficientB,
            CalibrationCoefficientC = CALIBCOEFFC, Calibration_Coefficient_C = CalibrationCoefficientC, Coefficient_C = CalibrationCoefficientC, SENSOR_CONFIG_CIN = CalibrationCoefficientC,
            CalibrationSSD = CALIBSSD, CalibrationCoefficientD = CalibrationSSD, Calibration_SSD = CalibrationSSD, SSD = CalibrationSSD, SENSOR_CONFIG_DIN = CalibrationSSD, CalibrationTemperature = CalibrationSSD,
            BRIXCoefficientA = BRIXCOEFFA, BrixCoeffA = BRIXCoefficientA, Brix_Coeff_A = BRIXCoefficientA, Calibration_A = BRIXCoefficientA, SENSOR_HYPCAL_AIN = BRIXCoefficientA, SaltCoefficientA = BRIXCoefficientA,
            BRIXCoefficientB = BRIXCOEFFB, BrixCoeffB = BRIXCoefficientB, Brix_Coeff_B = BRIXCoefficientB, Calibration_B = BRIXCoefficientB, SENSOR_HYPCAL_BIN = BRIXCoefficientB, SaltCoefficientB = BRIXCoefficientB,
            BRIXCoefficientC = BRIXCOEFFC, BrixCoeffC = BRIXCoefficientC, Brix_Coeff_C = BRIXCoefficientC, Calibration_C = BRIXCoefficientC, SENSOR_HYPCAL_CIN = BRIXCoefficientC, SaltCoefficientC = BRIXCoefficientC,
            BRIXCoefficientD = BRIXCOEFFD, BrixCoeffD = BRIXCoefficientD, Brix_Coeff_D = BRIXCoefficientD, SENSOR_HYPCAL_DIN = BRIXCoefficientD, SaltCoefficientD = BRIXCoefficientD,
            CalibrationName = CALIBRATIONNAME, Cal_Name = CalibrationName, SENSOR_CAL_NAME = CalibrationName, ConfigCalibrationName = CalibrationName,
            CalibrationGUID = CALIBRATIONGUID, Cal_ID = CalibrationGUID, SENSOR_CAL_GUID = CalibrationGUID, GenericCalibration = CalibrationGUID,
            CalibrationType = CALIBRATIONTYPE, Coefficient_N = CalibrationType, SENSOR_CAL_TYPE = CalibrationType, ConfigCalibrationMode = CalibrationType,
            CalibrationRules = CALIBRATIONRULES, SENSOR_CAL_RULES = CalibrationRules, ConfigAnalogueProtection = CalibrationRules,
            CalibrationPoints = CALIBRATIONCOEFFICIENTS, BrixSlope = CalibrationPoints, Calibration_Type = CalibrationPoints, MultiCalConfig = CalibrationPoints,
            CalibrationPoints_New = CALIBRATIONPOINT, CalibrationPoint = CalibrationPoints_New, SENSOR_CAL = CalibrationPoints_New, TableCalibration = CalibrationPoints_New,
            ConfigOutputType = CONFIGOUTPUTTYPE, SYSTEM_AIN_MODE = ConfigOutputType,
            ConfigOutputLowMoisture = OUTPUTLOWMOISTURE, SENSOR_CALDEL_OUT = ConfigOutputLowMoisture, ConfigAnalogueMinValue = ConfigOutputLowMoisture,
            ConfigOutputHighMoisture = OUTPUTHIGHMOISTURE, SENSOR_CALDEL_REG = ConfigOutputHighMoisture, ConfigAnalogueMaxValue = ConfigOutputHighMoisture,
            ConfigInputUse = INPUTUSE, InputUse = ConfigInputUse, OrbArmInput1Use = ConfigInputUse, SYSTEM_DIN1_MODE = ConfigInputUse,
            ConfigIO2Use = IO2USE, OrbArmInput2Use = ConfigIO2Use, SYSTEM_DIN2_MODE = ConfigIO2Use,
            FrequencyWaterCalibration = FREQUENCYWATERCAL, SENSOR_REGISTER_TEMPCOMP_REF = FrequencyWaterCalibration, ConfigLiquidFrequency = FrequencyWaterCalibration,
            FrequencyAirCalibration = FREQUENCYAIRCAL, SENSOR_FLOAT_UNUSED_3 = FrequencyAirCalibration, ConfigAirFrequency = FrequencyAirCalibration,
            AmplitudeWaterCalibration = AMPLITUDEWATERCAL, SENSOR_REGISTER_TEMPCOMP_REF_AMP = AmplitudeWaterCalibration, ConfigLiquidAmplitude = AmplitudeWaterCalibration,
            AmplitudeAirCalibration = AMPLITUDEAIRCAL, SENSOR_FLOAT_UNUSED_4 = AmplitudeAirCalibration, ConfigAirAmplitude = AmplitudeAirCalibration,
            ElectronicsTemperatureOffset = ELECTEMPOFFSET, SENSOR_ELEC_TEMPCOMP_UC = ElectronicsTemperatureOffset, ConfigElectronicsTemperatureOffset = ElectronicsTemperatureOffset,
            ResonatorTemperatureOffset = RESTEMPOFFSET, SENSOR_RESON_TEMPCOMP_UC = ResonatorTemperatureOffset, ConfigResonatorTemperatureOffset = ResonatorTemperatureOffset,
            MaterialTemperatureOffset = MATERIALTEMPOFFSET, SENSOR_MATERIAL_TEMPCOMP_UC = MaterialTemperatureOffset, ConfigMaterialTemperatureOffset = MaterialTemperatureOffset,
            ElectronicsFrequencyCoefficient = ELECFREQCOEFF, SENSOR_ELEC_TEMPCOMP_SENSOR = ElectronicsFrequencyCoefficient, ConfigElectronicsFrequencyCoeffcient = ElectronicsFrequencyCoefficient,
            ResonatorFrequencyCoefficient = RESFREQCOEFF, SENSOR_RESON_TEMPCOMP_SENSOR = ResonatorFrequencyCoefficient, ConfigResonatorFrequencyCoefficient = ResonatorFrequencyCoefficient,
            MaterialFrequencyCoefficient = MATERIALFREQCOEFF, SENSOR_MATERIAL_TEMPCOMP_SENSOR = MaterialFrequencyCoefficient, ConfigMaterialFrequencyCoeffcient = MaterialFrequencyCoefficient,
            ElectronicsAmplitudeCoefficient = ELECAMPCOEFF, SENSOR_ELEC_TEMPCOMP_AMP = ElectronicsAmplitudeCoefficient, ConfigElectronicsAmplitudeCoefficient = ElectronicsAmplitudeCoefficient,
            ResonatorAmplitudeCoefficient = RESAMPCOEFF, SENSOR_RESON_TEMPCOMP_AMP = ResonatorAmplitudeCoefficient, ConfigResonatorAmplitudeCoefficient = ResonatorAmplitudeCoefficient,
            MaterialAmplitudeCoefficient = MATAMPCOEFF, SENSOR_MATERIAL_TEMPCOMP_AMP = MaterialAmplitudeCoefficient, ConfigMaterialAmplitudeCoefficient = MaterialAmplitudeCoefficient,
            AverageHoldDelay = AVHOLDDELAY, Average_Hold_Delay = AverageHoldDelay, SENSOR_SYNC_DELAY = AverageHoldDelay, ConfigTimeConstant = AverageHoldDelay,
            SmoothTime = SMOOTHTIME, SmoothingManualSet = SmoothTime, SMOOTHINGTIME = SmoothTime, MODBUS_FILTER_1_TIME = SmoothTime, SmoothingLimit = SmoothTime,
            MixerMask = MIXERMASK, ConfigMixerDisable = MixerMask,
            PositiveSlew = SLEWPOS, SlewPositiveManualSet = PositiveSlew, MODBUS_CHANGE_UP = PositiveSlew, SlewPositive = PositiveSlew,
            NegativeSlew = SLEWNEG, SlewNegativeManualSet = NegativeSlew, MODBUS_CHANGE_DOWN = NegativeSlew, SlewNegative = NegativeSlew,
            AutotrackTime = AUTOTRACKTIME, SENSOR_AUTOTRACK_TIME = AutotrackTime, ConfigAutotrackSampleInterval = AutotrackTime,
            AutotrackDeviationThreshold = AUTOTRACKDEVIATIONTHRESHOLD, SENSOR_AUTOTRACK_THRESHOLD = AutotrackDeviationThreshold, ConfigAutotrackDeviation = AutotrackDeviationThreshold,
            AverageIncludeLow = AVERAGEINCLUDELOW, Average_Clamp_Include_Lo = AverageIncludeLow, SENSOR_RAWRANGE_OUTRAW_OUT = AverageIncludeLow, ConfigAnalogueAverageIncludeMin = AverageIncludeLow,
            AverageIncludeHigh = AVERAGEINCLUDEHIGH, Average_Clamp_Include_Hi = AverageIncludeHigh, SENSOR_RAWRANGE_OUTRAW_MAX = AverageIncludeHigh, ConfigAnalogueAverageIncludeMax = AverageIncludeHigh,
            UnscaledIncludeLow = UNSCALEDINCLUDELOW, Unscaled_Clamp_Include_Lo = UnscaledIncludeLow, SENSOR_RAWRANGE_OUTRAW_RAW_OUT = UnscaledIncludeLow, ConfigAnalogueUnscaledAverageIncludeMin = UnscaledIncludeLow,
            UnscaledIncludeHigh = UNSCALEDINCLUDEHIGH, Unscaled_Clamp_Include_Hi = UnscaledIncludeHigh, SENSOR_RAWRANGE_OUTRAW_RAW_MAX = UnscaledIncludeHigh, ConfigAnalogueUnscaledAverageIncludeMax = UnscaledIncludeHigh,
            FilterInclude = FILTERINCLUDE, MODBUS_FILTER_MAX = FilterInclude, ConfigAnalogueFilterInclude = FilterInclude,
            AverageMode = AVERAGEMODE, Average_Mode = AverageMode, MODBUS_AVG = AverageMode, ConfigAveragingMode = AverageMode,
            DACLoop1 = DACLOOP1,
            DACLoop2 = DACLOOP2,
            DigitalInput1 = DIGITALINPUT,
            DigitalIO2 = DIGITALIO2,
            SensorID = ID, DeviceID = SensorID,
            FlashWrites = FLASHWRITES,
            SensorName = SENSORNAME,
            MinimumTemperature = MINTEMP,
            MaximumTemperature = MAXTEMP,
            DACAttenuator = DACATTENUATOR,
            CorruptCount = CORRUPTCOUNT,
            UnscaledType = UNSCALEDTYPE, MeasurementMode = UnscaledType, CalibrationMeasureType = UnscaledType, SYSTEM_AIN_MEAS_MODE = UnscaledType, Unscaled1Type = UnscaledType,
            RawUnscaled2 = RAWUNSCALED2, CBOPVarZ = RawUnscaled2, MeasurementAnalysisLogSensor3 = CBOPVarZ, ORP2 = CBOPVarZ,
            FilteredUnscaled2 = FILTEREDUNSCALED2, CBOPVarY = FilteredUnscaled2, FrequencyOnlyLogSensor3 = CBOPVarY, pH2 = CBOPVarY,
            UnscaledType2 = UNSCALEDTYPE2, SYSTEM_AIN2_MEAS_MODE = UnscaledType2, Unscaled2Type = UnscaledType2,
            FirmwareDetails = FIRMWAREVERSION, FirmwareVersion = FirmwareDetails,
            FirmwareChecksum = FIRMWARECHECKSUM,
            RawMoisture = RAWMOISTURE, CBOPVarA = RawMoisture, LogMeasurementAnalysisGrouped = CBOPVarA, VOLTS_EX = CBOPVarA,
            FilteredMoisture = FILTEREDMOISTURE, CBOPVarB = FilteredMoisture, LogAmplitudeOnlyGrouped = CBOPVarB, VOLTS_BAT = CBOPVarB,
            AverageMoisture = AVERAGEMOISTURE, CBOPVarC = AverageMoisture, AveragedMoisture = AverageMoisture, LogFrequencyOnlyGrouped = CBOPVarC, VOLTS_IN = CBOPVarC,
            RawUnscaled = RAWUNSCALED, CBOPVarD = RawUnscaled, LogMeasurementAnalysis = CBOPVarD, DO_PERCENT = CBOPVarD,
            FilteredUnscaled = FILTEREDUNSCALED, CBOPVarE = FilteredUnscaled, FilteredVariable = FilteredUnscaled, LogAmplitudeOnly = CBOPVarE, DO_CONC = CBOPVarE,
            AverageUnscaled = AVERAGEUNSCALED, CBOPVarF = AverageUnscaled, AveragedVariable = AverageUnscaled, LogFrequencyOnly = CBOPVarF, TEMP = CBOPVarF,
            CBOPVarH = BRIX, TemperatureOnlyLogSensor3 = CBOPVarH, pH = CBOPVarH,
            Strain = STRAIN,
            OrbArmType = CONFIGORBARMTYPE,
            OrbArmID = CONFIGORBARMID, OrbArmTLSCode = OrbArmID,
            ElectronicsTemperature = ELECTEMP, ElecTempQuery = ElectronicsTemperature, ElecTemp = ElectronicsTemperature, ElectronicsTempUpdate = ElectronicsTemperature, SPI1_8_Speed = ElectronicsTemperature, SerialNumber = ElectronicsTemperature,
            ResonatorTemperature = RESTEMP, ResTempQuery = ResonatorTemperature, ResoTemp = ResonatorTemperature, ResonatorTempUpdate = ResonatorTemperature, SPI2_16_Speed = ResonatorTemperature, ErrorCodes = ResonatorTemperature,
            MaterialTemperature = MATTEMP, MatTempQuery = MaterialTemperature, MaterialTemp = MaterialTemperature, MaterialTempUpdate = MaterialTemperature, SPI3_32_Speed = MaterialTemperature, FirmwareDateTime = MaterialTemperature,
            MaterialTempAlarmLow = MATTEMPALARMLO, MaterialTemperatureAlarmLow = MaterialTempAlarmLow, SENSOR_ALARM_MATERIAL_TEMPERATURE_LOW = MaterialTempAlarmLow, ConfigTemperatureAlarmLow = MaterialTempAlarmLow,
            MaterialTempAlarmHigh = MATTEMPALARMHI, MaterialTemperatureAlarmHigh = MaterialTempAlarmHigh, SENSOR_ALARM_MATERIAL_TEMPERATURE_HIGH = MaterialTempAlarmHigh, ConfigTemperatureAlarmHigh = MaterialTempAlarmHigh,
            AveragingStatus = AVERAGINGSTATUS, AvgFtQuery = AveragingStatus,
            SensorStatus = SENSORSTATUS, Probe_Status = SensorStatus,
            RemoteLoop = REMOTELOOP,
            AutotrackValue = AUTOTRACKVALUE,
            AutotrackDeviation = AUTOTRACKDEVIATION,
            AlarmMode = ALARMMODE, SYSTEM_ALARM_MODE = AlarmMode, ConfigTemperatureAlarmMode = AlarmMode,
            LogData = LOGDATA,
            DSPType = DSPTYPE, SYSTEM_DSP_MODE = DSPType, ConfigSmoothingMode = DSPType,
            HydroLabMeasurementTime = CONFIGHYDROLABMEASUREMENTTIME,
            MinutesRun = MINUTESRUN, SenRunTime = MinutesRun, TEMPERATURE_REGISTER = MinutesRun, CurrentTime = MinutesRun,
            FastTrendRawUnscaled = FASTTRENDRAWUNSCALED, FastTrendRugQuery = FastTrendRawUnscaled,
            FastTrendRawMoisture = FASTTRENDRAWMOISTURE, FastTrendRawQuery = FastTrendRawMoisture,
            FastTrendSmoothUnscaled = FASTTRENDSMOOTHUNSCALED, FastTrendSmQuery = FastTrendSmoothUnscaled,
            FastTrendSmoothMoisture = FASTTRENDSMOOTHMOISTURE, FastTrendSmoothQuery = FastTrendSmoothMoisture,
            FastTrendAverageUnscaled = FASTTRENDAVERAGEUNSCALED, FastTrendAvgQuery = FastTrendAverageUnscaled,
            FastTrendAverageMoisture = FASTTRENDAVERAGEMOISTURE, FastTrendAverageQuery = FastTrendAverageMoisture,
            SlowTrendRawUnscaled = SLOWTRENDRAWUNSCALED,
            SlowTrendRawMoisture = SLOWTRENDRAWMOISTURE,
            SlowTrendSmoothUnscaled = SLOWTRENDSMOOTHUNSCALED,
            SlowTrendSmoothMoisture = SLOWTRENDSMOOTHMOISTURE,
            SlowTrendAverageUnscaled = SLOWTRENDAVERAGEUNSCALED,
            SlowTrendAverageMoisture = SLOWTRENDAVERAGEMOISTURE,
            MixerTrendRawMoisture = MIXERTRENDRAWMOISTURE,
            FastTrendRawUnscaled2 = FASTTRENDRAWUNSCALED2, FastTrendUQuery = FastTrendRawUnscaled2,
            FastTrendSmoothUnscaled2 = FASTTRENDSMOOTHUNSCALED2, FastTrendSu2Query = FastTrendSmoothUnscaled2,
            GetDataUnscaledParameters = DATAUNSCALEDPARAMETERS, AverageuSArray = GetDataUnscaledParameters,
            SetDataLogReference = DATALOG,
            SetDataLogReference_ext = DATALOGEXTENDED,
            SetDataLogReference_ext2 = DATALOGDOUBLEEXTENDED,
            SetDataLogReference_multiple = DATALOGMULTIPLE, LogMultipleQuery = SetDataLogReference_multiple,
            SetDataLogReference_multiple2 = DATALOGMULTIPLE2, LogMultiple2Query = SetDataLogReference_multiple2,
            ConfigOutputVariable = CONFIGOUTPUTVARIABLE, ConfigOutput = ConfigOutputVariable, MODBUS_REG1 = ConfigOutputVariable, ConfigAnalogueVariable = ConfigOutputVariable,
            ConfigOutput2Variable = CONFIGOUTPUTVARIABLE2, ConfigOutput2 = ConfigOutput2Variable, MODBUS_REG2 = ConfigOutput2Variable, ConfigAnalogueVariable2 = ConfigOutput2Variable,
            EventLogEvent = EVENTLOGEVENT, SIDEventLog = EventLogEvent,
            CommitToFlash = COMMITTOFLASH, FlashCommit = CommitToFlash, Command = CommitToFlash, PARAM_SAVE = CommitToFlash, SaveToFlash = CommitToFlash, SENSOR_PARAM_SAVECONFIG = CommitToFlash,
            AverageON = AVERAGEON, AveragingOn = AverageON, AverageStart = AverageON,
            AverageOFF = AVERAGEOFF, AveragingReset = AverageOFF, AverageComplete = AverageOFF,
            CalibrateStatus = CALIBRATESTATUS, CommandReadStatus = CalibrateStatus,
            CalibrateNow = CALIBRATE, CommandStartAuto = CalibrateNow,
            CustomerBackup = CUSTOMERBACKUP, SENSOR_PARAM_SAVEBACKUP = CustomerBackup,
            CustomerRestore = CUSTOMERRESTORE, SENSOR_PARAM_RESTOREBACKUP = CustomerRestore,
            ResonatorGraph = RESONATORGRAPH, PressureResonatorCaptureMode = ResonatorGraph,
            ResonatorParameters = RESONATORPARAMETERS, PressureResonatorData = ResonatorParameters, ADV_RES_FREQ_CALIB = ResonatorParameters, MeasurementParameters = ResonatorParameters,
            MinMaxTemp = MINMAXTEMP, ResonatorSpecificTemp = MinMaxTemp, ADV_ELEC_FREQ_CALIB = MinMaxTemp, Messages = MinMaxTemp,
            HardwareDiagnostic = HARDWAREDIAGNOSTIC,
            OrbArmLoopback = UPDATEFLASH,
            FlashSpecialTest = WRITEFLASH,
            SetStation = SETSTATION, Node_Name = SetStation, ConfigNameAddress = SetStation,
            ResetFactory = RESETFACTORY, SENSOR_PARAM_RESETFACTORY = ResetFactory
        };

        /// <summary>
        /// Enumeration of all possible sensor configuration types
        /// </summary>
        public enum SensorConfig
        {
	        /// <summary>
	        /// ActionCalibrate and ReadDataUnscaledParameters switch on this type to decide whether
	        /// a request is sent at all; UNSPECIFIED, the last member, is in both of their allowed
	        /// lists, so an unset type is not blocked there.
	        /// </summary>
	        HP02V1,
	        HP02V2,
	        HP03,
	        HP04,
	        HPXT,
	        HPXT2,
	        HM05V1PRE15,
	        HM05V1POST15,
	        HM06,
	        HM07,
	        HM08,
	        HMXT,
	        HMXT_EX,
	        HT01,
	        HT02,
	        HT03,
	        HPSE1,
	        HPSE2,
	        HPORBPRE214,
	        HPORBPOST214,
	        HPORB2,
	        HPORB3,
	        HL01,
	        HITEMPMIX,
	        HITEMPPROBE,
	        UNSPECIFIED,
	        HP02 = HP02V1, H1 = HP02V1, HM05 = HM05V1POST15
        }

        /// <summary>
        /// Queued requests are tagged with these, cast to the protocol's MessageType: reads
        /// HS_REQUEST_PROGRAM, writes HS_REQUEST_CHECK.
        /// </summary>
        public enum HS_REQUEST_MODE
        {
            HS_REQUEST_PROGRAM = HydroLink.MessageType.Read,
            HS_REQUEST_CHECK = HydroLink.MessageType.Write
        }

        /// <summary>
        /// Output variable codes as the sensor reads and writes them, 0 to 13.
        /// </summary>
        public enum OPVariable
        {
            None, SolutionMass, SolutionDensity, Unscaled, UnscaledF, UnscaledA, Moisture, MoistureV,
            BRIX, BRIX_E, Temperature, ADC_Strain, UnscaledE, UnscaledI
        }

        /// <summary>
        /// Arm type codes of an Orbiter arm.
        /// </summary>
        public enum OrbArmTypes { CNoKnuckle = 0x10, CPaddle = 0x20, CKnuckle = 0x21, Cowen = 0x22, Z = 0x23 }

        /// <summary>
        /// Reset cause flags in an event log record; any other value is a plain power-up.
        /// </summary>
        public enum RESETFLAG { PORF = 1, ILAD = 2, RPER = 4, SWDT = 8, ILOP = 16 }

        /// <summary>
        /// The four display slots.
        /// </summary>
        public enum SensorPosition { Primary, Secondary, Third, Fourth }

        /// <summary>
        /// Holds one calibration point: five unscaled readings, a Moisture value, an Include flag,
        /// a TimeStamp and a free-text Note.
        /// </summary>
        public struct _calpoint
        {
            public double Unscaled_F;
            public double Unscaled_A;
            public double Unscaled_V;
            public double Unscaled_E;
            public double Unscaled_I;
            public double Moisture;
            public Int32 Include;
            public uint TimeStamp;
            public string Note;

            public override string ToString()
            {
                // Builds one space-separated line: the five unscaled values and Moisture with two
                // decimals (12.3 becomes "12.30"), then TimeStamp before Include, which reverses
                // their declaration order, and Note last, so any spaces inside the note only come
                // at the end of the line; a null Note adds nothing, because string concatenation
                // treats null as empty.
                string val = "";
                val = val + Unscaled_F.ToString("F2") + " ";
                val = val + Unscaled_A.ToString("F2") + " ";
                val = val + Unscaled_V.ToString("F2") + " ";
                val = val + Unscaled_E.ToString("F2") + " ";
                val = val + Unscaled_I.ToString("F2") + " ";
                val = val + Moisture.ToString("F2") + " ";
                val = val + TimeStamp.ToString() + " ";
                val = val + Include.ToString() + " ";
                val = val + Note;
                return val;
            }
        }

        /// <summary>
        /// A structure storing param and update information for use in queuing tasks
        /// </summary>
        public struct SensorUpdate
        {
            /// <summary>
            /// Every enqueue in this file sets READ_ACCESS for data reads and ACTION_COMMAND for
            /// the action commands, which keeps the queued task's message kind in line with the
            /// direct overload it replaces.
            /// </summary>
            public HydroLink.MessageType MessageTyperequired;
            public Parameter SendParameter;  //ie: which parameter number
            /// <summary>
            /// Hidden from editor member lists and internal, so callers outside the assembly see
            /// only SendParameter; each enqueue sets this to the same number the matching direct
            /// overload sends, for example 114 for DATALOGDOUBLEEXTENDED.
            /// </summary>
            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
            internal int ParamNumber;  //actual char num, that we have passed to the sensor.
            /// <summary>
            /// Stays null unless a call needs an argument; ReadEventLogEvent stores its log number
            /// here as text.
            /// </summary>
            internal string ExtraParameter; //used during some functions to send parameters such as event log numbers.
            /// <summary>
            /// Object-typed, and every enqueue in this file starts it as an empty string.
            /// </summary>
            public Object ReturnValue;
        }

        public string ResetDataLogDoubleExtended()
        {
            // Requests parameter 114 and caches a separate copy of the reply in
            // datalogdoubleextended before returning it, so the returned string and the field hold
            // the same text.
            datalogdoubleextended = string.Copy(ReadSensorString(114));
            return datalogdoubleextended;
        }
        public string ResetDataLogDoubleExtended(bool AddToQueue)
        {
            SensorUpdate newtask;
            // With AddToQueue true nothing is sent now: a READ_ACCESS task for
            // DATALOGDOUBLEEXTENDED with number 114 is appended and "" is returned, so the return
            // value is not data; with false the call falls through to the direct read.
            if (AddToQueue)
            {
                newtask = new SensorUpdate();
                newtask.MessageTyperequired = HydroLink.MessageType.READ_ACCESS;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.DATALOGDOUBLEEXTENDED;
                newtask.ParamNumber = 114;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                return "";
            }
            return ResetDataLogDoubleExtended();
        }

        public string ResetDataLogMultiple()
        {
            // Same pattern as the double-extended read, using parameter 115 and caching the reply
            // in datalogmultiple.
            datalogmultiple = string.Copy(ReadSensorString(115));
            return datalogmultiple;
        }
        public string ResetDataLogMultiple(bool AddToQueue)
        {
            SensorUpdate newtask;
            // The queued task carries DATALOGMULTIPLE with 115, and the method returns "" without
            // any reply.
            if (AddToQueue)
            {
                newtask = new SensorUpdate();
                newtask.MessageTyperequired = HydroLink.MessageType.READ_ACCESS;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.DATALOGMULTIPLE;
                newtask.ParamNumber = 115;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                return "";
            }
            return ResetDataLogMultiple();
        }
        public string ResetDataLogMultiple2()
        {
            // Same pattern again, with parameter 116 cached in datalogmultiple2.
            datalogmultiple2 = string.Copy(ReadSensorString(116));
            return datalogmultiple2;
        }
        public string ResetDataLogMultiple2(bool AddToQueue)
        {
            SensorUpdate newtask;
            // The queued task carries DATALOGMULTIPLE2 with 116, and the method returns "" in
            // place of the reply.
            if (AddToQueue)
            {
                newtask = new SensorUpdate();
                newtask.MessageTyperequired = HydroLink.MessageType.READ_ACCESS;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.DATALOGMULTIPLE2;
                newtask.ParamNumber = 116;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                return "";
            }
            return ResetDataLogMultiple2();
        }
        public void ReadDataUnscaledParameters()
        {
            string tmp;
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
                    tmp= string.Copy(ReadSensorString(321));
                    break;
                default:
                    tmp = "?";  //unknown type of sensor
                    break;
            }
            // Consecutive spaces produce empty tokens, for example "1.5  2.0" splits into {"1.5",
            // "", "2.0"}.
            String[] Params = tmp.Split(' ');     // split according to spaces.

            // get rid of any extra spaces. Some sensors have double spaces and mess up the indexing, eg H310
            int i,j;
            // Compacts the array in place: j is the next write slot, so non-empty tokens shift
            // left, and for {"1.5", "", "2.0"} slot 1 receives "2.0". The array length does not
            // change, so entries from j onward keep whatever they held.
            j=0;
            for (i=0; i<Params.Length; i++)
            {
                if ((Params[i] != "") && (Params[i] != " ")) Params[j++] = Params[i];
            }

            try   // main try
            {

                    // The reply is read as five channels with three values each, raw, filtered and
                    // average, so channel k uses tokens 3k, 3k+1 and 3k+2 (channel 2 uses 6, 7 and
                    // 8), followed by electemp, restemp and mattemp at 15 to 17 and
                    // averagingstatus at 18. Assignments run in order, so if token n is missing or
                    // not a number, the fields before it already hold new values and the rest keep
                    // their old ones.
                    rawunscaled[0] = Convert.ToDouble(Params[0]);
                    filteredunscaled[0] = Convert.ToDouble(Params[1]);
                    averageunscaled[0] = Convert.ToDouble(Params[2]);
                    rawunscaled[1] = Convert.ToDouble(Params[3]);
                    filteredunscaled[1] = Convert.ToDouble(Params[4]);
                    averageunscaled[1] = Convert.ToDouble(Params[5]);
                    rawunscaled[2] = Convert.ToDouble(Params[6]);
                    filteredunscaled[2] = Convert.ToDouble(Params[7]);
                    averageunscaled[2] = Convert.ToDouble(Params[8]);
                    rawunscaled[3] = Convert.ToDouble(Params[9]);
                    filteredunscaled[3] = Convert.ToDouble(Params[10]);
                    averageunscaled[3] = Convert.ToDouble(Params[11]);
                    rawunscaled[4] = Convert.ToDouble(Params[12]);
                    filteredunscaled[4] = Convert.ToDouble(Params[13]);
                    averageunscaled[4] = Convert.ToDouble(Params[14]);
                    electemp = Convert.ToDouble(Params[15]);
                    restemp = Convert.ToDouble(Params[16]);
                    mattemp = Convert.ToDouble(Params[17]);
                    // Convert.ToInt16 also throws for values outside -32768 to 32767, and the
                    // catch absorbs that the same way as a format error.
                    averagingstatus = Convert.ToInt16(Params[18]);
            }
            catch
            {
                // incomplete or malformed reply, keep the previous values
            }
        }
        public void ReadDataUnscaledParameters(bool AddToQueue)
        {
            SensorUpdate newtask;
            // The queued path enqueues parameter 321 whatever customconfigs is, because the
            // configuration check lives only in the direct overload; this overload returns nothing
            // in either case.
            if (AddToQueue)
            {
                //Queue a task to update the GUI
                newtask = new SensorUpdate();
                newtask.MessageTyperequired = HydroLink.MessageType.READ_ACCESS;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.DATAUNSCALEDPARAMETERS;
                newtask.ParamNumber = 321;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
            }
            else
            {
                ReadDataUnscaledParameters();
            }
        }
        public string ReadEventLogEvent(int LogNum)
        {
            // Sends parameter 314 with LogNum as an extra argument and caches a copy of the reply
            // in eventlogevent.
            eventlogevent = string.Copy(ReadSensorString(314,LogNum));
            return eventlogevent;
        }
        public string ReadEventLogEvent(bool AddToQueue, int LogNum)
        {
            SensorUpdate newtask;
            if (AddToQueue)
            {
                //Queue a task to update the GUI
                newtask = new SensorUpdate();
                newtask.MessageTyperequired = HydroLink.MessageType.READ_ACCESS;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.EVENTLOGEVENT;
                newtask.ParamNumber = 314;
                // The task has only a string slot for extra arguments, so LogNum is stored as its
                // decimal text, for example 7 becomes "7".
                newtask.ExtraParameter = LogNum.ToString();
                taskqueue.Add(newtask);
                return "";
            }
            else
            {
                return ReadEventLogEvent(LogNum);
            }
        }


        // ACTION COMMANDS
        // public Sensor.HS_STATUS <names>  gives a status (success or failure of the action command)    HS_STATUS defined above
        public HS_STATUS ActionCommitToFlash()
        {
            // Sends action 1. string.Compare returns 0 only when the reply equals "!", so any
            // other reply, including an empty or null one, gives HS_FAIL.
            if (string.Compare(ActionToSensor(1), "!") == 0)
            {
                return HS_STATUS.HS_SUCCESS;
            }
            else
            {
                return HS_STATUS.HS_FAIL;
            }
        }
        public HS_STATUS ActionCommitToFlash(bool AddToQueue)
        {
            SensorUpdate newtask;
            if (AddToQueue)
            {
                newtask = new SensorUpdate();
                // Queued actions use ACTION_COMMAND and report HS_SUCCESS before anything is sent,
                // so the real outcome is known only once the task is processed.
                newtask.MessageTyperequired = HydroLink.MessageType.ACTION_COMMAND;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.COMMITTOFLASH;
                newtask.ParamNumber = 1;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                return HS_STATUS.HS_SUCCESS;    // no failure concept with queues, don't know if it actually gets done.
            }
            else
            {
                return ActionCommitToFlash();
            }
        }
        public HS_STATUS ActionAverageOFF()
        {
             // Turning averaging off is action 2 and turning it on is action 3, even though
             // AVERAGEON comes before AVERAGEOFF in the Parameter enum; the two numbering schemes
             // are independent.
             if (string.Compare(ActionToSensor(2),"!") == 0)
             {
                return HS_STATUS.HS_SUCCESS;
             }
             else
             {
                return HS_STATUS.HS_FAIL;
             }
        }
        public HS_STATUS ActionAverageOFF(bool AddToQueue)
        {
            SensorUpdate newtask;
            if (AddToQueue)
            {
                newtask = new SensorUpdate();
                newtask.MessageTyperequired = HydroLink.MessageType.ACTION_COMMAND;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.AVERAGEOFF;
                newtask.ParamNumber = 2;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                return HS_STATUS.HS_SUCCESS;    // no failure concept with queues, don't know if it actually gets done.
            }
            else
            {
                return ActionAverageOFF();
            }
        }
        public HS_STATUS ActionAverageON()
        {
            // Action 3 follows the same "!" success rule as the other actions.
            if (string.Compare(ActionToSensor(3),"!") == 0)
            {
                return HS_STATUS.HS_SUCCESS;
            }
            else
            {
                return HS_STATUS.HS_FAIL;
            }
        }
        public HS_STATUS ActionAverageON(bool AddToQueue)
        {
            SensorUpdate newtask;
            if (AddToQueue)
            {
                newtask = new SensorUpdate();
                newtask.MessageTyperequired = HydroLink.MessageType.ACTION_COMMAND;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.AVERAGEON;
                newtask.ParamNumber = 3;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                return HS_STATUS.HS_SUCCESS;    // no failure concept with queues, don't know if it actually gets done.
            }
            else
            {
                return ActionAverageON();
            }
        }
        public string ActionCalibrateStatus()
        {
            // Unlike the other actions, the reply is not compared with "!". It is stored unchanged
            // in calibratestatus and returned, so the caller must interpret it.
            calibratestatus = ActionToSensor(4);
            return calibratestatus;
        }
        public string ActionCalibrateStatus(bool AddToQueue)
        {
            SensorUpdate newtask;
            if (AddToQueue)
            {
                // The queued form returns "" rather than a status string, so callers cannot tell a
                // queued request from an empty reply by the return value alone.
                newtask = new SensorUpdate();
                newtask.MessageTyperequired = HydroLink.MessageType.ACTION_COMMAND;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.CALIBRATESTATUS;
                newtask.ParamNumber = 4;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                return "";    // no failure concept with queues, don't know if it actually gets done.
            }
            else
            {
                return ActionCalibrateStatus();
            }
        }
        public HS_STATUS ActionCalibrate()
        {
            // Action 5 is sent only for the listed configurations. For any other type, for example
            // HP02V1 or HM06, HS_FAIL is returned without contacting the sensor.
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
                case SensorConfig.HPSE1:
                case SensorConfig.HPSE2:
                case SensorConfig.HPORBPRE214:
                case SensorConfig.HPORBPOST214:
                case SensorConfig.HPORB2:
                case SensorConfig.HPORB3:
                case SensorConfig.HL01:
                case SensorConfig.HITEMPMIX:
                case SensorConfig.HITEMPPROBE:
                case SensorConfig.UNSPECIFIED:
                    if (string.Compare(ActionToSensor(5), "!") == 0)
                    {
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
        public HS_STATUS ActionCalibrate(bool AddToQueue)
        {
            SensorUpdate newtask;
            if (AddToQueue)
            {
                // The queued form does no configuration check and returns HS_SUCCESS even for
                // types that the direct form rejects.
                newtask = new SensorUpdate();
                newtask.MessageTyperequired = HydroLink.MessageType.ACTION_COMMAND;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.CALIBRATE;
                newtask.ParamNumber = 5;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                return HS_STATUS.HS_SUCCESS;    // no failure concept with queues, don't know if it actually gets done.
            }
            else
            {
                return ActionCalibrate();
            }
        }
        public HS_STATUS ActionUpdateAddress(int NewAddress)
        {
            string Params;
            // The argument string is the current id, a space, then the new address, so an id of
            // 123 and a NewAddress of 5 give "123 5".
            Params = id + " " + Convert.ToString(NewAddress);
            if (string.Compare(ActionToSensor(13, Params), "!") == 0)
            {
                // sensoraddress changes only after the sensor replies "!", so a failed change
                // leaves the stored address as it was.
                sensoraddress = NewAddress;
                return HS_STATUS.HS_SUCCESS;
            }
            else 
            {
                return HS_STATUS.HS_FAIL;
            }
        }
        public HS_STATUS ActionUpdateAddress(int NewAddress, bool AddToQueue)
        {
            SensorUpdate newtask;
            if (AddToQueue)
            {
                newtask = new SensorUpdate();
                newtask.MessageTyperequired = HydroLink.MessageType.ACTION_COMMAND;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.CHANGEADDRESS;
                newtask.ParamNumber = 13;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                return HS_STATUS.HS_SUCCESS;    // no failure concept with queues, don't know if it actually gets done.
            }
            else
            {
                return ActionUpdateAddress(NewAddress);
            }
        }
        public HS_STATUS ActionCustomerBackup()
        {
            // Action 14 uses the same rule as the others: HS_SUCCESS only for an exact "!" reply.
            if (string.Compare(ActionToSensor(14), "!") == 0)
            {
                return HS_STATUS.HS_SUCCESS;
            }
            else
            {
                return HS_STATUS.HS_FAIL;
            }
        }
        public HS_STATUS ActionCustomerBackup(bool AddToQueue)
        {
            SensorUpdate newtask;
            if (AddToQueue)
            {
                newtask = new SensorUpdate();
                newtask.MessageTyperequired = HydroLink.MessageType.ACTION_COMMAND;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.CUSTOMERBACKUP;
                newtask.ParamNumber = 14;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                return HS_STATUS.HS_SUCCESS;    // no failure concept with queues, don't know if it actually gets done.
            }
            else
            {
                return ActionCustomerBackup();
            }
        }
        public HS_STATUS ActionCustomerRestore()
        {
            // Action 15 uses the same "!" rule; its queued overload likewise reports HS_SUCCESS
            // before the command is sent.
            if (string.Compare(ActionToSensor(15), "!") == 0)
            {
                return HS_STATUS.HS_SUCCESS;
            }
            else
            {
                return HS_STATUS.HS_FAIL;
            }
        }
        public HS_STATUS ActionCustomerRestore(bool AddToQueue)
        {
            SensorUpdate newtask;
            if (AddToQueue)
            {
                newtask = new SensorUpdate();
                newtask.MessageTyperequired = HydroLink.MessageType.ACTION_COMMAND;
                newtask.ReturnValue = "";
                newtask.SendParameter = Parameter.CUSTOMERRESTORE;
                newtask.ParamNumber = 15;
                newtask.ExtraParameter = null;
                taskqueue.Add(newtask);
                return HS_STATUS.HS_SUCCESS;    // no failure concept with queues, don't know if it actually gets done.
            }
            else
            {
                return ActionCustomerRestore();
            }
        }
        /// <summary>
        /// Each group method in this section calls single reads one after another in the order
        /// shown and ignores anything they return. None of them queue, so each single read runs in
        /// turn before the group method returns.
        /// </summary>
        public void ReadCalibrationCoefficients()
        {
            ReadCalibrationCoefficientA();
            ReadCalibrationCoefficientB();
            ReadCalibrationCoefficientC();
            ReadCalibrationSSD();
            ReadBRIXCoefficientA();
            ReadBRIXCoefficientB();
            ReadBRIXCoefficientC();
            ReadBRIXCoefficientD();
        }
        public void ReadIOConfiguration()
        {
            ReadConfigOutputType();
            ReadConfigOutputVariable();
            ReadConfigOutput2Variable();
            ReadOutputLowMoisture();
            ReadOutputHighMoisture();
            ReadInputUse();
            ReadIO2Use();
        }

        /// <summary>
        /// Reads the air values before the water values, first for frequency and then for
        /// amplitude.
        /// </summary>
        public void ReadCalibrationData()
        {
            ReadFrequencyAirCalibration();
            ReadFrequencyWaterCalibration();
            ReadAmplitudeAirCalibration();
            ReadAmplitudeWaterCalibration();
        }
        public void ReadTemperatureCompensation()
        {
            ReadElectronicsTemperatureOffset();
            ReadResonatorTemperatureOffset();
            ReadMaterialTemperatureOffset();
            ReadElectronicsFrequencyCoefficient();
            ReadResonatorFrequencyCoefficient();
            ReadMaterialFrequencyCoefficient();
            ReadElectronicsAmplitudeCoefficient();
            ReadResonatorAmplitudeCoefficient();
            ReadMaterialAmplitudeCoefficient();
        }
        public void ReadSigProcConfiguration()
        {
            ReadUnscaledType();
            ReadSmoothTime();
            ReadPositiveSlew();
            ReadNegativeSlew();
            ReadDSPType();
            ReadAverageHoldDelay();
            ReadAverageIncludeHigh();
            ReadAverageIncludeLow();
            ReadUnscaledIncludeHigh();
            ReadUnscaledIncludeLow();
        }
        public void ReadFirmwareDetails()
        {
            ReadSensorFirmwareVersion();
            ReadFirmwareChecksum();
            ReadSensorID();
            ReadCorruptCount();
            ReadFlashWrites();
        }
        /// <summary>
        /// Makes fifteen separate reads in sequence, while ReadDataUnscaledParameters gets the
        /// unscaled triples, temperatures and averaging status in a single request.
        /// </summary>
        public void ReadLiveData()
        {
            ReadRawUnscaled();
            ReadRawUnscaled2();
            ReadRawMoisture();
            ReadFilteredUnscaled();
            ReadFilteredUnscaled2();
            ReadFilteredMoisture();
            ReadAverageUnscaled();
            ReadAverageMoisture();
            ReadBRIX();
            ReadStrain();
            ReadElectronicsTemperature();
            ReadResonatorTemperature();
            ReadMaterialTemperature();
            ReadMinimumTemperature();
            ReadMaximumTemperature();
        }

        /// <summary>
        /// Passes the task by reference, so a handler works on the caller's SensorUpdate, including
        /// its ReturnValue, rather than on a copy of the struct.
        /// </summary>
        public delegate void TaskFinished(ref SensorUpdate SensorValueUpdated);

        private static void RunSensor()
        {

        }
    }

    /// <summary>
    /// NULLCHAR is the mode sent by the reads that take no mode, as ReadSensorDouble does.
    /// </summary>
    public static class Constants
    {
        public const char NULLCHAR = '\0';
    }
}
