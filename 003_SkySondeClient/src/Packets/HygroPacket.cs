/*
 * Decodes a 30-byte hygrometer XDATA record, supplied as hex text read most significant byte
 * first, into frost-coverage, sunlight, ADC, heater, pressure, temperature and battery readings,
 * scaling the tenths-encoded values and converting the optics-block thermistor count while
 * parsing. Derived quantities come from later calls that share state through fields:
 * CalculateFrostpointTemperature must run before CalculateMixingRatios and
 * CalculateRelativeHumidity, which read its result, while CalculateTheta and
 * CalculateGeoPotAltitude use the decoded pressure. CalculateTotalColumnWater adds one layer to a
 * running total that the caller passes on from the previous packet. Saturation vapour pressure and
 * virtual temperature come from DefaultPacket.
 */
using System;

using MathNet.Numerics.LinearAlgebra.Double;
using SkySonde_Client.Properties;

namespace SkySonde_Client.Packets
{
    public class HygroPacket : XDATAPacket
    {

        #region Constants
        //hygro packet sizes
        private const int HYGRO_SIZE = 30;

        // Hygro data fields
        private const int FROST_COVERAGE_OFFSET = 6;
        /// <summary>
        /// Offsets and sizes count bytes; the constructor doubles them to index into the hex text.
        /// </summary>
        private const int FROST_COVERAGE_SIZE = 2;

        private const int FILTERED_FROST_COVERAGE_OFFSET = 8;
        private const int FILTERED_FROST_COVERAGE_SIZE = 2;

        private const int AMBIENT_SUNLIGHT_OFFSET = 10;
        private const int AMBIENT_SUNLIGHT_SIZE = 2;

        private const int LOW_SUNLIGHT_OFFSET = 12;
        private const int LOW_SUNLIGHT_SIZE = 2;

        private const int FROSTPOINT_ADC_OFFSET = 14;
        private const int FROSTPOINT_ADC_SIZE = 2;

        private const int OPTICS_BLOCK_TEMPERATURE_OFFSET = 16;
        private const int OPTICS_BLOCK_TEMPERATURE_SIZE = 2;

        private const int OPTICS_BLOCK_HEAT_OFFSET = 18;
        private const int OPTICS_BLOCK_HEAT_SIZE = 2;

        private const int MIRROR_HEAT_OFFSET = 20;
        private const int MIRROR_HEAT_SIZE = 2;

        private const int PRESSURE_OFFSET = 22;
        private const int PRESSURE_SIZE = 2;

        private const int PRESSURE_SENSOR_TEMPERATURE_OFFSET = 24;
        private const int PRESSURE_SENSOR_TEMPERATURE_SIZE = 2;

        private const int AVR_AVERAGE_FROSTPOINT_OFFSET = 26;
        private const int AVR_AVERAGE_FROSTPOINT_SIZE = 1;

        private const int BATTERY_VOLTAGE_OFFSET = 27;
        private const int BATTERY_VOLTAGE_SIZE = 1;
        #endregion

        // Data fields
        private int frostCoverage;
        private int filteredFrostCoverage;
        private int ambientSunlight;
        private int lowSunlight;
        private int frostpointADC;
        private double opticsBlockTemperature;
        private int opticsBlockHeat;
        private int mirrorHeat;
        /// <summary>
        /// Holds the record pressure after scaling; CalculateMixingRatios treats it as the
        /// Intersema pressure, and CalculateTheta and CalculateGeoPotAltitude use it as the current
        /// pressure.
        /// </summary>
        private double pressure;
        private double pressureSensorTemperature;
        private int avrAverageFrostpoint;
        private double batteryVoltage;
        /// <summary>
        /// Stays 0 until CalculateFrostpointTemperature runs, in which case the liquid-water
        /// branches are taken.
        /// </summary>
        private double frostpointTemperature;
        private double waterVaporMixingRatioFromIntersemaPressure;
        private double waterVaporMixingRatioFromIMetPressure;
        private double waterVaporMixingRatioFromGPSPressure;
        private double theta;
        /// <summary>
        /// Not decoded from the record; written by CalculateGeoPotAltitude or the setter.
        /// </summary>
        private double altitude;
        private double totalColumnWaterGas;
        private double totalColumnWaterLiquid;
        private double relativeHumidity;

