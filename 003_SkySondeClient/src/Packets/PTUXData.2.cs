/*
 * Derives meteorological values from one decoded PTU(X) sample per call to Calculations, which
 * carries the previous valid sample's pressure, temperature, humidity, altitude, mixing ratio and
 * column water forward so that each call adds one layer. A call seeds those carried values on
 * first use, optionally corrects temperature for solar radiation, then computes altitude,
 * frostpoint, mixing ratio, potential temperature, column water and an ascent rate over a sliding
 * window. The carried values advance only when altitude, mixing ratio and column water are all
 * numbers. The two frostpoint lookup tables are static, so all instances share them once built.
 * ClearData resets the sensor fields to NaN.
 */
namespace SkySonde_Client.Packets
{
    public class PTUXData : InstrumentData
    {
        public double Frostpoint { get; private set; }
        public double Altitude { get; private set; }
        public double Theta { get; private set; }
        public double AscentRate { get; private set; }
        public double WaterVaporMixingRatio { get; private set; }
        public double TotalColumnWaterGas { get; private set; }
        public double TotalColumnWaterLiquid { get; private set; }

        /// <summary>
        /// Values from the last sample that passed the validity check at the end of Calculations;
        /// they are the lower boundary of the next layer.
        /// </summary>
        private double previousRadiosondePressure;
        private double previousTemperature;
        private double previousHumidity;
        private double previousGeopotAltitude;
        /// <summary>
        /// Recent altitude/time pairs for the ascent rate, capped at
        /// ASCENT_RATE_CALCULATION_INTERVAL entries.
        /// </summary>
        private readonly System.Collections.Generic.List<AltTime> ptuxAltTimeList = new System.Collections.Generic.List<AltTime>();
        private double previousWVMR;
        private double previousTotalColumnWaterGas;
        private iMetSolarRadiationTemperatureCorrection solarRadTempCorr;
        /// <summary>
        /// When true, Calculations replaces the caller's pressure and altitude with this sample's
        /// own pressure and computed altitude.
        /// </summary>
        private readonly bool isRadiosondePressAltDataSource;
        private const int ASCENT_RATE_CALCULATION_INTERVAL = 30;

        /// <summary>
        /// Inverse curves with vapour pressure as x and temperature as y, so interpolating a
        /// pressure yields the temperature at which saturation equals it.
        /// </summary>
        static MathNet.Numerics.Interpolation.Algorithms.LinearSplineInterpolation psatIceFromFPTInterpolation;
        static MathNet.Numerics.Interpolation.Algorithms.LinearSplineInterpolation psatLiquidFromFPTInterpolation;

        public PTUXData(PacketProcessor.PressureAltitudeDataSource dataSource)
        {
            try
            {
                // Initialize the class variables.
                TotalColumnWaterGas = 0;
                TotalColumnWaterLiquid = 0;
                PacketDataAlreadyOutput = false;
                PacketDataInitialized = false;
                PacketCalcsInitialized = false;
                solarRadTempCorr = new iMetSolarRadiationTemperatureCorrection();

                isRadiosondePressAltDataSource = false;
                if (PacketProcessor.PressureAltitudeDataSource.radiosonde == dataSource)
                    isRadiosondePressAltDataSource = true;
            }
            catch (System.Exception e) {
                ErrorStatusHandler.ReportError("Error initializing PTUXData class: " + e.Message);
            }
        }

