/*
 * Adds one check box below the base class's daisy-chain row and exposes its state as
 * MultiplyFrequencyByTwo, which the caller reads and writes. Nothing here applies the flag.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DefaultPlugins
{
    /// <summary>
    /// Config panel of the Anasphere SLWC plugin.
    /// </summary>
    public class AnasphereSLWCConfig : PluginReference.MultipleInstrumentsControl
    {
        /// <summary>
        /// At y 33 the box sits under the base row at y 3, and the 60-pixel height leaves room for
        /// it.
        /// </summary>
        private readonly CheckBox multiplyFrequencyByTwoCheckBox = new CheckBox { Text = "Multiply frequency by two", Location = new Point(3, 33), AutoSize = true };

        public AnasphereSLWCConfig()
        {
            Size = new Size(240, 60);
            Controls.Add(multiplyFrequencyByTwoCheckBox);
        }

        public bool MultiplyFrequencyByTwo
        {
            get { return multiplyFrequencyByTwoCheckBox.Checked; }
            set { multiplyFrequencyByTwoCheckBox.Checked = value; }
        }
    }
}
