using System;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using FTD2XXCompact;
using HydroView_IV.Classes;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Remote access (J10): System page 4 switches the stream and the ASCII requests on, and a
    /// client on this machine reaches RemoteComms over TCP ports 18 and 23 at the address the program
    /// finds for itself, or through the SIM01 module's terminal that the D2XX stand-in links.
    /// </summary>
    [Collection("app")]
    public class RemoteTests
    {
        readonly App app;
        public RemoteTests(App app) { this.app = app; }

        /// <summary>A tap on an enabled control of a form, found by its name.</summary>
        void Tap(Form form, string name)
        {
            Assert.True(app.OnUi(() =>
            {
                Control c = App.Find(form, name);
                if (c.Enabled) App.Tap(c);
                return c.Enabled;
            }), name + " is not enabled");
        }

        /// <summary>As a supervisor (logged in as J5 does), from the menu through the system pages to page 4.</summary>
        void OpenSystem4()
        {
            Assert.True(App.WaitFor(() => ClassGlobal.ActiveSensors[0] > -1, 10000), "no sensor on tile 1");
            ClassGlobal.CurrentUser = ClassGlobal.AccessLevel.Supervisor;
            app.OnUi(() => { ClassGlobal.Overview.Hide(); ClassGlobal.Menu.Show(); });
            Tap(ClassGlobal.Menu, "btnSystemSetup");
            Tap(ClassGlobal.System1, "btnNext");
            Tap(ClassGlobal.System3, "btnNext");
            Tap(ClassGlobal.System2, "btnNext");
            Assert.True(app.OnUi(() => ClassGlobal.System4.Visible));
        }

        void CloseSystem4()
        {
            Tap(ClassGlobal.System4, "btnMenu");
            Tap(ClassGlobal.Menu, "btnOverview");
            ClassGlobal.CurrentUser = ClassGlobal.AccessLevel.Operator;
        }

        /// <summary>Text the other end sent (NULs dropped) until it holds the given end.</summary>
        static string ReadUntil(Stream s, string end, int seconds = 10)
        {
            string text = "";
            byte[] buffer = new byte[1024];
            for (DateTime until = DateTime.Now.AddSeconds(seconds); !text.Contains(end); )
            {
                Task<int> read = s.ReadAsync(buffer, 0, buffer.Length);
                Assert.True(DateTime.Now < until && read.Wait(until - DateTime.Now) && read.Result > 0, "no " + end + " in: " + text);
                text += Encoding.ASCII.GetString(buffer, 0, read.Result).Replace("\0", "");
            }
            return text;
        }

        static void Send(Stream s, string text)
        {
            s.Write(Encoding.ASCII.GetBytes(text), 0, text.Length);
            s.Flush();
        }

        /// <summary>One stream packet, STX to ETX, holds view 1's sensor, its reading type and its live value.</summary>
        void CheckPacket(string text)
        {
            string packet = text.Substring(text.IndexOf('\x02'));
            string[] row = packet.Split(new[] { "\n\r" }, StringSplitOptions.None)[2].Split('\t');
            string name = ClassGlobal.SensorList[ClassGlobal.ActiveSensors[0]].SensorName.Trim();
            Assert.Equal(name, row[0]);
            Assert.InRange(double.Parse(row[2], ClassGlobal.Culture), ClassGlobal.ActiveVariable[0] - 3, ClassGlobal.ActiveVariable[0] + 3);
            Assert.Contains("\x03\r\n\r\n", packet);
        }

        [Fact]
        public void TcpClientGetsStreamPacketsAndAnswers()
        {
            string me = ClassGlobal.FindMyIPAddress();
            OpenSystem4();
            Tap(ClassGlobal.System4, "cbEthernetStream");
            Tap(ClassGlobal.System4, "cbEthernetRequest");
            try
            {
                using (TcpClient stream = new TcpClient(me, 18))
                using (TcpClient request = new TcpClient(me, 23))
                {
                    string name = ClassGlobal.SensorList[ClassGlobal.ActiveSensors[0]].SensorName.Trim();
                    NetworkStream s = request.GetStream();
                    Send(s, "*0");
                    Assert.Equal("*0", ReadUntil(s, "*0"));
                    Send(s, "5 01\r");
                    Assert.Equal("\n\r" + name + "\n\r", ReadUntil(s, name + "\n\r"));

                    string text = ReadUntil(stream.GetStream(), "\x03\r\n");
                    Assert.Contains("Hydro-View IV " + ClassGlobal.HydroViewVersion, text);
                    CheckPacket(text);

                    // Once the first has gone, a second stream client gets its banner too, whatever the requests answered meanwhile.
                    stream.Close();
                    using (TcpClient again = new TcpClient(me, 18))
                    {
                        Task<string> banner = Task.Run(() => ReadUntil(again.GetStream(), ClassGlobal.HydroViewVersion, 30));
                        while (!banner.Wait(300)) { Send(s, "5 01\r"); ReadUntil(s, "\r"); }
                    }
                }
            }
            finally
            {
                Tap(ClassGlobal.System4, "cbEthernetStream");
                Tap(ClassGlobal.System4, "cbEthernetRequest");
                CloseSystem4();
            }
        }

        /// <summary>The driver's own flag: RemoteComms has the module open.</summary>
        static bool Sim01Open()
        {
            FTDIUSB.safeNodeList[] nodes = new FTDIUSB.safeNodeList[1];
            FTDIUSB.GetAllDeviceInfo(ref nodes);
            return nodes[0].Flags == 1;
        }

        /// <summary>The module's terminal, opened as a user would, with requests ticked on page 4.</summary>
        FileStream OpenSim01ForRequests()
        {
            FileStream sim01 = new FileStream(Environment.GetEnvironmentVariable("FTD2XX_PTY") ?? "/tmp/sim01", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            Tap(ClassGlobal.System4, "cbSIM01Request");
            Assert.True(App.WaitFor(Sim01Open, 3000), "SIM01 not opened");
            // Opening purges the module's buffers right after the driver marks it open.
            System.Threading.Thread.Sleep(1000);
            return sim01;
        }

        [Fact]
        public void Sim01ModuleGetsStreamPacketsAndAnswers()
        {
            OpenSystem4();
            try
            {
                using (FileStream sim01 = OpenSim01ForRequests())
                {
                    Send(sim01, "*0");
                    Assert.Equal("*0", ReadUntil(sim01, "*0"));
                    Send(sim01, "3\r");
                    Assert.Equal("\n\r" + ClassGlobal.HydroViewVersion + "\n\r", ReadUntil(sim01, ClassGlobal.HydroViewVersion + "\n\r"));

                    Tap(ClassGlobal.System4, "cbSIM01Stream");
                    Assert.False(ClassGlobal.SIM01Request);
                    CheckPacket(ReadUntil(sim01, "\x03\r\n"));
                }
            }
            finally
            {
                Tap(ClassGlobal.System4, "cbSIM01Stream");
                CloseSystem4();
            }
            Assert.True(App.WaitFor(() => !Sim01Open(), 3000), "SIM01 left open");
        }

        /// <summary>A tile whose sensor left the bus is named "---", as in the stream, and the program goes on.</summary>
        [Fact]
        public void TileWithoutSensorIsNamedDashes()
        {
            OpenSystem4();
            app.SimCommand("stop 1");
            try
            {
                Assert.True(App.WaitFor(() => ClassGlobal.ActiveSensors[0] == -1, 30000), "sensor 1 kept its tile");
                using (FileStream sim01 = OpenSim01ForRequests())
                {
                    Send(sim01, "*05 01\r");
                    Assert.Equal("\n\r---\n\r", ReadUntil(sim01, "---\n\r"));
                }
            }
            finally
            {
                app.SimCommand("start 1");
                Tap(ClassGlobal.System4, "cbSIM01Request");
                CloseSystem4();
            }
            Assert.True(App.WaitFor(() => ClassGlobal.ActiveSensors[0] > -1, 30000), "sensor 1 not back on its tile");
        }
    }
}