        /// <summary>
        /// This method should only be called after the ParsePacket method is used to fill in the PTU(X) data.
        /// </summary>
        /// <returns>False if no valid calculation was done.</returns>
        public bool Calculations(
            double latestPressure,
            double latestAltitude,
            double lastKnownGoodLatitude,
            double lastKnownGoodLongitude,
            bool inFlightMode,
            bool inAscent,
            bool stationPTUInitialized)
        {
            // First calculation
            if (!PacketCalcsInitialized)
            {
                // The first call makes latestAltitude the base of the altitude integration, so it
                // must be a number.
                if (double.IsNaN(latestAltitude))
                    throw new System.Exception("Invalid altitude initialization for radiosonde geopot altitude calc");

                // Seeding with the current sample makes the first layer empty: log(P/P) is 0, so
                // CalculateGeoPotAltitude returns exactly latestAltitude.
                previousRadiosondePressure = Pressure;
                previousTemperature = Temperature;
                previousHumidity = Humidity;
                previousGeopotAltitude = latestAltitude;
                previousTotalColumnWaterGas = 0;
            }

            if (Properties.Settings.Default.applySolarRadiationCorrection && stationPTUInitialized)
            {
                // The correction needs an altitude, so one is computed with the uncorrected
                // temperature first.
                CalculateGeoPotAltitude(
                   previousRadiosondePressure,
                   previousTemperature,
                   previousHumidity,
                   previousGeopotAltitude);

                Temperature =
                    solarRadTempCorr.GetSolarRadiationCorrectedTemperature(
                        Altitude,
                        RawTemperature,
                        Properties.Settings.Default.stationTemperature,
                        lastKnownGoodLatitude,
                        lastKnownGoodLongitude,
                        DateTimeUTC);
            }

            // Computed again because the virtual temperature depends on Temperature, which the
            // correction above may have changed.
            CalculateGeoPotAltitude(
                     previousRadiosondePressure,
                     previousTemperature,
                     previousHumidity,
                     previousGeopotAltitude);

            if (isRadiosondePressAltDataSource)
            {
                // Returning here leaves the carried values and PacketCalcsInitialized untouched,
                // so the next sample integrates from the last good one.
                if (double.IsNaN(Pressure))
                    return false;

                latestPressure = Pressure;
                latestAltitude = Altitude;
            }

            CalculateIMetFrostpoint();
            CalculateWaterVaporMixingRatio(latestPressure);
            // On the first call the layer's mean mixing ratio then uses only the current value.
            if (!PacketCalcsInitialized)
                previousWVMR = WaterVaporMixingRatio;

            CalculateTheta(latestPressure);
            // Column water accumulates only while ascending in flight; otherwise the running total
            // is held.
            if (inFlightMode && inAscent)
                CalculateTotalColumnWater(previousGeopotAltitude, previousTotalColumnWaterGas, previousRadiosondePressure, previousTemperature, previousWVMR);
            else
            {
                TotalColumnWaterGas = previousTotalColumnWaterGas;
                // 1000 mmol/mol * 18.016 g/mol / 22400 cc/mol
                TotalColumnWaterLiquid = TotalColumnWaterGas * 1000.0 * 18.016 / 22400.0;
            }
            AltTime tmp;
            tmp.alt = Altitude;
            tmp.time = DateTimeUTC;
            ptuxAltTimeList.Add(tmp);
            if (ptuxAltTimeList.Count >= 2)
            {
                // With at most 30 entries, the rate spans up to 29 intervals: 30 samples one
                // second apart rising 145 m give 145 / 29 = 5 m/s.
                if (ptuxAltTimeList.Count > ASCENT_RATE_CALCULATION_INTERVAL)
                    ptuxAltTimeList.RemoveAt(0);

                AltTime first = ptuxAltTimeList[0];
                AltTime last = ptuxAltTimeList[ptuxAltTimeList.Count - 1];
                System.TimeSpan timeSpan = last.time - first.time;
                AscentRate = (last.alt - first.alt) / timeSpan.TotalSeconds;
            }
            // A NaN in any of these would poison every later layer, so such samples are not
            // carried forward.
            if (!double.IsNaN(Altitude) && !double.IsNaN(WaterVaporMixingRatio) && !double.IsNaN(TotalColumnWaterGas))
            {
                previousRadiosondePressure = Pressure;
                previousTemperature = Temperature;
                previousHumidity = Humidity;
                previousGeopotAltitude = Altitude;
                previousWVMR = WaterVaporMixingRatio;
                previousTotalColumnWaterGas = TotalColumnWaterGas;
                PacketCalcsInitialized = true;
            }
            // True even if frostpoint or theta came out NaN; only a NaN radiosonde pressure
            // returns false.
            return true;
        }

