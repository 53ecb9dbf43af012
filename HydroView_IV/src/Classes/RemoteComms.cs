/*
 * Serves live readings and text commands to remote clients over TCP and an FTDI USB serial device.
 * RunRemoteComms is a polling loop. It starts TCP listeners on ports 18 and 23 once, then every
 * half second accepts at most one client per port, opens or closes the USB device as the
 * ClassGlobal flags require, and sends stream packets or answers requests. Stream packets for port
 * 18 and for the serial device both come from GenerateStreamData, which reads the ClassGlobal view
 * arrays. Requests from port 23 and from the serial device both pass through ProcessRequest, which
 * collects characters in one shared static buffer until a carriage return and then hands the whole
 * line to GenerateReply.
 */
using System;
using HydroLinkProtocol;
using System.IO.Ports;
using System.Threading;
using System.Text;
using System.Reflection;
using System.Resources;
using System.Net;
using System.Net.Sockets;
using FTD2XXCompact;

namespace HydroView_IV.Classes
{
    /// <summary>
    /// Holds static state only, so every caller shares one loop guard, one stream interval, one
    /// echo setting and one partial-command buffer.
    /// </summary>
    static class RemoteComms
    {
        /// <summary>
        /// Set on the first call to RunRemoteComms and never cleared, so only one polling loop is
        /// ever started.
        /// </summary>
        static bool running = false;
        static int streaminterval = 5;   //default interval of 5 secs between stream packets
        static bool echo = true;
        /// <summary>
        /// Collects the text received so far until a carriage return arrives. Both the TCP request
        /// client and the serial device append to this same buffer.
        /// </summary>
        static string IncomingMessage;
        static string myipaddressstring;
        static IPAddress myipaddress;

        /// <summary>
        /// Interval in seconds between stream packets, used by both the network stream and the
        /// serial stream.
        /// </summary>
        public static int StreamInterval
        {
            get { return streaminterval; }
            set
            {
                // Accepts only 1 to 2999. A value such as 0 or 3000 is ignored and the previous
                // interval stays.
                if ((value > 0) && (value < 3000))
                {
                    streaminterval = value;
                }
            }
        }

        /// <summary>
        /// When true, input that does not yet end a command is sent straight back to the sender.
        /// </summary>
        public static bool Echo
        {
            get
            { return echo; }
            set
            { echo = value; }
        }


