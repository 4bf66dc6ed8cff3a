/*
 * Provides the base for all packet types: DefaultPacket keeps the raw hex text of a record and
 * supplies hex integer decoders for both byte orders, plus the virtual temperature and saturation
 * vapour pressure formulas used in the derived calculations.
 */
using System;

namespace SkySonde_Client.Packets
{
    /// <summary>
    /// Abstract base packet 
    /// </summary>
    public abstract class Packet
    {
        protected Packet()
        {}

    }

    /// <summary>
    /// Default packet (holds subpackets with their checksums stripped off)
    /// </summary>
    public class DefaultPacket : Packet
    {
        protected string packet;

        public string Packet
        {
            get { return packet; }
        }

        public DefaultPacket(string inputPacket)
        {
            packet = inputPacket;
        }

        /// <summary>
        /// Reads hex pairs least significant first: "3412" gives 0x34 | 0x12 &lt;&lt; 8 = 0x1234 =
        /// 4660; empty text gives 0 and a trailing odd character is ignored.
        /// </summary>
        protected int IntFromLSBHexString(string str)
        {
            int val = 0;
            int offset = 0;
            while (str.Length >= 2)
            {
                int adder = Byte.Parse(str.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                adder = adder << offset;
                val = val | adder;
                offset = offset + 8;
                str = str.Substring(2);
            }
            return val;
        }


        /// <summary>
        /// Parses the whole string as one big-endian hex number: "8000" gives 32768, and eight
        /// digits such as "FFFFFFFF" give -1.
        /// </summary>
        protected int IntFromMSBHexString(string str)
        {
            return Int32.Parse(str, System.Globalization.NumberStyles.HexNumber);
        }

        protected double VirtualTemp(double p, double t, double u)
        {
            double e, v;
            // Humidity outside the open range 0–100 or a non-positive pressure falls back to the
            // dry Kelvin temperature.
            if (u > 0 && u < 100 && p > 0)
            {
                e = VaporPressLiquid(t);
                v = (t + 273.15) * (1.0 + 0.37821 * (u * e / (100.0 * p)));
            }
            else
            {
                v = t + 273.15;
            }
            return v;
        }

        protected double VaporPressLiquid(double T)
        {
            T = T + 273.15;
            double g = -5800.2206 / T + 1.3914993 - 0.048640239 * T + 0.000041764768 * Math.Pow(T, 2.0) - (0.000000014452093 * Math.Pow(T, 3.0)) + 6.5459673 * Math.Log(T);
            return Math.Exp(g) / 100.0;
        }

        protected double VaporPressIce(double T)
        {
            T = T + 273.15;
            return Math.Pow(10, (-9.09718 * (273.16 / T - 1) - 3.56654 * Math.Log10(273.16 / T) + 0.876793 * (1 - T / 273.16) + Math.Log10(6.1071)));
        }
    }
}
