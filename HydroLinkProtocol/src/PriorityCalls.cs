/*
 * The constructor stores a buffer, a byte count and a port; PrioritySend and timerproc both drive
 * that same port's RTS line, so either can end the transmit window.
 */
namespace HydroLinkProtocol
{
    using System.IO.Ports;
    using System.Threading;

    public class PriorityCalls
    {
        /// <summary>
        /// Priority message to be sent.
        /// </summary>
        private byte[] PriorityMessage;

        /// <summary>
        /// Number of bytes, from the start of PriorityMessage, that PrioritySend writes; it also
        /// sets the sleep time.
        /// </summary>
        private int PriorityMessageLength;

        /// <summary>
        /// Priority serial device to send data to.
        /// </summary>
        private SerialPort PrioritySerialDevice;

        public PriorityCalls(byte[] Message, int MessageLength, SerialPort SerialDevice)
        {
            this.PriorityMessage = Message;
            this.PriorityMessageLength = MessageLength;
            this.PrioritySerialDevice = SerialDevice;
        }

        /// <summary>
        /// Matches the TimerCallback signature; the state argument is ignored.
        /// </summary>
        public void timerproc(object EventObject)
        {
            this.PrioritySerialDevice.RtsEnable = false;
        }

        /// <summary>
        /// Method for sending a priority message.
        /// </summary>
        public void PrioritySend()
        {
            object EventState = new object();

            this.PrioritySerialDevice.RtsEnable = true;
            this.PrioritySerialDevice.Write(this.PriorityMessage, 0, this.PriorityMessageLength);
            // Sleeps one millisecond per byte, so an 8-byte message holds RTS about 8 ms longer.
            System.Threading.Thread.Sleep(PriorityMessageLength);
            this.PrioritySerialDevice.RtsEnable = false;
        }
    }
}
