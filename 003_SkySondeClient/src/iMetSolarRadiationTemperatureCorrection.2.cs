/*
 * Corrects a radiosonde air temperature for solar radiation by summing offsets read from six
 * lookup tables loaded from text files next to the executing assembly. Table1D does clamped linear
 * lookup over two-column files. Table2D does edge-clamped lookup over a grid whose first two lines
 * give the y and x axis values. GetSolarRadiationCorrectedTemperature converts its inputs to
 * kelvin and kilometers, uses the sun's elevation to choose day or night tables, adds four offsets
 * and subtracts the total. The last total is kept so that invalid input still gets a correction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using MathNet.Numerics.Interpolation;

namespace SkySonde_Client
{
    class iMetSolarRadiationTemperatureCorrection
    {
        /// <summary>
        /// A lookup table of y against x read from a two-column text file. It answers by linear
        /// interpolation inside its range and with the end values outside it.
        /// </summary>
        public class Table1D
        {
            List<double> independentList = new List<double>();
            List<double> dependentList = new List<double>();

            private IInterpolation interp;

            public Table1D(string filename)
            {
                if (!File.Exists(filename))
                {
                    throw new Exception("Could not find solar rad corr table file " + filename);
                }

                char[] splitChars = {' ', '\t'};
                using StreamReader reader = new StreamReader(new FileStream(filename, FileMode.Open, FileAccess.Read));
                while (!reader.EndOfStream)
                {
                    // Each line is split on spaces and tabs, and only the first two tokens are
                    // used. Lines with fewer tokens are skipped, and double.Parse follows the
                    // current culture and throws on a bad number.
                    string[] lineElements = reader.ReadLine().Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
                    if (lineElements.Length >= 2)
                    {
                        double independent = double.Parse(lineElements[0]);
                        double dependent = double.Parse(lineElements[1]);
                        independentList.Add(independent);
                        dependentList.Add(dependent);
                    }
                }
                reader.Close();

                // Linear interpolation needs at least two points, so a file with zero or one
                // usable line is rejected.
                if (independentList.Count <= 1 || dependentList.Count <= 1)
                {
                    throw new Exception("Solar rad corr table array size too small for " + filename);
                }
                if (independentList.Count != dependentList.Count)
                {
                    throw new Exception("Solar rad corr table array count mismatch for " + filename);
                }

                interp = Interpolate.LinearBetweenPoints(independentList, dependentList);
            }

            public double Interp(double independentValue)
            {
                if (double.IsNaN(independentValue))
                {
                    return double.NaN;
                }

                if (independentList.Count <= 0)
                {
                    throw new Exception("no data elements for interpolation");
                }
                if (independentList.Count != dependentList.Count)
                {
                    throw new Exception("data list sizes don't match for interpolation");
                }

                if (interp == null)
                {
                    throw new Exception("Interpolation class not initialized for solar rad corr");
                }

                // The clamps compare with the first and last rows as read, so they assume x is
                // ascending in the file. With rows (0,1) and (10,3), Interp(-2) is 1, Interp(20)
                // is 3 and Interp(5) is 2.
                if (independentValue <= independentList[0])
                {
                    return dependentList[0];
                }
                if (independentValue >= independentList[independentList.Count - 1])
                {
                    return dependentList[dependentList.Count - 1];
                }

                return interp.Interpolate(independentValue);
            }
        }

        /// <summary>
        /// A grid lookup where zList[row][column] is the value at yIndepList[row] and
        /// xIndepList[column]. The file gives the y values on its first line, the x values on its
        /// second, and one grid row on each following line.
        /// </summary>
        public class Table2D
        {
            List<double> xIndepList = new List<double>();
            List<double> yIndepList = new List<double>();
            List<List<double>> zList = new List<List<double>>();

            public Table2D(string filename)
            {
                char[] splitChars = { ' ', '\t' };

                if (!File.Exists(filename))
                {
                    throw new Exception("Could not find solar rad corr table file " + filename);
                }
                using StreamReader reader = new StreamReader(new FileStream(filename, FileMode.Open, FileAccess.Read));

                string[] firstLineElements = reader.ReadLine().Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
                foreach(string str in firstLineElements)
                {
                    yIndepList.Add(double.Parse(str));
                }
                
                string[] secondLineElements = reader.ReadLine().Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
                foreach (string str in secondLineElements)
                {
                    xIndepList.Add(double.Parse(str));
                }

                // Each axis needs at least two values. These checks run after parsing, so a bad
                // token throws from double.Parse first.
                if (firstLineElements.Length <= 1 || secondLineElements.Length <= 1)
                {
                    throw new Exception("Invalid x or y vals length in solar rad corr table " + filename);
                }

                while (!reader.EndOfStream)
                {
                    string[] lineElements = reader.ReadLine().Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
                    List<double> zRow = new List<double>();
                    foreach (string str in lineElements)
                    {
                        // Any token containing NAN is stored as NaN, so lookups that touch that
                        // cell give NaN.
                        if (str.Contains("NAN"))
                        {
                            zRow.Add(double.NaN);
                        }
                        else
                        {
                            zRow.Add(double.Parse(str));
                        }
                    }
                    zList.Add(zRow);
                }
                reader.Close();
            }

            public double Interp(double xIndep, double yIndep)
            {
                if (double.IsNaN(xIndep) || double.IsNaN(yIndep))
                {
                    return double.NaN;
                }

                if (xIndepList.Count <= 0)
                {
                    throw new Exception("No x data in table for interpolation.");
                }
                if (yIndepList.Count <= 0)
                {
                    throw new Exception("No y data in table for interpolation.");
                }

                int xSize = xIndepList.Count;
                int ySize = yIndepList.Count;

                int xPoint1, xPoint2;
                // Here a negative first index selects the first column or row and a negative
                // second index the last one; both negative is treated as a failure.
                ExtraCalculations.FindSurroundingIndices(xIndep, xIndepList, out xPoint1, out xPoint2);
                int yPoint1, yPoint2;
                ExtraCalculations.FindSurroundingIndices(yIndep, yIndepList, out yPoint1, out yPoint2);

                if (xPoint1 < 0 && xPoint2 < 0)
                {
                    throw new Exception("Error calculating surrounding x indices for solar rad corr 2d interp");
                }
                if (yPoint1 < 0 && yPoint2 < 0)
                {
                    throw new Exception("Error calculating surrounding y indices for solar rad corr 2d interp");
                }


                // Below the x range the first column is used and only y is interpolated; when y is
                // out of range too, the corner from the first or last row is returned. The next
                // block does the same with the last column.
                if (xPoint1 < 0)
                {
                    if (yPoint1 < 0)
                    {
                        return zList[0][0];
                    }
                    else if (yPoint2 < 0)
                    {
                        return zList[ySize - 1][0];
                    }
                    else
                    {
                        return ExtraCalculations.LinearInterpolate(
                          yIndep, yIndepList[yPoint1], zList[yPoint1][0], yIndepList[yPoint2], zList[yPoint2][0]);
                    }
                }


                if (xPoint2 < 0)
                {
                    if (yPoint1 < 0)
                    {
                        return zList[0][xSize - 1];
                    }
                    else if (yPoint2 < 0)
                    {
                        return zList[ySize - 1][xSize - 1];
                    }
                    else
                    {
                        return ExtraCalculations.LinearInterpolate(
                          yIndep, yIndepList[yPoint1], zList[yPoint1][xSize - 1], yIndepList[yPoint2], zList[yPoint2][xSize - 1]);
                    }
                }

                // When x is inside its range but y is not, interpolation runs along x on the first
                // or last row.
                if (yPoint1 < 0)
                {
                    return ExtraCalculations.LinearInterpolate(
                        xIndep, xIndepList[xPoint1], zList[0][xPoint1], xIndepList[xPoint2], zList[0][xPoint2]);
                }
                if (yPoint2 < 0)
                {
                    return ExtraCalculations.LinearInterpolate(
                        xIndep, xIndepList[xPoint1], zList[ySize - 1][xPoint1], xIndepList[xPoint2], zList[ySize - 1][xPoint2]);
                }

                // Both axes are in range. After the two bracketing x and y values, the corner
                // values are passed in the order (x1,y2), (x2,y2), (x2,y1), (x1,y1).
                return ExtraCalculations.BilinearInterpolate(xIndep, yIndep,
                    xIndepList[xPoint1], yIndepList[yPoint1], xIndepList[xPoint2], yIndepList[yPoint2],
                    zList[yPoint2][xPoint1], zList[yPoint2][xPoint2], zList[yPoint1][xPoint2], zList[yPoint1][xPoint1]);
            }
        }

        Table1D Delta_TRef_Night;
        Table1D Delta_TRef_Day;
        Table1D T_MLS;

        // these are zSoln in the original table
        Table2D Delta_SE;
        Table2D Delta_BkT;
        Table2D Delta_SurfT;

        /// <summary>
        /// Starts at zero, so invalid input before any good calculation returns the raw
        /// temperature.
        /// </summary>
        double lastKnownGoodSolarRadiationCorrection;

        public iMetSolarRadiationTemperatureCorrection()
        {
            Environment.CurrentDirectory = Path.GetDirectoryName(
                System.Reflection.Assembly.GetExecutingAssembly().CodeBase.Remove(0, 8));

            Delta_TRef_Night = new Table1D("Table 1-1.txt");
            Delta_TRef_Day = new Table1D("Table 1-2.txt");
            T_MLS = new Table1D("Table 1-3.txt");

            Delta_SE = new Table2D("Table 2.txt");
            Delta_BkT = new Table2D("Table 3.txt");
            Delta_SurfT = new Table2D("Table 4.txt");
        }

        public double GetSolarRadiationCorrectedTemperature(
            double altitude, // meters
            double radiosondeAirTemperature, // degrees C
            double surfaceTemperature, // degrees C
            double latitude, double longitude,
            DateTime currentDateTimeGMT)
        {
            // DateTime.MinValue counts as a missing time. The fallback subtracts the last
            // correction from the Celsius input, which works because a kelvin difference is the
            // same size in Celsius.
            if (double.IsNaN(altitude) || double.IsNaN(radiosondeAirTemperature) ||
                double.IsNaN(surfaceTemperature) || double.IsNaN(latitude) ||
                double.IsNaN(longitude) || currentDateTimeGMT.CompareTo(DateTime.MinValue) == 0)
            {
                ErrorStatusHandler.ReportStatus("Can't calculate solar rad corr, using last-known good value");
                return radiosondeAirTemperature - lastKnownGoodSolarRadiationCorrection;
            }

            // the tables use kelvin and kilometers
            radiosondeAirTemperature += 273.15;
            surfaceTemperature += 273.15;
            altitude /= 1000.0;

            double solarElevation = MeeusSunPosition.GetSunPositionMediumAccuracy(latitude, longitude,
                MeeusSunPosition.GetJulianDay(currentDateTimeGMT.Year, currentDateTimeGMT.Month, currentDateTimeGMT.Day,
                currentDateTimeGMT.Hour, currentDateTimeGMT.Minute, currentDateTimeGMT.Second)).altitude;

            // The sun counts as up, and the day tables are used, at elevations of -7 or higher.
            bool isDay = true;
            if (solarElevation < -7.0)
            {
                isDay = false;
            }
            else
            {
                isDay = true;
            }

            double tMls = T_MLS.Interp(altitude);

            double deltaTRef = 0.0;
            if (isDay)
            {
                deltaTRef = Delta_TRef_Day.Interp(altitude);
            }
            else
            {
                deltaTRef = Delta_TRef_Night.Interp(altitude);
            }

            // The solar-elevation offset applies only by day and stays zero at night.
            double deltaSE = 0.0;
            if (isDay)
            {
                deltaSE = Delta_SE.Interp(solarElevation, altitude);
            }

            // This offset is looked up by how far the measured temperature departs from the T_MLS
            // value at this altitude, both in kelvin.
            double deltaBkT = Delta_BkT.Interp(radiosondeAirTemperature - tMls, altitude);
            double deltaSurfT = Delta_SurfT.Interp(surfaceTemperature, altitude);

            double totalCorrection = deltaTRef + deltaSE + deltaBkT + deltaSurfT;
            // Stored so that a later call with invalid input can reuse it.
            lastKnownGoodSolarRadiationCorrection = totalCorrection;

            // Example: -23.15 °C becomes 250 K, and with a total of 0.5 K this returns 249.5 -
            // 273.15 = -23.65 °C.
            return radiosondeAirTemperature - totalCorrection - 273.15;
        }
    }
}
