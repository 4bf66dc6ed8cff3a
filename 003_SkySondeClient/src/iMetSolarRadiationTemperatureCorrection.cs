using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using MathNet.Numerics.Interpolation;
using MathNet.Numerics;

namespace SkySonde_Client
{
    /// <summary>
    /// Estimates the solar heating error of a measured air temperature and subtracts it. The
    /// correction is built from three 1D and three 2D lookup tables.
    /// </summary>
    class iMetSolarRadiationTemperatureCorrection
    {
        // 1D arrays
        Table1D Delta_TRef_Night;
        Table1D Delta_TRef_Day;
        Table1D T_MLS;

        // 2D arrays
        Table2D Delta_SE;
        Table2D Delta_BkT;
        Table2D Delta_SurfT;

        /// <summary>
        /// This is 0 until the first successful correction, so early failed calls return the input
        /// temperature unchanged.
        /// </summary>
        double lastKnownGoodSolarRadiationCorrection;


        // Algorithm reference:
        // "Evaluation of the effectiveness of solar radiation corrections on radiosonde temperature measurements", February 2011
        // and Vaisala RS92 Radiosonde Sounding references.  Some of the equations/values are not
        // identical to the Vaisala reference, so additional research is required to resolve
        // differences.
        public iMetSolarRadiationTemperatureCorrection()
        {
            // Set the working directory appropriately.
            // If it is set to the application directory, it will search for the table files relative to where the application resides,
            // which is where the table files must be stored.
            Environment.CurrentDirectory = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);

            // 1D arrays - Tables 1-1 thru 1-3 in the algorithm reference under section 1.2.3 (page 8)
            Delta_TRef_Night = new Table1D("Table 1-1.txt");  // reference temp correction only applies to day not night
            Delta_TRef_Day = new Table1D("Table 1-2.txt");
            T_MLS = new Table1D("Table 1-3.txt");

            // 2D arrays - Tables 2-4 thru 2-6 in the algorithm reference under section 1.2.3 (page 8)
            Delta_SE = new Table2D("Table 2.txt");
            Delta_BkT = new Table2D("Table 3.txt");
            Delta_SurfT = new Table2D("Table 4.txt");
        }

        /// <summary>
        /// Temperatures go in and come out in Celsius, and altitude goes in metres.
        /// </summary>
        public double GetSolarRadiationCorrectedTemperature(double altitude, double radiosondeAirTemperature, double surfaceTemperature, 
                                    double latitude, double longitude, DateTime currentDateTimeGMT)
        {
            // A default DateTime counts as missing, just like a NaN input.
            if (Double.IsNaN(altitude) || Double.IsNaN(radiosondeAirTemperature) || Double.IsNaN(surfaceTemperature) 
                || Double.IsNaN(latitude) || Double.IsNaN(longitude) || currentDateTimeGMT.CompareTo(DateTime.MinValue) == 0)
            {
                ErrorStatusHandler.ReportStatus("Can't calculate solar rad corr, using last-known good value");
                // The input here is still Celsius. Subtracting the stored Kelvin difference is
                // still valid because a degree has the same size in both scales.
                return radiosondeAirTemperature - lastKnownGoodSolarRadiationCorrection;
            }

            // radiosonde and surface temp convert to kelvin
            radiosondeAirTemperature += 273.15;
            // From here on, every table lookup on temperature uses Kelvin.
            surfaceTemperature += 273.15;

            // convert altitude to km
            altitude /= 1000.0;

            // get solar elevation from sun position algorithm
            double solarElevation = MeeusSunPosition.GetSunPositionMediumAccuracy(latitude, longitude, 
                MeeusSunPosition.GetJulianDay(currentDateTimeGMT.Year, currentDateTimeGMT.Month, currentDateTimeGMT.Day, 
                                   currentDateTimeGMT.Hour, currentDateTimeGMT.Minute, currentDateTimeGMT.Second)).altitude;

             // Determine if it is daytime or nighttime
            bool isDay = true;
            // solar elevation below -7 degrees means it is night time.  At this time, the ref temp correction will not be applied
            if (solarElevation < -7.0) // -7 degrees -> thresholds used by solar elevation dep delta corr table
                isDay = false;
            else
                isDay = true;

            // Delta T - first term in equation (1)
            double t_mls = T_MLS.Interp(altitude);
            double delta_t = 0.0;
            if (isDay)
                delta_t = Delta_TRef_Day.Interp(altitude);
            else
                delta_t = Delta_TRef_Night.Interp(altitude);

            // Delta T due to effects of solar elevation angle - only used during the day
            double delta_t_se = 0;
            // At night the solar elevation term stays zero.
            if (isDay)
                delta_t_se = Delta_SE.Interp(solarElevation, altitude);

            // Delta T due bakeage - lower and upper bakeages are digitized, so that represents 5 to 80 degrees celcius delta above tropopause temperature
            // lowerBakeage <= 5 degrees, upper >= 80 degrees - in between linear interp between these extremes, and beyond the extremes (.e.g outside range [-10, +90])
            // the value will be clamped to the values of the extreme
            double delta_t_BkT = Delta_BkT.Interp(radiosondeAirTemperature - t_mls, altitude);

            // Delta T due to surface temps
            double delta_t_SurfT = Delta_SurfT.Interp(surfaceTemperature, altitude);

            // For example, at -50 C (223.15 K) with a total of 1.2, the result is 223.15 - 1.2 -
            // 273.15 = -51.2 C.
            double deltaTCorr = delta_t + delta_t_se + delta_t_BkT + delta_t_SurfT;
            // The value is stored before returning, so later calls with bad inputs reuse it.
            lastKnownGoodSolarRadiationCorrection = deltaTCorr;
            return radiosondeAirTemperature - deltaTCorr - 273.15;
        }

