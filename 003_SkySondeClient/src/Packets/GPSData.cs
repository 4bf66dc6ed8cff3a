using System;
using System.Collections.Generic;
using RadiosondeParsingLibrary;
using SkySonde_Client.Properties;

namespace SkySonde_Client.Packets
{
    /// <summary>
    /// This class handles information transmitted from the Sonde's GPS.
    /// </summary>
    public class GPSData : InstrumentData
    {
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

        private const int ASCENT_RATE_CALCULATION_INTERVAL = 30;

        private double previousGPSAltitude;
        private double previousTemperature;
        private double previousHumidity;
        private double previousGPSGeopotPressure;

        /// <summary>
        /// Pressure calculated from GPS data.
        /// </summary>
        public double GPSPressure { get; private set; }

        /// <summary>
        /// Pairs one fix's altitude with its receive time so the ascent rate can be taken from the
        /// oldest and newest entries in the window.
        /// </summary>
        struct AltTime
        {
            public double alt;
            public DateTime time;
        }

        // The list of altitudes and times used to calculate ascent rate. Older altitude/time
        // values are at the front of the list, newer ones added to the back of the list. Each
        // added value is examined to make sure that the ascent rate calc interval is maintained.
        private List<AltTime> gpsxAltTimeList = new List<AltTime>();

        /// <summary>
        /// Average ascent rate over last ASCENT_RATE_CALCULATION_INTERVAL's worth of measurements
        /// (units=m/s).
        /// </summary>
        public double AscentRate { get; private set; }

        /// <summary>
        /// Heading from launch site to GPS location (degrees from true North).
        /// </summary>
        public double HeadingFromLaunch { get; private set; }

        /// <summary>
        /// Distance from launch site to GPS location (units=km).
        /// </summary>
        public double DistanceFromLaunch { get; private set; }

        /// <summary>
        /// Elevation angle from launch site to GPS location (units=degrees).
        /// </summary>
        public double ElevationAngleFromLaunch { get; private set; }

        /// <summary>
        /// Wind speed calculated from successive GPS locations (units=m/s).
        /// </summary>
        public double WindSpeed { get; private set; }

        /// <summary>
        /// Wind direction calculated from successive GPS locations.
        /// </summary>
        public double WindDirection { get; private set; }

        /// <summary>
        /// Each time a packet is received that has a GPS fix, a new GPSData class object is
        /// created. The object starts out uninitialized; its data is filled in by
        /// ProcessMeasurements and its derived values by Calculations.
        /// </summary>
        /// <param name="dataSource"></param>
        public GPSData(PacketProcessor.PressureAltitudeDataSource dataSource)
            : base()
        {
            this.PacketDataAlreadyOutput = false;
            this.PacketDataInitialized = false;
            this.PacketCalcsInitialized = false;
        }

