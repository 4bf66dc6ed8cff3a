using System;

using SkySonde_Client.Properties;

using RadiosondeParsingLibrary;

namespace SkySonde_Client.Packets
{
    /// <summary>
    /// This class holds a parsed Hygrometer telemetry packet.
    /// </summary>
    public class HygroData : InstrumentData
    {
        /// <summary>
        /// Enum containing possible frost point temperature ADC ranges.
        /// </summary>
        private enum FrostpointADCRanges
        {
            /// <summary>
            /// Selects the ADC full scale in CalculateFrostpointTemperature: 65535 counts for
            /// 16-bit, 1048575 for 20-bit.
            /// </summary>
            FPT_16BIT_5V_49P9K = 0,
            FPT_20BIT_5V_49P9K = 1
        }

        // This enum tabulates the differences in how the frostpoint temperature is calculated
        // with each hardware version.
        /// <summary>
        /// Enum containing possible known hardware versions.
        /// </summary>
        public enum HygrometerHardwareVersion
        {
            HYGRO_2010_AVR = 0,
            HYGRO_2018_MSP430 = 1
        }

        /// <summary>
        /// Defaults to the 16-bit range (value 0) until a parse sets it. It must match the packet
        /// layout, or the frostpoint resistance is computed on the wrong scale.
        /// </summary>
        private FrostpointADCRanges FPTRange;

        private double previousHygroPressure;
        private double previousTemperature;
        private double previousHumidity;
        private double previousHygroGeopotAltitude;
        private double previousAltitude;
        private double previousTotalColumnWaterGas;

        /// <summary>
        /// When true, the hygrometer's own pressure and geopotential altitude replace the caller's
        /// values for the mixing ratio and column water.
        /// </summary>
        private bool isIntersemaPressAltDataSource;

        private double frostCoverage;
        private double filteredFrostCoverage;
        private double ambientSunlight;
        private double lowSunlight;
        private double frostpointADC;
        private double opticsBlockTemperature;
        private double opticsBlockHeat;
        private double mirrorHeat;

        private double pressure;
        private double pressureSensorTemperature;

        private double avrAverageFrostpoint;

        private double batteryVoltage;

        private const int HYGRO_SIZE = 30;
        private const int HYGRO2018_SIZE = 31;
        private const int FROST_COVERAGE_OFFSET = 6;
        private const int FROST_COVERAGE_SIZE = 2;
        private const int FILTERED_FROST_COVERAGE_OFFSET = FROST_COVERAGE_OFFSET + FROST_COVERAGE_SIZE; // 8
        private const int FILTERED_FROST_COVERAGE_SIZE = 2;
        private const int AMBIENT_SUNLIGHT_OFFSET = FILTERED_FROST_COVERAGE_OFFSET + FILTERED_FROST_COVERAGE_SIZE; // 10
        private const int AMBIENT_SUNLIGHT_SIZE = 2;
        private const int LOW_SUNLIGHT_OFFSET = AMBIENT_SUNLIGHT_OFFSET + AMBIENT_SUNLIGHT_SIZE; // 12
        private const int LOW_SUNLIGHT_SIZE = 2;
        private const int FROSTPOINT_ADC_OFFSET = LOW_SUNLIGHT_OFFSET + LOW_SUNLIGHT_SIZE; // 14
        private const int FROSTPOINT_ADC_SIZE = 2;
        private const int OPTICS_BLOCK_TEMPERATURE_OFFSET = FROSTPOINT_ADC_OFFSET + FROSTPOINT_ADC_SIZE; // 16
        private const int OPTICS_BLOCK_TEMPERATURE_SIZE = 2;
        private const int OPTICS_BLOCK_HEAT_OFFSET = OPTICS_BLOCK_TEMPERATURE_OFFSET + OPTICS_BLOCK_TEMPERATURE_SIZE; // 18
        private const int OPTICS_BLOCK_HEAT_SIZE = 2;
        private const int MIRROR_HEAT_OFFSET = OPTICS_BLOCK_HEAT_OFFSET + OPTICS_BLOCK_HEAT_SIZE; // 20
        private const int MIRROR_HEAT_SIZE = 2;
        private const int PRESSURE_OFFSET = MIRROR_HEAT_OFFSET + MIRROR_HEAT_SIZE; // 22
        private const int PRESSURE_SIZE = 2;
        private const int PRESSURE_SENSOR_TEMPERATURE_OFFSET = PRESSURE_OFFSET + PRESSURE_SIZE; // 24
        private const int PRESSURE_SENSOR_TEMPERATURE_SIZE = 2;
        private const int AVR_AVERAGE_FROSTPOINT_OFFSET = PRESSURE_SENSOR_TEMPERATURE_OFFSET + PRESSURE_SENSOR_TEMPERATURE_SIZE; // 26
        private const int AVR_AVERAGE_FROSTPOINT_SIZE = 1;
        private const int BATTERY_VOLTAGE_OFFSET = AVR_AVERAGE_FROSTPOINT_OFFSET + AVR_AVERAGE_FROSTPOINT_SIZE; // 27
        private const int BATTERY_VOLTAGE_SIZE = 1;

