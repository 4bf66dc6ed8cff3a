/*
 * Predicts a balloon's ground track and landing point by stepping through altitude with
 * interpolated winds and rise rates. Radiosonde winds arrive through UpdateAscentWindDataFromSSC,
 * and GFS winds are fetched on a BackgroundWorker started by
 * StartDownloadingGFSWindsToUseForPrediction; each path raises a volatile changed flag. When a
 * flag is set, UpdateLandingPrediction merges both wind lists into u/v interpolators. It then
 * simulates the climb to the estimated ceiling and the fall to the landing altitude, using
 * rise-rate curves loaded from riseRateDefaults.xml in the constructor. Results are written under
 * predictionDataLockObj and read back through the two ThreadSafe getters, which give up after two
 * seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.ComponentModel;
using System.Threading;
using static SkySonde_Client.ExtraCalculations;
using SkySonde_Client.WindDataModels;

namespace SkySonde_Client
{
    /// <summary>
    /// This class loads GFS winds on a background worker and combines them with the radiosonde winds
    /// to estimate the landing position.
    /// </summary>
    public class LandingPointPredictor
    {
        /// <summary>
        /// Gives the caller its own copies of the ascent and descent tracks. The copies let the
        /// caller enumerate them while a later prediction replaces the stored lists.
        /// </summary>
        public bool GetPredictionDataListsThreadSafe(out List<(double lat, double lon, double elevation)> ascentList, out List<(double lat, double lon, double elevation)> descentList)
        {
            if (Monitor.TryEnter(predictionDataLockObj, 2000))
            {
                try
                {
                    // The tuples are value types, so copying the list copies every point.
                    ascentList = new List<(double lat, double lon, double elevation)>(PredictionPointAscentList);
                    descentList = new List<(double lat, double lon, double elevation)>(PredictionPointDescentList);
                }
                finally
                {
                    Monitor.Exit(predictionDataLockObj);
                }
                return true;
            }
            else
            {
                // On a lock timeout the caller gets empty lists and false, never null.
                ascentList = new List<(double lat, double lon, double elevation)>();
                descentList = new List<(double lat, double lon, double elevation)>();
                return false;
            }
        }

        /// <summary>
        /// Reads the turn point, landing point, time to landing and the share of radiosonde winds
        /// as one consistent set, taken under the same lock the prediction writes them under.
        /// </summary>
        public bool GetPredictionVariablesThreadSafe(out double turnLat, out double turnLon, out double landingLat, out double landingLon, out double timeToLanding, out float percentActualWinds)
        {
            if (Monitor.TryEnter(predictionDataLockObj, 2000))
            {
                try
                {
                    turnLat = predictedTurnLatitude;
                    turnLon = predictedTurnLongitude;
                    landingLat = predictedLandingLatitude;
                    landingLon = predictedLandingLongitude;
                    timeToLanding = predictedTimeToLanding;
                    percentActualWinds = percentageOfActualWindsUsedForPrediction;
                }
                finally
                {
                    Monitor.Exit(predictionDataLockObj);
                }
                return true;
            }
            else
            {
                // NaN in every output marks a lock timeout. A caller can also see NaN after a
                // successful read, for example the turn point when the last prediction started in
                // descent.
                turnLat = double.NaN;
                turnLon = double.NaN;
                landingLat = double.NaN;
                landingLon = double.NaN;
                timeToLanding = double.NaN;
                percentActualWinds = float.NaN;
                return false;
            }
        }

        /// <summary>
        /// Guards the prediction results, the two track lists and the winds percentage between the
        /// prediction code and the getters.
        /// </summary>
        private object predictionDataLockObj = new object();
        private double predictedTurnLatitude;
        private double predictedTurnLongitude;
        private double predictedLandingLatitude;
        private double predictedLandingLongitude;
        private double predictedTimeToLanding;
        /// <summary>
        /// Stays NaN until a wind merge has run with radiosonde or GFS data. The landing and time
        /// fields start at 0 until a prediction succeeds.
        /// </summary>
        private float percentageOfActualWindsUsedForPrediction = float.NaN;
        /// <summary>
        /// These lists are replaced with new instances on each prediction rather than cleared, and
        /// only while the prediction lock is held.
        /// </summary>
        private List<(double lat, double lon, double elevation)> PredictionPointAscentList;
        private List<(double lat, double lon, double elevation)> PredictionPointDescentList;
        /// <summary>
        /// Radiosonde winds, appended in strictly rising altitude order with gaps over 50 m. The
        /// merge depends on this ordering.
        /// </summary>
        private List<WindDataPoint> ascentWindDataSSC = new List<WindDataPoint>();
        /// <summary>
        /// GFS winds. The list object also serves as the monitor between the download thread and
        /// the merge.
        /// </summary>
        private List<WindDataPoint> ascentWindDataGFS = new List<WindDataPoint>();
        /// <summary>
        /// Starts true so the first prediction builds the interpolators. Both flags are volatile
        /// because the download thread sets the GFS flag while the prediction code reads and clears
        /// it.
        /// </summary>
        private volatile bool ascentWindDataSSCChanged = true;
        private volatile bool ascentWindDataGFSChanged = false;
        /// <summary>
        /// Ceiling and landing altitude bound the simulated flight and the altitude range counted
        /// for the winds percentage.
        /// </summary>
        private double estimatedBalloonCeiling;
        private double estimatedLandingAltitude;
        /// <summary>
        /// Hold the east-west and north-south style components of the merged winds keyed by
        /// altitude. They are rebuilt from scratch whenever either wind source changes.
        /// </summary>
        private UnsortedDoubleInterpolator uWindInterp = new UnsortedDoubleInterpolator();
        private UnsortedDoubleInterpolator vWindInterp = new UnsortedDoubleInterpolator();
        private BackgroundWorker gfsWorker = null;
        private Dictionary<string, RiseRateData> riseRateDefaults = null;
        /// <summary>
        /// Rise rate by altitude for the climb and the fall, filled once in the constructor.
        /// </summary>
        private SortedRunningDoubleInterpolator riseRateAscentInterp = null;
        private SortedRunningDoubleInterpolator riseRateDescentInterp = null;

        /// <summary>
        /// The rise-rate file is read here, so a missing or malformed riseRateDefaults.xml makes
        /// construction throw.
        /// </summary>
        public LandingPointPredictor(double balloonCeiling, double landingAltitude, string riseRateSet)
        {
            estimatedBalloonCeiling = balloonCeiling;
            estimatedLandingAltitude = landingAltitude;
            PredictionPointAscentList = new List<(double lat, double lon, double elevation)>();
            PredictionPointDescentList = new List<(double lat, double lon, double elevation)>();
            LoadRiseRateDefaults("riseRateDefaults.xml", out riseRateDefaults);
            riseRateAscentInterp = new SortedRunningDoubleInterpolator();
            riseRateDescentInterp = new SortedRunningDoubleInterpolator();
            // An unknown set name falls back to "Bursting Balloon, Fast" and reports an error.
            // That key must be in the file, or the indexer throws KeyNotFoundException.
            if (riseRateDefaults.ContainsKey(riseRateSet))
            {
                RiseRateData riseRateData = riseRateDefaults[riseRateSet];
                foreach (var rateData in riseRateData.AscentRiseRatePointList)
                {
                    riseRateAscentInterp.Add(rateData.Altitude, rateData.RiseRate);
                }
                foreach (var rateData in riseRateData.DescentRiseRatePointList)
                {
                    riseRateDescentInterp.Add(rateData.Altitude, rateData.RiseRate);
                }
            }
            else
            {
                RiseRateData riseRateData = riseRateDefaults["Bursting Balloon, Fast"];
                ErrorStatusHandler.ReportError("Could not find rise rate set: " + riseRateSet + ", defaulting to bursting balloon fast in landing predictor");
                foreach (var rateData in riseRateData.AscentRiseRatePointList)
                {
                    riseRateAscentInterp.Add(rateData.Altitude, rateData.RiseRate);
                }
                foreach (var rateData in riseRateData.DescentRiseRatePointList)
                {
                    riseRateDescentInterp.Add(rateData.Altitude, rateData.RiseRate);
                }
            }
            // The worker is created once and reused for every download request.
            gfsWorker = new BackgroundWorker();
            gfsWorker.DoWork += GFSWorkerThreadMethod;
            gfsWorker.ProgressChanged += GfsWorker_ProgressChanged;
            gfsWorker.WorkerReportsProgress = true;
            // NaN means no turn point until a prediction made during ascent fills it.
            predictedTurnLatitude = double.NaN;
            predictedTurnLongitude = double.NaN;
        }

        /// <summary>
        /// Builds a name-to-set dictionary from every riseRateSet element under riseRateDefaults.
        /// Each set needs name, ascentList and descentList children, or Element returns null and
        /// reading Value throws.
        /// </summary>
        private void LoadRiseRateDefaults(string filename, out Dictionary<string, RiseRateData> riseRateDefaultsDict)
        {
            riseRateDefaultsDict = new Dictionary<string, RiseRateData>();
            XDocument xml = XDocument.Load(filename);
            var riseRateSetList = from riseRateSet in xml.Descendants("riseRateDefaults").Elements("riseRateSet")
                                  select new RiseRateData
                                  {
                                      Name = riseRateSet.Element("name").Value,
                                      AscentRiseRatePointList = XMLTextValueToRiseRateList(riseRateSet.Element("ascentList").Value),
                                      DescentRiseRatePointList = XMLTextValueToRiseRateList(riseRateSet.Element("descentList").Value)
                                  };
            // The LINQ query is lazy, so the parsing runs inside this loop. Two sets with the same
            // name make Dictionary.Add throw ArgumentException.
            foreach (var riseRateData in riseRateSetList)
            {
                riseRateDefaultsDict.Add(riseRateData.Name, riseRateData);
            }
        }

        /// <summary>
        /// Parses text holding one "altitude,riseRate" pair per line into points, keeping the order
        /// of the file. CR and LF both split lines, and blank lines are dropped.
        /// </summary>
        private List<RiseRatePoint> XMLTextValueToRiseRateList(string xmlTextValue)
        {
            List<RiseRatePoint> riseRatePointList = new List<RiseRatePoint>();
            char[] lineSplitChars = { '\r', '\n' };
            char[] commaSplitChars = { ',' };
            string[] linesArray = xmlTextValue.Split(lineSplitChars, StringSplitOptions.RemoveEmptyEntries);
            foreach (var point in linesArray)
            {
                string[] parts = point.Split(commaSplitChars);
                // Lines that do not split into exactly two fields are skipped. A field that is not
                // a number in the current culture makes double.Parse throw.
                if (parts.Length == 2)
                {
                    riseRatePointList.Add(new RiseRatePoint(double.Parse(parts[0]), double.Parse(parts[1])));
                }
            }
            return riseRatePointList;
        }

        private void GfsWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ErrorStatusHandler.ReportStatus(string.Format("GFS wind download progress: {0:d}%", e.ProgressPercentage));
        }

        /// <summary>
        /// The tuple becomes e.Argument in the worker. Calling this while a download is still
        /// running makes RunWorkerAsync throw InvalidOperationException.
        /// </summary>
        public void StartDownloadingGFSWindsToUseForPrediction(double latitude, double longitude, DateTime dateTimeUTC)
        {
            gfsWorker.RunWorkerAsync((latitude, longitude, dateTimeUTC));
        }

        /// <summary>
        /// Runs on the worker thread. It fetches GFS winds, then replaces the shared GFS list under
        /// its own monitor and sets the changed flag. Every exception is reported and swallowed, so
        /// a failed download leaves the previous GFS winds in place.
        /// </summary>
        private void GFSWorkerThreadMethod(object sender, DoWorkEventArgs e)
        {
            try
            {
                GFSWindData gfsWindObj = new GFSWindData();
                gfsWindObj.SetProgress = (p) =>
                {
                    gfsWorker.ReportProgress(p);
                };
                gfsWindObj.SetStatus = (s) =>
                {
                    ErrorStatusHandler.ReportStatus(s);
                };
                // Must unpack with the same tuple shape used in RunWorkerAsync, or the cast throws
                // InvalidCastException.
                var (latitude, longitude, dateTimeUTC) = ((double latitude, double longitude, DateTime dateTimeUTC))e.Argument;
                gfsWindObj.RetrieveWindData(latitude, longitude, dateTimeUTC, false);
                // An empty or missing result returns early, so the existing GFS list and flag stay
                // untouched.
                if (gfsWindObj.AscentWindDataList == null || gfsWindObj.AscentWindDataList.Count <= 0)
                {
                    ErrorStatusHandler.ReportError("Could not retrieve GFS winds for date/time [UTC]: " + dateTimeUTC.ToLongDateString()
                        + " " + dateTimeUTC.ToLongTimeString());
                    return;
                }
                // If the prediction code holds the list for more than a second, this download is
                // dropped with an error and is not retried.
                if (Monitor.TryEnter(ascentWindDataGFS, 1000))
                {
                    try
                    {
                        ascentWindDataGFS.Clear();
                        foreach (var wpt in gfsWindObj.AscentWindDataList)
                        {
                            // Each direction is turned by 180° before storage so that GFS points
                            // match the direction convention of the radiosonde points they are
                            // merged with. Values above 360 do no harm, since only cos and sin of
                            // the direction are used later.
                            ascentWindDataGFS.Add(new WindDataPoint(wpt.Altitude, wpt.WindSpeed, wpt.WindDirection + 180));
                        }
                        // Set while the monitor is held, so the prediction code cannot clear it
                        // between the list update and this line.
                        ascentWindDataGFSChanged = true;
                        ErrorStatusHandler.ReportStatus("Successfully downloaded GFS winds: " + gfsWindObj.Description);
                    }
                    finally
                    {
                        Monitor.Exit(ascentWindDataGFS);
                    }
                }
                else
                {
                    ErrorStatusHandler.ReportError("Could not acquire ascentWindDataGFS monitor in GFS download thread");
                }

            }
            catch (Exception ex)
            {
                // Exceptions from the download, the parsing or the progress callbacks all end
                // here, and the worker completes normally.
                ErrorStatusHandler.ReportError("Error in GFS winds download thread: " + ex.ToString());
            }
        }

        /// <summary>
        /// Records a radiosonde wind sample for use as an ascent wind layer. Out-of-range input is
        /// ignored silently rather than reported.
        /// </summary>
        public void UpdateAscentWindDataFromSSC(double altitudeMeters, double windSpeedMPS, double windDirectionDeg)
        {
            // The limits reject NaN and absurd readings. Directions from -720 to 720 are accepted
            // because they are only used through cos and sin.
            if (double.IsNaN(altitudeMeters) || altitudeMeters < -500 || altitudeMeters > 100000)
            {
                return;
            }
            if (double.IsNaN(windSpeedMPS) || windSpeedMPS < 0 || windSpeedMPS > 200)
            {
                return;
            }
            if (double.IsNaN(windDirectionDeg) || windDirectionDeg < -720 || windDirectionDeg > 720)
            {
                return;
            }
            // New points must be strictly higher than the last one, so samples taken while the
            // altitude is falling or flat never enter the list.
            if (ascentWindDataSSC.Count > 0) // if we already have winds updated from the radiosonde
            {
                WindDataPoint lastPt = ascentWindDataSSC.Last();
                if (altitudeMeters > lastPt.Altitude) // check that the one we just added is actually higher in altitude than previous points
                {
                    // Example: if the last stored point is at 1000 m, a sample at 1040 m is
                    // dropped and one at 1060 m is stored.
                    if (Math.Abs(altitudeMeters - lastPt.Altitude) > 50) // only add a new point if the altitude changes
                    {
                        ascentWindDataSSC.Add(new WindDataPoint(altitudeMeters, windSpeedMPS, windDirectionDeg));
                        ascentWindDataSSCChanged = true;
                    }
                }

            }
            else // otherwise we just add the first point
            {
                // The first valid sample is stored at any altitude and becomes the floor for later
                // points.
                ascentWindDataSSC.Add(new WindDataPoint(altitudeMeters, windSpeedMPS, windDirectionDeg));
                ascentWindDataSSCChanged = true;
            }
        }

        /// <summary>
        /// Returns false for invalid input, too little wind data, a GFS or prediction lock timeout
        /// or an exception. The stored prediction is left unchanged in those cases.
        /// </summary>
        public bool UpdateLandingPrediction(double startingLat, double startingLon, double startingAltitude, bool inAscent)
        {
            try
            {
                // Input checks come first so that invalid positions return false before any shared
                // state is touched.
                if (double.IsNaN(startingLat) || startingLat < -90 || startingLat > 90)
                {
                    return false;
                }
                if (double.IsNaN(startingLon) || startingLon < -180 || startingLon > 180)
                {
                    return false;
                }
                if (double.IsNaN(startingAltitude) || startingAltitude < -500 || startingAltitude > 100000)
                {
                    return false;
                }
                // A position of exactly 0,0 is treated as no fix and rejected.
                if (startingLat == 0 && startingLon == 0)
                {
                    return false;
                }
                // The interpolators are only rebuilt when a source changed. Otherwise the last
                // merged winds are reused.
                if (ascentWindDataSSCChanged || ascentWindDataGFSChanged)
                {
                    // The interpolators are replaced before the lock attempt. If the lock then
                    // times out, the flags stay set, so the next call rebuilds them.
                    uWindInterp = new UnsortedDoubleInterpolator();
                    vWindInterp = new UnsortedDoubleInterpolator();
                    // Holds the GFS list so the download thread cannot rewrite it during the
                    // merge.
                    if (Monitor.TryEnter(ascentWindDataGFS, 1000))
                    {
                        try
                        {
                            // We now combine the SSC and GFS wind layer points into the uWindInterp and vWindInterp, 
                            // choosing the SSC points if they are in its altitude range
                            // and choosing the GFS point if the altitude range has moved past the next SSC point
                            if (ascentWindDataSSC.Count > 0 && ascentWindDataGFS.Count > 0)
                            {
                                // Merges the two altitude-sorted lists into one rising sequence,
                                // tagging each point with its source.
                                List<(WindDataPoint wpt, double altitude, string source)> winPtList = new List<(WindDataPoint wpt, double altitude, string source)>();
                                EnumeratorClamped<WindDataPoint> eSSC = new EnumeratorClamped<WindDataPoint>(ascentWindDataSSC);
                                EnumeratorClamped<WindDataPoint> eGFS = new EnumeratorClamped<WindDataPoint>(ascentWindDataGFS);
                                (WindDataPoint wpt, double altitude, string source) lastItem;
                                // The lower of the two first points starts the sequence. On equal
                                // altitudes the radiosonde point is used.
                                if (ascentWindDataSSC.First().Altitude <= ascentWindDataGFS.First().Altitude)
                                {
                                    lastItem = (ascentWindDataSSC.First(), ascentWindDataSSC.First().Altitude, "SSC");
                                    winPtList.Add(lastItem);
                                    eSSC.MoveNext();
                                }
                                else
                                {
                                    lastItem = (ascentWindDataGFS.First(), ascentWindDataGFS.First().Altitude, "GFS");
                                    winPtList.Add(lastItem);
                                    eGFS.MoveNext();
                                }
                                // Each pass takes the candidate closest above the last added
                                // altitude, whichever list it comes from. A list whose enumerator
                                // is past its end gets an offset of double.MaxValue, so the other
                                // list supplies the rest.
                                while (!eSSC.PastEnd || !eGFS.PastEnd)
                                {
                                    WindDataPoint ssc = eSSC.CurrentValue;
                                    WindDataPoint gfs = eGFS.CurrentValue;
                                    double sscOffset = ssc.Altitude - lastItem.altitude;
                                    if (eSSC.PastEnd)
                                    {
                                        sscOffset = double.MaxValue;
                                    }
                                    double gfsOffset = gfs.Altitude - lastItem.altitude;
                                    if (eGFS.PastEnd)
                                    {
                                        gfsOffset = double.MaxValue;
                                    }
                                    // Ties go to the radiosonde point.
                                    if (sscOffset <= gfsOffset && !eSSC.PastEnd)
                                    {
                                        // A radiosonde point at or below the last added altitude
                                        // is consumed without being added, which keeps the
                                        // sequence strictly rising.
                                        if (sscOffset > 0.0)
                                        {
                                            lastItem = (ssc, ssc.Altitude, "SSC");
                                            winPtList.Add(lastItem);
                                        }
                                        eSSC.MoveNext();
                                    }
                                    else if (!eGFS.PastEnd)
                                    {
                                        // Example: with the last added point SSC at 1000 m, a GFS
                                        // point at 1050 m (offset 50) is consumed but skipped. A
                                        // later GFS point at 1300 m is only reached after the SSC
                                        // point at 1200 m has been taken.
                                        if (lastItem.source == "SSC")
                                        {
                                            if (gfsOffset > 75) // if GFS altitude offset is small after SSC data appears we ignore it 
                                            {
                                                lastItem = (gfs, gfs.Altitude, "GFS");
                                                winPtList.Add(lastItem);
                                            }
                                        }
                                        else if (gfsOffset > 0.0)
                                        {
                                            lastItem = (gfs, gfs.Altitude, "GFS");
                                            winPtList.Add(lastItem);
                                        }
                                        eGFS.MoveNext();
                                    }
                                    // Keeps lastItem as the top of the merged sequence whether or
                                    // not this pass added a point.
                                    lastItem = winPtList.Last();
                                }
                                // The percentage is the share of the altitude between landing
                                // altitude and ceiling covered by radiosonde points. Each step is
                                // credited to the source of its upper point. Example: landing at 0
                                // with SSC at 500 and 1500 and GFS at 5000 gives 1500 of 5000, or
                                // 30%.
                                double lastAlt = estimatedLandingAltitude;
                                double balloonToGroundDistSSC = 0;
                                double balloonToGroundDistTotal = 0;
                                foreach (var windItem in winPtList)
                                {
                                    // Points outside the landing-to-ceiling range still feed the
                                    // interpolators but do not count toward the percentage.
                                    if (windItem.altitude >= estimatedLandingAltitude && windItem.altitude <= estimatedBalloonCeiling)
                                    {
                                        double altDiff = windItem.altitude - lastAlt;
                                        if (windItem.source == "SSC")
                                        {
                                            balloonToGroundDistSSC += altDiff;
                                        }
                                        balloonToGroundDistTotal += altDiff;
                                        lastAlt = windItem.altitude;
                                    }
                                    // Winds are stored as components and turned
                                    // back into speed and direction after interpolation. This way
                                    // 350° and 10° blend to 0° rather than 180°.
                                    uWindInterp.Add(windItem.wpt.Altitude, windItem.wpt.WindSpeed * Math.Cos(windItem.wpt.WindDirection * DEGREES_TO_RADIANS));
                                    vWindInterp.Add(windItem.wpt.Altitude, windItem.wpt.WindSpeed * Math.Sin(windItem.wpt.WindDirection * DEGREES_TO_RADIANS));
                                }
                                // If the prediction lock times out here, the percentage keeps its
                                // old value and the merge still completes.
                                if (Monitor.TryEnter(predictionDataLockObj, 2000))
                                {
                                    try
                                    {
                                        if (balloonToGroundDistTotal <= 0)
                                        {
                                            percentageOfActualWindsUsedForPrediction = 0;
                                        }
                                        else
                                        {
                                            percentageOfActualWindsUsedForPrediction = (float)(balloonToGroundDistSSC / balloonToGroundDistTotal * 100.0);
                                        }
                                    }
                                    finally
                                    {
                                        Monitor.Exit(predictionDataLockObj);
                                    }
                                }
                            }
                            else if (ascentWindDataSSC.Count > 0)
                            {
                                // With no GFS data, every radiosonde point is used and the
                                // percentage is 100.
                                foreach (var wpt in ascentWindDataSSC)
                                {
                                    uWindInterp.Add(wpt.Altitude, wpt.WindSpeed * Math.Cos(wpt.WindDirection * DEGREES_TO_RADIANS));
                                    vWindInterp.Add(wpt.Altitude, wpt.WindSpeed * Math.Sin(wpt.WindDirection * DEGREES_TO_RADIANS));
                                }
                                if (Monitor.TryEnter(predictionDataLockObj, 2000))
                                {
                                    try
                                    {
                                        percentageOfActualWindsUsedForPrediction = 100.0f;
                                    }
                                    finally
                                    {
                                        Monitor.Exit(predictionDataLockObj);
                                    }
                                }
                            }
                            else if (ascentWindDataGFS.Count > 0)
                            {
                                // With only GFS data, the percentage is 0. With neither source,
                                // the interpolators stay empty and the Count check below returns
                                // false.
                                foreach (var wpt in ascentWindDataGFS)
                                {
                                    uWindInterp.Add(wpt.Altitude, wpt.WindSpeed * Math.Cos(wpt.WindDirection * DEGREES_TO_RADIANS));
                                    vWindInterp.Add(wpt.Altitude, wpt.WindSpeed * Math.Sin(wpt.WindDirection * DEGREES_TO_RADIANS));
                                }
                                if (Monitor.TryEnter(predictionDataLockObj, 2000))
                                {
                                    try
                                    {
                                        percentageOfActualWindsUsedForPrediction = 0.0f;
                                    }
                                    finally
                                    {
                                        Monitor.Exit(predictionDataLockObj);
                                    }
                                }
                            }
                            // Reset inside the lock, so winds the download sets changed after it
                            // are merged on the next call.
                            ascentWindDataSSCChanged = false;
                            ascentWindDataGFSChanged = false;
                        }
                        finally
                        {
                            Monitor.Exit(ascentWindDataGFS);
                        }
                    }
                    else
                    {
                        // Returning without clearing the flags keeps the pending merge for the
                        // next call.
                        return false;
                    }
                }
                // At least two wind layers are needed to interpolate.
                if (uWindInterp.Count < 2)
                {
                    return false;
                }
                // The wind data must reach within 10000 m of the ceiling. Example: a 30000 m
                // ceiling with winds up to 18000 m leaves a 12000 m gap and returns false, while
                // winds up to 21000 m pass.
                if (estimatedBalloonCeiling - uWindInterp.MaxKey > 10000)
                {
                    return false;
                }
                // The whole simulation runs under the prediction lock, so readers see either the
                // previous result or the complete new one.
                if (Monitor.TryEnter(predictionDataLockObj, 2000))
                {
                    try
                    {
                        // Fresh lists replace the old ones, so copies already handed out by the
                        // getter are unaffected.
                        PredictionPointAscentList = new List<(double lat, double lon, double elevation)>();
                        PredictionPointDescentList = new List<(double lat, double lon, double elevation)>();
                        LatLon predLatLon = new LatLon() { latitude = startingLat, longitude = startingLon };
                        if (inAscent)
                        {
                            PredictionPointAscentList.Add((startingLat, startingLon, startingAltitude));
                        }
                        else
                        {
                            PredictionPointDescentList.Add((startingLat, startingLon, startingAltitude));
                        }
                        double accumulatedFlightTime = 0;
                        // The flight is simulated in 250 m altitude steps, each moving the
                        // position by the wind at the step's altitude for the time the step takes.
                        int altitudeChunkMeters = 250;
                        // The cast truncates, so 1234.9 m starts at 1234 and the first step is
                        // 1484.
                        int predictedAltitude = (int)startingAltitude;
                        bool currentlyAscending = inAscent;
                        bool timeToLandingDone = false;
                        while (!timeToLandingDone)
                        {
                            if (currentlyAscending)
                            {
                                predictedAltitude += altitudeChunkMeters;
                            }
                            else
                            {
                                predictedAltitude -= altitudeChunkMeters;
                            }
                            // The u/v components are turned back into a speed and a direction with
                            // Atan2, which gives -180° to 180°.
                            double u = uWindInterp.Interpolate(predictedAltitude, false);
                            double v = vWindInterp.Interpolate(predictedAltitude, false);
                            WindDataPoint predictedWindPoint = new WindDataPoint(predictedAltitude,
                                Math.Sqrt((u * u) + (v * v)), Math.Atan2(v, u) * RADIANS_TO_DEGREES);
                            double ascentDescent = double.NaN;
                            if (currentlyAscending)
                            {
                                ascentDescent = riseRateAscentInterp.Interpolate(predictedAltitude, false);
                            }
                            else
                            {
                                ascentDescent = riseRateDescentInterp.Interpolate(predictedAltitude, false);
                            }
                            // The step time is 250 divided by the absolute rise rate. Example: a
                            // rate of 5 gives 50 per step, and 10 m/s of wind over 50 gives a
                            // distance argument of 0.5 after the division by 1000.
                            double tInt = 1.0 / Math.Abs(ascentDescent) * altitudeChunkMeters;
                            accumulatedFlightTime = accumulatedFlightTime + tInt;
                            // chunk distance to go
                            predLatLon = DestinationGivenDistanceAndBearingFromStartLatLon(tInt * predictedWindPoint.WindSpeed / 1000.0,
                                predictedWindPoint.WindDirection + 180.0, predLatLon.latitude, predLatLon.longitude);
                            // A step whose position comes back NaN is left out of the track, but
                            // its time still counts and the loop continues.
                            if (!(double.IsNaN(predLatLon.latitude) || double.IsNaN(predLatLon.longitude)))
                            {
                                if (currentlyAscending)
                                {
                                    PredictionPointAscentList.Add((predLatLon.latitude, predLatLon.longitude, predictedAltitude));
                                }
                                else
                                {
                                    PredictionPointDescentList.Add((predLatLon.latitude, predLatLon.longitude, predictedAltitude));
                                }
                            }
                            // The turn happens at the first step at or above the ceiling. That
                            // step is recorded as ascent, and the next step begins the descent.
                            if (currentlyAscending && predictedAltitude >= estimatedBalloonCeiling)
                            {
                                currentlyAscending = false; // switch to descent
                            }
                            // The flight ends at the first descent step at or below the landing
                            // altitude, so the last point can lie up to 250 m below it.
                            if (!currentlyAscending && predictedAltitude <= estimatedLandingAltitude)
                            {
                                timeToLandingDone = true;
                            }
                        }
                        if (inAscent)
                        {
                            // The turn point is the first descent point, one step below the top.
                            // Example: starting at 1234 m with a 30000 m ceiling, the climb peaks
                            // at 30234 m and the turn point is at 29984 m.
                            var turnLatLon = PredictionPointDescentList.First();
                            predictedTurnLatitude = turnLatLon.lat;
                            predictedTurnLongitude = turnLatLon.lon;
                        }
                        else
                        {
                            predictedTurnLatitude = double.NaN;
                            predictedTurnLongitude = double.NaN;
                        }
                        var landLatLon = PredictionPointDescentList.Last();
                        predictedLandingLatitude = landLatLon.lat;
                        predictedLandingLongitude = landLatLon.lon;
                        // A start at or below the landing altitude reports 0 time, even though one
                        // descent step was simulated.
                        if (startingAltitude - estimatedLandingAltitude <= 0)
                        {
                            predictedTimeToLanding = 0;
                        }
                        else
                        {
                            predictedTimeToLanding = accumulatedFlightTime;
                        }
                    }
                    finally
                    {
                        Monitor.Exit(predictionDataLockObj);
                    }
                }
                else
                {
                    ErrorStatusHandler.ReportError("Could not acquire prediction data lock in UpdateLandingPrediction");
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorStatusHandler.ReportError("Landing prediction error: " + ex.ToString());
                return false;
            }
            return true;
        }
    }
}
