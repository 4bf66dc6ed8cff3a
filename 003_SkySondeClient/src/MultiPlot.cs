/*
 * Plots one or more sonde data series against elapsed time, pressure or altitude in a ZedGraph
 * tool window, keeping ascent and descent points apart. Each SeriesInfo owns six point lists, and
 * AddPoint appends one reading to the three lists of the current flight phase. SetPlotType
 * rebuilds the curve list so the curves reference the chosen lists directly, which is why later
 * points appear after only AxisChange and Refresh. The phase, the plot type, the scale limits and
 * the symbol/line style are kept in fields, and every setter reapplies them through SetPlotType. A
 * user close hides the window and tells the parent form instead of destroying it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ZedGraph;

namespace SkySonde_Client
{
    /// <summary>
    /// Tool window owned by a MainClientForm that shows several series sharing one data axis title.
    /// </summary>
    public class MultiPlot : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds the window and starts in time mode; logDependentScale makes the data axis
        /// logarithmic in pressure and altitude modes.
        /// </summary>
        public MultiPlot(MainClientForm plotParent, string plotTitle, string dataAxisTitle, List<SeriesInfo> seriesInfoList, bool logDependentScale)
        {
            InitializePlots(plotParent, plotTitle, dataAxisTitle, seriesInfoList, logDependentScale);
        }

        /// <summary>
        /// Same as the other constructor with a linear data axis.
        /// </summary>
        public MultiPlot(MainClientForm plotParent, string plotTitle, string dataAxisTitle, List<SeriesInfo> seriesInfoList)
        {
            InitializePlots(plotParent, plotTitle, dataAxisTitle, seriesInfoList, false);
        }

        /// <summary>
        /// Stores settings, builds the controls, then draws the first (time) layout.
        /// InitializeComponent must run before the title is set because it creates
        /// zedGraphControl1, and SetPlotType must come last because it reads the series list and
        /// the scale limits assigned here.
        /// </summary>
        private void InitializePlots(MainClientForm plotParent, string plotTitle, string dataAxisTitle, List<SeriesInfo> seriesInfoList, bool logDependentScale)
        {
            this.logDependentScale = logDependentScale;

            plotParentForm = plotParent;
            this.plotTitle = plotTitle;
            this.dataAxisTitle = dataAxisTitle;
            // The caller's list object is kept by reference, so series the caller changes later
            // are what SetPlotType plots.
            this.seriesInfoList = seriesInfoList;

            InitializeComponent();

            this.Text = plotTitle + " Plot";
            zedGraphControl1.GraphPane.Title.Text = plotTitle;

            // Default fixed ranges used by the pressure and altitude layouts until
            // SetPressureScale or SetAltitudeScale changes them.
            pressureMin = 10;
            pressureMax = 1000;
            altitudeMin = 0;
            altitudeMax = 35000;

            SetPlotType(PlotType.TIME_PLOT);
        }

        /// <summary>
        /// Adds one reading to series seriesIndex. A change of flight phase first rebuilds the
        /// curves so the legend shows the labels of the new phase; this happens even when the index
        /// is later rejected. Readings outside goodMin..goodMax are dropped without a redraw. Time
        /// is stored in minutes on x with the value on y, for example 90 s gives (1.5, value),
        /// while the pressure and altitude lists put the value on x and the vertical coordinate on
        /// y.
        /// </summary>
        public void AddPoint(int seriesIndex, TimeSpan timeSpan, double pressure, double altitude, double dataValue, bool inAscent)
        {
            if (this.inAscent != inAscent)
            {
                this.inAscent = inAscent;
                SetPlotType(currentPlotType);
            }

            // Out-of-range indexes are ignored rather than thrown.
            if (seriesIndex < 0 || seriesIndex >= seriesInfoList.Count()) return;
            SeriesInfo seriesInfo = seriesInfoList[seriesIndex];

            if (dataValue >= seriesInfo.goodMin && dataValue <= seriesInfo.goodMax)
            {
                if (inAscent == true)
                {
                    seriesInfo.dataVsTimeAscentList.Add(timeSpan.TotalMinutes, dataValue);
                    seriesInfo.dataVsPressureAscentList.Add(dataValue, pressure);
                    seriesInfo.dataVsAltitudeAscentList.Add(dataValue, altitude);
                }
                else
                {
                    seriesInfo.dataVsTimeDescentList.Add(timeSpan.TotalMinutes, dataValue);
                    seriesInfo.dataVsPressureDescentList.Add(dataValue, pressure);
                    seriesInfo.dataVsAltitudeDescentList.Add(dataValue, altitude);
                }
                // No curve rebuild is needed here because the curves hold these same lists;
                // rescaling and repainting is enough.
                zedGraphControl1.AxisChange();
                zedGraphControl1.Refresh();
            }
        }

        /// <summary>
        /// Empties all six lists of every series but keeps the curves, so the plot redraws blank
        /// and refills as AddPoint is called.
        /// </summary>
        public void ClearPlot()
        {
            for (int i = 0; i < seriesInfoList.Count; i++)
            {
                SeriesInfo seriesInfo = seriesInfoList[i];
                seriesInfo.dataVsTimeAscentList.Clear();
                seriesInfo.dataVsPressureAscentList.Clear();
                seriesInfo.dataVsAltitudeAscentList.Clear();
                seriesInfo.dataVsTimeDescentList.Clear();
                seriesInfo.dataVsPressureDescentList.Clear();
                seriesInfo.dataVsAltitudeDescentList.Clear();
            }
            zedGraphControl1.AxisChange();
            zedGraphControl1.Refresh();
        }

        /// <summary>
        /// Thins each phase by deleting every other point. Because RemoveAt shifts the list after
        /// each removal, index j removes original point 2j; with 10 points, half is 5 and points 0,
        /// 2, 4, 6 and 8 go, leaving 1, 3, 5, 7 and 9. The time list count drives all three lists
        /// of a phase, which works because AddPoint and ClearPlot keep them the same length. No
        /// redraw happens here; the change shows at the next AxisChange and Refresh, such as from
        /// AddPoint.
        /// </summary>
        public void ReducePlotPoints()
        {
            for (int i = 0; i < seriesInfoList.Count; i++)
            {
                SeriesInfo seriesInfo = seriesInfoList[i];
                int halfOfPoints = seriesInfo.dataVsTimeAscentList.Count / 2;
                for (int j = 0; j < halfOfPoints; j++)
                {
                    seriesInfo.dataVsTimeAscentList.RemoveAt(j);
                    seriesInfo.dataVsPressureAscentList.RemoveAt(j);
                    seriesInfo.dataVsAltitudeAscentList.RemoveAt(j);
                }
                halfOfPoints = seriesInfo.dataVsTimeDescentList.Count / 2;
                for (int j = 0; j < halfOfPoints; j++)
                {
                    seriesInfo.dataVsTimeDescentList.RemoveAt(j);
                    seriesInfo.dataVsPressureDescentList.RemoveAt(j);
                    seriesInfo.dataVsAltitudeDescentList.RemoveAt(j);
                }
            }
        }

        /// <summary>
        /// Applies one style to every curve and stores it so SetPlotType can reapply it after
        /// rebuilding. The field starts as LINES_ONLY, the enum's first value. The casts hold
        /// because every curve is created with AddCurve, which returns LineItem. An unlisted value
        /// stores the state but leaves the curves unchanged.
        /// </summary>
        public void SetSymbolLineState(SymbolLineState symbolLineState)
        {
            this.symbolLineState = symbolLineState;
            int numCurves = zedGraphControl1.GraphPane.CurveList.Count();
            if (symbolLineState == SymbolLineState.LINES_ONLY)
            {
                for (int i = 0; i < numCurves; i++)
                {
                    LineItem lineItem = (LineItem)zedGraphControl1.GraphPane.CurveList[i];
                    lineItem.Symbol.IsVisible = false;
                    lineItem.Symbol.Size = 3;
                    lineItem.Line.IsVisible = true;
                    lineItem.Line.Width = 2f;
                }
            }
            else if (symbolLineState == SymbolLineState.SYMBOLS_ONLY)
            {
                for (int i = 0; i < numCurves; i++)
                {
                    LineItem lineItem = (LineItem)zedGraphControl1.GraphPane.CurveList[i];
                    lineItem.Symbol.IsVisible = true;
                    lineItem.Symbol.Size = 3;
                    lineItem.Line.IsVisible = false;
                    lineItem.Line.Width = 1f;
                }
            }
            else if (symbolLineState == SymbolLineState.SYMBOLS_AND_LINES)
            {
                for (int i = 0; i < numCurves; i++)
                {
                    LineItem lineItem = (LineItem)zedGraphControl1.GraphPane.CurveList[i];
                    lineItem.Symbol.IsVisible = true;
                    lineItem.Symbol.Size = 3;
                    lineItem.Line.IsVisible = true;
                    lineItem.Line.Width = 1f;
                }
            }
        }

        /// <summary>
        /// Stores the altitude range and reapplies the current layout; the range only shows in
        /// altitude mode.
        /// </summary>
        public void SetAltitudeScale(double min, double max)
        {
            altitudeMin = min;
            altitudeMax = max;
            SetPlotType(currentPlotType);
        }

        /// <summary>
        /// Stores the pressure range and reapplies the current layout; the range only shows in
        /// pressure mode.
        /// </summary>
        public void SetPressureScale(double min, double max)
        {
            pressureMin = min;
            pressureMax = max;
            SetPlotType(currentPlotType);
        }

        /// <summary>
        /// Clears the curves and adds a descent and an ascent curve for each series over the lists
        /// of the chosen independent variable, then sets both axes. Only the current phase's curves
        /// get a legend entry. In pressure and altitude modes the data axis range comes from the
        /// first series alone, so those modes need at least one series; time mode autoscales both
        /// axes.
        /// </summary>
        public void SetPlotType(PlotType plotType)
        {
            currentPlotType = plotType;
            if (currentPlotType == PlotType.TIME_PLOT)
            {
                zedGraphControl1.GraphPane.CurveList.Clear();
                for (int i = 0; i < seriesInfoList.Count(); i++)
                {
                    SeriesInfo seriesInfo = seriesInfoList[i];
                    LineItem descentCurve = zedGraphControl1.GraphPane.AddCurve(seriesInfo.name + " (Descent)", seriesInfo.dataVsTimeDescentList, seriesInfo.descentColor, SymbolType.Square);
                    descentCurve.Label.IsVisible = !inAscent;
                    LineItem ascentCurve = zedGraphControl1.GraphPane.AddCurve(seriesInfo.name + " (Ascent)", seriesInfo.dataVsTimeAscentList, seriesInfo.ascentColor, SymbolType.Square);
                    ascentCurve.Label.IsVisible = inAscent;
                }
                zedGraphControl1.GraphPane.XAxis.Title.Text = "Time [elapsed minutes]";
                zedGraphControl1.GraphPane.XAxis.Scale.MinAuto = true;
                zedGraphControl1.GraphPane.XAxis.Scale.MaxAuto = true;
                zedGraphControl1.GraphPane.XAxis.Type = AxisType.Linear;
                zedGraphControl1.GraphPane.YAxis.Title.Text = dataAxisTitle;
                zedGraphControl1.GraphPane.YAxis.Type = AxisType.Linear;
                zedGraphControl1.GraphPane.YAxis.Scale.MinAuto = true;
                zedGraphControl1.GraphPane.YAxis.Scale.MaxAuto = true;
                // Reset because the pressure layout reverses this axis.
                zedGraphControl1.GraphPane.YAxis.Scale.IsReverse = false;
            }
            else if (currentPlotType == PlotType.PRESSURE_PLOT)
            {
                zedGraphControl1.GraphPane.CurveList.Clear();
                for (int i = 0; i < seriesInfoList.Count(); i++)
                {
                    SeriesInfo seriesInfo = seriesInfoList[i];
                    LineItem descentCurve = zedGraphControl1.GraphPane.AddCurve(seriesInfo.name + " (Descent)", seriesInfo.dataVsPressureDescentList, seriesInfo.descentColor, SymbolType.Square);
                    descentCurve.Label.IsVisible = !inAscent;
                    LineItem ascentCurve = zedGraphControl1.GraphPane.AddCurve(seriesInfo.name + " (Ascent)", seriesInfo.dataVsPressureAscentList, seriesInfo.ascentColor, SymbolType.Square);
                    ascentCurve.Label.IsVisible = inAscent;
                }
                zedGraphControl1.GraphPane.YAxis.Title.Text = "Pressure [mb]";
                // Pressure is logarithmic and reversed so the highest pressure, the one at the
                // ground, sits at the bottom and the axis rises with height.
                zedGraphControl1.GraphPane.YAxis.Type = AxisType.Log;
                zedGraphControl1.GraphPane.YAxis.Scale.MinAuto = false;
                zedGraphControl1.GraphPane.YAxis.Scale.MaxAuto = false;
                zedGraphControl1.GraphPane.YAxis.Scale.Min = pressureMin;
                zedGraphControl1.GraphPane.YAxis.Scale.Max = pressureMax;
                zedGraphControl1.GraphPane.YAxis.Scale.IsReverse = true;

                zedGraphControl1.GraphPane.XAxis.Title.Text = dataAxisTitle;
                zedGraphControl1.GraphPane.XAxis.Scale.MinAuto = false;
                zedGraphControl1.GraphPane.XAxis.Scale.MaxAuto = false;
                // Every series shares the first series' data range.
                zedGraphControl1.GraphPane.XAxis.Scale.Min = seriesInfoList[0].dataMin;
                zedGraphControl1.GraphPane.XAxis.Scale.Max = seriesInfoList[0].dataMax;
                if (logDependentScale == true)
                {
                    zedGraphControl1.GraphPane.XAxis.Type = AxisType.Log;
                }
                else
                {
                    zedGraphControl1.GraphPane.XAxis.Type = AxisType.Linear;
                }
            }
            else if (currentPlotType == PlotType.ALTITUDE_PLOT)
            {
                zedGraphControl1.GraphPane.CurveList.Clear();
                for (int i = 0; i < seriesInfoList.Count(); i++)
                {
                    SeriesInfo seriesInfo = seriesInfoList[i];
                    LineItem descentCurve = zedGraphControl1.GraphPane.AddCurve(seriesInfo.name + " (Descent)", seriesInfo.dataVsAltitudeDescentList, seriesInfo.descentColor, SymbolType.Square);
                    descentCurve.Label.IsVisible = !inAscent;
                    LineItem ascentCurve = zedGraphControl1.GraphPane.AddCurve(seriesInfo.name + " (Ascent)", seriesInfo.dataVsAltitudeAscentList, seriesInfo.ascentColor, SymbolType.Square);
                    ascentCurve.Label.IsVisible = inAscent;
                }
                zedGraphControl1.GraphPane.YAxis.Title.Text = "Altitude [m]";
                zedGraphControl1.GraphPane.YAxis.Type = AxisType.Linear;
                zedGraphControl1.GraphPane.YAxis.Scale.MinAuto = false;
                zedGraphControl1.GraphPane.YAxis.Scale.MaxAuto = false;
                zedGraphControl1.GraphPane.YAxis.Scale.Min = altitudeMin;
                zedGraphControl1.GraphPane.YAxis.Scale.Max = altitudeMax;
                zedGraphControl1.GraphPane.YAxis.Scale.IsReverse = false;

                zedGraphControl1.GraphPane.XAxis.Title.Text = dataAxisTitle;
                zedGraphControl1.GraphPane.XAxis.Scale.MinAuto = false;
                zedGraphControl1.GraphPane.XAxis.Scale.MaxAuto = false;
                zedGraphControl1.GraphPane.XAxis.Scale.Min = seriesInfoList[0].dataMin;
                zedGraphControl1.GraphPane.XAxis.Scale.Max = seriesInfoList[0].dataMax;
                if (logDependentScale == true)
                {
                    zedGraphControl1.GraphPane.XAxis.Type = AxisType.Log;
                }
                else
                {
                    zedGraphControl1.GraphPane.XAxis.Type = AxisType.Linear;
                }
            }
            // Turns off ZedGraph's automatic magnitude factor so tick labels show plain values.
            zedGraphControl1.GraphPane.XAxis.Scale.MagAuto = false;
            zedGraphControl1.GraphPane.YAxis.Scale.MagAuto = false;
            // Rebuilt curves come with default styling, so the stored style is applied again
            // before the redraw.
            SetSymbolLineState(symbolLineState);
            zedGraphControl1.AxisChange();
            zedGraphControl1.Refresh();
        }

        /// <summary>
        /// Whenever this window is activated while the parent is shown, both get
        /// NativeMethods.ShowInactiveTopmost, the parent first and this window last.
        /// </summary>
        private void MultiPlot_Activated(object sender, EventArgs e)
        {
            if (plotParentForm.Visible == true)
            {
                NativeMethods.ShowInactiveTopmost(plotParentForm);
                NativeMethods.ShowInactiveTopmost(this);
            }
        }

        /// <summary>
        /// Only a user close is intercepted: the window is hidden and the close cancelled, so its
        /// data and curves stay for when it is shown again. The parent is told so it can update its
        /// check boxes. Any other close reason goes ahead.
        /// </summary>
        private void MultiPlot_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing) return;
            Hide();
            plotParentForm.UpdateCheckBoxes(this);

            e.Cancel = true;
        }

        private void timeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPlotType(PlotType.TIME_PLOT);
        }

        private void pressureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPlotType(PlotType.PRESSURE_PLOT);
        }

        private void altitudeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPlotType(PlotType.ALTITUDE_PLOT);
        }

        /// <summary>
        /// Disposes the component container when disposing managed resources, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the Independent Variable menu with its Time, Pressure and Altitude items, a graph
        /// control filling the space below it, and the Activated and FormClosing handlers. The
        /// window has no taskbar button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.independentVariableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pressureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.altitudeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zedGraphControl1 = new ZedGraph.ZedGraphControl();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.independentVariableToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(632, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // independentVariableToolStripMenuItem
            // 
            this.independentVariableToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.timeToolStripMenuItem,
            this.pressureToolStripMenuItem,
            this.altitudeToolStripMenuItem});
            this.independentVariableToolStripMenuItem.Name = "independentVariableToolStripMenuItem";
            this.independentVariableToolStripMenuItem.Size = new System.Drawing.Size(122, 20);
            this.independentVariableToolStripMenuItem.Text = "&Independent Variable";
            // 
            // timeToolStripMenuItem
            // 
            this.timeToolStripMenuItem.Name = "timeToolStripMenuItem";
            this.timeToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.timeToolStripMenuItem.Text = "&Time";
            this.timeToolStripMenuItem.Click += new System.EventHandler(this.timeToolStripMenuItem_Click);
            // 
            // pressureToolStripMenuItem
            // 
            this.pressureToolStripMenuItem.Name = "pressureToolStripMenuItem";
            this.pressureToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.pressureToolStripMenuItem.Text = "&Pressure";
            this.pressureToolStripMenuItem.Click += new System.EventHandler(this.pressureToolStripMenuItem_Click);
            // 
            // altitudeToolStripMenuItem
            // 
            this.altitudeToolStripMenuItem.Name = "altitudeToolStripMenuItem";
            this.altitudeToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.altitudeToolStripMenuItem.Text = "&Altitude";
            this.altitudeToolStripMenuItem.Click += new System.EventHandler(this.altitudeToolStripMenuItem_Click);
            // 
            // zedGraphControl1
            // 
            this.zedGraphControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphControl1.Location = new System.Drawing.Point(0, 24);
            this.zedGraphControl1.Name = "zedGraphControl1";
            this.zedGraphControl1.ScrollGrace = 0;
            this.zedGraphControl1.ScrollMaxX = 0;
            this.zedGraphControl1.ScrollMaxY = 0;
            this.zedGraphControl1.ScrollMaxY2 = 0;
            this.zedGraphControl1.ScrollMinX = 0;
            this.zedGraphControl1.ScrollMinY = 0;
            this.zedGraphControl1.ScrollMinY2 = 0;
            this.zedGraphControl1.Size = new System.Drawing.Size(632, 450);
            this.zedGraphControl1.TabIndex = 1;
            // 
            // MultiPlot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 474);
            this.Controls.Add(this.zedGraphControl1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MultiPlot";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.MultiPlot_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MultiPlot_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Defaults to TIME_PLOT, the enum's first value, until the constructor sets it.
        /// </summary>
        private PlotType currentPlotType;
        private List<SeriesInfo> seriesInfoList;
        private string plotTitle;
        private string dataAxisTitle;
        /// <summary>
        /// When true, the data axis is logarithmic in pressure and altitude modes.
        /// </summary>
        private bool logDependentScale;
        private double altitudeMin;
        private double altitudeMax;
        private double pressureMin;
        private double pressureMax;
        private MainClientForm plotParentForm;
        private SymbolLineState symbolLineState;
        /// <summary>
        /// Starts in ascent; AddPoint flips it and rebuilds the curves when a reading reports the
        /// other phase.
        /// </summary>
        private bool inAscent = true;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem independentVariableToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem timeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pressureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem altitudeToolStripMenuItem;
        private ZedGraph.ZedGraphControl zedGraphControl1;

        /// <summary>
        /// Independent variable chosen for the plot; pressure and altitude modes put it on the
        /// vertical axis.
        /// </summary>
        public enum PlotType
        {
            TIME_PLOT, PRESSURE_PLOT, ALTITUDE_PLOT
        }

        /// <summary>
        /// Whether curves draw symbols, connecting lines or both.
        /// </summary>
        public enum SymbolLineState
        {
            LINES_ONLY, SYMBOLS_ONLY, SYMBOLS_AND_LINES
        }

        /// <summary>
        /// Display settings and point storage for one plotted quantity. dataMin and dataMax set the
        /// data axis range, though only the first series' values are read, and goodMin and goodMax
        /// bound which readings AddPoint keeps. The six lists split the points by phase and by
        /// independent variable.
        /// </summary>
        public class SeriesInfo
        {
            public SeriesInfo(string name, Color ascentColor, Color descentColor, double dataMin, double dataMax, double goodMin, double goodMax)
            {
                this.name = name;
                this.ascentColor = ascentColor;
                this.descentColor = descentColor;
                this.dataMin = dataMin;
                this.dataMax = dataMax;
                this.goodMin = goodMin;
                this.goodMax = goodMax;
                dataVsTimeAscentList = new PointPairList();
                dataVsPressureAscentList = new PointPairList();
                dataVsAltitudeAscentList = new PointPairList();
                dataVsTimeDescentList = new PointPairList();
                dataVsPressureDescentList = new PointPairList();
                dataVsAltitudeDescentList = new PointPairList();
            }

            /// <summary>
            /// Keeps every reading inside the display range by using dataMin and dataMax as the
            /// accepted range too.
            /// </summary>
            public SeriesInfo(string name, Color ascentColor, Color descentColor, double dataMin, double dataMax)
                : this(name, ascentColor, descentColor, dataMin, dataMax, dataMin, dataMax)
            {
            }

            public string name;
            public Color ascentColor;
            public Color descentColor;
            public double dataMin;
            public double dataMax;
            public double goodMin;
            public double goodMax;
            public PointPairList dataVsTimeAscentList;
            public PointPairList dataVsPressureAscentList;
            public PointPairList dataVsAltitudeAscentList;
            public PointPairList dataVsTimeDescentList;
            public PointPairList dataVsPressureDescentList;
            public PointPairList dataVsAltitudeDescentList;
        }
    }
}
