/*
 * Turns a stream of position fixes into wind speed, wind direction and the bearing from the launch
 * station. Each accepted fix is compared with the previously accepted one, and the resulting
 * displacement and time step go into three parallel rolling buffers of at most 30 entries. The
 * outputs come from the buffer means. UpdateWinds drops invalid coordinates and then takes a
 * great-circle path, or, for stations at or south of -80 latitude, a flat polar grid. The outputs
 * stay NaN until a second usable fix arrives.
 */
using System;
using System.Collections.Generic;
using MathNet.Numerics.Statistics;

namespace SkySonde_Client
{
    public class WindCalculator
    {
        /// <summary>
        /// Meters per second; direction is in degrees from 0 up to 360 and points to where the wind
        /// comes from, opposite to the drift.
        /// </summary>
        public double WindSpeed { get; private set; }
        public double WindDirection { get; private set; }
        public double HeadingFromLaunch { get; private set; }

        private double stationLat;
        private double stationLon;
        /// <summary>
        /// Set once in the constructor from the station latitude, this flag picks the path for
        /// every later fix, whatever the fix's own latitude.
        /// </summary>
        private bool isSouthPole;

        const int WIND_CALCULATION_INTERVAL = 30;
        public const double EARTH_RADIUS = 6356800;

        /// <summary>
        /// NaN and MinValue mark that no fix has been accepted yet. The regular path uses the
        /// lat/lon pair and the polar path uses the meter pair; both paths share previousDateTime.
        /// </summary>
        private double previousLat = double.NaN;
        private double previousLon = double.NaN;
        private double previousMetersEast = double.NaN;
        private double previousMetersNorth = double.NaN;
        private double stationMetersEast = double.NaN;
        private double stationMetersNorth = double.NaN;
        private DateTime previousDateTime = DateTime.MinValue;
        /// <summary>
        /// The three buffers are appended to and trimmed together, so their counts stay equal and
        /// index i in each describes the same step.
        /// </summary>
        private LinkedList<double> uList = new LinkedList<double>();
        private LinkedList<double> vList = new LinkedList<double>();
        private LinkedList<double> timeDeltaList = new LinkedList<double>();
        public WindCalculator(double stationLat, double stationLon)
        {
            this.stationLat = stationLat;
            this.stationLon = stationLon;
            WindSpeed = double.NaN;
            WindDirection = double.NaN;
            HeadingFromLaunch = double.NaN;

            if (stationLat <= -80)
            {
                isSouthPole = true;

                // On the polar grid, distance from the pole is the arc length 2πR × (degrees from
                // the pole) / 360. At -85 that is 5/360 of about 39.94 million m, roughly 554.7
                // km. Longitude then sets the angle, with sine giving the x coordinate and cosine
                // the y, in a frame fixed to the pole.
                double positiveStationLon = NormalizeAngleDegrees(stationLon);
                double stationLatDelta = Math.Abs(-90 - stationLat);
                double surfaceDistMeters = 2 * Math.PI * EARTH_RADIUS * (stationLatDelta / 360);
                stationMetersEast = surfaceDistMeters * Math.Sin(positiveStationLon * (Math.PI / 180));
                stationMetersNorth = surfaceDistMeters * Math.Cos(positiveStationLon * (Math.PI / 180));
            }
        }

        /// <summary>
        /// The number of steps currently averaged, from 0 up to 30.
        /// </summary>
        public int CurrentBufferSize => uList.Count;

        public void UpdateWinds(double lat, double lon, DateTime dateTime)
        {
            // NaN or out-of-range fixes are ignored and leave all state unchanged.
            if (double.IsNaN(lat) || lat > 90 || lat < -90) return;
            if (double.IsNaN(lon) || lon > 180 || lon < -180) return;

            if (isSouthPole)
            {
                UpdateSouthPoleWinds(lat, lon, dateTime);
            }
            else
            {
                UpdateRegularWinds(lat, lon, dateTime);
            }
        }

