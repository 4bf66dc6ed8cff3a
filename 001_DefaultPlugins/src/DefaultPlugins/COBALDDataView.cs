using System;
using System.Drawing;
using System.Windows.Forms;

namespace DefaultPlugins
{
    /// <summary>
    /// Shows the latest COBALD backscatter reading.
    /// </summary>
    public class COBALDDataView : UserControl
    {
        private readonly Label valuesLabel = new Label { Location = new Point(3, 3), Size = new Size(294, 94) };

        public COBALDDataView()
        {
            Size = new Size(300, 100);
            Controls.Add(valuesLabel);
        }

        public void UpdateData(int sondeNo, double red, double blue, double redMon, double blueMon, double intTempC)
        {
            if (InvokeRequired)
            {
                // From another thread (the packet thread) the update is passed on to the window thread.
                BeginInvoke(new Action(() => UpdateData(sondeNo, red, blue, redMon, blueMon, intTempC)));
                return;
            }

            valuesLabel.Text = string.Format("Sonde: {0}\nRed backscatter: {1}\nBlue backscatter: {2}\nRed monitor: {3}\nBlue monitor: {4}\nInternal temperature: {5:0.00} C",
                sondeNo, red, blue, redMon, blueMon, intTempC);
        }
    }
}
