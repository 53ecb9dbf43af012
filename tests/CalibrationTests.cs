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
            TapLater(Get<Control>(ClassGlobal.Calibrations, "btnNewCalibration"));
            Assert.True(App.WaitFor(() => app.OnUi(() => ClassGlobal.EditCalibration1.Visible && Get<Control>(ClassGlobal.EditCalibration1, "btnEditPoints").Enabled), 30000), "edit1");
            app.OnUi(() =>
            {
                Get<Control>(ClassGlobal.EditCalibration1, "btnName").Text = "Clay" + tag;
                Get<CustomControls.SelectionBox>(ClassGlobal.EditCalibration1, "sbCaltype").SelectedIndex = 0;
                Tap(Get<Control>(ClassGlobal.EditCalibration1, "btnOK"));
            });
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
    }
}
