/*
 * Shows one measured quantity in its own tool window as an ascent curve and a descent curve,
 * plotted against elapsed time, pressure or altitude. Callers feed samples through AddPoint, which
 * appends each accepted sample to all three lists of its phase. Switching the independent variable
 * therefore only swaps curves and axes in SetPlotType and leaves the stored data alone. The scale
 * setters and the menu clicks all go through SetPlotType, the one place that rebuilds the curves
 * and axes. When the user closes the window it is hidden instead, and activating it raises the
 * parent and then this plot without taking focus, using the user32 helpers in NativeMethods.
 */
using System;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZedGraph;
using System.Linq;

namespace SkySonde_Client
{
    public partial class SinglePlot : Form
    {
        /// <summary>
        /// Selects which stored lists SetPlotType shows and how the axes are set up; the menu items
        /// map one to one onto these values.
        /// </summary>
        public enum PlotType
        {
            TIME_PLOT,
            PRESSURE_PLOT,
            ALTITUDE_PLOT
        };

        /// <summary>
        /// Remembered so that SetAltitudeScale and SetPressureScale can rebuild whichever view is
        /// showing.
        /// </summary>
        private PlotType currentPlotType;

        /// <summary>
        /// Ascent samples in three forms. Time points are (minutes, value) with the value on Y;
        /// pressure and altitude points are (value, pressure or altitude) with the value on X. The
        /// three lists of a phase always grow together, so they have equal counts.
        /// </summary>
        private PointPairList dataVsTimeAscentList;
        private PointPairList dataVsPressureAscentList;
        private PointPairList dataVsAltitudeAscentList;

        /// <summary>
        /// Descent counterparts of the ascent lists, kept the same way.
        /// </summary>
        private PointPairList dataVsTimeDescentList;
        private PointPairList dataVsPressureDescentList;
        private PointPairList dataVsAltitudeDescentList;

        private String plotTitle;

        private String dataAxisTitle;

        private Color ascentColor;
        private Color descentColor;

        /// <summary>
        /// Fixed X range of the data axis in the pressure and altitude views; the time view scales
        /// its axes automatically.
        /// </summary>
        private double dataMin;
        private double dataMax;

        /// <summary>
        /// Accept window for incoming values in AddPoint. The shorter constructors copy dataMin and
        /// dataMax into it.
        /// </summary>
        private double goodMin;
        private double goodMax;

        /// <summary>
        /// When true, the data axis is logarithmic in the pressure and altitude views only.
        /// </summary>
        private Boolean logDependentScale;

        /// <summary>
        /// Fixed Y range of the altitude view, 0 to 35000 m until SetAltitudeScale changes it.
        /// </summary>
        private double altitudeMin;
        private double altitudeMax;

        /// <summary>
        /// Fixed Y range of the pressure view, 10 to 1000 mb until SetPressureScale changes it.
        /// </summary>
        private double pressureMin;
        private double pressureMax;

        /// <summary>
        /// Parent form, raised in SinglePlot_Activated and told about hides in
        /// SinglePlot_FormClosing.
        /// </summary>
        private MainClientForm plotParentForm;

        public SinglePlot(MainClientForm plotParent,
                          String plotTitle,
                          String dataAxisTitle,
                          Color ascentColor,
                          Color descentColor,
                          double dataMin,
                          double dataMax,
                          double goodMin,
                          double goodMax,
                          Boolean logDependentScale)
        {
            InitializePlots(plotParent, plotTitle, dataAxisTitle, ascentColor, descentColor, dataMin, dataMax, goodMin, goodMax, logDependentScale);
        }

        public SinglePlot(MainClientForm plotParent,
                          String plotTitle,
                          String dataAxisTitle,
                          Color ascentColor,
                          Color descentColor,
                          double dataMin,
                          double dataMax,
                          double goodMin,
                          double goodMax)
        {
            // Same as the full constructor, but with a linear data axis.
            InitializePlots(plotParent, plotTitle, dataAxisTitle, ascentColor, descentColor, dataMin, dataMax, goodMin, goodMax, false);
        }

