namespace SkySonde_Client
{
  /// <summary>
  /// One balloon configuration of balloonConfigurationDefaults.xml. The values are kept as the
  /// text of the file and copied into the balloon tab's fields as they are. The object is the
  /// combo box item, so ToString gives the configuration name.
  /// </summary>
  public class DefaultConfiguration
  {
    public string Name { get; set; }
    public string BalloonType { get; set; }
    // the weights are in grams
    public string BalloonWeight { get; set; }
    public string OtherWeightWhileFilling { get; set; }
    public string PayloadWeight { get; set; }
    public string PayoffWeight { get; set; }
    // percent
    public string LiftPercentage { get; set; }
    // metres
    public string UnwinderLength { get; set; }
    public string ParachuteType { get; set; }

    public override string ToString()
      {
      return Name;
      }
  } //class DefaultConfiguration
} //namespace SkySonde_Client
