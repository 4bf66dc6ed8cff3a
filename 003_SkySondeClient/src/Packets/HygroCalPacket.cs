using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SkySonde_Client.Packets
{
    /// <summary>
    /// This class holds the calibration information received from the Hygrometer (which is
    /// otherwise stored in the Hygrometer's EEPROM) when RSVP first activates a sonde. This allows
    /// the EEPROM to be reprogrammed (if needed) before the activation is initiated. Although the
    /// mirror set number is actually part of the mirror EEPROM calibration information, it is
    /// transmitted separately (both here and in the Hygrometer's flight packets) so that RSVP does
    /// not have to pre-calculate the mirror CRC, which would be a real pain in the neck.
    /// </summary>
    public class HygroCalPacket
    {
        private int mirrorNumber;
        private int cal0;
        private int cal45;
        private int cal79;
        private int versionMajor;
        private int versionMinor;

        private double coeff0;
        private double coeff1;
        private double coeff2;
        private double coeff3;
        private double coeff4;
        private double coeff5;

        /// <summary>
        /// Date and time the packet was received.
        /// </summary>
        public DateTime DateTimeUTC { get; protected set; }

        private const int HYGRO_CAL_SIZE = 18;
        private const int HYGRO_CAL_SIZE_WITH_FIRMWARE_VERSION = 21;
        private const int HYGRO2017_CAL_SIZE_WITH_FIRMWARE_VERSION = 36;
        /// <summary>
        /// Offsets and sizes are in bytes; each byte is two hex characters, hence the "* 2" in the
        /// Substring calls.
        /// </summary>
        protected const int XDATA_NUM_BYTES_OFFSET = 2;
        protected const int XDATA_NUM_BYTES_SIZE = 1;
        private const int MIRROR_NUMBER_OFFSET = 6;
        private const int MIRROR_NUMBER_SIZE = 2;
        /// <summary>
        /// Each offset is chained from the previous field, so changing any size shifts every later
        /// field.
        /// </summary>
        private const int CAL_0_OFFSET = MIRROR_NUMBER_OFFSET + MIRROR_NUMBER_SIZE; // 8
        private const int CAL_0_SIZE = 2;
        private const int CAL_45_OFFSET = CAL_0_OFFSET + CAL_0_SIZE; // 10
        private const int CAL_45_SIZE = 2;
        private const int CAL_79_OFFSET = CAL_45_OFFSET + CAL_45_SIZE; // 12
        private const int CAL_79_SIZE = 4;
        private const int VERSION_MAJOR_OFFSET = CAL_79_OFFSET + CAL_79_SIZE; // 16
        private const int VERSION_MAJOR_SIZE = 1;
        private const int VERSION_MINOR_OFFSET = VERSION_MAJOR_OFFSET + VERSION_MAJOR_SIZE; // 17
        private const int VERSION_MINOR_SIZE = 2;
        private const byte HYGRO_PACKET_TYPE_CAL = 1;
        private const byte HYGRO_PACKET_TYPE_CAL_WITH_FIRMWARE_VERSION = 2;
        private const byte HYGRO2017_PACKET_TYPE_CAL_WITH_FIRMWARE_VERSION = 3;

        /// <summary>
        /// Indicates whether high-quality six-point calibration coefficients were received (the
        /// first coefficient is non-zero).
        /// </summary>
        public bool IsFitHighQuality()
        {
            // ClearData zeroes coeff0, so only a type 3 packet can make this true. A decoded 0.0f
            // also reads as low quality, while a NaN coefficient reads as high quality because NaN
            // != 0.
            if (this.coeff0 != 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// High-quality six point calibration coefficients.
        /// </summary>
        public List<double> FitHighQuality6PointCoeffList
        {
            get
            {
                // A new list is built on each call, so callers cannot alter the stored
                // coefficients through it.
                return new List<double> { coeff0, coeff1, coeff2, coeff3, coeff4, coeff5 };
            }
        }

        /// <summary>
        /// Three-point calibration parameters used by older hygrometer firmware.
        /// </summary>
        public List<int> Fit3PointCalList
        {
            get
            {
                return new List<int> { cal0, cal45, cal79 };
            }
        }

        /// <summary>
        /// Mirror set number.
        /// </summary>
        public int MirrorNumber
        {
            get
            {
                return mirrorNumber;
            }
            set
            {
                mirrorNumber = value;
            }
        }

        /// <summary>
        /// Hygrometer firmware major version.
        /// </summary>
        public int VersionMajor
        {
            get { return versionMajor; }
        }

        /// <summary>
        /// Hygrometer firmware minor version.
        /// </summary>
        public int VersionMinor
        {
            get { return versionMinor; }
        }

        /// <summary>
        /// Creates an empty HygroCalPacket with cleared calibration data.
        /// </summary>
        public HygroCalPacket()
        {
            this.ClearData();
        }

        /// <summary>
        /// Creates a HygroCalPacket by parsing a hygrometer calibration packet.
        /// </summary>
        /// <param name="inputPacket">Calibration packet received (hex string)</param>
        /// <param name="hygroPacketType">Hygrometer packet type</param>
        /// <param name="dateTimeUTC">Date and time the packet was received</param>
        public HygroCalPacket(string inputPacket, byte hygroPacketType, DateTime dateTimeUTC)
        {
            // ClearData does not touch DateTimeUTC, so the receive time is kept even when no
            // branch below matches. In that case the mirror number stays 9999 and all calibration
            // values stay zero.
            this.DateTimeUTC = dateTimeUTC;
            this.ClearData();

            if (hygroPacketType == HYGRO_PACKET_TYPE_CAL &&
                inputPacket.Length == HYGRO_CAL_SIZE * 2)
            {
                // Determine the actual size of the packet by checking to see if XDATA NUM BYTES says
                // there are more bytes in the packet. If so, calculate the size of the packet
                // assuming that the actual size is that number of bytes plus four for the X and D
                // characters and the two ASCII bytes making up the X DATA NUM BYTES parameter. XDATA
                // occupies the 3rd byte of the packet (with index 2).
                int actualPacketLength = 2 * ExtraCalculations.IntFromMSBHexString(
                    inputPacket.Substring(XDATA_NUM_BYTES_OFFSET * 2,
                    XDATA_NUM_BYTES_SIZE * 2)) + 10;

                // Fields are filled only when the XDATA byte count agrees with the string length;
                // otherwise the cleared values remain.
                if (inputPacket.Length == actualPacketLength)
                {
                    mirrorNumber = ExtraCalculations.IntFromMSBHexString
                        (inputPacket.Substring(MIRROR_NUMBER_OFFSET * 2, MIRROR_NUMBER_SIZE * 2));
                    cal0 = ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(CAL_0_OFFSET * 2, CAL_0_SIZE * 2));
                    cal45 = ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(CAL_45_OFFSET * 2, CAL_45_SIZE * 2));
                    cal79 = ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(CAL_79_OFFSET * 2, CAL_79_SIZE * 2));
                    this.versionMajor = 0;
                    this.versionMinor = 0;
                }
            }
            else if (hygroPacketType == HYGRO_PACKET_TYPE_CAL_WITH_FIRMWARE_VERSION &&
                inputPacket.Length == HYGRO_CAL_SIZE_WITH_FIRMWARE_VERSION * 2)
            {
                // Determine the actual size of the packet by checking to see if XDATA NUM BYTES says
                // there are more bytes in the packet. If so, calculate the size of the packet
                // assuming that the actual size is that number of bytes plus four for the X and D
                // characters and the two ASCII bytes making up the X DATA NUM BYTES parameter. XDATA
                // occupies the 3rd byte of the packet (with index 2).
                int actualPacketLength = 2 * ExtraCalculations.IntFromMSBHexString(
                    inputPacket.Substring(XDATA_NUM_BYTES_OFFSET * 2,
                    XDATA_NUM_BYTES_SIZE * 2)) + 10;

                if (inputPacket.Length == actualPacketLength)
                {
                    mirrorNumber = ExtraCalculations.IntFromMSBHexString
                        (inputPacket.Substring(MIRROR_NUMBER_OFFSET * 2, MIRROR_NUMBER_SIZE * 2));
                    cal0 = ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(
                        CAL_0_OFFSET * 2, CAL_0_SIZE * 2));
                    cal45 = ExtraCalculations.IntFromMSBHexString(inputPacket.
                        Substring(CAL_45_OFFSET * 2, CAL_45_SIZE * 2));
                    cal79 = ExtraCalculations.IntFromMSBHexString(inputPacket.
                        Substring(CAL_79_OFFSET * 2, CAL_79_SIZE * 2));
                    this.versionMajor = ExtraCalculations.IntFromMSBHexString
                        (inputPacket.Substring(VERSION_MAJOR_OFFSET * 2, VERSION_MAJOR_SIZE * 2));
                    this.versionMinor = ExtraCalculations.IntFromMSBHexString
                        (inputPacket.Substring(VERSION_MINOR_OFFSET * 2, VERSION_MINOR_SIZE * 2));
                }
            }
            else if (hygroPacketType == HYGRO2017_PACKET_TYPE_CAL_WITH_FIRMWARE_VERSION &&
                inputPacket.Length == HYGRO2017_CAL_SIZE_WITH_FIRMWARE_VERSION * 2)
            {
                // Determine the actual size of the packet by checking to see if XDATA NUM BYTES says
                // there are more bytes in the packet. If so, calculate the size of the packet
                // assuming that the actual size is that number of bytes plus four for the X and D
                // characters and the two ASCII bytes making up the X DATA NUM BYTES parameter. XDATA
                // occupies the 3rd byte of the packet (with index 2).
                int actualPacketLength = 2 * ExtraCalculations.IntFromMSBHexString(
                    inputPacket.Substring(XDATA_NUM_BYTES_OFFSET * 2,
                    XDATA_NUM_BYTES_SIZE * 2)) + 10;

                if (inputPacket.Length == actualPacketLength)
                {
                    // From here on, i is an index into the hex string, starting at byte 6. The
                    // mirror number takes 4 chars and each coefficient 8 chars (32 bits), followed
                    // by the major and minor versions: 68 of the 72 chars in all.
                    int i = MIRROR_NUMBER_OFFSET * 2;

                    mirrorNumber = ExtraCalculations.IntFromMSBHexString
                        (inputPacket.Substring(i, MIRROR_NUMBER_SIZE * 2));
                    i += MIRROR_NUMBER_SIZE * 2;

                    // In C#'s default unchecked context, the int-to-uint cast keeps all 32 bits,
                    // so coefficients whose sign bit is set survive intact for the float
                    // reinterpretation.
                    uint coef0Int = (uint)ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(i, 8));
                    i += 8;
                    uint coef1Int = (uint)ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(i, 8));
                    i += 8;
                    uint coef2Int = (uint)ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(i, 8));
                    i += 8;
                    uint coef3Int = (uint)ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(i, 8));
                    i += 8;
                    uint coef4Int = (uint)ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(i, 8));
                    i += 8;
                    uint coef5Int = (uint)ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(i, 8));
                    i += 8;

                    versionMajor = ExtraCalculations.IntFromMSBHexString(
                        inputPacket.Substring(i, VERSION_MAJOR_SIZE * 2));
                    i += VERSION_MAJOR_SIZE * 2;

                    versionMinor = ExtraCalculations.IntFromMSBHexString(
                        inputPacket.Substring(i, 2));
                    i += 2;

                    // Each uint is read back as the IEEE 754 single with the same bits and then
                    // widened to double. For example, 0x3F800000 becomes 1.0.
                    FloatIntUnion u;

                    u = new FloatIntUnion();
                    u.valueInt = coef0Int;
                    this.coeff0 = u.valueFloat;

                    u = new FloatIntUnion();
                    u.valueInt = coef1Int;
                    this.coeff1 = u.valueFloat;

                    u = new FloatIntUnion();
                    u.valueInt = coef2Int;
                    this.coeff2 = u.valueFloat;

                    u = new FloatIntUnion();
                    u.valueInt = coef3Int;
                    this.coeff3 = u.valueFloat;

                    u = new FloatIntUnion();
                    u.valueInt = coef4Int;
                    this.coeff4 = u.valueFloat;

                    u = new FloatIntUnion();
                    u.valueInt = coef5Int;
                    this.coeff5 = u.valueFloat;
                }
            }
        }

        /// <summary>
        /// Both fields sit at offset 0 and share the same four bytes, so writing valueInt and
        /// reading valueFloat reinterprets the bits without any numeric conversion.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct FloatIntUnion
        {
            [FieldOffset(0)]

            public float valueFloat;

            [FieldOffset(0)]

            public uint valueInt;
        }


        /// <summary>
        /// This method clears out the data in the class by setting the variables holding members to
        /// invalid values.
        /// </summary>
        public void ClearData()
        {
            // 9999 marks "no mirror number"; zero calibration values and coefficients mark "not
            // received", which IsFitHighQuality relies on.
            this.mirrorNumber = 9999;
            this.cal0 = 0;
            this.cal45 = 0;
            this.cal79 = 0;
            this.coeff0 = 0;
            this.coeff1 = 0;
            this.coeff2 = 0;
            this.coeff3 = 0;
            this.coeff4 = 0;
            this.coeff5 = 0;
            this.versionMajor = 0;
            this.versionMinor = 0;
        }

        /// <summary>
        /// Method used to perform a shallow copy of the class. See:
        /// http://msdn.microsoft.com/en-us/library/system.object.memberwiseclone.aspx for more
        /// info.
        /// </summary>
        /// <returns>Copy of the class</returns>
        public HygroCalPacket ShallowCopy()
        {
            // Every field is a value type, so the copy shares no mutable state with the original.
            return (HygroCalPacket)this.MemberwiseClone();
        }
    }
}
