using System;
using System.Drawing;
using System.Windows.Forms;

namespace DefaultPlugins
{
    /// <summary>
    /// Shows the latest DALMELIA valve cutter reading.
    /// </summary>
    public class DALMELIAValveCutterDataView : UserControl
    {
        private readonly Label valuesLabel = new Label { Location = new Point(3, 3), Size = new Size(294, 84) };

        public DALMELIAValveCutterDataView()
        {
            Size = new Size(300, 90);
            Controls.Add(valuesLabel);
        }

        public void UpdateData(double p, double pSensT, double boardTC, int heaterPWM, double battV)
        {
            if (InvokeRequired)
            {
                // From another thread (the packet thread) the update is passed on to the window thread.
                BeginInvoke(new Action(() => UpdateData(p, pSensT, boardTC, heaterPWM, battV)));
                return;
            }

            valuesLabel.Text = string.Format("Pressure: {0:0.00} hPa\nPressure sensor temperature: {1:0.00} C\nBoard temperature: {2:0.00} C\nHeater PWM: {3}\nBattery: {4:0.0} V",
                p, pSensT, boardTC, heaterPWM, battV);
        }
    }
}
