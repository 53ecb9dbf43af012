/*
 * Holds the application-wide state shared by every screen: the 16-slot sensor list, four display
 * slots with their variable, mode, style and graph sizes, the colour scheme, the user PINs, the
 * serial number and the current culture. GlobalStart must run once before anything else. It
 * initialises the database, creates each form once, picks culture and font from the stored
 * language, loads the saved settings, asks for a serial number if needed, calls SetupControls on
 * every form and finally starts the sensor and remote communication threads. Splash progress text
 * is updated along the way. SetLanguage, the ReadSensor*Config methods and CheckFlashCommit all
 * use the form fields GlobalStart fills. The delegates at the end each apply one change to a
 * control, in the shape Control.Invoke accepts.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;

using Microsoft.Win32;

using SensorClass;
using HydroLinkProtocol;
using HydroView_IV.Classes;
using System.Globalization;
using System.Drawing;


namespace HydroView_IV
{
	namespace Classes
	{

		#region "Static Class ClassGlobal"
		/// <summary>
		/// Purely static, so every member is one shared copy for the whole process and no instance
		/// is ever created.
		/// </summary>
		internal static class ClassGlobal
		{

			#region "Variables"
			/// <summary>
			/// Created when the class is first touched. GlobalStart writes its progress and version
			/// text into lblMessage and uses tbSerialNumber and btnOK for the serial-number prompt.
			/// </summary>
			public static SplashForm Splash = new SplashForm();
			/// <summary>
			/// Both thread fields stay null until GlobalStart starts them. GlobalStop aborts them
			/// and sets them back to null, so a later GlobalStart creates fresh threads instead of
			/// skipping.
			/// </summary>
			static Thread CommsThread;
			static Thread RemoteCommsThread;

			/// <summary>
			/// GlobalStart loads this straight from the database and so bypasses the range check in
			/// the SerialNumber setter.
			/// </summary>
			static int serialnumber;
			/// <summary>
			/// Index into sensorlist of the sensor being configured. GlobalStart sets it to -1 for
			/// none, and the setter only accepts 0..15 pointing at a non-null slot.
			/// </summary>
			static int configsensor;
            /// <summary>
            /// Cleared at the start of each ReadSensor*Config group and set only after every call
            /// in the group returns. An exception part way through leaves it false.
            /// </summary>
            static bool sensorconfigread = false;
			/// <summary>
			/// Sixteen fixed slots. A null entry is an empty slot, and SensorCount and ConfigSensor
			/// both rely on this.
			/// </summary>
			static SensorClass.Sensor[] sensorlist = new SensorClass.Sensor[16];

			/// <summary>
			/// One entry per display slot, indexed by SensorPosition Primary, Secondary, Third and
			/// Fourth. A value of -1 means no sensor is shown in that slot.
			/// </summary>
			static int[] activesensors = new int[4];
			/// <summary>
			/// These per-slot arrays share the same four-slot indexing as activesensors.
			/// </summary>
			static double[] activevariable = new double[4];
			static bool[] averaging = new bool[4];
			static bool[] datainvalid = new bool[4];
			static ClassGlobal.DisplayVariable[] activevariabletype = new ClassGlobal.DisplayVariable[4];
			static ClassGlobal.DisplayMode[] activevariablemode = new ClassGlobal.DisplayMode[4];
			static ClassGlobal.DisplayStyle[] mainviewstyle = new ClassGlobal.DisplayStyle[4];
			/// <summary>
			/// Replaced wholesale from the database during GlobalStart, so code that grabbed the
			/// old array before then keeps a stale copy.
			/// </summary>
			static int[] graphlength = new int[4];
			/// <summary>
			/// Display slots, the sensor loop's cycle and its retry pause, and the poll interval
			/// of pages that wait for queued requests, in milliseconds.
			/// </summary>
			public const int MAXVIEWS = 4;
			public const int SensorCommsDelay = 1000, WaitSomeTime = 100, SensorProtocolResponseDelay = 500;
			static int[] graphheight = new int[4];
			/// <summary>
			/// Zero until GlobalStart loads it. Through the property only 1, 2 or 4 can be set.
			/// </summary>
			static int mainviewcount = 0;

			/// <summary>
			/// Defaults that apply until the ColourScheme setter runs with a value from 1 to 3.
			/// </summary>
			static Color formcolour = Color.Gainsboro;
			static Color formbeveldarkcolour = Color.DarkGray;
			static Color formbevellightcolour = Color.LightGray;
			static string controlfontname = "Arial";

			/// <summary>
			/// Plain flags that are only stored and returned here. Nothing in this class acts on
			/// them.
			/// </summary>
			static bool ethernetstream;
			static bool ethernetrequest;
			static bool SIM01stream;
			static bool SIM01request;
			static string alarmtext;
            /// <summary>
            /// Set once by GlobalStart from the first line of a version file. It is "===" when no
            /// file exists or reading fails.
            /// </summary>
            static string hydroview_version;
            /// <summary>
            /// Null until GlobalStart or SetLanguage runs.
            /// </summary>
            static System.Globalization.CultureInfo culture;

			/// <summary>
			/// Declared in the order Engineer, Supervisor, Operator, so Engineer has the lowest
			/// underlying value.
			/// </summary>
			public enum AccessLevel
			{
				Engineer,
				Supervisor,
				Operator,
				Admin = Engineer
			}

			/// <summary>
			/// Every start begins as Operator. Nothing here raises the level; only the CurrentUser
			/// setter changes it.
			/// </summary>
			static AccessLevel currentuser = AccessLevel.Operator;

			/// <summary>
			/// Both PINs stay 0 until GlobalStart loads them from the database.
			/// </summary>
			static int supervisorpin = 0;
			static int engineerpin = 0;
            #endregion

            #region "Member Forms" 
            /// <summary>
            /// Each form is created at most once, by GlobalStart's null checks, and then reused.
            /// SetLanguage relies on all of them existing when it re-runs SetupControls.
            /// </summary>
            public static MainForm Overview;
			public static SensorSummaryForm SensorSummary;
			public static DisplayWizard1Form DisplayWizard1;
			public static DisplayWizard2Form DisplayWizard2;
			public static MenuForm Menu;
			public static System1Form System1;
			public static System2Form System2;
			public static System3Form System3;
			public static System4Form System4;
            public static DateTimeForm DateTimeSetup;
			public static SelectSensorForm SelectSensor;
			public static SensorMenuForm SensorMenu;
			public static Sensor0Form Sensor0;
			public static Sensor0aForm Sensor0a;
			public static Sensor0bForm Sensor0b;
			public static Sensor1Form Sensor1;
			public static Sensor1aForm Sensor1a;
			public static Sensor2Form Sensor2;
			public static Sensor2aForm Sensor2a;
			public static Sensor3Form Sensor3;
			public static Sensor3aForm Sensor3a;
			public static Sensor3bForm Sensor3b;
			public static Sensor4Form Sensor4;
			public static Sensor4aForm Sensor4a;
			public static Sensor5Form Sensor5;
			public static Sensor6Form Sensor6;
			public static Sensor7Form Sensor7;
			public static Sensor7aForm Sensor7a;
			public static Sensor7bForm Sensor7b;
            public static Sensor8Form Sensor8;
            public static UserAccountsForm UserAccounts;
            public static LoggingForm Logging;
            public static Logging2Form Logging2;
			public static CalibrationsForm Calibrations;
			public static EditCalibration1Form EditCalibration1;
			public static EditCalibration2Form EditCalibration2;
			public static EditCalibration3Form EditCalibration3;
			public static EditCalPointForm EditCalPoint;
			public static RemoteAverageForm RemoteAveraging;
			public static KeypadForm Keypad;
			public static AlphaKeypadForm AlphaKeypad;
			public static CustomMessageBoxForm CustomMessageBox;
			#endregion


			#region "Public Definitions"
			/// <summary>
			/// The chosen value is stored as ClassDatabase.SystemLanguage and turned into a culture
			/// and control font by GlobalStart and SetLanguage. Chinese and Korean also switch the
			/// font to Tahoma and may change the font-link registry entry.
			/// </summary>
			public enum Language
			{
				English,
				American,
				French,
				German,
				Italian,
				Spanish,
				Dutch,
				Russian,
				Japanese,
				Chinese,
				Vietnamese,
				Korean,
				Polish,
				Swedish
			}

			/// <summary>
			/// Selects which reading a display slot shows. Each of the four slots has its own entry
			/// in activevariabletype.
			/// </summary>
			public enum DisplayVariable
			{
				Moisture,
				Unscaled,
				AvMoisture,
				AvUnscaled,
				AutotrackMoisture,
				AutotrackDeviation,
				Temperature,
				BRIX
			}

			public enum DisplayMode
			{
				ModeF,
				ModeA,
				ModeV,
				ModeE,
				ModeI,
				Legacy
			}

			public enum DisplayStyle
			{
				Numeric,
				Graph
			}

			/// <summary>
			/// Bundles a parameter's name, its Sensor.Parameter type, its value as text and the
			/// control the change came from.
			/// </summary>
			public struct _SensorWriteData
			{
				public string ParamName;
				public SensorClass.Sensor.Parameter ParamType;
				public string ParamValue;
				public Object senderControl;
			}

			/// <summary>
			/// P/Invoke into the Windows CE core library. ColourScheme uses it to change one system
			/// colour.
			/// </summary>
			[DllImport("coredll.dll", EntryPoint = "SetSysColors", SetLastError = true)]
			public static extern bool SetSysColors(int cElements, int[] lpaElements, int[] lpaRgbValues);

			/// <summary>
			/// True only when the OS platform reports WinCE.
			/// </summary>
			public static bool RunningCE
			{
				get { return Environment.OSVersion.Platform == PlatformID.WinCE; }
			}

			/// <summary>
			/// Write-only scheme selector. Values outside 1..3 are ignored and the current colours
			/// stay. Each case sets the form and bevel colours, then passes SetSysColors one
			/// element, COLOR_INACTIVECAPTION combined with SYS_COLOR_INDEX_FLAG, and one ARGB
			/// value. For example, 3 gives a DarkGray form, LightGray and DimGray bevels and a
			/// DimGray inactive caption.
			/// </summary>
			public static int ColourScheme
			{
				set
				{
					const int SYS_COLOR_INDEX_FLAG = 0x40000000;
					const int COLOR_INACTIVECAPTION = 3;

					// Zero, negative or 4 and above skip both the field changes and the system
					// colour call.
					if ((value > 0) && (value < 4))
					{
						switch (value)
						{
							case 1:
								formcolour = Color.WhiteSmoke;
								formbevellightcolour = Color.LightGray;
								formbeveldarkcolour = Color.DarkGray;
								int[] sysElements1 = { COLOR_INACTIVECAPTION | SYS_COLOR_INDEX_FLAG };
								int[] rgbValues1 = { Color.Gray.ToArgb() };
								SetSysColors(1, sysElements1, rgbValues1);
								break;

							// Scheme 2 keeps the Gainsboro form colour of the field defaults but
							// uses Silver and Gray bevels instead of LightGray and DarkGray.
							case 2:
							default:
								formcolour = Color.Gainsboro;
								formbevellightcolour = Color.Silver;
								formbeveldarkcolour = Color.Gray;
								int[] sysElements2 = { COLOR_INACTIVECAPTION | SYS_COLOR_INDEX_FLAG };
								int[] rgbValues2 = { Color.Gray.ToArgb() };
								SetSysColors(1, sysElements2, rgbValues2);
								break;

							case 3:
								formcolour = Color.DarkGray;
								formbevellightcolour = Color.LightGray;
								formbeveldarkcolour = Color.DimGray;
								int[] sysElements3 = { COLOR_INACTIVECAPTION | SYS_COLOR_INDEX_FLAG };
								int[] rgbValues3 = { Color.DimGray.ToArgb() };
								SetSysColors(1, sysElements3, rgbValues3);
								break;
						}
					}
				}
			}

			/// <summary>
			/// Setting this directly changes only the form colour. The bevel colours stay whatever
			/// the last scheme left.
			/// </summary>
			public static Color FormColour
			{
				get { return formcolour; }
				set { formcolour = value; }
			}

			public static Color FormBevelDarkColour
			{
				get { return formbeveldarkcolour; }
			}

			public static Color FormBevelLightColour
			{
				get { return formbevellightcolour; }
			}

			/// <summary>
			/// These button, font and popup colours are fixed and do not follow the colour scheme.
			/// </summary>
			public static Color ButtonColour
			{
				get { return Color.LightSkyBlue; }
			}

			public static Color ButtonPressedColour
			{
				get { return Color.LightCyan; }
			}

			public static Color FunctionButtonColour
			{
				get { return Color.LightGreen; }
			}

			public static Color FunctionButtonPressedColour
			{
				get { return Color.Honeydew; }
			}

			/// <summary>
			/// Only the font name changes with language. The size is always 14.
			/// </summary>
			public static int ControlFontSize
			{
				get { return 14; }
			}

			public static Color ControlFontColour
			{
				get { return Color.Black; }
			}

			public static Color ButtonFontColour
			{
				get { return Color.Black; }
			}

			/// <summary>
			/// Arial by default. GlobalStart and SetLanguage switch it to Tahoma for Chinese and
			/// Korean.
			/// </summary>
			public static string ControlFontName
			{
				get { return controlfontname; }
			}

			public static Color PopupColour
			{
				get { return Color.Orange; }
			}

            public static Color PopupBevelLightColour
			{
				get { return Color.NavajoWhite; }
			}

            public static Color PopupBevelDarkColour
			{
				get { return Color.Chocolate; }
			}

			public static Color HighlightColour
			{
				get { return Color.DarkBlue; }
			}

			/// <summary>
			/// Both page counts are fixed constants.
			/// </summary>
			public static int SensorConfigPageCount
			{
				get { return 15; }
			}

			public static int SystemConfigPageCount
			{
				get { return 4; }
			}

            public static string HydroViewVersion
            {
                get { return hydroview_version; }
            }

			/// <summary>
			/// The setter silently ignores anything outside 1..149999. For example, 0 or 150000
			/// keep the previous number.
			/// </summary>
			public static int SerialNumber
			{
				get { return serialnumber; }
				set
				{
					if ((value > 0) && (value < 150000))
					{
						serialnumber = value;
					}
				}
			}

			/// <summary>
			/// Reads the Tahoma value under the FontLink SystemLink key and reports whether it
			/// mentions NSimSun. This test uses the default comparison, whereas GlobalStart and
			/// SetLanguage ignore case.
			/// </summary>
			public static bool ChineseFontEnabled
			{
				get
				{
					using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Fontlink\\SystemLink", false))
					{
						return !(regKey.GetValue("Tahoma").ToString().IndexOf("NSimSun") == -1);
					}
				}
			}

			/// <summary>
			/// Same registry lookup as ChineseFontEnabled, but it looks for Gulim.
			/// </summary>
			public static bool KoreanFontEnabled
			{
				get
				{
					using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Fontlink\\SystemLink", false))
					{
						return !(regKey.GetValue("Tahoma").ToString().IndexOf("Gulim") == -1);
					}
				}
			}

			public static bool EthernetStream
			{
				get { return ethernetstream; }
				set { ethernetstream = value; }
			}

			public static bool EthernetRequest
			{
				get { return ethernetrequest; }
				set { ethernetrequest = value; }
			}

			public static bool SIM01Stream
			{
				get { return SIM01stream; }
				set { SIM01stream = value; }
			}

			public static bool SIM01Request
			{
				get { return SIM01request; }
				set { SIM01request = value; }
			}

			/// <summary>
			/// The setter swaps in a whole new array. SensorCount and ConfigSensor index up to 15,
			/// so any array assigned here needs at least 16 entries.
			/// </summary>
			public static Sensor[] SensorList
			{
				// Array indexed numerically matches filename
				get { return sensorlist; }

				set { sensorlist = value; }

			}

			/// <summary>
			/// Counts the non-null slots by scanning all 16. For example, sensors in slots 0, 3 and
			/// 7 give 3.
			/// </summary>
			public static int SensorCount
			{
				get
				{
					int sensorcount = 0;
					for (int index = 0; index < 16; index++)
					{
						if (sensorlist[index] != null)
						{
							sensorcount++;
						}
					}
					return sensorcount;
				}
			}

			/// <summary>
			/// Returns the live array, so callers can change slots in place. GlobalStart may
			/// replace the array with the database copy.
			/// </summary>
			public static int[] ActiveSensors
			{
				// unsorted list of displayed sensor filenames
				get { return activesensors; }
			}

			/// <summary>
			/// Out-of-range indices and empty slots are ignored. For example, setting 5 while
			/// sensorlist[5] is null keeps the previous value.
			/// </summary>
			public static int ConfigSensor
			{
				get { return configsensor; }
				set
				{
					if ((value > -1) && (value < 16))
					{
						if (sensorlist[value] != null)
						{
							configsensor = value;
						}
					}
				}
			}

            public static bool SensorConfigRead
            {
                get { return sensorconfigread;  }
            }

			/// <summary>
			/// These properties hand out the live per-slot arrays, and their setters replace the
			/// whole array reference.
			/// </summary>
			public static double[] ActiveVariable
			{
				get { return activevariable; }
				set { activevariable = value; }
			}

			public static bool[] Averaging
			{
				get { return averaging; }
				set { averaging = value; }
			}

			public static bool[] DataInvalid
			{
				get { return datainvalid; }
				set { datainvalid = value; }
			}

			public static ClassGlobal.DisplayVariable[] ActiveVariableType
			{
				get { return activevariabletype; }
				set { activevariabletype = value; }
			}

			public static ClassGlobal.DisplayMode[] ActiveVariableMode
			{
				get { return activevariablemode; }
				set { activevariablemode = value; }
			}

			/// <summary>
			/// Get-only, but the elements can still be written. The arrays themselves are replaced
			/// only by GlobalStart from the database.
			/// </summary>
			public static ClassGlobal.DisplayStyle[] MainViewStyle
			{
				get { return mainviewstyle; }
			}

			public static int[] GraphLength
			{
				get { return graphlength; }
			}

			public static int[] GraphHeight
			{
				get { return graphheight; }
			}

			/// <summary>
			/// Only 1, 2 or 4 views are accepted. For example, 3 is ignored and the old count
			/// stays.
			/// </summary>
			public static int MainViewCount
			{
				get { return mainviewcount; }
				set
				{
					if ((value == 1) || (value == 2) || (value == 4))
					{
						mainviewcount = value;
					}
				}
			}

			public static string AlarmText
			{
				get { return alarmtext; }
				set { alarmtext = value; }
			}

            public static System.Globalization.CultureInfo Culture
            {
                get { return culture; }
            }

			/// <summary>
			/// Unlike the PINs, no check is applied here, so any AccessLevel value is stored.
			/// </summary>
			public static AccessLevel CurrentUser
			{
				get { return currentuser; }
				set { currentuser = value; }
			}

			/// <summary>
			/// Accepts 0..9999 only. For example, 10000 or -1 leaves the stored PIN unchanged.
			/// </summary>
			public static int SupervisorPIN
			{
				get { return supervisorpin; }
				set
				{
					if ((value > -1) && (value < 10000))
					{
						supervisorpin = value;
					}
				}
			}

			public static int EngineerPIN
			{
				get { return engineerpin; }
				set
				{
					if ((value > -1) && (value < 10000))
					{
						engineerpin = value;
					}
				}
			}
			#endregion


			#region "Public Methods"
			/// <summary>
			/// Resolves the device's own host name and walks every address, keeping IPv4 ones. If
			/// several IPv4 addresses exist the last one wins, and if none does it returns an empty
			/// string.
			/// </summary>
			public static string FindMyIPAddress()
			{
				string retval = "";
				IPHostEntry hostEntry=Dns.GetHostEntry((Dns.GetHostName()));
				if (hostEntry.AddressList.Length>0)
				{
					foreach (IPAddress ip in hostEntry.AddressList)
					{
						if(ip.AddressFamily == AddressFamily.InterNetwork)
						{
							retval = ip.ToString();
						}
					}
				}
				return retval;
			}

			/// <summary>
			/// Builds a new search object on every call and searches the serial interface type. It
			/// returns true only if at least one USB device was found.
			/// </summary>
			public static bool FindSIM01()
			{
				HydroLinkProtocol.HydroLink SIM01SearchHL;

				SIM01SearchHL = new HydroLinkProtocol.HydroLink();
				SIM01SearchHL.SearchChannels(HydroLink.IfaceType.Serial);
				
				return SIM01SearchHL.USBDeviceList.Count > 0;

			}

			/// <summary>
			/// Reads every listed sensor form's configuration in order, with SensorConfigRead false
			/// until all succeed. The first exception stops the remaining reads and shows the
			/// message and stack trace. The forms must already exist from GlobalStart.
			/// </summary>
			public static void ReadAllSensorConfig()
			{
				try
				{
                    sensorconfigread = false;
					Sensor0.ReadSensorConfig();
					Sensor0b.ReadSensorConfig();

					Sensor1.ReadSensorConfig();
					Sensor1a.ReadSensorConfig();
					Sensor2.ReadSensorConfig();

					Sensor3.ReadSensorConfig();
					Sensor3a.ReadSensorConfig();
					Sensor3b.ReadSensorConfig();
					Sensor4.ReadSensorConfig();
					Sensor4a.ReadSensorConfig();

					Sensor5.ReadSensorConfig();
					Sensor6.ReadSensorConfig();
                    sensorconfigread = true;
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message+" "+ex.StackTrace,"Tobias (All)");
				}
			}

			/// <summary>
			/// Reads only the Sensor0 and Sensor0b forms, with the same flag and error handling as
			/// ReadAllSensorConfig.
			/// </summary>
			public static void ReadSensorIDConfig()
			{
				try
				{
                    sensorconfigread = false;
					Sensor0.ReadSensorConfig();
					Sensor0b.ReadSensorConfig();
                    sensorconfigread = true;
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message+" "+ex.StackTrace,"Tobias (ID)");
				}
			}

			/// <summary>
			/// Reads the Sensor1, Sensor1a and Sensor2 forms. If one throws, the later forms in the
			/// list are skipped and SensorConfigRead stays false.
			/// </summary>
			public static void ReadSensorIOConfig()
			{
				try
				{
                    sensorconfigread = false;
					Sensor1.ReadSensorConfig();
					Sensor1a.ReadSensorConfig();
					Sensor2.ReadSensorConfig();
                    sensorconfigread = true;
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message+" "+ex.StackTrace,"Tobias (IO)");
				}
			}

			/// <summary>
			/// Reads the Sensor3, Sensor3a, Sensor4 and Sensor4a forms, with the same flag
			/// handling.
			/// </summary>
			public static void ReadSensorSigProcConfig()
			{
				try
				{
                    sensorconfigread = false;
					Sensor3.ReadSensorConfig();
					Sensor3a.ReadSensorConfig();
					Sensor4.ReadSensorConfig();
					Sensor4a.ReadSensorConfig();
                    sensorconfigread = true;
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message+" "+ex.StackTrace,"Tobias (SigProc)");
				}
			}

			/// <summary>
			/// Reads Sensor6 first, then Sensor5, then Sensor3b. This is the reverse of their order
			/// in ReadAllSensorConfig.
			/// </summary>
			public static void ReadSensorFactoryConfig()
			{
				try
				{
                    sensorconfigread = false;
					Sensor6.ReadSensorConfig();
					Sensor5.ReadSensorConfig();
					Sensor3b.ReadSensorConfig();
                    sensorconfigread = true;
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message+" "+ex.StackTrace,"Tobias (Fact)");
				}
			}

			/// <summary>
			/// Runs the startup sequence. The database comes first because language, colours,
			/// display settings, PINs and serial number are all read from it later. Forms must
			/// exist before the language step, which may show CustomMessageBox. Every form is set
			/// up before the threads start.
			/// </summary>
			public static void GlobalStart()
			{
				RegistryKey subKey;
				bool bMustRestart = false;

				// Must run first. Every ClassDatabase property read further down depends on it.
				ClassDatabase.InitialiseDatabase();

                // The storage-card version file takes priority and is tagged CE5. The Program
                // Files one is tagged CE6. A missing or unreadable file gives "===".
                if (File.Exists("\\Storage Card\\HydroView_IV\\Version.txt"))
                {
                    try
                    {
                        using (StreamReader version = new StreamReader("\\Storage Card\\HydroView_IV\\Version.txt"))
                        {
                            hydroview_version = version.ReadLine() + " (CE5)";
                        }
                    }
                    catch
                    {
                        hydroview_version = "===";
                    }
                }
                else if (File.Exists("\\Program Files\\HydroView_IV\\Version.txt"))
                {
                    try
                    {
                        using (StreamReader version = new StreamReader("\\Program Files\\HydroView_IV\\Version.txt"))
                        {
                            hydroview_version = version.ReadLine() + " (CE6)";
                        }
                    }
                    catch
                    {
                        hydroview_version = "===";
                    }
                }
                else
                {
                    hydroview_version = "===";
                }

                // The version is shown briefly before the progress percentages overwrite the same
                // label.
                Splash.lblMessage.Text = hydroview_version;
                Splash.lblMessage.Refresh();

				// Calibrations are initialised before any form is created.
				ClassCalibrations.InitialiseCalibrations();

				// Initialise Form-related variables
				if (Overview == null)
				{
					// Each creation is guarded by a null check, so calling GlobalStart again
					// reuses the existing forms.
					Overview = new MainForm();
				}
                Splash.lblMessage.Text = "17%";
                Splash.lblMessage.Refresh();

				if (DisplayWizard1 == null)
				{
					DisplayWizard1 = new DisplayWizard1Form();
				}
				if (DisplayWizard2 == null)
				{
					DisplayWizard2 = new DisplayWizard2Form();
				}
				if (SensorSummary == null)
				{
					SensorSummary = new SensorSummaryForm();
				}
                Splash.lblMessage.Text = "21%";
                Splash.lblMessage.Refresh();

				if (Menu == null)
				{
					Menu = new MenuForm();
				}
                Splash.lblMessage.Text = "22%";
                Splash.lblMessage.Refresh();

				if (System1 == null)
				{
					System1 = new System1Form();
				}
				if (System2 == null)
				{
					System2 = new System2Form();
				}
				if (System3 == null)
				{
					System3 = new System3Form();
				}
				if (System4 == null)
				{
					System4 = new System4Form();
				}
                if (DateTimeSetup == null)
                {
                    DateTimeSetup = new DateTimeForm();
                }
                Splash.lblMessage.Text = "24%";
                Splash.lblMessage.Refresh();
                // System2.RestoreProgress is only mirrored from here on, because System2 has just
                // been created above.
                System2.RestoreProgress = 24;

				if (SelectSensor == null)
				{
					SelectSensor = new SelectSensorForm();
				}
				if (SensorMenu == null)
				{
					SensorMenu = new SensorMenuForm();
				}
                Splash.lblMessage.Text = "25%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 25;

				if (Sensor0 == null)
				{
					Sensor0 = new Sensor0Form();
				}
				if (Sensor0a == null)
				{
					Sensor0a = new Sensor0aForm();
				}
				if (Sensor0b == null)
				{
					Sensor0b = new Sensor0bForm();
				}
				if (Sensor1 == null)
				{
					Sensor1 = new Sensor1Form();
				}
				if (Sensor1a == null)
				{
					Sensor1a = new Sensor1aForm();
				}
                Splash.lblMessage.Text = "30%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 30;
				if (Sensor2 == null)
				{
					Sensor2 = new Sensor2Form();
				}
				if (Sensor2a == null)
				{
					Sensor2a = new Sensor2aForm();
				}
				if (Sensor3 == null)
				{
					Sensor3 = new Sensor3Form();
				}
				if (Sensor3a == null)
				{
					Sensor3a = new Sensor3aForm();
				}
				if (Sensor3b == null)
				{
					Sensor3b = new Sensor3bForm();
				}
                Splash.lblMessage.Text = "35%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 35;
                if (Sensor4 == null)
				{
					Sensor4 = new Sensor4Form();
				}
				if (Sensor4a == null)
				{
					Sensor4a = new Sensor4aForm();
				}
				if (Sensor5 == null)
				{
					Sensor5 = new Sensor5Form();
				}
				if (Sensor6 == null)
				{
					Sensor6 = new Sensor6Form();
				}
				if (Sensor7 == null)
				{
					Sensor7 = new Sensor7Form();
				}
				if (Sensor7a == null)
				{
					Sensor7a = new Sensor7aForm();
				}
				if (Sensor7b == null)
				{
					Sensor7b = new Sensor7bForm();
				}
                if (Sensor8 == null)
                {
                    Sensor8 = new Sensor8Form();
                }
                Splash.lblMessage.Text = "45%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 45;
                if (UserAccounts == null)
                {
                    UserAccounts = new UserAccountsForm();
                }
                if (Logging == null)
                {
                    Logging = new LoggingForm();
                }
                if (Logging2 == null)
                {
                    Logging2 = new Logging2Form();
                }
                Splash.lblMessage.Text = "48%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 48;

				if (Calibrations == null)
				{
					Calibrations = new CalibrationsForm();
				}
				if (EditCalibration1 == null)
				{
					EditCalibration1 = new EditCalibration1Form();
				}
				if (EditCalibration2 == null)
				{
					EditCalibration2 = new EditCalibration2Form();
				}
				if (EditCalibration3 == null)
				{
					EditCalibration3 = new EditCalibration3Form();
				}
				if (EditCalPoint == null)
				{
					EditCalPoint = new EditCalPointForm();
				}
                Splash.lblMessage.Text = "50%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 50;
                if (RemoteAveraging == null)
				{
					RemoteAveraging = new RemoteAverageForm();
				}
                Splash.lblMessage.Text = "52%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 52;

				if (Keypad == null)
				{
					Keypad = new KeypadForm();
				}
				if (AlphaKeypad == null)
				{
					AlphaKeypad = new AlphaKeypadForm();
				}
				if (CustomMessageBox == null)
				{
					CustomMessageBox = new CustomMessageBoxForm();
				}
                Splash.lblMessage.Text = "56%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 56;
                
                try
                {
                    // Reset to Arial before the switch, so only the Chinese and Korean cases end
                    // up with Tahoma.
                    controlfontname = "Arial";

                    // Several languages here use neutral culture names such as "fr" or "de".
                    // SetLanguage uses region-specific ones such as "fr-FR" for the same
                    // languages.
                    switch (ClassDatabase.SystemLanguage)
                    {
                        case ClassGlobal.Language.English:
                            culture = CultureInfo.CreateSpecificCulture("en-GB");
                            break;
                        case ClassGlobal.Language.American:
                            culture = CultureInfo.CreateSpecificCulture("en-US");
                            break;
                        case ClassGlobal.Language.French:
                            culture = CultureInfo.CreateSpecificCulture("fr");
                            break;
                        case ClassGlobal.Language.German:
                            culture = CultureInfo.CreateSpecificCulture("de");
                            break;
                        case ClassGlobal.Language.Italian:
                            culture = CultureInfo.CreateSpecificCulture("it");
                            break;
                        case ClassGlobal.Language.Spanish:
                            culture = CultureInfo.CreateSpecificCulture("es");
                            break;
                        case ClassGlobal.Language.Dutch:
                            culture = CultureInfo.CreateSpecificCulture("nl");
                            break;
                        case ClassGlobal.Language.Russian:
                            culture = CultureInfo.CreateSpecificCulture("ru");
                            break;
                        case ClassGlobal.Language.Japanese:
                            culture = CultureInfo.CreateSpecificCulture("ja");
                            break;
                        case ClassGlobal.Language.Polish:
                            culture = CultureInfo.CreateSpecificCulture("pl-PL");
                            break;
                        case ClassGlobal.Language.Swedish:
                            culture = CultureInfo.CreateSpecificCulture("sv-SE");
                            break;
                        case ClassGlobal.Language.Chinese:
                            CustomMessageBox.SetupControls(); //in case the message box is to be accessed before Form Load finishes
                            culture = CultureInfo.CreateSpecificCulture("zh-CN");
                            controlfontname = "Tahoma";

                            // Opens the font-link key for writing. If the Tahoma link lacks
                            // NSimSun, ignoring case, it is rewritten and a restart is flagged. If
                            // the link is already present, the registry is left as it is.
                            subKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Fontlink\\SystemLink", true);
                            if (subKey.GetValue("Tahoma").ToString().IndexOf("NSimSun", StringComparison.CurrentCultureIgnoreCase) == -1)
                            {
                                subKey.SetValue("Tahoma", "\\Windows\\simsun.ac3,NSimSun");
                                bMustRestart = true;
                            }
                            subKey.Close();
                            break;
                        case ClassGlobal.Language.Korean:
                            CustomMessageBox.SetupControls(); //in case the message box is to be accessed before Form Load finishes
                            culture = CultureInfo.CreateSpecificCulture("ko-KR");
                            controlfontname = "Tahoma";

                            subKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Fontlink\\SystemLink", true);
                            // Same check as the Chinese case, but it looks for Gulim and writes
                            // the Gulim link.
                            if (subKey.GetValue("Tahoma").ToString().IndexOf("Gulim", StringComparison.CurrentCultureIgnoreCase) == -1)
                            {
                                subKey.SetValue("Tahoma", "\\Windows\\gulim_1_60.ac3,Gulim");
                                bMustRestart = true;
                            }
                            subKey.Close();
                            break;
                        case ClassGlobal.Language.Vietnamese:
                            culture = CultureInfo.CreateSpecificCulture("vi-VN");
                            break;
                        default:
                            culture = CultureInfo.CreateSpecificCulture("en-GB");
                            break;
                    }
                }
                catch
                {
                    // Any exception in the switch, such as failed culture creation or registry
                    // access, ends in en-US with Arial. The default case uses en-GB instead.
                    culture = CultureInfo.CreateSpecificCulture("en-US");
                    controlfontname = "Arial";
                }
                Splash.lblMessage.Text = "57%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 57;

                // After a font-link change, the message asks for power off and the thread then
                // spins forever, so startup never continues past this point.
                if (bMustRestart)
                {
                    CustomMessageBox.Show(System1, "Turn off the Hydro-View to correctly set the language", MessageBoxButtons.OK);
                    while (true) { }
                }

				// Load last displayed sensors
				if (SensorCount > 0)
				{
					// Slots are taken from the database only if some sensor slot is filled.
					// Otherwise all four slots are set to -1.
					activesensors = ClassDatabase.ActiveSensors;
				}
				else
				{
					activesensors[(int)SensorClass.Sensor.SensorPosition.Primary] = -1;
					activesensors[(int)SensorClass.Sensor.SensorPosition.Secondary] = -1;
					activesensors[(int)SensorClass.Sensor.SensorPosition.Third] = -1;
					activesensors[(int)SensorClass.Sensor.SensorPosition.Fourth] = -1;
				}

				// Load colour scheme
				ColourScheme = ClassDatabase.ColourScheme;

				// Load last viewed display modes and mode per sensor
				activevariabletype = ClassDatabase.ActiveVariableType;
				activevariablemode = ClassDatabase.ActiveVariableMode;
				mainviewstyle = ClassDatabase.MainViewStyle;
				graphlength = ClassDatabase.GraphLength;
				graphheight = ClassDatabase.GraphHeight;
                Splash.lblMessage.Text = "58%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 58;
				
                // Load rest of system settings
				mainviewcount = ClassDatabase.MainViewCount;
				supervisorpin = ClassDatabase.SupervisorPIN;
                engineerpin = ClassDatabase.EngineerPIN;
                serialnumber = ClassDatabase.SerialNumber;

                // lblMessage is only hidden at the end of GlobalStart. This means the prompt can
                // only appear while the splash is still in its startup state.
                if ((Splash.lblMessage.Visible))
                {
                    // Accepted range is 20000..150000 inclusive. For example, 19999 or an unset 0
                    // triggers the prompt.
                    if (serialnumber < 20000 || serialnumber > 150000)
                    {
                        Splash.lblMessage.Text = "Enter Unit Serial Number:";
                        Splash.tbSerialNumber.Visible = true;
                        Splash.btnOK.Visible = true;
                        Splash.Refresh();

                        // Wait for SN to be entered
                        while (Splash.btnOK.Visible)
                        {
                            // Pumps messages every 250 ms so the splash stays responsive, until
                            // btnOK is hidden. Then the system settings are saved.
                            Application.DoEvents();
                            Thread.Sleep(250);
                        }
                        ClassDatabase.SaveSystemSettings();
                    }
                }

				// No sensor is selected for configuration after startup. ConfigSensor must be set
				// before anything indexes sensorlist with it.
				configsensor = -1; // Set sensor to be configured to none.

				// Set up control displays
                Splash.lblMessage.Text = "60%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 60;
				// SetupControls runs only after the culture, control font name and colour scheme
				// above have been set.
				Overview.SetupControls();
                DisplayWizard1.SetupControls();
                Splash.lblMessage.Text = "62%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 62;
                Menu.SetupControls();
				SelectSensor.SetupControls();
				SensorMenu.SetupControls();
                Splash.lblMessage.Text = "64%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 64;
                Sensor0.SetupControls();
				Sensor0a.SetupControls();
				Sensor0b.SetupControls();
                Splash.lblMessage.Text = "66%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 66;
                Sensor1.SetupControls();
				Sensor1a.SetupControls();
                Splash.lblMessage.Text = "68%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 68;
                Sensor2.SetupControls();
				Sensor2a.SetupControls();
                Splash.lblMessage.Text = "70%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 70;
				Sensor3.SetupControls();
				Sensor3a.SetupControls();
				Sensor3b.SetupControls();
                Splash.lblMessage.Text = "72%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 72;
				Sensor4.SetupControls();
				Sensor4a.SetupControls();
				Sensor5.SetupControls();
                Splash.lblMessage.Text = "74%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 74;
				Sensor6.SetupControls();
				Sensor7.SetupControls();
                Splash.lblMessage.Text = "76%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 76;
				Sensor7a.SetupControls();
				Sensor7b.SetupControls();
                Sensor8.SetupControls();
                Splash.lblMessage.Text = "78%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 78;

                UserAccounts.SetupControls();
                Splash.lblMessage.Text = "79%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 79;
                Logging.SetupControls();
                Logging2.SetupControls();
                Splash.lblMessage.Text = "81%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 81;

				Calibrations.SetupControls();
				EditCalibration1.SetupControls();
                Splash.lblMessage.Text = "83%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 83;

				EditCalibration2.SetupControls();
				EditCalibration3.SetupControls();
                Splash.lblMessage.Text = "85%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 85;

				RemoteAveraging.SetupControls();
				EditCalPoint.SetupControls();
                Splash.lblMessage.Text = "86%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 86;

				Keypad.SetupControls();
				AlphaKeypad.SetupControls();
                Splash.lblMessage.Text = "88%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 88;

				CustomMessageBox.SetupControls();
				System1.SetupControls();
                Splash.lblMessage.Text = "89%";
                Splash.lblMessage.Refresh();
                System2.RestoreProgress = 89;

				System2.SetupControls();
				System3.SetupControls();
                Splash.lblMessage.Text = "92%";
                Splash.lblMessage.Refresh();

				System4.SetupControls();
                DateTimeSetup.SetupControls();
                Splash.lblMessage.Text = "94%";
                Splash.lblMessage.Refresh();

				// Start communications thread
                if (CommsThread == null)
                {
                    // Threads are started last, after every form is set up. The null checks mean a
                    // running thread is never started twice.
                    CommsThread = new Thread(SensorComms.RunCommunications);
                    CommsThread.Name = "SensorComms";
                    CommsThread.Start();
                }
                Splash.lblMessage.Text = "95%";
                Splash.lblMessage.Refresh();

				if (RemoteCommsThread == null)
				{
					RemoteCommsThread = new Thread(RemoteComms.RunRemoteComms);
					RemoteCommsThread.Name = "RemoteComms";
					RemoteCommsThread.Start();
				}

				// Hiding the label marks startup as finished.
				Splash.lblMessage.Visible = false;
				Splash.Refresh();
			}

			/// <summary>
			/// Aborts both communication threads without waiting for them to finish. Clearing the
			/// fields lets GlobalStart start them again.
			/// </summary>
			public static void GlobalStop()
			{
				if (CommsThread != null)
				{
					CommsThread.Abort();
					CommsThread = null;
				}
				if (RemoteCommsThread != null)
				{
					RemoteCommsThread.Abort();
					RemoteCommsThread = null;
				}
			}

			/// <summary>
			/// Maps the language to a region-specific culture and font, then saves it before any
			/// restart. After power-up, GlobalStart then applies the new language and finds the
			/// font link already in place. Otherwise it rebuilds every form's controls. Note that
			/// GlobalStart uses neutral names such as "fr" for some of the same languages.
			/// </summary>
			public static void SetLanguage(ClassGlobal.Language NewLanguage)
			{
				bool bMustRestart = false;
				// Reset so only Chinese and Korean end up with Tahoma.
				controlfontname = "Arial";
				RegistryKey subKey;

				switch (NewLanguage)
				{
					case ClassGlobal.Language.English:
						culture = CultureInfo.CreateSpecificCulture("en-GB");
						break;
					case ClassGlobal.Language.American:
						culture = CultureInfo.CreateSpecificCulture("en-US");
						break;
					case ClassGlobal.Language.French:
						culture = CultureInfo.CreateSpecificCulture("fr-FR");
						break;
					case ClassGlobal.Language.German:
						culture = CultureInfo.CreateSpecificCulture("de-DE");
						break;
					case ClassGlobal.Language.Italian:
						culture = CultureInfo.CreateSpecificCulture("it-IT");
						break;
					case ClassGlobal.Language.Spanish:
						culture = CultureInfo.CreateSpecificCulture("es-ES");
						break;
					case ClassGlobal.Language.Dutch:
						culture = CultureInfo.CreateSpecificCulture("nl-NL");
						break;
					case ClassGlobal.Language.Russian:
						culture = CultureInfo.CreateSpecificCulture("ru-RU");
						break;
					case ClassGlobal.Language.Japanese:
						culture = CultureInfo.CreateSpecificCulture("ja-JP");
						break;
                    case ClassGlobal.Language.Polish:
                        culture = CultureInfo.CreateSpecificCulture("pl-PL");
                        break;
                    case ClassGlobal.Language.Swedish:
                        culture = CultureInfo.CreateSpecificCulture("sv-SE");
                        break;
					case ClassGlobal.Language.Chinese:
						culture = CultureInfo.CreateSpecificCulture("zh-CN");
						controlfontname = "Tahoma";

						// Opens the link key for writing. The link is rewritten and a restart
						// forced only when NSimSun is absent, ignoring case.
						subKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Fontlink\\SystemLink", true);
						if (subKey.GetValue("Tahoma").ToString().IndexOf("NSimSun", StringComparison.CurrentCultureIgnoreCase) == -1)
						{
							subKey.SetValue("Tahoma", "\\Windows\\simsun.ac3,NSimSun");
							bMustRestart = true;
						}
						subKey.Close();
						break;
					case ClassGlobal.Language.Korean:
						culture = CultureInfo.CreateSpecificCulture("ko-KR");
						controlfontname = "Tahoma";

						subKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Fontlink\\SystemLink", true);
						if (subKey.GetValue("Tahoma").ToString().IndexOf("Gulim", StringComparison.CurrentCultureIgnoreCase) == -1)
						{
							subKey.SetValue("Tahoma", "\\Windows\\gulim_1_60.ac3,Gulim");
							bMustRestart = true;
						}
						subKey.Close();
						break;
					case ClassGlobal.Language.Vietnamese:
						culture = CultureInfo.CreateSpecificCulture("vi-VN");

						break;
					default:
						culture = CultureInfo.CreateSpecificCulture("en-GB");
						break;
				}

				// Saved before the restart check, so the choice survives the power-off that a
				// font-link change requires.
				ClassDatabase.SystemLanguage = NewLanguage;
				ClassDatabase.SaveSystemSettings();

				if (bMustRestart)
				{
					// The thread spins forever after the message and the forms are never rebuilt;
					// the loop keeps the message painted meanwhile.
					CustomMessageBox.Show(System1, "Turn off the Hydro-View to change language");
					while (true) { Application.DoEvents(); }
				}

				// Set up control displays
				Overview.SetupControls();
                DisplayWizard1.SetupControls();
				Menu.SetupControls();
				SelectSensor.SetupControls();
				SensorMenu.SetupControls();
				Sensor0.SetupControls();
				Sensor0a.SetupControls();
				Sensor0b.SetupControls();
				Sensor1.SetupControls();
				Sensor1a.SetupControls();
				Sensor2.SetupControls();
				Sensor2a.SetupControls();
				Sensor3.SetupControls();
				Sensor3a.SetupControls();
				Sensor3b.SetupControls();
				Sensor4.SetupControls();
				Sensor4a.SetupControls();
				Sensor5.SetupControls();
				Sensor6.SetupControls();
				Sensor7.SetupControls();
				Sensor7a.SetupControls();
				Sensor7b.SetupControls();
                Sensor8.SetupControls();
				System1.SetupControls();
				System2.SetupControls();
				System3.SetupControls();
				System4.SetupControls();
                DateTimeSetup.SetupControls();
                UserAccounts.SetupControls();
                Logging.SetupControls();
                Logging2.SetupControls();
				Calibrations.SetupControls();
				EditCalibration1.SetupControls();
				EditCalibration2.SetupControls();
				EditCalibration3.SetupControls();
				RemoteAveraging.SetupControls();
				EditCalPoint.SetupControls();
				Keypad.SetupControls();
				AlphaKeypad.SetupControls();
				CustomMessageBox.SetupControls();
			}

			/// <summary>
			/// When a flash commit is pending, queues a FlashCommit command for the sensor at
			/// configsensor. It then polls every 100 ms, up to 70 times (about 7 s), until the
			/// completed count passes the snapshot. It returns quietly on timeout. configsensor
			/// must point at a valid slot.
			/// </summary>
			public static void CheckFlashCommit()
			{
				if (SensorComms.FlashCommitRequired)
				{
                    // Taken before the request is added, so the wait covers all queued requests
                    // plus the commit. For example, 10 complete and 2 pending gives 12, and the
                    // loop ends once 13 have completed.
                    int cTemp = SensorComms.RequestsComplete + SensorComms.RequestsPending;
                    int timeout = 70;
					Sensor SensorToCommit = SensorList[configsensor];

					SensorComms.AddRequest(SensorToCommit, HydroLink.MessageType.Command,
						Sensor.Parameter.FlashCommit, "");

					while (SensorComms.RequestsComplete < cTemp+1 && timeout > 0)
					{
						System.Threading.Thread.Sleep(100);
						timeout--;
					}
				}
			}

			/// <summary>
			/// Paint handler whose sender must be a Form. It draws a 4-pixel bevel in the popup
			/// colours: dark on the right and bottom, light on the left and top. Each of the four
			/// rings is inset by one pixel.
			/// </summary>
			public static void DrawFormBevel(object sender, System.Windows.Forms.PaintEventArgs e)
			{
				Form tempForm;
				tempForm = (Form)sender;
				Pen penBevelLight = new Pen(PopupBevelLightColour, 1);
				Pen penBevelDark = new Pen(PopupBevelDarkColour, 1);

				int iMaxHeight;

				// Clips the bevel to the screen. For example, Top 200 and Height 400 on a
				// 480-pixel screen gives Bottom 600, so iMaxHeight becomes 280 and the bottom edge
				// sits at the screen edge.
				if (tempForm.Bottom > Screen.PrimaryScreen.Bounds.Height)
				{
					iMaxHeight = Screen.PrimaryScreen.Bounds.Height - tempForm.Top;
				}
				else
				{
					iMaxHeight = (tempForm.Height);
				}

				for (int n = 1; n < 5; n++)
				{
					e.Graphics.DrawLine(penBevelDark, tempForm.Width - n, n - 1, tempForm.Width - n, iMaxHeight - n);
					e.Graphics.DrawLine(penBevelDark, tempForm.Width - n, iMaxHeight - n, n - 1, iMaxHeight - n);
					e.Graphics.DrawLine(penBevelLight, n - 1, iMaxHeight - n, n - 1, n);
					e.Graphics.DrawLine(penBevelLight, n - 1, n - 1, tempForm.Width - n, n - 1);
				}
				penBevelLight.Dispose();
				penBevelDark.Dispose();
			}
			#endregion

			#region "Cross-Thread Delegates & Functions"

            /// <summary>
            /// Delegate signatures that each carry a target control and one new value. The static
            /// instances below bind them to the private helpers.
            /// </summary>
            public delegate void UpdateTextBox(System.Windows.Forms.Control target, string newtext);
            public delegate void UpdateComboBox(System.Windows.Forms.Control target, int newvalue);
			public delegate void EnableControl(System.Windows.Forms.Control target, bool newvalue);
			public delegate void VisibleControl(System.Windows.Forms.Control target, bool newvalue);
			public delegate void SetControl(System.Windows.Forms.Control target, bool newvalue);
			public delegate void SetControlFontSize(System.Windows.Forms.Control target, int newsize);
			public delegate void ListBoxClear(System.Windows.Forms.Control target);
			public delegate void ListBoxAdd(System.Windows.Forms.Control target, string newitem);
			public delegate void TitlePageCount(System.Windows.Forms.Control target, int newcount);


            /// <summary>
            /// Shared instances, so callers pass an existing delegate instead of creating a new one
            /// each time.
            /// </summary>
            public static UpdateTextBox ChangeTextBox = new UpdateTextBox(UpdateTB);
            public static UpdateComboBox ChangeComboBox = new UpdateComboBox(UpdateCB);
			public static EnableControl ChangeControlEnable = new EnableControl(EnableCtl);
			public static VisibleControl ChangeControlVisible = new VisibleControl(VisibleCtl);
			public static SetControl ChangeControlState = new SetControl(SetCtl);
			public static SetControlFontSize ChangeControlFontSize = new SetControlFontSize(FontSizeCtl);
			public static ListBoxClear ClearListBox = new ListBoxClear(ClearLB);
			public static ListBoxAdd AddListBox = new ListBoxAdd(AddLB);
			public static TitlePageCount ChangeTitlePageCount = new TitlePageCount(TitlePC);

            private static void UpdateTB(Control target, string newtext)
            {
                target.Text = newtext;
            }

            /// <summary>
            /// Matches the exact runtime type, so subclasses of these controls are ignored. An
            /// index of -1 is allowed and anything at or beyond Items.Count is skipped. For
            /// example, with 3 items, 3 is ignored and 2 is applied.
            /// </summary>
            private static void UpdateCB(Control target, int newvalue)
            {
                if ((target.GetType() == typeof(System.Windows.Forms.ComboBox)) && (newvalue >= -1) && (newvalue < ((ComboBox)target).Items.Count))
                {
                    ((ComboBox)target).SelectedIndex = newvalue;
                }
                if ((target.GetType() == typeof(CustomControls.SelectionBox)) && (newvalue >= -1) && (newvalue < ((CustomControls.SelectionBox)target).Items.Count))
                {
                    ((CustomControls.SelectionBox)target).SelectedIndex = newvalue;
                }
            }

			private static void EnableCtl(Control target, bool newvalue)
			{
				target.Enabled = newvalue;
			}

			private static void VisibleCtl(Control target, bool newvalue)
			{
				target.Visible = newvalue;
			}

			/// <summary>
			/// Builds a new font that keeps the current name and style and changes only the size.
			/// </summary>
			private static void FontSizeCtl(Control target, int newsize)
			{
				target.Font = new Font(target.Font.Name, newsize, target.Font.Style);
			}

			/// <summary>
			/// Exact type match: IOLight gets OnOff, FancyCheckBox gets Checked, and any other
			/// control is left unchanged.
			/// </summary>
			private static void SetCtl(Control target, bool newvalue)
			{
				if (target.GetType() == typeof(CustomControls.IOLight))
				{
					((CustomControls.IOLight)target).OnOff = newvalue;
				}
				if (target.GetType() == typeof(CustomControls.FancyCheckBox))
				{
					((CustomControls.FancyCheckBox)target).Checked = newvalue;
				}
			}

			/// <summary>
			/// Clears only a plain ListBox or a SelectionBox, matched by exact type. Other controls
			/// are ignored.
			/// </summary>
			private static void ClearLB(Control target)
			{
				if (target.GetType() == typeof(System.Windows.Forms.ListBox))
				{
					((System.Windows.Forms.ListBox)target).Items.Clear();
				}
				if (target.GetType() == typeof(CustomControls.SelectionBox))
				{
					((CustomControls.SelectionBox)target).Items.Clear();
				}
			}

			/// <summary>
			/// Appends the text as a new item, with the same exact-type rule as ClearLB.
			/// </summary>
			private static void AddLB(Control target, string newitem)
			{
				if (target.GetType() == typeof(System.Windows.Forms.ListBox))
				{
					((System.Windows.Forms.ListBox)target).Items.Add(newitem);
				}
				if (target.GetType() == typeof(CustomControls.SelectionBox))
				{
					((CustomControls.SelectionBox)target).Items.Add(newitem);
				}
			}

			/// <summary>
			/// Sets PageCount only when the target is exactly a ucTitleBar.
			/// </summary>
			private static void TitlePC(Control target, int newcount)
			{
				if (target.GetType() == typeof(ucTitleBar))
				{
					((ucTitleBar)target).PageCount = newcount;
				}
			}
			#endregion

        }
		#endregion
	}
}
