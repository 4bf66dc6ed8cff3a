/*
 * Converts thermistor resistance to temperature using per-thermistor calibrations read from XML.
 * The constructor loads a bundled file and then every XML file in an application-data folder
 * through AddCalibrations. Each entry becomes a Calibration holding a 3-point fit, plus an N-point
 * Steinhart-Hart fit when the entry has one. GetCalibration finds a calibration by thermistor
 * number, and the Calibration uses the N-point fit in preference to the 3-point one when computing
 * temperature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;

namespace SkySonde_Client
{
    public class ThermistorCalibrations
    {
        /// <summary>
        /// Built the first time "9999" is requested and reused after that; it is never added to
        /// CalibrationList.
        /// </summary>
        private Calibration defaultCalibration;

        public List<Calibration> CalibrationList { get; protected set; }

        /// <summary>
        /// Returns the matching entry, or, for an unknown number, a fresh Calibration with no fits,
        /// whose CanCalculateTemperature is false and whose GetTemperature throws. The match is
        /// exact, so a number with surrounding spaces will not match the trimmed stored numbers.
        /// </summary>
        public Calibration GetCalibration(string thermistorNumber)
        {
            if (thermistorNumber == "9999")
            {
                if (defaultCalibration == null)
                {
                    defaultCalibration = new Calibration("9999");
                    defaultCalibration.Fit3PointHolger = new ThermistorFitSteinhart3PointHolger(2425, 18301, 139688, 0, -45, -79);
                }
                return defaultCalibration;
            }

            var calList = CalibrationList.Where(cal => cal.ThermistorNumber == thermistorNumber);

            var hasCal = true;

            if (calList.Count() <= 0) hasCal = false;

            if (calList.Count() > 1) throw new Exception("Multiple hygrometer thermistor calibrations found for " + thermistorNumber);

            return hasCal ? calList.First() : new Calibration(thermistorNumber);
        }

        /// <summary>
        /// Entries whose number was already loaded are parsed and then dropped, so an earlier file,
        /// or an earlier entry in the same file, wins. A missing element or an unparsable number
        /// throws and stops the rest of the file.
        /// </summary>
        public void AddCalibrations(string calXMLFilename)
        {
            // Seeded with the numbers already held, so duplicates are caught across files as well
            // as within one; both sides are trimmed before comparison.
            List<string> seenThermistors = CalibrationList.Select(c => c.ThermistorNumber.Trim()).ToList();
            XDocument calDoc = XDocument.Load(calXMLFilename);
            IEnumerable<XElement> calNodes = calDoc.Descendants("calibration");
            foreach (XElement currCalNode in calNodes)
            {
                string thermNum = currCalNode.Element("number").Value.Trim();
                Calibration cal = new Calibration(thermNum);

                // Descendants matches the exact element name, so "old_fit" elements are not
                // counted here. An entry with a fit element takes the N-point path and must also
                // carry an old_fit.
                IEnumerable<XElement> fits = currCalNode.Descendants("fit");
                if (fits.Count() > 0)
                {
                    if (fits.Count() != 1) throw new Exception("Multiple fits encountered, code not setup to parse more than one");
                    XElement fit = fits.First();
                    IEnumerable<XElement> fitPoints = fit.Descendants("point");
                    List<double> fitTemps = new List<double>();
                    List<double> fitResistances = new List<double>();
                    List<double> fitCoefficients = new List<double>();
                    // The three lists stay index-aligned, with one temperature, resistance and
                    // coefficient from each point. The coefficient at index n multiplies (ln R)^n
                    // in the Steinhart-Hart sum, so the order of the points sets the order of the
                    // coefficients.
                    foreach (XElement fitPoint in fitPoints)
                    {
                        fitTemps.Add(double.Parse(fitPoint.Element("temperature").Value));
                        fitResistances.Add(double.Parse(fitPoint.Element("resistance").Value));
                        fitCoefficients.Add(double.Parse(fitPoint.Element("coefficient").Value));
                    }
                    cal.FitHighQuality = new ThermistorFitSteinhartHart(fitResistances.ToArray(), fitTemps.ToArray(), fitCoefficients.ToArray());
                    cal.HighQualityFitName = fit.Element("fit_name").Value;

                    IEnumerable<XElement> oldCal = currCalNode.Descendants("old_fit");
                    if (oldCal.Count() != 1) throw new Exception("Missing the old calibration alongside the already-parsed new fit");

                    // Collects the points under the single old_fit; exactly three are required,
                    // and they are taken in document order as A, B and C.
                    List<XElement> oldPoints = oldCal.Descendants("point").ToList();
                    if (oldPoints.Count() != 3) throw new Exception("Unexpected number of points in standard 3-point XML calibration for thermistor " + thermNum);
                    double oldTemperatureA = double.Parse(oldPoints[0].Element("temperature").Value);
                    double oldResistanceA = double.Parse(oldPoints[0].Element("resistance").Value);
                    double oldTemperatureB = double.Parse(oldPoints[1].Element("temperature").Value);
                    double oldResistanceB = double.Parse(oldPoints[1].Element("resistance").Value);
                    double oldTemperatureC = double.Parse(oldPoints[2].Element("temperature").Value);
                    double oldResistanceC = double.Parse(oldPoints[2].Element("resistance").Value);

                    cal.Fit3PointHolger = new ThermistorFitSteinhart3PointHolger(oldResistanceA, oldResistanceB, oldResistanceC,
                        oldTemperatureA, oldTemperatureB, oldTemperatureC);
                }
                else
                {
                    // With no fit element, every point anywhere under the entry counts, so exactly
                    // three must exist beneath it.
                    List<XElement> points = currCalNode.Descendants("point").ToList();
                    if (points.Count() != 3) throw new Exception("Unexpected number of points in standard 3-point XML calibration for thermistor " + thermNum);
                    double temperatureA = double.Parse(points[0].Element("temperature").Value);
                    double resistanceA = double.Parse(points[0].Element("resistance").Value);
                    double temperatureB = double.Parse(points[1].Element("temperature").Value);
                    double resistanceB = double.Parse(points[1].Element("resistance").Value);
                    double temperatureC = double.Parse(points[2].Element("temperature").Value);
                    double resistanceC = double.Parse(points[2].Element("resistance").Value);
                    cal.Fit3PointHolger = new ThermistorFitSteinhart3PointHolger(resistanceA, resistanceB, resistanceC,
                        temperatureA, temperatureB, temperatureC);
                }

                // The entry has already been fully parsed even when it is dropped here, so a
                // malformed duplicate still throws.
                if (!seenThermistors.Contains(thermNum))
                {
                    CalibrationList.Add(cal);
                    seenThermistors.Add(thermNum);
                }
            }

            // Sorts by number in descending text order, with the arguments reversed from the usual
            // comparison; digits compare as text, so "9" sorts before "10".
            CalibrationList.Sort(delegate (Calibration x, Calibration y)
            {
                return y.ThermistorNumber.CompareTo(x.ThermistorNumber);
            });
        }

        public ThermistorCalibrations()
        {
            CalibrationList = new List<Calibration>();

            // The relative path resolves against the process's current directory. Entries from
            // this file win over those in the folder below, because earlier additions win.
            AddCalibrations("thermistor_calibrations.xml");

            string calFolderLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FPH Calibrations");
            if (Directory.Exists(calFolderLocation))
            {
                // Files come in the order Directory.GetFiles returns them, which is not guaranteed
                // to be sorted, so among folder files the winner for a duplicate number depends on
                // that order.
                foreach (string calFile in Directory.GetFiles(calFolderLocation, "*.xml"))
                {
                    AddCalibrations(calFile);
                }
            }
        }

        /// <summary>
        /// Pairs a thermistor number with up to two fits, either of which may be null.
        /// </summary>
        public class Calibration
        {
            public string ThermistorNumber { get; protected set; }
            public ThermistorFitSteinhart3PointHolger Fit3PointHolger { get; set; }
            public ThermistorFitSteinhartHart FitHighQuality { get; set; }
            public string HighQualityFitName { get; set; }

            public Calibration(string thermistorNumber)
            {
                this.ThermistorNumber = thermistorNumber;
                Fit3PointHolger = null;
                FitHighQuality = null;
                HighQualityFitName = "n/a";
            }

            /// <summary>
            /// The N-point fit is used whenever it is present, and the 3-point fit is the fallback.
            /// </summary>
            public double GetTemperature(double resistance)
            {
                if (FitHighQuality != null) return FitHighQuality.GetTemperature(resistance);
                if (Fit3PointHolger == null) throw new Exception("Both thermistor fits are null, can't compute temperature");
                return Fit3PointHolger.GetTemperature(resistance);
            }

            public bool CanCalculateTemperature()
            {
                if (FitHighQuality != null || Fit3PointHolger != null) return true;
                return false;
            }

            override public string ToString()
            {
                string s = ThermistorNumber;
                // The label reflects the fit that GetTemperature will use, including the point
                // count of the N-point fit.
                if (FitHighQuality != null) s += " (new " + FitHighQuality.Temperatures.Count + "-point)";
                else s += " (traditional 3-point)";
                return s;
            }
        }
    }

    public abstract class ThermistorFit
    {
        public abstract double GetTemperature(double resistance);
    }

    /// <summary>
    /// A three-point fit on log10 resistance of the form T = offset - slope / (log10 R -
    /// intercept), solved again from the three stored pairs on every call.
    /// </summary>
    public class ThermistorFitSteinhart3PointHolger : ThermistorFit
    {
        public double ResistanceA { get; protected set; }
        public double ResistanceB { get; protected set; }
        public double ResistanceC { get; protected set; }
        public double TemperatureA { get; protected set; }
        public double TemperatureB { get; protected set; }
        public double TemperatureC { get; protected set; }

        public ThermistorFitSteinhart3PointHolger(double resistanceA, double resistanceB, double resistanceC,
            double temperatureA, double temperatureB, double temperatureC)
        {
            this.ResistanceA = resistanceA;
            this.TemperatureA = temperatureA;
            this.ResistanceB = resistanceB;
            this.TemperatureB = temperatureB;
            this.ResistanceC = resistanceC;
            this.TemperatureC = temperatureC;
        }

        public override double GetTemperature(double resistance)
        {
            double R0 = this.ResistanceA;
            double R1 = this.ResistanceB;
            double R2 = this.ResistanceC;
            // Temperatures are negated for the solve, and the final formula undoes the sign. At
            // resistance == ResistanceA, the x coordinate equals slope / (T0 + offset), so the
            // result is offset - (T0 + offset) = -T0 = TemperatureA.
            double T0 = -1 * this.TemperatureA;
            double T1 = -1 * this.TemperatureB;
            double T2 = -1 * this.TemperatureC;

            // dFactor and dTempOffset pick the offset that lets all three points lie on one curve;
            // the slope then comes from points B and C, and the intercept from point A.
            double dFactor = (T2 - T1) / (T1 - T0) * (Math.Log10(R0 / R1) / Math.Log10(R1 / R2));
            double dTempOffset = (T0 * dFactor - T2) / (1 - dFactor);
            double dTempSlope = Math.Log10(R1 / R2) * (T1 + dTempOffset) * (T2 + dTempOffset) / (T2 - T1);
            double dIntercept = Math.Log10(R0) - dTempSlope / (T0 + dTempOffset);
            double dXCoordinate = Math.Log10(resistance) - dIntercept;

            double dTemp = dTempOffset - dTempSlope / dXCoordinate;

            // Below -79 a squared term lowers the result further. At -89 the inner value is
            // 0.29191202 + 0.082683189 ≈ 0.3746, whose square is about 0.1403, giving about
            // -89.140. Just below -79 the drop is about 0.0068.
            if (dTemp < -79)
            {
                dTemp = dTemp - Math.Pow((-0.029191202 * (dTemp + 79) + 0.082683189), 2);
            }

            return dTemp;
        }
    }

    /// <summary>
    /// A polynomial in ln R that gives 1/T in kelvin: 1/T = c0 + c1 ln R + c2 (ln R)^2 + and so on.
    /// Resistances and Temperatures are stored but the evaluation does not use them.
    /// </summary>
    public class ThermistorFitSteinhartHart : ThermistorFit
    {
        public List<double> Resistances { get; protected set; }
        public List<double> Temperatures { get; protected set; }
        public List<double> Coefficients { get; protected set; }

        public ThermistorFitSteinhartHart(double[] resistances, double[] temperatures, double[] coefficients)
        {
            Coefficients = new List<double>();

            // All three arrays must have equal length and be non-empty, which guarantees that
            // Coefficients[0] exists in GetTemperature.
            if (resistances.Length != temperatures.Length) throw new Exception("Invalid counts on resistance and temperature lists");
            if (temperatures.Length != coefficients.Length) throw new Exception("Invalid counts on temperature and coefficient lists");
            if (resistances.Length == 0) throw new Exception("Not enough data points for steinhart-hart fit");

            Resistances = new List<double>(resistances);
            Temperatures = new List<double>(temperatures);
            Coefficients = new List<double>(coefficients);
        }

        public override double GetTemperature(double resistance)
        {
            // Uses the natural log, unlike the 3-point fit, which uses log10.
            double logResistance = Math.Log(resistance);
            double sum = Coefficients[0];
            for (int N = 1; N < Coefficients.Count; N++)
            {
                sum += Coefficients[N] * Math.Pow(logResistance, N);
            }

            // For example, a sum of 0.0036610 gives about 273.15 K, which is returned as about 0
            // degrees Celsius.
            double dTempKelvin = 1 / sum;

            return dTempKelvin - 273.15;
        }
    }
}
