/*
 * Parses a hygrometer calibration message into a mirror number, three-point calibration counts, a
 * firmware version and, for the newest layout, six float fit coefficients. The message is a hex
 * string in which each byte takes two characters. The packet type byte and the string length
 * choose one of three layouts. A length byte inside the message must agree with the total length
 * before any field is read. A message that matches no layout leaves the ClearData defaults: mirror
 * number 9999 and zeros elsewhere.
 */
using System;
using System.Collections.Generic;

namespace SkySonde_Client.Packets
{
    public class HygroCalPacket
    {
        /// <summary>
        /// The length byte is byte 2 of the message, which is characters 4–5 of the hex string read
        /// in each constructor branch.
        /// </summary>
        protected const int XDATA_NUM_BYTES_OFFSET = 2;
        protected const int XDATA_NUM_BYTES_SIZE = 1;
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
        /// The constructor uses several of these offsets as character positions for other fields,
        /// e.g. CAL_79_OFFSET (12) to start the mirror number and VERSION_MAJOR_OFFSET (16) to
        /// start cal0.
        /// </summary>
        private const int HYGRO_CAL_SIZE = 18;
        private const int HYGRO_CAL_SIZE_WITH_FIRMWARE_VERSION = 21;
        private const int HYGRO2017_CAL_SIZE_WITH_FIRMWARE_VERSION = 36;
        private const int MIRROR_NUMBER_OFFSET = 6;
        private const int MIRROR_NUMBER_SIZE = 2;
        private const int CAL_0_OFFSET = 8;
        private const int CAL_0_SIZE = 2;
        private const int CAL_45_OFFSET = 10;
        private const int CAL_45_SIZE = 2;
        private const int CAL_79_OFFSET = 12;
        private const int CAL_79_SIZE = 4;
        private const int VERSION_MAJOR_OFFSET = 16;
        private const int VERSION_MAJOR_SIZE = 1;
        private const int VERSION_MINOR_OFFSET = 17;
        private const int VERSION_MINOR_SIZE = 2;
        private const byte HYGRO_PACKET_TYPE_CAL = 0x01;
        private const byte HYGRO_PACKET_TYPE_CAL_WITH_FIRMWARE_VERSION = 0x02;
        private const byte HYGRO2017_PACKET_TYPE_CAL_WITH_FIRMWARE_VERSION = 0x03;

        /// <summary>
        /// Overlays a float and a uint on the same four bytes so a 32-bit pattern can be read as an
        /// IEEE-754 single; for example valueInt 0x3F800000 reads back as valueFloat 1.0.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
        public struct FloatIntUnion
        {
            [System.Runtime.InteropServices.FieldOffset(0)]
            public float valueFloat;
            [System.Runtime.InteropServices.FieldOffset(0)]
            public uint valueInt;
        }        

        public DateTime DateTimeUTC { get; protected set; }

        /// <summary>
        /// True only when the first coefficient decoded to a nonzero float, which only the type
        /// 0x03 layout can set; all other paths leave coeff0 at 0.
        /// </summary>
        public bool IsFitHighQuality()
        {
            if (coeff0 != 0)
                return true;
            return false;
        }

        /// <summary>
        /// Each get builds a new list in order coeff0 to coeff5, so changing the list does not
        /// change the packet.
        /// </summary>
        public List<double> FitHighQuality6PointCoeffList 
        { 
            get 
            {
                List<double> coeffList = new List<double>();
                coeffList.Add(coeff0);
                coeffList.Add(coeff1);
                coeffList.Add(coeff2);
                coeffList.Add(coeff3);
                coeffList.Add(coeff4);
                coeffList.Add(coeff5);
                return coeffList;
            } 
        }
        /// <summary>
        /// Order is cal0, cal45, cal79; all are zero unless a type 0x01 or 0x02 message parsed.
        /// </summary>
        public List<int> Fit3PointCalList 
        { 
            get
            {
                List<int> calList = new List<int>();
                calList.Add(cal0);
                calList.Add(cal45);
                calList.Add(cal79);
                return calList;
            }
        }
        public int MirrorNumber 
        { 
            get { return mirrorNumber;} 
            set { mirrorNumber = value; }
        }
        public int VersionMajor { get { return versionMajor; } }
        public int VersionMinor { get { return versionMinor; } }

        /// <summary>
        /// DateTimeUTC stays at its default value here.
        /// </summary>
        public HygroCalPacket()
        {
            ClearData();
        }