        // class for holding 1D tables and getting interpolation result for specified value
        public class Table1D
        {
            MathNet.Numerics.Interpolation.IInterpolation interp;
            List<double> independentList = new List<double>();
            List<double> dependentList = new List<double>();
            
            public Table1D(string filename)
            {
                if (!File.Exists(filename))
                    throw new Exception("Could not find solar rad corr table file " + filename);

                char[] delimiters = { ' ', '\t' };
                using StreamReader sr = new StreamReader(new FileStream(filename, FileMode.Open, FileAccess.Read));

                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    string[] values = line.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

                    // Lines with fewer than two fields are skipped, and fields after the second
                    // are ignored.
                    if (values.Length >= 2)
                    {
                        // Double.Parse uses the machine's current culture for the decimal
                        // separator.
                        double independentValue = Double.Parse(values[0]);
                        double dependentValue = Double.Parse(values[1]);

                        independentList.Add(independentValue);
                        dependentList.Add(dependentValue);
                    }
                }
                sr.Close();

                // At least two rows are needed to interpolate.
                if (independentList.Count <= 1 || dependentList.Count <= 1)
                    throw new Exception("Solar rad corr table array size too small for " + filename);
                if (independentList.Count != dependentList.Count)
                    throw new Exception("Solar rad corr table array count mismatch for " + filename);

                interp = Interpolate.Linear(independentList, dependentList);
            }

