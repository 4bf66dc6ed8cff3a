using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PluginReference;
using System.Xml.Linq;
using System.Xml;
using System.Linq;
using System.Runtime.InteropServices;
using System.Globalization;

namespace DefaultPlugins
{
    // I've organized the interface for plugins for this application into a base class for plugs,
    // with many functions that must be overridden in a plugin so that information is moved around correctly.
    public class AnasphereSLWCPlugin : PluginBase
    {
        private AnasphereSLWCConfig slwcConfig;
        private Panel configPanel;
        
        // this value will be set from the value of the checkbox in the Config Panel
        private bool multiplyFrequencyByTwo;

        // this value will be set from the textbox in the Config Panel
        private int daisyChainIndex;

        private AnasphereSLWCDataView slwcDataView;

        private Panel dataViewPanel;

        private double wireFrequency = double.NaN;
        private double boardTemperature = double.NaN;

        private const int SLWC_INSTRUMENT_ID = 41;

        public override string InstrumentName
        {
            get
            {
                return "Anasphere SLWC";
            }
        }

        public override string InstrumentDescription
        {
            get
            {
                return "An instrument from Anasphere that measures the supercooled liquid water content in clouds";
            }
        }

        // This function this name is required by the PluginBase class.
        // This function creates a control panel that is used for configuring the parameters of the instrument
        // new instruments will have to specify new parameters, and therefore have to create a new control panel
        public override Panel GetConfigPanel()
        {
            // the AnasphereSLWCConfig contains a proper control panel, so I can add that
            
            // if it is null, we need to initialize it
            if (configPanel == null)
            {
                configPanel = new Panel();
                configPanel.AutoSize = true;
                slwcConfig = new AnasphereSLWCConfig();
                configPanel.Controls.Add(slwcConfig);
            }

            return configPanel;
        }

        // this function reads the user parameters from the configuration fields
        // and then writes them to the global classwide variables;
        // this function is called whenever a user sensor is selected and the main form OK button is pressed
        // or when the user closes the config window by hitting the X or close button
        public override void ParseConfigPanel()
        {
            // my config panel is complicated enough that I'll just store it as a member data of the plugin
            // alternatively, I could go through the panel's controls collection and retrieve the values
            
            multiplyFrequencyByTwo = slwcConfig.MultiplyFrequencyByTwo;
            // The config control must already exist here, since this reads from slwcConfig without
            // a null check.
            daisyChainIndex = slwcConfig.DaisyChainIndex;
        }

        // this function creates a control panel that is used for displaying latest-computed data
        // this is the proper place to initialize the data view, which is the class responsible
        // for creating the actual plots and creating a text display
        // which different instruments can be customized as they see fit
        public override Panel GetDataViewPanel()
        {
            // here we're initializing our data view object
            if (dataViewPanel == null)
            {
                dataViewPanel = new Panel();
                dataViewPanel.Dock = DockStyle.Fill;
                slwcDataView = new AnasphereSLWCDataView();
                dataViewPanel.Controls.Add(slwcDataView);
                // The panel takes the data view's size so that the panel matches the view it
                // holds.
                dataViewPanel.Size = slwcDataView.Size;
            }

            return dataViewPanel;
        }

        // this function writes a snippet of xml into the xmlWriter.  The xmlWriter object is set up to 
        // write legal xml, so rather than writing raw strings, we instead write (fieldname, value) pairs.
        // This snippet of xml is added to the overall Radiosonde raw config file xml.
        public override void OutputRawconfigXML(XmlTextWriter xmlWriter)
        {
            // we're going to call this something unique, so we can identify it later when we
            // parse a Radiosonde raw config file
            xmlWriter.WriteElementString("slwcMultiplyFrequencyByTwo", multiplyFrequencyByTwo.ToString());
            // These element names are the ones ParseRawconfig looks up, so both places must change
            // together.
            xmlWriter.WriteElementString("slwcDaisyChainIndex", daisyChainIndex.ToString());
        }

