/*
 * Holds one pressure, temperature and humidity sample and derives altitude, frost point, water
 * vapor mixing ratio, potential temperature, ascent rate and column water from it.
 * ProcessMeasurements loads and range-checks the sample. Calculations then runs the derivations in
 * order, integrating altitude and column water against the previous accepted sample stored in
 * private fields. A rolling list of altitude and time pairs gives the ascent rate. Two static
 * interpolation tables, built on first use and shared by every instance, invert saturation vapor
 * pressure to get the frost point.
 */
using System;
using System.Collections.Generic;
using SkySonde_Client.Properties;
using System.Linq;
using MathNet.Numerics.Interpolation;
using RadiosondeParsingLibrary;

namespace SkySonde_Client.Packets
{
    public class PTUXData : InstrumentData
    {
        #region Types
        /// <summary>
        /// One entry of the ascent rate window.
        /// </summary>
        private struct AltTime
        {
            public double alt;
            public DateTime time;
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Previous accepted sample, used as the lower level of each altitude and column water
        /// step. It is updated only when altitude, mixing ratio and column water are all numbers.
        /// </summary>
        private double previousRadiosondePressure;
        private double previousTemperature;
        private double previousHumidity;
        private double previousGeopotAltitude;
        private double previousWVMR;
        private double previousTotalColumnWaterGas;
        /// <summary>
        /// Rolling window of at most ASCENT_RATE_CALCULATION_INTERVAL entries; each Calculations
        /// call that gets past the radiosonde pressure check appends one.
        /// </summary>
        private List<AltTime> ptuxAltTimeList = new List<AltTime>();
        private iMetSolarRadiationTemperatureCorrection solarRadTempCorr;
        /// <summary>
        /// When true, the sonde's own pressure and derived altitude replace the values passed to
        /// Calculations.
        /// </summary>
        private bool isRadiosondePressAltDataSource;
        #endregion

        #region Constants
        /// <summary>
        /// Window length counted in entries, not seconds. The rate spans whatever time separates
        /// the first and last entries.
        /// </summary>
        private const int ASCENT_RATE_CALCULATION_INTERVAL = 30;
        #endregion
        #region Private Static Fields
        /// <summary>
        /// Tables mapping saturation vapor pressure back to temperature. They are built once, on
        /// the first frost point calculation, and shared by all instances.
        /// </summary>
        private static IInterpolation psatIceFromFPTInterpolation;
        private static IInterpolation psatLiquidFromFPTInterpolation;
        #endregion
        #region Public Properties
        public double Frostpoint { get; private set; }
        public double Altitude { get; private set; }
        public double Theta { get; private set; }
        public double AscentRate { get; private set; }
        public double WaterVaporMixingRatio { get; private set; }
        public double TotalColumnWaterGas { get; private set; }
        public double TotalColumnWaterLiquid { get; private set; }
        #endregion
        /// <summary>
        /// Errors here are reported rather than thrown. In that case solarRadTempCorr and the data
        /// source flag keep their default values.
        /// </summary>
        public PTUXData(PacketProcessor.PressureAltitudeDataSource dataSource)
        {
            try
            {
                TotalColumnWaterGas = 0;
                TotalColumnWaterLiquid = 0;
                this.PacketDataAlreadyOutput = false;
                this.PacketDataInitialized = false;
                this.PacketCalcsInitialized = false;
                this.solarRadTempCorr = new iMetSolarRadiationTemperatureCorrection();
                isRadiosondePressAltDataSource = false;
                if (dataSource == PacketProcessor.PressureAltitudeDataSource.radiosonde)
                {
                    isRadiosondePressAltDataSource = true;
                }
            }
            catch (Exception e)
            {
                ErrorStatusHandler.ReportError("Error initializing PTUXData class: " + e.Message);
            }
        }

        #region Public Methods

