/*
 * Converts incoming JSON messages from a radio receiver into data-view updates and CSV output.
 * processJSONObj copies the radio number, centre frequency, EbNodB and QOS_15 into fields. It
 * sends them to the first or second row of the data view depending on the radio number, then
 * passes the samp_fft array on as doubles. The CSV methods read those same fields, so each row
 * reflects the last message that was processed. The view is only updated once GetDataViewPanel has
 * created it, but messages keep updating the fields before that.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Text;

namespace PluginReference
{
    class RadioStatsPlugin : PluginBase
    {
        private Panel configPanel;
        private Panel dataViewPanel;
        private DefaultPlugins.RadioStatsDataView dataView;
        private DefaultPlugins.RadioStatsConfig configView;

        public int radio_id, radio_num;
        private float freq1, snr1, qos1;

        public override string InstrumentName
        {
            get { return "Radio Stats"; }
        }

        public override string InstrumentDescription
        {
            get { return "Receive Stats from Radio Receiver"; }
        }

        //return the configuration panel for the configuration window in the UI
        public override Panel GetConfigPanel()
        {
            // Built lazily on the first call, so later calls return the same panel and config
            // control.
            if (configPanel == null)
            {
                configPanel = new Panel();
                configPanel.AutoSize = true;
                configView = new DefaultPlugins.RadioStatsConfig();
                configPanel.Controls.Add(configView);

            }

            return configPanel;
        }

        //callback used when the config window closes
        public override void ParseConfigPanel()
        {
        }

        //Return the panel that is shown in the tab view
        public override Panel GetDataViewPanel()
        {
            if (dataViewPanel == null)
            {
                dataViewPanel = new Panel();
                dataViewPanel.Dock = DockStyle.Fill;
                dataView = new DefaultPlugins.RadioStatsDataView();
                dataViewPanel.Controls.Add(dataView);
                dataViewPanel.Size = dataView.Size;
            }

            return dataViewPanel;
        }

        public override void OutputRawconfigXML(XmlTextWriter xmlWriter)
        {
        }

        public override void ParseRawconfig(string filename)
        {
        }

        //parse the JSON object and update plugin data and data view
        public override void processJSONObj(dynamic obj)
        {
            // A null message leaves every field at its previous value.
            if (obj == null)
                return;
            // A missing JSON member or a failed cast throws here and is only logged, so fields
            // assigned before the failure keep their new values and later fields keep their old
            // ones.
            try
            {
                // radio_id is reset on every message, so updates and CSV rows always carry 0 from
                // here.
                radio_id = 0;
                
                radio_num = (int)obj.radio_num;
                freq1 = (float)obj.center_freq;
                snr1 = (float)obj.stats.EbNodB;
                qos1 = (float)obj.stats.QOS_15;
                Console.WriteLine("RADIO {0}-{1} Freq: {2}, snr: {3}, QOS: {4}", 999, radio_num, freq1,snr1,qos1);
                // Only radio numbers 0 and 1 reach a stats row; any other number still updates the
                // fields and the FFT.
                if (dataView != null && radio_num == 0)
                {
                    // The frequency is divided by 1e6 for display, so a center_freq of 433000000
                    // is shown as 433.
                    dataView.updateData1(radio_id, radio_num, 
                        freq1/1e6, snr1, 0.0, qos1, 0.0, 0.0, 0.0);
                }
                if (dataView != null && radio_num==1)
                {
                    dataView.updateData2(radio_id, radio_num,
                        freq1/1e6, snr1, 0.0, qos1, 0.0, 0.0, 0.0);
                }

                Console.WriteLine("Sample FFT has: " + obj.stats.samp_fft.Count);

                // Each samp_fft element is cast to double; an empty array produces no FFT update.
                double[] fftdata = new double[obj.stats.samp_fft.Count];
                for (int i = 0; i<obj.stats.samp_fft.Count;i++)
                    fftdata[i] = (double)(obj.stats.samp_fft[i]);

                if (dataView != null && fftdata != null && fftdata.Length> 0)
                {
                    // updateFFT receives any radio number, unlike the two stats rows above.
                    dataView.updateFFT(radio_num, fftdata);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error processing data in radiostats: " + ex);
            }

        }

        public override void ParsePacket(String packet, DateTime dateTimeUTC)
        {
        }

        public override string OutputCSVMetadataLines()
        {
            StringBuilder formatStrBuilder = new StringBuilder();

            //Output metadata key-val lines
            formatStrBuilder.AppendLine(string.Format("Radio Frequency:, {0:0.0}", freq1));

            return formatStrBuilder.ToString();
        }

        public override string OutputCSVHeaderSegment()
        {
            StringBuilder formatStrBuilder = new StringBuilder();
            formatStrBuilder.Append(", RadioID");
            formatStrBuilder.Append(", RadioNumber");
            formatStrBuilder.Append(", snr[db]");
            formatStrBuilder.Append(", qos[%]");
            return formatStrBuilder.ToString();
        }

        public override string OutputCSVRowSegment(DateTime dateTimeUTC, RadiosondeFields radiosondeFields)
        {
            StringBuilder formatStrBuilder = new StringBuilder();
            // These four values line up with the four columns from OutputCSVHeaderSegment. Because
            // radio_num is an int formatted with "0.0", radio 1 is written as 1.0.
            formatStrBuilder.Append(string.Format(", {0:0}, {1:0.0}, {2:0.0}, {3:0}", radio_id, radio_num, snr1, qos1));
            return formatStrBuilder.ToString();
        }

    }
}
