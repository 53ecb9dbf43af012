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
    /// The sensor setup pages (J12, J13, J16, J17), reached from the menu as an engineer and
    /// driven by their own controls against the stand-in's HP04 at 1 and HM08 at 2.
    /// </summary>
    [Collection("app")]
    public class SensorSetupTests
    {
        readonly App app;
        public SensorSetupTests(App app) { this.app = app; }

        void Tap(Control control)
        {
            app.OnUi(() => App.Tap(control));
        }

        bool Shown(Form form)
        {
            return App.WaitFor(() => app.OnUi(() => form.Visible), 30000);
        }

        static void Choose(Control box, int index)
        {
            ((SelectionBox)box).SelectedIndex = index;
        }

        int Chosen(Control box)
        {
            return app.OnUi(() => ((SelectionBox)box).SelectedIndex);
        }

        /// <summary>
        /// Logs in as an engineer, goes from the overview to the menu as a tap on a tile does,
        /// chooses the sensor at Address on SelectSensorForm and opens the page behind the
        /// sensor menu's button, waiting until its settings have been read.
        /// </summary>
        void Open(int address, string button, string lastRead)
        {
            LogIn(ClassGlobal.AccessLevel.Engineer);
            app.OnUi(() =>
            {
                ClassGlobal.Overview.Hide();
                ClassGlobal.Menu.Show();
            });
            Tap(Find(ClassGlobal.Menu, "btnSensorConfig"));
            Assert.True(Shown(ClassGlobal.SelectSensor));
            Assert.Equal(4, app.OnUi(() => ClassGlobal.SelectSensor.Controls.Count));
            Tap(app.OnUi(() => ClassGlobal.SelectSensor.Controls[1 + address]));
            Assert.Equal(address - 1, ClassGlobal.ConfigSensor);
            Assert.True(Shown(ClassGlobal.SensorMenu));
            int mark = app.SimMark();
            Tap(Find(ClassGlobal.SensorMenu, button));
            Assert.True(lastRead == null || app.WaitForSim(mark, "addr " + address + " R " + lastRead));
            Thread.Sleep(500);
            Assert.True(App.WaitFor(() => ClassGlobal.SensorConfigRead, 20000));
        }

        /// <summary>
        /// Back to the sensor menu, the menu and the overview, logged out.
        /// </summary>
        void Close(Form page)
        {
            Tap(Find(page, "btnMenu"));
            Assert.True(Shown(ClassGlobal.SensorMenu));
            Tap(Find(ClassGlobal.SensorMenu, "btnMenu"));
            Assert.True(Shown(ClassGlobal.Menu));
            Tap(Find(ClassGlobal.Menu, "btnOverview"));
            Assert.True(Shown(ClassGlobal.Overview));
            LogIn(ClassGlobal.AccessLevel.Operator);
        }

        /// <summary>
        /// The level set and the pages rebuilt for it, as UserAccountsForm's log-in and log-out do.
        /// </summary>
        void LogIn(ClassGlobal.AccessLevel level)
        {
            app.OnUi(() =>
            {
                ClassGlobal.CurrentUser = level;
                ClassGlobal.Menu.SetupControls();
                ClassGlobal.Sensor0.SetupControls();
                ClassGlobal.Sensor1.SetupControls();
                ClassGlobal.Sensor2.SetupControls();
            });
        }

        /// <summary>
        /// Makes a change on a page as a tap or the keypad would, then waits until the page has
        /// written Value to parameter Number of the sensor at Address and read it back.
        /// </summary>
        void Change(Action change, int address, int number, string value)
        {
            int mark = app.SimMark();
            app.OnUi(change);
            Assert.True(app.WaitForSim(mark, "addr " + address + " W " + number + " [" + value + "] -> [!]"));
            Assert.True(app.WaitForSim(mark, "addr " + address + " R " + number + " [] -> [" + value + "]"));
        }

        [Fact]
        public void ChosenSensorsPagesFollowInOrder()
        {
            Open(2, "btnIO", "8");
            Assert.True(Shown(ClassGlobal.Sensor1));
            Tap(Find(ClassGlobal.Sensor1, "btnNext"));
            Assert.True(Shown(ClassGlobal.Sensor1a));
            Tap(Find(ClassGlobal.Sensor1a, "btnNext"));
            Assert.True(Shown(ClassGlobal.Sensor2));
            Tap(Find(ClassGlobal.Sensor2, "btnNext"));
            Assert.True(Shown(ClassGlobal.Sensor1));
            Assert.False(app.OnUi(() => ClassGlobal.Sensor2.Visible || ClassGlobal.SensorMenu.Visible));
            Tap(Find(ClassGlobal.Sensor1, "btnMenu"));
            Assert.True(Shown(ClassGlobal.SensorMenu));
            Tap(Find(ClassGlobal.SensorMenu, "btnSensor"));
            Assert.True(Shown(ClassGlobal.Sensor0));
            Tap(Find(ClassGlobal.Sensor0, "btnNext"));
            Assert.True(Shown(ClassGlobal.Sensor0a));
            Tap(Find(ClassGlobal.Sensor0a, "btnNext"));
            Assert.True(Shown(ClassGlobal.Sensor0b));
            Tap(Find(ClassGlobal.Sensor0b, "btnNext"));
            Assert.True(Shown(ClassGlobal.Sensor0));
            Assert.False(app.OnUi(() => ClassGlobal.Sensor0b.Visible));
            Assert.True(App.WaitFor(() => ClassGlobal.SensorConfigRead, 10000));
            Close(ClassGlobal.Sensor0);
        }

        [Fact]
        public void NameAndAddressChosenOnSensor0ReachTheSensor()
        {
            Open(2, "btnSensor", null);
            Assert.True(Shown(ClassGlobal.Sensor0));
            Control name = Find(ClassGlobal.Sensor0, "tbSensorName");
            Assert.Equal("Mixer", app.OnUi(() => name.Text));

            int mark = app.SimMark();
            app.OnUi(() => name.Text = "Hopper");
            Assert.True(app.WaitForSim(mark, "addr 2 P 17 [12340002  02   Hopper] -> [!]"));
            Assert.Equal("Hopper", ClassGlobal.SensorList[1].SensorName);
            app.OnUi(() => name.Text = "Mixer");
            Assert.True(app.WaitForSim(mark, "addr 2 P 17 [12340002  02   Mixer] -> [!]"));

            // Node 3, then back to 2: each asks whether the calibrations move with the sensor, and
            // the sensor answers the second move at its new address.
            foreach (int node in new[] { 3, 2 })
            {
                Control address = Find(ClassGlobal.Sensor0, "sbAddress");
                mark = app.SimMark();
                ClassGlobal.Splash.BeginInvoke((Action)(() => ((SelectionBox)address).SelectedIndex = node - 1));
                Assert.True(Shown(ClassGlobal.CustomMessageBox));
                Tap(Find(ClassGlobal.CustomMessageBox, "btnYes"));
                Assert.True(app.WaitForSim(mark, "addr " + (5 - node) + " P 17 [12340002  0" + node + "   Mixer] -> [!]"));
                Assert.True(App.WaitFor(() => ClassGlobal.ConfigSensor == node - 1 && ClassGlobal.SensorList[node - 1].SensorAddress == node
                    && ClassGlobal.SensorList[4 - node] == null, 30000));
            }

            Close(ClassGlobal.Sensor0);
        }

        [Fact]
        public void AnalogueOutputsAreReadIntoThePagesAndChangesReachTheSensor()
        {
            Open(1, "btnIO", "8");
            Assert.True(Shown(ClassGlobal.Sensor1));
            Control var1 = Find(ClassGlobal.Sensor1, "sbOPVar1");
            // The stand-in's "1 F" and "2 F" are the first two variables of the HP04's list.
            Assert.Equal(0, Chosen(var1));
            Assert.Equal(1, Chosen(Find(ClassGlobal.Sensor1, "sbOPVar2")));
            Change(() => Choose(var1, 4), 1, 119, "12 F");
            Change(() => Choose(var1, 0), 1, 119, "1 F");

            Tap(Find(ClassGlobal.Sensor1, "btnNext"));
            Assert.True(Shown(ClassGlobal.Sensor1a));
            Control type = Find(ClassGlobal.Sensor1a, "sbIOType"), high = Find(ClassGlobal.Sensor1a, "btnMoisHi"), low = Find(ClassGlobal.Sensor1a, "btnMoisLo");
            Assert.Equal(0, Chosen(type));
            Assert.Equal("20.0", app.OnUi(() => high.Text));
            Assert.Equal("0.0", app.OnUi(() => low.Text));
            Change(() => Choose(type, 1), 1, 5, "1");
            Change(() => high.Text = "25.5", 1, 7, "25.5");
            Change(() => low.Text = "2", 1, 6, "2");
            Assert.Equal(2.0, ClassGlobal.SensorList[0].ConfigOutputLowMoisture);

            Change(() => Choose(type, 0), 1, 5, "0");
            Change(() => high.Text = "20", 1, 7, "20");
            Change(() => low.Text = "0", 1, 6, "0");
            Close(ClassGlobal.Sensor1a);
        }

        [Fact]
        public void InputUsesAreSetAndTheIOTestShowsTheSensorsInputs()
        {
            Open(2, "btnIO", "8");
            Tap(Find(ClassGlobal.Sensor1, "btnNext"));
            Tap(Find(ClassGlobal.Sensor1a, "btnNext"));
            Assert.True(Shown(ClassGlobal.Sensor2));
            Control use1 = Find(ClassGlobal.Sensor2, "sbDig1Use"), use2 = Find(ClassGlobal.Sensor2, "sbDig2Use");
            Assert.Equal(0, Chosen(use1));
            Assert.Equal(0, Chosen(use2));
            Change(() => Choose(use1, 2), 2, 8, "2");
            Change(() => Choose(use2, 2), 2, 9, "2");

            // I/O 2 is now an output; input 1 lights while the sensor sees its input on.
            Tap(Find(ClassGlobal.Sensor2, "btnTestIO"));
            Assert.True(Shown(ClassGlobal.Sensor2a));
            Func<string, object> field = name => typeof(HydroView_IV.Sensor2aForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ClassGlobal.Sensor2a);
            IOLight in1 = (IOLight)field("iolDigIn1"), io2 = (IOLight)field("iolDigIO2");
            Assert.Equal("Digital Output 2", app.OnUi(() => ((Label)field("lblDigIO2")).Text));
            app.SimCommand("set 2 32 1");
            Assert.True(App.WaitFor(() => app.OnUi(() => in1.OnOff && !io2.OnOff), 10000));
            app.SimCommand("set 2 32 0");
            Assert.True(App.WaitFor(() => app.OnUi(() => !in1.OnOff), 10000));
            Tap((Control)field("btnBack"));
            Assert.True(App.WaitFor(() => app.OnUi(() => !ClassGlobal.Sensor2a.Visible && use1.Enabled), 5000));

            Change(() => Choose(use1, 0), 2, 8, "0");
            Change(() => Choose(use2, 0), 2, 9, "0");
            Close(ClassGlobal.Sensor2);
        }
    }
}