        /// <summary>
        /// Returns false only when the radiosonde is the pressure source and its pressure is NaN.
        /// Every other path returns true, even if some results are NaN.
        /// </summary>
        public bool Calculations(double latestPressure, double latestAltitude, double lastKnownGoodLatitude, double lastKnownGoodLongitude, bool inFlightMode, bool inAscent, bool stationPTUInitialized)
        {
            // The first call seeds the previous sample from the current one, so the first altitude
            // step takes ln(1) and returns latestAltitude unchanged.
            if (this.PacketCalcsInitialized == false)
            {
                if (double.IsNaN(latestAltitude)) { throw new Exception("Invalid altitude initialization for radiosonde geopot altitude calc"); }

                previousRadiosondePressure = this.Pressure;
                previousTemperature = this.Temperature;
                previousHumidity = this.Humidity;
                previousGeopotAltitude = latestAltitude;
                previousTotalColumnWaterGas = 0d;
            }


            // Altitude is computed first with the uncorrected temperature to feed the correction,
            // then recomputed below with the corrected Temperature.
            if (Settings.Default.applySolarRadiationCorrection & stationPTUInitialized)
            {
                // altitude is needed for the solar radiation correction
                CalculateGeoPotAltitude(previousRadiosondePressure, previousTemperature, previousHumidity, previousGeopotAltitude);

                Temperature = solarRadTempCorr.GetSolarRadiationCorrectedTemperature(this.Altitude, this.RawTemperature, Settings.Default.stationTemperature,
                                                                                     lastKnownGoodLatitude, lastKnownGoodLongitude, DateTimeUTC);
            }

            CalculateGeoPotAltitude(previousRadiosondePressure, previousTemperature, previousHumidity, previousGeopotAltitude);

            // for 1163MRH-AXX
            if (this.isRadiosondePressAltDataSource)
            {
                // Exits before frost point, mixing ratio, ascent rate and the previous-sample
                // update are touched.
                if (double.IsNaN(Pressure))
                {
                    return false;
                }
                latestPressure = Pressure;
                latestAltitude = Altitude;
            }

            // Mixing ratio and theta use latestPressure. In radiosonde mode that is the sonde
            // pressure; otherwise it is the caller's value.
            CalculateIMetFrostpoint();
            CalculateWaterVaporMixingRatio(latestPressure);

            // On the first call the previous mixing ratio is the current one, so the first column
            // water layer uses the same ratio at both ends.
            if (PacketCalcsInitialized == false)
            {
                previousWVMR = this.WaterVaporMixingRatio;
            }

            CalculateTheta(latestPressure);  // depends on altitude     

            // Outside ascent in flight mode, the gas total is held and the liquid total is
            // recomputed from it.
            if (inFlightMode && inAscent)
            {
                CalculateTotalColumnWater(previousGeopotAltitude, previousTotalColumnWaterGas, previousRadiosondePressure, previousTemperature, previousWVMR);
            }
            else
            {
                TotalColumnWaterGas = previousTotalColumnWaterGas;
                TotalColumnWaterLiquid = TotalColumnWaterGas * 1000 * 18.016 / 22400;    // 18.016 g/mol (water molar mass), 22.4 l/mol is volume of _gas_; 1000 = 1/density of water (1000kg/m3)
            }

            AltTime altTime;
            altTime.alt = this.Altitude;
            altTime.time = DateTimeUTC;
            ptuxAltTimeList.Add(altTime);
            // Once the list exceeds 30 entries the oldest is dropped, so the rate spans up to 30
            // samples. Example: 30 samples spanning 29 s with a rise of 145 m give 5 m/s. Equal
            // first and last timestamps divide by zero seconds, which in double arithmetic yields
            // infinity or NaN rather than an exception.
            if (ptuxAltTimeList.Count() >= 2)
            {
                if (ptuxAltTimeList.Count > ASCENT_RATE_CALCULATION_INTERVAL)
                {
                    ptuxAltTimeList.RemoveAt(0);
                }
                AltTime firstAltTime = ptuxAltTimeList[0];
                AltTime lastAltTime = ptuxAltTimeList[ptuxAltTimeList.Count - 1];
                TimeSpan timeSpan = lastAltTime.time - firstAltTime.time;

                AscentRate = (lastAltTime.alt - firstAltTime.alt) / timeSpan.TotalSeconds;
            }

            // A sample with any NaN result is not kept, so the next call integrates from the last
            // good sample instead.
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
            return true;
        }

