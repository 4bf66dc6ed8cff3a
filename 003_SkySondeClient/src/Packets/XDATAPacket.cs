using SkySonde_Client.Properties;
namespace SkySonde_Client.Packets
{


    /// <summary>
    /// Base class for the XDATA packets sent by instruments onboard 
    /// the balloon
    /// </summary>
    public class XDATAPacket : DefaultPacket
    {
        #region Constants

        /// <summary>
        /// Byte 2 holds a byte count, and subclasses require the hex length to equal 2 × count +
        /// 10.
        /// </summary>
        protected const int XDATA_NUM_BYTES_OFFSET = 2;
        protected const int XDATA_NUM_BYTES_SIZE = 1;

        #endregion


        public XDATAPacket(string inputPacket)
            : base(inputPacket)
        { }

    }
}
