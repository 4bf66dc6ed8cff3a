namespace SkySonde_Client
{
  /// <summary>
  /// Works out the weight to hang on the filling nozzle so that the balloon, once it just lifts
  /// that weight, holds the gas for the chosen lift percentage.
  ///
  /// The lift percentage is the ratio of the net upward force to the weight force of what flies:
  /// the balloon, the payload and the gas inside the balloon. With V the gas volume, rhoAir and
  /// rhoGas the densities of the surrounding air and of the fill gas, M = balloon + payload and f
  /// the lift percentage / 100:
  ///   net upward force = V * rhoAir - V * rhoGas - M      (buoyancy less every weight)
  ///   f = (V * rhoAir - V * rhoGas - M) / (M + V * rhoGas)
  /// so V = M * (1 + f) / (rhoAir - rhoGas * (1 + f)).
  /// While filling, the gas carries the balloon, the other weight hanging on it while filling and
  /// the payoff weight, and the balloon just lifts them when
  ///   V * (rhoAir - rhoGas) = balloon + other weight while filling + payoff weight.
  /// </summary>
  public static class PayoffWeightCalculator
  {
    public enum FillGasType
    {
      Helium,
      Hydrogen
    }

    // Densities at 0 deg C and 1013.25 hPa, in g/m^3.
    private const double DryAirDensitySTP = 1292.2;
    private const double HeliumDensitySTP = 178.6;
    private const double HydrogenDensitySTP = 89.88;
    private const double TemperatureSTP_K = 273.15;
    private const double PressureSTP_hPa = 1013.25;
    // 1 - (molar mass of water / molar mass of dry air): water vapour lightens the air by this
    // fraction of its partial pressure.
    private const double VapourLightening = 0.378;

    /// <summary>
    /// Weights in grams, lift in percent, pressure in hPa, temperature in deg C, humidity in
    /// percent; returns grams. The fill gas is taken at the station's pressure and temperature.
    /// Latitude and altitude only set the local gravity, which scales every force above alike, so
    /// they do not change a result given as a mass.
    /// </summary>
    public static double CalculatePayoffMass(FillGasType fillGasType,
                                             double balloonWeight,
                                             double otherWeightWhileFilling,
                                             double payloadWeight,
                                             double liftPercentage,
                                             double stationLatitude,
                                             double stationAltitude,
                                             double stationPressure,
                                             double stationTemperature,
                                             double stationHumidity)
      {
      double temperature_K = stationTemperature + 273.15;
      double vapourPressure = stationHumidity / 100.0 * ExtraCalculations.VaporPressLiquid(stationTemperature);

      double airDensity = DryAirDensitySTP * (TemperatureSTP_K / temperature_K) *
                          ((stationPressure - VapourLightening * vapourPressure) / PressureSTP_hPa);

      double gasDensitySTP = (fillGasType == FillGasType.Hydrogen) ? HydrogenDensitySTP : HeliumDensitySTP;
      double gasDensity = gasDensitySTP * (TemperatureSTP_K / temperature_K) * (stationPressure / PressureSTP_hPa);

      double liftFactor = 1.0 + liftPercentage / 100.0;
      double flyingWeight = balloonWeight + payloadWeight;

      // m^3
      double gasVolume = flyingWeight * liftFactor / (airDensity - gasDensity * liftFactor);
      double grossLift = gasVolume * (airDensity - gasDensity);

      return grossLift - balloonWeight - otherWeightWhileFilling;
      }
  } //class PayoffWeightCalculator
} //namespace SkySonde_Client