        /// <summary>
        /// the opening spotsize is gone in 2016, but we still keep the 'cal' variable
        /// else it breaks a lot of code
        /// </summary>
        /// <param name="inputPacket"></param>
        public HygroCalPacket(string inputPacket, byte hygroPacketType, DateTime dateTimeUTC)
        {
            // Set before ClearData, which does not touch it, so the timestamp is kept even when no
            // layout matches.
            DateTimeUTC = dateTimeUTC;
            ClearData();

            // Type 0x01 is accepted only at 36 characters, the length held in
            // HYGRO2017_CAL_SIZE_WITH_FIRMWARE_VERSION.
            if (hygroPacketType == HYGRO_PACKET_TYPE_CAL && 
                inputPacket.Length == HYGRO2017_CAL_SIZE_WITH_FIRMWARE_VERSION)
            {
                // Length byte × 2 + 10 must equal the string length: 13 for 36 characters, 16 for
                // 42, 31 for 72.
                int numBytes = ((ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(4, 2)) * 2) + CAL_45_OFFSET);
                if (inputPacket.Length == numBytes)
                {
                    // Fields sit at characters 12–15 (mirror), 16–19, 20–23 and 24–31. This layout
                    // carries no version, so both parts stay 0.
                    this.mirrorNumber = ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(CAL_79_OFFSET, 4));
                    this.cal0 = ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(VERSION_MAJOR_OFFSET, 4));
                    this.cal45 = ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(20, 4));
                    this.cal79 = ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(24, 8));
                    this.versionMajor = 0;
                    this.versionMinor = 0;
                }
            }
            else if (hygroPacketType == HYGRO_PACKET_TYPE_CAL_WITH_FIRMWARE_VERSION && 
                     inputPacket.Length == 42)
            {
                int numBytes = ((ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(4, 2)) * 
                    2) + CAL_45_OFFSET);
                if (inputPacket.Length == numBytes)
                {
                    this.mirrorNumber = ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(CAL_79_OFFSET, 4));
                    this.cal0 = ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(VERSION_MAJOR_OFFSET, 4));
                    this.cal45 = ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(20, 4));
                    this.cal79 = ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(24, 8));
                    // Same fields as type 0x01, followed by a two-character major version at 32
                    // and a four-character minor version at 34.
                    this.versionMajor = ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(32, 2));
                    this.versionMinor = ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(34, 4));
                }
            }
            else if (hygroPacketType == HYGRO2017_PACKET_TYPE_CAL_WITH_FIRMWARE_VERSION && 
                inputPacket.Length == 72)
            {
                int numBytes = ((ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(4, 2)) *
                    2) + CAL_45_OFFSET);
                if (inputPacket.Length == numBytes)
                {
                    // The cursor walks the layout: mirror at 12, six eight-character words from 16
                    // to 63, then major at 64 and minor at 66.
                    int cursor = CAL_79_OFFSET;

                    this.mirrorNumber = ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(cursor, 4));
                    cursor += 4;
                    // Each eight-character word is one 32-bit pattern; in an unchecked context the
                    // cast to UInt32 keeps the low 32 bits, so the union can reinterpret them.
                    UInt32 cal2016Int0 = (UInt32)ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(cursor, 8));
                    cursor += 8;
                    UInt32 cal2016Int1 = (UInt32)ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(cursor, 8));
                    cursor += 8;
                    UInt32 cal2016Int2 = (UInt32)ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(cursor, 8));
                    cursor += 8;
                    UInt32 cal2016Int3 = (UInt32)ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(cursor, 8));
                    cursor += 8;
                    UInt32 cal2016Int4 = (UInt32)ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(cursor, 8));
                    cursor += 8;
                    UInt32 cal2016Int5 = (UInt32)ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(cursor, 8));
                    cursor += 8;
                    this.versionMajor = ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(cursor, 2));
                    cursor += 2;
                    this.versionMinor = ExtraCalculations.IntFromMSBHexString(inputPacket.Substring(cursor, 2));
                    cursor += 2;

                    // The words are bit patterns of single floats, not integers, so they are
                    // reinterpreted through the union and widened to double.
                    FloatIntUnion union = new FloatIntUnion();
                    union.valueInt = cal2016Int0;
                    this.coeff0 = union.valueFloat;
                    union.valueInt = cal2016Int1;
                    this.coeff1 = union.valueFloat;
                    union.valueInt = cal2016Int2;
                    this.coeff2 = union.valueFloat;
                    union.valueInt = cal2016Int3;
                    this.coeff3 = union.valueFloat;
                    union.valueInt = cal2016Int4;
                    this.coeff4 = union.valueFloat;
                    union.valueInt = cal2016Int5;
                    this.coeff5 = union.valueFloat;
                }
            }
        }

        public void ClearData()
        {
            // 9999 marks a mirror number that no layout has filled in; every other field returns
            // to 0.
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
        /// This clone is a shallow copy of the class since there are no complex data types
        /// (value types in C# copy on assignment)
        /// </summary>
        /// <returns></returns>
        public HygroCalPacket ShallowCopy()
        {
            return (HygroCalPacket)this.MemberwiseClone();
        } 
    }
}
