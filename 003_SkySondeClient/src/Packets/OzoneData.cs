/*
 * Decodes ECC ozone board hex packets into cell current, pump temperature, pump current, battery
 * voltage and pump motor RPM, then derives ozone partial pressure, mixing ratio and running total
 * column ozone from them. Calculations reads CellCurrent and PumpTemperature, so it works from
 * whatever ParsePacket last decoded. It keeps the previous pressure, partial pressure and column
 * totals in private fields between calls and integrates each new sample against them, but only
 * while in flight mode and ascending. SetTotalColumnOzoneAtTurn lets a caller overwrite those
 * running totals, and ShallowCopy snapshots the whole state, including the previous-sample fields.
 */
using System;
using SkySonde_Client.PumpEfficiency;
using SkySonde_Client.Properties;
using System.Globalization;

namespace SkySonde_Client.Packets
{
    /// <summary>
    /// Reference: Communication protocol with Vaisala ECC board
    /// Version 0.8, May 10, 2016
    /// </summary>
    public class OzoneData : InstrumentData
    {
        #region Private Fields
        /// <summary>
        /// State carried over from the last accepted Calculations call. It is seeded on the first
        /// call and refreshed only when both the pressure and the column total are numbers.
        /// </summary>
        double previousPressure, previousOzonePartialPressure;
        double previousTotalColumnOzone, previousTotalColumnOzoneWithExtrap;
        /// <summary>
        /// Readings decoded by ParsePacket. They are NaN after ClearData until a packet of a
        /// matching type and length sets them.
        /// </summary>
        double cellCurrent, pumpTemperature, pumpCurrent, batteryVoltage, pumpMotorRPM;
        #endregion

        #region Constants
        /// <summary>
        /// Expected packet sizes in bytes. The hex strings are twice as long, so type 1 needs 26
        /// characters and type 3 needs 30.
        /// </summary>
        private const int OZONE_SIZE = 13;
        private const int OZONE_X1_SIZE = 15;

        /// <summary>
        /// Byte offset and byte count of each field. ParsePacket doubles both to index the hex
        /// string, so the cell current at byte 5 occupies characters 10 to 13.
        /// </summary>
        private const int CELL_CURRENT_OFFSET = 5;
        private const int CELL_CURRENT_SIZE = 2;

        private const int PUMP_TEMPERATURE_OFFSET = 7;
        private const int PUMP_TEMPERATURE_SIZE = 2;

        private const int PUMP_CURRENT_OFFSET = 9;
        private const int PUMP_CURRENT_SIZE = 1;

        private const int BATTERY_VOLTAGE_OFFSET = 10;
        private const int BATTERY_VOLTAGE_SIZE = 1;

        /// <summary>
        /// Only the type 3 packet is long enough to carry this field.
        /// </summary>
        private const int PUMP_MOTOR_RPM_OFFSET = 11;
        private const int PUMP_MOTOR_RPM_SIZE = 2;
        #endregion

