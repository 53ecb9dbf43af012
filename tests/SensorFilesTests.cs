/*
 * Runs the program's sensor file pages end to end from the test thread. Each step logs in at a
 * level, walks the menus on the UI thread through OnUi, taps a button, answers the dialogs it
 * opens and waits for the page's work to end. Results are checked in three places: the sim log
 * after a mark taken before the step, the files the program writes under Folder, and the program's
 * own sensor list. Every visit ends back on the overview as an operator, so the tests sharing the
 * app collection start from the same place.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using HydroView_IV;
using HydroView_IV.Classes;
using Xunit;
using static Tests.App;

namespace Tests
{
    /// <summary>
    /// The sensor file pages (J14, J15): firmware upgrade and event log on Sensor0aForm, backups,
    /// restores and factory reset on Sensor0bForm, reached from the menu as an engineer against
    /// the stand-in's HP04 at 1 and HM08 at 2, their message boxes answered as a user would.
    /// </summary>
    [Collection("app")]
    public class SensorFilesTests
    {
        /// <summary>
        /// Firmware zips, event logs and backups are written and read in its FirmwareFiles,
        /// EventLogFiles and BackupFiles folders.
        /// </summary>
        const string Folder = "/Hard Disk/HydroView_IV/";
        readonly App app;
        public SensorFilesTests(App app) { this.app = app; }

        bool Shown(Form form)
        {
            // Visibility is read on the UI thread and polled for up to 10 s.
            return App.WaitFor(() => app.OnUi(() => form.Visible), 10000);
        }

        void LogIn(ClassGlobal.AccessLevel level)
        {
            app.OnUi(() =>
            {
                ClassGlobal.CurrentUser = level;
                // After the level changes, the menu and both sensor file pages set up their
                // controls again before any of them is tapped.
                ClassGlobal.Menu.SetupControls();
                ClassGlobal.Sensor0a.SetupControls();
                ClassGlobal.Sensor0b.SetupControls();
            });
        }

        /// <summary>
        /// Logged in as an engineer, from the menu to the sensor at Address and its identity
        /// pages, on to Page (Sensor0a or Sensor0b) once they have been read.
        /// </summary>
        void Open(int address, Form page)
        {
            LogIn(ClassGlobal.AccessLevel.Engineer);
            app.OnUi(() =>
            {
                ClassGlobal.Overview.Hide();
                ClassGlobal.Menu.Show();
                Tap(Find(ClassGlobal.Menu, "btnSensorConfig"));
                // The selector's buttons are reached as Controls[1 + address], so address 2 is
                // Controls[3].
                Tap(ClassGlobal.SelectSensor.Controls[1 + address]);
                Tap(Find(ClassGlobal.SensorMenu, "btnSensor"));
            });
            Assert.True(Shown(ClassGlobal.Sensor0));
            Thread.Sleep(500);
            // The walk goes on only once the sensor's configuration has been read, allowing 20 s
            // for it.
            Assert.True(App.WaitFor(() => ClassGlobal.SensorConfigRead, 20000));
            app.OnUi(() => Tap(Find(ClassGlobal.Sensor0, "btnNext")));
            // Sensor0b lies one page beyond Sensor0a, so reaching it takes a second Next.
            if (page == ClassGlobal.Sensor0b) app.OnUi(() => Tap(Find(ClassGlobal.Sensor0a, "btnNext")));
            Assert.True(Shown(page));
        }

        void Close(Form page)
        {
            app.OnUi(() =>
            {
                Tap(Find(page, "btnMenu"));
                Tap(Find(ClassGlobal.SensorMenu, "btnMenu"));
                Tap(Find(ClassGlobal.Menu, "btnOverview"));
            });
            Assert.True(Shown(ClassGlobal.Overview));
            // Dropping back to Operator leaves the program in the state the other flows start
            // from.
            LogIn(ClassGlobal.AccessLevel.Operator);
        }

        // Waits until the page's work is over, answering OK to the message boxes it shows meanwhile.
        void Finish(Form page)
        {
            Thread.Sleep(1000);
            Assert.True(App.WaitFor(() =>
            {
                // Each poll answers a visible box before it checks, so a page that asks several
                // questions in turn still finishes; the whole wait allows 60 s.
                if (app.OnUi(() => ClassGlobal.CustomMessageBox.Visible)) app.Answer();
                return app.OnUi(() => Find(page, "btnMenu").Enabled && !ClassGlobal.CustomMessageBox.Visible);
            }, 60000));
        }

        void Backup(int address, string name)
        {
            Open(address, ClassGlobal.Sensor0b);
            // The tap is made through TapLater, outside OnUi, and the name answers the file dialog
            // it opens.
            TapLater(Find(ClassGlobal.Sensor0b, "btnBackupToFile"));
            app.Answer(name);
            Finish(ClassGlobal.Sensor0b);
            Close(ClassGlobal.Sensor0b);
        }

        void Restore(int address, string name)
        {
            Open(address, ClassGlobal.Sensor0b);
            TapLater(Find(ClassGlobal.Sensor0b, "btnRestoreFromFile"));
            app.Answer(name);
            Finish(ClassGlobal.Sensor0b);
            Close(ClassGlobal.Sensor0b);
        }

        // Queues a read of the sensor's smoothing time, as the pages do, and waits for the answer.
        bool SmoothTime(int address, string value)
        {
            int mark = app.SimMark();
            // SensorList is indexed from 0 while addresses start at 1, so address 2 is
            // SensorList[1].
            SensorComms.AddRequest(ClassGlobal.SensorList[address - 1], HydroLinkProtocol.HydroLink.MessageType.Read, SensorClass.Sensor.Parameter.SmoothTime);
            // The awaited log line records the read of parameter 14 at that address with the value
            // the sensor answered.
            return app.WaitForSim(mark, "addr " + address + " R 14 [] -> [" + value + "]");
        }

        [Fact]
        public void FirmwareFromAZipReachesTheSensorAndItsEventLogIsSaved()
        {
            // The image is 512 bytes of i * 7 cut to a byte. Because 7 shares no factor with 256,
            // each run of 256 bytes holds every value once, so the sum is 2 * 32640 = 65280 and
            // the checksum is FF00.
            byte[] image = Enumerable.Range(0, 512).Select(i => (byte)(i * 7)).ToArray();
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
            {
                zip.AddEntry("HS0102.rom", image);
                zip.Save(Folder + "FirmwareFiles/probe.zip");
            }
            Open(1, ClassGlobal.Sensor0a);
            TapLater(Find(ClassGlobal.Sensor0a, "btnUpgrade"));
            app.Answer("probe.zip");
            // The second question is answered No, which declines the upgrade, and polling must
            // resume afterwards.
            app.Answer(null, "btnNo");
            Finish(ClassGlobal.Sensor0a);
            Assert.False(SensorComms.CommsPaused, "polling still paused after the upgrade was declined");

            int mark = app.SimMark();
            TapLater(Find(ClassGlobal.Sensor0a, "btnUpgrade"));
            app.Answer("probe.zip");
            // This time the confirmation gets the default answer, so the upgrade goes ahead.
            app.Answer();
            Finish(ClassGlobal.Sensor0a);
            string sum = (image.Sum(b => b) & 0xFFFF).ToString("X4");
            Assert.True(app.WaitForSim(mark, "addr 1 P 18 [00003,"));
            Assert.True(app.WaitForSim(mark, "sensor 1 firmware updated (HANG ON EVERYBODY): blocks 0 to 3, 512 bytes, checksum " + sum));
            Assert.Equal(sum, ClassGlobal.SensorList[0].FirmwareChecksum);
            // The image extracted from the zip is deleted from the working directory before
            // another upgrade extracts one of the same name.
            File.Delete("HS0102.rom");

            TapLater(Find(ClassGlobal.Sensor0a, "btnEventLog"));
            app.Answer("probe events");
            Finish(ClassGlobal.Sensor0a);
            string[] log = File.ReadAllLines(Folder + "EventLogFiles/probe events.txt", System.Text.Encoding.Unicode);
            Assert.Contains("Probe\t12340001", log);
            Assert.Contains(log, l => l.EndsWith("\tWatchdog reset"));

            // A sensor silent for the first block, answering again later, is not told to take the image.
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
            {
                zip.AddEntry("HS0102.rom", new byte[65536]);
                zip.Save(Folder + "FirmwareFiles/stall.zip");
            }
            mark = app.SimMark();
            TapLater(Find(ClassGlobal.Sensor0a, "btnUpgrade"));
            app.Answer("stall.zip");
            app.SimCommand("stop 1");
            // Sensor 1 stays silent for 8 s from here, across the first block, and the restart
            // runs on its own thread while the test answers and waits.
            new Thread(() => { Thread.Sleep(8000); app.SimCommand("start 1"); }).Start();
            app.Answer();
            Finish(ClassGlobal.Sensor0a);
            Assert.DoesNotContain(app.SimLogSince(mark), l => l.Contains("firmware updated"));
            File.Delete("HS0102.rom");
            Close(ClassGlobal.Sensor0a);
        }

        [Fact]
        public void BackupsOfOneSensorRestoreItsSettingsOntoTheOtherFromEitherFileAndFromMemory()
        {
            // The mixer's own settings are saved first, so that sensor 2 can be put back to them
            // at the end.
            Backup(2, "mixer.xml");
            app.SimCommand("set 1 14 3");
            app.SimCommand("set 1 21 80.00");
            Backup(1, "probe.xml");
            Backup(1, "probe.txt");
            // The fourth field of ResonatorParameters, formatted in the program's culture, must
            // appear on the amplitude line of the text backup.
            string amplitude = Convert.ToDouble(ClassGlobal.SensorList[0].ResonatorParameters.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[3]).ToString(ClassGlobal.Culture);
            Assert.Contains("Amplitude = " + amplitude, File.ReadAllLines(Folder + "BackupFiles/probe.txt", System.Text.Encoding.Unicode));
            app.SimCommand("set 1 14 1");
            app.SimCommand("set 1 21 100.00");
            foreach (string file in new[] { "probe.xml", "probe.txt" })
            {
                int mark = app.SimMark();
                Restore(2, file);
                // The 80.00 set on sensor 1 reaches sensor 2 as 80.
                Assert.True(app.WaitForSim(mark, "addr 2 W 14 [3] -> [!]"));
                Assert.True(app.WaitForSim(mark, "addr 2 W 21 [80] -> [!]"));
                Assert.True(app.WaitForSim(mark, "addr 2 A 1 [] -> [!]"));
                Assert.True(SmoothTime(2, "3"));
                if (file == "probe.xml")
                {
                    Assert.True(app.WaitForSim(mark, "addr 2 W 305 [0 19 "), "calibration points not restored");
                    // Putting sensor 2 back to the mixer's settings, smoothing time 1, means the 3
                    // read after the text restore can only come from that file.
                    Restore(2, "mixer.xml");
                }
            }

            // The sensor keeps these settings in its memory, is reset to its factory settings and gets them back.
            Open(2, ClassGlobal.Sensor0b);
            TapLater(Find(ClassGlobal.Sensor0b, "btnBackupToMemory"));
            Finish(ClassGlobal.Sensor0b);
            TapLater(Find(ClassGlobal.Sensor0b, "btnResetFactory"));
            app.Answer();
            Finish(ClassGlobal.Sensor0b);
            // The factory reset brings the smoothing time back to 1, the same value the mixer
            // started with.
            Assert.True(SmoothTime(2, "1"));
            TapLater(Find(ClassGlobal.Sensor0b, "btnRestoreFromMemory"));
            app.Answer();
            Finish(ClassGlobal.Sensor0b);
            // Restoring from memory brings back the 3 that was kept before the reset.
            Assert.True(SmoothTime(2, "3"));
            Close(ClassGlobal.Sensor0b);

            Restore(2, "mixer.xml");
            Assert.True(SmoothTime(2, "1"));
            // Sensor 2's name comes back from the mixer backup as well.
            Assert.Equal("Mixer", ClassGlobal.SensorList[1].SensorName);
        }
    }
}