        /// <summary>
        /// Frostpoint stays NaN when Temperature is NaN or at or below absolute zero, because the
        /// comparison fails in both cases.
        /// </summary>
        public void CalculateIMetFrostpoint()
        {
            Frostpoint = double.NaN;

            if (Temperature + 273.15 > 0)
            {
                //solve for frost point such that psat of calculated frost point when multiplied by relative humidity fraction is equal
                //to the actual vapor pressure of the atmosphere (psat(t) x RH/100 = actual vapor pressure)
                double vp = ExtraCalculations.VaporPressLiquid(Temperature) * Humidity / 100;
                if (psatIceFromFPTInterpolation == null)
                {

                    // The grid runs from -100 to 40 in steps of 0.25, giving 561 points. 0.25 is
                    // exact in binary, so the loop reaches 40 without drift.
                    double temp = -100;
                    const double TMAX = 40;
                    const double INCR = 0.25;
                    List<double> temps = new List<double>();
                    List<double> psats = new List<double>();
                    while (temp <= TMAX)
                    {
                        temps.Add(temp);
                        psats.Add(ExtraCalculations.VaporPressIce(temp));
                        temp += INCR;
                    }
                    // Pressures are the x values and temperatures the y values, which inverts the
                    // saturation curve.
                    psatIceFromFPTInterpolation = MathNet.Numerics.Interpolate.Linear(psats, temps);
                }
                if (psatLiquidFromFPTInterpolation == null)
                {
                    double temp = -100;
                    const double TMAX = 40;
                    const double INCR = 0.25;
                    List<double> temps = new List<double>();
                    List<double> psats = new List<double>();
                    while (temp <= TMAX)
                    {
                        temps.Add(temp);
                        psats.Add(ExtraCalculations.VaporPressLiquid(temp));
                        temp += INCR;
                    }
                    psatLiquidFromFPTInterpolation = MathNet.Numerics.Interpolate.Linear(psats, temps);
                }

                Frostpoint = psatIceFromFPTInterpolation.Interpolate(vp);
                // An ice-table result at or above 0 is replaced by the liquid-water result for the
                // same vapor pressure.
                if (Frostpoint >= 0)
                {
                    Frostpoint = psatLiquidFromFPTInterpolation.Interpolate(vp);
                }
            }
        }

        public void CalculateTheta(double pressure)
        {
            double theta = Double.NaN;

            if (pressure > 0)
            {
                // Potential temperature relative to 1000, with exponent 2/7. A NaN or non-positive
                // pressure leaves it NaN. Example: Temperature 26.85 at pressure 500 gives 300 *
                // 2^(2/7) ≈ 365.7.
                theta = (Temperature + 273.15) * Math.Pow(1000.0 / pressure, 2.0 / 7.0);
            }

            Theta = theta;
        }

        public void CalculateGeoPotAltitude(double previousPressure, double previousTemperature, double previousHumidity, double previousGeoPotAltitude)
        {
            // Hypsometric step up from the previous level, using the mean virtual temperature of
            // both levels. Example: going from 1000 to 900 with a mean of 280 adds 287.05 /
            // 9.80665 * ln(1000/900) * 280 ≈ 863.5. A non-positive or NaN pressure at either level
            // gives NaN.
            if (previousPressure > 0 && Pressure > 0)
            {
                double avgVirtTemp = (ExtraCalculations.VirtualTemp(previousPressure, previousTemperature, previousHumidity) + ExtraCalculations.VirtualTemp(Pressure, Temperature, Humidity)) / 2;
                double g0 = 9.80665;
                Altitude = previousGeoPotAltitude + 287.05 / g0 * Math.Log(previousPressure / Pressure) * avgVirtTemp;
            }
            else
            {
                Altitude = double.NaN;
            }
        }

        public void CalculateWaterVaporMixingRatio(double pressure)
        {
            WaterVaporMixingRatio = double.NaN;
            if (Temperature + 273.15 > 0)
            {
                double vp = ExtraCalculations.VaporPressLiquid(Temperature);
                double ppwv = ((Humidity) / 100) * vp;
                // Example: a vapor partial pressure of 10 at a pressure of 1000 gives 10 / 990 *
                // 1000000 ≈ 10101.
                WaterVaporMixingRatio = ppwv / (pressure - ppwv) * 1000000;
            }
        }

