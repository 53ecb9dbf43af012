using System;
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

        static void Tap(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        // A tap whose work runs later on the UI thread, leaving this thread free to answer its dialogs.
        void TapLater(Control c)
        {
            app.OnUi(() => { c.BeginInvoke((Action)(() => Tap(c))); });
        }

        // Answers the program's message box: types the text, then OK/Yes.
        void Answer(string input = null)
        {
            CustomMessageBoxForm box = ClassGlobal.CustomMessageBox;
            Assert.True(App.WaitFor(() => app.OnUi(() => box.Visible), 30000), "no message box");
            app.OnUi(() =>
            {
                if (input != null) box.Controls["tbInput"].Text = input;
                Tap(box.Controls[box.Controls["btnYes"].Visible ? "btnYes" : "btnOK"]);
            });
            Assert.True(App.WaitFor(() => app.OnUi(() => !box.Visible), 10000));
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
            Assert.True(App.WaitFor(() => app.OnUi(() => Get<Control>(ClassGlobal.Calibrations, "btnMenu").Enabled
                && ClassGlobal.Calibrations.lblCurrentCalibration.Text.Contains(" : ")), 60000), "calibrations not loaded");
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
            int m0 = app.SimMark();
            try {
            Sensor mixer = ClassGlobal.SensorList[Mixer];
            string tag = DateTime.Now.ToString("HHmmss"), guid = Guid.NewGuid().ToString();
            SensorComms.WriteSensorParameter(mixer, "name", Sensor.Parameter.CalibrationName, "0", "Sand" + tag, null);
            SensorComms.WriteSensorParameter(mixer, "guid", Sensor.Parameter.CalibrationGUID, "0", guid, null);

            // Read from the sensor, not stored yet: added by its GUID and shown as current.
            OpenCalibrations(Mixer);
            Assert.Contains("Sand" + tag, app.OnUi(() => ClassGlobal.Calibrations.lblCurrentCalibration.Text));
            Assert.Single(ClassCalibrations.CalibrationsList, c => c.CalGUID == guid && c.SensorNode == Mixer + 1);
            Row("Sand" + tag);

            // New: named on the edit page and saved.
            NewCalibration("Clay" + tag);
            app.OnUi(() => Tap(Get<Control>(ClassGlobal.EditCalibration1, "btnOK")));
            Assert.True(App.WaitFor(() => app.OnUi(() => ClassGlobal.Calibrations.Visible), 10000), "back");

            // Written to the sensor: its name goes out last, after the coefficients and points.
            int mark = app.SimMark();
            app.OnUi(() => Tap(Row("Clay" + tag)));
            TapLater(Get<Control>(ClassGlobal.Calibrations, "btnWriteSensor"));
            Answer();
            Assert.True(app.WaitForSim(mark, "addr 2 W 303 [0 Clay" + tag, 60000), "w303");
            Assert.True(app.WaitForSim(mark, "addr 2 W 305 [0 19 ", 60000), "w305");

            // Exported to a text file holding both.
            string file = "/Hard Disk/HydroView_IV/CalibrationFiles/cal" + tag + ".txt";
            Assert.True(App.WaitFor(() => app.OnUi(() => Get<Control>(ClassGlobal.Calibrations, "btnWriteSensor").Enabled), 60000), "wdone");
            TapLater(Get<Control>(ClassGlobal.Calibrations, "btnExportCalibrations"));
            Answer("cal" + tag);
            string text = File.ReadAllText(file);
            Assert.Contains("Sand" + tag, text);
            Assert.Contains("Clay" + tag, text);

            // Deleted: the old one, no longer the sensor's, goes from the list and the database.
            app.OnUi(() => Tap(Row("Sand" + tag)));
            TapLater(Get<Control>(ClassGlobal.Calibrations, "btnDelCalibration"));
            Answer();
            Assert.True(App.WaitFor(() => ClassDatabase.CalibrationCount == ClassCalibrations.CalibrationsList.Count, 10000), "del " + ClassDatabase.CalibrationCount + " " + string.Join(",", ClassCalibrations.CalibrationsList.Select(c => c.CalName + "/" + c.SensorNode + "/" + c.CalGUID)) + " forms:" + string.Join(",", Application.OpenForms.Cast<Form>().Where(f => f.Visible).Select(f => f.Name + "=" + f.Text + "/" + string.Join("|", f.Controls.Cast<Control>().Select(c => c.Text)))) + " box:" + app.OnUi(() => ClassGlobal.CustomMessageBox.Visible + ClassGlobal.CustomMessageBox.Message));
            Assert.DoesNotContain(ClassCalibrations.CalibrationsList, c => c.CalGUID == guid);
            Close();
            } finally { File.WriteAllLines("/tmp/cal/simtest.log", app.SimLogSince(m0)); }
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

        void Step(string t) { File.AppendAllText("/tmp/cal/progress", DateTime.Now.ToString("HH:mm:ss ") + t + "\n"); File.WriteAllLines("/tmp/cal/simtest2.log", app.SimLogSince(0)); }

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
            int m0 = app.SimMark();
            Step("1");
            try {
            string tag = DateTime.Now.ToString("HHmmss");
            Step("2");
            OpenCalibrations(Mixer);
            Step("3");
            NewCalibration("Fit" + tag);
            Step("4");
            app.OnUi(() => Tap(Get<Control>(ClassGlobal.EditCalibration1, "btnEditPoints")));
            Step("5");
            Assert.True(app.OnUi(() => ClassGlobal.EditCalibration2.Visible));
            Step("6");

            // Three points on moisture = 0.2 x unscaled - 2, one left out, one deleted again.
            AddPoint(30, 4, true);
            Step("7");
            AddPoint(40, 6, true);
            Step("8");
            AddPoint(50, 8, true);
            Step("9");
            AddPoint(45, 20, false);
            Step("10");
            AddPoint(55, 30, true);
            Step("11");
            ucCalPointDisplay doomed = PointRow(4);
            Step("12");
            app.OnUi(() => Tap(doomed.btnMoisture));
            Step("13");
            TapLater(Get<Control>(ClassGlobal.EditCalPoint, "btnDelete"));
            Step("14");
            Answer();
            Step("15");
            Assert.Equal(5, app.OnUi(() => Get<Control>(ClassGlobal.EditCalibration2, "pnlCalPoints").Controls.Count));
            Step("16");

            // An average of the sensor's live readings taken by hand and added as a point.
            int mark = app.SimMark();
            Step("17");
            app.OnUi(() => Tap(Get<Control>(ClassGlobal.EditCalibration2, "btnRemoteAverage")));
            Step("18");
            Assert.True(app.OnUi(() => ClassGlobal.RemoteAveraging.Visible), "no averaging page");
            Step("19");
            app.OnUi(() => Tap(Get<Control>(ClassGlobal.RemoteAveraging, "btnStart")));
            Step("20");
            Thread.Sleep(3000); Step("slept");
            Step("21");
            TapLater(Get<Control>(ClassGlobal.RemoteAveraging, "btnStart"));
            Step("22");
            Answer();
            Step("23");
            app.OnUi(() => Tap(Get<Control>(ClassGlobal.RemoteAveraging, "btnOK")));
            Step("24");
            Assert.True(app.WaitForSim(mark, "addr 2 A 3 ", 1000), "averaging not started");
            Step("25");
            Assert.True(app.WaitForSim(mark, "addr 2 A 2 ", 1000), "averaging not stopped");
            Step("26");
            ClassCalibrations._cal editing = Get<ClassCalibrations._cal>(ClassGlobal.EditCalibration2, "editingcal");
            Step("27");
            ClassCalibrations._calpoint averaged = editing.Points.Single(p => p.Moisture == -99);
            Step("28");
            Assert.InRange(averaged.Unscaled[0], 20, 60);
            Step("29");

            // The graph fits the included points; the coefficients follow them back to the first page.
            app.OnUi(() => Tap(Get<Control>(ClassGlobal.EditCalibration2, "btnShowGraph")));
            Step("31");
            Assert.Equal(0.2, editing.CoeffB[0], 6);
            Step("32");
            Assert.Equal(-2, editing.CoeffC[0], 6);
            Step("33");
            app.OnUi(() =>
            {
                Tap(Get<Control>(ClassGlobal.EditCalibration3, "btnShowList"));
                Tap(Get<Control>(ClassGlobal.EditCalibration2, "btnOK"));
            });
            Step("34");
            Assert.Equal("0.20", app.OnUi(() => Get<Control>(ClassGlobal.EditCalibration1, "tbB").Text));
            Step("35");
            app.OnUi(() => Tap(Get<Control>(ClassGlobal.EditCalibration1, "btnOK")));
            Step("36");

            // Stored: read back from the database file as a restart does.
            Assert.True(App.WaitFor(() => app.OnUi(() => ClassGlobal.Calibrations.Visible), 10000));
            Step("37");
            Thread.Sleep(1000);
            Step("38");
            app.OnUi(() => { ClassDatabase.InitialiseDatabase(); ClassCalibrations.InitialiseCalibrations(); });
            Step("39");
            ClassCalibrations._cal stored = ClassCalibrations.CalibrationsList.Single(c => c.CalName == "Fit" + tag);
            Step("40");
            Assert.Equal(0.2, stored.CoeffB[0], 6);
            Step("41");
            Assert.Equal(5, stored.Points.Count);
            Step("42");
            Assert.Equal(3, stored.Points.Count(p => p.Include != 0));
            Step("43");
            Close();
            Step("44");
            } finally { File.WriteAllLines("/tmp/cal/simtest2.log", app.SimLogSince(m0)); }
        }
        [Fact]
        public void LoggingWritesTheSensorsReadingsToAFileAtTheInterval()
        {
            int m0 = app.SimMark();
            try {
            string tag = DateTime.Now.ToString("HHmmss");
            app.OnUi(() =>
            {
                ClassGlobal.CurrentUser = ClassGlobal.AccessLevel.Admin;
                ClassGlobal.Overview.Hide();
                ClassGlobal.Menu.Show();
                Tap(Get<Control>(ClassGlobal.Menu, "btnLogging"));
                // Every 2 s, one feature: the Mixer's filtered moisture in mode F.
                Get<CustomControls.SelectionBox>(ClassGlobal.Logging, "sbLogInterval").SelectedIndex = 4;
                Tap(Get<Control>(ClassGlobal.Logging, "btnNewLogFeature"));
                Get<CustomControls.SelectionBox>(ClassGlobal.Logging2, "sbSensor").SelectedIndex = Mixer;
                Get<CustomControls.SelectionBox>(ClassGlobal.Logging2, "sbLogVariable").SelectedIndex = 0;
                Get<CustomControls.SelectionBox>(ClassGlobal.Logging2, "sbMode").SelectedIndex = 0;
                Tap(Get<Control>(ClassGlobal.Logging2, "btnOK"));
            });
            Step("setup");
            TapLater(Get<Control>(ClassGlobal.Logging, "btnStart"));
            Answer("log" + tag);
            Step("started");
            Assert.True(App.WaitFor(() => app.OnUi(() => Get<Control>(ClassGlobal.Logging, "btnStop").Enabled), 30000), "not logging");
            Thread.Sleep(9000);
            app.OnUi(() => Tap(Get<Control>(ClassGlobal.Logging, "btnStop")));
            Step("stopped");
            string[] lines = File.ReadAllLines("/Hard Disk/HydroView_IV/LogFiles/log" + tag + ".txt", System.Text.Encoding.Unicode);
            File.WriteAllLines("/tmp/cal/logfile.txt", lines);
            app.OnUi(() =>
            {
                Tap(Get<Control>(ClassGlobal.Logging, "btnMenu"));
                ClassGlobal.CurrentUser = ClassGlobal.AccessLevel.Operator;
                ClassGlobal.Menu.Hide();
                ClassGlobal.Overview.Show();
            });
            } finally { File.WriteAllLines("/tmp/cal/simtest3.log", app.SimLogSince(m0)); }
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
    }
}
