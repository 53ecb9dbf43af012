using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CustomControls;
using HydroView_IV;
using HydroView_IV.Classes;
using Xunit;
using static Tests.App;

namespace Tests
{
    /// <summary>
    /// The sensor bus (J11), the overview (J2), the sensor summary (J3) and display setup (J4).
    /// </summary>
    [Collection("app")]
    public class BusTests
    {
        readonly App app;
        public BusTests(App app) { this.app = app; }

        static SelectionBox Box(Control parent, string name) { return (SelectionBox)Find(parent, name); }

        /// <summary>
        /// Invokes a protected method found by name on the control's own type, for events such as a
        /// mouse press that have no public trigger. The method must take a single EventArgs
        /// argument and must be called on the UI thread.
        /// </summary>
        static void Call(Control c, string method, EventArgs e)
        {
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
        }

        /// <summary>Runs on the UI thread without waiting, for handlers that wait for the bus or a message box.</summary>
        static void Post(Action a) { ClassGlobal.Splash.BeginInvoke(a); }

        /// <summary>What the stand-in answered since mark to a request such as "addr 1 R 64 []", to one decimal as the screens show it.</summary>
        string[] Answers(int mark, string request)
        {
            // Example: the log line "addr 1 R 64 [] -> [12.34]" gives 12.34, parsed with the
            // invariant culture and shown as "12.3" in ClassGlobal.Culture. Every matching line
            // since the mark counts, so a screen still showing an earlier answer also passes. A
            // matching answer that is not a number throws, and the callers run this inside
            // WaitFor, which treats that as not yet.
            return app.SimLogSince(mark).Where(l => l.Contains(request + " -> ["))
                .Select(l => double.Parse(l.Substring(l.LastIndexOf('[') + 1).TrimEnd(']'), CultureInfo.InvariantCulture).ToString("F1", ClassGlobal.Culture)).ToArray();
        }

        /// <summary>Waits until the control shows one of the stand-in's answers to the request, followed by unit.</summary>
        bool ShowsAnswer(Control c, int mark, string request, string unit = "")
        {
            // The 15 s limit becomes up to 45 s through WaitFor's tripling. The control's text is
            // read on the UI thread on each try, and the empty default unit fits values shown
            // bare.
            return App.WaitFor(() => Answers(mark, request).Any(v => v + unit == app.OnUi(() => c.Text)), 15000);
        }

        [Fact]
        public void BusFindsSensorsPollsTilesAndNoticesThemLeaveAndJoin()
        {
            Assert.Equal("Probe", ClassGlobal.SensorList[0].SensorName.Trim());
            Assert.Equal("HS0102 v2.14", ClassGlobal.SensorList[1].FirmwareVersion.Trim());
            Assert.Equal("Mixer", ClassGlobal.SensorList[1].SensorName.Trim());
            int mark = app.SimMark();
            // Tile 0 must be on sensor index 0, and its current value must equal one of the
            // probe's answers to request 64 after the mark, so the tile is fed by live polls.
            Assert.True(App.WaitFor(() => ClassGlobal.ActiveSensors[0] == 0 && Answers(mark, "addr 1 R 64 []").Contains(ClassGlobal.ActiveVariable[0].ToString("F1", ClassGlobal.Culture)), 10000));

            app.SimCommand("stop 2");
            Assert.True(App.WaitFor(() => ClassGlobal.SensorList[1] == null, 40000), "sensor 2 not noticed gone");
            app.SimCommand("stop 1");
            Control bar = Find(ClassGlobal.Overview, "lblAlarmBar");
            // With no sensor left, the overview shows its alarm bar during the search. The bar
            // must hide again once sensor 1 is found and tile 0 is back on it.
            Assert.True(App.WaitFor(() => ClassGlobal.SensorCount == 0 && app.OnUi(() => bar.Visible), 40000), "no search shown");
            app.SimCommand("start 1");
            Assert.True(App.WaitFor(() => ClassGlobal.SensorList[0] != null && ClassGlobal.ActiveSensors[0] == 0 && !app.OnUi(() => bar.Visible), 40000), "sensor 1 not found by the search");
            app.SimCommand("start 2");
            // Sensor 2 returns while sensor 1 is present, which the assert message calls the probe
            // rather than the search; the display wizard must not open when it comes back.
            Assert.True(App.WaitFor(() => ClassGlobal.SensorList[1] != null, 40000), "sensor 2 not found by the probe");
            Assert.False(app.OnUi(() => ClassGlobal.DisplayWizard1.Visible));
            Assert.Equal("Mixer", ClassGlobal.SensorList[1].SensorName.Trim());

            // A write whose value the setting cannot take is dropped, and the requests after it are served.
            mark = app.SimMark();
            // The read is queued behind the empty-valued write, so its request line in the log
            // shows the comms queue moved past the dropped write.
            SensorComms.AddRequest(ClassGlobal.SensorList[0], HydroLinkProtocol.HydroLink.MessageType.Write, SensorClass.Sensor.Parameter.ConfigOutputType, "");
            SensorComms.AddRequest(ClassGlobal.SensorList[0], HydroLinkProtocol.HydroLink.MessageType.Read, SensorClass.Sensor.Parameter.SmoothTime);
            Assert.True(app.WaitForSim(mark, "addr 1 R 14 []"), "requests no longer served");
        }