        #region Properties
        public int FrostCoverage
        {
            get { return frostCoverage; }
        }

        public int FilteredFrostCoverage
        {
            get { return filteredFrostCoverage; }
        }

        public int AmbientSunlight
        {
            get { return ambientSunlight; }
        }

        public int LowSunlight
        {
            get { return lowSunlight; }
        }

        public int FrostpointADC
        {
            get { return frostpointADC; }
        }

        public double OpticsBlockTemperature
        {
            get { return opticsBlockTemperature; }
        }

        public int OpticsBlockHeat
        {
            get { return opticsBlockHeat; }
        }

        public int MirrorHeat
        {
            get { return mirrorHeat; }
        }

        public double Pressure
        {
            get { return pressure; }
        }

        public double PressureSensorTemperature
        {
            get { return pressureSensorTemperature; }
        }

        public int AVRAverageFrostpoint
        {
            get { return avrAverageFrostpoint; }
        }

        public double BatteryVoltage
        {
            get { return batteryVoltage; }
        }

        public double FrostpointTemperature
        {
            get { return frostpointTemperature; }
        }

        public double WaterVaporMixingRatioFromIntersemaPressure
        {
            get { return waterVaporMixingRatioFromIntersemaPressure; }
        }

        public double WaterVaporMixingRatioFromIMetPressure
        {
            get { return waterVaporMixingRatioFromIMetPressure; }
        }

        public double WaterVaporMixingRatioFromGPSPressure
        {
            get { return waterVaporMixingRatioFromGPSPressure; }
        }

        public double Theta
        {
            get { return theta; }
        }

        public double Altitude
        {
            get { return altitude; }
            set { altitude = value; }
        }

        public double TotalColumnWaterGas
        {
            get { return totalColumnWaterGas; }
            set { totalColumnWaterGas = value; }
        }

        public double TotalColumnWaterLiquid
        {
            get { return totalColumnWaterLiquid; }
            set { totalColumnWaterLiquid = value; }
        }

        public double RelativeHumidity
        {
            get { return relativeHumidity; }
        }
        #endregion

        #region Constructors
        public HygroPacket()
            : base("")
        {
        }