        private const byte INDEX_HYGRO_PACKET_TYPE = 5;
        private const byte HYGRO_PACKET_TYPE_DATA = 0;
        private const byte HYGRO2018_PACKET_TYPE_DATA = 4;

        /// <summary>
        /// Frostpoint temperature measured by the Hygrometer in degrees Celsius.
        /// </summary>
        public double FrostpointTemperature { get; private set; }

        /// <summary>
        /// Hygrometer water vapor mixing ratio in parts per million.
        /// </summary>
        public double WaterVaporMixingRatio { get; private set; }

        /// <summary>
        /// Hygrometer geopotential altitude in meters.
        /// </summary>
        public double Altitude { get; private set; }

        /// <summary>
        /// The total column of water gas in the atmosphere above the launch site in centimeters at
        /// standard temperature and pressure (STP).
        /// </summary>
        public double TotalColumnWaterGas { get; private set; }

        /// <summary>
        /// The total column of water (liquid equivalent) in the atmosphere above the launch site in
        /// millimeters.
        /// </summary>
        public double TotalColumnWaterLiquid { get; private set; }

        /// <summary>
        /// Relative humidity calculated from hygrometer data.
        /// </summary>
        public double RelativeHumidity { get; private set; }

        /// <summary>
        /// This constructor sets flags indicating the new packet isn't outputted, initialized or
        /// calculated, and records whether the pressure/altitude data source is the Intersema
        /// sensor.
        /// </summary>
        /// <param name="dataSource"></param>
        public HygroData(PacketProcessor.PressureAltitudeDataSource dataSource) : base()
        {
            this.isIntersemaPressAltDataSource = false;

            // False for external pressure/altitude source
            if (dataSource == PacketProcessor.PressureAltitudeDataSource.intersema)
                this.isIntersemaPressAltDataSource = true;

            this.PacketDataAlreadyOutput = false;
            this.PacketDataInitialized = false;
            this.PacketCalcsInitialized = false;
        }

        /// <summary>
        /// Expects ParsePacket to have succeeded on this object. The frostpoint is computed first
        /// because relative humidity and mixing ratio use it, and the geopotential altitude is
        /// computed before the Intersema swap, which reads Altitude.
        /// </summary>
        public void Calculations(double latestPressure, double latestAltitude, double temperature,
            double humidity, ThermistorCalibrations.Calibration calibration, bool inFlightMode,
            bool inAscent)
        {
            CalculateFrostpointTemperature(calibration);
            CalculateRelativeHumidity(temperature);

            // initialize
            if (!PacketCalcsInitialized)
            {
                // A NaN seed would make Altitude NaN on every packet, and since state advances
                // only when Altitude is valid, calcs would never initialize.
                if (double.IsNaN(latestAltitude))
                    throw new Exception("Invalid altitude initialization for hygrometer geopot altitude calc");

                // Seeding the previous pressure with the current Pressure makes Log(1) = 0, so the
                // first Altitude equals latestAltitude.
                this.previousHygroPressure = Pressure;
                this.previousTemperature = temperature;
                this.previousHumidity = humidity;
                this.previousHygroGeopotAltitude = latestAltitude;
                this.previousAltitude = latestAltitude;
                // The column-water sum starts at zero from the first initialized packet.
                this.previousTotalColumnWaterGas = 0;
            }

            // calculate geopotential height from pressure
            CalculateGeoPotAltitude(this.previousHygroPressure, this.previousTemperature,
                this.previousHumidity, temperature, humidity, this.previousHygroGeopotAltitude);

            // change pressure to be used in calculations depending on microcontroller and data source
            if (this.isIntersemaPressAltDataSource)
            {
                latestAltitude = Altitude;
                latestPressure = Pressure;
            }

            // calculate water vapor mixing ratio
            CalculateMixingRatio(latestPressure);

            // calculate total column water vapor
            if (inFlightMode && inAscent)
                CalculateTotalColumnWater(temperature, latestPressure, latestAltitude,
                    WaterVaporMixingRatio, this.previousAltitude,
                    this.previousTotalColumnWaterGas);
            else
            {
                TotalColumnWaterGas = this.previousTotalColumnWaterGas;
                // Same conversion as in CalculateTotalColumnWater. For example, a gas column of 10
                // gives 10 * 1000 * 18.016 / 22400 = 8.04.
                TotalColumnWaterLiquid = TotalColumnWaterGas * 1000 * 18.016 / 22400;
            }

            // check for successful parsing of data for current packet calcs
            // update with current packet calcs
            // set flag for performed calcs
            if (!double.IsNaN(Altitude) && !double.IsNaN(TotalColumnWaterGas))
            {
                this.previousHygroPressure = Pressure;
                this.previousTemperature = temperature;
                this.previousHumidity = humidity;
                this.previousHygroGeopotAltitude = Altitude;
                this.previousAltitude = latestAltitude;
                this.previousTotalColumnWaterGas = TotalColumnWaterGas;

                this.PacketCalcsInitialized = true;
            }
        }

