using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DefaultPlugins
{
    /// <summary>
    /// Shows the statistics of radios 0 and 1 and the size and peak of the latest spectrum.
    /// </summary>
    public class RadioStatsDataView : UserControl
    {
        private readonly Label radio1Label = new Label { Location = new Point(3, 3), Size = new Size(294, 40) };
        private readonly Label radio2Label = new Label { Location = new Point(3, 46), Size = new Size(294, 40) };
        private readonly Label fftLabel = new Label { Location = new Point(3, 89), Size = new Size(294, 28) };

        public RadioStatsDataView()
        {
            Size = new Size(300, 120);
            Controls.AddRange(new Control[] { radio1Label, radio2Label, fftLabel });
        }

        public void updateData1(int radioId, int radioNum, double frequencyMHz, double snr, double stat5, double qos, double stat7, double stat8, double stat9)
        {
            if (InvokeRequired)
            {
                // From another thread (the packet thread) the update is passed on to the window thread.
                BeginInvoke(new Action(() => updateData1(radioId, radioNum, frequencyMHz, snr, stat5, qos, stat7, stat8, stat9)));
                return;
            }

            radio1Label.Text = StatsText(radioId, radioNum, frequencyMHz, snr, qos);
        }

        public void updateData2(int radioId, int radioNum, double frequencyMHz, double snr, double stat5, double qos, double stat7, double stat8, double stat9)
        {
            if (InvokeRequired)
            {
                // From another thread (the packet thread) the update is passed on to the window thread.
                BeginInvoke(new Action(() => updateData2(radioId, radioNum, frequencyMHz, snr, stat5, qos, stat7, stat8, stat9)));
                return;
            }

            radio2Label.Text = StatsText(radioId, radioNum, frequencyMHz, snr, qos);
        }

        public void updateFFT(int radioNum, double[] fftData)
        {
            if (InvokeRequired)
            {
                // From another thread (the packet thread) the update is passed on to the window thread.
                BeginInvoke(new Action(() => updateFFT(radioNum, fftData)));
                return;
            }

            fftLabel.Text = string.Format("Radio {0} spectrum: {1} bins, peak {2:0.0}", radioNum, fftData.Length, fftData.Max());
        }

        private static string StatsText(int radioId, int radioNum, double frequencyMHz, double snr, double qos)
        {
            return string.Format("Radio {0}-{1}: {2:0.000} MHz\nSNR {3:0.0} dB, QOS {4:0} %", radioId, radioNum, frequencyMHz, snr, qos);
        }
    }
}
