/*
 * Holds one sensor's settings, calibration coefficients and latest readings as fields, and exposes
 * them through properties whose setters all branch on the demo flag. In live mode a setter usually
 * range-checks the value and then calls a matching Write method. It does not assign the field
 * itself, so the getter shows the new value only once that field is updated. In demo mode the
 * setter stores the value straight into the field with no range check. Several readings are
 * six-slot arrays whose scalar property reads slot 5, so each constructor must allocate every one
 * of them before any such property is read.
 */
using HydroLinkProtocol;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SensorClass
{
    public partial class Sensor
    {
        /// <summary>
        /// Declared const, so -99.0 is fixed when the code is built and cannot be changed at run
        /// time.
        /// </summary>
        private const double CommsError = -99.0;

        private HydroLink.HLSTATUS HLStatus;		//Status of communications

        private string data;						//Data from sensor

        /// <summary>
        /// A public, writable field rather than a property. The link constructors set its separator
        /// to "." so that numbers formatted with it always use a dot, whatever the device culture.
        /// The parameterless constructor leaves the separator at the NumberFormatInfo default,
        /// which is also ".".
        /// </summary>
        public NumberFormatInfo UKDecimalSeperator = new NumberFormatInfo();	//Used for "." in displays

        /// <summary>
        /// Returns the stored six-element array itself, not a copy. A caller that writes into it
        /// changes the coefficients in memory and sends nothing to the sensor.
        /// </summary>
        public double[] CalibrationCoefficientAArray
        {
            get
            {
                return calibcoeffA;
            }

        }
        /// <summary>
        /// Scalar view of slot 5 of calibcoeffA. In live mode the setter only calls
        /// WriteCalibrationCoefficientA. In demo mode the value goes straight into slot 5 and slots
        /// 0 to 4 are never touched, so setting 1.5 here leaves CalibrationCoefficientAArray
        /// reading [a0, a1, a2, a3, a4, 1.5].
        /// </summary>
        public double CalibrationCoefficientA
        {
            get
            {
                return calibcoeffA[5];
            }
            set
            {
                if (!demo)
                    WriteCalibrationCoefficientA(value);
                else
                    calibcoeffA[5] = value;
            }
        }
        /// <summary>
        /// Same shared-reference behaviour as CalibrationCoefficientAArray, for the B coefficients.
        /// </summary>
        public double[] CalibrationCoefficientBArray
        {
            get
            {
                return calibcoeffB;
            }

        }
        /// <summary>
        /// Works like CalibrationCoefficientA, but on slot 5 of calibcoeffB and through
        /// WriteCalibrationCoefficientB.
        /// </summary>
        public double CalibrationCoefficientB
        {
            get
            {
                return calibcoeffB[5];
            }
            set
            {
                if (!demo)
                    WriteCalibrationCoefficientB(value);
                else
                    calibcoeffB[5] = value;
            }
        }
        /// <summary>
        /// Same shared-reference behaviour as the A and B arrays, for the C coefficients.
        /// </summary>
        public double[] CalibrationCoefficientCArray
        {
            get
            {
                return calibcoeffC;
            }

        }
        /// <summary>
        /// Works like CalibrationCoefficientA, but on slot 5 of calibcoeffC and through
        /// WriteCalibrationCoefficientC.
        /// </summary>
        public double CalibrationCoefficientC
        {
            get
            {
                return calibcoeffC[5];
            }
            set
            {
                if (!demo)
                    WriteCalibrationCoefficientC(value);
                else
                    calibcoeffC[5] = value;
            }
        }
        /// <summary>
        /// Neither mode checks the range. Any double, negative or NaN included, is forwarded to
        /// WriteCalibrationSSD or stored.
        /// </summary>
        public double CalibrationSSD
        {
            get
            {
                return calibssd;
            }
            set
            {
                if (!demo)
                    WriteCalibrationSSD(value);
                else
                    calibssd = value;
            }
        }
        /// <summary>
        /// The four Brix coefficients that follow share one pattern: no range check in either mode,
        /// and each has its own Write method.
        /// </summary>
        public double BrixCoeffA
        {
            get
            {
                return brixcoeffA;
            }
            set
            {
                if (!demo)
                    WriteBRIXCoefficientA(value);
                else
                    brixcoeffA = value;
            }
        }
        /// <summary>
        /// Same pattern as BrixCoeffA, through WriteBRIXCoefficientB.
        /// </summary>
        public double BrixCoeffB
        {
            get
            {
                return brixcoeffB;
            }
            set
            {
                if (!demo)
                    WriteBRIXCoefficientB(value);
                else
                    brixcoeffB = value;
            }
        }
        /// <summary>
        /// Same pattern as BrixCoeffA, through WriteBRIXCoefficientC.
        /// </summary>
        public double BrixCoeffC
        {
            get
            {
                return brixcoeffC;
            }
            set
            {
                if (!demo)
                    WriteBRIXCoefficientC(value);
                else
                    brixcoeffC = value;
            }
        }
        /// <summary>
        /// Same pattern as BrixCoeffA, through WriteBRIXCoefficientD.
        /// </summary>
        public double BrixCoeffD
        {
            get
            {
                return brixcoeffD;
            }
            set
            {
                if (!demo)
                    WriteBRIXCoefficientD(value);
                else
                    brixcoeffD = value;
            }
        }
        /// <summary>
        /// Live mode calls WriteCalibrationName with a fixed first argument of 0 along with the
        /// text. Demo mode stores the string exactly as given, null or empty included.
        /// </summary>
        public string CalibrationName
        {
            get
            {
                return calibname;
            }
            set
            {
                if (!demo)
                    WriteCalibrationName(0, value);
                else
                    calibname = value;
            }
        }
        /// <summary>
        /// Like CalibrationName, live mode passes 0 as the first argument. The text is not checked
        /// for GUID format in either mode.
        /// </summary>
        public string CalibrationGUID
        {
            get
            {
                return calibguid;
            }
            set
            {
                if (!demo)
                    WriteCalibrationGUID(0, value);
                else
                    calibguid = value;
            }
        }
        /// <summary>
        /// Live mode passes 0 as the first argument to WriteCalibrationType. No range check is made
        /// in either mode.
        /// </summary>
        public int CalibrationType
        {
            get
            {
                return calibtype;
            }
            set
            {
                if (!demo)
                    WriteCalibrationType(0, value);
                else
                    calibtype = value;
            }
        }
        /// <summary>
        /// Live mode passes 0 as the first argument to WriteCalibrationRules. No range check is
        /// made in either mode.
        /// </summary>
        public int CalibrationRules
        {
            get
            {
                return calibrules;
            }
            set
            {
                if (!demo)
                    WriteCalibrationRules(0, value);
                else
                    calibrules = value;
            }
        }
        /// <summary>
        /// Every constructor allocates this as a twenty-slot array. There is no setter, so callers
        /// cannot replace the array, but they can assign its elements through the returned
        /// reference.
        /// </summary>
        public _calpoint[] CalibrationPoints
        {
            get
            {
                return calibpoints;
            }

        }
        /// <summary>
        /// Live mode forwards only 0, 1 or 2. Any other value, such as 3 or -1, is dropped silently
        /// with no error and no change. Demo mode stores any int, so values outside 0..2 can reach
        /// the getter only in demo mode.
        /// </summary>
        public int ConfigOutputType
        {
            get
            {
                return configoutputtype;
            }
            set
            {
                if (!demo)
                {
                    if ((value >= 0) && (value < 3))
                        WriteConfigOutputType(value);
                }
                else
                    configoutputtype = value;
            }
        }
        /// <summary>
        /// Live mode forwards 0..4, matching the five types listed in the unscaledtype2 field note.
        /// For example, 5 is ignored. Demo mode stores any int.
        /// </summary>
        public int UnscaledType2
        {
            get
            {
                return unscaledtype2;
            }
            set
            {
                if (!demo)
                {
                    if ((value >= 0) && (value < 5))
                        WriteUnscaledType2(value);
                }
                else
                    unscaledtype2 = value;
            }
        }
        /// <summary>
        /// No range check in either mode.
        /// </summary>
        public int ConfigOrbArmType
        {
            get
            {
                return configorbarmtype;
            }
            set
            {
                if (!demo)
                    WriteConfigOrbArmType(value);
                else
                    configorbarmtype = value;
            }
        }
        /// <summary>
        /// Read-only here. Returns an empty string rather than null while configorbarmID is
        /// unassigned, so callers can concatenate or compare it without a null check.
        /// </summary>
        public string ConfigOrbArmID
        {
            get
            {
                if (configorbarmID != null)
                    return configorbarmID;
                return "";
            }
        }
        /// <summary>
        /// Live mode forwards only 0..9, so 10 is silently ignored. Compare ConfigOutput2Variable,
        /// which accepts up to 11.
        /// </summary>
        public int ConfigOutputVariable
        {
            get
            {
                return outputvariable;
            }
            set
            {
                if (!demo)
                {
                    if ((value >= 0) && (value < 10))
                        WriteConfigOutputVariable(value);
                }
                else
                    outputvariable = value;
            }
        }
        /// <summary>
        /// Both accessors touch only the field. Assigning this never reaches the sensor, even in
        /// live mode, unlike ConfigOutputVariable above.
        /// </summary>
        public char ConfigOutputMode
        {
            get
            {
                return outputmode;
            }
            set
            {
                outputmode = value;
            }
        }

        /// <summary>
        /// Live mode forwards 0..11, two more choices than output 1's 0..9. Out-of-range values are
        /// dropped without error. Demo mode stores anything.
        /// </summary>
        public int ConfigOutput2Variable
        {
            get
            {
                return output2variable;
            }
            set
            {
                if (!demo)
                {
                    if ((value >= 0) && (value < 12))
                        WriteConfigOutput2Variable(value);
                }
                else
                    output2variable = value;
            }
        }
        /// <summary>
        /// Like ConfigOutputMode, this stays in memory in both modes. No Write call is made.
        /// </summary>
        public char ConfigOutput2Mode
        {
            get
            {
                return outputmode2;
            }
            set
            {
                outputmode2 = value;
            }
        }

        /// <summary>
        /// No range check in either mode, and it is not compared with ConfigOutputHighMoisture. A
        /// low value above the high one is accepted.
        /// </summary>
        public double ConfigOutputLowMoisture
        {
            get
            {
                return outputlowmoisture;
            }
            set
            {
                if (!demo)
                    WriteOutputLowMoisture(value);
                else
                    outputlowmoisture = value;
            }
        }
        /// <summary>
        /// Same as ConfigOutputLowMoisture: unchecked, and not ordered against the low value.
        /// </summary>
        public double ConfigOutputHighMoisture
        {
            get
            {
                return outputhighmoisture;
            }
            set
            {
                if (!demo)
                    WriteOutputHighMoisture(value);
                else
                    outputhighmoisture = value;
            }
        }
        /// <summary>
        /// Live mode forwards 0..4. Any other int is dropped silently. Demo mode stores anything.
        /// </summary>
        public int ConfigInputUse
        {
            get
            {
                return inputuse;
            }
            set
            {
                if (!demo)
                {
                    if ((value >= 0) && (value < 5))
                        WriteInputUse(value);
                }
                else
                    inputuse = value;
            }
        }
        /// <summary>
        /// Live mode forwards 0..5, one more choice than ConfigInputUse allows. Out-of-range values
        /// are dropped silently.
        /// </summary>
        public int ConfigIO2Use
        {
            get
            {
                return io2use;
            }
            set
            {
                if (!demo)
                {
                    if ((value >= 0) && (value < 6))
                        WriteIO2Use(value);
                }
                else
                    io2use = value;
            }
        }
        /// <summary>
        /// Live mode forwards only strictly positive values. 0.0, negatives and NaN all fail the
        /// &gt; 0.0 test and are dropped without error. Demo mode stores anything, zero included.
        /// </summary>
        public double FrequencyWaterCalibration
        {
            get
            {
                return frequencywatercal;
            }
            set
            {
                if (!demo)
                {
                    if (value > 0.0)
                        WriteFrequencyWaterCalibration(value);
                }
                else
                    frequencywatercal = value;
            }
        }
        /// <summary>
        /// Same strictly-positive gate as FrequencyWaterCalibration.
        /// </summary>
        public double FrequencyAirCalibration
        {
            get
            {
                return frequencyaircal;
            }
            set
            {
                if (!demo)
                {
                    if (value > 0.0)
                        WriteFrequencyAirCalibration(value);
                }
                else
                    frequencyaircal = value;
            }
        }
        /// <summary>
        /// Same strictly-positive gate as the frequency calibrations, so an amplitude of 0.0 is
        /// never sent.
        /// </summary>
        public double AmplitudeWaterCalibration
        {
            get
            {
                return amplitudewatercal;
            }
            set
            {
                if (!demo)
                {
                    if (value > 0.0)
                        WriteAmplitudeWaterCalibration(value);
                }
                else
                    amplitudewatercal = value;
            }
        }
        /// <summary>
        /// Same strictly-positive gate as AmplitudeWaterCalibration.
        /// </summary>
        public double AmplitudeAirCalibration
        {
            get
            {
                return amplitudeaircal;
            }
            set
            {
                if (!demo)
                {
                    if (value > 0.0)
                        WriteAmplitudeAirCalibration(value);
                }
                else
                    amplitudeaircal = value;
            }
        }
        /// <summary>
        /// The temperature offsets and the frequency and amplitude coefficients from here to
        /// MaterialAmplitudeCoefficient have no range check in either mode. Each value goes to its
        /// own Write method or into its own field.
        /// </summary>
        public double ElectronicsTemperatureOffset
        {
            get
            {
                return electempoffset;
            }
            set
            {
                if (!demo)
                    WriteElectronicsTemperatureOffset(value);
                else
                    electempoffset = value;
            }
        }
        /// <summary>
        /// Unchecked; goes to WriteResonatorTemperatureOffset in live mode.
        /// </summary>
        public double ResonatorTemperatureOffset
        {
            get
            {
                return restempoffset;
            }
            set
            {
                if (!demo)
                    WriteResonatorTemperatureOffset(value);
                else
                    restempoffset = value;
            }
        }
        /// <summary>
        /// Unchecked; goes to WriteMaterialTemperatureOffset in live mode.
        /// </summary>
        public double MaterialTemperatureOffset
        {
            get
            {
                return materialtempoffset;
            }
            set
            {
                if (!demo)
                    WriteMaterialTemperatureOffset(value);
                else
                    materialtempoffset = value;
            }
        }
        /// <summary>
        /// Unchecked; goes to WriteElectronicsFrequencyCoefficient in live mode.
        /// </summary>
        public double ElectronicsFrequencyCoefficient
        {
            get
            {
                return elecfreqcoeff;
            }
            set
            {
                if (!demo)
                    WriteElectronicsFrequencyCoefficient(value);
                else
                    elecfreqcoeff = value;
            }
        }
        /// <summary>
        /// Unchecked; goes to WriteResonatorFrequencyCoefficient in live mode.
        /// </summary>
        public double ResonatorFrequencyCoefficient
        {
            get
            {
                return resfreqcoeff;
            }
            set
            {
                if (!demo)
                    WriteResonatorFrequencyCoefficient(value);
                else
                    resfreqcoeff = value;
            }
        }
        /// <summary>
        /// Unchecked; goes to WriteMaterialFrequencyCoefficient in live mode.
        /// </summary>
        public double MaterialFrequencyCoefficient
        {
            get
            {
                return matfreqcoeff;
            }
            set
            {
                if (!demo)
                    WriteMaterialFrequencyCoefficient(value);
                else
                    matfreqcoeff = value;
            }
        }
        /// <summary>
        /// Unchecked; goes to WriteElectronicsAmplitudeCoefficient in live mode.
        /// </summary>
        public double ElectronicsAmplitudeCoefficient
        {
            get
            {
                return elecampcoeff;
            }
            set
            {
                if (!demo)
                    WriteElectronicsAmplitudeCoefficient(value);
                else
                    elecampcoeff = value;
            }
        }
        /// <summary>
        /// Unchecked; goes to WriteResonatorAmplitudeCoefficient in live mode.
        /// </summary>
        public double ResonatorAmplitudeCoefficient
        {
            get
            {
                return resampcoeff;
            }
            set
            {
                if (!demo)
                    WriteResonatorAmplitudeCoefficient(value);
                else
                    resampcoeff = value;
            }
        }
        /// <summary>
        /// Unchecked; goes to WriteMaterialAmplitudeCoefficient in live mode.
        /// </summary>
        public double MaterialAmplitudeCoefficient
        {
            get
            {
                return matampcoeff;
            }
            set
            {
                if (!demo)
                    WriteMaterialAmplitudeCoefficient(value);
                else
                    matampcoeff = value;
            }
        }
        /// <summary>
        /// Live mode forwards 0..5, so 6 and above or negatives are dropped silently. Demo mode
        /// stores any int.
        /// </summary>
        public int AverageHoldDelay
        {
            get
            {
                return avholddelay;
            }
            set
            {
                if (!demo)
                {
                    if ((value >= 0) && (value < 6))
                        WriteAverageHoldDelay(value);
                }
                else
                    avholddelay = value;
            }
        }
        /// <summary>
        /// Live mode rejects only negatives. There is no upper bound, so any value from 0 up to
        /// int.MaxValue is forwarded.
        /// </summary>
        public int SmoothingTime
        {
            get
            {
                return smoothtime;
            }
            set
            {
                if (!demo)
                {
                    if (value >= 0)
                        WriteSmoothTime(value);
                }
                else
                    smoothtime = value;
            }
        }
        /// <summary>
        /// The string is passed or stored as given. Nothing here checks that it holds only the '1'
        /// and null characters the field note describes, or checks its length.
        /// </summary>
        public string MixerMask
        {
            get
            {
                return mixermask;
            }
            set
            {
                if (!demo)
                    WriteMixerMask(value);
                else
                    mixermask = value;
            }
        }
        /// <summary>
        /// Live mode forwards 0..3. Any other int is dropped without error.
        /// </summary>
        public int PositiveSlew
        {
            get
            {
                return slewpos;
            }
            set
            {
                if (!demo)
                {
                    if ((value >= 0) && (value < 4))
                        WritePositiveSlew(value);
                }
                else
                    slewpos = value;
            }
        }
        /// <summary>
        /// Same 0..3 gate as PositiveSlew, kept separately for the negative direction.
        /// </summary>
        public int NegativeSlew
        {
            get
            {
                return slewneg;
            }
            set
            {
                if (!demo)
                {
                    if ((value >= 0) && (value < 4))
                        WriteNegativeSlew(value);
                }
                else
                    slewneg = value;
            }
        }
        /// <summary>
        /// No range check in either mode, so percentages outside 0..100 are accepted.
        /// </summary>
        public double FilterInclude
        {
            get
            {
                return filterinclude;
            }
            set
            {
                if (!demo)
                    WriteFilterInclude(value);
                else
                    filterinclude = value;
            }
        }
        /// <summary>
        /// No range check in either mode. Zero and negative times are forwarded or stored.
        /// </summary>
        public int AutotrackTime
        {
            get
            {
                return autotracktime;
            }
            set
            {
                if (!demo)
                    WriteAutotrackTime(value);
                else
                    autotracktime = value;

            }
        }
        /// <summary>
        /// No range check in either mode.
        /// </summary>
        public double AutotrackDeviationThreshold
        {
            get
            {
                return autotrackdeviationthreshold;
            }
            set
            {
                if (!demo)
                    WriteAutotrackDeviationThreshold(value);
                else
                    autotrackdeviationthreshold = value;
            }
        }
        public char AlarmMode
        {
            get
            {
                return alarmmode;
            }
            set
            {
                if (!demo)
                {
                    switch (value)
                    {
                        // Upper- and lower-case forms fall through to the same call, so 'A' and
                        // 'a' are each sent as given, not case-folded.
                        case 'A':
                        case 'E':
                        case 'F':
                        case 'I':
                        case 'V':
                        case 'a':
                        case 'e':
                        case 'f':
                        case 'i':
                        case 'v': WriteAlarmMode(value); break;
                        // Unlike the numeric setters, an unknown input still causes a write here,
                        // of '\0'.
                        default: WriteAlarmMode('\0'); break;
                    }
                }
                else
                    alarmmode = value;
            }
        }
        /// <summary>
        /// Live mode forwards only 0 or 1. Anything else is dropped silently.
        /// </summary>
        public int AverageMode
        {
            get
            {
                return averagemode;
            }
            set
            {
                if (!demo)
                {
                    if ((value >= 0) && (value < 2))
                        WriteAverageMode(value);
                }
                else
                    averagemode = value;
            }
        }
        /// <summary>
        /// No range check, and it is not compared with AverageIncludeHigh.
        /// </summary>
        public double AverageIncludeLow
        {
            get
            {
                return averageincludelow;
            }
            set
            {
                if (!demo)
                    WriteAverageIncludeLow(value);
                else
                    averageincludelow = value;
            }
        }
        /// <summary>
        /// No range check, and it is not compared with AverageIncludeLow.
        /// </summary>
        public double AverageIncludeHigh
        {
            get
            {
                return averageincludehigh;
            }
            set
            {
                if (!demo)
                    WriteAverageIncludeHigh(value);
                else
                    averageincludehigh = value;
            }
        }
        /// <summary>
        /// No range check, and it is not compared with UnscaledIncludeHigh.
        /// </summary>
        public double UnscaledIncludeLow
        {
            get
            {
                return unscaledincludelow;
            }
            set
            {
                if (!demo)
                    WriteUnscaledIncludeLow(value);
                else
                    unscaledincludelow = value;
            }
        }
        /// <summary>
        /// No range check, and it is not compared with UnscaledIncludeLow.
        /// </summary>
        public double UnscaledIncludeHigh
        {
            get
            {
                return unscaledincludehigh;
            }
            set
            {
                if (!demo)
                    WriteUnscaledIncludeHigh(value);
                else
                    unscaledincludehigh = value;
            }
        }
        /// <summary>
        /// Write-only, with no getter. Live mode forwards 0..4095, the full span of a 12-bit value
        /// (4096 = 2^12). 4096 and above, and negatives, are dropped without error.
        /// </summary>
        public int DACVCO
        {
            set
            {
                if (!demo)
                {
                    if ((value >= 0) && (value < 4096))
                        WriteDACVCO(value);
                }
                else
                    dacvco = value;
            }
        }
        /// <summary>
        /// Write-only. Same 0..4095 gate as DACVCO.
        /// </summary>
        public int DACAttenuator
        {
            set
            {
                if (!demo)
                {
                    if ((value >= 0) && (value < 4096))
                        WriteDACAttenuator(value);
                }
                else
                    dacattenuator = value;
            }
        }
        /// <summary>
        /// Write-only. Same 0..4095 gate, going to WriteDACLoop1.
        /// </summary>
        public int DACLoop1
        {
            set
            {
                if (!demo)
                {
                    if ((value >= 0) && (value < 4096))
                        WriteDACLoop1(value);
                }
                else
                    dacloop1 = value;
            }
        }
        /// <summary>
        /// Write-only. Same 0..4095 gate as the other DAC setters. In demo mode the value lands in
        /// dacloop2.
        /// </summary>
        public int DACLoop2
        {
            set
            {
                if (!demo)
                {
                    if ((value >= 0) && (value < 4096))
                        WriteDACLoop2(value);
                }
                else
                    dacloop2 = value;
            }
        }

        /// <summary>
        /// Read-only. There is no setter here, so it can only be changed from within the class.
        /// </summary>
        public int DigitalInput
        {
            get
            {
                return digitalinput;
            }

        }
        /// <summary>
        /// Live mode forwards only 0 or 1, so 2 is ignored. Demo mode stores any int, which can
        /// leave values other than 0 or 1 in the field.
        /// </summary>
        public int DigitalIO2
        {
            get
            {
                return digitalio2;
            }
            set
            {
                if (!demo)
                {
                    if ((value == 0) || (value == 1))
                        WriteDigitalIO2(value);
                }
                else
                    digitalio2 = value;
            }
        }

        /// <summary>
        /// Read-only. Holds null until the id field is assigned.
        /// </summary>
        public string ID
        {
            get
            {
                return id;
            }
        }
        /// <summary>
        /// No length or content check in either mode. Null is stored as is in demo mode.
        /// </summary>
        public string SensorName
        {
            get
            {
                return sensorname;
            }
            set
            {
                if (!demo)
                    WriteSensorName(value);
                else
                    sensorname = value;
            }
        }
        /// <summary>
        /// Read-only counter. No setter exists here.
        /// </summary>
        public int FlashWrites
        {
            get
            {
                return flashwrites;
            }
        }
        /// <summary>
        /// Read-only counter.
        /// </summary>
        public int CorruptCount
        {
            get
            {
                return corruptcount;
            }
        }
        /// <summary>
        /// Read-only counter.
        /// </summary>
        public int MinutesRun
        {
            get
            {
                return minutesrun;
            }
        }
        /// <summary>
        /// Live mode forwards 0..4 even though the unscaledtype field note lists only three types.
        /// Demo mode stores any int.
        /// </summary>
        public int UnscaledType
        {
            get
            {
                return unscaledtype;
            }
            set
            {
                if (!demo)
                {
                    if ((value >= 0) && (value < 5))
                        WriteUnscaledType(value);
                }
                else
                    unscaledtype = value;
            }
        }

        /// <summary>
        /// Read-only. The link constructors set it from their FWVersion argument, and the
        /// parameterless constructor leaves it null.
        /// </summary>
        public string FirmwareVersion
        {
            get
            {
                return firmwareversion;
            }
        }
        public string FirmwareChecksum
        {
            get
            {
                return firmwarechecksum;
            }
        }
        /// <summary>
        /// Returns slot 5 of rawmoisture. It reads 0.0 until the array is filled, because new
        /// double arrays start zeroed.
        /// </summary>
        public double RawMoisture
        {
            get
            {
                return rawmoisture[5];
            }
        }
        /// <summary>
        /// Returns the array itself, so a caller's writes to it change what RawMoisture reports.
        /// </summary>
        public double[] RawMoistureArray
        {
            get
            {
                return rawmoisture;
            }
        }
        /// <summary>
        /// Slot 5 of filteredmoisture; 0.0 until filled.
        /// </summary>
        public double FilteredMoisture
        {
            get
            {
                return filteredmoisture[5];
            }
        }
        /// <summary>
        /// Returns the stored array, not a copy.
        /// </summary>
        public double[] FilteredMoistureArray
        {
            get
            {
                return filteredmoisture;
            }
        }
        /// <summary>
        /// Slot 5 of averagemoisture; 0.0 until filled.
        /// </summary>
        public double AverageMoisture
        {
            get
            {
                return averagemoisture[5];
            }
        }
        /// <summary>
        /// Returns the stored array, not a copy.
        /// </summary>
        public double[] AverageMoistureArray
        {
            get
            {
                return averagemoisture;
            }
        }
        /// <summary>
        /// Slot 5 of rawunscaled; 0.0 until filled.
        /// </summary>
        public double RawUnscaled
        {
            get
            {
                return rawunscaled[5];
            }
        }
        /// <summary>
        /// Returns the stored array, not a copy.
        /// </summary>
        public double[] RawUnscaledArray
        {
            get
            {
                return rawunscaled;
            }
        }
        /// <summary>
        /// A single double, not a six-slot array like RawUnscaled, so it has no Array companion.
        /// </summary>
        public double RawUnscaled2
        {
            get
            {
                return rawunscaled2;
            }
        }
        /// <summary>
        /// Slot 5 of filteredunscaled; 0.0 until filled.
        /// </summary>
        public double FilteredUnscaled
        {
            get
            {
                return filteredunscaled[5];
            }
        }
        /// <summary>
        /// Returns the stored array, not a copy.
        /// </summary>
        public double[] FilteredUnscaledArray
        {
            get
            {
                return filteredunscaled;
            }
        }
        /// <summary>
        /// A single value, like RawUnscaled2.
        /// </summary>
        public double FilteredUnscaled2
        {
            get
            {
                return filteredunscaled2;
            }
        }
        /// <summary>
        /// Slot 5 of averageunscaled; 0.0 until filled.
        /// </summary>
        public double AverageUnscaled
        {
            get
            {
                return averageunscaled[5];
            }
        }
        /// <summary>
        /// Returns the stored array, not a copy.
        /// </summary>
        public double[] AverageUnscaledArray
        {
            get
            {
                return averageunscaled;
            }
        }
        public double BRIX
        {
            get
            {
                return brix;
            }
        }
        public double Strain
        {
            get
            {
                return strain;
            }
        }
        public double ElectronicsTemperature
        {
            get
            {
                return electemp;
            }
        }
        public double ResonatorTemperature
        {
            get
            {
                return restemp;
            }
        }
        public double MaterialTemperature
        {
            get
            {
                return mattemp;
            }
        }
        /// <summary>
        /// No range check, and it is not compared with MaterialTemperatureAlarmHigh. A low limit
        /// above the high one is accepted.
        /// </summary>
        public double MaterialTemperatureAlarmLow
        {
            get
            {
                return mattempalarmlo;
            }
            set
            {
                if (!demo)
                    WriteMaterialTempAlarmLow(value);
                else
                    mattempalarmlo = value;
            }
        }
        /// <summary>
        /// No range check, and it is not compared with MaterialTemperatureAlarmLow.
        /// </summary>
        public double MaterialTemperatureAlarmHigh
        {
            get
            {
                return mattempalarmhi;
            }
            set
            {
                if (!demo)
                    WriteMaterialTempAlarmHigh(value);
                else
                    mattempalarmhi = value;
            }
        }


        /// <summary>
        /// Read-only; 0.0 until assigned.
        /// </summary>
        public double MinimumTemperature
        {
            get
            {
                return mintemp;
            }
        }

        /// <summary>
        /// Read-only; 0.0 until assigned.
        /// </summary>
        public double MaximumTemperature
        {
            get
            {
                return maxtemp;
            }
        }

        public int AveragingStatus
        {
            get
            {
                return averagingstatus;
            }
        }
        /// <summary>
        /// Read-only; null until assigned.
        /// </summary>
        public string SensorStatus
        {
            get
            {
                return sensorstatus;
            }
        }
        /// <summary>
        /// Write-only. No range check is made in this setter, so any double is forwarded to
        /// WriteRemoteLoop or stored.
        /// </summary>
        public double RemoteLoop
        {
            set
            {
                if (!demo)
                    WriteRemoteLoop(value);
                else
                    remoteloop = value;
            }
        }
        /// <summary>
        /// Slot 5 of autotrackvalue; 0.0 until filled.
        /// </summary>
        public double AutotrackValue
        {
            get
            {
                return autotrackvalue[5];
            }
        }
        /// <summary>
        /// Returns the stored array, not a copy.
        /// </summary>
        public double[] AutotrackValueArray
        {
            get
            {
                return autotrackvalue;
            }

        }
        /// <summary>
        /// Slot 5 of autotrackdeviation; 0.0 until filled.
        /// </summary>
        public double AutotrackDeviation
        {
            get
            {
                return autotrackdeviation[5];
            }
        }
        /// <summary>
        /// Returns the stored array, not a copy.
        /// </summary>
        public double[] AutotrackDeviationArray
        {
            get
            {
                return autotrackdeviation;
            }

        }
        public string LogData
        {
            get
            {
                return logdata;
            }
        }
        /// <summary>
        /// Live mode forwards 0..5. Out-of-range values are dropped silently.
        /// </summary>
        public int DSPType
        {
            get
            {
                return dsptype;
            }
            set
            {
                if (!demo)
                {
                    if ((value >= 0) && (value < 6))
                        WriteDSPType(value);
                }
                else
                    dsptype = value;
            }
        }
        /// <summary>
        /// Both accessors touch only the field, so this is never sent to the sensor from here in
        /// either mode. No check is made against the listed time multiples.
        /// </summary>
        public int ConfigHydroLabMeasurementTime
        {
            get
            {
                return confighydrolabmeasurementtime;
            }
            set
            {
                confighydrolabmeasurementtime = value;
            }
        }
        /// <summary>
        /// Returns producttype, which the link constructors take from their ProdType argument. It
        /// stays 0 after the parameterless constructor.
        /// </summary>
        public int SensorType
        {
            get
            {
                return producttype;
            }
        }

        /// <summary>
        /// Slot 5 of a string array. New string arrays hold nulls, so this returns null, not an
        /// empty string, until the slot is filled.
        /// </summary>
        public string FastTrendRawUnscaled
        {
            get
            {
                return fasttrendrawunscaled[5];
            }
        }
        /// <summary>
        /// Returns the stored string array, not a copy.
        /// </summary>
        public string[] FastTrendRawUnscaledArray
        {
            get
            {
                return fasttrendrawunscaled;
            }
        }
        /// <summary>
        /// A single string; null until assigned.
        /// </summary>
        public string FastTrendRawUnscaled2
        {
            get
            {
                return fasttrendrawunscaled2;
            }
        }
        /// <summary>
        /// Slot 5; null until filled.
        /// </summary>
        public string FastTrendRawMoisture
        {
            get
            {
                return fasttrendrawmoisture[5];
            }
        }
        /// <summary>
        /// Returns the stored string array, not a copy.
        /// </summary>
        public string[] FastTrendRawMoistureArray
        {
            get
            {
                return fasttrendrawmoisture;
            }
        }
        /// <summary>
        /// Slot 5; null until filled.
        /// </summary>
        public string FastTrendSmoothUnscaled
        {
            get
            {
                return fasttrendsmoothunscaled[5];
            }
        }
        /// <summary>
        /// Returns the stored string array, not a copy.
        /// </summary>
        public string[] FastTrendSmoothUnscaledArray
        {
            get
            {
                return fasttrendsmoothunscaled;
            }
        }
        /// <summary>
        /// A single string; null until assigned.
        /// </summary>
        public string FastTrendSmoothUnscaled2
        {
            get
            {
                return fasttrendsmoothunscaled2;
            }
        }
        /// <summary>
        /// Slot 5; null until filled.
        /// </summary>
        public string FastTrendSmoothMoisture
        {
            get
            {
                return fasttrendsmoothmoisture[5];
            }
        }
        /// <summary>
        /// Returns the stored string array, not a copy.
        /// </summary>
        public string[] FastTrendSmoothMoistureArray
        {
            get
            {
                return fasttrendsmoothmoisture;
            }
        }
        /// <summary>
        /// Slot 5; null until filled.
        /// </summary>
        public string FastTrendAverageUnscaled
        {
            get
            {
                return fasttrendaverageunscaled[5];
            }
        }
        /// <summary>
        /// Returns the stored string array, not a copy.
        /// </summary>
        public string[] FastTrendAverageUnscaledArray
        {
            get
            {
                return fasttrendaverageunscaled;
            }
        }
        /// <summary>
        /// Slot 5; null until filled.
        /// </summary>
        public string FastTrendAverageMoisture
        {
            get
            {
                return fasttrendaveragemoisture[5];
            }
        }
        /// <summary>
        /// Returns the stored string array, not a copy.
        /// </summary>
        public string[] FastTrendAverageMoistureArray
        {
            get
            {
                return fasttrendaveragemoisture;
            }
        }
        /// <summary>
        /// The slow-trend and mixer-trend values that follow are plain strings with no slot
        /// selection, and each is null until assigned.
        /// </summary>
        public string SlowTrendRawUnscaled
        {
            get
            {
                return slowtrendrawunscaled;
            }
        }
        public string SlowTrendRawMoisture
        {
            get
            {
                return slowtrendrawmoisture;
            }
        }
        public string SlowTrendSmoothUnscaled
        {
            get
            {
                return slowtrendsmoothunscaled;
            }
        }
        public string SlowTrendSmoothMoisture
        {
            get
            {
                return slowtrendsmoothmoisture;
            }
        }
        public string SlowTrendAverageUnscaled
        {
            get
            {
                return slowtrendaverageunscaled;
            }
        }
        public string SlowTrendAverageMoisture
        {
            get
            {
                return slowtrendaveragemoisture;
            }
        }
        public string MixerTrendRawMoisture
        {
            get
            {
                return mixertrendrawmoisture;
            }
        }
        /// <summary>
        /// The data log strings here are read-only and null until assigned. Callers should check
        /// for null before parsing.
        /// </summary>
        public string DataLog
        {
            get
            {
                return datalog;
            }
        }
        public string DataLogExtended
        {
            get
            {
                return datalogextended;
            }
        }
        public string DataLogDoubleExtended
        {
            get
            {
                return datalogdoubleextended;
            }
        }
        public string DataLogMultiple
        {
            get
            {
                return datalogmultiple;
            }
        }
        public string DataLogMultiple2
        {
            get
            {
                return datalogmultiple2;
            }
        }
        public string EventLogEvent
        {
            get
            {
                return eventlogevent;
            }
        }
        public string CalibrateStatus
        {
            get
            {
                return calibratestatus;
            }
        }
        /// <summary>
        /// Returns the stored SensorConfig reference. Nothing in the constructors assigns it, so it
        /// can be null.
        /// </summary>
        public SensorConfig CustomConfigs
        {
            get
            {
                return customconfigs;
            }
        }
        public string LoopBack
        {
            get
            {
                return loopback;
            }
        }
        public string ResonatorGraph
        {
            get
            {
                return resonatorgraph;
            }
        }
        public string ResonatorParameters
        {
            get
            {
                return resonatorparameters;
            }
        }
        public string SignalParameters
        {
            get
            {
                return signalparameters;
            }
        }
        public string MinMaxTemp
        {
            get
            {
                return minmaxtemp;
            }
        }
        public string HardwareStatus
        {
            get
            {
                return hardwarestatus;
            }
        }
        public string BinaryParameters
        {
            get
            {
                return binaryparameters;
            }
        }
        /// <summary>
        /// True only while strictly less than 5 seconds have passed since hardwarediagnosticstart.
        /// With the start at 12:00:00, a read at 12:00:03 gives true, and a read at exactly
        /// 12:00:05 gives false. With the start left at its default of year 1, it is always false.
        /// Because it uses local DateTime.Now, a clock change moves the result.
        /// </summary>
        public bool HardwareDiagnostic
        {
            get
            {
                // Uses < rather than <=, so the 5-second mark itself already counts as finished.
                if (DateTime.Now.Subtract(hardwarediagnosticstart) < new TimeSpan(0, 0, 5))
                    return true;
                return false;
            }
        }
        /// <summary>
        /// Recomputed on every read from DateTime.Now. With the start at its default of year 1, the
        /// value spans roughly two thousand years.
        /// </summary>
        public TimeSpan HardwareDiagnosticTime
        {
            get
            {
                return DateTime.Now.Subtract(hardwarediagnosticstart);
            }
        }
        public string ErrorText
        {
            get
            {
                return errortext;
            }
        }
        /// <summary>
        /// Read-only. The value comes from the constructors: 0x10 (16), or the caller's address, or
        /// 0 after the parameterless constructor.
        /// </summary>
        public int SensorAddress
        {
            get
            {
                return sensoraddress;
            }
        }
        /// <summary>
        /// No validation in the setter, so 0 is accepted. The link constructors default to 500,
        /// except the five-argument one, which uses its argument.
        /// </summary>
        public uint TimeOut      //Response timeout
        {
            get
            {
                return sensortimeout;
            }
            set
            {
                sensortimeout = value;
            }
        }
        /// <summary>
        /// Assigning a non-null link switches every setter above to live mode at once, and
        /// assigning null switches them back to demo mode. This setter does not push values held
        /// during demo mode to the sensor.
        /// </summary>
        public HydroLink Communications
        {
            get
            {
                return hydrolinkcomms;
            }
            set
            {
                hydrolinkcomms = value;
                // Demo is derived from the link rather than set separately, so the two cannot
                // disagree after this setter runs.
                if (hydrolinkcomms != null)
                    demo = false;
                else
                    demo = true;
            }
        }
        /// <summary>
        /// No range check here. The field note gives 0-3 as its range.
        /// </summary>
        public int TXNum
        {
            get
            {
                return txnum;
            }
            set
            {
                txnum = value;
            }
        }
        /// <summary>
        /// The setter replaces the list reference, and null is accepted.
        /// </summary>
        public List<SensorUpdate> TaskQueue
        {
            get
            {
                return taskqueue;
            }
            set
            {
                taskqueue = value;
            }
        }

        //Private Variables
        double[] calibcoeffA;			//C3 Calibration Coefficient A array Values are All-0, Water-1, Air-2, Span-3, UserMin-4, User-5
        /// <summary>
        /// Allocated with six slots by each constructor. CalibrationCoefficientB reads slot 5.
        /// </summary>
        double[] calibcoeffB;			//C3 Calibration Coefficient B array Values are All-0, Water-1, Air-2, Span-3, UserMin-4, User-5
        /// <summary>
        /// Allocated with six slots by each constructor. CalibrationCoefficientC reads slot 5.
        /// </summary>
        double[] calibcoeffC;			//C3 Calibration Coefficient C array Values are All-0, Water-1, Air-2, Span-3, UserMin-4, User-5
        double calibssd;				//C3 Calibration SSD
        double brixcoeffA;				//C3 BRIX coefficient A
        double brixcoeffB;				//C3 BRIX coefficient B
        double brixcoeffC;				//C3 BRIX coefficient C
        double brixcoeffD;				//C3 BRIX coefficient D
        string calibname;				//C3 Calibration name
        string calibguid;				//C3 Calibration GUID
        int calibtype;				//C3 Calibration type (CryoBrix, etc)
        int calibrules;				//C3 Calibration rule
        /// <summary>
        /// Every constructor sizes this to 20.
        /// </summary>
        _calpoint[] calibpoints; //C3 Calibration point data
        int configoutputtype;			//C3 Config output type
        int outputvariable, output2variable;	//C3 Config which variable to output on the analog outputs
        char outputmode, outputmode2;			//C3 Config which mode (linear4-20/linear0-20/log4-20/log0-20) to use for the analog outputs
        double outputlowmoisture;			//C3 Config value for Low moisture/frequency/amplitude/spectrum analysis
        double outputhighmoisture;			//C3 Config value for High moisture/frequency/amplitude/spectrum analysis
        int inputuse, io2use;				//C3 Config which mode (none/remoteloop1/remoteloop2) to use for the analog input
        double frequencywatercal;			//C3 Config frequency water calibration value
        double frequencyaircal;			//C3 Config frequency air calibration value
        double amplitudewatercal;			//C3 Config amplitude water calibration value
        double amplitudeaircal;			//C3 Config amplitude air calibration value
        string sensorname;				//C3 Sensor name
        double mintemp;					//Minimum (Parasol/CMV_S) temperature
        double maxtemp;					//Maximum (Parasol/CMV_S) temperature
        double electempoffset;			//Offset for the electronics temperature sensor
        double restempoffset;				//Offset for the resonator temperature sensor
        double materialtempoffset;		//Offset for the material temperature sensor
        double elecfreqcoeff;				//Offset for the electronics frequency measurement
        double resfreqcoeff;				//Offset for the resonator frequency measurement
        double matfreqcoeff;				//Offset for the material frequency measurement
        double elecampcoeff;				//Offset for the electronics amplitude measurement
        double resampcoeff;				//Offset for the resonator amplitude measurement
        double matampcoeff;				//Offset for the material amplitude measurement
        int avholddelay;					//Average hold delay after solids present
        int smoothtime;					//Filter smoothtime
        string mixermask;					//Bit positions to include in mixer calculation, either 1 or null characters
        int slewpos;						//Filter slew positive limit
        int slewneg;						//Filter slew negative limit
        double filterinclude;				//Percentage to include in the filter output
        int autotracktime;				//Time in seconds for an update of the autotrack level
        double autotrackdeviationthreshold; //Percentage threshold above which the instantaneous result must deviate from the average before the average is updated
        char alarmmode;					//Alarm output mode can be 'v' for moisture/varactor or 'i' for unscaled/current
        double averageincludelow;			//Percentage low limit for the average calculations
        double averageincludehigh;		//Percentage high limit for the average calculations
        double unscaledincludelow;		//Unscaled low limit for the useable output range
        double unscaledincludehigh;		//Unscaled high limit for the useable output range
        int averagemode;					//Average management mode, either automatic or user controlled
        int dacvco;						//Direct voltage into the VCO
        int dacloop1, dacloop2;			//Direct voltage into the PI circuitry, not used in V2.0 onwards
        int dacattenuator;				//Direct voltage into the attenuator
        int digitalinput;					//Digital input 1
        int digitalio2;					//Digital input output 2
        string id;						//Sensor ID text string
        int flashwrites;					//Number of flash variable writes since manufacturing
        int corruptcount;					//Number of sensor restarts due to values fetched from flash being corrupt
        int minutesrun;					//Number of minutes that the sensor has run for
        int unscaledtype;					//Type of unscaled value being output on output 1 (0 resonator, 1 roller bearing, 2 strain)
        double rawunscaled2;				//Raw value of unscaled value
        double filteredunscaled2;			//Filtered value of unscaled value
        int unscaledtype2;				//Type of unscaled value being output on output 2 (0 resonator, 1 roller bearing, 2 strain, 3 amplitude, 4 frequency)
        string firmwareversion;			//Firmware version running on the sensor
        string firmwarechecksum;			//Checksum of the firmware running on the sensor
        /// <summary>
        /// Allocated with six slots. RawMoisture reads slot 5.
        /// </summary>
        double[] rawmoisture;				//Raw moisture value All-0, Air-1, Water-2, !!!!-3, Span-4, User-5
        double[] filteredmoisture;		//Filtered moisture value
        double[] averagemoisture;			//Average moisture value
        double[] rawunscaled;				//Raw unscaled value
        double[] filteredunscaled;		//Filtered unscaled value
        double[] averageunscaled;			//Average unscaled value
        double brix;					//Brix Value
        double strain;					//Strain Value
        int configorbarmtype;				//C3 NA
        string configorbarmID;				//C3 NA
        double electemp;					//Electronics temperature value
        double restemp;					//Resonator temperature value
        double mattemp;					//Material temperature value
        double mattempalarmlo;			//Material Temperature Low alarm setting
        double mattempalarmhi;			//Material Temperature High alarm setting
        int averagingstatus;				//Change to 0 or 1 to show manual averaging status
        string sensorstatus;				//C3 NA
        double remoteloop;				//Remote loop value 0 to 2047 into time delayed input of the filter, or 4-20mA if remote loop selected to be current (to FHT4900S compatibility, normally a process feedback signal)
        /// <summary>
        /// Allocated with six slots. AutotrackValue reads slot 5.
        /// </summary>
        double[] autotrackvalue;			//Average autotrack value All-0, Air-1, Water-2, !!!!-3, Span-4, Analog-5
        double[] autotrackdeviation;		//Autotrack deviation from average
        string logdata;					//Output from datalogger all tag values joined by commas and returned as a string
        int dsptype;						//C3 NA
        int producttype;					//Product type
        int confighydrolabmeasurementtime;	//Hydrolab config measurement time multiple of 1 sec, 5 sec, 10 sec, 15sec, 20 sec, 30 sec, 45 sec, 60 sec
        /// <summary>
        /// This and the five fast-trend arrays below are six-slot string arrays that start full of
        /// nulls.
        /// </summary>
        string[] fasttrendrawunscaled;	//Raw unscaled (Extreme Fast Trend) All-0, Air-1, Water-2, !!!!-3, Span-4, Analog-5
        string[] fasttrendrawmoisture;	//Raw moisture (Extreme Fast Trend) All-0, Air-1, Water-2, !!!!-3, Span-4, User-5
        string[] fasttrendsmoothunscaled;	//Smoothed unscaled (Extreme Fast Trend) All-0, Air-1, Water-2, !!!!-3, Span-4, Analog-5
        string[] fasttrendsmoothmoisture;	//Smoothed moisture (Extreme Fast Trend) All-0, Air-1, Water-2, !!!!-3, Span-4, User-5
        string[] fasttrendaverageunscaled;	//Average unscaled (Extreme Fast Trend) All-0, Air-1, Water-2, !!!!-3, Span-4, Analog-5
        string[] fasttrendaveragemoisture;	//Average moisture (Extreme Fast Trend) All-0, Air-1, Water-2, !!!!-3, Span-4, User-5
        string slowtrendrawunscaled;		//Raw unscaled (Slow Trend)
        string slowtrendrawmoisture;		//Raw moisture (Slow Trend)
        string slowtrendsmoothunscaled;	//Smoothed unscaled (Slow Trend)
        string slowtrendsmoothmoisture;	//Smoothed moisture (Slow Trend)
        string slowtrendaverageunscaled;	//Average unscaled (Slow Trend)
        string slowtrendaveragemoisture;	//Average moisture (Slow Trend)
        string mixertrendrawmoisture;		//Raw (Mixer Trend) includes both bijou values and elements from mixer mask
        string fasttrendrawunscaled2;		//Raw unscaled (Extreme Fast Trend) second unscaled
        string fasttrendsmoothunscaled2;	//Smoothed unscaled (Extreme Fast Trend) second unscaled
        string datalog;					//Live sensor data
        string datalogextended;			//Live sensor data extended
        string datalogdoubleextended;		//Live sensor data double extended
        string datalogmultiple;			//Datalogger data, moved on automatically by sending an acknowledge
        string datalogmultiple2;			//Second datalogger data, moved on automatically by sending an acknowledge
        string eventlogevent;				//Datalogger 2nd data, moved on automatically by sending an acknowledge
        string calibratestatus;			//Calibration status
        string loopback;					//Output frame data
        string resonatorgraph;			//Resonator response waveform
        string resonatorparameters;		//Resonator BVD Model, Detailed Algorithm only
        string signalparameters;			//Signal Algorithm parameters
        string minmaxtemp;				//Parasol only, Minimum, Average and Maximum temperature values
        string hardwarestatus;			//CMV-S collated status information
        string binaryparameters;			//PI400 Type X only
        SensorConfig customconfigs;		//Custom configurations used by display to determine what is sent to the screen
        /// <summary>
        /// Starts at DateTime's default value of year 1, midnight, so HardwareDiagnostic reads
        /// false unless this is changed.
        /// </summary>
        DateTime hardwarediagnosticstart = new DateTime();
        string errortext;					//Error message from connection or sensor
        /// <summary>
        /// The link constructors set 0x10 (16) or the caller's address. The parameterless
        /// constructor leaves 0.
        /// </summary>
        int sensoraddress;				//HydroLink Sensor Address 16-63
        /// <summary>
        /// Unsigned, so a negative timeout cannot be stored. It is 0 after the parameterless
        /// constructor.
        /// </summary>
        uint sensortimeout;				//HydroLink Response Timeout in ms
        HydroLink hydrolinkcomms;			//HydroLink Object
        /// <summary>
        /// Starts at 0 in the link constructors.
        /// </summary>
        int txnum;						//Last TX number used on HydroLink 0-3
        /// <summary>
        /// Decides, for every setter above, whether to call a Write method or store the value. The
        /// parameterless constructor sets it true, the link constructors set it false, and the
        /// Communications setter sets it from whether the link is null.
        /// </summary>
        bool demo;						//Demo mode flag if no communications then demo mode so everything returns without error
        /// <summary>
        /// The field initializer runs before any constructor body, so the queue exists even after
        /// the parameterless constructor. The link constructors then replace it with a fresh empty
        /// list.
        /// </summary>
        List<SensorUpdate> taskqueue = new List<SensorUpdate>(); //Task Queue built up by Updater

        /// <summary>
        /// Builds a demo-mode sensor with no link. Address, timeout, firmware version and product
        /// type stay at 0 or null, and SetSensorConfig is not called.
        /// </summary>
        public Sensor()
        {
            // Set first, so every setter stores values in memory from the start.
            demo = true;
            calibcoeffA = new double[6];
            calibcoeffB = new double[6];
            calibcoeffC = new double[6];
            // Twenty calibration points, compared with six slots for each reading array.
            calibpoints = new _calpoint[20];
            // Each reading array gets six slots here, so the slot-5 getters never go out of range.
            rawunscaled = new double[6];
            filteredunscaled = new double[6];
            averageunscaled = new double[6];
            rawmoisture = new double[6];
            filteredmoisture = new double[6];
            averagemoisture = new double[6];
            autotrackdeviation = new double[6];
            autotrackvalue = new double[6];
            // The string arrays start as six nulls, so the FastTrend getters return null until
            // filled.
            fasttrendrawunscaled = new string[6];
            fasttrendrawmoisture = new string[6];
            fasttrendsmoothunscaled = new string[6];
            fasttrendsmoothmoisture = new string[6];
            fasttrendaverageunscaled = new string[6];
            fasttrendaveragemoisture = new string[6];
        }
        /// <summary>
        /// Live-mode constructor at the default address 0x10 (16) with a 500 ms timeout.
        /// </summary>
        public Sensor(HydroLink HLinkObject, string FWVersion, int ProdType)
        {
            calibcoeffA = new double[6];
            calibcoeffB = new double[6];
            calibcoeffC = new double[6];
            calibpoints = new _calpoint[20];
            rawunscaled = new double[6];
            filteredunscaled = new double[6];
            averageunscaled = new double[6];
            rawmoisture = new double[6];
            filteredmoisture = new double[6];
            averagemoisture = new double[6];
            autotrackdeviation = new double[6];
            autotrackvalue = new double[6];
            fasttrendrawunscaled = new string[6];
            fasttrendrawmoisture = new string[6];
            fasttrendsmoothunscaled = new string[6];
            fasttrendsmoothmoisture = new string[6];
            fasttrendaverageunscaled = new string[6];
            fasttrendaveragemoisture = new string[6];
            // Stored straight into the field, not through the Communications setter, so demo is
            // set on its own further down.
            hydrolinkcomms = HLinkObject;
            // 0x10 is 16, the low end of the 16-63 address range given in the field note.
            sensoraddress = 0x10;
            // Default timeout of 500, in the milliseconds given by the field note.
            sensortimeout = 500;
            firmwareversion = FWVersion;
            producttype = ProdType;
            txnum = 0;
            // Forces a dot decimal separator for formatting through UKDecimalSeperator.
            UKDecimalSeperator.NumberDecimalSeparator = ".";
            // Replaces the list made by the field initializer with a new empty one.
            taskqueue = new List<SensorUpdate>(); 
            demo = false;
            // Called last, after the arrays exist and firmwareversion and producttype are set,
            // because it is given those two fields as arguments.
            SetSensorConfig(firmwareversion, producttype);	//Set the correct string and value type parameters within the sensor object
        }
        /// <summary>
        /// Same as the previous constructor, but with the caller's sensor address. The timeout
        /// stays at the 500 default.
        /// </summary>
        public Sensor(HydroLink HLinkObject, int SensorAddress, string FWVersion, int ProdType)
        {
            calibcoeffA = new double[6];
            calibcoeffB = new double[6];
            calibcoeffC = new double[6];
            calibpoints = new _calpoint[20];
            rawunscaled = new double[6];
            filteredunscaled = new double[6];
            averageunscaled = new double[6];
            rawmoisture = new double[6];
            filteredmoisture = new double[6];
            averagemoisture = new double[6];
            autotrackdeviation = new double[6];
            autotrackvalue = new double[6];
            fasttrendrawunscaled = new string[6];
            fasttrendrawmoisture = new string[6];
            fasttrendsmoothunscaled = new string[6];
            fasttrendsmoothmoisture = new string[6];
            fasttrendaverageunscaled = new string[6];
            fasttrendaveragemoisture = new string[6];
            hydrolinkcomms = HLinkObject;
            // Taken as given, with no check against the 16-63 range.
            sensoraddress = SensorAddress;
            sensortimeout = 500;
            firmwareversion = FWVersion;
            producttype = ProdType;
            txnum = 0;
            UKDecimalSeperator.NumberDecimalSeparator = ".";
            taskqueue = new List<SensorUpdate>(); 
            demo = false;
            // Runs last, for the same reason as in the previous constructor.
            SetSensorConfig(firmwareversion, producttype);	//Set the correct string and value type parameters within the sensor object
        }
        /// <summary>
        /// Fullest constructor: the address and timeout both come from the caller, and nothing else
        /// differs from the other link constructors.
        /// </summary>
        public Sensor(HydroLink HLinkObject, int SensorAddress, string FWVersion, int ProdType, uint TimeOut)
        {
            calibcoeffA = new double[6];
            calibcoeffB = new double[6];
            calibcoeffC = new double[6];
            calibpoints = new _calpoint[20];
            rawunscaled = new double[6];
            filteredunscaled = new double[6];
            averageunscaled = new double[6];
            rawmoisture = new double[6];
            filteredmoisture = new double[6];
            averagemoisture = new double[6];
            autotrackdeviation = new double[6];
            autotrackvalue = new double[6];
            fasttrendrawunscaled = new string[6];
            fasttrendrawmoisture = new string[6];
            fasttrendsmoothunscaled = new string[6];
            fasttrendsmoothmoisture = new string[6];
            fasttrendaverageunscaled = new string[6];
            fasttrendaveragemoisture = new string[6];
            hydrolinkcomms = HLinkObject;
            sensoraddress = SensorAddress;
            // The caller's timeout is used as given. 0 is accepted.
            sensortimeout = TimeOut;
            firmwareversion = FWVersion;
            producttype = ProdType;
            txnum = 0;
            UKDecimalSeperator.NumberDecimalSeparator = ".";
            taskqueue = new List<SensorUpdate>();		// set up new instance of a call list
            demo = false;
            // Runs last, after the firmware and product fields it receives are assigned.
            SetSensorConfig(firmwareversion, producttype);	//Set the correct string and value type parameters within the sensor object
        }
    }
}
