using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using HydroLinkProtocol;
using HydroView_IV;
using HydroView_IV.Classes;
using SensorClass;
using Xunit;
using static Tests.App;

namespace Tests
{
    [Collection("app")]
    public class CalibrationTests
    {
        const int Mixer = 1;
        readonly App app;
        public CalibrationTests(App app) { this.app = app; }

        static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        // Logged in as engineer, Calibrations chosen on the menu and the sensor picked, as a user does.
        void OpenCalibrations(int sensor)
        {
            app.OnUi(() =>
            {
                ClassGlobal.CurrentUser = ClassGlobal.AccessLevel.Engineer;
                ClassGlobal.Overview.Hide();
                ClassGlobal.Menu.Show();
                Tap(Get<Control>(ClassGlobal.Menu, "btnCalibrations"));
                Tap(ClassGlobal.SelectSensor.Controls[2 + sensor]);
            });
            Assert.True(App.WaitFor(() => app.OnUi(() => !Get<System.Windows.Forms.Timer>(ClassGlobal.Calibrations, "tmrLoad").Enabled
                && Get<Control>(ClassGlobal.Calibrations, "btnMenu").Enabled), 60000), "calibrations not loaded");
        }

        void Close()
        {
            app.OnUi(() =>
            {
                Tap(Get<Control>(ClassGlobal.Calibrations, "btnMenu"));
                ClassGlobal.CurrentUser = ClassGlobal.AccessLevel.Operator;
                ClassGlobal.Menu.Hide();
                ClassGlobal.Overview.Show();
            });
        }

        Control Row(string name)
        {
            return app.OnUi(() => Get<Control>(ClassGlobal.Calibrations, "pnlCalibrations").Controls.Cast<Control>().First(r => r.Text == name));
        }

        [Fact]
        public void CalibrationsPageReadsTheSensorsCalibrationAndKeepsTheList()
        {
            Sensor mixer = ClassGlobal.SensorList[Mixer];
            string tag = DateTime.Now.ToString("HHmmss"), guid = Guid.NewGuid().ToString();
            SensorComms.WriteSensorParameter(mixer, "name", Sensor.Parameter.CalibrationName, "0", "Sand" + tag, null);
            SensorComms.WriteSensorParameter(mixer, "guid", Sensor.Parameter.CalibrationGUID, "0", guid, null);

            // Read from the sensor, not stored yet: added by its GUID and shown as current.
            OpenCalibrations(Mixer);
            Assert.Contains("Sand" + tag, app.OnUi(() => ClassGlobal.Calibrations.lblCurrentCalibration.Text));
            Assert.Single(ClassCalibrations.CalibrationsList, c => c.CalGUID == guid && c.SensorNode == Mixer + 1);
            Assert.NotNull(Row("Sand" + tag));

            // New: named on the edit page and saved.
            NewCalibration("Clay" + tag);
            app.OnUi(() => Tap(Get<Control>(ClassGlobal.EditCalibration1, "btnOK")));
            Assert.True(App.WaitFor(() => app.OnUi(() => ClassGlobal.Calibrations.Visible), 10000));

            // Written to the sensor: its name goes out last, after the coefficients and points.
            int mark = app.SimMark();
            app.OnUi(() => Tap(Row("Clay" + tag)));
            TapLater(Get<Control>(ClassGlobal.Calibrations, "btnWriteSensor"));
            app.Answer();
            Assert.True(app.WaitForSim(mark, "addr 2 W 303 [0 Clay" + tag, 60000));
            Assert.True(app.WaitForSim(mark, "addr 2 W 305 [0 19 ", 60000));

            // Exported to a text file holding both.
            string file = "/Hard Disk/HydroView_IV/CalibrationFiles/cal" + tag + ".txt";
            Assert.True(App.WaitFor(() => app.OnUi(() => Get<Control>(ClassGlobal.Calibrations, "btnWriteSensor").Enabled), 60000));
            TapLater(Get<Control>(ClassGlobal.Calibrations, "btnExportCalibrations"));
            app.Answer("cal" + tag);
            string text = File.ReadAllText(file);
            Assert.Contains("Sand" + tag, text);
            Assert.Contains("Clay" + tag, text);

            // Deleted: the old one, no longer the sensor's, goes from the list and the database.
            app.OnUi(() => Tap(Row("Sand" + tag)));
            TapLater(Get<Control>(ClassGlobal.Calibrations, "btnDelCalibration"));
            app.Answer();
            Assert.True(App.WaitFor(() => ClassDatabase.CalibrationCount == ClassCalibrations.CalibrationsList.Count, 10000));
            Assert.DoesNotContain(ClassCalibrations.CalibrationsList, c => c.CalGUID == guid);
            Close();
        }