        /// <summary>
        /// Fills the derived values from the fix that ProcessMeasurements stored, so that must run
        /// first. The previous-sample fields carry the pressure integration from one good fix to
        /// the next.
        /// </summary>
        public void Calculations(double latestPressure, double latestAltitude, double temperature,
            double humidity, WindCalculator windCalculator)
        {
            if (GoodGPSFix())
            {
                // initialize
                if (!PacketCalcsInitialized)
                {
                    // A NaN seed would fail the "> 0" test in CalculateGeoPotPressure, so
                    // GPSPressure would stay NaN and PacketCalcsInitialized would never become
                    // true; throwing makes that visible instead.
                    if (double.IsNaN(latestPressure))
                        throw new Exception("Invalid pressure initialization for GPS geopot pressure calc");

                    // Seeding with the current altitude makes the previous and current altitudes
                    // equal, so the first good fix reports latestPressure unchanged as
                    // GPSPressure.
                    this.previousGPSAltitude = Altitude;
                    this.previousTemperature = temperature;
                    this.previousHumidity = humidity;
                    this.previousGPSGeopotPressure = latestPressure;
                }

                // calculate GPS-derived atmospheric pressure and any other calculated parameters
                CalculateGeoPotPressure(temperature, humidity, this.previousTemperature,
                    this.previousHumidity, this.previousGPSAltitude, this.previousGPSGeopotPressure);

                // get wind calculations
                if (windCalculator != null)
                {
                    // UpdateWinds runs before the three properties are read, because they are
                    // taken after this fix has been passed in.
                    windCalculator.UpdateWinds(Latitude, Longitude, DateTimeUTC);
                    WindDirection = windCalculator.WindDirection;
                    WindSpeed = windCalculator.WindSpeed;
                    HeadingFromLaunch = windCalculator.HeadingFromLaunch;
                }
                else
                {
                    WindDirection = double.NaN;
                    WindSpeed = double.NaN;
                    HeadingFromLaunch = double.NaN;
                }

                // Distance is in km, so the altitude is divided by 1000 below to keep Atan2
                // unitless. For example, 5000 m up at 5 km out gives Atan2(5, 5) = 45 degrees.
                DistanceFromLaunch = ExtraCalculations.DistanceBetweenLatLonPoints(
                    Settings.Default.stationLatitude, Settings.Default.stationLongitude,
                    Latitude, Longitude);

                // A sonde exactly over the station reports NaN rather than the angle Atan2 would
                // give for a zero distance.
                if (DistanceFromLaunch == 0)
                    ElevationAngleFromLaunch = Double.NaN;
                else
                    ElevationAngleFromLaunch = ExtraCalculations.RadiansToDegrees(
                        Math.Atan2(Altitude / 1000, DistanceFromLaunch));

                // Only good fixes are added; bad fixes neither add nor clear entries, so the
                // window can span gaps in reception.
                var xAltTime = new AltTime();
                xAltTime.alt = Altitude;
                xAltTime.time = DateTimeUTC;
                gpsxAltTimeList.Add(xAltTime);
                // A rate needs two samples, so the very first fix reports NaN.
                if (gpsxAltTimeList.Count >= 2)
                {
                    // Delete the oldest altitude/time sample, keep N samples maximum.
                    if (gpsxAltTimeList.Count > ASCENT_RATE_CALCULATION_INTERVAL)
                    {
                        // Trimming to 30 entries makes the rate span at most 29 intervals. For
                        // example, 1000 m at the oldest entry and 1145 m 29 s later gives 5.0 m/s.
                        gpsxAltTimeList.RemoveAt(0);
                    }

                    // Calculate the average ascent rate over ascentRateCalcInterval.
                    AltTime oldestAlt = gpsxAltTimeList[0];
                    AltTime newestAlt = gpsxAltTimeList[gpsxAltTimeList.Count - 1];
                    TimeSpan time = newestAlt.time - oldestAlt.time;
                    // If the oldest and newest entries share a timestamp, TotalSeconds is 0 and
                    // the double division gives Infinity or NaN rather than throwing.
                    AscentRate = (newestAlt.alt - oldestAlt.alt) / time.TotalSeconds;
                }
                else
                    AscentRate = double.NaN;

                // The reference sample advances only when a pressure was produced, so a NaN result
                // leaves the last good pressure and altitude as the base for the next fix.
                if (!double.IsNaN(GPSPressure))
                {
                    this.previousGPSAltitude = Altitude;
                    this.previousTemperature = temperature;
                    this.previousHumidity = humidity;
                    this.previousGPSGeopotPressure = GPSPressure;
                    this.PacketCalcsInitialized = true;
                }
            }
            else
            {
                // On a bad fix the ascent-rate window and the reference sample are left untouched.
                GPSPressure = double.NaN;
                AscentRate = double.NaN;
                HeadingFromLaunch = double.NaN;
                DistanceFromLaunch = double.NaN;
                ElevationAngleFromLaunch = double.NaN;
                WindSpeed = double.NaN;
                WindDirection = double.NaN;
            }
        }

        /// <summary>
        /// Hypsometric step from the previous sample: P = P0 * exp(-g * dz / (287.05 * Tv)), where
        /// Tv is the mean virtual temperature. For example, P0 = 1000 hPa, dz = 100 m, g = 9.8 and
        /// Tv = 280 give about 987.9 hPa.
        /// </summary>
        private void CalculateGeoPotPressure(double currentTemperature, double currentHumidity,
            double previousTemperature, double previousHumidity, double previousAltitude,
            double previousGeoPotPressure)
        {
            // NaN, zero or negative previous pressure all fail this test and yield NaN.
            if (previousGeoPotPressure > 0)
            {
                if (previousAltitude != this.Altitude)
                {
                    // Both virtual temperatures are evaluated at the previous pressure; the
                    // current pressure is what is being solved for.
                    double meanVirtualTemp =
                        (ExtraCalculations.VirtualTemp(previousGeoPotPressure, previousTemperature,
                        previousHumidity) + ExtraCalculations.VirtualTemp(previousGeoPotPressure,
                        currentTemperature, currentHumidity)) / 2;
                    double g = CalculateGravity(this.latitude, this.altitude);
                    this.GPSPressure = previousGeoPotPressure *
                        Math.Exp((-1) * g * (this.altitude - previousAltitude) /
                            (287.05 * meanVirtualTemp));
                }
                else // first packet or two
                    this.GPSPressure = previousGeoPotPressure;
            }
            else
                this.GPSPressure = Double.NaN;
        }

        /// <summary>
        /// Normal gravity on the ellipsoid at the given latitude, plus the change in GM/r^2 from
        /// the reference radius to radius plus altitude. At the equator and 0 m this gives 9.7803
        /// m/s^2; at 10 km the height term is about -0.031 m/s^2.
        /// </summary>
        private double CalculateGravity(double latitude, double altitude)
        {
            const double G = 6.67428e-11; // m3 kg-1 s-2
            const double EARTH_MASS = 5.9736e24; // kg
            const double REFERENCE_EARTH_RADIUS = 6371.0e3; // m
            return 9.7803267714 * (1.0 + 0.00193185138639 * Math.Pow(Math.Sin(latitude * Math.PI / 180), 2)) /
                Math.Sqrt(1.0 - 0.00669437999013 * Math.Pow(Math.Sin(latitude * Math.PI / 180), 2)) +
                ((G * EARTH_MASS) / Math.Pow((REFERENCE_EARTH_RADIUS + altitude), 2) -
                G * EARTH_MASS / Math.Pow(REFERENCE_EARTH_RADIUS, 2));
        }

