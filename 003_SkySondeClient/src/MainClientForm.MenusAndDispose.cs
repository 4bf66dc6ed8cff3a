/*
 * Handles the main form's small UI reactions: painting two status indicators as filled or hollow
 * circles according to their received flags, switching every single and multi plot between lines,
 * symbols or both, showing the map windows, starting the wind download, opening the error log
 * viewer, and releasing designer components. The three plot-style handlers share one pattern and
 * keep their menu items behaving as a radio group.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace SkySonde_Client {
    public partial class MainClientForm : Form {

        #region Form and subform things

        /// <summary>
        /// A filled blue circle means h2oReceived is set and an outline means it is not; the circle
        /// is drawn in a 24 by 24 box at the picture box's top-left corner.
        /// </summary>
        private void h2oStatusPictureBox_Paint(object sender, PaintEventArgs e) {
            Brush b = Brushes.Blue;
            Pen p = Pens.Blue;
            if (h2oReceived) {
                e.Graphics.FillEllipse(b, new Rectangle(0, 0, 24, 24));
            } else {
                e.Graphics.DrawEllipse(p, new Rectangle(0, 0, 24, 24));
            }
        }

        /// <summary>
        /// Same as the H2O indicator, but it is brown and driven by otherReceived.
        /// </summary>
        private void otherStatusPictureBox_Paint(object sender, PaintEventArgs e) {
            Brush b = Brushes.Brown;
            Pen p = Pens.Brown;
            if (otherReceived) {
                e.Graphics.FillEllipse(b, new Rectangle(0, 0, 24, 24));
            } else {
                e.Graphics.DrawEllipse(p, new Rectangle(0, 0, 24, 24));
            }
        }
    
        /// <summary>
        /// SinglePlot and MultiPlot each have their own SymbolLineState enum, so each list needs
        /// its own loop.
        /// </summary>
        private void plotLinesOnlyToolStripMenuItem_Click(object sender, EventArgs e) {
            foreach (SinglePlot sp in singlePlotList) {
                sp.SetSymbolLineState(SinglePlot.SymbolLineState.LINES_ONLY);
            }
            foreach (MultiPlot mp in multiPlotList) {
                mp.SetSymbolLineState(MultiPlot.SymbolLineState.LINES_ONLY);
            }
            // Exactly one of the three style items ends up checked, so the menu acts as a radio
            // group.
            plotLinesOnlyToolStripMenuItem.Checked = true;
            plotSymbolsOnlyToolStripMenuItem.Checked = false;
            plotSymbolsandLinesToolStripMenuItem.Checked = false;
        }

        private void plotSymbolsOnlyToolStripMenuItem_Click(object sender, EventArgs e) {
            foreach (SinglePlot sp in singlePlotList) {
                sp.SetSymbolLineState(SinglePlot.SymbolLineState.SYMBOLS_ONLY);
            }
            foreach (MultiPlot mp in multiPlotList) {
                mp.SetSymbolLineState(MultiPlot.SymbolLineState.SYMBOLS_ONLY);
            }
            plotLinesOnlyToolStripMenuItem.Checked = false;
            plotSymbolsOnlyToolStripMenuItem.Checked = true;
            plotSymbolsandLinesToolStripMenuItem.Checked = false;
        }

        private void plotSymbolsandLinesToolStripMenuItem_Click(object sender, EventArgs e) {
            foreach (SinglePlot sp in singlePlotList) {
                sp.SetSymbolLineState(SinglePlot.SymbolLineState.SYMBOLS_AND_LINES);
            }
            foreach (MultiPlot mp in multiPlotList) {
                mp.SetSymbolLineState(MultiPlot.SymbolLineState.SYMBOLS_AND_LINES);
            }
            plotLinesOnlyToolStripMenuItem.Checked = false;
            plotSymbolsOnlyToolStripMenuItem.Checked = false;
            plotSymbolsandLinesToolStripMenuItem.Checked = true;
        }

        /// <summary>
        /// Either map window may be null, and only the ones that exist are shown.
        /// </summary>
        private void trackBalloonOnMapToolStripMenuItem_Click(object sender, EventArgs e) {
            if (mapper != null) {
                mapper.Show();
            }
            if (mapperSouthPole != null) {
                mapperSouthPole.Show();
            }
        }

        private void downloadGFSWindsForPredictionToolStripMenuItem_Click(object sender, EventArgs e) {
            packetProcessor.DownloadGFSWindsToUseForPrediction();
        }

        private void showErrorStatusLogToolStripMenuItem_Click(object sender, EventArgs e) {
            ErrorStatusHandler.ShowViewerForm(true);
        }

        private void statusStrip1_DoubleClick(object sender, EventArgs e) {
            ErrorStatusHandler.ShowViewerForm(true);
        }
    
        #endregion

        /// <summary>
        /// Designer components are freed only on an explicit dispose, not during finalization, and
        /// the base Form always cleans up its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