        public HygroPacket(string inputPacket)
            : base(inputPacket)
        {
            // make sure this is an hygro packet of proper length
            int size = HYGRO_SIZE * 2;

            // start parsing the packet
            if (inputPacket.Length == size)
            {
                // check the length of the XDATA packet
                int xdataLength = (2*IntFromMSBHexString(inputPacket.Substring(XDATA_NUM_BYTES_OFFSET * 2, XDATA_NUM_BYTES_SIZE * 2))) + 10;
                
                // The byte at offset 2 gives the XDATA payload length; doubling it and adding 10
                // must match the 60-character text, so only a count of 25 (hex 19) is accepted,
                // and any mismatch leaves every reading at 0.
                if (inputPacket.Length == xdataLength)
                {
                    // Frost Coverage
                    frostCoverage = IntFromMSBHexString(inputPacket.Substring(FROST_COVERAGE_OFFSET * 2, FROST_COVERAGE_SIZE * 2));

                    // Filtered Frost Coverage
                    filteredFrostCoverage = IntFromMSBHexString(inputPacket.Substring(FILTERED_FROST_COVERAGE_OFFSET * 2, FILTERED_FROST_COVERAGE_SIZE * 2));

                    // Ambient Sunlight
                    ambientSunlight = IntFromMSBHexString(inputPacket.Substring(AMBIENT_SUNLIGHT_OFFSET * 2, AMBIENT_SUNLIGHT_SIZE * 2));

                    // Low Sunlight
                    lowSunlight = IntFromMSBHexString(inputPacket.Substring(LOW_SUNLIGHT_OFFSET * 2, LOW_SUNLIGHT_SIZE * 2));

                    // Frostpoint ADC
                    frostpointADC = IntFromMSBHexString(inputPacket.Substring(FROSTPOINT_ADC_OFFSET * 2, FROSTPOINT_ADC_SIZE * 2));

                    // Optics Block Temperature
                    double opticsBlockTemperatureADC = IntFromMSBHexString(inputPacket.Substring(OPTICS_BLOCK_TEMPERATURE_OFFSET * 2, OPTICS_BLOCK_TEMPERATURE_SIZE * 2));

                    // Optics Block Heat
                    opticsBlockHeat = IntFromMSBHexString(inputPacket.Substring(OPTICS_BLOCK_HEAT_OFFSET * 2, OPTICS_BLOCK_HEAT_SIZE * 2));

                    // Mirror Heat
                    mirrorHeat = IntFromMSBHexString(inputPacket.Substring(MIRROR_HEAT_OFFSET * 2, MIRROR_HEAT_SIZE * 2));

                    // Pressure
                    pressure = IntFromMSBHexString(inputPacket.Substring(PRESSURE_OFFSET * 2, PRESSURE_SIZE * 2));
                    // The record stores pressure in tenths: raw 10132 becomes 1013.2.
                    pressure /= 10;

                    // Pressure Sensor Temperature
                    // have to cast to a short so that it can be interpreted as a signed int
                    pressureSensorTemperature = (short)IntFromMSBHexString(inputPacket.Substring(PRESSURE_SENSOR_TEMPERATURE_OFFSET * 2, 
                                                                             PRESSURE_SENSOR_TEMPERATURE_SIZE * 2));
                    // The short cast reinterprets the 16-bit value as two's complement, so raw
                    // 0xFF9C becomes -100 and then -10.0 after scaling.
                    pressureSensorTemperature /= 10;

                    // AVR Average Frostpoint
                    // Have to cast to sbyte so that it will be interpreted as a 
                    // signed int
                    avrAverageFrostpoint = (sbyte)IntFromMSBHexString(inputPacket.Substring(AVR_AVERAGE_FROSTPOINT_OFFSET * 2, 
                                                                        AVR_AVERAGE_FROSTPOINT_SIZE*2));

                    // Battery Voltage
                    batteryVoltage = IntFromMSBHexString(inputPacket.Substring(BATTERY_VOLTAGE_OFFSET * 2,
                                                                                BATTERY_VOLTAGE_SIZE * 2));
                    // Battery voltage arrives in tenths: raw 0x5A = 90 becomes 9.0.
                    batteryVoltage /= 10;

                    // now calculate Optics Block temp
                    double thermOhms = (8200 * opticsBlockTemperatureADC) / (65535 - opticsBlockTemperatureADC);
                    // The raw count becomes a resistance through an 8200-ohm divider on a 16-bit
                    // scale, then kelvin by a Steinhart–Hart style polynomial in ln(R), less
                    // 273.16. Example: ADC 32768 gives about 8200 ohms, ln R ≈ 9.012, denominator
                    // ≈ 0.003296, so about 303.40 K or 30.2. Counts of 0 or 65535 produce -273.16
                    // rather than an exception, because double division by zero does not throw.
                    opticsBlockTemperature = (1 / (7.00E-4 + 28.0E-5 * Math.Log(thermOhms) + 9.93007E-8
                        * Math.Pow(Math.Log(thermOhms), 3.0))) - 273.16;
                }
            }
        }
        #endregion

