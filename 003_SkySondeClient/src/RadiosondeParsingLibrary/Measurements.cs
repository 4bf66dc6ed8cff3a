namespace RadiosondeParsingLibrary
{
    /// <summary>
    /// Values decoded from one PTU or PTUX packet. A plain PTU packet carries no sensor
    /// temperatures: they are 0.
    /// </summary>
    public class PTUMeasurements
    {
        /// <summary>Pressure in hPa.</summary>
        public double Pressure { get; set; }
        /// <summary>Air temperature in deg C.</summary>
        public double Temperature { get; set; }
        /// <summary>Relative humidity in %.</summary>
        public double Humidity { get; set; }
        /// <summary>Battery voltage in V.</summary>
        public double BatteryVoltage { get; set; }
        public double InternalTemperature { get; set; }
        public double PressureSensorTemperature { get; set; }
        public double HumiditySensorTemperature { get; set; }
    }

    /// <summary>
    /// Values decoded from one GPS or GPSX packet. A plain GPS packet carries no velocities:
    /// they are NaN.
    /// </summary>
    public class GPSMeasurements
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        /// <summary>Altitude in m.</summary>
        public double GPSAltitude { get; set; }
        public int NumSats { get; set; }
        public int Hour { get; set; }
        public int Minute { get; set; }
        public int Second { get; set; }
        /// <summary>Velocities in m/s.</summary>
        public double EastVelocity { get; set; }
        public double NorthVelocity { get; set; }
        public double UpVelocity { get; set; }
    }
}