        #region Public Properties
        public double OzonePartialPressure { get; private set; }
        public double OzoneMixingRatio { get; private set; }
        /// <summary>
        /// Outside code can set these totals, but Calculations integrates from its private previous
        /// values, not from these properties.
        /// </summary>
        public double TotalColumnOzone { get; set; }
        public double TotalColumnOzoneWithExtrapolation { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Starts with zero column totals and every status flag cleared, so the first Calculations
        /// call seeds the previous-sample state.
        /// </summary>
        public OzoneData()
        {
            TotalColumnOzone = 0;
            TotalColumnOzoneWithExtrapolation = 0;
            this.PacketDataAlreadyOutput = false;
            this.PacketDataInitialized = false;
            this.PacketCalcsInitialized = false;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The order matters. Partial pressure and mixing ratio are computed first so the
        /// first-call seeding can copy them, and the integration then reads the seeded or stored
        /// previous values. A null pumpEfficiency throws even when the pressure is NaN.
        /// </summary>
        public void Calculations(double latestPressure, PumpEfficiency.PumpEfficiency pumpEfficiency, bool inFlightMode, bool inAscent)
        {
            if (pumpEfficiency == null)
            {
                throw new Exception("Invalid pump efficiency corrections");
            }

            if (!double.IsNaN(latestPressure))
            {
                OzonePartialPressure = CalculateOzonePartialPressure(latestPressure, pumpEfficiency);
                // Example: a partial pressure of 5 at a pressure of 500 gives 5 / 500 * 10 = 0.1.
                OzoneMixingRatio = OzonePartialPressure / latestPressure * 10.0;
            }
            else
            {
                OzonePartialPressure = double.NaN;
                OzoneMixingRatio = double.NaN;
            }


            // On the first call the previous sample is the current one, so the first integration
            // step takes the log of 1 and adds nothing. A NaN pressure here throws after the NaN
            // results have already been stored.
            if (!PacketCalcsInitialized)
            {
                if (double.IsNaN(latestPressure))
                {
                    throw new Exception("Invalid initial pressure for ozone calculations");
                }
                previousPressure = latestPressure;
                previousOzonePartialPressure = OzonePartialPressure;
                previousTotalColumnOzone = 0;
                previousTotalColumnOzoneWithExtrap = 0;
            }

            // Outside ascent in flight mode, the totals are held at the last stored values instead
            // of being integrated.
            if (inFlightMode && inAscent)
            {
                CalculateTotalColumnOzone(latestPressure, OzonePartialPressure, previousPressure, previousOzonePartialPressure, previousTotalColumnOzone, previousTotalColumnOzoneWithExtrap);
            }
            else
            {
                TotalColumnOzone = previousTotalColumnOzone;
                TotalColumnOzoneWithExtrapolation = previousTotalColumnOzoneWithExtrap;
            }
            // Save results for the next calculation; a NaN pressure is never kept as the previous
            // sample, so it cannot spoil later integrations.
            if (!double.IsNaN(TotalColumnOzone) && !double.IsNaN(latestPressure))
            {
                previousPressure = latestPressure;
                previousOzonePartialPressure = OzonePartialPressure;
                previousTotalColumnOzone = TotalColumnOzone;
                previousTotalColumnOzoneWithExtrap = TotalColumnOzoneWithExtrapolation;
                this.PacketCalcsInitialized = true;
            }
        }

        /// <summary>
        /// Replaces both the stored previous totals and the public totals, so the next integrating
        /// call continues from these values. The previous pressure and partial pressure are left
        /// unchanged.
        /// </summary>
        public void SetTotalColumnOzoneAtTurn(double previousTotalColumnOzone, double previousTotalColumnOzoneWithExtrap)
        {
            this.previousTotalColumnOzone = previousTotalColumnOzone;
            this.previousTotalColumnOzoneWithExtrap = previousTotalColumnOzoneWithExtrap;
            this.TotalColumnOzone = previousTotalColumnOzone;
            this.TotalColumnOzoneWithExtrapolation = previousTotalColumnOzoneWithExtrap;
        }

        private double CalculateOzonePartialPressure(double pressure, PumpEfficiency.PumpEfficiency pumpEfficiency)
        {
            // Example: an RH flowrate correction setting of 2 scales the flowrate by 1.02, on top
            // of the pressure-dependent pump efficiency factor.
            double pumpEfficiencyCorrection = pumpEfficiency.GetPumpEfficiencyCorrection(pressure);
            double pumpFlowrateCorrected = pumpEfficiencyCorrection * Settings.Default.ozonePumpFlowrate * (1.0 + Settings.Default.ozoneRHFlowrateCorrection / 100.0);
            // The background setting is subtracted from the cell current, and the pump temperature
            // is moved from Celsius to Kelvin by adding 273.15. NaN readings left by ClearData
            // carry through to a NaN result.
            return 0.00043085 * (CellCurrent - Settings.Default.ozoneCellBackground) * (PumpTemperature + 273.15) * pumpFlowrateCorrected;
        }

        /// <summary>
        /// The parameters shadow the private fields of the same names, so this method reads only
        /// what Calculations passes and writes only the two public totals.
        /// </summary>
        private void CalculateTotalColumnOzone(double currentPressure, double currentOzonePartialPressure, double previousPressure, double previousOzonePartialPressure, double previousTotalColumnOzone, double previousTotalColumnOzoneWithExtrapolation)
        {
            if (currentPressure == 0) throw new Exception("Current pressure is 0 when calculating total column ozone");

            // Trapezoid step in log pressure. Example: partial pressures summing to 10 between 500
            // and 490 give 3.948 * 10 * ln(500/490) ≈ 0.80, which is positive because pressure
            // falls on ascent.
            double deltaOzone = 3.94800 * (currentOzonePartialPressure + previousOzonePartialPressure) *
                        Math.Log(previousPressure / currentPressure);

            TotalColumnOzone = previousTotalColumnOzone + deltaOzone;

            // Above 7, the extrapolated total is the integrated total plus the mean of the two
            // partial pressures times 7.8959. At 7 or below, it stays frozen at the previous
            // extrapolated value.
            if (currentPressure > 7.00)
            {
                double trapOzoneBetweenTimes = (currentOzonePartialPressure + previousOzonePartialPressure) / 2.0 * 7.8959;
                TotalColumnOzoneWithExtrapolation = TotalColumnOzone + trapOzoneBetweenTimes;
            }
            else
            {
                TotalColumnOzoneWithExtrapolation = previousTotalColumnOzoneWithExtrapolation;
            }
        }

        /// <summary>
        /// MemberwiseClone copies every field, including the previous-sample state, so the copy can
        /// go on integrating independently of the original.
        /// </summary>
        public OzoneData ShallowCopy()
        {
            return (OzoneData)this.MemberwiseClone();
        }
        #endregion

        #region Public Properties

        public double CellCurrent { get { return cellCurrent; } }
        public double PumpTemperature { get { return pumpTemperature; } }
        public double PumpCurrent { get { return pumpCurrent; } }
        public double BatteryVoltage { get { return batteryVoltage; } }
        public double PumpMotorRPM { get { return pumpMotorRPM; } }

        #endregion

        /// <summary>
        /// Immutable pairing of a pressure with a coefficient value.
        /// </summary>
        public class OzoneCoeff
        {
            private double pressure;
            private double coeff;
            public double Pressure { get { return pressure; } }
            public double Coeff { get { return coeff; } }
            public OzoneCoeff(double pressureValue, double coeffValue)
            {
                this.pressure = pressureValue;
                this.coeff = coeffValue;
            }
        }

        #region Packet Parsing

        /// <summary>
        /// Reference: Communication protocol with Vaisala ECC board
        /// Version 0.8, May 10, 2016
        /// </summary>
        /// <param name="packetStr"></param>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public bool ParsePacket(string packetStr, DateTime dateTime)
        {
            /*
             * Packet sample 0764E006720082013501BD161E03011D0128D60000788001
             * Header   :   076 Packet Length
             * ID       :   4E Packet ID
             * Size     :   00 Payload size
             * Version  :   6  Protocol Version number ECC101 v.700726
             * type     :  72 Station ID
             * Cell current: 008201
             * Pump Temperature: 3501
             * Pump Current: BD
             * Battery Voltage: 16
             * Pump motor RPM: 1E03
             * Checksum: 0115                
             */
            ClearData();

            // At least 10 characters are required before the type is read from characters 6 and 7.
            if (packetStr.Length < 10)
            {
                ErrorStatusHandler.ReportStatus("Warning: ozone packet has too few bytes");
                return false;
            }

            // The type byte picks the layout: 1 is the short packet without RPM, 2 is a firmware
            // notice, and 3 is the longer packet with RPM.
            byte type = byte.Parse(packetStr.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);

            if (type == 1)
            {
                if (packetStr.Length == OZONE_SIZE * 2)
                {
                    // Type 1 is accepted only if the string length also equals 2 * count + 10,
                    // where count is the payload count field. A 26-character packet therefore
                    // needs a count of 8.
                    int packetLength = 2 * ExtraCalculations.IntFromMSBHexString(packetStr.Substring(XDATA_NUM_BYTES_OFFSET * 2, XDATA_NUM_BYTES_SIZE * 2)) + 10;
                    if (packetStr.Length == packetLength)
                    {
                        // Cell current is expected to be in ampere
                        this.cellCurrent = (Int16)(ExtraCalculations.IntFromMSBHexString(packetStr.Substring(2 * CELL_CURRENT_OFFSET, 2 * CELL_CURRENT_SIZE)));
                        // The preceding Int16 cast makes the two bytes signed, so hex FF38 reads
                        // as -200 and becomes -0.2 here.
                        this.cellCurrent /= 1000;

                        // Pump temperature is expected to be in deg C
                        this.pumpTemperature = (Int16)(ExtraCalculations.IntFromMSBHexString(packetStr.Substring(2 * PUMP_TEMPERATURE_OFFSET, 2 * PUMP_TEMPERATURE_SIZE)));
                        // Also signed: hex 0A28 is 2600 and becomes 26.0.
                        this.pumpTemperature /= 100;

                        this.pumpCurrent = (ExtraCalculations.IntFromMSBHexString(packetStr.Substring(2 * PUMP_CURRENT_OFFSET, 2 * PUMP_CURRENT_SIZE)));

                        // One unsigned byte divided by 10, so hex 5A gives 9.0.
                        this.batteryVoltage = (ExtraCalculations.IntFromMSBHexString(packetStr.Substring(2 * BATTERY_VOLTAGE_OFFSET, 2 * BATTERY_VOLTAGE_SIZE))) / 10.0;

                        // Type 1 carries no RPM field.
                        this.pumpMotorRPM = double.NaN;

                        // Marks the data as fresh for output and records the caller's timestamp.
                        this.PacketDataAlreadyOutput = false;
                        this.PacketDataInitialized = true;
                        this.DateTimeUTC = dateTime;
                        return true;
                    }
                }
            }
            else if (type == 2)
            {
                // Reports the notice and returns true without setting any reading, which leaves
                // them NaN from ClearData.
                ErrorStatusHandler.ReportStatus("Ozone board firmware packet received");
                return true;
            }
            else if (type == 3)
            {
                if (packetStr.Length == OZONE_X1_SIZE * 2)
                {
                    // Cell current is expected to be in ampere
                    this.cellCurrent = (Int16)(ExtraCalculations.IntFromMSBHexString(packetStr.Substring(2 * CELL_CURRENT_OFFSET, 2 * CELL_CURRENT_SIZE)));
                    this.cellCurrent /= 1000;

                    // Pump temperature is expected to be in deg C
                    this.pumpTemperature = (Int16)(ExtraCalculations.IntFromMSBHexString(packetStr.Substring(2 * PUMP_TEMPERATURE_OFFSET, 2 * PUMP_TEMPERATURE_SIZE)));
                    this.pumpTemperature /= 100;

                    this.pumpCurrent = (ExtraCalculations.IntFromMSBHexString(packetStr.Substring(2 * PUMP_CURRENT_OFFSET, 2 * PUMP_CURRENT_SIZE)));

                    this.batteryVoltage = (ExtraCalculations.IntFromMSBHexString(packetStr.Substring(2 * BATTERY_VOLTAGE_OFFSET, 2 * BATTERY_VOLTAGE_SIZE))) / 10.0;

                    // Two unsigned bytes divided by 10: hex 0BB8 is 3000 and gives 300.0.
                    this.pumpMotorRPM = (ExtraCalculations.IntFromMSBHexString(packetStr.Substring(2 * PUMP_MOTOR_RPM_OFFSET, 2 * PUMP_MOTOR_RPM_SIZE))) / 10.0;

                    this.PacketDataAlreadyOutput = false;
                    this.PacketDataInitialized = true;
                    this.DateTimeUTC = dateTime;
                    return true;
                }
            }
            // Reached by a type 1 or 3 packet of the wrong length and by any other type. The
            // readings stay NaN.
            ErrorStatusHandler.ReportStatus("Warning: ozone packet ignored due to wrong packet length");
            return false;
        }

        /// <summary>
        /// Resets four readings to NaN at the start of each parse. pumpMotorRPM is not included
        /// here; each successful type 1 or 3 parse sets it instead.
        /// </summary>
        public void ClearData()
        {
            this.cellCurrent = double.NaN;
            this.pumpTemperature = double.NaN;
            this.pumpCurrent = double.NaN;
            this.batteryVoltage = double.NaN;
        }

        #endregion
    }
}