        #region Calculation Methods
        /// <summary>
        /// This method will use the given thermistor calibration to translate a 
        /// Frostpoint ADC value to a temperature.
        /// </summary>
        public void CalculateFrostpointTemperature(ThermistorCalibrations.Calibration calibration)
        {
            // Converts the count to resistance through a 49900-ohm divider on a 16-bit scale
            // before the calibration maps it to temperature: ADC 32768 gives about 49901.5 ohms.
            double thermOhms = (49900.0 * frostpointADC) / (65535.0 - frostpointADC);
            frostpointTemperature = calibration.GetTemperature(thermOhms);
        }

        /// <summary>
        /// This method calculates the WVMR using the frostpoint temperature calculated in 
        /// CalculateFrostpointTemperature and each of the available pressures.
        /// </summary>
        public void CalculateMixingRatios(double iMetPressure, double gpsCalcPressure)
        {
            double es = 0;

            // Saturation pressure is taken over liquid water at or above 0 °C and over ice below
            // it.
            if (frostpointTemperature >= 0)
            {
                es = VaporPressLiquid(frostpointTemperature);
            }
            else
            {
                es = VaporPressIce(frostpointTemperature);
            }

            // Only an exact zero denominator throws; a pressure below es still produces a negative
            // ratio. A throw here leaves the iMet and GPS ratios at whatever earlier values they
            // held.
            if ((pressure - es) == 0)
                throw new System.Exception("Invalid denom when calculating hygrometer WVMR from Intersema pressure.");

            // Mixing ratio in parts per million from es / (p − es): es 0.01 with p 100 gives 0.01
            // / 99.99 × 10^6 ≈ 100.01.
            waterVaporMixingRatioFromIntersemaPressure = (es / (pressure - es)) * 1000000;

            // Cleared before the check, so a throw below leaves this ratio 0 while the GPS ratio
            // keeps its earlier value.
            waterVaporMixingRatioFromIMetPressure = 0;
            if ((iMetPressure - es) == 0)
                throw new System.Exception("Invalid denom when calculating hygrometer WVMR from iMet pressure.");
            
            waterVaporMixingRatioFromIMetPressure = (es / (iMetPressure - es)) * 1000000;

            waterVaporMixingRatioFromGPSPressure = 0;
            if ((gpsCalcPressure - es) == 0)
                throw new System.Exception("Invalid denom when calculating hygrometer WVMR from GPS pressure.");
            
            waterVaporMixingRatioFromGPSPressure = (es / (gpsCalcPressure - es)) * 1000000;
        }

        /// <summary>
        /// This method calculates the theta variable using the derivation discussed
        /// in the SkySonde Software Design document
        /// </summary>
        /// <param name="temperature"></param>
        public void CalculateTheta(double temperature)
        {
            double calcTheta = 0;
            if (pressure > 0)
            {
                double kTemp = temperature + 273.15;
                // Same potential temperature formula as the GPS packet, using this record's
                // decoded pressure; 0 when that pressure is not positive.
                calcTheta = kTemp * Math.Pow((1000 / pressure), 0.2857142857142857);
            }
            this.theta = calcTheta;
        }

        /// <summary>
        /// This method will use the geopot calculation as described in the SkySonde Software Design
        /// document to calculate the geopot altitude.
        /// </summary>
        /// <param name="previousPressure">Pressure mb from m-1</param>
        /// <param name="previousTemperature">Temp C from m-1</param>
        /// <param name="previousHumidity">Humidity from m-1</param>
        /// <param name="currentTemperature">Temp C from m</param>
        /// <param name="currentHumidity">Humidity from m</param>
        /// <param name="previousGeoPotAltitude">Altitude m from m-1</param>
        public void CalculateGeoPotAltitude(double previousPressure, double previousTemperature, double previousHumidity, double currentTemperature, double currentHumidity, double previousGeoPotAltitude)
        {
            double vtavg, newAltitude;

            // Both pressures must be positive because their ratio goes into a logarithm; otherwise
            // the previous altitude is carried forward unchanged.
            if (previousPressure > 0 && pressure > 0)
            {
                vtavg = (VirtualTemp(previousPressure, previousTemperature, previousHumidity) +
                         VirtualTemp(pressure, currentTemperature, currentHumidity)) / 2.0;

                // Hypsometric step in the opposite direction to the GPS pressure calculation.
                // Example: previous 1000, current 900 and vtavg 280 give 29.2894 × ln(1.1111) ×
                // 280 ≈ 29.2894 × 0.10536 × 280 ≈ 864 added to the previous altitude.
                newAltitude = previousGeoPotAltitude + (29.2894 * Math.Log(previousPressure / pressure) * vtavg);
            }
            else
            {
                newAltitude = previousGeoPotAltitude;
            }

            this.altitude = newAltitude;
        }