        /// <summary>
        /// Perform a shallow copy of the GPSData object. See object.MemberWiseCopy() for details.
        /// </summary>
        /// <returns>Cloned copy of GPSData object.</returns>
        public GPSData ShallowCopy()
        {
            // MemberwiseClone copies the reference to gpsxAltTimeList, so the copy and the
            // original share one list.
            return (GPSData)this.MemberwiseClone();
        }

        /// <summary>
        /// Latitude transmitted by sonde in decimal degrees.
        /// </summary>
        public double Latitude
        {
            get
            {
                return latitude;
            }
        }

        /// <summary>
        /// Longitude transmitted by sonde in decimal degrees.
        /// </summary>
        public double Longitude
        {
            get
            {
                return longitude;
            }
        }

        /// <summary>
        /// Altitude transmitted by sonde.
        /// </summary>
        public double Altitude
        {
            get
            {
                return altitude;
            }
            // Setting Altitude changes the next GeoPot pressure, elevation angle and ascent-rate
            // sample, because all three read this field.
            set
            {
                altitude = value;
            }
        }

        /// <summary>
        /// Number of GPS satellites the sonde had when the position was taken.
        /// </summary>
        public int NumSats
        {
            get
            {
                return numSats;
            }
        }

        /// <summary>
        /// The GPS hour taken when position was measured.
        /// </summary>
        public int Hour
        {
            get
            {
                return hour;
            }
        }

        /// <summary>
        /// The GPS minutes taken when the position was measured.
        /// </summary>
        public int Minute
        {
            get
            {
                return minute;
            }
        }

        /// <summary>
        /// The GPS seconds taken when the position was measured.
        /// </summary>
        public int Second
        {
            get
            {
                return second;
            }
        }

        /// <summary>
        /// Horizontal velocity (East) reported with the GPS measurements (meters/second).
        /// </summary>
        public double EastVelocity
        {
            get
            {
                return eastVelocity;
            }
        }

        /// <summary>
        /// Horizontal velocity (North) reported with the GPS measurements (meters/second).
        /// </summary>
        public double NorthVelocity
        {
            get
            {
                return northVelocity;
            }
        }

        /// <summary>
        /// Vertical velocity reported with the GPS measurements (meters/second).
        /// </summary>
        public double UpVelocity
        {
            get
            {
                return upVelocity;
            }
        }

        /// <summary>
        /// This method fills in the GPSData class object from the GPS measurements parsed from
        /// the most recent flight data packet.
        /// </summary>
        /// <param name="dateTime">Date and time the packet was received.</param>
        /// <param name="gpsMeasurements">Parsed GPS measurements</param>
        /// <returns>True when the data was stored.</returns>
        public bool ProcessMeasurements(DateTime dateTime, GPSMeasurements gpsMeasurements)
        {
            // clear flags and data
            ClearData();

            this.latitude = gpsMeasurements.Latitude;
            this.longitude = gpsMeasurements.Longitude;
            this.altitude = gpsMeasurements.GPSAltitude;
            this.numSats = gpsMeasurements.NumSats;
            this.hour = gpsMeasurements.Hour;
            this.minute = gpsMeasurements.Minute;
            this.second = gpsMeasurements.Second;
            this.eastVelocity = gpsMeasurements.EastVelocity;
            this.northVelocity = gpsMeasurements.NorthVelocity;
            this.upVelocity = gpsMeasurements.UpVelocity;
            this.PacketDataAlreadyOutput = false;
            this.PacketDataInitialized = true;
            this.DateTimeUTC = dateTime;

            // Always returns true. PacketCalcsInitialized and the reference sample are not reset
            // here, so they carry over into the next Calculations call on this object.
            return true;
        }

        /// <summary>
        /// Method used to determine whether GPS fix is good or bad.
        /// </summary>
        /// <returns>True if latitude/longitude/altitude appears valid, false if not.</returns>
        public bool GoodGPSFix()
        {
            // At least four satellites are required, the minimum for a three-dimensional fix.
            if (numSats >= 4)
            {
                // Check for null island
                if (latitude == 0.0 && longitude == 0.0)
                {
                    // Exactly 0,0 is treated as no fix. NaN coordinates fail every range
                    // comparison below and also return false.
                    return false;
                }
                else if (longitude >= -180.0 && longitude <= 180.0 && latitude >= -90.0 &&
                    latitude <= 90.0 && altitude > -500.0)
                    return true;
                else
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Clear data from the packet.
        /// </summary>
        public void ClearData()
        {
            // NaN coordinates and zero satellites make GoodGPSFix return false until
            // ProcessMeasurements refills the fields.
            latitude = double.NaN;
            longitude = double.NaN;
            altitude = double.NaN;
            numSats = 0;
            hour = 0;
            minute = 0;
            second = 0;
            eastVelocity = double.NaN;
            northVelocity = double.NaN;
            upVelocity = double.NaN;
        }
    }
}
