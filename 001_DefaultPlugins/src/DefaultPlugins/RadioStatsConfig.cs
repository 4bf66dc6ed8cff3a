using System.Drawing;
using System.Windows.Forms;

namespace DefaultPlugins
{
    /// <summary>
    /// Config panel of the radio stats plugin, which has nothing to set.
    /// </summary>
    public class RadioStatsConfig : UserControl
    {
        public RadioStatsConfig()
        {
            Size = new Size(240, 30);
            Controls.Add(new Label { Text = "No settings.", Location = new Point(3, 6), AutoSize = true });
        }
    }
}
