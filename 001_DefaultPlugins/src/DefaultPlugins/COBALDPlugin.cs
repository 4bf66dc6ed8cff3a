/*
 * Decodes hex-encoded packets from a COBALD backscatter sonde into the latest sample and shows it
 * in a data view. The same sample is written as one CSV row segment per call. `ParsePacket` checks
 * the instrument ID and daisy-chain number in characters 6–9 and picks a field layout from the ID
 * and exact packet length. For the older ID it also reads a configuration flag. Every accepted
 * packet overwrites the shared output fields that `OutputCSVRowSegment` reads. The flag and
 * daisy-chain index come from the config panel (`ParseConfigPanel`) or a raw config XML file
 * (`ParseRawconfig`), and `OutputRawconfigXML` writes both back.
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
    public class COBALDPlugin : PluginBase
    {
        /// <summary>
        /// Created only by `GetConfigPanel`, so `ParseConfigPanel` depends on that call having run
        /// first.
        /// </summary>
        COBALDConfig cobaldConfig;
        Panel configPanel;
        /// <summary>
        /// Selects which of the two layouts is used for sonde number and internal temperature in
        /// ID-24 packets; the signal fields that follow are read the same way either way.
        /// </summary>
        bool sondeOlderThan253;
        /// <summary>
        /// Zero accepts packets from any daisy-chain position; a positive value drops packets whose
        /// position byte differs.
        /// </summary>
        int daisyChainIndex;

        // data output fields
        DateTime dateTimeUTC = DateTime.MinValue;
        
        Int32 SondeNumber = -1;

        /// <summary>
        /// NaN and -1 defaults stay in the CSV output until the first accepted packet replaces
        /// them.
        /// </summary>
        Double InternalTemperature = Double.NaN;
        Double RedBackscatter = Double.NaN;
        Double BlueBackscatter = Double.NaN;
        Double RedMonitor = Double.NaN;
        Double BlueMonitor = Double.NaN;
        Double IntegrationTime = Double.NaN;
        int IncrementalCounter = -1;

        COBALDDataView cobaldDataView;
        Panel dataViewPanel;

        // INSTRUMENT SPECIFIC //
        const int COBALD_INSTRUMENT_ID_ORIGINAL = 24;
        const int COBALD_INSTRUMENT_ID_NEW = 25;

        /// <summary>
        /// Sizes and offsets count hex characters of the packet string, so a 6-character field
        /// holds 24 bits and a 4-character field 16 bits.
        /// </summary>
        const int OLD_COBALD_PACKET_SIZE = 50;
        const int OLD_SONDE_NUMBER_OFFSET = 10; // length 2
        const int OLD_SONDE_NUMBER_SIZE = 2;
        const int OLD_INTERNAL_TEMPERATURE_OFFSET = 12; // length 4
        const int OLD_INTERNAL_TEMPERATURE_SIZE = 4;
        const int OLD_RED_SIGNAL_OFFSET = 16;
        const int OLD_RED_SIGNAL_SIZE = 6;
        const int OLD_BLUE_SIGNAL_OFFSET = 22;
        const int OLD_BLUE_SIGNAL_SIZE = 6;
        const int OLD_RED_MONITOR_OFFSET = 28;
        const int OLD_RED_MONITOR_SIZE = 6;
        const int OLD_BLUE_MONITOR_OFFSET = 34;
        const int OLD_BLUE_MONITOR_SIZE = 6;
        const int OLD_INTEGRATION_TIME_OFFSET = 40;
        const int OLD_INTEGRATION_TIME_SIZE = 2;
        const int OLD_INCREMENTAL_COUNTER_OFFSET = 42;
        const int OLD_INCREMENTAL_COUNTER_SIZE = 4;

        /// <summary>
        /// Variant of the ID-24 layout used when `sondeOlderThan253` is false: 3 characters each
        /// for sonde number and temperature, ending at offset 16 like the 2 + 4 layout.
        /// </summary>
        const int LESS_OLD_SONDE_NUMBER_OFFSET = 10; // length 3
        const int LESS_OLD_SONDE_NUMBER_SIZE = 3;
        const int LESS_OLD_INTERNAL_TEMPERATURE_OFFSET = 13; // length 3
        const int LESS_OLD_INTERNAL_TEMPERATURE_SIZE = 3;

        /// <summary>
        /// ID-25 layout: blue comes before red, and the monitors are 4 characters wide instead of
        /// 6.
        /// </summary>
        const int NEW_COBALD_PACKET_SIZE = 40;
        const int NEW_SONDE_NUMBER_OFFSET = 10; // length 3
        const int NEW_SONDE_NUMBER_SIZE = 3;
        const int NEW_INTERNAL_TEMPERATURE_OFFSET = 13; // length 3
        const int NEW_INTERNAL_TEMPERATURE_SIZE = 3;
        const int NEW_BLUE_SIGNAL_OFFSET = 16;
        const int NEW_BLUE_SIGNAL_SIZE = 6;
        const int NEW_RED_SIGNAL_OFFSET = 22;
        const int NEW_RED_SIGNAL_SIZE = 6;
        const int NEW_BLUE_MONITOR_OFFSET = 28;
        const int NEW_BLUE_MONITOR_SIZE = 4;
        const int NEW_RED_MONITOR_OFFSET = 32;
        const int NEW_RED_MONITOR_SIZE = 4;

        public override string InstrumentName
        {
            get { return "ETH COBALD"; }
        }
        public override string InstrumentDescription
        {
            get { return "A Compact Optical Backscatter AerosoL Detector from ETH Switzerland"; }
        }

        public override Panel GetConfigPanel()
        {
            // The panel and its control are built once and reused on later calls.
            if (configPanel == null)
            {
                configPanel = new Panel();
                configPanel.AutoSize = true;

                cobaldConfig = new COBALDConfig();
                configPanel.Controls.Add(cobaldConfig);
            }
            return configPanel;
        }
        public override void ParseConfigPanel()
        {
            sondeOlderThan253 = cobaldConfig.SondeOlderThan253;
            daisyChainIndex = cobaldConfig.DaisyChainIndex;
        }
        public override Panel GetDataViewPanel()
        {
            if (dataViewPanel == null)
            {
                dataViewPanel = new Panel();
                dataViewPanel.Dock = DockStyle.Fill;

                cobaldDataView = new COBALDDataView();
                dataViewPanel.Controls.Add(cobaldDataView);

                // Sizes the panel to the view's size at creation time.
                dataViewPanel.Size = cobaldDataView.Size;
            }
            return dataViewPanel;
        }

        public override void OutputRawconfigXML(XmlTextWriter xmlWriter)
        {
            // Element names here must match those looked up in `ParseRawconfig` for a saved
            // setting to load back.
            xmlWriter.WriteElementString("cobaldIsOlderSingleByteSN", sondeOlderThan253.ToString());
            xmlWriter.WriteElementString("cobaldDaisyChainIndex", daisyChainIndex.ToString());
        }
        public override void ParseRawconfig(string filename)
        {
            XDocument xdoc = XDocument.Load(filename);

            var cobaldIsOlderSingleByteSNElements = xdoc.Descendants("cobaldIsOlderSingleByteSN");
            // The plugin is switched on only when the flag element exists; otherwise `Enabled` is
            // left as it was.
            if (cobaldIsOlderSingleByteSNElements.Count() > 0)
            {
                sondeOlderThan253 = bool.Parse(cobaldIsOlderSingleByteSNElements.First().Value);
                if (cobaldConfig != null)
                {
                    cobaldConfig.SondeOlderThan253 = sondeOlderThan253;
                }
                Enabled = true;
            }
            var cobaldDaisyChainIndexElements = xdoc.Descendants("cobaldDaisyChainIndex");
            // A missing index element resets the filter to 0 (accept all) rather than keeping the
            // previous value.
            daisyChainIndex = 0;
            if (cobaldDaisyChainIndexElements.Count() > 0)
            {
                daisyChainIndex = Int32.Parse(cobaldDaisyChainIndexElements.First().Value);
            }
            if (cobaldConfig != null)
            {
                cobaldConfig.DaisyChainIndex = daisyChainIndex;
            }
        }

        public override void ParsePacket(String packet, DateTime dateTimeUTC)
        {
            // Guards the two `Substring` calls below, which need characters up to index 9.
            if (packet.Length < 10)
                return;

            byte packetInstID = Byte.Parse(packet.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
            byte daisyChainNumber = Byte.Parse(packet.Substring(8, 2), System.Globalization.NumberStyles.HexNumber);
            // Position filtering happens before the ID check, so it applies to both packet
            // formats.
            if (daisyChainIndex > 0 && daisyChainNumber != daisyChainIndex)
            {
                return;
            }
            if (packetInstID == COBALD_INSTRUMENT_ID_ORIGINAL)
            {
                if (packet.Length == OLD_COBALD_PACKET_SIZE)
                {
                    // Any other length under ID 24, or any ID other than 24 or 25, leaves the
                    // stored sample unchanged.
                    if (sondeOlderThan253)
                    {
                        SondeNumber = (Int16)PluginHelper.IntFromMSBHexString(packet.Substring(OLD_SONDE_NUMBER_OFFSET, OLD_SONDE_NUMBER_SIZE));
                        // 16 raw bits scaled by 1/32 give 0 to 2047.97; values of 1024 or more are
                        // moved down by 2048, i.e. read as signed. Example: 0xFFE0 = 65504, /32 =
                        // 2047, minus 2048 = -1.
                        Double cobaldInternalTemperature = (UInt16)PluginHelper.IntFromMSBHexString(packet.Substring(OLD_INTERNAL_TEMPERATURE_OFFSET, OLD_INTERNAL_TEMPERATURE_SIZE));
                        cobaldInternalTemperature /= 32.0;
                        if (cobaldInternalTemperature >= 1024)
                        {
                            cobaldInternalTemperature -= 2048;
                        }
                        InternalTemperature = cobaldInternalTemperature;
                    }
                    else
                    {
                        SondeNumber = (Int16)PluginHelper.IntFromMSBHexString(packet.Substring(LESS_OLD_SONDE_NUMBER_OFFSET, LESS_OLD_SONDE_NUMBER_SIZE));
                        // 12 raw bits scaled by 1/8 give 0 to 511.875; values of 256 or more are
                        // moved down by 512. Example: 0xFF8 = 4088, /8 = 511, minus 512 = -1.
                        Double cobaldInternalTemperature = (UInt16)PluginHelper.IntFromMSBHexString(packet.Substring(LESS_OLD_INTERNAL_TEMPERATURE_OFFSET, LESS_OLD_INTERNAL_TEMPERATURE_SIZE));
                        cobaldInternalTemperature /= 8.0;
                        if (cobaldInternalTemperature >= 256)
                        {
                            cobaldInternalTemperature -= 512;
                        }
                        InternalTemperature = cobaldInternalTemperature;
                    }

                    Int32 redSignal = PluginHelper.IntFromMSBHexString(packet.Substring(OLD_RED_SIGNAL_OFFSET, OLD_RED_SIGNAL_SIZE));
                    Int32 blueSignal = PluginHelper.IntFromMSBHexString( packet.Substring(OLD_BLUE_SIGNAL_OFFSET, OLD_BLUE_SIGNAL_SIZE));
                    Int32 redMonitor = PluginHelper.IntFromMSBHexString(packet.Substring(OLD_RED_MONITOR_OFFSET, OLD_RED_MONITOR_SIZE));
                    Int32 blueMonitor = PluginHelper.IntFromMSBHexString(packet.Substring(OLD_BLUE_MONITOR_OFFSET, OLD_BLUE_MONITOR_SIZE));
                    // Shifting a 24-bit value left 8 and arithmetically right 8 copies bit 23 into
                    // the top byte, sign-extending it. Example: if the helper returns 0xFFFFFF,
                    // the left shift gives 0xFFFFFF00 (-256), and the right shift gives -1.
                    RedBackscatter = (redSignal << 8) >> 8;
                    BlueBackscatter = (blueSignal << 8) >> 8;
                    RedMonitor = (redMonitor << 8) >> 8;
                    BlueMonitor = (blueMonitor << 8) >> 8;

                    // Raw 2-character count divided by 60; the CSV header labels the result in
                    // seconds.
                    IntegrationTime = PluginHelper.IntFromMSBHexString(packet.Substring(OLD_INTEGRATION_TIME_OFFSET, OLD_INTEGRATION_TIME_SIZE));
                    IntegrationTime /= 60.0;

                    IncrementalCounter = PluginHelper.IntFromMSBHexString(packet.Substring(OLD_INCREMENTAL_COUNTER_OFFSET, OLD_INCREMENTAL_COUNTER_SIZE));

                    this.dateTimeUTC = dateTimeUTC;
                    // Needs `GetDataViewPanel` to have created `cobaldDataView` before packets
                    // arrive.
                    cobaldDataView.UpdateData(SondeNumber, RedBackscatter, BlueBackscatter, RedMonitor, BlueMonitor, InternalTemperature);
                }
            }         
            else if (packetInstID == COBALD_INSTRUMENT_ID_NEW)
            {
                if (packet.Length == NEW_COBALD_PACKET_SIZE)
                {
                    SondeNumber = (Int16)PluginHelper.IntFromMSBHexString(packet.Substring(NEW_SONDE_NUMBER_OFFSET, NEW_SONDE_NUMBER_SIZE));
                    Double cobaldInternalTemperature = (UInt16)PluginHelper.IntFromMSBHexString(packet.Substring(NEW_INTERNAL_TEMPERATURE_OFFSET, NEW_INTERNAL_TEMPERATURE_SIZE));
                    cobaldInternalTemperature /= 8.0;
                    if (cobaldInternalTemperature >= 256)
                    {
                        cobaldInternalTemperature -= 512;
                    }
                    InternalTemperature = cobaldInternalTemperature;
                    // Same 24-bit sign extension as in the ID-24 branch, but this layout reads
                    // blue before red.
                    Int32 BlueSignal = PluginHelper.IntFromMSBHexString(packet.Substring(NEW_BLUE_SIGNAL_OFFSET, NEW_BLUE_SIGNAL_SIZE));
                    Int32 RedSignal = PluginHelper.IntFromMSBHexString(packet.Substring(NEW_RED_SIGNAL_OFFSET, NEW_RED_SIGNAL_SIZE));
                    BlueBackscatter = (BlueSignal << 8) >> 8;
                    RedBackscatter = (RedSignal << 8) >> 8;
                    // The 4-character monitor fields are taken as signed 16-bit by the `Int16`
                    // cast, so 0xFFFF becomes -1.
                    BlueMonitor = (Int16)PluginHelper.IntFromMSBHexString(packet.Substring(NEW_BLUE_MONITOR_OFFSET, NEW_BLUE_MONITOR_SIZE));
                    RedMonitor = (Int16)PluginHelper.IntFromMSBHexString(packet.Substring(NEW_RED_MONITOR_OFFSET, NEW_RED_MONITOR_SIZE));

                    // This format carries no integration time or counter, so fixed values replace
                    // any left over from an ID-24 packet.
                    IntegrationTime = Double.NaN;
                    IncrementalCounter = 0;

                    this.dateTimeUTC = dateTimeUTC;
                    cobaldDataView.UpdateData(SondeNumber, RedBackscatter, BlueBackscatter, RedMonitor, BlueMonitor, InternalTemperature);
                }
            }
        }
        public override string OutputCSVMetadataLines()
        {
            StringBuilder sb = new StringBuilder();
            // Records the layout flag in the CSV metadata so the file shows how sonde number and
            // temperature were decoded.
            sb.AppendFormat("COBALD Old Packet Format:, {0}", sondeOlderThan253.ToString());
            return sb.ToString();
        }
        public override string OutputCSVHeaderSegment()
        {
            // Starts with a comma so it can be appended after earlier columns; its seven column
            // names match the seven values in `OutputCSVRowSegment`.
            return ", COBALD Sonde #, COBALD Red Backscatter, COBALD Blue Backscatter, "
                   + "COBALD Red Monitor, COBALD Blue Monitor, COBALD Internal Temp [deg C], COBALD Integration Time [s]";
        }
        public override string OutputCSVRowSegment(DateTime dateTimeUTC, RadiosondeFields radiosondeFields)
        {
            StringBuilder sb = new StringBuilder();
            // Uses the most recent decoded sample rather than the passed time or radiosonde
            // fields, so values repeat until a new packet is accepted. `0.` rounds to whole
            // numbers, and NaN fields print as the culture's NaN text.
            sb.AppendFormat(", {0:0.}, {1:0.}, {2:0.}, {3:0.}, {4:0.}, {5:0.00}, {6:0.00}",
                SondeNumber, RedBackscatter, BlueBackscatter, RedMonitor, BlueMonitor, InternalTemperature, IntegrationTime);
            return sb.ToString();
        }
    }
}
