using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DefaultPlugins
{
    /// <summary>
    /// Shows the latest OPC sequence number and channel counts.
    /// </summary>
    public class OPCDataView : UserControl
    {
        private readonly Label valuesLabel = new Label { Location = new Point(3, 3), Size = new Size(294, 44) };

        public OPCDataView()
        {
            Size = new Size(300, 50);
            Controls.Add(valuesLabel);
        }

        public void UpdateData(int seq, List<int> channels)
        {
            if (InvokeRequired)
            {
                // From another thread (the packet thread, which reuses its list) a copy is passed on to the window thread.
                List<int> copy = new List<int>(channels);
                BeginInvoke(new Action(() => UpdateData(seq, copy)));
                return;
            }

            // The plugin reuses its list, so only its values are kept here.
            valuesLabel.Text = string.Format("Sequence: {0}\nChannels: {1}", seq, string.Join(", ", channels.ToArray()));
        }
    }
}