        [Fact]
        public void OverviewShowsLiveTilesAndATapOrHoldOpensMenuOrSummary()
        {
            // Save copies the view arrays before they change, and the finally block restores them
            // even when an assert fails.
            object[] saved = Save();
            try
            {
                app.OnUi(() =>
                {
                    ClassGlobal.MainViewCount = 4;
                    // Four tiles: the probe's moisture, a 60 s graph of the mixer's unscaled
                    // value, the mixer's temperature, and the probe's average moisture. All are in
                    // Legacy mode, so their requests carry empty brackets, as in "R 61 []".
                    int[] s = { 0, 1, 1, 0 };
                    var v = new[] { ClassGlobal.DisplayVariable.Moisture, ClassGlobal.DisplayVariable.Unscaled, ClassGlobal.DisplayVariable.Temperature, ClassGlobal.DisplayVariable.AvMoisture };
                    for (int i = 0; i < 4; i++)
                    {
                        ClassGlobal.ActiveSensors[i] = s[i];
                        ClassGlobal.ActiveVariableType[i] = v[i];
                        ClassGlobal.ActiveVariableMode[i] = ClassGlobal.DisplayMode.Legacy;
                        ClassGlobal.MainViewStyle[i] = i == 1 ? ClassGlobal.DisplayStyle.Graph : ClassGlobal.DisplayStyle.Numeric;
                    }
                    ClassGlobal.GraphLength[1] = 60;
                    // SetupControls rebuilds the overview from the arrays just set, so it must run
                    // after them.
                    ClassGlobal.Overview.SetupControls();
                });
                int mark = app.SimMark();
                // Sorting by Index makes tiles[i] view i, whatever order the overview holds its
                // controls in.
                ucMainDisplay[] tiles = app.OnUi(() => ClassGlobal.Overview.Controls.OfType<ucMainDisplay>().OrderBy(t => t.Index).ToArray());
                // Tile 3 lying right of and below tile 0 shows that the four views are laid out as
                // a two-by-two grid.
                Assert.True(app.OnUi(() => tiles.All(t => t.Visible) && tiles[3].Left > tiles[0].Right && tiles[3].Top > tiles[0].Bottom));
                Assert.True(ShowsAnswer(Find(tiles[0], "btnMainDisplay"), mark, "addr 1 R 61 []", "%"), "moisture tile");
                Assert.True(ShowsAnswer(Find(tiles[2], "btnMainDisplay"), mark, "addr 2 R 75 []", "°C"), "temperature tile");
                Assert.True(ShowsAnswer(Find(tiles[3], "btnMainDisplay"), mark, "addr 1 R 62 []", "%"), "average tile");
                var graph = (GraphControl.Graph)Find(tiles[1], "grMainDisplay");
                Assert.True(app.OnUi(() => graph.Visible && !Find(tiles[1], "btnMainDisplay").Visible));
                // The graph needs more than two points, and its newest point must equal one of the
                // mixer's answers to request 64, so the line is fed by polls made after the mark.
                Assert.True(App.WaitFor(() => app.OnUi(() => graph.GraphData[0].LineData.Count > 2
                    && Answers(mark, "addr 2 R 64 []").Contains(graph.GraphData[0].LineData.Last().Y.ToString("F1", ClassGlobal.Culture))), 15000), "graph tile");

                Control number = Find(tiles[0], "btnMainDisplay");
                var press = new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0);
                // Down and up sent in the same UI call leave no time between them, which the tile
                // takes as a tap.
                app.OnUi(() => { Call(number, "OnMouseDown", press); Call(number, "OnMouseUp", press); });
                Assert.True(app.OnUi(() => ClassGlobal.Menu.Visible && !ClassGlobal.Overview.Visible), "a tap opens the menu");
                app.OnUi(() => Tap(Find(ClassGlobal.Menu, "btnOverview")));
                // Only MouseDown is sent here. The summary must appear while the button is still
                // held, within 3 s (9 s with tripling), and MouseUp follows afterwards.
                app.OnUi(() => Call(number, "OnMouseDown", press));
                Assert.True(App.WaitFor(() => app.OnUi(() => ClassGlobal.SensorSummary.Visible), 3000), "a hold opens the summary");
                app.OnUi(() => Call(number, "OnMouseUp", press));
                // A summary opened from tile 0 belongs to sensor index 0, the probe.
                Assert.Equal("Probe", app.OnUi(() => Find(ClassGlobal.SensorSummary, "tbTitle").Text));
                // An enabled btnOK is taken as the sign that the summary has finished reading the
                // sensor, as Open also does.
                Assert.True(App.WaitFor(() => app.OnUi(() => Find(ClassGlobal.SensorSummary, "btnOK").Enabled), 30000));
                app.OnUi(() => Tap(Find(ClassGlobal.SensorSummary, "btnOK")));
                Assert.True(app.OnUi(() => ClassGlobal.Overview.Visible && ClassGlobal.Overview.Enabled && !ClassGlobal.SensorSummary.Visible));
            }
            finally { Restore(saved); }
        }

