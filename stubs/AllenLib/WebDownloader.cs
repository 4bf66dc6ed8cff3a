// Stand-in for the outside AllenLib library, which cannot be had here: only the web download
// that the wind data models call, a plain HTTP GET.
using System.IO;
using System.Net;

namespace AllenLib
{
    public static class WebDownloader
    {
        /// <summary>
        /// The body of the answer to a GET of url, as text; throws on an error status or when no
        /// answer comes within timeoutMS milliseconds.
        /// </summary>
        public static string DownloadHTTPString(string url, int timeoutMS)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = timeoutMS;
            request.ReadWriteTimeout = timeoutMS;
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
