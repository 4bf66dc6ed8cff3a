using System;
using System.Collections.Generic;
using SkySonde_Client;
using SkySonde_Client.Properties;
using System.Windows.Forms;


namespace SkySonde_Client.Packets
{
    /// <summary>
    /// Holds one decoded GPS or GPSX packet and, through Calculations, the values derived from it.
    /// Calculations carries state from one packet to the next, so one instance is meant to be
    /// reused across a whole flight.
    /// </summary>
    public class GPSData : InstrumentData
    {
        /// <summary>
        /// One altitude sample and the time it was stamped with, kept for the ascent-rate window.
        /// </summary>
        private struct AltTime
        {
            public double alt;
            public DateTime time;
        }

        // calculated
        public double GPSPressure { get; private set; } // interpolated with GPS altitude
        private double previousGPSAltitude = 0;
        private double previousTemperature = 0;
        private double previousHumidity = 0;
        /// <summary>
        /// The pressure from the last successful step, which the next packet builds on.
        /// </summary>
        private double previousGPSGeopotPressure = 0;
        /// <summary>
        /// Maximum number of samples in the ascent-rate window. This is a count of packets, not
        /// seconds.
        /// </summary>
        private const int ASCENT_RATE_CALCULATION_INTERVAL = 30;
        private List<AltTime> gpsxAltTimeList = new List<AltTime>();
        public double AscentRate { get; private set; }
        public double HeadingFromLaunch { get; private set; }
        public double DistanceFromLaunch { get; private set; }
        public double ElevationAngleFromLaunch { get; private set; }
        public double WindSpeed { get; private set; }
        public double WindDirection { get; private set; }

        public GPSData(PacketProcessor.PressureAltitudeDataSource dataSource)
        {
            PacketDataAlreadyOutput = false;
            PacketDataInitialized = false;
            PacketCalcsInitialized = false;
        }


        /// <summary>
        /// Only GPS fields and the values passed in are read. On a bad fix every derived value is
        /// NaN and the carried-over state is left alone, so the next good fix continues from the
        /// last good one.
        /// </summary>
        public void Calculations(double latestPressure, double latestAltitude, double temperature, double humidity, WindCalculator windCalculator)
        {
            // Is it a good GPS fix?
            if (GoodGPSFix())
            {
                // Only initialize the first time
                if (!PacketCalcsInitialized)
                {
                    // The first good fix needs a real pressure to start from. Later packets use
                    // their own previous result and do not check this argument.
                    if (double.IsNaN(latestPressure))
                        throw new Exception("Invalid pressure initialization for GPS geopot pressure calc");
                    previousGPSAltitude = Altitude;
                    previousTemperature = temperature;
                    previousHumidity = humidity;
                    // Because previous equals current here, the first computed GPSPressure equals
                    // latestPressure exactly.
                    previousGPSGeopotPressure = latestPressure; 
                }

                CalculateGeoPotPressure(temperature, humidity, previousTemperature, previousHumidity, previousGPSAltitude, previousGPSGeopotPressure);

                if (windCalculator != null)
                {
                    windCalculator.UpdateWinds(Latitude, Longitude, DateTimeUTC);
                    WindDirection = windCalculator.WindDirection;
                    WindSpeed = windCalculator.WindSpeed;
                    HeadingFromLaunch = windCalculator.HeadingFromLaunch;
                }
                else
                {
                    WindDirection = Double.NaN;
                    WindSpeed = Double.NaN;
                    HeadingFromLaunch = Double.NaN;
                }
                DistanceFromLaunch = ExtraCalculations.DistanceBetweenLatLonPoints(Settings.Default.stationLatitude, Settings.Default.stationLongitude, Latitude, Longitude);
                if (DistanceFromLaunch == 0)
                {
                    // Directly over the station the angle is reported as NaN.
                    ElevationAngleFromLaunch = Double.NaN;
                }
                else
                {
                    // Altitude is converted from metres to kilometres so both Atan2 arguments
                    // match DistanceFromLaunch. For example, 3000 m up at 3 km away gives atan2(3,
                    // 3) = 45°.
                    ElevationAngleFromLaunch = ExtraCalculations.RadiansToDegrees(Math.Atan2(Altitude / 1000.0, DistanceFromLaunch));
                }
                AltTime altTime = new AltTime();
                altTime.alt = Altitude;
                altTime.time = DateTimeUTC;
                gpsxAltTimeList.Add(altTime);
                if (gpsxAltTimeList.Count >= 2)
                {
                    // Keeps at most 30 samples, so the rate is measured across the newest 30 good
                    // fixes.
                    if (gpsxAltTimeList.Count > ASCENT_RATE_CALCULATION_INTERVAL)
                    {
                        gpsxAltTimeList.RemoveAt(0);
                    }
                    AltTime oldestEntry = gpsxAltTimeList[0];
                    AltTime latestEntry = gpsxAltTimeList[gpsxAltTimeList.Count - 1];
                    TimeSpan timeSpan = latestEntry.time - oldestEntry.time;
                    // Worked example: oldest 1000 m and newest 1150 m, 30 s apart, give 5 m/s.
                    // Samples with equal times give a zero span, and double division then yields
                    // infinity or NaN instead of throwing.
                    AscentRate = (latestEntry.alt - oldestEntry.alt) / timeSpan.TotalSeconds;                   
                }
                else
                {
                    AscentRate = Double.NaN;
                }
                // State only advances when a pressure was produced. If the starting pressure was
                // not positive, GPSPressure is NaN and initialization is tried again on the next
                // good fix.
                if (!Double.IsNaN(GPSPressure))
                {
                    previousGPSAltitude = Altitude;
                    previousTemperature = temperature;
                    previousHumidity = humidity;
                    previousGPSGeopotPressure = GPSPressure;
                    PacketCalcsInitialized = true;
                }
            }
            else
            {
                GPSPressure = Double.NaN;
                AscentRate = Double.NaN;
                HeadingFromLaunch = Double.NaN;
                DistanceFromLaunch = Double.NaN;
                ElevationAngleFromLaunch = Double.NaN;
                WindSpeed = Double.NaN;
                WindDirection = Double.NaN;
            }
        }