        /// <summary>
        /// Never returns on its first call, because the loop below runs forever, so the caller must
        /// run it on a thread it can spare. A later call only refreshes the IP fields and returns,
        /// because running is already true.
        /// </summary>
        public static void RunRemoteComms()
        {
            byte[] ReplyString = new byte[64];
            string TempString = null;
            uint Result;
            TcpListener streamListener = null;         //listens for stream clients on port 18
            TcpListener requestListener = null;        //listens for request clients on port 23
            TcpClient streamClient = null;             //the connected stream client on port 18
            NetworkStream streamClientStream = null;   //network stream of the port 18 client
            TcpClient requestClient = null;            //the connected request client on port 23
            NetworkStream requestClientStream = null;  //network stream of the port 23 client
            FTDIUSB ftd01 = new FTDIUSB();
            FTDIUSB.FT_STATUS ftd01status;
            // Time of the last network stream packet or banner; the next packet is due
            // streaminterval seconds after it.
            DateTime streamtime = DateTime.Now;

            // Starts one second ahead, so the serial stream's first packet is due one second later
            // than the network stream's first packet.
            DateTime streamtime02 = DateTime.Now.Add(new TimeSpan(0,0,1));    

            myipaddressstring = ClassGlobal.FindMyIPAddress();
            // Parse throws if FindMyIPAddress returns text that is not an address, and this
            // happens before the running check.
            myipaddress = IPAddress.Parse(myipaddressstring);  

            if (running == false)
            {
                running = true;
                string[] devices;

                //start listening on port 18
                if (streamListener == null)
                {
                    try
                    {
                        streamListener = new TcpListener(myipaddress, 18);
                        streamListener.Start();
                    }
                    catch
                    {
                        // A listener that fails to start stays null. Listeners are only created
                        // here, before the loop, so port 18 stays unavailable until the loop is
                        // started again.
                        streamListener = null;
                    }
                }

                //start listening on port 23
                if (requestListener == null)
                {
                    try
                    {
                        requestListener = new TcpListener(myipaddress, 23);
                        requestListener.Start();
                    }
                    catch
                    {
                        requestListener = null;
                    }
                }

                // Each pass handles every channel once and then sleeps 500 ms, so all timings
                // below come in steps of about half a second.
                while (true)
                {
                    //check for a client connection on port 18
                    if ((streamListener != null) && (streamClient == null))
                    {
                        // Pending is checked first so AcceptTcpClient never blocks the loop. Only
                        // one stream client is held; a new client waits until the current one is
                        // dropped after a failed write.
                        if (streamListener.Pending())
                        {
                            streamClient = streamListener.AcceptTcpClient();
                            streamClientStream = streamClient.GetStream();

                            try
                            {
                                if (ClassGlobal.EthernetStream)
                                {
                                    TempString = "================================================\n\r";

                                    // Encodes the banner line from offset 1 so that a form feed
                                    // can go in byte 0. The 48 equals signs plus CR LF are 50
                                    // bytes, plus the form feed makes 51, which fits a fresh
                                    // 64-byte buffer.
                                    ReplyString = new byte[64];
                                    Encoding.ASCII.GetBytes(TempString, 0, TempString.Length, ReplyString, 1);
                                    ReplyString[0] = (byte)'\f';  //clear screen for first line
                                    streamClientStream.Write(ReplyString, 0, TempString.Length + 1);

                                    TempString = "Hydro-View IV " + ClassGlobal.HydroViewVersion + "\n\r";
                                    ReplyString = Encoding.ASCII.GetBytes(TempString);
                                    streamClientStream.Write(ReplyString, 0, ReplyString.Length);

                                    TempString = "================================================\n\r";
                                    ReplyString = Encoding.ASCII.GetBytes(TempString);
                                    streamClientStream.Write(ReplyString, 0, ReplyString.Length);

                                    // Resets the timer so the first data packet follows the banner
                                    // by a full stream interval.
                                    streamtime = DateTime.Now;
                                }
                            }
                            catch
                            {
                                streamClient.Client.Close();
                                streamClient = null;
                            }
                        }
                    }

                    //if not connected to device, see if one is available
                    if (ftd01.DeviceOpen == false)
                    {
                        // The USB device is only opened while serial requests or serial streaming
                        // are enabled. It is checked on every pass, so enabling either flag opens
                        // the device within about half a second.
                        if (ClassGlobal.SIM01Request || ClassGlobal.SIM01Stream)
                        {
                            devices = new string[12];
                            // Lists up to 12 attached FTDI devices. Only the first one, index 0,
                            // is ever opened.
                            if (FTDIUSB.ListDeviceSerials(ref devices) == FTDIUSB.FT_STATUS.FT_OK)
                            {
                                try
                                {
                                    if (devices[0] != null)
                                    {
                                        ftd01.Open(0);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }

                    //close the device when it is no longer needed
                    if (ftd01.DeviceOpen && !ClassGlobal.SIM01Request && !ClassGlobal.SIM01Stream)
                    {
                        // Closing while both flags are off means the device is opened again by the
                        // block above once either flag is set.
                        try
                        {
                            ftd01.Close();
                        }
                        catch
                        {
                        }
                    }

                    //check for a client connection on port 23
                    if ((requestListener != null) && (requestClient == null))
                    {
                        // As with port 18, at most one request client is held, and Pending stops
                        // AcceptTcpClient from blocking.
                        if (requestListener.Pending())
                        {
                            requestClient = requestListener.AcceptTcpClient();
                            requestClientStream = requestClient.GetStream();
                        }
                    }

                    //do network streaming every x seconds

                    if ((streamClient != null) && streamClient.Client.Connected)
                    {
                        // Uses a strict later-than test on a 500 ms loop. With the default 5
                        // seconds, packets go out about every 5 to 5.5 seconds.
                        if ((DateTime.Now > streamtime.AddSeconds(streaminterval)) && (ClassGlobal.EthernetStream == true))
                        {
                            try
                            {
                                ReplyString = GenerateStreamData();
                                streamClientStream.Write(ReplyString, 0, ReplyString.Length);
                                // The timer only moves on after a successful write. On failure the
                                // client is dropped, which frees the slot for the next connection
                                // on port 18.
                                streamtime = DateTime.Now;
                            }
                            catch
                            {
                                streamClient.Client.Close();
                                streamClient = null;
                            }
                        }
                    }

                    //do SIM01 streaming every x seconds
                    if (ftd01.DeviceOpen)
                    {
                        if ((DateTime.Now > streamtime02.AddSeconds(streaminterval)) && (ClassGlobal.SIM01Stream == true))
                        {
                            // The timer moves before the write, so a failed write still waits a
                            // full interval before the next try on a reopened device.
                            streamtime02 = DateTime.Now;

                            try
                            {
                                ReplyString = GenerateStreamData();
                                // The packet bytes are turned back into a string, because the
                                // device's Write takes text.
                                ftd01status = ftd01.Write(Encoding.ASCII.GetString(ReplyString, 0, ReplyString.Length));
                                if (ftd01status != FTDIUSB.FT_STATUS.FT_OK)
                                {
                                    // Closing on a bad status lets the open-device block at the
                                    // top of the loop reopen the device on a later pass.
                                    ftd01.Close();
                                }

                            }
                            catch
                            {
                                ftd01.Close();
                            }
                        }
                    }

                    //do network request stream every half second
                    if (requestClient != null)
                    {
                        // When network requests are disabled, a connected request client stays
                        // connected but is neither read nor sent keep-alive bytes.
                        if (ClassGlobal.EthernetRequest)
                        {
                            if (requestClientStream.DataAvailable)
                            {
                                try
                                {
                                    ReplyString = new byte[64];
                                    // Reads up to 64 bytes into a fresh zeroed buffer. Unused
                                    // bytes stay zero and are trimmed away in ProcessRequest.
                                    requestClientStream.Read(ReplyString, 0, ReplyString.Length);
                                    ReplyString = ProcessRequest(ReplyString);
                                    // The reply may be a command answer, an echo of the input or
                                    // empty, depending on ProcessRequest.
                                    requestClientStream.Write(ReplyString, 0, ReplyString.Length);
                                }
                                catch
                                {
                                    requestClient.Client.Close();
                                    requestClient = null;
                                }
                            }
                            else
                            {
                                try     //used to keep poll requests alive
                                {
                                    // A failed write is also how a disconnected client is noticed,
                                    // which frees the port 23 slot for a new connection.
                                    requestClientStream.WriteByte((byte)0);
                                }
                                catch
                                {
                                    requestClient.Client.Close();
                                    requestClient = null;
                                }
                            }
                        }
                    }

                    //Do sim01 inquiries
                    if (ftd01.DeviceOpen && ClassGlobal.SIM01Request)
                    {
                        Result = 0;
                        // Result receives the number of bytes waiting in the device's receive
                        // queue; it is reset to 0 first so a failed call reads as empty.
                        ftd01.GetRXQueue(ref Result);
                        if (Result > 0)
                        {
                            ftd01.Read(out TempString);
                            ReplyString = Encoding.ASCII.GetBytes(TempString);
                            ReplyString = ProcessRequest(ReplyString);
                            ftd01status = ftd01.Write(Encoding.ASCII.GetString(ReplyString, 0, ReplyString.Length));
                            // A bad write status closes the device, and the block at the top of
                            // the loop reopens it on a later pass.
                            if (ftd01status != FTDIUSB.FT_STATUS.FT_OK) { ftd01.Close(); }
                        }
                    }

                    // This sleep sets the half-second polling rate for every channel.
                    Thread.Sleep(500);

                }
            }

        }

        /// <summary>
        /// Adds the received bytes to IncomingMessage and strips NUL characters from both ends.
        /// When the buffer then holds a carriage return, the whole buffer is answered by
        /// GenerateReply and then cleared. Otherwise the input is echoed or nothing is returned.
        /// Command text can arrive over several reads, such as "*0" and then "3\r".
        /// </summary>
        static byte[] ProcessRequest(byte[] IncomingRequest)
        {
            byte[] Reply;
            char[] trimchars = { (char)0 };  //null
            ASCIIEncoding en = new ASCIIEncoding();

            IncomingMessage += en.GetString(IncomingRequest,0,IncomingRequest.Length);
            IncomingMessage=IncomingMessage.Trim(trimchars);

            if (IncomingMessage.Contains("\r"))
            {
                Reply = (en.GetBytes(GenerateReply(IncomingMessage)));
                IncomingMessage = "";
            }
            else
            {
                // The echo returns the raw incoming array as given, not the trimmed text.
                if (echo)
                {Reply = IncomingRequest;}
                else
                {Reply = new byte[0];}
            }
            return Reply;
        }

        /// <summary>
        /// Finds the first '*', reads a two-character command number after it and an optional
        /// two-digit argument, then builds a reply framed by LF CR. An unknown command, or a
        /// message with no '*', gives "?10", and an out-of-range view number gives "?11".
        /// </summary>
        static string GenerateReply(string IncomingMessage)
        {
            int index;
            int command;
            int argument;
            string Reply="";
            ResourceManager rm = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            index=IncomingMessage.IndexOf('*');

            if(index>-1)
            {
                // Any text that does not parse, including a '*' at the end of the message, gives
                // command 0, which falls to the "?10" reply.
                try { command = Convert.ToInt32(IncomingMessage.Substring(index + 1, 2)); }
                catch { command = 0; }

                // Handles one- and two-digit commands. For "*05 02", the character at index+2 is
                // '5', so the argument comes from index+4 and is 2. For "*5 02", the character at
                // index+2 is a space, so the argument comes from index+3 and is also 2.
                try { if(IncomingMessage.Length>index+2) {
                       if (IncomingMessage.Substring(index+2,1)==" ")
                        {argument = Convert.ToInt32(IncomingMessage.Substring(index + 3, 2)); }
                      else
                        {argument = Convert.ToInt32(IncomingMessage.Substring(index + 4, 2)); }
                    }
                    else
                    { argument = -99; }
                }
                catch { argument = -99; }

                switch (command)
                {
                    case 3: Reply = "\n\r" + ClassGlobal.HydroViewVersion + "\n\r"; 
                        break;

                    case 4: Reply = "\n\r" + ClassGlobal.MainViewCount.ToString() + "\n\r";
                        break;

                    // The argument is a view number counted from 1, so view 1 reads
                    // ActiveSensors[0], which in turn indexes SensorList.
                    case 5: if ((argument > 0) && (argument <= ClassGlobal.MainViewCount))
                        {
                            if ((ClassGlobal.ActiveSensors[argument - 1] > -1) && (ClassGlobal.SensorList[ClassGlobal.ActiveSensors[argument - 1]] != null))
                            { Reply = "\n\r" + ClassGlobal.SensorList[ClassGlobal.ActiveSensors[argument - 1]].SensorName.Trim() + "\n\r"; }
                            else
                            { Reply = "\n\r" + "---" + "\n\r"; }
                        }
                        else
                        { Reply = "\n\r?11\n\r"; }
                        break;

                    case 6: if ((argument > 0) && (argument <= ClassGlobal.MainViewCount))
                        {
                            Reply = "\n\r";

                            // Maps the view's reading type to a localized name from the sensor
                            // setup resources. Types not listed here give "---".
                            switch (ClassGlobal.ActiveVariableType[argument - 1])
                            {
                                case ClassGlobal.DisplayVariable.Unscaled:
                                    Reply += rm.GetString("CBOPVarEText", ClassGlobal.Culture);
                                    break;

                                case ClassGlobal.DisplayVariable.Moisture:
                                    Reply += rm.GetString("CBOPVarBText", ClassGlobal.Culture);
                                    break;

                                case ClassGlobal.DisplayVariable.AvUnscaled:
                                    Reply += rm.GetString("CBOPVarFText", ClassGlobal.Culture);
                                    break;

                                case ClassGlobal.DisplayVariable.AvMoisture:
                                    Reply += rm.GetString("CBOPVarCText", ClassGlobal.Culture);
                                    break;

                                case ClassGlobal.DisplayVariable.AutotrackMoisture:
                                    Reply += rm.GetString("CBOPVarKText", ClassGlobal.Culture);
                                    break;

                                case ClassGlobal.DisplayVariable.AutotrackDeviation:
                                    Reply += rm.GetString("CBOPVarLText", ClassGlobal.Culture);
                                    break;

                                case ClassGlobal.DisplayVariable.Temperature:
                                    Reply += rm.GetString("CBOPVarJText", ClassGlobal.Culture);
                                    break;

                                case ClassGlobal.DisplayVariable.BRIX:
                                    Reply += rm.GetString("CBOPVarHText", ClassGlobal.Culture);
                                    break;

                                default:
                                    Reply += "---";
                                    break;
                            }

                            Reply += "\n\r";
                        }
                        else
                        { Reply = "\n\r?11\n\r"; }
                        break;

                    // Formats the view's current value with one decimal place in the display
                    // culture, so the decimal separator follows ClassGlobal.Culture.
                    case 7: if ((argument > 0) && (argument <= ClassGlobal.MainViewCount))
                        { Reply = "\n\r" + ClassGlobal.ActiveVariable[argument - 1].ToString("F1", ClassGlobal.Culture) + "\n\r"; }
                        else
                        { Reply = "\n\r?11\n\r"; }
                        break;

                    // The calibration list is returned as given, without the LF CR framing the
                    // other replies get.
                    case 10: Reply = ClassGlobal.Calibrations.GenerateCalibrationList();
                        break;

                    default: Reply = "\n\r?10\n\r";
                        break;
                    }
            }
            else
            {Reply = "\n\r?10\n\r"; }

            return Reply;
        }

        /// <summary>
        /// Builds one stream packet: the current date and time, a blank line, then one line per
        /// main view holding the sensor name, the reading type name, the value to one decimal place
        /// and, for averaged or autotrack types, a state word, all separated by tabs. The text is
        /// then wrapped in STX and ETX framing bytes. Any exception gives an empty array, so the
        /// callers then send zero bytes.
        /// </summary>
        static byte[] GenerateStreamData()
        {
            byte[] StreamBuffer;
            string Outputstring;
            int Streamindex;
            // Uses the same language resources as GenerateReply, so type names and state words
            // match the command replies.
            ResourceManager rm = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            
            try
            {
                Outputstring = DateTime.Now.ToString(ClassGlobal.Culture) + "\n\r\n\r";

                // The loop's step clause appends LF CR after every view, so each view ends its own
                // line, even when a later part of the row is skipped.
                for (int k = 0; k < ClassGlobal.MainViewCount; Outputstring+="\n\r", k++)
                {
                    // A negative sensor index or a missing sensor entry is shown as "---", so the
                    // row keeps its tab-separated columns.
                    if ((ClassGlobal.ActiveSensors[k] > -1) && (ClassGlobal.SensorList[ClassGlobal.ActiveSensors[k]] != null))
                    {
                        Outputstring += ClassGlobal.SensorList[ClassGlobal.ActiveSensors[k]].SensorName.Trim() + "\t";
                    }
                    else
                    {
                        Outputstring += "---\t";
                    }

                    switch (ClassGlobal.ActiveVariableType[k])
                    {
                        case ClassGlobal.DisplayVariable.Unscaled:
                            Outputstring += rm.GetString("CBOPVarEText", ClassGlobal.Culture);
                            break;

                        case ClassGlobal.DisplayVariable.Moisture:
                            Outputstring += rm.GetString("CBOPVarBText", ClassGlobal.Culture);
                            break;

                        case ClassGlobal.DisplayVariable.AvUnscaled:
                            Outputstring += rm.GetString("CBOPVarFText", ClassGlobal.Culture);
                            break;

                        case ClassGlobal.DisplayVariable.AvMoisture:
                            Outputstring += rm.GetString("CBOPVarCText", ClassGlobal.Culture);
                            break;

                        case ClassGlobal.DisplayVariable.AutotrackMoisture:
                            Outputstring += rm.GetString("CBOPVarKText", ClassGlobal.Culture);
                            break;

                        case ClassGlobal.DisplayVariable.AutotrackDeviation:
                            Outputstring += rm.GetString("CBOPVarLText", ClassGlobal.Culture);
                            break;

                        case ClassGlobal.DisplayVariable.Temperature:
                            Outputstring += rm.GetString("CBOPVarJText", ClassGlobal.Culture);
                            break;

                        case ClassGlobal.DisplayVariable.BRIX:
                            Outputstring += rm.GetString("CBOPVarHText", ClassGlobal.Culture);
                            break;

                        default:
                            Outputstring += "---";
                            break;
                    }

                    Outputstring += "\t";

                    Outputstring += ClassGlobal.ActiveVariable[k].ToString("F1", ClassGlobal.Culture);

                    switch (ClassGlobal.ActiveVariableType[k])
                    {
                        case ClassGlobal.DisplayVariable.AvMoisture:
                        case ClassGlobal.DisplayVariable.AvUnscaled:

                            // Averaged types add a word for whether the view is currently
                            // averaging or holding its value.
                            if (ClassGlobal.Averaging[k])
                            { Outputstring += "\t" + rm.GetString("AveragingText", ClassGlobal.Culture); }
                            else
                            { Outputstring += "\t" + rm.GetString("HoldingText", ClassGlobal.Culture); }

                            break;

                        case ClassGlobal.DisplayVariable.AutotrackMoisture:
                        case ClassGlobal.DisplayVariable.AutotrackDeviation:

                            // Autotrack types add an unstable or stable word from the view's
                            // DataInvalid flag.
                            if (ClassGlobal.DataInvalid[k])
                            { Outputstring += "\t" + rm.GetString("UnstableText", ClassGlobal.Culture); }
                            else
                            { Outputstring += "\t" + rm.GetString("StableText", ClassGlobal.Culture); }

                            break;

                        default:
                            break;
                    }
                }

                StreamBuffer = new byte[Outputstring.Length + 12];

                // The ASCII text is written from offset 4, leaving room for the four header bytes,
                // and the returned count is the number of text bytes.
                Streamindex = Encoding.ASCII.GetBytes(Outputstring, 0, Outputstring.Length, StreamBuffer, 4);
                StreamBuffer[0] = 2;        //STX start of text
                StreamBuffer[1] = (byte)'\f';    //clear screen
                StreamBuffer[2] = (byte)'\r';    //CR
                StreamBuffer[3] = (byte)'\n';    //LF
                Streamindex = Streamindex + 4;
                StreamBuffer[Streamindex] = 3;         //ETX End of text
                StreamBuffer[++Streamindex] = (byte)'\r';    //CR
                StreamBuffer[++Streamindex] = (byte)'\n';    //LF
                StreamBuffer[++Streamindex] = (byte)'\r';    //CR
                StreamBuffer[++Streamindex] = (byte)'\n';    //LF
            }

            catch
            {
                // An empty packet is returned on any failure, such as an array too short for
                // MainViewCount.
                StreamBuffer = new byte[0];
            }


            return StreamBuffer;

        }
       
    }
}