        /// <summary>
        /// This method utilizes an algorithm discussed in the SkySonde Software Design Document
        /// to calculate Total Column Water.  Use scenario:  Every hygro packet will call this method
        /// with the previous packet's total column water.  Initial packet will pass 0 as previousTotalColumnWater.
        /// </summary>
        /// <param name="currentTemperature">Temperature in celcius</param>
        /// <param name="currentPressure">Pressure in millibars</param>
        /// <param name="currentAltitude">Altitude in meters</param>
        /// <param name="currentWaterVaporMixingRatio">Water vapor mixing ratio in ppmv</param>
        /// <param name="previousAltitude">Previous packet's altitude</param>
        /// <param name="previousTotalColumnWater">Previous packet's total column water</param>
        public void CalculateTotalColumnWater(double currentTemperature, double currentPressure, double currentAltitude, double currentWaterVaporMixingRatio, double previousAltitude, double previousTotalColumnWater)
        {
            // Thickness is negative if altitude fell, which subtracts from the running total.
            double thickness = currentAltitude - previousAltitude;
            // These locals are standard conditions (273.15 K, 1013.25 mb) and shadow the pressure
            // field, so the record's own pressure is not used here; only currentPressure is.
            double temperature = 273.15;
            double pressure = 1013.25;

            double columnWaterGas = 0;
            // A non-positive mixing ratio adds nothing to the layer, but the previous total is
            // still carried over.
            if (currentWaterVaporMixingRatio > 0)
            {
                // Scales the ratio by density relative to standard conditions and by layer
                // thickness. Example: pressure 500, ratio 100, temperature -20, thickness 100 give
                // 0.269578 × 500 × 100 / 253.15 × 100 / 10^6 ≈ 0.0053245.
                columnWaterGas = ((temperature / pressure)
                                    * currentPressure * currentWaterVaporMixingRatio)
                                    / (currentTemperature + temperature) * thickness / 1000000;
            }
            totalColumnWaterGas = columnWaterGas + previousTotalColumnWater;

            // Converts the gas column with 18.016 (molar mass of water) and 22400 (molar volume at
            // standard conditions); the example's 0.0053245 becomes 0.0053245 × 1000 × 18.016 /
            // 22400 ≈ 0.00428.
            totalColumnWaterLiquid = (totalColumnWaterGas * 1000 * 18.016) / 22400;
        }

        public void CalculateRelativeHumidity(double temperature)
        {
            // Saturation pressure at the frost point over saturation pressure over liquid at air
            // temperature, times 100; a frost point equal to an above-freezing air temperature
            // gives 100. Run CalculateFrostpointTemperature first, or the frost point is read as
            // 0.
            if (frostpointTemperature >= 0)
            {
                relativeHumidity = (VaporPressLiquid(frostpointTemperature) / VaporPressLiquid(temperature)) * 100;
            }
            else
            {
                relativeHumidity = (VaporPressIce(frostpointTemperature) / VaporPressLiquid(temperature)) * 100;
            }
        }
        #endregion

        /// <summary>
        /// MemberwiseClone copies every field; all are values or the immutable packet string, so
        /// changes to the copy's settable fields do not touch the original.
        /// </summary>
        public HygroPacket ShallowCopy()
        {
            return (HygroPacket)this.MemberwiseClone();
        }

    }
}
