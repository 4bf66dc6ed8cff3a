using System;
using System.Drawing;
using System.Windows.Forms;

namespace DefaultPlugins
{
    /// <summary>
    /// Shows the latest ozone pump motor speed and pressure.
    /// </summary>
    public class OzoneMotorRPMDataView : UserControl
    {
        private readonly Label valuesLabel = new Label { Location = new Point(3, 3), Size = new Size(294, 54) };

        public OzoneMotorRPMDataView()
        {
            Size = new Size(300, 60);
            Controls.Add(valuesLabel);
        }

        public void UpdateData(DateTime utc, int rpm, double pressureMb)
        {
            if (InvokeRequired)
            {
                // From another thread (the packet thread) the update is passed on to the window thread.
                BeginInvoke(new Action(() => UpdateData(utc, rpm, pressureMb)));
                return;
            }

            valuesLabel.Text = string.Format("Motor: {0} rpm\nPressure: {1:0.0} hPa\nUTC: {2:HH:mm:ss}", rpm, pressureMb, utc);
        }
    }
}
