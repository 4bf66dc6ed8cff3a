using System;

namespace SkySonde_Client.Packets
{
    /// <summary>
    /// Decodes a 13-byte ozone XDATA packet with big-endian fields. Partial pressures, mixing
    /// ratios and column totals are filled only by the Calculate methods.
    /// </summary>
    public class OzonePacket : XDATAPacket
    {
        #region Constants
        //Ozone Packet sizes
        private const int OZONE_SIZE = 13;

        // Ozone data fields
        private const int CELL_CURRENT_OFFSET = 5;
        private const int CELL_CURRENT_SIZE = 2;

        private const int PUMP_TEMPERATURE_OFFSET = 7;
        private const int PUMP_TEMPERATURE_SIZE = 2;

        private const int PUMP_CURRENT_OFFSET = 9;
        private const int PUMP_CURRENT_SIZE = 1;

        private const int BATTERY_VOLTAGE_OFFSET = 10;
        private const int BATTERY_VOLTAGE_SIZE = 1;
        #endregion

        #region Fields
        // Data fields
        private double cellCurrent;
        private double pumpTemperature;
        private double pumpCurrent;
        private double batteryVoltage;
        private double ozonePartialPressureFromIMetPressure;
        private double ozonePartialPressureFromIntersemaPressure;
        private double ozonePartialPressureFromGPSPressure;
        private double ozoneMixingRatioFromIMetPressure;
        private double ozoneMixingRatioFromIntersemaPressure;
        private double ozoneMixingRatioFromGPSPressure;
        private double totalColumnOzone;
        private double totalColumnOzoneWithExtrapolation;
        #endregion

        #region Properties
        public double CellCurrent
        {
            get { return cellCurrent; }
        }

        public double PumpTemperature
        {
            get { return pumpTemperature; }
        }

        public double PumpCurrent
        {
            get { return pumpCurrent; }
        }

        public double BatteryVoltage
        {
            get { return batteryVoltage; }
        }

        public double OzonePartialPressureFromIMetPressure
        {
            get { return ozonePartialPressureFromIMetPressure; }
        }

        public double OzonePartialPressureFromIntersemaPressure
        {
            get { return ozonePartialPressureFromIntersemaPressure; }
        }

        public double OzonePartialPressureFromGPSPressure
        {
            get { return ozonePartialPressureFromGPSPressure; }
        }

        public double OzoneMixingRatioFromIMetPressure
        {
            get { return ozoneMixingRatioFromIMetPressure; }
        }

        public double OzoneMixingRatioFromIntersemaPressure
        {
            get { return ozoneMixingRatioFromIntersemaPressure; }
        }

        public double OzoneMixingRatioFromGPSPressure
        {
            get { return ozoneMixingRatioFromGPSPressure; }
        }

        public double TotalColumnOzone
        {
            get { return totalColumnOzone; }
            set { totalColumnOzone = value; }
        }

        public double TotalColumnOzoneWithExtrapolation
        {
            get { return totalColumnOzoneWithExtrapolation; }
            set { totalColumnOzoneWithExtrapolation = value; }
        }
        #endregion

        #region Constructors
        public OzonePacket()
            : base("")
        {
        }

