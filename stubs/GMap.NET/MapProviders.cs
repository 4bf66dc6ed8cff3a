// Stand-in for the GMap.NET map control, which is not available here: no tiles, no network.

namespace GMap.NET.MapProviders
{
    /// <summary>
    /// Providers are names only: the control paints no tiles whichever one is selected.
    /// </summary>
    public abstract class GMapProvider
    {
    }

    public class GoogleMapProvider : GMapProvider
    {
        public static readonly GoogleMapProvider Instance = new GoogleMapProvider();
        private GoogleMapProvider() { }
    }

    public class GoogleTerrainMapProvider : GMapProvider
    {
        public static readonly GoogleTerrainMapProvider Instance = new GoogleTerrainMapProvider();
        private GoogleTerrainMapProvider() { }
    }

    public class BingMapProvider : GMapProvider
    {
        public static readonly BingMapProvider Instance = new BingMapProvider();
        private BingMapProvider() { }
    }

    public class BingSatelliteMapProvider : GMapProvider
    {
        public static readonly BingSatelliteMapProvider Instance = new BingSatelliteMapProvider();
        private BingSatelliteMapProvider() { }
    }

    public class BingHybridMapProvider : GMapProvider
    {
        public static readonly BingHybridMapProvider Instance = new BingHybridMapProvider();
        private BingHybridMapProvider() { }
    }

    public class OpenStreetMapProvider : GMapProvider
    {
        public static readonly OpenStreetMapProvider Instance = new OpenStreetMapProvider();
        private OpenStreetMapProvider() { }
    }
}