        public void CalculateIMetFrostpoint()
        {
            // Stays NaN when the temperature is not above absolute zero, including when it is NaN,
            // since any comparison with NaN is false.
            Frostpoint = double.NaN;

            // uses T(deg C) + 273.15 > 0 form using relative humidity vs. percent humidity
            // www.drtengeneering.com/uploads/Clausius-Clapeyron_vapour_pressure_approximation_and_inversion.pdf
            if (Temperature + 273.15 > 0)
            {
                // Actual vapour pressure is saturation over liquid water scaled by relative
                // humidity, so 50% humidity gives half the saturation value.
                double psat_sample = ExtraCalculations.VaporPressLiquid(Temperature) * Humidity / 100;   // Humidity in percent, from PTU(X) packet

                // Built once on first use: -100 to 40 °C in 0.25 steps gives 561 points; 0.25 is
                // exact in binary, so the loop reaches 40 without drift.
                if (psatIceFromFPTInterpolation == null)
                {
                    double minTemp = -100;
                    double maxTemp = 40;
                    double step = 0.25;

                    System.Collections.Generic.List<double> temperatures = new System.Collections.Generic.List<double>();
                    System.Collections.Generic.List<double> psats = new System.Collections.Generic.List<double>();

                    while (minTemp <= maxTemp)
                    {
                        temperatures.Add(minTemp);
                        psats.Add(ExtraCalculations.VaporPressIce(minTemp));

                        minTemp += step;
                    }

                    psatIceFromFPTInterpolation = new MathNet.Numerics.Interpolation.Algorithms.LinearSplineInterpolation((System.Collections.Generic.IList<double>)psats, (System.Collections.Generic.IList<double>)temperatures);
                }

                if (psatLiquidFromFPTInterpolation == null)
                {
                    double minTemp = -100;
                    double maxTemp = 40;
                    double step = 0.25;

                    System.Collections.Generic.List<double> temperatures = new System.Collections.Generic.List<double>();
                    System.Collections.Generic.List<double> psats = new System.Collections.Generic.List<double>();

                    while (minTemp <= maxTemp)
                    {
                        temperatures.Add(minTemp);
                        psats.Add(ExtraCalculations.VaporPressLiquid(minTemp));

                        minTemp += step;
                    }

                    psatLiquidFromFPTInterpolation = new MathNet.Numerics.Interpolation.Algorithms.LinearSplineInterpolation((System.Collections.Generic.IList<double>)psats, (System.Collections.Generic.IList<double>)temperatures);
                }

                // The ice curve is tried first; a result at or above 0 °C is replaced by the
                // liquid-water curve, which gives the dewpoint instead.
                Frostpoint = psatIceFromFPTInterpolation.Interpolate(psat_sample);

                if (Frostpoint >= 0)
                    Frostpoint = psatLiquidFromFPTInterpolation.Interpolate(psat_sample);
            }
        }

        /// <summary>
        /// Poisson equation with the result in kelvin: 0 °C at 500 hPa gives 273.15 × 2^(2/7) ≈
        /// 333.0 K; a pressure that is not positive, or NaN, gives NaN.
        /// </summary>
        public void CalculateTheta(double pressure)
        {
            double tmp = double.NaN;
            if (pressure > 0)
            {
                double Rcp = 2.0 / 7.0;   // R/Cp for dry air.
                tmp = (Temperature + 273.15) * System.Math.Pow((1000.0 / pressure), Rcp);
            }
            Theta = tmp;
        }

        /// <summary>
        /// Hypsometric equation using the mean virtual temperature of the layer: 1000 to 900 hPa
        /// with 280 K mean gives 29.27 × ln(1.111) × 280 ≈ 864 m added to the previous altitude.
        /// </summary>
        public void CalculateGeoPotAltitude(double previousPressure, double previousTemperature, double previousHumidity, double previousGeoPotAltitude)
        {
            if (previousPressure > 0 && Pressure > 0)
            {
                double avgTempVirtual = (ExtraCalculations.VirtualTemp(previousPressure, previousTemperature, previousHumidity) + ExtraCalculations.VirtualTemp(Pressure, Temperature, Humidity)) / 2.0;
                double g = 9.80665;
                double Rd = 287.05;
                Altitude = previousGeoPotAltitude + (Rd / g) * System.Math.Log(previousPressure / Pressure) * avgTempVirtual;
            }
            else
                Altitude = double.NaN;
        }

