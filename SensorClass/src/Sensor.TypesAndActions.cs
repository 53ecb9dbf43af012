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
	        // Configurations the program names that SetSensorConfig never sets.
	        CMlt_Zeus_, CPC, CPCProduct, Display, ECH2OEC5, ECH2OGS1, ECH2OTE, ECH2OTPlus, EFM,
	        ElecMoisture, ExtendedIR, Fertiliser, HS2002AL, HS2003AL, HT, NPC, NPCProduct, OptTemp,
	        Oring, Printwheel,
	        HP02 = HP02V1, H1 = HP02V1, HM05 = HM05V1POST15,
	        // The program's names for the configurations above, one line per configuration.
	        HPGEN1 = HP02V1, EE336_Soil = HP02V1, SoilMoistureUnit = HP02V1, BasicCal = HP02V1, SIEC_AgL = HP02V1, RTDNoCond = HP02V1, BaroflexFrequency = HP02V1, MoistureOrb = HP02V1, LCI1_0 = HP02V1,
	        HP1GEN1 = HP02V2, EE336_Soil_No_ATR = HP02V2, SoilMoistureUnitCS616 = HP02V2, PPTA = HP02V2, SIEC = HP02V2, RTD2NoCond = HP02V2, BaroflexFrequency_To_Pressure_hPa = HP02V2, DensityOrb = HP02V2, LCI2_0 = HP02V2,
	        EE169 = HP03, CONFIG_2 = HP03, Analogue_1_CH = HP03, Decagon_Dielectric = HP03, PPT = HP03, FDR = HP03, ORSingle = HP03, Single_Volt = HP03, Mixer = HP03, TruBluOTT = HP03, VerdeUnitedStates = HP03, KAMPAS801Basic = HP03, Humidity = HP03, AirPressure = HP03,
	        EE169_Gen2 = HP04, CONFIG_3 = HP04, SMT100M = HP04, DualFrequency_1_CH = HP04, SoilMoistureUnitSDI12 = HP04, DRL_25 = HP04, VARIO300 = HP04, BasicFDR = HP04, Native_MK3_Water = HP04, cfgMU150 = HP04, RTD2NoCond8M = HP04, Current = HP04, SensorPadLogger = HP04, Dmon = HP04, ONYX = HP04, TSensorDataAccessExportMode = HP04, AftertoolPT1000 = HP04, Solo100 = HP04, AquaproDERUK1power = HP04, Orb_Dock_Pumped = HP04, LM3 = HP04, GBLOG = HP04, VerdeEurope = HP04, HumidityTemperature = HP04, KAMPAS801Refractometer = HP04, AirPressureWaterPressure = HP04,
	        Extension = HPXT, EE076_AP05_Soil_2 = HPXT, CONFIG_4 = HPXT, SMT100 = HPXT, Analogue_4_CH = HPXT, Decagon_ECT1 = HPXT, TM200PPA = HPXT, FDR_AgL = HPXT, ORTwin = HPXT, Single_Volt_in_0_25_V = HPXT, Probe = HPXT, SigmaDW = HPXT, SO411USA = HPXT, KAMPAS801RefractometerORBv1 = HPXT, CO2 = HPXT, AirPressureWaterPressureHumidity = HPXT,
	        Extension2 = HPXT2, EE076_HCO1_Concrete = HPXT2, CONFIG_5 = HPXT2, THERMOCOUPLE = HPXT2, DualFrequency_4_CH = HPXT2, SoilMoistureUnitSPV = HPXT2, RQuadB = HPXT2, AFritsch = HPXT2, Legacy_MultiCal_THA = HPXT2, cfgMU150RS485 = HPXT2, CMlt_Brix = HPXT2, RTDNoCondLongCable = HPXT2, Current_LW = HPXT2, CustomLevel = HPXT2, DmonEX = HPXT2, OPUS = HPXT2, TSensorDataAccessVmeterMode = HPXT2, VaisalaP = HPXT2, Solo200 = HPXT2, AquaproDERUKNoTemp1 = HPXT2, Orb_Dock_Grav = HPXT2, LM1 = HPXT2, GB4XNB = HPXT2, SO411Europe = HPXT2, KAMPAS801Plastics = HPXT2, Microwave = HPXT2, AirPressureWaterPressureHumidityTemp = HPXT2,
	        HMXGEN1 = HM05V1PRE15, Amtest_10_bit = HM05V1PRE15, CONFIG_6 = HM05V1PRE15, Decagon_GS3 = HM05V1PRE15, EnviroSCAN = HM05V1PRE15, API_SDI_12 = HM05V1PRE15, RTDNoCond8M = HM05V1PRE15, BaroflexFrequency_To_Pressure_psi = HM05V1PRE15, Grain = HM05V1PRE15, LCV2_0 = HM05V1PRE15,
	        HMX1GEN1 = HM05V1POST15, Amtest_0_ma = HM05V1POST15, CONFIG_7 = HM05V1POST15, Decagon_TE = HM05V1POST15, OnePointPPT = HM05V1POST15, Adcon = HM05V1POST15, RTDNoCondStandardEX = HM05V1POST15, BaroflexFrequency_To_Pressure_bar = HM05V1POST15, Distance = HM05V1POST15, LCV2_1 = HM05V1POST15,
	        Amtest_10_bit_mustard = HM06, CONFIG_8 = HM06, Decagon_Both = HM06, HS2000AL = HM06, Adcon_AgL = HM06, RTDNoCondLoggerOnly = HM06, Rain = HM06, Force = HM06, LCV_1 = HM06,
	        Amtest_10_bit_rubber = HM07, CONFIG_9 = HM07, NucleonicLevel_2CH = HM07, Decagon_EC5Only = HM07, HS2001AL = HM07, REG = HM07, ORTwinWithORP2 = HM07, Resistance = HM07, Bin = HM07, StevensPowerLogR = HM07, SO511 = HM07, KAMPAS801PlasticsHB = HM07, MicrowaveTemp = HM07, AirPressureWaterPressureHumidityTempWaterPressure = HM07,
	        Amtest_10_bit_tar = HM08, CONFIG_10 = HM08, TMP = HM08, SolidsMeter1 = HM08, SoilMoistureUnitSPVRev002 = HM08, Capacitance200 = HM08, Indurad = HM08, Legacy_MultiCal_EC = HM08, cfgMU150RS485a = HM08, Energy_Brix = HM08, RTD2NoCondLongCable = HM08, Single_Volt_LW = HM08, Pelderia_AES = HM08, DmonExplosionProof = HM08, DTP = HM08, TSensorBeamEmitterRF = HM08, VaisalaPT = HM08, Solo200I = HM08, AquaproDERUKNoTemp1power = HM08, Orb_Dock_Rugged = HM08, LM2 = HM08, GBPTB = HM08, SO511t = HM08, KAMPAS801PlasticsBitumen = HM08, Penetrometer = HM08, AirPressureWaterPressureHumidityTempWaterPressureMoisture = HM08,
	        EXT1 = HMXT, EE076_AP05_Soil = HMXT, CONFIG_11 = HMXT, IRT2 = HMXT, SolidsMeter2 = HMXT, SoilMoistureUnitSPVCurrentLoop = HMXT, DielectricSlave = HMXT, QualiSub = HMXT, Legacy_MK3_MultiCal = HMXT, cfgMU210 = HMXT, Energy_Brix_II = HMXT, RTDNoCondLongCableEX = HMXT, Single_Volt_in_0_25_V_LW = HMXT, Pelderia_PF_Discharge = HMXT, DmonExplosionProofEX = HMXT, VEGAS_FLAT = HMXT, TSensorBeamEmitterNT = HMXT, VaisalaPTH = HMXT, Solo300 = HMXT, Hydrops = HMXT, Replicate_Orb_Arm = HMXT, LM4 = HMXT, GBMPT = HMXT, KAMPAS801PlasticsHBv2 = HMXT, MP2016_Electronic = HMXT, MoistureSalinity = HMXT,
	        EXT2 = HMXT_EX, EE076_AP06_Soil_2 = HMXT_EX, CONFIG_12 = HMXT_EX, TMP_SMAG = HMXT_EX, SolidsMeter3 = HMXT_EX, SoilMoistureUnitSiliconSDI12 = HMXT_EX, RQuadB_AgL = HMXT_EX, SDI12Multi1 = HMXT_EX, Native_MultiCal_THA = HMXT_EX, cfgMU210a = HMXT_EX, Energy_Brix_III = HMXT_EX, RTDWithVentUnitLongCableEX = HMXT_EX, Single_Volt_in_0_100_V_LW = HMXT_EX, Pelderia_PF_Dose = HMXT_EX, DmonMineEX = HMXT_EX, VEGAS_LINEAR = HMXT_EX, TPenetratorEmitterRF = HMXT_EX, VaisalaPTHU = HMXT_EX, Solo300HT = HMXT_EX, HydropsPower = HMXT_EX, Replicate_Orb_Dock = HMXT_EX, LM5 = HMXT_EX, GBDLL = HMXT_EX, KAMPAS485Basic = HMXT_EX, MP2016_Resonator = HMXT_EX, PeriScan = HMXT_EX,
	        Hydro_Trac_HT01 = HT01, CONFIG_13 = HT01, SMT100_H = HT01, Custom3_C1 = HT01, DecagonSoilVue1 = HT01, SIEC_1Pwr5VDual = HT01, Legacy_BR21 = HT01, cfgMU120SDI = HT01, CMlt_Energy_Brix = HT01, pH1Sensor = HT01, Moisture = HT01, SugarDensity = HT01, SP01 = HT01, GBEC = HT01, Hyperspectral = HT01,
	        Hydro_Trac_HT02 = HT02, CONFIG_14 = HT02, SMT_pFDR = HT02, Pressure_MCG1 = HT02, Custom3_Evleza1 = HT02, DecagonSoilVue2 = HT02, REG_1Pwr5VDual = HT02, Native_BR = HT02, cfgMU120RS485 = HT02, CMlt_Energy_Brix_II = HT02, pH2Sensor = HT02, Moisture_Pressure_Temperature = HT02, SugarDensityMoisture = HT02, StevensPowerMatrix = HT02, SP02 = HT02, GBXPP = HT02, HyperspectralEncoder = HT02, KAMPAS485Refractometer = HT02,
	        Hydro_Trac_HT03 = HT03, CONFIG_15 = HT03, TMP2 = HT03, FrontEndModule = HT03, Custom3_Evleza2 = HT03, CBOP = HT03, VARIO300_AgL = HT03, BasicTDR = HT03, MK3_Native_MultiCal = HT03, cfgMU120RS485a = HT03, CMlt_Energy_Brix_III = HT03, pH2SingleSensor = HT03, Moisture_M32 = HT03, SugarDensity2 = HT03, Pelderia_Timer = HT03, TPenetratorEmitterRF_10V = HT03, VaisalaPTU = HT03, Solo3002W = HT03, PL100SPincherPower = HT03, Orb_Dock_IP68_Duckbill = HT03, SP03 = HT03, GBTC = HT03, HyperspectralVoltage = HT03, KAMPAS485RefractometerORBv1 = HT03, Salinity = HT03,
	        HI1 = HPSE1, Hydro_Trac_HT04 = HPSE1, CONFIG_16 = HPSE1, SMT50_H = HPSE1, Pressure_MCG2 = HPSE1, SoilMoistureUnitSDI12CS616 = HPSE1, GM3 = HPSE1, API = HPSE1, Legacy_MK3_Water = HPSE1, cfgCombi = HPSE1, ORP2pH2 = HPSE1, FNC = HPSE1, SugarDensityBush = HPSE1, AquaproDERUK1 = HPSE1, LaserPT0300 = HPSE1, GBBP = HPSE1, KAMPAS485Plastics = HPSE1, MP2016_Material = HPSE1, Temp = HPSE1,
	        HI2 = HPSE2, Hydro_Trac_HT05 = HPSE2, CONFIG_17 = HPSE2, IRT_E300 = HPSE2, QSGammaCompensatedDensity = HPSE2, SoilMoistureUnitSilicon = HPSE2, EMC = HPSE2, HoboAnalogue200mV = HPSE2, Native_MultiCal_EC = HPSE2, cfgMU150SDI = HPSE2, RTDORP2pH2 = HPSE2, FNC_LW = HPSE2, SugarDensityBushMoisture = HPSE2, SAP = HPSE2, DmonMineExplosionProofEX = HPSE2, MX = HPSE2, TPenetratorEmitterNT_10V = HPSE2, VaisalaTH = HPSE2, Finesse100 = HPSE2, StevensPowerSSSI = HPSE2, ContactProbe001 = HPSE2, GBX001 = HPSE2, KAMPAS485PlasticsHB = HPSE2, Electrochemical = HPSE2, TempHumidity = HPSE2,
	        ORB1_1 = HPORBPRE214, EE185 = HPORBPRE214, CONFIG_18 = HPORBPRE214, SMT_MATRIC = HPORBPRE214, Decagon_EC10Only = HPORBPRE214, MLX90614BAB = HPORBPRE214, API_AgL = HPORBPRE214, TankGauge = HPORBPRE214,
	        ORBA1 = HPORBPOST214, EE185_2 = HPORBPOST214, CONFIG_19 = HPORBPOST214, SMTANIWAA = HPORBPOST214, ThirdPartyAnalogue = HPORBPOST214, Dacagon5TE = HPORBPOST214, Capacitance = HPORBPOST214, Orb_Arm_Standard = HPORBPOST214, TankGaugeWithTempMat = HPORBPOST214,
	        ORB2 = HPORB2, AC013050_HP05 = HPORB2, CONFIG_20 = HPORB2, SMTTURGOR = HPORB2, SolidsMeterFlowRate = HPORB2, ThirdPartyDigital = HPORB2, TEROS12 = HPORB2, Capacitance30 = HPORB2, RTDOPNoCond = HPORB2, Resistance_in_3_5_K = HPORB2, Conveyor = HPORB2, PL100SPincher = HPORB2, Orb_Arm_Shuttle = HPORB2, KAMPAS485PlasticsBitumen = HPORB2, EC_1V3 = HPORB2, TempHumidityPressure = HPORB2,
	        ORB3 = HPORB3, AC013050_HP06 = HPORB3, CONFIG_21 = HPORB3, TMPBODY_A9 = HPORB3, EddyCurrent = HPORB3, SoilMoistureUnitSDI12Silicon = HPORB3, VIRIDIS = HPORB3, HoboAnalogue2v = HPORB3, MK3M_Native_MultiCal = HPORB3, cfgMU210SDI = HPORB3, Spec_Brix = HPORB3, RTDOPNoCondLongCable = HPORB3, Resistance_LW = HPORB3, SP100_2F = HPORB3, DmonMoisture2ndOrder = HPORB3, OPUS_BATH = HPORB3, TPenetratorEmitterNT = HPORB3, VaisalaTHU = HPORB3, Solo500 = HPORB3, SigmaDWPower = HPORB3, Orb_Processor = HPORB3, LM6 = HPORB3, GB4XNA = HPORB3, KAMPAS485PlasticsHBv2 = HPORB3, WaterPressure = HPORB3,
	        Hydro_Lab = HL01, CONFIG_22 = HL01, SMTAPAZ = HL01, ElectricalArcSensor = HL01, ThirdPartySDI12 = HL01, Zoram = HL01, API_12V_RS232 = HL01, RTDWithVentUnitStandardEX = HL01, StevensPower1 = HL01,
	        HighTempMix = HITEMPMIX, EE314_Soil_10_Bit = HITEMPMIX, CONFIG_23 = HITEMPMIX, TMP_EXT = HITEMPMIX, SolidsMeterLarge = HITEMPMIX, SoilMoistureUnitSDI12Silicon2 = HITEMPMIX, Dual_Frequency_Capacitance_RS485 = HITEMPMIX, Conductivity = HITEMPMIX, Legacy_BR21_MultiCal = HITEMPMIX, cfgMU210RS485 = HITEMPMIX, Spec_Brix_II = HITEMPMIX, RTDEXOPwithDO = HITEMPMIX, Resistance_in_3_5_K_LW = HITEMPMIX, SP100_5P = HITEMPMIX, DmonMoisture2ndOrderExplosionProofEX = HITEMPMIX, BUBBLER = HITEMPMIX, T700EmitterRF = HITEMPMIX, VaisalaU = HITEMPMIX, Solo500Grain = HITEMPMIX, SigmaDWTandem = HITEMPMIX, Orb_Data_Retrieval = HITEMPMIX, LMDopVt = HITEMPMIX, GBRTB = HITEMPMIX, KAMPAS485BitumenAD = HITEMPMIX, WaterPressureTemp = HITEMPMIX,
	        HighTempProbe = HITEMPPROBE, EE413_Soil_14_Bit = HITEMPPROBE, CONFIG_24 = HITEMPPROBE, SMTANALOG = HITEMPPROBE, SolidsMeterMenu = HITEMPPROBE, SoilMoistureUnitSiliconCurrentLoop = HITEMPPROBE, ALTUM = HITEMPPROBE, USGSAnalogue = HITEMPPROBE, Native_BR_MultiCal = HITEMPPROBE, cfgMU210RS485a = HITEMPPROBE, Spec_Brix_III = HITEMPPROBE, RTDEXOPwithDOLoggerOnly = HITEMPPROBE, Current_LW_Custom = HITEMPPROBE, SP100_OM = HITEMPPROBE, DmonMoisture2ndOrderMineEX = HITEMPPROBE, HS4 = HITEMPPROBE, T700EmitterNT = HITEMPPROBE, VaisalaT = HITEMPPROBE, Solo500Silage = HITEMPPROBE, SigmaDWTandemPower = HITEMPPROBE, Orb_Dock_IntelliDuck = HITEMPPROBE, LM3_5 = HITEMPPROBE, GBMPD = HITEMPPROBE, x956RS485 = HITEMPPROBE, WaterTemp = HITEMPPROBE,
	        NotUsed = UNSPECIFIED, EE161 = UNSPECIFIED, CONFIG_25 = UNSPECIFIED, TMPPLUG = UNSPECIFIED, FrequencyDischarge = UNSPECIFIED, SoilMoistureUnitSiliconRev002 = UNSPECIFIED, NMDC = UNSPECIFIED, LocalLevelLogger = UNSPECIFIED, Hinged_Probe_MultiCal = UNSPECIFIED, cfgMU210RS485b = UNSPECIFIED, Spec_Brix_MF = UNSPECIFIED, RTDOnlyEX = UNSPECIFIED, Current_LW_Single_Output = UNSPECIFIED, WaterLevel = UNSPECIFIED, DmonMoisture2ndOrderMineExplosionProofEX = UNSPECIFIED, MP500 = UNSPECIFIED, TPenetratorEmitterRF_5V_10V = UNSPECIFIED, VaisalaH = UNSPECIFIED, TV1H = UNSPECIFIED, WebbAquatroll2a = UNSPECIFIED, LM3_Mod = UNSPECIFIED, EXPEDP = UNSPECIFIED, Unknown = UNSPECIFIED, x956Currentloop = UNSPECIFIED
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
                newtask.ExtraParameter = id + " " + Convert.ToString(NewAddress);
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