        // New on the Calibrations page: named and made linear on the first edit page.
        void NewCalibration(string name)
        {
            TapLater(Get<Control>(ClassGlobal.Calibrations, "btnNewCalibration"));
            Assert.True(App.WaitFor(() => app.OnUi(() => ClassGlobal.EditCalibration1.Visible && Get<Control>(ClassGlobal.EditCalibration1, "btnEditPoints").Enabled), 30000), "no edit page");
            app.OnUi(() =>
            {
                Get<Control>(ClassGlobal.EditCalibration1, "btnName").Text = name;
                Get<CustomControls.SelectionBox>(ClassGlobal.EditCalibration1, "sbCaltype").SelectedIndex = 0;
            });
        }

        ucCalPointDisplay PointRow(int i)
        {
            return app.OnUi(() => (ucCalPointDisplay)Get<Control>(ClassGlobal.EditCalibration2, "pnlCalPoints").Controls[i]);
        }

        // A point typed in on the point page, opened from the blank last row, and ticked to be included.
        void AddPoint(double unscaled, double moisture, bool include)
        {
            int last = app.OnUi(() => Get<Control>(ClassGlobal.EditCalibration2, "pnlCalPoints").Controls.Count - 1);
            ucCalPointDisplay row = PointRow(last);
            app.OnUi(() =>
            {
                Tap(row.btnUnscaled);
                Get<Control>(ClassGlobal.EditCalPoint, "btnUnscaledF").Text = unscaled.ToString(ClassGlobal.Culture);
                Get<Control>(ClassGlobal.EditCalPoint, "btnMoistureValue").Text = moisture.ToString(ClassGlobal.Culture);
                Tap(Get<Control>(ClassGlobal.EditCalPoint, "btnOK"));
                if (include) Tap(row.cbInclude);
            });
        }

