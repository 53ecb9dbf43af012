using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CustomControls;
using HydroView_IV;
using HydroView_IV.Classes;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program started as Program.Main starts it, on a UI thread of its own, against the
    /// sensor stand-in with an HP04 at address 1 and an HM08 at address 2. A first start: the
    /// settings database is removed beforehand and the serial number prompt is answered.
    /// </summary>
    public sealed class App : IDisposable
    {
        public const int SerialNumber = 25000;
        public static readonly string Database = "/My Documents/Hydro-View_IV_Database.sdf";
        readonly Process sim;
        readonly List<string> simLog = new List<string>();

        public App()
        {
            Directory.CreateDirectory("/My Documents");
            foreach (string folder in new[] { "LogFiles", "BackupFiles", "CalibrationFiles", "EventLogFiles", "FirmwareFiles" })
                Directory.CreateDirectory("/Hard Disk/HydroView_IV/" + folder);
            File.Delete(Database);

            string dir = Path.GetDirectoryName(typeof(App).Assembly.Location);
            sim = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "SensorSim.exe") + "\" --port 10001 --sensor 1:HP04:Probe --sensor 2:HM08:Mixer")
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true
            });
            sim.OutputDataReceived += (s, e) => { if (e.Data != null) lock (simLog) simLog.Add(e.Data); };
            sim.BeginOutputReadLine();
            Thread.Sleep(1000);
            Environment.SetEnvironmentVariable("HYDROVIEW_BUS", "127.0.0.1:10001");

            Thread ui = new Thread(() => Application.Run(ClassGlobal.Splash)) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(WaitFor(() => ClassGlobal.Splash.IsHandleCreated && OnUi(() => ClassGlobal.Splash.btnOK.Visible), 60000), "no serial number prompt");
            OnUi(() =>
            {
                ClassGlobal.Splash.tbSerialNumber.Text = SerialNumber.ToString();
                ClassGlobal.Splash.btnOK.PerformClick();
            });
            Assert.True(WaitFor(() => ClassGlobal.Overview != null && OnUi(() => ClassGlobal.Overview.Visible), 60000), "no overview");
            Assert.True(WaitFor(() => ClassGlobal.SensorCount == 2, 30000), "sensors not found");
        }

        /// <summary>Runs on the program's UI thread and returns the result.</summary>
        public T OnUi<T>(Func<T> f)
        {
            return (T)ClassGlobal.Splash.Invoke(f);
        }

        public void OnUi(Action a)
        {
            ClassGlobal.Splash.Invoke(a);
        }

        /// <summary>
        /// Polls the condition until it holds; the limit is what an idle machine needs, and a
        /// loaded one is given three times as long.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            for (int waited = 0; waited < 3 * milliseconds; waited += 100)
            {
                try { if (condition()) return true; } catch (Exception) { }
                Thread.Sleep(100);
            }
            return false;
        }

        public static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true)[0];
        }

        /// <summary>A tap on a control, as the touch screen gives it; on the UI thread.</summary>
        public static void Tap(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>A tap whose work runs later on the UI thread, leaving this thread free to answer its dialogs.</summary>
        public static void TapLater(Control c)
        {
            ClassGlobal.Splash.BeginInvoke((Action)(() => Tap(c)));
        }

        /// <summary>Answers the program's message box: types the text or picks the list entry, then OK/Yes (or the button named).</summary>
        public void Answer(string input = null, string button = null)
        {
            CustomMessageBoxForm box = ClassGlobal.CustomMessageBox;
            Assert.True(WaitFor(() => OnUi(() => box.Visible), 30000), "no message box");
            string message = OnUi(() => box.Controls["lblMessage"].Text);
            OnUi(() =>
            {
                Control text = box.Controls["tbInput"], list = box.Controls["sbInput"];
                if (input != null && text.Visible) text.Text = input;
                if (input != null && list.Visible)
                {
                    SelectionBox s = (SelectionBox)list;
                    s.SelectedIndex = s.Items.IndexOf(input);
                }
                Tap(box.Controls[button ?? (box.Controls["btnYes"].Visible ? "btnYes" : "btnOK")]);
            });
            Assert.True(WaitFor(() => OnUi(() => !box.Visible || box.Controls["lblMessage"].Text != message), 10000));
        }

        /// <summary>Lines the stand-in logged since the mark, e.g. "addr 1 W 14 [3] -> [!]".</summary>
        public int SimMark()
        {
            lock (simLog) return simLog.Count;
        }

        public List<string> SimLogSince(int mark)
        {
            lock (simLog) return simLog.GetRange(mark, simLog.Count - mark);
        }

        public bool WaitForSim(int mark, string text, int milliseconds = 30000)
        {
            return WaitFor(() => SimLogSince(mark).Exists(l => l.Contains(text)), milliseconds);
        }

        /// <summary>A line for the stand-in's standard input, such as "stop 2".</summary>
        public void SimCommand(string line)
        {
            sim.StandardInput.WriteLine(line);
            sim.StandardInput.Flush();
        }

        public void Dispose()
        {
            try { sim.Kill(); sim.WaitForExit(); } catch (Exception) { }
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<App> { }
}
