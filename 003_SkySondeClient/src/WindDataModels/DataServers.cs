/*
 * Reads named server URLs from dataServers.xml once, in the static constructor, and exposes five
 * of them as read-only static properties. The file is loaded from a relative path, so it resolves
 * against the process's current directory. Each required name must appear in a dataServer element,
 * or an exception is thrown. Because this happens in a static constructor, the first access to any
 * property fails with a TypeInitializationException wrapping that error.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace SkySonde_Client.WindDataModels
{
    public static class DataServers
    {
        /// <summary>
        /// Name and URL pair read from one dataServer element.
        /// </summary>
        private class DataServer
        {
            public string Name { get; set; }
            public string URL { get; set; }
        }

        static DataServers()
        {
            var serverXML = XDocument.Load("dataServers.xml");
            // Each dataServer element needs both a name and a url child. A missing child makes
            // Element return null, and reading .Value then throws. The query is deferred and runs
            // again for each lookup below.
            var servers =
                from server in serverXML.Descendants("dataServers").Elements("dataServer")
                select new DataServer
                {
                    Name = server.Element("name").Value,
                    URL = server.Element("url").Value
                };

            var configGFSForecastRecentGRIBServerURL =
                from p in servers
                where p.Name == "gfs forecast recent ncep grib http"
                select p.URL;
            // Names must match exactly, case included. When a name appears more than once, the
            // first element's URL wins.
            if (configGFSForecastRecentGRIBServerURL.Count() > 0)
                GFSForecastRecentGRIBURL = configGFSForecastRecentGRIBServerURL.FirstOrDefault();
            else
                throw new Exception("Could not find gfs forecast recent grib http server in xml file");

            var configGFSForecastRecentServerURL =
                from p in servers
                where p.Name == "gfs forecast recent"
                select p.URL;
            if (configGFSForecastRecentServerURL.Count() > 0)
                GFSForecastRecentURL = configGFSForecastRecentServerURL.FirstOrDefault();
            else
                throw new Exception("Could not find gfs forecast recent server in xml file");

            var configGFSAnalysisSemiRecentServerURL =
                from p in servers
                where p.Name == "gfs analysis semi recent"
                select p.URL;
            if (configGFSAnalysisSemiRecentServerURL.Count() > 0)
                GFSAnalysisSemiRecentURL = configGFSAnalysisSemiRecentServerURL.FirstOrDefault();
            else
                throw new Exception("Could not find gfs analysis semi recent server in xml file");

            var configGFSAnalysisHistoricalServerURL =
                from p in servers
                where p.Name == "gfs analysis historical"
                select p.URL;
            if (configGFSAnalysisHistoricalServerURL.Count() > 0)
                GFSAnalysisHistoricalURL = configGFSAnalysisHistoricalServerURL.FirstOrDefault();
            else
                throw new Exception("Could not find gfs analysis historical server in xml file");

            var configUWYOSoundingServerURL =
                from p in servers
                where p.Name == "uwyo radiosonde sounding"
                select p.URL;
            if (configUWYOSoundingServerURL.Count() > 0)
                UWYOSoundingDataURL = configUWYOSoundingServerURL.FirstOrDefault();
            else
                throw new Exception("Could not find uwyo radiosonde sounding server in xml file");
        }

        /// <summary>
        /// Set only by the static constructor.
        /// </summary>
        public static string GFSForecastRecentGRIBURL { get; private set; }
        public static string GFSForecastRecentURL { get; private set; }
        public static string GFSAnalysisSemiRecentURL { get; private set; }
        public static string GFSAnalysisHistoricalURL { get; private set; }
        public static string UWYOSoundingDataURL { get; private set; }
    }
}
