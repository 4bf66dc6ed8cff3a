/*
 * Adds one check box below the base class's daisy-chain row and exposes its state as
 * SondeOlderThan253 for the caller to read and write.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DefaultPlugins
{
    /// <summary>
    /// Config panel of the COBALD plugin.
    /// </summary>
    public class COBALDConfig : PluginReference.MultipleInstrumentsControl
    {
        /// <summary>
        /// At y 33 the box sits under the base row, inside the 60-pixel height.
        /// </summary>
        private readonly CheckBox sondeOlderThan253CheckBox = new CheckBox { Text = "Sonde older than number 253", Location = new Point(3, 33), AutoSize = true };

        public COBALDConfig()
        {
            Size = new Size(240, 60);
            Controls.Add(sondeOlderThan253CheckBox);
        }

        public bool SondeOlderThan253
        {
            get { return sondeOlderThan253CheckBox.Checked; }
            set { sondeOlderThan253CheckBox.Checked = value; }
        }
    }
}
