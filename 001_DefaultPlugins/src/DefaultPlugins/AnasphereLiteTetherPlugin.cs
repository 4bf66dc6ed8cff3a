/*
 * Decodes wind packets from instrument 42 into wind speed and direction, shows them in the data
 * view and adds three CSV columns. The daisy-chain index comes from a MultipleInstrumentsControl
 * through ParseConfigPanel or from the raw-config XML, and ParsePacket uses it to drop packets
 * from other chain positions. Two packet types are handled: 0x01 carries wind only, and 0x02 also
 * carries a four-character unit identifier that is kept for later packets.
 */
using System;
using System.Linq;
using PluginReference;
using System.Windows.Forms;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

namespace DefaultPlugins
{
  /// <summary>
  /// This plugin provides config panel and dataviewpanel for an Anasphere LiteTether sonde. The windspeed data is transferred with Instrument ID 42.
  /// </summary>
  public class AnasphereLiteTetherPlugin : PluginBase
  {
    // Data handling
    string unitIdentifier = "";
    /// <summary>
    /// Stays NaN until the first data packet, so CSV rows before then show NaN; windDir starts at 0
    /// instead.
    /// </summary>
    double windSpeed = double.NaN;
     
    // User Interface
    Panel configPanel = null;
    Panel dataViewPanel = null;
    AnasphereLiteTetherDataView anasphereDataView = null;

    // Configuration Variables
    PluginReference.MultipleInstrumentsControl multipleInstrumentsControl;
    /// <summary>
    /// A value of 0 accepts packets from every chain position; a positive value keeps only that
    /// position.
    /// </summary>
    int daisyChainIndex = 0;

    //Variables
    int windDir;
   
    // Constants
    const int ANASPHERE_INSTRUMENT_ID = 42;
    public override string InstrumentName { get { return "Anasphere LiteTether"; } }
    public override string InstrumentDescription { get { return "A tether sonde from Anasphere that measures winds from a tethered balloon payload"; } }

    #region  User interface
    /// <summary>
    /// Created on the first call; ParseConfigPanel reads multipleInstrumentsControl, so this must
    /// run first.
    /// </summary>
    public override Panel GetConfigPanel()
    {
      if (this.configPanel == null)
      {
        this.configPanel = new Panel();
        this.configPanel.AutoSize = true;
        this.multipleInstrumentsControl = new PluginReference.MultipleInstrumentsControl();
        this.configPanel.Controls.Add(this.multipleInstrumentsControl);
      }

      return this.configPanel;
    }

    public override void ParseConfigPanel()
    {
      daisyChainIndex = this.multipleInstrumentsControl.DaisyChainIndex;
    }

    /// <summary>
    /// ParsePacket calls UpdateData on anasphereDataView, so this panel must be built before
    /// packets arrive.
    /// </summary>
    public override Panel GetDataViewPanel()
    {
      if (this.dataViewPanel == null)
      {
        this.dataViewPanel = new Panel();
        this.dataViewPanel.Dock = DockStyle.Fill;

        this.anasphereDataView = new AnasphereLiteTetherDataView();
        this.dataViewPanel.Controls.Add(this.anasphereDataView);
        this.dataViewPanel.Size = this.anasphereDataView.Size;
      }

      return this.dataViewPanel;
    }
    #endregion

    #region File storage
    #region Raw data file

    public override void OutputRawconfigXML(XmlTextWriter xmlWriter)
    {
      xmlWriter.WriteElementString("anasphereLiteTetherEnabled", Enabled.ToString());
      xmlWriter.WriteElementString("anasphereLiteTetherDaisyChainIndex", daisyChainIndex.ToString());
    }

    /// <summary>
    /// Enabled changes only when its element exists; Boolean.Parse accepts the True/False text that
    /// OutputRawconfigXML writes. A missing index resets to 0, which turns the chain filter off.
    /// </summary>
    public override void ParseRawconfig(string filename)
    {
      XDocument xDoc = XDocument.Load(filename);

      var enabled = xDoc.Descendants("anasphereLiteTetherEnabled");
      if (enabled.Count() > 0)
      {
        this.Enabled = Boolean.Parse(enabled.First().Value);
      }

      var daisyChainIndexElements = xDoc.Descendants("anasphereLiteTetherDaisyChainIndex");
      daisyChainIndex = 0;
      if (daisyChainIndexElements.Count() > 0)
      {
        daisyChainIndex = Int32.Parse(daisyChainIndexElements.First().Value);
      }

      if (this.multipleInstrumentsControl != null)
      {
        this.multipleInstrumentsControl.DaisyChainIndex = this.daisyChainIndex;
      }
    }

    #endregion

    #region Data packet Packet
    public override void ParsePacket(string packet, DateTime dateTimeUTC)
    {
      // Only 12 characters are guaranteed here; each packet-type branch also checks that the
      // packet holds the characters it reads.
      if (packet.Length < 12)
      {
        return;
      }

      if (byte.Parse(packet.Substring(6, 2), NumberStyles.HexNumber) != ANASPHERE_INSTRUMENT_ID) { return; }  

      byte daisychain_index = byte.Parse(packet.Substring(8, 2), NumberStyles.HexNumber);
      if (daisyChainIndex > 0 && daisychain_index != daisyChainIndex) { return; }

      // Example type 0x01 packet: characters 12-15 "00FA" give 250, so the wind speed is 25.0 m/s,
      // and characters 16-19 give the direction as a whole number. Unknown types, and packets too
      // short for their type, are ignored without updating anything.
      int packetType = PluginHelper.IntFromMSBHexString(packet.Substring(10, 2));
      if (packetType == 0x01 && packet.Length >= 20)  //<-- This is a data line
        {                                
        int wind_X10 = PluginHelper.IntFromMSBHexString(packet.Substring(12, 4));
        this.windSpeed = wind_X10 / 10.0; //float 1 decimal
        this.windDir = PluginHelper.IntFromMSBHexString(packet.Substring(16, 4));   //int       
        anasphereDataView.UpdateData(this.unitIdentifier, this.windSpeed, this.windDir, dateTimeUTC);

      }
      else if (packetType == 0x02 && packet.Length >= 24)  //<-- Data line with unit identifier
      {
        // Retrieve unit identifier.
        unitIdentifier= packet.Substring(12, 4);         
        // The unit identifier above is kept as the four raw characters, not converted from hex,
        // and later 0x01 packets reuse it.
        int wind_X10 = PluginHelper.IntFromMSBHexString(packet.Substring(16, 4));
        this.windSpeed = wind_X10 / 10.0;
        this.windDir = PluginHelper.IntFromMSBHexString(packet.Substring(20, 4));
        anasphereDataView.UpdateData(this.unitIdentifier, this.windSpeed, this.windDir, dateTimeUTC);
      }

    }
    #endregion

    #region CSV file
    public override string OutputCSVMetadataLines()
    {
      return "";
    }

    public override string OutputCSVHeaderSegment()
    {
      return ", anasphere litetether unit identifier, anasphere litetether wind speed [m/s], anasphere litetether wind direction [deg]";
    }

    /// <summary>
    /// Prints the last decoded values, speed with one decimal and direction as an integer, so each
    /// row repeats them until the next packet.
    /// </summary>
    public override string OutputCSVRowSegment(DateTime dateTimeUTC, RadiosondeFields radiosondeFields)
    {
      return String.Format(", {0}, {1:0.0}, {2:d}", this.unitIdentifier,this.windSpeed,this.windDir);
    }
    #endregion
    #endregion 
  }
}
