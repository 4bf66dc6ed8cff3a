using System.Drawing;
using System.Windows.Forms;

namespace PluginReference
{
    /// <summary>
    /// Config control shared by plugins whose instrument may sit on a daisy chain: the index of
    /// the instrument to listen to, 0 for every position.
    /// </summary>
    public class MultipleInstrumentsControl : UserControl
    {
        private readonly NumericUpDown daisyChainIndexUpDown = new NumericUpDown();

        public MultipleInstrumentsControl()
        {
            Size = new Size(240, 30);
            Controls.Add(new Label { Text = "Daisy chain index (0 = any):", Location = new Point(3, 6), AutoSize = true });
            daisyChainIndexUpDown.Location = new Point(170, 3);
            daisyChainIndexUpDown.Width = 60;
            daisyChainIndexUpDown.Maximum = 255;
            Controls.Add(daisyChainIndexUpDown);
        }

        public int DaisyChainIndex
        {
            get { return (int)daisyChainIndexUpDown.Value; }
            set { daisyChainIndexUpDown.Value = value; }
        }
    }
}
