using System;
using System.Windows.Forms;

namespace SkySonde_Client
{
    /// <summary>
    /// errorCode can be non-zero while azimuth and altitude are still filled in, so check it before
    /// using them.
    /// </summary>
    public class SunPosition
    {
        public double azimuth;   // Unit: degree
        public double altitude;  // Unit: degree
        public int errorCode;  // 0 = none, 1 = obliquity of ecliptic out of range, 2 = did not converge
    }

    public class MeeusSunPosition
    {
        public const double DEGTORAD = 0.017453292519943295;
        public const double RADTODEG = 57.295779513082323;

        public const int NO_ERROR = 0;
        public const int ERROR_OBLIQUITY_OF_ECLIPTIC_OUT_OF_RANGE = 1;
        public const int ERROR_ECCENTRIC_ANOMALY_DID_NOT_CONVERGE = 2;

        /// <summary>
        /// C# % keeps the sign of the dividend, so negative results are shifted up. The result is
        /// in [0, 360): -30 → 330 and 720 → 0.
        /// </summary>
        public static double NormalizeAngleDegrees(double angle)  // Return in 0..360
        {
            double normAngle = angle % 360;
            if (normAngle < 0.0)
                normAngle += 360.0;
            return normAngle;
        }

        /// <summary>
        /// The result is in [0, 24). For example, -1 → 23.
        /// </summary>
        public static double NormalizeHours(double hours)  // Return in 0..24
        {
            double normHour = hours % 24;
            if (normHour < 0.0)
                normHour += 24.0;
            return normHour;
        }

        /// <summary>
        /// This floors instead of truncating, so -1.5 → -2 where a plain cast gives -1.
        /// </summary>
        private static int INT(double value)
        {
            return (int)Math.Floor(value);
        }

        /// <summary>
        /// This uses the Gregorian calendar. January and February are computed as months 13 and 14
        /// of the year before. The time of day is folded into the fractional day.
        /// </summary>
        public static double GetJulianDay(double year, double monthNumber, double day, double hour, double minute, double second)
        {
            double a = day;
            a += hour / 24;
            a += minute / 60 / 24;
            a += second / 60 / 60 / 24;
            if (monthNumber == 1 || monthNumber == 2)
            {
                year -= 1;
                monthNumber += 12;
            }
            double b = INT(year / 100);
            double c = 2 - b + INT(b / 4);
            return INT(365.25 * (year + 4716)) + INT(30.6001 * (monthNumber + 1)) + a + c - 1524.5;
        }