        // altitude passed in is in meters
        private void CalculateGeoPotPressure(double currentTemperature, double currentHumidity,
            double previousTemperature, double previousHumidity, double previousAltitude, 
            double previousGeoPotPressure)
        {
            if (previousGeoPotPressure > 0)
            {
                if (previousAltitude != this.Altitude)
                {
                    // use virtual temperatures
                    double previousVirtualTemperature = ExtraCalculations.VirtualTemp(previousGeoPotPressure, previousTemperature, previousHumidity);
                    // Both virtual temperatures are evaluated at the previous pressure, because
                    // the current pressure is the value being solved for.
                    double currentVirtualTemperature = ExtraCalculations.VirtualTemp(previousGeoPotPressure, currentTemperature, currentHumidity);
                    // average the virtual temperatures
                    double averageVirtualTemperature = (previousVirtualTemperature + currentVirtualTemperature) / 2.0;
                    double gravity = CalculateGravity(latitude, altitude);
                    // Example: g 9.8, dz +100 m and Tv 288 K give exp(-0.01185), about 0.9882, so
                    // 1000 hPa becomes about 988.2 hPa. The latitude and altitude passed here are
                    // the fields.
                    GPSPressure = previousGeoPotPressure * Math.Exp((-1.0 * gravity * (altitude - previousAltitude)) / (287.05 * averageVirtualTemperature));
                }
                else
                {
                    // No altitude change means no pressure change. This also covers the first
                    // packet.
                    GPSPressure = previousGeoPotPressure;
                }
            }
            else
            {
                GPSPressure = Double.NaN;
            }
        }

