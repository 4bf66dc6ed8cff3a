using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics.Statistics;

namespace SkySonde_Client
{
	//this class is used to calculate the wind speed and wind direction based on the current location and the previous location
	//it will use values from the GPS coordinates and datetimes to calculate this
	public class WindCalculator
	{
		/// <summary>
		/// These stay NaN until a second usable fix arrives; invalid fixes leave the last values in
		/// place.
		/// </summary>
		public double WindSpeed { get; private set; }
		public double WindDirection { get; private set; }
		public double HeadingFromLaunch { get; private set; }

		/// <summary>
		/// Decided once in the constructor from the station latitude; every later fix takes the
		/// same branch.
		/// </summary>
		private bool isSouthPole = false;

		/// <summary>
		/// Sliding window: only the last 30 displacement samples are averaged.
		/// </summary>
		private const int WIND_CALCULATION_INTERVAL = 30;

		/// <summary>
		/// In meters; used for the pole-centered projection.
		/// </summary>
		public const double EARTH_RADIUS = 6.3568E6;

		private double stationLat;
		private double stationLon;

		private double previousLat = Double.NaN;
		private double previousLon = Double.NaN;

		private double previousMetersEast = Double.NaN;
		private double previousMetersNorth = Double.NaN;

		private double stationMetersEast = Double.NaN;
		private double stationMetersNorth = Double.NaN;

		private DateTime previousDateTime = DateTime.MinValue;
		private LinkedList<double> uList = new LinkedList<double> ();
		private LinkedList<double> vList = new LinkedList<double> ();
		private LinkedList<double> timeDeltaList = new LinkedList<double> ();

		public WindCalculator(double stationLat, double stationLon)
		{
			//save the lat, lon of the station, used to compute the heading from launch
			this.stationLat = stationLat;
			this.stationLon = stationLon;

			WindSpeed = Double.NaN;
			WindDirection = Double.NaN;
			HeadingFromLaunch = Double.NaN;

			// At or south of -80, positions go onto a flat plane centered on the pole, using
			// surface distance from the pole with longitude as the angle. For example, a latitude
			// of -85 is 5 degrees, about 554.7 km from the pole.
			if (stationLat <= -80)
			{
				isSouthPole = true;

				double normalizedStationLon = NormalizeAngleDegrees (stationLon);
				double poleDegreeDistance = Math.Abs (-90 - stationLat);
				double poleDistance = (Math.PI * 2.0 * EARTH_RADIUS * (poleDegreeDistance / 360.0));
				stationMetersEast = (poleDistance) * Math.Sin (normalizedStationLon * (Math.PI / 180));
				stationMetersNorth = (poleDistance) * Math.Cos (normalizedStationLon * (Math.PI / 180));
			}
		}

		/// <summary>
		/// Samples currently in the window, from 0 to WIND_CALCULATION_INTERVAL.
		/// </summary>
		public int CurrentBufferSize
		{
			get
			{
				return uList.Count;
			}
		}

		//this method will be called when we have new gps coordinates and a new datetime, and the new wind will be calculated
		//if the wind is calculated, the values will be updated at the bottom, so we don't clear our values
		public void UpdateWinds(double lat, double lon, DateTime dateTime)
		{
			//check validity of data. If the values are invalid, return and don't change the wind values
			if (Double.IsNaN (lat) || lat > 90.0 || lat < -90.0)
			{
				return;
			}
			else if (Double.IsNaN (lon) || lon > 180.0 || lon < -180.0)
			{
				return;
			}

			if (isSouthPole)
			{
				UpdateSouthPoleWinds (lat, lon, dateTime);
			}
			else
			{
				UpdateRegularWinds (lat, lon, dateTime);
			}
		}

