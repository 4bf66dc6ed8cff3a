namespace SkySonde_Client
{
  /// <summary>
  /// One solution of ozonesondeSolutionDefaults.xml. The object itself is the combo box item, so
  /// ToString gives the name shown in the list; the description is what the dialog stores.
  /// </summary>
  public class OzonesondeSolutionInfo
  {
    public string name = "";
    public string description = "";

    public override string ToString()
      {
      return name;
      }
  } //class OzonesondeSolutionInfo
} //namespace SkySonde_Client