        private void UpdateRegularWinds(double lat, double lon, DateTime dateTime)
        {
            //Cannot calculate winds without two points
            if (double.IsNaN(previousLat) || double.IsNaN(previousLon) ||
                previousDateTime == DateTime.MinValue)
            {
                previousLat = lat;
                previousLon = lon;
                previousDateTime = dateTime;
                return;
            }

            double bearingDegrees = ExtraCalculations.BearingBetweenLatLonPoints(previousLat, previousLon, lat, lon);
            double distanceMeters = ExtraCalculations.DistanceBetweenLatLonPoints(previousLat, previousLon, lat, lon) * 1000;
            double timeDelta = (dateTime - previousDateTime).TotalSeconds;

            //Unable to calculate using this data, discard this sample
            if (distanceMeters < 1.0 || timeDelta < 0.1)
            {
                return;
            }

            // Splits the step into u (sine of the bearing) and v (cosine); a 10 m step at bearing
            // 90 gives u = 10 and v ≈ 0.
            double u = distanceMeters * Math.Sin(bearingDegrees * (Math.PI / 180));
            double v = distanceMeters * Math.Cos(bearingDegrees * (Math.PI / 180));

            uList.AddLast(u);
            vList.AddLast(v);
            timeDeltaList.AddLast(timeDelta);

            if (uList.Count > WIND_CALCULATION_INTERVAL)
            {
                uList.RemoveFirst();
            }
            if (vList.Count > WIND_CALCULATION_INTERVAL)
            {
                vList.RemoveFirst();
            }
            if (timeDeltaList.Count > WIND_CALCULATION_INTERVAL)
            {
                timeDeltaList.RemoveFirst();
            }

            double uAvg = uList.Mean();
            double vAvg = vList.Mean();
            double timeAvg = timeDeltaList.Mean();

            // Averaging the vectors before taking their length lets opposing steps cancel. For
            // example, a mean u of 10, v of 0 and mean step of 2 s gives 5 m/s; atan2(10, 0) is
            // 90, plus 180 gives 270.
            WindSpeed = Math.Sqrt(uAvg * uAvg + vAvg * vAvg) / timeAvg;
            WindDirection = NormalizeAngleDegrees(180 + Math.Atan2(uAvg, vAvg) * (180.0 / Math.PI));
            // Measured from the station to the current fix, not from the previous fix.
            HeadingFromLaunch = ExtraCalculations.BearingBetweenLatLonPoints(stationLat, stationLon, lat, lon);

            // Time and position advance together, so a discarded fix leaves both where they were.
            previousLat = lat;
            previousLon = lon;
            previousDateTime = dateTime;
        }

        private void UpdateSouthPoleWinds(double lat, double lon, DateTime dateTime)
        {
            // Projects the fix onto the same polar grid as the station in the constructor.
            double positiveLon = NormalizeAngleDegrees(lon);
            double latDelta = Math.Abs(-90 - lat);
            double surfaceDistMeters = 2 * Math.PI * EARTH_RADIUS * (latDelta / 360);
            double metersEast = surfaceDistMeters * Math.Sin(positiveLon * (Math.PI / 180));
            double metersNorth = surfaceDistMeters * Math.Cos(positiveLon * (Math.PI / 180));

            //Cannot calculate winds without two points
            if (double.IsNaN(previousMetersEast) || double.IsNaN(previousMetersNorth) ||
                previousDateTime == DateTime.MinValue)
            {
                previousMetersEast = metersEast;
                previousMetersNorth = metersNorth;
                previousDateTime = dateTime;
                return;
            }

            double deltaMetersEast = metersEast - previousMetersEast;
            double deltaMetersNorth = metersNorth - previousMetersNorth;

            double timeDelta = (dateTime - previousDateTime).TotalSeconds;

            //Unable to calculate using this data, discard this sample
            if (timeDelta < 0.1)
            {
                return;
            }

            // Unlike the regular path there is no minimum-distance check, so a stationary fix is
            // buffered as a zero step and pulls the averages toward calm.
            uList.AddLast(deltaMetersEast);
            vList.AddLast(deltaMetersNorth);
            timeDeltaList.AddLast(timeDelta);

            if (uList.Count > WIND_CALCULATION_INTERVAL)
            {
                uList.RemoveFirst();
            }
            if (vList.Count > WIND_CALCULATION_INTERVAL)
            {
                vList.RemoveFirst();
            }
            if (timeDeltaList.Count > WIND_CALCULATION_INTERVAL)
            {
                timeDeltaList.RemoveFirst();
            }

            double uAvg = uList.Mean();
            double vAvg = vList.Mean();
            double timeAvg = timeDeltaList.Mean();

            WindSpeed = Math.Sqrt(uAvg * uAvg + vAvg * vAvg) / timeAvg;
            WindDirection = NormalizeAngleDegrees(180 + Math.Atan2(uAvg, vAvg) * (180.0 / Math.PI));
            
            // The bearing of the current point from the station within the polar grid frame,
            // normalised to 0 up to 360.
            HeadingFromLaunch = NormalizeAngleDegrees((Math.Atan2(metersEast - stationMetersEast, metersNorth - stationMetersNorth)) * (180 / Math.PI));

            // Advanced only after an accepted step, so a fix discarded by the time check leaves
            // the older reference in place.
            previousMetersEast = metersEast;
            previousMetersNorth = metersNorth;
            previousDateTime = dateTime;
        }

        /// <summary>
        /// % keeps the sign of the angle, so negative results get 360 added: -90 gives 270, and
        /// both 720 and 360 give 0.
        /// </summary>
        public static double NormalizeAngleDegrees(double angle)
        {
            double result = angle % 360.0;
            if (result < 0) result = result + 360;
            return result;
        }
    }
}
