// Stand-in for the GMap.NET map control, which is not available here: no tiles, no network.
using System;

namespace GMap.NET
{
    public struct PointLatLng
    {
        public double Lat;
        public double Lng;

        public PointLatLng(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }
    }

    /// <summary>
    /// A latitude/longitude box: Top and Bottom are latitudes, Left and Right longitudes.
    /// </summary>
    public struct RectLatLng
    {
        public double Left;
        public double Top;
        public double Right;
        public double Bottom;

        public static RectLatLng FromLTRB(double leftLng, double topLat, double rightLng, double bottomLat)
        {
            RectLatLng rect;
            rect.Left = leftLng;
            rect.Top = topLat;
            rect.Right = rightLng;
            rect.Bottom = bottomLat;
            return rect;
        }
    }

    /// <summary>
    /// Kept only so the tile mode can be set; nothing is ever loaded.
    /// </summary>
    public enum AccessMode
    {
        ServerAndCache,
        CacheOnly
    }

    public enum MouseWheelZoomType
    {
        /// <summary>
        /// The point under the mouse becomes the new centre, then the zoom steps by one.
        /// </summary>
        MousePositionAndCenter
    }

    /// <summary>
    /// Holds the tile access mode, which has no effect here.
    /// </summary>
    public class MapManager
    {
        public AccessMode Mode { get; set; } = AccessMode.ServerAndCache;
    }
}
