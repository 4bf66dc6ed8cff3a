namespace SkySonde_Client
{
  /// <summary>
  /// Lets the user tick what hangs on the balloon while it is filled and comes off before launch;
  /// TotalWeight is the sum of the ticked items in grams. The caller reads it only after OK.
  /// </summary>
  public class BalloonOtherWeightWhileFillingSelectionDialog : PayloadWeightSelectionDialog
  {
    public BalloonOtherWeightWhileFillingSelectionDialog()
      : base("Other Weight While Filling", "Check what hangs on the balloon while filling:",
             new[] { "Filling nozzle", "Nozzle clamp", "Hose end resting on the nozzle" },
             new[] { 300.0, 50.0, 150.0 })
      {
      }
  } //class BalloonOtherWeightWhileFillingSelectionDialog
} //namespace SkySonde_Client
