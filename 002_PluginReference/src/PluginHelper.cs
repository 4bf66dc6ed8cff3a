/*
 * Reads integer fields out of a hex-character packet using two static cursors shared by every
 * call: parsingIndex, the current hex digit, and bitIndex, the bit within it. ResetMSBIntFromHex
 * sets the start before parsing. GetNextMSBIntFromHex then takes whole-digit fields and
 * GetNextIntFromBitIndex takes bit fields, each moving the cursors on for the next call.
 */
using System;

namespace PluginReference
{
    public class PluginHelper
    {
        private static int parsingIndex;
        /// <summary>
        /// Bit offset 0–3 within the current hex digit, counted from its most significant bit.
        /// </summary>
        private static int bitIndex;
        public static int IntFromMSBHexString(string str)
        {
            return int.Parse(str, System.Globalization.NumberStyles.HexNumber);
        }
        public static byte ByteFromHexString(string str)
        {
            return byte.Parse(str, System.Globalization.NumberStyles.HexNumber);
        }
        public static void ResetMSBIntFromHex(int initialIndex)
        {
            parsingIndex = initialIndex;
            bitIndex = 0;
        }
        public static void ResetBitIndex(int initialIndex)
        {
            bitIndex = initialIndex;
        }
        public static int GetNextMSBIntFromHex(string packet, int charWidth)
        {
            // Keeps Substring from reading past the packet's end.
            if(parsingIndex + charWidth > packet.Length)
            {
                throw new Exception("Ran out of packet characters to parse while converting msb hex to int");
            }
            string msbHex = packet.Substring(parsingIndex, charWidth);
            parsingIndex += charWidth;
            return IntFromMSBHexString(msbHex);
        }
        public static int GetNextIntFromBitIndex(string packet, int numBits)
        {
            int integer = 0;
            if(numBits > 32)
            {
                throw new Exception("Bitsize too large for packet parser");
            }
            byte parsingByte = ByteFromHexString(packet.Substring(parsingIndex, 1));
            for(int i = 0; i < numBits; i++)
            {
                // Shifting left by bitIndex brings the wanted bit to 0x08. For digit A (1010),
                // three bits from offset 0 give 1, 0, 1, so the result is 5.
                int bit = ((parsingByte << bitIndex) & 0x08) == 0x08 ? 1 : 0;
                bitIndex++;
                integer = (integer << 1) + bit;
                // After the 4th bit, moves to the next hex digit, which is read only when more
                // bits are to come, so a field may end on the packet's last digit.
                if (bitIndex >= 4)
                {
                    parsingIndex++;
                    if (i + 1 < numBits)
                        parsingByte = ByteFromHexString(packet.Substring(parsingIndex, 1));
                    bitIndex = 0;
                }
            }
            return integer;
        }
    }
}
