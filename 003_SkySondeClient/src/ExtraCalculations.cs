/*
 * Provides static helpers for several jobs: great-circle geometry on a 6371 km sphere with angles
 * in degrees, NMEA checksums, reading a start time from the first line of a raw data file,
 * temperature and vapour-pressure formulas, byte and hex decoding with an explicit byte order,
 * signed angle differences, and linear interpolation. The static methods keep no shared mutable
 * state, while each interpolator and enumerator instance owns its own data.
 * LinearInterpolateNoExtrap builds on FindSurroundingIndices and LinearInterpolate,
 * BilinearInterpolate chains three LinearInterpolate calls, and VirtualTemp calls
 * VaporPressLiquid. The interpolator classes drop NaN samples and skip rejected keys, then hand
 * the remaining samples to MathNet.Numerics' linear interpolation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MathNet.Numerics;

namespace SkySonde_Client
{
    static public class ExtraCalculations
    {
        #region GPS Based Methods
        /// <summary>
        /// Sphere radius in kilometres, so every distance these methods take or return is in
        /// kilometres too.
        /// </summary>
        public const double EARTH_RADIUS = 6371;
        public const double DEGREES_TO_RADIANS = Math.PI / 180;
        public const double RADIANS_TO_DEGREES = 180 / Math.PI;
        /// <summary>
        /// Calculates the destination point given the starting point, distance, and bearing.
        /// </summary>
        /// <param name="distance">Distance in km</param>
        /// <param name="bearing">Bearing in degrees</param>
        /// <param name="startLatitude">Starting Latitude in degrees</param>
        /// <param name="startLongitude">Starting Longitude in degrees</param>
        static public LatLon DestinationGivenDistanceAndBearingFromStartLatLon(double distance, double bearing, double startLatitude, double startLongitude) 
        {
            // The parameters are reused as radians from here on, and only the returned struct is
            // converted back to degrees.
            startLatitude *= DEGREES_TO_RADIANS;
            startLongitude *= DEGREES_TO_RADIANS;
            bearing *= DEGREES_TO_RADIANS;

            // The angular distance distance / EARTH_RADIUS is in radians. Example: 111.19 km
            // heading 90° from (0, 0) gives an angle of about 0.01745, so newLatitude = asin(0) =
            // 0 and newLongitude = atan2(sin 0.01745, cos 0.01745) = 0.01745 rad, which is 1°
            // east.
            var newLatitude = Math.Asin(Math.Sin(startLatitude) * Math.Cos(distance / EARTH_RADIUS) +
                          Math.Cos(startLatitude) * Math.Sin(distance / EARTH_RADIUS) * Math.Cos(bearing));
            var newLongitude = startLongitude + Math.Atan2(Math.Sin(bearing) * Math.Sin(distance / EARTH_RADIUS) * Math.Cos(startLatitude),
                                 Math.Cos(distance / EARTH_RADIUS) - Math.Sin(startLatitude) * Math.Sin(newLatitude));
            // This wraps longitudes past ±180° back into range; the extra turn keeps the remainder's
            // operand positive. Example: 170° plus 20° east gives 190°, then (190 + 540) % 360 -
            // 180 = -170°, and -170° plus 20° west gives (-190 + 540) % 360 - 180 = 170°.
            newLongitude = (newLongitude + 3*Math.PI) % (2*Math.PI) - Math.PI;
            
            // A struct local can stay unassigned here because both of its fields are set before it
            // is returned.
            LatLon pos;
            pos.latitude = newLatitude * RADIANS_TO_DEGREES;
            pos.longitude = newLongitude * RADIANS_TO_DEGREES;
            return pos;
        }
        /// <summary>
        /// Calculates distance between two points in km
        /// </summary>
        /// <param name="lat1">Latitude in degrees</param>
        /// <param name="lon1">Longitude in degrees</param>
        /// <param name="lat2">Latitude in degrees</param>
        /// <param name="lon2">Longitude in degrees</param>
        static public double DistanceBetweenLatLonPoints(double lat1, double lon1, double lat2, double lon2)
        {
            // Haversine form: the differences are converted to radians first, then the two
            // latitudes are converted in place for the cosine terms.
            double dlat = (lat2 - lat1) * DEGREES_TO_RADIANS;
            double dlon = (lon2 - lon1) * DEGREES_TO_RADIANS;
            lat1 *= DEGREES_TO_RADIANS;
            lat2 *= DEGREES_TO_RADIANS;

            // Example: two points one degree of latitude apart on the same meridian give a =
            // sin²(0.008727) ≈ 7.6e-5 and c ≈ 0.017453, so the result is 6371 × 0.017453 ≈ 111.19
            // km.
            double a = Math.Pow(Math.Sin(dlat / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dlon / 2), 2);
            double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            return EARTH_RADIUS * c;
        }
        /// <summary>
        /// Calculates the bearing between two points in degrees
        /// </summary>
        /// <param name="lat1">Latitude in degrees</param>
        /// <param name="lon1">Longitude in degrees</param>
        /// <param name="lat2">Latitude in degrees</param>
        /// <param name="lon2">Longitude in degrees</param>
        static public double BearingBetweenLatLonPoints(double lat1, double lon1, double lat2, double lon2)
        {
            // The longitude difference stays in degrees, and each trig call below converts its own
            // argument to radians.
            double dlon = lon2 - lon1;

            // Atan2 returns a value in (-180°, 180°], and adding 360 before the remainder maps it
            // onto [0°, 360°). Example: due west comes out of atan2 as -90 and becomes (270 + 360)
            // % 360 = 270.
            return (Math.Atan2(Math.Sin(dlon * DEGREES_TO_RADIANS) * Math.Cos(lat2 * DEGREES_TO_RADIANS),
                        Math.Cos(lat1 * DEGREES_TO_RADIANS) * Math.Sin(lat2 * DEGREES_TO_RADIANS) -
                        Math.Sin(lat1 * DEGREES_TO_RADIANS) * Math.Cos(lat2 * DEGREES_TO_RADIANS) * Math.Cos(dlon * DEGREES_TO_RADIANS)) * RADIANS_TO_DEGREES + 360) % 360;
        }
        /// <summary>
        /// Returns the great-circle midpoint in degrees through the out parameters. lon3 is lon1
        /// plus an offset and is not wrapped, so it can fall outside ±180°. Example: (0, 0) and (0,
        /// 90) give Bx = 0 and By = 1, so midLat = 0 and midLon = 0 + atan2(1, 1) = 45.
        /// </summary>
        static public void MidpointBetweenLatLonPoints(double lat1, double lon1, double lat2, double lon2, out double midLat, out double midLon)
        {
            double dLon = lon2 - lon1;
            double Bx = (Math.Cos(lat2 * DEGREES_TO_RADIANS)) * Math.Cos(dLon * DEGREES_TO_RADIANS);
            double By = Math.Cos(lat2 * DEGREES_TO_RADIANS) * Math.Sin(dLon * DEGREES_TO_RADIANS);
            double lat3 = Math.Atan2((Math.Sin(lat1 * DEGREES_TO_RADIANS) + Math.Sin(lat2 * DEGREES_TO_RADIANS)), (Math.Sqrt(Math.Pow(Math.Cos(lat1 * DEGREES_TO_RADIANS) + Bx,2) + Math.Pow(By,2)))) * RADIANS_TO_DEGREES;
            double lon3 = lon1 + (Math.Atan2(By, (Math.Cos(lat1 * DEGREES_TO_RADIANS) + Bx))) * RADIANS_TO_DEGREES;
            midLat = lat3;
            midLon = lon3;
        }
        /// <summary>
        /// Reads only the first line of the file. Fields 0 and 1, split on commas, are joined with
        /// a space and parsed as one date and time under the current culture. A line with fewer
        /// than two fields throws IndexOutOfRangeException, and text that cannot be parsed throws
        /// FormatException.
        /// </summary>
        static public DateTime GetStartUTCDateTimeFromRAW(string fileNameWithPath)
        {
            using StreamReader sr = new StreamReader(new FileStream(fileNameWithPath, FileMode.Open, FileAccess.Read));
            // An empty file and a blank first line raise the same exception. After this check
            // ReadLine cannot return null.
            if (sr.EndOfStream)
                throw new Exception("No raw data in file when parsing initial date/time for reprocessing");
            string line = sr.ReadLine().Trim();
            if (line.Length == 0)
                throw new Exception("No raw data in file when parsing initial date/time for reprocessing");
            string[] vals = line.Split(',');
            DateTime time = DateTime.Parse(vals[0].Trim() + " " + vals[1].Trim());

            sr.Close();
            return time;
        }
        /// <summary>
        /// Returns two uppercase hex digits. Every '$' is skipped wherever it appears, and scanning
        /// ends at the first '*', or at the end of the string if there is none. Example: "$AB*"
        /// gives 0x41 ^ 0x42 = 0x03, which is "03". A string with nothing to checksum gives "00".
        /// Convert.ToByte throws OverflowException for any character above 255.
        /// </summary>
        static public string GetNMEAChecksum(string sentence)
        {
            // Calculates exclusively OR of all characters between $ and * in NMEA data packets but NOT including the $ and *
            int checksum = 0;
            foreach(char c in sentence)
            {
                if (c == '*')//stop at the * char, it ends the checksummed part
                    break;
                if (c != '$')//ignore the $ char in checksum calcs
                {
                    // Assigning the first byte gives the same value as XORing it into 0, so both
                    // branches yield the XOR of all counted characters.
                    if (checksum == 0)
                        checksum = Convert.ToByte(c);
                    else
                        checksum ^= Convert.ToByte(c);
                }
            }
            return checksum.ToString("X2");//output as hex
        }
        #endregion

        #region Physics/Fluid Calculations

        /// <summary>
        /// Same conversion as the DEGREES_TO_RADIANS constant, written as a method.
        /// </summary>
        static public double DegreesToRadians(double degrees)
        {
            return (degrees * Math.PI) / 180.0;
        }
        static public double RadiansToDegrees(double radians)
        {
            return (radians * 180) / Math.PI;
        }

        //find indices of values that lower and upp number lie between, value list asssumed to be increasing
        static public void FindSurroundingIndices(double value, List<double> searchList, out int lowerIndex, out int upperIndex)
        {
            // lowerIndex is the last position whose value is below the given value, and upperIndex
            // is the first position at or above it. Either is -1 when no element qualifies.
            // Example: [1, 3, 5] with value 3 gives 0 and 1, and with value 4 gives 1 and 2.
            lowerIndex = searchList.FindLastIndex(delegate (double item)
            {
                return item < value;
            });
            upperIndex = searchList.FindIndex(delegate (double item)
            {
                return item >= value;
            });

        }

        /// <summary>
        /// Straight-line value through (x0, y0) and (x1, y1). It is not clamped, and x0 == x1
        /// divides by zero.
        /// </summary>
        static public double LinearInterpolate(double x, double x0, double y0, double x1, double y1)
        {
            return y0 + (x - x0) * (y1 - y0) / (x1 - x0);
        }
        /// <summary>
        /// xList must be ascending and the same length as yList. Outside the first or last key, the
        /// end y value is returned instead of extrapolating. Example: x = 2.5 with xList [0, 10]
        /// and yList [0, 100] gives 25.
        /// </summary>
        static public double LinearInterpolateNoExtrap(double x, List<double> xList, List<double> yList)
        {
            if (xList.Count <= 0)
                throw new Exception("no data elements for interpolation");
            if (xList.Count != yList.Count)
                throw new Exception("data list sizes don't match for interpolation");

            int length = xList.Count;
            // Clamping here ensures both surrounding indices exist below, so neither is -1 when
            // the list is ascending.
            if (x <= xList[0])
                return yList[0];
            else if (x >= xList[length - 1])
                return yList[length - 1];
            FindSurroundingIndices(x, xList, out int lowerIndex, out int upperIndex);
            return LinearInterpolate(x, xList[lowerIndex], yList[lowerIndex], xList[upperIndex], yList[upperIndex]);
        }
        /// <summary>
        /// Interpolates along x first, then along y. At y1 it uses the value from the z12/z22 pair,
        /// and at y2 the value from the z11/z21 pair, so callers must supply the corners in that
        /// arrangement.
        /// </summary>
        static public double BilinearInterpolate(double x, double y, double x1, double y1, double x2, double y2, double z11, double z21, double z22, double z12)
        {
            double xz1 = LinearInterpolate(x, x1, z12, x2, z22);
            double xz2 = LinearInterpolate(x, x1, z11, x2, z21);
            return LinearInterpolate(y, y1, xz1, y2, xz2);
        }

        /// <summary>
        /// t is in °C and the result is in kelvin. When u is not strictly between 0 and 100, or p
        /// is not positive, the result is simply t + 273.15. Example: t = 20 with u = 0 returns
        /// 293.15.
        /// </summary>
        static public double VirtualTemp(double p, double t, double u)
        {//Vp/p and Tv are derived using liquid only and dry formulas
            double vp, vt;
            if ((u > 0) && (u < 100) && (p > 0))
            {
                vp = VaporPressLiquid(t);
                // The vapour pressure from VaporPressLiquid is divided by p, so p must be in the
                // same pressure unit that VaporPressLiquid returns.
                vt = (t + 273.15) * (1 + .37821 * ((u * vp) / (100 * p)));
            }
            else
            {
                vt = t + 273.15;
            }
            return vt;
        }
        static public double VaporPressLiquid(double T)
        {
            // The input is in °C and is converted to kelvin for the exponential fit. The division
            // by 100 sets the unit of the returned pressure.
            T = T + 273.15;
            double VaporPressureLiquid = (Math.Exp(-5800.2206 / T + 1.3914993 - 4.8640239e-2 * T + 4.1764768e-5 * Math.Pow(T, 2) - 1.4452093e-8 * Math.Pow(T, 3) + 6.5459673 * Math.Log(T))) / 100;
            return VaporPressureLiquid;
        }

        static public double VaporPressIce(double T)
        {
            // Also takes °C. The 273.16 K reference and the 6.1071 term define the ice curve, with
            // the result scaled like 6.1071.
            T = T + 273.15;
            double VaporPressIce = Math.Pow(10.0f, (-9.09718 * ((273.16 / T) - 1.0f) - 3.56654 * Math.Log10(273.16 / T) + 0.876793 * (1.0f - (T / 273.16)) + Math.Log10(6.1071)));

            return VaporPressIce;
        }

        #endregion

        #region Byte/Bit Manipulation for int raw data parsing
        //AVR stores multibyte values using LSB (least significant byte) first convention
        //this means that lower address has least significant byte, need to convert to MSB format by revercing the bytes due to the way GCS reads the file
        //Also synchronization codeword has MSB in first byte at lower address

        //MSB FIRST
        //HEX NUMBER like ABCD has high beginning byte: AB and low beginning byte: CD
        //A4B29CE has high beginning byte CE then A4B2
        static public int IntFromLSBHexString(string str)
        {
            //convert each element from byte to nigh beginning, change to LSB format
            int val = 0;
            int byteOffset = 0;
            while (str.Length >= 2)//while there is still hex characters to convert use 2 characters for the low beginning of byte
            {
                // byte.Parse throws FormatException if the pair contains a non-hex character.
                int currentVal = byte.Parse(str.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                currentVal <<= byteOffset;//shift left for offset
                val |= currentVal;//binary OR with current value

                //setup for next loop iteration
                byteOffset += 8;//shift by 2 more hex characters (like 2 nibbles of 4 bits each for the full byte)
                str = str.Substring(2);//skip to next 2 characters to convert
            }
            return val;
        }
        //BIG ENDIAN FIRST
        static public int IntFromMSBHexString(string str)
        {
            return int.Parse(str, System.Globalization.NumberStyles.HexNumber);

        }

        /// <summary>
        /// Copies the two bytes so that reversing them never changes the caller's array. They are
        /// reversed only when the stored order differs from the machine order. Example: {0x12,
        /// 0x34} with LSBFirst false on a little-endian machine becomes {0x34, 0x12}, which reads
        /// as 0x1234.
        /// </summary>
        static public Int16 Int16FromBytes(byte[] bytes, int startIndex, bool LSBFirst)
        {
            if ((bytes.Length - startIndex) < 2)
                throw new Exception("Not enough bytes");
            byte[] newBytes = new byte[2];
            Array.Copy(bytes, startIndex, newBytes, 0, 2);
            // At most one of this condition and the next can be true, so the bytes are reversed
            // once or not at all.
            if(BitConverter.IsLittleEndian && !LSBFirst)//if little endian BIG ENDIAN FIRST
            {
                Array.Reverse(newBytes);
            }
            if(!BitConverter.IsLittleEndian & LSBFirst)
            {
                Array.Reverse(newBytes);
            }
            return BitConverter.ToInt16(newBytes, 0);
        }
        /// <summary>
        /// Same steps as Int16FromBytes, read as an unsigned 16-bit value.
        /// </summary>
        static public UInt16 UInt16FromBytes(byte[] bytes, int startIndex, bool LSBFirst)
        {
            if ((bytes.Length - startIndex) < 2)
                throw new Exception("Not enough bytes");
            byte[] newBytes = new byte[2];
            Array.Copy(bytes, startIndex, newBytes, 0, 2);
            if (BitConverter.IsLittleEndian && !LSBFirst)//if little endian BIG ENDIAN FIRST
            {
                Array.Reverse(newBytes);
            }
            if (!BitConverter.IsLittleEndian & LSBFirst)
            {
                Array.Reverse(newBytes);
            }
            return BitConverter.ToUInt16(newBytes, 0);

        }
        /// <summary>
        /// Same steps over four bytes. Example: {0x01, 0x02, 0x03, 0x04} with LSBFirst true gives
        /// 0x04030201.
        /// </summary>
        static public UInt32 UInt32FromBytes(byte[] bytes, int startIndex, bool LSBFirst)
        {
            if ((bytes.Length - startIndex) < 4)
                throw new Exception("Not enough bytes");
            byte[] newBytes = new byte[4];
            Array.Copy(bytes, startIndex, newBytes, 0, 4);
            if (BitConverter.IsLittleEndian && !LSBFirst)//if little endian BIG ENDIAN FIRST
            {
                Array.Reverse(newBytes);
            }
            if (!BitConverter.IsLittleEndian & LSBFirst)
            {
                Array.Reverse(newBytes);
            }
            return BitConverter.ToUInt32(newBytes, 0);

        }
        /// <summary>
        /// Same four-byte handling as UInt32FromBytes, read as a signed value.
        /// </summary>
        static public Int32 Int32FromBytes(byte[] bytes, int startIndex, bool LSBFirst)
        {
            if ((bytes.Length - startIndex) < 4)
                throw new Exception("Not enough bytes");
            byte[] newBytes = new byte[4];
            Array.Copy(bytes, startIndex, newBytes, 0, 4);
            if (BitConverter.IsLittleEndian && !LSBFirst)//if little endian BIG ENDIAN FIRST
            {
                Array.Reverse(newBytes);
            }
            if (!BitConverter.IsLittleEndian & LSBFirst)
            {
                Array.Reverse(newBytes);
            }
            return BitConverter.ToInt32(newBytes, 0);
        }

        /// <summary>
        /// Same four-byte reordering, after which the bytes are read as an IEEE 754
        /// single-precision value.
        /// </summary>
        static public float FloatFromBytes(byte[] bytes, int startIndex, bool LSBFirst)
        {
            if ((bytes.Length - startIndex) < 4)
                throw new Exception("Not enough bytes");
            byte[] newBytes = new byte[4];
            Array.Copy(bytes, startIndex, newBytes, 0, 4);
            if (BitConverter.IsLittleEndian && !LSBFirst)//if little endian BIG ENDIAN FIRST
            {
                Array.Reverse(newBytes);
            }
            if (!BitConverter.IsLittleEndian & LSBFirst)
            {
                Array.Reverse(newBytes);
            }
            return BitConverter.ToSingle(newBytes, 0);
        }
        #endregion

        #region Compass/Gimbal Stuff
        /// <summary>
        /// Returns the signed turn from the current angle to the target, in [-180, 180]. Example: a
        /// target of 350 from 10 gives 340, which the second loop reduces to -20. The loops also
        /// handle inputs that are several turns apart.
        /// </summary>
        static public double AngleDifference(double desginationAngle, double currentAngle)
        {
            double diffAngle = desginationAngle - currentAngle;
            while(diffAngle < -180)
            {
                diffAngle += 360;
            }
            while(diffAngle > 180)
            {
                diffAngle -= 360;
            }
            return diffAngle;
        }
        #endregion

        #region Interpolation list classes
        /// <summary>
        /// Keeps samples keyed and sorted on every Add, whatever order they arrive in. NaN samples
        /// and repeated keys are dropped, with the first value for a key kept.
        /// </summary>
        public class SortedRunningDoubleInterpolator
        {
            SortedList<double, double> sortedList = new SortedList<double, double>();//add keys in non increasing order
            /// <summary>
            /// The sentinels guarantee that the first Add sets both bounds.
            /// </summary>
            double maxKey = double.MinValue;
            double minKey = double.MaxValue;

            public int Count
            {
                get
                {
                    return sortedList.Count();
                }
            }
            public void Add(double key, double value)
            {
                if (double.IsNaN(key) || double.IsNaN(value))
                    return;
                if (sortedList.ContainsKey(key))
                    return;//duplicate key - skip
                sortedList.Add(key, value);
                if (key > maxKey)
                {
                    maxKey = key;
                }
                if(key < minKey)
                {
                    minKey = key;
                }
            }
            public void Clear()
            {
                sortedList.Clear();
                maxKey = double.MinValue;
                minKey = double.MaxValue;
            }

            /// <summary>
            /// Returns NaN with fewer than two samples. Without extrapolation, a key past either
            /// end returns that end's value. Otherwise a new MathNet linear interpolation is built
            /// from all samples on each call.
            /// </summary>
            public double Interpolate(double desiredKey, bool allowExtrap)
            {
                if (Count < 2)
                    return double.NaN;
                if(!allowExtrap)
                {
                    if (desiredKey > maxKey)
                        return sortedList.Values.Last();
                    else if (desiredKey < minKey)
                        return sortedList.Values.First();
                }
                return MathNet.Numerics.Interpolate.Linear(sortedList.Keys, sortedList.Values).Interpolate(desiredKey);

            }
        }
        /// <summary>
        /// Like SortedRunningDoubleInterpolator, but it appends to a list and defers sorting until
        /// the next Interpolate. Each Add checks for a duplicate key by scanning the whole list.
        /// </summary>
        public class SortedDoubleInterpolator
        {
            List<(double key, double val)> data = new List<(double key, double val)>();//add keys in non increasing order
            double maxKey = double.MinValue;
            double minKey = double.MaxValue;
            /// <summary>
            /// Set by Add and cleared once Interpolate has sorted the list, so a run of adds costs
            /// only one sort.
            /// </summary>
            bool sortNeeded;//only sorts when needed to get better speed
            public int Count
            {
                get
                {
                    return data.Count();
                }
            }
            public void Add(double key, double value)
            {
                if (double.IsNaN(key) || double.IsNaN(value))
                    return;
                if (data.Select(d => d.key).Contains(key))
                    return;//duplicate key - skip
                data.Add((key, value));
                if (key > maxKey)
                {
                    maxKey = key;
                }
                if(key < minKey)
                {
                    minKey = key;
                }
                sortNeeded = true;
            }
            /// <summary>
            /// sortNeeded is left as it is, and the next Add sets it again anyway.
            /// </summary>
            public void Clear()
            {
                data.Clear();
                maxKey = double.MinValue;
                minKey = double.MaxValue;
            }

            /// <summary>
            /// Sorting first puts values.First() and values.Last() at the smallest and largest
            /// keys, matching minKey and maxKey, and gives MathNet keys in ascending order.
            /// </summary>
            public double Interpolate(double desiredKey, bool allowExtrap)
            {
                if (Count < 2)
                    return double.NaN;
                if (sortNeeded)
                {
                    data.Sort((a, b) => a.key.CompareTo(b.key));
                    sortNeeded = false;
                }
                var values = data.Select(d => d.val);
                if(!allowExtrap)
                {
                    if (desiredKey > maxKey)
                        return values.Last();
                    else if (desiredKey < minKey)
                        return values.First();
                }
                return MathNet.Numerics.Interpolate.Linear(data.Select(d => d.key), values).Interpolate(desiredKey);

            }
        }
        /// <summary>
        /// Accepts only keys strictly greater than the last one accepted. Anything else is dropped,
        /// so the lists are ascending without any sorting. minKey is therefore the first key and
        /// maxKey the last.
        /// </summary>
        public class UnsortedDoubleInterpolator
        {
           List<double> keys = new List<double>();
           List<double> values = new List<double>();
            double maxKey = double.MinValue;
            double minKey = double.MaxValue;
            public int Count
            {
                get
                {
                    return keys.Count();
                }
            }
            public double MaxKey 
            {
                get
                {
                    return maxKey;
                }
            }
            public double MinKey
            {
                get
                {
                    return minKey;
                }
            }
            /// <summary>
            /// Example: adding keys 1, 3, 2, 4 keeps 1, 3 and 4, because 2 is not above 3.
            /// </summary>
            public void Add(double key, double value)
            {
                if (double.IsNaN(key) || double.IsNaN(value))
                    return;
                if (keys.Count > 0 && key <= keys.Last())
                    return;//not increasing - skip
                keys.Add(key);
                values.Add(value);
                if (key > maxKey)
                {
                    maxKey = key;
                }
                if (key < minKey)
                {
                    minKey = key;
                }
            }
            /// <summary>
            /// Behaves like the sorted interpolators: NaN below two samples, the end value when
            /// clamped, and otherwise a MathNet linear interpolation built over the stored lists on
            /// each call.
            /// </summary>
            public double Interpolate(double desiredKey, bool allowExtrap)
            {
                if (Count < 2)
                    return double.NaN;
                if (!allowExtrap)
                {
                    if (desiredKey > maxKey)
                        return values.Last();
                    else if (desiredKey < minKey)
                        return values.First();
                }
                return MathNet.Numerics.Interpolate.Linear(keys, values).Interpolate(desiredKey);
            }
        }
        /// <summary>
        /// Walks a non-empty list where Current stays on the first element until MoveNext is
        /// called. Once the index passes the end, Current and CurrentValue keep returning the last
        /// element.
        /// </summary>
        public class EnumeratorClamped<T> : System.Collections.IEnumerator//clamped at last element when moving off the end
        {
            List<T> inputList;
            /// <summary>
            /// Ranges from 0 up to inputList.Count, where Count means the enumerator is past the
            /// end.
            /// </summary>
            int index;
            public bool PastEnd
            {
                get
                {
                    return index >= inputList.Count;
                }
            }
            public object Current
            {
                get
                {
                    if (index >= inputList.Count)
                        return inputList.Last();//past end so clamp to last element
                    else
                        return inputList[index];//within list, return current index
                }
            }
            public T CurrentValue
            {
                get
                {
                    if (index >= inputList.Count)
                        return inputList.Last();//past end so clamp to last element
                    else
                        return inputList[index];//within list, return current index
                }
            }

            public EnumeratorClamped(List<T> inputList) //constructor
            {
                if (inputList == null || inputList.Count <= 0)
                    throw new Exception("Invalid list for clamped enumeration");
                this.inputList = inputList;
                index = 0;
            }
            /// <summary>
            /// Lets the walk begin partway through. Only indices at or beyond the list's length are
            /// rejected.
            /// </summary>
            public EnumeratorClamped(List<T> inputList, int startingIndex) //constructor
            {
                if(inputList == null || inputList.Count <= 0)
                    throw new Exception("Invalid list for clamped enumeration");
                if(startingIndex >= inputList.Count)
                    throw new Exception("Invalid starting index for clamped enumeration");
                this.inputList = inputList;
                index = startingIndex;
            }

            /// <summary>
            /// From the last element, the first call moves the index to Count and still returns
            /// true, with PastEnd now true. Every later call keeps the index at Count and returns
            /// false.
            /// </summary>
            public bool MoveNext()
            {
                index++;
                if (index > inputList.Count())
                {
                    index = inputList.Count();//clamp to last element
                    return false;
                }
                return true;
            }

            public void Reset()
            {
                index = 0;
            }
        }
        #endregion

        /// <summary>
        /// Callback signatures for passing status text and an integer progress value.
        /// </summary>
        public delegate void SetStatusDelegate(string message);
        public delegate void SetProgressDelegate(int progress);

        /// <summary>
        /// Holds a position in degrees, as filled by
        /// DestinationGivenDistanceAndBearingFromStartLatLon.
        /// </summary>
        public struct LatLon
        {
            public double latitude;
            public double longitude;
        }
    }
}
