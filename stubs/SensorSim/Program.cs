/*
 * Stand-in for the networked serial adapter and the sensors on its RS485 bus, as HydroLink reaches
 * them with IfaceType.Socket at "127.0.0.1:<port>". It listens on 127.0.0.1 only: on port 30718 it
 * answers the adapter query (18 bytes, byte 3 = 0xF8) with byte 3 = 0xF9, its address in bytes 4
 * to 7 and its bus port little-endian in bytes 24 and 25; on the bus port it passes each frame to
 * the sensor at the frame's address and writes back that sensor's reply. Every request served is
 * logged on standard output, one line each.
 *
 * SensorSim.exe --port 10001 --sensor 1:HP04:Name1 --sensor 2:HM08:Name2
 * Lines "stop N" and "start N" on standard input take the sensor at address N off the bus and put
 * it back, as unplugging it would. "set N P V" stores V in parameter P of that sensor, as a signal
 * on its inputs would (32 is digital input 1, 35 digital I/O 2).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SensorSim
{
    public static class Program
    {
        private const int AdapterPort = 30718;
        private static readonly List<SimSensor> Sensors = new List<SimSensor>();
        private static int BusPort = 10001;
        private static Timer Ticker;

        public static int Main(string[] args)
        {
            try
            {
                for (int i = 0; i + 1 < args.Length; i += 2)
                {
                    if (args[i] == "--port") BusPort = int.Parse(args[i + 1]);
                    else if (args[i] == "--sensor")
                    {
                        string[] Parts = args[i + 1].Split(new[] { ':' }, 3);
                        int Address = int.Parse(Parts[0]);
                        if (Address < 1 || Address > 16 || Sensors.Any(S => S.Address == Address) || !SimSensor.Types.ContainsKey(Parts[1]))
                            throw new ArgumentException(args[i + 1]);
                        Sensors.Add(new SimSensor(Address, Parts[1], Parts.Length > 2 ? Parts[2] : "Sensor" + Address));
                    }
                    else throw new ArgumentException(args[i]);
                }
            }
            catch (Exception Ex)
            {
                Console.Error.WriteLine("Bad argument " + Ex.Message + "\nUsage: SensorSim.exe --port N --sensor ADDRESS:TYPE:NAME ... (TYPE: "
                    + string.Join(", ", SimSensor.Types.Keys) + ")");
                return 2;
            }

            TcpListener Adapter = new TcpListener(IPAddress.Loopback, AdapterPort);
            TcpListener Bus = new TcpListener(IPAddress.Loopback, BusPort);
            Adapter.Start();
            Bus.Start();
            Ticker = new Timer(State => { lock (Sensors) foreach (SimSensor S in Sensors) S.Tick(0.04); }, null, 40, 40);
            new Thread(() => Accept(Adapter, AnswerQuery)) { IsBackground = true }.Start();
            new Thread(() => Accept(Bus, Serve)) { IsBackground = true }.Start();
            Log("listening on 127.0.0.1:" + AdapterPort + " (adapter) and 127.0.0.1:" + BusPort + " (bus), sensors: "
                + string.Join(", ", Sensors.Select(S => S.Address.ToString())));

            string Line;
            while ((Line = Console.ReadLine()) != null)
            {
                string[] Words = Line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                int Address, Number;
                if (Words.Length == 2 && (Words[0] == "stop" || Words[0] == "start") && int.TryParse(Words[1], out Address))
                    lock (Sensors)
                        foreach (SimSensor S in Sensors.Where(S => S.Address == Address))
                        {
                            if (!S.Online && Words[0] == "start") S.PowerUp(0);
                            S.Online = Words[0] == "start";
                            Log("sensor " + Address + (S.Online ? " started" : " stopped"));
                        }
                else if (Words.Length == 4 && Words[0] == "set" && int.TryParse(Words[1], out Address) && int.TryParse(Words[2], out Number))
                    lock (Sensors)
                        foreach (SimSensor S in Sensors.Where(S => S.Address == Address))
                            Log("sensor " + Address + " set " + Words[2] + " " + Words[3] + " -> ["
                                + S.Handle(new Frame { Type = 'W', Number = Number, Params = Words[3] }, A => false) + "]");
            }
            // Without standard input (started in the background) it runs until it is killed.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static void Accept(TcpListener Listener, Action<TcpClient> Handler)
        {
            for (;;)
            {
                TcpClient Client = Listener.AcceptTcpClient();
                new Thread(() =>
                {
                    try { using (Client) Handler(Client); }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
            }
        }

        private static void AnswerQuery(TcpClient Client)
        {
            NetworkStream Stream = Client.GetStream();
            byte[] Query = new byte[18];
            int Got = 0, n;
            while (Got < Query.Length && (n = Stream.Read(Query, Got, Query.Length - Got)) > 0) Got += n;
            if (Got < 4 || Query[3] != 0xF8) return;
            byte[] Reply = new byte[30];
            Reply[3] = 0xF9;
            Array.Copy(IPAddress.Loopback.GetAddressBytes(), 0, Reply, 4, 4);
            Reply[24] = (byte)(BusPort % 256);
            Reply[25] = (byte)(BusPort / 256);
            Stream.Write(Reply, 0, Reply.Length);
            Log("adapter query answered: 127.0.0.1 port " + BusPort);
        }

        private static void Serve(TcpClient Client)
        {
            NetworkStream Stream = Client.GetStream();
            List<byte> Buffer = new List<byte>();
            byte[] Chunk = new byte[512];
            int n;
            while ((n = Stream.Read(Chunk, 0, Chunk.Length)) > 0)
            {
                Buffer.AddRange(Chunk.Take(n));
                Frame F;
                while ((F = Frame.Take(Buffer)) != null)
                {
                    byte[] Reply;
                    lock (Sensors)
                    {
                        SimSensor S = Sensors.FirstOrDefault(X => X.Address == F.Address && X.Online);
                        if (S == null) continue;
                        string Text = S.Handle(F, A => !Sensors.Any(X => X.Address == A));
                        Log("addr " + F.Address + " " + F.Type + " " + F.Number + " [" + Show(F.Params) + "] -> [" + Show(Text) + "]");
                        Reply = F.Reply(S.Address, Text);
                    }
                    Stream.Write(Reply, 0, Reply.Length);
                }
            }
        }

        private static string Show(string Text)
        {
            StringBuilder S = new StringBuilder();
            foreach (char C in Text) S.Append(C < 0x20 || C > 0x7E ? "\\x" + ((int)C).ToString("X2") : C.ToString());
            return S.ToString();
        }

        internal static void Log(string Text)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + Text);
        }
    }
}
