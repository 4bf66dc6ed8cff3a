/*
 * Decodes fixed-length hex packets from a balloon valve-cutter board. The decoded values are
 * pressure, pressure-sensor temperature, board temperature, heater level and battery voltage. They
 * are kept as the latest sample for the data view and for CSV output. Packets are filtered by
 * instrument ID 17, a length of 36 hex characters and an optional daisy-chain position. The
 * position comes from a shared `MultipleInstrumentsControl` or from a raw config XML file, and the
 * enabled flag is saved and restored alongside it.
 */
using System;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using PluginReference;
using System.Linq;
using System.Xml.Linq;

namespace DefaultPlugins
{
    public class DALMELIAValveCutterPlugin : PluginBase
    {
        Panel configPanel;
        Panel dataViewPanel;
        DALMELIAValveCutterDataView cutterDataView;
        MultipleInstrumentsControl multipleInstrumentsControl;
        int daisyChainIndex;
        /// <summary>
        /// Kept as a field rather than a local because the CSV row prints the raw ADC count next to
        /// the converted temperature.
        /// </summary>
        int boardTempADC;
        int heaterPWM;

        // data output fields
        DateTime dateTimeUTC = DateTime.MinValue;
        Double pressure = Double.NaN;
        Double pressureSensorTemperature = Double.NaN;
        Double boardTempDegC = Double.NaN;
        Double batteryVoltage = Double.NaN;

        // INSTRUMENT SPECIFIC //
        const int CUTTER_INSTRUMENT_ID = 17;
        const int CUTTER_PACKET_LENGTH = 36;

        public override string InstrumentName
        {
            get { return "DALMELIA Valve Cutter"; }
        }
        public override string InstrumentDescription
        {
            get { return "A DALMELIA ALMEDOR balloon valve cutter, used as an XDATA pressure/temperature instrument"; }
        }

        public override Panel GetConfigPanel()
        {
            if (configPanel == null)
            {
                configPanel = new Panel();
                configPanel.AutoSize = true;

                multipleInstrumentsControl = new PluginReference.MultipleInstrumentsControl();
                configPanel.Controls.Add(multipleInstrumentsControl);
            }
            return configPanel;
        }
        public override void ParseConfigPanel()
        {
            // `multipleInstrumentsControl` exists only after `GetConfigPanel` has run.
            daisyChainIndex = multipleInstrumentsControl.DaisyChainIndex;
        }
        public override Panel GetDataViewPanel()
        {
            if (dataViewPanel == null)
            {
                dataViewPanel = new Panel();
                dataViewPanel.Dock = DockStyle.Fill;

                cutterDataView = new DALMELIAValveCutterDataView();
                dataViewPanel.Controls.Add(cutterDataView);

                dataViewPanel.Size = cutterDataView.Size;
            }
            return dataViewPanel;
        }

        public override void OutputRawconfigXML(XmlTextWriter xmlWriter)
        {
            // Saves the enabled state directly; `ParseRawconfig` reads it back under the same
            // element name.
            xmlWriter.WriteElementString("dalmeliaValveCutterEnabled", Enabled.ToString());
            xmlWriter.WriteElementString("dalmeliaValveCutterDaisyChainIndex", daisyChainIndex.ToString());
        }
        public override void ParseRawconfig(string filename)
        {
            XDocument xdoc = XDocument.Load(filename);

            var rawConfigElements = xdoc.Descendants("dalmeliaValveCutterEnabled");
            if (rawConfigElements.Count() > 0)
            {
                Enabled = bool.Parse(rawConfigElements.First().Value);
            }
            var daisyChainIndexElements = xdoc.Descendants("dalmeliaValveCutterDaisyChainIndex");
            // A missing index element resets filtering to 0, which accepts every daisy-chain
            // position.
            daisyChainIndex = 0;
            if (daisyChainIndexElements.Count() > 0)
            {
                daisyChainIndex = Int32.Parse(daisyChainIndexElements.First().Value);
            }
            // Pushes the loaded index into the control only if the config panel has already been
            // built.
            if (multipleInstrumentsControl != null)
            {
                multipleInstrumentsControl.DaisyChainIndex = daisyChainIndex;
            }
        }

        public override void ParsePacket(string packet, DateTime dateTimeUTC)
        {
            if (packet.Length < 10)
                return;

            byte packetInstID = Byte.Parse(packet.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
            byte daisyChainNumber = Byte.Parse(packet.Substring(8, 2), System.Globalization.NumberStyles.HexNumber);
            // Zero disables the position check; otherwise packets from other positions on the
            // chain are ignored.
            if (daisyChainIndex > 0 && daisyChainNumber != daisyChainIndex)
                return;

            // Packets with the right ID but a different length are dropped without changing the
            // stored sample.
            if (packetInstID == CUTTER_INSTRUMENT_ID && packet.Length == CUTTER_PACKET_LENGTH)
            {
                Int32 pres = PluginHelper.IntFromMSBHexString(packet.Substring(10, 8));
                // The 4-character field is read as signed 16-bit, so temperatures below zero come
                // through negative before the divide by 100.
                Int16 presSensTemp = (Int16)PluginHelper.IntFromMSBHexString(packet.Substring(18, 4));
                boardTempADC = PluginHelper.IntFromMSBHexString(packet.Substring(22, 4));
                heaterPWM = PluginHelper.IntFromMSBHexString(packet.Substring(26, 4));
                int battRaw = PluginHelper.IntFromMSBHexString(packet.Substring(30, 2));

                pressure = pres / 100.0;
                pressureSensorTemperature = presSensTemp / 100.0;
                // Converts the ADC count to a resistance as 20000·adc / (1023 − adc). Example: adc
                // = 512 gives about 20039.
                double cutterBoardResistance = 20000.0 * boardTempADC / (1023.0 - boardTempADC);
                // Steinhart–Hart form in kelvin, minus 273.16. Tracing R ≈ 20039: ln R ≈ 9.905, so
                // the sum is 0.0007 + 0.002773 + 0.0000965 ≈ 0.00357. Its inverse is about 280.1
                // K, or roughly 7 °C.
                boardTempDegC = 1 / (0.0007 + .00028 * Math.Log(cutterBoardResistance) + .000000099300700 * ((Math.Log(cutterBoardResistance)) * (Math.Log(cutterBoardResistance)) * (Math.Log(cutterBoardResistance)))) - 273.16;
                batteryVoltage = battRaw / 10.0;

                this.dateTimeUTC = dateTimeUTC;
                // Needs `cutterDataView`, which is created by `GetDataViewPanel`.
                cutterDataView.UpdateData(pressure, pressureSensorTemperature, boardTempDegC, heaterPWM, batteryVoltage);
            }
        }
        public override string OutputCSVMetadataLines()
        {
            // This instrument adds no metadata lines.
            return "";
        }
        public override string OutputCSVHeaderSegment()
        {
            return ", cutter pressure [mb], cutter press sens temp [deg C], "
                    + "cutter board temp [ADC], cutter board temp [deg C], cutter heater [PWM], cutter battery [V]";
        }
        public override string OutputCSVRowSegment(DateTime dateTimeUTC, RadiosondeFields radiosondeFields)
        {
            StringBuilder sb = new StringBuilder();
            // `d` prints the raw integer ADC count and heater value. The others are fixed-decimal
            // doubles, matching the six header columns in order.
            sb.AppendFormat(", {0:0.00}, {1:0.00}, {2:d}, {3:0.00}, {4:d}, {5:0.0}",
                pressure, pressureSensorTemperature, boardTempADC, boardTempDegC, heaterPWM, batteryVoltage);
            return sb.ToString();
        }
    }
}