        /// <summary>
        /// The ratio e / (p − e) scaled to parts per million; 10 hPa vapour in 1000 hPa gives about
        /// 10101.
        /// </summary>
        public void CalculateWaterVaporMixingRatio(double pressure)
        {
            WaterVaporMixingRatio = double.NaN;
            if (Temperature + 273.15 > 0)
            {
                double psat_liquid = ExtraCalculations.VaporPressLiquid(Temperature);
                double e = (Humidity / 100) * psat_liquid;
                WaterVaporMixingRatio = e / (pressure - e) * 1e6;
            }
        }

        // mmol/cm2
        public void CalculateTotalColumnWater(double previousiMetAltitude, double previousTotalColumnWaterGas, double previousPressure, double previousTemperature, double previousWVMR)
        {
            // The layer's contribution uses the means of pressure, mixing ratio and temperature
            // across its two ends, scaled to standard conditions by To and Po.
            double dz = Altitude - previousiMetAltitude;    // cm
            double To = 273.15;    // K
            double Po = 1013.25;   // hPa

            double totalCol = (To / Po) * ((Pressure + previousPressure) / 2.0) * ((WaterVaporMixingRatio + previousWVMR) / 2.0) / (((Temperature + previousTemperature) / 2.0) + To) * dz / 1e6;   // mol/cm2

            // add new layer to total column water
            TotalColumnWaterGas = totalCol + previousTotalColumnWaterGas;

            // 1000 mmol/mol * 18.016 g/mol / 22400 cc/mol
            TotalColumnWaterLiquid = TotalColumnWaterGas * 1000.0 * 18.016 / 22400.0;
        }

        /// <summary>
        /// MemberwiseClone copies fields by value, so the copy shares the ascent-rate list and the
        /// solar correction object with this instance.
        /// </summary>
        public PTUXData ShallowCopy()
        {
            return (PTUXData)MemberwiseClone();
        }

        /// <summary>
        /// A value type, so adding tmp to the list stores a copy.
        /// </summary>
        struct AltTime
        {
            public double alt;
            public System.DateTime time;
        }

        #region PTUX Packet

        /// <summary>
        /// Pressure alone has a public setter; the other sensor values can only change inside this
        /// class.
        /// </summary>
        public double Pressure { get { return pressure; } set { pressure = value; } }
        public double RawTemperature
        {
            get { return rawTemperature; }
        }
        /// <summary>
        /// Set only by the solar correction in Calculations; otherwise it holds the decoded value.
        /// </summary>
        public double Temperature { get { return temperature; } private set { temperature = value; } }
        public double Humidity { get { return humidity; } }
        public double BatteryVoltage { get { return batteryVoltage; } }
        public double InternalTemperature { get { return internalTemperature; } }
        public double PressureSensorTemperature { get { return pressureSensorTemperature; } }
        public double HumiditySensorTemperature { get { return humiditySensorTemperature; } }

        double pressure, rawTemperature, temperature, humidity, batteryVoltage, internalTemperature, pressureSensorTemperature, humiditySensorTemperature;

        // The PTU(X) frame decode (ParsePacket and its field offsets) moved to RadiosondeParsingLibrary.IMet1Parser.

        public void ClearData()
        {
            // Pressure
            pressure = double.NaN;

            // Pressure -> (T, H, T2)
            rawTemperature = double.NaN;
            // NaN marks missing data so that the positivity and range checks in the calculation
            // methods fail and their results become NaN.
            temperature = double.NaN;
            humidity = double.NaN;
            batteryVoltage = double.NaN;
            internalTemperature = double.NaN;
            pressureSensorTemperature = double.NaN;
            humiditySensorTemperature = double.NaN;
        }
        #endregion PTUX Packet
    }
}