        // this is actually gravitational acceleration
        private double CalculateGravity(double latitude, double altitude)
        {
            double gravityConstant = 6.67428e-11;   // m^3 kg^-1 s^-2
            double earthMass = 5.9736e+24;           // kg
            double earthMeanRadius = 6.371e+06;       // m

            // Somigliana's equation
            return (9.7803267714 * (1 + 0.00193185138639 * Math.Pow(Math.Sin((latitude * Math.PI) / 180.0), 2.0))) / Math.Sqrt(1 - 0.00669437999013 * Math.Pow(Math.Sin((latitude * Math.PI) / 180.0), 2.0))
                + ((gravityConstant * earthMass) / Math.Pow(earthMeanRadius + altitude, 2.0) - ((gravityConstant * earthMass) / Math.Pow(earthMeanRadius, 2.0)));
        }

        /// <summary>
        /// This clone is a shallow copy of the class since there are no complex data types
        /// (value types in C# copy on assignment)
        /// </summary>
        /// <returns></returns>
        public GPSData ShallowCopy()
        {
            // MemberwiseClone copies the reference to gpsxAltTimeList, so a copy and its source
            // share one ascent-rate window.
            return (GPSData)MemberwiseClone();
        }

        /// <summary>
        /// The packet format is assumed to be:
        /// GPS: 
        /// | 4 ID Bytes       | latitude: 4 Bytes       | longitude: 4 Bytes      | altitude: 2 Bytes       | num sats: 1 Byte | 
        /// | time: 3 Bytes                                                                                                 | 
        /// | 4 Bytes - FSC32  | 2 Bytes - FSC16         | 2 Bytes - FSC16         | 2 Bytes - FSC16         | 1 Byte - FSC8    | 
        /// | S - n            | S                       | S + 2                   | S + 4                   | S + 6            |
        /// 
        /// GPSX: 
        /// | 4 ID Bytes       | latitude: 4 Bytes       | longitude: 4 Bytes      | altitude: 2 Bytes       | num sats: 1 Byte | 
        /// | time: 3 Bytes    | Vel East: 4 Bytes       | Vel North: 4 Bytes      | Vel Up: 4 Bytes         |
        /// | 4 Bytes - FSC32  | 2 Bytes - FSC16         | 2 Bytes - FSC16         | 2 Bytes - FSC16         | 1 Byte - FSC8    | 
        /// | 4 Bytes - FSC32  | 4 Bytes - FSC32         | 4 Bytes - FSC32         | 4 Bytes - FSC32         | 
        /// | S - n            | S                       | S + 2                   | S + 4                   | S + 6            |
        /// | S + 7            | S + 11                  | S + 15                  | S + 19                  |
        /// 
        /// Units
        /// latitude and longitude are in degrees
        /// altitude is in meters
        /// time is in hours, minutes, and seconds, in UTC time
        /// velocities are in m/s
        /// </summary>
        /// <param name="packetStr"></param>
        /// <returns></returns>
        public override bool ParsePacket(string packetStr, DateTime dateTime)
        {
            // Clearing first means a rejected length leaves NaN position fields and zero
            // satellites, so GoodGPSFix then returns false.
            ClearData();
            // The packet arrives as hex text, two characters per byte. Byte offsets are doubled to
            // get character positions, so 18 bytes is 36 characters.
            if (packetStr.Length == GPS_SIZE * 2)
            {
                string latStr = packetStr.Substring(4, 8);
                byte[] latBytes = new byte[4];
                // Each pair of hex characters becomes one byte. BitConverter.ToSingle then reads
                // the four bytes in the machine's byte order, which is little-endian on x86
                // Windows.
                latBytes[0] = (byte)ExtraCalculations.IntFromLSBHexString(latStr.Substring(0, 2));
                latBytes[1] = (byte)ExtraCalculations.IntFromLSBHexString(latStr.Substring(2, 2));
                latBytes[2] = (byte)ExtraCalculations.IntFromLSBHexString(latStr.Substring(4, 2));
                latBytes[3] = (byte)ExtraCalculations.IntFromLSBHexString(latStr.Substring(6, 2));
                this.latitude = BitConverter.ToSingle(latBytes, 0);

                // Reads from character 12 (byte 6), so this position depends on the value of
                // NUM_SATS_OFFSET.
                string longStr = packetStr.Substring(NUM_SATS_OFFSET, 8);
                byte[] longBytes = new byte[4];
                longBytes[0] = (byte)ExtraCalculations.IntFromLSBHexString(longStr.Substring(0, 2));
                longBytes[1] = (byte)ExtraCalculations.IntFromLSBHexString(longStr.Substring(2, 2));
                longBytes[2] = (byte)ExtraCalculations.IntFromLSBHexString(longStr.Substring(4, 2));
                longBytes[3] = (byte)ExtraCalculations.IntFromLSBHexString(longStr.Substring(6, 2));
                this.longitude = BitConverter.ToSingle(longBytes, 0);

                // The altitude field is unsigned with an offset of 5000. A raw 5000 is 0 m, and
                // the range is -5000 to 60535 m.
                this.altitude = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(ALTITUDE_OFFSET * 2, 4)) - 5000;

                this.numSats = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(NUM_SATS_OFFSET * 2, 2));
                
