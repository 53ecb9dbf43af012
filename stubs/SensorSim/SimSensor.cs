/*
 * Stand-in for one moisture sensor on the HydroLink bus (its firmware), answering the messages
 * that SensorClass.Sensor sends: private messages (loopback, resonator, min/max temperature, set
 * station, factory reset), reads and writes of its parameters, and actions (averaging, automatic
 * calibration, address change, settings backup to and restore from its memory), firmware blocks
 * and their update, and its event log. Parameters keep what is written to them; the live readings
 * follow a slowly moving unscaled signal for the five modes F, A, V, E and I, and moisture comes
 * from it through the coefficients A, B and C (parameters 1 to 3) as A*u*u + B*u + C.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SensorSim
{
    public class SimSensor
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private const string Modes = "FAVEI";

        /// <summary>
        /// Firmware text (read 50) and product type (read 78) per type name, as
        /// SensorClass.SetSensorConfig maps them: code HS0102 with type 256 is an HP04, with 64 an
        /// HM08, with 16 an ORB3 (an arm whose arm type the screens set).
        /// </summary>
        public static readonly Dictionary<string, string[]> Types = new Dictionary<string, string[]>
        {
            { "HP04", new[] { "HS0102 v2.14", "256" } },
            { "HM08", new[] { "HS0102 v2.14", "64" } },
            { "ORB3", new[] { "HS0102 v2.14", "16" } },
        };

        /// <summary>
        /// Starting values of the stored parameters, in the formats SensorClass reads them.
        /// </summary>
        private static readonly Dictionary<int, string> Defaults = new Dictionary<int, string>
        {
            { 1, "0.0000" }, { 2, "0.2000" }, { 3, "-4.0000" }, { 4, "0.50" }, { 5, "0" }, { 6, "0.00" },
            { 7, "20.00" }, { 8, "0" }, { 9, "0" }, { 10, "765.20" },
            { 11, "812.40" }, { 12, "0.0120" }, { 13, "0" }, { 14, "1" }, { 15, "0" },
            { 16, "0" }, { 17, "0" }, { 18, "5" }, { 19, "1.00" }, { 20, "0.00" }, { 21, "100.00" },
            { 22, "0.00" }, { 23, "100.00" }, { 25, "0.0000" }, { 26, "1.0000" }, { 27, "0.0000" },
            { 28, "0.0000" }, { 30, "2048" }, { 31, "2048" }, { 32, "0" }, { 34, "12" }, { 35, "0" },
            { 36, "0" }, { 37, "2048" }, { 38, "0" }, { 39, "250.0" }, { 40, "430.0" }, { 44, "2048" },
            { 47, "0" }, { 49, "0" }, { 51, "7A3C" }, { 52, "0" }, { 53, "0" }, { 54, "0" }, { 55, "0.0100" },
            { 56, "0.0000" }, { 57, "0.0000" }, { 58, "0.0000" }, { 59, "0.0000" }, { 70, "0" },
            { 77, "0" }, { 79, "16" }, { 119, "1 F" }, { 120, "2 F" }, { 300, "0" }, { 301, "0.0" },
            { 302, "60.0" }, { 303, "Default" },
            { 304, "00000000-0000-0000-0000-000000000000" },
            { 305, "0.00 0.00 0.00 0.00 0.00 0.00 0 0" }, { 320, "0.00" }, { 323, "0" }, { 324, "0" },
            { 326, "F" },
        };

        /// <summary>
        /// Parameters whose writes carry leading selector tokens (calibration number, point index)
        /// before the value, so that "303 2 Sand" is read back by "R303 2".
        /// </summary>
        private static readonly Dictionary<int, int> Selectors = new Dictionary<int, int>
        {
            { 303, 1 }, { 304, 1 }, { 323, 1 }, { 324, 1 }, { 305, 2 },
        };

        /// <summary>
        /// Live readings: computed, never stored, and writes to them are refused.
        /// </summary>
        private static readonly int[] Live = { 42, 43, 45, 46, 60, 61, 62, 63, 64, 65, 66, 67, 68, 69,
            71, 72, 73, 74, 75, 76, 306, 319, 321 };

        // Kept through a factory reset and a restore from memory: ID, name, firmware and type.
        private static readonly string[] Kept = { "33", "41", "50", "51", "78" };

        public int Address;
        public bool Online = true;
        private readonly Dictionary<string, string> Values = new Dictionary<string, string>();
        private readonly Random Rng;
        private readonly double Phase;

        // State of the live signal, updated by Tick.
        private double Time;
        private readonly double[] Raw = new double[5], Filtered = new double[5], Average = new double[5], Sum = new double[5];
        private double Raw2, Filtered2, ElecTemp, ResTemp, MatTemp, MinTemp = double.MaxValue, MaxTemp = double.MinValue;
        private int AverageCount;
        private bool Averaging;
        private double AverageStart;
        private double CalibrationEnd = -1;
        private readonly List<double[]> Trend = new List<double[]>(), Fast = new List<double[]>();

        // Firmware blocks taken by private 18 (block number to its 128 bytes) until private 19
        // updates the firmware; the settings saved in memory by action 14; the event log, a ring
        // of 48 records "minutes flags corrupt-count flash-writes reset-count reset-cause".
        private readonly SortedDictionary<int, string> Flash = new SortedDictionary<int, string>();
        private Dictionary<string, string> Saved;
        private readonly string[] Events = new string[48];
        private int NextEvent, Resets, LastFlags, LastCause;

        public SimSensor(int Address, string Type, string Name)
        {
            this.Address = Address;
            Rng = new Random(Address);
            Phase = Address * 1.7;
            Values["33"] = (12340000 + Address).ToString(Inv);
            Values["41"] = Name;
            Values["50"] = Types[Type][0];
            Values["78"] = Types[Type][1];
            Tick(0);
            PowerUp(0);
        }

        /// <summary>
        /// A start of the sensor: counts a reset and logs an event with its cause (0 power-up, 8
        /// restart after a firmware update).
        /// </summary>
        public void PowerUp(int Cause)
        {
            Resets++;
            LastCause = Cause;
            LogEvent();
        }

        private void LogEvent()
        {
            LastFlags = Flags();
            Events[NextEvent] = string.Format(Inv, "{0} {1} {2} {3} {4} {5}", Read(306, ""), LastFlags, Get(36, ""), Get(34, ""), Resets, LastCause);
            NextEvent = (NextEvent + 1) % Events.Length;
        }

        /// <summary>
        /// Status flags as the event log keeps them: bit 15 data invalid, 12 and 11 sensor too hot
        /// and too cold, 10 autotrack stable, 9 and 8 material too hot and too cold.
        /// </summary>
        private int Flags()
        {
            string S = Status();
            int[] Index = { 0, 8, 10, 12, 17, 15 }, Bit = { 15, 12, 11, 10, 9, 8 };
            int F = 0;
            for (int i = 0; i < Index.Length; i++) if (S[Index[i]] == '1') F |= 1 << Bit[i];
            return F;
        }

        /// <summary>
        /// Moves the signal on by Seconds: raw values with noise, filtering by the smoothing time
        /// (parameter 14, seconds), averaging after the hold delay (13) of the values inside the
        /// include limits (20 to 23), temperatures with their offsets (52 to 54, tenths), and the
        /// end of an automatic calibration, which stores the air frequency and amplitude (11, 40).
        /// </summary>
        public void Tick(double Seconds)
        {
            Time += Seconds;
            double Wave = 8 * Math.Sin(2 * Math.PI * Time / 90 + Phase);
            double Alpha = Trend.Count == 0 ? 1 : Seconds / (Seconds + Math.Max(Num(14, ""), 0) + 1e-9);
            for (int k = 0; k < 5; k++)
            {
                Raw[k] = 35 + 4 * k + Wave + 1.5 * Math.Sin(2 * Math.PI * Time / 13 + k) + (Rng.NextDouble() - 0.5);
                Filtered[k] += (Raw[k] - Filtered[k]) * Alpha;
            }
            Raw2 = 20 + Wave / 2 + (Rng.NextDouble() - 0.5);
            Filtered2 += (Raw2 - Filtered2) * Alpha;
            ElecTemp = 32 + 1.5 * Math.Sin(2 * Math.PI * Time / 600) + Num(52, "") / 10;
            ResTemp = 24 + 2 * Math.Sin(2 * Math.PI * Time / 450 + Phase) + Num(53, "") / 10;
            MatTemp = 21 + 4 * Math.Sin(2 * Math.PI * Time / 300 + Phase) + Num(54, "") / 10;
            MinTemp = Math.Min(MinTemp, MatTemp);
            MaxTemp = Math.Max(MaxTemp, MatTemp);

            if (Averaging && Time - AverageStart >= Num(13, "") && Included())
            {
                AverageCount++;
                for (int k = 0; k < 5; k++)
                {
                    Sum[k] += Filtered[k];
                    Average[k] = Sum[k] / AverageCount;
                }
            }
            if (CalibrationEnd >= 0 && Time >= CalibrationEnd)
            {
                CalibrationEnd = -1;
                Values["11"] = Frequency().ToString("F2", Inv);
                Values["40"] = Amplitude().ToString("F1", Inv);
            }
            double[] Sample = Raw.Concat(Filtered).Concat(Average).Concat(new[] { Raw2, Filtered2 }).ToArray();
            if ((int)Time != (int)(Time - Seconds) || Trend.Count == 0)
            {
                Trend.Add(Sample);
                if (Trend.Count > 10) Trend.RemoveAt(0);
            }
            Fast.Add(Sample);
            if (Fast.Count > 100) Fast.RemoveAt(0);
            if (Resets > 0 && Flags() != LastFlags) LogEvent();
        }

        /// <summary>
        /// Answers one request; "?" is the answer to a message the sensor does not know or refuses.
        /// AddressFree tells whether another address on the bus is unused.
        /// </summary>
        public string Handle(Frame F, Func<int, bool> AddressFree)
        {
            switch (F.Type)
            {
                case 'P': return Private(F.Number, F.Params, AddressFree);
                case 'A': return Action(F.Number, F.Params, AddressFree);
                case 'W': return Write(F.Number, F.Params);
                default: return Read(F.Number, Clean(F.Params));
            }
        }

        private string Private(int Number, string Params, Func<int, bool> AddressFree)
        {
            switch (Number)
            {
                case 1:
                    return Values["33"] + " " + Values["41"];
                case 10:
                    // Resonator response: 50 samples, each the character whose code is its height.
                    StringBuilder Graph = new StringBuilder();
                    int GraphType;
                    int.TryParse(Clean(Params), out GraphType);
                    double Centre = 10 + Filtered[0] / 3, Width = 4 + GraphType;
                    for (int i = 0; i < 50; i++)
                        Graph.Append((char)(48 + (int)(75 * Math.Exp(-Math.Pow((i - Centre) / Width, 2)) + Rng.Next(3))));
                    return Graph.ToString();
                case 11:
                    return string.Format(Inv, "{0:F2} {1:F2} {2} {3:F1} {4:F1} {5:F1} {1:F2} {3:F1}",
                        Frequency() + 0.35, Frequency(), Get(12, ""), Amplitude(), ElecTemp, ResTemp);
                case 13:
                    MinTemp = MaxTemp = MatTemp;
                    return "!";
                case 14:
                    return MinTemp.ToString("F1", Inv) + " " + MaxTemp.ToString("F1", Inv);
                case 16:
                    return "!";
                case 17:
                    // "<id>  <address>   <name>": a new address and name for the sensor of that id.
                    Match Station = Regex.Match(Params, @"^\s*(\S+)\s+(\d+)\s*(.*?)\s*$");
                    if (!Station.Success || !IsMe(Station.Groups[1].Value) || !Move(int.Parse(Station.Groups[2].Value), AddressFree)) return "?";
                    if (Station.Groups[3].Value != "") Values["41"] = Station.Groups[3].Value;
                    return "!";
                case 18:
                    // "<block, five digits>,<128 bytes>": one block of a new firmware image.
                    int Block;
                    if (Params.Length != 134 || Params[5] != ',' || !int.TryParse(Params.Substring(0, 5), out Block)) return "?";
                    Flash[Block] = Params.Substring(6);
                    return "0";
                case 19:
                    // Updates the firmware from the blocks taken, then restarts; the firmware
                    // checksum (read 51) becomes the 16-bit sum of the image's bytes.
                    if (Flash.Count == 0) return "?";
                    int Sum = Flash.Values.Sum(B => B.Sum(C => (int)C)) & 0xFFFF;
                    Values["51"] = Sum.ToString("X4");
                    Program.Log("sensor " + Address + " firmware updated (" + Params + "): blocks " + Flash.Keys.First() + " to " + Flash.Keys.Last()
                        + ", " + Flash.Count * 128 + " bytes, checksum " + Values["51"]);
                    Flash.Clear();
                    PowerUp(8);
                    return "!";
                case 22:
                    if (!IsMe(Clean(Params))) return "?";
                    foreach (string Key in Values.Keys.Where(K => !Kept.Contains(K)).ToList())
                        Values.Remove(Key);
                    return "!";
                default:
                    return "?";
            }
        }

        private string Action(int Number, string Params, Func<int, bool> AddressFree)
        {
            switch (Number)
            {
                case 2:
                    Averaging = false;
                    return "!";
                case 3:
                    Averaging = true;
                    AverageStart = Time;
                    AverageCount = 0;
                    Array.Clear(Sum, 0, 5);
                    return "!";
                case 4:
                    return CalibrationEnd >= 0 ? "3" : "0";
                case 5:
                    CalibrationEnd = Time + 3;
                    return "!";
                case 13:
                    // "<id> <new address>"
                    string[] Parts = Clean(Params).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    int NewAddress;
                    return Parts.Length == 2 && IsMe(Parts[0]) && int.TryParse(Parts[1], out NewAddress) && Move(NewAddress, AddressFree) ? "!" : "?";
                case 14:
                    Saved = new Dictionary<string, string>(Values);
                    return "!";
                case 15:
                    // The identity, name and firmware stay; the other settings come back as saved.
                    if (Saved == null) return "?";
                    foreach (string Key in Values.Keys.Where(K => !Kept.Contains(K)).ToList()) Values.Remove(Key);
                    foreach (KeyValuePair<string, string> P in Saved.Where(P => !Kept.Contains(P.Key))) Values[P.Key] = P.Value;
                    return "!";
                case 1:
                    return "!";
                default:
                    return "?";
            }
        }

        private string Write(int Number, string Params)
        {
            if (Live.Contains(Number) || Number == 33 || Number == 50 || Number == 78) return "?";
            string Key = Number.ToString(Inv), Value = Params.Replace("\0", "");
            string[] Tokens = Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            double D;
            int Count = 0;
            if (Selectors.ContainsKey(Number)) Count = Selectors[Number];
            else if (Tokens.Length == 2 && Tokens[0].Length == 1 && Modes.Contains(char.ToUpper(Tokens[0][0]))
                && double.TryParse(Tokens[1], NumberStyles.Float, Inv, out D)) Count = 1;
            if (Tokens.Length <= Count) return "?";
            for (int i = 0; i < Count; i++)
            {
                Value = Value.TrimStart(' ');
                Key += " " + Tokens[i];
                Value = Value.Substring(Tokens[i].Length + 1);
            }
            Values[Key] = Count > 0 ? Value.TrimStart(' ') : Value;
            return "!";
        }

        private string Read(int Number, string Params)
        {
            int k = Math.Max(Modes.IndexOf(char.ToUpper(Params.Length == 1 ? Params[0] : 'F')), 0);
            char Mode = Modes[k];
            switch (Number)
            {
                case 42: return MinTemp.ToString("F1", Inv);
                case 43: return MaxTemp.ToString("F1", Inv);
                case 45: return Raw2.ToString("F2", Inv);
                case 46: return Filtered2.ToString("F2", Inv);
                case 60: return Moisture(Raw[k], Mode).ToString("F2", Inv);
                case 61: return Moisture(Filtered[k], Mode).ToString("F2", Inv);
                case 62: return Moisture(Average[k], Mode).ToString("F2", Inv);
                case 63: return Raw[k].ToString("F2", Inv);
                case 64: return Filtered[k].ToString("F2", Inv);
                case 65: return Average[k].ToString("F2", Inv);
                case 66: return ElecTemp.ToString("F1", Inv);
                case 67: return ResTemp.ToString("F1", Inv);
                case 68: return Averaging ? "1" : "0";
                case 69: return Status();
                case 71: return Moisture(Filtered[k], Mode).ToString("F2", Inv);
                case 72: return Deviation(k).ToString("F2", Inv);
                case 73: return DataLog();
                case 74: return (12.5 + Filtered[0] / 20).ToString("F2", Inv);
                case 75: return MatTemp.ToString("F1", Inv);
                case 76: return "0.00";
                case 306: return (1440 + (int)(Time / 60)).ToString(Inv);
                case 314:
                    // Event log record 1 to 48; an unused one is all zeros.
                    int Record;
                    if (!int.TryParse(Params, out Record) || Record < 1 || Record > Events.Length) return "?";
                    return Events[Record - 1] ?? "0 0 0 0 0 0";
                case 319:
                    return string.Join(" ", (Modes + " ").Select(M => Get(1, M.ToString()) + " " + Get(2, M.ToString()) + " " + Get(3, M.ToString())));
                case 321:
                    StringBuilder S = new StringBuilder();
                    for (int i = 0; i < 5; i++) S.AppendFormat(Inv, "{0:F2} {1:F2} {2:F2} ", Raw[i], Filtered[i], Average[i]);
                    return S.AppendFormat(Inv, "{0:F1} {1:F1} {2:F1} {3}", ElecTemp, ResTemp, MatTemp, Averaging ? 1 : 0).ToString();
            }
            if ((Number >= 80 && Number <= 91) || (Number >= 95 && Number <= 111) || Number == 117 || Number == 118)
                return Number >= 112 && Number <= 116 ? DataLog() : TrendText(Number, k, Mode);
            return Get(Number, Params) ?? "?";
        }

        /// <summary>
        /// A trend reply of one series. Numbers 80 to 85 are the raw, smooth and average series,
        /// unscaled and moisture in turn, and 96 and 97 the second unscaled channel: the fast trend,
        /// the last 100 samples, one a Tick (40 ms), oldest first, each two characters whose codes
        /// are the value in hundredths, high byte first (0 to 655.35). 86 to 91 (the same six) and
        /// 95 (the mixer raw moisture) are the slow trend: the last ten samples, one a second, as
        /// text. 100 to 111, 117 and 118 give the same as 80 to 91, 96 and 97 and then start the
        /// series again.
        /// </summary>
        private string TrendText(int Number, int k, char Mode)
        {
            bool Reset = Number >= 100;
            int Base = Number == 117 ? 96 : Number == 118 ? 97 : Reset ? Number - 20 : Number;
            int Series = Base == 95 ? 1 : Base == 96 ? 6 : Base == 97 ? 7 : (Base - 80) % 6;
            List<double[]> Samples = Base <= 85 || Base >= 96 ? Fast : Trend;
            IEnumerable<double> Values = Samples.Select(T => Series >= 6 ? T[15 + Series - 6]
                : Series % 2 == 0 ? T[Series / 2 * 5 + k] : Moisture(T[Series / 2 * 5 + k], Mode));
            string Text = Samples == Trend ? string.Join(" ", Values.Select(V => V.ToString("F2", Inv)))
                : string.Concat(Values.Select(V => (int)Math.Round(Math.Min(Math.Max(V, 0), 655.35) * 100)).Select(H => (char)(H / 256) + "" + (char)(H % 256)));
            if (Reset) Samples.RemoveRange(0, Samples.Count - 1);
            return Text;
        }

        private string DataLog()
        {
            return string.Format(Inv, "{0:F2} {1:F2} {2:F2} {3:F2} {4:F2} {5:F2} {6:F1} {7}", Raw[0], Filtered[0], Average[0],
                Moisture(Raw[0], 'F'), Moisture(Filtered[0], 'F'), Moisture(Average[0], 'F'), MatTemp, Averaging ? 1 : 0);
        }

        /// <summary>
        /// Status flags as the screens read them: 0 data invalid (averaging while the reading is
        /// outside the include limits), 6 and 7 digital inputs 1 and 2 (parameters 32 and 35), 8
        /// too hot, 10 too cold, 12 autotrack valid, 15 and 17 material temperature below or above
        /// its alarm limits (301, 302).
        /// </summary>
        private string Status()
        {
            char[] S = new string('0', 18).ToCharArray();
            S[0] = Averaging && !Included() ? '1' : '0';
            S[6] = Num(32, "") != 0 ? '1' : '0';
            S[7] = Num(35, "") != 0 ? '1' : '0';
            S[8] = ElecTemp > 60 ? '1' : '0';
            S[10] = ElecTemp < 0 ? '1' : '0';
            S[12] = Deviation(0) <= Num(19, "") ? '1' : '0';
            S[15] = MatTemp < Num(301, "") ? '1' : '0';
            S[17] = MatTemp > Num(302, "") ? '1' : '0';
            return new string(S);
        }

        private bool Included()
        {
            double M = Moisture(Filtered[0], 'F');
            return M >= Num(20, "") && M <= Num(21, "") && Filtered[0] >= Num(22, "") && Filtered[0] <= Num(23, "");
        }

        private double Deviation(int k)
        {
            return Math.Abs(Moisture(Raw[k], Modes[k]) - Moisture(Filtered[k], Modes[k]));
        }

        private double Moisture(double Unscaled, char Mode)
        {
            string M = Mode.ToString();
            return Num(1, M) * Unscaled * Unscaled + Num(2, M) * Unscaled + Num(3, M);
        }

        // The resonator moves from its air values towards water as the unscaled value rises.
        private double Frequency() { return 812.4 - 0.47 * Filtered[0]; }
        private double Amplitude() { return 430 - 1.8 * Filtered[0]; }

        /// <summary>
        /// The stored value for a parameter and selector, falling back to the parameter without
        /// selector and then to its default; null when the sensor has no such parameter.
        /// </summary>
        private string Get(int Number, string Selector)
        {
            string Key = Number.ToString(Inv), Value;
            if (Selector != "" && Values.TryGetValue(Key + " " + Selector, out Value)) return Value;
            if (Values.TryGetValue(Key, out Value)) return Value;
            return Defaults.TryGetValue(Number, out Value) ? Value : null;
        }

        private double Num(int Number, string Selector)
        {
            double D;
            return double.TryParse(Get(Number, Selector), NumberStyles.Float, Inv, out D) ? D : 0;
        }

        private bool IsMe(string Id)
        {
            return Id.TrimStart('0') == Values["33"].TrimStart('0');
        }

        private bool Move(int NewAddress, Func<int, bool> AddressFree)
        {
            if (NewAddress < 1 || NewAddress > 16 || (NewAddress != Address && !AddressFree(NewAddress))) return false;
            Address = NewAddress;
            return true;
        }

        // Read arguments: the NUL that SensorClass sends for "no mode" and outer blanks dropped.
        private static string Clean(string Params)
        {
            return Params.Replace("\0", "").Trim();
        }
    }
}