        public SinglePlot(MainClientForm plotParent,
                          String plotTitle,
                          String dataAxisTitle,
                          Color ascentColor,
                          Color descentColor,
                          double dataMin,
                          double dataMax,
                          Boolean logDependentScale)
        {
            // With no separate good range, the display range also acts as the accept window, so
            // values outside dataMin..dataMax are dropped.
            InitializePlots(plotParent, plotTitle, dataAxisTitle, ascentColor, descentColor, dataMin, dataMax, dataMin, dataMax, logDependentScale);
        }

        public SinglePlot(MainClientForm plotParent,
                          String plotTitle,
                          String dataAxisTitle,
                          Color ascentColor,
                          Color descentColor,
                          double dataMin,
                          double dataMax)
        {
            // Display range doubles as the accept window, and the data axis is linear.
            InitializePlots(plotParent, plotTitle, dataAxisTitle, ascentColor, descentColor, dataMin, dataMax, dataMin, dataMax, false);
        }


        /// <summary>
        /// Shared body of all constructors. The settings are stored first, because SetPlotType at
        /// the end reads them.
        /// </summary>
        void InitializePlots(MainClientForm plotParent,
                             String plotTitle,
                             String dataAxisTitle,
                             Color ascentColor,
                             Color descentColor,
                             double dataMin,
                             double dataMax,
                             double goodMin,
                             double goodMax,
                             Boolean logDependentScale)
        {
            this.logDependentScale = logDependentScale;

            plotParentForm = plotParent;
            this.plotTitle = plotTitle;
            this.dataAxisTitle = dataAxisTitle;
            this.ascentColor = ascentColor;
            this.descentColor = descentColor;
            this.dataMin = dataMin;
            this.dataMax = dataMax;

            this.goodMin = goodMin;
            this.goodMax = goodMax;

            // Must run before any use of zedGraphControl1, which it creates.
            InitializeComponent();

            // The lists are created before SetPlotType, which hands them to AddCurve.
            dataVsTimeAscentList = new PointPairList();
            dataVsPressureAscentList = new PointPairList();
            dataVsAltitudeAscentList = new PointPairList();

            dataVsTimeDescentList = new PointPairList();
            dataVsPressureDescentList = new PointPairList();
            dataVsAltitudeDescentList = new PointPairList();

            this.Text = plotTitle + " Plot";

            zedGraphControl1.GraphPane.Title.Text = plotTitle;
            zedGraphControl1.GraphPane.Legend.IsVisible = true;

            pressureMin = 10.0;
            pressureMax = 1000.0;

            altitudeMin = 0.0;
            altitudeMax = 35000.0;

            // Starts in the time view. symbolLineState still holds its default, LINES_ONLY, so new
            // plots draw lines without symbols.
            SetPlotType(PlotType.TIME_PLOT);
        }

        /// <summary>
        /// Stores one sample in the three lists of its phase and redraws. The curves are never
        /// rebuilt here, only the lists grow.
        /// </summary>
        public void AddPoint(TimeSpan timeSpan, double pressure, double altitude, double dataValue, Boolean inAscent)
        {
            // Inclusive bounds: with goodMin 0 and goodMax 100, a value of 100 is kept and 100.1
            // is dropped. A NaN value makes both comparisons false, so it is not rejected here.
            if (dataValue < goodMin || dataValue > goodMax) return;

            if (inAscent)
            {
                // TotalMinutes keeps the fraction, so 90 seconds plots at 1.5.
                dataVsTimeAscentList.Add(timeSpan.TotalMinutes, dataValue);
                dataVsPressureAscentList.Add(dataValue, pressure);
                dataVsAltitudeAscentList.Add(dataValue, altitude);
            }
            else
            {
                dataVsTimeDescentList.Add(timeSpan.TotalMinutes, dataValue);
                dataVsPressureDescentList.Add(dataValue, pressure);
                dataVsAltitudeDescentList.Add(dataValue, altitude);
            }

            // AxisChange recomputes the auto-scaled axes for the new point; Refresh repaints the
            // control.
            zedGraphControl1.AxisChange();
            zedGraphControl1.Refresh();
        }

