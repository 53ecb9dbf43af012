/*
 * Wraps one sensor reached through a HydroLink object at a fixed address. Each call sends one
 * message and turns the link status and reply into a return value, while setting errortext.
 * Maintenance commands go out directly through PrivateSensor, or, when AddToQueue is true, are
 * only stored as SensorUpdate entries in taskqueue. HLStatus, data and errortext are shared class
 * fields that every call overwrites, so errortext must be read straight after the call it belongs
 * to. SetSensorConfig picks customconfigs from the firmware text and product type, both at
 * construction and after a loopback. The read and write helpers format numbers with a "." decimal
 * point.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using HydroLinkProtocol;
using System.Diagnostics;

namespace SensorClass

{
    public partial class Sensor
    {
        // Sensor construtor
        public Sensor(HydroLink HLinkObject, int SensorAddress, string FWVersion, int ProdType, UInt32 TimeOut, int TXNum)
            : this(HLinkObject, SensorAddress, FWVersion, ProdType, TimeOut)
        {
            // Every helper below sends with this address, timeout and the station number passed as
            // TXNum, except flash write and flash update.
            hydrolinkcomms = HLinkObject;
            sensoraddress = SensorAddress;
            sensortimeout = TimeOut;
            firmwareversion = FWVersion;
            producttype = ProdType;
            txnum = TXNum;

            // WriteToSensor and the string readers use this number format, so values go out and
            // error values come back as e.g. "1.5" whatever the device culture is.
            UKDecimalSeperator.NumberDecimalSeparator = ".";

            // The queue starts empty, and the AddToQueue overloads only ever append to it.
            taskqueue = new List<SensorUpdate>();
            demo = false;

            // The configuration comes from the constructor arguments here; PrivateLoopback selects
            // it again using the firmware text read from the sensor.
            SetSensorConfig(firmwareversion, producttype);
        }

        /// <summary>
        /// For a sensor that joins the bus while running: the product type is read first, so the
        /// configuration that PrivateLoopback selects from the firmware text takes it into account.
        /// </summary>
        public Sensor(HydroLink HLinkObject, int SensorAddress) : this(HLinkObject, SensorAddress, "", 0)
        {
            ReadSensorType();
            PrivateLoopback();
        }

        //generic functions for sensor parameters that return strings, and usually extra information

        protected string PrivateSensor(int ParameterNumber)
        {
            // Sends a private message with no argument and returns the sensor's reply text. On a
            // non-success status or any exception it returns CommsError as text and sets
            // errortext, so callers can spot failure only by checking the reply against the "!" or
            // content they expect. On success errortext is cleared to "".
            try
            {
                HLStatus = hydrolinkcomms.SendMessage(sensoraddress, txnum, HydroLink.MessageType.Private, ParameterNumber, out data, sensortimeout);

                if (HLStatus != HydroLink.HLSTATUS.HL_SUCCESS)
                {
                    errortext = hydrolinkcomms.ErrorText;
                    return Convert.ToString(CommsError);
                }
                else
                {
                    errortext = "";
                    return data;
                }
            }

            catch
            {
                errortext = "Parameter " + Convert.ToString(ParameterNumber) + " Read Exception";
                return Convert.ToString(CommsError);
            }
        }

        /// <summary>
        /// Works like the one-argument form but sends Parameter as the message argument; the set,
        /// write, reset and password commands use it.
        /// </summary>
        protected string PrivateSensor(int ParameterNumber, string Parameter)
        {
            try
            {
                // flash write and flash update are sent with station number 1
                if (ParameterNumber == 18 || ParameterNumber == 19)
                   HLStatus = hydrolinkcomms.SendMessage(sensoraddress, 1, HydroLink.MessageType.Private, ParameterNumber, Parameter, out data, sensortimeout);
                else
                    HLStatus = hydrolinkcomms.SendMessage(sensoraddress, txnum, HydroLink.MessageType.Private, ParameterNumber, Parameter, out data, sensortimeout);

                // For parameter 17 (set station) an HL_EXME status is also let through and data is
                // returned instead of CommsError, leaving PrivateSetStation to judge the reply
                // text.
                if (HLStatus != HydroLink.HLSTATUS.HL_SUCCESS && (ParameterNumber != 17 || HLStatus != HydroLink.HLSTATUS.HL_EXME))
                {
                    errortext = hydrolinkcomms.ErrorText;
                    return Convert.ToString(CommsError);
                }
                else
                {
                    errortext = "";
                    return data;
                }
            }
            catch(Exception ex)
            {
                // Unlike the read overload, the error text here also carries the exception message
                // and stack trace.
                errortext = "Parameter " + Convert.ToString(ParameterNumber) + " Read Exception " + ex.Message + ex.StackTrace;
                return Convert.ToString(CommsError);
            }
        }

        //Maintenance Functions - direct read
        public string PrivateLoopback()
        {
            // Splits the loopback reply at its first space into "<id> <name>". Example: "1234
            // Bin3" gives id "00001234" after left padding with zeros to eight characters, and
            // sensorname "Bin3". A reply with no space, or one starting with a space (index 0),
            // sets both to "-99". That includes a CommsError text that has no space.
            loopback = string.Copy(PrivateSensor(1));
            int location = loopback.IndexOf(" ");

            if (location > 0)
            {
                id = loopback.Substring(0, location);
                if (id.Length < 8)
                {
                    id = id.PadLeft(8, '0');
                }

                sensorname = loopback.Substring(location + 1, loopback.Length - location - 1);
            }
            else
            {
                id = "-99";
                sensorname = "-99";
            }
            // Reading the firmware again and reselecting the configuration makes customconfigs
            // follow the sensor actually answering, not the FWVersion given to the constructor;
            // producttype is still the stored value.
            firmwareversion = ReadSensorFirmwareVersion();

            SetSensorConfig(firmwareversion, producttype);

            return loopback;
        }
        /// <summary>
        /// Only graph types 0 to 5 are sent, as parameter 10 with the type as text. Any other type
        /// returns an error string without sending, and a caller can tell that string from a sensor
        /// reply only by its text.
        /// </summary>
        public string PrivateResonatorGraph(int Type)
        {
            if (Type >= 0 && Type < 6)
            {
                resonatorgraph = string.Copy(PrivateSensor(10, Convert.ToString(Type)));
                return resonatorgraph;
            }
            else
                return "Invalid Graph Requested";

        }
        public string PrivateResonatorParameters()
        {
            // The field keeps the reply even when it is the CommsError text, so it always holds
            // the last result whether or not it succeeded; the other direct read calls here work
            // the same way.
            resonatorparameters = string.Copy(PrivateSensor(11));
            return resonatorparameters;
        }
        public string PrivateSignalParameters()
        {
            signalparameters = string.Copy(PrivateSensor(12));
            return signalparameters;
        }
        public string PrivateBinaryParameters()
        {
            binaryparameters = string.Copy(PrivateSensor(20));
            return binaryparameters;
        }

        //Maintenance Functions - Add to queue
        public string PrivateLoopback(bool AddToQueue)
        {
            // Every queued overload in this file follows this pattern. With AddToQueue false it
            // calls the direct method; otherwise it fills a SensorUpdate and appends it without
            // sending anything, so the "" or HS_SUCCESS it returns only means the entry was added.
            // Because ts is a local struct declared without new, C# requires every field to be
            // assigned before it is added, so a new SensorUpdate field must be set in each of
            // these methods.
            if(!AddToQueue)
                return PrivateLoopback();
            
            SensorUpdate ts;

            ts.MessageTyperequired = HydroLink.MessageType.Private;
            ts.ReturnValue = "";
            ts.SendParameter = Parameter.LOOPBACK;
            ts.ParamNumber = 1;
            ts.ExtraParameter = null;

            taskqueue.Add(ts);

            return "";
        }
        public string PrivateResonatorGraph(int Type, bool AddToQueue)
        {
            if (!AddToQueue)
                return PrivateResonatorGraph(Type);

            // The same 0 to 5 range check as the direct call decides whether anything is queued.
            if (Type >= 0 && Type < 6)
            {
                SensorUpdate ts;

                ts.MessageTyperequired = HydroLink.MessageType.Private;
                ts.ReturnValue = Convert.ToString(Type);
                ts.SendParameter = Parameter.RESONATORGRAPH;
                ts.ParamNumber = 10;
                ts.ExtraParameter = null;

                taskqueue.Add(ts);
                return "";
            }
            else
                return "Invalid Graph requested";

        }
        public string PrivateResonatorParameters(bool AddToQueue)
        {
            if (!AddToQueue)
                return PrivateResonatorParameters();

            SensorUpdate ts;

            ts.MessageTyperequired = HydroLink.MessageType.Private;
            ts.ReturnValue = "";
            ts.SendParameter = Parameter.RESONATORPARAMETERS;
            ts.ParamNumber = 11;
            ts.ExtraParameter = null;

            taskqueue.Add(ts); 
            
            return "";
        }
        public string PrivateSignalParameters(bool AddToQueue)
        {
            if (!AddToQueue)
                return PrivateSignalParameters();

            SensorUpdate ts;

            ts.MessageTyperequired = HydroLink.MessageType.Private;
            ts.ReturnValue = "";
            ts.SendParameter = Parameter.SIGNALPARAMETERS;
            ts.ParamNumber = 12;
            ts.ExtraParameter = null;

            taskqueue.Add(ts);

            return "";
        }
        public string PrivateBinaryParameters(bool AddToQueue)
        {
            if (!AddToQueue)
                return PrivateBinaryParameters();

            SensorUpdate ts;

            ts.MessageTyperequired = HydroLink.MessageType.Private;
            ts.ReturnValue = "";
            ts.SendParameter = Parameter.BINARYPARAMETERS;
            ts.ParamNumber = 20;
            ts.ExtraParameter = null;

            taskqueue.Add(ts);

            return "";
        }

        //Maintenance Functions - Resets/configs/writes
        public HS_STATUS PrivateResetMinMaxTemp()
        {
            // Only a reply of exactly "!" counts as success. Any other reply, including the
            // CommsError text, gives HS_FAIL, and errortext holds detail only when the link itself
            // failed.
            if (string.Compare(PrivateSensor(13), "!") != 0)
                return HS_STATUS.HS_FAIL;
            else
                return HS_STATUS.HS_SUCCESS;
        
        }
        public HS_STATUS PrivateResetMinMaxTemp(bool AddToQueue)
        {
            if (!AddToQueue)
                return PrivateResetMinMaxTemp();

            SensorUpdate ts;

            ts.MessageTyperequired = HydroLink.MessageType.Private;
            ts.ReturnValue = "";
            ts.SendParameter = Parameter.RESETMINMAXTEMP;
            ts.ParamNumber = 13;
            ts.ExtraParameter = null;

            taskqueue.Add(ts);
            return HS_STATUS.HS_SUCCESS;

        }
        public string PrivateReadMinMaxTemp()
        {
            minmaxtemp = string.Copy(PrivateSensor(14));
            return minmaxtemp;
        }
        public string PrivateReadMinMaxTemp(bool AddToQueue)
        {
            if (!AddToQueue)
                return PrivateReadMinMaxTemp();

            SensorUpdate ts;

            ts.MessageTyperequired = HydroLink.MessageType.Private;
            ts.ReturnValue = "";
            ts.SendParameter = Parameter.MINMAXTEMP;
            ts.ParamNumber = 14;
            ts.ExtraParameter = null;

            taskqueue.Add(ts);

            return "";
        }
        public string PrivateReadHardwareStatus()
        {
            hardwarestatus = string.Copy(PrivateSensor(15));
            return hardwarestatus;
        }
        public string PrivateReadHardwareStatus(bool AddToQueue)
        {
            if (!AddToQueue)
                return PrivateReadHardwareStatus();

            SensorUpdate ts;

            ts.MessageTyperequired = HydroLink.MessageType.Private;
            ts.ReturnValue = "";
            ts.SendParameter = Parameter.HARDWARESTATUS;
            ts.ParamNumber = 15;
            ts.ExtraParameter = null;

            taskqueue.Add(ts);

            return "";
        }
        public HS_STATUS PrivateHardwareDiagnostic()
        {
            // The local start time is recorded only on "!"; after a failure
            // hardwarediagnosticstart keeps its earlier value.
            if (string.Compare(PrivateSensor(16), "!") == 0)
            {
                hardwarediagnosticstart = System.DateTime.Now;
                return HS_STATUS.HS_SUCCESS;
            }
            else
                return HS_STATUS.HS_FAIL;
        }
        public HS_STATUS PrivateHardwareDiagnostic(bool AddToQueue)
        {
            if (!AddToQueue)
                return PrivateHardwareDiagnostic();

            SensorUpdate ts;

            ts.MessageTyperequired = HydroLink.MessageType.Private;
            ts.ReturnValue = "";
            ts.SendParameter = Parameter.HARDWAREDIAGNOSTIC;
            ts.ParamNumber = 16;
            ts.ExtraParameter = null;

            taskqueue.Add(ts);

            return HS_STATUS.HS_SUCCESS;

        }

        /// <summary>
        /// Builds "&lt;ProbeID&gt;  &lt;NN&gt;   &lt;NewName&gt;", with two spaces before the
        /// address and three after it. Example: ProbeID "00001234", address 5 and name "Bin" give
        /// "00001234  05   Bin". Only addresses below 10 are padded, so 100 or more produces three
        /// digits.
        /// </summary>
        public HS_STATUS PrivateSetStation(string ProbeID, int NewAddress, string NewName)
        {
            // high timeout for set station
            TimeOut = 3000;
            string NewStation;
            // double digits required for station number
            if (NewAddress < 10)
            {
                NewStation = ProbeID + "  " + "0" + Convert.ToString(NewAddress) + "   " + NewName;
            }
            else
            {
                NewStation = ProbeID + "  " + Convert.ToString(NewAddress) + "   " + NewName;
            }
            string reply = PrivateSensor(17, NewStation);
            TimeOut = 1200;

            // On "!" this object moves to the new sensoraddress and sensorname, so all later
            // messages from it go to the new address; on failure it stays on the old one.
            if (string.Compare(reply, "!") == 0)
            {
                sensorname = NewName;
                sensoraddress = NewAddress;
                return HS_STATUS.HS_SUCCESS;
            }
            else
                return HS_STATUS.HS_FAIL;
        }

        public HS_STATUS PrivateSetStation(string ProbeID, int NewAddress, string NewName, bool AddToQueue)
        {
            if (!AddToQueue)
                return PrivateSetStation(ProbeID, NewAddress, NewName);

            SensorUpdate ts;
            string NewStation;
            // double digits required for station number
            if (NewAddress < 10)
            {
                NewStation = ProbeID + "  " + "0" + Convert.ToString(NewAddress) + "   " + NewName;
            }
            else
            {
                NewStation = ProbeID + "  " + Convert.ToString(NewAddress) + "   " + NewName;
            }

            ts.MessageTyperequired = HydroLink.MessageType.Private;
            // The queued entry carries the built station string in ReturnValue rather than
            // ExtraParameter, and queueing does not change this object's address or name.
            ts.ReturnValue = NewStation;
            ts.SendParameter = Parameter.SETSTATION;
            ts.ParamNumber = 17;
            ts.ExtraParameter = null;

            taskqueue.Add(ts);

            return HS_STATUS.HS_SUCCESS;

        }
        public HS_STATUS PrivateWriteFlash(int page, string data)
        {
            // D5 pads the page to five digits: page 42 with data "AB" sends "00042,AB". This
            // command succeeds on a reply of "0", unlike the "!" the other commands expect.
            string FlashWrite = page.ToString("D5")+","+data;

            if (string.Compare(PrivateSensor(18, FlashWrite), "0") == 0)
                return HS_STATUS.HS_SUCCESS;
            else
                return HS_STATUS.HS_FAIL;
        }
        /// <summary>
        /// With AddToQueue false this performs a flash write through PrivateWriteFlash; the queued
        /// entry holds the same padded page text in ReturnValue under parameter 18.
        /// </summary>
        public HS_STATUS PrivateHardwareDiagnostic(int page, string data, bool AddToQueue)
        {
            if (!AddToQueue)
                return PrivateWriteFlash(page, data);

            SensorUpdate ts;

            string FlashWrite = page.ToString("D5") + "," + data;

            ts.MessageTyperequired = HydroLink.MessageType.Private;
            ts.ReturnValue = FlashWrite;
            ts.SendParameter = Parameter.WRITEFLASH;
            ts.ParamNumber = 18;
            ts.ExtraParameter = null;

            taskqueue.Add(ts);

            return HS_STATUS.HS_SUCCESS;

        }
        public HS_STATUS PrivateUpdateFlash(string SecurityString)
        {
            // PrivateSensor sends parameter 19 with station 1, and success needs the reply "!".
            if (string.Compare(PrivateSensor(19, SecurityString), "!") == 0)
                return HS_STATUS.HS_SUCCESS;
            else
                return HS_STATUS.HS_FAIL;
        }
        public HS_STATUS PrivateUpdateFlash(string SecurityString, bool AddToQueue)
        {
            if (!AddToQueue)
                return PrivateUpdateFlash(SecurityString);

            SensorUpdate ts;

            ts.MessageTyperequired = HydroLink.MessageType.Private;
            ts.ReturnValue = SecurityString;
            ts.SendParameter = Parameter.UPDATEFLASH;
            ts.ParamNumber = 19;
            ts.ExtraParameter = null;

            taskqueue.Add(ts);

            return HS_STATUS.HS_SUCCESS;

        }
        public string PrivateSetPassword(string Password)
        {
            // The raw reply is returned with no "!" check, so the caller must interpret it; a
            // comms failure gives the CommsError text.
            return PrivateSensor(30, Password);
        }
        /// <summary>
        /// Queues a set-password request with the password in ReturnValue; the direct path goes to
        /// PrivateSetPassword.
        /// </summary>
        public string PrivateBinaryParameters(string Password, bool AddToQueue)
        {

            if (!AddToQueue)
                return PrivateSetPassword(Password);

            SensorUpdate ts;

            ts.MessageTyperequired = HydroLink.MessageType.Private;
            ts.ReturnValue = Password;
            ts.SendParameter = Parameter.SETPASSWORD;
            ts.ParamNumber = 30;
            ts.ExtraParameter = null;

            taskqueue.Add(ts);

            return "";
        }
        public string PrivateGetPasswordStatus()
        {
            // The reply to parameter 31 is returned unchanged, or the CommsError text on failure.
            return PrivateSensor(31);
        }
        public string PrivateGetPasswordStatus(bool AddToQueue)
        {
            if (!AddToQueue)
                return PrivateGetPasswordStatus();

            SensorUpdate ts;

            ts.MessageTyperequired = HydroLink.MessageType.Private;
            ts.ReturnValue = "";
            ts.SendParameter = Parameter.SETPASSWORDSTATUS;
            ts.ParamNumber = 31;
            ts.ExtraParameter = null;

            taskqueue.Add(ts);

            return "";
        }
        public HS_STATUS PrivateSetProductType(int ProductType)
        {
            // The product type is sent as decimal text, e.g. 72 becomes "72". This object's own
            // producttype and customconfigs are not changed here.
            if (string.Compare(PrivateSensor(78, Convert.ToString(ProductType)), "!") == 0)
                return HS_STATUS.HS_SUCCESS;
            else
                return HS_STATUS.HS_FAIL;
        }
        public HS_STATUS PrivateSetProductType(int ProductType, bool AddToQueue)
        {
            if (!AddToQueue)
                return PrivateSetProductType(ProductType);

            SensorUpdate ts;

            ts.MessageTyperequired = HydroLink.MessageType.Private;
            // ReturnValue takes the int itself, not its text, so code that reads queued entries
            // must allow for a non-string value here.
            ts.ReturnValue = ProductType;
            ts.SendParameter = Parameter.SETPRODUCTTYPE;
            ts.ParamNumber = 78;
            ts.ExtraParameter = null;

            taskqueue.Add(ts);

            return HS_STATUS.HS_SUCCESS;

        }
        public HS_STATUS PrivateMakeVirgin()
        {
            // Parameter 99 carries no argument, and success needs the reply "!".
            if (string.Compare(PrivateSensor(99), "!") == 0)
                return HS_STATUS.HS_SUCCESS;
            else
                return HS_STATUS.HS_FAIL;
        }
        public HS_STATUS PrivateMakeVirgin(bool AddToQueue)
        {
            if (!AddToQueue)
                return PrivateMakeVirgin();

            SensorUpdate ts;

            ts.MessageTyperequired = HydroLink.MessageType.Private;
            ts.ReturnValue = "";
            ts.SendParameter = Parameter.MAKEVIRGIN;
            ts.ParamNumber = 99;
            ts.ExtraParameter = null;

            taskqueue.Add(ts);

            return HS_STATUS.HS_SUCCESS;

        }

        public HS_STATUS PrivateResetFactory(string SensorID)
        {
            // Parameter 22 sends SensorID as its argument, and success needs the reply "!".
            if (string.Compare(PrivateSensor(22, SensorID), "!") == 0)
                return HS_STATUS.HS_SUCCESS;
            else
                return HS_STATUS.HS_FAIL;
        }
        /// <summary>
        /// With AddToQueue false this runs PrivateResetFactory; the queued entry carries SensorID
        /// in ReturnValue under parameter 22.
        /// </summary>
        public HS_STATUS PrivateMakeVirgin(bool AddToQueue, string SensorID)
        {
            if (!AddToQueue)
                return PrivateResetFactory(SensorID);

            SensorUpdate ts;

            ts.MessageTyperequired = HydroLink.MessageType.Private;
            ts.ReturnValue = SensorID;
            ts.SendParameter = Parameter.RESETFACTORY;
            ts.ParamNumber = 22;
            ts.ExtraParameter = null;

            taskqueue.Add(ts);

            return HS_STATUS.HS_SUCCESS;

        }

        /// <summary>
        /// Maps firmware text and product type to customconfigs. The firmware is expected as
        /// "&lt;code&gt; v&lt;version&gt;": "HS0102 v1.23" splits at the space into code "HS0102",
        /// then the second part splits at 'v' into "" and "1.23", which gives 1.23. A missing
        /// second part or a non-numeric version falls into the catch and counts as version 0.0.
        /// Null or "-99" firmware selects UNSPECIFIED.
        /// </summary>
        private void SetSensorConfig(string firmwareversion, int prodtype)
        {
            if (firmwareversion != null && firmwareversion != "-99")
            {
                string[] firmwareinfo;
                string code;
                double version;
                firmwareinfo = firmwareversion.Split(Convert.ToChar(" "));
                code = firmwareinfo[0];
                try
                {
                    firmwareinfo = firmwareinfo[1].Split(Convert.ToChar("v"));
                    version = Convert.ToDouble(firmwareinfo[1]);
                }
                catch
                {
                    version = 0.0f;
                }
                       
                
                switch (code)
                {
                    case "HS0029":
                        customconfigs = SensorConfig.HP02V1;
                        break;

                    case "HS0045":
                        // Version 1.49 selects PRE15, while 1.5 and above select POST15; a version
                        // that failed to parse is 0 and so selects PRE15.
                        if (version < 1.5f)
                            customconfigs = SensorConfig.HM05V1PRE15;
                        else
                            customconfigs = SensorConfig.HM05V1POST15;
                        break;

                    case "HS0046":
                        customconfigs = SensorConfig.HP02V2;
                        break;

                    case "HS0047":
                        customconfigs = SensorConfig.HM06;
                        break;

                    case "HS0063":
                        // Version 2.14 and above selects POST214, e.g. 2.13 selects PRE214; a
                        // version that failed to parse also selects PRE214.
                        if (version >= 2.14)
                            customconfigs = SensorConfig.HPORBPOST214;
                        else
                            customconfigs = SensorConfig.HPORBPRE214;
                        break;

                    case "HS0048":
                    case "HS0070":
                        customconfigs = SensorConfig.HT01;
                        break;

                    case "HS0077":
                    case "HS0089":
                        // For these codes the bits kept by mask 0xFFF0 choose the family, and the
                        // 8 bit chooses between paired configs. Example: 264 (0x108) masks to
                        // 0x100 = 1 << 8 and has the 8 bit set, so it selects HPXT; 256 selects
                        // HP03. A masked value that matches no case hits default, which leaves
                        // customconfigs as an earlier call set it.
                        switch (prodtype & 0xFFF0)
                        {
                            case 0:
                                customconfigs = SensorConfig.UNSPECIFIED;
                                break;

                            case (1 << 4):
                                customconfigs = SensorConfig.HPORB2;
                                break;

                            case (1 << 5):
                                if (((prodtype) & 8) > 0)
                                    customconfigs = SensorConfig.HPSE1;
                                else
                                    customconfigs = SensorConfig.HT02;
                                break;

                            case (1 << 6):
                                customconfigs = SensorConfig.HM07;
                                break;

                            case (1 << 7):
                                customconfigs = SensorConfig.HL01;
                                break;

                            case (1 << 8):
                                if (((prodtype) & 8) > 0)
                                    customconfigs = SensorConfig.HPXT;
                                else
                                    customconfigs = SensorConfig.HP03;
                                break;
                            default:
                                break;
                        }

                        break;

                    case "HS0102":
                        // Uses the same mask scheme as the codes above, with its own configs and
                        // an extra 1 << 9 family.
                        switch (prodtype & 0xFFF0)
                        {
                            case 0:
                                customconfigs = SensorConfig.UNSPECIFIED;
                                break;

                            case (1 << 4):
                                customconfigs = SensorConfig.HPORB3;
                                break;

                            case (1 << 5):
                                if (((prodtype) & 8) > 0)
                                    customconfigs = SensorConfig.HPSE2;
                                else
                                    customconfigs = SensorConfig.HT03;
                                break;

                            case (1 << 6):
                                // Exact values are tested here. 72 (0x48) and 76 (0x4C) both mask
                                // to 64 = 1 << 6; 72 gives HMXT, 76 gives HMXT_EX, and any other
                                // value in this family, such as 64, gives HM08.
                                if (prodtype == 72)
                                    customconfigs = SensorConfig.HMXT;
                                else if (prodtype == 76)
                                    customconfigs = SensorConfig.HMXT_EX;
                                else
                                    customconfigs = SensorConfig.HM08;
                                break;

                            case (1 << 7):
                                customconfigs = SensorConfig.HL01;
                                break;

                            case (1 << 8):
                                if (((prodtype) & 8) > 0)
                                    customconfigs = SensorConfig.HPXT2;
                                else
                                    customconfigs = SensorConfig.HP04;
                                break;

                            case (1 << 9):
                                // In the 1 << 9 family the low four bits decide: 513 (0x201) has
                                // low nibble 1 and gives HITEMPPROBE, 514 gives HITEMPMIX, and
                                // anything else gives UNSPECIFIED.
                                switch (prodtype & 0xF)
                                {
                                    case 1:
                                        customconfigs = SensorConfig.HITEMPPROBE;
                                        break;

                                    case 2:
                                        customconfigs = SensorConfig.HITEMPMIX;
                                        break;

                                    default:
                                        customconfigs = SensorConfig.UNSPECIFIED;
                                        break;
                                }
                                break;

                            default:
                                break;
                        }
                        break;

                    default:
                        // An unknown firmware code always resets to UNSPECIFIED, whereas unknown
                        // product bits under a known code leave the previous config in place.
                        customconfigs = SensorConfig.UNSPECIFIED;
                        break;

                }
            }
            else
                customconfigs = SensorConfig.UNSPECIFIED;


        }
        // Functions that send messages and handle returns from the sensor specific to the answer type from them.
        protected double ReadSensorDouble(int ParameterNumber)
        {
            // '\0' means no extra argument is sent.
            return ReadSensorDouble(ParameterNumber, '\0');
        }

        /// <summary>
        /// Sends a read and converts the reply to double. If the current culture uses "," as its
        /// decimal separator, "." in the reply is replaced first, so "12.5" becomes "12,5" and
        /// parses to 12.5. It returns CommsError on a link failure or exception, and -92 when a
        /// reply arrived but did not parse; errortext is "" in the -92 case.
        /// </summary>
        protected double ReadSensorDouble(int ParameterNumber, char ExtraParameter)
        {

            try
            {
                if (ExtraParameter == '\0')
                    HLStatus = hydrolinkcomms.SendMessage(sensoraddress, txnum, HydroLink.MessageType.Read, ParameterNumber, out data, sensortimeout);
                else
                    HLStatus = hydrolinkcomms.SendMessage(sensoraddress, txnum, HydroLink.MessageType.Read, ParameterNumber, ExtraParameter.ToString(), out data, sensortimeout);

                if (HLStatus != HydroLink.HLSTATUS.HL_SUCCESS)
                {
                    errortext = hydrolinkcomms.ErrorText;
                    return CommsError;
                }
                else
                {
                    if (System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",")
                        data = data.Replace(".", ",");

                    errortext = "";

                    try
                    {
                        return Convert.ToDouble(data);
                    }
                    catch
                    {
                        return -92;
                    }
                }

            }
            catch
            {
                errortext = "Parameter " + Convert.ToString(ParameterNumber) + " Read Exception";
                return CommsError;
            }

        }

        //function to read sensor int value
        private int ReadSensorInt(int ParameterNumber)
        {
            // Handles status the same way as ReadSensorDouble, but Convert.ToInt32 parses the
            // reply, so "12.5" fails and gives -92. A link failure or exception returns CommsError
            // converted to int.
            try
            {
                HLStatus = hydrolinkcomms.SendMessage(sensoraddress, txnum, HydroLink.MessageType.Read, ParameterNumber, out data, sensortimeout);

                if (HLStatus != HydroLink.HLSTATUS.HL_SUCCESS)
                {
                    errortext = hydrolinkcomms.ErrorText;
                    return Convert.ToInt32(CommsError);
                }
                else
                {
                    errortext = "";
                    try
                    {
                        return Convert.ToInt32(data);
                    }
                    catch
                    {
                        return -92;
                    }
                }
            }

            catch
            {
                errortext = "Parameter " + Convert.ToString(ParameterNumber) + " Read Exception";
                return Convert.ToInt32(CommsError);
            }

        }
        /// <summary>
        /// Sends SecondParameter as decimal text and is otherwise identical to the single-argument
        /// form.
        /// </summary>
        private int ReadSensorInt(int ParameterNumber, int SecondParameter)
        {
            try
            {
                HLStatus = hydrolinkcomms.SendMessage(sensoraddress, txnum, HydroLink.MessageType.Read, ParameterNumber, SecondParameter.ToString(), out data, sensortimeout);

                if (HLStatus != HydroLink.HLSTATUS.HL_SUCCESS)
                {
                    errortext = hydrolinkcomms.ErrorText;
                    return Convert.ToInt32(CommsError);
                }
                else
                {
                    errortext = "";
                    try
                    {
                        return Convert.ToInt32(data);
                    }
                    catch
                    {
                        return -92;
                    }
                }
            }

            catch
            {
                errortext = "Parameter " + Convert.ToString(ParameterNumber) + " Read Exception";
                return Convert.ToInt32(CommsError);
            }

        }

        // function to read sensor string value
        protected string ReadSensorString(int ParameterNumber)
        {
            // Returns the reply unchanged. A null reply with a success status also counts as
            // failure. The failure value is CommsError formatted with the "." number format, so
            // its text is the same on every device culture.
            try
            {
                HLStatus = hydrolinkcomms.SendMessage(sensoraddress, txnum, HydroLink.MessageType.Read, ParameterNumber, out data, sensortimeout);

                if (HLStatus != HydroLink.HLSTATUS.HL_SUCCESS || data == null)
                {
                    errortext = hydrolinkcomms.ErrorText;
                    return Convert.ToString(CommsError, UKDecimalSeperator);
                }
                else
                {
                    errortext = "";
                    return data;
                }
            }

            catch
            {
                errortext = "Parameter " + Convert.ToString(ParameterNumber) + " Read Exception";
                return Convert.ToString(CommsError, UKDecimalSeperator);
            }
        }
        protected string ReadSensorString(int ParameterNumber, int SecondParameter)
        {
            try
            {
                // Sends a single int argument as decimal text.
                HLStatus = hydrolinkcomms.SendMessage(sensoraddress, txnum, HydroLink.MessageType.Read, ParameterNumber, SecondParameter.ToString(), out data, sensortimeout);

                if (HLStatus != HydroLink.HLSTATUS.HL_SUCCESS || data == null)
                {
                    errortext = hydrolinkcomms.ErrorText;
                    return Convert.ToString(CommsError, UKDecimalSeperator);
                }
                else
                {
                    errortext = "";
                    return data;
                }
            }

            catch
            {
                errortext = "Parameter " + Convert.ToString(ParameterNumber) + " Read Exception";
                return Convert.ToString(CommsError, UKDecimalSeperator);
            }

        }

        protected string ReadSensorString(int ParameterNumber, int SecondParameter, int ThirdParameter)
        {
            try
            {
                // Joins the two ints with a space, so 3 and 7 send "3 7".
                HLStatus = hydrolinkcomms.SendMessage(sensoraddress, txnum, HydroLink.MessageType.Read, ParameterNumber, SecondParameter.ToString() + " " + ThirdParameter.ToString(), out data, sensortimeout);

                if (HLStatus != HydroLink.HLSTATUS.HL_SUCCESS || data == null)
                {
                    errortext = hydrolinkcomms.ErrorText;
                    return Convert.ToString(CommsError, UKDecimalSeperator);
                }
                else
                {
                    errortext = "";
                    return data;
                }
            }

            catch
            {
                errortext = "Parameter " + Convert.ToString(ParameterNumber) + " Read Exception";
                return Convert.ToString(CommsError, UKDecimalSeperator);
            }

        }

        protected string ReadSensorString(int ParameterNumber, char Mode)
        {
            try
            {
                // Sends the mode character alone as the argument, e.g. 'A' sends "A".
                HLStatus = hydrolinkcomms.SendMessage(sensoraddress, txnum, HydroLink.MessageType.Read, ParameterNumber, Mode.ToString(), out data, sensortimeout);

                if (HLStatus != HydroLink.HLSTATUS.HL_SUCCESS || data == null)
                {
                    errortext = hydrolinkcomms.ErrorText;
                    return Convert.ToString(CommsError, UKDecimalSeperator);
                }
                else
                {
                    errortext = "";
                    return data;
                }
            }

            catch
            {
                errortext = "Parameter " + Convert.ToString(ParameterNumber) + " Read Exception";
                return Convert.ToString(CommsError, UKDecimalSeperator);
            }

        }


        // functions to write to sensor.
        protected HS_STATUS WriteToSensor(int Parameter, double SensorValue)
        {
            // Passing '\0' as the mode sends the value alone.
            return WriteToSensor(Parameter, '\0', SensorValue);
        }
        protected HS_STATUS WriteToSensor(int Parameter, char Mode, double SensorValue)
        {
            // The value is formatted with the "." number format, and a mode other than '\0' is put
            // in front with a space: mode 'A' and 2.5 send "A 2.5", while mode '\0' sends "2.5".
            // The write succeeds only when the status is a success and the reply is exactly "!".
            string ValueToWrite = Convert.ToString(SensorValue, UKDecimalSeperator);

            if (ValueToWrite.IndexOf(",") > -1)
                ValueToWrite.Replace(",", ".");

            if (Mode != '\0')
                ValueToWrite = Mode.ToString() + " " + ValueToWrite;
            try
            {
                HLStatus = hydrolinkcomms.SendMessage(sensoraddress, txnum, HydroLink.MessageType.Write, Parameter, ValueToWrite, out data, sensortimeout);

                if (HLStatus != HydroLink.HLSTATUS.HL_SUCCESS || data != "!")
                {
                    errortext = hydrolinkcomms.ErrorText;
                    return HS_STATUS.HS_FAIL;
                }
                else
                {
                    errortext = "";
                    return HS_STATUS.HS_SUCCESS;
                }
            }
            catch
            {
                errortext = "Parameter " + Convert.ToString(Parameter) + " Write Exception";
                return HS_STATUS.HS_FAIL;
            }

        }
        protected HS_STATUS WriteToSensor(int Parameter, int SensorValue)
        {
            return WriteToSensor(Parameter, '\0', SensorValue);
        }
        /// <summary>
        /// Formats like the double overload: mode 'B' with 3 sends "B 3", and mode '\0' sends "3";
        /// the same "!" reply rule decides success.
        /// </summary>
        protected HS_STATUS WriteToSensor(int Parameter, char Mode, int SensorValue)
        {
            try
            {
                string ValueToWrite;

                if (Mode != '\0')
                    ValueToWrite = Mode.ToString() + " " + SensorValue.ToString();
                else
                    ValueToWrite = SensorValue.ToString();

                HLStatus = hydrolinkcomms.SendMessage(sensoraddress, txnum, HydroLink.MessageType.Write, Parameter, ValueToWrite, out data, sensortimeout);

                if (HLStatus != HydroLink.HLSTATUS.HL_SUCCESS || data != "!")
                {
                    errortext = hydrolinkcomms.ErrorText;
                    return HS_STATUS.HS_FAIL;
                }
                else
                {
                    errortext = "";
                    return HS_STATUS.HS_SUCCESS;
                }
            }
            catch
            {
                errortext = "Parameter " + Convert.ToString(Parameter) + " Write Exception";
                return HS_STATUS.HS_FAIL;
            }

        }
        /// <summary>
        /// Sends the single character with no mode, e.g. 'Y' sends "Y"; success again needs the
        /// reply "!".
        /// </summary>
        protected HS_STATUS WriteToSensor(int Parameter, char SensorValue)
        {
            try
            {
                string ValueToWrite = SensorValue.ToString();

                HLStatus = hydrolinkcomms.SendMessage(sensoraddress, txnum, HydroLink.MessageType.Write, Parameter, ValueToWrite, out data, sensortimeout);

                if (HLStatus != HydroLink.HLSTATUS.HL_SUCCESS || data != "!")
                {
                    errortext = hydrolinkcomms.ErrorText;
                    return HS_STATUS.HS_FAIL;
                }
                else
                {
                    errortext = "";
                    return HS_STATUS.HS_SUCCESS;
                }
            }
            catch
            {
                errortext = "Parameter " + Convert.ToString(Parameter) + " Write Exception";
                return HS_STATUS.HS_FAIL;
            }

        }
        /// <summary>
        /// Forwards with '\0', the value the double and int overloads treat as "no mode prefix".
        /// </summary>
        protected HS_STATUS WriteToSensor(int Parameter, string SensorValue)
        {
            return WriteToSensor(Parameter, '\0', SensorValue);
        }

    }
}