        [Fact]
        public void SummaryShowsLivePagesAveragesTogglesModeAndChoosesCalibration()
        {
            object[] saved = Save();
            Form f = ClassGlobal.SensorSummary;
            // Fresh GUIDs keep these calibrations apart from any others, so the finally block
            // deletes only these three.
            string guid = Guid.NewGuid().ToString(), guid2 = Guid.NewGuid().ToString(), guid3 = Guid.NewGuid().ToString();
            try
            {
                app.OnUi(() =>
                {
                    ClassGlobal.MainViewCount = 2;
                    ClassGlobal.ActiveSensors[1] = 1;
                    ClassGlobal.ActiveVariableType[1] = ClassGlobal.DisplayVariable.Unscaled;
                    ClassGlobal.Overview.SetupControls();
                    // Engineer access lasts for this test only; the finally block sets the user
                    // back to Operator.
                    ClassGlobal.CurrentUser = ClassGlobal.AccessLevel.Engineer;
                    // A calibration kept for the mixer, as the calibrations page makes them.
                    ClassGlobal.ConfigSensor = 1;
                    double[] b = { 0.25, 0.25, 0.25, 0.25, 0.25, 0.25 }, c = { -5, -5, -5, -5, -5, -5 };
                    ClassCalibrations.CreateCalibration("BusCal", 2, guid, 1, 0, new double[6], b, c, new double[6], 0.5, new List<ClassCalibrations._calpoint>());
                    // A name of 18 characters, as long as the calibration page allows, kept for the mixer and the probe.
                    ClassCalibrations.CreateCalibration("BusCal with a name", 2, guid2, 1, 0, new double[6], b, c, new double[6], 0.5, new List<ClassCalibrations._calpoint>());
                    ClassCalibrations.CreateCalibration("BusCal with a name", 1, guid3, 1, 0, new double[6], b, c, new double[6], 0.5, new List<ClassCalibrations._calpoint>());
                });
                Open();
                // The GUID in use before the test, so that the last Choose can put the mixer back
                // on its own calibration.
                string before = ClassCalibrations.CurrentSensorCalibration.CalGUID;
                Assert.Equal(new[] { "Mixer", "2", "12340002", "HS0102 v2.14" }, app.OnUi(() => new[] { "tbTitle", "btnLine2Value", "btnLine3Value", "btnLine4Value" }.Select(n => Find(f, n).Text).ToArray()));

                int mark = app.SimMark();
                // Page two first reads the mixer in mode F, so its requests carry [F].
                app.OnUi(() => Tap(Find(f, "btnNext")));
                Assert.True(ShowsAnswer(Find(f, "btnLine1Value"), mark, "addr 2 R 64 [F]"), "unscaled F");
                // The toggle moves the page to mode V: the title changes, and the moisture line
                // must then follow answers to requests tagged [V].
                app.OnUi(() => Tap(Find(f, "btnModeToggle")));
                Assert.Equal("Unscaled (V)", app.OnUi(() => Find(f, "lblLine1Title").Text));
                Assert.True(ShowsAnswer(Find(f, "btnLine3Value"), mark, "addr 2 R 61 [V]"), "moisture V");

                Control average = Find(f, "btnAverage");
                // Posted so that this thread can go on reading the log while the handler waits for
                // the bus.
                Post(() => Tap(average));
                Assert.True(app.WaitForSim(mark, "addr 2 A 3 [] -> [!]"), "averaging not started");
                Assert.True(App.WaitFor(() => ClassGlobal.SensorList[1].AveragingStatus == 1 && app.OnUi(() => average.Enabled && average.Text == "Reset Average"), 10000));
                // The new mark leaves answers from before averaging out of the comparison. The
                // value must also differ from 0.0, so an average has actually been built.
                mark = app.SimMark();
                Assert.True(ShowsAnswer(Find(f, "btnLine2Value"), mark, "addr 2 R 65 [V]") && app.OnUi(() => Find(f, "btnLine2Value").Text) != "0.0", "average V");
                // A second tap must send "A 2" to stop averaging and turn the button back to Start
                // Average.
                Post(() => Tap(average));
                Assert.True(app.WaitForSim(mark, "addr 2 A 2 [] -> [!]"), "averaging not stopped");
                Assert.True(App.WaitFor(() => ClassGlobal.SensorList[1].AveragingStatus == 0 && app.OnUi(() => average.Enabled && average.Text == "Start Average"), 10000));

                // Page three reads the electronics temperature without a mode tag and shows it in
                // °C.
                app.OnUi(() => Tap(Find(f, "btnNext")));
                Assert.True(ShowsAnswer(Find(f, "btnLine2Value"), mark, "addr 2 R 66 []", "°C"), "electronics temperature");
                app.OnUi(() => Tap(Find(f, "btnNext")));
                Choose("BusCal", guid);
                app.OnUi(() => Tap(Find(f, "btnOK")));
                // The summary is closed and reopened after the commit, so the box shows what a
                // fresh summary fills in, not only what was picked.
                Open();
                Assert.Equal("BusCal", app.OnUi(() => Box(f, "sbCurrentCalibration").Text));
                // The list shows the 18-character name cut to its first 15 characters ("BusCal" 6,
                // " with" 11, " a" 13, " n" 15), so it is chosen by that shortened text.
                Choose("BusCal with a n", guid2);
                app.OnUi(() => Tap(Find(f, "btnOK")));
                Open();
                // After reopening, the selected entry must be the shortened name, even though the
                // probe also keeps a calibration of the same full name (guid3).
                Assert.Equal(app.OnUi(() => Box(f, "sbCurrentCalibration").Items.IndexOf("BusCal with a n")), app.OnUi(() => Box(f, "sbCurrentCalibration").SelectedIndex));
                // Puts the mixer back on its earlier calibration, looking up its name by GUID
                // among the node 2 entries.
                Choose(ClassCalibrations.CalibrationsList.First(c => c.SensorNode == 2 && c.CalGUID == before).CalName, before);
                app.OnUi(() => Tap(Find(f, "btnOK")));
            }
            finally
            {
                app.OnUi(() =>
                {
                    // Closes the summary if an assert left it open.
                    if (f.Visible) Tap(Find(f, "btnOK"));
                    // ToList takes the matches first, so the loop walks a copy while
                    // DeleteCalibration runs.
                    foreach (ClassCalibrations._cal cal in ClassCalibrations.CalibrationsList.Where(c => new[] { guid, guid2, guid3 }.Contains(c.CalGUID)).ToList())
                        ClassCalibrations.DeleteCalibration(cal.CalNum);
                    // Saves the calibrations again so the database matches the list without the
                    // test entries.
                    ClassDatabase.SaveCalibrations();
                    ClassGlobal.CurrentUser = ClassGlobal.AccessLevel.Operator;
                });
                Restore(saved);
            }
        }

