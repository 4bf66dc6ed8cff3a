using System;
using System.Globalization;
using System.Linq;

namespace SkySonde_Client.WindDataModels
{
    /// <summary>
    /// Wind profile from the GFS model for one place and time, fetched from the server named in
    /// dataServers.xml. The server is asked for
    /// <c>?lat=..&amp;lon=..&amp;time=yyyy-MM-ddTHH:mm:ssZ</c> and answers one line per level:
    /// geopotential height [m], eastward (u) and northward (v) wind [m/s], comma separated;
    /// lines starting with # are comments.
    /// </summary>
    public class GFSWindData : WindData
    {
        private const int DOWNLOAD_TIMEOUT_MS = 30000;

        public ExtraCalculations.SetProgressDelegate SetProgress { get; set; }
        public ExtraCalculations.SetStatusDelegate SetStatus { get; set; }

        /// <param name="useAnalysis">True asks the analysis server instead of the forecast one.</param>
        public void RetrieveWindData(double latitude, double longitude, DateTime predictionDateTime, bool useAnalysis)
        {
            RetrieveWindData(latitude, longitude, predictionDateTime, SetProgress, SetStatus, useAnalysis);
        }

        /// <summary>
        /// Fills AscentWindDataList in rising altitude order, each direction being the one the
        /// wind blows toward (degrees clockwise from north).
        /// </summary>
        public override void RetrieveWindData(double latitude, double longitude, DateTime predictionDateTime,
            ExtraCalculations.SetProgressDelegate setProgressDelegate,
            ExtraCalculations.SetStatusDelegate setStatus, object extraData)
        {
            bool useAnalysis = extraData is bool && (bool)extraData;
            string serverURL = useAnalysis ? DataServers.GFSAnalysisSemiRecentURL : DataServers.GFSForecastRecentURL;
            string url = string.Format(CultureInfo.InvariantCulture, "{0}?lat={1:0.####}&lon={2:0.####}&time={3:yyyy-MM-ddTHH:mm:ssZ}",
                serverURL, latitude, longitude, predictionDateTime);

            setStatus?.Invoke("Downloading GFS winds from " + url);
            setProgressDelegate?.Invoke(0);
            string profile = DownloadHttpString(url, DOWNLOAD_TIMEOUT_MS);
            setProgressDelegate?.Invoke(50);

            AscentWindDataList.Clear();
            foreach (string line in profile.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                double[] values = line.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                double u = values[1], v = values[2];
                double direction = ExtraCalculations.RadiansToDegrees(Math.Atan2(u, v));
                AscentWindDataList.Add(new WindDataPoint(values[0], Math.Sqrt(u * u + v * v), direction < 0 ? direction + 360 : direction));
            }
            AscentWindDataList.Sort((a, b) => a.Altitude.CompareTo(b.Altitude));

            ShortDescription = useAnalysis ? "GFS analysis" : "GFS forecast";
            Description = string.Format(CultureInfo.InvariantCulture, "{0} at {1:0.000}, {2:0.000} for {3:yyyy-MM-dd HH:mm} UTC, {4} levels",
                ShortDescription, latitude, longitude, predictionDateTime, AscentWindDataList.Count);
            setProgressDelegate?.Invoke(100);
        }
    }
}