        /// <summary>
        /// Empties all six lists in place and redraws. The curves stay in the CurveList, so later
        /// AddPoint calls still show up without calling SetPlotType.
        /// </summary>
        public void ClearPlot()
        {
            dataVsTimeAscentList.Clear();
            dataVsPressureAscentList.Clear();
            dataVsAltitudeAscentList.Clear();
            dataVsTimeDescentList.Clear();
            dataVsPressureDescentList.Clear();
            dataVsAltitudeDescentList.Clear();
            zedGraphControl1.AxisChange();
            zedGraphControl1.Refresh();
        }

        //Hack for over-burdened plotting: splices out every other datum from the ascent and descent lists.
        public void ReducePlotPoints()
        {
            // Each removal shifts the list left, so RemoveAt(i) drops the element that was
            // originally at 2i. With 5 points, limit is 2: originals 0 and 2 go, and 1, 3 and 4
            // stay.
            int limit;

            // The count is taken from the time list only. This relies on the three lists of a
            // phase having equal length, which AddPoint keeps.
            limit = dataVsTimeAscentList.Count / 2;
            for (int i = 0; i < limit; i ++)
            {
                dataVsTimeAscentList.RemoveAt(i);
                dataVsPressureAscentList.RemoveAt(i);
                dataVsAltitudeAscentList.RemoveAt(i);
            }

            limit = dataVsTimeDescentList.Count / 2;
            for (int i = 0; i < limit; i++)
            {
                dataVsTimeDescentList.RemoveAt(i);
                dataVsPressureDescentList.RemoveAt(i);
                dataVsAltitudeDescentList.RemoveAt(i);
            }
        }

        /// <summary>
        /// Each accepted sample adds one point to one time list, so this is the number of samples
        /// kept across both phases.
        /// </summary>
        public int NumPlotPoints()
        {
            return (dataVsTimeAscentList.Count + dataVsTimeDescentList.Count);
        }

        /// <summary>
        /// Drawing style applied to every curve; SetPlotType applies it again after it recreates
        /// the curves.
        /// </summary>
        public enum SymbolLineState
        {
            LINES_ONLY,
            SYMBOLS_ONLY,
            SYMBOLS_AND_LINES
        };

        private SymbolLineState symbolLineState;

        /// <summary>
        /// Stores the state so that SetPlotType can reapply it, then styles every curve now on the
        /// pane. Symbols stay at size 3 in all modes. Lines are 2 wide when they are the only mark
        /// and 1 wide when symbols are shown too.
        /// </summary>
        public void SetSymbolLineState(SymbolLineState symbolLineState)
        {
            this.symbolLineState = symbolLineState;

            int n = zedGraphControl1.GraphPane.CurveList.Count();
            if (symbolLineState == SymbolLineState.LINES_ONLY)
            {
                for (int i = 0; i < n; i++)
                {
                    LineItem item = (zedGraphControl1.GraphPane.CurveList[i] as LineItem);
                    item.Symbol.IsVisible = false;
                    item.Symbol.Size = 3;
                    item.Line.IsVisible = true;
                    item.Line.Width = 2;
                }
            }
            else if (symbolLineState == SymbolLineState.SYMBOLS_ONLY)
            {
                for (int i = 0; i < n; i++)
                {
                    LineItem item = (zedGraphControl1.GraphPane.CurveList[i] as LineItem);
                    item.Symbol.IsVisible = true;
                    item.Symbol.Size = 3;
                    item.Line.IsVisible = false;
                    item.Line.Width = 1;
                }
            }
            else if (symbolLineState == SymbolLineState.SYMBOLS_AND_LINES)
            {
                for (int i = 0; i < n; i++)
                {
                    LineItem item = (zedGraphControl1.GraphPane.CurveList[i] as LineItem);
                    item.Symbol.IsVisible = true;
                    item.Symbol.Size = 3;
                    item.Line.IsVisible = true;
                    item.Line.Width = 1;
                }
            }
        }

