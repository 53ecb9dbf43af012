/*
 * Stand-in for the sensor side of the HydroLink bus protocol (the sensors' own firmware): takes
 * request frames apart as HydroLink.CreateMessage builds them and builds reply frames as
 * HydroLink.GetReply parses them.
 * Request: [FF FF] STX, address 'A'..'P', message number as two nibbles + 0x40, type letter
 * R/W/P/A, first parameter (decimal digits, or one character code for P), then for R/W/A a space
 * and the data, for P the data at once; STX, ETX and DLE in the parameters are escaped by a DLE;
 * ETX; checksum = XOR of the bytes from the address to the last data byte, sent as two nibbles
 * + 0x40.
 * Reply: STX, address + 0x20, message number + 1 as two nibbles + 0x40, escaped data, ETX and
 * the checksum over the same span.
 */
using System.Collections.Generic;
using System.Text;

namespace SensorSim
{
    public class Frame
    {
        public const byte STX = 0x02, ETX = 0x03, DLE = 0x10;

        public int Address;
        public int MessageNo;
        public char Type;
        public int Number;
        public string Params = "";

        /// <summary>
        /// Takes the first whole frame out of Buffer. Returns null while none is complete; bytes
        /// before a STX and frames with a wrong checksum or header are dropped, as a sensor would.
        /// </summary>
        public static Frame Take(List<byte> Buffer)
        {
            for (;;)
            {
                int Start = Buffer.IndexOf(STX);
                if (Start < 0) { Buffer.Clear(); return null; }
                if (Start > 0) Buffer.RemoveRange(0, Start);
                int i = 1, End = -1;
                bool Restart = false;
                for (; i < Buffer.Count; i++)
                {
                    if (Buffer[i] == DLE) i++;
                    else if (Buffer[i] == STX) { Restart = true; break; }
                    else if (Buffer[i] == ETX) { End = i; break; }
                }
                if (Restart) { Buffer.RemoveRange(0, i); continue; }
                if (End < 0 || Buffer.Count < End + 3) return null;

                int Checksum = 0;
                for (i = 1; i < End; i++) Checksum ^= Buffer[i];
                int Sent = (Buffer[End + 1] - 0x40) * 16 + (Buffer[End + 2] - 0x40);
                byte[] Raw = Buffer.GetRange(1, End - 1).ToArray();
                Buffer.RemoveRange(0, End + 3);
                Frame F = Parse(Raw);
                if (Sent == Checksum && F != null) return F;
            }
        }

        private static Frame Parse(byte[] Raw)
        {
            if (Raw.Length < 5 || Raw[0] < 0x41 || Raw[0] > 0x50) return null;
            Frame F = new Frame();
            F.Address = Raw[0] - 0x40;
            F.MessageNo = (Raw[1] - 0x40) * 16 + (Raw[2] - 0x40);
            F.Type = (char)Raw[3];
            StringBuilder Body = new StringBuilder();
            for (int i = 4; i < Raw.Length; i++)
            {
                if (Raw[i] == DLE && i + 1 < Raw.Length) i++;
                Body.Append((char)Raw[i]);
            }
            string S = Body.ToString();
            if (F.Type == 'P')
            {
                F.Number = S[0];
                F.Params = S.Substring(1);
                return F;
            }
            if (F.Type != 'R' && F.Type != 'W' && F.Type != 'A') return null;
            int Space = S.IndexOf(' ');
            if (!int.TryParse(Space < 0 ? S : S.Substring(0, Space), out F.Number)) return null;
            F.Params = Space < 0 ? "" : S.Substring(Space + 1);
            return F;
        }

        /// <summary>
        /// Builds the reply to this request coming from bus address FromAddress.
        /// </summary>
        public byte[] Reply(int FromAddress, string Data)
        {
            List<byte> R = new List<byte>();
            int No = (MessageNo + 1) & 0xFF;
            R.Add(STX);
            R.Add((byte)(FromAddress + 0x60));
            R.Add((byte)(No / 16 + 0x40));
            R.Add((byte)(No % 16 + 0x40));
            foreach (char C in Data)
            {
                if (C == STX || C == ETX || C == DLE) R.Add(DLE);
                R.Add((byte)C);
            }
            int Checksum = 0;
            for (int i = 1; i < R.Count; i++) Checksum ^= R[i];
            R.Add(ETX);
            R.Add((byte)(Checksum / 16 + 0x40));
            R.Add((byte)(Checksum % 16 + 0x40));
            return R.ToArray();
        }
    }
}