        /// <summary>
        /// Parses only a 26-character string whose byte count at byte 2 is 8, since 2 × 8 + 10 =
        /// 26. Otherwise every field stays 0.
        /// </summary>
        public OzonePacket(string inputPacket)
            : base(inputPacket)
        {
            // make sure this is an ozone packet of proper length
            int size = OZONE_SIZE * 2;

            // start parsing the packet
            if (inputPacket.Length == size)
            {
                // check the length of the XDATA packet
                int xdataLength = (2*IntFromMSBHexString(inputPacket.Substring(XDATA_NUM_BYTES_OFFSET * 2, 
                                  XDATA_NUM_BYTES_SIZE * 2))) + 10;

                // move on if the packet is not of valid length
                if (inputPacket.Length == xdataLength)
                {
                    // Cell Current
                    cellCurrent = (short)IntFromMSBHexString(inputPacket.Substring(CELL_CURRENT_OFFSET * 2, 
                                                                        CELL_CURRENT_SIZE*2));
                    // Signed, in thousandths: raw 0x04D2 (1234) gives 1.234, and raw 0xFFFF gives
                    // -0.001.
                    cellCurrent /= 1000;

                    // Pump Temperature
                    pumpTemperature = (short)IntFromMSBHexString(inputPacket.Substring(PUMP_TEMPERATURE_OFFSET * 2, 
                                                                                PUMP_TEMPERATURE_SIZE*2));
                    // Signed hundredths of a degree Celsius, since OzonePartialPressure adds
                    // 273.15: raw 3000 gives 30.00.
                    pumpTemperature /= 100;

                    // Pump Current
                    pumpCurrent = IntFromMSBHexString(inputPacket.Substring(PUMP_CURRENT_OFFSET * 2, 
                                                                            PUMP_CURRENT_SIZE*2));

                    // Battery Voltage/10
                    batteryVoltage = IntFromMSBHexString(inputPacket.Substring(BATTERY_VOLTAGE_OFFSET * 2, 
                                                                                BATTERY_VOLTAGE_SIZE*2));
                    // Tenths of a volt: raw 140 gives 14.0. Pump current above is left unscaled.
                    batteryVoltage /= 10;
                }
            }
        }

        #endregion

        #region Ozone Calculation Methods
        /// <summary>
        /// This method calculates the ozone partial pressures and mixing ratios from each of the 
        /// available pressures.  A pressure of -999 or less is treated as missing.
        /// </summary>
        /// <param name="iMetPressure">iMet pressure (mb)</param>
        /// <param name="intersemaPressure">Intersema pressure (mb)</param>
        /// <param name="gpsPressure">GPS calculated pressure (mb)</param>
        /// <param name="pumpEfficiency">Pump efficiency corrections</param>
        public void CalculatePartialPressuresAndMixingRatios(double iMetPressure, double intersemaPressure, double gpsPressure,
                                                             PumpEfficiency.PumpEfficiency pumpEfficiency)
        {
            // Null corrections throw before any field changes. iMet pressure has no -999 check and
            // is always used, so a 0 there makes its mixing ratio infinite or NaN.
            if (pumpEfficiency == null)
                throw new System.Exception("Invalid pump efficiency corrections");

            // partial pressures
            ozonePartialPressureFromIMetPressure = OzonePartialPressure(iMetPressure, pumpEfficiency);

            // A value of -999 or less marks the pressure as missing. The partial pressure and
            // mixing ratio for that source are then 0, not NaN.
            if (intersemaPressure > -999)
                ozonePartialPressureFromIntersemaPressure = OzonePartialPressure(intersemaPressure, pumpEfficiency);
            else
                ozonePartialPressureFromIntersemaPressure = 0;

            if (gpsPressure > -999)
                ozonePartialPressureFromGPSPressure = OzonePartialPressure(gpsPressure, pumpEfficiency);
            else
                ozonePartialPressureFromGPSPressure = 0;

            // mixing ratios
            ozoneMixingRatioFromIMetPressure = (ozonePartialPressureFromIMetPressure / iMetPressure) * 10;

            // Mixing ratio = partial pressure / pressure × 10, so 7.84 at 100 mb gives about 0.78.
            if (intersemaPressure > -999)
                ozoneMixingRatioFromIntersemaPressure = (ozonePartialPressureFromIntersemaPressure / intersemaPressure) * 10;
            else
                ozoneMixingRatioFromIntersemaPressure = 0;

            if (gpsPressure > -999)
                ozoneMixingRatioFromGPSPressure = (ozonePartialPressureFromGPSPressure / gpsPressure) * 10;
            else
                ozoneMixingRatioFromGPSPressure = 0;
        }