        [Fact]
        public void EditedCalibrationFitsItsPointsTakesAnAverageAndIsStored()
        {
            string tag = DateTime.Now.ToString("HHmmss");
            OpenCalibrations(Mixer);
            NewCalibration("Fit" + tag);
            app.OnUi(() => Tap(Get<Control>(ClassGlobal.EditCalibration1, "btnEditPoints")));
            Assert.True(app.OnUi(() => ClassGlobal.EditCalibration2.Visible));

            // Three points on moisture = 0.2 x unscaled - 2, one left out, one deleted again.
            AddPoint(30, 4, true);
            AddPoint(40, 6, true);
            AddPoint(50, 8, true);
            AddPoint(45, 20, false);
            AddPoint(55, 30, true);
            ucCalPointDisplay doomed = PointRow(4);
            app.OnUi(() => Tap(doomed.btnMoisture));
            TapLater(Get<Control>(ClassGlobal.EditCalPoint, "btnDelete"));
            app.Answer();
            Assert.Equal(5, app.OnUi(() => Get<Control>(ClassGlobal.EditCalibration2, "pnlCalPoints").Controls.Count));

            // An average of the sensor's live readings taken by hand and added as a point.
            int mark = app.SimMark();
            app.OnUi(() => Tap(Get<Control>(ClassGlobal.EditCalibration2, "btnRemoteAverage")));
            Assert.True(app.OnUi(() => ClassGlobal.RemoteAveraging.Visible), "no averaging page");
            app.OnUi(() => Tap(Get<Control>(ClassGlobal.RemoteAveraging, "btnStart")));
            Thread.Sleep(3000);
            TapLater(Get<Control>(ClassGlobal.RemoteAveraging, "btnStart"));
            app.Answer();
            app.OnUi(() => Tap(Get<Control>(ClassGlobal.RemoteAveraging, "btnOK")));
            Assert.True(app.WaitForSim(mark, "addr 2 A 3 ", 1000), "averaging not started");
            Assert.True(app.WaitForSim(mark, "addr 2 A 2 ", 1000), "averaging not stopped");
            ClassCalibrations._cal editing = Get<ClassCalibrations._cal>(ClassGlobal.EditCalibration2, "editingcal");
            ClassCalibrations._calpoint averaged = editing.Points.Single(p => p.Moisture == -99);
            string reply = app.SimLogSince(mark).Last(l => l.Contains("addr 2 R 321 [] -> ["));
            Assert.Equal(double.Parse(reply.Split('[')[2].Split(' ')[2], CultureInfo.InvariantCulture), averaged.Unscaled[0], 6);

            // The graph fits the included points; the coefficients follow them back to the first page.
            app.OnUi(() => Tap(Get<Control>(ClassGlobal.EditCalibration2, "btnShowGraph")));
            Assert.Equal(0.2, editing.CoeffB[0], 6);
            Assert.Equal(-2, editing.CoeffC[0], 6);
            app.OnUi(() =>
            {
                Tap(Get<Control>(ClassGlobal.EditCalibration3, "btnShowList"));
                Tap(Get<Control>(ClassGlobal.EditCalibration2, "btnOK"));
            });
            Assert.Equal("0.20", app.OnUi(() => Get<Control>(ClassGlobal.EditCalibration1, "tbB").Text));
            app.OnUi(() => Tap(Get<Control>(ClassGlobal.EditCalibration1, "btnOK")));

            // Stored: read back from the database file as a restart does.
            Assert.True(App.WaitFor(() => app.OnUi(() => ClassGlobal.Calibrations.Visible), 10000));
            Thread.Sleep(1000);
            app.OnUi(() => { ClassDatabase.InitialiseDatabase(); ClassCalibrations.InitialiseCalibrations(); });
            ClassCalibrations._cal stored = ClassCalibrations.CalibrationsList.Single(c => c.CalName == "Fit" + tag);
            Assert.Equal(0.2, stored.CoeffB[0], 6);
            Assert.Equal(5, stored.Points.Count);
            Assert.Equal(3, stored.Points.Count(p => p.Include != 0));
            Close();
        }
        // Logs one feature of a sensor in mode F for nine seconds, as a user does: the sensor, the
        // interval and the variable are the entries picked on the pages. Gives the file's lines
        // and the stand-in's log meanwhile.
        string[] Log(int sensor, int interval, int variable, out List<string> sim)
        {
            string tag = DateTime.Now.ToString("HHmmss");
            app.OnUi(() =>
            {
                ClassGlobal.CurrentUser = ClassGlobal.AccessLevel.Admin;
                ClassGlobal.Overview.Hide();
                ClassGlobal.Menu.Show();
                Tap(Get<Control>(ClassGlobal.Menu, "btnLogging"));
                Get<CustomControls.SelectionBox>(ClassGlobal.Logging, "sbLogInterval").SelectedIndex = interval;
                Tap(Get<Control>(ClassGlobal.Logging, "btnNewLogFeature"));
                Get<CustomControls.SelectionBox>(ClassGlobal.Logging2, "sbSensor").SelectedIndex = sensor;
                Get<CustomControls.SelectionBox>(ClassGlobal.Logging2, "sbLogVariable").SelectedIndex = variable;
                Get<CustomControls.SelectionBox>(ClassGlobal.Logging2, "sbMode").SelectedIndex = 0;
                Tap(Get<Control>(ClassGlobal.Logging2, "btnOK"));
            });
            int mark = app.SimMark();
            TapLater(Get<Control>(ClassGlobal.Logging, "btnStart"));
            app.Answer("log" + tag);
            Assert.True(App.WaitFor(() => app.OnUi(() => Get<Control>(ClassGlobal.Logging, "btnStop").Enabled), 30000), "not logging");
            Thread.Sleep(9000);
            app.OnUi(() => Tap(Get<Control>(ClassGlobal.Logging, "btnStop")));
            sim = app.SimLogSince(mark);

            TapLater(Get<Control>(ClassGlobal.Logging, "btnDelLogFeature"));
            app.Answer();
            app.OnUi(() =>
            {
                Tap(Get<Control>(ClassGlobal.Logging, "btnMenu"));
                ClassGlobal.CurrentUser = ClassGlobal.AccessLevel.Operator;
                ClassGlobal.Menu.Hide();
                ClassGlobal.Overview.Show();
            });
            return File.ReadAllLines("/Hard Disk/HydroView_IV/LogFiles/log" + tag + ".txt", System.Text.Encoding.Unicode);
        }

        static string[][] Rows(string[] lines)
        {
            return lines.SkipWhile(l => !l.StartsWith("Time\t")).Skip(1).Where(l => l.Trim() != "").Select(l => l.Split('\t')).ToArray();
        }

        static double Seconds(string[] row)
        {
            return double.Parse(row[1], CultureInfo.InvariantCulture);
        }

        // The values the stand-in answered to one request, e.g. "addr 2 R 63 [F]".
        static double[] Readings(List<string> sim, string request)
        {
            return sim.Where(l => l.Contains(request + " -> [")).Select(l => double.Parse(l.Split('[')[2].TrimEnd(']'), CultureInfo.InvariantCulture)).ToArray();
        }

