using System;
using SkySonde_Client;

namespace RadiosondeParsingLibrary
{
    /// <summary>
    /// Parser of the iMet-1 (and iMet-4) frames. Fields are read least significant byte first;
    /// the field offsets below are in bytes, two hex characters each.
    /// </summary>
    public class IMet1Parser : iMetParserBase
    {
        // The size of the packet in bytes (two hex characters per byte).
        private const int PTU_SIZE = 14;
        /// <summary>
        /// A 14-byte PTU packet is 28 hex characters and a 20-byte PTUX packet is 40. Any other
        /// length is rejected.
        /// </summary>
        private const int PTUX_SIZE = 20;

        // Start byte index in the PTUX packet.
        private const int PRESSURE_OFFSET = 4;
        /// <summary>
        /// Fields are read least significant byte first. Pressure is divided by 100 to give hPa.
        /// </summary>
        private const int PRESSURE_SIZE = 3;
        private const int TEMPERATURE_OFFSET = 7;
        private const int TEMPERATURE_SIZE = 2;
        private const int HUMIDITY_OFFSET = 9;
        private const int HUMIDITY_SIZE = 2;
        /// <summary>
        /// A single byte divided by 10 caps the voltage at 25.5.
        /// </summary>
        private const int BATTERY_VOLTAGE_OFFSET = 11;
        private const int BATTERY_VOLTAGE_SIZE = 1;
        private const int INTERNAL_TEMPERATURE_OFFSET = 12;
        private const int INTERNAL_TEMPERATURE_SIZE = 2;
        private const int PRESSURE_SENSOR_TEMPERATURE_OFFSET = 14;
        private const int PRESSURE_SENSOR_TEMPERATURE_SIZE = 2;
        private const int HUMIDITY_SENSOR_TEMPERATURE_OFFSET = 16;
        private const int HUMIDITY_SENSOR_TEMPERATURE_SIZE = 2;

        private const int GPS_SIZE = 18;
        private const int GPSX_SIZE = 30;
        private const int LATITUDE_OFFSET = 2;
        private const int LATITUDE_SIZE = 4;
        private const int LONGITUDE_OFFSET = 6;
        private const int LONGITUDE_SIZE = 4;
        private const int ALTITUDE_OFFSET = 10;
        private const int ALTITUDE_SIZE = 2;
        private const int NUM_SATS_OFFSET = 12;
        private const int NUM_SATS_SIZE = 1;
        private const int HOUR_OFFSET_GPS = 13;
        private const int HOUR_OFFSET_GPSX = 25;
        private const int HOUR_SIZE = 1;
        private const int MINUTE_OFFSET_GPS = 14;
        private const int MINUTE_OFFSET_GPSX = 26;
        private const int MINUTE_SIZE = 1;
        private const int SECOND_OFFSET_GPS = 15;
        private const int SECOND_OFFSET_GPSX = 27;
        private const int SECOND_SIZE = 1;
        private const int EAST_VELOCITY_OFFSET = 13;
        private const int EAST_VELOCITY_SIZE = 4;
        private const int NORTH_VELOCITY_OFFSET = 17;
        private const int NORTH_VELOCITY_SIZE = 4;
        private const int UP_VELOCITY_OFFSET = 21;
        private const int UP_VELOCITY_SIZE = 4;

        protected override PTUMeasurements ParsePTU(string packetStr)
        {
            if (packetStr.Length != PTU_SIZE * 2 && packetStr.Length != PTUX_SIZE * 2)
            {
                // Wrong content or format
                ErrorStatusHandler.ReportStatus("Warning: PTU(X) packet ignored due to wrong packet length");
                return null;
            }

            double pressure, temperature, humidity, batteryVoltage;
            double internalTemperature, pressureSensorTemperature, humiditySensorTemperature;

            // Pull out the air pressure from the PTU packet.
            pressure = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(PRESSURE_OFFSET * 2, PRESSURE_SIZE * 2)) / 100.0;

            // Parse temperature
            temperature = (short)ExtraCalculations.IntFromLSBHexString(packetStr.Substring(TEMPERATURE_OFFSET * 2, TEMPERATURE_SIZE * 2));
            temperature /= 100.0;

            // Parse humidity
            humidity = (short)ExtraCalculations.IntFromLSBHexString(packetStr.Substring(HUMIDITY_OFFSET * 2, HUMIDITY_SIZE * 2));
            humidity /= 100.0;

            // Parse battery voltage
            batteryVoltage = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(BATTERY_VOLTAGE_OFFSET * 2, BATTERY_VOLTAGE_SIZE * 2)) / 10.0;

            if (packetStr.Length == PTU_SIZE * 2)
            {
                // No internal temp in this message
                internalTemperature = 0;
                // PTU packets carry no sensor temperatures, so these are zero rather than NaN.
                pressureSensorTemperature = 0;
                humiditySensorTemperature = 0;
            }
            else
            {
                // Parse internal temp
                internalTemperature = (short)ExtraCalculations.IntFromLSBHexString(packetStr.Substring(INTERNAL_TEMPERATURE_OFFSET * 2, INTERNAL_TEMPERATURE_SIZE * 2));
                internalTemperature /= 100.0;

                // Parse pressure sensor temp
                pressureSensorTemperature = (short)ExtraCalculations.IntFromLSBHexString(packetStr.Substring(PRESSURE_SENSOR_TEMPERATURE_OFFSET * 2, PRESSURE_SENSOR_TEMPERATURE_SIZE * 2));
                pressureSensorTemperature /= 100.0;

                // Parse humidity sensor temp
                humiditySensorTemperature = (short)ExtraCalculations.IntFromLSBHexString(packetStr.Substring(HUMIDITY_SENSOR_TEMPERATURE_OFFSET * 2, HUMIDITY_SENSOR_TEMPERATURE_SIZE * 2));
                humiditySensorTemperature /= 100.0;
            }

