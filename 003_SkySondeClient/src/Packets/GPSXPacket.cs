/*
 * Decodes one GPS position record, supplied as hex text with two characters per byte, into
 * latitude, longitude, altitude, satellite count, time of day and, in the longer 30-byte GPSX form
 * only, east, north and up velocities. Integers are read least-significant byte first through
 * DefaultPacket helpers, and each four-byte float is rebuilt byte by byte for BitConverter. After
 * construction, CalculateGeoPotPressure fills the pressure field that CalculateTheta then reads,
 * so they must run in that order; wind, ascent rate and launch geometry are only stored through
 * setters. ShallowCopy duplicates the packet, and since every field is a value or an immutable
 * string the copy shares nothing mutable.
 */
using System;

using System.Drawing.Design;

namespace SkySonde_Client.Packets
{
    public class GPSXPacket : DefaultPacket
    {
        #region Constants
        // Sizes of packets
        private const int GPS_SIZE = 18;
        /// <summary>
        /// Sizes are in bytes; the constructor compares them doubled against the hex text length,
        /// so a GPS record must be exactly 36 characters and a GPSX record 60, and any other length
        /// leaves every decoded field at its default.
        /// </summary>
        private const int GPSX_SIZE = 30;

        // Offsets into packet (in bytes)
        private const int LATITUDE_OFFSET = 2;
        private const int LATITUDE_SIZE = 4;

        private const int LONGITUDE_OFFSET = 6;
        private const int LONGITUDE_SIZE = 4;

        /// <summary>
        /// Altitude is two bytes, least significant first, with 5000 subtracted after decoding: hex
        /// "1027" reads as 0x2710 = 10000 and yields 5000, while a raw 0 yields -5000.
        /// </summary>
        private const int ALTITUDE_OFFSET = 10;
        private const int ALTITUDE_SIZE = 2;

        private const int NUM_SATS_OFFSET = 12;
        private const int NUM_SATS_SIZE = 1;

        private const int HOUR_OFFSET_GPS = 13;
        private const int HOUR_OFFSET_GPSX = 25;
        private const int HOUR_SIZE = 1;

        private const int MINUTE_OFFSET_GPS = 14;
        private const int MINUTE_OFFSET_GPSX = 26;
        private const int MINUTE_SIZE = 1;

        private const int SECOND_OFFSET_GPS = 15;
        private const int SECOND_OFFSET_GPSX = 27;
        private const int SECOND_SIZE = 1;

        /// <summary>
        /// Velocities exist only in the GPSX layout and begin at byte 13, the byte the shorter GPS
        /// layout uses for its hour, which is why the GPSX time fields sit at bytes 25–27 instead.
        /// </summary>
        private const int EAST_VELOCITY_OFFSET = 13;
        private const int EAST_VELOCITY_SIZE = 4;

        private const int NORTH_VELOCITY_OFFSET = 17;
        private const int NORTH_VELOCITY_SIZE = 4;

        private const int UP_VELOCITY_OFFSET = 21;
        private const int UP_VELOCITY_SIZE = 4;
        #endregion

        #region Fields
        // Data fields
        private double latitude;
        private double longitude;
        private double altitude;
        private int numSats;
        private int hour;
        private int minute;
        private int second;
        private double eastVelocity;
        private double northVelocity;
        private double upVelocity;
        /// <summary>
        /// Not part of the record: set by CalculateGeoPotPressure or the setter, and read by
        /// CalculateTheta.
        /// </summary>
        private double pressure;
        private double ascentRate;
        /// <summary>
        /// Holds 0 until CalculateTheta runs, and stays 0 whenever pressure was not positive at
        /// that call.
        /// </summary>
        private double theta;

        // Ground Station location information calculated from the position host information
        private double headingFromLaunch;
        private double distanceFromLaunch;
        private double elevationAngleFromLaunch;
        #endregion

        #region Properties
        public double Latitude
        {
            get { return latitude; }
        }

        public double Longitude
        {
            get { return longitude; }
        }
        
        public double Altitude
        {
            get { return altitude; }
            set { altitude = value; }
        } 

        public int NumSats
        {
            get { return numSats; }
        }