        static ClassLogging Feature(int rows)
        {
            ClassLogging f = new ClassLogging(ClassGlobal.SensorList[0]);
            for (int i = 0; i < rows; i++)
                f.LogData.Add(new ClassLogging._logdata { Time = DateTime.Now, LogValue = 10 + i, ElecTemp = 25, ResTemp = 30 });
            return f;
        }

        // The logging page's dump of the features' buffers, partial as its timer runs it or full as
        // Stop does; the lines it appended to an empty file.
        string[] Dump(bool partial, params ClassLogging[] features)
        {
            const BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
            LoggingForm page = ClassGlobal.Logging;
            string path = "/Hard Disk/HydroView_IV/LogFiles/dump.txt";
            File.WriteAllText(path, "");
            FieldInfo list = typeof(LoggingForm).GetField("loggingobjectlist", own);
            object kept = list.GetValue(page);
            list.SetValue(page, new List<ClassLogging>(features));
            typeof(LoggingForm).GetField("loggingfilepath", own).SetValue(page, path);
            bool done = false;
            ClassGlobal.Splash.BeginInvoke((Action)(() => { typeof(LoggingForm).GetMethod("DumpLogData", own).Invoke(page, new object[] { partial }); done = true; }));
            try { Assert.True(App.WaitFor(() => done, 5000), "dump failed"); }
            finally { list.SetValue(page, kept); }
            return File.ReadAllLines(path, System.Text.Encoding.Unicode);
        }