        /// <summary>
        /// The new range is stored and the current view is rebuilt. In the time or pressure view,
        /// the range takes effect only once the altitude view is chosen.
        /// </summary>
        public void SetAltitudeScale(double min, double max)
        {
            altitudeMin = min;
            altitudeMax = max;

            SetPlotType(currentPlotType);
        }

        /// <summary>
        /// Works like SetAltitudeScale, for the pressure view's Y range.
        /// </summary>
        public void SetPressureScale(double min, double max)
        {
            pressureMin = min;
            pressureMax = max;

            SetPlotType(currentPlotType);
        }

        /// <summary>
        /// Replaces both curves with the descent and ascent lists for the chosen variable and sets
        /// titles, scale types, fixed or automatic ranges and direction for both axes. Every axis
        /// property that another view changes is reset here, so switching back and forth leaves
        /// nothing behind.
        /// </summary>
        public void SetPlotType(PlotType plotType)
        {
            currentPlotType = plotType;

            if (currentPlotType == PlotType.TIME_PLOT)
            {
                // Only the time view puts the data on Y, so both axes go back to linear and
                // automatic scaling, and IsReverse is cleared after the pressure view.
                zedGraphControl1.GraphPane.CurveList.Clear();
                zedGraphControl1.GraphPane.AddCurve("Descent vs Time", dataVsTimeDescentList, descentColor, SymbolType.Circle);
                zedGraphControl1.GraphPane.AddCurve("Ascent vs Time", dataVsTimeAscentList, ascentColor, SymbolType.Circle);

                zedGraphControl1.GraphPane.XAxis.Title.Text = "Time [elapsed minutes]";
                zedGraphControl1.GraphPane.XAxis.Scale.MinAuto = true;
                zedGraphControl1.GraphPane.XAxis.Scale.MaxAuto = true;
                zedGraphControl1.GraphPane.XAxis.Type = AxisType.Linear;


                zedGraphControl1.GraphPane.YAxis.Title.Text = dataAxisTitle;
                zedGraphControl1.GraphPane.YAxis.Type = AxisType.Linear;
                zedGraphControl1.GraphPane.YAxis.Scale.MinAuto = true;
                zedGraphControl1.GraphPane.YAxis.Scale.MaxAuto = true;
                zedGraphControl1.GraphPane.YAxis.Scale.IsReverse = false;
            }
            else if (currentPlotType == PlotType.PRESSURE_PLOT)
            {
                zedGraphControl1.GraphPane.CurveList.Clear();
                zedGraphControl1.GraphPane.AddCurve("Descent vs Pressure", dataVsPressureDescentList, descentColor, SymbolType.Circle);
                zedGraphControl1.GraphPane.AddCurve("Ascent vs Pressure", dataVsPressureAscentList, ascentColor, SymbolType.Circle);

                // Log scale with IsReverse set, so 1000 mb sits at the bottom and 10 mb at the
                // top, and pressure falls as the sonde rises.
                zedGraphControl1.GraphPane.YAxis.Title.Text = "Pressure [mb]";
                zedGraphControl1.GraphPane.YAxis.Type = AxisType.Log;
                zedGraphControl1.GraphPane.YAxis.Scale.MinAuto = false;
                zedGraphControl1.GraphPane.YAxis.Scale.MaxAuto = false;
                zedGraphControl1.GraphPane.YAxis.Scale.Min = pressureMin;
                zedGraphControl1.GraphPane.YAxis.Scale.Max = pressureMax;
                zedGraphControl1.GraphPane.YAxis.Scale.IsReverse = true;

                // The data moves to the X axis with the fixed dataMin to dataMax range. Log is
                // chosen only when logDependentScale is set.
                zedGraphControl1.GraphPane.XAxis.Title.Text = dataAxisTitle;
                zedGraphControl1.GraphPane.XAxis.Scale.MinAuto = false;
                zedGraphControl1.GraphPane.XAxis.Scale.MaxAuto = false;
                zedGraphControl1.GraphPane.XAxis.Scale.Min = dataMin;
                zedGraphControl1.GraphPane.XAxis.Scale.Max = dataMax;
                if (logDependentScale)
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
                zedGraphControl1.GraphPane.AddCurve("Descent vs Altitude", dataVsAltitudeDescentList, descentColor, SymbolType.Circle);
                zedGraphControl1.GraphPane.AddCurve("Ascent vs Altitude", dataVsAltitudeAscentList, ascentColor, SymbolType.Circle);

                // Altitude increases upward on a linear scale within altitudeMin..altitudeMax;
                // IsReverse is cleared after the pressure view.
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
                zedGraphControl1.GraphPane.XAxis.Scale.Min = dataMin;
                zedGraphControl1.GraphPane.XAxis.Scale.Max = dataMax;
                if (logDependentScale)
                {
                    zedGraphControl1.GraphPane.XAxis.Type = AxisType.Log;
                }
                else
                {
                    zedGraphControl1.GraphPane.XAxis.Type = AxisType.Linear;
                }
            }

            // Stops ZedGraph from choosing a power-of-ten factor for the tick labels, so the
            // labels show plain values.
            zedGraphControl1.GraphPane.XAxis.Scale.MagAuto = false;
            zedGraphControl1.GraphPane.YAxis.Scale.MagAuto = false;

            // The curves just added have default styling, so the stored state is applied again
            // before rescaling and repainting.
            SetSymbolLineState(symbolLineState);
            zedGraphControl1.AxisChange();
            zedGraphControl1.Refresh();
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
        /// When this plot is activated and the parent is showing, the parent is raised and then
        /// this plot, so the plot ends up just above it, and neither call takes focus.
        /// </summary>
        private void SinglePlot_Activated(object sender, EventArgs e)
        {
            if (plotParentForm.Visible == true)
            {
                NativeMethods.ShowInactiveTopmost(plotParentForm);
                NativeMethods.ShowInactiveTopmost(this);
            }
        }

        /// <summary>
        /// A user's close is cancelled, so the window and its collected points survive and can be
        /// shown again; application exit and system shutdown close it. Hide comes first so the
        /// form is already invisible when the parent is told.
        /// </summary>
        private void SinglePlot_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes that come from the application or the system are let through unchanged.
            if (e.CloseReason != CloseReason.UserClosing) return;
            this.Hide();
            plotParentForm.UpdateCheckBoxes(this);
            e.Cancel = true;
        }

    }

