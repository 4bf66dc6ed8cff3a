using System;
using System.Drawing;
using System.Windows.Forms;

namespace DefaultPlugins
{
    /// <summary>
    /// Shows the latest Anasphere SLWC wire frequency and board temperature.
    /// </summary>
    public class AnasphereSLWCDataView : UserControl
    {
        private readonly Label valuesLabel = new Label { Location = new Point(3, 3), Size = new Size(294, 54) };

        public AnasphereSLWCDataView()
        {
            Size = new Size(300, 60);
            Controls.Add(valuesLabel);
        }

        public void UpdateData(double freqHz, double boardTempC, DateTime utc)
        {
            if (InvokeRequired)
            {
                // From another thread (the packet thread) the update is passed on to the window thread.
                BeginInvoke(new Action(() => UpdateData(freqHz, boardTempC, utc)));
                return;
            }

            valuesLabel.Text = string.Format("Wire frequency: {0:0.00} Hz\nBoard temperature: {1:0.00} C\nUTC: {2:HH:mm:ss}", freqHz, boardTempC, utc);
        }
    }
}
