/*
 * Decodes motor-speed and pressure packets from one instrument on a daisy-chained hex-text bus and
 * writes the latest pair into each CSV row. The config panel's daisy-chain selector sets the index
 * that ParsePacket filters on, and ParseRawconfig restores it from the ozoneMotorRPMMonitor XML
 * elements. GetDataViewPanel must create the view before the first matching packet, because
 * ParsePacket pushes every decoded reading to it.
 */
namespace DefaultPlugins
{
    using PluginReference;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
	using System.Xml;
	using System.Xml.Linq;

    internal class OzoneMotorRPMPlugin : PluginBase
    {
		public OzoneMotorRPMPlugin()
			: base()
		{
		}

		private Panel configPanel = null;
		private Panel dataViewPanel = null;
		private OzoneMotorRPMDataView ozoneRPMDataView = null;
		private MultipleInstrumentsControl multipleInstrumentsControl = null;
		private int daisyChainIndex = 0;
		/// <summary>
		/// Stays 0 until a matching packet arrives, and each CSV row repeats the last value until
		/// the next one.
		/// </summary>
		private int motorRPM = 0;
		private DateTime dateTimeUTC = DateTime.MinValue;
		/// <summary>
		/// NaN until the first packet, so earlier CSV rows show NaN in the pressure column.
		/// </summary>
		private double pressure = Double.NaN;

		const int OZONE_RPM_INSTRUMENT_ID = 18;
		const int OZONE_RPM_PACKET_LENGTH = 22;

		public override String InstrumentName
		{
			get { return "Ozone Motor RPM Monitor"; }
		}

		public override String InstrumentDescription
		{
			get { return "A DALMELIA GMD balloon valve cutter, used as an XDATA pressure/temperature instrument"; }
		}

		public override Panel GetConfigPanel()
		{
			if (configPanel == null)
			{
				configPanel = new Panel();
				configPanel.AutoSize = true;

				multipleInstrumentsControl = new MultipleInstrumentsControl();
				configPanel.Controls.Add(multipleInstrumentsControl);
			}

			return configPanel;
		}

		public override void ParseConfigPanel()
		{
			// Reads the selector created by GetConfigPanel, which therefore has to be called
			// first.
			daisyChainIndex = multipleInstrumentsControl.DaisyChainIndex;
		}

		public override Panel GetDataViewPanel()
		{
			if (dataViewPanel == null)
			{
				dataViewPanel = new Panel();
				dataViewPanel.Dock = DockStyle.Fill;
				ozoneRPMDataView = new OzoneMotorRPMDataView();
				dataViewPanel.Controls.Add(ozoneRPMDataView);
				dataViewPanel.Size = ozoneRPMDataView.Size;
			}

			return dataViewPanel;
		}

		public override void OutputRawconfigXML(XmlTextWriter xmlWriter)
		{
			xmlWriter.WriteElementString("ozoneMotorRPMMonitorEnabled", Enabled.ToString());
			xmlWriter.WriteElementString("ozoneMotorRPMMonitorDaisyChainIndex", daisyChainIndex.ToString());
		}

		public override void ParseRawconfig(String filename)
		{
			XDocument doc = XDocument.Load(filename);

			IEnumerable<XElement> xeEnabled = doc.Descendants("ozoneMotorRPMMonitorEnabled");
			if (xeEnabled.Count() > 0)
			{
				Enabled = Boolean.Parse(xeEnabled.First().Value);
			}

			IEnumerable<XElement> xeDaisyChainIndex = doc.Descendants("ozoneMotorRPMMonitorDaisyChainIndex");
			// A missing element resets filtering to accept any chain index, while a missing
			// enabled element leaves Enabled as it was.
			daisyChainIndex = 0;
			if (xeDaisyChainIndex.Count() > 0)
			{
				daisyChainIndex = Int32.Parse(xeDaisyChainIndex.First().Value);
			}

			if (multipleInstrumentsControl != null)
			{
				multipleInstrumentsControl.DaisyChainIndex = daisyChainIndex;
			}
		}

		public override void ParsePacket(String packet, DateTime dateTimeUTC)
		{
			// Guarantees the ID at chars 6–7 and the chain index at chars 8–9 can be read;
			// Byte.Parse throws on non-hex text there.
			if (packet.Length < 10)
			{
				return;
			}

			Byte instrumentID = Byte.Parse(packet.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
			Byte instrumentDaisyChainIndex = Byte.Parse(packet.Substring(8, 2), System.Globalization.NumberStyles.HexNumber);

			// if we have a daisy-chain index set, make sure the packet matches
			if ((daisyChainIndex > 0) && (instrumentDaisyChainIndex != daisyChainIndex))
			{
				return;
			}

			// Only packets of exactly 22 characters are decoded; others carrying this ID are
			// ignored.
			if (instrumentID == OZONE_RPM_INSTRUMENT_ID && packet.Length == OZONE_RPM_PACKET_LENGTH)
			{
				motorRPM = PluginHelper.IntFromMSBHexString(packet.Substring(10, 4));
				// The raw field is in tenths, so a decoded 10132 becomes 1013.2 mb.
				pressure = PluginHelper.IntFromMSBHexString(packet.Substring(14, 4)) / 10.0;
				this.dateTimeUTC = dateTimeUTC;

				ozoneRPMDataView.UpdateData(dateTimeUTC, motorRPM, pressure);
			}
		}

		public override String OutputCSVMetadataLines()
		{
			return "";
		}

		public override String OutputCSVHeaderSegment()
		{
			return ", ozone motor speed [RPM], ozone motor rpm monitor pressure [mb]";
		}

		public override String OutputCSVRowSegment(DateTime dateTimeUTC, RadiosondeFields radiosondeFields)
		{
			// Unlike the OPC plugin this always emits both columns, using the last decoded values
			// or the defaults.
			return string.Format(", {0:d}, {1:0.0}", motorRPM, pressure);
		}
	}
}