    /// <summary>
    /// Thin wrappers over user32 window calls, used to reorder windows without changing focus.
    /// </summary>
    internal static class NativeMethods
    {
        private const int SW_SHOWNOACTIVATE = 4;
        private const int HWND_TOPMOST = -1;
        private const int HWND_TOP = 0;
        private const int HWND_NOTOPMOST = -2;
        private const UInt32 SWP_NOACTIVATE = 0x0010;
        private const UInt32 SWP_NOMOVE = 0x0002;
        private const UInt32 SWP_NOSIZE = 0x0001;
        private const UInt32 SWP_SHOWWINDOW = 0x0040;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern bool SetWindowPos(int hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern bool ShowWindow(IntPtr hWnd, Int32 nCmdShow);

        /// <summary>
        /// Shows the form if it is hidden and puts it at the top of the z-order, without activating
        /// it and without moving or resizing it.
        /// </summary>
        public static void ShowInactiveTopmost(Form frm)
        {
            // user32 exists only on Windows; elsewhere the visible windows keep their order.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            // SW_SHOWNOACTIVATE shows the window at its last size and position without making it
            // active.
            ShowWindow(frm.Handle, SW_SHOWNOACTIVATE);
            // HWND_TOP with the form's own position and size puts it at the top of the z-order and
            // keeps its place on screen. SWP_NOACTIVATE leaves focus where it is. The handle is
            // narrowed to int to match the declared signature.
            SetWindowPos(frm.Handle.ToInt32(), HWND_TOP, frm.Left, frm.Top, frm.Width, frm.Height, SWP_NOACTIVATE);
        }
    }
}
