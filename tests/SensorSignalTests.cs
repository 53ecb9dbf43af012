/*
 * Drives the sensor's averaging, signal processing, factory and diagnostics pages for the sensor
 * at address 1, opening each through the menu's own buttons and then watching the sensor log for
 * the requests that follow. Open, Set and Leave are called in that order within each test, and
 * each test ends by writing back the values it started from so later tests see the same readings.
 * The field mark is shared between Open and the tests: it marks the log at the last Open, so
 * checks made after Leave still see everything since the page was opened.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CustomControls;
using HydroView_IV.Classes;
using Xunit;
using static Tests.App;

namespace Tests
{
    /// <summary>
    /// The sensor's averaging, signal processing, factory and diagnostics pages (J18 to J22), reached
    /// from the menu as a user would, for the HP04 at address 1.
    /// </summary>
    [Collection("app")]
    public class SensorSignalTests
    {
        readonly App app;
        /// <summary>
        /// Set by every Open; tests search the log from here, so a later Open replaces it.
        /// </summary>
        int mark;
        public SensorSignalTests(App app) { this.app = app; }

        static Control C(Form form, string name)
        {
            // Reads the form's field by reflection, private or public. A misspelled name makes
            // GetField return null and the test fails with a NullReferenceException rather than an
            // assertion message.
            return (Control)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Menu, sensor 1, then one of the sensor menu's buttons; waits for the page's reads.</summary>
        void Open(string button, string lastRead)
        {
            mark = app.SimMark();
            app.OnUi(() =>
            {
                // The pages are reached as an engineer, as they are from the log-in form; Leave
                // sets the level back to operator.
                ClassGlobal.CurrentUser = ClassGlobal.AccessLevel.Engineer;
                ClassGlobal.Overview.Hide();
                Tap(C(ClassGlobal.Menu, "btnSensorConfig"));
                // The select form's control at index 2, one past the address, is the button for
                // the sensor at address 1.
                Tap(ClassGlobal.SelectSensor.Controls[2]);
                Tap(C(ClassGlobal.SensorMenu, button));
            });
            // With null, as for the status pages, the method returns as soon as the taps are done
            // and waits for no read.
            if (lastRead != null)
                Assert.True(app.WaitForSim(mark, "addr 1 R " + lastRead) && App.WaitFor(() => ClassGlobal.SensorConfigRead, 10000), "pages not read");
        }

        void Next(Form page)
        {
            app.OnUi(() => Tap(C(page, "btnNext")));
        }

        /// <summary>Back to the overview as an operator, committing as the sensor menu does.</summary>
        void Leave(Form page)
        {
            app.OnUi(() =>
            {
                Tap(C(page, "btnMenu"));
                Tap(C(ClassGlobal.SensorMenu, "btnMenu"));
                Tap(C(ClassGlobal.Menu, "btnOverview"));
                // Only the access level is reset here; the log-in form's rebuilding of the pages
                // is not repeated.
                ClassGlobal.CurrentUser = ClassGlobal.AccessLevel.Operator;
            });
        }

        string Text(Form page, string name)
        {
            return app.OnUi(() => C(page, name).Text);
        }

        /// <summary>Enters a value as the keypad or the list would, and waits for it to be written and read back.</summary>
        void Set(Form page, string name, object value, string write, string readBack)
        {
            int at = app.SimMark();
            app.OnUi(() =>
            {
                Control c = C(page, name);
                // An int is taken as a list position and anything else is cast to string for the
                // keypad; any other type throws InvalidCastException.
                if (value is int) ((SelectionBox)c).SelectedIndex = (int)value;
                else c.Text = (string)value;
            });
            // Each check searches the log since this call's own mark, so a write logged by an
            // earlier Set cannot satisfy it.
            Assert.True(app.WaitForSim(at, "addr 1 W " + write), "no write " + write);
            Assert.True(app.WaitForSim(at, "addr 1 R " + readBack), "no read back " + readBack);
        }

        [Fact]
        public void AveragingPagesShowTheSensorsSettingsAndWriteChanges()
        {
            Form s3 = ClassGlobal.Sensor3, s3a = ClassGlobal.Sensor3a;
            Open("btnSigProc", "326");
            Assert.Equal("100.0", Text(s3, "btnMoisHi"));
            Set(s3, "sbAvHold", 3, "13 [3]", "13 [] -> [3]");
            Set(s3, "btnMoisHi", "80", "21 [80]", "21 [] -> [80]");
            Set(s3, "sbAverageMode", 1, "49 [1]", "49 [] -> [1]");
            Next(s3);
            Set(s3a, "btnATTime", "12", "18 [12]", "18 [] -> [12]");
            Set(s3a, "btnATDevThresh", "2.5", "19 [2.5]", "19 [] -> [2.5]");
            Leave(s3a);
            // Searched since the first Open's mark, so the commit that Leave's tap on the sensor
            // menu sends must appear after the page was opened.
            Assert.True(app.WaitForSim(mark, "addr 1 A 1 "), "no flash commit");

            Open("btnSigProc", "326");
            Assert.Equal(new[] { "1.5 s", "80.0", "Filtered" }, new[] { Text(s3, "sbAvHold"), Text(s3, "btnMoisHi"), Text(s3, "sbAverageMode") });
            // Written as "2.5", the threshold is shown back to two places as "2.50".
            Assert.Equal(new[] { "12", "2.50" }, new[] { Text(s3a, "btnATTime"), Text(s3a, "btnATDevThresh") });
            Set(s3, "sbAvHold", 0, "13 [0]", "13 [] -> [0]");
            Set(s3, "btnMoisHi", "100", "21 [100]", "21 [] -> [100]");
            Set(s3, "sbAverageMode", 0, "49 [0]", "49 [] -> [0]");
            Next(s3);
            Set(s3a, "btnATTime", "5", "18 [5]", "18 [] -> [5]");
            Set(s3a, "btnATDevThresh", "1", "19 [1]", "19 [] -> [1]");
            Leave(s3a);

            // Calibration values a..d, the third factory page, as the sensor holds them (read only for this type).
            Open("btnFactory", "319");
            // Factory pages follow as Sensor6, Sensor5, then Sensor3b, so two Next taps reach the
            // calibration values.
            Next(ClassGlobal.Sensor6);
            Next(ClassGlobal.Sensor5);
            Assert.Equal(new[] { "0.2000", "-4.0000" }, new[] { Text(ClassGlobal.Sensor3b, "btnB"), Text(ClassGlobal.Sensor3b, "btnC") });
            Leave(ClassGlobal.Sensor3b);
        }

        [Fact]
        public void SignalProcessingPagesWriteFilterSlewDspAndTemperatureAlarms()
        {
            Form s4 = ClassGlobal.Sensor4, s4a = ClassGlobal.Sensor4a;
            Open("btnSigProc", "326");
            Next(ClassGlobal.Sensor3);
            Next(ClassGlobal.Sensor3a);
            Assert.Equal(new[] { "1.0 s", "0.0" }, new[] { Text(s4, "sbFilterTime"), Text(s4, "btnFilterInclude") });
            Set(s4, "sbFilterTime", 3, "14 [3]", "14 [] -> [3]");
            Set(s4, "sbSlewPos", 2, "16 [2]", "16 [] -> [2]");
            Set(s4, "sbSlewNeg", 1, "17 [1]", "17 [] -> [1]");
            Set(s4, "sbDSP", 2, "77 [2]", "77 [] -> [2]");
            Set(s4, "btnFilterInclude", "5", "320 [5]", "320 [] -> [5]");
            Next(s4);
            Assert.Equal(new[] { "0.0", "60.0", "Mode F" }, new[] { Text(s4a, "btnMatTempAlarmLo"), Text(s4a, "btnMatTempAlarmHi"), Text(s4a, "sbAlarmMode") });
            Set(s4a, "btnMatTempAlarmHi", "10", "302 [10]", "302 [] -> [10]");
            // The alarm mode list writes a letter rather than its position: position 1 is sent as
            // "V" and position 0 as "F".
            Set(s4a, "sbAlarmMode", 1, "326 [V]", "326 [] -> [V]");
            Leave(s4a);

            // The sensor now reports its material temperature above the new limit.
            Open("btnStatus", null);
            Next(ClassGlobal.Sensor7);
            // The lamp is polled on the UI thread until the sensor's next status read lights it,
            // up to ten seconds.
            Assert.True(App.WaitFor(() => app.OnUi(() => ((IOLight)C(ClassGlobal.Sensor7a, "iolMatTempAlarm")).OnOff), 10000), "no alarm lamp");
            Leave(ClassGlobal.Sensor7a);

            Open("btnSigProc", "326");
            Next(ClassGlobal.Sensor3);
            Next(ClassGlobal.Sensor3a);
            Assert.Equal(new[] { "5.0 s", "5.0" }, new[] { Text(s4, "sbFilterTime"), Text(s4, "btnFilterInclude") });
            Set(s4, "sbFilterTime", 1, "14 [1]", "14 [] -> [1]");
            Set(s4, "sbSlewPos", 0, "16 [0]", "16 [] -> [0]");
            Set(s4, "sbSlewNeg", 0, "17 [0]", "17 [] -> [0]");
            Set(s4, "sbDSP", 0, "77 [0]", "77 [] -> [0]");
            Set(s4, "btnFilterInclude", "0", "320 [0]", "320 [] -> [0]");
            Next(s4);
            Assert.Equal("10.0", Text(s4a, "btnMatTempAlarmHi"));
            Set(s4a, "btnMatTempAlarmHi", "60", "302 [60]", "302 [] -> [60]");
            Set(s4a, "sbAlarmMode", 0, "326 [F]", "326 [] -> [F]");
            Leave(s4a);
        }

        [Fact]
        public void TemperatureCompensationPageWritesOffsetsAndCoefficients()
        {
            Form s5 = ClassGlobal.Sensor5;
            Open("btnFactory", "319");
            Next(ClassGlobal.Sensor6);
            Assert.Equal(new[] { "0.0120", "0.0100" }, new[] { Text(s5, "btnElecFreqCoeff"), Text(s5, "btnResFreqCoeff") });
            Set(s5, "btnMatOff", "1.5", "54 [15]", "54 [] -> [15]");
            Set(s5, "btnResFreqCoeff", "0.02", "55 [0.02]", "55 [] -> [0.02]");
            Leave(s5);
            Open("btnFactory", "319");
            Next(ClassGlobal.Sensor6);
            Assert.Equal(new[] { "1.5", "0.0200" }, new[] { Text(s5, "btnMatOff"), Text(s5, "btnResFreqCoeff") });
            Set(s5, "btnMatOff", "0", "54 [0]", "54 [] -> [0]");
            Set(s5, "btnResFreqCoeff", "0.01", "55 [0.01]", "55 [] -> [0.01]");
            Leave(s5);
        }

        /// <summary>Taps a button that asks first, and answers Yes.</summary>
        void TapAndConfirm(Form page, string name)
        {
            // Posted without waiting so this thread is not held by the tap and can answer the
            // question the tap raises.
            ClassGlobal.Splash.BeginInvoke((Action)(() => Tap(C(page, name))));
            // Fails if the question box has not appeared within ten seconds.
            Assert.True(App.WaitFor(() => app.OnUi(() => ClassGlobal.CustomMessageBox.Visible), 10000), "no question");
            app.OnUi(() => Tap(C(ClassGlobal.CustomMessageBox, "btnYes")));
        }

        [Fact]
        public void FactoryPageWritesAirAndWaterValuesTakesANewReadingAndCalibrates()
        {
            Form s6 = ClassGlobal.Sensor6;
            Open("btnFactory", "319");
            Assert.Equal(new[] { "812.40", "765.20", "430.0", "250.0" }, new[] { Text(s6, "btnFreqAir"), Text(s6, "btnFreqWater"), Text(s6, "btnAmpAir"), Text(s6, "btnAmpWater") });
            Set(s6, "btnFreqWater", "770", "10 [770]", "10 [] -> [770]");
            Set(s6, "btnAmpWater", "260", "39 [260]", "39 [] -> [260]");

            // Automatic calibration: started, its status polled until done, the new air values read.
            int at = app.SimMark();
            TapAndConfirm(s6, "btnAutoCal");
            // The status poll must reply 3 and later 0; the last wait is allowed twenty seconds
            // for the calibration to finish.
            Assert.True(app.WaitForSim(at, "addr 1 A 5 ") && app.WaitForSim(at, "addr 1 A 4 [] -> [3]") && app.WaitForSim(at, "addr 1 A 4 [] -> [0]", 20000), "no automatic calibration");
            Assert.True(app.WaitForSim(at, "addr 1 R 11 [] -> ["));
            // Split on both brackets, "addr 1 R 11 [] -> [812.4]" gives "addr 1 R 11 ", "", " ->
            // ", "812.4", so index 3 is the reply; FindLast takes the newest read if there were
            // several.
            string calibrated = app.SimLogSince(at).FindLast(l => l.Contains("addr 1 R 11 [] -> [")).Split('[', ']')[3];
            // The calibrated air frequency must differ from the starting 812.4, showing the value
            // really came from the calibration.
            Assert.NotEqual(812.4, double.Parse(calibrated));
            Assert.True(App.WaitFor(() => Text(s6, "btnFreqAir") == calibrated, 10000));

            // A new air reading: the resonator's compensated frequency averaged over 25 samples and written.
            at = app.SimMark();
            TapAndConfirm(s6, "btnNewAir");
            Assert.True(app.WaitForSim(at, "addr 1 W 11 [", 30000), "no air reading written");
            // For a write such as "addr 1 W 11 [800.1] -> [!]" index 1 is the value sent.
            string air = app.SimLogSince(at).FindLast(l => l.Contains("addr 1 W 11 [")).Split('[', ']')[1];
            // Exactly 25 resonator reads since the mark, one per averaged sample.
            Assert.Equal(25, app.SimLogSince(at).FindAll(l => l.Contains("addr 1 P 11 ")).Count);
            // The page shows two decimals, so a written 800.1 must appear as "800.10".
            Assert.True(App.WaitFor(() => Text(s6, "btnFreqAir") == double.Parse(air).ToString("F2"), 10000));

            Set(s6, "btnFreqAir", "812.4", "11 [812.4]", "11 [] -> [812.4]");
            Set(s6, "btnAmpAir", "430", "40 [430]", "40 [] -> [430]");
            Set(s6, "btnFreqWater", "765.2", "10 [765.2]", "10 [] -> [765.2]");
            Set(s6, "btnAmpWater", "250", "39 [250]", "39 [] -> [250]");
            Leave(s6);
        }

        [Fact]
        public void DiagnosticsPagesShowTheSensorsTemperaturesStatusRunTimeAndResonator()
        {
            Open("btnStatus", null);
            Assert.True(app.WaitForSim(mark, "addr 1 R 66 [] -> [") && app.WaitForSim(mark, "addr 1 P 14 [] -> ["));
            // Find takes the first electronics temperature reply after opening; the label only has
            // to start with it.
            string elec = app.SimLogSince(mark).Find(l => l.Contains("addr 1 R 66 [] -> [")).Split('[', ']')[3];
            Assert.True(App.WaitFor(() => Text(ClassGlobal.Sensor7, "btnElectronics").StartsWith(elec), 10000), "no electronics temperature");

            Next(ClassGlobal.Sensor7);
            int at = app.SimMark();
            // The status read must begin with twelve zeros, and neither the invalid-data nor the
            // too-hot lamp may be lit.
            Assert.True(app.WaitForSim(at, "addr 1 R 69 [] -> [000000000000"), "no status read");
            Assert.False(app.OnUi(() => ((IOLight)C(ClassGlobal.Sensor7a, "iolDataInvalid")).OnOff || ((IOLight)C(ClassGlobal.Sensor7a, "iolTooHot")).OnOff));

            Next(ClassGlobal.Sensor7a);
            at = app.SimMark();
            Assert.True(app.WaitForSim(at, "addr 1 R 306 [] -> ["), "no run time read");
            int minutes = int.Parse(app.SimLogSince(at).Find(l => l.Contains("addr 1 R 306 [] -> [")).Split('[', ']')[3]);
            // Minutes become days, hours and two-digit minutes: 3000 minutes gives 2 days, 120
            // left gives 2 hours, and 3000 % 60 gives "00".
            Assert.True(App.WaitFor(() => Text(ClassGlobal.Sensor7b, "lblSensorRunValue").StartsWith(minutes / 1440 + " days " + minutes % 1440 / 60 + " hours " + (minutes % 60).ToString("D2")), 5000));
            // Reliability: the share of requests to this sensor that did not fail.
            int[,] rel = SensorComms.CommsReliability;
            double shown = double.Parse(Text(ClassGlobal.Sensor7b, "lblCommsRelValue").TrimEnd('%'));
            // Column 1 is taken as the total and column 0 as the failures; with 200 and 2 the
            // lower bound is 99 less one, allowing for a request counted between read and display.
            Assert.InRange(shown, 100.0 * (rel[0, 1] - rel[0, 0]) / rel[0, 1] - 1, 100);

            Next(ClassGlobal.Sensor7b);
            at = app.SimMark();
            Assert.True(app.WaitForSim(at, "addr 1 P 11 [] -> ["), "no resonator read");
            // The resonator graph's first line must fill to 50 points before its frequency is
            // checked.
            Assert.True(App.WaitFor(() => app.OnUi(() => ((GraphControl.Graph)C(ClassGlobal.Sensor8, "grResonator")).GraphData[0].LineData.Count) == 50, 10000));
            // The frequency is the seventh space-separated field of the resonator reply, shown to
            // one decimal.
            string freq = app.SimLogSince(at).Find(l => l.Contains("addr 1 P 11 [] -> [")).Split('[', ']')[3].Split(' ')[6];
            Assert.True(App.WaitFor(() => Text(ClassGlobal.Sensor8, "lblFreqValue").StartsWith(double.Parse(freq).ToString("F1")), 10000));
            Leave(ClassGlobal.Sensor8);
        }
    }
}