        public int Hour
        {
            get { return hour; }
        }

        public int Minute
        {
            get { return minute; }
        }

        public int Second
        {
            get { return second; }
        }

        public double EastVelocity
        {
            get { return eastVelocity; }
        }

        public double NorthVelocity
        {
            get { return northVelocity; }
        }

        public double UpVelocity
        {
            get { return upVelocity; }
        }

        public double Pressure
        {
            get { return pressure; }
            set { pressure = value; }
        }

        /// <summary>
        /// Wind fields start as NaN and are only changed through their setters, so a packet never
        /// given wind reads NaN rather than 0.
        /// </summary>
        double windSpeed = double.NaN;
        public double WindSpeed {
            get { return windSpeed; }
            set { windSpeed = value; }
        }

        double windDirection = double.NaN;
        public double WindDirection {
            get { return windDirection; }
            set { windDirection = value; }
        }

        public double AscentRate
        {
            get { return ascentRate; }
            set { ascentRate = value; }
        }

        public double Theta
        {
            get { return theta; }
        }

        public double HeadingFromLaunch
        {
            get { return headingFromLaunch; }
            set { headingFromLaunch = value; }
        }

        public double DistanceFromLaunch
        {
            get { return distanceFromLaunch; }
            set { distanceFromLaunch = value; }
        }

        public double ElevationAngleFromLaunch
        {
            get { return elevationAngleFromLaunch; }
            set { elevationAngleFromLaunch = value; }
        }
        #endregion

        #region Constructors
        public GPSXPacket()
            : base("")
        {
            // Only this constructor marks HeadingFromLaunch as NaN; the parsing constructor leaves
            // it at 0.
            this.HeadingFromLaunch = double.NaN;
        }

