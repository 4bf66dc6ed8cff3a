/*
 * Holds a named rise-rate profile as two separate lists of altitude and rise-rate pairs, one for
 * ascent and one for descent; the constructor creates both lists empty so callers can append to
 * them directly.
 */
using System;
using System.Collections.Generic;

namespace SkySonde_Client
{
    public class RiseRatePoint
    {
        public RiseRatePoint() { }
        public RiseRatePoint(double altitudeM, double riseRateMPS)
        {
            // Only this constructor checks the range: altitudes from -500 to 150000 are accepted,
            // anything else throws; the parameterless constructor and the property setters skip
            // the check.
            if (altitudeM > 150000 || altitudeM < -500) throw new Exception("Invalid rise rate altitude");
            Altitude = altitudeM;
            RiseRate = riseRateMPS;
        }
        public double Altitude { get; set; }
        public double RiseRate { get; set; }
    }
    public class RiseRateData
    {
        public RiseRateData()
        {
            AscentRiseRatePointList = new List<RiseRatePoint>();
            DescentRiseRatePointList = new List<RiseRatePoint>();
        }
        public string Name { get; set; }
        public List<RiseRatePoint> AscentRiseRatePointList { get; set; }
        public List<RiseRatePoint> DescentRiseRatePointList { get; set; }
    }
}
