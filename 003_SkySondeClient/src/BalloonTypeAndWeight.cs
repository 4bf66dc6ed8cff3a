namespace SkySonde_Client
{
  /// <summary>
  /// One item of balloonTypesAndWeights.xml. The object is the balloon type combo box item, so
  /// ToString gives the type name.
  /// </summary>
  public class BalloonTypeAndWeight
  {
    public string Type { get; set; }
    // grams
    public double Weight { get; set; }

    public override string ToString()
      {
      return Type;
      }
  } //class BalloonTypeAndWeight
} //namespace SkySonde_Client