        public static SunPosition GetSunPositionMediumAccuracy(double latitude, double longitude, double julianDay)
        {
            // The input is east-positive. Negating it lets the hour-angle step subtract it, which
            // adds east longitude to sidereal time.
            longitude *= -1.0;
            SunPosition sunPosition = new SunPosition();
            sunPosition.errorCode = NO_ERROR;
            double jD = julianDay;
            // These are Julian centuries from JD 2451545. For example, jD 2451545 + 36525 gives jC
            // = 1.
            double jC = (jD - 2451545) / 36525;

            // Geometric mean longitude of the sun in degree
            double geomSunMeanLongDeg = NormalizeAngleDegrees(280.46646 + 36000.76983 * jC + 0.0003032 * jC * jC);

            // Geometric mean anomaly of the sun in degree
            double geomSunMeanAnomalyDeg = NormalizeAngleDegrees(357.52911 + 35999.05029 * jC - 0.0001537 * jC * jC);

            // Equation of the center for the sun in degree 
            double geomSunMeanAnomalyRad = DEGTORAD * geomSunMeanAnomalyDeg;
            double sunEqOfCtr = (1.914602 - 0.004817 * jC - 0.000014 * jC * jC) * Math.Sin(geomSunMeanAnomalyRad) +
                (0.019993 - 0.000101 * jC) * Math.Sin(2 * geomSunMeanAnomalyRad) + 0.000289 * Math.Sin(3 * geomSunMeanAnomalyRad);

            // Sun true longitude 
            double sunTrueLongDeg = geomSunMeanLongDeg + sunEqOfCtr;

            // Mean longitude of the ascending node of the Moon's orbit in degree
            double meanLongNode = 125.04452 - 1934.136261 * jC + 0.0020708 * jC * jC + jC * jC * jC / 450000;

            // Apparent longitude of the sun in degree
            double sunAppLongDeg = sunTrueLongDeg - 0.00569 - 0.00478 * Math.Sin(DEGTORAD * meanLongNode);

            //  Mean longitude of the sun in degree
            double meanSunLongDeg = 280.4665 + 36000.7698 * jC;

            // Mean longitude of the Moon in degree
            double meanMoonLongDeg = 218.3165 + 481267.8813 * jC;

            // Nutation in longitude
            double deltaPsiArcSec = -17.2 * Math.Sin(DEGTORAD * meanLongNode) - 1.32 * Math.Sin(2 * DEGTORAD * meanSunLongDeg) - 0.23 * Math.Sin(2 * DEGTORAD * meanMoonLongDeg) +
                0.21 * Math.Sin(2 * DEGTORAD * meanLongNode);

            // Nutation in obliquity
            double deltaEpsArcSec = 9.2 * Math.Cos(DEGTORAD * meanLongNode) + 0.57 * Math.Cos(2 * DEGTORAD * meanSunLongDeg) + 0.1 * Math.Cos(2 * DEGTORAD * meanMoonLongDeg) -
                0.09 * Math.Cos(2 * DEGTORAD * meanLongNode);

            // y intermediate variable
            double y = jC / 100;
            // y is in units of 10,000 years. The obliquity polynomial holds only for |y| < 1. Past
            // that the error is flagged, but the computation still finishes.
            if (Math.Abs(y) >= 1)
                sunPosition.errorCode = ERROR_OBLIQUITY_OF_ECLIPTIC_OUT_OF_RANGE;

            // Mean obliquity of the ecliptic in arcsec
            double meanObliqElipArcSec = 21.448 - 4680.93 * y;

            // Mean obliquity of the ecliptic in degree; the higher terms are in arcsec too
            double meanObliqElipDeg = ((((((((2.45 * y + 5.79) * y + 27.87) * y + 7.12) * y - 39.05) * y - 249.67) * y - 51.38) * y + 1999.25) * y - 1.55) * y * y / 60 / 60 +
                meanObliqElipArcSec / 60 / 60 + 26 / 60.0 + 23;

            // True obliquity of the ecliptic in degree
            double trueObliqElipDeg = meanObliqElipDeg + deltaEpsArcSec / 60 / 60;

            // Apparent obliquity of the ecliptic in degree: the mean one plus the nutation term;
            // the true one already holds that term, so adding it there would count it twice
            double appObliqElipDeg = meanObliqElipDeg + 0.00256 * Math.Cos(DEGTORAD * meanLongNode);
            double appObliqElipRad = DEGTORAD * appObliqElipDeg;

            // Sun right ascension in degree. Note: atan2 needs to return an angle in the same quadrant as (x, y)
            double sunAppLongRad = DEGTORAD * sunAppLongDeg;
            // Atan2 returns -180..180, so right ascension can be negative. The hour angle is
            // normalized afterwards.
            double sunRtAscenDeg = RADTODEG * Math.Atan2(Math.Cos(appObliqElipRad) * Math.Sin(sunAppLongRad), Math.Cos(sunAppLongRad));

            // Sun declination in degree
            double sunDeclinDeg = RADTODEG * Math.Asin(Math.Sin(appObliqElipRad) * Math.Sin(sunAppLongRad));

            // Right ascention of the sun in hours
            double sunRtAscenHr = sunRtAscenDeg / 15;

            // Observer latitude
            double obsUTLatitude = latitude;

            // Observer longitude
            double obsUTLongitude = longitude;

            // Equation of the equinoxes in seconds of time
            double equatOfEquinoxSec = (deltaPsiArcSec * Math.Cos(DEGTORAD * appObliqElipDeg) / 15);

            // Hour angle of the sun in degree
            double hourAngleSunDeg = (NormalizeHours((280.46061837 + 360.98564736629 * (jD - 2451545) + 0.000387933 * jC * jC - jC * jC * jC / 38710000) / 15 + equatOfEquinoxSec / 60 / 60) - obsUTLongitude / 15 - sunRtAscenHr) * 15;
            // The hour angle is normalized to 0..360 before the azimuth and altitude trig.
            hourAngleSunDeg = NormalizeAngleDegrees(hourAngleSunDeg);

            // Azimuth in degree measured from North in eastern direction. Note: atan2 needs to return an angle in the same quadrant as (x, y)
            double x1 = DEGTORAD * hourAngleSunDeg;
            double x2 = DEGTORAD * obsUTLatitude;
            double x3 = DEGTORAD * sunDeclinDeg;
            double azimuthDeg = RADTODEG * (Math.Atan2(Math.Sin(x1), Math.Cos(x1) * Math.Sin(x2) - Math.Tan(x3) * Math.Cos(x2)));
            // The atan2 result is measured from the south. Adding 180 refers it to north,
            // increasing eastward.
            azimuthDeg = NormalizeAngleDegrees(azimuthDeg + 180);

            // Altitude of the sun above a horizontal plane through the observer in degree. Asin
            // gives -90..90, so a sun below the horizon comes back negative, e.g. -5.
            double altitudeOfSunDeg = RADTODEG * (Math.Asin(Math.Sin(x2) * Math.Sin(x3) + Math.Cos(x2) * Math.Cos(x3) * Math.Cos(x1)));

            sunPosition.altitude = altitudeOfSunDeg;
            sunPosition.azimuth = azimuthDeg;

            return sunPosition;
        }
    }
}