        [Fact]
        public void LoggingWritesTheSensorsReadingsToAFileAtTheInterval()
        {
            // Every 2 s, the Mixer's raw unscaled reading.
            List<string> sim;
            string[] lines = Log(Mixer, 4, 0, out sim);

            // The header names the sensor; each row, 2 s after the last, holds a reading the sensor gave.
            Assert.Contains(lines, l => l.StartsWith("Sensor Name:") && l.Contains("Mixer"));
            string[] readings = Readings(sim, "addr 2 R 63 [F]").Select(r => r.ToString("F1", CultureInfo.InvariantCulture)).ToArray();
            string[][] rows = Rows(lines);
            Assert.InRange(rows.Length, 3, 6);
            for (int i = 0; i < rows.Length; i++)
            {
                Assert.Contains(rows[i][2], readings);
                if (i > 0)
                    Assert.InRange(Seconds(rows[i]) - Seconds(rows[i - 1]), 1, 3);
            }

            // A partial dump while a feature has no rows yet, as one logging only when averaging
            // does between batches, keeps the rows for later; the full dump writes them.
            ClassLogging three = Feature(3);
            Assert.Empty(Dump(true, Feature(0), three));
            Assert.Equal(3, Dump(false, Feature(0), three).Length);

            // Two temperatures are two cells, and a row padded for the shorter feature is as wide.
            ClassLogging temps = Feature(1);
            temps.LogElectronicsTemperature = temps.LogResonatorTemperature = true;
            string[] dumped = Dump(false, temps, Feature(2));
            Assert.Contains(30.0.ToString("F1", ClassGlobal.Culture), dumped[0].Split('\t'));
            Assert.Equal(dumped[0].Split('\t').Length, dumped[1].Split('\t').Length);
            foreach (ClassLogging._logtype type in new[] { ClassLogging._logtype.StandardPlusUnscaled2, ClassLogging._logtype.ShortMeasurementAnalysis })
            {
                ClassLogging shorter = Feature(1);
                typeof(ClassLogging).GetField("logtype", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(shorter, type);
                dumped = Dump(false, shorter, Feature(2));
                Assert.Equal(dumped[0].Split('\t').Length, dumped[1].Split('\t').Length);
            }
        }

        [Fact]
        public void FastLoggingTakesEachSampleFromTheSensorsFastTrend()
        {
            // Every 200 ms, the Probe's smooth unscaled reading: decoded from its fast trend, read
            // every 1.6 s, while the overview reads the same value on its own.
            List<string> sim;
            string[][] rows = Rows(Log(0, 1, 1, out sim));

            double[] readings = Readings(sim, "addr 1 R 64 []");
            Assert.Contains(sim, l => l.Contains("addr 1 R 82 [F] -> ["));
            Assert.InRange(rows.Length, 35, 70);
            for (int i = 0; i < rows.Length; i++)
            {
                // Rows before the start come from the trend's earlier samples, before the readings here.
                if (Seconds(rows[i]) >= 0)
                    Assert.InRange(double.Parse(rows[i][2], CultureInfo.InvariantCulture), readings.Min() - 2, readings.Max() + 2);
                if (i > 0)
                    Assert.InRange(Seconds(rows[i]) - Seconds(rows[i - 1]), 0.09, 0.31);
            }
        }

        [Fact]
        public void BrixCalibrationTravelsInTheBrixCoefficients()
        {
            Sensor mixer = ClassGlobal.SensorList[Mixer];
            FieldInfo config = typeof(Sensor).GetField("customconfigs", BindingFlags.NonPublic | BindingFlags.Instance);
            object own = config.GetValue(mixer);
            OpenCalibrations(Mixer);
            try
            {
                // The Mixer taken for a Brix sensor: its calibration is read and written as Brix A to D.
                config.SetValue(mixer, Sensor.SensorConfig.Native_BR);
                int mark = app.SimMark();
                app.OnUi(() => ClassCalibrations.ReadSensorCalibration(Mixer));
                Assert.True(app.WaitForSim(mark, "addr 2 R 28 "), "Brix D not read");
                ClassCalibrations._cal cal = ClassCalibrations.CurrentSensorCalibration;
                cal.CoeffA[5] = 1.5; cal.CoeffB[5] = 2.5; cal.CoeffC[5] = 0.5; cal.CoeffD[5] = 0.75;
                mark = app.SimMark();
                ClassCalibrations.WriteCalibrationToSensor();
                Assert.True(app.WaitForSim(mark, "addr 2 W 28 [0.75]"), "Brix D not written");
                Assert.DoesNotContain(app.SimLogSince(mark), l => l.Contains("addr 2 W 4 "));
            }
            finally
            {
                config.SetValue(mixer, own);
                Close();
            }
        }
        static ClassCalibrations._cal Calibration(int type, int rules, params double[] unscaledMoistureInclude)
        {
            ClassCalibrations._cal cal = new ClassCalibrations._cal { CalType = type, CalRules = rules };
            for (int i = 0; i < unscaledMoistureInclude.Length; i += 3)
            {
                ClassCalibrations._calpoint p = new ClassCalibrations._calpoint { Moisture = unscaledMoistureInclude[i + 1], Include = (int)unscaledMoistureInclude[i + 2] };
                p.Unscaled[0] = unscaledMoistureInclude[i];
                cal.Points.Add(p);
            }
            return cal;
        }

        [Fact]
        public void CoefficientsFitTheIncludedPointsByType()
        {
            // Linear through (10, 1), (20, 3), (30, 5); the point left out would pull it away.
            ClassCalibrations._cal linear = Calibration(1, 0, 10, 1, 1, 20, 3, 1, 30, 5, 1, 25, 50, 0);
            // Quadratic: moisture = 0.01 u² - 0.1 u + 2.
            ClassCalibrations._cal quadratic = Calibration(2, 0, 10, 2, 1, 20, 4, 1, 30, 8, 1, 40, 14, 1);
            app.OnUi(() =>
            {
                ClassCalibrations.CoeffCalcReq = true;
                ClassGlobal.EditCalibration3.CalculateCoefficients(ref linear);
                ClassCalibrations.CoeffCalcReq = true;
                ClassGlobal.EditCalibration3.CalculateCoefficients(ref quadratic);
            });
            Assert.Equal(new[] { 0, 0.2, -1 }, new[] { linear.CoeffA[0], linear.CoeffB[0], linear.CoeffC[0] }.Select(v => Math.Round(v, 6)));
            Assert.Equal(new[] { 0.01, -0.1, 2 }, new[] { quadratic.CoeffA[0], quadratic.CoeffB[0], quadratic.CoeffC[0] }.Select(v => Math.Round(v, 6)));
            // A mode with fewer than two points gets no line.
            Assert.Equal(0, linear.CoeffB[5]);
        }

        [Fact]
        public void CalibrationRulesBoundTheSlope()
        {
            // One point: the slope the rules name (2: 0.18) through that point.
            ClassCalibrations._cal single = Calibration(1, 2, 30, 4, 1);
            // Narrow spread with too steep a fit: the slope is held at 0.2857 through the points' centre.
            ClassCalibrations._cal narrow = Calibration(1, 1, 20, 3, 1, 22, 4, 1);
            narrow.CoeffB[0] = 0.5;
            narrow.CoeffC[0] = -7;
            app.OnUi(() =>
            {
                ClassGlobal.EditCalibration3.CheckCalibrationRules(ref single, 0);
                ClassGlobal.EditCalibration3.CheckCalibrationRules(ref narrow, 0);
            });
            Assert.Equal(0.18, single.CoeffB[0], 6);
            Assert.Equal(4 - 0.18 * 30, single.CoeffC[0], 6);
            Assert.Equal(0.2857, narrow.CoeffB[0], 6);
            Assert.Equal((3 + 4 - 0.2857 * 42) / 2, narrow.CoeffC[0], 6);
        }
    }
}