        /// <summary>Opens the mixer's summary, as a hold on its tile does, and waits until it has read the sensor.</summary>
        void Open()
        {
            // Index 1 is the mixer at address 2, which every request checked in this test goes to.
            app.OnUi(() => ClassGlobal.SensorSummary.Show(1));
            // This waits up to 90 s with tripling. A visible prompt would mean the summary asked
            // something on opening, which these tests do not answer.
            Assert.True(App.WaitFor(() => app.OnUi(() => Find(ClassGlobal.SensorSummary, "btnOK").Enabled), 30000), "summary not ready");
            Assert.False(app.OnUi(() => ClassGlobal.CustomMessageBox.Visible), "prompt on opening");
        }

        /// <summary>Chooses a calibration on the summary's first page, answers Yes and waits for its GUID to reach the sensor.</summary>
        void Choose(string name, string guid)
        {
            int mark = app.SimMark();
            SelectionBox box = Box(ClassGlobal.SensorSummary, "sbCurrentCalibration");
            // Posted because the selection change raises a prompt and waits for it. Run with OnUi,
            // it would block this thread until the prompt was answered, and only this thread
            // answers it.
            Post(() => box.SelectedIndex = box.Items.IndexOf(name));
            Assert.True(App.WaitFor(() => app.OnUi(() => ClassGlobal.CustomMessageBox.Visible), 10000), "no prompt");
            app.OnUi(() => Tap(Find(ClassGlobal.CustomMessageBox, "btnYes")));
            Assert.True(app.WaitForSim(mark, "addr 2 W 304 [0 " + guid + "] -> [!]", 30000), "calibration not written");
            Assert.True(app.WaitForSim(mark, "addr 2 A 1 [] -> [!]"), "not committed");
        }