        /// <summary>
        /// This method calculates the frost-point temperature in degrees Celsius from the
        /// frost-point ADC value and the thermistor calibration.
        /// </summary>
        private void CalculateFrostpointTemperature(ThermistorCalibrations.Calibration calibration)
        {
            double fptResistance = Double.NaN;

            // Thermistor resistance from a divider with 49.9 kOhm: R = 49.9e3 * counts /
            // (fullScale - counts). Both branches are this same form; mid-scale counts give 49.9
            // kOhm, and counts at full scale give Infinity.
            if (this.FPTRange == FrostpointADCRanges.FPT_16BIT_5V_49P9K)
                fptResistance = 49.9E3 * this.FrostpointADC / (65535.0 - this.FrostpointADC);
            else if (this.FPTRange == FrostpointADCRanges.FPT_20BIT_5V_49P9K)
                fptResistance = 49.9E3 / (1048575.0 / this.FrostpointADC - 1);

            FrostpointTemperature = calibration.GetTemperature(fptResistance);
        }

        /// <summary>
        /// This method calculates the Water Vapor Mixing Ratio (ppmv).
        /// </summary>
        /// <param name="pressure">Calculated pressure in hectoPascals</param>
        private void CalculateMixingRatio(double pressure)
        {
            double vaporPressure = 0;

            // Vapor pressure over liquid water at or above 0 °C, over ice below it.
            if (FrostpointTemperature >= 0)
                vaporPressure = ExtraCalculations.VaporPressLiquid(FrostpointTemperature);
            else
                vaporPressure = ExtraCalculations.VaporPressIce(FrostpointTemperature);

            // Only an exactly zero denominator throws; a NaN pressure passes through and yields a
            // NaN mixing ratio.
            if (pressure - vaporPressure == 0)
                throw new Exception("Invalid denom when calculating hygrometer WVMR from Intersema pressure.");

            // Note: Conversion factor is applied here to give result in WVMR ppm instead of ppth
            WaterVaporMixingRatio = (vaporPressure / (pressure - vaporPressure)) * 1.0e6;
        }