        /// <summary>
        /// Passes the text to DefaultPacket first, then picks a layout by exact length; a null
        /// string fails on the Length check, and characters that are not hex make Byte.Parse inside
        /// IntFromLSBHexString throw.
        /// </summary>
        public GPSXPacket(string inputPacket)
            :base(inputPacket)
        {
            // if it's a normal GPS
            if(inputPacket.Length == GPS_SIZE * 2)
            {
                // Latitude
                string latString = inputPacket.Substring(LATITUDE_OFFSET * 2, LATITUDE_SIZE * 2);
                // Each hex pair becomes one byte in the order sent; BitConverter.ToSingle then
                // reads the array in the host's byte order, so on a little-endian machine the
                // first pair is the least significant byte of the float.
                byte[] latBytes = new byte[LATITUDE_SIZE];
                latBytes[0] = (byte)IntFromLSBHexString(latString.Substring(0, 2));
                latBytes[1] = (byte)IntFromLSBHexString(latString.Substring(2, 2));
                latBytes[2] = (byte)IntFromLSBHexString(latString.Substring(4, 2));
                latBytes[3] = (byte)IntFromLSBHexString(latString.Substring(6, 2));
                // The single-precision value is widened to double, so latitude keeps only float
                // precision of about seven significant digits.
                latitude = BitConverter.ToSingle(latBytes, 0);
            
                // Longitude
                string longString = inputPacket.Substring(LONGITUDE_OFFSET * 2, LONGITUDE_SIZE * 2);
                byte[] longBytes = new byte[LONGITUDE_SIZE];
                longBytes[0] = (byte)IntFromLSBHexString(longString.Substring(0, 2));
                longBytes[1] = (byte)IntFromLSBHexString(longString.Substring(2, 2));
                longBytes[2] = (byte)IntFromLSBHexString(longString.Substring(4, 2));
                longBytes[3] = (byte)IntFromLSBHexString(longString.Substring(6, 2));
                longitude = BitConverter.ToSingle(longBytes, 0);
            
                // Altitude
                altitude =  IntFromLSBHexString(inputPacket.Substring(ALTITUDE_OFFSET * 2, ALTITUDE_SIZE*2)) - 5000;

                // NumSats
                numSats = IntFromLSBHexString(inputPacket.Substring(NUM_SATS_OFFSET * 2, NUM_SATS_SIZE*2));

                // Hour/Minute/Second
                hour = IntFromLSBHexString(inputPacket.Substring(HOUR_OFFSET_GPS * 2, HOUR_SIZE*2));
                minute = IntFromLSBHexString(inputPacket.Substring(MINUTE_OFFSET_GPS * 2, MINUTE_SIZE*2));
                second = IntFromLSBHexString(inputPacket.Substring(SECOND_OFFSET_GPS * 2, SECOND_SIZE*2));

                // Plain GPS records carry no velocity, so all three components are reported as 0.
                eastVelocity = 0;
                northVelocity = 0;
                upVelocity = 0;
            }
                // if its an advanced GPSX
            else if (inputPacket.Length == GPSX_SIZE * 2)
            {
                // Latitude
                string latString = inputPacket.Substring(LATITUDE_OFFSET * 2, LATITUDE_SIZE * 2);
                byte[] latBytes = new byte[LATITUDE_SIZE];
                latBytes[0] = (byte)IntFromLSBHexString(latString.Substring(0, 2));
                latBytes[1] = (byte)IntFromLSBHexString(latString.Substring(2, 2));
                latBytes[2] = (byte)IntFromLSBHexString(latString.Substring(4, 2));
                latBytes[3] = (byte)IntFromLSBHexString(latString.Substring(6, 2));
                latitude = BitConverter.ToSingle(latBytes, 0);

                // Longitude
                string longString = inputPacket.Substring(LONGITUDE_OFFSET * 2, LONGITUDE_SIZE * 2);
                byte[] longBytes = new byte[LONGITUDE_SIZE];
                longBytes[0] = (byte)IntFromLSBHexString(longString.Substring(0, 2));
                longBytes[1] = (byte)IntFromLSBHexString(longString.Substring(2, 2));
                longBytes[2] = (byte)IntFromLSBHexString(longString.Substring(4, 2));
                longBytes[3] = (byte)IntFromLSBHexString(longString.Substring(6, 2));
                longitude = BitConverter.ToSingle(longBytes, 0);

                // Altitude
                altitude = IntFromLSBHexString(inputPacket.Substring(ALTITUDE_OFFSET * 2, ALTITUDE_SIZE * 2)) - 5000;

                // NumSats
                numSats = IntFromLSBHexString(inputPacket.Substring(NUM_SATS_OFFSET * 2, NUM_SATS_SIZE * 2));

                // East velocity
                string evString = inputPacket.Substring(EAST_VELOCITY_OFFSET * 2, EAST_VELOCITY_SIZE * 2);
                // Velocities use the same byte-by-byte float rebuild as latitude and longitude,
                // four bytes each at offsets 13, 17 and 21.
                byte[] evBytes = new byte[EAST_VELOCITY_SIZE];
                evBytes[0] = (byte)IntFromLSBHexString(evString.Substring(0, 2));
                evBytes[1] = (byte)IntFromLSBHexString(evString.Substring(2, 2));
                evBytes[2] = (byte)IntFromLSBHexString(evString.Substring(4, 2));
                evBytes[3] = (byte)IntFromLSBHexString(evString.Substring(6, 2));
                eastVelocity = BitConverter.ToSingle(evBytes, 0);

                // North velocity
                string nvString = inputPacket.Substring(NORTH_VELOCITY_OFFSET * 2, NORTH_VELOCITY_SIZE * 2);
                byte[] nvBytes = new byte[NORTH_VELOCITY_SIZE];
                nvBytes[0] = (byte)IntFromLSBHexString(nvString.Substring(0, 2));
                nvBytes[1] = (byte)IntFromLSBHexString(nvString.Substring(2, 2));
                nvBytes[2] = (byte)IntFromLSBHexString(nvString.Substring(4, 2));
                nvBytes[3] = (byte)IntFromLSBHexString(nvString.Substring(6, 2));
                northVelocity = BitConverter.ToSingle(nvBytes, 0);

                // Up velocity
                string uvString = inputPacket.Substring(UP_VELOCITY_OFFSET * 2, UP_VELOCITY_SIZE * 2);
                byte[] uvBytes = new byte[UP_VELOCITY_SIZE];
                uvBytes[0] = (byte)IntFromLSBHexString(uvString.Substring(0, 2));
                uvBytes[1] = (byte)IntFromLSBHexString(uvString.Substring(2, 2));
                uvBytes[2] = (byte)IntFromLSBHexString(uvString.Substring(4, 2));
                uvBytes[3] = (byte)IntFromLSBHexString(uvString.Substring(6, 2));
                upVelocity = BitConverter.ToSingle(uvBytes, 0);

                // Hour, Minute, Second
                hour = IntFromLSBHexString(inputPacket.Substring(HOUR_OFFSET_GPSX * 2, HOUR_SIZE * 2));
                minute = IntFromLSBHexString(inputPacket.Substring(MINUTE_OFFSET_GPSX * 2, MINUTE_SIZE * 2));
                second = IntFromLSBHexString(inputPacket.Substring(SECOND_OFFSET_GPSX * 2, SECOND_SIZE * 2));
            }

        }
        #endregion

