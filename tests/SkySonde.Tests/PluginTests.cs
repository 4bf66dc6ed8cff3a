/*
 * Each test loads a plug-in's assembly by name, creates its first PluginBase subclass, and calls
 * its configuration and data view panels in the loader's order. It then feeds hex packets stamped
 * with one fixed time and compares the CSV header or row segment, which starts with ", " so it can
 * follow the program's own columns. Packets cut short come first in several tests, so the row
 * shows only the full packet's values.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PluginReference;
using Xunit;

namespace SkySonde.Tests
{
    /// <summary>
    /// Each plug-in as the program drives it: created as PluginLoader does, configured, shown,
    /// fed one packet, and asked for its CSV columns.
    /// </summary>
    public class PluginTests
    {
        static readonly DateTime Utc = new DateTime(2026, 6, 1, 12, 0, 0);

        static PluginBase Load(string assemblyName)
        {
            // Takes the first type that derives from PluginBase; an assembly without one throws
            // here.
            Type type = Assembly.Load(assemblyName).GetTypes().First(t => t.IsSubclassOf(typeof(PluginBase)));
            PluginBase plugin = (PluginBase)Activator.CreateInstance(type);
            plugin.GetConfigPanel();
            plugin.ParseConfigPanel();
            plugin.GetDataViewPanel();
            return plugin;
        }

        static string Feed(string assemblyName, params string[] packets)
        {
            PluginBase plugin = Load(assemblyName);
            foreach (string packet in packets)
                plugin.ParsePacket(packet, Utc);
            return plugin.OutputCSVRowSegment(Utc, new RadiosondeFields());
        }

        static string ViewText(PluginBase plugin)
        {
            // Joins the text of the controls inside the data view panel's first control, one per
            // line.
            return string.Join("\n", plugin.GetDataViewPanel().Controls[0].Controls.Cast<Control>().Select(c => c.Text));
        }

        [Fact]
        public void CFH_DecodesMeasurementPacket()
        {
            // A packet too short for its header is dropped.
            Assert.Equal(", -45.000, 1.25000, 53.230, 25.000", Feed("CFH_Plugin", "010308", "01030C0800800000400000000040000000"));
        }

        [Fact]
        public void AnasphereLiteTether_DecodesWind()
        {
            PluginBase plugin = Load("AnasphereLiteTetherPlugin");
            plugin.ParsePacket("0103072A0001007B", Utc); // cut off inside its wind direction: dropped
            plugin.ParsePacket("0103072A0001007B00B40000", Utc);
            // 0x007B is 123, shown as 12.3 m/s, and 0x00B4 is 180; the two columns before them
            // stay empty.
            Assert.Equal(", , 12.3, 180", plugin.OutputCSVRowSegment(Utc, new RadiosondeFields()));
            Assert.Contains("12.3 m/s", ViewText(plugin));
        }

        [Fact]
        public void AnasphereSLWC_DecodesBoardTemperature()
        {
            Assert.Contains("19.85", Feed("AnasphereSLWCPlugin", "010305", "01030529000001250000"));
        }

        [Fact]
        public void COBALD_DecodesNewFormat()
        {
            Assert.Equal(", 123, -1, 16, -1, 256, 25.00, NaN", Feed("COBALDPlugin", "01030F190007B0C8000010FFFFFF0100FFFF0000"));
        }

        [Fact]
        public void DALMELIAValveCutter_DecodesPressureAndBattery()
        {
            Assert.Equal(", 1000.00, -2.00, 511, 7.04, 16, 9.0", Feed("DALMELIAValveCutterPlugin", "01030D1100000186A0FF3801FF00105A0000"));
        }

        [Fact]
        public void OPC_DecodesChannels()
        {
            // "010314390" has an odd number of digits and is dropped; the channel fields 0x0001 to
            // 0x0008 of the full packet show as 1 to 8.
            Assert.StartsWith(", 1, 1, 2, 3, 4, 5, 6, 7, 8", Feed("OPCPlugin", "010314390", "01031439000001000100020003000400050006000700080000"));
        }

        [Fact]
        public void OzoneMotorRPM_DecodesSpeedAndPressure()
        {
            // 0x0BB8 in the packet is the 3000 rpm.
            Assert.Contains("3000", Feed("OzoneMotorRPMPlugin", "010306120", "01030612000BB827940000"));
        }

        [Fact]
        public void PluginHelper_ReadsBitFieldsAcrossDigitsUpToThePacketsLastBit()
        {
            // Resets the running bit index to 0; each read continues where the last one stopped.
            PluginHelper.ResetMSBIntFromHex(0);
            // "A5" is 1010 0101: the first 3 bits give 101.
            Assert.Equal(0b101, PluginHelper.GetNextIntFromBitIndex("A5", 3));
            // The next 5 bits continue after them, giving 00101, which is the packet's last bit.
            Assert.Equal(0b00101, PluginHelper.GetNextIntFromBitIndex("A5", 5));
        }

        [Fact]
        public void RadioStats_WritesHeaderAndRow()
        {
            PluginBase plugin = Load("RadioStatsPlugin");
            Assert.Equal(", RadioID, RadioNumber, snr[db], qos[%]", plugin.OutputCSVHeaderSegment());
            // With no packet parsed, the row holds zero values.
            Assert.Equal(", 0, 0.0, 0.0, 0", plugin.OutputCSVRowSegment(Utc, new RadiosondeFields()));
        }
    }
}