        /// <summary>
        /// This method calculates the Geo-potential Altitude using the hypsometric equation and
        /// using the mean virtual temperature between the two points.
        /// </summary>
        /// <param name="previousHygroPressure">
        /// Pressure in hecto-pascals on the previous packet iteration
        /// </param>
        /// <param name="previousTemperature">
        /// Temperature in Celsius on the previous packet iteration
        /// </param>
        /// <param name="previousHumidity">
        /// Humidity in percent on the previous packet iteration
        /// </param>
        /// <param name="currentTemperature">
        /// Temperature in Celsius on the current packet iteration
        /// </param>
        /// <param name="currentHumidity">
        /// Humidity in percent on the current packet iteration
        /// </param>
        /// <param name="previousGeoPotAltitude">
        /// Geo-potential Altitude in meters on the previous packet iteration
        /// </param>
        private void CalculateGeoPotAltitude(double previousHygroPressure,
            double previousTemperature, double previousHumidity,
            double currentTemperature, double currentHumidity, double previousGeoPotAltitude)
        {
            // NaN fails both comparisons, so a missing current or previous pressure yields NaN.
            if (previousHygroPressure > 0 && Pressure > 0)
            {
                double meanVirtualTemp =
                    (ExtraCalculations.VirtualTemp(previousHygroPressure, previousTemperature, previousHumidity) +
                    ExtraCalculations.VirtualTemp(Pressure, currentTemperature, currentHumidity)) / 2;

                // Fixed standard gravity, because geopotential altitude is defined with it;
                // GPSData instead uses latitude- and height-dependent gravity.
                double g = 9.80665; // gravitational acceleration m/s^2

                // Hypsometric equation: z2 = z1 + (Rd/g) * ln(p1/p2) * Tv. For example, 1000 to
                // 900 hPa with Tv = 280 adds 29.27 * 0.1054 * 280 = 863.5 m.
                Altitude = previousGeoPotAltitude + (287.05 / g) *
                    Math.Log(previousHygroPressure / Pressure) * meanVirtualTemp;
            }
            else // first packet or two
                Altitude = Double.NaN;
        }

        /// <summary>
        /// This method accumulates the total column water using the altitude difference between
        /// the two points.
        /// </summary>
        /// <param name="currentTemperature">Current temperature in Celsius</param>
        /// <param name="currentPressure">Current pressure in hecto-pascals</param>
        /// <param name="currentAltitude">Current altitude in meters</param>
        /// <param name="currentWaterVaporMixingRatio">
        /// Current water vapor mixing ratio in parts per million
        /// </param>
        /// <param name="previousAltitude">Previous altitude in meters</param>
        /// <param name="previousTotalColumnWaterGas">
        /// Previous total column water gas in centimeters
        /// </param>
        private void CalculateTotalColumnWater(double currentTemperature, double currentPressure,
            double currentAltitude, double currentWaterVaporMixingRatio,
            double previousAltitude, double previousTotalColumnWaterGas)
        {
            // Negative when altitude drops between packets, which reduces the running total.
            double altitudeDifference = currentAltitude - previousAltitude;

            double C = 273.15;
            double P0 = 1013.25;

            double columnWaterGas = 0;

            // A NaN, zero or negative mixing ratio adds nothing to the column; NaN in the other
            // inputs still propagates into the total.
            if (currentWaterVaporMixingRatio > 0)
                columnWaterGas = C / P0 * currentPressure * currentWaterVaporMixingRatio /
                    (currentTemperature + C) * altitudeDifference / 1e6;

            TotalColumnWaterGas = columnWaterGas + previousTotalColumnWaterGas;
            TotalColumnWaterLiquid = TotalColumnWaterGas * 1000 * 18.016 / 22400.0;// 22400.0=std m3
        }

        /// <summary>
        /// This method calculates the Relative Humidity from the vapor pressure at the frostpoint
        /// and the saturation vapor pressure at the air temperature.
        /// </summary>
        /// <param name="temperature">Current temperature</param>
        private void CalculateRelativeHumidity(double temperature)
        {
            // The denominator is always saturation over liquid at air temperature, even below 0
            // °C; only the numerator switches to ice.
            if (FrostpointTemperature >= 0)
                RelativeHumidity = (ExtraCalculations.VaporPressLiquid(FrostpointTemperature) /
                    ExtraCalculations.VaporPressLiquid(temperature)) * 100;
            else
                RelativeHumidity = (ExtraCalculations.VaporPressIce(FrostpointTemperature) /
                    ExtraCalculations.VaporPressLiquid(temperature)) * 100;
        }

        /// <summary>
        /// Perform a shallow copy of the HygroData object. See object.MemberWiseCopy() for details.
        /// </summary>
        /// <returns>Cloned copy of HygroData object.</returns>
        public HygroData ShallowCopy()
        {
            // Every field is a value type or enum, so the copy shares no mutable state with the
            // original.
            return (HygroData)this.MemberwiseClone();
        }

        /// <summary>
        /// Hardware version of the hygrometer being used.
        /// </summary>
        public HygrometerHardwareVersion HardwareVersion { get; private set; }

