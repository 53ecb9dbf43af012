/*
 * Runs the application's system and account screens through the shared App fixture and checks what
 * they change. Each step goes to the UI thread through app.OnUi: it taps controls, types on the
 * numeric or alpha keypad, or answers the custom message box. The test then reads ClassGlobal, the
 * control states, or the settings file read back by Restart. Because every test in the "app"
 * collection shares one running program, each test puts the user level, PINs, language, colours
 * and serial number back in its finally block. Standard error is captured by pointing descriptor 2
 * at a temporary file, and the exit test starts a second copy of the program in its own AppDomain.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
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
    /// User accounts, the system pages (language, date and time, backup, colours), the keypads
    /// and message box, exit from the menu, and the screens' captions (J5 to J9, J26, J27).
    /// </summary>
    [Collection("app")]
    public class SystemTests
    {
        /// <summary>
        /// Fixture shared by the whole collection; every control access goes through its OnUi so it
        /// runs on the thread that owns the forms.
        /// </summary>
        readonly App app;
        public SystemTests(App app) { this.app = app; }

        /// <summary>
        /// Find comes from the static import of Tests.App and looks the control up by name on the
        /// given form.
        /// </summary>
        void Tap(Form form, string name) { app.OnUi(() => App.Tap(Find(form, name))); }

        void Answer(string button)
        {
            // Waits up to 10 s for the box to appear and up to 30 s for it to close after the tap,
            // so a caller can read the result as soon as this returns.
            Assert.True(App.WaitFor(() => app.OnUi(() => ClassGlobal.CustomMessageBox.Visible), 10000), "no message box");
            Tap(ClassGlobal.CustomMessageBox, button);
            Assert.True(App.WaitFor(() => app.OnUi(() => !ClassGlobal.CustomMessageBox.Visible), 30000), "message box stays");
        }

        /// <summary>
        /// Keys are matched by their caption, so they follow the culture; under German the decimal
        /// key reads "," and Key(".") would find nothing. First throws if no key has the caption.
        /// </summary>
        static Control Key(string caption) { return ClassGlobal.Keypad.Controls.OfType<FancyButton>().First(b => b.Text == caption); }

        /// <summary>Taps keys on the numeric keypad by their captions, e.g. "336", then OK.</summary>
        void Keypad(string keys, bool later = false)
        {
            app.OnUi(() => { foreach (char k in keys) App.Tap(Key(k.ToString())); });
            // With later set, OK goes through TapLater. This is for an OK that raises the
            // confirmation box, which the caller then answers with Answer, as in the PIN change.
            if (later) TapLater(Key("OK")); else app.OnUi(() => App.Tap(Key("OK")));
        }

        /// <summary>
        /// Shorthand for reading a value on the UI thread.
        /// </summary>
        T Ui<T>(Func<T> f) { return app.OnUi(f); }

        /// <summary>The settings file read back as a start reads it.</summary>
        void Restart() { app.OnUi(() => ClassDatabase.InitialiseDatabase()); }

        /// <summary>The level set as a log-in sets it, for the pages that follow it here.</summary>
        void As(ClassGlobal.AccessLevel level)
        {
            app.OnUi(() =>
            {
                // Only the menu and the first two system pages are refreshed, so only their
                // buttons reflect the new level.
                ClassGlobal.CurrentUser = level;
                ClassGlobal.Menu.SetupControls();
                ClassGlobal.System1.SetupControls();
                ClassGlobal.System2.SetupControls();
            });
        }

        /// <summary>
        /// These libc calls on file descriptors assume a Unix-like runtime, which the Mono registry
        /// and "/Hard Disk" paths here also assume.
        /// </summary>
        [DllImport("libc")] static extern int dup(int fd);
        [DllImport("libc")] static extern int dup2(int fd, int fd2);
        [DllImport("libc")] static extern int close(int fd);

        /// <summary>What the stand-ins write to standard error while a runs, up to the line wanted.</summary>
        static string StandardError(Action a, string wanted)
        {
            string path = Path.GetTempFileName();
            // FileShare.ReadWrite lets File.ReadAllText read the file while it is still open for
            // writing.
            using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
            {
                // Keeps a copy of the real descriptor 2 so it can be put back afterwards.
                int saved = dup(2);
                // After dup2, whatever is written to descriptor 2 during the action lands in the
                // temporary file.
                dup2((int)file.SafeFileHandle.DangerousGetHandle(), 2);
                try
                {
                    a();
                    // The result of WaitFor is ignored, so after a 10 s timeout the text gathered
                    // so far is still returned and the caller's Assert.Contains shows it.
                    App.WaitFor(() => File.ReadAllText(path).Contains(wanted), 10000);
                }
                finally
                {
                    // Restored in finally so a throwing action does not leave standard error
                    // redirected for the remaining tests.
                    dup2(saved, 2);
                    close(saved);
                }
            }
            // Read again after the stream is disposed, so the text includes everything written
            // after the wait.
            string text = File.ReadAllText(path);
            File.Delete(path);
            return text;
        }

        [Fact]
        public void UserAccountsLogInByPinChangeThePinAndLogOut()
        {
            Form page = ClassGlobal.UserAccounts, menu = ClassGlobal.Menu;
            Tap(menu, "btnUserAccounts");
            try
            {
                // 1234 is not accepted, so the user stays Operator and sensor configuration stays
                // disabled.
                Tap(page, "btnEngineerLogIn");
                Keypad("1234");
                Assert.Equal(ClassGlobal.AccessLevel.Operator, ClassGlobal.CurrentUser);
                Assert.False(Ui(() => Find(menu, "btnSensorConfig").Enabled));

                Tap(page, "btnEngineerLogIn");
                // The PIN is taken from the settings, so the log-in works whatever value is saved.
                Keypad(ClassDatabase.EngineerPIN.ToString());
                Assert.Equal(ClassGlobal.AccessLevel.Engineer, ClassGlobal.CurrentUser);
                Assert.True(Ui(() => Find(menu, "btnSensorConfig").Enabled && Find(menu, "btnCalibrations").Enabled && Find(menu, "btnLogging").Enabled));
                Assert.Equal("Current User : Engineer", Ui(() => Find(page, "lblCurrentUser").Text));

                // A PIN beyond four digits is refused without a question; one within is asked for.
                Tap(page, "btnEngineerEditPIN");
                // Five digits is past the four-digit limit, so no question is asked and the PIN is
                // kept.
                Keypad("10000");
                Assert.False(Ui(() => ClassGlobal.CustomMessageBox.Visible));
                Tap(page, "btnEngineerEditPIN");
                Keypad("4321", true);
                Answer("btnYes");
                // The new PIN is live at once, and the Restart below shows it was written to the
                // settings file too.
                Assert.Equal(4321, ClassGlobal.EngineerPIN);
                Restart();
                Assert.Equal(4321, ClassDatabase.EngineerPIN);

                Tap(page, "btnEngineerLogOut");
                Assert.Equal(ClassGlobal.AccessLevel.Operator, ClassGlobal.CurrentUser);
                Assert.False(Ui(() => Find(menu, "btnSensorConfig").Enabled));

                Tap(page, "btnSupervisorLogIn");
                Keypad(ClassDatabase.SupervisorPIN.ToString());
                Assert.Equal(ClassGlobal.AccessLevel.Supervisor, ClassGlobal.CurrentUser);
                // A supervisor gets sensor configuration but not logging.
                Assert.True(Ui(() => Find(menu, "btnSensorConfig").Enabled && !Find(menu, "btnLogging").Enabled));
                Tap(page, "btnSupervisorLogOut");
                Assert.Equal(ClassGlobal.AccessLevel.Operator, ClassGlobal.CurrentUser);
            }
            finally
            {
                app.OnUi(() =>
                {
                    // Puts back 336 in memory and in the file so later tests and runs start from
                    // the same PIN; the As call below then resets the menu buttons.
                    ClassGlobal.EngineerPIN = ClassDatabase.EngineerPIN = 336;
                    ClassDatabase.SaveSystemSettings();
                    page.Hide();
                });
                As(ClassGlobal.AccessLevel.Operator);
            }
        }

        [Fact]
        public void SystemPageOneShowsTheUnitAndItsLanguageRelabelsTheScreens()
        {
            Form page = ClassGlobal.System1;
            SelectionBox language = (SelectionBox)Find(page, "sbLanguage");
            // The German entry of the language box is found by the caption this resource set gives
            // it, not by a fixed index.
            ResourceManager names = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", typeof(ClassGlobal).Assembly);
            Tap(ClassGlobal.Menu, "btnSystemSetup");
            try
            {
                IPAddress[] own = Dns.GetHostEntry(Dns.GetHostName()).AddressList.Where(a => a.AddressFamily == AddressFamily.InterNetwork).ToArray();
                string address = own.Length == 0 || own.Last().ToString().StartsWith("127.0.0") ? "---" : own.Last().ToString();
                Assert.Equal(new[] { "===", "25000", address }, Ui(() => new[] { Find(page, "lblVersion").Text, Find(page, "lblSerialNoValue").Text, Find(page, "lblIPValue").Text }));
                // The last space-separated word of the button is parsed as a time. It must be
                // within 3 s of the current time, retried for up to 5 s, which shows the clock is
                // running.
                Assert.True(App.WaitFor(() => Math.Abs((DateTime.Parse(Ui(() => Find(page, "btnDateTime").Text).Split(' ').Last()).TimeOfDay - DateTime.Now.TimeOfDay).TotalSeconds) < 3, 5000), "no clock");

                // Setting SelectedIndex on the UI thread runs the box's change handling, which
                // switches the culture.
                app.OnUi(() => language.SelectedIndex = language.Items.IndexOf(names.GetString("CBLanguageDText")));
                Assert.Equal("de-DE", ClassGlobal.Culture.Name);
                // The keypad's decimal key follows the German culture.
                Assert.Contains(",", Ui(() => ClassGlobal.Keypad.Controls.Cast<Control>().Select(c => c.Text).ToArray()));
                Assert.Equal(".", Ui(() => Find(ClassGlobal.DateTimeSetup, "lblSlash1").Text));
                Restart();
                Assert.Equal(ClassGlobal.Language.German, ClassDatabase.SystemLanguage);
            }
            finally
            {
                // Index 0 is English, as the asserts after the finally check.
                app.OnUi(() => language.SelectedIndex = 0);
                // Hides the page on its own thread through Invoke rather than the fixture's
                // helper.
                page.Invoke((Action)page.Hide);
            }
            Assert.Equal("en-GB", ClassGlobal.Culture.Name);
            Restart();
            Assert.Equal(ClassGlobal.Language.English, ClassDatabase.SystemLanguage);
        }

        [Fact]
        public void ChineseWithItsFontLinkInPlaceNeedsNoPowerOff()
        {
            // The registry as the device has it after the power-off that set the font link.
            string registry = Path.Combine(Path.GetTempPath(), "sys-registry");
            // Mono keeps each registry key as a directory with a values.xml file. This builds the
            // fontlink systemlink key with a Tahoma link to SimSun under a private root.
            Directory.CreateDirectory(registry + "/LocalMachine/software/microsoft/fontlink/systemlink");
            File.WriteAllText(registry + "/LocalMachine/software/microsoft/fontlink/systemlink/values.xml", "<values><value name=\"Tahoma\" type=\"string\">\\Windows\\simsun.ac3,NSimSun</value></values>");
            // Set before Chinese is chosen, so the font-link check reads this private registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            SelectionBox language = (SelectionBox)Find(ClassGlobal.System1, "sbLanguage");
            try
            {
                app.OnUi(() => language.SelectedIndex = language.Items.IndexOf("Chinese"));
                Assert.Equal("zh-CN", ClassGlobal.Culture.Name);
                Assert.True(ClassGlobal.ChineseFontEnabled);
                // With the link present the controls keep Tahoma, and no power-off message is
                // asked for.
                Assert.Equal("Tahoma", Ui(() => Find(ClassGlobal.Menu, "btnOverview").Font.OriginalFontName));
            }
            finally
            {
                app.OnUi(() => language.SelectedIndex = 0);
            }
            // Going back to English returns the control font to Arial.
            Assert.Equal("Arial", ClassGlobal.ControlFontName);
        }

        [Fact]
        public void DateAndTimeTypedOnTheKeypadGoToSetLocalTime()
        {
            Form page = ClassGlobal.DateTimeSetup;
            // The private focus handler opens the keypad for a box; invoking it stands for tapping
            // the box.
            MethodInfo tapBox = typeof(DateTimeForm).GetMethod("tbGotFocus", BindingFlags.NonPublic | BindingFlags.Instance);
            // Supervisor level makes the date and time button on the first system page usable.
            As(ClassGlobal.AccessLevel.Supervisor);
            try
            {
                Tap(ClassGlobal.System1, "btnDateTime");
                // The system page's menu button is disabled while the date page is open.
                Assert.True(Ui(() => page.Visible && !Find(ClassGlobal.System1, "btnMenu").Enabled));
                string[] boxes = { "tbHour", "tbMinute", "tbDate", "tbMonth", "tbYear" };
                // Each wrong value is one past its range (hour 24, minute 60, day 32, month 13,
                // year 2101). The right values make 09:05 on 14 March 2030.
                string[] wrong = { "24", "60", "32", "13", "2101" }, right = { "9", "5", "14", "3", "2030" };
                for (int i = 0; i < boxes.Length; i++)
                {
                    string before = Ui(() => int.Parse(Find(page, boxes[i]).Text).ToString());
                    app.OnUi(() => tapBox.Invoke(page, new object[] { Find(page, boxes[i]), EventArgs.Empty }));
                    Keypad(wrong[i]);
                    // A refused entry leaves the box showing its earlier number.
                    Assert.Equal(before, Ui(() => Find(page, boxes[i]).Text));
                    app.OnUi(() => tapBox.Invoke(page, new object[] { Find(page, boxes[i]), EventArgs.Empty }));
                    Keypad(right[i]);
                }
                // The OK handler's SetLocalTime call is seen in its standard error output, so the
                // time is checked without changing the host's clock.
                string said = StandardError(() => Tap(page, "btnOK"), "SetLocalTime");
                Assert.Contains("SetLocalTime: 2030-03-14 09:05:00.000", said);
                // Closing the page re-enables the system page's menu button.
                Assert.True(Ui(() => !page.Visible && Find(ClassGlobal.System1, "btnMenu").Enabled));
            }
            finally
            {
                As(ClassGlobal.AccessLevel.Operator);
                app.OnUi(() => page.Hide());
            }
        }

        [Fact]
        public void SettingsBackedUpAreRestoredByAnEngineerKeepingTheSerialNumber()
        {
            Form page = ClassGlobal.System2;
            // The backup goes to a fixed folder under the database's file name; it is deleted
            // first so Restore starts disabled.
            string backup = "/Hard Disk/HydroView_IV/" + ClassDatabase.DatabaseFileName;
            File.Delete(backup);
            Assert.False(Ui(() => Find(page, "btnRestore").Enabled));
            As(ClassGlobal.AccessLevel.Engineer);
            try
            {
                Tap(page, "btnBackup");
                Assert.True(File.Exists(backup));
                Assert.Equal("Backup complete.", Ui(() => Find(page, "lblMessage").Text));

                // Settings changed since, and the unit's serial number changed too.
                app.OnUi(() =>
                {
                    // Both values now differ from the backup, so a restore shows which of them it
                    // brings back.
                    ClassGlobal.SupervisorPIN = ClassDatabase.SupervisorPIN = 1111;
                    ClassGlobal.SerialNumber = ClassDatabase.SerialNumber = 26000;
                    ClassDatabase.SaveSystemSettings();
                });
                TapLater(Find(page, "btnRestore"));
                // Answering No keeps the current settings, so the PIN stays 1111.
                Answer("btnNo");
                Assert.Equal(1111, ClassGlobal.SupervisorPIN);

                TapLater(Find(page, "btnRestore"));
                Answer("btnYes");
                Assert.True(App.WaitFor(() => Ui(() => Find(page, "lblMessage").Text) == "Database restored.", 30000));
                // The PIN returns to the backed-up 3737 while the serial number stays 26000, so a
                // restore keeps the unit's current serial number.
                Assert.Equal(3737, ClassGlobal.SupervisorPIN);
                Assert.Equal(26000, ClassGlobal.SerialNumber);
                Restart();
                Assert.Equal(new[] { 3737, 26000 }, new[] { ClassDatabase.SupervisorPIN, ClassDatabase.SerialNumber });
            }
            finally
            {
                app.OnUi(() =>
                {
                    // The serial number goes back to the fixture's value and the PIN to 3737, both
                    // saved, so the other tests see the first settings.
                    ClassGlobal.SerialNumber = ClassDatabase.SerialNumber = App.SerialNumber;
                    ClassGlobal.SupervisorPIN = ClassDatabase.SupervisorPIN = 3737;
                    ClassDatabase.SaveSystemSettings();
                });
                As(ClassGlobal.AccessLevel.Operator);
            }
        }

        [Fact]
        public void DarkColourSchemeIsSavedAndRestylesEveryScreen()
        {
            Form page = ClassGlobal.System3;
            // Every screen in the scheme's colour; the summary restyles itself when it is shown.
            Form[] screens = Ui(() => typeof(ClassGlobal).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => typeof(Form).IsAssignableFrom(f.FieldType) && f.Name != "SensorSummary")
                .Select(f => (Form)f.GetValue(null)).Where(f => f.BackColor == ClassGlobal.FormColour).ToArray());
            // Medium is the scheme in use, so its own button is disabled.
            Assert.False(Ui(() => Find(page, "btnMedium").Enabled));
            try
            {
                Tap(page, "btnDark");
                Assert.Equal(Color.DarkGray, ClassGlobal.FormColour);
                // Lists the names of screens that were not restyled, so a failure names them.
                Assert.Empty(Ui(() => screens.Where(f => f.BackColor != Color.DarkGray).Select(f => f.Name).ToArray()));
                Assert.True(Ui(() => !Find(page, "btnDark").Enabled && Find(page, "btnMedium").Enabled));
                Restart();
                // Dark is saved as scheme 3.
                Assert.Equal(3, ClassDatabase.ColourScheme);
            }
            finally
            {
                // Going back to medium in finally restores the Gainsboro background checked below.
                Tap(page, "btnMedium");
            }
            Assert.Equal(Color.Gainsboro, Ui(() => ClassGlobal.Menu.BackColor));
        }

        [Fact]
        public void KeypadsWriteOnOkAndTheMessageBoxReturnsTheAnswer()
        {
            // A free-standing TextBox receives the keypad's value without touching any screen.
            TextBox target = new TextBox { Text = "12" };
            Form sender = ClassGlobal.Menu;
            app.OnUi(() =>
            {
                ClassGlobal.Keypad.Target = target;
                ClassGlobal.Keypad.DecimalVisible = true;
                ClassGlobal.Keypad.PlusMinusVisible = true;
                ClassGlobal.Keypad.Show(sender);
                foreach (string k in new[] { "7", ".", "5", "\u00B1" }) App.Tap(Key(k));
                // The sender form is disabled while the keypad is up.
                Assert.False(Find(sender, "btnOverview").Enabled);
                // Cancel throws away "7.5" and the sign, so the target keeps "12".
                App.Tap(Key("Cancel"));
            });
            Assert.Equal("12", target.Text);
            Assert.True(Ui(() => Find(sender, "btnOverview").Enabled));
            // A quick second tap on a key, which Mono counts as a double click, types it again.
            MouseEventArgs quick = new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0);
            app.OnUi(() =>
            {
                ClassGlobal.Keypad.Target = target;
                ClassGlobal.Keypad.Show(sender);
                App.Tap(Key("7"));
                foreach (string e in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(Control).GetMethod(e, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Key("7"), new object[] { quick });
            });
            // The decimal and sign keys are still shown from the first block. The typed text 7, 7,
            // ".", 5 gives 77.5, the sign key makes it -77.5, and OK replaces the earlier "12".
            Keypad(".5\u00B1");
            Assert.Equal("-77.5", target.Text);

            Form alpha = ClassGlobal.AlphaKeypad;
            app.OnUi(() =>
            {
                ClassGlobal.AlphaKeypad.Target = target;
                ClassGlobal.AlphaKeypad.Show(sender);
                // The alpha keypad adds to the target's text rather than replacing it: "A" on the
                // first page and the same button on the next page, "P", give "-77.5AP".
                foreach (string k in new[] { "btnA", "btnNextPage", "btnA", "btnOK" }) App.Tap(Find(alpha, k));
            });
            Assert.Equal("-77.5AP", target.Text);

            CustomMessageBoxForm box = ClassGlobal.CustomMessageBox;
            DialogResult result = DialogResult.None;
            string answer = null;
            // Show waits for the answer, so it is started on the splash form's thread with
            // BeginInvoke; result is set only when the box closes.
            ClassGlobal.Splash.BeginInvoke((Action)(() => result = box.Show(sender, "Go on?", MessageBoxButtons.YesNo)));
            Answer("btnNo");
            Assert.Equal(DialogResult.No, result);

            // Text-entry form of the box, with "old" as the starting text and the typed text
            // returned through answer.
            ClassGlobal.Splash.BeginInvoke((Action)(() => result = box.Show(sender, "Name?", "old", out answer, false)));
            Assert.True(App.WaitFor(() => Ui(() => box.Visible), 5000));
            app.OnUi(() => Find(box, "tbInput").Text = "new");
            Answer("btnYes");
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("new", answer);

            // The empty item is not offered, so index 1 is "two".
            ClassGlobal.Splash.BeginInvoke((Action)(() => result = box.Show(sender, "Which?", new[] { "one", "", "two" }, out answer)));
            Assert.True(App.WaitFor(() => Ui(() => box.Visible), 5000));
            app.OnUi(() => ((SelectionBox)Find(box, "sbInput")).SelectedIndex = 1);
            Answer("btnYes");
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("two", answer);
            // The sender is enabled again once the box closes.
            Assert.True(Ui(() => Find(sender, "btnOverview").Enabled));
        }

        [Fact]
        public void ScreensSetUpAsAtStartHaveTheirCaptionsFromTheirLanguageSets()
        {
            // The title is checked against the language set's own string, not a fixed text.
            ResourceManager set = new ResourceManager("HydroView_IV.LanguagesFolder.User_Accounts.FrmUserAccounts.LanguageStrings", typeof(ClassGlobal).Assembly);
            Assert.Equal(set.GetString("LblUserAccountsTitleText"), Ui(() => Find(ClassGlobal.UserAccounts, "tbTitle").Text));
            // Controls whose text is filled in at run time are left out.
            string[] filledLater = { "lblMessage", "lblMemoryUse", "btnDateTime", "btnDel", "btnNextPage", "btnPreviousPage", "sbInput", "tbInput", "tbTextEntry" };
            Form[] pages = { ClassGlobal.Menu, ClassGlobal.UserAccounts, ClassGlobal.System1, ClassGlobal.System2, ClassGlobal.System3,
                ClassGlobal.DateTimeSetup, ClassGlobal.Keypad, ClassGlobal.AlphaKeypad, ClassGlobal.CustomMessageBox };
            // Only each form's top-level controls are checked. Unnamed controls and text boxes
            // other than titles are skipped. A control fails when its text is empty or still
            // equals its own name, and it is reported as "Form.Control".
            string[] empty = Ui(() => pages.SelectMany(p => p.Controls.Cast<Control>()
                .Where(c => c.Name != "" && !filledLater.Contains(c.Name) && !(c is TextBox && !c.Name.StartsWith("tbTitle")))
                .Where(c => string.IsNullOrEmpty(c.Text) || c.Text == c.Name).Select(c => p.Name + "." + c.Name)).ToArray());
            Assert.Empty(empty);
        }

        [Fact]
        public void ExitFromTheMenuEndsTheProgramAndStartsTheShell()
        {
            // A program of its own, started as Program.Main starts it, beside the one the other
            // tests share.
            string dir = Path.GetDirectoryName(typeof(App).Assembly.Location);
            // Puts the test tree's explorer folder first on PATH, so the shell started on exit is
            // the one found there.
            Environment.SetEnvironmentVariable("PATH", Path.GetFullPath(Path.Combine(dir, "../../../../stubs/explorer")) + ":" + Environment.GetEnvironmentVariable("PATH"));
            // A separate domain has its own statics, so its ClassGlobal starts from scratch and
            // the shared program is untouched.
            AppDomain domain = AppDomain.CreateDomain("exit", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // Waits until "shell" appears on standard error, then reads the result left by the
                // domain.
                string said = StandardError(() => domain.DoCallBack(ExitRun.Run), "shell");
                Assert.Equal("ended", domain.GetData("result"));
                Assert.Contains("explorer.exe: the device's shell would start here", said);
            }
            finally
            {
                // Unloaded in finally so the second program's threads and statics do not outlive
                // the test.
                AppDomain.Unload(domain);
            }
        }

        static class ExitRun
        {
            public static void Run()
            {
                // The splash form runs its message loop on an STA thread. The thread is a
                // background thread, so it cannot keep the process alive if the exit never ends
                // it.
                Thread ui = new Thread(() => Application.Run(ClassGlobal.Splash)) { IsBackground = true };
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                // Kept when the overview never appears within 60 s.
                string result = "no overview";
                // The overview must exist and be visible, which is read on the splash form's
                // thread through Invoke.
                if (App.WaitFor(() => ClassGlobal.Overview != null && (bool)ClassGlobal.Splash.Invoke((Func<bool>)(() => ClassGlobal.Overview.Visible)), 60000))
                {
                    // BeginInvoke lets this thread go on to wait for the UI thread to end instead
                    // of blocking on the tap.
                    ClassGlobal.Splash.BeginInvoke((Action)(() => App.Tap(ClassGlobal.Menu.Controls["btnExit"])));
                    // "ended" only when the UI thread finishes within 30 s and the private
                    // CommsThread field has been cleared.
                    result = ui.Join(30000) && typeof(ClassGlobal).GetField("CommsThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null) == null ? "ended" : "still running";
                }
                AppDomain.CurrentDomain.SetData("result", result);
            }
        }
    }
}
