/*
 * Decodes 34-character hex packets from a cryogenic frostpoint hygrometer into four measurements
 * and a set of metadata values, and reports them as CSV columns, CSV metadata lines and raw-config
 * XML. ParseConfigPanel copies the preflight entries from the config control and resets every
 * decoded value to NaN or 99999, so values from packets not yet received show those markers.
 * ParsePacket filters on instrument 8 and the configured daisy-chain index, decodes the
 * measurement fields from each accepted packet, stores metadata when characters 10-11 hold 0xFA to
 * 0xFF, and pushes all values to the data view. Both panels must exist before packets arrive,
 * because ParsePacket and ParseConfigPanel use their controls directly.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using PluginReference;

namespace CFH_Plugin
{
    public class CFH_Plugin : PluginBase
    {
        // Change-log for the plugin.
        private string PluginBuilt = "Oct 2023";
        private string PluginVersion = "v 2.0";

        // GUI Panels
        #region User interface

        //  Configuration panel
        private CFH_Config configControl;
        private Panel configPanel;
        /// <summary>
        /// Preflight entries come from the config control in ParseConfigPanel or from
        /// ParseRawconfig, and are kept and written out as text without being parsed.
        /// </summary>
        private string HygrometerNumber;
        private string PreFltDetSig;
        private string PreFltSpecular;

        // Data view panel
        private CFH_DataView dataViewControl;
        private Panel DataViewPanel;

        public override string InstrumentName { get { return "EnSci CFH"; } }
        public override string InstrumentDescription { get { return "EnSci Cryogenic Frostpoint Hygrometer (" + PluginVersion + ")"; } }

        /// <summary>
        /// Builds the panel and its CFH_Config control on the first call; later calls return the
        /// same panel. ParseConfigPanel and ParsePacket read configControl, so this must run before
        /// either of them.
        /// </summary>
        public override Panel GetConfigPanel()
        {
            if (this.configPanel == null)
            {
                this.configPanel = new Panel();

                this.configPanel.AutoSize = true;

                this.configControl = new CFH_Config();
                this.configPanel.Controls.Add(this.configControl);
            }

            return this.configPanel;
        }

        /// <summary>
        /// Creates the data view on the first call, passing the hygrometer number and preflight
        /// strings as they are at that moment; later calls return the same panel without passing
        /// them again. ParsePacket calls UpdateData on this control, so the panel must be built
        /// before packets are parsed.
        /// </summary>
        public override Panel GetDataViewPanel()
        {
            if (this.DataViewPanel == null)
            {
                this.DataViewPanel = new Panel();
                this.DataViewPanel.Dock = DockStyle.Fill;

                this.dataViewControl = new CFH_DataView(HygrometerNumber,PreFltDetSig,PreFltSpecular);
                this.DataViewPanel.Controls.Add(this.dataViewControl);
                this.DataViewPanel.Size = this.dataViewControl.Size;
            }

            return this.DataViewPanel;
        }

        #endregion

        #region Data handling
        // Analyzed data variables
        double MirT;
        double DetS;
        double OptT;
        double DutyCycle;

        // Raw config variables
        int daisyChainIndex;

        // Metadata packet 255 variables
        int SerNo;
        double CodeV;
        /// <summary>
        /// CalA to CalD each come from characters 12-17 of one metadata packet type, 0xFE down to
        /// 0xFB in that order, and stay 99999 until that packet arrives.
        /// </summary>
        int CalA;
        int CalB;
        int CalC;
        int CalD;

        // Metadata packet 254 variables
        double DetSig;
        /// <summary>
        /// Together with DetSig this gives the reflectivity percentage computed in both metadata
        /// outputs.
        /// </summary>
        double SpecSP;

        // Metadata packet 253 variables
        int LEDiDAC;

        // Metadata packet 252 variables
        double SolarOffset;

        // Metadata packet 251 variables
        double MirrorBase;
        double MirrorRise;
        /// <summary>
        /// Labelled "Mirror Delay" in the CSV metadata and "CFH_MirrorPeakCounter" in the XML; both
        /// write this same value.
        /// </summary>
        int MirrorPeakCount;
        double MirrorDecay1;
        double MirrorDecay2;
        double MirrorDecay3;
        double MirrorDecay4;
        double SPTemp;

        // Metadata packet 250 variables
        double PICVers;

        /// <summary>
        /// The leading comma lets the segment follow the host's earlier columns; the four column
        /// names must stay in the same order as the values in OutputCSVRowSegment.
        /// </summary>
        public override string OutputCSVHeaderSegment()
        {
            return ", CFH Mirror Temperature [deg C], CFH Detector Signal [V], CFH Optics Temperature [deg C], CFH Duty Cycle [%]";
        }

        /// <summary>
        /// Builds newline-separated "label:, value" lines from the latest metadata, so each line
        /// becomes two CSV cells. Reflectivity is derived: with DetSig 2.0 and SpecSP 1.5, 100 * (1
        /// - 0.5 / 1.0) gives 50; DetSig equal to SpecSP gives 0 and DetSig 2.5 gives 100. It stays
        /// NaN until both the 0xFC and 0xFE packets have arrived after ParseConfigPanel.
        /// </summary>
        public override string OutputCSVMetadataLines()
        {
            double reflect = 100 * (1 - (2.5 - DetSig) / (2.5 - SpecSP));
            var txtMetaData = "CFH Plugin built:, " + this.PluginBuilt;
            txtMetaData = $"{txtMetaData}\nCFH Hygrometer Number:, {this.HygrometerNumber}";
            txtMetaData = $"{txtMetaData}\nCFH PreFlight Detector Signal:, {PreFltDetSig}";
            txtMetaData = $"{txtMetaData}\nCFH PreFlight Specular signal:, {PreFltSpecular}";
            txtMetaData = $"{txtMetaData}\nCFH Transmitted Serial Number:, {SerNo.ToString()}";
            txtMetaData = $"{txtMetaData}\nCFH CodeVersion:, {CodeV:0.000}";
            txtMetaData = $"{txtMetaData}\nCFH Cal A:, {CalA.ToString()}";
            txtMetaData = $"{txtMetaData}\nCFH Cal B:, {CalB.ToString()}";
            txtMetaData = $"{txtMetaData}\nCFH Cal C:, {CalC.ToString()}";
            txtMetaData = $"{txtMetaData}\nCFH Cal D:, {CalD.ToString()}";
            txtMetaData = $"{txtMetaData}\nCFH LED IDAC:, {LEDiDAC.ToString()}";
            txtMetaData = $"{txtMetaData}\nCFH Detector Signal:, {DetSig:0.00000}";
            txtMetaData = $"{txtMetaData}\nCFH Specular Setpoint:, {SpecSP:0.00000}";
            txtMetaData = $"{txtMetaData}\nCFH Reflectivity:, {reflect:0.00000}";
            txtMetaData = $"{txtMetaData}\nCFH Setpoint Temperature:, {SPTemp:0.00}";
            txtMetaData = $"{txtMetaData}\nCFH Solar Offset:, {SolarOffset.ToString()}";
            txtMetaData = $"{txtMetaData}\nCFH PIC Version:, {PICVers:0.000}";
            txtMetaData = $"{txtMetaData}\nMirror Base:, {MirrorBase:0.00}";
            txtMetaData = $"{txtMetaData}\nMirror Rise:, {MirrorRise:0.00}";
            txtMetaData = $"{txtMetaData}\nMirror Delay:, {MirrorPeakCount.ToString()}";
            txtMetaData = $"{txtMetaData}\nMirror t1:, {MirrorDecay1:0.00}";
            txtMetaData = $"{txtMetaData}\nMirror t2:, {MirrorDecay2:0.00}";
            txtMetaData = $"{txtMetaData}\nMirror t3:, {MirrorDecay3:0.00}";
            txtMetaData = $"{txtMetaData}\nMirror t4:, {MirrorDecay4:0.00}";
            txtMetaData = $"{txtMetaData}\nCFH Daisy Chain Index:, {daisyChainIndex.ToString()}";

            return txtMetaData;
        }

        /// <summary>
        /// Ignores both arguments and returns the last decoded measurements, so each row repeats
        /// the previous values until the next accepted packet, and shows NaN before the first one.
        /// </summary>
        public override string OutputCSVRowSegment(DateTime dateTimeUTC, RadiosondeFields radiosondeFields)
        {
            return $", {MirT:0.000}, {DetS:0.00000}, {OptT:0.000}, {DutyCycle:0.000}";
        }

        /// <summary>
        /// Writes the same values as the CSV metadata, but with default number formatting instead
        /// of fixed decimals. CFH_DaisyChainIndex holds the last index accepted from a packet, or
        /// -1 if none was accepted, and ParseRawconfig reads it back into the config control.
        /// </summary>
        public override void OutputRawconfigXML(XmlTextWriter xmlWriter)
        {
            double reflect = 100 * (1 - (2.5 - DetSig) / (2.5 - SpecSP));
            xmlWriter.WriteElementString("CFH_HygrometerNumber", this.HygrometerNumber);
            xmlWriter.WriteElementString("CFH_PreFlightDetectorSignal", PreFltDetSig);
            xmlWriter.WriteElementString("CFH_PreFlightSpecular", PreFltSpecular);
            xmlWriter.WriteElementString("CFH_TransmittedSerialNumbe", SerNo.ToString());
            xmlWriter.WriteElementString("CFH_CodeVersion", CodeV.ToString());
            xmlWriter.WriteElementString("CFH_CalA", CalA.ToString());
            xmlWriter.WriteElementString("CFH_CalB", CalB.ToString());
            xmlWriter.WriteElementString("CFH_CalC", CalC.ToString());
            xmlWriter.WriteElementString("CFH_CalD", CalD.ToString());
            xmlWriter.WriteElementString("CFH_LEDIDAC", LEDiDAC.ToString());
            xmlWriter.WriteElementString("CFH_DetectorSignal", DetSig.ToString());
            xmlWriter.WriteElementString("CFH_SpecularSetpoint", SpecSP.ToString());
            xmlWriter.WriteElementString("CFH_Reflectivity", reflect.ToString());
            xmlWriter.WriteElementString("CFH_SetpointTemperature", SPTemp.ToString());
            xmlWriter.WriteElementString("CFH_SolarOffset", SolarOffset.ToString());
            xmlWriter.WriteElementString("CFH_PICVersion", PICVers.ToString());
            xmlWriter.WriteElementString("CFH_MirrorBaseline", MirrorBase.ToString());
            xmlWriter.WriteElementString("CFH_MirrorRise", MirrorRise.ToString());
            xmlWriter.WriteElementString("CFH_MirrorPeakCounter", MirrorPeakCount.ToString());
            xmlWriter.WriteElementString("CFH_MirrorDecay1", MirrorDecay1.ToString());
            xmlWriter.WriteElementString("CFH_MirrorDecay2", MirrorDecay2.ToString());
            xmlWriter.WriteElementString("CFH_MirrorDecay3", MirrorDecay3.ToString());
            xmlWriter.WriteElementString("CFH_MirrorDecay4", MirrorDecay4.ToString());
            xmlWriter.WriteElementString("CFH_DaisyChainIndex", daisyChainIndex.ToString());
        }

        /// <summary>
        /// Must run after GetConfigPanel. It resets every decoded value: doubles to NaN, integer
        /// fields to 99999 and the daisy-chain index to -1, which marks values not yet received in
        /// all outputs.
        /// </summary>
        public override void ParseConfigPanel()
        {
            this.HygrometerNumber = this.configControl.HygrometerNumber;
            this.PreFltDetSig = this.configControl.PreFltDetSig;
            this.PreFltSpecular = this.configControl.PreFltSpecular;

            MirT = double.NaN;
            DetS = Double.NaN;
            OptT = Double.NaN;
            DutyCycle = Double.NaN;

            DetSig = Double.NaN;
            SpecSP = Double.NaN;

            SolarOffset = Double.NaN;

            SPTemp = Double.NaN;
            CodeV = Double.NaN;
            PICVers = Double.NaN;

            MirrorBase = Double.NaN;
            MirrorRise = Double.NaN;
            MirrorDecay1 = Double.NaN;
            MirrorDecay2 = Double.NaN;
            MirrorDecay3 = Double.NaN;
            MirrorDecay4 = Double.NaN;

            MirrorPeakCount = 99999;
            LEDiDAC = 99999;
            SerNo = 99999;
            CalA = 99999;
            CalB = 99999;
            CalC = 99999;
            CalD = 99999;
            daisyChainIndex = -1; //Added for daisy chain.
        }

        public override void ParsePacket(string packet, DateTime dateTimeUTC)
        {
            // Only packets from instrument address 8 with a length of 34 characters are handled.
            // The length is checked first, so a short packet is skipped before any field is read.
            if (packet.Length != 34)
            {
                return;
            }
            // Characters 6-7 hold the instrument id as hex; a non-hex pair makes byte.Parse throw.
            if (byte.Parse(packet.Substring(6, 2), NumberStyles.HexNumber) != 8) return;

            // The index is stored only after the filter, so a rejected packet leaves the index
            // shown in the metadata unchanged.
            byte packetDaisyChainIndex = byte.Parse(packet.Substring(8, 2), NumberStyles.HexNumber);
            // A configured index of 0 or less turns the filter off and accepts every chain
            // position; otherwise only packets with the matching index pass.
            if(configControl.DaisyChainIndex > 0 && configControl.DaisyChainIndex != packetDaisyChainIndex) return;   //Check for the payloads plugIndex and the incoming packet's plugIndex.
            daisyChainIndex = packetDaisyChainIndex;

            // Layout after the index: characters 10-15 mirror temperature, 16-21 detector signal,
            // 22-25 optics temperature and 26-29 duty cycle. Characters 10-11 are also the packet
            // type read below, so these four values are decoded from metadata packets too.
            int mirT = PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(10, 6));
            int detS = PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(16, 6));
            // The casts to short make the 4-character fields signed, so 0xFFFF becomes -1.
            short optT = (short)PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(22, 4));
            short dutyCycle = (short)PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(26, 4));

            // Linear scalings of the raw counts; for example optT 1024 gives 53.23 - 10 = 43.23,
            // and mirT 0 gives -140.
            MirT = mirT * 1.1324882507324219e-05 - 140.0;
            DetS = detS * 2.980232238769531e-07;
            OptT = 53.23 - optT * 0.009765625;
            DutyCycle = dutyCycle * 0.00152587890625;

            // Values 0xFA to 0xFF mark metadata packets; any other value is a plain measurement
            // packet and goes straight to the data view update.
            switch (byte.Parse(packet.Substring(10, 2), NumberStyles.HexNumber))
            {
                case 0xFF:
                    SerNo = PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(12, 6));
                    // Example: 0x03E8 is 1000, which gives a code version of 1.000. MirrorBase
                    // reuses the dutyCycle decoded above, so it depends on that step running
                    // first.
                    CodeV = 0.001 * (ushort)PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(18, 4));
                    MirrorBase = dutyCycle * 0.01;
                    // Called after the fields are stored, so it sees the new values; every
                    // metadata case follows the same order.
                    ReoutputCSVMetadataAndRawconfig();
                    break;
                case 0xFE:
                    CalA = PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(12, 6));
                    SpecSP = (ushort)PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(18, 4)) * 0.0000762939453125; // 2.5/2^15
                    // Characters 26-27 and 28-29 carry one-byte values here; 0x1E is 30, which
                    // gives a rise of 3.0.
                    MirrorRise = (ushort)PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(26, 2)) * 0.1;
                    MirrorPeakCount = PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(28, 2));
                    ReoutputCSVMetadataAndRawconfig();
                    break;
                case 0xFD:
                    CalB = PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(12, 6));
                    LEDiDAC = PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(18, 4));
                    MirrorDecay1 = (ushort)PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(26, 2)) * 0.1;
                    MirrorDecay2 = (ushort)PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(28, 2)) * 0.1;
                    ReoutputCSVMetadataAndRawconfig();
                    break;
                case 0xFC:
                    CalC = PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(12, 6));
                    DetSig = (ushort)PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(18, 4)) * 0.0000762939453125; // 2.5/2^15
                    MirrorDecay3 = (ushort)PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(26, 2)) * 0.1;
                    MirrorDecay4 = (ushort)PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(28, 2)) * 0.1;
                    ReoutputCSVMetadataAndRawconfig();
                    break;
                case 0xFB:
                    CalD = PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(12, 6));
                    // The short cast keeps the sign: 0xFF00 is -256, and -256 / 655.36 gives
                    // -0.390625.
                    SPTemp = (short)PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(18, 4)) / 655.36;
                    SolarOffset = (ushort)PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(26, 2)) * 0.1;
                    ReoutputCSVMetadataAndRawconfig();
                    break;
                // Characters 12-17 are read as decimal digits: "001234" gives 1234 and a PIC
                // version of 1.234. Letters make ushort.Parse throw a FormatException, and values
                // above 65535 throw an OverflowException.
                case 0xFA:
                    //No need for hex-decimal at this point.
                    PICVers = 0.001 * ushort.Parse(packet.Substring(12, 6));
                    // SolarOffset is scaled by 0.1 as in the 0xFB packet, and whichever of the
                    // two packets arrives last sets the value.
                    SolarOffset = (ushort)PluginReference.PluginHelper.IntFromMSBHexString(packet.Substring(18, 2)) * 0.1;
                    ReoutputCSVMetadataAndRawconfig();
                    break;
            }

            // Pass updated data onto the data view control
            dataViewControl.UpdateData(MirT, DetS, OptT, DutyCycle, daisyChainIndex,
                                SerNo, CodeV, CalA, CalB, CalC, CalD,
                                DetSig, SpecSP, SPTemp, SolarOffset, PICVers,
                                MirrorBase, MirrorRise,
                                MirrorDecay1, MirrorDecay2, MirrorDecay3, MirrorDecay4, MirrorPeakCount,
                                LEDiDAC);

        }
        #endregion

        /// <summary>
        /// Loads saved settings. Each preflight element that is found is stored, copied into the
        /// config control if it exists, and sets Enabled. Only the first matching element is used.
        /// </summary>
        public override void ParseRawconfig(string filename)
        {
            XDocument xDoc = XDocument.Load(filename);

            var rawConfigElements = xDoc.Descendants("CFH_HygrometerNumber");
            if (rawConfigElements.Count() > 0)
            {
                HygrometerNumber = rawConfigElements.First().Value;
                if (configControl != null)
                {
                    configControl.HygrometerNumber = HygrometerNumber;
                }

                // Enabled is switched on only when one of these elements is present, so a file
                // without them leaves it unchanged.
                Enabled = true;
            }

            var rawPreFltDetSig = xDoc.Descendants("CFH_PreFlightDetectorSignal");
            if (rawPreFltDetSig.Count() > 0)
            {
                PreFltDetSig = rawPreFltDetSig.First().Value;
                if (configControl != null)
                {
                    configControl.PreFltDetSig = PreFltDetSig;
                }

                Enabled = true;
            }

            var rawPreFltSpecular = xDoc.Descendants("CFH_PreFlightSpecular");
            if (rawPreFltSpecular.Count() > 0)
            {
                PreFltSpecular = rawPreFltSpecular.First().Value;
                if (configControl != null)
                {
                    configControl.PreFltSpecular = PreFltSpecular;
                }

                Enabled = true;
            }

            var CFH_DaisyChainIndex = xDoc.Descendants("CFH_DaisyChainIndex");
            // A missing CFH_DaisyChainIndex gives 0, and a non-integer value makes int.Parse
            // throw. The loaded index reaches only the config control, which ParsePacket reads for
            // filtering, so a saved -1 or 0 leaves the filter off. The daisyChainIndex field
            // itself is set only by accepted packets.
            int current_daisyChainIndex = 0;
            if (CFH_DaisyChainIndex.Count() > 0)
            {
                current_daisyChainIndex = int.Parse(CFH_DaisyChainIndex.First().Value);
            }

            if (configControl != null)
            {
                configControl.DaisyChainIndex = current_daisyChainIndex;  //This is only the GUI value.
            }
        }
    }
}