        /// <summary>
        /// Return the frost coverage measurement of the optics block.
        /// </summary>
        public double FrostCoverage
        {
            get
            {
                return frostCoverage;
            }
        }

        /// <summary>
        /// Return the filtered frost coverage measurement of the optics block.
        /// </summary>
        public double FilteredFrostCoverage
        {
            get
            {
                return filteredFrostCoverage;
            }
        }

        /// <summary>
        /// Return the ambient sunlight measurement of the optics block.
        /// </summary>
        public double AmbientSunlight
        {
            get
            {
                return ambientSunlight;
            }
        }

        /// <summary>
        /// Return the low sunlight measurement of the optics block.
        /// </summary>
        public double LowSunlight
        {
            get
            {
                return lowSunlight;
            }
        }

        /// <summary>
        /// Return the ADC value of the frost point temperature thermistor.
        /// </summary>
        public double FrostpointADC
        {
            get
            {
                return frostpointADC;
            }
        }

        /// <summary>
        /// Return the temperature of the optics block (degrees Celsius).
        /// </summary>
        public double OpticsBlockTemperature
        {
            get
            {
                return opticsBlockTemperature;
            }
        }

        /// <summary>
        /// Return the pulse width of the optics block heater.
        /// </summary>
        public double OpticsBlockHeat
        {
            get
            {
                return opticsBlockHeat;
            }
        }

        /// <summary>
        /// Return the pulse width of the mirror heater.
        /// </summary>
        public double MirrorHeat
        {
            get
            {
                return mirrorHeat;
            }
        }


        /// <summary>
        /// Return the ambient pressure measured by Hygrometer (hectoPascals).
        /// </summary>
        public double Pressure
        {
            get
            {
                return pressure;
            }
        }

        /// <summary>
        /// Return the temperature of the pressure sensor supplied by the Hygrometer (degrees Celsius).
        /// </summary>
        public double PressureSensorTemperature
        {
            get
            {
                return pressureSensorTemperature;
            }
        }

        /// <summary>
        /// Return the average frostpoint measurement used by the AVR microcontroller (degrees
        /// Celsius).
        /// </summary>
        public double AVRAverageFrostpoint
        {
            get
            {
                return avrAverageFrostpoint;
            }
        }

        /// <summary>
        /// Return the measurement of the battery voltage supplied by the telemetry (Volts).
        /// </summary>
        public double BatteryVoltage
        {
            get
            {
                return batteryVoltage;
            }
        }

