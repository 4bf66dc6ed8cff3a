using System;
using System.Collections.Generic;

namespace SkySonde_Client.WindDataModels
{
    /// <summary>
    /// This model is intended to shelter the user of a particular wind data retrieval extension
    /// from any knowledge of the underlying data structure.
    /// </summary>
    public class WindDataPoint
    {
        public double Altitude { get; set; }

        public double WindSpeed { get; set; }

        public double WindDirection { get; set; }

        public double Temperature { get; set; }

        public double Humidity { get; set; }

        public double O3MR { get; set; }

        /// <summary>
        /// Every reading starts as NaN to mark it unset. NaN never equals anything, itself
        /// included, so test it with double.IsNaN.
        /// </summary>
        public WindDataPoint()
        {
            Altitude = double.NaN;
            WindSpeed = double.NaN;
            WindDirection = double.NaN;
            Temperature = Double.NaN;
            Humidity = Double.NaN;
            O3MR = Double.NaN;
        }

        /// <summary>
        /// For wind-only profiles; temperature, humidity and ozone stay NaN until assigned.
        /// </summary>
        public WindDataPoint(double altitude, double windSpeed, double windDirection)
        {
            Altitude = altitude;
            WindSpeed = windSpeed;
            WindDirection = windDirection;
            Temperature = Double.NaN;
            Humidity = Double.NaN;
            O3MR = Double.NaN;
        }
    }

    /// <summary>
    /// This abstract wrapper class is intended to shelter the user of a
    /// particular wind data retrieval extension from any knowledge of the
    /// underlying structure/choices of class or data fields.
    /// Such implementations need to be able to RetrieveWindData(), and return
    /// data in the AscentWindDataList.
    /// </summary>
    public abstract class WindData
    {
        public WindData()
        {
            // Starts empty, not null, so callers can enumerate it before RetrieveWindData runs.
            AscentWindDataList = new List<WindDataPoint>();
        }
        public string Description { get; protected set; }

        public string ShortDescription { get; protected set; }

        /// <summary>
        /// Protected setter: outside code can change the list's contents but not replace it.
        /// </summary>
        public List<WindDataPoint> AscentWindDataList { get; protected set; }

        /*the passing of the extraData object is unconventional in a cleaner
         * world; however a really simple way of allowing user-driven options
         * to be made available per implementation, particularly for the
         * selection of a combologram for inversion when the radiosonde doesn't
         * transmit it's own wind data, for example
         */
        public abstract void RetrieveWindData(double latitude, double longitude, DateTime predictionDateTime,
            ExtraCalculations.SetProgressDelegate setProgressDelegate,
            ExtraCalculations.SetStatusDelegate setStatus, object extraData);

        /// <summary>
        /// timeoutMS is in milliseconds and is passed straight to the shared downloader.
        /// </summary>
        protected string DownloadHttpString(string url, int timeoutMS)
        {
            return AllenLib.WebDownloader.DownloadHTTPString(url, timeoutMS);
        }
    }
}
