/*
 * Exercises the HydroLink client and the Sensor class against a peer on loopback, and the graph
 * Line's curve fits against points made from known formulas. BusPeer answers the adapter query
 * with the port of its bus listener. It records every frame sent to that listener and sends back
 * whatever its Reply function builds. Frame builds those replies with the same framing, escaping
 * and XOR checksum that the requests use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using HydroLinkProtocol;
using SensorClass;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A HydroLink peer inside the test: the adapter query on 30718 and one bus connection per
    /// request on its own port, on 127.0.0.2 so that the program's own bus on 127.0.0.1 stays
    /// apart. Reply builds the answer to each frame received.
    /// </summary>
    public sealed class BusPeer : IDisposable
    {
        public const byte STX = 2, ETX = 3, DLE = 0x10;
        static readonly IPAddress Host = IPAddress.Parse("127.0.0.2");
        readonly TcpListener adapter = new TcpListener(Host, 30718);
        /// <summary>
        /// Port 0 lets the system pick a free port, which Port reads back and the adapter answer
        /// hands out.
        /// </summary>
        readonly TcpListener bus = new TcpListener(Host, 0);
        public readonly List<byte[]> Frames = new List<byte[]>();
        public Func<byte[], byte[]> Reply;
        public int Port { get { return ((IPEndPoint)bus.LocalEndpoint).Port; } }

        public BusPeer()
        {
            adapter.Start();
            bus.Start();
            new Thread(() => Serve(adapter, true)) { IsBackground = true }.Start();
            new Thread(() => Serve(bus, false)) { IsBackground = true }.Start();
        }

        void Serve(TcpListener listener, bool isAdapter)
        {
            // Any exception ends the loop quietly; when Dispose stops the listener,
            // AcceptTcpClient throws, and that is how each serving thread ends.
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream ns = client.GetStream();
                        List<byte> got = new List<byte>();
                        int b, tail = -1;
                        // Bytes are read until the two checksum characters after an ETX not
                        // preceded by DLE have arrived: ETX sets tail to 2, the next two bytes
                        // bring it to 0, and the loop ends; an adapter query ends at its 18th byte
                        // instead.
                        while (tail != 0 && (b = ns.ReadByte()) >= 0)
                        {
                            got.Add((byte)b);
                            if (isAdapter && got.Count == 18) break;
                            if (tail > 0) tail--;
                            else if (b == ETX && got[got.Count - 2] != DLE) tail = 2;
                        }
                        byte[] answer;
                        if (isAdapter)
                        {
                            answer = new byte[30];
                            answer[3] = 0xF9;
                            answer[4] = 127; answer[7] = 1;
                            // The bus port goes out low byte first, so port 50000 gives bytes 80
                            // and 195.
                            answer[24] = (byte)(Port % 256); answer[25] = (byte)(Port / 256);
                        }
                        else
                        {
                            // Frames is locked because this thread fills it while the tests read
                            // it on their own threads.
                            lock (Frames) Frames.Add(got.ToArray());
                            answer = Reply(got.ToArray());
                        }
                        // A null Reply sends nothing back, which the client sees as a timeout.
                        if (answer != null) ns.Write(answer, 0, answer.Length);
                        Thread.Sleep(100);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>A reply frame to the request, with data escaped and checksummed as HydroLink reads it.</summary>
        public static byte[] Frame(byte[] request, string data, int checksumDelta = 0)
        {
            // The reply carries the request's message number plus one and its address byte plus
            // 0x20: a request 'A' 'A' 'A' (address 1, message 17) is answered as 'a' 'A' 'B',
            // message 18.
            int number = (request[4] - 64) * 16 + (request[5] - 64) + 1;
            List<byte> f = new List<byte> { STX, (byte)(request[3] + 0x20), (byte)(number / 16 + 64), (byte)(number % 16 + 64) };
            foreach (char c in data)
            {
                if (c == STX || c == ETX || c == DLE) f.Add(DLE);
                f.Add((byte)c);
            }
            int sum = 0;
            // The XOR covers every byte after STX up to the last data byte; checksumDelta shifts
            // the result so a test can send a wrong checksum.
            for (int i = 1; i < f.Count; i++) sum ^= f[i];
            sum = (sum + checksumDelta) & 0xFF;
            f.Add(ETX);
            // Each checksum half goes out as 64 plus a nibble, so 0x16 becomes 'A' 'F'.
            f.Add((byte)(sum / 16 + 64));
            f.Add((byte)(sum % 16 + 64));
            return f.ToArray();
        }

        public HydroLink Open()
        {
            HydroLink link = new HydroLink();
            link.SetChannelType(HydroLink.IfaceType.Socket);
            Assert.Equal(HydroLink.HLSTATUS.HL_OK, link.OpenChannel(Host + ":" + Port));
            return link;
        }

        public void Dispose()
        {
            adapter.Stop();
            bus.Stop();
        }
    }

    /// <summary>
    /// Both bus classes join one collection because every test opens a peer on the fixed adapter
    /// port 30718, and xUnit runs a collection's tests one at a time.
    /// </summary>
    [Collection("bus")]
    public class HydroLinkTests
    {
        [Fact]
        public void ReadGoesOutFramedAndTheEscapedReplyComesBack()
        {
            using (BusPeer peer = new BusPeer())
            {
                // The reply data holds STX, DLE, NUL and a byte above 127, so it is escaped on the
                // way out and must come back whole.
                peer.Reply = req => BusPeer.Frame(req, "1\u00022\u0010\u0000+\u00F0");
                HydroLink link = peer.Open();
                string data;
                Assert.Equal(HydroLink.HLSTATUS.HL_OK, link.SendMessage(1, 17, HydroLink.MessageType.Read, 50, out data, 1000));
                Assert.Equal("1\u00022\u0010\u0000+\u00F0", data);
                // Address 1, message 17, read 50: XOR 0x16 sent as 'A' 'F'.
                Assert.Equal(new byte[] { 0xFF, 0xFF, 2, 0x41, 0x41, 0x41, 0x52, 0x35, 0x30, 3, 0x41, 0x46 }, peer.Frames[0]);
            }
        }

        [Fact]
        public void WrittenDataIsEscaped()
        {
            using (BusPeer peer = new BusPeer())
            {
                peer.Reply = req => BusPeer.Frame(req, "!");
                HydroLink link = peer.Open();
                string data;
                Assert.Equal(HydroLink.HLSTATUS.HL_OK, link.SendMessage(2, 1, HydroLink.MessageType.Write, 41, "a\u0003b", out data, 1000));
                Assert.Equal("!", data);
                // The leading 0xFF pair and the two checksum characters are cut off; 'B' is
                // address 2 and '@' 'A' is message 1.
                Assert.Equal("\u0002B@AW41 a\u0010\u0003b\u0003", Encoding.ASCII.GetString(peer.Frames[0], 2, peer.Frames[0].Length - 4));
            }
        }

        [Fact]
        public void SilenceIsATimeoutAndABadChecksumIsReported()
        {
            using (BusPeer peer = new BusPeer())
            {
                HydroLink link = peer.Open();
                string data;
                peer.Reply = req => null;
                Assert.Equal(HydroLink.HLSTATUS.HL_TIMEOUT, link.SendMessage(1, 5, HydroLink.MessageType.Read, 14, out data, 300));
                peer.Reply = req => BusPeer.Frame(req, "12", 1);
                Assert.Equal(HydroLink.HLSTATUS.HL_CHECKSUM_ERROR, link.SendMessage(1, 5, HydroLink.MessageType.Read, 14, out data, 1000));
            }
        }
    }

    [Collection("bus")]
    public class SensorTests
    {
        [Fact]
        public void SensorReadAndWriteGoOutThroughHydroLink()
        {
            using (BusPeer peer = new BusPeer())
            {
                string stored = "4";
                peer.Reply = req =>
                {
                    // Skipping the 0xFF pair, STX, the address and the two message characters, and
                    // dropping ETX and the checksum, leaves command text such as R14 or W14 7.
                    string text = Encoding.ASCII.GetString(req, 6, req.Length - 9);
                    if (text.StartsWith("W14 ")) { stored = text.Substring(4); return BusPeer.Frame(req, "!"); }
                    return BusPeer.Frame(req, text == "R14" ? stored : "?");
                };
                Sensor sensor = new Sensor(peer.Open(), 3, "", 0, 1000, 9);
                Assert.Equal(4, sensor.ReadSmoothTime());
                Assert.Equal(Sensor.HS_STATUS.HS_SUCCESS, sensor.WriteSmoothTime(7));
                Assert.Equal("7", stored);
                Assert.Equal(7, sensor.ReadSmoothTime());
                // The first frame's address character is 'C', which is 64 plus the 3 passed to the
                // Sensor.
                Assert.Equal((byte)'C', peer.Frames[0][3]);
            }
        }
    }
}

namespace Tests
{
    using GraphControl;

    public class LineFitTests
    {
        static Line LineOf(Func<double, double> f, params double[] xs)
        {
            Line line = new Line(null);
            foreach (double x in xs)
                line.LineData.Add(new Line.DataPoint { X = x, Y = f(x) });
            return line;
        }

        [Fact]
        public void LinearFitFindsSlopeAndOffset()
        {
            // The points lie on y = 2x + 1; the fitted value at x = 5 is stored on that point as
            // bfY, 2 * 5 + 1 = 11.
            Line line = LineOf(x => 2 * x + 1, 0, 1, 2, 5);
            line.CalculateBestFit();
            Assert.Equal(2, line.BestFitSlope, 9);
            Assert.Equal(1, line.BestFitOffset, 9);
            Assert.Equal(1, line.BestFitError, 9);
            Assert.Equal(11, line.LineData[3].bfY, 9);
        }

        [Fact]
        public void QuadraticFitFindsTheThreeCoefficients()
        {
            // The five values, 2.5, 3, 4.5, 7 and 15, lie exactly on the parabola, so all three
            // coefficients must match to six places.
            Line line = LineOf(x => 0.5 * x * x - x + 3, 1, 2, 3, 4, 6);
            line.CalculateBestQuadraticFit();
            Assert.Equal(0.5, line.BestFitSquare, 6);
            Assert.Equal(-1, line.BestFitSlope, 6);
            Assert.Equal(3, line.BestFitOffset, 6);
        }

        [Fact]
        public void BrixFitFollowsThePoints()
        {
            // The square term is subtracted here but added in the fitted form, so a close fit
            // needs a negative BrixD; at x = 25 the curve is about 99.03.
            Func<double, double> brix = x => 100 - 2 * Math.Exp(0.3 * x) / 100000 - 1.5 * x * x / 1000;
            Line line = LineOf(brix, 0, 5, 10, 15, 20, 25);
            line.CalculateBRIXFit();
            Assert.True(line.BrixError < 0.05, "error " + line.BrixError);
            // Rebuilds the curve from the four fitted coefficients and requires every point to lie
            // within 0.5 of it.
            Func<double, double> fit = x => line.BrixA - line.BrixB * Math.Exp(line.BrixC * x) / 100000 + line.BrixD * x * x / 1000;
            foreach (Line.DataPoint p in line.LineData)
                Assert.InRange(fit(p.X) - p.Y, -0.5, 0.5);
        }
    }
}