            // returns an approximation of f(independentValue) from the table
            public double Interp(double independentValue)
            {
                if (Double.IsNaN(independentValue))
                    return Double.NaN;
                if (independentList.Count <= 0)
                    throw new Exception("no data elements for interpolation");
                if (independentList.Count != dependentList.Count)
                    throw new Exception("data list sizes don't match for interpolation");
                if (interp == null)
                    throw new Exception("Interpolation class not initialized for solar rad corr");

                // This clamp assumes the first column rises from top to bottom. Values at or
                // beyond either end return that end's y exactly.
                if (independentValue <= independentList[0])
                    return dependentList[0];
                else if (independentValue >= independentList[independentList.Count - 1])
                    return dependentList[dependentList.Count - 1];

                return interp.Interpolate(independentValue);
            }
        }


        // class for holding 2D tables and getting the interpolated result for a value pair
        public class Table2D
        {
            // Assumes that xVals change as you move across each column and that all values x values
            // for a given column are held constant, and likewise for y
            // first row is ys, second row is xs, then z vals follow (which are function vals based
            // on x,y params)
            List<double> xIndepList = new List<double>();
            List<double> yIndepList = new List<double>();
            List<List<double>> zList = new List<List<double>>();

            public Table2D(string filename)
            {
                char[] delimiters = { ' ', '\t' };
                
                if (!File.Exists(filename))
                    throw new Exception("Could not find solar rad corr table file " + filename);

                using StreamReader sr = new StreamReader(new FileStream(filename, FileMode.Open, FileAccess.Read));

                // first row is ys
                string[] yVals = sr.ReadLine().Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in yVals)
                    yIndepList.Add(Double.Parse(s));

                // 2nd row is xs
                string[] xVals = sr.ReadLine().Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in xVals)
                    xIndepList.Add(Double.Parse(s));

                if (yVals.Length <= 1 || xVals.Length <= 1)
                    throw new Exception("Invalid x or y vals length in solar rad corr table " + filename);

                // rest of rows are fn vals for (x,y)
                while (!sr.EndOfStream)
                {
                    string[] strFnVals = sr.ReadLine().Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                    List<double> fnVals = new List<double>();
                    foreach (string s in strFnVals)
                    {
                        // Handle "NAN" values in file - need to still parse in; a lookup that
                        // touches such a cell gives NaN rather than a made-up number
                        if (s.Contains("NAN"))
                            fnVals.Add(Double.NaN);
                        else
                            fnVals.Add(Double.Parse(s));
                    }
                    zList.Add(fnVals);
                }
                sr.Close();
            }

            /// <summary>
            /// Below or above the grid on an axis, the first or last row or column is used. The
            /// result there is 1D interpolation along the other axis, or a corner value.
            /// </summary>
            public double Interp(double xIndep, double yIndep)
            {
                if (Double.IsNaN(xIndep) || Double.IsNaN(yIndep))
                    return Double.NaN;
                if (xIndepList.Count <= 0)
                    throw new Exception("No x data in table for interpolation.");
                if (yIndepList.Count <= 0)
                    throw new Exception("No y data in table for interpolation.");

                int xCount = xIndepList.Count;
                int yCount = yIndepList.Count;

                int lowerXIndex, upperXIndex;
                int lowerYIndex, upperYIndex;

                ExtraCalculations.FindSurroundingIndices(xIndep, xIndepList, out lowerXIndex, out upperXIndex);
                ExtraCalculations.FindSurroundingIndices(yIndep, yIndepList, out lowerYIndex, out upperYIndex);

                if (lowerXIndex < 0 && upperXIndex < 0)
                    throw new Exception("Error calculating surrounding x indices for solar rad corr 2d interp");
                if (lowerYIndex < 0 && upperYIndex < 0)
                    throw new Exception("Error calculating surrounding y indices for solar rad corr 2d interp");                    

                // a list of if/else trees to figure out 1D and 2D interp cases
                if (lowerXIndex < 0)
                {
                    if (lowerYIndex < 0)
                        return zList[0][0]; // use first z value, we're at the beginning of table for both x and y
                    if (upperYIndex < 0)
                        return zList[yCount - 1][0];  // use last z value, we're at the end of the table for y, use first z elem for x
                    return ExtraCalculations.LinearInterpolate(yIndep, yIndepList[lowerYIndex], zList[lowerYIndex][0],
                                                                       yIndepList[upperYIndex], zList[upperYIndex][0]);
                }
                if (upperXIndex < 0)
                {
                    if (lowerYIndex < 0)
                        return zList[0][xCount - 1];
                    if (upperYIndex < 0)
                        return zList[yCount - 1][xCount - 1];
                    return ExtraCalculations.LinearInterpolate(yIndep, yIndepList[lowerYIndex], zList[lowerYIndex][xCount-1],
                                                                       yIndepList[upperYIndex], zList[upperYIndex][xCount-1]);
                }
                if (lowerYIndex < 0)
                {
                    return ExtraCalculations.LinearInterpolate(xIndep, xIndepList[lowerXIndex], zList[0][lowerXIndex],
                                                                       xIndepList[upperXIndex], zList[0][upperXIndex]);
                }
                if (upperYIndex < 0)
                {
                    return ExtraCalculations.LinearInterpolate(xIndep, xIndepList[lowerXIndex], zList[yCount - 1][lowerXIndex],
                                                                       xIndepList[upperXIndex], zList[yCount - 1][upperXIndex]);
                }
                else  // bi-linear interp
                {
                    // Assumes 0th index of x and y index arrays correspond to the lower left (minimizing both x and y) of the
                    // 2D z function, and the last indices of both arrays correspond to the max of each arrays.
                    double z = ExtraCalculations.BilinearInterpolate(
                        xIndep, yIndep,
                        xIndepList[lowerXIndex], yIndepList[lowerYIndex],
                        xIndepList[upperXIndex], yIndepList[upperYIndex],
                        zList[upperYIndex][lowerXIndex],
                        zList[upperYIndex][upperXIndex],
                        zList[lowerYIndex][upperXIndex],
                        zList[lowerYIndex][lowerXIndex]);
                    return z;
                }
            }
        }
    }
}