        [Fact]
        public void DisplaySetupIsSavedAndReloaded()
        {
            object[] saved = Save();
            // The ClassDatabase values are kept here so the finally block can write the earlier
            // setup back to the file.
            object[] db = { ClassDatabase.MainViewCount, ClassDatabase.ActiveSensors, ClassDatabase.ActiveVariableType, ClassDatabase.ActiveVariableMode,
                ClassDatabase.MainViewStyle, ClassDatabase.GraphLength, ClassDatabase.GraphHeight };
            Form w1 = ClassGlobal.DisplayWizard1, w2 = ClassGlobal.DisplayWizard2;
            SensorClass.Sensor mixer = ClassGlobal.SensorList[1];
            // The private customconfigs field is read and written by reflection, so the mixer can
            // later pass for another sensor type and then get its own value back.
            FieldInfo config = typeof(SensorClass.Sensor).GetField("customconfigs", BindingFlags.NonPublic | BindingFlags.Instance);
            object own = config.GetValue(mixer);
            try
            {
                app.OnUi(() => Tap(Find(ClassGlobal.System3, "btnSetupDisplay")));
                // btn2 picks two views, and Next moves from the count page to the first view's
                // panel.
                app.OnUi(() => { Tap(Find(w1, "btn2")); Tap(Find(w1, "btnNext")); });
                Assert.True(app.OnUi(() => w2.Visible && !w1.Visible));
                app.OnUi(() =>
                {
                    Box(w2, "sbSensor").SelectedIndex = Box(w2, "sbSensor").Items.IndexOf("Mixer");
                    Box(w2, "sbVariable").SelectedIndex = Box(w2, "sbVariable").Items.IndexOf("Moisture");
                    // Mode index 1 is the one that tile 0 later shows as "(V)" and polls with [V].
                    Box(w2, "sbMode").SelectedIndex = 1;
                    Tap(Find(w2, "cbShowGraph"));
                    Box(w2, "sbGraphSize").SelectedIndex = Box(w2, "sbGraphSize").Items.IndexOf("5 min");
                    Tap(Find(w2, "btnGraphHeight"));
                });
                // The graph height button opened the keypad. Each key is found by its text among
                // the keypad's FancyButtons, and 6, 0, OK enter 60.
                foreach (string key in new[] { "6", "0", "OK" })
                    app.OnUi(() => Tap(ClassGlobal.Keypad.Controls.OfType<FancyButton>().First(b => b.Text == key)));
                app.OnUi(() => Tap(Find(w2, "btnNext")));
                app.OnUi(() =>
                {
                    Box(w2, "sbSensor").SelectedIndex = Box(w2, "sbSensor").Items.IndexOf("Mixer");
                    Box(w2, "sbVariable").SelectedIndex = Box(w2, "sbVariable").Items.IndexOf("Average Unscaled");
                    // Next on the second and last panel ends the wizard.
                    Tap(Find(w2, "btnNext"));
                });
                Assert.False(app.OnUi(() => w2.Visible));

                int mark = app.SimMark();
                ucMainDisplay[] tiles = app.OnUi(() => ClassGlobal.Overview.Controls.OfType<ucMainDisplay>().OrderBy(t => t.Index).ToArray());
                // Only the first two tiles show, matching the two views chosen.
                Assert.Equal(new[] { true, true, false, false }, app.OnUi(() => tiles.Select(t => t.Visible).ToArray()));
                Assert.Equal("Moisture (V)", app.OnUi(() => tiles[0].DisplayVariable));
                Assert.True(app.OnUi(() => Find(tiles[0], "grMainDisplay").Visible));
                Assert.True(app.WaitForSim(mark, "addr 2 R 61 [V]"), "tile 1 not polled in mode V");
                Assert.True(ShowsAnswer(Find(tiles[1], "btnMainDisplay"), mark, "addr 2 R 65 []"), "average unscaled tile");

                // Read back from the database file as GlobalStart reads it.
                Assert.True(App.WaitFor(() =>
                {
                    // InitialiseDatabase reloads ClassDatabase from the file. It runs inside
                    // WaitFor, so the reload is retried until the file holds the new setup. The 5
                    // min choice is stored as 300 and the height as 60.
                    ClassDatabase.InitialiseDatabase();
                    return ClassDatabase.MainViewCount == 2 && ClassDatabase.ActiveSensors.Take(2).SequenceEqual(new[] { 1, 1 })
                        && ClassDatabase.ActiveVariableType.Take(2).SequenceEqual(new[] { ClassGlobal.DisplayVariable.Moisture, ClassGlobal.DisplayVariable.AvUnscaled })
                        && ClassDatabase.ActiveVariableMode.Take(2).SequenceEqual(new[] { ClassGlobal.DisplayMode.ModeV, ClassGlobal.DisplayMode.Legacy })
                        && ClassDatabase.MainViewStyle.Take(2).SequenceEqual(new[] { ClassGlobal.DisplayStyle.Graph, ClassGlobal.DisplayStyle.Numeric })
                        && ClassDatabase.GraphLength[0] == 300 && ClassDatabase.GraphHeight[0] == 60;
                }, 10000), "settings not saved");

                // Reopening the wizard and passing the count page shows panel 1 filled from the
                // saved setup.
                app.OnUi(() => { Tap(Find(ClassGlobal.System3, "btnSetupDisplay")); Tap(Find(w1, "btnNext")); });
                Assert.Equal(new[] { "Mixer", "Moisture", "5 min", "60" }, app.OnUi(() => new[] { "sbSensor", "sbVariable", "sbGraphSize", "btnGraphHeight" }.Select(n => Find(w2, n).Text).ToArray()));
                Assert.Equal(1, app.OnUi(() => Box(w2, "sbMode").SelectedIndex));
                app.OnUi(() => Tap(Find(w2, "btnNext")));
                // Panel 2 shows no mode for Average Unscaled.
                Assert.Equal(new[] { "Mixer", "Average Unscaled", "" }, app.OnUi(() => new[] { "sbSensor", "sbVariable", "sbMode" }.Select(n => Find(w2, n).Text).ToArray()));
                // A listed sensor that has since left the bus leaves the panel without a sensor.
                app.OnUi(() => { Box(w2, "sbSensor").Items.Add("Gone"); Box(w2, "sbSensor").SelectedIndex = 2; });
                // ActiveSensors[1] is view 2's sensor, and -1 marks the panel as having none.
                Assert.Equal(-1, ClassGlobal.ActiveSensors[1]);
                // A variable picked from the list it leaves behind is mapped without a sensor.
                app.OnUi(() => Box(w2, "sbVariable").SelectedIndex = 0);
                // The Mixer taken for an MU120 SDI sensor, picked again, keeps the temperature shown for it.
                config.SetValue(mixer, SensorClass.Sensor.SensorConfig.cfgMU120SDI);
                // Picking the probe, setting Temperature and going back to the mixer must leave
                // Temperature selected, since the mixer now reads as cfgMU120SDI.
                app.OnUi(() =>
                {
                    Box(w2, "sbSensor").SelectedIndex = 0;
                    Box(w2, "sbVariable").SelectedIndex = Box(w2, "sbVariable").Items.IndexOf("Temperature");
                    Box(w2, "sbSensor").SelectedIndex = 1;
                });
                Assert.Equal("Temperature", app.OnUi(() => Find(w2, "sbVariable").Text));
                app.OnUi(() => Tap(Find(w2, "btnExit")));
            }
            finally
            {
                app.OnUi(() =>
                {
                    w1.Hide();
                    w2.Hide();
                    ClassGlobal.System3.Hide();
                    // System3 is enabled again in case the wizard left it disabled.
                    ClassGlobal.System3.Enabled = true;
                });
                // The mixer gets back the configuration value saved before the test.
                config.SetValue(mixer, own);
                Thread.Sleep(1000);
                // The saved ClassDatabase values are put back and SaveSystemSettings writes them,
                // so the database file again holds the setup from before the test.
                ClassDatabase.MainViewCount = (int)db[0];
                ClassDatabase.ActiveSensors = (int[])db[1];
                ClassDatabase.ActiveVariableType = (ClassGlobal.DisplayVariable[])db[2];
                ClassDatabase.ActiveVariableMode = (ClassGlobal.DisplayMode[])db[3];
                ClassDatabase.MainViewStyle = (ClassGlobal.DisplayStyle[])db[4];
                ClassDatabase.GraphLength = (int[])db[5];
                ClassDatabase.GraphHeight = (int[])db[6];
                ClassDatabase.SaveSystemSettings();
                Restore(saved);
            }
        }