        /// <summary>
        /// This method will calculate the ozone partial pressure given the corresponding pressure and temperature
        /// and the various constants defined within the SkySonde software.  This method implements the formula
        /// given in the SkySonde Software Design document under the title Ozone Partial Pressure.  
        /// </summary>
        /// <param name="pressure">pressure (in millibars) to be used to select the pump efficiency correction from the 
        /// corrections lut</param>
        /// <returns>Ozone Partial Pressure in millibars</returns>
        protected double OzonePartialPressure(double pressure, PumpEfficiency.PumpEfficiency pumpEfficiency)
        {
            // get the pump efficiency correction
            double pec = pumpEfficiency.GetPumpEfficiencyCorrection(pressure);

            // calculate the flowrate from the pump efficiency correction
            double flowrate1040 = (pec) *  Properties.Settings.Default.ozonePumpFlowrate * 
                (1+(Properties.Settings.Default.ozoneRHFlowrateCorrection)/100);

            // now calculate the ozone partial pressure
            double ozPartPress = 0.00043085 * (cellCurrent - Properties.Settings.Default.ozoneCellBackground) * 
                (pumpTemperature + 273.15) * flowrate1040;

            // The correction is looked up by pressure. The RH correction setting is a percent (2
            // means × 1.02), and settings are read on every call. Example: pec 1, flowrate 30, RH
            // correction 0, current minus background of 2.0 and a pump at 30 °C give 0.00043085 ×
            // 2.0 × 303.15 × 30 ≈ 7.84.
            return ozPartPress;
        }

        /// <summary>
        /// This method is implemented as in the SkySonde Software Design Document under the title 
        /// "Total Ozone (Dobson Units)".
        /// </summary>
        /// <param name="currentPressure">Current pressure</param>
        /// <param name="currentOzonePartialPressure">Current ozone partial pressure (mb)</param>
        /// <param name="previousPressure">Previous pressure (mb)</param>
        /// <param name="previousOzonePartialPressure">Previous ozone partial pressure (mb)</param>
        /// <param name="previousTotalColumnOzone">Previous column ozone (column ozone comes from the previous packet, or it is 0 
        /// if this is the first packet)</param>
        /// <param name="previousTotalColumnOzoneWithExtrapolation">Previous column with extrapolation</param>
        public void CalculateTotalColumnOzone(double currentPressure, double currentOzonePartialPressure, double previousPressure,
                                              double previousOzonePartialPressure, double previousTotalColumnOzone, 
                                              double previousTotalColumnOzoneWithExtrapolation)
        {
            // Only the current pressure is checked; a zero there would make the logarithm
            // infinite.
            if (currentPressure == 0)
                throw new System.Exception("Current pressure is 0 when calculating total column ozone");

            // calculate column ozone without extrapolation
            double changeInColumnOzone = 3.948 * (currentOzonePartialPressure + previousOzonePartialPressure) *
                                            Math.Log(previousPressure / currentPressure);
            // Trapezoid in ln p: 3.948 × (sum of both partial pressures) × ln(p_prev / p).
            // Example: partial pressures of 10 and 12, with pressure falling from 100 to 90 mb,
            // add about 9.15. A rising pressure subtracts. The previous total is 0 for the first
            // packet.
            this.totalColumnOzone = previousTotalColumnOzone + changeInColumnOzone;

            // calculate column ozone with extrapolation
            if (currentPressure > 7)
            {
                // Above 7 mb, the column above the balloon is estimated as the mean partial
                // pressure × 7.8959, so a mean of 11 adds about 86.9.
                double ozoneColAvg = 0.5 * (currentOzonePartialPressure + previousOzonePartialPressure);
                this.totalColumnOzoneWithExtrapolation = totalColumnOzone + ozoneColAvg * 7.8959;
            }
            else
            {
                // At or below 7 mb, the last extrapolated total is held, so it stops tracking
                // further ascent.
                this.totalColumnOzoneWithExtrapolation = previousTotalColumnOzoneWithExtrapolation;
            }
        }
        #endregion

        /// <summary>
        /// Field-by-field copy; all fields are doubles or the immutable packet string.
        /// </summary>
        public OzonePacket ShallowCopy()
        {
            return (OzonePacket)this.MemberwiseClone();
        }

        /// <summary>
        /// Nested class to hold a pressure/coefficient tuple
        /// </summary>
        public class OzoneCoeff
        {
            // Fields
            private double pressure;
            private double coeff;

            // Properties
            public double Pressure
            {
                get { return pressure; }
            }

            public double Coeff
            {
                get { return coeff; }
            }

            /// <summary>
            /// Constructor.  Use in method to return value.
            /// </summary>
            public OzoneCoeff(double pressureValue, double coeffValue)
            {
                // There are no setters, so a pair never changes after construction.
                pressure = pressureValue;
                coeff = coeffValue;
            }
        }
    }
}
