namespace SkySonde_Client
{
  /// <summary>
  /// One station of stationDefaults.xml, read by ConfigForm.LoadXMLStationDefaults. A number the
  /// file leaves out keeps -99999, which the configuration dialog shows as an empty field.
  /// </summary>
  public class StationInfo
  {
    public string name = "";
    public string abbreviation = "";
    // degrees, north and east positive
    public double latitude = -99999;
    public double longitude = -99999;
    // metres
    public double altitude = -99999;
    // hPa
    public double pressure = -99999;
    // degrees C
    public double temperature = -99999;
    // percent relative humidity
    public double humidity = -99999;
    // metres
    public double landingAltitude = -99999;
  } //class StationInfo
} //namespace SkySonde_Client