                // Time of day is decoded for display, while DateTimeUTC below comes from the
                // caller. Ascent rate uses only DateTimeUTC.
                this.hour = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(HOUR_OFFSET_GPS * 2, 2));
                this.minute = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(MINUTE_OFFSET_GPS * 2, 2));
                this.second = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(SECOND_OFFSET_GPS * 2, 2));
                
                // Plain GPS packets carry no velocities.
                this.eastVelocity = Double.NaN;
                this.northVelocity = Double.NaN;
                this.upVelocity = Double.NaN;
                
                this.PacketDataAlreadyOutput = false;
                this.PacketDataInitialized = true;
                // Stamped with the time supplied by the caller, not with the hour, minute and
                // second decoded above.
                this.DateTimeUTC = dateTime;
                return true;
            }
            else if (packetStr.Length == GPSX_SIZE * 2)
            {
                string latStr = packetStr.Substring(4, 8);
                byte[] latBytes = new byte[4];
                latBytes[0] = (byte)ExtraCalculations.IntFromLSBHexString(latStr.Substring(0, 2));
                latBytes[1] = (byte)ExtraCalculations.IntFromLSBHexString(latStr.Substring(2, 2));
                latBytes[2] = (byte)ExtraCalculations.IntFromLSBHexString(latStr.Substring(4, 2));
                latBytes[3] = (byte)ExtraCalculations.IntFromLSBHexString(latStr.Substring(6, 2));
                this.latitude = BitConverter.ToSingle(latBytes, 0);

                string longStr = packetStr.Substring(NUM_SATS_OFFSET, 8);
                byte[] longBytes = new byte[4];
                longBytes[0] = (byte)ExtraCalculations.IntFromLSBHexString(longStr.Substring(0, 2));
                longBytes[1] = (byte)ExtraCalculations.IntFromLSBHexString(longStr.Substring(2, 2));
                longBytes[2] = (byte)ExtraCalculations.IntFromLSBHexString(longStr.Substring(4, 2));
                longBytes[3] = (byte)ExtraCalculations.IntFromLSBHexString(longStr.Substring(6, 2));
                this.longitude = BitConverter.ToSingle(longBytes, 0);
                
                this.altitude = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(ALTITUDE_OFFSET * 2, 4)) - 5000;
                
                this.numSats = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(NUM_SATS_OFFSET * 2, 2));
                
                string eastVelStr = packetStr.Substring(EAST_VELOCITY_OFFSET * 2, 8);
                byte[] eastVelBytes = new byte[4];
                eastVelBytes[0] = (byte)ExtraCalculations.IntFromLSBHexString(eastVelStr.Substring(0, 2));
                eastVelBytes[1] = (byte)ExtraCalculations.IntFromLSBHexString(eastVelStr.Substring(2, 2));
                eastVelBytes[2] = (byte)ExtraCalculations.IntFromLSBHexString(eastVelStr.Substring(4, 2));
                eastVelBytes[3] = (byte)ExtraCalculations.IntFromLSBHexString(eastVelStr.Substring(6, 2));
                // The float is widened to double without loss.
                this.eastVelocity = BitConverter.ToSingle(eastVelBytes, 0);
                
                string northVelStr = packetStr.Substring(NORTH_VELOCITY_OFFSET * 2, 8);
                byte[] northVelBytes = new byte[4];
                northVelBytes[0] = (byte)ExtraCalculations.IntFromLSBHexString(northVelStr.Substring(0, 2));
                northVelBytes[1] = (byte)ExtraCalculations.IntFromLSBHexString(northVelStr.Substring(2, 2));
                northVelBytes[2] = (byte)ExtraCalculations.IntFromLSBHexString(northVelStr.Substring(4, 2));
                northVelBytes[3] = (byte)ExtraCalculations.IntFromLSBHexString(northVelStr.Substring(6, 2));
                this.northVelocity = BitConverter.ToSingle(northVelBytes, 0);
                
                string upVelStr = packetStr.Substring(UP_VELOCITY_OFFSET * 2, 8);
                byte[] upVelBytes = new byte[4];
                upVelBytes[0] = (byte)ExtraCalculations.IntFromLSBHexString(upVelStr.Substring(0, 2));
                upVelBytes[1] = (byte)ExtraCalculations.IntFromLSBHexString(upVelStr.Substring(2, 2));
                upVelBytes[2] = (byte)ExtraCalculations.IntFromLSBHexString(upVelStr.Substring(4, 2));
                upVelBytes[3] = (byte)ExtraCalculations.IntFromLSBHexString(upVelStr.Substring(6, 2));
                this.upVelocity = BitConverter.ToSingle(upVelBytes, 0);

                this.hour = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(HOUR_OFFSET_GPSX * 2, 2));
                this.minute = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(MINUTE_OFFSET_GPSX * 2, 2));
                this.second = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(SECOND_OFFSET_GPSX * 2, 2));

                this.PacketDataAlreadyOutput = false;
                this.PacketDataInitialized = true;
                this.DateTimeUTC = dateTime;
                return true;
            }
            else
            {
                ErrorStatusHandler.ReportStatus("Warning: GPS(X) packet ignored due to wrong packet length");
                return false;
            }
        }

        public bool GoodGPSFix()
        {
            // At least four satellites are needed for a three-dimensional fix.
            if (numSats >= 4)
            {
                // A position of exactly (0, 0) is treated as no fix.
                if ((latitude == 0 && longitude == 0))
                {
                    return false;
                }
                // NaN values fail every comparison, so a cleared packet never passes. The altitude
                // limit rejects raw values below 4500.
                if (longitude >= -180 && longitude <= 180 &&
                    latitude >= -90 && latitude <= 90 && altitude > -500)
                {
                    return true;
                }
            }
            return false;
        }

        public void ClearData()
        {
            this.latitude = Double.NaN;
            this.longitude = Double.NaN;
            this.altitude = Double.NaN;
            this.numSats = 0;
            this.hour = 0;
            this.minute = 0;
            this.second = 0;
            this.eastVelocity = Double.NaN;
            this.northVelocity = Double.NaN;
            this.upVelocity = Double.NaN;
        }

        public double Latitude { get { return latitude; } }
        public double Longitude { get { return longitude; } }
        public double Altitude
        { 
            get { return altitude; }
            set { this.altitude = value; }
        }
        public int NumSats { get { return numSats; } }
        public int Hour { get { return hour; } }
        public int Minute { get { return minute; } }
        public int Second { get { return second; } }
        public double EastVelocity { get { return eastVelocity; } }
        public double NorthVelocity { get { return northVelocity; } }
        public double UpVelocity { get { return upVelocity; } }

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

        private const int GPS_SIZE = 18;
        private const int GPSX_SIZE = 30;
        private const int LATITUDE_OFFSET = 2;
        private const int LATITUDE_SIZE = 4;
        private const int LONGITUDE_OFFSET = 6;
        private const int LONGITUDE_SIZE = 4;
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
        private const int EAST_VELOCITY_OFFSET = 13;
        private const int EAST_VELOCITY_SIZE = 4;
        private const int NORTH_VELOCITY_OFFSET = 17;
        private const int NORTH_VELOCITY_SIZE = 4;
        private const int UP_VELOCITY_OFFSET = 21;
        private const int UP_VELOCITY_SIZE = 4;
    }
}