        // this function reads the configuration parameters from the Radiosonde raw config file
        // each instrument will have to parse out its own unique parameters
        // once these parameters are extracted, we use global class-wide values to store the values
        // for later use
        // this function is called only when a Radiosonde raw config file is loaded
        public override void ParseRawconfig(string filename)
        {
            //XDocument is a class in LINQ for parsing/querying xml documents
            // we call XDocument.Load to open a file and read it into memory; this functions as an idealized xml doc
            // that the rest of the functions we're about to call can query
            XDocument doc = XDocument.Load(filename);

            // In LINQ and its extensions, many fucntions are going to be annotated with the IEnumerable type
            // this refers to a collection which you can iterate (with a foreach loop) over but not index into.
            // it is worth your time to learn about the C# type system

            IEnumerable<XElement> multiplyFrequencyEnumerable = doc.Descendants("slwcMultiplyFrequencyByTwo");

            // Linq's extension methods allow you to query in an sql fashion
            // in this case, we are asking how many of these objects exist
            // we can perform a count on the enumerable (there will only be one, I happen to know)
            if (multiplyFrequencyEnumerable.Count() > 0)
            {
                // bool.Parse accepts the "True"/"False" text written by OutputRawconfigXML and
                // throws on anything else; the multiply flag keeps its current value when the
                // element is absent.
                multiplyFrequencyByTwo = bool.Parse(multiplyFrequencyEnumerable.First().Value);
                // The config control exists only after GetConfigPanel has run, so loading a file
                // before the panel is shown updates just the plugin fields.
                if (slwcConfig != null)
                {
                    slwcConfig.MultiplyFrequencyByTwo = multiplyFrequencyByTwo;
                }

                // I'd also like to load the plugin by default
                Enabled = true;
            }

            IEnumerable<XElement> daisyChainEnumerable = doc.Descendants("slwcDaisyChainIndex");

            // Count() == 0 works as a null value here, which is a consequence of Descendants returning an empty list
            daisyChainIndex = 0;
            if (daisyChainEnumerable.Count() > 0)
            {
                daisyChainIndex = int.Parse(daisyChainEnumerable.First().Value);
            }

            if (slwcConfig != null)
            {
                slwcConfig.DaisyChainIndex = daisyChainIndex;
            }
        }

        // level 1 string parser, the subclass has to split this string up
        // according to its internal ordering.
        public override void ParsePacket(string packet, DateTime dateTimeUTC)
        {
            // I could just put these all into one, but splitting them seems easier to grok

            // The length check comes first, so a short packet is dropped before any field is read.
            if (packet.Length != 20)
                return;

            // get the instrument id
            byte sensorId = byte.Parse(packet.Substring(6, 2), NumberStyles.HexNumber);

            // Packets from other instruments are ignored without touching the stored values.
            if(sensorId != SLWC_INSTRUMENT_ID)
            {
                return;
            }

            byte messageDaisyChainIndex = byte.Parse(packet.Substring(8, 2), NumberStyles.HexNumber);

            // An index of 0 accepts packets from every daisy-chain position; any other index keeps
            // only packets carrying that exact index.
            if (daisyChainIndex > 0 && messageDaisyChainIndex != daisyChainIndex)
                return;

            // The slice value comes from hex characters 12-15 of the packet, most significant byte
            // first; it is read as Kelvin or as hundredths of a hertz depending on its range
            // below.
            int sliceValue = PluginHelper.IntFromMSBHexString(packet.Substring(12, 4));

            // This is messy, but each packet type is indexed within a range
            // 173-350 kelvin are board temps
            // values above 1000 are wire frequency values
            if (sliceValue < 350 && sliceValue > 173)
            {
                // Board temperature arrives in Kelvin; for example 293 becomes 19.85 deg C. Values
                // of 173 or 350 and below/above fall outside this strictly exclusive range and are
                // not taken as temperatures.
                boardTemperature = sliceValue - 273.15;
            }
            else if (sliceValue > 1000)
            {
                // Frequency arrives in hundredths of a hertz, so 123456 becomes 1234.56 Hz, or
                // 2469.12 Hz with doubling on. Values from 350 through 1000 update neither field.
                wireFrequency = sliceValue / 100.0;
                if (multiplyFrequencyByTwo)
                    wireFrequency = wireFrequency * 2;
            }

            // Both values are passed every time, so the one not carried by this packet is the last
            // value kept, or NaN until one has arrived. The data view must already exist, which
            // depends on GetDataViewPanel having been called first.
            slwcDataView.UpdateData(wireFrequency, boardTemperature, dateTimeUTC);
        }

        // Every instrument that supports recording gets a chance to modify the radiosonde CSV
        // with metadata lines
        // really, each plug-in gets a chance to modify the CSV along 4 different
        // functions.
        // Here, we have to write a string with our values for the metadata
        public override string OutputCSVMetadataLines()
        {
            return string.Format("SLWC frequency multiplied by two:, {0}", multiplyFrequencyByTwo.ToString());
        }

        public override string OutputCSVHeaderSegment()
        {
            // The leading comma joins this segment onto the columns written before it; the order
            // must match OutputCSVRowSegment.
            return ", SLWC Frequency [Hz], SLWC Board Temperature [deg C]";
        }

        public override string OutputCSVRowSegment(DateTime dateTimeUTC, RadiosondeFields radiosondeFields)
        {
            // Values not yet received are NaN, which the format writes as NaN rather than as a
            // number.
            return string.Format(", {0:0.00}, {1:0.00}", wireFrequency, boardTemperature);
        }
    }
}
