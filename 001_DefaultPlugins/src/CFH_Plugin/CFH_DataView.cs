/*
 * Shows the three preflight settings given at construction as a fixed header. Each UpdateData call
 * rewrites one label with that header followed by the latest values, so nothing from earlier calls
 * is kept. A call from a thread other than the control's is re-posted with BeginInvoke, so the
 * caller does not wait for the label to change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CFH_Plugin
{
    /// <summary>
    /// Shows the latest CFH measurement and the metadata decoded so far.
    /// </summary>
    public class CFH_DataView : UserControl
    {
        private readonly Label valuesLabel = new Label { Location = new Point(3, 3), Size = new Size(394, 394) };
        private readonly string header;

        public CFH_DataView(string hygrometerNumber, string preFltDetSig, string preFltSpecular)
        {
            Size = new Size(400, 400);
            // The header is built once, so each update only appends the values. The strings are
            // shown as given, and an empty one leaves its line blank after the colon.
            header = string.Format("Hygrometer: {0}\nPreflight detector signal: {1}\nPreflight specular: {2}\n", hygrometerNumber, preFltDetSig, preFltSpecular);
            valuesLabel.Text = header;
            Controls.Add(valuesLabel);
        }

        public void UpdateData(double mirT, double detS, double optT, double dutyCycle, int daisyChainIndex,
            int serNo, double codeV, int calA, int calB, int calC, int calD,
            double detSig, double specSP, double spTemp, double solarOffset, double picVers,
            double mirrorBase, double mirrorRise,
            double mirrorDecay1, double mirrorDecay2, double mirrorDecay3, double mirrorDecay4, int mirrorPeakCount,
            int ledIDAC)
        {
            if (InvokeRequired)
            {
                // From another thread (the packet thread) the update is passed on to the window thread.
                BeginInvoke(new Action(() => UpdateData(mirT, detS, optT, dutyCycle, daisyChainIndex, serNo, codeV, calA, calB, calC, calD, detSig, specSP, spTemp,
                    solarOffset, picVers, mirrorBase, mirrorRise, mirrorDecay1, mirrorDecay2, mirrorDecay3, mirrorDecay4, mirrorPeakCount, ledIDAC)));
                // Returning here keeps the label from being touched on the calling thread. The
                // re-posted call finds InvokeRequired false and falls through to the update.
                return;
            }

            // Format items 0 to 23 follow the parameter order. Adding a value needs a placeholder
            // and an argument in the same position, because string.Format throws FormatException
            // when an index exceeds the argument count. For example, mirT 12.3456 is shown as
            // "12.346 C".
            valuesLabel.Text = header + string.Format(
                "Mirror temperature: {0:0.000} C\nDetector signal: {1:0.00000} V\nOptics temperature: {2:0.000} C\nDuty cycle: {3:0.000} %\nDaisy chain index: {4}\n" +
                "Serial number: {5}\nCode version: {6:0.000}\nCal A/B/C/D: {7} / {8} / {9} / {10}\n" +
                "Detector signal setting: {11:0.00000}\nSpecular setpoint: {12:0.00000}\nSetpoint temperature: {13:0.00}\nSolar offset: {14}\nPIC version: {15:0.000}\n" +
                "Mirror base / rise: {16:0.00} / {17:0.00}\nMirror t1-t4: {18:0.00} / {19:0.00} / {20:0.00} / {21:0.00}\nMirror peak count: {22}\nLED IDAC: {23}",
                mirT, detS, optT, dutyCycle, daisyChainIndex, serNo, codeV, calA, calB, calC, calD,
                detSig, specSP, spTemp, solarOffset, picVers, mirrorBase, mirrorRise,
                mirrorDecay1, mirrorDecay2, mirrorDecay3, mirrorDecay4, mirrorPeakCount, ledIDAC);
        }
    }
}
