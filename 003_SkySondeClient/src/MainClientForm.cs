/*
 * Builds the main window of a sonde ground client. It holds plot objects for radiosonde, GPS,
 * ozone and hygrometer readings, a flag and clearing timer for each packet type, the indicator
 * picture boxes, and the window's controls. The constructor fixes the thread culture, builds the
 * controls and forces the window handle into existence. It then points the shared
 * ErrorStatusHandler's status and error callbacks at this form. Those callbacks may be called from
 * any thread; they marshal to the UI thread with BeginInvoke and end in
 * ToolStripStatusUpdate_NOT_TREAD_SAFE, which colours, trims and truncates the status strip text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.IO.Ports;
using UsefulThings;
using System.Collections.Concurrent;

namespace SkySonde_Client
{
    public partial class MainClientForm : Form
    {
        /// <summary>
        /// Starts at construction time rather than DateTime.MinValue, so the first elapsed-time
        /// check against it measures from when the form was built instead of yielding a span of
        /// roughly two thousand years.
        /// </summary>
        protected DateTime prevSetTimeDateTime = DateTime.UtcNow;
        /// <summary>
        /// Same reasoning as the field above: seeding with UtcNow makes the first interval a small
        /// real span, not one measured from year one.
        /// </summary>
        protected DateTime prevUpdateReprocessingDateTime = DateTime.UtcNow;

        /// <summary>
        /// The cap is a count of points, not a duration. If one point were added per second, 3600
        /// points would hold one hour of data; a faster rate shortens that window proportionally.
        /// </summary>
        private const int MAX_NUM_PLOT_POINTS = 3600; // a max number of data points for the graphs so the memory requirement remains reasonable

        /// <summary>
        /// Held as a field so one map instance can be reused rather than rebuilt on each use.
        /// </summary>
        private Mapper mapper;
        /// <summary>
        /// Kept beside the general mapper as a separate instance with its own type.
        /// </summary>
        private MapperSouthPole mapperSouthPole;

        #region Plotting

        // --Altitude Plot--
        const int PLOT_INDEX_RADIOSONDE_ALTITUDE = 0;
        /// <summary>
        /// Altitude series indices run 0, 1, 2 with no gaps or repeats; an added series here would
        /// take 3 so it cannot collide with an existing one.
        /// </summary>
        const int PLOT_INDEX_GPS_ALTITUDE = 1;
        const int PLOT_INDEX_HYGRO_ALTITUDE = 2;
        /// <summary>
        /// One plot carrying the three altitude series picked out by the indices above.
        /// </summary>
        protected MultiPlot altitudePlot;

        // --Pressure Diff Plot--
        const int PLOT_INDEX_RADIOSONDE_MINUS_HYGRO_PRESSURE = 0;
        /// <summary>
        /// Pressure-difference indices also run 0 to 2. Each name gives a subtraction order, so the
        /// sign of a plotted value follows that order, e.g. radiosonde minus hygro.
        /// </summary>
        const int PLOT_INDEX_RADIOSONDE_MINUS_GPS_PRESSURE = 1;
        const int PLOT_INDEX_HYGRO_MINUS_GPS_PRESSURE = 2;
        /// <summary>
        /// Carries the three pressure differences selected by the indices above.
        /// </summary>
        protected MultiPlot pressureDiffPlot;

        // --Radiosonde Potential Temperature Plot--
        protected SinglePlot radiosondePotentialTemperaturePlot;

        // --Radiosonde Air Temperature Plot--
        protected SinglePlot radiosondeAirTemperaturePlot;

        // --Humidity Plot--
        const int PLOT_INDEX_RADIOSONDE_HUMIDITY = 0;
        /// <summary>
        /// Humidity has two series, indices 0 and 1.
        /// </summary>
        const int PLOT_INDEX_HYGRO_HUMIDITY = 1;
        protected MultiPlot humidityPlot;

        // --Mixing Ratio Plot--
        const int PLOT_INDEX_RADIOSONDE_MIXING_RATIO = 0;
        /// <summary>
        /// Mixing-ratio indices 0 and 1, one per source, in the same radiosonde-then-hygro order as
        /// humidity.
        /// </summary>
        const int PLOT_INDEX_HYGRO_MIXING_RATIO = 1;
        protected MultiPlot radiosondeMixingRatioPlot;

        // --Radiosonde Internal Pump Temperature Plot--
        protected SinglePlot radiosondeInternalTemperaturePlot;

        // --Radiosonde Battery Voltage Plot--
        protected SinglePlot radiosondeBatteryVoltagePlot;

        // --Radiosonde Ascent Rate Plot--
        const int PLOT_INDEX_GPS_ASCENT_RATE = 0; // only used for this one plot, but the same data type is needed
        /// <summary>
        /// Note the order here is reversed from the other pairs: GPS takes 0 and the radiosonde
        /// takes 1.
        /// </summary>
        const int PLOT_INDEX_RADIOSONDE_ASCENT_RATE = 1;
        protected MultiPlot radiosondeAscentRatePlot;

        // --Ozone Partial Pressure Plot--
        protected SinglePlot ozonePartialPressurePlot;

        // --Ozone Mixing Ratio Plot--
        protected SinglePlot ozoneMixingRatioPlot;

        // --Ozone Partial Colum Plot--
        const int PLOT_INDEX_OZONE_TOTAL_COLUMN = 0;
        /// <summary>
        /// Index 0 is the plain total column and 1 the extrapolated one; both go into the same plot
        /// so they can be compared directly.
        /// </summary>
        const int PLOT_INDEX_OZONE_TOTAL_COLUMN_WITH_EXTRAPOLATION = 1;
        protected MultiPlot ozoneTotalColumnPlot;

        // --Ozone Cell Current Plot--
        protected SinglePlot ozoneCellCurrentPlot;

        // --Ozone Pump Temperature Plot--
        protected SinglePlot ozonePumpTemperaturePlot;

        // --Ozone Pump Current Plot--
        protected SinglePlot ozonePumpCurrentPlot;

        // --Ozone Battery Voltage Plot--
        protected SinglePlot ozoneBatteryVoltagePlot;

        // --Hygrometer Frost Coverage Plot--
        const int PLOT_INDEX_HYGRO_FILTERED_FROST_COVERAGE = 0;
        /// <summary>
        /// Filtered coverage takes index 0 and the raw value index 1.
        /// </summary>
        const int PLOT_INDEX_HYGRO_FROST_COVERAGE = 1;
        protected MultiPlot hygroFrostCoveragePlot;

        // --Hygrometer Sunlight Plot--
        protected SinglePlot hygroSunlightPlot;

        // --Hygrometer Heater On/Off Plot--
        protected SinglePlot hygroMirrorHeatPlot;

        // --Hygrometer Frost Point Temperature Plot--
        const int PLOT_INDEX_HYGRO_FROSTPOINT = 0;
        /// <summary>
        /// Three series share this plot: hygro frost point at 0, radiosonde frost point at 1, and
        /// radiosonde ambient temperature at 2.
        /// </summary>
        const int PLOT_INDEX_RADIOSONDE_FROSTPOINT = 1;
        const int PLOT_INDEX_RADIOSONDE_AMBIENT_TEMPERATURE = 2;
        /// <summary>
        /// Ambient temperature is plotted alongside the two frost points on this one plot.
        /// </summary>
        protected MultiPlot hygroFrostpointPlot;

        // --Hygrometer Mixing Total Ratio Plot--
        protected SinglePlot hygroMixingRatioPlot;

        // --Total Column Water Plot
        const int PLOT_INDEX_HYGRO_TOTAL_COLUMN_WATER = 0;
        /// <summary>
        /// Hygro column water at 0, radiosonde column water at 1.
        /// </summary>
        const int PLOT_INDEX_RADIOSONDE_TOTAL_COLUMN_WATER = 1;
        protected MultiPlot totalColumnWaterPlot;

        // --Frequency Optics Block Temperature Plot--
        protected SinglePlot hygroOpticsBlockTemperaturePlot;

        // --Frequency Pressure Sensor Temperature Plot--
        protected SinglePlot hygroPressureSensorTemperaturePlot;

        // --Frequency Battery Voltage Plot--
        protected SinglePlot hygroBatteryVoltagePlot;

        #endregion

        #region Packet Reception Monitoring

        /// <summary>
        /// Collections of the plot fields above, so work that applies to every plot can loop over a
        /// list instead of naming each field.
        /// </summary>
        List<SinglePlot> singlePlotList;
        /// <summary>
        /// Same grouping for the multi-series plots.
        /// </summary>
        List<MultiPlot> multiPlotList;

        /// <summary>
        /// Status indices 0 to 5, one per packet type in the order PTU, PTUX, GPS, GPSX, O3, H2O,
        /// matching the order of the received flags and timers below.
        /// </summary>
        const int STATUS_PTU = 0;
        const int STATUS_PTUX = 1;
        const int STATUS_GPS = 2;
        const int STATUS_GPSX = 3;
        const int STATUS_O3 = 4;
        const int STATUS_H2O = 5;

        /// <summary>
        /// Each flag pairs with the clearing timer of the same packet type declared below.
        /// </summary>
        bool ptuReceived; //whether a PTU packet was received it the past few seconds.
        bool ptuxReceived; //whether a PTUX packet was received it the past few seconds.
        bool gpsReceived; //whether a GPS packet was received it the past few seconds.
        bool gpsxReceived; // whether a GPSX packet was received it the past few seconds.
        bool o3Received; // whether an O3 packet was received it the past few seconds.
        bool h2oReceived; // whether an H2O packet was received it the past few seconds.
        bool otherReceived; // whether an Other packet was received it the past few seconds.

        // Time intervals
        const int STATUS_CLEARING_INTERVAL = 300; // milliseconds
        /// <summary>
        /// One WinForms timer per packet type, each with the 300 ms STATUS_CLEARING_INTERVAL above.
        /// A System.Windows.Forms.Timer raises Tick on the thread that owns the message loop, so a
        /// Tick handler can change the flags and picture boxes without Invoke.
        /// </summary>
        System.Windows.Forms.Timer statusClearingTimerPTU;
        System.Windows.Forms.Timer statusClearingTimerPTUX;
        System.Windows.Forms.Timer statusClearingTimerGPS;
        System.Windows.Forms.Timer statusClearingTimerGPSX;
        System.Windows.Forms.Timer statusClearingTimerO3;
        System.Windows.Forms.Timer statusClearingTimerH2O;
        System.Windows.Forms.Timer statusClearingTimerOther;
        #endregion

        // *** For allowing plotting of any plot option ***
        List<System.Windows.Forms.CheckBox> plottingCheckBoxList;

        /// <summary>
        /// Single processor instance for the form, held in a field so it outlives any one method
        /// call.
        /// </summary>
        PacketProcessor packetProcessor;

        /// <summary>
        /// Starts true, so before any worker thread exists nothing is considered still shutting
        /// down.
        /// </summary>
        private bool threadCloseFinished = true;
        /// <summary>
        /// Starts false; no close is pending until one is requested.
        /// </summary>
        private bool windowClosePending = false;

        // ThermistorCalibration object for plotting and for game
        ThermistorCalibrations thermistorCalibrations = null;

        /// <summary>
        /// Null until the plugin viewer window is first created.
        /// </summary>
        PluginInstrumentDataWindow pluginDataViewer = null;

        /// <summary>
        /// Standard WinForms container; components added to it are disposed along with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.GroupBox hygroGroupBox;
        private System.Windows.Forms.GroupBox ozonesondeGroupBox;
        private System.Windows.Forms.GroupBox radiosondeGroupBox;
        private System.Windows.Forms.GroupBox gpsGroupBox;
        private System.Windows.Forms.CheckBox iMetBatteryVoltageCheckBox;
        private System.Windows.Forms.CheckBox iMetInternalTemperatureCheckBox;
        private System.Windows.Forms.CheckBox iMetHumidityCheckBox;
        private System.Windows.Forms.CheckBox iMetAirTemperatureCheckBox;
        private System.Windows.Forms.CheckBox radiosondePressureCheckBox;
        private System.Windows.Forms.CheckBox ozoneCellCurrentCheckBox;
        private System.Windows.Forms.CheckBox ozonePartialPressureCheckBox;
        private System.Windows.Forms.CheckBox ozoneBatteryVoltageCheckBox;
        private System.Windows.Forms.CheckBox ozonePumpCurrentCheckBox;
        private System.Windows.Forms.CheckBox ozonePumpTemperatureCheckBox;
        private System.Windows.Forms.CheckBox ozoneMixingRatioCheckBox;
        private System.Windows.Forms.CheckBox hygroFrostCoverageCheckBox;
        private System.Windows.Forms.CheckBox hygroBatteryVoltageCheckBox;
        private System.Windows.Forms.CheckBox hygroPressureSensorTemperatureCheckBox;
        private System.Windows.Forms.CheckBox hygroPressureCheckBox;
        private System.Windows.Forms.CheckBox hygroOpticsBlockTemperatureCheckBox;
        private System.Windows.Forms.CheckBox hygroWaterVaporMixingRatioCheckBox;
        private System.Windows.Forms.CheckBox hygroFrostpointTemperatureCheckBox;
        private System.Windows.Forms.CheckBox hygroMirrorHeatCheckBox;
        private System.Windows.Forms.CheckBox hygroSunlightCheckBox;
        private System.Windows.Forms.GroupBox timeGroupBox;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripMenuItem quitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        /// <summary>
        /// A serial port owned by the form, separate from any port the packet input uses.
        /// </summary>
        private System.IO.Ports.SerialPort gpsNMEAOutputSerialPort;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label gpsAltitudeLabel;
        private System.Windows.Forms.Label gpsLongitudeLabel;
        private System.Windows.Forms.Label gpsLatitudeLabel;
        private System.Windows.Forms.Label gpsTimeLabel;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label gpsNumSatsLabel;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label systemTimeLabel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label systemElapsedTimeLabel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label gpsAscentRateLabel;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label gpsWindDirectionLabel;
        private System.Windows.Forms.Label gpsWindSpeedLabel;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem forceFlightModeToolStripMenuItem;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.CheckBox iMetAscentRateCheckbox;
        private System.Windows.Forms.ToolStripMenuItem reducePlotPointsToolStripMenuItem;
        private System.Windows.Forms.CheckBox enableDataPlottingCheckBox;
        private System.Windows.Forms.Label gpsPressureLabel;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label hygroFrostpointTemperatureLabel;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label hygroWaterVaporMixingRatioLabel;
        private System.Windows.Forms.Label hygroMirrorHeatLabel;
        private System.Windows.Forms.Label hygroBatteryVoltageLabel;
        private System.Windows.Forms.Label hygroPressureSensorTemperatureLabel;
        private System.Windows.Forms.Label hygroPressureLabel;
        private System.Windows.Forms.Label hygroOpticsBlockTemperatureLabel;
        private System.Windows.Forms.Label hygroFrostCoverageLabel;
        private System.Windows.Forms.Label hygroSunlightLabel;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label hygroFilteredFrostCoverageLabel;
        private System.Windows.Forms.CheckBox hygroFilteredFrostCoverageCheckBox;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label iMetAscentRateLabel;
        private System.Windows.Forms.Label iMetInternalTemperatureLabel;
        private System.Windows.Forms.Label iMetHumidityLabel;
        private System.Windows.Forms.Label iMetAirTemperatureLabel;
        private System.Windows.Forms.Label iMetPressureLabel;
        private System.Windows.Forms.Label iMetBatteryVoltageLabel;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label ozoneBatteryVoltageLabel;
        private System.Windows.Forms.Label ozonePumpCurrentLabel;
        private System.Windows.Forms.Label ozonePumpTemperatureLabel;
        private System.Windows.Forms.Label ozoneCellCurrentLabel;
        private System.Windows.Forms.Label ozonePartialPressureLabel;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label ozoneMixingRatioLabel;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label label47;
        /// <summary>
        /// One picture box per STATUS_ index above, plus otherStatusPictureBox further down for
        /// packets of other types.
        /// </summary>
        private System.Windows.Forms.PictureBox ptuStatusPictureBox;
        private System.Windows.Forms.PictureBox ptuxStatusPictureBox;
        private System.Windows.Forms.PictureBox gpsStatusPictureBox;
        private System.Windows.Forms.PictureBox gpsxStatusPictureBox;
        private System.Windows.Forms.PictureBox o3StatusPictureBox;
        private System.Windows.Forms.PictureBox h2oStatusPictureBox;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label iMetFrostpointTemperatureLabel;
        private System.Windows.Forms.CheckBox iMetFrostpointTemperatureCheckBox;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label iMetAltitudeLabel;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label iMetWaterVaporMixingRatioLabel;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label iMetTotalColumnWaterLabel;
        private System.Windows.Forms.CheckBox iMetTotalColumnWaterCheckBox;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label hygroTotalColumnWaterLabel;
        private System.Windows.Forms.CheckBox hygroTotalColumnWaterCheckBox;
        private System.Windows.Forms.CheckBox iMetWaterVaporMixingRatioCheckBox;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Label gpsDistanceLabel;
        private System.Windows.Forms.Label gpsHeadingLabel;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.Label gpsLandingLatitudeLabel;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.Label gpsLandingLongitudeLabel;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.Label gpsTimeToLandingLabel;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label hygroHumidityLabel;
        private System.Windows.Forms.CheckBox hygroHumidityCheckBox;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.Label ozoneTotalColumnWithExtrapolationLabel;
        private System.Windows.Forms.CheckBox ozoneTotalColumnWithExtrapolationCheckBox;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.Label ozoneTotalColumnLabel;
        private System.Windows.Forms.CheckBox ozoneTotalColumnCheckBox;
        private System.Windows.Forms.ToolStripMenuItem plotOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem plotLinesOnlyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem plotSymbolsOnlyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem plotSymbolsandLinesToolStripMenuItem;
        private System.Windows.Forms.CheckBox radiosondeAltitudeCheckBox;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label hygroAltitudeLabel;
        private System.Windows.Forms.CheckBox hygroAltitudeCheckBox;
        private System.Windows.Forms.ToolStripMenuItem trackBalloonOnMapToolStripMenuItem;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label gpsElevAngleLabel;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.Label iMetPotentialTemperatureLabel;
        private System.Windows.Forms.CheckBox iMetPotentialTemperatureCheckBox;
        private System.Windows.Forms.CheckBox enableDataDisplayCheckBox;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.PictureBox verticalDirectionPictureBox;
        private System.Windows.Forms.Label label70;
        private System.Windows.Forms.PictureBox otherStatusPictureBox;
        private System.Windows.Forms.ToolStripMenuItem downloadGFSWindsForPredictionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showErrorStatusLogToolStripMenuItem;

        /// <summary>
        /// Order matters here: culture first, then controls, then the window handle, and only then
        /// the callbacks that touch those controls.
        /// </summary>
        public MainClientForm()
        {
            // Runs before FileHelper.InvariantCultureInfo is read on the next line.
            FileHelper.FileHelperSetup();
            // Invariant culture makes number formatting and parsing on this thread use '.' as the
            // decimal separator whatever the OS locale, so 3.5 becomes "3.5" and never "3,5".
            // Culture is per thread, so other threads keep their own setting.
            Thread.CurrentThread.CurrentCulture = FileHelper.InvariantCultureInfo;
            // The UI culture is set to match, so culture-dependent text on this thread uses the
            // same invariant rules.
            Thread.CurrentThread.CurrentUICulture = FileHelper.InvariantCultureInfo;

            // Must come before the callbacks are wired, because they write to
            // toolStripStatusLabel1, which is created here.
            InitializeComponent();
            // Mono raises Load while it makes the window, before it records the window's thread,
            // so InvokeRequired would answer false on the packet thread that Load starts. Making
            // the window here, hidden, records the thread first.
            CreateHandle();

            // If wiring the callbacks fails, the form reports it and closes rather than running
            // without a status display.
            try
            {
                // Status callback for any thread. It drops the message silently until the handle
                // exists and the form is visible, so messages raised during start-up never reach
                // the strip. Off the UI thread it uses BeginInvoke, which queues the update and
                // returns at once instead of blocking the caller. The second IsHandleCreated check
                // narrows the window in which the handle could vanish between the first check and
                // the post.
                ErrorStatusHandler.CallbackShowStatusMessage = (string message) => { if (!IsHandleCreated) { return; } if (!Visible) { return; } if (this.InvokeRequired) { if (!IsHandleCreated) { return; } BeginInvoke(new UsefulThings.UsefulDelegates.ReportMessageBoolDelegate(ToolStripStatusUpdate_NOT_TREAD_SAFE), new object[] { message, false });} else {ToolStripStatusUpdate_NOT_TREAD_SAFE(message, false);} };
                // Identical routing to the status callback except isError is true, which turns the
                // label red and opens the viewer.
                ErrorStatusHandler.CallbackShowErrorMessage = (string message) => { if (!IsHandleCreated) { return; } if (!Visible) { return; } if (this.InvokeRequired) { if (!IsHandleCreated) { return; } BeginInvoke(new UsefulThings.UsefulDelegates.ReportMessageBoolDelegate(ToolStripStatusUpdate_NOT_TREAD_SAFE), new object[] { message, true }); } else { ToolStripStatusUpdate_NOT_TREAD_SAFE(message, true); } };
            }
            catch (System.Exception ex)
            {
                // Shows the full exception text, stack trace included, because the status strip is
                // not yet reliable as a place to report it.
                System.Windows.Forms.MessageBox.Show("Error initializing error/status handler: " + ex.ToString());
                // Requests the close right after the message box is dismissed.
                this.Close();
            }
        }

        // ----------------------------------------------------------------------------------------------------------------
        // ErrorStatusHandler callbacks
        // ----------------------------------------------------------------------------------------------------------------
        private void ToolStripStatusUpdate_NOT_TREAD_SAFE(string message, bool isError)
        {
            // Must run on the UI thread, as its name warns; the two callbacks in the constructor
            // guarantee this by posting through BeginInvoke when called from another thread.
            if (isError)
            {
                toolStripStatusLabel1.ForeColor = System.Drawing.Color.Red;
                // Every error message shows the viewer again, even if it was closed after an
                // earlier error.
                ErrorStatusHandler.ShowViewerForm(true); // show the viewer for error
            }
            else
            {
                // Resetting to black matters: without it, a plain status shown after an error
                // would still appear in red.
                toolStripStatusLabel1.ForeColor = System.Drawing.Color.Black;
            }

            // Trimming happens before the length check, so surrounding spaces do not count toward
            // the limit; "  Connected  " becomes "Connected", nine characters.
            message = message.Trim(); // clear any spaces
            // Messages of 80 characters or fewer pass through unchanged.
            if(message.Length > 80) // 80 characters is probably fine size, keeps the window from being stretched too wide
            {
                // Keeps characters 0 to 79, so a 120-character message loses its last 40 with no
                // ellipsis added.
                message = message.Substring(0, 80);
            }
            // The label shows only the latest message; each call replaces the previous text.
            toolStripStatusLabel1.Text = message;
        }
    }
}
