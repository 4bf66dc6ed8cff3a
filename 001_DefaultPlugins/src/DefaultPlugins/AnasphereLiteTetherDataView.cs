using System;
using System.Drawing;
using System.Windows.Forms;

namespace DefaultPlugins
{
    /// <summary>
    /// Shows the latest Anasphere LiteTether wind reading.
    /// </summary>
    public class AnasphereLiteTetherDataView : UserControl
    {
        private readonly Label valuesLabel = new Label { Location = new Point(3, 3), Size = new Size(294, 74) };

        public AnasphereLiteTetherDataView()
        {
            Size = new Size(300, 80);
            Controls.Add(valuesLabel);
        }

        public void UpdateData(string unitId, double windSpeed, int windDir, DateTime utc)
        {
            if (InvokeRequired)
            {
                // From another thread (the packet thread) the update is passed on to the window thread.
                BeginInvoke(new Action(() => UpdateData(unitId, windSpeed, windDir, utc)));
                return;
            }

            valuesLabel.Text = string.Format("Unit: {0}\nWind speed: {1:0.0} m/s\nWind direction: {2} deg\nUTC: {3:HH:mm:ss}", unitId, windSpeed, windDir, utc);
        }
    }
}
