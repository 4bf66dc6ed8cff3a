using System;

namespace SkySonde_Client.Packets
{
    /// <summary>
    /// This class holds instrument data received from the Sonde transmitter.
    /// </summary>
    public abstract class InstrumentData
    {
        /// <summary>
        /// Date and time the packet was received.
        /// </summary>
        public DateTime DateTimeUTC { get; protected set; }

        /// <summary>
        /// Used when new data is received - indicates whether data has already been displayed.
        /// </summary>
        public bool PacketDataAlreadyOutput { get; set; }

        /// <summary>
        /// Used when new data is received - indicates whether data is already initialized.
        /// </summary>
        public bool PacketDataInitialized { get; protected set; }

        /// <summary>
        /// Used when new data is received - indicates whether calculated values for the data have
        /// already been initialized (not for all packet types).
        /// </summary>
        public bool PacketCalcsInitialized { get; protected set; }

        /// <summary>
        /// Byte offset and size of the XDATA byte-count field for derived parsers; double them for
        /// hex-string indices. HygroCalPacket does not derive from this class and declares its own
        /// copies.
        /// </summary>
        protected const int XDATA_NUM_BYTES_OFFSET = 2;
        protected const int XDATA_NUM_BYTES_SIZE = 1;

        /// <summary>
        /// Derived constructors set the three status flags themselves; this constructor sets
        /// nothing.
        /// </summary>
        protected InstrumentData()
        {
        }

    }
}
