/*
 * Adds three free-text fields below the daisy-chain index row that the base class lays out, and
 * exposes each field's text as a string property for the caller to read and write. Nothing here
 * parses or checks the text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CFH_Plugin
{
    /// <summary>
    /// Config panel of the CFH plugin: hygrometer number, preflight signals and daisy-chain index.
    /// </summary>
    public class CFH_Config : PluginReference.MultipleInstrumentsControl
    {
        private readonly TextBox hygrometerNumberTextBox = new TextBox();
        private readonly TextBox preFltDetSigTextBox = new TextBox();
        private readonly TextBox preFltSpecularTextBox = new TextBox();

        public CFH_Config()
        {
            Size = new Size(300, 120);
            // The rows are 28 pixels apart from y 33, below the base row at y 3. The last box ends
            // near y 109, inside the 120-pixel height.
            AddField("Hygrometer number:", hygrometerNumberTextBox, 33);
            AddField("Preflight detector signal:", preFltDetSigTextBox, 61);
            AddField("Preflight specular:", preFltSpecularTextBox, 89);
        }

        private void AddField(string caption, TextBox textBox, int y)
        {
            // The caption sits 3 pixels lower than its box so the texts line up. Box x 170 matches
            // the base class's up-down control, so all inputs form one column.
            Controls.Add(new Label { Text = caption, Location = new Point(3, y + 3), AutoSize = true });
            textBox.Location = new Point(170, y);
            textBox.Width = 120;
            Controls.Add(textBox);
        }

        public string HygrometerNumber { get { return hygrometerNumberTextBox.Text; } set { hygrometerNumberTextBox.Text = value; } }
        public string PreFltDetSig { get { return preFltDetSigTextBox.Text; } set { preFltDetSigTextBox.Text = value; } }
        public string PreFltSpecular { get { return preFltSpecularTextBox.Text; } set { preFltSpecularTextBox.Text = value; } }
    }
}