		private void UpdateRegularWinds(double lat, double lon, DateTime dateTime)
		{
			if (Double.IsNaN (previousLat) || Double.IsNaN (previousLon) || previousDateTime == DateTime.MinValue)
			{
				previousLat = lat;
				previousLon = lon;
				previousDateTime = dateTime;
				return;
			}

			double bearing = ExtraCalculations.BearingBetweenLatLonPoints (previousLat, previousLon, lat, lon);
			double metersMoved = ExtraCalculations.DistanceBetweenLatLonPoints (previousLat, previousLon, lat, lon) * 1000.0;
			double secondsElapsed = (dateTime - previousDateTime).TotalSeconds;

			// Tiny or backwards steps are dropped without moving the stored position, so slow
			// drift accumulates until it crosses the threshold.
			if (metersMoved < 1.0 || secondsElapsed < 0.1)
			{
				return;
			}

			//update current velocity list
			uList.AddLast (metersMoved * Math.Sin (bearing * (Math.PI / 180)));
			vList.AddLast (metersMoved * Math.Cos (bearing * (Math.PI / 180)));
			timeDeltaList.AddLast (secondsElapsed);

			// All three lists grow and shrink together, so they always hold the same count.
			if (uList.Count > WIND_CALCULATION_INTERVAL)
			{
				uList.RemoveFirst ();
			}
			if (vList.Count > WIND_CALCULATION_INTERVAL)
			{
				vList.RemoveFirst ();
			}
			if (timeDeltaList.Count > WIND_CALCULATION_INTERVAL)
			{
				timeDeltaList.RemoveFirst ();
			}

			//the lists have the same number of points, now they can be averaged and their average velocities used to find the wind speed
			var averageU = uList.Mean ();
			var averageV = vList.Mean ();
			var averageTimeDelta = timeDeltaList.Mean ();
			WindSpeed = Math.Sqrt (averageU * averageU + averageV * averageV) / averageTimeDelta;
			// Adding 180 turns the direction of travel into the direction the wind blows from;
			// drifting east (90) gives 270.
			WindDirection = NormalizeAngleDegrees ((Math.Atan2 (averageU, averageV) * (180.0 / Math.PI)) + 180.0);

			HeadingFromLaunch = ExtraCalculations.BearingBetweenLatLonPoints (stationLat, stationLon, lat, lon);

			// Time and position advance together, so a dropped fix leaves both where they were.
			previousLat = lat;
			previousLon = lon;
			previousDateTime = dateTime;
		}

		//specific handling for South Pole wind calcs
		private void UpdateSouthPoleWinds(double lat, double lon, DateTime dateTime)
		{
			//project the position onto a plane centered on the pole
			double normalizedLongitude = NormalizeAngleDegrees (lon);
			double poleDegreeDistance = Math.Abs (-90 - lat);

			double poleDistance = (Math.PI * 2.0 * EARTH_RADIUS * (poleDegreeDistance / 360.0));
			double metersEast = (poleDistance) * Math.Sin (normalizedLongitude * (Math.PI / 180));
			double metersNorth = (poleDistance) * Math.Cos (normalizedLongitude * (Math.PI / 180));


			if (Double.IsNaN (previousMetersEast) || Double.IsNaN (previousMetersNorth) || previousDateTime == DateTime.MinValue)
			{
				previousMetersEast = metersEast;
				previousMetersNorth = metersNorth;
				previousDateTime = dateTime;
				return;
			}

			// Unlike the regular branch, there is no distance threshold; a fix less than 0.1 s
			// after the last one is dropped, so the mean interval never falls to zero.
			double xMoved = metersEast - previousMetersEast;
			double yMoved = metersNorth - previousMetersNorth;
			double secondsElapsed = (dateTime - previousDateTime).TotalSeconds;
			if (secondsElapsed < 0.1)
			{
				return;
			}

			//update current velocity list
			uList.AddLast (xMoved);
			vList.AddLast (yMoved);
			timeDeltaList.AddLast (secondsElapsed);

			if (uList.Count > WIND_CALCULATION_INTERVAL)
			{
				uList.RemoveFirst ();
			}
			if (vList.Count > WIND_CALCULATION_INTERVAL)
			{
				vList.RemoveFirst ();
			}
			if (timeDeltaList.Count > WIND_CALCULATION_INTERVAL)
			{
				timeDeltaList.RemoveFirst ();
			}

			//the lists have the same number of points, now they can be averaged and their average velocities used to find the wind speed
			var averageU = uList.Mean ();
			var averageV = vList.Mean ();
			var averageTimeDelta = timeDeltaList.Mean ();
			WindSpeed = Math.Sqrt (averageU * averageU + averageV * averageV) / averageTimeDelta;
			WindDirection = NormalizeAngleDegrees ((Math.Atan2 (averageU, averageV) * (180.0 / Math.PI)) + 180.0);

			// Measured in the pole-centered grid rather than as a compass bearing, and with no 180
			// added, since this is the direction of travel from the station.
			HeadingFromLaunch = NormalizeAngleDegrees (((Math.Atan2 (metersEast - stationMetersEast, metersNorth - stationMetersNorth) * 180.0 / Math.PI)));

			previousMetersEast = metersEast;
			previousMetersNorth = metersNorth;
			previousDateTime = dateTime;
		}

		/// <summary>
		/// Maps into [0, 360). C# % keeps the sign of the dividend, so -90 stays -90 and becomes
		/// 270; 725 gives 5. NaN stays NaN.
		/// </summary>
		public static double NormalizeAngleDegrees(double angle)
		{
			var modded = angle % 360.0;

			if (modded < 0.0)
			{
				modded += 360.0;
			}

			return modded;
		}
	}
}
