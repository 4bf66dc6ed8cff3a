/*
 * Predicts where a descending balloon will land from its last ten ascent-rate, wind-speed and
 * wind-direction samples, by averaging them and projecting the current position downwind. Each
 * call to UpdatePredictedPoint feeds one sample. The three prediction properties are NaN until a
 * call succeeds, and they keep their last values whenever a later call returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SkySonde_Client
{
    public class LandingPointPredictor
    {
        double estimatedLandingAltitude;

        /// <summary>
        /// The three lists are always appended and trimmed together, so the same position in each
        /// holds values from the same sample.
        /// </summary>
        LinkedList<double> ascentRateList;
        LinkedList<double> windSpeedList;
        LinkedList<double> windDirectionList;

        double predictedLatitude;
        double predictedLongitude;
        double predictedTimeToLanding;

        public double PredictedLatitude
        {
            get { return predictedLatitude; }
        }

        public double PredictedLongitude
        {
            get { return predictedLongitude; }
        }

        public double PredictedTimeToLanding
        {
            get { return predictedTimeToLanding; }
        }

        public LandingPointPredictor(double landingAltitude)
        {
            estimatedLandingAltitude = landingAltitude;
            ascentRateList = new LinkedList<double>();
            windSpeedList = new LinkedList<double>();
            windDirectionList = new LinkedList<double>();

            predictedLatitude = double.NaN;
            predictedLongitude = double.NaN;
            predictedTimeToLanding = double.NaN;
        }

        /// <summary>
        /// Returns true only when this call refreshed the predictions. A zero ascent rate passes
        /// the first check, and the first ten accepted samples always return false because the
        /// window is not yet full.
        /// </summary>
        public bool UpdatePredictedPoint(
            double altitude, // meters
            double ascentRate, // m/s
            double windSpeed, // m/s
            double windDirection, // degrees whence the wind is blowing
            double latitude, double longitude) // degrees
        {
            // descent
            if (ascentRate > 0.0)
            {
                return false;
            }

            if (double.IsNaN(altitude) || double.IsNaN(ascentRate) ||
                double.IsNaN(windSpeed) || double.IsNaN(windDirection) ||
                double.IsNaN(latitude) || double.IsNaN(longitude))
            {
                return false;
            }

            ascentRateList.AddLast(ascentRate);
            windSpeedList.AddLast(windSpeed);
            windDirectionList.AddLast(windDirection);

            // On the eleventh accepted sample the count reaches 11 and the oldest is dropped, so
            // from then on every call works on exactly ten samples.
            if (ascentRateList.Count > 10)
            {
                ascentRateList.RemoveFirst();
                windSpeedList.RemoveFirst();
                windDirectionList.RemoveFirst();

                // calculate exponentially weighted average for ascent rate and wind speed
                double alpha = 0.4;
                double aascentRate = 0.0;
                // The averages run from oldest to newest starting at zero, so the newest sample
                // weighs 0.4 and the weights total 1 - 0.6^10, about 0.994. Ten readings of -5 m/s
                // give about -4.97.
                foreach (double ar in ascentRateList)
                {
                    aascentRate = alpha * ar + (1.0 - alpha) * aascentRate;
                }
                double awindSpeed = 0.0;
                foreach (double ws in windSpeedList)
                {
                    awindSpeed = alpha * ws + (1.0 - alpha) * awindSpeed;
                }

                // calculate and average the wind direction vector
                double x = 0.0;
                double y = 0.0;
                // Averaging the sine and cosine of each heading keeps headings on either side of
                // north together: 350 and 10 average near 0, not 180. Atan2 then returns a heading
                // between -180 and 180.
                foreach (double wd in windDirectionList)
                {
                    double wdRad = 2 * Math.PI * wd / 360.0;
                    double north = Math.Sin(wdRad);
                    double east = Math.Cos(wdRad);
                    x = alpha * north + (1.0 - alpha) * x;
                    y = alpha * east + (1.0 - alpha) * y;
                }
                double awindDirection = 360.0 * Math.Atan2(x, y) / (2.0 * Math.PI);

                // extrapolate to landing fix
                // obs: the wind is blowing at awindSpeed m/s from awindDirection degrees whence
                // def: the balloon is falling at aascentRate m/s
                // so time to landing will be (altitude - landingAltitude)/-(aascentRate)
                // and the distance to the landing point will be the resulting time*awindSpeed
                // and the direction to the landing point is opposite the wind direction

                double predictedAltitudeDifference = altitude - estimatedLandingAltitude;
                // Example: at 5000 m, with a landing altitude of 200 m and an averaged rate of
                // -4.8 m/s, this gives 1000 s; a 10 m/s wind then gives 10 km.
                if (predictedAltitudeDifference > 0.0 && aascentRate < 0.0)
                {
                    predictedTimeToLanding =
                        predictedAltitudeDifference / Math.Abs(aascentRate);

                    // Wind speed in m/s times seconds gives meters, so dividing by 1000 passes
                    // kilometers.
                    double predictedDistance =
                        awindSpeed * predictedTimeToLanding / 1000.0;

                    // Adding 180 points downwind, and the modulo keeps the result in 0 to 360; for
                    // example, -90 becomes 90.
                    double predictedDirection = ((awindDirection + 180.0) % 360.0);

                    ExtraCalculations.LatLon predictedLatLon =
                        ExtraCalculations.DestinationGivenDistanceAndBearingFromStartLatLon(
                        predictedDistance, predictedDirection, latitude, longitude);

                    predictedLatitude = predictedLatLon.latitude;
                    predictedLongitude = predictedLatLon.longitude;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }
    }
}
