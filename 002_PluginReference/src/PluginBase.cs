using System;
using System.Windows.Forms;
using System.Xml;
using System.Windows;

namespace PluginReference
{
    /// <summary>
    /// Base type for add-on instruments; ToString returns InstrumentName so instances can be listed
    /// directly in a checked list box.
    /// </summary>
    public abstract class PluginBase
    {
        public abstract string InstrumentName { get; }
        public abstract string InstrumentDescription { get; }
        public bool Enabled { get; set; } //this property is automatically implemented

        /// <summary>
        /// Callback a plugin can invoke to have the CSV metadata and raw config written out again;
        /// it may be null if never assigned.
        /// </summary>
        public Action ReoutputCSVMetadataAndRawconfig { get; set; }

        public PluginBase()
        {
            // Plugins start disabled until selected.
            Enabled = false;
        }

        /// <summary>
        /// Default does nothing, so plugins that ignore JSON input need not override it.
        /// </summary>
        public virtual void processJSONObj(Object obj)
        {
        }

        public abstract Panel GetConfigPanel();
        public abstract void ParseConfigPanel();

        public abstract Panel GetDataViewPanel();

        /// <summary>
        /// Outputs the raw configuration data in xml form.
        /// </summary>
        /// <param name="xmlWriter"></param>
        public abstract void OutputRawconfigXML(XmlTextWriter xmlWriter);

        /// <summary>
        /// Parses the raw configuration .xml into its member variables.
        /// </summary>
        public abstract void ParseRawconfig(string filename);

        /// <summary>
        /// Called per received hex packet with its UTC timestamp.
        /// </summary>
        public abstract void ParsePacket(string packet, DateTime dateTimeUTC);

        /// <summary>
        /// Outputs the CSV metadata lines, each beginning with @. Should not end with a newline.
        /// </summary>
        public abstract string OutputCSVMetadataLines();
        /// <summary>
        /// Outputs a portion of the CSV header line corresponding to this plugin. This string is appended in sequential order of the plugins.
        /// </summary>
        public abstract string OutputCSVHeaderSegment();
        /// <summary>
        /// Outputs a portion of the CSV row corresponding to this plugin. This string is appended in sequential order of the plugins.
        /// </summary>
        public abstract string OutputCSVRowSegment(DateTime dateTimeUTC, RadiosondeFields radiosondeFields);

        public override string ToString()
        {
            //overwritten to allow us to just input the instance into the CheckedListBoxItems collection
            return InstrumentName;
        }
    }
    /// <summary>
    /// Balloon readings passed to each plugin's CSV row segment.
    /// </summary>
    public class RadiosondeFields
    {
        public double Pressure { get; set; }
        public double Temperature { get; set; }
        public double Humidity { get; set; }
        public DateTime DateTimeReceived { get; set; }
        public double Altitude { get; set; }
        public bool isAscending { get; set; }
        public RadiosondeFields()
        {
            // NaN and DateTime.MinValue mark readings not yet received.
            Pressure = double.NaN;
            Temperature = double.NaN;
            Humidity = double.NaN;
            DateTimeReceived = DateTime.MinValue;
            Altitude = double.NaN;
            isAscending = true;
        }
        /// <summary>
        /// Altitude is left at 0 and isAscending at false here, unlike the parameterless
        /// constructor.
        /// </summary>
        public RadiosondeFields(double pressure, double temperature, double humidity, DateTime dateTimeReceived)
        {
            Pressure = pressure;
            Temperature = temperature;
            Humidity = humidity;
            DateTimeReceived = dateTimeReceived;
        }
    }
}
