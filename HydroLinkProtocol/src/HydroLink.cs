/*
 * Drives sensors on an addressed bus through one of three channel kinds: an FTDI USB device, a
 * serial port, or a TCP connection to a networked serial adapter. A caller picks the kind with
 * SetChannelType, gives an address and opens the channel. SendMessage and SearchNetwork then pass
 * each request through SendMessageParamCheck, CreateMessage and SendData, and read the answer back
 * through GetReply, which polls DataReceived. The channelopen and channelbusy flags are shared by
 * every public call and decide whether a channel may be reconfigured or used, and errortext holds
 * the text of the last outcome. The USB and serial devices stay open between calls, while the TCP
 * channel connects and closes around each exchange. Separate routines list USB devices, serial
 * ports and adapters that answer a UDP broadcast, and read or rewrite an adapter's IP address and
 * port.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.IO.Ports;
using System.Timers;
using System.Threading;
using System.Runtime.InteropServices;
using FTD2XXCompact;

namespace HydroLinkProtocol
{
    /// <summary>
    /// One instance owns one USB device object and one SerialPort for its whole life, so it drives
    /// a single channel at a time, and channeltype picks which of them SendData and DataReceived
    /// use. Public methods report their outcome as an HLSTATUS and leave a matching message in
    /// ErrorText.
    /// </summary>
    public class HydroLink
    {
        //Private members for thecommunications protocol
        private const byte STX = 0x02;   //Start of text
        private const byte ETX = 0x03;   //End of text
        private const byte DLE = 0x10;   //Used for byte Stuffing

        /// <summary>
        /// Decimal point in reply data. GetReply turns it into a comma when commaformat is set, so
        /// a reply of 12.5 reaches the caller as 12,5 and parses under the current culture.
        /// </summary>
        private const byte DECPOINT = (byte)'.';

        //Thread to enable us to setup the send time
        Thread SendDataThread;

        private string name;
        private IfaceType channeltype;

        /// <summary>
        /// Its meaning depends on channeltype. For USB it is a serial string starting with HY, or
        /// text ending in a space and a device index. For the serial channel it is the name given
        /// to SerialPort.PortName. For TCP it is an "ip:port" string split at its first colon.
        /// </summary>
        private string channeladdress;

        /// <summary>
        /// Each search clears its own list before refilling it, so results never pile up across
        /// searches; SearchNetwork does the same with sensors.
        /// </summary>
        private ArrayList serialportlist = new ArrayList();
        private ArrayList ipaddresslist = new ArrayList();
        private ArrayList usbdevicelist = new ArrayList();
        private ArrayList sensors = new ArrayList();

        /// <summary>
        /// These two flags gate every public call: sending and searching need the channel open and
        /// not busy, and changing the address or type needs it closed.
        /// </summary>
        private bool channelopen;
        private bool channelbusy;

        private string errortext;

        /// <summary>
        /// Both device objects are created once with the instance and reused on every open;
        /// channeltype decides which one is live.
        /// </summary>
        private	FTDIUSB USBDevice = new FTDIUSB();
        private SerialPort SerialDevice = new SerialPort();
        /// <summary>
        /// Holds the address SearchNetwork is probing, 1 to 16, and 0 when no scan is running.
        /// </summary>
        private int searchprogress = 0;
        /// <summary>
        /// Filled by Open on a TCP channel from the adapter's query reply, and replaced through
        /// EthernetDeviceConfig only after ConfigureEthernetDevice reports success.
        /// </summary>
        private EthernetDevice ethernetdeviceconfig;

        /// <summary>
        /// True when the current culture parses "1,1" as 1.1; set once in the constructor and read
        /// by GetReply.
        /// </summary>
        private bool commaformat;

        //Properties
        public string Name
        {
        	get
        	{
                return name;
        	}
        	set
        	{
                name = value;
        	}
        }

        public IfaceType ChannelType
        {
        	get
        	{
                return channeltype;
        	}
            private set
            {
                channeltype = value;
            }
        }
        public string ChannelAddress
        {
        	get
        	{
                return channeladdress;
        	}
        }
        public bool ChannelOpen
        {
        	get
        	{
                return channelopen;
        	}
            private set
            {
                channelopen = value;
            }
        }
        /// <summary>
        /// The list properties return the live ArrayList, not a copy, so the next search changes
        /// what a caller already holds.
        /// </summary>
        public ArrayList SerialPortList
        {
        	get
        	{
                return serialportlist;
        	}
            private set
            {
                ;
            }
        }
        public bool ChannelBusy
        {
        	get
        	{
                return channelbusy;
        	}
            private set
            {
                channelbusy = value;
            }
        }
        public ArrayList USBDeviceList
        {
        	get
        	{
                return usbdevicelist;
        	}
            private set
            {
                ;
            }
        }
        public ArrayList IPAddressList
        {
        	get
        	{
                return ipaddresslist;
        	}
            private set
            {
                ;
            }
        }
        public EthernetDevice EthernetDeviceConfig
        {
            get
            {
                return ethernetdeviceconfig;
            }
            set
            {
                // The new settings are written to the adapter first and stored only if that write
                // succeeds. A setter returns nothing, so a failed write only shows as an unchanged
                // EthernetDeviceConfig.
                if (this.ConfigureEthernetDevice(value) == true)
                {
                    ethernetdeviceconfig = value;
                }
            }
        }
        public ArrayList Sensors
        {
        	get
        	{
                return sensors;
        	}
        }
        public string ErrorText
        {
        	get
        	{
                return errortext;
        	}
            private set
            {
                errortext = value;
            }
        }
        public bool CommaFormat
        {
        	get
        	{
                return commaformat;
        	}
            private set
            {
                commaformat = value;
            }
        }
        public int SearchProgress
        {
        	get
        	{
                return searchprogress;
        	}
        }

        /// <summary>
        /// Starts with no address and no interface type, on a closed, idle channel.
        /// </summary>
        public HydroLink()
        {
            this.channeladdress = null;
            this.channelbusy = false;
            this.channelopen = false;
            this.channeltype = IfaceType.NoInterface;

            //Check whether the current culture uses a comma as decimal separator
            string TestString = "1,1";
            // In a culture whose decimal separator is a comma, "1,1" parses to 1.1. In a culture
            // using a dot, the comma is read as a group separator and the value is 11, so
            // commaformat ends false.
            double TestValue;
            if (double.TryParse(TestString, out TestValue) && TestValue == 1.1)
            {
                this.commaformat = true;
            }
            else
            {
                this.commaformat = false;
            }

            this.errortext = null;
            this.name = null;
        }

        /// <summary>
        /// Only allowed while the channel is closed, because Open, SendData and DataReceived branch
        /// on channeltype, and a change under an open device would route calls to the other device
        /// object.
        /// </summary>
        public HLSTATUS SetChannelType(IfaceType ChnlType)
        {
            if (this.ChannelOpen == false)
            {
                this.channeltype = ChnlType;
                this.errortext = "Channel Set";
                return HydroLink.HLSTATUS.HL_OK;
            }
            else
            {
                this.errortext = "Channel Already open";
                return HydroLink.HLSTATUS.HL_CHANNEL_OPEN;
            }
        }

        /// <summary>
        /// Runs the USB, serial and adapter searches in that order. The &amp;&amp; stops at the
        /// first failure, so later lists are not refreshed and ErrorText keeps the failing search's
        /// message. The adapter search alone waits up to about 7 seconds.
        /// </summary>
        public HLSTATUS SearchChannels()
        {
            if ((SearchUSB() == HLSTATUS.HL_OK) && (SearchSerial() == HLSTATUS.HL_OK) && (SearchEthernet() == HLSTATUS.HL_OK))
            {
                this.errortext = "Channels successfully found";
                return HLSTATUS.HL_OK;
            }
            else
            {
                return HLSTATUS.HL_FAIL;
            }
        }

        /// <summary>
        /// Runs a single search. Any failure, including HL_EXCEPTION or a type with no search, is
        /// reported as HL_FAIL, and a generic ErrorText replaces the search's own message.
        /// </summary>
        public HLSTATUS SearchChannels(IfaceType ChannelSearch)
        {
            HLSTATUS RetVal;

            switch (ChannelSearch)
            {
                case IfaceType.USBPort:
                    RetVal = SearchUSB();
                    break;
                case IfaceType.SerialPort:
                    RetVal = SearchSerial();
                    break;
                case IfaceType.Socket:
                    RetVal = SearchEthernet();
                    break;
                default:
                    RetVal = HLSTATUS.HL_INVALID_CHANNEL;
                    break;
            }

            if (RetVal == HLSTATUS.HL_OK)
            {
                this.errortext = "Channels successfully found";
                return HLSTATUS.HL_OK;
            }
            else
            {
                this.errortext = "Error searching for channels";
                return HLSTATUS.HL_FAIL;
            }
        }

        /// <summary>
        /// Only stores the address; nothing is checked against a device until OpenChannel opens it.
        /// Busy is tested before open, so an open and busy channel reports HL_CHANNEL_BUSY.
        /// </summary>
        public HLSTATUS SetChannelAddress(string ChannelAd)
        {
            if (channelbusy == true)
            {
                this.errortext = "Channel is Busy";
                return HLSTATUS.HL_CHANNEL_BUSY;
            }
            else
            {
                if (channelopen == true)
                {
                    this.errortext = "Channel is already open";
                    return HLSTATUS.HL_CHANNEL_OPEN;
                }
                else
                {
                    if (ChannelAd != null)
                    {
                        this.channeladdress = ChannelAd;
                        this.errortext = "Channel Address set";
                        return HLSTATUS.HL_OK;
                    }
                    else
                    {
                        this.errortext = "Channel Address not valid";
                        return HLSTATUS.HL_INVALID_ADDRESS;
                    }
                }
            }
        }

        /// <summary>
        /// Opens with the address stored by SetChannelAddress. With none stored, Open returns
        /// HL_INVALID_ADDRESS.
        /// </summary>
        public HLSTATUS OpenChannel()
        {
            return this.Open();
        }

        /// <summary>
        /// Makes the same checks as SetChannelAddress, then stores the address and opens it in one
        /// call. The address stays stored even when Open fails.
        /// </summary>
        public HLSTATUS OpenChannel(string ChannelAd)
        {
            if (channelbusy == true)
            {
                this.errortext = "Channel is Busy";
                return HLSTATUS.HL_CHANNEL_BUSY;
            }
            else
            {
                if (channelopen == true)
                {
                    this.errortext = "Channel is already open";
                    return HLSTATUS.HL_CHANNEL_OPEN;
                }
                else
                {
                    if (ChannelAd != null)
                    {
                        this.channeladdress = ChannelAd;
                        return this.Open();
                    }
                    else
                    {
                        this.errortext = "No Channel address set";
                        return HLSTATUS.HL_CHANNEL_NOT_SET;
                    }
                }
            }
        }

        /// <summary>
        /// The TCP case only clears the flag, because SendMessage and SearchNetwork make and close
        /// their own connection for each exchange.
        /// </summary>
        public HLSTATUS CloseChannel()
        {
            if (this.channelbusy == true)
            {
                this.errortext = "Channel is busy";
                return HLSTATUS.HL_CHANNEL_BUSY;
            }
            if (this.channelopen == false)
            {
                this.errortext = "No Channel is open";
                return HLSTATUS.HL_CHANNEL_NOT_OPEN;
            }
            switch (channeltype)
            {
                case IfaceType.USBPort:
                    FTDIUSB.FT_STATUS FoundStatus;
                    try
                    {
                        FoundStatus = USBDevice.Close();
                    }
                    catch
                    {
                        return HLSTATUS.HL_EXCEPTION;
                    }
                    if (FoundStatus == FTD2XXCompact.FTDIUSB.FT_STATUS.FT_OK)
                    {
                        this.channelopen = false;
                        this.errortext = "Channel closed successfully";
                        return HLSTATUS.HL_OK;
                    }
                    else
                    {
                        // The driver reports the handle as invalid, so the device cannot be used
                        // through it and the channel is marked closed even though HL_FAIL is
                        // returned.
                        if (FoundStatus == FTD2XXCompact.FTDIUSB.FT_STATUS.FT_INVALID_HANDLE)
                        {
                            this.ChannelOpen = false;
                        }
                        this.errortext = "Failed to close Channel";
                        return HLSTATUS.HL_FAIL;
                    }
                case IfaceType.SerialPort:
                    try
                    {
                        this.SerialDevice.Close();
                        this.channelopen = false;
                        this.errortext = "Channel closed successfully";
                        return HLSTATUS.HL_OK;
                    }
                    catch
                    {
                        this.errortext = "Failed to close channel";
                        return HLSTATUS.HL_FAIL;
                    }
                case IfaceType.Socket:
                    this.channelopen = false;
                    this.errortext = "Channel closed successfully";
                    return HLSTATUS.HL_OK;
                default:
                    this.errortext = "Invalid channel type";
                    return HLSTATUS.HL_INVALID_CHANNEL;
            }
        }

        /// <summary>
        /// Resets the USB device object whatever channeltype is, and marks the channel open when
        /// the reset succeeds.
        /// </summary>
        public HLSTATUS ResetUSBDevice()
        {
            FTDIUSB.FT_STATUS FoundStatus;
            try
            {
                FoundStatus = USBDevice.ResetDevice();
            }
            catch
            {
                return HLSTATUS.HL_EXCEPTION;
            }
            if (FoundStatus == FTDIUSB.FT_STATUS.FT_OK)
            {
                this.channelopen = true;
                this.errortext = "Channel reset successfully";
                return HLSTATUS.HL_OK;
            }
            else
            {
                this.errortext = "Failed to reset the Channel";
                return HLSTATUS.HL_FAIL;
            }
        }

        /// <summary>
        /// Scans every address without stopping at the first sensor found.
        /// </summary>
        public HLSTATUS SearchNetwork(int TimeOut)
        {
            return SearchNetwork(TimeOut, false);
        }
        /// <summary>
        /// Probes bus addresses 1 to 16 in turn. Each address gets up to three exchanges, and each
        /// uses TimeOut in milliseconds as the write, read and reply wait: private message 1, read
        /// 50 and read 78. A sensor counts as found when private message 1 gets a valid reply. With
        /// TimeOut 200 and no sensors present, the scan waits at least 16 × 200 ms = 3.2 s.
        /// </summary>
        public HLSTATUS SearchNetwork(int TimeOut, bool StopAtFirst)
        {
            int Address;
            int Len;
            HLSTATUS RetVal;
            byte[] ByteArray = new byte[64];
            byte SenAddress;
            byte HByte;
            byte LByte;
            byte BType;
            string RData = null;
            string Parameter;
            bool Foundfirst=false;
            // SensorInfo is a struct, so each sensors.Add below stores a boxed copy. Reusing this
            // one variable for the next address does not change entries already added.
            SensorInfo SensInfo = new SensorInfo();

            searchprogress = 1;

            int pos;
            TcpClient tcpClient = new TcpClient();
            string ipAddress = null;

            RData = null;

            #region "Check channel validity"
            if (this.channelopen == false)
            {
                this.errortext = "No Channel Open";
                return HLSTATUS.HL_CHANNEL_NOT_OPEN;
            }
            else
            {
                if (this.channelbusy == true)
                {
                    this.errortext = "Channel is currently in use";
                    return HLSTATUS.HL_CHANNEL_BUSY;
                }
            }
            #endregion

            // Marks the channel busy for the whole scan, so SendMessage calls made meanwhile get
            // HL_CHANNEL_BUSY until the flag is cleared after the loop.
            this.channelbusy = true;

            if (this.channeltype == IfaceType.Socket)
            {
                // A failed connect is only noted in ErrorText. Each SendData then fails on the
                // unconnected client, no sensor is added, and the scan ends with
                // HL_NO_SENSORS_FOUND.
                try
                {
                    pos = this.channeladdress.IndexOf(":");
                    ipAddress = this.channeladdress.Substring(0, pos);
                    string port = this.channeladdress.Substring(pos + 1, this.channeladdress.Length - pos - 1);

                    tcpClient.Connect(IPAddress.Parse(ipAddress), Convert.ToInt32(port));
                }
                catch
                {
                    this.errortext = "Couldn't make connection with remote device";
                }
            }

            this.sensors.Clear();

            for (Address = 1; Address < 17; Address++)
            {
                // With StopAtFirst, the flag set after a successful reply ends the loop at the
                // start of the next pass, so at most one sensor is recorded.
                if (Foundfirst == true)
                {
                    break;
                }

                searchprogress = Address;

                // Sends private message 1 with TXNum 0, which SendMessageParamCheck replaces by a
                // random message number. The reply carries the sensor's ID and name.
                SendMessageParamCheck(Address, out SenAddress, 0, out HByte, out LByte, MessageType.Private, out BType, 1, out Parameter);

                CreateMessage(ref ByteArray, SenAddress, HByte, LByte, BType, Parameter, null, out Len);

                RetVal = SendData(ByteArray, (uint)TimeOut, (uint)TimeOut, Len, ref tcpClient);
                if (RetVal == HLSTATUS.HL_OK)
                {
                    RetVal = GetReply(ref RData, ByteArray, (uint)TimeOut, ref tcpClient);
                }

                if (RetVal == HLSTATUS.HL_OK)
                {
                    if (StopAtFirst == true)
                    {
                        Foundfirst = true;
                    }
                    // The reply is split at its first space: the text before it is the ID and the
                    // trimmed rest is the name. So "1234 Probe A" gives ID "1234" and name "Probe
                    // A".
                    if (RData == null)
                    {
                        RData = "";
                    }
                    pos = RData.IndexOf(' ');
                    if (pos < 0)
                    {
                        pos = RData.Length;
                    }
                    SensInfo.Address = Address;
                    SensInfo.SensorID = RData.Substring(0, pos);
                    SensInfo.Name = RData.Substring(pos, RData.Length - pos);
                    SensInfo.Name = SensInfo.Name.Trim();

                    // The reply to read 50 is stored as the firmware version. If the send or the
                    // reply fails, RData is set to null, and that null skips the product-type read below.
                    SendMessageParamCheck(Address, out SenAddress, 0, out HByte, out LByte, MessageType.Read, out BType, 50, out Parameter);

                    CreateMessage(ref ByteArray, SenAddress, HByte, LByte, BType, Parameter, null, out Len);
                    RetVal = SendData(ByteArray, (uint)TimeOut, (uint)TimeOut, Len, ref tcpClient);
                    if (RetVal == HLSTATUS.HL_OK)
                    {
                        RetVal = GetReply(ref RData, ByteArray, (uint)TimeOut, ref tcpClient);
                    }

                    if (RetVal != HLSTATUS.HL_OK)
                    {
                        RData = null;
                    }
                    SensInfo.FirmwareVersion = RData;
                    SensInfo.ProductType = 0;

                    try
                    {
                        if (SensInfo.FirmwareVersion != null)
                        {
                            // The reply to read 78 is taken as a decimal product type. A "?"
                            // reply, text that does not parse as Int16, or any exception leaves
                            // ProductType at 0.
                            SendMessageParamCheck(Address, out SenAddress, 0, out HByte, out LByte, MessageType.Read, out BType, 78, out Parameter);

                            CreateMessage(ref ByteArray, SenAddress, HByte, LByte, BType, Parameter, null, out Len);
                            RetVal = SendData(ByteArray, (uint)TimeOut, (uint)TimeOut, Len, ref tcpClient);
                            if (RetVal == HLSTATUS.HL_OK)
                            {
                                RetVal = GetReply(ref RData, ByteArray, (uint)TimeOut, ref tcpClient);
                            }
                            if (RData != "?")
                            {
                                try
                                {
                                    SensInfo.ProductType = Convert.ToInt16(RData);
                                }
                                catch
                                {
                                    SensInfo.ProductType = 0;
                                }
                            }
                            else
                            {
                                SensInfo.ProductType = 0;
                            }
                        }
                    }
                    catch
                    {
                        SensInfo.ProductType = 0;
                    }

                    this.sensors.Add(SensInfo);
                }
            }

            searchprogress = 0;

            this.channelbusy = false;

            if (tcpClient.Client.Connected == true)
            {
                tcpClient.Client.Close();
            }

            // The result depends only on whether any sensor was added, not on the status of the
            // last exchange.
            if (this.sensors.Count > 0)
            {
                return HLSTATUS.HL_OK;
            }
            else
            {
                return HLSTATUS.HL_NO_SENSORS_FOUND;
            }
        }

        /// <summary>
        /// Sends one message with no data part and waits up to TimeOut ms for the matching reply,
        /// which is returned in RData; TXNum 0 asks for a random message number. The exchange runs
        /// under lock(this) with channelbusy set. The finally block clears the flag and closes any
        /// TCP connection on every return path, the early ones included.
        /// </summary>
        public HLSTATUS SendMessage(int Address, int TXNum, MessageType Type, int Message, out string RData, uint TimeOut)
        {
            byte SenAddress = 0;
            byte HByte = 0;
            byte LByte = 0;
            byte BType;
            int Len;
            string Parameter;
            int pos;

            byte[] ByteArray = new byte[150];
            string RData2 = null;

            TcpClient tcpClient = new TcpClient();
            string ipAddress = null;
			RData = null;

            try
            {
                this.errortext = "";
                #region "Check channel validity"
                if (this.channelopen == false)
                {
                    this.errortext = "No Channel Open";
                    RData = "";
                    return HLSTATUS.HL_CHANNEL_NOT_OPEN;
                }
                else
                {
                    if (this.channelbusy == true)
                    {
                        this.errortext = "Channel is currently in use";
                        RData = "";
                        return HLSTATUS.HL_CHANNEL_BUSY;
                    }
                }
                #endregion

                HLSTATUS RetVal;
                // A failed validation returns the status of the last failing check before anything
                // is sent or the channel is marked busy.
                RetVal = SendMessageParamCheck(Address, out SenAddress, TXNum, out HByte, out LByte, Type, out BType, Message, out Parameter);
                if (RetVal != HLSTATUS.HL_OK)
                {
                    RData = null;
                    return RetVal;
                }
                RData = null;
                RData2 = null;

                lock (this)
                {
                    this.channelbusy = true;

                    #region "Build DNS for IP Adress if required"
                    if (this.channeltype == IfaceType.Socket)
                    {
                        try
                        {
                            pos = this.channeladdress.IndexOf(":");
                            ipAddress = this.channeladdress.Substring(0, pos);
                            string port = this.channeladdress.Substring(pos + 1, this.channeladdress.Length - pos - 1);

                            tcpClient.Connect(IPAddress.Parse(ipAddress), Convert.ToInt32(port));
                        }
                        catch(Exception Ex)
                        {
                            this.errortext = "Error connecting to Ethernet Device: " + Ex.Message;
                            this.channelbusy = false;
                            return HLSTATUS.HL_EXCEPTION;
                        }
                    }
                    #endregion

                    CreateMessage(ref ByteArray, SenAddress, HByte, LByte, BType, Parameter, null, out Len);

                    RetVal = SendData(ByteArray, TimeOut, TimeOut, Len, ref tcpClient);
                    Thread.Sleep(10);
                    if (RetVal == HLSTATUS.HL_OK)
                    {
                        RetVal = GetReply(ref RData2, ByteArray, TimeOut, ref tcpClient);
                    }
                    else
                    {
                        this.channelbusy = false;

                        //Close the ethernet connection if we opened it
                        if (tcpClient.Client.Connected == true)
                        {
                            tcpClient.Client.Close();
                        }

                        return RetVal;
                    }
                    Thread.Sleep(10);
                    RData = RData2;

                    this.channelbusy = false;
                }
                return RetVal;
            }
            catch
            {
                return HLSTATUS.HL_EXCEPTION;
            }
            finally
            {
                if (this.channelbusy == true)
                {
                    this.channelbusy = false;
                }
                //Close the ethernet connection if we opened it
                if (tcpClient.Client.Connected == true)
                {
                    tcpClient.Client.Close();
                }
            }
        }

        /// <summary>
        /// Does the same exchange as the other SendMessage, but appends TData after the first
        /// parameter. The frame is built in a 250-byte buffer, and CreateMessage leaves out data
        /// that does not fit. This overload takes no lock and has no finally block, so busy is
        /// cleared by hand on each return path after it is set.
        /// </summary>
        public HLSTATUS SendMessage(int Address, int TXNum, MessageType Type, int Message, string TData, out string RData, uint Timeout)
        {
            byte SenAddress;
            byte HByte;
            byte LByte;
            byte BType;
            string Parameter;
            byte[] ByteArray = new byte[250];
            int Len;

            RData = null;
            int pos;
            string ipAddress;
            TcpClient tcpClient = new TcpClient();
            this.errortext = "";

            #region "Check channel validity"
            if (this.channelopen == false)
            {
                this.errortext = "No Channel Open";
                return HLSTATUS.HL_CHANNEL_NOT_OPEN;
            }
            else
            {
                if (this.channelbusy == true)
                {
                    this.errortext = "Channel is currently in use";
                    return HLSTATUS.HL_CHANNEL_BUSY;
                }
            }
            #endregion

            HLSTATUS RetVal;
            RetVal = SendMessageParamCheck(Address, out SenAddress, TXNum, out HByte, out LByte, Type, out BType, Message, out Parameter);
            if (RetVal != HLSTATUS.HL_OK)
            {
                return RetVal;
            }

            // TData is DLE-stuffed so that STX, ETX or DLE bytes in it cannot be read as framing.
            // For private message 201 the data goes out exactly as given.
            if (Type != MessageType.Private || Message !=201)
            {
                DLEStuff(ref TData);
            }

            CreateMessage(ref ByteArray, SenAddress, HByte, LByte, BType, Parameter, TData, out Len);

            this.channelbusy = true;
            #region "Build DNS for IP Adress if required"
            if (this.channeltype == IfaceType.Socket)
            {
                try
                {
                    pos = this.channeladdress.IndexOf(":");
                    ipAddress = this.channeladdress.Substring(0, pos);
                    string port = this.channeladdress.Substring(pos + 1, this.channeladdress.Length - pos - 1);

                    tcpClient.Connect(IPAddress.Parse(ipAddress), Convert.ToInt32(port));
                }
                catch
                {
                    this.errortext = "Error in Ethernet Connection";
                    this.channelbusy = false;
                    return HLSTATUS.HL_EXCEPTION;
                }
            }
            #endregion

            RetVal = this.SendData(ByteArray, Timeout, Timeout, Len, ref tcpClient);
            
            if (RetVal != HLSTATUS.HL_OK)
            {
                this.channelbusy = false;
                if (tcpClient.Client.Connected == true)
                {
                    tcpClient.Client.Close();
                }
                return RetVal;
            }

            // The TCP connection is closed after the reply wait, and the busy flag is cleared
            // whatever the reply status.
            RetVal = GetReply(ref RData, ByteArray, Timeout, ref tcpClient);

            if (tcpClient.Client.Connected == true)
            {
                tcpClient.Client.Close();
            }

            this.channelbusy = false;
            if (RetVal != HLSTATUS.HL_OK)
            {
                return RetVal;
            }
            else
            {
                this.errortext = "Message sent and received correctly";
                return HLSTATUS.HL_OK;
            }
        }

        /// <summary>
        /// Only the USB channel changes rate. Each BaudRate value maps to the same number of bits
        /// per second, e.g. B19200 to 19200, and any other value falls back to 9600. The serial
        /// channel is opened at a fixed 9600 in Open.
        /// </summary>
        public HLSTATUS SetBaudRate(BaudRate Baud)
        {
            HLSTATUS RetVal = HLSTATUS.HL_OK;
            try
            {
                switch (this.ChannelType)
                {
                    case IfaceType.NoInterface:
                        this.errortext = "No interface selected";
                        RetVal = HLSTATUS.HL_CHANNEL_NOT_SET;
                        break;
                    case IfaceType.SerialPort:
                        this.errortext = "Not implemented yet";
                        RetVal = HLSTATUS.HL_NOT_IMPLEMENTED;
                        break;
                    case IfaceType.Socket:
                        this.errortext = "Not implemented yet";
                        RetVal = HLSTATUS.HL_NOT_IMPLEMENTED;
                        break;
                    case IfaceType.USBPort:
                        FTDIUSB.FT_STATUS USBRetVal;
                        switch (Baud)
                        {
                            case HydroLink.BaudRate.B4800:
                                USBRetVal = USBDevice.SetBaudRate(4800);
                                break;
                            case HydroLink.BaudRate.B9600:
                                USBRetVal = USBDevice.SetBaudRate(9600);
                                break;
                            case HydroLink.BaudRate.B19200:
                                USBRetVal = USBDevice.SetBaudRate(19200);
                                break;
                            case HydroLink.BaudRate.B38400:
                                USBRetVal = USBDevice.SetBaudRate(38400);
                                break;
                            case HydroLink.BaudRate.B57600:
                                USBRetVal = USBDevice.SetBaudRate(57600);
                                break;
                            case HydroLink.BaudRate.B115200:
                                USBRetVal = USBDevice.SetBaudRate(115200);
                                break;
                            default:
                                USBRetVal = USBDevice.SetBaudRate(9600);
                                break;
                        }
                        if (USBRetVal == FTDIUSB.FT_STATUS.FT_OK)
                        {
                            RetVal = HLSTATUS.HL_OK;
                        }
                        else
                        {
                            this.errortext = "Baud rate not set";
                            RetVal = HLSTATUS.HL_FAIL;
                        }
                        break;
                }
            }
            catch
            {
                RetVal = HLSTATUS.HL_EXCEPTION;
            }
            return RetVal;
        }

        /// <summary>
        /// Asks the FTDI driver for device serial strings into a 12-slot array and keeps the
        /// non-null entries in the order returned.
        /// </summary>
        private HLSTATUS SearchUSB()
        {
            try
            {
                string[] DeviceList = new string[12];
                this.usbdevicelist.Clear();
                FTDIUSB.ListDeviceSerials(ref DeviceList);
                for (int Counter = 0; Counter < DeviceList.Length; Counter++)
                {
                    if (DeviceList[Counter] != null)
                    {
                        this.usbdevicelist.Add(DeviceList[Counter]);
                    }
                }
                return HLSTATUS.HL_OK;
            }
            catch
            {
                this.errortext = "USB Device Error occurred";
                return HLSTATUS.HL_EXCEPTION;
            }
        }

        /// <summary>
        /// Copies the port names the system reports into serialportlist; each one can be used as
        /// the address for the serial channel type.
        /// </summary>
        private HLSTATUS SearchSerial()
        {
            try
            {

                this.serialportlist.Clear();
                string[] PortNames;
                PortNames = SerialPort.GetPortNames();

                if (PortNames != null)
                {
                    for (int Counter = 0;Counter < PortNames.Length; Counter++)
                    {
                        this.serialportlist.Add(PortNames[Counter]);
                    }
                }
            }
            catch
            {
                this.errortext = "Error occurred searching serial ports";
                return HLSTATUS.HL_EXCEPTION;
            }
            return HLSTATUS.HL_OK;
        }
        
        /// <summary>
        /// Broadcasts an 18-byte UDP query to port 30718 and records every sender whose answer has
        /// byte 3 equal to 0xF9, stored as "ip:port".
        /// </summary>
        private HLSTATUS SearchEthernet()
        {
            Socket Listener = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            EthernetDevice Ethernet = new EthernetDevice();
            byte[] TransData = new byte[18];

            byte[] ReceiveData = new byte[256];
            IPEndPoint ReceiveIPEndPoint = new IPEndPoint(IPAddress.Parse("0.0.0.0"), 0);
            EndPoint Remote = (EndPoint)(ReceiveIPEndPoint);

            try
            {
                //Clear ipaddress list
                this.ipaddresslist.Clear();

                int i , Timeout;
                string temp;
                IPEndPoint Receive = new IPEndPoint(IPAddress.Broadcast, 30718);

                for (i = 0; i < 18; i++) //Flush the TransDta to zeroes
                {
                    TransData[i] = 0x00;
                }
                TransData[3] = 0xF8; //set to ID SET packet

                Listener.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                Listener.SendTo(TransData, (EndPoint)Receive);
                // Waits up to 7 s for a first answer, and each valid answer moves the deadline to
                // 700 ms later. The search therefore ends 0.7 s after the last answer, and
                // datagrams already queued are still drained after the deadline.
                Timeout = Environment.TickCount + 7000;
                while ((Environment.TickCount < Timeout) || (Listener.Available > 0))
                {
                    if (Listener.Available == 0)
                    {
                        Thread.Sleep(2);
                        continue;
                    }
                    Listener.ReceiveFrom(ReceiveData, ref Remote);

                    if (ReceiveData[3] == 0xF9)
                    {
                        // Remote is overwritten with each sender's endpoint. Its string form
                        // "a.b.c.d:port" is cut at the last colon to keep only the address.
                        temp = (Remote.ToString());
                        i = temp.LastIndexOf(':');
                        Ethernet.IPAddress = temp.Substring(0, i);
                        // The port is little-endian in bytes 24 and 25: byte 24 = 0x11 and byte 25
                        // = 0x27 give 0x2711 = 10001.
                        Ethernet.Port = (int)((ReceiveData[25] * 0x100) + ReceiveData[24]);
                        temp = Ethernet.IPAddress + ":" + Ethernet.Port;
                        this.ipaddresslist.Add(temp);
                        Timeout = Environment.TickCount + 700;
                    }
                }

                this.ipaddresslist.Sort();
                Listener.Close();
            }
            catch
            {
                this.errortext = "Error occurred searching IP Address list";
                Listener.Close();
                return HLSTATUS.HL_EXCEPTION;
            }
            return HLSTATUS.HL_OK;
        }

        /// <summary>
        /// Opens the device that channeltype and channeladdress select. A null address returns
        /// HL_INVALID_ADDRESS without setting ErrorText.
        /// </summary>
        private HLSTATUS Open()
        {
            FTDIUSB.FT_STATUS FoundStatus;
            int Unit;
            int Temp;
            string ipAddress;
            byte[] Command = new byte[18];
            byte[] Data = new byte[256];

            if (this.channeladdress == null)
            {
                return HLSTATUS.HL_INVALID_ADDRESS;
            }
            
            switch (this.channeltype)
            {
                case IfaceType.USBPort:
                    try
                    {
                        // An address starting with HY is used as a device serial string. Anything
                        // else must end in a space and a device index, so "USB 2" opens index 2.
                        // An address shorter than two characters makes Substring throw, which
                        // returns HL_EXCEPTION.
                        if (this.channeladdress.Substring(0, 2) == "HY")
                        {
                            FoundStatus = USBDevice.Open(this.channeladdress);
                        }
                        else
                        {
                            Temp = this.channeladdress.LastIndexOf(" ");
                            // The substring starts at the space, which int.Parse accepts as
                            // leading white space by default.
                            Unit = int.Parse(this.channeladdress.Substring(Temp, this.channeladdress.Length - Temp));
                            FoundStatus = USBDevice.Open(Unit);
                        }
                    }
                    catch
                    {
                        this.errortext = "Error occurred in USB driver";
                        return HLSTATUS.HL_EXCEPTION;
                    }

                    if (FoundStatus == FTDIUSB.FT_STATUS.FT_OK)
                    {
                        this.channelopen = true;
                        this.errortext = "Channel opened successfully";
                        return HLSTATUS.HL_OK;
                    }
                    else
                    {
                        this.errortext = "Failed to open Channel";
                        return HLSTATUS.HL_FAIL;
                    }
                case IfaceType.Socket:
                    // The TCP case keeps no connection open. It queries the adapter on port 30718
                    // of the address's host, not the address's own port, to fill
                    // ethernetdeviceconfig, and then closes.
                    TcpClient tcpClient = new TcpClient();
                    this.channelopen = true;
                                        
                    for (Temp = 0; Temp < 18; Temp++)
                    {
                        Command[Temp] = 0x00;
                    }
                    Command[3] = 0xF8;

                    try
                    {
                        int pos = this.channeladdress.IndexOf(":");
                        ipAddress = this.channeladdress.Substring(0, pos);

                        tcpClient.Connect(IPAddress.Parse(ipAddress), 30718);
                        
                        // Send the message to the connected TcpServer. 
                        NetworkStream ns = tcpClient.GetStream();
                                                
                        ns.Write(Command, 0, Command.Length);

                        Unit = 0;
                        // Waits for the adapter's reply with at most 500 short sleeps.
                        while ((tcpClient.Client.Available < 1) && (Unit++ < 500))
                        {
                            Thread.Sleep(1);
                        }

                        if (tcpClient.Client.Available > 0)
                        {
                            // Only the bytes available at that moment are read into the 256-byte
                            // buffer; the fields read below sit in bytes 3 to 7 and 24 to 25.
                            ns.Read(Data, 0, tcpClient.Client.Available);

                            if (Data[3] == 0xF9)
                            {
                                this.ethernetdeviceconfig.IPAddress = Convert.ToString(Data[4]) + "." + Convert.ToString(Data[5]) + "." + Convert.ToString(Data[6]) + "." + Convert.ToString(Data[7]);
                                if (Data[4] == 0x00 && Data[5] == 0x00 && Data[6] == 0x00 && Data[7] == 0x00)
                                {
                                    this.ethernetdeviceconfig.DHCP = true;
                                }
                                else
                                {
                                    this.ethernetdeviceconfig.DHCP = false;
                                }
                                // The port is little-endian, with the low byte at 24 and the high
                                // byte at 25, the same layout SearchEthernet reads.
                                this.ethernetdeviceconfig.Port = Data[25] * 256 + Data[24];
                            }
                            else
                            {
                                this.errortext = "Incorrect response from Ethernet Adapter";
                                this.channelopen = false;
                                if (tcpClient.Client.Connected == true)
                                {
                                    tcpClient.Client.Close();
                                }
                                return HLSTATUS.HL_FAIL;
                            }
                        }
                        else
                        {
                            this.errortext = "No response from Ethernet Adapter";
                            this.channelopen = false;
                            if (tcpClient.Client.Connected == true)
                            {
                                tcpClient.Client.Close();
                            }                            
                            return HLSTATUS.HL_TIMEOUT;
                        }

                        if (tcpClient.Client.Connected == true)
                        {
                            tcpClient.Client.Close();
                        }
                    }
                    catch
                    {
                        this.errortext = "Failed to connect to Ethernet Adapter";
                        this.channelopen = false;
                        tcpClient.Close();
                        return HLSTATUS.HL_FAIL;
                    }
                    break;
                case IfaceType.SerialPort:
                    try
                    {
                        // The serial line is fixed at 9600 baud, 8 data bits, no parity, one stop
                        // bit and no handshake. DTR is raised after the port opens.
                        this.SerialDevice.PortName = this.channeladdress;
                        this.SerialDevice.BaudRate = 9600;
                        this.SerialDevice.DataBits = 8;
                        this.SerialDevice.Handshake = Handshake.None;
                        this.SerialDevice.Parity = Parity.None;
                        this.SerialDevice.StopBits = StopBits.One;
                        this.SerialDevice.Open();
                        this.SerialDevice.DtrEnable = true;
                    }
                    catch (Exception ex)
                    {
                        this.errortext = ex.Message;
                        return HLSTATUS.HL_FAIL;
                    }
                    break;
                case IfaceType.NoInterface:
                    this.errortext = "No Interface Type selected";
                    return HLSTATUS.HL_FAIL;
                default:
                    this.errortext = "Invalid Interface Type selected";
                    return HLSTATUS.HL_FAIL;
            }

            // Reached by the TCP and serial cases; the USB case has already returned above.
            this.channelopen = true;
            this.errortext = "Successfully opened Channel";
            return HLSTATUS.HL_OK;
        }

        /// <summary>
        /// Turns the caller's numbers into the printable header bytes and the first parameter of a
        /// frame. Every check runs even after one fails, so every out value is always set.
        /// ErrorText holds the last failure's text, and the returned status is that of the last
        /// failing check.
        /// </summary>
        private HLSTATUS SendMessageParamCheck(int Address, out byte SensorAddress, int TXNum, out byte HighByte, out byte LowByte, MessageType Type,
                                              out byte ByteType, int Message, out string Parameter1)
        {
            HLSTATUS Foundstatus = HLSTATUS.HL_OK;

            Random RNG = new Random();

            // Returns 1 to 253, because the upper bound 254 is exclusive. This is the message
            // number used when TXNum is 0.
            int MessageNo = RNG.Next(1, 254);

            Parameter1 = null;

            #region "First byte checks"
            if (Address >0 && Address <=16)
            {
                // Addresses 1 to 16 become 0x41 to 0x50, the letters A to P, so address 3 becomes
                // 0x43, C. An address out of range gives the character 9 and HL_INVALID_ADDRESS.
                SensorAddress =Convert.ToByte(Address + 0x40);
            }
            else
            {
                SensorAddress = Convert.ToByte('9');
                this.errortext = "Invalid Address specified";
                Foundstatus = HLSTATUS.HL_INVALID_ADDRESS;
            }
            #endregion

            #region "Second byte check"
            if (TXNum == 0)
            {
                TXNum = MessageNo;
            }
            if (TXNum > 0 & TXNum <= 255)
            {
                // The message number is split into two nibbles, each offset by 0x40 to stay
                // printable. For example, 200 gives 200/16 = 12 → 0x4C and 200%16 = 8 → 0x48.
                // GetReply rebuilds the number the same way from the reply.
                HighByte = Convert.ToByte(TXNum / 16 + 0x40);
                LowByte = Convert.ToByte(TXNum % 16 + 0x40);
            }
            else
            {
                HighByte = Convert.ToByte('9');
                LowByte = Convert.ToByte('9');
                this.errortext = "Invalid Message Number specified";
                Foundstatus = HLSTATUS.HL_INVALID_MSGNO;
            }
            #endregion

            switch (Type)
            {
                case MessageType.Write:
                    ByteType = Convert.ToByte('W');
                    break;
                case MessageType.Action:
                    ByteType = Convert.ToByte('A');
                    break;
                case MessageType.Read:
                    ByteType = Convert.ToByte('R');
                    break;
                case MessageType.Private:
                    ByteType = Convert.ToByte('P');
                    break;
                default:
                    ByteType = 0;
                    this.errortext = "Invalid Message Type specified";
                    Foundstatus = HLSTATUS.HL_INVALID_MSGTYPE;
                    break;
            }
            char CharConvertor;

            // A private message carries the number as one character with that code, so 1 becomes
            // 0x01. Other types carry the decimal digits, so 50 becomes "50". Either form is then
            // DLE-stuffed.
            if (Message >0 & Message<=999)
            {
                if (Type == MessageType.Private)
                {
                    CharConvertor = (char)Message;
                    Parameter1 = Parameter1 + CharConvertor;
                }
                else
                {
                    Parameter1 = Convert.ToString(Message);
                }
                DLEStuff(ref Parameter1);
            }
            else
            {
                Parameter1 = "";
                this.errortext = "First mesage parameter is out of range";
                Foundstatus = HLSTATUS.HL_PARAMETER_1_OUT_OF_RANGE;            
            }
            return Foundstatus;
        }

        /// <summary>
        /// Puts a DLE before every STX, ETX and DLE character in Command so data cannot be taken
        /// for framing; GetReply's DLE_CHAR stage undoes this on replies. For example, 41 02 42
        /// becomes 41 10 02 42. After each insert, i moves past the original byte so it is not
        /// escaped twice.
        /// </summary>
        private void DLEStuff(ref string Command)
        {
            int i;
            int Length = 0;
            byte ByteConvertor;
            byte TestByte = DLE;
            char Character = Convert.ToChar(TestByte);

            string CharString = Convert.ToString(Character);

            // Command.Length is read on each pass, so the loop also reaches the characters shifted
            // right by each insert.
            for (i = 0; i < (Command.Length); i++)
            {
                Length++;
                ByteConvertor = Convert.ToByte(Command[i]);
                switch(ByteConvertor)
                {
                    case STX:
                        Command = Command.Insert(i, CharString);
                        i++;
                        Length++;
                        break;
                    case ETX:
                        Command = Command.Insert(i, CharString);
                        i++;
                        Length++;
                        break;
                    case DLE:
                        Command = Command.Insert(i, CharString);
                        i++;
                        Length++;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Fills SensorMessage from index 0 and returns the length used. The layout is FF FF, STX,
        /// address, two message-number bytes and the type letter. Then come Parameter1, a space and
        /// Parameter2 (private messages get no space), ETX and two checksum bytes. Parameter bytes,
        /// ETX and the checksum are written only while they fit in the buffer.
        /// </summary>
        private void CreateMessage(ref byte[] SensorMessage, byte SensorAddress, byte HighByte, byte LowByte, byte ByteType,
                                                string Parameter1, string Parameter2, out int MessageLength)
        {
            int MessageIndex = 0;
            int Checksum = 0;
            SensorMessage[0] = 0xFF;
            SensorMessage[1] = 0xFF;
            SensorMessage[2] = STX;
            SensorMessage[3] = SensorAddress;
            SensorMessage[4] = HighByte;
            SensorMessage[5] = LowByte;
            SensorMessage[6] = ByteType;

            MessageIndex = 7;
            for (int i = 0; i < Parameter1.Length; i++)
            {
                if (MessageIndex < SensorMessage.Length)
                {
                    SensorMessage[MessageIndex] = Convert.ToByte(Parameter1[i]);
                    MessageIndex++;
                }
            }

            // Only the TData overload of SendMessage passes a non-null Parameter2.
            if (Parameter2 != null)
            {
                if (ByteType != Convert.ToByte('P')) //Reserved for the Private message type
                {
                    SensorMessage[MessageIndex++] = Convert.ToByte(32);
                    //This is a whitespace character that seperates the parameters
                }
                for (int i = 0; i < Parameter2.Length; i++)
                {
                    if (MessageIndex < SensorMessage.Length)
                    {
                        SensorMessage[MessageIndex] = Convert.ToByte(Parameter2[i]);
                        MessageIndex++;
                    }
                }
            }

            if (SensorMessage.Length > MessageIndex)
            {
                SensorMessage[MessageIndex++] = ETX;
            }
            // The checksum is the XOR of the bytes from the address up to the last data byte. MessageIndex
            // has already moved past ETX, so MessageIndex - 1 is the ETX and is left out, as are FF FF and
            // STX.
            for (int i = 3; i < (MessageIndex - 1); i++)
            {
                Checksum = Checksum ^ SensorMessage[i];
            }

            // Each nibble is offset by 0x40 to stay printable. For example, address 1, message
            // number 17 and read 50 give 41 41 41 52 35 30, whose XOR is 0x16 and is sent as 0x41
            // 0x46, making the whole frame 12 bytes long.
            byte ChecksumByte = Convert.ToByte(Checksum / 16 + 0x40);
            byte ChecksumByte2 = Convert.ToByte(Checksum % 16 + 0x40);

            // The two checksum bytes are added only when both fit.
            if (SensorMessage.Length > (MessageIndex + 1))
            {
                SensorMessage[MessageIndex++] = ChecksumByte;
                SensorMessage[MessageIndex++] = ChecksumByte2;
            }
            MessageLength = MessageIndex;
        }

        /// <summary>
        /// Writes the first MessageLength bytes of Message on the current channel; GetReply reads
        /// the answer separately. For the TCP channel, EthernetPort must already be connected by
        /// the caller.
        /// </summary>
        private HLSTATUS SendData(byte[] Message, uint WriteTimeOut, uint ReadTimeout, int MessageLength, ref TcpClient EthernetPort)
        {
            FTDIUSB.FT_STATUS Status;
            string StringToSend = null;
            int i;
            string StringRetVal = null;

            switch (this.channeltype)
            {
                case IfaceType.USBPort:
                    try
                    {
                        // The driver timeouts are applied again on every send. If that fails, the
                        // device is closed, reopened by channeladdress and the timeouts are set
                        // once more, and only a second failure is reported.
                        Status = this.USBDevice.SetTimeOuts(WriteTimeOut, ReadTimeout);
                        Thread.Sleep(50);
                        if (Status != FTDIUSB.FT_STATUS.FT_OK)
                        {
                            Status = this.USBDevice.Close();
                            if (this.channeladdress.Substring(0, 2) == "HY")
                            {
                                Status = this.USBDevice.Open(this.ChannelAddress);
                            }
                            else
                            {
                                i = this.channeladdress.LastIndexOf(" ");
                                Status = this.USBDevice.Open(int.Parse(this.channeladdress.Substring(i, this.channeladdress.Length - i)));
                            }
                            Status = this.USBDevice.SetTimeOuts(WriteTimeOut, ReadTimeout);
                            Thread.Sleep(50);
                        }
                        if (Status != FTDIUSB.FT_STATUS.FT_OK)
                        {
                            this.errortext = "Error occurred in USB Driver";
                            return HLSTATUS.HL_EXCEPTION;
                        }
                        
                        for (i = 0; i < MessageLength; i++)
                        {
                            // Each byte becomes the char with the same code, so the string carries
                            // the frame byte for byte to the driver's string Write.
                            StringToSend = StringToSend + Convert.ToChar(Message[i]);
                        }

                        Status = this.USBDevice.Write(StringToSend);
                        // ReadTimeout is reused here as the receive-queue count. Anything already
                        // queued right after the write is read and dropped, and bytes that arrive
                        // later are left for GetReply. The write status is checked only after
                        // this.
                        ReadTimeout = 0;
                        this.USBDevice.GetRXQueue(ref ReadTimeout);
                        if (ReadTimeout > 0)
                        {
                            this.USBDevice.Read(out StringRetVal);
                        }
                        if (Status != FTDIUSB.FT_STATUS.FT_OK)
                        {
                            this.errortext = "Error occurred in USB Driver";
                            return HLSTATUS.HL_EXCEPTION;
                        }
                    }
                    catch
                    {
                        this.errortext = "Error occurred in USB Driver";
                        return HLSTATUS.HL_EXCEPTION;
                    }
                    break;
                case IfaceType.SerialPort:
                    try
                    {
                        this.SerialDevice.WriteTimeout = (int)WriteTimeOut;
                        // The send runs PrioritySend on its own thread at the highest priority,
                        // and Join makes SendData wait until that thread ends. WriteTimeout is set
                        // on the port first.
                        PriorityCalls SerialPriorty = new PriorityCalls(Message, MessageLength, this.SerialDevice);
                        this.SendDataThread = new Thread(new ThreadStart(SerialPriorty.PrioritySend));
                        this.SendDataThread.Priority = ThreadPriority.Highest;
                        this.SendDataThread.Start();
                        this.SendDataThread.Join();
                    }
                    catch
                    {
                        this.errortext = "Error occurred in Serial Port driver";
                        return HLSTATUS.HL_EXCEPTION;
                    }
                    break;
                case IfaceType.Socket:
                    try
                    {
                        NetworkStream ns = EthernetPort.GetStream();
                        ns.Write(Message, 0, MessageLength);
                    }
                    catch
                    {
                        this.errortext = "Error occurred in Ethernet Driver during send";
                        return HLSTATUS.HL_EXCEPTION;
                    }
                    break;
            }
            this.errortext = "Message successfully sent";
            return HLSTATUS.HL_OK;
        }

        /// <summary>
        /// Polls DataReceived until a whole reply frame has been checked or TimeOut ms pass,
        /// parsing with the MessageState stages. Command is the sent frame, which tells which
        /// address and message number the reply must carry. Reply gets the unescaped data bytes, or
        /// null when there were none, and HL_TIMEOUT is returned if no frame completes.
        /// </summary>
        private HLSTATUS GetReply(ref string Reply, byte[] Command, uint TimeOut, ref TcpClient EthernetPort)
        {
            int Counter = 0;
            long Timeout;
            MessageState Stage = MessageState.WAITING_FOR_STX;
            int SourceAdd = 0;
            int SourceMsg = 0;
            int RXChecksum = 0;
            int Checksum = 0;
            byte RXByte;
            string ReturnString = null;
            string RXMessageString = "";
            bool DataIsInvalid = false;
            HLSTATUS FoundStatus = HLSTATUS.HL_TIMEOUT;

            this.errortext = "timeout occured";
            try
            {
                Reply = null;
    
                // TimeOut is in milliseconds, counted against Environment.TickCount.
                Timeout=Environment.TickCount + TimeOut;
                while ((DataIsInvalid == false) && (Environment.TickCount < Timeout))
                {
                    // RXMessageString gathers everything received and Counter keeps its place, so
                    // each pass parses only new characters. Once a check has set a status other
                    // than HL_TIMEOUT, later chunks are still read but no longer parsed, and the
                    // loop runs on until the timeout.
                    if ((this.DataReceived(ref RXMessageString, ref EthernetPort) == true) && (FoundStatus == HLSTATUS.HL_TIMEOUT))
                    {
                        while ((Counter < RXMessageString.Length))
                        {
                            switch (Stage)
                            {
                                case MessageState.WAITING_FOR_STX:
                                    if (RXMessageString[Counter] == STX)
                                    {
                                        Stage = MessageState.ADDRESS_CHECK;
                                    }
                                    break;
                                case MessageState.ADDRESS_CHECK:
                                    // The reply address must be the request address plus 0x20, so
                                    // A (0x41) is answered as a (0x61). A private message whose
                                    // parameter is 0x11, or an action message whose parameter
                                    // starts with 13, accepts a reply from any address.
                                    if (RXMessageString[Counter] == (Command[3] + 0x20) || ((Command[6] == Convert.ToByte('P')) && (Command[7] == 0x11)) || ((Command[6] == Convert.ToByte('A')) && (Command[7] == 0x31) && (Command[8] == 0x33))) //0x20 is the bit that changes the Address from Mh to mh
                                    {
                                        Stage = MessageState.MESSAGE_NO_CHECK1;
                                        Checksum = Checksum ^ RXMessageString[Counter];
                                    }
                                    else
                                    {
                                        Stage = MessageState.WAITING_FOR_STX;
                                        Checksum = 0; //Clear out the Checksum
                                        this.errortext = "Reply came from incorrect Address";
                                        FoundStatus = HLSTATUS.HL_INVALID_ADDRESS;
                                    }
                                    break;
                                case MessageState.MESSAGE_NO_CHECK1:
                                    SourceMsg = (RXMessageString[Counter] - 64) * 16;
                                    Checksum = Checksum ^ RXMessageString[Counter];
                                    Stage = MessageState.MESSAGE_NO_CHECK2;
                                    break;
                                case MessageState.MESSAGE_NO_CHECK2:
                                    SourceMsg = SourceMsg + (RXMessageString[Counter] - 64);
                                    // Both numbers are rebuilt from their two nibbles offset by
                                    // 0x40. The reply must carry the request's number plus one, so
                                    // request 17 (41 41) needs reply 18 (41 42), and request 255
                                    // is answered by 0.
                                    SourceAdd = ((Command[4] - 64) * 16) + (Command[5] - 64); 
                                    Checksum = Checksum ^ RXMessageString[Counter];

                                    if ((SourceMsg == SourceAdd + 1) || ((SourceAdd == 0xff) && (SourceMsg == 0)))
                                    {
                                        Stage = MessageState.DATA_PROCESSING;
                                    }
                                    else
                                    {
                                        Stage = MessageState.WAITING_FOR_STX;
                                        Checksum = 0; //Clear out the Checksum
                                        this.errortext = "Reply had incorrect Message Number";
                                        FoundStatus = HLSTATUS.HL_INVALID_MSGNO;
                                    }
                                    break;
                                // Inside the data, STX restarts at the address check with the
                                // checksum cleared, ETX moves on to the checksum, and DLE marks
                                // the next byte as escaped. Every other byte is data and enters
                                // the checksum.
                                case MessageState.DATA_PROCESSING:
                                    RXByte = Convert.ToByte(RXMessageString[Counter]);
                                    switch (RXByte)
                                    {
                                        case STX:
                                            Stage = MessageState.ADDRESS_CHECK;
                                            Checksum = 0; //Clear out the Checksum
                                            break;
                                        case ETX:
                                            Stage = MessageState.CHECKSUM1;
                                            break;
                                        case DLE:
                                            Stage = MessageState.DLE_CHAR;
                                            Checksum = Checksum ^ RXMessageString[Counter];
                                            break;
                                        // The checksum uses the received dot even when a comma is
                                        // handed to the caller.
                                        case DECPOINT:
                                            if (this.commaformat == true)
                                            {
                                                ReturnString += ",";
                                                Checksum = Checksum ^ RXMessageString[Counter];
                                            }
                                            else
                                            {
                                                ReturnString = ReturnString + RXMessageString[Counter];
                                                Checksum = Checksum ^ RXMessageString[Counter];
                                            }
                                            break;
                                        default:
                                            ReturnString = ReturnString + RXMessageString[Counter];
                                            Checksum = Checksum ^ RXMessageString[Counter];
                                            break;
                                    }
                                    break;
                                case MessageState.DLE_CHAR:
                                    // An escaped byte must be STX, ETX or DLE, and it is added to
                                    // both the data and the checksum, as the DLE before it was.
                                    // Any other byte sets HL_INVALID_MESSAGE and leaves the stage
                                    // unchanged.
                                    if ((RXMessageString[Counter] == STX) || (RXMessageString[Counter] == ETX) || (RXMessageString[Counter] == DLE))
                                    {
                                        Stage = MessageState.DATA_PROCESSING;
                                        Checksum = Checksum ^ RXMessageString[Counter];
                                        ReturnString = ReturnString + RXMessageString[Counter];
                                        break;
                                    }
                                    else
                                    {
                                        this.errortext = "Reply contained invalid characters";
                                        FoundStatus = HLSTATUS.HL_INVALID_MESSAGE;
                                    }
                                    break;
                                case MessageState.CHECKSUM1:
                                    // The two checksum characters are decoded like the message
                                    // number, (c - 64) * 16 + (c - 64). ETX never entered the
                                    // running checksum, which matches how CreateMessage computes
                                    // it.
                                    RXChecksum = (Convert.ToInt16(RXMessageString[Counter]) - 64) * 16;
                                    Stage = MessageState.CHECKSUM2;
                                    break;
                                case MessageState.CHECKSUM2:
                                    RXChecksum = RXChecksum + (Convert.ToInt16(RXMessageString[Counter]) - 64);
                                    // Whether it matches or not, a completed checksum ends the
                                    // wait at once through DataIsInvalid.
                                    if (Checksum == RXChecksum)
                                    {
                                        Stage = MessageState.WAITING_FOR_STX;
                                        DataIsInvalid = true;
                                        errortext = "Message correctly received";
                                        FoundStatus = HLSTATUS.HL_OK;
                                    }
                                    else
                                    {
                                        errortext = "Checksum error in Reply";
                                        DataIsInvalid = true;
                                        FoundStatus = HLSTATUS.HL_CHECKSUM_ERROR;
                                    }
                                    break;
                                default:
                                    Stage = MessageState.WAITING_FOR_STX;
                                    Checksum = 0; //Clear out the Checksum
                                    break;
                            }
                            Counter++;
                        }
                    }
                }
                // Reply is set even on a timeout or error, either to the data gathered so far or
                // to null.
                Reply = ReturnString;

                return FoundStatus;
            }
            catch
            {
                return HLSTATUS.HL_EXCEPTION;
            }
        }

        /// <summary>
        /// Appends whatever bytes the current channel has waiting to Incoming, and returns true
        /// when some were read. Each call first sleeps 5 ms, which sets GetReply's polling rate.
        /// Driver errors and exceptions return false, which GetReply treats as no data.
        /// </summary>
        private bool DataReceived(ref string Incoming, ref TcpClient EthernetPort)
        {
            bool NewData = false;
            FTDIUSB.FT_STATUS Lost;
            uint Items=0;
            string RetString = null;
            byte[] UTF7Buffer = new byte[255];

            Thread.Sleep(5);
            int Length;
            switch (this.channeltype)
            {
                case IfaceType.USBPort:
                    try
                    {
                        // The queue count is read first, so Read is called only when bytes are
                        // waiting.
                        Lost = this.USBDevice.GetRXQueue(ref Items);
                        if (Lost == FTDIUSB.FT_STATUS.FT_OK)
                        {
                            if (Items > 0)
                            {
                                NewData = true;
                                Lost = this.USBDevice.Read(out RetString);
                                if (Lost == FTDIUSB.FT_STATUS.FT_OK)
                                {
                                    Incoming += RetString;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                    break;
                case IfaceType.SerialPort:
                    try
                    {
                        if (this.SerialDevice.BytesToRead > 0)
                        {
                            NewData = true;
                            // Reads up to 255 bytes per call. The '+' bytes are padded before
                            // UTF-7 decoding, because in UTF-7 a plus opens an encoded run and
                            // only "+-" stands for a literal plus.
                            Length = this.SerialDevice.Read(UTF7Buffer, 0, UTF7Buffer.Length);
                            RetString = System.Text.Encoding.UTF7.GetString(UTF7Pad(UTF7Buffer, ref Length), 0, Length);
                            Incoming += RetString;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                    break;
                case IfaceType.Socket:   
                    NetworkStream ns;
                    try
                    {
                        // EthernetPort is the connection made by the calling SendMessage or
                        // SearchNetwork. Available is checked first, so the Read below has data to
                        // return at once.
                        if (EthernetPort.Client.Available > 0)
                        {
                            ns = EthernetPort.GetStream();
                            Length = ns.Read(UTF7Buffer, 0, UTF7Buffer.Length);
                            RetString = System.Text.Encoding.UTF7.GetString(UTF7Pad(UTF7Buffer, ref Length), 0, Length);
                            NewData = true;
                            Incoming += RetString;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                    break;
            }
            return NewData;
        }

        /// <summary>
        /// Copies length bytes into a new array twice that long, puts a '-' after each '+', and grows
        /// length by the number of dashes added. For example, 31 2B 32 ("1+2") with length 3
        /// becomes 31 2B 2D 32 with length 4.
        /// </summary>
        private byte[] UTF7Pad(byte[] data, ref int length)
        {
            byte[] utf7 = new byte[length * 2];

            try
            {
                int i; 
                int p = 0;
                for (i = 0 ; i < length; i++)
                {
                    utf7[i + p] = data[i];
                    if (data[i] == '+')
                    {
                        p++;
                        utf7[i + p] = Convert.ToByte('-');
                    }
                }
                length +=  p;
                return utf7;
            }
            catch
            {
                return utf7;
            }
        }
        /// <summary>
        /// Writes NewSettings to the adapter at the host part of channeladdress, on port 30718, in
        /// two steps. First it sends the 18-byte query. Then it sends the adapter's own reply back
        /// with byte 3 set to 0xFD, bytes 4 to 7 set to the new IP and bytes 24 to 25 set to the
        /// new port. channeladdress must contain a colon, since only the host before it is used.
        /// Any parse, connection or reply failure returns false.
        /// </summary>
        private bool ConfigureEthernetDevice(EthernetDevice NewSettings)
        {
            byte[] Commmand = new byte[18];
            byte[] Data = new byte[256];
            byte[] TransData = new byte[256];
            byte[] TempIP = new byte[4];
            int Length;
            string ipAddress;
            TcpClient tcpClient = new TcpClient();

            //Flush the ARRAY's
            for (Length = 0; Length < 18; Length++)
            {
                Commmand[Length] = 0x00;
            }
            Commmand[3] = 0xF8; // Set DECIVE ID command

            int pos = this.channeladdress.IndexOf(":");

            ipAddress = this.channeladdress.Substring(0, pos);

            try
            {
                tcpClient.Connect(IPAddress.Parse(ipAddress), 30718);
                
                // Send the message to the connected TcpServer. 
                NetworkStream ns = tcpClient.GetStream();

                ns.Write(Commmand, 0, Commmand.Length);

                int TimeOut = 0;
                // Waits for the query reply the same way Open does, with at most 500 short sleeps.
                while ((tcpClient.Client.Available < 1) && (TimeOut++ < 500))
                {
                    Thread.Sleep(1);
                }

                if (tcpClient.Client.Available > 0)
                {
                    int Currentpos;
                    int oldpos;
                    // NumLocalBytes fixes the reply length once, and the write-back below sends
                    // exactly that many bytes.
                    int NumLocalBytes = tcpClient.Client.Available;
                    ns.Read(Data, 0, tcpClient.Client.Available);

                    if (Data[3] == 0xF9)
                    {
                        try
                        {
                            if (NewSettings.DHCP == true)
                            {
                                TempIP[0] = 0x00;
                            }
                            else
                            {
                                Currentpos = NewSettings.IPAddress.IndexOf(".");
                                TempIP[0] = Convert.ToByte(NewSettings.IPAddress.Substring(0, Currentpos));
                                oldpos = Currentpos;
                                Currentpos = NewSettings.IPAddress.IndexOf(".", Currentpos+1);
                                TempIP[1] = Convert.ToByte(NewSettings.IPAddress.Substring(oldpos+1, Currentpos-oldpos-1));
                                oldpos = Currentpos;
                                Currentpos = NewSettings.IPAddress.IndexOf(".", Currentpos + 1);
                                TempIP[2] = Convert.ToByte(NewSettings.IPAddress.Substring(oldpos + 1, Currentpos - oldpos - 1));
                                TempIP[3] = Convert.ToByte(NewSettings.IPAddress.Substring(Currentpos+1, NewSettings.IPAddress.Length - Currentpos-1));
                            }
                        }
                        catch
                        {
                            tcpClient.Close();
                            return false;
                        }

                        // The packet is exactly as long as the adapter's reply, and every byte not
                        // listed below is copied from it, so the other settings the adapter
                        // reported go back unchanged. A reply shorter than 26 bytes leaves the
                        // port out.
                        for (Currentpos =0; Currentpos < NumLocalBytes; Currentpos++)
                        {
                            switch (Currentpos)
                            {
                                case 3:
                                    TransData[3] = 0xFD;
                                    break;
                                case 4:
                                    TransData[4] = TempIP[0];
                                    break;
                                case 5:
                                    TransData[5] = TempIP[1];
                                    break;
                                case 6:
                                    TransData[6] = TempIP[2];
                                    break;
                                case 7:
                                    TransData[7] = TempIP[3];
                                    break;
                                case 24:
                                    // The port goes out little-endian, so 10001 gives 17 (0x11) in
                                    // byte 24 and 39 (0x27) in byte 25. A port above 65535
                                    // overflows Convert.ToByte, and the method returns false.
                                    TransData[24] = Convert.ToByte(NewSettings.Port%256);
                                    break;
                                case 25:
                                    TransData[25] = Convert.ToByte(NewSettings.Port/256);
                                    break;
                                default:
                                    TransData[Currentpos] = Data[Currentpos];
                                    break;

                            }
                        }
                        // Send the message to the connected TcpServer. 
                        ns.Write(TransData,0,NumLocalBytes);
                        
                    }
                    else
                    {
                        this.errortext = "Incorrect response from Ethernet Adapter";
                        if (tcpClient.Client.Connected == true)
                        {
                            tcpClient.Client.Close();
                        }
                        return false;
                    }
                }
                else
                {
                    this.errortext = "No response from Ethernet Adapter";
                    if (tcpClient.Client.Connected == true)
                    {
                        tcpClient.Client.Close();
                    }
                    return false;
                }
                tcpClient.Close();
                return true;

            }
            catch
            {
                tcpClient.Close();
                return false;
            }

        }

        //Some enum definitions
        #region "enums"

        private enum MessageState
        {
           /// <summary>
           /// GetReply's parser stages in frame order: STX, address, two message-number bytes, data
           /// with DLE escapes, then two checksum bytes.
           /// </summary>
           WAITING_FOR_STX,
	       ADDRESS_CHECK,
	       MESSAGE_NO_CHECK1,
	       MESSAGE_NO_CHECK2,
	       DATA_PROCESSING,
	       DLE_CHAR,
	       CHECKSUM1,
	       CHECKSUM2
        }

        public enum IfaceType
        {
            /// <summary>
            /// NoInterface is the constructor's default, and Open refuses it.
            /// </summary>
            SerialPort,USBPort,Socket,NoInterface,
            RS485 = SerialPort, Serial = USBPort
        }

        public enum BaudRate
        {
            /// <summary>
            /// SetBaudRate maps each value to the same rate on the USB channel.
            /// </summary>
            B4800, B9600, B19200, B38400, B57600, B115200
        }
        public enum HLSTATUS
        {
            /// <summary>
            /// Every public operation returns one of these, and ErrorText carries the matching
            /// message.
            /// </summary>
            HL_OK,HL_FAIL,HL_CHANNEL_OPEN,HL_CHANNEL_NOT_OPEN,HL_CHANNEL_NOT_SET,
            HL_INVALID_CHANNEL,HL_NO_SENSORS_FOUND,HL_CHANNEL_BUSY,HL_CHANNEL_NOT_BUSY,
            HL_CHECKSUM_ERROR,HL_TIMEOUT,HL_EXCEPTION,HL_INVALID_ADDRESS,HL_INVALID_MSGNO,
            HL_INVALID_MSGTYPE,HL_PARAMETER_1_OUT_OF_RANGE,HL_INVALID_MESSAGE,HL_NOT_IMPLEMENTED,
            HL_SUCCESS = HL_OK, HL_EXME = HL_INVALID_ADDRESS, NoError = HL_OK
        }

        public enum MessageType
        {
            /// <summary>
            /// SendMessageParamCheck sends these as the letters R, W, P and A. Private messages
            /// carry their first parameter as a raw character code instead of decimal digits.
            /// </summary>
            Read, Write, Private, Action,
            Reader = Read, READ = Read, READ_ACCESS = Read, MESSAGE_READ = Read, HL_REQUESTVALUE = Read,
            WRITE = Write, Writer = Write, MESSAGE_WRITE = Write, HL_GIVEVALUE = Write,
            ACTION_COMMAND = Action, ACTION_ARG = Action,
            // The program's names, each on the type whose case in SensorComms.ProcessQueue serves
            // its parameter: ActCmd serves the action commands and SpecialTest the private messages.
            GET = Read, Get = Read, READSINGLE = Read, RequestParameter = Read, Inquire_Reading = Read,
            Aimed = Read, HL80_Property = Read, Request = Read, Status = Read, QueryMessage = Read,
            GetData = Read, Read_Multiple_SPI = Read, Responsive = Read,
            SETPARAMETER = Write, Parameter_set = Write, HL80_Write = Write,
            ActCmd = Action, Command = Action, HL80_Action = Action, MSG_WBSAVE = Action, MEMSAVE = Action,
            Configuration_Set = Action, ActionMessage = Action,
            SpecialTest = Private, MSG_WBFACTORY = Private, BROADCAST = Private, Unannounced = Private,
            ReadListEntry = Private, WriteCommand = Private, ReadCommand = Private, ReadBlock = Private,
            Read_Memory32 = Private
        }
        #endregion

        public struct MessageStruct
        {
            public byte[] Message;
            public int MessageLength;
            public SerialPort SerialDevice;
        }

        public struct SensorInfo
        {
            /// <summary>
            /// Filled by SearchNetwork. Address is the bus address 1 to 16, SensorID and Name come
            /// from the reply to private message 1, FirmwareVersion comes from read 50, and
            /// ProductType comes from read 78, or is 0 when unknown. The BStr attributes set how
            /// the strings marshal to unmanaged callers.
            /// </summary>
            public int Address;
            [MarshalAs(UnmanagedType.BStr)]
            public string Name;
            [MarshalAs(UnmanagedType.BStr)]
            public string SensorID;
            public string FirmwareVersion;
            public Int32 ProductType;
        }

        public struct EthernetDevice
        {
            /// <summary>
            /// IPAddress is dotted text and DHCP is set when the adapter reports 0.0.0.0. Port
            /// comes from bytes 24 and 25 of the adapter's reply.
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)]
            public string IPAddress;
            public Int32 Port;
            public bool DHCP;
        }
    }
}