        object[] Save()
        {
            // ToArray copies each array, so the test's writes into ClassGlobal's arrays leave the
            // snapshot unchanged; Restore reads the entries in this order.
            return new object[] { ClassGlobal.MainViewCount, ClassGlobal.ActiveSensors.ToArray(), ClassGlobal.ActiveVariableType.ToArray(),
                ClassGlobal.ActiveVariableMode.ToArray(), ClassGlobal.MainViewStyle.ToArray(), ClassGlobal.GraphLength.ToArray(), ClassGlobal.GraphHeight.ToArray() };
        }

        void Restore(object[] s)
        {
            // Views are polled on the comms thread, so they are unassigned only while it is paused.
            SensorComms.CommsPaused = true;
            // The 1.5 s wait lies between setting the pause and changing the views, leaving the
            // comms thread time to see the pause.
            Thread.Sleep(1500);
            app.OnUi(() =>
            {
                // CopyTo writes into ClassGlobal's existing arrays rather than replacing them, so
                // any code holding those arrays sees the restored values.
                ClassGlobal.MainViewCount = (int)s[0];
                ((int[])s[1]).CopyTo(ClassGlobal.ActiveSensors, 0);
                ((ClassGlobal.DisplayVariable[])s[2]).CopyTo(ClassGlobal.ActiveVariableType, 0);
                ((ClassGlobal.DisplayMode[])s[3]).CopyTo(ClassGlobal.ActiveVariableMode, 0);
                ((ClassGlobal.DisplayStyle[])s[4]).CopyTo(ClassGlobal.MainViewStyle, 0);
                ((int[])s[5]).CopyTo(ClassGlobal.GraphLength, 0);
                ((int[])s[6]).CopyTo(ClassGlobal.GraphHeight, 0);
                // SetupControls rebuilds the tiles from the restored arrays, and Show brings back
                // the overview before polling resumes.
                ClassGlobal.Overview.SetupControls();
                ClassGlobal.Overview.Show();
            });
            SensorComms.CommsPaused = false;
        }
    }
}
