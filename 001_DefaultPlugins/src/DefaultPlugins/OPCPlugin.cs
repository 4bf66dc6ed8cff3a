/*
 * Decodes hex-text packets from one instrument on a daisy-chained bus, keeps the latest sequence
 * number and eight channel counts, and writes them into CSV rows. GetConfigPanel builds the
 * daisy-chain selector that ParseConfigPanel reads and ParseRawconfig updates, and the chosen
 * index then filters ParsePacket. GetDataViewPanel creates the view that ParsePacket pushes each
 * decoded packet to, so it has to run before the first matching packet arrives. Settings
 * round-trip through the opcEnabled and opcDaisyChainIndex XML elements.
 */
namespace DefaultPlugins
{
    using PluginReference;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
	using System.Xml;
	using System.Xml.Linq;

    public class OPCPlugin : PluginBase
    {
        public OPCPlugin()
            : base()
        {
        }

		private Panel configPanel = null;
		private Panel dataViewPanel = null;
		/// <summary>
		/// Created together with the config panel; ParseConfigPanel reads it without a null check,
		/// so GetConfigPanel must be called first.
		/// </summary>
		private MultipleInstrumentsControl multipleInstrumentsControl = null;
		private OPCDataView opcDataView = null;
		/// <summary>
		/// Zero accepts packets from any position on the chain; a positive value keeps only packets
		/// whose index field matches it.
		/// </summary>
		private int daisyChainIndex = 0;
		private int sequenceNumber;
		/// <summary>
		/// Either empty before the first OPC packet or exactly eight values, because ParsePacket
		/// clears and refills it as a whole.
		/// </summary>
		private List<int> channelData = new List<int>();
		private DateTime dateTimeUTC;
		/// <summary>
		/// Used only for the CSV header, where the 0.0 format prints 1 as "1.0" and 0.3 as "0.3".
		/// </summary>
		private List<double> micronLabels = new List<double>() { 0.3, 0.5, 0.7, 1, 2, 5, 7, 10 };

		public override String InstrumentName
		{
			get { return "MetOne OPC"; }
		}

		public override String InstrumentDescription
		{
			get { return "Optical Particle Counter"; }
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
			daisyChainIndex = multipleInstrumentsControl.DaisyChainIndex;
		}

		public override Panel GetDataViewPanel()
		{
			if (dataViewPanel == null)
			{
				dataViewPanel = new Panel();
				dataViewPanel.Dock = DockStyle.Fill;
				opcDataView = new OPCDataView();
				dataViewPanel.Controls.Add(opcDataView);
				dataViewPanel.Size = opcDataView.Size;
			}
			return dataViewPanel;
		}

		public override void OutputRawconfigXML(XmlTextWriter xmlWriter)
		{
			xmlWriter.WriteElementString("opcEnabled", Enabled.ToString());
			xmlWriter.WriteElementString("opcDaisyChainIndex", daisyChainIndex.ToString());
		}

		public override void ParseRawconfig(String filename)
		{
			XDocument doc = XDocument.Load(filename);

			IEnumerable<XElement> xeEnabled = doc.Descendants("opcEnabled");
			if (xeEnabled.Count() > 0)
			{
				Enabled = Boolean.Parse(xeEnabled.First().Value);
			}

			IEnumerable<XElement> xeDaisyChainIndex = doc.Descendants("opcDaisyChainIndex");
			// Reset first, so a file without the element falls back to accepting any chain index,
			// whereas Enabled keeps its current value when its element is absent.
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
			// Ten characters are the minimum for the ID at chars 6–7 and the chain index at chars
			// 8–9; Byte.Parse throws if those are not hex.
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

			// The sequence number sits at chars 10–13 and channel i starts at 10+4*i, so channel 1
			// starts at 14 and channel 8 at 42.
			if (instrumentID == 57 /* OPC */ && packet.Length == 50)
			{
				sequenceNumber = PluginHelper.IntFromMSBHexString(packet.Substring(10, 4));
				channelData.Clear();
				for (int i = 1; i <= 8; ++i)
				{
					channelData.Add(PluginHelper.IntFromMSBHexString(packet.Substring(10 + 4 * i, 4)));
				}

				this.dateTimeUTC = dateTimeUTC;
				opcDataView.UpdateData(sequenceNumber, channelData);
			}
		}

		public override String OutputCSVMetadataLines()
		{
			return "";
		}

		public override String OutputCSVHeaderSegment()
		{
			StringBuilder builder = new StringBuilder();

			builder.Append(", opc sequence number");
			for (int i = 0; i < 8; ++i)
			{
				builder.Append(string.Format(", opc channel {0:d} ({1:0.0} microns)", i + 1, micronLabels[i]));
			}

			return builder.ToString();
		}

		public override String OutputCSVRowSegment(DateTime dateTimeUTC, RadiosondeFields radiosondeFields)
		{
			StringBuilder builder = new StringBuilder();

			// Until the first OPC packet is decoded this segment is empty rather than nine blank
			// columns.
			if (channelData.Count == 8)
			{
				builder.Append(string.Format(", {0:d}", sequenceNumber));
				for (int i = 0; i < 8; ++i)
				{
					builder.Append(string.Format(", {0:d}", channelData[i]));
				}
			}

			return builder.ToString();
		}
	}
}
