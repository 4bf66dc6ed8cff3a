/*
 * Loads thermistor calibrations from an XML file into a list sorted by thermistor number, and
 * returns, for a given number, an object that turns a measured resistance into degrees Celsius.
 * Each loaded entry has either a three-point fit alone or a three-point fit plus a multi-point
 * polynomial fit, and the polynomial fit wins when both exist. GetCalibration only searches the
 * list the constructor fills. Number "9999" skips the list and gets a three-point fit built from
 * fixed constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SkySonde_Client
{
	public class ThermistorCalibrations
	{
		public List<Calibration> CalibrationList { get; protected set; }

		/// <summary>
		/// Built on the first request for "9999" and then reused, so every caller asking for that
		/// number shares one instance.
		/// </summary>
		private Calibration defaultCalibration;

		public Calibration GetCalibration(string thermistorNumber)
		{
			// This check runs before the list is searched, so an XML entry numbered "9999" is
			// never returned.
			if (thermistorNumber == "9999")
			{
				if (defaultCalibration == null)
				{
					defaultCalibration = new Calibration ("9999");
					defaultCalibration.Fit3PointHolger = new ThermistorFitSteinhart3PointHolger (2425, 18301, 139688, 0, -45, -79);
				}

				return defaultCalibration;
			}

			var calFits = CalibrationList.Where (cal => cal.ThermistorNumber == thermistorNumber);

			// Zero matches and several matches both throw, so each number must appear exactly once
			// in the file.
			if (calFits.Count () <= 0)
			{
				throw new Exception ("Could not find thermistor number " + thermistorNumber);
			}
			else if (calFits.Count() > 1)
			{
				throw new Exception ("Duplicate calibrations found for thermistor " + thermistorNumber);
			}

			return calFits.First ();
		}
		public ThermistorCalibrations()
		{
			CalibrationList = new List<Calibration> ();

			// A relative path is resolved against the process working directory, and a missing
			// file or malformed XML throws from the constructor.
			var document = XDocument.Load ("thermistor_calibrations.xml");
			var calibrationList = document.Descendants ("calibration");

			foreach (var calibrationElement in calibrationList)
			{
				// A calibration element with no number child makes Element return null, so reading
				// Value throws here.
				var thermistorNumber = calibrationElement.Element ("number").Value;

				var calibration = new Calibration (thermistorNumber);

				var fitList = calibrationElement.Descendants ("fit");

				//high-quality fit
				if (fitList.Count () > 0)
				{
					if (fitList.Count () != 1)
					{
						throw new Exception ("Multiple fits encountered, code not setup to parse more than one");
					}

					var highQualityFit = fitList.First ();

					var datapointsHighQuality = highQualityFit.Descendants ("point");

					List<double> temperatures = new List<double>();
					List<double> resistances = new List<double>();
					List<double> coefficients = new List<double>();

					foreach (var datapoint in datapointsHighQuality)
					{
						// double.Parse uses the current culture, so a locale with a decimal comma
						// reads these values differently.
						temperatures.Add (double.Parse (datapoint.Element ("temperature").Value));
						resistances.Add (double.Parse (datapoint.Element ("resistance").Value));
						coefficients.Add (double.Parse (datapoint.Element ("coefficient").Value));
					}

					// The three lists are index-aligned because each point adds one value to every
					// list.
					calibration.FitHighQuality = new ThermistorFitSteinhartHart (resistances.ToArray (), temperatures.ToArray (), coefficients.ToArray ());

					calibration.HighQualityFitName = highQualityFit.Element ("fit_name").Value;

					//also while we have the xml handy, parse the (obsolete) traditional 3-point calibration
					var fitList3 = calibrationElement.Descendants ("old_fit");

					// A calibration that has a new fit must also carry exactly one old_fit, or
					// loading the whole file fails.
					if (fitList3.Count () != 1)
					{
						throw new Exception ("Missing the old calibration alongside the already-parsed new fit");
					}

					List<XElement> pointList = fitList3.Descendants ("point").ToList ();

					if (pointList.Count () != 3)
					{
						throw new Exception ("Unexpected number of points in standard 3-point XML calibration for thermistor " + thermistorNumber);
					}

					// Points are taken in document order as A, B and C.
					double temperatureA = double.Parse (pointList[0].Element ("temperature").Value);
					double resistanceA = double.Parse (pointList[0].Element ("resistance").Value);

					double temperatureB = double.Parse (pointList[1].Element ("temperature").Value);
					double resistanceB = double.Parse (pointList[1].Element ("resistance").Value);

					double temperatureC = double.Parse (pointList[2].Element ("temperature").Value);
					double resistanceC = double.Parse (pointList[2].Element ("resistance").Value);

					calibration.Fit3PointHolger = new ThermistorFitSteinhart3PointHolger (resistanceA, resistanceB, resistanceC, temperatureA, temperatureB, temperatureC);
				}
				else //if no new-style fit, create traditional 3-point fit
				{
					// Descendants searches every depth, so any point element anywhere under this
					// calibration counts toward the required three.
					var pointList = calibrationElement.Descendants ("point").ToList ();

					if (pointList.Count () != 3)
					{
						throw new Exception ("Unexpected number of points in standard 3-point XML calibration for thermistor " + thermistorNumber);
					}

					double temperatureA = double.Parse (pointList[0].Element ("temperature").Value);
					double resistanceA = double.Parse (pointList[0].Element ("resistance").Value);

					double temperatureB = double.Parse (pointList[1].Element ("temperature").Value);
					double resistanceB = double.Parse (pointList[1].Element ("resistance").Value);

					double temperatureC = double.Parse (pointList[2].Element ("temperature").Value);
					double resistanceC = double.Parse (pointList[2].Element ("resistance").Value);

					calibration.Fit3PointHolger = new ThermistorFitSteinhart3PointHolger (resistanceA, resistanceB, resistanceC, temperatureA, temperatureB, temperatureC);
				}
				CalibrationList.Add (calibration);
			}

			// string.CompareTo compares text, not numbers, so "10" sorts before "9".
			CalibrationList.Sort ((x, y) => x.ThermistorNumber.CompareTo (y.ThermistorNumber));
		}

		public class Calibration
		{
			public string ThermistorNumber { get; protected set; }
			public ThermistorFitSteinhart3PointHolger Fit3PointHolger { get; set; }
			public ThermistorFitSteinhartHart FitHighQuality { get; set; }
			public string HighQualityFitName { get; set; }

			public Calibration(string thermistorNumber)
			{
				ThermistorNumber = thermistorNumber;
				Fit3PointHolger = null;
				FitHighQuality = null;
				// Entries with only a three-point fit keep this placeholder name.
				HighQualityFitName = "n/a";
			}

			public double GetTemperature(double resistance) //returns temp in celsius
			{
				// The polynomial fit takes priority, and the three-point fit is used only when no
				// polynomial fit was loaded.
				if (FitHighQuality != null)
				{
					return FitHighQuality.GetTemperature (resistance);
				}
				else if (Fit3PointHolger != null)
				{
					return Fit3PointHolger.GetTemperature (resistance);
				}
				else
				{
					// The loader always sets the three-point fit, so this is reached only if a
					// caller clears both properties.
					throw new Exception ("both calibrations can't be null");
				}
			}

			public override string ToString ()
			{
				var thermistorString = ThermistorNumber;

				if (FitHighQuality != null)
				{
					// Temperatures.Count is the number of calibration points in the polynomial
					// fit.
					thermistorString += " (new " + FitHighQuality.Temperatures.Count + "-point)";
				}
				else
				{
					thermistorString += " (traditional 3-point)";
				}

				return thermistorString;
			}
		}
	}

	public abstract class ThermistorFit
	{
		public abstract double GetTemperature(double resistance);
	}

	public class ThermistorFitSteinhart3PointHolger : ThermistorFit
	{
		public double ResistanceA { get; protected set; }
		public double ResistanceB { get; protected set; }
		public double ResistanceC { get; protected set; }
		public double TemperatureA { get; protected set; }
		public double TemperatureB { get; protected set; }
		public double TemperatureC { get; protected set; }

		public ThermistorFitSteinhart3PointHolger(double resistanceA, double resistanceB,
												  double resistanceC, double temperatureA,
												  double temperatureB, double temperatureC)
		{
			ResistanceA = resistanceA;
			TemperatureA = temperatureA;

			ResistanceB = resistanceB;
			TemperatureB = temperatureB;

			ResistanceC = resistanceC;
			TemperatureC = temperatureC;
		}

		public override double GetTemperature(double resistance)
		{
			double thermistorRes1 = ResistanceA;
			double thermistorRes2 = ResistanceB;
			double thermistorRes3 = ResistanceC;

			// The solving steps below work on negated temperatures, t = -T.
			double tempValue1 = TemperatureA * -1.0;
			double tempValue2 = TemperatureB * -1.0;
			double tempValue3 = TemperatureC * -1.0;

			double deltaResValue1Value2 = Math.Log10 (thermistorRes1 / thermistorRes2);
			double deltaResValue2Value3 = Math.Log10 (thermistorRes2 / thermistorRes3);
			// These steps solve X, B and C so that the curve log10(R) = C + B/(X - T) passes
			// through all three calibration points, and the return line inverts that curve for the
			// given resistance.
			double valueA = (tempValue3 - tempValue2) / (tempValue2 - tempValue1) * (deltaResValue1Value2 / deltaResValue2Value3);
			double valueX = (tempValue1 * valueA - tempValue3) / (1.0 - valueA);
			double valueB = Math.Log10 (thermistorRes2 / thermistorRes3) * (tempValue2 + valueX) * (tempValue3 + valueX) / (tempValue3 - tempValue2);
			double valueC = Math.Log10 (thermistorRes1) - (valueB / (tempValue1 + valueX));
			double tempValue = Math.Log10 (resistance) - valueC;

			double tempValueCorrected = valueX - (valueB / tempValue);

			// Below -79 °C a squared term is subtracted: at -90 it is (-0.029191202 × -11 +
			// 0.082683189)² ≈ 0.163, giving about -90.16. At exactly -79 the term is still about
			// 0.0068.
			if (tempValueCorrected < -79)
			{
				tempValueCorrected -= Math.Pow (-0.029191202 * (tempValueCorrected + 79.0) + 0.082683189,  2.0);
			}

			return tempValueCorrected;
		}
	}

	public class ThermistorFitSteinhartHart : ThermistorFit
	{
		public List<double> Resistances { get; protected set; }
		public List<double> Temperatures { get; protected set; }
		public List<double> Coefficients { get; protected set; }

		public ThermistorFitSteinhartHart(double[] resistances, double[] temperatures, double[] coefficients)
		{
			Coefficients = new List<double> ();

			// All three arrays must be the same nonzero length. GetTemperature reads only
			// Coefficients.
			if (resistances.Length != temperatures.Length)
			{
				throw new Exception ("Invalid counts on resistance and temperature lists");
			}
			else if (temperatures.Length != coefficients.Length)
			{
				throw new Exception ("Invalid counts on temperature and coefficient lists");
			}
			else if (resistances.Length == 0)
			{
				throw new Exception ("Not enough data points for steinhart-hart fit");
			}

			// The arrays are copied into new lists, so later changes to the caller's arrays do not
			// affect the fit.
			Resistances = new List<double> (resistances);
			Temperatures = new List<double> (temperatures);
			Coefficients = new List<double> (coefficients);
		}

		public override double GetTemperature(double resistance)
		{
			// Despite its name, this holds ln(R). The loop builds c0 + c1·lnR + c2·lnR² + …, whose
			// reciprocal is in kelvin. Subtracting 273.15 turns it into Celsius, and n
			// coefficients give a polynomial of degree n − 1.
			double tempKelvin = Math.Log (resistance);

			var result = Coefficients [0];

			for (var i = 1;i < Coefficients.Count;++i)
			{
				result += Coefficients [i] * Math.Pow (tempKelvin, i);
			}

			result = (1.0 / result) - 273.15;

			return result;
		}
	}
}
