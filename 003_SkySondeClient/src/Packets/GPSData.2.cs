/*
 * Derives flight quantities from one radiosonde GPS fix and carries running state from one fix to
 * the next. Calculations is called once per fix. GoodGPSFix gates the work, then
 * CalculateGeoPotPressure integrates pressure upward from the last accepted pressure, temperature,
 * humidity and altitude, using CalculateGravity. A WindCalculator supplies winds and heading, and
 * distance, elevation angle and a windowed ascent rate are computed alongside. The previous*
 * fields and the altitude/time list hold that state, so one instance must see its fixes in order,
 * and the first good fix must bring a valid pressure to seed the integration.
 */
using System;
using System.Collections.Generic;
using SkySonde_Client;
using SkySonde_Client.Properties;
using System.Windows.Forms;


namespace SkySonde_Client.Packets
{
    public class GPSData : InstrumentData
    {
        /// <summary>
        /// One sample in the ascent-rate window: GPS altitude and its UTC time.
        /// </summary>
        private struct AltTime
        {
            public double alt;
            public DateTime time;
        }

        // calculated
        public double GPSPressure { get; private set; } // interpolated with GPS altitude
        /// <summary>
        /// Base point of the pressure integration: altitude, temperature, humidity and pressure of
        /// the last fix whose GPSPressure came out as a number. They start at zero and are seeded
        /// on the first good fix.
        /// </summary>
        private double previousGPSAltitude = 0;
        private double previousTemperature = 0;
        private double previousHumidity = 0;
        private double previousGPSGeopotPressure = 0;
        /// <summary>
        /// Maximum number of samples kept in gpsxAltTimeList, so AscentRate spans at most the last
        /// 30 good fixes, whatever time they cover.
        /// </summary>
        private const int ASCENT_RATE_CALCULATION_INTERVAL = 30;
        private List<AltTime> gpsxAltTimeList = new List<AltTime>();
        public double AscentRate { get; private set; }
        public double HeadingFromLaunch { get; private set; }
        public double DistanceFromLaunch { get; private set; }
        public double ElevationAngleFromLaunch { get; private set; }
        public double WindSpeed { get; private set; }
        public double WindDirection { get; private set; }

        /// <summary>
        /// All three flags start false; PacketCalcsInitialized being false makes the first good fix
        /// in Calculations seed the pressure base.
        /// </summary>
        public GPSData(PacketProcessor.PressureAltitudeDataSource dataSource)
        {
            PacketDataAlreadyOutput = false;
            PacketDataInitialized = false;
            PacketCalcsInitialized = false;
        }