        /// <summary>
        /// Trapezoid step over the layer above the previous accepted sample. It uses the layer's
        /// mean pressure, mean mixing ratio and mean Kelvin temperature, scaled by the standard
        /// temperature and pressure. A descent between samples gives a negative deltaZ and lowers
        /// the total.
        /// </summary>
        public void CalculateTotalColumnWater(double previousiMetAltitude, double previousTotalColumnWaterGas, double previousPressure, double previousTemperature, double previousWVMR)
        {
            double deltaZ = Altitude - previousiMetAltitude; // delta Z, change in altitude in meters between calculations
            double temp0C = 273.15; //Temperature offset of Celcius scale in Kelvins
            double pressure0C = 1013.25; //Pressure of normal atmosphere in mb

            double tcwc = temp0C / pressure0C // (standard temp over standard pressure) 
                * (Pressure + previousPressure) / 2.0
                * (WaterVaporMixingRatio + previousWVMR) / 2.0  // mixing ratio E-6
                / ((Temperature + previousTemperature) / 2.0 + temp0C)  // temperatures in Kelvins
                * deltaZ / 1000000.0; // scale back from E-6

            TotalColumnWaterGas = tcwc + previousTotalColumnWaterGas;
            TotalColumnWaterLiquid = TotalColumnWaterGas * 1000 * 18.016 / 22400;    // 18.016 g/mol (water molar mass), 22.4 l/mol is volume of _gas_; 1000 = 1/density of water (1000kg/m3)
        }

        /// <summary>
        /// MemberwiseClone copies field values, so the copy shares the ascent rate list and the
        /// solar correction object with the original. Its numbers and previous-sample state are its
        /// own.
        /// </summary>
        public PTUXData ShallowCopy()
        {
            return (PTUXData)this.MemberwiseClone();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The public setter lets outside code replace the pressure used by the altitude, theta and
        /// column water calculations.
        /// </summary>
        public double Pressure { get { return pressure; } set { pressure = value; } }

        /// <summary>
        /// Holds the range-checked value from ProcessMeasurements. Temperature may later be
        /// replaced by the solar-corrected value, while this one stays unchanged.
        /// </summary>
        public double RawTemperature { get { return rawTemperature; } }
        public double Temperature { get { return temperature; } private set { temperature = value; } }

        public double Humidity { get { return humidity; } }
        public double BatteryVoltage { get { return batteryVoltage; } }
        public double InternalTemperature { get { return internalTemperature; } }
        public double PressureSensorTemperature { get { return pressureSensorTemperature; } }
        public double HumiditySensorTemperature { get { return humiditySensorTemperature; } }

        #endregion
        #region Packet Parsing Instance Variables

        double pressure;
        double rawTemperature;
        double temperature;
        double humidity;
        double batteryVoltage;
        double internalTemperature;
        double pressureSensorTemperature;
        double humiditySensorTemperature;
        #endregion
        #region Packet Parsing
        public bool ProcessMeasurements(DateTime dateTime, PTUMeasurements ptuMeasurements)
        {
            // Checked before ClearData, so a rejected packet leaves the previous sample and the
            // flags untouched.
            if (ptuMeasurements.Pressure <= 0.0)
            {
                ErrorStatusHandler.ReportStatus("Bad ptu pressure value, skipping packet");
                return false;
            }

            this.ClearData();

            pressure = ptuMeasurements.Pressure;
            temperature = ptuMeasurements.Temperature;

            // Out-of-range temperatures become NaN, which later makes the frost point and mixing
            // ratio NaN too.
            if (temperature < -150 || temperature > 150)
            {
                temperature = double.NaN;
            }

            if (pressure > 700 && temperature < -80) // Sometimes 1163M-HSB sends -115 at 751 mbar, cap it at approximately tropopause
            {
                temperature = double.NaN;
            }

            // Copied after both filters, so the raw value also carries the NaN substitutions.
            rawTemperature = temperature;
            humidity = ptuMeasurements.Humidity;
            batteryVoltage = ptuMeasurements.BatteryVoltage;
            internalTemperature = ptuMeasurements.InternalTemperature;
            pressureSensorTemperature = ptuMeasurements.PressureSensorTemperature;
            humiditySensorTemperature = ptuMeasurements.HumiditySensorTemperature;

            PacketDataAlreadyOutput = false;
            PacketDataInitialized = true;
            DateTimeUTC = dateTime;

            return true;
        }


        public void ClearData()
        {
            this.pressure = double.NaN;
            this.rawTemperature = double.NaN;
            this.temperature = double.NaN;
            this.humidity = double.NaN;
            this.batteryVoltage = double.NaN;
            this.internalTemperature = double.NaN;
            this.pressureSensorTemperature = double.NaN;
            this.humiditySensorTemperature = double.NaN;
        }
        #endregion
    }
}
