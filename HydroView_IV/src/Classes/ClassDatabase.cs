/*
 * Keeps every instrument setting and every calibration in one static DataSet that mirrors a SQL
 * Server Compact file. The rest of the program reads and writes plain values, while this class
 * decides where the file lives and when it is written. InitialiseDatabase must run first: it picks
 * the folder, creates the file, the tables and any missing columns with defaults, then fills the
 * three tables. The settings properties then change row 0 of SystemConfiguration in memory, and
 * the calibration methods change Calibrations and CalibrationPoints rows in memory. Nothing
 * reaches the file until SaveSystemSettings or SaveCalibrations sends the pending row changes
 * through generated commands.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace HydroView_IV.Classes
{
    /// <summary>
    /// Provides access to the Database
    /// </summary>
    static class ClassDatabase
    {
        #region Declarations

        // OBJECTS, VARIABLES & CONSTANTS DECLARATIONS ----------------------------------------------------------

        private static SqlCeConnection DBConnection = new SqlCeConnection();
        /// <summary>
        /// Shared adapter used only by InitialiseDatabase and RestoreCalibrationsFromDB to fill the
        /// dataset. Each of them replaces its SelectCommand before every Fill, so the query it held
        /// last never matters. The two save methods build adapters of their own, since a command
        /// builder is bound to the single adapter and table it is given.
        /// </summary>
        private static SqlCeDataAdapter Adapter = new SqlCeDataAdapter();
        /// <summary>
        /// In-memory copy of the SystemConfiguration, Calibrations and CalibrationPoints tables
        /// that every property and method works on. The row states recorded here (Added, Modified,
        /// Deleted) are what the save methods send to the file. AcceptChanges clears those states,
        /// so a change made before an AcceptChanges call is no longer pending and is never written.
        /// </summary>
        private static DataSet hv04dataset = new DataSet();                                 //Contains collection of datatables, relations, constraints
        /// <summary>
        /// Empty until InitialiseDatabase runs. After that it holds the storage-card folder, the My
        /// Documents folder, or empty for a bare file name. It is joined directly to the file name,
        /// so a non-empty value must end in a backslash, as every literal assigned to it does.
        /// </summary>
        private static string databasepathname = "";                                        //Location of Database
        /// <summary>
        /// Joined to databasepathname to build both the existence check and the DataSource of every
        /// connection string, so changing it changes which file all methods create and open.
        /// </summary>
        private static string databasefilename = "Hydro-View_IV_Database.sdf";              //Name of database file
        /// <summary>
        /// Monitor object taken by InitialiseDatabase, RestoreCalibrationsFromDB,
        /// SaveSystemSettings and SaveCalibrations. Only those four take it. The settings
        /// properties and the read, add, edit and delete calibration methods work on the dataset
        /// without it.
        /// </summary>
        private static object DatabaseLock = new object();
        #endregion

        #region Database properties.
// DATABASE PUBLIC PROPERTIES ------------------------------------------------------

        public static string DatabaseFileName
        {
            get
            {
                // Returns the file name without its folder. Combine it with DatabasePathName for
                // the full path, exactly as the connection strings in this class do.
                return databasefilename;
            }
        }

        /// <summary>
        /// Folder part of the database location, as chosen by the most recent InitialiseDatabase or
        /// RestoreCalibrationsFromDB call.
        /// </summary>
        public static string DatabasePathName
        {
            get
            {
                // Empty before InitialiseDatabase has run. Afterwards it is the folder chosen
                // there, or empty when the file sits beside the application.
                return databasepathname;
            }
        }

        /// <summary>
        /// Stored colour scheme number, read from and written to row 0 of SystemConfiguration. Only
        /// 1 to 3 can be set, and 2 stands in whenever the value cannot be read.
        /// </summary>
        public static int ColourScheme
        {
            get
            {
                try
                {
                    // The cast unboxes the stored object. A DBNull left by a newly added column, a
                    // missing column or a missing row 0 all raise an exception, and the catch
                    // turns that into the default instead of letting it reach the caller.
                    return (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["ColourScheme"];
                }
                catch
                {
                    // This is the same value InitialiseDatabase writes into a new row and into an
                    // added column, so an unreadable setting looks exactly like a fresh one.
                    return 2;      // Colours to relect sunlight
                }
            }
            set
            {
                // Colour scheme Selection field, default setting is 2
                if (value > 0 && value < 4)
                {
                    // Only 1, 2 and 3 are stored. Zero, a negative number, or 4 and above leave
                    // the current value in place with no error or return value to show it. The
                    // write touches memory only and marks row 0 Modified, ready for the next
                    // SaveSystemSettings.
                    hv04dataset.Tables["SystemConfiguration"].Rows[0]["ColourScheme"] = value;
                }
            }
        }

        /// <summary>
        /// Instrument Serial Number
        /// </summary>
        public static int SerialNumber
        {
            get
            {
                try
                {
                    // Same unboxing pattern as ColourScheme. Any failure to read an Int32 returns
                    // 0, which is also the default written for a new row, so a caller cannot tell
                    // an unset number from an unreadable one.
                    return (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["SerialNumber"];
                }
                catch
                {
                    // Zero stands in for both the factory value and a failed read.
                    return 0;
                }
            }
            set
            {
                // Serial Number Selection field, default setting is 0
                if (value > 0 && value < 100000)
                {
                    // Accepts 1 to 99999 only. Because of this the setter can never write 0 back,
                    // even though 0 is the default. Example: setting 12345 stores 12345, while
                    // setting 123456 or 0 keeps whatever number was there before. Memory only
                    // until SaveSystemSettings.
                    hv04dataset.Tables["SystemConfiguration"].Rows[0]["SerialNumber"] = value;
                }
            }
        }

        /// <summary>
        /// Language choice, stored in the file as a small integer code. The getter and the setter
        /// translate between that code and the enum through two mirror-image switches.
        /// </summary>
        public static ClassGlobal.Language SystemLanguage
        {
            get
            {
                // Holds the stored code. The cast in the try unboxes it, and a failed read leaves
                // 0 here, so the switch below yields English.
                int i;
                try
                {
                    i = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["Language"];
                }
                catch
                {
                    i = 0;      // Default language to English
                }

                // Maps codes 0 to 13 onto the enum in a fixed order. The code, not the enum name,
                // is what the file keeps, so this table and the setter's must stay mirror images:
                // swapping two cases here would change the language of every saved instrument. Any
                // other number, for example 14, falls to English.
                switch (i)
                {
                    case 0:
                        return ClassGlobal.Language.English;
                    case 1:
                        return ClassGlobal.Language.American;
                    case 2:
                        return ClassGlobal.Language.French;
                    case 3:
                        return ClassGlobal.Language.German;
                    case 4:
                        return ClassGlobal.Language.Italian;
                    case 5:
                        return ClassGlobal.Language.Spanish;
                    case 6:
                        return ClassGlobal.Language.Dutch;
                    case 7:
                        return ClassGlobal.Language.Russian;
                    case 8:
                        return ClassGlobal.Language.Japanese;
                    case 9:
                        return ClassGlobal.Language.Korean;
                    case 10:
                        return ClassGlobal.Language.Chinese;
                    case 11:
                        return ClassGlobal.Language.Polish;
                    case 12:
                        return ClassGlobal.Language.Swedish;
                    case 13:
                        return ClassGlobal.Language.Vietnamese;
                    default:
                        return ClassGlobal.Language.English;
                }
            }
            set
            {
                // Writes the code that the getter maps back, so reading straight after setting
                // returns the same language. An enum value without a case of its own is stored as
                // 0, which reads back as English. Memory only until SaveSystemSettings.
                switch (value)
                {
                    case ClassGlobal.Language.English:          // English (Metric)
                        hv04dataset.Tables["SystemConfiguration"].Rows[0]["Language"] = 0;
                        break;
                    case ClassGlobal.Language.American:      // English (American)
                        hv04dataset.Tables["SystemConfiguration"].Rows[0]["Language"] = 1;
                        break;
                    case ClassGlobal.Language.French:
                        hv04dataset.Tables["SystemConfiguration"].Rows[0]["Language"] = 2;
                        break;
                    case ClassGlobal.Language.German:
                        hv04dataset.Tables["SystemConfiguration"].Rows[0]["Language"] = 3;
                        break;
                    case ClassGlobal.Language.Italian:
                        hv04dataset.Tables["SystemConfiguration"].Rows[0]["Language"] = 4;
                        break;
                    case ClassGlobal.Language.Spanish:
                        hv04dataset.Tables["SystemConfiguration"].Rows[0]["Language"] = 5;
                        break;
                    case ClassGlobal.Language.Dutch:
                        hv04dataset.Tables["SystemConfiguration"].Rows[0]["Language"] = 6;
                        break;
                    case ClassGlobal.Language.Russian:
                        hv04dataset.Tables["SystemConfiguration"].Rows[0]["Language"] = 7;
                        break;
                    case ClassGlobal.Language.Japanese:
                        hv04dataset.Tables["SystemConfiguration"].Rows[0]["Language"] = 8;
                        break;
                    case ClassGlobal.Language.Korean:
                        hv04dataset.Tables["SystemConfiguration"].Rows[0]["Language"] = 9;
                        break;
                    case ClassGlobal.Language.Chinese:
                        hv04dataset.Tables["SystemConfiguration"].Rows[0]["Language"] = 10;
                        break;
                    case ClassGlobal.Language.Polish:
                        hv04dataset.Tables["SystemConfiguration"].Rows[0]["Language"] = 11;
                        break;
                    case ClassGlobal.Language.Swedish:
                        hv04dataset.Tables["SystemConfiguration"].Rows[0]["Language"] = 12;
                        break;
                    case ClassGlobal.Language.Vietnamese:
                        hv04dataset.Tables["SystemConfiguration"].Rows[0]["Language"] = 13;
                        break;
                    default:
                        hv04dataset.Tables["SystemConfiguration"].Rows[0]["Language"] = 0;
                        break;
                }
            }
        }

        /// <summary>
        /// Four display-variable choices, one per main view, held as integer codes in the columns
        /// ActiveVariableType0 to ActiveVariableType3. The array index matches the column suffix.
        /// </summary>
        public static ClassGlobal.DisplayVariable[] ActiveVariableType
        {
            get
            {
                // Raw stored codes for views 0 to 3. They are translated to the enum after all
                // four have been read.
                int[] i=new int[4];
                ClassGlobal.DisplayVariable[] d = new ClassGlobal.DisplayVariable[4];
                // The four reads share one try. If any of them fails, all four are reset to 0
                // below, including those already read successfully. Example: if only
                // ActiveVariableType3 holds DBNull, views 0 to 2 also report Unscaled.
                try
                {
                    i[0] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableType0"];
                    i[1] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableType1"];
                    i[2] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableType2"];
                    i[3] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableType3"];
                }
                catch
                {
                    // Default setting is 0
                    // Unscaled Variable is selected
                    i[0] = 0;
                    i[1] = 0;
                    i[2] = 0;
                    i[3] = 0; 
                }

                // Translates each code to the enum. Codes 0 to 7 follow the order of the cases,
                // and any other code shows as Unscaled, the same as the default.
                for (int ch = 0; ch < 4; ch++)
                {
                    switch (i[ch])
                    {
                        case 0:
                            d[ch]=ClassGlobal.DisplayVariable.Unscaled;
                            break;
                        case 1:
                            d[ch] = ClassGlobal.DisplayVariable.Moisture;
                            break;
                        case 2:
                            d[ch] = ClassGlobal.DisplayVariable.AvUnscaled;
                            break;
                        case 3:
                            d[ch] = ClassGlobal.DisplayVariable.AvMoisture;
                            break;
                        case 4:
                            d[ch] = ClassGlobal.DisplayVariable.Temperature;
                            break;
                        case 5:
                            d[ch] = ClassGlobal.DisplayVariable.BRIX;
                            break;
                        case 6:
                            d[ch] = ClassGlobal.DisplayVariable.AutotrackMoisture;
                            break;
                        case 7:
                            d[ch] = ClassGlobal.DisplayVariable.AutotrackDeviation;
                            break;
                        default :
                            d[ch]=ClassGlobal.DisplayVariable.Unscaled;
                            break;
                    }
                }
                // A new array is built on every get, so changing an element of the returned array
                // does not change the setting. Assign a whole array back through the setter to
                // store a change.
                return d;
            }
           
            set
            {
                int[] i = new int[4];
                ClassGlobal.DisplayVariable[] d=new ClassGlobal.DisplayVariable[4];
                // The array created on the previous line is replaced here by the caller's array.
                // value must therefore hold at least four elements. A shorter or null array throws
                // out of the setter before any column is written, because the loop reads all four
                // elements before the first write.
                d = value;

                // Inverse of the getter's table. An enum value without a case is stored as 0, so
                // it reads back as Unscaled.
                for (int ch = 0; ch < 4; ch++)
                {
                    switch (d[ch])
                    {
                        case ClassGlobal.DisplayVariable.Unscaled:
                            i[ch]=0;
                            break;
                        case ClassGlobal.DisplayVariable.Moisture:
                            i[ch]=1;
                            break;
                        case ClassGlobal.DisplayVariable.AvUnscaled:
                            i[ch] = 2;
                            break;
                        case ClassGlobal.DisplayVariable.AvMoisture:
                            i[ch] = 3;
                            break;
                        case ClassGlobal.DisplayVariable.Temperature:
                            i[ch] = 4;
                            break;
                        case ClassGlobal.DisplayVariable.BRIX:
                            i[ch] = 5;
                            break;
                        case ClassGlobal.DisplayVariable.AutotrackMoisture:
                            i[ch] = 6;
                            break;
                        case ClassGlobal.DisplayVariable.AutotrackDeviation:
                            i[ch] = 7;
                            break;
                        default:
                            i[ch]=0;
                            break;
                    }
                }

                // All four columns are written only after every element has been translated, so
                // the four views change together or not at all. Row 0 becomes Modified and waits
                // for SaveSystemSettings.
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableType0"] = i[0];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableType1"] = i[1];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableType2"] = i[2];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableType3"] = i[3];
            }

        }

        /// <summary>
        /// Four display modes, one per main view, stored as codes 0 to 5 in ActiveVariableMode0 to
        /// ActiveVariableMode3, with 5 standing for Legacy.
        /// </summary>
        public static ClassGlobal.DisplayMode[] ActiveVariableMode
        {
            get
            {
                // Raw codes for the four views. Each is translated to the enum in the loop below.
                int[] i = new int[4];
                ClassGlobal.DisplayMode[] d = new ClassGlobal.DisplayMode[4];
                // As with the variable types, one failed read among the four resets every view to
                // code 5.
                try
                {
                    i[0] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableMode0"];
                    i[1] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableMode1"];
                    i[2] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableMode2"];
                    i[3] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableMode3"];
                }
                catch
                {
                    // Default Mode is 5
                    // Mode Legacy
                    i[0] = 5;
                    i[1] = 5;
                    i[2] = 5;
                    i[3] = 5;
                }

                // Codes 0 to 4 select ModeF, ModeA, ModeV, ModeE and ModeI. Anything else,
                // including 5, gives Legacy, so Legacy is both the stored default and the
                // fallback. The same order is used for the mode-suffixed columns in
                // ReadCalibration: _F, _A, _V, _E and _I at indices 0 to 4, and the unsuffixed set
                // at 5.
                for (int ch = 0; ch < 4; ch++)
                {
                    switch (i[ch])
                    {
                            case 0:
                            d[ch] = ClassGlobal.DisplayMode.ModeF;
                            break;
                        case 1:
                            d[ch] = ClassGlobal.DisplayMode.ModeA;
                            break;
                        case 2:
                            d[ch] = ClassGlobal.DisplayMode.ModeV;
                            break;
                        case 3:
                            d[ch] = ClassGlobal.DisplayMode.ModeE;
                            break;
                        case 4:
                            d[ch] = ClassGlobal.DisplayMode.ModeI;
                            break;
                        default:
                            d[ch] = ClassGlobal.DisplayMode.Legacy;
                            break;
                    }
                }
                return d;
            }
            set
            {
                int[] i=new int[4];
                ClassGlobal.DisplayMode[] d=new ClassGlobal.DisplayMode[4];
                // The caller's array replaces the one just created. It must hold four elements, or
                // the loop throws before anything is written.
                d = value;

                for(int ch=0; ch<4; ch++)
                {
                    // Legacy and any mode without a case are stored as 5, which matches the
                    // getter's fallback.
                    switch (d[ch])
                    {
                        case ClassGlobal.DisplayMode.ModeF:
                            i[ch] = 0;
                            break;
                        case ClassGlobal.DisplayMode.ModeA:
                            i[ch] = 1;
                            break;
                        case ClassGlobal.DisplayMode.ModeV:
                            i[ch] = 2;
                            break;
                        case ClassGlobal.DisplayMode.ModeE:
                            i[ch] = 3;
                            break;
                        case ClassGlobal.DisplayMode.ModeI:
                            i[ch] = 4;
                            break;
                        default:
                            i[ch] = 5;
                            break;
                    }
                }

                // Written together after translation. Memory only until SaveSystemSettings.
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableMode0"] = i[0];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableMode1"] = i[1];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableMode2"] = i[2];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableMode3"] = i[3];
            }

        }

        /// <summary>
        /// Per-view choice between a numeric readout and a graph, stored as 0 or 1 in
        /// MainViewStyle0 to MainViewStyle3.
        /// </summary>
        public static ClassGlobal.DisplayStyle[] MainViewStyle
        {
            get
            {
                // Stored style codes for views 0 to 3: 0 for numeric, 1 for graph.
                int[] d=new int[4];
                ClassGlobal.DisplayStyle[] dv = new ClassGlobal.DisplayStyle[4];
                // The reads share one try, so one unreadable column makes all four views Numeric.
                try
                {
                    d[0] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["MainViewStyle0"];
                    d[1] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["MainViewStyle1"];
                    d[2] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["MainViewStyle2"];
                    d[3] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["MainViewStyle3"];
                }
                catch
                {
                    // Default setting is 0
                    // Numeric Style is selected
                    d[0] = 0;
                    d[1] = 0;
                    d[2] = 0;
                    d[3] = 0;
                }

                // Any code other than 1 shows as Numeric. For example, a stored 2 reads as Numeric
                // rather than raising an error.
                for (int ch = 0; ch < 4; ch++)
                {
                    switch (d[ch])
                    {
                        case 0:
                            dv[ch] = ClassGlobal.DisplayStyle.Numeric;
                            break;
                        case 1:
                            dv[ch] = ClassGlobal.DisplayStyle.Graph;
                            break;
                        default:
                            dv[ch] = ClassGlobal.DisplayStyle.Numeric;
                            break;
                    }
                }
                // Returns a fresh array on each call. Edits to it are not stored until the whole
                // array is assigned back.
                return dv;
            }

            set
            {
                int[] d=new int[4];
                ClassGlobal.DisplayStyle[] dv=new ClassGlobal.DisplayStyle[4];
                // The caller's array replaces the one just created and must hold four elements.
                dv = value;
                for (int ch = 0; ch < 4; ch++)
                {
                    // Graph stores 1 and everything else stores 0, which mirrors the getter.
                    switch (dv[ch])
                    {
                        case ClassGlobal.DisplayStyle.Numeric:
                            d[ch] = 0;
                            break;
                        case ClassGlobal.DisplayStyle.Graph:
                            d[ch] = 1;
                            break;
                        default:
                            d[ch] = 0;
                            break;
                    }
                }

                // Marks row 0 Modified. The values reach the file only through SaveSystemSettings.
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["MainViewStyle0"] = d[0];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["MainViewStyle1"] = d[1];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["MainViewStyle2"] = d[2];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["MainViewStyle3"] = d[3];
            }

        }

        /// <summary>
        /// Sensor number chosen for each of the four views. Unlike the display properties, the
        /// stored integers are passed through without any mapping or range check.
        /// </summary>
        public static int[] ActiveSensors
        {
            get
            {
                int[] d = new int[4];
                try
                {
                    // Each value is unboxed as Int32. A DBNull or a value of another type throws
                    // into the catch.
                    d[0] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveSensor0"];
                    d[1] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveSensor1"];
                    d[2] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveSensor2"];
                    d[3] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveSensor3"];
                    // Returns from inside the try, so the catch runs only when a read fails. In
                    // that case all four come back as 0, including any that had already been read.
                    return d;
                }
                catch
                {
                    d[0] = 0;
                    d[1] = 0;
                    d[2] = 0;
                    d[3] = 0;
                    return d;
                }
            }
            set
            {
                // Values are stored as given. The array must hold four elements, or the first
                // missing index throws after the earlier columns have already been written.
                // Example: a two-element array updates ActiveSensor0 and ActiveSensor1 and then
                // throws.
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveSensor0"] = value[0];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveSensor1"] = value[1];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveSensor2"] = value[2];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveSensor3"] = value[3];
            }
        }

        /// <summary>
        /// Per-view graph length, stored in GraphLength0 to GraphLength3.
        /// </summary>
        public static int[] GraphLength
        {
            get
            {
                // Raw stored lengths. 3600 stands in when the read fails.
                int[] i = new int[4];
                try
                {
                    i[0] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphLength0"];
                    i[1] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphLength1"];
                    i[2] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphLength2"];
                    i[3] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphLength3"];
                }
                catch
                {
                    // Default time bar is 3600
                    // 3600 Sec = 60 Min
                    i[0] = 3600;
                    i[1] = 3600;
                    i[2] = 3600;
                    i[3] = 3600;
                }
                // A single failed read among the four sets every view to 3600, the same value a
                // new row or an added column receives.
                return i;
            }
            set
            {
                // Stored without validation, so zero or negative lengths are accepted. As with
                // ActiveSensors, a short array throws part-way, leaving the earlier columns
                // already written.
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphLength0"] = value[0];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphLength1"] = value[1];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphLength2"] = value[2];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphLength3"] = value[3];
            }
        }

        /// <summary>
        /// Per-view graph height limit, read from and written to the four height columns of row 0.
        /// </summary>
        public static int[] GraphHeight
        {
            get
            {
                // Raw stored heights. 100 stands in for all four when any read fails.
                int[] i = new int[4];
                try
                {
                    i[0] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphHeight0"];
                    i[1] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphHeight1"];
                    i[2] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphHeight2"];
                    i[3] = (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["Graphheight3"];
                }
                catch
                {
                    // Default Limit bar setting is 100
                    i[0] = 100;
                    i[1] = 100;
                    i[2] = 100;
                    i[3] = 100;
                }
                // A fresh array is returned on every call, so edits to it are not stored.
                return i;
            }
            set
            {
                // Stored without range checks. The array must hold four elements.
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["Graphheight0"] = value[0];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphHeight1"] = value[1];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphHeight2"] = value[2];
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphHeight3"] = value[3];
            }
        }

        /// <summary>
        /// Number of main views in use, as a plain integer in row 0.
        /// </summary>
        public static int  MainViewCount
        {
            get
            {
                try
                {
                    // The stored Int32 is unboxed directly. Any read failure gives 1, the same
                    // value a new row starts with.
                    return (int) hv04dataset.Tables["SystemConfiguration"].Rows[0]["MainViewCount"];
                }
                catch
                {
                    return 1;
                }
            }
            set
            {
                // No range check, so 0, negative numbers or numbers above four are stored and
                // returned unchanged by the getter.
                hv04dataset.Tables["SystemConfiguration"].Rows[0]["MainViewCount"] = value;
            }
        }

        /// <summary>
        /// Supervisor access code, kept as an integer of up to four digits.
        /// </summary>
        public static int SupervisorPIN
        {
            get
            {
                try
                {
                    // Unlike the other properties, a failed read is reported on screen before the
                    // fallback is returned.
                    return (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["SupervisorPIN"];
                }
                catch (Exception e)
                {
                    // The message joins the exception text, the raw stored value and its runtime
                    // type, for example System.DBNull, so the box shows why the unboxing failed.
                    // After the box closes, the getter returns 0.
                    MessageBox.Show(e.Message + "\n\r\n\r" + hv04dataset.Tables["SystemConfiguration"].Rows[0]["SupervisorPIN"].ToString() + "\n\r" + hv04dataset.Tables["SystemConfiguration"].Rows[0]["SupervisorPIN"].GetType().ToString(), "Elsie");
                    return 0;
                }
            }
            set
            {
                // Accepts 0 to 9999, so a code of up to four digits. A negative value or 10000 and
                // above is ignored without notice. The code is held as an int, so leading zeros
                // are not kept: 0042 is stored as 42.
                if (value > -1 && value < 10000)
                {
                    hv04dataset.Tables["SystemConfiguration"].Rows[0]["SupervisorPIN"]=value;
                }
            }
        }

        /// <summary>
        /// Engineer access code, stored and checked in the same way as the supervisor code.
        /// </summary>
        public static int EngineerPIN
        {
            get
            {
                try
                {
                    // Direct unbox of the stored code. On failure a diagnostic box appears and 0
                    // is returned.
                    return (int)hv04dataset.Tables["SystemConfiguration"].Rows[0]["EngineerPIN"];
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message + "\n\r\n\r" + hv04dataset.Tables["SystemConfiguration"].Rows[0]["EngineerPIN"].ToString() + "\n\r" + hv04dataset.Tables["SystemConfiguration"].Rows[0]["EngineerPIN"].GetType().ToString(), "Elouise");
                    return 0;
                }
            }
            set
            {
                // Same 0 to 9999 rule as SupervisorPIN. Other values are ignored.
                if (value > -1 && value < 10000)
                {
                    hv04dataset.Tables["SystemConfiguration"].Rows[0]["EngineerPIN"] =value;
                }
            }
        }

        /// <summary>
        /// Number of rows in the Calibrations table, used as the upper bound for ReadCalibration's
        /// row positions.
        /// </summary>
        public static int CalibrationCount
        {
            get
            {
                // Counts every row in the table, including rows marked Deleted, which stay until
                // the next AcceptChanges. After DeleteCalibration the count therefore drops only
                // once SaveCalibrations has run, and ReadCalibration returns an unfilled
                // calibration for the deleted position.
                return hv04dataset.Tables["Calibrations"].Rows.Count;
            }

        }
        #endregion

// INTERFACE ROUTINES WITH DATABASE ---------------------------------------------------------------------------------------

        public static void InitialiseDatabase()
        {
            // Opens Database, creates database tables (if necessary) and updates
            // data tables and columns (if necessary)
            lock (DatabaseLock)
            {
                // Empties the rows, then removes the tables themselves, so each Fill below
                // rebuilds a table's columns from the file's actual schema. This is what lets the
                // later Columns.Contains checks notice columns that an older file lacks. Calling
                // this method again therefore discards every unsaved change held in memory.
                hv04dataset.Clear();
                hv04dataset.Tables.Clear();

                try
                {
                    // Once an earlier call has settled on the storage card, the search is skipped.
                    // Otherwise the card is looked for again, including on the first call, when
                    // the path is still empty.
                    if (databasepathname!="\\Storage Card\\")
                    {
                        // If initially open in My documents, and card not mounted, loop waits up to 5 secs
                        int nTestCount = 5;
                        // Because of the post-decrement the test sees 5, 4, 3, 2 and 1, so there
                        // are at most five sleeps of 750 ms, 3750 ms in all, before giving up. The
                        // loop stops early as soon as the card folder appears.
                        while ((nTestCount--) > 0 && !System.IO.Directory.Exists("\\Storage Card\\"))
                            System.Threading.Thread.Sleep(750);
                        // Checked once more after the loop, since the loop may have ended because
                        // the card appeared or because the tries ran out.
                        if (System.IO.Directory.Exists("\\Storage Card\\"))
                        {
                            // From now on later calls skip the search block, because the path
                            // already equals the card folder.
                            databasepathname = "\\Storage Card\\";                              // In Windows Mobile, store in Storage Card if inserted
                        }
                        else
                        {
                            // Used when the card is still missing. A card path chosen earlier
                            // never comes back here, because the search block is skipped for it.
                            databasepathname = "\\My Documents\\";      // Else store in My documents
                        }
                    }

                    // Covers a device without the chosen folder, or a card removed since an
                    // earlier call. An empty path makes the file name relative, so the file is
                    // looked for beside the application.
                    if (!System.IO.Directory.Exists(databasepathname))
                    {
                        databasepathname = "";                                              // Otherwise store in the application's folder
                    }

                    // Creates database if needed
                    if (!System.IO.File.Exists(databasepathname + databasefilename))
                    {
                        // CreateDatabase makes a file with no tables. The SELECTs below then fail
                        // on it, and the creation blocks further down add the tables.
                        SqlCeEngine engine = new SqlCeEngine("DataSource=" + databasepathname + databasefilename);
                        engine.CreateDatabase();
                    }

                    // The connection string is rebuilt on every call, so a change of folder takes
                    // effect. A failure to create or open is swallowed by the empty catch, which
                    // leaves the connection closed and skips the fills.
                    DBConnection.ConnectionString = "DataSource=" + databasepathname + databasefilename;
                    DBConnection.Open();
                }
                catch
                {
                }

                try
                {
                    // The fills run only on an open connection. Each Fill creates its table in the
                    // dataset with columns taken from the query: int becomes Int32, float becomes
                    // Double and nvarchar becomes String. A table that is missing from the file
                    // makes its SELECT throw.
                    if (DBConnection.State == System.Data.ConnectionState.Open)
                    {
                        Adapter.SelectCommand = new SqlCeCommand("SELECT * FROM SystemConfiguration", DBConnection);
                        Adapter.Fill(hv04dataset, "SystemConfiguration");

                        // The three fills share one try, so an exception on one skips the fills
                        // after it and leaves those tables absent from the dataset too. The blocks
                        // below treat every absent table as one that needs creating.
                        Adapter.SelectCommand = new SqlCeCommand("SELECT * FROM Calibrations", DBConnection);
                        Adapter.Fill(hv04dataset, "Calibrations");

                        Adapter.SelectCommand = new SqlCeCommand("SELECT * FROM CalibrationPoints", DBConnection);
                        Adapter.Fill(hv04dataset, "CalibrationPoints");
                    }
                }
                catch        
                {
                }
                finally
                {
                    // Closed after filling. The schema steps below reopen it only when they have
                    // something to write.
                    DBConnection.Close();
                }

                try
                {
                    // Creates tables in database if these dont already exist

                    // Create systemconfiguration datatable if it does not exist
                    if (!hv04dataset.Tables.Contains("SystemConfiguration"))
                    {
                        // Adds systemconfiguration datatable
                        hv04dataset.Tables.Add("SystemConfiguration");
                        // The in-memory columns mirror the CREATE TABLE statement below, so row 0
                        // can be read at once without refilling from the file.
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("KeyIndex", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("Language", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("ColourScheme", System.Type.GetType("System.Int32"));
                        // Adds graph view columns
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveVariableType0", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveVariableType1", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveVariableType2", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveVariableType3", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveVariableMode0", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveVariableMode1", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveVariableMode2", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveVariableMode3", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("MainViewStyle0", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("MainViewStyle1", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("MainViewStyle2", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("MainViewStyle3", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveSensor0", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveSensor1", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveSensor2", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveSensor3", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("GraphLength0", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("GraphLength1", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("GraphLength2", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("GraphLength3", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("GraphHeight0", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("Graphheight1", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("GraphHeight2", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("Graphheight3", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("MainViewCount", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("SupervisorPIN", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("EngineerPIN", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["SystemConfiguration"].Columns.Add("SerialNumber", System.Type.GetType("System.Int32"));
                        
                        // Adding dummy Datarow 
                        DataRow dr;
                        // Builds row 0 with the factory defaults in memory. The INSERT further
                        // down writes the same values to the file, and the two must be kept in
                        // step whenever a column is added.
                        dr = hv04dataset.Tables["SystemConfiguration"].NewRow();
                        // KeyIndex is the primary key in the file. SqlCeCommandBuilder needs a key
                        // to generate the update and delete commands that SaveSystemSettings uses
                        // on this row.
                        dr["KeyIndex"] = 1;
                        // Language Selection field, default setting is 0
                        // English Metric is selected
                        dr["Language"] = 0;
                        // Colour scheme Selection field, default setting is 2
                        // Colours to relect sunlight selected
                        dr["ColourScheme"] = 2;
                        // Variable Type Selection field, default setting is 0
                        // Unscaled Variable is selected
                        dr["ActiveVariableType0"] = 0;
                        dr["ActiveVariableType1"] = 0;
                        dr["ActiveVariableType2"] = 0;
                        dr["ActiveVariableType3"] = 0;

                        // Variable Mode Selection field, default setting is 5
                        // Mode Legacy is selected
                        dr["ActiveVariableMode0"] = 5;
                        dr["ActiveVariableMode1"] = 5;
                        dr["ActiveVariableMode2"] = 5;
                        dr["ActiveVariableMode3"] = 5;

                        // Graph Style Selection field, default setting is 0
                        // Numeric Style is selected
                        dr["MainViewStyle0"] = 0;
                        dr["MainViewStyle1"] = 0;
                        dr["MainViewStyle2"] = 0;
                        dr["MainViewStyle3"] = 0;

                        // Sensor Selection field, default setting is 0
                        dr["ActiveSensor0"] = 0;
                        dr["ActiveSensor1"] = 0;
                        dr["ActiveSensor2"] = 0;
                        dr["ActiveSensor3"] = 0;

                        // Default Time Bar setting is 3600
                        // 3600 Sec = 60 Min
                        dr["GraphLength0"] = 3600;
                        dr["GraphLength1"] = 3600;
                        dr["GraphLength2"] = 3600;
                        dr["GraphLength3"] = 3600;

                        // Default Limit bar setting is 100
                        dr["GraphHeight0"] = 100;
                        dr["GraphHeight1"] = 100;
                        dr["GraphHeight2"] = 100;
                        dr["Graphheight3"] = 100;

                        // Default setting for visble is MainView 0 set to visible
                        dr["MainViewCount"] = 1;


                        // Supervisor PIN setting
                        dr["SupervisorPIN"] = 3737;

                        // Engineer PIN setting
                        dr["EngineerPIN"] = 336;      

                        // Serial Number field, default setting is 0
                        dr["SerialNumber"] = 0;

                        // Add this one dummy datarow and save to the database.
                        hv04dataset.Tables["SystemConfiguration"].Rows.Add(dr);

                        // Opened here because the fill step left it closed. It then stays open for
                        // the later steps and is closed in the finally at the end of the method.
                        DBConnection.Open();
                        // Creates the table with KeyIndex as its primary key. The column order
                        // here is the order the positional INSERT below relies on.
                        SqlCeCommand cmd = new SqlCeCommand("CREATE TABLE SystemConfiguration (KeyIndex int PRIMARY KEY, Language int, ColourScheme int, ActiveVariableType0 int, ActiveVariableType1 int, ActiveVariableType2 int, ActiveVariableType3 int, ActiveVariableMode0 int, ActiveVariableMode1 int, ActiveVariableMode2 int, ActiveVariableMode3 int, MainViewStyle0 int, MainViewStyle1 int, MainViewStyle2 int, MainViewStyle3 int, ActiveSensor0 int, ActiveSensor1 int, ActiveSensor2 int, ActiveSensor3 int, GraphLength0 int, GraphLength1 int, GraphLength2 int, GraphLength3 int, GraphHeight0 int, GraphHeight1 int, GraphHeight2 int, GraphHeight3 int, MainViewCount int, SupervisorPIN int, EngineerPIN int, SerialNumber int)", DBConnection);
                        cmd.ExecuteNonQuery();
                        // Positional insert: each value lands in the column at the same position
                        // in the CREATE TABLE list. Reordering either statement would put defaults
                        // into the wrong settings. The in-memory row built above is still Added,
                        // and the AcceptChanges at the end makes it Unchanged, so it is not
                        // inserted a second time.
                        cmd = new SqlCeCommand("INSERT INTO SystemConfiguration VALUES ( 1, 0, 2, 0, 0, 0, 0, 5, 5, 5, 5, 0, 0, 0, 0, 0, 0, 0, 0, 3600, 3600, 3600, 3600, 100, 100, 100, 100, 1, 3737, 0336, 0)", DBConnection);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch
                {
                }

                try
                {
                    // Create Calibration datatable if it does not exist
                    if (!hv04dataset.Tables.Contains("Calibrations"))
                    {
                        // Adds calibration datatable
                        hv04dataset.Tables.Add("Calibrations");
                        // These columns and types match the CREATE TABLE statement below. CalNum
                        // is the key that ties a header row to its points in every calibration
                        // method.
                        hv04dataset.Tables["Calibrations"].Columns.Add("CalNum", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CalName", System.Type.GetType("System.String"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CalGUID", System.Type.GetType("System.String"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("SensorNode", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CalType", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("Tolerance", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CalRules", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CalMode", System.Type.GetType("System.Int32"));
                        // Calibration equation constants
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffA", System.Type.GetType("System.Double"));
                        // Four coefficient sets, A to D, each stored once per mode suffix (_F, _A,
                        // _V, _E, _I) and once without a suffix. ReadCalibration puts the suffixed
                        // values at array indices 0 to 4 and the unsuffixed one at 5.
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffA_F", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffA_A", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffA_V", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffA_E", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffA_I", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffB", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffB_F", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffB_A", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffB_V", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffB_E", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffB_I", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffC", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffC_F", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffC_A", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffC_V", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffC_E", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffC_I", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffD", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffD_F", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffD_A", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffD_V", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffD_E", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["Calibrations"].Columns.Add("CoeffD_I", System.Type.GetType("System.Double"));

                        // Opened only if it is still closed, since the SystemConfiguration step
                        // may have opened it already. Calling Open on an open SqlCeConnection
                        // throws.
                        if (DBConnection.State != System.Data.ConnectionState.Open)
                        {
                            DBConnection.Open();
                        }

                        // CalNum is the primary key. The nvarchar sizes set the lengths the file
                        // can hold for CalName and CalGUID.
                        SqlCeCommand cmd = new SqlCeCommand("CREATE TABLE Calibrations (CalNum int PRIMARY KEY, CalName nvarchar(32), \r\n                    CalGUID nvarchar(40), SensorNode int, CalType int, Tolerance float, CalRules int, CalMode int,\r\n                    CoeffA float, CoeffA_F float, CoeffA_A float, CoeffA_V float, CoeffA_E float, CoeffA_I float, \r\n                    CoeffB float, CoeffB_F float, CoeffB_A float, CoeffB_V float, CoeffB_E float, CoeffB_I float,\r\n                    CoeffC float, CoeffC_F float, CoeffC_A float, CoeffC_V float, CoeffC_E float, CoeffC_I float,\r\n                    CoeffD float, CoeffD_F float, CoeffD_A float, COeffD_V float, CoeffD_E float, CoeffD_I float)", DBConnection);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch(Exception e)
                {
                    // Shows the exception with its stack trace. Execution then continues, so a
                    // failure here does not stop the points table and the column checks below.
                    MessageBox.Show(e.Message+e.StackTrace, "Emma");
                }

                try
                {
                    // Create calibrationpoints datatable if it does not exist
                    if (!hv04dataset.Tables.Contains("CalibrationPoints"))
                    {
                        // Adds calibrationpoints datatable
                        hv04dataset.Tables.Add("CalibrationPoints");
                        // PointNum is the primary key across all calibrations, and CalNum links
                        // each point to its header. The file holds points in one flat table, not
                        // nested under a calibration.
                        hv04dataset.Tables["CalibrationPoints"].Columns.Add("PointNum", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["CalibrationPoints"].Columns.Add("CalNum", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["CalibrationPoints"].Columns.Add("Unscaled", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["CalibrationPoints"].Columns.Add("Unscaled_F", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["CalibrationPoints"].Columns.Add("Unscaled_A", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["CalibrationPoints"].Columns.Add("Unscaled_V", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["CalibrationPoints"].Columns.Add("Unscaled_E", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["CalibrationPoints"].Columns.Add("Unscaled_I", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["CalibrationPoints"].Columns.Add("Moisture", System.Type.GetType("System.Double"));
                        hv04dataset.Tables["CalibrationPoints"].Columns.Add("Include", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["CalibrationPoints"].Columns.Add("TimeStamp", System.Type.GetType("System.Int32"));
                        hv04dataset.Tables["CalibrationPoints"].Columns.Add("Note", System.Type.GetType("System.String"));

                        // Same guard as for Calibrations: open only if no earlier step left the
                        // connection open.
                        if (DBConnection.State != System.Data.ConnectionState.Open)
                        {
                            DBConnection.Open();
                        }
                        // TimeStamp is a signed int in the file, although ReadCalibration converts
                        // it to an unsigned value. Note holds up to 32 characters.
                        SqlCeCommand cmd = new SqlCeCommand("CREATE TABLE CalibrationPoints (PointNum int PRIMARY KEY, CalNum int, \r\n                        Unscaled float, Unscaled_F float, Unscaled_A float, Unscaled_V float, Unscaled_E float, Unscaled_I float, \r\n                        Moisture float, Include int, TimeStamp int, Note nvarchar(32))", DBConnection);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch(Exception e)
                {
                    // A failure is shown, and the column checks below still run.
                    MessageBox.Show(e.Message, "Enid");
                }

                try
                {
                    // Create the systemconfiguration datacolumns if they do not exist
                    try
                    {
                        // From here on, each block checks one column the program expects. A
                        // missing column is added in four places: the DataTable, the file through
                        // ALTER TABLE, the file's existing rows through an UPDATE to the default,
                        // and row 0 in memory. Memory and file then agree once AcceptChanges runs
                        // at the end. Setting Rows[0] needs at least one row.
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("Language"))
                        {
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("Language", System.Type.GetType("System.Int32"));
                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            // ALTER TABLE adds the column as NULL for every existing row. The
                            // UPDATE that follows gives older rows the default; without it the
                            // getter's cast would fail on DBNull and fall back every time.
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD Language int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET Language = 0", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Language Selection field, default setting is 0
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["Language"] = 0;
                        }

                        // ColourScheme is filled with 2 in the file and in row 0, the same default
                        // the getter returns on failure.
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("ColourScheme"))
                        {
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("ColourScheme", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD ColourScheme int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET ColourScheme = 2", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Colour scheme field, default setting is 2
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["ColourScheme"] = 2;
                        }

                        // Create the graph view datacolumns if they do not exist
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("ActiveVariableType0"))
                        {
                            // First of the four per-view variable-type columns. Each view has its
                            // own column and its own block, so a file that has some but not all
                            // four is completed one column at a time.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveVariableType0", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD ActiveVariableType0 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET ActiveVariableType0 = 0", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Variable Type field, default setting is 0
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableType0"] = 0;
                        }
                        // Default 0, which ActiveVariableType reads as Unscaled.
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("ActiveVariableType1"))
                        {
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveVariableType1", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD ActiveVariableType1 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET ActiveVariableType1 = 0", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Variable Type field, default setting is 0
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableType1"] = 0;
                        }
                        // Default 0 again. This block and the next differ from the first only in
                        // the view number.
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("ActiveVariableType2"))
                        {
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveVariableType2", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD ActiveVariableType2 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET ActiveVariableType2 = 0", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Variable Type field, default setting is 0
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableType2"] = 0;
                        }
                        // Last of the variable-type columns, also defaulting to 0.
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("ActiveVariableType3"))
                        {
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveVariableType3", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD ActiveVariableType3 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET ActiveVariableType3 = 0", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Variable Type field, default setting is 0
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableType3"] = 0;
                        }
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("ActiveVariableMode0"))
                        {
                            // The mode columns default to 5, which the ActiveVariableMode getter
                            // reads as Legacy.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveVariableMode0", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD ActiveVariableMode0 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET ActiveVariableMode0 = 5", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Variable Mode Selection field, default setting is 5
                            // Mode Legacy is selected
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableMode0"] = 5;
                        }
                        // View 1 also starts at code 5.
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("ActiveVariableMode1"))
                        {
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveVariableMode1", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD ActiveVariableMode1 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET ActiveVariableMode1 = 5", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Variable Mode Selection field, default setting is 5
                            // Mode Legacy is selected
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableMode1"] = 5;
                        }
                        // View 2 also starts at code 5.
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("ActiveVariableMode2"))
                        {
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveVariableMode2", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD ActiveVariableMode2 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET ActiveVariableMode2 = 5", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Variable Mode Selection field, default setting is 5
                            // Mode Legacy is selected
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableMode2"] = 5;
                        }
                        // View 3 also starts at code 5, so all four views begin in Legacy mode.
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("ActiveVariableMode3"))
                        {
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveVariableMode3", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD ActiveVariableMode3 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET ActiveVariableMode3 = 5", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Variable Mode Selection field, default setting is 5
                            // Mode Legacy is selected
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveVariableMode3"] = 5;
                        }
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("MainViewStyle0"))
                        {
                            // The style columns default to 0, which MainViewStyle reads as
                            // Numeric.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("MainViewStyle0", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD MainViewStyle0 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET MainViewStyle0 = 0", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Graph Style Selection field, default setting is 0
                            // Numeric Style is selected
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["MainViewStyle0"] = 0;
                        }
                        // View 1 starts at 0.
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("MainViewStyle1"))
                        {
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("MainViewStyle1", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD MainViewStyle1 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET MainViewStyle1 = 0", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Graph Style Selection field, default setting is 0
                            // Numeric Style is selected
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["MainViewStyle1"] = 0;
                        }
                        // View 2 starts at 0.
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("MainViewStyle2"))
                        {
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("MainViewStyle2", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD MainViewStyle2 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET MainViewStyle2 = 0", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Graph Style Selection field, default setting is 0
                            // Numeric Style is selected
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["MainViewStyle2"] = 0;
                        }
                        // View 3 starts at 0, so an upgraded file shows every view numerically.
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("MainViewStyle3"))
                        {
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("MainViewStyle3", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD MainViewStyle3 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET MainViewStyle3 = 0", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Graph Style Selection field, default setting is 0
                            // Numeric Style is selected
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["MainViewStyle3"] = 0;
                        }
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("ActiveSensor0"))
                        {
                            // The sensor columns default to 0. ActiveSensors passes this value
                            // through unchanged.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveSensor0", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD ActiveSensor0 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET ActiveSensor0 = 0", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Sensor Selection field, default setting is 0
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveSensor0"] = 0;
                        }
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("ActiveSensor1"))
                        {
                            // View 1 sensor starts at 0.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveSensor1", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD ActiveSensor1 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET ActiveSensor1 = 0", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Sensor Selection field, default setting is 0
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveSensor1"] = 0;
                        }
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("ActiveSensor2"))
                        {
                            // View 2 sensor starts at 0.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveSensor2", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD ActiveSensor2 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET ActiveSensor2 = 0", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Sensor Selection field, default setting is 0
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveSensor2"] = 0;
                        }
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("ActiveSensor3"))
                        {
                            // View 3 sensor starts at 0.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("ActiveSensor3", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD ActiveSensor3 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET ActiveSensor3 = 0", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Sensor Selection field, default setting is 0
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["ActiveSensor3"] = 0;
                        }
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("GraphLength0"))
                        {
                            // The length columns default to 3600, the same value the GraphLength
                            // getter falls back to.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("GraphLength0", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD GraphLength0 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET GraphLength0 = 3600", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Default Time Bar setting is 3600
                            // 3600 Sec = 60 Min
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphLength0"] = 3600;
                        }
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("GraphLength1"))
                        {
                            // View 1 length starts at 3600.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("GraphLength1", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD GraphLength1 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET GraphLength1 = 3600", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Default Time Bar setting is 3600
                            // 3600 Sec = 60 Min
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphLength1"] = 3600;
                        }
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("GraphLength2"))
                        {
                            // View 2 length starts at 3600.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("GraphLength2", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD GraphLength2 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET GraphLength2 = 3600", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Default Time Bar setting is 3600
                            // 3600 Sec = 60 Min
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphLength2"] = 3600;
                        }
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("GraphLength3"))
                        {
                            // View 3 length starts at 3600.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("GraphLength3", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD GraphLength3 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET GraphLength3 = 3600", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Default Time Bar setting is 3600
                            // 3600 Sec = 60 Min
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphLength3"] = 3600;
                        }
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("GraphHeight0"))
                        {
                            // The height columns default to 100, matching the GraphHeight
                            // fallback.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("GraphHeight0", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD GraphHeight0 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET GraphHeight0 = 100", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Default Limit bar setting is 100
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphHeight0"] = 100;
                        }
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("GraphHeight1"))
                        {
                            // View 1 height starts at 100.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("GraphHeight1", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD GraphHeight1 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET GraphHeight1 = 100", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Default Limit bar setting is 100
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphHeight1"] = 100;
                        }
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("GraphHeight2"))
                        {
                            // View 2 height starts at 100.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("GraphHeight2", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD GraphHeight2 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET GraphHeight2 = 100", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Default Limit bar setting is 100
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphHeight2"] = 100;
                        }
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("GraphHeight3"))
                        {
                            // View 3 height starts at 100.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("GraphHeight3", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD GraphHeight3 int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET GraphHeight3 = 100", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Default Limit bar setting is 100
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["GraphHeight3"] = 100;
                        }
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("MainViewCount"))
                        {
                            // MainViewCount defaults to 1 in the file, in row 0 and in the
                            // getter's fallback alike.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("MainViewCount", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD MainViewCount int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET MainViewCount = 1", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Default setting for last graph visible is MainView 0 set to visible
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["MainViewCount"] = 1;
                        }
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("SupervisorPIN"))
                        {
                            // A missing supervisor code column is created with the same default
                            // code used for a new table, in the file and in row 0.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("SupervisorPIN", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD SupervisorPIN int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET SupervisorPIN = 3737", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Default Supervisor PIN
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["SupervisorPIN"] = 3737;
                        }
                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("EngineerPIN"))
                        {
                            // The engineer code column likewise receives the same default as a new
                            // table.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("EngineerPIN", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD EngineerPIN int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET EngineerPIN = 336", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Default Engineer PIN
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["EngineerPIN"] = 336;
                        }

                        if (!hv04dataset.Tables["SystemConfiguration"].Columns.Contains("SerialNumber"))
                        {
                            // SerialNumber defaults to 0, a value the SerialNumber setter itself
                            // cannot store.
                            hv04dataset.Tables["SystemConfiguration"].Columns.Add("SerialNumber", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE SystemConfiguration ADD SerialNumber int", DBConnection);
                            cmd.ExecuteNonQuery();
                            cmd = new SqlCeCommand("UPDATE SystemConfiguration SET SerialNumber = 0", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Serial Number field, default setting is 0
                            hv04dataset.Tables["SystemConfiguration"].Rows[0]["SerialNumber"] = 0;
                        }

                        
                        // Add a default row if the SystemConfiguration table is empty
                        if (hv04dataset.Tables["SystemConfiguration"].Rows.Count<1)
                        {
                            // Reached when the table exists but holds no rows. Every settings
                            // property reads row 0, so without this row their reads would all fail
                            // and fall back.
                            DataRow dr;
                            dr = hv04dataset.Tables["SystemConfiguration"].NewRow();
                            // Same key and defaults as the row built for a new table. The
                            // positional INSERT below writes the same values to the file.
                            dr["KeyIndex"] = 1;
                            // Language Selection field, default setting is 0
                            // English Metric is selected
                            dr["Language"] = 0;
                            // Colour scheme Selection field, default setting is 2
                            // Colours to relect sunlight selected
                            dr["ColourScheme"] = 2;
                            // Variable Type Selection field, default setting is 0
                            // Unscaled Variable is selected
                            dr["ActiveVariableType0"] = 0;
                            dr["ActiveVariableType1"] = 0;
                            dr["ActiveVariableType2"] = 0;
                            dr["ActiveVariableType3"] = 0;

                            // Variable Mode Selection field, default setting is 5
                            // Mode Legacy is selected
                            dr["ActiveVariableMode0"] = 5;
                            dr["ActiveVariableMode1"] = 5;
                            dr["ActiveVariableMode2"] = 5;
                            dr["ActiveVariableMode3"] = 5;

                            // Graph Style Selection field, default setting is 0
                            // Numeric Style is selected
                            dr["MainViewStyle0"] = 0;
                            dr["MainViewStyle1"] = 0;
                            dr["MainViewStyle2"] = 0;
                            dr["MainViewStyle3"] = 0;

                            // Sensor Selection field, default setting is 0
                            dr["ActiveSensor0"] = 0;
                            dr["ActiveSensor1"] = 0;
                            dr["ActiveSensor2"] = 0;
                            dr["ActiveSensor3"] = 0;

                            // Default Time Bar setting is 3600
                            // 3600 Sec = 60 Min
                            dr["GraphLength0"] = 3600;
                            dr["GraphLength1"] = 3600;
                            dr["GraphLength2"] = 3600;
                            dr["GraphLength3"] = 3600;

                            // Default Limit bar setting is 100
                            dr["GraphHeight0"] = 100;
                            dr["GraphHeight1"] = 100;
                            dr["GraphHeight2"] = 100;
                            dr["GraphHeight3"] = 100;

                            // Default setting for last graph visible is MainView 0 set to visible
                            dr["MainViewCount"] = 1;
                            
                            // Default Supervisor PIN
                            dr["SupervisorPIN"] = 3737;
                            
                            // Default Engineer PIN
                            dr["EngineerPIN"] = 336; 
                            
                            // Serial Number field, default setting is 0
                            dr["SerialNumber"] = 0;

                            // Added to memory now and written to the file just below. The
                            // AcceptChanges at the end turns the Added state into Unchanged, so
                            // SaveSystemSettings does not insert the row again.
                            hv04dataset.Tables["SystemConfiguration"].Rows.Add(dr);

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("INSERT INTO SystemConfiguration VALUES ( 1, 0, 2, 0, 0, 0, 0, 5, 5, 5, 5, 0, 0, 0, 0, 0, 0, 0, 0, 3600, 3600, 3600, 3600, 100, 100, 100, 100, 1, 3737, 0336, 0)", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Closed here. Later blocks reopen the connection when they need it,
                            // and each reopen is guarded by a state check.
                            DBConnection.Close();
                        }
                        // End Systemconfiguration Table Update

                        // Start Calibrations Table Update
                        // Check if updates neccesary to Change references in Calibration table
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CalNum"))
                        {
                            hv04dataset.Tables["Calibrations"].Columns.Add("CalNum", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CalNum int PRIMARY KEY", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Existing rows are numbered by position in memory. With three rows,
                            // for example, CalNum becomes 0, 1 and 2.
                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CalNum"] = i;
                            }
                        }

                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CalName"))
                        {
                            hv04dataset.Tables["Calibrations"].Columns.Add("CalName", System.Type.GetType("System.String"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CalName nvarchar(32)", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Existing calibrations get an empty name in memory.
                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CalName"] = "";
                            }
                        }

                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CalGUID"))
                        {
                            hv04dataset.Tables["Calibrations"].Columns.Add("CalGUID", System.Type.GetType("System.String"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CalGUID nvarchar(40)", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Existing rows receive a fixed placeholder GUID string, in memory
                            // here and in the file through the UPDATE below.
                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CalGUID"] = "########-####-####-####-############";
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CalGUID = '########-####-####-####-############'", DBConnection);
                            cmd.ExecuteNonQuery();

                        }


                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("SensorNode"))
                        {
                            hv04dataset.Tables["Calibrations"].Columns.Add("SensorNode", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD SensorNode int", DBConnection);
                            cmd.ExecuteNonQuery();

                            // SensorNode starts at 0 for existing calibrations in memory, the same
                            // value ReadCalibration uses when the stored value is not an Int32.
                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["SensorNode"] = 0;
                            }
                        }

                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CalType"))
                        {
                            hv04dataset.Tables["Calibrations"].Columns.Add("CalType", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD Caltype int", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["Caltype"] = 0;
                            }
                        }

                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("Tolerance"))
                        {
                            hv04dataset.Tables["Calibrations"].Columns.Add("Tolerance", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD Tolerance float", DBConnection);
                            cmd.ExecuteNonQuery();

                            // Tolerance starts at 0.5 in memory, the same value ReadCalibration
                            // uses when the stored value is not a double.
                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["Tolerance"] = 0.5;
                            }
                        }


                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CalRules"))
                        {
                            hv04dataset.Tables["Calibrations"].Columns.Add("CalRules", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CalRules int", DBConnection);
                            cmd.ExecuteNonQuery();

                            // CalRules starts at 0 in memory, matching ReadCalibration's fallback.
                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CalRules"] = 0;
                            }
                        }

                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CalMode"))
                        {
                            hv04dataset.Tables["Calibrations"].Columns.Add("CalMode", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CalMode int", DBConnection);
                            cmd.ExecuteNonQuery();

                            // CalMode is set to 5 in memory and in the file. This is the code
                            // ActiveVariableMode treats as Legacy, and ReadCalibration's fallback.
                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CalMode"] = 5;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CalMode = 5", DBConnection);
                            cmd.ExecuteNonQuery();

                        }

                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffA"))
                        {
                            // Unsuffixed CoeffA, read into index 5 by ReadCalibration.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffA", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffA float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffA"] = 0;
                            }

                            // Every coefficient column is added as NULL and then set to 0 in both
                            // memory and file, so ReadCalibration finds a double rather than
                            // DBNull. The four unsuffixed coefficients are converted there without
                            // a type check, so DBNull in them would end the read in its catch.
                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffA = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffA_F"))
                        {
                            // F-suffixed CoeffA, which ReadCalibration reads into index 0.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffA_F", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffA_F float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffA_F"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffA_F = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffA_A"))
                        {
                            // A-suffixed CoeffA, index 1.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffA_A", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffA_A float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffA_A"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffA_A = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffA_V"))
                        {
                            // V-suffixed CoeffA, index 2.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffA_V", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffA_V float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffA_V"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffA_V = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffA_E"))
                        {
                            // E-suffixed CoeffA, index 3.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffA_E", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffA_E float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffA_E"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffA_E = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffA_I"))
                        {
                            // I-suffixed CoeffA, index 4.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffA_I", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffA_I float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffA_I"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffA_I = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffB"))
                        {
                            // Unsuffixed CoeffB, index 5. The B, C and D groups repeat the A
                            // pattern column by column.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffB", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffB float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffB"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffB = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffB_F"))
                        {
                            // CoeffB for F, index 0.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffB_F", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffB_F float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffB_F"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffB_F = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffB_A"))
                        {
                            // CoeffB for A, index 1.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffB_A", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffB_A float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffB_A"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffB_A = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffB_V"))
                        {
                            // CoeffB for V, index 2.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffB_V", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffB_V float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffB_V"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffB_V = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffB_E"))
                        {
                            // CoeffB for E, index 3.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffB_E", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffB_E float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffB_E"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffB_E = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffB_I"))
                        {
                            // CoeffB for I, index 4.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffB_I", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffB_I float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffB_I"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffB_I = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffC"))
                        {
                            // Unsuffixed CoeffC, index 5.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffC", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffC float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffC"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffC = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffC_F"))
                        {
                            // CoeffC for F, index 0.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffC_F", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffC_F float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffC_F"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffC_F = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffC_A"))
                        {
                            // CoeffC for A, index 1.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffC_A", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffC_A float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffC_A"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffC_A = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffC_V"))
                        {
                            // CoeffC for V, index 2.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffC_V", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffC_V float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffC_V"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffC_V = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffC_E"))
                        {
                            // CoeffC for E, index 3.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffC_E", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffC_E float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffC_E"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffC_E = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffC_I"))
                        {
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffC_I", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffC_I float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffC_I = 0", DBConnection);
                                cmd.ExecuteNonQuery();

                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffC_I"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffC_I = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffD"))
                        {
                            // Unsuffixed CoeffD, index 5, the last unsuffixed coefficient
                            // ReadCalibration converts without a type check.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffD", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffD float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffD"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffD = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffD_F"))
                        {
                            // CoeffD for F, index 0.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffD_F", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffD_F float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffD_F"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffD_F = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffD_A"))
                        {
                            // CoeffD for A, index 1.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffD_A", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffD_A float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffD_A"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffD_A = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffD_V"))
                        {
                            // CoeffD for V, index 2.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffD_V", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffD_V float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffD_V"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffD_V = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffD_E"))
                        {
                            // CoeffD for E, index 3.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffD_E", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffD_E float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffD_E"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffD_E = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["Calibrations"].Columns.Contains("CoeffD_I"))
                        {
                            // CoeffD for I, index 4, the last coefficient column checked.
                            hv04dataset.Tables["Calibrations"].Columns.Add("CoeffD_I", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE Calibrations ADD CoeffD_I float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["Calibrations"].Rows[i]["CoeffD_I"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE Calibrations SET CoeffD_I = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }

                        // Finished Calibrations Table Update

                        // Start CalibrationPoints Table Update
                        // Check if updates neccesary to Change references in CalibrationPoints table
                        if (!hv04dataset.Tables["CalibrationPoints"].Columns.Contains("CalNum"))
                        {
                            // Every existing point gets CalNum 0 in memory, so it is read as part
                            // of whichever calibration has number 0.
                            hv04dataset.Tables["CalibrationPoints"].Columns.Add("CalNum", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE CalibrationPoints ADD CalNum int", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["CalibrationPoints"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["CalibrationPoints"].Rows[i]["CalNum"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE CalibrationPoints SET CalNum = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["CalibrationPoints"].Columns.Contains("Unscaled"))
                        {
                            // Unscaled is set to 0 in memory and in the file. ReadCalibration
                            // converts this value into index 5 without a type check, so DBNull
                            // here would end the read in its catch.
                            hv04dataset.Tables["CalibrationPoints"].Columns.Add("Unscaled", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE CalibrationPoints ADD Unscaled float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["CalibrationPoints"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["CalibrationPoints"].Rows[i]["Unscaled"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE CalibrationPoints SET Unscaled = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["CalibrationPoints"].Columns.Contains("Unscaled_F"))
                        {
                            // F-suffixed unscaled value, read into index 0 of the point's array.
                            hv04dataset.Tables["CalibrationPoints"].Columns.Add("Unscaled_F", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE CalibrationPoints ADD Unscaled_F float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["CalibrationPoints"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["CalibrationPoints"].Rows[i]["Unscaled_F"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE CalibrationPoints SET Unscaled_F = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["CalibrationPoints"].Columns.Contains("Unscaled_A"))
                        {
                            // A-suffixed unscaled value, index 1.
                            hv04dataset.Tables["CalibrationPoints"].Columns.Add("Unscaled_A", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE CalibrationPoints ADD Unscaled_A float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["CalibrationPoints"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["CalibrationPoints"].Rows[i]["Unscaled_A"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE CalibrationPoints SET Unscaled_A = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["CalibrationPoints"].Columns.Contains("Unscaled_V"))
                        {
                            // V-suffixed unscaled value, index 2.
                            hv04dataset.Tables["CalibrationPoints"].Columns.Add("Unscaled_V", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE CalibrationPoints ADD Unscaled_V float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["CalibrationPoints"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["CalibrationPoints"].Rows[i]["Unscaled_V"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE CalibrationPoints SET Unscaled_V = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["CalibrationPoints"].Columns.Contains("Unscaled_E"))
                        {
                            // E-suffixed unscaled value, index 3.
                            hv04dataset.Tables["CalibrationPoints"].Columns.Add("Unscaled_E", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE CalibrationPoints ADD Unscaled_E float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["CalibrationPoints"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["CalibrationPoints"].Rows[i]["Unscaled_E"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE CalibrationPoints SET Unscaled_E = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["CalibrationPoints"].Columns.Contains("Unscaled_I"))
                        {
                            // I-suffixed unscaled value, index 4.
                            hv04dataset.Tables["CalibrationPoints"].Columns.Add("Unscaled_I", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE CalibrationPoints ADD Unscaled_I float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["CalibrationPoints"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["CalibrationPoints"].Rows[i]["Unscaled_I"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE CalibrationPoints SET Unscaled_I = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["CalibrationPoints"].Columns.Contains("Moisture"))
                        {
                            // Existing points get Moisture 0 in memory. ReadCalibration converts
                            // this column without a type check.
                            hv04dataset.Tables["CalibrationPoints"].Columns.Add("Moisture", System.Type.GetType("System.Double"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE CalibrationPoints ADD Moisture float", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["CalibrationPoints"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["CalibrationPoints"].Rows[i]["Moisture"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE CalibrationPoints SET Moisture = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["CalibrationPoints"].Columns.Contains("Include"))
                        {
                            // Existing points get Include 0 in memory, which ReadCalibration
                            // passes on as 0.
                            hv04dataset.Tables["CalibrationPoints"].Columns.Add("Include", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE CalibrationPoints ADD Include int", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["CalibrationPoints"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["CalibrationPoints"].Rows[i]["Include"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE CalibrationPoints SET Include = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["CalibrationPoints"].Columns.Contains("TimeStamp"))
                        {
                            // TimeStamp is set to 0 in memory and in the file, so ReadCalibration
                            // reads 0 rather than taking its fallback.
                            hv04dataset.Tables["CalibrationPoints"].Columns.Add("TimeStamp", System.Type.GetType("System.Int32"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE CalibrationPoints ADD TimeStamp int", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["CalibrationPoints"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["CalibrationPoints"].Rows[i]["TimeStamp"] = 0;
                            }

                            cmd = new SqlCeCommand("UPDATE CalibrationPoints SET TimeStamp = 0", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                        if (!hv04dataset.Tables["CalibrationPoints"].Columns.Contains("Note"))
                        {
                            // Existing points get the note "-" in memory and in the file.
                            hv04dataset.Tables["CalibrationPoints"].Columns.Add("Note", System.Type.GetType("System.String"));

                            if (DBConnection.State != System.Data.ConnectionState.Open)
                            {
                                DBConnection.Open();
                            }
                            SqlCeCommand cmd = new SqlCeCommand("ALTER TABLE CalibrationPoints ADD Note nvarchar(32)", DBConnection);
                            cmd.ExecuteNonQuery();

                            for (int i = 0; i < hv04dataset.Tables["CalibrationPoints"].Rows.Count; i++)
                            {
                                hv04dataset.Tables["CalibrationPoints"].Rows[i]["Note"] = "-";
                            }

                            cmd = new SqlCeCommand("UPDATE CalibrationPoints SET Note = '-'", DBConnection);
                            cmd.ExecuteNonQuery();
                        }
                         // End CalibrationPoints Table Update

                    }
                    catch (Exception e)
                    {
                        // One handler covers every column check above. The first exception
                        // abandons all the remaining checks, including the default-row insert and
                        // the Calibrations and CalibrationPoints columns, until the next
                        // InitialiseDatabase.
                        MessageBox.Show("Error occurred creating columns: " + e.Message + e.StackTrace, "Ellie");
                    }
                }
                finally
                {
                    // Closes whatever the schema steps opened, also when one of them threw.
                    if (DBConnection.State != System.Data.ConnectionState.Closed)
                    {
                        DBConnection.Close();
                    }
                }
                // Marks every row Unchanged: the rows just filled, the default rows written by
                // SQL, and the in-memory values set by the upgrade blocks. Without it,
                // SaveSystemSettings and SaveCalibrations would try to insert or update those rows
                // again.
                hv04dataset.AcceptChanges();
            }
        }


        // Reloads all calibrations from the current database file
        // Call this after downloading a new database file to the instrument
        public static void RestoreCalibrationsFromDB()
        {
            // Takes the same lock as InitialiseDatabase and the save methods, so a reload cannot
            // interleave with them.
            lock (DatabaseLock)
            {
                try
                {
                    // Keeps the folder chosen by InitialiseDatabase and does not search for the
                    // card again. Only a folder that has disappeared switches to the application
                    // folder.
                    if (!System.IO.Directory.Exists(databasepathname))
                    {
                        databasepathname = "";                                      // Place the database in the Application folder if the Windows Mobile storage card can't be found
                    }

                    // If the database file doesn't exist then the application will create one
                    if (!System.IO.File.Exists(databasepathname + databasefilename))
                    {
                        // A freshly created file has no tables. The SELECTs below then throw after
                        // the tables have been cleared, which leaves the in-memory calibrations
                        // empty.
                        SqlCeEngine engine = new SqlCeEngine("DataSource=" + databasepathname + databasefilename);
                        engine.CreateDatabase();
                    }
                    DBConnection.ConnectionString = "DataSource=" + databasepathname + databasefilename;
                    // Any failure here is swallowed and leaves the connection closed. That skips
                    // the clear and reload below and keeps the calibrations currently in memory.
                    DBConnection.Open();
                }
                catch
                {
                }

                try
                {
                    if (DBConnection.State == System.Data.ConnectionState.Open)
                    {
                        
                        // Clear empties the rows without recording deletions, so no pending change
                        // survives and anything not yet saved is lost. The tables must already
                        // exist, as InitialiseDatabase creates them.
                        hv04dataset.Tables["Calibrations"].Clear();
                        hv04dataset.Tables["CalibrationPoints"].Clear();

                        // The tables keep their existing columns, so the file's columns are
                        // matched onto them by name. Rows arrive Unchanged, since the adapter
                        // accepts changes during a fill.
                        Adapter.SelectCommand = new SqlCeCommand("SELECT * FROM Calibrations", DBConnection);
                        Adapter.Fill(hv04dataset, "Calibrations");

                        Adapter.SelectCommand = new SqlCeCommand("SELECT * FROM CalibrationPoints", DBConnection);
                        Adapter.Fill(hv04dataset, "CalibrationPoints");
                    }
                }
                catch
                {
                }
                finally
                {
                    // Always closed, whether or not the fills succeeded.
                    DBConnection.Close();
                }

            }

        }

        /// <summary>
        /// Builds a calibration object from the header row at the given position and from every
        /// live point that carries its CalNum.
        /// </summary>
        public static ClassCalibrations._cal ReadCalibration(int Number)
        {
            // Returned as constructed when the position is out of range or the row is deleted.
            // After an exception part-way through, the fields set so far are kept.
            ClassCalibrations._cal Cal = new ClassCalibrations._cal();

            // Number is a row position in the Calibrations table, not a CalNum. Valid positions
            // run from 0 to CalibrationCount - 1, and deleted rows still occupy a position. A
            // negative number passes this test, and the row lookup then throws into the catch
            // below.
            if (Number < hv04dataset.Tables["Calibrations"].Rows.Count)
            {
                try
                {
                    // A deleted row's current values cannot be read, so deleted positions are
                    // skipped and the calibration is returned unfilled.
                    if (hv04dataset.Tables["Calibrations"].Rows[Number].RowState != DataRowState.Deleted)
                    {

                        //Load the calibration header data.
                        Cal.CalNum = Convert.ToInt32(hv04dataset.Tables["Calibrations"].Rows[Number]["CalNum"]);

                        // Convert.ToString turns DBNull into an empty string, so a name that was
                        // never set reads as empty.
                        Cal.CalName = Convert.ToString(hv04dataset.Tables["Calibrations"].Rows[Number]["CalName"]);

                        // Each header field after the name is taken only when the stored value has
                        // the expected type. DBNull in a column added by the upgrade steps fails
                        // the test and receives the value in the else branch.
                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CalGUID"].GetType() == typeof(System.String))
                            Cal.CalGUID = Convert.ToString(hv04dataset.Tables["Calibrations"].Rows[Number]["CalGUID"]);
                        else
                            Cal.CalGUID = "00000000-0000-0000-0000-000000000000";

                        // An empty string gets the same fallback GUID as a non-string value.
                        if (Cal.CalGUID == "")
                            Cal.CalGUID = "00000000-0000-0000-0000-000000000000";

                        // SensorNode falls back to 0 when the stored value is not an Int32.
                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["SensorNode"].GetType() == typeof(System.Int32))
                            Cal.SensorNode = Convert.ToInt32(hv04dataset.Tables["Calibrations"].Rows[Number]["SensorNode"]);
                        else
                            Cal.SensorNode = 0;

                        // CalType falls back to 0 in the same way.
                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CalType"].GetType() == typeof(System.Int32))
                            Cal.CalType = Convert.ToInt32(hv04dataset.Tables["Calibrations"].Rows[Number]["CalType"]);
                        else
                            Cal.CalType = 0;

                        // Tolerance falls back to 0.5, the value the upgrade step gives to older
                        // rows.
                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["Tolerance"].GetType() == typeof(System.Double))
                            Cal.Tolerance = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["Tolerance"]);
                        else
                            Cal.Tolerance = 0.5;

                        // CalRules falls back to 0.
                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CalRules"].GetType() == typeof(System.Int32))
                            Cal.CalRules = Convert.ToInt32(hv04dataset.Tables["Calibrations"].Rows[Number]["CalRules"]);
                        else
                            Cal.CalRules = 0;

                        // CalMode falls back to 5, the code ActiveVariableMode reads as Legacy.
                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CalMode"].GetType() == typeof(System.Int32))
                            Cal.CalMode = Convert.ToInt32(hv04dataset.Tables["Calibrations"].Rows[Number]["CalMode"]);
                        else
                            Cal.CalMode = 5;




                        // Load Calibration Coefficients

                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffA_F"].GetType() == typeof(System.Double))
                            Cal.CoeffA[0] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffA_F"]);
                        else
                            Cal.CoeffA[0] = 0;

                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffB_F"].GetType() == typeof(System.Double))
                            Cal.CoeffB[0] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffB_F"]);
                        else
                            Cal.CoeffB[0] = 0;

                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffC_F"].GetType() == typeof(System.Double))
                            Cal.CoeffC[0] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffC_F"]);
                        else
                            Cal.CoeffC[0] = 0;

                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffD_F"].GetType() == typeof(System.Double))
                            Cal.CoeffD[0] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffD_F"]);
                        else
                            Cal.CoeffD[0] = 0;

                        // A-suffixed coefficients go to index 1.
                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffA_A"].GetType() == typeof(System.Double))
                            Cal.CoeffA[1] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffA_A"]);
                        else
                            Cal.CoeffA[1] = 0;

                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffB_A"].GetType() == typeof(System.Double))
                            Cal.CoeffB[1] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffB_A"]);
                        else
                            Cal.CoeffB[1] = 0;

                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffC_A"].GetType() == typeof(System.Double))
                            Cal.CoeffC[1] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffC_A"]);
                        else
                            Cal.CoeffC[1] = 0;

                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffD_A"].GetType() == typeof(System.Double))
                            Cal.CoeffD[1] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffD_A"]);
                        else
                            Cal.CoeffD[1] = 0;

                        // V-suffixed coefficients go to index 2.
                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffA_V"].GetType() == typeof(System.Double))
                            Cal.CoeffA[2] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffA_V"]);
                        else
                            Cal.CoeffA[2] = 0;

                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffB_V"].GetType() == typeof(System.Double))
                            Cal.CoeffB[2] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffB_V"]);
                        else
                            Cal.CoeffB[2] = 0;

                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffC_V"].GetType() == typeof(System.Double))
                            Cal.CoeffC[2] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffC_V"]);
                        else
                            Cal.CoeffC[2] = 0;

                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffD_V"].GetType() == typeof(System.Double))
                            Cal.CoeffD[2] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffD_V"]);
                        else
                            Cal.CoeffD[2] = 0;

                        // E-suffixed coefficients go to index 3.
                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffA_E"].GetType() == typeof(System.Double))
                            Cal.CoeffA[3] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffA_E"]);
                        else
                            Cal.CoeffA[3] = 0;

                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffB_E"].GetType() == typeof(System.Double))
                            Cal.CoeffB[3] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffB_E"]);
                        else
                            Cal.CoeffB[3] = 0;

                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffC_E"].GetType() == typeof(System.Double))
                            Cal.CoeffC[3] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffC_E"]);
                        else
                            Cal.CoeffC[3] = 0;

                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffD_E"].GetType() == typeof(System.Double))
                            Cal.CoeffD[3] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffD_E"]);
                        else
                            Cal.CoeffD[3] = 0;

                        // I-suffixed coefficients go to index 4.
                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffA_I"].GetType() == typeof(System.Double))
                            Cal.CoeffA[4] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffA_I"]);
                        else
                            Cal.CoeffA[4] = 0;

                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffB_I"].GetType() == typeof(System.Double))
                            Cal.CoeffB[4] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffB_I"]);
                        else
                            Cal.CoeffB[4] = 0;

                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffC_I"].GetType() == typeof(System.Double))
                            Cal.CoeffC[4] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffC_I"]);
                        else
                            Cal.CoeffC[4] = 0;

                        if (hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffD_I"].GetType() == typeof(System.Double))
                            Cal.CoeffD[4] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffD_I"]);
                        else
                            Cal.CoeffD[4] = 0;

                        // Coefficients stored without a mode suffix

                        Cal.CoeffA[5] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffA"]);
                        Cal.CoeffB[5] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffB"]);
                        Cal.CoeffC[5] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffC"]);
                        Cal.CoeffD[5] = Convert.ToDouble(hv04dataset.Tables["Calibrations"].Rows[Number]["CoeffD"]);

                        // A new list is made on every read, so the points are never shared between
                        // calls.
                        Cal.Points = new List<ClassCalibrations._calpoint>();
                        ClassCalibrations._calpoint Pt;

                        // Scans every point row in the table and keeps those whose CalNum matches,
                        // in table order rather than sorted by PointNum.
                        foreach (DataRow drCalPoint in hv04dataset.Tables["CalibrationPoints"].Rows)
                        {
                            // Points marked Deleted by DeleteCalibration or EditCalibration but
                            // not yet saved are skipped.
                            if (drCalPoint.RowState != DataRowState.Deleted)
                            {
                                // A DBNull CalNum makes Convert.ToInt32 throw, which ends the read
                                // in the catch.
                                if (Convert.ToInt32(drCalPoint["CalNum"])==Cal.CalNum)
                                {
                                    Pt = new ClassCalibrations._calpoint();
                                    // Index carries PointNum, the key the file uses.
                                    // AddCalibration and EditCalibration assign new numbers when
                                    // they write points back.
                                    Pt.Index = Convert.ToInt32(drCalPoint["PointNum"]);
                                    Pt.CalNum = Cal.CalNum;

                                    // The suffixed unscaled values use the same index order as the
                                    // coefficients (F 0, A 1, V 2, E 3, I 4), with DBNull read as
                                    // 0.
                                    if (drCalPoint["Unscaled_F"].GetType() == typeof(System.Double))
                                        Pt.Unscaled[0] = Convert.ToDouble(drCalPoint["Unscaled_F"]);
                                    else
                                        Pt.Unscaled[0] = 0;

                                    if (drCalPoint["Unscaled_A"].GetType() == typeof(System.Double))
                                        Pt.Unscaled[1] = Convert.ToDouble(drCalPoint["Unscaled_A"]);
                                    else
                                        Pt.Unscaled[1] = 0;

                                    if (drCalPoint["Unscaled_V"].GetType() == typeof(System.Double))
                                        Pt.Unscaled[2] = Convert.ToDouble(drCalPoint["Unscaled_V"]);
                                    else
                                        Pt.Unscaled[2] = 0;

                                    if (drCalPoint["Unscaled_E"].GetType() == typeof(System.Double))
                                        Pt.Unscaled[3] = Convert.ToDouble(drCalPoint["Unscaled_E"]);
                                    else
                                        Pt.Unscaled[3] = 0;

                                    if (drCalPoint["Unscaled_I"].GetType() == typeof(System.Double))
                                        Pt.Unscaled[4] = Convert.ToDouble(drCalPoint["Unscaled_I"]);
                                    else
                                        Pt.Unscaled[4] = 0;

                                    // The unsuffixed value at index 5 and Moisture are converted
                                    // without a type check, so DBNull in either throws into the
                                    // catch.
                                    Pt.Unscaled[5] = Convert.ToDouble(drCalPoint["Unscaled"]);

                                    Pt.Moisture = Convert.ToDouble(drCalPoint["Moisture"]); //Reference

                                    // Include is reduced to 0 or 1. Any non-zero stored value, for
                                    // example 2 or -1, reads as 1.
                                    if (Convert.ToInt32(drCalPoint["Include"]) == 0)
                                        Pt.Include = 0;
                                    else
                                        Pt.Include = 1;

                                    // Stored as a signed int and converted to unsigned. A negative
                                    // stored value, such as -1, makes Convert.ToUInt32 throw an
                                    // OverflowException into the catch, while DBNull gives 0.
                                    if (drCalPoint["TimeStamp"].GetType() == typeof(System.Int32))
                                        Pt.TimeStamp = Convert.ToUInt32(drCalPoint["TimeStamp"]);
                                    else
                                        Pt.TimeStamp = 0;

                                    // A DBNull note becomes an empty string.
                                    if (drCalPoint["Note"].GetType() == typeof(System.String))
                                        Pt.Note = Convert.ToString(drCalPoint["Note"]);
                                    else
                                        Pt.Note = "";

                                    // Points are added in the order their rows sit in the table.
                                    Cal.Points.Add(Pt);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Reports the failure. The method still returns Cal with whatever was filled
                    // before the exception, so callers receive a partial calibration rather than
                    // an exception.
                    MessageBox.Show(e.Message, "Eustace");
                }
            }
            return Cal;
        }

        /// <summary>
        /// Adds a calibration header and its points to the dataset under freshly assigned numbers.
        /// It changes memory only, and SaveCalibrations writes the new rows.
        /// </summary>
        public static void AddCalibration(ClassCalibrations._cal NewCal)
        {
            // Waits for a save in progress, whose AcceptChanges would otherwise mark this change saved.
            lock (DatabaseLock)
            try
            {
                // The next CalNum is one above the highest number among rows not marked Deleted.
                // With no rows the maximum stays -1 and the new calibration gets 0. Example:
                // CalNum values 0, 1 and 4 give 5, so gaps are never filled.
                int MaxCalIndex = -1;
                for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                {
                    if (hv04dataset.Tables["Calibrations"].Rows[i].RowState != DataRowState.Deleted)
                    {
                        if (Convert.ToInt32(hv04dataset.Tables["Calibrations"].Rows[i]["CalNum"]) > MaxCalIndex)
                        {
                            MaxCalIndex = Convert.ToInt32(hv04dataset.Tables["Calibrations"].Rows[i]["CalNum"]);
                        }
                    }
                }

                DataRow drCal = hv04dataset.Tables["Calibrations"].NewRow();
                // The new number is written back into NewCal.CalNum as well as into the row.
                NewCal.CalNum = MaxCalIndex + 1;
                drCal["CalNum"] = NewCal.CalNum;

                // Header fields are copied as given, without range or length checks.
                drCal["CalName"] = NewCal.CalName;
                drCal["CalGUID"] = NewCal.CalGUID;

                drCal["CalMode"] = NewCal.CalMode;
                drCal["SensorNode"] = NewCal.SensorNode;
                drCal["CalType"] = NewCal.CalType;
                drCal["Tolerance"] = NewCal.Tolerance;

                drCal["CalRules"] = NewCal.CalRules;

                drCal["CoeffA_F"] = NewCal.CoeffA[0];
                drCal["CoeffB_F"] = NewCal.CoeffB[0];
                drCal["CoeffC_F"] = NewCal.CoeffC[0];
                drCal["CoeffD_F"] = NewCal.CoeffD[0];

                drCal["CoeffA_A"] = NewCal.CoeffA[1];
                drCal["CoeffB_A"] = NewCal.CoeffB[1];
                drCal["CoeffC_A"] = NewCal.CoeffC[1];
                drCal["CoeffD_A"] = NewCal.CoeffD[1];

                drCal["CoeffA_V"] = NewCal.CoeffA[2];
                drCal["CoeffB_V"] = NewCal.CoeffB[2];
                drCal["CoeffC_V"] = NewCal.CoeffC[2];
                drCal["CoeffD_V"] = NewCal.CoeffD[2];

                drCal["CoeffA_E"] = NewCal.CoeffA[3];
                drCal["CoeffB_E"] = NewCal.CoeffB[3];
                drCal["CoeffC_E"] = NewCal.CoeffC[3];
                drCal["CoeffD_E"] = NewCal.CoeffD[3];

                drCal["CoeffA_I"] = NewCal.CoeffA[4];
                drCal["CoeffB_I"] = NewCal.CoeffB[4];
                drCal["CoeffC_I"] = NewCal.CoeffC[4];
                drCal["CoeffD_I"] = NewCal.CoeffD[4];

                drCal["CoeffA"] = NewCal.CoeffA[5];
                drCal["CoeffB"] = NewCal.CoeffB[5];
                drCal["CoeffC"] = NewCal.CoeffC[5];
                drCal["CoeffD"] = NewCal.CoeffD[5];

                // The header is added before the points are copied. A failure while copying points
                // therefore leaves the header in the table with only some or none of its points.
                // All the new rows stay Added until SaveCalibrations.
                hv04dataset.Tables["Calibrations"].Rows.Add(drCal);

                //Look for max point row number.
                int MaxPointIndex = -1;
                // PointNum is unique across every calibration, so the highest number is looked for
                // over the whole points table, ignoring deleted rows.
                for (int i = 0; i < hv04dataset.Tables["CalibrationPoints"].Rows.Count; i++)
                {
                    if (hv04dataset.Tables["CalibrationPoints"].Rows[i].RowState != DataRowState.Deleted)
                    {
                        if ((int)hv04dataset.Tables["CalibrationPoints"].Rows[i]["PointNum"] > MaxPointIndex)
                        {
                            MaxPointIndex = (int)hv04dataset.Tables["CalibrationPoints"].Rows[i]["PointNum"];
                        }
                    }
                }

                // A null point list adds a calibration with no points.
                if (NewCal.Points != null)
                {
                    for (int i = 0; i < NewCal.Points.Count; i++)
                    {
                        drCal = hv04dataset.Tables["CalibrationPoints"].NewRow();
                        // Numbers continue from the highest existing one: with a maximum of 11 and
                        // three new points, they become 12, 13 and 14. Each number is also written
                        // back into the point's Index.
                        NewCal.Points[i].Index = MaxPointIndex + i + 1;
                        drCal["PointNum"] = NewCal.Points[i].Index;
                        // Points are linked by the calibration number just assigned, whatever
                        // CalNum the point objects themselves carry.
                        drCal["CalNum"] = NewCal.CalNum;
                        drCal["Unscaled_F"] = NewCal.Points[i].Unscaled[0];
                        drCal["Unscaled_A"] = NewCal.Points[i].Unscaled[1];
                        drCal["Unscaled_V"] = NewCal.Points[i].Unscaled[2];
                        drCal["Unscaled_E"] = NewCal.Points[i].Unscaled[3];
                        drCal["Unscaled_I"] = NewCal.Points[i].Unscaled[4];
                        drCal["Unscaled"] = NewCal.Points[i].Unscaled[5];
                        drCal["Moisture"] = NewCal.Points[i].Moisture;
                        drCal["Include"] = NewCal.Points[i].Include;
                        drCal["TimeStamp"] = NewCal.Points[i].TimeStamp;
                        drCal["Note"] = NewCal.Points[i].Note;
                        hv04dataset.Tables["CalibrationPoints"].Rows.Add(drCal);
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are shown and swallowed. Rows added before the exception stay in the
                // table.
                MessageBox.Show("Adding Calibration: " + e.Message, "Elliott");
            }
        }

        /// <summary>
        /// Marks a calibration and all its points Deleted in memory. SaveCalibrations removes them
        /// from the file.
        /// </summary>
        public static void DeleteCalibration(int CalIndex)
        {
            // CalIndex is a CalNum value, not a row position as in ReadCalibration. The loop
            // records the position of the live row that has that number.
            int CalNumIndex = -1;
            lock (DatabaseLock)
            try
            {
                for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                {
                    if (hv04dataset.Tables["Calibrations"].Rows[i].RowState != DataRowState.Deleted)
                    {
                        if (Convert.ToInt32(hv04dataset.Tables["Calibrations"].Rows[i]["CalNum"]) == CalIndex)
                        {
                            CalNumIndex = i;
                        }
                    }
                }

                // Every live point carrying the calibration's number is marked Deleted before the
                // header itself.
                for (int i = 0; i < hv04dataset.Tables["CalibrationPoints"].Rows.Count; i++)
                {
                    if (hv04dataset.Tables["CalibrationPoints"].Rows[i].RowState != DataRowState.Deleted)
                    {
                        // When no calibration matched, CalNumIndex is still -1 and this lookup
                        // throws on the first live point, so nothing is deleted and the message
                        // box is shown. With no live points at all, the header delete below throws
                        // instead.
                        if (Convert.ToInt32(hv04dataset.Tables["CalibrationPoints"].Rows[i]["CalNum"]) == (int)hv04dataset.Tables["Calibrations"].Rows[CalNumIndex]["CalNum"])
                        {
                            // Delete only marks rows loaded from the file: they stay in Rows until
                            // AcceptChanges and are removed from the file by SaveCalibrations. A
                            // row that is still in the Added state is removed from the table at
                            // once.
                            hv04dataset.Tables["CalibrationPoints"].Rows[i].Delete();
                        }
                    }
                }
                // The header is marked Deleted last. CalibrationCount still includes it until the
                // next save.
                hv04dataset.Tables["Calibrations"].Rows[CalNumIndex].Delete();
            }
            catch (Exception e)
            {
                MessageBox.Show("Deleting Calibration : " + e.Message, "Emily");
            }
        }

        /// <summary>
        /// Overwrites a calibration's header in place, found by CalNum, and replaces all of its
        /// points with the list supplied.
        /// </summary>
        public static void EditCalibration(ClassCalibrations._cal EditedCalibration)
        {
            // Position of the live row whose CalNum matches EditedCalibration.CalNum, or -1 when
            // none does.
            int CalIndex = -1;
            lock (DatabaseLock)
            try
            {
                for (int i = 0; i < hv04dataset.Tables["Calibrations"].Rows.Count; i++)
                {
                    if (hv04dataset.Tables["Calibrations"].Rows[i].RowState != DataRowState.Deleted)
                    {
                        if (Convert.ToInt32(hv04dataset.Tables["Calibrations"].Rows[i]["CalNum"]) == EditedCalibration.CalNum)
                        {
                            CalIndex = i;
                        }
                    }
                }
                // The header is overwritten only when a match exists. CalNum itself is kept, so
                // the calibration keeps its number.
                if (CalIndex > -1) 
                {
                    // A row loaded from the file becomes Modified, so SaveCalibrations writes an
                    // UPDATE for it. A row added since the last save stays Added.
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CalName"] = EditedCalibration.CalName;
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CalGUID"] = EditedCalibration.CalGUID;
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["SensorNode"] = EditedCalibration.SensorNode;
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CalType"] = EditedCalibration.CalType;
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["Tolerance"] = EditedCalibration.Tolerance;

                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CalRules"] = EditedCalibration.CalRules;
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CalMode"] = EditedCalibration.CalMode; 

                    // Load Calibration Coefficients

                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffA_F"] = EditedCalibration.CoeffA[0];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffB_F"] = EditedCalibration.CoeffB[0];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffC_F"] = EditedCalibration.CoeffC[0];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffD_F"] = EditedCalibration.CoeffD[0];

                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffA_A"] = EditedCalibration.CoeffA[1];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffB_A"] = EditedCalibration.CoeffB[1];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffC_A"] = EditedCalibration.CoeffC[1];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffD_A"] = EditedCalibration.CoeffD[1];

                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffA_V"] = EditedCalibration.CoeffA[2];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffB_V"] = EditedCalibration.CoeffB[2];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffC_V"] = EditedCalibration.CoeffC[2];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffD_V"] = EditedCalibration.CoeffD[2];

                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffA_E"] = EditedCalibration.CoeffA[3];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffB_E"] = EditedCalibration.CoeffB[3];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffC_E"] = EditedCalibration.CoeffC[3];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffD_E"] = EditedCalibration.CoeffD[3];

                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffA_I"] = EditedCalibration.CoeffA[4];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffB_I"]= EditedCalibration.CoeffB[4];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffC_I"] = EditedCalibration.CoeffC[4];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffD_I"] = EditedCalibration.CoeffD[4];

                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffA"] = EditedCalibration.CoeffA[5];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffB"] = EditedCalibration.CoeffB[5];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffC"] = EditedCalibration.CoeffC[5];
                    hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CoeffD"] = EditedCalibration.CoeffD[5];
                }


                // The existing points are replaced as a whole rather than matched one by one.
                // Every live point of this calibration is marked Deleted, and then the supplied
                // list is added as new rows.
                for (int i = 0; i < hv04dataset.Tables["CalibrationPoints"].Rows.Count; i++)
                {
                    if (hv04dataset.Tables["CalibrationPoints"].Rows[i].RowState != DataRowState.Deleted)
                    {
                        // Reads the header's CalNum by position. When no header matched, CalIndex
                        // is -1 and the first live point makes this throw, which leaves the header
                        // unchanged and shows the message box.
                        if (Convert.ToInt32(hv04dataset.Tables["CalibrationPoints"].Rows[i]["CalNum"]) == Convert.ToInt32(hv04dataset.Tables["Calibrations"].Rows[CalIndex]["CalNum"]))
                        {
                            hv04dataset.Tables["CalibrationPoints"].Rows[i].Delete();
                        }
                    }
                }

                // The highest PointNum among the remaining live points, found after the deletions
                // above. Example: with a remaining maximum of 20 and two points supplied, the new
                // points get 21 and 22.
                int MaxPointIndex = -1;
                for (int i = 0; i < hv04dataset.Tables["CalibrationPoints"].Rows.Count; i++)
                {
                    if (hv04dataset.Tables["CalibrationPoints"].Rows[i].RowState != DataRowState.Deleted)
                    {
                        if (Convert.ToInt32(hv04dataset.Tables["CalibrationPoints"].Rows[i]["PointNum"]) > MaxPointIndex)
                        {
                            MaxPointIndex = Convert.ToInt32(hv04dataset.Tables["CalibrationPoints"].Rows[i]["PointNum"]);
                        }
                    }
                }

                DataRow drCal = hv04dataset.Tables["CalibrationPoints"].NewRow();
                // Points must not be null here. Each point's Index is overwritten with its new
                // number.
                for (int i = 0; i < EditedCalibration.Points.Count; i++)
                {
                    drCal = hv04dataset.Tables["CalibrationPoints"].NewRow();
                    EditedCalibration.Points[i].Index = MaxPointIndex + i + 1;
                    drCal["PointNum"] = EditedCalibration.Points[i].Index;
                    // Unlike AddCalibration, the link comes from each point's own CalNum. Every
                    // point must therefore already carry the calibration's number, or it is
                    // attached to a different calibration.
                    drCal["CalNum"] = EditedCalibration.Points[i].CalNum;
                    drCal["Unscaled_F"] = EditedCalibration.Points[i].Unscaled[0];
                    drCal["Unscaled_A"] = EditedCalibration.Points[i].Unscaled[1];
                    drCal["Unscaled_V"] = EditedCalibration.Points[i].Unscaled[2];
                    drCal["Unscaled_E"] = EditedCalibration.Points[i].Unscaled[3];
                    drCal["Unscaled_I"] = EditedCalibration.Points[i].Unscaled[4];
                    drCal["Unscaled"] = EditedCalibration.Points[i].Unscaled[5];
                    drCal["Moisture"] = EditedCalibration.Points[i].Moisture;
                    drCal["Include"] = EditedCalibration.Points[i].Include;
                    drCal["Note"] = EditedCalibration.Points[i].Note;
                    drCal["TimeStamp"] = EditedCalibration.Points[i].TimeStamp;
                    hv04dataset.Tables["CalibrationPoints"].Rows.Add(drCal);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Editing Calibration : " + e.Message, "Ewan");
            }
        }

        
        /// <summary>
        /// Writes the pending changes of the SystemConfiguration table to the file. The settings
        /// properties only change memory, so they are saved only through this call.
        /// </summary>
        public static void SaveSystemSettings()
        {
            lock (DatabaseLock)
            {
                try
                {
                    // Opens the connection only when it is not open already. The finally below
                    // closes it in every case.
                    if (DBConnection.State != System.Data.ConnectionState.Open)
                    {
                        DBConnection.Open();
                    }
                    SqlCeDataAdapter adpSystemConfiguration = new SqlCeDataAdapter();
                    // The SELECT gives the command builder the table's columns and primary key,
                    // from which it generates the UPDATE, INSERT and DELETE statements. KeyIndex,
                    // the key set when the table is created, is what makes update generation
                    // possible.
                    adpSystemConfiguration.SelectCommand = new SqlCeCommand("SELECT * FROM SystemConfiguration", DBConnection);
                    // Copies only rows marked Added, Deleted or Modified. The result is null when
                    // nothing has changed since the last AcceptChanges, and then nothing is
                    // written.
                    DataTable dtSystemConfiguration = hv04dataset.Tables["SystemConfiguration"].GetChanges(DataRowState.Added | DataRowState.Deleted | DataRowState.Modified);
                    if (dtSystemConfiguration != null)
                    {
                        // Creating the builder on the adapter is what supplies the update, insert
                        // and delete commands when Update runs.
                        SqlCeCommandBuilder scbSystemConfiguration = new SqlCeCommandBuilder(adpSystemConfiguration);
                        SqlCeCommand cmdSystemConfiguration = scbSystemConfiguration.GetUpdateCommand();
                        SqlCeCommand cmdSystemConfiguration1 = scbSystemConfiguration.GetDeleteCommand();
                        SqlCeCommand cmdSystemConfiguration2 = scbSystemConfiguration.GetInsertCommand();
                        // Update writes the copied changes. The original table is then marked
                        // Unchanged explicitly, because the rows Update processes belong to the
                        // GetChanges copy, not to hv04dataset.
                        adpSystemConfiguration.Update(dtSystemConfiguration);
                        hv04dataset.Tables["SystemConfiguration"].AcceptChanges();
                    }
                }
                catch (Exception e)
                {
                    // Shows the exception and its inner exception. AcceptChanges was skipped, so
                    // the same changes stay pending and a later call tries them again.
                    MessageBox.Show(e.Message + " " + e.InnerException, "Ernest");
                }
                finally
                {
                    if (DBConnection.State != System.Data.ConnectionState.Closed)
                    {
                        DBConnection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the pending header changes, then the pending point changes, to the file over one
        /// connection.
        /// </summary>
        public static void SaveCalibrations()
        {
            lock (DatabaseLock)
            {
                try
                {
                    // Any open connection is closed and a new one opened, so the save always
                    // starts from a freshly opened connection.
                    if (DBConnection.State != System.Data.ConnectionState.Closed)
                    {
                        DBConnection.Close();
                    }
                    DBConnection.Open();
                    SqlCeDataAdapter adpCalibrations = new SqlCeDataAdapter();
                    adpCalibrations.SelectCommand = new SqlCeCommand("SELECT * FROM Calibrations", DBConnection);
                    // Headers are saved before points. Each table gets its own adapter and
                    // builder, since a builder generates commands only for the single table in its
                    // SELECT.
                    DataTable dtCalibrations = hv04dataset.Tables["Calibrations"].GetChanges(DataRowState.Added | DataRowState.Deleted | DataRowState.Modified);
                    if (dtCalibrations != null)
                    {
                        SqlCeCommandBuilder scbCalibrations = new SqlCeCommandBuilder(adpCalibrations);
                        SqlCeCommand cmdCalibrations = scbCalibrations.GetUpdateCommand();
                        SqlCeCommand cmdCalibrations1 = scbCalibrations.GetDeleteCommand();
                        SqlCeCommand cmdCalibrations2 = scbCalibrations.GetInsertCommand();
                        // As in SaveSystemSettings, Update works on the GetChanges copy, so the
                        // dataset table is marked Unchanged separately afterwards.
                        adpCalibrations.Update(dtCalibrations);
                        hv04dataset.Tables["Calibrations"].AcceptChanges();
                    }

                    SqlCeDataAdapter adpCalibrationPoints = new SqlCeDataAdapter();
                    adpCalibrationPoints.SelectCommand = new SqlCeCommand("SELECT * FROM CalibrationPoints", DBConnection);
                    // Points go second, once their headers are in the file. Deleted, added and
                    // modified point rows are sent in the same Update.
                    DataTable dtCalibrationPoints = hv04dataset.Tables["CalibrationPoints"].GetChanges(DataRowState.Added | DataRowState.Deleted | DataRowState.Modified);
                    if (dtCalibrationPoints != null)
                    {
                        SqlCeCommandBuilder scbCalibrationPoints = new SqlCeCommandBuilder(adpCalibrationPoints);
                        SqlCeCommand cmdCalibrationPoints = scbCalibrationPoints.GetUpdateCommand();
                        SqlCeCommand cmdCalibrationPoints1 = scbCalibrationPoints.GetDeleteCommand();
                        SqlCeCommand cmdCalibrationPoints2 = scbCalibrationPoints.GetInsertCommand();
                        adpCalibrationPoints.Update(dtCalibrationPoints);
                        hv04dataset.Tables["CalibrationPoints"].AcceptChanges();
                    }
                }
                catch (Exception e)
                {
                    // Collects per-row diagnostics: for every row flagged with errors in either
                    // table, its key, row state and error text are appended to one message.
                    string sMessage = "";

                    MessageBox.Show("Error writing to Database: " + e.Message, "Edwin");
                    if (hv04dataset.Tables["Calibrations"].HasErrors)
                    {
                        foreach (DataRow rowError in hv04dataset.Tables["Calibrations"].Rows)
                        {
                            if (rowError.HasErrors)
                                sMessage = sMessage + rowError["CalNum"].ToString() + " : " + rowError.RowState + rowError.RowError + "  ";
                        }
                        MessageBox.Show("Calibrations table has errors  " + sMessage);
                    }
                    sMessage = "";
                    // Same report for the points table, keyed by PointNum.
                    if (hv04dataset.Tables["CalibrationPoints"].HasErrors)
                    {
                        foreach (DataRow rowError in hv04dataset.Tables["CalibrationPoints"].Rows)
                        {
                            if (rowError.HasErrors)
                                sMessage = sMessage + rowError["PointNum"].ToString() + " : " + rowError.RowState + rowError.RowError + "  ";
                        }
                        MessageBox.Show("CalibrationPoints table has errors  " + sMessage);
                    }
                }
                finally
                {
                    if (DBConnection.State != System.Data.ConnectionState.Closed)
                    {
                        // Closed in every case, whether or not the writes succeeded.
                        DBConnection.Close();
                    }
                }
            }
        }
    }
}