            return new PTUMeasurements
            {
                Pressure = pressure,
                Temperature = temperature,
                Humidity = humidity,
                BatteryVoltage = batteryVoltage,
                InternalTemperature = internalTemperature,
                PressureSensorTemperature = pressureSensorTemperature,
                HumiditySensorTemperature = humiditySensorTemperature
            };
        }

        /// <summary>
        /// The packet format is assumed to be:
        /// GPS:
        /// | 4 ID Bytes       | latitude: 4 Bytes       | longitude: 4 Bytes      | altitude: 2 Bytes       | num sats: 1 Byte |
        /// | time: 3 Bytes                                                                                                 |
        ///
        /// GPSX:
        /// | 4 ID Bytes       | latitude: 4 Bytes       | longitude: 4 Bytes      | altitude: 2 Bytes       | num sats: 1 Byte |
        /// | time: 3 Bytes    | Vel East: 4 Bytes       | Vel North: 4 Bytes      | Vel Up: 4 Bytes         |
        ///
        /// Units
        /// latitude and longitude are in degrees
        /// altitude is in meters
        /// time is in hours, minutes, and seconds, in UTC time
        /// velocities are in m/s
        /// </summary>
        protected override GPSMeasurements ParseGPS(string packetStr)
        {
            // The packet arrives as hex text, two characters per byte. Byte offsets are doubled to
            // get character positions, so 18 bytes is 36 characters.
            if (packetStr.Length != GPS_SIZE * 2 && packetStr.Length != GPSX_SIZE * 2)
            {
                ErrorStatusHandler.ReportStatus("Warning: GPS(X) packet ignored due to wrong packet length");
                return null;
            }

            GPSMeasurements gpsMeasurements = new GPSMeasurements();

            gpsMeasurements.Latitude = FloatFromLSBHexString(packetStr.Substring(LATITUDE_OFFSET * 2, LATITUDE_SIZE * 2));
            gpsMeasurements.Longitude = FloatFromLSBHexString(packetStr.Substring(LONGITUDE_OFFSET * 2, LONGITUDE_SIZE * 2));

            // The altitude field is unsigned with an offset of 5000. A raw 5000 is 0 m, and
            // the range is -5000 to 60535 m.
            gpsMeasurements.GPSAltitude = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(ALTITUDE_OFFSET * 2, ALTITUDE_SIZE * 2)) - 5000;

            gpsMeasurements.NumSats = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(NUM_SATS_OFFSET * 2, NUM_SATS_SIZE * 2));

            if (packetStr.Length == GPS_SIZE * 2)
            {
                gpsMeasurements.Hour = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(HOUR_OFFSET_GPS * 2, HOUR_SIZE * 2));
                gpsMeasurements.Minute = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(MINUTE_OFFSET_GPS * 2, MINUTE_SIZE * 2));
                gpsMeasurements.Second = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(SECOND_OFFSET_GPS * 2, SECOND_SIZE * 2));

                // Plain GPS packets carry no velocities.
                gpsMeasurements.EastVelocity = Double.NaN;
                gpsMeasurements.NorthVelocity = Double.NaN;
                gpsMeasurements.UpVelocity = Double.NaN;
            }
            else
            {
                // The floats are widened to double without loss.
                gpsMeasurements.EastVelocity = FloatFromLSBHexString(packetStr.Substring(EAST_VELOCITY_OFFSET * 2, EAST_VELOCITY_SIZE * 2));
                gpsMeasurements.NorthVelocity = FloatFromLSBHexString(packetStr.Substring(NORTH_VELOCITY_OFFSET * 2, NORTH_VELOCITY_SIZE * 2));
                gpsMeasurements.UpVelocity = FloatFromLSBHexString(packetStr.Substring(UP_VELOCITY_OFFSET * 2, UP_VELOCITY_SIZE * 2));

                gpsMeasurements.Hour = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(HOUR_OFFSET_GPSX * 2, HOUR_SIZE * 2));
                gpsMeasurements.Minute = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(MINUTE_OFFSET_GPSX * 2, MINUTE_SIZE * 2));
                gpsMeasurements.Second = ExtraCalculations.IntFromLSBHexString(packetStr.Substring(SECOND_OFFSET_GPSX * 2, SECOND_SIZE * 2));
            }

            return gpsMeasurements;
        }

        /// <summary>
        /// Each pair of hex characters becomes one byte, and the four bytes are read as a
        /// little-endian float.
        /// </summary>
        private static float FloatFromLSBHexString(string hexStr)
        {
            byte[] bytes = new byte[4];
            bytes[0] = (byte)ExtraCalculations.IntFromLSBHexString(hexStr.Substring(0, 2));
            bytes[1] = (byte)ExtraCalculations.IntFromLSBHexString(hexStr.Substring(2, 2));
            bytes[2] = (byte)ExtraCalculations.IntFromLSBHexString(hexStr.Substring(4, 2));
            bytes[3] = (byte)ExtraCalculations.IntFromLSBHexString(hexStr.Substring(6, 2));
            return BitConverter.ToSingle(bytes, 0);
        }
    }
}
