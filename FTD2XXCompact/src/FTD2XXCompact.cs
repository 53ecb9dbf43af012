/*
 * Wraps the native D2XX driver through platform invoke so that one component instance owns one
 * open device handle plus a cached copy of its line settings. The static enumeration methods ask
 * the driver for its device list and copy each fixed-size native record into a managed struct with
 * decoded strings. Open resolves a device by serial or by position, then pushes the cached baud
 * rate, byte format and timeouts to it and purges both queues. Every later wrapper first checks
 * that the handle is nonzero, and a zero handle is the only "closed" marker that Close restores.
 * Settings changed while open stay cached after Close and are reapplied by the next Open.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace FTD2XXCompact
{
    /// <summary>
    /// One instance drives at most one device, and Open refuses a second device until Close has
    /// zeroed the handle.
    /// </summary>
    public class FTDIUSB : System.ComponentModel.Component
    {
#region "enum types"
    /// <summary>
    /// The numeric values arrive straight from the native calls, so each member's position from
    /// zero must match the driver's return codes; inserting or reordering members would mislabel
    /// every status.
    /// </summary>
    public enum FT_STATUS : int
	{
		FT_OK = 0,
		FT_INVALID_HANDLE,
		FT_DEVICE_NOT_FOUND,
		FT_DEVICE_NOT_OPENED,
		FT_IO_ERROR,
		FT_INSUFFICIENT_RESOURCES,
		FT_INVALID_PARAMETER,
		FT_INVALID_BAUD_RATE,
		FT_DEVICE_NOT_OPENED_FOR_ERASE,
		FT_DEVICE_NOT_OPENED_FOR_WRITE,
		FT_FAILED_TO_WRITE_DEVICE,
		FT_EEPROM_READ_FAILED,
		FT_EEPROM_WRITE_FAILED,
		FT_EEPROM_ERASE_FAILED,
		FT_EEPROM_NOT_PRESENT,
		FT_EEPROM_NOT_PROGRAMMED,
		FT_INVALID_ARGS,
		FT_OTHER_ERROR,
		FT_NO_DEVICE_NUMBER_DEFINED,
		FT_DEVICE_ALREADY_OPEN
	};

	/// <summary>
	/// Only these three chip values have names; DeviceString maps any other number the driver
	/// reports to "Unknown Device".
	/// </summary>
	public enum FT_DEVICE : int
	{
		FT_DEVICE_232BM = 0,
		FT_DEVICE_232AM = 1,
		FT_DEVICE_100AX = 2
	};
#endregion

#region "constants"
    /// <summary>
    /// The numeric rate is passed unchanged to the driver, so these names are conveniences and any
    /// other UInt32 can be handed to SetBaudRate.
    /// </summary>
    public const UInt32 FT_BAUD_300 = 300;
    public const UInt32 FT_BAUD_600 = 600;
    public const UInt32 FT_BAUD_1200 = 1200;
    public const UInt32 FT_BAUD_2400 = 2400;
    public const UInt32 FT_BAUD_4800 = 4800;
    public const UInt32 FT_BAUD_9600 = 9600;
    public const UInt32 FT_BAUD_14400 = 14400;
    public const UInt32 FT_BAUD_19200 = 19200;
    public const UInt32 FT_BAUD_38400 = 38400;
    public const UInt32 FT_BAUD_57600 = 57600;
    public const UInt32 FT_BAUD_115200 = 115200;
    public const UInt32 FT_BAUD_230400 = 230400;
    public const UInt32 FT_BAUD_460800 = 460800;
    public const UInt32 FT_BAUD_921600 = 921600;

	/// <summary>
	/// The high-bit listing flags tell FT_ListDevices what to return; GetNoOfDevices uses the
	/// number-only flag to get just a count.
	/// </summary>
	public const UInt32 FT_LIST_NUMBER_ONLY = 0x80000000;
	public const UInt32 FT_LIST_BY_INDEX = 0x40000000;
	public const UInt32 FT_LIST_ALL = 0x20000000;

	/// <summary>
	/// Selects how FT_OpenEx reads its first argument; Open(string) passes a NUL-terminated ASCII
	/// serial together with the serial-number flag.
	/// </summary>
	public const UInt32 FT_OPEN_BY_SERIAL_NUMBER = 1;
	public const UInt32 FT_OPEN_BY_DESCRIPTION = 2;
	public const UInt32 FT_OPEN_BY_LOCATION = 4;

	/// <summary>
	/// Word length uses the literal bit count, while stop bits and parity are driver codes starting
	/// at zero, so for example FT_STOP_BITS_2 is 2 but FT_STOP_BITS_1 is 0.
	/// </summary>
	public const byte FT_BITS_8 = 8;
	public const byte FT_BITS_7 = 7;
	public const byte FT_BITS_6 = 6;
	public const byte FT_BITS_5 = 5;
	public const byte FT_STOP_BITS_1 = 0;
	public const byte FT_STOP_BITS_1_5 = 1;
	public const byte FT_STOP_BITS_2 = 2;
	public const byte FT_PARITY_NONE = 0;
	public const byte FT_PARITY_ODD = 1;
	public const byte FT_PARITY_EVEN = 2;
	public const byte FT_PARITY_MARK = 3;
	public const byte FT_PARITY_SPACE = 4;
	/// <summary>
	/// The flow-control codes occupy distinct bits of a 16-bit value.
	/// </summary>
	public const UInt16 FT_FLOW_NONE = 0;
	public const UInt16 FT_FLOW_RTS_CTS = 0x0100;
	public const UInt16 FT_FLOW_DTR_DSR = 0x0200;
	public const UInt16 FT_FLOW_XON_XOFF = 0x0400;
	/// <summary>
	/// The purge bits can be OR-ed together, so RX|TX gives 3, the mask Open uses to empty both
	/// queues.
	/// </summary>
	public const byte FT_PURGE_RX = 1;
	public const byte FT_PURGE_TX = 2;
	public const UInt32 FT_EVENT_RXCHAR = 1;
	public const UInt32 FT_EVENT_MODEM_STATUS = 2;
#endregion

#region DLL Functions
    //FT_GetDeviceInfoList device information node
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    private unsafe struct FT_DEVICE_LIST_INFO_NODE {
        /// <summary>
        /// The fields stay in declaration order with sequential layout so that each array element
        /// lines up byte for byte with one native record written by FT_GetDeviceInfoList.
        /// </summary>
        public UInt32 Flags;
        public UInt32 Type;
        public UInt32 ID;
        public UInt32 LocId;
        /// <summary>
        /// Inline fixed buffers of 16 and 64 bytes hold the NUL-terminated serial and description
        /// inside the record; GetAllDeviceInfo copies them out up to the first zero.
        /// </summary>
        public fixed byte SerialNumber[16];
        public fixed byte Description[64];
        /// <summary>
        /// This field is never read, but it keeps the record the same size as the native one so
        /// that consecutive array elements stay aligned.
        /// </summary>
        UInt32 ftHandle;
    };

    /// <summary>
    /// A managed copy of one device record that public callers receive, with the fixed byte buffers
    /// already decoded into strings; an unfilled slot has null strings.
    /// </summary>
    public struct safeNodeList{
        public UInt32 Flags;
        public UInt32 Type;
        public UInt32 ID;
        public UInt32 LocId;
        public string SerialNumber;
        public string Description;
    };

    /// <summary>
    /// The pointer overload lets the first argument be an output location, as GetNoOfDevices does
    /// with the address of its count.
    /// </summary>
    [DllImport("FTD2XX.dll", CharSet = CharSet.Ansi)]
	unsafe private static extern FT_STATUS FT_ListDevices(
		void* pvArg1,
		void* pvArg2,
		UInt32 dwFlags);

    /// <summary>
    /// This overload passes the first argument by value as a plain number rather than as a pointer.
    /// </summary>
    [DllImport("FTD2XX.dll", CharSet = CharSet.Ansi)]
    unsafe private static extern FT_STATUS FT_ListDevices(
       UInt32 pvArg1,
       void* pvArg2,
       UInt32 dwFlags);

	/// <summary>
	/// Opens by position in the driver's device list; only Open(int) uses it.
	/// </summary>
	[DllImport("FTD2XX.dll", CharSet = CharSet.Ansi)]
	private static extern FT_STATUS FT_Open(
		UInt32 uiPort,
		ref UInt32 ftHandle);

    /// <summary>
    /// The first argument is read according to dwFlags; Open(string) pins a byte array and passes
    /// its address.
    /// </summary>
    [DllImport("FTD2XX.dll", CharSet = CharSet.Ansi)]
	unsafe private static extern FT_STATUS FT_OpenEx(
		void* pvArg1,
		UInt32 dwFlags,
		ref UInt32 ftHandle);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_Close(
		UInt32 ftHandle);

	/// <summary>
	/// The caller supplies a pinned buffer of at least dwBytesToRead bytes, and the count actually
	/// read comes back through the last argument.
	/// </summary>
	[DllImport("FTD2XX.dll")]
	unsafe private static extern FT_STATUS FT_Read(UInt32 ftHandle,
		void* lpBuffer,
		UInt32 dwBytesToRead,
		ref UInt32 lpdwBytesReturned);

	[DllImport("FTD2XX.dll")]
	unsafe private static extern FT_STATUS FT_Write(UInt32 ftHandle,
		void* lpBuffer,
		UInt32 dwBytesToRead,
		ref UInt32 lpdwBytesWritten);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_SetBaudRate(
		UInt32 ftHandle,
		UInt32 dwBaudRate);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_SetDataCharacteristics(
		UInt32 ftHandle,
		byte uWordLength,
		byte uStopBits,
		byte uParity);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_SetFlowControl(
		UInt32 ftHandle,
		char usFlowControl,
		byte uXon,
		byte uXoff);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_SetDtr(
		UInt32 ftHandle);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_ClrDtr(
		UInt32 ftHandle);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_SetRts(
		UInt32 ftHandle);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_ClrRts(
		UInt32 ftHandle);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_GetModemStatus(
		UInt32 ftHandle,
		ref UInt32 lpdwModemStatus);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_SetChars(
		UInt32 ftHandle,
		byte uEventCh,
		byte uEventChEn,
		byte uErrorCh,
		byte uErrorChEn);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_Purge(
		UInt32 ftHandle,
		UInt32 dwMask);

	/// <summary>
	/// Both timeouts are in milliseconds; Read and Write call this again before every transfer
	/// using the cached values.
	/// </summary>
	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_SetTimeouts(
		UInt32 ftHandle,
		UInt32 dwReadTimeout,
		UInt32 dwWriteTimeout);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_GetQueueStatus(
		UInt32 ftHandle,
		ref UInt32 lpdwAmountInRxQueue);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_SetBreakOn(
		UInt32 ftHandle);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_SetBreakOff(
		UInt32 ftHandle);

	/// <summary>
	/// Reports the receive and transmit queue byte counts and the event bits in a single call; Read
	/// uses the receive count to size its buffer.
	/// </summary>
	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_GetStatus(
		UInt32 ftHandle,
		ref UInt32 lpdwAmountInRxQueue,
		ref UInt32 lpdwAmountInTxQueue,
		ref UInt32 lpdwEventStatus);

	[DllImport("FTD2XX.dll")]
	unsafe private static extern FT_STATUS FT_SetEventNotification(
		UInt32 ftHandle,
		UInt32 dwEventMask,
		void* pvArg);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_ResetDevice(
		UInt32 ftHandle);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_SetDivisor(
		UInt32 ftHandle,
		char usDivisor);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_GetLatencyTimer(
		UInt32 ftHandle,
		ref byte pucTimer);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_SetLatencyTimer(
		UInt32 ftHandle,
		byte ucTimer);

    [DllImport("FTD2XX.dll")]
    private static extern FT_STATUS FT_GetBitMode(
         UInt32 ftHandle,
         ref byte pucMode);

    [DllImport("FTD2XX.dll")]
    private static extern FT_STATUS FT_SetBitMode(
            UInt32 ftHandle,
            byte ucMask,
            byte ucEnable);

	[DllImport("FTD2XX.dll")]
	private static extern FT_STATUS FT_SetUSBParameters(
		UInt32 ftHandle,
		UInt32 dwInTransferSize,
		UInt32 dwOutTransferSize);

    [DllImport("FTD2XX.dll", CharSet = CharSet.Ansi)]
    unsafe private static extern FT_STATUS FT_CreateDeviceInfoList(
            UInt32* lpdwNumDevs);

    [DllImport("FTD2XX.dll", CharSet = CharSet.Ansi)]
    unsafe private static extern FT_STATUS FT_GetDeviceInfoList(
            void* pDest,
            UInt32* lpdwNumDevs);

    /// <summary>
    /// The serial and description arrays are marshalled as 16- and 64-byte buffers the driver
    /// fills, and the type and ID go to caller-owned locations.
    /// </summary>
    [DllImport("FTD2XX.dll", CharSet = CharSet.Ansi)]
    unsafe private static extern FT_STATUS FT_GetDeviceInfo(
                UInt32 ftHandle,
                FT_DEVICE* pftType,
                UInt32* lpdwID,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1, SizeConst = 16)]
                byte[] pcSerialNumber,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1, SizeConst = 64)]
                byte[] pcDescription,
                void* pvDummy);
#endregion
#region "getter setter"
        /// <summary>
        /// The public setter lets a caller replace the handle directly; any nonzero value is then
        /// handed to the driver by every wrapper as if Open had produced it.
        /// </summary>
        public UInt32 PortHandle
		{
			get 
			{
				return porthandle;
			}
			set
			{
				porthandle = value;
			}
		}

	/// <summary>
	/// Type, ID, LocID, SerialNumber and Description are filled only by AssignDevice during
	/// Open(string); they stay at defaults after Open(int).
	/// </summary>
	public UInt32 Type
		{
			get 
			{
				return type;
			}
		}

		public UInt32 ID
		{
			get 
			{
				return id;
			}
		}
		
		public UInt32 LocID
		{
			get 
			{
				return locid;
			}
		}
		
		public string SerialNumber
		{
			get 
			{
				return serialnumber;
			}
		}
		
		public string Description
		{
			get 
			{
				return description;
			}
		}
		
		/// <summary>
		/// The getters from here on return cached values; each one changes only when its setter
		/// wrapper ran with an open handle, whatever status the driver returned.
		/// </summary>
		public UInt32 BaudRate
		{
			get 
			{
				return baudrate;
			}
		}

		public byte WordLength
		{
			get 
			{
				return wordlength;
			}
		}
		
		public byte StopBits
		{
			get 
			{
				return stopbits;
			}
		}
		
		public byte Parity
		{
			get 
			{
				return parity;
			}
		}
		
		public char FlowControl
		{
			get 
			{
				return flowcontrol;
			}
		}
		
		public byte Xon
		{
			get 
			{
				return xon;
			}
		}

		public byte Xoff
		{
			get 
			{
				return xoff;
			}
		}
		
		public UInt32 ReadTimeOut
		{
			get 
			{
				return readtimeout;
			}
		}
		
		public UInt32 WriteTimeOut
		{
			get 
			{
				return writetimeout;
			}
		}
		
		public FT_DEVICE DeviceType
		{
			get 
			{
				return devicetype;
			}
		}

		/// <summary>
		/// This flag is held only in this field; nothing in this class reads the modem status into
		/// it or sends it to the device.
		/// </summary>
		public bool CTSActive
		{
			get 
			{
				return ctsactive;
            }
            set
            {
                ctsactive = value;
            }
		}
		
		public bool DTRActive
		{
			get 
			{
				return dtractive;
			}
		}
		
		public bool RTSActive
		{
			get 
			{
				return rtsactive;
			}
		}
		
        /// <summary>
        /// Set only after a successful Open and cleared by Close or a failed Open(string).
        /// </summary>
        public bool DeviceOpen
        {
            get
            {
                return deviceopen;
            }
        }
#endregion
        #region "hidden memembers"
        /// <summary>
        /// Zero means no device is open, and every wrapper tests this before calling the driver.
        /// </summary>
        private UInt32 porthandle;
        private UInt32 id;
        private UInt32 locid;
        private string serialnumber;
        private string description;
        private UInt32 type;
        private UInt32 baudrate;
        private byte wordlength;
        private byte stopbits;
        private byte parity;
        private char flowcontrol;
        private byte xon;
        private byte xoff;
        private UInt32 readtimeout;
        private UInt32 writetimeout;
        private FT_DEVICE devicetype;
        private bool ctsactive;
        private bool dtractive;
        private bool rtsactive;
        /// <summary>
        /// These cached defaults are what Open pushes to the device, so a freshly constructed
        /// instance opens at 9600 baud with 8-bit words and 3000 ms timeouts.
        /// </summary>
        private bool deviceopen = false;
#endregion
        public FTDIUSB()
        {
        // Initialize class variables
            baudrate = FT_BAUD_9600;
            ctsactive = false;
			dtractive = false;
			rtsactive =false;
			parity = 0;
			stopbits = 1;
			wordlength = 8;
			readtimeout = 3000;
			writetimeout =3000;
			porthandle =0;
        }

        // *** Utility functions ***
        
		// Resets the device
		public FT_STATUS ResetDevice()
		{
			// The handle guard used by all wrappers: without an open device, the driver is not
			// called and FT_DEVICE_NOT_OPENED is returned.
			if(porthandle > 0)
			{
				return FT_ResetDevice(porthandle);
			}
			return FT_STATUS.FT_DEVICE_NOT_OPENED;
		}

		// Sets the device baud rate
		public FT_STATUS SetBaudRate(UInt32 Baud)
		{
			// Calling this before Open leaves the cached rate unchanged, because the assignment
			// sits inside the guard.
			if(porthandle > 0)
			{
				FT_STATUS ftStatus;
                // The cache on the next line is written regardless of ftStatus, so BaudRate shows
                // the last requested rate even when the driver rejects it.
                ftStatus = FT_SetBaudRate(porthandle, Baud);
				baudrate = Baud;
				return ftStatus;
			}
			return FT_STATUS.FT_DEVICE_NOT_OPENED;
		}

		// Set the byte format for future transmit / receive operations
		public FT_STATUS SetDataCharacteristics(byte WrdLngth, byte Sbits, byte Prty)
		{
			// The three bytes go to the driver as given, with stop bits and parity as
			// FT_STOP_BITS_* and FT_PARITY_* codes, and are then cached for reuse by the next
			// Open.
			if(porthandle > 0)
			{
				FT_STATUS ftStatus;
				ftStatus = FT_SetDataCharacteristics(porthandle, WrdLngth, Sbits, Prty);
				wordlength = WrdLngth;
				stopbits = Sbits;
				parity = Prty;
				return ftStatus;
			}
			return FT_STATUS.FT_DEVICE_NOT_OPENED;
		}

		// Sets the flow control type for the port
		public FT_STATUS SetFlowControl(char FlowCtrl, byte XOn, byte XOff)
		{
			// The flow setting and XON/XOFF characters are cached for the getters but, unlike the
			// byte format, Open does not reapply them.
			if(porthandle > 0)
			{
				FT_STATUS ftStatus;
				ftStatus = FT_SetFlowControl(porthandle, FlowCtrl, XOn, XOff);
				flowcontrol = FlowCtrl;
				xon = XOn;
				xoff = XOff;
				return ftStatus;
			}
			return FT_STATUS.FT_DEVICE_NOT_OPENED;
		}
		
		// Sets the DTR control line
		public FT_STATUS SetDTR()
		{
			// The DTR and RTS wrappers record the line state in a flag after each driver call, so
			// DTRActive and RTSActive show the last command issued, not a value read back from the
			// device.
			if(porthandle > 0)
			{
				FT_STATUS ftStatus;
				ftStatus = FT_SetDtr(porthandle);
				
				dtractive = true;
				
				return ftStatus;
			}
			return FT_STATUS.FT_DEVICE_NOT_OPENED;
		}

		// Clears the DTR control line
		public FT_STATUS ClrDTR()
		{
			if(porthandle > 0)
			{
				FT_STATUS ftStatus;
				ftStatus = FT_ClrDtr(porthandle);
				
				dtractive = false;
				
				return ftStatus;
			}
			return FT_STATUS.FT_DEVICE_NOT_OPENED;
		}

		// Sets the RTS control line
		public FT_STATUS SetRTS()
		{
			if(porthandle > 0)
			{
				FT_STATUS ftStatus;
				ftStatus = FT_SetRts(porthandle);
				rtsactive = true;
				return ftStatus;
			}
			return FT_STATUS.FT_DEVICE_NOT_OPENED;
		}

		/// <summary>
		/// Mirrors SetRTS, dropping the RTS line and clearing the cached flag.
		/// </summary>
		public FT_STATUS ClrRTS()
		{
			if(porthandle > 0)
			{
				FT_STATUS ftStatus;
				ftStatus = FT_ClrRts(porthandle);
				rtsactive = false;
				return ftStatus;
			}
			return FT_STATUS.FT_DEVICE_NOT_OPENED;
		}
	
		// Purges the buffers selected by the mask
		public FT_STATUS Purge(UInt32 PurgeMask)
		{
			// The mask combines FT_PURGE_RX and FT_PURGE_TX; for example, a mask of 1 empties only
			// the receive queue.
			if(porthandle > 0)
			{
				return FT_Purge(porthandle, PurgeMask);
			}
			return FT_STATUS.FT_DEVICE_NOT_OPENED;
		}
		
		// Changes the read and write timeouts
		public FT_STATUS SetTimeOuts(UInt32 ReadTime, UInt32 WriteTime)
		{
			// Besides applying the timeouts now, the cached values are resent before every Read
			// and Write and again by the next Open.
			if(porthandle > 0)
			{
				FT_STATUS ftStatus;
				ftStatus = FT_SetTimeouts(porthandle, ReadTime, WriteTime);
				readtimeout = ReadTime;
				writetimeout = WriteTime;
				return ftStatus;
			}
			return FT_STATUS.FT_DEVICE_NOT_OPENED;
		}

		// Gets the number of characters in the receive queue
		public FT_STATUS GetRXQueue(ref UInt32 lpdwAmountInRxQueue)
		{
			// Only the receive count is filled; the caller's variable is left untouched when the
			// guard rejects the call.
			if(porthandle > 0)
			{
				return FT_GetQueueStatus(porthandle, ref lpdwAmountInRxQueue);
			}
			return FT_STATUS.FT_DEVICE_NOT_OPENED;
		}
		
		// Gets the queue and event status
		public FT_STATUS GetStatus(ref UInt32 lpdwAmountInRxQueue, ref UInt32 lpdwAmountInTxQueue, ref UInt32 lpdwEventStatus)
		{
			// All three out values come from one driver call, so they describe the same moment.
			if(porthandle > 0)
			{
				return FT_GetStatus(porthandle, ref lpdwAmountInRxQueue, ref lpdwAmountInTxQueue, ref lpdwEventStatus);
			}
			return FT_STATUS.FT_DEVICE_NOT_OPENED;
		}

		// Gets details of the device
		unsafe private FT_STATUS GetDeviceInfo()
		{
			// Fills only the devicetype field from the driver; the serial, description and ID
			// buffers are local and discarded once it returns.
			FT_STATUS ftStatus = FT_STATUS.FT_OK;
            byte[] serialNumber = new byte[16];
            byte[] deviceDesc = new byte[64];
            void* dummy = null;
			FT_DEVICE tmpdevicetype;
            UInt32 tmpid;

			// Taking the addresses of these locals needs no pinning because they live on the
			// stack.
			FT_DEVICE* pDeviceType = &tmpdevicetype;
            UInt32* pID = &tmpid;

			if(porthandle > 0)
			{
                ftStatus = FT_GetDeviceInfo(porthandle, pDeviceType, pID, (byte [])serialNumber, (byte [])deviceDesc, dummy);
                devicetype = tmpdevicetype;

				return ftStatus;
			}
			return FT_STATUS.FT_DEVICE_NOT_OPENED;
		}

        //GetNoOfDevices: returns number of USB devices
        unsafe public static UInt32 GetNoOfDevices()
        {
            // The driver's status is discarded, and numDevs starts at zero, so the caller sees 0
            // whenever the driver leaves the count unwritten.
            UInt32 numDevs = 0;
            FT_ListDevices(&numDevs, null, FT_LIST_NUMBER_ONLY);

            return numDevs;
        }

        //ListDeviceSerials: returns all filtered FTDI devices
        public static FT_STATUS ListDeviceSerials(ref string[] SerialNoList)
        {
            // j counts matches and is the next slot written in the caller's array.
            int i;
            int j = 0;
            // The fixed size of 12 caps how many attached devices are examined, because
            // GetAllDeviceInfo fills at most this many entries.
            safeNodeList[] node = new safeNodeList[12];
            FT_STATUS ftStatus = GetAllDeviceInfo(ref node);

            // The caller's array must hold at least 12 slots even if fewer devices are attached;
            // otherwise it is left untouched and FT_INVALID_ARGS is returned.
            if (SerialNoList.Length < node.Length)
            {
                return FT_STATUS.FT_INVALID_ARGS;
            }

            for (i = 0; i < node.Length; i++)
            {
                // Unfilled slots have a null SerialNumber and are skipped, and only serials
                // starting with "HY" are copied, packed from index 0. For example, with devices
                // "AB1" and "HY7", only "HY7" lands in SerialNoList[0].
                if ((node[i].SerialNumber != null) && (node[i].SerialNumber.StartsWith("HY")))
                {
                    SerialNoList[j] = node[i].SerialNumber;
                    j++;
                }
            }

            // The returned status is the enumeration's, so FT_OK says nothing about whether any
            // serial matched; slots past the last match keep their earlier contents.
            return ftStatus;
        }

        unsafe public static FT_STATUS GetAllDeviceInfo(ref safeNodeList[] whole_system)
        {
            // numDevs ends as the number of entries copied to the caller, while numNodes keeps the
            // driver's full count for sizing the native buffer.
            UInt32 numDevs;
            UInt32 numNodes;
            FT_STATUS ftStatus = FT_STATUS.FT_OTHER_ERROR;
            FT_DEVICE_LIST_INFO_NODE[] nodes;
            int n;
            int t;
            string tmp;
            string tmpSrlNum;
            byte[] desc = new byte[64];
            byte[] srn = new byte[16];

            numDevs = 0;

            // Any exception from the first native call, such as the DLL failing to load, ends the
            // method with FT_OTHER_ERROR and the caller's array unchanged.
            try
            {
                ftStatus = FT_CreateDeviceInfoList(&numDevs);
            }
            catch
            {
                return ftStatus;
            }

            // The native array must be sized to every attached device so that the driver never
            // writes past its end, even when the caller wants fewer. For example, with 3 devices
            // and a 1-slot array, nodes gets 3 records but only the first is copied.
            numNodes = numDevs;
            if (whole_system.Length < numDevs)
            {
                numDevs = (uint)whole_system.Length;
            }
            // When listing fails or no device is attached, the caller's array is returned
            // unchanged.
            if (ftStatus == FT_STATUS.FT_OK)
            {
                if (numDevs > 0)
                {
                    // Fixed pins the managed array so that the driver can write records directly
                    // into it through the pointer.
                    nodes = new FT_DEVICE_LIST_INFO_NODE[numNodes];

                    //get the information list of all devices
                    fixed (FT_DEVICE_LIST_INFO_NODE* pDest = nodes)
                        ftStatus = FT_GetDeviceInfoList((void*)pDest, &numNodes);

                    // The driver may report fewer records on the second call, for instance after
                    // an unplug, so the copy count is reduced to avoid reading records it did not
                    // fill.
                    if (numNodes < numDevs)
                    {
                        numDevs = numNodes;
                    }

                    for (t = 0; t < numDevs; t++)
                    {
                        // The loop copies bytes until it has copied the terminating zero, leaving
                        // n at that zero's index, or at 64 if none is found, so the string length
                        // excludes the terminator.
                        fixed (byte* p_b = nodes[t].Description)
                        {
                            for (n = 0; n < 64; n++)
                            {
                                desc[n] = *(p_b + n);
                                if (*(p_b + n) == 0) break;
                            }
                        }
                        // A description of "Dev", 0 gives n = 3 and decodes to "Dev"; the buffer
                        // is reused across devices, but the length n keeps older bytes out.
                        tmp = Encoding.ASCII.GetString(desc, 0, n);

                        fixed (byte* p_b = nodes[t].SerialNumber)
                        {
                            for (n = 0; n < 16; n++)
                            {
                                srn[n] = *(p_b + n);
                                if (*(p_b + n) == 0) break;
                            }
                        }
                        // The serial uses the same scan over 16 bytes, so bytes 'H','Y','1','2',0
                        // yield n = 4 and "HY12".
                        tmpSrlNum = Encoding.ASCII.GetString(srn, 0, n);

                        safeNodeList tmpNode = new safeNodeList();
                        tmpNode.Description = tmp;
                        tmpNode.Flags = nodes[t].Flags;
                        tmpNode.ID = nodes[t].ID;
                        tmpNode.LocId = nodes[t].LocId;
                        tmpNode.SerialNumber = tmpSrlNum;
                        tmpNode.Type = nodes[t].Type;

                        // Entries are written from index 0 in driver order, so slots from numDevs
                        // onward keep whatever the caller's array held.
                        whole_system[t] = tmpNode;/* add new node to list */
                    }

                    return ftStatus;
                }

                return ftStatus;
            }

            return ftStatus;
        }

        //AssignDevice: assigns members will all devices parameters   
        private FT_STATUS AssignDevice(string serial)
        {
            // Because this array has one slot, GetAllDeviceInfo copies only the first listed
            // device, and only that device's serial is compared below.
            safeNodeList[] node = new safeNodeList[1];
            int n;

            FT_STATUS ftStatus = GetAllDeviceInfo(ref node);

            // Serials are compared exactly, including case; on a match, the first matching node's
            // details are cached in the instance fields.
            for (n = 0; n < node.Length; n++)
            {
                if (serial == node[n].SerialNumber)
                {
                    description = node[n].Description;
                    id = node[n].ID;
                    locid = node[n].LocId;
                    serialnumber = node[n].SerialNumber;
                    type = node[n].Type;
                    return ftStatus;
                }
            }
            // The cached identity fields are left unchanged when no entry matches.
            return FT_STATUS.FT_DEVICE_NOT_FOUND;
        }

       // Open Port by serialnumber
       unsafe public FT_STATUS Open(string Serial)
        {
           FT_STATUS ftStatus = FT_STATUS.FT_OTHER_ERROR;
           UInt32 devhandle = 0;

                // A nonzero handle means a device is already open, so Open returns
                // FT_DEVICE_ALREADY_OPEN without touching it.
                if (porthandle == 0)
                {
                    // An empty serial skips the lookup and returns the initial FT_OTHER_ERROR.
                    if (Serial != "")
                    {
                        ftStatus = AssignDevice(Serial);
                        ftStatus = GetDeviceInfo();

                        if (SerialNumber != null)
                        {
                            ASCIIEncoding utf8 = new ASCIIEncoding();
                            // The driver expects a NUL-terminated byte string, hence the appended
                            // "\0"; the bytes come from the cached SerialNumber filled by
                            // AssignDevice, not directly from the argument.
                            byte[] arr = utf8.GetBytes(SerialNumber + "\0");

                            fixed (byte* fp = arr)
                            {
                                ftStatus = FT_OpenEx((void*)fp, FT_OPEN_BY_SERIAL_NUMBER, ref devhandle);
                                porthandle = devhandle;
                            }

                            // The cached settings are reapplied in this order through the normal
                            // wrappers, which works because porthandle was already assigned above;
                            // their individual statuses are ignored.
                            if (ftStatus == FT_STATUS.FT_OK)
                            {
                                SetBaudRate(baudrate);
                                SetDataCharacteristics(wordlength, stopbits, parity);
                                SetTimeOuts(readtimeout, writetimeout);
                                // Both queues are emptied so that bytes left from before the open
                                // are not returned by the first Read.
                                FT_Purge(devhandle, (FT_PURGE_RX | FT_PURGE_TX));

                                deviceopen = true;
                                return ftStatus;
                            }
                            else
                            {
                                // Resetting the handle on failure keeps the zero-means-closed
                                // rule, so a later Open is not refused as already open.
                                porthandle = 0;
                                deviceopen = false;
                                return ftStatus;
                            }

                        }
                    }
                    return ftStatus;
                }
                else
                {
                    return FT_STATUS.FT_DEVICE_ALREADY_OPEN;
                }
        }

       //open port by index position
       public FT_STATUS Open(int Position)
        {
            FT_STATUS ftStatus = FT_STATUS.FT_OTHER_ERROR;
            UInt32 devhandle = 0;

                if (porthandle == 0)
                {
                    // A negative Position wraps when cast, so -1 becomes 4294967295 and is passed
                    // to the driver as that index.
                    ftStatus = FT_Open((UInt32)Position, ref devhandle);
                    porthandle = devhandle;

                    if (ftStatus == FT_STATUS.FT_OK)
                    {
                        SetBaudRate(baudrate);
                        SetDataCharacteristics(wordlength, stopbits, parity);
                        SetTimeOuts(readtimeout, writetimeout);
                        // Settings and purge follow the same sequence as Open(string), so both
                        // open paths leave the device in the same state.
                        FT_Purge(devhandle, (FT_PURGE_RX | FT_PURGE_TX));
                        porthandle = devhandle;
                        deviceopen = true;

                        return ftStatus;
                    }
                }
                else
                {
                    return FT_STATUS.FT_DEVICE_ALREADY_OPEN;
                }

            return ftStatus;

        }

       // Close the device
        public FT_STATUS Close()
        {
            // Without an open handle, the driver is not called and FT_OTHER_ERROR is returned.
            FT_STATUS ftStatus = FT_STATUS.FT_OTHER_ERROR;

            if (PortHandle != 0)
            {
                ftStatus = FT_Close(PortHandle);
                // The handle is cleared whatever FT_Close returned, so the instance always counts
                // as closed afterwards, while cached settings survive for the next Open.
                porthandle = 0;
                deviceopen = false;
            }

            return ftStatus;
        }

        //Read function
        unsafe public FT_STATUS Read(out string data)
        {

			UInt32 dwBytesRead = 0;
			FT_STATUS ftStatus = FT_STATUS.FT_OTHER_ERROR;
			UInt32 RxBytes=0;
			UInt32 TxBytes=0;
			UInt32 dwEventDWord=0;

            data = null;

			// On a closed port, data stays null and FT_OTHER_ERROR is returned.
			if(PortHandle == 0)
				return ftStatus;

			// Get the number of bytes in the receive buffer
			ftStatus = FT_GetStatus(PortHandle, ref RxBytes, ref TxBytes, ref dwEventDWord);

			// The buffer is sized to exactly the bytes queued at this moment, so a read returns
			// what has already arrived and does not wait for more. For example, 5 queued bytes
			// give a 5-byte buffer and a request for 5.
			byte[] pBuffer = new byte[RxBytes];

			// If there are bytes available in the receive buffer then Read them
			fixed (byte* f_pB = pBuffer)
			{
				// The cached timeouts are resent before every transfer, so a value set through
				// SetTimeOuts always applies here.
				FT_SetTimeouts(PortHandle, ReadTimeOut, WriteTimeOut);
				ftStatus = FT_Read(PortHandle, (void*)f_pB, RxBytes, ref dwBytesRead);
			} //End Fixed

			// Data is decoded only when the byte count read equals the count queued; a short read
			// leaves data null even if ftStatus is FT_OK. Bytes above 127 decode as '?' under
			// ASCII.
			if(dwBytesRead == RxBytes)
			{
                data = Encoding.ASCII.GetString(pBuffer, 0, pBuffer.Length);
			}
	
            return ftStatus;


        }

        //Write Function
        unsafe public FT_STATUS Write(string data)
        {
            FT_STATUS ftStatus = FT_STATUS.FT_OTHER_ERROR;
            UInt32 dwBytesWritten = 0;
            // This allocation is replaced by the encoder's array below; a null data throws here,
            // before the handle check.
            byte[] dataArr = new byte[data.Length];

            if (PortHandle == 0)
                return ftStatus;

            // Text is sent as UTF-8, so a non-ASCII character takes several bytes; "é" becomes 2
            // bytes, and the length check below compares bytes, not characters.
            System.Text.Encoding enc = System.Text.Encoding.GetEncoding("UTF-8");
            dataArr = enc.GetBytes(data);
            
            fixed (byte* f_pB = dataArr)
            {
                FT_SetTimeouts(PortHandle, ReadTimeOut, WriteTimeOut);
                ftStatus = FT_Write(PortHandle, (void*)f_pB, (UInt32)dataArr.Length, ref dwBytesWritten);
                // A partial write replaces the driver's status with FT_FAILED_TO_WRITE_DEVICE, so
                // FT_OK means every byte was accepted.
                if (dataArr.Length != dwBytesWritten) ftStatus = FT_STATUS.FT_FAILED_TO_WRITE_DEVICE;
            }
        
            return ftStatus;
        }

		// Function to translate return codes from 
		// enum into ASCII strings
		public string ErrorString(FT_STATUS ftStatus)
		{
			string Result;
			// Maps each status to a fixed message; the result is display text only and is not
			// parsed anywhere in this class.
			switch (ftStatus)
			{
				case FT_STATUS.FT_OK:
					Result = "success";
					break;
				case FT_STATUS.FT_INVALID_HANDLE:
					Result = "Invalid device handle";
					break;
				case FT_STATUS.FT_DEVICE_NOT_FOUND:
					Result = "No device found";
					break;
				case FT_STATUS.FT_DEVICE_NOT_OPENED:
					Result = "Device is not not opened";
					break;
				case FT_STATUS.FT_IO_ERROR:
					Result = "IO Error";
					break;
				case FT_STATUS.FT_INSUFFICIENT_RESOURCES:
					Result = "Insufficient resources";
					break;
				case FT_STATUS.FT_INVALID_PARAMETER:
					Result = "Invalid device parameter";
					break;
				case FT_STATUS.FT_INVALID_BAUD_RATE:
					Result = "Device not opened for erase";
					break;
				case FT_STATUS.FT_DEVICE_NOT_OPENED_FOR_ERASE:
					Result = "Device not opened for erase";
					break;
				case FT_STATUS.FT_DEVICE_NOT_OPENED_FOR_WRITE:
					Result = "Device not opened for write";
					break;
				case FT_STATUS.FT_FAILED_TO_WRITE_DEVICE:
					Result = "Failed to write to device";
					break;
				case FT_STATUS.FT_EEPROM_READ_FAILED:
					Result = "Failed to read from EEPROM";
					break;
				case FT_STATUS.FT_EEPROM_WRITE_FAILED:
					Result = "Failed to write to EEPROM";
					break;
				case FT_STATUS.FT_EEPROM_ERASE_FAILED:
					Result = "Failed to erase EEPROM";
					break;
				case FT_STATUS.FT_EEPROM_NOT_PRESENT:
					Result = "No EEPROM present";
					break;
				case FT_STATUS.FT_EEPROM_NOT_PROGRAMMED:
					Result = "EEPROM not programmed";
					break;
				case FT_STATUS.FT_INVALID_ARGS:
					Result = "Invalid arguments";
					break;
				case FT_STATUS.FT_OTHER_ERROR:
					Result = "Other error";
					break;
                case FT_STATUS.FT_NO_DEVICE_NUMBER_DEFINED:
                    Result = "No device number defined";
                    break;
                case FT_STATUS.FT_DEVICE_ALREADY_OPEN:
                    Result = "Device already open";    
                    break;
				// Any integer outside the enum's defined range, such as one cast from an
				// unexpected driver code, lands here.
				default:
					Result = "Unrecognised error status";
					break;
			}
			return Result;
		}
		
		// Function to translate device enum into
		// ASCII strings
		public string DeviceString(FT_DEVICE ftDevice)
		{
			string Result;
			// Turns the chip code stored by GetDeviceInfo in DeviceType into a short display name.
			switch (ftDevice)
			{
				case FT_DEVICE.FT_DEVICE_232BM:
					Result = "232BM";
					break;
				case FT_DEVICE.FT_DEVICE_232AM:
					Result = "232AM";
					break;
				case FT_DEVICE.FT_DEVICE_100AX:
					Result = "100AX";
					break;
				default:
					Result = "Unknown Device";
					break;
			}
			return Result;
		}
  }
}