        /// <summary>
        /// latestPressure is only read while the base is unseeded; later fixes integrate from the
        /// stored base. Temperature and humidity pair with the current fix and become the next base
        /// when the result is a number.
        /// </summary>
        public void Calculations(double latestPressure, double latestAltitude, double temperature, double humidity, WindCalculator windCalculator)
        {
            // Is it a good GPS fix?
            if (GoodGPSFix())
            {
                // Only initialize the first time
                if (!PacketCalcsInitialized)
                {
                    // A NaN seed is rejected with an exception rather than stored as the base.
                    if (double.IsNaN(latestPressure))
                        throw new Exception("Invalid pressure initialization for GPS geopot pressure calc");
                    previousGPSAltitude = Altitude;
                    previousTemperature = temperature;
                    previousHumidity = humidity;
                    previousGPSGeopotPressure = latestPressure; 
                }

                // On the seeding fix previousGPSAltitude equals Altitude, so the result is
                // latestPressure unchanged.
                CalculateGeoPotPressure(temperature, humidity, previousTemperature, previousHumidity, previousGPSAltitude, previousGPSGeopotPressure);

                // Without a wind calculator the wind outputs and heading are NaN, while distance
                // and elevation are still computed.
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
                // Distance is measured from the station coordinates in application settings, not
                // from the first fix.
                DistanceFromLaunch = ExtraCalculations.DistanceBetweenLatLonPoints(Settings.Default.stationLatitude, Settings.Default.stationLongitude, Latitude, Longitude);
                // A sonde exactly over the station has no defined angle, so NaN is stored instead.
                if (DistanceFromLaunch == 0)
                {
                    ElevationAngleFromLaunch = Double.NaN;
                }
                else
                {
                    // Altitude is divided by 1000 before the arctangent; for example altitude 2000
                    // and distance 2 give atan2(2, 2) = 45 degrees.
                    ElevationAngleFromLaunch = ExtraCalculations.RadiansToDegrees(Math.Atan2(Altitude / 1000.0, DistanceFromLaunch));
                }
                AltTime altTime = new AltTime();
                altTime.alt = Altitude;
                altTime.time = DateTimeUTC;
                gpsxAltTimeList.Add(altTime);
                // The rate is the slope between the oldest and newest kept samples. Example:
                // oldest 1000 at 12:00:00 and newest 1290 at 12:01:00 give 290 / 60 ≈ 4.83 per
                // second.
                if (gpsxAltTimeList.Count >= 2)
                {
                    // Adding the 31st sample drops the oldest, keeping the window at 30.
                    if (gpsxAltTimeList.Count > ASCENT_RATE_CALCULATION_INTERVAL)
                    {
                        gpsxAltTimeList.RemoveAt(0);
                    }
                    AltTime oldestEntry = gpsxAltTimeList[0];
                    AltTime latestEntry = gpsxAltTimeList[gpsxAltTimeList.Count - 1];
                    TimeSpan timeSpan = latestEntry.time - oldestEntry.time;
                    AscentRate = (latestEntry.alt - oldestEntry.alt) / timeSpan.TotalSeconds;                   
                }
                else
                {
                    // A single sample has no time span, so the rate stays NaN until the second
                    // good fix.
                    AscentRate = Double.NaN;
                }
                // The base advances only on a numeric result, and PacketCalcsInitialized only
                // becomes true here, so a fix that yields NaN makes the next good fix re-seed from
                // its own latestPressure.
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
                // Bad fixes clear the outputs but keep the base and the window, so the next good
                // fix integrates from the last good one.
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
            // A base that is zero, negative or NaN yields NaN; the zero starting value of
            // previousGPSGeopotPressure falls here.
            if (previousGeoPotPressure > 0)
            {
                // Equal altitudes return the base pressure directly instead of evaluating an
                // exponent of zero.
                if (previousAltitude != this.Altitude)
                {
                    // use virtual temperatures
                    double previousVirtualTemperature = ExtraCalculations.VirtualTemp(previousGeoPotPressure, previousTemperature, previousHumidity);
                    double currentVirtualTemperature = ExtraCalculations.VirtualTemp(previousGeoPotPressure, currentTemperature, currentHumidity);
                    // average the virtual temperatures
                    double averageVirtualTemperature = (previousVirtualTemperature + currentVirtualTemperature) / 2.0;
                    // Gravity uses the current fix's latitude and altitude, not the middle of the
                    // layer.
                    double gravity = CalculateGravity(latitude, altitude);
                    // Hypsometric step with 287.05 as the dry-air gas constant: P = P0·exp(−g·Δz /
                    // (R·Tv)). Example: P0 1000, g 9.8, Δz 100, Tv 288 give an exponent of
                    // −980/82670 ≈ −0.01185 and GPSPressure ≈ 988.2.
                    GPSPressure = previousGeoPotPressure * Math.Exp((-1.0 * gravity * (altitude - previousAltitude)) / (287.05 * averageVirtualTemperature));
                }
                else
                {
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
            // GM/(R+h)² minus GM/R² is the change of gravity with height, added to the sea-level
            // Somigliana value. It is zero at altitude 0 and negative above, so latitude 0 at
            // altitude 0 gives exactly 9.7803267714.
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
            // MemberwiseClone copies the gpsxAltTimeList reference, so the copy and the original
            // add to and trim the same list.
            return (GPSData)MemberwiseClone();
        }

        // The GPS(X) frame decode (ParsePacket and its field offsets) moved to RadiosondeParsingLibrary.IMet1Parser.

        public bool GoodGPSFix()
        {
            // Requires at least four satellites, a position other than exactly 0,0, coordinates
            // inside the valid degree ranges and altitude above −500. After ClearData numSats is 0
            // and the fields are NaN, so the check fails.
            if (numSats >= 4)
            {
                if ((latitude == 0 && longitude == 0))
                {
                    return false;
                }
                if (longitude >= -180 && longitude <= 180 &&
                    latitude >= -90 && latitude <= 90 && altitude > -500)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Resets the decoded fields to NaN or 0, which makes GoodGPSFix false; the derived
        /// outputs, the pressure base and the ascent window are left as they are.
        /// </summary>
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
        /// <summary>
        /// The setter lets a caller replace the altitude before Calculations, and that value then
        /// drives pressure, elevation angle and ascent rate.
        /// </summary>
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

        /// <summary>
        /// Raw fix fields, read through the properties above and reset by ClearData.
        /// </summary>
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

        // The GPS(X) frame decode (ParsePacket and its field offsets) moved to RadiosondeParsingLibrary.IMet1Parser.
    }
}