        #region Pressure calculation methods
        /// <summary>
        /// This method calculates the pressure from the GPS altitude as it is detailed in the 
        /// SkySonde software design document.
        /// </summary>
        /// <param name="currentTemperature">Current temperature in Celcius</param>
        /// <param name="currentHumidity">Current Humidity</param>
        /// <param name="previousTemperature">Previous Temperature in Celcius</param>
        /// <param name="previousHumidity">Previous Humidity</param>
        /// <param name="previousAltitude">Previous Altitude in m</param>
        /// <param name="previousGeoPotPressure">Previous Pressure in mb</param>
        public void CalculateGeoPotPressure(double currentTemperature, double currentHumidity, double previousTemperature,
                                    double previousHumidity, double previousAltitude, double previousGeoPotPressure)
        {
            // Integrates pressure upward from the previous sample with the hypsometric relation,
            // using standard gravity 9.80665 and the dry-air gas constant 287.04 over the mean
            // virtual temperature of the layer; the result replaces the pressure field.
            double newPressure, vtavg;
            newPressure = previousGeoPotPressure;
            // A non-positive previous pressure is copied through unchanged, so a chain seeded with
            // 0 stays at 0 and CalculateTheta later yields 0.
            if (previousGeoPotPressure > 0)
            {
                // With equal altitudes the exponent is zero and the pressure would not change
                // anyway; this branch just skips the virtual temperature work.
                if (previousAltitude != altitude)
                {
                    // Both virtual temperatures are evaluated at the previous pressure because the
                    // current pressure is what is being solved for; humidity outside the open
                    // range 0–100 makes VirtualTemp fall back to the dry Kelvin temperature.
                    vtavg = (VirtualTemp(previousGeoPotPressure, previousTemperature, previousHumidity) + VirtualTemp(previousGeoPotPressure, currentTemperature, currentHumidity)) / 2.0;
                    // Example: previous pressure 1000, a climb of 100 and vtavg 288 give
                    // exp(-980.665 / 82667.5) ≈ 0.98821, so about 988.2; a descent makes the
                    // exponent positive and raises the pressure.
                    newPressure = (previousGeoPotPressure * Math.Exp(-9.80665 * (altitude - previousAltitude) / (287.04 * vtavg)));
                }
                else
                {
                    newPressure = previousGeoPotPressure;
                }
            }

            this.pressure = newPressure;
        }

        /// <summary>
        /// This method calculates the theta variable using the derivation discussed
        /// in the SkySonde software design document
        /// </summary>
        /// <param name="temperature"></param>
        public void CalculateTheta(double temperature)
        {
            double theta = 0;
            if (pressure > 0)
            {
                double kTemp = temperature + 273.15;
                // 0.2857142857142857 is 2/7; example: 20 °C at pressure 500 gives 293.15 × 2^(2/7)
                // ≈ 293.15 × 1.2190 ≈ 357.4.
                theta = kTemp * Math.Pow((1000 / pressure), 0.2857142857142857);
            }
            this.theta = theta;
        }
        #endregion

        public GPSXPacket ShallowCopy()
        {
            return (GPSXPacket)this.MemberwiseClone();
        }

    }
}