        /// <summary>
        /// This method parses a packet of Hygrometer telemetry data and stores the raw and derived
        /// measurements in the HygroData class.
        /// </summary>
        /// <param name="packetStr">Hex string containing raw telemetry data</param>
        /// <param name="dateTime">Date and time the packet was received</param>
        /// <returns>True if parsing successful</returns>
        public bool ParsePacket(string packetStr, DateTime dateTime)
        {
            ClearData();

            // The type byte is read before any length check. A string shorter than 12 characters
            // makes Substring throw ArgumentOutOfRangeException, and non-hex text makes Byte.Parse
            // throw FormatException.
            byte hygroPacketType = Byte.Parse(packetStr.Substring(INDEX_HYGRO_PACKET_TYPE * 2, 2),
                System.Globalization.NumberStyles.HexNumber);

            // A 30-byte packet arrives as 60 hex characters.
            if (hygroPacketType == HYGRO_PACKET_TYPE_DATA && packetStr.Length == HYGRO_SIZE * 2)
            {
                // Determine the actual size of the packet by checking to see if XDATA NUM BYTES
                // says there are more bytes in the packet. If so, calculate the size of the
                // packet assuming that the actual size is that number of bytes plus four for the X
                // and D characters and the two ASCII bytes making up the X DATA NUM BYTES
                // parameter. XDATA occupies the 3rd byte of the packet (with index 2).
                int xDataNumBytes = ExtraCalculations.IntFromMSBHexString(
                    packetStr.Substring(XDATA_NUM_BYTES_OFFSET * 2,
                    XDATA_NUM_BYTES_SIZE * 2));

                // The declared byte count plus 5 bytes of header must match the string. For a
                // 60-character packet that means XDATA must equal 25.
                int packetLength = 2 * xDataNumBytes + 10;

                if (packetStr.Length == packetLength)
                {
                    // Parse the frost coverage
                    frostCoverage = ExtraCalculations.IntFromMSBHexString(
                        packetStr.Substring(FROST_COVERAGE_OFFSET * 2, FROST_COVERAGE_SIZE * 2));

                    // Parse the filtered frost coverage
                    filteredFrostCoverage = ExtraCalculations.IntFromMSBHexString(
                        packetStr.Substring(FILTERED_FROST_COVERAGE_OFFSET * 2,
                        FILTERED_FROST_COVERAGE_SIZE * 2));

                    // Parse the number of counts of ambient sunlight
                    ambientSunlight = ExtraCalculations.IntFromMSBHexString(
                        packetStr.Substring(AMBIENT_SUNLIGHT_OFFSET * 2, AMBIENT_SUNLIGHT_SIZE * 2));

                    // Parse the number of counts of low sunlight
                    lowSunlight = ExtraCalculations.IntFromMSBHexString(
                        packetStr.Substring(LOW_SUNLIGHT_OFFSET * 2, LOW_SUNLIGHT_SIZE * 2));

                    // Parse the frostpoint ADC
                    frostpointADC = ExtraCalculations.IntFromMSBHexString(
                        packetStr.Substring(FROSTPOINT_ADC_OFFSET * 2, FROSTPOINT_ADC_SIZE * 2));

                    // Parse the counts of the thermistor on the optics block
                    double opticsBlockTempCounts = ExtraCalculations.IntFromMSBHexString(
                        packetStr.Substring(OPTICS_BLOCK_TEMPERATURE_OFFSET * 2,
                        OPTICS_BLOCK_TEMPERATURE_SIZE * 2));

                    // Parse the heater pulse widths for the optics block and mirror heaters
                    opticsBlockHeat = ExtraCalculations.IntFromMSBHexString(
                        packetStr.Substring(OPTICS_BLOCK_HEAT_OFFSET * 2, OPTICS_BLOCK_HEAT_SIZE * 2));
                    mirrorHeat = ExtraCalculations.IntFromMSBHexString(
                        packetStr.Substring(MIRROR_HEAT_OFFSET * 2, MIRROR_HEAT_SIZE * 2));

                    // Parse the pressure
                    pressure = ExtraCalculations.IntFromMSBHexString(
                        packetStr.Substring(PRESSURE_OFFSET * 2, PRESSURE_SIZE * 2)) / 10.0;

                    // parse pressure sensor temperature
                    pressureSensorTemperature = (Int16)ExtraCalculations.IntFromMSBHexString(
                        packetStr.Substring(PRESSURE_SENSOR_TEMPERATURE_OFFSET * 2,
                        PRESSURE_SENSOR_TEMPERATURE_SIZE * 2));
                    pressureSensorTemperature /= 10;

                    // Parse the frostpoint temperature measured by the AVR 3-seconds/measurement
                    avrAverageFrostpoint = (sbyte)ExtraCalculations.IntFromMSBHexString(
                        packetStr.Substring(AVR_AVERAGE_FROSTPOINT_OFFSET * 2, AVR_AVERAGE_FROSTPOINT_SIZE * 2));

                    // Parse battery voltage
                    batteryVoltage = ExtraCalculations.IntFromMSBHexString(packetStr.Substring(
                        BATTERY_VOLTAGE_OFFSET * 2, BATTERY_VOLTAGE_SIZE * 2)) / 10.0;

                    // Calculate the temperature of the optics block using the thermistor calibration
                    // parameters rather than relying on the controller to do it
                    double rThermOB = 8.2e3 * opticsBlockTempCounts /
                        (65535.0 - opticsBlockTempCounts);
                    opticsBlockTemperature = 1 /
                        (0.0007 + 0.00028 * Math.Log(rThermOB) +
                        0.000000993007 * Math.Pow((Math.Log(rThermOB)), 3)) - 273.16;

                    // Must be set before Calculations, which picks the frostpoint full scale from
                    // this field.
                    this.FPTRange = FrostpointADCRanges.FPT_16BIT_5V_49P9K;

                    this.PacketDataAlreadyOutput = false;
                    this.PacketDataInitialized = true;
                    this.DateTimeUTC = dateTime;

                    this.HardwareVersion = HygrometerHardwareVersion.HYGRO_2010_AVR;
                    return true;
                }
            }
            else if (hygroPacketType == HYGRO2018_PACKET_TYPE_DATA && packetStr.Length == HYGRO2018_SIZE * 2)
            {
                // i is a hex-character index; 12 corresponds to byte 6. This layout has no XDATA
                // length check and no low-sunlight field, so lowSunlight stays NaN. The fields use
                // 58 of the 62 characters.
                int i = FROST_COVERAGE_OFFSET * 2;

                // Parse the frost coverage.
                frostCoverage =
                    Convert.ToUInt32(packetStr.Substring(i, 6), 16);
                i += 6;

                // Parse the filtered frost coverage.
                filteredFrostCoverage =
                    Convert.ToUInt32(packetStr.Substring(i, 6), 16);
                i += 6;

                // Parse the ambient sunlight
                ambientSunlight =
                    Convert.ToUInt32(packetStr.Substring(i, 4), 16);
                i += 4;

                // Parse the frostpoint ADC
                frostpointADC =
                    Convert.ToUInt32(packetStr.Substring(i, 6), 16);
                i += 6;

                // Parse the counts of the thermistor on the optics block
                UInt32 opticsBlockTempCounts =
                    Convert.ToUInt32(packetStr.Substring(i, 4), 16);
                i += 4;

                // Parse the heater pulse widths for the optics block and mirror heaters
                opticsBlockHeat =
                    Convert.ToUInt32(packetStr.Substring(i, 4), 16);
                i += 4;

                mirrorHeat =
                    Convert.ToUInt32(packetStr.Substring(i, 4), 16);
                i += 4;

                // Parse the pressure
                pressure = Convert.ToUInt32(packetStr.Substring(i, PRESSURE_SIZE * 2), 16) / 10.0;
                i += 4;

                // parse pressure sensor temperature
                pressureSensorTemperature =
                    (Int16)Convert.ToUInt32(packetStr.Substring(i, 4), 16) / 10.0;
                i += 4;

                // Parse the frostpoint temperature measured by the AVR 3-seconds/measurement
                avrAverageFrostpoint =
                    Convert.ToSByte(packetStr.Substring(i, 2), 16);
                i += 2;

                // Parse battery voltage
                batteryVoltage =
                    Convert.ToUInt32(packetStr.Substring(i, 2), 16) / 10.0;
                i += 2;

                // Calculate the temperature of the optics block using the thermistor calibration
                // parameters rather than relying on the controller to do it
                double ADCConversionConst = 1.158;
                // Counts are mapped to volts over a 1.158 V span, and the divider is solved
                // against a 5 V supply. For example, 32768 counts gives 0.579 V and about 6.5
                // kOhm.
                double ADCVoltage = opticsBlockTempCounts / 65535.0 * ADCConversionConst;
                double rThermOB = (49.9e3 / ((5.0 / ADCVoltage) - 1.0));
                opticsBlockTemperature = 1 / (0.0007 + 0.00028 * Math.Log(rThermOB) +
                    0.000000993007 * Math.Pow((Math.Log(rThermOB)), 3)) - 273.16;

                // Selects the 20-bit full scale used in CalculateFrostpointTemperature.
                this.FPTRange = FrostpointADCRanges.FPT_20BIT_5V_49P9K;

                this.PacketDataAlreadyOutput = false;
                this.PacketDataInitialized = true;
                this.DateTimeUTC = dateTime;

                this.HardwareVersion = HygrometerHardwareVersion.HYGRO_2018_MSP430;
                return true;
            }

            // Reached for an unknown type, a wrong length, or a 2010 packet whose XDATA count
            // disagrees; the message names length in every case. All fields stay NaN.
            ErrorStatusHandler.ReportStatus(
                "Warning: hygro packet ignored due to wrong packet length");
            return false;
        }

        /// <summary>
        /// This method clears out the data in the class by setting the variables holding members to
        /// invalid values.
        /// </summary>
        public void ClearData()
        {
            // NaN marks each value as unparsed, and it propagates into every value derived from
            // it.
            frostCoverage = double.NaN;
            filteredFrostCoverage = double.NaN;
            ambientSunlight = double.NaN;
            lowSunlight = double.NaN;
            frostpointADC = double.NaN;
            opticsBlockTemperature = double.NaN;
            opticsBlockHeat = double.NaN;
            mirrorHeat = double.NaN;
            pressure = double.NaN;
            pressureSensorTemperature = double.NaN;
            avrAverageFrostpoint = double.NaN;
            batteryVoltage = double.NaN;
        }
    }
}
